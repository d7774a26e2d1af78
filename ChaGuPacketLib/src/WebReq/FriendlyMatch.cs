/*
 * Defines the friendly match start and end requests, each owning its own body object in m_Content
 * and posting to the same server root with the same base arguments as every other request.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the friendly match pages (/aspx_FriendlyMatch/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqFsMatchStart : WebRequestBase
    {
        public ReqFsMatchStart m_Content = new ReqFsMatchStart();

        public WebReqFsMatchStart() : base("http://localhost:8013", "/aspx_FriendlyMatch/FsMatchStart.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// The end request holds a separate ReqFsMatchEnd body; nothing from the start body carries
    /// over to it.
    /// </summary>
    public class WebReqFsMatchEnd : WebRequestBase
    {
        public ReqFsMatchEnd m_Content = new ReqFsMatchEnd();

        public WebReqFsMatchEnd() : base("http://localhost:8013", "/aspx_FriendlyMatch/FsMatchEnd.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
