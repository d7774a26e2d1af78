/*
 * Returns a list of FriendInfo entries and a byte m_nLastFlag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRefreshFriendScore : PacketLib.WebResultBase
    {
        public List<PktStruct.FriendInfo> m_cFriendInfo;
        public byte m_nLastFlag;
    }
}
