/*
 * Defines the attendance, bingo and event info requests, each posting to its page with the same
 * server root and base arguments. All but the bingo reward send no body, and only the plain
 * attendance check also reports a PROTOCOL_ID through WebPID.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;
using ChaGuPacketLib.Msg;

// Requests of the attendance and events pages (/aspx_Event/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqCheckAttendance : WebRequestBase
    {
        public WebReqCheckAttendance() : base("http://localhost:8013", "/aspx_Event/CheckAttendance.aspx", false, "POST", 1, 20f)
        {
        }

        /// <summary>
        /// Returns 20, the only PROTOCOL_ID in this file, read through a WebReqCheckAttendance
        /// reference.
        /// </summary>
        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_CHECK_ATTENDANCE; }
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    /// <summary>
    /// Differs from WebReqCheckAttendance only in its page path and in having no WebPID.
    /// </summary>
    public class WebReqCheckAttendance28 : WebRequestBase
    {
        public WebReqCheckAttendance28() : base("http://localhost:8013", "/aspx_Event/CheckAttendance28.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqNewAccountAttendance : WebRequestBase
    {
        public WebReqNewAccountAttendance() : base("http://localhost:8013", "/aspx_Event/NewAccountAttendance.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqInActiveAccountAttendance : WebRequestBase
    {
        public WebReqInActiveAccountAttendance() : base("http://localhost:8013", "/aspx_Event/InActiveAccountAttendance.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqBingoInfo : WebRequestBase
    {
        public WebReqBingoInfo() : base("http://localhost:8013", "/aspx_Event/BingoInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    /// <summary>
    /// The bingo reward is the only request here with a body; WebReqBingoInfo, on the same set of
    /// bingo pages, sends none.
    /// </summary>
    public class WebReqBingoReward : WebRequestBase
    {
        public ReqBingoReward m_Content = new ReqBingoReward();

        public WebReqBingoReward() : base("http://localhost:8013", "/aspx_Event/BingoReward.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqEventInfo : WebRequestBase
    {
        public WebReqEventInfo() : base("http://localhost:8013", "/aspx_Event/EventInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
