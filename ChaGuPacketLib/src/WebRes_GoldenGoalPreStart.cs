/*
 * A GOLDENGOAL_MATCHUSERINFO plus long gold and int cash, social and ball counters.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
	// 골든골 게임 시작을 알림.
	public class WebRes_GoldenGoalPreStart : WebResultBase 
	{
		public GOLDENGOAL_MATCHUSERINFO m_MatchUserInfo;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
    }
}
