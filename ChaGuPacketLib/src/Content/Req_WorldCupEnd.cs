using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// End result for a world cup match, with the boost and random items used and the goals scored
    /// and conceded.
    /// </summary>
    public class Req_WorldCupEnd
    {
        public int m_Nation;

        public byte m_Grade;                // 0:A, 1:B, 2:C

        public List<ITEM_CARD> m_cListBoostItem;    // 추가아이템 중 부스트
        public List<ITEM_CARD> m_cListRandomItem;   // 추가아이템 중 랜덤

        public long m_nInGameplayGold;      // 인게임에서 추가된 골드

        public int m_nMyTeamGoalPoint;      // 추후 기록보강이라는 "기록"으로 쓸 중요 데이터
        public int m_nLosePoint;

        /// <summary>
        /// Both item lists start empty, so a match with no extra items sends empty lists.
        /// </summary>
        public Req_WorldCupEnd()
        {
            m_cListBoostItem = new List<ITEM_CARD>();
            m_cListRandomItem = new List<ITEM_CARD>();
        }
    }
}
