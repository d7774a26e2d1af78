/*
 * Carries three strings for a purchase setup: a transaction ID, a product ID and a purchase
 * result.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInitializePurchase : PacketLib.WebResultBase
    {
        public string m_sTID;
        public string m_sProductID;
        public string m_sIAPResult;
    }
}
