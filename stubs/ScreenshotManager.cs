// Replacement for the screenshot asset's ScreenshotManager (outside code, not here): it saves PNG files under
// Application.persistentDataPath. There is no renderer, so a screenshot is a blank screen-sized image.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
	public static event Action<string> ScreenshotFinishedSaving, ImageFinishedSaving;
	static int count;

	// Hides the object named "UI" for the frame when asked, and saves at the frame's end.
	public static IEnumerator Save(string fileName, string albumName, bool hideUI)
	{
		GameObject ui = hideUI ? GameObject.Find("UI") : null;
		if (ui) ui.SetActive(false);
		yield return new WaitForEndOfFrame();
		string path = Write(new Texture2D(Screen.width, Screen.height).EncodeToPNG(), albumName, fileName + "_" + ++count);
		if (ui) ui.SetActive(true);
		if (ScreenshotFinishedSaving != null) ScreenshotFinishedSaving(path);
	}

	public static IEnumerator SaveExisting(byte[] bytes, string fileName, bool saveToAlbum)
	{
		string path = Write(bytes, "", fileName);
		if (ImageFinishedSaving != null) ImageFinishedSaving(path);
		yield break;
	}

	static string Write(byte[] png, string folder, string fileName)
	{
		string dir = Path.Combine(Application.persistentDataPath, folder);
		Directory.CreateDirectory(dir);
		string path = Path.Combine(dir, fileName + ".png");
		File.WriteAllBytes(path, png);
		return path;
	}
}
