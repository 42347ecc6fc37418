// Stand-in for the Unity engine: a background operation a coroutine can wait on; here it completes at once.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_isDone = true;

		internal bool isDone { get { return m_isDone; } }
	}
}
