/*
 * Carries a list of banner strings, which stays null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInGameNoticeBanner : PacketLib.WebResultBase
    {
        public List<string> m_BannerList;
    }
}
