/*
 * Returns one string m_sPubIDList, an int send count and a byte m_nLastFlag.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRequestFacebookInviteReward : PacketLib.WebResultBase
    {
        public string m_sPubIDList;
        public int m_nSendCount;
        public byte m_nLastFlag;
    }
}
