// Stand-in for the game's web front: a small HTTP/1.1 server on a TcpListener (so any Host header
// the client sends is taken, and nothing listens beyond 127.0.0.1). One request per connection:
// POST *.aspx goes to the web game server, everything else to the file server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public class HttpServer
    {
        private TcpListener m_Listener;
        private GameWeb m_GameWeb;
        private FileServer m_FileServer;

        public HttpServer(IPEndPoint endPoint, GameWeb gameWeb, FileServer fileServer)
        {
            m_Listener = new TcpListener(endPoint);
            m_GameWeb = gameWeb;
            m_FileServer = fileServer;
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

        private async Task Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    // The head runs up to the first empty line; what was read past it starts the body.
                    byte[] buf = new byte[8192];
                    int len = 0;
                    int headEnd = -1;
                    while (headEnd < 0)
                    {
                        if (len == buf.Length)
                            Array.Resize(ref buf, buf.Length * 2);
                        int n = await stream.ReadAsync(buf, len, buf.Length - len);
                        if (n <= 0)
                            return;
                        len += n;
                        headEnd = IndexOf(buf, len, Encoding.ASCII.GetBytes("\r\n\r\n"));
                    }

                    string[] lines = Encoding.ASCII.GetString(buf, 0, headEnd).Split("\r\n");
                    string[] requestLine = lines[0].Split(' ');
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 1; i < lines.Length; ++i)
                    {
                        int colon = lines[i].IndexOf(':');
                        if (colon > 0)
                            headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
                    }

                    string lengthText;
                    int contentLength = headers.TryGetValue("Content-Length", out lengthText) ? int.Parse(lengthText) : 0;
                    byte[] body = new byte[contentLength];
                    int have = Math.Min(len - headEnd - 4, contentLength);
                    Array.Copy(buf, headEnd + 4, body, 0, have);
                    while (have < contentLength)
                    {
                        int n = await stream.ReadAsync(body, have, contentLength - have);
                        if (n <= 0)
                            return;
                        have += n;
                    }

                    string contentType;
                    headers.TryGetValue("Content-Type", out contentType);
                    Respond(stream, Route(requestLine[0], requestLine.Length > 1 ? requestLine[1] : "/", contentType, body));
                }
                catch (Exception e)
                {
                    Console.WriteLine("[http] " + e.Message);
                }
            }
        }

        private HttpReply Route(string method, string target, string contentType, byte[] body)
        {
            // An absolute target (as sent through a proxy) keeps only its path.
            if (target.StartsWith("http://") || target.StartsWith("https://"))
            {
                int slash = target.IndexOf('/', target.IndexOf("//") + 2);
                target = slash < 0 ? "/" : target.Substring(slash);
            }
            int query = target.IndexOf('?');
            string path = Uri.UnescapeDataString(query < 0 ? target : target.Substring(0, query));

            if (path.EndsWith(".aspx"))
            {
                if (method != "POST")
                    return HttpReply.Text(405, "POST only");

                Dictionary<string, string> form = ReadForm(contentType, body);
                string header, data;
                form.TryGetValue(PacketLib.FieldString.Header, out header);
                form.TryGetValue(PacketLib.FieldString.Data, out data);
                string reply = m_GameWeb.Answer(path, header, data ?? string.Empty);
                return reply == null ? HttpReply.Text(400, "the request could not be opened") : HttpReply.Text(200, reply);
            }

            return m_FileServer.Get(path);
        }

        // Form fields of an application/x-www-form-urlencoded or a multipart/form-data body.
        private static Dictionary<string, string> ReadForm(string contentType, byte[] body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            string text = Encoding.UTF8.GetString(body);
            int boundaryAt = contentType == null ? -1 : contentType.IndexOf("boundary=");
            if (boundaryAt >= 0)
            {
                string boundary = "--" + contentType.Substring(boundaryAt + 9).Trim('"');
                foreach (string part in text.Split(boundary))
                {
                    int nameAt = part.IndexOf("name=");
                    int valueAt = part.IndexOf("\r\n\r\n");
                    if (nameAt < 0 || valueAt < 0)
                        continue;
                    string name = part.Substring(nameAt + 5).Split(';', '\r')[0].Trim('"');
                    string value = part.Substring(valueAt + 4);
                    form[name] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
                }
                return form;
            }

            foreach (string pair in text.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    form[Unescape(pair.Substring(0, eq))] = Unescape(pair.Substring(eq + 1));
            }
            return form;
        }

        private static string Unescape(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }

        private static int IndexOf(byte[] buf, int len, byte[] what)
        {
            for (int i = 0; i + what.Length <= len; ++i)
            {
                int j = 0;
                while (j < what.Length && buf[i + j] == what[j])
                    ++j;
                if (j == what.Length)
                    return i;
            }
            return -1;
        }

        private static void Respond(Stream stream, HttpReply reply)
        {
            string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                reply.m_nStatus, reply.m_nStatus == 200 ? "OK" : "Error", reply.m_sContentType, reply.m_Body.Length);
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(reply.m_Body, 0, reply.m_Body.Length);
        }
    }

    public class HttpReply
    {
        public int m_nStatus;
        public string m_sContentType;
        public byte[] m_Body;

        public static HttpReply Text(int status, string text)
        {
            return new HttpReply { m_nStatus = status, m_sContentType = "text/plain; charset=utf-8", m_Body = Encoding.UTF8.GetBytes(text) };
        }

        public static HttpReply Bytes(byte[] body)
        {
            return new HttpReply { m_nStatus = 200, m_sContentType = "application/octet-stream", m_Body = body };
        }
    }
}
