/*
 * Drives the single-league lobby screen: it fills the ranking, schedule and team-record panels
 * from league state held on GameManager, checks and launches a match through NetManager, and
 * queues popups one at a time, such as rank changes, mission rewards, tutorials and the grade
 * intros. ShowPopups is the hub: the checks run in a fixed order, and the first one that reports a
 * popup stops the chain. The closing handlers of several popups call ShowPopups again, so the next
 * pending popup appears. The intro-4 sequence copies grade and year snapshots into fields and
 * arranges four shield slots. It then chains iTween and coroutine callbacks, invoked by method
 * name, until the panel closes itself. Boost-item selection keeps running gold and cash deltas
 * that the top bar shows before a game starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;
using UnityEngine;

public class SingleLeagueScene : MonoBehaviour
{
    /// <summary>
    /// The int grade kept on GameManager is compared against these members cast to int, so the
    /// order 0 to 4 must stay aligned with the shieldAtlasName, shieldName and gradeText arrays,
    /// which are indexed by the same grade value.
    /// </summary>
    private enum LeagueGrade
    {
        GRADE_ROOKIE,
        GRADE_AMATEUR,
        GRADE_PRO,
        GRADE_ALLSTAR,
        GRADE_SUPERSTAR
    }
    /// <summary>
    /// Number of years in each grade. SetYearCheckBox uses them as the count of year check boxes,
    /// and resetTeamHistoryGridPos adds them for grades already passed. yearMaxSuperStar also sets
    /// the ten-frame run animation length and is the divisor that splits the year into digits in
    /// SetShieldYear.
    /// </summary>
    public const int yearMaxRookie = 1;
    public const int yearMaxAmateur = 3;
    public const int yearMaxPro = 4;
    public const int yearMaxAllStar = 5;
    public const int yearMaxSuperStar = 10;

    /// <summary>
    /// Selects which of the ranking or schedule views DisableAllSubPanels restores; TAB_MAX only
    /// marks the count.
    /// </summary>
    private enum Main_Tab
    {
        RANKING,
        GAME_SCHEDULE,
        TAB_MAX,
    }
    private enum TeamRecord_Tab
    {
        TEAM_HISTORY,
        PLAYER_RECORD,
        LEAGUE_BEST,
        TAB_MAX,
    }

    /// <summary>
    /// Starts on the schedule tab, so the first DisableAllSubPanels call in Start builds the
    /// schedule view.
    /// </summary>
    private Main_Tab eMainSelectedTab = Main_Tab.GAME_SCHEDULE;
    private TeamRecord_Tab eTeamRecordTab = TeamRecord_Tab.PLAYER_RECORD;

    public Transform SingleLeageRoot;

    /// <summary>
    /// Toggled by SetWaiting around network requests for the game start and the best-player data.
    /// </summary>
    public GameObject waitingPanel;

    // Main Back
    public GameObject rankingPanel;
    public GameObject schedulePanel;

    public GameObject teamInfoPanel;
    public GameObject teamRecordPanel;
    public GameObject teamRecord_LeagueBestPanel;
    public GameObject teamRecord_PlayerRecordPanel;
    public GameObject teamRecord_TeamHistoryPanel;
    public GameObject leagueFirstTime;
    public GameObject buyingRandBoostItemPanel = null;

    public GameObject leagueIntro1Panel;
    public GameObject leagueIntro2Panel;
    public GameObject leagueIntro3Panel;
    public GameObject leagueIntroRewardPanel;
    public GameObject addMyItemPanel;

    public UISprite leagueInfoBG;

// League Intro4
    public GameObject leagueIntro4Panel;
    public GameObject ProgressBar_Obj;
    public UISprite spr_ProgressBarRightSide;

    public GameObject[] intro4_subPanel;
    public GameObject resetPopup2Panel;

    public UILabel resetCost;
// Grade Variable
    int curGrade;
    int preGrade;
    int curYear;
    int preYear;

    /// <summary>
    /// Set when Start_Intro opens the first intro; Reward_Intro treats it as a reason to show the
    /// reward panel and clears it afterwards.
    /// </summary>
    bool firstIntro = false;

    /// <summary>
    /// Year check boxes of the current grade. SetYearCheckBox picks them, and
    /// SetYearCurrentCheckBox reads them when the progress bar finishes, so they are only valid
    /// after SetYearCheckBox has run.
    /// </summary>
    GameObject[] CurrnetGradeObject;

// Panel_Next_Shield
    private string[] shieldAtlasName = {"Intro01_Mark_rookie_125Scale", "Intro01_Mark_amateur_125Scale", "Intro01_Mark_pro_125Scale", "Intro01_Mark_allstar_125Scale", "Intro01_Mark_superstar_125Scale"};
    /// <summary>
    /// Works with the shieldAtlasName array above, both indexed by grade 0 to 4: Get_ShieldAtlas
    /// loads the atlas prefab named there, and this array gives the sprite name inside that atlas.
    /// </summary>
    private string[] shieldName = {"Intro01_Mark01_rookie", "Intro01_Mark02_amateur", "Intro01_Mark03_pro", "Intro01_Mark04_allstar", "Intro01_Mark05_superstar"};
    /// <summary>
    /// Four shield sprites, one per intro4_subPanel slot, which Set_GradeShield fills for the
    /// grades around curGrade.
    /// </summary>
    public UISprite[] SpriteShield;

// Panel_Next_Character, ProgressBar
    public string[] RunAnimStr;
    /// <summary>
    /// Ones-digit and tens-digit sprites of the year shown on the shield; SetShieldYear sets and
    /// reveals them.
    /// </summary>
    public UISprite yearValue1_spr;
    public UISprite yearValue2_spr;
    public GameObject Panel_Next_YearLevelTextObject;

    /// <summary>
    /// One group per grade, indexed 0 to 4, and SetYearCheckBox keeps only the current grade's
    /// group active. Each of the five arrays below holds the year check boxes of one grade and must
    /// have at least as many entries as that grade's year maximum.
    /// </summary>
    public GameObject[] YearValueObject;
    public GameObject[] RookieYearObject;
    public GameObject[] AmateurYearObject;
    public GameObject[] ProYearObject;
    public GameObject[] AllStarObject;
    public GameObject[] SuperStarObject;

    public GameObject RunCharacter;
    public GameObject LeagueRestartObj;
    public UILabel LeagueRestartLabel;

// Effect
    public GameObject effect_ShieldObj;
    /// <summary>
    /// Start_Intro4 replaces this with the Animator on intro4_subPanel[2]. Its controller is
    /// cleared while the shields are arranged and is set back to effect_ShieldCtrl only when
    /// ShowLeagueUpEffect plays.
    /// </summary>
    public Animator effect_shiledAimator;
    public RuntimeAnimatorController effect_ShieldCtrl;
    public GameObject effect_YearUpObj;

    public GameObject rewardPopup;

    public UISprite spr_LeagueIntro3_gradeText1;
    public UISprite spr_LeagueIntro3_gradeText1_1;
    public UISprite spr_LeagueIntro3_gradeText1_2;
    public UISprite spr_LeagueIntro3_gradeText2;
    public UISprite spr_LeagueIntro3_gradeText2_1;
    public UISprite spr_LeagueIntro3_gradeShield;
    public UILabel label_LeagueIntro3_totalRound;

    public RankingInGrid rankingGrid;
    public ScheduleInGrid scheduleGrid;
    public SingleLeagueHistoryInGrid historyGrid;
    private const float scheduleGirdCellSizeH = 126.0f;

    /// <summary>
    /// Grid position captured in Start before any offset is applied. resetTeamHistoryGridPos always
    /// works from this base, so repeated calls do not add up.
    /// </summary>
    private Vector3 historyGridOriPos;

    public GameObject BoostItemBaseObject;

    /// <summary>
    /// RandBoostItem holds the two random boost slots; UpdateRandBoostItem creates them from
    /// BoostItemBaseObject on first need and reuses them afterwards.
    /// </summary>
    public GameObject[] BoostItem = new GameObject[4];
    public GameObject[] RandBoostItem = new GameObject[2];

    public GameObject objGroup_LeagueBest;
    public GameObject objNoLeagueBest;
    public GameObject objGroup_PlayerRecord;

    public GameObject objRankingTopField;

    public UISprite tab_Ranking_Background;
    public UISprite tab_GameSchedule_Background;
    public UISprite tab_TeamHistory_Background;
    public UISprite tab_PlayerRecord_Background;
    public UISprite tab_LeagueBest_Background;

    public SelectionPlayer obj_SingleLeagueSelectionPlayer;
    public RepresentPlayerObject obj_SingleLeagueRepresentPlayer;

    public GameObject boostItemExplainPanel;

    public UILabel label_GameSchedule;
    public UILabel label_SelectedItemExplanation;
    public UILabel label_PlayerTeamName;
    public UILabel label_PlayerTeamPower;
    public UILabel label_PlayerTeamRank;
    public UILabel label_PlayerTeamRecord_Win;
    public UILabel label_PlayerTeamRecord_Draw;
    public UILabel label_PlayerTeamRecord_Lose;
    public UILabel label_LeagueYear;
    public UILabel label_LeagueTitle;
    public UISprite Sprite_Class;
    public UISprite Sprite_Class_Effect;
    public UISprite spr_myTeamEmblem;
    public UISprite spr_PlayerTeamPower;
    public UILabel label_vsRank;
    public UILabel label_vsRecord;
    public UILabel label_vsScore;
    public UILabel label_vsTeamName;
    public UISprite spr_vsTeamEmlem;

    public UIButton gameStartButton;

    /// <summary>
    /// These popups are built from prefabs under this object's parent on first use and kept for
    /// later calls.
    /// </summary>
    public GameObject costLimitPopup = null;
    public GameObject goldDeficitPopup = null;
    public GameObject cashDeficitPopup = null;
    public GameObject socialCountDeficitPopup = null;

    /// <summary>
    /// Roulette effects placed over the two random item slots, created once by
    /// ShowBuyingRandomBoostItemPopup and handed to the purchase popup.
    /// </summary>
    private GameObject randomItemEffect1;
    private GameObject randomItemEffect2;
    public UITexture texture_KaTalk;
    public NormalPopup normalPopup;

    private Vector3 randomItemMovePriceBasePos = Vector3.zero;

    public ClubOwnerMissionPanel clubOwnerMissionPanel;
    public RivalMissionPanel rivalMissionPanel;
    public SeasonMissionPanel seasonMissionPanel;
    public BasicMissionPopup basicMissionPopup;
    public ChangeRankListPanel changeRankListPanel;
    public UseItemNoticePopup useItemNoticePopup;
    public ChargeCashPopup chargeCashPopup;
    public ChargeGoldPopup chargeGoldPopup;
    public BoostItemExplainPopup boostItemExplainPopup;
    /// <summary>
    /// Pending spend for selected boost items, kept as a negative amount. Selecting an item
    /// subtracts its price and deselecting adds it back, and the top bar shows these deltas next to
    /// the current gold and cash.
    /// </summary>
    private long addGoldValue = 0;
    private int addCashValue = 0;

    public GameObject specialLeagueOpenPanel;

    /// <summary>
    /// Anchors whose local y positions bound the usable height that Start gives to the ranking clip
    /// and the info background.
    /// </summary>
    public Transform tfTopLeftDummy;
    public Transform tfBottomRightDummy;

    /// <summary>
    /// Both popups are instantiated from prefabs on first use and then reused.
    /// </summary>
    private MissionRewardPopup basicMissionRewardPopup;
    private NormalPopup speedUpItemPopup;

    private readonly string[] gradeText =
    {
        "Intro01_String_Rookie", "Intro01_String_amateur", "Intro01_String_pro",
        "Intro01_String_Allstar", "Intro01_String_superstar"
    };

    private Tutorial.Category reservedTutorial;

    void Awake()
    {
    }

    void Start()
    {
        // Stretches the ranking panel's clip height to the UIRoot height minus the bottom anchor's
        // y plus the top anchor's y. For example, manualHeight 640, a bottom y of 100 and a top y
        // of -60 give 640 - 100 - 60 = 480.
        UIPanel myPanel = rankingPanel.GetComponent<UIPanel>();
        UIRoot root = FindObjectOfType(typeof(UIRoot)) as UIRoot;
        Vector4 temp = myPanel.clipRange;
        if (null != root)
        {
            temp.w = root.manualHeight - tfBottomRightDummy.localPosition.y + tfTopLeftDummy.localPosition.y;
            myPanel.clipRange = temp;
        }

        // The background's y scale follows the same height rule, with its own y position added and
        // a fixed 26 units on top.
        leagueInfoBG.transform.localScale = new Vector3(leagueInfoBG.transform.localScale.x,
            (root.manualHeight + leagueInfoBG.transform.localPosition.y) - tfBottomRightDummy.localPosition.y + 26.0f,
            leagueInfoBG.transform.localScale.z);

        // Registers this scene on GameManager; onDestroy removes the reference again.
        GameManager.Instance.singleLeagueScene = this;

        // The default handler only closes the shared popup, which is also used for the
        // inventory-full and reset-cost messages.
        normalPopup.onClickOkButton = button =>
        {
            normalPopup.ClosePopup();
        };

        // DisableAllSubPanels also re-applies the selected main tab, so the schedule view is built
        // here before the history grid position is read.
        DisableAllSubPanels();

        // Captured before onTab_TeamHistory runs, because that call moves the grid relative to
        // this base.
        historyGridOriPos = historyGrid.transform.localPosition;

        // First set from the raw emblem value. UpdateSingleLeagueInfo replaces it with the table's
        // sprite number when the emblem table has an entry.
        spr_myTeamEmblem.spriteName = string.Format("emblem_{0}", GameManager.Instance.myEmblem.v);

        onTab_TeamHistory();
        UpdateSingleLeagueInfo();

        // The base profile texture shows until LoadImage calls LoadKatalkProfileTexture with the
        // loaded image.
        texture_KaTalk.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl,
            LoadKatalkProfileTexture, "my", true);
        SoundManager.Instance.PlaySound(5, 0, 1, false);
        SoundManager.Instance.PlaySound(1009, 0, 1, false);

        // Popups are checked last, once all panels already hold current data.
        ShowPopups();
    }
    
    void OnDestroy()
    {
        onDestroy();
    }

    /// <summary>
    /// Skips cleanup when GameManager.destroyThis is set. Otherwise it clears the friend and group
    /// textures and drops the scene reference, so GameManager does not keep pointing at a destroyed
    /// scene.
    /// </summary>
    void onDestroy()
    {
        if (GameManager.destroyThis == false)
        {
            GameManager.Instance.ClearTextureFriendAndGroupList();
            GameManager.Instance.singleLeagueScene = null;
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Runs the popup checks in a fixed priority order and stops at the first one that reports a
    /// popup. The intro-3 and intro-4 OK handlers and the end of the touch-control tutorial call
    /// this method again. Because the checks use up their state (cleared result lists, PlayerPrefs
    /// flags, cleared reward info), the next call moves on to the following popup. Reordering these
    /// lines changes which popup a player sees first.
    /// </summary>
    public void ShowPopups()
    {
        bool popup = false;
        popup = UpdateResultChangeRank();
        if (!popup) popup = CheckTutorial1();
        if (!popup) popup = CheckClubOwnerReward();
        if (!popup) popup = CheckRivalMissionReward();
        if (!popup) popup = CheckBasicMissionReward();
        if (!popup) popup = UpdateResultEndSeasonRewardInfo();
        if (!popup) popup = CheckTutorial2();
        if (!popup) popup = Start_Intro();
        if (!popup) popup = Reward_Intro();
        if (!popup) popup = CheckSeasonMission();
        if (!popup) popup = CheckClubOwner();
        if (!popup) popup = CheckRivalMission();
        if (!popup) popup = Check_SpecialLeagueOpenCondition();

        // The item notice is the last single popup. When nothing at all was shown, basic missions
        // are checked, and any new ones appear once the server replies.
        if (!popup && GameManager.Instance.remainItemZeroGamePlay == true)
        {
            popup = true;
            useItemNoticePopup.OpenPanel();
        }
        if (!popup)
        {
            MissionManager.Instance.CheckBasicMission();
            StartCoroutine(WaitCreateNewBasicMission());
        }
    }

    /// <summary>
    /// Polls once per frame while MissionManager waits for the server. It then opens the basic
    /// mission popup only if new missions arrived, and empties the list so they are not shown
    /// again.
    /// </summary>
    IEnumerator WaitCreateNewBasicMission()
    {
		while(MissionManager.Instance.IsWaitServerResult())
		{
            yield return 0;
		}

		if(MissionManager.Instance.newBasicMissionList.Count > 0)
		{
			basicMissionPopup.OpenPanel(ref MissionManager.Instance.newBasicMissionList);
            MissionManager.Instance.newBasicMissionList.Clear();
		}
    }

    /// <summary>
    /// Starts at most one tutorial when none is running, trying INTRO, then INTRO2, then the
    /// touch-control tutorial. A touch-control property of -2 marks that tutorial as pending. It is
    /// set to -1, reported to the server when online or saved locally when offline, and scene 8
    /// starts with ShowPopups queued for its end. That branch returns false, so ShowPopups goes on
    /// checking the later popups in the same pass.
    /// </summary>
    bool CheckTutorial1()
    {
        bool bStarted = false;
        TutorialManager tutorialManager = TutorialManager.Instance;

        if (!tutorialManager.isRunning())
        {
            if (tutorialManager.isLaunchable(Tutorial.Category.INTRO))
            {
                tutorialManager.ClearReceiver();
                tutorialManager.onSkip = Tutorial.Receiver.OnSkipIntroTutorial;
                tutorialManager.SetProperty(Tutorial.Category.INTRO, 1);
                tutorialManager.StartScene(Tutorial.Category.INTRO, 3, 0);
                bStarted = true;
            }
            else if (tutorialManager.isLaunchable(Tutorial.Category.INTRO2))
            {
                tutorialManager.ClearReceiver();
                tutorialManager.SetProperty(Tutorial.Category.INTRO2, 1);
                tutorialManager.StartScene(Tutorial.Category.INTRO2, 3, 0);
                bStarted = true;
            }
            else
            {
                if (tutorialManager.GetProperty(Tutorial.Category.TOUCH_CONTROL) == -2)
                {
                    tutorialManager.ClearReceiver();
                    tutorialManager.SetProperty(Tutorial.Category.TOUCH_CONTROL, -1);
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        NetManager.Instance.TutorialRequest(null, 20, 0);
                    }
                    else
                    {
                        tutorialManager.SaveInfo(Tutorial.Category.TOUCH_CONTROL);
                    }
                    tutorialManager.onEndScene = sceneNo =>
                    {
                        ShowPopups();
                    };
                    tutorialManager.StartScene(Tutorial.Category.TOUCH_CONTROL, 8, 0);
                    return bStarted;
                }

                // Otherwise the touch-control tutorial starts at scene 1 when it is launchable,
                // and this counts as a shown popup.
                if (tutorialManager.isLaunchable(Tutorial.Category.TOUCH_CONTROL))
                {
                    tutorialManager.ClearReceiver();
                    tutorialManager.SetProperty(Tutorial.Category.TOUCH_CONTROL, 1);
                    Tutorial.Instance.StartScene(Tutorial.Category.TOUCH_CONTROL, 1, 0);
                    bStarted = true;
                }
            }
        }

        return bStarted;
    }

    /// <summary>
    /// Always reports that no tutorial started, so ShowPopups passes straight to the next check.
    /// </summary>
    bool CheckTutorial2()
    {
        bool bStarted = false;
        return bStarted;
    }

    // 클럽 오너 임무
    bool CheckClubOwner()
    {
        // Opens the club owner panel while a club owner mission is running and the panel's
        // missionWasOpened flag is still false.
        if (MissionManager.Instance.GetRunningClubOwnerMission() != null)
        {
            if(!clubOwnerMissionPanel.missionWasOpened)
            {
                clubOwnerMissionPanel.OpenClubOwnerPanel();
                return true;
            }
        }

        return false;
    }

    // 라이벌 미션
    bool CheckRivalMission()
    {
        // There is no opened flag here, so the rival panel opens on every ShowPopups pass that
        // reaches this check while a rival mission is running.
        if (MissionManager.Instance.GetRunningRivalMission() != null)
        {
            rivalMissionPanel.OpenRivalPanel();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Opens the season panel when no season mission is running, and reports that as a shown popup.
    /// </summary>
    bool CheckSeasonMission()
    {
        if (MissionManager.Instance.GetRunningSeasonMission() == null)
        {
            seasonMissionPanel.OpenSeasonPanel();
            return true;
        }

        return false;
    }

    /// <summary>
    /// The reward info is cleared on every call, whether or not the panel was shown. A completed
    /// reward can therefore reach this panel only on the first pass after it arrives.
    /// </summary>
    bool CheckClubOwnerReward()
    {
        bool bComplete = false;

        if (MissionManager.Instance.clubOwnerMissionComplete)
        {
            if(!clubOwnerMissionPanel.rewardWasOpened)
            {
                clubOwnerMissionPanel.OpenRewardPanel();
                bComplete = true;
            }
        }

        MissionManager.Instance.ClearSingleLeagueClubOwnerMissionRewardInfo();

        return bComplete;
    }

    /// <summary>
    /// The same clear-on-every-call rule applies to the rival reward info.
    /// </summary>
    bool CheckRivalMissionReward()
    {
        bool bComplete = false;

        if (MissionManager.Instance.rivalMissionComplete)
        {
            rivalMissionPanel.OpenRewardPanel();
            bComplete = true;
        }

        MissionManager.Instance.ClearSingleLeagueRivalMissionRewardInfo();

        return bComplete;
    }

    /// <summary>
    /// Claims the reward of the one basic mission that TargetMissionPredicate matches, if it has
    /// not been rewarded yet. The loading panel stays open until RequestBasicMissionResult returns,
    /// and returning true holds back the rest of the popup chain.
    /// </summary>
    bool CheckBasicMissionReward()
    {
        bool rewardCheck = false;

        var firstBuyMission = MissionManager.Instance.basicMissionList.Find(TargetMissionPredicate);
        if(firstBuyMission  != null && firstBuyMission .bRewardState == false)
        {
            SceneManager.Instance.OpenBaseLoadingPanel();
            SoundManager.Instance.PlaySound(1314);

            var missionList = new List<MissionManager.MyMissionInfo>();
            missionList.Add(firstBuyMission);

            NetManager.Instance.MissionRewardRequest(RequestBasicMissionResult, GameManager.MissionTable.MISSION_TYPE.BASIC, ref missionList);

            rewardCheck = true;
        }

        return rewardCheck;
    }

    /// <summary>
    /// Matches only the mission with index 1570 whose state is 1. Both the request and the result
    /// handler use it, so they find the same entry.
    /// </summary>
    static bool TargetMissionPredicate( MissionManager.MyMissionInfo mission)
    {
        return (mission.missionIndex == 1570 && mission.missionState == 1);
    }

    /// <summary>
    /// On success it marks the matched mission rewarded before sorting, so a later
    /// CheckBasicMissionReward skips it. It then shows the reward items and empties
    /// MissionManager's reward list. On failure only the loading panel closes.
    /// </summary>
    void RequestBasicMissionResult(bool success, int value)
    {
        SceneManager.Instance.CloseBaseLoadingPanel();

        if (success)
        {
            var missionManager = MissionManager.Instance;

            var firstBuyMission = missionManager.basicMissionList.Find(TargetMissionPredicate);
            if (firstBuyMission != null)
            {
                firstBuyMission.bRewardState = true;    
            }
            
            missionManager.SortMissionList();

            OpenBasicMissionRewardPopup(missionManager.rewardPacketItemList);
            missionManager.rewardPacketItemList.Clear();
        }
    }

    /// <summary>
    /// The popup is built from its prefab on first use and kept; its confirm button goes to the
    /// main lobby.
    /// </summary>
    void OpenBasicMissionRewardPopup(List<KeyValuePair<int, int>> rewardList)
    {
        if (basicMissionRewardPopup == null)
        {
            var prefab = Resource.Load<GameObject>("Prefabs/MainLobby/MissionRewardPopup");
            var go = GameObject.Instantiate(prefab) as GameObject;
            var tr = go.transform;
            tr.parent = transform;
            tr.localScale = Vector3.one;
            tr.localRotation = Quaternion.identity;
            tr.localPosition = new Vector3(0f, 0f, -20f);

            basicMissionRewardPopup = go.GetComponent<MissionRewardPopup>();
            basicMissionRewardPopup.onClickConfirmButton = GameManager.Instance.EnterToMainLobby;
        }

        basicMissionRewardPopup.OpenPopup(1, rewardList);
    }

    /// <summary>
    /// A first reward item code above zero counts as success. In either case the season reward info
    /// is cleared and true is returned.
    /// </summary>
    bool CheckSeasonMissionReward()
    {
        if (MissionManager.Instance.seasonMissionComplete)
        {
            if(MissionManager.Instance.seasonMissionRewardItemCode[0] > 0)
            {
                seasonMissionPanel.OpenRewardSuccessPanel();
            }
            else
            {
                seasonMissionPanel.OpenRewardFailPanel();
            }
            MissionManager.Instance.ClearSingleLeagueSeasonMissionRewardInfo();
            return true;
        }

        return false;
    }

    void ClickSeasonMissionButton()
    {
        seasonMissionPanel.OpenPopupPanel();
    }

    void onClick_Back() //임시
    {
        Debug.Log("onClick_Back()");
    }

    void onClick_Diamond()
    {
    }

    void onClick_Gold()
    {
    }

    void onClick_BallPoint()
    {
    }

    void onClick_CharguBall()
    {
    }
    
    /// <summary>
    /// Runs the pre-game checks in order. While the intro, intro 2 or touch-control tutorial
    /// property is above zero, every check is skipped and the match scene loads directly.
    /// Otherwise, a full inventory, fewer than one whistle, or a team cost above the limit each
    /// shows a message and stops. Item 400026 is the speed-up item: with auto-use off and the item
    /// owned, the player is asked first. With auto-use on it is applied silently, and without the
    /// item no in-game item is used.
    /// </summary>
    void onClick_GameStart()
    {
        if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) > 0 ||
            TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) > 0 ||
            TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) > 0)
        {
            gameStartButton.isEnabled = false;

            SceneManager.Instance.OpenGameLoadingPanel(false);
            SoundManager.Instance.PlaySound(1010, 0, 1, false);

            GameManager.Instance.ResetGameMode();
            GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
            SceneManager.Instance.LoadLevel("SingleActionPlay");
            return;
        }

        if(GameManager.Instance.IsFullInventory())
        {
            normalPopup.OpenPopup(GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._22), string.Empty);
            return;
        }
        
        //5990 핸드볼 부족할때 경고 팝업
        if (GameManager.Instance.myWhistleCount.v < 1)
        {
            GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, 1);
            return;
        }

        if (GameManager.Instance.GetCurrentMyPlayerTotalCost() > GameManager.Instance.myLimitCost.v)
        {
            //비용 초과한것이 있다.
            ShowCostLimitPopup();
            return;
        }

        // StartGame disables the button, and only a failed reply enables it again, so taps made
        // while a start request is pending do nothing.
        if (gameStartButton.isEnabled == false)
            return;

        if (!GameManager.Instance.gameOption.autoUseGameSpeedItem && GameManager.Instance.IsExistItem(400026))
        {
            if (speedUpItemPopup == null)
            {
                var prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
                prefab = GameObject.Instantiate(prefab) as GameObject;
                prefab.transform.parent = transform;
                prefab.transform.localPosition = new Vector3(0, 0, -400);
                prefab.transform.localScale = Vector3.one;
                prefab.transform.localRotation = Quaternion.identity;

                speedUpItemPopup = prefab.GetComponent<NormalPopup>();
                speedUpItemPopup.onClickConfirmButton = ClickGameSpeedUpPopupButton;
                speedUpItemPopup.onClickCancelButton = ClickGameSpeedUpPopupButton;
                speedUpItemPopup.buttonsStyle = NormalPopup.ButtonsStyle.ConfirmCancel;
            }
            speedUpItemPopup.OpenPopup(
                "[605440]경기 속도 증가 아이템을 사용 하시겠습니까?[-]\n[31a6e1]사용 시 경기 진행 속도 상승[-]",
                "[8b7f6a](게임 시작 시 자동 적용은 옵션에서 설정)[-]");
            return;
        }
        else
        {
            if (GameManager.Instance.gameOption.autoUseGameSpeedItem &&
                GameManager.Instance.IsExistItem(400026))
            {
                GameManager.Instance.useInGameItemCode.v = 400026;
            }
            else
            {
                GameManager.Instance.useInGameItemCode.v = 0;
            }

            StartGame();
            return;

        }
    }

    /// <summary>
    /// Sends the start request with all four start items unselected and the match team taken from
    /// GameManager. The waiting panel, the disabled button and the loading panel stay in place
    /// until GameStartResult_fromNet handles the reply.
    /// </summary>
    void StartGame()
    {
        bool[] gameStartItem = new bool[4];
        for (int i = 0; i < 4; i++)
        {
            gameStartItem[i] = false;
        }

        SetWaiting(true);
        gameStartButton.isEnabled = false;
        SceneManager.Instance.OpenBaseLoadingPanel();
        NetManager.Instance.SingleLeagueStartSinglePlayRequest(GameStartResult_fromNet, gameStartItem, GameManager.Instance.GetMatchTeamIndex());
    }


    /// <summary>
    /// Both buttons close the popup and start the game; they differ only in whether item 400026 is
    /// recorded for the match.
    /// </summary>
    void ClickGameSpeedUpPopupButton(NormalPopup.Button buttonType)
    {
        if (buttonType == NormalPopup.Button.Confirm)
        {
            speedUpItemPopup.ClosePopup();
            GameManager.Instance.useInGameItemCode.v = 400026;
            StartGame();
        }
        else
        {
            speedUpItemPopup.ClosePopup();
            GameManager.Instance.useInGameItemCode.v = 0;
            StartGame();
        }
    }

    /// <summary>
    /// Success hands off to DoStartGame, which is started by name, so the string must match that
    /// method. Failure re-enables the start button and hides the waiting panel. The base loading
    /// panel closes in both cases.
    /// </summary>
    public void GameStartResult_fromNet(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            StartCoroutine("DoStartGame");
        }
        else
        {
            gameStartButton.isEnabled = true;
            SetWaiting(false);
        }
        SceneManager.Instance.CloseBaseLoadingPanel();
    }

    /// <summary>
    /// Plays the whistle effect for one second, then resets the game mode and clears the end-reward
    /// flag. It shows the game loading panel for half a second and then loads the SingleActionPlay
    /// scene.
    /// </summary>
    IEnumerator DoStartGame()
    {
        SoundManager.Instance.PlaySound(1010, 0, 1, false);
        var effect = GameUtils.AddWhistleEffect(gameStartButton.transform);
        effect.Play("Start_Button_Whistle_01_EF");
        yield return new WaitForSeconds(1);
        GameManager.Instance.ResetGameMode();
        GameManager.Instance.nIsSingleLeagueEndReward = 0;
        SceneManager.Instance.OpenGameLoadingPanel(false);
        yield return new WaitForSeconds(.5f);
        GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
        SceneManager.Instance.LoadLevel("SingleActionPlay");
    }

    void onClick_GoShop()
    {
        Debug.Log("onClick_GoShop()");

        // Max_Tab is stored as the shop's direct target before entering the shop.
        GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;

        GameManager.Instance.EnterShop();
    }

    void onClick_Home()
    {
        Debug.Log("onClick_Home()");
    }

    void onClick_TeamManagement()
    {
        Debug.Log("onClick_TeamManagement()");
        GameManager.Instance.EnterToTeamManagingScene();
    }

    /// <summary>
    /// The best-player request is sent only while GameManager allows it, and the flag is cleared at
    /// once, so reopening the record panel does not resend it. ResultSingleLeagueBestPlayer sets
    /// the flag back only on failure. The panel opens without waiting for the reply and is
    /// refreshed when the reply arrives.
    /// </summary>
    void onClick_TeamRecord()
    {
        DisableAllSubPanels();

        if (GameManager.Instance.bSingleLeagueBestPlayer_Requestable)
        {
            NetManager.Instance.SingleLeagueBestPlayerRequest(this.ResultSingleLeagueBestPlayer);
            GameManager.Instance.bSingleLeagueBestPlayer_Requestable = false;
            SetWaiting(true);
        }

        teamRecordPanel.SetActive(true);
        updateTeamRecord();

        Debug.Log("onClick_TeamRecord()");
    }

    /// <summary>
    /// On failure the waiting panel is hidden and the request is allowed again.
    /// </summary>
    public void ResultSingleLeagueBestPlayer(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            updateTeamRecord();
            SetWaiting(false);
            Debug.Log("BestPlayer 정보 수신 - 성공");
        }
        else
        {
            GameManager.Instance.bSingleLeagueBestPlayer_Requestable = true;
            SetWaiting(false);
        }
    }

    /// <summary>
    /// Ends with updateTeamRanking, which also selects the league-best tab of the team-record
    /// panel.
    /// </summary>
    void onTab_Ranking()
    {
        rankingPanel.SetActive(true);
        objRankingTopField.SetActive(true);
        schedulePanel.SetActive(false);
        eMainSelectedTab = Main_Tab.RANKING;

        tab_Ranking_Background.spriteName = "Single_main_but_tap_click";
        tab_GameSchedule_Background.spriteName = "Single_main_but_tap_disabled";
        updateTeamRanking();
        Debug.Log("onTab_Ranking()");
    }

    /// <summary>
    /// ShowPanel refreshes the schedule grid before SetPosNextGame positions it at the next game.
    /// </summary>
    void onTab_GameSchedule()
    {
        rankingPanel.SetActive(false);
        objRankingTopField.SetActive(false);

        schedulePanel.SetActive(true);

        eMainSelectedTab = Main_Tab.GAME_SCHEDULE;

        tab_Ranking_Background.spriteName = "Single_main_but_tap_disabled";
        tab_GameSchedule_Background.spriteName = "Single_main_but_tap_click";
        scheduleGrid.ShowPanel();
        scheduleGrid.SetPosNextGame();
    }

    void onClick_AddMyItem(GameObject btn)
    {
        Debug.Log(string.Format("onClick_AddMyItem(), {0}", btn.name));
        addMyItemPanel.SetActive(true);
    }

    void onClick_AddClanItem(GameObject btn)
    {
        Debug.Log(string.Format("onClick_AddMyItem(), {0}", btn.name));
    }

    void onClick_CancelAddMyItem()
    {
        addMyItemPanel.SetActive(false);
    }

    /// <summary>
    /// Opens the rank change panel when the last game result holds any play results. It then clears
    /// that list whether or not the panel was shown, so the panel appears once per result.
    /// </summary>
    bool UpdateResultChangeRank()
    {
        bool bExistResult = false;
        GameManager gameManager = GameManager.Instance;
        if( gameManager.singleLeagueGameResultInfo != null &&
            gameManager.singleLeagueGameResultInfo.m_cListPlayResult != null &&
            gameManager.singleLeagueGameResultInfo.m_cListPlayResult.Count > 0)
        {
            changeRankListPanel.OpenChangeRankPanel();
            bExistResult = true;
        }

        if (gameManager.singleLeagueGameResultInfo != null &&
            gameManager.singleLeagueGameResultInfo.m_cListPlayResult != null)
        {
            gameManager.singleLeagueGameResultInfo.m_cListPlayResult.Clear();
        }

        return bExistResult;
    }

    /// <summary>
    /// Shows the season reward panel when GameManager reports a league-end mission reward, zeroing
    /// the end-reward counter first. The finalized flag is cleared only when the prefab loads,
    /// which lets Start_Intro run later in the same chain. True is returned even if the prefab does
    /// not load.
    /// </summary>
    bool UpdateResultEndSeasonRewardInfo()
    {
        bool bExistResult = false;
        GameManager gameManager = GameManager.Instance;

        if (gameManager.IsThereLeagueEndMissionReward() == true)
        {
            GameManager.Instance.nIsSingleLeagueEndReward = 0;

            GameObject prefab = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/SingleLeagueSeasonReward");

            if (prefab != null)
            {
                gameManager.bSingleLeagueFinalized = false;
                GameObject seasonReward = GameObject.Instantiate(prefab) as GameObject;
                seasonReward.transform.parent = SingleLeageRoot;
                seasonReward.transform.localPosition = new Vector3(0f, 0f, -400f);
                seasonReward.transform.localScale = Vector3.one;
                seasonReward.transform.localRotation = Quaternion.identity;
                seasonReward.GetComponent<SingleLeagueSeasonRewardPanel>().OpenPanel();
            }

            bExistResult = true;
        }

        return bExistResult;
    }

    /// <summary>
    /// Refreshes the ranking and schedule after other teams' results arrive. The ranking panel and
    /// top field are switched on for SetRank and the info box update, then put back to their
    /// earlier state, so the visible tab does not change.
    /// </summary>
    public void UpdateOtherTeamGameResult()
    {
        GameManager gameManager = GameManager.Instance;

        if (rankingGrid)
        {
            bool bOrgRanking = rankingPanel.activeSelf;

            rankingPanel.SetActive(true);
            objRankingTopField.SetActive(true);
            rankingGrid.SetRank(ref gameManager.singleLeagueTeamRankingList);
            updateMyTeamInfo_RightUp();

            rankingPanel.SetActive(bOrgRanking);
            objRankingTopField.SetActive(bOrgRanking);
        }

        if (scheduleGrid)
        {
            scheduleGrid.ShowPanel();
        }
    }
    
    /// <summary>
    /// Hides every team-info and team-record sub panel, then re-runs the handler of the selected
    /// main tab so its panel and tab sprites show again.
    /// </summary>
    public void DisableAllSubPanels()
    {
        teamInfoPanel.SetActive(false);
        teamRecordPanel.SetActive(false);
        teamRecord_LeagueBestPanel.SetActive(false);
        teamRecord_PlayerRecordPanel.SetActive(false);
        teamRecord_TeamHistoryPanel.SetActive(false);
       

        if (eMainSelectedTab == Main_Tab.RANKING)
        {
            onTab_Ranking();
        }
        else if (eMainSelectedTab == Main_Tab.GAME_SCHEDULE)
        {
            onTab_GameSchedule();
        }
    }

    public void AddRank(ref GameObject retObject, Transform parent, int nRank, ChaGuPacketLib.PktStruct.SINGLE_TEAM_RECORD info)
    {
        
    }

    public void AddSchedule()
    {
        
    }

    public void makeScheduleObject()
    {
    }

    public void makePlayerInfoObject()
    {
    }

    /// <summary>
    /// Grades 0 to 4 choose the ribbon sprite and the localized league title; any other value
    /// leaves both as they were.
    /// </summary>
    public void UpdateSingleLeagueInfo ()
    {
        switch (GameManager.Instance.mySingleLeagueGrade)
        {
            case 0:
                Sprite_Class.spriteName = "Single_main_img_border_ribbon_001";
                label_LeagueTitle.text = GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._36);
                break;
            case 1:
                Sprite_Class.spriteName = "Single_main_img_border_ribbon_002";
                label_LeagueTitle.text = GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._37);
                break;
            case 2:
                Sprite_Class.spriteName = "Single_main_img_border_ribbon_003";
                label_LeagueTitle.text = GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._38);
                break;
            case 3:
                Sprite_Class.spriteName = "Single_main_img_border_ribbon_004";
                label_LeagueTitle.text = GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._39);
                break;
            case 4:
                Sprite_Class.spriteName = "Single_main_img_border_ribbon_005";
                label_LeagueTitle.text = GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._40);
                break;
        }

        var shadowColor = Color.black;
        GameManager.Instance.GetLeagueGradeShadowColor(ref shadowColor, GameManager.Instance.mySingleLeagueGrade);
        label_LeagueTitle.effectColor = shadowColor;

        // The class effect sprite shows for grades above 1, that is pro and higher.
        if (Sprite_Class_Effect != null)
        {
            Sprite_Class_Effect.gameObject.SetActive(GameManager.Instance.mySingleLeagueGrade > 1);
        }

        // The year label takes mySingleLeagueYear, and the schedule label takes the current round
        // and the number of scheduled matches.
        label_LeagueYear.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._23), GameManager.Instance.mySingleLeagueYear);
        label_GameSchedule.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._24), GameManager.Instance.mySingleLeagueRound, 
            GameManager.Instance.singleLeagueMatchScheduleList.Count);

        //랭킹 갱신..
        bool bOrgRanking = rankingPanel.activeSelf;

        // Same show, set and restore pattern as UpdateOtherTeamGameResult; bOrgRanking holds the
        // earlier active state.
        rankingPanel.SetActive(true);
        objRankingTopField.SetActive(true);
        rankingGrid.SetRank(ref GameManager.Instance.singleLeagueTeamRankingList);

        rankingPanel.SetActive(bOrgRanking);
        objRankingTopField.SetActive(bOrgRanking);

        updateMyTeamInfo_RightUp();

        scheduleGrid.ShowPanel();

        GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
        if (emblem != null)
        {
            spr_myTeamEmblem.spriteName = string.Format("emblem_{0}", emblem.sprite_number);
        }

        GameManager.Instance.UpdateTopBar();
    }
    /// <summary>
    /// Callback from a boost item slot, where pay type 0 is gold and 1 is cash. Only indices 0 to 3
    /// change the pending totals; the random slots pass 4 and 5 and just update their selection,
    /// the top bar and the explanation popup. Example: with 1000 gold and nothing selected,
    /// choosing a 300 item sets addGoldValue to -300. A further 800 item fails because 1000 - 300
    /// &lt; 800, stays unselected and opens the gold charge popup. Deselecting the first item
    /// brings the total back to 0.
    /// </summary>
    private void ClickBoostItem(int index, bool bSelect, int itemPrice, int itemPayType, int itemCode, SingleLeagueBoostItem boostItemComp)
    {
        SoundManager.Instance.PlaySound(1022, 0, 1, false);

        if (index >= 0 && index < 4)
        {
            if (itemPayType == 0)
            {
                if (bSelect)
                {
                    if (GameManager.Instance.myGold.v + addGoldValue < itemPrice)
                    {
                        bSelect = false;
                        chargeGoldPopup.OpenPopup();
                    }
                    else
                    {
                        addGoldValue -= itemPrice;
                    }
                }
                else
                {
                    addGoldValue += itemPrice;
                }
            }
            else if (itemPayType == 1)
            {
                if (bSelect)
                {
                    if (GameManager.Instance.myCash.v + addCashValue < itemPrice)
                    {
                        bSelect = false;
                        chargeCashPopup.OpenPopup();
                    }
                    else
                    {
                        addCashValue -= itemPrice;
                    }
                }
                else
                {
                    addCashValue += itemPrice;
                }
            }
        }
        
        // The selection is applied after the affordability check, so an item the player cannot pay
        // for shows as unselected.
        boostItemComp.SetSelectValue(bSelect);
        GameManager.Instance.SetTopBarAddGold(addGoldValue);
        GameManager.Instance.SetTopBarAddCash(addCashValue);
        GameManager.Instance.UpdateTopBar();
        boostItemExplainPopup.OpenPopup(itemCode, index);
    }

    /// <summary>
    /// Shows the two random boost items held in mySingleLeagueRandomItem; a code of 0 or less hides
    /// its slot. Slots are created once from BoostItemBaseObject at fixed local positions and
    /// reused later. They are registered with indices 4 and 5, so ClickBoostItem leaves the pending
    /// payment totals alone.
    /// </summary>
    public void UpdateRandBoostItem()
    {
        int item1 = GameManager.Instance.mySingleLeagueRandomItem[0];
        int item2 = GameManager.Instance.mySingleLeagueRandomItem[1];

        if (item1 > 0)
        {
            GameManager.ItemBoostCard itemInfo1 = GameManager.Instance.GetItemBoostCard(item1);

            if (RandBoostItem[0] == null)
            {
                RandBoostItem[0] = (GameObject)Instantiate(BoostItemBaseObject, new Vector3(0, 0, 0), Quaternion.identity);
                RandBoostItem[0].transform.parent = gameObject.transform;
                RandBoostItem[0].transform.localPosition = new Vector3(305, -145, 50);
                RandBoostItem[0].transform.localScale = new Vector3(1, 1, 1);
                RandBoostItem[0].transform.localRotation = Quaternion.identity;

                RandBoostItem[0].gameObject.name = string.Format("{0}", "RandomBoostItem0");
                UIButtonMessage btnMsg = RandBoostItem[0].GetComponent<UIButtonMessage>();
                // Button presses are delivered by message name, so the receiver needs a method
                // called onClick.
                btnMsg.functionName = "onClick";
            }

            RandBoostItem[0].SetActive(true);

            SingleLeagueBoostItem boostItemComp = RandBoostItem[0].GetComponent<SingleLeagueBoostItem>();
            boostItemComp.SetBoostItem(4, item1, itemInfo1.spriteName, itemInfo1.price, itemInfo1.payType,
                itemInfo1.maxCount, false, true, ClickBoostItem);
            boostItemComp.ShowJustBoostItem(true);
        }
        else
        {
            if (RandBoostItem[0] != null)
            {
                RandBoostItem[0].SetActive(false);
            }
        }

        if (item2 > 0)
        {
            GameManager.ItemBoostCard itemInfo2 = GameManager.Instance.GetItemBoostCard(item2);

            if (RandBoostItem[1] == null)
            {
                RandBoostItem[1] = (GameObject)Instantiate(BoostItemBaseObject, new Vector3(0, 0, 0), Quaternion.identity);
                RandBoostItem[1].transform.parent = gameObject.transform;
                RandBoostItem[1].transform.localPosition = new Vector3(430, -145, 0);
                RandBoostItem[1].transform.localScale = new Vector3(1, 1, 1);
                RandBoostItem[1].transform.localRotation = Quaternion.identity;

                RandBoostItem[1].gameObject.name = string.Format("{0}", "RandomBoostItem1");
                UIButtonMessage btnMsg = RandBoostItem[1].GetComponent<UIButtonMessage>();
                btnMsg.functionName = "onClick";
            }

            RandBoostItem[1].SetActive(true);

            SingleLeagueBoostItem boostItemComp = RandBoostItem[1].GetComponent<SingleLeagueBoostItem>();
            boostItemComp.SetBoostItem(5, item2, itemInfo2.spriteName, itemInfo2.price, itemInfo2.payType,
                itemInfo2.maxCount, false, true, ClickBoostItem);
            boostItemComp.ShowJustBoostItem(true);
        }
        else
        {
            if (RandBoostItem[1] != null)
            {
                RandBoostItem[1].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills the top-right team box from GameManager. Both branches place the power label and icon
    /// at the same positions, and only the icon sprite differs. It switches to the master icon once
    /// team power reaches 1000, so 999 shows the question-mark icon and 1000 the master icon.
    /// </summary>
    public void updateMyTeamInfo_RightUp()
    {
        label_PlayerTeamName.text = string.Format("{0}", GameManager.Instance.myTeamName);
        label_PlayerTeamPower.text = string.Format("{0}", GameManager.Instance.GetMyTeamPower());
        label_PlayerTeamRank.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._25), GameManager.Instance.mySingleLeagueRank, 
            GameManager.Instance.mySingleLeagueWinPoint);
        label_PlayerTeamRecord_Win.text = string.Format("{0}", GameManager.Instance.mySingleLeagueWin);
        label_PlayerTeamRecord_Draw.text = string.Format("{0}", GameManager.Instance.mySingleLeagueDraw);
        label_PlayerTeamRecord_Lose.text = string.Format("{0}", GameManager.Instance.mySingleLeagueLose);

        int teamPower = GameManager.Instance.GetMyTeamPower();

        if (teamPower >= 1000)
        {
            label_PlayerTeamPower.cachedTransform.localScale = new Vector3(40, 40, 1);
            label_PlayerTeamPower.cachedTransform.localPosition = new Vector3(554, 143, 200);
            spr_PlayerTeamPower.cachedTransform.localPosition = new Vector3(553, 192, 200);
            spr_PlayerTeamPower.spriteName = "main_right_TeamPower_Master";
            spr_PlayerTeamPower.MakePixelPerfect();
        }
        else
        {
            label_PlayerTeamPower.cachedTransform.localScale = new Vector3(40, 40, 1);
            label_PlayerTeamPower.cachedTransform.localPosition = new Vector3(554, 143, 200);
            spr_PlayerTeamPower.cachedTransform.localPosition = new Vector3(553, 192, 200);
            spr_PlayerTeamPower.spriteName = "TeamManager_team_power_Question";
            spr_PlayerTeamPower.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Runs only while the round is 1 or lower and the league is not finalized. Per-team
    /// PlayerPrefs keys, each starting with "$" and the team name, decide which intro plays. When
    /// none of the three first-visit keys is set, intro 1 opens and firstIntro is set. A season
    /// whose intro 4 has not been seen opens intro 4. Otherwise intro 3 plays once when the grade
    /// has risen.
    /// </summary>
    public bool Start_Intro()
    {
        Debug.Log("mySingleLeagueRound : " + GameManager.Instance.mySingleLeagueRound);
        Debug.Log("bSingleLeagueFinalized : " + GameManager.Instance.bSingleLeagueFinalized);

        if (GameManager.Instance.mySingleLeagueRound <= 1 && GameManager.Instance.bSingleLeagueFinalized == false)
        {
            if (PlayerPrefs.GetInt("$" + GameManager.Instance.myTeamName, 0) == 0 &&
                PlayerPrefs.GetInt("$" + GameManager.Instance.myTeamName + "SingleLeagueFirstTime", 0) == 0 &&
                PlayerPrefs.GetInt("$" + GameManager.Instance.myTeamName + "SingleLeagueFirstRound", 0) == 0)
            {
                // Setting the plain team key here means this branch is not taken again for this
                // team, even when Start_Intro1 declines.
                PlayerPrefs.SetInt("$" + GameManager.Instance.myTeamName, 1);
                if (Start_Intro1() == true)
                {
                    firstIntro = true;
                    return true;
                }
            }
            else if (PlayerPrefs.GetInt("$" + GameManager.Instance.myTeamName + "SingleLeagueFirstRound4", 0) == 0)
            {
                if (Start_Intro4() == true)
                    return true;
            }
            else if (PlayerPrefs.GetInt("$" + GameManager.Instance.myTeamName + "SingleLeagueFirstRound", 0) == 0 && GameManager.Instance.mySingleLeagueGrade > GameManager.Instance.myPreviousSingleLeagueGrade)
            {
                if (Start_Intro3() == true)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shows the reward panel when a season ended with a change of grade or year, or when the first
    /// intro has just been shown. Both triggers are cleared, so the panel appears once, and
    /// returning true stops the popup chain.
    /// </summary>
    public bool Reward_Intro()
    {
        bool Reward = false;

        if (GameManager.Instance.singleLeagueSeasonEnd == true)
        {
            if (GameManager.Instance.mySingleLeagueGrade != GameManager.Instance.myPreviousSingleLeagueGrade || GameManager.Instance.mySingleLeagueYear != GameManager.Instance.myPreviousSingleLeagueYear)
                Reward = true;
        }

        if (firstIntro == true)
            Reward = true;

        if (Reward == true)
        {
            firstIntro = false;
            GameManager.Instance.singleLeagueSeasonEnd = false;
            leagueIntroRewardPanel.SetActive(true);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Its own PlayerPrefs key keeps the first intro panel to a single build per team. The panel
    /// script receives this scene so its OK button can call back.
    /// </summary>
    public bool Start_Intro1()
    {
        if (PlayerPrefs.GetInt("$" + GameManager.Instance.myTeamName + "SingleLeagueFirstTime", 0) != 0)
        {
            return false;
        }

        PlayerPrefs.SetInt("$" + GameManager.Instance.myTeamName + "SingleLeagueFirstTime", 1);

        GameObject prefab = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/Panel_SingleLeagueIntro1");
        GameObject panel = GameObject.Instantiate(prefab) as GameObject;
        panel.transform.parent = SingleLeageRoot;
        panel.transform.localPosition = new Vector3(0, 0, -20);
        panel.transform.localScale = Vector3.one;
        panel.transform.localRotation = Quaternion.identity;
        SingleLeagueIntro1 script = panel.GetComponent<SingleLeagueIntro1>();
        script.scene = this;
        script.Open();

        return true;
    }

    public void onClick_SingleLeagueIntro1_OK()
    {
        // Closing intro 1 leads straight into intro 2.
        leagueIntro1Panel.SetActive(false);

        Start_Intro2();
    }

    public bool Start_Intro2()
    {
        GameObject prefab = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/Panel_SingleLeagueIntro2");
        GameObject panel = GameObject.Instantiate(prefab) as GameObject;
        panel.transform.parent = SingleLeageRoot;
        panel.transform.localPosition = new Vector3(0, 0, -20);
        panel.transform.localScale = Vector3.one;
        panel.transform.localRotation = Quaternion.identity;
        SingleLeagueIntro2 script = panel.GetComponent<SingleLeagueIntro2>();
        script.scene = this;
        script.Open();

        return true;
    }

    public void onClick_SingleLeagueIntro2_OK()
    {
        // After intro 2, intro 4 plays if it has anything to show; otherwise the popup chain
        // resumes.
        leagueIntro2Panel.SetActive(false);

        if (!Start_Intro4())
            ShowPopups();
    }

    public bool Start_Intro3()
    {
        // Setting this key first keeps Start_Intro from choosing intro 3 again.
        // mySingleLeagueGrade indexes gradeText, shieldAtlasName and shieldName below and must be
        // 0 to 4.
        PlayerPrefs.SetInt("$" + GameManager.Instance.myTeamName + "SingleLeagueFirstRound", 1);



        leagueIntro3Panel.SetActive(true);
        // The sprite name uses the grade plus one; grade 2, for example, gives
        // Intro01_Sub_String03.
        spr_LeagueIntro3_gradeText1.spriteName = string.Format("Intro01_Sub_String0{0}", GameManager.Instance.mySingleLeagueGrade + 1);
        Debug.Log("인트로3 : 현재 등급" + GameManager.Instance.mySingleLeagueGrade);
        spr_LeagueIntro3_gradeText2.spriteName = gradeText[GameManager.Instance.mySingleLeagueGrade];
        

        spr_LeagueIntro3_gradeText1.MakePixelPerfect();
        spr_LeagueIntro3_gradeText2.MakePixelPerfect();


        GameObject prefab = Resource.Load<GameObject>("Graphic/UI/UI_Main/NEW_SingleLeague/" + shieldAtlasName[GameManager.Instance.mySingleLeagueGrade]);

        if (prefab != null)
        {
            UIAtlas _atlas = prefab.GetComponent<UIAtlas>();

            if (_atlas != null)
            {
                spr_LeagueIntro3_gradeShield.atlas = _atlas;
                spr_LeagueIntro3_gradeShield.spriteName = shieldName[GameManager.Instance.mySingleLeagueGrade];
                spr_LeagueIntro3_gradeShield.MakePixelPerfect();

                var scale = spr_LeagueIntro3_gradeShield.gameObject.transform.localScale;
                // The shield is enlarged by 1.25 after MakePixelPerfect has set its base size.
                spr_LeagueIntro3_gradeShield.gameObject.transform.localScale = new Vector3(scale.x * 1.25f, scale.y * 1.25f, scale.z);
            }
        }

        Vector3 tmp1 = spr_LeagueIntro3_gradeText1.transform.localPosition;
        Vector3 tmp2 = spr_LeagueIntro3_gradeText1_1.transform.localPosition;
        Vector3 tmp3 = spr_LeagueIntro3_gradeText1_2.transform.localPosition;
        Vector3 tmp1Scale = spr_LeagueIntro3_gradeText1.transform.localScale;
        Vector3 tmp2Scale = spr_LeagueIntro3_gradeText1_1.transform.localScale;
        Vector3 tmp3Scale = spr_LeagueIntro3_gradeText1_2.transform.localScale;

        // Centres the three first-row sprites around x = 0, using their x scales as widths. With
        // widths 100, 60 and 80 the row spans 240, so the sprites sit at -120, -20 and 40. The
        // round label goes 166 units right of the second sprite's start, here at 146.
        float sIntro3_first = -((tmp1Scale.x + tmp2Scale.x + tmp3Scale.x) / 2);

        spr_LeagueIntro3_gradeText1.transform.localPosition = new Vector3(sIntro3_first, tmp1.y, tmp1.z);
        spr_LeagueIntro3_gradeText1_1.transform.localPosition = new Vector3(sIntro3_first + tmp1Scale.x, tmp2.y, tmp2.z);
        spr_LeagueIntro3_gradeText1_2.transform.localPosition = new Vector3(sIntro3_first + tmp1Scale.x + tmp2Scale.x, tmp3.y, tmp3.z);

        Vector3 tableRound = label_LeagueIntro3_totalRound.transform.localPosition;
        label_LeagueIntro3_totalRound.transform.localPosition = new Vector3(sIntro3_first + tmp1Scale.x + 166, tableRound.y, tableRound.z);



        Vector3 tmp4 = spr_LeagueIntro3_gradeText2.transform.localPosition;
        Vector3 tmp5 = spr_LeagueIntro3_gradeText2_1.transform.localPosition;
        Vector3 tmp4Scale = spr_LeagueIntro3_gradeText2.transform.localScale;
        Vector3 tmp5Scale = spr_LeagueIntro3_gradeText2_1.transform.localScale;

        // The second row is centred the same way: widths 150 and 50 give positions -100 and 50.
        float sIntro3_second = -((tmp4Scale.x + tmp5Scale.x) / 2);

        spr_LeagueIntro3_gradeText2.transform.localPosition = new Vector3(sIntro3_second, tmp4.y, tmp4.z);
        spr_LeagueIntro3_gradeText2_1.transform.localPosition = new Vector3(sIntro3_second + tmp4Scale.x, tmp5.y, tmp5.z);


        label_LeagueIntro3_totalRound.text = string.Format("{0}", GameManager.Instance.singleLeagueMatchScheduleList.Count);


        return true;
    }

    public void onClick_SingleLeagueIntro3_OK()
    {
        leagueIntro3Panel.SetActive(false);

        ShowPopups();
    }

    //인트로4 관련..
    public bool Start_Intro4()
    {
        // Takes the grade and year snapshot that every intro-4 helper reads. The intro-4 key is
        // set before the rookie year-one exit, so Start_Intro will not ask again this season. A
        // grade rise and a year rise both arrange the shields and run the year progress animation.
        // With neither, the shields are shown with a restart message for the same grade and year
        // instead.
        RenewalVariableGradeYear();
        PlayerPrefs.SetInt("$" + GameManager.Instance.myTeamName + "SingleLeagueFirstRound4", 1);

        // For rookie year one nothing is shown, and returning false lets the caller continue with
        // other popups.
        if (curGrade == 0 && curYear == 1)              //루키 1년차일 경우
            return false;

        // The animator must be taken from slot 2 before Set_GradeShield, which clears its
        // controller.
        effect_shiledAimator = intro4_subPanel[2].GetComponent<Animator>();
        SetRunAnimation();


        bool GradeUp = false;
        bool YearUp = false;

        if (curGrade > preGrade)
            GradeUp = true;
        else if (curYear > preYear)
            YearUp = true;

        if (GradeUp == true)
        {
            leagueIntro4Panel.SetActive(true);
            Set_GradeShield();
            IncreaseYear();
            Debug.Log("Start_Intro4() : 리그등급업!");
        }
        else if (GradeUp == false && YearUp == true)
        {
            leagueIntro4Panel.SetActive(true);
            Set_GradeShield();
            IncreaseYear();
            Debug.Log("Start_Intro4() : 년차업!");
        }
        else if (GradeUp == false && YearUp == false)
        {
            leagueIntro4Panel.SetActive(true);
            Set_GradeShield();
            SetRestartLeagueMessage();
            Debug.Log("Start_Intro4() : 리그 해당 연차 재시작");
        }

        return true;
    }

    public void onClick_SingleLeagueIntro4_OK()
    {
        leagueIntro4Panel.SetActive(false);

        ShowPopups();
    }
    /// <summary>
    /// Hides the progress bar, the year groups and the runner, leaving only the restart label
    /// visible.
    /// </summary>
    void SetRestartLeagueMessage()
    {
        ProgressBar_Obj.SetActive(false);
        YearValueObject[0].transform.parent.gameObject.SetActive(false);
        RunCharacter.SetActive(false);
        LeagueRestartObj.SetActive(true);
        SetRestartMessage();
    }

    void SetRestartMessage()
    {
        // League names are indexed by grade 0 to 4, and the label combines the name with the
        // current year.
        string[] LeagueName = {	GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._26), GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._27), GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._28),
            GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._29), GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._30) };
        LeagueRestartLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._31), LeagueName[GameManager.Instance.mySingleLeagueGrade], GameManager.Instance.mySingleLeagueYear);
    }
    void ShowYearCheckBoxEffect(GameObject CurrentYearObj)
    {
        // Spawns the dot effect beside the year check box at a fixed local offset, then turns the
        // box on.
        GameObject prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Panel_SingleLeagueIntro_Dot_EF");
        effect_YearUpObj = GameObject.Instantiate(prefab) as GameObject;
        effect_YearUpObj.name = "Panel_SingleLeagueIntro_Dot_EF";
        effect_YearUpObj.transform.parent = CurrentYearObj.transform.parent;
        effect_YearUpObj.transform.localPosition = new Vector3(75, 165, 0);
        effect_YearUpObj.transform.localScale = Vector3.one;

        CurrentYearObj.SetActive(true);
    }

    void SetLeagueUpEffect()
    {
        // Prepares the shield effect object under slot 2 once and keeps it hidden until
        // ShowLeagueUpEffect turns it on. The animator controller is cleared, so nothing plays
        // before then.
        effect_shiledAimator.runtimeAnimatorController = null;

        if (effect_ShieldObj == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Panel_SingleLeagueIntro_EF");
            effect_ShieldObj = GameObject.Instantiate(prefab) as GameObject;
            effect_ShieldObj.name = "Panel_SingleLeagueIntro_EF";
            effect_ShieldObj.transform.parent = intro4_subPanel[2].transform;
            effect_ShieldObj.transform.localPosition = Vector3.zero;
            effect_ShieldObj.transform.localScale = Vector3.one;
        }

        effect_ShieldObj.SetActive(false);
    }

    void ShowLeagueUpEffect()
    {
        // Assigns the controller and restarts the Panel_Next state from its beginning.
        effect_ShieldObj.SetActive(true);
        effect_shiledAimator.runtimeAnimatorController = effect_ShieldCtrl;
        effect_shiledAimator.Play("Panel_Next", 0, 0.0f);
    }
    UIAtlas Get_ShieldAtlas(int grade)
    {
        // Logs and returns null when the atlas prefab is missing; grade must be 0 to 4 to index
        // shieldAtlasName.
        GameObject prefab = Resource.Load<GameObject>("Graphic/UI/UI_Main/NEW_SingleLeague/" + shieldAtlasName[grade]);

        if (prefab != null)
        {
            UIAtlas _atlas = prefab.GetComponent<UIAtlas>();
            return _atlas;
        }

        Debug.Log("Get_ShieldAtlas() Return Null");
        return null;
    }
    bool Set_GradeShield()          //각 연차도 UI.
    {
        // Fills four shield slots with the grades curGrade - 2, curGrade - 1, curGrade and
        // curGrade + 1, hiding any slot whose grade falls below 0 or above superstar. At grade 1,
        // for example, slot 0 hides and slots 1 to 3 show rookie, amateur and pro; at grade 4,
        // slot 3 hides. The year digits hidden here are shown later by SetShieldYear.
        yearValue1_spr.gameObject.SetActive(false);
        yearValue2_spr.gameObject.SetActive(false);
        Panel_Next_YearLevelTextObject.SetActive(false);

        // 이전 등급
        int grade = curGrade - 2;
        Debug.Log("PREVIUS : " + grade);

        if (grade >= 0)
        {
            intro4_subPanel[0].SetActive(true);
            SpriteShield[0].atlas = Get_ShieldAtlas(grade);
            SpriteShield[0].spriteName = shieldName[grade];
            SpriteShield[0].MakePixelPerfect();
        }
        else
        {
            intro4_subPanel[0].SetActive(false);
        }

        // 현재 등급
        grade = curGrade - 1;
        Debug.Log("CURRENT : " + grade);

        if (grade >= 0)
        {
            intro4_subPanel[1].SetActive(true);
            SpriteShield[1].atlas = Get_ShieldAtlas(grade);
            SpriteShield[1].spriteName = shieldName[grade];
            SpriteShield[1].MakePixelPerfect();
        }
        else
        {
            intro4_subPanel[1].SetActive(false);
        }

        // 다음 등급
        grade = curGrade;
        Debug.Log("NEXT1 : " + grade);

        if (grade <= (int)LeagueGrade.GRADE_SUPERSTAR)
        {
            intro4_subPanel[2].SetActive(true);
            SpriteShield[2].atlas = Get_ShieldAtlas(grade);
            SpriteShield[2].spriteName = shieldName[grade];
            SpriteShield[2].MakePixelPerfect();
        }
        else
        {
            intro4_subPanel[2].SetActive(false);
        }

        // 다음다음 등급
        grade = curGrade + 1;
        Debug.Log("NEXT2 : " + grade);

        if (grade <= (int)LeagueGrade.GRADE_SUPERSTAR)
        {
            intro4_subPanel[3].SetActive(true);
            SpriteShield[3].atlas = Get_ShieldAtlas(grade);
            SpriteShield[3].spriteName = shieldName[grade];
            SpriteShield[3].MakePixelPerfect();
        }
        else
        {
            intro4_subPanel[3].SetActive(false);
        }

        // With no grade change, or at grade 0, each slot's scale and position tweens start at
        // their end values. The alphas are fixed at 0, 0.5, 1 and 0.5, so the shields appear
        // without moving.
        if (curGrade == preGrade || curGrade == 0)
        {
            intro4_subPanel[0].GetComponent<TweenScale>().from = intro4_subPanel[0].GetComponent<TweenScale>().to;
            intro4_subPanel[1].GetComponent<TweenScale>().from = intro4_subPanel[1].GetComponent<TweenScale>().to;
            intro4_subPanel[2].GetComponent<TweenScale>().from = intro4_subPanel[2].GetComponent<TweenScale>().to;
            intro4_subPanel[3].GetComponent<TweenScale>().from = intro4_subPanel[3].GetComponent<TweenScale>().to;

            intro4_subPanel[0].GetComponent<TweenPosition>().from = intro4_subPanel[0].GetComponent<TweenPosition>().to;
            intro4_subPanel[1].GetComponent<TweenPosition>().from = intro4_subPanel[1].GetComponent<TweenPosition>().to;
            intro4_subPanel[2].GetComponent<TweenPosition>().from = intro4_subPanel[2].GetComponent<TweenPosition>().to;
            intro4_subPanel[3].GetComponent<TweenPosition>().from = intro4_subPanel[3].GetComponent<TweenPosition>().to;

            intro4_subPanel[0].GetComponent<TweenAlpha>().from = intro4_subPanel[0].GetComponent<TweenAlpha>().to = 0.0f;
            intro4_subPanel[1].GetComponent<TweenAlpha>().from = intro4_subPanel[1].GetComponent<TweenAlpha>().to = 0.5f;
            intro4_subPanel[2].GetComponent<TweenAlpha>().from = intro4_subPanel[2].GetComponent<TweenAlpha>().to = 1.0f;
            intro4_subPanel[3].GetComponent<TweenAlpha>().from = intro4_subPanel[3].GetComponent<TweenAlpha>().to = 0.5f;
        }

        effect_shiledAimator.runtimeAnimatorController = null;

        // On a grade rise all four slots stay visible for the tweens and true is returned.
        // Otherwise the shield effect is prepared and only the slot 2 shield, the current grade,
        // remains.
        if (curGrade > preGrade)
            return true;

        SetLeagueUpEffect();

        for (int i = 0; i < 4; ++i)
        {
            if (i == 2) intro4_subPanel[i].SetActive(true);
            else intro4_subPanel[i].SetActive(false);
        }

        return false;
    }
    void IncreaseYear()
    {
        // The check boxes are set first, so CurrnetGradeObject exists before the progress bar's
        // completion callback reads it.
        SetYearCheckBox();
        ProgressBarMove();
    }
    void SetYearCheckBox()
    {
        // Shows the year group of the current grade and turns on the boxes of completed years
        // only. For an amateur in year 3, maxYear is 3, boxes 0 and 1 are on, and box 2 stays off
        // until SetYearCurrentCheckBox lights it. Grades outside 0 to 4 give maxYear 0.
        int maxYear = 0;

        switch (curGrade)
        {
            case 0: maxYear = yearMaxRookie;        break;
            case 1: maxYear = yearMaxAmateur;       break;
            case 2: maxYear = yearMaxPro;           break;
            case 3: maxYear = yearMaxAllStar;       break;
            case 4: maxYear = yearMaxSuperStar;     break;
        }

        for (int i = 0; i < 5; ++i)
        {
            if (i == curGrade)  YearValueObject[i].SetActive(true);
            else YearValueObject[i].SetActive(false);
        }

        CurrnetGradeObject = new GameObject[maxYear];

        switch (curGrade)
        {
            case 0: CurrnetGradeObject = RookieYearObject;        break;
            case 1: CurrnetGradeObject = AmateurYearObject;       break;
            case 2: CurrnetGradeObject = ProYearObject;           break;
            case 3: CurrnetGradeObject = AllStarObject;           break;
            case 4: CurrnetGradeObject = SuperStarObject;         break;
        }

        for (int i = 0; i < maxYear; ++i)
        {
            if (i < (curYear - 1)) CurrnetGradeObject[i].SetActive(true);
            else CurrnetGradeObject[i].SetActive(false);
        }
    }
    void SetYearCurrentCheckBox()
    {
        // curYear must be at least 1 and no more than the grade's year count, or the index falls
        // outside the box array.
        ShowYearCheckBoxEffect(CurrnetGradeObject[curYear - 1]);
    }
    void SetShieldYear()
    {
        // Splits the year into digits, with yearMaxSuperStar as base 10. Year 12 puts ones digit 2
        // in yearValue1_spr and tens digit 1 in yearValue2_spr, while year 7 shows only the single
        // digit 7.
        int nFront = curYear % yearMaxSuperStar;
        int nBack = curYear / yearMaxSuperStar;

        if (curYear >= yearMaxSuperStar)
        {
            yearValue1_spr.gameObject.SetActive(true);
            yearValue2_spr.gameObject.SetActive(true);
            yearValue1_spr.spriteName = "Intro01_Count" + nFront;
            yearValue2_spr.spriteName = "Intro01_Count" + nBack;

            yearValue1_spr.MakePixelPerfect();
            yearValue2_spr.MakePixelPerfect();
        }
        else
        {
            yearValue2_spr.gameObject.SetActive(false);
            yearValue1_spr.gameObject.SetActive(true);
            yearValue1_spr.spriteName = "Intro01_Count" + nFront;
            yearValue1_spr.MakePixelPerfect();
        }
        Panel_Next_YearLevelTextObject.SetActive(true);
    }

    bool ProgressBarMove()
    {
        // Moves the runner from x -380 to 400 and grows the bar's right side to an x scale of 815,
        // both over two seconds. iTween calls the completion methods on this object by name, so
        // RunCharactreComplete and ProgressBarComplete must keep their exact spelling.
        RunCharacter.transform.localPosition = new Vector3(-380, -183, 0);
        iTween.MoveTo(RunCharacter.gameObject, iTween.Hash("islocal", true, "x", 400.0f, "time", 2.0f, "oncomplete", "RunCharactreComplete", "oncompletetarget", gameObject));
        iTween.ScaleTo(spr_ProgressBarRightSide.gameObject, iTween.Hash("islocal", true, "x", 815.0f, "time", 2.0f, "oncomplete", "ProgressBarComplete", "oncompletetarget", gameObject));
        return true;
    }

    IEnumerator RunCharaterFadeOut()
    {
        // Lowers alpha by 5/255, about 0.02, each frame, so a fully opaque runner fades out in
        // roughly 51 frames.
        UISprite ChaSprite = RunCharacter.GetComponent<UISprite>();
        while (ChaSprite.color.a > 0.0f)
        {
            ChaSprite.color -= new Color32(0, 0, 0, 5);
            yield return 0;
        }
    }

    void RunCharactreComplete()
    {
        Debug.Log("캐릭터 움직임 완료");
        StartCoroutine("RunCharaterFadeOut");
    }

    void ProgressBarComplete()
    {
        // Lights the current year box. When the grade is unchanged it also plays the shield effect
        // and shows the year digits. That path relies on SetLeagueUpEffect having run in
        // Set_GradeShield, which happens whenever curGrade is not above preGrade. The panel then
        // closes itself two seconds later through AutoExitPanelIntro4, which is started by name.
        Debug.Log("프로그래스 바 완료");
        SetYearCurrentCheckBox();
        if (curGrade == preGrade)
        {
            ShowLeagueUpEffect();
            SetShieldYear();
        }
        StartCoroutine("AutoExitPanelIntro4");
    }

    IEnumerator AutoExitPanelIntro4()
    {
        // Closing through the OK handler also resumes the popup chain.
        yield return new WaitForSeconds(2.0f);

        onClick_SingleLeagueIntro4_OK();
    }

    void SetRunAnimation()
    {
        // Fills the first ten RunAnimStr entries with the frame names Load_Run_01_80Scale to
        // Load_Run_10_80Scale, so the array needs at least ten slots.
        for (int i = 0; i < yearMaxSuperStar; ++i)
        {
            if (i < 9) RunAnimStr[i] = "Load_Run_0" + (i + 1) + "_80Scale";
            else if (i == 9) RunAnimStr[i] = "Load_Run_10_80Scale";
        }
        RunCharacter.transform.GetComponent<UISprite>().SetAnim(RunAnimStr, 0.05f);
        RunCharacter.SetActive(true);
    }
    int Get_GradeMaxYear(int Grade)
    {
        // Returns the same year counts as the yearMax constants, and 0 for any other grade.
        switch (Grade)
        {
            case 0:     return 1;
            case 1:     return 3;
            case 2:     return 4;
            case 3:     return 5;
            case 4:     return yearMaxSuperStar;
            default:    return 0;
        }
    }
    void RenewalVariableGradeYear()
    {
        // Copies the current and previous grade and year from GameManager into the intro-4 fields.
        curGrade = GameManager.Instance.mySingleLeagueGrade;
        preGrade = GameManager.Instance.myPreviousSingleLeagueGrade;
        curYear = GameManager.Instance.mySingleLeagueYear;
        preYear = GameManager.Instance.myPreviousSingleLeagueYear;
    }

    public void onClick_Close_TeamRecord()
    {
        // Resets the tab sprites to the team-history look for the next time the panel opens.
        teamRecordPanel.SetActive(false);
        tab_TeamHistory_Background.spriteName = "TeamRecord_b_on2";
        tab_PlayerRecord_Background.spriteName = "TeamRecord_tab_b_off2";
        tab_LeagueBest_Background.spriteName = "TeamRecord_tab_b_off2";
    }

    public void onTab_PlayerRecord()
    {
        eTeamRecordTab = TeamRecord_Tab.PLAYER_RECORD;
        teamRecord_PlayerRecordPanel.SetActive(true);
        teamRecord_LeagueBestPanel.SetActive(false);
        teamRecord_TeamHistoryPanel.SetActive(false);

        objGroup_PlayerRecord.SetActive(true);
        objGroup_LeagueBest.SetActive(false);
        objNoLeagueBest.SetActive(false);

        tab_TeamHistory_Background.spriteName = "TeamRecord_tab_b_off2";
        tab_PlayerRecord_Background.spriteName = "TeamRecord_b_on2";
        tab_LeagueBest_Background.spriteName = "TeamRecord_tab_b_off2";
    }

    public void onTab_LeagueBest()
    {
        eTeamRecordTab = TeamRecord_Tab.LEAGUE_BEST;
        teamRecord_PlayerRecordPanel.SetActive(false);
        teamRecord_TeamHistoryPanel.SetActive(false);

        objGroup_PlayerRecord.SetActive(false);
        objGroup_LeagueBest.SetActive(true);

        // At round 1 or below, the empty-state object shows in place of the best panel.
        if (GameManager.Instance.mySingleLeagueRound <= 1)
        {
            objNoLeagueBest.SetActive(true);
            teamRecord_LeagueBestPanel.SetActive(false);
        }
        else
        {
            objNoLeagueBest.SetActive(false);
            teamRecord_LeagueBestPanel.SetActive(true);
        }

        tab_TeamHistory_Background.spriteName = "TeamRecord_tab_b_off2";
        tab_PlayerRecord_Background.spriteName = "TeamRecord_tab_b_off2";
        tab_LeagueBest_Background.spriteName = "TeamRecord_b_on2";
    }

    public void onTab_TeamHistory()
    {
        // Also re-applies the history grid offset for the current grade and year.
        eTeamRecordTab = TeamRecord_Tab.TEAM_HISTORY;
        teamRecord_PlayerRecordPanel.SetActive(false);
        teamRecord_LeagueBestPanel.SetActive(false);
        teamRecord_TeamHistoryPanel.SetActive(true);

        objGroup_PlayerRecord.SetActive(false);
        objGroup_LeagueBest.SetActive(false);
        objNoLeagueBest.SetActive(false);

        tab_TeamHistory_Background.spriteName = "TeamRecord_b_on2";
        tab_PlayerRecord_Background.spriteName = "TeamRecord_tab_b_off2";
        tab_LeagueBest_Background.spriteName = "TeamRecord_tab_b_off2";

        resetTeamHistoryGridPos();
    }

    public void updateTeamRecord()
    {
        // Both update helpers only switch tabs: updateTeamRecord selects the history tab, and
        // updateTeamRanking selects the league-best tab.
        onTab_TeamHistory();
    }

    public void updateTeamRanking()
    {
        onTab_LeagueBest();
    }

    public void onClick_Close_TeamInfo()
    {
        teamInfoPanel.SetActive(false);
    }

    public void updateVsTeamInfo(int vsTeamIndex, string keyPlayerName)
    {
        // Looks up the opponent in the ranking list and shows its list position plus one as its
        // rank, so the list order must be rank order. Nothing changes when the team index is
        // absent.
        List<SINGLE_TEAM_RECORD> ranks = GameManager.Instance.singleLeagueTeamRankingList;

        for (int i = 0; i < ranks.Count; ++i)
        {
            SINGLE_TEAM_RECORD rank = ranks[i];

            if (vsTeamIndex == rank.m_nTeamIndex)
            {
                GameManager.SingleLeagueTeamTable vsTeamInfo = GameManager.Instance.GetSingleLeagueTeamTable(vsTeamIndex);

                label_vsRank.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._32), i + 1);
                label_vsRecord.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._33), rank.m_tMatchRecord.m_nWinCount,
                    rank.m_tMatchRecord.m_nDrawCount, rank.m_tMatchRecord.m_nLoseCount);
                label_vsScore.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._34), rank.m_tMatchRecord.m_nWinPoint);
                label_vsTeamName.text = vsTeamInfo.teamName;

                GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(vsTeamInfo.markName);
                if (emblem != null)
                {
                    spr_vsTeamEmlem.spriteName = string.Format("emblem_{0}", emblem.sprite_number);
                }

                break;
            }
        }
    }

    public void SetWaiting(bool bActive)
    {
        // Called with true before a request and with false when its reply arrives.
        waitingPanel.SetActive(bActive);
    }

    public void resetTeamHistoryGridPos()
    {
        // 내 numberOfItems가 15개
        int curOffset = 0;
        if (GameManager.Instance.mySingleLeagueGrade > (int)LeagueGrade.GRADE_ROOKIE)
        {
            curOffset += 1;
        }
        else if (GameManager.Instance.mySingleLeagueGrade == (int)LeagueGrade.GRADE_ROOKIE)
        {
            curOffset += GameManager.Instance.mySingleLeagueYear;
        }

        if (GameManager.Instance.mySingleLeagueGrade > (int)LeagueGrade.GRADE_AMATEUR)
        {
            curOffset += yearMaxAmateur;
        }
        else if (GameManager.Instance.mySingleLeagueGrade == (int)LeagueGrade.GRADE_AMATEUR)
        {
            curOffset += GameManager.Instance.mySingleLeagueYear;
        }

        if (GameManager.Instance.mySingleLeagueGrade > (int)LeagueGrade.GRADE_PRO)
        {
            curOffset += yearMaxPro;
        }
        else if (GameManager.Instance.mySingleLeagueGrade == (int)LeagueGrade.GRADE_PRO)
        {
            curOffset += GameManager.Instance.mySingleLeagueYear;
        }

        if (GameManager.Instance.mySingleLeagueGrade > (int)LeagueGrade.GRADE_ALLSTAR)
        {
            curOffset += yearMaxAllStar;
        }
        else if (GameManager.Instance.mySingleLeagueGrade == (int)LeagueGrade.GRADE_ALLSTAR)
        {
            curOffset += GameManager.Instance.mySingleLeagueYear;
        }

        if (GameManager.Instance.mySingleLeagueGrade > (int)LeagueGrade.GRADE_SUPERSTAR)
        {
            curOffset += yearMaxSuperStar;
        }
        else if (GameManager.Instance.mySingleLeagueGrade == (int)LeagueGrade.GRADE_SUPERSTAR)
        {
            curOffset += GameManager.Instance.mySingleLeagueYear;
        }

        curOffset = 15 - curOffset;
        if (curOffset > 0 && historyGrid)
        {
            historyGrid.transform.localPosition = new Vector3(historyGridOriPos.x , historyGridOriPos.y + curOffset * 55.0f + 27.5f,
                    historyGridOriPos.z);
        }
    }

    public void ShowBuyingRandomBoostItemPopup()
    {
        // On first use, builds the two roulette effects over the random item slots and the
        // purchase popup, both under this object's parent. It then opens the popup with the
        // current price, the request and result callbacks, and the two effects.
        if(randomItemEffect1 == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Booster_Rouletteitem");
            if (prefab != null)
            {
                randomItemEffect1 = (GameObject)Instantiate(prefab);
                randomItemEffect1.transform.parent = gameObject.transform.parent;
                randomItemEffect1.transform.localPosition = new Vector3(304.5517f, -138.2606f, 0f);
                randomItemEffect1.transform.localScale = Vector3.one;
                randomItemEffect1.transform.localRotation = Quaternion.identity;
                randomItemEffect1.SetActive(false);

                randomItemEffect2 = (GameObject)Instantiate(prefab);
                randomItemEffect2.transform.parent = gameObject.transform.parent;
                randomItemEffect2.transform.localPosition = new Vector3(428.5995f, -138.2606f, 0f);
                randomItemEffect2.transform.localScale = Vector3.one;
                randomItemEffect2.transform.localRotation = Quaternion.identity;
                randomItemEffect2.SetActive(false);
            }
        }

        if (buyingRandBoostItemPanel == null )
        {
            buyingRandBoostItemPanel = (GameObject)Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/BuyRandomBoostPopupPanel"), Vector3.zero, Quaternion.identity);
            if (buyingRandBoostItemPanel != null)
            {
                buyingRandBoostItemPanel.transform.parent = gameObject.transform.parent;
                buyingRandBoostItemPanel.transform.localPosition = Vector3.zero;
                buyingRandBoostItemPanel.transform.localScale = Vector3.one;
            }
        }

        BuyRandomBoostPopup popup = buyingRandBoostItemPanel.GetComponent<BuyRandomBoostPopup>();
        popup.OpenPopup(GameManager.Instance.singleLeagueRandomBoostItemPrice,
            BuyingRandomItemRequest, BuyingRandItemResult, randomItemEffect1, randomItemEffect2);
    }

    void EndMovePriceLabel()
    {

    }

    void BuyingRandomItemRequest()
    {

    }

	public void BuyingRandItemResult()
	{
		// After a purchase, the random slots and the top bar are refreshed from GameManager.
		UpdateRandBoostItem();
        GameManager.Instance.UpdateTopBar();
    }

    void test_ranking()
    {
    }

    void test_schedule()
    {
    }

    public bool Check_SpecialLeagueOpenCondition()
    {
        // Opens the special-league popup once per team, and only when combined single and battle
        // league games equal exactly 5. At 4 or 6 nothing happens, and the PlayerPrefs key stops
        // the popup from repeating.
        int total = GameManager.Instance.myTotalSingleLeagueGameCount.v +
            GameManager.Instance.myTotalBattleLeagueGameCount.v;

        if ((PlayerPrefs.GetInt("$" + GameManager.Instance.myTeamName + "SpecialLeagueOpen", 0) == 0) && (total == 5))
        {
            PlayerPrefs.SetInt("$" + GameManager.Instance.myTeamName + "SpecialLeagueOpen", 1);
            Show_SpecialLeagueOpenPopup();
            return true;
        }
        else
        {
            return false;
        }
    }
    public void Show_SpecialLeagueOpenPopup()
    {
        specialLeagueOpenPanel.SetActive(true);
    }

    public void onClick_SpecialLeagueOpenOK()
    {
        // The OK button leaves for the special league scene.
        specialLeagueOpenPanel.SetActive(false);
        GameManager.Instance.EnterToSpecialLeagueScene();
    }

    public void onClick_SpecialLeagueOpenCancel()
    {
        specialLeagueOpenPanel.SetActive(false);
    }

    public void ShowCostLimitPopup()
    {
        // Creates the over-cost popup on first use and reuses it afterwards; the label shows the
        // current team cost against the limit.
        if (costLimitPopup == null)
        {
            costLimitPopup = (GameObject)Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/OverCostPanel"), Vector3.zero, Quaternion.identity);

            if (costLimitPopup != null)
            {
                costLimitPopup.transform.parent = gameObject.transform.parent;
                costLimitPopup.transform.localPosition = Vector3.zero;
                costLimitPopup.transform.localScale = Vector3.one;
            }
        }

        OverCostPopup popup = costLimitPopup.GetComponent<OverCostPopup>();
        popup.OpenPopup();
        popup.costLabel.text = string.Format("({0}/{1}", GameManager.Instance.GetCurrentMyPlayerTotalCost(), GameManager.Instance.myLimitCost.v);
    }

    public void ShowSocialCountDeficitPopup()
    {
        // Creates the social-count popup on first use and reuses it afterwards.
        if (socialCountDeficitPopup == null)
        {
            socialCountDeficitPopup = (GameObject)Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/SocialCountDeficitPopupPanel"), Vector3.zero, Quaternion.identity);

            if (socialCountDeficitPopup != null)
            {
                socialCountDeficitPopup.transform.parent = gameObject.transform.parent;
                socialCountDeficitPopup.transform.localPosition = Vector3.zero;
                socialCountDeficitPopup.transform.localScale = Vector3.one;
            }
        }

        SocialCountDeficitPopup popup = socialCountDeficitPopup.GetComponent<SocialCountDeficitPopup>();
        popup.OpenPopup();
    }


    public void LoadKatalkProfileTexture(string param, Texture2D texture)
    {
        // Unity's overloaded == treats a destroyed object as null, so an image that finishes
        // loading after this scene is gone is ignored.
        if (this == null) return;

        texture_KaTalk.mainTexture = texture;
    }

    public void ShowRewardView(bool bShow, int type)
    {

    }

    void OnClick_RewardPopup()
    {
        rewardPopup.SetActive(true);
    }

    public void Show_ResetAgain()
    {
        // The first reset, while singleLeagueResetCount is 0, is shown as costing 0. Later ones
        // show the table cost for the current grade and year.
        resetPopup2Panel.SetActive(true);
        GameManager.ResetChargeTable table = GameManager.Instance.GetResetChargeTable(GameManager.Instance.mySingleLeagueGrade, GameManager.Instance.mySingleLeagueYear);
        if (table != null)
        {
            if (GameManager.Instance.singleLeagueResetCount > 0)
            {
                resetCost.text = string.Format("{0}", table.cost);
            }
            else
            {
                resetCost.text = string.Format("{0}", 0);
            }
        }
    }

    public void onClick_Reset2Cancel()
    {
        resetPopup2Panel.SetActive(false);
    }

    public void onClick_Reset2Init()
    {
        // Closes the confirm popup, then either warns that cash is short or sends the reset
        // request. The cash check applies only once a reset has been used, matching the zero cost
        // shown by Show_ResetAgain.
        onClick_Reset2Cancel();

        GameManager.ResetChargeTable table = GameManager.Instance.GetResetChargeTable(GameManager.Instance.mySingleLeagueGrade, GameManager.Instance.mySingleLeagueYear);
        if (GameManager.Instance.singleLeagueResetCount > 0 && (int)GameManager.Instance.myCash < table.cost)
        {
            string normalPopupStr = string.Format(GameManager.Instance.GetLocalizationSystemTxt(LocalizeKey._35), table.league_name, table.cost);
            normalPopup.OpenPopup(normalPopupStr, string.Empty);
        }
        else
        {
            NetManager.Instance.SingleLeagueResetRequest(this.SingleLeagueReset_FromNet);
        }
    }

    public void SingleLeagueReset_FromNet(bool bSuccess, int resultValue)
    {
        // On success the league info is reset, the scene is re-entered and the reset count goes
        // up, so the next reset is charged.
        if (bSuccess)
        {
            GameManager.Instance.Reset_SingleLeagueInfo();
            GameManager.Instance.EnterToSingleLeagueScene();
            GameManager.Instance.singleLeagueResetCount++;
            Debug.Log("- 기록 리셋 성공 ");
        }
        else
        {
            Debug.Log("- 기록 리셋 실패");
        }
    }
}
