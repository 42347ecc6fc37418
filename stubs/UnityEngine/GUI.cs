// Stand-in for the Unity engine: the immediate-mode GUI; nothing is drawn and no button is ever pressed here.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void Label(Rect position, string text)
		{
		}
	}
}
