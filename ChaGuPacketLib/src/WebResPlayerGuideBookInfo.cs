/*
 * Carries a list of int player codes for the guide book.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResPlayerGuideBookInfo : PacketLib.WebResultBase
    {
        public List<int>  m_cPlayerCodeList;
    }
}
