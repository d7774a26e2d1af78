/*
 * Request for the golden-goal start endpoint. The constructor passes a fixed path and POST, and
 * GetContentObject returns the m_Content instance created with this object.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public  class WebReq_GoldenGoalStart : WebRequestBase
    {
        public Req_GoldenGoalStart   m_Content        = new Req_GoldenGoalStart();

        // 생성자
        public WebReq_GoldenGoalStart() : base("http://localhost:8013", "/aspx_GoldenGoal/GoldenGoalStart.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
