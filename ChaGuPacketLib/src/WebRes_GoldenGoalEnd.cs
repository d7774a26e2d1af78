/*
 * Golden goal end payload: four counters, win streak and cleared mission counts, float play and
 * reduce times, reward gold, a byte play state and three ITEM_CARD lists, all null until assigned.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	public class WebRes_GoldenGoalEnd : WebResultBase 
	{
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public int m_nWinningStreak;
		public int m_nClearMissionCount;
		public float m_fPlayTime;
		public float m_fReduceTime;
		public long m_nRewardGold;
		public byte m_nPlayState;
		public List<ITEM_CARD> m_rewardList;
		public List<ITEM_CARD> m_cListBoostItem;
		public List<ITEM_CARD> m_cListBonusBoost;
    }
}
