using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 용병 출전 등록 취소.
	public class WebResCancelRentPlayer : WebResultBase 
	{
    }
}
