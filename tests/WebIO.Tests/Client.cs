// The engine stand-in's state is global to the process: tests run one at a time, each makes the objects it
// needs, and the folders, the game manager and the helpers below are set up once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using PacketLib;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebIO.Tests
{
	public abstract class Client
	{
		public static readonly string Root;
		protected static readonly byte[] Zero = new byte[16];

		static Client()
		{
			Root = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(Root, "Client.sln")))
				Root = Path.GetDirectoryName(Root.TrimEnd(Path.DirectorySeparatorChar));
			string data = Path.Combine(Path.GetTempPath(), "WebIO.Tests." + Environment.ProcessId);
			Host.resourcesPath = Path.Combine(Root, "WebIO", "Resources");
			Host.dataPath = Path.Combine(data, "Data");
			Host.persistentDataPath = Path.Combine(data, "Persistent");
			Host.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
			Host.temporaryCachePath = Path.Combine(data, "Cache");
			Host.webRedirect = null;   // a request for any host but this machine fails at once
			GameManager.Instance.ToString();
		}

		public static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		// Frames until done, about ten seconds of wall clock at most; dt is each frame's game time.
		protected static bool RunUntil(Func<bool> done, float dt = 0.02f, int frames = 1000)
		{
			for (int i = 0; i < frames && !done(); i++)
			{
				Host.RunFrame(dt);
				Thread.Sleep(dt < 0.5f ? 10 : 0);
			}
			return done();
		}

		protected static string Sealed(WebResultBase result)
		{
			return PacketMethods.Serialize(Zero, Zero, result);
		}

		protected static NetworkErrorPopup s_Popup;

		// A fresh NetManager pointed at url as StartupScene points it; with a popup, the part of the screen
		// cover prefab (not shipped) that InitErrorPopup looks for.
		protected static NetManager NewNetManager(string url, bool withPopup = false)
		{
			foreach (string name in new[] { "NetManager", "ScreenCoverCamera" })
				if (GameObject.Find(name) != null)
					UnityEngine.Object.DestroyImmediate(GameObject.Find(name));
			if (withPopup)
			{
				Transform parent = null;
				foreach (string name in new[] { "ScreenCoverCamera", "ScreenCamera", "ScreenAnchor", "NetworkErrorPopup" })
				{
					var go = new GameObject(name);
					go.transform.parent = parent;
					parent = go.transform;
				}
				s_Popup = parent.gameObject.AddComponent<NetworkErrorPopup>();
				s_Popup.okButton = parent.gameObject.AddComponent<UIButton>();
				s_Popup.mainLabel = parent.gameObject.AddComponent<UILabel>();
				parent.gameObject.SetActive(false);
			}
			NetManager net = NetManager.Instance;
			net.InitErrorPopup();
			net.SetGameSvrUrl(url);
			return net;
		}

		// The popup's kind, which decides what its OK does (NetManager.ProcessErrorPopup); 0 while it is closed.
		protected static int OpenType()
		{
			if (!s_Popup.IsOpenErrorPopup())
				return 0;
			return (int)typeof(NetworkErrorPopup).GetField("openType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(s_Popup);
		}
	}

	// A tiny web server: answers each request with the next reply in turn (null: never answers) and keeps
	// each request's header, opened with the zero key.
	public sealed class Responder : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();
		readonly Queue<string> m_Replies;
		public readonly List<WebRequestHeader> m_Headers = new List<WebRequestHeader>();
		public readonly string Url = "http://127.0.0.1:" + Client.FreePort();

		public Responder(params string[] replies)
		{
			m_Replies = new Queue<string>(replies);
			m_Listener.Prefixes.Add(Url + "/");
			m_Listener.Start();
			Task.Run(async () =>
			{
				while (m_Listener.IsListening)
				{
					HttpListenerContext ctx = await m_Listener.GetContextAsync();
					string form = new StreamReader(ctx.Request.InputStream).ReadToEnd();
					string reply;
					lock (m_Headers)
					{
						m_Headers.Add(PacketMethods.DeSerialize<WebRequestHeader>(new byte[16], new byte[16], HttpUtility.ParseQueryString(form)[FieldString.Header]));
						reply = m_Replies.Count > 0 ? m_Replies.Dequeue() : null;
					}
					if (reply != null)
					{
						byte[] body = Encoding.UTF8.GetBytes(reply);
						ctx.Response.OutputStream.Write(body, 0, body.Length);
						ctx.Response.Close();
					}
				}
			});
		}

		public int Count { get { lock (m_Headers) return m_Headers.Count; } }

		public void Dispose()
		{
			m_Listener.Abort();
		}
	}
}
