/*
 * Request about a level-up fail count for a unique ID and code.
 */
namespace ChaGuPacketLib.Content

{
    public class ReqLevelUpFailCount
    {
        public long m_nUniqueID;
        public int m_nCode;
    }
}
