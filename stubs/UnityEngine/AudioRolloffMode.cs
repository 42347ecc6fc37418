// Stand-in for the Unity engine: how a sound fades with distance.
namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Linear = 1,
		Custom = 2
	}
}
