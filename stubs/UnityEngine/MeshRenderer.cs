// Stand-in for the Unity engine: draws a mesh (nothing is drawn here).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
