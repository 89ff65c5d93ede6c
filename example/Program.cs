// The start: it does the engine's part. It registers the scenes, loads "Main" (or the scene named on the
// command line), and turns typed commands into the player's input, running the frames between them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	const string Help = "commands: click NAME, tap X Y, key NAME, gui LABEL, wait SECONDS, look, quit";

	public static void Main(string[] args)
	{
		// The value after --platform must name a RuntimePlatform member; Enum.Parse throws on any
		// other name, and the indexer throws if --platform is the last argument.
		int option = Array.IndexOf(args, "--platform");
		if (option >= 0) Engine.Platform = Enum.Parse<RuntimePlatform>(args[option + 1]);
		Scenes.Amazon = args.Contains("--amazon");
		Scenes.Register();
		// The scene is the first argument that is neither a "--" flag nor the platform's value;
		// with none, "Main" loads.
		Engine.Load(args.Where((a, i) => !a.StartsWith("--") && (option < 0 || i != option + 1)).FirstOrDefault() ?? "Main");
		Console.WriteLine(Help);
		string line;
		// Stops on quit, at the end of input (ReadLine gives null), or when a command returns
		// false.
		while (!Engine.Quit && (line = Console.ReadLine()) != null && Execute(line)) { }
	}

	// Runs one command and at least one frame; false ends the run.
	public static bool Execute(string line)
	{
		// Splitting at the first space only keeps the rest whole, so names and labels may hold
		// spaces.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
				GameObject target = GameObject.Find(arg);
				if (target == null || target.GetComponent<tk2dUIItem>() == null) Console.WriteLine("no active button named " + arg);
				else target.GetComponent<tk2dUIItem>().Click();
				break;
			case "tap":
				// Invariant culture reads "1.5" in any locale; fewer than two numbers throw here.
				float[] xy = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				Engine.Tap(xy[0], xy[1]);
				break;
			case "key": Engine.Press(arg); break;
			case "gui": Engine.PressGui(arg); break;
			// Run advances time itself, so the extra frame below is skipped; look runs one frame
			// first so it reports the newest state.
			case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return true;
			case "look": Engine.Frame(); Look(); return true;
			case "quit": return false;
			default: Console.WriteLine(Help); break;
		}
		Engine.Frame();
		return true;
	}

	/// <summary>
	/// Joins names from the root down, e.g. "Level_1/ButtonGraphic/Scores".
	/// </summary>
	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	// What the screen shows.
	static void Look()
	{
		Console.WriteLine("scene: " + Engine.LoadedScene + (Object.FindObjectOfType<CarManager>() ? ", level " + Globals.lvToLoad : ""));
		Console.WriteLine("buttons: " + string.Join(", ", Object.FindObjectsOfType<tk2dUIItem>()
			.Where(b => b.GetComponent<Collider>() == null || b.GetComponent<Collider>().enabled).Select(b => b.name)));
		foreach (tk2dTextMesh t in Object.FindObjectsOfType<tk2dTextMesh>().Where(t => t.text != ""))
			Console.WriteLine("text " + Path(t.transform) + ": " + t.text.Replace("\n", "\\n"));
		foreach (Cross c in Object.FindObjectsOfType<Cross>())
			Console.WriteLine("crossing " + c.toggle.name + ": " + (c.open ? "open" : "closed"));
		foreach (Car c in Object.FindObjectsOfType<Car>())
			Console.WriteLine("car " + c.curState + ", health " + c.health + ", at " + c.transform.position);
		AngryMeter meter = Object.FindObjectOfType<AngryMeter>();
		if (meter) Console.WriteLine("anger bar: " + meter.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture));
		foreach (string drawn in Engine.Drawn)
			Console.WriteLine("gui " + drawn.Replace("\n", "\\n"));
	}
}
