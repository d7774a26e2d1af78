/*
 * Request to create one mission, picked by its type and number.
 */
namespace ChaGuPacketLib.Content

{
    public class ReqCreateMission
    {
        public byte m_nMissionType;
        public int m_nMissionNumber;
    }
}
