/*
 * Draws the in-game interface with immediate-mode GUI: a first-run help screen, a pause button,
 * lives and score, and the pause and game over windows. The windows slide by changing f_pauseYVal,
 * driven by static flags that GamePlayManager also sets. OnGUI opens a panel by setting
 * b_slideDown and Update animates it. When a slide up ends, Update clears b_pause or b_gameOver,
 * which stops the window being drawn. Buttons reach GamePlayManager by finding its object by name.
 */
using UnityEngine;

public class GamePlayUI : MonoBehaviour {
	public GUISkin gui_TiTi;
	public Texture2D t2d_pauseBg;
	public Texture2D t2d_gameOverBg;
	public Texture2D t2d_obstacles;

	private Rect r_pauseRect;
	private Rect r_gameOverRect;

	/// <summary>
	/// Top edge of the windows: -Screen.height keeps them off screen above, and 0 shows them fully.
	/// </summary>
	private float f_pauseYVal;
	public static bool b_slideUp;
	public static bool b_slideDown = false;
	public static bool b_showHelpScreen;
	public static bool b_pause;
	public static bool b_gameOver;

	void Start () {
		Input.multiTouchEnabled = false;
		f_pauseYVal = -Screen.height;
		b_slideDown = false;
		b_gameOver = false;
		// GetInt returns 0 for an unset key, so the help screen shows only until it is first seen;
		// in that case the round starts when the help is tapped instead of here.
		if(PlayerPrefs.GetInt("HelpScreen") == 0)
		{	b_showHelpScreen = true;
			PlayerPrefs.SetInt("HelpScreen",1);
		}
		else
		{	b_showHelpScreen = false;
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().GameStart();
		}
	}	
	/// <summary>
	/// The slide steps by a fraction of screen height rather than deltaTime, so it keeps moving
	/// while Time.timeScale is 0. Example: a height of 800 moves 100 per frame, taking eight frames
	/// per slide, and the clamps catch any overshoot.
	/// </summary>
	void Update () {
		if(b_pause || b_gameOver)
		{
			if(b_slideDown)
			{
				//Slide down effect for pause.
				if(f_pauseYVal < 0)
					f_pauseYVal += Screen.height/8;
				if(f_pauseYVal >= 0)
				{
					f_pauseYVal = 0;	b_slideDown = false;
				}
			}
			if(b_slideUp)
			{
				//Slide up effect for pause.
				if(f_pauseYVal > -Screen.height)
					f_pauseYVal -= Screen.height/8;
				if(f_pauseYVal <= -Screen.height)
				{
					f_pauseYVal = -Screen.height; b_slideUp = false;
					// Leaving pause restores time only once the panel is gone.
					if(b_pause)
					{
						Time.timeScale = 1;
						b_pause = false;
					}
					if(b_gameOver)
					{
						b_gameOver = false;
					}
				}
			}
		}
	}
	void OnGUI () {
		GUI.skin = gui_TiTi;
		if(b_showHelpScreen)
		{
			GUIStyle g_help = gui_TiTi.GetStyle("HelpScreen");
			// A full-screen button with the help style, so any tap dismisses it.
			if(GUI.Button(new Rect(0,0,Screen.width,Screen.height),string.Empty,g_help))
			{
				b_showHelpScreen = false;
				GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().GameStart();
			}
		}
		if(!b_pause && !b_gameOver)
		{
			GUIStyle g_pause = gui_TiTi.GetStyle("Pause");
			if(GUI.Button(new Rect(Screen.width/2 - Screen.width/2.1f,Screen.height/2 + Screen.height/2.5f,Screen.width/8.0842f,Screen.height/11.1304f),string.Empty,g_pause))
			{
				// Pausing is ignored while the help screen is up; a timeScale of 0 freezes
				// obstacle movement, which scales by deltaTime.
				if(!b_showHelpScreen)
				{
					if(Menu.b_sound)
						AudioManager.PlayEffects("Buttons");
					b_pause = true;
					Time.timeScale = 0;
					b_slideDown = true;
				}
			}
		}
		if(b_pause)
		{
			// The pause and game over windows share f_pauseYVal, so both follow the same slide.
			r_pauseRect = new Rect(0,f_pauseYVal,Screen.width,Screen.height);
			GUI.Window(0,r_pauseRect,PauseWindow,string.Empty);
		}
		if(!b_gameOver)
		{
			GUIStyle g_score = gui_TiTi.GetStyle("ScoreLabel");
			g_score.fontSize = Screen.height/20;
			// Draws one life icon per remaining life, each shifted left from near the right edge
			// by width/17.7857.
			for(int i_counter = 0; i_counter < GamePlayManager.i_lives; i_counter++)
			GUI.DrawTexture(new Rect(Screen.width/2 + Screen.width/2.36f - i_counter*Screen.width/17.7857f,Screen.height/2 - Screen.height/2.04f,Screen.width/20.7567f,Screen.height/27.6756f),t2d_obstacles);
			GUI.Label(new Rect(Screen.width/2 - Screen.width/2.1f,Screen.height/2 - Screen.height/2.04f,Screen.width/2,Screen.height/16),"Score : " + GamePlayManager.i_score,g_score);
		}
		if(b_gameOver)
		{
			r_gameOverRect = new Rect(0,f_pauseYVal,Screen.width,Screen.height);
			GUI.Window(1,r_gameOverRect,GameOverWindow,string.Empty);
		}
	}
	
