namespace ChaGuPacketLib.Content

{
    // 스팀 결제 처리
    public class ReqInitializePurchase
    {
        /// <summary>
        /// Starts a Steam purchase for the item id and shop index.
        /// </summary>
        public string m_sItemId;    //vtz
        public string m_sGetPubID;  // 받은 사람(1, 3 인 경우는 본인)
        public int m_nShopIndex;    // shopindex
    }
}
