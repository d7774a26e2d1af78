/*
 * Each single league page is bound to WebRequestBase with the same host, POST and the same
 * remaining settings. The start, end and return to lobby requests carry bodies held in m_Content
 * and handed out by GetContentObject, while the info, best player and initialize requests carry
 * none. Each class is independent, so the start and end bodies of one play are filled separately.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the single league pages (/aspx_SingleLeague/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqSingleLeagueInfo : WebRequestBase
    {
        public WebReqSingleLeagueInfo() : base("http://localhost:8013", "/aspx_SingleLeague/SingleLeagueInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqSLeagueBestPlayer : WebRequestBase
    {
        public WebReqSLeagueBestPlayer() : base("http://localhost:8013", "/aspx_SingleLeague/SLeagueBestPlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqStartSinglePlay : WebRequestBase
    {
        public ReqStartSinglePlay m_Content = new ReqStartSinglePlay();

        public WebReqStartSinglePlay() : base("http://localhost:8013", "/aspx_SingleLeague/StartSinglePlay.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqEndSinglePlay : WebRequestBase
    {
        public ReqEndSinglePlay m_Content = new ReqEndSinglePlay();

        /// <summary>
        /// The end body is a separate instance from the start body, so values from the start
        /// request are not copied over.
        /// </summary>
        public WebReqEndSinglePlay() : base("http://localhost:8013", "/aspx_SingleLeague/EndSinglePlay.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqReturnSingleLobby : WebRequestBase
    {
        /// <summary>
        /// Sent with its own body, which must be filled before GetContentObject is called.
        /// </summary>
        public ReqReturnSingleLobby m_Content = new ReqReturnSingleLobby();

        public WebReqReturnSingleLobby() : base("http://localhost:8013", "/aspx_SingleLeague/ReturnSingleLobby.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqInitlalizeSingleLeague : WebRequestBase
    {
        /// <summary>
        /// The path keeps the spelling InitlalizeSingleLeague used by the class, and renaming the
        /// class leaves the path unchanged.
        /// </summary>
        public WebReqInitlalizeSingleLeague() : base("http://localhost:8013", "/aspx_SingleLeague/InitlalizeSingleLeague.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
