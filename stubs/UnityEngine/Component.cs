// Stand-in for the Unity engine: a part attached to a GameObject, with the component lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		internal override string GetName() { return m_gameObject == null ? base.GetName() : m_gameObject.name; }
		internal override void SetName(string value)
		{
			if (m_gameObject == null)
				base.SetName(value);
			else
				m_gameObject.name = value;
		}

		private static bool TypeNamed(Type t, string typeName)
		{
			for (; t != null; t = t.BaseType)
				if (t.Name == typeName || t.FullName == typeName)
					return true;
			return false;
		}

		internal IEnumerable<Component> Live()
		{
			foreach (Component c in m_gameObject.m_components)
				if (!c.m_destroyed)
					yield return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in Live())
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in Live())
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in Live())
				if (TypeNamed(c.GetType(), type))
					return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			foreach (T found in GetComponentsInChildren<T>(false))
				return found;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}

		private static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.m_isAsset)
				return;
			foreach (Component c in t.Live())
				if (c is T)
					list.Add((T)(object)c);
			for (int i = 0; i < t.childCount; i++)
				Collect(t.GetChild(i), includeInactive, list);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>Calls the named method on every script of this component's object that has one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped silently here; Unity by default logs an error
			// when there is no receiver.
			m_gameObject.SendMessage(methodName, value);
		}
	}
}
