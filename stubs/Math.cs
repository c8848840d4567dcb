// Stand-in for the Unity engine (old 4.x API): the value types and Mathf, with only the members
// the scripts in src/ call, doing the real arithmetic.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 operator * (float d, Vector3 a) { return a * d; }

		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp (t, 0, 1); }

		/// <summary>
		/// This stub prints the full float values, while Unity rounds each component to one decimal
		/// place, as in (0.0, 1.0, 0.0).
		/// </summary>
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		// As in the engine: z degrees around z, then x around x, then y around y.
		public static Quaternion Euler (float x, float y, float z)
		{
			return Multiply (Multiply (Axis (0, 1, 0, y), Axis (1, 0, 0, x)), Axis (0, 0, 1, z));
		}

		public Vector3 eulerAngles {
			get {
				float m02 = 2 * (x * z + w * y), m12 = 2 * (y * z - w * x), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3 (Degrees (Math.Asin (Mathf.Clamp (-m12, -1, 1))), Degrees (Math.Atan2 (m02, m22)), Degrees (Math.Atan2 (m10, m11)));
			}
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Cross (u, v) * 2;
			return v + t * q.w + Cross (u, t);
		}

		internal static Quaternion Multiply (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			                       a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			                       a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			                       a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		static Quaternion Axis (float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		// Angles read back in 0 to 360, as the engine gives them.
		static float Degrees (double radians) { return Mathf.Repeat ((float)(radians * 180 / Math.PI), 360); }
	}

	public struct Matrix4x4
	{
		internal Vector3 position, scale;
		internal Quaternion rotation;

		/// <summary>
		/// This stub keeps only the three parts and has no matrix elements, unlike Unity, which
		/// builds a full 4x4 matrix from them.
		/// </summary>
		public static Matrix4x4 TRS (Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4 { position = position, rotation = rotation, scale = scale };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color grey { get { return new Color (0.5f, 0.5f, 0.5f); } }
		public static Color gray { get { return grey; } }
		public static Color black { get { return new Color (0, 0, 0); } }
		public static Color blue { get { return new Color (0, 0, 1); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }
		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }

		/// <summary>
		/// Components print unrounded here, while Unity formats each with three decimals.
		/// </summary>
		public override string ToString () { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		internal bool Contains (float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }

		/// <summary>
		/// Values print unrounded here, while Unity formats each with two decimals.
		/// </summary>
		public override string ToString () { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }

		public static float Repeat (float t, float length) { return Clamp (t - (float)Math.Floor (t / length) * length, 0, length); }

		public static float PingPong (float t, float length) { return length - Abs (Repeat (t, length * 2) - length); }

		public static float Abs (float f) { return Math.Abs (f); }

		public static float Max (float a, float b) { return Math.Max (a, b); }

		public static float MoveTowards (float current, float target, float maxDelta)
		{
			return Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
		}

		// Halves round to the even number, as the engine's do.
		public static float Round (float f) { return (float)Math.Round (f); }

		public static int RoundToInt (float f) { return (int)Math.Round (f); }
	}
}
