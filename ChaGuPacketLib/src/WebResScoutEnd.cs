/*
 * Carries the WebResScoutAddScouter fields plus a PLAYER_CARD and a single PLAYER_ABILITY named
 * m_cPlayerAbilityList. The constructor creates the three lists empty and assigns new SCOUT_INFO
 * and PLAYER_CARD values, so the lists start empty rather than null. m_cPlayerAbilityList gets no
 * assignment in the constructor and keeps its default.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResScoutEnd : PacketLib.WebResultBase
    {
        public List<PktStruct.SCOUT_CARD> m_cProcessCards;
        public List<int> m_cProposedCards;
        public List<PktStruct.SCOUTER_INFO> m_cScouterInfo;
        public PktStruct.SCOUT_INFO m_tScoutInfo;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;

        public PktStruct.PLAYER_CARD m_tPlayerCard;
        public PktStruct.PLAYER_ABILITY m_cPlayerAbilityList;

        public WebResScoutEnd()
        {
            m_cProcessCards = new List<PktStruct.SCOUT_CARD>();
            m_cProposedCards = new List<int>();
            m_tScoutInfo = new PktStruct.SCOUT_INFO();
            m_cScouterInfo = new List<PktStruct.SCOUTER_INFO>();
            m_tPlayerCard = new PktStruct.PLAYER_CARD();
        }
    }
}
