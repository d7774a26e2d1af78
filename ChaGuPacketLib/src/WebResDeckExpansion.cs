/*
 * Adds only four counters: a long gold value and int cash, social and ball.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 덱 확장.
	public class WebResDeckExpansion : WebResultBase 
	{
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
    }
}
