/*
 * Request for the golden-goal end endpoint, with POST and fixed settings passed to the base class.
 * GetContentObject returns the m_Content instance created with this object.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public  class WebReq_GoldenGoalEnd : WebRequestBase
    {
        public Req_GoldenGoalEnd   m_Content        = new Req_GoldenGoalEnd();

        // 생성자
        public WebReq_GoldenGoalEnd() : base("http://localhost:8013", "/aspx_GoldenGoal/GoldenGoalEnd.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
