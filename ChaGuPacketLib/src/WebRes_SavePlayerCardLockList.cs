using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 선수카드 잠금 저장.
	public class WebRes_SavePlayerCardLockList : WebResultBase 
	{     	
	}
}
