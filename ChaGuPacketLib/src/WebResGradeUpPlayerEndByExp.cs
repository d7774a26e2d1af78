/*
 * Has the same six fields as WebResGradeUpPlayerByExp: a player card, its ability struct, and four
 * final currency totals with gold as a long.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResGradeUpPlayerEndByExp : PacketLib.WebResultBase
    {
        public PktStruct.PLAYER_CARD tPlayerCard;
        public PktStruct.PLAYER_ABILITY tPlayerAbility;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
    }
}
