/*
 * Group battle start result carrying the four final currency totals, boost and random item lists,
 * team info, used uniform and shoe values, and tactic presets.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResGroupBattlePlayStart : PacketLib.WebResultBase
    {
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
        public List<PktStruct.ITEM_CARD> m_cListBoostItem;
        public List<PktStruct.ITEM_CARD> m_cListRandomItem;
        public PktStruct.BattlePlayTeamInfo m_tTeamInfo;
        public int m_nUsedUniform;
        public int m_nUsedShoes;
        /// <summary>
        /// A byte here, while WebResLoadTactics declares its existTactics as SByte.
        /// </summary>
        public byte existTactics;
        public PktStruct.TacticPresets m_tTacticPresets;
    }
}
