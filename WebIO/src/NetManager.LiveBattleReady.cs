/*
 * Sends web requests to the server and applies the replies to shared game state. The requests
 * cover card-book ownership updates, the last supercup season and supercup match history,
 * fixed-charge buff renewal, live-battle records, and the two sides of live-battle preparation.
 * Each request method stores the caller's delegate in callbackFuncs under its UniqueWebID slot,
 * builds a request packet, and passes it to SendMessageToServer with the matching result handler.
 * Each handler parses the reply through CheckResult and reports -1 through ProcessCallBack when
 * that returns null. On Success it writes the reply into GameManager or MultiGameManager and
 * reports 1; on Fail it reports -100. Each slot holds one delegate, so a second request of the
 * same kind stores over the first one's delegate.
 */
using System.Security.Cryptography;
using System.Collections.Generic;
using System;
using UnityEngine;
using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;

//Web
public partial class NetManager : MonoBehaviour
{
    // 보유 카드 리스트 전송
    public void CardBookOwnershipListAddRequest(CallBackFunc del, List<int> sendCardList)
    {
        // The delegate goes into the CARDBOOK_ADD slot before sending, so it is already in place
        // whenever the reply handler runs.
        callbackFuncs[(int)UniqueWebID.CARDBOOK_ADD] = del;

        WebReqPlayerGuideBookUpdate req = new WebReqPlayerGuideBookUpdate();
        
        // sendCardList must not be null, because Count is read here. An empty list still sends the
        // request, just with no codes added.
        if (sendCardList.Count > 0)
        {
            req.m_Content.m_cPlayerCodeList.AddRange(sendCardList);
        }

        // CardBookOwnershipListAddResult is the handler that receives the raw reply string for
        // this request.
        SendMessageToServer(req, CardBookOwnershipListAddResult, (int)UniqueWebID.CARDBOOK_ADD);
    }

