using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// End result for the limited entry tournament; the end type runs from 0 for play failure to 5
    /// for disqualification.
    /// </summary>
    public class ReqCupModeEnd2
    {
        public byte m_nEndType;         // 인원제한대회 클리어 상태 [ 0:플레이 실패 1:동순위 2:2위 3:1위 4:우승 5:실격 ]
        public long m_nInGamePlayGold;

        /// <summary>
        /// Only one replay earns points, so this count tells the server whether to award them.
        /// </summary>
        public byte m_nReplayCnt;         // 리플레이 한 횟수, 한번만 포인트 인정.

        public int m_nBallCount;

        public List<ITEM_CARD> m_cListBoostItem;          // 추가아이템 중 부스트 - 추가 리스트

        public List<ACHIEVE_CONDITION> m_cAchieveConditionList;
        public List<ACCUMULATE_CONDITION> m_cAccumulateConditionList;
        /// <summary>
        /// Counters start at zero and all lists empty, so a bare instance reports no play.
        /// </summary>
        public ReqCupModeEnd2()
        {
            m_nEndType = m_nReplayCnt = 0;
            m_nInGamePlayGold = 0;
            m_nBallCount = 0;
            m_cListBoostItem = new List<ITEM_CARD>();
            m_cAchieveConditionList = new List<ACHIEVE_CONDITION>();
            m_cAccumulateConditionList = new List<ACCUMULATE_CONDITION>();
        }
    }
}
