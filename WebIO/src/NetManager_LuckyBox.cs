/*
 * Fetches, opens and resets the lucky box, and copies the server's box state onto
 * GameManager.Instance. Each request stores its callback and sends a packet whose reply goes to
 * the matching Result method. Open and reset also replace the player's cash and gold with the
 * server's final values, and log the amounts spent through FenretoLogManager. In this file a
 * server Fail reports -1, the same code as an unparsed reply.
 */
using UnityEngine;
using PacketLib;
using ChaGuPacketLib;
using Debug = UnityEngine.Debug;

public partial class NetManager : MonoBehaviour
{
    public void LuckyBoxInfo_Request(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.LUCKYBOX_INFO] = del;

        WebReqLuckyBoxInfo up = new WebReqLuckyBoxInfo();
        SendMessageToServer(up, LuckyBoxInfo_Result, (int)CallBackType.LUCKYBOX_INFO);
    }

    /// <summary>
    /// Copies only the last info time and today's open and reset counts. The held reward item is
    /// left untouched.
    /// </summary>
    public void LuckyBoxInfo_Result(string resString)
    {
        WebResLuckyBoxInfo response = CheckResult<WebResLuckyBoxInfo>("LuckyBoxInfo_Result", resString, (int)CallBackType.LUCKYBOX_INFO);

        if (response == null)
        {
            ProcessCallBack(CallBackType.LUCKYBOX_INFO, false, -1);
            return;
        }

        if (response.m_nResult == WebResultBase.Success)
        {
            GameManager.Instance.luckyBox_lastTime = response.m_tLuckyBoxInfo.m_tLastInfoTime;
            GameManager.Instance.luckyBox_openCount = response.m_tLuckyBoxInfo.m_nTodayOpenCount;
            GameManager.Instance.luckyBox_resetCount = response.m_tLuckyBoxInfo.m_nTodayResetCount;

            ProcessCallBack(CallBackType.LUCKYBOX_INFO, true, 1);
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.LUCKYBOX_INFO, false, -1);
        }
    }

    public void LuckyBoxOpen_Request(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.LUCKYBOX_OPEN] = del;

        WebReqLuckyBoxOpen up = new WebReqLuckyBoxOpen();
        SendMessageToServer(up, LuckyBoxOpen_Result, (int)CallBackType.LUCKYBOX_OPEN);
    }

    public void LuckyBoxOpen_Result(string resString)
    {
        WebResLuckyBoxOpen response = CheckResult<WebResLuckyBoxOpen>("LuckyBoxOpen_Result", resString, (int)CallBackType.LUCKYBOX_OPEN);

        if (response == null)
        {
            ProcessCallBack(CallBackType.LUCKYBOX_OPEN, false, -1);
            return;
        }

        if (response.m_nResult == WebResultBase.Success)
        {
            // The differences must be taken before the balances are overwritten below. They are
            // old minus new, so 100 cash falling to 70 gives 30, and a gain gives a negative
            // number. The gold difference is cast to int.
            int cashDifference = GameManager.Instance.myCash.v - response.m_nFinalCash;
            int goldDieffrence = (int)(GameManager.Instance.myGold.v - response.m_nFinalGold);

            GameManager.Instance.myCash.v = response.m_nFinalCash;
            GameManager.Instance.myGold.v = response.m_nFinalGold;
            GameManager.Instance.luckyBox_ItemIndex = response.m_tRewardItem.m_nCode;
            GameManager.Instance.luckyBox_openCount = response.m_tLuckyBoxInfo.m_nTodayOpenCount;
            GameManager.Instance.luckyBox_resetCount = response.m_tLuckyBoxInfo.m_nTodayResetCount;
            GameManager.Instance.luckyBox_ItemCount = response.m_tRewardItem.m_nRemainCount;
            GameManager.Instance.luckyBox_lastTime = response.m_tLuckyBoxInfo.m_tLastInfoTime;

            // Open passes 1 and the reward code to the log. Reset passes 2 and 0.
            FenretoLogManager.Instance.GetLuckyBoxItem(1, goldDieffrence, cashDifference, response.m_tRewardItem.m_nCode);

            ProcessCallBack(CallBackType.LUCKYBOX_OPEN, true, 1);
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.LUCKYBOX_OPEN, false, -1);
        }
    }

    public void LuckyBoxReset_Request(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.LUCKYBOX_RESET] = del;

        WebReqLuckyBoxReset up = new WebReqLuckyBoxReset();
        SendMessageToServer(up, LuckyBoxReset_Result, (int)CallBackType.LUCKYBOX_RESET);
    }

    public void LuckyBoxReset_Result(string resString)
    {
        WebResLuckyBoxReset response = CheckResult<WebResLuckyBoxReset>("LuckyBoxReset_Result", resString, (int)CallBackType.LUCKYBOX_RESET);

        if (response == null)
        {
            ProcessCallBack(CallBackType.LUCKYBOX_RESET, false, -1);
            return;
        }

        // Reset follows the same order as open: compute the differences, then overwrite the
        // balances.
        if (response.m_nResult == WebResultBase.Success)
        {
            int cashDifference = GameManager.Instance.myCash.v - response.m_nFinalCash;
            int goldDieffrence = (int)(GameManager.Instance.myGold.v - response.m_nFinalGold);

            GameManager.Instance.myCash.v = response.m_nFinalCash;
            GameManager.Instance.myGold.v = response.m_nFinalGold;
            // Reset clears the held reward, with item index -1 and count 0, instead of reading one
            // from the reply.
            GameManager.Instance.luckyBox_ItemIndex = -1;
            GameManager.Instance.luckyBox_ItemCount = 0;
            GameManager.Instance.luckyBox_openCount = response.m_tLuckyBoxInfo.m_nTodayOpenCount;
            GameManager.Instance.luckyBox_resetCount = response.m_tLuckyBoxInfo.m_nTodayResetCount;
            GameManager.Instance.luckyBox_lastTime = response.m_tLuckyBoxInfo.m_tLastInfoTime;

            FenretoLogManager.Instance.GetLuckyBoxItem(2, goldDieffrence, cashDifference, 0);

            ProcessCallBack(CallBackType.LUCKYBOX_RESET, true, 1);
        }
        else if (response.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.LUCKYBOX_RESET, false, -1);
        }
    }
}
