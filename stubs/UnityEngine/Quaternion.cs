// Stand-in for the Unity engine: a rotation as a unit quaternion, with Unity's Euler-angle convention (Z, then X, then Y, in degrees).
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		internal const float kEpsilon = 1E-06f;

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

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>Euler angles in degrees, each in [0, 360); setting replaces the rotation.</summary>
		public Vector3 eulerAngles
		{
			get { return ToEulerDegrees(this); }
			set { this = Euler(value); }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return FromEulerRadians(x * (Math.PI / 180.0), y * (Math.PI / 180.0), z * (Math.PI / 180.0));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>The old Unity 4 call: like Euler, but the angles are in radians.</summary>
		public static Quaternion EulerAngles(float x, float y, float z)
		{
			return FromEulerRadians(x, y, z);
		}

		/// <summary>Rotation about Z, then about X, then about Y: q = qY * qX * qZ.</summary>
		private static Quaternion FromEulerRadians(double ex, double ey, double ez)
		{
			double cx = Math.Cos(ex * 0.5), sx = Math.Sin(ex * 0.5);
			double cy = Math.Cos(ey * 0.5), sy = Math.Sin(ey * 0.5);
			double cz = Math.Cos(ez * 0.5), sz = Math.Sin(ez * 0.5);
			// qY * qX = (cy*sx, sy*cx, -sy*sx, cy*cx); then times qZ.
			double ax = cy * sx, ay = sy * cx, az = -sy * sx, aw = cy * cx;
			return new Quaternion(
				(float)(ax * cz + ay * sz),
				(float)(ay * cz - ax * sz),
				(float)(aw * sz + az * cz),
				(float)(aw * cz - az * sz));
		}

		private static Vector3 ToEulerDegrees(Quaternion q)
		{
			double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
			double n = qx * qx + qy * qy + qz * qz + qw * qw;
			if (n < 1e-20)
				return Vector3.zero;
			double s = 2.0 / n;
			// Rotation matrix entries (row, column) of R = Ry * Rx * Rz.
			double m00 = 1.0 - s * (qy * qy + qz * qz);
			double m01 = s * (qx * qy - qw * qz);
			double m02 = s * (qx * qz + qw * qy);
			double m10 = s * (qx * qy + qw * qz);
			double m11 = 1.0 - s * (qx * qx + qz * qz);
			double m12 = s * (qy * qz - qw * qx);
			double m22 = 1.0 - s * (qx * qx + qy * qy);
			double cosX = Math.Sqrt(m02 * m02 + m22 * m22);
			double ex = Math.Atan2(-m12, cosX);
			double ey, ez;
			if (cosX > 1e-4)
			{
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			}
			else if (-m12 > 0.0)
			{
				// x = +90: only y - z is defined; z is taken as 0.
				ey = Math.Atan2(m01, m00);
				ez = 0.0;
			}
			else
			{
				// x = -90: only y + z is defined; z is taken as 0.
				ey = Math.Atan2(-m01, m00);
				ez = 0.0;
			}
			return new Vector3(PositiveDegrees(ex), PositiveDegrees(ey), PositiveDegrees(ez));
		}

		private static float PositiveDegrees(double radians)
		{
			double d = radians * (180.0 / Math.PI);
			d %= 360.0;
			if (d < 0.0)
				d += 360.0;
			float f = (float)d;
			if (f >= 360f)
				f = 0f;
			return f;
		}

		/// <summary>Rotation whose forward (+Z) axis points along forward and whose up axis is as close to upwards as possible.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			float mag = forward.magnitude;
			if (mag < Vector3.kEpsilon)
				return identity; // Unity logs "Look rotation viewing vector is zero".
			Vector3 f = forward / mag;
			Vector3 r = Vector3.Cross(upwards, f);
			float rmag = r.magnitude;
			if (rmag < Vector3.kEpsilon)
				return FromToRotation(Vector3.forward, f);
			r = r / rmag;
			Vector3 u = Vector3.Cross(f, r);
			return FromMatrixColumns(r, u, f);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		/// <summary>Quaternion of the rotation matrix whose columns are the orthonormal axes c0, c1, c2.</summary>
		private static Quaternion FromMatrixColumns(Vector3 c0, Vector3 c1, Vector3 c2)
		{
			double m00 = c0.x, m10 = c0.y, m20 = c0.z;
			double m01 = c1.x, m11 = c1.y, m21 = c1.z;
			double m02 = c2.x, m12 = c2.y, m22 = c2.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0.0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
		}

		/// <summary>The shortest rotation taking direction from onto direction to.</summary>
		internal static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = from.normalized;
			Vector3 b = to.normalized;
			if (a == Vector3.zero || b == Vector3.zero)
				return identity;
			float dot = Vector3.Dot(a, b);
			if (dot < -1f + Vector3.kEpsilon)
			{
				// Opposite directions: half a turn about an axis perpendicular to from.
				Vector3 ax = new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
				Vector3 pick;
				if (ax.x < ax.y)
					pick = ax.x < ax.z ? Vector3.right : Vector3.forward;
				else
					pick = ax.y < ax.z ? Vector3.up : Vector3.forward;
				Vector3 axis = Vector3.Normalize(Vector3.Cross(a, pick));
				return new Quaternion(axis.x, axis.y, axis.z, 0f);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + dot));
		}

		internal static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			float n = Dot(q, q);
			if (n <= 0f)
				return q;
			float k = 1f / n;
			return new Quaternion(-q.x * k, -q.y * k, -q.z * k, q.w * k);
		}

		internal static Quaternion Normalize(Quaternion q)
		{
			float mag = (float)Math.Sqrt(Dot(q, q));
			if (mag < float.Epsilon)
				return identity;
			return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
		}

		/// <summary>Spherical interpolation along the shorter arc, t not clamped (Unity's algorithm).</summary>
		internal static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			float dot = Dot(a, b);
			if (dot < 0f)
			{
				dot = -dot;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			if (dot < 0.95f)
			{
				double angle = Math.Acos(dot);
				double inv = 1.0 / Math.Sin(angle);
				float sa = (float)(Math.Sin(angle * (1.0 - t)) * inv);
				float sb = (float)(Math.Sin(angle * t) * inv);
				return new Quaternion(a.x * sa + b.x * sb, a.y * sa + b.y * sb, a.z * sa + b.z * sb, a.w * sa + b.w * sb);
			}
			float u = 1f - t;
			return Normalize(new Quaternion(a.x * u + b.x * t, a.y * u + b.y * t, a.z * u + b.z * t, a.w * u + b.w * t));
		}

		/// <summary>The angle in degrees between two rotations.</summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			float f = Dot(a, b);
			return (float)Math.Acos(Math.Min(Math.Abs(f), 1f)) * 2f * Mathf.Rad2Deg;
		}

		/// <summary>Turns from toward to by at most maxDegreesDelta degrees.</summary>
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			if (angle == 0f)
				return to;
			float t = Math.Min(1f, maxDegreesDelta / angle);
			return SlerpUnclamped(from, to, t);
		}

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		/// <summary>Rotates the point (vector) by the rotation.</summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
			float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
			float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
			float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
				(xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
				(xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
		}

		/// <summary>Approximate, as in Unity: true when the dot product exceeds 0.999999.</summary>
		public static bool operator ==(Quaternion lhs, Quaternion rhs)
		{
			return Dot(lhs, rhs) > 1f - kEpsilon;
		}

		public static bool operator !=(Quaternion lhs, Quaternion rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>Exact component comparison, as in Unity (unlike ==).</summary>
		public override bool Equals(object other)
		{
			if (!(other is Quaternion))
				return false;
			Quaternion q = (Quaternion)other;
			return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return "(" + Mathf.Format(x, "F1") + ", " + Mathf.Format(y, "F1") + ", "
				+ Mathf.Format(z, "F1") + ", " + Mathf.Format(w, "F1") + ")";
		}
	}
}
