// Stand-in for the Unity engine: vectors, rotations and the small maths helpers the game calls.
// Not Unity's code; written from the calls in src/, example/ and tests/.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		/// <summary>
		/// Any index other than 0 or 1 reads or writes z here, unlike Unity, which throws an
		/// IndexOutOfRangeException for an index outside 0 to 2.
		/// </summary>
		public float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize () { this = normalized; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2; }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }

		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>
		/// Unlike Unity's public AngleAxis, this one is private and does not normalise the axis;
		/// Euler only passes it unit axes.
		/// </summary>
		static Quaternion AngleAxis (float degrees, Vector3 axis)
		{
			float h = degrees * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin (h);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (h));
		}

		/// <summary>Unity's order: z first, then x, then y.</summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}
		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }

		public Vector3 eulerAngles {
			get {
				float r12 = 2 * (y * z - w * x);
				float ex = (float)Math.Asin (Mathf.Clamp (-r12, -1, 1)), ey, ez;
				if (Math.Abs (r12) < 0.9999f) {
					ey = (float)Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = (float)Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				} else {
					ey = (float)Math.Atan2 (-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3 (Wrap (ex * Mathf.Rad2Deg), Wrap (ey * Mathf.Rad2Deg), Wrap (ez * Mathf.Rad2Deg));
			}
		}
		static float Wrap (float a) { a %= 360; return a < 0 ? a + 360 : a; }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		public static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static float Angle (Quaternion a, Quaternion b)
		{
			float d = Math.Min (Math.Abs (Dot (a, b)), 1);
			return d > 0.999999f ? 0 : (float)Math.Acos (d) * 2 * Mathf.Rad2Deg;
		}

		/// <summary>Normalised blend, t clamped to 0..1, along the shorter way.</summary>
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float s = Dot (a, b) < 0 ? -1 : 1;
			Quaternion r = new Quaternion (a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
			float m = (float)Math.Sqrt (Dot (r, r));
			return new Quaternion (r.x / m, r.y / m, r.z / m, r.w / m);
		}

		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross (Vector3.up, f).normalized;
			if (r.sqrMagnitude < 1e-6f)
				r = Vector3.right;
			Vector3 u = Vector3.Cross (f, r);
			float tr = r.x + u.y + f.z;
			if (tr > 0) {
				float s = (float)Math.Sqrt (tr + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float s2 = (float)Math.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint (float distance) { return origin + direction * distance; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp (v, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();
		public static void InitState (int seed) { generator = new System.Random (seed); }
		/// <summary>Whole numbers from min up to, not including, max.</summary>
		public static int Range (int min, int max) { return max <= min ? min : generator.Next (min, max); }
		/// <summary>Any value from min to max, both included.</summary>
		public static float Range (float min, float max) { return min + (float)generator.NextDouble () * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}
}
