/*
 * Request for the world-cup end endpoint, with a fixed path and POST. GetContentObject returns the
 * same m_Content instance created with this object.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public class WebReq_WorldCupEnd : WebRequestBase
    {
        public Req_WorldCupEnd m_Content = new Req_WorldCupEnd();
        // 생성자
        public WebReq_WorldCupEnd() : base("http://localhost:8013", "/aspx_WorldCup/WorldCupEnd.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

}
