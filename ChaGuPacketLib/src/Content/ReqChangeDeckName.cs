namespace ChaGuPacketLib.Content
{
    /// <summary>
    /// Renames the deck identified by its deck number.
    /// </summary>
    public class ReqChangeDeckName
    {
        public byte m_DeckNo;                //변경 할 덱 번호
        public string m_DeckName;            //덱 이름
    }
}
