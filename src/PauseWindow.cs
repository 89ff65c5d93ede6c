using UnityEngine;

/// <summary>
/// Holds the latest pause window so the pause button can destroy it when unpausing.
/// </summary>
public class PauseWindow : MonoBehaviour {
	public static PauseWindow instance;
	// Use this for initialization
	void Awake () {
	
		instance = this;
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
