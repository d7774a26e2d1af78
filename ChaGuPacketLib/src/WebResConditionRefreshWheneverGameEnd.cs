/*
 * Same two fields as WebResConditionRefresh, a PLAYER_CARD_CONDITION list and an updateTime
 * DateTime, in a separate type.
 */
using System;
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 유럽컵.특별경기 단계별 컨디션 요청.
	public class WebResConditionRefreshWheneverGameEnd : WebResultBase 
	{
		public List<PLAYER_CARD_CONDITION> m_cPlayerCardConditionList;
		public DateTime updateTime;
    }
}
