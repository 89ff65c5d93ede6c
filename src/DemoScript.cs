using System.Collections;
using UnityEngine;

public class DemoScript : MonoBehaviour {
	public Texture2D texture;
	
	private bool savedScreenshot = false;
	private bool savedExistingImage = false;
	private bool hideGUI = false;
	
	// Use this for initialization
	void Start () {
		// When your screenshot is saved, if you wish to do anything
		// first subscribe a method to these events. we are just logging
		// in this example
		ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
		ScreenshotManager.ImageFinishedSaving += ImageAssetSaved;
	}
	
	void OnDestroy () {
		ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
		ScreenshotManager.ImageFinishedSaving -= ImageAssetSaved;
	}
	
	void OnGUI () {
		GUILayout.Label("Example scene showing: \n1. how to save a screenshot\n2. how to save an image from your assets");
		
		if ( !hideGUI )
		{
			if( GUILayout.Button("Take Screenshot", GUILayout.Width(200), GUILayout.Height(80)) )
			{
				// call the screenshot manager to save a screenshot to your
				// app folder. The conditional will optionaly create an albulm
				// and just save into the folder structure
				StartCoroutine( ScreenshotManager.Save(
					"MyScreenshot",  // filename
					"ScreenshotApp", // album name
					true // hide UI? when creating screenshots you may want
						// hide your UI. If so pass true here. This will hide
						// and then show the gameobject named "UI" - so it must
						// either contain all your UI elements (NGUI) or work
						// for what ever UI you are using
				) );
				StartCoroutine( HideGUI() );
			}

			if( savedScreenshot )
			{
				GUILayout.Label("Screenshot was successfully saved");
			}

			GUILayout.Space(40);
			
			GUILayout.Label(texture);
			if( GUILayout.Button("Save " + texture.name, GUILayout.Width(200), GUILayout.Height(80)) )
			{
				// pretend we have used PhotoEditor to create a image, we then
				// want to save it
				byte[] bytes = texture.EncodeToPNG();
				
 				StartCoroutine( ScreenshotManager.SaveExisting(
					bytes,
					"MyImage",  // filename
					true // save into the resturnedPath album?
				) );
			}
			if( savedExistingImage )
			{
				GUILayout.Label( texture.name + " was successfully saved" );
			}
		}
	}
	
	/*
	 * Optional method to hide our GUI for the screenshot
	 */ 
	IEnumerator HideGUI()
	{
		// GUI is hidden for one frame so it is not in the captured image.
		hideGUI = true;
		// Wait for the UI to disappear before attempting to save a screenshot
		yield return new WaitForEndOfFrame();
		hideGUI = false;
	}
	
	void ScreenshotSaved( string path )
	{
		Debug.Log("screenshot finished saving to " + path);
		savedScreenshot = true;
	}
	
	void ImageAssetSaved( string path )
	{
		Debug.Log(texture.name + " finished saving to " + path);
		savedExistingImage = true;
	}
}
