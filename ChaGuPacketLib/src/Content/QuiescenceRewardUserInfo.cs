#region  Packet Library
//PacketLibary Name : Content
//Create Day        : 2011-10-23

#endregion

using System;

using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content
{
    /// <summary>
    /// Flat record that pairs a string publisher ID and a 64-bit PC ID with a team name and two
    /// separate Int32 reward counters, one for login and one for match.
    /// </summary>
    public struct QuiescenceRewardUserInfo
    {
        public String m_sPubID;
        public Int64 m_nPC_ID;
        public String m_sTeamName;
        public Int32 m_nLoginRewardCnt;
        public Int32 m_nMatchRewardCnt;
    }
}
