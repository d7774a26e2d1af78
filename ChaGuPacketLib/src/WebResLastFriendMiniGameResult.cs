/*
 * Mirrors WebResLastFriendBLeagueResult field for field: a RewardRankInfo list, one RewardRankInfo
 * for the caller, and one REWARD_ITEM.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLastFriendMiniGameResult : PacketLib.WebResultBase
    {
        public List<PktStruct.RewardRankInfo> m_cMiniGameRankInfoList;
        public PktStruct.RewardRankInfo m_tMyRankInfo;
        public PktStruct.REWARD_ITEM m_tRewardItem;
    }
}
