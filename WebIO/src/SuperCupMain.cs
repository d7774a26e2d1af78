/*
 * Drives the super cup lobby screen. On Start it walks a fixed chain of one-at-a-time popups,
 * fills in the player's own stats, rank and season countdown, and builds four buyable booster
 * slots plus two random-booster slots. It also fetches a window of rankings around the player and
 * the top-ranking list. Both ranking lists live in GameManager and are drawn with five recycled
 * rows per panel, repopulated from Update whenever the scroll offset crosses a row. Dragging the
 * all-ranking list past either end by more than a threshold fetches a neighbouring range and
 * shifts the content so the same rows stay in view. Starting a match or challenging a ranker first
 * passes a weekly maintenance window and a team-cost check, then a token or cash check, before the
 * start popup opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SuperCupMain : MonoBehaviour {
	/// <summary>
	/// Distance in panel units between the position where a drag ended and where the spring-back
	/// settled; a larger gap on the all-ranking list triggers a fetch of the neighbouring range.
	/// </summary>
	private const float REFRESH_THRESHOLD = 200f; 

	public TacticsPanel tacticPanel;

	public UIButton allRankingTab;

	public UISprite allRankingTabBG;

	public UIPanel allRankingPanel;

	public UIButton topRankingTab;

	public UISprite topRankingTabBG;

	public UIPanel topRankingPanel;

	public UILabel teamNameLabel;

	public UISprite teamPowerSprite;

	public UILabel teamPowerLabel;

	public UILabel rankingLabel;

	/// <summary>
	/// Digit sprites for the ranking rate, least significant digit first; index 2 is the tens digit
	/// of the whole part and is hidden below 10.
	/// </summary>
	public UISprite[] rankingRateSprites = new UISprite[3];
	
	public UILabel winLabel;
	
	public UILabel drawLabel;
	
	public UILabel loseLabel;

	public UISprite portraitBaseSprite;

	public UITexture portraitTexture;
	
	public UISprite emblemSprite;
	
	public UISprite rankingRateCommaSprite;

	public GameObject deadlineWidgetParent;

	public UISprite deadlineUnitSprite;

	public Transform deadlineNumber;

	/// <summary>
	/// Two digit sprites for the season countdown, least significant first, so the countdown can
	/// show at most two digits.
	/// </summary>
	public UISprite[] deadlineNumberSprite = new UISprite[2];

	public UILabel currentTokenLable;

	public UILabel maxTokenTabel;

	public UILabel tokenChargeTimeLabel;

	public Transform boosterItemsParent;
	
	public UILabel randomBoostPriceLabel;
	
	public UILabel movingRandomBoostPriceLabel;

	public SuperCupGameRecordPopup gameRecordPopup;

	public ChargeCashPopup chargeCashPopup;

	public ChargeGoldPopup chargeGoldPopup;

	public NormalPopup normalPopup;

	public StartPopup startPopup;

	public SuperCupLastSeasonResultPopup lastSeasonResultPopup;

	public ChangeRankViewPopup changeRankViewPopup;

	public SuperCupDailyRewardPopup dailyRewardPopup;

	public UIButton gameStartButton;
	
	/// <summary>
	/// True until the first range-ranking result arrives; that first result scrolls the list to the
	/// player's own row instead of shifting by mRefreshCount.
	/// </summary>
	private bool mInit;

	private int mStandardIndex;

	/// <summary>
	/// Pending currency change from currently selected boosters: selecting subtracts the price and
	/// deselecting adds it back, so the value is zero or negative and is added to the real balance
	/// for affordability checks and the top bar.
	/// </summary>
	private long mAddGoldValue;
	private int mAddCashValue;

	private GameObject mIntroPopup = null;
	private GameObject mRewardPopup = null;
	
	private Tab mCurrentTab;

	private BuyRandomBoostPopup mBuyRandomBoostPopup = null;
	
	private BoostItemExplainPopup mBoosterTooltip;
	
	private GameObject mRandomBoosterEffect0 = null;
	private GameObject mRandomBoosterEffect1 = null;
	
	private UITweener[] mMovingRandomBoosterLabelTweeners;

	/// <summary>
	/// Slots 0 to 3 are the fixed boosters; the random boosters use item indices 4 and 5, which
	/// fall outside mCheckedBoostItems.
	/// </summary>
	private SingleLeagueBoostItem[] mBoosters = new SingleLeagueBoostItem[4];
	private SingleLeagueBoostItem[] mRandomBoosters = new SingleLeagueBoostItem[2];
	
	/// <summary>
	/// Selection state of the four fixed boosters, indexed like mBoosters and exposed through
	/// checkedBoostItems.
	/// </summary>
	private bool[] mCheckedBoostItems = new bool[4];

	/// <summary>
	/// Five row objects per panel are reused for every ranker; rows are moved and refilled rather
	/// than created per entry.
	/// </summary>
	private SuperCupRanking[] mAllRankings = new SuperCupRanking[5];
	private SuperCupRanking[] mTopRankings = new SuperCupRanking[5];

	/// <summary>
	/// Height of one ranking row, read from the first row in Awake; it converts between panel
	/// scroll position and list index.
	/// </summary>
	private float mRankingItemBaseHeight;

	/// <summary>
	/// Last list index drawn at the top of each panel; -1 forces the next Update to repopulate
	/// every row.
	/// </summary>
	private int mAllRankingScrollOffset;
	private int mTopRankingScrollOffset;

	/// <summary>
	/// True while a range-ranking request is in flight, so a spring-back during the request cannot
	/// start a second fetch.
	/// </summary>
	private bool mWaitingFetching;
	/// <summary>
	/// Panel y recorded when the last drag finished; the spring-back handler compares it with the
	/// settled position and then resets it to 0.
	/// </summary>
	private float mAllRankingPanelDragged;

	/// <summary>
	/// Set while a chained popup is pending or open so the per-frame season-end check does not
	/// cover it; each popup's close path clears it before re-entering CheckPopups.
	/// </summary>
	private bool mWaitingPopup;
	
	private OverCostPopup mOverCostPopup;

	private BasicMissionPopup mBasicMissionPopup = null;
	private MissionRewardPopup mBasicMissionRewardPopup = null;

	/// <summary>
	/// Tutorial queued while the basic mission popup is shown and started only when that popup
	/// closes.
	/// </summary>
	private Tutorial.Category mReservedTutorial = Tutorial.Category.UNKNOWN;

	/// <summary>
	/// Number of rows by which the content must be shifted once the next range fetch returns, so
	/// the rows the user was looking at stay in place.
	/// </summary>
	private int mRefreshCount;


	private bool mOppenentType;
	private string mOpponentId;
	
	/// <summary>
	/// Opens at most one pending popup or request and returns true if it did; each close or
	/// completion handler calls back here, so popups appear one at a time in this order: intro,
	/// super cup tutorial, last-season result, rank change, basic mission reward. Each gate must
	/// clear its own condition before calling back, or the same popup reopens.
	/// </summary>
	private bool CheckPopups() {
		GameManager gameManager = GameManager.Instance;
		TutorialManager tutorialManager = TutorialManager.Instance;
		MissionManager missionManager = MissionManager.Instance;
		
		
		// The intro flag is stored per team name on this device and set to 1 by
		// OnClickIntroCloseButton.
		if (PlayerPrefs.GetInt("#" + gameManager.myTeamName + "?supercupintro", 0) == 0) {
			mWaitingPopup = true;
			OpenIntroPanel();
			return true;
		}

		// OnEndTutorial sets this property to -1 before calling back, which makes this test false
		// on re-entry.
		if (tutorialManager.GetProperty(Tutorial.Category.SUPERCUP) > -1) {
			tutorialManager.ClearReceiver();
			tutorialManager.onEndScene = new TutorialManager.SceneEvent(OnEndTutorial);
			tutorialManager.StartScene(Tutorial.Category.SUPERCUP, 1, 0);
			return true;
		}
		
		// The flag is cleared before the fetch so re-entering from FetchLastSeasonResult or
		// OnCloseLastSeasonResult skips this gate.
		if (gameManager.supercupLastSeasonRewardReceived) {
			mWaitingPopup = true;
			gameManager.supercupLastSeasonRewardReceived = false;
			RankingManager.Instance.FetchSupercupLastSeasonRanking(new RankingManager.CallbackFunc(FetchLastSeasonResult));
			return true;
		}
		
		// Shown only when both ranks are known, the new rank is better (smaller) than the previous
		// one, the player is not last, and more than two rankers are loaded; for example rank 12
		// after 30 out of 500 members qualifies.
		if (gameManager.supercupMyRanking > 0 && gameManager.supercupMyExRanking > 0 && gameManager.supercupMyRanking < gameManager.supercupMyExRanking && gameManager.supercupMyRanking < gameManager.supercupTotalMember && gameManager.supercupRankerList.Count > 2) {
			mWaitingPopup = true;
			changeRankViewPopup.gameObject.SetActive(true);
			changeRankViewPopup.onClickOk = delegate(int button) {
				// Zeroing the previous rank makes the condition above false, so the chain moves on
				// instead of reopening this popup.
				gameManager.supercupMyExRanking.v = 0;
				changeRankViewPopup.gameObject.SetActive(false);

				mWaitingPopup = false;
				CheckPopups();
			};
			changeRankViewPopup.OpenPopup(4);
			return true;
		}

		// Only the first matching mission is sent in the reward request; the reward popup's
		// confirm button returns to the main lobby.
		if (missionManager.basicMissionList.Exists(BasicMissionPredicate)) {
			SoundManager.Instance.PlaySound(1314);
			List<MissionManager.MyMissionInfo> missionList = new List<MissionManager.MyMissionInfo>();
			MissionManager.MyMissionInfo firstMission = missionManager.basicMissionList.Find(BasicMissionPredicate);
			missionList.Add(firstMission);
			
			SceneManager.Instance.OpenBaseLoadingPanel();
			NetManager.Instance.MissionRewardRequest(new NetManager.CallBackFunc(RequestBasicMissionResult), GameManager.MissionTable.MISSION_TYPE.BASIC, ref missionList);
			return true;
		} else {
			// When no reward is pending, the mission check is started here and the coroutine shows
			// any newly created missions once the server answers; this is the last link of the
			// chain and returns false.
			MissionManager.Instance.CheckBasicMission();
			StartCoroutine("WaitCreateNewBasicMission");
		}
		
		return false;
	}
	
	/// <summary>
	/// Polls once per frame until the mission manager stops waiting on the server, then shows the
	/// new basic missions and empties the shared list so they are not shown again.
	/// </summary>
	private IEnumerator WaitCreateNewBasicMission() {
		MissionManager missionManager = MissionManager.Instance;
		while (missionManager.IsWaitServerResult())
			yield return null;
		
		List<MissionManager.MyMissionInfo> newMissionList = missionManager.newBasicMissionList;
		if (newMissionList.Count > 0) {
			OpenBasicMissionPopup(ref newMissionList);
			newMissionList.Clear();
		}
	}

	/// <summary>
	/// Matches the specific basic mission by index with state 1 whose reward has not been received;
	/// used both to test for and to pick the mission sent for reward.
	/// </summary>
	private static bool BasicMissionPredicate(MissionManager.MyMissionInfo member) {
		return (member.missionIndex == 1576 && member.missionState == 1 && member.bRewardState == false);
	}

	/// <summary>
	/// The loading panel is closed on both outcomes; on failure nothing else happens and no further
	/// popup is opened.
	/// </summary>
	private void RequestBasicMissionResult(bool success, int value) {
		SceneManager.Instance.CloseBaseLoadingPanel();
		
		if (success) {
			MissionManager missionManager = MissionManager.Instance;
			MissionManager.MyMissionInfo mission = missionManager.basicMissionList.Find(delegate(MissionManager.MyMissionInfo member) { 
				return member.missionIndex == 1576;
			});
			if (mission != null) {
				// Marking the reward as received keeps BasicMissionPredicate from matching this
				// mission again.
				mission.bRewardState = true;
			}
			
			missionManager.SortMissionList();
			OpenBasicMissionRewardPopup(missionManager.rewardPacketItemList);
			// The reward list is passed to the popup and then cleared, so the popup must use its
			// items during OpenPopup.
			missionManager.rewardPacketItemList.Clear();
		}
	}
	
	/// <summary>
	/// Created once and parented to this object at z -20; later calls only reopen it.
	/// </summary>
	private void OpenBasicMissionRewardPopup(List<KeyValuePair<int, int>> rewardList) {
		if (mBasicMissionRewardPopup == null) {
			GameObject basicMissionRewardPrefab = Resource.Load("Prefabs/MainLobby/MissionRewardPopup") as GameObject;
			GameObject panel = Instantiate(basicMissionRewardPrefab) as GameObject;
			Transform panelTransform = panel.transform;
			panelTransform.parent = transform;
			panelTransform.localScale = Vector3.one;
			panelTransform.localRotation = Quaternion.identity;
			panelTransform.localPosition = new Vector3(0f, 0f, -20f);
			
			mBasicMissionRewardPopup = panel.GetComponent<MissionRewardPopup>();
			mBasicMissionRewardPopup.onClickConfirmButton = GameManager.Instance.EnterToMainLobby;
		}
		
		mBasicMissionRewardPopup.OpenPopup(1, rewardList);
	}

	/// <summary>
	/// Requests the player's rank plus or minus 20, clamped to 0 and the member count, along with
	/// the top rankings; for rank 5 of 100 this asks for 0 to 25, for rank 95 it asks for 75 to
	/// 100.
	/// </summary>
	public void FetchDefaultRankings() {
		int myRanking = GameManager.Instance.supercupMyRanking;
		int upper = Mathf.Max(0, myRanking - 20);
		int lower = Mathf.Min(myRanking + 20, (int)GameManager.Instance.supercupTotalMember);
		FetchRangeRankings(upper, lower);
		FetchTopRankings();
	}

	/// <summary>
	/// Clearing the stored last-season rank and rankers keeps the result from being shown again
	/// before the chain continues.
	/// </summary>
	private void OnCloseLastSeasonResult() {
		lastSeasonResultPopup.ClosePopup();
		GameManager.Instance.supercupLastSeasonRanking = 0;
		GameManager.Instance.supercupLastSeasonRankers.Clear();
		
		mWaitingPopup = false;

		CheckPopups();
	}

	/// <summary>
	/// The tutorial property is set to -1 in the request callback whatever the outcome, so
	/// CheckPopups does not restart this tutorial.
	/// </summary>
	private void OnEndTutorial(int sceneNo) {
		SceneManager.Instance.OpenBaseLoadingPanel();
		NetManager.Instance.TutorialRequest(delegate(bool success, int value) {
			TutorialManager.Instance.SetProperty(Tutorial.Category.SUPERCUP, -1);

			SceneManager.Instance.CloseBaseLoadingPanel();

			CheckPopups();
		}, 43);
	}

	/// <summary>
	/// Setting a different tab disables its own button so it cannot be re-pressed, enables the
	/// other one and swaps the tab background sprites and panel visibility. Since mCurrentTab
	/// starts at AllRanking, the enum default, assigning AllRanking before any switch changes
	/// nothing, so the initial panel states come from the scene.
	/// </summary>
	public Tab tab {
		get { return mCurrentTab; }
		set {
			if (value != tab) {
				if (value == Tab.AllRanking) {
					allRankingTab.isEnabled = false;
					allRankingTabBG.spriteName = "GB_Main_left_tab_b_on2";
					allRankingPanel.gameObject.SetActive(true);

					topRankingTab.isEnabled = true;
					topRankingTabBG.spriteName = "GB_Main_left_tab_b_off2";
					topRankingPanel.gameObject.SetActive(false);
				} else {
					topRankingTab.isEnabled = false;
					topRankingTabBG.spriteName = "GB_Main_left_tab_b_on2";
					topRankingPanel.gameObject.SetActive(true);

					allRankingTab.isEnabled = true;
					allRankingTabBG.spriteName = "GB_Main_left_tab_b_off2";
					allRankingPanel.gameObject.SetActive(false);
				}

				mCurrentTab = value;
			}
		}
	}

	/// <summary>
	/// Returns the live array, so callers see and can change the current selection state directly.
	/// </summary>
	public bool[] checkedBoostItems {
		get { return mCheckedBoostItems; }
	}
	
	/// <summary>
	/// Builds the booster slots and ranking rows before Start runs; the row height must be read
	/// after CreateRankingObjects because it comes from the first row.
	/// </summary>
	private void Awake() {
		mInit = true;
		mAddGoldValue = 0;
		mAddCashValue = 0;

		CreateBoosterSlot();
		CreateRankingObjects();
		mRankingItemBaseHeight = mAllRankings[0].size.y;

		mAllRankingScrollOffset = -1;
		mTopRankingScrollOffset = -1;
		
		// Captured once so the price label's tweens can be played by BuyingRandomItemRequest and
		// reset by OnFinishTweenPriceLabel.
		mMovingRandomBoosterLabelTweeners = movingRandomBoostPriceLabel.GetComponents<UITweener>();
	}

	/// <summary>
	/// Spaces the four fixed boosters 125 apart centred on the parent, at x = -187.5, -62.5, 62.5
	/// and 187.5; the two random slots sit 155 lower at x = -62.5 and 62.5. Each button message
	/// targets its own item object. The code list must hold at least four entries.
	/// </summary>
	private void CreateBoosterSlot() {
		GameObject prefab = Resource.Load("Prefabs/SingleLeagueMode/BoostItemObj") as GameObject;
		
		GameManager gameManager = GameManager.Instance;
		int[] codeList = gameManager.battleLeagueBoostItemCodeList;
		for (int i = 0; i < 4; i += 1) {
			GameObject itemObj = Instantiate(prefab) as GameObject;
			Transform itemObjTransform = itemObj.transform;
			itemObjTransform.parent = boosterItemsParent;
			itemObjTransform.localScale = Vector3.one;
			itemObjTransform.localRotation = Quaternion.identity;
			itemObjTransform.localPosition = new Vector3((i - 1.5f) * 125f, 0f, -10f);
			
			UIButtonMessage btnMsg = itemObj.GetComponent<UIButtonMessage>();
			btnMsg.target = itemObj;
			btnMsg.functionName = "onClick";
			
			int itemCode = codeList[i];
			GameManager.ItemBoostCard boostItem = GameManager.Instance.GetItemBoostCard(itemCode);
			
			SingleLeagueBoostItem boostObj = itemObj.GetComponent<SingleLeagueBoostItem>();
			boostObj.SetBoostItem(i, itemCode, boostItem.spriteName, boostItem.price, boostItem.payType, boostItem.maxCount, false, false, OnClickBoostItem);
			mBoosters[i] = boostObj;
		}
		
		for (int i = 0; i < 2; i += 1) {
			GameObject itemObj = Instantiate(prefab) as GameObject;
			Transform itemObjTransform = itemObj.transform;
			itemObjTransform.parent = boosterItemsParent;
			itemObjTransform.localScale = Vector3.one;
			itemObjTransform.localRotation = Quaternion.identity;
			itemObjTransform.localPosition = new Vector3((i - 0.5f) * 125f, -155f, -10f);
			
			UIButtonMessage btnMsg = itemObj.GetComponent<UIButtonMessage>();
			btnMsg.target = itemObj;
			btnMsg.functionName = "onClick";
			
			// Random slots are only stored here; UpdateRandomBoostItem assigns their item data and
			// visibility.
			SingleLeagueBoostItem boostObj = itemObj.GetComponent<SingleLeagueBoostItem>();
			mRandomBoosters[i] = boostObj;
		}
	}
	
	/// <summary>
	/// Creates one row for each panel per iteration, five per panel, stacked downward from y = 157
	/// by the row height; their colliders are disabled and drag input is forwarded to the owning
	/// panel's UIDraggablePanel.
	/// </summary>
	private void CreateRankingObjects() {
		GameObject prefab = Resource.Load("Prefabs/SuperCupLeagueLobby/SuperCupRankingObj") as GameObject;
		for (int i = 0; i < 5; i += 1) {
			for (int j = 0; j < 2; j += 1) {
				GameObject rankingObj = Instantiate(prefab) as GameObject;
				SuperCupRanking rankingComponent = rankingObj.GetComponent<SuperCupRanking>();
				
				UIPanel panel = null;
				if (j == 0) {
					panel = allRankingPanel;
					mAllRankings[i] = rankingComponent;
					
					rankingObj.collider.enabled = false;
					rankingComponent.onClickInfoButton = OnClickAllRankingInfoButton;
					rankingComponent.onClickChallengeButton = OnClickAllRankingChallengeButton;
				} else {
					panel = topRankingPanel;
					mTopRankings[i] = rankingComponent;
					
					rankingObj.collider.enabled = false;
					rankingComponent.onClickInfoButton = OnClickTopRankingInfoButton;
					rankingComponent.onClickChallengeButton = OnClickTopRankingChallengeButton;
				}

				Transform objTransform = rankingObj.transform;
				objTransform.parent = panel.transform;
				objTransform.localScale = Vector3.one;
				objTransform.localRotation = Quaternion.identity;
				objTransform.localPosition = new Vector3(0f, 157f - i * rankingComponent.size.y);
				
				UIDragPanelContents dragPanelContents = rankingObj.GetComponent<UIDragPanelContents>();
				dragPanelContents.draggablePanel = panel.GetComponent<UIDraggablePanel>();
			}
		}
	}

	/// <summary>
	/// CheckPopups runs first so the intro or tutorial can start before the screen content and
	/// ranking fetches are filled in.
	/// </summary>
	private void Start() {
		CheckPopups();
		UpdateMyInfo();
		UpdateRandomBoostItem();
		FetchDefaultRankings();

		// The daily reward popup is closed here and, when later confirmed, clears mWaitingPopup
		// and continues the popup chain.
		dailyRewardPopup.onClickOkButton = ConfirmDailyReward;
		dailyRewardPopup.Close();
		
		// normalPopup may be unassigned in the scene; in that case InstantiateNormalPopup creates
		// it and wires the same close-only handlers on first use.
		if (normalPopup != null) {
			normalPopup.onClickOkButton = delegate(NormalPopup.Button button) {
				normalPopup.ClosePopup();
			};
			
			normalPopup.onClickCancelButton = delegate(NormalPopup.Button button) {
				normalPopup.ClosePopup();
			};
			
			normalPopup.onClickConfirmButton = delegate(NormalPopup.Button button) {
				normalPopup.ClosePopup();
			};
		}
		
		UIDraggablePanel allRankingPanelScrollView = allRankingPanel.GetComponent<UIDraggablePanel>();
		// The position at drag end is remembered so OnAllRankingPanelSpringBack can measure how
		// far the panel sprang back.
		allRankingPanelScrollView.onDragFinished = delegate() {
			mAllRankingPanelDragged = allRankingPanel.transform.localPosition.y;
		};
		allRankingPanelScrollView.onSpringBackFinished = OnAllRankingPanelSpringBack;
	}

	private void ConfirmDailyReward() {
		mWaitingPopup = false;
		dailyRewardPopup.Close();
		CheckPopups();
	}

	/// <summary>
	/// Continues the popup chain directly when there is no last-season rank to show; otherwise the
	/// chain resumes from OnCloseLastSeasonResult.
	/// </summary>
	private void FetchLastSeasonResult(bool success, int value, string messsage) {
		if (success) {
			if (GameManager.Instance.supercupLastSeasonRanking > 0) {
				lastSeasonResultPopup.onClickConfirmButton = OnCloseLastSeasonResult;
				lastSeasonResultPopup.OpenPopup();
			} else {
				mWaitingPopup = false;
				CheckPopups();
			}
		}
	}

	/// <summary>
	/// A spring-back larger than the threshold loads a new range: a negative or zero delta means
	/// the list was pulled past its top, so ranks above the first loaded ranker are fetched; a
	/// positive delta means it was pushed past its bottom, so ranks around the last loaded ranker
	/// are fetched. For a first ranker ranked 41 this requests 20 to 60 and sets mRefreshCount to
	/// 20, the number of rows added above.
	/// </summary>
	private void OnAllRankingPanelSpringBack() {
		if (!mWaitingFetching) {
			float delta = mAllRankingPanelDragged - allRankingPanel.transform.localPosition.y;
			mAllRankingPanelDragged = 0f;
			if (Mathf.Abs(delta) > REFRESH_THRESHOLD) {
				// refresh
				GameManager gm = GameManager.Instance;
				List<RankingManager.SupercupRanker> rankerList = gm.supercupRankerList;
				if (rankerList.Count > 0) {
					if (delta <= 0f) {
						int refreshUpperRanking = rankerList[0].ranking - 1;
						// No fetch happens when the first loaded ranker is already ranked 2 or
						// better.
						if (refreshUpperRanking > 1) {
							int upper = Mathf.Max(0, refreshUpperRanking - 20);
							int lower = Mathf.Min((int)gm.supercupTotalMember, refreshUpperRanking + 20);
							mRefreshCount = refreshUpperRanking - upper;
							FetchRangeRankings(upper, lower);
						}
					} else {
						int refreshUpper = rankerList[rankerList.Count - 1].ranking - 1;
						if (refreshUpper < gm.supercupTotalMember - 1) {
							int upper = Mathf.Max(0, refreshUpper - 20);
							int lower = Mathf.Min((int)gm.supercupTotalMember, refreshUpper + 20);
							// Here the shift is measured from the first loaded ranker to the new
							// range start and comes out negative when the range moves down; for a
							// first ranker ranked 21 and a last ranker ranked 60, upper is 39 and
							// the shift is -19 rows.
							mRefreshCount = rankerList[0].ranking - 1 - upper;
							FetchRangeRankings(upper, lower);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Only the visible tab's rows are refreshed each frame, and each refresh does work only when
	/// the scroll offset has changed.
	/// </summary>
	private void Update() {
		UpdateTime();
		if (tab == Tab.AllRanking) {
			UpdateAllRankings();
		} else if (tab == Tab.TopRanking) {
			UpdateTopRankings();
		}
	}
	
	/// <summary>
	/// Shows the token count and the time until the next token while below the cap of 10; the
	/// countdown is one hour after the last token was created, with negative parts clamped so an
	/// overdue token shows 00:00. For a last token at 10:20:00 and a current time of 10:45:30 the
	/// label reads 34:30.
	/// </summary>
	private void UpdateTime() {
		GameManager gameManager = GameManager.Instance;
		DateTime now = gameManager.GetDateTimeNow();
		TimeSpan timeSpan;

		int tokenCount = gameManager.mySupercupToken;
		if (tokenCount < 10) {
			timeSpan = gameManager.myLastCreateSupercupTokenDate.AddHours(1.0) - now;
			int minute = Mathf.Max(0, timeSpan.Minutes);
			int second = Mathf.Max(0, timeSpan.Seconds);
			
			currentTokenLable.text = tokenCount.ToString();
			tokenChargeTimeLabel.text = string.Format("{0}:{1}", minute.ToString("D02"), second.ToString("D02"));
		} else {
			currentTokenLable.text = "10";
			tokenChargeTimeLabel.text = "00:00";
		}

		// The season is treated as over 14 days after the last-season reward date, or whenever the
		// server flags the ranking clean-up period; the popup is held back while a chained popup
		// or tutorial is active.
		timeSpan = gameManager.supercupLastSeasonRewardReceivedDate.AddDays(14.0) - now;
		if (gameManager.isSupercupRankingCleaningTime || timeSpan.Ticks < 0L) {
			if (!mWaitingPopup && !TutorialManager.Instance.isRunning()) {
				OpenSeasonEndPopup();
			}
		}
		
		// timeSpan still holds the season remainder here, so within its last hour the rest-time
		// widget is refreshed every frame.
		if (timeSpan.TotalHours < 1.0) {
			SetRestTime(gameManager.supercupRestTime);
		}
	}

	/// <summary>
	/// Converts the panel's scroll position to the list index of the top visible row by truncating
	/// position divided by row height, then fills the five recycled rows with rankers at that index
	/// and the four after it. For a row height of 80 and a panel y of 250 the offset is 3, so rows
	/// show indices 3 to 7, each placed at 157 - index * 80 so it moves with the content. A
	/// negative offset, when the list is pulled above its top, leaves the rows unchanged.
	/// </summary>
	private void UpdateAllRankings() {
		float posY = allRankingPanel.transform.localPosition.y;
		int refreshOffset = (int)(posY / mRankingItemBaseHeight);
		if (refreshOffset < 0) {
			return;
		}
		refreshOffset = Mathf.Abs(refreshOffset);
		if (refreshOffset != mAllRankingScrollOffset) {
			List<RankingManager.SupercupRanker> rankerList = GameManager.Instance.supercupRankerList;
			int count = rankerList.Count;
			
			// 스크롤 시 밀려난 인원들 프로필 메모리 정리
			int minUserIndex = refreshOffset - 6;
			int maxUserIndex = refreshOffset + 4 + 6;
			for (int i = 0; i < count; i += 1) {
				if (i < minUserIndex || i > maxUserIndex) {
					rankerList[i].profileTexture = null;
				}
			}
			
			mAllRankingScrollOffset = refreshOffset;

			int contenderTopRanking = GameManager.Instance.supercupContenderTopRanking;
			int contdenerBottomRanking = GameManager.Instance.supercupContenderBottomRanking;
			for (int i = 0; i < 5; i += 1) {
				SuperCupRanking rankingComponent = mAllRankings[i];
				if (i + refreshOffset < count) {
					int userIndex = i + refreshOffset;
					RankingManager.SupercupRanker ranker = rankerList[userIndex];
					
					rankingComponent.gameObject.SetActive(true);
					rankingComponent.cachedTransform.localPosition = new Vector3(0f, 157f - (userIndex * mRankingItemBaseHeight));
					
					rankingComponent.ranking = ranker.ranking;
					rankingComponent.userId = ranker.userId;
					rankingComponent.teamName = ranker.nickName;
					rankingComponent.emblemIndex = ranker.emblemIndex;
					rankingComponent.rankClass = ranker.rankClass;
					rankingComponent.teamPower = ranker.teamPower;
					rankingComponent.winCount = ranker.dailyWinCount;
					rankingComponent.winPoint = ranker.winPoint;
					rankingComponent.isPlayer = (ranker.userId == KakaoManager.Instance.myUserId);
					// A ranker can be challenged only when their rank lies inside the server-given
					// contender range, both ends inclusive.
					rankingComponent.isChallengable = (contenderTopRanking <= ranker.ranking && ranker.ranking <= contdenerBottomRanking);
					
					// A cached texture is reused; otherwise the default picture is shown and a
					// load is started only for public profiles with a URL, keyed with the "all_"
					// prefix so it does not collide with top-list loads.
					if (ranker.profileTexture != null) {
						rankingComponent.profileTexture.mainTexture = ranker.profileTexture;
					} else {
						rankingComponent.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
						if (ranker.publicImage && !string.IsNullOrEmpty(ranker.profileUrl)) {
							rankingComponent.SetProfileTexture(ranker.decodedProfileUrl, "all_" + rankingComponent.userId);
						}
					}
				} else {
					// Rows beyond the end of the list are hidden and parked at the first row's
					// position.
					rankingComponent.gameObject.SetActive(false);
					rankingComponent.cachedTransform.localPosition = new Vector3(0f, 157f);
				}
			}
			
			// Refreshing the panel makes it pick up the moved and re-enabled rows.
			allRankingPanel.Refresh();
		}
	}

	/// <summary>
	/// Same row recycling as UpdateAllRankings, but over the top-ranking list and its own scroll
	/// offset, with profile loads keyed by "top_".
	/// </summary>
	private void UpdateTopRankings() {
		float posY = topRankingPanel.transform.localPosition.y;
		int refreshOffset = (int)(posY / mRankingItemBaseHeight);
		if (refreshOffset < 0) {
			return;
		}
		refreshOffset = Mathf.Abs(refreshOffset);
		if (refreshOffset != mTopRankingScrollOffset) {
			List<RankingManager.SupercupRanker> rankerList = GameManager.Instance.supercupTopRankerList;
			int count = rankerList.Count;
			
			// 스크롤 시 밀려난 인원들 프로필 메모리 정리
			int minUserIndex = refreshOffset - 6;
			int maxUserIndex = refreshOffset + 4 + 6;
			for (int i = 0; i < count; i += 1) {
				if (i < minUserIndex || i > maxUserIndex) {
					rankerList[i].profileTexture = null;
				}
			}
			
			mTopRankingScrollOffset = refreshOffset;

			int contenderTopRanking = GameManager.Instance.supercupContenderTopRanking;
			int contdenerBottomRanking = GameManager.Instance.supercupContenderBottomRanking;

			for (int i = 0; i < 5; i += 1) {
				SuperCupRanking rankingComponent = mTopRankings[i];
				if (i + refreshOffset < count) {
					int userIndex = i + refreshOffset;
					RankingManager.SupercupRanker ranker = rankerList[userIndex];
					
					rankingComponent.gameObject.SetActive(true);
					rankingComponent.cachedTransform.localPosition = new Vector3(0f, 157f - (userIndex * mRankingItemBaseHeight));
					
					rankingComponent.ranking = ranker.ranking;
					rankingComponent.userId = ranker.userId;
					rankingComponent.teamName = ranker.nickName;
					rankingComponent.emblemIndex = ranker.emblemIndex;
					rankingComponent.rankClass = ranker.rankClass;
					rankingComponent.teamPower = ranker.teamPower;
					rankingComponent.winCount = ranker.dailyWinCount;
					rankingComponent.winPoint = ranker.winPoint;
					rankingComponent.isPlayer = (ranker.userId == KakaoManager.Instance.myUserId);
					rankingComponent.isChallengable = (contenderTopRanking <= ranker.ranking && ranker.ranking <= contdenerBottomRanking);
					
					if (ranker.profileTexture != null) {
						rankingComponent.profileTexture.mainTexture = ranker.profileTexture;
					} else {
						rankingComponent.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
						if (ranker.publicImage && !string.IsNullOrEmpty(ranker.profileUrl)) {
							rankingComponent.SetProfileTexture(ranker.decodedProfileUrl, "top_" + rankingComponent.userId);
						}
					}
				} else {
					rankingComponent.gameObject.SetActive(false);
					rankingComponent.cachedTransform.localPosition = new Vector3(0f, 157f);
				}
			}
			
			topRankingPanel.Refresh();
		}
	}

	/// <summary>
	/// Fills the player's own summary once from GameManager: team power below 1000 gets the
	/// question-mark icon and white text, otherwise the master icon and light blue text. The
	/// profile picture arrives asynchronously through OnLoadTextureComplete.
	/// </summary>
	private void UpdateMyInfo() {
		GameManager gameManager = GameManager.Instance;

		teamNameLabel.text = gameManager.myTeamName;
		
		int power = gameManager.GetMyTeamPower();
		if (power < 1000) {
			teamPowerSprite.spriteName = "TeamManager_team_power_Question";
			teamPowerLabel.color = Color.white;
		} else {
			teamPowerSprite.spriteName = "main_right_TeamPower_Master";
			teamPowerLabel.color = new Color32(146, 226, 251, 255);
		}
		teamPowerSprite.MakePixelPerfect();
		teamPowerLabel.text = power.ToString();

		winLabel.text = gameManager.supercupMyWinCount.ToString();
		drawLabel.text = gameManager.supercupMyDrawCount.ToString();
		loseLabel.text = gameManager.supercupMyLoseCount.ToString();
		
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, OnLoadTextureComplete, "my");
		
		int emblemIndex = gameManager.myEmblem.v;
		GameManager.Emblem emblem = gameManager.GetEmblemTable(emblemIndex);
		emblemSprite.spriteName = string.Format("emblem_{0}", emblem.sprite_number);
		
		SetRanking(gameManager.supercupMyRanking, gameManager.supercupMyRankingRate);
		SetRestTime(gameManager.supercupRestTime);
	}
	
	/// <summary>
	/// The rate is drawn as three digit sprites with one decimal, truncated rather than rounded:
	/// 37.25 becomes 372 and shows 37.2; 5.6 becomes 56 and shows 5.6 with the tens sprite hidden;
	/// 100 or more shows 100 with the decimal comma hidden.
	/// </summary>
	private void SetRanking(int ranking, float rankingRate) {
		// A negative rank is displayed as 1.
		rankingLabel.text = string.Format("{0}위", ranking < 0 ? 1 : ranking);

		int rankingRateValue;
		if (rankingRate >= 100f) {
			rankingRateCommaSprite.enabled = false;
			rankingRateSprites[2].enabled = true;
			
			rankingRateValue = 100;
		} else {
			rankingRateCommaSprite.enabled = true;
			rankingRateSprites[2].enabled = (rankingRate >= 10f);
			
			rankingRateValue = (int)(rankingRate * 10f);
		}

		// Each pass writes the lowest remaining digit and then drops it, so sprite 0 gets the
		// tenths (or units for 100) and sprite 2 the highest digit.
		for (int i = 0; i < 3; i += 1) {
			UISprite rankingRateNumberSprite = rankingRateSprites[i];
			rankingRateNumberSprite.spriteName = string.Format("GB_Main_num{0}", rankingRateValue % 10);
			rankingRateNumberSprite.MakePixelPerfect();
			
			rankingRateValue /= 10;
		}
	}

	/// <summary>
	/// Picks the largest non-zero unit among days, hours and minutes; for 2 days 5 hours only "2"
	/// with the day unit is shown, and for 3 hours 40 minutes "3" with the hour unit. The hour
	/// layout moves the number 24 units left.
	/// </summary>
	private void SetRestTime(TimeSpan restTime) {
		string unitKey;
		Vector3 adjustPos = Vector3.zero;
		if (restTime.Days > 0) {
			unitKey = "GB_Main_LeagueFinal_String01";
			
			SetDeadlineNumber(restTime.Days);
		} else if (restTime.Hours > 0) {
			unitKey = "GB_Main_LeagueFinal_String02";
			SetDeadlineNumber(restTime.Hours);
			adjustPos.x = -24f;
		} else {
			unitKey = "GB_Main_LeagueFinal_String03";
			SetDeadlineNumber(restTime.Minutes);
		}
		
		deadlineNumber.localPosition = adjustPos;
		deadlineUnitSprite.spriteName = unitKey;
		deadlineUnitSprite.MakePixelPerfect();
	}

	/// <summary>
	/// Hides both digit sprites, then writes digits from least significant upward; the do-while
	/// shows a single "0" for zero. For 17, sprite 0 shows 7 and sprite 1 shows 1.
	/// </summary>
	private void SetDeadlineNumber(int number) {
		foreach (UISprite spr in deadlineNumberSprite) {
			spr.enabled = false;
		}	

		int i = 0;
		do {
			UISprite numberSprite = deadlineNumberSprite[i];
			numberSprite.enabled = true;
			
			numberSprite.spriteName = string.Format("GB_Main_LeagueFinal_Count{0}", number % 10);
			numberSprite.MakePixelPerfect();
			
			number /= 10;
			
			i += 1;
		} while (number > 0);
	}
	
	/// <summary>
	/// An item code of 0 hides that random slot; otherwise the slot is configured as item index 4
	/// or 5 with the flags differing from the fixed boosters. ShowJustBoostItem is called for both
	/// slots either way.
	/// </summary>
	private void UpdateRandomBoostItem() {
		GameManager gameManager = GameManager.Instance;
		int[] itemList = gameManager.myBattleLeagueRandomItem;
		for (int i = 0; i < 2; i += 1) {
			int itemCode = itemList[i];
			SingleLeagueBoostItem randomBoosterObj = mRandomBoosters[i];
			if (itemCode == 0) {
				randomBoosterObj.gameObject.SetActive(false);
			} else {
				randomBoosterObj.gameObject.SetActive(true);
				GameManager.ItemBoostCard boostItem = gameManager.GetItemBoostCard(itemCode);
				if (boostItem != null) {
					randomBoosterObj.SetBoostItem(4 + i, itemCode, boostItem.spriteName, boostItem.price, boostItem.payType, boostItem.maxCount, false, true, OnClickBoostItem);
				}
			}
			randomBoosterObj.ShowJustBoostItem(true);
		}
	}

	/// <summary>
	/// Uses the inspector-assigned popup if present; otherwise creates it once under this object's
	/// parent at z 400 and keeps it for later calls.
	/// </summary>
	private void OpenChargeCashPopup() {
		if (chargeCashPopup == null) {
			GameObject chargeCashPopupPrefab = Resource.Load("Prefabs/CommonPopup/ChargeCashPopupPanel") as GameObject;
			GameObject chargeCashPopupObj = Instantiate(chargeCashPopupPrefab) as GameObject;
			Transform chargeCashPopupTransform = chargeCashPopupObj.transform;
			chargeCashPopupTransform.parent = transform.parent;
			chargeCashPopupTransform.localScale = Vector3.one;
			chargeCashPopupTransform.localRotation = Quaternion.identity;
			chargeCashPopupTransform.localPosition = new Vector3(0f, 0f, 400f);
			
			chargeCashPopup = chargeCashPopupObj.GetComponent<ChargeCashPopup>();
		}
		
		chargeCashPopup.OpenPopup();
	}

	/// <summary>
	/// Same lazy creation as OpenChargeCashPopup, for the gold charge popup.
	/// </summary>
	private void OpenChargeGoldPopup() {
		if (chargeGoldPopup == null) {
			GameObject chargeGoldPopupPrefab = Resource.Load("Prefabs/CommonPopup/ChargeGoldPopupPanel") as GameObject;
			GameObject chargeGoldPopupObj = Instantiate(chargeGoldPopupPrefab) as GameObject;
			Transform chargeGoldPopupTransform = chargeGoldPopupObj.transform;
			chargeGoldPopupTransform.parent = transform.parent;
			chargeGoldPopupTransform.localScale = Vector3.one;
			chargeGoldPopupTransform.localRotation = Quaternion.identity;
			chargeGoldPopupTransform.localPosition = new Vector3(0f, 0f, 400f);
			
			chargeGoldPopup = chargeGoldPopupObj.GetComponent<ChargeGoldPopup>();
		}
		
		chargeGoldPopup.OpenPopup();
	}

	/// <summary>
	/// Only the "my" key from UpdateMyInfo is handled; the base sprite is hidden once the player's
	/// picture has loaded.
	/// </summary>
	private void OnLoadTextureComplete(string param, Texture2D texture) {
		if (param == "my") {
			portraitTexture.mainTexture = texture;
			portraitBaseSprite.enabled = false;
		}
	}
	
	/// <summary>
	/// Created once under this object's parent at z 500 and only re-activated on later clicks.
	/// </summary>
	private void OnClickRewardButton() {
		if (mRewardPopup == null) {
			GameObject prefab = Resource.Load("Prefabs/BattleLeagueMode/SuperCupRewardPanel") as GameObject;
			mRewardPopup = Instantiate(prefab) as GameObject;
			Transform obj = mRewardPopup.transform;
			obj.parent = transform.parent;
			obj.localScale = Vector3.one;
			obj.localRotation = Quaternion.identity;
			obj.localPosition = new Vector3(0f, 0f, 500f);
		}
		mRewardPopup.SetActive(true);
	}

	private void OnClickTacticsButton() {
		tacticPanel.OpenTacticsPanel(false);
	}
	
	/// <summary>
	/// The game history is requested only until it has been received; the record popup opens only
	/// on a successful request, while the loading panel closes either way.
	/// </summary>
	private void OnClickRecordButton() {
		GameManager gm = GameManager.Instance;
		if (gm.supercupHistoryReceived == false) {
			SceneManager.Instance.OpenBaseLoadingPanel();
			NetManager.Instance.SupercupHistroyRequest(delegate(bool success, int value) {
				if (success) {
					gameRecordPopup.OpenPopup();
				}
				SceneManager.Instance.CloseBaseLoadingPanel();
			});
		} else {
			gameRecordPopup.OpenPopup();
		}
	}

	private void OnClickAllRankingTab() {
		tab = Tab.AllRanking;
	}
	
	private void OnClickTopRankingTab() {
		tab = Tab.TopRanking;
	}

	/// <summary>
	/// Affordability counts boosters already selected: with 1000 gold and a selected 300-gold
	/// booster, 700 is compared with the random booster price.
	/// </summary>
	private void OnClickRotteryButton() {
		GameManager gameManager = GameManager.Instance;
		if (gameManager.myGold + mAddGoldValue < gameManager.battleLeagueRandomBoostItemPrice) {
			OpenChargeGoldPopup();
		} else {
			OpenBuyRandomBoostPopup();
		}
	}

	/// <summary>
	/// Creates the two roulette effect objects and the purchase popup once; if the effect prefab
	/// fails to load the effects stay null and are passed as null. The moving price label is set to
	/// the negative price before the popup opens so BuyingRandomItemRequest can animate it.
	/// </summary>
	public void OpenBuyRandomBoostPopup() {
		GameManager gm = GameManager.Instance;
		
		if (mRandomBoosterEffect0 == null)
		{
			GameObject effectItem = Resource.Load("Graphic/Effect/Prefab/Booster_Rouletteitem") as GameObject;
			
			if (effectItem != null)
			{
				mRandomBoosterEffect0 = GameObject.Instantiate(effectItem) as GameObject;
				mRandomBoosterEffect0.transform.parent = transform.parent;
				mRandomBoosterEffect0.transform.localPosition = new Vector3(304.5517f, -138.2606f, 0f);
				mRandomBoosterEffect0.transform.localScale = Vector3.one;
				mRandomBoosterEffect0.transform.localRotation = Quaternion.identity;
				mRandomBoosterEffect0.SetActive(false);
				
				mRandomBoosterEffect1 = GameObject.Instantiate(effectItem) as GameObject;
				mRandomBoosterEffect1.transform.parent = transform.parent;
				mRandomBoosterEffect1.transform.localPosition = new Vector3(428.5995f, -138.2606f, 0f);
				mRandomBoosterEffect1.transform.localScale = Vector3.one;
				mRandomBoosterEffect1.transform.localRotation = Quaternion.identity;
				mRandomBoosterEffect1.SetActive(false);
			}
		}
		
		if (mBuyRandomBoostPopup == null)
		{
			GameObject buyRandomBoostPopupPrefab = Resource.Load("Prefabs/CommonPopup/BuyRandomBoostPopupPanel") as GameObject;
			GameObject buyRandomBoostPopupObj = Instantiate(buyRandomBoostPopupPrefab) as GameObject;
			Transform buyRandomBoostPopupTransform = buyRandomBoostPopupObj.transform;
			buyRandomBoostPopupTransform.parent = transform.parent;
			buyRandomBoostPopupTransform.localScale = Vector3.one;
			buyRandomBoostPopupTransform.localRotation = Quaternion.identity;
			buyRandomBoostPopupTransform.localPosition = new Vector3(0f, 0f, 400f);
			
			mBuyRandomBoostPopup = buyRandomBoostPopupObj.GetComponent<BuyRandomBoostPopup>();
			
			mBuyRandomBoostPopup.ClickCancel();
		}

		int itemPrice = GameManager.Instance.battleLeagueRandomBoostItemPrice;
		movingRandomBoostPriceLabel.text = string.Format("-{0}", itemPrice);
		mBuyRandomBoostPopup.OpenPopup(itemPrice, BuyingRandomItemRequest, BuyingRandItemResult, mRandomBoosterEffect0, mRandomBoosterEffect1);
	}

	/// <summary>
	/// Invoked by the purchase popup when buying starts; shows the moving price label and plays its
	/// tweens forward.
	/// </summary>
	private void BuyingRandomItemRequest() {
		movingRandomBoostPriceLabel.enabled = true;
		foreach (UITweener tweener in mMovingRandomBoosterLabelTweeners) {
			tweener.Play(true);
		}
	}
	
	/// <summary>
	/// Invoked when the purchase result arrives: refreshes the two random slots from GameManager
	/// and the currency top bar.
	/// </summary>
	private void BuyingRandItemResult() {
		UpdateRandomBoostItem();
		GameManager.Instance.UpdateTopBar();
	}

	/// <summary>
	/// Fallback creation of the shared confirmation popup at z 300; its OK button message is
	/// pointed at the popup object itself and all three buttons default to just closing it.
	/// </summary>
	private void InstantiateNormalPopup() {
		GameObject normalPopupPrefab = Resource.Load("Prefabs/CommonPopup/NormalPopup") as GameObject;
		GameObject normalPopupObj = Instantiate(normalPopupPrefab) as GameObject;
		Transform normalPopupTransform = normalPopupObj.transform;
		normalPopupTransform.parent = transform.parent;
		normalPopupTransform.localScale = Vector3.one;
		normalPopupTransform.localRotation = Quaternion.identity;
		normalPopupTransform.localPosition = new Vector3(0f, 0f, 300f);
		UIButtonMessage okButtonBtnMsg = normalPopupTransform.Find("OkButton").GetComponent<UIButtonMessage>();
		okButtonBtnMsg.target = normalPopupObj;
		okButtonBtnMsg.functionName = "OnClickOkButton";
		
		normalPopup = normalPopupObj.GetComponent<NormalPopup>();
		normalPopup.onClickOkButton = delegate(NormalPopup.Button button) {
			normalPopup.ClosePopup();
		};
		normalPopup.onClickCancelButton = delegate(NormalPopup.Button button) {
			normalPopup.ClosePopup();
		};
		normalPopup.onClickConfirmButton = delegate(NormalPopup.Button button) {
			normalPopup.ClosePopup();
		};
	}
	
	/// <summary>
	/// Shows the maintenance notice with only an OK button, which closes it.
	/// </summary>
	private void OpenMaintenancePopup() {
		if (normalPopup == null) {
			InstantiateNormalPopup();
		}
		normalPopup.buttonsStyle = NormalPopup.ButtonsStyle.Ok;
		normalPopup.innerBody = NormalPopup.InnerBody.Top;
		normalPopup.label1.text = "잠시 후 [477A1C]랭킹 초기화[-]가 진행됩니다.";
		normalPopup.label2.text = "11시 50분~12시 10분까지는\n경기 진행이 불가능합니다.";
		normalPopup.OpenPopup();
	}

	/// <summary>
	/// The OK handler assigned here replaces the close-only handler on the shared popup and sends
	/// the player to the main lobby.
	/// </summary>
	private void OpenSeasonEndPopup() {
		if (normalPopup == null) {
			InstantiateNormalPopup();
		}
		normalPopup.buttonsStyle = NormalPopup.ButtonsStyle.Ok;
		normalPopup.innerBody = NormalPopup.InnerBody.Center;
		normalPopup.onClickOkButton = delegate(NormalPopup.Button button) {
			GameManager.Instance.EnterToMainLobby();
		};
		normalPopup.OpenPopup("23시 50분 ~ 12시 10분까지는\n슈퍼컵 초기화 시간 입니다.\n\n메인 로비로 돌아갑니다.", string.Empty);
	}

	/// <summary>
	/// On confirm, starts the challenge when the player has at least 5 cash, otherwise opens the
	/// cash charge popup; the popup closes in both cases. The handler stays assigned to the shared
	/// popup's confirm button afterward.
	/// </summary>
	private void OpenChallengeByCashPopup(bool contender, string userId) {
		if (normalPopup == null) {
			InstantiateNormalPopup();
		}
		normalPopup.buttonsStyle = NormalPopup.ButtonsStyle.ConfirmCancel;
		normalPopup.innerBody = NormalPopup.InnerBody.Center;
		normalPopup.onClickConfirmButton = delegate(NormalPopup.Button button) {
			if (GameManager.Instance.myCash >= 5) {
				OpenStartPopup(contender, userId);
			} else {
				OpenChargeCashPopup();
			}
			normalPopup.ClosePopup();
		};
		normalPopup.OpenPopup("도전 가능 횟수를 모두 사용하셨습니다.\n[477A1C]차구볼 5개[-]를 사용하여 도전하시겠습니까?", string.Empty);
	}

	/// <summary>
	/// A contender challenge uses the server-picked top contender; any other challenge looks the
	/// user up in the range list first and then in the top list. Nothing opens if the ranker is not
	/// found.
	/// </summary>
	private void OpenStartPopup(bool contender, string userId) {
		GameManager gm = GameManager.Instance;
		RankingManager.SupercupRanker ranker = null;
		if (!contender) {
			ranker = gm.supercupRankerList.Find(delegate(RankingManager.SupercupRanker member) {
				return (member.userId == userId);
			});
			if (ranker == null) {
				ranker = gm.supercupTopRankerList.Find(delegate(RankingManager.SupercupRanker member) {
					return (member.userId == userId);				
				});
			}
		} else {
			ranker = gm.supercupTopContender;
		}
		
		if (ranker != null) {
			// The second argument is true here for challenges; the info buttons pass false.
			startPopup.OpenPopup(ranker, true);
		}
	}
	
	/// <summary>
	/// Created once under this object's parent at z 300 and reused.
	/// </summary>
	private void OpenOverCostPopup()
	{
		if (mOverCostPopup == null)
		{
			GameObject overCostPopupPrefab = Resource.Load("Prefabs/CommonPopup/OverCostPopup") as GameObject;
			GameObject overCostPopupObj = Instantiate(overCostPopupPrefab) as GameObject;
			Transform overCostPopupTransform = overCostPopupObj.transform;
			overCostPopupTransform.parent = transform.parent;
			overCostPopupTransform.localScale = Vector3.one;
			overCostPopupTransform.localRotation = Quaternion.identity;
			overCostPopupTransform.localPosition = new Vector3(0f, 0f, 300f);
			
			mOverCostPopup = overCostPopupObj.GetComponent<OverCostPopup>();
		}
		
		mOverCostPopup.OpenPopup();
	}

	/// <summary>
	/// Returns false after showing a popup when play is blocked. Times are packed as HHMMSS, so
	/// 23:52:10 becomes 235210; play is blocked from Sunday 23:50:00 through Monday 00:10:00, and
	/// also when the current team's total cost exceeds the limit.
	/// </summary>
	private bool CheckMaintenanceAndCost() {
		GameManager gameManager = GameManager.Instance;
		DateTime now = gameManager.GetDateTimeNow();
		int currentTime = now.Hour * 10000 + now.Minute * 100 + now.Second;
		if ((now.DayOfWeek == DayOfWeek.Sunday && currentTime >= 235000) || (now.DayOfWeek == DayOfWeek.Monday && currentTime <= 1000)) {
			OpenMaintenancePopup();
			
			return false;
		}
		if (gameManager.GetCurrentMyPlayerTotalCost() > gameManager.myLimitCost) {
			OpenOverCostPopup();
			
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Asks the server for the opponent at the top of the contender range; if that is the player's
	/// own rank, the next rank down is used, and if the player is already last there is no
	/// opponent.
	/// </summary>
	private void OnClickStartButton()
	{
		if (CheckMaintenanceAndCost() == false) {
			return;
		}
		
		GameManager gm = GameManager.Instance;
		int opponentIndex = gm.supercupContenderTopRanking;
		if (opponentIndex == (int)gm.supercupMyRanking) {
			if (opponentIndex >= (int)gm.supercupTotalMember) {
				normalPopup.innerBody = NormalPopup.InnerBody.Center;
				normalPopup.buttonsStyle = NormalPopup.ButtonsStyle.Ok;
				normalPopup.OpenPopup("대전할 수 있는 상대가 없습니다.", string.Empty);
				return;
			} else {
				opponentIndex += 1;
			}
		}
		
		// The start button stays disabled until SupercupContenderResult finishes, which prevents
		// overlapping contender requests.
		gameStartButton.isEnabled = false;
		SceneManager.Instance.OpenBaseLoadingPanel();

		// 자신보다 상위 랭킹을 받아옴
		RankingManager.Instance.FetchSupercupTopContender(SupercupContenderResult, opponentIndex);
	}

	private void SupercupContenderResult(bool success, int value, string message) {
		if (success) {
			RankingManager.SupercupRanker ranker = GameManager.Instance.supercupTopContender;

			// If the server returns the player as the contender, their own rank is updated and the
			// fetch is retried for the rank directly above, or directly below for rank 1. With no
			// such rank, the search stops.
			if (ranker.userId == KakaoManager.Instance.myUserId) {
				GameManager.Instance.supercupMyRanking.v = ranker.ranking;
				
				int opponentIndex = ranker.ranking > 1 ? ranker.ranking - 1 : ranker.ranking + 1;
				if (opponentIndex > (int)GameManager.Instance.supercupTotalMember) {
					SceneManager.Instance.CloseBaseLoadingPanel();
					gameStartButton.isEnabled = true;
					normalPopup.innerBody = NormalPopup.InnerBody.Center;
					normalPopup.buttonsStyle = NormalPopup.ButtonsStyle.Ok;
					normalPopup.OpenPopup("대전할 수 있는 상대가 없습니다.", string.Empty);
					return;
				}
				RankingManager.Instance.FetchSupercupTopContender(SupercupContenderResult, opponentIndex);
			} else {
				// Without a token the challenge needs cash, so the cash confirmation is shown
				// instead of the start popup.
				if (GameManager.Instance.mySupercupToken < 1) {
					OpenChallengeByCashPopup(true, ranker.userId);
				} else {
					OpenStartPopup(true, ranker.userId);
				}
				SceneManager.Instance.CloseBaseLoadingPanel();
				gameStartButton.isEnabled = true;
			}
		} else {
			SceneManager.Instance.CloseBaseLoadingPanel();
			gameStartButton.isEnabled = true;
		}
	}

	private void OnClickShopButton() {
		GameManager gm = GameManager.Instance;
		gm.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
		gm.EnterShop();
	}
	
	private void OnClickTeamButton() {
		GameManager.Instance.EnterToTeamManagingScene();
	}

	/// <summary>
	/// For the four fixed boosters, selecting reserves the price against the pending gold or cash
	/// and deselecting releases it; a selection the player cannot afford is turned back off and the
	/// matching charge popup opens. With 500 gold and 300 already reserved, a 250-gold booster is
	/// rejected since 200 is less than 250. Random boosters, indices 4 and 5, skip both the payment
	/// and the checked array. The top bar is refreshed and the explanation tooltip opens on every
	/// click.
	/// </summary>
	private void OnClickBoostItem(int index, bool bSelect, int itemPrice, int itemPayType, int itemCode, SingleLeagueBoostItem boostItem) {
		SoundManager.Instance.PlaySound(1022);
		
		GameManager gameManager = GameManager.Instance;
		if (index >= 0 && index < 4) {
			if (itemPayType == (int)PriceType.GOLD) {
				if (bSelect) {
					if (gameManager.myGold + mAddGoldValue < itemPrice) {
						bSelect = false;
						OpenChargeGoldPopup();
					} else {
						mAddGoldValue -= itemPrice;
					}
				} else {
					mAddGoldValue += itemPrice;
				}
			} else if (itemPayType == (int)PriceType.CASH) {
				if (bSelect) {
					if (GameManager.Instance.myCash + mAddCashValue < itemPrice) {
						bSelect = false;
						OpenChargeCashPopup();
					} else {
						mAddCashValue -= itemPrice;
					}
				} else {
					mAddCashValue += itemPrice;
				}
			}
		}
		
		boostItem.SetSelectValue(bSelect);
		if (index >= 0 && index < mCheckedBoostItems.Length) {
			mCheckedBoostItems[index] = bSelect;
		}

		gameManager.SetTopBarAddGold(mAddGoldValue);
		gameManager.SetTopBarAddCash(mAddCashValue);
		gameManager.UpdateTopBar();
		
		OpenBoosterTootip(itemCode, index);
	}

	/// <summary>
	/// Created once under this object's parent at z 550 and reused for every booster.
	/// </summary>
	private void OpenBoosterTootip(int itemCode, int index) {
		if (mBoosterTooltip == null) {
			GameObject itemTooltipPrefab = Resource.Load("Prefabs/CommonPopup/BoostItemExplainPanel") as GameObject;
			GameObject itemTooltipObj = Instantiate(itemTooltipPrefab) as GameObject;
			
			Transform itemTooltipTransform = itemTooltipObj.transform;
			itemTooltipTransform.parent = transform.parent;
			itemTooltipTransform.localScale = Vector3.one;
			itemTooltipTransform.localRotation = Quaternion.identity;
			itemTooltipTransform.localPosition = new Vector3(0f, 0f, 550f);
			
			mBoosterTooltip = itemTooltipObj.GetComponent<BoostItemExplainPopup>();
		}
		
		mBoosterTooltip.OpenPopup(itemCode, index);
	}

	/// <summary>
	/// Returns the moving price label to its state before BuyingRandomItemRequest: tweens reset and
	/// the label hidden.
	/// </summary>
	private void OnFinishTweenPriceLabel() {
		foreach (UITweener tweener in mMovingRandomBoosterLabelTweeners) {
			tweener.Reset();
		}
		movingRandomBoostPriceLabel.enabled = false;
	}
	
	/// <summary>
	/// Opens the start popup in view-only mode for a ranker in the range list.
	/// </summary>
	private void OnClickAllRankingInfoButton(int ranking, string userId) {
		RankingManager.SupercupRanker ranker = GameManager.Instance.supercupRankerList.Find(delegate(RankingManager.SupercupRanker member) {
			return (member.userId == userId);
		});
		if (ranker != null) {
			startPopup.OpenPopup(ranker, false);
		}
	}

	/// <summary>
	/// Zero tokens routes the challenge through the cash confirmation; otherwise the start popup
	/// opens directly.
	/// </summary>
	private void OnClickAllRankingChallengeButton(int ranking, string userId) {
		if (CheckMaintenanceAndCost() == false) {
			return;
		}
		
		if (GameManager.Instance.mySupercupToken <= 0) {
			OpenChallengeByCashPopup(false, userId);
		} else {
			OpenStartPopup(false, userId);
		}
	}
	
	private void OnClickTopRankingInfoButton(int ranking, string userId) {
		RankingManager.SupercupRanker ranker = GameManager.Instance.supercupTopRankerList.Find(delegate(RankingManager.SupercupRanker member) {
			return (member.userId == userId);
		});
		if (ranker != null) {
			startPopup.OpenPopup(ranker, false);
		}
	}

	private void OnClickTopRankingChallengeButton(int ranking, string userId) {
		if (CheckMaintenanceAndCost() == false) {
			return;
		}
		
		if (GameManager.Instance.mySupercupToken <= 0) {
			OpenChallengeByCashPopup(false, userId);
		} else {
			OpenStartPopup(false, userId);
		}
	}
	
	/// <summary>
	/// Created once under this object's parent at z 500; its button message calls
	/// OnClickIntroCloseButton on this component.
	/// </summary>
	private void OpenIntroPanel() {
		if (mIntroPopup == null) {
			GameObject prefab = Resource.Load("Prefabs/SuperCupLeagueLobby/SuperCupIntroPopup") as GameObject;
			mIntroPopup = Instantiate(prefab) as GameObject;
			Transform obj = mIntroPopup.transform;
			obj.parent = transform.parent;
			obj.localScale = Vector3.one;
			obj.localRotation = Quaternion.identity;
			obj.localPosition = new Vector3(0f, 0f, 500f);
			
			UIButtonMessage btnMsg = mIntroPopup.GetComponentInChildren<UIButtonMessage>();
			btnMsg.target = gameObject;
			btnMsg.functionName = "OnClickIntroCloseButton";
		}
		mIntroPopup.SetActive(true);
	}

	/// <summary>
	/// Storing the flag before re-entering CheckPopups keeps the intro from opening again for this
	/// team name.
	/// </summary>
	private void OnClickIntroCloseButton() {
		PlayerPrefs.SetInt("#" + GameManager.Instance.myTeamName + "?supercupintro", 1);
		mIntroPopup.SetActive(false);
		
		mWaitingPopup = false;
		
		CheckPopups();
	}
	
	/// <summary>
	/// Only the all-ranking panel is fetched by range; its drag effect is reduced to Momentum while
	/// the request is pending and restored to MomentumAndSpring by the result handler.
	/// </summary>
	private void FetchRangeRankings(int upper, int lower) {
		mWaitingFetching = true;
		
		SceneManager.Instance.OpenBaseLoadingPanel();
		allRankingPanel.GetComponent<UIDraggablePanel>().dragEffect = UIDraggablePanel.DragEffect.Momentum;
		RankingManager.Instance.FetchSupercupRanking(FetchRangeRankingsResult, upper, lower);
	}
	
	/// <summary>
	/// Runs the same way whether or not the request succeeded, working on whatever is in the shared
	/// ranker list.
	/// </summary>
	private void FetchRangeRankingsResult(bool success, int value, string message) {
		if (success) {
		}
		
		UIDraggablePanel draggablePanel = allRankingPanel.GetComponent<UIDraggablePanel>();

		if (mInit) {
			mInit = false;
			GameManager gm = GameManager.Instance;
			List<RankingManager.SupercupRanker> rankerList = gm.supercupRankerList;
			string myUserId = KakaoManager.Instance.myUserId;
			int myIndex = rankerList.FindIndex(delegate(RankingManager.SupercupRanker member) {
				return (member.userId == myUserId);
			});
			// When the player is not in the returned range, an entry for them is appended with a
			// rank equal to the member count, so there is always a row to scroll to.
			if (myIndex < 0) {
				KakaoManager km = KakaoManager.Instance;
                RankingManager.SupercupRanker ranker = new RankingManager.SupercupRanker();
                ranker.ranking = (int)gm.supercupTotalMember;
                ranker.userId = km.myUserId;
                ranker.nickName = km.myNickName;
                ranker.emblemIndex = gm.myEmblem;
                ranker.publicImage = true;
                ranker.profileUrl = RankingManager.EncodeProfileUrl(km.myProfileUrl);
                ranker.teamPower = gm.GetMyTeamPower();
                ranker.rankClass = gm.myFriendList.Find(info => info.kakaoId == ranker.userId).battleGroupLeagueClassType;
                ranker.score = gm.supercupMyScore;
				
                rankerList.Add(ranker);
                
				myIndex = rankerList.Count - 1;
			}
			
			// Scrolls so the player's row is second from the top, clamped to the scrollable range;
			// only lists of more than three rows are scrolled. With index 20, row height 80, 41
			// rows and a clip height of 400, the target is 1520, within the maximum of 2880.
			float contentY = 0;
			if (rankerList.Count > 3) {
				contentY = (myIndex - 1) * mRankingItemBaseHeight;
				float maxY = rankerList.Count * mRankingItemBaseHeight - allRankingPanel.clipRange.w;
				contentY = Mathf.Clamp(contentY, 0f, maxY);
			}
					
			Vector3 deltaDistance = new Vector3(0f, contentY);
			draggablePanel.ResetPosition();
			draggablePanel.MoveRelative(deltaDistance);
		} else {
			// Moves the content by mRefreshCount rows and moves the clip range the opposite way so
			// the visible rows stay on screen; the spring target is updated too so an active
			// spring does not pull the content back.
			float deltaDistance = mRefreshCount * mRankingItemBaseHeight;
			
			Vector3 contentPosition = draggablePanel.transform.localPosition;
			Vector4 clipRange = draggablePanel.panel.clipRange;
			contentPosition.y += deltaDistance;
			clipRange.y = -contentPosition.y;
			draggablePanel.panel.clipRange = clipRange;
			draggablePanel.transform.localPosition = contentPosition;
			SpringPanel springPanel = draggablePanel.GetComponent<SpringPanel>();
			if (springPanel != null) {
				springPanel.target = contentPosition;
			}
		}
		
		draggablePanel.dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
		// Forces UpdateAllRankings to repopulate the rows from the new list on the next frame.
		mAllRankingScrollOffset = -1;
		
		mWaitingFetching = false;
		SceneManager.Instance.CloseBaseLoadingPanel();
	}
	
	private void FetchTopRankings() {
		RankingManager.Instance.FetchSupercupTopRanking(FetchTopRankingsResult);
	}
	
	/// <summary>
	/// Runs whatever the outcome; an empty top list gets a single entry for the player ranked 1, so
	/// the top panel always shows at least one row.
	/// </summary>
	private void FetchTopRankingsResult(bool success, int value, string message) {
		if (success) {
		}
		
		List<RankingManager.SupercupRanker> topRankings = GameManager.Instance.supercupTopRankerList;
		if (topRankings.Count == 0) {
			GameManager gm = GameManager.Instance;
			KakaoManager km = KakaoManager.Instance;

			RankingManager.SupercupRanker ranker = new RankingManager.SupercupRanker();
            ranker.ranking = 1;
            ranker.userId = km.myUserId;
            ranker.nickName = km.myNickName;
            ranker.emblemIndex = gm.myEmblem;
            ranker.publicImage = true;
            ranker.profileUrl = RankingManager.EncodeProfileUrl(km.myProfileUrl);
            ranker.teamPower = gm.GetMyTeamPower();
            ranker.rankClass = gm.myFriendList.Find(info => info.kakaoId == ranker.userId).battleGroupLeagueClassType;
            ranker.score = gm.supercupMyScore;
			topRankings.Add(ranker);
		}
		
		mTopRankingScrollOffset = -1;
	}
	
	/// <summary>
	/// Created once under this object's parent at z 400; its show and close callbacks queue and
	/// then start the lead tutorial.
	/// </summary>
	private void OpenBasicMissionPopup(ref List<MissionManager.MyMissionInfo> missionList) {
		if (mBasicMissionPopup == null) {
			GameObject basicMissionPopupPrefab = Resource.Load("Prefabs/CommonPopup/BasicMissionPopup") as GameObject;
			GameObject basicMissionPopupPanelObj = Instantiate(basicMissionPopupPrefab) as GameObject;
			Transform basicMissionPopupPanelTransform = basicMissionPopupPanelObj.transform;
			basicMissionPopupPanelTransform.parent = transform.parent;
			basicMissionPopupPanelTransform.localScale = Vector3.one;
			basicMissionPopupPanelTransform.localRotation = Quaternion.identity;
			basicMissionPopupPanelTransform.localPosition = new Vector3(0f, 0f, 400f);
			
			mBasicMissionPopup = basicMissionPopupPanelObj.GetComponent<BasicMissionPopup>();
			mBasicMissionPopup.onShowMission = OnShowBasicMissionPopup;
			mBasicMissionPopup.onClose = OnCloseBasicMissionPopup;
		}
		
		mBasicMissionPopup.OpenPanel(ref missionList);
	}
	
	/// <summary>
	/// Queues the lead tutorial only once, when the specific mission is shown and that tutorial's
	/// property is still 0.
	/// </summary>
	private void OnShowBasicMissionPopup(GameManager.MissionTable mission) {
		if (mReservedTutorial == Tutorial.Category.UNKNOWN &&
			mission.index == 1576) {
			Tutorial.Category tutorialType = Tutorial.Category.LEAD_SUPERCUP;
			if (TutorialManager.Instance.GetProperty(tutorialType) == 0) {
				mReservedTutorial = tutorialType;
			}
		}
	}
	
	/// <summary>
	/// Starts the queued tutorial after the mission popup closes; the scene number depends on
	/// isSeason1User, and when the scene ends a request is sent and the property is set to -1 so it
	/// is not queued again.
	/// </summary>
	private void OnCloseBasicMissionPopup() {
		if (mReservedTutorial == Tutorial.Category.LEAD_SUPERCUP) {
			TutorialManager tutorialManager = TutorialManager.Instance;
			tutorialManager.ClearReceiver();
			tutorialManager.onEndScene = delegate(int sceneNo) {
				NetManager.Instance.TutorialRequest(delegate(bool success, int value) {
					tutorialManager.SetProperty(Tutorial.Category.LEAD_SUPERCUP, -1);
				}, 39);
			};
			int scene = GameManager.Instance.isSeason1User ? 101 : 1;
			tutorialManager.StartScene(mReservedTutorial, scene, 0);
			mReservedTutorial = Tutorial.Category.UNKNOWN;
		}
	}

	#region Nested Types
	public enum Tab {
		AllRanking,
		TopRanking,
	}
	#endregion
}
