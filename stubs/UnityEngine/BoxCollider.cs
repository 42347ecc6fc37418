// Stand-in for the Unity engine: a box-shaped collider; rays are tested against the box.
namespace UnityEngine
{
	/// <summary>
	/// A ray starting inside the box hits at distance 0 here; Unity's raycasts do not detect
	/// colliders they start inside.
	/// </summary>
	public sealed class BoxCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		internal override bool Intersect(Ray worldRay, out float distance)
		{
			distance = 0f;
			float scale;
			Ray ray = ToLocal(worldRay, out scale);
			if (scale <= 0f)
				return false;
			float tMin = 0f, tMax = float.MaxValue;
			Vector3 o = ray.origin - m_Center, d = ray.direction;
			float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, half = { m_Size.x / 2f, m_Size.y / 2f, m_Size.z / 2f };
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(dir[i]) < 1e-8f)
				{
					if (origin[i] < -half[i] || origin[i] > half[i])
						return false;
					continue;
				}
				float t1 = (-half[i] - origin[i]) / dir[i], t2 = (half[i] - origin[i]) / dir[i];
				if (t1 > t2)
				{
					float s = t1;
					t1 = t2;
					t2 = s;
				}
				tMin = Mathf.Max(tMin, t1);
				tMax = Mathf.Min(tMax, t2);
				if (tMin > tMax)
					return false;
			}
			distance = tMin / scale;
			return true;
		}
	}
}
