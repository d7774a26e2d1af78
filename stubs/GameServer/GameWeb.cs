// Stand-in for the game's web server (the /aspx_<Area>/<Name>.aspx pages). Each POST carries the
// form fields headerinfo and data, sealed by PacketLib (AES-CBC, Base64, LitJson) with the
// client's key and IV: 16 zero bytes until login, then the pair the login reply hands out. The
// reply is the page's WebRes<Name> packet sealed with the same pair: result 0, empty lists, and
// the fields the client's start path reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using ChaGuPacketLib;
using LitJson;
using PacketLib;

namespace GameServer
{
    public class GameWeb
    {
        // One client session from its login on: the keys it was given and its last reply, which
        // a retry of the same serial (a higher sub index after a timeout) gets again.
        private class Session
        {
            public string m_sRandK;
            public byte[] m_CryptKey;
            public byte[] m_CryptIV;
            public string m_sPubId;
            public string m_sTeamName;
            public long m_nPcId;
            public byte m_nLastSerial;
            public string m_sLastReply;
        }

        // The envelope of a page that has no WebRes packet of its own.
        private class WebResPlain : WebResultBase
        {
        }

        private static readonly byte[] ZeroKey = new byte[Crypt.CRYPT_KEY_LEN];

        private List<Session> m_Sessions = new List<Session>();
        private long m_nLastPcId = 0;

        public string Answer(string subUrl, string headerText, string dataText)
        {
            lock (m_Sessions)
            {
                // Before login the request is sealed with zero bytes; after it, with one session's
                // pair, and its header then names that session's key string.
                Session session = null;
                byte[] key = ZeroKey, iv = ZeroKey;
                WebRequestHeader header = PacketMethods.DeSerialize<WebRequestHeader>(ZeroKey, ZeroKey, headerText);
                for (int i = m_Sessions.Count - 1; header == null && i >= 0; --i)
                {
                    Session s = m_Sessions[i];
                    header = PacketMethods.DeSerialize<WebRequestHeader>(s.m_CryptKey, s.m_CryptIV, headerText);
                    if (header != null && header.m_LogExId != s.m_sRandK)
                        header = null;
                    if (header != null)
                    {
                        session = s;
                        key = s.m_CryptKey;
                        iv = s.m_CryptIV;
                    }
                }

                if (header == null)
                {
                    Console.WriteLine("[web] " + subUrl + " -> not opened (no known key)");
                    return null;
                }

                if (session != null && header.m_nJuniorIx > 0 && header.m_nSeniorId == session.m_nLastSerial && session.m_sLastReply != null)
                {
                    Console.WriteLine(string.Format("[web] {0} -> retry {1}.{2}, last reply again", subUrl, header.m_nSeniorId, header.m_nJuniorIx));
                    return session.m_sLastReply;
                }

                JsonData content = null;
                string contentText = string.IsNullOrEmpty(dataText) ? string.Empty : Crypt.Decrypt(dataText, key, iv);
                try
                {
                    if (contentText.Length > 0)
                        content = JsonMapper.ToObject(contentText);
                }
                catch (Exception)
                {
                }

                string name = Path.GetFileNameWithoutExtension(subUrl);
                WebResultBase result = MakeResult(name);
                Session newSession = null;

                switch (name)
                {
                    case "ClientVersion":
                        {
                            // android_version packs the forced and the current version as
                            // force * 10^10 + current; the client goes on when it is at least the current one.
                            WebResClientVersion res = (WebResClientVersion)result;
                            res.android_version = Program.m_nClientVersion * 10000000000L + Program.m_nClientVersion;
                            res.ios_version = res.android_version;
                            res.bLoginSSL = false;
                            break;
                        }
                    case "Login":
                        {
                            // A new session with its own key, IV and key string; its team already exists
                            // (key 0), named after the sign-in id.
                            newSession = new Session();
                            newSession.m_sRandK = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
                            newSession.m_CryptKey = RandomNumberGenerator.GetBytes(Crypt.CRYPT_KEY_LEN);
                            newSession.m_CryptIV = RandomNumberGenerator.GetBytes(Crypt.CRYPT_IV_LEN);
                            newSession.m_sPubId = Field(content, "m_sPubID");
                            newSession.m_sTeamName = newSession.m_sPubId;
                            newSession.m_nPcId = ++m_nLastPcId;

                            WebResLogin res = (WebResLogin)result;
                            res.m_sUTeamIax = newSession.m_sRandK;
                            res.m_sTeamIax = newSession.m_CryptKey;
                            res.m_sFlowIax = newSession.m_CryptIV;
                            res.m_sToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
                            res.m_sPCName = newSession.m_sTeamName;
                            res.m_WithDraw = 0;
                            res.m_tLastLoginDate = DateTime.Now;
                            res.m_nResKey = 0;
                            break;
                        }
                    case "Cert":
                        // This stand-in cannot verify a device certificate, so it accepts none:
                        // key 0 is neither 1202 (accepted) nor 1201, and the client's check stays in force.
                        result.m_nResKey = 0;
                        break;
                    case "VerifyPurchase":
                        {
                            // No store receipt can be verified here: each purchase is refused (result 1)
                            // and nothing is granted.
                            WebResVerifyPurchase res = (WebResVerifyPurchase)result;
                            JsonData list = content != null && content.IsObject && ((IDictionary)content).Contains("m_cPurchaseList") ? content["m_cPurchaseList"] : null;
                            for (int i = 0; list != null && list.IsArray && i < list.Count; ++i)
                                res.m_cOnePurchaseResultList.Add(new ChaGuPacketLib.PktStruct.ONE_PURCHASE_RESULT { result = 1 });
                            break;
                        }
                    case "PCID":
                        ((WebResPCID)result).m_nPC_ID = session != null ? session.m_nPcId : 0;
                        break;
                    case "CreateTeamName":
                        {
                            // The client takes m_sExtraCMOX as its new key string: the session keeps its own.
                            WebResCreateTeamName res = (WebResCreateTeamName)result;
                            if (session != null)
                            {
                                session.m_sTeamName = Field(content, "m_sPCName");
                                res.m_sExtraCMOX = session.m_sRandK;
                                res.m_sPCName = session.m_sTeamName;
                            }
                            break;
                        }
                    case "LoadTactics":
                        // No tactics saved (-1): else the client reads ten entries from the empty list.
                        ((WebResLoadTactics)result).existTactics = -1;
                        break;
                    case "MyTeam":
                        {
                            // An empty team under the session's name; with no deck list the client
                            // takes its single-deck path.
                            WebResMyTeam res = (WebResMyTeam)result;
                            ChaGuPacketLib.PktStruct.USER_DATA user = res.m_UserData;
                            user.m_sTeamName = session != null ? session.m_sTeamName : string.Empty;
                            res.m_UserData = user;
                            res.m_cDeckList = null;
                            res.m_cDeckPlayerList = null;
                            break;
                        }
                }

                result.m_nResult = WebResultBase.Success;
                result.m_IPAddress = "127.0.0.1";
                string reply = PacketMethods.Serialize(key, iv, result);

                Console.WriteLine(string.Format("[web] {0} {1}.{2} -> {3} result {4} key {5}{6}", subUrl, header.m_nSeniorId, header.m_nJuniorIx,
                    result.GetType().Name, result.m_nResult, result.m_nResKey, reply.Length == 0 ? " (could not be sealed)" : string.Empty));

                if (newSession != null)
                {
                    m_Sessions.RemoveAll(s => s.m_sPubId == newSession.m_sPubId);
                    m_Sessions.Add(newSession);
                }
                if (session != null)
                {
                    session.m_nLastSerial = header.m_nSeniorId;
                    session.m_sLastReply = reply;
                }
                return reply;
            }
        }

