// Stand-in for the Unity engine: a perspective camera (nothing is drawn); it projects between the world and the screen.
namespace UnityEngine
{
	/// <summary>
	/// Always perspective with a fixed 60° vertical field of view, so orthographicSize has no
	/// effect; rays start at the camera's position, not on the near plane as in Unity.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		[SerializeField] private float m_OrthographicSize = 5f;
		[SerializeField] private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		private const float FieldOfView = 60f;

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in FrameLoop.LiveObjects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy)
						continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		private Rect PixelRect
		{
			get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
		}

		private float TanHalf { get { return Mathf.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect r = PixelRect;
			float aspect = r.width / r.height;
			float z = local.z;
			float depth = Mathf.Abs(z) < 1e-6f ? 1e-6f : z;
			float nx = local.x / (depth * TanHalf * aspect);
			float ny = local.y / (depth * TanHalf);
			return new Vector3(r.x + (nx + 1f) * 0.5f * r.width, r.y + (ny + 1f) * 0.5f * r.height, z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = PixelRect;
			float aspect = r.width / r.height;
			float nx = (position.x - r.x) / r.width * 2f - 1f;
			float ny = (position.y - r.y) / r.height * 2f - 1f;
			Vector3 dir = new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}
}
