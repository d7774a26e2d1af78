/*
 * Returns friend invite entries, a DateTime for the daily invite count, a byte m_nLastFlag, and
 * daily and total invite counts, sharing most of its fields with WebResInviteKakaoFriend.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResNotJoinFriend : PacketLib.WebResultBase
    {
        public List<PktStruct.FriendInviteInfo> m_cFriendInviteInfoList;
        public DateTime m_tDayInviteCountDate;

        public byte m_nLastFlag;
        public int m_nDayInviteCount;
        public int m_nTotalInviteCount;
    }
}
