// Stand-in for the Unity engine: loads assets by path. Text assets are read from the Resources folder; the
// project has no prefabs or art, so any other load gives a blank placeholder (see Placeholder).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly string[] s_textExtensions = { "", ".txt", ".json", ".xml", ".bytes", ".csv" };
		private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance;
			Object cached;
			if (s_cache.TryGetValue(key, out cached) && cached)
				return cached;
			Object loaded = LoadUncached(path, systemTypeInstance);
			if (loaded != null)
				s_cache[key] = loaded;
			return loaded;
		}

		private static Object LoadUncached(string path, Type type)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == null || type == typeof(Object) || type == typeof(TextAsset))
			{
				foreach (string ext in s_textExtensions)
				{
					string file = Path.Combine(FrameLoop.ResourcesFolder, path + ext);
					if (File.Exists(file))
						return new TextAsset(File.ReadAllText(file)) { name = last };
				}
				if (type == typeof(TextAsset))
					return null;
			}
			if (type == null || type == typeof(Object) || type == typeof(GameObject))
				return Placeholder.Prefab(last);
			if (typeof(Component).IsAssignableFrom(type))
				return Placeholder.Prefab(last).GetComponent(type);
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
			{
				Object blank = (Object)Activator.CreateInstance(type, true);
				blank.name = last;
				return blank;
			}
			return null;
		}
	}
}
