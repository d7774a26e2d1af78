using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// End result for the animation collaboration mode, keyed by grade and team index.
    /// </summary>
    public class ReqAnimationCollaboEnd
    {
        public byte m_Grade;                //0:A난이도, 1:B난이도, 2:C난이도
        public int m_nTeamIndex;

        public int m_nMyTeamGoalPoint;      // 추후 기록보강이라는 "기록"으로 쓸 중요 데이터
        public int m_nLosePoint;

        public List<ITEM_CARD> m_cListBoostItem;   // 추가아이템 중 부스트
        public List<ITEM_CARD> m_cListRandomItem;  // 추가아이템 중 랜덤
        public long m_nInGameplayGold;      // 인게임에서 추가된 골드

        /// <summary>
        /// Item lists are created empty so unused item kinds go out as empty lists.
        /// </summary>
        public ReqAnimationCollaboEnd()
        {
            m_cListBoostItem = new List<ITEM_CARD>();
            m_cListRandomItem = new List<ITEM_CARD>();
        }
    }
}
