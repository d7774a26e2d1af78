/*
 * Info request for cup mode that only carries a placeholder byte.
 */
namespace ChaGuPacketLib.Content

{
    public class ReqCupModeInfo
    {
        public byte m_nDummy;
    }
}
