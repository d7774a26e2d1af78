/*
 * Holds the lifecycle side of the GameManager singleton: the Instance accessor that finds or
 * creates the one component, Unity callbacks that set up state in Awake and auto-pause play when
 * the app is paused or loses focus, and read-only properties derived from state kept on the class.
 * Card ownership lives in OwnershipCardCodeMap, which is filled from owned cards and server lists
 * through AddOwnershipCardCode and sent to the server in batches. Other members compute badge and
 * reward flags and ranking bounds from lists filled elsewhere. Awake must run
 * InitServerPacketTypeMemberVariable before code reads the containers it creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using NMSGSV;
using ChaGuPacketLib;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Resolves the singleton in two steps: it looks for an existing component in the scene, and
    /// only if none exists does it build a new GameObject carrying one. Awake sets
    /// Resource.useAssetBundle to true, so once Awake has run, the option and table loading below
    /// is skipped. While that flag is false, the loading runs on every access, not just the first.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameManager)) as GameManager;
                
                if (_instance == null)
                {
                    _instance = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
                }

                // The local clock and Unity's real-time counter are captured together, only when
                // the singleton is first resolved, so the two values form a matched pair taken at
                // the same moment.
                _instance.saveServerTime            = System.DateTime.Now;
                _instance.saveClientRealTimeSinceStartUp    = Time.realtimeSinceStartup;
            }

            if (!Resource.useAssetBundle)
            {
                _instance.gameOption.LoadOption();

                _instance.PreLoadTables();
                _instance.LoadTables();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Finds the earliest pending completion time among scouters that are levelling up and scout
    /// cards, stores it in tExclamationmarkTime, and reports whether that time has already passed.
    /// For example, a card completing at 10:00 checked at 10:05 gives true.
    /// </summary>
    public bool CheckExclamationmark_TransferMarket()
    {
        // A time one year ahead acts as the "nothing pending" start value, so with empty lists the
        // result is false.
        tExclamationmarkTime = Instance.GetDateTimeNow() + new TimeSpan(365,0,0,0);
                
        foreach (PktStruct.SCOUTER_INFO cScouter in Instance.m_cScoutInfo_List)
        {
            if(cScouter.IsInLevelUpProcees())
            {
                if(tExclamationmarkTime > cScouter.m_tLevelUpCompleteDate)
                {
                    tExclamationmarkTime = cScouter.m_tLevelUpCompleteDate;
                }        
            }
        }
        
        foreach( PktStruct.SCOUT_CARD cData in Instance.m_cScout_List)
        {
            if(tExclamationmarkTime > cData.m_tCompleteDate)
            {
                tExclamationmarkTime = cData.m_tCompleteDate;
            }       
        }
        
        if(Instance.GetDateTimeNow() > tExclamationmarkTime)
        {
            return true;
        }

        return false;
    }

    public GameScene prevScene { get; private set; }

    /// <summary>
    /// Adds up the extra games each other team has played, counting only games beyond the first and
    /// skipping the local player's own entry. Other teams with gameCount 3, 1 and 2 give 2 + 0 + 1
    /// = 3.
    /// </summary>
    public int currentGroupBattleRematchCount
    {
        get
        {
            int ret = 0;
            string playerId = KakaoManager.Instance.myUserId;
            groupBattleTeamInfoList.ForEach(delegate (GroupBattleTeamInfo info)
            {
                if (info.kakaoId != playerId && info.gameCount > 1)
                {
                    ret += (info.gameCount - 1);
                }
            });

            return ret;
        }
    }

    private void Awake()
    {
        // Make the game managing script persistent between scene changes.
        DontDestroyOnLoad(gameObject);
        // prevScene starts equal to the current scene, so it holds a defined value before any
        // scene change.
        prevScene = gameScene;
        
        // Setting this flag before anything else reads Instance stops the Instance getter from
        // reloading options and tables.
        Resource.useAssetBundle = true; // 주의 : 에셋번들을 Build 할때는 true 로, 에디터에서 실행할 때는 false 로 바꿔줄 것!!
        // Limit Frame
        Application.targetFrameRate = MAX_INGAME_FRIEND_REQUESTS;

        Application.runInBackground = false;
            
        boostManager            = gameObject.AddComponent<BoostManager>();
        gameReplayManager       = new GameReplayManager();

        MultiGameManager mgmInstance = MultiGameManager.Instance;

        // Creates or empties the single-league, special-mode and cup-mode containers before Start
        // or any packet handler can read them.
        InitServerPacketTypeMemberVariable();
        InitSingleLeagueBoostItem();   //<<< 부스팅 아이템

        //local push reset
        CancelRegisteredLocalPush();
    }

    private void Start()
    {
        ResetGameMode();
    }

    private void OnDestroy()
    {
        destroyThis = true;
        CSecureVar.rlsvarall();
    }

    private void OnApplicationQuit()
    {
        Debug.Log("GameManager::OnApplicationQuit() called.");
    }

    /// <summary>
    /// Pausing the app presses the pause button only if play was not already paused, and records
    /// that in isAutoPaused. On resume the button is pressed again only when this code caused the
    /// pause and play is still paused, so a pause the user chose is left in place. The flag is
    /// cleared on every resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // Local push handling runs on both pause and resume, before the pause state is changed.
        CheckLocalPush(pauseStatus);

        if(pauseStatus)
        {
            if(!Instance.pauseGamePlay)
            {
                if (Instance.uiManagerComp != null)
                {
                    Instance.uiManagerComp.ClickPauseBtn(false);
                }

                isAutoPaused = true;
            }
        }
        else
        {
            if(isAutoPaused && Instance.pauseGamePlay)
            {
                if (Instance.uiManagerComp != null)
                {
                    Instance.uiManagerComp.ClickPauseBtn(false);
                }
            }

            isAutoPaused = false;
        }
    }

    /// <summary>
    /// Uses the same auto-pause rule as OnApplicationPause, driven by focus loss and regain. The
    /// two handlers share isAutoPaused.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        if(!focusStatus)
        {
            if(!Instance.pauseGamePlay)
            {
                if (Instance.uiManagerComp != null)
                {
                    Instance.uiManagerComp.ClickPauseBtn(false);
                }

                isAutoPaused = true;
            }
        }
        else
        {
            if(isAutoPaused && Instance.pauseGamePlay)
            {
                if (Instance.uiManagerComp != null)
                {                
                    Instance.uiManagerComp.ClickPauseBtn(false);
                }
            }

            isAutoPaused = false;
         }
    }

    /// <summary>
    /// Sends the server only the owned codes it lacks: each key of OwnershipCardCodeMap missing
    /// from serverList is gathered, and a request is made only if at least one was found.
    /// serverList is read but not changed.
    /// </summary>
    public void SyncOwnershipCardCodeListCtoS(ref List<System.Int32> serverList)
    {
        List<System.Int32> clientList = new List<int>();

        foreach (var item in OwnershipCardCodeMap)
        {
            if(!serverList.Contains(item.Key))
            {
                clientList.Add(item.Key);
            }
        }

        //<<< 클라 --> 서버 : serverList에 없는 항목들만 추가한다.
        if(clientList.Count > 0)
        {
            NetManager.Instance.CardBookOwnershipListAddRequest(null, clientList);
        }

        Debug.Log("클라에서 서버로 동기화 시킬 카드 갯수 : " + clientList.Count);
    }

    /// <summary>
    /// Merges server-owned codes into the local map. The presence check in AddOwnershipCardCode
    /// skips codes the client already has, so the count logged after the loop grows only by codes
    /// that were new.
    /// </summary>
    public void SyncOwnershipCardCodeListStoC(ref List<System.Int32> serverList)
    {
        Debug.Log("서버로부터 동기화 '전' 클라 소유카드 카운트 : " + OwnershipCardCodeMap.Count);

        foreach (var item in serverList)
        {
            AddOwnershipCardCode(item, true);
        }

        Debug.Log("서버로부터 동기화 '후' 클라 소유카드 카운트 : " + OwnershipCardCodeMap.Count);
    }

    //첫 접속 시 호출됨
    public void SyncOwnershipCardCodeListOnlyOnceCtoS(NetManager.CallBackFunc callBack)
    {
        // Nothing is sent when the map is null or empty, and then the callback is never invoked.
        if(OwnershipCardCodeMap != null && OwnershipCardCodeMap.Count > 0)
        {
            Debug.Log("첫 접속 서버로 현재 목록 전송시작");
            //<<< 클라 --> 서버 : 현재 보유 목록 전체를 보낸다.
            Debug.Log("선수도감 목록 클라에서 서버로 업데이트 시작!");

            List<System.Int32> clientList = new List<int>();

            foreach (var item in OwnershipCardCodeMap)
            {
                clientList.Add(item.Key);
            }

            Debug.Log("클라에서 서버로 보낼 소유카드 갯수 : " + clientList.Count);

            // At 200 or more codes, the first 200 go in one request and all remaining codes in a
            // second, both with the same callback. For example, 350 codes are sent as 200 and 150.
            if(clientList.Count >= 200)
            {
                List<int> first = new List<int>();
                List<int> second = new List<int>();
                first.AddRange(clientList.GetRange(0,200));
                second.AddRange(clientList.GetRange(200,clientList.Count - 200));

                Debug.Log("서버에 보낼 총 갯수 : " + clientList.Count);
                Debug.Log("첫번째 리스트 갯수 : " + first.Count);
                Debug.Log("두번째 리스트 갯수 : " + second.Count);

                NetManager.Instance.CardBookOwnershipListAddRequest(callBack, first);
                NetManager.Instance.CardBookOwnershipListAddRequest(callBack, second);
            }     
            else
            {
                NetManager.Instance.CardBookOwnershipListAddRequest(callBack, clientList);
            }
        }
    }

    //메모리 상에서만 동기화
    public void CardBookClientDeduplication()
    {
        //중복되는 선수 카드 인덱스 제거
        if(Instance.myAllPlayerCardMap.Count > 0)
        {
            // Each owned card adds its table origin index with the presence check on. The map ends
            // with one entry per distinct index, even when the same card is owned many times.
            // Nothing is sent to the server here.
            foreach (var item in Instance.myAllPlayerCardMap)
            {
                PlayerInfo playerInfoData = item.Value as PlayerInfo;
                AddOwnershipCardCode(playerInfoData.tableOriginCardInfo.index, true);
            }
        }

        //중복되는 감독 카드 인덱스 제거
        if(Instance.myAllManagerCardMap.Count > 0)
        {
            foreach (var item in Instance.myAllManagerCardMap)
            {
                ManagerInfo managerInfoData = item.Value as ManagerInfo;
                AddOwnershipCardCode(managerInfoData.tableOriginCardInfo.index, true);
            }
        }     

        Debug.Log("중복 값을 제거한 클라 보유선수 카운트 : " + OwnershipCardCodeMap.Count);
    }

    /// <summary>
    /// With checkExit false the code is added without a presence check, so the caller must know it
    /// is not already present. Either way, the nation club and mission side effects run only when a
    /// code is actually added.
    /// </summary>
    public void AddOwnershipCardCode(int playerIndex, bool checkExit = false)
    {
        if( (false == checkExit) || (false == OwnershipCardCodeMap.ContainsKey(playerIndex)) )
        {
            OwnershipCardCodeMap.Add(playerIndex, playerIndex);

            //네이션 클럽 미션 갱신
            if (myNationClubInfoStart)
            {
                // Marks the nation club missions for rechecking and records the new player. This
                // happens only once myNationClubInfoStart is set.
                checkMyNationClubMission = true;
                AddNationClubPlayerInfo(playerIndex);
            }

#region 유효기간 Det 클리어 (355번) / 동일 번호Det은 최초 2회만 카운트

			// Collection for mission 355 is counted only while firstCheckFor355 is set.
			if (MissionManager.Instance.firstCheckFor355 == true)
				MissionManager.Instance.CollectPlayer(playerIndex);

#endregion
        }
    }

    #region WorldCup
    void InitWorldcupInfoMap()
    {
        worldcupWorldInfoMap.Clear();

        // Builds 32 entries keyed 101 through 132, each starting with its clear flags at their
        // defaults.
        for (int i=101; i<=132; i++)
        {
            WorldcupTeamInfo tempInfo = new WorldcupTeamInfo();
            tempInfo.index = i;
            worldcupWorldInfoMap.Add(i, tempInfo);
        }
    }

    /// <summary>
    /// Returns true only when every world cup entry has its easy clear set. An empty map also
    /// yields true. The normal, hard and all-clear properties below follow the same pattern.
    /// </summary>
    public bool worldcupModeEasyAllClear
    {
        get
        {
            bool ret = true;
            foreach (KeyValuePair<int, WorldcupTeamInfo> pair in worldcupWorldInfoMap)
            {
                if (!pair.Value.easyClear)
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }
    }

    public bool worldcupModeNormalAllClear
    {
        get
        {
            bool ret = true;
            foreach (KeyValuePair<int, WorldcupTeamInfo> pair in worldcupWorldInfoMap)
            {
                if (!pair.Value.normalClear)
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }
    }

    public bool worldcupModeHardAllClear
    {
        get
        {
            bool ret = true;
            foreach (KeyValuePair<int, WorldcupTeamInfo> pair in worldcupWorldInfoMap)
            {
                if (!pair.Value.hardClear)
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }
    }

    public bool worldcupModeAllClear
    {
        get
        {
            bool ret = true;
            foreach (KeyValuePair<int, WorldcupTeamInfo> pair in worldcupWorldInfoMap)
            {
                if (!pair.Value.allClear)
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }
    }
    #endregion

    #region Collabo
    /// <summary>
    /// Counts collabo entries whose window contains today's date. Comparing now.Date makes both
    /// ends inclusive, so an entry ending at midnight of a day still counts for that whole day.
    /// </summary>
    public int collaboEventCount
    {
        get
        {
            int cnt = 0;
            DateTime now = GetDateTimeNow();
            foreach (var item in collaboList)
            {
                if (item.startTime <= now.Date && now.Date <= item.endTime)
                {
                    ++cnt;
                }
            }

            return cnt;
        }
    }

    public bool hasAnyCollaboEvent
    {
        get { return collaboEventCount > 0; }
    }

    /// <summary>
    /// Checks only active entries whose index is 1; collaboAnimationEvent below does the same for
    /// index 2.
    /// </summary>
    public bool collaboMonsterEvent
    {
        get
        {
            bool ret = false;
            DateTime now = GetDateTimeNow();
            foreach (var item in collaboList)
            {
                if (item.startTime <= now.Date && now.Date <= item.endTime &&
                    item.index == 1)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }
    }

    public bool collaboAnimationEvent
    {
        get
        {
            bool ret = false;
            DateTime now = GetDateTimeNow();
            foreach (var item in collaboList)
            {
                if (item.startTime <= now.Date && now.Date <= item.endTime &&
                    item.index == 2)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }
    }
    #endregion

    #region Collabo Recommend
    /// <summary>
    /// Scores a preset collabo team as the sum of per-player values plus a manager bonus. Each
    /// player's seven abilities are scaled by teamBalance / 100 and divided by 6. With every
    /// ability at 60 and teamBalance 100, each player adds 420 / 6 = 70.
    /// </summary>
    public float GetCollaboTeamPower(CollaboTeamTable teamInfo)
    {
        float ret = 0f;
        float balance = 0.01f * teamInfo.teamBalance;
        string[] formation = new string[11];

        // player
        for (int i = 0; i < 11; ++i)
        {
            var cardTable = GetPlayerCardTable(teamInfo.playerCode[i]);
            // The positions collected here feed GetCardAbilities below, so this loop must run
            // before the manager step.
            formation[i] = cardTable.position;

            float tempPower = 0;
            tempPower += (float)cardTable.shoot_ability * balance;
            tempPower += (float)cardTable.dribble_ability * balance;
            tempPower += (float)cardTable.defensive_ability * balance;
            tempPower += (float)cardTable.passing_ability * balance;
            tempPower += (float)cardTable.speed_ability * balance;
            tempPower += (float)cardTable.catch_ability * balance;
            tempPower += (float)cardTable.stamina_ability * balance;

            ret += tempPower / 6f;
        }

        // manager
        var playerArray = new PlayerInfo[11];
        // All 11 array slots point at one PlayerInfo, so whatever GetCardAbilities writes for any
        // slot lands on pi. pi is reset first so that only this call's values are summed.
        var pi = new PlayerInfo();
        for (int i = 0; i < 11; ++i)
        {
            playerArray[i] = pi;
        }
        pi.ClearCardsAbility();
        GetCardAbilities(playerArray, teamInfo.managerCode, 1, teamInfo.uniformCode, 0, 0, 0, 0, formation);
        ret += (pi.cards_shoot_ability + pi.cards_dribble_ability + pi.cards_defensive_ability +
                pi.cards_passing_ability + pi.cards_speed_ability + pi.cards_catch_ability + pi.cards_stamina_ability) / 6f;

        return ret;
    }
    #endregion

    #region goldenGoal
    /// <summary>
    /// Gives the first ranker's ranking minus one, or 0 when the list is empty. A top ranking of 1
    /// gives 0. The bottom property does the same with the last entry.
    /// </summary>
    public int goldenGoalTotalRankerTop
    {
        get
        {
            return (goldenGoalTotalRankerList.Count == 0) ? 0 : (goldenGoalTotalRankerList[0].ranking - 1);
        }
    }
    public int goldenGoalTotalRankerBottom
    {
        get
        {
            return (goldenGoalTotalRankerList.Count == 0) ? 0 : (goldenGoalTotalRankerList[goldenGoalTotalRankerList.Count - 1].ranking - 1);
        }
    }

    /// <summary>
    /// Stored per team name in PlayerPrefs, so each team keeps its own count. GetInt returns 0 when
    /// the key does not exist yet.
    /// </summary>
    public int myTotalGoldengoalGameCount
    {
        get
        {
            return PlayerPrefs.GetInt(string.Format("#{0}?goldengoalGameCount", myTeamName));
        }
        set
        {
            PlayerPrefs.SetInt(string.Format("#{0}?goldengoalGameCount", myTeamName), value);
        }
    }

    #endregion

    #region Bingo
    /// <summary>
    /// Returns true when any bingo reward can be claimed: a finished mission whose reward is
    /// unclaimed, an unclaimed completed line, or the full-board reward once all nine cells are
    /// done.
    /// </summary>
    public bool hasAnyReceivableBingoReward
    {
        get
        {
            // make an array for showing 9 bingo board
            int[,] check = new int[3, 3];
            foreach (var mission in MissionManager.Instance.bingoMissionList)
            {
                int tmpIndex;
                // Slot numbers 1 to 9 map row by row onto the 3x3 grid: slot 5 gives index 4,
                // which is row 1, column 1. Missions with no slot leave their cell at 0.
                if (bingoSlotMap.TryGetValue(mission.missionIndex, out tmpIndex))
                {
                    if (mission.missionState == 1 && !mission.bRewardState)
                    {
                        return true;   // once receivable, must return true
                    }

                    tmpIndex -= 1;
                    check[tmpIndex / 3, tmpIndex % 3] = mission.missionState;
                }
            }

            // do check each vertical, horizontal, diagonal
            bool[] line = new bool[8];
            for (int i = 0; i < line.Length; ++i)
            {
                line[i] = true;
            }

            // Each line starts true and turns false as soon as any of its three cells is not in
            // state 1.
            for (int i = 0; i < 3; ++i)
            {
                // vertical lines
                if (check[i, 2] != 1)   { line[0] = false;  }
                if (check[i, 1] != 1)   { line[1] = false;  }
                if (check[i, 0] != 1)   { line[2] = false;  }

                // 오른쪽 대각선 ↘
                if (check[i, i] != 1)
                {
                    line[3] = false;
                }

                // 수평 horizontal lines 
                if (check[0, i] != 1)   { line[4] = false;  }
                if (check[1, i] != 1)   { line[5] = false;  }
                if (check[2, i] != 1)   { line[6] = false;  }

                // 대각선 ↙
                if (check[i, 2 - i] != 1)
                {
                    line[7] = false;
                }
            }

            // delete rewarded lines
            for (int i = 0; i < line.Length; ++i)
            {
                if (bingoReceivedLine[i])
                {
                    line[i] = false;
                }
            }

            // Check Claimable Lines
            foreach (bool l in line)
            {
                if (l) { return true; }
            }

            // colum체크
            for (int i = 0; i < 3; i++)
            {
                // row 체크
                for (int r = 0; r < 3; r++)
                {
                    if (check[i, r] != 1)
                    {
                        return false;
                    }
                }
            }

            // 컴플릿 보상 아직 안 받았으면 있음
            return !bingoReceivedCompleted;
        }
    }
    #endregion

    #region SuperCup
    /// <summary>
    /// Unlike the golden goal properties, these return the stored ranking as is, with 0 when the
    /// list is empty.
    /// </summary>
    public int supercupCurrentRankerTop
    {
        get
        {
            return (supercupRankerList.Count == 0) ? 0 : supercupRankerList[0].ranking;
        }
    }

    public int supercupCurrentRankerBottom
    {
        get
        {
            return (supercupRankerList.Count == 0) ? 0 : supercupRankerList[supercupRankerList.Count - 1].ranking;
        }
    }

    /// <summary>
    /// Returns the ranker whose userId matches, or null when no entry matches.
    /// </summary>
    public RankingManager.SupercupRanker FindSuperCupRanker(string userId)
    {
        RankingManager.SupercupRanker tempRanker = null;

        int index = supercupRankerList.FindIndex(delegate (RankingManager.SupercupRanker ranker)
        {
            return ranker.userId == userId;
        });

        if (index != -1)
        {
            tempRanker = supercupRankerList[index];
        }

        return tempRanker;
    }

    public int myTotalSupercupGameCount
    {
        get
        {
            return PlayerPrefs.GetInt(string.Format("#{0}?supercupGameCount", myTeamName));
        }
        set
        {
            PlayerPrefs.SetInt(string.Format("#{0}?supercupGameCount", myTeamName), value);
        }
    }
    #endregion

    #region Ad Button
    /// <summary>
    /// Removing an entry during foreach would break the enumeration, so after each removal the
    /// method returns and starts a fresh scan through recursion. It ends on the first full pass
    /// that removes nothing, and only that final call logs the "after" count.
    /// </summary>
    public void CheckAdData()
    {
        Debug.Log("CheckAdData 전 : " + adPanelButtonTable.Count);

        foreach (AdPanelButtonData data in adPanelButtonTable)
        {
            if (data.adType == AdPanelButtonData.TYPE.FACEBOOK_LOGIN)
            {
                if (KakaoManager.Instance.IsConnectedToFacebook)
                {
                    adPanelButtonTable.Remove(data);
                    CheckAdData();
                    return;
                }
            }
            else if (data.adType == AdPanelButtonData.TYPE.SOUND_DOWNLOAD)
            {
                if (Instance.gameOption.downloadAnnounceSnd)
                {
                    adPanelButtonTable.Remove(data);
                    CheckAdData();
                    return;
                }
            }
        }
        Debug.Log("CheckAdData 후 : " + adPanelButtonTable.Count);
    }
    #endregion

    void InitServerPacketTypeMemberVariable()
    {
        // Existing best-record lists are kept and emptied, and missing ones are created, so other
        // holders of these lists keep a valid reference.
        if (singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Assist == null)                { singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Assist = new List<PktStruct.PLAYER_POINT_RECORD>(); }
        if (singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Defense == null)               { singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Defense = new List<PktStruct.PLAYER_POINT_RECORD>(); }
        if (singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Goal == null)                  { singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Goal = new List<PktStruct.PLAYER_POINT_RECORD>(); }
        if (singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Saving == null)                { singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Saving = new List<PktStruct.PLAYER_POINT_RECORD>(); }

        singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Assist.Clear();
        singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Defense.Clear();
        singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Goal.Clear();
        singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Saving.Clear();
        
        singleLeagueMatchScheduleList = new List<PktStruct.SINGLE_MATCH_INFO>();
        singleLeagueTeamRankingList = new List<PktStruct.SINGLE_TEAM_RECORD>();
        singleLeaguePlayerRecordList = new List<PktStruct.PLAYER_RECORD>();

        singleLeagueMatchScheduleList.Clear();
        singleLeagueTeamRankingList.Clear();
        singleLeaguePlayerRecordList.Clear();
          
        // The result object is replaced with a new one, then any list members it lacks are created
        // and all are emptied, so readers never meet a null list.
        singleLeagueGameResultInfo = new WebResEndSinglePlay();
        if (singleLeagueGameResultInfo.m_cListPlayResult == null)                               { singleLeagueGameResultInfo.m_cListPlayResult = new List<PktStruct.SINGLE_MATCH_INFO>(); }
        if (singleLeagueGameResultInfo.m_cPlayerRecord_Assist == null)                          { singleLeagueGameResultInfo.m_cPlayerRecord_Assist = new List<PktStruct.PLAYER_POINT_RECORD>(); }
        if (singleLeagueGameResultInfo.m_cPlayerRecord_Defense == null)                         { singleLeagueGameResultInfo.m_cPlayerRecord_Defense = new List<PktStruct.PLAYER_POINT_RECORD>(); }
        if (singleLeagueGameResultInfo.m_cPlayerRecord_Goal == null)                            { singleLeagueGameResultInfo.m_cPlayerRecord_Goal = new List<PktStruct.PLAYER_POINT_RECORD>(); }
        if (singleLeagueGameResultInfo.m_cPlayerRecord_Saving == null)                          { singleLeagueGameResultInfo.m_cPlayerRecord_Saving = new List<PktStruct.PLAYER_POINT_RECORD>(); }

        singleLeagueGameResultInfo.m_cListPlayResult.Clear();
        singleLeagueGameResultInfo.m_cPlayerRecord_Assist.Clear();
        singleLeagueGameResultInfo.m_cPlayerRecord_Defense.Clear();
        singleLeagueGameResultInfo.m_cPlayerRecord_Goal.Clear();
        singleLeagueGameResultInfo.m_cPlayerRecord_Saving.Clear();

        // Resets the league-end reward markers so no reward is shown until the server reports one.
        leagueEnd_Reward.m_nCheckReward = 0;
        nIsSingleLeagueEndReward = 0;
                              
        //<-- 특별 모드 관련 변수 시작
        bSpecialModeInfoReceived = false;

        m_cMaskMaterialList = new List<PktStruct.ITEM_CARD>();
        m_cMaskList = new List<PktStruct.MASK_ITEM>();

        m_cBuffStageInfo = new List<int>();
        m_specialStageClearInfoMap = new Dictionary<int, PktStruct.StageClearInfo>();
        m_specialStageObstacleClearInfoMap = new Dictionary<int, PktStruct.StageClearInfo>();
        m_specialStageOpenedInfoMap = new Dictionary<int, PktStruct.StageClearInfo>(); // 오픈된 스테이지의 정보(Gameservice.OpenedStageInfoMap을 대체함)

        //<-- 컵모드 관련
        m_nLeagueInfoList = new List<PktStruct.CUPMODE_LEAGUE_INFO>();                 //<<< 컵모드 리그진행 정보
        m_cEasyModeClearInfoList = new List<PktStruct.CUPMODE_CLEAR_INFO>();          //<<< 컵모드 "이지" 클리어 정보
        m_cNormalModeClearInfoList = new List<PktStruct.CUPMODE_CLEAR_INFO>();        //<<< 컵모드 "노멀" 클리어 정보
        m_cHardModeClearInfoList = new List<PktStruct.CUPMODE_CLEAR_INFO>();          //<<< 컵모드 "하드" 클리어 정보

        m_nRewardList1 = new List<int>();
        m_nRewardList2 = new List<int>();
    }

    public void InitSingleLeagueBoostItem() {
        
    }
}
