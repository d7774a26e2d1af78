using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// End result for the super cup, sending the same booster pairs and item lists as a battle end.
    /// </summary>
    public class ReqEndPlaySuperCup
    {
        public long m_nInGameplayGold;      // 인게임에서 추가된 골드

        public int m_nMyTeamGoalPoint;      // 추후 기록보강이라는 "기록"으로 쓸 중요 데이터
        public int m_nLosePoint;

        /// <summary>
        /// Three booster code and count pairs, matched by their numeric suffix.
        /// </summary>
        public int m_nInGameBoosterCode_1;  // 인게임 부스터 사용 결과 (Go to el golastico가 서버에 적용되면 될 듯)
        public int m_nInGameBoosterCount_1;
        public int m_nInGameBoosterCode_2;
        public int m_nInGameBoosterCount_2;
        public int m_nInGameBoosterCode_3;
        public int m_nInGameBoosterCount_3;

        public List<ITEM_CARD> m_cListBoostItem;          // 추가아이템 중 부스트 - 추가 리스트
        public List<ITEM_CARD> m_cListRandomItem;          // 추가아이템 중 랜덤 - 추가 리스트

        public List<PLAYER_RECORD> m_cPCPlayRecordList;

        /// <summary>
        /// Record and item lists start empty so none is sent as null.
        /// </summary>
        public ReqEndPlaySuperCup()
        {
            m_cPCPlayRecordList = new List<PLAYER_RECORD>();
            m_cListBoostItem = new List<ITEM_CARD>();
            m_cListRandomItem = new List<ITEM_CARD>();
        }
    }
}
