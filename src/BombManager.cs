/*
 * Runs the bomb phase. While enabled, each tap casts a ray against layerMask and drops a bomb at
 * the hit point, counting down from maxNumOfBombs on the UI label. CarManager turns it on when
 * traffic ends.
 */
using UnityEngine;

public class BombManager : MonoBehaviour {

	public Transform[] bombPref;
	
	Camera cam;
	
	public LayerMask layerMask;
	
	int numOfBombs;
	
	public static BombManager instance;
	
	int maxNumOfBombs = 10;
	
	void Awake()
	{
		instance = this;
		
	}
	
	void Start () {
		
		numOfBombs = 0;
		
		cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		
		UIManager.instance.bombsCount.text = maxNumOfBombs.ToString();
	}
	
	void Update () {
		
		
		
		if (Input.GetMouseButtonDown(0)) {
			
			// mousePosition.y counts from the screen bottom, so taps in the top tenth are ignored.
			if (Input.mousePosition.y < Screen.height * 0.9f) {
				
				RaycastHit hit;
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				
				// A tap whose ray misses the ground drops no bomb.
				if (Physics.Raycast(ray, out hit, 50, layerMask.value))
					TapBomb(hit.point);
				
			}
			
		}
		
			
	}

	
	public void TapBomb (Vector3 pos) 
	{
		
		SoundController.SoundPlay("explosion2", false);
		
		numOfBombs ++;
		
		// The tenth tap still drops its bomb, but it also disables Update and schedules the
		// delayed end.
		if ( numOfBombs >= maxNumOfBombs)
		{
			CarManager.instance.EndwithDelayBomb();
			
			this.enabled = false;
		}
		
		UIManager.instance.bombsCount.text = (maxNumOfBombs - numOfBombs).ToString();
		UIManager.instance.bombsCount.Commit();
		
		
		Instantiate(bombPref[0], pos, bombPref[0].rotation);
		
	}
	
	public void CreateBomb (Transform t)
	{
		SoundController.SoundPlay("explosion2", false);
		
		Instantiate(bombPref[0], t.position, bombPref[0].rotation);
	}
	

}
