// Stand-in for the Unity engine: a particle system (nothing is drawn); keeps its settings and whether it plays.
namespace UnityEngine
{
	/// <summary>
	/// No particles exist: before any Play, Stop or Simulate, isPlaying echoes play-on-awake.
	/// Simulate moves time and stops the system, so isStopped turns true, whereas Unity pauses it
	/// and isStopped stays false.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		[SerializeField] private bool m_PlayOnAwake = true;
		[SerializeField] private float m_EmissionRate = 10f;
		[SerializeField] private bool m_EnableEmission = true;
		[SerializeField] private Color m_StartColor = Color.white;
		[SerializeField] private float m_StartRotation;
		[SerializeField] private float m_StartSize = 1f;
		[SerializeField] private uint m_RandomSeed;
		private bool m_playing;
		private bool m_started;
		private float m_time;

		public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = value; } }
		public bool enableEmission { get { return m_EnableEmission; } set { m_EnableEmission = value; } }
		public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
		public float startRotation { get { return m_StartRotation; } set { m_StartRotation = value; } }
		public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
		public uint randomSeed { get { return m_RandomSeed; } set { m_RandomSeed = value; } }
		public float time { get { return m_time; } set { m_time = value; } }

		/// <summary>A system set to play on awake counts as playing from its first use.</summary>
		public bool isPlaying
		{
			get { return m_started ? m_playing : m_PlayOnAwake; }
		}

		public bool isStopped { get { return !isPlaying; } }

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			SetPlaying(true, withChildren);
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			SetPlaying(false, withChildren);
		}

		public void Clear()
		{
			m_time = 0f;
		}

		public void Simulate(float t, bool withChildren, bool restart)
		{
			m_time = restart ? t : m_time + t;
			SetPlaying(false, withChildren);
		}

		private void SetPlaying(bool playing, bool withChildren)
		{
			m_started = true;
			m_playing = playing;
			if (!withChildren)
				return;
			foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true))
				if (!ReferenceEquals(child, this))
				{
					child.m_started = true;
					child.m_playing = playing;
				}
		}
	}
}
