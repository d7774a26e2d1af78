using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 컵모드 생성.
	public class WebResCupModeCreate : WebResultBase 
	{
    }
}
