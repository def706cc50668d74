// A stand-in for the Unity engine, not the engine: vectors, rotations and the math helpers that this
// game's scripts call.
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

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		internal static Vector3 right => new Vector3(1, 0, 0);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt(sqrMagnitude);
		internal Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		/// <summary>
		/// Any axis other than 0 or 1 gives z here, while Unity's Vector3 indexer throws for an
		/// index outside 0 to 2.
		/// </summary>
		internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Angles in degrees, applied z, then x, then y, as Unity does.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
			}
		}

		static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			var s = axis * MathF.Sin(angle * MathF.PI / 360);
			return new Quaternion(s.x, s.y, s.z, MathF.Cos(angle * MathF.PI / 360));
		}

		internal static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			float lengths = fromDirection.magnitude * toDirection.magnitude;
			if (lengths < 1e-6f)
				return identity;
			var axis = Vector3.Cross(fromDirection, toDirection);
			float w = lengths + Vector3.Dot(fromDirection, toDirection);
			if (w < 1e-6f * lengths)
			{
				// Opposite directions: half a turn about any axis at right angles to them.
				axis = Vector3.Cross(fromDirection, Math.Abs(fromDirection.x) < 0.9f * fromDirection.magnitude ? Vector3.right : Vector3.up).normalized;
				return new Quaternion(axis.x, axis.y, axis.z, 0);
			}
			float n = MathF.Sqrt(axis.sqrMagnitude + w * w);
			return new Quaternion(axis.x / n, axis.y / n, axis.z / n, w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			var u = new Vector3(rotation.x, rotation.y, rotation.z);
			var t = Vector3.Cross(u, point) * 2;
			return point + t * rotation.w + Vector3.Cross(u, t);
		}
	}

	public struct LayerMask
	{
		int mask;

		public static implicit operator int(LayerMask layerMask) => layerMask.mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { mask = intVal };
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1, 0, 0);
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
	}

	public static class Mathf
	{
		/// <summary>
		/// Math.Clamp throws ArgumentException when min is greater than max, while Unity's
		/// Mathf.Clamp returns a value without throwing.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Floor(float f) => MathF.Floor(f);
	}

	public static class Random
	{
		internal static System.Random source = new System.Random();

		/// <summary>An int from min up to, not including, max; min when the range is empty.</summary>
		public static int Range(int min, int max) => min < max ? source.Next(min, max) : min;
	}
}
