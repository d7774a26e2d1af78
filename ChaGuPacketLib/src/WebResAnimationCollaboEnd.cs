/*
 * Extends WebResultBase with a byte grade, team index, byte result type, a MATCH_BASE_REWARD,
 * in-game gold and gold, cash, social and ball counters.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 애니콜라보 게임 종료를 알림.
	public class WebResAnimationCollaboEnd : WebResultBase 
	{
		public byte m_Grade;
		public int m_nTeamIndex;
		public byte m_Result_type;
		public long m_nInGameplayGold;
		public MATCH_BASE_REWARD m_tMatchBaseReward;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
	}
}
