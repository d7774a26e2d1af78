/*
 * Shows the end-of-match reward screen and runs its exit actions. InitPanel runs only the first
 * time the panel opens. It fills the gold labels and packs the nonzero reward item codes into
 * cards. Each card gets a reveal effect, and a digit roulette spins on the gold label. The shared
 * bGoldRoulette flag decides which of four paths plays the gold effect: a mouse click, the
 * roulette finishing, the last card appearing, or the no-card wait. Whichever runs first sets the
 * flag and the later ones skip it. The exit buttons stay disabled until the cards or the wait
 * finish. Leaving goes to the scout panel, a Facebook feed post, or LeaveScene, and friendly games
 * also offer a rematch and an add-friend request.
 */
using UnityEngine;
using System.Collections;
using System;
public class GameResultFinalResultPanel : MonoBehaviour {
	public GameResultPanel resultPanel;
	public GameResultScoutPanel gameResultScoutPanel;
	/// <summary>
	/// Set by InitPanel and never cleared in this class, so OpenPanel fills the panel only on its
	/// first call.
	/// </summary>
	private bool bInit = false;
	/// <summary>
	/// Only slots 0 to rewardItemTotalCount-1 are filled, in the packed order built by InitPanel.
	/// </summary>
	private ItemCardBase[] rewardItemCard = new ItemCardBase[3];
	private float allOpenCardTime = -1;
	
	public GameObject bgPanelObj;
	public UILabel goldLabel;
	public UILabel goldBonusLabel1;
	public UILabel goldBonusLabel2;
	public UIButton goToLobbyButton;
	
	public GameObject noRewardCardObj;
	public GameObject itemCardParentObj;
	public GameObject goldLabelParentObj;
	public GameObject bonus1ParentObj;
	public GameObject bonus2ParentObj;
	public GameObject rewardGoldBackObj;
	public UISprite goldMarkSprite;
	
	/// <summary>
	/// Packed copies of the GameManager reward arrays, with the nonzero codes moved to the front.
	/// </summary>
	int[] rewardItemCode = new int[3];
	int[] rewardItemCount = new int[3];
	int currentSelectCount = 0;
	int rewardItemTotalCount = 0;
	
	/// <summary>
	/// Created on first use by StartAnimation and reused after that.
	/// </summary>
	GameObject effectObj = null;
	/// <summary>
	/// Holds the loaded prefab itself, not an instance; ShowGetCardEffect instantiates one copy per
	/// card.
	/// </summary>
	GameObject getCardEffect = null;
	
	/// <summary>
	/// Set once the final gold value is on the label and the gold effect has started. The roulette
	/// coroutine exits on its next tick when it sees this flag.
	/// </summary>
	bool bGoldRoulette = false;
	
	public GameObject facebookAskPanel;
	public GameObject facebookLoginNoticePanel;
	public UICheckbox facebookPostCheck;
	
	public UIButton rematchFriendModeBtn;
	public UIButton addFriendBtn;
	public GameObject rematchFriendModePopup;
	public OverCostPopup overCostPopup;
	
	/// <summary>
	/// Created on first use by either OpenNormalPopup or ClickAddFriendBtn, then reused. Only
	/// OpenNormalPopup assigns the OK, confirm and cancel handlers.
	/// </summary>
	NormalPopup normalPopup = null;
	public GameObject rootAnchorParentObj;
	
	// Tutorial Event
	bool CheckTutorial() {
		// Starts the FIRST_DRAW_LOSE tutorial only when no tutorial is running and that one can
		// launch. The tutorial's end-scene handler is set to return to the main lobby.
		TutorialManager TM = TutorialManager.Instance;
		if(!TM.isRunning() && TM.isLaunchable(Tutorial.Category.FIRST_DRAW_LOSE)) {
			TM.ClearReceiver();
			TM.onEndScene = delegate(int sceneNo) {
				GameManager.Instance.EnterToMainLobby();
			};
			TM.SetProperty(Tutorial.Category.FIRST_DRAW_LOSE, 1);
			Tutorial.Instance.StartScene(Tutorial.Category.FIRST_DRAW_LOSE, 1);
			return true;
		}
		return false;
	}
	
