namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Sends a friend request to the given pub id.
    /// </summary>
    public class ReqInGameFriendReq
    {
        public string m_ReqFriend;    //요청 대상자 PUBID
    }
}
