/*
 * Returns a monster collaboration match outcome: grade, team index, a result-type byte, a ball
 * reward, in-game gold, a MATCH_BASE_REWARD, the four final currency totals and the collaboration
 * score.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResMonsterCollaboEnd : PacketLib.WebResultBase
    {
        public byte     m_Grade;
        public int      m_nTeamIndex;
        public byte     m_Result_type;
        public int      m_nPostChaguBallReward;
        public long     m_nInGameplayGold;
        public PktStruct.MATCH_BASE_REWARD  m_tMatchBaseReward;       
        public long     m_nFinalGold;
        public int      m_nFinalCash;
        public int      m_nFinalSocialCount;        
        public int      m_nFinalBallCount;
        public int      m_nMonsterCollaboScore;
    }
}
