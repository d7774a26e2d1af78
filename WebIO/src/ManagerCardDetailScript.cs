/*
 * Shows the detail panel for one manager card: a card preview, an information tab with formations
 * and three skill explanations, a record tab with club and nation set bonuses, and buttons for
 * locking, swapping and leadership development. Each entry point (Initialize or either
 * Initialize_WideUseCard) first calls LoadPrefab and ResetProcess, then fills the per-card fields
 * that later button handlers read. These fields are SlotIndex, ManagerID, ManagerCode, the
 * set-deck codes, SkillExplain and ActiveSkillCount. Leadership development runs as a chain of
 * callbacks: cost popup, ClickChargeBasicOK, UpdateData, then UpdatePorentialResult. Locking may
 * go through a server request answered by LockButtonDownResult.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerCardDetailScript : MonoBehaviour 
{
	/// <summary>
	/// Card preview created once by LoadPrefab and reused by every later Initialize call.
	/// </summary>
	GameObject obj_managerCrad = null;
	CardBaseGlobal ManagerCard = null;
	/// <summary>
	/// Created on first use by Click_PlayerGetPlaceInformation; ResetProcess and the code-based
	/// initializer close it so it does not outlive the card it was opened for.
	/// </summary>
	PlayerGetPlaceInfomationPopup playerGetPlacePopup = null;

	public GameObject CardBaseObject = null;
	public GameObject obj_Parent_PlayerInfo = null;
	public GameObject obj_Parent_Career = null;
	public GameObject SelectionBoarder_Panel = null;
	public GameObject SelectionCheck_Panel = null;
	public GameObject FormationExplainArrow_Sprite = null;
	public GameObject FormationExplain_Panel = null;
	public GameObject[] ManagerSkillButton_Background = null;
	public GameObject obj_BottomBtn_Base = null;
	public GameObject[] obj_Balloon = null;
	public GameObject obj_HowToGet = null;

	public UILabel Nation_Label = null;
	public UILabel ClubName_Label = null;
	public UILabel FormationExplain_Label = null;
	public UIButton[] ManagerSkill_Button;
	public UILabel ManagerSkill1Button_Label = null;
	public UILabel ManagerSkill2Button_Label = null;
	public UILabel ManagerSkill3Button_Label = null;
	public UILabel lb_time = null;
	public UISprite InfomationTabButton_Sprite = null;
	public UISprite TotalRecordTabButton_Sprite = null;
	public UIButton DevLeaderShip_Button = null;
	public UIButton ManagerChange_Button = null;
	public UIButton Lock_Button = null;
	public UISprite[] LockButtonBackground_Sprite;
	public GameObject Formation1_Panel = null;
	public GameObject Formation2_Panel = null;
	public UISprite Formation1_Sprite = null;	
	public UISprite Formation2_Sprite = null;
	public UILabel Formation1_Label = null;
	public UILabel Formation2_Label = null;
	public UILabel[] lb_nationEffect = null;
	public UILabel[] lb_clubEffect = null;
	public UILabel ManagerEffectExplain_Label = null;
	public UILabel ManagerEffectNationSetDeckTitle_Label = null;
	public UILabel ManagerEffectClubSetDeckTitle_Label = null;
	public UISprite[] ManagerEffectNationEmblem_Sprite;
    public UISprite[] ManagerEffectClubEmblem_Sprite;

	/// <summary>
	/// Stays -1 until Initialize sets it. Slot 11 is the one value that enables formation
	/// selection, pending-formation commits in ResetProcess and the visible selection check.
	/// </summary>
	private int SlotIndex = -1;
	private bool bFormation2Activate = false;
	/// <summary>
	/// Set by Formation1Click/Formation2Click when the chosen index differs from TeamManagingMain's
	/// current one; ResetProcess consumes it and then clears it.
	/// </summary>
	private bool bFormationIndexChanged = false;
	private int ClubSetDeckCode = 0;
	private int NationSetDeckCode = 0;
	/// <summary>
	/// Explanation text per skill slot, shown by the skill buttons; entries not rewritten by the
	/// current card keep the previous card's text.
	/// </summary>
	private string[] SkillExplain = new string[3];
	/// <summary>
	/// Raw formation codes (e.g. 442, 4231) for formation 1 and 2; index 1 is only rewritten for
	/// cards whose grade is above 0.
	/// </summary>
	private int[] SelectedFormation = new int[2];
	private long ManagerID = 0;
	private int ManagerCode = 0;
	private int LeaderShipDevItemCode = 0;
	/// <summary>
	/// Clamped to 0..3 so it can index the three skill slots; drives balloon, background and
	/// development button state.
	/// </summary>
	private int ActiveSkillCount = 0;
	/// <summary>
	/// Only affects the depth at which the acquisition popup is placed.
	/// </summary>
	private bool IsWideUse = false;

	public UISprite Message_Sprite = null;
	public UIPanel LoadingBar_Panel = null;
	public UIPanel LeaderShipDevLoading_Panel = null;
	public UISprite LoadingBar_Sprite = null;
	
	private GameObject ManagerSkillButton_Panel_EF = null;
	private GameObject LoadingBar_Panel_EF = null;
	public Animator eff_ManagerSkill;
	
		
	public int GetManagerCode
	{
		get{return ManagerCode;}
	}

	/// <summary>
	/// Opens the panel for an owned card placed in a deck slot. ResetProcess runs before SlotIndex
	/// and ManagerID are assigned, so it acts on the previous card's slot and its zeroing of
	/// ManagerID cannot clobber the new one. IsTimer hides the bottom button bar.
	/// </summary>
	public void Initialize( long managerID, int slotIndex, bool IsTimer = false )
	{
		LoadPrefab();
		ResetProcess();

		ManagerID = managerID;

		int selectedFormation = 0;

		GameManager.ManagerInfo data = GameManager.Instance.GetMyManagerCardInfo( ManagerID );
		if( data != null )
		{
			ManagerCode = data.tableOriginCardInfo.index;
			// Button 0 is never toggled here. Grade 0 shows one skill button, grade 1 shows two,
			// grade 2 and any other value show all three.
			switch( data.tableOriginCardInfo.grade )
			{
			case 0:
				ManagerSkill_Button[1].gameObject.SetActive( false );
				ManagerSkill_Button[2].gameObject.SetActive( false );
				break;
			case 1:
				ManagerSkill_Button[1].gameObject.SetActive( true );
				ManagerSkill_Button[2].gameObject.SetActive( false );
				break;
			case 2:
				ManagerSkill_Button[1].gameObject.SetActive( true );
				ManagerSkill_Button[2].gameObject.SetActive( true );
				break;
			default:
				ManagerSkill_Button[1].gameObject.SetActive( true );
				ManagerSkill_Button[2].gameObject.SetActive( true );
				break;
			}
			
			ClubSetDeckCode = data.tableOriginCardInfo.club_set_code;
			NationSetDeckCode = data.tableOriginCardInfo.nation_set_code;
			

			SetCardData( managerID );
			SetInformationTabData( data );

			SlotIndex = slotIndex;

			// data.activeSkillCount can exceed 3, e.g. 5 becomes 3, keeping ActiveSkillCount
			// usable as a skill index.
			if( data.activeSkillCount > 3 )
				ActiveSkillCount = 3;
			else
				ActiveSkillCount = data.activeSkillCount;

			UpdateLeaderShipButtonState( ActiveSkillCount );
			
			// 지도력 신청개발 불가능
			if( data.tableOriginCardInfo.grade == 0 && ActiveSkillCount == 1 )
			{
				DevLeaderShip_Button.isEnabled = false;
				DevLeaderShip_Button.gameObject.SetActive( false );
			}
			else if( data.tableOriginCardInfo.grade == 1 && ActiveSkillCount == 2 )
			{
				DevLeaderShip_Button.isEnabled = false;
				DevLeaderShip_Button.gameObject.SetActive( false );
			}
            // 별++ 매니저카드도 지도력을 개발 할 수 있도록
            else if (data.tableOriginCardInfo.grade > 2 && ActiveSkillCount == 3)
            {
                DevLeaderShip_Button.isEnabled = false;
                DevLeaderShip_Button.gameObject.SetActive( false );
            }
            else
			{
				DevLeaderShip_Button.isEnabled = true;
				DevLeaderShip_Button.gameObject.SetActive( true );
			}
			
			
			// 완성된 지도력이면 Disable
			if( DevLeaderShip_Button.isEnabled == false) {
				// Overrides the development time written by SetInformationTabData, so a finished
				// card reads zero days.
				lb_time.text = StringUtil.MakeTimeString_Day( 0 );
			}
			
			// A card with IsPotential set keeps the button visible but not clickable.
			if( data.IsPotential == true )
			{
				DevLeaderShip_Button.isEnabled = false;
			}

			// The formation to mark comes from the deck currently open in the selection screen,
			// not from the card itself.
			int BookMarkSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex;
			selectedFormation = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[BookMarkSlotIndex].nFormationIndex;
			// Grade 0 cards have only formation 1 (bFormation2Activate is false), so a stored
			// index 1 is reduced to 0 to avoid marking a hidden panel.
			if(0 == data.tableOriginCardInfo.grade && 0 < selectedFormation) {
				selectedFormation = 0;
			}
		}

		// SetSelectionCheckFormation always shows the check mark; the next lines hide what is not
		// relevant for this slot.
		SetSelectionCheckFormation( selectedFormation );
		SelectionBoarder_Panel.SetActive( false );
		FormationExplain_Panel.SetActive( false );

		// Outside slot 11 the formations are informational only, so the check mark is hidden
		// again.
		if(SlotIndex != 11) {
			SelectionCheck_Panel.SetActive( false );
		}
		// Default view after opening: skill 1's explanation on the information tab.
		ManagerSkillt1ButtonDown();
		InformationButtonDown();

		// The lock button is only switched on here, in the team managing scene; it is not switched
		// off elsewhere in these methods.
		if( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
			Lock_Button.gameObject.SetActive( true );

		if( ManagerCard != null)
		{
			// Outside team managing the preview always shows unlocked, since TeamManagingMain's
			// lock list is only consulted in that scene.
			if( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
				IsCardLock( TeamManagingMain.Instance.IsCardLock( managerID ) );
			else
				IsCardLock( false );
			UpdateLockButtonSpriteState();
		}

		SetEmlemData();

		if(IsTimer == true) {
			obj_BottomBtn_Base.SetActive(false);
		}
		else {
			obj_BottomBtn_Base.SetActive(true);
		}

		// Panel_CardEffect_ManagerSkill Off!!
		eff_ManagerSkill.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Opens an owned card without deck context: SlotIndex is left as it was, the lock button,
	/// formation check and bottom bar are not touched, and IsWideUse stays false so the acquisition
	/// popup uses the owned-card depth.
	/// </summary>
	public void Initialize_WideUseCard( long managerID )
	{
		LoadPrefab();

		ResetProcess();
		
		ManagerID = managerID;
		IsWideUse = false;

		GameManager.ManagerInfo data = GameManager.Instance.GetMyManagerCardInfo( ManagerID );
		if(data != null) 
		{
            ManagerCode = data.tableOriginCardInfo.index;
			switch( data.tableOriginCardInfo.grade )
			{
			case 0:
				ManagerSkill_Button[1].gameObject.SetActive( false );
				ManagerSkill_Button[2].gameObject.SetActive( false );
				break;
			case 1:
				ManagerSkill_Button[1].gameObject.SetActive( true );
				ManagerSkill_Button[2].gameObject.SetActive( false );
				break;
			case 2:
				ManagerSkill_Button[1].gameObject.SetActive( true );
				ManagerSkill_Button[2].gameObject.SetActive( true );
				break;
            // 별++ 매니저카드도 지도력을 개발 할 수 있도록
            default:
                ManagerSkill_Button[1].gameObject.SetActive(true);
                ManagerSkill_Button[2].gameObject.SetActive(true);
                break;
            }
			
			ClubSetDeckCode = data.tableOriginCardInfo.club_set_code;
			NationSetDeckCode = data.tableOriginCardInfo.nation_set_code;

			SetCardData( managerID );
			SetInformationTabData( data );

			if( data.activeSkillCount > 3 )
				ActiveSkillCount = 3;
			else
				ActiveSkillCount = data.activeSkillCount;


			UpdateLeaderShipButtonState( ActiveSkillCount );

		}


		ManagerSkillt1ButtonDown();
		InformationButtonDown();

		SetEmlemData();

	}

	/// <summary>
	/// Opens a card by table code rather than by owned ID, so there is no development time, lock or
	/// owned-card state; IsWideUse becomes true, which moves the acquisition popup to z -50.
	/// </summary>
	public void Initialize_WideUseCard( int code )
	{
		LoadPrefab();

		ResetProcess();

		IsWideUse = true;
		
		GameManager.ManagerCardTable table = GameManager.Instance.GetManagerTableData(code);
		if( table != null )
		{
            ManagerCode = table.index;
			switch( table.grade )
			{
			case 0:
				ManagerSkill_Button[1].gameObject.SetActive( false );
				ManagerSkill_Button[2].gameObject.SetActive( false );
				break;
			case 1:
				ManagerSkill_Button[1].gameObject.SetActive( true );
				ManagerSkill_Button[2].gameObject.SetActive( false );
				break;
			case 2:
				ManagerSkill_Button[1].gameObject.SetActive( true );
				ManagerSkill_Button[2].gameObject.SetActive( true );
				break;
            // 별++ 매니저카드도 지도력을 개발 할 수 있도록
            default:
                ManagerSkill_Button[1].gameObject.SetActive(true);
                ManagerSkill_Button[2].gameObject.SetActive(true);
                break;
            }
			
			ClubSetDeckCode = table.club_set_code;
			NationSetDeckCode = table.nation_set_code;

			// The int overload makes the preview from the table code, unlike the long overload
			// used for owned IDs.
			SetCardData( code );
			SetInformationTabData( table );

			// Counts skills up to the first empty slot. For skill types {5, 0, 7}
			// the loop stops at index 1 with a count of 1. The count starts from zero
			// here.
			ActiveSkillCount = 0;
			for(int i = 0; i < 3; i++)
			{
				if(table.skill_type[i] == 0)
					break;
				ActiveSkillCount ++;
			}
		}

		ManagerSkillt1ButtonDown();
		InformationButtonDown();

		SetEmlemData();

		// Closes any acquisition popup left open for the previous card, since it was initialized
		// with that card's table.
		if( playerGetPlacePopup != null )
			playerGetPlacePopup.Click_Close();
	}

	/// <summary>
	/// Instantiates the card prefab only while ManagerCard is null, so repeated Initialize calls
	/// reuse one preview object.
	/// </summary>
	private void LoadPrefab()
	{
		if( ManagerCard == null )
		{
			GameObject playerCard = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
			obj_managerCrad = GameObject.Instantiate( playerCard ) as GameObject;
			// Assigning parent keeps the world transform, so the local position, scale and
			// rotation are reset afterwards to sit at the anchor at 65 percent size.
			obj_managerCrad.transform.parent = CardBaseObject.transform;
			obj_managerCrad.transform.localPosition = Vector3.zero;
			obj_managerCrad.transform.localScale = new Vector3(0.65f, 0.65f, 1);
			obj_managerCrad.transform.localRotation = Quaternion.identity;
			ManagerCard = obj_managerCrad.GetComponent<CardBaseGlobal>();
		}
	}
	
	/// <summary>
	/// Switches to the information tab, stopping any skill completion animation and showing the
	/// acquisition button that the record tab hides.
	/// </summary>
	private void InformationButtonDown()
	{
		if( eff_ManagerSkill )
			eff_ManagerSkill.gameObject.SetActive(false);

		obj_Parent_PlayerInfo.SetActive( true );
		obj_Parent_Career.SetActive( false );

		InfomationTabButton_Sprite.spriteName = "Info_but_tap_click";
		TotalRecordTabButton_Sprite.spriteName = "Info_but_tap_disabled";

		obj_HowToGet.SetActive( true );
	}
	
	/// <summary>
	/// Switches to the record tab and fills it. While a tutorial is running, the click is ignored
	/// unless the tutorial accepts the step.
	/// </summary>
	private void TotalWinButtonDown()
	{
		if(TutorialManager.Instance.isRunning() && !TutorialManager.Instance.Progress(false))
			return;

		if( eff_ManagerSkill )
			eff_ManagerSkill.gameObject.SetActive(false);
	
		obj_Parent_PlayerInfo.SetActive( false );
		obj_Parent_Career.SetActive( true );
		
		InfomationTabButton_Sprite.spriteName = "Info_but_tap_disabled";
		TotalRecordTabButton_Sprite.spriteName = "Info_but_tap_click";
		
		obj_HowToGet.SetActive( false );

		// Seven labels in fixed order (stamina, shoot, dribble, passing, defensive, speed, catch)
		// show the set-deck bonuses, e.g. stamina_ability 3 becomes "+3"; a missing set entry
		// shows "+0" on every label.
		GameManager.SetDeckTable teamTable = GameManager.Instance.GetSetCodeTeamData(ClubSetDeckCode);
		if(teamTable != null)
		{		
			lb_clubEffect[0].text = string.Format("+{0}", teamTable.stamina_ability);	
			lb_clubEffect[1].text = string.Format("+{0}", teamTable.shoot_ability);		
			lb_clubEffect[2].text = string.Format("+{0}", teamTable.dribble_ability);		
			lb_clubEffect[3].text = string.Format("+{0}", teamTable.passing_ability);		
			lb_clubEffect[4].text = string.Format("+{0}", teamTable.defensive_ability);	
			lb_clubEffect[5].text = string.Format("+{0}", teamTable.speed_ability);		
			lb_clubEffect[6].text = string.Format("+{0}", teamTable.catch_ability);		
		}
		else
		{
			lb_clubEffect[0].text = string.Format("+{0}", 0);	
			lb_clubEffect[1].text = string.Format("+{0}", 0);		
			lb_clubEffect[2].text = string.Format("+{0}", 0);		
			lb_clubEffect[3].text = string.Format("+{0}", 0);		
			lb_clubEffect[4].text = string.Format("+{0}", 0);	
			lb_clubEffect[5].text = string.Format("+{0}", 0);		
			lb_clubEffect[6].text = string.Format("+{0}", 0);		
		}

		// Nation bonuses use the same lookup as the club bonuses, keyed by the nation set code.
		GameManager.SetDeckTable nationTable = GameManager.Instance.GetSetCodeTeamData(NationSetDeckCode);
		if(nationTable != null)
		{		
			lb_nationEffect[0].text = string.Format("+{0}", nationTable.stamina_ability);	
			lb_nationEffect[1].text = string.Format("+{0}", nationTable.shoot_ability);		
			lb_nationEffect[2].text = string.Format("+{0}", nationTable.dribble_ability);		
			lb_nationEffect[3].text = string.Format("+{0}", nationTable.passing_ability);		
			lb_nationEffect[4].text = string.Format("+{0}", nationTable.defensive_ability);	
			lb_nationEffect[5].text = string.Format("+{0}", nationTable.speed_ability);		
			lb_nationEffect[6].text = string.Format("+{0}", nationTable.catch_ability);		
		}
		else
		{
			lb_nationEffect[0].text = string.Format("+{0}", 0);	
			lb_nationEffect[1].text = string.Format("+{0}", 0);		
			lb_nationEffect[2].text = string.Format("+{0}", 0);		
			lb_nationEffect[3].text = string.Format("+{0}", 0);		
			lb_nationEffect[4].text = string.Format("+{0}", 0);	
			lb_nationEffect[5].text = string.Format("+{0}", 0);		
			lb_nationEffect[6].text = string.Format("+{0}", 0);		
		}

		// The explanation label is left unchanged if the manager table has no entry for
		// ManagerCode.
		GameManager.ManagerCardTable mangerTable = GameManager.Instance.GetManagerTableData(ManagerCode);
		if(mangerTable != null)
			ManagerEffectExplain_Label.text = mangerTable.master_bonus_explain;
	}

	void Update () 
	{
	}
	
	/// <summary>
	/// Shows a background over each skill slot not yet developed: count 1 covers slots 2 and 3,
	/// count 2 covers slot 3, count 3 covers none. Any other count, such as 0, leaves the
	/// backgrounds as they were.
	/// </summary>
	private void UpdateLeaderShipButtonState( int skillcount )
	{
		switch( skillcount )
		{
		case 1:
			ManagerSkillButton_Background[1].SetActive( true );
			ManagerSkillButton_Background[2].SetActive( true );
			break;
		case 2:
			ManagerSkillButton_Background[1].SetActive( false );
			ManagerSkillButton_Background[2].SetActive( true );
			break;
		case 3:
			ManagerSkillButton_Background[1].SetActive( false );
			ManagerSkillButton_Background[2].SetActive( false );
			break;
		}
	}
	
	/// <summary>
	/// Finds the emblem sprites for the card's nation and club codes by scanning emblemMap,
	/// stopping once both are found. Each pair of sprites is shown only if a match was found, e.g.
	/// nation_code 10 matching an entry with set_code 10 and sprite_number 5 sets "emblem_5".
	/// </summary>
	private void SetEmlemData()
	{
		bool findNationEmblem = false;
		bool findClubEmblem = false;
		int nationCode = -1;
		int clubCode = -1;

		GameManager.ManagerCardTable info = GameManager.Instance.GetManagerTableData(ManagerCode);
		if(info != null)
		{
			foreach(KeyValuePair<int, object> emblem in GameManager.Instance.emblemMap)
			{
				// Entries that are not Emblem objects give null here.
				GameManager.Emblem data = emblem.Value as GameManager.Emblem;
				if(findNationEmblem == true && findClubEmblem == true)
					break;

				nationCode = info.nation_code;
				clubCode = info.club_code;

				// With both codes -1 the method returns before the final SetActive calls, so the
				// emblem sprites keep the visibility set for the previous card.
				if(nationCode == -1 && clubCode == -1)
					return;

				if(data.set_code == nationCode && findNationEmblem == false)
				{
					ManagerEffectNationEmblem_Sprite[0].spriteName = "emblem_"+ data.sprite_number;
					ManagerEffectNationEmblem_Sprite[1].spriteName = "emblem_"+ data.sprite_number;
					findNationEmblem = true;
				}

				if(data.set_code == clubCode && findClubEmblem == false)
				{
					ManagerEffectClubEmblem_Sprite[0].spriteName = "emblem_"+ data.sprite_number;
					ManagerEffectClubEmblem_Sprite[1].spriteName = "emblem_"+ data.sprite_number;
					findClubEmblem = true;
				}
			}
		}

		ManagerEffectNationEmblem_Sprite[0].gameObject.SetActive(findNationEmblem);
		ManagerEffectNationEmblem_Sprite[1].gameObject.SetActive(findNationEmblem);
		ManagerEffectClubEmblem_Sprite[0].gameObject.SetActive(findClubEmblem);
		ManagerEffectClubEmblem_Sprite[1].gameObject.SetActive(findClubEmblem);
	}

	/// <summary>
	/// The long overload passes an owned card ID; the int overload passes a table code. Both do
	/// nothing before LoadPrefab has created the preview.
	/// </summary>
	private void SetCardData( long tableIndex )
	{
		if( ManagerCard != null )
			ManagerCard.MakeManagerCard( tableIndex );
	}
	
	private void SetCardData( int tableIndex )
	{
		if( ManagerCard != null )
			ManagerCard.MakeManagerCard( tableIndex );
	}
	
	/// <summary>
	/// Fills the information tab from an owned card. Formation 2 is shown only for grade above 0.
	/// The time label shows how long the next skill takes to develop, e.g. activeSkillCount 1 reads
	/// skill_developmentTime[1], and 3 or more reads zero.
	/// </summary>
	private void SetInformationTabData( GameManager.ManagerInfo info)
	{
		if(info != null)
		{
			if(info.tableOriginCardInfo.grade > 0)
			{
				bFormation2Activate = true;
			}
			else
			{
				bFormation2Activate = false;
			}

			Nation_Label.text = info.tableOriginCardInfo.nation;
			ClubName_Label.text = info.tableOriginCardInfo.master_club;

			if( info.activeSkillCount < 3 )
				lb_time.text = StringUtil.MakeTimeString_Day( info.tableOriginCardInfo.skill_developmentTime[info.activeSkillCount] );
			else
				lb_time.text = StringUtil.MakeTimeString_Day( 0 );

			Formation1_Panel.SetActive(true);
			Formation1_Label.text = GetFormationString(info.tableOriginCardInfo.formation_1);
			Formation1_Sprite.spriteName = GetFormationSpriteName( info.tableOriginCardInfo.formation_1 );
			// An unknown formation code maps to an empty sprite name, and the sprite is hidden
			// rather than drawn blank.
			if( Formation1_Sprite.spriteName == string.Empty )
				Formation1_Sprite.gameObject.SetActive( false );
			else
				Formation1_Sprite.gameObject.SetActive( true );

			SelectedFormation[0] = info.tableOriginCardInfo.formation_1;

			if( bFormation2Activate )
			{
				Formation2_Panel.SetActive(true);
				Formation2_Label.text = GetFormationString(info.tableOriginCardInfo.formation_2);
				Formation2_Sprite.spriteName = GetFormationSpriteName( info.tableOriginCardInfo.formation_2 );
				if( Formation2_Sprite.spriteName == string.Empty )
					Formation2_Sprite.gameObject.SetActive( false );
				else
					Formation2_Sprite.gameObject.SetActive( true );

				SelectedFormation[1] = info.tableOriginCardInfo.formation_2;
			}
			else
			{
				Formation2_Panel.SetActive(false);
			}

			int i = 0;
			int loopvalue = 0;
			if(info.activeSkillCount > 3)
				loopvalue = 3;
			else
				loopvalue = info.activeSkillCount;

			// The two loops together copy all three explanations from the table, so SkillExplain
			// holds text for developed and undeveloped slots alike.
			for(i = 0; i < loopvalue; i++)
			{
				SkillExplain[i] = info.tableOriginCardInfo.skill_explain[i];
			}

			for(int j = i; j < 3; j ++)
			{
				SkillExplain[j] = info.tableOriginCardInfo.skill_explain[j];
			}

			ManagerSkill1Button_Label.text = info.tableOriginCardInfo.skill_name[0];
			ManagerSkill2Button_Label.text = info.tableOriginCardInfo.skill_name[1];
			ManagerSkill3Button_Label.text = info.tableOriginCardInfo.skill_name[2];
		}
	}

	/// <summary>
	/// Table-only variant: no development time. Explanations are copied only for slots whose
	/// skill_type is nonzero; other slots keep earlier text.
	/// </summary>
	private void SetInformationTabData( GameManager.ManagerCardTable info)
	{
		if(info != null)
		{
			if(info.grade > 0)
			{
				bFormation2Activate = true;
			}
			else
			{
				bFormation2Activate = false;
			}

			Nation_Label.text = info.nation;
			ClubName_Label.text = info.master_club;

			Formation1_Panel.SetActive(true);
			Formation1_Label.text = GetFormationString(info.formation_1);
			Formation1_Sprite.spriteName = GetFormationSpriteName( info.formation_1 );
			if( Formation1_Sprite.spriteName == string.Empty )
				Formation1_Sprite.gameObject.SetActive( false );
			else
				Formation1_Sprite.gameObject.SetActive( true );

			SelectedFormation[0] = info.formation_1;

			if( bFormation2Activate )
			{
				Formation2_Panel.SetActive(true);
				Formation2_Label.text = GetFormationString(info.formation_2);
				Formation2_Sprite.spriteName = GetFormationSpriteName( info.formation_2 );
				if( Formation2_Sprite.spriteName == string.Empty )
					Formation2_Sprite.gameObject.SetActive( false );
				else
					Formation2_Sprite.gameObject.SetActive( true );

				SelectedFormation[1] = info.formation_2;
			}
			else
			{
				Formation2_Panel.SetActive(false);
			}

			for(int i = 0; i < 3; i++)
			{
				if(info.skill_type[i] != 0)
					SkillExplain[i] = info.skill_explain[i];
			}
		
			ManagerSkill1Button_Label.text = info.skill_name[0];
			ManagerSkill2Button_Label.text = info.skill_name[1];
			ManagerSkill3Button_Label.text = info.skill_name[2];
		}
	}

	/// <summary>
	/// Maps a formation code whose digits are the line counts to its sprite, e.g. 4231 becomes
	/// "Info_formation_4-2-3-1"; unknown codes return an empty string, which callers use to hide
	/// the sprite.
	/// </summary>
	private string GetFormationSpriteName( int formation )
	{
		switch(formation)
		{
		case 442:
			return "Info_formation_4-4-2";
		case 433:
			return "Info_formation_4-3-3";
		case 343:
			return "Info_formation_3-4-3";
		case 361:
			return "Info_formation_3-6-1";
		case 4231:
			return "Info_formation_4-2-3-1";
		case 3421:
			return "Info_formation_3-4-2-1";
		case 5221:
			return "Info_formation_5-2-2-1";
		case 352:
			return "Info_formation_3-5-2";
		case 4321:
			return "Info_formation_4-3-2-1";
		case 532:
			return "Info_formation_5-3-2";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Closes this panel completely and opens the recommendation list for swapping the manager. The
	/// flag passed is false when the card is already the selected one and true otherwise.
	/// </summary>
	private void ManagerChangeButtonDown() 
	{
		// 스탠다드 매니저 카드를 변경하는 팝업으로 이동
		TeamManagingMain.Instance.bManagerChange = true;
		
		if( TeamManagingMain.Instance.SelectionPlayerScript.IsSelectionPlayer( ManagerID ) == true )
			TeamManagingMain.Instance.SelectionPlayerScript.ShowRecommendCardManager( false );
		else
			TeamManagingMain.Instance.SelectionPlayerScript.ShowRecommendCardManager( true );

		// 완전 close
		TeamManagingMain.Instance.CardDetail.Close(false);

		if( TutorialManager.Instance.isRunning() )
			TutorialManager.Instance.Progress(false);
	}

	// request ui interaction
	private void DevLeaderShipButtonDown()
	{
		// Development is offered only outside slot 11 and only when the card sits in no multi-deck
		// slot (index -1). Otherwise a localized warning is shown.
		if( SlotIndex != 11 && TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex( ManagerID ) == -1 )
		{
			GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo( ManagerID );
			int grade = info.tableOriginCardInfo.grade;
			int cost = TeamManagingMain.Instance.GetLeaderShipDevGoldCost(grade);

			// "ClickChargeBasicOK" names the method of this gameObject that the popup invokes on
			// confirmation, so renaming that method breaks the link. The gold cost depends on the
			// card's grade.
			TeamManagingMain.Instance.OpenCostBasePopup( true, CostCheckPopup.ChargeState.GOLD, gameObject, GameManager.Instance.GetLocalizationSystemTxt(1547), string.Empty, cost, "ClickChargeBasicOK" );
		}
		else
			TeamManagingMain.Instance.CommonPopupScript.OpenWarning( string.Empty, GameManager.Instance.GetLocalizationSystemTxt(3052), string.Empty, string.Empty, 1 );


	}

	/// <summary>
	/// Callback from UpdateChangeData. It is dropped while another server reply is pending. On
	/// success it marks the wait and sends the development request, whose reply arrives in
	/// UpdatePorentialResult.
	/// </summary>
	private void UpdateData( bool bSuccess, int resultValue )
	{
		if( TeamManagingMain.Instance.bWaitServerReceive == true )
			return;

		if( bSuccess == true )
		{
			// The wait tag must match the CompleteServerRecv call in UpdatePorentialResult, or the
			// waiting state is never cleared.
			TeamManagingMain.Instance.WaitServerRecv( "WebReqUpdatePotential" );
		
			NetManager.Instance.UpdatePotentialRequestExp( new NetManager.CallBackFunc( UpdatePorentialResult ), ManagerID, ManagerCode, SlotIndex, LeaderShipDevItemCode, 2, ActiveSkillCount, TeamManagingMain.Instance.GetChangeDataResultTeamPower(), true, TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex() );
		}
	}

	/// <summary>
	/// Confirm handler of the cost popup: it saves pending changes for the selected player with
	/// UpdateData as the continuation, then closes the popup with the same arguments it was opened
	/// with.
	/// </summary>
	private void ClickChargeBasicOK()
	{
		TeamManagingMain.Instance.UpdateChangeData( TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1, -1, 0, false, new NetManager.CallBackFunc( UpdateData ) );
		TeamManagingMain.Instance.OpenCostBasePopup( false, CostCheckPopup.ChargeState.GOLD, gameObject, string.Empty, string.Empty, 0, "ClickChargeBasicOK" );
	}
	
	/// <summary>
	/// Places the check mark 80 units right of the chosen formation panel; index 0 means formation
	/// 1 and any other value means formation 2.
	/// </summary>
	public void SetSelectionCheckFormation( int formationIndex )
	{
		SelectionCheck_Panel.SetActive( true );

		if( formationIndex == 0 )
			SelectionCheck_Panel.transform.localPosition = new Vector3( Formation1_Panel.transform.localPosition.x + 80, SelectionCheck_Panel.transform.localPosition.y, SelectionCheck_Panel.transform.localPosition.z );
		else
			SelectionCheck_Panel.transform.localPosition = new Vector3( Formation2_Panel.transform.localPosition.x + 80, SelectionCheck_Panel.transform.localPosition.y, SelectionCheck_Panel.transform.localPosition.z );
	}
	
	/// <summary>
	/// Only in slot 11 is a formation choice recorded. It goes into TeamManagingMain right away,
	/// but the deck is only changed later, when ResetProcess sees bFormationIndexChanged.
	/// </summary>
	private void Formation1Click()
	{
		if( SlotIndex != 11 )
			return;

		SelectionBoarder_Panel.SetActive( true );

		SelectionBoarder_Panel.transform.localPosition = Formation1_Panel.transform.localPosition;
		SelectionCheck_Panel.transform.localPosition = new Vector3( Formation1_Panel.transform.localPosition.x + 80, SelectionCheck_Panel.transform.localPosition.y, SelectionCheck_Panel.transform.localPosition.z );
		
		// The flag compares against the index before it is overwritten on the next lines, so
		// clicking the already active formation does not mark a change.
		if( TeamManagingMain.Instance.ChangeFormationIndex != 0 )
			bFormationIndexChanged = true;
		else
			bFormationIndexChanged = false;

		TeamManagingMain.Instance.ChangeFormation = SelectedFormation[0];
		TeamManagingMain.Instance.ChangeFormationIndex = 0;
	}
	
	private void Formation2Click()
	{
		if( SlotIndex != 11 )
			return;

		SelectionBoarder_Panel.SetActive( true );
		// Only the x position follows formation panel 2; y and z keep the border's current values,
		// unlike Formation1Click, which copies the whole position.
		SelectionBoarder_Panel.transform.localPosition = new Vector3( Formation2_Panel.transform.localPosition.x, SelectionBoarder_Panel.transform.localPosition.y, SelectionBoarder_Panel.transform.localPosition.z );
		SelectionCheck_Panel.transform.localPosition = new Vector3( Formation2_Panel.transform.localPosition.x + 80, SelectionCheck_Panel.transform.localPosition.y, SelectionCheck_Panel.transform.localPosition.z );

		if( TeamManagingMain.Instance.ChangeFormationIndex != 1 )
			bFormationIndexChanged = true;
		else
			bFormationIndexChanged = false;

		TeamManagingMain.Instance.ChangeFormation = SelectedFormation[1];
		TeamManagingMain.Instance.ChangeFormationIndex = 1;
	}

	/// <summary>
	/// Applies the pending formation: first the deck's index, then card placement and slot data for
	/// the new formation code, then the mission notification.
	/// </summary>
	public void UpdateSelectionPlayerFormation()
	{
		// 현재 플레이어 리스트의 포메이션 정보 수정
		TeamManagingMain.Instance.SelectionPlayerScript.ChangeCurrentPlayerDeckFormation( TeamManagingMain.Instance.ChangeFormationIndex );
		TeamManagingMain.Instance.SelectionPlayerScript.SetPlayerCardOnPosition( TeamManagingMain.Instance.ChangeFormation, true );
		TeamManagingMain.Instance.SelectionPlayerScript.SetSlotPositionData( TeamManagingMain.Instance.ChangeFormation );

		MissionManager.Instance.ChangeFormation();
	}
	
	/// <summary>
	/// Shows skill 1's explanation with the arrow 30 units left of its button. Skill 1 never offers
	/// development, so the balloons and button are hidden; panels without balloons skip this part.
	/// </summary>
	private void ManagerSkillt1ButtonDown()
	{
		FormationExplain_Panel.SetActive( true );
		FormationExplain_Label.text = SkillExplain[0];
		FormationExplainArrow_Sprite.transform.localPosition = new Vector3( ManagerSkill_Button[0].transform.localPosition.x - 30, FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z );

		if( obj_Balloon.Length == 0 )
			return;

		obj_Balloon[0].SetActive( false );
		obj_Balloon[1].SetActive( false );
		DevLeaderShip_Button.gameObject.SetActive( false );
	}
	
	private void ManagerSkillt2ButtonDown()
	{
		FormationExplain_Panel.SetActive( true );
		FormationExplain_Label.text = SkillExplain[1];
		FormationExplainArrow_Sprite.transform.localPosition = new Vector3( ManagerSkill_Button[1].transform.localPosition.x - 30, FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z );

        if ( obj_Balloon.Length == 0 )
			return;
		else if(ManagerCard.IsTimer == true) {
			obj_Balloon[0].SetActive( false );
			obj_Balloon[1].SetActive( false );
		}
		else
		{
			// Skill 2 is the next slot to develop only when one skill is active, so only then do
			// its balloon and the enabled button appear.
			if( ActiveSkillCount == 1 )
			{
				obj_Balloon[0].SetActive( false );
				obj_Balloon[1].SetActive( true );
				DevLeaderShip_Button.isEnabled = true;
				DevLeaderShip_Button.gameObject.SetActive( true );
			}
			else
			{
				obj_Balloon[0].SetActive( false );
				obj_Balloon[1].SetActive( false );
				DevLeaderShip_Button.gameObject.SetActive( false );
			}
		}
	}
	
	private void ManagerSkillt3ButtonDown()
	{
		FormationExplain_Panel.SetActive( true );
		FormationExplain_Label.text = SkillExplain[2];
		FormationExplainArrow_Sprite.transform.localPosition = new Vector3( ManagerSkill_Button[2].transform.localPosition.x - 30, FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z );

        if ( obj_Balloon.Length == 0 )
			return;
		else if(ManagerCard.IsTimer == true) {
			obj_Balloon[0].SetActive( false );
			obj_Balloon[1].SetActive( false );
		}
		else
		{
			// With one skill active, slot 3 is two steps away, so balloon 0 and a disabled button
			// are shown. With two, it is next, so balloon 1 and an enabled button appear. With
			// three, everything is hidden; a count of 0 changes nothing.
			if( ActiveSkillCount == 1 )
			{
				obj_Balloon[0].SetActive( true );
				obj_Balloon[1].SetActive( false );
				DevLeaderShip_Button.gameObject.SetActive( true );
				DevLeaderShip_Button.isEnabled = false;
			}
			else if( ActiveSkillCount == 2 )
			{
				obj_Balloon[0].SetActive( false );
				obj_Balloon[1].SetActive( true );
				DevLeaderShip_Button.gameObject.SetActive( true );
				DevLeaderShip_Button.isEnabled = true;
			}
			else if( ActiveSkillCount == 3 )
			{
				DevLeaderShip_Button.gameObject.SetActive( false );
				obj_Balloon[0].SetActive( false );
				obj_Balloon[1].SetActive( false );


			}
		}
	}
	
	/// <summary>
	/// Only updates the lock icon on the preview; the lock list lives in TeamManagingMain.
	/// </summary>
	public void IsCardLock( bool bLock )
	{
		if( ManagerCard != null )
			ManagerCard.ShowLock( bLock );
	}
	
	/// <summary>
	/// Toggles the lock. Unlocking is always local. Locking a grade 3 or higher card that is not
	/// yet in the immediate-save list goes to the server first and completes in
	/// LockButtonDownResult; other cards are locked locally right away.
	/// </summary>
	private void LockButtonDown()
	{
		if( TeamManagingMain.Instance.IsCardLock( ManagerID ) == true )
		{
			TeamManagingMain.Instance.ReleaseCardLock( ManagerID );

			IsCardLock( false );
			UpdateLockButtonSpriteState();
			TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardLock( ManagerID );
		}
		else
		{
			GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo( ManagerID );
			if( info != null )
			{
				if( info.tableOriginCardInfo.grade >= 3 && TeamManagingMain.Instance.IsImmediatelySaveCardLock( ManagerID ) == false )
				{
					List<long> saveList = new List<long>();
					List<long> deleteList = new List<long>();
					
					saveList.Add( ManagerID );
					
					NetManager.Instance.SavePlayerCardLockRequest( new NetManager.CallBackFunc( LockButtonDownResult ), saveList, deleteList );
					// The wait tag matches the one cleared in LockButtonDownResult.
					TeamManagingMain.Instance.WaitServerRecv( "SavePlayerCardLockRequest" );
				}
				else
				{
					TeamManagingMain.Instance.SetCardLock( ManagerID );
					
					IsCardLock( true );
					UpdateLockButtonSpriteState();
					TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardLock( ManagerID );
				}
			}
		}
	}
	
	/// <summary>
	/// On success, applies the lock locally in the same order as the local path. It also records
	/// the card as saved, so later locks of it skip the server, and clears the wait.
	/// </summary>
	private void LockButtonDownResult( bool bSuccess, int retValue )
	{
		if(bSuccess)
		{
			TeamManagingMain.Instance.SetCardLock( ManagerID );
			
			IsCardLock( true );
			UpdateLockButtonSpriteState();
			TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardLock( ManagerID );
			
			TeamManagingMain.Instance.AddImmediatelySaveCardLock( ManagerID );
			TeamManagingMain.Instance.CompleteServerRecv( "SavePlayerCardLockRequest" );
		}
	}

	/// <summary>
	/// Reads the lock state from TeamManagingMain rather than a local flag, so it must run after
	/// SetCardLock or ReleaseCardLock.
	/// </summary>
	private void UpdateLockButtonSpriteState()
	{
		if( TeamManagingMain.Instance.IsCardLock( ManagerID ) == true )
		{
			LockButtonBackground_Sprite[0].spriteName = "Info_bt_003";
			LockButtonBackground_Sprite[1].spriteName = "Icon_lock_002";
		}
		else
		{
			LockButtonBackground_Sprite[0].spriteName = "Info_bt_001";
			LockButtonBackground_Sprite[1].spriteName = "Icon_lock_003";
		}
	}
		
	public void UpdatePotentialRequest( int itemCardCode = 0 )
	{
	}
	
	
	// callback
	private void SetLeaderShipDevResult()
	{
		GameManager.ManagerInfo data = GameManager.Instance.GetMyManagerCardInfo( ManagerID );
		if( data != null )
		{
			int i = 0;
			for(i = 0; i < data.activeSkillCount; i++)
			{
				ManagerSkill_Button[i].isEnabled = true;
				SkillExplain[i] = data.tableOriginCardInfo.skill_explain[i];
			}

			for(int j = i; j < 3; j ++)
			{
				SkillExplain[j] = "[FF0000][지도력개발필요][-]  " + data.tableOriginCardInfo.skill_explain[j];
			}

            // The button is disabled once the count reaches the grade's limit: one for grade 0,
            // two for grade 1, three for grades 2 and 3.
            if ( data.tableOriginCardInfo.grade == 0 && data.activeSkillCount == 1 )
				DevLeaderShip_Button.isEnabled = false;
			else if( data.tableOriginCardInfo.grade == 1 && data.activeSkillCount == 2 )
				DevLeaderShip_Button.isEnabled = false;
			else if( data.tableOriginCardInfo.grade == 2 && data.activeSkillCount == 3 )
				DevLeaderShip_Button.isEnabled = false;
            // 별++ 매니저카드도 지도력을 개발 할 수 있도록
            else if (data.tableOriginCardInfo.grade == 3 && data.activeSkillCount == 3)
                DevLeaderShip_Button.isEnabled = false;
            else
				DevLeaderShip_Button.isEnabled = true;
			
			// A development item matching UseItemPopup's code is removed from inventory once, and
			// the code is reset so it is not consumed again.
			if( LeaderShipDevItemCode == UseItemPopup.LeaderShipDevItemCode )
			{
				GameManager.Instance.DeleteMyItemCard( LeaderShipDevItemCode, 1 );
				LeaderShipDevItemCode = 0;
			}
			
			// Shows the newest developed skill's explanation, e.g. activeSkillCount 2 shows
			// SkillExplain[1].
			if( 1 <= data.activeSkillCount && data.activeSkillCount <= 3 )
				FormationExplain_Label.text = SkillExplain[(int)( data.activeSkillCount - 1 )];

			if( data.activeSkillCount > 3 )
				ActiveSkillCount = 3;
			else
				ActiveSkillCount = data.activeSkillCount;

			UpdateLeaderShipButtonState( ActiveSkillCount );
		}
	}
	
	/// <summary>
	/// Server reply to the development request. On success it refreshes the top bar, reopens the
	/// detail view, rebuilds the preview and the player list, clears the wait, and logs the event.
	/// </summary>
	private void UpdatePorentialResult( bool bSuccess, int resultValue )
	{
		if( bSuccess == true )
		{
			// The card info is read before the refreshes and later feeds the log values.
			GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo( ManagerID );

			TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
			TeamManagingMain.Instance.CardDetail.OpenImmediate();

			obj_BottomBtn_Base.SetActive(false);
			SetCardData( ManagerID );

			DevLeaderShip_Button.gameObject.SetActive( false );
			obj_Balloon[0].SetActive( false );
			obj_Balloon[1].SetActive( false );
			
			TeamManagingMain.Instance.AllPlayerScript.UpdateCardObjectData();
			TeamManagingMain.Instance.AllPlayerScript.SortByCurrentType();
			TeamManagingMain.Instance.AllPlayerScript.RefreshAllPlayerList();

			TeamManagingMain.Instance.CompleteServerRecv( "WebReqUpdatePotential" );

			int LeaderShipDev_Cost = -1;
			int LeaderShipDev_Step = 0;
			int LeaderShipDev_Hour = 0;

			// Example: grade 1 with one active skill logs step 2 and the hours from
			// skill_developmentTime[1]. Without info, the cost stays -1 and the step and hours
			// stay 0.
			if (info != null) {
					LeaderShipDev_Cost = TeamManagingMain.Instance.GetLeaderShipDevGoldCost(info.tableOriginCardInfo.grade);
					LeaderShipDev_Step = info.activeSkillCount + 1;
					LeaderShipDev_Hour = info.tableOriginCardInfo.skill_developmentTime[info.activeSkillCount];
			}
			FenretoLogManager.Instance.LeaderShipDev_Global(ManagerID, LeaderShipDev_Cost, LeaderShipDev_Step, LeaderShipDev_Hour);
		}
	}
	void PlayLeaderShipDevEffect()
	{
	}

	void StopLeaderShipDevEffect()
	{
	}

	//지도력 개발의 성공,실패,업그레이드 ... 이펙트를 보여준다.
	IEnumerator EndLeaderShipDevEffect( float delayTime )
	{
		yield return new WaitForSeconds( delayTime );

		SetLeaderShipDevResult();

		PlayLeaderShipDevButtonEffect( ActiveSkillCount );		
	}

	void PlayLeaderShipDevButtonEffect( int devcount )
	{
	}

	/// <summary>
	/// Called at the start of every initializer. It closes the acquisition popup; for slot 11 it
	/// also commits a pending formation change, refreshes the formation text and position
	/// indicators, and clears ManagerID. Other slots return before those steps.
	/// </summary>
	public void ResetProcess()
	{
		if( playerGetPlacePopup != null )
			playerGetPlacePopup.Click_Close();

		if( SlotIndex != 11 )
			return;

		if( bFormationIndexChanged == true )
		{
			UpdateSelectionPlayerFormation();
		}

		bFormationIndexChanged = false;

		TeamManagingMain.Instance.UpdateFormationTextInSelectionPlayer();
		TeamManagingMain.Instance.SelectionPlayerScript.UpdatePositionMatchingEmotion();


		ManagerID = 0;
	}

	/// <summary>
	/// Plays the completion animation for skill slot 2 or 3 (potentialSlot 2 or 3) and points the
	/// explanation and arrow at that skill; other values do nothing.
	/// </summary>
	public void DevelopmentCompletionEffect(int potentialSlot)
	{
		if(potentialSlot == 2)
		{
			eff_ManagerSkill.gameObject.SetActive(true);
			eff_ManagerSkill.Play("ManagerSkillButton_Panel01_EF");
			FormationExplain_Label.text = SkillExplain[1];
			FormationExplainArrow_Sprite.transform.localPosition = new Vector3( ManagerSkill_Button[1].transform.localPosition.x - 30, FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z );

		}
		else if(potentialSlot == 3)
		{
			eff_ManagerSkill.gameObject.SetActive(true);
			eff_ManagerSkill.Play("ManagerSkillButton_Panel02_EF");
			FormationExplain_Label.text = SkillExplain[2];
			FormationExplainArrow_Sprite.transform.localPosition = new Vector3( ManagerSkill_Button[2].transform.localPosition.x - 30, FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z );
		}
	}

	/// <summary>
	/// Same code mapping as GetFormationSpriteName without the sprite prefix, e.g. 532 becomes
	/// "5-3-2"; unknown codes give an empty label.
	/// </summary>
	private string GetFormationString(int formation) 
	{
		switch(formation) 
		{
		case 442:
			return "4-4-2";
		case 433:
			return "4-3-3";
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

	/// <summary>
	/// Toggles the acquisition popup. The first click creates and initializes it. Later clicks
	/// close it if visible, or re-initialize it with the current table if hidden.
	/// </summary>
	private void Click_PlayerGetPlaceInformation()
	{
		GameManager.ManagerCardTable table = GameManager.Instance.GetManagerTableData( ManagerCode );

		if( playerGetPlacePopup == null )
		{
			GameObject obj = GameObject.Instantiate( Resource.Load<GameObject>("Prefabs/TeamManaging/New/PlayerGetPlaceInformation") ) as GameObject;
			if( obj != null )
			{
				obj.gameObject.transform.parent			= transform;
				
				// Wide-use cards place the popup at z -50 instead of -100.
				if(IsWideUse == false)
					obj.gameObject.transform.localPosition	= new Vector3( -177.0f, -72.5f, -100 );
				else
					obj.gameObject.transform.localPosition	= new Vector3( -177.0f, -72.5f, -50 );
			
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.identity;

				playerGetPlacePopup = obj.GetComponent<PlayerGetPlaceInfomationPopup>();
				
				if( table != null )
					playerGetPlacePopup.Initialize( table, IsWideUse );
				
				// Registers the popup with the escape handler so the back key calls its
				// Click_Close, at the SHOP_CASH priority.
				EscapeEventObject script = obj.AddComponent<EscapeEventObject>();
				script.target = obj;
				script.functionName = "Click_Close";
				script.order = (int)ESCAPE_EVENT_OBJECT_ORDER.SHOP_CASH;
			}
		}
		else if(playerGetPlacePopup.gameObject.activeSelf == true)
		{
			playerGetPlacePopup.Click_Close();
		}
		else
		{
			if( table != null )
				playerGetPlacePopup.Initialize( table, IsWideUse );
		}
	}
}
