/*
 * Returns the final ball count and the DateTime of the last ball point receipt.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRechargeBallPoint : PacketLib.WebResultBase
    {
        public int m_nFinalBallCount;
        public DateTime m_tLastBallPointRecvDate;
    }
}
