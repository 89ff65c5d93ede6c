/*
 * Runs a round. Start gathers every Cross and spawn point plus the BombManager, then the traffic
 * state spawns a car every cooldownTime seconds. The first car crash calls EndTraffic, which stops
 * the junctions and hands over to bombs. Ten bombs or a full anger meter end the round through
 * EndBomb.
 */
using UnityEngine;

public class CarManager : MonoBehaviour {
	
	public enum State {Init, Traffic = 1, Bomb = 2, End = 3}
	
	public static CarManager instance; 
	
	public Car[] carsPrefabs;
	
	Cross[] crossPoints;
	SpawnPoint[] spawnPoints;
	
	InfinitSpawnPoint[] infSpawnPoints;
	
	BombManager bombManager;
	
	[HideInInspector]public State curState = State.Traffic;

	public int maxAnger = 100;
	
	[HideInInspector]public int scoresLevel;
	[HideInInspector]public int damgeLevel;
	
	float lastTime;
	public float cooldownTime = 2;
	public int angerMeter;
	
	void Awake()
	{
		instance = this;	
	}
	
	void Start () {
		
		curState = State.Init;
		
		Initialize();
		
		SoundController.MusicPlay("game", true);
	}
	
	void Initialize()
	{
		crossPoints = FindObjectsOfType<Cross>();
		spawnPoints = FindObjectsOfType<SpawnPoint>();
		infSpawnPoints = FindObjectsOfType<InfinitSpawnPoint>();
		bombManager = FindObjectOfType<BombManager>();
		
		bombManager.enabled = false;
		
		curState = State.Traffic;
		
		Time.timeScale = 1;
		
		 
	}
		
	void Update () {
		
		switch ( curState )
		{
			
			case State.Traffic:
			
				if (Time.time > lastTime + cooldownTime)
				{
					CreateCar();
					lastTime = Time.time;
				}
			
			break;
			
			
			case State.Bomb:
			
			break;
			
			case State.End:
			
			break;
			
		}
		
		
		
		// This tests for exact equality: with anger rising 5 per AngryPlus call and maxAnger at
		// 100, it fires on the twentieth call.
		if (angerMeter == maxAnger)
		{
			StopAll();
			EndBomb();	
			
			curState = State.Init;
			this.enabled = false;
		}
		
		
	}
	
	void CreateCar () 
	{
		
		
		int rand = Random.Range(0, carsPrefabs.Length);
		
		int spawnIndex = Random.Range(0, spawnPoints.Length);		
		int loopNum = 0;		
		
		// Scans forward from a random start and wraps at the end. After spawnPoints.Length busy
		// points it gives up, and no car is made this tick. With 3 points, starting at 2 with
		// point 2 busy, index 0 is tried next.
		while( !spawnPoints[spawnIndex].free )
		{
			
			spawnIndex++;
			
			if (spawnIndex >= spawnPoints.Length) 
				spawnIndex = 0;
			
			
			loopNum ++;
			
			if (loopNum >= spawnPoints.Length) 
				return;
			
		}
		
		Car car = Instantiate(carsPrefabs[rand], spawnPoints[spawnIndex].transform.position, spawnPoints[spawnIndex].transform.rotation) as Car;
		
		
		car.spawn = spawnPoints[spawnIndex];
		car.spawn.numOfCars ++;
		
		
		car.curState = Car.State.Move;
		
		
		
	}
	
	/// <summary>
	/// Cars made here get no spawn, so they never score at the End trigger.
	/// </summary>
	public void CreateCar (Transform t) 
	{
		int rand = Random.Range(0, carsPrefabs.Length);
		
		
			Car car = Instantiate(carsPrefabs[rand], t.position, t.rotation) as Car;
			
			car.curState = Car.State.Move;
		
	}
	
	public void EndTraffic()
	{		
		Debug.Log ("EndTraffic");
		
		bombManager.enabled = true;
		
		StopAll();
		
		curState = State.Bomb;
		
		UIManager.instance.ShowBombs();
		
	}
	
	void StopAll ()
	{
		foreach( Cross c in crossPoints)
			c.gameObject.SetActive(false);
		
		foreach( InfinitSpawnPoint i in infSpawnPoints)
			i.gameObject.SetActive(false);
		
		foreach( SpawnPoint s in spawnPoints)
			s.gameObject.SetActive(false);
		
		Car[] cars = FindObjectsOfType<Car>();
		
		// Waiting cars are set to Crash. Because curState becomes Bomb right after, their crash
		// does not call EndTraffic again.
		foreach( Car c in cars)
			if ( c.curState == Car.State.Stay )
				c.curState = Car.State.Crash;
		
		
	}
	
	public void EndBomb () {
		
		bombManager.enabled = false;
		
		UIManager.instance.Lose();
		
	}
	
	public void EndwithDelayBomb () {
		
		Invoke("EndBomb", 3);
		
	}
}
