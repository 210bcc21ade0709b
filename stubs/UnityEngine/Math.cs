// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Mathf, Random), written from the game's calls.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 up { get { return new Vector2(0, 1); } }

		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

		// Unsigned angle in degrees between the two directions.
		public static float Angle(Vector2 from, Vector2 to)
		{
			double lengths = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if (lengths == 0) return 0;
			double cos = Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1);
			return (float)(Math.Acos(cos) * 180 / Math.PI);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	// Keeps its Euler angles in degrees (0..360).
	public struct Quaternion
	{
		/// <summary>
		/// The rotation is held only as Euler angles, and there is no w component, unlike Unity's
		/// Quaternion, which stores x, y, z and w.
		/// </summary>
		private Vector3 angles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public Vector3 eulerAngles { get { return angles; } }

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { angles = new Vector3(wrap(x), wrap(y), wrap(z)) };
		}

		private static float wrap(float degrees)
		{
			float d = degrees % 360f;
			return d < 0 ? d + 360f : d;
		}

		// Components of the rotation quaternion (Z, then X, then Y applied).
		private double half(float degrees) { return degrees * Math.PI / 360; }
		public float x { get { return (float)(Math.Cos(half(angles.y)) * Math.Sin(half(angles.x)) * Math.Cos(half(angles.z)) + Math.Sin(half(angles.y)) * Math.Cos(half(angles.x)) * Math.Sin(half(angles.z))); } }
		public float y { get { return (float)(Math.Sin(half(angles.y)) * Math.Cos(half(angles.x)) * Math.Cos(half(angles.z)) - Math.Cos(half(angles.y)) * Math.Sin(half(angles.x)) * Math.Sin(half(angles.z))); } }
		public float z { get { return (float)(Math.Cos(half(angles.y)) * Math.Cos(half(angles.x)) * Math.Sin(half(angles.z)) - Math.Sin(half(angles.y)) * Math.Sin(half(angles.x)) * Math.Cos(half(angles.z))); } }

		/// <summary>
		/// Prints the Euler angles, unlike Unity, which prints the four quaternion components.
		/// </summary>
		public override string ToString() { return angles.ToString(); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		/// <summary>
		/// Uses a fixed tolerance of 1e-5, unlike Unity, whose tolerance grows with the size of the
		/// values.
		/// </summary>
		public static bool Approximately(float a, float b) { return Math.Abs(a - b) < 1e-5f; }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		// Integer range: max excluded.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		// Float range: max included.
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int bits) { return new LayerMask { value = bits }; }

		public override string ToString() { return value.ToString(); }
	}
}
