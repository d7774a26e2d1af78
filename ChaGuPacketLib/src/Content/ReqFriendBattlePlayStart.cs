using System.Collections.Generic;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Starts a friendly battle with the opponent given by pub id and profile URL.
    /// </summary>
    public class ReqFriendBattlePlayStart
    {
        public string m_sEnemyPubID;		// 대전 상대 고유 문자열 ID

        /// <summary>
        /// One byte per play item slot, 1 chosen and 0 not, at most three.
        /// </summary>
        public List<byte> m_cSelectPlayItem; // 추가 아이템 중 플레이 아이템(최대3개) 3개 1(O) 0(X)

        public int m_nRandomItem1;      // 3개의 플레이 아이템 중 유저가 선택해서 받은 추가아이템 서버에서 뽑아준 실제 코드 (유저가 1번 아이템을 선택하면 m_nRandomItem1 이 실제 코드 실제 코드 조회 가능)
        /// <summary>
        /// A slot the user did not pick holds 0 here.
        /// </summary>
        public int m_nRandomItem2;      // 유저가 선택하지 않으면 0

        public int m_nUseItemCode;

        public string m_sEnemyProfileUrl;

        public ReqFriendBattlePlayStart()
        {
            m_cSelectPlayItem = new List<byte>();
        }
    }
}
