/*
 * World cup start payload: nation and grade, gold and three int counters, a coin count, boost and
 * random ITEM_CARD lists, and used uniform and shoe ints.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 월드컵 시작.
	public class WebRes_WorldCupStart : WebResultBase 
	{
		public int m_Nation;
		public byte m_Grade;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public int m_WorldCupCoin;
		public List<ITEM_CARD> m_cListBoostItem;
		public List<ITEM_CARD> m_cListRandomItem;
		public int m_nUsedUniform;
		public int m_nUsedShoes;
    }
}
