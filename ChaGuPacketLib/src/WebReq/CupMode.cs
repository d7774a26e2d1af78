/*
 * Defines the cup mode requests: an info query, creation, start, reward, act info update, give up
 * and end, plus second start and end pages. All post to the same server root with the same base
 * arguments, and each request that sends data holds its own body object in m_Content, returned as
 * it stands by GetContentObject. Only the info and give up requests send no body.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the cup mode pages (/aspx_CupMode/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqCupModeInfo : WebRequestBase
    {
        public WebReqCupModeInfo() : base("http://localhost:8013", "/aspx_CupMode/CupModeInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqCupModeCreate : WebRequestBase
    {
        public ReqCupModeCreate m_Content = new ReqCupModeCreate();

        public WebReqCupModeCreate() : base("http://localhost:8013", "/aspx_CupMode/CupModeCreate.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// The first start page; its ReqCupModeStart body is a different type from the one
    /// WebReqCupModeStart2 holds.
    /// </summary>
    public class WebReqCupModeStart : WebRequestBase
    {
        public ReqCupModeStart m_Content = new ReqCupModeStart();

        public WebReqCupModeStart() : base("http://localhost:8013", "/aspx_CupMode/CupModeStart.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqCupModeReward : WebRequestBase
    {
        public ReqCupModeReward m_Content = new ReqCupModeReward();

        public WebReqCupModeReward() : base("http://localhost:8013", "/aspx_CupMode/CupModeReward.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// Giving up sends no body, unlike WebReqCupModeEnd, so nothing the caller sets is passed to
    /// the page through this request.
    /// </summary>
    public class WebReqCupModeGiveUp : WebRequestBase
    {
        public WebReqCupModeGiveUp() : base("http://localhost:8013", "/aspx_CupMode/CupModeGiveUp.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    /// <summary>
    /// The act info update carries its own body object, apart from the start and end bodies.
    /// </summary>
    public class WebReqCupModeActInfoUpdate : WebRequestBase
    {
        public ReqCupModeActInfoUpdate m_Content = new ReqCupModeActInfoUpdate();

        public WebReqCupModeActInfoUpdate() : base("http://localhost:8013", "/aspx_CupMode/CupModeActInfoUpdate.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqCupModeEnd : WebRequestBase
    {
        public ReqCupModeEnd m_Content = new ReqCupModeEnd();

        public WebReqCupModeEnd() : base("http://localhost:8013", "/aspx_CupMode/CupModeEnd.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// A second start page with its own body type, ReqCupModeStart2, so filling this body does not
    /// touch the one held by WebReqCupModeStart.
    /// </summary>
    public class WebReqCupModeStart2 : WebRequestBase
    {
        public ReqCupModeStart2 m_Content = new ReqCupModeStart2();

        public WebReqCupModeStart2() : base("http://localhost:8013", "/aspx_CupMode/CupModeStart2.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// Pairs by name with WebReqCupModeStart2 as WebReqCupModeEnd pairs with WebReqCupModeStart;
    /// each of the four holds its own body instance.
    /// </summary>
    public class WebReqCupModeEnd2 : WebRequestBase
    {
        public ReqCupModeEnd2 m_Content = new ReqCupModeEnd2();

        public WebReqCupModeEnd2() : base("http://localhost:8013", "/aspx_CupMode/CupModeEnd2.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
