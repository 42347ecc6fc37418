// Stand-in for the Unity engine: plays a clip; no sound here, it keeps what is set and whether it plays.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		[SerializeField] private AudioClip m_clip;
		[SerializeField] private float m_volume = 1f;
		[SerializeField] private bool m_mute;
		[SerializeField] private bool m_playOnAwake = true;
		[SerializeField] private AudioRolloffMode m_rolloffMode;
		private bool m_playing;

		public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
		public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
		public bool mute { get { return m_mute; } set { m_mute = value; } }
		public bool playOnAwake { get { return m_playOnAwake; } set { m_playOnAwake = value; } }
		public AudioRolloffMode rolloffMode { get { return m_rolloffMode; } set { m_rolloffMode = value; } }
		public bool isPlaying { get { return m_playing; } }

		public void Play()
		{
			m_playing = m_clip != null;
		}

		public void Stop()
		{
			m_playing = false;
		}
	}
}
