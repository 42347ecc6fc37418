// Stand-in for the Unity engine: projects a material (nothing is drawn); keeps its material and size.
namespace UnityEngine
{
	public sealed class Projector : Behaviour
	{
		[SerializeField] private Material m_Material;
		[SerializeField] private float m_OrthographicSize = 10f;

		public Material material { get { return m_Material; } set { m_Material = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
	}
}
