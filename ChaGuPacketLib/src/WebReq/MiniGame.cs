/*
 * Each class here binds one mini game page to WebRequestBase with the same host, the POST method
 * and the same three remaining constructor values, so only the page path and the body differ
 * between them. A class that takes input keeps its body in a public m_Content field that callers
 * fill, and GetContentObject hands that field out as it stands. The host literal is repeated in
 * every constructor, so pointing at another server means editing each one.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the mini game pages (/aspx_MiniGame/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqChangeMiniGameKicker : WebRequestBase
    {
        /// <summary>
        /// Made along with the request, and nothing in this class resets it, so a reused instance
        /// keeps the values set earlier.
        /// </summary>
        public ReqChangeMiniGameKicker m_Content = new ReqChangeMiniGameKicker();

        public WebReqChangeMiniGameKicker() : base("http://localhost:8013", "/aspx_MiniGame/ChangeMiniGameKicker.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqStartMiniGame : WebRequestBase
    {
        public ReqStartMiniGame m_Content = new ReqStartMiniGame();

        public WebReqStartMiniGame() : base("http://localhost:8013", "/aspx_MiniGame/StartMiniGame.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqLevelUpMiniGameAbility : WebRequestBase
    {
        public ReqLevelUpMiniGameAbility m_Content = new ReqLevelUpMiniGameAbility();

        public WebReqLevelUpMiniGameAbility() : base("http://localhost:8013", "/aspx_MiniGame/LevelUpMiniGameAbility.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqMiniGameEnd : WebRequestBase
    {
        public ReqMiniGameEnd m_Content = new ReqMiniGameEnd();

        public WebReqMiniGameEnd() : base("http://localhost:8013", "/aspx_MiniGame/MiniGameEnd.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqLastFriendMiniGameResult : WebRequestBase
    {
        /// <summary>
        /// Declares no body field, so a caller can only choose to send this request and cannot set
        /// any values for this page.
        /// </summary>
        public WebReqLastFriendMiniGameResult() : base("http://localhost:8013", "/aspx_MiniGame/LastFriendMiniGameResult.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
