/*
 * Request that applies the used item code to the target item code.
 */
namespace ChaGuPacketLib.Content

{
    public class ReqChangeUniformShoesBundle
    {
        public int m_nUseItemCode;
        public int m_nTargetItemCode;
    }
}
