/*
 * Carries a list of int player codes, the same field as WebResPlayerGuideBookInfo.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResPlayerGuideBookUpdate : PacketLib.WebResultBase
    {
        public List<int>  m_cPlayerCodeList;
    }
}
