// Stand-in for the Unity engine: holds the mesh of an object.
namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		[SerializeField] private Mesh m_Mesh;

		public Mesh mesh
		{
			get { return m_Mesh ?? (m_Mesh = new Mesh()); }
			set { m_Mesh = value; }
		}
	}
}
