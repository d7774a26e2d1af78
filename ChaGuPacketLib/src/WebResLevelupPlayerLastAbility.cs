/*
 * Returns a BaseCard struct and an ABILITY_POINT struct named m_AbilityPoint.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLevelupPlayerLastAbility : PacketLib.WebResultBase
    {
        public PktStruct.BaseCard m_tBaseCard;
        public PktStruct.ABILITY_POINT m_AbilityPoint;
    }
}
