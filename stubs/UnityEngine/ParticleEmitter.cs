// Stand-in for the Unity engine: the legacy particle emitter (nothing is drawn); keeps whether it emits.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		[SerializeField] private bool m_Emit = true;

		public bool emit { get { return m_Emit; } set { m_Emit = value; } }
	}
}
