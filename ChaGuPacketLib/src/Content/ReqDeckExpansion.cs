namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Expands the deck with the given number and assigns it a name.
    /// </summary>
    public class ReqDeckExpansion
    {
        public byte m_DeckNo;                //확장 할 덱 번호
        public string m_DeckName;           //덱 이름
    }
}
