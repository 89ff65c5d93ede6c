using UnityEngine;

/// <summary>
/// Intermediate scene that immediately loads the game scene, which in turn loads the selected level
/// additively.
/// </summary>
public class LoadingLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel ("game");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
