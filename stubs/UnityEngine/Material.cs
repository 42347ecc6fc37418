// Stand-in for the Unity engine: a material; nothing is drawn, it keeps the colours, numbers and vectors set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

		public Color color
		{
			get
			{
				object value;
				return m_properties.TryGetValue("_Color", out value) ? (Color)value : Color.white;
			}
			set { m_properties["_Color"] = value; }
		}

		public void SetColor(string propertyName, Color color)
		{
			m_properties[propertyName] = color;
		}

		public void SetFloat(string propertyName, float value)
		{
			m_properties[propertyName] = value;
		}

		public void SetVector(string propertyName, Vector4 vector)
		{
			m_properties[propertyName] = vector;
		}

		public void SetVector(int nameID, Vector4 vector)
		{
			m_properties["#" + nameID] = vector;
		}
	}
}
