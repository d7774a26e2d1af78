namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Removes the friend with this pub id.
    /// </summary>
    public class ReqInGameFriendDel
    {
        public string m_DelFriend;    //삭제에 맞는 pubid
    }
}
