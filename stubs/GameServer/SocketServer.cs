// Stand-in for the GSF socket servers' connection side, shared by the chat and the room-relay
// server: a TcpListener on 127.0.0.1 that reads and writes the framing of the SDK stand-in's
// GsfClientAsync (stubs/Sdk/Gsf/GsfClientAsync.cs): an 8-byte header (payload length and msgid,
// each an int32 big-endian), then the message encoded by the protocol's serializer. A room holds
// the signed-in peers and their channels and answers each message; it is used under its own lock.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LitJson;
using ProtoBuf.Meta;

namespace GameServer
{
    public class SocketServer
    {
        public const int HEADER_SIZE = 8;
        public const int MAX_PAYLOAD_SIZE = 16 * 1024 * 1024;

        private string m_sName;
        private TcpListener m_Listener;
        private Room m_Room;

        public SocketServer(string name, IPEndPoint endPoint, Room room)
        {
            m_sName = name;
            m_Listener = new TcpListener(endPoint);
            m_Room = room;
        }

        public void Stop()
        {
            m_Listener.Stop();
        }

        public void Start()
        {
            m_Listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client = await m_Listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => Serve(client));
                }
            });
        }

        private void Serve(TcpClient client)
        {
            Peer peer = new Peer();
            peer.m_Stream = client.GetStream();
            Console.WriteLine(string.Format("[{0}] connected {1}", m_sName, client.Client.RemoteEndPoint));
            try
            {
                byte[] header = new byte[HEADER_SIZE];
                while (ReadFull(peer.m_Stream, header))
                {
                    int length = BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(header, 0, 4));
                    int msgid = BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(header, 4, 4));
                    if (length < 0 || length > MAX_PAYLOAD_SIZE)
                        break;
                    byte[] payload = new byte[length];
                    if (!ReadFull(peer.m_Stream, payload))
                        break;
                    lock (m_Room)
                    {
                        m_Room.Receive(peer, msgid, payload);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("[{0}] {1}", m_sName, e.Message));
            }

            lock (m_Room)
            {
                m_Room.Remove(peer);
            }
            client.Close();
            Console.WriteLine(string.Format("[{0}] disconnected {1}", m_sName, peer.m_sName));
        }

        private static bool ReadFull(Stream stream, byte[] buffer)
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
    }

    public class Peer
    {
        public Stream m_Stream;
        public string m_sName;
        public bool m_bSignedIn;
        public int m_nChannelNo = -1;
    }

    public abstract class Room
    {
        // The key and IV the client's ChattingManager seals its sign-in payload with, as they stand
        // in its code.
        private static readonly byte[] SignInKey = Convert.FromBase64String("KEYPLACEHOLDERKEYPLACE==");
        private static readonly byte[] SignInIV = Convert.FromBase64String("IVPLACEHOLDERIVPLACEHO==");

        protected string m_sName;
        protected TypeModel m_Model;
        protected List<Peer> m_Peers = new List<Peer>();

        public abstract void Receive(Peer peer, int msgid, byte[] payload);

        public void Remove(Peer peer)
        {
            m_Peers.Remove(peer);
        }

        protected T Read<T>(byte[] payload) where T : new()
        {
            using (MemoryStream ms = new MemoryStream(payload))
            {
                return (T)m_Model.Deserialize(ms, new T(), typeof(T));
            }
        }

        protected void Send(Peer peer, ProtoBuf.IExtensible message)
        {
            MemoryStream ms = new MemoryStream();
            ms.SetLength(SocketServer.HEADER_SIZE);
            ms.Position = SocketServer.HEADER_SIZE;
            m_Model.Serialize(ms, message);
            byte[] frame = ms.ToArray();
            BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 0, 4), frame.Length - SocketServer.HEADER_SIZE);
            BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 4, 4), Convert.ToInt32(message.GetType().GetProperty("msgid").GetValue(message, null)));
            try
            {
                peer.m_Stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("[{0}] not sent to {1}: {2}", m_sName, peer.m_sName, e.Message));
            }
        }

        // Signs the peer in under the team name its sign-in payload carries ("T": "<user id>:<team
        // name>"); a session id that does not open with the client's key is the name itself.
        protected void SignIn(Peer peer, string sessionId)
        {
            string name = sessionId ?? string.Empty;
            try
            {
                string text = PacketLib.Crypt.Decrypt(sessionId, SignInKey, SignInIV);
                if (text.Length > 0)
                {
                    string t = JsonMapper.ToObject(text)["T"].ToString();
                    name = t.Substring(t.IndexOf(':') + 1);
                }
            }
            catch (Exception)
            {
            }

            peer.m_sName = name;
            peer.m_bSignedIn = true;
            if (!m_Peers.Contains(peer))
                m_Peers.Add(peer);
            Console.WriteLine(string.Format("[{0}] signed in {1}", m_sName, name));
        }

        // Signed-in peers in the channel; all signed-in peers for -1.
        protected List<Peer> InChannel(int channelNo)
        {
            return m_Peers.FindAll(p => p.m_bSignedIn && (channelNo == -1 || p.m_nChannelNo == channelNo));
        }
    }
}
