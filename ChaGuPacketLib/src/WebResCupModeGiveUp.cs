using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 컵모드상태 초기화하기.
	public class WebResCupModeGiveUp : WebResultBase 
	{
   	}
}
