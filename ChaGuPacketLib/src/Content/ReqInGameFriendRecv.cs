namespace ChaGuPacketLib.Content

{
    public class ReqInGameFriendRecv
    {
        public string m_RecvFriend;       //응답에 맞는 PUBID
        /// <summary>
        /// 1 accepts the friend request from that pub id, 0 declines it.
        /// </summary>
        public byte m_Accept;               //1 ( 수락 ) , 0 ( 거절 )
    }
}
