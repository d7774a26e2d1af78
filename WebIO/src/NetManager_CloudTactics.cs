/*
 * Renames a tactics preset or switches which preset is active for a formation, and handles the
 * server's replies. Each request stores the caller's callback under its CallBackType slot and
 * fills the packet. It then passes the matching Result method to SendMessageToServer, which calls
 * it with the reply string. Handlers report -1 for an unparsed reply, 1 on Success and -100 on a
 * server Fail.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using PacketLib;
using ChaGuPacketLib;
using Debug = UnityEngine.Debug;

public partial class NetManager : MonoBehaviour
{
    /// <summary>
    /// presetIndex is zero-based and must fit in a byte (0 to 255) for the packet. The log adds
    /// one, so index 0 is logged as preset 1.
    /// </summary>
    public void ChangePresetNameRequest(CallBackFunc del, int formation, int presetIndex, string nameStr)
    {
        callbackFuncs[(int)CallBackType.CHANGEPRESETNAME] = del;

        WebReqChangeTacticsName up = new WebReqChangeTacticsName();
        up.m_Content.formation = formation;
        up.m_Content.presetNo = (byte)presetIndex;
        up.m_Content.presetName = nameStr;
        Debug.Log("※※ " + formation + " 포메이션의 " + (presetIndex + 1) + "번 프리셋이름을 " + nameStr + "로 변경 요청 합니다.");
        SendMessageToServer(up, ChangePresetNameResult, (int)CallBackType.CHANGEPRESETNAME);
    }

    /// <summary>
    /// Like other handlers, a reply that fails to parse reports -1.
    /// </summary>
    public void ChangePresetNameResult(string resString)
    {
        WebResChangeTacticsName response = CheckResult<WebResChangeTacticsName>("ChangePresetNameResult", resString, (int)CallBackType.CHANGEPRESETNAME);
        if (response == null)
        {
            ProcessCallBack(CallBackType.CHANGEPRESETNAME, false, -1);
            return;
        }
        // A server Fail reports -100, which lets callers tell it from the -1 of an unparsed reply.
        // The callback runs before the log line.
        if (response.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.CHANGEPRESETNAME, true, 1);
            Debug.Log("※※ 프리셋 네임 변경 완료");
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.CHANGEPRESETNAME, false, -100);
            Debug.Log("※※ 프리셋 네임 변경 실패");
        }
    }

    /// <summary>
    /// Uses the same zero-based index and byte cast as the rename request, with its own callback
    /// slot.
    /// </summary>
    public void ChangeActivePresetRequest(CallBackFunc del, int formation, int presetIndex)
    {
        callbackFuncs[(int)CallBackType.CHANGEPRESETINDEX] = del;

        WebReqChangeUsedTactics up = new WebReqChangeUsedTactics();
        up.m_Content.formation = formation;
        up.m_Content.presetNo = (byte)presetIndex;
        Debug.Log("※※ " + formation + " 포메이션의 " + (presetIndex + 1) + "번 프리셋으로 활성화 요청합니다.");
        SendMessageToServer(up, ChangeActivePresetResult, (int)CallBackType.CHANGEPRESETINDEX);
    }

    /// <summary>
    /// A reply that fails to parse reports -1; otherwise only Success or Fail reach the callback.
    /// </summary>
    public void ChangeActivePresetResult(string resString)
    {
        WebResChangeUsedTactics response = CheckResult<WebResChangeUsedTactics>("ChangeActivePresetResult", resString, (int)CallBackType.CHANGEPRESETINDEX);
        if (response == null)
        {
            ProcessCallBack(CallBackType.CHANGEPRESETINDEX, false, -1);
            return;
        }
        if (response.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.CHANGEPRESETINDEX, true, 1);
            Debug.Log("※※ 활성화 프리셋  변경 완료");
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            // Fail again reports -100, as in the rename handler.
            ProcessCallBack(CallBackType.CHANGEPRESETINDEX, false, -100);
            Debug.Log("※※ 활성화 프리셋  변경 실패");
        }
    }
}
