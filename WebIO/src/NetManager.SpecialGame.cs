/*
 * Sends special-mode game start and end reports, random booster purchases and social point gifts
 * to the game server, and applies the server's replies to the shared GameManager state. Each
 * request method stores the caller's delegate in callbackFuncs under its CallBackType slot, fills
 * a request object and passes a result method to SendMessageToServer. The result method later
 * parses the reply with CheckResult and reports through ProcessCallBack on the same slot. A reply
 * that fails to parse reports false with -1, a Fail result reports false with -100, and a Success
 * result updates state first and then reports true. The end report reads the boost and random item
 * slots that the start result fills, so a game's start exchange must come before its end exchange.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

using PacketLib;
using ChaGuPacketLib;
using GSFConnector;

using ChatProtocol;

using RoomRelayProtocol;

public partial class NetManager : MonoBehaviour
{
    /// <summary>
    /// Applies the group battle winning streak reply. Only Success and Fail results reach a
    /// callback; any other result code returns without calling back, so the waiting caller is never
    /// notified.
    /// </summary>
    public void GroupBattleConinueWinInfoResult(string resString)
    {
        WebResGroupBattleWinningStreak res = CheckResult<WebResGroupBattleWinningStreak>("GroupBattleConinueWinInfoResult", resString, _WEB_MessageType.GROUP_BATTLE_CONTINUE_WIN);
        if (res == null) { ProcessCallBack(CallBackType.GROUPBATTLE_CONTINUE_WIN, false, -1); return; }
        if (res.m_nResult == WebResultBase.Success)
        {
            // Only the first reward entry is kept. The mail counter rises by exactly one however
            // many entries arrive, so a two-entry list still adds 1.
            if (res.RewardList != null && res.RewardList.Count > 0)
            {
                GameManager.Instance.myGroupBattleContinueRewardItemCode = res.RewardList[0].m_nCode;
                GameManager.Instance.myGroupBattleContinueRewardItemCount = res.RewardList[0].m_nRemainCount;
                GameManager.Instance.myMailTotalCount.v++;
            }
            else
            {
                // With no reward both fields are set to 0, so values from an earlier reply do not
                // remain after this one.
                GameManager.Instance.myGroupBattleContinueRewardItemCode = 0;
                GameManager.Instance.myGroupBattleContinueRewardItemCount = 0;
            }

            // The streak is copied on every success, whether or not a reward came with it.
            GameManager.Instance.myGroupBattleLeagueContinueWinCount = res.WinningStreak;

            ProcessCallBack(CallBackType.GROUPBATTLE_CONTINUE_WIN, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.GROUPBATTLE_CONTINUE_WIN, false, -100); return;
        }
    }

    public void StartSpecialPlayRequest(CallBackFunc del, int selectedStageIndex, bool[] selItems)
    {
        // The delegate must be stored before sending so that StartSpecialPlayResult can reach it
        // through ProcessCallBack. A second start request sent before the reply arrives replaces
        // the first delegate.
        callbackFuncs[(int)CallBackType.SPECIAL_START_GAME] = del;
        WebReqStartSpecialPlay req = new WebReqStartSpecialPlay();
        Debug.Log("==========================     StartSpecialPlayRequest() start ============================");
        req.m_Content.m_nStageIndex = selectedStageIndex;
        GameManager gm = GameManager.Instance;
        // sst is used without a null check, so the selected stage index must have a team table
        // entry.
        GameManager.SpecialStageTeam sst = gm.GetSpecialStageTeamTable(selectedStageIndex);
        req.m_Content.m_nTeamIndex = sst.teamNumber;
        // Each true flag adds its position as a byte. For example, {false, true, true} adds 1 and
        // then 2.
        for (int i = 0; i < selItems.Length; ++i)
            if (selItems[i] == true)
                req.m_Content.m_cSelectPlayItem.Add((byte)i);
        // The two bought random items are sent here. StartSpecialPlayResult sets both back to 0 on
        // success.
        req.m_Content.m_nRandomItem1 = gm.mySpecialModeRandomItem[0];
        req.m_Content.m_nRandomItem2 = gm.mySpecialModeRandomItem[1];

        // A loaned card unique ID of 0 means no friend card is loaned, so the rent id is sent
        // empty. The card and ability data are sent in either case.
        if (gm.specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID != 0)
            req.m_Content.m_sRentUserPubID = gm.specialModeLoaned_FriendPID;
        else
            req.m_Content.m_sRentUserPubID = string.Empty;

        req.m_Content.m_tRentPlayerCard = gm.specialModeLoanPlayerCard;
        req.m_Content.m_tRentPlayerAbility = gm.specialModeLoanPlayerAbilities;

        req.m_Content.m_nUseItemCode = GameManager.Instance.useInGameItemCode.v;

        Debug.Log(" code : " + gm.specialModeLoanPlayerCard.m_tBaseCard.m_nCode.ToString() + " ,  uid : " + gm.specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID.ToString());

        // Every friend matching both the loaned id and the representative player UID gets a rental
        // date of now. This happens before the server answers, so a failed start still leaves the
        // date changed.
        foreach (GameManager.MyFriendInfo friend in gm.myFriendList)
        {
            if (friend.kakaoId == gm.specialModeLoaned_FriendPID && friend.representPlayerUniqueID == gm.specialModeLoaned_FriendPlayerUID.v)
            {
                friend.specialModeFriendRentalLastDate = gm.GetDateTimeNow();
            }
        }

        SendMessageToServer(req, new WebIO.OnWebResult(this.StartSpecialPlayResult), _WEB_MessageType.SPECIAL_GAME_START);
        Debug.Log("==========================     StartSpecialPlayRequest() end ============================");
    }

    /// <summary>
    /// Applies the start reply: it moves currencies to the server's final values, fills the in-game
    /// item slots, uses up equipment and the chosen item, and reports the tickets spent.
    /// </summary>
    public void StartSpecialPlayResult(string resString)
    {
        WebResStartSpecialPlay res = CheckResult<WebResStartSpecialPlay>("StartSpecialPlayResult", resString, _WEB_MessageType.SPECIAL_GAME_START);
        if (res == null) { ProcessCallBack(CallBackType.SPECIAL_START_GAME, false, -1); return; }
        if (res.m_nResult == WebResultBase.Success)
        {
            // The differences are signed. spentCash is final minus current, so cash going from 100
            // to 70 gives -30, and the log receives Mathf.Abs, which is 30. spentTicket is current
            // minus final, so tickets going from 5 to 4 give 1, and that is the value passed to
            // the callback.
            int spentCash, spentGold, spentTicket;
            spentCash = res.m_nFinalCash - GameManager.Instance.myCash.v;
            // The gold difference is narrowed to int before it is logged.
            spentGold = (int)(res.m_nFinalGold - GameManager.Instance.myGold.v);
            spentTicket = GameManager.Instance.mySpecialModeTicket.v - res.m_nFinalSpecialModeTicket;

            // The spent amounts above must be computed before these lines overwrite the local
            // totals with the server's final values.
            GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;
            GameManager.Instance.myGold.v = res.m_nFinalGold;
            GameManager.Instance.myCash.v = res.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;
            GameManager.Instance.mySpecialModeTicket.v = res.m_nFinalSpecialModeTicket;
            GameManager.Instance.SpecialModeTicketLimit = res.m_nFinalSpecialModeTicketLimit;
            GameManager.Instance.SpecialModeTicketDateTime = res.m_tLastSpcialModeTicketRecvDate;

            GameManager.Instance.ClearEnemyActiveMultiSetDeck();
            int[] _boosterItem = new int[4];
            // Exactly four boost slots are filled from the reply list, in order. Slots beyond the
            // list become 0, and entries past the fourth are ignored. A list of two codes a and b
            // gives [a, b, 0, 0], and the same array is logged.
            for (int i = 0; i < 4; ++i)
			{
                if (i < res.m_cListBoostItem.Count)
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = res.m_cListBoostItem[i].m_nCode;
                    _boosterItem[i] = res.m_cListBoostItem[i].m_nCode;
                }
                else
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
                    _boosterItem[i] = 0;
                }
			}

            FenretoLogManager.Instance.BuyBooster('P', Mathf.Abs(spentGold), Mathf.Abs(spentCash), _boosterItem);

            // The two random item slots follow the same rule: they take the list entries in order
            // and use 0 where the list is short.
            for (int i = 0; i < 2; ++i)
            {
                if (i < res.m_cListRandomItem.Count)
                    GameManager.Instance.myTeamUseRandomItemInGame[i] = res.m_cListRandomItem[i].m_nCode;
                else
                    GameManager.Instance.myTeamUseRandomItemInGame[i] = 0;
            }

            // The bought random items are cleared here because StartSpecialPlayRequest reads them.
            // Without this, the same pair would be sent with the next start request.
            for (int i = 0; i < 2; ++i)
            {
                GameManager.Instance.mySpecialModeRandomItem[i] = 0;
            }
            // The equipped uniform and shoes codes are recorded before UseEquipItemByPlayGame is
            // called with the server's used uniform and shoes values. Its return value is kept in
            // remainItemZeroGamePlay.
            GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
            GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();
            GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(res.m_nUsedUniform, res.m_nUsedShoes);
            GameManager.Instance.UseItemByPlayGame(GameManager.Instance.useInGameItemCode.v);

            // The loan log is written only when the loaned card code is positive and its player
            // info exists. This avoids dereferencing a missing info object.
            if (GameManager.Instance.specialModeLoanPlayerCard.m_tBaseCard.m_nCode > 0 &&
                GameManager.Instance.specialModeLoanPlayerInfo != null)
            {
                FenretoLogManager.Instance.PlayerLoan(GameManager.Instance.specialModeLoaned_FriendPID, 0, GameManager.Instance.specialModeLoanPlayerInfo.tableOriginCardInfo.position);
            }
            ProcessCallBack(CallBackType.SPECIAL_START_GAME, true, spentTicket);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.SPECIAL_START_GAME, false, -100); return;
        }
    }

    /// <summary>
    /// Builds the end-of-game report for a special stage: item slots used, goals scored, team stat
    /// totals, stage event counters and the loan data, followed by mission conditions.
    /// </summary>
    public void SpecialGameEndRequest(CallBackFunc del, int specialStageIndex, long stageGold)
    {
        callbackFuncs[(int)CallBackType.SPECIAL_END_GAME] = del;
        WebReqEndSpecialPlay req = new WebReqEndSpecialPlay();
        req.m_Content.m_nStageNumber = specialStageIndex;
        req.m_Content.m_nInGameplayGold = stageGold;

        // Only slots with a code above 0 are sent, each with a count of 1. For example, slots [7,
        // 0, 9, 0] produce two entries.
        for (int i = 0; i < 4; ++i)
        {
            if (GameManager.Instance.myTeamUseBoostItemInGame[i] > 0)
                req.m_Content.m_cListBoostItem.Add(new ChaGuPacketLib.PktStruct.ITEM_CARD(GameManager.Instance.myTeamUseBoostItemInGame[i], 1));
        }
        for (int i = 0; i < 2; ++i)
        {
            if (GameManager.Instance.myTeamUseRandomItemInGame[i] > 0)
                req.m_Content.m_cListRandomItem.Add(new ChaGuPacketLib.PktStruct.ITEM_CARD(GameManager.Instance.myTeamUseRandomItemInGame[i], 1));
        }


        string DebugGoalList = string.Empty;
        for (int i = 0; i < GameManager.Instance.myTeamGoalInInfoList.Count; ++i)
        {
            // Each recorded goal becomes one GOAL_INFO entry, in the same order as
            // myTeamGoalInInfoList.
            GameManager.MyTeamGoalInInfo goalInfo = GameManager.Instance.myTeamGoalInInfoList[i];
            PktStruct.GOAL_INFO webGoalInfo = new PktStruct.GOAL_INFO();

            // Flags map to wire values: mid-range is 1 and otherwise 0; first half is 0 and
            // otherwise 1; a header is 1 and otherwise 0.
            if (goalInfo.bMidRangeShoot == true)
                webGoalInfo.m_nGoalDistanceType = 1;
            else
                webGoalInfo.m_nGoalDistanceType = 0;

            if (goalInfo.bFirstHalfTime == true)
                webGoalInfo.m_nGoalTimeType = 0;
            else
                webGoalInfo.m_nGoalTimeType = 1;

            if (goalInfo.bHeadingShoot == true)
                webGoalInfo.m_nHeadingType = 1;
            else
                webGoalInfo.m_nHeadingType = 0;

            // A penalty or a penalty shootout goal is sent as event ball type 2; every other goal
            // is sent as 0.
            if (goalInfo.functionType == (int)eHeadingType.PENALTY || goalInfo.functionType == (int)eHeadingType.PENALTYSHOOTOUT)
                webGoalInfo.m_nEventBallType = 2;
            else
                webGoalInfo.m_nEventBallType = 0;

            // The slot is sent one-based, so local slot index 0 is sent as 1.
            webGoalInfo.m_nPlayerSlot = goalInfo.playerSlotIndex + 1;
            webGoalInfo.m_nPotentialGoalType = (byte)goalInfo.potentialIndex;

            webGoalInfo.m_tPlayerInfo.m_nCode = goalInfo.playerCardCode;
            webGoalInfo.m_tPlayerInfo.m_nUniqueID = goalInfo.playerServerId;


            // The player lookup only feeds the debug text. A goal whose card is not found is still
            // added to the request.
            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(goalInfo.playerServerId);
            if (playerInfo != null)
            {
                DebugGoalList += goalInfo.playerServerId + ":" + playerInfo.tableOriginCardInfo.targetName + "\n";
            }

            req.m_Content.m_cMyGoalList.Add(webGoalInfo);
        }
        Debug.Log(DebugGoalList);
        GameManager.PlayerInfo[] myInfos = GameManager.Instance.gamePlayMyTeamCardList;
        int _assistCount = 0, _defenceCount = 0, _gkCount = 0;

        // The loop sums over the first 11 entries of gamePlayMyTeamCardList, so that list needs at
        // least 11 non-null entries. Each record array needs two entries, and both are added. The
        // defence total combines pass-cut, press and tackle successes.
        for (int i = 0; i < 11; ++i)
        {
            _assistCount += (myInfos[i].player.recordAssistCount[0] + myInfos[i].player.recordAssistCount[1]);
            _defenceCount += (myInfos[i].player.recordPassCutSuccessCount[0] + myInfos[i].player.recordPassCutSuccessCount[1] + myInfos[i].player.recordPressSuccessCount[0] + myInfos[i].player.recordPressSuccessCount[1] + myInfos[i].player.recordTackleSuccessCount[0] + myInfos[i].player.recordTackleSuccessCount[1]);
            _gkCount += (myInfos[i].player.recordSavingSuccessCount[0] + myInfos[i].player.recordSavingSuccessCount[1]);
        }
        req.m_Content.m_sRentUserPubID = GameManager.Instance.specialModeLoaned_FriendPID;
        req.m_Content.m_nAssist = _assistCount;
        req.m_Content.m_nBallPosession = (int)GameManager.Instance.myBallPossesion;
        req.m_Content.m_nDefenseSuccessCount = _defenceCount;
        req.m_Content.m_nFirstHalfLoseGoal = GameManager.Instance.enemyTeamFirstHalfScore.v;
        // Second-half goals conceded are the total minus the first half. For example, 3 conceded
        // in total with 1 in the first half gives 2.
        req.m_Content.m_nSecondHalfLoseGoal = GameManager.Instance.enemyTeamScore.v - GameManager.Instance.enemyTeamFirstHalfScore.v;
        req.m_Content.m_nOffSideCount = GameManager.Instance.myTeamOffSideCount.v;
        req.m_Content.m_nPenaltyLineAcceptCount = GameManager.Instance.enemyDribbleCountInMyPenaltyArea.v;
        req.m_Content.m_nSaving = _gkCount;

        GameManager.SpecialStage stageInfo = GameManager.Instance.GetSpecialStageTable(GameManager.Instance.specialModeStageIndex.v);
        // Each event group below is an if/else-if chain, so only the first matching type in
        // written order is reported. A stage carrying several such types reports only the earliest
        // one. A stage with none reports type 0 and count 0. If stageInfo is null, none of the
        // event fields are set here.
        if (stageInfo != null)
        {
            //요물고유 이벤트 처리
            if (stageInfo.CheckType((int)eSpecialModeEventType.SORCERER_APPRENTICE_NUCLEAR_BALL))
            {
                req.m_Content.m_nMyLoseBallEventType = 1;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallByNuclear.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.HALLOWEEN_ROLLING_PUMPKIN))
            {
                req.m_Content.m_nMyLoseBallEventType = 3;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallByRollPumpkin.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.FRANKENSTEIN_BALL))
            {
                req.m_Content.m_nMyLoseBallEventType = 5;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallByFrankenBall.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.RUGBY_SALVAGE))
            {
                req.m_Content.m_nMyLoseBallEventType = 6;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallByRugbyGoalKeeper.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.OIL_FALL))
            {
                req.m_Content.m_nMyLoseBallEventType = 9;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallByOilFall.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.SCORPION_HIJACK))
            {
                req.m_Content.m_nMyLoseBallEventType = 10;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallByScorpion.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.PHARAOH_TORNADO))
            {
                req.m_Content.m_nMyLoseBallEventType = 11;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallByPharaohTornado.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.OIL_DRUM))
            {
                req.m_Content.m_nMyLoseBallEventType = 13;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallByOilDrum.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.SPARTA_ARROW))
            {
                req.m_Content.m_nMyLoseBallEventType = 14;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallBySpartaArrow.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.MUMMY_BANDAGE))
            {
                req.m_Content.m_nMyLoseBallEventType = 15;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallByMummyBandage.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.PHARAOH_STARGATE))
            {
                req.m_Content.m_nMyLoseBallEventType = 16;
                req.m_Content.m_nMyLoseBallEventCount = GameManager.Instance.myTeamLoseBallByPharaoStargate.v;
            }
            else
            {
                req.m_Content.m_nMyLoseBallEventType = 0;
                req.m_Content.m_nMyLoseBallEventCount = 0;
            }

            //내공수전환 이벤트
            if (stageInfo.CheckType((int)eSpecialModeEventType.RUGBY_PARRY))
            {
                // The enemy-side counters follow the same first-match rule. Each branch pairs a
                // fixed type number with the GameManager counter for that event.
                req.m_Content.m_nEnemyLoseBallEventType = 7;
                req.m_Content.m_nEnemyLoseBallEventCount = GameManager.Instance.myTeamBreakRugbyTeamFormation.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.SPARTA_SHIELD))
            {
                req.m_Content.m_nEnemyLoseBallEventType = 8;
                req.m_Content.m_nEnemyLoseBallEventCount = GameManager.Instance.myTeamBreakSpartaTeamFormation.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.BROKE_SPARTA_SHIELD))
            {
                req.m_Content.m_nEnemyLoseBallEventType = 12;
                req.m_Content.m_nEnemyLoseBallEventCount = GameManager.Instance.myTeamDestroySpartaShield.v;
            }
            else if (stageInfo.CheckType((int)eSpecialModeEventType.PHARAOH_CURSE))
            {
                req.m_Content.m_nEnemyLoseBallEventType = 17;
                req.m_Content.m_nEnemyLoseBallEventCount = GameManager.Instance.myTeamLiberatePharaoCurse.v;
            }
            else
            {
                req.m_Content.m_nEnemyLoseBallEventType = 0;
                req.m_Content.m_nEnemyLoseBallEventCount = 0;
            }

            //내 득점유리공 생성 이벤트
            req.m_Content.m_nMyCreateItemEventType = 0;
            // The type and count for this event group are always sent as 0 here, for every stage.
            req.m_Content.m_nMyCreateItemEventCount = 0;

            //상대 득점불리공 생성 이벤트
            if (stageInfo.CheckType((int)eSpecialModeEventType.HARRY_OWL))
            {
                // HARRY_OWL is the only type checked for this group; its count comes from
                // enemyTeamChangeSpecialBallCount.
                req.m_Content.m_nEnemyCreateItemEventType = 2;
                req.m_Content.m_nEnemyCreateItemEventCount = GameManager.Instance.enemyTeamChangeSpecialBallCount.v;
            }
            else
            {
                req.m_Content.m_nEnemyCreateItemEventType = 0;
                req.m_Content.m_nEnemyCreateItemEventCount = 0;
            }
        }

        // This assignment decides the rent id that is actually sent. It is empty when the loaned
        // card unique ID is 0, matching the rule in StartSpecialPlayRequest.
        if (GameManager.Instance.specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID != 0)
            req.m_Content.m_sRentUserPubID = GameManager.Instance.specialModeLoaned_FriendPID;
        else
            req.m_Content.m_sRentUserPubID = string.Empty;

        req.m_Content.m_tRentPlayerCard = GameManager.Instance.specialModeLoanPlayerCard;
        req.m_Content.m_tRentPlayerAbility = GameManager.Instance.specialModeLoanPlayerAbilities;

        // The condition lists are filled by reference just before sending, so they reflect mission
        // state at send time.
        SetMissionChangeConditionInfo(ref req.m_Content.m_cAchieveConditionList, ref req.m_Content.m_cAccumulateConditionList);
        SendMessageToServer(req, new WebIO.OnWebResult(this.SpecialGameEndResult), _WEB_MessageType.SPECIAL_GAME_END);
    }

    /// <summary>
    /// Applies the end reply: it stores section and mission rewards, syncs currencies, updates the
    /// stage's clear flags and star total, notifies MissionManager and writes the game-end log.
    /// </summary>
    public void SpecialGameEndResult(string resString)
    {
        WebResEndSpecialPlay res = CheckResult<WebResEndSpecialPlay>("SpecialGameEndResult", resString, _WEB_MessageType.SPECIAL_GAME_END);
        if (res == null) { ProcessCallBack(CallBackType.SPECIAL_END_GAME, false, -1); return; }
        if (res.m_nResult == WebResultBase.Success)
        {
            // 미션 종료
            MissionManager.Instance.ClearEndGameInfo();

            // A section reward code above 0 is recorded. The item goes straight into the inventory
            // only when its storage type is DIRECT; otherwise only the code is stored.
            if (res.m_tSectionClearReward_1.m_tItemCard.m_nCode > 0)
            {
                GameManager.Instance.specialStageSectionClearReward1 = res.m_tSectionClearReward_1.m_tItemCard.m_nCode;
                if (res.m_tSectionClearReward_1.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT)
                    GameManager.Instance.AddNewMyItemCard(res.m_tSectionClearReward_1.m_tItemCard.m_nCode, res.m_tSectionClearReward_1.m_tItemCard.m_nRemainCount);
            }
            if (res.m_tSectionClearReward_2.m_tItemCard.m_nCode > 0)
            {
                GameManager.Instance.specialStageSectionClearReward2 = res.m_tSectionClearReward_2.m_tItemCard.m_nCode;
                if (res.m_tSectionClearReward_2.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT)
                    GameManager.Instance.AddNewMyItemCard(res.m_tSectionClearReward_2.m_tItemCard.m_nCode, res.m_tSectionClearReward_2.m_tItemCard.m_nRemainCount);
            }

            // The log is written when either stored section reward field is positive.
            if (GameManager.Instance.specialStageSectionClearReward1 > 0 || GameManager.Instance.specialStageSectionClearReward2 > 0)
            {
                FenretoLogManager.Instance.GetWorldClearItem(GameManager.Instance.specialModeStageIndex.v, GameManager.Instance.specialStageSectionClearReward1, GameManager.Instance.specialStageSectionClearReward2);
            }

            // SetReward receives, for each of the three missions, the item code, the count and
            // whether storage is DIRECT, followed by the base gold and the in-game gold.
            GameManager.Instance.SetReward(res.m_tBaseReward.m_cMission1Reward.m_tItemCard.m_nCode, res.m_tBaseReward.m_cMission2Reward.m_tItemCard.m_nCode, res.m_tBaseReward.m_cMission3Reward.m_tItemCard.m_nCode, res.m_tBaseReward.m_cMission1Reward.m_tItemCard.m_nRemainCount, res.m_tBaseReward.m_cMission2Reward.m_tItemCard.m_nRemainCount, res.m_tBaseReward.m_cMission3Reward.m_tItemCard.m_nRemainCount, res.m_tBaseReward.m_cMission1Reward.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT, res.m_tBaseReward.m_cMission2Reward.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT, res.m_tBaseReward.m_cMission3Reward.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT, res.m_tBaseReward.m_nGold, res.m_nInGameplayGold, 0);

            GameManager.Instance.myCash.v = res.m_nFinalCash;
            GameManager.Instance.myGold.v = res.m_nFinalGold;
            GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;

            // Only the first mask material entry is used. An empty list resets newPupOnItme to
            // code 0 and count 0.
            if (res.m_cMaskMaterialList.Count > 0)
            {
                GameManager.Instance.AddNewPutOnItem(res.m_cMaskMaterialList[0]);
            }
            else
            {
                GameManager.Instance.newPupOnItme.m_nCode = 0;
                GameManager.Instance.newPupOnItme.m_nRemainCount = 0;
            }

            ChaGuPacketLib.PktStruct.StageClearInfo stageClearInfo;
            // The lookup uses the current special stage index. The once-cleared flag set from the
            // lookup is then replaced by the status check below, so only an entry with status "Y"
            // counts as once cleared.
            bool hasClearInfo = GameManager.Instance.m_specialStageClearInfoMap.TryGetValue(GameManager.Instance.specialModeStageIndex.v, out stageClearInfo);

            GameManager.Instance.specialModeOnceClearedStage = hasClearInfo;

            bool bNewTotalStar = false;

            if (hasClearInfo == true && (stageClearInfo.m_sStatus == "Y"))
            {
                GameManager.Instance.specialModeOnceClearedStage = true;
            }
            else
            {
                GameManager.Instance.specialModeOnceClearedStage = false;
            }

            // For an existing entry, a star is added only for a mission that is rewarded now and
            // is not yet marked. For example, with Clear_1 already 1 and rewards now for missions
            // 1 and 2, the total star count rises by 1, and only Clear_2 changes.
            if (hasClearInfo == true)
            {
                if (stageClearInfo.m_nClear_1 == 0 && res.m_tBaseReward.m_cMission1Reward.m_tItemCard.m_nCode > 0)
                {
                    GameManager.Instance.specialStageTotalStar.v++;
                    stageClearInfo.m_nClear_1 = 1;
                    bNewTotalStar = true;
                }
                if (stageClearInfo.m_nClear_2 == 0 && res.m_tBaseReward.m_cMission2Reward.m_tItemCard.m_nCode > 0)
                {
                    GameManager.Instance.specialStageTotalStar.v++;
                    stageClearInfo.m_nClear_2 = 1;
                    bNewTotalStar = true;
                }
                if (stageClearInfo.m_nClear_3 == 0 && res.m_tBaseReward.m_cMission3Reward.m_tItemCard.m_nCode > 0)
                {
                    GameManager.Instance.specialStageTotalStar.v++;
                    stageClearInfo.m_nClear_3 = 1;
                    bNewTotalStar = true;
                }
                if (bNewTotalStar == true)
                {
                    stageClearInfo.m_sStatus = "Y";
                    // The entry is removed and added again under the same key so that the map
                    // holds the updated flags and status.
                    GameManager.Instance.m_specialStageClearInfoMap.Remove(GameManager.Instance.specialModeStageIndex.v);
                    GameManager.Instance.m_specialStageClearInfoMap.Add(GameManager.Instance.specialModeStageIndex.v, stageClearInfo);
                }
            }
            else
            {
                // With no entry, a new one is built from this game's rewards. Its status is "Y" if
                // any mission was rewarded and "N" otherwise, and it is always added to the map.
                stageClearInfo = new PktStruct.StageClearInfo();
                if (res.m_tBaseReward.m_cMission1Reward.m_tItemCard.m_nCode > 0)
                {
                    GameManager.Instance.specialStageTotalStar.v++;
                    stageClearInfo.m_nClear_1 = 1;
                    bNewTotalStar = true;
                }
                if (res.m_tBaseReward.m_cMission2Reward.m_tItemCard.m_nCode > 0)
                {
                    GameManager.Instance.specialStageTotalStar.v++;
                    stageClearInfo.m_nClear_2 = 1;
                    bNewTotalStar = true;
                }
                if (res.m_tBaseReward.m_cMission3Reward.m_tItemCard.m_nCode > 0)
                {
                    GameManager.Instance.specialStageTotalStar.v++;
                    stageClearInfo.m_nClear_3 = 1;
                    bNewTotalStar = true;
                }
                if (bNewTotalStar == true)
                {
                    stageClearInfo.m_sStatus = "Y";
                }
                else
                {
                    stageClearInfo.m_sStatus = "N";
                }

                stageClearInfo.m_nStageIdx = GameManager.Instance.specialModeStageIndex.v;
                GameManager.Instance.m_specialStageClearInfoMap.Add(GameManager.Instance.specialModeStageIndex.v, stageClearInfo);
            }

            // gotStarNumber counts the missions rewarded in this game, whatever was cleared
            // before. In the example above it is 2, although the total star count rose by only 1.
            int gotStarNumber = 0;
            if (res.m_tBaseReward.m_cMission1Reward.m_tItemCard.m_nCode > 0)
                gotStarNumber++;
            if (res.m_tBaseReward.m_cMission2Reward.m_tItemCard.m_nCode > 0)
                gotStarNumber++;
            if (res.m_tBaseReward.m_cMission3Reward.m_tItemCard.m_nCode > 0)
                gotStarNumber++;

            // This check reads the stored flags, so it fires whenever all three are 1, including
            // on replays of a stage that was already fully cleared.
            if (stageClearInfo.m_nClear_1 == 1 && stageClearInfo.m_nClear_2 == 1 && stageClearInfo.m_nClear_3 == 1)
            {
                MissionManager.Instance.Get3StarSpecialStage(GameManager.Instance.specialModeStageIndex.v);
            }

            if (gotStarNumber > 0)
            {
                MissionManager.Instance.GetNewStarSpecialState(gotStarNumber);
            }

            // Three fixed slots for the log, using code 0 and count 0 where a mission gave no
            // reward.
            int[] rewardItems = new int[3] { 0, 0, 0 };
            int[] rewardItemsRemain = new int[3] { 0, 0, 0 };

            if (res.m_tBaseReward.m_cMission1Reward.m_tItemCard.m_nCode > 0)
            {
                rewardItems[0] = res.m_tBaseReward.m_cMission1Reward.m_tItemCard.m_nCode;
                rewardItemsRemain[0] = res.m_tBaseReward.m_cMission1Reward.m_tItemCard.m_nRemainCount;
            }
            if (res.m_tBaseReward.m_cMission2Reward.m_tItemCard.m_nCode > 0)
            {
                rewardItems[1] = res.m_tBaseReward.m_cMission2Reward.m_tItemCard.m_nCode;
                rewardItemsRemain[1] = res.m_tBaseReward.m_cMission2Reward.m_tItemCard.m_nRemainCount;
            }
            if (res.m_tBaseReward.m_cMission3Reward.m_tItemCard.m_nCode > 0)
            {
                rewardItems[2] = res.m_tBaseReward.m_cMission3Reward.m_tItemCard.m_nCode;
                rewardItemsRemain[2] = res.m_tBaseReward.m_cMission3Reward.m_tItemCard.m_nRemainCount;
            }

            // Control modes map to 0 for AI, 1 for analog and 2 for touch. Any other mode leaves
            // the value at 0.
            int ctrlType = 0;
            if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE)
                ctrlType = 0;
            else if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE)
                ctrlType = 1;
            else if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE)
                ctrlType = 2;

            GameManager.Instance.InitLoanPlayer(false);

            int glassEarned = 0;
            // glassEarned takes the code of the first mask material, or 0 when none arrived.
            if (res.m_cMaskMaterialList.Count > 0)
            {
                glassEarned = res.m_cMaskMaterialList[0].m_nCode;
            }

            // The gold logged is the base reward plus the in-game gold.
            FenretoLogManager.Instance.GameEnd('P', rewardItems, rewardItemsRemain, res.m_tBaseReward.m_nGold + res.m_nInGameplayGold, GameManager.Instance.myTeamScore.v, GameManager.Instance.enemyTeamScore.v, gotStarNumber, glassEarned, 0, string.Empty, string.Empty, GameManager.Instance.specialModeStageIndex.v, 0, ctrlType, (int)GameManager.Instance.gamePlayRealTime.v, 0, 0, 0, 0);
            ProcessCallBack(CallBackType.SPECIAL_END_GAME, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.SPECIAL_END_GAME, false, -100); return;
        }
    }

    /// <summary>
    /// gameType is sent as the play mode. The reply's m_nPlayMode then decides which random item
    /// pair is written.
    /// </summary>
    public void BuyRandomBoosterItemRequest(CallBackFunc del, byte gameType)
    {
        callbackFuncs[(int)CallBackType.BUY_RANDOM_BOOSTITEM] = del;
        WebReqBuyRandomBoosterItem req = new WebReqBuyRandomBoosterItem();
        req.m_Content.nPlayMode = gameType;
        SendMessageToServer(req, new WebIO.OnWebResult(BuyRandomBoosterItemResult), _WEB_MessageType.BUY_RANDOM_BOOSTERITEM);
    }

    public void BuyRandomBoosterItemResult(string resString)
    {
        WebResBuyRandomBoosterItem res = CheckResult<WebResBuyRandomBoosterItem>("BuyRandomBoosterItemResult", resString, _WEB_MessageType.BUY_RANDOM_BOOSTERITEM);
        if (res == null) { ProcessCallBack(CallBackType.BUY_RANDOM_BOOSTITEM, false, -1); return; }
        if (res.m_nResult == WebResultBase.Success)
        {
            int spentCash, spentGold;
            // The signs work as in StartSpecialPlayResult: a purchase makes both values negative
            // or zero, and the log takes their absolute values.
            spentCash = res.m_nFinalCash - GameManager.Instance.myCash.v;
            spentGold = (int)(res.m_nFinalGold - GameManager.Instance.myGold.v);

            GameManager.Instance.myCash.v = res.m_nFinalCash;
            GameManager.Instance.myGold.v = res.m_nFinalGold;
            GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;

            int[] item = new int[2];
            item[0] = res.tItem_1.m_nCode;
            item[1] = res.tItem_2.m_nCode;

            // Play modes 0 to 4 each write their own two-item array and log with their own mode
            // letter. Any other mode still updates the currencies and calls back, but stores no
            // items and writes no log.
            if (res.m_nPlayMode == 0)   // mini game
            {
                GameManager.Instance.myMiniGameRandomItem[0] = res.tItem_1.m_nCode;
                GameManager.Instance.myMiniGameRandomItem[1] = res.tItem_2.m_nCode;
                FenretoLogManager.Instance.BuyRandomBooster('M', Mathf.Abs(spentGold), Mathf.Abs(spentCash), item);
            }
            else if (res.m_nPlayMode == 1)  // single league
            {
                GameManager.Instance.mySingleLeagueRandomItem[0] = res.tItem_1.m_nCode;
                GameManager.Instance.mySingleLeagueRandomItem[1] = res.tItem_2.m_nCode;
                FenretoLogManager.Instance.BuyRandomBooster('S', Mathf.Abs(spentGold), Mathf.Abs(spentCash), item);
            }
            else if (res.m_nPlayMode == 2)  // battle league
            {
                GameManager.Instance.myBattleLeagueRandomItem[0] = res.tItem_1.m_nCode;
                GameManager.Instance.myBattleLeagueRandomItem[1] = res.tItem_2.m_nCode;
                FenretoLogManager.Instance.BuyRandomBooster('G', Mathf.Abs(spentGold), Mathf.Abs(spentCash), item);
            }
            else if (res.m_nPlayMode == 3)  // special league
            {
                GameManager.Instance.mySpecialModeRandomItem[0] = res.tItem_1.m_nCode;
                GameManager.Instance.mySpecialModeRandomItem[1] = res.tItem_2.m_nCode;
                FenretoLogManager.Instance.BuyRandomBooster('P', Mathf.Abs(spentGold), Mathf.Abs(spentCash), item);
            }
            else if (res.m_nPlayMode == 4)  // wolrdcup league
            {
                GameManager.Instance.myWorldcupRandomItem[0] = res.tItem_1.m_nCode;
                GameManager.Instance.myWorldcupRandomItem[1] = res.tItem_2.m_nCode;
                FenretoLogManager.Instance.BuyRandomBooster('W', Mathf.Abs(spentGold), Mathf.Abs(spentCash), item);
            }

            // The callback value encodes which items arrived: 10 for the first, plus 1 for the
            // second. Both items give 11, only the second gives 1, and neither gives 0.
            int randomItemCount = 0;
            if (res.tItem_1.m_nCode > 0)
                randomItemCount += 10;
            if (res.tItem_2.m_nCode > 0)
                randomItemCount += 1;

            ProcessCallBack(CallBackType.BUY_RANDOM_BOOSTITEM, true, randomItemCount);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.BUY_RANDOM_BOOSTITEM, false, -100); return;
        }
    }

    public void SendSocialPointRequest(CallBackFunc del, ref List<string> sendList)
    {
        // The delegate is stored before sending; sendList is only read, never reassigned, despite
        // being passed by ref.
        callbackFuncs[(int)CallBackType.SOCIAL_POINT_SEND] = del;

        WebReqSendSocialPoint req = new WebReqSendSocialPoint();
        req.m_Content.m_sRecvPubIDList = string.Empty;

        // The ids are joined with commas and no trailing comma, so ["a","b","c"] becomes "a,b,c".
        // An empty list sends an empty string with a count of 0.
        for (int i = 0; i < sendList.Count; ++i)
		{
            if (req.m_Content.m_sRecvPubIDList == string.Empty)
                req.m_Content.m_sRecvPubIDList = sendList[i];
            else
                req.m_Content.m_sRecvPubIDList += "," + sendList[i];
		}
        req.m_Content.m_nSendCount = sendList.Count;
        Debug.Log(string.Format("SendSocialPointRequest: {0} / {1}", req.m_Content.m_nSendCount, req.m_Content.m_sRecvPubIDList));
        SendMessageToServer(req, new WebIO.OnWebResult(SendSocialPointResult), _WEB_MessageType.SOCIAL_POINT_SEND);
    }
}
