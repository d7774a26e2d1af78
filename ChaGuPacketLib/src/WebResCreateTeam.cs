using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 팀 생성하기.
	public partial class WebResCreateTeam : WebResultBase
	{      
    }
}
