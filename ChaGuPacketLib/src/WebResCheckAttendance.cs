/*
 * Adds one ATTENDANCE_INFO field, lastAttendanceInfo, matching WebResAttendanceReward's shape.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
    public class WebResCheckAttendance : WebResultBase
    {
        public ATTENDANCE_INFO lastAttendanceInfo;
    }
}
