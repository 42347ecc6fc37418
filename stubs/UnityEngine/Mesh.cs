// Stand-in for the Unity engine: a mesh; only its texture coordinates are kept.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		public Vector2[] uv { get; set; } = new Vector2[0];
	}
}
