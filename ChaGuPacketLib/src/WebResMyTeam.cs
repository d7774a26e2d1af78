/*
 * Declared partial. Its fields return user data, the equipped random item, player cards with their
 * abilities and plus abilities, friend and group league lobby info, item cards, post count and
 * type, tutorial info, decks and deck players. None of the lists is initialized here, so each one
 * is null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public partial class WebResMyTeam : PacketLib.WebResultBase
    {        
        public PktStruct.USER_DATA m_UserData;
        public PktStruct.EQUIP_RANDOM_ITEM m_tEquipRandomItem;
        public List<PktStruct.PLAYER_CARD> m_cPlayerCardList;
        public List<PktStruct.PLAYER_ABILITY> m_cPlayerAbilityList;
        public PktStruct.LobbyFriendBLeagueInfo m_tLobbyFriendBLeagueInfo;
        public PktStruct.LobbyGroupBLeagueInfo m_tLobbyGroupBLeagueInfo;
        public List<PktStruct.ITEM_CARD> m_cItemCardList;
        public int      m_nTotalPostCount;
        public byte     m_nPostType;
        public List<PktStruct.TUTORIAL_INFO>    m_cTutorialInfoList;
        public List<PktStruct.DECK_INFO>        m_cDeckList;
        public List<PktStruct.DECK_PLAYER_INFO> m_cDeckPlayerList;
        /// <summary>
        /// A plain int list, unlike the struct-typed deck lists next to it.
        /// </summary>
        public List<int>                        m_MultiSetDeckList;
        public List<PktStruct.PLAYER_PLUS_ABILITY> m_cPlayerPlusAbilityList;
    }
}
