// Stand-in for the Unity engine: objects, components and behaviours, with their life cycle, invokes
// and coroutines run by Engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Takes only a GameObject and throws on any other Object, unlike Unity, which also clones
		/// components and assets.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = ((GameObject)original).Copy();
			go.name = original.name + "(Clone)";
			go.transform.position = position;
			go.transform.rotation = rotation;
			Engine.Enter(go);
			return go;
		}

		/// <summary>
		/// Anything but a GameObject is ignored here, where Unity also removes components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
				Engine.doomed.Add(go);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept, inScene;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Enter(this);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (inScene)
				Engine.Awake(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name);
		}

		/// <summary>
		/// An undefined tag just finds nothing, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.tag == tag).ToArray();
		}

		// A deep copy with its children and components, out of the scene.
		internal GameObject Copy()
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.kept = copy.inScene = false;
			copy.components = components.Select(c => c.Copy(copy)).ToList();
			copy.transform = (Transform)copy.components[0];
			foreach (Transform child in transform.children)
				child.gameObject.Copy().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Vector3 worldPosition;
		Transform parentTransform;

		// World position; children move with it.
		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children)
					child.position += delta;
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}

		public Transform Find(string name)
		{
			Transform found = this;
			foreach (string part in name.Split('/'))
				found = found?.children.FirstOrDefault(c => c.gameObject.name == part);
			return found;
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		internal override Component Copy(GameObject owner)
		{
			Transform copy = (Transform)base.Copy(owner);
			copy.children = new List<Transform>();
			copy.parentTransform = null;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Calls a message such as Start or OnCollisionEnter, private ones too, where the script has it.
		internal void Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.tasks.Add(new Engine.Task { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.tasks.RemoveAll(t => t.owner == this && t.method == methodName);
		}

		/// <summary>
		/// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine that
		/// StopCoroutine takes.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Task task = new Engine.Task { owner = this, routine = routine };
			Engine.tasks.Add(task);
			task.Resume();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
