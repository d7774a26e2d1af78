/*
 * Request that updates cup-mode act progress with one act-info value.
 */
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content
{
    public class ReqCupModeActInfoUpdate
    {
        public CUPMODE_ACT_INFO m_cActInfo;
    }
}
