// Stand-in for the Unity engine: the base of game scripts; the frame loop calls their Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Lifecycle and named calls find their method by reflection, cached per type and name even
	/// when none exists; the search climbs from the script's class up to MonoBehaviour, stops at
	/// the first class declaring a match, and a named call prefers a one-parameter overload. Invoke
	/// only queues entries with an absolute due time.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awakeCalled;
		internal bool m_enableCalled;
		internal bool m_startCalled;
		internal readonly List<InvokeEntry> m_invokes = new List<InvokeEntry>();

		internal sealed class InvokeEntry
		{
			internal string method;
			internal float time;
			internal float repeatRate;
		}

		private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			lock (s_methods)
			{
				var key = (type, withArgument ? name + "/1" : name);
				MethodInfo found;
				if (s_methods.TryGetValue(key, out found))
					return found;
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != name || m.IsGenericMethodDefinition)
							continue;
						int count = m.GetParameters().Length;
						if (count == 0 || (withArgument && count == 1))
						{
							if (found == null || count == 1)
								found = m;
						}
					}
					if (found != null)
						break;
				}
				s_methods[key] = found;
				return found;
			}
		}

		/// <summary>Calls a lifecycle method if the script has one; exceptions are logged as the engine does.</summary>
		internal void CallLifecycle(string name)
		{
			MethodInfo m = FindMethod(GetType(), name, false);
			if (m == null)
				return;
			object result = FrameLoop.SafeInvoke(this, m, null);
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
				StartCoroutine(routine);
		}

		internal void CallByName(string name, object value)
		{
			MethodInfo m = FindMethod(GetType(), name, true);
			if (m == null)
				return;
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			object result = FrameLoop.SafeInvoke(this, m, args);
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
				StartCoroutine(routine);
		}

		internal bool isActiveAndEnabled
		{
			get { return !m_destroyed && enabled && m_gameObject != null && !m_gameObject.m_isAsset && m_gameObject.activeInHierarchy; }
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			FrameLoop.StartCoroutine(co);
			return co;
		}

		public void Invoke(string methodName, float time)
		{
			m_invokes.Add(new InvokeEntry { method = methodName, time = Time.time + time, repeatRate = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			m_invokes.Add(new InvokeEntry { method = methodName, time = Time.time + time, repeatRate = repeatRate });
		}

		public void CancelInvoke()
		{
			m_invokes.Clear();
		}

		public void CancelInvoke(string methodName)
		{
			m_invokes.RemoveAll(e => e.method == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
