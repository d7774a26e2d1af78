/*
 * One request type per special mode page, each built on WebRequestBase with the same host, the
 * page path, POST and the same remaining settings. Pages that take input keep a body in m_Content,
 * created with the request and returned as it stands by GetContentObject. Stage clears, stage
 * opening, player rental and the two ticket requests each use their own body type. The info page,
 * the hidden stage buff and rent cancellation take no input.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the special mode pages (/aspx_Special/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqSpecialModeInfo : WebRequestBase
    {
        public WebReqSpecialModeInfo() : base("http://localhost:8013", "/aspx_Special/SpecialModeInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqStartSpecialPlay : WebRequestBase
    {
        /// <summary>
        /// Filled by the caller before GetContentObject is called, and nothing here checks its
        /// fields.
        /// </summary>
        public ReqStartSpecialPlay m_Content = new ReqStartSpecialPlay();

        public WebReqStartSpecialPlay() : base("http://localhost:8013", "/aspx_Special/StartSpecialPlay.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqEndSpecialPlay : WebRequestBase
    {
        /// <summary>
        /// The start and end of special play use separate bodies, so values for the end must be set
        /// on this request.
        /// </summary>
        public ReqEndSpecialPlay m_Content = new ReqEndSpecialPlay();

        public WebReqEndSpecialPlay() : base("http://localhost:8013", "/aspx_Special/EndSpecialPlay.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqClearObstacleStage : WebRequestBase
    {
        // The body is ReqObstacleStage, not a type named after this request.
        public ReqObstacleStage m_Content = new ReqObstacleStage();

        /// <summary>
        /// Posts to ClearObstacleStage.aspx, and the body fields must be set before
        /// GetContentObject is called.
        /// </summary>
        public WebReqClearObstacleStage() : base("http://localhost:8013", "/aspx_Special/ClearObstacleStage.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqClearWorldExpansionStage : WebRequestBase
    {
        /// <summary>
        /// Unlike the obstacle stage clear, this clear has a body type named after its request.
        /// </summary>
        public ReqClearWorldExpansionStage m_Content = new ReqClearWorldExpansionStage();

        public WebReqClearWorldExpansionStage() : base("http://localhost:8013", "/aspx_Special/ClearWorldExpansionStage.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqOpenStageMode : WebRequestBase
    {
        // The body is ReqOpenStage, not a type named after this request.
        public ReqOpenStage m_Content = new ReqOpenStage();

        public WebReqOpenStageMode() : base("http://localhost:8013", "/aspx_Special/OpenStageMode.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqBuffHiddenSpecialStage : WebRequestBase
    {
        /// <summary>
        /// Posts with no body, so the hidden stage buff request takes no caller input here.
        /// </summary>
        public WebReqBuffHiddenSpecialStage() : base("http://localhost:8013", "/aspx_Special/BuffHiddenSpecialStage.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqRentRepresentPlayer : WebRequestBase
    {
        /// <summary>
        /// Renting fills a ReqRentRepresentPlayer body, while cancelling below sends none, so the
        /// rented player is not named in the cancel request.
        /// </summary>
        public ReqRentRepresentPlayer m_Content = new ReqRentRepresentPlayer();

        public WebReqRentRepresentPlayer() : base("http://localhost:8013", "/aspx_Special/RentRepresentPlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqCancelRentPlayer : WebRequestBase
    {
        public WebReqCancelRentPlayer() : base("http://localhost:8013", "/aspx_Special/CancelRentPlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqRechargeSpecialModeTicket : WebRequestBase
    {
        // The body is ReqSpecialModeTicket, not a type named after this request.
        public ReqSpecialModeTicket m_Content = new ReqSpecialModeTicket();

        /// <summary>
        /// Recharging and requesting a ticket are separate pages with separate body types:
        /// ReqSpecialModeTicket here and ReqRequestSpecialModeTicket below.
        /// </summary>
        public WebReqRechargeSpecialModeTicket() : base("http://localhost:8013", "/aspx_Special/RechargeSpecialModeTicket.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqRequestSpecialModeTicket : WebRequestBase
    {
        /// <summary>
        /// This body belongs to this request alone and is not shared with the recharge request's
        /// body.
        /// </summary>
        public ReqRequestSpecialModeTicket m_Content = new ReqRequestSpecialModeTicket();

        public WebReqRequestSpecialModeTicket() : base("http://localhost:8013", "/aspx_Special/RequestSpecialModeTicket.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
