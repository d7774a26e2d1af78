/*
 * End-of-match report for cup mode: in-game gold, goals for and against, clear and league info,
 * game specifics, player records, extra boost and random items, and achievement and accumulate
 * conditions.
 */
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    public class ReqCupModeEnd
    {
        public long m_nInGamePlayGold;

        public int m_nMyTeamGoalPoint;
        public int m_nLosePoint;

        public CUPMODE_CLEAR_INFO m_nClearInfo;
        public List<CUPMODE_LEAGUE_INFO> m_nLeagueInfoList;
        public CUPMODE_GAME_SPECIFICS m_cGameSpecifics;

        public List<PLAYER_RECORD> m_cPCPlayRecordList;

        public List<ITEM_CARD> m_cListBoostItem;          // 추가아이템 중 부스트 - 추가 리스트
        public List<ITEM_CARD> m_cListRandomItem;          // 추가아이템 중 랜덤 - 추가 리스트


        public List<ACHIEVE_CONDITION> m_cAchieveConditionList;
        public List<ACCUMULATE_CONDITION> m_cAccumulateConditionList;
        public ReqCupModeEnd()
        {
            m_nInGamePlayGold = 0;
            m_nClearInfo = new CUPMODE_CLEAR_INFO();
            m_nLeagueInfoList = new List<CUPMODE_LEAGUE_INFO>();
            m_cGameSpecifics = new CUPMODE_GAME_SPECIFICS();
            m_cPCPlayRecordList = new List<PLAYER_RECORD>();
            m_cListBoostItem = new List<ITEM_CARD>();
            m_cListRandomItem = new List<ITEM_CARD>();
            m_cAchieveConditionList = new List<ACHIEVE_CONDITION>();
            m_cAccumulateConditionList = new List<ACCUMULATE_CONDITION>();
        }
    }
}
