/*
 * Scene-wide UI holder reached through the static instance set in Awake, which also loads the
 * scene named by the current level number additively. It spawns floating ScoresUp texts, the lose
 * window under the tk2d camera, and the bomb hint, and keeps the Bombs Count text hidden until
 * ShowBombs is called.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	public static UIManager instance;
	public ScoresUp scoresUp;
	public tk2dTextMesh scores;
	public tk2dTextMesh bombsCount;
	public Sprite[] emotionSprites;
	public SpriteRenderer emotion;
	public Transform losePref;
	public Transform pausePref;
	// Use this for initialization
	void Awake () {
		Application.LoadLevelAdditive (Globals.lvToLoad.ToString ());

		instance = this;
	}

	// Use this for intialization
	void Start () {
		Init ();
	}

	void Init(){
		bombsCount = GameObject.Find("Bombs Count").GetComponent<tk2dTextMesh>();
		bombsCount.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void CreateScore (int value, Vector3 pos) {
		// Adds the points to the level total as well as showing them, so callers do not add them
		// separately.
		CarManager.instance.scoresLevel += value;
		ScoresUp score = Instantiate(scoresUp, pos, scoresUp.transform.rotation) as ScoresUp;
		score.textmesh.text = value.ToString();
    score.textmesh.Commit();
	}

	public void Lose () {
		Transform lose = Instantiate(losePref) as Transform;
		lose.parent = FindObjectOfType<tk2dCamera>().transform;
		lose.localPosition = lose.position;
		lose.localEulerAngles = Vector3.zero;
	}
  public void ShowBombs()
  {
		bombsCount.gameObject.SetActive (true);
    ScoresUp score = Instantiate(scoresUp, new Vector3(0,6,0), scoresUp.transform.rotation) as ScoresUp;
        score.speedUp = 1.5f;
        score.alphaUp = 0.5f;
		score.textmesh.text = "Tap to drop bombs!";
	score.textmesh.Commit();
  }
}
