using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 컵모드액트 정보 갱신.
	public class WebResCupModeActInfoUpdate : WebResultBase 
	{
    }
}
