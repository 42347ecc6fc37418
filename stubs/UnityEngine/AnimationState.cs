// Stand-in for the Unity engine: the state of one animation of an Animation (its playback speed).
namespace UnityEngine
{
	public sealed class AnimationState : TrackedReference
	{
		internal AnimationState(string name)
		{
			this.name = name;
		}

		internal string name { get; private set; }
		public float speed { get; set; } = 1f;
	}
}
