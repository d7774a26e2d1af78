/*
 * Partial class, so other declarations may add members; this part adds a long gold counter, five
 * int counters and a BUY_ITEM_INFO list.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 아이템 구매.
	public partial class WebResBuyItem : WebResultBase 
	{
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public int m_nFinalVipMileage;
		public int m_nFinalCombineMileage;
		public List<BUY_ITEM_INFO> m_cBuyItemInfoList;
    }
}
