/*
 * Request for the world-cup start endpoint, with a fixed path and POST. GetContentObject returns
 * the m_Content instance created with this object.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public class WebReq_WorldCupStart : WebRequestBase
    {
        public Req_WorldCupStart m_Content = new Req_WorldCupStart();
        // 생성자
        public WebReq_WorldCupStart() : base("http://localhost:8013", "/aspx_WorldCup/WorldCupStart.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

}
