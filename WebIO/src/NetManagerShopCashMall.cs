/*
 * Handles real-money purchases and the event list. A purchase runs in two steps. First, the init
 * request sends the item, the friend ID and the shop index, and its handler stores the transaction
 * id, product id and IAP response on RavenManager. Second, the verify request sends the purchase
 * strings; its handler replaces currency and VIP state, adds directly delivered item cards, and
 * reports either a failure code or the amount gained. The event request's handler passes the reply
 * to SetEvent, which replaces GameManager's event lists, and then stamps the update time.
 */
using ChaGuPacketLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class NetManager : MonoBehaviour
{
    #region Real cash(Shopping)

    public void BuyRealCashInitRequest(CallBackFunc del, string sItemID, string friendID, int realIndex)
    {
        callbackFuncs[(int)EVENT_NAME.BUY_REALCASH_INIT] = del;

        WebReqInitializePurchase req = new WebReqInitializePurchase();
        req.m_Content.m_sItemId = sItemID;
        // friendID is sent in m_sGetPubID, and realIndex is sent as the shop index.
        req.m_Content.m_sGetPubID = friendID;
        req.m_Content.m_nShopIndex = realIndex;

        SendMessageToServer(req, BuyRealCashInitResult, (int)EVENT_NAME.BUY_REALCASH_INIT);

        Debug.Log("----------BuyRealCashInitRequest()----------");
        Debug.Log("\tsend - ok!");
    }

    public void BuyRealCashInitResult(string resString)
    {
        var result = CheckResult<WebResInitializePurchase>("BuyRealCashInitResult", resString, (int)EVENT_NAME.BUY_REALCASH_INIT);

        if (null == result)
        {
            ProcessCallBack(CallBackType.BUY_REALCASH_INIT, false, MSG_RECV_ERROR_CODE);
            return;
        }

        Debug.Log("----------BuyRealCashInitResult()----------");
        if (PacketLib.WebResultBase.Success == result.m_nResult)
        {
            Debug.Log("\tsuccess");
            RavenManager.Instance.TID = result.m_sTID;
            RavenManager.Instance.PID = result.m_sProductID;
            RavenManager.Instance.JsonResp = result.m_sIAPResult;

            ProcessCallBack(CallBackType.BUY_REALCASH_INIT, true, 1);
        }
        else if (PacketLib.WebResultBase.Fail == result.m_nResult)
        {
            Debug.Log("\tfailed");

            // A refused init reports ERROR_GET_APPROVAL rather than ERROR_UNDEFINED.
            ProcessCallBack(CallBackType.BUY_REALCASH_INIT, false, (int)ERROR_CODE.ERROR_GET_APPROVAL);
        }
    }

    public void BuyRealCashVerifyRequest(CallBackFunc del, ref List<string> purchases)
    {
        callbackFuncs[(int)EVENT_NAME.BUY_REALCASH_VERIFY] = del;

        WebReqVerifyPurchase req = new WebReqVerifyPurchase();
        {//-msg
            // A null purchase list sends the request with nothing added to m_cPurchaseList, and
            // the log below then shows a count of 0.
            if (null != purchases)
            {
                req.m_Content.m_cPurchaseList.AddRange(purchases);
            }
        }

        SendMessageToServer(req, BuyRealCashVerifyResult, (int)EVENT_NAME.BUY_REALCASH_VERIFY);

        Debug.Log("----------BuyRealCashVerifyRequest()----------");
        Debug.Log("\tpurchases count : " + (null != purchases ? purchases.Count : 0));
        Debug.Log("\tsend - ok ");
    }

    public void BuyRealCashVerifyResult(string resString)
    {
        var result = CheckResult<WebResVerifyPurchase>("BuyRealCashVerifyResult", resString, (int)EVENT_NAME.BUY_REALCASH_VERIFY);
        if (null == result)
        {
            ProcessCallBack(CallBackType.BUY_REALCASH_VERIFY, false, MSG_RECV_ERROR_CODE);
            return;
        }


        Debug.Log("----------BuyRealCashVerifyResult()----------");

        if (PacketLib.WebResultBase.Success == result.m_nResult)
        {
            Debug.Log("\tsuccess");
            // The gain is server final cash minus local cash, so it must be taken before myCash is
            // overwritten below; for example, local 100 and final 250 give 150.
            int addWhistleTotal;
            {//local-info 유료재화 증가했다. 
             //총증가한양 세서 서버응답으로 팝업띄우기.ㅎ..1 
                addWhistleTotal = (int)result.m_nFinalCash - GameManager.Instance.myCash.v; //-msg 

                // All balances and VIP fields are replaced with the server values, not adjusted.
                GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;
                GameManager.Instance.myCash.v = result.m_nFinalCash;
                GameManager.Instance.myGold.v = result.m_nFinalGold; ;
                GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;

                GameManager.Instance.VIPgrade.v = result.m_tVipInfo.m_nVipGrade;
                GameManager.Instance.VIPtotalPayment.v = result.m_tVipInfo.m_nTotalPayment;
                GameManager.Instance.VIPmileage.v = result.m_tVipInfo.m_nVipMileage;
                GameManager.Instance.VIP_GradeEndDateTime = result.m_tVipInfo.m_tGradeEndDateTime;

                RavenManager.Instance.JsonVerifyResp = result.m_sIAPResult;

                Debug.Log("\twhistle : " + GameManager.Instance.myWhistleCount.v);
                Debug.Log("\tcash : " + GameManager.Instance.myCash.v);
                Debug.Log("\tgold : " + GameManager.Instance.myGold.v);
                Debug.Log("\tScoialCount : " + GameManager.Instance.mySocialCount.v);
            }


            int failCount = 0;
            int lastResult = 0;
            foreach (PktStruct.ONE_PURCHASE_RESULT one in result.m_cOnePurchaseResultList)
            {
                Debug.Log("\tbought item");

                // Results 0 and 2 are not counted as failures. Any other value adds to failCount
                // and becomes lastResult, so lastResult holds the code of the last failed entry.
                if (one.result != 0 && one.result != 2)
                {
                    Debug.Log(string.Format("\t{0} {1}", failCount + 1, one.result));
                    ++failCount;
                    lastResult = one.result;
                }
                else if (one.m_tRewardItem.m_tItemCard.m_nCode > 0 && one.m_tRewardItem.m_nRewardStorageType == (int)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT)
                {
                    // A direct-storage reward with a positive code is added to the local cards
                    // unless it is one of these two excluded codes.
                    if (one.m_tRewardItem.m_tItemCard.m_nCode != 900001
                    && one.m_tRewardItem.m_tItemCard.m_nCode != 900002)
                    {
                        GameManager.Instance.AddNewMyItemCard(
                            one.m_tRewardItem.m_tItemCard.m_nCode, one.m_tRewardItem.m_tItemCard.m_nRemainCount);

                        // When cash did not change, the gain falls back to the remaining count of
                        // the first added item that has a positive count. Later items leave it
                        // alone once it is no longer 0, so with unchanged cash and item counts 5
                        // then 3 the gain is 5.
                        if (0 == addWhistleTotal && one.m_tRewardItem.m_tItemCard.m_nRemainCount > 0)
                        {
                            addWhistleTotal = one.m_tRewardItem.m_tItemCard.m_nRemainCount;
                        }
                    }
                }
            }

            // Failure is reported only when the list has entries and every one of them failed. An
            // empty list, or a list with at least one success, goes to the success branch.
            if (result.m_cOnePurchaseResultList.Count > 0 && failCount == result.m_cOnePurchaseResultList.Count)
            {
                Debug.Log(string.Format("call failcallback.fc {0} code{1}", failCount, failCount));

                // Result 6 maps to ERROR_ALEADY_PURCHASED. Any other result is reported as 200
                // plus the code, so result 3 becomes 203.
                if (lastResult == 6)
                {
                    ProcessCallBack(CallBackType.BUY_REALCASH_VERIFY, false, (int)ERROR_CODE.ERROR_ALEADY_PURCHASED);
                }
                else
                {
                    ProcessCallBack(CallBackType.BUY_REALCASH_VERIFY, false, 200 + lastResult);
                }
            }
            else
            {
                // The success value carries the computed gain, which is 0 when neither cash nor
                // any added item changed it.
                ProcessCallBack(CallBackType.BUY_REALCASH_VERIFY, true, addWhistleTotal);
            }
        }
        else if (PacketLib.WebResultBase.Fail == result.m_nResult)
        {
            Debug.Log("\tfailed. reskey:" + result.m_nResKey);
            // Result key 902 is reported as already purchased, like result 6 above; every other
            // refusal reports ERROR_GET_APPROVAL.
            if (902 == result.m_nResKey)
            {
                ProcessCallBack(CallBackType.BUY_REALCASH_VERIFY, false, (int)ERROR_CODE.ERROR_ALEADY_PURCHASED);
            }
            else
            {
                ProcessCallBack(CallBackType.BUY_REALCASH_VERIFY, false, (int)ERROR_CODE.ERROR_GET_APPROVAL);
            }
        }


    }
    #endregion Real cash(Shopping)

    #region AllEvent_Record
    public void AllEventRecordRequest(CallBackFunc del)
    {
        callbackFuncs[(int)EVENT_NAME.ALLEVENT_RECORD_REQUEST] = del;

        WebReqEventInfo req = new WebReqEventInfo();

        SendMessageToServer(req, AllEventRecordResult, (int)EVENT_NAME.ALLEVENT_RECORD_REQUEST);
    }

    public void AllEventRecordResult(string resString)
    {
        var result = CheckResult<WebResEventInfo>("AllEventRecordResult", resString, (int)EVENT_NAME.ALLEVENT_RECORD_REQUEST);
        if (null == result)
        {
            ProcessCallBack(CallBackType.ALLEVENT_RECORD, false, MSG_RECV_ERROR_CODE);
            return;
        }
        if (PacketLib.WebResultBase.Success == result.m_nResult)
        {
            // Events are applied first, and then the update time is stamped with the client's
            // current time.
            SetEvent(ref result);
            GameManager.Instance.m_cLastEventUpdateTime = GameManager.Instance.GetDateTimeNow();

            ProcessCallBack(CallBackType.ALLEVENT_RECORD, true, 1);
        }
        else if (PacketLib.WebResultBase.Fail == result.m_nResult)
        {
            ProcessCallBack(CallBackType.ALLEVENT_RECORD, false, (int)ERROR_CODE.ERROR_UNDEFINED);
        }
    }

    public void SetEvent(ref WebResEventInfo result)
    {
        // Every target list and the first-payment event are reset before copying. As a result, a
        // list missing from the reply leaves its GameManager list empty instead of keeping old
        // entries.
        GameManager.Instance.m_cShopSaleEventList.Clear();
        GameManager.Instance.m_cCashItemPaymentEventList.Clear();
        GameManager.Instance.m_cEventMessageList.Clear();
        GameManager.Instance.m_WishCardPackList.Clear();
        GameManager.Instance.m_tCashFirstPaymentEvent = default(PktStruct.EVENT_INFO.CASH_FIRST_PAYMENT);


        if (null != result.m_cShopSaleEventList)
        {
            GameManager.Instance.m_cShopSaleEventList.AddRange(result.m_cShopSaleEventList);
        }

        if (null != result.m_cCashItemPaymentEventList)
        {
            GameManager.Instance.m_cCashItemPaymentEventList.AddRange(result.m_cCashItemPaymentEventList);
        }

        if (null != result.m_cEventMessageList)
        {
            GameManager.Instance.m_cEventMessageList.AddRange(result.m_cEventMessageList);
        }

        // The first-payment event is copied without a null check, unlike the lists.
        GameManager.Instance.m_tCashFirstPaymentEvent = result.m_tCashFirstPaymentEvent;

        if (null != result.m_cOpenPlayerPackEventList)
        {
            GameManager.Instance.m_WishCardPackList.AddRange(result.m_cOpenPlayerPackEventList);
        }

        // The wish pack start dates and codes are only written to the log.
        for (int i = 0; i < GameManager.Instance.m_WishCardPackList.Count; ++i)
        {
            Debug.Log(GameManager.Instance.m_WishCardPackList[i].m_tStartDate);
            Debug.Log(GameManager.Instance.m_WishCardPackList[i].m_nCode);
        }

        Debug.Log("위시 카드 명단 리스트 갯수 : " + GameManager.Instance.m_WishCardPackList.Count);
    }
    #endregion AllEvent_Record
}
