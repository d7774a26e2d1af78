// Stand-in for the GSF asynchronous socket client that the chat and relay clients are built on: a
// real TCP connection to the host and port it is given. A worker thread connects and reads; what
// it reads (connected, each message, disconnected) is queued and handed to the delegates on the
// engine's main thread, each frame, by a GsfClientPump object that lives across scenes. A message
// goes to the function registered for its msgid; the idle delegate is called when nothing was sent
// or received for the idle time given to Connect. Closing from this side calls no delegate.
//
// Framing, the same both ways (the server stand-in follows it): an 8-byte header, then the payload.
//   bytes 0-3   payload length, int32 big-endian (0 to 16 MiB; more closes the connection)
//   bytes 4-7   msgid, int32 big-endian: the number of the message's MsgId
//   payload     the message encoded by the protocol's serializer (protobuf), no cipher, no HMAC

using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using marble.crypto;
using marble.gsf.error;
using marble.gsf.protocol;
using ProtoBuf.Meta;
using UnityEngine;

namespace marble.gsf
{
	public abstract class GsfClient
	{
		internal abstract void Pump();
	}

	public abstract class GsfClientAsync<TClient> : GsfClient where TClient : GsfClientAsync<TClient>
	{
		public enum LogLevel { Debug, Info, Warning, Error }

		public delegate void ConnectedDelegate(TClient connector, GSFErrorCode errorCode);
		public delegate void DisconnectedDelegate(TClient connector, GSFErrorCode errorCode);
		public delegate void IdleDelegate(TClient connector);
		public delegate void LogDelegate(TClient connector, string logMessage, LogLevel logLevel);

		public const int HEADER_SIZE = 8;
		public const int MAX_PAYLOAD_SIZE = 16 * 1024 * 1024;

		/// <summary>
		/// One connection: its socket, and what its worker left for the main thread.
		/// </summary>
		private class Connection
		{
			public readonly TcpClient m_Tcp = new TcpClient();
			public readonly ConcurrentQueue<Action> m_Events = new ConcurrentQueue<Action>();
			public NetworkStream m_Stream;
			public bool m_Open;
			public volatile bool m_Closed;
		}

		private readonly TypeModel m_Model;
		private readonly GsfDispatcher m_Dispatcher = new GsfDispatcher();
		private readonly Stopwatch m_IdleWatch = new Stopwatch();
		private ConnectedDelegate m_ConnectedDel;
		private DisconnectedDelegate m_DisconnectedDel;
		private IdleDelegate m_IdleDel;
		private LogDelegate m_LogDel;
		private Connection m_Connection;
		private int m_IdleSeconds;

		protected GsfClientAsync(TypeModel model)
		{
			m_Model = model;
		}

		private TClient Self { get { return (TClient)this; } }

		public void SetConnectedDelegate(ConnectedDelegate del) { m_ConnectedDel = del; }
		public void SetDisconnectedDelegate(DisconnectedDelegate del) { m_DisconnectedDel = del; }
		public void SetIdleDelegate(IdleDelegate del) { m_IdleDel = del; }
		public void SetLogDelegate(LogDelegate del) { m_LogDel = del; }

		/// <summary>
		/// The message names the msgid that func receives; no cipher or HMAC is applied.
		/// </summary>
		public void AddDispatchDelegate(GsfDispatcher.DispatcherFunc func, CipherType cipherType, HMACType hmacType, ProtoBuf.IExtensible message)
		{
			m_Dispatcher.Add(MsgIdOf(message), func);
		}

		/// <summary>
		/// Drops any earlier connection and connects again; the connected delegate tells how it went.
		/// </summary>
		public void Connect(string host, int port, int idleSeconds)
		{
			Close();
			Connection conn = new Connection();
			m_Connection = conn;
			m_IdleSeconds = idleSeconds;
			GsfClientPump.Add(this);
			Log(LogLevel.Info, string.Format("connecting to {0}:{1}", host, port));
			Task.Run(() => Run(conn, host, port));
		}

		public void Close()
		{
			Connection conn = m_Connection;
			m_Connection = null;
			if (conn == null)
				return;
			conn.m_Closed = true;
			conn.m_Tcp.Close();
		}

		public static void Deserialize_Proto<T>(ref T message, byte[] payload, TypeModel model)
		{
			using (MemoryStream ms = new MemoryStream(payload ?? new byte[0]))
			{
				message = (T)model.Deserialize(ms, message, typeof(T));
			}
		}

