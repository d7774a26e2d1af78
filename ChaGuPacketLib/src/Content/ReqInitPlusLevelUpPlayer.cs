/*
 * Request that resets plus levels on a deck's player card with the given card code, reporting the
 * resulting team power.
 */
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    public class ReqInitPlusLevelUpPlayer
    {
        public byte m_DeckNo;           //덱 번호
        public BaseCard m_tBaseCard;            //선수 베이스 카드
        public int m_InitPlusCardCode;
        public int m_nTeamPower;
    }
}
