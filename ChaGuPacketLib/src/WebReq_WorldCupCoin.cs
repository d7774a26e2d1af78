/*
 * Request for the world-cup coin endpoint, with POST and fixed settings. It has no content, so
 * GetContentObject returns null.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public class WebReq_WorldCupCoin : WebRequestBase
    {
        public WebReq_WorldCupCoin() : base("http://localhost:8013", "/aspx_WorldCup/WorldCupCoin.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
