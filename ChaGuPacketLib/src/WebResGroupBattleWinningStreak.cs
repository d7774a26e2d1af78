/*
 * Exposes auto-properties rather than public fields: a winning-streak count, a list of reward item
 * cards, and a list of long values named PaidList.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResGroupBattleWinningStreak : PacketLib.WebResultBase
    {
        public int WinningStreak { get; set; }
        public List<PktStruct.ITEM_CARD> RewardList { get; set; }
        public List<long> PaidList { get; set; }
    }
}