	void Start() {
		CheckTutorial();
	}
	
	void Update () {
		// A first left click or tap skips the roulette: the real value is written at once and the
		// gold effect starts.
		if (bGoldRoulette == false) {
			if (Input.GetMouseButtonDown(0)) {
				goldLabel.text = GameManager.Instance.rewardGameGold.ToString();
				StartAnimation();
				bGoldRoulette = true;
			}
		}
	}
	
	public void OpenPanel() {
		if (bInit == false) {
			InitPanel();
		}
	}
	
	void InitializeIngameFriendAddButton()
	{
		// Hidden first, so every early return below leaves the button hidden. It is shown only in
		// a friendly game with invites configured, when the enemy id is in none of the five lists.
		// Each id compare ignores case.
		addFriendBtn.gameObject.SetActive(false);
		if(!GameManager.Instance.friendlyModeGame)
			return;
		
		// Other over level cannot
		if(!GameManager.Instance.configShowInvite)
			return;
		
		// Already
		if(GameManager.Instance.myIngameFriendList.Exists(info =>
			0 == String.Compare(info.kakaoId, GameManager.Instance.enemyKakaoId, true)))
			return;
		
		// Already
		if(GameManager.Instance.myFacebookFriendList.Exists(info =>
			0 == String.Compare(info.kakaoId, GameManager.Instance.enemyKakaoId, true)))
			return;
		
		// Already - request
		if(GameManager.Instance.myIngameFriendReqList.Exists(info =>
			0 == String.Compare(info.kakaoId, GameManager.Instance.enemyKakaoId, true)))
			return;
		
		// Already - recv request
		if(GameManager.Instance.myIngameFriendRecvList.Exists(info =>
			0 == String.Compare(info.kakaoId, GameManager.Instance.enemyKakaoId, true)))
			return;
		
		// The recommend list also counts as already known.
		if(GameManager.Instance.myIngameFriendRecommendList.Exists(info =>
			0 == String.Compare(info.kakaoId, GameManager.Instance.enemyKakaoId, true)))
			return;
		
		addFriendBtn.gameObject.SetActive(true);
	}
	
