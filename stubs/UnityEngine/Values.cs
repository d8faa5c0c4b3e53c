// Stand-in for Unity's engine (UnityEngine), which can't run here: the value types and maths
// that the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		/// <summary>
		/// Coordinates print at full float precision in this stub, unlike Unity, which rounds them
		/// to a few decimals.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color black = new Color(0, 0, 0);
		public static readonly Color white = new Color(1, 1, 1);

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }

		/// <summary>Whether the two boxes overlap in x and y by more than an edge.</summary>
		internal bool Overlaps(Bounds other)
		{
			return min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y;
		}

		/// <summary>Whether the point lies in the box in x and y, edges included.</summary>
		internal bool Holds(Vector2 point)
		{
			Vector3 low = min, high = max;
			return low.x <= point.x && point.x <= high.x && low.y <= point.y && point.y <= high.y;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>max is left out.</summary>
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }

		/// <summary>
		/// The float range never reaches max here, because NextDouble stays below 1, unlike Unity,
		/// whose float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float) generator.NextDouble() * (max - min); }
	}
}
