/*
 * Has the fields of WebResGradeUpPlayerByExp plus a PLAYER_PLUS_ABILITY struct: a card, its
 * ability, its plus ability and the four final currency totals.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResMasterGradeUpPlayer : PacketLib.WebResultBase
    {
        public PktStruct.PLAYER_CARD tPlayerCard;
        public PktStruct.PLAYER_ABILITY tPlayerAbility;
        public PktStruct.PLAYER_PLUS_ABILITY tPlusAbilityPoint;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
    }
}
