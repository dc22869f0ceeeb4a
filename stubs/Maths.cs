// Stand-in for the Unity engine: vectors, rotations and matrices; System.Numerics does the inverse
// and the rotations.
using System.Runtime.CompilerServices;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		/// <summary>
		/// Vector2 here has only its two fields and zero; Unity's also has operators, one,
		/// magnitude and more.
		/// </summary>
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		/// <summary>
		/// Internal here; Unity's magnitude is public.
		/// </summary>
		internal float magnitude { get { return (float)System.Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return Dot(a - b, a - b) < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float length = d.magnitude;
			return length <= maxDistanceDelta || length == 0 ? target : current + d / length * maxDistanceDelta;
		}

		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0); }

		internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }

		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }

		public static float Dot(Vector4 a, Vector4 b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }

		N.Quaternion n { get { return new N.Quaternion(x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		// Degrees, turned about z, then x, then y, as Unity does.
		public static Quaternion Euler(Vector3 e)
		{
			const float rad = (float)System.Math.PI / 180;
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y * rad, e.x * rad, e.z * rad));
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			N.Vector3 a = N.Vector3.Normalize(from.n), b = N.Vector3.Normalize(to.n), axis = N.Vector3.Cross(a, b);
			float cos = System.Math.Clamp(N.Vector3.Dot(a, b), -1, 1);
			if (axis.LengthSquared() < 1e-12f) axis = N.Vector3.Cross(a, System.Math.Abs(a.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY);
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), (float)System.Math.Acos(cos)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.n * b.n); }

		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.n, q.n)); }
	}

	// Held transposed in System.Numerics' row-vector form, so its memory order is Unity's
	// column-major index order.
	public struct Matrix4x4
	{
		internal N.Matrix4x4 n;

		internal Matrix4x4(N.Matrix4x4 n) { this.n = n; }

		public float this[int index]
		{
			get { return Unsafe.Add(ref Unsafe.As<N.Matrix4x4, float>(ref n), index); }
			set { Unsafe.Add(ref Unsafe.As<N.Matrix4x4, float>(ref n), index) = value; }
		}

		public Matrix4x4 inverse
		{
			get
			{
				N.Matrix4x4.Invert(n, out N.Matrix4x4 r);
				return new Matrix4x4(r);
			}
		}

		public static Vector4 operator *(Matrix4x4 m, Vector4 v)
		{
			N.Vector4 r = N.Vector4.Transform(new N.Vector4(v.x, v.y, v.z, v.w), m.n);
			return new Vector4(r.X, r.Y, r.Z, r.W);
		}

		public Vector3 MultiplyPoint(Vector3 p)
		{
			Vector4 r = this * new Vector4(p.x, p.y, p.z, 1);
			return new Vector3(r.x, r.y, r.z) / r.w;
		}

		public Vector3 MultiplyVector(Vector3 v) { return Vector3.From(N.Vector3.TransformNormal(v.n, n)); }
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;

		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		/// <summary>
		/// Write-only here; Unity's seed can also be read.
		/// </summary>
		public static int seed { set { rng = new System.Random(value); } }

		// The maximum is left out.
		public static int Range(int min, int max) { return rng.Next(min, max); }
	}
}
