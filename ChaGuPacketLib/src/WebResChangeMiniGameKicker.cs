using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 미니게임 키커 변경.
	public class WebResChangeMiniGameKicker : WebResultBase 
	{		
    }
}
