/*
 * Request to create a team from a uniform card, an emblem, deck and organization values, and a
 * list of character card codes.
 */
using System.Collections.Generic;

namespace ChaGuPacketLib.Content

{
    public class ReqCreateTeam
    {
        public int m_nUnitformCard;
        public int m_nEmblem;

        public int m_nSetDeckIndex;
        public float m_fOrganizationValue;
        public int m_nTeamPower;
        public int m_nManagerSetDeckIndex;

        public List<int> m_cCharacterCardList;      //캐릭터 카드 리스트
        /// <summary>
        /// The character list starts empty, so the sender only adds codes.
        /// </summary>
        public ReqCreateTeam()
        {
            m_cCharacterCardList = new List<int>();
        }
    }
}
