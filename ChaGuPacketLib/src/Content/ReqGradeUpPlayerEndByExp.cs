using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    public class ReqGradeUpPlayerEndByExp
    {
        /// <summary>
        /// 0 ends without a level up and 1 ends after a level up.
        /// </summary>
        public byte m_nType;    // 레벨업 없이 종료시 = 0 레벨업 진행 후 종료시 = 1
        public BaseCard m_tBaseCard;            //선수 베이스 카드
        public int m_nSlot;                 //슬롯 번호
        public byte m_nLevel;           // 업그레이드 시킬 레벨
        public ABILITY_POINT m_tAbilityPoint;
    }
}
