/*
 * Builds and refreshes the face of one football card, player or manager, by switching NGUI
 * sprites, labels and child objects and by loading effect prefabs from resources on demand.
 * MakePlayerCard and MakeManagerCard each call Reset, then Initialize, read the card row from
 * GameManager and apply pieces such as background, stars, grade effect, growth timer, face and
 * uniform. The grade and level they set stay in fields that the visibility and level effect
 * methods read later. Update then applies queued effect requests, pushes allChildAlpha to panels
 * and grade effects, and ticks the timer that UpdateTimer starts.
 */
using System;
using System.Collections.Generic;  
using UnityEngine;

/// <summary>
/// With ExecuteInEditMode, Unity also runs Update on this component in the editor, so a value typed
/// into allChildAlpha in the inspector fades the panels there as well.
/// </summary>
[ExecuteInEditMode]
public class CardBaseGlobal : MonoBehaviour
{
	// 능력치 변화 글자색 (RedistributionPopup.color_abilityText 의 순서)
	public enum RESULT_ABILITY
	{
		NONE,
		PLUS,
		MINUS,
	}

	/// <summary>
	/// The first eleven members line up with strPlayerPosition by index, and POSITION_MAX (11)
	/// bounds the position lookup loop in MakePlayerCard.
	/// </summary>
	public enum CardPosition
	{
		POSITION_CF,
		POSITION_MF,
		POSITION_DF,
		POSITION_GK,			//< 골키퍼
		POSOTION_DUAL_CF,
		POSOTION_DUAL_WF,		//< 사이드
		POSOTION_DUAL_WM,		//< 사이드
		POSOTION_DUAL_CM,
		POSOTION_DUAL_WB,		//< 사이드
		POSOTION_DUAL_CB,
		POSITION_NONE,
		POSITION_MAX,
	};
	/// <summary>
	/// Selects which top colour, pattern colour and pattern code ChangePlayerCard_UniformColor
	/// reads from the uniform item.
	/// </summary>
	public enum UniformType
	{
		HOME_PLAYER,
		HOME_GOALKEEPER,
		AWAY_PLAYER,
		AWAY_GOALKEEPER
	};

	// Unity Components.
	public UISprite			image_Background;
	public UISprite			image_Manager_Background;
	public UISprite			Condition_Sprite;
	public UISprite			Emblem_Sprite;
	public UISprite			ExtendEmblem_Sprite;
	public UISprite			EmblemBack_Sprite;
	public UILabel			lb_Level;
	public UILabel			lb_LevelMini;
	public UILabel			lb_PlayerName;
	public UILabel			lb_Position;
	public UILabel[]		lb_CompletionTitle;
	public UILabel[]		lb_timerTitle;
	public UILabel[]		lb_timer;
	public UISlider			uiTimeBar;

	public GameObject		obj_PlayerBackground;
	public GameObject		obj_ManagerBackground;
	public GameObject		obj_PlayerShadow;
	public GameObject		obj_teamLeader;
	public GameObject		obj_Lock;
	public GameObject		obj_SetDeckPlayerMark;
	public GameObject		obj_LvParent;
	public GameObject		obj_CurLvGradeList;
	public GameObject[]		obj_LvGradeList;
	public GameObject		obj_CurGradeStarList;
	public GameObject		obj_GradeStarParent;
	public GameObject[]		obj_GradeStarList;
	public GameObject[]		obj_GradeStarMiniList;
	public GameObject		obj_PoisitionMisMatch;
	public GameObject		obj_Recommend;
	public GameObject		obj_Recommend_Text;
	public GameObject		obj_Selection;
	public GameObject		obj_New;
	public GameObject		obj_Blind;
	public GameObject		obj_WorldStar;
	public GameObject		obj_RisingStar;
	public GameObject		obj_Completion;
	public GameObject		obj_Timer;
	public Animator			ani_TimeEffect;


	public UISprite			PlayerFace_Sprite;
	public UISprite			PlayerUniform_Sprite;
	public UISprite[]		PlayerUniform_Sprite_Pattern;
	
	public UIPanel[] panel_Objects;

	/// <summary>
	/// Cached grade effect instances indexed by grade band, created on first need by
	/// UpdateGradeEffect and reused afterwards; Update's alpha pass and VisibleEffectObject work on
	/// them in place.
	/// </summary>
	private GameObject[] gradeCardEffectObjs = new GameObject[4];
	/// <summary>
	/// Slot 0 holds the 15-level effect and slot 1 the full-level effect, both created in
	/// LoadLevelEffect and switched on and off by SetLevelEffect.
	/// </summary>
	private GameObject[] levelCardEffectObjs = new GameObject[2];
	/// <summary>
	/// Fitness time effect instance, created once in LoadLevelEffect and hidden by
	/// SettingDetailedInformation.
	/// </summary>
	private GameObject		CardBaseObject_Fitness_EF;

	/// <summary>
	/// Guards Initialize so its setup and prefab instancing run at most once per component, even
	/// though both card builders call it on every build.
	/// </summary>
	private bool bInitialize = false;

	public long MyID;
	public int	MyCode;
	public bool	IsManager;

	/// <summary>
	/// Last grade and level for which CheckLevelEffect reported a level effect; -1 means none has
	/// been recorded.
	/// </summary>
	private	int		prevCardGrade = -1;
	private int		prevCardLevel = -1;
	private	int		PlusPoint = 0;
	/// <summary>
	/// Changed by the PlayerInfo overload of MakePlayerCard only when a percentage other than -1 is
	/// passed, and passed on by PoisitionMisMatchButtonDown.
	/// </summary>
	public	float	PositionMatchingPercent = 0.0f;
	/// <summary>
	/// A negative value turns off alpha propagation in Update; a value of 0 or more is pushed to
	/// every panel and active grade effect whenever it differs from prevAllChildAlpha.
	/// </summary>
	public	float	allChildAlpha = -1.0f;
	private	float	prevAllChildAlpha = -1.0f;
	public	bool	bErrorCard = false;

	/// <summary>
	/// nextTime is the moment of the last timer refresh, used by Update to throttle
	/// UpdateTimeEffect; mFinishTime is the completion time copied from the manager or player info
	/// in UpdateTimer.
	/// </summary>
	private DateTime	nextTime;
	private DateTime	mFinishTime;
	private bool		mIsTimer;
	private bool		mIsFinishTimer;
	/// <summary>
	/// Total growth duration in seconds, the denominator of the time bar fraction in
	/// UpdateTimeEffect.
	/// </summary>
	private long		nDevelopmentTime_sec;

	private GameManager.PlayerCard			playerCard;
	private GameManager.ManagerCardTable	managerCard;

	/// <summary>
	/// Deferred requests read by Update on the next frame: a non-negative showEffectIndex activates
	/// that grade effect slot, and a non-negative showLevelEffectIndex reruns SetLevelEffect; both
	/// go back to -1 once handled.
	/// </summary>
	private int		showEffectIndex = -1;
	private int		showLevelEffectIndex = -1;

	/// <summary>
	/// These prefixes are joined with a szCardGrade entry to form the background sprite name; grade
	/// 5 on a player card gives "Card_img_back_elite".
	/// </summary>
	private string	sz_img_PlayerCardBack = "Card_img_back_";
	private string	sz_img_ManagerCardBack = "Card_img_coach_back_";
	/// <summary>
	/// Ten names indexed directly by grade 0 to 9; after grade 0 the grades share names in pairs,
	/// so grades 1 and 2 both use "special".
	/// </summary>
	private string[]	szCardGrade = new string[] { "normal", "special", "special", "rare", "rare", "elite", "elite", "master", "master", "legend" };

	/// <summary>
	/// The condition sprite name is this prefix plus one letter of szCondition; condition 0 gives
	/// "Card_icon_condition_A".
	/// </summary>
	private string	sz_img_Condition = "Card_icon_condition_";
	private string[]	szCondition = new string[] { "A", "B", "C", "D", "E" };

	/// <summary>
	/// Indexed in step with CardPosition, so "GK" sits at index 3 and "WF" at index 5; the empty
	/// entries can only match an empty position string.
	/// </summary>
	private string[] strPlayerPosition = new string[] { "CF", "", "", "GK", "", "WF", "WM", "CM", "WB", "CB", "" };

	//------------------------------------------------------------------------------------------------------------------------------------------------------

	private int currentCardGrade		= -1;
	/// <summary>
	/// Together with currentCardGrade above, holds the grade and level of the card on show, set by
	/// the builders and read by CheckLevelEffect, SetLevelEffect and VisibleEffectObject;
	/// currentUniformPattern is the pattern slot last chosen by ChangePattern, which
	/// VisibleUniformPatternSprite uses to restore it.
	/// </summary>
	private int currentCardLevel		= -1;
	private int currentUniformPattern	= -1;

