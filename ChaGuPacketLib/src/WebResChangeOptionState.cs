/*
 * Carries one CLIENT_OPTION_INFO value on top of WebResultBase.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 클라이언트 옵션 상태변경.
	public class WebResChangeOptionState : WebResultBase 
	{
		public CLIENT_OPTION_INFO m_tOptionInfo;
    }
}
