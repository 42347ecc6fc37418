// Stand-in for the Unity engine: a navigation-mesh obstacle (the game steers with its own path library).
namespace UnityEngine
{
	public sealed class NavMeshObstacle : Behaviour
	{
	}
}
