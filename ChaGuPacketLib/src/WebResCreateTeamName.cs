/*
 * Adds two strings, m_sExtraCMOX and m_sPCName, both null by default.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 팀명 생성.
	public class WebResCreateTeamName : WebResultBase 
	{
		public string m_sExtraCMOX;
		public string m_sPCName;
    }
}
