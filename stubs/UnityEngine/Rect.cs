// Stand-in for the Unity engine: an axis-aligned 2D rectangle (x, y, width, height) with Unity's edge properties.
namespace UnityEngine
{
	public struct Rect
	{
		private float m_XMin;
		private float m_YMin;
		private float m_Width;
		private float m_Height;

		public Rect(float left, float top, float width, float height)
		{
			m_XMin = left;
			m_YMin = top;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		public Vector2 position
		{
			get { return new Vector2(m_XMin, m_YMin); }
			set
			{
				m_XMin = value.x;
				m_YMin = value.y;
			}
		}

		public Vector2 center
		{
			get { return new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f); }
			set
			{
				m_XMin = value.x - m_Width / 2f;
				m_YMin = value.y - m_Height / 2f;
			}
		}

		/// <summary>Left edge; setting it keeps the right edge where it is.</summary>
		public float xMin
		{
			get { return m_XMin; }
			set
			{
				float oldXMax = xMax;
				m_XMin = value;
				m_Width = oldXMax - m_XMin;
			}
		}

		/// <summary>Top edge; setting it keeps the bottom edge where it is.</summary>
		public float yMin
		{
			get { return m_YMin; }
			set
			{
				float oldYMax = yMax;
				m_YMin = value;
				m_Height = oldYMax - m_YMin;
			}
		}

		/// <summary>Right edge; setting it changes the width.</summary>
		public float xMax
		{
			get { return m_Width + m_XMin; }
			set { m_Width = value - m_XMin; }
		}

		/// <summary>Bottom edge; setting it changes the height.</summary>
		public float yMax
		{
			get { return m_Height + m_YMin; }
			set { m_Height = value - m_YMin; }
		}

		/// <summary>True if the point is inside: min edges included, max edges excluded.</summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public static bool operator ==(Rect lhs, Rect rhs)
		{
			return lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height;
		}

		public static bool operator !=(Rect lhs, Rect rhs)
		{
			return !(lhs == rhs);
		}

		public override bool Equals(object other)
		{
			if (!(other is Rect))
				return false;
			Rect r = (Rect)other;
			return x.Equals(r.x) && y.Equals(r.y) && width.Equals(r.width) && height.Equals(r.height);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return "(x:" + Mathf.Format(x, "F2") + ", y:" + Mathf.Format(y, "F2") + ", width:"
				+ Mathf.Format(width, "F2") + ", height:" + Mathf.Format(height, "F2") + ")";
		}
	}
}
