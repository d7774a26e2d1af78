/*
 * Returns one item card, the invite friend point total, and the four final currency totals,
 * declared here with ball count first.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInviteFriendPointUse : PacketLib.WebResultBase
    {
        public PktStruct.ITEM_CARD m_tItemCard;
        public int m_nFinalBallCount;
        public int m_nFinalCash;
        public long m_nFinalGold;
        public int m_nFinalSocialCount;
        public int m_nInviteFriendPoint;
    }
}
