using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// Tactics 변경.
	public class WebResChangeUsedTactics : WebResultBase 
	{
    }
}
