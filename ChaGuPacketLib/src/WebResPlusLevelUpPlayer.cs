/*
 * Matches WebResInitPlusLevelUpPlayer field for field: ID, byte level, experience, ability and
 * plus-ability points, and the four final currency totals.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResPlusLevelUpPlayer : PacketLib.WebResultBase
    {
        public long m_nUniqueID;
        public byte m_nLevel;
        public int m_nExp;
        public PktStruct.ABILITY_POINT m_tAbilityPoint;
        public PktStruct.PLAYER_PLUS_ABILITY m_tPlusAbilityPoint;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
    }
}
