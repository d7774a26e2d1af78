/*
 * Drives a popup that shows a player card's ability totals in a "present" column and a "next"
 * column, each next value marked up, down or unchanged. Before_* fields hold a snapshot of the
 * card's bonus values, and the next column is always compared against that snapshot. A
 * redistribution runs in this order: ClickChargeBasicOK or LevelUpRestore, then UpdateChangeData,
 * RedistAbilityRequest and RedistributeAbilityRequest, which takes the snapshot and sends the
 * request. RedistributeAbilityRequestResult then either plays the effect, whose end calls
 * RedistributeAbilityProcess, or restores the layout through ResultevelUpRestore. bPlayEffect and
 * the "WebReqRedistributeAbility" server wait stay set until one of those paths, or a failed
 * reply, clears them.
 */
using UnityEngine;

public class RedistributionPopup : MonoBehaviour {

	////////////////////////////////////////////////////////////////////////
	// valuables
	public UILabel ResultTitle_Label;
	public UILabel lb_Present_Title;	// 현재 Lv-XX
	public UILabel lb_Next_Title;		// 변경 Lv-XX
	
	public UILabel[] lb_presentAbility;	// 현재 능력치
	public UILabel[] lb_presentAbilityAdd;	// 현재 증가 능력치
	public UISprite[] img_presentAbility;	// 현재 아이콘
	public UILabel[] lb_nextAbility;	// 변경 능력치
	public UILabel[] lb_nextAbilityAdd;	// 변경 증가 능력치
	public UISprite[] img_nextAbility;	// 변경 아이콘
	public Color[] color_abilityText;

	public UILabel lb_presentDribbleText;	// 현재 스탯 justShoot
	public UILabel lb_nextText;				// 변경 스탯 justShoot	

	public Animator ani_levelUp_Success_EF;

    public GameObject obj_restore_parent;
    public GameObject obj_basic_parent;
    public GameObject obj_levelUp_parent;

    public GameObject obj_resultCard;

    GameManager.PlayerInfo currentPlayerInfo;
    /// <summary>
    /// Stays -1 until SetBase stores a slot; it is converted by GetPlayerServerSlotIndex only when
    /// the request is sent.
    /// </summary>
    int currentCardSlotIndex = -1;
    /// <summary>
    /// Created once by Initialize and reused; MakePlayerCard redraws it whenever the shown player
    /// changes.
    /// </summary>
    CardBaseGlobal ResultCard;




    /// <summary>
    /// Bonus values captured before an action; SetBaseLeveUp, IsRedistributionUpdate and
    /// SetAbilityChange all compare the card's current bonuses with these.
    /// </summary>
    int Before_DefenceAdd = 0;
    int Before_DribbleAdd = 0;
    int Before_HealthAdd = 0;
    int Before_PassAdd = 0;
    int Before_ShootAdd = 0;
    int Before_SpeedAdd = 0;
    int Before_Catch = 0;

    int AbilityRedistributeType = 0;	//	능력치 재분배 타입	0:재분배, 1:초기화

	/// <summary>
	/// Created on first use by RedistributeEffectStart and kept as a child of this popup, so later
	/// runs reuse the same instance.
	/// </summary>
	private GameObject LevelUpResult_Panel_Redistribution_ef;
	bool[] AbilityChangeCheck = new bool[6];	//	r_Health, r_Shoot, r_Dribble, r_Pass, r_Defence, r_Speed
	/// <summary>
	/// While true, LevelUpResultSubmiButtonDown returns without closing the popup.
	/// </summary>
	bool bPlayEffect = false;
	////////////////////////////////////////////////////////////////////////
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	////////////////////////////////////////////////////////////////////////
	// functions

