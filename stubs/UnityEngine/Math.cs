// Stand-in for the Unity engine: the math types the game calls (Vector3, Quaternion, Mathf, Random,
// Color, Rect), with Unity's conventions: Euler angles apply Z, then X, then Y.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN components here, because it multiplies zero by infinity. Unity
		/// instead returns a zero vector when the magnitude is near zero.
		/// </summary>
		public Vector3 normalized => this * (1f / magnitude);

		public static Vector3 Cross(Vector3 a, Vector3 b)
			=> new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			var half = angle * Mathf.Deg2Rad * 0.5f;
			var s = (float)Math.Sin(half);
			var n = axis.normalized;
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler(float x, float y, float z)
			=> AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		/// <summary>
		/// A zero forward vector gives a NaN rotation in this stub, unlike Unity, which logs a
		/// message and returns the identity rotation.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			var f = forward.normalized;
			var r = Vector3.Cross(upwards, f).normalized;
			var u = Vector3.Cross(f, r);
			return FromMatrix(r.x, u.x, f.x, r.y, u.y, f.y, r.z, u.z, f.z);
		}

		/// <summary>
		/// Angles in degrees, each 0 to 360, such that Euler(eulerAngles) gives this rotation back.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				var m02 = 2f * (x * z + w * y);
				var m10 = 2f * (x * y + w * z);
				var m11 = 1f - 2f * (x * x + z * z);
				var m12 = 2f * (y * z - w * x);
				var m00 = 1f - 2f * (y * y + z * z);
				var m20 = 2f * (x * z - w * y);
				var m22 = 1f - 2f * (x * x + y * y);
				var sx = Math.Clamp(-m12, -1f, 1f);
				double ex = Math.Asin(sx), ey, ez;
				if (Math.Abs(sx) < 0.9999f)
				{
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					ey = Math.Atan2(-m20, m00);
					ez = 0;
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
			=> new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + 2w(u × v) + 2u × (u × v), with u the vector part.
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		private static float Degrees(double radians)
		{
			var degrees = (float)(radians * 180.0 / Math.PI) % 360f;
			return degrees < 0f ? degrees + 360f : degrees;
		}

		private static Quaternion FromMatrix(float m00, float m01, float m02, float m10, float m11, float m12, float m20, float m21, float m22)
		{
			var trace = m00 + m11 + m22;
			if (trace > 0f)
			{
				var s = (float)Math.Sqrt(trace + 1f) * 2f;
				return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			if (m00 > m11 && m00 > m22)
			{
				var s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			if (m11 > m22)
			{
				var s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			var t = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
			return new Quaternion((m02 + m20) / t, (m12 + m21) / t, 0.25f * t, (m10 - m01) / t);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int value) => Math.Abs(value);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);

		/// <summary>
		/// 1 for zero and positive values, as Unity has it.
		/// </summary>
		public static float Sign(float f) => f >= 0f ? 1f : -1f;

		public static bool Approximately(float a, float b)
			=> Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		/// <summary>
		/// The seed drives System.Random, so the same seed gives a different sequence of values
		/// here than it does in Unity.
		/// </summary>
		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		/// <summary>
		/// Both ends included.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive)
			=> minInclusive + (maxInclusive - minInclusive) * (random.Next(0x1000001) / (float)0x1000000);

		/// <summary>
		/// The maximum excluded; min when the range is empty.
		/// </summary>
		public static int Range(int minInclusive, int maxExclusive)
			=> maxExclusive > minInclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
