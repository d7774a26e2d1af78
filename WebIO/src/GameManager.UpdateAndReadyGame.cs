/*
 * Sorts the friend, league-result and group-team lists with ranked tie-break comparers, loads
 * every data table once in a fixed order, and runs the per-frame loop that asks the server for
 * whistle recharges and time syncs once team info has arrived. Update does nothing until login
 * succeeds; it then sends newly taken card codes to the server and, only while a game mode is set,
 * advances the MTime game clock. ReadyGame resets every per-match counter and the MTime clock,
 * picks the player setup from the mode flags, sets up cameras, UI and Time.timeScale, and then
 * starts the match either at once or after the announcement coroutine. Each recharge request sets
 * a wait flag that blocks repeat requests until its result callback clears it, on success or
 * failure.
 */
using ChaGuPacketLib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Reorders the combined friend list in place with SortLoanPlayerList. The substitute slot in
    /// specialModeSelected_SubstituteIndex must be chosen beforehand; otherwise every pair compares
    /// equal and List.Sort leaves the list in no guaranteed order.
    /// </summary>
    public void SortMyFriendList_LoanPlayer()
    {
        this.myFriendListIngameAndFacebook.Sort(new Comparison<GameManager.MyFriendInfo>(this.SortLoanPlayerList));
        Debug.Log(" SortMyFriendList_LoanPlayer() ");
    }

    /// <summary>
    /// Ranks friends for lending a player to the selected substitute slot, with negative meaning p1
    /// sorts earlier. The local user's own entry goes last. Friends still inside 24 hours of their
    /// last rental go after those who are not, and among those the earlier rental comes first.
    /// Friends whose representative card plays the substitute's position come before the rest,
    /// ordered by grade, level, average ability, plus points, league class and then rental date.
    /// Others are ordered by grade and level only.
    /// </summary>
    private int SortLoanPlayerList(GameManager.MyFriendInfo p1, GameManager.MyFriendInfo p2)
    {
        // A null entry compares equal to anything, so it ends up wherever the sort happens to
        // leave it.
        if (p1 == null || p2 == null)
        {
            return 0;
        }

        // A negative index means no substitute is selected, and every pair then compares equal.
        if (this.specialModeSelected_SubstituteIndex < 0)
        {
            return 0;
        }

        // The position to match comes from the table card behind the deck card in that slot. If
        // either lookup yields null, playerCard stays null and the method falls through to return
        // 0.
        GameManager.PlayerInfo deckPlayerCardInfo = this.GetDeckPlayerCardInfo(this.specialModeSelected_SubstituteIndex);
        GameManager.PlayerCard playerCard = null;
        if (deckPlayerCardInfo != null && deckPlayerCardInfo.tableOriginCardInfo != null)
        {
            playerCard = this.GetPlayerCardTable(deckPlayerCardInfo.tableOriginCardInfo.index);
        }

        if (playerCard != null)
        {
            // A case-insensitive match against the local user id pushes the user's own entry after
            // everyone else. This is checked before any rental or card data.
            if (string.Compare(p1.kakaoId, KakaoManager.Instance.myUserId, true) == 0)
            {
                return 1;
            }

            if (string.Compare(p2.kakaoId, KakaoManager.Instance.myUserId, true) == 0)
            {
                return -1;
            }

            // ts is the time left in the 24 hour window that follows the last rental, and a
            // positive value means the friend was rented within the last day. Example: a rental 10
            // hours ago gives -10h + 24h = 14h, which is positive. That friend sorts after one
            // rented 30 hours ago, whose value is -6h.
            TimeSpan ts = p1.specialModeFriendRentalLastDate - GameManager.Instance.GetDateTimeNow() + new TimeSpan(24, 0, 0);
            TimeSpan ts2 = p2.specialModeFriendRentalLastDate - GameManager.Instance.GetDateTimeNow() + new TimeSpan(24, 0, 0);
            if (ts.TotalSeconds > 0.0 && ts2.TotalSeconds <= 0.0)
            {
                return 1;
            }

            if (ts.TotalSeconds <= 0.0 && ts2.TotalSeconds > 0.0)
            {
                return -1;
            }

            // When both friends are still inside the window, the earlier rental date comes first.
            // Equal dates fall through to the card comparison below.
            if (ts.TotalSeconds > 0.0 && ts2.TotalSeconds > 0.0)
            {
                if (p1.specialModeFriendRentalLastDate < p2.specialModeFriendRentalLastDate)
                {
                    return -1;
                }

                if (p1.specialModeFriendRentalLastDate > p2.specialModeFriendRentalLastDate)
                {
                    return 1;
                }
            }

            // The representative card codes are expected to exist in the card table, because the
            // results are read without a null check.
            GameManager.PlayerCard playerCardTable = this.GetPlayerCardTable(p1.representPlayerCardCode);
            GameManager.PlayerCard playerCardTable2 = this.GetPlayerCardTable(p2.representPlayerCardCode);
            // A friend whose representative card shares the substitute's position sorts ahead of
            // one whose card does not.
            if (playerCardTable.position == playerCard.position && playerCardTable2.position != playerCard.position)
            {
                return -1;
            }

            if (playerCardTable.position != playerCard.position && playerCardTable2.position == playerCard.position)
            {
                return 1;
            }

            // For two same-position friends, the higher value of each field comes first, in this
            // order: grade, level, average ability, plus points, league class. The final tie-break
            // puts the earlier rental date first, and full equality returns 0.
            if (playerCardTable.position == playerCard.position && playerCardTable2.position == playerCard.position)
            {
                if (playerCardTable.grade > playerCardTable2.grade)
                {
                    return -1;
                }

                if (playerCardTable.grade < playerCardTable2.grade)
                {
                    return 1;
                }

                if (p1.representPlayerLevel > p2.representPlayerLevel)
                {
                    return -1;
                }

                if (p1.representPlayerLevel < p2.representPlayerLevel)
                {
                    return 1;
                }

                if (p1.representPlayerAverageAbility > p2.representPlayerAverageAbility)
                {
                    return -1;
                }

                if (p1.representPlayerAverageAbility < p2.representPlayerAverageAbility)
                {
                    return 1;
                }

                if (p1.representPlayerPlusPoint > p2.representPlayerPlusPoint)
                {
                    return -1;
                }

                if (p1.representPlayerPlusPoint < p2.representPlayerPlusPoint)
                {
                    return 1;
                }

                if (p1.battleGroupLeagueClassType > p2.battleGroupLeagueClassType)
                {
                    return -1;
                }

                if (p1.battleGroupLeagueClassType < p2.battleGroupLeagueClassType)
                {
                    return 1;
                }

                if (p1.specialModeFriendRentalLastDate < p2.specialModeFriendRentalLastDate)
                {
                    return -1;
                }

                if (p1.specialModeFriendRentalLastDate > p2.specialModeFriendRentalLastDate)
                {
                    return 1;
                }

                return 0;
            }
            else
            {
                // When neither card matches the position, only grade and then level decide. Any
                // pair still equal drops to the return 0 at the end.
                if (playerCardTable.grade > playerCardTable2.grade)
                {
                    return -1;
                }

                if (playerCardTable.grade < playerCardTable2.grade)
                {
                    return 1;
                }

                if (p1.representPlayerLevel > p2.representPlayerLevel)
                {
                    return -1;
                }

                if (p1.representPlayerLevel < p2.representPlayerLevel)
                {
                    return 1;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Sorts myFriendList by golden goal score, highest first, then by account creation date,
    /// oldest first. Two entries with the same id compare equal before any score is read. Example:
    /// scores 300 and 120 put the 300 entry first, and two scores of 200 put the earlier-created
    /// account first.
    /// </summary>
    public void SortMyFriendListGoldenballOrder()
    {
        Comparison<GameManager.MyFriendInfo> comparison = delegate(GameManager.MyFriendInfo x, GameManager.MyFriendInfo y)
        {
            if (x.kakaoId == y.kakaoId)
            {
                return 0;
            }

            if (x.goldengoalScore > y.goldengoalScore)
            {
                return -1;
            }
            else if (x.goldengoalScore < y.goldengoalScore)
            {
                return 1;
            }

            if (x.createAccountDate > y.createAccountDate)
            {
                return 1;
            }
            else if (x.createAccountDate < y.createAccountDate)
            {
                return -1;
            }

            return 0;
        };

        // The comparer is built fresh on each call and captures nothing, so the order depends only
        // on the two entries.
        this.myFriendList.Sort(comparison);
    }

    /// <summary>
    /// Puts league results in ascending rank, so rank 1 comes first.
    /// </summary>
    public void SortMyFriendLeagueResult()
    {
        this.myFriendLeagueResultInfoList.Sort(new Comparison<GameManager.MyFriendLeagueResultInfo>(this.SortMyFriendLeagueResultCompare));
    }

    /// <summary>
    /// Equal ids, or different ids with the same rank, both return 0, which leaves their relative
    /// order to List.Sort.
    /// </summary>
    private int SortMyFriendLeagueResultCompare(GameManager.MyFriendLeagueResultInfo p1, GameManager.MyFriendLeagueResultInfo p2)
    {
        if (p1.kakaoId == p2.kakaoId)
        {
            return 0;
        }

        if (p1.rank > p2.rank)
        {
            return 1;
        }
        else if (p1.rank < p2.rank)
        {
            return -1;
        }

        return 0;
    }

    public void SortMyGroupLeagueResult()
    {
        this.myGroupLeagueResultInfoList.Sort(new Comparison<GameManager.MyGroupLeagueResultInfo>(this.SortMyGroupLeagueResultCompare));
    }

    /// <summary>
    /// Uses the same ascending-rank order as the friend league results. ReferenceEquals returns 0
    /// when the sort compares an element with itself.
    /// </summary>
    private int SortMyGroupLeagueResultCompare(GameManager.MyGroupLeagueResultInfo p1, GameManager.MyGroupLeagueResultInfo p2)
    {
        if (object.ReferenceEquals(p1, p2))
        {
            return 0;
        }

        if (p1.rank > p2.rank)
        {
            return 1;
        }
        else if (p1.rank < p2.rank)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Copies the local user's current league stats into their own row of groupBattleTeamInfoList,
    /// keeps the old rank in myGroupBattleLeaguePreRank, and re-sorts so that
    /// myGroupBattleLeagueRank reflects the new stats.
    /// </summary>
    public void UpdateMyInfoInGroupList()
    {
        foreach (GameManager.GroupBattleTeamInfo groupBattleTeamInfo in this.groupBattleTeamInfoList)
        {
            // Only the first row whose id matches the user id, ignoring case, is updated. If no
            // row matches, nothing is copied and the sort still runs.
            if (string.Compare(groupBattleTeamInfo.kakaoId, KakaoManager.Instance.myUserId, true) == 0)
            {
                groupBattleTeamInfo.winPoint = this.myGroupBattleLeagueWinPoint;
                groupBattleTeamInfo.gameCount = this.myGroupBattleLeagueTotalGameCount;
                groupBattleTeamInfo.goalInCount = this.myGroupBattleLeagueTotalGoalInCount;
                groupBattleTeamInfo.loseGoalCount = this.myGroupBattleLeagueTotalLoseGoalInCount;
                groupBattleTeamInfo.winGameCount = this.myGroupBattleLeagueWin;
                break;
            }
        }

        // The old rank has to be saved before the sort, because SortGroupLeagueTeamInfoList
        // overwrites myGroupBattleLeagueRank.
        this.myGroupBattleLeaguePreRank = this.myGroupBattleLeagueRank;
        this.SortGroupLeagueTeamInfoList();
    }

    /// <summary>
    /// Sorts the table, then sets myGroupBattleLeagueRank to the 1-based index of the user's row.
    /// Example: a row at index 2 gives rank 3. If the user has no row, the earlier rank value is
    /// kept.
    /// </summary>
    public void SortGroupLeagueTeamInfoList()
    {
        this.groupBattleTeamInfoList.Sort(new Comparison<GameManager.GroupBattleTeamInfo>(this.SortGroupLeagueTeamInfoListCompare));
        for (int i = 0; i < this.groupBattleTeamInfoList.Count; i++)
        {
            if (string.Compare(this.groupBattleTeamInfoList[i].kakaoId, KakaoManager.Instance.myUserId, true) == 0)
            {
                this.myGroupBattleLeagueRank = i + 1;
                break;
            }
        }
    }

    /// <summary>
    /// Orders the league table by win points, highest first. Ties are broken by goal difference,
    /// then goals scored, then fewer goals conceded, then wins, and finally the older account.
    /// Example: two teams on 9 points with goals 7-3 and 6-1 have differences of 4 and 5, so the
    /// second team ranks higher.
    /// </summary>
    private int SortGroupLeagueTeamInfoListCompare(GameManager.GroupBattleTeamInfo p1, GameManager.GroupBattleTeamInfo p2)
    {
        if (object.ReferenceEquals(p1, p2))
        {
            return 0;
        }

        if (p1.winPoint < p2.winPoint)
        {
            return 1;
        }
        else if (p1.winPoint > p2.winPoint)
        {
            return -1;
        }

        // The difference is goals scored minus goals conceded and can be negative. Example: 2
        // scored and 5 conceded gives -3.
        int goalDifference1 = p1.goalInCount - p1.loseGoalCount;
        int goalDifference2 = p2.goalInCount - p2.loseGoalCount;
        if (goalDifference1 < goalDifference2)
        {
            return 1;
        }
        else if (goalDifference1 > goalDifference2)
        {
            return -1;
        }

        if (p1.goalInCount < p2.goalInCount)
        {
            return 1;
        }
        else if (p1.goalInCount > p2.goalInCount)
        {
            return -1;
        }

        if (p1.loseGoalCount > p2.loseGoalCount)
        {
            return 1;
        }
        else if (p1.loseGoalCount < p2.loseGoalCount)
        {
            return -1;
        }

        if (p1.winGameCount < p2.winGameCount)
        {
            return 1;
        }
        else if (p1.winGameCount > p2.winGameCount)
        {
            return -1;
        }

        // The account creation date is the last tie-break, so only teams with identical stats and
        // dates compare equal.
        if (p1.createAccountDate > p2.createAccountDate)
        {
            return 1;
        }
        else if (p1.createAccountDate < p2.createAccountDate)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Stores the send date in both the social-point date and the inactivity date of a friend found
    /// in myFriendMap. Ids that are not in the map are ignored and no entry is created.
    /// </summary>
    public void SetMyFriendSocialInfo(string kakaoId, DateTime lastSendDate)
    {
        GameManager.MyFriendInfo myFriendInfo = null;
        if (this.myFriendMap.TryGetValue(kakaoId, out myFriendInfo))
        {
            myFriendInfo.lastSendSocialPointDate = lastSendDate;
            myFriendInfo.sendInActivityDate = lastSendDate;
        }
    }

    /// <summary>
    /// Searches in this order: myFriendMap by exact key, then the external friend list, then the
    /// in-game friend list, and the first match wins. The list searches compare ids with ordinal
    /// ==. Returns null when no source holds the id.
    /// </summary>
    public GameManager.MyFriendInfo GetMyFriendInfo(string kakaoId)
    {
        GameManager.MyFriendInfo myFriendInfo = null;
        if (this.myFriendMap.TryGetValue(kakaoId, out myFriendInfo))
        {
            return myFriendInfo;
        }

        myFriendInfo = this.myFacebookFriendList.Find((GameManager.MyFriendInfo info) => info.kakaoId == kakaoId);
        if (myFriendInfo != null)
        {
            return myFriendInfo;
        }

        myFriendInfo = this.myIngameFriendList.Find((GameManager.MyFriendInfo info) => info.kakaoId == kakaoId);
        if (myFriendInfo != null)
        {
            return myFriendInfo;
        }

        return null;
    }

    /// <summary>
    /// Copies the four boost item codes of each play-mode boost table into the array for that mode.
    /// The mode index chooses the target array. Index 4 has no case, so its table is fetched but
    /// never read. Tables 0, 1, 2, 3 and 5 must exist and hold at least four codes each.
    /// </summary>
    private void InitBaseData()
    {
        for (int i = 0; i < 6; i++)
        {
            GameManager.PlayModeBoostTable playModeBoostTable = this.GetPlayModeBoostTable(i);
            for (int j = 0; j < 4; j++)
            {
                switch (i)
                {
                    case 0:
                        this.miniGameLeagueBoostItemCodeList[j] = playModeBoostTable.itemCode[j];
                        // Here continue only leaves the switch and moves on to the next j.
                        continue;
                    case 1:
                        this.singleLeagueBoostItemCodeList[j] = playModeBoostTable.itemCode[j];
                        continue;
                    case 2:
                        this.battleLeagueBoostItemCodeList[j] = playModeBoostTable.itemCode[j];
                        continue;
                    case 3:
                        this.specialModeBoostItemCodeList[j] = playModeBoostTable.itemCode[j];
                        continue;
                    case 5:
                        this.goldenGoalBoostItemCodeList[j] = playModeBoostTable.itemCode[j];
                        continue;
                }
            }
        }
    }

    /// <summary>
    /// Clears both guard flags so that the next PreLoadTables and LoadTables calls rebuild their
    /// tables. The startup flag is left as it is.
    /// </summary>
    public void ResetLoadedTable()
    {
        this.preLoadTable = false;
        this.loadedTable = false;
    }

    /// <summary>
    /// Loads the localization tables needed at startup, and is skipped when loadedTable_StartUp is
    /// already set.
    /// </summary>
    public void LoadTable_StartUp()
    {
        if (this.loadedTable_StartUp)
        {
            return;
        }

        this.InitLocalizationUITable_StartUp();
        this.InitLocalizationSystemTable_StartUp();
    }

    /// <summary>
    /// Loads the localization tables needed before the full load. The flag is set only after all
    /// three calls, so if one of them throws, a later call retries all three.
    /// </summary>
    public void PreLoadTables()
    {
        if (this.preLoadTable)
        {
            return;
        }
        this.InitLocalizationForTableList();
        this.InitLocalizationForTableData();
        this.InitLocalizationForPlayer();
        this.preLoadTable = true;
    }

    /// <summary>
    /// Builds every data table once per reset. The flag is set before the Init calls, so any later
    /// call returns at once, even if a load threw partway through. The Init order matters where one
    /// step reads another's output, as InitBaseData does at the end.
    /// </summary>
    public void LoadTables()
    {
        if (this.loadedTable)
        {
            return;
        }

        // The realtime stamp here and the one in the completion log bracket the table phase in
        // seconds, to three decimals.
        UnityEngine.Debug.Log(string.Format("테이블 로딩 시작 : {0:F3}", UnityEngine.Time.realtimeSinceStartup));

        this.loadedTable = true;

        this.InitLocalizationSystemTable();
        this.InitLocalizationUITable();

        this.InitPlayerCardTable();
        this.InitSoundTable();
        this.InitFormationTable();
        this.InitShopTable();
        this.InitBillingCodeTable();
        this.InitSpecialPlayerFunctionTable();
        this.InitSpecialStageTable();
        this.InitSpecialStageMissionTable();
        this.InitSpecialStageTeamTable();
        this.InitSystemFriendTeamTable();
        this.InitEmblemTable();
        this.InitMiniGameDataTable();
        this.InitPotentialTable();
        this.InitPotentialGaugeTable();

        this.InitManagerCardTable();
        this.InitCreateTeamTable();
        this.InitPlayerCardPack();
        this.InitUniformCardPack();
        this.InitMagicBoxCardPack();
        this.InitUniformCardTable();
        this.InitItemShoesCard();
        this.InitItemMaskCard();
        this.InitItemFunctionCard();
        this.InitGoldTable();
        this.InitSAnnounceMentTable();

        this.InitSingleLeaguelevelTable();
        this.InitSingleLeagueTeamTable();
        this.InitCupTeamTable();
        this.InitSingleLeagueScheduleTable();
        this.InitSingleLeagueRewardTable();

        this.InitSetDeckTable();
        this.InitMultiSetDeckTable();

        this.InitItemBoostCard();

        this.InitRewardBattleTable();
        this.InitGroupRankRewardTable();
        this.InitBattleDummyTeamTable();
        this.InitPlayModeBoostTable();
        this.InitBattleDummyScoreTable();
        this.InitLevelupTable();
        this.InitLevelupExTable();
        this.InitLevelupIndexTable();
        this.InitLevelupExIndexTable();
        this.InitChargeTable();
        this.InitChargeTable2();
        this.InitChargeTable3();
        this.InitChargeTable4();
        this.InitMaskMaterialTable();

        this.InitSingleRewardTable();
        this.InitBattleRewardTable();
        this.InitFormulaBalanceTable();
        this.InitInviteFriendRewardTable();
        this.InitStringTable();
        this.InitMissionTable();
        this.InitSpecialModeRewardTable();
        this.InitTutorialTable();
        this.InitTutorialRewardTable();
        this.InitTipTable();
        this.InitAttendanceRewardTable();
        this.InitMonthlyAttendanceRewardTable();
        this.InitServerNetworkErrorMessageTable();
        this.InitChattingFilterTable();
        this.InitNicknameFilterTable();

        this.InitWorldcupTeamTable();
        this.InitWorldcupPlayRewardTable();
        this.InitWorldcupCompleteRewardTable();
        this.InitBuyEvent1Table();
        this.InitPostReasonTable();

        this.InitCollaboTeamTable();
        this.InitCollaboAnimationReward();

        this.InitGoldenGoalMissionTable();
        this.InitGoldenGoalRewardTable();

        this.InitSuperCupRewardTable();
        this.InitSingleLeagueIntroRewardTable();

        this.InitTacticsDetailTable();

        this.InitCollectionTable();
        this.InitRewardViewTable();

        this.InitFriendBattleRewardTable();
        this.InitShopCommentTable();

        this.InitInActivityUserTable();

        this.InitInActivityUserContactTable();

        this.InitSuperCupGameRewardTable();

        this.InitSuperCupDefenseBuffTable();

        this.InitCombineMileageTable();

        this.InitCombineMileageItemTable();

        this.InitEvolutionTable();
        this.InitEvolutionGlobalTable();
        this.InitVIPbuffTable();
        this.InitVIPgradeTable();
        this.InitVIPshopbuyableTable();
        this.InitRealtimeBattleRewardTable();

        this.InitWorldcupMaskMaterialTable();

        this.InitVipAttendanceRewardTable();

        this.InitNewUser_AddedAttendanceRewardTable();

        this.InitComeback_AddedAttendanceRewardTable();

        this.InitLuckyBoxEffectTable();

        this.InitCupCutInTable();
        this.InitCupActInfoTable();
        this.InitCupListTable();

        this.InitCupFinishNowTable();
        this.InitCupFinishNowTable2();

        this.InitCupInfoTable();

        this.InitCupMissionTable();
        this.InitCupMissionInfoTable();
        this.InitCupRewardTable();
        this.InitCupRewardGoldTable();

        this.InitTransferMarketTable();

        this.InitImmediatelyCompleteFormulaTable();

        this.InitScouterTable();
        this.InitModeopenRewardTable();

        UnityEngine.Debug.Log(string.Format("테이블 로딩 완료 : {0:F3}", UnityEngine.Time.realtimeSinceStartup));

        // InitBaseData reads the play-mode boost tables, so it must stay after
        // InitPlayModeBoostTable.
        this.InitBaseData();
        this.InitSingleLeagueTeamHistoryData();
        gameOption.LoadOption();
        // This loads the fm values; ReadyGame later reads its time-scale fields from fm.
        this.fm.LoadValues();
    }

    /// <summary>
    /// Static pass-through to the packet library's card type lookup, usable without a GameManager
    /// instance.
    /// </summary>
    public static int GetCardType(int cardCode)
    {
        return ChaGuPacketLib.Define.CardType.GetCardType(cardCode);
    }

    /// <summary>
    /// Unity's per-frame hook, which does nothing until login succeeds. The recharge checks, the
    /// mission check and the card flush run even outside a match. The replay and game clock updates
    /// run only when a game mode is set.
    /// </summary>
    private void Update()
    {
        if (NetManager.Instance.bLoginSuccess == false)
        {
            return;
        }

        this.UpdateBallPointRequest();

        this.UpdateServerTimeSyncRequest();

        if (this.checkMyNationClubMission)
        {
            // This is a one-shot flag: it is cleared before the check runs, so one request
            // triggers exactly one call.
            this.checkMyNationClubMission = false;
            this.CheckNationClubPlayerInfo();
        }

        // Card codes gathered since the last flush go out in a single request, and the list is
        // emptied right after the call.
        if (this.takeCardCodeList.Count > 0)
        {
            UnityEngine.Debug.Log("추가 할 새로운 카드 리스트 갯수 : " + this.takeCardCodeList.Count);
            NetManager.Instance.CardBookOwnershipListAddRequest(null, this.takeCardCodeList);
            this.takeCardCodeList.Clear();
        }

        if (this.gameMode == GameManager.GameMode.NONE)
        {
            return;
        }

        if (this.gameReplayManager != null)
        {
            this.gameReplayManager.Update();
        }

        // A negative stopTime means the game clock is running, and ReadyGame sets it to -1. While
        // scaled, time gains the scaled delta and subTime gains the difference from the real
        // delta. At scale 1, time is recomputed from Unity time minus subTime plus skipTime, which
        // keeps it continuous across the switch. Example: a delta of 0.02 at scale 0.5 adds 0.01
        // to time and 0.01 to subTime.
        if (MTime.stopTime < 0f)
        {
            if (MTime.timeScale != 1f)
            {
                MTime.deltaTime = UnityEngine.Time.deltaTime * MTime.timeScale;
                MTime.time += MTime.deltaTime;
                MTime.subTime += UnityEngine.Time.deltaTime - MTime.deltaTime;
            }
            else
            {
                MTime.time = UnityEngine.Time.time - MTime.subTime + MTime.skipTime;
                MTime.deltaTime = UnityEngine.Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Clears the pending flag on both outcomes so that another refresh can be requested. Only a
    /// success refreshes the conditions on the team-managing screen, and only when that screen is
    /// the current scene.
    /// </summary>
    public void NetRefreshPlayerConditionResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            this.waitResponsePlayerCardConditionRefresh = false;

            if (this.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
            {
                TeamManagingMain.Instance.UpdateMyAllPlayerCondition();
            }
        }
        else
        {
            this.waitResponsePlayerCardConditionRefresh = false;
        }
    }

    /// <summary>
    /// Sends a server time sync after team info has arrived, at most once every 600 seconds of real
    /// time. The stamp is updated before the request goes out, so a failed sync still waits the
    /// full interval.
    /// </summary>
    private void UpdateServerTimeSyncRequest()
    {
        if (this.receiveMyTeamInfo == false)
        {
            return;
        }

        if ((UnityEngine.Time.realtimeSinceStartup - this.lastSendReChargeWhistleTime) < 600f)
        {
            return;
        }

        this.lastSendReChargeWhistleTime = UnityEngine.Time.realtimeSinceStartup;
        NetManager.Instance.ServerTimeSyncRequest(new NetManager.CallBackFunc(this.NetServerTimeSyncResult));
    }

    /// <summary>
    /// On success, redraws the whistle count in the top bar if one exists. A failure is ignored,
    /// and the next attempt comes after the interval.
    /// </summary>
    public void NetServerTimeSyncResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            if (this.topBarMenu != null)
            {
                this.topBarMenu.UpdateWhistle();
            }
        }
    }

    /// <summary>
    /// The fixed interval between automatic whistle recharges; UpdateBallPointRequest adds it to
    /// the last recharge date.
    /// </summary>
    public TimeSpan timeBetweenWhistleAutoCharge
    {
        get
        {
            return new TimeSpan(0, 20, 0);
        }
    }


    /// <summary>
    /// Asks the server for a whistle recharge when the count is below the cap and 20 minutes have
    /// passed since the last recharge date. Example: with a VIP bonus of 4 the cap is 24. At 23
    /// whistles and a last date of 12:00, the request goes out at or after 12:20.
    /// </summary>
    private void UpdateBallPointRequest()
    {
        if (this.receiveMyTeamInfo == false)
        {
            return;
        }

        if (this.waitCreateBallPoint == true)
        {
            return;
        }

        // At or above the cap, the last recharge date follows the current time each frame. The 20
        // minutes therefore start counting only once the count drops below the cap.
        if (this.myWhistleCount.v >= 20 + this.GetVipPlusWhistleMaxCount())
        {
            this.myLastCreateBallPointDate = this.GetDateTimeNow();
            return;
        }

        // Checks are limited to one per second of Time.time, which follows timeScale, so slowed
        // play checks less often in real time.
        if ((this.lastTryCreateBallTime + 1f) > UnityEngine.Time.time)
        {
            return;
        }

        this.lastTryCreateBallTime = UnityEngine.Time.time;

        DateTime targetDate = this.myLastCreateBallPointDate.Add(this.timeBetweenWhistleAutoCharge);
        if ((targetDate - this.GetDateTimeNow()).TotalSeconds <= 0)
        {
            // This stays set until a response arrives.
            this.waitCreateBallPoint = true;
            NetManager.Instance.RechargeBallPointRequest(new NetManager.CallBackFunc(this.NetSendSobialPointResult));
        }
    }

    /// <summary>
    /// Returns the extra whistle cap for the player's VIP grade. It scans the grade's buff values
    /// from last to first and returns the bonus paired with the first value found in the lookup
    /// table. It returns 0 when the grade is 0, the grade table is missing, or no buff matches.
    /// Example: for buffs {2, 9} the scan starts with 9, which gives 4, so the bonus of 2 for value
    /// 2 is never used.
    /// </summary>
    public int GetVipPlusWhistleMaxCount()
    {
        int result = 0;
        if (this.VIPgrade > 0)
        {
            GameManager.VIPgradeTable vipgradeTableData = this.GetVIPgradeTableData((int)this.VIPgrade);
            if (vipgradeTableData != null)
            {
                int[,] extraWhistleByBuff = new int[,]
                {
                    {
                        2,
                        2
                    },
                    {
                        6,
                        3
                    },
                    {
                        9,
                        4
                    },
                    {
                        13,
                        5
                    },
                    {
                        17,
                        6
                    },
                    {
                        21,
                        8
                    },
                    {
                        24,
                        10
                    }
                };
                // Scanning backwards makes later buff entries take priority over earlier ones.
                for (int i = vipgradeTableData.buff.Length - 1; i >= 0; i--)
                {
                    for (int j = 0; j < 7; j++)
                    {
                        if (vipgradeTableData.buff[i] == extraWhistleByBuff[j, 0])
                        {
                            result = extraWhistleByBuff[j, 1];
                            break;
                        }
                    }

                    // A nonzero result ends the outer loop, so the first match wins. A table pair
                    // whose bonus is 0 would not stop the scan, but none exists here.
                    if (result > 0)
                    {
                        break;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Clears waitCreateBallPoint on both outcomes, which lets UpdateBallPointRequest retry after
    /// its one-second limit. Only a success refreshes the top bar.
    /// </summary>
    public void NetSendSobialPointResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            this.waitCreateBallPoint = false;

            if (this.topBarMenu != null)
            {
                this.topBarMenu.UpdateWhistle();
            }
        }
        else
        {
            this.waitCreateBallPoint = false;
        }
    }

    /// <summary>
    /// Uses the same pattern as the whistle recharge, but for supercup tokens with a cap of 10. A
    /// recharge is due when the calendar date has changed since the last token date, or when an
    /// hour has passed since it.
    /// </summary>
    private void UpdateSupercupTokenRequest()
    {
        if (this.receiveMyTeamInfo == false)
        {
            return;
        }

        if (this.waitCreateSupercupToken == true)
        {
            return;
        }

        DateTime dateTimeNow = this.GetDateTimeNow();
        if (this.mySupercupToken.v >= 10)
        {
            this.myLastCreateSupercupTokenDate = dateTimeNow;
            return;
        }

        if ((this.lastTryCreateSupercupTokenTime + 1f) > UnityEngine.Time.time)
        {
            return;
        }

        this.lastTryCreateSupercupTokenTime = UnityEngine.Time.time;

        bool rechargeDue = false;

        if (this.myLastCreateSupercupTokenDate < dateTimeNow)
        {
            // Behind the earlier-than guard, any smaller year, month or day field means a
            // different calendar date. Example: a last date of 23:50 and a current time of 00:05
            // the next day trigger a recharge after only 15 minutes.
            if (this.myLastCreateSupercupTokenDate.Year < dateTimeNow.Year || this.myLastCreateSupercupTokenDate.Month < dateTimeNow.Month || this.myLastCreateSupercupTokenDate.Day < dateTimeNow.Day)
            {
                rechargeDue = true;
            }
        }

        // This is the hourly rule: one hour after the last token date, a recharge is due on the
        // same day too.
        DateTime dateTime = this.myLastCreateSupercupTokenDate.Add(new TimeSpan(1, 0, 0));
        if ((dateTime - dateTimeNow).TotalSeconds <= 0.0)
        {
            rechargeDue = true;
        }

        if (rechargeDue)
        {
            // This stays set until a response arrives.
            this.waitCreateSupercupToken = true;
            NetManager.Instance.SupercupRechargeTokenRequest(new NetManager.CallBackFunc(this.NetSupercupRechargeTokenResult));
        }
    }

    /// <summary>
    /// Clears the wait flag on both outcomes; only a success goes on to the UI update.
    /// </summary>
    public void NetSupercupRechargeTokenResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            this.waitCreateSupercupToken = false;
            this.UpdateSupercupTokenUI();
        }
        else
        {
            this.waitCreateSupercupToken = false;
        }
    }

    private void UpdateSupercupTokenUI()
    {
    }

    /// <summary>
    /// Creates and loads the avatar manager once. Later calls keep the existing instance and do not
    /// reload its data.
    /// </summary>
    public void LoadAvatarManager()
    {
        if (this.avatarManager == null)
        {
            this.avatarManager = new AvatarManager();
            this.avatarManager.ReloadData();
        }
    }

    /// <summary>
    /// Waits one frame at a time while the announcement is on, then starts the game. Battle mode
    /// uses it when the new lucky boy view is off.
    /// </summary>
    private IEnumerator BattleModeStarter()
    {
        while (TimeLineDock.Instance.bAnnounceOn)
        {
            yield return 0;
        }
        this.StartGame();
        yield break;
    }

    /// <summary>
    /// Only caches the UIManager component, so the scene must contain an object named "UIManager".
    /// </summary>
    public void ReadyGoldenGoalGame()
    {
        GameObject uiManagerObject = GameObject.Find("UIManager");
        this.uiManagerComp = uiManagerObject.GetComponent<UIManager>();
    }

    /// <summary>
    /// Prepares and starts a match. It sends a play analytics event, resets all per-match state,
    /// runs the player setup that matches the mode flags, and then sets up cameras, UI and time
    /// scale before StartGame. All counters and the MTime clock are reset before StartGame is
    /// reached.
    /// </summary>
    public void ReadyGame()
    {
        // In single mode, cup beats friendly, which beats special, when several flags are set.
        // Other single games and the remaining modes send no event.
        if (this.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
        {
            if (this.cupModeGame)
            {
                Adjust.trackCustomEvent(AdjustEventType.TOURNAMENT_PLAY);
            }
            else if (this.friendlyModeGame)
            {
                Adjust.trackCustomEvent(AdjustEventType.FRIENDLY_MATCH_PLAY);
            }
            else if (this.specialModeGame)
            {
                Adjust.trackCustomEvent(AdjustEventType.ADVENTURE_PLAY);
            }
        }
        else if (this.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
        {
            Adjust.trackCustomEvent(AdjustEventType.BATTLE_LEAUGE_PLAY);
        }

        this.gamePlayRealTime.v = Time.realtimeSinceStartup;

        this.gamePlay = true;
        this.homeGame = true;

        // 게임 플레이 배속
        CutinPlayer.baseTimeScale = this.fm._107002.v;
        CutinPlayer.maxTimeScale = this.fm._107002.v;
        // The speed factor is reset for every match, so a doubled speed from the item does not
        // carry into the next game.
        if (this.useInGameItemCode.v == 400026)
        {
            this.gameSpeedUp.v = 2f;
        }
        else
        {
            this.gameSpeedUp.v = 1f;
        }

        for (int i = 0; i < 3; i++)
        {
            this.battleModeInGameBoostItemUseCount[i] = 0;
        }

        // Boost timing is set from the items chosen for this match before the players are set up.
        this.boostManager.SetBoostTime(this.myTeamUseBoostItemInGame, this.myTeamUseRandomItemInGame);

        // Player setup runs only for logged-in sessions, and the first matching flag wins.
        // Tutorial progress therefore overrides every mode. Cup games in single mode reach the cup
        // setup only because the single-league branch excludes them.
        if (NetManager.Instance.bLoginSuccess)
        {
            // The integer overload's upper bound is exclusive, so the index runs from 0 to 10.
            this.myLuckyBoyIndex = UnityEngine.Random.Range(0, 11);

            if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) > 0 || TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) > 0 || TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) > 0)
            {
                this.SetPlayersInfo_Tutorial();
            }
            else if (this.worldcupModeGame)
            {
                this.SetPlayersInfo_BrazilWorldcup();
            }
            else if (this.superCupModeGame)
            {
                this.SetPlayersInfo_SuperCup();
            }
            else if (this.goldenGoalGame)
            {
                this.SetPlayersInfo_GoldenGoal();
            }
            else if (this.collaboMonsterGame || this.collaboAnimationGame)
            {
                this.SetPlayersInfo_CollaboMonster();
            }
            else if (this.specialModeGame)
            {
                this.SetPlayersInfo_SpecialMode();
            }
            else if (this.multiModeGame)
            {
                this.SetPlayersInfo_MultiMode();
            }
            else if (this.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && this.friendlyModeGame)
            {
                this.SetPlayersInfo_FriendlyMode();
            }
            else if (this.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && !this.cupModeGame)
            {
                this.SetPlayersInfo_SingleLeague();
            }
            else if (this.cupModeGame)
            {
                this.SetPlayersInfo_CupMode();
            }
            else if (this.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
            {
                this.SetPlayersInfo_BattleLeague();
            }
        }

        TacticsManager.Instance.CheckTacticsDefaultInfo();
        TacticsManager.Instance.SetMyTacticsCurrentValue();

        SoundManager.Instance.StopBgSound(true);

        SceneManager.Instance.CloseCompleteMissionPopup();

        SoundManager.Instance.ClearCacheClips(true);

        SoundManager.Instance.PreLoadSound(1026);
        SoundManager.Instance.PreLoadSound(1027);
        SoundManager.Instance.PreLoadSound(1028);

        // Restarts the game clock from Unity time with no pause, skip or scale, which is the
        // running branch that Update follows.
        MTime.time = UnityEngine.Time.time;
        MTime.deltaTime = UnityEngine.Time.deltaTime;
        MTime.stopTime = -1f;
        MTime.subTime = 0f;
        MTime.timeScale = 1f;
        MTime.skipTime = 0f;

        EventManager component = EventManager.Instance; // 미리 캐싱
        AvatarComponent.InitCollections();

        // 현재 점수, 유효 슈팅 정보를 초기화
        this.myTeamScore.v = 0;				// 우리팀 점수
        this.myTeamShootCount.v = 0;				// 우리팀 슈팅 회수
        this.myTeamValidShootCount.v = 0;			// 우리팀 유효 슈팅 회수
        this.myTeamFoulCount.v = 0;				// 우리팀 파울 회수
        this.myTeamOffSideCount.v = 0;				// 우리팀 오프사이드 회수
        this.myTeamMidRangeShootGoalInCount.v = 0;	// 우리팀 중거리슛으로 골을 넣은 회수
        this.myTeamHeadingShootGoalInCount.v = 0;	// 우리팀 헤딩슛으로 골을 넣은 회수
        this.myTeamFirstHalfScore.v = 0;			// 전반전 전체 득점을 체크할 변수
        this.myTeamShootGoalInInPenaltyArea.v = 0;	// 우리팀 페널티지역 안에서 공을 찬 회수
        this.myTeamLoseBallByNuclear.v = 0;
        this.myTeamGoalInChangedBall.v = 0;
        this.myTeamLoseBallByRollPumpkin.v = 0;
        this.myTeamLoseBallByFrankenBall.v = 0;
        this.myTeamLoseBallByRugbyGoalKeeper.v = 0;
        this.myTeamLoseBallByPharaohTornado.v = 0;
        this.myTeamLiberatePharaoCurse.v = 0;
        this.myTeamLoseBallByMummyBandage.v = 0;
        this.myTeamLoseBallBySpartaArrow.v = 0;
        this.myTeamLoseBallByOilDrum.v = 0;
        this.myTeamDestroySpartaShield.v = 0;
        this.myTeamLoseBallByOilFall.v = 0;
        this.myTeamLoseBallByScorpion.v = 0;
        this.myTeamBreakRugbyTeamFormation.v = 0;
        this.myTeamBreakSpartaTeamFormation.v = 0;

        this.potentailShootGoalInMap.Clear();
        this.myTeamGoalInInfoList.Clear();			// 우리팀 득점 기록 리스트를 초기화

        this.enemyTeamScore.v = 0;					// 상대팀 점수
        this.enemyTeamShootCount.v = 0;				// 상대팀 슈팅 회수
        this.enemyTeamValidShootCount.v = 0;		// 상대팀 유효 슈팅 회수
        this.enemyTeamFoulCount.v = 0;				// 상대팀 파울회수
        this.enemyTeamOffSideCount.v = 0;			// 상대팀 오프사이드회수
        this.enemyTeamFirstHalfScore.v = 0;			// 상대전전 전체 득점을 체크할 변수
        this.enemyTeamChangeSpecialBallCount.v = 0;
        this.enemyDribbleCountInMyPenaltyArea.v = 0;// 우리팀 페널티 지역 내에서 상대팀이 드리블을 한 회수(수비 리포트에 집계)
        this.enemyLeadScore = false;				// 현재 상대팀이 리드를 잡고 있는지

        if (this.multiModeGame && !MultiGameManager.MultiGameMaster())
        {
            this.bMyTeamAttackDirectionIsLeft = true; // 우리팀의 현재 공격 방향이 왼쪽인가? (항상 왼쪽 방향으로 계산을 하기 위함)
        }
        else
        {
            this.bMyTeamAttackDirectionIsLeft = false;
        }

        this.myLeftAttackPathTime = 0f;				// 우리팀이 왼쪽 공격루트를 사용하고 있는 시간
        this.myMiddleAttackPathTime = 0f;			// 우리팀이 중앙 공격루트를 사용하고 있는 시간
        this.myRightAttackPathTime = 0f;			// 우리팀이 오른쪽 공격루트를 사용하고 있는 시간
        this.enemyLeftAttackPathTime = 0f;			// 상대팀이 왼쪽 공격루트를 사용하고 있는 시간
        this.enemyMiddleAttackPathTime = 0f;		// 상대팀이 중앙 공격루트를 사용하고 있는 시간
        this.enemyRightAttackPathTime = 0f;			// 상대팀이 오른쪽 공격루트를 사용하고 있는 시간

        this.stageTotalGold.v = 0;					// 해당 게임에서 얻은 구단 자금 총계

        this.myBallPossesion = 50f;					// 공점유율 99 ~ 1사이의 값을 가짐. 100 ~ 51은 내가 0 ~ 50은 상대가 공을 가지고 있는 상황임.
        this.lastGoalInTeamIsMyTeam = false;			// 마지막 골이 내 팀이 골인지 아닌지를 저장한다.
        this.goShopAfterGameEnd = false;				// 게임에서 승리했을 때 상점으로 이동할지.
        this.inGameMyAllDefense = -1;
        this.inGameEnemyAllDefense = -1;
        this.inGameMyAllOffense = -1;
        this.inGameEnemyAllOffense = -1;

        MissionManager.Instance.ClearSingleLeagueRivalMissionRewardInfo();
        MissionManager.Instance.ClearSingleLeagueClubOwnerMissionRewardInfo();
        MissionManager.Instance.ClearSingleLeagueSeasonMissionRewardInfo();

        this.GameScoreCardInfoMyTeam.Clear();
        this.GameScoreCardInfoEnemy.Clear();

        // There are eleven slots per team; gold is cleared and both teams' grade points start at
        // 5.
        for (int i = 0; i < 11; i++)
        {
            this.cardGold[i] = 0;
            this.myPlayerGradePoint[i] = 5f;
            this.enemyPlayerGradePoint[i] = 5f;
        }

        this.firstHalfTimeLineInfoList.Clear();
        this.secondHalfTimeLineInfoList.Clear();

        // Battle mode looks up the UI manager and minimap camera again for every match. Single
        // mode reuses the cached components and looks up only the missing ones.
        if (this.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
        {
            GameObject uiManagerObject = GameObject.Find("UIManager");
            this.uiManagerComp = uiManagerObject.GetComponent<UIManager>();
            this.coinPlayerComp = uiManagerObject.GetComponent<CoinPlayer>();

            this.SetHalfTimeBuff(false);

            this.LoadAvatarManager();

            GameObject minimapCameraObject = GameObject.Find("MinimapCamera");
            this.m_MiniMapPlay = minimapCameraObject.GetComponent<MiniMapPlay>();
            this.m_MiniMapPlay.InitData();

            ZoomCameraController.SetBattleGameOptionValues();

            this.uiManagerComp.EnablePauseButton(false);
            this.uiManagerComp.EnableChattingButton(false);

            // The time scale comes from the base scale set from fm above, multiplied by the
            // current game speed.
            UnityEngine.Time.timeScale = CutinPlayer.baseTimeScale * this.GetCurrentGameSpeed();

            // When the lucky boy is skipped, the match starts now. Otherwise the ready
            // announcement plays, and the game either starts at once when the new lucky boy view
            // is on, or waits in BattleModeStarter until the announcement ends.
            if (this.IsSkipLuckyBoy())
            {
                this.StartGame();
            }
            else
            {
                AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.READY_GAME, 0);

                if (bShowNewLuckyboy)
                {
                    this.StartGame();
                }
                else
                {
                    StartCoroutine(BattleModeStarter());
                }
            }
        }
        else if (this.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
        {
            if (this.zoomCameraController == null)
            {
                this.zoomCameraController = GameObject.Find("ZoomCamera").GetComponent<ZoomCameraController>();
            }

            if (this.uiManagerComp == null || this.coinPlayerComp == null)
            {
                GameObject uiManagerObject = GameObject.Find("UIManager");
                this.uiManagerComp = uiManagerObject.GetComponent<UIManager>();
                this.coinPlayerComp = uiManagerObject.GetComponent<CoinPlayer>();
            }

            // Golden goal games keep the half-time buff state and reset the UI defaults, but only
            // once the UI is initialized. Every other game resets the buff.
            if (this.goldenGoalGame == false)
            {
                this.ResetHalfTimeBuff();
            }
            else
            {
                if (this.uiManagerComp.IsInit() == true)
                {
                    this.uiManagerComp.SetDefaultData();
                }
            }

            this.LoadAvatarManager();

            if (this.m_MiniMapPlay == null)
            {
                GameObject minimapCameraObject = GameObject.Find("MinimapCamera");
                this.m_MiniMapPlay = minimapCameraObject.GetComponent<MiniMapPlay>();
            }

            this.m_MiniMapPlay.InitData();
            this.zoomCameraController.Initialize();
            this.uiManagerComp.EnablePauseButton(false);
            this.uiManagerComp.EnableChattingButton(false);

            // The base scale is chosen with multiplayer first, then special mode, then the
            // default, each multiplied by the current game speed.
            if (this.multiModeGame)
            {
                UnityEngine.Time.timeScale = this.fm._107004.v * this.GetCurrentGameSpeed();
            }
            else if (this.specialModeGame)
            {
                UnityEngine.Time.timeScale = this.fm._107003.v * this.GetCurrentGameSpeed();
            }
            else
            {
                UnityEngine.Time.timeScale = this.fm._107001.v * this.GetCurrentGameSpeed();
            }

            // In single mode both branches start the game at once. They differ only in the ready
            // announcement, which multiplayer games skip.
            if (this.IsSkipLuckyBoy())
            {
                this.StartGame();
            }
            else
            {
                if (!this.multiModeGame)
                {
                    AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.READY_GAME, 0);
                }

                this.StartGame();
            }
        }
    }
}
