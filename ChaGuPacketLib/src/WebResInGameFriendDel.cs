/*
 * Carries one string field, m_DelFriend, beyond the WebResultBase content.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInGameFriendDel : PacketLib.WebResultBase
    {
        public string m_DelFriend;
    }
}
