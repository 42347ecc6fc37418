// Stand-in for the Unity engine: the shared random number generator (UnityEngine.Random), backed by System.Random.
namespace UnityEngine
{
	public static class Random
	{
		private static readonly object s_lock = new object();
		private static readonly System.Random s_rng = new System.Random(System.Environment.TickCount);

		/// <summary>A float in [0, 1], both ends included.</summary>
		public static float value
		{
			get
			{
				lock (s_lock)
					return s_rng.Next(0, 0x800000) * (1f / 8388607f);
			}
		}

		/// <summary>An int in [min, max); returns min if they are equal, and a value in (max, min] if min is larger.</summary>
		public static int Range(int min, int max)
		{
			if (min == max)
				return min;
			lock (s_lock)
			{
				if (min < max)
					return (int)s_rng.NextInt64(min, max);
				return (int)(min - s_rng.NextInt64(0, (long)min - max));
			}
		}

		/// <summary>A float in [min, max], both ends included.</summary>
		public static float Range(float min, float max)
		{
			float t = value;
			return min * t + (1f - t) * max;
		}
	}
}
