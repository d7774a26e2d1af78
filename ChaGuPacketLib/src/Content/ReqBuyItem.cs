namespace ChaGuPacketLib.Content
{
    /// <summary>
    /// Shop purchase request; the payment type picks which currency the price is charged in.
    /// </summary>
    public class ReqBuyItem
    {
        public byte m_nTutorialBuy;

        public int m_nShopItemIndex;
        public byte m_nPaymentType; // 0: 골드 1:캐시 2:미니게임 3:팀포인트(명장 스텟 포인트 등 기타 다른 재화 포함)
        public int m_nPrice;
        public byte m_nCustomCategory;
        public int m_nCustomCode;

        public ReqBuyItem()
        {

        }
    }
}
