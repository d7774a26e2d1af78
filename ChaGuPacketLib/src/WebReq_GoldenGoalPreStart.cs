/*
 * Request for the golden-goal pre-start endpoint, with a fixed path and POST. It carries no
 * content object, so GetContentObject returns null.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public  class WebReq_GoldenGoalPreStart : WebRequestBase
    {

        // 생성자
        public WebReq_GoldenGoalPreStart() : base("http://localhost:8013", "/aspx_GoldenGoal/GoldenGoalPreStart.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
