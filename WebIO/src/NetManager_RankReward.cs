/*
 * Handles the reply to a tactics save. It reports 1 on Success, -100 on a server Fail and -1 when
 * the reply does not parse, logging the outcome after the callback.
 */
using UnityEngine;
using PacketLib;
using ChaGuPacketLib;
using ICSharpCode.SharpZipLib.Zip;
using Debug = UnityEngine.Debug;

/// <summary>
/// 전술설정 세이브용 (전술 캣체크)
/// </summary>

public partial class NetManager : MonoBehaviour
{
    public void DetailTacticsSaveResult(string resString)
    {
        WebResSaveTactics response = CheckResult<WebResSaveTactics>("DetailTacticsSaveResult", resString, (int)CallBackType.DETAILTACTICSTSAVE);
        if (response == null)
        {
            ProcessCallBack(CallBackType.DETAILTACTICSTSAVE, false, -1);
            return;
        }

        if (response.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.DETAILTACTICSTSAVE, true, 1);
            Debug.Log("[전술 설정] - 데이터 저장 성공");
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.DETAILTACTICSTSAVE, false, -100);
            Debug.Log("[전술 설정] - 데이터 저장 실패");
        }
    }
}
