/*
 * Adds a byte play mode, two separate ITEM_CARD fields rather than a list, four counters and an
 * int count.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 랜덤부스터 아이템 구매.
	public class WebResBuyRandomBoosterItem : WebResultBase 
	{
		public byte m_nPlayMode;
		public ITEM_CARD tItem_1;
		public ITEM_CARD tItem_2;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public int m_nCount;
    }
}
