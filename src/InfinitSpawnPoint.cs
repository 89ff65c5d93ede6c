/*
 * Asks CarManager to create a car at this transform after a random delay, first between 0 and
 * minCooldown and afterwards between minCooldown and maxCooldown, and spawns nothing while the
 * manager is in the Bomb state.
 */
using UnityEngine;

public class InfinitSpawnPoint : MonoBehaviour
{
		private float coolDown=0f;
		private float lastTime=0f;
		public float minCooldown = 2f;
		public float maxCooldown = 3f;
    // Use this for initialization
    void Start ()
		{
				lastTime = Time.time;
				coolDown = Random.Range (0f,minCooldown);
	
		}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.time >lastTime + coolDown && CarManager.instance.curState != CarManager.State.Bomb)
		{

				CarManager.instance.CreateCar(transform);
				lastTime = Time.time;
				coolDown = Random.Range(minCooldown,maxCooldown);
		}
	}
}
