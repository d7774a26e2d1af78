/*
 * Result type for a friend invite, carrying the invite list and counters; the list starts null and
 * the date starts at DateTime.MinValue until set.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
	//KakaoFriendInvite
	public class IOS_WebResInviteKakaoFriend : WebResultBase
	{
		public List<FriendInviteInfo> m_cFriendInviteInfoList = null;
		public System.DateTime m_tDayInviteCountDate = new System.DateTime();
		public int m_nDayInviteCount = 0;
		public int m_nTotalInviteCount = 0;
		public int m_nEventReward = 0;
		public int m_nFinalBallCount = 0;	
	}
}
