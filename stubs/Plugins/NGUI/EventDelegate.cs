// Replacement for NGUI's EventDelegate: a serializable callback (a script and the name of its method, or a plain delegate) and the lists of them that widgets run.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	// A callback on a script is kept as the script and the method's name, so that Instantiate's copy
	// points at the copied script; any other callback is kept as a plain delegate, which is not copied.
	[SerializeField] private MonoBehaviour mTarget;
	[SerializeField] private string mMethodName;
	[NonSerialized] private Callback mPlain;
	[NonSerialized] private Callback mCached;
	[NonSerialized] private MonoBehaviour mCachedFor;

	private EventDelegate() { }

	internal EventDelegate(Callback call)
	{
		Set(call);
	}

	/// <summary>A callback on a script's method by name (public or not), as the inspector wires it.</summary>
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	private void Set(Callback call)
	{
		mTarget = null;
		mMethodName = null;
		mPlain = null;
		mCached = null;
		mCachedFor = null;
		if (call == null)
			return;
		MonoBehaviour mb = call.Target as MonoBehaviour;
		if (!ReferenceEquals(mb, null) && !call.Method.IsStatic && call.GetInvocationList().Length == 1)
		{
			mTarget = mb;
			mMethodName = call.Method.Name;
			mCached = call;
			mCachedFor = mb;
		}
		else
		{
			mPlain = call;
		}
	}

	private bool Matches(Callback call)
	{
		if (call == null)
			return false;
		if (mPlain != null)
			return mPlain.Equals(call);
		return ReferenceEquals(call.Target, mTarget) && !call.Method.IsStatic && call.Method.Name == mMethodName;
	}

	/// <summary>The delegate to run, rebuilt from the script and method name when needed (e.g. after a copy).</summary>
	private Callback Resolve()
	{
		if (mPlain != null)
			return mPlain;
		if (ReferenceEquals(mTarget, null) || string.IsNullOrEmpty(mMethodName))
			return null;
		if (!mTarget)
			return null;
		if (mCached != null && ReferenceEquals(mCachedFor, mTarget))
			return mCached;
		MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
		if (method == null)
		{
			Debug.LogWarning("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
			return null;
		}
		MonoBehaviour target = mTarget;
		int count = method.GetParameters().Length;
		mCached = count == 0 ? (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, method) : () => method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, new object[count], null);
		mCachedFor = mTarget;
		return mCached;
	}

	/// <summary>The void method of that name, one with no parameters first; a method's parameters that the
	/// inspector left unset are passed as null.</summary>
	private static MethodInfo FindMethod(Type type, string name)
	{
		MethodInfo withParameters = null;
		for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && m.ReturnType == typeof(void) && !m.IsGenericMethodDefinition)
				{
					if (m.GetParameters().Length == 0)
						return m;
					withParameters = withParameters ?? m;
				}
		}
		return withParameters;
	}

	/// <summary>Runs the callback; false when there is nothing to run (no callback, or its script was destroyed).</summary>
	internal bool Execute()
	{
		Callback call = Resolve();
		if (call == null)
			return false;
		call();
		return true;
	}

	/// <summary>Runs every delegate of the list, in order. Delegates added while it runs wait for the next time.</summary>
	internal static void Execute(List<EventDelegate> list)
	{
		if (list == null || list.Count == 0)
			return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null)
				del.Execute();
	}

	/// <summary>Replaces the list's delegates with the one callback.</summary>
	internal static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return;
		list.Clear();
		if (callback != null)
			list.Add(new EventDelegate(callback));
	}

	/// <summary>Adds the callback to the list unless it is there already; returns its entry.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
		{
			Debug.LogWarning("EventDelegate.Add: the list is null");
			return null;
		}
		if (callback == null)
			return null;
		foreach (EventDelegate del in list)
			if (del != null && del.Matches(callback))
				return del;
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}
}
