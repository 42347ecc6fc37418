// Stand-in for the Unity engine: ray casts against the enabled colliders of the active objects.
namespace UnityEngine
{
	/// <summary>
	/// Tests each undestroyed collider on active, layer-masked objects one by one, keeping the
	/// nearest hit.
	/// </summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray, out hitInfo, maxDistance, -1);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, -1);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in FrameLoop.LiveObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Component part in go.m_components.ToArray())
				{
					Collider c = part as Collider;
					RaycastHit hit;
					if (c != null && !c.m_destroyed && c.Raycast(ray, out hit, maxDistance) && (!found || hit.m_Distance < hitInfo.m_Distance))
					{
						hitInfo = hit;
						found = true;
					}
				}
			}
			return found;
		}
	}
}
