/*
 * Carries a list of PLAYER_RECORD structs, which is null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResKeyPlayerRecord : PacketLib.WebResultBase
    {
        public List<PktStruct.PLAYER_RECORD> m_cPlayerRecordList;
    }
}
