// Stand-in for the Unity engine: vectors, rotations and rectangles.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		/// <summary>
		/// Any index but 0 or 1 gives z and there is no setter, unlike Unity, which throws
		/// IndexOutOfRangeException outside 0..2 and can set components.
		/// </summary>
		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		// Degrees between the two, 0 to 180.
		public static float Angle(Vector3 from, Vector3 to)
		{
			double lengths = Math.Sqrt((from.x * from.x + from.y * from.y + from.z * from.z) * (to.x * to.x + to.y * to.y + to.z * to.z));
			if (lengths == 0)
				return 0;
			double cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
			return (float)(Math.Acos(Math.Clamp(cos, -1, 1)) * 180 / Math.PI);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	// Kept as Euler angles, applied z, then x, then y.
	public struct Quaternion
	{
		Vector3 euler;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { euler = euler };
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Turn(ref point.x, ref point.y, rotation.euler.z);
			Turn(ref point.y, ref point.z, rotation.euler.x);
			Turn(ref point.z, ref point.x, rotation.euler.y);
			return point;
		}

		static void Turn(ref float a, ref float b, float degrees)
		{
			double radians = degrees * Math.PI / 180;
			float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
			(a, b) = (a * cos - b * sin, a * sin + b * cos);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		/// <summary>
		/// Prints truncated integers split by spaces, unlike Unity's "(x:0.00, y:0.00, width:0.00,
		/// height:0.00)" format.
		/// </summary>
		public override string ToString()
		{
			return (int)x + " " + (int)y + " " + (int)width + " " + (int)height;
		}
	}
}
