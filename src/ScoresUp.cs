/*
 * Floating text that rises by speedUp units per second and loses alphaUp of alpha per second, then
 * destroys its GameObject once alpha drops below 0.1; with alphaUp at 1 and full starting alpha,
 * that takes about 0.9 seconds.
 */
using UnityEngine;

public class ScoresUp : MonoBehaviour {

	public int score;
	[HideInInspector]
	public tk2dTextMesh textmesh;
	public float speedUp = 1f;
	public float alphaUp = 1f;

	void Awake () {
		textmesh = GetComponent<tk2dTextMesh> ();
	}

	// Update is called once per frame
	void Update () {
		moveUP ();
		checkFaded ();
	}
	
	void moveUP() {
		transform.Translate (0, speedUp * Time.deltaTime, 0);
		Color curColor = textmesh.color;
		curColor.a -= alphaUp * Time.deltaTime;
		textmesh.color = curColor;
		textmesh.Commit ();
	}
	
	void checkFaded() {
		if (textmesh.color.a < 0.1) {
						Destroy (gameObject);
				}
	}
}
