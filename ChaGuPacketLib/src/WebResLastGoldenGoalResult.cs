/*
 * Returns a rank, a 64-bit score, a float rank rate and a single REWARD_ITEM.
 */
using System;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLastGoldenGoalResult : PacketLib.WebResultBase
    {
        public int               nMyRank;
        public Int64             nScore;
        public float             fRankRate;
        public PktStruct.REWARD_ITEM  m_tRewardItem;
    }
}
