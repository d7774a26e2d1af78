using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 원터치경매장 종료.
	public class WebResCloseRePurchaseItem : WebResultBase 
	{   
    }
}
