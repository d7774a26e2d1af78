/*
 * WebResultBase subtype that adds one ATTENDANCE_INFO field, lastAttendanceInfo.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
    public class WebResAttendanceReward : WebResultBase
    {
        public ATTENDANCE_INFO lastAttendanceInfo;


    }
}
