// Stand-in for the Unity engine: an image asset (blank).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
