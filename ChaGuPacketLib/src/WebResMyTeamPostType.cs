namespace ChaGuPacketLib
{
    public partial class WebResMyTeam
    {
        /// <summary>
        /// What m_nPostType says about the post waiting for the player: COMEBACK marks the
        /// reward post for a player who returns after a long absence.
        /// </summary>
        public enum MyInfoPostType
        {
            NONE = 0,
            COMEBACK = 1,
        }
    }
}
