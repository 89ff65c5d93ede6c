/*
 * Checks traffic and bombing in a level. Cars come from spawn points, and crossings toggled closed
 * hold them in queues. Waiting raises the anger meter until it ends the level, and after the first
 * crash taps drop bombs instead. Tests advance time in small Do steps and read car states, counts
 * and texts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void CarsSpawnDriveAndScoreAHundredAtTheEndShownAsARisingFadingText()
	{
		Start();
		Level();
		// At most 400 steps of 0.02 s, so 8 s in all, until the first car reaches the end and
		// scores.
		for (int i = 0; i < 400 && CarManager.instance.scoresLevel == 0; i++)
			Do("wait 0.02");
		Assert.Equal(100, CarManager.instance.scoresLevel);
		ScoresUp score = All<ScoresUp>().Single();
		Assert.Equal("100", score.textmesh.text);
		float y = score.transform.position.y, alpha = score.textmesh.color.a;
		Do("wait 0.5");
		// Over half a second the text rises and its alpha falls; by one second its object tests
		// false, so it is gone.
		Assert.True(score.transform.position.y > y && score.textmesh.color.a < alpha);
		Do("wait 0.5");
		Assert.False(score);
		Assert.Contains(All<Car>(), c => c.spawn == null && c.transform.position.z == -16);	// from the infinite spawn point
	}

	[Fact]
	public void SpawnPointsHoldTwoCarsAtMostAndNoneIsMadeWhenAllAreBusy()
	{
		Start();
		Level();
		// Both toggles close their crossings, so after 12 s each road is full: two cars per spawn
		// point, and no third is made.
		Do("click ToggleA", "click ToggleB", "wait 12");
		Assert.Equal(2, Cars("SpawnA").Length);
		Assert.Equal(2, Cars("SpawnB").Length);
	}

	[Fact]
	public void AClosedCrossingHoldsCarsInAQueueThatItsOpeningReleases()
	{
		Start();
		Level();
		Do("click ToggleA", "click ToggleB", "wait 12");
		Car[] road = Cars("SpawnA");
		Assert.All(road, c => Assert.Equal(Car.State.Stay, c.curState));
		Assert.Single(road, c => c.cross != null);	// the other waits behind it
		Do("click ToggleA", "wait 1");
		Assert.All(road, c => Assert.Equal(Car.State.Move, c.curState));
		Assert.All(Cars("SpawnB"), c => Assert.Equal(Car.State.Stay, c.curState));
	}

	[Fact]
	public void WaitingCarsGetAngryUntilTheMeterEndsTheLevel()
	{
		Start();
		Level();
		Do("click ToggleA", "click ToggleB", "wait 7");
		Car first = Cars("SpawnA").Single(c => c.cross != null);
		Assert.Equal("cross", first.GetComponentsInChildren<SpriteRenderer>().Single().sprite.name);
		Assert.True(Source("bip1").isPlaying || Source("bip2").isPlaying);
		// The meter's width is 4 at a full 100, so a meter of 25 gives a scale of 1.
		Assert.Equal(4f * CarManager.instance.angerMeter / 100, All<AngryMeter>().Single().transform.localScale.x);
		Assert.True(CarManager.instance.angerMeter > 0);
		// Up to 60 more seconds until the meter reaches 100 and the end window opens.
		for (int i = 0; i < 60 && All<EndWindow>().Length == 0; i++)
			Do("wait 1");
		Assert.Equal(100, CarManager.instance.angerMeter);
		Assert.Single(All<EndWindow>());
	}

	[Fact]
	public void RampCarsThatFallBelowTheRoadAreRemoved()
	{
		Start();
		Level();
		for (int i = 0; i < 200 && !All<Car>().Any(); i++)
			Do("wait 0.02");
		Car car = All<Car>().Single(c => c.spawn == null);
		Do("wait 3");
		Assert.True(car.transform.position.y < -0.8f);
		Assert.False(car);
	}

	[Fact]
	public void TheFirstCrashEndsTrafficAndTapsDropBombs()
	{
		Start();
		Level();
		Crash();
		Assert.Equal(CarManager.State.Bomb, CarManager.instance.curState);
		Assert.Empty(All<Cross>());
		Assert.Empty(All<SpawnPoint>());
		Assert.Empty(All<InfinitSpawnPoint>());
		Assert.DoesNotContain(All<Car>(), c => c.curState == Car.State.Stay);
		string look = Look();
		Assert.Contains("Tap to drop bombs!", look);
		Assert.Contains("text Bombs Count: 10", look);
		Do("tap 400 300");
		Assert.Equal("9", Text("Bombs Count"));
		Assert.Single(All<Bomb>());
	}

	[Fact]
	public void BombsCrashDamageAndPushCarsAndPropsAndWreckCarsBelowZero()
	{
		Start();
		Level();
		Crash();
		// Taps at 400 300 are the screen's centre, and the nearest car at full health is expected
		// under them. Each bomb costs it 3 per collider, so 10 falls to 4, and a second bomb takes
		// it below zero into Crashed.
		Car car = All<Car>().Where(c => c.health == 10).OrderBy(c => c.transform.position.magnitude).First();
		Do("tap 400 300", "wait 0.02");
		Assert.Equal(Car.State.Crash, car.curState);
		Assert.Equal(4, car.health);	// 3 for each of its two colliders
		Assert.True(car.rigidbody.velocity.y > 0);
		int damage = CarManager.instance.damgeLevel;
		Do("tap 400 300", "wait 0.02");
		Assert.Equal(Car.State.Crashed, car.curState);
		Assert.Equal("wreck", car.GetComponentsInChildren<MeshRenderer>().Single().material.name);
		Assert.True(CarManager.instance.damgeLevel >= damage + 200);
		Assert.Contains(All<Bomb>(), b => (b.transform.position - car.transform.position).magnitude < 2);	// it moved on since
		Do("tap 520 420", "wait 0.04");	// beside the crate
		Assert.True(GameObject.Find("Crate").GetComponent<Rigidbody>().velocity.magnitude > 0);
	}

	[Fact]
	public void TopTenthTapsSpendNoBombAndTheTenthBombEndsTheLevelThreeSecondsLater()
	{
		Start();
		Level();
		Crash();
		// On the 600-pixel screen the top tenth is y from 540 up, so a tap at 590 drops nothing
		// and spends no bomb.
		Do("tap 400 590");
		Assert.Equal("10", Text("Bombs Count"));
		Assert.Empty(All<Bomb>());
		Bombs(10);
		Do("tap 400 300");
		Assert.Equal("0", Text("Bombs Count"));
		// The end window waits three seconds after the last bomb: it is not there at 2.8 s, and it
		// is there by 3.1 s.
		Do("wait 2.8");
		Assert.Empty(All<EndWindow>());
		Do("wait 0.3");
		Assert.Single(All<EndWindow>());
	}
}
