/*
 * Defines one WebRequestBase subclass for each battle league page, covering group and friend
 * battles from info and history through play start, booster use, stop and end. Every constructor
 * hands the base the same server root, the method "POST" and the same trailing arguments, so the
 * page path is what sets one request apart from another. A request that sends data owns an
 * m_Content body created with it, and GetContentObject returns that field as it stands. Only
 * WebReqLastGroupBLeagueResult also reports a PROTOCOL_ID through WebPID.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;
using ChaGuPacketLib.Msg;

// Requests of the group and friend battle league pages (/aspx_BattleLeague/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    /// <summary>
    /// The trailing arguments false, 1 and 20f are the same in every request of this file and of
    /// the other request files here, so changing them for one page means changing only that
    /// constructor.
    /// </summary>
    public class WebReqCurGroupBLeagueInfo : WebRequestBase
    {
        public WebReqCurGroupBLeagueInfo() : base("http://localhost:8013", "/aspx_BattleLeague/CurGroupBLeagueInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqBattleLeagueHistory : WebRequestBase
    {
        public WebReqBattleLeagueHistory() : base("http://localhost:8013", "/aspx_BattleLeague/BattleLeagueHistory.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqStopPlay : WebRequestBase
    {
        /// <summary>
        /// The request builds its own body, so m_Content is not null unless a caller assigns null
        /// to this public field; a caller sets the body's fields before GetContentObject is read.
        /// </summary>
        public ReqStopPlay m_Content = new ReqStopPlay();

        public WebReqStopPlay() : base("http://localhost:8013", "/aspx_BattleLeague/StopPlay.aspx", false, "POST", 1, 20f)
        {
        }

        /// <summary>
        /// Returns m_Content as it stands at the moment of the call, typed as Object, so what the
        /// caller wrote into the body is what the caller of GetContentObject gets back.
        /// </summary>
        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqUseInGameBooster : WebRequestBase
    {
        public ReqUseInGameBooster m_Content = new ReqUseInGameBooster();

        public WebReqUseInGameBooster() : base("http://localhost:8013", "/aspx_BattleLeague/UseInGameBooster.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqFriendBattlePlayStart : WebRequestBase
    {
        public ReqFriendBattlePlayStart m_Content = new ReqFriendBattlePlayStart();

        public WebReqFriendBattlePlayStart() : base("http://localhost:8013", "/aspx_BattleLeague/FriendBattlePlayStart.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqGroupBattlePlayStart : WebRequestBase
    {
        public ReqGroupBattlePlayStart m_Content = new ReqGroupBattlePlayStart();

        public WebReqGroupBattlePlayStart() : base("http://localhost:8013", "/aspx_BattleLeague/GroupBattlePlayStart.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqEndFriendBattlePlay : WebRequestBase
    {
        // The body is ReqEndBattlePlay, not a type named after this request.
        public ReqEndBattlePlay m_Content = new ReqEndBattlePlay();

        /// <summary>
        /// EndFriendBattlePlay and EndGroupBattlePlay share one body type, so the page path passed
        /// here is the only thing that tells the two endings apart.
        /// </summary>
        public WebReqEndFriendBattlePlay() : base("http://localhost:8013", "/aspx_BattleLeague/EndFriendBattlePlay.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqEndGroupBattlePlay : WebRequestBase
    {
        // The body is ReqEndBattlePlay, not a type named after this request.
        public ReqEndBattlePlay m_Content = new ReqEndBattlePlay();

        public WebReqEndGroupBattlePlay() : base("http://localhost:8013", "/aspx_BattleLeague/EndGroupBattlePlay.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqGroupBattleWinningStreak : WebRequestBase
    {
        public ReqGroupBattleWinningStreak m_Content = new ReqGroupBattleWinningStreak();

        public WebReqGroupBattleWinningStreak() : base("http://localhost:8013", "/aspx_BattleLeague/GroupBattleWinningStreak.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqLastGroupBLeagueResult : WebRequestBase
    {
        public WebReqLastGroupBLeagueResult() : base("http://localhost:8013", "/aspx_BattleLeague/LastGroupBLeagueResult.aspx", false, "POST", 1, 20f)
        {
        }

        /// <summary>
        /// Declared without override, so a call through a WebRequestBase-typed reference does not
        /// reach this getter; read through this class it returns 78.
        /// </summary>
        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_LAST_GROUP_B_LEAGUE_RESULT; }
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
