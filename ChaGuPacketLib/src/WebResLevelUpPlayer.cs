/*
 * Returns a player's ID, level, experience and a byte m_nActivePotential, then the four final
 * currency totals, ability points and plus ability. The plus-ability field here is named
 * m_tPlusAbility.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLevelUpPlayer : PacketLib.WebResultBase
    {
        public long m_nUniqueID;
        public byte m_nLevel;
        public int m_nExp;
        public byte m_nActivePotential;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
        public PktStruct.ABILITY_POINT m_tAbilityPoint;
        public PktStruct.PLAYER_PLUS_ABILITY m_tPlusAbility;
    }
}
