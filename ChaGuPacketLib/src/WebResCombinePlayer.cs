/*
 * Carries a PLAYER_CARD, a PLAYER_ABILITY and an int mileage field on WebResultBase.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
    // 용병 합성.
    public class WebResCombinePlayer : WebResultBase
    {
        public PLAYER_CARD tPlayerCard;
        public PLAYER_ABILITY tPlayerAbility;
        public int m_nCombineMileage;
    }
}
