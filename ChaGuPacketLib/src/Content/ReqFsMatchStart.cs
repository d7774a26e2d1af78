/*
 * Request to start a single match within a team power range, against an enemy pub ID, with a retry
 * flag.
 */
namespace ChaGuPacketLib.Content

{
    // 단판매치
    public class ReqFsMatchStart
    {
        public int TeamPowerMin;
        public int TeamPowerMax;
        public string m_sEnemyPubID;
        public byte m_nRetry;
        public string m_sEnemyProfileUrl;
    }
}
