/*
 * Registers a chatting cache with the server. On Success, it marks
 * GameManager.Instance.registeredChattingCache and reports 1. A server Fail and an unparsed reply
 * both report -1.
 */
using UnityEngine;
using PacketLib;
using ChaGuPacketLib;

public partial class NetManager : MonoBehaviour
{
    public void RegisterChattingCacheRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.REGISTER_CHATTING_CACHE] = del;

        WebReqRegisterChattingCache up = new WebReqRegisterChattingCache();
        SendMessageToServer(up, RegisterChattingCacheResult, (int)CallBackType.REGISTER_CHATTING_CACHE);
    }

    /// <summary>
    /// Private because it is reached only as the reply handler passed to SendMessageToServer. The
    /// flag is set before the callback runs, so the callback already sees it as true.
    /// </summary>
    private void RegisterChattingCacheResult(string resString)
    {
        CallBackType type = CallBackType.REGISTER_CHATTING_CACHE;
        WebResRegisterChattingCache response = CheckResult<WebResRegisterChattingCache>("RegisterChattingCacheResult", resString, (int)type);

        if (response == null)
        {
            ProcessCallBack(type, false, -1);
            return;
        }

        if (response.m_nResult == WebResultBase.Success)
        {
            GameManager.Instance.registeredChattingCache = true;

            ProcessCallBack(type, true, 1);
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(type, false, -1);
        }
    }
}
