/*
 * Carries one int field, the final cash total.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
	public class WebResModifyPacketTest : PacketLib.WebResultBase
	{
        public int m_nFinalCash;
	}
}
