// Stand-in for the Unity engine: a real HTTP request (GET, or POST of a form or bytes, with headers);
// a coroutine that yields it resumes once the reply is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Sends a GET, or a POST of bytes with the given headers, through one shared HttpClient when
	/// built. In this stub, reading error, bytes or text blocks for up to
	/// FrameLoop.HttpTimeoutMilliseconds. Unity's properties instead return at once while a
	/// download is unfinished.
	/// </summary>
	public class WWW
	{
		private static readonly HttpClient s_client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = true });

		private readonly Task m_task;
		private byte[] m_bytes = new byte[0];
		private string m_error;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			string contentType = null;
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
						contentType = h.Value;
					else
						request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
			}
			m_task = Send(request);
		}

		private async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_client.SendAsync(request).ConfigureAwait(false))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		internal void Wait(int milliseconds)
		{
			if (!m_task.Wait(milliseconds))
				m_error = m_error ?? "Request timeout";
		}

		public string error
		{
			get
			{
				Wait(FrameLoop.HttpTimeoutMilliseconds);
				return m_error;
			}
		}

		public byte[] bytes
		{
			get
			{
				Wait(FrameLoop.HttpTimeoutMilliseconds);
				return m_bytes;
			}
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}
	}
}
