/*
 * End-of-match report for special play: a stage, a rented player with its owner's pub ID and
 * ability, detailed match statistics, the own goal list, extra items and condition lists.
 */
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    public class ReqEndSpecialPlay
    {
        public long m_nInGameplayGold;      // 인게임에서 추가된 골드

        public int m_nStageNumber;

        /// <summary>
        /// The rent fields travel together: the lender's pub ID, the rented card and its ability
        /// points.
        /// </summary>
        public string m_sRentUserPubID;
        public PLAYER_CARD m_tRentPlayerCard;

        public ABILITY_POINT m_tRentPlayerAbility;

        public int m_nFirstHalfLoseGoal;
        public int m_nSecondHalfLoseGoal;
        public int m_nAssist;
        public int m_nSaving;
        public int m_nOffSideCount;
        public int m_nDefenseSuccessCount;
        public int m_nPenaltyLineAcceptCount;

        public int m_nBallPosession;
        /// <summary>
        /// Each ball-loss or item event goes as a type paired with its count, one pair for each
        /// side.
        /// </summary>
        public int m_nMyLoseBallEventType;
        public int m_nMyLoseBallEventCount;
        public int m_nEnemyLoseBallEventType;
        public int m_nEnemyLoseBallEventCount;
        public int m_nMyCreateItemEventType;
        public int m_nMyCreateItemEventCount;
        public int m_nEnemyCreateItemEventType;
        public int m_nEnemyCreateItemEventCount;
        public List<GOAL_INFO> m_cMyGoalList;

        public List<ITEM_CARD> m_cListBoostItem;          // 추가아이템 중 부스트 - 추가 리스트
        public List<ITEM_CARD> m_cListRandomItem;          // 추가아이템 중 랜덤 - 추가 리스트

        public List<ACHIEVE_CONDITION> m_cAchieveConditionList;
        public List<ACCUMULATE_CONDITION> m_cAccumulateConditionList;

        public ReqEndSpecialPlay()
        {
            m_cMyGoalList = new List<GOAL_INFO>();
            m_cListBoostItem = new List<ITEM_CARD>();
            m_cListRandomItem = new List<ITEM_CARD>();
            m_cAchieveConditionList = new List<ACHIEVE_CONDITION>();
            m_cAccumulateConditionList = new List<ACCUMULATE_CONDITION>();
        }
    }
}
