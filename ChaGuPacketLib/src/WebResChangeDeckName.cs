using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 덱 이름 변경.
	public class WebResChangeDeckName : WebResultBase 
	{      
    }
}
