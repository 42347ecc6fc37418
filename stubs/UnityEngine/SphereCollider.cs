// Stand-in for the Unity engine: a sphere-shaped collider; rays are tested against the sphere.
namespace UnityEngine
{
	public sealed class SphereCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private float m_Radius = 0.5f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		internal override bool Intersect(Ray worldRay, out float distance)
		{
			distance = 0f;
			float scale;
			Ray ray = ToLocal(worldRay, out scale);
			if (scale <= 0f)
				return false;
			Vector3 o = ray.origin - m_Center;
			float b = Vector3.Dot(o, ray.direction);
			float c = Vector3.Dot(o, o) - m_Radius * m_Radius;
			float disc = b * b - c;
			if (disc < 0f)
				return false;
			float root = Mathf.Sqrt(disc);
			float t = -b - root;
			// Rays starting inside hit the far side here; Unity raycasts ignore colliders
			// containing their origin.
			if (t < 0f)
				t = -b + root;
			if (t < 0f)
				return false;
			distance = t / scale;
			return true;
		}
	}
}
