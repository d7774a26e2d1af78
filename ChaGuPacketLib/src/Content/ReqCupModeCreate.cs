/*
 * Request to create a cup-mode run for an act and a cup, with mode, difficulty, stage and a list
 * of teams to create.
 */
using System.Collections.Generic;

namespace ChaGuPacketLib.Content

{
    public class ReqCupModeCreate
    {
        public int m_nActIndex;
        public int m_nCupIndex;         // 특정 ACT에 존재하는 Cup의 유일한 index

        public byte m_nCup;
        public byte m_nMode;
        public byte m_nDifficulty;
        public int m_nStage;

        public List<int> m_nCreateTeamList;
        public ReqCupModeCreate()
        {
            // The chain assigns right to left, so the byte zero widens into both int fields; the
            // stage and list follow separately.
            m_nActIndex = m_nCupIndex = m_nCup = m_nMode = m_nDifficulty = 0;
            m_nStage = 0;
            m_nCreateTeamList = new List<int>();
        }
    }
}
