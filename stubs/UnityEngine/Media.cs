// Stand-in for the Unity engine: the GUI, written into the frame's list of what the screen shows,
// and textures, materials, sounds and animations, printed as they play.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		// What the last frame's GUI showed, a line each.
		public static readonly List<string> shown = new List<string>();
		// The frame's tap, until a button takes it.
		internal static Vector2? click;
		static Vector2 corner;

		static Rect At(Rect position)
		{
			return new Rect(position.x + corner.x, position.y + corner.y, position.width, position.height);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			shown.Add("window " + id + " " + clientRect);
			corner = new Vector2(clientRect.x, clientRect.y);
			func(id);
			corner = new Vector2();
			return clientRect;
		}

		/// <summary>
		/// Records a line, ignores text and returns true for the first button whose rectangle holds
		/// the frame's tap, unlike Unity, which draws the button and reacts to mouse events.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect rect = At(position);
			shown.Add("button " + style.name + " " + rect);
			if (click is Vector2 point && rect.Contains(point))
			{
				click = null;
				return true;
			}
			return false;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			shown.Add("label " + style.name + " " + At(position) + " " + text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			shown.Add("texture " + image.name + " " + At(position));
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;

		/// <summary>
		/// A missing name throws here, where Unity logs a warning and returns a fallback style.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			return customStyles.First(s => s.name == styleName);
		}
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Copy(GameObject owner)
		{
			Renderer copy = (Renderer)base.Copy(owner);
			copy.material = new Material { mainTexture = material.mainTexture };
			return copy;
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("sound " + clip.name);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationState
	{
		public float speed = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Component
	{
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] { get { return clips.GetValueOrDefault(name); } }

		public void AddClip(string name)
		{
			clips[name] = new AnimationState();
		}

		// A looping clip that is already playing does not start again.
		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation) || playing == animation && clips[animation].wrapMode == WrapMode.Loop)
				return false;
			playing = animation;
			Console.WriteLine("animation " + gameObject.name + " " + animation);
			return true;
		}

		internal override Component Copy(GameObject owner)
		{
			Animation copy = (Animation)base.Copy(owner);
			copy.clips = clips.ToDictionary(c => c.Key, c => new AnimationState { speed = c.Value.speed, wrapMode = c.Value.wrapMode });
			return copy;
		}
	}
}
