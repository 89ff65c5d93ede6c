/*
 * Keeps one audio controller alive across scenes and plays clips by name. Awake builds eight
 * AudioSources for each assigned music and sound clip and stores them in static dictionaries keyed
 * by the clip's lowercase name; the static play and stop methods look clips up there. A sound
 * plays on the first idle source, so up to eight copies can overlap, while music only ever uses
 * the first source. Two static flags gate playback, and each switch also writes Globals.snd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour{
	
	public enum musicName{
		mainTheme,
		win,
		loose,
		menuTheme
	}
	
	public enum soundName{
		ach,
		buttonclick
	}

	public const int maxSourcesPerSound = 8;
	static private bool isSoundOn;
	static private bool isMusicOn;
	static private string curMusicName;
	
	private static Dictionary<string, List<AudioSource>> soundDict = new Dictionary<string, List<AudioSource>>();
	private static Dictionary<string, List<AudioSource>> musicDict = new Dictionary<string, List<AudioSource>>();
	
	public AudioClip[] music;
	public AudioClip[] sound;

	public static SoundController instance=null;

	void Awake() {
		// A controller with a different name replaces the existing one, which is destroyed; a
		// second copy with the same name, as when its scene loads again, destroys itself and the
		// first is kept.
		if(instance != null && name != instance.name)
		{
			Destroy(instance.gameObject);
		}		

		if(instance != null && name == instance.name)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);

		GameObject musicParent = new GameObject("Music");
		GameObject soundParent = new GameObject("Sound");
		
		musicParent.transform.parent = this.transform;
		soundParent.transform.parent = this.transform;
		
		// The dictionaries are static and outlive a replaced controller, so they are cleared
		// before being rebuilt from this instance's clips.
		soundDict.Clear();
		musicDict.Clear();
		
		foreach(AudioClip clip in music)
		{
			AddNewClip(clip, musicParent.transform, musicDict);
		}
		
		foreach(AudioClip clip in sound)
		{
			AddNewClip(clip, soundParent.transform, soundDict);
		}
		
		curMusicName = string.Empty;
		
		// Both switches read the one Globals.snd flag, so sound and music are always turned on or
		// off together at startup. A volume switches sound on, so it is set only when the saved setting is on.
		SoundSwitch = Globals.snd;
		MusicSwitch = Globals.snd;
		if (Globals.snd) {
			MusicVolume (100);
			SoundsVolume(100);
		}
	}

	void FixedUpdate(){

	}

	private void AddNewClip(AudioClip clip, Transform parent, Dictionary<string,List<AudioSource>> container)
	{
		// Marge that the audiosource is looped!
		List<AudioSource> tempList = new List<AudioSource>();
		for(int i=0;i<maxSourcesPerSound;i++)
		{
			GameObject soundObj = new GameObject(clip.name+"_"+i);
			soundObj.transform.parent = parent;
			AudioSource temp = soundObj.AddComponent<AudioSource>();
			temp.clip = clip;
			temp.playOnAwake = false;
			temp.volume = 1f;
			// Every source starts looped; SoundPlay and MusicPlay set loop on each call.
			temp.loop=true;
			tempList.Add(temp);
		}
		
		// Keys are lowercase, so every lookup lowercases its argument; a later clip with the same
		// lowercase name replaces the earlier clip's list.
		container[clip.name.ToLower()]=tempList;
	}
	
	public static bool SoundPlay(soundName sName)
	{
		return SoundPlay(sName.ToString(),false);
	}

	public static bool SoundPlay(string sName, bool isLooped=false)
	{
		
		if(!isSoundOn)
			return false;
		if(!soundDict.ContainsKey(sName.ToLower()))
			return false;
		
		foreach(AudioSource source in soundDict[sName.ToLower()])
		{
			// A name containing Collecting Pop always restarts the first source, even if it is
			// playing; this match is case-sensitive on the name as passed.
			if(sName.Contains("Collecting Pop"))	// Pause currently running sound
			{
				if(source.isPlaying)
					source.Stop();
				source.loop = isLooped;
				source.Play();	
				return true;
			}

			// For other names the first idle source plays; when all eight are busy, nothing plays
			// and false is returned.
			if(!source.isPlaying)
			{
				source.Play();
				if(sName.Contains("Collecting Pop"))
					source.volume = 0.3f;
				source.loop = isLooped;
				
				return true;
			}
		}
		return false;
	}

	public static bool SoundStop(string sName)
	{
		if(!isSoundOn)
			return false;
		if(!soundDict.ContainsKey(sName.ToLower()))
			return false;
		
		foreach(AudioSource source in soundDict[sName.ToLower()])
		{
			// Stops only the first source found playing, not every copy of the sound.
			if(source.isPlaying)
			{
				source.Stop();
				return true;
			}
		}
		return false;
	}

	public static void MusicPlay(musicName mName)
	{
		MusicPlay(mName.ToString(), true);
	}
	
	public static void MusicPlay(string mName, bool mustStopPrev=true)
	{
		// With music off the name is still remembered, so turning MusicSwitch on later starts that
		// track.
		if(!isMusicOn)
		{
			curMusicName=mName.ToLower();
			return;
		}

		// Asking for the track that is already playing does nothing, so the track is not
		// restarted.
		if(curMusicName == mName.ToLower())
			if(musicDict.ContainsKey(mName.ToLower()))
				if(musicDict[mName.ToLower()][0].isPlaying)
					return;

		if(curMusicName != string.Empty && mustStopPrev)
		{
			MusicStop(curMusicName);
		}
		
		if(mustStopPrev)
			curMusicName = mName.ToLower();

		// With mustStopPrev false, the track plays once at half volume alongside the current
		// music, and curMusicName is left unchanged.
		if(!mustStopPrev) {
			musicDict[mName.ToLower()][0].loop = false;
			musicDict[mName.ToLower()][0].volume = 0.5f;
		}
		
		if(!musicDict.ContainsKey(mName.ToLower()))
			return;
		
		if(mustStopPrev)
			musicDict[mName.ToLower()][0].loop = true;
		musicDict[mName.ToLower()][0].Play();
		
	}
	
	public static void MusicStop(musicName mName)
	{
		if(!isMusicOn)
			return;
		
		MusicStop(mName.ToString());
	}

	public static void MusicStop(string mName)
	{

		if(!isMusicOn || !musicDict.ContainsKey(mName.ToLower()))
			return;

		musicDict[mName.ToLower()][0].Stop();
	}

	public static bool SoundSwitch {
		get {
			return isSoundOn;
		}
		set {
			isSoundOn=value;
			Globals.snd = value;
			if(!isSoundOn)
			{
				foreach(List<AudioSource> sources in soundDict.Values)
				{
					foreach(AudioSource source in sources)
					{
						if(source != null)
						{
							source.Stop();
						}
					}
				}
			}
		}
	}

	public static bool MusicSwitch {
		get {
			return isMusicOn;
		}
		set {
			isMusicOn=value;
			Globals.snd = value;
			if(!isMusicOn)
			{
				foreach(List<AudioSource> sources in musicDict.Values)
				{
					foreach(AudioSource source in sources)
					{
						if(source != null && source.isPlaying)
						{
							source.Stop();
						}
					}
				}

				// Turning music off also mutes the global AudioListener, which silences sounds as
				// well.
				AudioListener.volume = 0f;
			}
			else{

				AudioListener.volume = 1f;
				MusicPlay(curMusicName,true);
			}

		}
	}

	/// <summary>
	/// A value of 0 turns music off; any other value turns it on and is written to the volume of
	/// every music source.
	/// </summary>
	public static void MusicVolume(float num){
		if (num == 0) {
			MusicSwitch=false;
		} else {
			MusicSwitch=true;
			foreach(List<AudioSource> sources in musicDict.Values)
			{
				foreach(AudioSource source in sources)
				{
					if(source != null)
					{
						source.volume = num;
					}
				}
			}

		}
	}

	public static void SoundsVolume(float num){
		if (num == 0) {
			SoundSwitch=false;

		} else {
			SoundSwitch=true;
			foreach(List<AudioSource> sources in soundDict.Values)
			{
				foreach(AudioSource source in sources)
				{
					if(source != null)
					{
						source.volume = num;
					}
				}
			}
		}
	}
}
