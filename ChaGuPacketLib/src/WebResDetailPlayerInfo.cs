/*
 * Carries a PLAYER_CARD with an ABILITY_POINT and a PLAYER_PLUS_ABILITY alongside it.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 선수 정보 상세 요청.
	public class WebResDetailPlayerInfo : WebResultBase 
	{
		public PLAYER_CARD m_tPlayerCard;
		public ABILITY_POINT m_tAddAbility;
        public PLAYER_PLUS_ABILITY m_tPlusAbility;
    }
}
