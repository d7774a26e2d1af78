namespace ChaGuPacketLib.Content
{
    /// <summary>
    /// Ends a live battle; the battle number comes from the end battle play reply.
    /// </summary>
    public class ReqEndLiveBattle
    {
        public long m_nBattleNo; // ReqEndBattlePlay에서 받은 m_nBattleNo / 용도 m_nLiveBattleNo
        public byte m_nBattleType;
        public string m_sEnemyAccount;  // 대전 상대 아이디
        /// <summary>
        /// 1 means this client hosted the room, 0 means the opponent did.
        /// </summary>
        public byte m_nMasterFlag;  // 마스터 체크 - 방장여부 (0: 상대 방장, 1: 자신 방장)
        public byte m_nMyGoal;  // 내 스코어
        public byte m_nEnemyGoal;  // 상대 스코어
        /// <summary>
        /// Result is from this player's side; 0 sends no win, draw or loss distinction.
        /// </summary>
        public byte m_nResultType; // ResultType -> 내 스코어 기준  0:모두 활성화 (승/무/패 구분 X), 1:승리, 2:무승부, 3:패배
    }
}
