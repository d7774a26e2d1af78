/*
 * Exposes two fixed string names, header and data, as static fields.
 */
namespace PacketLib
{
    public static class FieldString
    {
        public static readonly string Header = "headerinfo";
        public static readonly string Data = "data";
    }
}
