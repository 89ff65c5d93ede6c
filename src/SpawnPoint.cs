using UnityEngine;

/// <summary>
/// Marks itself busy while numOfCars has reached maxNumOfCars; the count is changed elsewhere.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
		[HideInInspector]
		public int numOfCars = 0;
		[HideInInspector]
		public bool free = true;

    public int maxNumOfCars = 2;
    // Use this for initialization
    void Start ()
		{
    }
	
	// Update is called once per frame
	void Update ()
		{
				if(numOfCars>=maxNumOfCars)
            free=false;
        else
            free=true;
	}
}
