/*
 * Wraps one ATTENDANCE_INFO_28 struct, the same type WebResInActiveAccountAttendance uses.
 */
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResNewAccountAttendance : PacketLib.WebResultBase
    {
        public PktStruct.ATTENDANCE_INFO_28 newAccountAttendanceInfo;
    }
}
