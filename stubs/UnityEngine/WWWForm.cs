// Stand-in for the Unity engine: form fields sent by WWW as an url-encoded POST body.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		private readonly StringBuilder m_body = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (m_body.Length > 0)
				m_body.Append('&');
			m_body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}

		internal byte[] data { get { return Encoding.UTF8.GetBytes(m_body.ToString()); } }

		internal Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}
}
