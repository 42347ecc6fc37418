// Stand-in for the Unity engine: the base of image assets (blank).
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
