/*
 * Returns single league lobby state: grade and year as bytes limited to 0 to 255, the current
 * round, the four final currency totals, a league end reward, a best player record, a
 * SINGLE_TEAM_RECORD ranking table and a season mission reward.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResReturnSingleLobby : PacketLib.WebResultBase
    {
        public byte     m_nGrade;
        public byte     m_nYear;
        public int      m_nCurRound;        
        public long     m_nFinalGold;
        public int      m_nFinalCash;
        public int      m_nFinalSocialCount;               
        public int      m_nFinalBallCount;
        public PktStruct.SLEAGUE_END_REWARD     m_tSLeagueEndReward;
        public PktStruct.LEAGUE_BEST_PLAYER_RECORD  m_tLeagueBestPlayerInfo;
        public List<PktStruct.SINGLE_TEAM_RECORD> m_cRankingTable;
        public PktStruct.MISSION_REWARD tSeaseonMissionReward;
        
    }
}
