/*
 * Carries a friend string and a byte m_Accept beyond the WebResultBase content.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInGameFriendRecv : PacketLib.WebResultBase
    {
        public string m_RecvFriend;
        public byte m_Accept;
    }
}
