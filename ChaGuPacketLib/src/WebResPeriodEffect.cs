/*
 * Returns two DateTime values, the receive dates for the gold buff and the ball buff.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResPeriodEffect : PacketLib.WebResultBase
    {
        public DateTime    m_tGoldBuffRecvDate;
        public DateTime    m_tChaguBallBuffRecvDate;
    }
}
