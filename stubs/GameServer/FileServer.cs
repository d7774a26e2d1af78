// Stand-in for the game's download server (CDN): the server-info file the client reads its server
// addresses and switches from, and at the patch address the version list and the bundles. Files
// are found by name whatever folder the URL names, and the query string is ignored.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    public class FileServer
    {
        public const string DataTableBundle = "1_datatable.unity3d";

        // The texture header UITextureManager opens from the download folder (its "Android_" prefix).
        public const string TextureHeaderBundle = "Android_texdata.txh.unity3d";

        // The key and IV the client's AssetBundleManager opens the version list's MD5s with, as they
        // stand in its code.
        private static readonly byte[] Md5Key = Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_KEY_VALUE__");
        private static readonly byte[] Md5IV = Encoding.UTF8.GetBytes("REPLACE_16B_IV__");

        public HttpReply Get(string path)
        {
            string fileName = Path.GetFileName(path);
            HttpReply reply = null;

            if (fileName.StartsWith("serverinfo_") && fileName.EndsWith(".txt"))
                reply = HttpReply.Text(200, ServerInfo());
            else if (fileName == "version.bytes")
                reply = HttpReply.Bytes(VersionList());
            else if (fileName.EndsWith(".unity3d") || fileName.EndsWith(".zip"))
                reply = HttpReply.Bytes(Bundle(fileName));
            else
                reply = HttpReply.Text(404, "not found");

            Console.WriteLine(string.Format("[file] {0} -> {1} ({2} bytes)", path, reply.m_nStatus, reply.m_Body.Length));
            return reply;
        }

        // The tags StartupScene reads, in their plainest form: the web and chat servers and the
        // patch address are this stand-in; no GM list, no maintenance notice. Tags left out keep the
        // client's own defaults.
        private string ServerInfo()
        {
            string web = "http://127.0.0.1:" + Program.m_nPort;
            StringBuilder sb = new StringBuilder();
            sb.Append("<checkgm>0</checkgm>\r\n");
            sb.Append("<checkserver>0</checkserver>\r\n");
            sb.Append("<patchaddresshigh>").Append(web).Append("/patch/</patchaddresshigh>\r\n");
            sb.Append("<patchaddresslow>").Append(web).Append("/patch/</patchaddresslow>\r\n");
            sb.Append("<chattingserveraddress>[127.0.0.1:").Append(Program.m_nChatPort).Append("]</chattingserveraddress>\r\n");
            sb.Append("<serveraddress>").Append(web).Append("</serveraddress>\r\n");
            return sb.ToString();
        }

        // version.bytes: a format number, the entry count, then per bundle its name, a version and
        // its MD5 (lower-case hex) sealed with the client's key. The bundles are the data tables,
        // the texture header and whatever the bundle folder holds.
        private byte[] VersionList()
        {
            List<string> names = new List<string> { DataTableBundle, TextureHeaderBundle };
            if (Directory.Exists(Program.m_sBundlesPath))
            {
                foreach (string file in Directory.GetFiles(Program.m_sBundlesPath))
                {
                    string name = Path.GetFileName(file);
                    if (!names.Contains(name))
                        names.Add(name);
                }
            }

            MemoryStream ms = new MemoryStream();
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write(1);
                bw.Write(names.Count);
                foreach (string name in names)
                {
                    bw.Write(name);
                    bw.Write(1);
                    bw.Write(PacketLib.Crypt.Encrypt(Convert.ToHexString(MD5.HashData(Bundle(name))).ToLowerInvariant(), Md5Key, Md5IV));
                }
            }
            return ms.ToArray();
        }

        // A file of the bundle folder by that name; else the data tables as a zip of their files,
        // an empty texture header (count 0), or an empty zip.
        private byte[] Bundle(string name)
        {
            string file = Path.Combine(Program.m_sBundlesPath, name);
            if (File.Exists(file))
                return File.ReadAllBytes(file);
            if (name == DataTableBundle)
                return Zip(Path.Combine(Program.m_sTablesPath, "DataTable"), Path.Combine(Program.m_sTablesPath, "AvatarData"));
            if (name == TextureHeaderBundle)
                return BitConverter.GetBytes(0);
            return Zip();
        }

        // The files of the given folders side by side at the archive's top, in name order and with
        // one fixed date, so the same files always give the same bytes (and MD5).
        private static byte[] Zip(params string[] folders)
        {
            SortedDictionary<string, string> files = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (string folder in folders)
            {
                if (!Directory.Exists(folder))
                    continue;
                foreach (string file in Directory.GetFiles(folder))
                    files[Path.GetFileName(file)] = file;
            }

            MemoryStream ms = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                foreach (KeyValuePair<string, string> pair in files)
                {
                    ZipArchiveEntry entry = zip.CreateEntry(pair.Key, CompressionLevel.Optimal);
                    entry.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
                    using (Stream s = entry.Open())
                    {
                        byte[] bytes = File.ReadAllBytes(pair.Value);
                        s.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            return ms.ToArray();
        }
    }
}
