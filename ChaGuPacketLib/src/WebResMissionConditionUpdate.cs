/*
 * Declares no fields, so the response carries only the WebResultBase content.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResMissionConditionUpdate : PacketLib.WebResultBase
    {
    }
}
