// Stand-in for the game's servers: the web game server, the file server the client downloads its
// server info, version list and bundles from, and the chat and room-relay socket servers. All of
// them listen on 127.0.0.1 only. Settings come from "--name value" arguments or environment
// variables:
//   --port          GAMESERVER_PORT           web and file server (default 8013, the requests' own URL)
//   --chat-port     GAMESERVER_CHAT_PORT      chat server (default port + 1)
//   --relay-port    GAMESERVER_RELAY_PORT     room-relay server (default port + 2)
//   --tables        GAMESERVER_TABLES         folder holding DataTable/ and AvatarData/ (default WebIO/Resources)
//   --bundles       GAMESERVER_BUNDLES        folder of further bundles to serve (default WebIO/Bundles)
//   --client-version GAMESERVER_CLIENT_VERSION the version ClientVersion answers (default 10)
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int m_nPort;
        public static int m_nChatPort;
        public static int m_nRelayPort;
        public static string m_sTablesPath;
        public static string m_sBundlesPath;
        public static long m_nClientVersion;

        public static int Main(string[] args)
        {
            string root = FindRoot();

            m_nPort = int.Parse(Setting(args, "port", "GAMESERVER_PORT", "8013"));
            m_nChatPort = int.Parse(Setting(args, "chat-port", "GAMESERVER_CHAT_PORT", (m_nPort + 1).ToString()));
            m_nRelayPort = int.Parse(Setting(args, "relay-port", "GAMESERVER_RELAY_PORT", (m_nPort + 2).ToString()));
            m_sTablesPath = Setting(args, "tables", "GAMESERVER_TABLES", Path.Combine(root, "WebIO", "Resources"));
            m_sBundlesPath = Setting(args, "bundles", "GAMESERVER_BUNDLES", Path.Combine(root, "WebIO", "Bundles"));
            m_nClientVersion = long.Parse(Setting(args, "client-version", "GAMESERVER_CLIENT_VERSION", "10"));

            HttpServer http = new HttpServer(new IPEndPoint(IPAddress.Loopback, m_nPort), new GameWeb(), new FileServer());
            SocketServer chat = new SocketServer("chat", new IPEndPoint(IPAddress.Loopback, m_nChatPort), new ChatRoom());
            SocketServer relay = new SocketServer("relay", new IPEndPoint(IPAddress.Loopback, m_nRelayPort), new RelayRoom());
            http.Start();
            chat.Start();
            relay.Start();

            Console.WriteLine(string.Format("[server] web and files http://127.0.0.1:{0}/, chat 127.0.0.1:{1}, relay 127.0.0.1:{2}", m_nPort, m_nChatPort, m_nRelayPort));
            Console.WriteLine(string.Format("[server] tables {0}, bundles {1}", m_sTablesPath, m_sBundlesPath));

            // Runs until the process is stopped (Ctrl+C or a signal).
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.WaitOne();
            return 0;
        }

        private static string Setting(string[] args, string name, string env, string defaultValue)
        {
            for (int i = 0; i + 1 < args.Length; ++i)
            {
                if (args[i] == "--" + name)
                    return args[i + 1];
            }

            string value = Environment.GetEnvironmentVariable(env);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        // The repository root is the first folder above the program or the working folder that
        // holds Client.sln; the working folder itself when there is none.
        private static string FindRoot()
        {
            foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "Client.sln")))
                        return dir.FullName;
                }
            }
            return Directory.GetCurrentDirectory();
        }
    }
}
