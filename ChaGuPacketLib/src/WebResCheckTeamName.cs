/*
 * Adds a single string, m_sPCName, which stays null until assigned.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 팀명 체크.
	public class WebResCheckTeamName : WebResultBase 
	{
		public string m_sPCName;
    }
}
