/*
 * Adds a single int mission index to WebResultBase.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 미션을 만든다.
	public class WebRes_GoldenGoalMissionCreate : WebResultBase 
	{
		public int m_nMissionIndex;
    }
}
