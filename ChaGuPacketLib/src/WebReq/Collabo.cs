/*
 * Defines the collaboration mode requests: a score query that sends no body, and start and end
 * requests that each carry their own body object, all posted to the same server root with the same
 * base arguments.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the collaboration modes pages (/aspx_Collabo/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqMonsterCollaboScore : WebRequestBase
    {
        public WebReqMonsterCollaboScore() : base("http://localhost:8013", "/aspx_Collabo/MonsterCollaboScore.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqMonsterCollaboStart : WebRequestBase
    {
        public ReqMonsterCollaboStart m_Content = new ReqMonsterCollaboStart();

        public WebReqMonsterCollaboStart() : base("http://localhost:8013", "/aspx_Collabo/MonsterCollaboStart.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// The end request holds a ReqMonsterCollaboEnd body separate from the start body, so nothing
    /// set on the start request carries over here.
    /// </summary>
    public class WebReqMonsterCollaboEnd : WebRequestBase
    {
        public ReqMonsterCollaboEnd m_Content = new ReqMonsterCollaboEnd();

        public WebReqMonsterCollaboEnd() : base("http://localhost:8013", "/aspx_Collabo/MonsterCollaboEnd.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
