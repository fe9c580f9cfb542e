/*
 * Shows the start menu. Start loads saved preferences into the static sound flag. The full-screen
 * window offers three buttons, and each keeps the AudioManager object across scenes, sets the
 * level and loads the next build scene.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public GUISkin gui_TiTi;
	public Texture2D t2d_menuBg;
	public static bool b_sound = true;
	private bool b_showMenu;
	
	void Start()
	{
		// An unset key reads as 0, so each of these writes stores 0 and only makes the key exist.
		if(PlayerPrefs.GetInt("BestScore") == 0)
		{
			PlayerPrefs.SetInt("BestScore",0);
		}
		if(PlayerPrefs.GetInt("BgEffects") == 0)
		{
			PlayerPrefs.SetInt("BgEffects",0);
		}
		if(PlayerPrefs.GetInt("HelpScreen") == 0)
		{
			PlayerPrefs.SetInt("HelpScreen",0);
		}
		// BgEffects 0 means sound on and 1 means off; any other value leaves b_sound as it was.
		if(PlayerPrefs.GetInt("BgEffects") == 0)
		{
			b_sound = true;
		}else if(PlayerPrefs.GetInt("BgEffects") == 1)
		{
			b_sound = false;
		}
		b_showMenu = true;
	}
	void OnGUI()
	{
		GUI.skin = gui_TiTi;
		if(b_showMenu)
			GUI.Window(0,new Rect(0,0,Screen.width,Screen.height),MenuWindow,string.Empty);
	}
	
	void MenuWindow(int WindowID)
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),t2d_menuBg);
		GUIStyle g_balls = gui_TiTi.GetStyle("Balls");
		GUIStyle g_bubbles = gui_TiTi.GetStyle("Bubbles");
		GUIStyle g_bees = gui_TiTi.GetStyle("Bees");
		
		if(GUI.Button(new Rect(Screen.width/2 - Screen.width/4.2f,Screen.height/2 - Screen.height/3.85f,Screen.width/1.5578f,Screen.height/4.8075f),string.Empty,g_balls))
		{
			//Balls
			DontDestroyOnLoad(GameObject.Find("AudioManager"));
			// The sound plays after its object is marked to persist, so the click can go on
			// playing through the load.
			if(b_sound)
				AudioManager.PlayEffects("Buttons");
			// GamePlayManager reads this to pick the obstacle prefab; GoHome loads back with the
			// scene index minus one.
			GamePlayManager.i_level = 0;
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		if(GUI.Button(new Rect(Screen.width/2 - Screen.width/2.6f,Screen.height/2 - Screen.height/22f,Screen.width/1.5578f,Screen.height/4.8075f),string.Empty,g_bubbles))
		{
			//Bubbles
			DontDestroyOnLoad(GameObject.Find("AudioManager"));
			if(b_sound)
				AudioManager.PlayEffects("Buttons");
			GamePlayManager.i_level = 1;
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		if(GUI.Button(new Rect(Screen.width/2 - Screen.width/4.2f,Screen.height/2 + Screen.height/5.9f,Screen.width/1.5578f,Screen.height/4.8075f),string.Empty,g_bees))
		{
			//Bees
			DontDestroyOnLoad(GameObject.Find("AudioManager"));
			if(b_sound)
				AudioManager.PlayEffects("Buttons");
			GamePlayManager.i_level = 2;
			Application.LoadLevel(Application.loadedLevel + 1);		
		}
	}
}