    public void CardBookOwnershipListAddResult(string resString)
    {
        // A null result means CheckResult could not give a usable reply, and the caller is told -1
        // instead of a server result.
        WebResPlayerGuideBookUpdate chkres = CheckResult<WebResPlayerGuideBookUpdate>("CardBookOwnershipListAddResult", resString, (int)UniqueWebID.CARDBOOK_ADD);

        if (chkres == null)
        {
            ProcessCallBack(CallBackType.CARDBOOKADD, false, -1);
            return;
        }

        // Only Success and Fail reach ProcessCallBack; any other m_nResult value ends the handler
        // without a callback.
        if (chkres.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.CARDBOOKADD, true, 1);
            // Logs how many player codes the server's reply lists after the update.
            Debug.Log(" 추가 완료한 서버 카운트 : " + chkres.m_cPlayerCodeList.Count);
        }
        else if (chkres.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.CARDBOOKADD, false, -100);
        }
    }
    
    public void SupercupLastSeasonRequest(CallBackFunc del)
    {
        // Stores the caller's delegate in the supercup last-season slot, then sends a request with
        // no extra fields.
        callbackFuncs[(int)UniqueWebID.SUPERCUP_LAST_SEASON_RESULT] = del;
        WebReqLastSuperCupResult req = new WebReqLastSuperCupResult();
        SendMessageToServer(req, SupercupLastSeasonResult, (int)UniqueWebID.SUPERCUP_LAST_SEASON_RESULT);
    }
    
    private void SupercupLastSeasonResult(string resString)
    {
        CallBackType callbackType = CallBackType.SUPERCUP_LAST_SEASON_RESULT;
        WebResLastSuperCupResult chkres = CheckResult<WebResLastSuperCupResult>("SupercupLastSeasonResult", resString, (int)callbackType);

        if (chkres == null)
        {
            ProcessCallBack(callbackType, false, -1);
            return;
        }

        if (chkres.m_nResult == WebResultBase.Success)
        {
            GameManager gameManager = GameManager.Instance;
            gameManager.supercupLastSeasonRanking = chkres.nMyRank;
            gameManager.supercupLastSeasonRankingRate = chkres.fRankRate;
            gameManager.supercupLastSeasonScore = chkres.nScore;
            // The received flag is set on any Success reply, even when the reward list is empty.
            gameManager.supercupLastSeasonRewardReceived = true;
            // Clearing first makes the reply replace earlier rewards rather than append to them.
            gameManager.supercupLastSeasonRewardList.Clear();
            int rewardCount = chkres.m_cRewardItemList.Count;
            // The two arrays are parallel, one entry per reward at the same index. For example,
            // rewards (code 10, count 3) and (code 20, count 1) give codes {10, 20} and counts {3,
            // 1}.
            int[] rewardCodeList = new int[rewardCount];
            int[] rewardCountList = new int[rewardCount];
            for (int i = 0; i < rewardCount; ++i)
            {
                ITEM_CARD itemCard = chkres.m_cRewardItemList[i].m_tItemCard;
                int rewardCode = itemCard.m_nCode;
                // The item card's m_nRemainCount is what is used as the reward amount.
                int rewardCount1 = itemCard.m_nRemainCount;
                rewardCodeList[i] = rewardCode;
                rewardCountList[i] = rewardCount1;
                gameManager.supercupLastSeasonRewardList.Add(new GameManager.SeasonReward(rewardCode, rewardCount1));
            }
            // The arrays are filled only to hand the season result and rewards to the log manager
            // in this call.
            FenretoLogManager.Instance.SupercupSeasonOff(chkres.nScore, chkres.nMyRank, chkres.fRankRate, rewardCodeList, rewardCountList);
            ProcessCallBack(callbackType, true, 1);
        }
        else if (chkres.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(callbackType, false, -100);
        }
    }

    public void SupercupHistroyRequest(CallBackFunc del)
    {
        // Stores the delegate in the supercup history slot; the request carries no fields.
        callbackFuncs[(int)UniqueWebID.SUPERCUP_HISTORY] = del;
        WebReqSuperCupHistory req = new WebReqSuperCupHistory();
        SendMessageToServer(req, SupercupHistoryResult, (int)UniqueWebID.SUPERCUP_HISTORY);
    }
    
    private void SupercupHistoryResult(string resString)
    {
        CallBackType callbackType = CallBackType.SUPERCUP_HISTORY;
        WebResSuperCupHistory chkres = CheckResult<WebResSuperCupHistory>("SupercupHistoryResult", resString, (int)callbackType);

        if (chkres == null)
        {
            ProcessCallBack(callbackType, false, -1);
            return;
        }

        if (chkres.m_nResult == WebResultBase.Success)
        {
            List<GameManager.GameHistoryInfo> historyList = GameManager.Instance.supercupHistoryList;
            // The shared list is cleared in place, so any code holding the same reference sees the
            // new contents.
            historyList.Clear();

            foreach (BattleLeagueHistoryData historyData in chkres.m_cSuperCupHistoryList)
            {
                GameManager.GameHistoryInfo history = new GameManager.GameHistoryInfo();
                history.gameType = MatchMode.SUPERCUP;
                history.enemyTeamName = historyData.m_sTeamName;
                history.enemyProfileImageURL = historyData.m_sProfileUrl;
                history.myScore = historyData.m_nMyScore;
                history.enemyScore = historyData.m_nEnemyScore;
                history.emblemIndex = historyData.m_nEmblem;
                history.gameDate = historyData.m_tMatchDate;
                // Only ENEMY_GIVE_UP counts as a give-up result; every other result type gives
                // false.
                history.giveupResult = historyData.m_nResultType == MatchResult.ENEMY_GIVE_UP;
                // Offense is true only when the group battle type is MY_HOME.
                history.offense = historyData.m_nGroupBattleType == BattleGroupType.MY_HOME;
                historyList.Add(history);
            }

            // The received flag is set only after the list is fully rebuilt.
            GameManager.Instance.supercupHistoryReceived = true;
            ProcessCallBack(callbackType, true, 1);
        }
        else if (chkres.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(callbackType, false, -100);
        }
    }
    #region 정액제 만료 시점 확인
    /// <summary>
    /// type selects which buff codes go into the packet: 0 sends both, 1 only the ChaguBall code, 2
    /// only the gold code. Any other value sends the packet with neither field set here.
    /// </summary>
    public void FixedChargeCheckRequest(CallBackFunc del, int cashCode, int goldCode, int type)
    {
        callbackFuncs[(int)UniqueWebID.FIXEDCHARGECHECK] = del;

        WebReqPeriodEffect req = new WebReqPeriodEffect();

        // A zero code is only logged, not rejected; the request is still sent with it.
        if (cashCode == 0)
        {
            Debug.Log("정액제 갱신 함수 :  차구볼 코드 '0' 값 들어왔음");
        }

        if (goldCode == 0)
        {
            Debug.Log("정액제 갱신 함수 : 골드 코드 '0' 값 들어왔음");
        }
            
        switch (type)
        {
        // 차구볼/골드 둘다 들어오는 것.
        case 0:
            req.m_Content.m_nChaguBallBuff = cashCode;
            req.m_Content.m_nGoldBuff = goldCode;
            break;
        
        // 차구볼만 갱신.
        case 1:
            req.m_Content.m_nChaguBallBuff = cashCode;
            break;
        
        // 골드만 갱신.
        case 2:
            req.m_Content.m_nGoldBuff = goldCode;
            break;
        }
        // FixedChargeCheckResult handles the reply under the FIXEDCHARGECHECK id.
        SendMessageToServer(req, FixedChargeCheckResult, (int)UniqueWebID.FIXEDCHARGECHECK);
    }

    // 정액제 지급 날짜를 받아온다.
    public void FixedChargeCheckResult(string resString)
    {
        WebResPeriodEffect chkres = CheckResult<WebResPeriodEffect>("FixedChargeCheckResult", resString, (int)UniqueWebID.FIXEDCHARGECHECK);
        
        if (chkres == null)
        {
            ProcessCallBack(CallBackType.FIXEDCHARGECHECK, false, -1);
            return;
        }
            
        if (chkres.m_nResult == WebResultBase.Success)
        {
            // The two receive dates from the reply are only logged, not stored anywhere in this
            // handler.
            Debug.Log("차구볼 정액제 지급 날짜 갱신 : " + chkres.m_tChaguBallBuffRecvDate);
            Debug.Log("골드 정액제 지급 날짜 갱신 :"+ chkres.m_tGoldBuffRecvDate);
            ProcessCallBack(CallBackType.FIXEDCHARGECHECK, true, 1);
        }
        else if (chkres.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.FIXEDCHARGECHECK, false, -100);
        }
    }
    // 최종 결과 뱉는 함수.
    public void NetFixedChargeCheckResult(bool bSuccess, int resultValue)
    {
        // Only logs success or failure; resultValue is not read.
        if (bSuccess)
        {
            Debug.Log("정액제 검사 완료");
        }
        else
        {
            Debug.Log("정액제 검사 실패");
        }
    }
    #endregion
    #region 실시간 대전 전제 정보 조회
    public void LiveBattleInfoRequest(CallBackFunc del)
    {
        // Stores the delegate in the live-battle info slot and sends a request with no fields.
        callbackFuncs[(int)UniqueWebID.LIVEBATTLE_INFO] = del;
        WebReqLiveBattleInfo req = new WebReqLiveBattleInfo();
        SendMessageToServer(req, LiveBattleInfoResult, (int)UniqueWebID.LIVEBATTLE_INFO);
    }
    
    private void LiveBattleInfoResult(string resString)
    {
        CallBackType callbackType = CallBackType.LIVEBATTLE_INFO;
        WebResLiveBattleInfo chkres = CheckResult<WebResLiveBattleInfo>("LiveBattleInfoResult", resString, (int)callbackType);

        if (chkres == null)
        {
            ProcessCallBack(callbackType, false, -1);
            return;
        }

        if (chkres.m_nResult == WebResultBase.Success)
        {
            GameManager gameManager = GameManager.Instance;
            // The ticket count is written through the wrapper's v field, as with the other wrapped
            // values in this file.
            gameManager.myMultiGameTicketCount.v = chkres.m_nLiveBattleTicket;
            // The earliest date a match may start goes to MultiGameManager, not GameManager.
            MultiGameManager.Instance.nextMinGameDate = chkres.m_tEnableMatchDate;

            // 랜덤매칭 전적
            gameManager.myMultiGameRandomWinCount = chkres.m_tRand_Match_Record.m_nWin;
            // 기권 + 패배를 전부 같은 숫자로 요청하기로 했다.
            gameManager.myMultiGameRandomLoseCount = chkres.m_tRand_Match_Record.m_nLose + chkres.m_tRand_Match_Record.m_nGiveup;
            // Give-ups are counted in the lose total and also stored on their own. For example,
            // m_nLose 4 and m_nGiveup 2 give a lose count of 6 and a give-up count of 2.
            gameManager.myMultiGameRandomDrawCount = chkres.m_tRand_Match_Record.m_nDraw;
            gameManager.myMultiGameRandomGiveUpCount = chkres.m_tRand_Match_Record.m_nGiveup;

            // 친선경기 전적
            gameManager.myMultiGameFriendWinCount = chkres.m_tFriend_Match_Record.m_nWin;
            // Friendly-match losses use the same rule, with give-ups folded into the lose count.
            gameManager.myMultiGameFriendLoseCount = chkres.m_tFriend_Match_Record.m_nLose + chkres.m_tFriend_Match_Record.m_nGiveup;
            gameManager.myMultiGameFriendDrawCount = chkres.m_tFriend_Match_Record.m_nDraw;
            gameManager.myMultiGameFriendGiveUpCount = chkres.m_tFriend_Match_Record.m_nGiveup;

            // 초대매치 전적
            gameManager.myMultiGameInviteWinCount = chkres.m_tSpeific_Match_Record.m_nWin;
            // Invite-match records come from m_tSpeific_Match_Record, with the same lose plus
            // give-up sum.
            gameManager.myMultiGameInviteLoseCount = chkres.m_tSpeific_Match_Record.m_nLose + chkres.m_tSpeific_Match_Record.m_nGiveup;
            gameManager.myMultiGameInviteDrawCount = chkres.m_tSpeific_Match_Record.m_nDraw;
            gameManager.myMultiGameInviteGiveUpCount = chkres.m_tSpeific_Match_Record.m_nGiveup;

            ProcessCallBack(callbackType, true, 1);
        }
        else if (chkres.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(callbackType, false, -100);
        }
    }
    #endregion
    #region 실시간 대전 준비 요청 (방장)
    public void LiveBattleReadyMasterRequest(CallBackFunc del, string enemyKakaoId, int battleType)
    {
        callbackFuncs[(int)UniqueWebID.LIVEBATTLE_READY_MASTER] = del;
        WebReqPrepareLiveBattle req = new WebReqPrepareLiveBattle();
        // The int is cast to byte, which in the default unchecked context keeps only the low 8
        // bits; for example, 257 becomes 1.
        req.m_Content.m_nBattleType = (byte)battleType;
        req.m_Content.m_sEnemyAccount = enemyKakaoId;
        SendMessageToServer(req, LiveBattleReadyMasterResult, (int)UniqueWebID.LIVEBATTLE_READY_MASTER);
    }

    private void LiveBattleReadyMasterResult(string resString)
    {
        CallBackType callbackType = CallBackType.LIVEBATTLE_READY_MASTER;
        WebResPrepareLiveBattle chkres = CheckResult<WebResPrepareLiveBattle>("LiveBattleReadyMasterResult", resString, (int)callbackType);

        if (chkres == null)
        {
            ProcessCallBack(callbackType, false, -1);
            return;
        }

        if (chkres.m_nResult == WebResultBase.Success)
        {
                // The battle number from the reply is kept for later use by MultiGameManager.
                MultiGameManager.Instance.battleUniqNumber = chkres.m_nBattleNo;
                GameManager.Instance.enemyKakaoProfileImageURL = chkres.m_sProfileUrl;
                
                var gameManager = GameManager.Instance;

                // The old enemy set decks are cleared before the new codes are applied, so a
                // previous opponent's decks do not carry over.
                gameManager.ClearEnemyActiveMultiSetDeck();
                gameManager.SetEnemyActiveMultiSetDeck(ref chkres.m_tEnemyTeamInfo.m_cMultiDeckSetCode);                

            // Resets four boost-item slots and two random-item slots for the local team before the
            // match.
            for (int i = 0; i < 4; ++i)
            {
                GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
            }
            for (int i = 0; i < 2; ++i)
            {
                GameManager.Instance.myTeamUseRandomItemInGame[i] = 0;
            }
            // Defense difficulty is fixed at 1 and team balance at 1.0f for this opponent, not
            // taken from the reply.
            GameManager.Instance.enemyTeamDefenseDifficulty.v = 1;
            GameManager.Instance.enemyTeamUniformIndex.v = chkres.m_tEnemyTeamInfo.m_nUniformCard;
            GameManager.Instance.enemyTeamShoesItemIndex.v = chkres.m_tEnemyTeamInfo.m_nShoesCard;
            GameManager.Instance.enemyTeamMaskItemIndex.v = chkres.m_tEnemyTeamInfo.m_nMaskCard;
            GameManager.Instance.enemyTeamMaskLevel.v = chkres.m_tEnemyTeamInfo.m_nMaskLevel;
            GameManager.Instance.enemyTeamSetDeckIndex.v = chkres.m_tEnemyTeamInfo.m_nSetDeckIndex;
            GameManager.Instance.enemyTeamManagerSetDeckIndex.v = chkres.m_tEnemyTeamInfo.m_nManagerSetDeckIndex;
            GameManager.Instance.enemyTeamEmblemIndex.v = chkres.m_tEnemyTeamInfo.m_nEmblem;
            GameManager.Instance.enemyTeamBalance.v = 1.0f;
            // ServerToClientOptionValue is given VALUE_ON as the second argument, and the mask is
            // shown only when the converted value equals VALUE_ON.
            GameManager.Instance.enemyMaskShowOption = (ServerToClientOptionValue(chkres.m_tEnemyTeamInfo.m_tOptionInfo.m_nMaskVisible, (int)OPT_VALUE.VALUE_ON) == (int)OPT_VALUE.VALUE_ON);

            // Stays -1 unless a card with slot 0 is found, which marks the manager card; if
            // several have slot 0, the last one wins.
            var setEnemyManagerIndex = -1;
            int idx;
            for (idx = 0; idx < chkres.m_tEnemyTeamInfo.m_cPlayerCardList.Count; ++idx)
            {
                int slot = chkres.m_tEnemyTeamInfo.m_cPlayerCardList[idx].m_nSlot;
                // Slots 1 to 11 map to list indexes 0 to 10; for example, slot 7 fills index 6.
                // Slot values outside 0 to 11 are skipped.
                if (slot >= 1 && slot <= 11)
                {
                    var plInfo = new GameManager.PlayerInfo();
                    // A fresh PlayerInfo is reset and placed in the list before its fields are
                    // filled; it is the same object, so later writes land in the list entry.
                    plInfo.ResetAllData();
                    GameManager.Instance.gamePlayEnemyTeamCardList[slot - 1] = plInfo;
                    plInfo.uniqId = chkres.m_tEnemyTeamInfo.m_cPlayerCardList[idx].m_tBaseCard.m_nUniqueID;
                    plInfo.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(chkres.m_tEnemyTeamInfo.m_cPlayerCardList[idx].m_tBaseCard.m_nCode);
                    plInfo.activePotentialIndex = chkres.m_tEnemyTeamInfo.m_cPlayerCardList[idx].m_nActivePotentialIdx;
                    plInfo.condition = chkres.m_tEnemyTeamInfo.m_cPlayerCardList[idx].m_nCondition;
                    plInfo.exp = chkres.m_tEnemyTeamInfo.m_cPlayerCardList[idx].m_nExp;
                    plInfo.level = chkres.m_tEnemyTeamInfo.m_cPlayerCardList[idx].m_nLevel;
                    plInfo.slotIndex = chkres.m_tEnemyTeamInfo.m_cPlayerCardList[idx].m_nSlot;
                    // The representative player's table index is recorded when this card's unique
                    // id matches the one named in the reply.
                    if (plInfo.uniqId == chkres.m_tEnemyTeamInfo.m_nRepresentPlayerUniqueID)
                    {
                        GameManager.Instance.enemyRepresentPlayerCode = plInfo.tableOriginCardInfo.index;
                    }
                }
                else if (slot == 0)
                {
                    setEnemyManagerIndex = idx;
                }
            }
            // Visits all eleven entries, including slots the reply did not fill; those keep
            // whatever PlayerInfo the list already held.
            for (idx = 0; idx < 11; ++idx)
            {
                var plInfo = GameManager.Instance.gamePlayEnemyTeamCardList[idx];
                // The first ability entry with a matching unique id is used, and break stops the
                // search.
                for (int i = 0; i < chkres.m_tEnemyTeamInfo.m_cPlayerAbilityList.Count; ++i)
                {
                    if (plInfo.uniqId == chkres.m_tEnemyTeamInfo.m_cPlayerAbilityList[i].m_nUniqueID)
                    {
                        plInfo.add_shoot_ability.v = chkres.m_tEnemyTeamInfo.m_cPlayerAbilityList[i].m_tAddAbility.m_nShoot;
                        plInfo.add_dribble_ability.v = chkres.m_tEnemyTeamInfo.m_cPlayerAbilityList[i].m_tAddAbility.m_nDribble;
                        plInfo.add_defensive_ability.v = chkres.m_tEnemyTeamInfo.m_cPlayerAbilityList[i].m_tAddAbility.m_nDefense;
                        plInfo.add_passing_ability.v = chkres.m_tEnemyTeamInfo.m_cPlayerAbilityList[i].m_tAddAbility.m_nPass;
                        plInfo.add_speed_ability.v = chkres.m_tEnemyTeamInfo.m_cPlayerAbilityList[i].m_tAddAbility.m_nSpeed;
                        plInfo.add_catch_ability.v = chkres.m_tEnemyTeamInfo.m_cPlayerAbilityList[i].m_tAddAbility.m_nCatch;
                        plInfo.add_stamina_ability.v =  chkres.m_tEnemyTeamInfo.m_cPlayerAbilityList[i].m_tAddAbility.m_nStrength;
                        break;
                    }
                    
                }
                // The plus-ability list is checked for null before use; the base ability list is
                // read without that check.
                if (chkres.m_tEnemyTeamInfo.m_PlayerPlusAbility != null)
                {
                    for(int i=0; i<chkres.m_tEnemyTeamInfo.m_PlayerPlusAbility.Count; ++i)
                    {
                        if(plInfo.uniqId == chkres.m_tEnemyTeamInfo.m_PlayerPlusAbility[i].m_nUniqueID)
                        {
                            plInfo.plus_add_shoot_ability.v = chkres.m_tEnemyTeamInfo.m_PlayerPlusAbility[i].m_tAddAbility.m_nShoot;
                            plInfo.plus_add_dribble_ability.v = chkres.m_tEnemyTeamInfo.m_PlayerPlusAbility[i].m_tAddAbility.m_nDribble;
                            plInfo.plus_add_defensive_ability.v = chkres.m_tEnemyTeamInfo.m_PlayerPlusAbility[i].m_tAddAbility.m_nDefense;
                            plInfo.plus_add_passing_ability.v = chkres.m_tEnemyTeamInfo.m_PlayerPlusAbility[i].m_tAddAbility.m_nPass;
                            plInfo.plus_add_speed_ability.v = chkres.m_tEnemyTeamInfo.m_PlayerPlusAbility[i].m_tAddAbility.m_nSpeed;
                            plInfo.plus_add_catch_ability.v = chkres.m_tEnemyTeamInfo.m_PlayerPlusAbility[i].m_tAddAbility.m_nCatch;
                            plInfo.plus_add_stamina_ability.v =  chkres.m_tEnemyTeamInfo.m_PlayerPlusAbility[i].m_tAddAbility.m_nStrength;
                            break;
                        }
                    }
                }
                // The plus values are added into the add_ values, while the plus fields keep their
                // own values. For example, add shoot 5 and plus shoot 2 leave add shoot at 7 and
                // plus shoot at 2.
                plInfo.add_shoot_ability.v = plInfo.add_shoot_ability.v + plInfo.plus_add_shoot_ability.v;
                plInfo.add_dribble_ability.v = plInfo.add_dribble_ability.v + plInfo.plus_add_dribble_ability.v;
                plInfo.add_defensive_ability.v = plInfo.add_defensive_ability.v + plInfo.plus_add_defensive_ability.v;
                plInfo.add_passing_ability.v = plInfo.add_passing_ability.v + plInfo.plus_add_passing_ability.v;
                plInfo.add_speed_ability.v = plInfo.add_speed_ability.v + plInfo.plus_add_speed_ability.v;
                plInfo.add_catch_ability.v = plInfo.add_catch_ability.v + plInfo.plus_add_catch_ability.v;
                plInfo.add_stamina_ability.v = plInfo.add_stamina_ability.v + plInfo.plus_add_stamina_ability.v;
                // Sums the seven plus values. For example, plus values 2, 1, 0, 3, 0, 0, 1 give 7.
                float plei = plInfo.plus_add_shoot_ability.v + plInfo.plus_add_dribble_ability.v
                    + plInfo.plus_add_defensive_ability.v + plInfo.plus_add_passing_ability.v
                    + plInfo.plus_add_speed_ability.v + plInfo.plus_add_catch_ability.v
                    + plInfo.plus_add_stamina_ability.v;
                // The float sum is cast to int, which drops any fraction toward zero.
                plInfo.plusPoint = (int)plei;
            }
            if (setEnemyManagerIndex >= 0)
            {
                // The manager card's code becomes the manager index, and its active potential
                // index becomes the manager's active skill.
                GameManager.Instance.enemyTeamManagerIndex.v = chkres.m_tEnemyTeamInfo.m_cPlayerCardList[setEnemyManagerIndex].m_tBaseCard.m_nCode;
                GameManager.Instance.enemyTeamManagerActiveSkill.v = chkres.m_tEnemyTeamInfo.m_cPlayerCardList[setEnemyManagerIndex].m_nActivePotentialIdx;
                // The formation is set only when the manager table has an entry: index 0 picks
                // formation_1, any other index picks formation_2. With no entry, the formation is
                // left unchanged.
                var tableData = GameManager.Instance.GetManagerTableData(GameManager.Instance.enemyTeamManagerIndex.v);
                if (tableData != null)
                {
                    if (chkres.m_tEnemyTeamInfo.m_nFormationIndex == 0)
                        GameManager.Instance.enemyTeamFormation.v = tableData.formation_1;
                    else
                        GameManager.Instance.enemyTeamFormation.v = tableData.formation_2;
                }
            }
            else
            {
                // With no manager card, the index becomes 0, while the manager active skill keeps
                // its earlier value.
                GameManager.Instance.enemyTeamManagerIndex.v = 0;
            }
            // Runs only after every enemy team value above is written, because it reads them. The
            // false argument is the same one passed to SetGamePlayerOrganizationChart below.
            GameManager.Instance.SetPlayerCardsAbility(false, GameManager.Instance.enemyTeamManagerIndex.v, GameManager.Instance.enemyTeamManagerActiveSkill.v, GameManager.Instance.enemyTeamUniformIndex.v, GameManager.Instance.enemyTeamShoesItemIndex.v, GameManager.Instance.enemyTeamMaskItemIndex.v, GameManager.Instance.enemyTeamMaskLevel.v, GameManager.Instance.enemyTeamSetDeckIndex.v);
            // The organization chart is built after abilities are applied and before the caller is
            // told the preparation succeeded.
            GameManager.Instance.SetGamePlayerOrganizationChart(false);
            ProcessCallBack(callbackType, true, 1);
        }
        else if (chkres.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(callbackType, false, -100);
        }
    }
    #endregion

    #region 실시간 대전 준비 요청 (도전자)
    /// <summary>
    /// Unlike the master request, this one also sends the battle number of an existing battle.
    /// battleType is cast to byte with the same low-8-bit truncation.
    /// </summary>
    public void LiveBattleReadyChallengerRequest(CallBackFunc del, long battleUniqNo, string enemyKakaoId, int battleType)
    {
        callbackFuncs[(int)UniqueWebID.LIVEBATTLE_READY_CHALLENGER] = del;
        WebReqConfirmLiveBattle req = new WebReqConfirmLiveBattle();
        req.m_Content.m_nBattleType = (byte)battleType;
        req.m_Content.m_nBattleNo = battleUniqNo;
        req.m_Content.m_sEnemyAccount = enemyKakaoId;
        // LiveBattleReadyChallengerResult is named as the handler for the reply in the
        // LIVEBATTLE_READY_CHALLENGER slot.
        SendMessageToServer(req, LiveBattleReadyChallengerResult, (int)UniqueWebID.LIVEBATTLE_READY_CHALLENGER);
    }
    #endregion
}
