/*
 * Request that invites friends, sent as a list of strings starting empty.
 */
using System.Collections.Generic;

namespace ChaGuPacketLib.Content

{
    public class ReqInviteFriend
    {
        public List<string> m_sInviteList;       //초대 리스트
        public ReqInviteFriend()
        {
            m_sInviteList = new List<string>();

        }
    }
}
