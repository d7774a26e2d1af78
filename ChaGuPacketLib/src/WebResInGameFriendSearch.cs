/*
 * Returns the searched string together with a FriendInfo struct for it.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInGameFriendSearch : PacketLib.WebResultBase
    {
        public string m_SearchFriend;
        public PktStruct.FriendInfo m_FriendInfo;
    }
}
