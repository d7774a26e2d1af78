/*
 * Drives a player card detail panel. It builds one shared card visual under obj_SelectCard. It
 * fills the stars, level, experience, condition, position match, stats, skill and emblem widgets
 * from either an owned card (GameManager.PlayerInfo looked up by ID) or a table-only card
 * (GameManager.PlayerCard looked up by code). Button presses are routed to TeamManagingMain,
 * NetManager and lazily created sub-popups. Initialize is the full owned-card path; the
 * Initialize_WideUseCard overloads set IsWideUse and skip the slot, lock, leader and action-button
 * logic. Server actions chain through callbacks (cost popup, change-data sync, request, result
 * handler), and the result handler refreshes the views from the shared identity fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerCardDetailScript : MonoBehaviour 
{
	/// <summary>
	/// Card visual created from the CardBaseObject_Global prefab on the first initializer call and
	/// reused for every later card this panel shows.
	/// </summary>
	private CardBaseGlobal		selectCard;
	/// <summary>
	/// Sub-popups created on the first click of their Click_ handler and kept afterwards. Each
	/// handler closes the others before acting, so normally only one is visible.
	/// </summary>
	private PlayerDetailedInformation	detailedInformation;
	private PlayerGetPlaceInfomationPopup	playerGetPlacePopup;
	private PlayerStatInformation			statInformation;
	private SkillInformationScript			skillInformation;
	private GradePagePopup					gradeInformation;

	// Inspector
	public GameObject		obj_SelectCard;
	/// <summary>
	/// The two tab roots; InformationButtonDown and TotalWinButtonDown switch between them so only
	/// one is active.
	/// </summary>
	public GameObject		ob_Parent_PlayerInfo;
	public GameObject		ob_Parent_Career;
	public GameObject		obj_BottomBtn_Base;
	/// <summary>
	/// Element 0 is the whole match badge and elements 1..4 are the per-tier graphics picked in
	/// UpdatePositionMatching, so the array needs at least five entries.
	/// </summary>
	public GameObject[]		obj_PositionMatch;
	/// <summary>
	/// obj_StarOver and obj_StarMax are walked with the same index in UpdateCardGrade, so
	/// obj_StarMax must be at least as long as obj_StarOver.
	/// </summary>
	public GameObject[]		obj_StarOver;
	public GameObject[]		obj_StarMax;
	/// <summary>
	/// Indexed 0..4 by condition value in UpdateCondition, so five entries are needed.
	/// </summary>
	public GameObject[]		obj_Condition;
	public GameObject		obj_LevelNomal;
	public GameObject		obj_LevelMax;
	/// <summary>
	/// Instantiated once by Initialize under this panel. It is replayed by PlayRecoverEffect and
	/// hidden whenever the panel is reset or closed by a button handler.
	/// </summary>
	private GameObject		PlayerCard_Panel_ConditionUp_EF;
	/// <summary>
	/// Glow effect that only UpdateButtonState switches on; Initialize hides it for each new card.
	/// </summary>
	private GameObject		ef_EvolutionAvailableBtn;
	public GameObject		obj_EvolutionBtn_Lock;
	public GameObject		obj_StrengthBtn_Lock;
	public GameObject		obj_RecoveryBtn_Lock;
	public GameObject		obj_SkillUpBtn_Lock;
	public GameObject		obj_AbilityBtn;
	public GameObject		obj_playerDetailedBtn;
	public GameObject		obj_CaptainOn;
	public GameObject		obj_CaptainOff;
	public GameObject		obj_Formation_Animator;
	public UISprite sp_InfomationBtnImage;
	public UISprite sp_TotalWinBtnImage;
	public UISprite	sp_Club;
	public UISprite	sp_Country;
	public UISprite	sp_ExpGage;
	public UILabel	lb_formation;
	public UILabel	lb_Level;
	public UILabel	lb_DribbleText;
	public UILabel	lb_Information_Stamina_Label;
	public UILabel	lb_Information_Shoot_Label;
	public UILabel	lb_Information_Dribble_Label;
	public UILabel	lb_Information_Pass_Label;
	public UILabel	lb_Information_Defence_Label;
	public UILabel	lb_Information_Speed_Label;
	public UILabel	lb_Information_Avg;
	public UILabel	lb_SkillLevel;
	public UILabel	lb_SkillName;
	public UISprite sp_LockBackground;
	public UISprite sp_LockIcon;
	public UIButton	btn_Captain;
	public UIButton	btn_Reset;
	
	public UILabel	lb_TotalWin_PlayCount_Label;
	public UILabel lb_TotalWin_PassSuccess_Label;
	public UILabel lb_TotalWin_Goal_Label;
	public UILabel lb_Totalwin_DefenceSuccess_Label;
	public UILabel lb_TotalWin_Assist_Label;
	public UILabel lb_TotalWin_Saving_Label;
	public UILabel lb_TotalWin_MVP_Label;
	public UILabel lb_TotalWin_AverageScore_Label;
	// ---
	private GameManager.PlayerCard PlayerInfoCard;
	/// <summary>
	/// Owned-card data. It is null after ResetProcess, after every handler that closes the panel,
	/// and in the code-based wide-use path, so any unguarded read needs an owned card loaded.
	/// </summary>
	private GameManager.PlayerInfo	playerInfo;
	private long	playerCardID;
	private int		playerCardCode;
	/// <summary>
	/// -1 means the card sits in no formation slot; valid slots are 0..10, matching the 11
	/// SlotPosition entries.
	/// </summary>
	private int 	playerCardSlotIndex = -1;
	/// <summary>
	/// Condition before recovery and the charged cost, kept between the request and its result so
	/// the result handler can log cost, before and after together.
	/// </summary>
	private int		saveBeforeRecoverPlayerCondition = -1;
	private int saveRecoverPlayerConditionCost;
	/// <summary>
	/// Uniform index last used to draw the card; passed to the detailed-information popup.
	/// </summary>
	private int uniformCode = 0;
	/// <summary>
	/// Picked as col_PositionMatch[matchGraphic - 1], so tiers 1..4 map to entries 0..3; tiers 1
	/// and 2 share the same color.
	/// </summary>
	private Color[] col_PositionMatch = { new Color(254f / 255f, 83f / 255f, 76f / 255f ), 
										  new Color(254f / 255f, 83f / 255f, 76f / 255f ),
										  new Color(255f / 255f, 232f / 255f, 0 ), 
							  			  new Color(155f / 255f, 229f / 255f, 255f / 255f ) };
	/// <summary>
	/// True after either wide-use initializer and false after Initialize. Sub-popups use it for
	/// placement and display mode, and the grade popup refuses to open while it is set.
	/// </summary>
	bool IsWideUse = false;

	// ---
	public int		GetplayerCardCode
	{
		get { return playerCardCode; }
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	#region Init Method

	// 플레이어 카드 정보창
	public void Initialize(long cardID, int slotIndex, bool IsTimer = false)
	{
		// Without the anchor there is nowhere to place the card visual, so the call does nothing,
		// not even the reset below.
		if (obj_SelectCard == null)
		{
			return;
		}
		
		if (selectCard == null)
		{
			// Only on first use: the prefab is parented to the anchor at 0.65 scale, and every
			// later card reuses the same selectCard.
			GameObject	res = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
			
			GameObject  obj = (GameObject)Instantiate(res);
			obj.transform.parent = obj_SelectCard.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);
			obj.transform.localRotation = Quaternion.identity;
			
			selectCard = obj.GetComponent<CardBaseGlobal>();			
		}
		
		// Clears the previous card's identity and closes open sub-popups before the lookup. If the
		// lookup below fails, no earlier card data remains in the fields.
		ResetProcess();
		
		playerInfo = UpdateCardBaseObejct(selectCard, cardID);
		
		// An ID not in the player's inventory stops here, with the identity fields already
		// cleared.
		if (null == playerInfo)
			return;
		
		this.playerCardID = cardID;
		this.playerCardSlotIndex = slotIndex;
		// playerCardCode holds the table index of the card, while playerCardID holds the owned
		// card's unique ID.
		playerCardCode = playerInfo.tableOriginCardInfo.index;

		if ( null == PlayerCard_Panel_ConditionUp_EF )
		{
			// Created only once per panel and parented to the panel itself, so later calls just
			// hide it again.
			PlayerCard_Panel_ConditionUp_EF = (GameObject)Instantiate( Resource.Load<GameObject>("Graphic/Effect/Prefab/PlayerCard_Panel_ConditionUp_EF") );
			PlayerCard_Panel_ConditionUp_EF.transform.parent = base.gameObject.transform;
			PlayerCard_Panel_ConditionUp_EF.transform.localScale = Vector3.one;
			PlayerCard_Panel_ConditionUp_EF.transform.localPosition = Vector3.zero;
		}
		// Hidden for every new card so a running recovery effect does not carry over.
		PlayerCard_Panel_ConditionUp_EF.SetActive(false);

		if( ef_EvolutionAvailableBtn == null ){
			// Created once beside the evolution lock, sharing its parent and local position so it
			// overlays that button.
			ef_EvolutionAvailableBtn = (GameObject)Instantiate( Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_EvolutionBtn_Ready_EF") );
			ef_EvolutionAvailableBtn.transform.parent = obj_EvolutionBtn_Lock.transform.parent;
			ef_EvolutionAvailableBtn.transform.localScale = Vector3.one;
			ef_EvolutionAvailableBtn.transform.localPosition = obj_EvolutionBtn_Lock.transform.localPosition;
		}
		ef_EvolutionAvailableBtn.SetActive(false);
		

		// Owned-card mode. The information tab is shown rather than the career tab.
		IsWideUse = false;
		InformationButtonDown();
		
		// 포지션 매칭
		TeamManagingMain.Instance.SelectionPlayerScript.SetSlotPositionData(TeamManagingMain.Instance.ChangeFormation);

		// Slot positions were just recomputed for the formation being edited, so the match
		// percentage reads the current layout.
		UpdatePositionMatching();
		
		// 카드 등급
		UpdateCardGrade();
		
		UpdateLevel();
		
		// Only this initializer fills the experience gauge; wide-use views leave its fill as it
		// was.
		UpdateExp();
		
		UpdateCondition();
		
		// 정보창 수치
		UpdateInformationTabData();
		
		// 스킬창
		UpdateSkill();

		// 리더 스킬
		UpdateReaderSkill();

		// Timer cards get a read-only view: bottom buttons are hidden and all four action locks
		// are shown. Leader, lock, emblem and ability-button updates are skipped, so those widgets
		// keep the previous card's state.
		if (IsTimer)
		{
			obj_BottomBtn_Base.SetActive(false);
			obj_EvolutionBtn_Lock.SetActive(true);
			obj_StrengthBtn_Lock.SetActive(true);
			obj_RecoveryBtn_Lock.SetActive(true);
			obj_SkillUpBtn_Lock.SetActive(true);
		}
		else
		{
			obj_BottomBtn_Base.SetActive(true);
			
			// 리더 상태
			UpdateReaderState();
			
			// 리커버리 버튼 상태
			UpdateRecoverButtonState();
			
			// 버튼 상태 ( 성장, 진화 )
			UpdateButtonState();
			
			// 잠금 상태
			UpdateLock();

			// 구단, 국가 마크 정보
			UpdateEmblemIcon(playerInfo.tableOriginCardInfo);

			// The ability button is shown only on this owned, non-timer path; both wide-use
			// initializers hide it.
			ShowAbilityBtn(true);
		}
	}
	
	// 플레이어 카드 강화/합성용 정보창
	public void Initialize_WideUseCard( int code, int condition = 0, int uniformIndex = 0 )
	{
		if (obj_SelectCard == null)
		{
			return;
		}
		
		if (selectCard == null)
		{
			GameObject	res = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
			
			GameObject  obj = (GameObject)Instantiate(res);
			obj.transform.parent = obj_SelectCard.transform;
			obj.transform.localPosition = new Vector3(0,0,0);
			obj.transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);
			obj.transform.localRotation = Quaternion.identity;
			
			selectCard = obj.GetComponent<CardBaseGlobal>();			
		}
		
		// Set before the lookup, so the flag is on even when the code is not found in the table.
		IsWideUse = true;
		
		// Draws the card from its table entry at level 1 with the given condition and uniform. An
		// unknown code returns null and leaves the rest of the panel untouched.
		PlayerInfoCard = UpdateCardBaseObejct(selectCard, code, condition, uniformIndex);
		
		if (null == PlayerInfoCard)
			return;
		
		playerCardCode = code;
		// With playerInfo cleared, UpdateSkill and the sub-popups fall back to PlayerInfoCard.
		playerInfo = null;
		
		UpdateCardGrade( PlayerInfoCard.maxgrade, PlayerInfoCard.grade);
		
		// Always level 1 and never at max, matching how the card visual was drawn.
		UpdateLevel(1,false);
		
		// The condition icon always shows state 0 here, whatever condition was passed to the card
		// visual.
		UpdateCondition(0);
		
		// The table overload shows base values only, with no "(+n)" bonus line and no average.
		UpdateInformationTabData( PlayerInfoCard );
		
		// 스킬창
		UpdateSkill();
		
		// 리더 스킬
		UpdateReaderSkill();
		
		// 구단, 국가 마크 정보
		UpdateEmblemIcon( PlayerInfoCard );
		
		ShowAbilityBtn(false);
	}
	

	// 플레이어 카드 강화/합성용 정보창
	public void Initialize_WideUseCard(long cardID)
	{
		if (obj_SelectCard == null)
		{
			return;
		}
		
		if (selectCard == null)
		{
			GameObject	res = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
			
			GameObject  obj = (GameObject)Instantiate(res);
			obj.transform.parent = obj_SelectCard.transform;
			obj.transform.localPosition = new Vector3(0,0,0);
			obj.transform.localScale = new Vector3 (0.65f, 0.65f, 1.0f);
			obj.transform.localRotation = Quaternion.identity;
			
			selectCard = obj.GetComponent<CardBaseGlobal>();			
		}
		
		IsWideUse = true;
		
		// Same owned-card lookup as Initialize, but ResetProcess is not called first, so open
		// sub-popups stay as they were.
		playerInfo = UpdateCardBaseObejct(selectCard, cardID);
		
		if (null == playerInfo)
			return;
		
		this.playerCardID = cardID;
		playerCardCode = playerInfo.tableOriginCardInfo.index;
		// Filling PlayerInfoCard as well lets UpdateEmblemIcon take the same argument form as in
		// the code-based path.
		PlayerInfoCard = playerInfo.tableOriginCardInfo;

		// 카드 등급
		UpdateCardGrade();
		
		UpdateLevel();
		
		UpdateCondition();
		
		// 정보창 수치
		UpdateInformationTabData();
		
		// 스킬창
		UpdateSkill();
		
		// 리더 스킬
		UpdateReaderSkill();
		
		// 구단, 국가 마크 정보
		UpdateEmblemIcon( PlayerInfoCard );
		
		// Position match, experience, leader, lock and action buttons are not refreshed on this
		// path.
		ShowAbilityBtn(false);
	}
	
	/// <summary>
	/// Looks up an owned card and draws it with the team's working uniform and no match percentage
	/// (-1), then marks captain and lock on the visual. An unknown ID returns null without touching
	/// the visual.
	/// </summary>
	private GameManager.PlayerInfo UpdateCardBaseObejct(CardBaseGlobal card, long cardID)
	{
		GameManager.PlayerInfo	playerInfo = GameManager.Instance.GetMyPlayerCardInfo( cardID );
		
		if ( null != playerInfo ) 
		{
			long representID = 0L;
			bool	bLock = false;
			// In team management, a pending leader change (ChangeLeaderID non-zero) takes
			// precedence over the stored representative ID, and the lock state is read. In other
			// scenes the lock always shows as off.
			if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
			{
				if(TeamManagingMain.Instance.ChangeLeaderID != 0)
				{
					representID = TeamManagingMain.Instance.ChangeLeaderID;
				}
				else
				{
					representID = GameManager.Instance.representPlayerId.v;
				}
				
				bLock = TeamManagingMain.Instance.IsCardLock(cardID);
			}
			else
			{
				 representID = GameManager.Instance.representPlayerId.v;
			}
			
			card.MakePlayerCard(playerInfo, TeamManagingMain.Instance.ChangeUniform ,false, -1.0f);
			uniformCode = TeamManagingMain.Instance.ChangeUniform;
			
			if( representID == cardID) // 대표 선수 일경우 캡틴 아이콘 표시
			{
				card.SetTeamLaederSprite(true);
			}
			else
			{
				card.SetTeamLaederSprite(false);
			}
			
			// 잠금 표시
			card.ShowLock(bLock);
			
			return playerInfo;
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Table-only version: draws the card at level 1 from the code, and records the uniform passed
	/// in rather than the team's working uniform.
	/// </summary>
	private GameManager.PlayerCard UpdateCardBaseObejct(CardBaseGlobal card, int code, int condition = 0, int uniformIndex = 0 )
	{
		GameManager.PlayerCard	playerInfo = GameManager.Instance.GetPlayerCardTable( code );
		
		if ( null != playerInfo ) 
		{	
			card.MakePlayerCard( code, 1, condition, uniformIndex ,false,0);
			
			uniformCode = uniformIndex;
			return playerInfo;
		}
		else
		{
			return null;
		}	
	}
	
	/// <summary>
	/// Shows how well the card's position fits its formation slot as a percentage label, a tier
	/// graphic and, below the top tier, a warning animation.
	/// </summary>
	private void UpdatePositionMatching()
	{
		// 슬롯에 없는 상태(TimeOut)
		if(playerCardSlotIndex == -1)
		{
			obj_PositionMatch[0].SetActive(false);
			obj_Formation_Animator.SetActive(false);
		}
		else
		{
			// Guards the 11-entry SlotPosition lookup; any other index hides the badge and the
			// animation.
			if (playerCardSlotIndex < 0 || playerCardSlotIndex > 10)
			{
				obj_PositionMatch[0].SetActive(false);
				obj_Formation_Animator.SetActive(false);
				return;
			}
			
			obj_PositionMatch[0].SetActive(true);						
			
			string	SlotPosition	= TeamManagingMain.Instance.SelectionPlayerScript.SlotPosition[playerCardSlotIndex];			//슬롯포지션
			// Arguments are the card's own table position first, then the slot's position.
			float	matchPercent	= TeamManagingMain.CalcPositionMatching(playerInfo.tableOriginCardInfo.position, SlotPosition);	//슬롯포지션과 선수포지션 조합 계산 결과
			string	TxtPercent		= matchPercent.ToString() + "%";	//포지션 매칭퍼센트
			int		matchGraphic	= 1;						//포지션 매칭그래픽
			// Tiers come from the truncated percentage: above 90 gives 4, 81..90 gives 3, 61..80
			// gives 2, 1..60 gives 1. For example, 85.0 gives tier 3, color entry 2 and graphic
			// obj_PositionMatch[3]. Because of the int cast, 60.9 counts as 60 and lands in tier
			// 1.
			if(90 < (int)matchPercent)
			{
				matchGraphic = 4;
			}
			else if(80 < (int)matchPercent && (int)matchPercent <= 90)
			{
				matchGraphic = 3;
			}
			else if(60 < (int)matchPercent && (int)matchPercent <= 80)
			{
				matchGraphic = 2;
			}
			else if(1 <= (int)matchPercent && (int)matchPercent <= 60)
			{
				matchGraphic = 1;
			}
			else
			{
				// Below 1 percent the badge is hidden, and the label, tier graphics and animator
				// keep their previous state.
				obj_PositionMatch[0].SetActive(false);
				return;	
			}
			
			lb_formation.color = col_PositionMatch[matchGraphic - 1];
			lb_formation.text = TxtPercent;
			
			// Starts at 1 because element 0 is the badge itself, already switched on above.
			for(int i = 1; i < obj_PositionMatch.Length; ++i)
			{
				if(i == matchGraphic)
				{
					obj_PositionMatch[i].SetActive(true);
				}
				else
				{
					obj_PositionMatch[i].SetActive(false);
				}
			}
	
			Animator	animator;
			animator = obj_Formation_Animator.GetComponent<Animator>();
			if(animator != null)
			{
				// Tiers 1..3 show and play "Formation_nofitness"; tier 4 hides it. Without an
				// Animator component the object's active state is left unchanged.
				if(matchGraphic <= 3)
				{
					obj_Formation_Animator.SetActive(true);	
					
					animator.Play("Formation_nofitness");
				}
				else
				{
					obj_Formation_Animator.SetActive(false);					
				}
			}
		}
	}
	
	private void ShowAbilityBtn(bool bShow)
	{
		obj_AbilityBtn.SetActive( bShow );
	}
	
	/// <summary>
	/// Needs playerInfo; reads both grades from the owned card's table entry.
	/// </summary>
	private void UpdateCardGrade()
	{
		int maxGrade = playerInfo.tableOriginCardInfo.maxgrade;
		int curGrade = (int)playerInfo.tableOriginCardInfo.grade;
		
		UpdateCardGrade( maxGrade, curGrade );
	}
	
	/// <summary>
	/// Star i is lit when i &lt;= grade, so grades count from zero. For example, grade 2 with max
	/// grade 4 lights stars 0..2 and shows max stars 0..4. Grades beyond the array length just
	/// light every star.
	/// </summary>
	private void UpdateCardGrade(int maxGrade, int curGrade)
	{
		for(int i = 0; i < obj_StarOver.Length; ++i)
		{
			if(i <= curGrade)					obj_StarOver[i].SetActive(true);
			else								obj_StarOver[i].SetActive(false);
			
			if(i <= maxGrade)					obj_StarMax[i].SetActive(true);
			else								obj_StarMax[i].SetActive(false);
		}
	}
	
	private void UpdateLevel()
	{
		// Shows the max marker when the level equals the maximum for the card's grade. For
		// example, if GetMaxLevel returns 30, level 30 shows the max marker and level 29 the
		// normal one.
		UpdateLevel(playerInfo.level, playerInfo.level == TeamManagingMain.Instance.GetMaxLevel(playerInfo.tableOriginCardInfo.grade) );
	}
		
	private void UpdateLevel(int level, bool bMax)
	{
		if(bMax)
		{
			obj_LevelNomal.SetActive(false);
			obj_LevelMax.SetActive(true);
		}
		else
		{
			obj_LevelNomal.SetActive(true);
			obj_LevelMax.SetActive(false);
		}
		lb_Level.text = level.ToString();
	}
	
	private void UpdateExp()
	{
		// With no gauge sprite assigned, nothing is computed.
		if(sp_ExpGage != null)
		{
			float exp = 0;
			// The required amount comes from GetLevelAllExp for level + 1, with the flag set only
			// when type3 is 1. The fill is current-level experience divided by it, e.g. 250 of
			// 1000 fills 0.25.
			if( playerInfo.tableOriginCardInfo.type3 != 1 )
			{
				exp = TeamManagingMain.Instance.GetLevelAllExp(playerInfo.level + 1, playerInfo.tableOriginCardInfo.grade, false);
			}
			else
			{
				exp = TeamManagingMain.Instance.GetLevelAllExp(playerInfo.level + 1, playerInfo.tableOriginCardInfo.grade, true);
			}
			
			sp_ExpGage.fillAmount = playerInfo.currentLevelExp / exp;
		}
	}
	
	private void UpdateCondition()
	{
		UpdateCondition(playerInfo.condition);
	}
	
	/// <summary>
	/// Shows exactly one of the five condition icons for values 0..4. Any other value matches no
	/// case and leaves the icons as they were.
	/// </summary>
	private void UpdateCondition(int condition)
	{
		switch(condition)
		{
			case 0:
			{
				obj_Condition[0].SetActive(true);
				obj_Condition[1].SetActive(false);
				obj_Condition[2].SetActive(false);
				obj_Condition[3].SetActive(false);
				obj_Condition[4].SetActive(false);			
			}
			break;
			case 1:
			{
				obj_Condition[0].SetActive(false);
				obj_Condition[1].SetActive(true);
				obj_Condition[2].SetActive(false);
				obj_Condition[3].SetActive(false);
				obj_Condition[4].SetActive(false);			
			}
			break;		
			case 2:
			{
				obj_Condition[0].SetActive(false);
				obj_Condition[1].SetActive(false);
				obj_Condition[2].SetActive(true);
				obj_Condition[3].SetActive(false);
				obj_Condition[4].SetActive(false);			
			}
			break;
			case 3:
			{
				obj_Condition[0].SetActive(false);
				obj_Condition[1].SetActive(false);
				obj_Condition[2].SetActive(false);
				obj_Condition[3].SetActive(true);
				obj_Condition[4].SetActive(false);			
			}
			break;
			case 4:
			{
				obj_Condition[0].SetActive(false);
				obj_Condition[1].SetActive(false);
				obj_Condition[2].SetActive(false);
				obj_Condition[3].SetActive(false);
				obj_Condition[4].SetActive(true);			
			}
			break;
		}
	}
	
	private void UpdateInformationTabData()
	{
		// Each displayed value is the table base plus the owned bonus, truncated to int. For
		// example, base 62.0 with bonus 5.0 shows "67\n(+5)".
		int	defAbility = (int)(playerInfo.tableOriginCardInfo.defensive_ability + playerInfo.add_defensive_ability.v);
		int	addedDefAbility = (int)playerInfo.add_defensive_ability.v;
		int	dribbleAbility = (int)(playerInfo.tableOriginCardInfo.dribble_ability + playerInfo.add_dribble_ability.v);
		int	addedDribbleAbility = (int)playerInfo.add_dribble_ability.v;
		int	statAbility = (int)(playerInfo.tableOriginCardInfo.stamina_ability + playerInfo.add_stamina_ability.v);
		int	addedStatAbility = (int)playerInfo.add_stamina_ability.v;
		int	passAbility = (int)(playerInfo.tableOriginCardInfo.passing_ability + playerInfo.add_passing_ability.v);
		int	addedPassAbility = (int)playerInfo.add_passing_ability.v;
		int	shootAbility = (int)(playerInfo.tableOriginCardInfo.shoot_ability + playerInfo.add_shoot_ability.v);
		int	addedShootAbility = (int)playerInfo.add_shoot_ability.v;
		int	speedAbility = (int)(playerInfo.tableOriginCardInfo.speed_ability + playerInfo.add_speed_ability.v);
		int	addedSpeedAbility = (int)playerInfo.add_speed_ability.v;

		int goalKeepAbility = (int)(playerInfo.tableOriginCardInfo.catch_ability + playerInfo.add_catch_ability.v);
		int addedGoalKeepAbility = (int)playerInfo.add_catch_ability.v;

		// 골키퍼
		if( playerInfo.tableOriginCardInfo.position.CompareTo("GK") == 0 )
		{
			// Goalkeepers reuse the dribble slot for catch ability, with caption text 1506 instead
			// of 1507.
			lb_DribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1506);
			lb_Information_Dribble_Label.text = string.Format ("{0}\n(+{1})"	, goalKeepAbility,			addedGoalKeepAbility );
		}
		else // 필드 플레이어
		{
			lb_DribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1507);
			lb_Information_Dribble_Label.text = string.Format ("{0}\n(+{1})"	, dribbleAbility,			addedDribbleAbility );
		}

		lb_Information_Stamina_Label.text = string.Format ("{0}\n(+{1})"	, statAbility,			addedStatAbility );
		lb_Information_Shoot_Label.text = string.Format ("{0}\n(+{1})"	, shootAbility,			addedShootAbility );
		lb_Information_Pass_Label.text = string.Format ("{0}\n(+{1})"	, passAbility,			addedPassAbility );
		lb_Information_Defence_Label.text = string.Format ("{0}\n(+{1})"	, defAbility,			addedDefAbility );
		lb_Information_Speed_Label.text = string.Format ("{0}\n(+{1})"	, speedAbility,			addedSpeedAbility );

		// The average is looked up by playerCardID, so that field must already hold this card. It
		// is floored, e.g. 71.8 shows 71.
		lb_Information_Avg.text = Mathf.FloorToInt ( GameManager.Instance.GetAverageAbility( playerCardID ) ).ToString();

	}
	
	/// <summary>
	/// Table-only version: base values without the bonus line; the average label keeps its previous
	/// text.
	/// </summary>
	private void UpdateInformationTabData(GameManager.PlayerCard playerCardInfo)
	{
		int	defAbility = (int)playerCardInfo.defensive_ability;
		int	dribbleAbility = (int)playerCardInfo.dribble_ability;
		int	statAbility = (int)playerCardInfo.stamina_ability;
		int	passAbility = (int)playerCardInfo.passing_ability;
		int	shootAbility = (int)playerCardInfo.shoot_ability;
		int	speedAbility = (int)playerCardInfo.speed_ability;
		
		int goalKeepAbility = (int)playerCardInfo.catch_ability;

		// 골키퍼
		if( playerCardInfo.position.CompareTo("GK") == 0 )
		{
			lb_DribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1506);
			lb_Information_Dribble_Label.text = string.Format ("{0}",			goalKeepAbility );
		}
		else // 필드 플레이어
		{
			lb_DribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1507);
			lb_Information_Dribble_Label.text = string.Format ("{0}",			dribbleAbility  );
		}

		lb_Information_Stamina_Label.text = string.Format ("{0}",			statAbility  );
		lb_Information_Shoot_Label.text = string.Format ("{0}",			shootAbility );
		lb_Information_Pass_Label.text = string.Format ("{0}"	,			passAbility  );
		lb_Information_Defence_Label.text = string.Format ("{0}",			defAbility   );
		lb_Information_Speed_Label.text = string.Format ("{0}",			speedAbility );

	}
	
	// 스킬 탭 정보창
	private void UpdateSkill()
	{
		// For an owned card, the active potential index is matched against the first three table
		// potential slots, and the first match supplies the skill. A table-only card uses slot 0.
		// With no match the level is blank and text 1570 is shown; otherwise the level always
		// reads "(Lv.1)".
		GameManager.PotentialTable potentialTable = null;
		if (playerInfo != null)
		{
			// An index of zero or less skips the search and ends with the no-skill text.
			if ( playerInfo.GetPotentialIndex() > 0 )
			{
				int potentialTableIndex = -1;
				for(int i=0; i<3; i++)
				{
					if(playerInfo.tableOriginCardInfo.potential[i] == playerInfo.GetPotentialIndex() )
					{
						potentialTableIndex = i;
						
						potentialTable = GameManager.Instance.GetPotentialTable( playerInfo.tableOriginCardInfo.potential[i] );
						break;
					}
				}
			}
		}
		else if (PlayerInfoCard != null)
		{
			potentialTable = GameManager.Instance.GetPotentialTable( PlayerInfoCard.potential[0] );
		}
		
		if(potentialTable != null)
		{
			lb_SkillLevel.text = string.Format("(Lv.{0})", 1);
			lb_SkillName.text = potentialTable.name;
		}
		else
		{
			lb_SkillLevel.text = string.Empty;
			lb_SkillName.text = GameManager.Instance.GetLocalizationSystemTxt(1570);
		}
	}
	
	// 잠금상태 업데이트
	private void UpdateLock()
	{
		// Mirrors the lock state held by TeamManagingMain on the lock button sprites.
		if(TeamManagingMain.Instance.IsCardLock(playerCardID))
		{
			UpdateLockButtonSpriteState(true);
		}
		else
		{
			UpdateLockButtonSpriteState(false);
		}
	}

	// 대표 리더 표시
	public void UpdateReaderState()
	{
		// A card outside the formation cannot become captain: the off marker is shown and the
		// button is disabled along with its collider.
		if (playerCardSlotIndex == -1)
		{
			UpdateReader(false);
			
			// 캡틴으로 선택 못하도록, 표시가 안되도록
			SetRepresentPlayerSprite();
		}
		else
		{
			UpdateReader(true);
			
			long representID = 0L;
			// Same leader choice as when the card is drawn: in team management a pending
			// ChangeLeaderID wins.
			if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
			{
				if(TeamManagingMain.Instance.ChangeLeaderID != 0)
				{
					representID = TeamManagingMain.Instance.ChangeLeaderID;
				}
				else
				{
					representID = GameManager.Instance.representPlayerId.v;
				}
			}
			else
			{
				 representID = GameManager.Instance.representPlayerId.v;
			}
			
			// This second call sets the final marker state: on only when this card is that leader.
			UpdateReader(representID == playerCardID);
		}
	}
	
	public void	UpdateRecoverButtonState()
	{
		// Zero condition locks the recovery button; any other value unlocks it.
		if(playerInfo.condition == 0)
		{
			obj_RecoveryBtn_Lock.SetActive(true);
		}
		else
		{
			obj_RecoveryBtn_Lock.SetActive(false);
		}
	}
		
	/// <summary>
	/// At max level, growth is locked, and evolution is locked only if grade already equals max
	/// grade; otherwise it is unlocked and glows when FindEvolvableChaeck passes. Below max level,
	/// growth is open and evolution follows the same grade rule, without touching the glow. Reset
	/// is disabled at level 1.
	/// </summary>
	public void UpdateButtonState()
	{
		// 최대 레벨인가?
		if( TeamManagingMain.Instance.CheckMaxLevel(playerInfo.tableOriginCardInfo.grade, playerInfo.level) )
		{		
			// 진화버튼	
			if( playerInfo.tableOriginCardInfo.grade == playerInfo.tableOriginCardInfo.maxgrade )
			{
				obj_EvolutionBtn_Lock.SetActive(true);
			}
			else
			{
				obj_EvolutionBtn_Lock.SetActive(false);
				//이벤트가 진행중이고
				//등급업에 적용되는 카드가 포함되었다면
				if( TeamManagingMain.Instance.FindEvolvableChaeck( 0, playerInfo ) )
				{
					//버튼에 깜빡임 효과
					ef_EvolutionAvailableBtn.SetActive(true);
				}
				else
				{
					ef_EvolutionAvailableBtn.SetActive(false);
				}
			}
			
			//성장버튼
			obj_StrengthBtn_Lock.SetActive(true);
		}
		else
		{
			obj_StrengthBtn_Lock.SetActive(false);
			
			// 진화버튼
			if( playerInfo.tableOriginCardInfo.grade == playerInfo.tableOriginCardInfo.maxgrade )
			{
				obj_EvolutionBtn_Lock.SetActive(true);
			}
			else
			{
				obj_EvolutionBtn_Lock.SetActive(false);
			}
		}
		
		if(playerInfo.level == 1)
		{
			btn_Reset.isEnabled = false;	
		}
		else
		{
			btn_Reset.isEnabled = true;
		}
	}
		
	/// <summary>
	/// True shows the on marker and turns off the button's collider, leaving isEnabled as it was.
	/// False shows the off marker and re-enables both. The button object needs a BoxCollider.
	/// </summary>
	public void UpdateReader(bool bReader)
	{
		if(bReader)
		{
			obj_CaptainOn.SetActive(true);
			obj_CaptainOff.SetActive(false);
			
			btn_Captain.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			obj_CaptainOn.SetActive(false);
			obj_CaptainOff.SetActive(true);
			
			btn_Captain.isEnabled = true;
			btn_Captain.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	/// <summary>
	/// Disables the captain button both through isEnabled and through its collider.
	/// </summary>
	public void SetRepresentPlayerSprite()
	{
		btn_Captain.isEnabled = false;
		btn_Captain.gameObject.GetComponent<BoxCollider>().enabled = false;
	}

	public long GetPlayerCardID()
	{
		return playerCardID;
	}
	
	/// <summary>
	/// Redraws the card after a server change. When a main slot 0..10 is selected, its match
	/// percentage is passed to the card; otherwise -1 is passed. The full list and the selection
	/// are then told to refresh this ID, followed by the condition icon and stats. Does nothing
	/// without an owned card and a card visual.
	/// </summary>
	public void UpdatePlayerCardData()
	{
		if( playerInfo != null && selectCard != null)
		{
			string SlotPosition = playerInfo.tableOriginCardInfo.position;//선수포지션
			
			int playerIdx = TeamManagingMain.Instance.GetSelectMainPlayerIndex();
			if (0 <= playerIdx && playerIdx <= 10)
			{
				string SlotPos	= TeamManagingMain.Instance.SelectionPlayerScript.SlotPosition[playerIdx];
				float matchPercent	= TeamManagingMain.CalcPositionMatching(SlotPosition, SlotPos); //슬롯포지션과 선수포지션 조합 계산 결과	
				selectCard.MakePlayerCard(playerInfo, TeamManagingMain.Instance.ChangeUniform ,false, matchPercent);

			}
			else
			{
				selectCard.MakePlayerCard(playerInfo, TeamManagingMain.Instance.ChangeUniform ,false, -1.0f);
			}
				
			
			TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardData( playerCardID );

			TeamManagingMain.Instance.SelectionPlayerScript.UpdatePlayerCardData(playerCardID);
			
			UpdateCondition();
			
			UpdateInformationTabData();
		}
	}
	
	public void UpdateEmblemIcon(GameManager.PlayerCard playerCard)
	{
		int countrycode = -1;
		int clubcode = -1;

		// A null card is treated as having neither code.
		if(playerCard != null)
		{
			countrycode = playerCard.set_nation_code;
			clubcode = playerCard.set_club_code;
		}


		// With both codes -1 the method returns before touching either sprite, so icons from a
		// previously shown card remain.
		if(countrycode == -1 &&
			clubcode == -1)
		{
			return;
		}
		
		bool	bCountry = false;
		bool	bClub = false;
		// Walks emblemMap once and stops when both codes are found. Each match loads the emblem
		// atlas prefab and sets the sprite to "emblem_" plus the emblem's sprite number. A code
		// with no matching emblem leaves its sprite unchanged.
		foreach (KeyValuePair<int, System.Object> pair in GameManager.Instance.emblemMap) //지금은 에셋이 하나임
        {
			GameManager.Emblem emblem = pair.Value as GameManager.Emblem;
			
			if(bClub == true && bCountry == true)
				break;
			
			if(bCountry == false && emblem.set_code == countrycode)
			{
				GameObject obj_emblemMaster;//구단마크와 국가마크의 이미지를 가지고 있는 게임오브젝트
				
				obj_emblemMaster = Resource.Load<GameObject>("Graphic/UI/UI_Main/Emblem_Data/i_Emblem01");
				
				if ( null != obj_emblemMaster)
				{
					UIAtlas	atlas = obj_emblemMaster.GetComponent<UIAtlas>();
					if(atlas != null)
					{
						// The country sprite is switched off before the atlas swap and back on
						// after; the club sprite is only switched on.
						sp_Country.gameObject.SetActive(false);
						sp_Country.atlas = atlas;
						sp_Country.spriteName = "emblem_" + emblem.sprite_number;// 이미지의 이름
						sp_Country.gameObject.SetActive(true);
						
						bCountry = true;
					}
				}
			}
			
			if(bClub == false && emblem.set_code == clubcode)
			{
				GameObject obj_emblemMaster;//구단마크와 국가마크의 이미지를 가지고 있는 게임오브젝트
				
				obj_emblemMaster = Resource.Load<GameObject>("Graphic/UI/UI_Main/Emblem_Data/i_Emblem01");
				
				if ( null != obj_emblemMaster)
				{
					UIAtlas	atlas = obj_emblemMaster.GetComponent<UIAtlas>();
					if(atlas != null)
					{
						sp_Club.atlas = atlas;
						sp_Club.spriteName = "emblem_" + emblem.sprite_number;// 이미지의 이름
						sp_Club.gameObject.SetActive(true);
						
						bClub = true;
					}
				}
			}
		}
		
		// Only a code of -1 hides its sprite; the early return above covers the case where both
		// are -1.
		if(countrycode == -1)
		{
			sp_Country.gameObject.SetActive(false);
		}
		
		if(clubcode == -1)
		{
			sp_Club.gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Needs playerInfo, which is null after any handler that clears the identity.
	/// </summary>
	public int GetConditionState()
	{
		return playerInfo.condition;
	}
	#endregion
	
	// -----------
	private void RecoverButtonDown()
	{
		// While a tutorial runs, a click the current step rejects through Progress(false) is
		// swallowed; outside a tutorial the check passes.
		if(TutorialManager.Instance.isRunning() && !TutorialManager.Instance.Progress(false))
		{
			return;
		}	
		
		// The recovery cost comes from charge table 4 at the card's grade; with no entry, no popup
		// opens.
		GameManager.ChargeTable2	table2Info = GameManager.Instance.GetChargeDataListTable( 4, playerInfo.tableOriginCardInfo.grade);
		
		if ( null == table2Info ) {
			return;
		}
		
		// The popup calls back by method name "ClickChargeBasicOK" on this object. The cost is
		// stored for the log written after the result.
		TeamManagingMain.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.GOLD, this.gameObject, GameManager.Instance.GetLocalizationSystemTxt(1549), string.Empty, table2Info.cost,"ClickChargeBasicOK",false);
		saveRecoverPlayerConditionCost = table2Info.cost;
	}
	private void ClickChargeBasicOK()
	{
		if(TutorialManager.Instance.isRunning() && !TutorialManager.Instance.Progress(false))
		{
			return;
		}
		
		// Closes the cost popup, then runs UpdateChangeData for the selected card and continues in
		// RecoverPlayerCondition when it reports back.
		TeamManagingMain.Instance.OpenCostBasePopup(false, CostCheckPopup.ChargeState.GOLD, this.gameObject, string.Empty, string.Empty, 0,"ClickChargeBasicOK",false);
		TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1, -1, 0,false,RecoverPlayerCondition);
	}
	
	private void RecoverPlayerCondition(bool bSuccess, int resultValue)
	{
		if(bSuccess)
		{
			//현재 선수의 덱슬롯을 찾는다.
			int deckSlotIndex = -1;
			
			// The deck number sent is 1-based. It is the current multi-deck index + 1 when the
			// card is in that deck, otherwise the index of the deck holding it + 1, or 0 when no
			// deck holds it. For example, a card only in deck index 2 sends 3.
			if(TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(playerCardID))
			{
				deckSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex + 1;
			}
			else
			{
				deckSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(playerCardID);
				
				if(deckSlotIndex == -1)
				{
					deckSlotIndex = 0;
				}
				else
				{
					deckSlotIndex += 1;
				}
			}
			
			// Sends the current condition, the server form of the slot index and the deck number;
			// the reply goes to RecoverPlayerConditionResult.
			NetManager.Instance.RecoverPlayerConditionRequest(RecoverPlayerConditionResult, playerCardID, playerCardCode, playerInfo.condition,TeamManagingMain.GetPlayerServerSlotIndex(playerCardSlotIndex),0, deckSlotIndex);
			
			// Keeps the pre-recovery condition until the result arrives for logging.
			saveBeforeRecoverPlayerCondition = playerInfo.condition;
		}
	}
	
	private void RecoverPlayerConditionResult(bool bSuccess, int resultValue)
	{
		if(bSuccess)
		{
			// Clears the wait opened for this request before the views refresh.
			TeamManagingMain.Instance.CompleteServerRecv("WebReqUpdateCondition");
			
			//인벤토리, 팀 선수 정보 갱신.
			UpdatePlayerCardData();
			
			// Replays the recovery effect after the card views show the new condition.
			PlayRecoverEffect();
			
			//컨디션 30인 경우도 있으니 꼭 확인해서 버튼 상태 갱신.
			UpdateRecoverButtonState();
			
			// 선수컨디션 개선 성공
			GameManager.Instance.UpdateTopBar();
			
			((SoundManager)SoundManager.Instance).PlaySound( 1302 , 0f, 1f, false, 0f, null );
			
			// 미션: 선수컨디션 회복 횟수 갱신
			MissionManager.Instance.RecoveryPlayerCondition();			
			// The key players' average condition, as their total divided by 11.
			MissionManager.Instance.KeyPlayerAverageCondition( TeamManagingMain.Instance.GetCurrentKeyPlayerTotalCondition()/11f );
			
			
			int		afterCondition	= 0;
			// Re-reads the card because refreshed data holds the new condition; the log is written
			// only if the card is still owned.
			GameManager.PlayerInfo playerinfo = GameManager.Instance.GetMyPlayerCardInfo( this.playerCardID );
			if ( null != playerinfo ) 
			{			
				afterCondition = playerinfo.condition; 
			
				FenretoLogManager.Instance.Condition_Global( this.playerCardID, this.saveRecoverPlayerConditionCost, this.saveBeforeRecoverPlayerCondition, afterCondition );
			}
		}
	}
	
	// --- UI 버튼눌렀을떄 불리는 친구들
	public void ChangeButtonDown()
	{
		// The full-player tab opens before the tutorial check, so it happens even when the
		// tutorial blocks the rest.
		TeamManagingMain.Instance.TabMenu_Panel.AllPlayerTabButtonDown();
		
		if(TutorialManager.Instance.isRunning() && !TutorialManager.Instance.Progress(false))
		{
			return;
		}	
		
		// Only when a main or sub slot is selected: marks a change in progress and shows
		// recommendations. If this card is already in the selection, they are for the selected
		// slot; otherwise for this card's position.
		if(TeamManagingMain.Instance.GetSelectMainPlayerIndex() >= 0 || TeamManagingMain.Instance.GetSelectSubPlayerIndex() >= 0)
		{
			TeamManagingMain.Instance.bPlayerChange = true;
			
			if(TeamManagingMain.Instance.SelectionPlayerScript.IsSelectionPlayer(playerCardID))
			{
				TeamManagingMain.Instance.SelectionPlayerScript.ShowRecommendCard(TeamManagingMain.Instance.GetSelectMainPlayerIndex());
			}
			else
			{
				// Reads playerInfo here, before it is cleared below.
				TeamManagingMain.Instance.SelectionPlayerScript.ShowRecommendCard(playerInfo.tableOriginCardInfo.position);	
			}
		}
		
		// 이벤트 보내준 Panel에서 초기화 해주자
		playerCardID = 0;
		playerCardCode = -1;
		playerInfo = null;
		// From here on the panel holds no card until an initializer runs again; the message
		// prompts picking the replacement.
		TeamManagingMain.Instance.ShowMessage_SelectChangePlayer();
		PlayerCard_Panel_ConditionUp_EF.gameObject.SetActive( false );
		TeamManagingMain.Instance.CardDetail.Close();
	}
	
	private void CompareButtonDown()
	{
		// Same clearing and closing as ChangeButtonDown, but it enters compare mode instead of
		// change mode.
		TeamManagingMain.Instance.bPlayerCompare = true;
		
		// 이벤트 보내준 Panel에서 초기화 해주자
		playerCardID = 0;
		playerCardCode = -1;
		playerInfo = null;
		TeamManagingMain.Instance.ShowMessage_SelectComparePlayer();
		PlayerCard_Panel_ConditionUp_EF.gameObject.SetActive( false );
		TeamManagingMain.Instance.CardDetail.Close();
	}
	
	private void LevelUpButtonDown()
	{
		if(TutorialManager.Instance.isRunning() && !TutorialManager.Instance.Progress(false))
		{
			return;
		}	
		
		// Slot, ID and code are passed before the clearing below, so this call has to stay ahead
		// of it.
		TeamManagingMain.Instance.OpenPlayerLevelUpPopup(true, playerCardSlotIndex, playerCardID, playerCardCode);
		
		// 선택된 선수를 유지 시킴
		TeamManagingMain.Instance.AllPlayerScript.SetSelectingText(playerCardID);
		// 이벤트 보내준 Panel에서 초기화 해주자
		playerCardID = 0;
		playerCardCode = -1;
		playerInfo = null;
		PlayerCard_Panel_ConditionUp_EF.gameObject.SetActive( false );
		TeamManagingMain.Instance.CardDetail.Close();
	}
	
	private void EvolutionButtonDown()
	{
		// Evolution is allowed only for a card in no formation slot and no multi-deck. Otherwise
		// warning text 3051 is shown and the panel stays open.
		if(playerCardSlotIndex == -1 && TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex( playerCardID ) == -1 )
		{
			// Copied first because the identity fields are cleared before the evolution popup is
			// initialized.
			long evolutionTargetCardId = playerCardID; 
			
			// 이벤트 보내준 Panel에서 초기화 해주자
			playerCardID = 0;
			playerCardCode = -1;
			playerInfo = null;
			
			PlayerCard_Panel_ConditionUp_EF.gameObject.SetActive( false );
			TeamManagingMain.Instance.CardDetail.Close();
			
			TeamManagingMain.Instance.PlayerEvolutionPopupScript.Initialize(evolutionTargetCardId);
			TeamManagingMain.Instance.bPlayerEvolution = true;
			
			TeamManagingMain.Instance.AllPlayerScript.SetSelectingText(evolutionTargetCardId);
			TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer( true );
		}
		else
		{
			TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty,  GameManager.Instance.GetLocalizationSystemTxt(3051), string.Empty, string.Empty, 1);		
		}
	}
	
	private void LockButtonDown()
	{
		// Toggles the lock in TeamManagingMain, then mirrors the new state on the card visual, the
		// button sprites and the full-player list.
		if(TeamManagingMain.Instance.IsCardLock(playerCardID))
		{
			TeamManagingMain.Instance.ReleaseCardLock(playerCardID);
			
			IsCardLock(false);

			UpdateLockButtonSpriteState(false);
		}
		else
		{
			TeamManagingMain.Instance.SetCardLock(playerCardID);

			IsCardLock(true);

			UpdateLockButtonSpriteState(true);
		}
		
		TeamManagingMain.Instance.AllPlayerScript.UpdatePlayerCardLock(playerCardID);
	}
	
	public void IsCardLock(bool bLock)
	{
		if( selectCard != null)	
		{
			selectCard.ShowLock(bLock);		
		}
	}
	
	/// <summary>
	/// Sprite pair for the locked look and for the unlocked look of the lock button.
	/// </summary>
	private void UpdateLockButtonSpriteState(bool bLock)
	{
		if(bLock)
		{
			sp_LockBackground.spriteName = "Info_bt_003";
			sp_LockIcon.spriteName = "Icon_lock_002";
		}
		else
		{
			sp_LockBackground.spriteName = "Info_bt_001";
			sp_LockIcon.spriteName = "Icon_lock_003";
		}	
	}
	
	/// <summary>
	/// Shows the information tab and gives it the selected tab sprite.
	/// </summary>
	private void InformationButtonDown()
	{
		ob_Parent_PlayerInfo.SetActive(true);
		
		ob_Parent_Career.SetActive(false);
		
		sp_InfomationBtnImage.spriteName = "Info_but_tap_click";
		
		sp_TotalWinBtnImage.spriteName = "Info_but_tap_disabled";
	}
	
	private void TotalWinButtonDown()
	{
		ob_Parent_PlayerInfo.SetActive(false);
		
		ob_Parent_Career.SetActive(true);
		
		sp_InfomationBtnImage.spriteName = "Info_but_tap_disabled";
		
		sp_TotalWinBtnImage.spriteName = "Info_but_tap_click";
		
		
		// Loads the career record for this card, from cache or from the server.
		ReqTotalWinTabData(playerCardID);
	}
	
	private void RepresentPlayerButtonDown()
	{	
		// When CheckSlotChange reports pending slot changes, they are synced first through
		// UpdateChangeData with ReqRepresentPlayer as the continuation. Otherwise
		// ReqRepresentPlayer runs directly as if that step had succeeded.
		if( TeamManagingMain.Instance.CheckSlotChange() )
		{			
			// 멀티 덱의 캡틴이 변경되면 덱 전체 정보 업데이트
			TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1, -1, 0,false,ReqRepresentPlayer);
		}
		else
		{
			// 슬롯은 탈의실 갈아입힘등 기능상 변경사항이 없다면 단순 캡틴변경으로 처리
			ReqRepresentPlayer(true, 0);
		}
	}
	
	/// <summary>
	/// Opens the level-up result popup in goalkeeper or field mode and hands it this card's ID and
	/// slot as the base to reset. An unknown ID opens nothing.
	/// </summary>
	private void ResetStates()
	{		
		GameManager.PlayerInfo		ownerInfo;
		ownerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID);
		if(ownerInfo != null)
		{
			bool	bKeeper = false;
			if( ownerInfo.tableOriginCardInfo.position == "GK")
			{
				bKeeper = true;
			}
			
			// 초기화전 팝업을 띄워준다.
			TeamManagingMain.Instance.OpenLevelupResultPopup(true);
			TeamManagingMain.Instance.LevelupResultPopupScript.Initialize(bKeeper);
			// 초기화 시키려는 선수의 베이스를 정해준다.
			TeamManagingMain.Instance.LevelupResultPopupScript.SetBase(playerCardID, playerCardSlotIndex);
		}
	}
	
	private void ReqRepresentPlayer(bool bSuccess, int resultValue)
	{
		if (bSuccess) 
		{
			TeamManagingMain.Instance.CompleteServerRecv("ChangePlayer");
			
			// The captain marker is shown right away, before the server confirms.
			UpdateReader(true);
			if( selectCard != null)
			{
				selectCard.SetTeamLaederSprite(true);
			}
			
			int curPlayerDeckSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex;
			
			// If this card already leads the current deck, no request is sent.
			if(playerCardID == GameManager.Instance.MyTeamCardDeckList_forTeamManaging[curPlayerDeckSlotIndex].LeaderPlayerCardID)
			{
				return;
			}
			
			
			// 현재 대표 선수 카드를 찾은뒤 서버에 리더 변경을 요청하자!!
			for (int index = 0; index< 11;  ++index)
			{
				// A request goes out only if the card is among the current deck's 11 slots. It
				// carries the slot index found, the floored average ability and the 1-based deck
				// number.
				if(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[curPlayerDeckSlotIndex].PlayerCardID[index] == playerCardID)
				{
					float ability = GameManager.Instance.GetAverageAbility( playerCardID );
					NetManager.Instance.SetRepresentPlayerRequest(SetRepresentPlayerResult, index, Mathf.FloorToInt( ability ), TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex + 1 );
					TeamManagingMain.Instance.WaitServerRecv("RepresentPlayer");
					break;
				}
			}			
		}
	}
	
	/// <summary>
	/// Applies the confirmed leader to the selection sprite, the pending leader ID, the current
	/// deck and GameManager's stored representative ID.
	/// </summary>
	public void SetRepresentPlayerResult(bool bSuccess, int resultValue)
	{
		if(bSuccess)
		{
			TeamManagingMain.Instance.CompleteServerRecv("RepresentPlayer");
			
			// 선택창의 리더 갱신 해주자!!
			TeamManagingMain.Instance.SelectionPlayerScript.SetLeaderSprite(playerCardID);
			
			// 저장된 대표선수 ID도 바꿔주자!!
			TeamManagingMain.Instance.ChangeLeaderID = playerCardID;
			
			// 현재 대표 선수를 새로 변경된 대표 선수로 변경해주자!!
			TeamManagingMain.Instance.SelectionPlayerScript.ChangeCurrnetPlayerDeckTeamLeader(playerCardID);
			
			GameManager.Instance.representPlayerId.v = playerCardID;
			
			CardBaseGlobal	card = selectCard.GetComponent<CardBaseGlobal>();
		}
	}
	
	/// <summary>
	/// Returns at once while any server reply is pending. Otherwise it requests the record unless
	/// TeamManagingMain already holds it for this ID, in which case the stored values are shown
	/// directly.
	/// </summary>
	private void ReqTotalWinTabData(long uniqueID)
	{
		// 서버응답 대기 상태가 아닐때에만 보낸다.
		if ( TeamManagingMain.Instance.bWaitServerReceive ) 
		{
			return;
		}
		if ( !TeamManagingMain.Instance.IsGetRecordInfo(uniqueID) )
		{
			// The request uses the playerCardID field, and the reply lands in TotalWindDataResult.
			NetManager.Instance.SelectPlayerRecordRequest(TotalWindDataResult,playerCardID);
			TeamManagingMain.Instance.WaitServerRecv("SelectPlayerRecord");
		}
		else
		{
			UpdateTotalWinTabData();
		}
	}
	
	private void UpdateTotalWinTabData()
	{
		// Reads the card fresh by playerCardID; this local playerInfo hides the field of the same
		// name.
		GameManager.PlayerInfo	playerInfo = GameManager.Instance.GetMyPlayerCardInfo( this.playerCardID );
		if ( null != playerInfo )
		{
			float assist			= playerInfo.record_total_assist;
			float goal				= playerInfo.record_total_goal;
			float mvp				= playerInfo.record_total_mvp;
			float passCount			= (float)playerInfo.record_total_pass_count;
			float defenceSuccess	= playerInfo.record_total_defense_success;
			float playCount			= playerInfo.record_total_playe_count;	
			float saving			= playerInfo.record_total_saving;	
			// Both ratios are computed before their guards. The labels below show "0.0" when the
			// play or pass count is zero or less, so a computed value is displayed only for
			// positive counts. Pass success is success over count times 100, with one decimal.
			float averageScore		= playerInfo.record_total_cum_rating/playerInfo.record_total_playe_count;	
			float passSuccess		= playerInfo.record_total_pass_success/playerInfo.record_total_pass_count * 100.0f;	
		
			lb_TotalWin_Assist_Label.text 				= assist.ToString();
			lb_TotalWin_Goal_Label.text 				= goal.ToString();
			lb_TotalWin_MVP_Label.text 					= mvp.ToString();
			if(playerInfo.record_total_pass_count <= 0)
			{
				lb_TotalWin_PassSuccess_Label.text 			= "0.0";
			}
			else
			{
				lb_TotalWin_PassSuccess_Label.text 			= passSuccess.ToString("F1");
			}
			
			lb_TotalWin_PlayCount_Label.text 			= playCount.ToString( "F0" );
			lb_TotalWin_Saving_Label.text 				= saving.ToString( "F0" );
			if(playerInfo.record_total_playe_count <= 0)
			{
				lb_TotalWin_AverageScore_Label.text 		= "0.0";
			}
			else
			{
				lb_TotalWin_AverageScore_Label.text 		= averageScore.ToString("F1");
			}
			lb_Totalwin_DefenceSuccess_Label.text 		= playerInfo.record_total_defense_success.ToString("0");
			
			
			// Marks this ID as loaded so the next ReqTotalWinTabData shows stored values without a
			// request.
			TeamManagingMain.Instance.AddGetRecordInfo(playerCardID);
		}
	}
		
	public void TotalWindDataResult(bool bSuccess, int resultValue)
	{	
		if ( bSuccess ) 
		{
			TeamManagingMain.Instance.CompleteServerRecv("SelectPlayerRecord 성공");
			
			UpdateTotalWinTabData();
		}
	}
	
	/// <summary>
	/// Clears the card identity, closes each sub-popup that exists and hides the recovery effect.
	/// Slot index, IsWideUse and PlayerInfoCard are left untouched.
	/// </summary>
	public void ResetProcess()
	{
		playerCardID = 0;
		playerCardCode = -1;
		playerInfo = null;
		


		if (null != detailedInformation) {
			detailedInformation.Click_Close();
		}
		
		if (null != statInformation) {
			statInformation.Click_Close();
		}
		
		if (null != skillInformation) {
			skillInformation.Click_Close();
		}
		
		if (null != gradeInformation) {
			gradeInformation.Click_Close();
		}
		
		if (null != playerGetPlacePopup) {
			playerGetPlacePopup.Click_Close();
		}
		
		if( null != PlayerCard_Panel_ConditionUp_EF )
		{
			PlayerCard_Panel_ConditionUp_EF.gameObject.SetActive( false );
		}
	}

 	public void UpdatePotentialRequest(int itemCardCode)
	{
 	}

	private void UpdatePorentialResult(bool bSuccess, int resultValue)
	{		
		// Marks the potential request's wait as done whether or not it succeeded.
		TeamManagingMain.Instance.CompleteServerRecv("WebReqUpdatePotential");
		
		if ( bSuccess ) 
		{
		}
	}

	public void InitializePotentialRequest(int itemCardCode = 0)
	{	
	}
	private void InitializePotentialResult(bool bSuccess, int resultValue)
	{		
		if ( bSuccess ) 
		{		
		}
	}
	
	private void UpdateReaderSkill()
	{
	}

	public void UpdatePotentialInfo()
	{
	}
	
	// -----------
	public void PlayRecoverEffect()
	{
		// Switching off and then on sends the effect through disable and enable again, so it
		// restarts even while already showing.
		PlayerCard_Panel_ConditionUp_EF.SetActive( false );
		PlayerCard_Panel_ConditionUp_EF.SetActive( true );		
	}	
	
	private IEnumerator WaitConditionUpEffectEnd()
	{
		return null;
	}	
	
	private void Click_PlayerGetPlaceInformation()
	{
		if (null != statInformation) 
		{
			statInformation.Click_Close();
		}
		
		if(null != skillInformation)
		{
			skillInformation.Click_Close();
		}
		
		if(null != gradeInformation)
		{
			gradeInformation.Click_Close();
		}
		
		if(null != detailedInformation)
		{
			detailedInformation.Click_Close();
		}
		
		// The first click creates the popup under this panel, positions it by mode, fills it from
		// owned or table data, and registers an EscapeEventObject calling Click_Close at order
		// 140. Later clicks close it if shown, or refill it if hidden.
		if(null == playerGetPlacePopup)
		{
			GameObject	resObject = (GameObject)Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/New/PlayerGetPlaceInformation"));
			if(resObject != null)
			{
				resObject.gameObject.transform.parent = this.transform;
				if(!IsWideUse)
				{
					resObject.gameObject.transform.localPosition = new Vector3(95, -42, -100);
				}
				else
				{
					resObject.gameObject.transform.localPosition = new Vector3(96.5f, -35, -50);
				}
				
				resObject.transform.localScale = Vector3.one;
				resObject.transform.localRotation = Quaternion.identity;
				playerGetPlacePopup = resObject.GetComponent<PlayerGetPlaceInfomationPopup>();
				if(playerInfo != null)
				{
					playerGetPlacePopup.Initialize(playerInfo.tableOriginCardInfo, IsWideUse);
				}
				else
				{
					playerGetPlacePopup.Initialize(PlayerInfoCard, IsWideUse);
				}
				
				EscapeEventObject escapeObject = resObject.AddComponent<EscapeEventObject>();
				escapeObject.target = resObject;
				escapeObject.functionName = "Click_Close";
				escapeObject.order = 140;
			}
		}
		else 
		{
			if ( playerGetPlacePopup.gameObject.activeSelf ) 
			{
				playerGetPlacePopup.Click_Close();
			} 
			else
			{
				if(playerInfo != null)
				{
					playerGetPlacePopup.Initialize(playerInfo.tableOriginCardInfo, IsWideUse);
				}
				else  // 4,5,6번 이벤트 카드 등에서 PlayerInfoCard 정보 사용
				{
					playerGetPlacePopup.Initialize(PlayerInfoCard, IsWideUse);
				}
			}
		}
	}
	
	
	private void Click_PlayerDetailedInformation()
	{
		if(playerGetPlacePopup != null)
		{
			playerGetPlacePopup.Click_Close();
		}


		if(statInformation != null)
		{
			statInformation.Click_Close();
		}
		
		if(skillInformation != null)
		{
			skillInformation.Click_Close();
		}
		
		if(gradeInformation != null)
		{
			gradeInformation.Click_Close();
		}
		
		if(detailedInformation == null)
		{
			GameObject	resObject = (GameObject)Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/New/DetailedInformation"));
			if(resObject != null)
			{
				resObject.gameObject.transform.parent = this.transform;
				
				if(!IsWideUse)
				{
					// Owned mode offsets by the negative of the parent's local x and y; wide mode
					// uses a fixed offset.
					resObject.gameObject.transform.localPosition = new Vector3(-this.transform.parent.localPosition.x, -this.transform.parent.localPosition.y, -100);
				}
				else
				{
					resObject.gameObject.transform.localPosition = new Vector3(-365.0f, 0, -100);
				}
				resObject.transform.localScale = Vector3.one;
				resObject.transform.localRotation = Quaternion.identity;
				detailedInformation = resObject.GetComponent<PlayerDetailedInformation>();
				if(playerInfo != null)
				{
					detailedInformation.Initialize(playerInfo.tableOriginCardInfo, uniformCode, IsWideUse);
				}
				else  // 4,5,6번 이벤트 카드 등에서 PlayerInfoCard 정보 사용
				{
					detailedInformation.Initialize(PlayerInfoCard, uniformCode, IsWideUse);
				}
				
				EscapeEventObject escapeObject = resObject.AddComponent<EscapeEventObject>();
				escapeObject.target = resObject;
				escapeObject.functionName = "Click_Close";
				escapeObject.order = 140;
			}
		}
		else 
		{
			if ( detailedInformation.gameObject.activeSelf ) 
			{
				detailedInformation.Click_Close();
			} 
			else 
			{
				if(playerInfo != null)
				{
					detailedInformation.Initialize(playerInfo.tableOriginCardInfo, uniformCode, IsWideUse);
				}
				else  // 4,5,6번 이벤트 카드 등에서 PlayerInfoCard 정보 사용
				{
					detailedInformation.Initialize(PlayerInfoCard, uniformCode, IsWideUse);
				}
			}
	
		}
		
	}
	
	private void Click_AbilityBtn()
	{
		if(playerGetPlacePopup != null)
		{
			playerGetPlacePopup.Click_Close();
		}
		
		if(detailedInformation != null)
		{
			detailedInformation.Click_Close();
		}
		
		if(skillInformation != null)
		{
			skillInformation.Click_Close();
		}
		
		if(gradeInformation != null)
		{
			gradeInformation.Click_Close();
		}
		
		if(statInformation == null)
		{
			GameObject	resObject = (GameObject)Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/New/PlayerStatsInformation"));
			if(resObject != null)
			{
				resObject.gameObject.transform.parent = this.transform;
				resObject.gameObject.transform.localPosition = new Vector3(-this.transform.parent.localPosition.x, -this.transform.parent.localPosition.y, -100);
				resObject.transform.localScale = Vector3.one;
				resObject.transform.localRotation = Quaternion.identity;
				statInformation = resObject.GetComponent<PlayerStatInformation>();
				
				if(detailedInformation != null)
				{
					detailedInformation.Click_Close();
				}
				if(skillInformation != null)
				{
					skillInformation.Click_Close();				
				}
				if(gradeInformation != null)
				{
					gradeInformation.Click_Close();
				}
				
				// The stats popup is opened only for owned cards, in goalkeeper mode when the
				// position is "GK".
				if(playerInfo != null)
				{
					statInformation.Open(playerInfo.tableOriginCardInfo.position == "GK");
				}
				
				EscapeEventObject escapeObject = resObject.AddComponent<EscapeEventObject>();
				escapeObject.target = resObject;
				escapeObject.functionName = "Click_Close";
				escapeObject.order = 140;
			}
		}
		else 
		{
			if ( statInformation.gameObject.activeSelf ) 
			{
				statInformation.Click_Close();
			}
			else
			{
				if(playerInfo != null)
				{
					statInformation.Open(playerInfo.tableOriginCardInfo.position == "GK");
				}
			}
		}
	}
	
	private void Click_SkillInofmation()
	{
		if(playerGetPlacePopup != null)
		{
			playerGetPlacePopup.Click_Close();
		}
		
		if(detailedInformation != null)
		{
			detailedInformation.Click_Close();
		}
		
		if(statInformation != null)
		{
			statInformation.Click_Close();
		}
		
		if(gradeInformation != null)
		{
			gradeInformation.Click_Close();
		}
		
		if(skillInformation == null)
		{
			GameObject	resObject = (GameObject)Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/New/SkillInformation"));
			if(resObject != null)
			{
				resObject.gameObject.transform.parent = this.transform;
				
				if(!IsWideUse)
				{
					resObject.gameObject.transform.localPosition = new Vector3(-this.transform.parent.localPosition.x, -this.transform.parent.localPosition.y, -100);
				}
				else
				{
					resObject.gameObject.transform.localPosition = new Vector3(-365.0f, 0, -100);
				}
				resObject.transform.localScale = Vector3.one;
				resObject.transform.localRotation = Quaternion.identity;
				skillInformation = resObject.GetComponent<SkillInformationScript>();
				if(playerInfo != null)
				{
					skillInformation.Initialize(playerInfo,IsWideUse);
				}
				else
				{
					
					skillInformation.Initialize(PlayerInfoCard,IsWideUse);
				}
				
				
				EscapeEventObject escapeObject = resObject.AddComponent<EscapeEventObject>();
				escapeObject.target = resObject;
				escapeObject.functionName = "Click_Close";
				escapeObject.order = 140;
			}
		}
		else 
		{
			if ( skillInformation.gameObject.activeSelf ) 
			{
				skillInformation.Click_Close();
			} 
			else 
			{
				if(playerInfo != null)
				{
					skillInformation.Initialize(playerInfo,IsWideUse);
				}
				else  // 4,5,6번 이벤트 카드 등에서 PlayerInfoCard 정보 사용
				{
					skillInformation.Initialize(PlayerInfoCard,IsWideUse);
				}
			}
		}
	}
	
	private void Click_GradeInfomation()
	{
		if(playerGetPlacePopup != null)
		{
			playerGetPlacePopup.Click_Close();
		}
		
		if(detailedInformation != null)
		{
			detailedInformation.Click_Close();
		}
		
		if(statInformation != null)
		{
			statInformation.Click_Close();
		}
		
		if(skillInformation != null)
		{
			skillInformation.Click_Close();
		}
		
		// The grade popup is unavailable in wide-use mode; the other popups are still closed
		// first.
		if(IsWideUse)
		return;

		
		if(gradeInformation == null)
		{
			GameObject	resObject = (GameObject)Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/New/GradeInformation"));
			if(resObject != null)
			{
				resObject.gameObject.transform.parent = this.transform;
				// Offset by the parent's negative local x only, placed further forward on z than
				// the other popups.
				resObject.gameObject.transform.localPosition = new Vector3(-this.transform.parent.localPosition.x, 0, -300);
				resObject.transform.localScale = Vector3.one;
				resObject.transform.localRotation = Quaternion.identity;
				gradeInformation = resObject.GetComponent<GradePagePopup>();
				
				EscapeEventObject escapeObject = resObject.AddComponent<EscapeEventObject>();
				escapeObject.target = resObject;
				escapeObject.functionName = "Click_Close";
				escapeObject.order = 140;
			}
		}		
		
		// Opens on every click, without the show/hide toggle the other popups use.
		gradeInformation.Open();		
	}
}
