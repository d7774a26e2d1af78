/*
 * Cup mode state in one payload: a schedule, league info, per-difficulty clear lists, game
 * specifics, two int reward lists and act info.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 컵모드 정보.
	public class WebResCupModeInfo : WebResultBase 
	{
		public CUPMODE_SCHEDULE m_nSchedule;
		public List<CUPMODE_LEAGUE_INFO> m_nLeagueInfoList;
		public List<CUPMODE_CLEAR_INFO> m_cEasyModeClearInfoList;
		public List<CUPMODE_CLEAR_INFO> m_cNormalModeClearInfoList;
		public List<CUPMODE_CLEAR_INFO> m_cHardModeClearInfoList;
		public CUPMODE_GAME_SPECIFICS m_cGameSpecifics;
		public List<int> m_nRewardList1;
		public List<int> m_nRewardList2;
		public List<CUPMODE_ACT_INFO> m_cActInfoList;

		/// <summary>
		/// Every list field gets an empty list here, so an unfilled response enumerates as empty;
		/// the schedule and game specifics fields are left at their type's default.
		/// </summary>
		public WebResCupModeInfo()
		{
			m_nLeagueInfoList = new List<CUPMODE_LEAGUE_INFO>();
			m_cEasyModeClearInfoList = new List<CUPMODE_CLEAR_INFO>();
			m_cNormalModeClearInfoList = new List<CUPMODE_CLEAR_INFO>();
			m_cHardModeClearInfoList = new List<CUPMODE_CLEAR_INFO>();
			m_nRewardList1 = new List<int>();
			m_nRewardList2 = new List<int>();
			m_cActInfoList = new List<CUPMODE_ACT_INFO>();
		}
    }
}
