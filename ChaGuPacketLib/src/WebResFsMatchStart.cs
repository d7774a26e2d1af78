/*
 * Start payload with four counters, used uniform and shoes, a BattlePlayTeamInfo, and a long id,
 * team name and profile URL string.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 라이브배틀 예선경기 시작.
	public class WebResFsMatchStart : WebResultBase 
	{
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public int m_nUsedUniform;
		public int m_nUsedShoes;
		public BattlePlayTeamInfo m_tTeamInfo;
		public long m_nPC_ID;
		public string m_sTeamName;
		public string m_sProfileUrl;
    }
}
