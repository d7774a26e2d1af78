namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Selects which deck number becomes the active deck.
    /// </summary>
    public class ReqChangeUsedDeck
    {
        public byte m_DeckNo;                //선택될 덱 번호
    }
}
