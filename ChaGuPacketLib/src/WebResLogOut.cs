/*
 * Declares no fields, so the result carries only what WebResultBase defines.
 */
using System.Runtime.Serialization.Formatters.Binary;
using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLogOut : PacketLib.WebResultBase
    {
    }
}
