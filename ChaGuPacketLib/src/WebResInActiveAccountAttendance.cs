/*
 * Wraps one ATTENDANCE_INFO_28 struct, the same type WebResNewAccountAttendance carries.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResInActiveAccountAttendance : PacketLib.WebResultBase
    {
        public PktStruct.ATTENDANCE_INFO_28 inActiveAccountAttendanceInfo;
    }
}
