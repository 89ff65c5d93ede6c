/*
 * Checks the end of a level through the Play helpers: each test starts the game, brings a level to
 * its end by a crash and bombs or by Finish, and drives the end window's buttons. It then reads
 * back the window's counting, the saved bests, Next, Retry and Quit, and checks pausing and fog as
 * well. Commands go through Do, and results come from live objects, sound sources, saved prefs and
 * the captured console output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests : Play
{
	[Fact]
	public void EndWindowCountsUpPlaysCashSavesTheBestAndHidesNextBelowTheThreshold()
	{
		Start();
		Level();
		Crash();
		Bombs(10);
		// The window opens three seconds after the last bomb, so at 3.1 s it is already open while
		// its total still counts up toward score plus damage.
		Do("wait 3.1");
		EndWindow window = All<EndWindow>().Single();
		int score = CarManager.instance.scoresLevel, damage = CarManager.instance.damgeLevel;
		Assert.True(int.Parse(window.totalText.text) < score + damage);
		// The window disables itself once counting is done, so the cash sound and the final texts
		// are read only after that.
		while (window.enabled)
			Do("wait 0.02");
		Assert.True(Source("cash").isPlaying);
		Assert.Equal(new[] { score, damage, score + damage }.Select(n => n.ToString()), new[] { window.scoreText, window.damageText, window.totalText }.Select(t => t.text));
		// The saved string holds one best per level after a leading 0: with no earlier save, level
		// 1's best becomes this total and level 2 stays 0.
		Assert.StartsWith("0 " + (score + damage) + " 0 ", PlayerPrefs.GetString("scores", ""));
		Assert.DoesNotContain("Next", Look());
		Do("click Quit");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void EndWindowKeepsTheHigherBestAndShowsNextOnceTheTotalReachesTheThreshold()
	{
		Start(scores: "0 10 50000");
		Level();
		Do("click Level_1", "wait 0.1");
		Finish();
		Do("click Next", "wait 0.1");
		Assert.Equal(2, Globals.lvToLoad);
		Finish();
		// From "0 10 50000", level 1's best of 10 is beaten and level 2 keeps 50000 although it
		// was just played, because a lower total never replaces a best.
		Assert.Matches("^0 [1-9][0-9]+ 50000 0 ", PlayerPrefs.GetString("scores", ""));
		Do("click Map", "wait 0.1");
		Assert.Equal("Select", Engine.LoadedScene);
	}

	[Fact]
	public void NextOnTheLastLevelShowsWithoutAnErrorAndGoesToTheMap()
	{
		Start(scores: "0 70000");
		Level();
		Do("click Level_20", "wait 0.1");
		Finish();
		Assert.DoesNotContain("Exception", output.ToString());
		Do("click Next", "wait 0.1");
		Assert.Equal("Select", Engine.LoadedScene);
	}

	[Fact]
	public void EveryThirdRetryShowsAnInterstitial()
	{
		Start();
		Level();
		for (int retry = 1; retry <= 3; retry++)
		{
			Finish();
			output.GetStringBuilder().Clear();
			Do("click Retry", "wait 0.1");
			Assert.Equal("game", Engine.LoadedScene);
			Assert.Equal(retry == 3, output.ToString().Contains("interstitial shown"));
		}
	}

	[Fact]
	public void PauseStopsTimeTrafficAndBombsUntilPressedAgain()
	{
		Start();
		Level();
		Do("wait 3", "key Cancel");
		Car car = All<Car>().First(c => c.spawn);
		Vector3 at = car.transform.position;
		Assert.Single(All<PauseWindow>());
		Assert.Equal(0, Time.timeScale);
		Do("wait 1");
		Assert.Equal(at, car.transform.position);
		Do("key Cancel", "wait 0.1");
		Assert.Empty(All<PauseWindow>());
		Assert.NotEqual(at, car.transform.position);
		Crash();
		Do("key Cancel", "tap 400 300");
		Assert.Equal("10", Text("Bombs Count"));
		Do("click Resume", "tap 400 300");
		Assert.Equal("9", Text("Bombs Count"));
	}

	[Fact]
	public void FogIsOnInALevelAndOffOnceItIsLeftAndVanishHidesAnObject()
	{
		Start();
		Level();
		Do("wait 0.1");
		Assert.True(RenderSettings.fog);
		GameObject.Find("Tree").SendMessage("Vanish");
		Assert.False(GameObject.Find("Tree").GetComponent<Renderer>().enabled);
		Finish();
		Do("click Main", "wait 0.1");
		Assert.False(RenderSettings.fog);
	}
}
