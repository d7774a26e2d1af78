/*
 * Partial class adding a list of COMPLETE_MISSION entries; other parts may declare more.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 미션 보상 완료.
	public partial class WebResCompleteMission : WebResultBase 
	{
		public List<COMPLETE_MISSION> m_cCompleteMissionList;
    }
}
