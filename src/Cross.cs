/*
 * Acts as a stop point whose open flag is set each frame to the inverse of a UI toggle. A moving
 * car that enters while it is closed is set to Stay and given this Cross, which the car polls to
 * resume.
 */
using UnityEngine;

public class Cross : MonoBehaviour {
	
	public bool open;
	
	public tk2dUIToggleControl toggle;
	
	// Use this for initialization
	void Start () {
		
		Transform myCamera = GameObject.Find("Main Camera").transform;
		
		transform.GetChild(0).rotation = myCamera.rotation;
		
		transform.GetChild(0).GetChild(0).GetComponent<BoxCollider>().size = new Vector3(2.8f, 2.8f, 0.2f);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		open = !toggle.IsOn;
		
	}
	
	void OnTriggerEnter (Collider col) {
		
		if ( col.tag == "Car" && !open && col.isTrigger && col.GetComponent<Car>().curState == Car.State.Move)
		{
			col.GetComponent<Car>().curState = Car.State.Stay;
			
			col.GetComponent<Car>().cross = this; 
		}

	}
	
	
}
