/*
 * Runs the end-of-level summary. Start plays the end music, stores the level's best score and
 * saves it. FixedUpdate then counts the score and damage displays up toward CarManager's totals by
 * 10 per step until both match, plays a cash sound and disables itself. The next button appears
 * once the sum of all best scores reaches the threshold for the following level.
 */
using UnityEngine;
using System.Linq;

public class EndWindow : MonoBehaviour {
	public tk2dTextMesh scoreText;
	public tk2dTextMesh damageText;
	public tk2dTextMesh totalText;
	public GameObject m_nextButton;
	private int scoreCount=0;
	private int damageCount=0;

	// Use this for initialization
	void Start () {
		SoundController.MusicPlay("endlevel", true);
		scoreCount = 0;
		damageCount = 0;
		scoreText.text = scoreCount.ToString();
		scoreText.Commit ();
		damageText.text = damageCount.ToString();
		damageText.Commit ();
		// A level's result is score plus damage, and it replaces the stored best only if it is
		// higher; for example, a stored 1200 is replaced by 900 + 400 = 1300.
		int curLvScores = CarManager.instance.scoresLevel + CarManager.instance.damgeLevel;
		if(curLvScores > Globals.lvScores[Globals.lvToLoad]){
						Globals.lvScores [Globals.lvToLoad] = curLvScores;
		}
		Globals.SaveData ();
		UpdateScores ();

		uint totalScore = (uint)Globals.lvScores.Sum ();
		if(totalScore >= Globals.lvToOpen [Globals.lvToLoad + 1]){
			m_nextButton.SetActive(true);
				}
	}

	void FixedUpdate () {
		if (scoreCount + damageCount < CarManager.instance.scoresLevel + CarManager.instance.damgeLevel) {
						UpdateScores ();
				} else {
			SoundController.SoundPlay("cash",false);
						this.enabled = false;
				}
	}

	void UpdateScores (){
		if(scoreCount < CarManager.instance.scoresLevel ){
			scoreCount += 10;
			if(scoreCount > CarManager.instance.scoresLevel)
				scoreCount = CarManager.instance.scoresLevel;
			scoreText.text = scoreCount.ToString();
			scoreText.Commit ();
				}

		if(damageCount < CarManager.instance.damgeLevel ){
			damageCount += 10;
			if(damageCount > CarManager.instance.damgeLevel)
				damageCount = CarManager.instance.damgeLevel;
			damageText.text = damageCount.ToString();
			damageText.Commit ();
		}
		totalText.text = (scoreCount + damageCount).ToString ();
		totalText.Commit ();
	}
}
