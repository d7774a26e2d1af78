using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 연속연결 보상 체크.
	public class WebResConnectRewardInConnected : WebResultBase 
	{
    }
}
