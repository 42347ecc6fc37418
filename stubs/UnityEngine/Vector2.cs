// Stand-in for the Unity engine: a 2D vector (x, y) with Unity's arithmetic and approximate equality.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		/// <summary>
		/// Internal here; Unity exposes sqrMagnitude publicly.
		/// </summary>
		internal float sqrMagnitude { get { return x * x + y * y; } }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			Vector2 a = target - current;
			float mag = a.magnitude;
			if (mag <= maxDistanceDelta || mag == 0f)
				return target;
			return current + a / mag * maxDistanceDelta;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		/// <summary>
		/// Only vector times float exists here; Unity also accepts float * Vector2 and unary minus.
		/// </summary>
		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static Vector2 operator /(Vector2 a, float d)
		{
			return new Vector2(a.x / d, a.y / d);
		}

		/// <summary>Approximate, as in Unity: true when the difference is shorter than 1e-5.</summary>
		public static bool operator ==(Vector2 lhs, Vector2 rhs)
		{
			return (lhs - rhs).sqrMagnitude < 9.99999944E-11f;
		}

		public static bool operator !=(Vector2 lhs, Vector2 rhs)
		{
			return !(lhs == rhs);
		}

		public override bool Equals(object other)
		{
			if (!(other is Vector2))
				return false;
			Vector2 v = (Vector2)other;
			return x.Equals(v.x) && y.Equals(v.y);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return "(" + Mathf.Format(x, "F1") + ", " + Mathf.Format(y, "F1") + ")";
		}
	}
}
