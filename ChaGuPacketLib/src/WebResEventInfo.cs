/*
 * Groups event data by nested EVENT_INFO types: message, shop sale, cash item payment and player
 * pack lists, plus one CASH_FIRST_PAYMENT value rather than a list.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
	// 이벤트 정보를 가져온다.
	public class WebResEventInfo : WebResultBase 
	{
		public List<EVENT_INFO.EVENT_MESSAGE> m_cEventMessageList;
		public List<EVENT_INFO.SHOP_SALE> m_cShopSaleEventList;
		public List<EVENT_INFO.CASH_ITEM_PAYMENT> m_cCashItemPaymentEventList;
		public EVENT_INFO.CASH_FIRST_PAYMENT m_tCashFirstPaymentEvent;
		public List<EVENT_INFO.OPEN_PLAYER_PACK> m_cOpenPlayerPackEventList; 
    }
}
