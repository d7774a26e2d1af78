/*
 * Drives the battle league lobby: the player's summary, a friend and a group ranking list (one
 * visible at a time), boost item selection, random boost purchase, reward previews and challenge
 * launch through the start and rematch popups. Start builds the screen and runs ShowPopups, a
 * notice chain in which each popup's close handler calls ShowPopups with the next order index
 * while bPopupOpen marks a popup as showing. Each list recycles nine row elements as it scrolls,
 * and Update refreshes team power after a pull, throttled to once per 300 seconds, and polls for
 * the last group league reward. Per-team flags go to PlayerPrefs keyed by team name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleModeMainUI : MonoBehaviour {

  /// <summary>
  /// Values kept in the tutorial manager's per-category property: CheckTutorials1 compares against
  /// READY, and OnTutorialCutStart writes DEFAULT when cut 0 of scene 1 begins.
  /// </summary>
  private const int TUTORIAL_PROPERTY_READY = 0;
  private const int TUTORIAL_PROPERTY_DEFAULT = 1;
  private const int TUTORIAL_PROPERTY_WAIT = 2;

  /// <summary>
  /// Order indexes for ShowPopups. Each branch there tests orderIndex &lt;= its constant, so an
  /// index enters the first step whose constant is at least as large; the intro value -1 therefore
  /// enters the friend last-ranking step.
  /// </summary>
  public const int POPUP_ORDER_INTRO = -1;
  public const int POPUP_ORDER_FRIEND_LAST_RANKING = 0;
  public const int POPUP_ORDER_GROUP_LAST_RANKING = 1;
  public const int POPUP_ORDER_NOTICE = 2;
  public const int POPUP_ORDER_FRIEND_CHANGE_RANKING = 3;
  public const int POPUP_ORDER_GROUP_CHANGE_RANKING = 4;
  public const int POPUP_ORDER_BASIC_MISSION_COMPLETE = 5;
  public const int POPUP_ORDER_TACTICS = 5;
  public const int POPUP_ORDER_ITEM_EXHAUSTED = 6;
  public const int POPUP_ORDER_GROUP_STREAK = 7;

  // 닫힌 팝업이 ShowPopups 에 넘기는 다음 순서: 인트로 다음, 전술(5) 다음, 아이템 소진(6) 다음
  public enum eBattlePopup { LOAD = POPUP_ORDER_FRIEND_LAST_RANKING }
  /// <summary>
  /// PopupType.BATTLEREADY_COACH and Popup.Mode_user_item_cnt carry the item-exhausted (6) and
  /// group-streak (7) order indexes, and eBattlePopup.LOAD carries 0, so each can be handed to
  /// ShowPopups as a starting step.
  /// </summary>
  public static class PopupType { public const int BATTLEREADY_COACH = POPUP_ORDER_ITEM_EXHAUSTED; }
  public enum Popup { Mode_user_item_cnt = POPUP_ORDER_GROUP_STREAK }

  /// <summary>
  /// Covers the screen while a team power request is in flight and after the shop opens; its parent
  /// is also where the intro, streak and mission reward popups are instantiated.
  /// </summary>
  public UnityEngine.GameObject blockPanelObj;
  public UnityEngine.GameObject friendTitleObj;
  public UnityEngine.GameObject groupTitleObj;

  public UILabel leagueEndLabel2;
  public UISprite leagueEndClassSprite;
  public UnityEngine.GameObject groupDeadlineObj;
  public UISprite groupDeadlineUnitSprite;
  public UnityEngine.Transform groupDeadlineNumberParent;
  public UISprite[] groupDeadlineNumberSprites;
  public UnityEngine.GameObject groupRewardButtonObj;

  public UnityEngine.GameObject friendRankPanelObj;
  public UnityEngine.GameObject groupRankPanelObj;

  public UIPanel friendRankTabPanel;
  public UIPanel groupRankTabPanel;

  public UIDraggablePanel friendRankDraggablePanel;
  public UIDraggablePanel groupRankDraggablePanel;

  public UILabel groupGroupBattleTabButtonLabel;

  public UISprite myEmblemSprite;
  public UITexture myProfileImageTexture;
  public UILabel myTeamNameLabel;
  public UILabel myTeamPowerLabel;
  public UILabel myFriendRankScoreLabel;
  public UILabel myGroupRankLabel;
  public UILabel myGroupRankScoreLabel;

  // 무작위 아이템 구매 버튼
  public UILabel randomItemPriceLabel;
  public UIButton randomItemBuyButton;
  public UILabel randomItemMovePriceLabel;
  /// <summary>
  /// Resting local position of the floating "-price" label, captured in Start; StartBuyRandomItem
  /// snaps the label back here before each rise animation.
  /// </summary>
  Vector3 randomItemMovePriceBasePos = Vector3.zero;

  public UISprite friendRankListBackgroundSprite;
  public BoxCollider friendRankListCollider;
  public UISprite groupRankListBackgroundSprite;
  public BoxCollider groupRankListCollider;
  public UnityEngine.GameObject randomItemEffectParentObj;

  /// <summary>
  /// Nine reusable row elements per list; UpdateFriendRankList and UpdateGroupRankList move them
  /// over whichever entries are in view instead of creating one element per entry, and
  /// InitRankingElements walks exactly nine of each.
  /// </summary>
  public BattleLeagueRankElement[] friendRankElement = new BattleLeagueRankElement[9];
  public BattleLeagueRankElement[] groupRankElement = new BattleLeagueRankElement[9];

  /// <summary>
  /// Local position of row element 0 captured on the first tab open; entry n is drawn at this y
  /// minus n times the row spacing.
  /// </summary>
  Vector3 baseFriendListObjPos = Vector3.zero;
  Vector3 baseGroupListObjPos = Vector3.zero;

  /// <summary>
  /// Row spacing, measured as the y gap between elements 0 and 1 on the first tab open; the scroll
  /// offset is divided by it to get the number of rows scrolled past.
  /// </summary>
  float friendListOffsetY;
  float groupListOffsetY;
  /// <summary>
  /// Draggable panel y on the first tab open; scroll offsets and Update's 150-unit pull check are
  /// measured from it.
  /// </summary>
  float friendScrollBaseY;
  float groupScrollBaseY;
  /// <summary>
  /// First visible row drawn last time; -1 means nothing matches and forces the next update to
  /// redraw, which is why callers reset it after changing list data.
  /// </summary>
  int prevFriendPassCount = -1;
  int prevGroupPassCount = -1;

  /// <summary>
  /// List index shown in row element 0, used by LoadProfileTexture to map an arriving texture onto
  /// a row; while it is -1 arriving list textures are ignored.
  /// </summary>
  int currentFriendListStartIndex = -1;
  int currentGroupListStartIndex = -1;

  /// <summary>
  /// True while a team power request is in flight, so Update does not send another; the result
  /// callback clears it.
  /// </summary>
  bool bFriendTeamPowerRequest;
  bool bGroupTeamPowerRequest;

  bool bShowIntro;

  /// <summary>
  /// True while a popup opened by the ShowPopups chain is showing; Update's background last-reward
  /// poll waits while it is set.
  /// </summary>
  [HideInInspector]
  public bool bPopupOpen;

  // 부스터 아이템

  public bool[] checkBoostItem = new bool[4];
  /// <summary>
  /// Sprites and price labels for the four boost slots, indexed like checkBoostItem and
  /// GameManager's battleLeagueBoostItemCodeList; a slot's check sprite is visible while its toggle
  /// is on.
  /// </summary>
  public UISprite[] boostItemButtonSprite = new UISprite[4];
  public UISprite[] boostItemCheckSprite = new UISprite[4];
  public UISprite[] boostCoinSprite = new UISprite[4];
  public UILabel[] boostItemPriceLabel = new UILabel[4];

  // 무작위 부스터
  public UISprite[] randomItemSprite = new UISprite[2];
  public UISprite[] randomItemBgSprite = new UISprite[2];

  // 돌려돌려돌림판 이펙트
  GameObject randomItemEffect1;
  /// <summary>
  /// Two roulette effect instances created on the first random item purchase click and handed to
  /// the purchase popup; they are reused for later purchases.
  /// </summary>
  GameObject randomItemEffect2;

  /// <summary>
  /// Pending cost of selected boost items as a negative running total per currency: selecting an
  /// item subtracts its price and deselecting adds it back, so balance plus this value is what is
  /// still free. Both totals are passed to the top bar after each toggle.
  /// </summary>
  long addGoldValue;
  int addCashValue;

  /// <summary>
  /// Make the first tab open measure positions, record the scroll base and jump to the player's
  /// rank; later opens only resize the list background.
  /// </summary>
  bool bFirstInitFriendRank = true;
  bool bFirstInitGroupRank = true;

  /// <summary>
  /// Set while a last-reward request is pending so Update does not send another; the result
  /// callbacks clear them.
  /// </summary>
  bool waitFriendLastRewardInfo;
  bool waitGroupLastRewardInfo;

  /// <summary>
  /// Which tab is showing; OnDestroy saves it as battlemodetab (0 friend, 1 group), and it chooses
  /// the reward popup and the list UpdateScroll edits.
  /// </summary>
  bool bShowFriendTab = true;

  public UnityEngine.GameObject groupBattleContinueParentObj;
  public UnityEngine.GameObject groupBattleContinueFirstWinObj;
  public UnityEngine.GameObject groupBattleContinueSecondWinObj;
  public UISprite groupBattleContinueNumberSprite1;
  public UISprite groupBattleContinueNumberSprite2;
  public UILabel[] groupBattleContinueNumberLable = new UILabel[4];


  public BattleGameRecordPopup battleGameRecordPopup;
  public ChangeRankViewPopup changeRankViewPopup;
  public EnemyTeamInfoPopup enemyTeamInfoPopup;
  public LastFriendRankResultPopup lastFriendRankResultPopup;
  public LastGroupRankResultPopup lastGroupRankResultPopup;
  public StartPopup startPopup;
  public ChargeCashPopup chargeCashPopup;
  public ChargeGoldPopup chargeGoldPopup;
  public OverCostPopup overCostPopup;
  public BoostItemExplainPopup boostItemExplainPopup;
  public BuyRandomBoostPopup buyRandomBoostPopup;
  public BasicMissionPopup basicMissionPopup;
  public UseItemNoticePopup useItemNoticePopup;
  public BattleContinueRewardPopup groupBattleContinueRewardPopup;
  public UnityEngine.GameObject groupRewardPopup;
  public UnityEngine.GameObject friendRewardPopup;
  public UnityEngine.GameObject specialLeagueOpenPanel;
  public TacticsPanel tacticsPanel;
  public NormalPopup normalPopup;
  public RematchConfirmPopup rematchConfirmPopup;
  public UnityEngine.GameObject rewardViewPanael;
  public UISprite rewardGroupType;
  public UILabel[] rewardViewLabel = new UILabel[5];
  public UISprite[] rewardViewItems = new UISprite[5];
  /// <summary>
  /// Created on first use by OpenBasicMissionRewardPopup and reused afterwards.
  /// </summary>
  MissionRewardPopup basicMissionRewardPopup;
  #region 순위별 보상정보

  public UnityEngine.GameObject CurrentReward;
  public UISprite CurrentRewardSprite;
  public UILabel CurrentRewardLabel;

  public UnityEngine.GameObject NextReward;
  public UILabel NextRewardLabel;
  public UISprite NextRewardSprite;

  public UnityEngine.GameObject[] RewardObj = new UnityEngine.GameObject[2];
  /// <summary>
  /// Indexes into groupRankRewardList for the current and next reward, set by UpdateRewardInfo and
  /// handed to the explain popups when the reward icons are clicked.
  /// </summary>
  public int[] RewardIndex = new int[2];
  public BoostItemExplainPopup CurrentRewardPopup;
  public BoostItemExplainPopup NextRewardPopup;
  public UnityEngine.GameObject ParentObj;
  public UILabel[] RewardInfoLabel1 = new UILabel[2];
  public UILabel[] RewardInfoLabel2 = new UILabel[2];
  float[] showTime = new float[2];

  #endregion

	/// <summary>
	/// Builds the screen in a fixed order: GameManager lists are sorted and the team cache cleared
	/// before the summary, boost slots and row callbacks are set up. A tutorial that starts takes
	/// over and skips both the intro and the popup chain. Otherwise a team with no games in either
	/// league and no intro flag sees the intro once, its flag written at once; anyone else gets the
	/// chain from the group last-ranking step. The group tab is opened last in every case.
	/// </summary>
	void Start () {
    // Default OK behaviour closes the popup; OpenNormalPopup replaces it with a lobby jump during
    // the group ranking clear time.
    normalPopup.onClickOkButton = (button) => { normalPopup.ClosePopup(); };

    GameManager.Instance.SortMyFriendListFriendLeagueOrder();
    GameManager.Instance.battleTeamCacheInfoMap.Clear();
    GameManager.Instance.UpdateMyGroupBattleTeamPower();
    bFriendTeamPowerRequest = false;
    bGroupTeamPowerRequest = false;

    blockPanelObj.SetActive(false);

    InitMyInfoData();
    UpdateNormalBoostItemData();
    UpdateRandomBoostItemData();
    UpdateNormalBoostItemCheck();

    randomItemMovePriceLabel.gameObject.SetActive(false);
    randomItemMovePriceBasePos = randomItemMovePriceLabel.transform.localPosition;

    InitRankingElements();

    bool etutorial = CheckTutorials1();

    if (!etutorial) {


      // Per-team key, so each team name on the device has its own intro flag; the concatenation
      // two lines below builds the same key.
      string etutorialKey = string.Format("#{0}?battleintro", GameManager.Instance.myTeamName);

      if (PlayerPrefs.GetInt(etutorialKey) == 0 && 
        GameManager.Instance.myGroupBattleLeagueTotalGameCount == 0 &&
        GameManager.Instance.myFriendBattleLeagueTotalGameCount == 0) {
        PlayerPrefs.SetInt("#" + GameManager.Instance.myTeamName + "?battleintro", 1);
        GameObject prefab = Resource.Load<GameObject>("Prefabs/BattleLeagueMode/BattleLeagueIntroPanel2");
        GameObject obj = Instantiate(prefab) as GameObject;
        // Parented under the object named AnchorOther and set to z -500 so it draws in front of
        // the lobby.
        obj.transform.parent = GameObject.Find("AnchorOther").transform;
        obj.transform.localPosition = new Vector3(0f, 0f, -500f);
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;

        BattleLeagueIntro intro = obj.GetComponent<BattleLeagueIntro>();

        intro.battleModeMainUI = this;
        intro.OpenPopup();
        bShowIntro = true;
      }
      else {
        // Starts at index 1, so the friend last-ranking step is not part of this entry.
        ShowPopups(POPUP_ORDER_GROUP_LAST_RANKING);
      }
    }
    
    // Runs whether or not a tutorial or the intro started, making the group list the default view;
    // during the group ranking clear time it shows a notice and opens no list.
    ClickGroupBattleTab();

    // 다시도전 팝업
    rematchConfirmPopup.onClickStartButton = OpenStartPopup;
    // The confirmation's start button feeds the game type and ranking it was opened with straight
    // into OpenStartPopup; closing it here makes it start hidden.
    rematchConfirmPopup.onClickCancelButton = rematchConfirmPopup.ClosePopup;
    rematchConfirmPopup.ClosePopup();

      SoundManager.Instance.PlaySound(6, 0, 1,false);
      SoundManager.Instance.PlaySound(1009, 0, 1,false);
    // 현재 리그종료상태인지 확인
    if (GameManager.Instance.IsGroupRankingPreClearTime()) {
      OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(1042));
    }

    GameManager.Instance.UpdateGroupBattleRank();

    UpdateRewardInfo();
  }

  /// <summary>
  /// Finds the reward row for the player's class and rank: first a row whose rank_min equals the
  /// rank, otherwise one with rank_min &lt; rank &lt;= rank_max. Example: rows for the class
  /// covering ranks 1, 2-3 and 4-10 in that order; rank 5 misses the first pass, matches 4-10 in
  /// the second, and the next reward becomes the row just before it, 2-3. Rank 1 shows its own row
  /// as the next reward. When no row matches, both displays keep what they showed before.
  /// </summary>
  public void UpdateRewardInfo() {
    GameManager game = GameManager.Instance;
    List<object> table = game.groupRankRewardList;
    int myRank = game.myGroupBattleLeagueRank;
    int index = -1;
    for (int i = 0; i < table.Count; i++) {
      GameManager.GroupRankRewardTable t = table[i] as GameManager.GroupRankRewardTable;
      if (game.myGroupBattleLeagueGrade == t.classNumber && t.rank_min == myRank)  {
        index = i;
        break;
      }
    }

    if (index == -1) {
      for (int i = 0; i < table.Count; i++) {
        GameManager.GroupRankRewardTable t = table[i] as GameManager.GroupRankRewardTable;
        if (game.myGroupBattleLeagueGrade == t.classNumber && t.rank_min < myRank && t.rank_max >= myRank) {
          index = i;
          break;
        }
      }
    } 

    if (index != -1) {
      GameManager.GroupRankRewardTable awardtable = table[index] as GameManager.GroupRankRewardTable;
      CurrentRewardLabel.text = "x " + awardtable.count;
      CurrentRewardSprite.spriteName = awardtable.spriteName;
      RewardIndex[0] = index; ;

      if (myRank != 1) {
        awardtable = table[index - 1] as GameManager.GroupRankRewardTable;
        NextRewardLabel.text = "x " + awardtable.count;
        NextRewardSprite.spriteName = awardtable.spriteName;
        NextRewardLabel.enabled = true;
        NextRewardSprite.enabled = true;
        RewardIndex[1] = index - 1;
      }
      else {
        awardtable = table[index] as GameManager.GroupRankRewardTable;
        NextRewardLabel.text = "x " + awardtable.count;
        NextRewardSprite.spriteName = awardtable.spriteName;
        NextRewardLabel.enabled = true;
        NextRewardSprite.enabled = true;
        RewardIndex[1] = index;
      }
    }
  }

  /// <summary>
  /// Scrolls so the player's row sits one row below the top: the target offset is (rank - 2) rows,
  /// clamped between 0 and the list height minus the clip height. Example: rank 5 with 100-unit
  /// rows gives 300. Subtracting the panel's current y turns that absolute target into the relative
  /// move MoveRelative takes.
  /// </summary>
  public void SetFriendMyPosScroll() {
    int myRank = GameManager.Instance.myFriendBattleLeagueRank;
    Vector3 pos = Vector3.zero;
    pos.y = Mathf.Clamp((myRank - 1) * friendListOffsetY - friendListOffsetY, 0, GameManager.Instance.myFriendList.Count * friendListOffsetY - friendRankTabPanel.clipRange.w);
    pos.y = pos.y - friendRankDraggablePanel.transform.localPosition.y;
    friendRankDraggablePanel.MoveRelative(pos);
  }

  /// <summary>
  /// Same calculation for the group list, except that for ranks 1, 2 and 50 the current panel y is
  /// not subtracted, so the clamped value is applied as a move from wherever the panel is.
  /// </summary>
  public void SetGroupMyPosScroll() {
    int myRank = GameManager.Instance.myGroupBattleLeagueRank;
    Vector3 pos = Vector3.zero;
    pos.y = Mathf.Clamp((myRank - 1) * groupListOffsetY - groupListOffsetY, 0, GameManager.Instance.groupBattleTeamInfoList.Count * groupListOffsetY - groupRankTabPanel.clipRange.w);
    if (myRank != 1 && myRank != 2 && myRank != 50) {
      pos.y = pos.y - groupRankDraggablePanel.transform.localPosition.y;
    }
    groupRankDraggablePanel.MoveRelative(pos);
  }

  /// <summary>
  /// Only when no tutorial is running and the group ranking is not in its clear time: starts
  /// BATTLE_LEAGUE scene 1 if launchable, else BATTLE_LEAGUE2 scene 1, each with the shared end and
  /// skip receivers and OnTutorialCutStart hooked. If neither can launch but BATTLE_LEAGUE's
  /// property is above READY, that property becomes -1, completion is requested and scene 3 plays.
  /// Returns true whenever a scene starts, which makes Start skip the intro and the popup chain.
  /// </summary>
  bool CheckTutorials1() {
    bool etutorial = false;

    TutorialManager tutorialMgr = TutorialManager.Instance;

    if (!tutorialMgr.isRunning() && !GameManager.Instance.IsGroupRankingClearTime()) {
      if (tutorialMgr.isLaunchable(Tutorial.Category.BATTLE_LEAGUE)) {

        tutorialMgr.ClearReceiver();

        tutorialMgr.afterEnterCut = OnTutorialCutStart;

        tutorialMgr.onEndScene = Tutorial.Receiver.OnEndBattleTutorialScene;
        tutorialMgr.onSkip = Tutorial.Receiver.OnSkipBattleTutorial;

        Tutorial.Instance.StartScene(Tutorial.Category.BATTLE_LEAGUE, 1);

        etutorial = true;
      }
      else if (tutorialMgr.isLaunchable(Tutorial.Category.BATTLE_LEAGUE2)) {

        tutorialMgr.ClearReceiver();

        tutorialMgr.afterEnterCut = OnTutorialCutStart;

        tutorialMgr.onEndScene = Tutorial.Receiver.OnEndBattleTutorialScene;
        tutorialMgr.onSkip = Tutorial.Receiver.OnSkipBattleTutorial;

        Tutorial.Instance.StartScene(Tutorial.Category.BATTLE_LEAGUE2, 1);

        etutorial = true;
      }
      else {
        if (tutorialMgr.GetProperty(Tutorial.Category.BATTLE_LEAGUE) > TUTORIAL_PROPERTY_READY) {
          // 무작위 아이템

          tutorialMgr.ClearReceiver();

          tutorialMgr.SetProperty(Tutorial.Category.BATTLE_LEAGUE, -1);
          Tutorial.RequestTutorialComplete(Tutorial.Category.BATTLE_LEAGUE);
          Tutorial.Instance.StartScene(Tutorial.Category.BATTLE_LEAGUE, 3);
          return true;
        }
      }
    }

    return etutorial;
  }

  /// <summary>
  /// Returns false, so in the last step of ShowPopups control reaches the orderIndex &lt;= 999
  /// test.
  /// </summary>
  bool CheckTutorials2() {
    bool etutorial = false;

    TutorialManager tutorialMgr = TutorialManager.Instance;

    return etutorial;
  }

  /// <summary>
  /// Hooked as afterEnterCut; when cut 0 of scene 1 begins, the running category's property becomes
  /// DEFAULT, and ClickGameStartButton and SuccessBuyRandomItem read a value above 0 to switch to
  /// their tutorial paths.
  /// </summary>
  void OnTutorialCutStart(int sceneNo, int cutNo) {
    if (sceneNo == 1 && cutNo == 0) {
      // 도전 준비창 진입
      Tutorial.Category category = TutorialManager.Instance.category;
      TutorialManager.Instance.SetProperty(category, TUTORIAL_PROPERTY_DEFAULT);
    }
  }

  /// <summary>
  /// Builds the intro panel under blockPanelObj's parent, unlike Start which uses AnchorOther, and
  /// fills its two labels with localized text when those children exist; a missing child is
  /// skipped.
  /// </summary>
  void OpenIntroPopup() {
    GameObject prefab = Resource.Load<GameObject>("Prefabs/BattleLeagueMode/BattleLeagueIntroPanel2");
    GameObject obj = Instantiate(prefab) as GameObject;
    obj.transform.parent = blockPanelObj.transform.parent;
    obj.transform.localPosition = new Vector3(0f, 0f, -500f);
    obj.transform.localScale = Vector3.one;
    obj.transform.localRotation = Quaternion.identity;

    Transform tr = obj.transform.FindChild("BG/friendLabel");
    if (tr != null) {
      UILabel friendLabel = tr.GetComponent<UILabel>();
      if (friendLabel != null) {
        friendLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1075);
      }
    }

    tr = obj.transform.FindChild("BG/groupLabel");
    if (tr != null) {
      UILabel groupLabel = tr.GetComponent<UILabel>();
      if (groupLabel != null) {
        groupLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1076);
      }
    }

    BattleLeagueIntro intro = obj.GetComponent<BattleLeagueIntro>();

    intro.battleModeMainUI = this;
    intro.OpenPopup();
  }

  /// <summary>
  /// True only for season-1 users whose per-team battlenotice1 flag is still 0; PlayerPrefs.GetInt
  /// returns 0 for a key never written.
  /// </summary>
  bool needNoticeRule {
    get {
      bool result = false;

      GameManager game = GameManager.Instance;
      if (game.isSeason1User) {
        string prefsKey = string.Format("#{0}?battlenotice1", game.myTeamName);
        int prefsValue = PlayerPrefs.GetInt(prefsKey);
        if (prefsValue == 0) {
          result = true;
        }
      }

      return result;
    }
  }
  
  /// <summary>
  /// Walks the entry popups from the first step whose constant is &gt;= orderIndex: friend last
  /// ranking, group last ranking, friend rank rise, group rank rise, target mission reward,
  /// item-exhausted notice, group win-streak reward, then the basic mission check. A step whose
  /// condition fails recurses straight into the next one; a step that opens a popup sets bPopupOpen
  /// and returns, leaving that popup's close handler to resume the chain. Example: with no friend
  /// results, ShowPopups(0) moves on to step 1 at once.
  /// </summary>
  public void ShowPopups(int orderIndex) {

    if (orderIndex <= POPUP_ORDER_FRIEND_LAST_RANKING) {
      if (GameManager.Instance.myFriendLeagueResultInfoList.Count > 0) {
        bPopupOpen = true;
        lastFriendRankResultPopup.onClose = () => {
          bPopupOpen = false;
          ShowPopups(POPUP_ORDER_GROUP_LAST_RANKING);
        };
        lastFriendRankResultPopup.OpenPopup();
      }
      else {
        ShowPopups(POPUP_ORDER_GROUP_LAST_RANKING);
      }
    }
    else if (orderIndex <= POPUP_ORDER_GROUP_LAST_RANKING) {
      if (GameManager.Instance.myGroupLeagueResultInfoList.Count > 0) {
        bPopupOpen = true;
        lastGroupRankResultPopup.onClose = () => {
          bPopupOpen = false;

          
          // Passes 2, which the <= tests route into the friend rank-rise step.
          ShowPopups(POPUP_ORDER_NOTICE);
        };
        lastGroupRankResultPopup.OpenPopup();
      }
      else {
        ShowPopups(POPUP_ORDER_FRIEND_CHANGE_RANKING);
      }
    }
    else if (orderIndex <= POPUP_ORDER_FRIEND_CHANGE_RANKING) {
      // A rise needs a previous rank above 0 and numerically greater than the current one, such as
      // 8 becoming 5.
      if (GameManager.Instance.myFriendBattleLeaguePreRank > 0 &&
        GameManager.Instance.myFriendBattleLeaguePreRank > GameManager.Instance.myFriendBattleLeagueRank) {
        bPopupOpen = true;
        OpenChangeRankVeiwPopup(0);
      }
      else {
        ShowPopups(POPUP_ORDER_GROUP_CHANGE_RANKING);
      }
    }
    else if (orderIndex <= POPUP_ORDER_GROUP_CHANGE_RANKING) {
      if (GameManager.Instance.myGroupBattleLeaguePreRank > 0 &&
        GameManager.Instance.myGroupBattleLeaguePreRank > GameManager.Instance.myGroupBattleLeagueRank) {
        bPopupOpen = true;
        OpenChangeRankVeiwPopup(1);
      }
      else {
        ShowPopups(POPUP_ORDER_BASIC_MISSION_COMPLETE);
      }
    }
    else if (orderIndex <= POPUP_ORDER_BASIC_MISSION_COMPLETE) {
      // Once the reward request is sent the chain stops here; RequestBasicMissionResult opens the
      // reward popup, whose confirm enters the main lobby.
      if (CheckTargetMissionComplete()) {
        bPopupOpen = true;
      }
      else {
        ShowPopups(POPUP_ORDER_ITEM_EXHAUSTED);
      }
    }
    else if (orderIndex <= POPUP_ORDER_ITEM_EXHAUSTED) {
      if (GameManager.Instance.remainItemZeroGamePlay) {
        bPopupOpen = true;
        useItemNoticePopup.OpenPanel();
      }
      else {
        ShowPopups(POPUP_ORDER_GROUP_STREAK);
      }
    }
    else if (orderIndex <= POPUP_ORDER_GROUP_STREAK && GameManager.Instance.myGroupBattleContinueRewardItemCode > 0) {
      bPopupOpen = true;
      OpenGroupBattleContinuePopup();
    }
    else {
      // Unless the guard holds, any index up to 999 runs the basic mission check and then waits to
      // show new missions; a larger index ends the chain without it.
      if (TutorialManager.Instance.isRunning() == false && GameManager.Instance.prevScene == GameManager.GameScene.RESULT_GAME && CheckTutorials2()) {
        //do nothing
      }
      else if (orderIndex <= 999) {
        MissionManager.Instance.CheckBasicMission();
        StartCoroutine(WaitCreateNewBasicMission());
      }
    }
  }

  /// <summary>
  /// Drops the list profile textures unless GameManager.destroyThis is set, then saves the selected
  /// tab for the next visit.
  /// </summary>
  void OnDestroy() {
    // 프로필사진 메모리 해제
    if (GameManager.destroyThis == false) {
      GameManager.Instance.ClearTextureFriendAndGroupList();
    }

    PlayerPrefs.SetInt("battlemodetab", bShowFriendTab ? 0 : 1);
  }

  /// <summary>
  /// Called every frame: keeps the friend and group pools in sync with scrolling, triggers team power
  /// refreshes, and polls for the last group league reward.
  /// </summary>
  void Update() {
    // Row recycling runs first so the lists follow the drag each frame; both return early when
    // their panel is hidden or the first visible row has not changed.
    UpdateFriendRankList();
    UpdateGroupRankList();

    // 스크롤 일정량 이상 될시 팀파워를 다시 받아온다.
    bool friendTeamPowerRefreshed = false;
    // A friend refresh needs at least two entries, the friend panel visible, no request in flight,
    // no mouse button held so it waits for release, and the panel more than 150 units below its
    // base y.
    if (GameManager.Instance.myFriendList.Count > 1) {
      if (friendRankPanelObj.activeSelf) {
        if (!bFriendTeamPowerRequest && !Input.GetMouseButton(0)) {
          if (friendScrollBaseY - friendRankDraggablePanel.gameObject.transform.localPosition.y > 150f) {
            RefreshFriendTeamPower();
            friendTeamPowerRefreshed = true;
          }
        }
      }
    }

    // Group checks are skipped in a frame that started a friend refresh. While the group panel
    // stays past the 150-unit threshold with no request in flight this block runs every frame;
    // RefreshGroupTeamPower itself sends at most once per 300 seconds.
    if (friendTeamPowerRefreshed == false) {
      if (groupRankPanelObj.activeSelf && !bGroupTeamPowerRequest && !Input.GetMouseButton(0) &&
        groupScrollBaseY - groupRankDraggablePanel.gameObject.transform.localPosition.y > 150f) {

        RefreshGroupTeamPower();

        if (bShowFriendTab == false && GameManager.Instance.IsGroupRankingClearTime()) {
          startPopup.ClosePopup();
          OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(1043));
          // 단체전 리그가 끝났다 확인창 띄워주기
        }

        // OK is disabled until ResultLastGroupLeagueResultInfo re-enables it, and
        // waitGroupLastRewardInfo stops resending in the meantime.
        if (waitGroupLastRewardInfo == false && NetManager.Instance.IsBusy() == false && GameManager.Instance.NeedGroupBattleLeagueLastReward()) {
          waitGroupLastRewardInfo = true;
          OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(1045));
          normalPopup.okButton.isEnabled = false;
          NetManager.Instance.LastGroupLeagueResultRequest(ResultLastGroupLeagueResultInfo);
        }
        else {
          // When no last reward is needed, the same pull checks whether the special league should
          // be offered.
          Check_SpecialLeagueOpenCondition();
        }
      }
      else if(waitGroupLastRewardInfo == false && bPopupOpen == false && NetManager.Instance.IsBusy() == false && GameManager.Instance.NeedGroupBattleLeagueLastReward()) {
        // Background poll without a pull: the request goes out only when no chain popup is showing
        // and the network manager is idle.
        waitGroupLastRewardInfo = true;
        OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(1077));
        normalPopup.okButton.isEnabled = false;
        NetManager.Instance.LastGroupLeagueResultRequest(ResultLastGroupLeagueResultInfo);
      }
    }


    // Keeps the countdown label ticking every frame.
    UpdateLeagueEndTime();

    // 대화 팝업시 카드 위치 이동으로 넘어간다.
    if(UnityEngine.GameObject.Find("CommonPopup_Panel(Clone)") != null)
      UnityEngine.GameObject.Find("CommonPopup_Panel(Clone)").transform.localPosition = Vector3.zero;
  }

  /// <summary>
  /// Clears the wait flag whatever the outcome; on success re-enables OK, records the reward date
  /// and chains a friend team power request whose result redraws the list and restarts the popup
  /// chain.
  /// </summary>
  public void ResultLastFriendLeagueResultInfo(bool success, int resultValue) {
    waitFriendLastRewardInfo = false;
    if (success) {
      normalPopup.okButton.isEnabled = true;
      GameManager.Instance.UpdateFriendLeagueLastRewardDate();

      NetManager.Instance.FriendTeamPowerRequest(ResultRefreshFriendTeamPowerForLastRank);
    }
  }

  /// <summary>
  /// Re-sorts friends, forces a redraw through prevFriendPassCount = -1 and stamps the refresh date
  /// so Update's 300-second throttle starts over. It then clears the team cache, refreshes the
  /// summary and restarts ShowPopups from step 0 so the new last-ranking results show.
  /// </summary>
  public void ResultRefreshFriendTeamPowerForLastRank(bool success, int resultValue) {
    if (success) {
      GameManager.Instance.SortMyFriendListFriendLeagueOrder();

      prevFriendPassCount = -1;
      UpdateFriendRankList();
      GameManager.Instance.lastFriendTeamPowerRefreshDate = GameManager.Instance.GetDateTimeNow();
      normalPopup.ClosePopup();

      GameManager.Instance.battleTeamCacheInfoMap.Clear();
      InitMyInfoData();

      ShowPopups(POPUP_ORDER_FRIEND_LAST_RANKING);
    }
  }

  /// <summary>
  /// On success records the reward date, reports the player's last rank to the mission manager and
  /// requests current group league info; ResultCurrentGroupLeagueInfo completes the flow.
  /// </summary>
  public void ResultLastGroupLeagueResultInfo(bool success, int resultValue) {
    waitGroupLastRewardInfo = false;

    if (success) {
      normalPopup.okButton.isEnabled = true;

      GameManager.Instance.UpdateGroupLeagueLastRewardDate();

      MissionManager.Instance.BattleGroupLeagueRank(GameManager.Instance.myGroupLeagueResultMyRank);
      NetManager.Instance.CurrentGroupLeagueInfoRequest(ResultCurrentGroupLeagueInfo);
    }
  }

  /// <summary>
  /// When last-league results exist, compares the new grade with the grade in those results: grade
  /// 10 or more reports an increase, a higher grade an increase, a lower grade a decrease, an equal
  /// grade nothing. Then it redraws the group list, closes the waiting notice, clears the cache,
  /// refreshes the summary and restarts the popup chain from step 0.
  /// </summary>
  public void ResultCurrentGroupLeagueInfo(bool success, int resultValue) {
    if (success) {
      // 클래스가 올랐으면
      if (GameManager.Instance.myGroupLeagueResultInfoList.Count > 0) {
        if (GameManager.Instance.myGroupBattleLeagueGrade >= 10) {
          MissionManager.Instance.BattleGroupLeagueIncreaseClass(GameManager.Instance.myGroupBattleLeagueGrade);
        } else if (GameManager.Instance.myGroupBattleLeagueGrade > GameManager.Instance.myGroupLeagueResultGrade) {
          MissionManager.Instance.BattleGroupLeagueIncreaseClass(GameManager.Instance.myGroupBattleLeagueGrade);
        } else if (GameManager.Instance.myGroupBattleLeagueGrade < GameManager.Instance.myGroupLeagueResultGrade) {
          MissionManager.Instance.BattleGroupLeagueDecreaseClass();
        }
      }

      prevGroupPassCount = -1;
      UpdateGroupRankList();
      normalPopup.ClosePopup();

      GameManager.Instance.battleTeamCacheInfoMap.Clear();
      InitMyInfoData();

      ShowPopups(POPUP_ORDER_FRIEND_LAST_RANKING);
    }
  }

  /// <summary>
  /// Yields one frame at a time while the mission manager awaits the server, then shows any new
  /// basic missions and clears the list so the same missions are not shown again.
  /// </summary>
  IEnumerator WaitCreateNewBasicMission() {
    while (MissionManager.Instance.IsWaitServerResult()) {
      yield return 0;
    }

    if (MissionManager.Instance.newBasicMissionList.Count > 0) {
      basicMissionPopup.OpenPanel(ref MissionManager.Instance.newBasicMissionList);
      MissionManager.Instance.newBasicMissionList.Clear();
    }
  }

  /// <summary>
  /// Callback for profile image loads tagged by param: "my" for the summary, "fr_N" or "gr_N" for
  /// list index N. Unity's == on a destroyed component is true, so a load finishing after the
  /// screen is gone returns at once. Example: "gr_12" with the group list starting at 10 sets row
  /// element 2 and stores the texture on entry 12. The friend side sets row elements 0 to 6; both
  /// sides store the texture on the entry when N is within the list.
  /// </summary>
  public void LoadProfileTexture(string param, Texture2D texture) {

    if (this == null) {
      return;
    }

    if (param == "my") {
      myProfileImageTexture.mainTexture = texture;
    }
    else if (param.Substring(0, 3) == "fr_") {
      if (currentFriendListStartIndex >= 0) {
        int textureIndex = int.Parse(param.Substring(3));
        int index = textureIndex - currentFriendListStartIndex;

        if (index >= 0 && index < 7) {
          friendRankElement[index].profileTexture.mainTexture = texture;
        }
        if (textureIndex >= 0 && textureIndex < GameManager.Instance.myFriendList.Count) {
          GameManager.Instance.myFriendList[textureIndex].profileTexture = texture;
        }
      }
    }
    else if (param.Substring(0, 3) == "gr_") {
      if (currentGroupListStartIndex >= 0) {
        int textureIndex = int.Parse(param.Substring(3));
        int index = textureIndex - currentGroupListStartIndex;

        if (index >= 0 && index < 9) {
          groupRankElement[index].profileTexture.mainTexture = texture;
        }
        if (textureIndex >= 0 && textureIndex < GameManager.Instance.groupBattleTeamInfoList.Count) {
          GameManager.Instance.groupBattleTeamInfoList[textureIndex].profileTexture = texture;
        }
      }
    }
  }

  /// <summary>
  /// Returns the toggle array itself, not a copy, so a caller sees later toggles.
  /// </summary>
  public bool[] GetCheckBoostItems()
  {
    return checkBoostItem;
  }

  /// <summary>
  /// Shows the default profile image at once and requests the real one; LoadProfileTexture swaps it
  /// in under the "my" tag.
  /// </summary>
  void InitMyInfoData() {
    GameManager game = GameManager.Instance;

    // 내정보
    myProfileImageTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
    KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "my", true);

    myTeamNameLabel.text = game.myTeamName;

    int myTeamPower = game.GetMyTeamPower();
    // Power below 1000 is drawn white, 1000 and above light blue.
    if (myTeamPower < 1000) { myTeamPowerLabel.color = Color.white; }
    else { myTeamPowerLabel.color = new Color32(146, 226, 251, 255); }
    myTeamPowerLabel.text = myTeamPower.ToString();

    // The emblem sprite changes only when the emblem table has an entry; otherwise the previous
    // sprite stays.
    GameManager.Emblem myTeamEmblem = game.GetEmblemTable(game.myEmblem.v);
    if (myTeamEmblem != null) {
      myEmblemSprite.spriteName = "emblem_" + myTeamEmblem.sprite_number;
    }

    myFriendRankScoreLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1046), game.myFriendBattleLeagueRank, game.myFriendBattleLeagueWinPoint);
    myGroupRankLabel.text = game.myGroupBattleLeagueRank.ToString();
    myGroupRankScoreLabel.text = game.myGroupBattleLeagueWinPoint.ToString();

    int totalGameCount = GetTotalGroupBattleGameCount();

    groupGroupBattleTabButtonLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1047), totalGameCount);
  }

  /// <summary>
  /// Counts group list teams other than the player's own with at least one game played; the result
  /// fills the group tab button label.
  /// </summary>
  int GetTotalGroupBattleGameCount() {
    string kakaoId = KakaoManager.Instance.myUserId;
    int totalGameCount = 0;

    GameManager.Instance.groupBattleTeamInfoList.ForEach((teamInfo) => {
      if (teamInfo.kakaoId != kakaoId && teamInfo.gameCount > 0) {
        ++totalGameCount;
      }
    });

    return totalGameCount;
  }

  /// <summary>
  /// Wires both row pools: each element learns its slot index and list type, and its buttons call
  /// the friend or group handlers with a ranking.
  /// </summary>
  void InitRankingElements() {
    for (int i = 0; i < 9; ++i) {
      BattleLeagueRankElement rankElement = friendRankElement[i];
      rankElement.index = i;
      rankElement.isGroupBattle = false;
      rankElement.onClickTeamInfoButton = ProcessFriendListTeamInfo;
      rankElement.onClickChallengeButton = ProcessFriendListChallenge;

      rankElement = groupRankElement[i];
      rankElement.index = i;
      rankElement.isGroupBattle = true;
      rankElement.onClickTeamInfoButton = ProcessGroupListTeamInfo;
      rankElement.onClickChallengeButton = ProcessGroupListChallenge;
    }
  }

  /// <summary>
  /// Both game types show the group title, deadline and reward button; type 1 also sets the class
  /// badge for grades 1 to 10, and any other grade leaves the previous badge. Ends with an
  /// immediate countdown refresh.
  /// </summary>
  void UpdateLeagueEndText(int gameType) {
    if (gameType == 0) {
      friendTitleObj.SetActive(false);
      groupTitleObj.SetActive(true);
      groupDeadlineObj.SetActive(true);
      groupRewardButtonObj.SetActive(true);
    }
    else if (gameType == 1) {
      friendTitleObj.SetActive(false);
      groupTitleObj.SetActive(true);
      groupDeadlineObj.SetActive(true);
      groupRewardButtonObj.SetActive(true);

      switch (GameManager.Instance.myGroupBattleLeagueGrade) {
        case 1: leagueEndClassSprite.spriteName = "Class_F"; break;
        case 2: leagueEndClassSprite.spriteName = "Class_E"; break;
        case 3: leagueEndClassSprite.spriteName = "Class_D"; break;
        case 4: leagueEndClassSprite.spriteName = "Class_C"; break;
        case 5: leagueEndClassSprite.spriteName = "Class_B"; break;
        case 6: leagueEndClassSprite.spriteName = "Class_A"; break;
        case 7: leagueEndClassSprite.spriteName = "Class_S"; break;
        case 8: leagueEndClassSprite.spriteName = "Class_R"; break;
        case 9: leagueEndClassSprite.spriteName = "Class_V"; break;
        case 10: leagueEndClassSprite.spriteName = "Class_W"; break;
      }
      leagueEndClassSprite.MakePixelPerfect();
    }

    UpdateLeagueEndTime();
  }

  /// <summary>
  /// Formats the time left until the next group league date. Hours, minutes and seconds are
  /// zero-padded, and a day count is prefixed from one day up: 1 day 3 h 5 min 9 s gives "1d
  /// 03:05:09", 3 h 5 min 9 s gives "03:05:09". Once that date has passed the method returns and
  /// the label keeps its last text.
  /// </summary>
  void UpdateLeagueEndTime() {
    System.DateTime NOW = GameManager.Instance.GetDateTimeNow();
    System.DateTime NEXT = GameManager.Instance.myGroupBattleLeagueNextDate;

    System.TimeSpan time = NEXT - NOW;
    if(time < System.TimeSpan.Zero) {
      return;
    }

    int day = time.Days;
    string dayString = day.ToString();

    int hour = time.Hours;
    string hourString = hour.ToString();
    if(hour < 10) {
      hourString = "0" + hour;
    }
    int minute = time.Minutes;
    string minuteString = minute.ToString();
    if(minute < 10) {
      minuteString = "0" + minute;
    }
    int second = time.Seconds;
    string secondString = second.ToString();
    if(second < 10) {
      secondString = "0" + second;
    }

    string time2;

    if (day < 1) {
      time2 = hourString + ":" + minuteString + ":" + secondString;
    }
    else {
      time2 = day + "d " + hourString + ":" + minuteString + ":" + secondString;
    }
    
    leagueEndLabel2.text = time2;
  }

  /// <summary>
  /// Syncs the four check marks with checkBoostItem; called after every change to the toggles.
  /// </summary>
  void UpdateNormalBoostItemCheck() {
    for (int i = 0; i < 4; ++i) {
      boostItemCheckSprite[i].gameObject.SetActive(checkBoostItem[i]);
    }
  }

  /// <summary>
  /// Clears every boost selection and fills each slot's icon, price and currency icon (payType 0
  /// gold, 1 the other currency) from its configured code; a slot whose code has no card keeps its
  /// old visuals.
  /// </summary>
  void UpdateNormalBoostItemData() {
    for (int i = 0; i < 4; ++i) {
      checkBoostItem[i] = false;
      GameManager.ItemBoostCard card = GameManager.Instance.GetItemBoostCard(GameManager.Instance.battleLeagueBoostItemCodeList[i]);
      if (card != null) {
        boostItemButtonSprite[i].spriteName = card.spriteName;
        boostItemPriceLabel[i].text = card.price.ToString();

        if (card.payType == 0) {
          boostCoinSprite[i].spriteName = "Icon_gold";
        }
        else if (card.payType == 1) {
          boostCoinSprite[i].spriteName = "Icon_chaguball";
        }
      }
    }
  }

  /// <summary>
  /// Shows the two held random items, hiding a slot and its background when its code has no card,
  /// and refreshes the purchase price.
  /// </summary>
  void UpdateRandomBoostItemData() {
    for (int i = 0; i < 2; ++i) {
      GameManager.ItemBoostCard card = GameManager.Instance.GetItemBoostCard(GameManager.Instance.myBattleLeagueRandomItem[i]);
      if (card != null) {
        randomItemSprite[i].gameObject.SetActive(true);
        randomItemSprite[i].spriteName = card.spriteName;
        randomItemBgSprite[i].gameObject.SetActive(true);
      }
      else {
        randomItemSprite[i].gameObject.SetActive(false);
        randomItemBgSprite[i].gameObject.SetActive(false);
      }
    }

    randomItemPriceLabel.text = GameManager.Instance.battleLeagueRandomBoostItemPrice.ToString();
  }

  /// <summary>
  /// The first call measures row spacing and base position from elements 0 and 1, restricts
  /// dragging to bounds, records the scroll base and jumps to the player's rank. Each call sizes
  /// the background to the list height, at least 444: 20 friends with 100-unit rows give 1995. The
  /// collider height is three times that scale.
  /// </summary>
  void InitFriendRankList() {
    if (bFirstInitFriendRank) {
      baseFriendListObjPos = friendRankElement[0].cachedTransform.localPosition;
      friendListOffsetY = friendRankElement[0].cachedTransform.localPosition.y - friendRankElement[1].cachedTransform.localPosition.y;

      friendRankDraggablePanel.RestrictWithinBounds(true);
      friendScrollBaseY = friendRankDraggablePanel.transform.localPosition.y;

      SetFriendMyPosScroll();
    }

    prevFriendPassCount = -1;
    friendRankListBackgroundSprite.cachedTransform.localScale = new Vector3(friendRankListBackgroundSprite.cachedTransform.localScale.x, Mathf.Max(444f, GameManager.Instance.myFriendList.Count * friendListOffsetY - 5f), friendRankListBackgroundSprite.cachedTransform.localScale.z);
    friendRankListCollider.size = new Vector3(friendRankListCollider.size.x, friendRankListBackgroundSprite.gameObject.transform.localScale.y * 3f, friendRankListCollider.size.z);



    bFirstInitFriendRank = false;
  }
  /// <summary>
  /// Group counterpart of InitFriendRankList, with a ResetPosition before the jump to the player's
  /// rank.
  /// </summary>
  void InitGroupRankList() {
    if (bFirstInitGroupRank) {
      baseGroupListObjPos = groupRankElement[0].cachedTransform.localPosition;
      groupListOffsetY = groupRankElement[0].cachedTransform.localPosition.y - groupRankElement[1].cachedTransform.localPosition.y;

      groupRankDraggablePanel.RestrictWithinBounds(true);
      groupScrollBaseY = groupRankDraggablePanel.gameObject.transform.localPosition.y;

      groupRankDraggablePanel.ResetPosition();
      SetGroupMyPosScroll();
    }

    prevGroupPassCount = -1;
    groupRankListBackgroundSprite.cachedTransform.localScale = new Vector3(groupRankListBackgroundSprite.cachedTransform.localScale.x, Mathf.Max(444f, GameManager.Instance.groupBattleTeamInfoList.Count * groupListOffsetY - 5f), groupRankListBackgroundSprite.cachedTransform.localScale.z);
    groupRankListCollider.size = new Vector3(groupRankListCollider.size.x, groupRankListBackgroundSprite.cachedTransform.localScale.y * 3f, groupRankListCollider.size.z);

    

    bFirstInitGroupRank = false;
  }

  /// <summary>
  /// Virtual scrolling: passCount is the number of whole rows the panel has moved past its base,
  /// and element i shows entry passCount + i at that entry's real y. Example: moved 250 with
  /// 100-unit rows gives passCount 2, so the elements show entries 2 onward. Nothing happens while
  /// the panel is above its base (negative count) or the first row is unchanged.
  /// </summary>
  public void UpdateFriendRankList() {
    if (!friendRankPanelObj.activeSelf) {
      return;
    }

    float offsetY = friendRankDraggablePanel.transform.localPosition.y - friendScrollBaseY;
    int passCount = (int)(offsetY / friendListOffsetY);

    if (passCount < 0 || passCount == prevFriendPassCount) {
      return;
    }

    // Profile textures outside entries passCount - 6 to passCount + 10 are dropped; entries inside
    // keep theirs so nearby rows redraw without reloading.
    int removeFirstIndex = passCount - (6);
    int removeLastIndex = passCount + (4 + 6);

    for (int i = 0; i < GameManager.Instance.myFriendList.Count; i++) {
      if (i >= removeFirstIndex && i <= removeLastIndex) {
        continue;
      }
      GameManager.MyFriendInfo myFriend = GameManager.Instance.myFriendList[i];
      myFriend.profileTexture = null;

    }

    prevFriendPassCount = passCount;
    currentFriendListStartIndex = passCount;

    for (int i = 0; i < friendRankElement.Length; i++) {
      BattleLeagueRankElement rankElement = friendRankElement[i];

      // Elements past the end of the list are hidden and parked at the base position.
      if (i + passCount < GameManager.Instance.myFriendList.Count) {
        rankElement.gameObject.SetActive(true);

        rankElement.cachedTransform.localPosition = new Vector3(baseFriendListObjPos.x, baseFriendListObjPos.y - (passCount + i) * friendListOffsetY, baseFriendListObjPos.z);
        int index = i + passCount;
        GameManager.MyFriendInfo myFriend = GameManager.Instance.myFriendList[index];
        if (myFriend.profileTexture != null) {
          friendRankElement[i].profileTexture.mainTexture = myFriend.profileTexture;
        }
        else {
          // The default image is stored on the entry first, so a redraw while the real image loads
          // does not request it again; only public profiles are requested.
          myFriend.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
          friendRankElement[i].profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;

          if (myFriend.bPublicProfileImage) {
            KakaoImageManager.Instance.LoadImage(myFriend.kakaoProfileImageURL, LoadProfileTexture, "fr_" + index, true);
          }
        }

        // Displayed rank is position + 1, capped at 9999.
        int rankNumber = Mathf.Min(index + 1, 9999);
        friendRankElement[i].rankNumber = rankNumber;
        friendRankElement[i].teamName = GameManager.Instance.ChangeShortName(myFriend.kakaoNickName);
        friendRankElement[i].teamPower = myFriend.teamPower;
        friendRankElement[i].teamPoint = myFriend.friendLeagueWinPoint;
        friendRankElement[i].rankClass = myFriend.battleGroupLeagueClassType;
        friendRankElement[i].emblemIndex = myFriend.emblemIndex;
        // Case-insensitive comparison with the player's own id marks the player's row.
        friendRankElement[i].isPlayer = string.Compare(myFriend.kakaoId, KakaoManager.Instance.myUserId, true) == 0;
        friendRankElement[i].rankUpDown.gameObject.SetActive(false);
      }
      else {
        rankElement.gameObject.SetActive(false);
        rankElement.transform.localPosition = baseFriendListObjPos;
      }
    }

    friendRankTabPanel.Refresh();
  }
  /// <summary>
  /// Group counterpart of UpdateFriendRankList with the same recycling window; it also colours the
  /// player's name differently, flags rematches for teams already played and shows record and rank
  /// trend.
  /// </summary>
  public void UpdateGroupRankList() {
    if (!groupRankPanelObj.activeSelf) {
      return;
    }

    float offsetY = groupRankDraggablePanel.gameObject.transform.localPosition.y - groupScrollBaseY;
    int passCount = (int)(offsetY / groupListOffsetY);

    if (passCount < 0 || passCount == prevGroupPassCount) {
      return;
    }

    int removeFirstIndex = passCount - (6);
    int removeLastIndex = passCount + (4 + 6);

    for (int i = 0; i < GameManager.Instance.groupBattleTeamInfoList.Count; i++) {
      if (i >= removeFirstIndex && i <= removeLastIndex) {
        continue;
      }
      GameManager.GroupBattleTeamInfo teamInfo = GameManager.Instance.groupBattleTeamInfoList[i];
      teamInfo.profileTexture = null;
    }

    prevGroupPassCount = passCount;
    currentGroupListStartIndex = passCount;

    for (int i = 0; i < groupRankElement.Length; i++) {
      BattleLeagueRankElement rankElement = groupRankElement[i];

      if (i + passCount < GameManager.Instance.groupBattleTeamInfoList.Count) {
        rankElement.gameObject.SetActive(true);

        rankElement.cachedTransform.localPosition = new Vector3(baseGroupListObjPos.x, baseGroupListObjPos.y - (passCount + i) * groupListOffsetY, baseGroupListObjPos.z);
        int index = i + passCount;
        GameManager.GroupBattleTeamInfo teamInfo = GameManager.Instance.groupBattleTeamInfoList[index];
        if (teamInfo.profileTexture != null) {
          rankElement.profileTexture.mainTexture = teamInfo.profileTexture;
        }
        else {
          teamInfo.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
          rankElement.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;

          if (teamInfo.bPublicProfileImage) {
            KakaoImageManager.Instance.LoadImage(teamInfo.kakaoProfileImageURL, LoadProfileTexture, "gr_" + index, true);
          }
        }

        int rankNumber = Mathf.Min(index + 1, 9999);
        rankElement.rankNumber = rankNumber;
        rankElement.teamName = GameManager.Instance.ChangeShortName(teamInfo.teamName);
        // 자기자신 확인후 색 변경
        if (string.Compare(teamInfo.kakaoId, KakaoManager.Instance.myUserId, true) == 0) {
          rankElement.teamNameLabel.color = new Color32(0, 95, 167, 255);
        }
        else {
          rankElement.teamNameLabel.color = new Color32(120, 180, 254, 255);
        }
        rankElement.teamPower = teamInfo.teamPower;
        rankElement.teamPoint = teamInfo.winPoint;
        rankElement.rankClass = 0;
        rankElement.isPlayer = string.Compare(teamInfo.kakaoId, KakaoManager.Instance.myUserId, true) == 0;
        rankElement.isRematch = teamInfo.gameCount > 0;
        rankElement.SetRecord(teamInfo.offenseResult, teamInfo.defenseResult);
        rankElement.emblemIndex = teamInfo.emblemIndex;

        // Trend by zero-based position: the first 20 rows get 1, rows 21 to 30 get 0, the rest -1.
        if (index < 20) {
          rankElement.SetRankUpDown(1);
        }
        else if (index < 30) {
          rankElement.SetRankUpDown(0);
        }
        else {
          rankElement.SetRankUpDown(-1);
        }
      }
      else {
        rankElement.gameObject.SetActive(false);
        rankElement.cachedTransform.localPosition = baseGroupListObjPos;
      }
    }

    groupRankTabPanel.Refresh();
  }

  /// <summary>
  /// The block panel covers the screen once entering the shop succeeds.
  /// </summary>
  void ClickShopButton() {
    if (GameManager.Instance.EnterShop()) {
      blockPanelObj.SetActive(true);
    }
  }

  void ClickTeamManagingButton() {
    GameManager.Instance.SetGameScene(GameManager.GameScene.TEAM_MANAGING);
    SceneManager.Instance.OpenBaseLoadingPanel();
    SceneManager.Instance.LoadLevel("TeamManaging");
  }

  /// <summary>
  /// Picks a random opponent on the visible tab. During a tutorial the click counts only when
  /// Tutorial.Progress accepts it, and an exceeded weekly cost opens its popup instead.
  /// </summary>
  void ClickGameStartButton() {
    // 튜토리얼중에 강제로 클릭한 경우
    if (TutorialManager.Instance.isRunning()) {
      if (Tutorial.Instance.Progress(false) == false) {
        return;
      }
    }

    // 주간 비용 초과
    if (GameManager.Instance.isCostOver) {
      overCostPopup.OpenPopup();
      return;
    }

    // 내 친구 리스트 하나밖에 없으면 도전 불가
    if (friendRankPanelObj.activeSelf) {
      if (GameManager.Instance.myFriendList.Count <= 1) {
        return;
      }

      // Rerolls until the pick's id differs from the player's; the ranking passed on is index + 1
      // because the list is kept sorted in league order.
      int teamIndex = 0;
      while (true) {
        teamIndex = Random.Range(0, GameManager.Instance.myFriendList.Count);
        if (string.Compare(GameManager.Instance.myFriendList[teamIndex].kakaoId, KakaoManager.Instance.myUserId, true) != 0) {
          break;
        }
      }

      GameManager.MyFriendInfo friendInfo = GameManager.Instance.myFriendList[teamIndex];
      startPopup.OpenPopup(
        0,
        friendInfo.teamName,
        friendInfo.kakaoId,
        0,
        (friendInfo.bPublicProfileImage ? friendInfo.kakaoProfileImageURL : string.Empty),
        false,
        friendInfo.emblemIndex,
        friendInfo.teamPower,
        teamIndex + 1,
        friendInfo.friendLeagueWinPoint,
        true
        );
    }
    // 그룹 리그이면
    else if (groupRankPanelObj.activeSelf) {
      // Tutorial path: dummy team table 1 is loaded as the enemy only long enough to compute its
      // power, then cleared with SetDummyTeam(-1); the popup gets ranking 50 and 1000 points. A
      // power string that does not parse leaves 0.
      if (TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE) > 0 || TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE2) > 0) {
        GameManager.BattleDummyTeamTable dummyTeam = GameManager.Instance.GetBattleDummyTeamTable(1);
        GameManager.Instance.SetDummyTeam(1);
        string teamPower = GameManager.Instance.
          GetTeamPower(
            GameManager.Instance.gamePlayEnemyTeamCardList, GameManager.Instance.enemyTeamFormation.v,
            dummyTeam.managerCode, 1, dummyTeam.uniformCode, 0, 0, 0, 0, dummyTeam.teamBalance * 0.01f
          );
        int power = 0;
        int.TryParse(teamPower, out power);

        startPopup.OpenPopup(
              1, dummyTeam.teamName, string.Empty, dummyTeam.index, string.Empty,
              false, dummyTeam.emblem, power, 50, 1000, true
            );
        GameManager.Instance.SetDummyTeam(-1);
      }
      else {

        // 내 그룹 리스트 하나밖에 없으면 도전 불가
        if (GameManager.Instance.groupBattleTeamInfoList.Count <= 1) {
          return;
        }

        // Prefers a random team not yet played that is not the player. When every team has been
        // played any team is drawn, shifted one place with wrap-around if it is the player: self
        // at the last of 5 entries becomes entry 0. That case passes rematch as true, so the
        // confirmation popup opens first.
        int teamIndex = 0;
        List<int> noBattleRecordTeams = new List<int>();

        for (int i = 0; i < GameManager.Instance.groupBattleTeamInfoList.Count; i++) {
          if (GameManager.Instance.groupBattleTeamInfoList[i].gameCount <= 0 && string.Compare(GameManager.Instance.groupBattleTeamInfoList[i].kakaoId, KakaoManager.Instance.myUserId, true) != 0) {
            noBattleRecordTeams.Add(i);
          }
        }

        bool ignoreChallengeCheck = false;

        if (noBattleRecordTeams.Count <= 0) {
          teamIndex = Random.Range(0, GameManager.Instance.groupBattleTeamInfoList.Count);
          if (string.Compare(GameManager.Instance.groupBattleTeamInfoList[teamIndex].kakaoId, KakaoManager.Instance.myUserId, true) == 0) {
            teamIndex = (teamIndex + 1) % GameManager.Instance.groupBattleTeamInfoList.Count;
          }

          ignoreChallengeCheck = true;
        }
        else {
          teamIndex = noBattleRecordTeams[Random.Range(0, noBattleRecordTeams.Count)];
        }

        ProcessGroupListChallenge(teamIndex + 1, ignoreChallengeCheck);
      }
    }
  }

  /// <summary>
  /// Toggles boost slot index and settles its cost against the pending totals. Selecting checks
  /// balance plus pending total against the price: 1000 gold with a 300-gold item already selected
  /// leaves 700, so an 800-gold item is unchecked again and the gold charge popup opens.
  /// Deselecting adds the price back. During a tutorial the toggle costs nothing. The explain popup
  /// opens on every click.
  /// </summary>
  void UpdateBoostItem(int index) {

    SoundManager.Instance.PlaySound(1022, 0, 1,false);
    checkBoostItem[index] = !checkBoostItem[index];
    GameManager.ItemBoostCard card = GameManager.Instance.GetItemBoostCard(GameManager.Instance.battleLeagueBoostItemCodeList[index]);
    if (card != null) {
      if (TutorialManager.Instance.isRunning() == false) {

        if (card.payType == 0) {
          if (checkBoostItem[index]) {
            if (GameManager.Instance.myGold.v + addGoldValue < card.price) {
              checkBoostItem[index] = false;
              chargeGoldPopup.OpenPopup();
            }
            else {
              addGoldValue -= card.price;
            }
          }
          else {
            addGoldValue += card.price;
          }
        }
        else if (card.payType == 1) {
          if (checkBoostItem[index]) {
            if (GameManager.Instance.myCash.v + addCashValue < card.price) {
              checkBoostItem[index] = false;
              chargeCashPopup.OpenPopup();
            }
            else {
              addCashValue -= card.price;
            }
          }
          else {
            addCashValue += card.price;
          }
        }
      }
      GameManager.Instance.SetTopBarAddGold(addGoldValue);
      GameManager.Instance.SetTopBarAddCash(addCashValue);

      GameManager.Instance.UpdateTopBar();
    }
    UpdateNormalBoostItemCheck();

    boostItemExplainPopup.OpenPopup(GameManager.Instance.battleLeagueBoostItemCodeList[index], index);
  }
  void ClickCurrentRewardItem() {
    CurrentRewardPopup.OpenPopup2(RewardIndex[0]);
  }
  void ClickNextRewardItem() {
    NextRewardPopup.OpenPopup2(RewardIndex[1]);
  }

  void ClickBoostItem1() {
    UpdateBoostItem(0);
  }

  void ClickBoostItem2() {
    UpdateBoostItem(1);
  }

  void ClickBoostItem3() {
    UpdateBoostItem(2);
  }

  void ClickBoostItem4() {
    UpdateBoostItem(3);
  }

  /// <summary>
  /// Random item slots use explain-popup indexes 4 and 5, after the four normal slots; a code of 0
  /// or less does nothing.
  /// </summary>
  void ClickRandomItem1() {
    if (GameManager.Instance.myBattleLeagueRandomItem[0] > 0) {
      boostItemExplainPopup.OpenPopup(GameManager.Instance.myBattleLeagueRandomItem[0], 4);
    }
  }

  void ClickRandomItem2() {
    if (GameManager.Instance.myBattleLeagueRandomItem[1] > 0) {
      boostItemExplainPopup.OpenPopup(GameManager.Instance.myBattleLeagueRandomItem[1], 5);
    }
  }

  /// <summary>
  /// Creates the two roulette effects on first use, placed over the random item slots and hidden
  /// until the popup plays them; if the prefab fails to load they stay null and creation is tried
  /// again next click. A tutorial run opens the purchase popup without a price check and starts the
  /// effect at once; otherwise the price must fit in gold plus the pending boost total.
  /// </summary>
  void ClickBuyRandomItem() {
    if (randomItemEffect1 == null) {
      GameObject effectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Booster_Rouletteitem");

      if (effectPrefab != null) {
        randomItemEffect1 = Instantiate(effectPrefab) as GameObject;
        randomItemEffect1.transform.parent = randomItemEffectParentObj.transform;
        randomItemEffect1.transform.localPosition = new Vector3(304.5517f, -138.2606f, 0f);
        randomItemEffect1.transform.localScale = Vector3.one;
        randomItemEffect1.transform.localRotation = Quaternion.identity;
        randomItemEffect1.SetActive(false);

        randomItemEffect2 = Instantiate(effectPrefab) as GameObject;
        randomItemEffect2.transform.parent = randomItemEffectParentObj.transform;
        randomItemEffect2.transform.localPosition = new Vector3(428.5995f, -138.2606f, 0f);
        randomItemEffect2.transform.localScale = Vector3.one;
        randomItemEffect2.transform.localRotation = Quaternion.identity;
        randomItemEffect2.SetActive(false);
      }
    }

    if (TutorialManager.Instance.isRunning()) {
      buyRandomBoostPopup.OpenPopup(GameManager.Instance.battleLeagueRandomBoostItemPrice,
        StartBuyRandomItem, SuccessBuyRandomItem, randomItemEffect1, randomItemEffect2);
      buyRandomBoostPopup.StartEffect();

      buyRandomBoostPopup.createRandomItem1 = true;
      buyRandomBoostPopup.createRandomItem2 = true;
    }
    else if (GameManager.Instance.myGold.v + addGoldValue < GameManager.Instance.battleLeagueRandomBoostItemPrice) {
      chargeGoldPopup.OpenPopup();
    }
    else {
      randomItemMovePriceLabel.text = string.Format("-{0}", GameManager.Instance.battleLeagueRandomBoostItemPrice);
      buyRandomBoostPopup.OpenPopup(GameManager.Instance.battleLeagueRandomBoostItemPrice,
        StartBuyRandomItem, SuccessBuyRandomItem, randomItemEffect1, randomItemEffect2);
    }
  }
  void EndMovePriceLabel() {
    randomItemMovePriceLabel.gameObject.SetActive(false);
  }

  /// <summary>
  /// Called by the purchase popup: resets the "-price" label to its base, fades it out and raises
  /// it 100 units over one second, after which iTween calls EndMovePriceLabel on this object to
  /// hide it.
  /// </summary>
  public void StartBuyRandomItem() {
    randomItemMovePriceLabel.gameObject.SetActive(true);
    randomItemMovePriceLabel.transform.localPosition = randomItemMovePriceBasePos;
    randomItemMovePriceLabel.StopFadeAlpha(1f);
    randomItemMovePriceLabel.SetFadeAlpha(0f, 0f, 0.6f, null);
    iTween.MoveTo(randomItemMovePriceLabel.gameObject, iTween.Hash("position", randomItemMovePriceBasePos + new Vector3(0f, 100f, 0f), "easeType", "easeOutQuint", "time", 1f, "islocal", true, "oncompletetarget", gameObject, "onComplete", "EndMovePriceLabel"));
  }

  /// <summary>
  /// In a tutorial the held random item codes are swapped for two fixed codes just long enough to
  /// redraw the slots, then restored, so only the display changes before the tutorial advances.
  /// Otherwise the slots and the top bar are redrawn from the stored codes.
  /// </summary>
  public void SuccessBuyRandomItem() {
    if (TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE) > 0 || TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE2) > 0) {
      int boostItemCode1 = GameManager.Instance.myBattleLeagueRandomItem[0];
      int boostItemCode2 = GameManager.Instance.myBattleLeagueRandomItem[1];

      GameManager.Instance.myBattleLeagueRandomItem[0] =  600012;
      GameManager.Instance.myBattleLeagueRandomItem[1] =  600015;

      UpdateRandomBoostItemData();
      GameManager.Instance.myBattleLeagueRandomItem[0] = boostItemCode1;
      GameManager.Instance.myBattleLeagueRandomItem[1] = boostItemCode2;

      TutorialManager.Instance.Progress(false);
    }
    else {
      UpdateRandomBoostItemData();
      GameManager.Instance.UpdateTopBar();
    }
  }

  void ClickRewardButton() {
    if (bShowFriendTab)
      friendRewardPopup.SetActive(true);
    else
      groupRewardPopup.SetActive(true);

  }

  void ClickGroupRewardPopupClose() {
    groupRewardPopup.SetActive(false);
  }

  void ClickFriendRewardPopupClose() {
    friendRewardPopup.SetActive(false);
  }

  /// <summary>
  /// History is fetched once per GameManager lifetime; after that the popup opens from the stored
  /// flag.
  /// </summary>
  void ClickShowBattleRecord() {
    if (GameManager.Instance.gameHistoryReceived) {
      battleGameRecordPopup.OpenPopup();
    }
    else {
      SceneManager.Instance.OpenBaseLoadingPanel();
      NetManager.Instance.BattleGameHistoryRequest(ResultBattleGameHistory);
    }
  }

  /// <summary>
  /// The loading panel closes on failure too; the popup opens only on success.
  /// </summary>
  void ResultBattleGameHistory(bool success, int resultValue) {
    if (success) {
      GameManager.Instance.gameHistoryReceived = true;
      battleGameRecordPopup.OpenPopup();
    }
    
    SceneManager.Instance.CloseBaseLoadingPanel();
  }

  void ClickShowTactics() {
    tacticsPanel.OpenTacticsPanel(false);
    if (TutorialManager.Instance.isRunning()) {
      Tutorial.Instance.Progress(false);
    }
  }

  /// <summary>
  /// Blocked with a notice during the friend ranking clear time. bShowFriendTab is set before the
  /// helpers that read it, then only the friend panel is shown, its list initialized and reward
  /// view type 2 displayed.
  /// </summary>
  public void ClickFriendBattleTab() {
    // 리그 종료일 경우 랭킹 보여주지 않는다.
    if (GameManager.Instance.IsFriendRankingClearTime()) {
      OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(1048));
      return;
    }

    // 친구 있든 없든 무조건 상단 탭 보여준다.
    bShowFriendTab = true;
    friendRankPanelObj.SetActive(true);
    groupRankPanelObj.SetActive(false);
    InitFriendRankList();
    UpdateLeagueEndText(0);
    UpdateGroupBattleContinueWin();
    friendRankDraggablePanel.panel.Refresh();
    ShowRewardView(true, 2);
  }

  /// <summary>
  /// Group counterpart of ClickFriendBattleTab, blocked during the group ranking clear time and
  /// using reward view type 3.
  /// </summary>
  public void ClickGroupBattleTab() {
    // 리그 종료일 경우 랭킹 보여주지 않는다.
    if (GameManager.Instance.IsGroupRankingClearTime()) {
      OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(1043));
      return;
    }

    bShowFriendTab = false;
    groupRankPanelObj.SetActive(true);
    friendRankPanelObj.SetActive(false);
    InitGroupRankList();
    UpdateLeagueEndText(1);
    UpdateGroupBattleContinueWin();
    groupRankDraggablePanel.panel.Refresh();

    ShowRewardView(true, 3);
  }

  /// <summary>
  /// Rankings are 1-based positions in the sorted friend list; anything below 1 is ignored.
  /// </summary>
  void ProcessFriendListTeamInfo(int ranking) {
    if (ranking < 1) {
      return;
    }
    GameManager.MyFriendInfo friendInfo = GameManager.Instance.myFriendList[ranking - 1];
    string teamNameString = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1049), friendInfo.teamName, GameManager.Instance.ChangeShortName(friendInfo.kakaoNickName));
    enemyTeamInfoPopup.OpenPopup(0, ranking, teamNameString, friendInfo.kakaoId, 0, friendInfo.teamPower, false);
  }

  /// <summary>
  /// Gathers the opponent's display data (gameType 0 friend, 1 group) and opens the start popup. A
  /// group opponent already played is a rematch costing 2 to the power of the rematch count in
  /// cash: 3 earlier rematches means 8. With less cash the charge popup opens and nothing starts;
  /// this method only checks the cash.
  /// </summary>
  void OpenStartPopup(int gameType, int ranking) {
    rematchConfirmPopup.ClosePopup();
    string teamName = string.Empty;
    string kakaoId = string.Empty;
    int dummyTeamIndex = 0;
    string profileImageURL = string.Empty;
    bool isRematch = false;
    int emblemIndex = 0;
    int teamPower = 0;
    int teamPoint = 0;

    if (gameType == 0) {
      GameManager.MyFriendInfo friendInfo = GameManager.Instance.myFriendList[ranking - 1];
      teamName = friendInfo.teamName;
      kakaoId = friendInfo.kakaoId;
      emblemIndex = friendInfo.emblemIndex;
      teamPower = friendInfo.teamPower;
      teamPoint = friendInfo.friendLeagueWinPoint;
      if (friendInfo.bPublicProfileImage) {
        profileImageURL = friendInfo.kakaoProfileImageURL;
      }
    }
    else if (gameType == 1) {
      GameManager.GroupBattleTeamInfo teamInfo = GameManager.Instance.groupBattleTeamInfoList[ranking - 1];
      teamName = teamInfo.teamName;
      kakaoId = teamInfo.kakaoId;
      dummyTeamIndex = teamInfo.dummyTeamIndex;
      isRematch = (teamInfo.gameCount >= 1);
      emblemIndex = teamInfo.emblemIndex;
      teamPower = teamInfo.teamPower;
      teamPoint = teamInfo.winPoint;
      if (teamInfo.bPublicProfileImage) {
        profileImageURL = teamInfo.kakaoProfileImageURL;
      }

      if (isRematch) {
        int rematchCount = GameManager.Instance.currentGroupBattleRematchCount;
        int cost = (int)Mathf.Pow(2, rematchCount);

        if (GameManager.Instance.myCash.v < cost) {
          chargeCashPopup.OpenPopup();
          return;
        }
      }
    }
    startPopup.OpenPopup(gameType, teamName, kakaoId, dummyTeamIndex, profileImageURL, isRematch, emblemIndex, teamPower, ranking, teamPoint, true);

  }

  /// <summary>
  /// Needs at least two friends and a ranking of 1 or more; a rematch asks for confirmation first,
  /// whose start button leads back into OpenStartPopup.
  /// </summary>
  void ProcessFriendListChallenge(int ranking, bool rematch) {
    if (GameManager.Instance.myFriendList.Count <= 1 || ranking < 1) {
      return;
    }
    if (rematch) {
      // 다시해도 되냐고 물어보는 팝업
      rematchConfirmPopup.OpenPopup(0, ranking);
    }
    else {
      rematchConfirmPopup.ClosePopup();
      OpenStartPopup(0, ranking);
    }
  }

  void ProcessGroupListTeamInfo(int ranking) {
    if (ranking < 1) {
      return;
    }
    GameManager.GroupBattleTeamInfo teamInfo = GameManager.Instance.groupBattleTeamInfoList[ranking - 1];
    enemyTeamInfoPopup.OpenPopup(1, ranking, teamInfo.teamName, teamInfo.kakaoId, teamInfo.dummyTeamIndex, teamInfo.teamPower, false);
  }

  /// <summary>
  /// Group counterpart of ProcessFriendListChallenge, with the same two-entry and ranking checks.
  /// </summary>
  void ProcessGroupListChallenge(int ranking, bool rematch) {
    if (GameManager.Instance.groupBattleTeamInfoList.Count <= 1 || ranking < 1) {
      return;
    }

    if (rematch) {
      // 다시해도 되냐고 물어보는 팝업
      rematchConfirmPopup.OpenPopup(1, ranking);
    }
    else {
      rematchConfirmPopup.ClosePopup();
      OpenStartPopup(1, ranking);
    }
  }

  /// <summary>
  /// The popup object is activated before opening because OnClickOkAtChangeRankViewPopup
  /// deactivates it; openType 0 is friend, 1 group.
  /// </summary>
  void OpenChangeRankVeiwPopup(int openType) {
    changeRankViewPopup.gameObject.SetActive(true);
    changeRankViewPopup.onClickOk = OnClickOkAtChangeRankViewPopup;
    changeRankViewPopup.OpenPopup(openType);
  }

  /// <summary>
  /// Only while the OPEN_SPECIAL tutorial property is above -1: finds the target mission that is
  /// not yet rewarded and requests its reward behind the loading panel. Returns true once the
  /// request is sent, which makes ShowPopups stop there.
  /// </summary>
  bool CheckTargetMissionComplete() {
    bool result = false;
    if (TutorialManager.Instance.GetProperty(Tutorial.Category.OPEN_SPECIAL) > -1 ) {
      MissionManager.MyMissionInfo missionInfo = MissionManager.Instance.basicMissionList.Find(TargetMissionPredicate);
      if (missionInfo != null && !missionInfo.bRewardState) {
        SceneManager.Instance.OpenBaseLoadingPanel();

        SoundManager.Instance.PlaySound(1314, 0, 1,false);
        List<MissionManager.MyMissionInfo> missionInfoList = new List<MissionManager.MyMissionInfo>();
        missionInfoList.Add(missionInfo);
        NetManager.Instance.MissionRewardRequest(RequestBasicMissionResult, GameManager.MissionTable.MISSION_TYPE.BASIC, ref missionInfoList);
        result = true;
      }
    }
    return result;
  }

  /// <summary>
  /// Matches the target mission by its index and a state of 1; used both for the lookup and for the
  /// update after the reward arrives.
  /// </summary>
  static bool TargetMissionPredicate(MissionManager.MyMissionInfo mission) {
    return mission.missionIndex == 1572 && mission.missionState == 1;
  }

  /// <summary>
  /// Marks the mission rewarded locally, re-sorts, shows the reward items from the response and
  /// clears that list so they are not shown twice; the loading panel closes on failure too.
  /// </summary>
  void RequestBasicMissionResult(bool success, int value) {
    SceneManager.Instance.CloseBaseLoadingPanel();

    if (success) {
      MissionManager missionMgr = MissionManager.Instance;
      MissionManager.MyMissionInfo missionInfo = missionMgr.basicMissionList.Find(TargetMissionPredicate);
      if (missionInfo != null) {
        missionInfo.bRewardState = true;
      }
      missionMgr.SortMissionList();

      OpenBasicMissionRewardPopup(missionMgr.rewardPacketItemList);
      missionMgr.rewardPacketItemList.Clear();
    }
  }

  /// <summary>
  /// Opens at most one tactics prompt: exactly 3 straight losses once per team, else exactly 1 loss
  /// once per team, else at least 3 days since the date stored under lastsettactics. Dates are
  /// stored as year * 10000 + month * 100 + day and split back with / and %. Returns whether a
  /// prompt opened.
  /// </summary>
  bool OpenTacticsSettingPopup() {
    if (GameManager.Instance.myTeamBattleLeagueContinueLoseCount.v == 3 && PlayerPrefs.GetInt("#" + GameManager.Instance.myTeamName + "?losingstreak", 0) == 0) {
      tacticsPanel.OpenChoiceTacticsPanel(GameManager.Instance.GetLocalizationSystemTxt(1037), true);
      PlayerPrefs.SetInt("#" + GameManager.Instance.myTeamName + "?losingstreak", 1);
      return true;
    }
    else if (GameManager.Instance.myTeamBattleLeagueContinueLoseCount.v == 1 && PlayerPrefs.GetInt("#" + GameManager.Instance.myTeamName + "?firstbattlelose", 0) == 0) {
      PlayerPrefs.SetInt("#" + GameManager.Instance.myTeamName + "?firstbattlelose", 1);
      tacticsPanel.OpenChoiceTacticsPanel(GameManager.Instance.GetLocalizationSystemTxt(1038), true);
      return true;
    }
    else {
      System.DateTime now = GameManager.Instance.GetDateTimeNow();
      int nowValue = now.Year * 10000 + now.Month * 100 + now.Day;
      string key = "#" + GameManager.Instance.myTeamName + "?lastsettactics";
      int preValue = PlayerPrefs.GetInt(key, nowValue);
      System.DateTime pre = new System.DateTime(preValue / 10000, preValue % 10000 / 100, preValue % 100);
      if ((now - pre).TotalDays >= 3) {
        tacticsPanel.OpenChoiceTacticsPanel(GameManager.Instance.GetLocalizationSystemTxt(1039), true);
        PlayerPrefs.SetInt(key, nowValue);
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Instantiated from a prefab only when no popup is assigned, then reused.
  /// </summary>
  void OpenGroupBattleContinuePopup() {
    if (groupBattleContinueRewardPopup == null) {
      GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/P_Battle_consecutive");
      prefab = Instantiate(prefab) as GameObject;
      prefab.transform.parent = blockPanelObj.transform.parent;
      prefab.transform.localPosition = new Vector3(0f, 0f, -300f);
      prefab.transform.localScale = Vector3.one;
      prefab.transform.localRotation = Quaternion.identity;

      groupBattleContinueRewardPopup = prefab.GetComponent<BattleContinueRewardPopup>();
      groupBattleContinueRewardPopup.battleMainUI = this;
    }

    groupBattleContinueRewardPopup.OpenBattleContinueRewardPopup();
  }

  /// <summary>
  /// Sends at most once per 300 seconds after the last successful refresh; blocks input and resets
  /// the friend send indexes to 0 before requesting.
  /// </summary>
  void RefreshFriendTeamPower() {
    if ((GameManager.Instance.GetDateTimeNow() - GameManager.Instance.lastFriendTeamPowerRefreshDate).TotalSeconds > 300f) {
      bFriendTeamPowerRequest = true;
      blockPanelObj.SetActive(true);
      blockPanelObj.transform.localPosition = new Vector3(0f, 0f, 0f);
      KakaoFriends.Instance.sendLastIndex = 0;
      KakaoFriends.Instance.sendPrevLastIndex = 0;
      NetManager.Instance.FriendTeamPowerRequest(ResultRefreshFriendTeamPower);
    }
  }

  // 모든 친구 팀파워 갱신되면
  public void ResultRefreshFriendTeamPower(bool success, int resultValue) {
    // The request flag and the block panel are cleared whether or not the request succeeds.
    bFriendTeamPowerRequest = false;
    blockPanelObj.SetActive(false);
    if (success) {
      GameManager.Instance.SortMyFriendListFriendLeagueOrder();

      prevFriendPassCount = -1;
      UpdateFriendRankList();
      GameManager.Instance.lastFriendTeamPowerRefreshDate = GameManager.Instance.GetDateTimeNow();
    }
    
  }

  /// <summary>
  /// Same throttle for the group list, measured from lastGroupBattleTeamPowerRefreshDate.
  /// </summary>
  void RefreshGroupTeamPower() {
    if ((GameManager.Instance.GetDateTimeNow() - GameManager.Instance.lastGroupBattleTeamPowerRefreshDate).TotalSeconds > 300f) {
      bGroupTeamPowerRequest = true;
      blockPanelObj.SetActive(true);
      blockPanelObj.transform.localPosition = Vector3.zero;

      NetManager.Instance.CurrentGroupLeagueInfoRequest(ResultRefreshGroupTeamPower);
    }
  }

  // 모든 단체리그 팀파워 갱신되면
  public void ResultRefreshGroupTeamPower(bool success, int resultValue) {
    // Clearing the flag and block panel before checking success lets Update send again after a
    // failure.
    bGroupTeamPowerRequest = false;
    blockPanelObj.SetActive(false);
    if (success) {
      prevGroupPassCount = -1;
      UpdateGroupRankList();
    }
  }

  /// <summary>
  /// OK is re-enabled each time because the last-reward flow disables it after opening; during the
  /// group ranking clear time OK leads to the main lobby instead of closing.
  /// </summary>
  public void OpenNormalPopup(string text, string text2 = "") {

    normalPopup.OpenPopup(text, text2);
    normalPopup.okButton.isEnabled = true;
    if (GameManager.Instance.IsGroupRankingClearTime()) {
      normalPopup.onClickOkButton = (button) => {
        ClickMainLobby();
      };
    }
  }

  void ClickMainLobby() {
    GameManager.Instance.SetGameScene(GameManager.GameScene.MAIN_LOBBY);
    SceneManager.Instance.OpenBaseLoadingPanel();
    SceneManager.Instance.LoadLevel("MainLobby");
  }

  /// <summary>
  /// Deactivates the popup and resumes the chain at the step it was opened from: 3 for friends, 4
  /// for the group.
  /// </summary>
  void OnClickOkAtChangeRankViewPopup(int openType) {
    bPopupOpen = false;
    changeRankViewPopup.gameObject.SetActive(false);
    if (openType == 0) {
      ShowPopups(POPUP_ORDER_FRIEND_CHANGE_RANKING);
    }
    else if (openType == 1) {
      ShowPopups(POPUP_ORDER_GROUP_CHANGE_RANKING);
    }
  }

  // 도전에서 돌아오면 팀파워를 갱신해줘야된다.
  public void UpdateScroll(GameManager.BattleTeamCacheInfo updateInfo) {
    // Applies a team power from the challenge cache to the matching entry in the visible tab's
    // list and forces a redraw; a null update or an id with no match changes nothing.
    if (updateInfo == null) {
      return;
    }

    if (bShowFriendTab) {
      GameManager.MyFriendInfo myFriendInfo = GameManager.Instance.GetMyFriendInfo(updateInfo.kakaoId);
      if (myFriendInfo != null) {
        myFriendInfo.teamPower = updateInfo.teamPower;

        prevFriendPassCount = -1;
        UpdateFriendRankList();
      }
    }
    else {
      for (int i = 0; i < GameManager.Instance.groupBattleTeamInfoList.Count; ++i) {
        GameManager.GroupBattleTeamInfo groupTeamInfo = GameManager.Instance.groupBattleTeamInfoList[i];
        if (groupTeamInfo != null) {
          if (groupTeamInfo.kakaoId == updateInfo.kakaoId) {
            groupTeamInfo.teamPower = updateInfo.teamPower;

            prevGroupPassCount = -1;
            UpdateGroupRankList();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Hidden on the friend tab or with no streak. A streak of 1 uses the first-win layout, 2 or more
  /// the second; below 10 one digit sprite is used, from 10 two: 23 gives digits 2 and 3. All four
  /// labels show the same formatted count.
  /// </summary>
  void UpdateGroupBattleContinueWin() {
    if (bShowFriendTab) {
      // 친구 탭을 보여줄때는 무조건 안보인다.
      groupBattleContinueParentObj.SetActive(false);
    }
    else {
      if (GameManager.Instance.myGroupBattleLeagueContinueWinCount == 0) {
        groupBattleContinueParentObj.SetActive(false);
      }
      else if (GameManager.Instance.myGroupBattleLeagueContinueWinCount == 1) {
        groupBattleContinueParentObj.SetActive(true);
        groupBattleContinueFirstWinObj.SetActive(true);
        groupBattleContinueSecondWinObj.SetActive(false);
        groupBattleContinueNumberSprite1.gameObject.SetActive(false);
        groupBattleContinueNumberSprite2.gameObject.SetActive(true);
        groupBattleContinueNumberSprite2.spriteName = "BattleLeague_num1_80scale";
        groupBattleContinueNumberSprite2.MakePixelPerfect();

        groupBattleContinueNumberLable[0].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1001), GameManager.Instance.myGroupBattleLeagueContinueWinCount);
        groupBattleContinueNumberLable[1].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1001), GameManager.Instance.myGroupBattleLeagueContinueWinCount);
        groupBattleContinueNumberLable[2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1001), GameManager.Instance.myGroupBattleLeagueContinueWinCount);
        groupBattleContinueNumberLable[3].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1001), GameManager.Instance.myGroupBattleLeagueContinueWinCount);
        
      }
      else {
        groupBattleContinueParentObj.SetActive(true);
        groupBattleContinueFirstWinObj.SetActive(false);
        groupBattleContinueSecondWinObj.SetActive(true);
        if (GameManager.Instance.myGroupBattleLeagueContinueWinCount < 10) {
          groupBattleContinueNumberSprite1.gameObject.SetActive(false);
          groupBattleContinueNumberSprite2.gameObject.SetActive(true);
          groupBattleContinueNumberSprite2.spriteName = string.Format("BattleLeague_num{0}_80scale", GameManager.Instance.myGroupBattleLeagueContinueWinCount);
          groupBattleContinueNumberSprite2.MakePixelPerfect();
        }
        else {
          groupBattleContinueNumberSprite1.gameObject.SetActive(true);
          groupBattleContinueNumberSprite2.gameObject.SetActive(true);
          groupBattleContinueNumberSprite1.spriteName = string.Format("BattleLeague_num{0}_80scale", GameManager.Instance.myGroupBattleLeagueContinueWinCount / 10);
          groupBattleContinueNumberSprite2.spriteName = string.Format("BattleLeague_num{0}_80scale", GameManager.Instance.myGroupBattleLeagueContinueWinCount % 10);
          groupBattleContinueNumberSprite1.MakePixelPerfect();
          groupBattleContinueNumberSprite2.MakePixelPerfect();
        }

        groupBattleContinueNumberLable[0].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1001), GameManager.Instance.myGroupBattleLeagueContinueWinCount);
        groupBattleContinueNumberLable[1].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1001), GameManager.Instance.myGroupBattleLeagueContinueWinCount);
        groupBattleContinueNumberLable[2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1001), GameManager.Instance.myGroupBattleLeagueContinueWinCount);
        groupBattleContinueNumberLable[3].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1001), GameManager.Instance.myGroupBattleLeagueContinueWinCount);
        
      }
    }
  }

  // 가능하면 true, 불가면 false
  public bool Check_SpecialLeagueOpenCondition()
  {
    // Offered only when the total league game count is exactly 3, no listed popup or panel is
    // visible and the per-team SpecialLeagueOpen flag is still 0; the flag is written before
    // showing, so the offer appears once.
    if (GameManager.Instance.myTotalBattleLeagueGameCount.v != 3)
    {
      return false;
    }

    if ((changeRankViewPopup != null && changeRankViewPopup.gameObject.activeSelf) ||
      (tacticsPanel != null && tacticsPanel.gameObject.activeSelf) ||
      (battleGameRecordPopup != null && battleGameRecordPopup.gameObject.activeSelf) ||
      (changeRankViewPopup != null && changeRankViewPopup.gameObject.activeSelf) ||
      (enemyTeamInfoPopup != null && enemyTeamInfoPopup.gameObject.activeSelf) ||
      (lastFriendRankResultPopup != null && lastFriendRankResultPopup.gameObject.activeSelf) ||
      (lastGroupRankResultPopup != null && lastGroupRankResultPopup.gameObject.activeSelf) ||
      (startPopup != null && startPopup.gameObject.activeSelf) ||
      (chargeCashPopup != null && chargeCashPopup.gameObject.activeSelf) ||
      (chargeGoldPopup != null && chargeGoldPopup.gameObject.activeSelf) ||
      (overCostPopup != null && overCostPopup.gameObject.activeSelf) ||
      (boostItemExplainPopup != null && boostItemExplainPopup.gameObject.activeSelf) ||
      (buyRandomBoostPopup != null && buyRandomBoostPopup.gameObject.activeSelf) ||
      (basicMissionPopup != null && basicMissionPopup.gameObject.activeSelf) ||
      (useItemNoticePopup != null && useItemNoticePopup.gameObject.activeSelf) ||
      (groupBattleContinueRewardPopup != null && groupBattleContinueRewardPopup.gameObject.activeSelf) ||
      specialLeagueOpenPanel != null && specialLeagueOpenPanel.gameObject.activeSelf)
    {
      return false;
    }

    if (PlayerPrefs.GetInt("$" + GameManager.Instance.myTeamName + "SpecialLeagueOpen",  0) == 0)
    {
      PlayerPrefs.SetInt("$" + GameManager.Instance.myTeamName + "SpecialLeagueOpen", 1);
      Show_SpecialLeagueOpenPopup();

      return true;
    }

    return false;
  }

  public void Show_SpecialLeagueOpenPopup()
  {
    specialLeagueOpenPanel.SetActive(true);
  }
  /// <summary>
  /// OK enters the special league scene; cancel only hides the panel.
  /// </summary>
  public void onClick_SpecialLeagueOpenOK()
  {
    specialLeagueOpenPanel.SetActive(false);
    GameManager.Instance.EnterToSpecialLeagueScene();
  }
  public void onClick_SpecialLeagueOpenCancel()
  {
    specialLeagueOpenPanel.SetActive(false);
  }


  /// <summary>
  /// Type 2 sets the friend title, 3 the group title, any other type hides the title sprite; the
  /// five slots are filled from GameManager's reward view table for that type.
  /// </summary>
  public void ShowRewardView(bool bShow, int type) {

    if (bShow) {
      rewardViewPanael.SetActive(true);
      if (type == 2) {
        rewardGroupType.spriteName = string.Format("{0}", "BattleLeague_Reward_Title_Icon_Friend");
      }
      else if (type == 3) {
        rewardGroupType.spriteName = string.Format("{0}", "BattleLeague_Reward_Title_Icon_Group");
      }
      else {
        rewardGroupType.gameObject.SetActive(false);
      }

      GameManager.RewardViewTable rewardViewTable = GameManager.Instance.GetRewardViewTable(type);

      for (int i = 0; i < 5; ++i) {
        rewardViewItems[i].spriteName = rewardViewTable.spriteName[i];
        rewardViewLabel[i].text = rewardViewTable.itemName[i]; 
      }

      
    }
    else {
      rewardViewPanael.SetActive(false);
    }
  }

  /// <summary>
  /// Created once on first use beside the block panel at z -20; its confirm button enters the main
  /// lobby.
  /// </summary>
  void OpenBasicMissionRewardPopup(List <KeyValuePair <int, int>> rewardList) {
    if (basicMissionRewardPopup == null) {
      GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/MissionRewardPopup");
      GameObject obj = Instantiate(prefab) as GameObject;
      Transform tr = obj.transform;
      tr.parent = blockPanelObj.transform.parent;
      tr.localScale = Vector3.one;
      tr.localRotation = Quaternion.identity;
      tr.localPosition = new Vector3(0f, 0f, -20f);
      basicMissionRewardPopup = obj.GetComponent<MissionRewardPopup>();
      basicMissionRewardPopup.onClickConfirmButton = GameManager.Instance.EnterToMainLobby;
    }
    basicMissionRewardPopup.OpenPopup(1, rewardList);
  }
}
