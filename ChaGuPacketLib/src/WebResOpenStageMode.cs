/*
 * Carries one int field, the final social count.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResOpenStageMode : PacketLib.WebResultBase
    {
        public int m_nFinalSocialCount;
    }
}
