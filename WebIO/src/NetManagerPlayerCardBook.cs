/*
 * Fetches the player's card book ownership list and reconciles it with the client's copy through
 * GameManager, then reports through the CARDBOOKSYNC callback.
 */
using ChaGuPacketLib;
using PacketLib;
using System;
using UnityEngine;
partial class NetManager : MonoBehaviour
{
    #region CardBookOwnershipList
    public void CardBookOwnershipListRequest(CallBackFunc del)
    {
        callbackFuncs[(int)EVENT_NAME.CARDBOOK_OWNERSHIP_LIST_REQUEST] = del;
        WebReqPlayerGuideBookInfo req = new WebReqPlayerGuideBookInfo();
        SendMessageToServer(req, CardBookOwnershipListResult, (int)EVENT_NAME.CARDBOOK_OWNERSHIP_LIST_REQUEST);
    }

    public void CardBookOwnershipListResult(string resString)
    {
        var result = CheckResult<WebResPlayerGuideBookInfo>("CardBookOwnershipListResult", resString, (int)EVENT_NAME.CARDBOOK_OWNERSHIP_LIST_REQUEST);
        if (null == result)
        {
            ProcessCallBack(CallBackType.CARDBOOKSYNC, false, MSG_RECV_ERROR_CODE);
            return;
        }
        if (WebResultBase.Success == result.m_nResult)
        {
            // A null list skips every sync step but still reports success.
            if (null != result.m_cPlayerCodeList)
            {
                // Client-side duplicates are removed before either sync direction runs.
                GameManager.Instance.CardBookClientDeduplication();

                if (result.m_cPlayerCodeList.Count <= 0)
                {
                    // An empty server list calls the one-time client-to-server sync with null
                    // instead of the two-way sync.
                    GameManager.Instance.SyncOwnershipCardCodeListOnlyOnceCtoS(null);
                }
                else
                {
                    // Server-to-client runs before client-to-server. The list is passed by ref, so
                    // either call may replace the reply's list.
                    GameManager.Instance.SyncOwnershipCardCodeListStoC(ref result.m_cPlayerCodeList);
                    GameManager.Instance.SyncOwnershipCardCodeListCtoS(ref result.m_cPlayerCodeList);
                }
            }
            ProcessCallBack(CallBackType.CARDBOOKSYNC, true, 1);
        }
        else if (WebResultBase.Fail == result.m_nResult)
        {
            ProcessCallBack(CallBackType.CARDBOOKSYNC, false, (int)ERROR_CODE.ERROR_UNDEFINED);
        }
    }


    #endregion CardBookOwnershipList
}
