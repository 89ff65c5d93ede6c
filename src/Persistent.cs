using UnityEngine;

public class Persistent : MonoBehaviour
{
	static bool instanceCreated = false;

	/// <summary>
	/// The static flag outlives scene loads, so the first copy is kept and any copy in a later
	/// scene destroys itself.
	/// </summary>
	void Awake()
	{
		// Will not destroy on this object on loading a new level.

		if (instanceCreated)
			Destroy(gameObject);		// If this object has already been created, destroy it, only create one bckgd and camera.
		else
		{
			DontDestroyOnLoad(gameObject);
			instanceCreated = true;
		}
	}
}
