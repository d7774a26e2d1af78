namespace ChaGuPacketLib.Content
{
    public class ReqInGameFriendInfo
    {
        /// <summary>
        /// 1 lists requests this player sent, 2 lists requests received.
        /// </summary>
        public byte m_ReqType;            //1 ( 내 요청 목록 ) , 2 ( 받은 요청 )
    }
}
