// The host's part, which the Unity engine plays: it builds the menu (scene 0) and the game (scene 1)
// in code, with blank placeholder textures, sounds and clips that have only a name, runs frames at
// 30 a second and reads `tap X Y`, `wait S` and `look` from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// One frame is a thirtieth of a second; `wait` in Command also converts seconds at 30 frames
	/// each, so the two must change together.
	/// </summary>
	const float f_frame = 1f / 30;
	/// <summary>
	/// Both scenes share this skin; GUISkin.GetStyle takes the first style of a given name with
	/// First, so a script asking for a name missing here throws.
	/// </summary>
	static readonly GUISkin gui_skin = new GUISkin
	{
		customStyles = new[] { "Balls", "Bubbles", "Bees", "HelpScreen", "Pause", "ScoreLabel", "Resume", "Replay", "Home", "SoundOn", "SoundOff",
			"GameOverBalls", "GameOverBubbles", "GameOverBees", "BestScoreLabel", "GameOverScoreLabel" }.Select(s => new GUIStyle { name = s }).ToArray()
	};

	public static void Main()
	{
		Start();
		string s_line;
		while ((s_line = Console.ReadLine()) != null)
			Command(s_line);
	}

	/// <summary>
	/// Index 0 of Engine.scenes is the menu and 1 the game; the first frame runs so that a `look`
	/// sent before any `tap` or `wait` already lists the menu.
	/// </summary>
	public static void Start()
	{
		Screen.width = 960;
		Screen.height = 640;
		Engine.scenes = new Action[] { MenuScene, GameScene };
		Engine.Load(0);
		Engine.Frame(f_frame, null);
	}

	public static void Command(string line)
	{
		// Empty entries are dropped, so repeated spaces do no harm and a blank line does nothing;
		// unknown words are ignored, and a `tap` or `wait` without its numbers throws
		// IndexOutOfRangeException.
		string[] s_words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (s_words.Length == 0)
			return;
		switch (s_words[0])
		{
		case "tap":
			Engine.Frame(f_frame, new Vector2(Number(s_words[1]), Number(s_words[2])));
			break;
		case "wait":
			// Seconds become rounded frames: `wait 0.1` gives 3, `wait 0.2333` gives 6.999 and so
			// 7, and `wait 0.01` rounds to 0 and runs none.
			for (int i_frame = (int)Math.Round(Number(s_words[1]) * 30); i_frame > 0; i_frame--)
				Engine.Frame(f_frame, null);
			break;
		case "look":
			// `look` runs no frame: it prints the last frame's GUI lines, then each object with
			// its pixel.
			foreach (string s_shown in GUI.shown)
				Console.WriteLine(s_shown);
			foreach (GameObject go_shown in Engine.objects)
				Console.WriteLine("object " + go_shown.name + " " + ScreenPoint(go_shown));
			break;
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// The pixel where an object stands, counted from the top-left as `tap` takes it.
	public static string ScreenPoint(GameObject go)
	{
		if (Camera.main == null)
			return string.Empty;
		Vector3 v_point = Camera.main.WorldToScreenPoint(go.transform.position);
		// WorldToScreenPoint counts y upward, so it is flipped: TiTi at (0, 4) under the camera at
		// (0, 8) with size 8 gives y ((4 - 8) / 16 + 0.5) * 640 = 160, printed as 480, and x 480.
		return (int)v_point.x + " " + (int)(Screen.height - v_point.y);
	}

	static GameObject Place(string name, float x, float y, float width, float height)
	{
		GameObject go_placed = new GameObject(name);
		go_placed.transform.position = new Vector3(x, y, 0);
		// A zero width gives a bare marker with no collider, as for TiTi_CenterPoint; the box is 2
		// deep in z.
		if (width > 0)
			go_placed.AddComponent<Collider>().size = new Vector3(width, height, 2);
		return go_placed;
	}

	static Texture2D[] Textures(params string[] names)
	{
		return names.Select(s => new Texture2D { name = s }).ToArray();
	}

	static void MenuScene()
	{
		// AudioManager plays its sources by index, in this order.
		GameObject go_audio = new GameObject("AudioManager");
		go_audio.AddComponent<AudioManager>();
		foreach (string s_clip in new[] { "laugh", "cry", "ball", "balloon", "bee", "buttons" })
			go_audio.AddComponent<AudioSource>().clip = new AudioClip { name = s_clip };
		Menu menu = new GameObject("Menu").AddComponent<Menu>();
		menu.gui_TiTi = gui_skin;
		menu.t2d_menuBg = Textures("MenuBg")[0];
	}

	static void GameScene()
	{
		GameObject go_camera = new GameObject("Main Camera");
		go_camera.tag = "MainCamera";
		go_camera.transform.position = new Vector3(0, 8, -10);
		// Size 8 shows 16 units high and 16 * 960 / 640 = 24 units wide, centred on (0, 8).
		go_camera.AddComponent<Camera>().orthographicSize = 8;

		GameObject go_manager = new GameObject("GamePlayManager");
		// Order matters: the tests expect levels 0, 1 and 2 to spawn clones of Ball, Balloon and
		// Bee.
		go_manager.AddComponent<GamePlayManager>().go_obstacles = new[] { Obstacle("Ball"), Obstacle("Balloon"), Obstacle("Bee") };
		GamePlayUI ui = go_manager.AddComponent<GamePlayUI>();
		ui.gui_TiTi = gui_skin;
		Texture2D[] t2d_ui = Textures("PauseBg", "GameOverBg", "LifeIcon");
		ui.t2d_pauseBg = t2d_ui[0];
		ui.t2d_gameOverBg = t2d_ui[1];
		ui.t2d_obstacles = t2d_ui[2];

		// TiTi's box lies inside the attack zone (x -3..3, y below 10.2).
		GameObject go_titi = Place("TiTi", 0, 4, 3, 8);
		go_titi.tag = "t_titi";
		go_titi.AddComponent<TiTiManager>().go_particles = new[] { "Particle1", "Particle2", "Particle3" }.Select(s => Engine.Prefab(new GameObject(s))).ToArray();
		Animation anim = go_titi.AddComponent<Animation>();
		foreach (string s_clip in new[] { "Laugh", "Cry" }.Concat(Enumerable.Range(1, 16).Select(i => "Attack_" + i)))
			anim.AddClip(s_clip);
		Place("TiTi_CenterPoint", 0, 4, 0, 0);

		// Limiters just outside the view, which shows x -12..12 and y 0..16.
		Place("BottomLimiter", 0, -1, 30, 1);
		Place("TopLimiter", 0, 17, 30, 1);
		Place("LeftLimiter", -13, 8, 1, 20);
		Place("RightLimiter", 13, 8, 1, 20);
	}

	static GameObject Obstacle(string name)
	{
		GameObject go_obstacle = Place(name, 0, 0, 1, 1);
		go_obstacle.tag = "t_obstacles";
		go_obstacle.layer = 8;
		ObstaclesManager om = go_obstacle.AddComponent<ObstaclesManager>();
		om.go_indicatorCircle = Engine.Prefab(new GameObject("IndicatorCircle"));
		om.go_alertIndicatorCircle = Engine.Prefab(new GameObject("AlertIndicatorCircle"));
		om.t_beeTextures = Textures("BeeTexture1", "BeeTexture2", "BeeTexture3");
		om.t_balloonTextures = Textures("BalloonTexture1", "BalloonTexture2");
		if (name == "Balloon")
			go_obstacle.AddComponent<Renderer>();
		if (name == "Bee")
		{
			go_obstacle.AddComponent<BeeAnimation>();
			go_obstacle.AddComponent<Animation>().AddClip("Fly");
			Transform t_part = go_obstacle.transform;
			// Each part becomes the child of the one before, giving the path
			// Bee_AnimPart/Bee_model/bee_body2, and the renderer goes on the deepest.
			foreach (string s_part in new[] { "Bee_AnimPart", "Bee_model", "bee_body2" })
			{
				GameObject go_part = new GameObject(s_part);
				go_part.transform.parent = t_part;
				t_part = go_part.transform;
			}
			t_part.gameObject.AddComponent<SkinnedMeshRenderer>();
		}
		// Each obstacle is built once and kept as a prefab; Instantiate copies it under names such
		// as Ball(Clone).
		return Engine.Prefab(go_obstacle);
	}
}
