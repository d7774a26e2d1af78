/*
 * Carries one int field, m_nOpenPlayerCode.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResOpenTodayPack : PacketLib.WebResultBase
    {
        public int m_nOpenPlayerCode;
    }
}
