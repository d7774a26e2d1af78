using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// End result for a battle: gold earned, score, up to three in-game boosters and player
    /// records.
    /// </summary>
    public class ReqEndBattlePlay
    {
        public long m_nInGameplayGold;      // 인게임에서 추가된 골드

        public int m_nMyTeamGoalPoint;      // 추후 기록보강이라는 "기록"으로 쓸 중요 데이터
        public int m_nLosePoint;

        /// <summary>
        /// Each booster code is paired with the count of the same suffix; three pairs are sent.
        /// </summary>
        public int m_nInGameBoosterCode_1;  // 인게임 부스터 사용 결과 (Go to el golastico가 서버에 적용되면 될 듯)
        public int m_nInGameBoosterCount_1;
        public int m_nInGameBoosterCode_2;
        public int m_nInGameBoosterCount_2;
        public int m_nInGameBoosterCode_3;
        public int m_nInGameBoosterCount_3;

        public List<PLAYER_RECORD> m_cPCPlayRecordList;

        public List<ITEM_CARD> m_cListBoostItem;          // 추가아이템 중 부스트 - 추가 리스트
        public List<ITEM_CARD> m_cListRandomItem;          // 추가아이템 중 랜덤 - 추가 리스트

        public List<ACHIEVE_CONDITION> m_cAchieveConditionList;
        public List<ACCUMULATE_CONDITION> m_cAccumulateConditionList;

        /// <summary>
        /// All lists start empty so a battle without records or items sends empty lists.
        /// </summary>
        public ReqEndBattlePlay()
        {
            m_cPCPlayRecordList = new List<PLAYER_RECORD>();
            m_cListBoostItem = new List<ITEM_CARD>();
            m_cListRandomItem = new List<ITEM_CARD>();
            m_cAchieveConditionList = new List<ACHIEVE_CONDITION>();
            m_cAccumulateConditionList = new List<ACCUMULATE_CONDITION>();
        }
    }
}
