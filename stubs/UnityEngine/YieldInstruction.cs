// Stand-in for the Unity engine: the base of what a coroutine may wait on.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
