/*
 * Drives one car along a single axis through a state machine. Move pushes it forward up to
 * maxSpeed, and Stay waits at a closed Cross or behind a stopped car while anger builds. Crash
 * takes damage until health falls below 0, and Crashed is final. Cross sets Stay through its
 * trigger, while CarManager and Bomb force Crash; the first Crash during traffic ends the traffic
 * phase.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	
	public enum State {Move = 1, Stay = 2, Crash = 3, Crashed = 4};
	
	public Material[] mat;
	
	[HideInInspector]public Cross cross;
	
	Car carAhead;
	
	[HideInInspector]public SpawnPoint spawn;
	
	[HideInInspector]public bool direction = true;
	
	[HideInInspector]public State curState = State.Move;
	
	public static float acceleration = 25f;
	public static float maxSpeed = 9f;
	
	public int health;
	
	SpriteRenderer emotion;
	int angry = 0;
	
	void Awake()
	{
		
		
		
	}
	
	
	void Start () {
		
		Vector3 scale = transform.localScale;
		scale = scale * 0.9f;
		transform.localScale = scale;
		
		Debug.Log(transform.eulerAngles.y);	
		
		direction = false;		
		
		// A rounded yaw of 90 or 270 means travel along x (direction false); any other yaw means
		// travel along z. The position axis across the lane is frozen to keep the car in it.
		if (Mathf.Round(transform.eulerAngles.y) == 90)
		{
			direction = false;
		}else
		if (Mathf.Round(transform.eulerAngles.y) == 270)
		{
			direction = false;
		}else
		{
			direction = true;
		}
		
		Debug.Log (direction);
		
		if (direction)
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		else
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		
		emotion = Instantiate(UIManager.instance.emotion, transform.position, UIManager.instance.emotion.transform.rotation) as SpriteRenderer;
		emotion.transform.parent = transform;
		
		
	}
	
	void FixedUpdate () {
		
		Vector3 vel = rigidbody.velocity;
		
		switch ( curState )
		{
			
			case State.Move:
				
				if (IsInvoking("AngryPlus")) 
					CancelInvoke("AngryPlus");
				
				cross = null;
				carAhead = null;
				rigidbody.AddRelativeForce(0, 0, acceleration, ForceMode.Acceleration);
				
				if (direction) 
				{
						
					// Only the travel axis is clamped, and the sign is kept: a vel.z of -12
					// becomes -9.
					if (Mathf.Abs(vel.z) > maxSpeed)
					{
						vel.z = Mathf.Sign(vel.z) * maxSpeed;
					}
						
				}		
				else
				{
					if (Mathf.Abs(vel.x) > maxSpeed)
					{
						vel.x = Mathf.Sign(vel.x) * maxSpeed;
					}

				}	
				
				rigidbody.velocity = vel;
				
				break;
			
			case State.Stay:
				
				// AngryPlus re-invokes itself every 4 seconds, so the chain runs until Move or
				// Crash cancels it.
				if (!IsInvoking("AngryPlus")) 
					Invoke("AngryPlus", 4f);
				
				rigidbody.velocity = Vector3.zero;
				
				if (cross != null && cross.open)
				{
					curState = State.Move;
				}
				
				// This is checked after the cross, so a car ahead that is not moving keeps this
				// car waiting even when the cross is open.
				if (carAhead != null)
				{
					if (carAhead.curState != State.Move)
					{
						curState = State.Stay;
					}
				}
				
			break;
			
			case State.Crash:
				
				if (IsInvoking("AngryPlus")) 
					CancelInvoke("AngryPlus");
				
				if (CarManager.instance.curState == CarManager.State.Traffic)
					CarManager.instance.EndTraffic();
			
				if (angry != 0)
				{
					angry = 0;
					emotion.sprite = UIManager.instance.emotionSprites[angry];
				}
				
				// While in Crash, each hit on the ground or on a car costs 5 health, and a bomb
				// costs 3. Once health drops below 0, the car turns Crashed, takes mat[1] and
				// spawns its own bomb.
				if (health < 0)
				{
					MeshRenderer[] meshes = transform.FindChild("Model").GetComponentsInChildren<MeshRenderer>();
					
					curState = State.Crashed;
					
					
					
					for (int i = 0; i < meshes.Length; i ++)
					{
						meshes[i].material = mat[1];
					}	
					
					CarManager.instance.damgeLevel += 200;
					
					BombManager.instance.CreateBomb( transform );
				}
			
			break;
			
			case State.Crashed:
			
			break;	
		} 
			
		
		
		if (transform.position.y < -0.8f)
		{
			Kill();
			this.enabled = false;
		}
		
			
	}
	
	void OnCollisionEnter (Collision col) {
		if ( col.gameObject.tag == "Ground" && curState == State.Crash )
		{
			health -= 5;
			CarManager.instance.damgeLevel += 5;
			
			// Random.Range with integers excludes the upper bound, so this draws 1 to 4 and plays
			// the sound one time in four.
			if (Random.Range(1,5) == 2) // Play Sound
				SoundController.SoundPlay("car_crash", false);
			}
		
		if ( col.gameObject.tag == "Car" && curState == State.Crash )
		{
			health -= 5;
			CarManager.instance.damgeLevel += 5;
		}
		
		if ( col.gameObject.tag == "Car" && curState != State.Crash && curState != State.Crashed)
		{
			curState = State.Crash;
			
			// Figth Sound
			SoundController.SoundPlay("car_crash", false);
			
			rigidbody.constraints = RigidbodyConstraints.None;
		}
		
	}
	
	void OnCollisionLeave (Collision col) {
		if ( col.gameObject.tag == "Ground" )
		{
		}
			
	}

	void OnTriggerEnter (Collider col) {
		
		// Only the other car's solid collider counts, and only for a same-direction car that is
		// not crashing while this one moves.
		if ( col.tag == "Car" && !col.isTrigger && col.GetComponent<Car>().curState != State.Crash && col.GetComponent<Car>().direction == direction && curState == State.Move)
		{
			rigidbody.velocity = Vector3.zero;
				
			curState = State.Stay;
			
			carAhead = col.GetComponent<Car>();
		}
		
		// EndCar clears spawn, so each car scores at the End trigger at most once.
		if ( col.tag == "End" && curState == State.Move && spawn != null)
		{
			EndCar();
		}
		
	}
	
	void OnTriggerExit (Collider col) {
		
		if (curState != State.Stay) return;
		
		if ( col.tag == "Car" && !col.isTrigger && carAhead != null && col.gameObject == carAhead.gameObject)
		{
			curState = State.Move;
		}	
	}
	
	void EndCar () {
		
		SoundController.SoundPlay("car_go1", false);
		
		UIManager.instance.CreateScore( 100, transform.position );
		
		spawn.numOfCars --;
		spawn = null;
	}
	
	void AngryPlus () {
		
		// angry stops at 2, the last emotion sprite index, but the anger meter still gains 5 on
		// every call.
		if ( angry < 2)
		{
			angry ++;
			emotion.sprite = UIManager.instance.emotionSprites[angry];
		}
		
		SoundController.SoundPlay("bip" + Random.Range(1, 3).ToString(), false);
		
		CarManager.instance.angerMeter += 5;
		
		Invoke("AngryPlus", 4f);
	}
	
	void Kill()
	{
		Destroy(gameObject);
	}
}
