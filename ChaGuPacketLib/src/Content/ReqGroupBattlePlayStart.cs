using System.Collections.Generic;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Starts a group battle against the opponent's team index.
    /// </summary>
    public class ReqGroupBattlePlayStart
    {
        public string m_sEnemyPubID;		// 대전 상대 고유 문자열 ID

        public int m_nEnemyTeamIndex;		// 대전 상대의 팀 인덱스

        /// <summary>
        /// One byte per play item slot, 1 chosen and 0 not, at most three.
        /// </summary>
        public List<byte> m_cSelectPlayItem; // 추가 아이템 중 플레이 아이템(최대3개) 3개 1(O) 0(X)

        public byte m_nChaguBallMatch;

        public string m_sEnemyProfileUrl;

        /// <summary>
        /// 0 means not open and 1 means open.
        /// </summary>
        public int m_nOpenImageFlag;        // 접속 상황, 오픈 형태 (0: 비오픈, 1: 오픈)

        public int m_nRandomItem1;      // 3개의 플레이 아이템 중 유저가 선택해서 받은 추가아이템 서버에서 뽑아준 실제 코드 (유저가 1번 아이템을 선택하면 m_nRandomItem1 이 실제 코드 실제 코드 조회 가능)
        /// <summary>
        /// A slot the user did not pick holds 0 here.
        /// </summary>
        public int m_nRandomItem2;      // 유저가 선택하지 않으면 0
        public int m_nUseItemCode;
        public ReqGroupBattlePlayStart()
        {
            m_cSelectPlayItem = new List<byte>();
        }
    }
}
