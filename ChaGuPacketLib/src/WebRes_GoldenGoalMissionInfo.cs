/*
 * Same single int mission index as the mission create response.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 미션 정보.
	public class WebRes_GoldenGoalMissionInfo : WebResultBase 
	{
		public int m_nMissionIndex;
    }
}
