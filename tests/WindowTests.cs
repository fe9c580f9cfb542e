/*
 * Works the pause and game-over panels by taps at fixed pixels: pausing freezes play and Resume
 * restores it, Replay resets the run but keeps the level, Home loads the menu, the sound button
 * toggles and saves BgEffects, and the game-over panel restarts at a chosen level and saves only a
 * better best score.
 */
using UnityEngine;
using Xunit;

public class WindowTests : Play
{
	// Loses the last life with this score, and waits for the game-over panel.
	void GameOver(int score)
	{
		GamePlayManager.i_score = score;
		GamePlayManager.i_lives = 1;
		Until(() => GamePlayManager.i_lives == 0, 60);
		// 1.2 s covers the game-over window, which is up by 1.1 s after the last life.
		Say("wait 1.2");
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeGoesOn()
	{
		StartLevel(0);
		Say("wait 3");
		// The point 80 600 falls in the Pause button, x 22..140 and y 576..633; 0.2333 s is 7
		// frames, leaving the window 80 pixels high, and one more frame brings it to 0.
		Assert.Equal("sound buttons\n", Say("tap 80 600", "wait 0.2333"));
		Assert.Contains("window 0 0 -80 960 640", Say("look"));
		GameObject go = Obstacles()[0];
		Vector3 at = go.transform.position;
		Assert.Contains("window 0 0 0 960 640", Say("wait 0.0333", "look"));
		Say("wait 5");
		Assert.Equal(at, go.transform.position);
		Assert.Equal(2, Obstacles().Length);
		Assert.Equal("sound buttons\n", Say("tap 480 250", "wait 0.3"));
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("window", Say("look"));
		Say("wait 0.5");
		Assert.NotEqual(at, go.transform.position);
	}

	[Fact]
	public void PauseReplayRestartsTheLevelAndHomeGoesBackToTheMenu()
	{
		StartLevel(1);
		Say("wait 3");
		Manager().DecreaseTimeGap();
		GamePlayManager.i_score = 5;
		GamePlayManager.i_lives = 2;
		// Pause, then Replay at 480 400: lives go back to 5, score to 0 and the gap to 2, and the
		// level stays 1.
		Say("tap 80 600", "wait 0.3", "tap 480 400", "wait 0.3");
		Assert.Equal((5, 0, 1, 2f), (GamePlayManager.i_lives, GamePlayManager.i_score, GamePlayManager.i_level, Gap()));
		Assert.Empty(Obstacles());
		Assert.Equal(1, Time.timeScale);

		// Home taken while the panel is still sliding down, 80 pixels above its place.
		GameObject audio = GameObject.Find("AudioManager");
		Assert.Equal("sound buttons\nsound buttons\nload scene 0\n", Say("tap 80 600", "wait 0.2", "tap 140 60"));
		Assert.Equal(1, Time.timeScale);
		Assert.NotSame(audio, GameObject.Find("AudioManager"));
		// The menu's tap at y 500 is the third button, level 2.
		Assert.Contains("sound laugh", Say("wait 0.1", "tap 480 500", "wait 0.1"));
		Assert.Equal(2, GamePlayManager.i_level);
	}

	[Fact]
	public void SoundButtonTurnsSoundOffAndOnAndSavesIt()
	{
		StartLevel(0);
		Say("wait 1", "tap 80 600", "wait 0.3");
		Assert.Equal("", Say("tap 860 40"));
		Assert.DoesNotContain("sound", Say("tap 480 250", "wait 10"));
		// BgEffects 1 stands for sound off, and the next start reads it again.
		Assert.Equal(1, PlayerPrefs.GetInt("BgEffects"));
		Assert.DoesNotContain("sound", StartLevel(0) + Say("wait 1", "tap 80 600", "wait 0.3"));
		Assert.Equal("sound buttons\n", Say("tap 860 40"));
		Assert.Equal(0, PlayerPrefs.GetInt("BgEffects"));
	}

	[Fact]
	public void GameOverShowsTheScoresAndItsButtonsRestartOrGoHome()
	{
		StartLevel(2);
		GameOver(3);
		string look = Say("look");
		Assert.Contains("label BestScoreLabel 540 427 480 24 3", look);
		Assert.Contains("label GameOverScoreLabel 432 495 480 24 3", look);
		Say("tap 480 250", "wait 0.3");
		Assert.Equal((5, 0, 2, false), (GamePlayManager.i_lives, GamePlayManager.i_score, GamePlayManager.i_level, GamePlayUI.b_gameOver));
		for (int level = 0; level < 3; level++)
		{
			GameOver(0);
			// The game-over buttons at x 290, 500 and 700 restart at levels 0, 1 and 2.
			Say("tap " + new[] { 290, 500, 700 }[level] + " 370", "wait 0.3");
			Assert.Equal((5, level, false), (GamePlayManager.i_lives, GamePlayManager.i_level, GamePlayUI.b_gameOver));
		}
		GameOver(0);
		Assert.Equal("sound buttons\nload scene 0\n", Say("tap 140 160"));
	}

	[Fact]
	public void BestScoreIsSavedOnlyWhenBeatenAndKeptForTheNextStart()
	{
		StartLevel(0);
		GameOver(4);
		Say("tap 480 250", "wait 0.3");
		// A lower score of 2 leaves the saved best at 4, which the next start shows.
		GameOver(2);
		Assert.Contains("label GameOverScoreLabel 432 495 480 24 2", Say("look"));
		StartLevel(0);
		GameOver(1);
		Assert.Contains("label BestScoreLabel 540 427 480 24 4", Say("look"));
		Assert.Equal(4, PlayerPrefs.GetInt("BestScore"));
	}
}
