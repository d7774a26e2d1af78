/*
 * Carries one Int64 value, m_nPC_ID.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResPCID : PacketLib.WebResultBase
    {
        public Int64             m_nPC_ID;
    }
}