	void InitPanel() {
		// Set first so a later OpenPanel call does not rebuild the panel.
		bInit = true;
		currentSelectCount = 0;
		allOpenCardTime = -1;
		bGoldRoulette = false;
		
		// Hidden by default; only friendly games show it.
		rematchFriendModeBtn.gameObject.SetActive(false);
		InitializeIngameFriendAddButton();
		
		facebookPostCheck.gameObject.SetActive(false);
		
		if (GameManager.Instance.friendlyModeGame) {
			rematchFriendModeBtn.gameObject.SetActive(true);
			facebookPostCheck.gameObject.SetActive(true);
			
			// In friendly mode the lobby and rematch buttons sit side by side, at x = -120 and x =
			// 120.
			Vector3 pos = goToLobbyButton.gameObject.transform.localPosition;
			pos.x = -120;
			goToLobbyButton.gameObject.transform.localPosition = pos;
			pos = rematchFriendModeBtn.gameObject.transform.localPosition;
			pos.x = 120;
			rematchFriendModeBtn.gameObject.transform.localPosition = pos;
			
			// The post checkbox is offered only when IsFacebookFeedWritable holds. Otherwise it is
			// unchecked and hidden, so ClickGoToLobbyButton will not post.
			if (IsFacebookFeedWritable() == true) {
				facebookPostCheck.isChecked = GameManager.Instance.gameOption.facebookUpdate_FriendlyMatch;
			} else {
				facebookPostCheck.isChecked = false;
				facebookPostCheck.gameObject.SetActive(false);
			}
		}
		
		GameManager gameMang = GameManager.Instance;
		
		if (gameMang.rewardGameGold > 0)
		{
			SoundManager.Instance.PlaySound(1054, 0.0f, 1, false, 0.0f);
		}
		
		long fieldBonusGold = gameMang.rewardFieldGold;
		long missionBonusGold = gameMang.rewardMissionGold;
		
		// The field bonus text is left blank in minimap battle and multiplayer games.
		if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE ||
	        	GameManager.Instance.multiModeGame == true) {
			goldBonusLabel1.text = "";
		} else {
			goldBonusLabel1.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(908), fieldBonusGold);
		}
		
		// A rival mission table takes precedence over a club owner one. The second bonus label
		// stays hidden when the mission bonus is 0.
		if (missionBonusGold > 0 &&MissionManager.Instance.rivalMissonCompleteTable != null) {
			goldBonusLabel2.gameObject.SetActive(true);
			goldBonusLabel2.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(909), missionBonusGold);
		} else if (missionBonusGold > 0 && MissionManager.Instance.clubOwnerMissonCompleteTable != null) {
			goldBonusLabel2.gameObject.SetActive(true);
			goldBonusLabel2.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(910), missionBonusGold);	
		} else {
			goldBonusLabel2.gameObject.SetActive(false);
		}
		
		// The idle background animation depends on whether the second bonus label is visible;
		// StartAnimation makes the same check.
		if (goldBonusLabel2.gameObject.activeSelf == true) {
			bgPanelObj.animation.Play("FinalResultPanel_BgPanel_GoldBonus_Defalut");
		} else {
			bgPanelObj.animation.Play("FinalResultPanel_BgPanel_Gold_Defalut");
		}
		
		// The shift of 15 units is relative to the current position, so it relies on InitPanel
		// running only once.
		if (BoostManager.finalGoldUp == true) {
			rewardGoldBackObj.SetActive(true);
			goldMarkSprite.spriteName = "double_gold1";
			goldMarkSprite.transform.localPosition = new Vector3(goldMarkSprite.transform.localPosition.x - 15, goldMarkSprite.transform.localPosition.y, goldMarkSprite.transform.localPosition.z);
		} else {
			rewardGoldBackObj.SetActive(false);
			goldMarkSprite.spriteName = "Player_Grade_GoldIcon";
		}
		goldMarkSprite.MakePixelPerfect();
		
		// Packing example: source codes {0, 12, 7} give rewardItemCode {12, 7, 0} and
		// rewardItemTotalCount 2.
		rewardItemTotalCount = 0;
		for(int i=0; i<3; i++) {
			rewardItemCode[i] = 0;
			rewardItemCount[i] = 0;
		}
		for(int i=0; i<3; i++) {
			if (gameMang.rewardItemCode[i] > 0) {
				rewardItemCode[rewardItemTotalCount] = gameMang.rewardItemCode[i];
				rewardItemCount[rewardItemTotalCount] = gameMang.rewardItemCount[i];
				rewardItemTotalCount++;
			}
		}
		
		for (int n = 0; n < rewardItemTotalCount; n++) {
			GameObject rewardCardObj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
			rewardCardObj = Instantiate(rewardCardObj) as GameObject;
			rewardItemCard[n] = rewardCardObj.GetComponent<ItemCardBase>();
			rewardItemCard[n].MakeCard(rewardItemCode[n], rewardItemCount[n], CardBase.UniformType.HOME_PLAYER);
			rewardItemCard[n].transform.parent = itemCardParentObj.transform;
			// Cards are centred with a spacing of 186. For 3 cards x is -186, 0 and 186; for 2 it
			// is -93 and 93; for 1 it is 0. Each stays inactive until its effect finishes.
			rewardItemCard[n].transform.localPosition = new Vector3(-93*(rewardItemTotalCount-1) + n * 186, -116, 0);
			rewardItemCard[n].transform.localScale = new Vector3(0.65f, 0.65f, 1);
			rewardItemCard[n].transform.localRotation = Quaternion.identity;
			rewardItemCard[n].gameObject.SetActive(false);
		}
		
		// These stay disabled until ShowGetItemCard shows the last card, or until WaitGoldEffect
		// ends when there are no cards.
		goToLobbyButton.isEnabled = false;
		rematchFriendModeBtn.isEnabled = false;
		addFriendBtn.isEnabled = false;
		
		if (rewardItemTotalCount > 0) {
			itemCardParentObj.SetActive(true);
			noRewardCardObj.SetActive(false);
			
			// All reveal coroutines start in the same frame and each waits 0.5 s, so the cards
			// appear together.
			for (int i = 0; i < rewardItemTotalCount; i++) {
				StartCoroutine(ShowGetCardEffect(i));
			}
		} else {
			itemCardParentObj.SetActive(false);
			noRewardCardObj.SetActive(true);
			
			// With no cards, the same 0.5 s delay stands in for the reveal.
			StartCoroutine(WaitGoldEffect(0.5f));
		}	
		
		long baseRewardGold = gameMang.rewardGameGold;
		// The roulette runs whether or not there are cards; whichever path sets bGoldRoulette
		// first ends it.
		StartCoroutine(StartNumberAnimation(baseRewardGold));
		
		string baseRewardGoldString = baseRewardGold.ToString();
		string bonusRewardGold1String = fieldBonusGold.ToString();
		string bonusRewardGold2String = missionBonusGold.ToString();
		
		// Offsets assume a 5-digit base and 2-digit bonuses, moving 30, 20 and 15 units per
		// missing digit. Example: base 1200 and field bonus 5 give goldPos 30 and goldPos1 20.
		// That puts bonus1 at -30 and the gold label at 25. Longer strings give negative offsets.
		if (missionBonusGold > 0) {
			float goldPos = (5 - baseRewardGoldString.Length) * 30.0f;
			float goldPos1 = (2 - bonusRewardGold1String.Length) * 20.0f;
			float goldPos2 = (2 - bonusRewardGold2String.Length) * 15.0f;
			
			bonus1ParentObj.transform.localPosition = new Vector3(-(goldPos), 0, 0);
			bonus2ParentObj.transform.localPosition = new Vector3(-(goldPos + goldPos1), 0, 0);
			goldLabelParentObj.transform.localPosition = new Vector3(((goldPos + goldPos1 + goldPos2) * 0.5f), 0, 0);
		} else {
			float goldPos = (5 - baseRewardGoldString.Length) * 30.0f;
			float goldPos1 = (2 - bonusRewardGold1String.Length) * 20.0f;
			
			bonus1ParentObj.transform.localPosition = new Vector3(-(goldPos), 0, 0);
			goldLabelParentObj.transform.localPosition = new Vector3(((goldPos + goldPos1) * 0.5f), 0, 0);
		}
		
		CheckMultiDeckEffect();
	}
	
	/// <summary>
	/// Spins one random digit per character of the final value, then locks the digits right to
	/// left.
	/// </summary>
	IEnumerator StartNumberAnimation(long baseRewardGold) {
		string rewardGoldText = baseRewardGold.ToString();
		int[] rewardValue = new int[rewardGoldText.Length];
		float[] stopTime = new float[rewardGoldText.Length];
		
		for (int i = 0; i < rewardValue.Length; i++) {
			rewardValue[i] = UnityEngine.Random.Range(0, 10);
		}
		for (int i = 0; i < rewardValue.Length; i++) {
			// The leftmost digit stops last. For 3 digits, index 0 stops at +3.1 s, index 1 at
			// +2.4 s and index 2 at +1.7 s.
			stopTime[i] = Time.time + 1.0f + ((rewardValue.Length - i) * 0.7f);
		}
		
		string curText = string.Empty;
		for (int i = 0; i < rewardValue.Length; i++) {
			curText += rewardValue[i];
		}
		goldLabel.text = curText;
		
		float tickTime = 0.03f;
		while (true) {
			yield return new WaitForSeconds(tickTime);
			
			// If a click or the card reveal already wrote the final value, the coroutine exits
			// without touching the label.
			if (bGoldRoulette == true) {
				yield break;
			}
			
			curText = string.Empty;
			for (int i = 0; i < rewardValue.Length; i++) {
				// Before its stop time a digit counts up mod 10. After it, stopTime becomes -1 so
				// the real character stays locked.
				if (stopTime[i] >= 0 && stopTime[i] >= Time.time) {
					rewardValue[i] = (rewardValue[i] + 1) % 10;
					curText += rewardValue[i];
				} else {
					stopTime[i] = -1;
					curText += rewardGoldText[i];
				}
			}
			goldLabel.text = curText;
			
			// Index 0 has the latest stop time, so once it locks, every digit has locked.
			if (stopTime[0] < 0) {
				break;	
			}
		}
		
		// Reached only when the roulette finished before any other path set the flag.
		StartAnimation();
		bGoldRoulette = true;
	}
	
	void StartAnimation() {
		// The effect is made once under the background panel and stopped, so the Play calls below
		// start it from the beginning.
		if (effectObj == null) {
			effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/FinalResultPanel_GoldBonus_EF");
			effectObj = Instantiate(effectObj) as GameObject;
			effectObj.gameObject.transform.parent = bgPanelObj.transform;
			effectObj.gameObject.transform.localPosition = Vector3.zero;
			effectObj.gameObject.transform.localScale = Vector3.one;
			effectObj.gameObject.transform.localRotation = Quaternion.identity;
			effectObj.animation.Stop();
		};
		
		// Minimap battles always use the battle gold effect, whatever the bonus label shows.
		if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE) {
			bgPanelObj.animation.Play("FinalResultPanel_BgPanel_Gold");
			effectObj.animation.Play("FinalResultPanel_BattleGold_EF");
		} else {
			if (goldBonusLabel2.gameObject.activeSelf == true) {
				bgPanelObj.animation.Play("FinalResultPanel_BgPanel_GoldBonus");
				effectObj.animation.Play("FinalResultPanel_GoldBonus_EF");
			} else {
				bgPanelObj.animation.Play("FinalResultPanel_BgPanel_Gold");
				effectObj.animation.Play("FinalResultPanel_Gold_EF");
			}
		}
	}
	
	// Callback - Change to soccer lobby
	void ClickGoToLobbyButton() {
		// After a loss, a roll of 0–29 out of 0–99 (30%) opens the scout panel instead. This needs
		// both missions incomplete and a league round below the schedule count. The scout path
		// hides this panel without calling GoToLobby.
		bool bScoutShow = false;
		if (GameManager.Instance.myTeamScore.v < GameManager.Instance.enemyTeamScore.v) {
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<30 &&
			   MissionManager.Instance.clubOwnerMissionComplete == false&&					// Not mission winng
			   MissionManager.Instance.rivalMissionComplete == false&&						// Not mission winng
			   GameManager.Instance.mySingleLeagueRound < GameManager.Instance.singleLeagueMatchScheduleList.Count) {		// Not final round
				bScoutShow = true;
			}
		}
		
		if (bScoutShow) {
			gameResultScoutPanel.OpenPanel();
			gameObject.SetActive(false);
		} else if (this.facebookPostCheck.gameObject.activeSelf && this.facebookPostCheck.isChecked){
			FacebookAsk_OK();
		} else {
			this.GoToLobby();
		}
	}
	
