/*
 * Request to switch to another golden-goal team, flagging whether cash is used.
 */
namespace ChaGuPacketLib.Content

{
    public class Req_GoldenGoalChangeOtherTeam
    {
        public byte m_bUseCash;
    }
}