	/// <summary>
	/// Returns null while the card shows a manager, so callers can use the result to tell which
	/// kind of card is loaded.
	/// </summary>
	public GameManager.PlayerCard PlayerCardData
	{
		get
		{
			if (IsManager)
			{
				return null;
			}
			else
			{
				return playerCard;
			}
		}
	}
	/// <summary>
	/// Mirror of PlayerCardData: returns the manager table row only while IsManager is true.
	/// </summary>
	public GameManager.ManagerCardTable ManagerCardData
	{
		get
		{
			if (IsManager)
			{
				return managerCard;
			}
			else
			{
				return null;
			}
		}
	}

	/// <summary>
	/// True once UpdateTimer found growth in progress; Update only ticks the timer while this is
	/// true and IsFinishTime is false.
	/// </summary>
	public bool IsTimer
	{
		get
		{
			return mIsTimer;
		}
	}

	public bool IsFinishTime
	{
		get
		{
			return mIsFinishTimer;
		}
	}

	public DateTime FinishTime
	{
		get
		{
			return mFinishTime;
		}
	}

	void Awake()
	{

	}

	void Start()
	{

	}

	//------------------------------------------------------------------------------------------------------------------------------------------------------

	private void Update()
	{
		// Alpha is written only when the value changes, not every frame; the tint alpha reaches
		// only direct children of active grade effects, and the level and fitness effects are left
		// untouched.
		if (allChildAlpha >= 0 && allChildAlpha != prevAllChildAlpha)
		{
			prevAllChildAlpha = allChildAlpha;
			foreach (UIPanel panel in panel_Objects)
			{
				panel.alpha = allChildAlpha;
			}

			for (int i = 0; i < 4; ++i)
			{
				if (gradeCardEffectObjs[i] != null && gradeCardEffectObjs[i].activeSelf == true)
				{
					for (int c = 0; c < gradeCardEffectObjs[i].transform.childCount; ++c)
					{
						Transform child = gradeCardEffectObjs[i].transform.GetChild(c);
						if (child.renderer != null && child.renderer.material != null)
						{
							Color col = child.renderer.material.GetColor("_TintColor");
							col.a = allChildAlpha;
							child.renderer.material.SetColor("_TintColor", col);
						}
					}
				}
			}
		}

		if (showEffectIndex >= 0)
		{
			gradeCardEffectObjs[showEffectIndex].SetActive(true);
			showEffectIndex	= -1;
		}

		if (showLevelEffectIndex >= 0)
		{
			SetLevelEffect();
			showLevelEffectIndex = -1;
		}

		if(IsTimer	&& !IsFinishTime)		//타이머가 작동 중이면서 완료 상태가 아닐 때만 작동
		{
			// The Seconds component of the elapsed time must be positive, so the labels and bar
			// refresh about once a second instead of every frame; nextTime then moves to now.
			if( (GameManager.Instance.GetDateTimeNow() - nextTime).Seconds  > 0 )
			{
				UpdateTimeEffect();
				nextTime = GameManager.Instance.GetDateTimeNow();
			}
		}
	}

	public void VisibleEffectObject(bool visible)
	{
		for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
		{
			if (gradeCardEffectObjs[i] != null)
			{
				// Effect slot i matches UpdateGradeEffect: slot 0 for grades 3 and 4, slot 1 for
				// 5 and 6, slot 2 for 7 and 8, and slot 3 for 9.
				if(currentCardGrade >= 3 && (currentCardGrade - 3) / 2 == i)
				{
					if(gradeCardEffectObjs[i].activeSelf != visible)
					{
						gradeCardEffectObjs[i].SetActive(visible);
					}
				}
				else
				{
					if(gradeCardEffectObjs[i].activeSelf)
					{
						gradeCardEffectObjs[i].SetActive(false);
					}
				}
			}
		}

		// When shown again, the level effect is recomputed from currentCardGrade and
		// currentCardLevel rather than restored from its earlier state; when hidden, both level
		// effect slots are turned off.
		if (visible)
		{
			SetLevelEffect();
		}
		else
		{
			for (int i = 0; i < levelCardEffectObjs.Length; ++i)
			{
				if (levelCardEffectObjs[i] != null && levelCardEffectObjs[i].activeSelf)
				{
					levelCardEffectObjs[i].gameObject.SetActive(false);
				}
			}
		}
	}

	//------------------------------------------------------------------------------------------------------------------------------------------------------

	public void VisibleUniformShaderSprite(bool visible)
	{
		if(PlayerUniform_Sprite.gameObject.activeSelf != visible)
		{
			PlayerUniform_Sprite.gameObject.SetActive(visible);
		}
	}

