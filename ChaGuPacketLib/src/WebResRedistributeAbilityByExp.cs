/*
 * Holds the WebResLevelUpPlayer fields plus a leading byte m_nType: ID, level, experience, active
 * potential, the four final currency totals and ability points. The plus-ability struct here is
 * named m_tPlusAbilityPoint.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRedistributeAbilityByExp : PacketLib.WebResultBase
    {
        public byte m_nType;
        public long m_nUniqueID;
        public byte m_nLevel;
        public int m_nExp;
        public byte m_nActivePotential;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
        public PktStruct.ABILITY_POINT m_tAbilityPoint;
        public PktStruct.PLAYER_PLUS_ABILITY m_tPlusAbilityPoint;
    }
}
