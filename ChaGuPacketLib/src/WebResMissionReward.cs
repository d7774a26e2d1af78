/*
 * Returns a list of MISSION_REWARD entries alongside the four final currency totals, gold as a
 * long and the other three as ints.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResMissionReward : PacketLib.WebResultBase
    {
        public List<PktStruct.MISSION_REWARD> m_cMissionRewardList;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
    }
}
