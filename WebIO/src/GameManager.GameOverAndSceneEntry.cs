/*
 * Ends each game mode and moves the player between scenes. Each mode's GameOver method sends an
 * end-of-game request through NetManager, and its Result callback records local results and loads
 * the "GameResult" scene. Most paths first poll MissionManager until it stops waiting on the
 * server, one frame at a time. The entry methods for lobby, shop, world cup and battle league
 * chain server requests or downloads before loading their scene. They coordinate through shared
 * flags, mainly waitAttendanceResponse, waitWorldcupDataDownload and waitForBattleLeagueScene,
 * which a request sets and a callback or coroutine clears while another coroutine polls them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Callback for the battle league end request. On success it adds the match to a history list
    /// and shows results after missions settle. On failure it acts only in super cup mode with
    /// resultValue 0, where it shows a popup and returns to the main lobby. Any other failure does
    /// nothing.
    /// </summary>
    public void ResultBattleLeagueGameOver(bool success, int resultValue)
    {
        if (success)
        {
            if (superCupModeGame)
            {
                // Super cup history is only updated once the list has been received, so a record
                // is not added to a list that is still empty.
                if (supercupHistoryReceived)
                {
                    GameHistoryInfo newInfo = new GameHistoryInfo();

                    int myScore = myTeamScore.v;
                    int enemyScore = enemyTeamScore.v;
                    newInfo.enemyProfileImageURL = enemyKakaoProfileImageURL;
                    newInfo.gameType = battleGameType.v;
                    newInfo.enemyTeamName = enemyTeamName;
                    newInfo.myScore = myScore;
                    newInfo.enemyScore = enemyScore;
                    newInfo.emblemIndex = enemyTeamEmblemIndex.v;
                    newInfo.gameDate = GetDateTimeNow();
                    newInfo.giveupResult = false;
                    newInfo.offense = true;

                    // Newest entries go at index 0, so RemoveAt(20) drops the oldest. With 20
                    // entries already present, the insert makes 21 and the cap brings it back to
                    // 20.
                    supercupHistoryList.Insert(0, newInfo);
                    if (supercupHistoryList.Count > 20)
                    {
                        supercupHistoryList.RemoveAt(20);
                    }
                }
            }
            else
            {
                GameHistoryInfo newInfo = new GameHistoryInfo();

                int myScore = myTeamScore.v;
                int enemyScore = enemyTeamScore.v;
                newInfo.enemyProfileImageURL = enemyKakaoProfileImageURL;
                newInfo.gameType = battleGameType.v;
                newInfo.enemyTeamName = enemyTeamName;
                newInfo.myScore = myScore;
                newInfo.enemyScore = enemyScore;
                newInfo.emblemIndex = enemyTeamEmblemIndex.v;
                newInfo.gameDate = GetDateTimeNow();
                newInfo.giveupResult = false;
                newInfo.offense = true;

                myGameHistoryList.Insert(0, newInfo);
                if (myGameHistoryList.Count > 20)
                {
                    myGameHistoryList.RemoveAt(20);
                }

                // For battleGameType 1 the matching group team's offense result is also updated.
                // Only the first team whose name equals enemyTeamName is changed.
                if (battleGameType.v == 1)
                {
                    for (int i = 0; i < groupBattleTeamInfoList.Count; i++)
                    {
                        GroupBattleTeamInfo info = groupBattleTeamInfoList[i];
                        if (info.teamName == enemyTeamName)
                        {
                            // Result codes are 1 for a win, 3 for a loss and 2 for a draw. For
                            // example, a 3:1 score stores 1 and a 2:2 score stores 2.
                            if (myScore > enemyScore)
                                info.offenseResult = 1;
                            else if (myScore < enemyScore)
                                info.offenseResult = 3;
                            else
                                info.offenseResult = 2;

                            info.gameCount += 1;
                            break;
                        }
                    }
                }
            }
            StartCoroutine(WaitMissionAfterBattleLeagueGameOver(false));
        }
        else if (superCupModeGame && resultValue == 0)
        {
            if (uiManagerComp != null)
            {
                string text = GetStringTableText(1365);
                // The callback ignores which button was pressed, so closing the popup in any way
                // leads to the main lobby.
                uiManagerComp.OpenNormalPopup(text, delegate(NormalPopup.Button button)
                {
                    StartCoroutine(WaitMissionAfterBattleLeagueGameOver(true));
                });
            }
        }
    }

    /// <summary>
    /// Yielding 0 waits one frame per check, so the scene change happens only after MissionManager
    /// has no pending server result. With jumpToMain true it goes to the main lobby instead of the
    /// result scene.
    /// </summary>
    private IEnumerator WaitMissionAfterBattleLeagueGameOver(bool jumpToMain)
    {
        while (MissionManager.Instance.IsWaitServerResult())
        {
            yield return 0;
        }
        if (jumpToMain)
        {
            EnterToMainLobby();
            yield break;
        }

        SetGameScene(GameManager.GameScene.RESULT_GAME);
        SceneManager.Instance.LoadLevel("GameResult");
    }

    /// <summary>
    /// Sends the stage index and the total gold for the stage. ResultSpecialLeagueGameOver handles
    /// the reply.
    /// </summary>
    public void SpecialLeagueGameOver()
    {
        NetManager.Instance.SpecialGameEndRequest(ResultSpecialLeagueGameOver,
                                                  specialModeStageIndex.v,
                                                  stageTotalGold.v);
    }

    public void ResultSpecialLeagueGameOver(bool success, int resultValue)
    {
        if (success)
        {
            // The new-mask list is cleared before the mask level-up check runs, so that check
            // starts from an empty list. Its callback then continues to the result scene.
            specialModeNewMaskList.Clear();
            CheckMaskLevelup(CallbackCombineMaskResult);
        }
    }

    /// <summary>
    /// bSuccess is not checked, so the flow goes on to the result scene whatever the mask check
    /// returned.
    /// </summary>
    private void CallbackCombineMaskResult(bool bSuccess)
    {
        StartCoroutine(WaitMissionAfterSpecialLeagueGameOver());
    }

    private IEnumerator WaitMissionAfterSpecialLeagueGameOver()
    {
        while (MissionManager.Instance.IsWaitServerResult())
        {
            yield return 0;
        }
        SetGameScene(GameManager.GameScene.RESULT_GAME);
        SceneManager.Instance.LoadLevel("GameResult");
    }

    public void CollaboMonsterGameOver()
    {
        NetManager.Instance.MonsterCollaboEndGameRequest(ResultCollaboMonsterGameOver,
                                                         stageTotalGold.v,
                                                         myTeamScore.v,
                                                         enemyTeamScore.v);
    }

    /// <summary>
    /// Unlike most other modes, the collaboration modes load the result scene straight away on
    /// success without waiting on MissionManager.
    /// </summary>
    public void ResultCollaboMonsterGameOver(bool success, int resultValue)
    {
        if (success)
        {
            SetGameScene(GameManager.GameScene.RESULT_GAME);
            SceneManager.Instance.LoadLevel("GameResult");
        }
    }

    public void CollaboAnimationGameOver()
    {
        NetManager.Instance.AnimationCollaboEndGameRequest(ResultCollaboAnimationGameOver,
                                                         stageTotalGold.v,
                                                         myTeamScore.v,
                                                         enemyTeamScore.v);
    }

    public void ResultCollaboAnimationGameOver(bool success, int resultValue)
    {
        if (success)
        {
            SetGameScene(GameManager.GameScene.RESULT_GAME);
            SceneManager.Instance.LoadLevel("GameResult");
        }
    }

    /// <summary>
    /// UnityEngine.Random.Range with int arguments excludes the upper bound. Below 10 wins the
    /// result is 1 or 2, and up to 20 wins it is 1 to 3. Higher tiers widen the range to at most 1
    /// to 5, with thresholds taken from the two constants and 40.
    /// </summary>
    public int GetGoldenEnemyRandomDefenseDifficultType()
    {
        if (goldenGoalCurrentWinCount.v < 10)
            return UnityEngine.Random.Range(1, 3);
        else if (goldenGoalCurrentWinCount.v <= 20)
            return UnityEngine.Random.Range(1, 4);
        else if (goldenGoalCurrentWinCount.v <= MAX_INGAME_FRIEND_REQUESTS)
            return UnityEngine.Random.Range(1, 4);
        else if (goldenGoalCurrentWinCount.v <= 40)
            return UnityEngine.Random.Range(1, 5);
        else if (goldenGoalCurrentWinCount.v <= MAX_INGAME_FRIENDS)
            return UnityEngine.Random.Range(1, 6);
        else
            return UnityEngine.Random.Range(1, 6);
    }

    public void GoldenGoalGameOver()
    {
        // The second argument is 0 for a normal end. The third is 1 when the golden goal mission
        // is cleared and 0 otherwise.
        NetManager.Instance.GoldenGoalEndRequest(ResultGoldenGoalGameOver, 0, GoldengoalMissionManager.Instance.IsClearMission() ? 1 : 0);
    }

    public void ResultGoldenGoalGameOver(bool success, int resultValue)
    {
        if (success)
        {
            // Result 1 starts a chain: change the opposing team, create a mission, open the golden
            // goal panel, and then fetch the enemy's status so the panel can show the enemy's win
            // count.
            if (resultValue == 1) //BOSS LEVEL UP
            {
                NetManager.Instance.GoldenGoalChangeOtherTeamRequest(ResultGoldenGoalChangeOtherTeam, false);
            }
            else if (resultValue == 2) //STREAK FAIL
            {
                // After a give-up or with no current win streak, the game is ended again with
                // argument 1. That reply comes back into this same method.
                if (goldenGoalGiveupGame || goldenGoalCurrentWinCount.v <= 0)
                {
                    NetManager.Instance.GoldenGoalEndRequest(ResultGoldenGoalGameOver, 1, 0);
                }
                else
                {
                    // The streak-fail popup is built from its prefab only once and then reused. It
                    // is placed under the golden goal panel's parent.
                    if (goldengoalStreakFailPopup == null)
                    {
                        GameObject goldengoalStreakFailPopupResource = Resource.Load<GameObject>("Prefabs/Goldengoal/GoldengoalStreakFailPopup");

                        GameObject goldengoalStreakFailPopupObject = UnityEngine.Object.Instantiate(goldengoalStreakFailPopupResource) as GameObject;
                        goldengoalStreakFailPopupObject.transform.parent = goldengoalGamePanel.transform.parent;
                        goldengoalStreakFailPopupObject.transform.localPosition = new Vector3(0, -10, -100);
                        goldengoalStreakFailPopupObject.transform.localScale = Vector3.one;
                        goldengoalStreakFailPopupObject.transform.localRotation = Quaternion.identity;
                        goldengoalStreakFailPopup = goldengoalStreakFailPopupObject.GetComponent<GoldengoalStreakFailPopup>();
                    }
                    goldengoalStreakFailPopup.OpenPopup();
                }
            }
            else if (resultValue == 3) //NEW BOSS APPEAR
            {
                // The mission index is reset to 0 before the result scene loads.
                Instance.goldenGoalMissionIndex.v = 0;

                SetGameScene(GameManager.GameScene.RESULT_GAME);
                SceneManager.Instance.LoadLevel("GameResult");
            }            
        }
    }

    public void ResultGoldenGoalChangeOtherTeam(bool success, int resultValue)
    {
        if (success)
        {
            NetManager.Instance.GoldenGoalMissionCreateRequest(NetGoldenGoalMissionCreateResult);
        }
    }

    void NetGoldenGoalMissionCreateResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            goldengoalGamePanel.OpenPanel();

            RankingManager.Instance.FetchGoldengoalEnemyStatus(ResultFetchGoldengoalEnemyStatus, enemyKakaoId);
        }
    }

    /// <summary>
    /// The fetch result is not checked, and the panel's enemy win count is refreshed in every case.
    /// </summary>
    public void ResultFetchGoldengoalEnemyStatus(bool success, int value, string message)
    {
        goldengoalGamePanel.UpdateEnemyWinCountForRankserverInfo();
    }

    /// <summary>
    /// Only creates the charge popup, once, and keeps it in goldengoalChargePopup. It does not open
    /// the popup. The parentObj argument matters only the first time, because later calls find the
    /// popup already created.
    /// </summary>
    public void CheckChargePopup(GameObject parentObj = null)
    {
        if (goldengoalChargePopup == null)
        {
            GameObject goldengoalChargePopupResource = Resource.Load<GameObject>("Prefabs/Goldengoal/GoldengoalChargePopup");

            GameObject goldengoalChargePopupObject = UnityEngine.Object.Instantiate(goldengoalChargePopupResource) as GameObject;
            if (parentObj != null)
            {
                goldengoalChargePopupObject.transform.parent = parentObj.transform;

                // NGUITools.SetLayer applies the parent's layer to the popup and all of its
                // children, so it renders with the parent's UI.
                NGUITools.SetLayer(goldengoalChargePopupObject, parentObj.layer);
            }
            else
            {
                // Without a parent object, the popup is placed under the golden goal panel's
                // parent, so goldengoalGamePanel must already exist.
                goldengoalChargePopupObject.transform.parent = goldengoalGamePanel.transform.parent;
            }
            goldengoalChargePopupObject.transform.localPosition = new Vector3(0, 0, -120);
            goldengoalChargePopupObject.transform.localScale = Vector3.one;
            goldengoalChargePopupObject.transform.localRotation = Quaternion.identity;
            goldengoalChargePopup = goldengoalChargePopupObject.GetComponent<GoldengoalChargePopup>();
        }
    }

    #region Friendly Mode
    public void FriendlyModeGameOver()
    {
        NetManager.Instance.FriendlyMatchEnd_Request(ResultFriendlyModeGameOver,
                                                     stageTotalGold.v,
                                                     myTeamScore.v,
                                                     enemyTeamScore.v,
                                                     Instance.enemyTeamPcId);
    }

    public void ResultFriendlyModeGameOver(bool success, int resultValue)
    {
        if (success)
            StartCoroutine(WaitMissionAfterFriendlyModeGameOver());
    }

    private IEnumerator WaitMissionAfterFriendlyModeGameOver()
    {
        while (MissionManager.Instance.IsWaitServerResult())
        {
            yield return 0;
        }
        SetGameScene(GameManager.GameScene.RESULT_GAME);
        SceneManager.Instance.LoadLevel("GameResult");
    }

    /// <summary>
    /// Loads the result scene only after MultiGameManager reports that the game ended successfully.
    /// Until then it checks again every frame.
    /// </summary>
    private IEnumerator MultiGameGameOver()
    {
        while (!MultiGameManager.Instance.IsEndGameSuccess())
        {
            yield return 0;
        }

        SetGameScene(GameManager.GameScene.RESULT_GAME);
        SceneManager.Instance.LoadLevel("GameResult");
    }
    #endregion

    #region Worldcup Mode
    public void WorldcupGameOver()
    {
        NetManager.Instance.WorldcupEndGameRequest(ResultWorldcupGameOver, stageTotalGold.v, myTeamScore.v, enemyTeamScore.v);
    }

    public void ResultWorldcupGameOver(bool success, int resultValue)
    {
        if (success)
        {
            SetGameScene(GameManager.GameScene.RESULT_GAME);
            SceneManager.Instance.LoadLevel("GameResult");
        }
    }
    #endregion

    #region Single Cup League
	public void SingleLeagueGameOver()
	{
		// In test mode the time scale and background running are restored before the end request
		// is sent.
		if ( Instance.bTest_Mode  )
		{
			Time.timeScale = 1f;
			Application.runInBackground = false;
		}
		// Sends the match team index from GetMatchTeamIndex and the total gold for the stage.
		NetManager.Instance.SingleLeagueEndSinglePlayRequest(ResultSingleLeagueGameOver,
                                                    GetMatchTeamIndex(),
                                                    stageTotalGold.v);
    }

    public void ResultSingleLeagueGameOver(bool success, int resultValue)
    {
        if (success)
        {
            StartCoroutine(WaitMissionAfterSingleLeagueGameOver());
        }
    }

    private IEnumerator WaitMissionAfterSingleLeagueGameOver()
    {
        while (MissionManager.Instance.IsWaitServerResult())
        {
            yield return 0;
        }
        SetGameScene(GameManager.GameScene.RESULT_GAME);
        SceneManager.Instance.LoadLevel("GameResult");
    }
    #endregion

    #region Cup League
    public void CupLeagueGameOver()
    {
        if (Instance.bTest_Mode )
        {
            Time.timeScale = 1f;
            Application.runInBackground = false;
        }
        // The current cup round is sent with the gold, so the round must still hold the value for
        // the game just played.
        NetManager.Instance.CupModeEnd(ResultCupLeagueGameOver, Instance.cupmodeRound, stageTotalGold.v);
    }

    public void ResultCupLeagueGameOver(bool success, int resultValue)
    {
        if (success)
        {
            StartCoroutine(WaitMissionAfterCupLeagueGameOver());
        }
    }

    private IEnumerator WaitMissionAfterCupLeagueGameOver()
    {
        while (MissionManager.Instance.IsWaitServerResult())
        {
            yield return 0;
        }
        SetGameScene(GameManager.GameScene.RESULT_GAME);
        SceneManager.Instance.LoadLevel("GameResult");
    }
    #endregion

    /// <summary>
    /// The reward is requested only when both scores are zero or more. Otherwise it goes straight
    /// back to the single league scene without a request.
    /// </summary>
    public void RequestSingleLeagueReward()
    {
        if (myTeamScore.v >= 0 && enemyTeamScore.v >= 0)
        {
            NetManager.Instance.SingleLeagueRewardRequest(ResultSingleLeagueReward);
            // The end-reward flag is reset as soon as the request is sent, before the reply
            // arrives.
            Instance.nIsSingleLeagueEndReward = 0;
        }
        else
        {
            EnterToSingleLeagueScene();
        }
    }

    /// <summary>
    /// On failure nothing happens and no scene is loaded. On success the one-time
    /// goShopAfterGameEnd flag is cleared, and the player is sent to the shop (using the Max_Tab
    /// value) or back to the single league scene.
    /// </summary>
    public void ResultSingleLeagueReward(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            Debug.Log("ResultSingleLeagueReward - success");
            if (goShopAfterGameEnd)
            {
                goShopAfterGameEnd = false;

                Instance.nGoShopDirect = Shop_Item_Type.Max_Tab;
                Instance.EnterShop();
            }
            else
            {
                EnterToSingleLeagueScene();
            }
        }
    }

	public void LeaveGamePlayAndEnterSingleLeagueScene()
	{
		RequestSingleLeagueReward();
	}

    #region Team Managing
    public void GotoTeamManagerOpenTab(GameManager.TEAMMANAGING_OPEN_TAB tab)
    {
        TeamManagingOpenTab = tab;

        Instance.SetGameScene(GameManager.GameScene.TEAM_MANAGING);
        SceneManager.Instance.LoadLevel("TeamManaging");
    }
    #endregion

    #region Shop
    /// <summary>
    /// Returns false and opens blockShopPopup, if it exists, when the shop is turned off in config.
    /// Otherwise it shows the loading panel and starts the chain: create IAP, fetch pending
    /// transactions, request the item list, then load the Shop scene.
    /// </summary>
    public bool EnterShop()
    {
        if (!configShowShop)
        {
            if (blockShopPopup != null)
                blockShopPopup.OpenPanel();

            return false;
        }

        SceneManager.Instance.OpenBaseLoadingPanel();
        RavenManager.Instance.CreateIAP();
        RavenManager.Instance.GetRemainTransactions(OnEnterShopGetRemainTransaction);
        return true;
    }

    /// <summary>
    /// The transaction result is ignored, so the item list is always requested next.
    /// </summary>
    private void OnEnterShopGetRemainTransaction(bool bSuccess, int resultValue, string resultString)
    {
        RavenManager.Instance.RequestItemList(OnEnterShopRequestItemListCallback);
    }

    private void OnEnterShopRequestItemListCallback()
    {
        Instance.SetGameScene(GameManager.GameScene.SHOP);
        SceneManager.Instance.LoadLevel("Shop");
    }
    #endregion

    #region Common
	/// <summary>
	/// Any first-complete rewards are cleared before leaving. The coroutine is started by its
	/// string name.
	/// </summary>
	public void EnterToMainLobby()
	{
        SceneManager.Instance.OpenBaseLoadingPanel();
        if (Instance.m_nFirstCompleteRewardList != null)
            Instance.m_nFirstCompleteRewardList.Clear();

        StartCoroutine("WaitMissionForEnterToMainLobby");
	}

    /// <summary>
    /// Before loading the main lobby, this runs these steps in order: daily mission and bingo
    /// attendance connects, a mission completion check, the monthly attendance check and reward,
    /// and the new-user and comeback reward checks. Each step polls MissionManager or
    /// waitAttendanceResponse one frame at a time before the next one starts.
    /// </summary>
    private IEnumerator WaitMissionForEnterToMainLobby ()
    {
        DateTime curDate = GetDateTimeNow();
        // Dates are stored per team name as yyyymmdd integers. Division by 10000 gives the year,
        // (% 10000) / 100 gives the month, and % 100 gives the day.
        int lastAttendanceMissionDate = PlayerPrefs.GetInt("$" + myTeamName + "lastAttendanceMissionDate", 20140101);
        int lastAttendanceMissionYear = lastAttendanceMissionDate / 10000;
        int lastAttendanceMissionMonth = (lastAttendanceMissionDate % 10000) / 100;
        int lastAttendanceMissionDay = lastAttendanceMissionDate % 100;

		if( lastAttendanceMissionYear < curDate.Year || lastAttendanceMissionMonth < curDate.Month || lastAttendanceMissionDay < curDate.Day )
		{
			MissionManager.Instance.Connect();
		}		

        bool bingoAttendance = false;
        // The bingo attendance date is checked only when isBingoClearTime is false.
        // bingoAttendance records whether the bingo connect was made, so the bingo date is saved
        // only in that case.
        if (!isBingoClearTime)
        {
            lastAttendanceMissionDate = PlayerPrefs.GetInt("$" + myTeamName + "lastAttendanceBingMissionDate", 20140101);
            lastAttendanceMissionYear = lastAttendanceMissionDate / 10000;
            lastAttendanceMissionMonth = (lastAttendanceMissionDate % 10000) / 100;
            lastAttendanceMissionDay = lastAttendanceMissionDate % 100;

            if (lastAttendanceMissionYear < curDate.Year || lastAttendanceMissionMonth < curDate.Month || lastAttendanceMissionDay < curDate.Day)
            {
                bingoAttendance = true;
                MissionManager.Instance.ConnectBingo();
            }
        }

		while( MissionManager.Instance.IsWaitServerResult() )
		{
			yield return 0;
		}

		MissionManager.Instance.CheckCompleteMissionFor355();
		while( MissionManager.Instance.IsWaitServerResult() )
		{
			yield return 0;
		}

        // The mission attendance date is saved only after both mission waits finish, as year *
        // 10000 + month * 100 + day.
        PlayerPrefs.SetInt("$" + myTeamName + "lastAttendanceMissionDate", (curDate.Year * 10000) + (curDate.Month * 100) + curDate.Day);

        if (bingoAttendance)
        {
            PlayerPrefs.SetInt("$" + myTeamName + "lastAttendanceBingMissionDate", (curDate.Year * 10000) + (curDate.Month * 100) + curDate.Day);
        }

        //  attendance
        DateTime checkDate = new DateTime(2014, 8, 1, 0, 0, 1);
        if (curDate.Ticks > checkDate.Ticks)
        {
            // The first monthly attendance check is sent only while firstSendAttendanceCheck is
            // false. If it is not sent, the loop that follows exits at once.
            waitAttendanceResponse = false;
            if (!firstSendAttendanceCheck)
            {
                waitAttendanceResponse = true;
                NetManager.Instance.CheckMonthlyAttendanceRequest(CheckMonthlyAttendanceResult);
            }
            while (waitAttendanceResponse)
            {
                yield return 0;
            }

            // If no attendance day is recorded, or the last reward date is behind the current date
            // in any of year, month or day, attendance is checked again and then the reward
            // request is sent. The wait after this block covers that reward request.
            if (attendanceDay <= 0 || lastAttendanceRewardDate.Year < curDate.Year || lastAttendanceRewardDate.Month < curDate.Month
                || lastAttendanceRewardDate.Day < curDate.Day)
            {
                waitAttendanceResponse = true;
                NetManager.Instance.CheckMonthlyAttendanceRequest(CheckMonthlyAttendanceResult);
                while (waitAttendanceResponse)
                {
                    yield return 0;
                }

                waitAttendanceResponse = true;
                NetManager.Instance.CheckMonthlyAttendanceRewardRequest(CheckMonthlyAttendanceRewardResult);
            }

            while (waitAttendanceResponse)
            {
                yield return 0;
            }
        }

        // The new-user and comeback reward checks each run only while their checked flag is false.
        // Each one reuses waitAttendanceResponse, which its result callback is expected to clear.
        if (!checkedNewUserAddedAttendanceReward)
        {
            waitAttendanceResponse = true;
            NetManager.Instance.Check_NewUser_AddedAttendanceRewardRequest(Check_NewUser_AddedAttendanceRewardResult);

            while (waitAttendanceResponse)
            {
                yield return 0;
            }
        }

        if (!checkedComebackAddedAttendanceReward)
        {
            waitAttendanceResponse = true;
            NetManager.Instance.Check_Comeback_AddedAttendanceRewardRequest(Check_Comeback_AddedAttendanceRewardResult);

            while (waitAttendanceResponse)
            {
                yield return 0;
            }
        }

		//  in case of going back to main menu from battle league mode.
        gameMode = GameMode.NONE;

        SetGameScene(GameManager.GameScene.MAIN_LOBBY);
        SceneManager.Instance.LoadLevel("MainLobby");
    }

    /// <summary>
    /// Marks the first attendance check as sent and releases any loop waiting on
    /// waitAttendanceResponse. On failure both flags stay as they are, so a loop polling
    /// waitAttendanceResponse keeps waiting.
    /// </summary>
    void CheckAttendanceResult(bool success, int resultValue)
    {
        if (success)
        {
            firstSendAttendanceCheck = true;
            waitAttendanceResponse = false;
        }
    }
    #endregion Common

    #region Card Book
    public void EnterToCardBookScene()
    {
        SetGameScene(GameManager.GameScene.CARDBOOK);
        SceneManager.Instance.OpenBaseLoadingPanel();
        SceneManager.Instance.LoadLevel("CardBook");
    }
    #endregion Card Book

    #region Team Managing
    public void EnterToTeamManagingScene()
    {
        // If the tutorial is running in its FIRST_DRAW_LOSE category, it is advanced before the
        // team managing scene loads.
        if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.FIRST_DRAW_LOSE)
            TutorialManager.Instance.Progress(false);

        SetGameScene(GameManager.GameScene.TEAM_MANAGING);
        SceneManager.Instance.OpenBaseLoadingPanel();
        SceneManager.Instance.LoadLevel("TeamManaging");
    }
    #endregion Team Managing

    #region World Cup Mode
    /// <summary>
    /// The download flag is cleared before the check coroutine starts, so CheckEnterToWorldcupScene
    /// does not wait on any download flagged before this call.
    /// </summary>
    public void EnterToWorldCupScene()
    {
        SceneManager.Instance.OpenBaseLoadingPanel();

        waitWorldcupDataDownload = false;
        StartCoroutine(CheckEnterToWorldcupScene());
    }

    /// <summary>
    /// Starts the schedule download at most once per calendar day, based on worldcupDownloadDate. A
    /// download already in progress blocks a new one.
    /// </summary>
    public void CheckDownloadWorldcupInfo()
    {
        if (waitWorldcupDataDownload) return;

        DateTime curDate = GetDateTimeNow();
        if (worldcupDownloadDate.Date < curDate.Date)
        {
            waitWorldcupDataDownload = true;
            StartCoroutine(WaitWorldcupScheduleData(curDate));
        }
    }

    IEnumerator FetchWorldcupInfo()
    {
        DateTime curDate = GetDateTimeNow();
        if (worldcupDownloadDate.Date < curDate.Date)
        {
            waitWorldcupDataDownload = true;
            // The coroutine is started by name with curDate as its argument, and this coroutine
            // waits until it finishes.
            yield return StartCoroutine("WaitWorldcupScheduleData", curDate);
        }
    }

    /// <summary>
    /// Clears the special and game mode state. It then either requests world cup info, whose
    /// callback loads the scene, or loads the scene at once when the stored info is still current.
    /// </summary>
    IEnumerator CheckEnterToWorldcupScene()
    {
        while (waitWorldcupDataDownload)
        {
            yield return 0;
        }

        specialModeGame = false;
        gameMode = GameManager.GameMode.NONE;

        DateTime curDate = GetDateTimeNow();
        // New info is needed when none is held, or when the last info date is in the past and
        // falls in an earlier year or month than now.
        if (!worldcupModeHasInfo || (worldcupLastInfoDate < curDate && (worldcupLastInfoDate.Year < curDate.Year || worldcupLastInfoDate.Month < curDate.Month)))
        {
            InitWorldcupInfoMap();
            NetManager.Instance.WorldcupInfoRequest(WorldcupInfoRequestResult);
        }
        else
        {         
            SetGameScene(GameManager.GameScene.WORLDCUP_MODE);
            SceneManager.Instance.LoadLevel("WorldCupMode");
        }

        yield break;
    }

    /// <summary>
    /// Downloads the schedule text, retrying until a request completes without an error. It then
    /// rebuilds worldcupScheduleList and clears waitWorldcupDataDownload.
    /// </summary>
    IEnumerator WaitWorldcupScheduleData(DateTime nowTime)
    {
        string downInfoUrl = worldcupDataUrl;

        WWW www = null;
        while (true)
        {
            // A suffix from GetRandomUrlString is added on each attempt. Failed attempts are
            // retried right away, with no delay and no limit on the number of tries.
            www = new WWW(downInfoUrl + AssetBundleManager.GetRandomUrlString());
            while (!www.isDone)
            {
                if (www.error != null)
                    break;
                yield return 0;
            }
            if (www.error != null || !www.isDone)
            {
                www = null;
                continue;
            }
            break;
        }

        string downText = Encoding.UTF8.GetString(www.bytes);
        int findIndex1 = 0;
        int findIndex2 = 0;
        int currentIndex = 0;
        string sTxt = string.Empty;
        string infoText = string.Empty;
        int getDate = 0;
        int getTeam1 = 0;
        int getTeam2 = 0;
        string[] splitTxt = new string[] { "=", ":" };
        string[] getStringList = null;

        worldcupScheduleList.Clear();

        sTxt = "<info>";
        // Each entry is text between "<info>" and "</>". Moving currentIndex just past the found
        // "</>" lets the next pass find the next entry, and the loop ends when either marker is
        // missing.
        while (true)
        {
            findIndex1 = downText.IndexOf(sTxt, currentIndex);
            findIndex2 = downText.IndexOf("</>", currentIndex);

            if (findIndex1 >= 0 && findIndex2 >= 0)
            {
                currentIndex = findIndex2 + 1;
                infoText = downText.Substring(findIndex1 + sTxt.Length, (findIndex2 - findIndex1) - sTxt.Length);
                // Splitting on "=" and ":" with empty parts removed must give exactly three
                // fields: a yyyymmdd date, team1 and team2. For example, "D=7:9" gives team
                // indices 7 and 9. Entries with any other field count are skipped.
                getStringList = infoText.Split(splitTxt, StringSplitOptions.RemoveEmptyEntries);
                if (getStringList.Length == 3)
                {
                    // TryParse leaves 0 in a field that fails to parse.
                    int.TryParse(getStringList[0], out getDate);
                    int.TryParse(getStringList[1], out getTeam1);
                    int.TryParse(getStringList[2], out getTeam2);
                    WorldcupScheduleInfo newInfo = new WorldcupScheduleInfo();
                    // The eight-digit date is split with / 10000, (% 10000) / 100 and % 100. A
                    // value that is not a valid date makes the DateTime constructor throw.
                    newInfo.date = new DateTime(getDate / 10000, (getDate % 10000) / 100, getDate % 100);
                    newInfo.team1Index = getTeam1;
                    newInfo.team2Index = getTeam2;
                    worldcupScheduleList.Add(newInfo);

                    // Check Korean team existence.
                    if (getTeam1 == 132 || getTeam1 == 232 || getTeam1 == 332 || getTeam2 == 132 || getTeam2 == 232 || getTeam2 == 332)
                    {
                        // For matches with these team indices, both the match date and the day
                        // before it are added to koreaDateList, each only if it is not already
                        // there.
                        bool bFind1 = false;
                        bool bFind2 = false;
                        for (int i = 0; i < koreaDateList.Count; ++i)
                        {
                            if (bFind1 == false && koreaDateList[i] == newInfo.date)
                                bFind1 = true;
                            if (bFind2 == false)
                            {
                                if (koreaDateList[i] == (newInfo.date.Add(new TimeSpan(-1, 0, 0, 0)).Date))
                                    bFind2 = true;
                            }
                        }

                        if (bFind1 == false)
                            koreaDateList.Add(newInfo.date);
                        if (bFind2 == false)
                            koreaDateList.Add(newInfo.date.Add(new TimeSpan(-1, 0, 0, 0)).Date);
                    }
                }
            }
            else
            {
                break;
            }
        }
        waitWorldcupDataDownload = false;
    }


    /// <summary>
    /// Compares only the date part, so any time of day on a listed date counts as a match.
    /// </summary>
    public bool IsKoreaDay()
    {
        DateTime dateNow = GetDateTimeNow().Date;
        return koreaDateList.Exists(date => ( date.Date == dateNow ) );
    }

    /// <summary>
    /// The request result is ignored. Info is marked as present and the world cup scene loads even
    /// if the request failed.
    /// </summary>
    void WorldcupInfoRequestResult(bool success, int value)
    {
        worldcupModeHasInfo = true;
        SetGameScene(GameManager.GameScene.WORLDCUP_MODE);
        SceneManager.Instance.LoadLevel("WorldCupMode");
    }

    #endregion

    #region Cup League
    /// <summary>
    /// Clears cup mode and game mode before loading the cup list, so the next scene starts with no
    /// active mode.
    /// </summary>
    public void EnterToCupLeagueScene()
    {
        SceneManager.Instance.OpenBaseLoadingPanel();
        cupModeGame = false;
        gameMode = GameManager.GameMode.NONE;
        SetGameScene(GameManager.GameScene.CUP_MODE_LIST);
        SceneManager.Instance.LoadLevel("CupModeList");
    }
    #endregion

    #region Special League
    public void EnterToSpecialLeagueScene()
    {
		SceneManager.Instance.OpenBaseLoadingPanel();
        specialModeGame = false;
        gameMode = GameManager.GameMode.NONE;
        SetGameScene(GameManager.GameScene.SPECIAL_MODE_1);
        SceneManager.Instance.LoadLevel("SpecialModeMap");
    }
    #endregion Special League

    #region Battle League
    /// <summary>
    /// Re-entry is blocked while waitForBattleLeagueScene is set. Any earlier DoEnterToBattleLeague
    /// coroutine is stopped by name before a new one is started, so at most one waits to load the
    /// scene.
    /// </summary>
    public void EnterToBattleLeagueScene()
    {
        if (waitForBattleLeagueScene)
            return;

        StopCoroutine("DoEnterToBattleLeague");
        SceneManager.Instance.OpenBaseLoadingPanel();

        waitForBattleLeagueScene = true;

        // Three cases. If a last group reward is pending, the last result is fetched and the flag
        // is cleared later in the chain. With no group data outside the ranking clear time,
        // current info is fetched with retry state reset. Otherwise the flag is cleared at once
        // and the scene loads on the next frame check.
        if ( NeedGroupBattleLeagueLastReward() )
        {
            NetManager.Instance.LastGroupLeagueResultRequest(ResultLastGroupLeagueResultInfo);
        }
        else if (!IsGroupRankingClearTime() && groupBattleTeamInfoList.Count <= 0)
        {
            //  in initial state
            battleFirstEnterTryCount = 0;
            battleFirstEnterWaitTime = 2f;
            battleFirstEnterOffsetTime = 2f;
            NetManager.Instance.CurrentGroupLeagueInfoRequest(ResultCurrentGroupLeagueInfo);
        }
        else
        {
            waitForBattleLeagueScene = false;
        }
        StartCoroutine("DoEnterToBattleLeague");
    }

    /// <summary>
    /// Clears waitForBattleLeagueScene on success and on NO_GROUP (resultValue 1), so
    /// DoEnterToBattleLeague can load the scene. Network failures retry with a growing delay
    /// instead.
    /// </summary>
    public void ResultCurrentGroupLeagueInfo(bool success, int resultValue)
    {
        if (!success)
        {
            //  if no group, getting out of waiting.
            if (resultValue == 1) //NO_GROUP
            {
                success = true;
            }
            else //NETWORK PROBLEM
            {
                // From the fourth attempt on, the main lobby is told of the failure and retrying
                // stops, leaving waitForBattleLeagueScene set. If mainLobby is null, retries go on
                // without this limit.
                if (battleFirstEnterTryCount >= 4 && mainLobby != null)
                {
                    mainLobby.FailEnterToBattleLeague(battleFirstEnterTryCount);
                    return;
                }
                else if (battleFirstEnterTryCount > 0 && battleFirstEnterTryCount < 4 && mainLobby != null)
                {
                    mainLobby.FailEnterToBattleLeague(battleFirstEnterTryCount);
                }
                StartCoroutine("CurrentGroupLeagueInfoRequest");
            }
        }
        if (success)
        {
            // Class missions are updated only when group league results exist. A grade of 10 or
            // more always counts as an increase. Below 10, the grade is compared with
            // myGroupLeagueResultGrade, and an equal grade changes nothing.
            if (myGroupLeagueResultInfoList.Count > 0)
            {
                if (myGroupBattleLeagueGrade >= 10)
                {
                    MissionManager.Instance.BattleGroupLeagueIncreaseClass(myGroupBattleLeagueGrade);
                }
                else
                {
                    if (myGroupBattleLeagueGrade > myGroupLeagueResultGrade)
                    {
                        MissionManager.Instance.BattleGroupLeagueIncreaseClass(myGroupBattleLeagueGrade);
                    }
                    else if (myGroupBattleLeagueGrade < myGroupLeagueResultGrade)
                    {
                        MissionManager.Instance.BattleGroupLeagueDecreaseClass();
                    }
                }
            }
            waitForBattleLeagueScene = false;
        }
    }

    /// <summary>
    /// Backoff trace starting from wait 2 and offset 2: the waits run 2, 4 and 8 seconds, and every
    /// later wait is capped at 10 by Mathf.Min. Each wait is followed by a new request.
    /// </summary>
    private IEnumerator CurrentGroupLeagueInfoRequest()
    {
        yield return new WaitForSeconds(Mathf.Min(battleFirstEnterWaitTime, 10f));
        battleFirstEnterTryCount += 1;
        battleFirstEnterWaitTime += battleFirstEnterOffsetTime;
        battleFirstEnterOffsetTime *= 2f;

        NetManager.Instance.CurrentGroupLeagueInfoRequest(ResultCurrentGroupLeagueInfo);
    }

    /// <summary>
    /// On success this stores the friend league reward date and refreshes friend team power. That
    /// refresh then runs the same group league branch as EnterToBattleLeagueScene.
    /// </summary>
    public void ResultLastFriendLeagueResultInfo(bool success, int resultValue)
    {
        if (success)
        {
            UpdateFriendLeagueLastRewardDate();
            NetManager.Instance.FriendTeamPowerRequest(ResultRefreshFriendTeamPowerForLastRank);
        }
    }

    public void ResultRefreshFriendTeamPowerForLastRank(bool success, int resultValue)
    {
        if (success)
        {
            SortMyFriendListFriendLeagueOrder();
            lastFriendTeamPowerRefreshDate = Instance.GetDateTimeNow();

            // The battle team cache is cleared after friend powers are refreshed, so entries
            // cached from older power values are not reused.
            Instance.battleTeamCacheInfoMap.Clear();

            if (NeedGroupBattleLeagueLastReward())
            {
                NetManager.Instance.LastGroupLeagueResultRequest(ResultLastGroupLeagueResultInfo);
            }
            else if (!IsGroupRankingClearTime() && groupBattleTeamInfoList.Count <= 0)
            {
                //  in initial state
                battleFirstEnterTryCount = 0;
                battleFirstEnterWaitTime = 2f;
                battleFirstEnterOffsetTime = 2f;
                NetManager.Instance.CurrentGroupLeagueInfoRequest(ResultCurrentGroupLeagueInfo);
            }
            else
            {
                waitForBattleLeagueScene = false;
            }
        }
    }

    /// <summary>
    /// After the last group result is stored and the rank is reported to missions, current group
    /// info is fetched. Its callback clears waitForBattleLeagueScene.
    /// </summary>
    public void ResultLastGroupLeagueResultInfo(bool success, int resultValue)
    {
        if (success)
        {
            UpdateGroupLeagueLastRewardDate();
            MissionManager.Instance.BattleGroupLeagueRank(Instance.myGroupLeagueResultMyRank);
            NetManager.Instance.CurrentGroupLeagueInfoRequest(ResultCurrentGroupLeagueInfo);
        }
    }

    /// <summary>
    /// On success this releases the battle league wait flag. On failure the flag stays set.
    /// </summary>
    private void BattleLeagueSeasonRankingResult(bool success, int code, string message)
    {
        if (success)
        {
            waitForBattleLeagueScene = false;
        }
    }

    /// <summary>
    /// Loads the battle league scene only after waitForBattleLeagueScene is cleared, checking once
    /// per frame.
    /// </summary>
    private IEnumerator DoEnterToBattleLeague()
    {
        while (waitForBattleLeagueScene)
        {
            yield return null;
        }

        gameMode = GameMode.NONE;
        SetGameScene(GameScene.BATTLE_LEAGUE);
        SceneManager.Instance.LoadLevel("BattleLeagueMode");
    }
    #endregion //  Battle League

    #region Single League
    /// <summary>
    /// With an empty match schedule, lobby info is requested first. Otherwise single league
    /// missions are created only when the current round is not behind the previous one, and then
    /// the scene is entered after mission creation is awaited.
    /// </summary>
    public void EnterToSingleLeagueScene()
    {
		SceneManager.Instance.OpenBaseLoadingPanel();

        if (Instance.singleLeagueMatchScheduleList.Count == 0)
        {
            NetManager.Instance.SingleLeagueLobbyInfoRequest(ResultSingleLeagueInfo);
        }
        else
        {
            if (mySingleLeagueRound >= myPreviousSingleLeagueRound)
                MissionManager.Instance.CreateSingleLeagueMissions();

            StartCoroutine(EnterSingleLeagueSceneAfterWaitMissionCreate());
        }
    }

    #endregion
}
