// Stand-in for the Unity engine: the blank prefab that stands for one the project does not have. When a
// script type is named like the prefab, the placeholder holds that script, and its serialized reference
// fields (GameObject or a component type) hold blank child objects of that type, as a prefab's wiring would
// (not the fields hidden from the editor, which the code sets);
// arrays, lists and strings are never null, as the engine's serializer leaves them. Otherwise it is an empty object.
// Where the project ships a prefab description, Resources/Prefabs/NAME.json, the placeholder also holds the
// scripts it names and the named children it lists:
// { "components": ["TypeName", ...], "children": { "child/path": ["TypeName", ...], ... },
//   "fields": { "field.subField": "child/path", "arrayField": ["child/a", "child/b"], "field": null },
//   "events": { "field.eventList": "method" }, "inactive": ["child/path", ...] }
// where "events" adds to an event list (a button's onClick, a tween's onFinished...) reached from the prefab's script
// through its fields (or a component of a GameObject's, by its type's name, or a child by its name) a call of the
// script's method ("field.method": of the script in that field), as the inspector wires it (private methods too); "fields" points a serialized reference field
// (reached from the prefab's script through its fields) at a child or children (for an asset field: a blank asset
// of that name; a GameObject field that names no child: the prefab of that name; a string field: the text), as the prefab's wiring would, in
// place of its blank child, or leaves it empty (null) where the code sets it; "inactive" lists the children the
// prefab starts hidden. Blank renderers hold one blank material.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;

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
				JsonElement description = Description(name);
				Describe(prefab, description);
				Type type = ScriptType(name);
				if (type != null && prefab.GetComponent(type) == null)
					prefab.AddComponent(type);
				foreach (MonoBehaviour mb in prefab.GetComponentsInChildren<MonoBehaviour>(true))
					Fill(mb, 0, new List<Type> { mb.GetType() });
				foreach (Renderer r in prefab.GetComponentsInChildren<Renderer>(true))
					if (r.sharedMaterial == null)
						r.sharedMaterial = new Material();
				Wire(prefab, type, description);
				JsonElement hidden;
				if (description.ValueKind != JsonValueKind.Undefined && description.TryGetProperty("inactive", out hidden))
					foreach (JsonElement path in hidden.EnumerateArray())
						prefab.transform.Find(path.GetString()).gameObject.SetActive(false);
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
			foreach (Assembly a in AssemblyLoadContext.GetLoadContext(typeof(Placeholder).Assembly).Assemblies)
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
					GameObject child = Child(c, f.Name);
					Component part = child.GetComponent(ft) ?? child.AddComponent(ft);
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

		/// <summary>The prefab's description, Resources/Prefabs/NAME.json; undefined when the project ships none.</summary>
		private static JsonElement Description(string name)
		{
			string file = Path.Combine(FrameLoop.ResourcesFolder, "Prefabs", name + ".json");
			return File.Exists(file) ? JsonDocument.Parse(File.ReadAllText(file)).RootElement : default(JsonElement);
		}

		private static void Describe(GameObject prefab, JsonElement root)
		{
			if (root.ValueKind == JsonValueKind.Undefined)
				return;
			JsonElement list;
			if (root.TryGetProperty("components", out list))
				AddScripts(prefab, list);
			if (!root.TryGetProperty("children", out list))
				return;
			foreach (JsonProperty child in list.EnumerateObject())
			{
				Transform t = prefab.transform;
				foreach (string part in child.Name.Split('/'))
				{
					Transform next = t.Find(part);
					if (next == null)
					{
						next = new GameObject(part).transform;
						next.SetParent(t, false);
					}
					t = next;
				}
				AddScripts(t.gameObject, child.Value);
			}
		}

		private static void Wire(GameObject prefab, Type type, JsonElement root)
		{
			JsonElement fields;
			if (type == null || root.ValueKind == JsonValueKind.Undefined)
				return;
			if (root.TryGetProperty("events", out fields))
				foreach (JsonProperty wire in fields.EnumerateObject())
				{
					object owner = prefab.GetComponent(type);
					foreach (string name in wire.Name.Split('.'))
					{
						FieldInfo f = owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						GameObject go = owner is Component ? ((Component)owner).gameObject : owner as GameObject;
						Type part = ComponentType(name);
						owner = f != null ? f.GetValue(owner) : part == null ? go.transform.Find(name).gameObject : go.GetComponent(part) ?? go.AddComponent(part);
					}
					IList list = (IList)owner;
					string[] method = wire.Value.GetString().Split('.');
					list.Add(Activator.CreateInstance(list.GetType().GetGenericArguments()[0], Reach(prefab.GetComponent(type), method), method[method.Length - 1]));
				}
			if (!root.TryGetProperty("fields", out fields))
				return;
			foreach (JsonProperty wire in fields.EnumerateObject())
			{
				string[] path = wire.Name.Split('.');
				object owner = Reach(prefab.GetComponent(type), path);
				FieldInfo f = owner.GetType().GetField(path[path.Length - 1]);
				object value = null;
				if (wire.Value.ValueKind == JsonValueKind.Array)
				{
					Type element = f.FieldType.GetElementType();
					JsonElement[] items = wire.Value.EnumerateArray().ToArray();
					Array array = Array.CreateInstance(element, items.Length);
					for (int i = 0; i < items.Length; i++)
						array.SetValue(Part(prefab, items[i].GetString(), element), i);
					value = array;
				}
				else if (wire.Value.ValueKind != JsonValueKind.Null)
					value = Part(prefab, wire.Value.GetString(), f.FieldType);
				Transform blank = ((Component)owner).transform.Find(f.Name);
				GameObject target = value is Component ? ((Component)value).gameObject : value as GameObject;
				if (blank != null && blank.gameObject != target)
					FrameLoop.DestroyNow(blank.gameObject);
				f.SetValue(owner, value);
			}
		}

		/// <summary>The object that a path of public fields, less its last name, reaches from the owner.</summary>
		private static object Reach(object owner, string[] path)
		{
			for (int i = 0; i < path.Length - 1; i++)
				owner = owner.GetType().GetField(path[i]).GetValue(owner);
			return owner;
		}

		/// <summary>The child at that path, as the GameObject, Transform or component a field of that type holds;
		/// for an asset field (a clip, a material), a blank asset of that name; for a string field, the text.</summary>
		private static object Part(GameObject prefab, string childPath, Type type)
		{
			if (type == typeof(string))
				return childPath;
			if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
			{
				Object blank = (Object)Activator.CreateInstance(type, true);
				blank.name = childPath;
				return blank;
			}
			Transform child = prefab.transform.Find(childPath);
			GameObject target = child != null ? child.gameObject : Prefab(childPath);
			if (type == typeof(GameObject))
				return target;
			if (type == typeof(Transform))
				return target.transform;
			return target.GetComponent(type);
		}

		private static void AddScripts(GameObject go, JsonElement names)
		{
			foreach (JsonElement n in names.EnumerateArray())
			{
				Type t = ComponentType(n.GetString());
				if (t == null)
					throw new InvalidOperationException("prefab description names an unknown component: " + n.GetString());
				if (go.GetComponent(t) == null)
					go.AddComponent(t);
			}
		}

		private static Type ComponentType(string name)
		{
			Type t = typeof(GameObject).Assembly.GetType("UnityEngine." + name);
			if (t != null)
				return t;
			foreach (Assembly a in AssemblyLoadContext.GetLoadContext(typeof(Placeholder).Assembly).Assemblies)
			{
				t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t))
					return t;
			}
			return null;
		}

		/// <summary>The owner's child of that name (a described one), or a new blank child.</summary>
		private static GameObject Child(Component owner, string name)
		{
			Transform existing = owner.transform.Find(name);
			if (existing != null)
				return existing.gameObject;
			GameObject child = new GameObject(name);
			child.transform.SetParent(owner.transform, false);
			return child;
		}
	}
}
