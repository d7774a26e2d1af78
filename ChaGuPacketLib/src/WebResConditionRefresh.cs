/*
 * A PLAYER_CARD_CONDITION list plus an updateTime DateTime; the list is null until assigned.
 */
using System;
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 용병 컨디션 갱신.
	public class WebResConditionRefresh : WebResultBase 
	{
		public List<PLAYER_CARD_CONDITION> m_cPlayerCardConditionList;
		public DateTime updateTime;
    }
}
