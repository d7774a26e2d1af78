/*
 * Cup end payload with a MATCH_BASE_REWARD, gold and other counters, and two int reward lists.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 컵모드 종료.
	public class WebResCupModeEnd : WebResultBase 
	{
		public MATCH_BASE_REWARD m_tMatchBaseReward;
		public long m_nInGameplayGold;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public List<int> m_nRewardCardList1;
		public List<int> m_nRewardCardList2;

		/// <summary>
		/// Creates both reward lists empty, so readers can enumerate them without a null check.
		/// </summary>
		public WebResCupModeEnd()
		{
			m_nRewardCardList1 = new List<int>();
			m_nRewardCardList2 = new List<int>();
		}
    }
}
