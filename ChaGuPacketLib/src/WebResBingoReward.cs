using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 빙고 보상 지급.
	public class WebResBingoReward : WebResultBase 
	{  		
   	}
}
