/*
 * Drives the game's main lobby screen. It fills the profile panel, puts "new" labels on menu
 * buttons, and routes each lobby button either to a game-mode scene or to a popup that is built
 * the first time it is needed. Start refreshes the display and then calls ShowPopups, a priority
 * chain that stops opening popups at the first check that reports one. Several popup close and
 * tutorial end callbacks call ShowPopups again, so queued notices appear one after another. Most
 * panels are loaded through Resource.Load, parented under mainRootAnchorParentObj and cached in a
 * field. A reference count keeps a scene collider object active across scene switches and server
 * round-trips, and PlayerPrefs keys prefixed with the team name remember button states and
 * once-a-day notices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using ChaGuPacketLib;

public class MainLobby : MonoBehaviour {
    /// <summary>
    /// All three are const strings, so the full unlock-effect path is the directory and the prefab
    /// name joined at compile time.
    /// </summary>
    public const string EFFECT_PREFAB_DIR = "Graphic/Effect/Prefab/";
    public const string UNLOCK_EFFECT_PREFAB = "Lobby_LockOpen_EF";
    public const string UNLOCK_EFFECT_PREFAB_PATH = EFFECT_PREFAB_DIR + UNLOCK_EFFECT_PREFAB;

    /// <summary>
    /// Public getter with a private setter; within this class only Awake writes it, setting it to
    /// false.
    /// </summary>
    public bool isPopupOpen { get; private set; }

    /// <summary>
    /// Profile widgets filled by UpdateMyInfo. Only one of the low and high team-power objects is
    /// active at a time, and the switch point is a power of 1000.
    /// </summary>
    public UITexture myProfileTexture;
    public UILabel myNickNameLabel;
    public UILabel myRecordLabel;
    public UISprite myEmblemSprite;
    public GameObject myTeamPowerDescription;
    public GameObject myTeamPowerObj_low;
    public GameObject myTeamPowerObj_high;
    public UILabel myTeamPowerLabel_low;
    public UILabel myTeamPowerLabel_high;

    /// <summary>
    /// Speech-balloon label whose text UpdateModelText picks from greetings, deck hints or tips.
    /// </summary>
    public UILabel modelBalloonLabel;

    public GameObject mainRootAnchorParentObj;

    /// <summary>
    /// Mode selection panel and the button that opens it. The timer child and its label show the
    /// battle-league countdown, and Update rewrites that text only while the timer object is
    /// active.
    /// </summary>
    public GameObject modeSelectPanel;
    public UISprite modeSelectPanel_bg;
    public Transform modeSelectBgHeightBottomPoint;
    private float modeSelectPanel_bgInitY;
    public GameObject modeSelectBtn;
    public GameObject modeSelectBtn_timer;
    public UILabel modeSelectBtn_timerTxt;

    /// <summary>
    /// Size of the easy-mode clear list, read once in InitGameModeSelectBtns. A mode button counts
    /// as unlocked when this value reaches the button's unlockCount.
    /// </summary>
    private int cupEasyModeClearCnt;
    /// <summary>
    /// Used from index 1. Index 1 is friendly match, 2 is battle league and 3 is special league,
    /// matching the PlayerPrefs keys in LoadGameModeValue and the click handlers below. The unlock
    /// loops start at 1, so index 0 is not touched by them.
    /// </summary>
    public GameModeObject[] gameModeObjectBtns;

    public GameObject battleLeagueButton_timer;
    public UILabel battleLeagueButton_timerTxt;

    public GameObject shopButtonObj;
    public GameObject teamManagingButtonObj;

    /// <summary>
    /// Set to true by the mail, mission and friend badge updaters when they attach a label to an
    /// active button. UpdateSubMenuBtnNewEffect clears it before calling them and reads it
    /// afterwards.
    /// </summary>
    private bool bShowSubMenuBtnNewEffect = false;

    public GameObject subMenuBtn;
    public GameObject subMenuObj;
    public GameObject missionButtonObj;
    public GameObject achievementButtonObj;
    public GameObject achievementButtonObj_pc;
    public GameObject achievementButtonObj_android;
    public GameObject achievementButtonObj_ios;
    public GameObject postboxButtonObj;
    public GameObject friendButtonObj;
    public GameObject eventButtonObj;
    public GameObject attendenceButtonObj;
    public GameObject couponButtonObj;
    public GameObject cafeButtonObj;
	public GameObject cardBookButtonObj;
    public GameObject inactivityUserButtonObj;
    public UIButton GetTodayMaster_Button;

    public GameObject facebookButtonObj;

    /// <summary>
    /// Of these lock overlays, only multiGameLock is created in this class, by
    /// InitializeMultiGameButton. The end of the OPEN_COMPLETE tutorial hides it again.
    /// </summary>
    ModeLock battleLeagueLock;
    ModeLock specialLeagueLock;
    ModeLock goldengoalBattleLock;
    ModeLock multiGameLock;

    public UIButton transferBtn;
    public GameObject transferLockObj;
    public UILabel transferLockMsg;

    /// <summary>
    /// Reference count behind sceneColliderObj. IncreaseSceneLockRef and DecreaseSceneLockRef keep
    /// the object active while the count is above zero, so overlapping holders (the master-card
    /// request started in Awake, a scene transition) each give back only their own share.
    /// </summary>
    public GameObject sceneColliderObj;
    private int sceneColliderRef;

    public OverCostPopup overCostPopup;

    /// <summary>
    /// Lazily created panels. Each stays null until its open method loads the prefab; after that
    /// the same instance is reused.
    /// </summary>
    private OptionPanel optionPanel;
    private MailBoxPanel mailBoxPanel;
    private FriendCommunityPanel friendCommunityPanel;
    private MissionPanel missionPanel;
    private BasicMissionPopup basicMissionPopup;
    private AttendanceCalendarPanel attendanceCalendarPanel;
    private MonthlyAttendanceCalendarPanel monthlyAttendanceCalendarPanel;
    private VipAttendanceCalendarPanel vipAttendanceCalendarPanel;
    private InActivityUserRewardPopup inActivityUserRewardPopup;
    private InActivityUserAchievementPopup inActivityUserAchievementPopup;
    private GameObject comebackUserMainLobbyPopupObj;
    

    public GameObject EnteranceLimitPanel;
    public UILabel label_BattleCount;

    /// <summary>
    /// Records what the balloon showed last. 0 means nothing picked yet, 1000+k is good-condition
    /// hint text k, 2000+k is bad-position hint text k, 3000+k is upgrade hint text k, and 5000+k
    /// is tip number k. The count tracks how many picks in a row fell in the same family (hints or
    /// tips).
    /// </summary>
    private int modelTextType = 0;
    private int modelTextTypeCount = 0;

    /// <summary>
    /// Event banner panel; Load_Event1Image fills its texture and onClick_Event1OK hides it.
    /// </summary>
    public GameObject eventPanel;
    public UITexture texture_Event1;

    public GameObject reviewPopupPanelObj;

    private NormalPopup normalPopup;
    private EventPopup eventPopup;

    /// <summary>
    /// Bingo button state. The label object is cached by AttachNewLabelToBingoButton, and the popup
    /// is built on first open with its reward callback wired to OnReceiveBingoReward.
    /// </summary>
    public GameObject bingoButtonObj;
    public UISprite bingoCompleteSprite;
    private GameObject bingoButtonLabelObj;
    private BingoMissionPopup bingoMissionPopup;

    /// <summary>
    /// Holds the instantiated reward popup once CheckFixedChargeRewardPopup has created it; a null
    /// value makes that method load the prefab.
    /// </summary>
    public GameObject fixedChargeRewardPopupPrefabs;

    /// <summary>
    /// The VIP button and grade sprite are set in Start from configShowVip and the player's grade.
    /// </summary>
    public GameObject VIP_BtnObj;
    public GameObject VIP_InformationPanel;
    public UISprite spr_VIP_grade;

    /// <summary>
    /// Lobby button for added attendance rewards; its visibility and sprite are managed by
    /// UpdateNew_ComebackUserState.
    /// </summary>
    public GameObject new_comebackObj;
    public UISprite spr_new_comeback;
    AddedAttendanceRewardPanel addedAttendanceRewardPanel = null;

    /// <summary>
    /// reservedTutorial holds the lead-mode tutorial picked while the basic-mission popup shows a
    /// mission. It is started when that popup closes, and UNKNOWN means nothing is pending.
    /// </summary>
    private BattleLeagueModeSelectPanel battleLeagueModeSelectPanel;
    private SpecialLeagueModeSelectPanel specialLeagueModeSelectPanel;
    private Tutorial.Category reservedTutorial;
    private TutorialPlayerRewardPopup tutorialRewardSelectPopup;
    /// <summary>
    /// Set when an unlock effect or the super cup open tutorial wants the battle-league selection
    /// closed later. ShowPopups closes the panel on a pass where nothing else popped, and the end
    /// of the EVENT_MISSION tutorial clears the flag.
    /// </summary>
    private bool reserveCloseBattleMenu;
    /// <summary>
    /// Mission whose reward request is in flight. RequestBasicMissionResult uses it to mark that
    /// mission rewarded, and treats 3029 as the Facebook-link mission.
    /// </summary>
    private int requestedBasicMissionIndex;
    private MissionRewardPopup basicMissionRewardPopup;

    public UIButton multiGameButton;
    private MultiGameMainPanel multiGameMainPanel;
    /// <summary>
    /// Pending multiplayer invitation. InviteMultiGame fills the names and battle type and sets the
    /// flag; the shared normal popup's confirm or cancel handler then uses them once and clears the
    /// flag.
    /// </summary>
    private bool multiGameInvitePopup;
    private int multiGameBattleType;
    private string multiInviteTeamName = string.Empty;
    private string multiGameRoomMasterName = string.Empty;
    private string multiGameChallengerName = string.Empty;

    private GMEventPopup gmEventPopup;
    public GMEventTitleAniMgr gmEventTitleAniMgr;

    /// <summary>
    /// Chooses how the friendly popup's OK starts a match: FIND_TARGET requests any opponent, while
    /// APPOINT_TARGET challenges friendMatchTargetInfo.
    /// </summary>
    private FRIENDLY_POPUP_MODE friendlyPopupMode;
    private GameManager.MyFriendInfo friendMatchTargetInfo;
    public GameObject friendlyModePopup;
    private FriendlyModePanel friendlyModePanel;

    public AdPanel adPanel;
    private AchievementPopup achievementPopup;

    /// <summary>
    /// Collaboration UI, built on demand under this lobby's parent transform rather than under the
    /// anchor root.
    /// </summary>
    private CollaboSelection collaboSelection;
    private MonsterCollaboMenu monsterCollaboMenu;
    private GameObject monsterCollaboPointRewardPopupObj;
    private AnimationCollaboMenuPanel animationCollaboMenu;

    /// <summary>
    /// Registers this lobby with GameManager before any Start runs, then starts the special-day
    /// master card request. That request takes one scene-lock reference, which its result handler
    /// gives back.
    /// </summary>
    void Awake()
    {
        GameManager.Instance.mainLobby = this;

        isPopupOpen = false;
        
        LoadEffects();

        // The master-card button stays hidden until SpecialDayMasterCardInfoResult decides from
        // the server answer whether to show it.
        if (GetTodayMaster_Button != null)
            GetTodayMaster_Button.gameObject.SetActive(false);

        SpecialDayMasterCardInfoRequest();
    }

    void LoadEffects() {
        LabelEffect.Instance.LoadEffects();
    }

	/// <summary>
	/// Runs after every Awake. It hides the sub menu, prepares the mode buttons, refreshes labels
	/// and badges, starts the lobby music, places VIP and shop markers, and then runs the popup
	/// chain. The mode panel is opened automatically only when GameManager requested it, and the
	/// flag is cleared so that happens once.
	/// </summary>
	void Start()
    {
        subMenuObj.SetActive(false);

        InitGameModeSelectBtns();
        cardBookButtonObj.SetActive(GameManager.Instance.configShowPopup);

        UpdateMyInfo();
        UpdateSubMenuBtnNewEffect();
        UpdateAchievementCount();
        UpdateModelText();

        UpdateButtons();

        SoundManager.Instance.PlaySound(SoundManager.Concept.BACKGROUND_BGM_LOBBY, 0f, 1f);
        SoundManager.Instance.PlaySound(SoundManager.Concept.UI_TOUCH_S, 0f, 1f);

        CheckShopEvent();

        CheckMultiDeckEffect();

        // With VIP display on, the button is shown only for a grade above zero. The sprite name
        // puts the grade after a literal 0, so grade 3 gives Market02_VIP_Grade03.
        if (GameManager.Instance.configShowVip)
        {
            if (GameManager.Instance.VIPgrade.v > 0)
            {
                VIP_BtnObj.SetActive(true);
                spr_VIP_grade.spriteName = string.Format("Market02_VIP_Grade0{0}", GameManager.Instance.VIPgrade.v);
            }
        }
        else
        {
            VIP_BtnObj.SetActive(false);
            spr_VIP_grade.spriteName = string.Format("Market02_VIP_Grade0{0}", GameManager.Instance.VIPgrade.v);
        }

        if (VIP_InformationPanel != null)
            VIP_InformationPanel.SetActive(false);

        // Called after the badges and markers are in place.
        ShowPopups();

        // One-shot request from elsewhere to reopen the mode panel on arrival; clearing it
        // prevents a repeat on the next lobby load.
        if (GameManager.Instance.bMainlobby_AutoOpenGameModePanel)
        {
            ClickOpenModeSelectPanel();
            GameManager.Instance.bMainlobby_AutoOpenGameModePanel = false;
        }

        MissionManager.Instance.CheckAchievementComplete();
        GameManager.Instance.UpdateMyLeaderboardScore();

        // 20분 이상 지났다면 이벤트 리스트 받아와서 다시 셋팅
        TimeSpan timeSpan = GameManager.Instance.GetDateTimeNow() - GameManager.Instance.m_cLastEventUpdateTime;
        // Example: a last update 25 minutes ago gives TotalMinutes 25, so the loading panel opens
        // and AllEventRecordResult later closes it; at 19.9 minutes nothing is fetched.
        if(timeSpan.TotalMinutes >= 20)
        {
            SceneManager.Instance.OpenBaseLoadingPanel();
            NetManager.Instance.AllEventRecordRequest(AllEventRecordResult);
        }
	}

    /// <summary>
    /// Closes the loading panel whether or not the request succeeded, then resets the GM event
    /// title list.
    /// </summary>
    void AllEventRecordResult(bool bSuccess, int resultValue)
    {
        SceneManager.Instance.CloseBaseLoadingPanel();

        gmEventTitleAniMgr.ResetShowTitleList();
    }

    /// <summary>
    /// Restores the saved button states, then locks or opens buttons 1 and up by comparing the
    /// easy-mode clear count with each button's unlockCount. A locked button shows the open message
    /// from its mode-open table. If any opened button has not reached CLICKED, a small New label
    /// goes on the mode-select button.
    /// </summary>
    void InitGameModeSelectBtns() {
        modeSelectPanel.SetActive(true);
        
        LoadGameModeValue();

        cupEasyModeClearCnt = GameManager.Instance.m_cEasyModeClearInfoList.Count;

        bool needNewEffect = false;
        // Example: with 2 clears and unlockCount values 1, 3 and 5 for buttons 1 to 3, button 1
        // opens, while buttons 2 and 3 lock with the messages of mode-open tables 2 and 3.
        for(int i = 1; i < gameModeObjectBtns.Length; ++i) {
            if( cupEasyModeClearCnt < gameModeObjectBtns[i].unlockCount ) {
                GameManager.ModeopenRewardTable table;
                GameManager.Instance.GetModeopenRewardTable(i, out table);
                gameModeObjectBtns[i].LockButton(table.open_message);
            }
            else {
                gameModeObjectBtns[i].OpenButton();

                // STATE values are compared by their order in the enum, so any state before
                // CLICKED means this mode has not been pressed yet.
                if( gameModeObjectBtns[i].state < GameModeObject.STATE.CLICKED ) {
                    needNewEffect = true;
                }
            }
        }

        // 이적 시장 사용가능
        transferBtn.isEnabled = true;
        transferLockObj.gameObject.SetActive(false);

        // The label is placed by offset (160, 68) at 0.6 scale, relative to the mode-select
        // button.
        if(needNewEffect) {
            Vector3 scale = Vector3.one * 0.6f;
            Vector3 position = new Vector3(160,68);
            LabelEffect.AttachLabel(modeSelectBtn.transform, LabelEffect.LabelAnimation.NewMini, scale, position);
        }

        // Runs while the panel is still active and decides whether both countdown timer objects
        // are shown.
        CheckBattleLeagueDeadline();

        // The panel is active only for the duration of this setup, so the lobby opens with it
        // closed.
        modeSelectPanel.SetActive(false);
    }

    /// <summary>
    /// Reads the states of buttons 1 to 3. Keys begin with the team name, so each team on the
    /// device keeps its own progress. A missing key yields 0, the first STATE value.
    /// </summary>
    void LoadGameModeValue() {
        gameModeObjectBtns[1].state = (GameModeObject.STATE)PlayerPrefs.GetInt(GameManager.Instance.myTeamName + "friendlyModeBtnState", 0);
        gameModeObjectBtns[2].state = (GameModeObject.STATE)PlayerPrefs.GetInt(GameManager.Instance.myTeamName + "battleLeagueBtnState", 0);
        gameModeObjectBtns[3].state = (GameModeObject.STATE)PlayerPrefs.GetInt(GameManager.Instance.myTeamName + "specialLeagueBtnState", 0);
    }

    /// <summary>
    /// Writes all three states back together; it is called after any single state change.
    /// </summary>
    void SaveGameModeValue() {
        PlayerPrefs.SetInt(GameManager.Instance.myTeamName + "friendlyModeBtnState", (int)gameModeObjectBtns[1].state);
        PlayerPrefs.SetInt(GameManager.Instance.myTeamName + "battleLeagueBtnState", (int)gameModeObjectBtns[2].state);
        PlayerPrefs.SetInt(GameManager.Instance.myTeamName + "specialLeagueBtnState", (int)gameModeObjectBtns[3].state);
    }
    /// <summary>
    /// Clears the GameManager back-reference only if it still points at this lobby, so a newer
    /// lobby that registered itself in its own Awake is not unset. GameManager is not touched at
    /// all when destroyThis is set.
    /// </summary>
    void OnDestroy() {
        if (GameManager.destroyThis == false && GameManager.Instance.mainLobby == this) {
            GameManager.Instance.mainLobby = null;
        }
    }

    /// <summary>
    /// Every frame: if the bingo popup is open when the bingo clear period begins, a notice is
    /// shown and the popup is closed, so the check does not fire again until the popup is reopened.
    /// Then the countdown text is refreshed.
    /// </summary>
    void Update() {
        if (bingoMissionPopup != null && bingoMissionPopup.gameObject.activeSelf && GameManager.Instance.isBingoClearTime) {
            OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(1315), NormalPopup.ButtonsStyle.Ok);
            bingoMissionPopup.ClosePopup();
        }

        UpdateBattleLeagueTimer();
    }

    /// <summary>
    /// Formats the time until the next group battle-league date as HH:MM:SS, or Nd HH:MM:SS when at
    /// least a day remains. Example: 1 day 3 h 5 min 9 s gives "1d 03:05:09", and 7 minutes gives
    /// "00:07:00". Hours, minutes and seconds below 10 get a leading zero.
    /// </summary>
    void UpdateBattleLeagueTimer() {
        DateTime time = GameManager.Instance.GetDateTimeNow();
        DateTime endTime = GameManager.Instance.myGroupBattleLeagueNextDate;
        TimeSpan timeSpan = endTime - time;

        // Once the date has passed the span is negative, and both labels keep whatever text they
        // had.
        if (timeSpan < TimeSpan.Zero) {
            return;
        }

        int intDay = timeSpan.Days;
        string day = intDay.ToString();

        int intHour = timeSpan.Hours;
        string hour = intHour.ToString();
        if (intHour < 10) {
            hour = "0" + intHour;
        }

        int intMin = timeSpan.Minutes;
        string min = intMin.ToString();
        if (intMin < 10) {
            min = "0" + intMin;
        }

        int intSec = timeSpan.Seconds;
        string sec = intSec.ToString();
        if (intSec < 10) {
            sec = "0" + intSec;
        }

        string text;
        if (intDay < 1) {
            text = hour + ":" + min + ":" + sec;
        }
        else {
            text = day + "d " + hour + ":" + min + ":" + sec;
        }

        // Each label is written only while it is visible; the panel label also requires the mode
        // panel to be open.
        if (modeSelectBtn_timer.activeSelf) {
            modeSelectBtn_timerTxt.text = text;
        }
        if (modeSelectPanel.activeSelf && battleLeagueButton_timer.activeSelf) {
            battleLeagueButton_timerTxt.text = text;
        }
    }
    
    void UpdateButtons()
    {
        achievementButtonObj_pc.SetActive(false);
        achievementButtonObj_android.SetActive(false);
        achievementButtonObj_ios.SetActive(false);

        achievementButtonObj_android.SetActive(true);
    }

    bool InitializeBattleLeagueButton(bool didBalloonFloated) {
        return didBalloonFloated;
    }

    bool InitializeSpecialLeagueButton(bool didBalloonFloated) {
        return didBalloonFloated;
    }

    bool InitializeGoldengoalButton( bool didBalloonFloated ) {
        return didBalloonFloated;
    }

    /// <summary>
    /// The realtime-battle button is hidden when the config disables it, and enabled when
    /// multiplayer is unlocked. Otherwise it is disabled and a ModeLock overlay is created under
    /// the button's parent, requiring SUPERCUP, with its own collider offset and size.
    /// </summary>
    void InitializeMultiGameButton() {
        GameManager instance = GameManager.Instance;

        if (!instance.configShowMultiGame) {
            multiGameButton.gameObject.SetActive(false);
            return;
        }

        multiGameButton.gameObject.SetActive(true);

        // An unlocked state returns before any lock overlay is made, so multiGameLock stays null
        // in that case.
        if (instance.isMultiGameUnlocked) {
            multiGameButton.isEnabled = true;
            return;
        }

        multiGameButton.isEnabled = false;

        // The lock sits 200 units below the button's parent origin and uses the large main-lobby
        // lock style; autoHideBalloon is switched on for it.
        multiGameLock = GameUtils.CreateModeLock(multiGameButton.transform.parent, "multiGameLock");
        multiGameLock.transform.localPosition = new Vector3(0f, -200f, -5f);
        multiGameLock.lockType = ModeLock.LockType.MainLarge;
        multiGameLock.SetUnlockRequiremnet(ModeLock.Requirement.SUPERCUP);
        multiGameLock.SetCollider(new Vector3(0f, -51f), new Vector3(236f, 114f));
        multiGameLock.autoHideBalloon = true;
    }

	/// <summary>
	/// Opens the attendance calendar when the intro tutorial is finished (property -1) and a
	/// pending attendance reward is flagged. VIP players get the VIP calendar, others the monthly
	/// one. Returns true when a calendar was opened, which ends that ShowPopups pass.
	/// </summary>
	bool CheckAttendance()
	{
        if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) == -1 && GameManager.Instance.receiveAttendanceReward) {
            if (GameManager.Instance.VIPgrade.v > 0)
            {
                if( vipAttendanceCalendarPanel == null )
                {
                    GameObject attendanceCalendarPanelObj = Resource.Load<GameObject>("Prefabs/MainLobby/VipAttendancePanel");
                    if( attendanceCalendarPanelObj != null )
                    {
                        attendanceCalendarPanelObj = Instantiate(attendanceCalendarPanelObj) as GameObject;
                        vipAttendanceCalendarPanel = attendanceCalendarPanelObj.GetComponent<VipAttendanceCalendarPanel>();
                        vipAttendanceCalendarPanel.transform.parent = mainRootAnchorParentObj.transform;
                        vipAttendanceCalendarPanel.transform.localPosition = new Vector3(0f, 0f, -250f);
                        vipAttendanceCalendarPanel.transform.localScale = Vector3.one;
                        vipAttendanceCalendarPanel.transform.localRotation = Quaternion.identity;
                        vipAttendanceCalendarPanel.mainLobby = this;
                    }
                }
                // The flag is cleared before opening, so a later ShowPopups pass does not open the
                // calendar a second time.
                GameManager.Instance.receiveAttendanceReward = false;

                vipAttendanceCalendarPanel.OpenPanel();
            }
            else
            {
                CreateAttendance();

                GameManager.Instance.receiveAttendanceReward = false;

                monthlyAttendanceCalendarPanel.OpenPanel(false);
            }

            return true;
        }

		return false;
	}

    /// <summary>
    /// Builds the monthly calendar once and reuses it. Callers open it right after, so this must
    /// run before their OpenPanel call.
    /// </summary>
    void CreateAttendance()
    {
        if (monthlyAttendanceCalendarPanel == null)
        {
            GameObject attendanceCalendarPanelObj = Resource.Load<GameObject>("Prefabs/MainLobby/MonthlyAttendancePanel02");
            if (attendanceCalendarPanelObj != null)
            {
                attendanceCalendarPanelObj = Instantiate(attendanceCalendarPanelObj) as GameObject;
                monthlyAttendanceCalendarPanel = attendanceCalendarPanelObj.GetComponent<MonthlyAttendanceCalendarPanel>();
                monthlyAttendanceCalendarPanel.transform.parent = mainRootAnchorParentObj.transform;
                monthlyAttendanceCalendarPanel.transform.localPosition = new Vector3(0f, 0f, -250f);
                monthlyAttendanceCalendarPanel.transform.localScale = Vector3.one;
                monthlyAttendanceCalendarPanel.transform.localRotation = Quaternion.identity;
                monthlyAttendanceCalendarPanel.mainLobby = this;
            }
        }
    }

    /// <summary>
    /// Runs the startup checks in priority order, and once one reports a popup the later ones are
    /// skipped for this pass: attendance, tutorial, store review, fixed-charge reward, then the
    /// Facebook-link mission when no tutorial runs. Only on a pass where nothing popped does it
    /// check group-league and basic missions, start the new-mission coroutine and close a reserved
    /// battle menu.
    /// </summary>
    public void ShowPopups()
    {
        bool popped;

        popped = CheckAttendance();

        if (popped == false) {
            popped = CheckTutorial();
        }

        //평점 및 리뷰
        if (popped == false && GameManager.Instance.configShowPopup && MissionManager.Instance.CheckShowReviewPopup()) {
            popped = true;

            OpenReviewPopupPanel();
        }

        // 충전 이벤트 보상
        if (popped == false && CheckFixedChargeRewardPopup()) {
            popped = true;
        }

        // 페이스북 연동 -> 연동 미션 완료
        if (popped == false && TutorialManager.Instance.isRunning() == false) {
            // A non-empty Facebook channel id means the account is already linked, so the link
            // button is hidden and the link mission's reward is requested. RequestFacebookMission
            // returns false when that reward was already taken, letting the chain continue.
            string facebookId = NMSession.GetInstance().GetChannelID(NMChannel.Facebook);
            if (string.IsNullOrEmpty(facebookId) == false) {
                facebookButtonObj.SetActive(false);
                popped = RequestFacebookMission();
            }
        }

        // These mission checks run only on a pass where no earlier popup opened.
        if (popped == false) {
            MissionManager.Instance.AutoCompleteGroupBattleLeagueMission();
            MissionManager.Instance.CheckBasicMission();

            // The coroutine waits for those checks to finish talking to the server before it shows
            // new basic missions.
            StartCoroutine(WaitCreateNewBasicMission());
        }

        // Closes the battle-league selection opened for an unlock effect or tutorial, but only
        // after every popup before it has had its turn.
        if (popped == false && reserveCloseBattleMenu) {
            battleLeagueModeSelectPanel.Close();
            reserveCloseBattleMenu = false;
        }
    }

    /// <summary>
    /// Yields one frame at a time until MissionManager has no server result pending, then hands the
    /// new basic missions to the popup. The shared list is emptied afterwards so the same missions
    /// are not shown twice.
    /// </summary>
    IEnumerator WaitCreateNewBasicMission() {

        while (MissionManager.Instance.IsWaitServerResult()) {
            yield return 0;
        }

        // An empty list skips the popup and the badge refresh.
        if (MissionManager.Instance.newBasicMissionList.Count > 0) {
            GetBasicMissionPopup().OpenPanel(ref MissionManager.Instance.newBasicMissionList);
            MissionManager.Instance.newBasicMissionList.Clear();

            UpdateSubMenuBtnNewEffect();
        }

		// 응원가 다운로드
		if (GameManager.Instance.gameOption.downloadAnnounceSnd) {
            // 응원가 다운 여부 확인
            bool popped = MissionManager.Instance.CheckDownloadCommentary();
        }
    }

    /// <summary>
    /// Lazy getter. The popup's onShowMission and onClose hooks are wired to this lobby, so a
    /// lead-mode tutorial can be reserved while a mission is shown and started when the popup
    /// closes. Returns null when the prefab cannot be loaded.
    /// </summary>
    public BasicMissionPopup GetBasicMissionPopup() {
        if (basicMissionPopup == null) {
            var prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/BasicMissionPopup");
            if (prefab != null) {
                GameObject obj = Instantiate(prefab) as GameObject;
                basicMissionPopup = obj.GetComponent<BasicMissionPopup>();
                basicMissionPopup.transform.parent = mainRootAnchorParentObj.transform;
                basicMissionPopup.transform.localPosition = new Vector3(0f, 0f, -100f);
                basicMissionPopup.transform.localScale = Vector3.one;
                basicMissionPopup.transform.localRotation = Quaternion.identity;
                basicMissionPopup.onShowMission = OnShowBasicMissionInfo;
                basicMissionPopup.onClose = OnCloseBasicMissionPanel;
            }
        }

        return basicMissionPopup;
    }

    /// <summary>
    /// Adds the world-challenge button under the coupon button's grandparent and routes its click
    /// by method name to ClickWorldChallengeButton. The message target uses the function name
    /// string, so renaming that method breaks the link silently.
    /// </summary>
    void AttachWorldChallengeButton() {
        GameObject buttonPrefab = Resource.Load<GameObject>("Prefabs/WorldCup/MainLobbyWCButton");

        if (buttonPrefab != null) {
            GameObject buttonObj = Instantiate(buttonPrefab) as GameObject;
            Transform buttonTrans = buttonObj.transform;
            buttonTrans.parent = couponButtonObj.transform.parent.parent;
            buttonTrans.localScale = new Vector3(1.0f, 0.92f, 1.0f);
            buttonTrans.localRotation = Quaternion.identity;
            buttonTrans.localPosition = new Vector3(533f, 10f, 50f);
            UIButtonMessage messager = buttonObj.GetComponent<UIButtonMessage>();
            messager.target = gameObject;
            messager.functionName = "ClickWorldChallengeButton";

            UISprite buttonSprite = buttonObj.GetComponentInChildren<UISprite>();
            if (buttonSprite != null) {
                // Random.Range with int bounds excludes the upper bound, so i is 0 or 1 and each
                // sprite has an even chance; MakePixelPerfect then resizes the widget to the
                // chosen sprite.
                int i = UnityEngine.Random.Range(0, 2);
                if (i == 0) {
                    buttonSprite.spriteName = "NewLobby_EventMode5";
                }
                else {
                    buttonSprite.spriteName = "NewLobby_EventMode6";
                }
            }

            buttonSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Starts the first applicable tutorial in a fixed order and returns true so ShowPopups stops;
    /// nothing starts while another tutorial is running. Each branch clears earlier receivers
    /// before registering its own, so callbacks left by a previous tutorial cannot fire during this
    /// one.
    /// </summary>
    bool CheckTutorial() {
        TutorialManager tutorialManager = TutorialManager.Instance;
        if (!tutorialManager.isRunning()) {
            if (tutorialManager.isLaunchable(Tutorial.Category.INTRO)) { // 아직 실행한 적이 없는 인트로 튜토리얼
                // 인트로 시작
                tutorialManager.ClearReceiver();
                tutorialManager.onEndScene = Tutorial.Receiver.OnEndScene_GLOBAL_INTRO;
                tutorialManager.onSkip = Tutorial.Receiver.OnSkipIntroTutorial;
                Tutorial.Instance.StartScene(Tutorial.Category.INTRO, 1/*인트로 튜토리얼의 NO*/, 0);
                return true;
            }
            else if (tutorialManager.GetProperty(Tutorial.Category.INTRO) == (int)TutorialManager.Phase.AFTER_FACEBOOK_BEING_CONNECTED_UNTIL_100M) {
                // 출석 보상 튜토리얼 시작 :
                tutorialManager.ClearReceiver();
                // -1 is the value CheckAttendance treats as intro finished. The afterEnterCut hook
                // opens the monthly calendar at scene 12 cut 0, clearing the reward flag so it is
                // not opened twice, and presses the time-mission tab at cut 1.
                tutorialManager.SetProperty(Tutorial.Category.INTRO, -1);
                tutorialManager.afterEnterCut = (sceneNo, cutNo) => {
                    if (sceneNo == 12 && cutNo == 0) {
                        CreateAttendance();

                        GameManager.Instance.receiveAttendanceReward = false;

                        monthlyAttendanceCalendarPanel.OpenPanel(false);
                    }
                    if (sceneNo == 12 && cutNo == 1) {
                        // 퀘스트 (볼트 보여주기)
                        EventMissionPanel panel = FindObjectOfType<EventMissionPanel>();
                        if (panel != null) {
                            panel.ClickTimeMissionButton();
                        }
                    }
                };
                Tutorial.Instance.StartScene(Tutorial.Category.INTRO, 12/*이벤트 미션 튜토리얼의 NO*/, 0);

                Adjust.trackCustomEvent( AdjustEventType.BASIC_TUTORIAL );
                return true;
            }
            else if (tutorialManager.isLaunchable(Tutorial.Category.STRENGTHEN)) { // 강화 튜토리얼
                // 강화 튜토리얼 시작
                tutorialManager.ClearReceiver();
                tutorialManager.onEndScene = Tutorial.Receiver.OnEndStrengthenTutorialScene;
                tutorialManager.StartScene(Tutorial.Category.STRENGTHEN, 1, 0);
                return true;
            }
            else if (tutorialManager.isLaunchable(Tutorial.Category.GOTO_COLLECT_30_PLAYERS)) { // 30명 수집 튜토리얼
                // 30명 수집 튜토리얼 시작
                tutorialManager.ClearReceiver();
                // The property is set to -1 and completion is requested before the scene plays, so
                // the step is already recorded as done while the scene runs. The two branches
                // below follow the same order.
                tutorialManager.SetProperty(Tutorial.Category.GOTO_COLLECT_30_PLAYERS, -1);
                // 강제로 완료 요청
                Tutorial.RequestTutorialComplete(Tutorial.Category.GOTO_COLLECT_30_PLAYERS);
                Tutorial.Instance.StartScene(Tutorial.Category.GOTO_COLLECT_30_PLAYERS, 1, 0);
                return true;
            }
            else if (tutorialManager.GetProperty(Tutorial.Category.FIRST_DRAW_LOSE) == 1) { // 룰렛(finish 대사) 튜토리얼이 진행되어야 하는 경우
                // 룰렛(finish 대사) 튜토리얼 시작
                tutorialManager.ClearReceiver();
                tutorialManager.SetProperty(Tutorial.Category.FIRST_DRAW_LOSE, -1);
                // 강제로 완료 요청
                Tutorial.RequestTutorialComplete(Tutorial.Category.FIRST_DRAW_LOSE);
                Tutorial.Instance.StartScene(Tutorial.Category.FIRST_DRAW_LOSE, 2, 0);
                return true;
            }
            else if (tutorialManager.isLaunchable(Tutorial.Category.GOTO_TUTORIAL_FINAL_COMMENT)) {
                // 코멘트 완료 요청
                tutorialManager.ClearReceiver();
                tutorialManager.SetProperty(Tutorial.Category.GOTO_TUTORIAL_FINAL_COMMENT, -1);
                Tutorial.RequestTutorialComplete(Tutorial.Category.GOTO_TUTORIAL_FINAL_COMMENT);
                Tutorial.Instance.StartScene(Tutorial.Category.GOTO_TUTORIAL_FINAL_COMMENT, 1, 0);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Opens team managing after the given delay in seconds.
    /// </summary>
    IEnumerator WaitAndEnterTeamManaging(float delay) {
        yield return new WaitForSeconds(delay);

        ClickTeamManagingButton();
    }

    /// <summary>
    /// For mode 1 to 4 (battle, special, golden goal, super cup), starts the matching OPEN_
    /// tutorial when it is launchable and the matching basic mission (1570, 1572, 1573, 1575) has
    /// state 1. Only mode 1 resumes ShowPopups at scene end. Mode 4 first runs
    /// ShowBattleLeagueModeSelectPanel and reserves closing the menu for ShowPopups.
    /// </summary>
    bool CheckOpenTutorial(int mode) {
        GameManager gameManager = GameManager.Instance;
        TutorialManager tutorialManager = TutorialManager.Instance;
        Tutorial.Category tutorialCategory = Tutorial.Category.UNKNOWN;
        bool beforeEnterTutorialScene = false;

        if (mode == 1) { // 일반 리그 개방
            if (tutorialManager.isLaunchable(Tutorial.Category.OPEN_BATTLE)) { // 아직 실행한 적이 없는 배틀리그개방 튜토리얼
                bool missionExist = MissionManager.Instance.basicMissionList.Exists(
                                        member => (member.missionIndex == 1570 && member.missionState == 1));
                if (missionExist == true) {
                    tutorialCategory = Tutorial.Category.OPEN_BATTLE;
                    beforeEnterTutorialScene = true;
                }
            }
        }
        else if (mode == 2) { // 스페셜리그 개방
            if (tutorialManager.isLaunchable(Tutorial.Category.OPEN_SPECIAL)) { // 아직 실행한 적이 없는 스페셜리그개방 튜토리얼
                bool missionExist = MissionManager.Instance.basicMissionList.Exists(
                                        member => (member.missionIndex == 1572 && member.missionState == 1));
                if (missionExist == true) {
                    tutorialCategory = Tutorial.Category.OPEN_SPECIAL;
                }
            }
        }
        else if (mode == 3) { // 골든골 개방
            if (tutorialManager.isLaunchable(Tutorial.Category.OPEN_GOLDENGOAL)) { // 아직 실행한 적이 없는 골든골개방 튜토리얼
                bool missionExist = MissionManager.Instance.basicMissionList.Exists(
                                        member => (member.missionIndex == 1573 && member.missionState == 1));
                if (missionExist == true) {
                    tutorialCategory = Tutorial.Category.OPEN_GOLDENGOAL;
                }
            }
        }
        else if (mode == 4) { // 슈퍼컵 개방
            if (tutorialManager.isLaunchable(Tutorial.Category.OPEN_SUPERCUP)) { // 아직 실행한 적이 없는 슈퍼컵개방 튜토리얼
                bool missionExist = MissionManager.Instance.basicMissionList.Exists(
                                        member => (member.missionIndex == 1575 && member.missionState == 1));
                if (missionExist == true) {
                    tutorialCategory = Tutorial.Category.OPEN_SUPERCUP;
                    ShowBattleLeagueModeSelectPanel();
                    reserveCloseBattleMenu = true;
                }
            }
        }
        
        if (tutorialCategory != Tutorial.Category.UNKNOWN) {
            // Season-1 users start these tutorials at scene 101, all others at scene 1.
            int sceneId = GameManager.Instance.isSeason1User ? 101 : 1;

            tutorialManager.ClearReceiver();
            tutorialManager.afterEnterCut = OnEnterGameModeTutorialCut;
            // OnEnterGameModeTutorialCut is attached for every mode, so each open tutorial can
            // show its reward-select popup at its reward cut.
            if (beforeEnterTutorialScene) {
                tutorialManager.onEndScene = (sceneNo) => { ShowPopups(); };
            }
            tutorialManager.StartScene(tutorialCategory, sceneId/*오픈 튜토리얼 씬 id*/, 0);

            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Runs at most one tutorial. OPEN_COMPLETE runs when it is launchable and mission 1576 has
    /// state 1; its end hides the multiplayer lock, enables the button and resumes ShowPopups. Only
    /// when OPEN_COMPLETE is not launchable is EVENT_MISSION considered.
    /// </summary>
    bool CheckCompleteTutorial() {
        bool isLaunched = false;
        TutorialManager tutorialManager = TutorialManager.Instance;

        if (tutorialManager.isLaunchable(Tutorial.Category.OPEN_COMPLETE)) { // 아직 실행한 적이 없는 컴플리트개방 튜토리얼
            bool missionExist = MissionManager.Instance.basicMissionList.Exists(
                                    member => (member.missionIndex == 1576 && member.missionState == 1));
            if (missionExist == true) {
                int id = GameManager.Instance.isSeason1User ? 101 : 1;
                tutorialManager.ClearReceiver();
                tutorialManager.afterEnterCut = OnEnterGameModeTutorialCut;
                tutorialManager.onEndScene = (sceneNo) => {
                    if (multiGameLock != null) {
                        multiGameLock.gameObject.SetActive(false);
                    }
                    multiGameButton.isEnabled = true;

                    ShowPopups();
                };
                tutorialManager.StartScene(Tutorial.Category.OPEN_COMPLETE, id/*오픈 튜토리얼 씬 id*/, 0);
                isLaunched = true;
            }
        }
        else if (tutorialManager.isLaunchable(Tutorial.Category.EVENT_MISSION)) { // 아직 실행한 적이 없는 이벤트미션 튜토리얼
            // Season-1 users get EVENT_MISSION marked complete without a scene, and the method
            // then returns false.
            if (GameManager.Instance.isSeason1User) {
                Tutorial.MakeComplete(Tutorial.Category.EVENT_MISSION);
            }
            else {
                tutorialManager.ClearReceiver();
                tutorialManager.onEndScene = (sceneNo) => {
                    if (battleLeagueModeSelectPanel != null) {
                        battleLeagueModeSelectPanel.Close();
                    }
                    reserveCloseBattleMenu = false;

                    ShowPopups();
                };
                tutorialManager.StartScene(Tutorial.Category.EVENT_MISSION, 1, 0);

                // The property becomes -1 once the server answers, whatever the success value. The
                // event mission panel's time button is shown right away, without waiting for that
                // answer.
                NetManager.Instance.TutorialRequest((success, value) => {
                    tutorialManager.SetProperty(Tutorial.Category.EVENT_MISSION, -1);
                }, (int)Tutorial.Reward.EVENT_MISSION, 0);

                var missionPanel = FindObjectOfType<EventMissionPanel>();
                missionPanel.timeButton.gameObject.SetActive(true);

                isLaunched = true;
            }
        }

        return isLaunched;
    }

    /// <summary>
    /// Lazy getter for the mission panel at z 50. It returns null when the prefab cannot be loaded.
    /// </summary>
    public MissionPanel GetMissionPanel() {
        if (missionPanel == null) {
            var prefab = Resource.Load<GameObject>("Prefabs/MainLobby/MissionPanel");
            if (prefab != null) {
                GameObject obj = Instantiate(prefab) as GameObject;
                missionPanel = obj.GetComponent<MissionPanel>();
                missionPanel.transform.parent = mainRootAnchorParentObj.transform;
                missionPanel.transform.localPosition = new Vector3(0f, 0f, 50f);
                missionPanel.transform.localScale = Vector3.one;
                missionPanel.transform.localRotation = Quaternion.identity;
                missionPanel.mainLobby = this;
            }
        }

        return missionPanel;
    }

    /// <summary>
    /// Drives the mission panel during mission tutorial scene 1. Cuts 1, 2, 3 and 5 send tab clicks
    /// by method name, cut 5 also enables dayAllButton, and cut 7 sets the day list's drag amount.
    /// Other cuts do nothing, and any other scene only logs a warning.
    /// </summary>
    void OnEnterMissionTutorialCut(int sceneNo, int cutNo) {
        if (sceneNo == 1) {
            if (cutNo == 1) {
                GetMissionPanel().SendMessage("ClickDayTabButton");
            }
            else if (cutNo == 2) {
                GetMissionPanel().SendMessage("ClickBaseTabButton");
            }
            else if (cutNo == 3) {
                GetMissionPanel().SendMessage("ClickChallengeTabButton");
            }
            else if (cutNo == 5) {
                GetMissionPanel().SendMessage("ClickDayTabButton");
                GetMissionPanel().dayAllButton.isEnabled = true;
            }
            else if (cutNo == 7) {
                // Same amounts, horizontal 0.5 and vertical 1, applied once with each value of the
                // last flag.
                GetMissionPanel().dayDraggablePanel.SetDragAmount(0.5f, 1f, false);
                GetMissionPanel().dayDraggablePanel.SetDragAmount(0.5f, 1f, true);
            }
        }
        else { Debug.LogWarning("상정되지 않은 신 번호입니다 : " + sceneNo); }
    }
	
	/// <summary>
	/// Shows the default profile texture at once, then replaces it when the async image load calls
	/// back. The record label formats localized text 1 with the match count.
	/// </summary>
	void UpdateMyInfo()
    {
        myProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        // LoadMyProfileImage receives the texture later, possibly after this lobby is gone.
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadMyProfileImage, string.Empty, true);

        myNickNameLabel.text = GameManager.Instance.myTeamName;
        myRecordLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1), GameManager.Instance.aMatchCount);

        // Example: a power of 999 fills the low label and 1000 fills the high one, with the other
        // object hidden.
        if (GameManager.Instance.GetMyTeamPower() >= 1000)
        {
            myTeamPowerObj_high.SetActive(true);
            myTeamPowerObj_low.SetActive(false);
            myTeamPowerLabel_high.text = GameManager.Instance.GetMyTeamPower().ToString();
        }
        else
        {
            myTeamPowerObj_high.SetActive(false);
            myTeamPowerObj_low.SetActive(true);
            myTeamPowerLabel_low.text = GameManager.Instance.GetMyTeamPower().ToString();
        }

        // An emblem table with index 0, or none at all, leaves the sprite as the scene set it.
        GameManager.Emblem myEmblemTable = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
        if (myEmblemTable != null && myEmblemTable.index != 0)
        {
            myEmblemSprite.spriteName = string.Format("emblem_{0}", myEmblemTable.sprite_number);
        }
    }

    /// <summary>
    /// Unity's overloaded == makes a destroyed component compare equal to null, so an image that
    /// arrives after the lobby is destroyed is dropped.
    /// </summary>
    void LoadMyProfileImage(string param, Texture2D texture)
    {
        if( this == null )
        {
            return;
        }
        myProfileTexture.mainTexture = texture;
    }

    /// <summary>
    /// Recomputes every badge. The mail, mission and friend updaters set bShowSubMenuBtnNewEffect
    /// when they label an active button, and the sub-menu button gets a New label if any of them
    /// did. The transfer and team-manager updaters label their own buttons without affecting that
    /// flag.
    /// </summary>
    public void UpdateSubMenuBtnNewEffect() {
        bShowSubMenuBtnNewEffect = false;

        UpdateMailCount();
        UpdateMissionCount();
        UpdateFriendCommunityCount();
        UpdateTransferCount();
        UpdateTeamManagerCount();

        Transform target = subMenuBtn.transform;

        // The label is detached first so that a repeated call never stacks two labels on the same
        // button.
        LabelEffect.DetachLabel(target);
        if (bShowSubMenuBtnNewEffect) {
            Vector3 scale = Vector3.one * 0.6f;
            Vector3 position = new Vector3(28, 22);
            LabelEffect.AttachLabel(target, LabelEffect.LabelAnimation.NewMini, scale, position);
        }
        else {
            LabelEffect.DetachLabel(target);
        }
    }

    /// <summary>
    /// Labels the postbox when the mail count is above zero. The label is attached, and counted for
    /// the sub-menu badge, only while the postbox button is active.
    /// </summary>
    public void UpdateMailCount() {
        Transform target = postboxButtonObj.transform;
        LabelEffect.DetachLabel(target);
        if (GameManager.Instance.myMailTotalCount.v > 0) {
            Vector3 scale = Vector3.one * 0.6f;
            Vector3 position = new Vector3(28, 22, -1);
            if (postboxButtonObj.activeSelf) {
                LabelEffect.AttachLabel(target, LabelEffect.LabelAnimation.NewMini, scale, position);
                bShowSubMenuBtnNewEffect = true;
            }
        }
        else {
            LabelEffect.DetachLabel(target);
        }
    }

    /// <summary>
    /// Collects completed day, basic and challenge missions and removes the first one whose
    /// conditions include the player line-change item before deciding on the badge. Example: three
    /// completed missions, one of them with that condition, leave two, so the badge is shown.
    /// </summary>
    public void UpdateMissionCount() {
        List<MissionManager.MyMissionInfo> missionList = new List<MissionManager.MyMissionInfo>();
        MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.DAY, ref missionList);
        MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.BASIC, ref missionList);
        MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.CHALLENGE, ref missionList);

        // 라인 정렬은 제외
        for (int i = 0; i < missionList.Count; ++i) {
            int temp = 0;
            // The loop breaks after one removal, so only the first matching mission is dropped.
            if (missionList[i].conditionInfoMap.TryGetValue((int)GameManager.ItemUniqueIndex.CODE_PLAYER_ALINE_CHANGE, out temp)) {
                missionList.RemoveAt(i);
                break;
            }
        }

        Transform target = missionButtonObj.transform;
        LabelEffect.DetachLabel(target);
        if (missionList.Count > 0) {
            Vector3 scale = Vector3.one * 0.6f;
            Vector3 position = new Vector3(28, 22, -1);
            if (missionButtonObj.activeSelf) {
                LabelEffect.AttachLabel(target, LabelEffect.LabelAnimation.NewMini, scale, position);
                bShowSubMenuBtnNewEffect = true;
            }
        }
        else {
            LabelEffect.DetachLabel(target);
        }
    }

    public void UpdateFriendCommunityCount() {
        Transform target = friendButtonObj.transform;
        LabelEffect.DetachLabel(target);
        if (GameManager.Instance.myIngameFriendRecvList.Count > 0) {
            Vector3 scale = Vector3.one * 0.6f;
            Vector3 position = new Vector3(28, 22, -1);
            if (friendButtonObj.activeSelf) {
                LabelEffect.AttachLabel(target, LabelEffect.LabelAnimation.NewMini, scale, position);
                bShowSubMenuBtnNewEffect = true;
            }
        }
        else {
            LabelEffect.DetachLabel(target);
        }
    }

    /// <summary>
    /// The label follows GameManager's transfer-market exclamation check and is placed at (67, 46)
    /// on the transfer button.
    /// </summary>
    public void UpdateTransferCount() {
        Transform target = transferBtn.transform;
        if (GameManager.Instance.CheckExclamationmark_TransferMarket()) {
            Vector3 scale = Vector3.one * 0.6f;
            Vector3 position = new Vector3(67, 46);
            LabelEffect.AttachLabel(target, LabelEffect.LabelAnimation.NewMini, scale, position);
        }
        else {
            LabelEffect.DetachLabel(target);
        }
    }

    /// <summary>
    /// Same rule for the team-managing button, using the team-manager exclamation check.
    /// </summary>
    public void UpdateTeamManagerCount() {
        Transform target = teamManagingButtonObj.transform;
        if (GameManager.Instance.CheckExclamationmark_TeamManager()) {
            Vector3 scale = Vector3.one * 0.6f;
            Vector3 position = new Vector3(67, 46);
            LabelEffect.AttachLabel(target, LabelEffect.LabelAnimation.NewMini, scale, position);
        }
        else {
            LabelEffect.DetachLabel(target);
        }
    }

    /// <summary>
    /// Labels the achievement button whenever an achievement mission is complete, whether or not
    /// the button is active.
    /// </summary>
    public void UpdateAchievementCount() {
        List<MissionManager.MyMissionInfo> missionList = new List<MissionManager.MyMissionInfo>();
        MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT, ref missionList);
        Transform target = achievementButtonObj.transform;
        if (missionList.Count > 0) {
            Vector3 scale = Vector3.one * 0.6f;
            Vector3 position = new Vector3(28, 22, -1);
            LabelEffect.AttachLabel(target, LabelEffect.LabelAnimation.NewMini, scale, position);
        }
        else {
            LabelEffect.DetachLabel(target);
        }
    }

    public void ClickCloseModeSelectPanel() {
        modeSelectPanel.SetActive(false);
    }

    /// <summary>
    /// Advances a running intro tutorial, then shows the panel and refreshes every unlocked mode
    /// button. Buttons that are not yet CLICKED get a New effect.
    /// </summary>
    public void ClickOpenModeSelectPanel() {
        TutorialManager tutorialManager = TutorialManager.Instance;
        if (tutorialManager.isRunning() && Tutorial.Instance.category == Tutorial.Category.INTRO) {
            tutorialManager.Progress();
        }

        modeSelectPanel.SetActive(true);

        // A button still before UNLOCK_ANI plays its unlock animation once, the new state is
        // saved, and buttons 1 and 2 send an analytics event. Buttons already past that stage just
        // hide the unlock effect.
        for (int i = 1; i < gameModeObjectBtns.Length; ++i) {
            if (cupEasyModeClearCnt >= gameModeObjectBtns[i].unlockCount) {
                if (gameModeObjectBtns[i].state < GameModeObject.STATE.CLICKED) {
                    gameModeObjectBtns[i].AttachNewEffect();
                }
                if (gameModeObjectBtns[i].state < GameModeObject.STATE.UNLOCK_ANI) {
                    gameModeObjectBtns[i].state = GameModeObject.STATE.UNLOCK_ANI;
                    SaveGameModeValue();

                    gameModeObjectBtns[i].AnimateUnlockEffect();

                    if (i == 1) {
                        Adjust.trackCustomEvent(AdjustEventType.CUPMODE_2_CLEAR);
                    }
                    else if (i == 2) {
                        Adjust.trackCustomEvent(AdjustEventType.CUPMODE_3_CLEAR);
                    }

                }
                else {
                    gameModeObjectBtns[i].HideUnlockEffect();
                }
            }
        }
    }

    /// <summary>
    /// Builds the GM event popup at the anchor origin on first use, then opens it.
    /// </summary>
    public void ClickGMEventBtn() {
        if (gmEventPopup == null) {
            GameObject gmEventPopupObj = Resource.Load<GameObject>("Prefabs/MainLobby/GMEventPopup");
            gmEventPopupObj = Instantiate(gmEventPopupObj) as GameObject;
            gmEventPopup = gmEventPopupObj.GetComponent<GMEventPopup>();
            gmEventPopup.transform.parent = mainRootAnchorParentObj.transform;
            gmEventPopup.transform.localPosition = Vector3.zero;
            gmEventPopup.transform.localScale = Vector3.one;
            gmEventPopup.transform.localRotation = Quaternion.identity;
        }

        gmEventPopup.OpenPopup();
    }

    /// <summary>
    /// Toggles the sub menu, advancing a running FRIENDS tutorial first. The coupon button follows
    /// configShowCoupon on every toggle, and the badges are recomputed.
    /// </summary>
    public void ClickMenuBtn() {
        TutorialManager tutorialManager = TutorialManager.Instance;
        if (tutorialManager.isRunning() && Tutorial.Instance.category == Tutorial.Category.FRIENDS) {
            Tutorial.Instance.Progress();
        }

        subMenuObj.SetActive(!subMenuObj.activeSelf);

        // The coupon button's visibility is re-read from the config here, so a config change shows
        // on the next menu open.
        if (GameManager.Instance.configShowCoupon == false)
        {
            couponButtonObj.SetActive(false);
        }
        else
        {
            couponButtonObj.SetActive(true);
        }

        UpdateSubMenuBtnNewEffect();
    }

    /// <summary>
    /// Sub-menu entries toggle the sub menu, which closes it when it was open. The manual open
    /// passes true to OpenPanel, while the automatic open from CheckAttendance passes false.
    /// </summary>
    public void ClickAttendenceButton() {
        subMenuObj.SetActive(!subMenuObj.activeSelf);
        
        CreateAttendance();

        monthlyAttendanceCalendarPanel.OpenPanel(true);
    }

    /// <summary>
    /// The mail box is created once at z 50 with its mainLobby link set, then opened.
    /// </summary>
    public void ClickPostBoxButton() {
        subMenuObj.SetActive(!subMenuObj.activeSelf);

        if (mailBoxPanel == null) {
            var mailBoxPanelObj = Resource.Load<GameObject>("Prefabs/MainLobby/MailBoxPanel_2");
            if (mailBoxPanelObj != null) {
                mailBoxPanelObj = Instantiate(mailBoxPanelObj) as GameObject;
                mailBoxPanel = mailBoxPanelObj.GetComponent<MailBoxPanel>();
                mailBoxPanel.transform.parent = mainRootAnchorParentObj.transform;
                mailBoxPanel.transform.localPosition = new Vector3(0f, 0f, 50f);
                mailBoxPanel.transform.localScale = Vector3.one;
                mailBoxPanel.transform.localRotation = Quaternion.identity;
                mailBoxPanel.mainLobby = this;
            }
        }

        mailBoxPanel.OpenMailBoxPanel();
    }

    /// <summary>
    /// Each holder pairs one increase with a later decrease. Example: two increases and one
    /// decrease leave 1, so the collider object stays active.
    /// </summary>
    public void IncreaseSceneLockRef() {
        sceneColliderRef++;
        sceneColliderObj.SetActive(sceneColliderRef > 0);
    }
    /// <summary>
    /// The count is clamped at zero, so three decreases after two increases leave 0 and the object
    /// is hidden.
    /// </summary>
    public void DecreaseSceneLockRef() {
        sceneColliderRef = Mathf.Max(0, sceneColliderRef - 1);
        sceneColliderObj.SetActive(sceneColliderRef > 0);
    }

    /// <summary>
    /// Scene-entry buttons take a lock reference before GameManager switches scenes. In this class
    /// only FailEnterToBattleLeague gives one back, after a failed battle-league entry.
    /// </summary>
    public void ClickShopButton()
    {
        IncreaseSceneLockRef();
        GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
        GameManager.Instance.EnterShop();
    }

    public void ClickTeamManagingButton()
    {
        IncreaseSceneLockRef();

        GameManager.Instance.EnterToTeamManagingScene();
        
    }

    public void ClickCardBookButton() {
        subMenuObj.SetActive(!subMenuObj.activeSelf);

        IncreaseSceneLockRef();
        GameManager.Instance.EnterToCardBookScene();
    }

    public void ClickMissionButton() {
        subMenuObj.SetActive(!subMenuObj.activeSelf);
        
        GetMissionPanel().OpenMissionPanel();

        TutorialManager tutorialManager = TutorialManager.Instance;
        if (!tutorialManager.isRunning()) {
            if (tutorialManager.isLaunchable(Tutorial.Category.MISSION)) {
                tutorialManager.ClearReceiver();
                tutorialManager.afterEnterCut = OnEnterMissionTutorialCut;
                tutorialManager.StartScene(Tutorial.Category.MISSION, 1/*미션 소개 시작*/, 0);
            }
        }
    }

    /// <summary>
    /// After a successful link the button is hidden and the link mission's reward is requested; a
    /// failed link leaves the button in place.
    /// </summary>
    public void ClickFacebookButton() {
        KakaoManager.Instance.ConnectToFacebook((param, success) => {
            if (success == true) {
                facebookButtonObj.SetActive(false);
                RequestFacebookMission();
            }

        }, string.Empty);
    }

    /// <summary>
    /// Unless forced, scans the basic missions for index 3029 and returns false without a request
    /// when the mission exists and every matching entry already has its reward. A missing mission
    /// does not block the request.
    /// </summary>
    public bool RequestFacebookMission(bool forceRequest = false) {
        if (forceRequest == false) {
            bool existMission = false;
            bool completed = true;

            foreach (var iter in MissionManager.Instance.basicMissionList) {
                if (iter.missionIndex == 3029) {
                    existMission = true;
                    if (iter.bRewardState == false) {
                        completed = false;
                    }
                }
            }
            if (existMission && completed) {
                return false;
            }
        }

        // The index is stored before the call because RequestBasicMissionResult reads it when the
        // answer arrives.
        requestedBasicMissionIndex = 3029;
        MissionManager.Instance.ConnectToFacebook(RequestBasicMissionResult);
        return true;
    }

    public void ClickGameCenterButton() {
        Debug.Log("게임센터 click");

        subMenuObj.SetActive(!subMenuObj.activeSelf);
    }

    public void ClickTransferMarketButton() {
        Debug.Log("이적시장 click");
        GameManager.Instance.EnterToTransferMarketLobby();
    }

    public void ClickClanButton() {
        Debug.Log("클랜 click");
    }
    
    /// <summary>
    /// Marks the friendly-mode button CLICKED the first time, removing its New effect and the mode
    /// button's label. It then opens the friendly popup in FIND_TARGET mode and hides the mode
    /// panel.
    /// </summary>
    public void ClickEnterFriendMatchButton()
    {
        if (gameModeObjectBtns[1].state < GameModeObject.STATE.CLICKED)
        {
            gameModeObjectBtns[1].state = GameModeObject.STATE.CLICKED;
            SaveGameModeValue();
            gameModeObjectBtns[1].DetachNewEffect();
            LabelEffect.DetachLabel(modeSelectBtn.transform);
        }

        OpenFriendlyPopupMode(FRIENDLY_POPUP_MODE.FIND_TARGET);
        modeSelectPanel.SetActive(false);
    }

    public void ClickEnterSingleLeagueButton()
    {
        // Entry is refused with the over-cost popup while the team exceeds its cost limit, and no
        // lock reference is taken.
        if (GameManager.Instance.isCostOver) {
            overCostPopup.OpenPopup();
            return;
        }

        SoundManager.Instance.PlaySound(SoundManager.Concept.UI_TOUCH_XL, 0f, 1f);

        IncreaseSceneLockRef();
        GameManager.Instance.EnterToSingleLeagueScene();
    }

    public void ClickEnterBattleLeagueButton()
    {
        if (GameManager.Instance.isCostOver) {
            overCostPopup.OpenPopup();
            return;
        }

        SoundManager.Instance.PlaySound(SoundManager.Concept.UI_TOUCH_XL, 0f, 1f);

        IncreaseSceneLockRef();
        GameManager.Instance.EnterToBattleLeagueScene();
    }

    public void ClickEnterGoldenGoalButton() {
        GameManager gameManager = GameManager.Instance;
        // During the ranking reset the notice comes before the cost check, so a player who is also
        // over cost sees only the reset notice. ClickEnterSuperCupButton follows the same order.
        if (gameManager.isGoldengoalRankingCleaningTime) {
            OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(2), NormalPopup.ButtonsStyle.Ok);
            return;
        }
                    
        if (gameManager.isCostOver) {
            overCostPopup.OpenPopup();
            return;
        }

        SoundManager.Instance.PlaySound(SoundManager.Concept.UI_TOUCH_XL, 0f, 1f);

        IncreaseSceneLockRef();
        gameManager.EnterToGoldengoalBattleLobby();
    }

    public void ClickEnterSuperCupButton() {
        GameManager gameManager = GameManager.Instance;
        if (gameManager.isSupercupRankingCleaningTime) {
            OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(3), NormalPopup.ButtonsStyle.Ok);
            return;
        }

        if (gameManager.isCostOver) {
            overCostPopup.OpenPopup();
            return;
        }

        SoundManager.Instance.PlaySound(SoundManager.Concept.UI_TOUCH_XL, 0f, 1f);

        IncreaseSceneLockRef();
        gameManager.EnterToSuperCupLobby();
    }

    /// <summary>
    /// Advances an OPEN_SPECIAL tutorial and stops if it refuses to move on, and marks button 3
    /// CLICKED once. It then counts how many special options are enabled at the same time.
    /// </summary>
    public void ClickEnterSpecialLeagueButton() {
        TutorialManager tutorialManager = TutorialManager.Instance;
        if (tutorialManager.isRunning() && Tutorial.Instance.category == Tutorial.Category.OPEN_SPECIAL) {
            if (!Tutorial.Instance.Progress()) {
                return;
            }
        }

        if (gameModeObjectBtns[3].state < GameModeObject.STATE.CLICKED) {
            gameModeObjectBtns[3].state = GameModeObject.STATE.CLICKED;
            SaveGameModeValue();
            LabelEffect.DetachLabel(modeSelectBtn.transform);
        }

        GameManager gameManager = GameManager.Instance;

        // 진입 제한 조건 체크
        int checkEnterNum = 0;
        // Example: special game and world cup season both on give a count of 2, so the
        // entrance-limit panel opens instead of a mode.
        if (gameManager.configShowSpecialGame) {
            checkEnterNum++;
        }
        if (gameManager.worldcupSeason) {
            checkEnterNum++;
        }
        if (gameManager.collaboAnimationEvent) {
            checkEnterNum++;
        }

        // The panel shows localized text 1302 filled with the sum of battle-league and
        // single-league games played.
        if (checkEnterNum > 1) {
            EnteranceLimitPanel.SetActive(true);

            int totalGameCount = GameManager.Instance.myTotalBattleLeagueGameCount.v + GameManager.Instance.myTotalSingleLeagueGameCount.v;
            label_BattleCount.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1302), totalGameCount);

            return;
        }

        // With exactly one option on, it is entered directly, checked in the order special league,
        // world challenge, anime collaboration; with none on, nothing happens.
        if (gameManager.configShowSpecialGame) {
            OnSelectSpecialLeageMode(SpecialLeagueModeSelectPanel.Mode.SpecialLeague);
        }
        else if (gameManager.worldcupSeason) {
            OnSelectSpecialLeageMode(SpecialLeagueModeSelectPanel.Mode.WorldChallenge);
        }
        else if (gameManager.collaboAnimationEvent) {
            OnSelectSpecialLeageMode(SpecialLeagueModeSelectPanel.Mode.AnimeCollabo);
        }
    }
    /// <summary>
    /// Resets specialModeStageIndex to 0 and takes a lock reference before the scene switch.
    /// </summary>
    public void DoEnterSpecialLeagueProcess() {
        SoundManager.Instance.PlaySound(SoundManager.Concept.UI_TOUCH_XL, 0f, 1f);

        GameManager.Instance.specialModeStageIndex.v = 0;

        IncreaseSceneLockRef();
        GameManager.Instance.EnterToSpecialLeagueScene();
    }

    /// <summary>
    /// The achievement popup is created once at z 50 and reused.
    /// </summary>
    void ClickAchieveButton()
    {
        if( achievementPopup == null )
        {
            GameObject achievPopupObj = Resource.Load<GameObject>("Prefabs/MainLobby/AchievementPopup");
            if( achievPopupObj != null )
            {
                achievPopupObj = Instantiate(achievPopupObj) as GameObject;
                achievementPopup = achievPopupObj.GetComponent<AchievementPopup>();
                achievementPopup.transform.parent = mainRootAnchorParentObj.transform;
                achievementPopup.transform.localPosition = new Vector3(0f, 0f, 50f);
                achievementPopup.transform.localScale = Vector3.one;
                achievementPopup.transform.localRotation = Quaternion.identity;
                achievementPopup.mainLobby = this;
            }
        }

        achievementPopup.Open();
    }

    /// <summary>
    /// Enters the battle-league scene after three checks: group ranking reset time, total player
    /// cost against the limit, then the first-click state of button 2.
    /// </summary>
    void ShowBattleLeagueModeSelectPanel() {
        if (GameManager.Instance.IsGroupRankingClearTime()) {
            OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(1043), NormalPopup.ButtonsStyle.Ok);
            return;
        }
                
        // This cost check compares the summed player cost with myLimitCost directly, rather than
        // reading isCostOver.
        if (GameManager.Instance.GetCurrentMyPlayerTotalCost() > GameManager.Instance.myLimitCost.v) {
            overCostPopup.OpenPopup();
            return;
        }

        if (gameModeObjectBtns[2].state < GameModeObject.STATE.CLICKED) {
            gameModeObjectBtns[2].state = GameModeObject.STATE.CLICKED;
            SaveGameModeValue();
            gameModeObjectBtns[2].DetachNewEffect();
            LabelEffect.DetachLabel(modeSelectBtn.transform);
        }

        SoundManager.Instance.PlaySound(SoundManager.Concept.UI_TOUCH_XL, 0f, 1f);

        sceneColliderObj.SetActive(true);
        GameManager.Instance.EnterToBattleLeagueScene();
    }
    /// <summary>
    /// Routes the selection panel's choice to the battle-league or super cup entry, each with its
    /// own checks.
    /// </summary>
    void OnClickBattleModeSelectButton(BattleLeagueModeSelectPanel.E_MODETYPE modeType) {
        if (modeType == BattleLeagueModeSelectPanel.E_MODETYPE.battle) {
            ClickEnterBattleLeagueButton();
        }
        else if (modeType == BattleLeagueModeSelectPanel.E_MODETYPE.supercup) {
            ClickEnterSuperCupButton();
        }
    }

    /// <summary>
    /// Builds the special-league selection panel under this lobby's parent at z 150 on first use.
    /// Its enter button is wired to OnSelectSpecialLeageMode.
    /// </summary>
    void ShowSpecialLeagueModeSelectPanel() {
        GameManager gameManager = GameManager.Instance;
        if (gameManager.isCostOver) {
            overCostPopup.OpenPopup();
            return;
        }

        if (specialLeagueModeSelectPanel == null) {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/SpecialLeagueModeSelectPanel");

            GameObject obj = Instantiate(prefab) as GameObject;
            Transform objTrans = obj.transform;
            objTrans.parent = transform.parent;
            objTrans.localScale = Vector3.one;
            objTrans.localRotation = Quaternion.identity;
            objTrans.localPosition = new Vector3(0f, 0f, 150f);

            specialLeagueModeSelectPanel = obj.GetComponent<SpecialLeagueModeSelectPanel>();
            specialLeagueModeSelectPanel.onClickEnterButton = OnSelectSpecialLeageMode;
        }

        specialLeagueModeSelectPanel.Open();
    }
    
    void OnSelectSpecialLeageMode(SpecialLeagueModeSelectPanel.Mode mode) {
        // The cost check is repeated here because this method is also reached directly from
        // ClickEnterSpecialLeagueButton and from the selection panel.
        if (GameManager.Instance.isCostOver) {
            overCostPopup.OpenPopup();
            return;
        }

        switch (mode) {
            case SpecialLeagueModeSelectPanel.Mode.SpecialLeague:
                DoEnterSpecialLeagueProcess();
                break;
            case SpecialLeagueModeSelectPanel.Mode.WorldChallenge:
                ClickWorldChallengeButton();
                break;
            case SpecialLeagueModeSelectPanel.Mode.AnimeCollabo:
                if (specialLeagueModeSelectPanel != null) {
                    specialLeagueModeSelectPanel.Close();
                }
                OpenAnimationCollaboMenu();
                break;
        }
    }

    public void ClickRealtimeBattleButton() {
        OpenMultiGameMainPanel();
    }
    /// <summary>
    /// Builds the multiplayer panel once. Calls that forward to the panel (wait popups, friend
    /// challenges) do nothing until it exists.
    /// </summary>
    public void OpenMultiGameMainPanel () {
        if (multiGameMainPanel == null) {
            var multiGameMainPanelObj = Resource.Load<GameObject>("Prefabs/MainLobby/MultiGameMainPanel");
            multiGameMainPanelObj = Instantiate(multiGameMainPanelObj) as GameObject;

            multiGameMainPanelObj.transform.parent = mainRootAnchorParentObj.transform;
            multiGameMainPanelObj.transform.localPosition = new Vector3(0f, 0f, 50f);
            multiGameMainPanelObj.transform.localScale = Vector3.one;
            multiGameMainPanelObj.transform.localRotation = Quaternion.identity;

            // If the prefab is saved inactive, briefly activating the instance lets its components
            // run Awake before GetComponent and the mainLobby link; it is hidden again until
            // OpenPanel.
            multiGameMainPanelObj.SetActive(true);
            multiGameMainPanel = multiGameMainPanelObj.GetComponent<MultiGameMainPanel>();
            multiGameMainPanel.mainLobby = this;
            multiGameMainPanelObj.SetActive(false);
        }

        multiGameMainPanel.OpenPanel();
    }
    /// <summary>
    /// Forwards to the panel only when it has been created.
    /// </summary>
    public void CloseMultiGameMainPanelWaitPopup() {
        if (multiGameMainPanel != null) {
            multiGameMainPanel.CloseWaitPopup();
        }
    }
    public void OpenMultiGameMainPanelWaitPopup(MultiGameMainPanel.WaitPopupType openType) {
        if (multiGameMainPanel != null) {
            multiGameMainPanel.OpenWaitPopup(openType);
        }
    }
    public void ChallengeFriendMultiGame(GameManager.MyFriendInfo friendInfo) {
        if (multiGameMainPanel != null) {
            multiGameMainPanel.ChallengeFriendMultiGame(friendInfo);
        }
    }

    /// <summary>
    /// Advances a running intro tutorial, takes a lock reference, sets the scene to CUP_MODE and
    /// loads the cup lobby behind the loading panel.
    /// </summary>
    public void ClickTournamentButton()
    {
        TutorialManager tutorialManager = TutorialManager.Instance;
        if (tutorialManager.isRunning() && Tutorial.Instance.category == Tutorial.Category.INTRO) {
            tutorialManager.Progress();
        }

        IncreaseSceneLockRef();

        SoundManager.Instance.PlaySound(SoundManager.Concept.UI_TOUCH_XL, 0f, 1f);

        GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE);

        SceneManager.Instance.OpenBaseLoadingPanel();
        SceneManager.Instance.LoadLevel("ActCupLobby");
    }

    /// <summary>
    /// The address opened comes from localized text 5.
    /// </summary>
    public void ClickCafeButton()
    {
		Application.OpenURL(GameManager.Instance.GetLocalizationSystemTxt(5));
    }
    

    /// <summary>
    /// The option panel is created once at z 100; CloseOptionPanel only deactivates it, so
    /// reopening reuses the same instance.
    /// </summary>
    public void OpenOptionPanel()
    {
        if( optionPanel == null )
        {
            GameObject optionPanelObj = Resource.Load<GameObject>("Prefabs/MainLobby/OptionPanel");
            if( optionPanelObj != null )
            {
                optionPanelObj = Instantiate(optionPanelObj) as GameObject;
                optionPanel = optionPanelObj.GetComponent<OptionPanel>();
                optionPanel.transform.parent = mainRootAnchorParentObj.transform;
                optionPanel.transform.localPosition = new Vector3(0f, 0f, 100f);
                optionPanel.transform.localScale = Vector3.one;
                optionPanel.transform.localRotation = Quaternion.identity;
                optionPanel.mainLobby = this;
            }
        }
        optionPanel.OpenOptionPanel();
    }

    /// <summary>
    /// Does nothing when the panel was never created.
    /// </summary>
    public void CloseOptionPanel() {
        if (optionPanel != null) {
            optionPanel.gameObject.SetActive(false);
        }
    }

    AnnounceDownloadPopupPanel popupAnnounceDownloadPanelObj;
    /// <summary>
    /// Creates the download announcement panel once at the anchor origin, then activates it.
    /// </summary>
    public void OpenAnnounceDownloadPanel()
    {
        if( popupAnnounceDownloadPanelObj == null )
        {
            GameObject popupAnnounceDownloadPanelPrefabs = Resource.Load<GameObject>("Prefabs/CommonPopup/AnnounceDownloadPopupPanel");
            if( popupAnnounceDownloadPanelPrefabs != null )
            {
                popupAnnounceDownloadPanelPrefabs = Instantiate(popupAnnounceDownloadPanelPrefabs) as GameObject;
                popupAnnounceDownloadPanelObj = popupAnnounceDownloadPanelPrefabs.GetComponent<AnnounceDownloadPopupPanel>();
                popupAnnounceDownloadPanelObj.transform.parent = mainRootAnchorParentObj.transform;
                popupAnnounceDownloadPanelObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                popupAnnounceDownloadPanelObj.transform.localScale = Vector3.one;
                popupAnnounceDownloadPanelObj.transform.localRotation = Quaternion.identity;
            }
        }

        popupAnnounceDownloadPanelObj.gameObject.SetActive(true);
    }

    /// <summary>
    /// Creates the community panel once at z -300, activates it explicitly, and opens it.
    /// </summary>
    public void OpenFriendCommunityPanel()
    {
        if (friendCommunityPanel == null)
        {
            var communityPanelObj = Resource.Load<GameObject>("Prefabs/MainLobby/FriendCommunityPanel_2");
            if( communityPanelObj != null )
            {
                communityPanelObj = Instantiate(communityPanelObj) as GameObject;
                friendCommunityPanel = communityPanelObj.GetComponent<FriendCommunityPanel>();
                friendCommunityPanel.transform.parent = mainRootAnchorParentObj.transform;
                friendCommunityPanel.transform.localPosition = new Vector3(0f, 0f, -300f);
                friendCommunityPanel.transform.localScale = Vector3.one;
                friendCommunityPanel.transform.localRotation = Quaternion.identity;
                friendCommunityPanel.mainLobby = this;



                // Activated explicitly, in case the prefab is saved inactive.
                communityPanelObj.SetActive(true);
            }
        }

        friendCommunityPanel.OpenCommunityPanel();
    }
    

    void ClickWorldChallengeButton() {
        SoundManager.Instance.PlaySound(SoundManager.Concept.UI_TOUCH_XL, 0f, 1f);

		GameManager.Instance.EnterToWorldCupScene();
    }
    
    /// <summary>
    /// The coupon view reports back through OnCouponInput.
    /// </summary>
    void ClickCouponButton() {
        subMenuObj.SetActive(!subMenuObj.activeSelf);

        KakaoFenreto.Instance.ShowCouponView(OnCouponInput);
    }

    /// <summary>
    /// A successful coupon entry starts a purchase-verify request with a null payment id list;
    /// NetCouponVerifyResult handles the answer.
    /// </summary>
    void OnCouponInput(bool bSuccess) {
        Debug.Log("-----------OnCouponInput()------------");
        if (bSuccess) {
            Debug.Log("\tsuccess");
            List<string> paymentIDList = null;
            NetManager.Instance.BuyRealCashVerifyRequest(NetCouponVerifyResult, ref paymentIDList);
        }
        else {
            Debug.Log("\tfail");
        }
    }

    /// <summary>
    /// On success the local mail count grows by one and the badges are recomputed. The store-review
    /// callback uses this same handler.
    /// </summary>
    void NetCouponVerifyResult(bool bSuccess, int resultValue) {
        if (bSuccess) {
            GameManager.Instance.myMailTotalCount.v++;
            UpdateSubMenuBtnNewEffect();
        }
    }

    void ClickEventButton() {
    }

    /// <summary>
    /// Opens the community panel. When FRIENDS is launchable and no tutorial runs, it marks the
    /// tutorial consumed (-1), plays scene 1, and chains scene 2 from the end callback, hiding the
    /// community panel for it.
    /// </summary>
    void ClickFriendButton()
    {
        subMenuObj.SetActive(!subMenuObj.activeSelf);

        OpenFriendCommunityPanel();

        TutorialManager tutorialManager = TutorialManager.Instance;
        if (!tutorialManager.isRunning()) {
            if (tutorialManager.isLaunchable(Tutorial.Category.FRIENDS)) {
                tutorialManager.SetProperty(Tutorial.Category.FRIENDS, -1);

                tutorialManager.StartScene(Tutorial.Category.FRIENDS, 1/*페북친구 설명*/, 0);
                tutorialManager.onEndScene = (sceneNo) => {
                    if (sceneNo == 1) {
                        tutorialManager.StartScene(Tutorial.Category.FRIENDS, 2/*인게임친구 설명*/, 0);

                        if (friendCommunityPanel != null) {
                            friendCommunityPanel.gameObject.SetActive(false);
                        }
                    }
                };
                // The tutorial reward request is sent only when the device reports some network
                // reachability, and its result is ignored.
                if (Application.internetReachability != NetworkReachability.NotReachable) {
                    NetManager.Instance.TutorialRequest(null, (int)Tutorial.Reward.FRIENDS, 0);
                }
            }
        }
    }
    
    void SetModelText(string text) {
        modelBalloonLabel.text = text;
    }
    
    /// <summary>
    /// Picks the balloon text. While modelTextType is still 0, today's date is stored under a
    /// per-team key; if that key was never written, one of three greetings is shown. Otherwise
    /// three candidate lists are built from the 11 deck slots, and modelTextType decides between a
    /// deck hint (order 1) and a random tip (order 3).
    /// </summary>
    void UpdateModelText() {

        int randTemp = 0;

        if( modelTextType == 0 ) {
            int viewModelNo = PlayerPrefs.GetInt("#" + GameManager.Instance.myTeamName + "?modeldate");
            DateTime curTime = GameManager.Instance.GetDateTimeNow();
            // For day 5 of month 3 the value is Y*10000 + 300 + 5, so year, month and day occupy
            // separate digit groups of one integer.
            int curModelNo = curTime.Year * 10000 + curTime.Month * 100 + curTime.Day;

            PlayerPrefs.SetInt("#" + GameManager.Instance.myTeamName + "?modeldate", curModelNo);

            // PlayerPrefs.GetInt returns 0 only for a missing key, so any stored date, even
            // today's, falls through to the hint and tip logic.
            if (viewModelNo == 0) {
                randTemp = UnityEngine.Random.Range(0, 3);
                if (randTemp == 0) {
                    SetModelText(GameManager.Instance.GetLocalizationSystemTxt(6));
                }
                else if (randTemp == 1) {
                    SetModelText(GameManager.Instance.GetLocalizationSystemTxt(7));
                }
                else if (randTemp == 2) {
                    SetModelText(GameManager.Instance.GetLocalizationSystemTxt(8));
                }
                // Type 5000 with a count of 0 makes the next pick follow the rules for after a
                // tip.
                modelTextType = 5000;
                modelTextTypeCount = 0;
                return;
            }
        }

        // 컨디션 좋은 덱 카드 찾기.
        List<GameManager.PlayerInfo> listGoodPosCard = new List<GameManager.PlayerInfo>();
        // Deck slots 0 to 10; empty slots return null and are skipped. A condition of 3 or more
        // counts as good.
        for( int i = 0; i < 11; ++i )
        {
            GameManager.PlayerInfo playerInfoTemp = GameManager.Instance.GetDeckPlayerCardInfo(i);
            if( playerInfoTemp == null )
            {
                continue;
            }

            if( playerInfoTemp.condition >= 3 )
            {
                listGoodPosCard.Add(playerInfoTemp);
            }
        }

        // 11명 보유 카드에서 특정 포지션(가장 잘 뛰는 위치, 보유카드는 기본 위치에 뛰기 대문) 찾기.
        List<GameManager.PlayerInfo> listBadPosCard = new List<GameManager.PlayerInfo>();
        // A slot is badly placed when the card's matching rate for that slot in the current
        // formation is 0.8 or less, so a rate of exactly 0.8 is included.
        for (int i = 0; i < 11; ++i)
        {
            GameManager.PlayerInfo playerInfoTemp = GameManager.Instance.GetDeckPlayerCardInfo(i);
            if (playerInfoTemp == null)
            {
                continue;
            }
            if (GameManager.Instance.GetPlayerPositionMatchingRate(playerInfoTemp.tableOriginCardInfo.index, i, GameManager.Instance.myTeamFormation.v) <= 0.8f)
            {
                listBadPosCard.Add(playerInfoTemp);
            }
        }

        // 강화조건 충족카드 찾기.
        List<GameManager.PlayerInfo> listCanExpandPlayerList = new List<GameManager.PlayerInfo>();
        
        // Count of the upgrade item. Cards of grade 4 or higher are considered only while at least
        // one is held.
        int plusCardCnt = GameManager.Instance.GetMyItemTotalRemainCount((int)GameManager.ItemUniqueIndex.CODE_PLAYER_UPGRADE_10P);
        for (int i = 0; i < 11; ++i)
        {
            GameManager.PlayerInfo playerInfoTemp = GameManager.Instance.GetDeckPlayerCardInfo(i);
            if( playerInfoTemp == null )
            {
                continue;
            }

            // 등급 4부터는 강화 아이템이 있어야 한다.
            if( playerInfoTemp.tableOriginCardInfo.grade >= 4 && plusCardCnt <= 0 )
            {
                continue;

            }

            // 특정 포지션(가장 잘 뛰는 위치, 보유카드는 기본 위치에 뛰기 대문) 에 해당하지 않는 선수들 중에. 강화가능한 카드(레벨 충분 좋은 포지션 있음) 찾기.
            bool bMyHaveThisCardIndex = false;
            // A card qualifies only if the player owns another card with the same origin index;
            // the card's own entry is skipped by its unique id.
            foreach (KeyValuePair<Int64, object> iter in GameManager.Instance.myAllPlayerCardMap)
            {
                GameManager.PlayerInfo iterPlayerInfo = iter.Value as GameManager.PlayerInfo;

                if (iter.Key == playerInfoTemp.uniqId)
                {
					continue;
                }

                if (iterPlayerInfo.tableOriginCardInfo.index == playerInfoTemp.tableOriginCardInfo.index)
                {
					bMyHaveThisCardIndex = true;
                    break;
				}
            }

            if( bMyHaveThisCardIndex == false )
            {
                continue;
            }

            int levelLimit = 0;

            // Maps grade to a level cap: 0 normal, 1-2 special, 3-4 rare, 5-6 elite, 7-8 master, 9
            // legend. Any other grade leaves the cap at 0, so every level meets it.
            switch (playerInfoTemp.tableOriginCardInfo.grade)
            {
                case 0:
                    levelLimit = PlayerCardEvolutionPopup.NormalGradeMaxLevel;
                    break;
                case 1:
                case 2:
                    levelLimit = PlayerCardEvolutionPopup.SpecialGradeMaxLevel;
                    break;
                case 3:
                case 4:
                    levelLimit = PlayerCardEvolutionPopup.RareGradeMaxLevel;
                    break;
                case 5:
                case 6:
                    levelLimit = PlayerCardEvolutionPopup.EliteGradeMaxLevel;
                    break;
                case 7:
                case 8:
                    levelLimit = PlayerCardEvolutionPopup.MasterGradeMaxLevel;
                    break;
                case 9:
                    levelLimit = PlayerCardEvolutionPopup.LegendGradeMaxLevel;
                    break;
                default:
                    break;
            }

            // Example: a grade-1 card at the special cap with maxgrade 3 is added; the same card
            // one level below the cap, or already at its maxgrade, is not.
            if( playerInfoTemp.level >= levelLimit && playerInfoTemp.tableOriginCardInfo.grade < playerInfoTemp.tableOriginCardInfo.maxgrade )
            {
                listCanExpandPlayerList.Add(playerInfoTemp);
			}
        }

        // 오더
        bool newOrder = false;

        // newOrder is true when any of the three lists has a candidate.
        if (listGoodPosCard.Count > 0 || listBadPosCard.Count > 0 || listCanExpandPlayerList.Count > 0) {
            newOrder = true;
        }

        // A tip is the default. From type 0, a hint comes with 40% chance (rand 0-39 of 0-99) when
        // candidates exist. After tips (5000+), a hint is forced once three tips ran in a row.
        // After hints (1000-3999) a tip always follows. Values 4000-4999 pick a hint whenever
        // possible.
        int orderType = 3;
        
        if (modelTextType == 0) {
            int rand = UnityEngine.Random.Range(0, 100);
            if (newOrder) {
                if (rand < 40) {
                    orderType = 1;
                }
                else {
                    orderType = 3;
                }
            }
            else {
                orderType = 3;
            }
        }
        else if (modelTextType >= 5000) {
            if (modelTextTypeCount >= 3) {
                if (newOrder) {
                    orderType = 1;
                }
                else {
                    orderType = 3;
                }
            }
            else {
                orderType = 3;
            }
        }
        else if (modelTextType < 4000) {
            orderType = 3;
        }
        else {
            if (newOrder) {
                orderType = 1;
            }
            else {
                orderType = 3;
            }
        }
        
        // Chooses evenly among the non-empty lists: totalCnt counts them, and temp walks them in
        // the order good, bad, upgrade, with each skipped non-empty list subtracting one. Example:
        // good empty, bad and upgrade filled gives totalCnt 2; temp 1 passes bad (becoming 0) and
        // picks upgrade.
        if ( orderType == 1 )
        {
            int totalCnt = 0;

            if (listGoodPosCard.Count > 0)
                totalCnt++;
            if (listBadPosCard.Count > 0)
                totalCnt++;
            if (listCanExpandPlayerList.Count > 0)
                totalCnt++;
            int temp = UnityEngine.Random.Range(0, totalCnt);

            // A random player from the list and one of three localized texts are used. The type
            // records the family and text, so good-condition text 2 is stored as 1002.
            if (listGoodPosCard.Count > 0 && temp == 0)
            {
                GameManager.PlayerInfo tempPlayer = listGoodPosCard[UnityEngine.Random.Range(0, listGoodPosCard.Count)];
                randTemp = UnityEngine.Random.Range(0, 3);
                if (randTemp == 0)
                {
                    SetModelText(String.Format(GameManager.Instance.GetLocalizationSystemTxt(9), tempPlayer.tableOriginCardInfo.targetName));
                }
                else if (randTemp == 1)
                {
                    SetModelText(String.Format(GameManager.Instance.GetLocalizationSystemTxt(10), tempPlayer.tableOriginCardInfo.targetName));
                }
                else if (randTemp == 2)
                {
                    SetModelText(String.Format(GameManager.Instance.GetLocalizationSystemTxt(11), tempPlayer.tableOriginCardInfo.targetName));
                }

                // The streak grows when the previous text was also any hint (1000-3999), otherwise
                // it restarts at 1; the other two hint branches use the same rule.
                if (modelTextType >= 1000 && modelTextType < 4000)
                {
                    modelTextTypeCount++;
                }
                else
                {
                    modelTextTypeCount = 1;
                }
                modelTextType = 1000 + randTemp;
                return;
            }
            else if (listGoodPosCard.Count > 0)
            {
                temp = temp - 1;
            }

            // Same pattern for bad-position texts 12 to 14, recorded as 2000 plus the text number.
            if (listBadPosCard.Count > 0 && temp == 0)
            {
                GameManager.PlayerInfo tempPlayer = listBadPosCard[UnityEngine.Random.Range(0, listBadPosCard.Count)];
                randTemp = UnityEngine.Random.Range(0, 3);
                if (randTemp == 0)
                {
                    SetModelText(String.Format(GameManager.Instance.GetLocalizationSystemTxt(12), tempPlayer.tableOriginCardInfo.targetName));
                }
                else if (randTemp == 1)
                {
                    SetModelText(String.Format(GameManager.Instance.GetLocalizationSystemTxt(13), tempPlayer.tableOriginCardInfo.targetName));
                }
                else if (randTemp == 2)
                {
                    SetModelText(String.Format(GameManager.Instance.GetLocalizationSystemTxt(14), tempPlayer.tableOriginCardInfo.targetName));
                }

                if (modelTextType >= 1000 && modelTextType < 4000)
                {
                    modelTextTypeCount++;
                }
                else
                {
                    modelTextTypeCount = 1;
                }
                modelTextType = 2000 + randTemp;
                return;
            }
            else if (listBadPosCard.Count > 0)
            {
                temp = temp - 1;
            }

            // Same pattern for upgrade texts 15 to 17, recorded as 3000 plus the text number.
            if (listCanExpandPlayerList.Count > 0 && temp == 0)
            {
                GameManager.PlayerInfo tempPlayer = listCanExpandPlayerList[UnityEngine.Random.Range(0, listCanExpandPlayerList.Count)];
                randTemp = UnityEngine.Random.Range(0, 3);
                if (randTemp == 0)
                {
                    SetModelText(String.Format(GameManager.Instance.GetLocalizationSystemTxt(15), tempPlayer.tableOriginCardInfo.targetName));
                }
                else if (randTemp == 1)
                {
                    SetModelText(String.Format(GameManager.Instance.GetLocalizationSystemTxt(16), tempPlayer.tableOriginCardInfo.targetName));
                }
                else if (randTemp == 2)
                {
                    SetModelText(String.Format(GameManager.Instance.GetLocalizationSystemTxt(17), tempPlayer.tableOriginCardInfo.targetName));
                }

                if (modelTextType >= 1000 && modelTextType < 4000)
                {
                    modelTextTypeCount++;
                }
                else
                {
                    modelTextTypeCount = 1;
                }
                modelTextType = 3000 + randTemp;
                return;
            }
            else if (listCanExpandPlayerList.Count > 0)
            {
                temp = temp - 1;
            }
        }
        else if (orderType == 3)
        {
            // With an empty tip map nothing is written and the balloon keeps its text. Otherwise a
            // tip index is drawn, and the streak grows if the previous text was also a tip.
            if (GameManager.Instance.tipTableMap.Count > 0)
            {
                randTemp = UnityEngine.Random.Range(0, GameManager.Instance.tipTableMap.Count);
                if (modelTextType >= 5000)
                {
                    modelTextTypeCount++;
                }
                else
                {
                    modelTextTypeCount = 1;
                }
                modelTextType = 5000 + randTemp;
                // The map is walked while counting randTemp down, so the tip shown is the entry at
                // that position in enumeration order. Example: randTemp 2 passes two entries and
                // shows the third.
                foreach (KeyValuePair<int, object> iter in GameManager.Instance.tipTableMap)
                {
                    GameManager.TipTable table = iter.Value as GameManager.TipTable;

                    if (randTemp > 0)
                    {
                        randTemp--;
                        continue;
                    }
                    SetModelText(table.content);
                    break;
                }
                return;
            }
        }
    }

    /// <summary>
    /// Opens the store review page; OnReviewCallback receives the result.
    /// </summary>
    void OpenReviewPopupPanel() {
        KakaoFenreto.Instance.ShowReviewRequestPage(OnReviewCallback);
    }

    /// <summary>
    /// On success it runs the same purchase-verify request as a coupon, and NetCouponVerifyResult
    /// handles the answer.
    /// </summary>
    void OnReviewCallback(bool bSuccess) {
        Debug.Log("-----------OnReviewCallback()------------");
        if (bSuccess) {
            Debug.Log("\tsuccess");
            List<string> paymentIDList = null;
            NetManager.Instance.BuyRealCashVerifyRequest(NetCouponVerifyResult, ref paymentIDList);
        }
        else {
            Debug.Log("\tfail");
        }
    }

    void CloseReviewPopupPanel()
    {
        reviewPopupPanelObj.SetActive(false);
    }

    /// <summary>
    /// Records the review with MissionManager, opens the store page, hides the panel and resumes
    /// the popup chain. Cancel only hides the panel and resumes.
    /// </summary>
    void ClickReviewPopupOkButton()
    {
        MissionManager.Instance.MarketReview();
        Application.OpenURL("market://details?id=com.fenretotr.goley");
        CloseReviewPopupPanel();

        ShowPopups();
    }

    void ClickReviewPopupCancelButton()
    {
        CloseReviewPopupPanel();

        ShowPopups();
    }

	/// <summary>
	/// Hides the entrance-limit panel opened by ClickEnterSpecialLeagueButton.
	/// </summary>
	void onClick_EntranceLimitOK()
	{
		EnteranceLimitPanel.SetActive (false);
	}

    /// <summary>
    /// 샾 이벤트 체크
    /// 샾 이벤트가 있으면 샾 버튼위에 표시를 한다.
    /// </summary>
    void CheckShopEvent()
    {
        // A sale counts when now lies in the half-open range [start, end) and its OS type is 0 or
        // 2; the loop stops at the first match.
        GameManager gameMgr = GameManager.Instance;
        DateTime time = gameMgr.GetDateTimeNow();
        bool bSale = false;
        bool bEvent = false;

        // 샵 판매 이벤트 체크
        foreach( PktStruct.EVENT_INFO.SHOP_SALE temp in gameMgr.m_cShopSaleEventList )
        {
            if (temp.m_tStartDate <= time && time < temp.m_tEndDate) {
                if (temp.m_nOSType == 0 || temp.m_nOSType == 2) {
                    bSale = true;
                    break;
                }
            }            
        }

		// 이벤트 상품 이벤트 체크
		foreach (PktStruct.EVENT_INFO.CASH_ITEM_PAYMENT temp in gameMgr.m_cCashItemPaymentEventList) {
            if (temp.m_tStartDate <= time && time < temp.m_tEndDate) {
                bool eventInProgress = true;
                // A cash-item event counts under the same date and OS tests only while this
                // player's purchase record, if there is one, is below the event's max buy count.
                // No record means still open.
                int record_index = gameMgr.m_cEventRecordList.FindIndex(record => record.m_nEventType == temp.m_nEventType && record.m_nEventNo == temp.m_nEventNo);
                if (record_index != -1) {
                    eventInProgress = gameMgr.m_cEventRecordList[record_index].m_nCount < temp.m_nMaxBuyCount;
                }
                if (eventInProgress) {
                    if (temp.m_nOSType == 0 || temp.m_nOSType == 2) {
                        bEvent = true;
                        break;
                    }
                }
            }
        }
        
        // Both kinds found give the EventSale label, one kind gives Sale or Event, and none
        // removes the label from the shop button.
        if (bSale || bEvent) {
            LabelEffect.LabelAnimation ani ;
            if (bSale && bEvent) {
                ani = LabelEffect.LabelAnimation.EventSale;
            } else if (bSale) {
                ani = LabelEffect.LabelAnimation.Sale;
            } else { // (bEvent)
                ani = LabelEffect.LabelAnimation.Event;
            }
            Vector3 position = new Vector3(-40, 50, -30);
            Vector3 scale = new Vector3(0.4f, 0.4f, 1);
            LabelEffect.AttachLabel(shopButtonObj.transform, ani, scale, position);
        }
        else {
            LabelEffect.DetachLabel(shopButtonObj.transform);
        }
    }
    
    /// <summary>
    /// Opens at most one event popup per call, for a running cash-item event with OS type 0 or 2
    /// (the end date is inclusive here). The purchase count must be below the max, and both the
    /// per-event key and the per-image-URL key must hold a date before today.
    /// </summary>
    public bool CheckEvent_CashItemPayment()
    {
        foreach (PktStruct.EVENT_INFO.CASH_ITEM_PAYMENT temp in GameManager.Instance.m_cCashItemPaymentEventList) {
            if (true == (temp.m_nOSType == 0 || temp.m_nOSType == 2)) {
                DateTime time = GameManager.Instance.GetDateTimeNow();
                bool bIsMaxBuyCount = true;

                if (temp.m_tStartDate <= time && time <= temp.m_tEndDate)
                {
                    for (int i = 0; i < GameManager.Instance.m_cEventRecordList.Count; ++i)
                    {
                        if (GameManager.Instance.m_cEventRecordList[i].m_nEventNo == temp.m_nEventNo &&
                           GameManager.Instance.m_cEventRecordList[i].m_nEventType == temp.m_nEventType)
                        {
                            if (GameManager.Instance.m_cEventRecordList[i].m_nCount >= temp.m_nMaxBuyCount)
                                bIsMaxBuyCount = false;
                        }
                    }

                    // Dates are compared as Y*10000+M*100+D integers, and the default read value
                    // is lower than any current date, so a never-written key always passes.
                    int nTodayDate = time.Year * 10000 + time.Month * 100 + time.Day;
                    int nTempVal = PlayerPrefs.GetInt("#" + GameManager.Instance.myTeamName + "?" + "event+" + temp.m_nEventType.ToString() + "," + temp.m_nEventNo.ToString(), 20000101);

                    if (bIsMaxBuyCount && nTempVal < nTodayDate)
                    {
                        // Both keys are set to today, so two events sharing one image URL produce
                        // only one popup a day.
                        nTempVal = PlayerPrefs.GetInt("#" + GameManager.Instance.myTeamName + "?" + "event+" + temp.m_sProfileUrl, 20000101);
                        if (nTempVal < nTodayDate)
                        {
                            PlayerPrefs.SetInt("#" + GameManager.Instance.myTeamName + "?" + "event+" + temp.m_sProfileUrl, nTodayDate);
                            PlayerPrefs.SetInt("#" + GameManager.Instance.myTeamName + "?" + "event+" + temp.m_nEventType.ToString() + "," + temp.m_nEventNo.ToString(), nTodayDate);
                            
                            OpenEventPopup(temp.m_sProfileUrl);
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The event popup is created once at z -200 and reused.
    /// </summary>
    private void OpenEventPopup(string url) {
        if (eventPopup == null) {
            var eventPopupPrefab = Resource.Load<GameObject>("Prefabs/CommonPopup/EventPopup");
            var instance = Instantiate(eventPopupPrefab) as GameObject;
            instance.transform.parent = mainRootAnchorParentObj.transform;
            instance.transform.localPosition = new Vector3(0, 0, -200);
            instance.transform.localScale = Vector3.one;
            instance.transform.localRotation = Quaternion.identity;

            eventPopup = instance.GetComponent<EventPopup>();
        }

        // ShowPopups is passed as the close callback, so the chain continues after this popup.
        eventPopup.OpenPanel(url ,true, ShowPopups);
    }
    /// <summary>
    /// The null check drops an image that arrives after the lobby is destroyed, as in
    /// LoadMyProfileImage.
    /// </summary>
    public void Load_Event1Image(string param, Texture2D texture)
    {
        if( this == null )
        {
            return;
        }

        texture_Event1.mainTexture = texture;
    }
    
    public void onClick_Event1OK()
    {
        eventPanel.SetActive(false);
    }

    // 마감 6시간 전부터 타이머 표시
    void CheckBattleLeagueDeadline() {
        // Both timers stay as they are unless battle league (button 2) is unlocked.
        if (cupEasyModeClearCnt < gameModeObjectBtns[2].unlockCount) {
            return;
        }

        DateTime time = GameManager.Instance.GetDateTimeNow();
        DateTime endTime = GameManager.Instance.myGroupBattleLeagueNextDate;
        TimeSpan timeSpan = endTime - time;

        // Example: 5 h 59 min left gives Days 0 and Hours 5, so both timers show; 6 h 0 min gives
        // Hours 6 and hides them, as does an exactly zero span.
        if (timeSpan.Days == 0 && timeSpan.Hours < 6 && timeSpan != TimeSpan.Zero) {
            modeSelectBtn_timer.SetActive(true);
            battleLeagueButton_timer.SetActive(true);
        }
        else {
            modeSelectBtn_timer.SetActive(false);
            battleLeagueButton_timer.SetActive(false);
        }
    }

    /// <summary>
    /// One popup instance serves every message, and its handlers are wired once. OK only closes,
    /// while confirm and cancel also settle a pending multiplayer invitation. Each call replaces
    /// the text and the button style.
    /// </summary>
    public void OpenNormalPopup(string text, NormalPopup.ButtonsStyle buttonStyle = NormalPopup.ButtonsStyle.Ok) {
        if (normalPopup == null) {
            GameObject normalPopupObj = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
            GameObject obj = Instantiate(normalPopupObj) as GameObject;
            Transform objTrans = obj.transform;
            objTrans.parent = mainRootAnchorParentObj.transform;
            objTrans.localScale = Vector3.one;
            objTrans.localRotation = Quaternion.identity;
            objTrans.localPosition = new Vector3(0, 0, -500);

            normalPopup = obj.GetComponent<NormalPopup>();
            // The OK handler does not read multiGameInvitePopup, so an invitation answered this
            // way stays flagged until the next confirm or cancel.
            normalPopup.onClickOkButton = (button) => {
                normalPopup.ClosePopup();
            };
            normalPopup.onClickConfirmButton = ClickNormalPopupConfirmButton;
            normalPopup.onClickCancelButton = ClickNormalPopupCancelButton;
        }

        normalPopup.buttonsStyle = buttonStyle;
        normalPopup.OpenPopup(text, string.Empty);
    }

    /// <summary>
    /// Accepting reopens the multiplayer panel, shows the team-search wait popup and replies with
    /// the stored names and battle type. The flag is cleared even if the panel could not be
    /// created.
    /// </summary>
    void ClickNormalPopupConfirmButton(NormalPopup.Button clickButton) {
        if (normalPopup != null) {
            normalPopup.ClosePopup();
        }

        if (multiGameInvitePopup) {
            OpenMultiGameMainPanel();
            if (multiGameMainPanel != null) {
                multiGameMainPanel.OpenWaitPopup(MultiGameMainPanel.WaitPopupType.FIND_TEAM);

                MultiGameManager.Instance.StartInviteReply(multiInviteTeamName, multiGameRoomMasterName, multiGameChallengerName, multiGameBattleType);
            }

            multiGameInvitePopup = false;
        }
    }

    /// <summary>
    /// Declining refuses the invitation by team name and clears the flag.
    /// </summary>
    void ClickNormalPopupCancelButton(NormalPopup.Button clickButton) {
        if (normalPopup != null) {
            normalPopup.ClosePopup();
        }

        if (multiGameInvitePopup) {
            MultiGameManager.Instance.RefuseInvite(multiInviteTeamName);

            multiGameInvitePopup = false;
        }
    }

    /// <summary>
    /// Gives back the loading panel and one lock reference taken for the entry attempt. Tries below
    /// 4 get localized text 20, and later tries get text 21.
    /// </summary>
    public void FailEnterToBattleLeague(int tryCount) {
        SceneManager.Instance.CloseBaseLoadingPanel();
        DecreaseSceneLockRef();
        
        if (tryCount < 4) {
            // 입장 실패 메시지
            OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(20), NormalPopup.ButtonsStyle.Ok);
        }
        else {
            // 입장 실패 메시지 (잠시 후 다시 시도)
            OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(21), NormalPopup.ButtonsStyle.Ok);
        }
    }

    /// <summary>
    /// Adds the collaboration button under the coupon button's grandparent at (535, 174, 50) and
    /// routes its click by name to ClickCollaboButton.
    /// </summary>
    private void AttachCollaboButton() {
        UISprite buttonSprite = null;

        GameObject buttonPrefab = Resource.Load<GameObject>("Prefabs/Collabo/MainLobbyCollaboButton");
        if (buttonPrefab != null) {
            GameObject buttonObj = Instantiate(buttonPrefab) as GameObject;
            Transform buttonTrans = buttonObj.transform;
            buttonTrans.parent = couponButtonObj.transform.parent.parent;
            buttonTrans.localScale = Vector3.one;
            buttonTrans.localRotation = Quaternion.identity;
            buttonTrans.localPosition = new Vector3(535, 174, 50);
            UIButtonMessage messager = buttonObj.GetComponent<UIButtonMessage>();
            messager.target = gameObject;
            messager.functionName = "ClickCollaboButton";
            
            Transform backgroundTrans = buttonObj.transform.FindChild("Background");
            if (backgroundTrans != null) {
                buttonSprite = backgroundTrans.GetComponent<UISprite>();
            }
        }

        // Both events give sprite EventMode3, monster only gives EventMode2, and animation only
        // gives EventMode4. With neither event, the prefab's sprite stays and is still resized.
        if (buttonSprite != null) {
            if (GameManager.Instance.collaboMonsterEvent && GameManager.Instance.collaboAnimationEvent) {
                buttonSprite.spriteName = "NewLobby_EventMode3";
            } else if (GameManager.Instance.collaboMonsterEvent) {
                buttonSprite.spriteName = "NewLobby_EventMode2";
            } else if (GameManager.Instance.collaboAnimationEvent) {
                buttonSprite.spriteName = "NewLobby_EventMode4";
            }
            
            buttonSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Creates a new notice popup each time the zero-remaining-item play flag is set, and returns
    /// true so a caller can treat it as a popup turn.
    /// </summary>
    public bool CheckUseShoesUniformItemPopup() {
        if (GameManager.Instance.remainItemZeroGamePlay == true) {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/UseItemNoticePopup");
            GameObject popup = Instantiate(prefab) as GameObject;

            popup.transform.parent = mainRootAnchorParentObj.transform;
            popup.transform.localPosition = new Vector3(0f, 0f, 0f);
            popup.transform.localScale = Vector3.one;
            popup.transform.localRotation = Quaternion.identity;

            UseItemNoticePopup useItemNP = popup.GetComponent<UseItemNoticePopup>();
            useItemNP.mainLobby = this;
            useItemNP.OpenPanel();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Creates the inactive-user reward popup once and links it to this lobby. The callers below
    /// use it right after.
    /// </summary>
    void CheckLoadInactivityUserPopup( ) {
        if( inActivityUserRewardPopup == null ) {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/InActivityUserRewardPanel");
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = mainRootAnchorParentObj.transform;
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.identity;
            inActivityUserRewardPopup = obj.GetComponent<InActivityUserRewardPopup>();
            inActivityUserRewardPopup.mainLobby = this;
        }
    }

    /// <summary>
    /// The cash reward takes priority over gold: SetInfo(true) for cash, false for gold. The popup
    /// is created once under this lobby at z -500 and reactivated on later calls.
    /// </summary>
    public bool CheckFixedChargeRewardPopup() {
        if (GameManager.Instance.fixedChargeCashIsRewardPopup) {
            if (fixedChargeRewardPopupPrefabs == null) {
                GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/FixedChargeRewardPopup");
                if (prefab != null) {
                    fixedChargeRewardPopupPrefabs = Instantiate(prefab) as GameObject;
                    fixedChargeRewardPopupPrefabs.transform.parent = transform;
                    fixedChargeRewardPopupPrefabs.transform.localScale = Vector3.one;
                    fixedChargeRewardPopupPrefabs.transform.localPosition = new Vector3(0f, 0f, -500f);
                    fixedChargeRewardPopupPrefabs.transform.localRotation = Quaternion.identity;

                    FixedChargeRewardPopup rewardPopup = fixedChargeRewardPopupPrefabs.GetComponent<FixedChargeRewardPopup>();
                    rewardPopup.SetInfo(true);
                    fixedChargeRewardPopupPrefabs.SetActive(true);
                }
            }
            else {
                FixedChargeRewardPopup rewardPopup = fixedChargeRewardPopupPrefabs.GetComponent<FixedChargeRewardPopup>();
                rewardPopup.SetInfo(true);
                fixedChargeRewardPopupPrefabs.SetActive(true);
            }

            return true;

        } else if (GameManager.Instance.fixedChargeGoldIsRewardPopup) {
            if (fixedChargeRewardPopupPrefabs == null) {
                GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/FixedChargeRewardPopup");
                if (prefab != null) {
                    fixedChargeRewardPopupPrefabs = Instantiate(prefab) as GameObject;
                    fixedChargeRewardPopupPrefabs.transform.parent = transform;
                    fixedChargeRewardPopupPrefabs.transform.localScale = Vector3.one;
                    fixedChargeRewardPopupPrefabs.transform.localPosition = new Vector3(0f, 0f, -500f);
                    fixedChargeRewardPopupPrefabs.transform.localRotation = Quaternion.identity;

                    FixedChargeRewardPopup rewardPopup = fixedChargeRewardPopupPrefabs.GetComponent<FixedChargeRewardPopup>();
                    rewardPopup.SetInfo(false);
                    fixedChargeRewardPopupPrefabs.SetActive(true);
                }
            }
            else {
                FixedChargeRewardPopup rewardPopup = fixedChargeRewardPopupPrefabs.GetComponent<FixedChargeRewardPopup>();
                rewardPopup.SetInfo(false);
                fixedChargeRewardPopupPrefabs.SetActive(true);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Shows the wish-card popup on the first check each day per team, using a '$'-prefixed key.
    /// The key joins year, month and day without padding, so month 3 day 5 appends "35" after the
    /// year. Returns true only when the popup was created.
    /// </summary>
    public bool CheckThisWeekWishCard() {
        DateTime dateTimeNow = GameManager.Instance.GetDateTimeNow();
        // The key is written before the prefab is loaded.
        string todayDateTimeStr = dateTimeNow.Year.ToString() + dateTimeNow.Month.ToString() + dateTimeNow.Day.ToString();

        int todayWishCard = PlayerPrefs.GetInt("$" + GameManager.Instance.myTeamName + "?" + todayDateTimeStr, 0);

        if (todayWishCard == 0) {
            PlayerPrefs.SetInt("$" + GameManager.Instance.myTeamName + "?" + todayDateTimeStr, 1);

            GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/ThisWeekWishCardPopup");
           
            if (prefab != null) {
                prefab = Instantiate(prefab) as GameObject;
                prefab.transform.parent = mainRootAnchorParentObj.transform;
                prefab.transform.localPosition = Vector3.zero;
                prefab.transform.localScale = Vector3.one;
                prefab.transform.localRotation = Quaternion.identity;
                
                prefab.SetActive(true);

                return true;
            }
        }

        return false;

    }

    /// <summary>
    /// Handles one item per call, in priority order. The comeback flag shows the comeback popup.
    /// Otherwise the first own A-match reward is taken from its list and shown with table type 1,
    /// then the first invited user who returned is shown with contact table 2, and otherwise the
    /// first friend A-match reward is shown with table type 2.
    /// </summary>
    public bool CheckInactivityUserPopup() {
        if (GameManager.Instance.comeBackUserReward) {
            GameManager.Instance.comeBackUserReward = false;
            if (comebackUserMainLobbyPopupObj == null) {
                GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/ComebackUserMainLobbyPopup");
                comebackUserMainLobbyPopupObj = Instantiate(prefab) as GameObject;
                comebackUserMainLobbyPopupObj.transform.parent = mainRootAnchorParentObj.transform;
                comebackUserMainLobbyPopupObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                comebackUserMainLobbyPopupObj.transform.localScale = Vector3.one;
                comebackUserMainLobbyPopupObj.transform.localRotation = Quaternion.identity;
            }
            return true;
        } else if (GameManager.Instance.comeBackUserMyAMatchRewardList.Count > 0) {
            int templateId = GameManager.Instance.comeBackUserMyAMatchRewardList[0].Value;
            GameManager.Instance.comeBackUserMyAMatchRewardList.RemoveAt(0);

            GameManager.InActivityUserTable inactivityUserTable = GameManager.Instance.GetInActivityUserTable(1, templateId);
            if (inactivityUserTable != null) {
                CheckLoadInactivityUserPopup();
                inActivityUserRewardPopup.OpenInactivityUserAchievement(templateId, inactivityUserTable.itemCode[0], inactivityUserTable.itemCount[0], inactivityUserTable.itemCode[1], inactivityUserTable.itemCount[1]);
                return true;
            }
        }

        // The returned-user entry returns true even when contact table 2 is missing and nothing is
        // opened. Each table supplies two item code and count pairs, at indexes 0 and 1.
        if (GameManager.Instance.comeBackUserList.Count > 0) {
            string kakaoId = GameManager.Instance.comeBackUserList[0];
            GameManager.Instance.comeBackUserList.RemoveAt(0);

            CheckLoadInactivityUserPopup();
            GameManager.InActivityUserContactTable inactivityUserContactTable = GameManager.Instance.GetInActivityUserContactTable(2);
            if (inactivityUserContactTable != null) {
                inActivityUserRewardPopup.OpenInviteUserLogin(kakaoId, inactivityUserContactTable.itemCode[0], inactivityUserContactTable.itemCount[0], inactivityUserContactTable.itemCode[1], inactivityUserContactTable.itemCount[1]);
            }

            return true;
        } else if (GameManager.Instance.comeBackUserFriendAMatchRewardList.Count > 0) {
            string kakaoId = GameManager.Instance.comeBackUserFriendAMatchRewardList[0].Key;
            int templateId = GameManager.Instance.comeBackUserFriendAMatchRewardList[0].Value;
            GameManager.Instance.comeBackUserFriendAMatchRewardList.RemoveAt(0);

            GameManager.InActivityUserTable inactivityUserTable = GameManager.Instance.GetInActivityUserTable(2, templateId);
            if (inactivityUserTable != null) {
                CheckLoadInactivityUserPopup();
                inActivityUserRewardPopup.OpenInviteUserAchievement(kakaoId, templateId, inactivityUserTable.itemCode[0], inactivityUserTable.itemCount[0], inactivityUserTable.itemCode[1], inactivityUserTable.itemCount[1]);
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Creates the achievement popup once at the anchor origin and opens it on every call.
    /// </summary>
    public void OpenInactivityUserAchievementPopup() {
        if (inActivityUserAchievementPopup == null) {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/InActivityUserAchievementPopup");
            prefab = Instantiate(prefab) as GameObject;
            prefab.transform.parent = mainRootAnchorParentObj.transform;
            prefab.transform.localPosition = new Vector3(0f, 0f, 0f);
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localRotation = Quaternion.identity;
            inActivityUserAchievementPopup = prefab.GetComponent<InActivityUserAchievementPopup>();
        }

        inActivityUserAchievementPopup.OpenPanel();
    }

    /// <summary>
    /// Shows the monster collaboration point reward popup once per received flag, clearing the flag
    /// first. Its button is routed by method name to CloseCollaboRewardPopup.
    /// </summary>
    public bool CheckCollaboRewardPopup() {
        bool popped = false;

        if (GameManager.Instance.collaboMonsterPointRewardReceived) {
            GameManager.Instance.collaboMonsterPointRewardReceived = false;
            GameObject prefab = Resource.Load<GameObject>("Prefabs/Collabo/Monster/MonsterCollaboPointRewardPopup");
            monsterCollaboPointRewardPopupObj = Instantiate(prefab) as GameObject;
            Transform trans = monsterCollaboPointRewardPopupObj.transform;
            trans.parent = transform.parent;
            trans.localScale = Vector3.one;
            trans.localRotation = Quaternion.identity;
            trans.localPosition = new Vector3(0, 0, 100);

            UIButtonMessage messager = monsterCollaboPointRewardPopupObj.GetComponentInChildren<UIButtonMessage>();
            messager.target = gameObject;
            messager.functionName = "CloseCollaboRewardPopup";

            monsterCollaboPointRewardPopupObj.SetActive(true);
            popped = false;
        }

        return popped;
    }

    void CloseCollaboRewardPopup() {
        monsterCollaboPointRewardPopupObj.SetActive(false);
    }

    /// <summary>
    /// With both events on, a selection popup lets the player choose. With only the monster event
    /// its menu opens directly, and otherwise the animation menu opens.
    /// </summary>
    public void ClickCollaboButton() {
        if (GameManager.Instance.collaboMonsterEvent && GameManager.Instance.collaboAnimationEvent) {
            if (collaboSelection == null) {
                GameObject prefab = Resource.Load<GameObject>("Prefabs/Collabo/CollaboSelection");
                GameObject obj = Instantiate(prefab) as GameObject;
                Transform objTrans = obj.transform;
                objTrans.parent = transform.parent;
                objTrans.localScale = Vector3.one;
                objTrans.localRotation = Quaternion.identity;
                objTrans.localPosition = new Vector3(0, 0, 100);

                collaboSelection = obj.GetComponent<CollaboSelection>();
                collaboSelection.onClickClose = collaboSelection.ClosePopup;
                collaboSelection.onClickCollaboButton = OnClickCollaboSelectionButton;
            }

            collaboSelection.OpenPopup();
        } else if (GameManager.Instance.collaboMonsterEvent) {
            OpenMonsterCollaboMenu();
        } else {
            OpenAnimationCollaboMenu();
        }
    }

    /// <summary>
    /// Button 1 opens the monster menu and button 2 the animation menu, each closing the selection
    /// first; other indexes are ignored.
    /// </summary>
    void OnClickCollaboSelectionButton(int buttonIndex) {
        if (buttonIndex == 1) {
            OpenMonsterCollaboMenu();
            collaboSelection.ClosePopup();
        }
        else if (buttonIndex == 2) {
            OpenAnimationCollaboMenu();
            collaboSelection.ClosePopup();
        }
    }

    /// <summary>
    /// The monster menu is created once under this lobby's parent at z 300 and opened with argument
    /// 1 on every call.
    /// </summary>
    void OpenMonsterCollaboMenu() {
        if (monsterCollaboMenu == null) {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/Collabo/Monster/MonsterCollaboMenuPanel");
            GameObject obj = Instantiate(prefab) as GameObject;
            Transform objTrans = obj.transform;
            objTrans.parent = transform.parent;
            objTrans.localScale = Vector3.one;
            objTrans.localRotation = Quaternion.identity;
            objTrans.localPosition = new Vector3(0, 0, 300);
            monsterCollaboMenu = obj.GetComponent<MonsterCollaboMenu>();
            monsterCollaboMenu.mainLobby = this;
        }
        monsterCollaboMenu.OpenPopup(1);
    }

    /// <summary>
    /// The animation menu is built the same way and opened without arguments.
    /// </summary>
    void OpenAnimationCollaboMenu() {
        if (animationCollaboMenu == null) {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/Collabo/Animation/ChaguAnimationPanel");
            GameObject obj = Instantiate(prefab) as GameObject;
            Transform objTrans = obj.transform;
            objTrans.parent = transform.parent;
            objTrans.localScale = Vector3.one;
            objTrans.localRotation = Quaternion.identity;
            objTrans.localPosition = new Vector3(0, 0, 300);
            animationCollaboMenu = obj.GetComponent<AnimationCollaboMenuPanel>();
            animationCollaboMenu.mainLobby = this;
        }
        animationCollaboMenu.OpenPanel();
    }

    void ClickInactivityUserButton() {
        OpenInactivityUserAchievementPopup();
    }
    
    // $ 빙고미션
    public void ActivateBingoButton(bool active) {
        bingoButtonObj.SetActive(active);

        if (active) {
            if (GameManager.Instance.hasAnyReceivableBingoReward) {
                AttachNewLabelToBingoButton();
                bingoCompleteSprite.enabled = false;
            }
            else {
                DetachNewLabelFromBingoButton();
                if (GameManager.Instance.bingoReceivedCompleted) {
                    bingoCompleteSprite.enabled = true;
                }
            }
        }
        else {
            if (bingoButtonObj != null) {
                bingoButtonObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The label object is created once and reactivated on later calls.
    /// </summary>
    public void AttachNewLabelToBingoButton() {
        if (bingoButtonLabelObj == null) {
            Vector3 scale = new Vector3(0.6f, 0.6f, 1);
            Vector3 position = new Vector3(-60, -20, -10);
            bingoButtonLabelObj = LabelEffect.AttachLabel(bingoButtonObj.transform, LabelEffect.LabelAnimation.NewMini, scale, position);
        }

        bingoButtonLabelObj.SetActive(true);
    }

    /// <summary>
    /// Detaches only when a label was created; the cached object reference is kept.
    /// </summary>
    public void DetachNewLabelFromBingoButton() {
        if (bingoButtonObj != null && bingoButtonLabelObj != null) {
            LabelEffect.DetachLabel(bingoButtonObj.transform);
        }
    }

    /// <summary>
    /// Blocks during the bingo clear period. It fetches board info first when no slots are cached
    /// or the board is older than 7 days; otherwise the popup opens at once.
    /// </summary>
    private void ClickBingoButton() {
        GameManager gameManager = GameManager.Instance;

        if (gameManager.isBingoClearTime) {
            OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(1315), NormalPopup.ButtonsStyle.Ok);
            return;
        }

        bool needFetch = false;

        if (GameManager.Instance.bingoSlotMap.Count == 0) {
            needFetch = true;
        }
        else {
            DateTime mbcTime = gameManager.missionBingoCreatedTime;
            var gap = gameManager.GetDateTimeNow() - mbcTime;

            // The comparison is strict, so a board exactly 7 days old is still used without
            // fetching.
            if (gap > TimeSpan.FromDays(7)) {
                needFetch = true;
            }
        }

        if (needFetch) {
            NetManager.Instance.FetchBingoInfoRequest(FetchBingoInfoResult);
        }
        else {
            OpenBingoPopup();
        }
    }

    void FetchBingoInfoResult(bool success, int value) {
        if (success) {
            OpenBingoPopup();
        }
    }

    void OpenBingoPopup() {
        if (bingoMissionPopup == null) {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/BingoMissionPopup2");
            GameObject obj = Instantiate(prefab) as GameObject;
            Transform objTrans = obj.transform;
            objTrans.parent = transform.parent;
            objTrans.localScale = Vector3.one;
            objTrans.localRotation = Quaternion.identity;
            objTrans.localPosition = new Vector3(0, 0, 100);
            bingoMissionPopup = obj.GetComponent<BingoMissionPopup>();
            bingoMissionPopup.onReceiveReward = OnReceiveBingoReward;
        }
        
        bingoMissionPopup.OpenPopup();
    }

    /// <summary>
    /// Refreshes the badges after every reward. A return value of 2 shows a notice, and once
    /// nothing is left to receive, the label is removed and the complete mark may appear.
    /// </summary>
    void OnReceiveBingoReward(int rewardType, int returnValue) {
        UpdateSubMenuBtnNewEffect();

        if (returnValue == 2) {
            OpenNormalPopup("이미 보상을 받았습니다.", NormalPopup.ButtonsStyle.Ok);
        }

        if (!GameManager.Instance.hasAnyReceivableBingoReward) {
            DetachNewLabelFromBingoButton();
            if (GameManager.Instance.bingoReceivedCompleted) {
                bingoCompleteSprite.enabled = true;
            }
        }
    }

    /// <summary>
    /// Called as the popup shows each mission. It is ignored once the lobby is destroyed, while a
    /// tutorial is already reserved, or for a non-basic mission. Missions 1570, 1572, 1573, 1575
    /// and 1576 map to LEAD_SINGLE, LEAD_BATTLE, LEAD_SPECIAL, LEAD_GOLDENGOAL and LEAD_SUPERCUP,
    /// reserved only when that tutorial's phase is AVAILABLE.
    /// </summary>
    void OnShowBasicMissionInfo(GameManager.MissionTable mission) {
        if (this == null || reservedTutorial != Tutorial.Category.UNKNOWN) { return; }
        if (mission.missionType != GameManager.MissionTable.MISSION_TYPE.BASIC) { return; }

        TutorialManager tutorialManager = TutorialManager.Instance;
        Tutorial.Category tutorialCategory;

        if (mission.index == 1570) {// 일반 리그 튜토리얼 : (1570) 일반 리그 1승하기!
            tutorialCategory = Tutorial.Category.LEAD_SINGLE;

            if (tutorialManager.GetProperty(tutorialCategory) == (int)TutorialManager.Phase.AVAILABLE) {
                reservedTutorial = tutorialCategory;
            }
        } else if (mission.index == 1572) {// 스페셜 리그 튜토리얼 : (1572) 배틀리그 1승하기!
            tutorialCategory = Tutorial.Category.LEAD_BATTLE;

            if (tutorialManager.GetProperty(tutorialCategory) == (int)TutorialManager.Phase.AVAILABLE) {
                reservedTutorial = tutorialCategory;
            }
        } else if (mission.index == 1573) {// 골든골  튜토리얼 : (1573) 스페셜리그 1승하기!
            tutorialCategory = Tutorial.Category.LEAD_SPECIAL;

            if (tutorialManager.GetProperty(tutorialCategory) == (int)TutorialManager.Phase.AVAILABLE) {
                reservedTutorial = tutorialCategory;
            }
        } else if (mission.index == 1575) {// 컵모드 튜토리얼 : (1575) 골든골리그 6승하기!
            tutorialCategory = Tutorial.Category.LEAD_GOLDENGOAL;

            if (tutorialManager.GetProperty(tutorialCategory) == (int)TutorialManager.Phase.AVAILABLE) {
                reservedTutorial = tutorialCategory;
            }
        } else if (mission.index == 1576) { // 수퍼컵 개방 튜토리얼 : (1576) 이지모드 정상에 도전하기!
            tutorialCategory = Tutorial.Category.LEAD_SUPERCUP;

            if (tutorialManager.GetProperty(tutorialCategory) == (int)TutorialManager.Phase.AVAILABLE) {
                reservedTutorial = tutorialCategory;
            }
        }
    }

    /// <summary>
    /// Starts the reserved tutorial when the popup closes and no tutorial runs, at scene 101 for
    /// season-1 users or 1 otherwise, then clears the reservation and closes the mission panel.
    /// While another tutorial runs, the reservation is kept for a later close.
    /// </summary>
    void OnCloseBasicMissionPanel() {
        if (this == null) { return; }

        if (reservedTutorial != Tutorial.Category.UNKNOWN && !TutorialManager.Instance.isRunning()) {
            TutorialManager tutorialManager = TutorialManager.Instance;
            tutorialManager.ClearReceiver();
            tutorialManager.onEndScene = OnEndLeadModeTutorialScene;

            Tutorial.Instance.StartScene(reservedTutorial, GameManager.Instance.isSeason1User ? 101 : 1, 0);
            reservedTutorial = Tutorial.Category.UNKNOWN;
            
            if (missionPanel != null) {
                missionPanel.ClickCloseButton();
            }
        }
    }

    /// <summary>
    /// LEAD_SINGLE asks the server for its reward behind the loading panel and sets the property to
    /// -1 whatever the answer; on success it runs the attendance check again. The other lead
    /// tutorials are marked complete without a request.
    /// </summary>
    void OnEndLeadModeTutorialScene(int sceneNo) {
        Tutorial.Category category = Tutorial.Instance.category;

        if (category == Tutorial.Category.LEAD_SINGLE) {
            Tutorial.Reward reward = GameManager.Instance.FindTutorialRewardByCategory(category);
            SceneManager.Instance.OpenBaseLoadingPanel();
            NetManager.Instance.TutorialRequest((success, value) => {
                TutorialManager.Instance.SetProperty(category, -1);
                SceneManager.Instance.CloseBaseLoadingPanel();

                if (success) {
                    CheckAttendance();
                }
            }, (int)reward, 0);
        }
        else if (category == Tutorial.Category.LEAD_BATTLE ||
                 category == Tutorial.Category.LEAD_SPECIAL ||
                 category == Tutorial.Category.LEAD_GOLDENGOAL ||
                 category == Tutorial.Category.LEAD_SUPERCUP) {
            Tutorial.MakeComplete(category);
        }
    }

    /// <summary>
    /// Opens the reward-select popup at cut 3 for OPEN_BATTLE and at cut 4 for the other open
    /// tutorials. The evolvable argument is true only for OPEN_SPECIAL and OPEN_SUPERCUP.
    /// </summary>
    void OnEnterGameModeTutorialCut(int sceneNo, int cutNo) {
        Tutorial.Category category = Tutorial.Instance.category;

        if (category == Tutorial.Category.OPEN_BATTLE) {
            if (cutNo == 3) {
                OpenTutorialRewardSelectPopup(category, false);
            }
        }
        else if (category == Tutorial.Category.OPEN_SPECIAL) {
            if (cutNo == 4) {
                OpenTutorialRewardSelectPopup(category, true);
            }
        }
        else if (category == Tutorial.Category.OPEN_GOLDENGOAL) {
            if (cutNo == 4) {
                OpenTutorialRewardSelectPopup(category, false);
            }
        }
        else if (category == Tutorial.Category.OPEN_SUPERCUP) {
            if (cutNo == 4) {
                OpenTutorialRewardSelectPopup(category, true);
            }
        }
        else if (category == Tutorial.Category.OPEN_COMPLETE) {
            if (cutNo == 4) {
                OpenTutorialRewardSelectPopup(category, false);
            }
        }
    }

    /// <summary>
    /// Picks the first basic mission in list order that is completed (state 1), not yet rewarded,
    /// and one of 1570, 1572, 1573, 1575 or 1576. Its reward is requested behind the loading panel
    /// with a fanfare, and RequestBasicMissionResult closes the panel. Returns true when a request
    /// was sent.
    /// </summary>
    bool CheckBasicMission() {
        bool popped = false;

        MissionManager.MyMissionInfo targetMission = null;
        foreach (var iter in MissionManager.Instance.basicMissionList) {
            if (iter.missionState == 1 && iter.bRewardState == false) {
                // 일반 리그 튜토리얼 : (1570) 일반 리그 1승하기!
                if (iter.missionIndex == 1570) {
                    targetMission = iter;
                    break;
                }
                // 스페셜 리그 튜토리얼 : (1572) 배틀리그 1승하기!
                else if (iter.missionIndex == 1572) {
                    targetMission = iter;
                    break;
                }
                // 골든골  튜토리얼 : (1573) 스페셜리그 1승하기!
                else if (iter.missionIndex == 1573) {
                    targetMission = iter;
                    break;
                }
                // 컵모드 튜토리얼 : (1575) 골든골리그 6승하기!
                else if (iter.missionIndex == 1575) {
                    targetMission = iter;
                    break;
                }
                // 수퍼컵 개방 튜토리얼 : (1576) 이지모드 정상에 도전하기!
                else if (iter.missionIndex == 1576) {
                    targetMission = iter;
                    break;
                }
            }
        }

        if (targetMission != null) {
            SceneManager.Instance.OpenBaseLoadingPanel();

            SoundManager.Instance.PlaySound(SoundManager.Concept.FANFARE_SET_02, 0f, 1f);

            requestedBasicMissionIndex = targetMission.missionIndex;
            List<MissionManager.MyMissionInfo> missionList = new List<MissionManager.MyMissionInfo>();
            missionList.Add(targetMission);

            NetManager.Instance.MissionRewardRequest(RequestBasicMissionResult, GameManager.MissionTable.MISSION_TYPE.BASIC, ref missionList);

            popped = true;
        }

        return popped;
    }

    /// <summary>
    /// Closes the loading panel. On success it marks the requested mission rewarded, re-sorts the
    /// list, shows the rewards and clears the shared reward list so the next request starts empty.
    /// </summary>
    void RequestBasicMissionResult(bool success, int value) {
        SceneManager.Instance.CloseBaseLoadingPanel();

        if (success) {
            var missionManager = MissionManager.Instance;

            var mission = missionManager.basicMissionList.Find(member => (member.missionIndex == requestedBasicMissionIndex));
            if (mission != null) {
                mission.bRewardState = true;
            }
            missionManager.SortMissionList();

            // Index 3029 switches the popup to its Facebook text and starts the invite reward
            // flow.
            OpenBasicMissionRewardPopup(missionManager.rewardPacketItemList, requestedBasicMissionIndex == 3029);
            missionManager.rewardPacketItemList.Clear();
        }
    }

    /// <summary>
    /// The reward popup lives under this lobby at z -150. Its confirm closes it, refreshes the
    /// badges and resumes ShowPopups.
    /// </summary>
    void OpenBasicMissionRewardPopup(List<KeyValuePair<int, int>> rewardList, bool isFacebookReward) {
        if (basicMissionRewardPopup == null) {
            var prefab = Resource.Load<GameObject>("Prefabs/MainLobby/MissionRewardPopup");
            var obj = Instantiate(prefab) as GameObject;
            var objTrans = obj.transform;
            objTrans.parent = transform;
            objTrans.localScale = Vector3.one;
            objTrans.localRotation = Quaternion.identity;
            objTrans.localPosition = new Vector3(0, 0, -150);
            basicMissionRewardPopup = obj.GetComponent<MissionRewardPopup>();
            basicMissionRewardPopup.onClickConfirmButton = () => {
                basicMissionRewardPopup.ClosePopup();
                UpdateSubMenuBtnNewEffect();
                ShowPopups();
            };
        }

        basicMissionRewardPopup.OpenPopup(1, rewardList);

        if (isFacebookReward) {
            basicMissionRewardPopup.ChangeTextForFacebook();
            TryFacebookInviteRewardRequest();
        }
    }

    /// <summary>
    /// Skips when the invite reward was already requested or the server config turns it off.
    /// Otherwise it clears the pending id list, asks NMFacebook for the players who invited this
    /// account and, on success, sends their ids.
    /// </summary>
    void TryFacebookInviteRewardRequest() {
        if (GameManager.Instance.facebookInviteRewardRequested) {
            Debug.LogWarning("[페이스북 초대보상] 페이스북 초대 보상을 이미 받았음");
            return;
        }

        if (GameManager.Instance.configShowInviteReward == false) {
            Debug.LogWarning("[페이스북 초대보상] serverInfo에서 invitereward가 0으로 설정되어 있음");
            return;
        }

        // 1) 나에게 보낸 페이스 북 친구 요청 리스트 (횟수 제한 확인용)
        GameManager.Instance.pubIdListToNetRequest_FacebookInviteReward.Clear();
        NMFacebook.RequestInviters((result, facebookProfileList) => {
            if (result.IsSuccess()) {
                foreach (NMFacebookProfile profile in facebookProfileList) {
                    GameManager.Instance.pubIdListToNetRequest_FacebookInviteReward.Add(profile.PlayerID);
                }
                RunFacebookInviteRewardRequest();

            }
        });                
    }

    /// <summary>
    /// With no inviters nothing is sent. Otherwise both send indexes restart at 0 before the
    /// request, and a success result of 1 shows localized text 3081.
    /// </summary>
    void RunFacebookInviteRewardRequest() {
        if (GameManager.Instance.pubIdListToNetRequest_FacebookInviteReward.Count == 0) {
            Debug.LogWarning("FACEBOOK INVITE REWARD try : 0 people invited me");
            return;
        }
        
        Debug.LogWarning(string.Format("FACEBOOK INVITE REWARD try : {0} people invited me", GameManager.Instance.pubIdListToNetRequest_FacebookInviteReward.Count));

        GameManager.Instance.lastSendIndex_FacebookInviteReward = 0;
        GameManager.Instance.prevLastSendIndex_FacebookInviteReward = 0;
        NetManager.Instance.FacebookInviteRewardRequest((bSuccess, resultValue) => {
            if (bSuccess) {
                if (resultValue == 1) {
                    OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(3081), NormalPopup.ButtonsStyle.Ok);
                }
                else {
                    Debug.Log("error7");
                }
            }
        });
    }

    // 일반리그 -> 스페셜리그 열리는 튜토리얼
    bool CheckTutorial3() {
        // Scans for the first uncompleted (state 0) mission among 1570, 1572 and 1573 whose lead
        // tutorial is AVAILABLE, and stops there.
        bool popped = false;

        TutorialManager tutorialManager = TutorialManager.Instance;
        Tutorial.Category tutorialCategory = Tutorial.Category.UNKNOWN;
        foreach (var iter in MissionManager.Instance.basicMissionList) {
            if (iter.missionState == 0) {
                // 일반 리그 튜토리얼 : (1570) 일반 리그 1승하기!
                if (iter.missionIndex == 1570) {
                    int val = tutorialManager.GetProperty(Tutorial.Category.LEAD_SINGLE);
                    if (val == (int)TutorialManager.Phase.AVAILABLE) {
                        tutorialCategory = Tutorial.Category.LEAD_SINGLE;
                        break;
                    }
                }
                // 스페셜 리그 튜토리얼 : (1572) 배틀리그 1승하기!
                else if (iter.missionIndex == 1572) {
                    int val = tutorialManager.GetProperty(Tutorial.Category.LEAD_BATTLE);
                    if (val == (int)TutorialManager.Phase.AVAILABLE) {
                        tutorialCategory = Tutorial.Category.LEAD_BATTLE;
                        break;
                    }
                }
                // 골든골  튜토리얼 : (1573) 스페셜리그 1승하기!
                else if (iter.missionIndex == 1573) {
                    int val = tutorialManager.GetProperty(Tutorial.Category.LEAD_SPECIAL);
                    if (val == (int)TutorialManager.Phase.AVAILABLE) {
                        tutorialCategory = Tutorial.Category.LEAD_SPECIAL;
                        break;
                    }
                }
            }
        }

        if (popped == true && tutorialCategory != Tutorial.Category.UNKNOWN) {
            tutorialManager.ClearReceiver();
            tutorialManager.onEndScene = OnEndLeadModeTutorialScene;
            tutorialManager.StartScene(tutorialCategory, 1, 0);

            if (missionPanel != null) {
                missionPanel.ClickCloseButton();
            }
        }

        return popped;
    }
    
    /// <summary>
    /// The popup is created once under this lobby at z -180. Its callbacks are reassigned on every
    /// call, so they capture the current category and reward type.
    /// </summary>
    void OpenTutorialRewardSelectPopup(Tutorial.Category category, bool evolvable) {
        if (tutorialRewardSelectPopup == null) {
            var prefab = Resource.Load<GameObject>("Prefabs/TutorialPlayerRewardPopup");
            var obj = Instantiate(prefab) as GameObject;
            var objTrans = obj.transform;
            objTrans.parent = transform;
            objTrans.localScale = Vector3.one;
            objTrans.localRotation = Quaternion.identity;
            objTrans.localPosition = new Vector3(0, 0, -180);
            tutorialRewardSelectPopup = obj.GetComponent<TutorialPlayerRewardPopup>();
            tutorialRewardSelectPopup.Open(true);
        }

        Tutorial.Reward rewardType = GameManager.Instance.FindTutorialRewardByCategory(category);
        // Picking a card sends the tutorial reward request with that card code and sets the
        // property to -1 only on success. Closing the popup advances the tutorial.
        tutorialRewardSelectPopup.onSelectCard = (cardCode) => {
            SceneManager.Instance.OpenBaseLoadingPanel();
            NetManager.Instance.TutorialRequest((success, value) => {
                if (success) {
                    TutorialManager.Instance.SetProperty(category, -1);
                }

                SceneManager.Instance.CloseBaseLoadingPanel();
            }, (int)rewardType, cardCode);
        };
        tutorialRewardSelectPopup.onClose = () => {
            Tutorial.Instance.Progress(true);
        };
        tutorialRewardSelectPopup.Open(evolvable);
    }

    /// <summary>
    /// Plays a mode's unlock effect once per team. Tutorials must be enabled and the mode's
    /// condition must hold (mode 4 needs the super cup active and at least 3 golden-goal games); a
    /// PlayerPrefs flag of 0 is then set to 1. Returns true when an effect started.
    /// </summary>
    bool CheckModeOpen(int mode) {
        GameManager gameManager = GameManager.Instance;
        if (!gameManager.configShowTutorial) {
            return false;
        }

        bool hasTutorial = false;
        string playerPrefKey = null;
        if (mode == 1) {
            if (gameManager.isBattleLeagueUnlocked) {
                hasTutorial = true;
                playerPrefKey = string.Format("#{0}?openBattleLeague", gameManager.myTeamName);
            }
        }
        else if (mode == 2) {
            if (gameManager.isSpecialLeagueUnlocked) {
                hasTutorial = true;
                playerPrefKey = string.Format("#{0}?openSpecialLeague", gameManager.myTeamName);
            }
        }
        else if (mode == 3) {
            if (gameManager.goldenGoalActive && gameManager.isGoldengoalBattleUnlocked) {
                hasTutorial = true;
                playerPrefKey = string.Format("#{0}?openGoldengoalBattle", gameManager.myTeamName);
            }
        }
        else if (mode == 4) {
            if (gameManager.supercupModeActive && gameManager.myTotalGoldengoalGameCount >= 3) {
                hasTutorial = true;
                playerPrefKey = string.Format("#{0}?openSupercup", gameManager.myTeamName);
            }
        }

        if (hasTutorial && !string.IsNullOrEmpty(playerPrefKey)) {
            int openedState = PlayerPrefs.GetInt(playerPrefKey);
            if (openedState == 0) {
                PlayerPrefs.SetInt(playerPrefKey, 1);

                if (mode < 4) {
                    // The coroutines are started by method name, so renaming PlayUnlockEffect or
                    // PlayUnlockBattleModeEffect breaks these calls without a compile error. Mode
                    // 4 also reserves closing the battle menu afterwards.
                    StartCoroutine("PlayUnlockEffect", mode);
                }
                else {
                    reserveCloseBattleMenu = true;
                    StartCoroutine("PlayUnlockBattleModeEffect", 2);
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Mode types outside 1-3 end the coroutine at once. Otherwise a lock reference is taken and
    /// given back, and the popup chain resumes.
    /// </summary>
    IEnumerator PlayUnlockEffect(int modeType) {
        if (modeType < 1 || modeType > 3) { yield break; }

        IncreaseSceneLockRef();
        DecreaseSceneLockRef();

        ShowPopups();
    }

    /// <summary>
    /// Holds one lock reference for the whole of the selection panel's unlock effect coroutine,
    /// gives it back, then resumes ShowPopups.
    /// </summary>
    IEnumerator PlayUnlockBattleModeEffect(int modeType) {
        IncreaseSceneLockRef();

        ShowBattleLeagueModeSelectPanel();
        yield return StartCoroutine(battleLeagueModeSelectPanel.PlayUnlockEffect(modeType));

        DecreaseSceneLockRef();

        ShowPopups();
    }

    /// <summary>
    /// Shows a small tooltip with the active set deck's explanation when a deck with that buff type
    /// is active. A new tooltip instance is created on each call.
    /// </summary>
    public void CheckMultiDeckEffect() {
        GameManager.MultiSetDeckTable table = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType((int)GameManager.EMultiSetDecktableEffectType.BUFF_ALIVE_SINGLE_AND_SINGLELEAGUE_GOAL);

        if (table != null) {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");

            if (prefab != null) {
                GameObject tooltip = Instantiate(prefab) as GameObject;
                tooltip.transform.parent = mainRootAnchorParentObj.transform;
                tooltip.transform.localPosition = new Vector3(-410, 282, 498);
                tooltip.transform.localScale = Vector3.one;
                tooltip.transform.localRotation = Quaternion.identity;

                MultiSetDeckTooltip mtooltip = tooltip.GetComponent<MultiSetDeckTooltip>();
                if (mtooltip != null) {
                    mtooltip.OpenTooltip(table.function_explanation, MultiSetDeckTooltip.Align.SMALL);
                }
            }
        }
    }

    public void onClick_VIPgrade()
    {
        VIPmileageInfoRequest(1);
    }

    /// <summary>
    /// The detail argument is passed through to the request; the VIP button sends 1.
    /// </summary>
    public void VIPmileageInfoRequest(int detail)
    {
        NetManager.Instance.VIPmileageInfoRequest(VIPmileageInfo_FromNet,detail);
        Debug.Log(" vip 마일리지 정보 요청  ");
    }

    /// <summary>
    /// On success, opens the VIP information panel's popup component with argument 0; failures are
    /// only logged.
    /// </summary>
    public void VIPmileageInfo_FromNet(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            if(VIP_InformationPanel != null)
            {
                VIPinformationPopup Vip_Information = VIP_InformationPanel.GetComponent<VIPinformationPopup>();
                Vip_Information.Open(0);

                
            }

            Debug.Log("vip 정보 수신 완료");
        }
        else
        {
            Debug.Log("vip 마일리지 error");
        }
    }

    GetTodayPackPopup todayPackPopup = null;
    /// <summary>
    /// Lazy getter for the today-pack popup at z 50. It returns null when the prefab cannot be
    /// loaded.
    /// </summary>
    public GetTodayPackPopup TodayPackPopup() {
        if (todayPackPopup == null) {
            GameObject popupObj = Resource.Load<GameObject>("Prefabs/MainLobby/GetTodayPackPopup");
            if (popupObj != null) {
                popupObj = Instantiate(popupObj) as GameObject;
                todayPackPopup = popupObj.GetComponent<GetTodayPackPopup>();
                todayPackPopup.transform.parent = mainRootAnchorParentObj.transform;
                todayPackPopup.transform.localPosition = new Vector3(0f, 0f, 50f);
                todayPackPopup.transform.localScale = Vector3.one;
                todayPackPopup.transform.localRotation = Quaternion.identity;
            }
        }

        return todayPackPopup;
    }

    GetSpecialDayMasterCardPopup specialDayMasterCardPopup = null;
    /// <summary>
    /// Lazy getter for the master-card popup with the same placement;
    /// SpecialDayMasterCardInfoResult calls it to read OpenState.
    /// </summary>
    public GetSpecialDayMasterCardPopup SpecialDayMasterCardPopup() {
        if (specialDayMasterCardPopup == null) {
            GameObject popupObj = Resource.Load<GameObject>("Prefabs/MainLobby/GetSpecialDayMasterCardPopup");
            if (popupObj != null) {
                popupObj = Instantiate(popupObj) as GameObject;
                specialDayMasterCardPopup = popupObj.GetComponent<GetSpecialDayMasterCardPopup>();
                specialDayMasterCardPopup.transform.parent = mainRootAnchorParentObj.transform;
                specialDayMasterCardPopup.transform.localPosition = new Vector3(0f, 0f, 50f);
                specialDayMasterCardPopup.transform.localScale = Vector3.one;
                specialDayMasterCardPopup.transform.localRotation = Quaternion.identity;
            }
        }

        return specialDayMasterCardPopup;
    }

    /// <summary>
    /// The New mark on the master-card button uses the same offset and scale as the
    /// added-attendance button.
    /// </summary>
    public void AttachNewMarkGetTodayMasterButton() {
        Vector3 scale = Vector3.one * 0.6f;
        Vector3 position = new Vector3(-30, 40);

        LabelEffect.AttachLabel(GetTodayMaster_Button.transform, LabelEffect.LabelAnimation.NewMini, scale, position);
    }

    public void DetachNewMarkGetTodayMasterButton() {
        LabelEffect.DetachLabel(GetTodayMaster_Button.transform);
    }

    void GetSpecialDayMasterCardButtonDown() {
        SpecialDayMasterCardPopup().Open();
    }

    /// <summary>
    /// Returns true once when the today-pack flag is set and no attendance reward is pending,
    /// clearing the flag. A pending attendance reward postpones it.
    /// </summary>
    bool CheckShowTodayPlayerPack() {
        if (GameManager.Instance.checkReceiveTodayPlayerPack && !GameManager.Instance.receiveAttendanceReward) {
            GameManager.Instance.checkReceiveTodayPlayerPack = false;

            return true;
        }
        else{
            return false;
        }
    }

    /// <summary>
    /// Takes a lock reference that SpecialDayMasterCardInfoResult gives back on success and failure
    /// alike.
    /// </summary>
    void SpecialDayMasterCardInfoRequest() {
        IncreaseSceneLockRef();
        NetManager.Instance.TodaySpecialInfoRequest(SpecialDayMasterCardInfoResult);
    }

    /// <summary>
    /// Builds the popup hidden. An OpenState of 0 keeps the master-card button hidden, and any
    /// other value shows it.
    /// </summary>
    void SpecialDayMasterCardInfoResult(bool bSuccess, int resultValue) {
        if (bSuccess) {
            SpecialDayMasterCardPopup().gameObject.SetActive(false);

            if (SpecialDayMasterCardPopup().OpenState == 0) {
                GetTodayMaster_Button.gameObject.SetActive(false);
            }
            else {
                GetTodayMaster_Button.gameObject.SetActive(true);
            }
        }

        DecreaseSceneLockRef();
    }

    /// <summary>
    /// Stores the invitation for the shared popup's confirm and cancel handlers and opens it with
    /// both buttons. A second invitation before an answer overwrites the first.
    /// </summary>
    public void InviteMultiGame(string inviteTeamName, string masterName, string challengerName, int inviteBattleType) {
        multiInviteTeamName = inviteTeamName;
        multiGameRoomMasterName = masterName;
        multiGameChallengerName = challengerName;
        multiGameBattleType = inviteBattleType;
        multiGameInvitePopup = true;
        OpenNormalPopup(string.Format("\"{0}\"님께서 실시간 전술배틀에 초대하였습니다.\n수락하시겠습니까?", inviteTeamName), NormalPopup.ButtonsStyle.ConfirmCancel);
    }

    /// <summary>
    /// Opens the added-attendance panel only for a new-user or comeback reward whose day is 1 to 15
    /// (0 and 16 fall outside). It then sends the step-2 request for the new-user kind, or else for
    /// the comeback kind, and both results refresh the lobby button.
    /// </summary>
    public void onClick_New_Comeback() {
        if (GameManager.Instance.newUserAddedAttendanceReward || GameManager.Instance.comebackAddedAttendanceReward) {
            if ((GameManager.Instance.newUserAddedAttendanceDay > 0 && GameManager.Instance.newUserAddedAttendanceDay < 16) ||
                (GameManager.Instance.comebackAddedAttendanceDay > 0 && GameManager.Instance.comebackAddedAttendanceDay < 16)) {
                if (addedAttendanceRewardPanel == null) {
                    GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/AddedAttendanceRewardPanel");
                    if (prefab != null) {
                        prefab = Instantiate(prefab) as GameObject;
                        addedAttendanceRewardPanel = prefab.GetComponent<AddedAttendanceRewardPanel>();
                        addedAttendanceRewardPanel.transform.parent = mainRootAnchorParentObj.transform;
                        addedAttendanceRewardPanel.transform.localPosition = new Vector3(0f, 0f, -250f);
                        addedAttendanceRewardPanel.transform.localScale = Vector3.one;
                        addedAttendanceRewardPanel.transform.localRotation = Quaternion.identity;
                        addedAttendanceRewardPanel.mainLobby = this;
                    }
                }

                addedAttendanceRewardPanel.OpenPanel();

                if (GameManager.Instance.newUserAddedAttendanceReward) {
                    NetManager.Instance.Check_NewUser_AddedAttendanceRewardRequest_Step2(Check_NewUser_AddedAttendanceRewardResult_Step2);
                } else if (GameManager.Instance.comebackAddedAttendanceReward) {
                    NetManager.Instance.Check_Comeback_AddedAttendanceRewardRequest_Step2(Check_Comeback_AddedAttendanceRewardResult_Step2);
                }
            }
        }
    }

    void Check_NewUser_AddedAttendanceRewardResult_Step2(bool success, int resultValue) {
        if (success) {
            UpdateNew_ComebackUserState();
        }
    }

    void Check_Comeback_AddedAttendanceRewardResult_Step2(bool success, int resultValue) {
        if (success) {
            UpdateNew_ComebackUserState();
        }
    }

    /// <summary>
    /// Uses the same day window as the click handler. The new-user sprite takes priority over the
    /// comeback sprite, and a New label is shown while showNewAddedAttendance is set. Outside the
    /// window the button is hidden.
    /// </summary>
    public void UpdateNew_ComebackUserState() {
        if (GameManager.Instance.newUserAddedAttendanceReward || GameManager.Instance.comebackAddedAttendanceReward) {
            if ((GameManager.Instance.newUserAddedAttendanceDay > 0 && GameManager.Instance.newUserAddedAttendanceDay < 16) ||
                (GameManager.Instance.comebackAddedAttendanceDay > 0 && GameManager.Instance.comebackAddedAttendanceDay < 16)) {
                if (new_comebackObj != null) {
                    new_comebackObj.SetActive(true);
                    if (GameManager.Instance.newUserAddedAttendanceReward) {
                        spr_new_comeback.spriteName = "SEASON2LOBBY_Menu09";
                    } else if (GameManager.Instance.comebackAddedAttendanceReward) {
                        spr_new_comeback.spriteName = "SEASON2LOBBY_Menu08";
                    }

                    Transform target = new_comebackObj.transform;
                    if (GameManager.Instance.showNewAddedAttendance) {
                        Vector3 scale = Vector3.one * 0.6f;
                        Vector3 position = new Vector3(-30, 40);
                        LabelEffect.AttachLabel(target, LabelEffect.LabelAnimation.NewMini, scale, position);
                    } else {
                        LabelEffect.DetachLabel(target);
                    }
                }

                return;
            }
        }

        if (new_comebackObj != null) {
            new_comebackObj.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the popup and checks, in order, a full inventory, at least one whistle, and the
    /// player cost limit; the first failure shows its notice and stops. Behind the loading panel,
    /// FIND_TARGET then sends request type 0, and APPOINT_TARGET sends type 3 with the friend's id
    /// and image URL.
    /// </summary>
    void ClickFriendlyModeOK() {
        friendlyModePopup.SetActive(false);

        if (GameManager.Instance.IsFullInventory()) {
            friendlyModePopup.SetActive(false);
            OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(22), NormalPopup.ButtonsStyle.Ok);
            return;
        }

        // 휘슬 부족
        if (GameManager.Instance.myWhistleCount.v < 1) {
            GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, 1);
            return;
        }

        if (GameManager.Instance.GetCurrentMyPlayerTotalCost() > GameManager.Instance.myLimitCost.v) {
            overCostPopup.OpenPopup();
            return;
        }

        SceneManager.Instance.OpenBaseLoadingPanel();

        if (friendlyPopupMode == FRIENDLY_POPUP_MODE.FIND_TARGET) {
            NetManager.Instance.FriendlyMatchStart_Request(FriendlyMatchStartResult_fromNet, 0, null, null);
        }
        else if (friendlyPopupMode == FRIENDLY_POPUP_MODE.APPOINT_TARGET) {
            if (friendMatchTargetInfo == null) {
                return;
            }

            Debug.Log("페북친구/인게임친구 친구매치 요청: " + friendMatchTargetInfo.kakaoId);
            NetManager.Instance.FriendlyMatchStart_Request(FriendlyMatch_FriendMode_StartResult_fromNet, 3, friendMatchTargetInfo.kakaoId, friendMatchTargetInfo.kakaoProfileImageURL);
        }
    }

    private void ClickFriendlyModeCancel() {
        friendlyModePopup.SetActive(false);
    }

    /// <summary>
    /// A success with opponent id -1000 sends a follow-up request of type 4. Any id other than
    /// -1000 or -1001 loads the single-game scene in friendly mode, with the end-of-league reward
    /// flag cleared first.
    /// </summary>
    public void FriendlyMatchStartResult_fromNet(bool bSuccess, int resultValue) {
        SceneManager.Instance.CloseBaseLoadingPanel();

        if (bSuccess) {
            // 매칭 대기 취소
            if (GameManager.Instance.enemyTeamPcId == -1000) {
                NetManager.Instance.FriendlyMatchStart_Request(FriendlyMatchStartResult_fromNet, 4, null, null);
            }
            // 매칭 상대가 대기화면에 없는 경우
            else if (GameManager.Instance.enemyTeamPcId == -1001) {
                OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(1314), NormalPopup.ButtonsStyle.Ok);
            }
            else {
                GameManager.Instance.nIsSingleLeagueEndReward = 0;

                SceneManager.Instance.OpenGameLoadingPanel();

                GameManager.Instance.friendlyModeGame = true;

                GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
                SceneManager.Instance.LoadLevel("SingleActionPlay");
            }
        }
        else {
            SceneManager.Instance.CloseBaseLoadingPanel();
            OpenNormalPopup("ERROR : friendly match server error!", NormalPopup.ButtonsStyle.Ok);
        }
    }

    /// <summary>
    /// On success it loads the game with the loading panel attached to this lobby's parent. On
    /// failure it closes the friendly panel, if there is one, and shows an error.
    /// </summary>
    void FriendlyMatch_FriendMode_StartResult_fromNet(bool bSuccess, int resultValue) {
        if (bSuccess) {
            GameManager.Instance.nIsSingleLeagueEndReward = 0;

            SceneManager.Instance.OpenGameLoadingPanel(true, transform.parent.gameObject);

            GameManager.Instance.friendlyModeGame = true;

            GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
            SceneManager.Instance.LoadLevel("SingleActionPlay");
        }
        else {
            if (friendlyModePanel != null) {
                friendlyModePanel.Close();
            }
            OpenNormalPopup("ERROR : friendly match server error!", NormalPopup.ButtonsStyle.Ok);
        }
    }

    /// <summary>
    /// Selects the request ClickFriendlyModeOK sends: an open search, or a challenge to the stored
    /// friend.
    /// </summary>
    public enum FRIENDLY_POPUP_MODE {
        FIND_TARGET,
        APPOINT_TARGET,
    }

    /// <summary>
    /// The one-argument form clears any stored friend, so a later OK cannot reuse an earlier
    /// target.
    /// </summary>
    public void OpenFriendlyPopupMode(FRIENDLY_POPUP_MODE mode) {
        friendlyPopupMode = mode;
        friendMatchTargetInfo = null;

        friendlyModePopup.SetActive(true);
    }

    public void OpenFriendlyPopupMode(FRIENDLY_POPUP_MODE mode, GameManager.MyFriendInfo info) {
        friendlyPopupMode = mode;
        friendMatchTargetInfo = info;

        friendlyModePopup.SetActive(true);
    }

    /// <summary>
    /// Shows the exit popup through a web view.
    /// </summary>
    void QuitGame() {
        KakaoFenreto.Instance.ShowMarblePop_Webview_ExitPopup();
    }
    
    /// <summary>
    /// Shows the team-power description for 2 seconds. Taps while it is visible return early, so
    /// only one hide coroutine runs at a time.
    /// </summary>
    void ClickMyTeamPower() {
        if (myTeamPowerDescription.activeSelf) {
            return;
        }

        myTeamPowerDescription.SetActive(true);

        StartCoroutine(WaitHideMyTeamPowerBalloon());
    }

    IEnumerator WaitHideMyTeamPowerBalloon() {
        yield return new WaitForSeconds(2f);

        myTeamPowerDescription.SetActive(false);
    }
}
