/*
 * Request for the endpoint that saves the player-card lock list. The constructor passes a fixed
 * path and POST, and GetContentObject returns m_Content, the lock-list object created with this
 * request.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    public  class WebReq_SavePlayerCardLockList : WebRequestBase
    {
        public ReqPlayerCardLockList   m_Content        = new ReqPlayerCardLockList();

        // 생성자
        public WebReq_SavePlayerCardLockList() : base("http://localhost:8013", "/aspx_TeamManage/SavePlayerCardLockList.aspx",
            false, "POST", 1, 20f)
        {

        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
