namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Sends friend pub ids in one string; the last flag is 1 once the whole list has been sent.
    /// </summary>
    public class ReqFriend
    {
        public string m_sFriendList;    // pubID 목록
        public int m_nSendCount;        // 보낸 개수

        public byte m_nLastFlag;        // 친구목록을 끝까지 전부 받았을 경우 구분(1)
    }
}
