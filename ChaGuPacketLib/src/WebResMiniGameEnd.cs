/*
 * Returns a MINIGAME_BASE_REWARD struct and the four final currency totals, gold as a long and the
 * other three as ints.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResMiniGameEnd : PacketLib.WebResultBase
    {
        public PktStruct.MINIGAME_BASE_REWARD m_tMiniGameBaseReward;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
    }
}
