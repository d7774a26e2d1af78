/*
 * Request that checks the club name sent as a plain string.
 */
namespace ChaGuPacketLib.Content

{
    public class ReqCheckTeamName
    {
        public string m_sPCName;           // 클럽명
    }
}
