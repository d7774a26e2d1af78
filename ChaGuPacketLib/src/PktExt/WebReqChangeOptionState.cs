/*
 * Request/result pair for changing option state. The request passes its page path and settings to
 * the base constructor and returns m_Content from GetContentObject; the result carries a
 * CLIENT_OPTION_INFO.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.PktExt
{
	public class WebReqChangeOptionState : WebRequestBase
	{
		public Content.ReqChangeOptionState m_Content = new Content.ReqChangeOptionState();
		public WebReqChangeOptionState() : base("http://localhost:8013", "/aspx_common/ChangeOptionState.aspx", false, "POST", 1, 20)
        {
        }
        public override object GetContentObject()
        {
            return m_Content;
        }
	}

	public class WebResChangeOptionState : WebResultBase
	{
		public CLIENT_OPTION_INFO m_tOptionInfo;
	}
}
