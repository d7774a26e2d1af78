/*
 * These NetManager methods handle mini-game, item, shop and single-league requests to the game
 * server. Each feature is a pair: the Request method stores the caller's delegate in callbackFuncs
 * under its CallBackType slot, fills a ChaGuPacketLib request packet and passes it to
 * SendMessageToServer together with the matching Result method. The Result method turns the reply
 * string into a typed response with CheckResult. It reports (false, -1) when no response object
 * comes back. On Success it copies the server's values into GameManager and other singletons, then
 * reports (true, 1); on Fail it reports (false, -100). Because every CallBackType has one slot, a
 * second request of the same type before the reply replaces the first caller's delegate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PacketLib;
using IFacebook;


public partial class NetManager : MonoBehaviour
{
    //	[추가] 오늘의특가
    public void TodaySpecialOpenResult(string resString)
    {
        // CheckResult receives the method name, the raw reply and the callback slot, and returns
        // the typed response object that the branches below read.
        ChaGuPacketLib.WebResTodaySpecialOpen res = CheckResult<ChaGuPacketLib.WebResTodaySpecialOpen>("TodaySpecialOpenResult", resString, (int)CallBackType.TODAYSPECIAL_OPEN);
        if (res == null)
        {
            // When no response object is produced, the caller still hears back, with code -1, so
            // it can tell this apart from a server-side Fail (-100).
            ProcessCallBack(CallBackType.TODAYSPECIAL_OPEN, false, -1);
            return;
        }

        // Only Success and Fail are handled. If m_nResult holds any other code, neither branch
        // runs and the stored delegate is not invoked for this reply.
        if (res.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.TODAYSPECIAL_OPEN, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.TODAYSPECIAL_OPEN, false, -100);
        }
    }

    //	오늘의특가 구매
    public void TodaySpecialChooseRequest(CallBackFunc del, int choosetype)
    {
        ChaGuPacketLib.WebReqTodaySpecialChoose req = new ChaGuPacketLib.WebReqTodaySpecialChoose();

        // The delegate must be stored before sending, because the Result method finds the caller
        // only through this slot when it later calls ProcessCallBack.
        callbackFuncs[(int)CallBackType.TODAYSPECIAL_CHOOSE] = del;
        string content = "[WebReqTodaySpecialChoose]\r\n";
        Debug.Log(content);
 		// The choice is narrowed to a byte for the packet. In the default unchecked context, a
 		// value such as 256 wraps to 0.
 		req.m_Content.m_nChooseType = (byte)choosetype;

        SendMessageToServer(req, TodaySpecialChooseResult, (int)CallBackType.TODAYSPECIAL_CHOOSE);
    }

    //	오늘의특가 구매 응답
    public void TodaySpecialChooseResult(string resString)
    {
        ChaGuPacketLib.WebResTodaySpecialChoose res = CheckResult<ChaGuPacketLib.WebResTodaySpecialChoose>("TodaySpecialChooseResult", resString, (int)CallBackType.TODAYSPECIAL_CHOOSE);
        if (res == null)
        {
            ProcessCallBack(CallBackType.TODAYSPECIAL_CHOOSE, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.TODAYSPECIAL_CHOOSE, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.TODAYSPECIAL_CHOOSE, false, -100);
        }
    }

    //	[추가] 아이템 사용
    #region 
    public void UseItemRequest(CallBackFunc del ,int itemCode)
    {
        ChaGuPacketLib.WebReqUseItemRequest req = new ChaGuPacketLib.WebReqUseItemRequest();

        callbackFuncs[(int)CallBackType.USE_ITEM] = del;
		// The item code goes into the packet as given. The local inventory is changed only after
		// the server confirms.
		req.m_Content.m_nItemCode = itemCode;

        string content = "[WebReqUseItemRequest]\r\n";
		content += "m_nItemCode : "+ itemCode + "\r\n";
        Debug.Log(content);

        SendMessageToServer(req, UseItemResult, (int)CallBackType.USE_ITEM);
    }

    public void UseItemResult(string resString)
    {
        ChaGuPacketLib.WebResUseItem res = CheckResult<ChaGuPacketLib.WebResUseItem>("UseItemResult", resString, (int)CallBackType.USE_ITEM);

        if (res == null)
        {
            ProcessCallBack(CallBackType.USE_ITEM, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
			Debug.Log(res.m_nItemCode);

			// One card is removed from the local inventory. The item code comes from the server's
			// reply, not from the code that was requested.
			GameManager.Instance.DeleteMyItemCard(res.m_nItemCode,1);

            ProcessCallBack(CallBackType.USE_ITEM, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.USE_ITEM, false, -100);
        }
    }
    #endregion
    //	[추가] 아이템 판매
    #region 
    public void SellItemRequest(CallBackFunc del, int itemCode, int sellCount)
    {
        ChaGuPacketLib.WebReqItemSellRequest req = new ChaGuPacketLib.WebReqItemSellRequest();

        // The same request/reply pattern is used for selling. The sell count travels with the item
        // code, and local state changes only on a confirmed reply.
        callbackFuncs[(int)CallBackType.SELL_ITEM] = del;
        req.m_Content.m_nItemCode = itemCode;
        req.m_Content.m_nSellCount = sellCount;
        string content = "[WebReqItemSellRequest]\r\n";
        content += "m_nItemCode : " + itemCode + "\r\n";        
        content += "m_nSellCount : " + sellCount + "\r\n";
        Debug.Log(content);

        SendMessageToServer(req, SellItemResult, (int)CallBackType.SELL_ITEM);
    }

    public void SellItemResult(string resString)
    {
        ChaGuPacketLib.WebResItemSellRequest res = CheckResult<ChaGuPacketLib.WebResItemSellRequest>("SellItemResult", resString, (int)CallBackType.SELL_ITEM);

        if (res == null)
        {
            ProcessCallBack(CallBackType.SELL_ITEM, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
			// Gold is overwritten with the server's final total rather than adjusted locally by
			// the sale amount, so client and server totals match after the sale.
			GameManager.Instance.myGold.v = res.m_nFinalGold;

            ProcessCallBack(CallBackType.SELL_ITEM, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.SELL_ITEM, false, -100);
        }
    }
    #endregion



    //	[추가] 미니게임 - 킥커 변경
    #region 
    public void ChangeMiniGameKickerRequest(CallBackFunc del, long newKickerUniqueID, int newKickerCode)
    {
        ChaGuPacketLib.WebReqChangeMiniGameKicker req = new ChaGuPacketLib.WebReqChangeMiniGameKicker();

        callbackFuncs[(int)CallBackType.MINIGAME_CHANGE_KICKER] = del;
		// Both the card code and its unique ID identify the new kicker. The reply carries no data
		// that is applied locally.
		req.m_Content.m_tBaseCard.m_nCode = newKickerCode;
		req.m_Content.m_tBaseCard.m_nUniqueID = newKickerUniqueID;

        SendMessageToServer(req, ChangeMiniGameKickerResult, (int)CallBackType.MINIGAME_CHANGE_KICKER);
    }

    public void ChangeMiniGameKickerResult(string resString)
    {
		ChaGuPacketLib.WebResChangeMiniGameKicker res = CheckResult<ChaGuPacketLib.WebResChangeMiniGameKicker>("ChangeMiniGameKickerResult", resString, (int)CallBackType.MINIGAME_CHANGE_KICKER);

        if (res == null)
        {
			ProcessCallBack(CallBackType.MINIGAME_CHANGE_KICKER, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.MINIGAME_CHANGE_KICKER, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
			ProcessCallBack(CallBackType.MINIGAME_CHANGE_KICKER, false, -100);
        }
    }
    #endregion

    //	[추가] 미니게임 - 게임 시작
    #region 
    public void StartMiniGameRequest(CallBackFunc del, long cardID, int cardCode, bool[] selectItem, int randomItem1, int randomItem2)
    {
        ChaGuPacketLib.WebReqStartMiniGame req = new ChaGuPacketLib.WebReqStartMiniGame();

        callbackFuncs[(int)CallBackType.MINIGAME_START] = del;
        string content = "[WebReqStartMiniGame]\r\n";

        // The kicker card is described by unique ID and code, as in ChangeMiniGameKickerRequest.
        req.m_Content.m_tBaseCard.m_nUniqueID = cardID;
        req.m_Content.m_tBaseCard.m_nCode = cardCode;
        req.m_Content.m_nRandomItem1 = randomItem1;
        req.m_Content.m_nRandomItem2 = randomItem2;
        // The three upgrade levels are read from GameManager at send time, not passed in. The
        // server's reply later writes its levels back into these same fields.
        req.m_Content.m_nPowerLevel = GameManager.Instance.MiniGameData_UpgradePowerLevel.v;
        req.m_Content.m_nSpeedLevel = GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v;
        req.m_Content.m_nStrengthLevel = GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v;

		content += "m_nUniqueID : " + cardID + "\r\n";
		content += "m_nCode : " + cardCode + "\r\n";
		content += "m_nRandomItem1 : " + randomItem1 + "\r\n";
		content += "m_nRandomItem2 : " + randomItem2 + "\r\n";
		content += "m_nPowerLevel : " + req.m_Content.m_nPowerLevel + "\r\n";
		content += "m_nSpeedLevel : " + req.m_Content.m_nSpeedLevel + "\r\n";
		content += "m_nStrengthLevel : " + req.m_Content.m_nStrengthLevel + "\r\n";

        // selectItem must hold at least four entries. Each true entry sends its index, so {true,
        // false, true, false} adds slot indices 0 and 2 to m_cSelectPlayItem.
        for (int i = 0; i < 4; i++)
        {
            if (selectItem[i])
            {
                req.m_Content.m_cSelectPlayItem.Add((byte)i);

                content += "Select Item Index : " + i + "\r\n";
            }
        }
        

        Debug.Log(content);
        
        SendMessageToServer(req, StartMiniGameResult, (int)CallBackType.MINIGAME_START);
    }

    public void StartMiniGameResult(string resString)
    {
        ChaGuPacketLib.WebResStartMiniGame res = CheckResult<ChaGuPacketLib.WebResStartMiniGame>("StartMiniGameResult", resString, (int)CallBackType.MINIGAME_START);

        if (res == null)
        {
            ProcessCallBack(CallBackType.MINIGAME_START, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
			// Both gaps are taken before the totals are overwritten below. For example, cash 100
			// with a final cash of 90 gives cashGap -10. Moving these lines after the assignments
			// would make both gaps 0.
			int cashGap = (res.m_nFinalCash - GameManager.Instance.myCash.v);
			int goldGap = (int)(res.m_nFinalGold - GameManager.Instance.myGold.v);

            // All balances and the three upgrade levels are replaced with the server's final
            // values.
            GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;
            GameManager.Instance.myGold.v = res.m_nFinalGold;
            GameManager.Instance.myCash.v = res.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;

            GameManager.Instance.MiniGameData_UpgradePowerLevel.v = res.m_nPowerLevel;
            GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v = res.m_nSpeedLevel;
            GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v = res.m_nStrengthLevel;

			// This array mirrors the boost slots for the log call. Any code that is not positive
			// is stored as 0 in both the array and myTeamUseBoostItemInGame.
			int[] boostItemOriginalCode = new int[4];
			for (int i = 0; i < res.m_cListBoostItem.Count; i++)
			{
				if (res.m_cListBoostItem[i].m_nCode > 0)
				{
					GameManager.Instance.myTeamUseBoostItemInGame[i] = res.m_cListBoostItem[i].m_nCode;
					boostItemOriginalCode[i] = res.m_cListBoostItem[i].m_nCode;
				}
				else
				{
					GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
					boostItemOriginalCode[i] = 0;

				}
			}

			// The log receives magnitudes only. A gold gap of -500 and a cash gap of -10 are
			// passed as 500 and 10, along with the boost codes.
			FenretoLogManager.Instance.BuyBooster('M', Mathf.Abs((int)goldGap), Mathf.Abs(cashGap), boostItemOriginalCode);

           
			// Random item slots are filled by the position in the server list. Slots beyond the
			// list's length are cleared to 0.
			for (int i = 0; i < 2; i++)
			{
				// Besides slots past the list's end, a slot whose server code is 0 or negative is
				// also cleared.
				if (i < res.m_cListRandomItem.Count && res.m_cListRandomItem[i].m_nCode > 0)
				{
					GameManager.Instance.myTeamUseRandomItemInGame[i] = res.m_cListRandomItem[i].m_nCode;

				}
				else
				{
					GameManager.Instance.myTeamUseRandomItemInGame[i] = 0;
				}
			}

            
            ProcessCallBack(CallBackType.MINIGAME_START, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.MINIGAME_START, false, -100);
        }
    }

    // 미니게임 - 능력치 레벨업
    public void LevelUpMiniGameAbilityRequest(CallBackFunc del, int levelupType)
    {
        ChaGuPacketLib.WebReqLevelUpMiniGameAbility req = new ChaGuPacketLib.WebReqLevelUpMiniGameAbility();

        callbackFuncs[(int)CallBackType.MINIGAME_LEVELUP] = del;
		// The level-up type is narrowed to a byte, as the choice is in TodaySpecialChooseRequest.
		req.m_Content.m_nLevelUpType = (byte)levelupType;
		string content = "[WebReqLevelUpMiniGameAbility]";
		content += "m_nLevelUpType : " + levelupType;
      
        SendMessageToServer(req, LevelUpMiniGameAbilityResult, (int)CallBackType.MINIGAME_LEVELUP);
    }

    public void LevelUpMiniGameAbilityResult(string resString)
    {
        ChaGuPacketLib.WebResLevelUpMiniGameAbility res = CheckResult<ChaGuPacketLib.WebResLevelUpMiniGameAbility>("LevelUpMiniGameAbilityResult", resString, (int)CallBackType.MINIGAME_LEVELUP);

        if (res == null)
        {
			ProcessCallBack(CallBackType.MINIGAME_LEVELUP, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            // Only the four balances are refreshed here. Unlike StartMiniGameResult, this reply
            // does not write upgrade levels back into GameManager.
            GameManager.Instance.myGold.v = res.m_nFinalGold;
			GameManager.Instance.myCash.v = res.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;
			GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;

			ProcessCallBack(CallBackType.MINIGAME_LEVELUP, true, 1);
            
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
			ProcessCallBack(CallBackType.MINIGAME_LEVELUP, false, -100);
        }
    }
    #endregion


    //	[추가] 미니게임 - 게임 종료
    #region 
    public void MiniGameEndRequest(CallBackFunc del, long cardID, int score, int prevFinalKickScore, int combo, int perfect, int stage)
    {
		ChaGuPacketLib.WebReqMiniGameEnd req = new ChaGuPacketLib.WebReqMiniGameEnd();

        callbackFuncs[(int)CallBackType.MINIGAME_END] = del;


        // The score fields come from the caller. The upgrade levels are again taken from
        // GameManager at send time.
        req.m_Content.m_nKickerUID = cardID;
        req.m_Content.m_nScore = score;
        req.m_Content.m_nCombo = combo;
        req.m_Content.m_nPerfect = perfect;
        req.m_Content.m_nStage = stage;
        req.m_Content.m_nPowerLevel = GameManager.Instance.MiniGameData_UpgradePowerLevel.v;
        req.m_Content.m_nSpeedLevel = GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v;
        req.m_Content.m_nStrengthLevel = GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v;
		req.m_Content.m_nPrevFinalKickScore = prevFinalKickScore;


		// Each active boost slot is sent as an ITEM_CARD with a remain count of 1 and then zeroed.
		// The slots are therefore cleared as soon as the request is built, whatever the server
		// replies.
		for (int i = 0; i < GameManager.Instance.myTeamUseBoostItemInGame.Length; i++)
		{
			if (GameManager.Instance.myTeamUseBoostItemInGame[i] > 0)
			{
				ChaGuPacketLib.PktStruct.ITEM_CARD itemCard;
				itemCard.m_nCode = GameManager.Instance.myTeamUseBoostItemInGame[i];
				itemCard.m_nRemainCount = 1;
				req.m_Content.m_cListBoostItem.Add(itemCard);
				GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
			}
		}

		// Random items are read from myMiniGameRandomItem and are also zeroed as they are copied.
		// A second call before refilling would send an empty random-item list.
		for (int i = 0; i < GameManager.Instance.myMiniGameRandomItem.Length; i++)
		{
			if (GameManager.Instance.myMiniGameRandomItem[i] > 0)
			{
				ChaGuPacketLib.PktStruct.ITEM_CARD itemCard;
				itemCard.m_nCode = GameManager.Instance.myMiniGameRandomItem[i];
				itemCard.m_nRemainCount = 1;
				req.m_Content.m_cListRandomItem.Add(itemCard);
				Debug.Log("delete " + GameManager.Instance.myMiniGameRandomItem[i]);
				GameManager.Instance.myMiniGameRandomItem[i] = 0;
			}
		}

        // Both condition lists are handed over by reference before sending, so whatever
        // SetMissionChangeConditionInfo places in them goes out with this request.
        SetMissionChangeConditionInfo(ref req.m_Content.m_cAchieveConditionList, ref req.m_Content.m_cAccumulateConditionList);

        string content = "[WebReqMiniGameEnd]\r\n";
        content += "m_nKickerUID : " + cardID + "\r\n";
		content += "m_nPrevFinalKickScore : " + prevFinalKickScore + "\r\n";
        content += "m_nScore : " + score + "\r\n";
		content += "m_nCombo : " + combo + "\r\n";
        content += "m_nPerfect : " + perfect + "\r\n"; ;
		content += "m_nState : " + stage + "\r\n";
        content += "m_nPowerLevel : " + req.m_Content.m_nPowerLevel + "\r\n";
        content += "m_nSpeedLevel : " + req.m_Content.m_nSpeedLevel + "\r\n";
        content += "m_nStrengthLevel : " + req.m_Content.m_nStrengthLevel + "\r\n";

        Debug.Log(content);
        
        SendMessageToServer(req, MiniGameEndResult, (int)CallBackType.MINIGAME_END);
    }

    public void MiniGameEndResult(string resString)
    {
        ChaGuPacketLib.WebResMiniGameEnd res = CheckResult<ChaGuPacketLib.WebResMiniGameEnd>("MiniGameEndResult", resString, (int)CallBackType.MINIGAME_END);

        if (res == null)
        {
            ProcessCallBack(CallBackType.MINIGAME_END, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
			// MissionManager's end-of-game info is cleared only on a successful reply. On Fail or
			// a missing response, it is left untouched.
			MissionManager.Instance.ClearEndGameInfo();

			string content = "[WebResMiniGameEnd]\r\n";
			content += "m_cComboItem : " + res.m_tMiniGameBaseReward.m_cComboItem.m_tItemCard.m_nCode + "\r\n";
			content += "m_cStageItem : " + res.m_tMiniGameBaseReward.m_cStageItem.m_tItemCard.m_nCode + "\r\n";
			content += "m_cPerfectItem : " + res.m_tMiniGameBaseReward.m_cPerfectItem.m_tItemCard.m_nCode + "\r\n";
			Debug.Log(content);

			// Each of the three booleans is true only when that reward's storage type equals
			// REWARD_STORAGE_TYPE_DIRECT. The reward gold follows, and the last two arguments are
			// passed as 0.
			GameManager.Instance.SetReward(	res.m_tMiniGameBaseReward.m_cComboItem.m_tItemCard.m_nCode,
			                              	res.m_tMiniGameBaseReward.m_cPerfectItem.m_tItemCard.m_nCode,
			                              	res.m_tMiniGameBaseReward.m_cStageItem.m_tItemCard.m_nCode,
											res.m_tMiniGameBaseReward.m_cComboItem.m_tItemCard.m_nRemainCount,
											res.m_tMiniGameBaseReward.m_cStageItem.m_tItemCard.m_nRemainCount,
											res.m_tMiniGameBaseReward.m_cPerfectItem.m_tItemCard.m_nRemainCount,
											res.m_tMiniGameBaseReward.m_cComboItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
											res.m_tMiniGameBaseReward.m_cStageItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
											res.m_tMiniGameBaseReward.m_cPerfectItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
											res.m_tMiniGameBaseReward.m_nGold,
			                                0,
			                                0);

			// The result panel receives the same item codes, remain counts and gold as SetReward,
			// without the storage-type flags.
			MiniGame_UI.Instance.ResultPanelScript.SetResultData(res.m_tMiniGameBaseReward.m_cComboItem.m_tItemCard.m_nCode,
			                                                    res.m_tMiniGameBaseReward.m_cPerfectItem.m_tItemCard.m_nCode,
			                                                    res.m_tMiniGameBaseReward.m_cStageItem.m_tItemCard.m_nCode,
			                                                    res.m_tMiniGameBaseReward.m_cComboItem.m_tItemCard.m_nRemainCount,
			                                                    res.m_tMiniGameBaseReward.m_cStageItem.m_tItemCard.m_nRemainCount,
			                                                    res.m_tMiniGameBaseReward.m_cPerfectItem.m_tItemCard.m_nRemainCount,
			                                                    res.m_tMiniGameBaseReward.m_nGold);

			// Balances are set last, to the server's final totals.
			GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;
			GameManager.Instance.myGold.v = res.m_nFinalGold;
			GameManager.Instance.myCash.v = res.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;

            
            ProcessCallBack(CallBackType.MINIGAME_END, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.MINIGAME_END, false, -100);
        }
    }
    #endregion

    // 미니게임 - 지난주 친구 순위 결과
    #region 
    public void LastFriendMiniGameResultRequest(CallBackFunc del)
    {
        ChaGuPacketLib.WebReqLastFriendMiniGameResult req = new ChaGuPacketLib.WebReqLastFriendMiniGameResult();

        callbackFuncs[(int)CallBackType.MINIGAME_LASTFRIENDRESULT] = del;

        SendMessageToServer(req, LastFriendMiniGameResultResult, (int)CallBackType.MINIGAME_LASTFRIENDRESULT);
    }

    public void LastFriendMiniGameResultResult(string resString)
    {
        ChaGuPacketLib.WebResLastFriendMiniGameResult res = CheckResult<ChaGuPacketLib.WebResLastFriendMiniGameResult>("LastFriendMiniGameResultResult", resString, (int)CallBackType.MINIGAME_LASTFRIENDRESULT);

        if (res == null)
        {
            ProcessCallBack(CallBackType.MINIGAME_LASTFRIENDRESULT, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            // The list is cleared only on Success, so a failed reply leaves the previous ranking
            // in place. An empty server list leaves it empty.
            GameManager.Instance.myFriendMinigameResultInfoList.Clear();
            for (int i = 0; i < res.m_cMiniGameRankInfoList.Count; i++)
            {
                GameManager.MyFriendMinigameResultInfo resultInfo = new GameManager.MyFriendMinigameResultInfo();
                resultInfo.rank = res.m_cMiniGameRankInfoList[i].m_nRank;
                resultInfo.winPoint = res.m_cMiniGameRankInfoList[i].m_nWinPoint;
                resultInfo.emblemIndex = res.m_cMiniGameRankInfoList[i].m_nEmblem;
                // The server's m_sPubID is stored in the kakaoId field of each entry.
                resultInfo.kakaoId = res.m_cMiniGameRankInfoList[i].m_sPubID;
                GameManager.Instance.myFriendMinigameResultInfoList.Add(resultInfo);
            }

            // The player's own rank and win points, and the reward item's code and count, are
            // stored in separate GameManager fields, not in the list.
            GameManager.Instance.myFriendMinigameResultMyRank = res.m_tMyRankInfo.m_nRank;
            GameManager.Instance.myFriendMinigameResultMyWinPoint = res.m_tMyRankInfo.m_nWinPoint;
            GameManager.Instance.myFriendMinigameRewardItemCode = res.m_tRewardItem.m_tItemCard.m_nCode;
            GameManager.Instance.myFriendMinigameRewardItemRemainCount = res.m_tRewardItem.m_tItemCard.m_nRemainCount;

            ProcessCallBack(CallBackType.MINIGAME_LASTFRIENDRESULT, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.MINIGAME_LASTFRIENDRESULT, false, -100);
        }
    }
    #endregion

    #region BuyItem
    
    /// <summary>
    /// nTutorBuying defaults to 0 and is sent unchanged as m_nTutorialBuy. Only the value 2 changes
    /// local state.
    /// </summary>
    public void BuyItemRequest(CallBackFunc del , int nItemIndex, byte nTutorBuying = 0)
    {
        callbackFuncs[(int)CallBackType.BUY_ITEM] = del;

        // The index must resolve to a shop entry, because shop is dereferenced below without a
        // check.
        GameManager.Shop shop = GameManager.Instance.GetShopTable(nItemIndex);

		// bRepurchase is set for every call, so a value of 2 leaves it true. Any other value
		// resets it to false. BuyItemResult and ReBuyingEndResult read or reset this flag.
		if (nTutorBuying == 2)
		{
			GameManager.Instance.bRepurchase = true;
		}
		else
		{
			GameManager.Instance.bRepurchase = false;
		}

        ChaGuPacketLib.WebReqBuyItem req = new ChaGuPacketLib.WebReqBuyItem();
		req.m_Content.m_nShopItemIndex = shop.index;
		req.m_Content.m_nPaymentType = (byte)shop.payType;
		// The request carries the entry's basePrice. The log lines below print shop.price.
		req.m_Content.m_nPrice = shop.basePrice;
		req.m_Content.m_nTutorialBuy = nTutorBuying;
        
        string content = "[WebReqBuyItem]\r\n";
        content += "nItemIndex : " + nItemIndex + "\r\n";
		content += "m_nShopItemIndex : " + shop.index + "\r\n";
		content += "m_nPaymentType : " + shop.payType + "\r\n";
		content += "m_nPrice : " + shop.price;

		Debug.Log(content);

		Debug.Log(string.Format("Req :: nItemIndex : {0},   shop.index : {1},     shop.payType : {2},        shop.price : {3}        tutor : {4}",
											nItemIndex, shop.index, shop.payType, shop.price, nTutorBuying));

        SendMessageToServer(req, BuyItemResult, (int)CallBackType.BUY_ITEM);
    }


    public void BuyItemResult(string resString)
    {
        ChaGuPacketLib.WebResBuyItem res = CheckResult<ChaGuPacketLib.WebResBuyItem>("BuyItemResult", resString, (int)CallBackType.BUY_ITEM);

        if (res == null)
        {
            ProcessCallBack(CallBackType.BUY_ITEM, false, -1);
            return;
        }
        if (res.m_nResult == WebResultBase.Success)
        {

			GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;
			GameManager.Instance.myCash.v = res.m_nFinalCash;
			GameManager.Instance.myGold.v = res.m_nFinalGold;
			GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;
			GameManager.Instance.myCombineMileage.v = res.m_nFinalCombineMileage;
			GameManager.Instance.VIPmileage.v = res.m_nFinalVipMileage;

			// The bought-item list goes to GameManager after the balances are updated.
			GameManager.Instance.CardShop_BuyingResult(res.m_cBuyItemInfoList);


			// log
			GameManager.Shop buyItemRes = GameManager.Instance.GetShopTable(GameManager.Instance.nShopSelected_RealBuyingItemIndex);
			// The log looks up nShopSelected_RealBuyingItemIndex, not the index from the request.
			// If no entry is found, logging is skipped, but the success callback still fires.
			if (buyItemRes != null)
			{
				// The logged price is the table price, or repurchasePrice when the bRepurchase
				// flag set in BuyItemRequest is true.
				int price = (int)buyItemRes.price;
				if (GameManager.Instance.bRepurchase)
				{
					price = buyItemRes.repurchasePrice;
				}

				// For type 5, a cash exchange is logged only for the CHAGUBALL or SOCIAL_POINT pay
				// types. Other pay types for this type log nothing.
				if (buyItemRes.type == 5)
				{
					if (buyItemRes.payType == GameManager.Shop.PAY_TYPE.CHAGUBALL || buyItemRes.payType == GameManager.Shop.PAY_TYPE.SOCIAL_POINT)
					{	// 캐시거래
						FenretoLogManager.Instance.CashExchange(GameManager.Instance.nShopSelected_RealBuyingItemIndex, 
							buyItemRes.type, buyItemRes.payType);
					}
				}
				else if (buyItemRes.type == 3)
				{
					// For type 3, only the CHAGUBALL pay type logs a cash exchange.
					if (buyItemRes.payType == GameManager.Shop.PAY_TYPE.CHAGUBALL)
					{	// 캐시거래
						FenretoLogManager.Instance.CashExchange(GameManager.Instance.nShopSelected_RealBuyingItemIndex,
							buyItemRes.type,
							buyItemRes.payType);
					}
				}
				else
				{
					// For all other types, the item's card type chooses the log: card type 12 logs
					// EnlargeFacility, and anything else logs ItemBuy with the count and the price
					// worked out above.
					byte cardType = ChaGuPacketLib.Define.CardType.GetCardType(buyItemRes.itemIndex);
					if (cardType == 12)
					{
						FenretoLogManager.Instance.EnlargeFacility(GameManager.Instance.nShopSelected_RealBuyingItemIndex);
					}
					else
					{
						FenretoLogManager.Instance.ItemBuy(buyItemRes.index, buyItemRes.count, price, buyItemRes.payType);
					}
				}
			}

			Debug.Log(string.Format("Res :: myWhistleCount.v : {0},   myCash.v : {1},     myGold.v : {2},        mySocialCount.v : {3}",
							res.m_nFinalBallCount, res.m_nFinalCash, res.m_nFinalGold, res.m_nFinalSocialCount));

            ProcessCallBack(CallBackType.BUY_ITEM, true, 1);

        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.BUY_ITEM, false, -100);
        }

    }

	// 재구매 종료
	public void ReBuyingEndRequest(CallBackFunc del)
	{
		// This request carries no fields. On Success, the reply only clears bRepurchase.
		callbackFuncs[(int)CallBackType.REBUYING_END] = del;
		ChaGuPacketLib.WebReqCloseRePurchaseItem req = new ChaGuPacketLib.WebReqCloseRePurchaseItem();
		
		SendMessageToServer(req, ReBuyingEndResult, (int)CallBackType.REBUYING_END);
	}
	
	
	public void ReBuyingEndResult(string resString)
	{
		ChaGuPacketLib.WebResCloseRePurchaseItem res = CheckResult<ChaGuPacketLib.WebResCloseRePurchaseItem>("ReBuyingEndResult", resString, (int)CallBackType.REBUYING_END);
		
		if (res == null)
		{
			ProcessCallBack(CallBackType.REBUYING_END, false, -1);
			return;
		}
		if (res.m_nResult == WebResultBase.Success)
		{
			// Clearing bRepurchase here means later BuyItemResult logs use the normal price again,
			// until BuyItemRequest is called with 2.
			GameManager.Instance.bRepurchase = false;
			
			ProcessCallBack(CallBackType.REBUYING_END, true, 1);
			
		}
		else if (res.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack(CallBackType.REBUYING_END, false, -100);
		}
		
	}
	#endregion

    #region 싱글 리그

    public void SingleLeagueLobbyInfoRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.SINGLE_LEAGUE_INFO] = del;
        ChaGuPacketLib.WebReqSingleLeagueInfo req = new ChaGuPacketLib.WebReqSingleLeagueInfo();

        SendMessageToServer(req, SingleLeagueInfoResult, (int)CallBackType.SINGLE_LEAGUE_INFO);
    }
    
    public void SingleLeagueInfoResult(string resString)
    {
        ChaGuPacketLib.WebResSingleLeagueInfo res = CheckResult<ChaGuPacketLib.WebResSingleLeagueInfo>("SingleLeagueInfoResult", resString, (int)CallBackType.SINGLE_LEAGUE_INFO);

        if (res == null)
        {
            ProcessCallBack(CallBackType.SINGLE_LEAGUE_INFO, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            // The rival team number is kept in MissionManager and is also used below to count wins
            // against that rival.
            MissionManager.Instance.myRivalTeamIndex = res.m_nRivalTeamNumber;
			// The repeat-season flag is true only when m_nRepeatLeague is exactly 1.
			GameManager.Instance.mySingleLeagueReSeasonPlay = (res.m_nRepeatLeague == 1);

            GameManager.Instance.singleLeagueMatchScheduleList.Clear();
			// The schedule and the ranking table are replaced, not merged. The ranking list is
			// sorted in place right after it is filled.
			GameManager.Instance.singleLeagueMatchScheduleList.AddRange(res.m_cMyTeamMatchSchedule);

			GameManager.Instance.MakeSingleLeaguePlayerRecord(ref res.m_cPlayerSeasonRecordList);

            GameManager.Instance.singleLeagueTeamRankingList.Clear();
			GameManager.Instance.singleLeagueTeamRankingList.AddRange(res.m_cRankingTable);
			GameManager.Instance.SortSingleLeagueRank(ref GameManager.Instance.singleLeagueTeamRankingList);

			GameManager.Instance.SetSingleLeagueTeamHistory(ref res.m_cSLeagueHistory);

			// Any value other than 1 is stored as 0. When IsThereLeagueEndMissionReward reports
			// true, the reward request is sent at once from this reply handler.
			GameManager.Instance.nIsSingleLeagueEndReward = (res.m_nSLeagueEndReward == 1) ? 1 : 0;
			if (GameManager.Instance.IsThereLeagueEndMissionReward())
			{
				GameManager.Instance.RequestSingleLeagueReward();
			}

            MissionManager.Instance.MakeClubOwnerRoundList();

			// All three counters are reset. Only the rival win count is rebuilt from the schedule
			// here; the continue-win and continue-lose counts stay 0.
			GameManager.Instance.myTeamSingleLeagueSeasonContinueWinCount.v = 0;
			GameManager.Instance.myTeamSingleLeagueSeasonContinueLoseCount.v = 0;
			GameManager.Instance.myTeamSingleLeagueSeasonRivalWinCount.v = 0;
			for (int i = 0; i < res.m_cMyTeamMatchSchedule.Count; i++)
			{
				// Only matches before the current round are counted. With mySingleLeagueRound 3,
				// indices 0 and 1 are read and the loop stops at i = 2.
				if (i + 1 >= GameManager.Instance.mySingleLeagueRound)
					break;

				int opponentIndex = 0;
				int winScore = 0;
				int loseScore = 0;
				// Team index 0 is taken as the player's side. With home 0, visit 5 and a score of
				// 3-1, the opponent is 5, winScore is 3 and loseScore is 1. If neither side is 0,
				// all three values stay 0.
				if (res.m_cMyTeamMatchSchedule[i].m_nTeamIdx_Home == 0)
				{
					opponentIndex = res.m_cMyTeamMatchSchedule[i].m_nTeamIdx_Visit;
					winScore = res.m_cMyTeamMatchSchedule[i].m_nScore_Home;
					loseScore = res.m_cMyTeamMatchSchedule[i].m_nScore_Visit;
				}
				else if (res.m_cMyTeamMatchSchedule[i].m_nTeamIdx_Visit == 0)
				{
					opponentIndex = res.m_cMyTeamMatchSchedule[i].m_nTeamIdx_Home;
					winScore = res.m_cMyTeamMatchSchedule[i].m_nScore_Visit;
					loseScore = res.m_cMyTeamMatchSchedule[i].m_nScore_Home;
				}

				// A rival win is counted only when the opponent is the rival team and the player's
				// score is strictly higher, so a draw adds nothing.
				if (opponentIndex == res.m_nRivalTeamNumber)
				{
					if (winScore > loseScore)
						GameManager.Instance.myTeamSingleLeagueSeasonRivalWinCount.v++;
				}
			}


            ProcessCallBack(CallBackType.SINGLE_LEAGUE_INFO, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.SINGLE_LEAGUE_INFO, false, -100);
        }
    }

	// 싱글리그 종료 후 랭킹보드 요청
	public void SingleLeagueBestPlayerRequest(CallBackFunc del)
	{
		// This request has no fields. The caller's delegate is stored under
		// SINGLE_LEAGUE_BESTPLAYER before sending.
		callbackFuncs[(int)CallBackType.SINGLE_LEAGUE_BESTPLAYER] = del;
		ChaGuPacketLib.WebReqSLeagueBestPlayer req = new ChaGuPacketLib.WebReqSLeagueBestPlayer();
		
		SendMessageToServer(req, SingleLeagueBestPlayerResult, (int)CallBackType.SINGLE_LEAGUE_BESTPLAYER);
	}
	#endregion
}
