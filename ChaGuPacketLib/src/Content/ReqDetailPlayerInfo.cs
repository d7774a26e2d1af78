/*
 * Request for one player's details, found by pub ID and unique ID.
 */
namespace ChaGuPacketLib.Content

{
    public class ReqDetailPlayerInfo
    {
        public string m_sPubID;                 // pubID 최대 22Byte
        public long m_nPlayerUniqueID;          // m_nPlayerUniqueID

    }
}
