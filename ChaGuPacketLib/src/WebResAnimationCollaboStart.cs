/*
 * Adds a grade, team index, four counters, two ITEM_CARD lists and used uniform and shoe ints to
 * WebResultBase; no constructor creates either list, so both stay null until assigned.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 애니콜라보 시작.
	public class WebResAnimationCollaboStart : WebResultBase 
	{
		public byte m_Grade;
		public int m_nTeamIndex;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public List<ITEM_CARD> m_cListBoostItem;
		public List<ITEM_CARD> m_cListRandomItem;
		public int m_nUsedUniform;
		public int m_nUsedShoes;
    }
}
