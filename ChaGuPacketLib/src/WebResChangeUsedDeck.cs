using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 덱 변경.
	public class WebResChangeUsedDeck : WebResultBase 
	{
    }
}
