using UnityEngine;

/// <summary>
/// Starts the menu track; SoundController does not restart it when it is already playing.
/// </summary>
public class MainScreen : MonoBehaviour {
	// Use this for initialization
	void Start () {
		SoundController.MusicPlay("menu",true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
