/*
 * Manages multiple decks on the server: adding a deck, choosing the deck in use, and renaming a
 * deck. Each request stores the caller's callback under its EVENT_NAME slot, fills a packet and
 * sends it with its result handler. The handler parses the reply and reports through its own
 * CallBackType. Only the expansion handler changes local state, by overwriting the four currency
 * balances. The change and rename handlers report only the outcome.
 */
using ChaGuPacketLib;
using PacketLib;
using UnityEngine;
partial class NetManager : MonoBehaviour
{
    #region MultiDeckExpansion
    public void MultiDeckExpansionRequest(CallBackFunc del, int newDeckCount, string name)
    {
        callbackFuncs[(int)EVENT_NAME.PLAYER_MULTIDECK_EXPANSION] = del;
        WebReqDeckExpansion req = new WebReqDeckExpansion();
        // The deck number is cast to a byte. In the default unchecked context a value above 255
        // wraps, so 257 is sent as 1.
        req.m_Content.m_DeckNo = (byte)newDeckCount;
        req.m_Content.m_DeckName = name;
        SendMessageToServer(req, MultiDeckExpansionResult, (int)EVENT_NAME.PLAYER_MULTIDECK_EXPANSION);
    }

    public void MultiDeckExpansionResult(string resString)
    {
        var result = CheckResult<WebResDeckExpansion>("MultiDeckExpansionResult", resString, (int)EVENT_NAME.PLAYER_MULTIDECK_EXPANSION);
        if (null == result)
        {
            ProcessCallBack(CallBackType.MULTIDECK_EXPANSION, false, MSG_RECV_ERROR_CODE);
            return;
        }
        if (WebResultBase.Success == result.m_nResult)
        {
            // The reply carries final balances, and these replace the local ones so they match the
            // server after the expansion.
            GameManager.Instance.myCash.v = result.m_nFinalCash;
            GameManager.Instance.myGold.v = result.m_nFinalGold;
            GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;

            ProcessCallBack(CallBackType.MULTIDECK_EXPANSION, true, 1);
        }
        else if (WebResultBase.Fail == result.m_nResult)
        {
            ProcessCallBack(CallBackType.MULTIDECK_EXPANSION, false, (int)ERROR_CODE.ERROR_UNDEFINED);
        }
    }
    #endregion Expansion


    #region ChangeCurrentMultiDeck
    public void ChangeUsedMultiDeckRequest(CallBackFunc del, int useDeckNumber)
    {
        callbackFuncs[(int)EVENT_NAME.PLAYER_MULTIDECK_CHANGE] = del;
        WebReqChangeUsedDeck req = new WebReqChangeUsedDeck();
        req.m_Content.m_DeckNo = (byte)useDeckNumber;
        SendMessageToServer(req, ChangeUsedMultiDeckResult, (int)EVENT_NAME.PLAYER_MULTIDECK_CHANGE);
    }

    public void ChangeUsedMultiDeckResult(string resString)
    {
        var result = CheckResult<WebResChangeUsedDeck>("ChangeUsedMultiDeckResult", resString, (int)EVENT_NAME.PLAYER_MULTIDECK_CHANGE);
        if (null == result)
        {
            ProcessCallBack(CallBackType.CHANGE_USE_MULTIDECK, false, MSG_RECV_ERROR_CODE);
            return;
        }
        if (WebResultBase.Success == result.m_nResult)
        {
            // Success records nothing locally; the caller learns of it only through the callback.
            ProcessCallBack(CallBackType.CHANGE_USE_MULTIDECK, true, 1);
        }
        else if (WebResultBase.Fail == result.m_nResult)
        {
            ProcessCallBack(CallBackType.CHANGE_USE_MULTIDECK, false, (int)ERROR_CODE.ERROR_UNDEFINED);
        }
    }
    #endregion ChangeCurrentMultiDeck

    #region ChangeMultiDeckName
    public void ChangeMultiDeckNameRequest(CallBackFunc del, int deckIndex, string deckName)
    {
        callbackFuncs[(int)EVENT_NAME.PLAYER_MULTIDECK_CHANGE_NAME] = del;
        WebReqChangeDeckName req = new WebReqChangeDeckName();
        req.m_Content.m_DeckName = deckName;
        // deckIndex is narrowed to a byte in the same way as the deck number in the expansion
        // request.
        req.m_Content.m_DeckNo = (byte)deckIndex;

        SendMessageToServer(req, ChangeMultiDeckNameResult, (int)EVENT_NAME.PLAYER_MULTIDECK_CHANGE_NAME);
    }

    public void ChangeMultiDeckNameResult(string resString)
    {
        var result = CheckResult<WebResChangeDeckName>("ChangeMultiDeckNameResult", resString, (int)EVENT_NAME.PLAYER_MULTIDECK_CHANGE_NAME);
        if (null == result)
        {
            ProcessCallBack(CallBackType.MULTIDECK_CHANGE_NAME, false, MSG_RECV_ERROR_CODE);
            return;
        }
        if (WebResultBase.Success == result.m_nResult)
        {
            // The new name is not stored locally here on success.
            ProcessCallBack(CallBackType.MULTIDECK_CHANGE_NAME, true, 1);
        }
        else if (WebResultBase.Fail == result.m_nResult)
        {
            ProcessCallBack(CallBackType.MULTIDECK_CHANGE_NAME, false, (int)ERROR_CODE.ERROR_UNDEFINED);
        }
    }
    #endregion ChangeMultiDeckName
}
