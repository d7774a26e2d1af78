namespace ChatProtocol
{
    /// <summary>
    /// The "way" of a broadcast notice, sent as an int in the notice's item. The client's own
    /// evolution screens pass 2 for a card evolution.
    /// </summary>
    public static class NOTIMESSAGETYPE
    {
        public const int CARD_EVOLUTION = 2;
    }

    /// <summary>
    /// Named by a using alias in the client and used nowhere, so it holds nothing.
    /// </summary>
    public class AddresseeList
    {
    }
}
