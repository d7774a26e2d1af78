/*
 * Like WebResCupModeEnd, but without a MATCH_BASE_REWARD and with one reward list.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 컵모드 종료.
	public class WebResCupModeEnd2 : WebResultBase 
	{
		public long m_nInGameplayGold;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public List<int> m_nRewardCardList1;

		/// <summary>
		/// Starts m_nRewardCardList1 as an empty list instead of null.
		/// </summary>
		public WebResCupModeEnd2()
		{
			m_nRewardCardList1 = new List<int>();
		}
    }
}
