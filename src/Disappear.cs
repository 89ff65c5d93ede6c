/*
 * Vanish hides the renderer without disabling or destroying the object.
 */
using UnityEngine;

public class Disappear : MonoBehaviour 
{
	void Vanish()
	{
		renderer.enabled = false; 
	}
}
