// The game's scenes, made in code since Unity's scene files are not here: each holds the objects, components
// and inspector values that the scripts read. Art and sound are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Layer 8 holds cars and 9 the ground; the bomb mask below is 1 &lt;&lt; 9 = 512.
	/// </summary>
	public const int CarLayer = 8, GroundLayer = 9;
	public static bool Amazon;	// the Amazon build: its own interstitial unit and store link

	public static void Register()
	{
		Engine.SetLayer(CarLayer, "Car");
		Engine.SetLayer(GroundLayer, "Ground");
		Engine.AddScene("Main", MainScene);
		Engine.AddScene("Select", SelectScene);
		Engine.AddScene("loading", () => Obj("LoadingLevel").AddComponent<LoadingLevel>());
		Engine.AddScene("game", GameScene);
		// Levels load by number as text, "1" to "20", and all share one layout.
		for (int i = 1; i <= 20; i++)
			Engine.AddScene(i.ToString(), LevelScene);
		Engine.AddScene("Demo", DemoScene);
	}

	// Sets a serialized private field, as Unity's inspector does.
	static void Set(object target, string field, object value)
	{
		// Walks the base types because DeclaredOnly sees one class at a time, so a base class's
		// private field is found too. Every class declaring that name is set; an unknown name sets
		// nothing and raises no error.
		for (Type t = target.GetType(); t != null; t = t.BaseType)
			t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetValue(target, value);
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		// The parent is set before the position, so x, y and z are relative to it.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Button(string name, string function, GameObject parent = null)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<tk2dUIItem>();
		g.AddComponent<GUIButton>().functionToCall = function;
		return g;
	}

	static tk2dTextMesh Text(string name, GameObject parent = null) { return Obj(name, parent).AddComponent<tk2dTextMesh>(); }

	/// <summary>
	/// Music clips last 60 seconds; a sound test waits 59.5 of them to tell a restart from none.
	/// </summary>
	static AudioClip[] Clips(float length, params string[] names) { return names.Select(n => new AudioClip { name = n, length = length }).ToArray(); }

	// A trigger across a road.
	static void Zone(GameObject g)
	{
		BoxCollider zone = g.AddComponent<BoxCollider>();
		zone.isTrigger = true;
		zone.size = new Vector3(2, 1, 0.5f);
	}

	static void MainScene()
	{
		Obj("Globals").AddComponent<Globals>();
		SoundController sound = Obj("SoundController").AddComponent<SoundController>();
		sound.music = Clips(60, "menu", "game", "endlevel");
		sound.sound = Clips(1, "car_crash", "car_go1", "bip1", "bip2", "explosion2", "cash");
		GameObject background = Obj("Background");
		background.AddComponent<Camera>();
		background.AddComponent<Persistent>();
		GameObject ads = Obj("Ads");
		ads.AddComponent<AdmobAdListener>();
		Set(ads.AddComponent<Interstitial>(), "m_isAmazon", Amazon);
		Obj("MainScreen").AddComponent<MainScreen>();
		Button("Play", "toTheMap");
		Button("Quit", "toEndGame");
		GameObject box = Obj("SoundCheckbox");
		box.AddComponent<tk2dUIItem>();
		box.AddComponent<tk2dUIToggleControl>();
		box.AddComponent<GUICheckbox>().functionToCall = "soundToggleClicked";
		GameObject more = Obj("MoreGames");
		// MoreGames has no GUIButton; its click sends the message to its own object, where Advert
		// receives it.
		more.AddComponent<tk2dUIItem>().OnClick += () => more.SendMessage("MoreGamesButtonClicked");
		Advert advert = more.AddComponent<Advert>();
		Set(advert, "m_texture", more.AddComponent<tk2dSpriteFromTexture>());
		Set(advert, "m_isAmazon", Amazon);
	}

	static void SelectScene()
	{
		SelectorScreen screen = Obj("SelectorScreen").AddComponent<SelectorScreen>();
		// Length 21 lets the index equal the level number; index 0 stays null.
		screen.locks = new Transform[21];
		for (int i = 1; i <= 20; i++)
		{
			GameObject level = Button("Level_" + i, "LoadLevel");
			level.AddComponent<BoxCollider>();
			Text("Scores", Obj("ButtonGraphic", level));
			Text("Text", Obj("Lock", level));
			screen.locks[i] = level.transform;
		}
		screen.totalScores = Text("Total");
		Button("Back", "toTheMain");
	}

	static void GameScene()
	{
		// Looking down on the crossroads: screen x runs along world x, screen y along world z.
		GameObject eye = Obj("Main Camera", null, 0, 20, 0);
		eye.transform.rotation = Quaternion.Euler(90, 0, 0);
		Camera view = eye.AddComponent<Camera>();
		view.orthographic = true;
		view.orthographicSize = 10;
		Obj("UI Camera").AddComponent<tk2dCamera>();
		UIManager ui = Obj("UIManager").AddComponent<UIManager>();
		ui.scoresUp = Engine.Prefab(() => { GameObject g = Obj("ScoresUp"); g.AddComponent<tk2dTextMesh>(); return g.AddComponent<ScoresUp>(); });
		ui.emotionSprites = new[] { "calm", "cross", "furious" }.Select(n => new Sprite { name = n }).ToArray();
		ui.emotion = Engine.Prefab(() => Obj("Emotion").AddComponent<SpriteRenderer>());
		ui.emotion.sprite = ui.emotionSprites[0];
		ui.losePref = Engine.Prefab(EndPrefab);
		ui.pausePref = Engine.Prefab(() => { GameObject g = Obj("PauseWindow"); g.AddComponent<PauseWindow>(); Button("Resume", "PauseGame", g); return g.transform; });
		Obj("CarManager").AddComponent<CarManager>().carsPrefabs = new[] { Engine.Prefab(CarPrefab) };
		BombManager bombs = Obj("BombManager").AddComponent<BombManager>();
		bombs.bombPref = new[] { Engine.Prefab(() => Obj("Bomb").AddComponent<Bomb>().transform) };
		// Bombs test only against the ground layer.
		bombs.layerMask = 1 << GroundLayer;
		// "Cancel" lets the key command pause as well as the button.
		Button("Pause", "PauseGame").GetComponent<GUIButton>().keyAction = "Cancel";
		Obj("AngryMeter").AddComponent<AngryMeter>().maxScale = 4;
	}

	static Transform EndPrefab()
	{
		GameObject g = Obj("EndWindow", null, 0, 0, 5);
		EndWindow window = g.AddComponent<EndWindow>();
		window.scoreText = Text("Score", g);
		window.damageText = Text("Damage", g);
		window.totalText = Text("Total", g);
		window.m_nextButton = Button("Next", "NextLevel", g);
		// Next starts hidden; the tests expect it to appear only once the total reaches the
		// threshold.
		window.m_nextButton.SetActive(false);
		Button("Retry", "ResetLevel", g);
		Button("Map", "toTheMap", g);
		Button("Main", "toTheMain", g);
		Button("Quit", "toEndGame", g);
		return g.transform;
	}

	static Car CarPrefab()
	{
		GameObject g = Obj("Car");
		g.tag = "Car";
		g.layer = CarLayer;
		Car car = g.AddComponent<Car>();
		// Index 0 paints the car, and the tests expect index 1 after it is wrecked.
		car.mat = new[] { new Material { name = "paint" }, new Material { name = "wreck" } };
		car.health = 10;
		g.AddComponent<Rigidbody>();
		g.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
		// A second collider, so a bomb damages the car twice: 3 each, taking health 10 to 4.
		BoxCollider ahead = g.AddComponent<BoxCollider>();	// sees what is ahead of the car
		ahead.isTrigger = true;
		// Centre 2 and depth 2 cover 1 to 3 units in front.
		ahead.center = new Vector3(0, 0, 2);
		ahead.size = new Vector3(0.8f, 1, 2);
		Obj("Model", g).AddComponent<MeshRenderer>().material = car.mat[0];
		return car;
	}

	// One layout serves every level: two roads crossing at the origin.
	static void LevelScene()
	{
		// Centre -0.5 and height 1 put the ground's top at y 0, where cars at y 0.5 and height 1
		// rest.
		GameObject ground = Obj("Ground", null, 0, -0.5f, 0);
		ground.tag = "Ground";
		ground.layer = GroundLayer;
		ground.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
		Obj("FOG").AddComponent<FOG>();
		Road("A", 0);
		Road("B", 90);
		// Background traffic, off the screen, on a road that runs down off the map.
		GameObject ramp = Obj("InfinitSpawnPoint", null, -20, 0.5f, -16);
		// The 2° tilt slopes the ramp downward; its cars drop below the road and are removed.
		ramp.transform.rotation = Quaternion.Euler(2, 90, 0);
		ramp.AddComponent<InfinitSpawnPoint>();
		Text("Bombs Count");
		GameObject crate = Obj("Crate", null, 4, 0.5f, 4);
		crate.tag = "Object";
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<BoxCollider>();
		GameObject tree = Obj("Tree", null, -5, 0.5f, 5);
		tree.AddComponent<MeshRenderer>();
		tree.AddComponent<Disappear>();
	}

	// A road along the heading: cars spawn at its start, its crossing stands before the crossroads, its End past it.
	static void Road(string id, float heading)
	{
		Quaternion turn = Quaternion.Euler(0, heading, 0);
		Func<string, float, GameObject> at = (name, along) =>
		{
			GameObject g = Obj(name);
			// The heading turns the offset: at 90, Spawn -12 lands at (-12, 0.5, 0). Spawn is at
			// -12, Cross at -3 and End at 12.
			g.transform.position = turn * new Vector3(0, 0.5f, along);
			g.transform.rotation = turn;
			return g;
		};
		at("Spawn" + id, -12).AddComponent<SpawnPoint>();
		GameObject cross = at("Cross" + id, -3);
		Zone(cross);
		GameObject toggle = Obj("Toggle" + id, cross, 0, 4.5f, 0);
		toggle.AddComponent<tk2dUIItem>();
		cross.AddComponent<Cross>().toggle = toggle.AddComponent<tk2dUIToggleControl>();
		Obj("Pad", toggle).AddComponent<BoxCollider>();
		GameObject end = at("End" + id, 12);
		end.tag = "End";
		Zone(end);
	}

	static void DemoScene()
	{
		Obj("DemoScript").AddComponent<DemoScript>().texture = new Texture2D(64, 64) { name = "Sample" };
		Screenshots shots = Obj("Screenshots").AddComponent<Screenshots>();
		// Field names must match the class exactly, since Set ignores a name it cannot find.
		Set(shots, "m_inervalBetweenScreenshots", 5f);
		Set(shots, "m_screenshotPrefix", "Shot");
		Obj("UI");
	}
}
