/*
 * Runs the season mission screen in four modes. OpenSeasonPanel, OpenPopupPanel,
 * OpenRewardSuccessPanel and OpenRewardFailPanel switch between them by toggling the main, popup,
 * success and fail panel objects. The main mode is a three-step flow: step 1 waits for a click,
 * step 2 offers three missions and records the pick in selectMissionTable, and step 3 shows that
 * mission and starts it through MissionManager. Update uses two flags to sequence animations, so
 * the panel reappears one frame after step 1 is shown and step 3 appears only once the step 2 exit
 * clip stops. After the server answers, or when a reward panel is dismissed, control returns to
 * SingleLeagueScene.ShowPopups and this object is deactivated.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

public class SeasonMissionPanel : MonoBehaviour {

	public SingleLeagueScene				singleLeagueScene;

	public GameObject						mainPanelObj;
	public GameObject						mainStep1Obj;
	public GameObject						mainStep2Obj;
	public GameObject						mainStep3Obj;

	public UISprite[]						step2SelectTextSprite;
	public GameObject[]						step2SelectButtonObj;
	public GameObject						step2BaseTextObj;
	public UIButton							step2Button;
	public UILabel							step2SelectMissionTextLabel;

	public UISprite							step3MissionTextSprite;
	public UILabel							step3MissionContentLabel;
	public UIButton							step3Button;
	public UISprite							step3ItemCountSprite;

	public GameObject						popupPanelObj;
	public UILabel							popupContentLabel;
	public UILabel							popupRewardLabel;
	public UISprite							popupMissionNameSprite;

	public GameObject						rewardSuccessPanelObj;
	public UILabel							rewardSuccessContentLabel;
	public UILabel							rewardSuccessRewardLabel;
	public UISprite							rewardSuccessRewardItemCountSprite;
	public UISprite							rewardSuccessMissionNameSprite;
	
	public GameObject						rewardFailPanelObj;
	public UILabel							rewardFailContentLabel;
	public UISprite							rewardFailMissionNameSprite;
	/// <summary>
	/// Three offer slots filled by ShowMainStep2. Slots 0 and 1 hold missions matching the player's
	/// league grade, and slot 2 holds a random mission whose leagueGradeCheck is 100.
	/// </summary>
	private GameManager.MissionTable[]		missionList = new GameManager.MissionTable[3];
	
	/// <summary>
	/// Set only by SelectMission. ShowMainStep3 reads it, and it is passed to
	/// MissionManager.CheckSeasonMission when the season starts.
	/// </summary>
	private GameManager.MissionTable		selectMissionTable;
	/// <summary>
	/// Highlight effect created on the first selection, then reused and moved over whichever button
	/// is picked.
	/// </summary>
	private GameObject						selectEffectObj;

	/// <summary>
	/// Set by ShowMainStep1 and consumed on the next Update, which re-activates the main panel and
	/// plays its opening clip.
	/// </summary>
	private bool							bWaitShowAnim;
	/// <summary>
	/// Set by ClickStep2OkButton. Update clears it only after the main panel's animation has
	/// stopped, then switches to step 3.
	/// </summary>
	private bool							bWaitHideAnim;

    void Update()
    {
		if (bWaitShowAnim) {
			bWaitShowAnim = false;
			mainPanelObj.SetActive(true);
			mainPanelObj.animation.Play("SeasonMissionPanel_MainPanel01");
		}

		// The isPlaying check delays step 3 until the exit clip finishes; without it, step 3 would
		// replace step 2 while the clip is still running.
		if (bWaitHideAnim && !mainPanelObj.animation.isPlaying) {
			bWaitHideAnim = false;
			ShowMainStep3();
		}
    }

	public void OpenSeasonPanel()
	{
		gameObject.SetActive(true);

		mainPanelObj.SetActive(true);

		popupPanelObj.SetActive(false);
		rewardSuccessPanelObj.SetActive(false);
		rewardFailPanelObj.SetActive(false);

		// ShowMainStep1 hides mainPanelObj again right after it was activated above. Update brings
		// it back on the next frame.
		ShowMainStep1();
	}

	public void OpenPopupPanel()
	{
		gameObject.SetActive(true);

		mainPanelObj.SetActive(false);

		popupPanelObj.SetActive(true);
		rewardSuccessPanelObj.SetActive(false);
		rewardFailPanelObj.SetActive(false);

		MissionManager.MyMissionInfo runningMyMissionInfo = MissionManager.Instance.GetRunningSeasonMission();
		if (runningMyMissionInfo != null) {
			// A value of 1 appends progress for the first condition, read from conditionInfoMap.
			// TryGetValue leaves currentCount at 0 when the key is absent. For explain "X", a
			// count of 3 and a target of 10, the label reads "X" with "( 3 / 10 )" on a second
			// line.
			if (runningMyMissionInfo.missionTable.missionConditionViewNumberForGamePlay == 1) {
				Int32 currentCount = 0;
				runningMyMissionInfo.conditionInfoMap.TryGetValue(runningMyMissionInfo.missionTable.missionCondition[0], out currentCount);
				popupContentLabel.text = string.Format("{0}\n( {1} / {2} )", runningMyMissionInfo.missionTable.explain, currentCount, runningMyMissionInfo.missionTable.missionConditionCount[0]);
			} else {
				popupContentLabel.text = runningMyMissionInfo.missionTable.explain;
			}

			// Missions with leagueGradeCheck 100 pick their reward text by the player's grade
			// clamped to 0..4, so grade 7 uses index 4. All other missions use index 0.
			if (runningMyMissionInfo.missionTable.leagueGradeCheck == 100) { //탑클래스
				popupRewardLabel.text = string.Format("시즌 미션 보상 : {0}", runningMyMissionInfo.missionTable.rewardText1[Mathf.Clamp(GameManager.Instance.mySingleLeagueGrade, 0, 4)]);
			} else {
				popupRewardLabel.text = string.Format("시즌 미션 보상 : {0}", runningMyMissionInfo.missionTable.rewardText1[0]);
			}
			
			popupMissionNameSprite.spriteName = GetMissionNameSpriteName(runningMyMissionInfo.missionTable);
			popupMissionNameSprite.MakePixelPerfect();
		}
	}

	public void OpenRewardSuccessPanel()
	{
		gameObject.SetActive(true);

		mainPanelObj.SetActive(false);

		popupPanelObj.SetActive(false);
		rewardSuccessPanelObj.SetActive(true);
		rewardFailPanelObj.SetActive(false);

		// Adds a deck-effect tooltip to the success panel when a matching deck is active.
		CheckMultiDeckEffect(rewardSuccessPanelObj);

		// The reward label is written only when the item card is found, but the count sprite below
		// is set either way; a count of 3 gives "Count_x3".
		GameManager.BaseItemCard itemTable = GameManager.Instance.GetBaseItemCard(MissionManager.Instance.seasonMissionRewardItemCode[0]);
		if (itemTable != null) {
			rewardSuccessRewardLabel.text = string.Format("보상으로 {0} {1}개가 지급되었습니다.", itemTable.GetItemName(), MissionManager.Instance.seasonMissionRewardItemCount[0]);
		}
		rewardSuccessRewardItemCountSprite.spriteName = string.Format("Count_x{0}", MissionManager.Instance.seasonMissionRewardItemCount[0]);
		rewardSuccessRewardItemCountSprite.MakePixelPerfect();

		GameManager.MissionTable missionTable = MissionManager.Instance.seasonMissonCompleteTable;
		if (missionTable != null) {
			rewardSuccessContentLabel.text = missionTable.explain;
			rewardSuccessMissionNameSprite.spriteName = GetMissionNameSpriteName(missionTable);
			rewardSuccessMissionNameSprite.MakePixelPerfect();
		}
	}

	public void OpenRewardFailPanel()
	{
		gameObject.SetActive(true);

		mainPanelObj.SetActive(false);

		popupPanelObj.SetActive(false);
		rewardSuccessPanelObj.SetActive(false);
		rewardFailPanelObj.SetActive(true);

		GameManager.MissionTable missionTable = MissionManager.Instance.seasonMissonCompleteTable;
		if (missionTable != null) {
			rewardFailContentLabel.text = missionTable.explain;
			rewardFailMissionNameSprite.spriteName = GetMissionNameSpriteName(missionTable);
			rewardFailMissionNameSprite.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Shows step 1 but leaves the main panel hidden and raises bWaitShowAnim. Update then reveals
	/// the panel with the first clip on the next frame.
	/// </summary>
	private void ShowMainStep1()
	{
		mainStep1Obj.SetActive(true);
		mainStep2Obj.SetActive(false);
		mainStep3Obj.SetActive(false);

		bWaitShowAnim = true;
		mainPanelObj.SetActive(false);
	}

	private void ShowMainStep2()
	{
		Int32 insertIndex = 0;
		List<GameManager.MissionTable> tempArrayList = new List<GameManager.MissionTable>();
		// Only slots 0 and 1 are cleared, because slot 2 is always overwritten by the random draw
		// below.
		Array.Clear(missionList, 0, 2);

		// Slots 0 and 1 take the first two grade-matched missions in the map's enumeration order.
		// Any later matches are ignored.
		foreach (KeyValuePair<int, object> keyVal in GameManager.Instance.seasonMissionTableMap)
		{
			GameManager.MissionTable missionTable = keyVal.Value as GameManager.MissionTable;

			if (missionTable.leagueGradeCheck == 100) {
				tempArrayList.Add(missionTable);
			} else {
				if (missionTable.leagueGradeCheck == GameManager.Instance.mySingleLeagueGrade) {
					if (insertIndex < 2) {
						missionList[insertIndex] = missionTable;
						++insertIndex;
					}
				}
			}
		}
		// The random draw throws if no grade-100 mission exists. If fewer than two grade-matched
		// missions exist, slots 0 or 1 stay null and cannot be selected.
		missionList[2] = tempArrayList[UnityEngine.Random.Range(0, tempArrayList.Count)];

		for (Int32 i = 0; i < 3; ++i) {
			UpdateStep2MissionNameSprite(missionList[i], i);
		}
		step2SelectMissionTextLabel.gameObject.SetActive(false);
		step2BaseTextObj.SetActive(true);

		mainStep1Obj.SetActive(false);
		mainStep2Obj.SetActive(true);
		mainStep3Obj.SetActive(false);

		// Stays disabled until SelectMission picks a non-empty slot.
		step2Button.isEnabled = false;

		mainPanelObj.animation.Play("SeasonMissionPanel_MainPanel02");
	}

	/// <summary>
	/// Returns at once for a null slot, so an empty slot keeps the sprite it had. The index is
	/// clamped to 0..2. A name not listed below leaves the sprite unchanged but still resizes it.
	/// </summary>
	private void UpdateStep2MissionNameSprite(GameManager.MissionTable missionTable, Int32 index)
	{
		if (missionTable == null) {
			return;
		}
		index = Mathf.Clamp(index, 0, 2);

		if (missionTable.name == "다승") {
			step2SelectTextSprite[index].spriteName = "11_Season_Mission_SubMenu02";
		} else if (missionTable.name == "다득점") {
			step2SelectTextSprite[index].spriteName = "11_Season_Mission_SubMenu01";
		} else if (missionTable.name == "도움왕") {
			step2SelectTextSprite[index].spriteName = "11_Season_Mission_SubMenu03";
		} else if (missionTable.name == "황금손") {
			step2SelectTextSprite[index].spriteName = "11_Season_Mission_SubMenu04";
		} else if (missionTable.name == "mvp") {
			step2SelectTextSprite[index].spriteName = "11_Season_Mission_SubMenu06";
		} else if (missionTable.name == "구단주의 부탁") {
			step2SelectTextSprite[index].spriteName = "11_Season_Mission_SubMenu07";
		} else if (missionTable.name == "자존심") {
			step2SelectTextSprite[index].spriteName = "11_Season_Mission_SubMenu08";
		} else if (missionTable.name == "연승의 기운") {
			step2SelectTextSprite[index].spriteName = "11_Season_Mission_SubMenu09";
		} else if (missionTable.name == "수비의 신") {
			step2SelectTextSprite[index].spriteName = "11_Season_Mission_SubMenu05";
		} else if (missionTable.name == "탑 클래스") {
			step2SelectTextSprite[index].spriteName = "11_Season_Mission_SubMenu10";
		}

		step2SelectTextSprite[index].MakePixelPerfect();
	}

	/// <summary>
	/// Returns the small-title sprite for a mission name, or an empty string for null or unlisted
	/// names. Its numbering differs from the step 2 table, so a new mission name has to be added to
	/// both lists.
	/// </summary>
	private string GetMissionNameSpriteName(GameManager.MissionTable missionTable)
	{
		string		spriteName = string.Empty;

		if (missionTable != null) {
			if (missionTable.name == "다승") {
				spriteName = "13_Season_Mission02_SmallTitle01";
			} else if (missionTable.name == "다득점") {
				spriteName = "13_Season_Mission02_SmallTitle02";
			} else if (missionTable.name == "도움왕") {
				spriteName = "13_Season_Mission02_SmallTitle03";
			} else if (missionTable.name == "황금손") {
				spriteName = "13_Season_Mission02_SmallTitle04";
			} else if (missionTable.name == "mvp") {
				spriteName = "13_Season_Mission02_SmallTitle07";
			} else if (missionTable.name == "구단주의 부탁") {
				spriteName = "13_Season_Mission02_SmallTitle08";
			} else if (missionTable.name == "자존심") {
				spriteName = "13_Season_Mission02_SmallTitle09";
			} else if (missionTable.name == "연승의 기운") {
				spriteName = "13_Season_Mission02_SmallTitle05";
			} else if (missionTable.name == "수비의 신") {
				spriteName = "13_Season_Mission02_SmallTitle06";
			} else if (missionTable.name == "탑 클래스") {
				spriteName = "13_Season_Mission02_SmallTitle10";
			}
		}

		return spriteName;
	}

	private void ShowMainStep3()
	{
		if (selectMissionTable != null) {
			step3MissionTextSprite.spriteName = GetMissionNameSpriteName(selectMissionTable);
			step3MissionTextSprite.MakePixelPerfect();

			step3MissionContentLabel.text = selectMissionTable.explain;

			// Uses the same grade rule as the popup reward text: grade-100 missions index
			// leagueRewardItemCount1 by the clamped player grade, and others use index 0.
			if (selectMissionTable.leagueGradeCheck == 100) { //탑클래스
				step3ItemCountSprite.spriteName = string.Format("Count_x{0}", selectMissionTable.leagueRewardItemCount1[Mathf.Clamp(GameManager.Instance.mySingleLeagueGrade, 0, 4)]);
			} else {
				step3ItemCountSprite.spriteName = string.Format("Count_x{0}", selectMissionTable.leagueRewardItemCount1[0]);
			}
			step3ItemCountSprite.MakePixelPerfect();
		}
		
		// Runs even when no mission is selected.
		CheckMultiDeckEffect(mainPanelObj);

		mainStep1Obj.SetActive(false);
		mainStep2Obj.SetActive(false);
		mainStep3Obj.SetActive(true);
	}

	private void ClickStep1()
	{
		SoundManager.Instance.PlaySound(1008, 0, 1f, false, 0, null);

		ShowMainStep2();
	}

	private void ClickStep2SelectButton1()
	{
		SelectMission(0);
	}

	private void ClickStep2SelectButton2()
	{
		SelectMission(1);
	}

	private void ClickStep2SelectButton3()
	{
		SelectMission(2);
	}

	/// <summary>
	/// Empty slots return before anything changes, so no sound plays and the OK button stays
	/// disabled.
	/// </summary>
	private void SelectMission(Int32 index)
	{
		if (missionList[index] == null) {
			return;
		}
		SoundManager.Instance.PlaySound(1008, 0, 1f, false, 0, null);

		step2Button.isEnabled = true;

		selectMissionTable = missionList[index];

		step2SelectMissionTextLabel.gameObject.SetActive(true);
		// The slot is never null here, because empty slots return at the top of this method.
		step2SelectMissionTextLabel.text = selectMissionTable.explain;
		
		step2BaseTextObj.SetActive(false);

		// The prefab is loaded and instantiated once, under the parent of the first button, so
		// that all buttons' local positions share its space.
		if (selectEffectObj == null) {
			selectEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/TacticsPanel_BgPanel_SelectButton_EF");
			if (selectEffectObj != null) {
				selectEffectObj = Instantiate (selectEffectObj) as GameObject;
				selectEffectObj.transform.parent = step2SelectButtonObj[0].transform.parent;
				selectEffectObj.transform.localScale = Vector3.one;
				selectEffectObj.transform.localRotation = Quaternion.identity;
			}
		}

		selectEffectObj.SetActive(true);
		// Sits 10 units above the picked button with z reduced by 1; a button at (100, -20, 0)
		// puts the effect at (100, -10, -1).
		selectEffectObj.transform.localPosition = step2SelectButtonObj[index].transform.localPosition + new Vector3(0f, 10f, -1f);
	}

	private void ClickStep2OkButton()
	{
		bWaitHideAnim = true;
		// Plays the step 2 exit clip. Update shows step 3 once this clip stops.
		mainPanelObj.animation.Play("SeasonMissionPanel_MainPanel03");
	}

	private void ClickStep3StartSeasonButton()
	{
		SoundManager.Instance.PlaySound(1008, 0, 1f, false, 0, null);

		MissionManager.Instance.CheckSeasonMission(selectMissionTable);
		// Disabled so the start request cannot be sent again while the coroutine waits.
		step3Button.isEnabled = false;
		StartCoroutine(WaitCreateSeasonMission());
	}

	private IEnumerator WaitCreateSeasonMission()
	{
		// Yielding 0 resumes on the next frame, so the server flag is polled once per frame.
		while (MissionManager.Instance.IsWaitServerResult() == true)
		{
			yield return 0;
		}

		singleLeagueScene.ShowPopups();
		gameObject.SetActive(false);
	}

	private void ClickPopupOkButton()
	{
		// Unlike the reward handlers, this only hides the panel and does not call ShowPopups.
		gameObject.SetActive(false);
	}

	private void ClickRewardSuccessPopupOkButton()
	{
		singleLeagueScene.ShowPopups();
		gameObject.SetActive(false);
	}

	private void ClickRewardFailPopupOkButton()
	{
		singleLeagueScene.ShowPopups();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Looks up the player's active multi-set deck for EffectType_14. If one exists and the prefab
	/// loads, it instantiates a tooltip under parentObj at local (480, -130, 0) showing the deck's
	/// function_explanation. Each call adds a new tooltip instance.
	/// </summary>
	public void CheckMultiDeckEffect(GameObject parentObj)
	{
		GameManager.MultiSetDeckTable multiSetDeckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType((int)GameManager.MultiSetDeckTable.EffectType.EffectType_14);
		if (multiSetDeckTable != null) {
			GameObject tooltipPrefabs = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");
			if (tooltipPrefabs != null) {
				GameObject tooltipObj = (GameObject)Instantiate(tooltipPrefabs) as GameObject;
				tooltipObj.transform.parent = parentObj.transform;
				tooltipObj.transform.localPosition = new Vector3(480f, -130f, 0f);
				tooltipObj.transform.localScale = Vector3.one;
				tooltipObj.transform.localRotation = Quaternion.identity;

				MultiSetDeckTooltip multiSetDeckToolTip = tooltipObj.GetComponent<MultiSetDeckTooltip>();
				if (multiSetDeckToolTip != null) {
					multiSetDeckToolTip.OpenTooltip(multiSetDeckTable.function_explanation, MultiSetDeckTooltip.Align.NONE);
				}
			}
		}
	}
}
