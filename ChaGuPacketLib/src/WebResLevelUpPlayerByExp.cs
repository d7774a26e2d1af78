/*
 * Holds the WebResLevelUpPlayer field set plus two DateTime values for potential and evolution
 * completion. DateTime is a value type, so a completion field that is never set holds
 * DateTime.MinValue rather than null.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLevelUpPlayerByExp : PacketLib.WebResultBase
    {
        public long m_nUniqueID;
        public byte m_nLevel;
        public int m_nExp;
        public byte m_nActivePotential;
        public DateTime m_nPotentialComplete;
        public DateTime m_nEvolutionComplete;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
        public PktStruct.ABILITY_POINT m_tAbilityPoint;
        public PktStruct.PLAYER_PLUS_ABILITY m_tPlusAbility;
    }
}