#region Facebook feedpost check
	void ClickFacebookPostBtn() {
		// A friendly game with Facebook connected asks to post; any other case shows the login
		// notice.
		if (GameManager.Instance.friendlyModeGame && KakaoManager.Instance.IsConnectedToFacebook) {
			facebookAskPanel.SetActive(true);
		} else {
			facebookLoginNoticePanel.SetActive(true);
		}
	}
	
	bool IsFacebookFeedWritable() {
		// True only for a shutout won by 3 or more goals: 3-0 passes, 2-0 and 4-1 do not.
		return GameManager.Instance.myTeamScore.v >= (GameManager.Instance.enemyTeamScore.v + 3) && GameManager.Instance.enemyTeamScore.v == 0;
	}
	
	public void FacebookAsk_OK() {
		string title = GameManager.Instance.enemyTeamName;
		string caption = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3017), GameManager.Instance.enemyTeamName);
		string description = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3018), GameManager.Instance.enemyTeamName);
		string action = GameManager.Instance.GetLocalizationSystemTxt(3071);
		
		// The lobby is entered whether or not the post succeeded.
		KakaoManager.Instance.FacebookFeedDialog (caption, description, action, delegate(string param, bool success) {
			GoToLobby();
		});
	}

	public void FacebookAsk_Cancel() {
		facebookAskPanel.SetActive(false);
		GoToLobby();
	}

	public void FacebookLoginNotice_OK() {
		// The notice closes only on a successful connection; on failure it stays open.
		KakaoManager.Instance.ConnectToFacebook(new KakaoManager.CallBackFunc(delegate(string param, bool success){
			if (success)
				facebookLoginNoticePanel.SetActive(false);
		}));
	}

	public void FacebookLoginNotice_Cancel() {
		facebookLoginNoticePanel.SetActive(false);
	}
