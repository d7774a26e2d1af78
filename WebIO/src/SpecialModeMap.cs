/*
 * Drives the special league stage map. On Start it reads the clear, obstacle and opened-stage maps
 * held by GameManager to unlock stage buttons, hide cleared obstacles, reveal hidden stages, place
 * friend markers and scroll to the current stage, then shows the welcome popup or a tutorial.
 * Clicks open stage, obstacle or world-gate popups whose confirm buttons send NetManager requests;
 * the result callbacks play an effect, update the shared GameManager maps and refresh the HUD.
 * Entering a stage goes through the loan panel, an optional speed item popup and a start request
 * that Update retries while NetManager is busy. Update also steps the post-match sequence stored
 * in GameManager and loads friend profiles by scroll position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ChaGuPacketLib;

/// <summary>
/// Registers itself in GameManager.Instance.specialModeMapInstance during Start and clears that
/// reference in OnDestroy, so other code reaches the map only while this component lives. Most
/// state it reads (clear maps, tickets, loan selection) lives in GameManager.
/// </summary>
public class SpecialModeMap : MonoBehaviour
{
	// 스테이지맵 확대 비율
	public const float STAGE_SCALE = 1.6f;

	// 소환사 이동가능 칸수
	public const int ObtainingPosibilityMax = 3;

	// 솔로맵, 스페셜모드맵에 들어가는 Home
	public GameObject mainRootAnchorParentObj;

	// 팝업 클래스
	public SpecialMode_StageInfoPopup specialMode_StageInfoPopup;

	// 스페셜모드 주요 컴포넌트들
	public GameObject scroll_Panel;
	/// <summary>
	/// Parent for the friend markers, effects and cloud. Its localScale is read to counter-scale
	/// friend markers so they keep their own size inside the scaled stage panel.
	/// </summary>
	public GameObject stage_Panel;
	/// <summary>
	/// Loan panel. It is activated in GameReady and hidden on close or on a failed start request.
	/// </summary>
	public GameObject playerLoan_Panel;
	/// <summary>
	/// Holds the SelectionPlayer component whose selected card index Update polls every frame to
	/// detect a new substitute choice.
	/// </summary>
	public GameObject selectionPlayer_Field;
	/// <summary>
	/// Comparison panel. It is hidden in Start and reopened through OpenComparePopup.
	/// </summary>
	public GameObject playerComparison_Panel;
	/// <summary>
	/// Full-screen waiting panel toggled by SetWaiting around every server request made here. It is
	/// separate from DoWaitObject, which covers effect playback.
	/// </summary>
	public GameObject waitingPanel;
    public FacebookRequestPopup facebookRequestPopup;

	public GameObject boostItemExplainPanel;

	// 튜토리얼 랜딩 칼라이더
	public GameObject colliderBoxObj;

	// 스테이지 라운드 할당 관련
	public int selectedStageIndex = 0;
	/// <summary>
	/// Number of stage buttons to process. Loops index btnPositionObject and starStateObject with
	/// the same i below this count, so both arrays need at least this many entries.
	/// </summary>
	public int nStageCount;
	/// <summary>
	/// Stage buttons, each carrying a SpecialModeStageButton whose myIndex is the stage table
	/// index. Entry 0 is also the fallback position for a clear stage of 0.
	/// </summary>
	public GameObject[] btnPositionObject;

	// 스테이지별 3단계 스타 관련
	public GameObject[] starStateObject;

	// 스테이지별 장애물 관련
	public int nObstacleCount;
	/// <summary>
	/// Obstacle and world-gate objects, each with a SpecialModeStageButton myIndex in the obstacle
	/// ranges. Loops use nObstacleCount, while GetObstaclePosition walks the full array.
	/// </summary>
	public GameObject[] obstacleObject;
	// 게이트 이펙트
	public GameObject gateEff;
	// 바위 이펙트
	public GameObject rockEff;
	// 언락 이펙트
	public GameObject unlockEff;
	// 구름 장애물 관련
	public GameObject cloudObj;

	// 히든 스테이지 관련
	public int nHiddenStageEffectCount;
	/// <summary>
	/// Hidden stage objects. Their activeSelf state doubles as the record of whether a hidden stage
	/// has been disclosed; see IsAlreadyDiclosedHiddenStage.
	/// </summary>
	public GameObject[] hiddenStageEffectObject;

	// 보상 팝업창에서 주어지는 골드(스태미나 보상 or 클리어 보상)
	// 탑바 갱신하기 위해 따로 보관
	public long addGoldValue = 0;

	// 보상 팝업창에서 주어지는 캐쉬(스태미나 보상 or 클리어 보상)
	// 탑바 갱신하기 위해 따로 보관
	public int addCashValue = 0;

	//임시 로딩 관련
	public GameObject topBarMenu;

	// 대기화면
	public GameObject DoWaitObject;

	/// <summary>
	/// VS team info panel filled by OpenVsTeamInfo. It is hidden in Start.
	/// </summary>
	public GameObject teamInfoPanel;
	public UILabel label_vsKeyPlayer;
	public UILabel label_vsRank;
	public UILabel label_vsRecord;	// 승 , 무 , 패
	public UILabel label_vsScore;
	public UILabel label_vsTeamName;
	public UISprite spr_vsTeamEmlem;
	public UILabel label_vsDescription;
	/// <summary>
	/// Large player figure in the team info panel. It is rebuilt from the opponent's representative
	/// player and uniform, then flipped horizontally.
	/// </summary>
	public RepresentPlayerObject selectionTeam_RepresentPlayerObj;

	/// <summary>
	/// Second SelectionPlayer used only to show the opponent lineup, so the player's own selection
	/// field is left untouched.
	/// </summary>
	public GameObject selectionPlayer_forTeamInfo;

	// 우측 친구 리스트
	public GameObject katalkFriendsPanel;
	/// <summary>
	/// Prefab for one friend marker. LoadPrefabs loads it when no inspector reference is set.
	/// </summary>
	public GameObject katalkFriendStageObject;
	/// <summary>
	/// Friend marker objects created by MakeKatalkFriend. InitStagefriendList destroys them all
	/// before a rebuild, and UpdateFriendObjecetList walks them every frame.
	/// </summary>
	public List<GameObject> stageFriendsObjList = new List<GameObject>();
	/// <summary>
	/// Object with the LoanGrid component. Its loan entries are reset when the loan panel closes or
	/// a loan is applied.
	/// </summary>
	public GameObject loan_Grid;

	public GameObject stageInformationPopup;

	/// <summary>
	/// Shared message popup. Each OpenNormalPopup overload reconfigures which buttons are visible.
	/// </summary>
	public NormalPopup normalPopup;
	public StageOpenPopup stageOpenPopup;

	/// <summary>
	/// Confirm/cancel popup for the speed item. StartGame instantiates it lazily on first use and
	/// reuses it afterwards.
	/// </summary>
	private NormalPopup speedUpItemPopup;

	// 스페셜 리그 튜토리얼 팝업
	public GameObject[] specialLeaguePopup;
	/// <summary>
	/// Values are cast to int and used as indices into specialLeaguePopup, so the enum order must
	/// match the array order. HiddenStageOpen is 5, which CloseHiddenStagePopup also uses as a
	/// literal index.
	/// </summary>
	public enum PopupType
	{
		AskOpenWorld,
		/// <summary>
		/// Value 1, the obstacle removal confirmation.
		/// </summary>
		ClearObstacle,			//장애물 제거 확인
		SpecialLeagueWelcom,	//환영인사
		WorldClear,
		WorldOpenCondition,
		HiddenStageOpen,
		ExplanationSpecialLeague,		// What? 버튼 클릭 - 점수 알아보기
		/// <summary>
		/// Value 7. The array therefore needs eight entries for every popup to be reachable.
		/// </summary>
		TicKetChageOpen,
	}

	//장애물 제거 확인 팝업
	public GameObject blueStarItemObject;
	/// <summary>
	/// Shows the blue star cost of the selected obstacle through a localized format string.
	/// </summary>
	public UILabel label_BlueStarCount;
	public UILabel label_RemainCount;
	/// <summary>
	/// Enabled only when AskClearObstacle has verified entrance and blue star stock. Only in that
	/// case is selectedStageIndex set for the request.
	/// </summary>
	public UIButton btn_ClearOpenStageOK;

	// 다음 월드로 진행 확인 팝업
	public UIButton btn_NextWorldOpenOK;
	/// <summary>
	/// Text with the heart cost of the selected world gate.
	/// </summary>
	public UILabel label_HeartCondition;
	
	// 월드 오픈 조건 확인 팝업
	public UILabel lb_myStar;
	/// <summary>
	/// Needed star total shown next to lb_myStar when the world condition is not met.
	/// </summary>
	public UILabel lb_needStar;

	// 조각 아이템 획득 팝업
	public UILabel label_GotHeart;

	// 스페셜 리그 - 헤더 UI
	public int nStarCountSprNumber;
	/// <summary>
	/// Star HUD sprites. Set_HUD only writes the label beside them.
	/// </summary>
	public UISprite[] spr_StarCount;
	/// <summary>
	/// Total stars from GetAllStarCount, refreshed by Set_HUD.
	/// </summary>
	public UILabel lb_StarCount;
	public int nHeartCountSprNumber;
	public UISprite[] spr_HeartCount;
	/// <summary>
	/// Current heart count, mySocialCount, refreshed by Set_HUD.
	/// </summary>
	public UILabel lb_HeartCount;
	
	// 스크롤 업다운
	public GameObject btn_Upwards;
	/// <summary>
	/// Hidden when the scroll panel y is above -100, i.e. already at the top; see Set_HUD_Buttons.
	/// </summary>
	public GameObject btn_Downwards;
	/// <summary>
	/// Offset of a friend marker from its stage button. ±30 on x when two markers share a stage,
	/// +45 on y and -50 on z so markers sit above and in front of the button.
	/// </summary>
	public static float SHIFT_X = 30f;
	public static float SHIFT_Y = 45f;
	public static float SHIFT_Z = 50f;
	/// <summary>
	/// Lowest allowed scroll panel y. Scrolling is clamped to the range -6600 to 0.
	/// </summary>
	public static float SCROLL_MAX = 6600f;
	public static float HALF_SCREEN_HEIGHT = 360f;
	/// <summary>
	/// Disabled on the first StartGame press to block repeats. It is re-enabled only when the start
	/// request fails.
	/// </summary>
	public UIButton gameStartButton;

	/// <summary>
	/// Temporary tween target created per scroll step. While it is non-null, Upwards and Downwards
	/// ignore new requests; Map_ScrollUp_Down destroys it and resets it to null when the tween
	/// ends.
	/// </summary>
	public GameObject scrollObj;
	/// <summary>
	/// Last y position of the tween proxy. It is used to turn the proxy's motion into relative
	/// moves of the scroll panel.
	/// </summary>
	private Vector3 savePos = Vector3.zero;

	// 히든 스테이지 팝업
	public GameObject[] hiddenStageRewardItems;
	public UISprite hiddenStageRewardMaterial;
	public UILabel label_HiddenStageMaterialName;
	public UILabel label_HiddenStageMaterialExplanation;
	public UISprite hiddenStageMaskHead;
	public UILabel label_HiddenStageWords;

	// 월드 클리어 보상 팝업
	public GameObject[] worldClearRewardCard;

	// 테스트용
	public static int forTest_BlueStartItemCode = 400017;

	// 스크롤 이벤트
	private bool bScrolling = false;

	// 마감 아이콘
	public GameObject closedMapObject;
	public int mileStoneCount;
	/// <summary>
	/// Milestone objects per world. Index openWorldGroup - 1 gives the y position where the closed
	/// map marker sits.
	/// </summary>
	public GameObject[] mileStones;

	// 공사중 부분
	public GameObject underConstructionMapObject;
	/// <summary>
	/// Its y is copied onto underConstructionMapObject in InitMapStatus.
	/// </summary>
	public GameObject underConstructionMileStone;

	// HUD 툴팁
	public GameObject hud_HeartTips;
	public GameObject hud_StarTips;
	/// <summary>
	/// Tip shown when the loan panel opens. Every use checks it for null first.
	/// </summary>
	public GameObject playerLoan_Tips;

	// 버프 스테이지 표시
	public GameObject event2xObject;
	/// <summary>
	/// Buff badges created by InitBuff. The list is cleared, not destroyed, in OnDestroy.
	/// </summary>
	public List<GameObject> event2xList = new List<GameObject>();

	/// <summary>
	/// Obstacle index kept while the rock effect runs. WaitRockEffect resets it to 0.
	/// </summary>
	private int saveBtnIndex;
	/// <summary>
	/// Ticket cost passed to the recharge log. It is set in onClick_TicketOk and forced to 0 for
	/// the daily refresh.
	/// </summary>
	private int saveChrgeCost;
	/// <summary>
	/// Recharge type of the last ticket request, special or normal, passed to the log in
	/// ResultSpecialGameReChargeTicket. It stays -1 until a request is sent.
	/// </summary>
	private int saveTicketRechargeType = -1;

	/// <summary>
	/// Resets the hidden-stage and mini icon state before Start runs.
	/// </summary>
	private void Awake()
	{
		bStageUnveiled = false;
		miniFriendIcon = null;
	}

	// Use this for initialization
	void Start()
	{
		//화면 해상도에 맞게 click 영역 늘리기 
		UIPanel panel = scroll_Panel.GetComponent<UIPanel>();
		// Sets the scroll panel clip height to the UIRoot manual height so the clickable area
		// spans the whole screen. The step is skipped if either component is absent.
		UIRoot uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;

		if (panel && uiRoot)
		{
			Vector4 clipRange = panel.clipRange;
			clipRange.w = uiRoot.manualHeight;
			panel.clipRange = clipRange;
		}
		//화면 해상도에 맞게 click 영역 늘리기 

		LoadPrefabs();

		// Hidden at start; only OpenComparePopup shows it.
		playerComparison_Panel.gameObject.SetActive(false);

		// Published before the Init calls, because other code reaches this map through
		// GameManager, for example loan_Grid in onClick_Close_LoanPlayer.
		GameManager.Instance.specialModeMapInstance = this;

		//봄시즌 - 스페셜패스 배경 변경및 bgm 시작
		SoundManager.Instance.PlaySound(ESoundId.bgm_map_spring, 0f, 1.0f, false, 0f);

		//스페셜 패스 맵 bgm 시작
		SoundManager.Instance.PlaySound(ESoundId.sfx_amb_before_gs_sp, 0f, 1.0f, false, 0f);

		teamInfoPanel.SetActive(false);

		// The shared popup's OK button only closes it. The popup is then closed so it starts
		// hidden.
		normalPopup.onClickOkButton = (button) => { normalPopup.ClosePopup(); };
		normalPopup.ClosePopup();

		// Mission popup hooks used to reserve and then launch the LEAD_SPECIAL tutorial.
		basicMissionPopup.onShowMission = OnShowBasicMissionPopup;
		basicMissionPopup.onClose = OnCloseBasicMissionPopup;

		katalkFriendsPanel.SetActive(false);

		// InitButtonState must run first because it raises openWorldGroup. InitMapStatus places
		// the closed marker from that value, and MakeKatalkFriend uses it to compute the player's
		// own marker stage.
		InitButtonState();
		InitObstacleState();
		InitMapStatus();
		InitInfo();
		MakeKatalkFriend();

		// Scrolls to the current stage only after the buttons have their positions and state.
		MoveCurrentPos();

		ShowPopups();

		bStartGameWaiting = false;

		// May add a multi set deck tooltip under mainRootAnchorParentObj.
		CheckMultiDeckEffect();

		// When the stored ticket day differs from today, SpecialTicketDayCheck sends a recharge
		// request whose callback calls UpdateTicket. The direct UpdateTicket call is only needed
		// when no request went out.
		if (SpecialTicketDayCheck() == false)
		{
			UpdateTicket();
		}

		GameManager.Instance.UpdateFriendListIngameAndFacebook();
		// Fills the loan grid with its system friend entries after the friend list update call.
		loan_Grid.GetComponent<LoanGrid>().MakeSystemFriend();
        
		// Shows or hides the loan invite button and its label together, following the
		// configShowInvite flag.
		if (GameManager.Instance.configShowInvite == true)
		{
			inviteFriendButtonForLoan.gameObject.SetActive(true);
			inviteFriendLabelForLoan.gameObject.SetActive(true);
		}
		else
		{
			inviteFriendButtonForLoan.gameObject.SetActive(false);
			inviteFriendLabelForLoan.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows at most one opening step: the welcome popup first; otherwise the SPECIAL_LEAGUE
	/// tutorial if launchable; then the popup scene once the tutorial property is -2.
	/// onClick_Welcom calls this again after the welcome closes, so the steps follow one another.
	/// </summary>
	public void ShowPopups()
	{
		bool bPopupExist = false;				// 팝업 창이 있었느냐

		// bPopupExist always starts false, so OpenWelcom is always tried first.
		if (!bPopupExist)
			bPopupExist = OpenWelcom();		// 스페셜리그 튜토리얼 - 첫화면 팝업 띄우기

		if (bPopupExist == false)
		{
			TutorialManager tm = TutorialManager.Instance;

			Tutorial.Category reserveTutorial = Tutorial.Category.UNKNOWN;

			if (TutorialManager.Instance.isLaunchable(Tutorial.Category.SPECIAL_LEAGUE))
			{
				reserveTutorial = Tutorial.Category.SPECIAL_LEAGUE;
			}

			if (reserveTutorial != Tutorial.Category.UNKNOWN)
			{
				bPopupExist = true;

				// Marks the tutorial property as 1 and routes its end-of-scene callback here.
				// Scene 1 ending sets the property to -2.
				tm.SetProperty(reserveTutorial, 1);
				tm.ClearReceiver();
				tm.onEndScene = this.OnEndSpecialLeagueTutorialScene;
				Tutorial.Instance.StartScene(reserveTutorial, (int)BoundProcess.BLANK);

				if (reserveTutorial == Tutorial.Category.SPECIAL_LEAGUE)
				{
					// Online, the tutorial progress is reported with request id 12. Offline,
					// TutorialManager saves it locally instead.
					if (Application.internetReachability != NetworkReachability.NotReachable)
						NetManager.Instance.TutorialRequest(null, 12);
					else
						tm.SaveInfo(reserveTutorial);
				}

				// 튜토리얼 중일 때는 스크롤하지 못하도록 스크롤 패널을 원래 위치로 되돌림
				UIDraggablePanel dp = scroll_Panel.GetComponent<UIDraggablePanel>();
                // Moves the scroll panel by the negative of its current local position, which puts
                // it back at the origin. For example, a panel at (0, -3200, 0) moves by (0, 3200,
                // 0).
                dp.MoveRelative(new Vector3(0 - dp.transform.localPosition.x, 0 - dp.transform.localPosition.y, 0 - dp.transform.localPosition.z));
			}

			// The -2 value is set by OnEndSpecialLeagueTutorialScene when scene 1 ends. A later
			// ShowPopups call then starts the POPUP scene and sets the property to -1, so this
			// branch runs only once.
			if (tm.GetProperty(Tutorial.Category.SPECIAL_LEAGUE) == -2)
			{
				tm.SetProperty(Tutorial.Category.SPECIAL_LEAGUE, -1);
				tm.ClearReceiver();
				Tutorial.Instance.StartScene(Tutorial.Category.SPECIAL_LEAGUE, (int)BoundProcess.POPUP);
			}
		}

	}

	/// <summary>
	/// Mission popup whose onShowMission and onClose hooks are wired in Start.
	/// </summary>
	public BasicMissionPopup basicMissionPopup;
	/// <summary>
	/// Created lazily by OpenBasicMissionRewardPopup.
	/// </summary>
	private MissionRewardPopup basicMissionRewardPopup;
	/// <summary>
	/// Tutorial waiting for the mission popup to close. Only LEAD_SPECIAL is ever stored, and it is
	/// reset to UNKNOWN once launched.
	/// </summary>
	private Tutorial.Category reservedTutorial = Tutorial.Category.UNKNOWN;

	/// <summary>
	/// Matches mission index 1573 only while its state is Complete_No_Reward_Received. It is used
	/// with List.Find to pick that one mission.
	/// </summary>
	private static bool TargetMissionPredicate(MissionManager.MyMissionInfo mission)
	{
		return ((mission.missionIndex == 1573)
		    && (mission.missionState == (int)MissionManager.MissionState.Complete_No_Reward_Received));
	}

	/// <summary>
	/// Server result handler for a basic mission reward. The loading panel is closed on both
	/// outcomes; on success the mission is flagged rewarded, the list re-sorted and the reward
	/// popup opened.
	/// </summary>
	private void RequestBasicMissionResult(bool success, int value)
	{
		SceneManager.Instance.CloseBaseLoadingPanel();

		if (success)
		{
			MissionManager missionManager = MissionManager.Instance;

			MissionManager.MyMissionInfo theMission = missionManager.basicMissionList.Find(TargetMissionPredicate);

			if (theMission != null)
				theMission.bRewardState = true;

			missionManager.SortMissionList();
			// The reward popup gets the list before it is cleared, so it must take what it needs
			// during OpenPopup.
			this.OpenBasicMissionRewardPopup(missionManager.rewardPacketItemList);
			missionManager.rewardPacketItemList.Clear();
		}
	}

	/// <summary>
	/// Only scene 1 sets the property to -2, which lets ShowPopups start the follow-up popup scene.
	/// </summary>
	private void OnEndSpecialLeagueTutorialScene(int sceneNo)
	{
		if (sceneNo == 1)
		{
			TutorialManager.Instance.SetProperty(Tutorial.Category.SPECIAL_LEAGUE, -2);
		}
	}

	private void OnSkipSpecialLeagueTutorial()
	{
		ShowPopups();
	}

	/// <summary>
	/// Each reference is loaded from Resources and instantiated only when the inspector left it
	/// empty. Effects start inactive; the cloud is parented to stage_Panel at the origin with unit
	/// scale.
	/// </summary>
	private void LoadPrefabs()
    {
        if (katalkFriendStageObject == null)
            katalkFriendStageObject = Resource.Load<GameObject>("Prefabs/CommonPopup/KatalkFriendStageObj");

		if (unlockEff == null)
		{
			unlockEff = Resource.Load<GameObject>("Graphic/Effect/Prefab/SpecialMode_Normal_Button_EF");
			unlockEff = GameObject.Instantiate(unlockEff) as GameObject;
			unlockEff.SetActive(false);
		}

		if (rockEff == null)
		{
			rockEff = Resource.Load<GameObject>("Graphic/Effect/Prefab/Rock_EF");
			rockEff = GameObject.Instantiate(rockEff) as GameObject;
			rockEff.SetActive(false);
		}

		if (gateEff == null)
		{
			gateEff = Resource.Load<GameObject>("Graphic/Effect/Prefab/Gate_EF");
			gateEff = GameObject.Instantiate(gateEff) as GameObject;
			gateEff.SetActive(false);
		}

		if (cloudObj == null)
		{
			cloudObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Cloud");
			cloudObj = GameObject.Instantiate(cloudObj) as GameObject;
			cloudObj.transform.parent = stage_Panel.transform;
			cloudObj.transform.localPosition = new Vector3(0, 0, 0);
			cloudObj.transform.localScale = Vector3.one;
		}
		// Activated even when the cloud came from the inspector.
		cloudObj.SetActive(true);
	}

	// Update is called once per frame
	void Update()
	{
		// Polls the selection field every frame. Choosing a card in slots 0 to 10 that differs
		// from the stored substitute restores the previous swap, cancels any pending loan, and
		// records the new substitute index and card ID.
		SelectionPlayer pl = selectionPlayer_Field.GetComponent<SelectionPlayer>();

		int selectedPlayerCardIndex = pl.GetSelectedCardIndex();

		// Example: stored substitute 3, player taps card 7. The loan is cancelled, the substitute
		// becomes 7, and the mini friend icon is hidden because it marked the old loan.
		if ((selectedPlayerCardIndex >= 0) && (selectedPlayerCardIndex < 11) && (selectedPlayerCardIndex != GameManager.Instance.specialModeSelected_SubstituteIndex))
		{
			pl.Restore_ChangedPlayer();

			GameManager.Instance.CancelLoanRequest();

			GameManager.Instance.specialModeSelected_SubstituteIndex = pl.GetSelectedCardIndex();
			GameManager.Instance.specialModeSelected_SubstitutePlayer_ID.v = pl.GetSelectedCardID();
			GameManager.Instance.specialModeLoanListSort = (int)SpecialModeLoanPlayerListPopup.OpenFrom.OpenFrom_PlayerCard;

			if (miniFriendIcon != null)
				miniFriendIcon.gameObject.SetActive(false);
		}

		//증감이 있었을 때 연출 순서 지키게 하기
		CheckStepAfterPlaying();

		// hud set button
		Set_HUD_Buttons();

		//특강(버프) 설명 부분
		UpdateBuffInfo();

		// 친구 리스트 만들기
		UpdateFriendObjecetList();


		// 스테이지 입장 대기 처리
		if (bStartGameWaiting && !NetManager.Instance.IsBusy())
		{
			// Retry path for a start deferred by StartInGame. The request is sent on the first
			// frame after NetManager stops being busy.
			StartInGame();
		}

	}

	/// <summary>
	/// Cleanup is skipped when GameManager.destroyThis is set. Otherwise the map reference, the
	/// selected loan friend and the cached friend textures are released.
	/// </summary>
	void OnDestroy()
	{
		if (!GameManager.destroyThis)
		{
			GameManager.Instance.specialModeMapInstance = null;
			GameManager.Instance.specialModeSelected_LoanFriend_PID = string.Empty;
			GameManager.Instance.ClearTextureFriendAndGroupList();
            event2xList.Clear();
		}
	}

	/// <summary>
	/// Waits one frame at a time until MissionManager has its server result, then opens the new
	/// missions in the basic mission popup and clears the list so they are shown only once.
	/// </summary>
	IEnumerator WaitCreateNewBasicMission()
	{
		while (MissionManager.Instance.IsWaitServerResult())
		{
			yield return 0;
		}

		if (0 < MissionManager.Instance.newBasicMissionList.Count)
		{
			this.basicMissionPopup.OpenPanel(ref MissionManager.Instance.newBasicMissionList);
			MissionManager.Instance.newBasicMissionList.Clear();
		}
	}

	/// <summary>
	/// Closes the friend list panel before opening the stage information popup. A running tutorial
	/// then advances one step.
	/// </summary>
	public void ClickStageButton(int buttonIndex)
	{
		katalkFriendsPanel.SetActive(false);

		// 팝업창 열기
		ShowStageInformation(buttonIndex);

		if (TutorialManager.Instance.isRunning())
			TutorialManager.Instance.Progress(false);
	}

	/// <summary>
	/// Routes by index range: 5000 to 5999 opens the obstacle popup, 6000 to 6999 the world gate
	/// popup, and any other value does nothing. Example: 5012 goes to AskClearObstacle, 6003 to
	/// AskOpenWorld.
	/// </summary>
	public void ClickStageObstacle(int buttonIndex)
	{
		if ((buttonIndex >= 5000) && (buttonIndex < 6000))
			AskClearObstacle(buttonIndex);
		else if ((buttonIndex >= 6000) && (buttonIndex < 7000))
			AskOpenWorld(buttonIndex);
	}

	/// <summary>
	/// Opening the loan panel is refused with a message when the inventory is full, and
	/// selectedStageIndex is then left unchanged.
	/// </summary>
	public void GameReady(int stageIndex)
	{
		if (TutorialManager.Instance.isRunning())
			TutorialManager.Instance.Progress(false);

		if (GameManager.Instance.IsFullInventory())
		{
			OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(22));		// inventory is full
			return;
		}

		selectedStageIndex = stageIndex;

		// The loan panel stays open until onClick_Close_LoanPlayer or a failed start request.
		playerLoan_Panel.gameObject.SetActive(true);			// 플레이어 대여 패널 열기(이 시점부터 Home에 코스트 표시됨)

        OpenLoanTips();

		// 기본 선수 정보 받아오기
		Update_SelectionPlayer(false);

	}

	// 스테이지가 진입 가능한가
	public bool IsAbleToEntrance(int stageIndex)
	{
		// 클리어된 스테이지에는 들어갈 수 있다.
		if (IsClearedStage(stageIndex))
			return true;

		// 이전 스테이지가 클리어되지 않은 stage에는 들어갈 수 없다.
		// 일반 스테이지는 클리어하지 않고도 들어갈 수 있다.
		if (IsClearedPrevStage(stageIndex))
		{
			// Reached only when the required previous stage is cleared. A normal stage, a stage
			// already present in the opened or clear maps, or any index from 5000 to 9999 is then
			// enterable. Cleared stages returned true above regardless of prerequisites.
			if (IsNormalStage(stageIndex))
				return true;
			if (IsOpenedStage(stageIndex))
				return true;

			if (IsObstacleStage(stageIndex))
				return true;
		}
		return false;
	}

	// 블루스타 item 충분한가
	public bool IsBlueStarOver(int blueStarCount)
	{
		// A zero requirement passes without looking at the inventory.
		if (blueStarCount == 0)
			return true;

		// Passes when any single inventory entry with the blue star code holds at least the needed
		// count; counts are not summed across entries. Example: need 3, entry remaining 5 gives
		// true.
		foreach (GameManager.ItemCardInfo info in GameManager.Instance.myAllItemCardList)
		{
			if ((info.itemCard.GetItemCode() == forTest_BlueStartItemCode) && (info.remainCount >= blueStarCount))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the remaining count of the first entry with the blue star code, or 0 when none
	/// exists.
	/// </summary>
	public int GetBlueStarCount()
	{
		foreach (GameManager.ItemCardInfo info in GameManager.Instance.myAllItemCardList)
		{
			if (info.itemCard.GetItemCode() == forTest_BlueStartItemCode)
			{
				return info.remainCount;
			}
		}

		return 0;
	}

	/// <summary>
	/// Removes the stage's needBlueStarCard count once, through DeleteMyItemCard. The loop only
	/// checks that a blue star entry exists before deleting.
	/// </summary>
	public void ReduceBlueStarCount(int index)
	{
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(index);

		foreach (GameManager.ItemCardInfo info in GameManager.Instance.myAllItemCardList)
		{
			if (info.itemCard.GetItemCode() == forTest_BlueStartItemCode)
			{
				GameManager.Instance.DeleteMyItemCard(info.itemCard.GetItemCode(), stage.needBlueStarCard);
				break;
			}
		}
	}

	// 스페셜리그 시작
	public void StartGame()
	{
		// The button state doubles as a re-entry guard, so a second press during the start flow
		// returns at once.
		if (!gameStartButton.isEnabled)
			return;

		gameStartButton.isEnabled = false;

		// 경기 시작 아이템 관련

		if ((GameManager.Instance.gameOption.autoUseGameSpeedItem == false) && (GameManager.Instance.IsExistItem(400026)))
		{
			// 팝업 만들기
			if (speedUpItemPopup == null)
			{
				// Built once from the NormalPopup prefab under this object at z -600. Both buttons
				// route to ClickGameSpeedUpPopupButton, which continues the start.
				GameObject normalPopup = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
				normalPopup = Instantiate(normalPopup) as GameObject;
				normalPopup.transform.parent = this.transform;
				normalPopup.transform.localPosition = new Vector3(0, 0, -600);
				normalPopup.transform.localScale = Vector3.one;
				normalPopup.transform.localRotation = Quaternion.identity;
				speedUpItemPopup = normalPopup.GetComponent<NormalPopup>();
				speedUpItemPopup.onClickConfirmButton = ClickGameSpeedUpPopupButton;
				speedUpItemPopup.onClickCancelButton = ClickGameSpeedUpPopupButton;
				speedUpItemPopup.buttonsStyle = NormalPopup.ButtonsStyle.ConfirmCancel;
			}

			// 팝업 띄우기
			speedUpItemPopup.OpenPopup("[605440]경기 속도 증가 아이템을 사용 하시겠습니까?[-]\n[31a6e1]사용 시 경기 진행 속도 상승[-]", "[8b7f6a](게임 시작 시 자동 적용은 옵션에서 설정)[-]");
		}
		else
		{
			// With auto-use on and the item owned, item 400026 is set for the match. Otherwise 0
			// clears any previous choice.
			if ((GameManager.Instance.gameOption.autoUseGameSpeedItem == true) && (GameManager.Instance.IsExistItem(400026)))
			{
				GameManager.Instance.useInGameItemCode.v = 400026;
			}
			else
				GameManager.Instance.useInGameItemCode.v = 0;

			StartInGame();
		}
	}

	// 인게임 시작 최후 대기 처리
	void StartInGame()
	{
		// When NetManager is idle, the four boost slots are converted to flags (any count above 0
		// is true) and the start request is sent. Otherwise loading is shown and bStartGameWaiting
		// makes Update call this again.
		if (!NetManager.Instance.IsBusy())
		{
			bool[] bBoosterInsta = new bool[4];
			for (int i = 0; i < 4; i++)
			{
				bBoosterInsta[i] = (GameManager.Instance.myTeamUseBoostItemInGame[i] > 0) ? true : false;
			}

            // Enables the blocking collider so the map cannot be clicked while the start request
            // is pending. ResultStartGame turns it off on failure.
            colliderBoxObj.SetActive(true);

			SetWaiting(true);	// 대기 상태 처리

			SceneManager.Instance.OpenBaseLoadingPanel();

			// Cleared before sending so Update does not send a second request.
			bStartGameWaiting = false;

			Debug.Log("============================ StartGame() ===============================");

			NetManager.Instance.StartSpecialPlayRequest((bool success, int resultValue) => { ResultStartGame(success, resultValue); }, selectedStageIndex, bBoosterInsta);
		}
		else
		{
			SetWaiting(true);   // 대기 상태 처리

			SceneManager.Instance.OpenGameLoadingPanel(false);     // 로딩창
			bStartGameWaiting = true;
		}
	}




	// 게임 속도 증가 아이템 확인 팝업 창의 버튼 클릭을 처리
	private void ClickGameSpeedUpPopupButton(NormalPopup.Button buttonType)
	{
		// Both buttons close the popup and continue the start. Confirm sets item code 400026 for
		// the match, cancel sets 0.
		if (buttonType == NormalPopup.Button.Confirm)
		{
			speedUpItemPopup.ClosePopup();
			GameManager.Instance.useInGameItemCode.v = 400026;
		}
		else
		{
			speedUpItemPopup.ClosePopup();
			GameManager.Instance.useInGameItemCode.v = 0;
		}

		StartInGame();
	}



	/// <summary>
	/// 스페셜리그 시작 요청에 대한 결과 처리
	/// </summary>
	/// <param name="success"></param>
	/// <param name="resultValue"></param>
	void ResultStartGame(bool success, int resultValue)
	{
		// On success the start is logged, specialModeOnceClearedStage records whether the current
		// stage index already has a clear entry, and DoStartGame runs. On failure the loan panel,
		// waiting panel and collider are reset and the start button is re-enabled.
		if (success)
		{
			FenretoLogManager.Instance.GameStart((char)FenretoLogManager.GameType.SpecialLeague, 0, string.Empty, string.Empty, 0, GameManager.Instance.specialModeStageIndex.v, 0, resultValue);

			ChaGuPacketLib.PktStruct.StageClearInfo tempInfo;
			// The stored flag is read by InitButtonState on the next map load to decide whether
			// that stage's hidden stage is shown directly.
			GameManager.Instance.specialModeOnceClearedStage = GameManager.Instance.m_specialStageClearInfoMap.TryGetValue(GameManager.Instance.specialModeStageIndex.v, out tempInfo);

			StartCoroutine("DoStartGame");
		}
		else
		{
			Debug.Log("ResultStartGame() -- failed ");
			playerLoan_Panel.SetActive(false);
			SetWaiting(false);
			colliderBoxObj.SetActive(false);
			gameStartButton.isEnabled = true;
		}

		// Runs on both outcomes, closing the loading panel opened in StartInGame.
		SceneManager.Instance.CloseBaseLoadingPanel();
	}

	/// <summary>
	/// Plays the whistle effect for 1 second, shows the loading panel, waits 0.5 seconds, then
	/// stores the selected stage, switches GameManager to special single game mode and loads the
	/// SingleActionPlay scene.
	/// </summary>
	IEnumerator DoStartGame()
	{
		///스페셜 패스 - 티켓 소비 사운드
		SoundManager.Instance.PlaySound(ESoundId.sfx_btn_whistle_start, 0f, 1.0f, false, 0f);
		Animator effectAnim = GameUtils.AddWhistleEffect(gameStartButton.transform);
		effectAnim.gameObject.SetActive(true);
		effectAnim.Play("Start_Button_Ticket_01_EF");

		// Puts the whistle effect on layer 12 so it renders with that layer's camera setup.
		NGUITools.SetLayer(effectAnim.gameObject, 12);
		yield return new WaitForSeconds(1f);

		SceneManager.Instance.OpenGameLoadingPanel(false);		// 로딩창

		yield return new WaitForSeconds(0.5f);

		// Set only now, after the log call in ResultStartGame, so the match and the next map load
		// see the stage that was started.
		GameManager.Instance.specialModeStageIndex.v = selectedStageIndex;

		GameManager.Instance.ResetGameMode();

		GameManager.Instance.specialModeGame = true;
		GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
		SceneManager.Instance.LoadLevel("SingleActionPlay");
	}

	// 패널 닫기(일반스테이지 or 어벤져스 스테이지 진입중단/복귀)
	public void onClick_Close_LoanPlayer()
	{
		// Closes the loan panel and resets the selected stage, the player swap, the top bar gold
		// and cash additions and the pending loan, then empties the loan grid.
		playerLoan_Panel.gameObject.SetActive(false);

		selectedStageIndex = 0;

		Restore_ChangedPlayer(false);

		GameManager.Instance.SetTopBarAddGold(0);
		GameManager.Instance.SetTopBarAddCash(0);
		GameManager.Instance.UpdateTopBar();
		addGoldValue = 0;
		addCashValue = 0;

		GameManager.Instance.CancelLoanRequest();

		// 대여 리스트 초기화
		if (GameManager.Instance.specialModeMapInstance.loan_Grid != null)
			GameManager.Instance.specialModeMapInstance.loan_Grid.GetComponent<LoanGrid>().ResetLoanObject();

	}

	// 선수들 다시 셋팅해주기(일반스테이지 or 어벤져스 스테이지 진입중단/복귀)
	public void Restore_ChangedPlayer(bool bLoaned = false)
	{
		// Clears the selected index before restoring the swapped player, then rebuilds the field.
		// With bLoaned false the deck is rebuilt from the player's own cards and the mini icon is
		// hidden.
		SelectionPlayer pl = selectionPlayer_Field.GetComponent<SelectionPlayer>();

		// select index 초기화
		pl.ClearSelectedCardIndex();

		// 바뀐 선수 원상복귀
		pl.Restore_ChangedPlayer();

		Update_SelectionPlayer(bLoaned);
	}

	// 선수 비교 창 열기
	public void OpenComparePopup(long player1ID, long player2ID)
	{
		// Activates the panel before passing the two player IDs, so its component runs on an
		// active object.
		playerComparison_Panel.SetActive(true);
		playerComparison_Panel.GetComponent<PlayerCardComparePopup>().SetCompareLoanPlayerInfo(player1ID, player2ID);
	}

	// 선수 비교창 닫기
	public void CloseComparePopup()
	{
		playerComparison_Panel.SetActive(false);
	}

	// 팝업창 열기 - 스테이지 클릭
	public void ShowStageInformation(int buttonIndex)
	{
		// A stage whose world group is above openWorldGroup only gets the not-yet-open message.
		// Example: openWorldGroup 2, stage world group 3 leads to message 2719 and no popup.
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(buttonIndex);

		if (openWorldGroup < stage.worldGroup)
		{
			OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(2719));            // 아직 오픈되지 않은 월드입니다.
			return;
		}

		// With no tickets left, the countdown label is refreshed so the popup shows the current
		// remaining time.
		if (GameManager.Instance.mySpecialModeTicket.v == 0)
		{
			// 회수 0으로 팝업이 열리면 시간표시를 갱신해주자
			UpdateTicketTimer();
		}

		// May trigger the daily ticket refresh request before the popup opens.
		SpecialTicketDayCheck();

		specialMode_StageInfoPopup.OpenPopup(buttonIndex);
	}

	// 팝업창 닫기
	public void CloseStageInformation()
	{
		specialMode_StageInfoPopup.ClosePopup();
	}

	// 스테이지 클리어 스타 갯수 
	int GetStarCount(int index)
	{
		// Counts the three clear flags that equal exactly 1. Example: flags 1, 0, 1 give 2; a
		// stage missing from the map gives 0. SetMissionClearInfo counts any flag above 0 instead.
		int nResultStarCount = 0;

		PktStruct.StageClearInfo info;
		if (GameManager.Instance.m_specialStageClearInfoMap.TryGetValue(index, out info))
		{
			if (info.m_nClear_1 == 1)
				nResultStarCount++;
			if (info.m_nClear_2 == 1)
				nResultStarCount++;
			if (info.m_nClear_3 == 1)
				nResultStarCount++;
		}

		return nResultStarCount;
	}

	// 전체 스테이지 클리어 스타 갯수 
	public int GetAllStarCount()
	{
		// Sums the same three flags over every entry in the clear map. Stages added by
		// SetOpenStage have all flags at 0 and add nothing.
		int nResultStarCount = 0;

		foreach (KeyValuePair<int, PktStruct.StageClearInfo> pair in GameManager.Instance.m_specialStageClearInfoMap)
		{
			PktStruct.StageClearInfo info = pair.Value;
			if(info.m_nClear_1 == 1)
				nResultStarCount++;
			if (info.m_nClear_2 == 1)
				nResultStarCount++;
			if (info.m_nClear_3 == 1)
				nResultStarCount++;
		}

		return nResultStarCount;
	}

	// 장애물이 클리어 되었는가
	public bool IsClearedObstacle(int index)
	{
		// Only the presence of the index in the obstacle clear map counts; the stored status is
		// not read.
		PktStruct.StageClearInfo info;
		if (GameManager.Instance.m_specialStageObstacleClearInfoMap.TryGetValue(index, out info))
			return true;

		return false;
	}

	// 팀 정보 닫기
	public void onClick_Close_TeamInfo()
	{
		teamInfoPanel.SetActive(false);
	}

	// 맵 카툭톡 친구들 초기화
	public void InitStagefriendList()
	{
		// Clears each marker's friend list and destroys its object immediately, then empties the
		// list so MakeKatalkFriend starts from nothing.
		foreach (GameObject friendlistObj in stageFriendsObjList)
		{
			KatalkFriendStage stageFriend = friendlistObj.GetComponent<KatalkFriendStage>();

			// 친구 스테이지 리스트 초기화
			stageFriend.friendList.Clear();

			NGUITools.DestroyImmediate(friendlistObj);
		}

		stageFriendsObjList.Clear();
	}

	// 맵 카툭톡 친구들 만들기
	public void MakeKatalkFriend()
	{
		// Rebuilds all markers. After updating the player's own clear stage, each friend is placed
		// at its clear stage button: joined to an existing friend marker there, or given a new
		// marker. When the player and one other marker share a stage they are split 30 units left
		// and right; otherwise one marker sits centered.
		InitStagefriendList();

		float thisScaleX = stage_Panel.transform.localScale.x;
		float thisScaleY = stage_Panel.transform.localScale.y;

		// Must run before the loop, because the player's own entry in the friend list is placed by
		// its updated specialModeClearStage.
		Reset_MyKatalkFriendInfo(GameManager.Instance.GetLastClearStage());

		// 모든 카툭톡 친구들 돌면서
		foreach (GameManager.MyFriendInfo friendInfo in GameManager.Instance.myFriendListIngameAndFacebook)
		{
			// 친구 오브젝트 배치를 위해 clear index 의 button 위치를 찾는다.
			Vector3 btnPos = new Vector3();
			// Example: a button at (100, 200, 0) gives a centered marker at (100, 245, -50), or
			// (70, 245, -50) and (130, 245, -50) when the player's marker and a friend's share the
			// stage.
			GetButtonPosition(friendInfo.specialModeClearStage, ref btnPos);

			// 클리어 인덱스와 일치하는 친구 스테이지 찾기
			KatalkFriendStage sameStageFriendnotMe = GetSameStageFriend(friendInfo.specialModeClearStage);

			// 찾자마자 Me부터 그리기 
			KatalkFriendStage sameStageFriendMe = GetSameStageFriend(friendInfo.specialModeClearStage, true);

			// ME가 있으면
			if (sameStageFriendMe != null)
			{
				// 나와 동일 스테이지 친구가 있다면
				if (sameStageFriendnotMe != null)
				{
					// A friend marker already exists at this stage, so the friend is added to it
					// instead of creating a third object.
					sameStageFriendnotMe.Add(friendInfo);
				}
				else
				{
					// 내가 왼쪽
					sameStageFriendMe.transform.localPosition = new Vector3(btnPos.x - SHIFT_X,
						btnPos.y + SHIFT_Y,
						btnPos.z - SHIFT_Z);

					// 새로운 친구 스테이지 에그 만들기
					GameObject friendObj = Instantiate(katalkFriendStageObject, Vector3.zero, Quaternion.identity) as GameObject;
					friendObj.transform.parent = stage_Panel.transform;
					friendObj.transform.localPosition = new Vector3(btnPos.x + SHIFT_X,
						btnPos.y + SHIFT_Y,
						btnPos.z - SHIFT_Z);
					// Divides by the stage panel scale so the marker keeps unit size in screen
					// terms. Example: panel scale 1.6 gives marker scale 0.625.
					friendObj.transform.localScale = new Vector3(1 / thisScaleX, 1 / thisScaleY, 1f);

					KatalkFriendStage stripFriend = null;
					stripFriend = friendObj.GetComponent<KatalkFriendStage>();
					stripFriend.Create(friendInfo, false);
					stageFriendsObjList.Add(friendObj);
				}
			}
			// 나는 없다.
			else
			{
				if (sameStageFriendnotMe != null)
				{
					// The current entry is the player and a friend marker exists here. The friend
					// marker shifts right and the player's new marker goes left.
					if (string.Compare(KakaoManager.Instance.myUserId, friendInfo.kakaoId, true) == 0)
					{
						// 다른 친구가 왼쪽
						sameStageFriendnotMe.transform.localPosition = new Vector3(btnPos.x + SHIFT_X,
							btnPos.y + SHIFT_Y,
							btnPos.z - SHIFT_Z);

						// 새로운 친구 스테이지 에그 만들기
						GameObject friendObj = Instantiate(katalkFriendStageObject, Vector3.zero, Quaternion.identity) as GameObject;
						friendObj.transform.parent = stage_Panel.transform;
						friendObj.transform.localPosition = new Vector3(btnPos.x - SHIFT_X,
							btnPos.y + SHIFT_Y,
							btnPos.z - SHIFT_Z);
						friendObj.transform.localScale = new Vector3(1 / thisScaleX, 1 / thisScaleY, 1f);

						KatalkFriendStage stripFriend = null;
						stripFriend = friendObj.GetComponent<KatalkFriendStage>();
						stripFriend.Create(friendInfo, true);
						stageFriendsObjList.Add(friendObj);
					}
					else
					{
						// 친구 스테이지 추가
						sameStageFriendnotMe.Add(friendInfo);
					}
				}
				// 나도 없고 동일 스테이지 친구도 없다면
				else
				{
					// 새로운 친구 스테이지 에그 만들기
					GameObject friendObj = Instantiate(katalkFriendStageObject, Vector3.zero, Quaternion.identity) as GameObject;
					friendObj.transform.parent = stage_Panel.transform;
					friendObj.transform.localPosition = new Vector3(btnPos.x,
						btnPos.y + SHIFT_Y,
						btnPos.z - SHIFT_Z);
					friendObj.transform.localScale = new Vector3(1 / thisScaleX, 1 / thisScaleY, 1f);

					KatalkFriendStage stripFriend = null;
					stripFriend = friendObj.GetComponent<KatalkFriendStage>();
					// The second argument is true when this entry's id matches the player's own
					// id, ignoring case.
					stripFriend.Create(friendInfo, string.Compare(KakaoManager.Instance.myUserId, friendInfo.kakaoId, true) == 0);
					stageFriendsObjList.Add(friendObj);
				}
			}
		}
	}



	/// <summary>
	/// 클리어 인덱스와 동일한 친구 스테이지 아이콘을 찾는다
	/// </summary>
	/// <param name="clearStage"></param>
	/// <returns></returns>
	public KatalkFriendStage GetSameStageFriend(int clearStage, bool bMe = false)
	{
		// 모든 카툭톡 친구들 돌면서
		foreach (GameObject friend in stageFriendsObjList)
		{
			// Objects without a KatalkFriendStage component are skipped.
			KatalkFriendStage stageFriend = friend.GetComponent<KatalkFriendStage>();
			if (stageFriend == null)
				continue;

			// 클리어 인덱스가 1로 오거나 일치하는 친구 스테이지 찾기
			if ((stageFriend.nClearStage <= 1) && (clearStage <= 1) || (stageFriend.nClearStage == clearStage))
			{
				// Because && binds tighter than ||, a marker matches when both stages are at most
				// 1, or when they are equal. Example: clearStage 0 matches a marker for stage 1.
				// Among matches, the first one whose bMe equals the requested flag is returned.
				if (stageFriend.bMe == bMe)
					return stageFriend;
			}
		}

		return null;
	}

	public void Reset_MyKatalkFriendInfo(int stage)
	{
		// 모든 카툭톡 친구들 돌면서
		foreach (GameManager.MyFriendInfo currFriend in GameManager.Instance.myFriendListIngameAndFacebook)
		{
			// Only the player's own entry changes. Its clear stage becomes the last cleared stage
			// plus 1 when the next stage's world group is already open. Example: last clear 12,
			// stage 13 in group 2 with openWorldGroup 2 gives 13; with stage 13 in group 3 it
			// stays 12.
			if (string.Compare(currFriend.kakaoId, KakaoManager.Instance.myUserId, true) == 0)
			{
				int nWorldOpenAdvance = 0;

				GameManager.SpecialStage nextStage = GameManager.Instance.GetSpecialStageTable(stage + 1);
				if (nextStage != null && nextStage.worldGroup <= openWorldGroup)
					nWorldOpenAdvance = 1;
				
				currFriend.specialModeClearStage = stage + nWorldOpenAdvance;
				break;
			}
		}
	}

	/// <summary>
	/// 클리어 인덱스의 버튼 위치를 받아온다
	/// </summary>
	/// <param name="clearStage"></param>
	/// <param name="btnPos"></param>
	public void GetButtonPosition(int clearStage, ref Vector3 btnPos)
	{
		// Stage 0 maps to the first button. For other stages, a missing match leaves btnPos as the
		// caller passed it, a zero vector at every call site in this class.
		if (clearStage == 0)
		{
			btnPos = btnPositionObject[0].gameObject.transform.localPosition;
		}
		else
			for (int i = 0; i < btnPositionObject.Length; i++)
			{
				if (btnPositionObject[i].GetComponent<SpecialModeStageButton>().myIndex == clearStage)
				{
					btnPos = btnPositionObject[i].gameObject.transform.localPosition;
					break;
				}
			}
	}

	/// <summary>
	/// Returns the first button whose myIndex equals stageIndex, or null.
	/// </summary>
	public GameObject GetButtonObject(int stageIndex)
	{
		for (int i = 0; i < btnPositionObject.Length; i++)
		{
			if (btnPositionObject[i].GetComponent<SpecialModeStageButton>().myIndex == stageIndex)
			{
				return btnPositionObject[i];
			}
		}

		return null;
	}

	/// <summary>
	/// 장애물 위치를 받아온다
	/// </summary>
	/// <param name="clearStage"></param>
	/// <param name="objPos"></param>
	public void GetObstaclePosition(int clearStage, ref Vector3 objPos)
	{
		// Same lookup over obstacles. When nothing matches, objPos keeps the caller's zero vector.
		for (int i = 0; i < obstacleObject.Length; i++)
		{
			if (obstacleObject[i].GetComponent<SpecialModeStageButton>().myIndex == clearStage)
			{
				objPos = obstacleObject[i].gameObject.transform.localPosition;
				break;
			}
		}
	}

	//// 초기화
	public void InitInfo()
	{
		// Refreshes stars and the HUD, then resets all loan state in GameManager so the map starts
		// with no loaned player.
		SetMissionClearInfo();

		Set_HUD();

		GameManager.Instance.InitLoanPlayer(true);
		GameManager.Instance.bLoanSuccess = false;
		GameManager.Instance.specialModeLoaned_FriendPID = string.Empty;
		GameManager.Instance.specialModeSelected_LoanFriend_PID = string.Empty;


	}

	/// <summary>
	/// 미션 정보 초기화
	/// </summary>
	public void SetMissionClearInfo()
	{
		// starStateObject[i] is paired with btnPositionObject[i]. Stars are counted from flags
		// above 0, and the second argument is true only for the stage that was just played. A
		// stage with no entry is reset to 0 stars.
		for (int i = 0; i < nStageCount; i++)
		{
			int stageIndex = btnPositionObject[i].gameObject.GetComponent<SpecialModeStageButton>().myIndex;

			PktStruct.StageClearInfo info;
			bool test = GameManager.Instance.m_specialStageClearInfoMap.TryGetValue(stageIndex, out info);
			if (test)
			{
				int nClearStarCnt = 0;

				if (info.m_nClear_1 > 0)
					nClearStarCnt++;
				if (info.m_nClear_2 > 0)
					nClearStarCnt++;
				if (info.m_nClear_3 > 0)
					nClearStarCnt++;

				starStateObject[i].GetComponent<StarStateObject>().SetStarCount(nClearStarCnt, (GameManager.Instance.specialModeStageIndex.v == info.m_nStageIdx) ? true : false);
			}
			else
			{
				// 반짝이 초기화
				starStateObject[i].GetComponent<StarStateObject>().SetStarCount(0, false);
			}
		}
	}

    /// <summary>
    /// Creates one 2x badge per buff stage index. It is attached to the matching button at local
    /// (-40, 0, -20) when found, otherwise placed on the stage panel 30 units left of the position
    /// lookup. It is scaled to 0.65, made visible only if the button is active, and kept in
    /// event2xList.
    /// </summary>
    public void InitBuff()
    {
        foreach(int stageIndex in GameManager.Instance.m_cBuffStageInfo)
        {
            Vector3 buffBtnPos = new Vector3();
            GetButtonPosition(stageIndex, ref buffBtnPos);

            GameObject temp = Instantiate(event2xObject, Vector3.zero, Quaternion.identity) as GameObject;
            GameObject btnobj = GetButtonObject(stageIndex);
            if(btnobj != null)
            {
                temp.transform.parent = btnobj.transform;

                Vector3 btnPos = btnobj.transform.localPosition;
                temp.transform.localPosition = new Vector3(-40.0f, 0.0f, -20.0f);
            }
            else
            {
                temp.transform.parent = stage_Panel.transform;
                temp.transform.localPosition = new Vector3(buffBtnPos.x - 30.0f, buffBtnPos.y, event2xObject.gameObject.transform.localPosition.z);
            }
            temp.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
            for (int i = 0; i < nStageCount; i++)
            {
                if (stageIndex == btnPositionObject[i].GetComponent<SpecialModeStageButton>().myIndex)
                {
                    temp.SetActive(btnPositionObject[i].activeSelf);
                    break;
                }
            }
            event2xList.Add(temp);
        }
    }
    
    // 출전했을 당시의 버튼 상태
    public void InitButtonState()
	{
		// For each button, enterable stages get their unlocked sprite, and openWorldGroup is
		// raised to the highest world group among them. Hidden stages tied to a starred stage are
		// shown at once, except for the stage just played when it had no earlier clear; that one
		// is left to the post-match sequence, which reveals it with an effect.
		for (int i = 0; i < nStageCount; i++)
		{
			int buttonIndex = btnPositionObject[i].GetComponent<SpecialModeStageButton>().myIndex;

			// 일반stage, 클리어, 진입 가능한가 모두 체크 버튼 상태 변경
			bool bOpen = IsAbleToEntrance_CheckAll(buttonIndex);

			if (bOpen == true)
			{
				ChangetButtonState(buttonIndex, i);

				GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(buttonIndex);
				if (openWorldGroup < stage.worldGroup)
					openWorldGroup = stage.worldGroup;
			}
			// This condition is true for every stage except the one just played, and for that
			// stage only when specialModeOnceClearedStage was set before the match.
			if (buttonIndex != GameManager.Instance.specialModeStageIndex.v || (buttonIndex == GameManager.Instance.specialModeStageIndex.v && GameManager.Instance.specialModeOnceClearedStage))
			{
				int nRelatedHidden = IsAvangerStage(buttonIndex);
				if (nRelatedHidden > 0 && GetStarCount(buttonIndex) > 0)
				{
					// 어벤져스 스테이지 열려있다면 어벤져스 스테이지를 등장시켜라
					Show_AlreadyDiclosedHiddenStage(nRelatedHidden);
				}
			}
		}

	}
    
	/// <summary>
	/// With btnIndex -1 the button is found by stage index; the loop does not break, so the last
	/// match wins. An index outside 0 to nStageCount - 1 leaves the button unchanged.
	/// </summary>
	public void ChangetButtonState(int stageIndex, int btnIndex = -1)
	{
		if (btnIndex == -1)
		{
			for (int i = 0; i < nStageCount; i++)
			{
				if (stageIndex == btnPositionObject[i].gameObject.GetComponent<SpecialModeStageButton>().myIndex)
				{
					btnIndex = i;
				}
			}
		}

		if (btnIndex < 0 || btnIndex >= nStageCount)
			return;

		UISprite sprite = btnPositionObject[btnIndex].gameObject.GetComponentInChildren<UISprite>();

		if (sprite != null)
		{
			// Only the three lock sprite names are swapped for their clear versions. Any other
			// sprite, including one already clear, keeps its name, so repeated calls are harmless.
			if (sprite.spriteName == "path_round_lock")
				sprite.spriteName = "path_round_clear";
			else if (sprite.spriteName == "path_round_avg_lock")
				sprite.spriteName = "path_round_avg_clear";
			else if (sprite.spriteName == "path_round_hidden_lock")
				sprite.spriteName = "path_round_hidden_clear";

			sprite.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// 출전했을 당시의 장애물 상태
	/// </summary>
	public void InitObstacleState()
	{
		// Hides obstacles recorded in the obstacle clear map and shows all others, so the map
		// mirrors the server state on load.
		int nWorldGroup = 0;
		for (int i = 0; i < nObstacleCount; i++)
		{
			int buttonIndex = obstacleObject[i].gameObject.GetComponent<SpecialModeStageButton>().myIndex;

			// 장애물 클리어
			if (IsClearedObstacle(buttonIndex))
			{
				obstacleObject[i].SetActive(false);

				if ((buttonIndex >= 6000) && (buttonIndex < 10001))
					nWorldGroup = buttonIndex;
			}
			//  장애물 
			else
			{
				obstacleObject[i].SetActive(true);
			}
		}
	}

	// 해당 스테이지의 장애물을 제거한다
	public void ClearObstacle(int stageIndex)
	{
		// Records the clear and hides only the first obstacle with a matching index.
		// AddClearObstacle uses Dictionary.Add, which throws if the index is already recorded, so
		// each obstacle can be cleared once per session.
		for (int i = 0; i < nObstacleCount; i++)
		{
			int resultIndex = obstacleObject[i].gameObject.GetComponent<SpecialModeStageButton>().myIndex;

			if (resultIndex == stageIndex)
			{
				// 장애물 클리어 정보 저장
				AddClearObstacle(resultIndex);

				// 장애물 비활성화
				obstacleObject[i].SetActive(false);
				break;
			}
		}
	}

	// 다음 월드 관문을 제거한다
	public void ClearGate(int stageIndex)
	{
		// A world gate is stored and hidden exactly like an obstacle.
		ClearObstacle(stageIndex);
	}

	// 블루스타 item 개수
	public int GetBlueStarItemCount()
	{
		// Same lookup as GetBlueStarCount: the first entry with the blue star code, or 0.
		foreach (GameManager.ItemCardInfo info in GameManager.Instance.myAllItemCardList)
		{
			if (info.itemCard.GetItemCode() == forTest_BlueStartItemCode)
			{
				return info.remainCount;
			}
		}
		return 0;
	}

	// 스테이지 오픈
	public void SetOpenStage(int stageIndex)
	{
		// Adds an entry with status "O" and no stars, which IsOpenedStage accepts and
		// GetAllStarCount counts as 0. Add throws on an existing key, which is why
		// WaitUnlockEffect removes the index first.
		PktStruct.StageClearInfo info = new PktStruct.StageClearInfo();
		info.m_nClear_1 = 0;
		info.m_nClear_2 = 0;
		info.m_nClear_3 = 0;
		info.m_nStageIdx = stageIndex;
		info.m_sStatus = "O";
		GameManager.Instance.m_specialStageClearInfoMap.Add(stageIndex, info);

		ChangetButtonState(stageIndex);
	}

	// 장애물 제거
	public void AddClearObstacle(int stageIndex)
	{
		// Status "Y" is stored here, but IsClearedObstacle checks only that the key exists.
		PktStruct.StageClearInfo info = new PktStruct.StageClearInfo();
		info.m_nClear_1 = 0;
		info.m_nClear_2 = 0;
		info.m_nClear_3 = 0;
		info.m_nStageIdx = stageIndex;
		info.m_sStatus = "Y";
		GameManager.Instance.m_specialStageObstacleClearInfoMap.Add(stageIndex, info);
	}

	public void ShowFriendList()
	{
	}

	/// <summary>
	/// 스테이지에 입장하고있는(플레이한) 카카오톡친구 리스트 표시
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="friendList"></param>
	public void ShowKatalkFriendsPopup(Vector3 pos, ref List<GameManager.MyFriendInfo> friendList)
	{
		// The friend list panel is instantiated from Resources only if no reference exists.
		if (katalkFriendsPanel == null)
			katalkFriendsPanel = Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/KatalkFriendsPanel"), Vector3.zero, Quaternion.identity) as GameObject;

		KatalkFriendsPopup Popup = katalkFriendsPanel.GetComponent<KatalkFriendsPopup>();

		float thisScaleX = stage_Panel.transform.localScale.x;
		float thisScaleY = stage_Panel.transform.localScale.y;
		float thisPosX = stage_Panel.transform.localPosition.x;
		float thisPosY = stage_Panel.transform.localPosition.y;

		// Passes the scroll panel position along with the marker position so the popup can place
		// itself relative to the scrolled map.
		Popup.OpenPopup(scroll_Panel.transform.localPosition, pos, ref friendList);
	}

	// 교체 선수 다시 원상태로
	public void Return_SubstituePlayer()
	{
		// paint 및 etc 설정 초기화
		SelectionPlayer pl = selectionPlayer_Field.GetComponent<SelectionPlayer>();
		// Restores the swapped player before clearing the selected index, the reverse of the order
		// in Restore_ChangedPlayer.
		pl.Restore_ChangedPlayer();
		// select index 초기화
		pl.ClearSelectedCardIndex();
	}
	// paint 및 etc 설정 초기화 - 컴페어
	public void onClick_LoanPlayer()
	{
		// Applies the loan to the selection field, rebuilds it in loan mode to show the friend
		// icon, and closes the comparison panel.
		SelectionPlayer pl = selectionPlayer_Field.GetComponent<SelectionPlayer>();
		pl.LoanPlayerCardChange();

		Update_SelectionPlayer(true);

		playerComparison_Panel.SetActive(false);
	}

	private void onClick_Reselect()
	{
		Debug.Log(" onClick_Reselect() -------------------------------");
		Restore_ChangedPlayer();	// 리스트를 좌우로 돌릴 때 Loan 선수가 아닌 기본 선수도 출력되게 하기 위해 false로 바꾸지 않는다.

		GameManager.Instance.CancelLoanRequest();
		playerComparison_Panel.SetActive(false);
	}

	// vs팀 정보
	public void OpenVsTeamInfo(int buttonIndex)
	{
		// Fills a VS team info with all 11 players at the team's level and condition, sets record
		// fields and equipment indices to 0, and shows it in the separate team info field with
		// formation, cost, manager and set deck hidden.
		teamInfoPanel.SetActive(true);
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(buttonIndex);
		GameManager.SpecialStageTeam team = GameManager.Instance.GetSpecialStageTeamTable(stage.teamNumber);

		GameManager.SpecialModeVsTeamInfo info = new GameManager.SpecialModeVsTeamInfo();
      
        for(int i=0;i<11;++i)
        {
            {
                info.playerCardCode[i] = team.playerIndex[i];
                info.playerLevel[i] = team.teamLevel;
                info.playerCondition[i] = team.condition;
            }
        }
		info.representPlayerIndex = team.representPlayerIndex;
		info.uniformCode = team.uniformIndex;
		info.managerCardCode = team.managerCode;
		info.managerFormationIndex = 0;
		info.vsTeamFormation = team.formationIndex;

		info.score = 0;
		info.win = 0;
		info.lose = 0;
		info.draw = 0;

		info.emblemCode = team.emblemIndex;

		info.setDeckCode = 0;
		info.shoesCardIndex = 0;
		info.maskCardIndex = 0;


		SelectionPlayer pl = selectionPlayer_forTeamInfo.GetComponent<SelectionPlayer>();
		pl.ShowForSpecialMode(info, (int)GameManager.Instance.GetTeamPower(team));


		pl.ShowFormation(false);
		pl.ShowCostPanel(false);
		pl.ShowManager(false);
		pl.ShowSetDeck(false);


		GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable(team.representPlayerIndex);
		GameManager.ItemUniformCard uniformCard = GameManager.Instance.GetItemUniformCard(team.uniformIndex);
		GameManager.ItemShoesCard shoesCard = GameManager.Instance.GetItemShoesCard(info.shoesCardIndex);

		// The representative figure uses the team's uniform and shoes index 0, set just above, and
		// is flipped to face the other side.
		selectionTeam_RepresentPlayerObj.MakePlayer(playerCard.facename, true, uniformCard, RepresentPlayerObject.UniformType.HOME_PLAYER, shoesCard, playerCard.skinName);
		selectionTeam_RepresentPlayerObj.FlipX(true);

		label_vsTeamName.text = string.Format("{0}", team.teamName);
		label_vsDescription.text = string.Format("{0}", team.description);
	}

	// 일반 팝업
	public void OpenNormalPopup(string notice)
	{
		// OK-only variant. Its OK action is the close callback set in Start.
		normalPopup.OpenPopup(notice, string.Empty);
		normalPopup.okButton.gameObject.SetActive(true);
		normalPopup.confirmButton.gameObject.SetActive(false);
		normalPopup.cancelButton.gameObject.SetActive(false);
	}

	public void OpenNormalPopup(string notice, string subNotice)
	{
		normalPopup.OpenPopup(notice, subNotice);
		normalPopup.okButton.gameObject.SetActive(true);
		normalPopup.confirmButton.gameObject.SetActive(false);
		normalPopup.cancelButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Confirm/cancel variant. Cancel is rebound to closing the popup and confirm to the given
	/// callback; these bindings stay on the shared popup until they are set again.
	/// </summary>
	public void OpenNormalPopup(string notice, string subNotice, System.Action<NormalPopup.Button> onClickConfirm)
	{
		normalPopup.OpenPopup(notice, subNotice);
		normalPopup.onClickCancelButton = (button) => { normalPopup.ClosePopup(); };
		normalPopup.onClickConfirmButton = onClickConfirm;
		normalPopup.okButton.gameObject.SetActive(false);
		normalPopup.confirmButton.gameObject.SetActive(true);
		normalPopup.cancelButton.gameObject.SetActive(true);
		normalPopup.ShowIconImage("popup_icon_ticket_002");
	}

	// 스테이지 오픈 축하 팝업
	public void ShowStageOpenPopup()
	{
		stageOpenPopup.Open();
	}

	// 대기화면 열기 닫기
	public void SetWaiting(bool bActive)
	{
		waitingPanel.SetActive(bActive);
	}

	// 팝업 열기 닫기
	public void OpenPopup(PopupType spType)
	{
		// Indexes specialLeaguePopup by the enum value; see the PopupType order.
		specialLeaguePopup[(int)spType].SetActive(true);
	}

	public void ClosePopup(PopupType spType)
	{
		specialLeaguePopup[(int)spType].SetActive(false);
	}

	// 첫 시작 팝업 열기 시도
	public bool OpenWelcom()
	{
		// 환영인사는 캐릭터 별로 한번 만 보여짐
		if (PlayerPrefs.GetInt("$" + GameManager.Instance.myTeamName + "SpecialLeagueWelcome", 0) != 0)
			return false;

		// 환영인사 팝업 보여주기
		OpenPopup(PopupType.SpecialLeagueWelcom);

		// The return value tells ShowPopups to skip tutorials while the welcome is shown.
		return true;
	}

	public void onClick_Welcom()
	{
		// Stores the seen flag under a key built from "$", the team name and a fixed suffix,
		// matching the key OpenWelcom reads, then re-runs ShowPopups to start a tutorial.
		ClosePopup(PopupType.SpecialLeagueWelcom);
		PlayerPrefs.SetInt("$" + GameManager.Instance.myTeamName + "SpecialLeagueWelcome", 1);
		ShowPopups();
	}

	#region 장애물 제거 부분
	/// <summary>
	/// Opens the popup, shows the required blue star count, and enables OK only when the obstacle
	/// is enterable and stock suffices. selectedStageIndex is updated only in that case, which is
	/// the value onClick_ClearObstacleOK sends.
	/// </summary>
	public void AskClearObstacle(int buttonIndex)
	{
		OpenPopup(PopupType.ClearObstacle);

		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(buttonIndex);

		// The item code literal equals the default of forTest_BlueStartItemCode.
		blueStarItemObject.GetComponent<ItemCardBase>().MakeCard(400017);
		label_BlueStarCount.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2723), stage.needBlueStarCard); //STAR {0} 개가 필요합니다.

		if (IsAbleToEntrance(buttonIndex))
		{
			if (IsBlueStarOver(stage.needBlueStarCard))
			{
				selectedStageIndex = buttonIndex;
				btn_ClearOpenStageOK.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				// 스타가 모자라
				btn_ClearOpenStageOK.GetComponent<UIButton>().isEnabled = false;
			}
		}
		else
		{
			// 장애물 제거 조건 미충족
			btn_ClearOpenStageOK.GetComponent<UIButton>().isEnabled = false;
		}
	}

	public void onClick_ClearObstacleOK()
	{
		// Sends the request for the stored obstacle and blocks input with the waiting panel until
		// ResClearObstacle_fromNet answers.
		NetManager.Instance.ClearObstacleRequest(ResClearObstacle_fromNet, selectedStageIndex);
		ClosePopup(PopupType.ClearObstacle);
		SetWaiting(true);
	}

	public void onClick_ClearObstacleCancel()
	{
		ClosePopup(PopupType.ClearObstacle);
	}

	/// <summary>
	/// On success, plays the rock effect at the obstacle position before ClearObstacle hides it,
	/// records the clear, removes the blue stars locally and logs the opening. On failure the
	/// waiting panel is simply closed.
	/// </summary>
	public void ResClearObstacle_fromNet(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			SetWaiting(false);

			Start_RockEffect(selectedStageIndex);
			ClearObstacle(selectedStageIndex);

			// 블루스타 감소
			ReduceBlueStarCount(selectedStageIndex);

			GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(selectedStageIndex);
			if (stage != null)
			{
				FenretoLogManager.Instance.SpecialLeagueStageOpen(selectedStageIndex, stage.needBlueStarCard, stage.needHeartPoint);
			}

			Debug.Log("오픈 성공 ");
		}
		else
		{
			SetWaiting(false);
		}
	}
	#endregion

	#region 월드 오픈
	/// <summary>
	/// With enough total stars, opens the heart cost prompt and enables OK only when the gate is
	/// enterable and hearts suffice. Otherwise it shows both star counts. Example: need 30, have 25
	/// shows 25 and 30 in the condition popup.
	/// </summary>
	public void AskOpenWorld(int buttonIndex)
	{
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(buttonIndex);

		int myStarCount = GetAllStarCount();
		if (stage.needMissionStar <= myStarCount)
		{
			OpenPopup(PopupType.AskOpenWorld);
			label_HeartCondition.text = string.Format("[00DD00]{0}우정 포인트[-]를 소비하여\n다음 월드로 가는 길을 열 수 있습니다.", stage.needHeartPoint);

			if (IsAbleToEntrance(buttonIndex) && IsSufficientHeart(buttonIndex))
			{
				selectedStageIndex = buttonIndex;
				btn_NextWorldOpenOK.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				// 다음 월드로 가는 길 확정 - 하트부족 
				btn_NextWorldOpenOK.GetComponent<UIButton>().isEnabled = false;
			}
		}
		else
		{
			OpenPopup(PopupType.WorldOpenCondition);
			Set_OpenWorldConditon(myStarCount, stage.needMissionStar);
		}
	}

	public void onClick_NextWorldOpenOK()
	{
		// Sends the gate request for the stored index and shows the waiting panel until
		// ResNextWorldOpen_fromNet answers.
		NetManager.Instance.NextWorldOpenRequest(ResNextWorldOpen_fromNet, selectedStageIndex);
		ClosePopup(PopupType.AskOpenWorld);
		SetWaiting(true);
	}

	public void onClick_NextWorldOpenCancel()
	{
		ClosePopup(PopupType.AskOpenWorld);
	}

	/// <summary>
	/// On success, plays the gate effect, clears the gate, raises openWorldGroup by 1, animates the
	/// closed marker to the new milestone and rebuilds friend markers, since the player's own
	/// marker depends on openWorldGroup. A failure with result 0 re-sends the same request with the
	/// waiting panel still up; other failures show message 2715.
	/// </summary>
	public void ResNextWorldOpen_fromNet(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			SetWaiting(false);

			Start_GateEffect(selectedStageIndex);
			ClearGate(selectedStageIndex);
			
			openWorldGroup++;

			StartCoroutine("MoveClosedMapObject", openWorldGroup);

			MakeKatalkFriend();

			GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(selectedStageIndex);
			if (stage != null)
			{
				FenretoLogManager.Instance.SpecialLeagueStageOpen(selectedStageIndex, stage.needBlueStarCard, stage.needHeartPoint);
			}

			Update_HUD();

			Debug.Log("오픈 성공 ");
		}
		else if (resultValue == 0)
		{
			NetManager.Instance.NextWorldOpenRequest(ResNextWorldOpen_fromNet, selectedStageIndex);
			Debug.Log("오픈 실패 - 다시 시도 ");
		}
		else
		{
			SetWaiting(false);
			OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(2715));
			Debug.Log("오픈 실패 - 뭐냐");
		}
	}

	public void onClick_OpenWorldCondition()
	{
		ClosePopup(PopupType.WorldOpenCondition);
	}

	public void Set_OpenWorldConditon(int myStarCount, int needStarCount)
	{
		lb_myStar.text = myStarCount.ToString();
		lb_needStar.text = needStarCount.ToString();
	}

	/// <summary>
	/// Shows the waiting panel and stores the stage before the request so the result handler and
	/// unlock effect know which stage to open.
	/// </summary>
	public void StageOpen(int nButtonIndex)
	{
		SetWaiting(true);
		selectedStageIndex = nButtonIndex;

		NetManager.Instance.StageOpenRequst(ResStageOpen_fromNet, nButtonIndex);
	}

	// 스테이지와 어벤져 스테이지 오픈
	public void ResStageOpen_fromNet(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			SetWaiting(false);
			CloseStageInformation();

			Start_UnlockEffect(selectedStageIndex);

			GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(selectedStageIndex);
			if (stage != null)
			{
				FenretoLogManager.Instance.SpecialLeagueStageOpen(selectedStageIndex, stage.needBlueStarCard, stage.needHeartPoint);
			}

			if (GameManager.Instance.mySocialCount.v < 0)
				GameManager.Instance.mySocialCount.v = 0;

			Debug.Log("오픈 성공 ");
			Update_HUD();
		}
		else
		{
			SetWaiting(false);
		}
	}
	#endregion

	/// <summary>
	/// Reads stars from the clear map and hearts from mySocialCount.
	/// </summary>
	public void Set_HUD()
	{
		//스타
		int nAllStar = GetAllStarCount();
		lb_StarCount.text = nAllStar.ToString();
		//heart
		int nHeart = GameManager.Instance.mySocialCount.v;
		lb_HeartCount.text = nHeart.ToString();
	}

	/// <summary>
	/// HUD의 Up Down Button 이벤트
	/// </summary>
	public void Set_HUD_Buttons()
	{
		// Called every frame. Above y -100 the panel counts as at the top and the downward button
		// hides. Below -SCROLL_MAX the upward button hides and the panel scrolls back. Example: y
		// -6700 gives newY 100, so Downwards(100) targets -6600.
		if (scroll_Panel.transform.localPosition.y > -100)
		{
			//Next버튼 비활성
			btn_Downwards.SetActive(false);
		}
		else
		{
			//Next버튼 활성
			btn_Downwards.SetActive(true);
		}

		if (scroll_Panel.transform.localPosition.y < -SCROLL_MAX)
		{
			//Next버튼 비활성
			btn_Upwards.SetActive(false);
			//마지막에 맞춰서 스크롤 시키자
			float newY = -SCROLL_MAX - scroll_Panel.gameObject.transform.localPosition.y;
			Downwards(newY);
		}
		else
		{
			//Next버튼 활성
			btn_Upwards.SetActive(true);
		}
	}

	// HUD 버튼
	public void onClick_Upwards()
	{
		Upwards();
	}

	/// <summary>
	/// Moves 600 units further down, clamped at -SCROLL_MAX. Example: y -6300 targets -6900,
	/// clamped to -6600. The request is ignored while a previous scroll proxy still exists.
	/// </summary>
	private void Upwards(float moveDis = 600.0f)
	{
        //로컬포지션 고려해서 움직이게 하자!! 스케일 고려해서 움직이게 하자!
        if (scrollObj != null)
            return;

        scrollObj = new GameObject();
		scrollObj.transform.localPosition = new Vector3(0, scroll_Panel.transform.localPosition.y, 0);
		float newY = scrollObj.gameObject.transform.localPosition.y - moveDis;

		if (newY < -SCROLL_MAX)
			newY = -SCROLL_MAX;

		savePos = scrollObj.transform.localPosition;
		scrolling(newY, 0.5f);
	}

	/// <summary>
	/// iTween completion callback named in scrolling. It ends the loop in Map_ScrollUp_Down.
	/// </summary>
	void Scroll_End()
	{
		bScrolling = false;
	}

	/// <summary>
	/// Each pass applies the proxy's y change since the last pass to the draggable panel, so the
	/// panel follows the tween through MoveRelative rather than by setting its position directly. A
	/// delay of 0 makes this roughly once per frame.
	/// </summary>
	IEnumerator Map_ScrollUp_Down(float delayTime)
	{
		Vector3 newPos = new Vector3();
		while (bScrolling)
		{
			yield return new WaitForSeconds(delayTime);
			newPos = new Vector3(0, scrollObj.transform.localPosition.y - savePos.y, 0);
			savePos = scrollObj.transform.localPosition;
			scroll_Panel.GetComponent<UIDraggablePanel>().MoveRelative(newPos);
		}

        // Releasing the proxy lets the next Upwards or Downwards call start.
        DestroyImmediate(scrollObj);
        scrollObj = null;
    }

	// HUD 버튼
	public void onClick_Downwards()
	{
		Downwards();
	}

	/// <summary>
	/// Moves 600 units up, clamped at 0. Example: y -300 targets 0.
	/// </summary>
	private void Downwards(float moveDis=600.0f)
	{
        //로컬포지션을 고려해서 움직 이게하자 !
        if (scrollObj != null)
            return;
        scrollObj = new GameObject();
        scrollObj.transform.localPosition = new Vector3(0, scroll_Panel.transform.localPosition.y, 0);
        float newY = scrollObj.gameObject.transform.localPosition.y + moveDis;
		if (newY > 0)
			newY = 0;

		savePos = scrollObj.transform.localPosition;
		scrolling(newY, 0.5f);
	}
    /// <summary>
    /// Tweens the proxy's y with ease in-out over moveTime, sets bScrolling and starts the follow
    /// coroutine. Scroll_End on completion clears the flag.
    /// </summary>
    private void scrolling(float newY, float moveTime, float delayTime = 0)
    {
        iTween.MoveTo(scrollObj, iTween.Hash("y", newY, "easetype", iTween.EaseType.easeInOutCubic, "time", moveTime, "oncompletetarget", this.gameObject, "onComplete", "Scroll_End"));
        bScrolling = true;

        StartCoroutine("Map_ScrollUp_Down", delayTime);
    }
	/// <summary>
	/// Scrolls to the button of the current stage, or of the last cleared stage when the current
	/// index is 0. Button y is multiplied by STAGE_SCALE and the result clamped to 0 through
	/// -SCROLL_MAX. Example: panel y 0 and button y 2000 give -3200.
	/// </summary>
	public void MoveCurrentPos()
	{
		Vector3 btnPos = new Vector3();

		if (GameManager.Instance.specialModeStageIndex.v != 0)
		{
			GetButtonPosition(GameManager.Instance.specialModeStageIndex.v, ref btnPos);
		}
		else
		{
			GetButtonPosition(GameManager.Instance.GetLastClearStage(), ref btnPos);
		}

		float newY = scroll_Panel.transform.localPosition.y - btnPos.y * STAGE_SCALE;

		if (newY > 0)
			newY = 0;

		if (newY < -SCROLL_MAX)
			newY = -SCROLL_MAX;

		Vector3 move = new Vector3();
		// The relative move is the panel's current y plus newY. From a panel at 0 this lands
		// exactly on newY.
		move = new Vector3(0f, scroll_Panel.transform.localPosition.y + newY, 0f);
		scroll_Panel.GetComponent<UIDraggablePanel>().MoveRelative(move);
	}

	// 스테이지가 진입 가능한가
	public bool IsAbleToEntrance_CheckAll(int buttonIndex)
	{
		// Adds one case to IsAbleToEntrance: a normal stage whose required stage is cleared by the
		// stage table. It is used to decide which buttons show as unlocked on load.
		bool bOpen = false;

		// 스테이지 정보를 보여주고
		// 스테이지가 진입 가능한지 체크
		if (IsAbleToEntrance(buttonIndex))
			return true;

		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(buttonIndex);
		// 이전 스테이지가 클리어되지 않은 stage에는 들어갈 수 없다.
		if (stage != null && IsClearedStage(stage.needClearStage) && IsNormalStage(buttonIndex))
			bOpen = true;

		return bOpen;
	}

	// 스테이지가 클리어 되었는가
	public bool IsClearedStage(int index)
	{
		//stage 0은 언제나 true
		if (index == 0)
			return true;

		// Index 0 always counts as cleared. Otherwise status "Y" in the clear map or any obstacle
		// clear counts. Stages opened with status "O" are not cleared.
		PktStruct.StageClearInfo info;
		if (GameManager.Instance.m_specialStageClearInfoMap.TryGetValue(index, out info))
		{
			if (info.m_sStatus == "Y")
				return true;
		}

		if (IsClearedObstacle(index))
			return true;

		return false;
	}

	// 전단계 스테이지 클리어 되었는가
	public bool IsClearedPrevStage(int index)
	{
		//stage 0은 언제나 true
		if (index == 0)
			return true;

		// An index missing from the stage table counts as not cleared.
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(index);
		if (stage != null)
			return IsClearedStage(stage.needClearStage);

		return false;
	}

	// 일반 Stage 인가
	public bool IsNormalStage(int index)
	{
		// A stage is normal only when all three requirements (mission stars, blue star cards,
		// heart points) are 0. Missing stages are not normal.
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(index);
		if (stage != null)
		{
			if (stage.needMissionStar == 0 && stage.needBlueStarCard == 0 && stage.needHeartPoint == 0)
				return true;
		}
		return false;
	}

	// 장애물 Stage 인가 - 장애물만이 해당 됨. 일반적인 월드 관문은 제외
	public bool IsObstacleStage(int index)
	{
		// True for any index from 5000 to 9999, which includes both ranges ClickStageObstacle
		// routes.
		if (index >= 5000 && index < 10000)
			return true;
		return false;
	}

	// 어벤져 스테이지는 미션도달, 하트개수가 필요하지만 돌파만 하고 아직 열지는 않은 상태
	public bool IsAbleToEntrance_AvangerStage(int index)
	{
		// True when the stage needs both stars and hearts and its required stage has any entry in
		// the clear map, whatever its status.
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(index);

		PktStruct.StageClearInfo info;

		if (stage != null && stage.needMissionStar > 0 && stage.needHeartPoint > 0
			&& GameManager.Instance.m_specialStageClearInfoMap.TryGetValue(stage.needClearStage, out info))
			return true;
		else
			return false;
	}

	/// <summary>
	/// Normal stages never need opening. Others need it when they require hearts or mission stars;
	/// a blue-star-only requirement returns false.
	/// </summary>
	public bool IsNeedToOpenStage(int index)
	{
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(index);

		if (stage != null)
		{
			if (IsNormalStage(index))
				return false;

			if (stage.needHeartPoint > 0 || stage.needMissionStar > 0)
				return true;

		}
		return false;
	}

	// 어벤저스 스테이지는 미션도달, 하트개수가 필요하지만 돌파만 하고 아직 열지는 않은 상태
	public bool IsOpenedStage(int nStageIndex)
	{
		// Checks the opened map first, then the clear map. Status "Y", "N" or "O" in either counts
		// as opened.
		PktStruct.StageClearInfo info;

		bool test = GameManager.Instance.m_specialStageOpenedInfoMap.TryGetValue(nStageIndex, out info);

		if (test)
		{
			if (info.m_sStatus == "Y" || info.m_sStatus == "N" || info.m_sStatus == "O")
				return true;
		}

		test = GameManager.Instance.m_specialStageClearInfoMap.TryGetValue(nStageIndex, out info);

		if (test)
		{
			if (info.m_sStatus == "Y" || info.m_sStatus == "N" || info.m_sStatus == "O")
				return true;
		}

		return false;
	}

	// 월드 관문을 등장시킬 수 있는가
	public bool IsAbleToOpen(int index)
	{
		// Compares against specialStageTotalStar, not GetAllStarCount, so the two star totals can
		// give different answers.
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(index);

		if (stage != null)
		{
			if (stage.needHeartPoint <= GameManager.Instance.mySocialCount.v && stage.needMissionStar <= GameManager.Instance.specialStageTotalStar.v)
				return true;
		}
		return false;
	}

	// 어벤져 스테이지인가
	public int	IsAvangerStage(int index)
	{
		// Returns the related hidden stage index for ordinary stages below 5000, or 0. Obstacles
		// and gates never have one here.
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(index);

		// 일반 스테이지는 연결고리가 없음
		if (stage != null && stage.relatedHidden > 0 && index < 5000)
			return stage.relatedHidden;

		return 0;
	}

	/// <summary>
	/// Missing stages return false.
	/// </summary>
	public bool IsSufficientHeart(int index)
	{
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(index);

		if (stage != null && stage.needHeartPoint <= GameManager.Instance.mySocialCount.v)
			return true;

		return false;
	}

	/// <summary>
	/// Like IsAbleToOpen, this uses specialStageTotalStar.
	/// </summary>
	public bool IsSufficientStar(int index)
	{
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(index);

		if (stage != null && stage.needMissionStar <= GameManager.Instance.specialStageTotalStar.v)
			return true;

		return false;
	}

	// 10스텝짜리의 최종 연출은 1~10이 완료되어야 출발한다. 순서 처리
	public void CheckStepAfterPlaying()
	{
		// Called from Update every frame to advance the post-match sequence stored in GameManager.
		// _Start states act once and call NextStep_AfterPlaying; _ing states wait for a camera,
		// popup or effect to advance them. FinishStep_AfterPlaying skips ahead when a stage has
		// nothing to show.
		if (GameManager.Instance.m_specialStageStepAfterPlaying == GameManager.SpecialStageStep.Step_NONE)
			return;

		switch (GameManager.Instance.m_specialStageStepAfterPlaying)
		{
		case GameManager.SpecialStageStep.StarEff_Start:
			// The DoWait overlay stays up from the star effect start until StarEff_End.
			DoWait(true);
			GameManager.Instance.NextStep_AfterPlaying();
			break;
		case GameManager.SpecialStageStep.StarEff_ing:
			// 카메라에서 처리
			break;
		case GameManager.SpecialStageStep.StarEff_End:
			DoWait(false);
			GameManager.Instance.NextStep_AfterPlaying();
			break;

		case GameManager.SpecialStageStep.HiddenStageOpenPopup_Start:
			// Show && 이펙트
			Show_DicoveryHiddenStage();
			break;
		case GameManager.SpecialStageStep.HiddenStageOpenPopup_ing:
			// 카메라에서 처리
			break;

		// Shows the overlay and starts the effect for the played stage's hidden stage. Without
		// one, the sequence finishes at once.
		case GameManager.SpecialStageStep.HiddenStageEff_Start:
			// 잠시 멈춤 && 이펙트
			DoWait(true);

			//이펙트
			int nAvanger = IsAvangerStage(GameManager.Instance.specialModeStageIndex.v);
			if (nAvanger > 0)
			{
				//히든 스테이지 어디 있는지 찾아서 해당 히든스테이지 이펙트를 발동해준다.
				CheckHiddenStage(nAvanger);
			}
			else
			{
				GameManager.Instance.FinishStep_AfterPlaying();
			}
			break;
		case GameManager.SpecialStageStep.HiddenStageEff_ing:
			// 카메라에서 처리
			break;

		case GameManager.SpecialStageStep.WorldClear_Start:
			DoWait(false);
			Show_WorldClear();
			break;
		case GameManager.SpecialStageStep.WorldClear_ing:
			// WorldClear popup에서 처리
			break;
		case GameManager.SpecialStageStep.WorldClear_End:
			// 완료
			GameManager.Instance.NextStep_AfterPlaying();
			break;

		// Returns the sequence to Step_NONE so later frames do nothing. If a hidden stage was
		// newly unveiled and the HIDDEN_STAGE tutorial is launchable, that tutorial starts and is
		// reported with id 18 online or saved locally offline.
		case GameManager.SpecialStageStep.Step_MAX:
			GameManager.Instance.m_specialStageStepAfterPlaying = GameManager.SpecialStageStep.Step_NONE;
			DoWait(false);

			if (bStageUnveiled)
			{
				bStageUnveiled = false;

				if (TutorialManager.Instance.isLaunchable(Tutorial.Category.HIDDEN_STAGE))
				{
					TutorialManager tm = TutorialManager.Instance;
					tm.ClearReceiver();
					tm.StartScene(Tutorial.Category.HIDDEN_STAGE, 1);
					tm.SetProperty(Tutorial.Category.HIDDEN_STAGE, -1);

					if (Application.internetReachability != NetworkReachability.NotReachable)
						NetManager.Instance.TutorialRequest(null, 18);
					else
						tm.SaveInfo(Tutorial.Category.HIDDEN_STAGE);
				}
			}
			break;
		}
	}

	// 히든 스테이지 이펙트
	public void CheckHiddenStage(int hiddenIndex)
	{
		// Finds the hidden stage object whose relatedHiddenStageIndex matches. Without a match the
		// sequence is finished so it does not stall.
		for (int i = 0; i < nHiddenStageEffectCount; i++)
		{
			if (hiddenIndex == hiddenStageEffectObject[i].GetComponent<HiddenStageEffectObject>().relatedHiddenStageIndex)
			{
				Set_HiddenStageEffect(i);
				return;
			}
		}

		//못찾았다면 팝업끝
		GameManager.Instance.FinishStep_AfterPlaying();
	}

	public void Set_HiddenStageEffect(int index = 0)
	{
		// An inactive hidden stage is revealed with its effect and bStageUnveiled is set for the
		// tutorial at Step_MAX. An already active one finishes the sequence instead.
		if (!hiddenStageEffectObject[index].activeSelf)
		{
			ShowHiddenStage(index, true, true);

			// 튜터리얼용(미개봉 상태에서 act,inst 진행상태로 바뀌었다.)
			bStageUnveiled = true;
		}
		else
		{
			GameManager.Instance.FinishStep_AfterPlaying();
		}
	}

	/// <summary>
	/// Does nothing when the object is already in the requested state, so StartEffect never runs
	/// twice for the same change.
	/// </summary>
	public void ShowHiddenStage(int index, bool bActive, bool bEffect = false)
	{
		//같은 상황이면 패쓰
		if (hiddenStageEffectObject[index].activeSelf == bActive)
			return;

		hiddenStageEffectObject[index].SetActive(bActive);
		hiddenStageEffectObject[index].GetComponent<HiddenStageEffectObject>().StartEffect(bActive, bEffect);
	}

	// 이미 발견한 히든 스테이지 켜주기
	public void Show_AlreadyDiclosedHiddenStage(int relatedHiddenStage)
	{
		// Shows the matching hidden stage without the reveal effect; used on load for earlier
		// discoveries.
		for (int i = 0; i < nHiddenStageEffectCount; i++)
		{
			if (relatedHiddenStage == hiddenStageEffectObject[i].GetComponent<HiddenStageEffectObject>().relatedHiddenStageIndex)
			{
				ShowHiddenStage(i, true);
				return;
			}
		}
	}

	/// <summary>
	/// Unknown hidden stage indices return false.
	/// </summary>
	public bool IsAlreadyDiclosedHiddenStage(int relatedHiddenStage)
	{
		for (int i = 0; i < nHiddenStageEffectCount; i++)
		{
			if (relatedHiddenStage == hiddenStageEffectObject[i].GetComponent<HiddenStageEffectObject>().relatedHiddenStageIndex)
			{
				return hiddenStageEffectObject[i].activeSelf;
			}
		}

		return false;
	}

	#region 이펙트
	/// <summary>
	/// Covers input with the DoWait overlay, places the rock effect one unit in front of the
	/// obstacle and plays it for 4.03 seconds. The obstacle index is kept in saveBtnIndex
	/// meanwhile.
	/// </summary>
	public void Start_RockEffect(int buttonIndex)
	{
		DoWait(true);

		Vector3 objPos = new Vector3();
		GetObstaclePosition(buttonIndex, ref objPos);

		rockEff.transform.parent = stage_Panel.transform;
		rockEff.transform.localPosition = new Vector3(objPos.x, objPos.y, objPos.z - 1);
		rockEff.transform.localScale = new Vector3(1, 1, 1);
		rockEff.SetActive(true);
		StartCoroutine(WaitRockEffect(4.03f));
		saveBtnIndex = buttonIndex;
	}

	/// <summary>
	/// The first yield waits one frame before the timed wait starts.
	/// </summary>
	IEnumerator WaitRockEffect(float waitTime)
	{
		yield return 0;
		yield return new WaitForSeconds(waitTime);

		rockEff.SetActive(false);
		DoWait(false);

		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(saveBtnIndex);
		
		saveBtnIndex = 0;
	}

	/// <summary>
	/// Same placement as the rock effect but with the gate effect and a 5.5 second wait.
	/// </summary>
	public void Start_GateEffect(int buttonIndex)
	{
		DoWait(true);

		Vector3 objPos = new Vector3();
		GetObstaclePosition(buttonIndex, ref objPos);

		gateEff.transform.parent = stage_Panel.transform;
		gateEff.transform.localPosition = new Vector3(objPos.x, objPos.y, objPos.z - 1);
		gateEff.transform.localScale = new Vector3(1, 1, 1);
		gateEff.SetActive(true);
		StartCoroutine(WaitGateEffect(5.5f));
	}

	/// <summary>
	/// After one frame and the given wait, the DoWait overlay is removed.
	/// </summary>
	IEnumerator WaitGateEffect(float waitTime)
	{
		yield return 0;
		yield return new WaitForSeconds(waitTime);

		rockEff.SetActive(false);
		DoWait(false);
	}

	/// <summary>
	/// Plays the unlock effect one unit in front of the stage button for 1.25 seconds.
	/// </summary>
	public void Start_UnlockEffect(int buttonIndex)
	{
		DoWait(true);
		Vector3 btnPos = new Vector3();
		GetButtonPosition(buttonIndex, ref btnPos);

		unlockEff.transform.parent = stage_Panel.transform;
		unlockEff.transform.localPosition = new Vector3(btnPos.x, btnPos.y, btnPos.z - 1);
		unlockEff.transform.localScale = new Vector3(1, 1, 1);
		unlockEff.SetActive(true);	
		StartCoroutine(WaitUnlockEffect(1.25f));
	}
	/// <summary>
	/// The map update waits until the effect ends. The old entry is removed before SetOpenStage
	/// because it adds with Dictionary.Add, which throws on an existing key. The button then
	/// switches to its clear sprite and the open popup shows.
	/// </summary>
	IEnumerator WaitUnlockEffect(float waitTime)
	{
		yield return 0;
		yield return new WaitForSeconds(waitTime);

		unlockEff.SetActive(false);
		DoWait(false);

		GameManager.Instance.m_specialStageClearInfoMap.Remove(selectedStageIndex);
		SetOpenStage(selectedStageIndex);
		ShowStageOpenPopup();
	}

	/// <summary>
	/// Toggles the effect overlay, which is separate from the request panel used by SetWaiting.
	/// </summary>
	private void DoWait(bool bActive)
	{
		DoWaitObject.SetActive(bActive);
	}

	// 전술 - tcost 체크 
	public bool CheckCost()
	{
		int nCost = 0;
		foreach (KeyValuePair<long, object> pair in GameManager.Instance.myAllPlayerCardMap)
		{
			GameManager.PlayerInfo info = pair.Value as GameManager.PlayerInfo;
			if (info == null)
				continue;

			if (info.slotIndex >= 1 && info.slotIndex <= 11)
				nCost += info.tableOriginCardInfo.cost;
		}

		if (nCost > GameManager.Instance.myLimitCost.v)
			return false;

		return true;
	}
	#endregion

	#region 히든 스테이지 팝업
	/// <summary>
	/// Skips when the played stage has no hidden stage or it is already shown. Otherwise fills the
	/// popup with the character face, two reward cards from findItems[1] and [2], and the material
	/// from findItems[0], opens it and advances the sequence to wait for the OK button.
	/// </summary>
	public void Show_DicoveryHiddenStage()
	{
		GameManager.SpecialStage stage = GameManager.Instance.GetSpecialStageTable(GameManager.Instance.specialModeStageIndex.v);

		// 히든 스테이지 없거나 이미 개방된 히든이면 스킵
		if (stage.relatedHidden <= 0 || IsAlreadyDiclosedHiddenStage(stage.relatedHidden))
		{
			GameManager.Instance.FinishStep_AfterPlaying();
			return;
		}

		GameManager.SpecialStage stageHidden = GameManager.Instance.GetSpecialStageTable(stage.relatedHidden);
		if (stageHidden != null)
		{
			// Character Face
			string sAtlasName = GameManager.Instance.GetFaceSpritePath(stageHidden.popupCharacterAtlasName);
			GameObject originalPrefab = Resource.Load<GameObject>(sAtlasName);
			if (originalPrefab != null)
			{
				UIAtlas atlasTemp = originalPrefab.GetComponent<UIAtlas>();
				if (atlasTemp != null)
				{
					hiddenStageMaskHead.atlas = atlasTemp;
					hiddenStageMaskHead.spriteName = stageHidden.popupCharacterFace;
					hiddenStageMaskHead.MakePixelPerfect();
				}
			}
		}

		// 보상 - 카드 2개(보통, 에픽) + 재료
		ItemCardBase rewardItem1 = hiddenStageRewardItems[0].GetComponent<ItemCardBase>();
		rewardItem1.MakeCard(stageHidden.findItems[1], 1);

		ItemCardBase rewardItem2 = hiddenStageRewardItems[1].GetComponent<ItemCardBase>();
		rewardItem2.MakeCard(stageHidden.findItems[2], 1);

		// 보상 - 재료
		GameManager.ItemMaskMaterial materialCard = GameManager.Instance.GetMaskMaterial(stageHidden.findItems[0]);
		// The material atlas is loaded from a fixed folder plus the material's atlas name. When it
		// fails to load, the sprite keeps its previous atlas and only the sprite name changes.
		string materialAtlasName = "Graphic/UI/DynamicLoad/DynamicETC/" + materialCard.atlas_name;
		GameObject originalMaterialPrefab = Resource.Load<GameObject>(materialAtlasName);
		if (originalMaterialPrefab != null)
		{
			UIAtlas materialAtlasTemp = originalMaterialPrefab.GetComponent<UIAtlas>();
			if (materialAtlasTemp != null)
			{
				hiddenStageRewardMaterial.atlas = materialAtlasTemp;
			}
		}
		hiddenStageRewardMaterial.spriteName = materialCard.item_image_name;
		label_HiddenStageMaterialName.text = string.Format("{0}", materialCard.GetItemName());
		label_HiddenStageMaterialExplanation.text = string.Format("{0}", materialCard.explanation1);

		// 대사
		label_HiddenStageWords.text = string.Format("{0}", stageHidden.popupSpeech);

		// 팝업 오픈
		OpenPopup(PopupType.HiddenStageOpen);

		// 연출 종료
		GameManager.Instance.NextStep_AfterPlaying();
	}

	/// <summary>
	/// Closing is animated, so it runs as a coroutine.
	/// </summary>
	public void onClick_HiddenStageOpenOK()
	{
		StartCoroutine(CloseHiddenStagePopup());
	}

	/// <summary>
	/// Entry 5 is the HiddenStageOpen popup. Its close animation plays for 0.8 seconds before the
	/// popup hides and the sequence advances.
	/// </summary>
	IEnumerator CloseHiddenStagePopup()
	{
		// 연출
		specialLeaguePopup[5].GetComponent<Animator>().Play("Panel_HiddenStageOpen02", 0);
		yield return new WaitForSeconds(0.8f);

		ClosePopup(PopupType.HiddenStageOpen);
		GameManager.Instance.NextStep_AfterPlaying();
	}
	#endregion

	#region 월드 클리어
	/// <summary>
	/// Shows up to two section reward cards, each only when its reward code is above 0. With no
	/// card the popup is skipped and the sequence finishes; otherwise the popup opens and the
	/// sequence waits for onClick_WorldClearOK.
	/// </summary>
	public void Show_WorldClear()
	{
		bool bOpenWorldClearPopup = false;

		worldClearRewardCard[0].SetActive(false);
		worldClearRewardCard[1].SetActive(false);

		// 섹션 보상 카드 뽑기에 의한 카드 (최대 2장)
		if (GameManager.Instance.specialStageSectionClearReward1 > 0)
		{
			worldClearRewardCard[0].GetComponent<ItemCardBase>().MakeCard(GameManager.Instance.specialStageSectionClearReward1, 1);
			worldClearRewardCard[0].SetActive(true);
			bOpenWorldClearPopup = true;
		}
		if (GameManager.Instance.specialStageSectionClearReward2 > 0)
		{
			worldClearRewardCard[1].GetComponent<ItemCardBase>().MakeCard(GameManager.Instance.specialStageSectionClearReward2, 1);
			worldClearRewardCard[1].SetActive(true);
			bOpenWorldClearPopup = true;
		}


		if (bOpenWorldClearPopup)
		{
			OpenPopup(PopupType.WorldClear);
			GameManager.Instance.NextStep_AfterPlaying();
		}
		else
		{
			GameManager.Instance.FinishStep_AfterPlaying();
		}
	}

	// 월드 클리어 보상
	public void onClick_WorldClearOK()
	{
		// Closes the reward popup and advances the sequence to WorldClear_End, which completes it.
		ClosePopup(PopupType.WorldClear);
		GameManager.Instance.NextStep_AfterPlaying();
	}
	#endregion

	#region 마감 아이콘
	/// <summary>
	/// Aligns the construction map with its milestone, then places the closed marker for the
	/// current openWorldGroup.
	/// </summary>
	public void InitMapStatus()
	{
		// 마감 사용 안함
		Vector3 miLeStonedPos = underConstructionMileStone.gameObject.transform.localPosition;
		Vector3 mapPos = underConstructionMapObject.gameObject.transform.localPosition;
		underConstructionMapObject.gameObject.transform.localPosition = new Vector3(mapPos.x, miLeStonedPos.y, mapPos.z);

		// 마감 위치 이동
		SetClosedMapLocation();
	}
	#endregion

	#region HUD
	/// <summary>
	/// Refreshes both the map HUD and the shared top bar.
	/// </summary>
	public void Update_HUD()
	{
		// 상단 HUD
		Set_HUD();
		GameManager.Instance.UpdateTopBar();
	}

	/// <summary>
	/// Loan mode recomputes team power with the loaned player and shows the friend's profile image
	/// on the substituted card. Own mode rebuilds the player's cards, deck power and set deck and
	/// hides the icon.
	/// </summary>
	public void Update_SelectionPlayer(bool bLoan)
	{
		SelectionPlayer pl = selectionPlayer_Field.GetComponent<SelectionPlayer>();

		if (bLoan)
		{
			// 플레이어 카드 상의 능력치를 바꾸기 위해서
			// 상대에게 대여 당했을 시 덱수정이 가능하기 때문에 내덱을 기반으로 team power를 합산하고 밸런스에서 조절 값을 추가함
			pl.UpdateMyPlayerDeckAndLoanPlayerTotalTeamPower();

			GameManager gm = GameManager.Instance;
			
			// 대여 플레이어 표시
			if(miniFriendIcon == null)
            {
                Transform placeholderTransform = pl.transform.Find("PlayerCard_Panel");
				// Attached once under the PlayerCard_Panel child and reused afterwards.
				miniFriendIcon = MiniFriendIcon.Attach(placeholderTransform, null, Vector3.zero);
			}

			string url = string.Empty;
			string kakaoId = gm.specialModeLoaned_FriendPID;	// 빌려준 상대 Id
			// With no friend info for the loan id, the url stays empty.
			GameManager.MyFriendInfo info = gm.GetMyFriendInfo(kakaoId);
			if (info != null)
			{
				url = info.kakaoProfileImageURL;
			}

            int index = gm.specialModeSubstitued_PlayerIndex.v;
            // The icon sits 45 units left of and 10 above the substituted card, at z 0. Example: a
            // card at (120, -80, 5) puts the icon at (75, -70, 0).
            Vector3 currentPosition = pl.PlayerCard_Panel[index].transform.localPosition;
            currentPosition.x -= 45.0f;
            currentPosition.y += 10.0f;
            currentPosition.z = 0.0f;

            miniFriendIcon.UpdateTexture(url);
            miniFriendIcon.cachedTransform.localPosition = currentPosition;
			miniFriendIcon.gameObject.SetActive(true);

            if (loan_Grid != null)
                loan_Grid.GetComponent<LoanGrid>().ResetLoanObject();
		}
		else
		{
			// 플레이어 선수 리스트 셋팅
			pl.InitializeMyPlayerCards();

			// 선수 덱 셋팅
			pl.UpdateMyPlayerDeckTotalTeamPower();

			//Set Deck
			pl.HideObjectsForSpecialLoanPanel();
			pl.UpdateSetDeck((int)GameManager.Instance.mySetDeckIndex);
			
			pl.UpdateSetDeckAvilityAndBottomFormation_forOtherScene();

			if (miniFriendIcon != null)
				miniFriendIcon.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Highest world group the player can enter, starting at 1. InitButtonState raises it, a world
	/// gate opening adds 1, and it gates stage popups and the closed marker position.
	/// </summary>
	private int openWorldGroup = 1;

	/// <summary>
	/// Created on the first loan display and reused; hidden whenever the selection returns to own
	/// players.
	/// </summary>
	private MiniFriendIcon miniFriendIcon;

	///<summary>
	///특강(버프)
	/// --- 특강
	///</summary>
	public void UpdateBuffInfo()
	{
        // Skipped while bWaitingBuffInfo is set. Otherwise a new request goes out when the stored
        // buff time's day of month differs from today's.
        if (GameManager.Instance.bWaitingBuffInfo == true)
            return;
		
		// 날짜가 다르면 서버로 다시 요청해라
		if (GameManager.Instance.gotBuffTime.Day != GameManager.Instance.GetDateTimeNow().Day)
		{
			NetManager.Instance.SpecialModeBuffRequest(SpecialModeBuff_fromNet);
		}
	}

	/// <summary>
	/// The result is only logged in either case.
	/// </summary>
	public void SpecialModeBuff_fromNet(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			Debug.Log("버프 이미지 설정 해줄것.");
		}
		else
		{
			Debug.Log("수신 실패");
		}
	}

	public void onClick_HUD_Heart()
	{
		// heart 설명 
		hud_HeartTips.GetComponent<Tips>().OpenFixingTips(2f);
	}

	public void onClick_HUD_Star()
	{
		// star 설명 
		hud_StarTips.GetComponent<Tips>().OpenFixingTips(2f);
	}

	#endregion

	/// <summary>
	/// Set when a hidden stage is revealed with an effect during the post-match sequence, and
	/// consumed at Step_MAX to launch the hidden stage tutorial.
	/// </summary>
	private bool bStageUnveiled = false;		// 꺼져 있던 어벤저스 스테이지 공개 여부

	/// <summary>
	/// Set when a start had to wait for NetManager. Update then retries StartInGame, and the flag
	/// is cleared once the request is sent.
	/// </summary>
	private bool bStartGameWaiting;        // 스테이지 입장 대기   

	/// <summary>
	/// Loads profile images only for markers within 600 units of the visible center, which is
	/// -scroll y divided by STAGE_SCALE, and frees images for the rest. Example: scroll y -3200
	/// gives center 2000, so markers with y between 1400 and 2600 load.
	/// </summary>
	private void UpdateFriendObjecetList()
	{
		Vector3 ScrollPos = scroll_Panel.transform.localPosition;

		for (int i = 0; i < stageFriendsObjList.Count; i++)
		{
			GameObject friendStage = stageFriendsObjList[i];
			Vector3 friendStagePos = friendStage.transform.localPosition;
			if (-ScrollPos.y / STAGE_SCALE - 600f < friendStagePos.y && friendStagePos.y < -ScrollPos.y / STAGE_SCALE + 600f)
			{
				friendStage.GetComponent<KatalkFriendStage>().CreateFirstProfile();
			}
			else
			{
				friendStage.GetComponent<KatalkFriendStage>().DeleteProfileImage();
			}
		}
	}

    /// <summary>
    /// Opens the loan tip when it exists; CloseLoanTips hides it the same way.
    /// </summary>
    public void OpenLoanTips()
    {
        if(playerLoan_Tips != null)
        {
            playerLoan_Tips.GetComponent<Tips>().OpenFixingTips(2f);
        }
    }
    public void CloseLoanTips()
    {
        if(playerLoan_Tips != null)
        {
            playerLoan_Tips.GetComponent<Tips>().CloseTips();
        }
    }

	// What? 버튼
	public void onClick_SpecialLeague_What()
	{
		OpenPopup(PopupType.ExplanationSpecialLeague);
	}

	public void onClick_OK_Isee()
	{
		ClosePopup(PopupType.ExplanationSpecialLeague);
	}

	// 멀티 세트덱 이펙트가 있는 획득한 멀티 세트덱에서 "대여를 잘받는 세트덱" 페이지면 툴팁을 띄워준다.
	public void CheckMultiDeckEffect()
	{
		// Shows a tooltip only when an active multi set deck has the APPLY_LOAN_POSITION effect.
		// It is placed at a fixed position under the main root anchor.
		GameManager.MultiSetDeckTable data = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType((int)SetDeckEffect.APPLY_LOAN_POSITION);
		if (data != null)
		{
			GameObject originalPrefab = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");
			if (originalPrefab != null)
			{
				GameObject instantiatedTooltip = Instantiate(originalPrefab) as GameObject;
				instantiatedTooltip.transform.parent = mainRootAnchorParentObj.transform;
				instantiatedTooltip.transform.localPosition = new Vector3(456, -317, 0);
				instantiatedTooltip.transform.localScale = Vector3.one;
				instantiatedTooltip.transform.localRotation = Quaternion.identity;

				MultiSetDeckTooltip tooltip = instantiatedTooltip.GetComponent<MultiSetDeckTooltip>();
				if (tooltip != null)
					tooltip.OpenTooltip(data.function_explanation, MultiSetDeckTooltip.Align.NONE);
			}
		}
	}

	//마감 마일스톤 세팅
	public void SetClosedMapLocation()
	{
		// Uses milestone openWorldGroup - 1, clamped at 0. Example: openWorldGroup 3 places the
		// marker at mileStones[2].y; x and z are kept.
		int nIndex = openWorldGroup - 1;
		if (nIndex < 0)
			nIndex = 0;

		float nPosY = mileStones[nIndex].gameObject.transform.localPosition.y;

		Vector3 closePos = closedMapObject.gameObject.transform.localPosition;
		closedMapObject.gameObject.transform.localPosition = new Vector3(closePos.x, nPosY, closePos.z);
	}

	//마감 마일스톤 위치 이동
	IEnumerator MoveClosedMapObject(int openedWorldGroup)
	{
		// Moves the marker up 10 units per step until it reaches or passes the target, then snaps
		// to it. Example: from 100 to 135 it shows 110, 120, 130 and 140 before settling at 135. A
		// start at or above the target snaps on the first step.
		int nIndex = openedWorldGroup - 1;
		if (nIndex < 0)
			nIndex = 0;

		float nTagetPosY = mileStones[nIndex].gameObject.transform.localPosition.y;

		Vector3 closePos = closedMapObject.gameObject.transform.localPosition;
		float nSourcePosY = closePos.y;

		bool bMove = true;
		while (bMove)
		{
			yield return new WaitForSeconds(0.001f);

			if (nSourcePosY < nTagetPosY)
			{
				nSourcePosY += 10.0f;
			}
			else
			{
				nSourcePosY = nTagetPosY;
				bMove = false;
			}
			closedMapObject.gameObject.transform.localPosition = new Vector3(closePos.x, nSourcePosY, closePos.z);
		}
	}

	/// <summary>
	/// Created once under this object at z -20. Confirming the reward enters the main lobby.
	/// </summary>
	private void OpenBasicMissionRewardPopup(List<KeyValuePair<int, int>> rewardList)
	{
		if (this.basicMissionRewardPopup == null)
		{
			GameObject originalPrefab = Resource.Load<GameObject>("Prefabs/MainLobby/MissionRewardPopup");
			GameObject instantiatedObject = GameObject.Instantiate(originalPrefab) as GameObject;
			Transform objTransform = instantiatedObject.transform;
			objTransform.parent = this.transform;
			objTransform.localScale = Vector3.one;
			objTransform.localRotation = Quaternion.identity;
			objTransform.localPosition = new Vector3(0f, 0f, -20f);

			basicMissionRewardPopup = instantiatedObject.GetComponent<MissionRewardPopup>();
			basicMissionRewardPopup.onClickConfirmButton = GameManager.Instance.EnterToMainLobby;
		}

		this.basicMissionRewardPopup.OpenPopup(1, rewardList);
	}

	// 미션을 선택했을 때
	private void OnShowBasicMissionPopup(GameManager.MissionTable mission)
	{
		// Reserves LEAD_SPECIAL only when nothing is reserved, the mission index is 1573, and that
		// tutorial's property is still 0.
		if ((this.reservedTutorial == Tutorial.Category.UNKNOWN) && (mission.index == 1573))
		{
			Tutorial.Category tutorial = Tutorial.Category.LEAD_SPECIAL;

			// 튜토리얼이 진행되지 않은 경우에만 수행한다.
			if (TutorialManager.Instance.GetProperty(tutorial) == 0)
			{
				this.reservedTutorial = tutorial;
			}
		}
	}

	// 기본 미션창을 닫을 때 튜토리얼을 수행해야 할 경우 수행한다.
	private void OnCloseBasicMissionPopup()
	{
		// Runs the reserved tutorial when the mission popup closes. On scene end it reports
		// tutorial 36 to the server.
		if (this.reservedTutorial == Tutorial.Category.LEAD_SPECIAL)
		{
			TutorialManager tm = TutorialManager.Instance;

			tm.ClearReceiver();
			tm.onEndScene = (int sceneNo) =>
			{
				NetManager.Instance.TutorialRequest((bool success, int value) =>
				{
					// The tutorial is marked done only from the server reply. By then
					// reservedTutorial has already been reset to UNKNOWN, so the category is named.
					tm.SetProperty(Tutorial.Category.LEAD_SPECIAL, -1);
				}, 36,
				0);
			};
			// Scene 101 is used for season 1 users, otherwise BLANK. The reservation is cleared
			// right after starting, so it runs once.
			tm.StartScene(this.reservedTutorial, (GameManager.Instance.isSeason1User) ? 101 : (int)BoundProcess.BLANK);
			this.reservedTutorial = Tutorial.Category.UNKNOWN;
		}
	}


	#region 티켓 충전

	/// <summary>
	/// Three ticket icons, filled or greyed by UpdateTicket.
	/// </summary>
	public UISprite[] img_Ticket;
	public GameObject obj_TicketBallun;
	public UILabel lb_TicketBallun;
	public UILabel lb_TicketPopupText;
	public UILabel lb_TicketChageNeedCost;

	/// <summary>
	/// Opens the purchase popup only when SpecialTicketCountCheck passes (it shows its own message
	/// when it fails) and no daily refresh was just sent. The cost shown is the charge table row
	/// for one more purchase than already made today.
	/// </summary>
	public void OnClick_TicKetChage()
	{
		if (SpecialTicketCountCheck() && SpecialTicketDayCheck() == false)
		{
			OpenPopup(PopupType.TicKetChageOpen);

			// 하루당 3장까지만 티켓 구매
			lb_TicketPopupText.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2727), GameManager.Instance.SpecialModeTicketLimit, 3); // 현재 티켓 {0} /장  {1} 장 추가 구입이 가능합니다.

			// Example: SpecialModeTicketLimit 1 looks up row 2, the cost of the second purchase.
			GameManager.ChargeTable4 newChargeValue = GameManager.Instance.GetCostbyTryRoundTable(GameManager.Instance.SpecialModeTicketLimit + 1, (int)eCHARGE_TICKET_TYPE.SPECIAL_TICKET);
			lb_TicketChageNeedCost.text = newChargeValue.cost.ToString();
		}
	}

	public UIButton inviteFriendButtonForLoan;
	public UILabel inviteFriendLabelForLoan;

	/// <summary>
	/// Recomputes the cost, checks cash with a long subtraction cast back to int, and either opens
	/// the shortage popup with the negative difference or sends the special ticket purchase.
	/// Example: cash 50, cost 80 passes -30.
	/// </summary>
	public void onClick_TicketOk()
	{
		ClosePopup(PopupType.TicKetChageOpen);

		// 필요한 캐쉬 계산
		GameManager.ChargeTable4 newChargeValue = GameManager.Instance.GetCostbyTryRoundTable(GameManager.Instance.SpecialModeTicketLimit + 1, (int)eCHARGE_TICKET_TYPE.SPECIAL_TICKET);
		int needCash = saveChrgeCost = newChargeValue.cost;

		int calcCash = (int)((long)GameManager.Instance.myCash.v - needCash); // int와 long 비교시 컴파일 경고뜨면서 실행시 크래쉬난다.

		if (calcCash < 0)
		{
			// 재화가 부족하다고 알림
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.CHAGUBALL, calcCash);
		}
		else
		{
			NetManager.Instance.SpecialGameReChargeTicket(ResultSpecialGameReChargeTicket, (int)eCHARGE_TICKET_TYPE.SPECIAL_TICKET);
			saveTicketRechargeType = (int)eCHARGE_TICKET_TYPE.SPECIAL_TICKET;
		}
	}

	public void onClick_TicketClose()
	{
		ClosePopup(PopupType.TicKetChageOpen);
	}

	/// <summary>
	/// Compares only the day-of-month numbers of the stored ticket date and now. When they differ,
	/// a normal daily recharge is sent with cost 0 and true is returned, which tells callers that
	/// UpdateTicket will run from the callback.
	/// </summary>
	private bool SpecialTicketDayCheck()
	{
		if (GameManager.Instance.SpecialModeTicketDateTime.Date.Day != GameManager.Instance.GetDateTimeNow().Day)
		{
			NetManager.Instance.SpecialGameReChargeTicket(ResultSpecialGameReChargeTicket, (int)eCHARGE_TICKET_TYPE.NORMAL);
			saveTicketRechargeType = (int)eCHARGE_TICKET_TYPE.NORMAL;
			saveChrgeCost = 0;
			return true;
		}
		return false;
	}

	/// <summary>
	/// More than 2 purchases today, or more than 2 tickets held, blocks buying with a message.
	/// Example: limit 3 shows the daily limit text, and 3 held tickets shows the already-owned
	/// text.
	/// </summary>
	private bool SpecialTicketCountCheck()
	{
		if (GameManager.Instance.SpecialModeTicketLimit > 2)
		{
			OpenNormalPopup(
				GameManager.Instance.GetLocalizationSystemTxt(2720),        // 더 이상 구입 가능한 티켓이 없어요.
				string.Format(GameManager.Instance.GetLocalizationSystemTxt(2721), 3));        //  티켓은 매일 {0}장까지 구입 가능합니다.

			return false;
		}

		if (GameManager.Instance.mySpecialModeTicket.v > 2)
		{
			OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(2717));     // 이미 보유하고 있는 티켓이 있습니다.

			return false;
		}
		return true;
	}

	/// <summary>
	/// Redraws tickets whatever the outcome. Success also refreshes the top bar and logs the
	/// recharge type and cost saved when the request was sent.
	/// </summary>
	public void ResultSpecialGameReChargeTicket(bool bSuccess, int resultValue)
	{
		UpdateTicket();
		if (bSuccess)
		{
			GameManager.Instance.UpdateTopBar();
			FenretoLogManager.Instance.RechargeSpecialLeagueTicket(saveTicketRechargeType, GameManager.Instance.SpecialModeTicketLimit, 3, saveChrgeCost);
		}
		else
		{
			Debug.Log("티켓충전 실패!!");
		}
	}

	/// <summary>
	/// With 0 tickets, all three icons grey out and the countdown balloon shows. Otherwise icon i
	/// is filled while i is below the count. Example: 2 tickets fill icons 0 and 1 and grey icon 2.
	/// </summary>
	public void UpdateTicket()
	{
		if (GameManager.Instance.mySpecialModeTicket.v == 0)
		{
			obj_TicketBallun.SetActive(true);

			for (int i = 0; i < 3; ++i)
			{
				img_Ticket[i].spriteName = "money_ticket_disabled";
			}
			UpdateTicketTimer();
		}
		else
		{
			obj_TicketBallun.SetActive(false);
			for (int i = 0; i < 3; ++i)
			{
				if (i < GameManager.Instance.mySpecialModeTicket.v)
				{
					img_Ticket[i].spriteName = "money_ticket";
				}
				else
				{
					img_Ticket[i].spriteName = "money_ticket_disabled";
				}
			}
		}
	}

	/// <summary>
	/// Shows 23 minus the hour and 60 minus the minute. Example: 14:20 gives 9 and 40; at 14:00 it
	/// gives 9 and 60.
	/// </summary>
	public void UpdateTicketTimer()
	{
		lb_TicketBallun.text = string.Format(
			GameManager.Instance.GetLocalizationSystemTxt(2726),        // {0}시간 {1}분
			23 - GameManager.Instance.GetDateTimeNow().Hour,
			60 - GameManager.Instance.GetDateTimeNow().Minute);
	}

    #endregion

    //Facebook
    public void Click_OpenFaceBookRequestPopup()
    {
        // Opens the request popup only when one is assigned.
        if (facebookRequestPopup != null)
        {
            facebookRequestPopup.OpenPopup();
        }
    }

    public void ClickFacebookInvite()
    {
        // The invite callback only writes a log line.
        KakaoManager.Instance.InviteFriends((string p, bool s) => { Debug.Log("invite"); }, string.Empty);
    }
    
}
