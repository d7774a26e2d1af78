namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Confirms a live battle with the battle number taken from the end battle play reply.
    /// </summary>
    public class ReqConfirmLiveBattle
    {
        public byte m_nBattleType;
        public long m_nBattleNo;  // ReqEndBattlePlay에서 받은 m_nBattleNo / 용도 m_nLiveBattleNo
        public string m_sEnemyAccount;
    }
}
