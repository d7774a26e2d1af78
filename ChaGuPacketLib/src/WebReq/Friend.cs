/*
 * Defines the friend requests: in-game friend info, request, receive, delete and search, social
 * point sending, invitations, an invite reward and the invite point pages. Each request that sends
 * data owns a body object in m_Content, created with it and returned as it stands by
 * GetContentObject, so a caller fills the body before that call. All post to the same server root
 * with the same base arguments, and none of them reports a WebPID.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the friends and invitations pages (/aspx_Friend/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    /// <summary>
    /// Info, request, receive, delete and search each hold their own body type, so each in-game
    /// friend call is filled separately.
    /// </summary>
    public class WebReqInGameFriendInfo : WebRequestBase
    {
        public ReqInGameFriendInfo m_Content = new ReqInGameFriendInfo();

        public WebReqInGameFriendInfo() : base("http://localhost:8013", "/aspx_Friend/InGameFriendInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqInGameFriendReq : WebRequestBase
    {
        public ReqInGameFriendReq m_Content = new ReqInGameFriendReq();

        public WebReqInGameFriendReq() : base("http://localhost:8013", "/aspx_Friend/InGameFriendReq.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqInGameFriendRecv : WebRequestBase
    {
        public ReqInGameFriendRecv m_Content = new ReqInGameFriendRecv();

        public WebReqInGameFriendRecv() : base("http://localhost:8013", "/aspx_Friend/InGameFriendRecv.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqInGameFriendDel : WebRequestBase
    {
        public ReqInGameFriendDel m_Content = new ReqInGameFriendDel();

        public WebReqInGameFriendDel() : base("http://localhost:8013", "/aspx_Friend/InGameFriendDel.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqInGameFriendSearch : WebRequestBase
    {
        public ReqInGameFriendSearch m_Content = new ReqInGameFriendSearch();

        public WebReqInGameFriendSearch() : base("http://localhost:8013", "/aspx_Friend/InGameFriendSearch.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// Reusing one WebReqSendSocialPoint object keeps whatever m_Content held from its last use, so
    /// a caller resets the body's fields for each send.
    /// </summary>
    public class WebReqSendSocialPoint : WebRequestBase
    {
        public ReqSendSocialPoint m_Content = new ReqSendSocialPoint();

        public WebReqSendSocialPoint() : base("http://localhost:8013", "/aspx_Friend/SendSocialPoint.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqInviteKakaoFriend : WebRequestBase
    {
        // The body is ReqInviteFriend, not a type named after this request.
        public ReqInviteFriend m_Content = new ReqInviteFriend();

        public WebReqInviteKakaoFriend() : base("http://localhost:8013", "/aspx_Friend/InviteKakaoFriend.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// The invite reward has a body type of its own, separate from the ReqInviteFriend body the
    /// invite request above sends.
    /// </summary>
    public class WebReqRequestFacebookInviteReward : WebRequestBase
    {
        public ReqRequestFacebookInviteReward m_Content = new ReqRequestFacebookInviteReward();

        public WebReqRequestFacebookInviteReward() : base("http://localhost:8013", "/aspx_Friend/RequestFacebookInviteReward.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// Reading and using the invite point are two pages that send no body, so neither request names
    /// an amount from this side.
    /// </summary>
    public class WebReqInviteFriendPoint : WebRequestBase
    {
        public WebReqInviteFriendPoint() : base("http://localhost:8013", "/aspx_Friend/InviteFriendPoint.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqInviteFriendPointUse : WebRequestBase
    {
        public WebReqInviteFriendPointUse() : base("http://localhost:8013", "/aspx_Friend/InviteFriendPointUse.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
