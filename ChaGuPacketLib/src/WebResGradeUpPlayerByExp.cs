/*
 * Result type extending WebResultBase that returns a player card and its ability struct, along
 * with four final currency totals where gold is a long.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResGradeUpPlayerByExp : PacketLib.WebResultBase
    {
        public PktStruct.PLAYER_CARD tPlayerCard;
        public PktStruct.PLAYER_ABILITY tPlayerAbility;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;
    }
}
