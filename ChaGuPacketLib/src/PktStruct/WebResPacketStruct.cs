using System;

namespace ChaGuPacketLib.PktStruct
{
    /// <summary>
    /// A post box entry in the mail results of WebResPacket.cs; the core of POST_DATA.
    /// </summary>
    [Serializable]
    public struct POST_INFO
    {
        public Int64 m_nPostNo;                 // 우편 번호
        public Byte m_nPostType;                // 1:공통우편 2:등급별우편 3:팀별우편
        public PostAgentInfo m_tSender;         // 발송자 정보
        public ITEM_CARD m_tItemCard;
        public DateTime m_tExpireDate;          // 만료 시간
    }

    /// <summary>
    /// One line of a ranking list.
    /// </summary>
    [Serializable]
    public struct RANKING_INFO
    {
        public Int32 m_nRank;
        public String m_sPubID;
        public String m_sTeamName;
        public Int32 m_nEmblem;
        public Int64 m_nPoint;
    }

    /// <summary>
    /// Weekly mission progress, keyed like ACHIEVE_CONDITION.
    /// </summary>
    [Serializable]
    public struct MISSION_WEEKLY_DATA
    {
        public Byte m_nMissionType;
        public Int32 m_nWeek;
        public Int32 m_nMissionNumber;
        public Int32 m_nConditionNumber;
        public Int32 m_nCurCount;
    }

    /// <summary>
    /// A friend list entry: the part of FriendInfo a list shows.
    /// </summary>
    [Serializable]
    public struct FriendInventoryInfo_New
    {
        public String m_sPubID;
        public Int64 m_nPC_ID;
        public String m_sTeamName;
        public Int32 m_nTeamPower;
        public Int32 m_nEmblem;
        public DateTime m_tLastLoginDate;
        public DateTime m_tSendSocialPointDate;
    }

    /// <summary>
    /// A user's uid and pub id, as a block list holds them.
    /// </summary>
    [Serializable]
    public struct UidPubInfo
    {
        public Int64 m_nUid;
        public String m_sPubID;
    }
}
