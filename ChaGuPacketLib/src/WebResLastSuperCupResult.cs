/*
 * Has the same rank, Int64 score and float rate as WebResLastGoldenGoalResult, but holds a list of
 * REWARD_ITEM entries instead of one.
 */
using System;
using System.Collections.Generic;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLastSuperCupResult : PacketLib.WebResultBase
    {
        public int               nMyRank;
        public Int64             nScore;
        public float             fRankRate;
        public List<PktStruct.REWARD_ITEM>  m_cRewardItemList;
    }
}
