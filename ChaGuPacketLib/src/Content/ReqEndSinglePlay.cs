/*
 * End-of-match report for single play: extra boost and random items, in-game gold, goals scored
 * and conceded, player and NPC best records, and achievement, mission and accumulate lists.
 */
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    public class ReqEndSinglePlay
    {
        public List<ITEM_CARD> m_cListBoostItem;          // 추가아이템 중 부스트 - 추가 리스트
        public List<ITEM_CARD> m_cListRandomItem;          // 추가아이템 중 랜덤 - 추가 리스트

        public long m_nInGameplayGold;      // 인게임에서 추가된 골드

        public int m_nMyTeamGoalPoint;      // 추후 기록보강이라는 "기록"으로 쓸 중요 데이터
        public int m_nLosePoint;

        public List<PLAYER_RECORD> m_cPCPlayRecordList;
        public List<GAME_PLAY_NPC_BEST_RECORD> m_cNpcPlayRecordList;

        public List<ACHIEVE_CONDITION> m_cAchieveConditionList;
        public List<COMPLETE_MISSION> m_cCompleteMissionList;
        public List<ACCUMULATE_CONDITION> m_cAccumulateConditionList;
        public ReqEndSinglePlay()
        {
            m_cPCPlayRecordList = new List<PLAYER_RECORD>();
            m_cNpcPlayRecordList = new List<GAME_PLAY_NPC_BEST_RECORD>();
            m_cListBoostItem = new List<ITEM_CARD>();
            m_cListRandomItem = new List<ITEM_CARD>();
            m_cAchieveConditionList = new List<ACHIEVE_CONDITION>();
            m_cAccumulateConditionList = new List<ACCUMULATE_CONDITION>();
            m_cCompleteMissionList = new List<COMPLETE_MISSION>();
        }
    }
}
