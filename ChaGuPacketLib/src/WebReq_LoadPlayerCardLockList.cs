/*
 * Request for the endpoint that loads the player-card lock list, with POST and fixed settings. It
 * has no content object, so GetContentObject returns null.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public class WebReq_LoadPlayerCardLockList : WebRequestBase
    {
        // 생성자
        public WebReq_LoadPlayerCardLockList() : base("http://localhost:8013", "/aspx_TeamManage/LoadPlayerCardLockList.aspx",
            false, "POST", 1, 20f)
        {
            
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }
}
