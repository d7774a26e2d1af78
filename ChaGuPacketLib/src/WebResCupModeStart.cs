/*
 * Cup start payload with four counters, two ITEM_CARD lists and used uniform and shoe ints.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 컵모드 시작.
	public class WebResCupModeStart : WebResultBase 
	{
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public List<ITEM_CARD> m_cListBoostItem;
		public List<ITEM_CARD> m_cListRandomItem;
		public int m_nUsedUniform;
		public int m_nUsedShoes;

		/// <summary>
		/// Both item lists start empty rather than null, even when no items are added.
		/// </summary>
		public WebResCupModeStart()
		{
			m_cListBoostItem = new List<ITEM_CARD>();
			m_cListRandomItem = new List<ITEM_CARD>();
		}
    }
}
