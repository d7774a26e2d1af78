/*
 * Like WebResLuckyBoxOpen without the reward item: final gold, final cash and the LUCKY_BOX_INFO.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLuckyBoxReset : PacketLib.WebResultBase
    {
        public long m_nFinalGold;
        public int m_nFinalCash;
        public PktStruct.LUCKY_BOX_INFO m_tLuckyBoxInfo;
    }
}
