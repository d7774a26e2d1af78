/*
 * Returns the daily mission date and three lists: mission states, mission conditions and
 * accumulated conditions. None of the lists is initialized here, so each one is null unless
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResMissionInfo : PacketLib.WebResultBase
    {
        public DateTime m_tDailyMissionDate;
        public List<PktStruct.MISSION_STATE> m_cMissionStateList;
        public List<PktStruct.MISSION_CONDITION> m_cMissionConditionList;        
        public List<PktStruct.ACCUMULATE_CONDITION> m_cAccumulateConditionList;        
    }
}
