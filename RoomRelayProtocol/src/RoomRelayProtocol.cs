namespace RoomRelayProtocol
{
    /// <summary>
    /// The client names this namespace in using directives and takes nothing from it, so this
    /// empty type carries it.
    /// </summary>
    public static class RoomRelayProtocolNamespace
    {
    }
}
