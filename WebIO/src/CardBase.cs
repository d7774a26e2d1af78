/*
 * Fills one reusable card widget with either a player card or a manager card read from the
 * GameManager tables, then adds grade effects, level effects, emblems, plus-point digits and
 * uniform colours. MakePlayerCard and MakeManagerCard first send cards listed in the collaboration
 * tables to their own builders. Otherwise they call Initialize to build the sprite-name tables,
 * fill the widgets, create any missing grade effect and set showLevelEffectIndex, which makes
 * Update apply the level effect on the next frame. currentCardGrade, currentCardLevel and
 * currentUniformPattern are shared by CheckLevelEffect, SetLevelEffect and the Visible methods, so
 * a Make call must come first. Setting allChildAlpha fades the main parts.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Unity run Update in the editor as well as in play mode, so the
/// allChildAlpha fade and any queued level effect also apply while a scene is being edited.
/// </summary>
[ExecuteInEditMode]
public class CardBase : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////////////
	// 
	// 재활용 슬롯아이템에서 카드를 보여줄 때 쓰는 코드입니다. (2012.10.18)
	//
	// 이 폼은 업데이트로 그리기 위해 필요한 최소한의 스프라이트들만 모아뒀습니다.
	//
	/////////////////////////////////////////////////////////////////////////////////

	public UISprite Background_Sprite;
	public UISprite Level_Sprite;
	public UISprite Condition_Sprite;
    public UISprite PlayerUniform_Sprite;		// 선수 유니폼
    public UISprite PlayerFace_Sprite;			// 선수 페이스
    public UISprite PlayerShadow_Sprite;
    public UISprite ManagerCardName_Sprite;		// 매니저 이름 스프라이트
    public UISprite TeamLeader_Sprite;			// 주장 스프라이트
    public UISprite SetDeckPlayerMark_Sprite;	// 덱 설정 되어 있는 카드인지 표시
    public UISprite Emblem_Sprite;
    public UISprite EmblemBackground_Sprite;
    public UISprite ExtendEmblem_Sprite;
    public UISprite ExtendEmblemBackground_Sprite;
    public UISprite Extend2Emblem_Sprite;
    public UISprite Extend2EmblemBackground_Sprite;
    /// <summary>
    /// One sprite per uniform pattern. ChangePattern shows at most the one whose index equals the
    /// chosen pattern index and hides the rest. For example, a table pattern value of 3 selects
    /// index 1.
    /// </summary>
    public UISprite[] PlayerUniform_Sprite_Pattern;

    /// <summary>
    /// Chooses which colour and pattern set of an item uniform card ChangePlayerCard_UniformColor
    /// reads. MakePlayerCard passes only the two home values, and picks the keeper one when the
    /// table position code is GK.
    /// </summary>
    public enum UniformType
    {
        HOME_PLAYER = 0,
        HOME_GOALKEEPER,
        AWAY_PLAYER,
        AWAY_GOALKEEPER,
    }

    /// <summary>
    /// Grade values index the per-grade sprite-name tables directly, so GRADE_MAX (6) sizes those
    /// tables. Grade minus GRADE_RARE (2) gives the gradeCardEffectObjs slot, so Rare maps to slot
    /// 0 and Legend to slot 3.
    /// </summary>
    public enum CardGrade {
        GRADE_NORMAL = 0,
        GRADE_SPECIAL,
        GRADE_RARE,
        GRADE_ELITE,
		GRADE_MASTER,
		GRADE_LEGEND,
        GRADE_MAX,
        WINED = 5,		// 룰렛 카드: 컨디션 자리에 넘겨 빈 6번째 칸(표시 없음)을 쓴다
    }

    /// <summary>
    /// Condition values index Condition_SpriteName. The Make builders clamp them to 0..5 before the
    /// lookup, and UpdateConditionSprite uses them as given.
    /// </summary>
    public enum CardCondition {
        CONDITION_BEST = 0,	// 최고 컨디션
        CONDITION_GOOD,		// 좋음
        CONDITION_NORMAL,	// 보통
        CONDITION_BAD,		// 나쁨
        CONDITION_WORST,	// 최악
        CONDITION_MAX
    }

    /// <summary>
    /// These values index strPlayerPosition and strPlayerPositionEng, which are both sized by
    /// POSITION_MAX (11). Only slots 0, 3 and 5 to 9 hold a code, and the Make builders match the
    /// table's position code against those strings.
    /// </summary>
    public enum CardPosition
    {
        POSITION_CF = 0,
        POSITION_MF,
        POSITION_DF,
        POSITION_GK,

        POSOTION_DUAL_CF,
        POSOTION_DUAL_WF,
        POSOTION_DUAL_WM,
        POSOTION_DUAL_CM,
        POSOTION_DUAL_WB,
        POSOTION_DUAL_CB,

        POSITION_NONE,

        POSITION_MAX
    }
		
	/// <summary>
	/// ChangePositinMatchingEmotionSprite turns this button on when the matching percentage is
	/// below 90, and off otherwise.
	/// </summary>
	public UIButton PoisitionMisMatch_Button;		// 포지션 불일치 버튼
	public UILabel Cost_Label;						// 코스트 숫자
	public UILabel Level_Label;					// 선수 레벨
	public UILabel PlayerName_Label;
	public UILabel Position_Label;					// 선수 포지션

    /// <summary>
    /// Recommend_Panel is the parent of the fitness effect that Initialize creates, so showing or
    /// hiding the panel also shows or hides that effect.
    /// </summary>
    public UIPanel Recommend_Panel;
    public UISprite CompleteRecommendText_Sprite;
    /// <summary>
    /// Created once in Initialize under Recommend_Panel and left active, so ShowRecommend and
    /// ShowCompleteRecommend control it only through the panel.
    /// </summary>
    private GameObject CardBaseObject_Fitness_EF;

    /// <summary>
    /// In ShowNationClubEmblem, Emblem_Panel holds the nation emblem, ExtendEmblem_Panel the club
    /// emblem and Extend2Emblem_Panel the upgrade badge. ShowEmblem draws its single badge in
    /// Emblem_Panel only.
    /// </summary>
    public UIPanel Emblem_Panel;
    public UISprite Lock_Sprite;

    public UIPanel ExtendEmblem_Panel;
    public UIPanel Extend2Emblem_Panel;


    /// <summary>
    /// Atlas resource paths and the asset names expected for them. The name is compared with
    /// Background_Sprite.atlas.name, so the background atlas is reloaded only when this widget
    /// switches between player and manager cards.
    /// </summary>
    string playerBackgroundAtlasPath = "Graphic/UI/DynamicLoad/DynamicTeamManager/Card_2";
    string managerBackgroundAtlasPath = "Graphic/UI/DynamicLoad/DynamicTeamManager/Card4";
    string playerBackgroundAtlasName = "Card_2";
    string managerBackgroundAtlasName = "Card4";

	/// <summary>
	/// Per-grade and per-condition sprite-name tables. They stay null until Initialize fills them,
	/// so any method that indexes them must run after Initialize.
	/// </summary>
	string[] Background_Player_SpriteName;
	string[] Background_Manager_SpriteName;
	string[] Level_SpriteName;
	string[] Condition_SpriteName;

	/// <summary>
	/// Parallel position tables. strPlayerPositionEng holds the code that is matched against the
	/// card table, and strPlayerPosition holds the Korean label shown for the same index.
	/// </summary>
	string[] strPlayerPosition;
	string[] strPlayerPositionEng;

	string[] ManagerCard_SpriteName;
	string[] matchingEmoticon_SpriteName;
	string[] matchingCondition_SpriteName;

	/// <summary>
	/// Guards Initialize so the tables and effect objects are built once per component, however
	/// many cards this widget shows.
	/// </summary>
	private bool bInit = false;

	/// <summary>
	/// MyID is the owned-card id used by ShowEmblem and by the mismatch message. MyCode is the
	/// table index used by ShowNationClubEmblem and ResetMaskFace.
	/// </summary>
	public long MyID = 0;	// 고유 번호
	public int MyCode = 0;	// 원본 번호

    public float PositionMatchingPercent = 0;		// 포지션 적성치

    public bool IsManager = false;	// 매니저냐?

    /// <summary>
    /// Plus point from the last PlayerInfo passed to MakePlayerCard. The collaboration player
    /// builders read this field instead of a parameter when they draw the plus-point digits.
    /// </summary>
    private int PlusPoint = 0;

    /// <summary>
    /// Each Make path that receives index 0 sets this to true.
    /// </summary>
    public bool bErrorCard = false;

    public UIPanel NewSprite_Panel;
    public UIPanel Blind_Panel;

    /// <summary>
    /// showEffectIndex records the grade-effect slot that a Make call just created, and Update
    /// clears it. showLevelEffectIndex at 0 or more queues SetLevelEffect for the next Update; -1
    /// means nothing is queued.
    /// </summary>
    private int showEffectIndex = -1;
    private int showLevelEffectIndex = -1;
    /// <summary>
    /// GRADE_MAX - 2 gives four slots, one for each grade from Rare to Legend. A slot is
    /// instantiated the first time a card of that grade is built on this widget and is reused
    /// afterwards.
    /// </summary>
    private GameObject[] gradeCardEffectObjs = new GameObject[(int)CardGrade.GRADE_MAX - 2];
    /// <summary>
    /// Slot 0 holds the level-15 effect and slot 1 the full-level effect. LoadLevelEffect creates
    /// both during Initialize.
    /// </summary>
    private GameObject[] levelCardEffectObjs = new GameObject[2];

    /// <summary>
    /// Grade and level of the card on display, with -1 meaning none. The Make methods set them, and
    /// CheckLevelEffect may reset the level to -1.
    /// </summary>
    private int currentCardGrade = -1;
    private int currentCardLevel = -1;
    private int currentUniformPattern = -1;

    /// <summary>
    /// Grade and level from the last time CheckLevelEffect returned true. Its early exit relies on
    /// these being -1 together with the current pair.
    /// </summary>
    private int prevCardGrade = -1;
    private int prevCardLevel = -1;

    public UISprite WorldStar_Sprite;

    public UIPanel PlusPoint_Panel;
	/// <summary>
	/// Needs at least three entries. Slot 0 is the ones digit, slot 1 is the tens digit or the plus
	/// sign, and slot 2 is the plus sign for two-digit values.
	/// </summary>
	public UISprite[] PlusPoint_Sprite;

    /// <summary>
    /// Update pushes any value of 0 or more to the main sprites, labels and active grade effects; a
    /// negative value turns the fade off. prevAllChildAlpha starts at -1, so the first non-negative
    /// value is applied.
    /// </summary>
    public float allChildAlpha = -1f;
    private float prevAllChildAlpha = -1f;

    void Awake()
    {
    }

	void Start ()
	{		
	}

	private void Update()
	{
        // A negative alpha means the fade is off, and the widgets keep whatever alpha they already
        // have.
        if (allChildAlpha >= 0f)
        {
            // The work runs only when the value has changed since the last applied one, so a
            // steady alpha costs one comparison per frame.
            if (allChildAlpha != prevAllChildAlpha)
            {
                prevAllChildAlpha = allChildAlpha;

                if (Background_Sprite != null)
                {
                    Background_Sprite.alpha = allChildAlpha;
                }

                if (Level_Sprite != null)
                {
                    Level_Sprite.alpha = allChildAlpha;
                }

                if (Condition_Sprite != null)
                {
                    Condition_Sprite.alpha = allChildAlpha;
                }

                if (PlayerUniform_Sprite != null)
                {
                    PlayerUniform_Sprite.alpha = allChildAlpha;
                }

                if (PlayerFace_Sprite != null)
                {
                    PlayerFace_Sprite.alpha = allChildAlpha;
                }

                if (PlayerShadow_Sprite != null)
                {
                    PlayerShadow_Sprite.alpha = allChildAlpha;
                }

                if (Cost_Label != null)
                {
                    Cost_Label.alpha = allChildAlpha;
                }

                if (Level_Label != null)
                {
                    Level_Label.alpha = allChildAlpha;
                }

                if (PlayerName_Label != null)
                {
                    PlayerName_Label.alpha = allChildAlpha;
                }

                if (Position_Label != null)
                {
                    Position_Label.alpha = allChildAlpha;
                }

                // Particle effects are not UI widgets, so their alpha goes through the _TintColor
                // of each child's material. Inactive effect objects are skipped and keep their old
                // tint until a later change finds them active.
                for (int i = 0; i < (int)CardGrade.GRADE_MAX - 2; ++i)
                {
                    if (gradeCardEffectObjs[i] != null && gradeCardEffectObjs[i].activeSelf == true)
                    {
                        for (int j = 0; j < gradeCardEffectObjs[i].transform.childCount; ++j)
                        {
                            Transform child = gradeCardEffectObjs[i].transform.GetChild(j);

                            // Children without a renderer or material are skipped. In Unity,
                            // reading renderer.material gives the renderer its own material
                            // instance, so the tint change affects only this card's effect.
                            if (child.renderer != null && child.renderer.material != null)
                            {

                                // Only the alpha channel is replaced, so the effect keeps the tint
                                // colour set in its prefab.
                                Color color = child.renderer.material.GetColor("_TintColor");
                                color.a = allChildAlpha;

                                child.renderer.material.SetColor("_TintColor", color);
                            }
                        }
                    }
                }
            }
        }

        // Clears the grade-effect index one frame after a Make call set it.
        if (showEffectIndex >= 0)
        {
            showEffectIndex = -1;
        } 

        // The level effect is applied in the frame after the Make call that queued it.
        // SetLevelEffect decides from currentCardGrade and currentCardLevel, so queued values 0
        // and 1 act the same here.
        if (showLevelEffectIndex >= 0)
        {
            SetLevelEffect();
            showLevelEffectIndex = -1;
        }
	}

    /// <summary>
    /// Instantiates each of the two level effect prefabs at most once. Each is parented to this
    /// card at its local origin with unit scale and left inactive until SetLevelEffect turns one
    /// on.
    /// </summary>
    private void LoadLevelEffect()
    {
        if (levelCardEffectObjs[0] == null)
        {
            UnityEngine.Object prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Card_Level_15Level_EF");
            if (prefab != null)
            {
                levelCardEffectObjs[0] = UnityEngine.Object.Instantiate(prefab) as GameObject;
                levelCardEffectObjs[0].transform.parent = this.gameObject.transform;
                levelCardEffectObjs[0].transform.localScale = Vector3.one;
                levelCardEffectObjs[0].transform.localPosition = Vector3.zero;
            }
        }

        // Deactivated even when the slot already existed, so the card starts with no level effect
        // showing.
        levelCardEffectObjs[0].SetActive(false);

        if (levelCardEffectObjs[1] == null)
        {
            UnityEngine.Object prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Card_Level_FullUp_EF");
            if (prefab != null)
            {
                levelCardEffectObjs[1] = UnityEngine.Object.Instantiate(prefab) as GameObject;
                levelCardEffectObjs[1].transform.parent = this.gameObject.transform;
                levelCardEffectObjs[1].transform.localScale = Vector3.one;
                levelCardEffectObjs[1].transform.localPosition = Vector3.zero;
            }
        }

        levelCardEffectObjs[1].SetActive(false);
    }
	/// <summary>
	/// Builds the lookup tables and effect objects that the Make methods, UpdateConditionSprite and
	/// SetLevelEffect index into. Each Make builder calls it after its index-0 check, so a widget
	/// that has only taken the error path still has null tables.
	/// </summary>
	public void Initialize()
	{
		// 이미 초기화가 되어 있다면 다시 호출할 필요가 없다.
		if (bInit == true)
			return;
		
		// The flag is set before the work, so a second call returns at once even if a load below
		// came back empty.
		bInit = true;

        // Indexes 0 to 5 follow CardGrade. For example, a Master manager card (grade 4) gets
        // card_master_plate, while a Master player card gets card_master_perfect_plate from the
        // next table.
        Background_Manager_SpriteName = new string[(int)CardGrade.GRADE_MAX];
        Background_Manager_SpriteName[0] = "card_normal_plate";
        Background_Manager_SpriteName[1] = "card_special_plate";
        Background_Manager_SpriteName[2] = "card_rare_plate";
        Background_Manager_SpriteName[3] = "card_elite_plate";
        Background_Manager_SpriteName[4] = "card_master_plate";
        Background_Manager_SpriteName[5] = "card_legend_plate";

        Background_Player_SpriteName = new string[(int)CardGrade.GRADE_MAX];
        Background_Player_SpriteName[0] = "card_normal_perfect_plate";
        Background_Player_SpriteName[1] = "card_special_perfect_plate";
        Background_Player_SpriteName[2] = "card_rare_perfect_plate";
        Background_Player_SpriteName[3] = "card_elite_perfect_plate";
        Background_Player_SpriteName[4] = "card_master_perfect_plate";
        Background_Player_SpriteName[5] = "card_legend_perfect_plate";

        Level_SpriteName = new string[(int)CardGrade.GRADE_MAX];
		Level_SpriteName[0] = "Card_lv_normal";
		Level_SpriteName[1] = "Card_lv_special";
		Level_SpriteName[2] = "Card_lv_rare";
		Level_SpriteName[3] = "Card_lv_elite";
		Level_SpriteName[4] = "Card_lv_master";
		Level_SpriteName[5] = "Card_lv_legend";

		// The table has six slots, but only 0 to 4 are named. Slot 5, which the 0..5 clamp in the
		// Make builders can reach, has no sprite name.
		Condition_SpriteName = new string[6];
		Condition_SpriteName[0] = "card_condition_A";
		Condition_SpriteName[1] = "card_condition_B";
		Condition_SpriteName[2] = "card_condition_C";
		Condition_SpriteName[3] = "card_condition_D";
		Condition_SpriteName[4] = "card_condition_E";

		// Index 0 is the CF label and 3 the GK label. Slots 5 to 9 line up with the two-letter
		// codes in strPlayerPositionEng, and slots 1, 2, 4 and 10 are empty strings in both
		// tables.
		strPlayerPosition = new string[(int)CardPosition.POSITION_MAX];
		strPlayerPosition[0] = "중앙공격수";
		strPlayerPosition[1] = "";
		strPlayerPosition[2] = "";
		strPlayerPosition[3] = "골키퍼";
		strPlayerPosition[4] = "";
		strPlayerPosition[5] = "측면공격수";
		strPlayerPosition[6] = "측면미드필더";
		strPlayerPosition[7] = "중앙미드필더";
		strPlayerPosition[8] = "측면수비수";
		strPlayerPosition[9] = "중앙수비수";
		strPlayerPosition[10] = "";

		strPlayerPositionEng = new string[(int)CardPosition.POSITION_MAX];
		strPlayerPositionEng[0] = "CF";
		strPlayerPositionEng[1] = "";
		strPlayerPositionEng[2] = "";
		strPlayerPositionEng[3] = "GK";
		strPlayerPositionEng[4] = "";
		strPlayerPositionEng[5] = "WF";
		strPlayerPositionEng[6] = "WM";
		strPlayerPositionEng[7] = "CM";
		strPlayerPositionEng[8] = "WB";
		strPlayerPositionEng[9] = "CB";
		strPlayerPositionEng[10] = "";

		ManagerCard_SpriteName = new string[(int)CardGrade.GRADE_MAX];
		ManagerCard_SpriteName[0] = "Director_Label_Normal";
		ManagerCard_SpriteName[1] = "Director_Label_Special";
		ManagerCard_SpriteName[2] = "Director_Label_Rare";
		ManagerCard_SpriteName[3] = "Director_Label_Elite";
		ManagerCard_SpriteName[4] = "Director_Label_Master";
		ManagerCard_SpriteName[5] = "Director_Label_Legend";

		//매칭 이모티콘
		matchingEmoticon_SpriteName = new string[3];
		matchingEmoticon_SpriteName[0] = "CARD_condition_faceA";
		matchingEmoticon_SpriteName[1] = "CARD_condition_faceB";
		matchingEmoticon_SpriteName[2] = "CARD_condition_faceC";

        matchingCondition_SpriteName = new string[6];
        matchingCondition_SpriteName[0] = "CARD_condition_tab1";
        matchingCondition_SpriteName[1] = "CARD_condition_tab2";
        matchingCondition_SpriteName[2] = "CARD_condition_tab3";
        matchingCondition_SpriteName[3] = "CARD_condition_tab4";
        matchingCondition_SpriteName[4] = "CARD_condition_tab5";

        // The level effects are created here, so SetLevelEffect and VisibleEffectObject depend on
        // Initialize having run at least once.
        LoadLevelEffect();

        // The fitness effect is parented to Recommend_Panel at its origin with a 2.2 scale and
        // left active. Recommend_Panel must be assigned for this parenting to work.
        if (CardBaseObject_Fitness_EF == null)
        {
            UnityEngine.Object prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/CardBaseObject_Fitness_EF");
            if (prefab != null)
            {
                CardBaseObject_Fitness_EF = UnityEngine.Object.Instantiate(prefab) as GameObject;
                CardBaseObject_Fitness_EF.name = "CardBaseObject_Fitness_EF";
                CardBaseObject_Fitness_EF.transform.parent = Recommend_Panel.transform;
                CardBaseObject_Fitness_EF.transform.localPosition = Vector3.zero;
                CardBaseObject_Fitness_EF.transform.localScale = new Vector3(2.2f, 2.2f, 1f);
                CardBaseObject_Fitness_EF.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns true when the current grade is Rare or higher and the level is 15 or more, and
    /// records that grade and level as the previous pair. In every other case it clears the current
    /// level and the previous pair back to -1. For example, Elite at level 18 returns true, and
    /// Special at level 18 returns false and clears the state.
    /// </summary>
    bool CheckLevelEffect()
    {
        // When nothing is set and nothing was shown before, the method returns false without
        // touching state. Only the all -1 case stops here. A manager card with level 0 falls
        // through to the checks below and then has its state cleared.
        if (currentCardGrade == -1
            && prevCardGrade == currentCardGrade
            && currentCardLevel == -1 && prevCardLevel == currentCardLevel)
        {
            return false;
        }
        // For each grade from Rare up, both level ranges return true and record the pair. The
        // split between the ranges matters only in SetLevelEffect. For example, Rare at 17 and
        // Rare at 22 both return true.
        if (currentCardGrade == (int)CardGrade.GRADE_RARE)
        {
            if (15 <= currentCardLevel &&
                currentCardLevel < 20)
            {
                prevCardGrade = currentCardGrade;
                prevCardLevel = currentCardLevel;
                return true;
            }
            else if (currentCardLevel >= 20)
            {
                prevCardGrade = currentCardGrade;
                prevCardLevel = currentCardLevel;
                return true;
            }
        }
        else if (currentCardGrade == (int)CardGrade.GRADE_ELITE)
        {
            if (15 <= currentCardLevel &&
                currentCardLevel < 25)
            {
                prevCardGrade = currentCardGrade;
                prevCardLevel = currentCardLevel;
                return true;
            }
            else if (currentCardLevel >= 25)
            {
                prevCardGrade = currentCardGrade;
                prevCardLevel = currentCardLevel;
                return true;
            }
        }
        else if (currentCardGrade == (int)CardGrade.GRADE_MASTER)
        {
            if (15 <= currentCardLevel &&
                currentCardLevel < 30)
            {
                prevCardGrade = currentCardGrade;
                prevCardLevel = currentCardLevel;
                return true;
            }
            else if (currentCardLevel >= 30)
            {
                prevCardGrade = currentCardGrade;
                prevCardLevel = currentCardLevel;
                return true;
            }
        }
        else if (currentCardGrade == (int)CardGrade.GRADE_LEGEND)
        {
            if (15 <= currentCardLevel &&
                currentCardLevel < 30)
            {
                prevCardGrade = currentCardGrade;
                prevCardLevel = currentCardLevel;
                return true;
            }
            else if (currentCardLevel >= 30)
            {
                prevCardGrade = currentCardGrade;
                prevCardLevel = currentCardLevel;
                return true;
            }
        }

        // currentCardGrade is kept, so VisibleEffectObject still shows the card's grade effect.
        currentCardLevel = -1;
        // Once the level is cleared, SetLevelEffect finds no matching range and hides both level
        // effects, even if the card is later made visible.
        prevCardLevel = -1; 
        prevCardGrade = -1;

        return false;
    }
    
    /// <summary>
    /// Shows at most one of the two level effects. The level-15 effect shows from level 15 up to
    /// one below the grade's cap, and the full-level effect shows at or above the cap (Rare 20,
    /// Elite 25, Master and Legend 30). For example, Master at 29 shows slot 0 and Master at 30
    /// shows slot 1. Both slots must have been filled by LoadLevelEffect.
    /// </summary>
    void SetLevelEffect()
    {
        levelCardEffectObjs[0].gameObject.SetActive(false);
        levelCardEffectObjs[1].gameObject.SetActive(false);

        if (currentCardGrade == (int)CardGrade.GRADE_RARE)
        {
            if (15 <= currentCardLevel &&
                currentCardLevel < 20)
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
        else if (currentCardGrade == (int)CardGrade.GRADE_ELITE)
        {
            if (15 <= currentCardLevel &&
                currentCardLevel < 25)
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
        else if (currentCardGrade == (int)CardGrade.GRADE_MASTER)
        {
            if (15 <= currentCardLevel &&
                currentCardLevel < 30)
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
        else if (currentCardGrade == (int)CardGrade.GRADE_LEGEND)
        {
            if (15 <= currentCardLevel &&
                currentCardLevel < 30)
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
        
        // Normal, Special and unset grades, and any level under 15, end here with both effects
        // hidden.
        levelCardEffectObjs[0].gameObject.SetActive(false);
        levelCardEffectObjs[1].gameObject.SetActive(false);
    }

    /// <summary>
    /// SetActive is called only when the requested state differs from the current one.
    /// </summary>
    public void VisibleUniformShaderSprite(bool visible)
    {
        if (PlayerUniform_Sprite.gameObject.activeSelf != visible)
        {
            PlayerUniform_Sprite.gameObject.SetActive(visible);
        }
    }
    /// <summary>
    /// Turns on or off only the grade effect whose slot matches currentCardGrade (slot = grade -
    /// 2), and forces every other created slot off. Turning on also re-runs SetLevelEffect from the
    /// current grade and level; turning off hides both level effects.
    /// </summary>
    public void VisibleEffectObject(bool visible)
    {
        for (int i = 0; i <gradeCardEffectObjs.Length; ++i )
        {
            if (gradeCardEffectObjs[i] != null)
            {
                // For example, an Elite card (grade 3) matches slot 1. Normal and Special grades
                // match no slot, so every created grade effect ends up hidden.
                if (i + (int)CardGrade.GRADE_RARE == currentCardGrade)
                {
                    if (gradeCardEffectObjs[i].activeSelf != visible)
                    {
                        gradeCardEffectObjs[i].SetActive(visible);
                    }
                }
                else
                {
                    if (gradeCardEffectObjs[i].activeSelf == true)
                    {
                        gradeCardEffectObjs[i].SetActive(false);
                    }
                }
            }
        }

        if (visible)
        {
            SetLevelEffect();
        }
        else
        {
            for (int i = 0; i < levelCardEffectObjs.Length; ++i)
            {
                if (levelCardEffectObjs[i] != null)
                {
                    if (levelCardEffectObjs[i].activeSelf == true)
                    {
                        levelCardEffectObjs[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hiding turns every pattern off. Showing reveals only currentUniformPattern, as last set by
    /// ChangePattern, so a card whose pattern index is -1 shows none.
    /// </summary>
    public void VisibleUniformPatternSprite(bool visible)
    {
        for (int i = 0; i < PlayerUniform_Sprite_Pattern.Length; ++i)
        {
            if (PlayerUniform_Sprite_Pattern[i] != null)
            {
                if (visible == false)
                {
                    if (PlayerUniform_Sprite_Pattern[i].gameObject.activeSelf == true)
                    {
                        PlayerUniform_Sprite_Pattern[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (i == currentUniformPattern)
                    {
                        if (PlayerUniform_Sprite_Pattern[i].gameObject.activeSelf == false)
                        {
                            PlayerUniform_Sprite_Pattern[i].gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (PlayerUniform_Sprite_Pattern[i].gameObject.activeSelf == true)
                        {
                            PlayerUniform_Sprite_Pattern[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks up the name by condition without clamping, so the value must fall within the six-slot
    /// table and Initialize must already have run.
    /// </summary>
    public void UpdateConditionSprite(int condition)
    {
        if (Condition_Sprite != null)
        {
            Condition_Sprite.spriteName = Condition_SpriteName[condition];
        }
    }

	/// <summary>
	/// Draws the plus point as sprite digits, from slot 0 as the ones digit. For example, 12 puts
	/// num_plus, num_01 and num_02 in slots 2, 1 and 0, while 7 hides slot 2 and puts num_plus and
	/// num_07 in slots 1 and 0.
	/// </summary>
	private void MakePlusPointNumber(int number)
	{
		if (number >= 10)
		{
			PlusPoint_Sprite[2].gameObject.SetActive(true);
			PlusPoint_Sprite[1].gameObject.SetActive(true);
			PlusPoint_Sprite[0].gameObject.SetActive(true);
			
			// Integer division and remainder split the value into its tens and ones digits.
			int tenNumber = (int)(number / 10);
			int oneNumber = (int)(number % 10);
			
			PlusPoint_Sprite[2].spriteName = "num_plus";
			PlusPoint_Sprite[1].spriteName = "num_0" + tenNumber;
			PlusPoint_Sprite[0].spriteName = "num_0" + oneNumber;
		}
		else if (number < 10)
		{
			PlusPoint_Sprite[2].gameObject.SetActive(false);
			PlusPoint_Sprite[1].gameObject.SetActive(true);
			PlusPoint_Sprite[0].gameObject.SetActive(true);
			
			PlusPoint_Sprite[1].spriteName = "num_plus";
			PlusPoint_Sprite[0].spriteName = "num_0" + number;
		}
	}

    // 선수 레벨만 다시 표시
    public void SetPlayerCardLevel(int level)
    {
        // Only the label changes. The level sprite, the grade cap and the level effects stay as
        // the last Make call left them.
        Level_Label.text = level.ToString();
    }

    /// <summary>
    /// Builds a manager card from an owned manager id. It finds the table index through
    /// GetMyManagerCardInfo and passes it to the index overload. An unknown id leaves the card
    /// unchanged except for MyID and the cleared grade and level.
    /// </summary>
    public void MakeManagerCard(long id)
    {
        currentCardGrade = -1;
        currentCardLevel = -1;
        this.MyID = id;

        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(id);
        if (managerInfo != null)
        {
            this.MyCode = managerInfo.tableOriginCardInfo.index;
            this.MakeManagerCard(managerInfo.tableOriginCardInfo.index);
        }
    }

	/// <summary>
	/// Builds a manager card from a table index. Collaboration managers go to their own builder
	/// first. Index 0 hides the card's parts and marks it as an error card. Any other index sets up
	/// the manager atlas, face, uniform and grade effect.
	/// </summary>
	public void MakeManagerCard(int managerIndex)
	{
        // The previous card's level effects are hidden first, because this widget may show a
        // different card each time.
        if (levelCardEffectObjs[0] != null)
        {
            levelCardEffectObjs[0].gameObject.SetActive(false);
        }

        if (levelCardEffectObjs[1] != null)
        {
            levelCardEffectObjs[1].gameObject.SetActive(false);
        }

        if (CheckCollaborationManagerCard(managerIndex) == true)
        {
            return;
        }

        currentCardGrade = -1;
        // The level stays 0 for managers, so CheckLevelEffect below returns false and no level
        // effect is queued.
        currentCardLevel = 0;

        // Unlike the player error path, no ERROR text is written here and the background keeps its
        // previous sprite.
        if (managerIndex == 0)
		{
			ManagerCardName_Sprite.gameObject.SetActive(false);
			Level_Sprite.gameObject.SetActive(false);
			Condition_Sprite.gameObject.SetActive(false);
			PlayerFace_Sprite.gameObject.SetActive(false);
			Cost_Label.gameObject.SetActive(false);
			Level_Label.gameObject.SetActive(false);
			PlayerName_Label.gameObject.SetActive(false);
			PlayerShadow_Sprite.gameObject.SetActive(false);
			Position_Label.gameObject.SetActive(false);
			PlayerUniform_Sprite.gameObject.SetActive(false);
            PlusPoint_Panel.gameObject.SetActive(false);

            bErrorCard = true;

			return;
		}

		MyCode = managerIndex;
		IsManager = true;

		// 초기화가 되어 있는지 체크해 주고, 아니면 초기화를 하게 한다.
		Initialize();


        // The previous card's grade effects are switched off. The matching effect is shown later
        // only through VisibleEffectObject.
        for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
        {
            if (gradeCardEffectObjs[i] != null)
            {
                gradeCardEffectObjs[i].SetActive(false);
            }
        }

		if (SetDeckPlayerMark_Sprite != null)
			SetDeckPlayerMark_Sprite.gameObject.SetActive(false);
		
		Level_Sprite.gameObject.SetActive(false);
		Condition_Sprite.gameObject.SetActive(false);
		Cost_Label.gameObject.SetActive(false);
		Level_Label.gameObject.SetActive(false);
		PlayerShadow_Sprite.gameObject.SetActive(false);
		Position_Label.gameObject.SetActive(false);

		PlayerName_Label.gameObject.SetActive(true);
		PlayerFace_Sprite.gameObject.SetActive(true);
		PlayerUniform_Sprite.gameObject.SetActive(true);
		ManagerCardName_Sprite.gameObject.SetActive(true);

        PlusPoint_Panel.gameObject.SetActive(false);
        // Passing -1 hides every uniform pattern sprite and stores -1 as the current pattern.
        ChangePattern(-1, Color.white);

		GameManager.ManagerCardTable manager = GameManager.Instance.GetManagerTableData (managerIndex);

		if (manager != null)
		{
			int managerGrade = (int)manager.grade;
            currentCardGrade = managerGrade;


            showEffectIndex = -1;

            // Only an empty slot whose grade matches gets filled, so each grade's effect is loaded
            // once and reused for later cards. For example, managerGrade 4 (Master) fills slot 2
            // with Card_Level_Master_EF.
            for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
            {
                if (gradeCardEffectObjs[i] != null)
                {
                    continue;
                }

                if (i + (int)CardGrade.GRADE_RARE == managerGrade)
                {
                    string path = string.Empty;

                    if (managerGrade == (int)CardGrade.GRADE_RARE)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Rare_EF";
                    }
                    else if (managerGrade == (int)CardGrade.GRADE_ELITE)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Elite_EF";
                    }
                    else if (managerGrade == (int)CardGrade.GRADE_MASTER)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Master_EF";
                    }
                    else if (managerGrade == (int)CardGrade.GRADE_LEGEND)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Legend_EF";
                    }

                    if (path != string.Empty)
                    {
                        UnityEngine.Object prefab = Resource.Load<GameObject>(path);
                        if (prefab != null)
                        {
                            // New effects are placed at a fixed offset and scale under the card
                            // and start inactive.
                            gradeCardEffectObjs[i] = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                            gradeCardEffectObjs[i].name = prefab.name;
                            gradeCardEffectObjs[i].transform.parent = this.gameObject.transform;
                            gradeCardEffectObjs[i].transform.localPosition = new Vector3(-6.0f, 39.0f, 50.0f);
                            gradeCardEffectObjs[i].transform.localScale = new Vector3(3.4f, 3.4f, 0f);
                            gradeCardEffectObjs[i].transform.localRotation = Quaternion.identity;
                            gradeCardEffectObjs[i].SetActive(false);

                            showEffectIndex = i;
                        }
                    }
                }
            }

            showLevelEffectIndex = -1;

            // When CheckLevelEffect returns false, it also resets the level and the previous pair.
            if (CheckLevelEffect() == true)
            {
                showLevelEffectIndex = 1;
            }


            // The background atlas is swapped only when it is not already the manager atlas, which
            // is the case after a player card used this widget.
            if (Background_Sprite.atlas == null ||
                Background_Sprite.atlas.name != managerBackgroundAtlasName)
            {
                UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(managerBackgroundAtlasPath);
                if (atlasPrefab != null)
                {
                    UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                    if (atlas != null)
                    {
                        Background_Sprite.atlas = atlas;
                    }
                }
            }

			// The grade indexes the name tables directly, so it must lie in 0 to 5.
			Background_Sprite.spriteName = Background_Manager_SpriteName[managerGrade];
			Background_Sprite.MakePixelPerfect();

			ManagerCardName_Sprite.spriteName = ManagerCard_SpriteName[managerGrade];
			
			// Manager names are centred at x 0. The player builders move the same label to x 35.
			PlayerName_Label.transform.localPosition = new Vector3(0.0f, PlayerName_Label.transform.localPosition.y, PlayerName_Label.transform.localPosition.z);
			PlayerName_Label.text = manager.name;

			// Longer names are squeezed horizontally while the height stays 35. Widths are 35
			// under 5 characters, 30 for 5, 25 for 6 and 20 for 7 or more, so a six-character name
			// gets scale (25, 35, 1).
			if (PlayerName_Label.text.Length < 5)
			{
				PlayerName_Label.transform.localScale = new Vector3(35.0f, 35.0f, 1.0f);
			}
			else if (PlayerName_Label.text.Length == 5)
			{
				PlayerName_Label.transform.localScale = new Vector3(30.0f, 35.0f, 1.0f);
			}
			else if (PlayerName_Label.text.Length == 6)
			{
				PlayerName_Label.transform.localScale = new Vector3(25.0f, 35.0f, 1.0f);
			}
			else if (PlayerName_Label.text.Length >= 7)
			{
				PlayerName_Label.transform.localScale = new Vector3(20.0f, 35.0f, 1.0f);
			}
			
			PlayerName_Label.color = new Color(1.0f, 1.0f, 1.0f);
			PlayerName_Label.effectStyle = UILabel.Effect.Shadow;
			PlayerName_Label.effectColor = new Color(0.0f, 0.0f, 0.0f);
			PlayerName_Label.effectDistance = new Vector2(1.0f, 1.0f);

			string faceAtlasPath = GameManager.Instance.GetFaceSpritePath(manager.card_image_name);
			// The last two characters of the returned path are dropped before loading. A path
			// shorter than two characters would make Substring throw.
			faceAtlasPath = faceAtlasPath.Substring(0, faceAtlasPath.Length - 2);
			
			UnityEngine.Object playerFaceAtlasPrefab = Resource.Load<GameObject>(faceAtlasPath);
			if (playerFaceAtlasPrefab != null)
			{
				UIAtlas playerFaceAtlas = (playerFaceAtlasPrefab as GameObject).GetComponent<UIAtlas>();
				if (playerFaceAtlas != null)
				{
					PlayerFace_Sprite.atlas = playerFaceAtlas;
					PlayerFace_Sprite.spriteName = manager.card_image_name;
					PlayerFace_Sprite.MakePixelPerfect();
					// The 0.8439 factor is applied right after MakePixelPerfect sets the sprite to
					// its pixel size, so repeated rebuilds do not shrink the face further.
					PlayerFace_Sprite.transform.localScale *= 0.8439f;
				}
			}

            // Manager uniforms are a fixed sprite from this atlas drawn in white, not the
            // colour-shaded uniform used for players.
            string uniformPath = "Graphic/UI/DynamicLoad/DynamicTeamManager/Card_Item";
			
			UnityEngine.Object playerUniformAtlasPrefab = Resource.Load<GameObject>(uniformPath);
			if (playerUniformAtlasPrefab != null)
			{
				UIAtlas uniform_Atlas = (playerUniformAtlasPrefab as GameObject).GetComponent<UIAtlas>();
				if (uniform_Atlas != null)
				{
					PlayerUniform_Sprite.atlas = uniform_Atlas;
					PlayerUniform_Sprite.spriteName = manager.uniform_image_name;
					PlayerUniform_Sprite.color = Color.white;
					PlayerUniform_Sprite.MakePixelPerfect();
				}
			}

            if (WorldStar_Sprite != null)
            {
                // The star shows only when the worldcup value is 1.
                WorldStar_Sprite.gameObject.SetActive(manager.worldcup == 1 ? true : false);
            }
		}
	}

    public void SetTeamLaederSprite(bool bShow)
    {
        TeamLeader_Sprite.gameObject.SetActive(bShow);
    }

    public void SetSetDeckMarkSprite(bool bShow)
    {
        SetDeckPlayerMark_Sprite.gameObject.SetActive(bShow);
    }

    public void ShowLevelLabel(bool bShow)
    {
        Level_Label.gameObject.SetActive(bShow);
    }

	/// <summary>
	/// Shows or hides the recommend panel and hides the complete text. Nothing happens unless both
	/// references are set.
	/// </summary>
	public void ShowRecommend(bool bShow)
	{
        if (CompleteRecommendText_Sprite != null && Recommend_Panel != null)
        {
            CompleteRecommendText_Sprite.gameObject.SetActive(false);
            Recommend_Panel.gameObject.SetActive(bShow);
        }
	}

    /// <summary>
    /// Uses the same panel as ShowRecommend, but here the complete text follows bShow.
    /// </summary>
    public void ShowCompleteRecommend(bool bShow)
    {
        if (CompleteRecommendText_Sprite != null && Recommend_Panel != null)
        {
            CompleteRecommendText_Sprite.gameObject.SetActive(bShow);
            Recommend_Panel.gameObject.SetActive(bShow);
        }
    }

    /// <summary>
    /// Hides all three emblem panels, then draws one badge chosen by type. Type 0 is the nation
    /// emblem and 1 the club emblem of the owned card for MyID, 2 is the upgrade badge, and 3 draws
    /// both emblems through ShowNationClubEmblem. Any other type, or bShow false, leaves the panels
    /// hidden.
    /// </summary>
    public void ShowEmblem(bool bShow, int type = -1)
    {
        Emblem_Panel.gameObject.SetActive(false);
        ExtendEmblem_Panel.gameObject.SetActive(false);
        Extend2Emblem_Panel.gameObject.SetActive(false);

        if (bShow == true)
        {
            if (type == 0 || type == 1)														// 국가 엠블럼, 클럽 엠블럼
            {
                int setCode = -1;

                // The owned player card is tried first and the owned manager card second. For
                // managers, the nation_code and club_code fields are read instead of the set_
                // fields.
                GameManager.PlayerInfo playerinfo = GameManager.Instance.GetMyPlayerCardInfo(this.MyID);
                if (playerinfo != null)
                {
                    if (type == 0)
                    {
                        setCode = playerinfo.tableOriginCardInfo.set_nation_code;
                    }
                    else if (type == 1)
                    {
                        setCode = playerinfo.tableOriginCardInfo.set_club_code;
                    }
                }
                else
                {
                    GameManager.ManagerInfo managerinfo = GameManager.Instance.GetMyManagerCardInfo(this.MyID);
                    if (managerinfo != null)
                    {
                        if (type == 0)
                        {
                            setCode = managerinfo.tableOriginCardInfo.nation_code;
                        }
                        else if (type == 1)
                        {
                            setCode = managerinfo.tableOriginCardInfo.club_code;
                        }
                    }
                }

                // Both 0 and -1 mean the card has no such emblem.
                if (setCode == -1 || setCode == 0)
                {
                    Emblem_Panel.gameObject.SetActive(false);
                    return;
                }

                bool bSetEmblem = false;

                // Uses the first emblemMap entry whose set_code matches and stops there. If that
                // entry's atlas fails to load, the panel stays hidden.
                foreach (KeyValuePair<int, object> item in GameManager.Instance.emblemMap)
                {
                    GameManager.Emblem table = item.Value as GameManager.Emblem;
                    if (table.set_code != setCode)
                        continue;

                    UnityEngine.Object atlasPrefab = Resource.Load<GameObject>("Graphic/UI/UI_Main/Emblem_Data/i_Emblem01");
                    if (atlasPrefab != null)
                    {
                        UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                        if (atlas != null)
                        {
                            EmblemBackground_Sprite.gameObject.SetActive(true);
                            EmblemBackground_Sprite.spriteName = "Sort_Guide_BG";
                            EmblemBackground_Sprite.transform.localScale = new Vector3(100.0f, 100.0f, 1.0f);

                            Emblem_Sprite.atlas = atlas;

                            // Emblem sprites are named emblem_ followed by the table's sprite
                            // number, so sprite_number 12 gives emblem_12.
                            Emblem_Sprite.spriteName = "emblem_" + table.sprite_number.ToString();
                            Emblem_Sprite.transform.localScale = new Vector3(90.0f, 90.0f, 1.0f);
                            Emblem_Sprite.transform.localPosition = new Vector3(1f, 3.0f, 0.0f);

                            Emblem_Panel.gameObject.SetActive(true);
                            Emblem_Panel.transform.localPosition = new Vector3(-88f, 8f, 10f);
                            Emblem_Panel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                            bSetEmblem = true;
                        }
                    }

                    break;
                }

                if (bSetEmblem == false)
                {
                    Emblem_Panel.gameObject.SetActive(false);
                }
            }
            else if (type == 2) // 혁신 카드
            {
                // Only owned player cards can show this badge. Managers and unknown ids leave the
                // panel hidden.
                GameManager.PlayerInfo playerinfo = GameManager.Instance.GetMyPlayerCardInfo(this.MyID);
                if (playerinfo != null)
                {
                    // 최대 등급이 아니면
                    if (playerinfo.tableOriginCardInfo.grade < playerinfo.tableOriginCardInfo.maxgrade)
                    {
                        // The badge depends on the highest grade the card can reach. A maxgrade
                        // outside 1 to 5 leaves the sprite name empty.
                        string spriteName = string.Empty;

                        switch (playerinfo.tableOriginCardInfo.maxgrade)
                        {
                            case 1: spriteName = "Revolution_Grade02"; break;		// 레어
                            case 2: spriteName = "Revolution_Grade03"; break;		// 에리트
                            case 3: spriteName = "Revolution_Grade04"; break;		// 마스터
                            case 4: spriteName = "Revolution_Grade05"; break;		// 레전드
                            case 5: spriteName = "Revolution_Grade06"; break;		// 히어로
                        }

                        // 최대 등급보다 작으면 마지막 물방울까지 완료하지 않은 카드이므로 혁신카드 뱃지 달아준다.
                        UnityEngine.Object atlasPrefab = Resource.Load<GameObject>("Graphic/UI/UI_Main/Team_Managerment/i_Team_Management_Player");
                        if (atlasPrefab != null)
                        {
                            UIAtlas revolutionAtlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                            if (revolutionAtlas != null)
                            {
                                EmblemBackground_Sprite.gameObject.SetActive(true);
                                EmblemBackground_Sprite.spriteName = "Revolution_Grade_BG";
                                EmblemBackground_Sprite.transform.localScale = new Vector3(95.0f, 95.0f, 1.0f);

                                Emblem_Sprite.atlas = revolutionAtlas;
                                Emblem_Sprite.spriteName = spriteName;
                                Emblem_Sprite.MakePixelPerfect();
                                Emblem_Sprite.transform.localScale = new Vector3(80.0f, 80.0f, 1.0f);
                                Emblem_Sprite.transform.localPosition = new Vector3(0.0f, 2.0f, 0.0f);

                                Emblem_Panel.gameObject.SetActive(true);
                                Emblem_Panel.transform.localPosition = new Vector3(-88f, 8f, 10f);
                                Emblem_Panel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                            }
                        }
                    }
                    else // 혁신 카드 최대치까지 완료한 카드
                    {
                        Emblem_Panel.gameObject.SetActive(false);
                    }
                }
            }
            else if (type == 3) // 국가 엠블럼, 클럽 엠블럼
            {
                // Uses the compact layout without the upgrade badge.
                ShowNationClubEmblem(true, false);
            }
        }
        else
        {
            Emblem_Panel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Draws the nation and club emblems and, when bShowEvolution is set, an upgrade badge in the
    /// third panel. Data comes from the card tables by MyCode, so a Make call must have set it. The
    /// player table is tried first and the manager table second.
    /// </summary>
    public void ShowNationClubEmblem(bool bShow = true, bool bShowEvolution = true)
    {
        if (bShow == false) // 보여지면 안됨
        {
            Emblem_Panel.gameObject.SetActive(false);
            ExtendEmblem_Panel.gameObject.SetActive(false);
            Extend2Emblem_Panel.gameObject.SetActive(false);
            return;
        }

        int nationSetCode = -1;
        int clubSetCode = -1;

        int myGrade = 0;
        int maxGrade = 0;

        // A manager's code finds no player-table entry and falls through to the manager table.
        GameManager.PlayerCard playerInfo = GameManager.Instance.GetPlayerCardTable(MyCode);
        if (playerInfo != null)
        {
            nationSetCode = playerInfo.set_nation_code;
            clubSetCode = playerInfo.set_club_code;
            maxGrade = playerInfo.maxgrade;
            // Managers keep myGrade and maxGrade at 0, so they do not get the upgrade badge, and
            // the third panel is hidden at the end.
            myGrade = playerInfo.grade;
        }
        else
        {
            GameManager.ManagerCardTable managerInfo = GameManager.Instance.GetManagerTableData(MyCode);
            if (managerInfo != null)
            {
                nationSetCode = managerInfo.nation_code;
                clubSetCode = managerInfo.club_code;
            }
            else
            {
                // For an unknown code, the method returns without hiding any panel, so each keeps
                // its previous state.
                return;
            }
        }

        // 0 is treated like -1, as in ShowEmblem.
        if (nationSetCode == 0)
        {
            nationSetCode = -1;
        }

        if (clubSetCode == 0)
        {
            clubSetCode = -1;
        }

        // With neither emblem present, the method returns before the upgrade badge step, so that
        // panel also keeps its previous state.
        if (nationSetCode == -1 && clubSetCode == -1)
        {
            return;
        }

        // A missing nation or club hides only its own panel; the other one is filled below.
        if (nationSetCode == -1)
        {
            Emblem_Panel.gameObject.SetActive(false);
        }

        if (clubSetCode == -1)
        {
            ExtendEmblem_Panel.gameObject.SetActive(false);
        }

        bool bSetNationEmblem = false;
        bool bSetClubEmblem = false;

        // One pass over emblemMap fills both emblems, each from the first matching entry, and
        // stops once both are set. If the nation and club share a set code, one entry fills both.
        foreach (KeyValuePair<int, object> item in GameManager.Instance.emblemMap)
        {
            GameManager.Emblem table = item.Value as GameManager.Emblem;

            if (bSetClubEmblem && bSetNationEmblem)
                break;

            if (bSetNationEmblem == false && table.set_code == nationSetCode)
            {
                UnityEngine.Object atlasPrefab = Resource.Load<GameObject>("Graphic/UI/UI_Main/Emblem_Data/i_Emblem01");
                if (atlasPrefab != null)
                {
                    UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                    if (atlas != null)
                    {
                        EmblemBackground_Sprite.gameObject.SetActive(false);
                        Emblem_Sprite.atlas = atlas;

                        Emblem_Sprite.spriteName = "emblem_" + table.sprite_number.ToString();

                        Emblem_Panel.gameObject.SetActive(true);

                        // When the badge is shown, the emblems shrink and move up to make room.
                        // For example, the nation panel sits at (-106, 14) instead of (-110, -10).
                        if (bShowEvolution == true)
                        {
                            Emblem_Sprite.transform.localScale = new Vector3(70.0f, 70.0f, 1.0f);
                            
                            Emblem_Panel.transform.localPosition = new Vector3(-106f, 14f, 1f);
                            Emblem_Panel.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

                        }
                        else
                        {
                            Emblem_Sprite.transform.localScale = new Vector3(90.0f, 90.0f, 1.0f);
                            
                            Emblem_Panel.transform.localPosition = new Vector3(-110f, -10f, 10f);
                            Emblem_Panel.transform.localScale = new Vector3(0.95f, 0.95f, 1.0f);
                        }

                        bSetNationEmblem = true;
                    }
                }
            }

            if (bSetClubEmblem == false && table.set_code == clubSetCode)
            {
                UnityEngine.Object atlasPrefab = Resource.Load<GameObject>("Graphic/UI/UI_Main/Emblem_Data/i_Emblem01");
                if (atlasPrefab != null)
                {
                    UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                    if (atlas != null)
                    {
						ExtendEmblemBackground_Sprite.gameObject.SetActive(false);
                        ExtendEmblem_Sprite.atlas = atlas;

                        ExtendEmblem_Sprite.spriteName = "emblem_" + table.sprite_number.ToString();

                        ExtendEmblem_Panel.gameObject.SetActive(true);

                        if (bShowEvolution == true)
                        {
                            ExtendEmblem_Sprite.transform.localScale = new Vector3(75.0f, 75.0f, 1.0f);
                            ExtendEmblem_Panel.transform.localPosition = new Vector3(-106f, 64f, 0f);
                            ExtendEmblem_Panel.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);
                        }
                        else
                        {
                            ExtendEmblem_Sprite.transform.localScale = new Vector3(90.0f, 90.0f, 1.0f);
                            ExtendEmblem_Panel.transform.localPosition = new Vector3(-110f, 70f, 10f);
                            ExtendEmblem_Panel.transform.localScale = new Vector3(0.95f, 0.95f, 1.0f);
                        }

                        bSetClubEmblem = true;
                        
                    }
                }
            }
        }

        // 진화 한 카드(최대 등급보다 작을때)
        if (maxGrade > myGrade && bShowEvolution == true)
        {
            // The badge name comes from maxGrade with the same mapping as ShowEmblem type 2. For
            // example, grade 2 with maxgrade 4 shows Revolution_Grade05.
            UnityEngine.Object atlasPrefab = Resource.Load<GameObject>("Graphic/UI/UI_Main/Team_Managerment/i_Team_Management_Player");
            if (atlasPrefab != null)
            {
                string spriteName = string.Empty;

                switch (maxGrade)
                {
                case 1: spriteName = "Revolution_Grade02"; break;		// 레어
                case 2: spriteName = "Revolution_Grade03"; break;		// 에리트
                case 3: spriteName = "Revolution_Grade04"; break;		// 마스터
                case 4: spriteName = "Revolution_Grade05"; break;		// 레전드
                case 5: spriteName = "Revolution_Grade06"; break;		// 히어로
                }

                Extend2EmblemBackground_Sprite.gameObject.SetActive(false);
					
                UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    Extend2Emblem_Sprite.atlas = atlas;
                    
                    Extend2Emblem_Sprite.spriteName = spriteName;
                    Extend2Emblem_Sprite.MakePixelPerfect();
                    Extend2Emblem_Sprite.transform.localScale = new Vector3(60.0f, 60.0f, 1.0f);
                    Extend2Emblem_Sprite.transform.localPosition = new Vector3(0.0f, 2.0f, 0.0f);

                    Extend2Emblem_Panel.gameObject.SetActive(true);
                    Extend2Emblem_Panel.transform.localPosition = new Vector3(-106f, -36f, 3);
                    Extend2Emblem_Panel.transform.localScale = new Vector3(0.95f, 0.95f, 1f);
                }
            }

        }
        else
        {
            Extend2Emblem_Panel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// This toggle and the three after it do nothing when their object is not assigned.
    /// </summary>
    public void ShowLock(bool bShow)
    {
        if (Lock_Sprite != null)
        {
            Lock_Sprite.gameObject.SetActive(bShow);
        }
    }

    public void ShowNew(bool bShow)
    {
        if (NewSprite_Panel != null)
        {
            NewSprite_Panel.gameObject.SetActive(bShow);
        }
    }

    public void ShowBlind(bool bShow)
    {
        if (Blind_Panel != null)
        {
            Blind_Panel.gameObject.SetActive(bShow);
        }
    }

    public void ShowPlusPoint(bool bShow)
    {
        if (PlusPoint_Panel != null)
        {
            PlusPoint_Panel.gameObject.SetActive(bShow);
        }
    }

    /// <summary>
    /// Builds a player card from an owned PlayerInfo. It records grade, level, plus point and
    /// unique id, then passes the table index to the index overload. matchingPercent is stored only
    /// when it is not -1, but it is forwarded unchanged.
    /// </summary>
    public bool MakePlayerCard(GameManager.PlayerInfo playerInfo, int uniformIndex, bool showEmoticon = false, float matchingPercent = -1)
    {
        currentCardGrade = (int)playerInfo.tableOriginCardInfo.grade;
        currentCardLevel = playerInfo.level;

        this.IsManager = false;

        int level = playerInfo.level;
        int condition = playerInfo.condition;

        this.PlusPoint = playerInfo.plusPoint;
        this.MyID = playerInfo.uniqId;

        // 필요 없는 matchingPercent값이 넘어오는 경우가 있음
        // 그래서 -1이 아닌 경우에만 변경하도록 함.
        if (matchingPercent != -1)
        {
            PositionMatchingPercent = matchingPercent;
        }

        return this.MakePlayerCard(playerInfo.tableOriginCardInfo.index, level, condition, uniformIndex, showEmoticon, matchingPercent, PlusPoint);        
    }

    /// <summary>
    /// Builds a player card from a table index. It returns false for index 0 or an index missing
    /// from the table, and true otherwise, including for collaboration cards. The steps run in this
    /// order: collaboration check, error path, Initialize, plus point, table lookup, level cap,
    /// grade effect, level-effect queue, then the visual fields.
    /// </summary>
    public bool MakePlayerCard(int playerIndex, int level, int condition, int uniformIndex, bool showEmoticon = false, float matchingPercent = 0, int plusPoint = 0)
	{
        if (levelCardEffectObjs[0] != null)
        {
            levelCardEffectObjs[0].gameObject.SetActive(false);
        }

        if (levelCardEffectObjs[1] != null)
        {
            levelCardEffectObjs[1].gameObject.SetActive(false);
        }

        if (CheckCollaborationPlayerCard(playerIndex, level, condition, uniformIndex, showEmoticon, matchingPercent) == true)
        {
            return true;
        }
       
        // Cleared so that a failed lookup below leaves no grade or level for the effect methods to
        // act on.
        currentCardGrade = -1;
        currentCardLevel = -1;

		// Index 0 shows a normal-grade plate labelled ERROR. The background sprite name is set
		// without changing its atlas.
		if (playerIndex == 0)
		{
			ManagerCardName_Sprite.gameObject.SetActive(false);
			Level_Sprite.gameObject.SetActive(false);
			Condition_Sprite.gameObject.SetActive(false);
			PlayerFace_Sprite.gameObject.SetActive(false);
			PlayerShadow_Sprite.gameObject.SetActive(false);
			PlayerUniform_Sprite.gameObject.SetActive(false);
			Cost_Label.gameObject.SetActive(false);
			Level_Label.gameObject.SetActive(false);
			Position_Label.gameObject.SetActive(false);
			PlusPoint_Panel.gameObject.SetActive(false);

			PlayerName_Label.gameObject.SetActive(true);
			PlayerName_Label.text = "ERROR";
	
			Background_Sprite.gameObject.SetActive(true);
			Background_Sprite.spriteName = "card_normal_perfect_plate";
			Background_Sprite.MakePixelPerfect();

            bErrorCard = true;

            return false;
		}

		// MyCode is set only after the index-0 check, so an error card keeps the previous MyCode.
		MyCode = playerIndex;
		
		// 초기화가 되어 있는지 체크해 주고, 아니면 초기화를 하게 한다.
		Initialize();


		// The PlayerInfo overload passes its plus point through this parameter.
		if (plusPoint > 0)
		{
			PlusPoint_Panel.gameObject.SetActive(true);
			MakePlusPointNumber(plusPoint);
		}
		else
		{
			PlusPoint_Panel.gameObject.SetActive(false);
		}
		
		// A condition above 5 or below 0 is pinned into the 0..5 range of Condition_SpriteName.
		condition = Mathf.Clamp(condition, 0, 5);
		
		ManagerCardName_Sprite.gameObject.SetActive(false);
		Level_Sprite.gameObject.SetActive(true);
		Condition_Sprite.gameObject.SetActive(true);
		PlayerFace_Sprite.gameObject.SetActive(true);
		Cost_Label.gameObject.SetActive(true);
		Position_Label.gameObject.SetActive(true);
		
		Level_Label.gameObject.SetActive(true);
		PlayerName_Label.gameObject.SetActive(true);
		PlayerShadow_Sprite.gameObject.SetActive(true);
		
		PlayerUniform_Sprite.gameObject.SetActive(true);
		
		GameManager.PlayerCard playerTable = GameManager.Instance.GetPlayerCardTable(playerIndex);
		// The parts were already switched on above, so a missing table entry leaves them showing
		// the previous card's content.
		if (playerTable == null)
		{
			return false;
		}
		
		int grade = (int)playerTable.grade;
        currentCardGrade = grade;
        // currentCardLevel keeps the raw level and only the local copy is capped below, so
        // CheckLevelEffect still sees levels above the cap.
        currentCardLevel = level;

		// Per-grade level caps. A higher level is displayed as the cap, so a Rare card at level 23
		// shows 20.
		int normalMaxLevel = 10;
		int specialMaxLevel = 15;
		int rareMaxLevel = 20;
		int eliteMaxLevel = 25;
		int masterMaxLevel = 30;
		int legendMaxLevel = 30;

		switch (grade)
		{
		    case (int)CardGrade.GRADE_NORMAL:
       			{
			        if (level >= normalMaxLevel)
			        {
				        level = normalMaxLevel;
			        }
			        break;
		        }
		    case (int)CardGrade.GRADE_SPECIAL:
			    {
				    if (level >= specialMaxLevel)
				    {
					    level = specialMaxLevel;
				    }
				    break;
			    }
		    case (int)CardGrade.GRADE_RARE:
			    {
				    if (level >= rareMaxLevel)
				    {
					    level = rareMaxLevel;
				    }
				    break;
			    }
		    case (int)CardGrade.GRADE_ELITE:
			    {
				    if (level >= eliteMaxLevel)
				    {
					    level = eliteMaxLevel;
				    }
				    break;
			    }
		    case (int)CardGrade.GRADE_MASTER:
			    {
				    if (level >= masterMaxLevel)
				    {
					    level = masterMaxLevel;
				    }
				    break;
			    }
		    case (int)CardGrade.GRADE_LEGEND:
			    {
				    if (level >= legendMaxLevel)
				    {
					    level = legendMaxLevel;
				    }
				    break;
			    }
		}

        showEffectIndex = -1;

        // Same lazy, one-per-grade effect loading as the manager card. Only the slot for this
        // grade is created if it is empty.
        for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
        {
            if (gradeCardEffectObjs[i] != null)
            {
                continue;
            }

            if (i + (int)CardGrade.GRADE_RARE == grade)
            {
                string path = string.Empty;

                if (grade == (int)CardGrade.GRADE_RARE)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Rare_EF";
                }
                else if (grade == (int)CardGrade.GRADE_ELITE)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Elite_EF";
                }
                else if (grade == (int)CardGrade.GRADE_MASTER)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Master_EF";
                }
                else if (grade == (int)CardGrade.GRADE_LEGEND)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Legend_EF";
                }

                if (path != string.Empty)
                {
                    UnityEngine.Object prefab = Resource.Load<GameObject>(path);
                    if (prefab != null)
                    {
                        gradeCardEffectObjs[i] = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                        gradeCardEffectObjs[i].name = prefab.name;
                        gradeCardEffectObjs[i].transform.parent = this.gameObject.transform;
                        gradeCardEffectObjs[i].transform.localPosition = new Vector3(-6.0f, 39.0f, 50.0f);
                        gradeCardEffectObjs[i].transform.localScale = new Vector3(3.4f, 3.4f, 0f);
                        gradeCardEffectObjs[i].transform.localRotation = Quaternion.identity;
                        gradeCardEffectObjs[i].SetActive(false);

                        showEffectIndex = i;
                    }
                }
            }
        }

        showLevelEffectIndex = -1;

        // The queued value 0 here and the 1 used elsewhere both make Update call SetLevelEffect.
        if (CheckLevelEffect() == true)
        {
            showLevelEffectIndex = 0;
        }

        // Switches the background back to the player atlas when the previous card on this widget
        // was a manager.
        if (Background_Sprite.atlas == null ||
            Background_Sprite.atlas.name != playerBackgroundAtlasName)
        {
            UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(playerBackgroundAtlasPath);
            if (atlasPrefab != null)
            {
                UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    Background_Sprite.atlas = atlas;
                }
            }
        }

        // At the cap, the generic max-level sprite replaces the grade sprite and sits slightly
        // higher. For example, Elite at 25 uses Card_lv_MasterLevel at (-89, -44).
        string levelSprite = Level_SpriteName[grade];
        Vector3 levelSpritePosition = new Vector3(-87f, -54f, 10f);
        
            switch (grade)
            {
                case (int)CardGrade.GRADE_NORMAL:
                    {
                        if (level >= normalMaxLevel)
                        {
                            levelSprite = "Card_lv_MasterLevel";
                            levelSpritePosition = new Vector3(-89f, -44f, 10f);
                        }
                        break;
                    }
                case (int)CardGrade.GRADE_SPECIAL:
                    {
                        if (level >= specialMaxLevel)
                        {
                            levelSprite = "Card_lv_MasterLevel";
                            levelSpritePosition = new Vector3(-89f, -44f, 10f);
                        }
                        break;
                    }
                case (int)CardGrade.GRADE_RARE:
                    {
                        if (level >= rareMaxLevel)
                        {
                            levelSprite = "Card_lv_MasterLevel";
                            levelSpritePosition = new Vector3(-89f, -44f, 10f);
                        }
                        break;
                    }
                case (int)CardGrade.GRADE_ELITE:
                    {
                        if (level >= eliteMaxLevel)
                        {
                            levelSprite = "Card_lv_MasterLevel";
                            levelSpritePosition = new Vector3(-89f, -44f, 10f);
                        }
                        break;
                    }
                case (int)CardGrade.GRADE_MASTER:
                    {
                        if (level >= masterMaxLevel)
                        {
                            levelSprite = "Card_lv_MasterLevel";
                            levelSpritePosition = new Vector3(-89f, -44f, 10f);
                        }
                        break;
                    }
                case (int)CardGrade.GRADE_LEGEND:
                    {
                        if (level >= legendMaxLevel)
                        {
                            levelSprite = "Card_lv_MasterLevel";
                            levelSpritePosition = new Vector3(-89f, -44f, 10f);
                        }
                        break;
                    }
            }
        Level_Sprite.spriteName = levelSprite;
        Level_Sprite.transform.localPosition = levelSpritePosition;
        Level_Sprite.MakePixelPerfect();

		Background_Sprite.spriteName = Background_Player_SpriteName[grade];
		Background_Sprite.MakePixelPerfect();
		
        // The condition was clamped earlier, so the index is within 0..5.
        Condition_Sprite.spriteName = Condition_SpriteName[condition];
		
		// The cost scale fits the digits: 40 for one digit and 35 for two. Three or more digits
		// keep the previous scale.
		Cost_Label.text = "" + playerTable.cost;
		
		if (Cost_Label.text.Length == 2)
		{
			Cost_Label.transform.localScale = new Vector3(35.0f, 35.0f, 1.0f);
		}
		else if (Cost_Label.text.Length == 1)
		{
			Cost_Label.transform.localScale = new Vector3(40.0f, 40.0f, 1.0f);
		}

		Cost_Label.effectDistance = new Vector2(1.0f, 1.0f);
		
		// Shows the capped level, not the raw one held in currentCardLevel.
		Level_Label.text = "" + level;

        // Player names start at x 35. The label is shared with manager cards, which centre it at x
        // 0.
        PlayerName_Label.transform.localPosition = new Vector3(35f, PlayerName_Label.transform.localPosition.y, PlayerName_Label.transform.localPosition.z);
		PlayerName_Label.text = playerTable.targetName;
		
		if (grade == (int)CardGrade.GRADE_LEGEND)
		{
			PlayerName_Label.color = new Color(1.0f, 1.0f, 1.0f);
			PlayerName_Label.effectStyle = UILabel.Effect.Shadow;
			PlayerName_Label.effectColor = new Color(0.0f, 0.0f, 0.0f);
			PlayerName_Label.effectDistance = new Vector2(1.0f, 1.0f);
		}
		else
		{
			PlayerName_Label.color = new Color(1.0f, 1.0f, 1.0f);
			PlayerName_Label.effectStyle = UILabel.Effect.Shadow;
			PlayerName_Label.effectColor = new Color(0.0f, 0.0f, 0.0f);
			PlayerName_Label.effectDistance = new Vector2(1.0f, 1.0f);
		}

		// Applied again after the name styling; the background sprite name was already set above.
		Background_Sprite.MakePixelPerfect();
		
		// 포지션 텍스트
		for (int i = 0; i < (int)CardPosition.POSITION_MAX; ++i)
		{
			// The first code equal to the table position wins. If nothing matches, the label keeps
			// the previous card's text. An empty position matches the first empty code, slot 1,
			// whose label is also empty.
			if (playerTable.position.CompareTo(strPlayerPositionEng[i]) == 0)
			{
				Position_Label.text = strPlayerPosition[i];
				break;
			}
		}

		// Labels longer than five characters are narrowed; for example, the six-character label at
		// slot 6 gets (25, 30, 1).
		if (Position_Label.text.Length > 5)
		{
			Position_Label.transform.localScale = new Vector3(25.0f, 30.0f, 1.0f);			
		}
		else
		{
			Position_Label.transform.localScale = new Vector3(30.0f, 30.0f, 1.0f);
		}


		// Normal and Special plates get dark text colours, and Rare and higher use white.
		switch ((CardGrade)grade)
		{
		case CardGrade.GRADE_NORMAL:
			Position_Label.color = new Color(0.1647f, 0.2901f, 0.447f, 1f);
			break;
		case CardGrade.GRADE_SPECIAL:
			Position_Label.color = new Color(0.4705f, 0.1058f, 0f, 1f);
			break;
		case CardGrade.GRADE_RARE:
			Position_Label.color = Color.white;
			break;
		case CardGrade.GRADE_ELITE:
			Position_Label.color = Color.white;
			break;
		case CardGrade.GRADE_MASTER:
			Position_Label.color = Color.white;
			break;
		case CardGrade.GRADE_LEGEND:
			Position_Label.color = Color.white;
			break;
		}
		
		
		if (PlayerName_Label.text.Length < 5)
		{
			PlayerName_Label.transform.localScale = new Vector3(35.0f, 35.0f, 1.0f);
		}
		else if (PlayerName_Label.text.Length == 5)
		{
			PlayerName_Label.transform.localScale = new Vector3(30.0f, 35.0f, 1.0f);
		}
		else if (PlayerName_Label.text.Length == 6)
		{
			PlayerName_Label.transform.localScale = new Vector3(25.0f, 35.0f, 1.0f);
		}
		else if (PlayerName_Label.text.Length >= 7)
		{
			PlayerName_Label.transform.localScale = new Vector3(20.0f, 35.0f, 1.0f);
		}
		
		
		// The face atlas comes from GetFaceSpritePath. Small NPC faces are moved and scaled down,
		// large NPC faces get a fixed 210 size, and other cards keep the pixel-perfect size and
		// the previous position.
		if (PlayerFace_Sprite != null)
		{
			string atlasPath = GameManager.Instance.GetFaceSpritePath(playerTable.headName);

			UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(atlasPath);
			if (atlasPrefab != null)
			{
				UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
				if (atlas != null)
				{
					PlayerFace_Sprite.atlas = atlas;
					PlayerFace_Sprite.spriteName = playerTable.cardName;
					PlayerFace_Sprite.MakePixelPerfect();
                    
                    if (playerTable.special_npc == (int)GameManager.SPECIAL_NPC_TYPE.NPC_TYPE_SMALL)
                    {
                        PlayerFace_Sprite.transform.localPosition = new Vector3(21f, 42f, PlayerFace_Sprite.transform.localPosition.z);
                        PlayerFace_Sprite.transform.localScale *= 0.8439f;
                    }
                    else if (playerTable.special_npc == (int)GameManager.SPECIAL_NPC_TYPE.NPC_TYPE_LARGE)
                    {
                        PlayerFace_Sprite.transform.localPosition = new Vector3(24f, 50f, PlayerFace_Sprite.transform.localPosition.z);
                        PlayerFace_Sprite.transform.localScale = new Vector3(210f, 210f, 1f);
                    }
				}
			}
		}

		// Goalkeepers take the home keeper colours, and every other position takes the home player
		// colours.
		if (playerTable.position.CompareTo("GK") == 0)
		{
			ChangePlayerCard_UniformColor(uniformIndex, UniformType.HOME_GOALKEEPER);
		}
		else
		{
			ChangePlayerCard_UniformColor(uniformIndex, UniformType.HOME_PLAYER);
        }

		// The mismatch button is updated only when showEmoticon is true; otherwise it keeps its
		// previous state.
		if (showEmoticon == false)
		{
		}
		else
		{
			ChangePositinMatchingEmotionSprite(matchingPercent);
		}

        if (WorldStar_Sprite != null)
        {
            WorldStar_Sprite.gameObject.SetActive(playerTable.worldcupType == 1 ? true : false);
        }

        return true;
	}

    /// <summary>
    /// Restores the table face for MyCode after SetMaskFace, using the small NPC placement, and
    /// shows the shadow again.
    /// </summary>
    public void ResetMaskFace()
    {
        GameManager.PlayerCard playerTable = GameManager.Instance.GetPlayerCardTable(MyCode);
        if (playerTable != null)
        {
            string atlasPath = GameManager.Instance.GetFaceSpritePath(playerTable.headName);

            UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(atlasPath);
            if (atlasPrefab != null)
            {
                UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    PlayerFace_Sprite.atlas = atlas;
                    PlayerFace_Sprite.spriteName = playerTable.cardName;
                    PlayerFace_Sprite.MakePixelPerfect();

                    PlayerFace_Sprite.transform.localPosition = new Vector3(21f, 42f, PlayerFace_Sprite.transform.localPosition.z);
                    PlayerFace_Sprite.transform.localScale *= 0.8439f;

					PlayerShadow_Sprite.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the face with a mask item's face at a fixed place and size and hides the shadow. An
    /// unknown mask code or a missing atlas leaves the face as it was.
    /// </summary>
    public void SetMaskFace(int maskCode)
    {
        GameManager.ItemMaskCard itemMaskCard = GameManager.Instance.GetItemMaskCard(maskCode);
        if (itemMaskCard != null)
        {
            string atlasPath = GameManager.Instance.GetFaceSpritePath(itemMaskCard.myFaceName);

            UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(atlasPath);
            if (atlasPrefab != null)
            {
                UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    PlayerFace_Sprite.atlas = atlas;
                    PlayerFace_Sprite.spriteName = itemMaskCard.cardName;
                    PlayerFace_Sprite.MakePixelPerfect();

                    PlayerFace_Sprite.transform.localPosition = new Vector3(18f, 40f, PlayerFace_Sprite.transform.localPosition.z);
                    PlayerFace_Sprite.transform.localScale = new Vector3(195f, 195f, 1.0f);

                    PlayerShadow_Sprite.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Below 90 shows the mismatch button; for example, 85.5 shows it and 90 hides it. A forwarded
    /// -1 counts as below 90.
    /// </summary>
    public void ChangePositinMatchingEmotionSprite(float matchingPercent)
	{
		if (matchingPercent < 90)
		{
			PoisitionMisMatch_Button.gameObject.SetActive(true);
		}
		else
		{
			PoisitionMisMatch_Button.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Loads the colour-shader uniform sprite, then tints it and picks a pattern from the item
    /// uniform card. uniformIndex 0 means the player's default uniform from GameManager.
    /// </summary>
    public void ChangePlayerCard_UniformColor(int uniformIndex, UniformType uniformType)
	{
		if (uniformIndex == 0)
		{
			uniformIndex = GameManager.Instance.myDefaultUniformDeckCode.v;
		}

		if (PlayerUniform_Sprite != null)
		{
			string atsSpriteName = "Graphic/UI/DynamicLoad/DynamicTeamManager/Uniform_ColorShader";
			UnityEngine.Object atsPrefab = Resource.Load<GameObject>(atsSpriteName);
			if (atsPrefab != null)
			{
				UIAtlas atsSpriteAtlas = (atsPrefab as GameObject).GetComponent<UIAtlas>();
				if (atsSpriteAtlas != null)
				{
					PlayerUniform_Sprite.atlas = atsSpriteAtlas;
					PlayerUniform_Sprite.spriteName = "Card_PlyerUniform";
				}
			}

			// If no uniform card is found, the sprite keeps its previous tint and pattern.
			GameManager.ItemUniformCard itemUniformCard = GameManager.Instance.GetItemUniformCard(uniformIndex);

			if (itemUniformCard != null)
			{
				Color topColor = Color.white;
                Color patternColor = Color.white;
                int patternIndex = -1;

                if (uniformType == UniformType.HOME_PLAYER)
				{
					topColor = new Color(itemUniformCard.homeTop.x, itemUniformCard.homeTop.y, itemUniformCard.homeTop.z, 1f);

                    patternColor = new Color(itemUniformCard.patternHomeTop.x, itemUniformCard.patternHomeTop.y, itemUniformCard.patternHomeTop.z, 1f);
                    // Table pattern 1 means no pattern, and values 2 to 5 map to pattern sprites 0
                    // to 3. Any other value also ends at -1. For example, homePattern 3 selects
                    // sprite 1.
                    switch (itemUniformCard.homePattern)
                    {
                        case 1: patternIndex = -1; break;
                        case 2: patternIndex = 0; break;
                        case 3: patternIndex = 1; break;
                        case 4: patternIndex = 2; break;
                        case 5: patternIndex = 3; break;
                    }
				}
                else if (uniformType == UniformType.HOME_GOALKEEPER)
				{
					topColor = new Color(itemUniformCard.homeKeeperTop.x, itemUniformCard.homeKeeperTop.y, itemUniformCard.homeKeeperTop.z, 1f);

                    patternColor = new Color(itemUniformCard.patternHomeKeeperTop.x, itemUniformCard.patternHomeKeeperTop.y, itemUniformCard.patternHomeKeeperTop.z, 1f);
                    switch (itemUniformCard.homeKeeperPattern)
                    {
                        case 1: patternIndex = -1; break;
                        case 2: patternIndex = 0; break;
                        case 3: patternIndex = 1; break;
                        case 4: patternIndex = 2; break;
                        case 5: patternIndex = 3; break;
                    }
				}
                else if (uniformType == UniformType.AWAY_PLAYER)
				{
					topColor = new Color(itemUniformCard.awayTop.x, itemUniformCard.awayTop.y, itemUniformCard.awayTop.z, 1f);

                    patternColor = new Color(itemUniformCard.patternAwayTop.x, itemUniformCard.patternAwayTop.y, itemUniformCard.patternAwayTop.z, 1f);
                    switch (itemUniformCard.awayPattern)
                    {
                        case 1: patternIndex = -1; break;
                        case 2: patternIndex = 0; break;
                        case 3: patternIndex = 1; break;
                        case 4: patternIndex = 2; break;
                        case 5: patternIndex = 3; break;
                    }
				}
                else if (uniformType == UniformType.AWAY_GOALKEEPER)
				{
					topColor = new Color(itemUniformCard.awayKeeperTop.x, itemUniformCard.awayKeeperTop.y, itemUniformCard.awayKeeperTop.z, 1f);

                    patternColor = new Color(itemUniformCard.patternAwayKeeperTop.x, itemUniformCard.patternAwayKeeperTop.y, itemUniformCard.patternAwayKeeperTop.z, 1f);
                    switch (itemUniformCard.awayKeeperPattern)
                    {
                        case 1: patternIndex = -1; break;
                        case 2: patternIndex = 0; break;
                        case 3: patternIndex = 1; break;
                        case 4: patternIndex = 2; break;
                        case 5: patternIndex = 3; break;
                    }
				}

                PlayerUniform_Sprite.color = topColor;
                ChangePattern(patternIndex, patternColor);
            }
		}
	}

    /// <summary>
    /// Stores the index for VisibleUniformPatternSprite, then shows only that pattern in the given
    /// colour. An out-of-range index such as -1 hides all patterns.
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
        {
            for (int i = 0; i < PlayerUniform_Sprite_Pattern.Length; ++i)
            {
                if (PlayerUniform_Sprite_Pattern[i] != null)
                {
                    PlayerUniform_Sprite_Pattern[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Opens the position mismatch message for this card only while the team managing scene is
    /// active; in any other scene it does nothing.
    /// </summary>
    private void PoisitionMisMatchButtonDown()
    {
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowPositionMissMatchMessage(MyID, PositionMatchingPercent);
        }
    }

    // 몬스터 트레인용 콜라보 선수 카드
    private void MakeCollaboPlayerCard_MonsterTrain(int playerIndex, int level, int condition, bool showEmoticon = false, float matchingPercent = 0)
    {
        // Player card builder for collaboration index 1. It follows the normal player builder but
        // draws no uniform or shadow and applies no level cap or max-level sprite. It takes the
        // plus point from the PlusPoint field and loads the face from its own atlas folder.
        currentCardGrade = 0;
        currentCardLevel = 0;

        if (playerIndex == 0)
        {
            ManagerCardName_Sprite.gameObject.SetActive(false);
            Level_Sprite.gameObject.SetActive(false);
            Condition_Sprite.gameObject.SetActive(false);
            PlayerFace_Sprite.gameObject.SetActive(false);
            PlayerShadow_Sprite.gameObject.SetActive(false);
            PlayerUniform_Sprite.gameObject.SetActive(false);
            Cost_Label.gameObject.SetActive(false);
            Level_Label.gameObject.SetActive(false);
            Position_Label.gameObject.SetActive(false);
            PlusPoint_Panel.gameObject.SetActive(false);
            PlayerName_Label.gameObject.SetActive(true);
            PlayerName_Label.text = "ERROR";
            Background_Sprite.gameObject.SetActive(true);
            Background_Sprite.spriteName = "card_normal_perfect_plate";
            Background_Sprite.MakePixelPerfect();

            bErrorCard = true;

            return;
        }

        MyCode = playerIndex;

        // 초기화가 되어 있는지 체크해 주고, 아니면 초기화를 하게 한다.
        Initialize();

        // Reads the field, so a card built straight from the index overload shows the plus point
        // left by the last PlayerInfo.
        if (PlusPoint > 0)
        {
            PlusPoint_Panel.gameObject.SetActive(true);
            MakePlusPointNumber(PlusPoint);
        }
        else
        {
            PlusPoint_Panel.gameObject.SetActive(false);
        }

        condition = Mathf.Clamp(condition, 0, 5);

        ManagerCardName_Sprite.gameObject.SetActive(false);
        Level_Sprite.gameObject.SetActive(true);
        Condition_Sprite.gameObject.SetActive(true);
        PlayerFace_Sprite.gameObject.SetActive(true);
        Cost_Label.gameObject.SetActive(true);
        Position_Label.gameObject.SetActive(true);

        Level_Label.gameObject.SetActive(true);
        PlayerName_Label.gameObject.SetActive(true);
        PlayerShadow_Sprite.gameObject.SetActive(false);
        PlayerUniform_Sprite.gameObject.SetActive(false);

        // A missing table entry returns with the parts switched on and the previous card's content
        // still in them.
        GameManager.PlayerCard playerTable = GameManager.Instance.GetPlayerCardTable(playerIndex);
        if (playerTable == null)
        {
            return;
        }

        int grade = (int)playerTable.grade;
        currentCardGrade = grade;
        // The level is not capped here, so Level_Label shows the raw value.
        currentCardLevel = level;

        showEffectIndex = -1;

        for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
        {
            if (gradeCardEffectObjs[i] != null)
            {
                continue;
            }

            if (i + (int)CardGrade.GRADE_RARE == grade)
            {
                string path = string.Empty;

                if (grade == (int)CardGrade.GRADE_RARE)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Rare_EF";
                }
                else if (grade == (int)CardGrade.GRADE_ELITE)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Elite_EF";
                }
                else if (grade == (int)CardGrade.GRADE_MASTER)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Master_EF";
                }
                else if (grade == (int)CardGrade.GRADE_LEGEND)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Legend_EF";
                }

                if (path != string.Empty)
                {
                    UnityEngine.Object prefab = Resource.Load<GameObject>(path);
                    if (prefab != null)
                    {
                        gradeCardEffectObjs[i] = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                        gradeCardEffectObjs[i].name = prefab.name;
                        gradeCardEffectObjs[i].transform.parent = this.gameObject.transform;
                        gradeCardEffectObjs[i].transform.localPosition = new Vector3(-6.0f, 39.0f, 50.0f);
                        gradeCardEffectObjs[i].transform.localScale = new Vector3(3.4f, 3.4f, 0f);
                        gradeCardEffectObjs[i].transform.localRotation = Quaternion.identity;
                        gradeCardEffectObjs[i].SetActive(false);

                        showEffectIndex = i;
                    }
                }
            }
        }

        showLevelEffectIndex = -1;

        if (CheckLevelEffect() == true)
        {
            showLevelEffectIndex = 1;
        }

        // Same player-atlas swap as MakePlayerCard, done only when the current atlas name differs.
        if (Background_Sprite.atlas == null ||
            Background_Sprite.atlas.name != playerBackgroundAtlasName)
        {
            UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(playerBackgroundAtlasPath);
            if (atlasPrefab != null)
            {
                UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    Background_Sprite.atlas = atlas;
                }
            }
        }

        Background_Sprite.spriteName = Background_Player_SpriteName[grade];
        Background_Sprite.MakePixelPerfect();

        Level_Sprite.spriteName = Level_SpriteName[grade];
        Condition_Sprite.spriteName = Condition_SpriteName[condition];

        Cost_Label.text = "" + playerTable.cost;

        if (Cost_Label.text.Length == 2)
        {
            Cost_Label.transform.localScale = new Vector3(35.0f, 35.0f, 1.0f);
        }
        else if (Cost_Label.text.Length == 1)
        {
            Cost_Label.transform.localScale = new Vector3(40.0f, 40.0f, 1.0f);
        }

        Cost_Label.effectDistance = new Vector2(1.0f, 1.0f);

        Level_Label.text = "" + level;

        PlayerName_Label.transform.localPosition = new Vector3(35f, PlayerName_Label.transform.localPosition.y, PlayerName_Label.transform.localPosition.z);
        PlayerName_Label.text = playerTable.targetName;

        if (grade == (int)CardGrade.GRADE_LEGEND)
        {
            PlayerName_Label.color = new Color(1.0f, 1.0f, 1.0f);
            PlayerName_Label.effectStyle = UILabel.Effect.Shadow;
            PlayerName_Label.effectColor = new Color(0.0f, 0.0f, 0.0f);
            PlayerName_Label.effectDistance = new Vector2(1.0f, 1.0f);
        }
        else
        {
            PlayerName_Label.color = new Color(1.0f, 1.0f, 1.0f);
            PlayerName_Label.effectStyle = UILabel.Effect.Shadow;
            PlayerName_Label.effectColor = new Color(0.0f, 0.0f, 0.0f);
            PlayerName_Label.effectDistance = new Vector2(1.0f, 1.0f);
        }

        Background_Sprite.MakePixelPerfect();

        // 포지션 텍스트
        for (int i = 0; i < (int)CardPosition.POSITION_MAX; ++i)
        {
            if (playerTable.position.CompareTo(strPlayerPositionEng[i]) == 0)
            {
                Position_Label.text = strPlayerPosition[i];
                break;
            }
        }

        if (Position_Label.text.Length > 5)
        {
            Position_Label.transform.localScale = new Vector3(25.0f, 30.0f, 1.0f);
        }
        else
        {
            Position_Label.transform.localScale = new Vector3(30.0f, 30.0f, 1.0f);
        }

        switch ((CardGrade)grade)
        {
            case CardGrade.GRADE_NORMAL:
                Position_Label.color = new Color(0.1647f, 0.2901f, 0.447f, 1f);
                break;
            case CardGrade.GRADE_SPECIAL:
                Position_Label.color = new Color(0.4705f, 0.1058f, 0f, 1f);
                break;
            case CardGrade.GRADE_RARE:
                Position_Label.color = Color.white;
                break;
            case CardGrade.GRADE_ELITE:
                Position_Label.color = Color.white;
                break;
            case CardGrade.GRADE_MASTER:
                Position_Label.color = Color.white;
                break;
            case CardGrade.GRADE_LEGEND:
                Position_Label.color = Color.white;
                break;
        }


        if (PlayerName_Label.text.Length < 5)
        {
            PlayerName_Label.transform.localScale = new Vector3(35.0f, 35.0f, 1.0f);
        }
        else if (PlayerName_Label.text.Length == 5)
        {
            PlayerName_Label.transform.localScale = new Vector3(30.0f, 35.0f, 1.0f);
        }
        else if (PlayerName_Label.text.Length == 6)
        {
            PlayerName_Label.transform.localScale = new Vector3(25.0f, 35.0f, 1.0f);
        }
        else if (PlayerName_Label.text.Length >= 7)
        {
            PlayerName_Label.transform.localScale = new Vector3(20.0f, 35.0f, 1.0f);
        }


        if (PlayerFace_Sprite != null)
        {
            // The face atlas path is this fixed folder plus headName, not the path from
            // GetFaceSpritePath.
            string atlasPath = "Graphic/UI/DynamicLoad/DynamicFacePlayerEvent/Player_Face_" + playerTable.headName;

            UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(atlasPath);
            if (atlasPrefab != null)
            {
                UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    PlayerFace_Sprite.atlas = atlas;
                    PlayerFace_Sprite.spriteName = playerTable.cardName;
                    PlayerFace_Sprite.MakePixelPerfect();

					// Collaboration faces sit at (2, 21) at their pixel-perfect size.
					PlayerFace_Sprite.transform.localPosition = new Vector3(2f, 21f, PlayerFace_Sprite.transform.localPosition.z);
                }
            }
        }

        if (showEmoticon == false)
        {
        }
        else
        {
            ChangePositinMatchingEmotionSprite(matchingPercent);
        }
    }

    // 몬스터 트레인용 콜라보 감독 카드
    private void MakeCollaboManagerCard_MonsterTrain(int managerIndex)
    {
        // Manager card builder for collaboration index 1. It works like MakeManagerCard but places
        // the face at (2, 21) without the 0.8439 factor and skips the uniform step. The uniform
        // sprite keeps its previous active state, while the patterns are hidden.
        currentCardGrade = 0;
        currentCardLevel = 0;

        if (managerIndex == 0)
        {
            ManagerCardName_Sprite.gameObject.SetActive(false);
            Level_Sprite.gameObject.SetActive(false);
            Condition_Sprite.gameObject.SetActive(false);
            PlayerFace_Sprite.gameObject.SetActive(false);
            Cost_Label.gameObject.SetActive(false);
            Level_Label.gameObject.SetActive(false);
            PlayerName_Label.gameObject.SetActive(false);
            PlayerShadow_Sprite.gameObject.SetActive(false);
            Position_Label.gameObject.SetActive(false);
            PlayerUniform_Sprite.gameObject.SetActive(false);
            PlusPoint_Panel.gameObject.SetActive(false);

            bErrorCard = true;

            return;
        }

        MyCode = managerIndex;
        IsManager = true;

        // 초기화가 되어 있는지 체크해 주고, 아니면 초기화를 하게 한다.
        Initialize();


        for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
        {
            if (gradeCardEffectObjs[i] != null)
            {
                gradeCardEffectObjs[i].SetActive(false);
            }
        }

        if (SetDeckPlayerMark_Sprite != null)
            SetDeckPlayerMark_Sprite.gameObject.SetActive(false);

        Level_Sprite.gameObject.SetActive(false);
        Condition_Sprite.gameObject.SetActive(false);
        Cost_Label.gameObject.SetActive(false);
        Level_Label.gameObject.SetActive(false);
        PlayerShadow_Sprite.gameObject.SetActive(false);
        Position_Label.gameObject.SetActive(false);

        PlayerName_Label.gameObject.SetActive(true);
        PlayerFace_Sprite.gameObject.SetActive(true);
        ManagerCardName_Sprite.gameObject.SetActive(true);

        PlusPoint_Panel.gameObject.SetActive(false);
        ChangePattern(-1, Color.white);

        GameManager.ManagerCardTable manager = GameManager.Instance.GetManagerTableData(managerIndex);

        if (manager != null)
        {
            int managerGrade = (int)manager.grade;
            currentCardGrade = managerGrade;

            showEffectIndex = -1;

            for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
            {
                if (gradeCardEffectObjs[i] != null)
                {
                    continue;
                }

                if (i + (int)CardGrade.GRADE_RARE == managerGrade)
                {
                    string path = string.Empty;

                    if (managerGrade == (int)CardGrade.GRADE_RARE)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Rare_EF";
                    }
                    else if (managerGrade == (int)CardGrade.GRADE_ELITE)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Elite_EF";
                    }
                    else if (managerGrade == (int)CardGrade.GRADE_MASTER)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Master_EF";
                    }
                    else if (managerGrade == (int)CardGrade.GRADE_LEGEND)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Legend_EF";
                    }

                    if (path != string.Empty)
                    {
                        UnityEngine.Object prefab = Resource.Load<GameObject>(path);
                        if (prefab != null)
                        {
                            gradeCardEffectObjs[i] = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                            gradeCardEffectObjs[i].name = prefab.name;
                            gradeCardEffectObjs[i].transform.parent = this.gameObject.transform;
                            gradeCardEffectObjs[i].transform.localPosition = new Vector3(-6.0f, 39.0f, 50.0f);
                            gradeCardEffectObjs[i].transform.localScale = new Vector3(3.4f, 3.4f, 0f);
                            gradeCardEffectObjs[i].transform.localRotation = Quaternion.identity;
                            gradeCardEffectObjs[i].SetActive(false);

                            showEffectIndex = i;
                        }
                    }
                }
            }

            showLevelEffectIndex = -1;

            // With the level at 0, CheckLevelEffect returns false and clears the level, so no
            // level effect is queued.
            if (CheckLevelEffect() == true)
            {
                showLevelEffectIndex = 1;
            }

            if (Background_Sprite.atlas == null ||
                Background_Sprite.atlas.name != managerBackgroundAtlasName)
            {
                UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(managerBackgroundAtlasPath);
                if (atlasPrefab != null)
                {
                    UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                    if (atlas != null)
                    {
                        Background_Sprite.atlas = atlas;
                    }
                }
            }

            Background_Sprite.spriteName = Background_Manager_SpriteName[managerGrade];
            Background_Sprite.MakePixelPerfect();

            ManagerCardName_Sprite.spriteName = ManagerCard_SpriteName[managerGrade];

            PlayerName_Label.transform.localPosition = new Vector3(0.0f, PlayerName_Label.transform.localPosition.y, PlayerName_Label.transform.localPosition.z);
            PlayerName_Label.text = manager.name;

            if (PlayerName_Label.text.Length < 5)
            {
                PlayerName_Label.transform.localScale = new Vector3(35.0f, 35.0f, 1.0f);
            }
            else if (PlayerName_Label.text.Length == 5)
            {
                PlayerName_Label.transform.localScale = new Vector3(30.0f, 35.0f, 1.0f);
            }
            else if (PlayerName_Label.text.Length == 6)
            {
                PlayerName_Label.transform.localScale = new Vector3(25.0f, 35.0f, 1.0f);
            }
            else if (PlayerName_Label.text.Length >= 7)
            {
                PlayerName_Label.transform.localScale = new Vector3(20.0f, 35.0f, 1.0f);
            }

            PlayerName_Label.color = new Color(1.0f, 1.0f, 1.0f);
            PlayerName_Label.effectStyle = UILabel.Effect.Shadow;
            PlayerName_Label.effectColor = new Color(0.0f, 0.0f, 0.0f);
            PlayerName_Label.effectDistance = new Vector2(1.0f, 1.0f);

            string faceAtlasPath = GameManager.Instance.GetFaceSpritePath(manager.card_image_name);
            faceAtlasPath = faceAtlasPath.Substring(0, faceAtlasPath.Length - 2);

            UnityEngine.Object playerFaceAtlasPrefab = Resource.Load<GameObject>(faceAtlasPath);
            if (playerFaceAtlasPrefab != null)
            {
                UIAtlas playerFaceAtlas = (playerFaceAtlasPrefab as GameObject).GetComponent<UIAtlas>();
                if (playerFaceAtlas != null)
                {
                    PlayerFace_Sprite.atlas = playerFaceAtlas;
                    PlayerFace_Sprite.spriteName = manager.card_image_name;
                    PlayerFace_Sprite.MakePixelPerfect();

                    PlayerFace_Sprite.transform.localPosition = new Vector3(2f, 21f, PlayerFace_Sprite.transform.localPosition.z);
                }
            }
        }
    }

    // 애니팡용 콜라보 선수 카드
    private void MakeCollaboPlayerCard_Ani(int playerIndex, int level, int condition, bool showEmoticon = false, float matchingPercent = 0)
    {
        // Player card builder for collaboration index 2. It matches the index 1 builder except
        // that faces load from a different atlas folder.
        currentCardGrade = 0;
        currentCardLevel = 0;

        if (playerIndex == 0)
        {
            ManagerCardName_Sprite.gameObject.SetActive(false);
            Level_Sprite.gameObject.SetActive(false);
            Condition_Sprite.gameObject.SetActive(false);
            PlayerFace_Sprite.gameObject.SetActive(false);
            PlayerShadow_Sprite.gameObject.SetActive(false);
            PlayerUniform_Sprite.gameObject.SetActive(false);
            Cost_Label.gameObject.SetActive(false);
            Level_Label.gameObject.SetActive(false);
            Position_Label.gameObject.SetActive(false);
            PlusPoint_Panel.gameObject.SetActive(false);
            PlayerName_Label.gameObject.SetActive(true);
            PlayerName_Label.text = "ERROR";
            Background_Sprite.gameObject.SetActive(true);
            Background_Sprite.spriteName = "card_normal_perfect_plate";
            Background_Sprite.MakePixelPerfect();

            bErrorCard = true;

            return;
        }

        MyCode = playerIndex;

        // 초기화가 되어 있는지 체크해 주고, 아니면 초기화를 하게 한다.
        Initialize();

        if (PlusPoint > 0)
        {
            PlusPoint_Panel.gameObject.SetActive(true);
            MakePlusPointNumber(PlusPoint);
        }
        else
        {
            PlusPoint_Panel.gameObject.SetActive(false);
        }

        condition = Mathf.Clamp(condition, 0, 5);

        ManagerCardName_Sprite.gameObject.SetActive(false);
        Level_Sprite.gameObject.SetActive(true);
        Condition_Sprite.gameObject.SetActive(true);
        PlayerFace_Sprite.gameObject.SetActive(true);
        Cost_Label.gameObject.SetActive(true);
        Position_Label.gameObject.SetActive(true);

        Level_Label.gameObject.SetActive(true);
        PlayerName_Label.gameObject.SetActive(true);
        PlayerShadow_Sprite.gameObject.SetActive(false);

        PlayerUniform_Sprite.gameObject.SetActive(false);

        GameManager.PlayerCard playerTable = GameManager.Instance.GetPlayerCardTable(playerIndex);
        if (playerTable == null)
        {
            return;
        }

        int grade = (int)playerTable.grade;
        currentCardGrade = grade;
        currentCardLevel = level;

        showEffectIndex = -1;

        for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
        {
            if (gradeCardEffectObjs[i] != null)
            {
                continue;
            }

            if (i + (int)CardGrade.GRADE_RARE == grade)
            {
                string path = string.Empty;

                if (grade == (int)CardGrade.GRADE_RARE)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Rare_EF";
                }
                else if (grade == (int)CardGrade.GRADE_ELITE)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Elite_EF";
                }
                else if (grade == (int)CardGrade.GRADE_MASTER)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Master_EF";
                }
                else if (grade == (int)CardGrade.GRADE_LEGEND)
                {
                    path = "Graphic/Effect/Prefab/Card_Level_Legend_EF";
                }

                if (path != string.Empty)
                {
                    UnityEngine.Object prefab = Resource.Load<GameObject>(path);
                    if (prefab != null)
                    {
                        gradeCardEffectObjs[i] = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                        gradeCardEffectObjs[i].name = prefab.name;
                        gradeCardEffectObjs[i].transform.parent = this.gameObject.transform;
                        gradeCardEffectObjs[i].transform.localPosition = new Vector3(-6.0f, 39.0f, 50.0f);
                        gradeCardEffectObjs[i].transform.localScale = new Vector3(3.4f, 3.4f, 0f);
                        gradeCardEffectObjs[i].transform.localRotation = Quaternion.identity;
                        gradeCardEffectObjs[i].SetActive(false);

                        showEffectIndex = i;
                    }
                }
            }
        }

        showLevelEffectIndex = -1;

        if (CheckLevelEffect() == true)
        {
            showLevelEffectIndex = 1;
        }

        if (Background_Sprite.atlas == null ||
            Background_Sprite.atlas.name != playerBackgroundAtlasName)
        {
            UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(playerBackgroundAtlasPath);
            if (atlasPrefab != null)
            {
                UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    Background_Sprite.atlas = atlas;
                }
            }
        }

        Background_Sprite.spriteName = Background_Player_SpriteName[grade];
        Background_Sprite.MakePixelPerfect();

        Level_Sprite.spriteName = Level_SpriteName[grade];
        Condition_Sprite.spriteName = Condition_SpriteName[condition];

        Cost_Label.text = "" + playerTable.cost;

        if (Cost_Label.text.Length == 2)
        {
            Cost_Label.transform.localScale = new Vector3(35.0f, 35.0f, 1.0f);
        }
        else if (Cost_Label.text.Length == 1)
        {
            Cost_Label.transform.localScale = new Vector3(40.0f, 40.0f, 1.0f);
        }

        Cost_Label.effectDistance = new Vector2(1.0f, 1.0f);

        Level_Label.text = "" + level;

        PlayerName_Label.transform.localPosition = new Vector3(35f, PlayerName_Label.transform.localPosition.y, PlayerName_Label.transform.localPosition.z);
        PlayerName_Label.text = playerTable.targetName;

        if (grade == (int)CardGrade.GRADE_LEGEND)
        {
            PlayerName_Label.color = new Color(1.0f, 1.0f, 1.0f);
            PlayerName_Label.effectStyle = UILabel.Effect.Shadow;
            PlayerName_Label.effectColor = new Color(0.0f, 0.0f, 0.0f);
            PlayerName_Label.effectDistance = new Vector2(1.0f, 1.0f);
        }
        else
        {
            PlayerName_Label.color = new Color(1.0f, 1.0f, 1.0f);
            PlayerName_Label.effectStyle = UILabel.Effect.Shadow;
            PlayerName_Label.effectColor = new Color(0.0f, 0.0f, 0.0f);
            PlayerName_Label.effectDistance = new Vector2(1.0f, 1.0f);
        }

        Background_Sprite.MakePixelPerfect();

        // 포지션 텍스트
        for (int i = 0; i < (int)CardPosition.POSITION_MAX; ++i)
        {
            if (playerTable.position.CompareTo(strPlayerPositionEng[i]) == 0)
            {
                Position_Label.text = strPlayerPosition[i];
                break;
            }
        }

        if (Position_Label.text.Length > 5)
        {
            Position_Label.transform.localScale = new Vector3(25.0f, 30.0f, 1.0f);
        }
        else
        {
            Position_Label.transform.localScale = new Vector3(30.0f, 30.0f, 1.0f);
        }

        switch ((CardGrade)grade)
        {
            case CardGrade.GRADE_NORMAL:
                Position_Label.color = new Color(0.1647f, 0.2901f, 0.447f, 1f);
                break;
            case CardGrade.GRADE_SPECIAL:
                Position_Label.color = new Color(0.4705f, 0.1058f, 0f, 1f);
                break;
            case CardGrade.GRADE_RARE:
                Position_Label.color = Color.white;
                break;
            case CardGrade.GRADE_ELITE:
                Position_Label.color = Color.white;
                break;
            case CardGrade.GRADE_MASTER:
                Position_Label.color = Color.white;
                break;
            case CardGrade.GRADE_LEGEND:
                Position_Label.color = Color.white;
                break;
        }


        if (PlayerName_Label.text.Length < 5)
        {
            PlayerName_Label.transform.localScale = new Vector3(35.0f, 35.0f, 1.0f);
        }
        else if (PlayerName_Label.text.Length == 5)
        {
            PlayerName_Label.transform.localScale = new Vector3(30.0f, 35.0f, 1.0f);
        }
        else if (PlayerName_Label.text.Length == 6)
        {
            PlayerName_Label.transform.localScale = new Vector3(25.0f, 35.0f, 1.0f);
        }
        else if (PlayerName_Label.text.Length >= 7)
        {
            PlayerName_Label.transform.localScale = new Vector3(20.0f, 35.0f, 1.0f);
        }


        if (PlayerFace_Sprite != null)
        {
            // A different folder from the index 1 builder; the rest of the face setup is the same.
            string atlasPath = "Graphic/UI/DynamicLoad/DynamicFacePlayerAnimation/Player_Face_" + playerTable.headName;

            UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(atlasPath);
            if (atlasPrefab != null)
            {
                UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    PlayerFace_Sprite.atlas = atlas;
                    PlayerFace_Sprite.spriteName = playerTable.cardName;
                    PlayerFace_Sprite.MakePixelPerfect();

					PlayerFace_Sprite.transform.localPosition = new Vector3(2f, 21f, PlayerFace_Sprite.transform.localPosition.z);
                }
            }
        }

        if (showEmoticon == false)
        {
        }
        else
        {
            ChangePositinMatchingEmotionSprite(matchingPercent);
        }
    }

    // 애니팡용 콜라보 감독 카드
    private void MakeCollaboManagerCard_Ani(int managerIndex)
    {
        // Manager card builder for collaboration index 2. Unlike the index 1 builder, it hides the
        // uniform sprite and builds the face path from a fixed folder instead of
        // GetFaceSpritePath.
        currentCardGrade = 0;
        currentCardLevel = 0;

        if (managerIndex == 0)
        {
            ManagerCardName_Sprite.gameObject.SetActive(false);
            Level_Sprite.gameObject.SetActive(false);
            Condition_Sprite.gameObject.SetActive(false);
            PlayerFace_Sprite.gameObject.SetActive(false);
            Cost_Label.gameObject.SetActive(false);
            Level_Label.gameObject.SetActive(false);
            PlayerName_Label.gameObject.SetActive(false);
            PlayerShadow_Sprite.gameObject.SetActive(false);
            Position_Label.gameObject.SetActive(false);
            PlayerUniform_Sprite.gameObject.SetActive(false);
            PlusPoint_Panel.gameObject.SetActive(false);

            bErrorCard = true;

            return;
        }

        MyCode = managerIndex;
        IsManager = true;

        // 초기화가 되어 있는지 체크해 주고, 아니면 초기화를 하게 한다.
        Initialize();


        for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
        {
            if (gradeCardEffectObjs[i] != null)
            {
                gradeCardEffectObjs[i].SetActive(false);
            }
        }

        if (SetDeckPlayerMark_Sprite != null)
            SetDeckPlayerMark_Sprite.gameObject.SetActive(false);

        Level_Sprite.gameObject.SetActive(false);
        Condition_Sprite.gameObject.SetActive(false);
        Cost_Label.gameObject.SetActive(false);
        Level_Label.gameObject.SetActive(false);
        PlayerShadow_Sprite.gameObject.SetActive(false);
        Position_Label.gameObject.SetActive(false);

        PlayerName_Label.gameObject.SetActive(true);
        PlayerFace_Sprite.gameObject.SetActive(true);
        ManagerCardName_Sprite.gameObject.SetActive(true);

        PlusPoint_Panel.gameObject.SetActive(false);
        PlayerUniform_Sprite.gameObject.SetActive(false);
        ChangePattern(-1, Color.white);

        GameManager.ManagerCardTable manager = GameManager.Instance.GetManagerTableData(managerIndex);

        if (manager != null)
        {
            int managerGrade = (int)manager.grade;
            currentCardGrade = managerGrade;

            showEffectIndex = -1;

            for (int i = 0; i < gradeCardEffectObjs.Length; ++i)
            {
                if (gradeCardEffectObjs[i] != null)
                {
                    continue;
                }

                if (i + (int)CardGrade.GRADE_RARE == managerGrade)
                {
                    string path = string.Empty;

                    if (managerGrade == (int)CardGrade.GRADE_RARE)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Rare_EF";
                    }
                    else if (managerGrade == (int)CardGrade.GRADE_ELITE)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Elite_EF";
                    }
                    else if (managerGrade == (int)CardGrade.GRADE_MASTER)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Master_EF";
                    }
                    else if (managerGrade == (int)CardGrade.GRADE_LEGEND)
                    {
                        path = "Graphic/Effect/Prefab/Card_Level_Legend_EF";
                    }

                    if (path != string.Empty)
                    {
                        UnityEngine.Object prefab = Resource.Load<GameObject>(path);
                        if (prefab != null)
                        {
                            gradeCardEffectObjs[i] = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                            gradeCardEffectObjs[i].name = prefab.name;
                            gradeCardEffectObjs[i].transform.parent = this.gameObject.transform;
                            gradeCardEffectObjs[i].transform.localPosition = new Vector3(-6.0f, 39.0f, 50.0f);
                            gradeCardEffectObjs[i].transform.localScale = new Vector3(3.4f, 3.4f, 0f);
                            gradeCardEffectObjs[i].transform.localRotation = Quaternion.identity;
                            gradeCardEffectObjs[i].SetActive(false);

                            showEffectIndex = i;
                        }
                    }
                }
            }

            showLevelEffectIndex = -1;

            // With the level at 0, CheckLevelEffect returns false and clears the level, so no
            // level effect is queued.
            if (CheckLevelEffect() == true)
            {
                showLevelEffectIndex = 0;
            }

            if (Background_Sprite.atlas == null ||
                Background_Sprite.atlas.name != managerBackgroundAtlasName)
            {
                UnityEngine.Object atlasPrefab = Resource.Load<GameObject>(managerBackgroundAtlasPath);
                if (atlasPrefab != null)
                {
                    UIAtlas atlas = (atlasPrefab as GameObject).GetComponent<UIAtlas>();
                    if (atlas != null)
                    {
                        Background_Sprite.atlas = atlas;
                    }
                }
            }

            Background_Sprite.spriteName = Background_Manager_SpriteName[managerGrade];
            Background_Sprite.MakePixelPerfect();

            ManagerCardName_Sprite.spriteName = ManagerCard_SpriteName[managerGrade];

            PlayerName_Label.transform.localPosition = new Vector3(0.0f, PlayerName_Label.transform.localPosition.y, PlayerName_Label.transform.localPosition.z);
            PlayerName_Label.text = manager.name;

            if (PlayerName_Label.text.Length < 5)
            {
                PlayerName_Label.transform.localScale = new Vector3(35.0f, 35.0f, 1.0f);
            }
            else if (PlayerName_Label.text.Length == 5)
            {
                PlayerName_Label.transform.localScale = new Vector3(30.0f, 35.0f, 1.0f);
            }
            else if (PlayerName_Label.text.Length == 6)
            {
                PlayerName_Label.transform.localScale = new Vector3(25.0f, 35.0f, 1.0f);
            }
            else if (PlayerName_Label.text.Length >= 7)
            {
                PlayerName_Label.transform.localScale = new Vector3(20.0f, 35.0f, 1.0f);
            }

            PlayerName_Label.color = new Color(1.0f, 1.0f, 1.0f);
            PlayerName_Label.effectStyle = UILabel.Effect.Shadow;
            PlayerName_Label.effectColor = new Color(0.0f, 0.0f, 0.0f);
            PlayerName_Label.effectDistance = new Vector2(1.0f, 1.0f);

            string faceAtlasPath = "Graphic/UI/DynamicLoad/DynamicFacePlayerAnimation/Player_Face_" + manager.card_image_name;
            // Drops the last two characters of the built path, just as the other manager builders
            // do with the path they look up.
            faceAtlasPath = faceAtlasPath.Substring(0, faceAtlasPath.Length - 2);

            UnityEngine.Object playerFaceAtlasPrefab = Resource.Load<GameObject>(faceAtlasPath);
            if (playerFaceAtlasPrefab != null)
            {
                UIAtlas playerFaceAtlas = (playerFaceAtlasPrefab as GameObject).GetComponent<UIAtlas>();
                if (playerFaceAtlas != null)
                {
                    PlayerFace_Sprite.atlas = playerFaceAtlas;
                    PlayerFace_Sprite.spriteName = manager.card_image_name;
                    PlayerFace_Sprite.MakePixelPerfect();


					PlayerFace_Sprite.transform.localPosition = new Vector3(2f, 21f, PlayerFace_Sprite.transform.localPosition.z);
                }
            }
        }
    }

    /// <summary>
    /// Scans collaboTeamTableMap for the first table whose playerCode list contains this index and
    /// returns its collaboIndex, or -1 if no table does. When an index appears in several tables,
    /// the map's order decides which one wins.
    /// </summary>
    int GetCollaborationPlayerIndex(int playerIndex)
    {
        int index = -1;

        foreach (KeyValuePair<int, object> item in GameManager.Instance.collaboTeamTableMap)
        {
            GameManager.CollaboTeamTable table = item.Value as GameManager.CollaboTeamTable;

            bool isTableFind = false;

            for (int i = 0; i < table.playerCode.Length; ++i)
            {
                if (playerIndex == table.playerCode[i])
                {
                    index = table.collaboIndex;
                    isTableFind = true;
                    break;
                }
            }

            if (isTableFind == true)
            {
                break;
            }
        }

        return index;
    }

    /// <summary>
    /// Same scan, but against each table's single managerCode; returns -1 when no table lists the
    /// manager.
    /// </summary>
    int GetCollaborationManagerIndex(int managerIndex)
    {
        int index = -1;

        foreach (KeyValuePair<int, object> item in GameManager.Instance.collaboTeamTableMap)
        {
            GameManager.CollaboTeamTable table = item.Value as GameManager.CollaboTeamTable;
            if (managerIndex == table.managerCode)
            {
                index = table.collaboIndex;
                break;
            }
        }

        return index;
    }

    /// <summary>
    /// Sends collaboration indexes 1 and 2 to their builders and returns true so the caller stops.
    /// -1 or any other index returns false, and the normal builder continues.
    /// </summary>
    bool CheckCollaborationPlayerCard(int playerIndex, int level, int condition, int uniformIndex, bool showEmoticon, float matchingPercent)
    {
        int collaborationIndex = GetCollaborationPlayerIndex(playerIndex);
        switch (collaborationIndex)
        {
            case 1:	// 몬스터트레인
				MakeCollaboPlayerCard_MonsterTrain(playerIndex, level, condition, showEmoticon, matchingPercent);
				return true;
			case 2: // 애니팡
				MakeCollaboPlayerCard_Ani(playerIndex, level, condition, showEmoticon, matchingPercent);
				return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Manager counterpart of CheckCollaborationPlayerCard, with the same index routing.
    /// </summary>
    bool CheckCollaborationManagerCard(int managerIndex)
    {
        int collaborationIndex = GetCollaborationManagerIndex(managerIndex);
        switch (collaborationIndex)
        {
            case 1:	// 몬스터트레인
				MakeCollaboManagerCard_MonsterTrain(managerIndex);
				return true;
            case 2: // 애니팡
				MakeCollaboManagerCard_Ani(managerIndex);
				return true;
			default:
                return false;
        }
    }
}
