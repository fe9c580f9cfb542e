// Stand-in for the Unity engine: box colliders, collisions, rays and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// A box of `size` round its object's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// Boxes stay aligned with the world axes and ignore rotation, unlike Unity's BoxCollider,
		/// which turns with its transform.
		/// </summary>
		internal bool Touches(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			for (int i = 0; i < 3; i++)
				if (Math.Abs(a[i] - b[i]) * 2 > size[i] + other.size[i])
					return false;
			return true;
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { collider = this };
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				float origin = ray.origin[i], direction = ray.direction[i];
				float low = transform.position[i] - size[i] / 2, high = transform.position[i] + size[i] / 2;
				if (direction == 0)
				{
					if (origin < low || origin > high)
						return false;
					continue;
				}
				float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// False removes no pair, so layers once ignored stay ignored, unlike Unity, which lets
		/// them collide again.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore)
				ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}

		// Each pair that starts to touch tells the behaviours of both objects.
		internal static void Step()
		{
			List<Collider> colliders = Engine.objects.Select(o => o.collider).Where(c => c != null).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					int low = Math.Min(a.gameObject.layer, b.gameObject.layer), high = Math.Max(a.gameObject.layer, b.gameObject.layer);
					if (!ignored.Contains((low, high)) && a.Touches(b))
						now.Add((a, b));
				}
			// Both objects hear of the contact without any Rigidbody, whereas Unity sends
			// OnCollisionEnter only when one is involved.
			foreach ((Collider a, Collider b) in now.Except(touching).ToList())
			{
				foreach (MonoBehaviour behaviour in a.gameObject.GetComponents<MonoBehaviour>())
					behaviour.Send("OnCollisionEnter", new Collision { gameObject = b.gameObject });
				foreach (MonoBehaviour behaviour in b.gameObject.GetComponents<MonoBehaviour>())
					behaviour.Send("OnCollisionEnter", new Collision { gameObject = a.gameObject });
			}
			touching = now;
		}
	}

	// An orthographic camera that shows `orthographicSize` * 2 units of height round its position.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			Vector3 point = new Vector3(centre.x + (position.x / Screen.width - 0.5f) * width, centre.y + (position.y / Screen.height - 0.5f) * height, centre.z);
			return new Ray(point, transform.rotation * new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(((position.x - centre.x) / width + 0.5f) * Screen.width, ((position.y - centre.y) / height + 0.5f) * Screen.height, position.z - centre.z);
		}
	}
}
