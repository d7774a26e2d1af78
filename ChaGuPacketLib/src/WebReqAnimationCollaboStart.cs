/*
 * Request for the animation-collaboration start endpoint. Its fixed address, path and POST go to
 * the base class, and GetContentObject returns the m_Content instance created with this object.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public class WebReqAnimationCollaboStart : WebRequestBase
    {
        public ReqAnimationCollaboStart m_Content = new ReqAnimationCollaboStart();
        
        // 생성자
        public WebReqAnimationCollaboStart() : base("http://localhost:8013", "/aspx_Collabo/AnimationCollaboStart.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
