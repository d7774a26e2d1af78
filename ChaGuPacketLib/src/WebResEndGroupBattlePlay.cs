/*
 * Same six fields as WebResEndFriendBattlePlay, declared as a separate type for its own response.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 배틀리그 경기 종료.
	public class WebResEndGroupBattlePlay : WebResultBase 
	{
		public MATCH_BASE_REWARD m_tMatchBaseReward;
		public long m_nInGameplayGold;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
    }
}
