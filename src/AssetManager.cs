/*
 * Finds types by full name among the assemblies in the game's load context and reaches their
 * static methods, fields and properties by reflection. Each member helper resolves the type
 * through the cached findType first. A type or member that is not found yields default(T) or does
 * nothing. Only the method helpers log an error when a lookup fails.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;

/// <summary>
/// Reaches the hot-loaded classes (DynManorManager, DynManorUI, DynBattleManager, ...) by name: finds
/// a type among the loaded assemblies and calls or reads its static members.
/// </summary>
public static class AssetManager
{
	/// <summary>
	/// Type name to result, caching misses as null too, so a name not found is never searched
	/// again.
	/// </summary>
	private static Dictionary<string, Type> types = new Dictionary<string, Type>();

	/// <summary>
	/// The type of that full name in an assembly loaded beside the game's, or null.
	/// </summary>
	public static Type findType(string typeName)
	{
		Type type;
		if (types.TryGetValue(typeName, out type))
			return type;
		// Only assemblies sharing this class's load context are searched, and the first that has
		// the name wins.
		foreach (Assembly assembly in AssemblyLoadContext.GetLoadContext(typeof(AssetManager).Assembly).Assemblies)
		{
			type = assembly.GetType(typeName, false);
			if (type != null)
				break;
		}
		types[typeName] = type;
		return type;
	}

	private static MethodInfo findMethod(string typeName, string methodName, object[] args, BindingFlags flags)
	{
		Type type = findType(typeName);
		if (type == null)
		{
			Debug.LogError("AssetManager: no type " + typeName);
			return null;
		}
		int count = args == null ? 0 : args.Length;
		// Methods are matched by name and parameter count only. With two overloads of the same
		// count, the first one GetMethods returns is taken. Null args counts as zero parameters.
		foreach (MethodInfo m in type.GetMethods(flags))
			if (m.Name == methodName && m.GetParameters().Length == count)
				return m;
		Debug.LogError("AssetManager: no method " + typeName + "." + methodName);
		return null;
	}

	private static object invoke(MethodInfo m, object[] args)
	{
		try
		{
			// The null target means only static methods can be called.
			return m.Invoke(null, args);
		}
		catch (TargetInvocationException e)
		{
			// Unwraps reflection's wrapper so callers catch the method's own exception type.
			throw e.InnerException;
		}
	}

	public static void callStaticMethod(string typeName, string methodName, ref object[] args, BindingFlags flags)
	{
		MethodInfo m = findMethod(typeName, methodName, args, flags);
		if (m != null)
			invoke(m, args);
	}

	public static T callStaticMethodWithReturn<T>(string typeName, string methodName, ref object[] args, BindingFlags flags)
	{
		MethodInfo m = findMethod(typeName, methodName, args, flags);
		// The object returned is cast straight to T.
		return m == null ? default(T) : (T)invoke(m, args);
	}

	public static T getStaticFieldValue<T>(string typeName, string fieldName, BindingFlags flags)
	{
		Type type = findType(typeName);
		FieldInfo f = type == null ? null : type.GetField(fieldName, flags);
		return f == null ? default(T) : (T)f.GetValue(null);
	}

	public static void setStaticFieldValue<T>(string typeName, string fieldName, T value, BindingFlags flags)
	{
		Type type = findType(typeName);
		FieldInfo f = type == null ? null : type.GetField(fieldName, flags);
		if (f != null)
			f.SetValue(null, value);
	}

	public static T getStaticProperty<T>(string typeName, string propName, BindingFlags flags)
	{
		Type type = findType(typeName);
		PropertyInfo p = type == null ? null : type.GetProperty(propName, flags);
		return p == null ? default(T) : (T)p.GetValue(null, null);
	}

	public static void setStaticProperty<T>(string typeName, string propName, T value, BindingFlags flags)
	{
		Type type = findType(typeName);
		PropertyInfo p = type == null ? null : type.GetProperty(propName, flags);
		if (p != null)
			p.SetValue(null, value, null);
	}
}
