/*
 * Returns a long battle number, the opponent's BattlePlayTeamInfo and a profile URL string.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResPrepareLiveBattle : PacketLib.WebResultBase
    {
        public long                         m_nBattleNo;
        public PktStruct.BattlePlayTeamInfo m_tEnemyTeamInfo;
        public string                       m_sProfileUrl;
    }
}
