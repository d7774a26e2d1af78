/*
 * Each super cup page is bound to WebRequestBase with the same host, POST and the same remaining
 * settings. The info, start and end requests carry bodies in m_Content that GetContentObject
 * returns as they stand, while last result, history and token update take none. The host literal
 * appears in each of the six constructors, so all six must change together to point elsewhere.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the super cup pages (/aspx_SuperCup/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqSuperCupInfo : WebRequestBase
    {
        /// <summary>
        /// The info page takes a body, unlike the last result and history pages.
        /// </summary>
        public ReqSuperCupInfo m_Content = new ReqSuperCupInfo();

        public WebReqSuperCupInfo() : base("http://localhost:8013", "/aspx_SuperCup/SuperCupInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqStartPlaySuperCup : WebRequestBase
    {
        public ReqStartPlaySuperCup m_Content = new ReqStartPlaySuperCup();

        public WebReqStartPlaySuperCup() : base("http://localhost:8013", "/aspx_SuperCup/StartPlaySuperCup.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqEndPlaySuperCup : WebRequestBase
    {
        /// <summary>
        /// This is a separate body from the start request's, and nothing here links the two.
        /// </summary>
        public ReqEndPlaySuperCup m_Content = new ReqEndPlaySuperCup();

        public WebReqEndPlaySuperCup() : base("http://localhost:8013", "/aspx_SuperCup/EndPlaySuperCup.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqLastSuperCupResult : WebRequestBase
    {
        public WebReqLastSuperCupResult() : base("http://localhost:8013", "/aspx_SuperCup/LastSuperCupResult.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqSuperCupHistory : WebRequestBase
    {
        public WebReqSuperCupHistory() : base("http://localhost:8013", "/aspx_SuperCup/SuperCupHistory.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqUpdateSuperCupToken : WebRequestBase
    {
        /// <summary>
        /// The token update posts with no body, so this class supplies no token value.
        /// </summary>
        public WebReqUpdateSuperCupToken() : base("http://localhost:8013", "/aspx_SuperCup/UpdateSuperCupToken.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
