using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the golden goal pages (/aspx_GoldenGoal/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqLastGoldenGoalResult : WebRequestBase
    {
        public WebReqLastGoldenGoalResult() : base("http://localhost:8013", "/aspx_GoldenGoal/LastGoldenGoalResult.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
