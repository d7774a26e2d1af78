using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 용병 출전 회수.
	public class WebResCancelWithDraw : WebResultBase 
	{      
    }
}
