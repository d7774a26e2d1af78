/*
 * Returns the item cards from an opened pack, an int pack code, and the four final currency totals
 * with gold as a long.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResOpenItemPack : PacketLib.WebResultBase
    {
        public List<PktStruct.ITEM_CARD> m_cItemCardList;
        public int m_nOpenPackCode;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
    }
}
