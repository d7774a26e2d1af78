/*
 * Request/result pair for detailed player info. The request exposes its ReqDetailPlayerInfo
 * payload through GetContentObject, and the result returns a PLAYER_CARD together with an
 * ABILITY_POINT value.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.PktExt
{
    public class WebReqDetailPlayerInfo : WebRequestBase
    {
        public Content.ReqDetailPlayerInfo m_Content = new Content.ReqDetailPlayerInfo();
        public WebReqDetailPlayerInfo() : base("http://localhost:8013", "/aspx_common/DetailPlayerInfo.aspx", false, "POST", 1, 20)
        {
        }
        public override object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebResDetailPlayerInfo : WebResultBase
    {
        public PLAYER_CARD m_tPlayerCard;
        public ABILITY_POINT m_tAddAbility;
    }
}
