// Stand-in for the Unity engine: the blank prefab that stands for one the project does not have. When a
// script type is named like the prefab, the placeholder holds that script, and its serialized reference
// fields (GameObject or a component type) hold blank child objects of that type, as a prefab's wiring would
// (not the fields hidden from the editor, which the code sets);
// arrays, lists and strings are never null, as the engine's serializer leaves them. Otherwise it is an empty object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholder
	{
		private const int MaxDepth = 3;
		private static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

		internal static GameObject Prefab(string name)
		{
			GameObject prefab;
			if (s_prefabs.TryGetValue(name, out prefab) && prefab)
				return prefab;
			bool was = FrameLoop.BuildingAsset;
			FrameLoop.BuildingAsset = true;
			try
			{
				prefab = new GameObject(name);
				Type type = ScriptType(name);
				if (type != null)
					Fill(prefab.AddComponent(type), 0, new List<Type> { type });
			}
			finally
			{
				FrameLoop.BuildingAsset = was;
			}
			s_prefabs[name] = prefab;
			return prefab;
		}

		/// <summary>The script type of the loaded assemblies that is named like the prefab.</summary>
		internal static Type ScriptType(string name)
		{
			Type found;
			if (s_types.TryGetValue(name, out found))
				return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t;
				try
				{
					t = a.GetType(name, false);
				}
				catch (Exception)
				{
					continue;
				}
				if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract)
				{
					found = t;
					break;
				}
			}
			s_types[name] = found;
			return found;
		}

		private static void Fill(Component c, int depth, List<Type> chain)
		{
			foreach (FieldInfo f in Cloner.SerializedFields(c.GetType(), typeof(MonoBehaviour)))
			{
				Type ft = f.FieldType;
				if (f.GetValue(c) != null || f.GetCustomAttribute<HideInInspector>() != null)
					continue;
				if (ft == typeof(string))
					f.SetValue(c, "");
				else if (ft.IsArray)
					f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft == typeof(GameObject))
					f.SetValue(c, Child(c, f.Name));
				else if (ft == typeof(Transform))
					f.SetValue(c, Child(c, f.Name).transform);
				else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
				{
					Component part = Child(c, f.Name).AddComponent(ft);
					f.SetValue(c, part);
					if (part is MonoBehaviour && depth < MaxDepth && !chain.Contains(ft))
					{
						chain.Add(ft);
						Fill(part, depth + 1, chain);
						chain.Remove(ft);
					}
				}
			}
		}

		private static GameObject Child(Component owner, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(owner.transform, false);
			return child;
		}
	}
}
