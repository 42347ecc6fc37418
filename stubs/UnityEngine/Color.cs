// Stand-in for the Unity engine: an RGBA colour with float channels in [0, 1] and Unity's named colours.
namespace UnityEngine
{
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

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

		/// <summary>Multiplies every channel, alpha included, as Unity does.</summary>
		public static Color operator *(Color c, float d)
		{
			return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		}

		/// <summary>Approximate, as in Unity (compared as a Vector4: difference shorter than 1e-5).</summary>
		public static bool operator ==(Color lhs, Color rhs)
		{
			float dr = lhs.r - rhs.r, dg = lhs.g - rhs.g, db = lhs.b - rhs.b, da = lhs.a - rhs.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
		}

		public static bool operator !=(Color lhs, Color rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>Exact channel comparison, as in Unity (unlike ==).</summary>
		public override bool Equals(object other)
		{
			if (!(other is Color))
				return false;
			Color c = (Color)other;
			return r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
		}

		public override int GetHashCode()
		{
			return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return "RGBA(" + Mathf.Format(r, "F3") + ", " + Mathf.Format(g, "F3") + ", "
				+ Mathf.Format(b, "F3") + ", " + Mathf.Format(a, "F3") + ")";
		}
	}
}
