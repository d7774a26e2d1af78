using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 장애물 스테이지 초기화.
	public class WebResClearObstacleStage : WebResultBase 
	{
    }
}
