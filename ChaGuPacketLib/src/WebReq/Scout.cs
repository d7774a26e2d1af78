/*
 * Each scouts page has one request type, a WebRequestBase with the same host, the page path, POST
 * and the same other settings. Where a page takes input, the class holds a body in m_Content that
 * is created with the request and returned by GetContentObject, so callers set its fields before
 * the body is read. ScoutInfo has no input.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the scouts pages (/aspx_Scout/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqScoutInfo : WebRequestBase
    {
        /// <summary>
        /// No fields are declared, so the info page is requested with no caller input.
        /// </summary>
        public WebReqScoutInfo() : base("http://localhost:8013", "/aspx_Scout/ScoutInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqScoutSend : WebRequestBase
    {
        public ReqScoutSend m_Content = new ReqScoutSend();

        public WebReqScoutSend() : base("http://localhost:8013", "/aspx_Scout/ScoutSend.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            // Returns m_Content as the body, and nothing here checks or defaults its fields.
            return m_Content;
        }
    }

    public class WebReqScoutAddScouter : WebRequestBase
    {
        public ReqScoutAddScouter m_Content = new ReqScoutAddScouter();

        public WebReqScoutAddScouter() : base("http://localhost:8013", "/aspx_Scout/ScoutAddScouter.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqScoutStart : WebRequestBase
    {
        public ReqScoutStart m_Content = new ReqScoutStart();

        public WebReqScoutStart() : base("http://localhost:8013", "/aspx_Scout/ScoutStart.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// ScoutStart and ScoutEnd each have their own page and body type, and nothing in these classes
    /// ties an end request to an earlier start.
    /// </summary>
    public class WebReqScoutEnd : WebRequestBase
    {
        public ReqScoutEnd m_Content = new ReqScoutEnd();

        public WebReqScoutEnd() : base("http://localhost:8013", "/aspx_Scout/ScoutEnd.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqScouterLevelUpStart : WebRequestBase
    {
        // The body is ReqScouterLevelupStart, not a type named after this request.
        public ReqScouterLevelupStart m_Content = new ReqScouterLevelupStart();

        /// <summary>
        /// The start and end of a scouter level up use separate body types on separate instances,
        /// so values set for the start are not seen by the end request.
        /// </summary>
        public WebReqScouterLevelUpStart() : base("http://localhost:8013", "/aspx_Scout/ScouterLevelUpStart.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqScouterLevelUpEnd : WebRequestBase
    {
        // The body is ReqScouterLevelupEnd, not a type named after this request.
        public ReqScouterLevelupEnd m_Content = new ReqScouterLevelupEnd();

        public WebReqScouterLevelUpEnd() : base("http://localhost:8013", "/aspx_Scout/ScouterLevelUpEnd.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