	void PauseWindow(int WindowID)
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),t2d_pauseBg);
		GUIStyle g_resume = gui_TiTi.GetStyle("Resume");
		GUIStyle g_replay = gui_TiTi.GetStyle("Replay");
		GUIStyle g_home = gui_TiTi.GetStyle("Home");
		GUIStyle g_soundOn = gui_TiTi.GetStyle("SoundOn");
		GUIStyle g_soundOff = gui_TiTi.GetStyle("SoundOff");
		
		// BgEffects stores 1 for sound off and 0 for sound on, matching how Menu reads it.
		if(Menu.b_sound)
		{
		if(GUI.Button(new Rect(Screen.width/2 + Screen.width/2.95f,Screen.height/2 - Screen.height/2.08f,Screen.width/8.0842f,Screen.height/11.1304f),string.Empty,g_soundOn))
			{
				Menu.b_sound = false;
				PlayerPrefs.SetInt("BgEffects",1);
			}
		}else
		if(GUI.Button(new Rect(Screen.width/2 + Screen.width/2.95f,Screen.height/2 - Screen.height/2.08f,Screen.width/8.0842f,Screen.height/11.1304f),string.Empty,g_soundOff))
			{
				PlayerPrefs.SetInt("BgEffects",0);
				AudioManager.PlayEffects("Buttons");
				Menu.b_sound = true;
			}
		
		if(GUI.Button(new Rect(Screen.width/2 - Screen.width/2.34f,Screen.height/2 - Screen.height/3.25f,Screen.width/6.0952f,Screen.height/8.1269f),string.Empty,g_home))
		{
			if(Menu.b_sound)
				AudioManager.PlayEffects("Buttons");
			// timeScale is global, so it is restored before leaving the paused scene.
			Time.timeScale = 1;
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().GoHome();
			b_pause = false;
		}
		if(GUI.Button(new Rect(Screen.width/2 - Screen.width/3.2f,Screen.height/2 - Screen.height/4.7f,Screen.width/1.5578f,Screen.height/4.8075f),string.Empty,g_resume))
		{
			if(Menu.b_sound)
				AudioManager.PlayEffects("Buttons");
			// Only starts the slide; Update resumes time when the slide finishes.
			b_slideUp = true;
		}
		if(GUI.Button(new Rect(Screen.width/2 - Screen.width/5.6f,Screen.height/2 + Screen.height/16,Screen.width/2.6122f,Screen.height/7.9379f),string.Empty,g_replay))
		{
			if(Menu.b_sound)
				AudioManager.PlayEffects("Buttons");
			// Spawning restarts at once but runs on scaled time, so it waits until the slide up
			// restores timeScale.
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().ReplayGame(GamePlayManager.i_level);
			b_slideUp = true;
		}
	}
	
	void GameOverWindow(int WindowID)
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),t2d_gameOverBg);
		
		GUIStyle g_replay = gui_TiTi.GetStyle("Replay");
		GUIStyle g_home = gui_TiTi.GetStyle("Home");
		GUIStyle g_gameOverBalls = gui_TiTi.GetStyle("GameOverBalls");
		GUIStyle g_gameOverBubbles = gui_TiTi.GetStyle("GameOverBubbles");
		GUIStyle g_gameOverBees = gui_TiTi.GetStyle("GameOverBees");
		GUIStyle g_bestScoreLabel = gui_TiTi.GetStyle("BestScoreLabel");
		GUIStyle g_gameOverScoreLabel = gui_TiTi.GetStyle("GameOverScoreLabel");
		g_bestScoreLabel.fontSize = Screen.height/20;
		g_gameOverScoreLabel.fontSize = Screen.height/20;
		// Runs on every GUI event while the window shows, saving a new best before it is drawn.
		if(GamePlayManager.i_score > PlayerPrefs.GetInt("BestScore"))
		{
			PlayerPrefs.SetInt("BestScore",GamePlayManager.i_score);
		}
		GUI.Label(new Rect(Screen.width/2 + Screen.width/16,Screen.height/2 + Screen.height/5.95f,Screen.width/2,Screen.height/26),"" + PlayerPrefs.GetInt("BestScore"),g_bestScoreLabel);
		GUI.Label(new Rect(Screen.width/2 - Screen.width/20,Screen.height/2 + Screen.height/3.65f,Screen.width/2,Screen.height/26),"" + GamePlayManager.i_score,g_gameOverScoreLabel);
		if(GUI.Button(new Rect(Screen.width/2 - Screen.width/2.34f,Screen.height/2 - Screen.height/3.25f,Screen.width/6.0952f,Screen.height/8.1269f),string.Empty,g_home))
		{
			if(Menu.b_sound)
				AudioManager.PlayEffects("Buttons");
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().GoHome();
		}
		if(GUI.Button(new Rect(Screen.width/2 - Screen.width/3.2f,Screen.height/2 - Screen.height/4.7f,Screen.width/1.5578f,Screen.height/4.8075f),string.Empty,g_replay))
		{
			if(Menu.b_sound)
				AudioManager.PlayEffects("Buttons");
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().ReplayGame(GamePlayManager.i_level);
			b_slideUp = true;
		}
		// These three buttons restart with a chosen level, 0, 1 or 2, instead of the current one.
		if(GUI.Button(new Rect(Screen.width/2 - Screen.width/3.6f,Screen.height/2 + Screen.height/54,Screen.width/6.0952f,Screen.height/8.1269f),string.Empty,g_gameOverBalls))
		{
			if(Menu.b_sound)
				AudioManager.PlayEffects("Buttons");
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().ReplayGame(0);
			b_slideUp = true;
		}
		if(GUI.Button(new Rect(Screen.width/2 - Screen.width/16,Screen.height/2 + Screen.height/54,Screen.width/6.0952f,Screen.height/8.1269f),string.Empty,g_gameOverBubbles))
		{
			if(Menu.b_sound)
				AudioManager.PlayEffects("Buttons");
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().ReplayGame(1);
			b_slideUp = true;
		}
		if(GUI.Button(new Rect(Screen.width/2 + Screen.width/6.6f,Screen.height/2 + Screen.height/54,Screen.width/6.0952f,Screen.height/8.1269f),string.Empty,g_gameOverBees))
		{
			if(Menu.b_sound)
				AudioManager.PlayEffects("Buttons");
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().ReplayGame(2);
			b_slideUp = true;
		}
	}
}
