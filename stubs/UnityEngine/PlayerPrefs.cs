// Stand-in for the Unity engine: player preferences, kept in a file in the data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Strings live in a JSON file, reread when the data folder changes; every SetString writes at
	/// once, unlike Unity.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> s_values;
		private static string s_file;

		private static Dictionary<string, string> Values()
		{
			string file = Path.Combine(FrameLoop.DataFolder, "PlayerPrefs.json");
			if (s_values == null || s_file != file)
			{
				s_file = file;
				s_values = File.Exists(file)
					? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
					: new Dictionary<string, string>();
			}
			return s_values;
		}

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}

		public static string GetString(string key)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			Directory.CreateDirectory(FrameLoop.DataFolder);
			File.WriteAllText(s_file, JsonSerializer.Serialize(s_values));
		}
	}
}
