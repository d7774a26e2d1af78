/*
 * End-of-match report for a single match against one enemy ID, holding gold, goals for and
 * against, player records and both condition lists.
 */
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    // 단판매치
    public class ReqFsMatchEnd
    {
        public long m_nEnemyPC_ID;
        public long m_nInGamePlayGold;

        public int m_nMyTeamGoalPoint;
        public int m_nLosePoint;

        public List<PLAYER_RECORD> m_cPCPlayRecordList;

        public List<ACHIEVE_CONDITION> m_cAchieveConditionList;
        public List<ACCUMULATE_CONDITION> m_cAccumulateConditionList;
        public ReqFsMatchEnd()
        {
            m_nInGamePlayGold = 0;
            m_cPCPlayRecordList = new List<PLAYER_RECORD>();
            m_cAchieveConditionList = new List<ACHIEVE_CONDITION>();
            m_cAccumulateConditionList = new List<ACCUMULATE_CONDITION>();
        }
    }
}
