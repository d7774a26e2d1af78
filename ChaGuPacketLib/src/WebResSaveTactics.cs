/*
 * Declares no fields, so it carries only the WebResultBase content.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResSaveTactics : PacketLib.WebResultBase
    {

    }
}
