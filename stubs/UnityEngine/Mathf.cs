// Stand-in for the Unity engine: the float math helpers (trigonometry, clamping, rounding) that game code calls.
using System;
using System.Globalization;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Deg2Rad = 0.0174532924f;
		public const float Rad2Deg = 57.29578f;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		internal static float Tan(float f) { return (float)System.Math.Tan(f); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		/// <summary>Rounds to the nearest integer; halves go to the even neighbour, as in Unity.</summary>
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		internal static int FloorToInt(float f) { return (int)Math.Floor(f); }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
				value = min;
			else if (value > max)
				value = max;
			return value;
		}

		public static int Clamp(int value, int min, int max)
		{
			if (value < min)
				value = min;
			else if (value > max)
				value = max;
			return value;
		}

		public static float Clamp01(float value)
		{
			if (value < 0f)
				return 0f;
			if (value > 1f)
				return 1f;
			return value;
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta)
				return target;
			return current + Math.Sign(target - current) * maxDelta;
		}

		/// <summary>Formats a number the way Unity's ToString methods do (invariant culture, no "-0.0").</summary>
		internal static string Format(float f, string format)
		{
			string s = f.ToString(format, CultureInfo.InvariantCulture);
			if (s.Length > 1 && s[0] == '-' && s.TrimStart('-').Trim('0', '.').Length == 0)
				s = s.Substring(1);
			return s;
		}
	}
}