    public void Initialize(bool bKeeper,int abilityRedistributeType=0)
    {


        // Label text ids 1887 and 1888 are used as a pair everywhere in this class: 1887 when the
        // dribble row holds catch values, 1888 otherwise.
        if (bKeeper)
        {
            lb_presentDribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1887);
            lb_nextText.text = GameManager.Instance.GetLocalizationSystemTxt(1887);
        }
        else
        {
            lb_presentDribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1888);
            lb_nextText.text = GameManager.Instance.GetLocalizationSystemTxt(1888);
        }
        
        if(ResultCard == null)
        {
            // Only the first Initialize builds the card; its transform is reset after parenting so
            // it sits at the origin of obj_resultCard with unit scale.
            GameObject card = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
            card = Instantiate(card) as GameObject;
            ResultCard = card.GetComponent<CardBaseGlobal>();
            ResultCard.transform.parent = obj_resultCard.transform;
            ResultCard.transform.localPosition = Vector3.zero;
            ResultCard.transform.localScale = Vector3.one;
            ResultCard.transform.localRotation = Quaternion.identity;
            ResultCard.gameObject.SetActive(true);

        }


        // Sets the redistribution wait flag on TeamManagingMain each time the popup is
        // initialized.
        TeamManagingMain.Instance.bWaitAbilityRedistribution = true;
	   
		// effect disable, 효과 UI가 너무 화려하여 팝업창 끌 경우 잔상이 남아있음.
		if(LevelUpResult_Panel_Redistribution_ef != null)
		{
			// Hiding the effect here keeps a previous run from still showing when the popup is
			// opened again.
			LevelUpResult_Panel_Redistribution_ef.SetActive(false);
		}
		
		// 성공 Effect
		if(ani_levelUp_Success_EF.gameObject)
		{
			ani_levelUp_Success_EF.gameObject.SetActive(false);
		}

        // Basic layout is the starting state; level-up and restore layouts are turned on only by
        // SetBaseLeveUp and RedistributeAbilityProcess.
        obj_basic_parent.SetActive(true);
        obj_restore_parent.SetActive(false);
        obj_levelUp_parent.SetActive(false);
    }

	/// <summary>
	/// Stores the "before" bonuses; SetBaseLeveUp expects this to have been called first, since it
	/// builds its present column from these values.
	/// </summary>
	public void SetBeforeAddAbility(int DefenceAdd, int DribbleAdd, int HealthAdd, int PassAdd, int ShootAdd, int SpeedAdd, int CatchAdd)
	{
		Before_DefenceAdd = DefenceAdd;
		Before_DribbleAdd = DribbleAdd;
		Before_HealthAdd = HealthAdd;
		Before_PassAdd = PassAdd;
		Before_ShootAdd = ShootAdd;
		Before_SpeedAdd = SpeedAdd;
		Before_Catch = CatchAdd;
	}
	/// <summary>
	/// Returns the snapshot in the order shoot, dribble, defence, pass, speed, catch, health, the
	/// same order RedistributeAbilityRequestResult uses for AfterInfo so the log can pair entries
	/// by index.
	/// </summary>
	public int[] GetBeforeAddAbility()
	{
		int[] AbilityInfo = new int[7] {0,0,0,0,0,0,0};
		AbilityInfo[0] = Before_ShootAdd;
		AbilityInfo[1] = Before_DribbleAdd;
		AbilityInfo[2] = Before_DefenceAdd;
		AbilityInfo[3] = Before_PassAdd;
		AbilityInfo[4] = Before_SpeedAdd;
		AbilityInfo[5] = Before_Catch;
		AbilityInfo[6] = Before_HealthAdd;

		return AbilityInfo;
	}

	public void Set(long id)
	{
	}
	
	public void SetPlus(long id)
	{
	}
	
	public void SetRecent(long id, int _catch, int _defence, int _dribble, int _pass, int _shoot, int _speed, int _strength, int uplevel)
	{
	}
	
	public void SetPlusRecent(long id, int _catch, int _defence, int _dribble, int _pass, int _shoot, int _speed, int _strength, int uplevel)
	{
	}
	
	/// <summary>
	/// Returns with nothing changed when the id is not among the player's cards, so every label
	/// keeps its previous text.
	/// </summary>
	public void SetBase(long id, int cardSlotIndex)
	{
        currentPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(id);

        if (currentPlayerInfo == null)
            return;


		// Switches the popup to the redistribution titles, replacing the level numbers
		// SetBaseLeveUp writes.
		ResultTitle_Label.text = GameManager.Instance.GetLocalizationSystemTxt(2537);
		lb_Present_Title.text = GameManager.Instance.GetLocalizationSystemTxt(2538);
		lb_Next_Title.text = GameManager.Instance.GetLocalizationSystemTxt(2539);

        
        currentCardSlotIndex = cardSlotIndex;
		

        

		
		// Ability
		int HealthAbility = (int)(currentPlayerInfo.tableOriginCardInfo.stamina_ability + currentPlayerInfo.add_stamina_ability.v);
		// Each total is table base plus current bonus; for example stamina_ability 50 with
		// add_stamina_ability 7 shows 57.
		int ShootAbility = (int)(currentPlayerInfo.tableOriginCardInfo.shoot_ability + currentPlayerInfo.add_shoot_ability.v);
		int DribbleAbility = (int)(currentPlayerInfo.tableOriginCardInfo.dribble_ability + currentPlayerInfo.add_dribble_ability.v);
		int PassAbility = (int)(currentPlayerInfo.tableOriginCardInfo.passing_ability + currentPlayerInfo.add_passing_ability.v);
		int DefenceAbility = (int)(currentPlayerInfo.tableOriginCardInfo.defensive_ability + currentPlayerInfo.add_defensive_ability.v);
		int SpeedAbility = (int)(currentPlayerInfo.tableOriginCardInfo.speed_ability + currentPlayerInfo.add_speed_ability.v);
		

		// 증가정보 확인
		int HealthAdd = (int)currentPlayerInfo.add_stamina_ability.v;
		int ShootAdd = (int)currentPlayerInfo.add_shoot_ability.v;
		int DribbleAdd = (int)currentPlayerInfo.add_dribble_ability.v;
		int PassAdd = (int)currentPlayerInfo.add_passing_ability.v;
		int DefenceAdd = (int)currentPlayerInfo.add_defensive_ability.v;
		int SpeedAdd = (int)currentPlayerInfo.add_speed_ability.v;


        // 특수포지션 체크
        if (currentPlayerInfo.tableOriginCardInfo.position == "GK")
        {
            // A goalkeeper shows catch in the dribble row (index 2), so that row's total switches
            // to catch base plus catch bonus.
            lb_presentDribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1887);
            lb_nextText.text = GameManager.Instance.GetLocalizationSystemTxt(1887);
            DribbleAbility = (int)(currentPlayerInfo.tableOriginCardInfo.catch_ability + currentPlayerInfo.add_catch_ability.v);
            DribbleAdd = (int)(currentPlayerInfo.add_catch_ability.v);
        }
        else
        {
            lb_presentDribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1888);
            lb_nextText.text = GameManager.Instance.GetLocalizationSystemTxt(1888);
        }


		
		// 일단 현재 스탯 넣어두기
		lb_nextAbility[0].text = lb_presentAbility[0].text = HealthAbility.ToString();
		// Both columns get the same totals, so before any change the next column simply mirrors
		// the present one.
		lb_nextAbility[1].text = lb_presentAbility[1].text = ShootAbility.ToString();
		lb_nextAbility[2].text = lb_presentAbility[2].text = DribbleAbility.ToString();
		lb_nextAbility[3].text = lb_presentAbility[3].text = PassAbility.ToString();
		lb_nextAbility[4].text = lb_presentAbility[4].text = DefenceAbility.ToString();
		lb_nextAbility[5].text = lb_presentAbility[5].text = SpeedAbility.ToString();
		
		// Assumes lb_nextAbilityAdd, img_nextAbility and lb_nextAbility are equally long; every
		// next row starts with no delta, no icon and the NONE colour.
		for(int i=0; i<lb_nextAbilityAdd.Length; i++)
		{
			lb_nextAbilityAdd[i].gameObject.SetActive(false);
			img_nextAbility[i].gameObject.SetActive(false);
			lb_nextAbility[i].color = color_abilityText[(int)CardBaseGlobal.RESULT_ABILITY.NONE];
		}

		if(ResultCard != null)
		{
			// The card is redrawn only when Initialize has already created it.
			ResultCard.MakePlayerCard(currentPlayerInfo, TeamManagingMain.Instance.ChangeUniform);
		}
    }

    /// <summary>
    /// 선수강화 후 결과창 팝업시 사용하는 함수
    /// </summary>
    /// <param name="info"></param>
    /// <param name="BeforeLevel"></param>
    /// <param name="greateSuccess"></param>
    public void SetBaseLeveUp(GameManager.PlayerInfo info, int BeforeLevel,bool greateSuccess=false)
    {
        // A null info returns before the layout switches, leaving the popup in its previous state.
        if (info == null)
            return;

        obj_levelUp_parent.SetActive(true);
        obj_basic_parent.SetActive(false);
        obj_restore_parent.SetActive(false);

        currentPlayerInfo = info;

        ResultTitle_Label.text = GameManager.Instance.GetLocalizationSystemTxt(2536);
       
        lb_Present_Title.text = string.Format("{0} Lv",BeforeLevel);
        // Titles show raw levels here, e.g. BeforeLevel 4 and new level 5 give "4 Lv" and "5 Lv".
        lb_Next_Title.text = string.Format("{0} Lv", currentPlayerInfo.level);


        if (ResultCard != null)
        {
            ResultCard.MakePlayerCard(currentPlayerInfo, TeamManagingMain.Instance.ChangeUniform);
        }




        //Ability
        int HealthAbility = (int)(currentPlayerInfo.tableOriginCardInfo.stamina_ability + Before_HealthAdd);
        // The present column uses the snapshot bonuses rather than the card's current ones, so it
        // shows the stats as they were before the level-up.
        int ShootAbility = (int)(currentPlayerInfo.tableOriginCardInfo.shoot_ability + Before_ShootAdd);
        int DribbleAbility = (int)(currentPlayerInfo.tableOriginCardInfo.dribble_ability + Before_DribbleAdd);
        int DribbleAdd = Before_DribbleAdd;
        int PassAbility = (int)(currentPlayerInfo.tableOriginCardInfo.passing_ability + Before_PassAdd);
        int DefenceAbility = (int)(currentPlayerInfo.tableOriginCardInfo.defensive_ability + Before_DefenceAdd);
        int SpeedAbility = (int)(currentPlayerInfo.tableOriginCardInfo.speed_ability + Before_SpeedAdd);

        // 특수포지션 체크
        if (currentPlayerInfo.tableOriginCardInfo.position == "GK")
        {
            lb_presentDribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1887);
            lb_nextText.text = GameManager.Instance.GetLocalizationSystemTxt(1887);
            DribbleAbility = (int)(currentPlayerInfo.tableOriginCardInfo.catch_ability + Before_Catch);
            DribbleAdd = (int)(Before_Catch);

        }
        else
        {
            lb_presentDribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1888);
            lb_nextText.text = GameManager.Instance.GetLocalizationSystemTxt(1888);
        }




        // Only the present column is written here; IsRedistributionUpdate fills the next column
        // and its arrows right after.
        lb_presentAbility[0].text = HealthAbility.ToString();
        lb_presentAbility[1].text = ShootAbility.ToString();
        lb_presentAbility[2].text = DribbleAbility.ToString();
        lb_presentAbility[3].text = PassAbility.ToString();
        lb_presentAbility[4].text = DefenceAbility.ToString();
        lb_presentAbility[5].text = SpeedAbility.ToString();


        IsRedistributionUpdate();

        // 성공 Effect
		if(ani_levelUp_Success_EF)
		{
	        ani_levelUp_Success_EF.gameObject.SetActive(true);
			// greateSuccess only picks which animation state plays; the effect object is activated
			// either way.
			if(greateSuccess)
			{
		        ani_levelUp_Success_EF.Play("UI_CardObject_LevelUp_Success_X2_EF");
			}
			else
			{
		        ani_levelUp_Success_EF.Play("UI_CardObject_LevelUp_Success_EF");
			}
		}
    }

	/// <summary>
	/// Needs currentPlayerInfo set by SetBase or SetBaseLeveUp first; it fills the next column from
	/// the card's current bonuses and marks each row against the Before_* snapshot.
	/// </summary>
	public void IsRedistributionUpdate()
	{
		// 1. 스탯 정보
		// Ability
		int HealthAbility = (int)(currentPlayerInfo.tableOriginCardInfo.stamina_ability + currentPlayerInfo.add_stamina_ability.v);
		int ShootAbility = (int)(currentPlayerInfo.tableOriginCardInfo.shoot_ability + currentPlayerInfo.add_shoot_ability.v);
		int DribbleAbility = (int)(currentPlayerInfo.tableOriginCardInfo.dribble_ability + currentPlayerInfo.add_dribble_ability.v);
		int PassAbility = (int)(currentPlayerInfo.tableOriginCardInfo.passing_ability + currentPlayerInfo.add_passing_ability.v);
		int DefenceAbility = (int)(currentPlayerInfo.tableOriginCardInfo.defensive_ability + currentPlayerInfo.add_defensive_ability.v);
		int SpeedAbility = (int)(currentPlayerInfo.tableOriginCardInfo.speed_ability + currentPlayerInfo.add_speed_ability.v);
		

		// 증가정보 확인
		int HealthAdd = (int)currentPlayerInfo.add_stamina_ability.v;
		int ShootAdd = (int)currentPlayerInfo.add_shoot_ability.v;
		int DribbleAdd = (int)currentPlayerInfo.add_dribble_ability.v;
		int PassAdd = (int)currentPlayerInfo.add_passing_ability.v;
		int DefenceAdd = (int)currentPlayerInfo.add_defensive_ability.v;
		int SpeedAdd = (int)currentPlayerInfo.add_speed_ability.v;


        // 특수포지션 체크
        int TempAdd = Before_DribbleAdd;
        // For a goalkeeper the dribble row compares catch bonus against Before_Catch instead of
        // Before_DribbleAdd, matching the catch total shown in that row.
        if (currentPlayerInfo.tableOriginCardInfo.position == "GK")
        {
            lb_presentDribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1887);
            lb_nextText.text = GameManager.Instance.GetLocalizationSystemTxt(1887);

            DribbleAbility = (int)(currentPlayerInfo.tableOriginCardInfo.catch_ability + currentPlayerInfo.add_catch_ability.v);
            DribbleAdd = (int)(currentPlayerInfo.add_catch_ability.v);
            TempAdd = (int)(Before_Catch);
        
        }
        else
        {
            lb_presentDribbleText.text = GameManager.Instance.GetLocalizationSystemTxt(1888);
            lb_nextText.text = GameManager.Instance.GetLocalizationSystemTxt(1888);
        }



        // Next totals are base plus current bonus, the same sum SetBase uses for the present
        // column.
        lb_nextAbility[0].text = HealthAbility.ToString();
		lb_nextAbility[1].text = ShootAbility.ToString();
		lb_nextAbility[2].text = DribbleAbility.ToString();
		lb_nextAbility[3].text = PassAbility.ToString();
		lb_nextAbility[4].text = DefenceAbility.ToString();
		lb_nextAbility[5].text = SpeedAbility.ToString();


        string sPlus = "Icon_up";
        string sKeep = "Icon_middle";
        string sMinus = "Icon_down";
		// 리드로우
		for(int i=0; i<lb_nextAbilityAdd.Length; i++)
		{
			// Every delta label and icon is switched on first; rows that turn out unchanged are
			// hidden again in the loop below.
			lb_nextAbilityAdd[i].gameObject.SetActive(true);
			img_nextAbility[i].gameObject.SetActive(true);
		}
        // after and before hold the bonus pair of the row being drawn; the switch below sets them
        // for indexes 0 to 5.
        int after = HealthAdd;
        int before = Before_HealthAdd;

        int n = 0;
		// Row order is health, shoot, dribble or catch, pass, defence, speed, matching the label
		// order used in SetBase.
		for(int i=0; i<lb_nextAbility.Length; i++)	
		{
        n = i;

            switch (i)
            {
                case 0: after = HealthAdd; before = Before_HealthAdd; break;
                case 1: after = ShootAdd; before = Before_ShootAdd; break;
                case 2: after = DribbleAdd; before = TempAdd; break;
                case 3: after = PassAdd; before = Before_PassAdd; break;
                case 4: after = DefenceAdd; before = Before_DefenceAdd; break;
                case 5: after = SpeedAdd; before = Before_SpeedAdd; break;

                default:
                    break;
            }

            // 증가는 +기호, 상승 Icon
            if(after > before)
            {
                // Example: Before_ShootAdd 3 and shoot bonus 5 give "(+2)", the PLUS colour and
                // the up icon.
                lb_nextAbility[n].color = color_abilityText[(int)CardBaseGlobal.RESULT_ABILITY.PLUS];
                lb_nextAbilityAdd[n].color = color_abilityText[(int)CardBaseGlobal.RESULT_ABILITY.PLUS];
                lb_nextAbilityAdd[n].text = string.Format("(+{0})",(after - before));
                img_nextAbility[n].spriteName = sPlus;
            }
            // 감소는 -기호, 하강 Icon
            else if(after < before)
            {
                // The difference is already negative, so the format adds no sign: before 5 and
                // after 2 give "(-3)".
                lb_nextAbility[n].color = color_abilityText[(int)CardBaseGlobal.RESULT_ABILITY.MINUS];
                lb_nextAbilityAdd[n].color = color_abilityText[(int)CardBaseGlobal.RESULT_ABILITY.MINUS];
                lb_nextAbilityAdd[n].text = string.Format("({0})", (after - before));
                img_nextAbility[n].spriteName = sMinus;
            }
            // 변화없음
            else
            {
                // Equal values show only the total in the NONE colour, with delta and icon hidden.
                lb_nextAbility[n].color = color_abilityText[(int)CardBaseGlobal.RESULT_ABILITY.NONE];
                lb_nextAbilityAdd[n].gameObject.SetActive(false);
                img_nextAbility[n].gameObject.SetActive(false);
            }
		}
	}
	
	/// <summary>
	/// Compares each current bonus with the Before_* snapshot and flags the stats that differ;
	/// RedistributeEffectStart reads these flags to choose which lights to show.
	/// </summary>
	public void SetAbilityChange()
	{
		float f_Defence = 0f;
		float f_Catch = 0f;
		float f_Dribble = 0f;
		float f_Health = 0f;
		float f_Pass = 0f;
		float f_Shoot = 0f;
		float f_Speed = 0f;
		
        f_Defence = (currentPlayerInfo.add_defensive_ability.v - Before_DefenceAdd);
        f_Catch = (currentPlayerInfo.add_catch_ability.v - Before_Catch);
        f_Dribble = (currentPlayerInfo.add_dribble_ability.v - Before_DribbleAdd);
        f_Health = (currentPlayerInfo.add_stamina_ability.v - Before_HealthAdd);
        f_Pass = (currentPlayerInfo.add_passing_ability.v - Before_PassAdd);
        f_Shoot = (currentPlayerInfo.add_shoot_ability.v - Before_ShootAdd);
        f_Speed = (currentPlayerInfo.add_speed_ability.v - Before_SpeedAdd);

		if(f_Defence != 0)
			AbilityChangeCheck[(int)ABILITY_TYPE.Defence] = true;
		else
			AbilityChangeCheck[(int)ABILITY_TYPE.Defence] = false;
		
		// For a goalkeeper the Dribble flag follows the catch bonus, in line with the catch values
		// shown in that row.
		if(currentPlayerInfo.tableOriginCardInfo.position == "GK" )
		{
			if(f_Catch != 0)
				AbilityChangeCheck[(int)ABILITY_TYPE.Dribble] = true;
			else
				AbilityChangeCheck[(int)ABILITY_TYPE.Dribble] = false;
		}
		else
		{
			if(f_Dribble != 0)
				AbilityChangeCheck[(int)ABILITY_TYPE.Dribble] = true;
			else
				AbilityChangeCheck[(int)ABILITY_TYPE.Dribble] = false;
		}
		
		if(f_Health != 0)
			AbilityChangeCheck[(int)ABILITY_TYPE.Health] = true;
		else
			AbilityChangeCheck[(int)ABILITY_TYPE.Health] = false;
		
		if(f_Pass != 0)
			AbilityChangeCheck[(int)ABILITY_TYPE.Pass] = true;
		else
			AbilityChangeCheck[(int)ABILITY_TYPE.Pass] = false;
		
		if(f_Shoot != 0)
			AbilityChangeCheck[(int)ABILITY_TYPE.Shoot] = true;
		else
			AbilityChangeCheck[(int)ABILITY_TYPE.Shoot] = false;
		
		if(f_Speed != 0)
			AbilityChangeCheck[(int)ABILITY_TYPE.Speed] = true;
		else
			AbilityChangeCheck[(int)ABILITY_TYPE.Speed] = false;
	}
	
	public void RedistributeEffectStart()	//	재분배
	{
        // The effect prefab is loaded and instantiated once, placed at local z -50 under this
        // popup.
        if (LevelUpResult_Panel_Redistribution_ef == null)
        {
            LevelUpResult_Panel_Redistribution_ef = Resource.Load<GameObject>("Graphic/Effect/Prefab/LevelUpResult_Panel_Redistribution_EF");
            LevelUpResult_Panel_Redistribution_ef = Instantiate(LevelUpResult_Panel_Redistribution_ef) as GameObject;
            LevelUpResult_Panel_Redistribution_ef.transform.parent = gameObject.transform;
            LevelUpResult_Panel_Redistribution_ef.transform.localPosition = new Vector3(0, 0,-50);
            LevelUpResult_Panel_Redistribution_ef.transform.localScale = Vector3.one;
            LevelUpResult_Panel_Redistribution_ef.transform.localRotation = Quaternion.identity;
        }
        // The basic layout is hidden while the effect plays; RedistributeAbilityProcess later
        // shows the restore layout.
        obj_basic_parent.SetActive(false);
        SoundManager.Instance.PlaySound(1383);



        // Turning the object off and back on restarts it, so each redistribution plays the effect
        // from the beginning.
        LevelUpResult_Panel_Redistribution_ef.gameObject.SetActive(false);
		LevelUpResult_Panel_Redistribution_ef.gameObject.SetActive(true);
		Animator LeveUpColumnAnimator = LevelUpResult_Panel_Redistribution_ef.GetComponent<Animator>();
		if(LeveUpColumnAnimator != null)
		{
			
			// Lights are only adjusted when the effect carries an Animator; children with other
			// names are left as they are.
			for(int i=0; i<LevelUpResult_Panel_Redistribution_ef.transform.childCount; i++)
			{
				Transform getObj = LevelUpResult_Panel_Redistribution_ef.transform.GetChild(i);
				switch(getObj.name)
				{
				// Groups A to F follow health, shoot, dribble, pass, defence, speed; each group of
				// three lights is shown only when its stat's bonus changed.
				case "light_A01":
				case "light_A02":
				case "light_A03":
					if(AbilityChangeCheck[(int)ABILITY_TYPE.Health])
					{
						getObj.gameObject.SetActive(true);
					}
					else
					{
						getObj.gameObject.SetActive(false);
					}
					break;
				case "light_B01":
				case "light_B02":
				case "light_B03":
					if(AbilityChangeCheck[(int)ABILITY_TYPE.Shoot])
					{
						getObj.gameObject.SetActive(true);
					}
					else
					{
						getObj.gameObject.SetActive(false);
					}
					break;
				case "light_C01":
				case "light_C02":
				case "light_C03":
					if(AbilityChangeCheck[(int)ABILITY_TYPE.Dribble])
					{
						getObj.gameObject.SetActive(true);
					}
					else
					{
						getObj.gameObject.SetActive(false);
					}
					break;
				case "light_D01":
				case "light_D02":
				case "light_D03":
					if(AbilityChangeCheck[(int)ABILITY_TYPE.Pass])
					{
						getObj.gameObject.SetActive(true);
					}
					else
					{
						getObj.gameObject.SetActive(false);
					}
					break;
				case "light_E01":
				case "light_E02":
				case "light_E03":
					if(AbilityChangeCheck[(int)ABILITY_TYPE.Defence])
					{
						getObj.gameObject.SetActive(true);
					}
					else
					{
						getObj.gameObject.SetActive(false);
					}
					break;
				case "light_F01":
				case "light_F02":
				case "light_F03":
					if(AbilityChangeCheck[(int)ABILITY_TYPE.Speed])
					{
						getObj.gameObject.SetActive(true);
					}
					else
					{
						getObj.gameObject.SetActive(false);
					}
					break;				
				}
			}
		}
	}
	
	/// <summary>
	/// Finishing the effect runs RedistributeAbilityProcess, which is also where the server wait
	/// and bPlayEffect are cleared for a type 0 run.
	/// </summary>
	public void RedistributeEffectEnd()	//	재분배 종료
	{
		RedistributeAbilityProcess();
	}
	
	private void LevelUpRestore()	//	재분배 초기화
	{
		// Type 1 makes the reply go to ResultevelUpRestore instead of the effect.
		AbilityRedistributeType = 1;	// 초기화로 설정
        TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1, -1, 0, false, RedistAbilityRequest);
    }
	
	private void LevelUpResultSubmiButtonDown() 
	{
		
		// Blocked while bPlayEffect is true, from the request until the effect end, restore or a
		// failed reply clears it.
		if(bPlayEffect)									//	이펙트 연출 중에는 닫기 막음
			return;
		
		// Closes the level-up popup's result as well, when that popup exists, before hiding this
		// one.
		if(TeamManagingMain.Instance.PlayerLevelUpPopupScript != null)
		{
			TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelUpResultClose();
		}
		
		gameObject.SetActive(false);
		// Leaves -2 in TeamManagingMain's own AbilityRedistributeType, not in this popup's field.
		TeamManagingMain.Instance.AbilityRedistributeType = -2;
	}
	
	private void ReDistributionButtonDown()
	{
        if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.STRENGTHEN)
        {
            TutorialManager.Instance.Progress();
        }
        
		// The cost comes from the charge table for the card's grade; with no table entry the
		// button does nothing.
		GameManager.ChargeTable2 getChargeTable = GameManager.Instance.GetChargeDataListTable((int)GameManager.ChargeType.Redistribute, currentPlayerInfo.tableOriginCardInfo.grade);
		if(getChargeTable == null)
			return;

        // The confirm callback is passed by name as a string along with this object, so that
        // string must keep matching ClickChargeBasicOK.
        TeamManagingMain.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.CHAGUBALL, gameObject, GameManager.Instance.GetLocalizationSystemTxt(1552), string.Empty, getChargeTable.cost, "ClickChargeBasicOK");
    }
    private void ClickChargeBasicOK()
    {
        if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.STRENGTHEN)
        {
            TutorialManager.Instance.Progress();
        }
        
        // Type 0 marks a redistribution, so the reply goes to the effect path.
        AbilityRedistributeType = 0;

        // Called with false and zero cost, this second call closes the cost popup opened by
        // ReDistributionButtonDown.
        TeamManagingMain.Instance.OpenCostBasePopup(false, CostCheckPopup.ChargeState.CHAGUBALL, gameObject, string.Empty, string.Empty, 0, "ClickChargeBasicOK");

        // RedistAbilityRequest runs as the callback once UpdateChangeData reports back.
        TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1, -1, 0, false, RedistAbilityRequest);
    }


    /// <summary>
    /// A failed result stops the flow here with no request sent and no wait started.
    /// </summary>
    void RedistAbilityRequest(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            // For a redistribution both columns are reset to the current values first, so the next
            // column shows only what the coming request changes.
            if (AbilityRedistributeType == 0)
            {
                SetBase(currentPlayerInfo.uniqId, currentCardSlotIndex);
            }
            RedistributeAbilityRequest();
        }
    }

    public void RedistributeAbilityRequest()
	{
		// Starts the server wait that one of RedistributeAbilityProcess, ResultevelUpRestore or
		// the failure branch of RedistributeAbilityRequestResult completes.
		TeamManagingMain.Instance.WaitServerRecv("WebReqRedistributeAbility");
		
		// Set before the request so the popup cannot close while waiting; cleared in
		// RedistributeAbilityProcess, ResultevelUpRestore or on a failed reply.
		bPlayEffect = true;
		GameManager.PlayerInfo PlayerInfo = currentPlayerInfo;
		// Captures the current bonuses as the new snapshot just before sending, so later
		// comparisons show exactly what this request changed.
		SetBeforeAddAbility((int)PlayerInfo.add_defensive_ability.v,
		                    (int)PlayerInfo.add_dribble_ability.v,
		                    (int)PlayerInfo.add_stamina_ability.v,
		                    (int)PlayerInfo.add_passing_ability.v,
		                    (int)PlayerInfo.add_shoot_ability.v,
		                    (int)PlayerInfo.add_speed_ability.v,
							(int)PlayerInfo.add_catch_ability.v);

        // RedistributeAbilityRequestResult receives the reply; the request carries the type set by
        // ClickChargeBasicOK or LevelUpRestore.
        NetManager.Instance.RedistributeAbilityRequest(RedistributeAbilityRequestResult, PlayerInfo, TeamManagingMain.GetPlayerServerSlotIndex(currentCardSlotIndex), AbilityRedistributeType, 0, TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex());
    }
	
	public void RedistributeAbilityRequestResult(bool bSuccess, int resultValue)
	{
        if (bSuccess)
        {
            // Player info is re-read because the reply stores the new bonuses in the game
            // manager's card data; a card no longer held keeps the info it had.
            currentPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(currentPlayerInfo.uniqId) ?? currentPlayerInfo;
            // For type 0 the wait stays open until the effect ends and RedistributeAbilityProcess
            // completes it.
            if (AbilityRedistributeType == 0)
            {
                SetAbilityChange();
                RedistributeEffectStart();
            }
            else if (AbilityRedistributeType == 1)
            {
                // Type 1 redraws and completes the wait at once, with no effect played.
                ResultevelUpRestore();
            }

            // Runs after either branch, using the re-read player info.
            TeamManagingMain.Instance.DeleteRecentLevelupStat(false, currentPlayerInfo.uniqId);
			// AfterInfo uses the same index order as GetBeforeAddAbility, so the log gets matching
			// before and after arrays.
			int[] AfterInfo = new int[7] {0,0,0,0,0,0,0};
			if(AbilityRedistributeType == 0 || AbilityRedistributeType == 1)
			{
				AfterInfo[0] = (int)currentPlayerInfo.add_shoot_ability.v;
				AfterInfo[1] = (int)currentPlayerInfo.add_dribble_ability.v;
				AfterInfo[2] = (int)currentPlayerInfo.add_defensive_ability.v;
				AfterInfo[3] = (int)currentPlayerInfo.add_passing_ability.v;
				AfterInfo[4] = (int)currentPlayerInfo.add_speed_ability.v;
				AfterInfo[5] = (int)currentPlayerInfo.add_catch_ability.v;
				AfterInfo[6] = (int)currentPlayerInfo.add_stamina_ability.v;

				GameManager.ChargeTable2 getChargeTable = GameManager.Instance.GetChargeDataListTable((int)GameManager.ChargeType.Redistribute, currentPlayerInfo.tableOriginCardInfo.grade);
				// The before values come from TeamManagingMain's LevelupResultPopupScript, and the
				// cost is looked up again from the grade's charge table.
				FenretoLogManager.Instance.AbilityReDistribution_Global(currentPlayerInfo.uniqId, TeamManagingMain.Instance.LevelupResultPopupScript.GetBeforeAddAbility(), AfterInfo, AbilityRedistributeType, getChargeTable.cost);
			}
        }
        else
        {
            // A failed reply ends the wait and clears bPlayEffect so the popup can close again.
            TeamManagingMain.Instance.CompleteServerRecv("WebReqRedistributeAbility");
            bPlayEffect = false;
        }
    }
	
	public void RedistributeAbilityProcess()
	{
		// Redraws the next column against the snapshot taken when the request was sent, showing
		// the final deltas.
		IsRedistributionUpdate();

		TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.UpdatePlayerCardData();
		if(TeamManagingMain.Instance.PlayerLevelUpPopupScript != null)
		{
			TeamManagingMain.Instance.PlayerLevelUpPopupScript.SetPlayerCardAbilityLabel();
		}
        GameManager.Instance.UpdateTopBar();

        // The restore layout appears only after the effect has finished.
        obj_restore_parent.SetActive(true);
		TeamManagingMain.Instance.CompleteServerRecv("WebReqRedistributeAbility");

		// Clearing the flag last lets the popup close only after all the displays above are
		// refreshed.
		bPlayEffect = false;
	}
	
	public void ResultevelUpRestore()
	{
        // SetBase rebuilds both columns from the card's current bonuses, so after a restore they
        // match with no arrows.
        SetBase(currentPlayerInfo.uniqId, currentCardSlotIndex);
		
		TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.UpdatePlayerCardData();
		if(TeamManagingMain.Instance.PlayerLevelUpPopupScript != null)
		{
			TeamManagingMain.Instance.PlayerLevelUpPopupScript.SetPlayerCardAbilityLabel();
		}
		GameManager.Instance.UpdateTopBar();
		TeamManagingMain.Instance.CompleteServerRecv("WebReqRedistributeAbility");

        // Returns to the basic layout, the same state Initialize sets.
        obj_basic_parent.SetActive(true);
        obj_restore_parent.SetActive(false);
        obj_levelUp_parent.SetActive(false);

      

        bPlayEffect = false;
	}
}
