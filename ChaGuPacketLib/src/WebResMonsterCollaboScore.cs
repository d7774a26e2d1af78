/*
 * Carries one int, the monster collaboration score.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResMonsterCollaboScore : PacketLib.WebResultBase
    {
        public int      m_nMonsterCollaboScore;
    }
}
