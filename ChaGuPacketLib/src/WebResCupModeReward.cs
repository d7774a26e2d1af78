/*
 * Cup reward payload: a byte list, three per-difficulty clear lists, four counters, reward card,
 * ability and item lists.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
	// 컵모드 선물함 보상 호출.
	public class WebResCupModeReward : WebResultBase 
	{
		public List<byte> m_nFirstCompleteInfoList;

		public List<CUPMODE_CLEAR_INFO> m_cEasyModeClearInfoList;
		public List<CUPMODE_CLEAR_INFO> m_cNormalModeClearInfoList;
		public List<CUPMODE_CLEAR_INFO> m_cHardModeClearInfoList;

		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;

		public List<PLAYER_CARD> m_tRewardCardList;
		public List<PLAYER_ABILITY> m_cRewardAbilityList;

		public List<REWARD_ITEM> m_tRewardItemList;

		/// <summary>
		/// Creates six of the seven lists empty; m_cRewardAbilityList is not created here, so it
		/// stays null until assigned, unlike m_tRewardCardList beside it.
		/// </summary>
		public WebResCupModeReward()
		{
			m_nFirstCompleteInfoList = new List<byte>();

			m_cEasyModeClearInfoList = new List<CUPMODE_CLEAR_INFO>();
			m_cNormalModeClearInfoList = new List<CUPMODE_CLEAR_INFO>();
			m_cHardModeClearInfoList = new List<CUPMODE_CLEAR_INFO>();
			
			m_tRewardCardList = new List<PLAYER_CARD>();
			m_tRewardItemList = new List<REWARD_ITEM>();
		}
    }
}
