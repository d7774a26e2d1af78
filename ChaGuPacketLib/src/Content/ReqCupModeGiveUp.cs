/*
 * Give-up request for cup mode that only carries a placeholder byte.
 */
namespace ChaGuPacketLib.Content

{
    public class ReqCupModeGiveUp
    {
        public byte m_nDummy;
    }
}
