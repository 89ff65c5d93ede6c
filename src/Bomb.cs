/*
 * Explodes once when spawned: it pushes every Car- or Object-tagged rigidbody within radius 6 of
 * its position, then destroys itself after 4 seconds.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	
	public float exploForce = 1000f;
	
	void Start () {
		
		Invoke ("Kill", 4);
		
		Vector3 exploPos = transform.position;
		LayerMask carLayerMask = LayerMask.NameToLayer("Car");
		carLayerMask = ~carLayerMask;
		
		Collider[] colliders = Physics.OverlapSphere(exploPos, 6, carLayerMask.value);
		
		foreach (Collider hit in colliders) {
			if (hit && hit.rigidbody && hit.tag == "Car")
			{
				// A car already Crashed keeps that state; any other car is set to Crash. Either
				// way it loses 3 health and is unfrozen so the force can tumble it.
				if ( hit.GetComponent<Car>().curState != Car.State.Crashed)
				hit.GetComponent<Car>().curState = Car.State.Crash;
				
				hit.GetComponent<Car>().health -= 3;
				
				hit.rigidbody.constraints = RigidbodyConstraints.None;
				
				hit.rigidbody.AddExplosionForce(exploForce, exploPos, 6, 10f, ForceMode.Force);
				
			}
			
			if (hit && hit.rigidbody && hit.tag == "Object")
			{
				hit.rigidbody.AddExplosionForce(exploForce/2, exploPos, 6, 10f, ForceMode.Force);
			}	
		}	
		
	}

	
	void KillTrigger () {
		
		collider.enabled = false;
		
		
	}
	
	void Kill ()
	{
		Destroy (gameObject);
	}
	
	
}
