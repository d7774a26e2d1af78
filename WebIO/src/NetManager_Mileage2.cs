/*
 * Requests the player's VIP mileage information and copies the reply onto GameManager.Instance. It
 * reports 1 on Success, -100 on a server Fail and -1 when the reply does not parse.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using PacketLib;
using ChaGuPacketLib;
using Debug = UnityEngine.Debug;

public partial class NetManager : MonoBehaviour
{

    /// <summary>
    /// detail is narrowed to a byte and sent as the info type, so it must lie between 0 and 255.
    /// </summary>
    public void VIPmileageInfoRequest(CallBackFunc del, int detail)
    {
        callbackFuncs[(int)CallBackType.VIP_MILEAGE_INFO] = del;

        WebReqVipMileageInfo up = new WebReqVipMileageInfo();
        up.m_Content.m_nVipInfoType = (byte)detail;
        SendMessageToServer(up, VIPmileageInfoResult, (int)CallBackType.VIP_MILEAGE_INFO);
    }

    public void VIPmileageInfoResult(string resString)
    {
        WebResVipMileageInfo response = CheckResult<WebResVipMileageInfo>("VIPmileageInfoResult", resString, (int)CallBackType.VIP_MILEAGE_INFO);
        if (response == null)
        {
            ProcessCallBack(CallBackType.VIP_MILEAGE_INFO, false, -1);
            return;
        }

        if (response.m_nResult == WebResultBase.Success)
        {
            // On Success, mileage, grade, total payment and grade end time are all replaced from
            // the reply.
            GameManager.Instance.VIPmileage.v = response.m_tVipInfo.m_nVipMileage;
            GameManager.Instance.VIPgrade.v = response.m_tVipInfo.m_nVipGrade;
            GameManager.Instance.VIPtotalPayment.v = response.m_tVipInfo.m_nTotalPayment;
            GameManager.Instance.VIP_GradeEndDateTime = response.m_tVipInfo.m_tGradeEndDateTime;
            ProcessCallBack(CallBackType.VIP_MILEAGE_INFO, true, 1);
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.VIP_MILEAGE_INFO, false, -100);
        }
    }
}
