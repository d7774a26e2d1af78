/*
 * Request for the golden-goal info endpoint. The constructor passes a fixed path and POST, and
 * GetContentObject hands back the same m_Content instance each call.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public  class WebReq_GoldenGoalInfo : WebRequestBase
    {
        public Req_GoldenGoalInfo   m_Content        = new Req_GoldenGoalInfo();

        // 생성자
        public WebReq_GoldenGoalInfo() : base("http://localhost:8013", "/aspx_GoldenGoal/GoldenGoalInfo.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
