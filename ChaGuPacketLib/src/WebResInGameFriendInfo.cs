/*
 * Returns a request-type byte and four string lists of friends. The constructor creates each list
 * empty, so a freshly built result holds empty lists rather than null ones until a field is
 * reassigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInGameFriendInfo : PacketLib.WebResultBase
    {
        public byte m_ReqType;
        public List<string>m_InGameFriends;
        public List<string>m_InGameFriendsReq;
        public List<string>m_InGameFriendsRecv;
        public List<string>m_InGameFriendsRecomm;

        public WebResInGameFriendInfo()
        {
            m_InGameFriends = new List<string>();
            m_InGameFriendsReq = new List<string>();
            m_InGameFriendsRecv = new List<string>();
            m_InGameFriendsRecomm = new List<string>();
        }
    }
}
