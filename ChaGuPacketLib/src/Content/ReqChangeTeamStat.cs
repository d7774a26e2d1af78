using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Changes team stats on one deck; the stat delta table always has 5 entries.
    /// </summary>
    public class ReqChangeTeamStat
    {
        public byte m_DeckNo;                       //DECKANGI.DECKNO  스텟을 변경할 덱 번호

        public TEAM_STAT_VAR m_tTeamStatVar;         //변경할 스텟 변량 테이블 수는 5개 고정 
    }
}
