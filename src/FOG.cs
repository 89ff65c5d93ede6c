/*
 * Turns scene fog on at Start and off when destroyed.
 */
using UnityEngine;

public class FOG : MonoBehaviour {
	
	void Start () {
		
		
		RenderSettings.fog = true;
		
	}
	
	void Update () {
	
	
	}
	
	void OnDestroy () {
		
		
		RenderSettings.fog = false;
		
	}
}
