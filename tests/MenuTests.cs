/*
 * Checks the menus, sound and ads: the main menu's music and save loading, the pooled sounds and
 * the sound checkbox, and the level select's locks and bests. It also covers the more-games link
 * on each platform, the interstitial load-and-show cycle and the screenshot demo. Results are read
 * from sound sources, globals, the captured console output and files under the data path.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MainMenuPlaysMusicLoadsTheSaveAndKeepsOneOfEachAcrossScenes()
	{
		// Scores "0 500" give level 1 a best of 500, and any level not listed reads 0.
		Start(scores: "0 500");
		Do("wait 0.1");
		Assert.True(Source("menu").isPlaying);
		Assert.Equal(500, Globals.lvScores[1]);
		Assert.Equal(0, Globals.lvScores[20]);
		Assert.Contains("AdMob: interstitial loaded", output.ToString());
		Do("click Play", "wait 0.1");
		Assert.Equal("Select", Engine.LoadedScene);
		// Coming back to the menu must not add a second sound controller, ad listener or
		// persistent object.
		Do("click Back", "wait 0.1");
		Assert.Single(All<SoundController>());
		Assert.Single(All<AdmobAdListener>());
		Assert.Single(All<Persistent>());
		Assert.True(Source("menu").isPlaying);
	}

	[Fact]
	public void SoundPoolsEightSourcesAClipAndDoesNotRestartPlayingMusic()
	{
		Start();
		Do("wait 1");
		Assert.Equal(8, All<AudioSource>().Count(s => s.clip.name == "bip1"));
		for (int i = 0; i < 8; i++)
			Assert.True(SoundController.SoundPlay("bip1"));
		// Eight plays take the eight pooled sources, so a ninth finds none free and returns false.
		Assert.False(SoundController.SoundPlay("bip1"));
		Source("menu").loop = false;	// a restart would play the clip's full length from now
		SoundController.MusicPlay("menu");
		// The music has stopped by 59.5 s, so the second MusicPlay kept the first play's end and
		// did not restart it.
		Do("wait 59.5");
		Assert.False(Source("menu").isPlaying);
	}

	[Fact]
	public void SoundCheckboxSwitchesAllSoundAndIsSavedAtTheLevelsEnd()
	{
		Start();
		Do("wait 0.1");
		Assert.True(All<tk2dUIToggleControl>().Single().IsOn);
		Do("click SoundCheckbox");
		Assert.DoesNotContain(All<AudioSource>(), s => s.isPlaying);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(SoundController.SoundPlay("bip1"));
		Level();
		Finish();
		// keepSave restarts the game over the saved prefs, so the sound-off setting saved at the
		// level's end is read back.
		Start(keepSave: true);
		Do("wait 0.1");
		Assert.False(All<tk2dUIToggleControl>().Single().IsOn);
		Assert.False(Source("menu").isPlaying);
	}

	[Fact]
	public void FirstPlayGoesStraightToLevelOneWithAnInterstitial()
	{
		Start();
		Level();
		Assert.Equal("game", Engine.LoadedScene);
		Assert.Equal(1, Globals.lvToLoad);
		Assert.Single(All<FOG>());
		Assert.Contains("AdMob: interstitial shown", output.ToString());
	}

	[Fact]
	public void LevelSelectShowsBestsAndOpensLevelsByTheTotal()
	{
		Start(scores: "0 2100");
		Do("click Play", "wait 0.1");
		string look = Look();
		Assert.Contains("text Level_1/ButtonGraphic/Scores: Best:\\n2100", look);
		Assert.DoesNotContain("Level_2/", look);	// open, and never scored: no best
		// Level 3 asks for a total of 4000, so with 2100 its click leaves the game in Select,
		// while the open level 2 loads.
		Assert.Contains("text Level_3/Lock/Text: 4 000\\nTO OPEN", look);
		Assert.Contains("text Total: TOTAL BESTS:\\n2100", look);
		Do("click Level_3", "wait 0.1");
		Assert.Equal("Select", Engine.LoadedScene);
		Do("click Level_2", "wait 0.1");
		Assert.Equal("game", Engine.LoadedScene);
		Assert.Equal(2, Globals.lvToLoad);
		// The screen hit is logged just before the interstitial shows.
		Assert.Contains("Analytics: screen hit Level 2\nAdMob: interstitial shown", output.ToString());
	}

	[Fact]
	public void MoreGamesOpensTheStorePageUntilTheAskedForAdArrives()
	{
		Start();
		// The first click opens the store page and asks for an ad; by the second click the ad has
		// arrived, so its link opens and its texture shows.
		Do("click MoreGames", "click MoreGames");
		string[] links = output.ToString().Split('\n').Where(l => l.StartsWith("Open URL")).ToArray();
		Assert.Equal(new[] { "Open URL: http://games.example/tag/unity", "Open URL: http://ads.example/slot/1" }, links);
		Assert.Equal("ad 1", All<tk2dSpriteFromTexture>().Single().texture.name);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, false, "https://play.google.com/store/apps/developer?id=Example+Games")]
	[InlineData(RuntimePlatform.Android, true, "amzn://apps/android?s=Example%20Games")]
	[InlineData(RuntimePlatform.IPhonePlayer, false, "https://itunes.apple.com/us/artist/example-games/id000000000")]
	[InlineData(RuntimePlatform.WP8Player, false, "http://www.windowsphone.com/en-GB/store/publishers?publisherId=Example%20Games")]
	public void MoreGamesOpensThePlatformsStoreAndAmazonUsesItsOwnAdUnit(RuntimePlatform platform, bool amazon, string link)
	{
		Start(platform: platform, amazon: amazon);
		Do("click MoreGames");
		Assert.Contains("Open URL: " + link + "\n", output.ToString());
		// Only with the alternate store flag is its own ad unit logged right before the
		// interstitial loads.
		Assert.Equal(amazon, output.ToString().Contains("AdMob: ad unit ca-app-pub-0000000000000000/0000000000\nAdMob: interstitial loaded"));
	}

	[Fact]
	public void InterstitialsLoadAtStartAndAgainAfterEachShow()
	{
		Start();
		Assert.Contains("AdMob: interstitial loaded\nAdmobAdListener - OnReceiveAdInterstitial() Fired.", output.ToString());
		// With debug off, the listener no longer logs its Fired lines.
		All<AdmobAdListener>().Single().debug = false;
		output.GetStringBuilder().Clear();
		Level();
		string log = output.ToString();
		Assert.Contains("AdMob: interstitial shown and closed\nAdMob: interstitial loaded", log);
		Assert.DoesNotContain("Fired", log);
	}

	[Fact]
	public void DemoSavesScreenshotsAndTheTextureAsPngFiles()
	{
		Start("Demo");
		Do("gui Take Screenshot", "gui Save Sample");
		string look = Look();
		Assert.Contains("gui label: Screenshot was successfully saved", look);
		Assert.Contains("gui label: Sample was successfully saved", look);
		Assert.True(GameObject.Find("UI"));
		Do("wait 5");
		string[] files = Directory.GetFiles(Engine.DataPath, "*.png", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(f => f).ToArray();
		// ScreenshotManager numbers shots with one counter across file names, so the three shots
		// end in 1 to 3, and MyImage is the texture saved under its own name.
		Assert.Equal(new[] { "MyImage.png", "MyScreenshot_2.png", "Shot_1.png", "Shot_3.png" }, files);
		// These are the first four bytes of the PNG file signature.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(Engine.DataPath, "MyImage.png")).Take(4));
	}
}
