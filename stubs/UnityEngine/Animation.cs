// Stand-in for the Unity engine: plays named animations; nothing is drawn, so it keeps which one plays until stopped.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Nothing animates: a played name stays playing until Stop, queued names never start, and Play
	/// returns true even without a clip, unlike Unity.
	/// </summary>
	public sealed class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		private readonly List<string> m_queue = new List<string>();
		private string m_playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_states.TryGetValue(name, out state))
					m_states[name] = state = new AnimationState(name);
				return state;
			}
		}

		/// <summary>The project has no animation clips.</summary>
		public AnimationClip GetClip(string name)
		{
			return null;
		}

		public bool isPlaying { get { return m_playing != null; } }

		public bool IsPlaying(string name)
		{
			return m_playing == name;
		}

		public bool Play(string animation)
		{
			m_queue.Clear();
			m_playing = animation;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public AnimationState PlayQueued(string animation)
		{
			if (m_playing == null)
				m_playing = animation;
			else
				m_queue.Add(animation);
			return this[animation];
		}

		public AnimationState CrossFadeQueued(string animation)
		{
			return PlayQueued(animation);
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength)
		{
			return PlayQueued(animation);
		}

		public void Stop()
		{
			m_queue.Clear();
			m_playing = null;
		}
	}
}
