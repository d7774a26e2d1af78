/*
 * Returns friend invite entries, a DateTime for the daily invite count, daily and total invite
 * counts, an event reward int, the final ball count and the invite friend point total.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInviteKakaoFriend : PacketLib.WebResultBase
    {
        public List<PktStruct.FriendInviteInfo> m_cFriendInviteInfoList;
        public DateTime m_tDayInviteCountDate;
        public int m_nDayInviteCount;
        public int m_nTotalInviteCount;
        public int m_nEventReward;
        public int m_nFinalBallCount;
        public int m_nInviteFriendPoint;
    }
}
