// Stand-in for the Unity engine: draws particles (nothing is drawn here); keeps its stretch length.
namespace UnityEngine
{
	public sealed class ParticleSystemRenderer : Renderer
	{
		[SerializeField] private float m_LengthScale = 2f;

		public float lengthScale { get { return m_LengthScale; } set { m_LengthScale = value; } }
	}
}
