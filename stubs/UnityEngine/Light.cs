// Stand-in for the Unity engine: a light (nothing is lit); keeps its intensity.
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		[SerializeField] private float m_Intensity = 1f;

		public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
	}
}
