/*
 * Adds an ITEM_CARD result list and an int coin count to WebResultBase.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 월드컵 코인으로 뽑기.
	public class WebRes_WorldCupCoin : WebResultBase 
	{
		public List<ITEM_CARD> m_ResultItemLIst;
		public int m_WorldCupCoin;
    }
}
