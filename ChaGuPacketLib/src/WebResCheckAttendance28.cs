/*
 * Adds one ATTENDANCE_INFO_28 field, matching WebResAttendanceReward28's shape.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
    public class WebResCheckAttendance28 : WebResultBase
    {
        public ATTENDANCE_INFO_28 lastAttendanceInfo;
    }
}
