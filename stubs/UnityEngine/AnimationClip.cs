// Stand-in for the Unity engine: an animation clip asset (the project has none).
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
	}
}
