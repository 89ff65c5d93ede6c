/*
 * Routes a tk2d UI click, or a press of the input button named in keyAction, to the method on this
 * GameObject named by functionToCall, passing paremeters through SendMessage. The private methods
 * here are those targets. They pause and resume play through Time.timeScale and the CarManager and
 * BombManager components, load scenes, quit, and show interstitial ads on some level changes.
 */
using UnityEngine;

public class GUIButton : MonoBehaviour
{
		public string functionToCall;
		public string paremeters;
		public string keyAction = "";
		/// <summary>
		/// Static, so the reset counter survives scene reloads and is shared by all buttons.
		/// </summary>
		private static uint numberOfTries = 0;

    // Use this for initialization
    void Start ()
    {
				if(string.IsNullOrEmpty(functionToCall))
            return;

		GetComponent<tk2dUIItem>().OnClick += buttonClicked;
    }
	
	// Update is called once per frame
	void Update ()
    {
				if (keyAction == "")
						return;

				if (Input.GetButtonDown (keyAction)) {
						gameObject.SendMessage (functionToCall, paremeters);
				}			
	}

		private void PauseGame()
		{
        // A timeScale of 1 means play is running, so the pause window is created under the tk2d
        // camera and play is frozen; any other value is read as paused and undoes the pause.
        if (Time.timeScale==1)
        {
            Transform pause = Instantiate(UIManager.instance.pausePref) as Transform;
            pause.parent = FindObjectOfType<tk2dCamera>().transform;
            pause.localPosition = pause.position;
            pause.localEulerAngles = Vector3.zero;
	
        CarManager.instance.enabled = false;
				if(CarManager.instance.curState == CarManager.State.Bomb)
            BombManager.instance.enabled = false;
            Time.timeScale = 0;
        }
        else
        {
            Destroy(PauseWindow.instance.gameObject);
        CarManager.instance.enabled = true;
				if(CarManager.instance.curState == CarManager.State.Bomb)
            BombManager.instance.enabled = true;
            Time.timeScale = 1;
            Debug.Log("Game UNPAUSED");
        }
		}

		private void UnpauseGame()
		{
			CarManager.instance.enabled = true;
			if(CarManager.instance.curState == CarManager.State.Bomb)
			BombManager.instance.enabled = true;
			Time.timeScale = 1;
		}
	
		private void buttonClicked()
		{
				gameObject.SendMessage (functionToCall, paremeters);
		}

		private void toTheMap () {
		if (Globals.lvScores [1] == 0) {
						Application.LoadLevel ("loading");
						AdmobAd.Instance().ShowInterstitialAd();
				} else {
						Application.LoadLevel ("Select");
				}
		}

		private void toTheMain () {
				Application.LoadLevel ("Main");
		}

		private void toEndGame () {
				Application.Quit ();
		}

		private void ResetLevel () {
			// Counts 1, 2, 0, 1, ..., so the ad shows on every third reset; for example, the third
			// reset gives (2 + 1) % 3 = 0.
			numberOfTries = (numberOfTries + 1u) % 3;
			if (numberOfTries == 0) {
				AdmobAd.Instance().ShowInterstitialAd();
			}

			GoogleUniversalAnalytics.Instance.sendAppScreenHit ("Level " + Globals.lvToLoad);
				Application.LoadLevel ("game");
		}

		private void LoadLevel() {
				// The level number is taken from the GameObject name between the first and second
				// underscore, so a button named Level_7 loads 7; int.Parse throws if that part is
				// not a number.
				Globals.lvToLoad = int.Parse(name.Split('_')[1]);
				Application.LoadLevel ("loading");
				GoogleUniversalAnalytics.Instance.sendAppScreenHit ("Level " + Globals.lvToLoad);
				AdmobAd.Instance().ShowInterstitialAd();
		}

		private void NextLevel() {
				Globals.lvToLoad++;
		if (Globals.lvToLoad > 20) {
						toTheMap ();
						return;
				}
				GoogleUniversalAnalytics.Instance.sendAppScreenHit ("Level " + Globals.lvToLoad);
				Application.LoadLevel ("loading");
				AdmobAd.Instance().ShowInterstitialAd();
		}
}
