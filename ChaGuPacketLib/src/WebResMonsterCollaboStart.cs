/*
 * Returns monster collaboration start data: grade and team index, the four final currency totals,
 * boost and random item lists, and used uniform and shoe values. This is the item set of
 * WebResGroupBattlePlayStart without team info or tactics.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResMonsterCollaboStart : PacketLib.WebResultBase
    {
        public byte     m_Grade;
        public int      m_nTeamIndex;
        public long     m_nFinalGold;
        public int      m_nFinalCash;
        public int      m_nFinalSocialCount;        
        public int      m_nFinalBallCount;
        public List<PktStruct.ITEM_CARD>    m_cListBoostItem;
        public List<PktStruct.ITEM_CARD>    m_cListRandomItem;
        public int      m_nUsedUniform;
        public int      m_nUsedShoes;
    }
}
