// Stand-in for the Unity engine's runtime services (UnityEngine: Application, Time, Input, Screen, Debug,
// PlayerPrefs, audio, renderers, textures, GUILayout). There is no device, window, speaker or renderer here:
// links and logs are printed, sounds keep time without sound, and drawing is recorded for the start to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WP8Player }

	public static class Application
	{
		public static string persistentDataPath { get { return Engine.DataPath; } }
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static int loadedLevel { get { return Engine.loadedLevel; } }

		// At the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static void LoadLevelAdditive(string name) { Engine.Build(Engine.Scene(name)); }
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
		public static void Quit() { Console.WriteLine("Application.Quit"); Engine.Quit = true; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.tapped; }
		public static bool GetButtonDown(string buttonName) { return Engine.button == buttonName; }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in a file under persistentDataPath, so the next run reads what this one saved.
	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Read()
		{
			return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static string GetString(string key, string defaultValue) { return Read().TryGetValue(key, out string v) ? v : defaultValue; }

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// A play that does not loop ends when its clip's length has passed.
	public class AudioSource : Behaviour
	{
		float volumeLevel = 1, end;
		bool playing;
		public AudioClip clip;
		public bool playOnAwake = true, loop;

		public float volume { get { return volumeLevel; } set { volumeLevel = Math.Clamp(value, 0, 1); } }
		public bool isPlaying { get { return playing && (loop || Engine.Clock < end); } }
		public void Play() { playing = true; end = Engine.Clock + clip.length; }
		public void Stop() { playing = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Material : Object { }

	public class Sprite : Object { }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		byte[] pixels;

		// Blank: every pixel clear.
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 4];
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}
	}

	public class GUILayoutOption { }

	// Drawing is recorded in Engine.Drawn; a button is true in the frame after the start presses its label.
	public static class GUILayout
	{
		public static void Label(string text) { Engine.Drawn.Add("label: " + text); }
		public static void Label(Texture image) { Engine.Drawn.Add("image: " + image.name); }
		public static void Space(float pixels) { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			Engine.Drawn.Add("button: " + text);
			return Engine.guiPress == text;
		}
	}

	public class WaitForEndOfFrame { }

	public class SerializeField : Attribute { }

	public class HideInInspector : Attribute { }
}
