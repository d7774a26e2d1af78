/*
 * Declares no fields beyond those of WebResultBase.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRegisterRankServer : PacketLib.WebResultBase
    {
    }
}
