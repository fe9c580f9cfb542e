using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as a player would, from empty PlayerPrefs.
public abstract class Play
{
	readonly StringWriter printed = new StringWriter();

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(printed);
		Restart();
	}

	// A new start of the example: the PlayerPrefs file stays.
	protected void Restart()
	{
		Engine.Reset();
		UnityEngine.Random.seed = 7;
		GamePlayManager.i_lives = 5;
		GamePlayManager.i_score = 0;
		GamePlayUI.b_pause = GamePlayUI.b_slideUp = false;
		Host.Start();
	}

	// What the action printed.
	protected string Printed(Action action)
	{
		int from = printed.GetStringBuilder().Length;
		action();
		return printed.ToString().Substring(from);
	}

	protected string Say(params string[] commands)
	{
		return Printed(() => Array.ForEach(commands, Host.Command));
	}

	// A later start (no help screen) that picks level 0, 1 or 2 in the menu.
	protected string StartLevel(int level)
	{
		PlayerPrefs.SetInt("HelpScreen", 1);
		Restart();
		return Say("tap 480 " + (200 + 150 * level));
	}

	// Waits until `done`, for `seconds` at most.
	protected string Until(Func<bool> done, float seconds)
	{
		string said = "";
		for (float waited = 0; waited < seconds && !done(); waited += 0.1f)
			said += Say("wait 0.1");
		return said;
	}

	protected static GamePlayManager Manager()
	{
		return GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
	}

	protected static float Gap()
	{
		return (float)typeof(GamePlayManager).GetField("f_timeGapToGenObstacles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Manager());
	}

	protected static GameObject[] Obstacles()
	{
		return GameObject.FindGameObjectsWithTag("t_obstacles");
	}

	protected string Tap(GameObject go)
	{
		return Say("tap " + Host.ScreenPoint(go));
	}

	protected static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}
}