        private static string Field(JsonData content, string name)
        {
            if (content == null || !content.IsObject || !((IDictionary)content).Contains(name) || content[name] == null)
                return string.Empty;
            return content[name].ToString();
        }

        // The page's own packet: WebRes<Name>, WebRes_<Name>, or for "<X>Request" WebRes<X>;
        // else the plain envelope.
        private static WebResultBase MakeResult(string name)
        {
            Assembly packets = typeof(WebResLogin).Assembly;
            string[] names = { name, "_" + name, name.EndsWith("Request") ? name.Substring(0, name.Length - 7) : name };
            foreach (string n in names)
            {
                Type type = packets.GetType("ChaGuPacketLib.WebRes" + n);
                if (type != null && !type.IsAbstract && typeof(WebResultBase).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    WebResultBase result = (WebResultBase)Activator.CreateInstance(type);
                    Fill(result, 0);
                    return result;
                }
            }
            return new WebResPlain();
        }

        // Fills what a default packet leaves null: strings empty, lists, arrays and dictionaries
        // empty, nested records filled the same way. Server-time fields get the time now; other
        // dates stay at their minimum ("never").
        private static void Fill(object target, int depth)
        {
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                object value = field.GetValue(target);

                if (type == typeof(string))
                {
                    if (value == null)
                        field.SetValue(target, string.Empty);
                }
                else if (type == typeof(DateTime))
                {
                    if (field.Name.IndexOf("server", StringComparison.OrdinalIgnoreCase) >= 0 || field.Name.Contains("Cur"))
                        field.SetValue(target, DateTime.Now);
                }
                else if (type.IsArray)
                {
                    if (value == null)
                        field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsPrimitive || type.IsEnum || type == typeof(decimal) || depth >= 4)
                {
                }
                else if (type.IsValueType)
                {
                    if (value == null)
                        continue;
                    Fill(value, depth + 1);
                    field.SetValue(target, value);
                }
                else if (value == null && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    value = Activator.CreateInstance(type);
                    if (!(value is IEnumerable))
                        Fill(value, depth + 1);
                    field.SetValue(target, value);
                }
            }
        }
    }
}
