/*
 * Returns scout progress: scout cards in process, proposed int codes, scouter info, a SCOUT_INFO
 * and the four final currency totals. The constructor creates the three lists empty and sets a new
 * SCOUT_INFO, so the lists start empty rather than null until a field is reassigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResScoutAddScouter : PacketLib.WebResultBase
    {
        public List<PktStruct.SCOUT_CARD> m_cProcessCards;
        public List<int> m_cProposedCards;
        public List<PktStruct.SCOUTER_INFO> m_cScouterInfo;
        public PktStruct.SCOUT_INFO m_tScoutInfo;
        public long m_nFinalGold;
        public int m_nFinalCash;
        public int m_nFinalSocialCount;
        public int m_nFinalBallCount;

        public WebResScoutAddScouter()
        {
            m_cProcessCards = new List<PktStruct.SCOUT_CARD>();
            m_cProposedCards = new List<int>();
            m_cScouterInfo = new List<PktStruct.SCOUTER_INFO>();
            m_tScoutInfo = new PktStruct.SCOUT_INFO();
        }
    }
}
