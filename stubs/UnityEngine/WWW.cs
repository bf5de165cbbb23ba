// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through one HttpClient on a background task. Every URL whose host is not
// loopback goes to http://<EngineHost.HostMap>/<same path and query> with header X-Original-Host; with no HostMap it fails at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		static readonly List<Task> s_Pending = new List<Task>();

		volatile bool m_IsDone;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		#region Construction
		public WWW(string url) : this(url, (byte[])null, null)
		{
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			HttpRequestMessage request;
			try
			{
				request = MakeRequest(url, postData, headers);
			}
			catch (Exception e)
			{
				Finish(null, e.Message);
				return;
			}
			if (request == null)
				return;
			Task task = Task.Run(() => Send(request));
			lock (s_Pending)
				s_Pending.Add(task);
		}

		HttpRequestMessage MakeRequest(string url, byte[] postData, Hashtable headers)
		{
			Uri uri = new Uri(url);
			string originalHost = null;
			if (!uri.IsLoopback)
			{
				string map = EngineHost.HostMap;
				if (string.IsNullOrEmpty(map))
				{
					Finish(null, "Could not resolve host: " + uri.Host + " (no host mapping)");
					return null;
				}
				originalHost = uri.Host;
				uri = new Uri("http://" + map + uri.PathAndQuery);
			}
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (postData != null)
				request.Content = new ByteArrayContent(postData);
			if (originalHost != null)
				request.Headers.TryAddWithoutValidation("X-Original-Host", originalHost);
			if (headers != null)
			{
				foreach (DictionaryEntry h in headers)
				{
					string key = h.Key.ToString(), value = h.Value == null ? "" : h.Value.ToString();
					if (request.Content != null && key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						request.Content.Headers.Remove(key);
						request.Content.Headers.TryAddWithoutValidation(key, value);
					}
					else
						request.Headers.TryAddWithoutValidation(key, value);
				}
			}
			return request;
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					int code = (int)response.StatusCode;
					Finish(body, code >= 200 && code < 300 ? null : code + " " + response.ReasonPhrase);
				}
			}
			catch (Exception e)
			{
				Finish(null, e is TaskCanceledException ? "Request timed out" : e.Message);
			}
		}

		void Finish(byte[] body, string error)
		{
			m_Bytes = body ?? new byte[0];
			m_Error = error;
			m_IsDone = true;
		}

		// The frame loop waits for requests in flight at the start of each frame, so a request is done by the next frame.
		internal static void WaitPending()
		{
			Task[] tasks;
			lock (s_Pending)
			{
				tasks = s_Pending.ToArray();
				s_Pending.Clear();
			}
			if (tasks.Length > 0)
				Task.WaitAll(tasks, TimeSpan.FromSeconds(30));
		}
		#endregion

		#region Results
		public bool isDone
		{
			get { return m_IsDone; }
		}

		public string error
		{
			get { return m_IsDone ? m_Error : null; }
		}

		public byte[] bytes
		{
			get { return m_IsDone ? m_Bytes : new byte[0]; }
		}

		public string text
		{
			get { return m_IsDone ? Encoding.UTF8.GetString(m_Bytes) : ""; }
		}

		public Texture2D texture
		{
			// Gives a blank 2x2 texture whatever the response held, where Unity decodes the
			// downloaded image bytes.
			get { return new Texture2D(2, 2); }
		}
		#endregion
	}

	public sealed class WWWForm
	{
		readonly StringBuilder m_Data = new StringBuilder();
		readonly Hashtable m_Headers = new Hashtable();

		public WWWForm()
		{
			m_Headers["Content-Type"] = "application/x-www-form-urlencoded";
		}

		public void AddField(string fieldName, string value)
		{
			if (m_Data.Length > 0)
				m_Data.Append('&');
			m_Data.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value ?? ""));
		}

		public Hashtable headers
		{
			get { return m_Headers; }
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(m_Data.ToString()); }
		}
	}
}
