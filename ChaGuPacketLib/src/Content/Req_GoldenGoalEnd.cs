/*
 * End report for a golden-goal match: enemy ID, goals, play time, end and mission state, and a
 * boost item list.
 */
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    public class Req_GoldenGoalEnd
    {
        public long m_nEnemyPC_ID;
        public int m_nMyTeamGoalPoint;
        public int m_nLosePoint;
        public float m_fPlayTime;
        public byte m_nEndState;   // 0:승리, 1:패배, 2:무승부(연장승부역전패), 9:강제종료
        public byte m_nMissionState;

        public int tmp_1;
        public int tmp_2;

        public List<ITEM_CARD> m_cListBoostItem;

        public Req_GoldenGoalEnd()
        {
            m_cListBoostItem = new List<ITEM_CARD>();
        }

        /// <summary>
        /// Only the boost list is emptied; every scalar keeps its old value, so a reused instance
        /// must have them all rewritten before it is sent again.
        /// </summary>
        public void Reset()
        {
            m_cListBoostItem.Clear();
        }
    }
}