	/// <summary>
	/// With visible false every pattern sprite is hidden; with true only the slot recorded by
	/// ChangePattern is shown, so a recorded pattern of -1 leaves all of them hidden.
	/// </summary>
	public void VisibleUniformPatternSprite(bool visible)
	{
		for(int i = 0; i < PlayerUniform_Sprite_Pattern.Length; ++i)
		{
			if (PlayerUniform_Sprite_Pattern[i] != null)
			{
				int uniformPattern	= currentUniformPattern;

				if(visible == false)
				{
					if (PlayerUniform_Sprite_Pattern[i].gameObject.activeSelf)
					{
						PlayerUniform_Sprite_Pattern[i].gameObject.SetActive(false);
					}
				}
				else
				{
					if(i == uniformPattern)
					{
						if (PlayerUniform_Sprite_Pattern[i].gameObject.activeSelf == false)
						{
							PlayerUniform_Sprite_Pattern[i].gameObject.SetActive(true);
						}
					}
					else
					{
						if (PlayerUniform_Sprite_Pattern[i].gameObject.activeSelf)
						{
							PlayerUniform_Sprite_Pattern[i].gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Out-of-range conditions are clamped into szCondition, so -3 shows the A sprite and 9 shows
	/// the E sprite.
	/// </summary>
	public void UpdateConditionSprite(int condition)
	{
		if (Condition_Sprite != null)
		{
			Condition_Sprite.spriteName = string.Format("{0}{1}", sz_img_Condition, szCondition[Mathf.Clamp(condition, 0, szCondition.Length - 1)]);
		}
	}

	/// <summary>
	/// Chooses between the grade's own level badge and the full-level badge in the last entry of
	/// obj_LvGradeList. maxLevel starts at 100 and drops to the grade's cap only once the level
	/// reaches that cap: grade 3 at level 22 gets cap 20 and shows the last entry, while grade 3 at
	/// level 12 keeps 100 and shows obj_LvGradeList[3]. Grades outside 0 to 9 keep 100 and index
	/// the list by grade.
	/// </summary>
	public void UpdateCardLevel(int level, int grade)
	{
		int maxLevel	= 100;
		int lv0Level	= 10;
		int lv1Level 	= 15;
		int lv2Level	= 20;
		int lv3Level	= 25;
		int lv4Level	= 30;
		int lv5Level	= 30;

		switch (grade)
		{
			case 0:
				if (level >= lv0Level)
				{
					maxLevel	= lv0Level;
				}
				break;
			case 1:
			case 2:
				if (level >= lv1Level)
				{
					maxLevel	= lv1Level;
				}
				break;
			case 3:
			case 4:
				if (level >= lv2Level)
				{
					maxLevel	= lv2Level;
				}
				break;
			case 5:
			case 6:
				if (level >= lv3Level)
				{
					maxLevel	= lv3Level;
				}
				break;
			case 7:
			case 8:
				if (level >= lv4Level)
				{
					maxLevel	= lv4Level;
				}
				break;
			case 9:
				if (level >= lv5Level)
				{
					maxLevel	= lv5Level;
				}
				break;
		}

		if (lb_Level != null)
		{
			lb_Level.text = level.ToString();
		}

		// The badge shown before is switched off first and obj_CurLvGradeList then points at the
		// new one, so the old badge is not left on.
		if (level >= maxLevel)
		{
			if (obj_CurLvGradeList != null)
			{
				obj_CurLvGradeList.SetActive(false);
			}

			obj_LvGradeList[obj_LvGradeList.Length - 1].SetActive(true);
			obj_CurLvGradeList	= obj_LvGradeList[obj_LvGradeList.Length - 1];
		}
		else
		{
			if (obj_CurLvGradeList != null)
			{
				obj_CurLvGradeList.SetActive(false);
			}

			obj_LvGradeList[grade].SetActive(true);
			obj_CurLvGradeList	= obj_LvGradeList[grade];
		}
	}

	/// <summary>
	/// Hides every cached grade effect, then for grade 3 or more reuses the band's cached instance
	/// or, if its slot is empty, loads the band's prefab from Graphic/Effect/Prefab and parents it
	/// to this card with zero local position, unit scale, no rotation and this card's layer. Grades
	/// below 3 end with all grade effects hidden.
	/// </summary>
	public void UpdateGradeEffect(int grade)
	{
		for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
		{
			if (gradeCardEffectObjs[i] != null)
			{
				gradeCardEffectObjs[i].SetActive(false);
			}
		}

		if (grade < 3) return;

		GameObject prefab = null;
		string prefabName = string.Empty;
		int index = 0;
		if (grade == 3 || grade == 4)
		{
			prefab = gradeCardEffectObjs[0];

			if (prefab == null)
			{
				prefabName = "Card_Level_Rare_EF";
				index = 0;
			}
		}
		if (grade == 5 || grade == 6)
		{
			prefab = gradeCardEffectObjs[1];

			if (prefab == null)
			{
				prefabName = "Card_Level_Elite_EF";
				index = 1;
			}
		}
		if (grade == 7 || grade == 8)
		{
			prefab = gradeCardEffectObjs[2];

			if (prefab == null)
			{
				prefabName = "Card_Level_Master_EF";
				index = 2;
			}
		}
		if (grade == 9)
		{
			prefab = gradeCardEffectObjs[3];

			if (prefab == null)
			{
				prefabName = "Card_Level_Legend_EF";
				index = 3;
			}
		}

		if (prefab != null)
		{
			prefab.SetActive(true);
		}
		else
		{
			string prefabPath = "Graphic/Effect/Prefab/" + prefabName;
			GameObject ef_Prefab = Resource.Load<GameObject>(prefabPath);
			if (ef_Prefab != null)
			{
				// The instance is stored back in its slot so later calls, Update's alpha pass and
				// VisibleEffectObject find it without loading the prefab again.
				gradeCardEffectObjs[index] = (GameObject)Instantiate(ef_Prefab, Vector3.zero, Quaternion.identity);
				gradeCardEffectObjs[index].name = ef_Prefab.name;
				gradeCardEffectObjs[index].transform.parent = this.gameObject.transform;
				gradeCardEffectObjs[index].transform.localPosition = Vector3.zero;
				gradeCardEffectObjs[index].transform.localScale = Vector3.one;
				gradeCardEffectObjs[index].transform.localRotation = Quaternion.identity;
				NGUITools.SetLayer(gradeCardEffectObjs[index], this.gameObject.layer);
				gradeCardEffectObjs[index].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Grades outside 0 to 9 leave the card unchanged, since szCardGrade and the star lists are
	/// indexed by grade. Grades above 3 use obj_GradeStarList[grade + 1], so grade 9 reads an
	/// eleventh entry; grades 0 to 3 share entry 0 and light individual stars inside it.
	/// </summary>
	private void UpdateCardBackWithGrade(int grade)
	{
		if (grade < 0 || grade > 9)
		{
			return;
		}

		if (IsManager)
		{
			obj_ManagerBackground.SetActive(true);
			obj_PlayerBackground.SetActive(false);
			obj_PlayerShadow.SetActive(false);
			obj_LvParent.SetActive(false);			// 감독은 성장 레벨에서 No Grade로 처리됨.


			image_Manager_Background.spriteName = string.Format("{0}{1}", sz_img_ManagerCardBack, szCardGrade[grade]);
		}
		else
		{
			obj_PlayerBackground.SetActive(true);
			obj_ManagerBackground.SetActive(false);
			obj_PlayerShadow.SetActive(true);
			obj_LvParent.SetActive(true);
			image_Background.spriteName = string.Format("{0}{1}", sz_img_PlayerCardBack, szCardGrade[grade]);
		}

		// Manager cards raise the star group to y 50 while player cards keep it at the origin; the
		// old group is hidden only when it is a different object, so reapplying the same grade
		// keeps it active.
		if (grade > 3)
		{
			if (IsManager)
			{
				obj_GradeStarList[grade + 1].transform.localPosition = new Vector3(0, 50, 0);
			}
			else
			{
				obj_GradeStarList[grade + 1].transform.localPosition = Vector3.zero;
			}

			if (obj_CurGradeStarList != null && obj_CurGradeStarList != obj_GradeStarList[grade + 1])
			{
				obj_CurGradeStarList.SetActive(false);
			}

			obj_GradeStarList[grade + 1].SetActive(true);
			obj_CurGradeStarList = obj_GradeStarList[grade + 1];
		}
		else
		{
			if (obj_CurGradeStarList != null && obj_CurGradeStarList != obj_GradeStarList[0])
			{
				obj_CurGradeStarList.SetActive(false);
			}

			obj_GradeStarList[0].SetActive(true);

			if (IsManager)
			{
				obj_GradeStarList[0].transform.localPosition = new Vector3(0, 50, 0);
			}
			else
			{
				obj_GradeStarList[0].transform.localPosition = Vector3.zero;
			}

			// Stars 1 up to grade + 1 are lit: grade 2 turns on stars 1 to 3 and turns off star 4,
			// and grade 0 keeps only star 1.
			if (grade == 3)
			{
				obj_GradeStarList[1].SetActive(true);
				obj_GradeStarList[2].SetActive(true);
				obj_GradeStarList[3].SetActive(true);
				obj_GradeStarList[4].SetActive(true);
			}
			else if (grade == 2)
			{
				obj_GradeStarList[1].SetActive(true);
				obj_GradeStarList[2].SetActive(true);
				obj_GradeStarList[3].SetActive(true);
				obj_GradeStarList[4].SetActive(false);
			}
			else if (grade == 1)
			{
				obj_GradeStarList[1].SetActive(true);
				obj_GradeStarList[2].SetActive(true);
				obj_GradeStarList[3].SetActive(false);
				obj_GradeStarList[4].SetActive(false);
			}
			else
			{
				obj_GradeStarList[1].SetActive(true);
				obj_GradeStarList[2].SetActive(false);
				obj_GradeStarList[3].SetActive(false);
				obj_GradeStarList[4].SetActive(false);
			}

			obj_CurGradeStarList = obj_GradeStarList[0];
		}


	}


	/// <summary>
	/// Does nothing until MyID is set and the timer and completion objects exist. Manager growth
	/// info is checked first and ends the call, so a player's evolution is read only when no
	/// manager info matches MyID. When growth is running it copies the duration, finish time and
	/// running flag, starts the matching animation, fills both title and completion labels and
	/// draws the first tick at once.
	/// </summary>
	public void UpdateTimer()
	{
		if(obj_Timer == null 	|| obj_Completion == null || MyID == 0)		//초기값
		{
			return;
		}

		obj_Completion.SetActive(false);

		//잠재력 타이머 갱신
		GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(MyID);
		GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(MyID);

		if (managerInfo != null)		//감독 잠재력
		{
			//값 갱신
			if(managerInfo.IsPotential)		// 성장 시간 중이라면 타이머 효과주기
			{
				// The duration is taken for the manager's next skill, indexed by its active skill
				// count.
				nDevelopmentTime_sec= managerInfo.tableOriginCardInfo.skill_developmentTime[managerInfo.activeSkillCount];
				mIsTimer            = managerInfo.IsPotential;
				mFinishTime			= managerInfo.potentialCompleteTime;
				obj_Timer.SetActive(true);
				ani_TimeEffect.Play("Timer_Manager");
				lb_timerTitle[0].text = GameManager.Instance.GetLocalizationSystemTxt ((int) LOCALIZATION_SYSTEM_TXT.STRING_1553);
				lb_timerTitle[1].text = GameManager.Instance.GetLocalizationSystemTxt ((int) LOCALIZATION_SYSTEM_TXT.STRING_1553);
				lb_CompletionTitle[0].text = GameManager.Instance.GetLocalizationSystemTxt ((int) LOCALIZATION_SYSTEM_TXT.STRING_1554);
				lb_CompletionTitle[1].text = GameManager.Instance.GetLocalizationSystemTxt ((int) LOCALIZATION_SYSTEM_TXT.STRING_1554);

				UpdateTimeEffect();
			}
			else
			{
				if(obj_Timer != null)
				{
					obj_Timer.SetActive(false);	
				}

				if(obj_Completion != null)
				{
					obj_Completion.SetActive(false);	//완료 이미지 On/Off체크
				}
			}

			return;
		}

		if (playerInfo != null)		//   선수 성장
		{
			if(playerInfo.IsEvolution)		// 성장 시간 중이라면 타이머 효과주기
			{
				nDevelopmentTime_sec = playerInfo.tableOriginCardInfo.evolutionTime;
				mIsTimer             = playerInfo.IsEvolution;
				mFinishTime			 = playerInfo.m_nEvolutionCompleteTime;				
				obj_Timer.SetActive(true);
				ani_TimeEffect.Play("Timer_Player");
				lb_timerTitle[0].text = GameManager.Instance.GetLocalizationSystemTxt ((int) LOCALIZATION_SYSTEM_TXT.STRING_1555);
				lb_timerTitle[1].text = GameManager.Instance.GetLocalizationSystemTxt ((int) LOCALIZATION_SYSTEM_TXT.STRING_1555);
				lb_CompletionTitle[0].text = GameManager.Instance.GetLocalizationSystemTxt ((int) LOCALIZATION_SYSTEM_TXT.STRING_1556);
				lb_CompletionTitle[1].text = GameManager.Instance.GetLocalizationSystemTxt ((int) LOCALIZATION_SYSTEM_TXT.STRING_1556);
				UpdateTimeEffect();
			}
			else
			{
				obj_Timer.SetActive(false);				//초기값
				obj_Completion.SetActive(false);		//초기값
			}
		}
	}
	


	/// <summary>
	/// Shows the remaining time on both labels and as the bar fraction remaining over total: with
	/// 1,800 seconds left of 3,600 the bar reads 0.5. At or past the finish time it shows zero,
	/// marks the timer finished and so stops further ticks from Update.
	/// </summary>
	private void UpdateTimeEffect()
	{	
		TimeSpan time = FinishTime - GameManager.Instance.GetDateTimeNow();		
		
		if (time.TotalSeconds <= 0)							//0 미만으로 내려가면 돌리던 타이머 꺼주기
		{
			lb_timer[0].text	= StringUtil.MakeTimeString_Day(0L);
			lb_timer[1].text	= StringUtil.MakeTimeString_Day(0L);
			DevelopmentCompletion();
			uiTimeBar.sliderValue = 0f;			

			return;
		}	
		else
		{
			float value		= (float)time.TotalSeconds / nDevelopmentTime_sec;

			if(value < 0f)
			{
				value = 0f;
			}

			uiTimeBar.sliderValue = value;					//남은 시간 표시
			lb_timer[0].text	= StringUtil.MakeTimeString_Day((long)time.TotalSeconds);
			lb_timer[1].text	= StringUtil.MakeTimeString_Day((long)time.TotalSeconds);
		}
	}

	/// <summary>
	/// mIsFinishTimer stays true until the next Reset clears it.
	/// </summary>
	private void DevelopmentCompletion()
	{
		obj_Completion.SetActive(true);
		mIsFinishTimer = true;
	}


	/// <summary>
	/// Pointing the current badge and star group at their first entries gives the later switching
	/// code an object to turn off on the first build.
	/// </summary>
	public void Initialize()
	{
		if (bInitialize)
		{
			return;
		}

		bInitialize	= true;

		obj_CurLvGradeList		= obj_LvGradeList[0];
		obj_CurGradeStarList	= obj_GradeStarList[0];
		
		if (obj_Timer)
		{
			obj_Timer.SetActive(false);
		}

		LoadLevelEffect();
	}

	/// <summary>
	/// Clears card data and timer state before each build; nextTime is set to now so the first
	/// timer tick in Update waits for a second to pass. Card grade, level and bErrorCard are not
	/// cleared here.
	/// </summary>
	public void Reset()
	{
		playerCard                      = null;
		managerCard                     = null;

		if(levelCardEffectObjs[0] != null)
		{
			levelCardEffectObjs[0].gameObject.SetActive(false);
		}

		if(levelCardEffectObjs[1] != null)
		{
			levelCardEffectObjs[1].gameObject.SetActive(false);
		}

		nextTime						= GameManager.Instance.GetDateTimeNow();	
		mIsTimer						= false;
		mIsFinishTimer                  = false;
		
	}

	/// <summary>
	/// Creates the fitness time effect under obj_Recommend and the two level effects under this
	/// card, once each, placing the level effects at local z -10 and leaving them inactive until
	/// SetLevelEffect shows one.
	/// </summary>
	void LoadLevelEffect()
	{
		// 잠재력 타임 이펙트 Prefeb Instantiate
		if (CardBaseObject_Fitness_EF == null)
		{
			string path			= "Graphic/Effect/Prefab/CardBaseObject_Fitness_EF";
			GameObject prefab	= Resource.Load<GameObject>(path);
			if(prefab != null)
			{
				CardBaseObject_Fitness_EF			= (GameObject)UnityEngine.Object.Instantiate(prefab) as GameObject;
				CardBaseObject_Fitness_EF.name		= "CardBaseObject_Fitness_EF";
				CardBaseObject_Fitness_EF.transform.parent	= this.obj_Recommend.transform;
				CardBaseObject_Fitness_EF.transform.localPosition	= new Vector3(-11 , 12 , 0);
				CardBaseObject_Fitness_EF.transform.localScale		= new Vector3(2.2f, 2.2f, 1f);
				
				CardBaseObject_Fitness_EF.SetActive(true);
				NGUITools.SetLayer(CardBaseObject_Fitness_EF, this.gameObject.layer);			
			}
		}

		if (levelCardEffectObjs[0] == null)
		{
			GameObject prefab	= Resource.Load<GameObject>("Graphic/Effect/Prefab/Card_Level_15Level_EF");

			if (prefab != null)
			{
				levelCardEffectObjs[0]					= (GameObject)Instantiate(prefab) as GameObject;
				levelCardEffectObjs[0].transform.parent	= this.gameObject.transform;
				levelCardEffectObjs[0].transform.localScale		= Vector3.one;
				levelCardEffectObjs[0].transform.localPosition	= new Vector3(0f, 0f, -10.0f);
				NGUITools.SetLayer(levelCardEffectObjs[0], this.gameObject.layer);
			}
		}
		levelCardEffectObjs[0].SetActive(false);

		if (levelCardEffectObjs[1] == null)
		{
			GameObject prefab	= Resource.Load<GameObject>("Graphic/Effect/Prefab/Card_Level_FullUp_EF");
			
			if (prefab != null)
			{
				levelCardEffectObjs[1]					= (GameObject)Instantiate(prefab) as GameObject;
				levelCardEffectObjs[1].transform.parent	= this.gameObject.transform;
				levelCardEffectObjs[1].transform.localScale		= Vector3.one;
				levelCardEffectObjs[1].transform.localPosition	= new Vector3(0f, 0f, -10.0f);
				NGUITools.SetLayer(levelCardEffectObjs[1], this.gameObject.layer);
			}
		}

		//-------------------------------- 잠재력 타임효과 인스턴스 화 시키기
		
		if (CardBaseObject_Fitness_EF == null)
		{
			string path			= "Graphic/Effect/Prefab/CardBaseObject_Fitness_EF";
			GameObject prefab	= Resource.Load<GameObject>(path);
			if(prefab != null)
			{
				CardBaseObject_Fitness_EF					= (GameObject)UnityEngine.Object.Instantiate(prefab) as GameObject;
				CardBaseObject_Fitness_EF.name				= "CardBaseObject_Fitness_EF";
				CardBaseObject_Fitness_EF.transform.parent	= this.image_Background.transform.parent;
				CardBaseObject_Fitness_EF.transform.localPosition	= Vector3.zero;
				CardBaseObject_Fitness_EF.transform.localScale		= new Vector3(2.2f, 2.2f, 1f);
				
				CardBaseObject_Fitness_EF.SetActive(true);
				NGUITools.SetLayer(CardBaseObject_Fitness_EF, this.gameObject.layer);			
			}
		}
		levelCardEffectObjs[1].SetActive(false);

	}

	/// <summary>
	/// Returns true when the current grade and level call for a level effect, and records them in
	/// prevCardGrade and prevCardLevel. The bands match SetLevelEffect, starting at level 15 for
	/// grades 3 to 9, so grade 7 at level 12 returns false.
	/// </summary>
	private bool CheckLevelEffect()
	{
		// Only the case where both grade and level are still unset skips the state reset below.
		// Every other case that falls through clears the current level and the previous grade and
		// level back to -1, keeping the current grade.
		if (currentCardGrade == -1 && prevCardGrade == currentCardGrade && currentCardLevel == -1 && prevCardLevel == currentCardLevel)
		{
			return false;
		}

		if (currentCardGrade == 3 || currentCardGrade == 4)
		{
			if (15 <= currentCardLevel && currentCardLevel < 20)
			{
				prevCardGrade	= currentCardGrade;
				prevCardLevel	= currentCardLevel;

				return true;
			}
			else if (currentCardLevel >= 20)
			{
				prevCardGrade	= currentCardGrade;
				prevCardLevel	= currentCardLevel;

				return true;
			}
		}
		else if (currentCardGrade == 5 || currentCardGrade == 6)
		{
			if (15 <= currentCardLevel && currentCardLevel < 25)
			{
				prevCardGrade	= currentCardGrade;
				prevCardLevel	= currentCardLevel;
				return true;
			}
			else if (currentCardLevel >= 25)
			{
				prevCardGrade	= currentCardGrade;
				prevCardLevel	= currentCardLevel;

				return true;
			}
		}
		else if (currentCardGrade == 7 || currentCardGrade == 8)
		{
			if (15 <= currentCardLevel && currentCardLevel < 30)
			{
				prevCardGrade	= currentCardGrade;
				prevCardLevel	= currentCardLevel;

				return true;
			}
			else if (currentCardLevel >= 30)
			{
				prevCardGrade	= currentCardGrade;
				prevCardLevel	= currentCardLevel;

				return true;
			}
		}
		else if (currentCardGrade == 9)
		{
			if (15 <= currentCardLevel && currentCardLevel < 30)
			{
				prevCardGrade	= currentCardGrade;
				prevCardLevel	= currentCardLevel;

				return true;
			}
			else if (currentCardLevel >= 30)
			{
				prevCardGrade	= currentCardGrade;
				prevCardLevel	= currentCardLevel;

				return true;
			}
		}

		currentCardLevel	= -1;

		prevCardLevel	= -1;
		prevCardGrade	= -1;

		return false;
	}

	/// <summary>
	/// Both level effects are turned off first, then at most one is turned on. Grades 3 and 4 show
	/// slot 0 for levels 15 to 19 and slot 1 from 20; grades 5 and 6 switch to slot 1 at 25; grades
	/// 7 to 9 at 30. Grade 5 at level 24 shows slot 0 and at 25 shows slot 1; level 14 or grade 2
	/// shows neither.
	/// </summary>
	private void SetLevelEffect()
	{
		levelCardEffectObjs[0].gameObject.SetActive(false);
		levelCardEffectObjs[1].gameObject.SetActive(false);

		if (currentCardGrade == 3 || currentCardGrade == 4)
		{
			if (15 <= currentCardLevel && currentCardLevel < 20)
			{
				levelCardEffectObjs[0].gameObject.SetActive(true);
				levelCardEffectObjs[1].gameObject.SetActive(false);
				return;
			}
			else if (currentCardLevel >= 20)
			{
				levelCardEffectObjs[0].gameObject.SetActive(false);
				levelCardEffectObjs[1].gameObject.SetActive(true);
				return;
			}
		}
		else if (currentCardGrade == 5 || currentCardGrade == 6)
		{
			if (15 <= currentCardLevel && currentCardLevel < 25)
			{
				levelCardEffectObjs[0].gameObject.SetActive(true);
				levelCardEffectObjs[1].gameObject.SetActive(false);
				return;
			}
			else if (currentCardLevel >= 25)
			{
				levelCardEffectObjs[0].gameObject.SetActive(false);
				levelCardEffectObjs[1].gameObject.SetActive(true);
				return;
			}
		}
		else if (currentCardGrade == 7 || currentCardGrade == 8)
		{
			if (15 <= currentCardLevel && currentCardLevel < 30)
			{
				levelCardEffectObjs[0].gameObject.SetActive(true);
				levelCardEffectObjs[1].gameObject.SetActive(false);
				return;
			}
			else if (currentCardLevel >= 30)
			{
				levelCardEffectObjs[0].gameObject.SetActive(false);
				levelCardEffectObjs[1].gameObject.SetActive(true);
				return;
			}
		}
		else if (currentCardGrade == 9)
		{
			if (15 <= currentCardLevel && currentCardLevel < 30)
			{
				levelCardEffectObjs[0].gameObject.SetActive(true);
				levelCardEffectObjs[1].gameObject.SetActive(false);
				return;
			}
			else if (currentCardLevel >= 30)
			{
				levelCardEffectObjs[0].gameObject.SetActive(false);
				levelCardEffectObjs[1].gameObject.SetActive(true);
				return;
			}
		}

		levelCardEffectObjs[0].gameObject.SetActive(false);
		levelCardEffectObjs[1].gameObject.SetActive(false);
	}

	/// <summary>
	/// Names longer than 10 characters keep their first 9 characters and are padded with dots to
	/// 11, so "ABCDEFGHIJKL" becomes "ABCDEFGHI.."; a name of exactly 10 characters stays whole.
	/// </summary>
	private string StringNameSimple(string name)
	{
		string retString	= name;

		if (name.Length > 10)
		{
			retString		= name.Remove(9);
			retString		= retString.PadRight(11, '.');
		}

		return retString;
	}

	/// <summary>
	/// Hides the emblem, extended emblem, emblem back and mini star first, then draws one badge
	/// picked by type: 0 for the nation emblem, 1 for the club emblem, 2 for the max grade mini
	/// icon. Any other type, or bShow false, leaves all of them hidden.
	/// </summary>
	public void ShowEmblem(bool bShow, int type = -1)
	{
		Emblem_Sprite.gameObject.SetActive(false);
		ExtendEmblem_Sprite.gameObject.SetActive(false);
		if (EmblemBack_Sprite != null)
			EmblemBack_Sprite.gameObject.SetActive(false);
		obj_GradeStarMiniList[0].SetActive(false);

		if (bShow)
		{
			switch (type)
			{
				case 0:
				case 1:
					{
						int setCode = -1;
						// The owned player entry for MyID is tried first and the manager entry
						// only when no player matches; a set code of -1 means neither was found.
						GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(MyID);
						if (playerInfo != null)
						{
							if (type == 0)
							{
								setCode = playerInfo.tableOriginCardInfo.set_nation_code;
							}
							else if (type == 1)
							{
								setCode = playerInfo.tableOriginCardInfo.set_club_code;
							}
						}
						else
						{
							GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(MyID);

							if (managerInfo != null)
							{
								if (type == 0)
								{
									setCode = managerInfo.tableOriginCardInfo.nation_code;
								}
								else if (type == 1)
								{
									setCode = managerInfo.tableOriginCardInfo.club_code;
								}
							}
						}

						if (setCode == -1)
						{
							Emblem_Sprite.gameObject.SetActive(false);
							if (EmblemBack_Sprite != null)
								EmblemBack_Sprite.gameObject.SetActive(false);
							return;
						}

						bool findEmblem = false;
						// The first emblem whose set_code matches ends the search, even when the
						// atlas fails to load, in which case the emblem stays hidden.
						foreach (KeyValuePair<int, object> pair in GameManager.Instance.emblemMap)
						{
							GameManager.Emblem emblemInfo = pair.Value as GameManager.Emblem;
							if (emblemInfo.set_code == setCode)
							{
								string s_EmblemPath = "Graphic/UI/UI_Main/Emblem_Data/i_Emblem01";        // Emblem 파일은 다른 atlas 이므로 따로 Load 해주어야함.
								GameObject emblemPath = Resource.Load<GameObject>(s_EmblemPath);
								if (emblemPath != null)
								{
									UIAtlas emblemAtlas = emblemPath.GetComponent<UIAtlas>();
									if (emblemAtlas != null)
									{
										Emblem_Sprite.atlas = emblemAtlas;
										Emblem_Sprite.spriteName = "emblem_" + emblemInfo.sprite_number.ToString();
										Emblem_Sprite.transform.localScale = new Vector3(77f, 77f, 1f);
										Emblem_Sprite.transform.localPosition = new Vector3(-11f, -59f, -1f);
										Emblem_Sprite.gameObject.SetActive(true);
										if (EmblemBack_Sprite != null)
											EmblemBack_Sprite.gameObject.SetActive(true);
										findEmblem = true;
									}
								}
								break;
							}
						}

						if (!findEmblem)
						{
							Emblem_Sprite.gameObject.SetActive(false);
							if (EmblemBack_Sprite != null)
								EmblemBack_Sprite.gameObject.SetActive(false);
						}
					}
					break;

				case 2:
					ShowMaxLevelIcon();
					break;
			}
		}
	}

	/// <summary>
	/// Unlike ShowEmblem, looks the card up by MyCode in the card tables and can show the nation
	/// and club emblems together at scale 65. Manager rows supply no grade here, so both grades
	/// stay 0 and the mini star is hidden. The lock icon is moved to its detail position once the
	/// emblems are placed.
	/// </summary>
	public void ShowDetailIcon(bool bShow = true)
	{

		if (!bShow)
		{
			Emblem_Sprite.gameObject.SetActive(false);
			ExtendEmblem_Sprite.gameObject.SetActive(false);
			obj_GradeStarMiniList[0].SetActive(false);
		}
		else
		{
			int setNationCode = -1, setClubCode = -1, maxGradeOfPlayer = 0, currentGradeOfPlayer = 0;

			GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable(MyCode);
			if (playerCard != null)
			{
				setNationCode = playerCard.set_nation_code;
				setClubCode = playerCard.set_club_code;
				maxGradeOfPlayer = playerCard.maxgrade;
				currentGradeOfPlayer = playerCard.grade;
			}
			else
			{
				GameManager.ManagerCardTable managerCard = GameManager.Instance.GetManagerTableData(MyCode);
				if (managerCard != null)
				{
					setNationCode = managerCard.nation_code;
					setClubCode = managerCard.club_code;
				}
				else
				{
					return;
				}
			}

			if (setNationCode == -1 && setClubCode == -1)
			{
				return;
			}

			if (setNationCode == -1)
				Emblem_Sprite.gameObject.SetActive(false);
			if (setClubCode == -1)
				ExtendEmblem_Sprite.gameObject.SetActive(false);

			bool setNationIcon = false;
			bool setClubIcon = false;

			foreach (KeyValuePair<int, object> pair in GameManager.Instance.emblemMap)
			{
				GameManager.Emblem emblemInfo = pair.Value as GameManager.Emblem;

				// The scan stops once both emblems are found; a single emblem entry fills both
				// when the nation and club codes are equal.
				if (setClubIcon && setNationIcon)
					break;

				if (!setNationIcon && emblemInfo.set_code == setNationCode)
				{
					string emblemAtlasPath = "Graphic/UI/UI_Main/Emblem_Data/i_Emblem01";
					GameObject emblemGameObject = Resource.Load<GameObject>(emblemAtlasPath);
					if (emblemGameObject != null)
					{
						UIAtlas emblemAtlas = emblemGameObject.GetComponent<UIAtlas>();
						if (emblemAtlas != null)
						{
							Emblem_Sprite.gameObject.SetActive(false);

							Emblem_Sprite.atlas = emblemAtlas;
							Emblem_Sprite.spriteName = "emblem_" + emblemInfo.sprite_number.ToString();
							Emblem_Sprite.gameObject.SetActive(true);
							Emblem_Sprite.transform.localScale = new Vector3(65f, 65f, 1f);

							setNationIcon = true;
						}
					}
				}

				if (!setClubIcon && emblemInfo.set_code == setClubCode)
				{
					string emblemAtlasPath = "Graphic/UI/UI_Main/Emblem_Data/i_Emblem01";
					GameObject emblemGameObject = Resource.Load<GameObject>(emblemAtlasPath);
					if (emblemGameObject != null)
					{
						UIAtlas emblemAtlas = emblemGameObject.GetComponent<UIAtlas>();
						if (emblemAtlas != null)
						{
							ExtendEmblem_Sprite.atlas = emblemAtlas;
							ExtendEmblem_Sprite.spriteName = "emblem_" + emblemInfo.sprite_number.ToString();
							ExtendEmblem_Sprite.gameObject.SetActive(true);
							ExtendEmblem_Sprite.transform.localScale = new Vector3(65f, 65f, 1f);
							setClubIcon = true;
						}
					}
				}

			}

			// A player whose max grade is above the current grade gets the mini star labelled with
			// the max grade, moved and shrunk to its detail spot.
			if (maxGradeOfPlayer > currentGradeOfPlayer)
			{
				ShowMaxLevelIcon(maxGradeOfPlayer);
				if (obj_GradeStarMiniList[0] != null)
				{
					obj_GradeStarMiniList[0].transform.localPosition = new Vector3(-22.0f, 130.0f, -7.0f);
					obj_GradeStarMiniList[0].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
				}
			}
			else
			{
				ShowMaxLevelIcon(maxGradeOfPlayer, false);
			}

			obj_Lock.transform.localPosition = new Vector3(-22.0f, -60.0f, -5f);
			obj_Lock.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		}

	}

	/// <summary>
	/// Managers never show the mini star. For players, a maxGrade of -1 means read it from the
	/// cached playerCard row and hide the icon when it equals the current grade. The label is
	/// one-based: maxGrade 7 shows "8". The icon is left untouched if the grade star parent, the
	/// mini label or the list is missing.
	/// </summary>
	public void ShowMaxLevelIcon(int maxGrade = -1, bool bShow = true)
	{
		if (IsManager)
		{
			obj_GradeStarMiniList[0].SetActive(false);
		}
		else
		{
			if (bShow == false)
			{
				obj_GradeStarMiniList[0].SetActive(false);
			}
			else
			{
				if (obj_GradeStarParent != null
				&& lb_LevelMini != null
				&& obj_GradeStarMiniList.Length > 0)
				{
					if (maxGrade == -1)
					{
						if (playerCard != null)
						{
							if (playerCard.maxgrade == playerCard.grade)
							{
								obj_GradeStarMiniList[0].SetActive(false);
								return;
							}
							else
							{
								maxGrade	= playerCard.maxgrade;
							}
						}
						else
						{
							obj_GradeStarMiniList[0].SetActive(false);
							return;
						}
					}

					obj_GradeStarMiniList[0].SetActive(true);
					lb_LevelMini.text = (maxGrade + 1).ToString();
				}
			}
		}
	}


	public void SetTeamLaederSprite(bool bShow)
	{
		obj_teamLeader.SetActive(bShow);
	}

	public void SetSetDeckMarkSprite(bool bShow)
	{
		obj_SetDeckPlayerMark.SetActive(bShow);
	}

	public void ShowLevelLabel(bool bShow)
	{
		obj_LvParent.SetActive(bShow);
	}

	/// <summary>
	/// ShowRecommend shows the marker without its text, while ShowCompleteRecommend shows or hides
	/// both together; each does nothing unless both objects exist.
	/// </summary>
	public void ShowRecommend(bool bShow)
	{
		if (obj_Recommend_Text != null && obj_Recommend != null)
		{
			obj_Recommend_Text.SetActive(false);
			obj_Recommend.SetActive(bShow);
		}
	}

	public void ShowCompleteRecommend(bool bShow)
	{
		if (obj_Recommend_Text != null && obj_Recommend != null)
		{
			obj_Recommend_Text.SetActive(bShow);
			obj_Recommend.SetActive(bShow);
		}
	}

	public void ShowSelection(bool bShow)
	{
		if (obj_Selection != null)
		{
			obj_Selection.SetActive(bShow);
		}
	}

	public void ShowLock(bool bShow)
	{
		obj_Lock.SetActive(bShow);
	}

	public void ShowNew(bool bShow)
	{
		obj_New.SetActive(bShow);
	}

	public void ShowBlind(bool bShow)
	{
		obj_Blind.SetActive(bShow);
	}

	public void ShowWorldStar(bool bShow)
	{
		if (obj_WorldStar != null)
		{
			obj_WorldStar.SetActive(bShow);
		}
	}

	/// <summary>
	/// The child named "Label" receives the localized text on every call, including when the badge
	/// is being hidden.
	/// </summary>
	public void ShowRisingStar(bool bShow)
	{
		if (obj_RisingStar != null)
		{
			obj_RisingStar.SetActive(bShow);
			obj_RisingStar.transform.FindChild("Label").GetComponent<UILabel>().text = GameManager.Instance.GetLocalizationSystemTxt((int)LOCALIZATION_SYSTEM_TXT.STRING_861);
		}
	}

	private void MakePlusPointNumber(int number)
	{
	}

	public void ShowPlusPoint(bool bShow)
	{
	}

	/// <summary>
	/// Clears grade and level and records MyID before the lookup; if no owned manager matches the
	/// id, nothing else is built and MyCode keeps its previous value.
	/// </summary>
	public void MakeManagerCard(long id)
	{
		currentCardGrade	= -1;
		currentCardLevel	= -1;

		MyID	= id;

		GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(id);
		if (managerInfo != null)
		{
			MyCode = managerInfo.tableOriginCardInfo.index;
			MakeManagerCard(managerInfo.tableOriginCardInfo.index);
		}
	}


	/// <summary>
	/// Builds a manager card from a table index. Index 0 only sets bErrorCard. Managers use level
	/// 0, hide all uniform patterns and get the fixed "M" position label.
	/// </summary>
	public void MakeManagerCard(int managerIndex)
	{
		Reset();

		if(CheckCollaborationManagerCard(managerIndex) == true)
		{
			return ;
		}

		currentCardGrade	= -1;
		currentCardLevel	= 0;

		if (managerIndex == 0)
		{
			bErrorCard = true;		
			return;
		}

		MyCode		= managerIndex;
		// IsManager must be set before Initialize and the background, star and mini icon calls
		// below, which all branch on it.
		IsManager	= true;
		Initialize();

		ChangePattern(-1, Color.white);

		
		managerCard	= GameManager.Instance.GetManagerTableData(managerIndex);
		if(managerCard == null)
		{
			return;
		}

		int grade	= managerCard.grade;
		currentCardGrade	= grade;

		showEffectIndex = -1;
		UpdateGradeEffect(grade);
		UpdateTimer();
		
		showLevelEffectIndex = -1;

		if(CheckLevelEffect())
		{
			showLevelEffectIndex	= 1;	
		}

		UpdateCardBackWithGrade(managerCard.grade);

		lb_PlayerName.text = StringNameSimple(managerCard.name);
		lb_Position.text = "M";

		// The atlas path is the face sprite path minus its last two characters, and the sprite
		// inside it is named by card_image_name; after MakePixelPerfect the face is scaled to
		// 0.8439 of its native size.
		string Path = GameManager.Instance.GetFaceSpritePath(managerCard.card_image_name);
		Path = Path.Substring(0, Path.Length - 2);
		GameObject facePath = Resource.Load<GameObject>(Path);
		if (facePath != null)
		{
			UIAtlas faceAtlas = facePath.GetComponent<UIAtlas>();
			if (faceAtlas != null)
			{
 				PlayerFace_Sprite.atlas			= faceAtlas;
 				PlayerFace_Sprite.spriteName	= managerCard.card_image_name;
 				PlayerFace_Sprite.MakePixelPerfect();
				PlayerFace_Sprite.transform.localScale	*= 0.8439f;
			}
		}

		// Manager uniforms come from a fixed atlas with a white tint, whereas player uniforms are
		// recoloured by ChangePlayerCard_UniformColor.
		Path = "Graphic/UI/DynamicLoad/Card/Card_002";
		facePath = Resource.Load<GameObject>(Path);
		if (facePath != null)
		{
			UIAtlas uniformAtlas = facePath.GetComponent<UIAtlas>();
			if (uniformAtlas != null)
			{
				PlayerUniform_Sprite.atlas = uniformAtlas;
				PlayerUniform_Sprite.spriteName = managerCard.uniform_image_name;
				PlayerUniform_Sprite.color = Color.white;
				PlayerUniform_Sprite.MakePixelPerfect();
			}
		}

		ShowWorldStar(((managerCard.worldcup == 1) ? true : false));
		ShowRisingStar(false);

	}

	/// <summary>
	/// Copies grade, level, id and plus point from the owned card, then builds through the index
	/// overload; PositionMatchingPercent changes only when a percentage other than -1 is passed.
	/// </summary>
	public bool MakePlayerCard(GameManager.PlayerInfo playerInfo, int uniformIndex, bool showEmoticon = false, float matchingPercent = -1)
	{
		currentCardGrade	= playerInfo.tableOriginCardInfo.grade;
		currentCardLevel	= playerInfo.level;

		IsManager			= false;
		MyID				= playerInfo.uniqId;
		int _level			= playerInfo.level;
		int _condition		= playerInfo.condition;
		PlusPoint			= playerInfo.plusPoint;
		if (matchingPercent != -1)
		{
			PositionMatchingPercent	= matchingPercent;
		}
		return MakePlayerCard(playerInfo.tableOriginCardInfo.index, _level, _condition, uniformIndex, showEmoticon, matchingPercent, playerInfo.plusPoint);
	}

	/// <summary>
	/// Returns false when playerIndex is 0 (also setting bErrorCard) or when no table row exists,
	/// and true once the card is drawn. Initialize must run before the badge and star updates,
	/// which switch off the objects it records.
	/// </summary>
	public bool MakePlayerCard(int playerIndex, int level, int condition, int uniformIndex, bool showEmoticon = false, float matchingPercent = 0.0f, int plusPoint = 0)
	{
		Reset();

		if(CheckCollaborationPlayerCard(playerIndex, level, condition, uniformIndex, showEmoticon, matchingPercent) == true)
		{
			return true;
		}

		currentCardGrade	= -1;
		currentCardLevel	= -1;

		if (playerIndex == 0)
		{
			bErrorCard = true;
			return false;
		}

		MyCode = playerIndex;
		IsManager = false;
		Initialize();
		// Condition is clamped to the entries of szCondition, which UpdateConditionSprite
		// indexes directly.
		condition = Mathf.Clamp(condition, 0, szCondition.Length - 1);

		playerCard = GameManager.Instance.GetPlayerCardTable(playerIndex);
		if(playerCard == null)
		{
			return false;
		}

		int grade			= playerCard.grade;
		currentCardGrade	= grade;
		currentCardLevel	= level;

		showEffectIndex = -1;
		UpdateConditionSprite(condition);
		UpdateCardBackWithGrade(grade);
		UpdateCardLevel(level, grade);
		UpdateGradeEffect(grade);
		UpdateTimer();

		showLevelEffectIndex = -1;
		// The level effect is only queued here through showLevelEffectIndex, so Update runs
		// SetLevelEffect on the next frame.
		if (CheckLevelEffect())
		{
			showLevelEffectIndex	= 0;	
		}

		lb_PlayerName.text = StringNameSimple(playerCard.targetName);

		// lb_Position keeps its previous text when the table position matches no entry.
		for (int i = 0; i < (int)CardPosition.POSITION_MAX; ++i)
		{
			if (playerCard.position.CompareTo(strPlayerPosition[i]) == 0)
			{
				lb_Position.text = strPlayerPosition[i];
				break;
			}
		}


		if (PlayerFace_Sprite != null)
		{
			string FaceSpritePath = GameManager.Instance.GetFaceSpritePath(playerCard.headName);
			GameObject faceGameObject = Resource.Load<GameObject>(FaceSpritePath);
			if (faceGameObject != null)
			{
				UIAtlas faceAtlas = faceGameObject.GetComponent<UIAtlas>();
				if (faceAtlas != null)
				{
					PlayerFace_Sprite.enabled = true;
					PlayerFace_Sprite.atlas = faceAtlas;
					PlayerFace_Sprite.spriteName = playerCard.cardName;
					PlayerFace_Sprite.MakePixelPerfect();
					// special_npc 0 places the face at (21, 42) and shrinks it to 0.8439; 2 places
					// it at (24, 50) with scale 210; any other value keeps the pixel-perfect size
					// and position.
					if (playerCard.special_npc == 0)
					{
						PlayerFace_Sprite.transform.localPosition = new Vector3(21, 42, PlayerFace_Sprite.transform.localPosition.z);
						PlayerFace_Sprite.transform.localScale *= 0.8439f;
					}
					else if (playerCard.special_npc == 2)
					{
						PlayerFace_Sprite.transform.localPosition = new Vector3(24, 50, PlayerFace_Sprite.transform.localPosition.z);
						PlayerFace_Sprite.transform.localScale = new Vector3(210, 210, 1);
					}
				}
			}
			else
			{
				// A missing face atlas hides the face sprite instead of leaving the previous face
				// visible.
				PlayerFace_Sprite.enabled = false;
			}
		}

		// Goalkeepers get the home keeper colours, every other position the home player colours.
		if ("GK".CompareTo(playerCard.position) == 0)
		{
			ChangePlayerCard_UniformColor(uniformIndex, CardBaseGlobal.UniformType.HOME_GOALKEEPER);
		}
		else
		{
			ChangePlayerCard_UniformColor(uniformIndex, CardBaseGlobal.UniformType.HOME_PLAYER);
		}

		if (showEmoticon)
			ChangePositinMatchingEmotionSprite(matchingPercent);

		ShowWorldStar(((playerCard.worldcupType == 1) ? true : false));
		ShowRisingStar(((playerCard.type3 == 1) ? true : false));

		return true;
	}

	/// <summary>
	/// Undoes SetMaskFace: reloads the face from the player table by MyCode with the normal
	/// placement and shows the shadow again.
	/// </summary>
	public void ResetMaskFace()
	{
		GameManager.PlayerCard temp_PlayerCard = GameManager.Instance.GetPlayerCardTable(MyCode);
		if (temp_PlayerCard != null)
		{
			string FaceSpritePath = GameManager.Instance.GetFaceSpritePath(temp_PlayerCard.headName);
			GameObject faceGameObject = Resource.Load<GameObject>(FaceSpritePath);
			if (faceGameObject != null)
			{
				UIAtlas faceAtlas = faceGameObject.GetComponent<UIAtlas>();
				if (faceAtlas != null)
				{
					PlayerFace_Sprite.atlas = faceAtlas;
					PlayerFace_Sprite.spriteName = temp_PlayerCard.cardName;
					PlayerFace_Sprite.MakePixelPerfect();
					PlayerFace_Sprite.transform.localPosition = new Vector3(21, 42, PlayerFace_Sprite.transform.localPosition.z);
					PlayerFace_Sprite.transform.localScale *= 0.8439f;

					obj_PlayerShadow.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the face with the mask card's face at the (24, 50) placement and scale 210 and
	/// hides the shadow; an unknown mask code or missing atlas changes nothing.
	/// </summary>
	public void SetMaskFace(int maskCode)			// 카드 마스킹
	{
		GameManager.ItemMaskCard maskCard = GameManager.Instance.GetItemMaskCard(maskCode);
		if (maskCard != null)
		{
			string FaceSpritePath = GameManager.Instance.GetFaceSpritePath(maskCard.myFaceName);
			GameObject faceGameObject = Resource.Load<GameObject>(FaceSpritePath);
			if (faceGameObject != null)
			{
				UIAtlas faceAtlas = faceGameObject.GetComponent<UIAtlas>();
				if (faceAtlas != null)
				{
					PlayerFace_Sprite.atlas = faceAtlas;
					PlayerFace_Sprite.spriteName = maskCard.cardName;
					PlayerFace_Sprite.MakePixelPerfect();
					PlayerFace_Sprite.transform.localPosition = new Vector3(24, 50, PlayerFace_Sprite.transform.localPosition.z);
					PlayerFace_Sprite.transform.localScale = new Vector3(210, 210, 1);

					obj_PlayerShadow.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Below 90 percent the mismatch marker is shown: 89.5 shows it and 90 hides it.
	/// </summary>
	public void ChangePositinMatchingEmotionSprite(float matchingPercent)
	{
		if (matchingPercent < 90.0f)
		{
			obj_PoisitionMisMatch.SetActive(true);
		}
		else
		{
			obj_PoisitionMisMatch.SetActive(false);
		}

	}

	/// <summary>
	/// Uniform index 0 falls back to the user's default uniform. The base sprite is set to the
	/// shared uniform sprite, tinted with the chosen top colour (x, y, z as red, green, blue, alpha
	/// 1), and the matching pattern is drawn in the pattern colour. If no uniform item is found,
	/// the tint and pattern stay as they were.
	/// </summary>
	public void ChangePlayerCard_UniformColor(int uniformIndex, CardBaseGlobal.UniformType uniformType)
	{
		if (uniformIndex == 0)
			uniformIndex = GameManager.Instance.myDefaultUniformDeckCode.v;

		if (PlayerUniform_Sprite != null)
		{
			string s_EmblemPath = "Graphic/UI/DynamicLoad/Card/ColorShader_Uniform";
			GameObject emblemPath = Resource.Load<GameObject>(s_EmblemPath);

			if (emblemPath != null)
			{
				UIAtlas emblemAtlas = emblemPath.GetComponent<UIAtlas>();

				if (emblemAtlas != null)
				{
					PlayerUniform_Sprite.atlas = emblemAtlas;
					PlayerUniform_Sprite.spriteName = "Card_PlyerUniform";
				}
			}

			GameManager.ItemUniformCard itemUniformInfo = GameManager.Instance.GetItemUniformCard(uniformIndex);
			if (itemUniformInfo != null)
			{
				Color playerShortColor	= Color.white;
				Color patternColor		= Color.white;
				int patternIndex		= -1;

				if (uniformType == UniformType.HOME_PLAYER)
				{
					playerShortColor	= new Color(itemUniformInfo.homeTop.x, itemUniformInfo.homeTop.y, itemUniformInfo.homeTop.z, 1.0f);
					patternColor		= new Color(itemUniformInfo.patternHomeTop.x, itemUniformInfo.patternHomeTop.y, itemUniformInfo.patternHomeTop.z, 1.0f);

					// Pattern codes map to sprite slots 0 to 3 for horizontal, vertical, diagonal
					// and check; NONE or an unknown code gives -1, which hides every pattern.
					switch(itemUniformInfo.homePattern)
					{
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.NONE:
								patternIndex = -1;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.HORIZONTAL:
								patternIndex = 0;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.VERTICAL:
								patternIndex = 1;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.DIAGONAL:
								patternIndex = 2;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.CHECK:
								patternIndex = 3;
								break;
					}
				}
				else if (uniformType == UniformType.HOME_GOALKEEPER)
				{
					playerShortColor	= new Color(itemUniformInfo.homeKeeperTop.x, itemUniformInfo.homeKeeperTop.y, itemUniformInfo.homeKeeperTop.z, 1.0f);
					patternColor		= new Color(itemUniformInfo.patternHomeKeeperTop.x, itemUniformInfo.patternHomeKeeperTop.y, itemUniformInfo.patternHomeKeeperTop.z, 1.0f);

					switch(itemUniformInfo.homeKeeperPattern)
					{
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.NONE:
								patternIndex = -1;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.HORIZONTAL:
								patternIndex = 0;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.VERTICAL:
								patternIndex = 1;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.DIAGONAL:
								patternIndex = 2;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.CHECK:
								patternIndex = 3;
								break;
					}
				}
				else if (uniformType == UniformType.AWAY_PLAYER)
				{
					playerShortColor	= new Color(itemUniformInfo.awayTop.x, itemUniformInfo.awayTop.y, itemUniformInfo.awayTop.z, 1.0f);
					patternColor		= new Color(itemUniformInfo.patternAwayTop.x, itemUniformInfo.patternAwayTop.y, itemUniformInfo.patternAwayTop.z, 1.0f);

					switch(itemUniformInfo.awayPattern)
					{
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.NONE:
								patternIndex = -1;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.HORIZONTAL:
								patternIndex = 0;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.VERTICAL:
								patternIndex = 1;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.DIAGONAL:
								patternIndex = 2;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.CHECK:
								patternIndex = 3;
								break;
					}
				}
				else if (uniformType == UniformType.AWAY_GOALKEEPER)
				{
					playerShortColor	= new Color(itemUniformInfo.awayKeeperTop.x, itemUniformInfo.awayKeeperTop.y, itemUniformInfo.awayKeeperTop.z, 1.0f);
					patternColor		= new Color(itemUniformInfo.patternAwayKeeperTop.x, itemUniformInfo.patternAwayKeeperTop.y, itemUniformInfo.patternAwayKeeperTop.z, 1.0f);

					switch(itemUniformInfo.awayKeeperPattern)
					{
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.NONE:
								patternIndex = -1;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.HORIZONTAL:
								patternIndex = 0;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.VERTICAL:
								patternIndex = 1;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.DIAGONAL:
								patternIndex = 2;
								break;
						case (int)GameManager.ItemUniformCard.Uniform_Pattern_Code.CHECK:
								patternIndex = 3;
								break;
					}
				}

				PlayerUniform_Sprite.color			= playerShortColor;
				ChangePattern(patternIndex, patternColor);
			}
		}
	}

	/// <summary>
	/// Records the index for VisibleUniformPatternSprite, then shows only the matching pattern
	/// sprite in the given colour; an index outside the array, such as -1, hides them all.
	/// </summary>
	public void ChangePattern(int patternIndex, Color color)
	{
		currentUniformPattern = patternIndex;

		if (patternIndex >= 0 && patternIndex < PlayerUniform_Sprite_Pattern.Length)
		{
			for (int i = 0; i < PlayerUniform_Sprite_Pattern.Length; ++i)
			{
				if (PlayerUniform_Sprite_Pattern[i] != null)
				{
					if (i == patternIndex)
					{
						PlayerUniform_Sprite_Pattern[i].gameObject.SetActive(true);
						PlayerUniform_Sprite_Pattern[i].color = color;

					}
					else
					{
						PlayerUniform_Sprite_Pattern[i].gameObject.SetActive(false);
					}
				}
			}
		}
		else
			for (int i = 0; i < PlayerUniform_Sprite_Pattern.Length; ++i)
			{
				if (PlayerUniform_Sprite_Pattern[i] != null)
					PlayerUniform_Sprite_Pattern[i].gameObject.SetActive(false);
			}
	}

	/// <summary>
	/// Forwards this card's id and matching percentage to the selection panel, but only in the team
	/// managing scene.
	/// </summary>
	private void PoisitionMisMatchButtonDown()
	{
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			TeamManagingMain.Instance.SelectionPlayerScript.ShowPositionMissMatchMessage(MyID, PositionMatchingPercent);
		}
	}

	/// <summary>
	/// Strips the card down for the detail view: every panel except index 1 is deactivated, a
	/// pending grade effect request is cancelled and all grade, level and fitness effects are
	/// hidden.
	/// </summary>
	public void SettingDetailedInformation()
	{
		for (int i = 0; i < panel_Objects.Length; ++i)
		{
			if (i != 1)
				panel_Objects[i].gameObject.SetActive(false);
		}

		showEffectIndex	= -1;

		for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
		{
			if (gradeCardEffectObjs[i] != null)
			{
				gradeCardEffectObjs[i].SetActive(false);
			}
		}

		for (int i = 0; i < levelCardEffectObjs.Length; ++i)
		{
			if (levelCardEffectObjs[i] != null)
			{
				levelCardEffectObjs[i].SetActive(false);
			}
		}

		CardBaseObject_Fitness_EF.SetActive(false);
	}

	//----------------------------------------------------------------------------------------------------

	private void MakeCollaboPlayerCard_MonsterTrain(int playerIndex, int level, int condition, bool showEmoticon = false, float matchingPercent = 0.0f)
	{

	}
	private void MakeCollaboManagerCard_MonsterTrain(int managerIndex)
	{
	}

	private void MakeCollaboPlayerCard_Ani(int playerIndex, int level, int condition, bool showEmoticon = false, float matchingPercent = 0.0f)
	{
	}
	private void MakeCollaboManagerCard_Ani(int managerIndex)
	{
	}

	private int GetCollaborationPlayerIndex(int playerIndex)
	{
		int resultIndex	= -1;

	
		return resultIndex;
	}
	private int GetCollaborationManagerIndex(int managerIndex)
	{
		return -1;
	}

	//----------------------------------------------------------------------------------------------------

	private bool CheckCollaborationPlayerCard(int playerIndex, int level, int condition, int uniformIndex, bool showEmoticon, float matchingPercent)
	{
		// Returning false lets MakePlayerCard continue with the normal build.
		return false;
	}
	private bool CheckCollaborationManagerCard(int managerIndex)
	{
		return false;
	}
	//----------------------------------------------------------------------------------------------------

}
