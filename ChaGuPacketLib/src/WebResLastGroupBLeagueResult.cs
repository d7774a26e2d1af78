/*
 * Returns a byte grade, an int rank and win point, a list of BGroupTeamRankInfo entries, and one
 * REWARD_ITEM.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLastGroupBLeagueResult : PacketLib.WebResultBase
    {
        public byte m_nGrade;
        public int m_nRank;
        public int m_nWinPoint;
        public List<PktStruct.BGroupTeamRankInfo> m_cBGroupTeamRankList;
        public PktStruct.REWARD_ITEM m_tRewardItem;
    }
}
