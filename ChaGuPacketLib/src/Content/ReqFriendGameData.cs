namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Sends friend pub ids in one string, along with how many were sent.
    /// </summary>
    public class ReqFriendGameData
    {
        public string  m_sFriendList;    // pubID 목록
        public int		m_nSendCount;		// 보낸 개수
    }
}
