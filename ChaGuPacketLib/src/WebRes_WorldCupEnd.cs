/*
 * World cup end payload: int nation, byte grade and result type, a MATCH_BASE_REWARD, a
 * WORLDCUP_REWARD_HIST list, in-game and final gold, three int counters and a coin count.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 월드컵 게임 종료를 알림.
	public class WebRes_WorldCupEnd : WebResultBase 
	{
		public int m_Nation;
		public byte m_Grade;
		public byte m_Result_type;
		public MATCH_BASE_REWARD m_tMatchBaseReward;
		public List<WORLDCUP_REWARD_HIST> m_RewardHistList;
		public long m_nInGameplayGold;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public int m_WorldCupCoin;
    }
}
