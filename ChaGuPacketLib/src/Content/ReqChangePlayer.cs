using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Deck change request: players swapped in, PC ids swapped out, and the recomputed team
    /// figures.
    /// </summary>
    public class ReqChangePlayer
    {
        public byte m_nDeckNo;
        public int m_nFormation;

        public int m_nSetDeckIndex;
        public int m_nManagerSetDeckIndex;
        public int m_nTeamPower;
        /// <summary>
        /// Holds a single new key player, per the field comment.
        /// </summary>
        public List<PLAYER_CARD> m_cNewKeyPlayerList;   // 1개
        public List<long> m_cOutList; // PC_ID
        /// <summary>
        /// -2 means captain assignment failed, -1 means no captain, 0 or more keeps the existing
        /// captain.
        /// </summary>
        public int m_nChangeRepresentSlot;  // -2인 경우 주장 설정 실패, -1인 경우 주장 미부여, 0 이상인 경우 기존 주장 유지
        public int m_nNewRepresentAvgAbility;   // 주장 평균치 수정
        public float m_fOrganizationValue;  // 조직력
        /// <summary>
        /// Both lists start empty so a change with no outgoing players sends an empty list.
        /// </summary>
        public ReqChangePlayer()
        {
            m_cNewKeyPlayerList = new List<PLAYER_CARD>();
            m_cOutList = new List<long>();
        }
    }
}
