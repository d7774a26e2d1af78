/*
 * Drives a lobby friends panel with four tabs: it switches between them, sends social points to
 * friends in batches, tracks daily invite selections, and shows invite-milestone and invite-point
 * rewards. OpenCommunityPanel prepares the tabs and the shared friend lists held by
 * GameManager.Instance, then opens the tab chosen by defaultTab. Sending runs SendFriendAllList,
 * SendFriendSelectList or SendSocialPointToInGameFriend, then GameMessageCallBack, then repeated
 * NetSendSocialPointResult calls until the queue is empty. One popup, popupPanelParentObj1, serves
 * many purposes: popupPanel1_OpenType records why it was opened, and ClickPopup1OkButton acts on
 * that. Update resets the daily invite counter when the date changes and scrolls whichever tab is
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendCommunityPanel : MonoBehaviour {
	// Singleton

	private static FriendCommunityPanel _instance = null;
	/// <summary>
	/// Lazily resolves the instance: it first searches the scene for an existing component, and
	/// only if none exists it creates a new GameObject and adds one.
	/// </summary>
	public static FriendCommunityPanel Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(FriendCommunityPanel)) as FriendCommunityPanel;
				if (_instance == null)
				{
					GameObject go = new GameObject("FriendCommunityPanel");
					_instance = go.AddComponent<FriendCommunityPanel>();
				}
			}
			return _instance;
		}
	}	
	
	public FriendCommunityPanel_FacebookFriendTab facebookFriendTab = null;
	public FriendCommunityPanel_InviteFriendTab inviteTab = null;
	public FriendCommunityPanel_GameFriendTab gameFriendsTab = null;
	public FriendCommunityPanel_MakeFriendTab makeFriendsTab = null;
	public UIButton friendTabButton = null;
	public UIButton inviteTabButton = null;
	public UIButton gameFriendsTabButton = null;
	public UIButton makeFriendsTabButton = null;
	public UISprite friendTabButtonSprite = null;
	public UISprite inviteTabButtonSprite = null;
	public UISprite gameFriendsTabButtonSprite = null;
	public UISprite makeFriendsTabButtonSprite = null;
	public GameObject friendTabParentObj = null;
	public GameObject inviteTabParentObj = null;
	public GameObject gameFriendsTabParentObj = null;
	public GameObject makeFriendsTabParentObj = null;	
	public UIButton closeButton = null;
	
	public EnemyTeamInfoPopup enemyTeamInfoPopup = null;
	public GameObject boxColliderCoverObj = null;
	public GameObject popupPanelParentObj1 = null;
	public UILabel popupPanel1_Label1 = null;
	public UILabel popupPanel1_Label2 = null;
	public GameObject popupPanel1_OkButtonObj = null;
	public GameObject popupPanel1_CancelButtonObj = null;
	public GameObject popupPanelParentObj2 = null;
	public UILabel popupPanel2_Label1 = null;
	public UILabel popupPanel2_Label2 = null;
	public UILabel popupPanel2_Label3 = null;
	public GameObject sendHeartEffectObj = null;
	public GameObject sendMailEffectObj = null;
	public GameObject noFriendPanelObj = null;
	public UILabel noFriendSendSocialPointLabel = null;
	public UILabel noFriendBaloonLabel = null;
	public UILabel noFriendBaloonLabel_NoInvite = null;
	public UIButton inviteButton_NoFriend = null;
	public GameObject[] noFriendBonus = null;
	
	[System.NonSerialized]
	public MainLobby mainLobby = null;
	[System.NonSerialized]
	public CardCombineRoulettePanel roulettePanel = null;
	
	/// <summary>
	/// Selects the tab OpenCommunityPanel opens with: 0 friends, 1 invite, 2 game friends, 3 make
	/// friends.
	/// </summary>
	private static int defaultTab = 0;
	/// <summary>
	/// Minimum seconds between two social-point sends to the same friend; 7200 is two hours.
	/// </summary>
	public static double socialCycleTime = 7200;
	/// <summary>
	/// Minimum seconds between two invites to the same friend; InviteCheckState compares it with
	/// the time since lastSendInviteDate.
	/// </summary>
	public static double inviteCycleTime = 2592000;  // 30일
	
	/// <summary>
	/// Set once InitializeDraggablePanelBasePosition has recorded the base positions, so later
	/// opens reuse them.
	/// </summary>
	private bool mIsScrollBasePositionInitialized = false;
	
	/// <summary>
	/// Net number of friends currently ticked for invite in this panel session; InviteCheckState
	/// adds it to today's invite count to enforce the daily limit of 30.
	/// </summary>
	private int inviteCheckCount = 0;	
	/// <summary>
	/// While true, Update does not reset the daily invite date and count at a day change.
	/// </summary>
	private bool bWaitInviteResult = false;
	
	/// <summary>
	/// Remembers the openType of the last OpenPopupPanel1 call so ClickPopup1OkButton knows what
	/// the OK button confirms.
	/// </summary>
	private int popupPanel1_OpenType = 0;
	private FriendInviteElement[] inviteElements = null;
	private ItemCardBase[] inviteRewarCard = null;
	
	private GameObject invitePointEffect = null;
	/// <summary>
	/// True when a send run targets exactly one friend; NetSendSocialPointResult uses it to pick
	/// the singular or plural result text.
	/// </summary>
	private bool sendSocialMessageOnlyOnePlayer = false;
	
	void Start()
	{
		// Caches the OK button's authored position for two-button layouts, and derives a copy with
		// x set to 0 that centers the OK button when Cancel is hidden.
		popupPanel1_OkButtonBasePos = popupPanel1_OkButtonObj.transform.localPosition;
		popupPanel1_OkButtonSecondPos = new Vector3(0, popupPanel1_OkButtonBasePos.y, popupPanel1_OkButtonBasePos.z);
	}
	
	// 귀찮아서...
	private Vector3 friendTabButtonBasePos = Vector3.zero;
	/// <summary>
	/// Index of the player's own entry in myFriendList, found by OpenCommunityPanel; it stays -1 if
	/// no entry matches.
	/// </summary>
	public int myInfoIndex = -1;
	
	private Vector3 popupPanel1_OkButtonBasePos = Vector3.zero;
	private Vector3 popupPanel1_OkButtonSecondPos = Vector3.zero;
	/// <summary>
	/// Text shown as a follow-up popup (type 5) after a type 1 popup is confirmed; it is cleared
	/// after use.
	/// </summary>
	private string popupPanel1_reserveText = string.Empty;
	
	// Update is called once per frame
	void Update ()
    {
		// The date comparison uses the game's own clock, GameManager.GetDateTimeNow, not the
		// device clock.
		System.DateTime nowDateTime = GameManager.Instance.GetDateTimeNow();
		System.DateTime inviteDateTime = GameManager.Instance.myTodayInviteFriendDate;
		
		if (bWaitInviteResult == false)
		{
			// A change in year, month or day means a new day has started, so the invite date is
			// moved to now and today's invite count goes back to 0.
			if ((nowDateTime.Year != inviteDateTime.Year) || (nowDateTime.Month != inviteDateTime.Month) || (nowDateTime.Day != inviteDateTime.Day))
			{
				GameManager.Instance.myTodayInviteFriendDate = nowDateTime;
				GameManager.Instance.myTodayInviteFriendCount.v = 0;
			}
		}
		
		// Runs every frame even while no tab changes, so the active list keeps scrolling smoothly.
		UpdateScrolls();
	}
	
	private void UpdateScrolls()
	{
		// Only the visible tab is scrolled; more than one check can pass only if more than one
		// parent object is active.
		if (friendTabParentObj.activeSelf)
		{
			facebookFriendTab.UpdateScroll();
		}
		if (inviteTabParentObj.activeSelf)
		{
			inviteTab.UpdateScroll();
		}
		if (gameFriendsTabParentObj.activeSelf)
		{
			gameFriendsTab.UpdateScroll();
		}
		if (makeFriendsTabParentObj.activeSelf)
		{
			makeFriendsTab.UpdateScrolls();
		}
	}
	
	private void UpdateInvitePoint()
	{
		// Splits the stored invite points into progress and spins, 100 points per spin; for
		// example 253 gives point 53 and count 2, so the gauge fills to 0.53, the labels read "+2"
		// and "(53/100)", and the button is enabled.
		int point = GameManager.Instance.myInvitePointCount.v % 100;
		int count = GameManager.Instance.myInvitePointCount.v / 100;
		
		inviteTab.invitePointGauge.fillAmount = point/100.0f;
		inviteTab.inviteRouletteCountLabel.text = "+" + count.ToString();
		inviteTab.invitePointLabel.text = string.Format("({0}/100)", point);		
		inviteTab.invitePointButton.isEnabled = (count > 0);
		
		if (count > 0)
		{
			// The highlight effect is instantiated at most once and parented to the invite tab;
			// later calls only toggle its active state.
			if (invitePointEffect == null)
			{
				invitePointEffect = Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/Roulettechance_mini_EF")) as GameObject;
				if (invitePointEffect != null)
				{
					invitePointEffect.transform.parent = inviteTabParentObj.transform;
          			invitePointEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
          			invitePointEffect.transform.localScale = Vector3.one;
          			invitePointEffect.transform.localRotation = Quaternion.identity;
				}
			}
			invitePointEffect.SetActive(true);
		}
		else
		{
			if (invitePointEffect != null)
			{
				invitePointEffect.SetActive(false);
			}
		}
	}	
	
	/// <summary>
	/// Records each scroll list's starting position from its first row, once per component
	/// lifetime, so that scrolling can be measured from it.
	/// </summary>
	private void InitializeDraggablePanelBasePosition()
	{
		if (mIsScrollBasePositionInitialized == true)
			return;
		
		facebookFriendTab.mBaseObjPos = facebookFriendTab.friendListObj[0].transform.localPosition;
		for (int i=0; i<3; i++)
		{
			// The three invite columns sit 380 units apart around the center: i = 0, 1, 2 gives x
			// = -380, 0, 380, all at y = 218.
			inviteTab.mBaseObjPos[i] = new Vector3(380*(i-1), 218, 0);
		}
		gameFriendsTab.mBaseObjPos = gameFriendsTab.friendListObj[0].transform.localPosition;
		makeFriendsTab.waitAcceptanceTab.mBaseObjPos = makeFriendsTab.waitAcceptanceTab.friendListObj[0].transform.localPosition;
		makeFriendsTab.findFriendTab.mBaseObjPos = makeFriendsTab.findFriendTab.friendListObj[0].transform.localPosition;
		makeFriendsTab.recommendedFriendTab.mBaseObjPos = makeFriendsTab.recommendedFriendTab.friendListObj[0].transform.localPosition;
		
		mIsScrollBasePositionInitialized = true;
	}		
	
	public void OpenCommunityPanel()
	{
		// Drops cached opponent team info so each opening of the panel fetches it again.
		GameManager.Instance.battleTeamCacheInfoMap.Clear();
		InitializeDraggablePanelBasePosition();
		gameFriendsTab.CreateMiniPlayerCard();
		makeFriendsTab.waitAcceptanceTab.CreateMiniPlayerCard();
		makeFriendsTab.findFriendTab.CreateMiniPlayerCard();
		makeFriendsTab.recommendedFriendTab.CreateMiniPlayerCard();
		
		// Finds the player's own entry with a case-insensitive id comparison, clears every
		// friend's send tick, and releases cached profile textures so they reload.
		for (int i=0; i<GameManager.Instance.myFriendList.Count; i++)
		{
			GameManager.MyFriendInfo friendinfo = GameManager.Instance.myFriendList[i];
			// If more than one entry matches, the last match wins.
			if (string.Compare(friendinfo.kakaoId, KakaoManager.Instance.myUserId, true) == 0)
			{
				myInfoIndex = i;
			}
			friendinfo.bMultiCheck_SendSocialPoint = false;
			friendinfo.profileTexture = null;
		}		
		
		for (int k=0; k<GameManager.Instance.myNotInstallGameFriendList.Count; k++)
		{
			GameManager.MyNotInstallGameFriendInfo friendinfo = GameManager.Instance.myNotInstallGameFriendList[k];
			friendinfo.bMultiCheck_Invite = false;
			friendinfo.profileTexture = null;
		}
		
		// The 15 invite rows are created only on the first opening; each row gets its slot index
		// and InviteCheckState as its click callback.
		if (inviteElements == null)
		{
			inviteElements = new FriendInviteElement[15];
			
			GameObject prefab = Resource.Load<GameObject>("Prefabs/MainLobby/FriendInviteElement");
			for (int i=0; i<15; i++)
			{
				GameObject go = Instantiate(prefab) as GameObject;
				go.transform.parent = inviteTab.inviteScrollBoxCollider.transform;
          		go.transform.localPosition = Vector3.zero;
          		go.transform.localScale = Vector3.one;
          		go.transform.localRotation = Quaternion.identity;
				inviteElements[i] = go.GetComponent<FriendInviteElement>();
				inviteElements[i].SetInfo(i, new System.Action<int>(InviteCheckState));
			}
		}
		
		// Setting mScrollIndex to -1 before UpdateScroll is the pattern used throughout this class
		// whenever a list's content changes.
		facebookFriendTab.mScrollIndex = -1;
		inviteTab.mScrollIndex = -1;
		
		// The invite tab button is hidden on every opening, and the pending invite tick count
		// starts again at zero.
		inviteTabButton.gameObject.SetActive(false);
		inviteCheckCount = 0;
		facebookFriendTab.sendAllButton.gameObject.SetActive(false);
		facebookFriendTab.sendFriendMsgObj.gameObject.SetActive(true);
		
		// configShowInvite switches the game-friend and make-friend tabs and the no-friend invite
		// prompts on or off together; the alternate balloon label shows only when invites are off.
		if (GameManager.Instance.configShowInvite == true)
		{
			gameFriendsTabButton.gameObject.SetActive(true);
			makeFriendsTabButton.gameObject.SetActive(true);
			noFriendSendSocialPointLabel.gameObject.SetActive(true);
			noFriendBaloonLabel.gameObject.SetActive(true);
			noFriendBaloonLabel_NoInvite.gameObject.SetActive(false);
			inviteButton_NoFriend.gameObject.SetActive(true);
		}
		else
		{
			gameFriendsTabButton.gameObject.SetActive(false);
			makeFriendsTabButton.gameObject.SetActive(false);			
			noFriendSendSocialPointLabel.gameObject.SetActive(false);
			noFriendBaloonLabel.gameObject.SetActive(false);
			noFriendBaloonLabel_NoInvite.gameObject.SetActive(true);
			inviteButton_NoFriend.gameObject.SetActive(false);
		}
		
		// Bonus markers on the no-friend panel follow configShowInviteReward; a null array is
		// skipped.
		if (GameManager.Instance.configShowInviteReward == true)
		{
			if (noFriendBonus != null)
			{
				for (int i = 0; i < noFriendBonus.Length; i++)
				{
					noFriendBonus[i].SetActive(true);
				}
			}
		}
		else
		{
			if (noFriendBonus != null)
			{
				for (int i = 0; i < noFriendBonus.Length; i++)
				{
					noFriendBonus[i].SetActive(false);
				}
			}
		}
		
		// Reward cards must exist before UpdateAchievementReward toggles the milestone objects.
		InitAcheivementReward();
		UpdateAchievementReward();
		
		// Case 1 does not show an in-panel tab; it starts the external invite flow instead.
		switch (defaultTab)
		{
		case 0: ClickFriendTabButton(); break;
		case 1: ClickInviteTabButton(); break;
		case 2: ClickGameFriendsTabButton(); break;
		case 3: ClickMakeFriendsTabButton(); break;
		}

		// Clears any input blocker left over from an earlier send run, then shows the panel.
		boxColliderCoverObj.SetActive(false);
		this.gameObject.SetActive(true);
	}
	
	private void ClickCloseButton()
	{
		// Clears the same per-friend ticks and textures that OpenCommunityPanel resets, so none
		// survive into the next opening; the lobby then refreshes its new-item markers.
		for (int i=0; i<GameManager.Instance.myFriendList.Count; i++)
		{
			GameManager.MyFriendInfo friendinfo = GameManager.Instance.myFriendList[i];
			friendinfo.bMultiCheck_SendSocialPoint = false;
			friendinfo.profileTexture = null;
		}		
		
		for (int k=0; k<GameManager.Instance.myNotInstallGameFriendList.Count; k++)
		{
			GameManager.MyNotInstallGameFriendInfo friendinfo = GameManager.Instance.myNotInstallGameFriendList[k];
			friendinfo.bMultiCheck_Invite = false;
			friendinfo.profileTexture = null;
		}
		mainLobby.UpdateSubMenuBtnNewEffect();
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The selected tab uses the _02 sprite and a disabled button; the others use _01 and enabled
	/// buttons.
	/// </summary>
	private void ClickFriendTabButton()
	{
		facebookFriendTab.InitScroll(false);
		
		friendTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_02";
		gameFriendsTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_01";
		makeFriendsTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_01";
		
		friendTabButton.isEnabled = false;
		inviteTabButton.isEnabled = true;
		gameFriendsTabButton.isEnabled = true;
		makeFriendsTabButton.isEnabled = true;
		
		friendTabParentObj.SetActive(true);
		inviteTabParentObj.SetActive(false);
		gameFriendsTabParentObj.SetActive(false);
		makeFriendsTabParentObj.SetActive(false);
		
		if (noFriendPanelObj != null)
		{
			bool isActive = (GameManager.Instance.myFacebookFriendList.Count == 0);
			noFriendPanelObj.SetActive(isActive);
		}
		
		// When there are no friends, the friend list is hidden again and the no-friend panel shown
		// above takes its place.
		if (GameManager.Instance.myFacebookFriendList.Count == 0)
		{
			friendTabParentObj.SetActive(false);
		}

		// configShowSocial decides whether the send-message area and the send-selected button
		// appear.
		if (GameManager.Instance.configShowSocial == true)
		{
			facebookFriendTab.sendFriendMsgObj.gameObject.SetActive(true);
			facebookFriendTab.sendSelectButton.gameObject.SetActive(true);
		}		
		else
		{
			facebookFriendTab.sendFriendMsgObj.gameObject.SetActive(false);
			facebookFriendTab.sendSelectButton.gameObject.SetActive(false);
		}
	}
	
	private void ClickInviteTabButton()
	{
		// Does not switch tabs; it hands off to KakaoManager's invite call with an empty second
		// argument, and the callback only logs.
		KakaoManager.Instance.InviteFriends(delegate(string p, bool s)
		{
			Debug.Log("invite");
		}, string.Empty);
	}

	/// <summary>
	/// Shows the game-friends list, then asks the server for fresh in-game friend data;
	/// RefreshInGameFriend rebuilds the list when the replies arrive.
	/// </summary>
	private void ClickGameFriendsTabButton()
	{
		gameFriendsTab.InitScroll(false);
		
		friendTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_01";
		gameFriendsTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_02 (2)";
		makeFriendsTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_01";
		
		friendTabButton.isEnabled = true;
		inviteTabButton.isEnabled = true;
		gameFriendsTabButton.isEnabled = false;
		makeFriendsTabButton.isEnabled = true;
		
		friendTabParentObj.SetActive(false);
		inviteTabParentObj.SetActive(false);
		gameFriendsTabParentObj.SetActive(true);
		makeFriendsTabParentObj.SetActive(false);
		noFriendPanelObj.SetActive(false);

		RefreshInGameFriend();
	}
	
	/// <summary>
	/// Shows the make-friends tab and lets the tab open its own sub-tabs.
	/// </summary>
	private void ClickMakeFriendsTabButton()
	{
		friendTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_01";
		gameFriendsTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_01";
		makeFriendsTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_02 (2)";

		friendTabButton.isEnabled = true;
		inviteTabButton.isEnabled = true;
		gameFriendsTabButton.isEnabled = true;
		makeFriendsTabButton.isEnabled = false;

		friendTabParentObj.SetActive(false);
		inviteTabParentObj.SetActive(false);
		gameFriendsTabParentObj.SetActive(false);
		makeFriendsTabParentObj.SetActive(true);
		noFriendPanelObj.SetActive(false);
		
		makeFriendsTab.OpenMakeFriendTab();
	}
	
	/// <summary>
	/// Shows the in-panel invite list with the friend tab deselected and refreshes the invite-point
	/// gauge.
	/// </summary>
	private void ClickInviteTabButton_Old()
	{
		inviteTab.InitScroll(false);
		
		friendTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_01";
		gameFriendsTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_01";
		makeFriendsTabButtonSprite.spriteName = "MainLobby_Friend_but_tap_001_01";

		friendTabButton.isEnabled = true;
		inviteTabButton.isEnabled = false;
		
		friendTabParentObj.SetActive(false);
		inviteTabParentObj.SetActive(true);

		UpdateInvitePoint();
	}
	
	#region SendSocialPoint
	
	/// <summary>
	/// Friends whose bPushGiftMessage is set; each one goes through GameMessageCallBack before it
	/// joins reserveSendList.
	/// </summary>
	private List<string> sendList = new List<string>();
	/// <summary>
	/// Friends without bPushGiftMessage; during collection they go straight to reserveSendList, and
	/// afterward the list is reused as the batch buffer passed to SendSocialPointRequest.
	/// </summary>
	private List<string> sendList2 = new List<string>();
	/// <summary>
	/// Queue of ids still waiting to be sent to the game server, drained 20 at a time by
	/// NetSendSocialPointResult.
	/// </summary>
	private List<string> reserveSendList = new List<string>();
	/// <summary>
	/// Every id queued in the current run, reported to FenretoLogManager once points have been
	/// earned.
	/// </summary>
	private List<string> sendListToGameServer = new List<string>();
	private string kakaoFailSendName = string.Empty;
	private int kakaoFailSendCount = 0;
	private int kakaoFailSendErrorCode = 0;
	private int kakaoFailOriginErrorCode = 0;
	/// <summary>
	/// Totals for one send run, summed across server replies and reset at the start of each run.
	/// </summary>
	private int getTotalPointCount = 0;
	private int sendTotalCount = 0;
	
	private int getTotalWhistleCount = 0;
	private int inviteTotalCount = 0;
	private int rewardTotalCount = 0;
	private int getTotalInActivityUserCount = 0;
	
	/// <summary>
	/// Sends social points to every eligible friend in myFriendList without needing ticks;
	/// ClickPopup1OkButton calls it for popup type 2.
	/// </summary>
	private void SendFriendAllList()
	{
		sendList.Clear();
		sendList2.Clear();
		reserveSendList.Clear();
		
		System.DateTime nowDateTime = GameManager.Instance.GetDateTimeNow();
		for (int i = 0; i < GameManager.Instance.myFriendList.Count; i++)
		{
			GameManager.MyFriendInfo friendinfo = GameManager.Instance.myFriendList[i];

			// 2주간(GameLine에서는 15일) 미접속.
			if (friendinfo.lastLoginDate.Date.AddDays(15) <= nowDateTime.Date) 
			{
				// A friend counts as inactive when the last login day plus 15 is today or earlier
				// (last login on day 0 counts from day 15). Such a friend is skipped while less
				// than 3 days have passed since sendInActivityDate.
				if (friendinfo.sendInActivityDate.AddDays(3).Subtract(nowDateTime).TotalSeconds > 0)
					continue;
			}
			
			System.DateTime nowDateTime2 = GameManager.Instance.GetDateTimeNow();
			System.TimeSpan diffTime = nowDateTime2 - friendinfo.lastSendSocialPointDate;
			
			// Eligible friends are not blocked, use a supported device, and were last sent points
			// at least socialCycleTime seconds ago.
			if (friendinfo.kakaoBlock == false && friendinfo.kakaoSupportedDevice == true && diffTime.TotalSeconds >= socialCycleTime)
			{
				if (friendinfo.bPushGiftMessage)
				{
					sendList.Add(friendinfo.kakaoId);
				}
				else
				{
					sendList2.Add(friendinfo.kakaoId);
				}
			}
		}

		// Exactly one recipient across both lists selects the singular result text later.
		if (sendList.Count + sendList2.Count == 1)
		{
			sendSocialMessageOnlyOnePlayer = true;
		}
		else
		{
			sendSocialMessageOnlyOnePlayer = false;
		}

		kakaoFailSendName = string.Empty;
		kakaoFailSendCount = 0;	
		kakaoFailSendErrorCode = 0;
		getTotalPointCount = 0;
		sendTotalCount = 0;
		getTotalInActivityUserCount = 0;
		// Seeds the shared string that NetSendSocialPointResult parses for inactive-user counts,
		// so a reply that does not change it adds zero.
		NetManager.Instance.tempSaveDataString = "0";
		
		// Only non-push friends are queued directly; push friends are added one by one by
		// GameMessageCallBack.
		sendListToGameServer.Clear();
		reserveSendList.Clear();
		reserveSendList.AddRange(sendList2);
		sendListToGameServer.AddRange(reserveSendList);
		
		// The heart effect, the full-screen collider and the disabled send-all button stay in
		// place until NetSendSocialPointResult finishes the run. If neither list has anyone,
		// nothing happens.
		if (sendList.Count > 0)
		{
			sendHeartEffectObj.SetActive(true);
			boxColliderCoverObj.SetActive(true);
			facebookFriendTab.sendAllButton.isEnabled = false;
			GameMessageCallBack(sendList[0], true);
		}
		else if (reserveSendList.Count > 0)
		{
			sendHeartEffectObj.SetActive(true);
			boxColliderCoverObj.SetActive(true);
			facebookFriendTab.sendAllButton.isEnabled = false;			
			// A call with success and 0 adds nothing to the totals and only starts the first
			// batch.
			NetSendSocialPointResult(true, 0);
		}
	}
	
	/// <summary>
	/// Acts both as the callback for each SendSocialPointRequest and as the starter of the batch
	/// loop. While reserveSendList still holds ids, it sends the next batch and returns; the reply
	/// re-enters here. Only when the queue is empty does it unlock the UI and show results.
	/// </summary>
	public void NetSendSocialPointResult(bool bSuccess, int resultValue)
	{
		if (bSuccess == true)
		{
			// The server packs two counts into one integer; for example 300012 gives 3 social
			// points earned and 12 friends sent to.
			int socialPointCount = resultValue / 100000;
			int sendCount = resultValue % 100000;
			
			getTotalPointCount += socialPointCount;	// 소셜포인트 누적 횟수;
			sendTotalCount += sendCount;	// 보낸 사람 수;
			
			int inActivityUserCount = 0;
			// TryParse leaves 0 when the shared string is not a number, so a bad value adds
			// nothing.
			int.TryParse(NetManager.Instance.tempSaveDataString, out inActivityUserCount);
			getTotalInActivityUserCount += inActivityUserCount;
			
			if (reserveSendList.Count > 0)
			{
				sendList2.Clear();
				
				// Batches hold at most 20 ids: 45 queued ids go out as 20, 20 and 5, and the reply
				// to the last batch finds the queue empty and finishes.
				if (reserveSendList.Count > 20)
				{
					for (int i = 0; i < 20; i++)
					{
						sendList2.Add(reserveSendList[i]);
					}
					reserveSendList.RemoveRange(0, 20);
				}
				else
				{
					sendList2.AddRange(reserveSendList);
					reserveSendList.Clear();
				}
				
				// sendList2 is refilled above and passed by ref as this batch.
				NetManager.Instance.SendSocialPointRequest(new NetManager.CallBackFunc(NetSendSocialPointResult), ref sendList2);
				return;
			}

			// The run is finished: input is unblocked, every send tick is cleared, and both friend
			// lists redraw.
			sendHeartEffectObj.SetActive(false);
			boxColliderCoverObj.SetActive(false);
			facebookFriendTab.sendAllButton.isEnabled = true;	
			
			GameManager.Instance.UpdateTopBar();
			
			for (int i=0; i<GameManager.Instance.myFriendList.Count; i++)
			{
				GameManager.MyFriendInfo info = GameManager.Instance.myFriendList[i];
				info.bMultiCheck_SendSocialPoint = false;
			}	
			
			facebookFriendTab.mScrollIndex = -1;
			facebookFriendTab.UpdateScroll();
			
			gameFriendsTab.mScrollIndex = -1;
			gameFriendsTab.UpdateScroll();
			
			// Mission progress counts the friends the server reports as sent to, not the ids
			// queued.
			MissionManager.Instance.GiftBallToFriend(sendTotalCount);
			
			// Results are shown only when some points were earned. Text 2708 or 2710 is used when
			// mySocialCount is at least 2000, and 2709 or 2711 below that; the first of each pair
			// is for a single recipient. Type 6 makes OK open the inactive-user popup.
			if (getTotalPointCount > 0)
			{
				if (sendSocialMessageOnlyOnePlayer)
				{
					if (GameManager.Instance.mySocialCount.v >= 2000)
					{
						OpenPopupPanel1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(2708), getTotalPointCount, GameManager.Instance.mySocialCount.v), string.Empty, 6);
					}
					else
					{
						OpenPopupPanel1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(2709), getTotalPointCount, GameManager.Instance.mySocialCount.v), string.Empty, 6);
					}
				}
				else
				{
					if (GameManager.Instance.mySocialCount.v >= 2000)
					{
						OpenPopupPanel1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(2710), getTotalPointCount, GameManager.Instance.mySocialCount.v), string.Empty, 6);
					}
					else
					{
						OpenPopupPanel1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(2711), getTotalPointCount, GameManager.Instance.mySocialCount.v), string.Empty, 6);
					}
				}
				
				// Copies the queued ids into an array for the log call, together with the run's
				// point total.
				if (sendListToGameServer.Count > 0)
				{
					var kakaoIds = new string[sendListToGameServer.Count];
					for (var i = 0; i < sendListToGameServer.Count; ++i)
					{
						kakaoIds[i] = sendListToGameServer[i];
					}
					FenretoLogManager.Instance.SendSPoint(kakaoIds, getTotalPointCount);
				}				
			}
		}
		else
		{
			// On failure the run is also unlocked and ticks are cleared, but the game-friends
			// list, mission progress and result popups are left as they are.
			sendHeartEffectObj.SetActive(false);
			boxColliderCoverObj.SetActive(false);
			facebookFriendTab.sendAllButton.isEnabled = true;	
			
			GameManager.Instance.UpdateTopBar();
			
			for (int i=0; i<GameManager.Instance.myFriendList.Count; i++)
			{
				GameManager.MyFriendInfo info = GameManager.Instance.myFriendList[i];
				info.bMultiCheck_SendSocialPoint = false;
			}	
	
			facebookFriendTab.mScrollIndex = -1;
			facebookFriendTab.UpdateScroll();
		}
	}
	
	//인게임 친구에게 보내기--------------------------------
	public void SendSocialPointToInGameFriend(GameManager.MyFriendInfo getInfo)
	{
		// Sends to one in-game friend. Unlike the list sends, it skips the inactivity and
		// cycle-time checks and queues push and non-push ids alike, without GameMessageCallBack.
		sendList.Clear();
		sendList2.Clear();
		reserveSendList.Clear();
				
		if (getInfo.kakaoBlock == false && getInfo.kakaoSupportedDevice == true)
		{
			if (getInfo.bPushGiftMessage)
			{
				sendList.Add(getInfo.kakaoId);
			}
			else
			{
				sendList2.Add(getInfo.kakaoId);
			}
		}

		// Set outright, since at most one friend can be queued here.
		sendSocialMessageOnlyOnePlayer = true;

		kakaoFailSendName = string.Empty;
		kakaoFailSendCount = 0;	
		kakaoFailSendErrorCode = 0;
		getTotalPointCount = 0;
		sendTotalCount = 0;
		getTotalInActivityUserCount = 0;
		NetManager.Instance.tempSaveDataString = "0";
		
		sendListToGameServer.Clear();
		reserveSendList.Clear();
		reserveSendList.AddRange(sendList);
		reserveSendList.AddRange(sendList2);
		sendListToGameServer.AddRange(reserveSendList);

		// If the friend is blocked or uses an unsupported device, nothing is queued and no request
		// is made.
		if (reserveSendList.Count > 0)
		{
			sendHeartEffectObj.SetActive(true);
			boxColliderCoverObj.SetActive(true);
			NetSendSocialPointResult(true, 0);
		}
	}
	
	//친구보내기--------------------------------
	private void SendFriendSelectList()
	{
		// Same flow as SendFriendAllList, but it picks friends by their
		// bMultiCheck_SendSocialPoint tick instead of the cycle-time check; popup type 3 leads
		// here.
		sendList.Clear();
		sendList2.Clear();
		reserveSendList.Clear();

		System.DateTime nowDateTime = GameManager.Instance.GetDateTimeNow();
		for (int i = 0; i < GameManager.Instance.myFriendList.Count; i++)
		{
			GameManager.MyFriendInfo friendinfo = GameManager.Instance.myFriendList[i];
			
			// 2주간(GameLine에서는 15일) 미접속.
			if ( friendinfo.lastLoginDate.Date.AddDays(15) <= nowDateTime.Date ) 
			{
				if (friendinfo.sendInActivityDate.AddDays(3).Subtract(nowDateTime).TotalSeconds > 0)
					continue;
			}

			// The inactivity skip above still applies to ticked friends.
			if (friendinfo.kakaoBlock == false && friendinfo.kakaoSupportedDevice == true && friendinfo.bMultiCheck_SendSocialPoint)
			{
				if (friendinfo.bPushGiftMessage)
				{
					sendList.Add(friendinfo.kakaoId);
				}
				else
				{
					sendList2.Add(friendinfo.kakaoId);
				}
			}
		}

		if (sendList.Count + sendList2.Count == 1)
		{
			sendSocialMessageOnlyOnePlayer = true;
		}
		else
		{
			sendSocialMessageOnlyOnePlayer = false;
		}
		
		kakaoFailSendName = string.Empty;
		kakaoFailSendCount = 0;	
		kakaoFailSendErrorCode = 0;
		getTotalPointCount = 0;
		sendTotalCount = 0;
		getTotalInActivityUserCount = 0;
		NetManager.Instance.tempSaveDataString = "0";
		
		sendListToGameServer.Clear();
		reserveSendList.Clear();
		reserveSendList.AddRange(sendList2);
		sendListToGameServer.AddRange(reserveSendList);

		if (sendList.Count > 0)
		{
			sendHeartEffectObj.SetActive(true);
			boxColliderCoverObj.SetActive(true);
			facebookFriendTab.sendAllButton.isEnabled = false;
			GameMessageCallBack(sendList[0], true);
		}
		else if (reserveSendList.Count > 0)
		{
			sendHeartEffectObj.SetActive(true);
			boxColliderCoverObj.SetActive(true);
			facebookFriendTab.sendAllButton.isEnabled = false;			
			NetSendSocialPointResult(true, 0);
		}
	}	
	
	/// <summary>
	/// Consumes the head of sendList and expects sendList to be non-empty. On success the head id
	/// is queued for the server; on failure it is dropped. It then recurses until sendList is
	/// empty, so the recursion depth equals the number of push recipients.
	/// </summary>
	public void GameMessageCallBack(string param, bool success)
	{
		if (success == true)
		{
			reserveSendList.Add(sendList[0]);
			sendListToGameServer.Add(sendList[0]);
		}

		sendList.RemoveAt(0);
		
		if (sendList.Count > 0)
		{
			GameMessageCallBack(sendList[0], true);
		}
		else if (reserveSendList.Count > 0)
		{
			NetSendSocialPointResult(true, 0);
		}
		else
		{
			// Both branches start the server batches; with an empty queue the call goes straight
			// to the end-of-run cleanup.
			NetSendSocialPointResult(true, 0);		// 소셜포인트 보낸거 없이 체크한거 풀었을때 이쪽으로 들어옴.
		}
	}
	
	/// <summary>
	/// The five row buttons map to the visible rows, offset 0 to 4 from the list's current scroll
	/// index.
	/// </summary>
	private void ClickFriendCheckButton1()
	{
		CheckFriendState(facebookFriendTab.mScrollIndex);
	}
	private void ClickFriendCheckButton2()
	{
		CheckFriendState(facebookFriendTab.mScrollIndex+1);
	}
	private void ClickFriendCheckButton3()
	{
		CheckFriendState(facebookFriendTab.mScrollIndex+2);
	}
	private void ClickFriendCheckButton4()
	{
		CheckFriendState(facebookFriendTab.mScrollIndex+3);
	}
	private void ClickFriendCheckButton5()
	{
		CheckFriendState(facebookFriendTab.mScrollIndex+4);
	}
	
	/// <summary>
	/// Out-of-range indexes and friends still inside the send cycle are ignored.
	/// </summary>
	private void CheckFriendState(int index)
	{
		if (index < 0 || index >= GameManager.Instance.myFacebookFriendList.Count)
			return;

		GameManager.MyFriendInfo friendinfo = GameManager.Instance.myFacebookFriendList[index];
		
		System.DateTime nowDateTime = GameManager.Instance.GetDateTimeNow();
		System.TimeSpan diffTime = nowDateTime - friendinfo.lastSendSocialPointDate;
		if (diffTime.TotalSeconds < socialCycleTime)
			return;
		
		// Clears every tick so that only this friend is selected; the confirmation popup (type 3)
		// then sends through SendFriendSelectList.
		for (int i = 0; i < GameManager.Instance.myFacebookFriendList.Count; i++)
		{
			GameManager.Instance.myFacebookFriendList[i].bMultiCheck_SendSocialPoint = false;
		}
		
		// Because of the early return above, the cycle condition always holds here; blocked
		// friends or unsupported devices stay unticked, yet the popup still opens.
		if (friendinfo.kakaoBlock == false && friendinfo.kakaoSupportedDevice == true && diffTime.TotalSeconds >= socialCycleTime)
		{
			friendinfo.bMultiCheck_SendSocialPoint = true;
		}
		OpenPopupPanel1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(2707), friendinfo.kakaoNickName), string.Empty, 3);
		facebookFriendTab.mScrollIndex = -1;
		facebookFriendTab.UpdateScroll();
	}
	
	#endregion
	
	#region CommunityFriend
	
	/// <summary>
	/// Counts how many reward items of a milestone were newly reached and appends their names to
	/// itemName, separated by ", ". A milestone counts only when it is crossed: preInviteCount &lt;
	/// inviteValue &lt;= rewardCount. For example 8, 12 and 10 qualify, and up to two names from
	/// itemCode1 and itemCode2 are added.
	/// </summary>
	private int GetRewardItemName(int preInviteCount, int rewardCount, int inviteValue, ref string itemName)
	{
		GameManager.InviteFriendRewardTable data = null;
		GameManager.BaseItemCard item = null;
		int returnValue = 0;
		
		if (preInviteCount < inviteValue && rewardCount >= inviteValue)
		{
			data = GameManager.Instance.GetInviteFriendRewardTable(inviteValue);
			item = GameManager.Instance.GetBaseItemCard(data.itemCode1);
			if (item != null)
			{
				if (itemName == string.Empty)
				{
					itemName = item.GetItemName();
				}
				else
				{
					itemName += ", " + item.GetItemName();
				}
				returnValue++;
			}
			
			item = GameManager.Instance.GetBaseItemCard(data.itemCode2);
			if (item != null)
			{
				if (itemName == string.Empty)
				{
					itemName = item.GetItemName();
				}
				else
				{
					itemName += ", " + item.GetItemName();
				}
				returnValue++;
			}
		}
		
		return returnValue;
	}
	
	private void InviteCheckState(int index)
	{
		// Turns a row slot (0 to 14) into a list index with three friends per scroll step; for
		// example mScrollIndex 2 and slot 4 give 10.
		index += (inviteTab.mScrollIndex*3);
		if (index >= 0 && index < GameManager.Instance.myNotInstallGameFriendList.Count)
		{
			GameManager.MyNotInstallGameFriendInfo friendinfo = GameManager.Instance.myNotInstallGameFriendList[index];
			
			// Only a new tick is limited: ticks pending plus today's invites may not go above 30.
			// Unticking is always allowed.
			if (friendinfo.bMultiCheck_Invite == false && (inviteCheckCount+1)+GameManager.Instance.myTodayInviteFriendCount.v > 30)
			{
				OpenPopupPanel1("1일 최대 초대 회수를 초과 하였습니다.", "초대장은 하루에 30번 발송할 수 있습니다.", 1);
				return;
			}
			
			System.DateTime nowDateTime = GameManager.Instance.GetDateTimeNow();
			System.TimeSpan diffTime = nowDateTime - friendinfo.lastSendInviteDate;
			bool beforeCheck = friendinfo.bMultiCheck_Invite;
			// Toggles only eligible friends (not blocked, supported device, invite cycle passed);
			// anyone else is forced unticked.
			if (friendinfo.kakaoBlock == false && friendinfo.kakaoSupportedDevice == true && diffTime.TotalSeconds >= inviteCycleTime)
			{
				friendinfo.bMultiCheck_Invite = !friendinfo.bMultiCheck_Invite;
			}
			else
			{
				friendinfo.bMultiCheck_Invite = false;
			}
			
			// The pending count changes only when the tick actually flipped, so it stays equal to
			// the number of ticked friends.
			if (beforeCheck != friendinfo.bMultiCheck_Invite)
			{
				if (friendinfo.bMultiCheck_Invite)
				{
					inviteCheckCount ++;
				}
				else
				{
					inviteCheckCount --;
				}
			}
			
			inviteTab.mScrollIndex = -1;
			inviteTab.UpdateScroll();
		}
	}
	
	/// <summary>
	/// The four reward cards are created once, 180 units apart from x = -372 (-372, -192, -12,
	/// 168), and then refilled on each opening from the 10, 20, 30 and 40 invite reward tables.
	/// </summary>
	private void InitAcheivementReward()
	{
		if (inviteRewarCard == null)
		{
			inviteRewarCard = new ItemCardBase[4];
			GameObject itemPrefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
				
			for (int i = 0; i < 4; i++)
			{
				GameObject go = Instantiate(itemPrefab) as GameObject;
				go.transform.parent = inviteTab.rewardItemCardParentObj.transform;
          		go.transform.localPosition = new Vector3(-372, -237, 10) + new Vector3(180*i, 0.0f, 0.0f);
          		go.transform.localScale = new Vector3(0.26f, 0.26f, 1.0f);
          		go.transform.localRotation = Quaternion.identity;
				go.SetActive(true);

				inviteRewarCard[i] = go.GetComponent<ItemCardBase>();
			}
		}
		
		GameManager.InviteFriendRewardTable data = GameManager.Instance.GetInviteFriendRewardTable(10);
		inviteRewarCard[0].MakeCard(data.itemCode1, CardBase.UniformType.HOME_PLAYER);
		inviteTab.invite10RewardLabel.text = data.rewardText;
		
		data = GameManager.Instance.GetInviteFriendRewardTable(20);
		inviteRewarCard[1].MakeCard(data.itemCode1, CardBase.UniformType.HOME_PLAYER);
		inviteTab.invite20RewardLabel.text = data.rewardText;
		
		data = GameManager.Instance.GetInviteFriendRewardTable(30);
		inviteRewarCard[2].MakeCard(data.itemCode1, CardBase.UniformType.HOME_PLAYER);
		inviteTab.invite30RewardLabel.text = data.rewardText;
		
		data = GameManager.Instance.GetInviteFriendRewardTable(40);
		inviteRewarCard[3].MakeCard(data.itemCode1, CardBase.UniformType.HOME_PLAYER);
		inviteTab.invite40RewardLabel.text = data.rewardText;
	}
	
	/// <summary>
	/// Each milestone marker turns on once the lifetime invite total reaches 10, 20, 30 or 40.
	/// </summary>
	private void UpdateAchievementReward()
	{
		int totalInvitedCount = GameManager.Instance.myTotalInviteFriendCount.v;
		inviteTab.invitedCountLabal.text = totalInvitedCount.ToString();
		inviteTab.inviteAchievementObj[0].SetActive(totalInvitedCount >= 10);
		inviteTab.inviteAchievementObj[1].SetActive(totalInvitedCount >= 20);
		inviteTab.inviteAchievementObj[2].SetActive(totalInvitedCount >= 30);
		inviteTab.inviteAchievementObj[3].SetActive(totalInvitedCount >= 40);
	}
	
	/// <summary>
	/// openType sets the button layout: types 1, 5 and 6 show a centered OK only, while types 2, 3
	/// and 4 show OK and Cancel at the base position. Any other type, such as 7, leaves the buttons
	/// as the previous call set them.
	/// </summary>
	private void OpenPopupPanel1(string text1, string text2, int openType)
	{
		popupPanel1_OpenType = openType;
		popupPanel1_Label1.text = text1;
		popupPanel1_Label2.text = text2;
		if (popupPanel1_OpenType == 1)
		{
			popupPanel1_OkButtonObj.transform.localPosition = popupPanel1_OkButtonSecondPos;
			popupPanel1_OkButtonObj.SetActive(true);
			popupPanel1_CancelButtonObj.SetActive(false);
		}
		else if (popupPanel1_OpenType == 2)
		{
			popupPanel1_OkButtonObj.transform.localPosition = popupPanel1_OkButtonBasePos;
			popupPanel1_OkButtonObj.SetActive(true);
			popupPanel1_CancelButtonObj.SetActive(true);
		}
		else if (popupPanel1_OpenType == 3)
		{
			popupPanel1_OkButtonObj.transform.localPosition = popupPanel1_OkButtonBasePos;
			popupPanel1_OkButtonObj.SetActive(true);
			popupPanel1_CancelButtonObj.SetActive(true);
		}
		else if (popupPanel1_OpenType == 4)
		{
			popupPanel1_OkButtonObj.transform.localPosition = popupPanel1_OkButtonBasePos;
			popupPanel1_OkButtonObj.SetActive(true);
			popupPanel1_CancelButtonObj.SetActive(true);
		}
		else if (popupPanel1_OpenType == 5)
		{
			popupPanel1_OkButtonObj.transform.localPosition = popupPanel1_OkButtonSecondPos;
			popupPanel1_OkButtonObj.SetActive(true);
			popupPanel1_CancelButtonObj.SetActive(false);
		}
		else if (popupPanel1_OpenType == 6)
		{
			popupPanel1_OkButtonObj.transform.localPosition = popupPanel1_OkButtonSecondPos;
			popupPanel1_OkButtonObj.SetActive(true);
			popupPanel1_CancelButtonObj.SetActive(false);
		}
		popupPanelParentObj1.SetActive(true);
	}
	
	/// <summary>
	/// Closes the popup and then acts according to the type stored by the last OpenPopupPanel1
	/// call.
	/// </summary>
	private void ClickPopup1OkButton()
	{
		if (popupPanel1_OpenType == 1)		// 일일 최대 초대 회수 초과 알림..
		{
			popupPanelParentObj1.SetActive(false);
			// A reserved message is shown as type 5 and then cleared, so it appears only once.
			if (popupPanel1_reserveText != string.Empty)
			{
				OpenPopupPanel1(popupPanel1_reserveText, string.Empty, 5);
				popupPanel1_reserveText = string.Empty;
			}
		}
		else if (popupPanel1_OpenType == 2)		// 전체선택 친구 소셜 포인트 보내기 확인.
		{
			popupPanelParentObj1.SetActive(false);
			SendFriendAllList();
		}
		else if (popupPanel1_OpenType == 3)		// 특정선택 친구 소셜 포인트 보내기 확인
		{
			popupPanelParentObj1.SetActive(false);
			SendFriendSelectList();
		}
		else if (popupPanel1_OpenType == 4)		// 소셜포인트 보낼사람이 없습니다.
		{
			popupPanelParentObj1.SetActive(false);
		}
		else if (popupPanel1_OpenType == 5)		// invite후 알림
		{
			popupPanelParentObj1.SetActive(false);
			// 초대, 보상지급 표시 끊음. 서버에서 메시지.
		}
		else if (popupPanel1_OpenType == 6) 	// 소셜포인트 결과 알림
		{
			popupPanelParentObj1.SetActive(false);
			// After the social-point result, a second popup may follow for inactive friends.
			OpenInActivityUserInfoPopup();
		}
		else if (popupPanel1_OpenType == 7) 	// 휴먼 유저에게 선물하기 알림.
		{
			popupPanelParentObj1.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows nothing unless the run reached inactive friends; the gold shown is 500 per friend, so
	/// 3 friends show 1500.
	/// </summary>
	private void OpenInActivityUserInfoPopup()
	{
		if (getTotalInActivityUserCount > 0)
		{
			OpenPopupPanel1(string.Format("오랫동안 접속하지 않은\n[468b0b]친구 {0}명[-]에게 메세지를 보내고\n[468b0b]{1}골드[-]를 획득했습니다." , getTotalInActivityUserCount, (getTotalInActivityUserCount*500)), "지급 보상은 우편함에서 확인해주세요.", 7);
		}
	}
	
	private void ClickPopup1CancelButton()
	{
		popupPanelParentObj1.SetActive(false);
	}
	private void OpenPopupPanel2(string text1, string text2, string text3)
	{
		popupPanel2_Label1.text = text1;
		popupPanel2_Label2.text = text2;
		popupPanel2_Label3.text = text3;
		popupPanelParentObj2.SetActive(true);
	}
	private void ClickPopup2OkButton()
	{
		popupPanelParentObj2.SetActive(false);
	}
	
	/// <summary>
	/// A spin needs at least 100 points. Input is blocked and the button disabled until
	/// NetUseInvitePointResult returns.
	/// </summary>
	private void ClickInvitePointButton()
	{
		if (GameManager.Instance.myInvitePointCount.v < 100)
			return;
		boxColliderCoverObj.SetActive(true);
		inviteTab.invitePointButton.isEnabled = false;
		NetManager.Instance.UseInvitePointRequest(new NetManager.CallBackFunc(NetUseInvitePointResult));
	}
	
	/// <summary>
	/// Unblocks input and redraws the gauge whatever the result. A roulette starts only when the
	/// server succeeded and set a positive first reward item code.
	/// </summary>
	public void NetUseInvitePointResult(bool bSuccess, int resultValue)
	{
		boxColliderCoverObj.SetActive(false);
		UpdateInvitePoint();
		if (bSuccess == true)
		{
			if (GameManager.Instance.rewardItemCode[0] > 0)
			{
				GameManager.Instance.UpdateTopBar();
				UpdateInvitePoint();
				
				// The roulette panel is created on first use as a child of this panel, 200 units
				// toward the camera on z, and kept for later spins.
				if (roulettePanel == null)
				{
					GameObject go = Instantiate(Resource.Load<GameObject>("Prefabs/RoulettePanel")) as GameObject;
					if (go != null)
					{
						go.gameObject.transform.parent = this.transform;
	          			go.gameObject.transform.localPosition = new Vector3(0, 0, -200.0f);
	          			go.transform.localScale = Vector3.one;
	          			go.transform.localRotation = Quaternion.identity;
						roulettePanel = go.GetComponent<CardCombineRoulettePanel>();
					}
				}
				boxColliderCoverObj.SetActive(false);
				
				UpdateInvitePoint();
				roulettePanel.OpenInvitePointReward(GameManager.Instance.rewardItemCode[0], GameManager.Instance.rewardItemCount[0]);
				
				roulettePanel.StartRoulette(4);
			}
		}
	}
	
	#endregion

	/// <summary>
	/// Chains three server requests, each started only from the previous reply. The second and
	/// third must also return 1. Only after all three succeed are the visible game-friend or
	/// waiting-acceptance lists rebuilt; any failure stops the chain without notice.
	/// </summary>
	public void RefreshInGameFriend()
	{
		NetManager.Instance.InGameFriendInfoRequest(delegate(bool s, int r) {
			if (s)
			{
				NetManager.Instance.InGameFriendInfoRequest_InGameFriend(delegate(bool s2, int r2) {
					if (s2 && r2 == 1)
					{
						NetManager.Instance.InGameFriendInfoRequest_InGameFriendRecv(delegate(bool s3, int r3) {
							if (s3 && r3 == 1)
							{
								if (gameFriendsTabParentObj.activeSelf)
								{
									gameFriendsTab.ReinitScroll();
								}
								if (makeFriendsTabParentObj.activeSelf)
								{
									if (makeFriendsTab.waitAcceptanceParentObj.activeSelf)
									{
										makeFriendsTab.waitAcceptanceTab.ReinitScroll();
									}
								}
							}
						});
					}
				});
			}
		}, 1);
	}
}
