// Stand-in for the Unity engine: the base of the colliders; rays are tested against its shape.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private bool m_IsTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float distance;
			if (!m_Enabled || !Intersect(ray, out distance) || distance > maxDistance)
				return false;
			hitInfo.m_Collider = this;
			hitInfo.m_Distance = distance;
			hitInfo.m_Point = ray.GetPoint(distance);
			return true;
		}

		/// <summary>Distance along the ray to the shape's surface; a plain collider has no shape.</summary>
		internal virtual bool Intersect(Ray ray, out float distance)
		{
			distance = 0f;
			return false;
		}

		/// <summary>The ray in the collider's own space (scale included), with the factor that turns local distances into world ones.</summary>
		internal Ray ToLocal(Ray ray, out float scale)
		{
			Vector3 origin = transform.InverseTransformPoint(ray.origin);
			Vector3 through = transform.InverseTransformPoint(ray.origin + ray.direction);
			Vector3 dir = through - origin;
			scale = dir.magnitude;
			return new Ray(origin, dir);
		}
	}
}
