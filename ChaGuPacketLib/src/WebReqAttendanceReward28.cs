/*
 * Request for the 28-variant attendance-reward endpoint, with POST and fixed settings. It carries
 * no content object, so GetContentObject returns null.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public class WebReqAttendanceReward28 : WebRequestBase
    {
        // 생성자
        public WebReqAttendanceReward28() : base("http://localhost:8013", "/aspx_Event/AttendanceReward28.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
