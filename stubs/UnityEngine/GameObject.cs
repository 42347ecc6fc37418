// Stand-in for the Unity engine: a scene object holding components, with activation and lookup by name or path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_isAsset;
		internal bool m_keptOnLoad;
		internal bool m_activeSelf = true;
		private Transform m_transform;

		/// <summary>
		/// Any int is stored here, unlike Unity, which accepts only layers 0 to 31 and logs an
		/// error for any other value.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is stored here, unlike Unity, which throws when the tag is set to one not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, FrameLoop.BuildingAsset) { }

		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			m_isAsset = isAsset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!isAsset)
				FrameLoop.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_activeSelf; } }

		internal bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf || m_destroyed)
					return false;
				Transform p = m_transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			m_activeSelf = value;
			FrameLoop.Reconcile(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return AddComponent(typeof(T)) as T;
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: not a component type: " + componentType);
				return null;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			FrameLoop.Reconcile(this, false);
			return c;
		}

		public T GetComponent<T>()
		{
			return m_transform.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_transform.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return m_transform.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return m_transform.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_transform.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_transform.GetComponentsInChildren<T>(includeInactive);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>Calls the named method on every script of this object that has one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
					mb.CallByName(methodName, value);
			}
		}

		/// <summary>Finds an active object by name, or by a path of names separated by '/'.</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			string[] parts = name.Trim('/').Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject go in FrameLoop.LiveObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[0])
					continue;
				if (rooted && go.transform.parent != null)
					continue;
				if (parts.Length == 1)
					return go;
				Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}
	}
}
