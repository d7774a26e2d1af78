/*
 * Returns the final special mode ticket count, its last receive date and its limit, then the four
 * final currency totals with gold as a long.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRechargeSpecialModeTicket : PacketLib.WebResultBase
    {
        public int m_nFinalSpecialModeTicket;
        public DateTime m_tLastSpcialModeTicketRecvDate;
        public int m_nFinalSpecialModeTicketLimit;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
    }
}
