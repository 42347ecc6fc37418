// Stand-in for the Unity engine: a background operation a coroutine can wait on; here it completes at once.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool isDone { get { return true; } }
	}
}
