/*
 * Carries only the four final currency totals, gold as a long and the other three as ints.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLevelUpMiniGameAbility : PacketLib.WebResultBase
    {
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
    }
}
