/*
 * Adds a long battle number, a BattlePlayTeamInfo field and a profile URL string.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 라이브배틀 등록매치 대전.
	public class WebResConfirmLiveBattle : WebResultBase 
	{
		public long m_nBattleNo;
		public BattlePlayTeamInfo m_tEnemyTeamInfo;
		public string m_sProfileUrl;
    }
}
