// Stand-in for the Unity engine: the host's frame loop. It keeps the live objects, runs the scripts'
// lifecycle, Update and LateUpdate, coroutines, Invoke and deferred Destroy, one fixed time step a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class FrameLoop
	{
		/// <summary>Seconds of game time one frame advances (before Time.timeScale).</summary>
		internal static float FrameStep = 1f / 30f;
		/// <summary>Folder of persistentDataPath and of the PlayerPrefs file.</summary>
		public static string DataFolder = Path.Combine(Directory.GetCurrentDirectory(), "data");
		/// <summary>Folder that Resources.Load reads text assets from.</summary>
		internal static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>Folder of streamingAssetsPath.</summary>
		internal static string StreamingAssetsFolder = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		/// <summary>Exceptions thrown by scripts, logged and caught as the engine does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>How long a coroutine waits for an HTTP reply before it is given up.</summary>
		internal static int HttpTimeoutMilliseconds = 30000;

		internal static bool BuildingAsset;

		private static readonly List<GameObject> s_objects = new List<GameObject>();
		private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();

		internal static void Register(GameObject go)
		{
			s_objects.Add(go);
		}

		/// <summary>The live scene objects, in the order they were made.</summary>
		public static List<GameObject> LiveObjects()
		{
			List<GameObject> list = new List<GameObject>(s_objects.Count);
			foreach (GameObject go in s_objects)
				if (!go.m_destroyed)
					list.Add(go);
			return list;
		}

		/// <summary>Runs n frames.</summary>
		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
				Step();
		}

		/// <summary>Runs frames until the given seconds of game time have passed.</summary>
		public static void RunSeconds(float seconds)
		{
			float end = Time.time + seconds;
			int guard = 0;
			while (Time.time < end && guard++ < 10000000)
				Step();
		}

		/// <summary>Destroys every object and clears the clock, the queues and the logged errors.</summary>
		public static void Reset()
		{
			foreach (GameObject go in LiveObjects())
				if (go.transform.parent == null)
					DestroyNow(go);
			s_objects.Clear();
			s_coroutines.Clear();
			s_destroyQueue.Clear();
			Errors.Clear();
			Time.Reset();
		}

		private static void Step()
		{
			// Game time moves a fixed FrameStep each frame, whatever real time has passed; Unity's
			// deltaTime follows the real frame time instead. Each frame here runs only Start,
			// Update, invokes, coroutines, LateUpdate and deferred destruction, so FixedUpdate and
			// OnGUI, which Unity calls, are never called.
			Time.Advance(FrameStep);
			RunPendingStarts();
			foreach (MonoBehaviour mb in ActiveBehaviours())
				if (mb.m_startCalled && mb.isActiveAndEnabled)
					mb.CallLifecycle("Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (MonoBehaviour mb in ActiveBehaviours())
				if (mb.m_startCalled && mb.isActiveAndEnabled)
					mb.CallLifecycle("LateUpdate");
			RunCoroutines(true);
			RunDestroyQueue();
			s_objects.RemoveAll(go => go.m_destroyed);
		}

		private static List<MonoBehaviour> ActiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.m_destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_destroyed)
						list.Add(mb);
				}
			}
			return list;
		}

		private static void RunPendingStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in ActiveBehaviours())
				{
					if (mb.m_startCalled || !mb.m_awakeCalled || !mb.isActiveAndEnabled)
						continue;
					mb.m_startCalled = true;
					any = true;
					mb.CallLifecycle("Start");
				}
				if (!any)
					return;
			}
		}

		private static void RunInvokes()
		{
			foreach (MonoBehaviour mb in ActiveBehaviours())
			{
				foreach (MonoBehaviour.InvokeEntry e in mb.m_invokes.ToArray())
				{
					if (e.time > Time.time || !mb.m_invokes.Contains(e) || mb.m_destroyed)
						continue;
					if (e.repeatRate > 0f)
						e.time += e.repeatRate;
					else
						mb.m_invokes.Remove(e);
					mb.CallByName(e.method, null);
				}
			}
		}

		internal static object SafeInvoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Destroys the root objects that are not kept through scene loads.</summary>
		internal static void UnloadScene()
		{
			foreach (GameObject go in LiveObjects())
				if (go.transform.parent == null && !go.m_keptOnLoad)
					Object.Destroy(go);
			Time.LevelLoaded();
		}

		// ---- activation ----

		/// <summary>Brings the scripts of an object (and its children) in line with its active and enabled state.</summary>
		internal static void Reconcile(GameObject go, bool recursive = true)
		{
			if (go == null || go.m_isAsset || go.m_destroyed)
				return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed)
					continue;
				if (active && !mb.m_awakeCalled)
				{
					mb.m_awakeCalled = true;
					mb.CallLifecycle("Awake");
					active = go.activeInHierarchy;
				}
				bool want = active && mb.enabled && mb.m_awakeCalled && !mb.m_destroyed;
				if (want && !mb.m_enableCalled)
				{
					mb.m_enableCalled = true;
					mb.CallLifecycle("OnEnable");
				}
				else if (!want && mb.m_enableCalled)
				{
					mb.m_enableCalled = false;
					mb.CallLifecycle("OnDisable");
				}
				if (!active)
					StopCoroutines(mb);
			}
			if (recursive)
				foreach (Transform child in go.transform.m_children.ToArray())
					Reconcile(child.gameObject, true);
		}

		// ---- coroutines ----

		internal static void StartCoroutine(Coroutine co)
		{
			Advance(co);
			if (!co.m_done)
				s_coroutines.Add(co);
		}

		private static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in s_coroutines)
				if (ReferenceEquals(co.m_owner, mb))
					co.m_done = true;
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done)
					continue;
				MonoBehaviour owner = co.m_owner;
				if (owner.m_destroyed || owner.m_gameObject == null || owner.m_gameObject.m_destroyed || !owner.m_gameObject.activeInHierarchy)
				{
					co.m_done = true;
					continue;
				}
				if (Ready(co, endOfFrame))
					Advance(co);
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		private static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_waitingOn;
			if (w is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (w is WaitForSeconds)
				return Time.time >= co.m_resumeTime;
			WWW www = w as WWW;
			if (www != null)
			{
				// The frame loop blocks in this call, with HttpTimeoutMilliseconds as its limit,
				// and the coroutine resumes this same frame whatever the call did. Unity never
				// blocks its loop on a download and resumes such a coroutine only once the
				// download is done.
				www.Wait(HttpTimeoutMilliseconds);
				return true;
			}
			AsyncOperation op = w as AsyncOperation;
			if (op != null)
				return op.isDone;
			Coroutine other = w as Coroutine;
			if (other != null)
				return other.m_done;
			return Time.frameCount > co.m_yieldFrame;
		}

		private static void Advance(Coroutine co)
		{
			while (co.m_stack.Count > 0)
			{
				IEnumerator top = co.m_stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					LogException(e);
					co.m_done = true;
					return;
				}
				if (!moved)
				{
					co.m_stack.Pop();
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					co.m_stack.Push(nested);
					continue;
				}
				co.m_waitingOn = y;
				co.m_yieldFrame = Time.frameCount;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null)
					co.m_resumeTime = Time.time + wait.m_Seconds;
				return;
			}
			co.m_done = true;
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		private static void RunDestroyQueue()
		{
			foreach (KeyValuePair<Object, float> e in s_destroyQueue.ToArray())
			{
				if (e.Value > Time.time)
					continue;
				s_destroyQueue.Remove(e);
				DestroyNow(e.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.m_components.ToArray())
					if (!(c is Transform))
						DestroyComponent(c);
				if (go.transform.parent != null)
					go.transform.parent.m_children.Remove(go.transform);
				go.transform.m_destroyed = true;
				go.m_destroyed = true;
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform)
				{
					DestroyNow(comp.gameObject);
					return;
				}
				DestroyComponent(comp);
				return;
			}
			obj.m_destroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_enableCalled)
				{
					mb.m_enableCalled = false;
					mb.CallLifecycle("OnDisable");
				}
				StopCoroutines(mb);
				if (mb.m_awakeCalled)
					mb.CallLifecycle("OnDestroy");
			}
			c.m_destroyed = true;
			if (c.m_gameObject != null)
				c.m_gameObject.m_components.Remove(c);
		}
	}
}
