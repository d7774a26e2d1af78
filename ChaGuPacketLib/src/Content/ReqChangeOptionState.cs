/*
 * Request that sends the client's option state as one option-info value.
 */
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    public class ReqChangeOptionState
    {
        public CLIENT_OPTION_INFO m_tOptionInfo;
    }
}
