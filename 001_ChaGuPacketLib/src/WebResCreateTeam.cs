using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 팀 생성하기.
	public class WebResCreateTeam : WebResultBase
	{      
    }
}
