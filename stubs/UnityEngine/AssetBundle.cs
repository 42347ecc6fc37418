// Stand-in for the Unity engine: a bundle of assets; the project has none, so what is loaded from it is a blank placeholder.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
	}
}
