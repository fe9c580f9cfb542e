// Stand-in for the Unity engine: the frame loop that the host drives, and time, scenes, settings,
// input and random numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		// The scene builders that Application.LoadLevel picks by index, set by the host.
		public static Action[] scenes;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Task> tasks = new List<Task>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static int? levelToLoad;
		static List<MonoBehaviour> toAwake;

		internal class Task
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float at, rate;

			public void Resume()
			{
				// Any yielded value other than WaitForSeconds, a nested coroutine included,
				// resumes on the next frame in this stub; Unity waits for a yielded coroutine to
				// finish first.
				if (routine.MoveNext())
					at = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
				else
					tasks.Remove(this);
			}
		}

		public static void Reset()
		{
			objects.Clear();
			tasks.Clear();
			doomed.Clear();
			levelToLoad = null;
			Time.time = 0;
			Time.timeScale = 1;
		}

		// Destroys every object not kept, builds the scene and wakes what it holds.
		public static void Load(int level)
		{
			Remove(objects.Where(o => !o.kept).ToList());
			Application.loadedLevel = level;
			Console.WriteLine("load scene " + level);
			toAwake = new List<MonoBehaviour>();
			scenes[level]();
			List<MonoBehaviour> woken = toAwake;
			toAwake = null;
			foreach (MonoBehaviour behaviour in woken.Where(b => b.gameObject.inScene))
				behaviour.Send("Awake");
		}

		// Keeps an object and its children out of the scene, to be instantiated later.
		public static GameObject Prefab(GameObject go)
		{
			Remove(new List<GameObject> { go });
			return go;
		}

		internal static void Enter(GameObject go)
		{
			List<GameObject> all = Tree(go).ToList();
			foreach (GameObject o in all)
			{
				o.inScene = true;
				objects.Add(o);
			}
			foreach (Component component in all.SelectMany(o => o.components))
				Awake(component);
		}

		internal static void Awake(Component component)
		{
			if (component is MonoBehaviour behaviour)
			{
				if (toAwake != null)
					toAwake.Add(behaviour);
				else
					behaviour.Send("Awake");
			}
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));
		}

		static void Remove(List<GameObject> gone)
		{
			List<GameObject> all = gone.SelectMany(Tree).ToList();
			foreach (GameObject o in all)
			{
				o.inScene = false;
				objects.Remove(o);
			}
			foreach (GameObject o in gone)
				o.transform.parent = null;
			tasks.RemoveAll(t => all.Contains(t.owner.gameObject));
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		// One frame of `step` seconds; `tap` is a finger in GUI pixels (from the top-left) for this frame.
		public static void Frame(float step, Vector2? tap)
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.touchCount = tap == null ? 0 : 1;
			if (tap is Vector2 finger)
				Input.touch = new Touch { position = new Vector2(finger.x, Screen.height - finger.y), phase = TouchPhase.Began };
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.inScene))
				behaviour.Send("Update");
			foreach (Task task in tasks.ToList())
			{
				if (!tasks.Contains(task) || task.at > Time.time)
					continue;
				if (task.routine != null)
					task.Resume();
				else
				{
					task.at += task.rate;
					task.owner.Send(task.method);
				}
			}
			Physics.Step();
			GUI.shown.Clear();
			GUI.click = tap;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
				behaviour.Send("OnGUI");
			Remove(doomed.ToList());
			doomed.Clear();
			if (levelToLoad is int level)
			{
				levelToLoad = null;
				Load(level);
			}
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			Engine.levelToLoad = index;
		}
	}

	public static class Screen
	{
		public static int width, height;
	}

	// Kept in a small file in the working folder, so that the next start sees them.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read()
		{
			return File.Exists(file)
				? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
				: new Dictionary<string, int>();
		}

		public static int GetInt(string key)
		{
			return Read().GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			File.Delete(file);
		}
	}

	/// <summary>
	/// Only Began exists in this stub; Unity's TouchPhase also has Moved, Stationary, Ended and
	/// Canceled.
	/// </summary>
	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool multiTouchEnabled;
		public static int touchCount;
		internal static Touch touch;

		/// <summary>
		/// The index is ignored and the frame's single touch comes back, even when touchCount is 0;
		/// Unity returns the touch at that index and throws for an index past the touches.
		/// </summary>
		public static Touch GetTouch(int index)
		{
			return touch;
		}
	}

	public static class Random
	{
		static System.Random numbers = new System.Random();

		public static int seed
		{
			set { numbers = new System.Random(value); }
		}

		// The max is excluded; with min above max the value lies between the two.
		public static int Range(int min, int max)
		{
			return min <= max ? numbers.Next(min, max) : numbers.Next(max + 1, min + 1);
		}
	}
}
