/*
 * Wraps a BattlePlayTeamInfo instead of the DetailTeamInfo that WebResDetailTeamInfo carries.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	public class WebResDetailTeamInfo_V2 : WebResultBase 
	{
		public BattlePlayTeamInfo m_tTeamInfo;
    }
}
