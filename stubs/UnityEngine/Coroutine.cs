// Stand-in for the Unity engine: a running coroutine, stepped by the frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_waitingOn;
		internal int m_yieldFrame;
		internal float m_resumeTime;
		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_stack.Push(routine);
		}
	}
}
