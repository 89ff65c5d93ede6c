using UnityEngine;

 
public class Screenshots:MonoBehaviour{
 

	[SerializeField] float m_inervalBetweenScreenshots;	// Set in inspector to control the time between each new screenshot.
	[SerializeField] string m_screenshotPrefix;		// Set in inspector to control the name of the saved screenshots.

	void Start()
	{
		StartCoroutine(ScreenshotManager.Save(m_screenshotPrefix, "MyScreenshots", false));

		// Start reschedules itself, so a screenshot is saved every m_inervalBetweenScreenshots
		// seconds until the object goes away.
		Invoke("Start", m_inervalBetweenScreenshots);

	}
}
