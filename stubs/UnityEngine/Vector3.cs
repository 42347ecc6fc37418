// Stand-in for the Unity engine: a 3D vector (x, y, z) with Unity's arithmetic, directions and approximate equality.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		internal const float kEpsilon = 1E-05f;

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			z = 0f;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		/// <summary>
		/// Internal here; Unity exposes sqrMagnitude publicly.
		/// </summary>
		internal float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public Vector3 normalized { get { return Normalize(this); } }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		/// <summary>
		/// No back direction here, unlike Unity, which also has Vector3.back as (0, 0, -1).
		/// </summary>
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		/// <summary>The unit vector in the same direction, or zero for vectors shorter than 1e-5.</summary>
		public static Vector3 Normalize(Vector3 value)
		{
			float mag = value.magnitude;
			if (mag > kEpsilon)
				return value / mag;
			return zero;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 a = target - current;
			float mag = a.magnitude;
			if (mag <= maxDistanceDelta || mag == 0f)
				return target;
			return current + a / mag * maxDistanceDelta;
		}

		/// <summary>
		/// Turns the direction of current toward target by at most maxRadiansDelta, and changes its length
		/// toward target's by at most maxMagnitudeDelta (Unity's algorithm).
		/// </summary>
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float lhsMag = current.magnitude;
			float rhsMag = target.magnitude;
			if (lhsMag > kEpsilon && rhsMag > kEpsilon)
			{
				Vector3 lhsNorm = current / lhsMag;
				Vector3 rhsNorm = target / rhsMag;
				float dot = Dot(lhsNorm, rhsNorm);
				if (dot > 1f - kEpsilon)
					return MoveTowards(current, target, maxMagnitudeDelta);
				Vector3 axis;
				float angle;
				if (dot < -1f + kEpsilon)
				{
					axis = OrthoNormalVector(lhsNorm);
					angle = maxRadiansDelta;
				}
				else
				{
					axis = Normalize(Cross(lhsNorm, rhsNorm));
					angle = Math.Min(maxRadiansDelta, (float)Math.Acos(dot));
				}
				Vector3 rotated = RotateAroundAxis(lhsNorm, axis, angle);
				return rotated * ClampedMove(lhsMag, rhsMag, maxMagnitudeDelta);
			}
			return MoveTowards(current, target, maxMagnitudeDelta);
		}

		private static float ClampedMove(float lhs, float rhs, float clampedDelta)
		{
			float delta = rhs - lhs;
			if (delta > 0f)
				return lhs + Math.Min(delta, clampedDelta);
			return lhs - Math.Min(-delta, clampedDelta);
		}

		/// <summary>Rotates v about the unit vector axis by angle radians (Rodrigues' formula).</summary>
		private static Vector3 RotateAroundAxis(Vector3 v, Vector3 axis, float angle)
		{
			float c = (float)Math.Cos(angle);
			float s = (float)Math.Sin(angle);
			return v * c + Cross(axis, v) * s + axis * (Dot(axis, v) * (1f - c));
		}

		/// <summary>Some unit vector perpendicular to the unit vector n (Unity's OrthoNormalVectorFast).</summary>
		internal static Vector3 OrthoNormalVector(Vector3 n)
		{
			if (Math.Abs(n.z) > 0.707106769f)
			{
				float k = 1f / (float)Math.Sqrt(n.y * n.y + n.z * n.z);
				return new Vector3(0f, -n.z * k, n.y * k);
			}
			else
			{
				float k = 1f / (float)Math.Sqrt(n.x * n.x + n.y * n.y);
				return new Vector3(-n.y * k, n.x * k, 0f);
			}
		}

		/// <summary>
		/// Dot, Cross and Scale are internal here but public in Unity, so game code cannot call
		/// them through this stub.
		/// </summary>
		internal static float Dot(Vector3 lhs, Vector3 rhs)
		{
			return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
		}

		internal static Vector3 Cross(Vector3 lhs, Vector3 rhs)
		{
			return new Vector3(
				lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.x * rhs.y - lhs.y * rhs.x);
		}

		/// <summary>Component-wise product.</summary>
		internal static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		/// <summary>Approximate, as in Unity: true when the difference is shorter than 1e-5.</summary>
		public static bool operator ==(Vector3 lhs, Vector3 rhs)
		{
			return (lhs - rhs).sqrMagnitude < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 lhs, Vector3 rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>Exact component comparison, as in Unity (unlike ==).</summary>
		public override bool Equals(object other)
		{
			if (!(other is Vector3))
				return false;
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		}

		public override string ToString()
		{
			return "(" + Mathf.Format(x, "F1") + ", " + Mathf.Format(y, "F1") + ", " + Mathf.Format(z, "F1") + ")";
		}
	}
}
