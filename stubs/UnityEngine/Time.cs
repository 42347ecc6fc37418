// Stand-in for the Unity engine: the game clock, advanced one fixed step a frame by the frame loop.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// Same as time here; Unity's fixedTime is the latest fixed-step time, which can lag behind
		/// time.
		/// </summary>
		public static float fixedTime { get { return time; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float timeSinceLevelLoad { get { return time - s_levelLoadTime; } }
		internal static float realtimeSinceStartup { get; private set; }
		internal static float unscaledDeltaTime { get; private set; }

		private static float s_levelLoadTime;

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}

		internal static void LevelLoaded()
		{
			s_levelLoadTime = time;
		}

		internal static void Reset()
		{
			deltaTime = 0f;
			time = 0f;
			frameCount = 0;
			timeScale = 1f;
			realtimeSinceStartup = 0f;
			unscaledDeltaTime = 0f;
			s_levelLoadTime = 0f;
		}
	}
}
