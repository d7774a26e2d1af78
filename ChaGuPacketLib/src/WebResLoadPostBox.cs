/*
 * Returns a page number and the POST_DATA list for that page.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLoadPostBox : PacketLib.WebResultBase
    {
        public int m_nPage;
        public List<PktStruct.POST_DATA> m_cPostList;
    }
}
