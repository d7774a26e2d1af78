using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 본인 인증하기.
	public class WebResCert : WebResultBase
	{
    }
}
