// Stand-in for the Unity engine: the screen's size in pixels (a fixed window here).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
