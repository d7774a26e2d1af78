/*
 * Wraps a single DetailTeamInfo value on top of WebResultBase.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
    // 팀정보 상세.
    public class WebResDetailTeamInfo : WebResultBase
    {
        public DetailTeamInfo m_tDetailTeamInfo;
    }
}
