/*
 * Pairs a PLAYER_CARD and PLAYER_ABILITY with gold, cash, social and ball counters.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 용병등급상승.
	public class WebResGradeUpPlayer : WebResultBase 
	{
		public PLAYER_CARD tPlayerCard;
		public PLAYER_ABILITY tPlayerAbility;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
    }
}
