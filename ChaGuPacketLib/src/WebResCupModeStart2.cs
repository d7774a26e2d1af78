/*
 * Variant of the cup start payload that adds start and end DateTimes and has no random item list.
 */
using System;
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 컵모드 시작.
	public class WebResCupModeStart2 : WebResultBase 
	{
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
        public DateTime m_tStartTime;
        public DateTime m_tEndTime;
        public List<ITEM_CARD> m_cListBoostItem;		
		public int m_nUsedUniform;
		public int m_nUsedShoes;

		/// <summary>
		/// Only the boost item list exists here, and it starts empty.
		/// </summary>
		public WebResCupModeStart2()
		{
			m_cListBoostItem = new List<ITEM_CARD>();
		}
    }
}
