/*
 * Wraps one LUCKY_BOX_INFO struct.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLuckyBoxInfo : PacketLib.WebResultBase
    {
        public PktStruct.LUCKY_BOX_INFO m_tLuckyBoxInfo;
    }
}
