/*
 * Returns an SByte existTactics flag, ranging from -128 to 127, and a list of TacticPresets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLoadTactics : PacketLib.WebResultBase
    {
        public SByte existTactics;
        public List<PktStruct.TacticPresets> m_TacticList;
    }
}
