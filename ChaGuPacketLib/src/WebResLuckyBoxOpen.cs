/*
 * Returns final gold and cash, the rewarded item card and the LUCKY_BOX_INFO. Social and ball
 * totals are not included.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLuckyBoxOpen : PacketLib.WebResultBase
    {
        public long m_nFinalGold;
        public int m_nFinalCash;
        public PktStruct.ITEM_CARD m_tRewardItem;
        public PktStruct.LUCKY_BOX_INFO m_tLuckyBoxInfo;
    }
}
