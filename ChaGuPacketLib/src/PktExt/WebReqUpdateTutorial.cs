/*
 * Request/result pair for tutorial updates. The request wraps a ReqCompleteTutorial payload that
 * GetContentObject returns, and the result reports a tutorial type plus card lists.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.PktExt
{
	public class WebReqUpdateTutorial : WebRequestBase
	{
		public Content.ReqCompleteTutorial m_Content = new Content.ReqCompleteTutorial();
		public WebReqUpdateTutorial() : base("http://localhost:8013", "/aspx_common/UpdateTutorial.aspx", false, "POST", 1, 20)
        {
        }

		public override object GetContentObject()
		{
			return m_Content;
		}
	}

	///Result////////////////////////////////////////////////////////////////////
	public class WebResUpdateTutorial : WebResultBase
	{
		public byte m_nTutorialType = 0;
		/// <summary>
		/// Both lists default to null rather than empty, so check for null before reading either
		/// one.
		/// </summary>
		public List<PLAYER_CARD> m_tPlayerCardList = null;
		public List<ITEM_CARD> m_cItemCardList = null;
	}
}
