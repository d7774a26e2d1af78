/*
 * Adds a list of int values, m_cBuffStageInfo, which starts null.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 히든 스페셜 언락 상태.
	public class WebResBuffHiddenSpecialStage : WebResultBase 
	{
		public List<int> m_cBuffStageInfo;
    }
}
