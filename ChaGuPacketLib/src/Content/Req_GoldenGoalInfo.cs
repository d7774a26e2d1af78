/*
 * Golden-goal info request carrying a reset flag and a rank end timestamp.
 */
namespace ChaGuPacketLib.Content

{
    public class Req_GoldenGoalInfo
    {
        public byte m_nInitialize; // 리셋 여부
        public long m_nRankEndUtcTimeStamp;
    }
}
