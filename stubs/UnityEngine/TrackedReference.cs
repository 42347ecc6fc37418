// Stand-in for the Unity engine: the base of engine handles such as AnimationState.
namespace UnityEngine
{
	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference exists)
		{
			return !ReferenceEquals(exists, null);
		}
	}
}
