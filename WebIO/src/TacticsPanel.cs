/*
 * Lets the player view and change five tactic categories, each with three options, and the preset
 * they belong to. The panel opens either as a coach prompt (OpenChoiceTacticsPanel) or directly as
 * the full panel (OpenTacticsPanel). tacticsIndex holds the chosen option per category and is
 * shared by every method. ShowFormation stores a choice, refreshes the button, label and balloon,
 * shows only that option's formation objects, and moves a highlight effect under the category's
 * button. Category buttons cycle an option and switch GameManager to type 3, copying all choices
 * into its user settings. The default button cycles the preset type and reloads the choices from
 * GameManager. Completing or cancelling sends an option-state request and, when the panel was
 * opened automatically, returns to the battle-ready coach popup.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;
using System;


public class TacticsPanel : MonoBehaviour {
	/// <summary>
	/// The ordinals double as indices into tacticsIndex and tacticsButtonSprite, and
	/// UpdateSelectNameSprite casts an int back to this type, so the order must match those arrays.
	/// </summary>
	public enum TacticsType {
		ATTACK,
		DEFENSE,
		SHOOT,
		PASS,
		BREAKTHROUGH
	}
	
	/// <summary>
	/// Set only by the category button handlers. The next ShowFormation clears it and copies the
	/// choices into the user settings, so calls from opening or from the default button leave those
	/// settings alone.
	/// </summary>
	private bool kindBtnClick = false;
	
	public BattleModeMainUI battleModeMainUI;
	public ManagerBody choicePanelManagerBody;
	public ManagerBody tacticsPanelManagerBody;
	public Animator animAnimator;	// 전체 애니메이터.
	public Animator formationAnimator;	// 포메이션 애니메이터.
	
	/// <summary>
	/// Placeholders until Start fills each array with localized text; each is indexed by option
	/// 0..2.
	/// </summary>
	private string[] attackManagerText = {string.Empty, string.Empty, string.Empty};
	private string[] defenseManagerText = {string.Empty, string.Empty, string.Empty};
	private string[] shootManagerText = {string.Empty, string.Empty, string.Empty};
	private string[] passManagerText = {string.Empty, string.Empty, string.Empty};
	private string[] breakthroughManagerText = {string.Empty, string.Empty, string.Empty};
	
	public GameObject choiceParentObj;		// 코치 선택.
	public GameObject tacticsParentObj;
	public GameObject formationParentObj;
	public GameObject buttonEffectParentObj;

	public UILabel defaultSettingButtonLabel;	// DefaultSettingButton 라벨.
	public UILabel choiceManagerLabel;			// 코치 전술 지정.

	public GameObject[] attackFormationObj;		// 공격포메이션.
	public GameObject[] defenseFormationObj;	// 수비포메이션.
	public GameObject[] shootFormationObj;		// 슈팅포메이션.
	public GameObject[] passFormationObj;		// 패스포메이션.
	public GameObject[] breakthroughFormationObj;	// 돌파포메이션.

	public UISprite[] tacticsButtonSprite;		// 포메이션선택 버튼.
	public GameObject balloonObj;	// 설명말풍선.
	public UILabel balloonLabel;	// 설명말풍선라벨.
	GameObject selectFormationButtonEffect;		// 버튼 선택시 반짝이는 이펙트.

	/// <summary>
	/// When true, finishing or cancelling hands control back to battleModeMainUI's coach popup.
	/// Both paths reset it to false.
	/// </summary>
	bool bAutoOpenPopupPanel;

	/// <summary>
	/// Current option (0..2) for each category, in TacticsType order.
	/// </summary>
	private int[] tacticsIndex = new int[5]{ 0, 0, 0, 0, 0};

	/// <summary>
	/// Category shown last, redrawn after the default button changes the preset.
	/// </summary>
	private TacticsType lastShowType;

	// Use this for initialization
	void Start() {
		// Each array holds three localized texts in option order 0, 1, 2, matching the sprite
		// switch in UpdateSelectNameSprite.
		attackManagerText = new string[]{ GameManager.Instance.GetLocalizationSystemTxt(1018) /* 공격모든 */, GameManager.Instance.GetLocalizationSystemTxt(1019)/* 공격개인 */, GameManager.Instance.GetLocalizationSystemTxt(1020)/* 공격자유 */};
		defenseManagerText = new string[]{ GameManager.Instance.GetLocalizationSystemTxt(1021) /* 수비찍기 */, GameManager.Instance.GetLocalizationSystemTxt(1022)/* 수비적절 */, GameManager.Instance.GetLocalizationSystemTxt(1023)/* 수비빌드업 */};
		shootManagerText = new string[]{ GameManager.Instance.GetLocalizationSystemTxt(1024) /* 슛적극 */, GameManager.Instance.GetLocalizationSystemTxt(1025)/* 슛일반 */, GameManager.Instance.GetLocalizationSystemTxt(1026)/* 슛아끼기 */};
		passManagerText = new string[]{ GameManager.Instance.GetLocalizationSystemTxt(1027) /* 패스낮게 */, GameManager.Instance.GetLocalizationSystemTxt(1028)/* 패스보통 */, GameManager.Instance.GetLocalizationSystemTxt(1029)/* 패스높게 */};
		breakthroughManagerText = new string[]{ GameManager.Instance.GetLocalizationSystemTxt(1030) /* 따라가 */, GameManager.Instance.GetLocalizationSystemTxt(1031)/* 적절 */, GameManager.Instance.GetLocalizationSystemTxt(1032)/* 새치기 */};
	}
	
	// Update is called once per frame
	void Update() {
	}
	
	/// <summary>
	/// Shows the full panel. The current tactics type is passed to SetTacticsManagerType before the
	/// five GameManager tactics values are copied into tacticsIndex. All formation objects are
	/// hidden and every button is refreshed before the attack category is shown and the open
	/// animations start.
	/// </summary>
	public void OpenTacticsPanel(bool bAutoPopup) {
		gameObject.SetActive(true);

		bAutoOpenPopupPanel = bAutoPopup;

		tacticsPanelManagerBody.MakeBody(GameManager.Instance.GetDeckManagerCardInfo().tableOriginCardInfo.index);
		tacticsPanelManagerBody.FlipX(true);
		tacticsParentObj.SetActive(true);
		formationParentObj.SetActive(true);
		choiceParentObj.SetActive(false);

		GameManager.Instance.SetTacticsManagerType(GameManager.Instance.GetTacticsType());
		tacticsIndex[0] = GameManager.Instance.tacticsAttack;
		tacticsIndex[1] = GameManager.Instance.tacticsDefense;
		tacticsIndex[2] = GameManager.Instance.tacticsShoot;
		tacticsIndex[3] = GameManager.Instance.tacticsPass;
		tacticsIndex[4] = GameManager.Instance.tacticsBreakthrough;

		// All fifteen formation objects start hidden; the ShowFormation call below turns on the
		// one for attack.
		for (int i = 0; i < 3; ++i) {
			attackFormationObj[i].SetActive(false);
			defenseFormationObj[i].SetActive(false);
			shootFormationObj[i].SetActive(false);
			passFormationObj[i].SetActive(false);
			breakthroughFormationObj[i].SetActive(false);
		}

		balloonObj.SetActive(true);
		
		// Each call also overwrites balloonLabel, so after this loop it holds breakthrough text
		// until ShowFormation(ATTACK) sets the attack text.
		for (int i = 0; i < 5; ++i) {
			UpdateSelectNameSprite(i);
		}

		ShowFormation(TacticsType.ATTACK, tacticsIndex[0]);
		animAnimator.Play("TacticsPanel_BgPanel_open");	// 팝업연출.
		formationAnimator.Play("TacticsPanel_FormationPanel_open");	// 포메이션연출.
	}

	/// <summary>
	/// Index and option are clamped, so out-of-range values fall back to the nearest valid entry
	/// instead of throwing. For every category, option 1 uses the same button sprite and options 0
	/// and 2 use sprites of their own.
	/// </summary>
	void UpdateSelectNameSprite(int index) {
		index = Mathf.Clamp(index, 0, 4);
		var detailIndex = Mathf.Clamp(tacticsIndex[index], 0, 2);

		switch ((TacticsType)index) {
			case TacticsType.ATTACK:
				balloonLabel.text = attackManagerText[detailIndex];

				switch (detailIndex) {
					case 0:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text11";
						break;
					case 1:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text10";
						break;
					case 2:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text09";
						break;
				}
				break;
			case TacticsType.DEFENSE:
				balloonLabel.text = defenseManagerText[detailIndex];

				switch (detailIndex) {
					case 0:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text08";
						break;
					case 1:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text10";
						break;
					case 2:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text07";
						break;
				}
				break;
			case TacticsType.SHOOT:
				balloonLabel.text = shootManagerText[detailIndex];

				switch (detailIndex) {
					case 0:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text06";
						break;
					case 1:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text10";
						break;
					case 2:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text05";
						break;
				}
				break;
			case TacticsType.PASS:
				balloonLabel.text = passManagerText[detailIndex];

				switch (detailIndex) {
					case 0:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text04";
						break;
					case 1:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text10";
						break;
					case 2:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text03";
						break;
				}
				break;
			case TacticsType.BREAKTHROUGH:
				balloonLabel.text = breakthroughManagerText[detailIndex];

				switch (detailIndex) {
					case 0:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text02";
						break;
					case 1:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text10";
						break;
					case 2:
						tacticsButtonSprite[index].spriteName = "BattleTactics_Text01";
						break;
				}
				break;
		}

		tacticsButtonSprite[index].MakePixelPerfect();
	}

	/// <summary>
	/// Cycles the option 0 to 1 to 2 to 0; for example, option 2 gives (2+1)%3 = 0. The other
	/// category handlers work the same way on their own slot.
	/// </summary>
	void ClickAttackButton() {
		kindBtnClick = true;
		GameManager.Instance.SetTaticsType(3);
		ShowFormation(TacticsType.ATTACK, (tacticsIndex[0] + 1) % 3);
	}

	void ClickDefenseButton() {
		kindBtnClick = true;
		GameManager.Instance.SetTaticsType(3);
		ShowFormation(TacticsType.DEFENSE, (tacticsIndex[1] + 1) % 3);
	}

	void ClickShootButton() {
		kindBtnClick = true;
		GameManager.Instance.SetTaticsType(3);
		ShowFormation(TacticsType.SHOOT, (tacticsIndex[2] + 1) % 3);
	}

	void ClickPassButton() {
		kindBtnClick = true;
		GameManager.Instance.SetTaticsType(3);
		ShowFormation(TacticsType.PASS, (tacticsIndex[3] + 1) % 3);
	}

	void ClickBreakThroughButton() {
		kindBtnClick = true;
		GameManager.Instance.SetTaticsType(3);
		ShowFormation(TacticsType.BREAKTHROUGH, (tacticsIndex[4] + 1) % 3);
	}

	/// <summary>
	/// Stores the clamped option before kindBtnClick is checked, so the user settings receive the
	/// new value. The balloon, button sprite and default-button label are then refreshed.
	/// </summary>
	void ShowFormation(TacticsType tacticsType, int index) {
		lastShowType = tacticsType;

		index = Mathf.Clamp(index, 0, 2);
		tacticsIndex[(int)tacticsType] = index;

		if (kindBtnClick) {
			kindBtnClick = false;
			SwitchingUserSetting();
		}

		UpdateSelectNameSprite((int)tacticsType);
		UpdateManagerTacticsButton();


		// 포메이션.
		if (tacticsType == TacticsType.ATTACK) {
			// Only the selected option of the shown category stays active; every other category's
			// objects are hidden. The four branches below do the same for their own category.
			for (int i = 0; i < 3; ++i) {
				attackFormationObj[i].SetActive(index == i);
				defenseFormationObj[i].SetActive(false);
				shootFormationObj[i].SetActive(false);
				passFormationObj[i].SetActive(false);
				breakthroughFormationObj[i].SetActive(false);
			}
		}
		else if (tacticsType == TacticsType.DEFENSE) {
			for (int i = 0; i < 3; ++i) {
				defenseFormationObj[i].SetActive(index == i);
				attackFormationObj[i].SetActive(false);
				shootFormationObj[i].SetActive(false);
				passFormationObj[i].SetActive(false);
				breakthroughFormationObj[i].SetActive(false);
			}
		}
		else if (tacticsType == TacticsType.SHOOT) {
			for (int i = 0; i < 3; ++i) {
				shootFormationObj[i].SetActive(index == i);
				attackFormationObj[i].SetActive(false);
				defenseFormationObj[i].SetActive(false);
				passFormationObj[i].SetActive(false);
				breakthroughFormationObj[i].SetActive(false);
			}
		}
		else if (tacticsType == TacticsType.PASS) {
			for (int i = 0; i < 3; ++i) {
				passFormationObj[i].SetActive(index == i);
				attackFormationObj[i].SetActive(false);
				defenseFormationObj[i].SetActive(false);
				shootFormationObj[i].SetActive(false);
				breakthroughFormationObj[i].SetActive(false);
			}
		}
		else if (tacticsType == TacticsType.BREAKTHROUGH) {
			for (int i = 0; i < 3; ++i) {
				breakthroughFormationObj[i].SetActive(index == i);
				attackFormationObj[i].SetActive(false);
				defenseFormationObj[i].SetActive(false);
				shootFormationObj[i].SetActive(false);
				passFormationObj[i].SetActive(false);
			}
		}

		// The highlight effect is loaded and instantiated on the first call only, and the same
		// instance is reused afterwards.
		if (selectFormationButtonEffect == null) {
			selectFormationButtonEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/TacticsPanel_BgPanel_SelectButton_EF");
			if (selectFormationButtonEffect != null) {
				selectFormationButtonEffect = Instantiate(selectFormationButtonEffect) as GameObject;
				selectFormationButtonEffect.transform.parent = buttonEffectParentObj.transform;
				selectFormationButtonEffect.transform.localScale = Vector3.one;
				selectFormationButtonEffect.transform.localRotation = Quaternion.identity;
			}
		}
		
		selectFormationButtonEffect.SetActive(true);
		
		// Only x follows the category button's parent; y is fixed at -228 and z at 0.
		var buttonEffectPos = tacticsButtonSprite[(int)tacticsType].transform.parent.localPosition;
		buttonEffectPos.y = -228f;
		buttonEffectPos.z = 0f;
		
		selectFormationButtonEffect.transform.localPosition = buttonEffectPos;
	}

	void ClickCompleteSetting() {
		// While a tutorial is running, the panel stays open when Tutorial.Progress(false) returns
		// false.
		if (TutorialManager.Instance.isRunning() && Tutorial.Instance.Progress(false) == false)
			return;

		if (bAutoOpenPopupPanel && battleModeMainUI != null) {
			battleModeMainUI.bPopupOpen = false;
			battleModeMainUI.ShowPopups(BattleModeMainUI.PopupType.BATTLEREADY_COACH);
		}

		bAutoOpenPopupPanel = false;

		balloonObj.SetActive(false);

		animAnimator.Play("TacticsPanel_BgPanel_close");	// 연출.
		// The length from the current state info is used as the delay before the whole panel is
		// deactivated.
		AnimatorStateInfo aniName = animAnimator.GetCurrentAnimatorStateInfo(0);
		StartCoroutine(WaitAnimAndHideObject(aniName.length));	// 전체 연출실행.
		
		formationAnimator.Play("TacticsPanel_FormationPanel_close");	// 포메이션 연출.
		selectFormationButtonEffect.SetActive(false);

		// The key includes the team name, and the value packs the current date as year*10000 +
		// month*100 + day, so month 3, day 7 of year Y becomes Y*10000 + 307.
		string lastDate = "#" + GameManager.Instance.myTeamName + "?lastsettactics";
		DateTime now = GameManager.Instance.GetDateTimeNow();
		int todayInt = now.Year * 10000 + now.Month * 100 + now.Day;
		
		PlayerPrefs.SetInt(lastDate, todayInt);

		NetManager.Instance.ChangeOptionStateRequest(null);
	}

	/// <summary>
	/// Cycles the preset type 0 to 1 to 2 to 3 to 0; any other value is passed on unchanged.
	/// kindBtnClick is false here, so ShowFormation does not overwrite the user settings.
	/// </summary>
	void ClickDefaultSettingButton() {
		int index = GameManager.Instance.GetTacticsType();

		if (index == 0)
			index = 1;
		else if (index == 1)
			index = 2;
		else if (index == 2)
			index = 3;
		else if (index == 3)
			index = 0;

		GameManager.Instance.SetTacticsManagerType(index);
		tacticsIndex[0] = GameManager.Instance.tacticsAttack;
		tacticsIndex[1] = GameManager.Instance.tacticsDefense;
		tacticsIndex[2] = GameManager.Instance.tacticsShoot;
		tacticsIndex[3] = GameManager.Instance.tacticsPass;
		tacticsIndex[4] = GameManager.Instance.tacticsBreakthrough;

		for (int i = 0; i < 5; ++i) {
			UpdateSelectNameSprite(i);
		}

		ShowFormation(lastShowType, tacticsIndex[(int)lastShowType]);
		UpdateManagerTacticsButton();
	}

	/// <summary>
	/// Copies the five current choices into GameManager's user-setting fields, in TacticsType
	/// order.
	/// </summary>
	void SwitchingUserSetting() {
		GameManager.Instance.userSettingAttack = tacticsIndex[0];
		GameManager.Instance.userSettingDefense = tacticsIndex[1];
		GameManager.Instance.userSettingShoot = tacticsIndex[2];
		GameManager.Instance.userSettingPass = tacticsIndex[3];
		GameManager.Instance.userSettingBreakthrough = tacticsIndex[4];
	}

	/// <summary>
	/// The local int hides the tacticsIndex array field within this method. Types 0, 1 and 2 each
	/// get their own text, and every other value gets the last one.
	/// </summary>
	void UpdateManagerTacticsButton() {
		int tacticsIndex = GameManager.Instance.GetTacticsType();
		if (tacticsIndex == 0) {
			defaultSettingButtonLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1033);/* 강함으로 이동 */
		}
		else if (tacticsIndex == 1) {
			defaultSettingButtonLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1034);/* 약함으로 이동 */
		}
		else if (tacticsIndex == 2) {
			defaultSettingButtonLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1035);/* 사용자설정으로 이동 */
		}
		else {
			defaultSettingButtonLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1036);/* 일반으로 이동 */
		}
	}

	/// <summary>
	/// Deactivates the whole panel after the close animation's wait time.
	/// </summary>
	IEnumerator WaitAnimAndHideObject(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		gameObject.SetActive(false);	// 전체창을 비활성화.
	}

	/// <summary>
	/// Shows only the coach prompt with the manager body and the given text. The auto-popup flag is
	/// kept for the change or cancel button.
	/// </summary>
	public void OpenChoiceTacticsPanel(string managerText, bool bAutoPopup) {
		bAutoOpenPopupPanel = bAutoPopup;
		choicePanelManagerBody.MakeBody(GameManager.Instance.GetDeckManagerCardInfo().tableOriginCardInfo.index);
		choiceManagerLabel.text = managerText;
		
		tacticsParentObj.SetActive(false);
		formationParentObj.SetActive(false);
		choiceParentObj.SetActive(true);

		gameObject.SetActive(true);
	}

	/// <summary>
	/// The flag is cleared here and passed on, so OpenTacticsPanel stores it again for the full
	/// panel.
	/// </summary>
	void ClickChangeTacticsButton() {
		bool bAutoPopup = bAutoOpenPopupPanel;
		bAutoOpenPopupPanel = false;

		OpenTacticsPanel(bAutoPopup);
	}

	/// <summary>
	/// Unlike completing, cancelling hides the panel at once without a close animation and writes
	/// no date.
	/// </summary>
	void ClickCancelTacticsButton() {
		if (bAutoOpenPopupPanel) {
			battleModeMainUI.bPopupOpen = false;
			battleModeMainUI.ShowPopups(BattleModeMainUI.PopupType.BATTLEREADY_COACH);
		}

		bAutoOpenPopupPanel = false;
		NetManager.Instance.ChangeOptionStateRequest(null);

		gameObject.SetActive(false);
	}
}
