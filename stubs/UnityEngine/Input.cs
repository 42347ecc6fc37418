// Stand-in for the Unity engine: mouse and axis input; there is no mouse here (the start sends clicks and taps as messages).
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}
	}
}
