// Stand-in for the Unity engine: a sound asset (blank: nothing is played).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}
}
