/*
 * Request that sells a given count of one item code.
 */
namespace ChaGuPacketLib.Content
{
    public class ReqItemSell
    {
        public int m_nItemCode;
        public int m_nSellCount;
    }
}
