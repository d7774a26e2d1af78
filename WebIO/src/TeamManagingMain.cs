/*
 * Drives the team-managing screen: it keeps the player's working team settings and opens the many
 * popups used to act on cards. Start copies the live formation, set-deck, equipment and leader
 * values from GameManager into the Change* fields and snapshots the five per-deck values into the
 * Saved* arrays. It then loads prefabs, initializes the screen and builds the set decks from the
 * selected player cards. Most Open* methods create their popup from a Resources prefab the first
 * time, parent it under this transform at a fixed Z depth, and afterwards only show or hide it.
 * Update hides the message panel after one second and runs the condition countdown, and a static
 * Instance accessor gives other scripts a single shared component.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class TeamManagingMain : MonoBehaviour
{
    /// <summary>
    /// Debug label and panel shown while the screen is loading.
    /// </summary>
    public UILabel LoadingPanelDebugMessage_Label = null;
    public UIPanel Loading_Panel = null;  //2013_09_25 All edit for PD request.
    /// <summary>
    /// Mode flags for the card action in progress. OpenPlayerCombinePopup and
    /// OpenPlayerLevelUpPopup copy bOpen into their flag on every call. OpenSellPopup sets
    /// bCardSell to true when opening and leaves it unchanged when closing.
    /// </summary>
    public bool bPlayerCompare = false;
    public bool bPlayerChange = false;
    public bool bPlayerLoan = false;
    public bool bPlayerLevelUp = false;
    public bool bPlayerEvolution = false;
    public bool bPlayerCombine = false;
    public bool bManagerChange = false;  
    public bool bCardSell = false;  //카드팔기 모드
	
	/// <summary>
	/// Start sets this to true only when the account's match count has reached the threshold in the
	/// formula table.
	/// </summary>
	public bool bMultiSetFunctionActive = false; // 2013.05.21, 멀티셋 덱 가능여부
	
	[HideInInspector]
    public SelectionplayerScript SelectionPlayerScript = null;
    [HideInInspector]
    public AllPlayer AllPlayerScript = null;
    [HideInInspector]
    public TabMenu TabMenu_Panel = null;
    /// <summary>
    /// Two tooltip panels for the multi-set deck.
    /// </summary>
    public MultiSetDeckTooltip[] MultiSetDeckTooltipPanel = new MultiSetDeckTooltip[2];
	
    /// <summary>
    /// Popup references. Each Open* method loads its prefab only while the matching field is null,
    /// so a reference assigned in the Inspector is reused and its prefab is never loaded.
    /// </summary>
    public GotoShopPopup GotoShopPopupScript = null;
    public CardSellScript CardSellPopup = null;
    public PlayerCombinePopup PlayerCombinePopupScript = null;  // 2012.09.15 카드 합성 수정
    public PlayerCardComparePopup PlayerComparePopupScript = null;
    public PlayerCardEvolutionScript PlayerEvolutionPopupScript = null;
    public PlayerLevelUpScript PlayerLevelUpPopupScript = null;
    public CostCheckPopup costCheckPopup = null;
    public UseGoldPopup UseGoldPopupScript = null;
    public UseItemPopup UseItemPopupScript = null;
    public UseItemSelectPopup UseItemSelectPopupScript = null;
    public UseSelectItemPopup UseSelectItemPopupScript = null;
    public PotentialDevPopup PotentialDevPopupScript = null;
    public BuyShopItem BuyShopItemPopup = null;  	//2013_01_14 상점 패키지 구매창
    public ChargeGoldPopup ChargeGoldPopupScript = null;										// 2012.09.15 골드 충전창
    public PackItemOpenResultPanel PackItemOpenResultPopupScript = null;
    public CardCombineRoulettePanel Roulette = null;
    public CardDetailPopup CardDetail = null;
    public MagicBoxOpenPanel MagicBoxOpen = null;
    public ItemMain ItemMainScript = null;
    public SetDeckMain SetDeckMainScript = null;
    public RedistributionPopup LevelupResultPopupScript = null;   // 2012.09.15 레벨업 재분배
	public Notice_EvolutionPopup Notice_EvolutionPopup = null;
    public MasterEvolutionPopup MasterEvolutionPopupScript = null;     // 2012.09.15 마스터 등록
    public GetCustomRarePanel GetCustomRareScript = null; // 2012.05.07 희귀카드 선수 새로 얻을때
    public HelpPagePopup HelpPagePopupScript = null; // 2012.05.29 맨 처음에 마법상자 엔딩 후 헬프
    /// <summary>
    /// Private, so it can only be set from inside this class.
    /// </summary>
    private NoticePopup noticePopup = null;
    public RecentAbilityRedistributionPopup RecentAbilityRedistributionPopupScript = null; // 2012.11.22 경신능력 재분배 팝업
    public ChargeCashPopup CargeCashPopupScript = null;

    /// <summary>
    /// Shared popup for general messages.
    /// </summary>
    public DebugCommonPopup CommonPopupScript = null;

    public MaskBag MaskBagScript = null; 
    public GameObject TouchBlockObject = null;

	// 2012.07.02 교환 마일리지 구매
    public CombineMileageShopPopup CombineMileageShop = null;

    /// <summary>
    /// Message panel that Update hides one second after bShowMessage becomes true.
    /// </summary>
    public UIPanel Message_Panel = null;
    public UILabel Message_Text = null;
    private bool bShowMessage = false;
    /// <summary>
    /// Despite its name this counts elapsed seconds: Update adds Time.deltaTime each frame and
    /// calls PlayMessageHideTween once it reaches 1.
    /// </summary>
    private float fShowMessageStartTime = 0f;

    
    //2012_11_26 도움말 라벨
    public UIPanel Help_Panel = null;
    /// <summary>
    /// Labels on the help panel that show maximum cost, team power and total cost.
    /// </summary>
    public UILabel HelpPanelMaxCost_Label = null;       //도움말의 최대코스트 라벨
    public UILabel HelpPanelTeamPower_Label = null;     //도움말의 팀파워 라벨
    public UILabel HelpPanelTotalCost_Label = null;     //도움말의 총 투입 코스트 라벨
    /// <summary>
    /// Warning panel for going over cost; OverCost holds the amount that is over.
    /// </summary>
    public UIPanel CostWarning_Panel = null;
    public UILabel CostWarningOver_Label = null;
    public UILabel CostWarningMax_Label = null;
    private int OverCost = 0;
	
	public TopBarMenu topBarMenuComp;


    /// <summary>
    /// Two cards and their main/sub player indexes kept together for the swap move tween; the
    /// indexes start at -1.
    /// </summary>
    private CardBaseGlobal CardBaseObject0_for_ChangeMoveTween = null;
    private CardBaseGlobal CardBaseObject1_for_ChangeMoveTween = null;
    private int MainPlayerIndex_for_ChangeMoveTween = -1;
    private int SubPlayerIndex_for_ChangeMoveTween = -1;

    /// <summary>
    /// Working copies of the team setup. Start fills them from GameManager, so before any edit they
    /// match the live settings.
    /// </summary>
    public int ChangeFormation = 0;
    public int ChangeFormationIndex = 0;
    public int ChangeSetDeck = 0;
    public int ChangeManagerSetDeck = 0;
    public int ChangeShoes = 0;
    public int ChangeUniform = 0;
    public int ChangeBall = 0;
    public int ChangeMask = 0;
    public int ChangeMaskLevel = 0;
    /// <summary>
    /// Starts as GameManager's representPlayerId; ChangeLeaderSlot starts at -1.
    /// </summary>
    public long ChangeLeaderID = 0;
    public int ChangeLeaderSlot = -1;
    private bool bCheckLeaderChange = false;

    /// <summary>
    /// One entry per deck (indices 0 to 4), copied in Start from
    /// MyTeamCardDeckList_forTeamManaging.
    /// </summary>
    private int[] SavedManagerDeckFormationIndex = new int[5];
    private int[] SavedSetDeckIndex = new int[5];
    private int[] SavedManagerSetDeckIndex = new int[5];
    /// <summary>
    /// Shoes, uniform and mask codes captured in Start. They equal ChangeShoes, ChangeUniform and
    /// ChangeMask at that point.
    /// </summary>
    private int SavedShoesDeckCode = -1;
    private int SavedUniformDeckCode = -1;
    private int SavedMaskDeckCode = -1;

    /// <summary>
    /// Public flag that marks a server reply as pending.
    /// </summary>
    public bool bWaitServerReceive = false;
    
    //2013_01_11 현재 작동 안하는 카드 소팅 점멸 인수들
    public float CardAlphaRate = 1f;                //애니메이션 보간용 수치
    private float CardAlphaChangeElapsedTime = 0f;  //경과 시간 체크용
    /// <summary>
    /// Interval in seconds between alpha steps, 0.05 by default.
    /// </summary>
    private float CardAlphaChangeTime = 0.05f;      //체크용의 타임
    private bool AlphaRepeat = true;

    /// <summary>
    /// Counts offered for cost extension purchases: 1, 3, 5 and 10.
    /// </summary>
    public int CostExtend1Count = 1;
    public int CostExtend3Count = 3;
    public int CostExtend5Count = 5;
    public int CostExtend10Count = 10;

    /// <summary>
    /// Slot count added by one player-slot or item-slot extension, 50 each by default.
    /// </summary>
    public int PlayerSlotExtendCount = 50;
    public int ItemSlotExtendCount = 50;

    /// <summary>
    /// Lock list seeded in Start from GameManager.TeamManagingLockList. AddRange copies the
    /// elements, so later changes to either list do not show in the other.
    /// </summary>
    private List<long> CardLockList = new List<long>();
    /// <summary>
    /// Per-card stat arrays and level-up fail counts, keyed by a long id. Start clears
    /// LevelUpFailCountList as its last step.
    /// </summary>
    private Dictionary<long, int[]> RecentLevelupStatList = new Dictionary<long, int[]>();
    private Dictionary<long, int[]> RecentPlusLevelupStatList = new Dictionary<long, int[]>();
    private Dictionary<long, int> LevelUpFailCountList = new Dictionary<long, int>();

    /// <summary>
    /// Starts at -2, a value outside the types listed in the comment.
    /// </summary>
    public int AbilityRedistributeType = -2; //2012.06.08 경신 능력 재분배 팝업 타입 2:경신, 1:경신 이후, 0:일반, -1:레벨업

    public long[] RecommendPlayerCard;


    int ChangeLeaderSlotIndex_forChangeData = -1;

    /// <summary>
    /// Eleven entries each, one per position of the recommended lineup.
    /// </summary>
    private int[] RecommendPlayerPositionIndex = new int[11];
    private string[] RecommendPlayerPositionName = new string[11];
    private string[] debugpositionname = new string[11];
    /// <summary>
    /// Every position starts with a remaining cost of 20.
    /// </summary>
    private int[] RemainPositionCost = { 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20 };

    /// <summary>
    /// Panel, labels and card object used to show an item being bought.
    /// </summary>
    public UIPanel buyingItemShowPanel;
    public UILabel label_BuyingItem;
    public UILabel label_Option;
    public ItemCardBase BuyingItemShowCardObject = null;

    bool bAgreeChangePlayerDeactiveSetDeck = false; // 2플탠 할 때 플레이어 카드 교체여부에 따라 세트덱 비활성화 결정
    public bool bAbilityRedistributeResult = false; // 2플탠 경신능력 재분배 완료여부

    /// <summary>
    /// Exit type for leaving the screen.
    /// </summary>
    TeamManagingExitType ExitType;

    //////Card 획득 success popup
    public UIPanel GetCardSuccessPopup_Panel = null;
    CardBase GetCardSuccessPopup_CardObject = null;
    int GetCardSuccesType = 0;
    public UILabel GetCardSuccessPopupTitle_Label = null;
    public UILabel SuccessPopupBackground_Label = null;
    GameObject GetCardSuccessPopup_Panel_EF = null;
    CallBackFunc GetCaredSuccessOkCallBackFunc = null;

    GameManager.TEAMMANAGING_SORTTYPE PrevSortType;

    /// <summary>
    /// Effect objects for new notices.
    /// </summary>
    GameObject[] NewNoticeEffect = null;


    /// <summary>
    /// Label and panel for the in-app purchase failure popup; OpenBuyIAPFailPanel shows them and
    /// ClickBuyIAPFailOKButton hides the panel.
    /// </summary>
    public UILabel iapPopupLabel;
    public GameObject buyingIAPFailPopupPanelObj;

    // 조건 변경 시간표시
    float ConditionUpdateCountDownStartTime = 0f;
    /// <summary>
    /// Countdown state. Update calls UpdateConditionUpdateCountDown on every frame while
    /// bConditionCountDownStart is true.
    /// </summary>
    float ConditionUpdateCountDownElapsedTime = 0f;

    int ConditionUdateCountDown = 0;
    bool bConditionCountDownStart = false;
    public bool bReadyForceConditionUpdate = false;
    
    public bool bWaitAbilityRedistribution;
    
    public bool bNewCheck_PlusLevelUp = false;//2015-10-14 카드 강화시 경신 레벨에 상관없이 +레벨 연출이 나오는 처리

    /// <summary>
    /// Values kept under the _forChangeData suffix, together with the NetManager callback
    /// CompleteUpdateChangeDataFunc and the exit flag below.
    /// </summary>
    int TeamPower_forChangeData = 0;
    long ChangeInLeaderID_forChangeData = 0;
    long LevelupPlayerID_forChangeData = 0;
    long[] PlayerCardID_forChangeData = null;
    int[] PlayerCardCode_forChangeData = null;
    NetManager.CallBackFunc CompleteUpdateChangeDataFunc = null;

    bool bExit_forChangeData = false;

    public UnityEngine.Transform tfAnchor;

    //레벨업 인수 관련 체크용 기본 인수

    int TotalAddAbility = 0;

    /// <summary>
    /// Stat additions recorded before a level-up, one field for each of the seven stats; the
    /// BeforePlusLevelup_* group below holds the same seven for a plus level-up.
    /// </summary>
    public float BeforeLevelup_DefenceAdd = 0;
    public float BeforeLevelup_DribbleAdd = 0;
    public float BeforeLevelup_StaminaAdd = 0;
    public float BeforeLevelup_PassAdd = 0;
    public float BeforeLevelup_ShootAdd = 0;
    public float BeforeLevelup_SpeedAdd = 0;
    public float BeforeLevelup_CatchAdd = 0;

    public float BeforePlusLevelup_DefenceAdd = 0;
    public float BeforePlusLevelup_DribbleAdd = 0;
    public float BeforePlusLevelup_StaminaAdd = 0;
    public float BeforePlusLevelup_PassAdd = 0;
    public float BeforePlusLevelup_ShootAdd = 0;
    public float BeforePlusLevelup_SpeedAdd = 0;
    public float BeforePlusLevelup_CatchAdd = 0;

    /// <summary>
    /// Private cost value, starting at 0.
    /// </summary>
    private int saveCost = 0;

	/// <summary>
	/// 진화 성공/실패 시 타입 정보
	/// 0 : 성공시
	/// 1 : 실패시
	/// 2 : 실패시 Callback으로 아이템 선정 창 닫기
	/// -1 : 진화 대기 중
	/// </summary>
    private int evolutionEndType = -1;
	/// <summary>
	/// 이적 성공/실패 시 타입 정보
	/// 0 : 성공시
	/// 1 : 실패시
	/// -1 : 진화 대기 중
	/// </summary>
	private int readerSkillEndType = -1;

    /// <summary>
    /// Unity calls Start once per component before its first Update, so the snapshots below are
    /// taken once for each time the screen is opened.
    /// </summary>
    void Start()
    {
        FormulaValue fm = GameManager.Instance.fm;
        // The threshold is compared with >=. With a threshold of 10, a match count of 9 leaves
        // multi-set off and a count of 10 turns it on.
        if (GameManager.Instance.aMatchCount >= fm._105201.v)
        {
            bMultiSetFunctionActive = true;
        }
        else
        {
            bMultiSetFunctionActive = false;
        }
        
        // Working values start equal to the live values in GameManager.
        ChangeFormation = GameManager.Instance.myTeamFormation.v;
        ChangeFormationIndex = GameManager.Instance.myManagerDeckFormationIndex.v;
        ChangeSetDeck = GameManager.Instance.mySetDeckIndex.v;
        ChangeManagerSetDeck = GameManager.Instance.myManagerSetDeckIndex.v;
        ChangeShoes = GameManager.Instance.myShoesDeckCode.v;
        ChangeUniform = GameManager.Instance.myUniformDeckCode.v;
        ChangeMask = GameManager.Instance.myMaskDeckCode.v;
        ChangeMaskLevel = GameManager.Instance.myMaskDeckLevel.v;
        ChangeLeaderID = GameManager.Instance.representPlayerId.v;

        // Reads indices 0 to 4, so MyTeamCardDeckList_forTeamManaging needs at least five entries
        // or the indexing throws.
        for (int i = 0; i < 5; ++i)
        {
            SavedManagerDeckFormationIndex[i] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].nFormationIndex;
            SavedSetDeckIndex[i] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].SetDeckIndex;
            SavedManagerSetDeckIndex[i] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].ManagerSetDeckIndex;
        }
		// Kept apart from the Change* fields so the values at entry stay available after the
		// working values change.
		SavedShoesDeckCode  = GameManager.Instance.myShoesDeckCode.v;
		SavedUniformDeckCode = GameManager.Instance.myUniformDeckCode.v;
		SavedMaskDeckCode = GameManager.Instance.myMaskDeckCode.v;

        // CardLockList starts empty and Start runs once, so after this call it holds exactly the
        // GameManager list.
        CardLockList.AddRange(GameManager.Instance.TeamManagingLockList);

        // Order matters: these three calls have to finish before
        // SelectionPlayerScript.PlayerCardID is read on the next step.
        LoadPrefab();
        Initialize();
        OpenSelectionPlayer(true, true);

        SetDeckManager.Instance.InitializeAllSetDeck(SelectionPlayerScript.PlayerCardID);

        // The all-player list is refreshed only when that script exists.
        if (AllPlayerScript != null)
        {
            AllPlayerScript.ApplySubPlayerListChange();
            AllPlayerScript.UpdateAllPlayerCardLock();
        }

        // The tutorial check, the two sounds and the tab menu setup run only when the current
        // scene is TEAM_MANAGING.
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            CheckTutorial();

            SoundManager.Instance.PlaySound(3, 0f, 1, false, 0f);
            SoundManager.Instance.PlaySound(1009, 0f, 1, false, 0f);
            TabMenu_Panel.Initialize();
        }

        LevelUpFailCountList.Clear();
    }
    //2012_09_21 싱글턴 객체생성부분
    private static TeamManagingMain _instance = null;               //싱글턴 객체
    /// <summary>
    /// Lazy singleton. On the first access, and on any access after OnDestroy, it searches the
    /// scene for an existing component and creates a new GameObject carrying one if none is found.
    /// </summary>
    public static TeamManagingMain Instance                     //싱글턴 객체 유니티용 별칭
    {
        get
        {
            if (_instance == null)
            {
                //객체 유니티 최초 등록시 find/instance 없을시에 만들어진다.

                _instance = FindObjectOfType(typeof(TeamManagingMain)) as TeamManagingMain;
                if (_instance == null)
                {
                    GameObject newSingleton = new GameObject("TeamManagingMain");
                    _instance = newSingleton.AddComponent<TeamManagingMain>();
                }
				
                // 고객센터에서 LevelUpWindow가 날라가는 바람에 예외처리
                if (_instance != null && NetManager.Instance.reserved_TeamManagingMain_ChangeDataResultTeamPower != -1)
                {
                    _instance.SetChangeDataResultTeamPower(NetManager.Instance.reserved_TeamManagingMain_ChangeDataResultTeamPower);
                    NetManager.Instance.reserved_TeamManagingMain_ChangeDataResultTeamPower = -1;
                }
				
            }
            return _instance;
        }
    }

    /// <summary>
    /// Clears the static reference so the next Instance access searches the scene again instead of
    /// returning the destroyed component.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Per-frame timers: one hides the message panel and one updates the condition countdown.
    /// </summary>
    void Update()
    {
        if (bShowMessage)
        {
            fShowMessageStartTime += Time.deltaTime;
            if (fShowMessageStartTime >= 1f)
            {
                PlayMessageHideTween();
            }
        }
        //조건 변경 시간표시
        if (bConditionCountDownStart)
        {
            UpdateConditionUpdateCountDown();
        }
    }

    /// <summary>
    /// Adds an EscapeEventObject to parent that names target, the method to call and a priority
    /// order. Every caller here passes the popup as both parent and target, with order 130 or 140.
    /// </summary>
    void AddEscapeEvent(GameObject parent, GameObject target, int order, string functionName)
    {
        EscapeEventObject escape = parent.AddComponent<EscapeEventObject>();
        escape.target = target;
        escape.functionName = functionName;
        escape.order = order;
    }

    /// <summary>
    /// Created at Z 270 on first use. Open is called with the same fixed slot-full message whether
    /// bOpen is true or false, and the speech bubble shows again only when the popup is closed.
    /// </summary>
    public void OpenGotoShopPopup(bool bOpen = true)
    {

        if (GotoShopPopupScript == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/GotoShopPopup_Panel")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 270f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;
				
                GotoShopPopupScript = obj.GetComponent<GotoShopPopup>();
            }
        }

        GotoShopPopupScript.gameObject.SetActive(bOpen);
        GotoShopPopupScript.Open("선수 슬롯이 가득차서 더 이상 아이템을 획득할 수 없습니다.\r\n선수 슬롯 확장권을 구매하여 슬롯을 확장하시겠습니까?");
		
        SelectionPlayerScript.ShowSpeech(!bOpen);
		
    }


    /// <summary>
    /// Sets bPlayerCombine, then creates the popup at Z 500 if needed. Opening initializes it,
    /// shows the multi-deck slot players and calls OpenSelectionPlayer_NotInitialize(false).
    /// Closing deactivates it first and then calls CloseButtonDown.
    /// </summary>
    public void OpenPlayerCombinePopup(bool bOpen = true) // 2012.09.15 합성 수정
    {
        bPlayerCombine = bOpen;
        if (PlayerCombinePopupScript == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/PlayerCombinePopup_Panel")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
				// 2012.11.26 카드카운트창 순서 수정
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 500f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                PlayerCombinePopupScript = obj.GetComponent<PlayerCombinePopup>();
            }
        }

        PlayerCombinePopupScript.gameObject.SetActive(bOpen);
        if (bOpen)
        {
            PlayerCombinePopupScript.Initialize();
            AllPlayerScript.ShowMultiDeckSlotPlayer(true);
            OpenSelectionPlayer_NotInitialize(false);
        }
        else
        {
            PlayerCombinePopupScript.CloseButtonDown();
        }
    }

    /// <summary>
    /// Created at Z 200; shown or hidden with bOpen, and the speech bubble takes the opposite
    /// state.
    /// </summary>
    public void OpenUseGoldPopup(bool bOpen = true)
    {
        if (UseGoldPopupScript == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/UseGoldPopup_Panel")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 200f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                UseGoldPopupScript = obj.GetComponent<UseGoldPopup>();
            }
        }
        UseGoldPopupScript.gameObject.SetActive(bOpen);

        SelectionPlayerScript.ShowSpeech(!bOpen);
    }


    //새두번
    public void OpenUseItemSelectPopup_Old(bool bOpen = true)
    {
    }

    /// <summary>
    /// Created at Z 250. Unlike most popups here it leaves the speech bubble alone.
    /// </summary>
    public void OpenPotentialDev(bool bOpen = true)
    {
        if (PotentialDevPopupScript == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/PotentialDev_Panel") ) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 250f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                PotentialDevPopupScript = obj.GetComponent<PotentialDevPopup>();
            }
        }
        PotentialDevPopupScript.gameObject.SetActive(bOpen);
    }

    /// <summary>
    /// Always opens. On first creation the charge button's UIButtonMessage target is set to this
    /// GameObject, so the button's message goes to this component and not to the popup.
    /// </summary>
    public void OpenChargeGoldPopup()
    {
        if (ChargeGoldPopupScript == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/ChargeGoldPopupPanel")) as GameObject; // 2012.09.15 골드 충전
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 270f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                ChargeGoldPopupScript = obj.GetComponent<ChargeGoldPopup>();
                UIButtonMessage buttonMessage = ChargeGoldPopupScript.ChargeButton.GetComponent<UIButtonMessage>();

                if (buttonMessage != null)
                {
                    buttonMessage.target = this.gameObject;
                }
            }
        }
        ChargeGoldPopupScript.OpenPopup();
        SelectionPlayerScript.ShowSpeech(false);
    }

    /// <summary>
    /// Created at Z 50. The speech bubble is hidden even when bOpen is false.
    /// </summary>
    public void OpenRoulettePanel(bool bOpen = true)
    {
        if (Roulette == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/RoulettePanel")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 50f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                Roulette = obj.GetComponent<CardCombineRoulettePanel>();
            }
        }
        Roulette.gameObject.SetActive(bOpen);
        SelectionPlayerScript.ShowSpeech(false);
    }

    /// <summary>
    /// Opens the normal player card detail and then moves CardDetail to Z 0. This needs CardDetail
    /// to be set by OpenPlayerCardDetail, because the position is set even when closing.
    /// </summary>
    public void OpenPlayerCardDetail_in_PackOpen(long id, int slotIndex, bool bOpen = true)
    {
        OpenPlayerCardDetail(id, slotIndex, bOpen);
        CardDetail.transform.localPosition = new Vector3(0f, 0f, 0f); // 팝업창의 Z 올리기
        if (bOpen)
        {
            Debug.Log("OpenPlayerCardDetail_in_PackOpen"); // 2012.09.15 한번호출되는지 확인하기
        }
    }

    /// <summary>
    /// Same as the player version, but when opening it also hides the leadership development and
    /// manager change buttons on the detail popup.
    /// </summary>
    public void OpenManagerCardDetail_in_PackOpen(long id, int slotIndex, bool bOpen = true)
    {
        OpenManagerCardDetail(id, slotIndex, bOpen);
        CardDetail.transform.localPosition = new Vector3(0f, 0f, 0f); // 팝업창의 Z 올리기
        if (bOpen)
        {
            CardDetail.ManagerCardDetailPopupScript.DevLeaderShip_Button.gameObject.SetActive(false);
            CardDetail.ManagerCardDetailPopupScript.ManagerChange_Button.gameObject.SetActive(false);
        }
    }

    public void OpenRecentAbilityRedistributionPopup(long playerCardID, int levelUpType)
    {
    }
    public void OpenGetCardSuccessPopup(int successType, long resultCardID, string labelText1 = "", string labelText2 = "", CallBackFunc delOk = null)
    {
      
    }
    //2012.07.02 교환 마일리지 구매
	public void OpenCombineMileageShop(bool bOpen = true)
    {

        if (CombineMileageShop == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/CombineMileageShopPopup_Panel")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 270f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                CombineMileageShop = obj.GetComponent<CombineMileageShopPopup>();
            }
        }

        CombineMileageShop.gameObject.SetActive(bOpen);
		
        SelectionPlayerScript.ShowSpeech(!bOpen);
        if(bOpen)
            CombineMileageShop.Initialize();
    }
    //2012.11.07 진화 마스터 등록
    public void OpenMasterEvolutionPoupScript()
    {
        if (MasterEvolutionPopupScript == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/MasterEvolutionPopup_Panel")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 500f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                MasterEvolutionPopupScript = obj.GetComponent<MasterEvolutionPopup>();
            }
        }

        MasterEvolutionPopupScript.gameObject.SetActive(true);
        SelectionPlayerScript.ShowSpeech(false);

    }
	
	
	/// <summary>
	/// Sets the failure text before showing the panel.
	/// </summary>
	public void OpenBuyIAPFailPanel(string text)
	{
		iapPopupLabel.text = text;
		buyingIAPFailPopupPanelObj.SetActive(true);
	}
	
	public void ClickBuyIAPFailOKButton()
	{
		buyingIAPFailPopupPanelObj.SetActive(false);
	}

    /// <summary>
    /// The popup is created at Z 700. Initialize runs only once, at creation, and Escape is
    /// registered to call Close. Opening also resets the player select action, enters card-sell
    /// mode and shows the multi-deck slot players.
    /// </summary>
    public void OpenSellPopup(bool bOpen = true)
    {
        if (CardSellPopup == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/CardSellPopup")) as GameObject;

            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 700f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                CardSellPopup = obj.GetComponent<CardSellScript>();
                CardSellPopup.Initialize();
                AddEscapeEvent(obj, obj, 130, "Close");
            }
        }

        if (bOpen)
        {
            CardSellPopup.Open();
            ResetPlayerSelectAction();
            bCardSell = true;
            AllPlayerScript.ShowMultiDeckSlotPlayer(true);
        }
        else
        {
            CardSellPopup.Close();
        }

    }


    /// <summary>
    /// Created at Z 270 and moved 270 along X, so it sits to the side rather than centred. Escape
    /// calls SubmitButtonDown.
    /// </summary>
    public void OpenPlayerComparePopup(bool bOpen = true)
    {
        if (PlayerComparePopupScript == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/PlayerComparePopup_Panel") ) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(270f, 0f, 270f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                PlayerComparePopupScript = obj.GetComponent<PlayerCardComparePopup>();
                AddEscapeEvent(obj, obj, 130, "SubmitButtonDown");
            }
        }
        PlayerComparePopupScript.gameObject.SetActive(bOpen);

        SelectionPlayerScript.ShowSpeech(!bOpen);

    }
    /// <summary>
    /// Sets bPlayerLevelUp and creates the popup at Z 1200, the deepest offset used here. The
    /// default slotIndex -1, id 0 and code 0 are passed unchanged to Initialize when opening.
    /// </summary>
    public void OpenPlayerLevelUpPopup(bool bOpen, int slotIndex = -1, long id = 0, int code = 0) // 2012.09.15 레벨업
    {
        bPlayerLevelUp = bOpen;
        if (PlayerLevelUpPopupScript == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/PlayerLevelUp_Panel")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 1200f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                PlayerLevelUpPopupScript = obj.GetComponent<PlayerLevelUpScript>(); // 2012.09.15 레벨업
                AddEscapeEvent(obj, obj, 130, "CloseButtonDown");
            }
        }
        PlayerLevelUpPopupScript.gameObject.SetActive(bOpen);
        if (bOpen)
        {
            PlayerLevelUpPopupScript.Initialize(slotIndex, id, code);
            AllPlayerScript.ShowMultiDeckSlotPlayer(true);
            OpenSelectionPlayer_NotInitialize(false);
        }
    }
    /// <summary>
    /// Shared cost-check popup at Z 200. Open receives the state, message target, texts, amount,
    /// callback name (default ClickChargeBasicOK) and the charging flag. The popup's GameObject is
    /// returned whether it was opened or closed.
    /// </summary>
    public GameObject OpenCostBasePopup(bool bOpen, CostCheckPopup.ChargeState state, GameObject target, string content, string subContent = "", int chargeMoney = 0, string functionName = "ClickChargeBasicOK" ,bool isCharging = false)
    {
        if (costCheckPopup == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/CostCheckPopup")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 200f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                costCheckPopup = obj.GetComponent<CostCheckPopup>();
                AddEscapeEvent(obj, obj, 130, "Close");
            }
        }
        if (bOpen)
        {
            costCheckPopup.Open(state, target, content, subContent, chargeMoney, functionName, isCharging);
        }
        else
        {
            costCheckPopup.Close();
        }

        return costCheckPopup.gameObject;
    }

    /// <summary>
    /// Created at Z 270. Escape is registered with order 140 to call CancelButtonDown.
    /// </summary>
    public void OpenUseItemPopup(bool bOpen = true)
    {
        if (UseItemPopupScript == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/UseItemPopup_Panel")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 270f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                UseItemPopupScript = obj.GetComponent<UseItemPopup>();
                AddEscapeEvent(obj, obj, 140, "CancelButtonDown");
            }
        }
        UseItemPopupScript.gameObject.SetActive(bOpen);

        SelectionPlayerScript.ShowSpeech(!bOpen);
    }

    /// <summary>
    /// Placed at the parent's origin, with Escape calling Close at order 140. ShowSpeech runs even
    /// if the prefab failed to load.
    /// </summary>
    public void OpenUseItemSelectPopup(bool bOpen = true)
    {
        if (UseSelectItemPopupScript == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/UseSelectItemPopup")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                UseSelectItemPopupScript = obj.GetComponent<UseSelectItemPopup>();
                AddEscapeEvent(obj, obj, 140, "Close");

            }
        }
		
        // This null check only covers a prefab that failed to load; Open is called when bOpen is
        // true, otherwise the popup is deactivated.
        if (UseSelectItemPopupScript != null)
        {
            if (bOpen)
                UseSelectItemPopupScript.Open();
            else
                UseSelectItemPopupScript.gameObject.SetActive(false);
        }

        SelectionPlayerScript.ShowSpeech(!bOpen);
    }

    /// <summary>
    /// Created at Z -50, the only negative offset among these popups. Shown or hidden with bOpen,
    /// and the speech bubble is left unchanged.
    /// </summary>
    public void OpenBuyShopItem(bool bOpen = true)
    {
        if (BuyShopItemPopup == null)
        {
            GameObject obj = GameObject.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/BuyShopItem_Panel")) as GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = this.transform;
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, -50f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                BuyShopItemPopup = obj.GetComponent<BuyShopItem>();
            }
        }
        BuyShopItemPopup.gameObject.SetActive(bOpen);
    }
}
