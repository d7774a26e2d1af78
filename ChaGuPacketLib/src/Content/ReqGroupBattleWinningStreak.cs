namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// True asks the server to save the winning team's play record.
    /// </summary>
    public class ReqGroupBattleWinningStreak
    {
        public bool m_bIsWinningUpdate;    // 승리팀 업데이트(플레이 기록 저장) 여부
    }
}
