/*
 * Drives the menu scene: its window, background and three level buttons, level picks that load
 * scene 1 and keep the AudioManager, the saved sound setting read back, the help screen on a first
 * start only, and AudioManager.PlayEffects mapping names to sources.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MenuPicksKeepTheAudioManagerClickAndLoadTheGameAtTheirLevel()
	{
		string look = Say("look");
		Assert.Contains("window 0 0 0 960 640\ntexture MenuBg 0 0 960 640\nbutton Balls", look);
		Assert.Contains("button Bubbles", look);
		Assert.Contains("button Bees", look);
		for (int level = 0; level < 3; level++)
		{
			// StartLevel taps y 200, 350 and 500, the three buttons in turn.
			Assert.StartsWith("sound buttons\nload scene 1\n", StartLevel(level));
			Assert.Equal(level, GamePlayManager.i_level);
			Assert.NotNull(GameObject.Find("AudioManager"));
		}
	}

	[Fact]
	public void SavedSoundSettingIsReadBackByTheMenu()
	{
		PlayerPrefs.SetInt("BgEffects", 1);
		Restart();
		Assert.Equal("load scene 1\n", Say("tap 480 200"));
		Assert.False(Menu.b_sound);
	}

	[Fact]
	public void FirstStartWaitsBehindTheHelpScreenAndLaterStartsBeginAtOnce()
	{
		// With no HelpScreen pref saved, the level 1 tap leads to the help screen, and play begins
		// only after the tap at 480 100.
		Say("tap 480 350", "wait 3");
		Assert.Contains("button HelpScreen 0 0 960 640", Say("look"));
		Assert.Empty(Obstacles());
		Assert.Equal("animation TiTi Laugh\nsound laugh\n", Say("tap 480 100", "wait 3"));
		Assert.Equal(2, Obstacles().Length);
		Assert.Equal("Balloon(Clone)", Obstacles()[0].name);

		string later = StartLevel(1) + Say("wait 3");
		Assert.Equal(1, Count(later, "sound laugh"));
		Assert.DoesNotContain("HelpScreen", Say("look"));
		Assert.Equal(2, Obstacles().Length);
	}

	[Fact]
	public void EachSoundPlaysItsSourceAndOtherNamesNothing()
	{
		string[] names = { "Laugh", "Cry", "Ball", "Balloon", "Bee", "Buttons", "Other" };
		Assert.Equal("sound laugh\nsound cry\nsound ball\nsound balloon\nsound bee\nsound buttons\n",
			Printed(() => Array.ForEach(names, AudioManager.PlayEffects)));
	}
}
