/*
 * Returns a player's unique ID, byte level, experience, ability points and plus-ability points,
 * and carries no currency totals.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLevelInitialize : PacketLib.WebResultBase
    {
        public long m_nUniqueID;
        public byte m_nLevel;
        public int m_nExp;
        public PktStruct.ABILITY_POINT m_tAbilityPoint;
        public PktStruct.PLAYER_PLUS_ABILITY m_tPlusAbilityPoint;
    }
}
