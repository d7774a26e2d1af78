/*
 * Defines the requests for start-up, login, certification, team naming and creation, account
 * withdrawal, logout and session pages as WebRequestBase subclasses that differ only in page path,
 * body type and, for seven of them, a WebPID. A request with a body owns one m_Content instance
 * created with it, which the caller fills and GetContentObject returns as it stands. WebPID is a
 * plain property, not an override, so a WebRequestBase-typed reference does not reach it; the id
 * is read through the concrete class. Each WebPID value matches the PROTOCOL_ID entry named after
 * its call.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;
using ChaGuPacketLib.Msg;

// Requests of the start-up, account and session pages (/aspx_common/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqClientVersion : WebRequestBase
    {
        public WebReqClientVersion() : base("http://localhost:8013", "/aspx_common/ClientVersion.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    /// <summary>
    /// The login body lives in m_Content from construction, so the caller fills ReqLogin's fields
    /// on this instance rather than building a new body.
    /// </summary>
    public class WebReqLogin : WebRequestBase
    {
        public ReqLogin m_Content = new ReqLogin();

        public WebReqLogin() : base("http://localhost:8013", "/aspx_common/Login.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqCert : WebRequestBase
    {
        // The body is ReqCertValue, not a type named after this request.
        public ReqCertValue m_Content = new ReqCertValue();

        public WebReqCert() : base("http://localhost:8013", "/aspx_common/Cert.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqPCID : WebRequestBase
    {
        public WebReqPCID() : base("http://localhost:8013", "/aspx_common/PCID.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqMyTeam : WebRequestBase
    {
        public WebReqMyTeam() : base("http://localhost:8013", "/aspx_common/MyTeam.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    /// <summary>
    /// Checking a name and creating it are separate pages with separate bodies; nothing in this
    /// class passes the checked name on to WebReqCreateTeamName.
    /// </summary>
    public class WebReqCheckTeamName : WebRequestBase
    {
        public ReqCheckTeamName m_Content = new ReqCheckTeamName();

        public WebReqCheckTeamName() : base("http://localhost:8013", "/aspx_common/CheckTeamName.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqCreateTeamName : WebRequestBase
    {
        public ReqCreateTeamName m_Content = new ReqCreateTeamName();

        public WebReqCreateTeamName() : base("http://localhost:8013", "/aspx_common/CreateTeamName.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// Creating the team is a third request with its own ReqCreateTeam body, apart from both team
    /// name requests above.
    /// </summary>
    public class WebReqCreateTeam : WebRequestBase
    {
        public ReqCreateTeam m_Content = new ReqCreateTeam();

        public WebReqCreateTeam() : base("http://localhost:8013", "/aspx_common/CreateTeam.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqWithDraw : WebRequestBase
    {
        public ReqWithDraw m_Content = new ReqWithDraw();

        public WebReqWithDraw() : base("http://localhost:8013", "/aspx_common/WithDraw.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// Cancelling a withdrawal uses a ReqCancelWithDraw body distinct from the ReqWithDraw body, so
    /// each of the two requests is filled on its own.
    /// </summary>
    public class WebReqCancelWithDraw : WebRequestBase
    {
        public ReqCancelWithDraw m_Content = new ReqCancelWithDraw();

        public WebReqCancelWithDraw() : base("http://localhost:8013", "/aspx_common/CancelWithDraw.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqLogOut : WebRequestBase
    {
        public WebReqLogOut() : base("http://localhost:8013", "/aspx_common/LogOut.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqTimeSync : WebRequestBase
    {
        public WebReqTimeSync() : base("http://localhost:8013", "/aspx_common/TimeSync.aspx", false, "POST", 1, 20f)
        {
        }

        /// <summary>
        /// Returns 15 when read through a WebReqTimeSync reference; the request itself sends no
        /// body.
        /// </summary>
        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_TIME_SYNC; }
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqDetailTeamInfo_V2 : WebRequestBase
    {
        // The body is ReqDetailTeamInfo, not a type named after this request.
        public ReqDetailTeamInfo m_Content = new ReqDetailTeamInfo();

        /// <summary>
        /// The class and page carry the _V2 suffix while the body type does not, so
        /// ReqDetailTeamInfo is what a caller fills for this page.
        /// </summary>
        public WebReqDetailTeamInfo_V2() : base("http://localhost:8013", "/aspx_common/DetailTeamInfo_V2.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqFriend : WebRequestBase
    {
        public ReqFriend m_Content = new ReqFriend();

        public WebReqFriend() : base("http://localhost:8013", "/aspx_common/Friend.aspx", false, "POST", 1, 20f)
        {
        }

        /// <summary>
        /// Returns 67 when read through a WebReqFriend reference.
        /// </summary>
        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_FRIEND; }
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqNotJoinFriend : WebRequestBase
    {
        // The body is ReqFriend, not a type named after this request.
        public ReqFriend m_Content = new ReqFriend();

        /// <summary>
        /// Shares the ReqFriend body type with WebReqFriend, so the page path and the WebPID below
        /// are what keep the two calls apart.
        /// </summary>
        public WebReqNotJoinFriend() : base("http://localhost:8013", "/aspx_common/NotJoinFriend.aspx", false, "POST", 1, 20f)
        {
        }

        /// <summary>
        /// Returns 76, not WebReqFriend's 67, so the two answers are filed under different ids even
        /// though the bodies have the same type.
        /// </summary>
        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_NOT_JOIN_FRIEND_INFO; }
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqRechargeBallPoint : WebRequestBase
    {
        public WebReqRechargeBallPoint() : base("http://localhost:8013", "/aspx_common/RechargeBallPoint.aspx", false, "POST", 1, 20f)
        {
        }

        /// <summary>
        /// Returns 14; with no body, the page path and this id are all that identify the recharge
        /// call.
        /// </summary>
        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_RECHARGE_BALLPOINT; }
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqConnectRewardInConnected : WebRequestBase
    {
        public WebReqConnectRewardInConnected() : base("http://localhost:8013", "/aspx_common/ConnectRewardInConnected.aspx", false, "POST", 1, 20f)
        {
        }

        /// <summary>
        /// Returns 16 when read through a WebReqConnectRewardInConnected reference.
        /// </summary>
        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_CONNECT_REWARD_INCONNECTED; }
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    /// <summary>
    /// ConditionRefresh and ConditionRefreshWheneverGameEnd both send no body, so they differ only
    /// in page path and in their ids, 18 and 19.
    /// </summary>
    public class WebReqConditionRefresh : WebRequestBase
    {
        public WebReqConditionRefresh() : base("http://localhost:8013", "/aspx_common/ConditionRefresh.aspx", false, "POST", 1, 20f)
        {
        }

        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_CONDITION_REFRESH; }
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqConditionRefreshWheneverGameEnd : WebRequestBase
    {
        public WebReqConditionRefreshWheneverGameEnd() : base("http://localhost:8013", "/aspx_common/ConditionRefreshWheneverGameEnd.aspx", false, "POST", 1, 20f)
        {
        }

        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_CONDITION_REFRESH_WHENEVER_GAME_END; }
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqInGameNoticeBanner : WebRequestBase
    {
        public WebReqInGameNoticeBanner() : base("http://localhost:8013", "/aspx_common/InGameNoticeBanner.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    /// <summary>
    /// PeriodEffect is the only request between the notice banner and the register requests that
    /// carries a body.
    /// </summary>
    public class WebReqPeriodEffect : WebRequestBase
    {
        public ReqPeriodEffect m_Content = new ReqPeriodEffect();

        public WebReqPeriodEffect() : base("http://localhost:8013", "/aspx_common/PeriodEffect.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqRegisterChattingCache : WebRequestBase
    {
        public WebReqRegisterChattingCache() : base("http://localhost:8013", "/aspx_common/RegisterChattingCache.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    /// <summary>
    /// Of the two register requests, only RegisterRankServer carries a body; RegisterChattingCache
    /// above sends none.
    /// </summary>
    public class WebReqRegisterRankServer : WebRequestBase
    {
        public ReqRegisterRankServer m_Content = new ReqRegisterRankServer();

        public WebReqRegisterRankServer() : base("http://localhost:8013", "/aspx_common/RegisterRankServer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
