/*
 * Carries one int, the invite friend point total, beyond the base result.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInviteFriendPoint : PacketLib.WebResultBase
    {
        public int m_nInviteFriendPoint;
    }
}
