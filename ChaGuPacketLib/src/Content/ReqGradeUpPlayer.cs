using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Grades up a player card on a deck, consuming the material card.
    /// </summary>
    public class ReqGradeUpPlayer
    {
        public byte m_DeckNo;               //덱 번호
        public BaseCard m_tBaseCard;            //선수 베이스 카드
        public int m_nSlot;                 //슬롯 번호
        public byte m_nLevel;           // 업그레이드 시킬 레벨
        public ABILITY_POINT m_tAbilityPoint;
        /// <summary>
        /// An item code here forces the upgrade to succeed.
        /// </summary>
        public int m_nGradeupItemCode;      // 반드시 업그레이드 시키는 etc-card
        public MATERIAL_CARD m_tMaterialCard;            //소모 재료 카드들
        public int m_nTeamPower;
    }
}
