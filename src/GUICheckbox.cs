/*
 * Bridges a tk2d toggle to a handler named by functionToCall: false at start copies stored state
 * into the toggle, and true on each click copies the toggle into storage.
 */
using UnityEngine;

public class GUICheckbox : MonoBehaviour {
	public string functionToCall;
	public string paremeters;
	
	// Use this for initialization
	void Start () {
		GetComponent<tk2dUIToggleControl>().OnToggle += toggleClicked;
		
		SendMessage(functionToCall ,false);
	}
	
	// Update is called once per frame
	void Update() {
	}
	
	void toggleClicked(tk2dUIToggleButton obj){
		SendMessage(functionToCall,true);
	}
	
	void soundToggleClicked(bool isOn)
    {
        if (isOn)
        {
            Globals.snd = gameObject.GetComponent<tk2dUIToggleControl>().IsOn;
        }
        else
        {
            gameObject.GetComponent<tk2dUIToggleControl>().IsOn = Globals.snd;
        }
        // Both branches end by applying the stored flag to sound and music alike.
        SoundController.SoundSwitch = Globals.snd;
        SoundController.MusicSwitch = Globals.snd;
    }
}
