/*
 * Holds a MATCH_BASE_REWARD named m_tBaseReward, four counters, a last play end DateTime and two
 * daily int counts; it has no in-game gold field.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 라이브배틀 게임 종료.
	public class WebResEndLiveBattle : WebResultBase 
	{
		public MATCH_BASE_REWARD m_tBaseReward;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public DateTime m_tLastPlayEndDate;
		public int m_nDailyPlayCount;
		public int m_nDailyPlayRewardCount;
    }
}
