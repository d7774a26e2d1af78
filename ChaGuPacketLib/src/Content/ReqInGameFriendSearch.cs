/*
 * Friend search request that sends a single search string.
 */
namespace ChaGuPacketLib.Content

{
    public class ReqInGameFriendSearch
    {
        public string m_SearchFriend;
    }
}
