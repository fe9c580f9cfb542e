/*
 * Plays the game scene at each level and checks the printed lines and object states: spawn places,
 * inward motion and textures, speed rising with the score, the cap of 30 obstacles, taps, strikes
 * that score and shorten the spawn gap, alerts, lives lost to hits, limiters and the on-screen
 * score. Until checks every 0.1 s, so timings hold only to within three frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : Play
{
	static readonly string[] kinds = { "Ball(Clone)", "Balloon(Clone)", "Bee(Clone)" };

	/// <summary>
	/// Waits at most 1 s for a spawn, then 0.1 s more; if none has spawned by then, indexing
	/// throws.
	/// </summary>
	GameObject FirstObstacle()
	{
		Until(() => Obstacles().Length > 0, 1);
		Say("wait 0.1");
		return Obstacles()[0];
	}

	[Fact]
	public void EachGapSpawnsOneObstacleOfTheLevelFromASideOrTheTop()
	{
		for (int level = 0; level < 3; level++)
		{
			StartLevel(level);
			Dictionary<GameObject, Vector3> seen = new Dictionary<GameObject, Vector3>();
			// The check never passes, so Until runs the full 19 s, noting each obstacle where it
			// was first seen; 10 spawns are expected.
			Until(() =>
			{
				foreach (GameObject go in Obstacles())
					seen.TryAdd(go, go.transform.position);
				return false;
			}, 19);
			Assert.Equal(10, seen.Count);
			Assert.All(seen.Keys, o => Assert.Equal(kinds[level], o.name));
			Vector3[] at = seen.Values.ToArray();
			// Spawns lie at the sides, |x| > 5.8 with y 0.8..14.2, or, for levels 0 and 1 only, on
			// top, |x| 0.8..5.2 with y > 10.8.
			Assert.All(at, p => Assert.True(Math.Abs(p.x) > 5.8 && p.y > 0.8 && p.y < 14.2 || level != 2 && Math.Abs(p.x) > 0.8 && Math.Abs(p.x) < 5.2 && p.y > 10.8));
			Assert.Equal(level != 2, at.Any(p => Math.Abs(p.x) < 5.5));
		}
	}

	[Fact]
	public void ObstaclesMoveInwardAndBalloonsAndBeesTakeATexture()
	{
		for (int level = 0; level < 3; level++)
		{
			StartLevel(level);
			GameObject go = FirstObstacle();
			float x = go.transform.position.x;
			string flying = Say("wait 1");
			// Inward means |x| shrinks by over 0.4 in a second: from x -9, a move to -8.5 gives -1
			// * 0.5 = -0.5.
			Assert.True(Math.Sign(x) * (go.transform.position.x - x) < -0.4);
			if (level == 1)
				Assert.StartsWith("BalloonTexture", go.renderer.material.mainTexture.name);
			if (level == 2)
			{
				Assert.StartsWith("BeeTexture", go.transform.Find("Bee_AnimPart/Bee_model/bee_body2").renderer.material.mainTexture.name);
				Assert.Equal(0, Count(flying, "Fly"));
				Assert.Equal(3f, go.animation["Fly"].speed);
				Assert.Equal(WrapMode.Loop, go.animation["Fly"].wrapMode);
			}
		}
	}

	[Fact]
	public void SpeedGrowsByAFifthEachFiftyPointsUpToOneAndAHalf()
	{
		// 0.5 plus 0.1 for each full 50 points, capped: 49 adds nothing, 100 adds two steps, and
		// 1000 would give 2.5 but stops at 1.5.
		foreach ((int score, float speed) in new[] { (49, 0.5f), (100, 0.7f), (1000, 1.5f) })
		{
			StartLevel(0);
			GamePlayManager.i_score = score;
			Assert.Equal(speed, FirstObstacle().GetComponent<ObstaclesManager>().f_obstacleMoveSpeed, 4);
		}
	}

	[Fact]
	public void NoMoreThanThirtyObstaclesAtOnce()
	{
		StartLevel(0);
		FirstObstacle();
		while (Obstacles().Length < 30)
			UnityEngine.Object.Instantiate(Manager().go_obstacles[0], new Vector3(-8, 8, 0), Quaternion.identity);
		Say("wait 4.5");
		Assert.Equal(30, Obstacles().Length);
	}

	[Fact]
	public void TapMarksTheObstacleAddsTheIndicatorAndHalvesItsSpeed()
	{
		StartLevel(0);
		GameObject go = FirstObstacle();
		ObstaclesManager om = go.GetComponent<ObstaclesManager>();
		Tap(go);
		// A second tap does not halve again: 0.5 becomes 0.25 once.
		Tap(go);
		Assert.True(om.b_tapped);
		Assert.NotNull(go.transform.Find("IndicatorCircle(Clone)"));
		Assert.Equal(0.25f, om.f_obstacleMoveSpeed);
	}

	[Fact]
	public void TappedObstacleInTheZoneIsStruckOnceAndScores()
	{
		StartLevel(0);
		// At 49, one strike reaches 50, and the spawn gap is expected to go from 2 to 1.9.
		GamePlayManager.i_score = 49;
		GameObject go = null;
		// Picks an obstacle just outside the |x| ≤ 3 attack zone and below y 9, so it is tapped
		// before it reaches the zone.
		Until(() => (go = Obstacles().FirstOrDefault(o => Math.Abs(o.transform.position.x) is > 3.2f and < 4 && o.transform.position.y < 9)) != null, 30);
		Tap(go);
		string struck = Until(() => !Obstacles().Contains(go), 30) + Say("wait 0.2");
		Assert.Matches("animation TiTi Attack_[0-9]+\n(.*\n)*sound ball\n", struck);
		Assert.Equal(1, Count(struck, "Attack_"));
		Assert.Equal(50, GamePlayManager.i_score);
		Assert.Equal(1.9f, Gap(), 4);
		Assert.Single(Engine.objects, o => o.name.StartsWith("Particle"));
		Assert.Contains("Score : 50", Say("look"));
	}

	[Fact]
	public void SpawnGapNeverGoesBelowOneSecond()
	{
		StartLevel(0);
		Say("wait 0.1");
		for (int i = 0; i < 15; i++)
			Manager().DecreaseTimeGap();
		Assert.Equal(1f, Gap());
	}

	[Fact]
	public void UntappedObstacleInTheZoneGetsOneAlert()
	{
		StartLevel(0);
		Func<GameObject, bool> alerted = o => o.GetComponent<ObstaclesManager>().b_alertIndicator;
		Until(() => Obstacles().Any(alerted), 20);
		Vector3 at = Obstacles().First(alerted).transform.position;
		Assert.True(Math.Abs(at.x) <= 3 && at.y < 10.2);
		Say("wait 0.5");
		Assert.Equal(Obstacles().Count(alerted), Engine.objects.Count(o => o.name == "AlertIndicatorCircle(Clone)"));
	}

	[Fact]
	public void HitsTakeALifeAndTheFifthEndsTheGame()
	{
		StartLevel(0);
		// Lives start at 5, so reaching 1 takes four hits, each printing Cry and its sound.
		string hits = Until(() => GamePlayManager.i_lives == 1, 120);
		Assert.Equal(4, Count(hits, "animation TiTi Cry\nsound cry\n"));
		Assert.Equal(1, Count(Say("look"), "texture LifeIcon"));
		Assert.NotEmpty(Obstacles());
		Until(() => GamePlayManager.i_lives == 0, 60);
		Assert.Empty(Obstacles());
		// The game-over window, id 1, is not up 0.6 s after the last life but is by 1.1 s.
		Say("wait 0.6");
		Assert.False(GamePlayUI.b_gameOver);
		Say("wait 0.5");
		Assert.Contains("window 1 0 0 960 640", Say("look"));
		Say("wait 3");
		Assert.Empty(Obstacles());
	}

	[Fact]
	public void ObstacleThatTouchesALimiterGoes()
	{
		StartLevel(0);
		Say("wait 0.1");
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Manager().go_obstacles[0], new Vector3(11, 8, 0), Quaternion.Euler(new Vector3(0, 0, 180)));
		Say("wait 1");
		Assert.Contains(go, Obstacles());
		// The clone's box meets the right limiter's once x reaches 12, one unit from its start; it
		// is still there after 1 s and gone after 3.
		Say("wait 2");
		Assert.DoesNotContain(go, Obstacles());
	}

	[Fact]
	public void ScreenShowsTheScoreALifeIconPerLifeAndThePauseButton()
	{
		StartLevel(0);
		GamePlayManager.i_score = 7;
		GamePlayManager.i_lives = 3;
		string look = Say("wait 0.1", "look");
		Assert.Contains("label ScoreLabel 22 6 480 40 Score : 7", look);
		Assert.Equal(3, Count(look, "texture LifeIcon"));
		Assert.Contains("button Pause 22 576 118 57", look);
	}
}
