// Stand-in for the Unity engine's math types (not the engine): only the members that the game's
// scripts and the start call. Euler angles are in degrees, in the engine's Z-X-Y order.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

		// 0 when either vector is zero.
		public static float Angle(Vector3 from, Vector3 to)
		{
			float lengths = from.magnitude * to.magnitude;
			return lengths < 1e-10f ? 0 : (float)(Math.Acos(Mathf.Clamp(Dot(from, to) / lengths, -1, 1)) * 180 / Math.PI);
		}

		/// <summary>
		/// Prints up to three decimals with trailing zeros dropped, as (1, 0.5, 0); Unity prints a
		/// fixed number of decimals.
		/// </summary>
		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion Euler(Vector3 euler) => Axis(0, 1, 0, euler.y) * Axis(1, 0, 0, euler.x) * Axis(0, 0, 1, euler.z);

		static Quaternion Axis(float x, float y, float z, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float sin = (float)Math.Sin(half);
			return new Quaternion(x * sin, y * sin, z * sin, (float)Math.Cos(half));
		}

		// The roll is always zero: the scripts only look around the world's up.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) => LookRotation(forward);

		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude == 0)
				return identity;
			return Euler(new Vector3(Degrees(Math.Asin(Mathf.Clamp(-f.y, -1, 1))), Degrees(Math.Atan2(f.x, f.z)), 0));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public Vector3 eulerAngles => new Vector3(
			Degrees(Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))),
			Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

		static float Degrees(double radians) => (float)((radians * 180 / Math.PI % 360 + 360) % 360);
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Abs(float f) => Math.Abs(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

		public static Color green => new Color(0, 1, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction.normalized);
	}
}
