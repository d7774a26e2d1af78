/*
 * Request for the animation-collaboration end endpoint. The constructor passes a fixed base
 * address, path, POST and fixed settings to the base class, and GetContentObject returns
 * m_Content.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public class WebReqAnimationCollaboEnd : WebRequestBase
    {
        public ReqAnimationCollaboEnd m_Content = new ReqAnimationCollaboEnd();
        
        // 생성자
        public WebReqAnimationCollaboEnd() : base("http://localhost:8013", "/aspx_Collabo/AnimationCollaboEnd.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
