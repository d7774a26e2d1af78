/*
 * Returns the long numbers of removed posts, the received item cards and player cards, the four
 * final currency totals, and the special mode ticket count, last receive date and limit.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRecvPostItem : PacketLib.WebResultBase
    {
        public List<long> m_cRemovedPostNoList;
        public List<PktStruct.ITEM_CARD> m_cRecvItemList;
        public List<PktStruct.PLAYER_CARD> m_cRecvPlayerCardList;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
        public int m_nFinalSpecialModeTicket;
        public DateTime m_tLastSpcialModeTicketRecvDate;
        public int m_nFinalSpecialModeTicketLimit;
    }
}
