using UnityEngine;

/// <summary>
/// Stretches along X from 0 to maxScale in proportion to angerMeter over maxAnger, e.g. 30 of 100
/// with maxScale 4 gives 1.2.
/// </summary>
public class AngryMeter : MonoBehaviour {
	public float maxScale;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 tempScale = Vector3.one;
		// Without a CarManager the meter stays at unit scale.
		if(CarManager.instance!=null)			//In main don't have CarManager
			tempScale = new Vector3(maxScale * ((float)CarManager.instance.angerMeter/CarManager.instance.maxAnger) , 1f , 1f);

		transform.localScale = tempScale;

	}
}
