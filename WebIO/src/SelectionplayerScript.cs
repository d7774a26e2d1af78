/*
 * Runs the starting-lineup board of a team-management screen. It shows eleven field cards and a
 * manager card in slot 11, placed from formation data, with a chemistry line chart, cost and team
 * power totals, set-deck banners, emblem filters, recommendation marks and random speech bubbles.
 * The working lineup lives in PlayerCardID and PlayerCardCode and is mirrored into GameManager's
 * per-deck list, while PlayerSavedID and PlayerSavedCode keep a per-deck snapshot that undo
 * restores from. Up to five deck slots can be browsed: switching first saves pending changes
 * through TeamManagingMain.UpdateChangeData, then ChangePlayerDeckSlot reloads arrays, positions
 * and every derived display. Card taps reach PlayerCardClicked, which records a first and second
 * selection and hands swaps, comparisons or detail popups to TeamManagingMain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the GameManager, TeamManagingMain, TacticsManager, TutorialManager and SetDeckManager
/// singletons throughout, starting in Awake, so those must exist before this component wakes.
/// </summary>
public class SelectionplayerScript : MonoBehaviour
{
	/// <summary>
	/// Same count as the line sprites that InitializeOrganizationSprite clones and
	/// UpdateOrganizationChart fills or hides; those methods write the number 24 directly.
	/// </summary>
	private const int MaxOrganizationLine = 24;

	/// <summary>
	/// Eleven field slots plus the manager slot at index 11; this is the width of every 12-entry
	/// lineup array and of each snapshot row.
	/// </summary>
	private const int MainPlayerMax = 12;

	/// <summary>
	/// Number of deck slots: PlayerSavedID, PlayerSavedCode and SavedPlayerDeckList each have five
	/// rows, and ActiveNewPlayerDeckSlot stops adding slots once five are active.
	/// </summary>
	private const int MaxPlayerDeckSlot = 5;

	/// <summary>
	/// Card components created in Awake, one per slot, with the manager card at index 11. Each card
	/// object is named PlayerCard_&lt;index&gt;, and PlayerCardClicked finds the tapped slot by
	/// comparing against that name.
	/// </summary>
	private CardBaseGlobal[] PlayerCard;

	/// <summary>
	/// Parent panels of the cards; their local positions are what SetPlayerCardOnPosition moves,
	/// and what chart lines, points, the speech bubble and the mismatch message are measured from.
	/// </summary>
	public GameObject[] PlayerCard_Panel;

	public GameObject FormationAndCost_Panel;

	public GameObject OrganizationChart_Panel;

	public GameObject PlayerCardRoot_Panel;

	public GameObject PositionMisMatchMessage_Panel;

	public GameObject PlayerSpeechBubble_Panel;

	public GameObject SetDeck_Panel;

	public GameObject SetDeckAbility_Panel;

	public GameObject[] SetDeckAbility;

	public GameObject TeamPower_Panel;

	public GameObject GuideImage_Panel;

	public GameObject SelectBoader_Sprite;

	/// <summary>
	/// One point per field slot; UpdateOrganizationChart places each 12 units left of its slot and
	/// 10 units nearer on z, the same left shift the line midpoints use.
	/// </summary>
	public GameObject[] OrganizPoint_Sprite;

	public GameObject OrganizationChartOn;

	public GameObject OrganizationChartOff;

	/// <summary>
	/// Moved to z -700 by QuestionButtonDown when help opens and back to z 11 by CloseHelpPopup.
	/// </summary>
	public GameObject[] obj_HelpPageMoveImage;

	public Transform tf_topAnchor;

	public UILabel Formation_Label;

	public UILabel TeamPowerLabel;

	public UILabel PositionMisMatchMessage_Label;

	public UILabel PlayerSpeechBubble_Label;

	public UILabel GuidePlayerPower_Label;

	public UILabel GuideTeamOrganization_Label;

	public UILabel GuideTeamPower_Label;

	public UILabel SetDeckAbility_Label;

	public UILabel SetDeckName_Label;

	public UILabel[] abilityInfo_Label;

	public UILabel[] abilityInfoData_Label;

	public UISprite ManagerBackground_Sprite;

	public UISprite CostBackground_Sprite;

	public UISprite OrganizLineOriginal_Sprite;

	/// <summary>
	/// Replaced in InitializeOrganizationSprite by 24 clones of OrganizLineOriginal_Sprite; after
	/// each chart update the first lineCount entries are shown and the rest hidden.
	/// </summary>
	public UISprite[] OrganizLine_Sprite;

	public UISprite OrganizationChartBackground_Sprite;

	public UISprite GuideImage_Sprite;

	public UISprite SetDeckAbilityManagerGrade_Sprite;

	public UISprite SetDeckBackground_Sprite;

	public UIButton OrganizationChart_Button;

	/// <summary>
	/// Effect objects instantiated from prefabs at runtime. Each is made once and then reused; null
	/// means it has not been created yet.
	/// </summary>
	private GameObject TeamPower_Panel_EF;

	private GameObject SetDeck_ManagerGrade_EF;

	private GameObject SetDeckBackground_Nation_EF;

	private GameObject SetDeckBackground_Club_EF;

	private GameObject SetDeckBackground_Premium_EF;

	private GameObject UsePlayerDeckSlot_Button_EF;

	/// <summary>
	/// Both cost fields are set only by SetCostLabel, called from UpdateTotalCost; nMaxCost mirrors
	/// GameManager.myLimitCost at that moment.
	/// </summary>
	private int nMaxCost;

	private int nCost;

	/// <summary>
	/// Kept as a float, while TeamPowerLabel shows the value cast to int.
	/// </summary>
	private float nTeamPower;

	/// <summary>
	/// Whether the chemistry chart is shown. OrganizationChartButtonDown flips it, and
	/// EndFormationTween checks it before redrawing lines.
	/// </summary>
	private bool OrganizationOnOff;

	/// <summary>
	/// Set by UpdateTotalCost when the field cards cost more than the limit; it is only written
	/// while TeamManagingMain.Instance exists.
	/// </summary>
	private bool bCostOver;

	/// <summary>
	/// Snapshot of table indexes per deck slot, laid out [deck slot 0-4, card slot 0-11] to match
	/// PlayerSavedID.
	/// </summary>
	private int[,] PlayerSavedCode;

	/// <summary>
	/// Card id whose position mismatch message is open, 0 when none; asking again for the same id
	/// closes the message.
	/// </summary>
	private long PositionMissMatchButtonDownCardID;

	/// <summary>
	/// Undo snapshot of card ids for each deck slot row. ApplyUndo restores PlayerCardID from the
	/// current row; ApplySlotChange, ChangePlayerDeckSlot, InitializeMyPlayerCards and
	/// ActiveNewPlayerDeckSlot overwrite it.
	/// </summary>
	private long[,] PlayerSavedID;

	private long SelectPlayerID_for_SpecialLeague;

	public UIButtonMessage tacticsBtn;

	/// <summary>
	/// Position code of each of the 11 field slots in the current formation, rebuilt by
	/// SetSlotPositionData; an empty string where the formation has no row for a slot.
	/// </summary>
	public string[] SlotPosition;

	/// <summary>
	/// Working lineup ids: indexes 0-10 are field players, 11 is the manager, and 0 means empty.
	/// Initialize allocates it, so nothing may read it before Awake has finished.
	/// </summary>
	public long[] PlayerCardID;

	/// <summary>
	/// Table index of each card in PlayerCardID, kept in step by every method that writes an id.
	/// </summary>
	public int[] PlayerCardCode;

	public bool bOrganizationButtonVisible;

	/// <summary>
	/// Zero-based deck slot on screen. The server and GameManager.ActiveTeamCardDeckIndex use the
	/// one-based value, so slot index 2 is deck 3.
	/// </summary>
	public int CurrentPlayerDeckSlotIndex;

	public Animator PlayerCardRootMoveAnim;

	public Animator ActiveDeckEffectAnim_Panel01;

	public Animator ActiveDeckEffectAnim_Panel02;

	public GameObject PlayerDeckSlotChangeButton_Panel;

	public GameObject DeactiveDeckSlot_Panel;

	public GameObject[] DeactivePlayerCard_Panel;

	public GameObject PlayerDeckSlotLeft_Button;

	public GameObject PlayerDeckSlotRight_Button;

	public GameObject UsePlayerDeckSlot_Button;

	public GameObject UsePlayerDeckSlotSprite_Panel;

	public UILabel PlayerDeckSlotNumber_Label;

	public UILabel PlayerDeckSlotName_Label;

	public UISprite PlayerDeckSlotNameInput_Background;

	public UIInput PlayerDeckSlotName_Input;

	public GameObject ActiveDeckEffect_Panel;

	public GameObject ActiveDeckBorder_Panel;

	/// <summary>
	/// Last computed team power. It starts at 0, so the first calculation never plays the power-up
	/// effect.
	/// </summary>
	private float PrevTeamPower;

	/// <summary>
	/// Counts presses of the chart button; every second press flips speech muting and the count
	/// returns to 0.
	/// </summary>
	private int OrganizationChartButtonDownCount_DevFunc;

	/// <summary>
	/// True while the locked page after the last active slot is on screen. The left button, the
	/// right-button result and ActiveNewPlayerDeckSlot all branch on it.
	/// </summary>
	private bool bPrevDeckIsDeactive;

	/// <summary>
	/// Price shown in the last unlock popup, passed to the log once the unlock request succeeds.
	/// </summary>
	private int NeedCashForLog;

	/// <summary>
	/// Deck slot label colors: the select color while the slot on screen is the active deck, the
	/// normal color otherwise, set by ActiveDeckBorder.
	/// </summary>
	public Color col_TeamNameNormal;

	public Color col_TeamNameSelect;

	public RuntimeAnimatorController PlayerCardRootMoveRAC;

	public RuntimeAnimatorController ActiveDeckEffectRAC01;

	public RuntimeAnimatorController ActiveDeckEffectRAC02;

	/// <summary>
	/// Filled in Awake from localized texts; UpdateSpeechData picks lines from these lists at
	/// random by reason.
	/// </summary>
	private string[] ConditionSpeech;

	private string[] PositionSpeech;

	private string[] GradeUpSpeech;

	private string[] EtcSpeech;

	/// <summary>
	/// Index 0 colors set-deck bonus values, index 1 colors values and names raised by the manager
	/// bonus, and index 2 colors stat names without that bonus.
	/// </summary>
	private Color32[] abilityColor = new Color32[3]
	{
		new Color32(5, 233, 253, 255),
		new Color32(252, 249, 42, 255),
		new Color32(255, 255, 255, 255)
	};

	/// <summary>
	/// While true, Update and UpdateSpeechData do nothing. It starts true, and ShowSpeech(true) in
	/// Initialize clears it.
	/// </summary>
	private bool bShut_the_fuck_up = true;

	/// <summary>
	/// Set for each card tapped in PlayerCardClicked; ClearSelectedCardIndex resets every entry to
	/// false and restores full card alpha.
	/// </summary>
	private bool[] PlayAlphaEffectyCardIndex = new bool[12];

	/// <summary>
	/// Slot of the first and second tapped card, -1 when none. A tap fills the second only while
	/// the first is set and the second is still empty.
	/// </summary>
	private int FirstSelectedCardIndex = -1;

	private int SecondSelectedCardIndex = -1;

	/// <summary>
	/// Speech changes every SpeechRepeatTime seconds. Because the elapsed time starts at 3.1, the
	/// first Update after unmuting shows a bubble at once.
	/// </summary>
	private float SpeechRepeatTime = 3f;

	private float SpeechRepeatElapsedTime = 3.1f;

	private float OrganizationValue = 30f;

	/// <summary>
	/// Slots marked by the last UpdateRecommendCard: exact-position matches first, then related
	/// positions, with -1 in unused entries.
	/// </summary>
	private int[] CompleteRecommendPlayerPositionIndex = new int[11];

	/// <summary>
	/// Name sent with the last rename request, held until the server reply so the label and deck
	/// list change only on success.
	/// </summary>
	private string NewMultiDeckName = string.Empty;

	private long[,] SavedPlayerDeckList = new long[5, 12];

	public int MaxCost
	{
		get
		{
			return nMaxCost;
		}
	}

	public int Cost
	{
		get
		{
			return nCost;
		}
	}

	public float TeamPower
	{
		get
		{
			return nTeamPower;
		}
	}

	/// <summary>
	/// Loads the localized speech lines, builds the twelve cards, the 24 chart line sprites and the
	/// initial lineup state, then aims the tactics button at TacticsManager.
	/// </summary>
	private void Awake()
	{
		ConditionSpeech = new string[6]
		{
			GameManager.Instance.GetLocalizationSystemTxt(1517),
			GameManager.Instance.GetLocalizationSystemTxt(1518),
			GameManager.Instance.GetLocalizationSystemTxt(1519),
			GameManager.Instance.GetLocalizationSystemTxt(1520),
			GameManager.Instance.GetLocalizationSystemTxt(1521),
			GameManager.Instance.GetLocalizationSystemTxt(1522)
		};
		PositionSpeech = new string[5]
		{
			GameManager.Instance.GetLocalizationSystemTxt(1523),
			GameManager.Instance.GetLocalizationSystemTxt(1524),
			GameManager.Instance.GetLocalizationSystemTxt(1525),
			GameManager.Instance.GetLocalizationSystemTxt(1526),
			GameManager.Instance.GetLocalizationSystemTxt(1527)
		};
		GradeUpSpeech = new string[4]
		{
			GameManager.Instance.GetLocalizationSystemTxt(1528),
			GameManager.Instance.GetLocalizationSystemTxt(1529),
			GameManager.Instance.GetLocalizationSystemTxt(1530),
			GameManager.Instance.GetLocalizationSystemTxt(1531)
		};
		EtcSpeech = new string[5]
		{
			GameManager.Instance.GetLocalizationSystemTxt(1532),
			GameManager.Instance.GetLocalizationSystemTxt(1533),
			GameManager.Instance.GetLocalizationSystemTxt(1534),
			GameManager.Instance.GetLocalizationSystemTxt(1535),
			GameManager.Instance.GetLocalizationSystemTxt(1536)
		};
		PlayerCard = new CardBaseGlobal[12];
		GameObject cardPrefab = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
		for (int i = 0; i < 12; i++)
		{
			GameObject cardObject = UnityEngine.Object.Instantiate(cardPrefab) as GameObject;
			// PlayerCardClicked maps a tapped object back to its slot through this name, so the
			// PlayerCard_<i> pattern must stay unique per slot.
			cardObject.name = "PlayerCard_" + i;
			Transform cardTransform = cardObject.transform;
			cardTransform.parent = PlayerCard_Panel[i].transform;
			// Cards sit at 0.44 scale at the origin of their slot panel, so moving the panel moves
			// the card.
			cardTransform.localScale = new Vector3(0.44f, 0.44f, 1f);
			cardTransform.localRotation = Quaternion.identity;
			cardTransform.localPosition = Vector3.zero;
			PlayerCard[i] = cardObject.GetComponent<CardBaseGlobal>();
			PlayAlphaEffectyCardIndex[i] = false;
		}
		InitializeOrganizationSprite();
		// Initialize allocates PlayerCardID, PlayerCardCode and the snapshots and places the slot
		// panels, so it has to run after the cards exist and before anything reads those arrays.
		Initialize();
		tacticsBtn.target = TacticsManager.Instance.gameObject;
	}

	/// <summary>
	/// Advances only while speech is unmuted; each time the elapsed time passes 3 seconds it resets
	/// to 0 and a new bubble is chosen.
	/// </summary>
	private void Update()
	{
		if (!bShut_the_fuck_up)
		{
			SpeechRepeatElapsedTime += Time.deltaTime;
			if (SpeechRepeatElapsedTime > SpeechRepeatTime)
			{
				SpeechRepeatElapsedTime = 0f;
				UpdateSpeechData();
			}
		}
	}

	/// <summary>
	/// Hides the active-deck effect whenever the board is enabled; only ActiveNewPlayerDeckSlot and
	/// UsePlayerDeckSlotResult turn it on again.
	/// </summary>
	private void OnEnable()
	{
		ActiveDeckEffect_Panel.SetActive(false);
	}

	/// <summary>
	/// Checks only that the index is below the array length; for a larger index it logs an error
	/// and returns null.
	/// </summary>
	public GameObject GetPlayerCard_Root(int index)
	{
		if (PlayerCard_Panel.Length > index)
		{
			return PlayerCard_Panel[index];
		}
		Debug.LogError("PlayerCard_Panel Obejct index - " + index);
		return null;
	}

	public void ShowPlayerCardRoot(bool bShow, int index)
	{
		GetPlayerCard_Root(index).SetActive(bShow);
	}

	/// <summary>
	/// The manager occupies slot 11, so its card root and background sprite are shown or hidden
	/// together.
	/// </summary>
	public void ShowManager(bool bShow)
	{
		ShowPlayerCardRoot(bShow, 11);
		ManagerBackground_Sprite.gameObject.SetActive(bShow);
	}

	/// <summary>
	/// The single switch for speech: it sets the mute flag to the opposite of visible and shows or
	/// hides the bubble panel to match.
	/// </summary>
	public void ShowSpeech(bool visible)
	{
		bShut_the_fuck_up = !visible;
		PlayerSpeechBubble_Panel.SetActive(visible);
	}

	public void SetFormationLabel(string szText)
	{
		Formation_Label.text = szText;
	}

	/// <summary>
	/// Maps numeric formation codes to display text, for example 4231 to "4-2-3-1". Both 343 and
	/// 343000 give "3-4-3", and any unlisted code gives an empty string.
	/// </summary>
	public string GetFormationString(int formation)
	{
		switch (formation)
		{
		case 442:
			return "4-4-2";
		case 433:
			return "4-3-3";
		case 343000:
		case 343:
			return "3-4-3";
		case 361:
			return "3-6-1";
		case 4231:
			return "4-2-3-1";
		case 3421:
			return "3-4-2-1";
		case 5221:
			return "5-2-2-1";
		case 352:
			return "3-5-2";
		case 4321:
			return "4-3-2-1";
		case 532:
			return "5-3-2";
		default:
			return string.Empty;
		}
	}

	public void ShowSelectionPlayer(bool bShow)
	{
		SelectBoader_Sprite.SetActive(bShow);
	}

	/// <summary>
	/// Only the upper bound of index is checked here and in GetPlayerCardObject; an index at or
	/// past 12 does nothing or returns null.
	/// </summary>
	public void ShowCardSetDeckMark(int index, bool bShow)
	{
		if (PlayerCard.Length > index)
		{
			PlayerCard[index].SetSetDeckMarkSprite(bShow);
		}
	}

	public GameObject GetPlayerCardObject(int index)
	{
		if (PlayerCard.Length > index)
		{
			return PlayerCard[index].gameObject;
		}
		return null;
	}

	/// <summary>
	/// Text form for set decks described by a sentence (set_type 5 in
	/// UpdateSelectionPlayerPanel_ActiveSetDeckData): element 1 of SetDeckAbility is shown with the
	/// text, and the stat grid in element 0 is hidden.
	/// </summary>
	public void ShowSetDeckAbility(bool bShow, string strAbility = "")
	{
		if (bShow)
		{
			SetDeckAbility_Panel.SetActive(true);
			SetDeckAbility[1].SetActive(true);
			SetDeckAbility[0].SetActive(false);
			SetDeckAbility_Label.text = strAbility;
		}
		else
		{
			SetDeckAbility_Panel.SetActive(false);
		}
	}

	/// <summary>
	/// Stat form: fills the seven bonus labels from the table and resets colors. If the manager's
	/// club or nation code equals the table's set_code, each positive stat from the manager's own
	/// set table is added and highlighted. Example: shoot 3 in the table plus 2 from the manager's
	/// club set table shows "+5" in abilityColor[1].
	/// </summary>
	public void ShowSetDeckAbility(GameManager.SetDeckTable tabledata)
	{
		SetDeckAbility_Panel.SetActive(true);
		SetDeckAbility[0].SetActive(true);
		SetDeckAbility[1].SetActive(false);
		abilityInfoData_Label[0].text = string.Format("+{0}", tabledata.stamina_ability);
		abilityInfoData_Label[1].text = string.Format("+{0}", tabledata.shoot_ability);
		abilityInfoData_Label[2].text = string.Format("+{0}", tabledata.dribble_ability);
		abilityInfoData_Label[3].text = string.Format("+{0}", tabledata.passing_ability);
		abilityInfoData_Label[4].text = string.Format("+{0}", tabledata.defensive_ability);
		abilityInfoData_Label[5].text = string.Format("+{0}", tabledata.speed_ability);
		abilityInfoData_Label[6].text = string.Format("+{0}", tabledata.catch_ability);
		for (int i = 0; i < abilityInfoData_Label.Length; i++)
		{
			abilityInfoData_Label[i].color = abilityColor[0];
			abilityInfo_Label[i].color = abilityColor[2];
		}
		// Without a manager card in slot 11, the plain table bonuses filled above stay as they
		// are.
		GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
		if (myManagerCardInfo == null)
		{
			return;
		}
		GameManager.SetDeckTable setDeckTable = null;
		// Club is tested before nation, so when both codes equal set_code only the club set table
		// adds its bonus.
		if (tabledata.set_code == myManagerCardInfo.tableOriginCardInfo.club_code)
		{
			setDeckTable = GameManager.Instance.GetSetCodeTeamData(myManagerCardInfo.tableOriginCardInfo.club_set_code);
		}
		else if (tabledata.set_code == myManagerCardInfo.tableOriginCardInfo.nation_code)
		{
			setDeckTable = GameManager.Instance.GetSetCodeTeamData(myManagerCardInfo.tableOriginCardInfo.nation_set_code);
		}
		if (setDeckTable != null)
		{
			if (setDeckTable.stamina_ability > 0)
			{
				abilityInfoData_Label[0].text = string.Format("+{0}", tabledata.stamina_ability + setDeckTable.stamina_ability);
				abilityInfoData_Label[0].color = abilityColor[1];
				abilityInfo_Label[0].color = abilityColor[1];
			}
			if (setDeckTable.shoot_ability > 0)
			{
				abilityInfoData_Label[1].text = string.Format("+{0}", tabledata.shoot_ability + setDeckTable.shoot_ability);
				abilityInfoData_Label[1].color = abilityColor[1];
				abilityInfo_Label[1].color = abilityColor[1];
			}
			if (setDeckTable.dribble_ability > 0)
			{
				abilityInfoData_Label[2].text = string.Format("+{0}", tabledata.dribble_ability + setDeckTable.dribble_ability);
				abilityInfoData_Label[2].color = abilityColor[1];
				abilityInfo_Label[2].color = abilityColor[1];
			}
			if (setDeckTable.passing_ability > 0)
			{
				abilityInfoData_Label[3].text = string.Format("+{0}", tabledata.passing_ability + setDeckTable.passing_ability);
				abilityInfoData_Label[3].color = abilityColor[1];
				abilityInfo_Label[3].color = abilityColor[1];
			}
			if (setDeckTable.defensive_ability > 0)
			{
				abilityInfoData_Label[4].text = string.Format("+{0}", tabledata.defensive_ability + setDeckTable.defensive_ability);
				abilityInfoData_Label[4].color = abilityColor[1];
				abilityInfo_Label[4].color = abilityColor[1];
			}
			if (setDeckTable.speed_ability > 0)
			{
				abilityInfoData_Label[5].text = string.Format("+{0}", tabledata.speed_ability + setDeckTable.speed_ability);
				abilityInfoData_Label[5].color = abilityColor[1];
				abilityInfo_Label[5].color = abilityColor[1];
			}
			if (setDeckTable.catch_ability > 0)
			{
				abilityInfoData_Label[6].text = string.Format("+{0}", tabledata.catch_ability + setDeckTable.catch_ability);
				abilityInfoData_Label[6].color = abilityColor[1];
				abilityInfo_Label[6].color = abilityColor[1];
			}
		}
	}

	public void ShowTeamPowerButtonEffect(bool bShow)
	{
		TeamPower_Panel_EF.SetActive(bShow);
	}

	/// <summary>
	/// Works as a toggle: passing the id already shown, or -1, hides the message and clears the
	/// stored id. Otherwise it opens beside the field slot holding the id, 87 right and 82 up,
	/// showing the percent with no decimals, e.g. 66.7 becomes "67". An id found in none of slots
	/// 0-10 leaves the message as it was.
	/// </summary>
	public void ShowPositionMissMatchMessage(long id = -1L, float positionMatchingPercent = 0f)
	{
		if (id == PositionMissMatchButtonDownCardID || id == -1)
		{
			PositionMisMatchMessage_Panel.SetActive(false);
			PositionMissMatchButtonDownCardID = 0L;
			return;
		}
		for (int i = 0; i < 11; i++)
		{
			if (PlayerCardID[i] == id)
			{
				PositionMissMatchButtonDownCardID = id;
				PositionMisMatchMessage_Panel.SetActive(true);
				PositionMisMatchMessage_Panel.transform.localPosition = new Vector3(PlayerCard_Panel[i].transform.localPosition.x + 87f, PlayerCard_Panel[i].transform.localPosition.y + 82f, -200f);
				PositionMisMatchMessage_Label.text = positionMatchingPercent.ToString("F0");
				break;
			}
		}
	}

	public void ShowOrganizationButton(bool bShow)
	{
		OrganizationChart_Button.gameObject.SetActive(bShow);
	}

	public void ShowTacticsBtn(bool bShow)
	{
		tacticsBtn.gameObject.SetActive(bShow);
	}

	public void ShowFormation(bool bShow)
	{
		FormationAndCost_Panel.SetActive(bShow);
	}

	/// <summary>
	/// Updates the detail popup's represent-player sprite when GameManager has one set (not -1),
	/// and reports the RepresentPlayer reply as handled in either case.
	/// </summary>
	public void SetRepresentPlayerCard()
	{
		if (GameManager.Instance.representPlayerId.v != -1)
		{
			TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.SetRepresentPlayerSprite();
		}
		TeamManagingMain.Instance.CompleteServerRecv("RepresentPlayer");
	}

	public void ResetRepresentPlayerCard()
	{
	}

	/// <summary>
	/// Reads the undo snapshot for the deck slot on screen; slotIndex 11 returns the manager id.
	/// </summary>
	public long GetCurrentPlayerDeckSlotSavedID(int slotIndex)
	{
		return PlayerSavedID[CurrentPlayerDeckSlotIndex, slotIndex];
	}

	/// <summary>
	/// Commits the lineup that TeamManagingMain reports into the current slot's snapshot, so later
	/// undos return to this state. Both returned arrays need at least 12 entries.
	/// </summary>
	public void ApplySlotChange()
	{
		long[] savedCardIds = TeamManagingMain.Instance.GetUpdateChangeDataPlayerCardID();
		int[] savedCardCodes = TeamManagingMain.Instance.GetUpdateChangeDataPlayerCardCode();
		for (int i = 0; i < 12; i++)
		{
			PlayerSavedID[CurrentPlayerDeckSlotIndex, i] = savedCardIds[i];
			PlayerSavedCode[CurrentPlayerDeckSlotIndex, i] = savedCardCodes[i];
		}
	}

	/// <summary>
	/// Runs only in the TEAM_MANAGING scene. Outside tab 2 it hides the ability panel. On tab 2 it
	/// shows the first active set deck that has table data, as text for set_type 5 and as the stat
	/// grid otherwise; with none active the panel is left unchanged.
	/// </summary>
	public void UpdateSelectionPlayerPanel_ActiveSetDeckData()
	{
		if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING)
		{
			return;
		}
		if (TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex != 2)
		{
			ShowSetDeckAbility(false);
			return;
		}
		foreach (KeyValuePair<int, SetDeckManager.SetDeckData> allSetDeck in SetDeckManager.Instance.AllSetDeckMap)
		{
			if (allSetDeck.Value.bActive)
			{
				GameManager.SetDeckTable setDeckTableData = GameManager.Instance.GetSetDeckTableData(allSetDeck.Key);
				if (setDeckTableData != null)
				{
					if (setDeckTableData.set_type == 5)
					{
						ShowSetDeckAbility(true, setDeckTableData.set_effect_explain);
					}
					else
					{
						ShowSetDeckAbility(setDeckTableData);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Order of precedence: the show-all-nation flag, then show-all-club, then the current sort
	/// type; the show-all flags also reset the matching sort code to 0. Hiding clears all three
	/// emblem kinds and both sort codes.
	/// </summary>
	public void ShowEmblem(bool bShow)
	{
		if (bShow)
		{
			if (GameManager.Instance.bTeamManagingShowAllNationEmblem)
			{
				GameManager.Instance.TeamManagingSortNationCode = 0;
				ShowNationEmblem(true, 0);
			}
			else if (GameManager.Instance.bTeamManagingShowAllClubEmblem)
			{
				GameManager.Instance.TeamManagingSortClubCode = 0;
				ShowClubEmblem(true, 0);
			}
			else if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.NATION)
			{
				ShowNationEmblem(true, GameManager.Instance.TeamManagingSortNationCode);
			}
			else if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.CLUB)
			{
				ShowClubEmblem(true, GameManager.Instance.TeamManagingSortClubCode);
			}
			else if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.MAX_GRADE)
			{
				ShowMaxGradeEmblem(true);
			}
		}
		else
		{
			ShowNationEmblem(false);
			ShowClubEmblem(false);
			ShowMaxGradeEmblem(false);
			GameManager.Instance.TeamManagingSortNationCode = 0;
			GameManager.Instance.TeamManagingSortClubCode = 0;
		}
	}

	/// <summary>
	/// Uses the set deck index stored for the deck slot on screen.
	/// </summary>
	public void UpdateCurrentMultiDeckSetDeck()
	{
		UpdateSetDeck(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].SetDeckIndex);
	}

	/// <summary>
	/// set_type picks the banner: 1 uses flag_003, plus the nation effect when the index is in
	/// 579-588; 2 uses flag_001, plus the club effect for 589-611; 4 uses flag_002 with no effect;
	/// 6 uses flag_004 and always its effect. Any other type, or no table row, hides the banner,
	/// ability panel and effects. The manager grade icon is refreshed in every case.
	/// </summary>
	public void UpdateSetDeck(int setdeckindex)
	{
		GameManager.SetDeckTable setDeckTableData = GameManager.Instance.GetSetDeckTableData(setdeckindex);
		if (setDeckTableData != null)
		{
			if (setDeckTableData.set_type == 1)
			{
				ShowSetDeck(true);
				SetDeckBackground_Sprite.spriteName = "TeamManager_img_flag_003";
				SetDeckName_Label.gameObject.SetActive(true);
				SetDeckName_Label.text = setDeckTableData.name;
				if (IsSClassNationSetDeck(setdeckindex))
				{
					ShowSClassSetDeckEffect(true, 1);
				}
				else
				{
					ShowSClassSetDeckEffect(false);
				}
			}
			else if (setDeckTableData.set_type == 2)
			{
				ShowSetDeck(true);
				SetDeckBackground_Sprite.spriteName = "TeamManager_img_flag_001";
				SetDeckName_Label.gameObject.SetActive(true);
				SetDeckName_Label.text = setDeckTableData.name;
				if (IsSClassClubSetDeck(setdeckindex))
				{
					ShowSClassSetDeckEffect(true, 2);
				}
				else
				{
					ShowSClassSetDeckEffect(false);
				}
			}
			else if (setDeckTableData.set_type == 4)
			{
				ShowSetDeck(true);
				SetDeckBackground_Sprite.spriteName = "TeamManager_img_flag_002";
				SetDeckName_Label.gameObject.SetActive(true);
				SetDeckName_Label.text = setDeckTableData.name;
				ShowSClassSetDeckEffect(false);
			}
			else if (setDeckTableData.set_type == 6)
			{
				ShowSetDeck(true);
				SetDeckBackground_Sprite.spriteName = "TeamManager_img_flag_004";
				SetDeckName_Label.gameObject.SetActive(true);
				SetDeckName_Label.text = setDeckTableData.name;
				ShowSClassSetDeckEffect(true, 6);
			}
			else
			{
				ShowSetDeck(false);
				ShowSetDeckAbility(false);
				ShowSClassSetDeckEffect(false);
			}
		}
		else
		{
			ShowSetDeck(false);
			ShowSetDeckAbility(false);
			ShowSClassSetDeckEffect(false);
		}
		UpdateManagerSetdeck();
	}

	/// <summary>
	/// Draws one line per chemistry link between field slots of the formation in use:
	/// ChangeFormation when nonzero, otherwise the saved team formation. Formation rows are looked
	/// up by formation * 100 + slot, e.g. formation 442 slot 3 gives key 44203.
	/// </summary>
	public void UpdateOrganizationChart()
	{
		ArrayList drawnFromSlots = new ArrayList();
		ArrayList drawnToSlots = new ArrayList();
		int lineCount = 0;
		int formation = 0;
		formation = ((TeamManagingMain.Instance.ChangeFormation != 0) ? TeamManagingMain.Instance.ChangeFormation : GameManager.Instance.myTeamFormation.v);
		for (int i = 0; i < 11; i++)
		{
			GameManager.Formation formationTable = GameManager.Instance.GetFormationTable(formation * 100 + i);
			if (formationTable != null)
			{
				for (int j = 0; j < formationTable.chemistry.Length; j++)
				{
					int linkedSlot = formationTable.chemistry[j];
					bool alreadyDrawn = false;
					// Skips a pair that was already drawn from the other end, so a link that
					// both slots list is drawn once.
					for (int k = 0; k < drawnToSlots.Count; k++)
					{
						if ((int)drawnToSlots[k] == i && (int)drawnFromSlots[k] == linkedSlot)
						{
							alreadyDrawn = true;
							break;
						}
					}
					// Negative chemistry entries mean no link. A pair is recorded even when both
					// slots share a position, but a zero-length line gets no sprite, so lineCount
					// counts only drawn lines.
					if (!alreadyDrawn && 0 <= linkedSlot)
					{
						Vector3 localPosition = PlayerCard_Panel[i].transform.localPosition;
						Vector3 localPosition2 = PlayerCard_Panel[linkedSlot].transform.localPosition;
						Vector3 lineVector = localPosition2 - localPosition;
						drawnFromSlots.Add(i);
						drawnToSlots.Add(linkedSlot);
						if (lineVector.magnitude != 0f)
						{
							SetOrganizationLineSprite(i, linkedSlot, lineCount, GetOrganizatinLinColorIndex(i, linkedSlot));
							// Example: slots at (0,0) and (100,100) give midpoint (50,50), drawn
							// at x 38 to match the points' 12-unit left shift, rotated 45 degrees
							// and stretched to x scale about 141.4.
							Vector3 midPoint = Vector3.Lerp(localPosition, localPosition2, 0.5f);
							OrganizLine_Sprite[lineCount].transform.localPosition = new Vector3(midPoint.x - 12f, midPoint.y, midPoint.z);
							OrganizLine_Sprite[lineCount].transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(lineVector.y, lineVector.x) * 180f / (float)Math.PI);
							OrganizLine_Sprite[lineCount].transform.localScale = new Vector3(lineVector.magnitude, OrganizLine_Sprite[lineCount].transform.localScale.y, OrganizLine_Sprite[lineCount].transform.localScale.z);
							OrganizLine_Sprite[lineCount].name = "(" + i + "," + linkedSlot + ")";
							OrganizLine_Sprite[lineCount].gameObject.SetActive(true);
							lineCount++;
						}
					}
				}
			}
			OrganizPoint_Sprite[i].transform.localPosition = new Vector3(PlayerCard_Panel[i].transform.localPosition.x - 12f, PlayerCard_Panel[i].transform.localPosition.y, PlayerCard_Panel[i].transform.localPosition.z - 10f);
		}
		// Hides sprites left over from a previous call that drew more lines, so no stale lines
		// stay on screen.
		for (int l = lineCount; l < 24; l++)
		{
			OrganizLine_Sprite[l].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Recomputes team power only when all 11 field slots hold an id; any 0 returns early and keeps
	/// the old value. The power-up effect plays only when the integer part rises above a nonzero
	/// previous value: 1520.7 to 1521.2 plays, 1520.2 to 1520.9 does not.
	/// </summary>
	public void UpdateTotalTeamPower()
	{
		int managerCode = 0;
		int managerActiveSkillCount = 0;
		GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
		if (myManagerCardInfo != null)
		{
			managerCode = myManagerCardInfo.tableOriginCardInfo.index;
			managerActiveSkillCount = myManagerCardInfo.activeSkillCount;
		}
		GameManager.PlayerInfo[] playerInfoList = new GameManager.PlayerInfo[11];
		for (int i = 0; i < 11; i++)
		{
			if (PlayerCardID[i] == 0)
			{
				return;
			}
			playerInfoList[i] = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
		}
		int formationIndex = 0;
		int uniformCode = 0;
		int shoesCode = 0;
		int maskCode = 0;
		int maskLevel = 0;
		int setDeckCode = 0;
		// In TEAM_MANAGING the pending Change* values from TeamManagingMain are used; in any other
		// scene the saved GameManager values are used.
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			formationIndex = TeamManagingMain.Instance.ChangeFormation;
			uniformCode = TeamManagingMain.Instance.ChangeUniform;
			shoesCode = TeamManagingMain.Instance.ChangeShoes;
			maskCode = TeamManagingMain.Instance.ChangeMask;
			maskLevel = TeamManagingMain.Instance.ChangeMaskLevel;
			setDeckCode = (int)TeamManagingMain.Instance.ChangeSetDeck;
		}
		else
		{
			formationIndex = (int)GameManager.Instance.myTeamFormation;
			uniformCode = (int)GameManager.Instance.myUniformDeckCode;
			shoesCode = (int)GameManager.Instance.myShoesDeckCode;
			maskCode = (int)GameManager.Instance.myMaskDeckCode;
			maskLevel = (int)GameManager.Instance.myMaskDeckLevel;
			setDeckCode = (int)GameManager.Instance.mySetDeckIndex;
		}
		SetTeamPower(GameManager.Instance.GetTeamPowerForTeamManaging(playerInfoList, 0, formationIndex, managerCode, managerActiveSkillCount, uniformCode, shoesCode, maskCode, maskLevel, setDeckCode));
		if (PrevTeamPower > 0f && (int)nTeamPower > (int)PrevTeamPower)
		{
			PlayTeamPowerUpEffect();
		}
		PrevTeamPower = nTeamPower;
	}

	public void UndoLastSlotChange()
	{
		ApplyUndo();
	}

	/// <summary>
	/// Only the 11 field cards change uniform; the manager card is left as it is.
	/// </summary>
	public void ChangeUniformAllPlayer(int newUniformIndex)
	{
		for (int i = 0; i < 11; i++)
		{
			PlayerCard[i].ChangePlayerCard_UniformColor(newUniformIndex, CardBaseGlobal.UniformType.HOME_PLAYER);
		}
	}

	/// <summary>
	/// Mask source order: a positive maskCode argument, then TeamManagingMain.ChangeMask, each only
	/// while the showMask option is on. Otherwise every field card has its mask reset.
	/// </summary>
	public void UpdateMask(int maskCode = 0)
	{
		int newMaskIndex = TeamManagingMain.Instance.ChangeMask;
		if (maskCode > 0 && GameManager.Instance.gameOption.showMask)
		{
			for (int i = 0; i < 11; i++)
			{
				PlayerCard[i].SetMaskFace(maskCode);
			}
		}
		else if (newMaskIndex != 0 && GameManager.Instance.gameOption.showMask)
		{
			for (int j = 0; j < 11; j++)
			{
				PlayerCard[j].SetMaskFace(newMaskIndex);
			}
		}
		else
		{
			for (int k = 0; k < 11; k++)
			{
				PlayerCard[k].ResetMaskFace();
			}
		}
	}

	/// <summary>
	/// Places the 11 field slot panels from formation rows whose formation equals the argument,
	/// shifting x by -193 and stepping z by 4 per placed row. With bUseTween each panel first jumps
	/// to (-15,4), then tweens for 0.15 s and calls EndFormationTween when done; the branch without
	/// a deck manager also delays the tween by 0.15 s.
	/// </summary>
	public void SetPlayerCardOnPosition(int formation, bool bUseTween = false)
	{
		GameManager.ManagerInfo deckManagerCardInfo = GameManager.Instance.GetDeckManagerCardInfo();
		if (deckManagerCardInfo != null)
		{
			// Formation 0 with a manager means the team formation is taken from the manager's
			// formation_1 or formation_2 by myManagerDeckFormationIndex, and SlotPosition is
			// rebuilt; the placement loop below still filters rows on the argument.
			if (formation == 0)
			{
				if (GameManager.Instance.myManagerDeckFormationIndex.v == 0)
				{
					GameManager.Instance.myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_1;
				}
				else
				{
					GameManager.Instance.myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_2;
				}
				SetSlotPositionData(GameManager.Instance.myTeamFormation.v);
			}
			int placedCount = 0;
			foreach (KeyValuePair<int, object> formationMap in GameManager.Instance.formationMap)
			{
				GameManager.Formation formationRow = formationMap.Value as GameManager.Formation;
				// At most 11 matching rows are placed, in the map's enumeration order.
				if (placedCount > 10)
				{
					break;
				}
				if (formationRow.formation == formation)
				{
					if (bUseTween)
					{
						PlayerCard_Panel[formationRow.playerIndex].transform.localPosition = new Vector3(-15f, 4f);
						iTween.MoveTo(PlayerCard_Panel[formationRow.playerIndex], iTween.Hash("position", new Vector3(formationRow.card_x - 193, formationRow.card_y, placedCount * 4), "time", 0.15f, "delay", 0f, "islocal", true, "easetype", "easeInOutCubic", "oncompletetarget", base.gameObject, "onComplete", "EndFormationTween"));
					}
					else
					{
						PlayerCard_Panel[formationRow.playerIndex].transform.localPosition = new Vector3(formationRow.card_x - 193, formationRow.card_y, placedCount * 4 + 5);
					}
					placedCount++;
				}
			}
		}
		else
		{
			SetSlotPositionData(GameManager.Instance.myTeamFormation.v);
			int placedCount = 0;
			foreach (KeyValuePair<int, object> formationMap in GameManager.Instance.formationMap)
			{
				GameManager.Formation formationRow = formationMap.Value as GameManager.Formation;
				if (placedCount > 10)
				{
					break;
				}
				if (formationRow.formation == formation)
				{
					if (bUseTween)
					{
						PlayerCard_Panel[formationRow.playerIndex].transform.localPosition = new Vector3(-15f, 4f);
						iTween.MoveTo(PlayerCard_Panel[formationRow.playerIndex], iTween.Hash("position", new Vector3(formationRow.card_x - 193, formationRow.card_y, placedCount * 4), "time", 0.15f, "delay", 0.15f, "islocal", true, "easetype", "easeInOutCubic", "oncompletetarget", base.gameObject, "onComplete", "EndFormationTween"));
					}
					else
					{
						PlayerCard_Panel[formationRow.playerIndex].transform.localPosition = new Vector3(formationRow.card_x - 193, formationRow.card_y, placedCount * 4 + 5);
					}
					placedCount++;
				}
			}
		}
	}

	/// <summary>
	/// Fills the snapshot rows of every active deck from GameManager's deck list. Each id is
	/// resolved first as a player card, then as a manager card; ids that resolve to neither are
	/// skipped, leaving whatever the arrays held. The active deck's cards are rebuilt at the end.
	/// </summary>
	public void InitializeMyPlayerCards()
	{
		for (int i = 0; i < GameManager.Instance.ActiveTeamCardDeckCount; i++)
		{
			for (int j = 0; j < 12; j++)
			{
				long cardId = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].PlayerCardID[j];
				GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(cardId);
				if (myPlayerCardInfo != null)
				{
					// ActiveTeamCardDeckIndex is one-based, so deck row i also fills the working
					// arrays when i + 1 equals it.
					if (i + 1 == GameManager.Instance.ActiveTeamCardDeckIndex)
					{
						PlayerCardID[j] = cardId;
						PlayerCardCode[j] = myPlayerCardInfo.tableOriginCardInfo.index;
					}
					PlayerSavedID[i, j] = cardId;
					PlayerSavedCode[i, j] = myPlayerCardInfo.tableOriginCardInfo.index;
					continue;
				}
				GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(cardId);
				if (myManagerCardInfo != null)
				{
					if (i + 1 == GameManager.Instance.ActiveTeamCardDeckIndex)
					{
						PlayerCardID[j] = cardId;
						PlayerCardCode[j] = myManagerCardInfo.tableOriginCardInfo.index;
					}
					PlayerSavedID[i, j] = cardId;
					PlayerSavedCode[i, j] = myManagerCardInfo.tableOriginCardInfo.index;
				}
			}
		}
		MakeMyPlayerCard(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[GameManager.Instance.ActiveTeamCardDeckIndex - 1].PlayerCardID, GameManager.Instance.MyTeamCardDeckList_forTeamManaging[GameManager.Instance.ActiveTeamCardDeckIndex - 1].LeaderPlayerCardID);
	}

	public void UndoReset()
	{
		InitializeMyPlayerCards();
	}

	/// <summary>
	/// Puts a manager id into a slot and mirrors the lineup into the current deck list, then builds
	/// the card if the id is in myAllManagerCardMap. Returns false for a slot outside 0-11, and
	/// also for an id missing from the map, even though the arrays are already written.
	/// </summary>
	public bool ChangeManagerCardData(int slotIndex, long newManagerCardId, int newManagerCardCode)
	{
		if (0 <= slotIndex && slotIndex < 12)
		{
			PlayerCardID[slotIndex] = newManagerCardId;
			PlayerCardCode[slotIndex] = newManagerCardCode;
			PlayerDeckSlot_UpdatePlayerID();
			foreach (KeyValuePair<long, object> myAllManagerCard in GameManager.Instance.myAllManagerCardMap)
			{
				if (myAllManagerCard.Key == newManagerCardId)
				{
					PlayerCard[slotIndex].MakeManagerCard(myAllManagerCard.Key);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Resolves the table index from the owned player card and returns false without changes when
	/// the id is not owned.
	/// </summary>
	public bool ChangeCardData(int slotIndex, long newPlayerCardID)
	{
		GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(newPlayerCardID);
		if (myPlayerCardInfo != null)
		{
			return ChangeCardData(slotIndex, newPlayerCardID, myPlayerCardInfo.tableOriginCardInfo.index);
		}
		return false;
	}

	/// <summary>
	/// Writes id and code, mirrors the lineup into the deck list, then rebuilds the card with its
	/// match against SlotPosition and reapplies masks. Returns MakePlayerCard's result, or false
	/// when the slot is out of range or the id is not in myAllPlayerCardMap.
	/// </summary>
	public bool ChangeCardData(int slotIndex, long newPlayerCardID, int newPlayerCardCode)
	{
		if (0 <= slotIndex && slotIndex < 12)
		{
			PlayerCardID[slotIndex] = newPlayerCardID;
			PlayerCardCode[slotIndex] = newPlayerCardCode;
			PlayerDeckSlot_UpdatePlayerID();
			foreach (KeyValuePair<long, object> myAllPlayerCard in GameManager.Instance.myAllPlayerCardMap)
			{
				GameManager.PlayerInfo playerInfo = myAllPlayerCard.Value as GameManager.PlayerInfo;
				if (myAllPlayerCard.Key == newPlayerCardID)
				{
					string slotPosition = SlotPosition[slotIndex];
					string position = playerInfo.tableOriginCardInfo.position;
					float positionMatchingPercent = TeamManagingMain.CalcPositionMatching(position, slotPosition);
					bool result = PlayerCard[slotIndex].MakePlayerCard(playerInfo, TeamManagingMain.Instance.ChangeUniform, true, positionMatchingPercent);
					UpdateMask();
					return result;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Rebuilds the first field slot holding id from fresh card info, passing -1 as the position
	/// match.
	/// </summary>
	public void UpdatePlayerCardData(long id)
	{
		for (int i = 0; i < 11; i++)
		{
			if (PlayerCardID[i] == id)
			{
				GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
				if (myPlayerCardInfo != null)
				{
					PlayerCard[i].MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false, -1f);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sums the table cost of player cards in slots 0-10; empty or unknown ids add nothing. A sum
	/// above myLimitCost shows the warning background and disables Combine, while a sum equal to
	/// the limit counts as normal.
	/// </summary>
	public void UpdateTotalCost()
	{
		int totalCost = 0;
		for (int i = 0; i < 11; i++)
		{
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
			if (myPlayerCardInfo != null)
			{
				totalCost += myPlayerCardInfo.tableOriginCardInfo.cost;
			}
		}
		SetCostLabel(totalCost);
		if (totalCost > GameManager.Instance.myLimitCost.v)
		{
			CostBackground_Sprite.spriteName = "TeamManager_CostMenu_Warning";
			if (TeamManagingMain.Instance != null)
			{
				if (TeamManagingMain.Instance.AllPlayerScript != null)
				{
					TeamManagingMain.Instance.AllPlayerScript.Combine_Button.isEnabled = false;
				}
				bCostOver = true;
			}
		}
		else
		{
			CostBackground_Sprite.spriteName = "TeamManager_CostMenu_normal";
			if (TeamManagingMain.Instance != null)
			{
				if (TeamManagingMain.Instance.AllPlayerScript != null)
				{
					TeamManagingMain.Instance.AllPlayerScript.Combine_Button.isEnabled = true;
				}
				bCostOver = false;
			}
		}
	}

	public bool CheckCostLimit()
	{
		return true;
	}

	/// <summary>
	/// Refreshes each player card's emotion sprite from CalcPositionMatching of the card's position
	/// against its slot position.
	/// </summary>
	public void UpdatePositionMatchingEmotion()
	{
		for (int i = 0; i < 12; i++)
		{
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
			if (myPlayerCardInfo != null)
			{
				string position = myPlayerCardInfo.tableOriginCardInfo.position;
				string slotPos = SlotPosition[i];
				float positionMatchingPercent = TeamManagingMain.CalcPositionMatching(position, slotPos);
				PlayerCard[i].ChangePositinMatchingEmotionSprite(positionMatchingPercent);
			}
		}
	}

	public int GetSelectedCardIndex()
	{
		return FirstSelectedCardIndex;
	}

	public int GetSecondSelectedCardIndex()
	{
		return SecondSelectedCardIndex;
	}

	/// <summary>
	/// Checks all 12 working slots, the manager slot included.
	/// </summary>
	public bool IsSelectionPlayer(long playerID)
	{
		for (int i = 0; i < 12; i++)
		{
			if (playerID == PlayerCardID[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Resets both selections to -1, hides the selection border and restores full alpha on every
	/// card.
	/// </summary>
	public void ClearSelectedCardIndex()
	{
		FirstSelectedCardIndex = -1;
		SecondSelectedCardIndex = -1;
		ShowSelectionPlayer(false);
		for (int i = 0; i < 12; i++)
		{
			PlayAlphaEffectyCardIndex[i] = false;
			if (PlayerCard[i] != null)
			{
				PlayerCard[i].allChildAlpha = 1f;
			}
		}
	}

	/// <summary>
	/// Only field cards whose id equals newLeader get the leader mark; every other field card has
	/// it cleared.
	/// </summary>
	public void SetLeaderSprite(long newLeader)
	{
		for (int i = 0; i < 11; i++)
		{
			if (PlayerCardID[i] == newLeader)
			{
				PlayerCard[i].SetTeamLaederSprite(true);
			}
			else
			{
				PlayerCard[i].SetTeamLaederSprite(false);
			}
		}
	}

	/// <summary>
	/// Rebuilds SlotPosition from scratch so positions from a previous formation never survive.
	/// Each matching formation row writes its position at its playerIndex.
	/// </summary>
	public void SetSlotPositionData(int formation)
	{
		SlotPosition = new string[11];
		for (int i = 0; i < 11; i++)
		{
			SlotPosition[i] = string.Empty;
		}
		int placedCount = 0;
		foreach (KeyValuePair<int, object> formationMap in GameManager.Instance.formationMap)
		{
			GameManager.Formation formationRow = formationMap.Value as GameManager.Formation;
			if (placedCount > 11)
			{
				break;
			}
			if (formationRow.formation == formation)
			{
				SlotPosition[formationRow.playerIndex] = formationRow.position;
				placedCount++;
			}
		}
	}

	public void UpdateAllEmblem()
	{
		for (int i = 0; i < 12; i++)
		{
			UpdateEmblemForPlayerChange(i);
		}
	}

	/// <summary>
	/// Clears the slot's emblem, then shows one by the same precedence as ShowEmblem. In NATION and
	/// CLUB modes a slot without a player card checks the manager in slot 11, so passing 11 updates
	/// the manager emblem. MAX_GRADE marks only player cards.
	/// </summary>
	public void UpdateEmblemForPlayerChange(int slotIndex)
	{
		long id = 0L;
		PlayerCard[slotIndex].ShowEmblem(false);
		if (GameManager.Instance.bTeamManagingShowAllNationEmblem)
		{
			PlayerCard[slotIndex].ShowEmblem(true, 0);
			return;
		}
		if (GameManager.Instance.bTeamManagingShowAllClubEmblem)
		{
			PlayerCard[slotIndex].ShowEmblem(true, 1);
			return;
		}
		if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.NATION)
		{
			id = PlayerCardID[slotIndex];
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
			if (myPlayerCardInfo != null)
			{
				if (myPlayerCardInfo.tableOriginCardInfo.set_nation_code == GameManager.Instance.TeamManagingSortNationCode)
				{
					PlayerCard[slotIndex].ShowEmblem(true, 0);
				}
			}
			else
			{
				GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
				if (myManagerCardInfo != null && myManagerCardInfo.tableOriginCardInfo.nation_code == GameManager.Instance.TeamManagingSortNationCode)
				{
					PlayerCard[11].ShowEmblem(true, 0);
				}
			}
			return;
		}
		if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.CLUB)
		{
			id = PlayerCardID[slotIndex];
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
			if (myPlayerCardInfo != null)
			{
				if (myPlayerCardInfo.tableOriginCardInfo.set_club_code == GameManager.Instance.TeamManagingSortClubCode)
				{
					PlayerCard[slotIndex].ShowEmblem(true, 1);
				}
			}
			else
			{
				GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
				if (myManagerCardInfo != null && myManagerCardInfo.tableOriginCardInfo.club_code == GameManager.Instance.TeamManagingSortClubCode)
				{
					PlayerCard[11].ShowEmblem(true, 1);
				}
			}
			return;
		}
		if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.MAX_GRADE)
		{
			id = PlayerCardID[slotIndex];
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
			if (myPlayerCardInfo != null)
			{
				PlayerCard[slotIndex].ShowEmblem(true, 2);
			}
		}
	}

	/// <summary>
	/// Each row pairs a position with a related one: "CM" marks CM slots as exact matches and WM
	/// slots as recommended, and GK has no related position. Length / 2 gives the row count, 7.
	/// </summary>
	public void ShowRecommendCard(string playerPosition)
	{
		string[,] relatedPositions = new string[7, 2]
		{
			{
				"WF",
				"CF"
			},
			{
				"CF",
				"WF"
			},
			{
				"WM",
				"CM"
			},
			{
				"CM",
				"WM"
			},
			{
				"CB",
				"WB"
			},
			{
				"WB",
				"CB"
			},
			{
				"GK",
				string.Empty
			}
		};
		string recommendPosition = string.Empty;
		string completePosition = playerPosition;
		for (int i = 0; i < relatedPositions.Length / 2; i++)
		{
			if (relatedPositions[i, 0] == completePosition)
			{
				recommendPosition = relatedPositions[i, 1];
				break;
			}
		}
		UpdateRecommendCard(completePosition, recommendPosition);
	}

	/// <summary>
	/// Looks up the slot's position in the pending formation, then marks matches both on this board
	/// and in the AllPlayer list. Slots outside 0-10 do nothing.
	/// </summary>
	public void ShowRecommendCard(int slotIndex)
	{
		string[,] relatedPositions = new string[7, 2]
		{
			{
				"WF",
				"CF"
			},
			{
				"CF",
				"WF"
			},
			{
				"WM",
				"CM"
			},
			{
				"CM",
				"WM"
			},
			{
				"CB",
				"WB"
			},
			{
				"WB",
				"CB"
			},
			{
				"GK",
				string.Empty
			}
		};
		string recommendPosition = string.Empty;
		string slotPosition = string.Empty;
		if (0 <= slotIndex && slotIndex < 11)
		{
			foreach (KeyValuePair<int, object> formationMap in GameManager.Instance.formationMap)
			{
				GameManager.Formation formation = formationMap.Value as GameManager.Formation;
				if (formation.formation == TeamManagingMain.Instance.ChangeFormation && formation.playerIndex == slotIndex)
				{
					slotPosition = formation.position;
					break;
				}
			}
			for (int i = 0; i < relatedPositions.Length / 2; i++)
			{
				if (relatedPositions[i, 0] == slotPosition)
				{
					recommendPosition = relatedPositions[i, 1];
					break;
				}
			}
			UpdateRecommendCard(slotPosition, recommendPosition);
			TeamManagingMain.Instance.AllPlayerScript.UpdateRecommendCard(slotPosition, recommendPosition);
		}
	}

	/// <summary>
	/// True marks the manager slot on this board; false passes the manager marker "M" to the
	/// AllPlayer list instead.
	/// </summary>
	public void ShowRecommendCardManager(bool b)
	{
		if (b)
		{
			UpdateRecommendCard("M", string.Empty);
		}
		else
		{
			TeamManagingMain.Instance.AllPlayerScript.UpdateRecommendCard("M", string.Empty);
		}
	}

	/// <summary>
	/// First slot stored by the last UpdateRecommendCard, or -1 if nothing was marked.
	/// </summary>
	public int GetFirstRecommendPlayerPositionIndex()
	{
		return CompleteRecommendPlayerPositionIndex[0];
	}

	public void ClearRecommendCard()
	{
		for (int i = 0; i < 12; i++)
		{
			PlayerCard[i].ShowCompleteRecommend(false);
		}
	}

	/// <summary>
	/// Table index counterpart of GetCurrentPlayerDeckSlotSavedID for the deck slot on screen.
	/// </summary>
	public int GetCurrentPlayerDeckSlotSavedCode(int slotIndex)
	{
		return PlayerSavedCode[CurrentPlayerDeckSlotIndex, slotIndex];
	}

	/// <summary>
	/// Points the slot on screen at the active deck (one-based index minus 1), labels it, and
	/// creates the use-slot effect once. ActiveDeckBorder switches that effect, so this must run
	/// before it.
	/// </summary>
	public void InitializePlayerDeckSlot()
	{
		CurrentPlayerDeckSlotIndex = GameManager.Instance.ActiveTeamCardDeckIndex - 1;
		PlayerDeckSlotNumber_Label.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1600), CurrentPlayerDeckSlotIndex + 1);
		PlayerDeckSlotName_Label.text = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].DeckName;
		if (UsePlayerDeckSlot_Button_EF == null)
		{
			UsePlayerDeckSlot_Button_EF = Resource.Load<GameObject>("Graphic/Effect/Prefab/UsePlayerDeckSlot_Button_EF");
			UsePlayerDeckSlot_Button_EF = UnityEngine.Object.Instantiate(UsePlayerDeckSlot_Button_EF) as GameObject;
			UsePlayerDeckSlot_Button_EF.name = "UsePlayerDeckSlot_Button_EF";
			UsePlayerDeckSlot_Button_EF.transform.parent = UsePlayerDeckSlotSprite_Panel.transform;
			UsePlayerDeckSlot_Button_EF.transform.localPosition = new Vector3(0f, 0f, -130f);
			UsePlayerDeckSlot_Button_EF.transform.localScale = Vector3.one;
			UsePlayerDeckSlot_Button_EF.transform.localRotation = Quaternion.identity;
			UsePlayerDeckSlot_Button_EF.gameObject.SetActive(false);
		}
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING && TeamManagingMain.Instance.bMultiSetFunctionActive)
		{
			ChangePlayerDeckSlot();
		}
	}

	public int GetCurrentPlayerDeckSlotServerIndex()
	{
		return CurrentPlayerDeckSlotIndex + 1;
	}

	/// <summary>
	/// Creates the power and manager-grade effects once, derives the starting formation from the
	/// active deck's manager and formation index, then allocates the working and snapshot arrays.
	/// Without a manager the formation stays 0 and SlotPosition is not built here.
	/// </summary>
	private void Initialize()
	{
		if (TeamPower_Panel_EF == null)
		{
			TeamPower_Panel_EF = UnityEngine.Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/TeamPower_Panel_EF")) as GameObject;
			TeamPower_Panel_EF.transform.parent = TeamPower_Panel.transform;
			TeamPower_Panel_EF.transform.localScale = new Vector3(1f, 1f, 1f);
			TeamPower_Panel_EF.transform.localPosition = new Vector3(60f, -33.5f, -20f);
			ShowTeamPowerButtonEffect(false);
		}
		if (SetDeck_ManagerGrade_EF == null)
		{
			SetDeck_ManagerGrade_EF = UnityEngine.Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/SetDeck_ManagerGrade_EF")) as GameObject;
			SetDeck_ManagerGrade_EF.transform.parent = SetDeck_Panel.gameObject.transform;
			SetDeck_ManagerGrade_EF.transform.localScale = Vector3.one;
			SetDeck_ManagerGrade_EF.transform.localPosition = new Vector3(142f, -221.5f, 1f);
			SetDeck_ManagerGrade_EF.SetActive(false);
		}
		int formation = 0;
		long managerCardId = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[GameManager.Instance.ActiveTeamCardDeckIndex - 1].PlayerCardID[11];
		int nFormationIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[GameManager.Instance.ActiveTeamCardDeckIndex - 1].nFormationIndex;
		GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(managerCardId);
		if (myManagerCardInfo != null)
		{
			int index = myManagerCardInfo.tableOriginCardInfo.index;
			GameManager.ManagerCardTable managerTableData = GameManager.Instance.GetManagerTableData(index);
			if (nFormationIndex == 0)
			{
				formation = managerTableData.formation_1;
			}
			else if (nFormationIndex == 1)
			{
				formation = managerTableData.formation_2;
			}
			SetSlotPositionData(formation);
		}
		// Allocated fresh on each call, so any ids placed in these arrays earlier are dropped.
		PlayerCardID = new long[12];
		PlayerCardCode = new int[12];
		PlayerSavedID = new long[5, 12];
		PlayerSavedCode = new int[5, 12];
		SetPlayerCardOnPosition(formation);
		ShowOrganizationButton(true);
		ShowOrganizationChart(OrganizationOnOff);
		ShowFormation(true);
		ShowSpeech(true);
		SetFormationLabel(GetFormationString(GameManager.Instance.myTeamFormation.v));
		if (TeamManagingMain.Instance.bMultiSetFunctionActive)
		{
			PlayerDeckSlotChangeButton_Panel.gameObject.SetActive(true);
		}
		else
		{
			PlayerDeckSlotChangeButton_Panel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clones the template 24 times under the same parent with y scale 10 as line thickness;
	/// UpdateOrganizationChart later sets x scale to each line's length.
	/// </summary>
	private void InitializeOrganizationSprite()
	{
		OrganizLine_Sprite = new UISprite[24];
		for (int i = 0; i < 24; i++)
		{
			OrganizLine_Sprite[i] = UnityEngine.Object.Instantiate(OrganizLineOriginal_Sprite) as UISprite;
			OrganizLine_Sprite[i].transform.parent = OrganizLineOriginal_Sprite.transform.parent;
			OrganizLine_Sprite[i].transform.localPosition = OrganizLineOriginal_Sprite.transform.localPosition;
			OrganizLine_Sprite[i].transform.localScale = new Vector3(OrganizLineOriginal_Sprite.transform.localScale.x, 10f, OrganizLineOriginal_Sprite.transform.localScale.z);
			OrganizLine_Sprite[i].transform.localRotation = OrganizLineOriginal_Sprite.transform.localRotation;
			OrganizLine_Sprite[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The On and Off button images are shown opposite to the chart state.
	/// </summary>
	private void ShowOrganizationChart(bool bShow)
	{
		OrganizationChart_Panel.SetActive(bShow);
		OrganizationChartOn.SetActive(!bShow);
		OrganizationChartOff.SetActive(bShow);
	}

	private void ShowPlayerCardRootPanel(bool bShow)
	{
		PlayerCardRoot_Panel.SetActive(bShow);
	}

	private void ShowSetDeck(bool bShow)
	{
		SetDeck_Panel.SetActive(bShow);
	}

	/// <summary>
	/// The label shows the value truncated toward zero, e.g. 1520.9 shows "1520".
	/// </summary>
	private void SetTeamPower(float teamPower)
	{
		nTeamPower = teamPower;
		TeamPowerLabel.text = ((int)teamPower).ToString();
	}

	/// <summary>
	/// Shows one background effect by type (1, 2 or 6), creating it from its prefab under
	/// tf_topAnchor at z -1 on first use, and hides the other two. Another type with bShow true
	/// does nothing, and bShow false hides all three.
	/// </summary>
	private void ShowSClassSetDeckEffect(bool bShow, int type = 0)
	{
		if (bShow)
		{
			switch (type)
			{
			case 1:
				if (SetDeckBackground_Nation_EF == null)
				{
					GameObject effectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/SetDeckBackground_A01_EF");
					if (effectPrefab != null)
					{
						SetDeckBackground_Nation_EF = UnityEngine.Object.Instantiate(effectPrefab) as GameObject;
						SetDeckBackground_Nation_EF.transform.parent = tf_topAnchor;
						SetDeckBackground_Nation_EF.transform.localScale = Vector3.one;
						SetDeckBackground_Nation_EF.transform.localPosition = new Vector3(0f, 0f, -1f);
					}
				}
				SetDeckBackground_Nation_EF.SetActive(true);
				if (SetDeckBackground_Club_EF != null)
				{
					SetDeckBackground_Club_EF.SetActive(false);
				}
				if (SetDeckBackground_Premium_EF != null)
				{
					SetDeckBackground_Premium_EF.SetActive(false);
				}
				break;
			case 2:
				if (SetDeckBackground_Club_EF == null)
				{
					GameObject effectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/SetDeckBackground_B01_EF");
					if (effectPrefab != null)
					{
						SetDeckBackground_Club_EF = UnityEngine.Object.Instantiate(effectPrefab) as GameObject;
						SetDeckBackground_Club_EF.transform.parent = tf_topAnchor;
						SetDeckBackground_Club_EF.transform.localScale = Vector3.one;
						SetDeckBackground_Club_EF.transform.localPosition = new Vector3(0f, 0f, -1f);
					}
				}
				SetDeckBackground_Club_EF.SetActive(true);
				if (SetDeckBackground_Nation_EF != null)
				{
					SetDeckBackground_Nation_EF.SetActive(false);
				}
				if (SetDeckBackground_Premium_EF != null)
				{
					SetDeckBackground_Premium_EF.SetActive(false);
				}
				break;
			case 6:
				if (SetDeckBackground_Premium_EF == null)
				{
					GameObject effectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/SetDeckBackground_C01_EF");
					if (effectPrefab != null)
					{
						SetDeckBackground_Premium_EF = UnityEngine.Object.Instantiate(effectPrefab) as GameObject;
						SetDeckBackground_Premium_EF.transform.parent = tf_topAnchor;
						SetDeckBackground_Premium_EF.transform.localScale = Vector3.one;
						SetDeckBackground_Premium_EF.transform.localPosition = new Vector3(0f, 0f, -1f);
					}
				}
				SetDeckBackground_Premium_EF.SetActive(true);
				if (SetDeckBackground_Nation_EF != null)
				{
					SetDeckBackground_Nation_EF.SetActive(false);
				}
				if (SetDeckBackground_Club_EF != null)
				{
					SetDeckBackground_Club_EF.SetActive(false);
				}
				break;
			}
			return;
		}
		if (SetDeckBackground_Nation_EF != null)
		{
			SetDeckBackground_Nation_EF.SetActive(false);
		}
		if (SetDeckBackground_Club_EF != null)
		{
			SetDeckBackground_Club_EF.SetActive(false);
		}
		if (SetDeckBackground_Premium_EF != null)
		{
			SetDeckBackground_Premium_EF.SetActive(false);
		}
	}

	/// <summary>
	/// Stores the cost and the current limit only; no label is written here.
	/// </summary>
	private void SetCostLabel(int cost)
	{
		nCost = cost;
		nMaxCost = GameManager.Instance.myLimitCost.v;
	}

	/// <summary>
	/// Shows the manager grade icon when the pending set deck's set_code equals the manager's club
	/// or nation code: grade 0 gives Icon_setdeck_001, 1 gives 002, any higher grade 003. Otherwise
	/// the icon and its effect are hidden.
	/// </summary>
	private void UpdateManagerSetdeck()
	{
		int setDeckCode = (int)TeamManagingMain.Instance.ChangeSetDeck;
		string gradeIconName = string.Empty;
		GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
		if (myManagerCardInfo != null)
		{
			GameManager.SetDeckTable setDeckTableData = GameManager.Instance.GetSetDeckTableData(setDeckCode);
			if (setDeckTableData != null && (setDeckTableData.set_code == myManagerCardInfo.tableOriginCardInfo.club_code || setDeckTableData.set_code == myManagerCardInfo.tableOriginCardInfo.nation_code))
			{
				if (myManagerCardInfo.tableOriginCardInfo.grade == 0)
				{
					gradeIconName = "Icon_setdeck_001";
				}
				else if (myManagerCardInfo.tableOriginCardInfo.grade == 1)
				{
					gradeIconName = "Icon_setdeck_002";
				}
				else
				{
					gradeIconName = "Icon_setdeck_003";
				}
			}
		}
		if (gradeIconName.Length == 0)
		{
			SetDeckAbilityManagerGrade_Sprite.gameObject.SetActive(false);
			SetDeck_ManagerGrade_EF.gameObject.SetActive(false);
		}
		else
		{
			SetDeckAbilityManagerGrade_Sprite.gameObject.SetActive(true);
			SetDeckAbilityManagerGrade_Sprite.spriteName = gradeIconName;
			SetDeck_ManagerGrade_EF.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Color rank of a link: 3 when both cards share master club and nation, 2 when they share
	/// exactly one, 1 when either card has grade 3-9, else 0. Both slots must hold player cards,
	/// otherwise 0. Example: same nation, different clubs gives 2.
	/// </summary>
	private int GetOrganizatinLinColorIndex(int position1Index, int position2Index)
	{
		GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[position1Index]);
		GameManager.PlayerInfo myPlayerCardInfo2 = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[position2Index]);
		if (myPlayerCardInfo != null && myPlayerCardInfo2 != null)
		{
			if (myPlayerCardInfo.tableOriginCardInfo.master_club == myPlayerCardInfo2.tableOriginCardInfo.master_club && myPlayerCardInfo.tableOriginCardInfo.nation == myPlayerCardInfo2.tableOriginCardInfo.nation)
			{
				return 3;
			}
			if (myPlayerCardInfo.tableOriginCardInfo.master_club != myPlayerCardInfo2.tableOriginCardInfo.master_club && myPlayerCardInfo.tableOriginCardInfo.nation == myPlayerCardInfo2.tableOriginCardInfo.nation)
			{
				return 2;
			}
			if (myPlayerCardInfo.tableOriginCardInfo.master_club == myPlayerCardInfo2.tableOriginCardInfo.master_club && myPlayerCardInfo.tableOriginCardInfo.nation != myPlayerCardInfo2.tableOriginCardInfo.nation)
			{
				return 2;
			}
			if (myPlayerCardInfo.tableOriginCardInfo.grade == 9 || myPlayerCardInfo2.tableOriginCardInfo.grade == 9)
			{
				return 1;
			}
			if (myPlayerCardInfo.tableOriginCardInfo.grade == 7 || myPlayerCardInfo2.tableOriginCardInfo.grade == 7 || myPlayerCardInfo.tableOriginCardInfo.grade == 8 || myPlayerCardInfo2.tableOriginCardInfo.grade == 8)
			{
				return 1;
			}
			if (myPlayerCardInfo.tableOriginCardInfo.grade == 5 || myPlayerCardInfo2.tableOriginCardInfo.grade == 5 || myPlayerCardInfo.tableOriginCardInfo.grade == 6 || myPlayerCardInfo2.tableOriginCardInfo.grade == 6)
			{
				return 1;
			}
			if (myPlayerCardInfo.tableOriginCardInfo.grade == 3 || myPlayerCardInfo2.tableOriginCardInfo.grade == 3 || myPlayerCardInfo.tableOriginCardInfo.grade == 4 || myPlayerCardInfo2.tableOriginCardInfo.grade == 4)
			{
				return 1;
			}
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// Sets the sprite for rank 3 green, 2 yellow, 1 orange, 0 red. If either slot lacks a player
	/// card nothing is set, and the line keeps its previous sprite.
	/// </summary>
	private void SetOrganizationLineSprite(int position1Index, int position2Index, int lineCount, int colorIndex)
	{
		GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[position1Index]);
		GameManager.PlayerInfo myPlayerCardInfo2 = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[position2Index]);
		UISprite lineSprite = OrganizLine_Sprite[lineCount].GetComponent<UISprite>();
		if (lineSprite != null && myPlayerCardInfo != null && myPlayerCardInfo2 != null)
		{
			if (colorIndex == 3)
			{
				lineSprite.spriteName = "TeamManager_organization_GreenLine";
			}
			else if (colorIndex == 2)
			{
				lineSprite.spriteName = "TeamManager_organization_YellowLine";
			}
			else if (colorIndex == 1)
			{
				lineSprite.spriteName = "TeamManager_organization_OrangeLine";
			}
			else if (colorIndex == 0)
			{
				lineSprite.spriteName = "TeamManager_organization_RedLine";
			}
		}
	}

	/// <summary>
	/// Switching the effect off before on makes it pass through an enable even when it was already
	/// showing.
	/// </summary>
	private void PlayTeamPowerUpEffect()
	{
		ShowTeamPowerButtonEffect(false);
		ShowTeamPowerButtonEffect(true);
	}

	/// <summary>
	/// Restores the current slot from its snapshot only if at least one of the 12 ids differs. It
	/// rewrites the deck list, rebuilds the cards, tweens slots to the manager's formation chosen
	/// by myManagerDeckFormationIndex, and recomputes chart and power.
	/// </summary>
	private void ApplyUndo()
	{
		bool unchanged = true;
		for (int i = 0; i < 12; i++)
		{
			if (PlayerCardID[i] != PlayerSavedID[CurrentPlayerDeckSlotIndex, i])
			{
				unchanged = false;
			}
		}
		if (unchanged)
		{
			return;
		}
		for (int j = 0; j < 12; j++)
		{
			PlayerCardID[j] = GetCurrentPlayerDeckSlotSavedID(j);
			PlayerCardCode[j] = GetCurrentPlayerDeckSlotSavedCode(j);
			GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID[j] = PlayerCardID[j];
		}
		MakeMyPlayerCard(PlayerCardID, GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].LeaderPlayerCardID);
		GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
		if (myManagerCardInfo != null)
		{
			if (GameManager.Instance.myManagerDeckFormationIndex.v == 0)
			{
				SetPlayerCardOnPosition(myManagerCardInfo.tableOriginCardInfo.formation_1, true);
				SetFormationLabel(GetFormationString(myManagerCardInfo.tableOriginCardInfo.formation_1));
				TeamManagingMain.Instance.ChangeFormation = myManagerCardInfo.tableOriginCardInfo.formation_1;
			}
			else if (GameManager.Instance.myManagerDeckFormationIndex.v == 1)
			{
				SetPlayerCardOnPosition(myManagerCardInfo.tableOriginCardInfo.formation_2, true);
				SetFormationLabel(GetFormationString(myManagerCardInfo.tableOriginCardInfo.formation_2));
				TeamManagingMain.Instance.ChangeFormation = myManagerCardInfo.tableOriginCardInfo.formation_2;
			}
		}
		TeamManagingMain.Instance.ChangeFormationIndex = GameManager.Instance.myManagerDeckFormationIndex.v;
		UpdateOrganizationChart();
		UpdateTotalTeamPower();
	}

	/// <summary>
	/// Server callback: on success the reply is reported as handled and the undo is applied.
	/// </summary>
	private void UndoChangeLeaderResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			TeamManagingMain.Instance.CompleteServerRecv("ChangePlayerRequest");
			ApplyUndo();
		}
	}

	/// <summary>
	/// Builds the manager card from the id already in slot 11 and points the card's click message
	/// at this object.
	/// </summary>
	private void SetGameManagerCardData()
	{
		GameManager.ManagerInfo deckManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
		if (deckManagerCardInfo != null)
		{
			PlayerCardCode[11] = deckManagerCardInfo.tableOriginCardInfo.index;
		}
		if (PlayerCard[11] != null)
		{
			UIButtonMessage buttonMessage = PlayerCard[11].GetComponent<UIButtonMessage>();
			if (buttonMessage != null)
			{
				buttonMessage.target = base.gameObject;
			}
			PlayerCard[11].MakeManagerCard(PlayerCardID[11]);
		}
	}

	/// <summary>
	/// Builds the manager card first, then every nonzero field slot that resolves to an owned
	/// player, using the equipped uniform and the match against SlotPosition. Each built card's
	/// click message is aimed at this object.
	/// </summary>
	private void MakeMyPlayerCard(long[] myPlayerCardID, long leaderID)
	{
		PlayerCardID[11] = myPlayerCardID[11];
		SetGameManagerCardData();
		for (int i = 0; i < 11; i++)
		{
			if (myPlayerCardID[i] == 0L)
			{
				continue;
			}
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(myPlayerCardID[i]);
			if (myPlayerCardInfo != null && PlayerCard[i] != null)
			{
				UIButtonMessage buttonMessage = PlayerCard[i].GetComponent<UIButtonMessage>();
				if (buttonMessage != null)
				{
					buttonMessage.target = base.gameObject;
				}
				string slotPosition = SlotPosition[i];
				string position = myPlayerCardInfo.tableOriginCardInfo.position;
				float positionMatchingPercent = TeamManagingMain.CalcPositionMatching(position, slotPosition);
				PlayerCard[i].MakePlayerCard(myPlayerCardInfo, GameManager.Instance.GetMyCurrentEquipUniformCode(), true, positionMatchingPercent);
				if (myPlayerCardInfo.uniqId == leaderID)
				{
					PlayerCard[i].SetTeamLaederSprite(true);
				}
				else
				{
					PlayerCard[i].SetTeamLaederSprite(false);
				}
			}
		}
	}

	/// <summary>
	/// Called by iTween as each slot tween ends. Chart lines are measured from final slot
	/// positions, so with the chart on they are redrawn, and power recomputed, after every move.
	/// </summary>
	private void EndFormationTween()
	{
		if (OrganizationOnOff)
		{
			ShowOrganizationChart(false);
			UpdateOrganizationChart();
			UpdateTotalTeamPower();
			ShowOrganizationChart(OrganizationOnOff);
		}
	}

	/// <summary>
	/// bPlay false with id -1 stops the animation on all 12 cards; bPlay false with an id stops
	/// only the first matching slot; bPlay true plays CardBaseObject_Active on the first matching
	/// slot.
	/// </summary>
	public void PlayCardClickAnimation(long id, bool bPlay)
	{
		if (!bPlay)
		{
			if (id == -1)
			{
				for (int i = 0; i < 12; i++)
				{
					Animation cardAnimation = PlayerCard[i].GetComponent<Animation>();
					if (cardAnimation != null)
					{
						if (bPlay)
						{
							cardAnimation.Play("CardBaseObject_Active");
						}
						else
						{
							cardAnimation.Stop();
						}
					}
				}
			}
			else
			{
				for (int j = 0; j < 12; j++)
				{
					if (PlayerCardID[j] == id)
					{
						Animation cardAnimation = PlayerCard[j].GetComponent<Animation>();
						if (cardAnimation != null)
						{
							cardAnimation.Stop();
							break;
						}
					}
				}
			}
			return;
		}
		for (int k = 0; k < 12; k++)
		{
			if (PlayerCardID[k] == id)
			{
				Animation cardAnimation = PlayerCard[k].GetComponent<Animation>();
				if (cardAnimation != null)
				{
					if (bPlay)
					{
						cardAnimation.Play("CardBaseObject_Active");
					}
					else
					{
						cardAnimation.Stop();
					}
					break;
				}
			}
		}
	}

	private void Restore_ChangedPlayer()
	{
	}

	/// <summary>
	/// Handles taps sent by each card's UIButtonMessage. During MANAGEMENT, TEAMWORK or STRENGTHEN
	/// tutorials a tap goes on only if the tutorial advances, and STRENGTHEN also ignores the
	/// manager and max-level cards.
	/// </summary>
	private void PlayerCardClicked(GameObject obj)
	{
		TutorialManager instance = TutorialManager.Instance;
		if (instance.isRunning())
		{
			Tutorial.Category category = Tutorial.Instance.category;
			if (category == Tutorial.Category.MANAGEMENT || category == Tutorial.Category.TEAMWORK || category == Tutorial.Category.STRENGTHEN)
			{
				if (category == Tutorial.Category.STRENGTHEN)
				{
					int slotIndex = Array.FindIndex(PlayerCard, (CardBaseGlobal card) => card.name == obj.name);
					if (slotIndex != -1)
					{
						if (slotIndex == 11)
						{
							return;
						}
						long id = PlayerCardID[slotIndex];
						GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
						if (myPlayerCardInfo != null && myPlayerCardInfo.isMaxLevel)
						{
							return;
						}
					}
					else
					{
						UnityEngine.Debug.LogWarning("unexpected card was clicked - " + obj.name);
					}
				}
				if (!Tutorial.Instance.Progress())
				{
					return;
				}
			}
		}
		// Stops every card animation and closes the sort panel and the mismatch message before the
		// tap is handled.
		PlayCardClickAnimation(-1L, false);
		if (TeamManagingMain.Instance.AllPlayerScript == null)
		{
			return;
		}
		TeamManagingMain.Instance.AllPlayerScript.CloseSortButtonPanel();
		PositionMissMatchButtonDownCardID = 0L;
		PositionMisMatchMessage_Panel.SetActive(false);
		string cardName = obj.name;
		for (int cardIndex = 0; cardIndex < PlayerCard.Length; cardIndex++)
		{
			if (cardName.CompareTo(PlayerCard[cardIndex].gameObject.name) == 0)
			{
				// Cards flagged bErrorCard ignore taps entirely, and no sound plays.
				if (PlayerCard[cardIndex].bErrorCard)
				{
					return;
				}
				ShowSelectionPlayer(true);
				SelectBoader_Sprite.transform.parent = obj.transform.parent;
				SelectBoader_Sprite.transform.localPosition = new Vector3(2f, 0f, 0f);
				// A second tap fills SecondSelectedCardIndex; a third tap overwrites
				// FirstSelectedCardIndex while the second stays set.
				if (FirstSelectedCardIndex >= 0 && SecondSelectedCardIndex == -1)
				{
					SecondSelectedCardIndex = cardIndex;
				}
				else
				{
					FirstSelectedCardIndex = cardIndex;
				}
				PlayAlphaEffectyCardIndex[cardIndex] = true;
				int selectSubPlayerIndex = TeamManagingMain.Instance.GetSelectSubPlayerIndex();
				// Modes are checked in this order: compare, manager change with two board cards,
				// player change with a list card, manager change with a list card, swap of two
				// board cards, otherwise open details in TEAM_MANAGING.
				if (TeamManagingMain.Instance.bPlayerCompare)
				{
					if (FirstSelectedCardIndex >= 0)
					{
						if (selectSubPlayerIndex >= 0)
						{
							AllPlayer.ManagingPlayerCardData value = null;
							TeamManagingMain.Instance.AllPlayerScript.SubPlayerDataList.TryGetValue(selectSubPlayerIndex, out value);
							if (value != null)
							{
								if (PlayerCardID[FirstSelectedCardIndex] != value.ID)
								{
									TeamManagingMain.Instance.OpenComparePopup(PlayerCardID[FirstSelectedCardIndex], value.ID);
								}
								else
								{
									TeamManagingMain.Instance.ClearSelectionCard();
								}
							}
						}
						else if (SecondSelectedCardIndex >= 0)
						{
							if (PlayerCardID[FirstSelectedCardIndex] != PlayerCardID[SecondSelectedCardIndex])
							{
								TeamManagingMain.Instance.OpenComparePopup(PlayerCardID[FirstSelectedCardIndex], PlayerCardID[SecondSelectedCardIndex]);
							}
							else
							{
								TeamManagingMain.Instance.ClearSelectionCard();
							}
							TeamManagingMain.Instance.bPlayerCompare = false;
						}
					}
				}
				else if (TeamManagingMain.Instance.bManagerChange && FirstSelectedCardIndex >= 0 && SecondSelectedCardIndex >= 0)
				{
					TeamManagingMain.Instance.ClearSelectionCard();
					TeamManagingMain.Instance.ClearRecommendCard();
					TeamManagingMain.Instance.bManagerChange = false;
				}
				else if (TeamManagingMain.Instance.bPlayerChange && selectSubPlayerIndex >= 0 && FirstSelectedCardIndex >= 0)
				{
					TeamManagingMain.Instance.TryChangePlayerCardSlot(FirstSelectedCardIndex, selectSubPlayerIndex);
					TeamManagingMain.Instance.ClearSelectionCard();
				}
				else if (TeamManagingMain.Instance.bManagerChange && selectSubPlayerIndex >= 0 && FirstSelectedCardIndex >= 0)
				{
					TeamManagingMain.Instance.TryChangeManagerCardSlot(FirstSelectedCardIndex, selectSubPlayerIndex);
					TeamManagingMain.Instance.ClearSelectionCard();
				}
				else if (TeamManagingMain.Instance.bPlayerChange && FirstSelectedCardIndex >= 0 && SecondSelectedCardIndex >= 0)
				{
					TeamManagingMain.Instance.TryChangeMainPlayerCardSlot(FirstSelectedCardIndex, SecondSelectedCardIndex);
					TeamManagingMain.Instance.ClearSelectionCard();
				}
				else if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
				{
					// In the REFRESH tutorial the manager slot is ignored, and only a card with
					// condition above 2 advances the tutorial and opens details; any other card
					// leaves the loop and the sound still plays.
					if (instance.isRunning() && instance.category == Tutorial.Category.REFRESH)
					{
						if (FirstSelectedCardIndex == 11)
						{
							return;
						}
						GameManager.PlayerInfo deckPlayerCardInfo = GameManager.Instance.GetDeckPlayerCardInfo(FirstSelectedCardIndex);
						if (deckPlayerCardInfo.condition > 2)
						{
							instance.Progress();
						}
						else
						{
							break;
						}
					}
					OpenCardDetailPopup(FirstSelectedCardIndex);
				}
				break;
			}
		}
		SoundManager.Instance.PlaySound(1001);
	}

	/// <summary>
	/// Opens the player detail when the slot holds a player card, otherwise the manager detail;
	/// slots outside 0-11 do nothing.
	/// </summary>
	private void OpenCardDetailPopup(int slotIndex)
	{
		if (slotIndex >= 0 && slotIndex <= 11)
		{
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[slotIndex]);
			if (myPlayerCardInfo != null)
			{
				TeamManagingMain.Instance.OpenPlayerCardDetail(PlayerCardID[slotIndex], slotIndex);
				return;
			}
			GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[slotIndex]);
			if (myManagerCardInfo != null)
			{
				TeamManagingMain.Instance.OpenManagerCardDetail(PlayerCardID[slotIndex], slotIndex);
			}
		}
	}

	/// <summary>
	/// Opens help and moves the help images to z -700; CloseHelpPopup returns them to z 11.
	/// </summary>
	private void QuestionButtonDown()
	{
		TeamManagingMain.Instance.OpenHelpPage(true);
		foreach (GameObject gameObject in obj_HelpPageMoveImage)
		{
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -700f);
		}
	}

	public void CloseHelpPopup()
	{
		foreach (GameObject gameObject in obj_HelpPageMoveImage)
		{
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 11f);
		}
	}

	/// <summary>
	/// Clears every card's emblem. When showing, it marks player cards whose set_nation_code equals
	/// nationCode and the manager when its nation_code does, while the show-all flag marks every
	/// owned card. The default -1 is only used when hiding.
	/// </summary>
	private void ShowNationEmblem(bool bShow, int nationCode = -1)
	{
		for (int i = 0; i < 12; i++)
		{
			PlayerCard[i].ShowEmblem(false);
			if (!bShow)
			{
				continue;
			}
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
			if (myPlayerCardInfo != null)
			{
				if (GameManager.Instance.bTeamManagingShowAllNationEmblem)
				{
					PlayerCard[i].ShowEmblem(true, 0);
				}
				else if (myPlayerCardInfo.tableOriginCardInfo.set_nation_code == nationCode)
				{
					PlayerCard[i].ShowEmblem(true, 0);
				}
				continue;
			}
			GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[i]);
			if (myManagerCardInfo != null)
			{
				if (GameManager.Instance.bTeamManagingShowAllNationEmblem)
				{
					PlayerCard[i].ShowEmblem(true, 0);
				}
				else if (myManagerCardInfo.tableOriginCardInfo.nation_code == nationCode)
				{
					PlayerCard[i].ShowEmblem(true, 0);
				}
			}
		}
	}

	/// <summary>
	/// Same steps as ShowNationEmblem with club codes: set_club_code for players, club_code for the
	/// manager, and emblem kind 1.
	/// </summary>
	private void ShowClubEmblem(bool bShow, int clubCode = -1)
	{
		for (int i = 0; i < 12; i++)
		{
			PlayerCard[i].ShowEmblem(false);
			if (!bShow)
			{
				continue;
			}
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
			if (myPlayerCardInfo != null)
			{
				if (GameManager.Instance.bTeamManagingShowAllClubEmblem)
				{
					PlayerCard[i].ShowEmblem(true, 1);
				}
				else if (myPlayerCardInfo.tableOriginCardInfo.set_club_code == clubCode)
				{
					PlayerCard[i].ShowEmblem(true, 1);
				}
				continue;
			}
			GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[i]);
			if (myManagerCardInfo != null)
			{
				if (GameManager.Instance.bTeamManagingShowAllClubEmblem)
				{
					PlayerCard[i].ShowEmblem(true, 1);
				}
				else if (myManagerCardInfo.tableOriginCardInfo.club_code == clubCode)
				{
					PlayerCard[i].ShowEmblem(true, 1);
				}
			}
		}
	}

	/// <summary>
	/// Shows the grade emblem on every player card; the manager and empty slots get none.
	/// </summary>
	private void ShowMaxGradeEmblem(bool bShow)
	{
		for (int i = 0; i < 12; i++)
		{
			if (bShow)
			{
				GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
				if (myPlayerCardInfo != null)
				{
					PlayerCard[i].ShowEmblem(true, 2);
				}
				else
				{
					PlayerCard[i].ShowEmblem(false);
				}
			}
			else
			{
				PlayerCard[i].ShowEmblem(false);
			}
		}
	}

	/// <summary>
	/// Set deck indexes 579-588 count for the nation background effect and 589-611 for the club
	/// one, both ends included.
	/// </summary>
	private bool IsSClassNationSetDeck(int setdeckIndex)
	{
		return 579 <= setdeckIndex && setdeckIndex <= 588;
	}

	private bool IsSClassClubSetDeck(int setdeckIndex)
	{
		return 589 <= setdeckIndex && setdeckIndex <= 611;
	}

	/// <summary>
	/// Clears the stored slot list, then marks the manager alone for "M". Otherwise it marks slots
	/// of the pending formation whose position equals the exact position, then those equal to the
	/// related one. Earlier card marks are not cleared here.
	/// </summary>
	private void UpdateRecommendCard(string completeRecommendPosition, string recommendPosition)
	{
		for (int i = 0; i < CompleteRecommendPlayerPositionIndex.Length; i++)
		{
			CompleteRecommendPlayerPositionIndex[i] = -1;
		}
		if (completeRecommendPosition == "M")
		{
			PlayerCard[11].ShowRecommend(true);
			return;
		}
		int markedCount = 0;
		foreach (KeyValuePair<int, object> formationMap in GameManager.Instance.formationMap)
		{
			GameManager.Formation formation = formationMap.Value as GameManager.Formation;
			if (formation.formation == TeamManagingMain.Instance.ChangeFormation && formation.position == completeRecommendPosition)
			{
				PlayerCard[formation.playerIndex].ShowCompleteRecommend(true);
				CompleteRecommendPlayerPositionIndex[markedCount] = formation.playerIndex;
				markedCount++;
			}
		}
		foreach (KeyValuePair<int, object> formationMap in GameManager.Instance.formationMap)
		{
			GameManager.Formation formation = formationMap.Value as GameManager.Formation;
			if (formation.formation == TeamManagingMain.Instance.ChangeFormation && formation.position == recommendPosition)
			{
				PlayerCard[formation.playerIndex].ShowRecommend(true);
				CompleteRecommendPlayerPositionIndex[markedCount] = formation.playerIndex;
				markedCount++;
			}
		}
	}

	/// <summary>
	/// Runs only when no tutorial is running or the tutorial advances. Flips the chart state, picks
	/// the button sprite from the old state, redraws lines when turning on, and refreshes speech;
	/// every second press also flips speech muting.
	/// </summary>
	private void OrganizationChartButtonDown()
	{
		if (!TutorialManager.Instance.isRunning() || TutorialManager.Instance.Progress())
		{
			OrganizationChartButtonDownCount_DevFunc++;
			if (OrganizationChartButtonDownCount_DevFunc == 2)
			{
				ShowSpeech(bShut_the_fuck_up);
				OrganizationChartButtonDownCount_DevFunc = 0;
			}
			OrganizationChartBackground_Sprite.spriteName = (OrganizationOnOff ? "TeamManager_organizationButton_OFF" : "TeamManager_organizationButton_ON");
			OrganizationOnOff = !OrganizationOnOff;
			if (OrganizationOnOff)
			{
				UpdateOrganizationChart();
			}
			ShowOrganizationChart(OrganizationOnOff);
			UpdateSpeechData();
		}
	}

	/// <summary>
	/// Gathers up to three reasons per field player: 0 for condition 3 or 4, 1 for a position match
	/// under 90, 2 for a grade below max with level at that grade's cap (grades 0-4). A random
	/// player with reasons, a random reason and a random line of that reason's list are chosen, and
	/// the bubble sits 30 right and 90 above the slot. With no candidates an EtcSpeech line goes
	/// over a random slot 0-10.
	/// </summary>
	private void UpdateSpeechData()
	{
		if (bShut_the_fuck_up)
		{
			return;
		}
		string[,] speechText = new string[11, 3];
		bool[,] hasSpeech = new bool[11, 3];
		for (int i = 0; i < 11; i++)
		{
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
			if (myPlayerCardInfo == null)
			{
				continue;
			}
			hasSpeech[i, 0] = false;
			switch (myPlayerCardInfo.condition)
			{
			case 3:
			case 4:
				speechText[i, 0] = ConditionSpeech[UnityEngine.Random.Range(0, ConditionSpeech.Length - 1)];
				hasSpeech[i, 0] = true;
				break;
			}
			hasSpeech[i, 1] = false;
			if (PlayerCard[i].PositionMatchingPercent < 90f)
			{
				speechText[i, 1] = PositionSpeech[UnityEngine.Random.Range(0, PositionSpeech.Length - 1)];
				hasSpeech[i, 1] = true;
			}
			hasSpeech[i, 2] = false;
			if (myPlayerCardInfo.tableOriginCardInfo.maxgrade <= myPlayerCardInfo.tableOriginCardInfo.grade)
			{
				continue;
			}
			switch (myPlayerCardInfo.tableOriginCardInfo.grade)
			{
			case 0:
				if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.NormalGradeMaxLevel)
				{
					speechText[i, 2] = GradeUpSpeech[UnityEngine.Random.Range(0, GradeUpSpeech.Length - 1)];
					hasSpeech[i, 2] = true;
				}
				break;
			case 1:
				if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.SpecialGradeMaxLevel)
				{
					speechText[i, 2] = GradeUpSpeech[UnityEngine.Random.Range(0, GradeUpSpeech.Length - 1)];
					hasSpeech[i, 2] = true;
				}
				break;
			case 2:
				if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.RareGradeMaxLevel)
				{
					speechText[i, 2] = GradeUpSpeech[UnityEngine.Random.Range(0, GradeUpSpeech.Length - 1)];
					hasSpeech[i, 2] = true;
				}
				break;
			case 3:
				if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.EliteGradeMaxLevel)
				{
					speechText[i, 2] = GradeUpSpeech[UnityEngine.Random.Range(0, GradeUpSpeech.Length - 1)];
					hasSpeech[i, 2] = true;
				}
				break;
			case 4:
				if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.LegendGradeMaxLevel)
				{
					speechText[i, 2] = GradeUpSpeech[UnityEngine.Random.Range(0, GradeUpSpeech.Length - 1)];
					hasSpeech[i, 2] = true;
				}
				break;
			}
		}
		Dictionary<int, ArrayList> dictionary = new Dictionary<int, ArrayList>();
		for (int j = 0; j < 11; j++)
		{
			ArrayList arrayList = new ArrayList();
			for (int k = 0; k < 3; k++)
			{
				if (hasSpeech[j, k])
				{
					arrayList.Add(k);
				}
			}
			if (arrayList.Count > 0)
			{
				dictionary.Add(j, arrayList);
			}
		}
		// Integer Random.Range excludes the upper bound, so index is 0 to Count-1; with no entries
		// the loop never matches and speechType stays -1.
		int index = UnityEngine.Random.Range(0, dictionary.Count);
		int entryIndex = 0;
		long key = -1L;
		int speechType = -1;
		foreach (KeyValuePair<int, ArrayList> item in dictionary)
		{
			if (entryIndex == index)
			{
				key = item.Key;
				ArrayList value = item.Value;
				speechType = (int)value[UnityEngine.Random.Range(0, value.Count)];
				break;
			}
			entryIndex++;
		}
		string speech = string.Empty;
		if (0 <= speechType && speechType <= 2)
		{
			if (speechType == 0)
			{
				speech = ConditionSpeech[UnityEngine.Random.Range(0, ConditionSpeech.Length)];
			}
			else if (speechType == 1)
			{
				speech = PositionSpeech[UnityEngine.Random.Range(0, PositionSpeech.Length)];
			}
			else if (speechType == 2)
			{
				speech = GradeUpSpeech[UnityEngine.Random.Range(0, GradeUpSpeech.Length)];
			}
			ShowSpeech(true);
			PlayerSpeechBubble_Label.text = speech;
			PlayerSpeechBubble_Panel.transform.localPosition = new Vector3(PlayerCard_Panel[key].transform.localPosition.x + 30f, PlayerCard_Panel[key].transform.localPosition.y + 90f, -100f);
		}
		else if (speechType == -1)
		{
			speech = EtcSpeech[UnityEngine.Random.Range(0, EtcSpeech.Length)];
			int speakerSlot = UnityEngine.Random.Range(0, 11);
			ShowSpeech(true);
			PlayerSpeechBubble_Label.text = speech;
			PlayerSpeechBubble_Panel.transform.localPosition = new Vector3(PlayerCard_Panel[speakerSlot].transform.localPosition.x + 30f, PlayerCard_Panel[speakerSlot].transform.localPosition.y + 90f, -100f);
		}
		PlayerSpeechBubble_Label.gameObject.GetComponent<UILableTween>().Reset();
	}

	/// <summary>
	/// This and the next two setters write into the deck list entry for the slot on screen.
	/// </summary>
	public void ChangeCurrentPlayerDeckFormation(int formationIndex)
	{
		GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].nFormationIndex = formationIndex;
	}

	public void ChangeCurrnetPlayerDeckTeamLeader(long leaderID)
	{
		GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].LeaderPlayerCardID = leaderID;
	}

	public void PlayerDeckSlot_UpdateSetDeckCode(int setDeckIndex)
	{
		GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].SetDeckIndex = setDeckIndex;
	}

	/// <summary>
	/// Checks all 12 stored ids of the current slot; a missing id array counts as not found.
	/// </summary>
	public bool CheckCurrentMultiDeckSlotPlayer(long playerCardID)
	{
		for (int i = 0; i < 12; i++)
		{
			if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID != null)
			{
				if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID[i] == playerCardID)
				{
					return true;
				}
				continue;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Searches every active deck slot except the one on screen.
	/// </summary>
	public bool CheckMultiDeckSlotPlayerExceptCurrentDeck(long playerCardID)
	{
		for (int i = 0; i < GameManager.Instance.ActiveTeamCardDeckCount; i++)
		{
			if (i == CurrentPlayerDeckSlotIndex)
			{
				continue;
			}
			for (int j = 0; j < 12; j++)
			{
				if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].PlayerCardID[j] == playerCardID)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the zero-based slot of the first active deck containing the id, or -1 if none does.
	/// </summary>
	public int GetPlayerMultiDeckSlotIndex(long playerCardID)
	{
		for (int i = 0; i < GameManager.Instance.ActiveTeamCardDeckCount; i++)
		{
			for (int j = 0; j < 12; j++)
			{
				if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].PlayerCardID[j] == playerCardID)
				{
					return i;
				}
			}
		}
		return -1;
	}

	public bool GetCurrentDeckIsDeactive()
	{
		return !bPrevDeckIsDeactive;
	}

	/// <summary>
	/// Requests one more deck slot, sending the new slot count and the default deck name text.
	/// </summary>
	private void SendActiveNewPlayerDeckSlot()
	{
		NetManager.Instance.MultiDeckExpansionRequest(ActiveNewPlayerDeckSlotResult, GameManager.Instance.ActiveTeamCardDeckCount + 1, GameManager.Instance.GetLocalizationSystemTxt(2542));
	}

	/// <summary>
	/// On success refreshes the top bar, opens the slot locally and logs the price. In the
	/// MULTIDECK tutorial, if the tutorial advances, its property is set to -1 and saved.
	/// </summary>
	private void ActiveNewPlayerDeckSlotResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			GameManager.Instance.topBarMenu.UpdateAll();
			ActiveNewPlayerDeckSlot();
			FenretoLogManager.Instance.ActiveNewPlayerDeckSlot(NeedCashForLog, GameManager.Instance.ActiveTeamCardDeckCount);
			if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.MULTIDECK && Tutorial.Instance.Progress())
			{
				TutorialManager.Instance.SetProperty(Tutorial.Category.MULTIDECK, -1);
				TutorialManager.Instance.SaveInfo(Tutorial.Category.MULTIDECK);
			}
		}
	}

	/// <summary>
	/// Opens the next slot as a copy of the active deck: ids, snapshot indexes, formation index,
	/// leader, both set deck indexes and the default name. The view then moves to the new slot,
	/// flashes the border for 2 seconds and refreshes the player list on tab 0. With five slots
	/// already active only the locked panel is hidden.
	/// </summary>
	private void ActiveNewPlayerDeckSlot()
	{
		DeactiveDeckSlot_Panel.gameObject.SetActive(false);
		ShowPlayerCardRootPanel(true);
		if (GameManager.Instance.ActiveTeamCardDeckCount >= 5)
		{
			return;
		}
		bPrevDeckIsDeactive = false;
		GameManager.Instance.ActiveTeamCardDeckCount++;
		CurrentPlayerDeckSlotIndex = GameManager.Instance.ActiveTeamCardDeckCount - 1;
		int activeDeckRow = GameManager.Instance.ActiveTeamCardDeckIndex - 1;
		// A new id array is made so the new slot does not share storage with the active deck's
		// array.
		GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID = new long[12];
		for (int i = 0; i < 12; i++)
		{
			GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID[i] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[activeDeckRow].PlayerCardID[i];
			PlayerSavedID[CurrentPlayerDeckSlotIndex, i] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[activeDeckRow].PlayerCardID[i];
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerSavedID[CurrentPlayerDeckSlotIndex, i]);
			if (myPlayerCardInfo != null)
			{
				PlayerSavedCode[CurrentPlayerDeckSlotIndex, i] = myPlayerCardInfo.tableOriginCardInfo.index;
				continue;
			}
			GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerSavedID[CurrentPlayerDeckSlotIndex, i]);
			if (myManagerCardInfo != null)
			{
				PlayerSavedCode[CurrentPlayerDeckSlotIndex, i] = myManagerCardInfo.tableOriginCardInfo.index;
			}
		}
		GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].nFormationIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[activeDeckRow].nFormationIndex;
		GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].LeaderPlayerCardID = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[activeDeckRow].LeaderPlayerCardID;
		GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].ManagerSetDeckIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[activeDeckRow].ManagerSetDeckIndex;
		GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].SetDeckIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[activeDeckRow].SetDeckIndex;
		GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].DeckName = GameManager.Instance.GetLocalizationSystemTxt(2542);
		SetLeaderSprite(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].LeaderPlayerCardID);
		ChangePlayerDeckSlot();
		ActiveDeckBorder(true);
		TeamManagingMain.Instance.TabMenu_Panel.SetDeckTab_Button.gameObject.SetActive(true);
		ActiveDeckEffect_Panel.gameObject.SetActive(true);
		if (TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex == 0)
		{
			TeamManagingMain.Instance.AllPlayerScript.ExceptCurrentPlayerDeckSlotPlayer();
		}
		StartCoroutine("WaitNewDeckSlotActiveNoticePanelHide");
	}

	/// <summary>
	/// Hides the border flash 2 seconds after a new slot opens.
	/// </summary>
	private IEnumerator WaitNewDeckSlotActiveNoticePanelHide()
	{
		yield return new WaitForSeconds(2f);
		ActiveDeckBorder(false);
	}

	/// <summary>
	/// Reloads everything for CurrentPlayerDeckSlotIndex from the deck list: arrows (left hidden at
	/// 0, right hidden at 4), ids and codes into working and snapshot arrays, cards and leader
	/// mark, manager and formation, pending Change* values, then cost, power, set deck, emblems and
	/// emotions. If the slot has no id array, only selection, recommendations and arrows change.
	/// </summary>
	private void ChangePlayerDeckSlot()
	{
		TeamManagingMain.Instance.ClearSelectionCard();
		TeamManagingMain.Instance.ClearRecommendCard();
		if (CurrentPlayerDeckSlotIndex >= 4)
		{
			PlayerDeckSlotRight_Button.gameObject.SetActive(false);
			PlayerDeckSlotLeft_Button.gameObject.SetActive(true);
		}
		else if (CurrentPlayerDeckSlotIndex <= 0)
		{
			PlayerDeckSlotRight_Button.gameObject.SetActive(true);
			PlayerDeckSlotLeft_Button.gameObject.SetActive(false);
		}
		else
		{
			PlayerDeckSlotRight_Button.gameObject.SetActive(true);
			PlayerDeckSlotLeft_Button.gameObject.SetActive(true);
		}
		if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID == null)
		{
			return;
		}
		PlayerDeckSlotName_Label.gameObject.SetActive(true);
		int leaderSlot = -1;
		for (int i = 0; i < 11; i++)
		{
			PlayerCardID[i] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID[i];
			PlayerSavedID[CurrentPlayerDeckSlotIndex, i] = PlayerCardID[i];
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
			if (myPlayerCardInfo != null)
			{
				PlayerCardCode[i] = myPlayerCardInfo.tableOriginCardInfo.index;
				PlayerSavedCode[CurrentPlayerDeckSlotIndex, i] = PlayerCardCode[i];
				PlayerCard[i].MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
				if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID[i] == GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].LeaderPlayerCardID)
				{
					PlayerCard[i].SetTeamLaederSprite(true);
					leaderSlot = i;
				}
				else
				{
					PlayerCard[i].SetTeamLaederSprite(false);
				}
			}
		}
		PlayerCardID[11] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID[11];
		PlayerSavedID[CurrentPlayerDeckSlotIndex, 11] = PlayerCardID[11];
		PlayerCard[11].MakeManagerCard(PlayerCardID[11]);
		GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
		if (myManagerCardInfo != null)
		{
			PlayerCardCode[11] = myManagerCardInfo.tableOriginCardInfo.index;
			PlayerSavedCode[CurrentPlayerDeckSlotIndex, 11] = PlayerCardCode[11];
			int formation = 0;
			if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].nFormationIndex == 0)
			{
				formation = myManagerCardInfo.tableOriginCardInfo.formation_1;
			}
			else if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].nFormationIndex == 1)
			{
				formation = myManagerCardInfo.tableOriginCardInfo.formation_2;
			}
			TeamManagingMain.Instance.ChangeFormation = formation;
			// Slot panels move before SlotPosition is rebuilt; UpdatePositionMatchingEmotion below
			// then uses the new SlotPosition.
			SetPlayerCardOnPosition(formation, true);
			SetSlotPositionData(formation);
			SetFormationLabel(GetFormationString(formation));
		}
		TeamManagingMain.Instance.ChangeFormationIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].nFormationIndex;
		TeamManagingMain.Instance.ChangeLeaderID = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].LeaderPlayerCardID;
		// Stays -1 when no field player matches the deck's leader id.
		TeamManagingMain.Instance.ChangeLeaderSlot = leaderSlot;
		TeamManagingMain.Instance.ChangeSetDeck = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].SetDeckIndex;
		TeamManagingMain.Instance.ChangeManagerSetDeck = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].ManagerSetDeckIndex;
		if (GetCurrentPlayerDeckSlotServerIndex() == GameManager.Instance.ActiveTeamCardDeckIndex)
		{
			ActiveDeckBorder(true);
		}
		else
		{
			ActiveDeckBorder(false);
		}
		ShowOrganizationButton(true);
		PlayerDeckSlotName_Label.text = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].DeckName;
		UpdateMask();
		UpdateTotalCost();
		UpdateTotalTeamPower();
		UpdateSetDeck(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].SetDeckIndex);
		UpdateManagerSetdeck();
		UpdateAllEmblem();
		UpdatePositionMatchingEmotion();
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING && TeamManagingMain.Instance.AllPlayerScript != null)
		{
			if (TeamManagingMain.Instance.AllPlayerScript.Recommend_Button != null)
			{
				TeamManagingMain.Instance.AllPlayerScript.Recommend_Button.gameObject.SetActive(true);
			}
			if (TeamManagingMain.Instance.AllPlayerScript.Redo_Button != null)
			{
				TeamManagingMain.Instance.AllPlayerScript.Redo_Button.gameObject.SetActive(true);
			}
			if (TeamManagingMain.Instance.AllPlayerScript.Combine_Button != null)
			{
				TeamManagingMain.Instance.AllPlayerScript.Combine_Button.gameObject.SetActive(true);
			}
			TeamManagingMain.Instance.AllPlayerScript.ApplySubPlayerListChange();
		}
	}

	/// <summary>
	/// Copies all 12 working ids into the current slot's deck list, so GameManager's deck follows
	/// every edit made here.
	/// </summary>
	private void PlayerDeckSlot_UpdatePlayerID()
	{
		for (int i = 0; i < 12; i++)
		{
			if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID != null)
			{
				GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID[i] = PlayerCardID[i];
			}
		}
	}

	/// <summary>
	/// Direction 0 plays PlayerCard_Panel_Right, which the left button uses; any other value plays
	/// PlayerCard_Panel_Left. The Animator is fetched and given its controller on first use.
	/// </summary>
	private void PlayPlayerCardRootMoveAni(int direcion)
	{
		if (direcion == 0)
		{
			if (PlayerCardRootMoveAnim == null)
			{
				PlayerCardRootMoveAnim = PlayerCardRoot_Panel.gameObject.GetComponent<Animator>();
				PlayerCardRootMoveAnim.runtimeAnimatorController = PlayerCardRootMoveRAC;
			}
			if (PlayerCardRootMoveAnim != null)
			{
				PlayerCardRootMoveAnim.StopPlayback();
				PlayerCardRootMoveAnim.Play("PlayerCard_Panel_Right");
			}
		}
		else
		{
			if (PlayerCardRootMoveAnim == null)
			{
				PlayerCardRootMoveAnim = PlayerCardRoot_Panel.GetComponent<Animator>();
				PlayerCardRootMoveAnim.runtimeAnimatorController = PlayerCardRootMoveRAC;
			}
			if (PlayerCardRootMoveAnim != null)
			{
				PlayerCardRootMoveAnim.StopPlayback();
				PlayerCardRootMoveAnim.Play("PlayerCard_Panel_Left");
			}
		}
	}

	/// <summary>
	/// From the locked page the view returns without saving. Otherwise, when a slot exists to the
	/// left, touch is blocked and changes are saved first, and the move happens in the result
	/// callback.
	/// </summary>
	private void PlayerDeckSlotLeftButtonDown()
	{
		if (CurrentPlayerDeckSlotIndex > 0 || bPrevDeckIsDeactive)
		{
			if (bPrevDeckIsDeactive)
			{
				PlayerDeckSlotLeftButtonDownResult(true, 0);
				return;
			}
			TeamManagingMain.Instance.TouchBlock(true);
			TeamManagingMain.Instance.UpdateChangeData(PlayerCardID, -1L, -1, 0, false, PlayerDeckSlotLeftButtonDownResult);
		}
		else
		{
			DeactiveDeckSlot_Panel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// After a successful save, moves one slot left and plays the slide. Returning from the locked
	/// page keeps the index, because it never advanced there. WaitForPlayerCardRootMoveAnimation
	/// then rebuilds the slot 0.5 s later.
	/// </summary>
	private void PlayerDeckSlotLeftButtonDownResult(bool bSuccess, int resultValue)
	{
		if (!bSuccess)
		{
			return;
		}
		if (!bPrevDeckIsDeactive)
		{
			CurrentPlayerDeckSlotIndex--;
			PlayPlayerCardRootMoveAni(0);
		}
		else if (PlayerCardRootMoveAnim != null)
		{
			PlayerCardRootMoveAnim.StartPlayback();
		}
		bPrevDeckIsDeactive = false;
		if (CurrentPlayerDeckSlotIndex == GameManager.Instance.ActiveTeamCardDeckCount - 1)
		{
			DeactiveDeckSlot_Panel.gameObject.SetActive(false);
		}
		if (TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex == 0)
		{
			TeamManagingMain.Instance.AllPlayerScript.ExceptCurrentPlayerDeckSlotPlayer();
		}
		PlayerDeckSlotNumber_Label.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1600), CurrentPlayerDeckSlotIndex + 1);
		TeamManagingMain.Instance.TabMenu_Panel.SetDeckTab_Button.gameObject.SetActive(true);
		ShowSpeech(false);
		StartCoroutine(WaitForPlayerCardRootMoveAnimation());
	}

	/// <summary>
	/// Waits for the slide, reloads the slot, refreshes the set deck views on tab 2 and ends the
	/// touch block started by the slot buttons.
	/// </summary>
	private IEnumerator WaitForPlayerCardRootMoveAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		ShowSpeech(true);
		ShowPlayerCardRootPanel(true);
		ChangePlayerDeckSlot();
		if (TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex == 2)
		{
			SetDeckManager.Instance.UpdateAllSetDeck();
			SetDeckManager.Instance.Sort();
			TeamManagingMain.Instance.SetDeckMainScript.Initialize();
			TeamManagingMain.Instance.SetDeckMainScript.SetBasicSetDeckTab();
			TeamManagingMain.Instance.SetDeckMainScript.MoveDragPanelStartPosition();
			TeamManagingMain.Instance.SelectionPlayerScript.UpdateSelectionPlayerPanel_ActiveSetDeckData();
		}
		TeamManagingMain.Instance.TouchBlock(false);
	}

	/// <summary>
	/// Moves right when another active slot exists. From the last active slot it marks the locked
	/// page, if the tutorial allows, and saves before showing it.
	/// </summary>
	private void PlayerDeckSlotRightButtonDown()
	{
		if (CurrentPlayerDeckSlotIndex < GameManager.Instance.ActiveTeamCardDeckCount - 1)
		{
			TeamManagingMain.Instance.TouchBlock(true);
			TeamManagingMain.Instance.UpdateChangeData(PlayerCardID, -1L, -1, 0, false, PlayerDeckSlotRightButtonDownResult);
			return;
		}
		if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.MULTIDECK && !Tutorial.Instance.Progress())
		{
			return;
		}
		bPrevDeckIsDeactive = true;
		TeamManagingMain.Instance.TouchBlock(true);
		TeamManagingMain.Instance.UpdateChangeData(PlayerCardID, -1L, -1, 0, false, PlayerDeckSlotRightButtonDownResult);
	}

	/// <summary>
	/// Either advances to the next slot or, for the locked page, shows it numbered
	/// CurrentPlayerDeckSlotIndex + 2, since the index stays on the last active slot (index 1 shows
	/// slot 3). It also switches to the all-player tab and hides the set deck tab and edit buttons.
	/// </summary>
	private void PlayerDeckSlotRightButtonDownResult(bool bSuccess, int resultValue)
	{
		if (!bSuccess)
		{
			return;
		}
		if (!bPrevDeckIsDeactive)
		{
			CurrentPlayerDeckSlotIndex++;
			if (TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex == 0)
			{
				TeamManagingMain.Instance.AllPlayerScript.ExceptCurrentPlayerDeckSlotPlayer();
			}
			PlayerDeckSlotNumber_Label.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1600), CurrentPlayerDeckSlotIndex + 1);
			if (!bPrevDeckIsDeactive)
			{
				PlayPlayerCardRootMoveAni(1);
			}
			ShowSpeech(false);
			StartCoroutine(WaitForPlayerCardRootMoveAnimation());
			return;
		}
		SetDeactiveDeckSlot();
		PlayerDeckSlotNumber_Label.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1600), CurrentPlayerDeckSlotIndex + 2);
		TeamManagingMain.Instance.TabMenu_Panel.SetDeckTab_Button.gameObject.SetActive(false);
		TeamManagingMain.Instance.TouchBlock(false);
		TeamManagingMain.Instance.TabMenu_Panel.AllPlayerTabButtonDown();
		TeamManagingMain.Instance.AllPlayerScript.Recommend_Button.gameObject.SetActive(false);
		TeamManagingMain.Instance.AllPlayerScript.Redo_Button.gameObject.SetActive(false);
		TeamManagingMain.Instance.AllPlayerScript.Combine_Button.gameObject.SetActive(false);
	}

	/// <summary>
	/// Acts only when the slot on screen is not already the active deck: it saves changes, then
	/// asks the server to use this slot.
	/// </summary>
	private void UsePlayerDeckSlotButtonDown()
	{
		if ((!TutorialManager.Instance.isRunning() || Tutorial.Instance.category != Tutorial.Category.MULTIDECK || Tutorial.Instance.Progress()) && GameManager.Instance.ActiveTeamCardDeckIndex != CurrentPlayerDeckSlotIndex + 1)
		{
			ActiveDeckEffect_Panel.gameObject.SetActive(false);
			TeamManagingMain.Instance.UpdateChangeData(PlayerCardID, -1L, -1, 0, false, UsePlayerDeckSlotButtonDownResult);
		}
	}

	private void UsePlayerDeckSlotButtonDownResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			NetManager.Instance.ChangeUsedMultiDeckRequest(UsePlayerDeckSlotResult, GetCurrentPlayerDeckSlotServerIndex());
		}
	}

	/// <summary>
	/// Makes the slot on screen the active deck (one-based) and shows its border and effect.
	/// </summary>
	private void UsePlayerDeckSlotResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			GameManager.Instance.ActiveTeamCardDeckIndex = CurrentPlayerDeckSlotIndex + 1;
			ActiveDeckBorder(true);
			ActiveDeckEffect_Panel.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Keeps at most the first 7 characters, so "ABCDEFGHIJ" is sent as "ABCDEFG", clears the input
	/// and sends the request; the label changes only in ChangeMultiDeckNameResult.
	/// </summary>
	private void OnChangeMultiDeckNameSubmit()
	{
		if (PlayerDeckSlotName_Input.text.Length > 7)
		{
			NewMultiDeckName = PlayerDeckSlotName_Input.text.Substring(0, 7);
		}
		else
		{
			NewMultiDeckName = PlayerDeckSlotName_Input.text;
		}
		PlayerDeckSlotName_Input.text = string.Empty;
		ShowSpeech(true);
		NetManager.Instance.ChangeMultiDeckNameRequest(ChangeMultiDeckNameResult, GetCurrentPlayerDeckSlotServerIndex(), NewMultiDeckName);
	}

	private void ChangeMultiDeckNameResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			PlayerDeckSlotName_Label.text = NewMultiDeckName;
			GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].DeckName = NewMultiDeckName;
			NewMultiDeckName = string.Empty;
		}
	}

	/// <summary>
	/// Shows the locked page: aligns the 12 placeholder panels with the real slots, blanks the
	/// power label, hides the set deck banner, cards, chart and chart button, and leaves only the
	/// left arrow.
	/// </summary>
	private void SetDeactiveDeckSlot()
	{
		for (int i = 0; i < 12; i++)
		{
			DeactivePlayerCard_Panel[i].transform.localPosition = PlayerCard_Panel[i].transform.localPosition;
		}
		TeamPowerLabel.text = string.Empty;
		UpdateSetDeck(0);
		ShowPlayerCardRootPanel(false);
		DeactiveDeckSlot_Panel.gameObject.SetActive(true);
		PlayerDeckSlotRight_Button.gameObject.SetActive(false);
		PlayerDeckSlotLeft_Button.gameObject.SetActive(true);
		PlayerDeckSlotName_Label.gameObject.SetActive(false);
		SetDeck_ManagerGrade_EF.gameObject.SetActive(false);
		ShowOrganizationChart(false);
		ShowOrganizationButton(false);
		ActiveDeckBorder(false);
	}

	/// <summary>
	/// Unlock price for the next slot: second 0, third 300, fourth 400, fifth 500; with five
	/// already open it does nothing. The popup is given ApplyNewPlayerDeckSlot by name as its
	/// callback on this object.
	/// </summary>
	private void DeactiveDeckSlotLockButtonDown()
	{
		if (!TutorialManager.Instance.isRunning() || Tutorial.Instance.category != Tutorial.Category.MULTIDECK || Tutorial.Instance.Progress())
		{
			int price = 0;
			if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 2)
			{
				price = 0;
			}
			else if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 3)
			{
				price = 300;
			}
			else if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 4)
			{
				price = 400;
			}
			else if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 5)
			{
				price = 500;
			}
			else
			{
				return;
			}
			TeamManagingMain.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.CHAGUBALL, base.gameObject, GameManager.Instance.GetLocalizationSystemTxt(1630) + price + GameManager.Instance.GetLocalizationSystemTxt(1631), string.Empty, price, "ApplyNewPlayerDeckSlot", false);
			NeedCashForLog = price;
		}
	}

	/// <summary>
	/// Closes the popup and sends the unlock only when myCash covers the same price again;
	/// otherwise the charge popup opens.
	/// </summary>
	private void ApplyNewPlayerDeckSlot()
	{
		TeamManagingMain.Instance.costCheckPopup.Close();
		if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 2 && (int)GameManager.Instance.myCash >= 0)
		{
			SendActiveNewPlayerDeckSlot();
		}
		else if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 3 && (int)GameManager.Instance.myCash >= 300)
		{
			SendActiveNewPlayerDeckSlot();
		}
		else if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 4 && (int)GameManager.Instance.myCash >= 400)
		{
			SendActiveNewPlayerDeckSlot();
		}
		else if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 5 && (int)GameManager.Instance.myCash >= 500)
		{
			SendActiveNewPlayerDeckSlot();
		}
		else
		{
			TeamManagingMain.Instance.CargeCashPopupScript.OpenPopup();
		}
	}

	/// <summary>
	/// Shows either the active border with the use-slot marker or the use button, never both. It
	/// switches UsePlayerDeckSlot_Button_EF, so InitializePlayerDeckSlot must have created it
	/// first.
	/// </summary>
	private void ActiveDeckBorder(bool bActive)
	{
		ActiveDeckBorder_Panel.gameObject.SetActive(bActive);
		UsePlayerDeckSlotSprite_Panel.gameObject.SetActive(bActive);
		UsePlayerDeckSlot_Button.gameObject.SetActive(!bActive);
		UsePlayerDeckSlot_Button_EF.SetActive(bActive);
		if (bActive)
		{
			Animator componentInChildren = ActiveDeckBorder_Panel.gameObject.GetComponentInChildren<Animator>();
			if (componentInChildren != null)
			{
				componentInChildren.Play("[3]Fieldbg_Multydeck");
			}
			PlayerDeckSlotNameInput_Background.spriteName = "TeamManager_but_border_005_02";
			PlayerDeckSlotNumber_Label.color = col_TeamNameSelect;
			PlayerDeckSlotName_Label.color = col_TeamNameSelect;
		}
		else
		{
			PlayerDeckSlotNameInput_Background.spriteName = "TeamManager_but_border_005_01";
			PlayerDeckSlotNumber_Label.color = col_TeamNameNormal;
			PlayerDeckSlotName_Label.color = col_TeamNameNormal;
		}
	}
}
