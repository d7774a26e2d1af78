/*
 * Runs a popup that shows one owned manager card. It builds the card visual and two effect
 * objects, fills the formation, skill, set-deck and emblem panels from the player's manager info
 * and the game tables, and handles formation picks, lock toggling and leadership development.
 * Initialize must run before any handler, because it sets ManagerID, ManagerCode, SlotIndex, the
 * set-deck codes and the skill texts that the handlers read. Leadership development is a chain:
 * UpdatePotentialRequest sends the request, UpdatePorentialResult starts the bar fill that Update
 * advances, and a full bar triggers EndLeaderShipDevEffect, which applies the result. Formation
 * picks go into TeamManagingMain fields at once but reach the deck only in CloseProcess.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerCardDetailPopup : MonoBehaviour 
{
	public UIPanel CardBaseObject_Panel;
	
	/// <summary>
	/// Card visual created once by LoadPrefab under CardBaseObject_Panel and reused by every later
	/// Initialize call.
	/// </summary>
	GameObject ManagerCard = null;
	public UILabel Nation_Label;
	public UILabel ClubName_Label;
	
	public UIPanel SelectionBoarder_Panel;
	public UIPanel SelectionCheck_Panel;
	
	public UIPanel FormationExplain_Panel;
	public UISprite FormationExplainArrow_Sprite;
	public UILabel FormationExplain_Label;
	
	public UIButton[] ManagerSkill_Button;
	public UISprite[] ManagerSkillButton_Background;
	
	public UILabel ManagerSkill1Button_Label;
	public UILabel ManagerSkill2Button_Label;
	public UILabel ManagerSkill3Button_Label;
	
	public UISprite InfomationTabButton_Sprite;
	public UISprite TotalRecordTabButton_Sprite;
	
	public UIButton DevLeaderShip_Button;
	public UIButton ManagerChange_Button;
	public UIButton Lock_Button;
	
	public UIPanel ManagerEffect_Panel;
	public UILabel ManagerEffectClubSetDeck_Label;
	public UILabel ManagerEffectNationSetDeck_Label;
	public UILabel ManagerEffectExplain_Label;
	
	public UILabel ManagerEffectNationSetDeckTitle_Label;
	public UILabel ManagerEffectClubSetDeckTitle_Label;
	
	public UISprite ManagerEffectClubEmblem_Sprite;
	public UISprite ManagerEffectNationEmblem_Sprite;
	
	public UISprite LockButtonBackground_Sprite;

	public UIPanel ManagerInfo_Panel;
	public UIPanel Formation1_Panel;
	public UILabel Formation1_Label;
	public UISprite Formation1_Sprite;
	public UIPanel Formation2_Panel;
	public UILabel Formation2_Label;
	public UISprite Formation2_Sprite;
	public UISprite[] ManagerSkillDevNeed_Sprite;
	public UISprite Message_Sprite;
	
	/// <summary>
	/// Deck slot the popup was opened for. Formation clicks and CloseProcess act only when it
	/// equals TeamManagingMain.POSITION.MANAGER. It stays -1 until Initialize finds card info.
	/// </summary>
	int SlotIndex = -1;
	
	/// <summary>
	/// Explanation text for skill buttons 0 to 2, shown by the skill button handlers.
	/// SetLeaderShipDevResult rewrites it and adds a red marker to skills that are not yet active.
	/// </summary>
	string [] SkillExplain = new string[3];
	/// <summary>
	/// Formation codes behind the first and second formation panels. Index 1 is written only when
	/// the card grade allows a second formation.
	/// </summary>
	int [] SelectedFormation = new int[2];
	
	bool bFormation2Activate = false;
	/// <summary>
	/// Set when a formation click moves the selection away from
	/// TeamManagingMain.ChangeFormationIndex. CloseProcess applies the formation only when this is
	/// true.
	/// </summary>
	bool bFormationIndexChanged = false;
	
	int ClubSetDeckCode;
	int NationSetDeckCode;
	
	/// <summary>
	/// Owned-card id used for info lookups and lock calls, while ManagerCode below is the table
	/// index used for table lookups.
	/// </summary>
	long ManagerID;
	int ManagerCode;

	/// <summary>
	/// Item code of the pending leadership development, where 0 means paying with gold. It is
	/// cleared after the item is consumed, so one item is deducted per success.
	/// </summary>
	int LeaderShipDevItemCode;
	
	/// <summary>
	/// The card's activeSkillCount clamped to SKILL_03_COUNT. It drives the slot backgrounds, the
	/// skill messages, the button effect and the value sent with the request.
	/// </summary>
	int ActiveSkillCount;

	public UIPanel LeaderShipDevLoading_Panel;
	public UISprite LoadingBar_Sprite;

	bool bStartLoadingBarFill = false;
	float LoadingBarFillElapsedTime = 0f;

	bool bUpdatePorentialResultSuccesss = false;

	GameObject ManagerSkillButton_Panel_EF = null;
	GameObject LoadingBar_Panel_EF = null;
	
	public UIPanel LoadingBar_Panel;
	public UIPanel ClubNameLabel_ClippingPanel;
	
	// Use this for initialization
	void Start () 
	{

	}
	
	/// <summary>
	/// While the fill flag is set, adds 0.01 to the bar each time more than 0.01 s has built up. At
	/// 60 fps (about 0.0167 s a frame) the first frame only builds time; after that every frame
	/// adds a step, so the bar fills in about 100 frames, roughly 1.7 s.
	/// </summary>
	void Update () 
	{
		if(bStartLoadingBarFill)
		{
			// Checked before the increment, so completion runs on the frame after the bar reaches
			// 1. Clearing the flag first makes the success animation and the delayed coroutine
			// start only once.
			if(LoadingBar_Sprite.fillAmount >= 1.0f)
			{
				bStartLoadingBarFill = false;
				StopLeaderShipDevEffect();
				// The coroutine is started by name, with 2.0 passed as its delayTime, so the
				// success animation plays for two seconds before the result is applied.
				StartCoroutine("EndLeaderShipDevEffect", 2.0f);
			}
			
			if(LoadingBarFillElapsedTime > 0.01f)
			{
				LoadingBar_Sprite.fillAmount += 0.01f;
				LoadingBarFillElapsedTime = 0f;			
			}		
			LoadingBarFillElapsedTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Chooses the backgrounds of slots 2 and 3 from the active-skill count. Slot 1 is never
	/// changed, and a count outside 1 to 3 leaves both sprites as they were.
	/// </summary>
	void UpdateLeaderShipButtonState(int skillcount)
	{
		switch(skillcount)
		{
		case 1:
			ManagerSkillButton_Background[1].spriteName = "NEW_Popup_Leadership_Defalt_Slot02";
			ManagerSkillButton_Background[2].spriteName = "NEW_Popup_Leadership_Defalt_Slot03";
			break;
			
		case 2:
			ManagerSkillButton_Background[1].spriteName = "NEW_Popup_Active_Slot02";
			ManagerSkillButton_Background[2].spriteName = "NEW_Popup_Leadership_Defalt_Slot03";
			break;
			
		case 3:
			ManagerSkillButton_Background[1].spriteName = "NEW_Popup_Active_Slot02";
			ManagerSkillButton_Background[2].spriteName = "NEW_Popup_Active_Slot03";
			break;
		}
	}
	
	/// <summary>
	/// Creates each of the three objects only while its field is null, so repeated Initialize calls
	/// reuse them. The card is placed at 0.65 scale, and both effects start inactive until
	/// development plays them.
	/// </summary>
	void LoadPrefab()
	{		
		if (ManagerCard == null)
		{
			GameObject go = Resource.Load<GameObject>("Prefabs/CardBaseObject");	
			ManagerCard = Instantiate(go) as GameObject;
			ManagerCard.transform.parent = CardBaseObject_Panel.gameObject.transform;
			ManagerCard.transform.localPosition = Vector3.zero;
			ManagerCard.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
			ManagerCard.transform.localRotation = Quaternion.identity;
		}
		
		if(ManagerSkillButton_Panel_EF == null)
		{
			GameObject go = Resource.Load<GameObject>("Graphic/Effect/Prefab/ManagerSkillButton_Panel_EF");	
			ManagerSkillButton_Panel_EF = Instantiate(go) as GameObject;
			ManagerSkillButton_Panel_EF.transform.parent = gameObject.transform;
			ManagerSkillButton_Panel_EF.transform.localScale = Vector3.one;
			ManagerSkillButton_Panel_EF.transform.localPosition = Vector3.zero;
			ManagerSkillButton_Panel_EF.SetActive(false);
		}

		if(LoadingBar_Panel_EF == null)
		{
			GameObject go = Resource.Load<GameObject>("Graphic/Effect/Prefab/LoadingBar_Panel_EF");	
			LoadingBar_Panel_EF = Instantiate(go) as GameObject;
			LoadingBar_Panel_EF.transform.parent = LoadingBar_Panel.gameObject.transform;
			LoadingBar_Panel_EF.transform.localScale = Vector3.one;
			LoadingBar_Panel_EF.transform.localPosition = Vector3.zero;
			LoadingBar_Panel_EF.SetActive(false);
		}
	}
	
	public void Initialize(long managerID, int slotIndex)
	{
		LoadPrefab();
		
		// Stops any club-name scroll left from a previous showing before the label text is
		// replaced.
		iTween.Stop(ClubName_Label.gameObject);
		
		ManagerID = managerID;	
		int formationindex = 0;
		
		GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(ManagerID);
		if(info != null)
		{
			ManagerCode = info.tableOriginCardInfo.index;
			
			// Grade 0 shows only skill button 0, grade 1 adds button 1, and grades 2 and 3 show
			// all three. Any other grade leaves the visibility from the last card unchanged.
			switch(info.tableOriginCardInfo.grade)
			{
			case 0:
				ManagerSkill_Button[1].gameObject.SetActive(false);
				ManagerSkill_Button[2].gameObject.SetActive(false);
				break;

			case 1:
				ManagerSkill_Button[1].gameObject.SetActive(true);
				ManagerSkill_Button[2].gameObject.SetActive(false);
				break;

			case 2:
				ManagerSkill_Button[1].gameObject.SetActive(true);
				ManagerSkill_Button[2].gameObject.SetActive(true);
				break;

			case 3:
				ManagerSkill_Button[1].gameObject.SetActive(true);
				ManagerSkill_Button[2].gameObject.SetActive(true);
				break;
			}

			ClubSetDeckCode = info.tableOriginCardInfo.club_set_code;
			NationSetDeckCode = info.tableOriginCardInfo.nation_set_code;
							
			// SetInformationTabData fills ClubName_Label here, and the length check near the end
			// of this method measures that text.
			SetCardData(info.tableOriginCardInfo.index);
			SetInformationTabData(info);	
			
			// SlotIndex is set only when info is found; otherwise it keeps its previous value.
			SlotIndex = slotIndex;
			
			// Clamps the count, so a stored count of 5 becomes SKILL_03_COUNT.
			if(info.activeSkillCount > (int)ManagerCardInfoTable.SKILL.SKILL_03_COUNT)
				ActiveSkillCount = (int)ManagerCardInfoTable.SKILL.SKILL_03_COUNT;
			else
				ActiveSkillCount = info.activeSkillCount;
				
			UpdateLeaderShipButtonState(ActiveSkillCount);
			
			// Disables development once the card reaches its grade's cap: 1 for normal, 2 for 1G,
			// and 3 for 2G and 3G. The same table is repeated in DevLeaderShipButtonDown,
			// UpdatePotentialRequest and SetLeaderShipDevResult, so a change must be made in all
			// four.
			if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_NORMAL && ActiveSkillCount == 1)
			{
				DevLeaderShip_Button.isEnabled = false;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_1G && ActiveSkillCount == 2)
			{
				DevLeaderShip_Button.isEnabled = false;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_2G && ActiveSkillCount == 3)
			{
				DevLeaderShip_Button.isEnabled = false;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_3G && ActiveSkillCount == 3)
			{
				DevLeaderShip_Button.isEnabled = false;
			}
			else
			{
				DevLeaderShip_Button.isEnabled = true;
			}
			
			// Reads the formation index of the deck selected in the team screen. A normal-grade
			// card offers only formation 1, so an index above 0 is forced to 0.
			int SelectionCardIndex = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex;
			formationindex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[SelectionCardIndex].nFormationIndex;
		
			if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_NORMAL)
			{
				if(formationindex > 0)
					formationindex = 0;
			}
		}
					
		// When info is null, formationindex stays 0 and the check mark goes to formation 1.
		SetSelectionCheckFormation(formationindex);
				
		SelectionBoarder_Panel.gameObject.SetActive(false);
		FormationExplain_Panel.gameObject.SetActive(false);
		
		// SetSelectionCheckFormation has just shown the check mark, so this hides it again for any
		// slot other than the manager's.
		if(SlotIndex != (int)TeamManagingMain.POSITION.MANAGER)  // MANAGER
		{
			SelectionCheck_Panel.gameObject.SetActive(false);
		}

		// Every opening starts on the skill 1 explanation and the information tab.
		ManagerSkillt1ButtonDown();	
		InformationButtonDown();	
	
		// Resets the bar and both effect objects in case a previous development left them showing.
		// This needs LoadPrefab to have run first.
		LoadingBar_Sprite.fillAmount = 0f;
		LoadingBar_Panel_EF.SetActive(false);
		ManagerSkillButton_Panel_EF.SetActive(false);
		
		// The lock button is only turned on in the TEAM_MANAGING scene; in other scenes this code
		// leaves it as it was.
		if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			Lock_Button.gameObject.SetActive(true);
		}
		
		if(ManagerCard != null)
		{
			CardBase cardBase = ManagerCard.GetComponent<CardBase>();
			if(cardBase != null)
			{
				if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
				{
					cardBase.ShowLock(TeamManagingMain.Instance.IsCardLock(managerID));
				}
				else
				{
					cardBase.ShowLock(false);
				}

				UpdateLockButtonSpriteState();
			}
		}
		
		// A name longer than 7 characters scrolls; a shorter one is parked at the rest position
		// (-70, -3.5).
		if(ClubName_Label.text.Length > 7)
		{
			PlayClubNameTween();
		}
		else
		{
			iTween.Stop(ClubName_Label.gameObject);
			ClubName_Label.transform.localPosition = new Vector3(-70f, -3.5f, 0f);
		}
	}
	
	/// <summary>
	/// Resets the label to its start and starts the wait coroutine. That coroutine calls this
	/// method again after 7 seconds, so the scroll repeats while it runs.
	/// </summary>
	void PlayClubNameTween()
	{
		iTween.Stop(ClubName_Label.gameObject);
		ClubName_Label.transform.localPosition = new Vector3(-70f, -3.5f, 0f);
		StartCoroutine(WaitClubNameTween());	
	}
    
    IEnumerator WaitClubNameTween()
    {
		// Computes the pixel width as printed size times font size, then subtracts 1.5 times the
		// clip width. For example, a 300 px name with a 100 px clip moves 150 px left. The tween
		// lasts 3 s after a 1 s delay, and the 7 s wait leaves 3 s at the end before the reset.
		float size = ClubName_Label.font.CalculatePrintedSize(ClubName_Label.text, false, UIFont.SymbolStyle.None).x * ClubName_Label.font.size;
		size -= ClubNameLabel_ClippingPanel.clipRange.z + ClubNameLabel_ClippingPanel.clipRange.z / 2f;		
		iTween.MoveTo(ClubName_Label.gameObject, iTween.Hash("position", new Vector3(ClubName_Label.transform.localPosition.x - size, -3.5f, 0f),"time", 3f, "delay", 1, "islocal", true,"easetype","linear","looptype", "none"));
		
		yield return new WaitForSeconds(7f); 
		
		PlayClubNameTween();
    }

	/// <summary>
	/// Scans the emblem map until both emblems are found. The nation emblem matches on
	/// relation_team and the club emblem on set_code. A missing emblem has its sprite hidden, and
	/// nothing here shows it again.
	/// </summary>
	void SetEmlemData()
	{
		bool bNation = false;
		bool bClub = false;
		
		GameManager.ManagerCardTable data = GameManager.Instance.GetManagerTableData(ManagerCode);
				
		if(data != null)
		{
			foreach(KeyValuePair<int,object> pair in GameManager.Instance.emblemMap)
			{
				GameManager.Emblem emblem = (pair.Value) as GameManager.Emblem;
				if(bNation && bClub)
					break;
				
				if(data.nation == emblem.relation_team && bNation == false)
				{
					ManagerEffectNationEmblem_Sprite.spriteName = "emblem_" + emblem.sprite_number;
					bNation = true;
				}
				
				if(data.club_code == emblem.set_code && bClub == false)
				{
					ManagerEffectClubEmblem_Sprite.spriteName = "emblem_" + emblem.sprite_number;
					bClub = true;
				}	
			}		
		}		
	
		if(bNation == false)
		{			
			ManagerEffectNationEmblem_Sprite.gameObject.SetActive(false);
		}

		if(bClub == false)
		{			
			ManagerEffectClubEmblem_Sprite.gameObject.SetActive(false);
		}
	}

	void SetCardData(int tableIndex)
	{
		if(ManagerCard != null)
		{		
			CardBase cardBase = ManagerCard.GetComponent<CardBase>();
			if(cardBase != null)
			{
				cardBase.MakeManagerCard(tableIndex);
			}
		}	
	}
	
	/// <summary>
	/// A second formation is offered only above normal grade. A formation sprite is hidden when
	/// GetFormationSpriteName returns an empty name for an unlisted code.
	/// </summary>
	void SetInformationTabData(GameManager.ManagerInfo info)
	{
		if(info != null)
		{
			if(info.tableOriginCardInfo.grade > (int)ManagerCardInfoTable.CARD_GRADE.CARD_NORMAL)
			{
				bFormation2Activate = true;
			}
			else
			{
				bFormation2Activate = false;
			}
			
			Nation_Label.text = info.tableOriginCardInfo.nation;
			ClubName_Label.text = info.tableOriginCardInfo.master_club;
			
			Formation1_Panel.gameObject.SetActive(true);			
			Formation1_Label.text = TeamManagingMain.Instance.SelectionPlayerScript.GetFormationString(info.tableOriginCardInfo.formation_1);
			Formation1_Sprite.spriteName = GetFormationSpriteName (info.tableOriginCardInfo.formation_1);
			if(Formation1_Sprite.spriteName == string.Empty)
				Formation1_Sprite.gameObject.SetActive(false);
			else
				Formation1_Sprite.gameObject.SetActive(true);
			SelectedFormation[0] = info.tableOriginCardInfo.formation_1;
				
			if(bFormation2Activate)
			{
				Formation2_Panel.gameObject.SetActive(true);
				Formation2_Label.text = TeamManagingMain.Instance.SelectionPlayerScript.GetFormationString(info.tableOriginCardInfo.formation_2);
				Formation2_Sprite.spriteName = GetFormationSpriteName (info.tableOriginCardInfo.formation_2);
				if(Formation2_Sprite.spriteName == string.Empty)
					Formation2_Sprite.gameObject.SetActive(false);
				else
					Formation2_Sprite.gameObject.SetActive(true);
				SelectedFormation[1] = info.tableOriginCardInfo.formation_2;
			}
			else
			{
				Formation2_Panel.gameObject.SetActive(false);
			}
			
			int i = 0;
			int iCount = 0;
			
			if(info.activeSkillCount > (int)ManagerCardInfoTable.SKILL.SKILL_03_COUNT)
				iCount = (int)ManagerCardInfoTable.SKILL.SKILL_03_COUNT;
			else
				iCount = info.activeSkillCount;
						
			// Taken together, the two loops copy all three explanations in order. Both
			// skill_explain and SkillExplain need at least SKILL_03_COUNT entries.
			for(i = 0; i < iCount;i++)
			{
				SkillExplain[i] = info.tableOriginCardInfo.skill_explain[i];
			}
						
			for(int k = i; k < (int)ManagerCardInfoTable.SKILL.SKILL_03_COUNT;k++)
			{
				SkillExplain[k] = info.tableOriginCardInfo.skill_explain[k];
			}
			
			// Requires skill_name to hold at least three entries.
			ManagerSkill1Button_Label.text = info.tableOriginCardInfo.skill_name[0];
			ManagerSkill2Button_Label.text = info.tableOriginCardInfo.skill_name[1];
			ManagerSkill3Button_Label.text = info.tableOriginCardInfo.skill_name[2];
		}
	}
	
	/// <summary>
	/// Maps each listed formation value to its sprite name. Any other value returns an empty
	/// string, and the callers treat that as "hide the sprite".
	/// </summary>
	string GetFormationSpriteName(int formation)
	{
		switch(formation)
		{
		case (int)TeamManagingMain.FORMATION.F_442:
			return "formation_4-4-2";
			
		case (int)TeamManagingMain.FORMATION.F_433 :
			return "formation_4-3-3";
				
		case (int)TeamManagingMain.FORMATION.F_343:
			return "formation_3-4-3";
			
		case (int)TeamManagingMain.FORMATION.F_361:
			return "formation_3-6-1";
			
		case (int)TeamManagingMain.FORMATION.F_4231:
			return "formation_4-2-3-1";
			
		case (int)TeamManagingMain.FORMATION.F_3421:
			return "formation_3-4-2-1";
			
		case (int)TeamManagingMain.FORMATION.F_5221:
			return "formation_5-2-2-1";		
		
		case (int)TeamManagingMain.FORMATION.F_352:
			return "formation_3-5-2";

		case (int)TeamManagingMain.FORMATION.F_4321:
			return "formation_4-3-2-1";
			
		case (int)TeamManagingMain.FORMATION.F_532:
			return "formation_5-3-2";
			
		default:
			return string.Empty;
		}	
	}


	/// <summary>
	/// Raises TeamManagingMain's manager-change flag and closes the card detail, then advances the
	/// tutorial if one is running.
	/// </summary>
	void ManagerChangeButtonDown()
	{		
		TeamManagingMain.Instance.bManagerChange = true;		
		TeamManagingMain.Instance.CardDetail.Close(false);

		if(TutorialManager.Instance.isRunning ())
		{
			TutorialManager.Instance.Progress(false);
		}
	}
	
	/// <summary>
	/// Does nothing when the card info is missing or the card has reached its grade's cap.
	/// Otherwise it prefers an item: the first owned item with the leadership item code opens the
	/// item popup with that item's remaining count. Without such an item, it opens the gold popup
	/// if the player can afford the grade's cost, or else the gold-charging popup.
	/// </summary>
	void DevLeaderShipButtonDown()
	{
		GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(ManagerID);
		if(info != null)
		{
			if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_NORMAL && info.activeSkillCount == 1)
			{
				return;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_1G && info.activeSkillCount == 2)
			{
				return;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_2G && info.activeSkillCount == 3)
			{
				return;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_3G && info.activeSkillCount == 3)
			{
				return;
			}
		}
		else
		{
			return;
		}
		
		foreach(GameManager.ItemCardInfo itemInfo in GameManager.Instance.myAllItemCardList)
		{
			if(itemInfo.itemCard.GetItemCode() == UseItemPopup.LeaderShipDevItemCode)
			{
				TeamManagingMain.Instance.OpenUseItemPopup(true);
				TeamManagingMain.Instance.UseItemPopupScript.OpenLeaderShipDev(ManagerID, itemInfo.remainCount);
				return;
			}
		}

		// info is non-null here, because the null case returned above.
		if(TeamManagingMain.Instance.GetLeaderShipDevGoldCost(info.tableOriginCardInfo.grade) <= GameManager.Instance.myGold.v)
		{
			TeamManagingMain.Instance.OpenUseGoldPopup(true);
			TeamManagingMain.Instance.UseGoldPopupScript.OpenLeaderShipDev(info.tableOriginCardInfo.grade);
		}
		else
		{
			TeamManagingMain.Instance.OpenChargeGoldPopup();
		}
	}
	
	/// <summary>
	/// Index 0 places the check mark 80 units right of formation panel 1; any other index places it
	/// beside panel 2.
	/// </summary>
	public void SetSelectionCheckFormation(int formationIndex)
	{		
		SelectionCheck_Panel.gameObject.SetActive(true);
		
		if(formationIndex == 0)
		{
			SelectionCheck_Panel.transform.localPosition = new Vector3(Formation1_Panel.transform.localPosition.x + 80f, SelectionCheck_Panel.transform.localPosition.y, SelectionCheck_Panel.transform.localPosition.z);
		}
		else
		{
			SelectionCheck_Panel.transform.localPosition = new Vector3(Formation2_Panel.transform.localPosition.x + 80f, SelectionCheck_Panel.transform.localPosition.y, SelectionCheck_Panel.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Ignored outside the manager slot. For example, when ChangeFormationIndex is 1, clicking
	/// formation 1 sets the change flag; when it is already 0, the flag is cleared.
	/// </summary>
	void Formation1Click()
	{			
		if(SlotIndex != (int)TeamManagingMain.POSITION.MANAGER)
		{
			return;
		}
		
		SelectionBoarder_Panel.gameObject.SetActive(true);
		SelectionBoarder_Panel.transform.localPosition = new Vector3(Formation1_Panel.transform.localPosition.x, SelectionBoarder_Panel.transform.localPosition.y, SelectionBoarder_Panel.transform.localPosition.z);
		SelectionCheck_Panel.transform.localPosition = new Vector3(Formation1_Panel.transform.localPosition.x + 80f, SelectionCheck_Panel.transform.localPosition.y, SelectionCheck_Panel.transform.localPosition.z);
		
		if(TeamManagingMain.Instance.ChangeFormationIndex != 0)
			bFormationIndexChanged = true;
		else
			bFormationIndexChanged = false;
		
		// Only records the choice in TeamManagingMain; CloseProcess applies it to the deck.
		TeamManagingMain.Instance.ChangeFormation = SelectedFormation[0];
		TeamManagingMain.Instance.ChangeFormationIndex = 0;
	}
	
	void Formation2Click()
	{
		if(SlotIndex != (int)TeamManagingMain.POSITION.MANAGER)
		{
			return;
		}
		
		SelectionBoarder_Panel.gameObject.SetActive(true);
		SelectionBoarder_Panel.transform.localPosition = new Vector3(Formation2_Panel.transform.localPosition.x, SelectionBoarder_Panel.transform.localPosition.y, SelectionBoarder_Panel.transform.localPosition.z);		
		SelectionCheck_Panel.transform.localPosition = new Vector3(Formation2_Panel.transform.localPosition.x + 80f, SelectionCheck_Panel.transform.localPosition.y, SelectionCheck_Panel.transform.localPosition.z);
		
		if(TeamManagingMain.Instance.ChangeFormationIndex != 1)
			bFormationIndexChanged = true;
		else
			bFormationIndexChanged = false;			
		
		TeamManagingMain.Instance.ChangeFormation = SelectedFormation[1];
		TeamManagingMain.Instance.ChangeFormationIndex = 1;
	}
	
	/// <summary>
	/// Sets the deck's formation index first, then repositions the cards and slot data for the
	/// formation code, and finally refreshes mission progress.
	/// </summary>
	public void UpdateSelectionPlayerFormation()
	{
		TeamManagingMain.Instance.SelectionPlayerScript.ChangeCurrentPlayerDeckFormation(TeamManagingMain.Instance.ChangeFormationIndex);
		TeamManagingMain.Instance.SelectionPlayerScript.SetPlayerCardOnPosition(TeamManagingMain.Instance.ChangeFormation, true);
		TeamManagingMain.Instance.SelectionPlayerScript.SetSlotPositionData(TeamManagingMain.Instance.ChangeFormation);
		MissionManager.Instance.ChangeFormation();	//미션 수행 상황 갱신.
	}

	/// <summary>
	/// Shows skill 1's text and moves the arrow under button 0. The message sprite is always hidden
	/// for skill 1.
	/// </summary>
	void ManagerSkillt1ButtonDown()
	{	
		FormationExplain_Panel.gameObject.SetActive(true);	
		FormationExplain_Label.text = SkillExplain[0];		
		FormationExplainArrow_Sprite.transform.localPosition = new Vector3(ManagerSkill_Button[0].transform.localPosition.x, FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z);
		Message_Sprite.gameObject.SetActive(false);		
	}
	
	/// <summary>
	/// Shows the "next skill" message when only one skill is active; otherwise the message is
	/// hidden.
	/// </summary>
	void ManagerSkillt2ButtonDown()
	{
		FormationExplain_Panel.gameObject.SetActive(true);	
		FormationExplain_Label.text = SkillExplain[1];
		FormationExplainArrow_Sprite.transform.localPosition = new Vector3(ManagerSkill_Button[1].transform.localPosition.x, FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z);
		
		if(ActiveSkillCount == 1)
		{
			Message_Sprite.gameObject.SetActive(true);
			Message_Sprite.spriteName = "NEW_Popup_Alam_Message02";
			Message_Sprite.MakePixelPerfect();
		}
		else
		{
			Message_Sprite.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows message 01 with one active skill and message 02 with two, and hides the message at
	/// SKILL_03_COUNT. Any other count leaves the message as it was.
	/// </summary>
	void ManagerSkillt3ButtonDown()
	{
		FormationExplain_Panel.gameObject.SetActive(true);	
		FormationExplain_Label.text = SkillExplain[2];
		FormationExplainArrow_Sprite.transform.localPosition = new Vector3(ManagerSkill_Button[2].transform.localPosition.x, FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z);
		
		if(ActiveSkillCount == 1)
		{
			Message_Sprite.gameObject.SetActive(true);
			Message_Sprite.spriteName = "NEW_Popup_Alam_Message01";
			Message_Sprite.MakePixelPerfect();
		}
		else if(ActiveSkillCount == 2)
		{
			Message_Sprite.gameObject.SetActive(true);
			Message_Sprite.spriteName = "NEW_Popup_Alam_Message02";
			Message_Sprite.MakePixelPerfect();
		}
		else if(ActiveSkillCount == (int)ManagerCardInfoTable.SKILL.SKILL_03_COUNT)
		{
			Message_Sprite.gameObject.SetActive(false);
		}
	}
	
	void InformationButtonDown()
	{
		InfomationTabButton_Sprite.spriteName = "tab_b_on2";
		TotalRecordTabButton_Sprite.spriteName = "tab_b_off2";
		ManagerEffect_Panel.gameObject.SetActive(false);
		ManagerInfo_Panel.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// While a tutorial runs, the tab switch goes ahead only if the tutorial accepts the step. The
	/// tab then shows the set-deck effects, emblems and master bonus for the card.
	/// </summary>
	void TotalWinButtonDown()
	{
		if(TutorialManager.Instance.isRunning())
		{
			if (!TutorialManager.Instance.Progress(false))
			{
				return ;
			}
		}
		
		InfomationTabButton_Sprite.spriteName = "tab_b_off2";
		TotalRecordTabButton_Sprite.spriteName = "tab_b_on2";
		ManagerEffect_Panel.gameObject.SetActive(true);
		ManagerInfo_Panel.gameObject.SetActive(false);
				
		int width;
		
		foreach(KeyValuePair<int,object> pair in GameManager.Instance.SetDeckTableMap)
		{
			GameManager.SetDeckTable setDeckTable = (pair.Value) as GameManager.SetDeckTable;
			
			if(setDeckTable.set_code == ClubSetDeckCode)
			{
				ManagerEffectClubSetDeck_Label.text = setDeckTable.set_effect_explain;
                                
        		// Narrows the label scale as the text grows: more than 24 characters gives width
        		// 15, 15 to 24 gives 20, and fewer than 15 gives 23, with height 23 in every case.
        		// For example, 20 characters gives width 20. With no matching set_code, the label
        		// keeps its previous text.
        		if( ManagerEffectClubSetDeck_Label.text.Length > 24 )
        		{
        			width = 15;
        			ManagerEffectClubSetDeck_Label.transform.localScale = new Vector3(width, 23f, 1f);
	        	}
    	    	else if( 15 <= ManagerEffectClubSetDeck_Label.text.Length && ManagerEffectClubSetDeck_Label.text.Length <= 24 )
        		{
    				width= 20;
	        		ManagerEffectClubSetDeck_Label.transform.localScale = new Vector3(width, 23f, 1f);
    			}
    			else
    			{
    				width= 23;
					ManagerEffectClubSetDeck_Label.transform.localScale = new Vector3(width, 23f, 1f);
    			}
    			
    			ManagerEffectClubSetDeckTitle_Label.text = setDeckTable.set_name;
    			
    			break;
			}
		}
		
		// Runs the same search and width rule for the nation set deck.
		foreach(KeyValuePair<int,object> pair in GameManager.Instance.SetDeckTableMap)
		{
			GameManager.SetDeckTable setDeckTable = (pair.Value) as GameManager.SetDeckTable;
			
			if(setDeckTable.set_code == NationSetDeckCode)
			{
				ManagerEffectNationSetDeck_Label.text = setDeckTable.set_effect_explain;
				
				if( ManagerEffectNationSetDeck_Label.text.Length > 24 )
        		{
					width = 15;        			
					ManagerEffectNationSetDeck_Label.transform.localScale = new Vector3(width, 23f, 1f);
	        	}
    	    	else if( 15 <= ManagerEffectNationSetDeck_Label.text.Length && ManagerEffectNationSetDeck_Label.text.Length <= 24 )
        		{
        			width= 20;
	        		ManagerEffectNationSetDeck_Label.transform.localScale = new Vector3(width, 23f, 1f);
    			}
    			else
    			{
    				width= 23;
					ManagerEffectNationSetDeck_Label.transform.localScale = new Vector3(width, 23f, 1f);
    			}
    			
    			ManagerEffectNationSetDeckTitle_Label.text = setDeckTable.set_name;
    			
    			break;
			}
		}
		
		SetEmlemData();
				
		GameManager.ManagerCardTable data = GameManager.Instance.GetManagerTableData(ManagerCode);
		if(data != null)
		{
			ManagerEffectExplain_Label.text = data.master_bonus_explain;
		}
	}
	
	/// <summary>
	/// Unlocking is always local. Locking a 3G-or-higher card that is not yet in the immediate-save
	/// set sends a server request, and the visuals wait for LockButtonDownResult. Every other lock
	/// is applied locally at once.
	/// </summary>
	void LockButtonDown()
	{
		if(TeamManagingMain.Instance.IsCardLock(ManagerID))
		{
			TeamManagingMain.Instance.ReleaseCardLock(ManagerID);
			
			if(ManagerCard != null)
			{
				CardBase cardBase = ManagerCard.GetComponent<CardBase>();
				if(cardBase != null)
				{
					cardBase.ShowLock(false);
				}
			}
			
			UpdateLockButtonSpriteState();
			TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardLock(ManagerID);
		}
		else
		{			
			GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(ManagerID);
			
			if(managerInfo != null)
			{
				if(managerInfo.tableOriginCardInfo.grade >= (int)ManagerCardInfoTable.CARD_GRADE.CARD_3G && TeamManagingMain.Instance.IsImmediatelySaveCardLock(ManagerID) == false)
				{
					List<long> addLockPlayerID = new List<long>();
					List<long>	removeLockPlayerID = new List<long>();					
					addLockPlayerID.Add(ManagerID);					
					
					NetManager.Instance.SavePlayerCardLockRequest(LockButtonDownResult ,addLockPlayerID, removeLockPlayerID);
					TeamManagingMain.Instance.WaitServerRecv("SavePlayerCardLockRequest");
				}
				else
				{
					TeamManagingMain.Instance.SetCardLock(ManagerID);
					
					if(ManagerCard != null)
					{
						CardBase cardBase = ManagerCard.GetComponent<CardBase>();
						if(cardBase != null)
						{
							cardBase.ShowLock(true);
						}
					}
					
					UpdateLockButtonSpriteState();
					TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardLock(ManagerID);
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only on success: it applies the lock and visuals, adds the id to the immediate-save set
	/// so later locks skip the request, and completes the wait that LockButtonDown opened.
	/// </summary>
	void LockButtonDownResult(bool bSuccess, int retValue)
	{
		if(bSuccess)
		{
			TeamManagingMain.Instance.SetCardLock(ManagerID);
			
			CardBase cardBase = ManagerCard.GetComponent<CardBase>();
			if(cardBase != null)
			{
				cardBase.ShowLock(true);
			}
			
			UpdateLockButtonSpriteState();
			TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardLock(ManagerID);			
			TeamManagingMain.Instance.AddImmediatelySaveCardLock(ManagerID);
			
			TeamManagingMain.Instance.CompleteServerRecv("SavePlayerCardLockRequest");
		}
	}
	
	/// <summary>
	/// The sprite names the available action, so a locked card shows the unlock button.
	/// </summary>
	void UpdateLockButtonSpriteState()
	{
		if(TeamManagingMain.Instance.IsCardLock(ManagerID))
		{
			LockButtonBackground_Sprite.spriteName = "TeamManager_UnLock_Button";
		}
		else
		{
			LockButtonBackground_Sprite.spriteName = "TeamManager_Lock_Button";
		}
	}
	
	/// <summary>
	/// Uses the same null and cap guards as the button. A code of 0 means gold and sends only when
	/// the player can afford the cost. The leadership item code always sends, and any other code
	/// sends nothing. The code is stored first so that the result handler knows how the development
	/// was paid.
	/// </summary>
	public void UpdatePotentialRequest(int itemCardCode = 0)
	{
		GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(ManagerID);
		
		if(info != null)
		{
			if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_NORMAL && info.activeSkillCount == 1)
			{
				return;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_1G && info.activeSkillCount == 2)
			{
				return;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_2G && info.activeSkillCount == 3)
			{
				return;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_3G && info.activeSkillCount == 3)
			{
				return;
			}
		}
		else
		{
			return;
		}
		
		LeaderShipDevItemCode = itemCardCode;
		
		if(itemCardCode == 0)
		{
			if(TeamManagingMain.Instance.GetLeaderShipDevGoldCost(info.tableOriginCardInfo.grade) <= GameManager.Instance.myGold.v)
			{
				// The wait name must match the CompleteServerRecv call in UpdatePorentialResult.
				TeamManagingMain.Instance.WaitServerRecv("WebReqUpdatePotential");
				
				NetManager.Instance.UpdatePotentialRequest(UpdatePorentialResult, ManagerID, ManagerCode, SlotIndex, LeaderShipDevItemCode, 2, ActiveSkillCount,
					TeamManagingMain.Instance.GetChangeDataResultTeamPower(), true,
					TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex()
					);
			}			
		}
		else if(itemCardCode == UseItemPopup.LeaderShipDevItemCode)
		{
			TeamManagingMain.Instance.WaitServerRecv("WebReqUpdatePotential");
			NetManager.Instance.UpdatePotentialRequest(UpdatePorentialResult, ManagerID, ManagerCode, SlotIndex, LeaderShipDevItemCode, 2, ActiveSkillCount,
				TeamManagingMain.Instance.GetChangeDataResultTeamPower(), true,
				TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex()
				);
		}
	}
	
	/// <summary>
	/// Enables a button and plain text for each active skill, and prefixes the rest with NGUI red
	/// color tags. It requires activeSkillCount to be at most 3, the size of the button and text
	/// arrays.
	/// </summary>
	void SetLeaderShipDevResult()
	{
		GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(ManagerID);
		
		if(info != null)
		{						
			int i;
			
			for(i = 0; i < info.activeSkillCount; i++)
			{
				ManagerSkill_Button[i].isEnabled = true;
				SkillExplain[i] = info.tableOriginCardInfo.skill_explain[i];
			}
			
			for(int k = i; k < 3;k++)
			{
				SkillExplain[k] = "[FF0000][지도력개발필요][-]  " + info.tableOriginCardInfo.skill_explain[k];
			}
			
						
			if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_NORMAL && info.activeSkillCount == 1)
			{
				DevLeaderShip_Button.isEnabled = false;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_1G && info.activeSkillCount == 2)
			{
				DevLeaderShip_Button.isEnabled = false;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_2G && info.activeSkillCount == 3)
			{
				DevLeaderShip_Button.isEnabled = false;
			}
			else if(info.tableOriginCardInfo.grade == (int)ManagerCardInfoTable.CARD_GRADE.CARD_3G && info.activeSkillCount == 3)
			{
				DevLeaderShip_Button.isEnabled = false;
			}
			else
			{
				DevLeaderShip_Button.isEnabled = true;
			}
			
			// Deducts the used item from the local inventory after a success, then clears the code
			// so a later result cannot deduct it again.
			if(LeaderShipDevItemCode == UseItemPopup.LeaderShipDevItemCode)
			{
				GameManager.Instance.DeleteMyItemCard(LeaderShipDevItemCode, 1);// 아이템 사용
				LeaderShipDevItemCode = 0; // 아이템 사용이 성공시 필요		
			}
			
			// Points the explanation at the newest active skill; for example, a count of 2 shows
			// SkillExplain[1].
			if(1 <= info.activeSkillCount && info.activeSkillCount <= 3)
			{
				FormationExplain_Label.text = SkillExplain[info.activeSkillCount - 1];	
			}	
			
			if(info.activeSkillCount > (int)ManagerCardInfoTable.SKILL.SKILL_03_COUNT)
				ActiveSkillCount = (int)ManagerCardInfoTable.SKILL.SKILL_03_COUNT;
			else
				ActiveSkillCount = info.activeSkillCount;
				
			UpdateLeaderShipButtonState(ActiveSkillCount);
		}
		
		// Ends the development cycle that UpdatePorentialResult opened by hiding the loading
		// panel.
		bUpdatePorentialResultSuccesss = false;
		LeaderShipDevLoading_Panel.gameObject.SetActive(false);
	}	

	/// <summary>
	/// A failed result changes nothing here. On success it logs the gold spent (0 when an item
	/// paid, else the grade's cost) and the new skill count, then closes the server wait and starts
	/// the bar fill and effect. It also refreshes the top bar and the team power.
	/// </summary>
	void UpdatePorentialResult(bool bSuccess, int resultValue)
	{
		if(bSuccess)
		{
			int gold = -1;
			int inkValue = 0;
			GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(ManagerID);
			if(info != null)
			{
				if(LeaderShipDevItemCode == UseItemPopup.LeaderShipDevItemCode)
				{
					gold = 0;
				}
				else
				{
					gold = TeamManagingMain.Instance.GetLeaderShipDevGoldCost(info.tableOriginCardInfo.grade);
				}
				
				inkValue = info.activeSkillCount;
			}						
			
			FenretoLogManager.Instance.LeaderShipDev(ManagerID, LeaderShipDevItemCode, gold, inkValue);					
			
			TeamManagingMain.Instance.CompleteServerRecv("WebReqUpdatePotential");
			
			bStartLoadingBarFill = true;	
			LeaderShipDevLoading_Panel.gameObject.SetActive(true);
			bUpdatePorentialResultSuccesss = bSuccess;
			
			PlayLeaderShipDevEffect();
			TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
			TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();
		}
	}
	
	/// <summary>
	/// Shows the bar effect and restarts the looping animation state; Update drives the fill while
	/// it plays.
	/// </summary>
	void PlayLeaderShipDevEffect()
	{
		LoadingBar_Panel_EF.SetActive(true);		

		Animator animator = LoadingBar_Panel.GetComponent<Animator>();
		if(animator != null)
		{				
			animator.StopPlayback();
			animator.Play("LoadingBar_Panel_Looping_EF");
		}
	}
	
	/// <summary>
	/// Switches the bar animation to its success state once the fill completes.
	/// </summary>
	void StopLeaderShipDevEffect()
	{
		Animator animator = LoadingBar_Panel.GetComponent<Animator>();
		if(animator != null)
		{
			animator.Play("LoadingBar_Panel_Success_EF");
		}
	}
	
	/// <summary>
	/// After the delay, applies the new skill state, plays the button effect for the updated count,
	/// hides the bar effect and empties the bar for the next run.
	/// </summary>
	IEnumerator EndLeaderShipDevEffect(float delayTime)
    {
		yield return new WaitForSeconds(delayTime); 

		SetLeaderShipDevResult();
		PlayLeaderShipDevButtonEffect(ActiveSkillCount);
		LoadingBar_Panel_EF.SetActive(false);		
		LoadingBar_Sprite.fillAmount = 0f;
    }

	/// <summary>
	/// A count of 2 plays the Panel01 animation and SKILL_03_COUNT plays Panel02. Any other count
	/// plays nothing, though the effect object is still turned on.
	/// </summary>
	void PlayLeaderShipDevButtonEffect(int devcount)
	{
		ManagerSkillButton_Panel_EF.SetActive(true);		
		Animator animator = ManagerSkillButton_Panel_EF.GetComponent<Animator>();
		
		if(animator != null)
		{
			animator.gameObject.SetActive(true);
			animator.StopPlayback();
			
			if(devcount == 2)
			{
				animator.Play("ManagerSkillButton_Panel01_EF");
			}
			else if(devcount == (int)ManagerCardInfoTable.SKILL.SKILL_03_COUNT)
			{
				animator.Play("ManagerSkillButton_Panel02_EF");
			}
		}
	}
	
	/// <summary>
	/// Acts only for the manager slot: it applies a pending formation change, clears the flag,
	/// refreshes the formation text and position emotions, and resets ManagerID to 0.
	/// </summary>
	public void CloseProcess()
	{
		if(SlotIndex != (int)TeamManagingMain.POSITION.MANAGER)
		{
			return;
		}
		
		if(bFormationIndexChanged)
		{
			UpdateSelectionPlayerFormation();
		}	
		
		bFormationIndexChanged = false;
		
		TeamManagingMain.Instance.UpdateFormationTextInSelectionPlayer();
		TeamManagingMain.Instance.SelectionPlayerScript.UpdatePositionMatchingEmotion();

		ManagerID = 0;
	}
}
