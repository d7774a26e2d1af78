/*
 * Carries a single TEAM_STAT_VAR value in addition to WebResultBase.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 팀 Stat지정.
	public class WebResChangeTeamStat : WebResultBase 
	{
		public TEAM_STAT_VAR m_tTeamStatVar;
    }
}
