// Stand-in for the Unity engine: the space a rotation is applied in.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
