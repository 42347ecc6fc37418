// Stand-in for the Unity engine: position, rotation and scale in a parent-child tree, with real math.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		private Vector3 m_localPosition = Vector3.zero;
		private Quaternion m_localRotation = Quaternion.identity;
		private Vector3 m_localScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform value, bool keepWorld)
		{
			if (ReferenceEquals(value, m_parent))
				return;
			for (Transform p = value; p != null; p = p.m_parent)
				if (ReferenceEquals(p, this))
					return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = value;
			if (value != null)
				value.m_children.Add(this);
			if (keepWorld)
			{
				rotation = rot;
				position = pos;
				Vector3 ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			FrameLoop.Reconcile(gameObject);
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public int childCount { get { return m_children.Count; } }

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public void DetachChildren()
		{
			foreach (Transform c in m_children.ToArray())
				c.parent = null;
		}

		/// <summary>Finds a child by name, or a descendant by a path of names separated by '/'.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (c.name == part && !c.m_destroyed)
					{
						next = c;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_localRotation.eulerAngles; }
			set { m_localRotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Internal here, public in Unity; it multiplies scales along the parent chain and ignores
		/// rotation, while Unity derives lossyScale from the world matrix, so the two differ under
		/// rotated parents with non-uniform scale.
		/// </summary>
		internal Vector3 lossyScale
		{
			get
			{
				if (m_parent == null)
					return m_localScale;
				return Vector3.Scale(m_parent.lossyScale, m_localScale);
			}
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Internal here, public in Unity; built on lossyScale, it can differ from Unity's
		/// matrix-based result under rotated, non-uniformly scaled parents.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}
		/// <summary>
		/// Read-only here; Unity also lets right and up be set.
		/// </summary>
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.magnitude > 1e-6f)
				rotation = Quaternion.LookRotation(dir);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z, Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z, relativeTo);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self)
				m_localRotation = m_localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}
	}
}
