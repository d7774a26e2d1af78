/*
 * Returns login data: one identifier string and two byte arrays, a PC name, a token, withdrawal
 * and quiescence status bytes, a ban reason with ban and expiry dates, the last login date, a
 * match count, event records and client options.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResLogin : PacketLib.WebResultBase
    {        
        public string m_sUTeamIax;
        public Byte[] m_sTeamIax;
        public Byte[] m_sFlowIax;
        public string m_sPCName;

        public string m_sToken;

        public Byte m_WithDraw;
        public string m_sBannedReason;
        public DateTime m_tBannedDateTime;
        public DateTime m_tBanExpireDateTime;
        public DateTime m_tLastLoginDate;

        public Byte m_nQuiescenceStatus;

        public int m_nAMatchCount;

        public List<PktStruct.EVENT_RECORD>        m_cEventRecordList;
        
        public PktStruct.CLIENT_OPTION_INFO  m_tClientOptionInfo;
    }
}
