using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CoreTests
{
	static void Start(string dataPath = null)
	{
		Engine.Reset();
		Engine.DataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
		Engine.AddScene("t", () =>
		{
			SoundController s = new GameObject("Sound").AddComponent<SoundController>();
			s.music = new[] { new AudioClip { name = "menu", length = 60 } };
			s.sound = new[] { new AudioClip { name = "bip1", length = 1 } };
			new GameObject("Globals").AddComponent<Globals>();
		});
		Engine.Load("t");
	}

	static AudioSource[] Sources(string clip) { return Object.FindObjectsOfType<AudioSource>().Where(s => s.clip.name == clip).ToArray(); }

	[Fact]
	public void SoundPlaysOnEightSourcesAndSwitchesOff()
	{
		Start();
		Assert.Equal(8, Sources("bip1").Length);
		for (int i = 0; i < 8; i++)
			Assert.True(SoundController.SoundPlay("bip1"));
		Assert.False(SoundController.SoundPlay("bip1"));
		SoundController.MusicPlay("menu");
		SoundController.SoundSwitch = false;
		SoundController.MusicSwitch = false;
		Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying);
	}

	[Fact]
	public void MusicAlreadyPlayingIsNotRestarted()
	{
		Start();
		SoundController.MusicPlay("menu");
		Engine.Run(1);
		AudioSource menu = Sources("menu")[0];
		menu.loop = false;	// a restart would make it play the clip's length again from now
		SoundController.MusicPlay("menu");
		Engine.Run(59.5f);
		Assert.False(menu.isPlaying);
	}

	[Fact]
	public void SavedBestsAndSoundAreReadByTheNextRun()
	{
		Start();
		Globals.lvScores[3] = 700;
		Globals.snd = false;
		Globals.SaveData();
		Start(Engine.DataPath);
		Assert.Equal(700, Globals.lvScores[3]);
		Assert.False(Globals.snd);
		PlayerPrefs.SetString("scores", "0 5");
		Start(Engine.DataPath);
		Assert.Equal(5, Globals.lvScores[1]);
		Assert.Equal(0, Globals.lvScores[20]);
	}
}