#endregion

#region Rematch friend mode button event handler
	void ClickRematchFriendModeBtn() {
		rematchFriendModePopup.SetActive(true);
	}
	
	void OkRematchFriendMode() {
		// Checks run in order: full inventory, then fewer than 1 whistle, then player cost over
		// the limit. Each one closes the rematch popup before showing its own message.
		if (GameManager.Instance.IsFullInventory() == true) {
			rematchFriendModePopup.SetActive(false);
			OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(22), NormalPopup.ButtonsStyle.Ok);
			return;
		}
		
		//party rest capability - Evening soccer issue 269
		if (GameManager.Instance.myWhistleCount.v < 1){
            rematchFriendModePopup.SetActive(false);
            GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE , 1);
            return;
        }
		
		if (GameManager.Instance.GetCurrentMyPlayerTotalCost() > GameManager.Instance.myLimitCost.v) {
			rematchFriendModePopup.SetActive(false);
			overCostPopup.OpenPopup();
		}
		else {
			rematchFriendModePopup.SetActive(false);
			// Only when all three checks pass is the rematch sent to the server, against the same
			// enemy id.
			NetManager.Instance.FriendlyMatchStart_Request(new NetManager.CallBackFunc(FriendlyMatchStartResult_fromNet), 1, GameManager.Instance.enemyKakaoId, GameManager.Instance.enemyKakaoProfileImageURL);
		}
	}
	
	public void FriendlyMatchStartResult_fromNet(bool bSuccess, int resultValue) {
		if (bSuccess) {
			// On success the league end-reward flag is cleared and the loading panel opens. The
			// game is then marked friendly before the play scene loads.
			GameManager.Instance.nIsSingleLeagueEndReward = 0;
			SceneManager.Instance.OpenGameLoadingPanel(true, transform.parent.gameObject);
			GameManager.Instance.friendlyModeGame = true;
			GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
			SceneManager.Instance.LoadLevel("SingleActionPlay");
		} else {
			OpenNormalPopup("ERROR : friendly match server error!", NormalPopup.ButtonsStyle.Ok);
		}
	}
	
	public void OpenNormalPopup(string text, NormalPopup.ButtonsStyle buttonStyle = NormalPopup.ButtonsStyle.Ok) {
		// The popup is built under the root anchor on first use. Its button style is set again on
		// every call.
		if (normalPopup == null) {
			GameObject normalPopupObj = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
			normalPopupObj = Instantiate(normalPopupObj) as GameObject;
			Transform normalPopupTransform = normalPopupObj.transform;
			normalPopupTransform.parent = rootAnchorParentObj.transform;
			normalPopupTransform.localScale = Vector3.one;
			normalPopupTransform.localRotation = Quaternion.identity;
			normalPopupTransform.localPosition = Vector3.zero;
			normalPopup = normalPopupObj.GetComponent<NormalPopup>();
			normalPopup.onClickOkButton = delegate(NormalPopup.Button button) {
				normalPopup.ClosePopup();
			};
			normalPopup.onClickConfirmButton = ClickNormalPopupConfirmButton;
			normalPopup.onClickCancelButton = ClickNormalPopupCancelButton;
		}
		normalPopup.buttonsStyle = buttonStyle;
		normalPopup.OpenPopup(text, string.Empty);
	}
	
	void ClickNormalPopupConfirmButton(NormalPopup.Button clickButton) {
		if (normalPopup != null) {
			normalPopup.ClosePopup();
		}
	}
	
	void ClickNormalPopupCancelButton(NormalPopup.Button clickButton) {
		if (normalPopup != null) {
			normalPopup.ClosePopup();
		}
	}
	
	void CancelRematchFriendMode() {
		rematchFriendModePopup.SetActive(false);
	}
