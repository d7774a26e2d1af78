/*
 * Runs the new-user and comeback attendance-reward checks in two steps each, and stores what the
 * replies report on GameManager.Instance. Each request method stores the caller's callback in
 * callbackFuncs under its own CallBackType slot, and that slot is later invoked through
 * ProcessCallBack. The step-one Result handlers read the attendance day count and last attendance
 * date from the reply. From these they set a reward flag, the shared showNewAddedAttendance flag
 * and a day number. The Step2 requests send a packet and hand their replies to the Step2 handlers,
 * which only report success or failure.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using PacketLib;
using ChaGuPacketLib;
using Debug = UnityEngine.Debug;

public partial class NetManager : MonoBehaviour
{
    /// <summary>
    /// Step one sends no packet here: it stores the callback and at once reports (false, 0) through
    /// it.
    /// </summary>
    public void Check_NewUser_AddedAttendanceRewardRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD] = del;

        ProcessCallBack(CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD, false, 0);
    }

    /// <summary>
    /// A reply that does not parse reports -1, a server Fail reports (false, 0) and Success reports
    /// (true, 1). Any other result code reaches no callback and changes no state.
    /// </summary>
    public void Check_NewUser_AddedAttendanceRewardResult(string resString)
    {
        WebResCheckNewAccountAttendance response = CheckResult<WebResCheckNewAccountAttendance>("Check_NewUser_AddedAttendanceRewardResult", resString, (int)CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD);

        if (response == null)
        {
            ProcessCallBack(CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD, false, -1);
            return;
        }

        if (response.m_nResult == WebResultBase.Success)
        {
            GameManager.Instance.newUserAddedAttendanceReward = true;

            // A day count of 0 always sets the flag. A negative count matches neither branch, so
            // the flag keeps its earlier value, which the comeback handler may also have written.
            if (response.newAccountAttendanceInfo.m_nDay == 0)
            {
                GameManager.Instance.showNewAddedAttendance = true;
            }
            else if (response.newAccountAttendanceInfo.m_nDay > 0)
            {
                DateTime todayDate = GameManager.Instance.GetDateTimeNow();

                // Year, month and day are each compared on their own, and any smaller part sets
                // the flag. With the same year and month, a stored day 9 against today's day 10
                // gives true. All three parts equal gives false.
                if (response.newAccountAttendanceInfo.m_AttendanceDate.Year < todayDate.Year ||
                    response.newAccountAttendanceInfo.m_AttendanceDate.Month < todayDate.Month ||
                    response.newAccountAttendanceInfo.m_AttendanceDate.Day < todayDate.Day)
                {
                    GameManager.Instance.showNewAddedAttendance = true;
                }
                else
                {
                    GameManager.Instance.showNewAddedAttendance = false;
                }
            }

            // The stored day is one ahead only when the flag is set. For example, m_nDay 3 with
            // the flag true gives 4, and with the flag false it stays 3. A count of 0 always gives
            // 1.
            if (GameManager.Instance.showNewAddedAttendance)
            {
                GameManager.Instance.newUserAddedAttendanceDay = response.newAccountAttendanceInfo.m_nDay + 1;
            }
            else
            {
                GameManager.Instance.newUserAddedAttendanceDay = response.newAccountAttendanceInfo.m_nDay;
            }

            ProcessCallBack(CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD, true, 1);
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD, false, 0);
        }
    }

    /// <summary>
    /// Uses its own STEP2 slot, so it does not replace the step-one callback. The packet gets no
    /// content fields before sending.
    /// </summary>
    public void Check_NewUser_AddedAttendanceRewardRequest_Step2(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD_STEP2] = del;

        WebReqNewAccountAttendance up = new WebReqNewAccountAttendance();
        SendMessageToServer(up, Check_NewUser_AddedAttendanceRewardResult_Step2, (int)CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD_STEP2);
    }

    /// <summary>
    /// Reports only (-1, 0 or 1) and changes no GameManager state.
    /// </summary>
    public void Check_NewUser_AddedAttendanceRewardResult_Step2(string resString)
    {
        WebResNewAccountAttendance response = CheckResult<WebResNewAccountAttendance>("Check_NewUser_AddedAttendanceRewardResult_Step2", resString, (int)CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD_STEP2);

        if (response == null)
        {
            ProcessCallBack(CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD_STEP2, false, -1);
            return;
        }

        if (response.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD_STEP2, true, 1);
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.CHECK_NEWUSER_ADDEDATTENDANCE_REWARD_STEP2, false, 0);
        }
    }

    /// <summary>
    /// Same as the new-user step one: it stores the callback and immediately reports (false, 0)
    /// without sending.
    /// </summary>
    public void Check_Comeback_AddedAttendanceRewardRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD] = del;

        ProcessCallBack(CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD, false, 0);
    }

    /// <summary>
    /// Mirrors the new-user handler but writes comebackAddedAttendanceReward and
    /// comebackAddedAttendanceDay. It writes the same showNewAddedAttendance field, so whichever
    /// handler ran last decides that flag.
    /// </summary>
    public void Check_Comeback_AddedAttendanceRewardResult(string resString)
    {
        WebResCheckInActiveAccountAttendance response = CheckResult<WebResCheckInActiveAccountAttendance>("Check_Comeback_AddedAttendanceRewardResult", resString, (int)CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD);

        if (response == null)
        {
            ProcessCallBack(CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD, false, -1);
            return;
        }

        if (response.m_nResult == WebResultBase.Success)
        {
            DateTime todayDate = GameManager.Instance.GetDateTimeNow();

            GameManager.Instance.comebackAddedAttendanceReward = true;

            if (response.inActiveAccountAttendanceInfo.m_nDay == 0)
            {
                GameManager.Instance.showNewAddedAttendance = true;
            }
            else if (response.inActiveAccountAttendanceInfo.m_nDay > 0)
            {
                // The same per-part date test as the new-user path, against the date read before
                // the branch.
                if (response.inActiveAccountAttendanceInfo.m_AttendanceDate.Year < todayDate.Year ||
                    response.inActiveAccountAttendanceInfo.m_AttendanceDate.Month < todayDate.Month ||
                    response.inActiveAccountAttendanceInfo.m_AttendanceDate.Day < todayDate.Day)
                {
                    GameManager.Instance.showNewAddedAttendance = true;
                }
                else
                {
                    GameManager.Instance.showNewAddedAttendance = false;
                }
            }

            if (GameManager.Instance.showNewAddedAttendance)
            {
                GameManager.Instance.comebackAddedAttendanceDay = response.inActiveAccountAttendanceInfo.m_nDay + 1;
            }
            else
            {
                GameManager.Instance.comebackAddedAttendanceDay = response.inActiveAccountAttendanceInfo.m_nDay;
            }

            ProcessCallBack(CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD, true, 1);
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD, false, 0);
        }
    }

    /// <summary>
    /// Sends its packet with no content fields and routes the reply to the comeback Step2 handler.
    /// </summary>
    public void Check_Comeback_AddedAttendanceRewardRequest_Step2(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD_STEP2] = del;

        WebReqInActiveAccountAttendance up = new WebReqInActiveAccountAttendance();
        SendMessageToServer(up, Check_Comeback_AddedAttendanceRewardResult_Step2, (int)CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD_STEP2);
    }

    public void Check_Comeback_AddedAttendanceRewardResult_Step2(string resString)
    {
        WebResInActiveAccountAttendance response = CheckResult<WebResInActiveAccountAttendance>("Check_Comeback_AddedAttendanceRewardResult_Step2", resString, (int)CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD_STEP2);

        if (response == null)
        {
            ProcessCallBack(CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD_STEP2, false, -1);
            return;
        }

        if (response.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD_STEP2, true, 1);
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.CHECK_COMEBACK_ADDEDATTENDANCE_REWARD_STEP2, false, 0);
        }
    }
}
