/*
 * Returns a unique ID, an int code and an int fail count.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLevelUpFailCount : PacketLib.WebResultBase
    {
        public long m_nUniqueID;
        public int m_nCode;
        public int m_nFailCount;
    }
}