#endregion

#region Add friend button event handler
	void ClickAddFriendBtn()
	{
		// Built the same way as in OpenNormalPopup, but this method passes callbacks per call
		// instead of assigning handlers.
		if (normalPopup == null) {
			GameObject normalPopupObj = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
			normalPopupObj = UnityEngine.Object.Instantiate(normalPopupObj) as GameObject;
			Transform normalPopupTransform = normalPopupObj.transform;
			normalPopupTransform.parent = rootAnchorParentObj.transform;
			normalPopupTransform.localScale = Vector3.one;
			normalPopupTransform.localRotation = Quaternion.identity;
			normalPopupTransform.localPosition = Vector3.zero;
			normalPopup = normalPopupObj.GetComponent<NormalPopup>();
		}
		
		// A full friend list is checked before a full request list; either one stops the request.
		if(GameManager.Instance.IsMyIngameFriendListFull)
		{
			normalPopup.OpenOkPopup(GameManager.Instance.GetLocalizationSystemTxt(3082), string.Empty, (btn) => {
				normalPopup.ClosePopup();
			});
			return;
		}
		
		if(GameManager.Instance.IsMyIngameFriendRequestListFull)
		{
			normalPopup.OpenOkPopup(GameManager.Instance.GetLocalizationSystemTxt(3108), string.Empty, (btn) => {
				normalPopup.ClosePopup();
			});
			return;
		}
		
		normalPopup.OpenConfirmCancelPopup(string.Format(GameManager.Instance.GetLocalizationSystemTxt(2817), GameManager.Instance.enemyTeamName), string.Empty
			, (btn) => {
				// Confirm
				normalPopup.ClosePopup();
				NetManager.Instance.InGameFriendAddRequest(new NetManager.CallBackFunc((bool bSuccess, int resultValue) =>
				{
					// Starts as the localized success text. Known failure codes replace it, and
					// other failure codes keep it.
					string text = GameManager.Instance.GetLocalizationSystemTxt(2818);
					if (!bSuccess) {
						switch (resultValue) {
						case 7401:
							text = "Too many ingame friend requests";
							break;
						case 7402:
							text = "Count limit error";
							break;
						case 7403:
							text = "Count limit error!";
							break;
						case 7404:
							text = "Already exists!";
							break;
						case 7405:
							text = "Cannot send ingame friend request!";
							break;
						case 7406:
							text = "Cannot add yourself!";
							break;
						}
					}
					normalPopup.OpenOkPopup(text, string.Empty, (b) => {
						normalPopup.ClosePopup();
					});
					
					// The button is hidden after any server reply, success or failure.
					addFriendBtn.gameObject.SetActive(false);
				}), GameManager.Instance.enemyKakaoId);
			}, (btn) => {
				// Cancel
				normalPopup.ClosePopup();
			});
	}
