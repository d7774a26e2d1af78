// Stand-in for the engine's WWW and WWWForm: a real HTTP request (System.Net.Http), a POST of the form as
// application/x-www-form-urlencoded when one is given, a file:// URL read from disk. A host that is not this
// machine goes to Host.webRedirect, or fails at once when that is unset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		Task m_Task;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			m_Task = Fetch(url, form);
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					// "file:///" + a path: the path with as many slashes before it as it needs
					string path = Uri.UnescapeDataString(url.Substring(7)).TrimStart('/');
					m_Bytes = await File.ReadAllBytesAsync(Path.IsPathRooted(path) ? path : "/" + path);
					return;
				}
				var uri = new Uri(url);
				if (!uri.IsLoopback)
				{
					if (Host.webRedirect == null)
						throw new HttpRequestException(uri.Host + " is not this machine and no redirect is set");
					uri = new Uri(new Uri(Host.webRedirect), uri.PathAndQuery);
				}
				using (HttpResponseMessage response = form == null ? await s_Client.GetAsync(uri)
					: await s_Client.PostAsync(uri, new FormUrlEncodedContent(form.m_Fields)))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
		}

		public bool isDone { get { return m_Task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }
		public string text { get { return isDone ? TextAsset.Text(m_Bytes) : ""; } }
		public AssetBundle assetBundle { get { return isDone ? AssetBundle.FromMemory(m_Bytes) : null; } }

		public Texture2D texture
		{
			get
			{
				var texture = new Texture2D(2, 2, TextureFormat.RGBA32, false, false);
				if (isDone)
					texture.LoadImage(m_Bytes);
				return texture;
			}
		}

		public void Dispose()
		{
		}
	}
}
