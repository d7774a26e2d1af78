using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 월드컵 확장 스테이지 통과.
	public class WebResClearWorldExpansionStage : WebResultBase 
	{
		/// <summary>
		/// Social count after the stage is cleared.
		/// </summary>
		public int m_nFinalSocialCount;
    }
}
