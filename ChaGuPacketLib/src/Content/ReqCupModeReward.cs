namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Claims a cup mode reward of the given type and mission index.
    /// </summary>
    public class ReqCupModeReward
    {
        public byte m_nRewardType;

        public int m_nMissionIndex;         // 특정 ACT에 존재하는 Cup의 유일한 index

        public ReqCupModeReward()
        {
            m_nRewardType = 0;
            m_nMissionIndex = 0;
        }
    }
}
