/*
 * Request that replaces the mini-game kicker with the given base card.
 */
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    public class ReqChangeMiniGameKicker
    {
        public BaseCard m_tBaseCard;    // 새 킥커
    }
}
