/*
 * Defines the live battle requests: an info query that sends no body, then prepare, confirm, start
 * and end requests that each hold a body object in m_Content. All post to the same server root
 * with the same base arguments, and GetContentObject returns the body as it stands.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the live battle pages (/aspx_LiveBattle/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqLiveBattleInfo : WebRequestBase
    {
        public WebReqLiveBattleInfo() : base("http://localhost:8013", "/aspx_LiveBattle/LiveBattleInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    /// <summary>
    /// Prepare, confirm, start and end each keep a separate body object, so data set on one request
    /// is not seen by the others.
    /// </summary>
    public class WebReqPrepareLiveBattle : WebRequestBase
    {
        public ReqPrepareLiveBattle m_Content = new ReqPrepareLiveBattle();

        public WebReqPrepareLiveBattle() : base("http://localhost:8013", "/aspx_LiveBattle/PrepareLiveBattle.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqConfirmLiveBattle : WebRequestBase
    {
        public ReqConfirmLiveBattle m_Content = new ReqConfirmLiveBattle();

        public WebReqConfirmLiveBattle() : base("http://localhost:8013", "/aspx_LiveBattle/ConfirmLiveBattle.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqStartLiveBattle : WebRequestBase
    {
        public ReqStartLiveBattle m_Content = new ReqStartLiveBattle();

        public WebReqStartLiveBattle() : base("http://localhost:8013", "/aspx_LiveBattle/StartLiveBattle.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// The body here is ReqEndLiveBattle, not the ReqEndBattlePlay body that both battle league end
    /// requests share.
    /// </summary>
    public class WebReqEndLiveBattle : WebRequestBase
    {
        public ReqEndLiveBattle m_Content = new ReqEndLiveBattle();

        public WebReqEndLiveBattle() : base("http://localhost:8013", "/aspx_LiveBattle/EndLiveBattle.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
