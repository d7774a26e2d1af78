/*
 * Returns a list of TeamPower entries, which stays null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResRefreshGroupBLeagueTeamPower : PacketLib.WebResultBase
    {
        public List<PktStruct.TeamPower> m_cBGroupTeamPowerList;
    }
}
