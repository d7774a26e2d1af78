/*
 * Returns a list of SendSocialPointInfo entries with the special mode ticket count, last receive
 * date and limit, the same three ticket fields as WebResRechargeSpecialModeTicket.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRequestSpecialModeTicket : PacketLib.WebResultBase
    {
        public List<PktStruct.SendSocialPointInfo> m_cSendSocialPointInfoLIst;
        public int m_nFinalSpecialModeTicket;
        public DateTime m_tLastSpcialModeTicketRecvDate;
        public int m_nFinalSpecialModeTicketLimit;
    }
}
