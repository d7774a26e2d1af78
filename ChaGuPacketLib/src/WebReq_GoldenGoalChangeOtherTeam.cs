/*
 * Request for the golden-goal change-other-team endpoint. GetContentObject returns the single
 * m_Content instance created with this object, so any field set on m_Content is what it returns.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public  class WebReq_GoldenGoalChangeOtherTeam : WebRequestBase
    {
        public Req_GoldenGoalChangeOtherTeam   m_Content        = new Req_GoldenGoalChangeOtherTeam();

        // 생성자
        public WebReq_GoldenGoalChangeOtherTeam() : base("http://localhost:8013", "/aspx_GoldenGoal/GoldenGoalChangeOtherTeam.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
