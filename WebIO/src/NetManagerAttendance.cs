/*
 * Asks the server for the player's monthly attendance state and for the monthly attendance reward,
 * each through a request method and a result handler. A request stores the caller's callback in
 * callbackFuncs under its callback slot and sends the packet along with its handler. The handler
 * parses the reply through CheckResult and reports through ProcessCallBack. On success both
 * handlers copy the last attendance date and day from the reply into GameManager, so the reward
 * reply also refreshes the attendance state.
 */
using ChaGuPacketLib;
using PacketLib;
using UnityEngine;
public partial class NetManager : MonoBehaviour
{
    #region CheckMonthlyAttendance
    public void CheckMonthlyAttendanceRequest(CallBackFunc del)
    {
        // A new call replaces any callback already stored in this slot.
        callbackFuncs[(int)CallBackType.CHECK_MONTHLY_ATTENDANCE] = del;
        WebReqCheckAttendance28 req = new WebReqCheckAttendance28();

        SendMessageToServer(req, CheckMonthlyAttendanceResult, (int)CallBackType.CHECK_MONTHLY_ATTENDANCE);
    }

    public void CheckMonthlyAttendanceResult(string resString)
    {
            var result = CheckResult<WebResCheckAttendance28>("CheckMonthlyAttendanceResult", resString, (int)CallBackType.CHECK_MONTHLY_ATTENDANCE);
            if (null == result)
            {
                // A null parse result stops here with MSG_RECV_ERROR_CODE and leaves GameManager
                // untouched.
                ProcessCallBack(CallBackType.CHECK_MONTHLY_ATTENDANCE, false, MSG_RECV_ERROR_CODE);
                return;
            }
            if (WebResultBase.Success == result.m_nResult)
            {
                GameManager.Instance.lastAttendanceRewardDate = result.lastAttendanceInfo.m_AttendanceDate;
                GameManager.Instance.attendanceDay = result.lastAttendanceInfo.m_nDay;
                ProcessCallBack(CallBackType.CHECK_MONTHLY_ATTENDANCE, true, 1);
            }
            else if (WebResultBase.Fail == result.m_nResult)
            {
                ProcessCallBack(CallBackType.CHECK_MONTHLY_ATTENDANCE, false, (int)ERROR_CODE.ERROR_UNDEFINED);
            }
    }

    #endregion CheckAttendance

    #region CheckMonthlyAttendanceReward

    public void CheckMonthlyAttendanceRewardRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.CHECK_MONTHLY_ATTENDANCE_REWARD] = del;
        WebReqAttendanceReward28 req = new WebReqAttendanceReward28();

        SendMessageToServer(req, CheckMonthlyAttendanceRewardResult, (int)CallBackType.CHECK_MONTHLY_ATTENDANCE_REWARD);
    }

    public void CheckMonthlyAttendanceRewardResult(string resString)
    {
        var result = CheckResult<WebResAttendanceReward28>("CheckMonthlyAttendanceRewardResult", resString, (int)CallBackType.CHECK_MONTHLY_ATTENDANCE_REWARD);
        if (null == result)
        {
            ProcessCallBack(CallBackType.CHECK_MONTHLY_ATTENDANCE_REWARD, false, MSG_RECV_ERROR_CODE);
            return;
        }
        if (WebResultBase.Success == result.m_nResult)
        {
            GameManager.Instance.lastAttendanceRewardDate = result.lastAttendanceInfo.m_AttendanceDate;
            GameManager.Instance.attendanceDay = result.lastAttendanceInfo.m_nDay;
            ProcessCallBack(CallBackType.CHECK_MONTHLY_ATTENDANCE_REWARD, true, 1);
        }
        else if (WebResultBase.Fail == result.m_nResult)
        {
            // A failed reward reply reports 0, where the attendance check reports ERROR_UNDEFINED
            // for the same outcome.
            ProcessCallBack(CallBackType.CHECK_MONTHLY_ATTENDANCE_REWARD, false, 0);
        }
    }
    #endregion
}
