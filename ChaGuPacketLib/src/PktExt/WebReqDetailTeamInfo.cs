/*
 * Request/result pair for detailed team info. The request hands back its ReqDetailTeamInfo payload
 * from GetContentObject, and the result holds one DetailTeamInfo.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.PktExt
{
    public class WebReqDetailTeamInfo : WebRequestBase
    {
		public Content.ReqDetailTeamInfo m_Content = new Content.ReqDetailTeamInfo();
		public WebReqDetailTeamInfo() : base("http://localhost:8013", "/aspx_common/DetailTeamInfo.aspx", false, "POST", 1, 20)
        {
        }

		public override object GetContentObject()
		{
			return m_Content;
		}

	}

    public class WebResDetailTeamInfo : WebResultBase
    {
        public DetailTeamInfo m_tDetailTeamInfo;
    }
}
