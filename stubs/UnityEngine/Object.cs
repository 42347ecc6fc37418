// Stand-in for the Unity engine: the base of every engine object; a destroyed object compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A destroyed object counts as null through IsNull, so ==, the bool conversion and
	/// Equals(null) treat it as missing, while hash codes use identity. Destroy only schedules
	/// removal, and FindObjectOfType tests an active GameObject itself before its components.
	/// </summary>
	public class Object
	{
		private string m_name = "";
		internal bool m_destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value; }

		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			return copy;
		}

		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return IsNull(this);
			Object o = other as Object;
			if (ReferenceEquals(o, null))
				return false;
			return this == o;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Destroys the object at the end of the current frame, or after t seconds.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (IsNull(obj))
				return;
			FrameLoop.ScheduleDestroy(obj, t);
		}

		/// <summary>Keeps the object (and its children) through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.m_keptOnLoad = true;
		}

		public static void DestroyObject(Object obj, float t = 0f)
		{
			Destroy(obj, t);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in FrameLoop.LiveObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (go is T)
					return go as T;
				foreach (Component c in go.m_components)
					if (c is T && !c.m_destroyed)
						return c as T;
			}
			return null;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}
	}
}
