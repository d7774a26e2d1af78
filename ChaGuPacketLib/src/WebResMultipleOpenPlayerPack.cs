/*
 * Returns a PLAYER_CARD list and a PLAYER_ABILITY list, the same two fields that
 * WebResOpenPlayerPack has.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResMultipleOpenPlayerPack : PacketLib.WebResultBase
    {
        public List<PktStruct.PLAYER_CARD> m_cPlayerCardList;
        public List<PktStruct.PLAYER_ABILITY> m_cPlayerAbilityList;
    }
}
