// Stand-in for the Unity engine's maths types: vectors, rotations held as Euler angles, colours,
// Mathf and Random, written here as plain maths.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude => (float)Math.Sqrt (x * x + y * y);

		public void Normalize () {
			float m = magnitude;
			this = m > 1e-5f ? this / m : new Vector2 (0, 0);
		}

		public static float Distance (Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static Vector2 operator / (Vector2 a, float d) => new Vector2 (a.x / d, a.y / d);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		/// <summary>
		/// Unity prints each part with a fixed number of decimals; this stub prints each float in
		/// full.
		/// </summary>
		public override string ToString () => "(" + x + ", " + y + ")";
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 back => new Vector3 (0, 0, -1);
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);

		// A critically damped spring toward target, reaching it in about smoothTime seconds.
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			// Unity's version also takes maxSpeed, caps the change by it and stops at the target
			// instead of passing it; this stub has neither check.
			float omega = 2f / Math.Max (0.0001f, smoothTime);
			float k = omega * Time.deltaTime;
			float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
			Vector3 change = current - target;
			Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			return target + (change + temp) * decay;
		}

		public override string ToString () => "(" + x + ", " + y + ", " + z + ")";
	}

	/// <summary>Holds the Euler angles it was made from.</summary>
	public struct Quaternion {
		/// <summary>
		/// Unity turns the angles into a rotation and may read back a different but equivalent
		/// triple; this stub keeps them, so eulerAngles only wraps each into 0 to 360: Euler(0, 0,
		/// -90) reads (0, 0, 270).
		/// </summary>
		Vector3 euler;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { euler = new Vector3 (x, y, z) };
		}

		public Vector3 eulerAngles => new Vector3 (Mathf.Repeat (euler.x, 360), Mathf.Repeat (euler.y, 360), Mathf.Repeat (euler.z, 360));
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color (1, 1, 1);
		public static Color black => new Color (0, 0, 0);

		public static Color HSVToRGB (float H, float S, float V) {
			Func<float, float> channel = n => {
				float k = (n + H * 6) % 6;
				return V - V * S * Math.Max (0, Math.Min (Math.Min (k, 4 - k), 1));
			};
			return new Color (channel (5), channel (3), channel (1));
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;

		public static float Sin (float f) => (float)Math.Sin (f);
		public static float Cos (float f) => (float)Math.Cos (f);
		public static float Atan2 (float y, float x) => (float)Math.Atan2 (y, x);
		public static float Abs (float f) => Math.Abs (f);
		public static float Round (float f) => (float)Math.Round (f);
		public static int RoundToInt (float f) => (int)Math.Round (f);
		public static float Clamp (float value, float min, float max) => Math.Min (Math.Max (value, min), max);
		public static float Repeat (float t, float length) => t - (float)Math.Floor (t / length) * length;

		// Turns from a toward b by t of the shorter way round.
		public static float LerpAngle (float a, float b, float t) {
			float delta = Repeat (b - a, 360);
			if (delta > 180)
				delta -= 360;
			return a + delta * Clamp (t, 0, 1);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (max - min) * (float)random.NextDouble ();
	}
}
