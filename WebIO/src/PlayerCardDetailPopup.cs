/*
 * Runs a detail popup for one owned player card. Initialize finds the card by ID in GameManager's
 * owned-card map, builds a scaled card visual under PlayerCard_Panel, and fills the information
 * tab, the leader and lock markers, the position fit and the potential section. The card's ID,
 * table code, slot index and PlayerInfo stay in fields that the button handlers and server
 * callbacks read later. Handlers that hand off to another popup or close reset these fields to 0,
 * -1 and null. Server actions (lock, potential develop and reset, represent player, record fetch)
 * pass a callback on this class to NetManager and pair the request with TeamManagingMain's
 * WaitServerRecv and CompleteServerRecv.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCardDetailPopup : MonoBehaviour
{
	public struct TotalWinData
	{
		public int Assist;

		public int BallCut;

		public float CumRating;

		public int EffectiveShoot;

		public int Foul;

		public int Goal;

		public int LostPoint;

		public int MVP;

		public int PassBlock;

		public int PassSuccess;

		public int PassTry;

		public int PlayCount;

		public int Saving;

		public int Shoot;
	}

	public UIPanel PlayerCard_Panel;

	/// <summary>
	/// Card visual, instantiated from the CardBaseObject prefab on the first Initialize and reused,
	/// rebuilt in place, on later openings.
	/// </summary>
	private GameObject PlayerCard;

	public UIPanel Information_Panel;

	public UILabel Information_Nation_Label;

	public UILabel Information_Weight_Label;

	public UILabel Information_Height_Label;

	public UILabel Information_ClubName_Label;

	public UILabel Information_DayOfBirth_Label;

	public UILabel Information_Stamina_Label;

	public UILabel Information_StaminaAdd_Label;

	public UILabel Information_Dribble_Label;

	public UILabel Information_DribbleAdd_Label;

	public UILabel Information_Shoot_Label;

	public UILabel Information_ShootAdd_Label;

	public UILabel Information_Defence_Label;

	public UILabel Information_DefenceAdd_Label;

	public UILabel Information_Pass_Label;

	public UILabel Information_PassAdd_Label;

	public UILabel Information_Speed_Label;

	public UILabel Information_SpeedAdd_Label;

	public UILabel Information_PotentialName_Label;

	public UILabel Information_PotentialExplain_Label;

	public UILabel Information_AverageAbility_Label;

	public UILabel Information_Condition_Label;

	public UILabel Information_Level_Label;

	public UISprite Information_GradeButton_Sprite;

	public UISprite Information_MaxGradeButton_Sprite;

	public UISprite Information_AverageAbility_Sprite;

	public UISprite Information_Condition_Sprite;

	public UIPanel TotalWin_Panel;

	public UILabel TotalWin_Assist_Label;

	public UILabel TotalWin_Goal_Label;

	public UILabel TotalWin_MVP_Label;

	public UILabel TotalWin_PassSuccess_Label;

	public UILabel TotalWin_PlayCount_Label;

	public UILabel TotalWin_Saving_Label;

	public UILabel TotalWin_AverageScore_Label;

	public UILabel Totalwin_DefenceSuccess_Label;

	public UIButton Evolution_Button;

	public UIButton LevelUp_Button;

	public UIButton SetRepresentPlayer_Button;

	public UIButton PotentialDevelopment_Button;

	public UIButton PotentialInitialize_Button;

	public UIButton Change_Button;

	public UIButton Compare_Button;

	public UIButton TotalWin_Button;

	public UIButton Lock_Button;

	public UISprite RepresentPlayer_Sprite;

	public UILabel PositionSuitableTitle_Label;

	public UILabel PositionSuitable_Label;

	public UISprite PositionSuitable_Sprite;

	public UISprite InfomationTabButton_Sprite;

	public UISprite TotalRecordTabButton_Sprite;

	public UISprite LockButtonBackground_Sprite;

	public UILabel DribbleTitle_Label;

	public UIButton Recover_Button;

	public UIPanel PositionSuitable_Panel;

	public GameObject icon_warning;

	public GameObject redglow;

	/// <summary>
	/// Condition-up effect, created on the first Initialize and parented to the popup. It stays
	/// hidden except during the one second after PlayRecoverEffect.
	/// </summary>
	private GameObject PlayerCard_Panel_ConditionUp_EF;

	public UISprite SetRepresentPlayerButtonBackground_Sprite;

	public UIPanel CardGradeGuide_Panel;

	public UIPanel ClubNameLabel_ClippingPanel;

	/// <summary>
	/// Currently shown card. Handlers that reset the fields set it to null, so methods that read it
	/// without a check expect Initialize to have found a match.
	/// </summary>
	private GameManager.PlayerInfo PlayerInfo;

	private long PlayerCardID;

	private int PlayerCardCode;

	/// <summary>
	/// -1 means the popup was opened outside a deck slot. Initialize then disables the
	/// represent-player button and hides the position-fit panel.
	/// </summary>
	private int PlayerCardSlotIndex = -1;

	/// <summary>
	/// Item code of the pending potential reset. 0 means it is paid with gold. The result callback
	/// reads it to decide whether to delete the item and which cost to log, then sets it back to 0.
	/// </summary>
	private int PotentialInitItemCode;

	/// <summary>
	/// Item code of the pending potential development, handled like PotentialInitItemCode: 0 is
	/// gold, and it returns to 0 after a successful result.
	/// </summary>
	private int PotentialDeveItemCode;

	/// <summary>
	/// Snapshot of the active potential taken before a reset request, so the reset log records the
	/// index that was cleared rather than the value after the reset.
	/// </summary>
	private int PlayerActivePotentialIndex = -1;

	public bool bPotentialActive;

	/// <summary>
	/// Sent to the server with each potential request: 1 for development, 0 for reset.
	/// </summary>
	private int UpdateType = -1;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Initialize(long playerCardID, int slotIndex)
	{
		if (PlayerCard == null)
		{
			// Done only once per popup instance. The 0.65 scale fits the full-size card prefab
			// inside the panel.
			PlayerCard = UnityEngine.Object.Instantiate(Resource.Load<GameObject>("Prefabs/CardBaseObject")) as GameObject;
			PlayerCard.transform.parent = PlayerCard_Panel.gameObject.transform;
			PlayerCard.transform.localPosition = Vector3.zero;
			PlayerCard.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
			PlayerCard.transform.localRotation = Quaternion.identity;
		}
		// Without a deck slot the card cannot be made leader, and there is no slot position to
		// compare its position against.
		if (slotIndex == -1)
		{
			SetRepresentPlayer_Button.isEnabled = false;
			PositionSuitable_Panel.gameObject.SetActive(false);
		}
		else
		{
			SetRepresentPlayer_Button.isEnabled = true;
			PositionSuitable_Panel.gameObject.SetActive(true);
		}
		// This method only ever turns the lock button on, and only in the TEAM_MANAGING scene. In
		// other scenes it keeps whatever active state it already had.
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			Lock_Button.gameObject.SetActive(true);
		}
		// Linear search of the owned-card map; if no entry matches playerCardID, PlayerInfo keeps
		// its previous value (null after any close path).
		foreach (KeyValuePair<long, object> item in GameManager.Instance.myAllPlayerCardMap)
		{
			GameManager.PlayerInfo playerInfo = item.Value as GameManager.PlayerInfo;
			if (playerInfo != null && item.Key == playerCardID)
			{
				PlayerInfo = playerInfo;
				PlayerCardID = item.Key;
				PlayerCardSlotIndex = slotIndex;
				PlayerCardCode = playerInfo.tableOriginCardInfo.index;
				SetCardData();
				SetInformationTabData();
				long leaderId = 0L;
				// Outside team managing, the stored represent-player ID is used. Inside it, a
				// pending ChangeLeaderID wins unless it is 0. Example: ChangeLeaderID 0 falls back
				// to representPlayerId.v, and ChangeLeaderID 42 makes card 42 the leader shown.
				leaderId = ((GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING) ? GameManager.Instance.representPlayerId.v : ((TeamManagingMain.Instance.ChangeLeaderID == 0L) ? GameManager.Instance.representPlayerId.v : TeamManagingMain.Instance.ChangeLeaderID));
				CardBase cardBase = PlayerCard.GetComponent<CardBase>();
				if (cardBase != null)
				{
					// The current leader cannot be made leader again, so its button is disabled
					// and the leader badge is shown on the card.
					if (leaderId == item.Key)
					{
						SetRepresentPlayer_Button.isEnabled = false;
						if (cardBase != null)
						{
							cardBase.TeamLeader_Sprite.gameObject.SetActive(true);
						}
					}
					else if (cardBase != null)
					{
						cardBase.TeamLeader_Sprite.gameObject.SetActive(false);
					}
					// Lock state comes from TeamManagingMain only in the team-managing scene.
					// Elsewhere the card and the button are always shown unlocked.
					if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
					{
						bool isLocked = TeamManagingMain.Instance.IsCardLock(PlayerCardID);
						cardBase.ShowLock(isLocked);
						UpdateLockButtonSpriteState(isLocked);
					}
					else
					{
						cardBase.ShowLock(false);
						UpdateLockButtonSpriteState(false);
					}
				}
				// Reloads the slot positions from the pending formation before SetPositionMatching
				// reads SlotPosition, so the fit percentage uses the formation being edited.
				TeamManagingMain.Instance.SelectionPlayerScript.SetSlotPositionData(TeamManagingMain.Instance.ChangeFormation);
				SetPositionMatching(playerInfo.tableOriginCardInfo.position);
				// Grade 2 or higher enables the development button, as PotentialDevelopmentButton
				// acts from grade 2.
				if (PlayerInfo.tableOriginCardInfo.grade >= 2)
				{
					PotentialDevelopment_Button.isEnabled = true;
				}
				else
				{
					PotentialDevelopment_Button.isEnabled = false;
				}
				UpdateRecoverButtonState();
				break;
			}
		}
		// Each opening starts on the information tab, whichever tab was open before.
		InformationButtonDown();
		// Below grade 2 the flag is not recomputed, so it keeps its previous value.
		if (PlayerInfo != null && PlayerInfo.tableOriginCardInfo.grade >= 2)
		{
			bPotentialActive = PlayerInfo.GetPotentialIndex() > 0;
		}
		if (PlayerInfo != null)
		{
			// Shown as current level over the grade's maximum, for example "12/40" when
			// GetMaxLevel returns 40.
			Information_Level_Label.text = PlayerInfo.level + "/" + TeamManagingMain.Instance.GetMaxLevel(PlayerInfo.tableOriginCardInfo.grade);
		}
		// The record labels are blanked so the previous card's totals never show. They are filled
		// only when the record tab is opened.
		TotalWin_Assist_Label.text = string.Empty;
		TotalWin_Goal_Label.text = string.Empty;
		TotalWin_MVP_Label.text = string.Empty;
		TotalWin_PassSuccess_Label.text = string.Empty;
		TotalWin_PlayCount_Label.text = string.Empty;
		TotalWin_Saving_Label.text = string.Empty;
		TotalWin_AverageScore_Label.text = string.Empty;
		Totalwin_DefenceSuccess_Label.text = string.Empty;
		if (PlayerCard_Panel_ConditionUp_EF == null)
		{
			PlayerCard_Panel_ConditionUp_EF = (UnityEngine.Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/PlayerCard_Panel_ConditionUp_EF")) as GameObject);
			PlayerCard_Panel_ConditionUp_EF.transform.parent = base.gameObject.transform;
			PlayerCard_Panel_ConditionUp_EF.transform.localScale = Vector3.one;
			PlayerCard_Panel_ConditionUp_EF.transform.localPosition = Vector3.zero;
		}
		if (PlayerCard_Panel_ConditionUp_EF != null)
		{
			PlayerCard_Panel_ConditionUp_EF.SetActive(false);
		}
		// Stops any running club-name scroll before restarting it from the left for the new name.
		iTween.Stop(Information_ClubName_Label.gameObject);
		PlayClubNameTween();
	}

	/// <summary>
	/// Condition 0 hides the recover button and every other value shows it. This reads PlayerInfo
	/// without a null check.
	/// </summary>
	public void UpdateRecoverButtonState()
	{
		if (PlayerInfo.condition == 0)
		{
			Recover_Button.gameObject.SetActive(false);
		}
		else
		{
			Recover_Button.gameObject.SetActive(true);
		}
	}

	public long GetPlayerCardID()
	{
		return PlayerCardID;
	}

	/// <summary>
	/// Selected slot indexes 0 to 10 are the main players. Any other index, including -1 for no
	/// selection, hides the fit label, title and face sprite.
	/// </summary>
	private void SetPositionMatching(string playerPosition)
	{
		int selectMainPlayerIndex = TeamManagingMain.Instance.GetSelectMainPlayerIndex();
		if (0 <= selectMainPlayerIndex && selectMainPlayerIndex <= 10)
		{
			string positionText = TeamManagingMain.Instance.SelectionPlayerScript.SlotPosition[selectMainPlayerIndex];
			float positionMatch = TeamManagingMain.CalcPositionMatching(playerPosition, positionText);
			PositionSuitableTitle_Label.gameObject.SetActive(true);
			PositionSuitable_Label.gameObject.SetActive(true);
			// The raw float is printed, so a value such as 87.5 shows as "87.5%".
			PositionSuitable_Label.text = positionMatch + "%";
			PositionSuitable_Sprite.gameObject.SetActive(true);
			// The face choice uses the truncated value and the animation uses the float. For
			// example, 80.4 truncates to 80 and picks Expression02, yet 80.4 > 80f plays the
			// Fitness animation. A value below 1 after truncation, such as 0.7, hides the sprite.
			if (90 < (int)positionMatch)
			{
				PositionSuitable_Sprite.spriteName = "Expression04";
			}
			else if (80 < (int)positionMatch && (int)positionMatch <= 90)
			{
				PositionSuitable_Sprite.spriteName = "Expression01";
			}
			else if (60 < (int)positionMatch && (int)positionMatch <= 80)
			{
				PositionSuitable_Sprite.spriteName = "Expression02";
			}
			else if (1 <= (int)positionMatch && (int)positionMatch <= 60)
			{
				PositionSuitable_Sprite.spriteName = "Expression03";
			}
			else
			{
				PositionSuitable_Sprite.gameObject.SetActive(false);
			}
			Animator suitableAnimator = PositionSuitable_Panel.GetComponent<Animator>();
			if (suitableAnimator != null)
			{
				// At 80 or below the no-fitness clip is started and StopPlayback is called on the
				// animator. Above 80 the fitness clip plays normally.
				if (positionMatch <= 80f)
				{
					suitableAnimator.Play("PositionSuitable_Panel_noFitness");
					suitableAnimator.StopPlayback();
				}
				else
				{
					suitableAnimator.Play("PositionSuitable_Panel_Fitness");
				}
			}
		}
		else
		{
			PositionSuitableTitle_Label.gameObject.SetActive(false);
			PositionSuitable_Label.gameObject.SetActive(false);
			PositionSuitable_Sprite.gameObject.SetActive(false);
		}
	}

	public void SetRepresentPlayerSprite()
	{
		SetRepresentPlayer_Button.isEnabled = false;
	}

	public void ResetRepresentPlayer()
	{
		SetRepresentPlayer_Button.isEnabled = true;
	}

	/// <summary>
	/// Builds the card with -1 as the match rate, a value distinct from any computed fit.
	/// UpdatePlayerCardData passes the real fit when a main slot is selected.
	/// </summary>
	private void SetCardData()
	{
		if (PlayerInfo != null && PlayerCard != null)
		{
			CardBase cardBase = PlayerCard.GetComponent<CardBase>();
			if (cardBase != null)
			{
				cardBase.MakePlayerCard(PlayerInfo, TeamManagingMain.Instance.ChangeUniform, false, -1f);
			}
		}
	}

	/// <summary>
	/// Rebuilds this card, then refreshes the same card ID in the all-player list and the selection
	/// list so all three agree. It then refreshes the condition label.
	/// </summary>
	public void UpdatePlayerCardData()
	{
		if (PlayerInfo != null)
		{
			CardBase cardBase = PlayerCard.GetComponent<CardBase>();
			if (cardBase != null)
			{
				string position = PlayerInfo.tableOriginCardInfo.position;
				int selectMainPlayerIndex = TeamManagingMain.Instance.GetSelectMainPlayerIndex();
				// Same 0 to 10 main-slot range as SetPositionMatching. Only a selected main slot
				// gets a real fit value drawn on the card.
				if (0 <= selectMainPlayerIndex && selectMainPlayerIndex <= 10)
				{
					string positionText = TeamManagingMain.Instance.SelectionPlayerScript.SlotPosition[selectMainPlayerIndex];
					float matchRate = TeamManagingMain.CalcPositionMatching(position, positionText);
					cardBase.MakePlayerCard(PlayerInfo, TeamManagingMain.Instance.ChangeUniform, false, matchRate);
				}
				else
				{
					cardBase.MakePlayerCard(PlayerInfo, TeamManagingMain.Instance.ChangeUniform, false, -1f);
				}
				TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardData(PlayerCardID);
				TeamManagingMain.Instance.SelectionPlayerScript.UpdatePlayerCardData(PlayerCardID);
			}
			UpdateCondition(PlayerInfo.condition);
		}
	}

	/// <summary>
	/// Stop before Play restarts the clip from the start if it is already running. The coroutine
	/// hides the effect one second later.
	/// </summary>
	public void PlayRecoverEffect()
	{
		PlayerCard_Panel_ConditionUp_EF.SetActive(true);
		Animation conditionUpAnimation = PlayerCard_Panel_ConditionUp_EF.GetComponent<Animation>();
		if (conditionUpAnimation != null)
		{
			conditionUpAnimation.Stop();
			conditionUpAnimation.Play("PlayerCard_Panel_ConditionUp_EF");
		}
		UpdatePlayerCardData();
		StartCoroutine(WaitConditionUpEffectEnd());
	}

	/// <summary>
	/// Waits one second, then stops the clip and hides the effect object.
	/// </summary>
	private IEnumerator WaitConditionUpEffectEnd()
    {
        yield return new WaitForSeconds(1f);
		Animation anim = PlayerCard_Panel_ConditionUp_EF.GetComponent<Animation>();
		if (anim != null)
		{
			anim.Stop();
		}
		PlayerCard_Panel_ConditionUp_EF.SetActive(false);
		Debug.Log("PlayerCard_Panel_ConditionUp_EF Off");
	}

	public int GetConditionState()
	{
		return PlayerInfo.condition;
	}

	/// <summary>
	/// The action runs when no tutorial is running. While a tutorial runs, it goes ahead only if
	/// TutorialManager.Progress() returns true.
	/// </summary>
	private void RecoverButtonDown()
	{
		if (!TutorialManager.Instance.isRunning() || TutorialManager.Instance.Progress())
		{
			TeamManagingMain.Instance.OpenUseItemSelectPopup_Old(true);
			TeamManagingMain.Instance.UseItemSelectPopupScript.OpenConditionRecoveryUse(PlayerInfo.uniqId);
		}
	}

	/// <summary>
	/// Switches to the all-player tab first, even when the tutorial gate then blocks the rest.
	/// </summary>
	public void ChangeButtonDown()
	{
		TeamManagingMain.Instance.TabMenu_Panel.AllPlayerTabButtonDown();
		if (!TutorialManager.Instance.isRunning() || TutorialManager.Instance.Progress())
		{
			// Change mode is entered only if a main or sub slot is selected. A card already in the
			// selection gets recommendations for the selected main slot index; any other card gets
			// recommendations for its own position.
			if (TeamManagingMain.Instance.GetSelectMainPlayerIndex() >= 0 || TeamManagingMain.Instance.GetSelectSubPlayerIndex() >= 0)
			{
				TeamManagingMain.Instance.bPlayerChange = true;
				if (TeamManagingMain.Instance.SelectionPlayerScript.IsSelectionPlayer(PlayerCardID))
				{
					TeamManagingMain.Instance.SelectionPlayerScript.ShowRecommendCard(TeamManagingMain.Instance.GetSelectMainPlayerIndex());
				}
				else
				{
					TeamManagingMain.Instance.SelectionPlayerScript.ShowRecommendCard(PlayerInfo.tableOriginCardInfo.position);
				}
			}
			// State is cleared only after the recommendation call has read PlayerInfo.position,
			// then the popup closes.
			PlayerCardID = 0L;
			PlayerCardCode = -1;
			PlayerInfo = null;
			TeamManagingMain.Instance.ShowMessage_SelectChangePlayer();
			PlayerCard_Panel_ConditionUp_EF.gameObject.SetActive(false);
			TeamManagingMain.Instance.CardDetail.Close(false);
		}
	}

	/// <summary>
	/// Enters compare mode and closes. Unlike change and level-up, there is no tutorial gate.
	/// </summary>
	private void CompareButtonDown()
	{
		TeamManagingMain.Instance.bPlayerCompare = true;
		PlayerCardID = 0L;
		PlayerCardCode = -1;
		PlayerInfo = null;
		TeamManagingMain.Instance.ShowMessage_SelectComparePlayer();
		PlayerCard_Panel_ConditionUp_EF.gameObject.SetActive(false);
		TeamManagingMain.Instance.CardDetail.Close(false);
	}

	private void LevelUpButtonDown()
	{
		if (!TutorialManager.Instance.isRunning() || TutorialManager.Instance.Progress())
		{
			// The level-up popup and the selecting text get the ID, slot and code before those
			// fields are cleared below.
			TeamManagingMain.Instance.OpenPlayerLevelUpPopup(true, PlayerCardSlotIndex, PlayerCardID, PlayerCardCode);
			TeamManagingMain.Instance.AllPlayerScript.SetSelectingText(PlayerCardID);
			PlayerCardID = 0L;
			PlayerCardCode = -1;
			PlayerInfo = null;
			PlayerCard_Panel_ConditionUp_EF.gameObject.SetActive(false);
			TeamManagingMain.Instance.CardDetail.Close(false);
		}
	}

	/// <summary>
	/// Grade 4 with maxgrade 5 opens master evolution. Grades below 4 open regular evolution with
	/// this card pre-added. Any other grade, or grade 4 with a different maxgrade, opens nothing
	/// but still clears the state and closes.
	/// </summary>
	private void EvolutionButtonDown()
	{
		GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID);
		if (myPlayerCardInfo != null)
		{
			if (myPlayerCardInfo.tableOriginCardInfo.grade == 4)
			{
				if (myPlayerCardInfo.tableOriginCardInfo.maxgrade == 5)
				{
					TeamManagingMain.Instance.OpenMasterEvolutionPoupScript();
					TeamManagingMain.Instance.MasterEvolutionPopupScript.Initialize(PlayerCardID);
				}
			}
			else if (myPlayerCardInfo.tableOriginCardInfo.grade < 4)
			{
				TeamManagingMain.Instance.PlayerEvolutionPopupScript.gameObject.SetActive(true);
				TeamManagingMain.Instance.PlayerEvolutionPopupScript.Initialize(PlayerCardID);
				TeamManagingMain.Instance.PlayerEvolutionPopupScript.AddEvolutionCard(PlayerCardID);
				TeamManagingMain.Instance.bPlayerEvolution = true;
				TeamManagingMain.Instance.AllPlayerScript.SetSelectingText(PlayerCardID);
				TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(true);
			}
		}
		PlayerCardID = 0L;
		PlayerCardCode = -1;
		PlayerInfo = null;
		PlayerCard_Panel_ConditionUp_EF.gameObject.SetActive(false);
		// The only close path here that passes true. The other hand-off handlers pass false.
		TeamManagingMain.Instance.CardDetail.Close(true);
	}

	/// <summary>
	/// Toggles the lock. Unlocking is always local. Locking a card whose grade or maxgrade is 3 or
	/// more goes to the server, unless that card is already in the immediate-save set. Example:
	/// grade 2 with maxgrade 3 sends a request, while grade 2 with maxgrade 2 locks locally.
	/// </summary>
	private void LockButtonDown()
	{
		if (TeamManagingMain.Instance.IsCardLock(PlayerCardID))
		{
			TeamManagingMain.Instance.ReleaseCardLock(PlayerCardID);
			CardBase cardBase = PlayerCard.GetComponent<CardBase>();
			if (cardBase != null)
			{
				cardBase.ShowLock(false);
			}
			UpdateLockButtonSpriteState(false);
			TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardLock(PlayerCardID);
		}
		else
		{
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID);
			if (myPlayerCardInfo == null)
			{
				return;
			}
			if (myPlayerCardInfo.tableOriginCardInfo.grade >= 3 || myPlayerCardInfo.tableOriginCardInfo.maxgrade >= 3)
			{
				if (!TeamManagingMain.Instance.IsImmediatelySaveCardLock(PlayerCardID))
				{
					List<long> lockList = new List<long>();
					List<long> releaseList = new List<long>();
					lockList.Add(PlayerCardID);
					// Both lists are sent, with this card in the lock list and the release list
					// empty. The UI changes only when LockButtonDownResult reports success.
					NetManager.Instance.SavePlayerCardLockRequest(LockButtonDownResult, lockList, releaseList);
					TeamManagingMain.Instance.WaitServerRecv("SavePlayerCardLockRequest");
					return;
				}
			}
			TeamManagingMain.Instance.SetCardLock(PlayerCardID);
			CardBase cardBase = PlayerCard.GetComponent<CardBase>();
			if (cardBase != null)
			{
				cardBase.ShowLock(true);
			}
			UpdateLockButtonSpriteState(true);
			TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardLock(PlayerCardID);
		}
	}

	/// <summary>
	/// On success it applies the same local lock steps as LockButtonDown. It also adds the card to
	/// the immediate-save set, so a later lock of this card is done locally. On failure it does
	/// nothing.
	/// </summary>
	private void LockButtonDownResult(bool bSuccess, int retValue)
	{
		if (bSuccess)
		{
			TeamManagingMain.Instance.SetCardLock(PlayerCardID);
			CardBase cardBase = PlayerCard.GetComponent<CardBase>();
			if (cardBase != null)
			{
				cardBase.ShowLock(true);
			}
			UpdateLockButtonSpriteState(true);
			TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardLock(PlayerCardID);
			TeamManagingMain.Instance.AddImmediatelySaveCardLock(PlayerCardID);
			TeamManagingMain.Instance.CompleteServerRecv("SavePlayerCardLockRequest");
		}
	}

	/// <summary>
	/// A locked card gets the sprite named for unlocking, and an unlocked card gets the one named
	/// for locking.
	/// </summary>
	private void UpdateLockButtonSpriteState(bool bLock)
	{
		if (bLock)
		{
			LockButtonBackground_Sprite.spriteName = "TeamManager_UnLock_Button";
		}
		else
		{
			LockButtonBackground_Sprite.spriteName = "TeamManager_Lock_Button";
		}
	}

	/// <summary>
	/// Shows the information panel, hides the record panel and swaps the two tab sprites. Either
	/// panel may be unassigned.
	/// </summary>
	private void InformationButtonDown()
	{
		if (TotalWin_Panel != null)
		{
			TotalWin_Panel.gameObject.SetActive(false);
		}
		if (Information_Panel != null)
		{
			Information_Panel.gameObject.SetActive(true);
		}
		InfomationTabButton_Sprite.spriteName = "tab_b_on2";
		TotalRecordTabButton_Sprite.spriteName = "tab_b_off2";
	}

	/// <summary>
	/// Like InformationButtonDown in reverse, plus it loads the record totals, either from the
	/// cache or from the server.
	/// </summary>
	private void TotalWinButtonDown()
	{
		if (Information_Panel != null)
		{
			Information_Panel.gameObject.SetActive(false);
		}
		if (TotalWin_Panel != null)
		{
			TotalWin_Panel.gameObject.SetActive(true);
		}
		InfomationTabButton_Sprite.spriteName = "tab_b_off2";
		TotalRecordTabButton_Sprite.spriteName = "tab_b_on2";
		ReqTotalWinTabData(PlayerCardID);
	}

	/// <summary>
	/// If there are pending slot changes, UpdateChangeData saves them first with ReqRepresentPlayer
	/// as its callback. Otherwise ReqRepresentPlayer is called directly with a success result.
	/// </summary>
	private void RepresentPlayerButtonDown()
	{
		if (TeamManagingMain.Instance.CheckSlotChange())
		{
			TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1L, -1, 0, false, ReqRepresentPlayer);
		}
		else
		{
			ReqRepresentPlayer(true, 0);
		}
	}

	private void PotentialDevelopmentButton()
	{
		// Grade 2 and above open potential development, matching where potential info is shown.
		if (PlayerInfo.tableOriginCardInfo.grade >= 2)
		{
			TeamManagingMain.Instance.OpenPotentialDev(true);
			TeamManagingMain.Instance.PotentialDevPopupScript.Initialize(PlayerCardID);
			// The potential tutorial starts only when this card has no active potential and that
			// tutorial is launchable. Its entry cut is routed to TeamManagingMain.
			if (!bPotentialActive)
			{
				TutorialManager instance = TutorialManager.Instance;
				if (instance.isLaunchable(Tutorial.Category.POTENTIAL))
				{
					instance.ClearReceiver();
					instance.afterEnterCut = TeamManagingMain.Instance.OnEnterPotentialTutorialCut;
					instance.StartScene(Tutorial.Category.POTENTIAL, 1, 0);
				}
			}
		}
	}

	/// <summary>
	/// Opens the same potential popup as PotentialDevelopmentButton, without the tutorial check.
	/// </summary>
	private void PotentialInitializeButtonDown()
	{
		if (PlayerInfo.tableOriginCardInfo.grade >= 2)
		{
			TeamManagingMain.Instance.OpenPotentialDev(true);
			TeamManagingMain.Instance.PotentialDevPopupScript.Initialize(PlayerCardID);
		}
	}

	private void GradeButtonDown()
	{
		CardGradeGuide_Panel.gameObject.SetActive(true);
	}

	private void MaxGradeButtonDown()
	{
		CardGradeGuide_Panel.gameObject.SetActive(true);
	}

	private void CardGradeGuideCloseButtonDown()
	{
		CardGradeGuide_Panel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Item code 0 pays with gold and sends the request only when the grade's development cost is
	/// at most myGold.v; otherwise nothing happens. A code equal to
	/// UseItemPopup.PotentialDevItemCode sends it with the item. Any other code sends nothing,
	/// though the code and UpdateType are still stored.
	/// </summary>
	public void UpdatePotentialRequest(int itemCardCode)
	{
		if (PlayerInfo != null)
		{
			PotentialDeveItemCode = itemCardCode;
			UpdateType = 1;
			if (itemCardCode == 0)
			{
				if (TeamManagingMain.Instance.GetPotentialDevGoldCost(PlayerInfo.tableOriginCardInfo.grade) <= GameManager.Instance.myGold.v)
				{
					TeamManagingMain.Instance.WaitServerRecv("WebReqUpdatePotential");
					NetManager.Instance.UpdatePotentialRequest(UpdatePorentialResult, PlayerCardID, PlayerCardCode, PlayerCardSlotIndex, itemCardCode, UpdateType, PlayerInfo.activePotentialIndex, TeamManagingMain.Instance.GetChangeDataResultTeamPower(), false, TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex());
				}
			}
			else if (itemCardCode == UseItemPopup.PotentialDevItemCode)
			{
				TeamManagingMain.Instance.WaitServerRecv("WebReqUpdatePotential");
				NetManager.Instance.UpdatePotentialRequest(UpdatePorentialResult, PlayerCardID, PlayerCardCode, PlayerCardSlotIndex, itemCardCode, UpdateType, PlayerInfo.activePotentialIndex, TeamManagingMain.Instance.GetChangeDataResultTeamPower(), false, TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex());
			}
		}
	}

	/// <summary>
	/// CompleteServerRecv runs whether or not the request succeeded. The mission check, closing the
	/// gold popup, the team-power refresh and the tutorial step after the success block also run on
	/// both outcomes.
	/// </summary>
	private void UpdatePorentialResult(bool bSuccess, int resultValue)
	{
		TeamManagingMain.Instance.CompleteServerRecv("WebReqUpdatePotential");
		if (bSuccess)
		{
			PotentialDevelopment_Button.gameObject.SetActive(false);
			PotentialInitialize_Button.gameObject.SetActive(true);
			UpdatePotentialInfo();
			// The item is deleted only when the development used the potential item. Gold payments
			// are reflected through the top bar refresh.
			if (PotentialDeveItemCode == UseItemPopup.PotentialDevItemCode)
			{
				GameManager.Instance.DeleteMyItemCard(PotentialDeveItemCode);
			}
			bPotentialActive = true;
			TeamManagingMain.Instance.PotentialDevPopupScript.UpdatePotentialDevButtonState();
			TeamManagingMain.Instance.PotentialDevPopupScript.PlayPotentialDevEffect();
			TeamManagingMain.Instance.PotentialDevPopupScript.SetDevResult();
			TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
			int activePotentialIndex = -1;
			int product = -1;
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID);
			if (myPlayerCardInfo != null)
			{
				activePotentialIndex = myPlayerCardInfo.activePotentialIndex;
				// The logged cost is 0 for an item payment and the grade's gold cost otherwise. It
				// stays -1 if the card is no longer found.
				if (PotentialDeveItemCode == UseItemPopup.PotentialDevItemCode)
				{
					product = 0;
				}
				else
				{
					product = TeamManagingMain.Instance.GetPotentialDevGoldCost(myPlayerCardInfo.tableOriginCardInfo.grade);
				}
			}
			FenretoLogManager.Instance.PotentialDev(PlayerCardID, PotentialDeveItemCode, product, activePotentialIndex);
			PotentialDeveItemCode = 0;
		}
		MissionManager.Instance.ActivePotential();
		TeamManagingMain.Instance.OpenUseGoldPopup(false);
		TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();
		if (TutorialManager.Instance.isRunning())
		{
			TutorialManager.Instance.SetProperty(Tutorial.Category.POTENTIAL, -1);
			TutorialManager.Instance.Progress();
		}
	}

	/// <summary>
	/// The item code and UpdateType are stored before the null check. With code 0 the request is
	/// sent only when the grade's reset cost is at most myGold.v. Any nonzero code is sent as an
	/// item payment without matching it to UseItemPopup.PotentialInitItemCode.
	/// </summary>
	public void InitializePotentialRequest(int itemCardCode = 0)
	{
		PotentialInitItemCode = itemCardCode;
		UpdateType = 0;
		if (!(PlayerInfo != null))
		{
			return;
		}
		// Taken before the request so the result log keeps the index that this reset clears.
		PlayerActivePotentialIndex = PlayerInfo.activePotentialIndex;
		if (itemCardCode == 0)
		{
			if (TeamManagingMain.Instance.GetPotentialInitGoldCost(PlayerInfo.tableOriginCardInfo.grade) <= GameManager.Instance.myGold.v)
			{
				TeamManagingMain.Instance.WaitServerRecv("WebReqUpdatePotential");
				NetManager.Instance.UpdatePotentialRequest(InitializePotentialResult, PlayerCardID, PlayerCardCode, PlayerCardSlotIndex, itemCardCode, UpdateType, PlayerActivePotentialIndex, TeamManagingMain.Instance.GetChangeDataResultTeamPower(), false, TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex());
			}
		}
		else
		{
			TeamManagingMain.Instance.WaitServerRecv("WebReqUpdatePotential");
			NetManager.Instance.UpdatePotentialRequest(InitializePotentialResult, PlayerCardID, PlayerCardCode, PlayerCardSlotIndex, PotentialInitItemCode, UpdateType, PlayerActivePotentialIndex, TeamManagingMain.Instance.GetChangeDataResultTeamPower(), false, TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex());
		}
	}

	/// <summary>
	/// Everything here, including CompleteServerRecv, runs only on success. It reverses
	/// UpdatePorentialResult: the develop button is shown again and bPotentialActive is cleared.
	/// </summary>
	private void InitializePotentialResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			TeamManagingMain.Instance.CompleteServerRecv("WebReqUpdatePotential");
			PotentialDevelopment_Button.gameObject.SetActive(true);
			PotentialInitialize_Button.gameObject.SetActive(false);
			UpdatePotentialInfo();
			if (PotentialInitItemCode == UseItemPopup.PotentialInitItemCode)
			{
				GameManager.Instance.DeleteMyItemCard(PotentialInitItemCode);
			}
			bPotentialActive = false;
			TeamManagingMain.Instance.PotentialDevPopupScript.SetDevInit();
			TeamManagingMain.Instance.PotentialDevPopupScript.UpdatePotentialDevButtonState();
			if (TeamManagingMain.Instance.UseGoldPopupScript != null)
			{
				TeamManagingMain.Instance.UseGoldPopupScript.gameObject.SetActive(false);
			}
			TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
			int product = -1;
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID);
			if (myPlayerCardInfo != null)
			{
				// Item payments log 0 and gold payments log the grade's reset cost.
				product = ((PotentialInitItemCode != UseItemPopup.PotentialInitItemCode) ? TeamManagingMain.Instance.GetPotentialInitGoldCost(myPlayerCardInfo.tableOriginCardInfo.grade) : 0);
			}
			FenretoLogManager.Instance.PotentialInit(PlayerCardID, PotentialInitItemCode, product, PlayerActivePotentialIndex);
			PotentialInitItemCode = 0;
			TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();
		}
	}

	/// <summary>
	/// A failed save of slot changes stops here. When the card is already the current deck's
	/// leader, only the UI is updated and no request is sent.
	/// </summary>
	private void ReqRepresentPlayer(bool bSuccess, int resultValue)
	{
		if (!bSuccess)
		{
			return;
		}
		TeamManagingMain.Instance.CompleteServerRecv("ChangePlayer");
		SetRepresentPlayer_Button.isEnabled = true;
		CardBase cardBase = PlayerCard.GetComponent<CardBase>();
		int currentPlayerDeckSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex;
		if (PlayerCardID == GameManager.Instance.MyTeamCardDeckList_forTeamManaging[currentPlayerDeckSlotIndex].LeaderPlayerCardID)
		{
			SetRepresentPlayerSprite();
			if (cardBase != null)
			{
				cardBase.TeamLeader_Sprite.gameObject.SetActive(true);
			}
			return;
		}
		// Searches the 11 main slots of the current deck. The request carries the matching slot
		// index, the floored average ability and the deck slot index plus one. A card that is not
		// among the main slots sends no request.
		for (int i = 0; i < 11; i++)
		{
			if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[currentPlayerDeckSlotIndex].PlayerCardID[i] == PlayerCardID)
			{
				float averageAbility = GameManager.Instance.GetAverageAbility(PlayerCardID);
				Debug.Log(averageAbility);
				NetManager.Instance.SetRepresentPlayerRequest(SetRepresentPlayerResult, i, Mathf.FloorToInt(averageAbility), TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex + 1);
				TeamManagingMain.Instance.WaitServerRecv("RepresentPlayer");
				break;
			}
		}
	}

	/// <summary>
	/// On success the new leader is written to the selection sprites, the pending ChangeLeaderID,
	/// the current deck and GameManager's representPlayerId. This keeps the leader check in
	/// Initialize consistent when the popup is reopened.
	/// </summary>
	public void SetRepresentPlayerResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			TeamManagingMain.Instance.CompleteServerRecv("RepresentPlayer");
			TeamManagingMain.Instance.SelectionPlayerScript.SetLeaderSprite(PlayerCardID);
			TeamManagingMain.Instance.ChangeLeaderID = PlayerCardID;
			TeamManagingMain.Instance.SelectionPlayerScript.ChangeCurrnetPlayerDeckTeamLeader(PlayerCardID);
			GameManager.Instance.representPlayerId.v = PlayerCardID;
			SetRepresentPlayerSprite();
			CardBase cardBase = PlayerCard.GetComponent<CardBase>();
			if (cardBase != null)
			{
				cardBase.TeamLeader_Sprite.gameObject.SetActive(true);
			}
		}
	}

	public void SetInformationTabData()
	{
		if (PlayerInfo != null)
		{
			if (Information_Nation_Label != null)
			{
				Information_Nation_Label.text = PlayerInfo.tableOriginCardInfo.nation.ToString();
			}
			if (Information_Height_Label != null)
			{
				Information_Height_Label.text = ((int)PlayerInfo.tableOriginCardInfo.height).ToString() + "cm/";
			}
			if (Information_Weight_Label != null)
			{
				Information_Weight_Label.text = ((int)PlayerInfo.tableOriginCardInfo.weight).ToString() + "kg";
			}
			if (Information_ClubName_Label != null)
			{
				Information_ClubName_Label.text = PlayerInfo.tableOriginCardInfo.master_club;
			}
			if (Information_DayOfBirth_Label != null)
			{
				Information_DayOfBirth_Label.text = PlayerInfo.tableOriginCardInfo.birthday;
			}
			// Each stat is the table base plus the added amount, truncated to int. Example: base
			// 70.0 and add 5.6 give 75, with "(+5)" beside it.
			int defence = (int)(PlayerInfo.tableOriginCardInfo.defensive_ability + PlayerInfo.add_defensive_ability.v);
			int defenceAdd = (int)PlayerInfo.add_defensive_ability.v;
			int dribble = (int)(PlayerInfo.tableOriginCardInfo.dribble_ability + PlayerInfo.add_dribble_ability.v);
			int dribbleAdd = (int)PlayerInfo.add_dribble_ability.v;
			int stamina = (int)(PlayerInfo.tableOriginCardInfo.stamina_ability + PlayerInfo.add_stamina_ability.v);
			int staminaAdd = (int)PlayerInfo.add_stamina_ability.v;
			int passing = (int)(PlayerInfo.tableOriginCardInfo.passing_ability + PlayerInfo.add_passing_ability.v);
			int passingAdd = (int)PlayerInfo.add_passing_ability.v;
			int shoot = (int)(PlayerInfo.tableOriginCardInfo.shoot_ability + PlayerInfo.add_shoot_ability.v);
			int shootAdd = (int)PlayerInfo.add_shoot_ability.v;
			int speed = (int)(PlayerInfo.tableOriginCardInfo.speed_ability + PlayerInfo.add_speed_ability.v);
			int speedAdd = (int)PlayerInfo.add_speed_ability.v;
			int catching = (int)(PlayerInfo.tableOriginCardInfo.catch_ability + PlayerInfo.add_catch_ability.v);
			int catchingAdd = (int)PlayerInfo.add_catch_ability.v;
			// A GK shows its catching stat in the dribble row, and the row title changes to match.
			// Other positions show dribble.
			if (PlayerInfo.tableOriginCardInfo.position.CompareTo("GK") == 0)
			{
				DribbleTitle_Label.text = "캐칭";
				if (Information_Dribble_Label != null)
				{
					Information_Dribble_Label.text = catching.ToString();
				}
				if (Information_DribbleAdd_Label != null)
				{
					Information_DribbleAdd_Label.text = "(+" + catchingAdd + ")";
				}
			}
			else
			{
				DribbleTitle_Label.text = "드리블";
				if (Information_Dribble_Label != null)
				{
					Information_Dribble_Label.text = dribble.ToString();
				}
				if (Information_DribbleAdd_Label != null)
				{
					Information_DribbleAdd_Label.text = "(+" + dribbleAdd + ")";
				}
			}
			if (Information_Defence_Label != null)
			{
				Information_Defence_Label.text = defence.ToString();
			}
			if (Information_DefenceAdd_Label != null)
			{
				Information_DefenceAdd_Label.text = "(+" + defenceAdd + ")";
			}
			if (Information_Stamina_Label != null)
			{
				Information_Stamina_Label.text = stamina.ToString();
			}
			if (Information_StaminaAdd_Label != null)
			{
				Information_StaminaAdd_Label.text = "(+" + staminaAdd + ")";
			}
			if (Information_Shoot_Label != null)
			{
				Information_Shoot_Label.text = shoot.ToString();
			}
			if (Information_ShootAdd_Label != null)
			{
				Information_ShootAdd_Label.text = "(+" + shootAdd + ")";
			}
			if (Information_Pass_Label != null)
			{
				Information_Pass_Label.text = passing.ToString();
			}
			if (Information_PassAdd_Label != null)
			{
				Information_PassAdd_Label.text = "(+" + passingAdd + ")";
			}
			if (Information_Speed_Label != null)
			{
				Information_Speed_Label.text = speed.ToString();
			}
			if (Information_SpeedAdd_Label != null)
			{
				Information_SpeedAdd_Label.text = "(+" + speedAdd + ")";
			}
			if (Information_AverageAbility_Label != null)
			{
				Information_AverageAbility_Label.text = Mathf.FloorToInt(GameManager.Instance.GetAverageAbility(PlayerCardID)).ToString();
			}
			// Grades 0 to 5 map to the six level sprites. Any other value leaves the sprite as it
			// was.
			switch (PlayerInfo.tableOriginCardInfo.maxgrade)
			{
			case 0:
				Information_MaxGradeButton_Sprite.spriteName = "level_nomal";
				break;
			case 1:
				Information_MaxGradeButton_Sprite.spriteName = "level_special";
				break;
			case 2:
				Information_MaxGradeButton_Sprite.spriteName = "level_rare";
				break;
			case 3:
				Information_MaxGradeButton_Sprite.spriteName = "level_elite";
				break;
			case 4:
				Information_MaxGradeButton_Sprite.spriteName = "level_master";
				break;
			case 5:
				Information_MaxGradeButton_Sprite.spriteName = "level_legend";
				break;
			}
			switch (PlayerInfo.tableOriginCardInfo.grade)
			{
			case 0:
				Information_GradeButton_Sprite.spriteName = "level_nomal";
				break;
			case 1:
				Information_GradeButton_Sprite.spriteName = "level_special";
				break;
			case 2:
				Information_GradeButton_Sprite.spriteName = "level_rare";
				break;
			case 3:
				Information_GradeButton_Sprite.spriteName = "level_elite";
				break;
			case 4:
				Information_GradeButton_Sprite.spriteName = "level_master";
				break;
			case 5:
				Information_GradeButton_Sprite.spriteName = "level_legend";
				break;
			}
			UpdateCondition(PlayerInfo.condition);
			UpdatePotentialInfo();
		}
	}

	/// <summary>
	/// Puts the label back at x = -80 each cycle so the scroll always starts from the same point,
	/// then schedules the next pass.
	/// </summary>
	private void PlayClubNameTween()
	{
		iTween.Stop(Information_ClubName_Label.gameObject);
		Information_ClubName_Label.transform.localPosition = new Vector3(-80f, 0f, 0f);
		StartCoroutine(WaitClubNameTween());
	}

	/// <summary>
	/// The scroll distance is the printed width times the font size, minus 1.5 times the clip
	/// width. Example: width 400 and clip 160 give 400 - 240 = 160, so the label moves from -80 to
	/// -240 over 3 s after a 1 s delay. A negative result moves it right. After 7 s the cycle
	/// restarts, until the object is deactivated and Unity stops the coroutine.
	/// </summary>
	private IEnumerator WaitClubNameTween()
    {
		float size = (float)Information_ClubName_Label.font.CalculatePrintedSize(Information_ClubName_Label.text, false, UIFont.SymbolStyle.None).x * (float)Information_ClubName_Label.font.size;
		size -= (float)ClubNameLabel_ClippingPanel.clipRange.z + (float)ClubNameLabel_ClippingPanel.clipRange.z / 2f;
		iTween.MoveTo(Information_ClubName_Label.gameObject, iTween.Hash("position", new Vector3(Information_ClubName_Label.transform.localPosition.x - size, 0f, 0f), "time", 3f, "delay", 1, "islocal", true, "easetype", "linear", "looptype", "none"));
		yield return new WaitForSeconds(7f);
		PlayClubNameTween();
    }

	/// <summary>
	/// Conditions 0 to 4 map to arrow sprites 01 to 05 and a colour-tagged label. Any other value
	/// leaves both unchanged.
	/// </summary>
	private void UpdateCondition(int condition)
	{
		switch (condition)
		{
		case 0:
			Information_Condition_Sprite.spriteName = "New_Popup_Condition_Arrow01";
			Information_Condition_Label.text = "[f01c0c]아주좋음[-]";
			break;
		case 1:
			Information_Condition_Sprite.spriteName = "New_Popup_Condition_Arrow02";
			Information_Condition_Label.text = "[eaac05]좋음[-]";
			break;
		case 2:
			Information_Condition_Sprite.spriteName = "New_Popup_Condition_Arrow03";
			Information_Condition_Label.text = "[25c723]보통[-]";
			break;
		case 3:
			Information_Condition_Sprite.spriteName = "New_Popup_Condition_Arrow04";
			Information_Condition_Label.text = "[21b2f8]나쁨[-]";
			break;
		case 4:
			Information_Condition_Sprite.spriteName = "New_Popup_Condition_Arrow05";
			Information_Condition_Label.text = "[4012ff]아주나쁨[-]";
			break;
		}
	}

	/// <summary>
	/// Below grade 2 both potential buttons are hidden and a fixed notice is shown. At grade 2 and
	/// above, an active potential shows its table name with the reset button, and no potential
	/// shows the develop button.
	/// </summary>
	public void UpdatePotentialInfo()
	{
		if (!(Information_PotentialName_Label != null))
		{
			return;
		}
		if (PlayerInfo.tableOriginCardInfo.grade >= 2)
		{
			if (PlayerInfo.GetPotentialIndex() > 0)
			{
				GameManager.PotentialTable potentialTable = GameManager.Instance.GetPotentialTable(PlayerInfo.GetPotentialIndex());
				if (potentialTable != null)
				{
					Information_PotentialName_Label.text = potentialTable.name;
					Information_PotentialExplain_Label.text = potentialTable.explanation;
					PotentialDevelopment_Button.gameObject.SetActive(false);
					PotentialInitialize_Button.gameObject.SetActive(true);
				}
				else
				{
					Information_PotentialName_Label.text = "No Data";
					Information_PotentialExplain_Label.text = "No Data";
				}
			}
			else
			{
				Information_PotentialName_Label.text = string.Empty;
				Information_PotentialExplain_Label.text = "현재 활성화된 잠재력이 없습니다\r\n선수의 잠재력을 개발해주세요";
				PotentialDevelopment_Button.gameObject.SetActive(true);
				PotentialInitialize_Button.gameObject.SetActive(false);
			}
		}
		else
		{
			Information_PotentialName_Label.text = string.Empty;
			Information_PotentialExplain_Label.text = "잠재력 개발은 레어 등급 이상의 선수만 가능합니다.";
			PotentialDevelopment_Button.gameObject.SetActive(false);
			PotentialInitialize_Button.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Nothing is sent while any server wait is pending. A card whose records were already fetched
	/// is drawn from cached PlayerInfo fields. The cache check uses the argument while the request
	/// uses PlayerCardID; the only caller passes PlayerCardID.
	/// </summary>
	private void ReqTotalWinTabData(long uniqueID)
	{
		if (!TeamManagingMain.Instance.bWaitServerReceive)
		{
			if (!TeamManagingMain.Instance.IsGetRecordInfo(uniqueID))
			{
				NetManager.Instance.SelectPlayerRecordRequest(TotalWindDataResult, PlayerCardID);
				TeamManagingMain.Instance.WaitServerRecv("SelectPlayerRecord");
			}
			else
			{
				SetTotalWinTabData();
			}
		}
	}

	private void SetTotalWinTabData()
	{
		GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID);
		if (myPlayerCardInfo == null)
		{
			return;
		}
		float record_total_assist = myPlayerCardInfo.record_total_assist;
		float record_total_goal = myPlayerCardInfo.record_total_goal;
		float record_total_mvp = myPlayerCardInfo.record_total_mvp;
		float record_total_playe_count = myPlayerCardInfo.record_total_playe_count;
		float record_total_saving = myPlayerCardInfo.record_total_saving;
		// Both ratios are computed before the zero checks below. Float division by zero gives NaN
		// or infinity rather than an exception, and the checks replace those with "0.0". Example:
		// cum rating 68 over 10 games gives 6.8, and 45 of 60 passes gives 75.0.
		float averageRating = myPlayerCardInfo.record_total_cum_rating / myPlayerCardInfo.record_total_playe_count;
		float passSuccessRate = myPlayerCardInfo.record_total_pass_success / myPlayerCardInfo.record_total_pass_count * 100f;
		TotalWin_Assist_Label.text = record_total_assist.ToString();
		TotalWin_Goal_Label.text = record_total_goal.ToString();
		TotalWin_MVP_Label.text = record_total_mvp.ToString();
		if (myPlayerCardInfo.record_total_pass_count <= 0f)
		{
			TotalWin_PassSuccess_Label.text = "0.0";
		}
		else
		{
			TotalWin_PassSuccess_Label.text = passSuccessRate.ToString("F1");
		}
		TotalWin_PlayCount_Label.text = record_total_playe_count.ToString("F0");
		TotalWin_Saving_Label.text = record_total_saving.ToString("F0");
		if (myPlayerCardInfo.record_total_playe_count <= 0f)
		{
			TotalWin_AverageScore_Label.text = "0.0";
		}
		else
		{
			TotalWin_AverageScore_Label.text = averageRating.ToString("F1");
		}
		Totalwin_DefenceSuccess_Label.text = myPlayerCardInfo.record_total_defense_success.ToString("0");
		// Marks the card as fetched so the next tab press skips the server.
		TeamManagingMain.Instance.AddGetRecordInfo(PlayerCardID);
	}

	/// <summary>
	/// Only a successful fetch completes the wait and fills the labels.
	/// </summary>
	public void TotalWindDataResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			TeamManagingMain.Instance.CompleteServerRecv("SelectPlayerRecord 성공");
			SetTotalWinTabData();
		}
	}

	/// <summary>
	/// Performs the same reset as the hand-off handlers, without closing anything itself: the
	/// effect is hidden and the ID, code and PlayerInfo are cleared.
	/// </summary>
	public void CloseProcess()
	{
		PlayerCard_Panel_ConditionUp_EF.gameObject.SetActive(false);
		PlayerCardID = 0L;
		PlayerCardCode = -1;
		PlayerInfo = null;
	}
}