#endregion
	
	void GoToLobby()
	{
		// Disabling all three buttons blocks a second exit while LeaveScene waits.
		goToLobbyButton.isEnabled = false;
		rematchFriendModeBtn.isEnabled = false;
		addFriendBtn.isEnabled = false;
		StartCoroutine(LeaveScene());
	}
	
	IEnumerator LeaveScene() {
		// Polls every frame until the result panel clears its group-battle wait flag, then leaves
		// play.
		while (resultPanel.bWaitGroupBattleContinueWinResult == true) {
			yield return 0;
		}
		GameManager.Instance.LeaveGamePlay(false);
	}
	
	public void CheckMultiDeckEffect() {
		GameManager.MultiSetDeckTable setDeckTable = null;
		float posX = 0;
		float posY = 0;
		// Single league uses the SINGLE_WIN_REWARD deck at (420, 300). A minimap battle of type 1
		// outside super cup uses REMOTE_WIN_REWARD at (400, 300). Any other mode shows no tooltip.
		if (GameManager.Instance.IsSingleLeagueGameMode() == true) {
			setDeckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType((int)GameManager.MultiSetDeckEffectGroup.SINGLE_WIN_REWARD);
			posX = 420.0f;
			posY = 300.0f;
		} else if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE &&
					GameManager.Instance.battleGameType.v == 1 &&
					GameManager.Instance.superCupModeGame == false) {
			setDeckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType((int)GameManager.MultiSetDeckEffectGroup.REMOTE_WIN_REWARD);
			posX = 400.0f;
			posY = 300.0f;
		}
		if (setDeckTable != null) {
			GameObject effectRes = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");
			if (effectRes != null) {
				GameObject effectObj = Instantiate(effectRes) as GameObject;
				effectObj.transform.parent = this.transform;
				effectObj.transform.localPosition = new Vector3(posX, posY, -2);
				effectObj.transform.localScale = Vector3.one;
				effectObj.transform.localRotation = Quaternion.identity;
				MultiSetDeckTooltip tooltip = effectObj.GetComponent<MultiSetDeckTooltip>();
				if (tooltip != null) {
					tooltip.OpenTooltip(setDeckTable.function_explanation, MultiSetDeckTooltip.Align.NONE);
				}
			}
		}
	}
	
	IEnumerator ShowGetCardEffect(int index) {
		// The prefab is loaded once and made inactive, so each copy starts inactive and can be
		// placed before it is shown.
		if (getCardEffect == null) {
			getCardEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_30_FinalResultPanel_EF");
			getCardEffect.SetActive(false);
		};
		
		GameObject getEffectObj = Instantiate(getCardEffect) as GameObject;
		getEffectObj.transform.parent = itemCardParentObj.transform;
		getEffectObj.transform.localPosition = rewardItemCard[index].transform.localPosition;
		getEffectObj.transform.localScale = Vector3.one;
		getEffectObj.transform.localRotation = Quaternion.identity;
		getEffectObj.SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		// The card appears 0.5 s after its effect starts.
		ShowGetItemCard(index);
	}
	
	void ShowGetItemCard(int index) {
		rewardItemCard[index].gameObject.SetActive(true);
		// Only the card with the highest index enables the buttons and starts the gold effect,
		// when it is not already playing.
		if ((index + 1) == rewardItemTotalCount) {
			this.gameObject.animation.Stop("FinalResultPanel_CardPanel_Start");
			goToLobbyButton.isEnabled = true;
			rematchFriendModeBtn.isEnabled = true;
			addFriendBtn.isEnabled = true;
			
			if (bGoldRoulette == false) {
				goldLabel.text = GameManager.Instance.rewardGameGold.ToString();
				StartAnimation();
				bGoldRoulette = true;
			}
		}
	}
	
	IEnumerator WaitGoldEffect(float sec) {
		// Waits one frame before the delay, then does the same work ShowGetItemCard does for the
		// last card.
		yield return 0;
		yield return new WaitForSeconds(sec);
		goToLobbyButton.isEnabled = true;
		rematchFriendModeBtn.isEnabled = true;
		addFriendBtn.isEnabled = true;
		this.gameObject.animation.Stop("FinalResultPanel_CardPanel_Start");
		
		if (bGoldRoulette == false) {
			goldLabel.text = GameManager.Instance.rewardGameGold.ToString();
			StartAnimation();
			bGoldRoulette = true;
		}
	}
}
