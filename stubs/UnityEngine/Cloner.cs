// Stand-in for the Unity engine: Instantiate's copy of an object tree, with the serialized fields of each
// component copied and the references inside the tree pointed at the copies, as the engine's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			Component sourceComponent = original as Component;
			if (source == null && sourceComponent != null)
				source = sourceComponent.gameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(source, null, map, made);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform))
					CopyFields(from, pair.Value, from.GetType(), typeof(Component), map);
			}
			root.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				root.transform.position = position.Value;
				root.transform.rotation = rotation.Value;
			}
			foreach (GameObject go in made)
			{
				go.m_isAsset = false;
				FrameLoop.Register(go);
			}
			FrameLoop.Reconcile(root);
			return (Object)map[original];
		}

		private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject dst = new GameObject(src.name, true);
			made.Add(dst);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.m_activeSelf = src.activeSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			Transform t = dst.transform;
			if (parent != null)
			{
				t.SetParent(parent, false);
			}
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = dst;
				dst.m_components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_children)
				if (!child.m_destroyed)
					CopyTree(child.gameObject, t, map, made);
			return dst;
		}

		/// <summary>Whether the engine's serializer keeps this field.</summary>
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
				return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
				return false;
			return IsSerializableType(f.FieldType);
		}

		private static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer)
				return false;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsGenericType)
				return false;
			if (t.Namespace == "UnityEngine" && t.IsValueType)
				return true;
			return t.IsSerializable && !t.IsAbstract;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type, Type stopAt)
		{
			for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f))
						yield return f;
		}

		private static void CopyFields(object from, object to, Type type, Type stopAt, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(type, stopAt))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		private static object CopyValue(object v, Dictionary<object, object> map)
		{
			// A null field stays null in the clone. Unity's serializer cannot store null for a
			// plain serializable class, so there the clone's field would hold a new default
			// instance instead.
			if (v == null)
				return null;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string)
				return v;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (t.IsValueType)
				return v;
			// A plain object reached from several fields is copied once and shared through the
			// map. Unity's serializer writes such an object inline at each field, so a clone made
			// there gets a separate copy per field.
			object done;
			if (map.TryGetValue(v, out done))
				return done;
			Array array = v as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				map[v] = copy;
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				map[v] = copy;
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (!IsSerializableType(t))
				return v;
			object instance = Activator.CreateInstance(t, true);
			map[v] = instance;
			CopyFields(v, instance, t, typeof(object), map);
			return instance;
		}
	}
}
