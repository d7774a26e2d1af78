using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// Tactics 이름 변경.
	public class WebResChangeTacticsName : WebResultBase 
	{
    }
}
