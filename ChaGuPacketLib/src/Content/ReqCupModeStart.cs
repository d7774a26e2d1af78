using System.Collections.Generic;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Starts a cup mode round; the mode, difficulty and stage codes follow the comments.
    /// </summary>
    public class ReqCupModeStart
    {
        public byte m_nCup;
        public byte m_nMode;            // 0:일반, 1:프리 시즌
        public byte m_nDifficulty;      // 0:노멀, 1:어려움, 2:최강, 3:이벤트 난이도
        public int m_nStage;            // 이벤트 대회용 0:준비 1:쏘카 2:EPL 3:카리카
        public byte m_nRound;
        public byte m_nRetry;

        /// <summary>
        /// One byte per play item slot, 1 chosen and 0 not, at most three.
        /// </summary>
        public List<byte> m_cSelectPlayItem; // 추가 아이템 중 플레이 아이템(최대3개) 3개 1(O) 0(X)

        public int m_nRandomItem1;      // 3개의 플레이 아이템 중 유저가 선택해서 받은 추가아이템 서버에서 뽑아준 실제 코드 (유저가 1번 아이템을 선택하면 m_nRandomItem1 이 실제 코드 실제 코드 조회 가능)
        /// <summary>
        /// A slot the user did not pick holds 0 here.
        /// </summary>
        public int m_nRandomItem2;      // 유저가 선택하지 않으면 0

        /// <summary>
        /// All scalars start at zero and the play item list empty, so an unset request is a normal
        /// cup with no items.
        /// </summary>
        public ReqCupModeStart()
        {
            m_nCup = m_nMode = m_nDifficulty = m_nRound = m_nRetry = 0;
            m_nStage = 0;
            m_cSelectPlayItem = new List<byte>();
            m_nRandomItem1 = m_nRandomItem2 = 0;
        }
    }
}
