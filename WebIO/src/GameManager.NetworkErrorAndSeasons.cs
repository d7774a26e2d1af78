/*
 * Clears the client's session state after a network failure and sends it back to the startup
 * scene. It also supplies the server-clock helpers that the weekly and twice-weekly ranking
 * seasons rely on. GotoFirstSceneByNetworkError starts a coroutine that waits briefly, clears this
 * manager's caches, resets related singletons and then loads the startup level. Every season
 * window, countdown and last-season date takes "now" from GetDateTimeNow, which adds elapsed real
 * time to the last saved server time. For the friend, group and minigame leagues, the
 * NeedXxxLastReward checks compare a stored date with last week's Monday, and the matching
 * UpdateXxxLastRewardDate methods store that same Monday. The friend-list sorts rank entries by
 * league or minigame scores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public partial class GameManager : UnityEngine.MonoBehaviour
{
#region Network Error & DC <================================================================================

    /// <summary>
    /// Because the 0.2 second wait comes first, the loading panel opened by
    /// GotoFirstSceneByNetworkError appears before any state is cleared. The scene load is the last
    /// step, so the startup scene is only requested after every reset below has run.
    /// </summary>
    private IEnumerator GotoFirstSceneByNetworkErrorRun()
    {
        yield return new WaitForSeconds(0.2f);

        // Resets the packet-type members first, before the flags and caches that the rest of this
        // routine clears.
        InitServerPacketTypeMemberVariable();
        showOnGUI = false;
        receiveMyTeamInfo = false;
        registeredChattingCache = false;
        m_MiniMapPlay = null;
        uiManagerComp = null;
        coinPlayerComp = null;
        zoomCameraController = null;
        avatarManager = null;
        topBarMenu = null;
        missionPanel = null;
        // Speed multiplier goes back to normal play speed; the trailing comment gives its range.
        gameSpeedUp.v = 1.0f;     // 1 ~ 3
        useInGameItemCode.v = 0;

        // Marks that no match is running, so nothing treats the cleared card slots below as live.
        gamePlay = false;

        // The loop bounds are fixed counts, not the array lengths. Each array must hold at least
        // that many entries, or the reset throws IndexOutOfRangeException and never reaches the
        // scene load.
        for (int i = 0; i < 4; i++)
            myTeamUseBoostItemInGame[i] = 0;    // (int)BoostEffect_Type, BoostEffect_Type : 1 ~ 4

        for (int i = 0; i < 2; i++)
        {
            myTeamUseRandomItemInGame[i] = 0;   // (int)RandomEffect_Type, RandomEffect_Type : 1 ~ 5
            mySingleLeagueRandomItem[i] = 0;
            myBattleLeagueRandomItem[i] = 0;
            myMiniGameRandomItem[i] = 0;
            mySpecialModeRandomItem[i] = 0;
            myWorldcupRandomItem[i] = 0;
        }

        // The slots are set to null instead of clearing the arrays, so both team arrays keep their
        // fixed size of 11.
        for (int i = 0; i < 11; i++)
        {
            gamePlayMyTeamCardList[i] = null;
            gamePlayEnemyTeamCardList[i] = null;
        }

        // The owned card and item collections are emptied. The next login fills them again.
        myAllPlayerCardMap.Clear();
        myAllManagerCardMap.Clear();
        myAllItemCardList.Clear();
        myFixedItemCardList.Clear();

        maskLevelupCallBack = null;

        // Single League
        bSingleLeagueFinalized = false;

        firstSendAttendanceCheck = false;
        bRecvRecordKeyPlayer = false;

        // The helper clears the single league caches, and the next line clears the special mode
        // caches. Both go through their own methods rather than inline Clear calls.
        ClearSingleLeagueList();

        ClearSpecialModeList();         // 특수모드 관련 캐시 데이터 클리어

        nIsSingleLeagueEndReward = 0;

        firstHalfTimeLineInfoList.Clear();
        secondHalfTimeLineInfoList.Clear();
        myGameHistoryList.Clear();
        battleTeamCacheInfoMap.Clear();
        groupBattleTeamInfoList.Clear();
        myFriendMap.Clear();
        myFriendList.Clear();
        myFriendLeagueResultInfoList.Clear();
        myGroupLeagueResultInfoList.Clear();

        KakaoManager.Instance.ResetAllInfo();
        KakaoFriends.Instance.ResetAllInfo();
        KakaoImageManager.Instance.ResetAllInfo();
        KakaoFenreto.Instance.ClearInfo();

        // Each of these managers gets its own network-error or reset hook. All of them run before
        // LoadLevel at the end, so they are cleared before the startup scene is requested.
        AssetBundleManager.Instance.GotoFirstSceneByNetworkError();
        SceneManager.Instance.GotoFirstSceneByNetworkError();
        MissionManager.Instance.ClearAllMission();
        NetManager.Instance.GotoFirstSceneByNetworkError();
        ChattingManager.Instance.GotoFirstSceneByNetworkError();
        TutorialManager.Instance.ResetProperties();
        FenretoRankingManager.Instance.ResetInfo();

        // AudioClip은 AudioSource에 DetachResource를 사용해야만 참조를 제거할 수 있음.
        // 즉 AudioSource를 가지고 있지 않은 SoundManager의 audioClipMap이 갖는 참조 레퍼런스는
        // AudioClip을 게임 종료 이전까지 라이브시키는 요소가 됨.
        SoundManager.Instance.audioClipMap.Clear();

        // The special mode info flag is cleared here and again in the special mode block below.
        // Either clear leaves it false.
        bSpecialModeInfoReceived = false;

        VIPeffectIndex = -1;

        //[v2.5]
        receiveAttendanceReward = false;
        checkShowTodayPlayerPack = false;
        waitAttendanceResponse = false;
        attendanceWeek = 0;
        attendanceDay = 0;

        newUserAddedAttendanceReward = false;
        newUserAddedAttendanceDay = 0;
        checkedNewUserAddedAttendanceReward = false;
        showNewAddedAttendance = false;

        comebackAddedAttendanceReward = false;
        comebackAddedAttendanceDay = 0;
        checkedComebackAddedAttendanceReward = false;

        checkReceiveTodayPlayerPack = false;

        OwnershipCardCodeMap.Clear();
        takeCardCodeList.Clear();
        isNewUser = false;
        fixedChargeCash = false;
        fixedChargeGold = false;
        fixedChargeCashIsRewardPopup = false;
        fixedChargeGoldIsRewardPopup = false;

        // All six fixed-charge dates for cash and gold are set to the same fixed early DateTime,
        // matching the false fixed-charge flags above.
        fixedChargeStartDateCash = new DateTime(1900, 1, 1);
        fixedChargePaymentDateCash = new DateTime(1900, 1, 1);
        fixedChargeEndDateCash = new DateTime(1900, 1, 1);

        fixedChargeStartDateGold = new DateTime(1900, 1, 1);
        fixedChargePaymentDateGold = new DateTime(1900, 1, 1);
        fixedChargeEndDateGold = new DateTime(1900, 1, 1);

        // The default tactics are rebuilt rather than left empty.
        TacticsManager.Instance.MakeDefaultMyTactisc();

        // [v2.8]
        friendGiftList.Clear();

        // [공룡 리뉴얼]
        myMiniGamePlayed = false;
        myMiniGameRank = 0;
        myMiniGameExRank = 0;

        // [특수모드 리뉴얼]
        singleLeaguePrevRoundMyRankNumber = 0;
        singleLeagueCurrentRoundMyRankNumber = 0;
        nIsSingleLeagueEndReward = 0;
        singleLeagueSeasonEnd = false;
        specialModeMapInstance = null;
        specialModeOnceClearedStage = false;
        MaskMaterialCount_forMaskBag.Clear();
        MaskCount_forMaskBag.Clear();
        newMaskMaterialList.Clear();
        specialModeNewMaskList.Clear();
        bSpecialModeInfoReceived = false;


        // [마스터리그 리뉴얼]
        specialModeLoanPlayerList.Clear();
        specialModeSelected_SubstituteIndex = -1;
        specialModeSelected_LoanFriend_PID = string.Empty;
        specialModeLoaned_FriendPID = string.Empty;
        specialModeLoanListSort = 0;
        // The loan-player info is reset field by field rather than replaced with a new value.
        specialModeLoanPlayerInfo.index = 0;
        specialModeLoanPlayerInfo.player = null;
        specialModeLoanPlayerInfo.tableOriginCardInfo = null;
        bLoanSuccess = false;

        // Only these collections are null-checked. The ones cleared without a check must already
        // exist, or the coroutine stops with a NullReferenceException before the scene change.
        if ( m_cMaskMaterialList != null )
            m_cMaskMaterialList.Clear();
        if ( m_cMaskList != null )
            m_cMaskList.Clear();

        if ( m_cBuffStageInfo != null )
            m_cBuffStageInfo.Clear();

        if ( m_specialStageClearInfoMap != null )
            m_specialStageClearInfoMap.Clear();

        if ( m_specialStageObstacleClearInfoMap != null )
            m_specialStageObstacleClearInfoMap.Clear();

        if ( m_specialStageOpenedInfoMap != null )
            m_specialStageOpenedInfoMap.Clear();

        specialStageSectionClearReward1 = 0;
        specialStageSectionClearReward2 = 0;

        m_specialStageStepAfterPlaying = SpecialStageStep.Step_NONE;

        m_cEventRecordList.Clear();
        m_cShopSaleEventList.Clear();
        m_cEventMessageList.Clear();

        m_cCashItemPaymentEventList.Clear();
        ShownCashItem_EventNo = -1;
        bCheckEvent_CashItemPayment = false;

        // The history flag is cleared, and the history lists are emptied again just below.
        gameHistoryReceived = false;

        // 클라이언트 접속 끊기면서 게임 씬이 바뀌어 버리는 경우 방지
        gameScene = GameScene.STARTUP;
        // These clears repeat ones made earlier in this routine. Clearing an empty collection has
        // no further effect.
        firstHalfTimeLineInfoList.Clear();
        secondHalfTimeLineInfoList.Clear();
        myGameHistoryList.Clear();
        battleTeamCacheInfoMap.Clear();

        // The opponent team caches for single league and special mode are emptied so no earlier
        // opponent data survives the reset.
        SingleLeagueVsTeamCacheInfoMap.Clear();
        SpecialModeVsTeamCacheInfoMap.Clear();

        myNotInstallGameFriendMap.Clear();
        myNotInstallGameFriendList.Clear();
        myFriendMap.Clear();
        myFriendList.Clear();
        myFriendLeagueResultInfoList.Clear();
        myGroupLeagueResultInfoList.Clear();
        myFriendMinigameResultInfoList.Clear();

        pauseGamePlay = false;

        // Notices and mail are dropped.
        noticeInfoList.Clear();
        mailInfoList.Clear();

        signSpriteName1 = string.Empty;
        signSpriteName2 = string.Empty;
        signSpriteName3 = string.Empty;
        signSpriteName4 = string.Empty;

        // phase added
        // [시공의 초인] 관련
        worldcupCoinCount.v = 0;
        // The previous coin count is reset to -1, while the current count is reset to 0, so the
        // two start out different.
        worldcupCoinPrevCount.v = -1;
        worldcupModeEnemyTeamIndex = 0;
        worldcupModeEnemyTeamGrade = 0;
        worldcupContinent = WorldCupModeMain.Continent.Unselected;
        worldcupWorldInfoMap.Clear();
        worldcupModeHasInfo = false;

        collaboList.Clear();
        collaboTeamIndex = 0;
        collaboGrade = 0;
        collaboMonsterPoint = 0;
        collaboAnimationTeamIndex = 0;
        collaboAnimationGrade = 0;

        // [골든골 시즌제 + 콘텐츠 강화]
        goldenGoalTopRankerList.Clear();
        goldenGoalTotalRankerList.Clear();
        goldenGoalTotalMember = 0;
        goldenGoalMyRanking = 0;
        goldenGoalMyRankingRate = 0;
        goldenGoalMyExRanking = 0;
        goldenGoalMyScore.v = 0L;
        goldenGoalMyLastSeasonRanking = 0;
        goldenGoalMyLastSeasonRewardCode = -1;
        goldenGoalMyLastSeasonRewardCount = 0;
        goldenGoalMyLastSeasonScore = 0L;
        goldenGoalLastSeasonRankers.Clear();

        goldenGoalCurrentWinCount.v = 0;    // 현재 연승
        goldenGoalClearMissionCount.v = 0;  // 골든골 시즌제 - 미션 보상 수령 횟수
        goldenGoalMyMaxWinCount.v = 0;      // 이번주 최대 연승
        goldenGoalEnemyPCId.v = 0;          // 도전할 적의 PCID
        goldenGoalTotalPlayTime.v = 0f;     // 이번주 도전시간
        goldenGoalMissionReduceTime.v = 0f; // 수령한 미션 보상의 도전시간 축소 값
        goldenGoalMissionIndex.v = 0;       // 골든골 시즌제 - 미션 보상 수령 횟수(1부터 시작하는 index)
        goldenGoalEnemyPowerValue.v = 0f;   // 도전할 상대의 팀파워
        goldenGoalRetryCount.v = 0;         // 골든골 시즌제 - 허용 재시도횟수
        goldenGoalEnemyWinCount.v = 0;      // 도전할 상대의 연승수

        goldenGoalMyScore.v = 0L;			// 골든골 골든스코어
        goldenGoalSeasonEndTimestamp.v = 0L;// DB의 골든골시즌 종료 시점

        goldenGoalBonusBoostItemList.Clear();

        // [슈퍼컵]
        supercupMyScore.v = 0L;
        supercupMyRanking.v = 0;
        // The ranking rates reset to 100.0 rather than 0, here and for the last-season rate below.
        supercupMyRankingRate.v = 100.0f;
        supercupEnemyRanking.v = 0;
        supercupMyExRanking.v = 0;
        supercupTotalMember.v = 0;
        supercupMyWinCount.v = 0;
        supercupMyDrawCount.v = 0;
        supercupMyLoseCount.v = 0;
        supercupMyStreak.v = 0;
        supercupContenderTopRanking = 0;
        supercupContenderBottomRanking = 0;

        supercupLastSeasonRewardReceived = false;
        supercupLastSeasonRanking = 0;
        supercupLastSeasonRankingRate = 100.0f;

        supercupRankerList.Clear();
        supercupTopRankerList.Clear();

        supercupHistoryReceived = false;
        supercupHistoryList.Clear();
        supercupLastSeasonRankers.Clear();
        supercupLastSeasonRewardList.Clear();

        // [복귀 유저]
        comeBackInActivityUserAMatchPlayCount.v = 0;
        comeBackInActivityUser = false;
        comeBackInActivityCheckPost = false;
        // The helper clears whatever other come-back user info exists, on top of the three fields
        // reset just above.
        ClearComeBackUserInfo();

        battleLeagueTotalMember = 0;

        // [클랜듀얼 챔피언쉽]
        waitForBattleLeagueScene = false;
        // A string-based StopCoroutine only stops a coroutine that was started on this same
        // component with that string name.
        this.StopCoroutine("DoEnterToBattleLeague");

        //클랜듀얼 임시코드 리셋.
        MyActiveMultiSetDeckCodeList.Clear();
        // My active deck codes are cleared directly, while the enemy side goes through its own
        // clear helper.
        ClearEnemyActiveMultiSetDeck();
        //빙고리셋.
        bingoSlotMap.Clear();
        bingoStatusMap.Clear();
        // A fixed bound of 8 again; bingoReceivedLine must have at least 8 entries.
        for (int i = 0; i < 8; ++i)
        {
            bingoReceivedLine[i] = false;
        }
        bingoReceivedCompleted = false;
        MultiGameManager.Instance.GotoFirstSceneByNetworkError();
        // 채팅 데이터
        RelayManager.Instance.GotoFirstSceneByNetworkError();
        myNationClubPlayerCountMap.Clear();
        myNationClubInfoStart = false;
        checkMyNationClubMission = false;

        // [상황극 이스케이프]
        EscapeEventManager.Instance.GotoFirstSceneByNetworkError();

        ResetLoadedTable();     // 테이블 데이터의 리로드여부 초기화(특정 조건에서 리로드 하기 때문)
        ResetGameMode();        // 리셋하지 않으면 직업 혹은 단장으로 놀지에 대한 정보가 초기상태로 돌아가지 않음
        gameMode = GameManager.GameMode.NONE;

        // The scene state is set to STARTUP again just before the level load. LoadLevel is the
        // coroutine's final statement.
        SetGameScene(GameManager.GameScene.STARTUP);
        SceneManager.Instance.LoadLevel("Startup");
    }


    /// <summary>
    /// This is the public entry point. StartCoroutine runs the reset only until its first wait,
    /// then returns here. The base loading panel is then opened unless asset bundles are in use and
    /// UITextureManager is not active. Each call starts its own independent reset coroutine.
    /// </summary>
    public void GotoFirstSceneByNetworkError()
    {
        this.StartCoroutine(GotoFirstSceneByNetworkErrorRun());

        if (Resource.useAssetBundle && false == UITextureManager.IsActive)
            return;

        // 첫 씬으로 돌아가는 동안 백그라운드 로딩 패널 띄우기
        SceneManager.Instance.OpenBaseLoadingPanel();
    }

    /// <summary>
    /// Scans the player's active deck codes in list order and returns the first table entry whose
    /// effect_type equals the argument. Codes with no table entry are skipped, and null means no
    /// active deck has that effect. For example, with codes [101, 205], where 101 has effect 2 and
    /// 205 has effect 3, asking for 3 skips 101 and returns 205's entry.
    /// </summary>
    public GameManager.MultiSetDeckTable GetMyActiveMultiSetDeckByEffectType(int effectType)
    {
        for (int i = 0; i < MyActiveMultiSetDeckCodeList.Count; i++)
        {
            GameManager.MultiSetDeckTable item = GetMultiSetDeckTableData(MyActiveMultiSetDeckCodeList[i]);
            if (item != null)
            {
                if (item.effect_type == effectType)
                {
                    return item;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same search over the enemy's active deck codes; the two methods differ only in the list they
    /// read.
    /// </summary>
    public GameManager.MultiSetDeckTable GetEnemyActiveMultiSetDeckByEffectType(int effectType)
    {
        for (int i = 0; i < EnemyActiveMultiSetDeckCodeList.Count; i++)
        {
            GameManager.MultiSetDeckTable item = GetMultiSetDeckTableData(EnemyActiveMultiSetDeckCodeList[i]);
            if (item != null)
            {
                if (item.effect_type == effectType)
                {
                    return item;
                }
            }
        }

        return null;
    }

#endregion Network Error & DC ==============================================================================>

    /// <summary>
    /// Estimates the current server time by adding the real seconds since the last sync to the
    /// saved server time, with any fraction truncated by the int cast. For example, a server time
    /// of 12:00:00 saved at realtime 100.0, with realtime now 165.7, gives 12:01:05.
    /// Time.realtimeSinceStartup is unaffected by Time.timeScale, so the game speed setting does
    /// not skew it.
    /// </summary>
    public DateTime GetDateTimeNow()
    {
        return saveServerTime.Add(new TimeSpan(0, 0, (int)(Time.realtimeSinceStartup - saveClientRealTimeSinceStartUp)));
    }

    // 그룹리그 일시중지(주문에 대한 리패칭 예방)
    public bool IsGroupRankingPreClearTime()
    {
        // The time is packed as HHMMSS into one int, so a single comparison selects a window.
        // 23:50:00 packs to 235000, so this is true on Sunday from 23:50:00 until midnight. It
        // reads the clock through the Instance singleton.
        DateTime dt = Instance.GetDateTimeNow();
        DayOfWeek day = dt.DayOfWeek;
        if (day == DayOfWeek.Sunday)
        {
            int nowTime = dt.Hour * 10000 + dt.Minute * 100 + dt.Second;
            if (nowTime >= 235000)
                return true;
        }
        return false;
    }

    public bool IsGroupRankingClearTime()
    {
        // True on Monday from 00:00:00 through 01:00:00 inclusive, because 10000 packs as hour 1,
        // minute 0, second 0. The test nowTime >= 0 always holds.
        DateTime dtNow = GetDateTimeNow();
        DayOfWeek dayOfWeek = dtNow.DayOfWeek;
        if (dayOfWeek == DayOfWeek.Monday)
        {
            int nowTime = dtNow.Hour * 10000 + dtNow.Minute * 100 + dtNow.Second;
            if (nowTime >= 0 && nowTime <= 10000)
                return true;
        }
        return false;
    }

    public bool IsFriendRankingClearTime()
    {
        // True on Monday from 00:00:00 through 00:10:00 inclusive, because 1000 packs as minute
        // 10, second 0.
        DateTime dtNow = GetDateTimeNow();

        if (dtNow.DayOfWeek == DayOfWeek.Monday)
        {
            //월요일 00:00:00 ~ 00:10:00
            int nowTime = dtNow.Hour * 10000 + dtNow.Minute * 100 + dtNow.Second;

            if (nowTime >= 0 && nowTime <= 1000)
                return true;
        }

        return false;
    }

    public bool IsMinigameRankingClearTime()
    {
        // Same Monday window as IsFriendRankingClearTime, written out again here.
        DateTime dtNow = GetDateTimeNow();

        if (dtNow.DayOfWeek == DayOfWeek.Monday)
        {
            //월요일 00:00:00 ~ 00:10:00
            int nowTime = dtNow.Hour * 10000 + dtNow.Minute * 100 + dtNow.Second;

            if (nowTime >= 0 && nowTime <= 1000)
                return true;
        }

        return false;
    }

	//골든골 시즌제(공용) 2018.04 
	public bool isGoldengoalRankingCleaningTime
	{
		get
		{
			// The window straddles Tuesday and Friday midnights. It runs from 23:50:00 on Monday
			// and Thursday, then through 00:10:00 inclusive on Tuesday and Friday. For example,
			// Thursday 23:55:30 packs to 235530, so the result is true. Friday 00:10:01 packs to
			// 1001, which is above 1000, so it is false.
			bool retValue = false;
			DateTime dtNow = GetDateTimeNow();
			DayOfWeek dayOfWeek = dtNow.DayOfWeek;
			int nowTime = dtNow.Hour * 10000 + dtNow.Minute * 100 + dtNow.Second;
			if (dayOfWeek == DayOfWeek.Monday || dayOfWeek == DayOfWeek.Thursday)
			{
				//월,목요일 23:50~24:00
				if (nowTime >= 235000) retValue = true;
			}
			else if (dayOfWeek == DayOfWeek.Tuesday || dayOfWeek == DayOfWeek.Friday)
			{
				//화,금요일 00:00~00:10
				if (nowTime <= 1000) retValue = true;
			}
			return retValue;
		}
		
	}

    // 슈퍼컵(공용) 2018.04 
    public bool isSupercupRankingCleaningTime
    {
        get
        {
            // && binds tighter than ||, so the condition reads as (Sunday from 23:50:00) or
            // (Monday through 00:10:00).
            DateTime dtNow = GetDateTimeNow();
            int nowTime = dtNow.Hour * 10000 + dtNow.Minute * 100 + dtNow.Second;

            if ( dtNow.DayOfWeek == DayOfWeek.Sunday && nowTime >= 235000 
                || dtNow.DayOfWeek == DayOfWeek.Monday && nowTime <= 1000 )
            {
                return true;
            }

            return false;
        }

    }

    // 빙고 시즌제. 2018.11
    public bool isBingoClearTime
    {
        get
        {
            // Only hour and minute are compared, giving Sunday 23:55:00 to 23:59:59 and Monday
            // 00:00:00 to 00:09:59. Unlike the HHMMSS checks, 00:10:00 itself is outside the
            // window.
            DateTime nowTime = GetDateTimeNow();
            if (nowTime.DayOfWeek == DayOfWeek.Sunday)
            {
                return nowTime.Hour == 23 && nowTime.Minute >= 55;
            }
            else if (nowTime.DayOfWeek == DayOfWeek.Monday)
            {
                return nowTime.Hour == 0 && nowTime.Minute <= 9;
            }

            return false;
        }
    }

    public TimeSpan groupLeagueRestTime
    {
        get
        {
            // Counts down to the next Monday 00:00. The days are added, then .Date drops the time
            // of day. On Monday it adds 7, so the target is next week's Monday, never the midnight
            // that just passed. For example, Wednesday 15:00 plus 5 days is Monday 15:00, which
            // .Date turns into Monday 00:00, leaving 4 days 9 hours. The default branch is
            // unreachable for a valid DayOfWeek.
            DateTime dt = GetDateTimeNow();
            double nAddDays = 0.0d;

            switch(dt.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    nAddDays = 7.0d;
                    break;
                case DayOfWeek.Tuesday:
                    nAddDays = 6.0d;
                    break;
                case DayOfWeek.Wednesday:
                    nAddDays = 5.0d;
                    break;
                case DayOfWeek.Thursday:
                    nAddDays = 4.0d;
                    break;
                case DayOfWeek.Friday:
                    nAddDays = 3.0d;
                    break;
                case DayOfWeek.Saturday:
                    nAddDays = 2.0d;
                    break;
                case DayOfWeek.Sunday:
                    nAddDays = 1.0d;
                    break;
                default:
                    break;
            }
            
            DateTime nextDt = dt.AddDays(nAddDays).Date;
            TimeSpan restDt = nextDt - dt;
            return restDt;
        }
    }

	//골든골 시즌제(공용) - 남은 시간(월,목 자정, 월요일로 env파라미터는 1) 2018.04 
	public TimeSpan goldengoalRestTime
	{
		get
		{
			// Counts down to whichever comes first of the next Tuesday 00:00 or Friday 00:00.
			// Monday and Thursday add 1, Tuesday adds 3 to reach Friday, and Friday adds 4 to
			// reach Tuesday. For example, Saturday 10:00 plus 3 days, truncated, is Tuesday 00:00,
			// so 2 days 14 hours remain. These are the same midnights that the golden goal
			// cleaning window straddles.
			DateTime dt = GetDateTimeNow();
			double nAddDays = 0.0d;
			switch (dt.DayOfWeek)
			{
				case DayOfWeek.Monday:
					nAddDays = 1.0d;
					break;
				case DayOfWeek.Tuesday:
					nAddDays = 3.0d;
					break;
				case DayOfWeek.Wednesday:
					nAddDays = 2.0d;
					break;
				case DayOfWeek.Thursday:
					nAddDays = 1.0d;
					break;
				case DayOfWeek.Friday:
					nAddDays = 4.0d;
					break;
				case DayOfWeek.Saturday:
					nAddDays = 3.0d;
					break;
				case DayOfWeek.Sunday:
					nAddDays = 2.0d;
					break;
				default:
					break;
			}
			DateTime nextDt = dt.AddDays(nAddDays).Date;
			TimeSpan restDt = nextDt - dt;
			return restDt;
		}
	}

    // 슈퍼컵(공용) - 남은 시간(월요일 자정)
    public TimeSpan supercupRestTime
    {
        get
        {
            // Same day table as groupLeagueRestTime, so both count down to the next Monday 00:00.
            DateTime dt = GetDateTimeNow();
            double nAddDays = 0.0d;
            switch (dt.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    nAddDays = 7.0d;
                    break;
                case DayOfWeek.Tuesday:
                    nAddDays = 6.0d;
                    break;
                case DayOfWeek.Wednesday:
                    nAddDays = 5.0d;
                    break;
                case DayOfWeek.Thursday:
                    nAddDays = 4.0d;
                    break;
                case DayOfWeek.Friday:
                    nAddDays = 3.0d;
                    break;
                case DayOfWeek.Saturday:
                    nAddDays = 2.0d;
                    break;
                case DayOfWeek.Sunday:
                    nAddDays = 1.0d;
                    break;
                default:
                    break;
            }
            DateTime nextDt = dt.AddDays(nAddDays).Date;
            TimeSpan restDt = nextDt - dt;
            return restDt;
        }
    }

	//골든골 시즌제(공용) 군중속의 고요함 보상지급을 위한 블럭. 2018.04 
	public DateTime goldengoalLastSeasonStartTime
	{
		get
		{
			// Returns the midnight that began the golden goal season before the current one, with
			// seasons starting on Tuesday and Friday. On Monday the current season began on
			// Friday, so -6 lands on the Tuesday before it. On Tuesday the current season began
			// today, so -4 lands on the previous Friday. Wednesday and Thursday reach that same
			// Friday with -5 and -6.
			DateTime dt = GetDateTimeNow();
			int addDays = 0;
			switch (dt.DayOfWeek)
			{
			case DayOfWeek.Monday:
				addDays = -6;
				break;
			case DayOfWeek.Tuesday:
				addDays = -4;
				break;
			case DayOfWeek.Wednesday:
				addDays = -5;
				break;
			case DayOfWeek.Thursday:
				addDays = -6;
				break;
			case DayOfWeek.Friday:
				addDays = -3;
				break;
			case DayOfWeek.Saturday:
				addDays = -4;
				break;
			case DayOfWeek.Sunday:
				addDays = -5;
				break;
			default:
				break;
			}
			DateTime prevDt = dt.AddDays(addDays).Date;
			return prevDt;
		}
	}

    // 슈퍼컵(공용) 군중속의 고요함 보상지급을 위한 블럭. (지난주 월요일 00:00 을 반환)
    public DateTime supercupLastSeasonStartTime
    {
        get
        {
            // The Monday offset is -7, and each later day goes back one more, so every day maps to
            // last week's Monday at midnight. For example, on Sunday this week's Monday is 6 days
            // back, so -13 reaches the Monday before that.
            DateTime dt = GetDateTimeNow();
            int addDays = 0;
            switch (dt.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    addDays = -7;
                    break;
                case DayOfWeek.Tuesday:
                    addDays = -8;
                    break;
                case DayOfWeek.Wednesday:
                    addDays = -9;
                    break;
                case DayOfWeek.Thursday:
                    addDays = -10;
                    break;
                case DayOfWeek.Friday:
                    addDays = -11;
                    break;
                case DayOfWeek.Saturday:
                    addDays = -12;
                    break;
                case DayOfWeek.Sunday:
                    addDays = -13;
                    break;
                default:
                    break;
            }
            DateTime prevDt = dt.AddDays(addDays).Date;
            return prevDt;
        }
    }

    // 이번주 월요일 날짜를 돌려줌
    public DateTime mondayOfThisWeek
    {
        get
        {
            // Monday takes the default branch with 0 days, so it returns today's midnight. Sunday
            // goes back 6 days, making Sunday the last day of the week.
            DateTime dt = GetDateTimeNow();
            double nAddDays = 0.0d;
            switch (dt.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    nAddDays = -6.0d;
                    break;
                case DayOfWeek.Tuesday:
                    nAddDays = -1.0d;
                    break;
                case DayOfWeek.Wednesday:
                    nAddDays = -2.0d;
                    break;
                case DayOfWeek.Thursday:
                    nAddDays = -3.0d;
                    break;
                case DayOfWeek.Friday:
                    nAddDays = -4.0d;
                    break;
                case DayOfWeek.Saturday:
                    nAddDays = -5.0d;
                    break;
                default:
                    break;
            }

            DateTime mondayDt = dt.AddDays(nAddDays).Date;
            return mondayDt;
        }
    }

    public bool NeedFriendBattleLeagueLastReward()
    {
        // Last week's Monday 00:00, computed with the same offsets as supercupLastSeasonStartTime,
        // is the start of the season being rewarded. The reward is due when the stored date is
        // strictly earlier than that Monday and the friend clear window is closed.
        // UpdateFriendLeagueLastRewardDate stores that exact Monday, so the difference becomes 0
        // and this stays false until the next Monday moves the start forward. The switch covers
        // all seven days, so the zero TimeSpan is always replaced.
        DateTime dtNow = Instance.GetDateTimeNow();
        TimeSpan timeSpan = new TimeSpan();;
        switch (dtNow.DayOfWeek)
        {
            case DayOfWeek.Monday:
                timeSpan = new TimeSpan(7, 0, 0, 0);
                break;
            case DayOfWeek.Tuesday:
                timeSpan = new TimeSpan(8, 0, 0, 0);
                break;
            case DayOfWeek.Wednesday:
                timeSpan = new TimeSpan(9, 0, 0, 0);
                break;
            case DayOfWeek.Thursday:
                timeSpan = new TimeSpan(10, 0, 0, 0);
                break;
            case DayOfWeek.Friday:
                timeSpan = new TimeSpan(11, 0, 0, 0);
                break;
            case DayOfWeek.Saturday:
                timeSpan = new TimeSpan(12, 0, 0, 0);
                break;
            case DayOfWeek.Sunday:
                timeSpan = new TimeSpan(13, 0, 0, 0);
                break;
        }
        DateTime pastStartDt = dtNow.Subtract(timeSpan).Date;
        if (pastStartDt.Subtract(myFriendBattleLeagueLastRewardDate).TotalSeconds > 0.0d && false == IsFriendRankingClearTime())
            return true;
        return false;
    }

    public bool NeedGroupBattleLeagueLastReward()
    {
        // Same test against the group league's stored date. It is blocked during the group clear
        // window, Monday 00:00:00 to 01:00:00.
        DateTime dtNow = Instance.GetDateTimeNow();
        TimeSpan timeSpan = new TimeSpan(); ;
        switch (dtNow.DayOfWeek)
        {
            case DayOfWeek.Monday:
                timeSpan = new TimeSpan(7, 0, 0, 0);
                break;
            case DayOfWeek.Tuesday:
                timeSpan = new TimeSpan(8, 0, 0, 0);
                break;
            case DayOfWeek.Wednesday:
                timeSpan = new TimeSpan(9, 0, 0, 0);
                break;
            case DayOfWeek.Thursday:
                timeSpan = new TimeSpan(10, 0, 0, 0);
                break;
            case DayOfWeek.Friday:
                timeSpan = new TimeSpan(11, 0, 0, 0);
                break;
            case DayOfWeek.Saturday:
                timeSpan = new TimeSpan(12, 0, 0, 0);
                break;
            case DayOfWeek.Sunday:
                timeSpan = new TimeSpan(13, 0, 0, 0);
                break;
        }
        DateTime pastStartDt = dtNow.Subtract(timeSpan).Date;
        if (pastStartDt.Subtract(myGroupBattleLeagueLastRewardDate).TotalSeconds > 0.0d && false == IsGroupRankingClearTime())
            return true;
        return false;
    }

    public bool NeedMinigameLastReward()
    {
        // Same test for the minigame, using LastMiniGameFriendRankRequestDate, which
        // UpdateMinigameLastRewardDate sets.
        DateTime dtNow = Instance.GetDateTimeNow();
        TimeSpan timeSpan;
        timeSpan = new TimeSpan();
        switch (dtNow.DayOfWeek)
        {
            case DayOfWeek.Monday:
                timeSpan = new TimeSpan(7, 0, 0, 0);
                break;
            case DayOfWeek.Tuesday:
                timeSpan = new TimeSpan(8, 0, 0, 0);
                break;
            case DayOfWeek.Wednesday:
                timeSpan = new TimeSpan(9, 0, 0, 0);
                break;
            case DayOfWeek.Thursday:
                timeSpan = new TimeSpan(10, 0, 0, 0);
                break;
            case DayOfWeek.Friday:
                timeSpan = new TimeSpan(11, 0, 0, 0);
                break;
            case DayOfWeek.Saturday:
                timeSpan = new TimeSpan(12, 0, 0, 0);
                break;
            case DayOfWeek.Sunday:
                timeSpan = new TimeSpan(13, 0, 0, 0);
                break;
        }
        DateTime pastStartDt = dtNow.Subtract(timeSpan).Date;
        if (pastStartDt.Subtract(LastMiniGameFriendRankRequestDate).TotalSeconds > 0.0d && false == IsMinigameRankingClearTime())
            return true;
        return false;
    }

	//골든골 시즌제(공용)(상대 에러여부를 클라에서 보장하지 않음, UI에서 하도록 넘김) 2018.04 
	public bool NeedGoldengoalLastReward()
	{
		// Due when the stored golden goal reward date is earlier than the start of the previous
		// season and the cleaning window is closed.
		return ((goldengoalLastSeasonStartTime - goldenGoalLastRewardDate).TotalSeconds > 0.0d && !(isGoldengoalRankingCleaningTime));
	}
    //슈퍼컵(공용)(상대 에러여부를 클라에서 보장하지 않음, UI에서 하도록 넘김) 2018.04 
    public bool NeedSupercupLastReward()
    {
        // In the "dev" zone the boundary becomes the start of the previous clock hour, and the
        // cleaning window is not checked. The span is 1 hour plus the current minutes, seconds and
        // milliseconds, so 14:37:12.500 gives 13:00:00. In any other zone the stored date is
        // compared with last week's Monday, and the check is blocked during the supercup window.
        if (FenretoRankingManager.Instance.GetZoneState() == "dev")
        {
            DateTime dtNow = GetDateTimeNow();

            TimeSpan timeSpan = new TimeSpan(0, 1, dtNow.Minute, dtNow.Second, dtNow.Millisecond);
            
            return supercupLastSeasonRewardReceivedDate < ( dtNow - timeSpan );
        }

        return ((supercupLastSeasonStartTime - supercupLastSeasonRewardReceivedDate).TotalSeconds > 0.0d && !(isSupercupRankingCleaningTime));
    }

    public void UpdateFriendLeagueLastRewardDate()
    {
        // Stores last week's Monday 00:00, the value NeedFriendBattleLeagueLastReward compares
        // against. The next date is set 14 days after it, which is next week's Monday. For
        // example, on Wednesday the stored date is 9 days back and the next date is 5 days ahead.
        DateTime dtNow = GetDateTimeNow();
        TimeSpan timeSpan;
        timeSpan = new TimeSpan();
        switch (dtNow.DayOfWeek)
        {
            case DayOfWeek.Monday:
                timeSpan = new TimeSpan(7, 0, 0, 0);
                break;
            case DayOfWeek.Tuesday:
                timeSpan = new TimeSpan(8, 0, 0, 0);
                break;
            case DayOfWeek.Wednesday:
                timeSpan = new TimeSpan(9, 0, 0, 0);
                break;
            case DayOfWeek.Thursday:
                timeSpan = new TimeSpan(10, 0, 0, 0);
                break;
            case DayOfWeek.Friday:
                timeSpan = new TimeSpan(11, 0, 0, 0);
                break;
            case DayOfWeek.Saturday:
                timeSpan = new TimeSpan(12, 0, 0, 0);
                break;
            case DayOfWeek.Sunday:
                timeSpan = new TimeSpan(13, 0, 0, 0);
                break;
        }
        myFriendBattleLeagueLastRewardDate = dtNow.Subtract(timeSpan).Date;
        myFriendBattleLeagueNextDate = myFriendBattleLeagueLastRewardDate.Add(new TimeSpan(14, 0, 0, 0));
    }

    public void UpdateGroupLeagueLastRewardDate()
    {
        // Stores the same last-week Monday, but the next date is only 7 days later, which is this
        // week's Monday.
        DateTime dtNow = GetDateTimeNow();
        TimeSpan timeSpan;
        timeSpan = new TimeSpan();
        switch (dtNow.DayOfWeek)
        {
            case DayOfWeek.Monday:
                timeSpan = new TimeSpan(7, 0, 0, 0);
                break;
            case DayOfWeek.Tuesday:
                timeSpan = new TimeSpan(8, 0, 0, 0);
                break;
            case DayOfWeek.Wednesday:
                timeSpan = new TimeSpan(9, 0, 0, 0);
                break;
            case DayOfWeek.Thursday:
                timeSpan = new TimeSpan(10, 0, 0, 0);
                break;
            case DayOfWeek.Friday:
                timeSpan = new TimeSpan(11, 0, 0, 0);
                break;
            case DayOfWeek.Saturday:
                timeSpan = new TimeSpan(12, 0, 0, 0);
                break;
            case DayOfWeek.Sunday:
                timeSpan = new TimeSpan(13, 0, 0, 0);
                break;
        }
        myGroupBattleLeagueLastRewardDate = dtNow.Subtract(timeSpan).Date;
        myGroupBattleLeagueNextDate = myGroupBattleLeagueLastRewardDate.Add(new TimeSpan(7, 0, 0, 0));
    }

    public void UpdateMinigameLastRewardDate()
    {
        // Same computation as the friend league, again with a next date 14 days after the stored
        // Monday.
        DateTime dtNow = GetDateTimeNow();
        TimeSpan timeSpan;
        timeSpan = new TimeSpan();
        switch (dtNow.DayOfWeek)
        {
            case DayOfWeek.Monday:
                timeSpan = new TimeSpan(7, 0, 0, 0);
                break;
            case DayOfWeek.Tuesday:
                timeSpan = new TimeSpan(8, 0, 0, 0);
                break;
            case DayOfWeek.Wednesday:
                timeSpan = new TimeSpan(9, 0, 0, 0);
                break;
            case DayOfWeek.Thursday:
                timeSpan = new TimeSpan(10, 0, 0, 0);
                break;
            case DayOfWeek.Friday:
                timeSpan = new TimeSpan(11, 0, 0, 0);
                break;
            case DayOfWeek.Saturday:
                timeSpan = new TimeSpan(12, 0, 0, 0);
                break;
            case DayOfWeek.Sunday:
                timeSpan = new TimeSpan(13, 0, 0, 0);
                break;
        }
        LastMiniGameFriendRankRequestDate = dtNow.Subtract(timeSpan).Date;
        NextMiniGameRequestDate = LastMiniGameFriendRankRequestDate.Add(new TimeSpan(14, 0, 0, 0));
    }

    public void ClearTextureFriendAndGroupList()
    {
        // Drops only the profile texture references on friend and group entries; the entries
        // themselves stay in their lists.
        for (int i = 0; i < myFriendList.Count; i++)
            myFriendList[i].profileTexture = null;

        for (int i = 0; i < groupBattleTeamInfoList.Count; i++)
            groupBattleTeamInfoList[i].profileTexture = null;
    }

    // default 8
    public string ChangeShortName(string longName)
    {
        // Passes a limit of 8 and "..." as the suffix; the actual shortening is done by
        // StringUtil.MakeShortString.
        return StringUtil.MakeShortString(longName, 8, "...");
    }

    public void UpdateMyInfoInFriendList()
    {
        // Refreshes the player's own entry in myFriendMap, looked up by user id, with current team
        // power, league points, minigame top score and goal and win totals. If the player has no
        // entry, nothing is refreshed, but the previous rank is still copied and the list is still
        // re-sorted.
        MyFriendInfo myFriendInfo = null;
        if(myFriendMap.TryGetValue(KakaoManager.Instance.myUserId, out myFriendInfo))
        {
            myFriendInfo.teamPower = GetMyTeamPower();
            myFriendInfo.friendLeagueWinPoint = myFriendBattleLeagueWinPoint;
            myFriendInfo.miniGamePoint = MiniGameData_TopScore.v;
            myFriendInfo.createAccountDate = myCreateAccoutDate;
            myFriendInfo.lastSendSocialPointDate = GetDateTimeNow();
            myFriendInfo.goalInCount = myFriendBattleLeagueTotalGoalInCount;
            myFriendInfo.loseGoalCount = myFriendBattleLeagueTotalLoseGoalInCount;
            myFriendInfo.winGameCount = myFriendBattleLeagueWin;
        }

        // The current rank is saved as the previous rank before sorting, so the pair of fields
        // holds the rank before and after this update.
        myFriendBattleLeaguePreRank = myFriendBattleLeagueRank;
        SortMyFriendListFriendLeagueOrder();
    }

    // 정렬 순서 :  승점, 골득실(상대방보다 1점이라도 높으면 랭킹 상승), 넣은 골 수, 실점 수(제일 낮은 쪽이 이김), 승리 경기 수, 계정 생성일
    public void SortMyFriendListFriendLeagueOrder()
    {   
        // After sorting, the rank is the 1-based index of the entry whose id matches the player's,
        // ignoring case. If no entry matches, myFriendBattleLeagueRank keeps its old value.
        // List.Sort is not stable, so fully tied friends can change places between calls.
        myFriendList.Sort(SortMyFriendListFriendLeagueOrderCompare);
        for(int i = 0; i < myFriendList.Count; i++)
        {
            if (string.Compare(myFriendList[i].kakaoId, KakaoManager.Instance.myUserId, true) == 0)
            {
                myFriendBattleLeagueRank = i + 1;
                break;
            }
        }
    }

    /// <summary>
    /// Returns a negative value when p1 should come first. The keys, in order, are: win points high
    /// first, goal difference high first, goals scored high first, goals conceded low first, games
    /// won high first, then earlier account creation first. For example, if A and B both have 9
    /// points, A scored 8 and conceded 5 (+3) and B scored 10 and conceded 9 (+1), A ranks higher
    /// before goals scored are compared.
    /// </summary>
    private static int SortMyFriendListFriendLeagueOrderCompare(MyFriendInfo p1, MyFriendInfo p2)
    {
        // An entry compared with itself is equal before any score is checked.
        if (object.ReferenceEquals(p1, p2))
            return 0;

        // 내림차순
        if (p1.friendLeagueWinPoint < p2.friendLeagueWinPoint)
            return 1;
        if (p1.friendLeagueWinPoint > p2.friendLeagueWinPoint)
            return -1;

        // 내림차순
        int p1goalSubLost = (p1.goalInCount - p1.loseGoalCount);
        int p2goalSubLost = (p2.goalInCount - p2.loseGoalCount);
        if (p1goalSubLost < p2goalSubLost)
            return 1;
        if (p1goalSubLost > p2goalSubLost)
            return -1;

        // 내림차순
        if (p1.goalInCount < p2.goalInCount)
            return 1;
        if (p1.goalInCount > p2.goalInCount)
            return -1;
        
        // 오름차순
        if (p1.loseGoalCount > p2.loseGoalCount)
            return 1;
        if (p1.loseGoalCount < p2.loseGoalCount)
            return -1;
        
        // 내림차순
        if (p1.winGameCount < p2.winGameCount)
            return 1;
        if (p1.winGameCount > p2.winGameCount)
            return -1;
        
        // 오름차순
        if (p1.createAccountDate > p2.createAccountDate)
            return 1;
        if (p1.createAccountDate < p2.createAccountDate)
            return -1;

        return 0;
    }

    // 이터널용 정렬 순서 :  점수, 최대 스테이지, 최대 콤보, 최대 퍼펙트, 계정 생성일
    public void SortMyFriendListMiniGameOrder()
    {
        // This only sorts; unlike the league sort, it updates no rank field.
        myFriendList.Sort(SortMyFriendListMiniGameOrderCompare);
    }

    /// <summary>
    /// Keys are minigame points, max stage, max combo and max perfect, each high first, then
    /// earlier account creation first. It returns 0 only when all five keys match.
    /// </summary>
    private static int SortMyFriendListMiniGameOrderCompare(MyFriendInfo p1, MyFriendInfo p2)
    {
        // 내림차순
        if (p1.miniGamePoint < p2.miniGamePoint)
            return 1;
        if (p1.miniGamePoint > p2.miniGamePoint)
            return -1;

        // 내림차순
        if (p1.miniGameMaxStage < p2.miniGameMaxStage)
            return 1;
        if (p1.miniGameMaxStage > p2.miniGameMaxStage)
            return -1;

        // 내림차순
        if (p1.miniGameMaxCombo < p2.miniGameMaxCombo)
            return 1;
        if (p1.miniGameMaxCombo > p2.miniGameMaxCombo)
            return -1;

        // 내림차순
        if (p1.miniGameMaxPerfect < p2.miniGameMaxPerfect)
            return 1;
        if (p1.miniGameMaxPerfect > p2.miniGameMaxPerfect)
            return -1;

        // 오름차순
        if (p1.createAccountDate > p2.createAccountDate)
            return 1;
        if (p1.createAccountDate < p2.createAccountDate)
            return -1;

        return 0;
    }
}
