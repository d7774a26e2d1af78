/*
 * Adds one ATTENDANCE_INFO_28 field, the type the 28 variants also use.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
    public class WebResCheckInActiveAccountAttendance : WebResultBase
    {
        public ATTENDANCE_INFO_28 inActiveAccountAttendanceInfo;
    }
}
