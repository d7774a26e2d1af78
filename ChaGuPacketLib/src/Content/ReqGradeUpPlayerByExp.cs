using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Experience-based grade up; several forcing item codes can be sent as a list.
    /// </summary>
    public class ReqGradeUpPlayerByExp
    {
        public BaseCard m_tBaseCard;            //선수 베이스 카드
        public int m_nSlot;                 //슬롯 번호
        public byte m_nLevel;           // 업그레이드 시킬 레벨
        public ABILITY_POINT m_tAbilityPoint;
        /// <summary>
        /// Not created in a constructor, so this list is null until the caller assigns it.
        /// </summary>
        public List<int> m_nGradeupItemCode;      // 반드시 업그레이드 시키는 etc-card 리스트로..
        public MATERIAL_CARD m_tMaterialCard;            //소모 재료 카드들
        public int m_nTeamPower;
    }
}
