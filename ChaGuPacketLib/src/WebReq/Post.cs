using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the post box pages (/aspx_Post/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqLoadPostBox : WebRequestBase
    {
        public ReqLoadPostBox m_Content = new ReqLoadPostBox();

        public WebReqLoadPostBox() : base("http://localhost:8013", "/aspx_Post/LoadPostBox.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqRecvPostItem : WebRequestBase
    {
        public ReqRecvPostItem m_Content = new ReqRecvPostItem();

        public WebReqRecvPostItem() : base("http://localhost:8013", "/aspx_Post/RecvPostItem.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
