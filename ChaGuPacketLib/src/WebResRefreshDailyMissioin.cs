/*
 * Returns the daily mission date and a MISSION_STATE list, two field types that WebResMissionInfo
 * also carries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRefreshDailyMissioin : PacketLib.WebResultBase
    {
        public DateTime m_tDailyMissionDate;
        public List<PktStruct.MISSION_STATE> m_cDailyMissionStateList;
    }
}
