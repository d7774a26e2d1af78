/*
 * Returns a PLAYER_CARD, an ABILITY_POINT named m_tAddAbility, and a PLAYER_PLUS_ABILITY.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRentRepresentPlayer : PacketLib.WebResultBase
    {
        public PktStruct.PLAYER_CARD m_tPlayerCard;
        public PktStruct.ABILITY_POINT m_tAddAbility;
        public PktStruct.PLAYER_PLUS_ABILITY m_tPlusAbility;
    }
}
