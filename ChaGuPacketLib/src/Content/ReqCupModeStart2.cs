using System.Collections.Generic;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Second form of the cup start request, keyed by act and cup index and carrying the replay
    /// count.
    /// </summary>
    public class ReqCupModeStart2
    {
        public int m_nActIndex;

        public int m_nCupIndex;         // 특정 ACT에 존재하는 Cup의 유일한 index

        public byte m_nCup;
        public byte m_nMode;            // 0:일반, 1:프리 시즌
        public byte m_nDifficulty;      // 0:노멀, 1:어려움, 2:최강, 3:이벤트 난이도
        public int m_nStage;            // 이벤트 대회용 0:준비 1:쏘카 2:EPL 3:카리카

        public byte m_nReplayCnt;         // 2018 리플레이 한 횟수, 한번만 포인트 인정.

        public List<byte> m_cSelectPlayItem; // 추가 아이템 중 플레이 아이템(최대3개) 3개 1(O) 0(X)

        public ReqCupModeStart2()
        {
            // m_nCup and m_nCupIndex are not reset here and keep the default zero from field
            // initialisation.
            m_nActIndex = m_nMode = m_nDifficulty = 0;
            m_nStage = m_nReplayCnt = 0;
            m_cSelectPlayItem = new List<byte>();
        }
    }
}
