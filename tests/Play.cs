using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the start: the scenes that example/ registers, the commands that it takes.
public abstract class Play
{
	protected StringWriter output = new StringWriter();

	// A new run; its saved data is kept from the last run when asked, else starts from the given bests.
	protected void Start(string scene = "Main", bool keepSave = false, string scores = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer, bool amazon = false)
	{
		Engine.Reset();
		Engine.DataPath = Path.Combine(AppContext.BaseDirectory, "saves");
		if (!keepSave && Directory.Exists(Engine.DataPath)) Directory.Delete(Engine.DataPath, true);
		Engine.Platform = platform;
		Scenes.Amazon = amazon;
		if (scores != null) PlayerPrefs.SetString("scores", scores);
		Console.SetOut(output);
		Scenes.Register();
		Engine.Load(scene);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Program.Execute(c);
	}

	// Play from the menu: straight into level 1 on a fresh save, else to level select.
	protected static void Level() { Do("click Play", "wait 0.1"); }

	// Both crossings closed until a car waits on each road, then opened so that those cars crash.
	protected static void Crash()
	{
		Do("click ToggleA", "click ToggleB");
		for (int i = 0; i < 40 && !(Waiting("SpawnA") && Waiting("SpawnB")); i++)
			Do("wait 0.5");
		Do("click ToggleA", "click ToggleB", "wait 1");
	}

	static bool Waiting(string spawn) { return Cars(spawn).Any(c => c.curState == Car.State.Stay); }

	protected static void Bombs(int count)
	{
		for (int i = 0; i < count; i++)
			Do("tap 400 300");
	}

	// A level played from its start to the end window's count done.
	protected static void Finish() { Crash(); Bombs(10); Do("wait 6"); }

	// What the screen shows, as the look command prints it.
	protected string Look()
	{
		output.GetStringBuilder().Clear();
		Do("look");
		return output.ToString();
	}

	protected static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }
	protected static string Text(string name) { return All<tk2dTextMesh>().First(t => t.name == name).text; }
	protected static AudioSource Source(string clip) { return All<AudioSource>().First(s => s.clip.name == clip); }
	protected static Car[] Cars(string spawn) { return All<Car>().Where(c => c.spawn && c.spawn.name == spawn).ToArray(); }
}
