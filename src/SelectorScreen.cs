/*
 * Fills the level select screen for levels 1 to 20, so locks needs at least 21 entries and index 0
 * is unused. The first loop reads each button's score text and replaces locks[i] with its Lock
 * child. The second loop hides a lock when the total of all best scores reaches that level's
 * threshold; otherwise it shows the total needed and disables the button's collider.
 */
using UnityEngine;

public class SelectorScreen : MonoBehaviour {
	public Transform[] locks;
	public tk2dTextMesh totalScores;
	private tk2dTextMesh[] scores= new tk2dTextMesh[21];
	// Use this for initialization
	void Start () {
		SoundController.MusicPlay("menu",true);
		int totalSC = 0;
		for (int i=1; i<=20; i++) {
			totalSC += Globals.lvScores[i];
			scores[i] = locks[i].FindChild ("ButtonGraphic").FindChild ("Scores").GetComponent<tk2dTextMesh> ();
			locks[i] = locks[i].FindChild ("Lock");
				}
		for (int i=1; i<=20; i++) {
			scores [i].text = "Best:\n" + Globals.lvScores [i];
						if (Globals.lvToOpen [i] <= totalSC) {
								locks [i].gameObject.SetActive (false);
						} else {
								locks [i].transform.GetChild(0).GetComponent<tk2dTextMesh>().text = Globals.lvToOpen[i].ToString("# ##0") + "\nTO OPEN";
								locks [i].transform.GetChild(0).GetComponent<tk2dTextMesh>().Commit(); 
								locks [i].transform.parent.GetComponent<Collider>().enabled = false;
						}

			if(Globals.lvScores[i] <= 0)
				scores[i].text = string.Empty;
			scores [i].Commit ();
				}
				totalScores.text = "TOTAL BESTS:\n" + totalSC;
				totalScores.Commit ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
