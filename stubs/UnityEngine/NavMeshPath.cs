// Stand-in for the Unity engine: a navigation-mesh path (the game steers with its own path library).
namespace UnityEngine
{
	public sealed class NavMeshPath
	{
	}
}
