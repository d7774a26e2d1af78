/*
 * Carries one string field, m_ReqFriend, beyond the WebResultBase content.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInGameFriendReq : PacketLib.WebResultBase
    {
        public string m_ReqFriend;
    }
}
