using UnityEngine;

public class Globals : MonoBehaviour {
	
	public static int curLevel = 1;
	
	public static int[] lvScores = new int[21];
	
	public static bool snd = true;
	
	// Использовать для перехода на конкретный уровень из меню
	public static int lvToLoad = 1;
	
	public static int[] lvToOpen = new int[22];
	
	static bool instance = false;

	void Awake()
	{
		// The threshold table is filled on every Awake, before the guard; index 0 is unused, and index 21,
		// after the last level, stays 0.
		lvToOpen[1] = 0;
		lvToOpen[2] = 2000;
		lvToOpen[3] = 4000;
		lvToOpen[4] = 6000;
		lvToOpen[5] = 8000;
		lvToOpen[6] = 10000;
		lvToOpen[7] = 12500;
		lvToOpen[8] = 15000;
		lvToOpen[9] = 17500;
		lvToOpen[10] = 20000;
		lvToOpen[11] = 25000;
		lvToOpen[12] = 30000;
		lvToOpen[13] = 35000;
		lvToOpen[14] = 40000;
		lvToOpen[15] = 45000;
		lvToOpen[16] = 50000;
		lvToOpen[17] = 55000;
		lvToOpen[18] = 60000;
		lvToOpen[19] = 65000;
		lvToOpen[20] = 70000;
		
		// Saved data is loaded only once per run, so returning to the scene does not overwrite the
		// scores in memory.
		if (instance) return;
		
		instance = true;
		
		if (PlayerPrefs.GetString("snd", "true") == "true")
			snd = true;	
		else
			snd = false;
		
		// Scores are stored as one space-separated string; missing entries become 0, and a token
		// that is not a number makes int.Parse throw.
		string[] scores = PlayerPrefs.GetString("scores", "0 0")
			.Split(new char[] {' '});
		
		for (int i = 0; i < 21; i ++)
		{
			if (i < scores.Length)
				lvScores[i] = int.Parse(scores[i]);
			else
				lvScores[i] = 0;
		}
		

		
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	public static void SaveData()
	{
		if (snd)
			PlayerPrefs.SetString("snd", "true");	
		else
			PlayerPrefs.SetString("snd", "false");		
		
		string scoresString = string.Empty;
		scoresString += lvScores[0].ToString();
		
		// Writes 21 values, indexes 0 to 20, for example "0 0 0 …".
		for(int i = 1; i < 21; i ++)
		scoresString += " " + lvScores[i].ToString();
		
		PlayerPrefs.SetString("scores", scoresString);

	}
}
