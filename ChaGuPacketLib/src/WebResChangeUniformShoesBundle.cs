/*
 * Six int fields, named for used, target and new items plus uniform, shoes and ball, added to
 * WebResultBase.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 유니폼, 메인화, 서브화 번들 변경.
	public class WebResChangeUniformShoesBundle : WebResultBase 
	{
		public int m_nUseItemCode;
		public int m_nTargetItemCode;
		public int m_nNewItemCode;
		public int m_nUniformCode;
		public int m_nShoesCode;
		public int m_nSoccerBall;
    }
}
