/*
 * Shares the six-field layout of the other match end payloads: base reward, in-game gold and four
 * counters.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 슈퍼컵 게임 종료.
	public class WebResEndPlaySuperCup : WebResultBase 
	{
		public MATCH_BASE_REWARD m_tMatchBaseReward;
		public long m_nInGameplayGold;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
    }
}
