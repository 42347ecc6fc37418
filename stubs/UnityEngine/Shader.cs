// Stand-in for the Unity engine: shaders; only the id of a property name is asked for.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();

		public static int PropertyToID(string name)
		{
			int id;
			if (!s_ids.TryGetValue(name, out id))
				s_ids[name] = id = s_ids.Count + 1;
			return id;
		}
	}
}
