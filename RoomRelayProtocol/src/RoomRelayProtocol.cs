namespace RoomRelayProtocol
{
    /// <summary>
    /// The client names this namespace in using directives and takes nothing from it. A namespace
    /// reaches another assembly only through a public type, so this empty one carries it.
    /// </summary>
    public static class RoomRelayProtocolNamespace
    {
    }
}