		protected void Send(ProtoBuf.IExtensible message)
		{
			int msgid = MsgIdOf(message);
			Connection conn = m_Connection;
			if (conn == null || !conn.m_Open)
			{
				Log(LogLevel.Warning, string.Format("not connected: message {0} not sent", msgid));
				return;
			}
			MemoryStream ms = new MemoryStream();
			ms.SetLength(HEADER_SIZE);
			ms.Position = HEADER_SIZE;
			m_Model.Serialize(ms, message);
			byte[] frame = ms.ToArray();
			BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 0, 4), frame.Length - HEADER_SIZE);
			BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 4, 4), msgid);
			try
			{
				conn.m_Stream.Write(frame, 0, frame.Length);
				m_IdleWatch.Restart();
			}
			catch (Exception e)
			{
				// the worker sees the broken connection and reports it
				Log(LogLevel.Error, string.Format("message {0} not sent: {1}", msgid, e.Message));
			}
		}

		private static int MsgIdOf(ProtoBuf.IExtensible message)
		{
			return Convert.ToInt32(message.GetType().GetProperty("msgid").GetValue(message, null));
		}

		private void Log(LogLevel level, string text)
		{
			if (m_LogDel != null)
				m_LogDel(Self, text, level);
		}

		/// <summary>
		/// The worker: connects, then reads frames until the connection ends.
		/// </summary>
		private void Run(Connection conn, string host, int port)
		{
			try
			{
				conn.m_Tcp.NoDelay = true;
				conn.m_Tcp.Connect(host, port);
				conn.m_Stream = conn.m_Tcp.GetStream();
			}
			catch (Exception e)
			{
				conn.m_Tcp.Close();
				conn.m_Events.Enqueue(() => {
					Log(LogLevel.Warning, string.Format("connect to {0}:{1} failed: {2}", host, port, e.Message));
					m_Connection = null;
					if (m_ConnectedDel != null)
						m_ConnectedDel(Self, GSFErrorCode.CONNECT_FAILED);
				});
				return;
			}
			conn.m_Events.Enqueue(() => {
				conn.m_Open = true;
				m_IdleWatch.Restart();
				Log(LogLevel.Info, string.Format("connected to {0}:{1}", host, port));
				if (m_ConnectedDel != null)
					m_ConnectedDel(Self, GSFErrorCode.NONE);
			});

			GSFErrorCode end = GSFErrorCode.DISCONNECTED;
			try
			{
				byte[] header = new byte[HEADER_SIZE];
				while (ReadFull(conn.m_Stream, header))
				{
					int length = BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(header, 0, 4));
					int msgid = BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(header, 4, 4));
					if (length < 0 || length > MAX_PAYLOAD_SIZE)
					{
						end = GSFErrorCode.PROTOCOL_ERROR;
						break;
					}
					GSFMessage message = new GSFMessage() { msgid = msgid, payload = new byte[length] };
					if (!ReadFull(conn.m_Stream, message.payload))
						break;
					conn.m_Events.Enqueue(() => Receive(message));
				}
			}
			catch (Exception)
			{
				// a read on a connection that was closed or broke
			}
			conn.m_Events.Enqueue(() => {
				Log(LogLevel.Info, "disconnected: " + end);
				Close();
				if (m_DisconnectedDel != null)
					m_DisconnectedDel(Self, end);
			});
		}

		private static bool ReadFull(NetworkStream stream, byte[] buffer)
		{
			int read = 0;
			while (read < buffer.Length)
			{
				int n = stream.Read(buffer, read, buffer.Length - read);
				if (n <= 0)
					return false;
				read += n;
			}
			return true;
		}

		private void Receive(GSFMessage message)
		{
			m_IdleWatch.Restart();
			if (!m_Dispatcher.Dispatch(message))
				Log(LogLevel.Warning, string.Format("no dispatch function for message {0}", message.msgid));
		}

		/// <summary>
		/// Main thread, each frame: hands on what the worker queued, then checks the idle time.
		/// Stops as soon as a delegate closes or replaces the connection.
		/// </summary>
		internal override void Pump()
		{
			Connection conn = m_Connection;
			Action ev;
			while (conn != null && conn == m_Connection && conn.m_Events.TryDequeue(out ev))
				ev();
			if (conn != null && conn == m_Connection && conn.m_Open && m_IdleSeconds > 0
				&& m_IdleWatch.Elapsed.TotalSeconds >= m_IdleSeconds)
			{
				m_IdleWatch.Restart();
				if (m_IdleDel != null)
					m_IdleDel(Self);
			}
		}
	}

	/// <summary>
	/// Pumps the clients' queues once a frame; made with the first connection and kept across scenes.
	/// </summary>
	public class GsfClientPump : MonoBehaviour
	{
		private static GsfClientPump s_Pump;
		private static readonly List<GsfClient> s_Clients = new List<GsfClient>();

		internal static void Add(GsfClient client)
		{
			if (!s_Clients.Contains(client))
				s_Clients.Add(client);
			if (s_Pump == null)
			{
				GameObject go = new GameObject("GsfClientPump");
				DontDestroyOnLoad(go);
				s_Pump = go.AddComponent<GsfClientPump>();
			}
		}

		private void Update()
		{
			foreach (GsfClient client in s_Clients.ToArray())
				client.Pump();
		}
	}
}
