using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Turns a server reply, as read from its AMF3 bytes, into a Result with typed data objects. Each
/// object carries its class name (under "_explicitType"); its members are set on the property of
/// that name, or through the class's own set&lt;Name&gt; method (setId, setLabel, setDescription, ...),
/// or on the field of that name. A data object seen before (same class and id) is updated in place,
/// so what the screens hold stays current.
/// </summary>
public static class DataParse
{
	private const string CLASS_KEY = "_explicitType";

	private static Dictionary<string, DataObject> known = new Dictionary<string, DataObject>();
	/// <summary>
	/// The objects made from this reply's dictionaries: an object the reply refers to again (an
	/// AMF3 reference) is the same object, as the screens that compare configs expect.
	/// </summary>
	private static Dictionary<object, object> parsed = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);

	public static Result parseAmfData(object data)
	{
		parsed.Clear();
		return parseValue(data, typeof(Result)) as Result;
	}

	/// <summary>
	/// Forgets the objects seen so far (a new login starts afresh).
	/// </summary>
	public static void clear()
	{
		known.Clear();
	}

	private static object parseValue(object value, Type type)
	{
		if (value == null)
			return null;
		IDictionary<string, object> dict = value as IDictionary<string, object>;
		if (dict != null)
			return parseObject(dict, type);
		if (type.IsArray || (value is IList && !(value is string) && type == typeof(object)))
		{
			Type element = type.IsArray ? type.GetElementType() : typeof(object);
			IList list = (IList)value;
			Array array = Array.CreateInstance(element, list.Count);
			for (int i = 0; i < list.Count; i++)
				array.SetValue(parseValue(list[i], element), i);
			return array;
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			Type element = type.GetGenericArguments()[0];
			IList list = (IList)Activator.CreateInstance(type);
			foreach (object item in (IList)value)
				list.Add(parseValue(item, element));
			return list;
		}
		if (type == typeof(object) || type.IsInstanceOfType(value))
			return value;
		if (type.IsEnum)
			return Enum.ToObject(type, Convert.ToInt64(value));
		if (type == typeof(string))
			return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	private static object parseObject(IDictionary<string, object> dict, Type type)
	{
		object className;
		Type actual = type;
		if (dict.TryGetValue(CLASS_KEY, out className))
		{
			Type named = AssetManager.findType((string)className);
			if (named != null && (type == typeof(object) || type.IsAssignableFrom(named)))
				actual = named;
		}
		if (actual == typeof(object) || actual.IsAbstract || actual.IsInterface)
			return dict;
		object target;
		if (parsed.TryGetValue(dict, out target))
			return target;
		target = null;
		string key = null;
		object idValue;
		if (typeof(DataObject).IsAssignableFrom(actual) && dict.TryGetValue("id", out idValue) && Convert.ToDouble(idValue) != 0)
		{
			key = actual.Name + "#" + Convert.ToDouble(idValue);
			DataObject seen;
			if (known.TryGetValue(key, out seen))
				target = seen;
		}
		if (target == null)
			target = Activator.CreateInstance(actual);
		if (key != null)
			known[key] = (DataObject)target;
		parsed[dict] = target;
		foreach (KeyValuePair<string, object> member in dict)
		{
			if (member.Key == CLASS_KEY)
				setMember(target, actual, "className", member.Value);
			else
				setMember(target, actual, member.Key, member.Value);
		}
		return target;
	}

	private static void setMember(object target, Type type, string name, object value)
	{
		PropertyInfo p = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
		if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
		{
			p.SetValue(target, parseValue(value, p.PropertyType), null);
			return;
		}
		string setter = "set" + char.ToUpperInvariant(name[0]) + name.Substring(1);
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
		{
			ParameterInfo[] ps = m.GetParameters();
			if (m.Name == setter && ps.Length == 1)
			{
				m.Invoke(target, new object[] { parseValue(value, ps[0].ParameterType) });
				return;
			}
		}
		FieldInfo f = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
		if (f != null && !f.IsInitOnly)
			f.SetValue(target, parseValue(value, f.FieldType));
	}
}
