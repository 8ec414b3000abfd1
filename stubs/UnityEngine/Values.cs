// Stands in for the Unity engine: the value types and maths that the scripts use.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public static readonly Vector2 zero;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		/// <summary>
		/// Compares exactly in this stub, unlike Unity, whose == treats vectors within a tiny
		/// distance as equal.
		/// </summary>
		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		/// <summary>
		/// This stub drops trailing zeros, printing (3.1, 1, 0), unlike Unity, which prints a fixed
		/// number of decimals.
		/// </summary>
		public override string ToString () {
			return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	/// <summary>
	/// Holds a rotation as its euler angles, each from 0 to 360.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color white = new Color (1, 1, 1, 1), green = new Color (0, 1, 0, 1), yellow = new Color (1, 0.92f, 0.016f, 1), red = new Color (1, 0, 0, 1), gray = new Color (0.5f, 0.5f, 0.5f, 1);

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () {
			return string.Format ("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	/// <summary>
	/// GUI calls are kept as text, so a rectangle holds nothing.
	/// </summary>
	public struct Rect {
		public Rect (float x, float y, float width, float height) {
		}
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
	}
}
