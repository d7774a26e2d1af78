/*
 * Adds one ATTENDANCE_INFO_28 field, the same type as the inactive-account response.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
    public class WebResCheckNewAccountAttendance : WebResultBase
    {
        public ATTENDANCE_INFO_28 newAccountAttendanceInfo;
    }
}
