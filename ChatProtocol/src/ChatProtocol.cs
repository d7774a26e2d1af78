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

namespace ChatClient
{
    /// <summary>
    /// The client names this namespace in a using directive and takes nothing from it. A namespace
    /// reaches another assembly only through a public type, so this empty one carries it.
    /// </summary>
    public static class ChatClientNamespace
    {
    }
}
