/*
 * Drives the top bar used across lobby-type scenes. On Start it registers itself with GameManager,
 * picks a layout for the current scene and attaches currency effects. The Update* methods then
 * redraw the whistle, cash, gold and social counts from GameManager values plus local display
 * offsets. A static scene stack backs the back button: SetPrevGameScene fills it and GoToPrevScene
 * pops it, and the clickBackButton flag makes the first SetPrevGameScene call after a back
 * navigation return without recording anything. Charge, scarcity and mini-shop popups are
 * instantiated lazily once and then reused.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TopBarMenu : MonoBehaviour {

	/// <summary>
	/// Effect prefab paths loaded in Start. The gold and cash effects are parented under their
	/// groups, and the add-gold effect starts hidden until UpdateGold(true) replays it.
	/// </summary>
	public const string GOLD_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/Gold_EF";
	public const string ADDGOLD_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/UI_MoneyAscending_EF";
	public const string CASH_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/Cash_EF";

	/// <summary>
	/// Start turns this collider off, and every navigation path below (home, shop, each
	/// GoToPrevScene branch) turns it on before changing scene.
	/// </summary>
	public BoxCollider boxCollider;

	/// <summary>
	/// Set only by ShowMainLobbyStyle, so ClickOptionButton works only after the main lobby layout
	/// was applied.
	/// </summary>
	private MainLobby mainLobby;
    public GameObject bgCommonGroupObj;
	public UILabel titleLabel;
	public UILabel cardbookTitleLabel;
	public GameObject cardBookTopBar;
	public GameObject backGroupObj;
	public GameObject whistleGroupObj;
	public GameObject cashGroupObj;
	public GameObject goldGroupObj;
	public GameObject optionGroupObj;
	public GameObject socialGroupObj;
	public GameObject chattingGroupObj;
	public GameObject homeGroupObj;
	public GameObject shopGroupObj;

    // 상점 소셜 포지션 변경 작업
    public GameObject socialLocalShopGroupObj;
    public GameObject socialLocalMainLobbyGroupObj;
    public GameObject socialLocalNumberGroupObj;


	public UILabel whistleCountLabel;
	public UILabel whistleFullLabel;
	public UILabel whistleChargeTimeLabel;
	public UILabel cashNumberLabel;
	public UILabel goldNumberLabel;
	public UILabel socialNumberLabel;

	public GameObject chargePopupContainer;
	public GameObject scarcityPopupContainer;
	/// <summary>
	/// Created on first use by OpenChargePopup and OpenScarcityPopup, then kept and reopened;
	/// CloseAllPopup only deactivates them.
	/// </summary>
	private ChargePopup chargePopup;
	private ScarcityPopup scarcityPopup;

	// 미니상점에서 충전하기 버튼을 눌렀을때 소환하는 대화창
	public GameObject miniShop_chargeWhistlePanel;

	// 공통 포지션으로 초기화할때..
	private Vector3 common_whistleGroupPos = new Vector3(-230,0);
	/// <summary>
	/// Whistle, gold and cash groups all share the same common local position (-230,0), so
	/// assigning them crosswise below yields the same layout.
	/// </summary>
	private Vector3 common_goldGroupPos = new Vector3(-230,0);
	private Vector3 common_cashGroupPos = new Vector3(-230,0);
	private Vector3 common_shopGroupPos = new Vector3(-70,0);	
	private Vector3 common_chattingGroupPos = new Vector3(62,0);

	// 상점일때 공통 포지션에 비해 위치 변경이 되는 메뉴들
	private Vector3 shop_whistleGroupPos = new Vector3(-318,0);
	private Vector3 shop_goldGroupPos = new Vector3(-318,0);
	private Vector3 shop_cashGroupPos = new Vector3(-318f, 0);
	private Vector3 shop_socialGroupPos = new Vector3(-84,0);  
    private Vector3 shop_socialGroupLocalPos = new Vector3(0, 0);  // 현재 소셜 포지션이 변경되는 애니로 처리 하지 않아서 0으로 준다
	private Vector3 shop_chattingGroupMovePos = new Vector3(56,0);

	// static 공유 정보
	public static bool bCantBack = false;
	/// <summary>
	/// Back-navigation stack of lobby scenes. Being static, it outlives each TopBarMenu instance
	/// and scene load; the last element is the scene the back button returns to.
	/// </summary>
	public static List<GameManager.GameScene> savePrevScene = new List<GameManager.GameScene>();
	private static bool clickBackButton = false; // 이 값 true 일때는 SetPrevGameScene 실행하지 마라

	/// <summary>
	/// Records setScene as a back target. The checks run in order: a pending back-button flag is
	/// consumed and nothing is recorded; a setScene equal to the stack top is not pushed twice;
	/// nothing is recorded while leaving an in-game scene (battle, single, mini game).
	/// </summary>
	public static void SetPrevGameScene(GameManager.GameScene setScene, GameManager.GameScene curScene) {
		if (clickBackButton) {
			clickBackButton = false;
			return;
		}

		if (savePrevScene.Count > 0 && savePrevScene[savePrevScene.Count - 1] == setScene) {
			if (clickBackButton) clickBackButton = false;
			return;
		}

		if (curScene == GameManager.GameScene.BATTLE_GAME || curScene == GameManager.GameScene.SINGLE_GAME || curScene == GameManager.GameScene.MINI_GAME) {
			if (clickBackButton) clickBackButton = false;
			return;
		}

		// If curScene is already in the stack, everything from its index on is cut and nothing is
		// pushed. Example: stack [MAIN_LOBBY, SHOP], curScene SHOP, setScene TEAM_MANAGING leaves
		// [MAIN_LOBBY], which keeps loops from growing the stack.
		for (int i = 0; i < savePrevScene.Count; ++i) {
			if (savePrevScene[i] == curScene) {
				savePrevScene.RemoveRange(i, savePrevScene.Count - i);
				return;
			}
		}

		// Only these lobby-type scenes become back targets; any other scene value is silently not
		// recorded.
		switch (setScene) {
			case GameManager.GameScene.MAIN_LOBBY:
			case GameManager.GameScene.TEAM_MANAGING:
			case GameManager.GameScene.SHOP:
			case GameManager.GameScene.MINI_GAME_LOBBY:
			case GameManager.GameScene.SINGLE_LEAGUE:
			case GameManager.GameScene.BATTLE_LEAGUE:
			case GameManager.GameScene.SPECIAL_MODE_1:
			case GameManager.GameScene.WORLDCUP_MODE:
			case GameManager.GameScene.GOLDENGOAL_BATTLE_LOBBY:
			case GameManager.GameScene.CARDBOOK:
			case GameManager.GameScene.SUPERCUP_LEAGUE:
			case GameManager.GameScene.CUP_MODE:
			case GameManager.GameScene.CUP_MODE_LIST :
			case GameManager.GameScene.TRANSFERMARKET :
				savePrevScene.Add(setScene);
				break;
		}
	}
	// static 공유 정보 끝


	void Start () {
		// Disabled at start; navigation methods enable it again just before switching scene.
		boxCollider.enabled = false;

		// Registers this instance as the global top bar; OnDestroy clears it only if it still
		// points here.
		GameManager.Instance.topBarMenu = this;

		// Picks the layout for the scene being entered. Scenes not listed keep whatever state the
		// prefab was saved with.
		switch (GameManager.Instance.GetCurrentGameScene()) {
			case GameManager.GameScene.MAIN_LOBBY:
				ShowMainLobbyStyle();
				break;
			case GameManager.GameScene.TEAM_MANAGING:
				ShowTeamManagingStyle();
				break;
			case GameManager.GameScene.SHOP:
				ShowShopStyle();
				break;
			case GameManager.GameScene.SINGLE_LEAGUE:
				ShowSingleLeagueModeStyle();
				break;
			case GameManager.GameScene.BATTLE_LEAGUE:
				ShowBattleLeagueStyle();
				break;
			case GameManager.GameScene.MINI_GAME_LOBBY:
				ShowMiniGameLobbyStyle();
				break;
			case GameManager.GameScene.SPECIAL_MODE_1:
				ShowSpecialModeStyle();
				break;
			case GameManager.GameScene.WORLDCUP_MODE:
				ShowWorldChallengeModeStyle();
				break;
			case GameManager.GameScene.GOLDENGOAL_BATTLE_LOBBY:
				ShowGoldengoalLobbyStyle();
				break;
			case GameManager.GameScene.CARDBOOK:
				ShowCardBookStyle();
				break;
			case GameManager.GameScene.SUPERCUP_LEAGUE:
				ShowSuperCupLeagueStype();
				break;
			case GameManager.GameScene.CUP_MODE:
				ShowCupModeLobbyStyle();
				break;
			case GameManager.GameScene.CUP_MODE_LIST :
				ShowCupModeListStyle();
				break;
			case GameManager.GameScene.TRANSFERMARKET :
				ShowTransferMarketStyle();
				break;
		}

		GameObject goldEffectPrefab = Resource.Load<GameObject>(GOLD_EFFECT_PREFAB_PATH);
		// The effects are added as children of the gold and cash groups, so they move and hide
		// with those groups in every layout method; layer 8 is set explicitly on them.
		GameObject goldEffectObj = NGUITools.AddChild(goldGroupObj, goldEffectPrefab);
		goldEffectObj.transform.localPosition = new Vector3(133, 327, -10);
		NGUITools.SetLayer(goldEffectObj, 8);

		GameObject addGoldEffectPrefab = Resource.Load<GameObject>(ADDGOLD_EFFECT_PREFAB_PATH);
		obj_AddGoldEffect = NGUITools.AddChild(goldGroupObj, addGoldEffectPrefab);
		obj_AddGoldEffect.transform.localPosition = new Vector3(230, 7.5f, -10);
		NGUITools.SetLayer(goldEffectObj, 8);
		// Kept inactive until UpdateGold is called with bGoldEffect set.
		obj_AddGoldEffect.SetActive(false);

		GameObject cashEffectPrefab = Resource.Load<GameObject>(CASH_EFFECT_PREFAB_PATH);
		GameObject cashEffectObj = NGUITools.AddChild(cashGroupObj, cashEffectPrefab);
		cashEffectObj.transform.localPosition = new Vector3(388, 327, -10);
		NGUITools.SetLayer(cashEffectObj, 8);
		
		if (titleLabel != null) {
			titleLabel.gameObject.transform.localPosition = new Vector3(-553,  319, -10);
		}
	}

	private void OnDestroy() {
		// Compares against this instance so that a newer top bar, registered by a later scene's
		// Start, is not unregistered when the old one is destroyed.
		if (GameManager.destroyThis == false && GameManager.Instance.topBarMenu == this) {
			GameManager.Instance.topBarMenu = null;
		}
	}

	private float lastWhistleUpdateTime;
	void Update () {
		// Throttles whistle refresh to about once per second. UpdateWhistle stamps
		// lastWhistleUpdateTime itself, so any direct call also restarts this one-second wait.
		// Layouts that skip UpdateWhistle still get it here on the first frame, since the
		// timestamp starts at 0.
		if (lastWhistleUpdateTime + 1f < Time.time) {
			UpdateWhistle();
		}
	}

	private GameObject obj_AddGoldEffect;
	/// <summary>
	/// Display-only offsets added on top of GameManager's gold and cash in UpdateGold and
	/// UpdateCash; they never change the stored amounts. ResetAddValue clears both.
	/// </summary>
	private long addGoldValue;
	private int addCashValue;
	public void ResetAddValue() {
		this.addCashValue = 0;
		this.addGoldValue = 0;
	}

	public void SetAddGold(long setValue) {
		this.addGoldValue = setValue;
	}
	public void SetAddCash(int setValue){
		this.addCashValue = setValue;
	}

	public long GetAddGold() {
		return this.addGoldValue;
	}
	public int GetAddCash(){
		return this.addCashValue;
	}

	// 현재 로비에서 관리하는 재화 다시 표시
	public void UpdateAll() {
		UpdateWhistle();
		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
	public void UpdateWhistle() {
		// 현재 값
		lastWhistleUpdateTime = Time.time;

		// A negative count hides the count label entirely instead of showing it.
		int currentWhistleCount = GameManager.Instance.myWhistleCount.v;
		string originalWhistleCountLabelText;
		if (currentWhistleCount >= 0) {
			originalWhistleCountLabelText = string.Format("x{0}", currentWhistleCount);
			// Label text is assigned only when it changed, because this runs about every second
			// from Update.
			if (originalWhistleCountLabelText != whistleCountLabel.text) {
				whistleCountLabel.text = originalWhistleCountLabelText;
			}
			whistleCountLabel.gameObject.SetActive(true);
		}
		else {
			whistleCountLabel.gameObject.SetActive(false);
		}
		
		// Full once the count reaches 20 plus the VIP bonus, for example 20 + 5 = 25. At that
		// point "full" replaces the countdown.
		if (currentWhistleCount >= 20 + GameManager.Instance.GetVipPlusWhistleMaxCount()) {
			if (!whistleFullLabel.gameObject.activeSelf) whistleFullLabel.gameObject.SetActive(true);
			if (whistleChargeTimeLabel.gameObject.activeSelf) whistleChargeTimeLabel.gameObject.SetActive(false);
		}
		else {
			if (whistleFullLabel.gameObject.activeSelf) whistleFullLabel.gameObject.SetActive(false);
			if (!whistleChargeTimeLabel.gameObject.activeSelf) whistleChargeTimeLabel.gameObject.SetActive(true);

			// Next auto charge is the last charge time plus the charge interval. Only the Minutes
			// and Seconds components are shown, each clamped at 0, so a 3:05 gap reads "03:05" and
			// an overdue one reads "00:00"; any hours part is not displayed.
			DateTime nextChargeTime = GameManager.Instance.myLastCreateBallPointDate.Add(GameManager.Instance.timeBetweenWhistleAutoCharge);
			TimeSpan diff = nextChargeTime - GameManager.Instance.GetDateTimeNow();
			originalWhistleCountLabelText = string.Format("{0:D2}:{1:D2}", Mathf.Max(0, diff.Minutes), Mathf.Max(0, diff.Seconds));
			if (originalWhistleCountLabelText != whistleChargeTimeLabel.text) {
				whistleChargeTimeLabel.text = originalWhistleCountLabelText;
			}
		}
	}
	public void UpdateCash() {
		cashNumberLabel.text = (GameManager.Instance.myCash.v + this.addCashValue).ToString();
	}
	public void UpdateGold(bool bGoldEffect = false) {
		long currentGoldNumber = GameManager.Instance.myGold.v;
		// The display offset is added before formatting, so the label can run ahead of the server
		// value during reward animations that set it.
		currentGoldNumber += this.addGoldValue;

		// Inserts thousands separators by hand. For 1234567 (7 digits): number=2 and index=1,
		// giving "1,234567" and then, at index 5, "1,234,567". For 123456: number is 2 and index
		// 0, which becomes number=1 and index=3, giving "123,456".
		string goldLabelText = currentGoldNumber.ToString();
		int digitCount = goldLabelText.Length;
		int number = digitCount / 3;
		int index = digitCount % 3;
		if (index == 0) {
			number--;
			index = 3;
		}
		for (int i = 0; i < number; ++i) {
			goldLabelText = goldLabelText.Insert(index, ",");
			// Each insert lengthens the string by one, so the next group starts 3 digits plus the
			// new comma further on.
			index += 3 + 1;
		}

		goldNumberLabel.text = goldLabelText;

		if (bGoldEffect) {
			// Switched off and then on so the effect object is re-enabled even when it is already
			// active.
			obj_AddGoldEffect.SetActive(false);
			obj_AddGoldEffect.SetActive(true);
		}
	}
	public void UpdateSocial() {
		// Shows the social count against a fixed 2000 cap written into the label.
		socialNumberLabel.text = GameManager.Instance.mySocialCount.v.ToString() + "/2000";
	}
	public void ShowMainLobbyStyle() {
		// Looks up the lobby root by name on every call. It leaves group visibility as the scene
		// prefab has it and only refreshes the counters.
		mainLobby = GameObject.Find("MainLobbyRoot").GetComponent<MainLobby>();
		UpdateWhistle();
		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
    /// <summary>
    /// Shared base layout used by the team managing, single league, battle league, special mode,
    /// cup lobby, cup list and transfer market styles. Callers then set the title. Apart from
    /// bgCommonGroupObj and titleLabel, the groups are used without null checks, so they must be
    /// assigned in the inspector.
    /// </summary>
    public void ShowCommonStyle()
    {
		if( bgCommonGroupObj ) bgCommonGroupObj.SetActive(true);
		if (titleLabel != null) titleLabel.gameObject.SetActive(true);
		backGroupObj.SetActive(true);
		whistleGroupObj.SetActive(true);
		cashGroupObj.SetActive(true);
		goldGroupObj.SetActive(true);
		optionGroupObj.SetActive(false);
		socialGroupObj.SetActive(false);
		chattingGroupObj.SetActive(true);
		homeGroupObj.SetActive(true);
		shopGroupObj.SetActive(true);
		cardBookTopBar.SetActive(false);

		whistleGroupObj.transform.localPosition = common_whistleGroupPos;
		cashGroupObj.transform.localPosition = common_goldGroupPos;
		goldGroupObj.transform.localPosition = common_cashGroupPos;
		shopGroupObj.transform.localPosition = common_shopGroupPos;
		chattingGroupObj.transform.localPosition = common_chattingGroupPos;
	}
	public void ShowTeamManagingStyle() {
		ShowCommonStyle();

		titleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(201);
		
		UpdateWhistle();
		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
	public void ShowShopStyle() {
		// Shop layout: the shop button is hidden and the social group is shown. Every group moves
		// to its shop position, and each reference is null-checked.
		if( bgCommonGroupObj ) bgCommonGroupObj.SetActive(true);
		if (backGroupObj) backGroupObj.SetActive(true);
		if (whistleGroupObj) whistleGroupObj.SetActive(true);
		if (cashGroupObj) cashGroupObj.SetActive(true);
		if (goldGroupObj) goldGroupObj.SetActive(true);
		if (optionGroupObj) optionGroupObj.SetActive(false);
		if (socialGroupObj) socialGroupObj.SetActive(true);

        // 상점 소셜 포지션 변경 작업
        if (socialLocalShopGroupObj) socialLocalShopGroupObj.SetActive(true);
        if (socialLocalMainLobbyGroupObj) socialLocalMainLobbyGroupObj.SetActive(false);

        if (chattingGroupObj) chattingGroupObj.SetActive(true);
		if (homeGroupObj) homeGroupObj.SetActive(true);
		if (titleLabel) { 
			titleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(202);
			titleLabel.gameObject.SetActive(true);
		}
        if (shopGroupObj) shopGroupObj.SetActive(false);
		if (cardBookTopBar) cardBookTopBar.SetActive(false);

		if (whistleGroupObj) whistleGroupObj.transform.localPosition = shop_whistleGroupPos;
		if (goldGroupObj) goldGroupObj.transform.localPosition = shop_goldGroupPos;
		if (cashGroupObj) cashGroupObj.transform.localPosition = shop_cashGroupPos;
		if (socialGroupObj) socialGroupObj.transform.localPosition = shop_socialGroupPos;

        // 상점 소셜 포지션 변경 작업
        if (socialLocalNumberGroupObj) socialLocalNumberGroupObj.transform.localPosition = shop_socialGroupLocalPos;
		
		if (chattingGroupObj) chattingGroupObj.transform.localPosition = shop_chattingGroupMovePos;

		UpdateWhistle();
		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
	public void ShowSingleLeagueModeStyle() {
		ShowCommonStyle();
		
		titleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(203);

		UpdateWhistle();
		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
	public void ShowCupModeLobbyStyle() {
		ShowCommonStyle();
		
		titleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(204);
		
		UpdateWhistle();
		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
	public void ShowCupModeListStyle() {
		ShowCommonStyle();
		
		// Uses the same title text id as the cup lobby. Whistle is not refreshed here; Update
		// refreshes it within about a second.
		titleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(204);
		
		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
	public void ShowBattleLeagueStyle() {
		ShowCommonStyle();

		titleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(205);

		UpdateWhistle();
		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
	public void ShowSpecialModeStyle() {
		ShowCommonStyle();

		// Same as the common layout except that the whistle group is hidden after ShowCommonStyle
		// showed it.
		whistleGroupObj.SetActive(false);

		titleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(206);

		UpdateWhistle();
		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}

	public void ShowMiniGameLobbyStyle() {
		// Like the world challenge, golden goal and super cup layouts, this hides the shop button,
		// writes its title text directly and resets only the whistle, cash and gold positions. The
		// shop and chatting groups keep their previous positions.
		if( bgCommonGroupObj ) bgCommonGroupObj.SetActive(true);
		if (backGroupObj) backGroupObj.SetActive(true);
		if (whistleGroupObj) whistleGroupObj.SetActive(true);
		if (cashGroupObj) cashGroupObj.SetActive(true);
		if (goldGroupObj) goldGroupObj.SetActive(true);
		if (optionGroupObj) optionGroupObj.SetActive(false);
		if (socialGroupObj) socialGroupObj.SetActive(false);
		if (chattingGroupObj) chattingGroupObj.SetActive(true);
		if (homeGroupObj) homeGroupObj.SetActive(true);
		if (titleLabel) { 
			titleLabel.text = "미니게임";
			titleLabel.gameObject.SetActive(true);
		}
		if (shopGroupObj) shopGroupObj.SetActive(false);
		if (cardBookTopBar) cardBookTopBar.SetActive(false);

		if (whistleGroupObj) whistleGroupObj.transform.localPosition = common_whistleGroupPos;
		if (cashGroupObj) cashGroupObj.transform.localPosition = common_goldGroupPos;
		if (goldGroupObj) goldGroupObj.transform.localPosition = common_cashGroupPos;

		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}

	public void ShowWorldChallengeModeStyle() {
		if( bgCommonGroupObj ) bgCommonGroupObj.SetActive(true);
		if (backGroupObj) backGroupObj.SetActive(true);
		if (whistleGroupObj) whistleGroupObj.SetActive(true);
		if (cashGroupObj) cashGroupObj.SetActive(true);
		if (goldGroupObj) goldGroupObj.SetActive(true);
		if (optionGroupObj) optionGroupObj.SetActive(false);
		if (socialGroupObj) socialGroupObj.SetActive(false);
		if (chattingGroupObj) chattingGroupObj.SetActive(true);
		if (homeGroupObj) homeGroupObj.SetActive(true);
		if (titleLabel) { 
			titleLabel.text = "월드챌린지";
			titleLabel.gameObject.SetActive(true);
		}
		if (shopGroupObj) shopGroupObj.SetActive(false);
		if (cardBookTopBar) cardBookTopBar.SetActive(false);

		if (whistleGroupObj) whistleGroupObj.transform.localPosition = common_whistleGroupPos;
		if (cashGroupObj) cashGroupObj.transform.localPosition = common_goldGroupPos;
		if (goldGroupObj) goldGroupObj.transform.localPosition = common_cashGroupPos;

		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
	public void ShowGoldengoalLobbyStyle() {
		if( bgCommonGroupObj ) bgCommonGroupObj.SetActive(true);
		if (backGroupObj) backGroupObj.SetActive(true);
		if (whistleGroupObj) whistleGroupObj.SetActive(true);
		if (cashGroupObj) cashGroupObj.SetActive(true);
		if (goldGroupObj) goldGroupObj.SetActive(true);
		if (optionGroupObj) optionGroupObj.SetActive(false);
		if (socialGroupObj) socialGroupObj.SetActive(false);
		if (chattingGroupObj) chattingGroupObj.SetActive(true);
		if (homeGroupObj) homeGroupObj.SetActive(true);
		if (titleLabel) { 
			titleLabel.text = "골든골";
			titleLabel.gameObject.SetActive(true);
		}
		if (shopGroupObj) shopGroupObj.SetActive(false);
		if (cardBookTopBar) cardBookTopBar.SetActive(false);

		if (whistleGroupObj) whistleGroupObj.transform.localPosition = common_whistleGroupPos;
		if (cashGroupObj) cashGroupObj.transform.localPosition = common_goldGroupPos;
		if (goldGroupObj) goldGroupObj.transform.localPosition = common_cashGroupPos;

		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
	public void ShowCardBookStyle() {
		// The card book gets its own top bar. The back group is the only shared group left
		// visible, and no counters are refreshed.
		if( bgCommonGroupObj ) bgCommonGroupObj.SetActive(false);
		titleLabel.gameObject.SetActive(false);
		whistleGroupObj.SetActive(false);
		cashGroupObj.SetActive(false);
		goldGroupObj.SetActive(false);
		optionGroupObj.SetActive(false);
		socialGroupObj.SetActive(false);
		chattingGroupObj.SetActive(false);
		homeGroupObj.SetActive(false);
		shopGroupObj.SetActive(false);
		cardBookTopBar.SetActive(true);

		if(backGroupObj) backGroupObj.SetActive(true);
		if(cardbookTitleLabel) cardbookTitleLabel.gameObject.transform.localPosition = new Vector3(-562,  313, -40);
	}

	public void ShowSuperCupLeagueStype() {
		
		if( bgCommonGroupObj ) bgCommonGroupObj.SetActive(true);
		if (backGroupObj) backGroupObj.SetActive(true);
		if (whistleGroupObj) whistleGroupObj.SetActive(true);
		if (cashGroupObj) cashGroupObj.SetActive(true);
		if (goldGroupObj) goldGroupObj.SetActive(true);
		if (optionGroupObj) optionGroupObj.SetActive(false);
		if (socialGroupObj) socialGroupObj.SetActive(false);
		if (chattingGroupObj) chattingGroupObj.SetActive(true);
		if (homeGroupObj) homeGroupObj.SetActive(true);
		if (titleLabel) { 
			titleLabel.text = "슈퍼컵";
			titleLabel.gameObject.SetActive(true);
		}
		if (shopGroupObj) shopGroupObj.SetActive(false);
		if (cardBookTopBar) cardBookTopBar.SetActive(false);


		if (whistleGroupObj) whistleGroupObj.transform.localPosition = common_whistleGroupPos;
		if (cashGroupObj) cashGroupObj.transform.localPosition = common_goldGroupPos;
		if (goldGroupObj) goldGroupObj.transform.localPosition = common_cashGroupPos;

		UpdateCash();
		UpdateGold();
		UpdateSocial();
	
	}

	public void ShowTransferMarketStyle() {
		ShowCommonStyle();
		
		titleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(207);
		
		UpdateCash();
		UpdateGold();
		UpdateSocial();
	}
	// 누르면 뒤로가는 작업
	public void ClickBackButton() 
	{
		// Static switch that lets other screens block back navigation without a reference to this
		// instance.
		if (bCantBack)				// 뒤로가기 버튼 막기 [편의상 여기에 위치시킴]			
			return;

		// Team managing and the shop run their own exit processes instead of popping the stack
		// here. For the shop, back leads to the shop's HOME exit type.
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			TeamManagingMain.Instance.ExitTeamManagingProcess(TeamManagingMain.TeamManagingExitType.PREVSCENE, true);			
		}
		else if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SHOP) 
		{
			GameManager.Instance.shopScene.ExitShopProcess(ShopScene.ShopExitType.HOME);
		}
		else {
			GoToPrevScene ();
		}
	}
	public delegate void CompleteTeamManageDel();
	/// <summary>
	/// Entry point for continuing a back navigation once card slot data has been handled; it just
	/// pops the stack.
	/// </summary>
	public void CompleteCardSlotChangeData() {
		GoToPrevScene();
	}
	public void CompleteCardSlotChangeData_GoToHome() {
		GameManager.Instance.EnterToMainLobby();
	}
	public void CompleteCardSlotChangeData_GoToShop() {
		boxCollider.enabled = true;
		// Max_Tab is set as the direct shop target before entering, the same as when the shop is
		// reached by going back.
		GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
		GameManager.Instance.EnterShop();
	}

	/// <summary>
	/// Pops the most recent back target. If the stack is empty it goes to the main lobby, except
	/// when already in the main lobby, where nothing happens.
	/// </summary>
	public void GoToPrevScene() {
		GameManager.GameScene prevScene = GameManager.GameScene.MAIN_LOBBY;

		if (savePrevScene.Count > 0) {
			int last = savePrevScene.Count - 1;
			prevScene = savePrevScene[last];
			savePrevScene.RemoveAt(last);
		}
		// 로비인데 savePrevScene 이 비어 있다면 아무일도 안하기
		else if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.MAIN_LOBBY) {
			return;
		}

		// Set before navigating so that the next SetPrevGameScene call returns early, consumes the
		// flag and does not push the scene being left.
		clickBackButton = true;

		switch (prevScene) {
			case GameManager.GameScene.TEAM_MANAGING:
				boxCollider.enabled = true;
				GameManager.Instance.gameMode = GameManager.GameMode.NONE;
				GameManager.Instance.SetGameScene(GameManager.GameScene.TEAM_MANAGING);
				SceneManager.Instance.LoadLevel("TeamManaging");
				break;
			case GameManager.GameScene.SHOP:
				// The first-complete reward list is cleared only on the shop, cup list and main
				// lobby paths.
				if( GameManager.Instance.m_nFirstCompleteRewardList != null )
					GameManager.Instance.m_nFirstCompleteRewardList.Clear();
				boxCollider.enabled = true;
				GameManager.Instance.gameMode = GameManager.GameMode.NONE;
				GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
				GameManager.Instance.EnterShop();
				break;
			case GameManager.GameScene.SINGLE_LEAGUE:
				boxCollider.enabled = true;
				GameManager.Instance.EnterToSingleLeagueScene();
				break;
			case GameManager.GameScene.BATTLE_LEAGUE:
				boxCollider.enabled = true;
				GameManager.Instance.EnterToBattleLeagueScene();
				break;
			case GameManager.GameScene.SPECIAL_MODE_1:
				boxCollider.enabled = true;
				GameManager.Instance.SetGameScene(GameManager.GameScene.SPECIAL_MODE_1);
				SceneManager.Instance.LoadLevel ("SpecialModeMap");
				break;
			case GameManager.GameScene.MINI_GAME_LOBBY:
				boxCollider.enabled = true;
				GameManager.Instance.SetGameScene(GameManager.GameScene.MINI_GAME_LOBBY);
				SceneManager.Instance.LoadLevel ("MiniGameLobby");
				break;
			case GameManager.GameScene.WORLDCUP_MODE:
				boxCollider.enabled = true;
				GameManager.Instance.EnterToWorldCupScene();
				break;
			case GameManager.GameScene.GOLDENGOAL_BATTLE_LOBBY:
				boxCollider.enabled = true;
				GameManager.Instance.EnterToGoldengoalBattleLobby();
				break;
			case GameManager.GameScene.SUPERCUP_LEAGUE:
				boxCollider.enabled = true;
				GameManager.Instance.EnterToSuperCupLobby();
				break;
			case GameManager.GameScene.CUP_MODE:
				boxCollider.enabled = true;
				GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE);
				SceneManager.Instance.LoadLevel ("ActCupLobby");
				break;
			case GameManager.GameScene.CUP_MODE_LIST :
				if(GameManager.Instance.m_nFirstCompleteRewardList != null)
					GameManager.Instance.m_nFirstCompleteRewardList.Clear();
				boxCollider.enabled = true;
				GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE_LIST);
				SceneManager.Instance.LoadLevel ("CupModeList");
				break;
			case GameManager.GameScene.TRANSFERMARKET :
				boxCollider.enabled = true;
				GameManager.Instance.SetGameScene(GameManager.GameScene.TRANSFERMARKET);
				SceneManager.Instance.LoadLevel ("TransferMarket");
				break;
			// Any scene value without its own case, including MAIN_LOBBY, falls back to entering
			// the main lobby.
			case GameManager.GameScene.MAIN_LOBBY:
			default:
				if( GameManager.Instance.m_nFirstCompleteRewardList != null )
					GameManager.Instance.m_nFirstCompleteRewardList.Clear();
				boxCollider.enabled = true;
				GameManager.Instance.EnterToMainLobby();
				break;
		}
	}

	/// <summary>
	/// The three plus buttons differ only in the charge type passed to the shared popup.
	/// </summary>
	void ClickWhistlePlusButton() {
		OpenChargePopup(GameManager.Shop.CHARGE_TYPE.WHISTLE);
	}
	void ClickCashPlusButton() {
		OpenChargePopup(GameManager.Shop.CHARGE_TYPE.CHAGUBALL);
	}
	void ClickGoldPlusButton() {
		OpenChargePopup(GameManager.Shop.CHARGE_TYPE.GOLD);
	}
	/// <summary>
	/// Builds the charge popup from its prefab on first use, parents it under chargePopupContainer
	/// and resets its local transform so it sits at the container origin. Later calls reuse it and
	/// only call Open with the new type.
	/// </summary>
	void OpenChargePopup(GameManager.Shop.CHARGE_TYPE type) {
		if (chargePopup == null) {
			GameObject prefeb = Resource.Load<GameObject>("Prefabs/TopMenu/ChargePopup");
			prefeb = Instantiate(prefeb) as GameObject;
			prefeb.transform.parent = chargePopupContainer.transform;
			prefeb.transform.localPosition = Vector3.zero;
			prefeb.transform.localScale = Vector3.one;
			prefeb.transform.localRotation = Quaternion.identity;
			
			chargePopup = prefeb.GetComponent<ChargePopup>();
		}
		
		chargePopup.Open(type);
	}
	
	/// <summary>
	/// Same lazy create-and-reuse as the charge popup, but with its own container; the amount is
	/// passed to Open each time.
	/// </summary>
	public void OpenScarcityPopup(GameManager.Shop.CHARGE_TYPE type, int scarcityAmount) {
		if (scarcityPopup == null) {
			GameObject prefeb = Resource.Load<GameObject>("Prefabs/TopMenu/ScarcityPopup");
			prefeb = Instantiate(prefeb) as GameObject;
			prefeb.transform.parent = scarcityPopupContainer.transform;
			prefeb.transform.localPosition = Vector3.zero;
			prefeb.transform.localScale = Vector3.one;
			prefeb.transform.localRotation = Quaternion.identity;
			
			scarcityPopup = prefeb.GetComponent<ScarcityPopup>();
		}
		
		scarcityPopup.Open(type, scarcityAmount);
	}

	public void ClickOptionButton() {
		// Depends on mainLobby, which only ShowMainLobbyStyle sets.
		mainLobby.OpenOptionPanel();
	}

	public void ClickHomeButton() {
		// The collider is enabled before either branch; team managing gets the HOME exit type, the
		// shop its HOME exit, and other scenes go straight to the main lobby.
		boxCollider.enabled = true;
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING) {
			TeamManagingMain.Instance.ExitTeamManagingProcess(TeamManagingMain.TeamManagingExitType.HOME, true);
		}
		else if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SHOP) 
		{
			GameManager.Instance.shopScene.ExitShopProcess(ShopScene.ShopExitType.HOME);
		}
		else {
			CompleteCardSlotChangeData_GoToHome();
		}
	}
	public void ClickShopButton() {
		boxCollider.enabled = true;
		// Only team managing needs an exit process here; other scenes, including the shop itself,
		// enter the shop directly.
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING) {
			TeamManagingMain.Instance.ExitTeamManagingProcess(TeamManagingMain.TeamManagingExitType.SHOP, true);
		}
		else {
			CompleteCardSlotChangeData_GoToShop();
		}
	}
	public void ClickChattingButton() {
		Chatting.Instance.OpenChatWindow();
	}

	private MiniShop_ChargePopup miniChargePopup;
	
	/// <summary>
	/// Lazy create-and-reuse like the other popups, parented under miniShop_chargeWhistlePanel. The
	/// transform is reset after parenting so it takes on the panel's space.
	/// </summary>
	public void OpenMiniShop_chargePopup(GameManager.Shop.CHARGE_TYPE type) {
		if (miniChargePopup == null) {
			GameObject prefeb = Resource.Load<GameObject>("Prefabs/MiniShop_ChargePopup");
			prefeb = Instantiate(prefeb) as GameObject;
			
			miniChargePopup = prefeb.GetComponent<MiniShop_ChargePopup>();
			miniChargePopup.transform.parent = miniShop_chargeWhistlePanel.transform;
			miniChargePopup.transform.localPosition = Vector3.zero;
			miniChargePopup.transform.localScale = Vector3.one;
			miniChargePopup.transform.localRotation = Quaternion.identity;
		}
		
		miniChargePopup.OpenPopup(type);
	}


	/// <summary>
	/// Only hides the charge and scarcity popups, keeping them for reuse; the mini-shop charge
	/// popup is not affected.
	/// </summary>
	public void CloseAllPopup(){
		if(chargePopup != null){
			chargePopup.gameObject.SetActive(false);
		}
		if(scarcityPopup != null){
			scarcityPopup.gameObject.SetActive(false);
		}
	}
}
