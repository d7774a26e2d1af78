using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lineup view for one team: eleven player slots (0-10) and a manager slot (11), laid out by
/// formation, with cost, team power, chemistry lines, set-deck bonuses, speech bubbles and up to
/// five saved lineups. The ShowFor* entry points reuse the same view for other teams in popups.
/// </summary>
public class SelectionPlayer : MonoBehaviour
{
    /// <summary>
    /// Upper bound on chemistry lines drawn at once; UpdateOrganizationChart writes one sprite per
    /// distinct (slot, partner) pair and would index past the pool if a formation produced more
    /// than this.
    /// </summary>
    private const int MaxOrganizationLine = 24;
    /// <summary>
    /// Eleven players plus the manager; slot 11 is always the manager in every array sized by this.
    /// </summary>
    private const int MainPlayerMax = 12;
    public const string PREFAB_PATH = "Prefabs/SelectionPlayerRoot";
    /// <summary>
    /// Number of saved lineups; SavedPlayerDeckList, PlayerSavedID and PlayerSavedCode are sized by
    /// it and the slot arrows stop at index MaxPlayerDeckSlot - 1.
    /// </summary>
    private const int MaxPlayerDeckSlot = 5;

    public UIPanel Cost_Panel;

    public UIPanel FormationAndCost_Panel;

    public UIPanel GuideImage_Panel;

    public UIPanel OrganizationChart_Panel;

    public UIPanel OrganizationValue_Panel;

    public UIPanel PlayerCardRoot_Panel;

    public UIPanel[] PlayerCard_Panel;

    public UIPanel PositionMisMatchMessage_Panel;

    public UIPanel PlayerSpeechBubble_Panel;

    public UIPanel SetDeck_Panel;

    public UIPanel SetDeckAbility_Panel;

    public UIPanel TeamPower_Panel;

    public UIPanel BottomFormation_Panel;

    public UILabel Formation_Label;

    public UILabel Cost_Label;

    public UILabel MaxCost_Label;

    public UILabel TeamPowerLabel;

    public UILabel maskCountLabel;

    public UILabel uniformCountLabel;

    public UILabel shoesCountLabel;

    public UILabel PositionMisMatchMessage_Label;

    public UILabel OrganizationValuePlayerPower_Label;

    public UILabel OrganizationValuePower_Label;

    public UILabel PlayerSpeechBubble_Label;

    public UILabel GuidePlayerPower_Label;

    public UILabel GuideTeamOrganization_Label;

    public UILabel GuideTeamPower_Label;

    public UILabel SetDeckAbility_Label;

    public UILabel BottomFormation_Label;

    public UISprite SelectBoader_Sprite;

    public UISprite maskCountSprite;

    public UISprite uniformCountSprite;

    public UISprite shoesCountSprite;

    public UISprite ManagerBackground_Sprite;

    public UISprite CostBackground_Sprite;

    public UISprite[] OrganizPoint_Sprite;

    public UISprite OrganizLineOriginal_Sprite;

    public UISprite[] OrganizLine_Sprite;

    public UISprite OrganizationChartBackground_Sprite;

    public UISprite GuideImage_Sprite;

    public UISprite SetDeckAbilityManagerGrade_Sprite;

    public UISprite SetDeckBackground_Sprite;

    public UILabel SetDeckName_Label;

    public GameObject noticeIconParentObj;

    public UIButton OrganizationChart_Button;

    public UIButton Question_Button;

    public float TotalPlayerPower;

    public float TeamPower;

    public CardBaseGlobal[] PlayerCard;

    public GameObject TeamPower_Panel_EF;

    public GameObject TeamPower_Panel_1000_EF;

    private GameObject SetDeck_ManagerGrade_EF;

    private bool OrganizationOnOff;

    public bool bCostOver;

    /// <summary>
    /// Table codes per slot, kept parallel to PlayerCardID; the ShowFor* popups fill only this
    /// array because they show cards the user does not own.
    /// </summary>
    public int[] PlayerCardCode;

    /// <summary>
    /// Per saved lineup and per slot, the table codes last loaded or applied; ApplyUndo restores
    /// from here.
    /// </summary>
    public int[,] PlayerSavedCode;

    private long PositionMissMatchButtonDownCardID;

    public UILabel[] SetDeckAbilityName_Label = new UILabel[7];

    public UILabel[] SetDeckAbilityInfo_Label = new UILabel[7];

    private Color costBaseColor = Color.white;

    /// <summary>
    /// When true, Update stops cycling speech bubbles; it is also flipped by the chart button and
    /// by ShowSpeech.
    /// </summary>
    private bool bShut_the_fuck_up = true;

    /// <summary>
    /// Owned-card ids per slot (index 11 = manager); 0 means an empty slot, which
    /// UpdateTotalTeamPower treats as "do not compute".
    /// </summary>
    public long[] PlayerCardID;

    /// <summary>
    /// Saved ids per lineup and slot, the undo baseline for the current lineup.
    /// </summary>
    public long[,] PlayerSavedID;

    /// <summary>
    /// One flag per slot, so it must stay MainPlayerMax long.
    /// </summary>
    private bool[] PlayAlphaEffectyCardIndex = new bool[12];

    /// <summary>
    /// -1 means no card picked; a second tap on the lineup fills SecondSelectedCardIndex only while
    /// this is already set.
    /// </summary>
    private int FirstSelectedCardIndex = -1;

    private int SecondSelectedCardIndex = -1;

    private float SpeechRepeatTime = 3f;

    /// <summary>
    /// Starts just past SpeechRepeatTime so the first Update after speech is enabled shows a bubble
    /// at once instead of waiting three seconds.
    /// </summary>
    private float SpeechRepeatElapsedTime = 3.1f;

    public float OrganizationValue = 30f;

    /// <summary>
    /// Holds up to eleven slot indices matching the tapped position and its neighbour position; -1
    /// marks unused entries.
    /// </summary>
    private int[] CompleteRecommendPlayerPositionIndex = new int[11];

    /// <summary>
    /// Index 0 is the plain set-deck value colour, 1 the manager bonus colour, 2 the default name
    /// colour; ShowSetDeckAbilityInfo relies on this order.
    /// </summary>
    private Color32[] abilityColor = new Color32[] { new Color32(5, 233, 253, 255), new Color32(252, 249, 42, 255), new Color32(255, 255, 255, 255) };

    public long SelectPlayerID_for_SpecialLeague;

    public bool bOrganizationButtonVisible;

    public string[] SlotPosition;

    public UILabel BallCount_Label;

    public UILabel ShoesCount_Label;

    public UILabel UniformCount_Label;

    public GameObject[] hideObjets = new GameObject[6];

    private GameObject SetDeckBackground_Nation_EF;

    private GameObject SetDeckBackground_Club_EF;

    private GameObject SetDeckBackground_Premium_EF;

    public UIButtonMessage tacticsBtn;

    public int SetCode;

    public float PrevTeamPower;

    private int OrganizationChartButtonDownCount_DevFunc = 0;

    public int CurrentPlayerDeckSlotIndex;

    public UIPanel PlayerDeckSlotChangeButton_Panel;

    public UIPanel DeactiveDeckSlot_Panel;

    public UIPanel[] DeactivePlayerCard_Panel;

    public UIButton PlayerDeckSlotLeft_Button;

    public UIButton PlayerDeckSlotRight_Button;

    public UIButton UsePlayerDeckSlot_Button;

    public UIPanel PlayerDeckSlotName_Panel;

    public UIPanel PlayerDeckSlotNameChangePopup_Panel;

    public UILabel PlayerDeckSlotNumber_Label;

    public UILabel PlayerDeckSlotName_Label;

    public UIPanel NewDeckSlotActiveNotice_Panel;

    public UISprite NumberText_Sprite;

    public UISprite PlayerDeckSlotNameInput_Background;

    public UIInput PlayerDeckSlotName_Input;

    private string NewMultiDeckName = string.Empty;

    public UIPanel ActiveDeckEffect_Panel;

    public UIPanel ActiveDeckBorder_Panel;

    public UIPanel UsePlayerDeckSlotSprite_Panel;

    /// <summary>
    /// Fixed five lineups by twelve slots.
    /// </summary>
    private long[,] SavedPlayerDeckList = new long[MaxPlayerDeckSlot, 12];

    /// <summary>
    /// True while the view shows the locked slot after the last unlocked lineup; both the left and
    /// right arrows branch on it.
    /// </summary>
    private bool bPrevDeckIsDeactive;

    public Animator PlayerCardRootMoveAnim;

    public RuntimeAnimatorController PlayerCardRootMoveRAC;

    private GameObject UsePlayerDeckSlot_Button_EF;

    public RuntimeAnimatorController ActiveDeckEffectRAC01;

    public RuntimeAnimatorController ActiveDeckEffectRAC02;

    public Animator ActiveDeckEffectAnim_Panel01;

    public Animator ActiveDeckEffectAnim_Panel02;

    /// <summary>
    /// Cash shown in the unlock popup, kept only so the success callback can log the amount that
    /// was asked for.
    /// </summary>
    private int NeedCashForLog;

    /// <summary>
    /// Creates the twelve card objects once, one under each slot panel. Initialize and the
    /// organization sprites need PlayerCard and Cost_Label set up first, so this order must stay.
    /// </summary>
    private void Awake()
    {
        this.PlayerCard = new CardBaseGlobal[12];
        GameObject cardPrefab = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
        for (int i = 0; i < 12; i++)
        {
            GameObject cardObject = UnityEngine.Object.Instantiate(cardPrefab) as GameObject;
            cardObject.name = "PlayerCard_" + i.ToString();
            Transform cardTransform = cardObject.transform;
            cardTransform.parent = this.PlayerCard_Panel[i].transform;
            // Cards are built at full size in the prefab and shrunk to fit a slot.
            cardTransform.localScale = new Vector3(0.44f, 0.44f, 1f);
            cardTransform.localRotation = Quaternion.identity;
            cardTransform.localPosition = Vector3.zero;
            this.PlayerCard[i] = cardObject.GetComponent<CardBaseGlobal>();
            this.PlayAlphaEffectyCardIndex[i] = false;
        }
        // Remembers the label's designer colour so UpdateTotalCost can restore it after turning it
        // red for over-cost.
        this.costBaseColor = this.Cost_Label.color;
        this.InitializeOrganizationSprite();
        this.Initialize();

        // Cost and tactics only matter when editing your own team; every other scene shows the
        // view read-only.
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            Cost_Label.gameObject.SetActive(true);
            MaxCost_Label.gameObject.SetActive(true);
            tacticsBtn.gameObject.SetActive(true);
        }
        else
        {
            Cost_Label.gameObject.SetActive(false);
            MaxCost_Label.gameObject.SetActive(false);

            if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.BATTLE_LEAGUE ||
                GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SINGLE_LEAGUE ||
                GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.MAIN_LOBBY ||
                GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SPECIAL_MODE_1 ||
                GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.BATTLE_GAME ||
                GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.WORLDCUP_MODE ||
                GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SUPERCUP_LEAGUE ||
                GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.GOLDENGOAL_BATTLE_LOBBY ||
                GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SINGLE_GAME ||
                GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.CUP_MODE_LIST ||
                GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.CUP_GAME)
            {
                Question_Button.gameObject.SetActive(false);
            }
            else
            {
                Question_Button.gameObject.SetActive(true);
            }

            tacticsBtn.gameObject.SetActive(false);

        }

        // Routes tactics button messages to the tactics singleton, which must already exist when
        // this Awake runs.
        this.tacticsBtn.target = TacticsManager.Instance.gameObject;
    }

    /// <summary>
    /// Every SpeechRepeatTime seconds (3s), while speech is enabled, shows a new random bubble.
    /// </summary>
    private void Update()
    {
        if (!this.bShut_the_fuck_up)
        {
            this.SpeechRepeatElapsedTime += Time.deltaTime;
            if (this.SpeechRepeatElapsedTime > this.SpeechRepeatTime)
            {
                this.SpeechRepeatElapsedTime = 0f;
                this.UpdateSpeechData();
            }
        }
    }

    /// <summary>
    /// Shows one set-deck background effect and hides the other two. type 1 = nation set, 2 = club
    /// set, 6 = grade set; any other type with bShow leaves everything unchanged. Each effect is
    /// instantiated on first use and then reused.
    /// </summary>
    private void ShowSClassSetDeckEffect(bool bShow, int type = 0)
    {
        if (bShow == true)
        {
            if (type == 1)
            {
                if (this.SetDeckBackground_Nation_EF == null)
                {
                    GameObject original = Resource.Load<GameObject>("Graphic/Effect/Prefab/SetDeckBackground_A01_EF");
                    if (null != original)
                    {
                        this.SetDeckBackground_Nation_EF = (UnityEngine.Object.Instantiate(original) as GameObject);
                        this.SetDeckBackground_Nation_EF.transform.parent = this.gameObject.transform;
                        this.SetDeckBackground_Nation_EF.transform.localScale = Vector3.one;
                        this.SetDeckBackground_Nation_EF.transform.localPosition = new Vector3(265f, 380f, 0f);
                    }
                }
                // If the prefab failed to load the field is still null here and SetActive throws.
                this.SetDeckBackground_Nation_EF.SetActive(true);
                if (this.SetDeckBackground_Club_EF != null)
                {
                    this.SetDeckBackground_Club_EF.SetActive(false);
                }
                if (this.SetDeckBackground_Premium_EF != null)
                {
                    this.SetDeckBackground_Premium_EF.SetActive(false);
                }
            }
            else if (type == 2)
            {
                if (this.SetDeckBackground_Club_EF == null)
                {
                    GameObject original = Resource.Load<GameObject>("Graphic/Effect/Prefab/SetDeckBackground_B01_EF");
                    if (null != original)
                    {
                        this.SetDeckBackground_Club_EF = (UnityEngine.Object.Instantiate(original) as GameObject);
                        this.SetDeckBackground_Club_EF.transform.parent = this.gameObject.transform;
                        this.SetDeckBackground_Club_EF.transform.localScale = Vector3.one;
                        this.SetDeckBackground_Club_EF.transform.localPosition = new Vector3(265f, 380f, 0f);
                    }
                }
                this.SetDeckBackground_Club_EF.SetActive(true);
                if (this.SetDeckBackground_Nation_EF != null)
                {
                    this.SetDeckBackground_Nation_EF.SetActive(false);
                }
                if (this.SetDeckBackground_Premium_EF != null)
                {
                    this.SetDeckBackground_Premium_EF.SetActive(false);
                }
            }
            else if (type == 6)
            {
                if (this.SetDeckBackground_Premium_EF == null)
                {
                    GameObject original = Resource.Load<GameObject>("Graphic/Effect/Prefab/SetDeckBackground_C01_EF");
                    if (null != original)
                    {
                        this.SetDeckBackground_Premium_EF = (UnityEngine.Object.Instantiate(original) as GameObject);
                        this.SetDeckBackground_Premium_EF.transform.parent = this.gameObject.transform;
                        this.SetDeckBackground_Premium_EF.transform.localScale = Vector3.one;
                        this.SetDeckBackground_Premium_EF.transform.localPosition = new Vector3(265f, 380f, 0f);
                    }
                }
                this.SetDeckBackground_Premium_EF.SetActive(true);
                if (this.SetDeckBackground_Nation_EF != null)
                {
                    this.SetDeckBackground_Nation_EF.SetActive(false);
                }
                if (this.SetDeckBackground_Club_EF != null)
                {
                    this.SetDeckBackground_Club_EF.SetActive(false);
                }
            }
        }
        else
        {
            if (this.SetDeckBackground_Nation_EF != null)
            {
                this.SetDeckBackground_Nation_EF.SetActive(false);
            }
            if (this.SetDeckBackground_Club_EF != null)
            {
                this.SetDeckBackground_Club_EF.SetActive(false);
            }
            if (this.SetDeckBackground_Premium_EF != null)
            {
                this.SetDeckBackground_Premium_EF.SetActive(false);
            }
        }
    }

    public void ShowNoticeIconPanel(bool bShow)
    {
        noticeIconParentObj.SetActive(bShow);
    }

    public void ShowTeamPowerPanel(bool bShow)
    {
        TeamPower_Panel.gameObject.SetActive(bShow);
    }

    public void ShowQuestionButton(bool bShow)
    {
        Question_Button.gameObject.SetActive(bShow);
    }

    public void ShowHideObjects(bool bShow)
    {
        for (int i = 0; i < hideObjets.Length; ++i)
        {
            if (null != hideObjets[i])
            {
                hideObjets[i].SetActive(bShow);
            }
        }
    }

    public void ShowAllCard(bool bShow)
    {
        for (int i = 0; i < PlayerCard.Length; ++i)
        {
            PlayerCard[i].gameObject.SetActive(bShow);
        }
    }

    public void ShowSetDeck(bool bShow)
    {
        SetDeck_Panel.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// Read-only view of a table-defined team. Slots 0-10 get position-match emotions from the
    /// formation table; the manager card has none.
    /// </summary>
    public void ShowForWorldcupPopup(GameManager.WorldcupTeamTable teamInfo, int teamPower)
    {
        ShowHideObjects(true);
        // Replaces the array, so codes of the user's own lineup are lost until Initialize or a
        // lineup change refills it.
        PlayerCardCode = new int[12];
        MakeCardsForWorldcupPopup(teamInfo);

        int formation = teamInfo.formation;
        SetPlayerCardOnPositionForBattleLeaguePopup(formation);
        string formationStr = formation.ToString();
        // Turns a formation number into dash form, one digit per line: 4231 -> "4-2-3-1".
        Formation_Label.text = formationStr.Substring(0, 1);
        for (int i = 1; i < formationStr.Length; i++)
            Formation_Label.text += "-" + formationStr.Substring(i, 1);

        Cost_Label.gameObject.SetActive(true);
        MaxCost_Label.gameObject.SetActive(false);

        //포메이션 데이타
        string[] positionStr = new string[11];
        for (int i = 0; i < 11; i++)
        {
            positionStr[i] = string.Empty;
        }
        int idx = 0;
        // Collects the position name for each of the eleven slots of this formation. positionStr
        // is sized 11, so a table listing a playerIndex of 11 or more throws here.
        foreach (KeyValuePair<int, object> kvp in GameManager.Instance.formationMap)
        {
            GameManager.Formation formationTable = kvp.Value as GameManager.Formation;
            if (idx > 11)
                break;
            if (formationTable.formation == formation)
            {
                positionStr[formationTable.playerIndex] = formationTable.position;
                idx++;
            }
        }

        //연습챠트‥.
        int cost = 0;

        // Sums table cost; an unknown code adds nothing to cost, but the next line still reads its
        // position and throws on null.
        for (int i = 0; i < 11; ++i)
        {
            GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable(teamInfo.playerCode[i]);
            if (playerCard != null)
                cost += playerCard.cost;

            float positionMatching = TeamManagingMain.CalcPositionMatching(playerCard.position, positionStr[i]);
            //포메이션 연습챠트 끝
            PlayerCard[i].ChangePositinMatchingEmotionSprite(positionMatching);
        }

        Cost_Label.text = cost.ToString();

        this.UpdateItemCount(-1);
        ShowNoticeIconPanel(false);
        TeamPowerLabel.text = teamPower.ToString();

        UpdateSetDeck(teamInfo.setDeckCode);

        //매니저 세트 효과
        UpdateSetDeckAvilityAndBottomFormation_forOtherScene(teamInfo.setDeckCode, teamInfo.managerCode, teamInfo.formation);
    }

    /// <summary>
    /// Like the world-cup view but shows no cost, formation or set deck.
    /// </summary>
    public void ShowForCollaboPopup(GameManager.CollaboTeamTable teamInfo, int teamPower)
    {
        ShowHideObjects(true);
        PlayerCardCode = new int[MainPlayerMax];
        MakeCardsForCollaboPopup(teamInfo);
        int formation = teamInfo.formation;
        SetPlayerCardOnPositionForBattleLeaguePopup(formation);
        //포메이션 데이타
        string[] positionStr = new string[11];
        for (int i = 0; i < 11; i++)
        {
            positionStr[i] = string.Empty;
        }
        int idx = 0;
        foreach (KeyValuePair<int, object> kvp in GameManager.Instance.formationMap)
        {
            GameManager.Formation formationTable = kvp.Value as GameManager.Formation;
            if (idx > 11)
                break;
            if (formationTable.formation == formation)
            {
                positionStr[formationTable.playerIndex] = formationTable.position;
                idx++;
            }
        }

        //연습챠트‥.
        int cost = 0;

        for (int i = 0; i < 11; ++i)
        {
            GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable(teamInfo.playerCode[i]);
            if (playerCard != null)
                cost += playerCard.cost;

            float positionMatching = TeamManagingMain.CalcPositionMatching(playerCard.position, positionStr[i]);
            //포메이션 연습챠트 끝
            PlayerCard[i].ChangePositinMatchingEmotionSprite(positionMatching);
        }



        TeamPowerLabel.text = teamPower.ToString();

        ShowSetDeck(false);
        ShowFormation(false);
        ShowNoticeIconPanel(false);
    }

    /// <summary>
    /// Opponent view for battle league: the formation comes from the manager card, formation_1 for
    /// index 0 and formation_2 otherwise, and stays 0 with no manager.
    /// </summary>
    public void ShowForBattleLeaguePopup(GameManager.BattleTeamCacheInfo teamInfo, int teamPower)
    {
        ShowHideObjects(true);
        PlayerCardCode = new int[MainPlayerMax];
        MakeCardsForBattleLeaguePopup(teamInfo);

        int formation = 0;
        GameManager.ManagerCardTable managerCard = GameManager.Instance.GetManagerTableData(teamInfo.managerCardCode);
        if (managerCard != null)
        {
            formation = teamInfo.managerFormationIndex == 0 ? managerCard.formation_1 : managerCard.formation_2;
        }
        SetPlayerCardOnPositionForBattleLeaguePopup(formation);
        string formationStr = formation.ToString();
        Formation_Label.text = formationStr.Substring(0, 1);
        for (int i = 1; i < formationStr.Length; i++)
            Formation_Label.text += "-" + formationStr.Substring(i, 1);

        Cost_Label.gameObject.SetActive(true);
        MaxCost_Label.gameObject.SetActive(false);

        //포메이션 데이타
        string[] positionStr = new string[11];
        for (int i = 0; i < 11; i++)
        {
            positionStr[i] = string.Empty;
        }
        int idx = 0;
        foreach (KeyValuePair<int, object> kvp in GameManager.Instance.formationMap)
        {
            GameManager.Formation formationTable = kvp.Value as GameManager.Formation;
            if (idx > 11)
                break;
            if (formationTable.formation == formation)
            {
                positionStr[formationTable.playerIndex] = formationTable.position;
                idx++;
            }
        }

        //연습챠트‥.
        int cost = 0;

        for (int i = 0; i < 11; ++i)
        {
            GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable(teamInfo.playerCardCode[i]);
            if (playerCard != null)
                cost += playerCard.cost;

            float positionMatching = TeamManagingMain.CalcPositionMatching(playerCard.position, positionStr[i]);
            //포메이션 연습챠트 끝
            PlayerCard[i].ChangePositinMatchingEmotionSprite(positionMatching);
        }

        Cost_Label.text = cost.ToString();
        this.UpdateItemCount(-1);
        ShowNoticeIconPanel(false);
        TeamPowerLabel.text = teamPower.ToString();

        UpdateSetDeck(teamInfo.setDeckCode);

        //매니저 세트 효과
        UpdateSetDeckAvilityAndBottomFormation_forOtherScene(teamInfo.setDeckCode, teamInfo.managerCardCode, formation);
    }

    /// <summary>
    /// Shows either side of the current match from the in-game card lists. myTeamInfo picks which
    /// set of GameManager fields supplies the cards, formation, manager, items and balance.
    /// </summary>
    public void ShowForInGameTeam(bool myTeamInfo)
    {
        ShowHideObjects(true);
        PlayerCardCode = new int[MainPlayerMax];

        GameManager.PlayerInfo[] cardInfos = null;
        int formation = 0;
        int managerCardCode = 0;
        int managerSkillCount = 0;
        if (myTeamInfo)
        {
            formation = GameManager.Instance.myTeamFormation.v;
            cardInfos = GameManager.Instance.gamePlayMyTeamCardList;
            GameManager.ManagerInfo managerInfo = GameManager.Instance.GetDeckManagerCardInfo();
            if (managerInfo != null)
            {
                managerCardCode = managerInfo.tableOriginCardInfo.index;
                managerSkillCount = managerInfo.activeSkillCount;
            }
        }
        else
        {
            formation = GameManager.Instance.enemyTeamFormation.v;
            cardInfos = GameManager.Instance.gamePlayEnemyTeamCardList;
            managerCardCode = GameManager.Instance.enemyTeamManagerIndex.v;
            managerSkillCount = GameManager.Instance.enemyTeamManagerActiveSkill.v;
        }

        MakeCardsForInGameTeam(myTeamInfo, managerCardCode);

        SetPlayerCardOnPositionForBattleLeaguePopup(formation);
        string formationStr = formation.ToString();
        Formation_Label.text = formationStr.Substring(0, 1);
        for (int i = 1; i < formationStr.Length; i++)
            Formation_Label.text += "-" + formationStr.Substring(i, 1);

        Cost_Label.gameObject.SetActive(true);
        MaxCost_Label.gameObject.SetActive(false);

        //포메이션 데이타
        string[] positionStr = new string[11];
        for (int i = 0; i < 11; i++)
        {
            positionStr[i] = string.Empty;
        }
        int idx = 0;
        foreach (KeyValuePair<int, object> kvp in GameManager.Instance.formationMap)
        {
            GameManager.Formation formationTable = kvp.Value as GameManager.Formation;
            if (idx > 11)
                break;
            if (formationTable.formation == formation)
            {
                positionStr[formationTable.playerIndex] = formationTable.position;
                idx++;
            }
        }

        //연습챠트‥.
        int cost = 0;

        for (int i = 0; i < 11; ++i)
        {
            GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable(cardInfos[i].tableOriginCardInfo.index);
            if (playerCard != null)
                cost += playerCard.cost;

            float positionMatching = TeamManagingMain.CalcPositionMatching(playerCard.position, positionStr[i]);
            //포메이션 연습챠트 끝
            PlayerCard[i].ChangePositinMatchingEmotionSprite(positionMatching);
        }

        Cost_Label.text = cost.ToString();
        this.UpdateItemCount(-1);
        ShowNoticeIconPanel(false);

        GameManager gm = GameManager.Instance;

        if (myTeamInfo)
        {
            // Own team uses a fixed balance of 1; the enemy side uses its own balance value.
            TeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayMyTeamCardList, gm.myTeamFormation.v, managerCardCode, managerSkillCount, gm.myTeamUniformIndex.v, gm.myTeamShoesItemIndex.v, gm.myMaskDeckCode.v, gm.myMaskDeckLevel.v, gm.mySetDeckIndex.v, 1f).ToString();
            UpdateSetDeck(GameManager.Instance.mySetDeckIndex.v);
            //매니저 세트 효과
            UpdateSetDeckAvilityAndBottomFormation_forOtherScene(GameManager.Instance.mySetDeckIndex.v, managerCardCode, formation);

            // The same two sprites are reused for both sides and only change name, so these
            // objects must exist in the scene under these exact names.
            Transform trnsf = GameObject.Find("24_Popup_Battle_icon_power_you").transform;
            trnsf.GetComponent<UISprite>().spriteName = "Popup_icon_power_me";

            Transform trnsf2 = GameObject.Find("22_Popup_Battle_img_border_power_you").transform;
            trnsf2.GetComponent<UISprite>().spriteName = "Popup_img_border_power_me";
        }
        else
        {
            TeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayEnemyTeamCardList, gm.enemyTeamFormation.v, managerCardCode, managerSkillCount, gm.enemyTeamUniformIndex.v, gm.enemyTeamShoesItemIndex.v, gm.enemyTeamMaskItemIndex.v, gm.enemyTeamMaskLevel.v, gm.enemyTeamSetDeckIndex.v, gm.enemyTeamBalance.v).ToString();
            UpdateSetDeck(GameManager.Instance.enemyTeamSetDeckIndex.v);
            //매니저 세트 효과
            UpdateSetDeckAvilityAndBottomFormation_forOtherScene(GameManager.Instance.enemyTeamSetDeckIndex.v, managerCardCode, formation);

            Transform trnsf = GameObject.Find("24_Popup_Battle_icon_power_you").transform;
            trnsf.GetComponent<UISprite>().spriteName = "Popup_icon_power_you";

            Transform trnsf2 = GameObject.Find("22_Popup_Battle_img_border_power_you").transform;
            trnsf2.GetComponent<UISprite>().spriteName = "Popup_img_border_power_you";
        }
    }
    /// <summary>
    /// Three or more digits get a narrower font scale so the number fits: 99 stays 32 wide, 100
    /// drops to 28.
    /// </summary>
    private void SetCostLabel(int cost)
    {
        Cost_Label.text = cost.ToString();

        if (3 <= Cost_Label.text.Length)
            Cost_Label.transform.localScale = new Vector3(28, 32, 1);
        else
            Cost_Label.transform.localScale = new Vector3(32, 32, 1);

    }
    /// <summary>
    /// Shows the limit in brackets, e.g. 120 -&gt; "(120)", with a narrower scale from three digits
    /// up.
    /// </summary>
    private void SetMaxCostLabel()
    {
        MaxCost_Label.text = GameManager.Instance.myLimitCost.v.ToString();
        if (3 <= MaxCost_Label.text.Length)
            MaxCost_Label.transform.localScale = new Vector3(15, 18, 1);
        else
            MaxCost_Label.transform.localScale = new Vector3(18, 18, 1);
        MaxCost_Label.text = "(" + MaxCost_Label.text + ")";
    }


    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        if (TeamPower_Panel_EF == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/TeamPower_Panel_EF");
            TeamPower_Panel_EF = Instantiate(prefab) as GameObject;
            TeamPower_Panel_EF.transform.parent = TeamPower_Panel.gameObject.transform;
            TeamPower_Panel_EF.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            TeamPower_Panel_EF.transform.localPosition = Vector3.zero;
            TeamPower_Panel_EF.SetActive(false);
        }

        if (SetDeck_ManagerGrade_EF == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/SetDeck_ManagerGrade_EF");
            SetDeck_ManagerGrade_EF = Instantiate(prefab) as GameObject;
            SetDeck_ManagerGrade_EF.transform.parent = this.gameObject.transform;
            SetDeck_ManagerGrade_EF.transform.localScale = Vector3.one;
            SetDeck_ManagerGrade_EF.transform.localPosition = new Vector3(-135f, 0f, 1f);
            SetDeck_ManagerGrade_EF.SetActive(false);
        }

        int formation = 0;
        // Index 11 of a lineup is the manager card.
        long managerCardId = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[GameManager.Instance.ActiveTeamCardDeckIndex - 1].PlayerCardID[11];
        int teamStyle = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[GameManager.Instance.ActiveTeamCardDeckIndex - 1].nFormationIndex;
        //메니져 카드에 해당하는 포메이션지정

        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(managerCardId);
        if (managerInfo != null)
        {
            int managerCardCode = managerInfo.tableOriginCardInfo.index;
            GameManager.ManagerCardTable tableData = GameManager.Instance.GetManagerTableData(managerCardCode);
            // Formation index 0 uses the manager's first formation, 1 the second; any other value
            // leaves formation 0, and SetPlayerCardOnPosition then chooses from
            // myManagerDeckFormationIndex.
            if (teamStyle == 0)
            {
                formation = tableData.formation_1;
            }
            else if (teamStyle == 1)
            {
                formation = tableData.formation_2;
            }
            SetSlotPositionData(formation);
        }
        // Fresh arrays: any earlier contents are discarded, and InitializeMyPlayerCards must run
        // afterwards to fill them.
        PlayerCardID = new long[MainPlayerMax];
        PlayerCardCode = new int[MainPlayerMax];
        PlayerSavedID = new long[MaxPlayerDeckSlot, MainPlayerMax];
        PlayerSavedCode = new int[MaxPlayerDeckSlot, MainPlayerMax];
        SetPlayerCardOnPosition(formation);
        if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING)
        {
            bShut_the_fuck_up = true;
            ShowOrganizationButton(false);
            ShowOrganizationValue(false);
            ShowOrganizationChart(false);
            ShowCostPanel(false);
            FormationAndCost_Panel.gameObject.SetActive(false);
            PlayerSpeechBubble_Panel.gameObject.SetActive(false);
            PlayerDeckSlotChangeButton_Panel.gameObject.SetActive(false);
            UsePlayerDeckSlotSprite_Panel.gameObject.SetActive(false);
            UsePlayerDeckSlot_Button.gameObject.SetActive(false);
            PlayerDeckSlotName_Panel.gameObject.SetActive(false);
        }
        else
        {
            bShut_the_fuck_up = false;
            ShowOrganizationButton(true);
            // Shown, then set again from OrganizationOnOff below; the later call decides.
            ShowOrganizationValue(true);
            ShowOrganizationChart(OrganizationOnOff);
            ShowCostPanel(OrganizationOnOff);
            ShowOrganizationValue(OrganizationOnOff);
            FormationAndCost_Panel.gameObject.SetActive(true);
            BottomFormation_Panel.gameObject.SetActive(false);
            PlayerSpeechBubble_Panel.gameObject.SetActive(true);
            this.UpdateItemCount(-1);
            Formation_Label.text = this.GetFormationString(GameManager.Instance.myTeamFormation.v);
            if (TeamManagingMain.Instance.bMultiSetFunctionActive == true)
            {
                PlayerDeckSlotName_Panel.gameObject.SetActive(true);
                UsePlayerDeckSlot_Button.gameObject.SetActive(true);
                PlayerDeckSlotChangeButton_Panel.gameObject.SetActive(true);
                UsePlayerDeckSlotSprite_Panel.gameObject.SetActive(true);
            }
            else
            {
                PlayerDeckSlotName_Panel.gameObject.SetActive(false);
                UsePlayerDeckSlot_Button.gameObject.SetActive(false);
                PlayerDeckSlotChangeButton_Panel.gameObject.SetActive(false);
                UsePlayerDeckSlotSprite_Panel.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Uses the user's own saved set deck and formation with the manager code currently in slot 11.
    /// </summary>
    public void UpdateSetDeckAvilityAndBottomFormation_forOtherScene()
    {
        UpdateSetDeckAvilityAndBottomFormation_forOtherScene((int)GameManager.Instance.mySetDeckIndex, PlayerCardCode[11], GameManager.Instance.myTeamFormation.v);
    }

    /// <summary>
    /// Fills the seven set-deck stat rows. When the manager's club or nation matches the set, the
    /// manager's bonus table is added to each stat and rows with a non-zero bonus use the bonus
    /// colour. SetCode is cleared first because ManagerSetCode only writes it on a match.
    /// </summary>
    public void UpdateSetDeckAvilityAndBottomFormation_forOtherScene(int setdeckCode, int managerCardCode, int formation)
    {
        this.SetCode = 0;
        UpdateSetDeck(setdeckCode);
        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckCode);
        ManagerSetCode(managerCardCode, setdeckCode);
        GameManager.SetDeckTable teamTable = GameManager.Instance.GetSetCodeTeamData(SetCode);
        if (setDeckTable != null)
        {
            if (teamTable != null)
            {
                ShowSetDeckAbilityInfo(0, true, (setDeckTable.stamina_ability + teamTable.stamina_ability).ToString(), AbilityAdd(teamTable.stamina_ability));
                ShowSetDeckAbilityInfo(1, true, (setDeckTable.shoot_ability + teamTable.shoot_ability).ToString(), AbilityAdd(teamTable.shoot_ability));
                ShowSetDeckAbilityInfo(2, true, (setDeckTable.dribble_ability + teamTable.dribble_ability).ToString(), AbilityAdd(teamTable.dribble_ability));
                ShowSetDeckAbilityInfo(3, true, (setDeckTable.passing_ability + teamTable.passing_ability).ToString(), AbilityAdd(teamTable.passing_ability));
                ShowSetDeckAbilityInfo(4, true, (setDeckTable.defensive_ability + teamTable.defensive_ability).ToString(), AbilityAdd(teamTable.defensive_ability));
                ShowSetDeckAbilityInfo(5, true, (setDeckTable.speed_ability + teamTable.speed_ability).ToString(), AbilityAdd(teamTable.speed_ability));
                ShowSetDeckAbilityInfo(6, true, (setDeckTable.catch_ability + teamTable.catch_ability).ToString(), AbilityAdd(teamTable.catch_ability));
            }
            else
            {
                ShowSetDeckAbilityInfo(0, true, (setDeckTable.stamina_ability).ToString(), false);
                ShowSetDeckAbilityInfo(1, true, (setDeckTable.shoot_ability).ToString(), false);
                ShowSetDeckAbilityInfo(2, true, (setDeckTable.dribble_ability).ToString(), false);
                ShowSetDeckAbilityInfo(3, true, (setDeckTable.passing_ability).ToString(), false);
                ShowSetDeckAbilityInfo(4, true, (setDeckTable.defensive_ability).ToString(), false);
                ShowSetDeckAbilityInfo(5, true, (setDeckTable.speed_ability).ToString(), false);
                ShowSetDeckAbilityInfo(6, true, (setDeckTable.catch_ability).ToString(), false);
            }
        }


        UpdateManagerSetDeckByCode(managerCardCode, setdeckCode);

        // Battle league and cup list keep the top formation panel; other scenes show the formation
        // at the bottom instead.
        if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.BATTLE_LEAGUE && GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.CUP_MODE_LIST)
        {
            BottomFormation_Panel.gameObject.SetActive(true);
            BottomFormation_Label.text = GetFormationString(formation);
            FormationAndCost_Panel.gameObject.SetActive(false);
        }
        else
        {
            BottomFormation_Panel.gameObject.SetActive(false);
            FormationAndCost_Panel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the active set deck's effect text, only in team managing and only while tab 2 is open;
    /// elsewhere the panel is hidden. The first active entry in AllSetDeckMap wins.
    /// </summary>
    public void UpdateSelectionPlayerPanel_ActiveSetDeckData()
    {
        if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING)
        {
            return;
        }
        if (TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex != 2)
        {
            this.ShowSetDeckAbility(false);
            return;
        }
        bool bActive = false;
        foreach (KeyValuePair<int, SetDeckManager.SetDeckData> kvp in SetDeckManager.Instance.AllSetDeckMap)
        {
            if (kvp.Value.bActive == true)
            {
                GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(kvp.Key);
                if (setDeckTable != null)
                {
                    this.ShowSetDeckAbility(true, setDeckTable.set_effect_explain);
                    bActive = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Show-all-nation takes priority over show-all-club, then the sort type. Hiding also resets
    /// both sort codes to 0.
    /// </summary>
    public void ShowEmblem(bool bShow)
    {
        if (bShow == true)
        {
            // 국가방출 모든 국가의 엠블럼을 보여줌
            if (GameManager.Instance.bTeamManagingShowAllNationEmblem == true)
            {
                GameManager.Instance.TeamManagingSortNationCode = 0;
                ShowNationEmblem(true, 0);
            }
            else if (GameManager.Instance.bTeamManagingShowAllClubEmblem == true)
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
            ShowNationEmblem(false, -1);
            ShowClubEmblem(false, -1);
            ShowMaxGradeEmblem(false);
            GameManager.Instance.TeamManagingSortNationCode = 0;
            GameManager.Instance.TeamManagingSortClubCode = 0;
        }
    }

    /// <summary>
    /// num selects one of the seven rows (0 stamina to 6 catch); the text always gets a leading
    /// "+". The panel and the chart button take turns for the same screen area.
    /// </summary>
    public void ShowSetDeckAbilityInfo(int num, bool bShow, string strAbility = "", bool bmanager = false)
    {
        if (bShow)
        {

            this.SetDeckAbilityInfo_Label [num].text = "+" + strAbility;
            if (bmanager == true)
            {
                SetDeckAbilityName_Label [num].color  = abilityColor [1];
                SetDeckAbilityInfo_Label [num].color  = abilityColor [1];
            }
            else
            {
                SetDeckAbilityName_Label [num].color  = abilityColor [2];
                SetDeckAbilityInfo_Label [num].color  = abilityColor [0];
            }


            this.SetDeckAbility_Panel.gameObject.SetActive(true);
            OrganizationChart_Button.gameObject.SetActive(false);
        }
        else
        {
            this.SetDeckAbility_Panel.gameObject.SetActive(false);
            OrganizationChart_Button.gameObject.SetActive(bOrganizationButtonVisible);
        }
    }

    public void ShowSetDeckAbility(bool bShow, string strAbility = "")
    {
        if (bShow)
        {
            if (this.SetDeckAbility_Label != null)
            {
                this.SetDeckAbility_Label.text = strAbility;
                // More than 33 characters switches to the smaller font: a 34-character text gets
                // scale 16, 33 keeps 19.
                if (33 < strAbility.Length)
                {
                    this.SetDeckAbility_Label.transform.localScale = new Vector3(16, 16, 1);
                }
                else
                {
                    this.SetDeckAbility_Label.transform.localScale = new Vector3(19, 19, 1);
                }	// 글자수가 33문자를 넘으면 폰트 크기 16
            }
            this.SetDeckAbility_Panel.gameObject.SetActive(true);
            OrganizationChart_Button.gameObject.SetActive(false);
        }
        else
        {
            this.SetDeckAbility_Panel.gameObject.SetActive(false);
            OrganizationChart_Button.gameObject.SetActive(bOrganizationButtonVisible);
        }
    }
    /// <summary>
    /// Shows the manager grade badge when the active set deck's set_code equals the manager's club
    /// or nation code. Grades above 3 get no badge.
    /// </summary>
    public void UpdateManagerSetdeck()
    {
        // 현재 활성 세트덱 얻어온다
        int iCurrentActiveSetDeckCode = -1;
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            iCurrentActiveSetDeckCode = TeamManagingMain.Instance.ChangeSetDeck;
        }
        else
        {
            iCurrentActiveSetDeckCode = (int)GameManager.Instance.mySetDeckIndex;
        }


        string spriteNameString = string.Empty;
        // Uses the id in slot 11 of the current lineup, so this only applies to the user's own
        // cards.
        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
        if (managerInfo != null)
        {
            GameManager.SetDeckTable managerSetdeckTable = GameManager.Instance.GetSetDeckTableData(iCurrentActiveSetDeckCode);
            if (managerSetdeckTable != null)
            {
                if (managerSetdeckTable.set_code == managerInfo.tableOriginCardInfo.club_code || managerSetdeckTable.set_code == managerInfo.tableOriginCardInfo.nation_code)
                {
                    if (managerInfo.tableOriginCardInfo.grade == 0)
                    {
                        spriteNameString = "Popup_Battle_Icon_setdeck_001";
                    }
                    else if (managerInfo.tableOriginCardInfo.grade == 1)
                    {
                        spriteNameString = "Popup_Battle_Icon_setdeck_002";
                    }
                    else if (managerInfo.tableOriginCardInfo.grade == 2)
                    {
                        spriteNameString = "Popup_Battle_Icon_setdeck_003";
                    }
                    else if (managerInfo.tableOriginCardInfo.grade == 3)
                    {
                        spriteNameString = "Popup_Battle_Icon_setdeck_003";
                    }
                }
            }
        }

        if (spriteNameString.Length == 0)
        {
            SetDeckAbilityManagerGrade_Sprite.gameObject.SetActive(false);
            SetDeck_ManagerGrade_EF.gameObject.SetActive(false);
        }
        else
        {
            SetDeckAbilityManagerGrade_Sprite.gameObject.SetActive(true);
            SetDeckAbilityManagerGrade_Sprite.spriteName = spriteNameString;
            SetDeck_ManagerGrade_EF.gameObject.SetActive(true);
        }
    }
    public void UpdateCurrentMultiDeckSetDeck()
    {
        this.UpdateSetDeck(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].SetDeckIndex);
    }
    /// <summary>
    /// Picks the banner sprite and name by set_type: 1 nation, 2 club, 4 year, 6 grade; other types
    /// or an unknown index hide the panel. Nation and club sets in the listed index ranges also get
    /// the special background.
    /// </summary>
    public void UpdateSetDeck(int setdeckindex)
    {
        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckindex);
        if (setDeckTable != null)
        {
            if (setDeckTable.set_type == 1) // 국가대표 세트덱
            {
                this.SetDeck_Panel.gameObject.SetActive(true);
                this.SetDeckBackground_Sprite.spriteName = "Popup_Battle_img_flag_003";
                this.SetDeckName_Label.gameObject.SetActive(true);
                this.SetDeckName_Label.text = setDeckTable.name;
                if (IsSClassNationSetDeck(setdeckindex) == true || IsRClassNationSetDeck(setdeckindex) == true)
                {
                    ShowSClassSetDeckEffect(true, 1);
                }
                else
                {
                    ShowSClassSetDeckEffect(false);
                }
            }
            else if (setDeckTable.set_type == 2) // 클럽 세트덱
            {
                this.SetDeck_Panel.gameObject.SetActive(true);
                this.SetDeckBackground_Sprite.spriteName = "Popup_Battle_img_flag_001";
                this.SetDeckName_Label.gameObject.SetActive(true);
                this.SetDeckName_Label.text = setDeckTable.name;
                if (IsSClassClubSetDeck(setdeckindex) == true || IsRClassClubSetDeck(setdeckindex) == true)
                {
                    ShowSClassSetDeckEffect(true, 2);
                }
                else
                {
                    ShowSClassSetDeckEffect(false);
                }
            }
            else if (setDeckTable.set_type == 4) // 년도 세트덱
            {
                this.SetDeck_Panel.gameObject.SetActive(true);
                this.SetDeckBackground_Sprite.spriteName = "Popup_Battle_img_flag_002";
                this.SetDeckName_Label.gameObject.SetActive(true);
                this.SetDeckName_Label.text = setDeckTable.name;
                ShowSClassSetDeckEffect(false);
            }
            else if (setDeckTable.set_type == 6) // 등급 세트덱
            {
                this.SetDeck_Panel.gameObject.SetActive(true);
                this.SetDeckBackground_Sprite.spriteName = "Popup_Battle_img_flag_004";
                this.SetDeckName_Label.gameObject.SetActive(true);
                this.SetDeckName_Label.text = setDeckTable.name;
                ShowSClassSetDeckEffect(true, 6);
            }
            else
            {
                this.SetDeck_Panel.gameObject.SetActive(false);
                this.SetDeckAbility_Panel.gameObject.SetActive(false);
                ShowSClassSetDeckEffect(false);
            }

            // In team managing the ability panel follows the tab, overriding whatever the branch
            // above set, but only for the four known set types.
            if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
            {
                if (setDeckTable.set_type == 1 || setDeckTable.set_type == 2 || setDeckTable.set_type == 4 || setDeckTable.set_type == 6)
                {
                    if (TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex == 2)
                    {
                        this.SetDeckAbility_Panel.gameObject.SetActive(true);
                    }
                    else
                    {
                        this.SetDeckAbility_Panel.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            this.SetDeck_Panel.gameObject.SetActive(false);
            this.SetDeckAbility_Panel.gameObject.SetActive(false);
            ShowSClassSetDeckEffect(false);
        }
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            UpdateManagerSetdeck();
        }
    }

    /// <summary>
    /// Clones the template line sprite into a fixed pool; UpdateOrganizationChart repositions and
    /// hides these instead of creating objects each time.
    /// </summary>
    private void InitializeOrganizationSprite()
    {
        OrganizLine_Sprite = new UISprite[MaxOrganizationLine];
        for (int i = 0; i < MaxOrganizationLine; i++)
        {
            OrganizLine_Sprite[i] = UnityEngine.Object.Instantiate(OrganizLineOriginal_Sprite) as UISprite;
            OrganizLine_Sprite[i].transform.parent = OrganizLineOriginal_Sprite.transform.parent;
            OrganizLine_Sprite[i].transform.localPosition = OrganizLineOriginal_Sprite.transform.localPosition;
            // The thickness is fixed at 10; the x scale is replaced later by the line length.
            OrganizLine_Sprite[i].transform.localScale = new Vector3(OrganizLineOriginal_Sprite.transform.localScale.x, 10, OrganizLineOriginal_Sprite.transform.localScale.z);
            OrganizLine_Sprite[i].transform.localRotation = OrganizLineOriginal_Sprite.transform.localRotation;
            OrganizLine_Sprite[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Line colour for two slots: 3 same club and nation, 2 same club only or same nation only, 1
    /// when either card has grade 3 to 9, 0 otherwise. Order matters: club/nation checks win over
    /// grade, and one high-grade card is enough.
    /// </summary>
    private int GetOrganizatinLinColorIndex(int position1Index, int position2Index)
    {
        GameManager.PlayerInfo player1 = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[position1Index]);
        GameManager.PlayerInfo player2 = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[position2Index]);

        if (player1 != null && player2 != null)
        {
            // 팀 시너지	동일 국가, 동일 클럽 국가 효과보다 강력
            if ((player1.tableOriginCardInfo.master_club == player2.tableOriginCardInfo.master_club) && (player1.tableOriginCardInfo.nation == player2.tableOriginCardInfo.nation))
            {
                return 3; // 팀	녹색
            }

            // 동일 국가 같은 국가끼리 조직력 보너스 - 클럽이 다른 경우는 팀색깔 무시
            if ((player1.tableOriginCardInfo.master_club != player2.tableOriginCardInfo.master_club) && (player1.tableOriginCardInfo.nation == player2.tableOriginCardInfo.nation))
            {
                return 2; // 국가	황색
            }

            // 동일 클럽 같은 클럽끼리 조직력 보너스
            if ((player1.tableOriginCardInfo.master_club == player2.tableOriginCardInfo.master_club) && (player1.tableOriginCardInfo.nation != player2.tableOriginCardInfo.nation))
            {
                return 2; // 클럽	황색
            }

            // 동일 등급
            if (player1.tableOriginCardInfo.grade == 9 || player2.tableOriginCardInfo.grade == 9)
            {
                return 1;  // 전설슈퍼스타끼리(1불가)	주황색
            }
            if ((player1.tableOriginCardInfo.grade == 7) || (player2.tableOriginCardInfo.grade == 7) || (player1.tableOriginCardInfo.grade == 8) || (player2.tableOriginCardInfo.grade == 8))
            {
                return 1;  // 슈퍼스타(불가)	주황색
            }
            if ((player1.tableOriginCardInfo.grade == 5) || (player2.tableOriginCardInfo.grade == 5) || (player1.tableOriginCardInfo.grade == 6) || (player2.tableOriginCardInfo.grade == 6))
            {
                return 1;  // 레어(2), 전설(2)	주황색
            }
            if ((player1.tableOriginCardInfo.grade == 3) || (player2.tableOriginCardInfo.grade == 3) || (player1.tableOriginCardInfo.grade == 4) || (player2.tableOriginCardInfo.grade == 4))
            {
                return 1;  // 스페셜(2), 엘리트(2),	주황색
            }

        }
        return 0; // 불가	붉은색
    }

    /// <summary>
    /// Maps the colour index to a sprite; nothing changes when either slot holds no owned player.
    /// </summary>
    private void SetOrganizationLineSprite(int position1Index, int position2Index, int lineCount, int colorIndex)
    {
        GameManager.PlayerInfo player1 = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[position1Index]);
        GameManager.PlayerInfo player2 = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[position2Index]);
        UISprite lineUiSprite = OrganizLine_Sprite[lineCount].GetComponent<UISprite>();

        if (lineUiSprite != null && player1 != null && player2 != null)
        {
            if (colorIndex == 3)
                lineUiSprite.spriteName = "TeamManager_organization_GreenLine"; // 팀	녹색
            else if (colorIndex == 2)
                lineUiSprite.spriteName = "TeamManager_organization_YellowLine"; // 국가/클럽	황색
            else if (colorIndex == 1)
                lineUiSprite.spriteName = "TeamManager_organization_OrangeLine"; // 전설슈퍼스타끼리(1불가)/슈퍼스타(불가)	주황색
            else if (colorIndex == 0)
                lineUiSprite.spriteName = "TeamManager_organization_RedLine"; // 불가	붉은색

        }
    }

    /// <summary>
    /// Draws a line for each chemistry link in the formation table and puts a point on each slot. A
    /// link listed from both ends is drawn twice; only an identical (slot, partner) pair already
    /// recorded is skipped. tempLoanPromotionLevel counts used line sprites.
    /// </summary>
    public void UpdateOrganizationChart()
    {
        ArrayList positionPointList = new ArrayList();
        ArrayList positionPointList2 = new ArrayList();
        int tempLoanPromotionLevel = 0;

        int formation;

        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            // ChangeFormation 0 means no pending formation change, so the saved formation is used.
            if (TeamManagingMain.Instance.ChangeFormation == 0)
                formation = GameManager.Instance.myTeamFormation.v;
            else
                formation = TeamManagingMain.Instance.ChangeFormation;
        }
        else
        {
            formation = GameManager.Instance.myTeamFormation.v;
        }

        for (int i = 0; i < 11; i++)
        {
            // Formation table keys are formation * 100 + slot: slot 3 of 442 is 44203.
            GameManager.Formation formationInfo = GameManager.Instance.GetFormationTable((formation * 100) + i);

            if (formationInfo != null)
            {
                for (int j = 0; j < formationInfo.chemistry.Length; j++)
                {
                    int chemistryIndex = (int)formationInfo.chemistry[j];
                    bool bChemistryExist = false;
                    for (int k = 0; k < positionPointList2.Count; k++)
                    {
                        if ((int)positionPointList2[k] == i && (int)positionPointList[k] == chemistryIndex)
                        {
                            bChemistryExist = true;
                            break;
                        }
                    }
                    if (bChemistryExist == true)
                    {
                        continue;
                    }
                    // Negative entries in the chemistry list mean no link.
                    if (chemistryIndex >= 0)
                    {
                        // positionPointList          현재 카드index      entry
                        // positionPointList2         연동 카드index      chemistry 정보들
                        Vector3 position1 = PlayerCard_Panel[i].transform.localPosition;
                        Vector3 position2 = PlayerCard_Panel[chemistryIndex].transform.localPosition;
                        Vector3 distance = position2 - position1;

                        positionPointList.Add(i);
                        positionPointList2.Add(chemistryIndex);
                        // The pair is recorded before this check, so a zero-length link is still
                        // skipped later, and no sprite is used for it.
                        if (distance.magnitude == 0)
                        {
                            // 두 카드가 같은 위치일 경우 예외처리.
                            continue;
                        }
                        // 조직력 조건2	: 국가, 클럽이 같을 경우 + 레어 +3% 전설 +5% 슈퍼스타 +10% 특별히 표시하지 않으면 보너스 없음
                        int colorIndex = GetOrganizatinLinColorIndex(i, chemistryIndex);
                        SetOrganizationLineSprite(i, chemistryIndex, tempLoanPromotionLevel, colorIndex);
                        // The sprite is centred between the two cards, rotated to the link's angle
                        // and stretched to its length; the -12 x offset matches the point sprites
                        // below.
                        Vector3 average = Vector3.Lerp(position1, position2, 0.5f);

                        OrganizLine_Sprite[tempLoanPromotionLevel].transform.localPosition = new Vector3(average.x - 12, average.y, average.z);
                        OrganizLine_Sprite[tempLoanPromotionLevel].transform.localRotation = Quaternion.Euler(0, 0, Mathf.Atan2(distance.y, distance.x) * 180 / Mathf.PI);
                        OrganizLine_Sprite[tempLoanPromotionLevel].transform.localScale = new Vector3(distance.magnitude, OrganizLine_Sprite[tempLoanPromotionLevel].transform.localScale.y, OrganizLine_Sprite[tempLoanPromotionLevel].transform.localScale.z);
                        OrganizLine_Sprite[tempLoanPromotionLevel].name = "(" + i + "," + chemistryIndex + ")";
                        OrganizLine_Sprite[tempLoanPromotionLevel].gameObject.SetActive(true);

                        tempLoanPromotionLevel++;

                    }
                }
            }

            this.OrganizPoint_Sprite[i].transform.localPosition = new Vector3(this.PlayerCard_Panel[i].transform.localPosition.x - 12, this.PlayerCard_Panel[i].transform.localPosition.y, this.PlayerCard_Panel[i].transform.localPosition.z - 10);
        }
        // Hides pool sprites left over from a formation with more links.
        for (int i = tempLoanPromotionLevel; i < MaxOrganizationLine; i++)
        {
            OrganizLine_Sprite[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Recomputes team chemistry from the table codes; in team managing the pending formation is
    /// used even when it is 0.
    /// </summary>
    public void UpdateOrganizationValue()
    {
        int formation;
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            formation = TeamManagingMain.Instance.ChangeFormation;
        }
        else
        {
            formation = GameManager.Instance.myTeamFormation.v;
        }

        OrganizationValue = GameManager.Instance.GetOrganizationChart(formation, PlayerCardCode);
        OrganizationValuePower_Label.text = ((int)OrganizationValue).ToString();
    }
    public void UpdateOrganizationValue_Loan()
    {
        int formation;
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            formation = TeamManagingMain.Instance.ChangeFormation;
        }
        else
        {
            formation = GameManager.Instance.myTeamFormation.v;
        }

        OrganizationValue = GameManager.Instance.GetOrganizationChart(formation, PlayerCardCode);
        OrganizationValuePower_Label.text = ((int)OrganizationValue).ToString();
    }

    /// <summary>
    /// Player power from owned ids plus pending (team managing) or saved equipment, set deck and
    /// formation.
    /// </summary>
    public void UpdateTotalPlayerPower()
    {
        int managerCode = 0;
        int managerCardSkillCount = 0;
        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
        if (managerInfo != null)
        {
            managerCode = managerInfo.tableOriginCardInfo.index;
            managerCardSkillCount = managerInfo.activeSkillCount;
        }

        int formation = 0;
        int uniform = 0;
        int shoes = 0;
        int mask = 0;
        int maskLv = 0;
        int setDeck = 0;
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            formation = TeamManagingMain.Instance.ChangeFormation;
            uniform = TeamManagingMain.Instance.ChangeUniform;
            shoes = TeamManagingMain.Instance.ChangeShoes;
            mask = TeamManagingMain.Instance.ChangeMask;
            maskLv = TeamManagingMain.Instance.ChangeMaskLevel;
            setDeck = TeamManagingMain.Instance.ChangeSetDeck;
        }
        else
        {
            formation = (int)GameManager.Instance.myTeamFormation;
            uniform = (int)GameManager.Instance.myUniformDeckCode;
            shoes = (int)GameManager.Instance.myShoesDeckCode;
            mask = (int)GameManager.Instance.myMaskDeckCode;
            maskLv = (int)GameManager.Instance.myMaskDeckLevel;
            setDeck = (int)GameManager.Instance.mySetDeckIndex;
        }

        TotalPlayerPower = GameManager.Instance.GetPlayerPower(PlayerCardID, PlayerCardCode[11], managerCardSkillCount, formation, uniform, shoes, mask, maskLv, setDeck);
        OrganizationValuePlayerPower_Label.text = ((int)TotalPlayerPower).ToString();
    }

    /// <summary>
    /// Full team power for the current lineup. Leaves TeamPower and labels unchanged when any of
    /// slots 0-10 is empty (id 0).
    /// </summary>
    public void UpdateTotalTeamPower()
    {
        int managerCode = 0;
        int managerCardSkillCount = 0;
        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
        if (managerInfo != null)
        {
            managerCode = managerInfo.tableOriginCardInfo.index;
            managerCardSkillCount = managerInfo.activeSkillCount;
        }

        GameManager.PlayerInfo[] myTeam = new GameManager.PlayerInfo[11];
        for (int i = 0; i < 11; i++)
        {
            if (PlayerCardID[i] == 0)
            {
                return;
            }
            myTeam[i] = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
        }

        int formation = 0;
        int uniform = 0;
        int shoes = 0;
        int mask = 0;
        int maskLv = 0;
        int setDeck = 0;
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            formation = TeamManagingMain.Instance.ChangeFormation;
            uniform = TeamManagingMain.Instance.ChangeUniform;
            shoes = TeamManagingMain.Instance.ChangeShoes;
            mask = TeamManagingMain.Instance.ChangeMask;
            maskLv = TeamManagingMain.Instance.ChangeMaskLevel;
            setDeck = TeamManagingMain.Instance.ChangeSetDeck;
        }
        else
        {
            formation = (int)GameManager.Instance.myTeamFormation;
            uniform = (int)GameManager.Instance.myUniformDeckCode;
            shoes = (int)GameManager.Instance.myShoesDeckCode;
            mask = (int)GameManager.Instance.myMaskDeckCode;
            maskLv = (int)GameManager.Instance.myMaskDeckLevel;
            setDeck = (int)GameManager.Instance.mySetDeckIndex;
        }

        TeamPower = GameManager.Instance.GetTeamPowerForTeamManaging(myTeam, 0, formation, managerCode, managerCardSkillCount, uniform, shoes, mask, maskLv, setDeck);

        TeamPowerLabel.text = TeamPower.ToString();
        // Displays power without chemistry; depends on OrganizationValue being current, so
        // UpdateOrganizationValue must run first.
        OrganizationValuePlayerPower_Label.text = ((int)TeamPower - ((int)OrganizationValue)).ToString();
        PrevTeamPower = TeamPower;
    }

    public void UpdateMyPlayerDeckTotalTeamPower()
    {
        TeamPower = GameManager.Instance.GetMyTeamPower();
        TeamPowerLabel.text = ((int)TeamPower).ToString();
        PrevTeamPower = TeamPower;
    }

    public void UpdateMyPlayerDeckAndLoanPlayerTotalTeamPower()
    {
        TeamPower = GameManager.Instance.GetMyTeamPowerWithLoadPlayer();
        TeamPowerLabel.text = ((int)TeamPower).ToString();
        PrevTeamPower = TeamPower;
    }

    /// <summary>
    /// Restarts the effect by toggling it off and on; only runs below 1000.
    /// </summary>
    private void PlayTeamPowerUpEffect()
    {
        if (TeamPower >= 1000)
        {
        }
        else
        {
            TeamPower_Panel_EF.SetActive(false);
            TeamPower_Panel_EF.SetActive(true);
        }
    }

    private void UpdateItemCount(int checkUniformIndex = -1)
    {
    }

    /// <summary>
    /// Shows counts above 3 and 0 in the normal style, 1-3 in the warning style and negative counts
    /// as infinite.
    /// </summary>
    private void UpdateItemCountLabelSprite(UILabel label, UISprite sprite, int count)
    {
        if (count > 3)
        {
            label.text = count.ToString();
            sprite.spriteName = "item_numarea_g";
        }
        else if (count == 0)
        {
            label.text = "0";
            sprite.spriteName = "item_numarea_g";
        }
        else if (count > 0 && count <= 3)
        {
            label.text = count.ToString();
            sprite.spriteName = "item_numarea_r";
        }
        else
        {
            label.text = "∞";
            sprite.spriteName = "item_numarea_g";
        }
    }

    /// <summary>
    /// Takes the pending lineup from the managing screen as the new undo baseline for the current
    /// slot.
    /// </summary>
    public void ApplySlotChange()
    {
        long[] tempChangeDataPlayerCardID = new long[12];
        tempChangeDataPlayerCardID = TeamManagingMain.Instance.GetUpdateChangeDataPlayerCardID();
        int[] tempChangeDataPlayerCardCode = new int[12];
        tempChangeDataPlayerCardCode = TeamManagingMain.Instance.GetUpdateChangeDataPlayerCardCode();
        for (int i = 0; i < MainPlayerMax; ++i)
        {
            this.PlayerSavedID[this.CurrentPlayerDeckSlotIndex, i] = tempChangeDataPlayerCardID[i];
            this.PlayerSavedCode[this.CurrentPlayerDeckSlotIndex, i] = tempChangeDataPlayerCardCode[i];
        }
    }

    /// <summary>
    /// Restores the current lineup from its saved baseline and writes it back to GameManager's deck
    /// list. Returns early when nothing differs, so no cards are rebuilt.
    /// </summary>
    private void ApplyUndo()
    {
        bool bIsSome = true;
        for (int i = 0; i < 12; ++i)
        {
            if (this.PlayerCardID[i] != this.PlayerSavedID[this.CurrentPlayerDeckSlotIndex, i])
            {
                bIsSome = false;
            }
        }
        if (bIsSome == true)
        {
            return;
        }
        for (int index = 0; index < 12; ++index)
        {
            this.PlayerCardID[index] = this.GetCurrentPlayerDeckSlotSavedID(index);
            this.PlayerCardCode[index] = this.GetCurrentPlayerDeckSlotSavedCode(index);
            GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].PlayerCardID[index] = PlayerCardID[index];
        }

        // Cards are rebuilt before the formation so position matching below uses the restored
        // cards.
        MakeMyPlayerCard(PlayerCardID, GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].LeaderPlayerCardID);

        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
        if (managerInfo != null)
        {
            // formation 이 1이면 -> formation_1 참조 , formation이 2면 ->formation_2
            if (GameManager.Instance.myManagerDeckFormationIndex.v == 0)
            {
                SetPlayerCardOnPosition(managerInfo.tableOriginCardInfo.formation_1, true);
                this.Formation_Label.text = GetFormationString(managerInfo.tableOriginCardInfo.formation_1);
                TeamManagingMain.Instance.ChangeFormation = managerInfo.tableOriginCardInfo.formation_1;
            }
            else if (GameManager.Instance.myManagerDeckFormationIndex.v == 1)
            {
                SetPlayerCardOnPosition(managerInfo.tableOriginCardInfo.formation_2, true);
                this.Formation_Label.text = GetFormationString(managerInfo.tableOriginCardInfo.formation_2);
                TeamManagingMain.Instance.ChangeFormation = managerInfo.tableOriginCardInfo.formation_2;
            }
        }

        // The index copied here is the user's active deck formation index, not the current slot's.
        TeamManagingMain.Instance.ChangeFormationIndex = GameManager.Instance.myManagerDeckFormationIndex.v;
        // Chart and chemistry must be recalculated before the power that uses them.
        this.UpdateOrganizationChart();
        this.UpdateOrganizationValue();
        this.UpdateTotalPlayerPower();
        this.UpdateTotalTeamPower();
    }

    public void UndoLastSlotChange()
    {
        ApplyUndo();
    }

    /// <summary>
    /// Server callback: restores the lineup only after the server accepted the request.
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
    /// Builds cards from table codes. Button messages are pointed at this object so taps reach
    /// PlayerCardClicked.
    /// </summary>
    private void MakeCardsForBattleLeaguePopup(GameManager.BattleTeamCacheInfo teamInfo)
    {
        this.PlayerCardCode[11] = teamInfo.managerCardCode;
        if ((this.PlayerCard[11] != null))
        {
            UIButtonMessage uibutton = this.PlayerCard[11].GetComponent<UIButtonMessage>();
            if (null != uibutton)
            {
                uibutton.target = this.gameObject;
            }
            this.PlayerCard[11].MakeManagerCard(this.PlayerCardCode[11]);
        }

        for (int i = 0; i < 11; i++)
        {
            if (this.PlayerCard[i] != null)
            {
                UIButtonMessage uibutton = this.PlayerCard[i].GetComponent<UIButtonMessage>();
                if (null != uibutton)
                {
                    uibutton.target = this.gameObject;
                }
                PlayerCardCode[i] = teamInfo.playerCardCode[i];

                // Battle data carries per-slot level, condition and plus points; the world-cup and
                // collabo tables use one level and condition for all.
                this.PlayerCard[i].MakePlayerCard(teamInfo.playerCardCode[i], teamInfo.playerLevel[i], teamInfo.playerCondition[i], teamInfo.uniformCode, false, 0f, teamInfo.playerPlusPoint[i]);
            }
        }
    }

    private void MakeCardsForInGameTeam(bool myTeamInfo, int managerCardCode)
    {
        this.PlayerCardCode[11] = managerCardCode;
        if ((this.PlayerCard[11] != null))
        {
            UIButtonMessage uibutton = this.PlayerCard[11].GetComponent<UIButtonMessage>();
            if (null != uibutton)
            {
                uibutton.target = this.gameObject;
            }
            this.PlayerCard[11].MakeManagerCard(this.PlayerCardCode[11]);
        }

        for (int i = 0; i < 11; i++)
        {
            if (this.PlayerCard[i] != null)
            {
                UIButtonMessage uibutton = this.PlayerCard[i].GetComponent<UIButtonMessage>();
                if (null != uibutton)
                {
                    uibutton.target = this.gameObject;
                }

                if (myTeamInfo == true)
                {
                    PlayerCardCode[i] = GameManager.Instance.gamePlayMyTeamCardList[i].tableOriginCardInfo.index;
                    PlayerCard[i].MakePlayerCard(GameManager.Instance.gamePlayMyTeamCardList[i], GameManager.Instance.myTeamUniformIndex.v, false, -1f);
                }
                else
                {
                    PlayerCardCode[i] = GameManager.Instance.gamePlayEnemyTeamCardList[i].tableOriginCardInfo.index;
                    PlayerCard[i].MakePlayerCard(GameManager.Instance.gamePlayEnemyTeamCardList[i], GameManager.Instance.enemyTeamUniformIndex.v, false, -1f);
                }
            }
        }
    }
    private void MakeCardsForWorldcupPopup(GameManager.WorldcupTeamTable teamInfo)
    {
        this.PlayerCardCode[11] = teamInfo.managerCode;
        if ((this.PlayerCard[11] != null))
        {
            UIButtonMessage uibutton = this.PlayerCard[11].GetComponent<UIButtonMessage>();
            if (null != uibutton)
            {
                uibutton.target = this.gameObject;
            }
            this.PlayerCard[11].MakeManagerCard(this.PlayerCardCode[11]);
        }

        for (int i = 0; i < 11; i++)
        {
            if (this.PlayerCard[i] != null)
            {
                UIButtonMessage uibutton = this.PlayerCard[i].GetComponent<UIButtonMessage>();
                if (null != uibutton)
                {
                    uibutton.target = this.gameObject;
                }
                PlayerCardCode[i] = teamInfo.playerCode[i];

                this.PlayerCard[i].MakePlayerCard(teamInfo.playerCode[i], teamInfo.playerLevel, teamInfo.playerCondition, teamInfo.uniformCode, false, 0f, 0);
            }
        }
    }
    private void MakeCardsForCollaboPopup(GameManager.CollaboTeamTable teamInfo)
    {
        this.PlayerCardCode[11] = teamInfo.managerCode;
        if ((this.PlayerCard[11] != null))
        {
            UIButtonMessage uibutton = this.PlayerCard[11].GetComponent<UIButtonMessage>();
            if (null != uibutton)
            {
                uibutton.target = this.gameObject;
            }
            this.PlayerCard[11].MakeManagerCard(this.PlayerCardCode[11]);
        }

        for (int i = 0; i < 11; i++)
        {
            if (this.PlayerCard[i] != null)
            {
                UIButtonMessage uibutton = this.PlayerCard[i].GetComponent<UIButtonMessage>();
                if (null != uibutton)
                {
                    uibutton.target = this.gameObject;
                }
                PlayerCardCode[i] = teamInfo.playerCode[i];

                this.PlayerCard[i].MakePlayerCard(teamInfo.playerCode[i], teamInfo.playerLevel, teamInfo.condition, teamInfo.uniformCode, false, 0f, 0);
            }
        }
    }
    public void ChangeUniformAllPlayer(int newUniformIndex)
    {
        for (int uniformIndex = 0; uniformIndex < 11; ++uniformIndex)
        {
            PlayerCard[uniformIndex].ChangePlayerCard_UniformColor(newUniformIndex, CardBaseGlobal.UniformType.HOME_PLAYER);
        }
        this.UpdateItemCount(newUniformIndex);
    }

    /// <summary>
    /// A positive maskCode argument wins over the pending or saved mask; either way masks only show
    /// when the option is on, otherwise all faces reset.
    /// </summary>
    public void UpdateMask(int maskCode = 0)
    {
        int showMaskCode = 0;
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            showMaskCode = TeamManagingMain.Instance.ChangeMask;
        }
        else
        {
            showMaskCode = (int)GameManager.Instance.myMaskDeckCode;
        }

        if (maskCode > 0 && GameManager.Instance.gameOption.showMask == true)
        {
            for (int j = 0; j < 11; ++j)
            {
                PlayerCard[j].SetMaskFace(maskCode);
            }
        }
        else if (showMaskCode != 0 && GameManager.Instance.gameOption.showMask == true)
        {
            for (int j = 0; j < 11; ++j)
            {
                PlayerCard[j].SetMaskFace(showMaskCode);
            }
        }
        else
        {
            for (int j = 0; j < 11; ++j)
            {
                PlayerCard[j].ResetMaskFace();
            }
        }
    }

    /// <summary>
    /// Loads the given manager into slot 11; the code stays unchanged when no manager
    /// info is found.
    /// </summary>
    private void SetGameManagerCardData(long managerCardID)
    {
        PlayerCardID[11] = managerCardID;
        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[11]);
        if (managerInfo != null)
        {
            PlayerCardCode[11] = managerInfo.tableOriginCardInfo.index;
        }

        if ((this.PlayerCard[11] != null))
        {
            UIButtonMessage uibutton = this.PlayerCard[11].GetComponent<UIButtonMessage>();
            if (null != uibutton)
            {
                uibutton.target = this.gameObject;
            }
            this.PlayerCard[11].MakeManagerCard(this.PlayerCardID[11]);
        }
    }

    /// <summary>
    /// Builds slots 0-10 from owned cards and marks the leader. Empty (0) and unknown ids leave the
    /// old card object as it was. SlotPosition must already match the formation.
    /// </summary>
    private void MakeMyPlayerCard(long[] myPlayerCardID, long leaderID)
    {
        SetGameManagerCardData(myPlayerCardID[11]);

		for (int i = 0; i < 11; i++)
        {
            if (myPlayerCardID[i] == 0)
            {
                continue;
            }

            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(myPlayerCardID[i]);
            if (playerInfo != null && PlayerCard[i] != null)
            {
                // Touch 이벤트 체크 
                UIButtonMessage uibutton = this.PlayerCard[i].GetComponent<UIButtonMessage>();
                if (null != uibutton)
                {
                    uibutton.target = this.gameObject;
                }

                string posStr = SlotPosition[i];
                string playerPosStr = playerInfo.tableOriginCardInfo.position;
                float _matching = TeamManagingMain.CalcPositionMatching(playerPosStr, posStr);
                PlayerCard[i].MakePlayerCard(playerInfo, 
                        GameManager.Instance.GetMyCurrentEquipUniformCode(), true, _matching);

                if (playerInfo.uniqId == leaderID)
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
    /// Fills the saved arrays for every unlocked lineup and the live arrays for the active one. An
    /// id matching neither a player nor a manager leaves the entry unchanged.
    /// </summary>
    public void InitializeMyPlayerCards()
    {
        for (int deckIndex = 0; deckIndex < GameManager.Instance.ActiveTeamCardDeckCount; ++deckIndex)
        {
            for (int j = 0; j < 12; j++)
            {
                long playerCardId = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckIndex].PlayerCardID[j];
                GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardId);
                if (playerInfo != null)
                {
                    if (deckIndex + 1 == GameManager.Instance.ActiveTeamCardDeckIndex)
                    {
                        PlayerCardID[j] = playerCardId;
                        PlayerCardCode[j] = playerInfo.tableOriginCardInfo.index;
                    }

                    PlayerSavedID[deckIndex, j] = playerCardId;
                    PlayerSavedCode[deckIndex, j] = playerInfo.tableOriginCardInfo.index;
                }
                else
                {
                    GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(playerCardId);
                    if (managerInfo != null)
                    {
                        if (deckIndex + 1 == GameManager.Instance.ActiveTeamCardDeckIndex)
                        {
                            PlayerCardID[j] = playerCardId;
                            PlayerCardCode[j] = managerInfo.tableOriginCardInfo.index;
                        }
                        PlayerSavedID[deckIndex, j] = playerCardId;
                        PlayerSavedCode[deckIndex, j] = managerInfo.tableOriginCardInfo.index;
                    }
                }
            }
        }

        MakeMyPlayerCard(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[GameManager.Instance.ActiveTeamCardDeckIndex - 1].PlayerCardID, GameManager.Instance.MyTeamCardDeckList_forTeamManaging[GameManager.Instance.ActiveTeamCardDeckIndex - 1].LeaderPlayerCardID);
    }

    /// <summary>
    /// Moves slot panels to the formation's coordinates. formation 0 with a manager first resolves
    /// and stores the manager's formation, but the loop below still matches against 0. The tween
    /// starts every card from one point so they spread out, and calls EndFormationTween for each
    /// card.
    /// </summary>
    public void SetPlayerCardOnPosition(int formation, bool bUseTween = false)
    {
        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetDeckManagerCardInfo();
        if (managerInfo != null)
        {
            if (formation == 0)
            {
                if (GameManager.Instance.myManagerDeckFormationIndex.v == 0)
                {
                    GameManager.Instance.myTeamFormation.v = managerInfo.tableOriginCardInfo.formation_1;
                }
                else
                {
                    GameManager.Instance.myTeamFormation.v = managerInfo.tableOriginCardInfo.formation_2;
                }

                SetSlotPositionData(GameManager.Instance.myTeamFormation.v);
            }

            int idx = 0;
            foreach (KeyValuePair<int, object> kvp in GameManager.Instance.formationMap)
            {
                GameManager.Formation formationTable = kvp.Value as GameManager.Formation;
                // Stops after eleven matches.
                if (idx > 10)
                    break;
                if (formationTable.formation == formation)
                {
                    if (bUseTween == true)
                    {
                        // 포메이션 바뀔 때 카드 뭉쳐있다가 떨어지는 연출 추가
                        PlayerCard_Panel[(int)formationTable.playerIndex].transform.localPosition = new Vector3(-15f, 4f);
                        iTween.MoveTo(PlayerCard_Panel[(int)formationTable.playerIndex].gameObject, iTween.Hash(
                        "position", new Vector3((int)formationTable.card_x - 193, (int)formationTable.card_y, idx * 4),
                        "time", 0.15f, "delay", 0f, "islocal", true, "easetype", "easeInOutCubic",
                        "oncompletetarget", this.gameObject, "onComplete", "EndFormationTween"));	// 포메이션 변경 후 조직력 다시 연산되도록
                    }
                    else
                    {
                        PlayerCard_Panel[(int)formationTable.playerIndex].transform.localPosition = new Vector3((int)formationTable.card_x - 193, (int)formationTable.card_y, idx * 4 + 5);
                    }
                    idx++;
                }
            }
        }
        else
        {
            SetSlotPositionData(GameManager.Instance.myTeamFormation.v);
            int idx = 0;
            foreach (KeyValuePair<int, object> kvp in GameManager.Instance.formationMap)
            {
                GameManager.Formation formationTable = kvp.Value as GameManager.Formation;
                if (idx > 10)
                    break;
                if (formationTable.formation == formation)
                {
                    if (bUseTween == true)
                    {
                        // 포메이션 바뀔 때 카드 뭉쳐있다가 떨어지는 연출 추가
                        PlayerCard_Panel[(int)formationTable.playerIndex].transform.localPosition = new Vector3(-15f, 4f);
                        iTween.MoveTo(PlayerCard_Panel[(int)formationTable.playerIndex].gameObject, iTween.Hash(
                        "position", new Vector3((int)formationTable.card_x - 193, (int)formationTable.card_y, idx * 4),
                        "time", 0.15f, "delay", 0.15f, "islocal", true, "easetype", "easeInOutCubic",
                        "oncompletetarget", this.gameObject, "onComplete", "EndFormationTween"));	// 포메이션 변경 후 조직력 다시 연산되도록
                    }
                    else
                    {
                        PlayerCard_Panel[(int)formationTable.playerIndex].transform.localPosition = new Vector3((int)formationTable.card_x - 193, (int)formationTable.card_y, idx * 4 + 5);
                    }
                    idx++;
                }
            }
        }
    }


    /// <summary>
    /// Runs once per moved card, so the chart is rebuilt up to eleven times per formation change;
    /// the panel is hidden and shown to refresh it.
    /// </summary>
    private void EndFormationTween()
    {
        // 포메이션 교체 되었을때 조직력 갱신
        if (OrganizationOnOff && GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            OrganizationChart_Panel.gameObject.SetActive(false);
            this.UpdateOrganizationChart();
            this.UpdateOrganizationValue();
            this.UpdateTotalPlayerPower();
            this.UpdateTotalTeamPower();
            ShowOrganizationChart(OrganizationOnOff);
        }
    }

    /// <summary>
    /// Places cards by direct table lookup (formation * 100 + slot) without tween; slots with no
    /// table row keep their old place.
    /// </summary>
    public void SetPlayerCardOnPositionForBattleLeaguePopup(int formation)
    {
        for (int i = 0; i < 11; ++i)
        {
            int positionFormation = formation * 100 + i;

            GameManager.Formation formationInfo = GameManager.Instance.GetFormationTable(positionFormation);
            if (formationInfo != null)
            {
                this.PlayerCard_Panel[i].transform.localPosition = new Vector3(formationInfo.card_x - 193f, (float)formationInfo.card_y, (float)i * 4f);
            }
        }
    }

    /// <summary>
    /// With id -1 and bPlay false only the first card's animation is stopped, because of the return
    /// inside the loop. Otherwise acts on the first slot holding the id.
    /// </summary>
    public void PlayCardClickAnimation(long id, bool bPlay)
    {
        if (bPlay == false)
        {
            if (id == -1)
            {
                for (int i = 0; i < MainPlayerMax; i++)
                {
                    Animation playercardAnimation = this.PlayerCard[i].GetComponent<Animation>();
                    if ((playercardAnimation != null))
                    {
                        if (bPlay)
                        {
                            playercardAnimation.Play("CardBaseObject_Active");
                        }
                        else
                        {
                            playercardAnimation.Stop();
                        }
                    }
                    return;
                }
            }
            else
            {
                for (int i = 0; i < MainPlayerMax; i++)
                {
                    if (PlayerCardID[i] == id)
                    {
                        Animation playercardAnimation = this.PlayerCard[i].GetComponent<Animation>();
                        if ((playercardAnimation != null))
                        {
                            playercardAnimation.Stop();
                            return;
                        }
                    }
                }
            }
        }

        for (int i = 0; i < MainPlayerMax; i++)
        {
            if (PlayerCardID[i] == id)
            {
                Animation playercardAnimation = this.PlayerCard[i].GetComponent<Animation>();
                if ((playercardAnimation != null))
                {
                    if (bPlay)
                    {
                        playercardAnimation.Play("CardBaseObject_Active");
                    }
                    else
                    {
                        playercardAnimation.Stop();
                    }
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Special mode only: marks the tapped slot as the one the loan player will replace.
    /// </summary>
    private void LoanPlayerCardClicked(string SelectedCardName)
    {
        for (int i = 0; i < PlayerCard.Length; i++)
        {
            if (SelectedCardName == PlayerCard[i].gameObject.name)
            {
                FirstSelectedCardIndex = i;
                this.SelectBoader_Sprite.gameObject.SetActive(true);
                this.SelectBoader_Sprite.transform.localPosition = new Vector3(PlayerCard_Panel[i].transform.localPosition.x + 2, PlayerCard_Panel[i].transform.localPosition.y - 2, PlayerCard_Panel[i].transform.localPosition.z);
            }
        }
    }
    /// <summary>
    /// Puts the selected loan player into the chosen slot and records what was replaced so
    /// Restore_ChangedPlayer can undo it.
    /// </summary>
    public void LoanPlayerCardChange()
    {
        GameManager gm = GameManager.Instance;
        if (gm.GetCurrentGameScene() == GameManager.GameScene.SPECIAL_MODE_1)
        {
            if (FirstSelectedCardIndex >= 0 && FirstSelectedCardIndex <= 11)
            {
                gm.specialModeSubstitued_PlayerIndex.v = FirstSelectedCardIndex;
                gm.specialModeSubstitued_PlayerID.v = gm.specialModeSelected_SubstitutePlayer_ID.v;
                gm.specialModeLoaned_FriendPlayerUID.v = gm.specialModeSelected_LoanPlayer_UID.v;
                gm.specialModeLoaned_FriendPID = gm.specialModeSelected_LoanFriend_PID;
                gm.specialModeLoaned_FriendPlayerCode.v = gm.specialModeLoanPlayerCard.m_tBaseCard.m_nCode;
                PlayerCard[FirstSelectedCardIndex].MakePlayerCard(gm.specialModeLoanPlayerInfo, gm.GetMyCurrentEquipUniformCode(), false, -1f);
            }
        }
    }
    /// <summary>
    /// Puts back the replaced player when a valid substitution (slot 0-11 and id &gt; 0) was
    /// recorded, then clears the loan.
    /// </summary>
    public void Restore_ChangedPlayer()
    {
        GameManager gm = GameManager.Instance;
        if (gm.GetCurrentGameScene() == GameManager.GameScene.SPECIAL_MODE_1)
        {
            if (gm.specialModeSubstitued_PlayerIndex.v >= 0 && gm.specialModeSubstitued_PlayerIndex.v <= 11 && gm.specialModeSubstitued_PlayerID.v > 0)
            {
                GameManager.PlayerInfo playerInfo = gm.GetMyPlayerCardInfo(gm.specialModeSubstitued_PlayerID.v);

                PlayerCard[gm.specialModeSubstitued_PlayerIndex.v].MakePlayerCard(playerInfo, gm.GetMyCurrentEquipUniformCode(), false, -1f);
                GameManager.Instance.InitLoanPlayer(true);
                this.UpdateTotalTeamPower();
            }
        }
    }

    /// <summary>
    /// Handles taps on lineup cards. The first tap sets FirstSelectedCardIndex, a later tap sets
    /// SecondSelectedCardIndex. Then, in order: compare mode, swap with a bench card, swap manager
    /// with a bench manager, swap two lineup cards, or open the detail popup.
    /// </summary>
    private void PlayerCardClicked(GameObject obj)
    {
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SPECIAL_MODE_1)
        {
            LoanPlayerCardClicked(obj.name);
            return;
        }
        if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING)
        {
            return;
        }
        // During the strengthen tutorial a max-level card ignores taps, and in either tutorial the
        // tap is consumed when the step refuses to advance.
        TutorialManager tut = TutorialManager.Instance;
        if (tut.isRunning())
        {
            Tutorial.Category category = Tutorial.Instance.category;
            if (category == Tutorial.Category.TEAMWORK || category == Tutorial.Category.STRENGTHEN)
            {
                if (category == Tutorial.Category.STRENGTHEN)
                {
                    int nIndex = Array.FindIndex(this.PlayerCard, card => card.name == obj.name);
                    if (nIndex != -1)
                    {
                        long id = this.PlayerCardID[nIndex];
                        GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(id);
                        if (info != null && info.isMaxLevel)
                        {
                            //최대 레벨 카드는 터치되지 않는다.
                            return;
                        }
                    }
                    else
                    {
                        Debug.LogWarning("unexpected card was clicked - " + obj.name);
                    }
                }

                if (Tutorial.Instance.Progress(false) == false)
                {
                    return;
                }
            }
        }
        this.PlayCardClickAnimation(-1, false);
        if (TeamManagingMain.Instance.AllPlayerScript == null)
        {
            return;
        }
        TeamManagingMain.Instance.AllPlayerScript.CloseSortButtonPanel();
        PositionMissMatchButtonDownCardID = 0;
        PositionMisMatchMessage_Panel.gameObject.SetActive(false);
        string SelectedCardName = obj.name;
        for (int i = 0; i < PlayerCard.Length; i++)
        {
            if (SelectedCardName == PlayerCard[i].gameObject.name)
            {
                // Error cards cannot be selected.
                if (PlayerCard[i].bErrorCard)
                {
                    return;
                }
                this.SelectBoader_Sprite.gameObject.SetActive(true);
                this.SelectBoader_Sprite.transform.localPosition = new Vector3(PlayerCard_Panel[i].transform.localPosition.x + 2, PlayerCard_Panel[i].transform.localPosition.y - 2, PlayerCard_Panel[i].transform.localPosition.z);
                if (FirstSelectedCardIndex >= 0 && SecondSelectedCardIndex == -1)
                {
                    SecondSelectedCardIndex = i;
                }
                else
                {
                    FirstSelectedCardIndex = i;
                }
                PlayAlphaEffectyCardIndex[i] = true;

                //allSubplayer커서와 유저리스트 커서 하나만 존재해야함
                int nAllSubPlayerIndex = TeamManagingMain.Instance.GetSelectSubPlayerIndex();
                if (TeamManagingMain.Instance.bPlayerCompare == true)
                {
                    if (FirstSelectedCardIndex >= 0)
                    {
                        if (nAllSubPlayerIndex >= 0)
                        {
                            AllPlayer.ManagingPlayerCardData playerData = null;
                            TeamManagingMain.Instance.AllPlayerScript.SubPlayerDataList.TryGetValue(nAllSubPlayerIndex, out playerData);
                            if (playerData != null)
                            {
                                if (PlayerCardID [FirstSelectedCardIndex] != playerData.ID)
                                {
                                    TeamManagingMain.Instance.OpenComparePopup(PlayerCardID [FirstSelectedCardIndex], playerData.ID);
                                }
                                else
                                {
                                    TeamManagingMain.Instance.ClearSelectionCard();
                                }
                            }
                        }
                        else
                        {
                            // 메인카드 둘중 하나선택해서 상세보기
                            if (SecondSelectedCardIndex >= 0)
                            {
                                if (PlayerCardID [FirstSelectedCardIndex] != PlayerCardID [SecondSelectedCardIndex])
                                {
                                    TeamManagingMain.Instance.OpenComparePopup(PlayerCardID [FirstSelectedCardIndex], PlayerCardID [SecondSelectedCardIndex]);
                                }
                                else
                                {
                                    TeamManagingMain.Instance.ClearSelectionCard();
                                }
                                TeamManagingMain.Instance.bPlayerCompare = false;
                            }
                        }
                    }
                }
                else if (TeamManagingMain.Instance.bPlayerChange == true && nAllSubPlayerIndex >= 0 && FirstSelectedCardIndex >= 0)
                {	// 교체 확인
                    TeamManagingMain.Instance.TryChangePlayerCardSlot(FirstSelectedCardIndex, nAllSubPlayerIndex);
                    TeamManagingMain.Instance.ClearSelectionCard();
                }
                else if (TeamManagingMain.Instance.bManagerChange == true && nAllSubPlayerIndex >= 0 && FirstSelectedCardIndex >= 0)
                {	// 교체 확인
                    TeamManagingMain.Instance.TryChangeManagerCardSlot(FirstSelectedCardIndex, nAllSubPlayerIndex);
                    TeamManagingMain.Instance.ClearSelectionCard();
                }
                else if (TeamManagingMain.Instance.bPlayerChange == true && FirstSelectedCardIndex >= 0 && SecondSelectedCardIndex >= 0)
                {	// 교체 확인
                    TeamManagingMain.Instance.TryChangeMainPlayerCardSlot(FirstSelectedCardIndex, SecondSelectedCardIndex);
                    TeamManagingMain.Instance.ClearSelectionCard();
                }
                else if (TeamManagingMain.Instance.bManagerChange == true && FirstSelectedCardIndex >= 0 && SecondSelectedCardIndex >= 0)
                {
                    TeamManagingMain.Instance.ClearSelectionCard();
                    TeamManagingMain.Instance.bManagerChange = false;
                }
                else if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
                {
                    // In the refresh tutorial only players with condition above 2 advance the
                    // step; otherwise the loop is left without opening the detail popup.
                    if (tut.isRunning() && tut.category == Tutorial.Category.REFRESH)
                    {
                        if (FirstSelectedCardIndex == 11)
                        {
                            return; // 매니저 카드 상세보기 불가
                        }

                        GameManager.PlayerInfo playerCard = GameManager.Instance.GetDeckPlayerCardInfo(FirstSelectedCardIndex);
                        if (playerCard.condition > 2)
                        {
                            tut.Progress(false);
                        }
                        else
                        {
                            break;
                        }
                    }

                    this.OpenCardDetailPopup(FirstSelectedCardIndex);
                }
                break;
            }
        }
        SoundManager.Instance.PlaySound(1001, 0f, 1f, false, 0f, null);
    }

    /// <summary>
    /// Opens player or manager detail depending on which owned card the slot holds.
    /// </summary>
    private void OpenCardDetailPopup(int slotIndex)
    {
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.BATTLE_LEAGUE)
        {
            return;
        }

        if (slotIndex < 0 || slotIndex > 11)
        {
            return;
        }

        GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(this.PlayerCardID[slotIndex]);
        if (playerInfo != null)
        {
            TeamManagingMain.Instance.OpenPlayerCardDetail(this.PlayerCardID[slotIndex], slotIndex, true);
        }
        else
        {
            GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(this.PlayerCardID[slotIndex]);
            if (managerInfo != null)
            {
                TeamManagingMain.Instance.OpenManagerCardDetail(this.PlayerCardID[slotIndex], slotIndex, true);

            }
        }
    }

    /// <summary>
    /// Puts an owned manager into a slot and writes the lineup back to GameManager before
    /// rebuilding the card. Returns false when the id is not an owned manager, though the arrays
    /// are already changed by then.
    /// </summary>
    public bool ChangeManagerCardData(int slotIndex, long newManagerCardId, int newManagerCardCode)
    {
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.BATTLE_LEAGUE)
        {
            return false;
        }

        if (0 <= slotIndex && slotIndex < MainPlayerMax) // 0 <= slotIndex < 12
        {
            PlayerCardID[slotIndex] = newManagerCardId;
            PlayerCardCode[slotIndex] = newManagerCardCode;

            this.PlayerDeckSlot_UpdatePlayerID();
            foreach (KeyValuePair<long, object> kvp in GameManager.Instance.myAllManagerCardMap)
            {
                if (kvp.Key == newManagerCardId)
                {
                    PlayerCard[slotIndex].MakeManagerCard(kvp.Key);
                    return true;
                }
            }
        }
        return false;
    }

    //이 함수 다른곳에서 사용하는지 조심해서 봐야함!!! UniqID를 넣어주면 CharacterID가 들어감!!
    public bool ChangeCardData(int slotIndex, long newPlayerCardID)
    {
        GameManager.PlayerInfo playerInfos = GameManager.Instance.GetMyPlayerCardInfo(newPlayerCardID);
        if (playerInfos != null)
        {
            return ChangeCardData(slotIndex, newPlayerCardID, playerInfos.tableOriginCardInfo.index);
        }

        return false;
    }

    //이 함수 다른곳에서 사용하는지 조심해서 봐야함!!! UniqID를 넣어주면 CharacterID가 들어감!!
    public bool ChangeCardData(int slotIndex, long newPlayerCardID, int newPlayerCardCode)
    {
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.BATTLE_LEAGUE)
        {
            return false;
        }

        if (0 <= slotIndex && slotIndex < MainPlayerMax) // 0 <= slotIndex < 12
        {
            PlayerCardID[slotIndex] = newPlayerCardID;
            PlayerCardCode[slotIndex] = newPlayerCardCode;

            this.PlayerDeckSlot_UpdatePlayerID();
            foreach (KeyValuePair<long, object> kvp in GameManager.Instance.myAllPlayerCardMap)
            {
                GameManager.PlayerInfo info = kvp.Value as GameManager.PlayerInfo;
                if (kvp.Key == newPlayerCardID)
                {
                    string posStr = SlotPosition[slotIndex];
                    string playerPosStr = info.tableOriginCardInfo.position;
                    float _matching = TeamManagingMain.CalcPositionMatching(playerPosStr, posStr);
                    bool tempReturn = PlayerCard[slotIndex].MakePlayerCard(info, TeamManagingMain.Instance.ChangeUniform, true, _matching);
                    UpdateMask();
                    return tempReturn;
                }
            }
        }
        return false;
    }

    public void RefreshAllCardCondition()
    {
        for (int i = 0; i < 11; i++)
        {
            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
            if (info != null)
            {
                PlayerCard[i].UpdateConditionSprite(info.condition);
            }
        }
    }

    /// <summary>
    /// Refreshes the position-match face on slots holding owned players.
    /// </summary>
    public void UpdatePositionMatchingEmotion()
    {
        for (int i = 0; i < MainPlayerMax; i++)
        {
            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(this.PlayerCardID[i]);
            if (info != null)
            {
                string idealPos = info.tableOriginCardInfo.position;
                string curPos = SlotPosition [i];
                float _matching = TeamManagingMain.CalcPositionMatching(idealPos, curPos);
                PlayerCard[i].ChangePositinMatchingEmotionSprite(_matching);
            }
        }
    }

    public int GetSelectedCardIndex()
    {
        return this.FirstSelectedCardIndex;
    }

    /// <summary>
    /// -1 when nothing is selected.
    /// </summary>
    public long GetSelectedCardID()
    {
        if (0 <= this.FirstSelectedCardIndex && this.FirstSelectedCardIndex <= 11)
        {
            return this.PlayerCardID[this.FirstSelectedCardIndex];
        }

        return -1;
    }

    public int GetSecondSelectedCardIndex()
    {
        return this.SecondSelectedCardIndex;
    }

    public bool IsSelectionPlayer(long playerID)
    {
        for (int i = 0; i < MainPlayerMax; i++)
        {
            if (playerID == PlayerCardID[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clears both selections and restores full opacity on every card.
    /// </summary>
    public void ClearSelectedCardIndex()
    {
        this.FirstSelectedCardIndex = -1;
        this.SecondSelectedCardIndex = -1;
        this.SelectBoader_Sprite.gameObject.SetActive(false);
        //Sellectioncard알파효과 초기화
        for (int i = 0; i < MainPlayerMax; ++i)
        {
            PlayAlphaEffectyCardIndex [i] = false;
            if (this.PlayerCard[i] != null)
            {
                this.PlayerCard[i].allChildAlpha = 1f;
            }
        }
    }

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
        if (GameManager.Instance.representPlayerId.v != -1)
        {
            GameManager.Instance.representPlayerId.v = -1;
        }
    }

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

    public void SetLeaderSprite_byIndex(int nIndex)
    {
        for (int i = 0; i < 11; i++)
        {
            if (i == nIndex)
            {
                PlayerCard[i].SetTeamLaederSprite(true);
            }
            else
            {
                PlayerCard[i].SetTeamLaederSprite(false);
            }
        }
    }

    public void UpdatePlayerCardData(long id)
    {
        for (int i = 0; i < 11; i++)
        {
            if (PlayerCardID[i] == id)
            {
                GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(id);
                if (info != null)
                {
                    PlayerCard[i].MakePlayerCard(info, TeamManagingMain.Instance.ChangeUniform, false, -1f);
                    break;
                }
            }
        }
    }

    public void UpdateAllPlayerCardData()
    {
        for (int i = 0; i < 11; i++)
        {
            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
            if (info != null)
            {
                PlayerCard[i].MakePlayerCard(info, TeamManagingMain.Instance.ChangeUniform, false,-1f);
            }
        }
    }

    /// <summary>
    /// Team managing only. Sums the eleven players' costs; above the limit the label turns red, the
    /// combine button is disabled and bCostOver is set.
    /// </summary>
    public void UpdateTotalCost()
    {
        if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING)
        {
            return;
        }
        int tempCost = 0;
        for (int i = 0; i < 11; i++)
        {
            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
            if (info != null)
            {
                tempCost += info.tableOriginCardInfo.cost;
            }
        }
        this.SetCostLabel(tempCost);
        this.SetMaxCostLabel();
        if (tempCost > GameManager.Instance.myLimitCost.v)
        {
            this.Cost_Label.color = Color.red;
            this.CostBackground_Sprite.spriteName = "TeamManager_CostMenu_Warning";
            if (TeamManagingMain.Instance != null)
            {
                if (TeamManagingMain.Instance.AllPlayerScript != null)
                {
                    TeamManagingMain.Instance.AllPlayerScript.Combine_Button.isEnabled = false;
                }
                this.bCostOver = true;
            }
        }
        else
        {
            this.Cost_Label.color = this.costBaseColor;
            this.CostBackground_Sprite.spriteName = "TeamManager_CostMenu_normal";
            if (TeamManagingMain.Instance != null)
            {
                if (TeamManagingMain.Instance.AllPlayerScript != null)
                {
                    TeamManagingMain.Instance.AllPlayerScript.Combine_Button.isEnabled = true;
                }
                this.bCostOver = false;
            }
        }
    }
    /// <summary>
    /// Same sum as UpdateTotalCost without changing the view; true when within the limit (equal
    /// counts as within).
    /// </summary>
    public bool CheckCostLimit()
    {
        int tempCost = 0;
        for (int i = 0; i < 11; i++)
        {
            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
            if (info != null)
            {
                tempCost += info.tableOriginCardInfo.cost;
            }
        }
        if (tempCost > GameManager.Instance.myLimitCost.v)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Position name per slot for the formation; unlisted slots stay empty strings, which
    /// CalcPositionMatching then receives.
    /// </summary>
    public void SetSlotPositionData(int formation)
    {
        SlotPosition = new string[11];
        // 초기화
        for (int i = 0; i < 11; i++)
            SlotPosition[i] = string.Empty;

        int idx = 0;
        foreach (KeyValuePair<int, object> kvp in GameManager.Instance.formationMap)
        {
            GameManager.Formation formationInfo = kvp.Value as GameManager.Formation;
            if (idx > 11)
                break;
            if (formationInfo.formation == formation)
            {
                SlotPosition[formationInfo.playerIndex] = formationInfo.position;
                idx++;
            }
        }
    }

    /// <summary>
    /// Shows the power breakdown guide; hides speech while it is open.
    /// </summary>
    private void TeamPowerClicked()
    {
        if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING)
        {
            return;
        }

        GameObject go = Resource.Load<GameObject>("Graphic/UI/UI_Main/Team_Managerment/i_Team_Management_Player");
        if (null != go)
        {
            UIAtlas atlas = go.GetComponent<UIAtlas>();

            if (null != atlas)
            {
                this.GuideImage_Sprite.atlas = atlas;
                this.GuideImage_Sprite.spriteName = "TeamManager_TeamPower_Info";
                this.GuidePlayerPower_Label.gameObject.SetActive(true);
                this.GuideTeamOrganization_Label.gameObject.SetActive(true);
                this.GuideTeamPower_Label.gameObject.SetActive(true);

                GuidePlayerPower_Label.text = ((int)TotalPlayerPower).ToString();
                GuideTeamOrganization_Label.text = ((int)OrganizationValue).ToString();
                GuideTeamPower_Label.text = TeamPower.ToString("F0");

            }
        }
        this.OpenGuideImagePanel(true);
    }
    private void OpenGuideImagePanel(bool bOPen)
    {
        ShowSpeech(!bOPen);
        this.GuideImage_Panel.gameObject.SetActive(bOPen);
    }
    private void CostClicked()
    {
        if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.REFRESH)
        {
            return;
        }

        GameObject go = Resource.Load<GameObject>("Graphic/UI/UI_Main/Team_Managerment/Team_Manager_CARDHELPs");
        if (null != go)
        {
            UIAtlas atlas = go.GetComponent<UIAtlas>();

            if (null != atlas)
            {
                this.GuideImage_Sprite.atlas = atlas;
                this.GuideImage_Sprite.spriteName = "TeamManager_TeamCost_Info";
                this.GuidePlayerPower_Label.gameObject.SetActive(false);
                this.GuideTeamOrganization_Label.gameObject.SetActive(false);
                this.GuideTeamPower_Label.gameObject.SetActive(false);
            }
        }
        this.OpenGuideImagePanel(true);
    }
    private void QuestionButtonDown()
    {
        TeamManagingMain.Instance.OpenHelpPage(true);
    }
    private void GuideClicked()
    {
        this.OpenGuideImagePanel(false);
    }
    private void GuideCloseButtonDown()
    {
        this.OpenGuideImagePanel(false);
    }
    /// <summary>
    /// A second tap on the same card, or id -1, closes the message.
    /// </summary>
    public void ShowPositionMissMatchMessage(long id = -1, float positionMatchingPercent = 0)
    {
        if (id == PositionMissMatchButtonDownCardID || id == -1)
        {
            PositionMisMatchMessage_Panel.gameObject.SetActive(false);
            PositionMissMatchButtonDownCardID = 0;
            return;
        }

        for (int i = 0; i < 11; i++)
        {
            if (PlayerCardID[i] == id)
            {
                PositionMissMatchButtonDownCardID = id;
                PositionMisMatchMessage_Panel.gameObject.SetActive(true);
                PositionMisMatchMessage_Panel.transform.localPosition = new Vector3(PlayerCard_Panel[i].transform.localPosition.x +
                87f, PlayerCard_Panel[i].transform.localPosition.y + 82f, -200);
                // Shows the match percentage rounded to a whole number.
                PositionMisMatchMessage_Label.text = (positionMatchingPercent).ToString("F0");
                break;
            }
        }
    }

    public void ShowOrganizationButton(bool bShow)
    {
        OrganizationChart_Button.gameObject.SetActive(bShow);
    }

    public void ShowOrganizationChart(bool bShow)
    {
        OrganizationChart_Panel.gameObject.SetActive(bShow);
    }

    public void ShowOrganizationValue(bool bShow)
    {
        OrganizationValue_Panel.gameObject.SetActive(bShow);
    }

    public void ShowCostPanel(bool bShow)
    {
        Cost_Panel.gameObject.SetActive(bShow);
    }

    public void ShowFormation(bool bShow)
    {
        FormationAndCost_Panel.gameObject.SetActive(bShow);
    }

    public void ShowManager(bool bShow)
    {
        ManagerBackground_Sprite.gameObject.SetActive(bShow);
        PlayerCard_Panel[11].gameObject.SetActive(bShow);
    }

    /// <summary>
    /// Emblem for slots whose nation set code equals nationCode, or for every owned card in
    /// show-all mode; managers compare their nation_code.
    /// </summary>
    public void ShowNationEmblem(bool bShow, int nationCode = -1)
    {
        for (int i = 0; i < MainPlayerMax; ++i)
        {
            this.PlayerCard[i].ShowEmblem(false);
            if (bShow == true)
            {
                GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
                if (info != null)
                {
                    if (GameManager.Instance.bTeamManagingShowAllNationEmblem == true)
                    {
                        this.PlayerCard[i].ShowEmblem(true, 0);
                    }
                    else if (info.tableOriginCardInfo.set_nation_code == nationCode)
                    {
                        this.PlayerCard[i].ShowEmblem(true, 0);
                    }
                }
                else
                {
                    GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[i]);
                    if (managerInfo != null)
                    {
                        if (GameManager.Instance.bTeamManagingShowAllNationEmblem == true)
                        {
                            this.PlayerCard[i].ShowEmblem(true, 0);
                        }
                        else if (managerInfo.tableOriginCardInfo.nation_code == nationCode)
                        {
                            this.PlayerCard[i].ShowEmblem(true, 0);
                        }
                    }
                }
            }
        }
    }

    public void ShowClubEmblem(bool bShow, int clubCode = -1)
    {
        for (int i = 0; i < MainPlayerMax; ++i)
        {
            this.PlayerCard[i].ShowEmblem(false);
            if (bShow == true)
            {
                GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
                if (info != null)
                {
                    if (GameManager.Instance.bTeamManagingShowAllClubEmblem == true)
                    {
                        this.PlayerCard[i].ShowEmblem(true, 1);
                    }
                    else if (info.tableOriginCardInfo.set_club_code == clubCode)
                    {
                        this.PlayerCard[i].ShowEmblem(true, 1);
                    }
                }
                else
                {
                    GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID[i]);
                    if (managerInfo != null)
                    {
                        if (GameManager.Instance.bTeamManagingShowAllClubEmblem == true)
                        {
                            this.PlayerCard[i].ShowEmblem(true, 1);
                        }
                        else if (managerInfo.tableOriginCardInfo.club_code == clubCode)
                        {
                            this.PlayerCard[i].ShowEmblem(true, 1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grade emblem on every owned player; managers and empty slots get none.
    /// </summary>
    public void ShowMaxGradeEmblem(bool bShow)
    {
        for (int i = 0; i < MainPlayerMax; ++i)
        {
            if (bShow == true)
            {
                GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
                if (info != null)
                {
                    this.PlayerCard[i].ShowEmblem(true, 2);
                }
                else
                {
                    this.PlayerCard[i].ShowEmblem(false);
                }
            }
            else
            {
                this.PlayerCard[i].ShowEmblem(false);
            }
        }
    }

    /// <summary>
    /// The four range checks below decide which set decks get the special nation or club
    /// background.
    /// </summary>
    private bool IsSClassNationSetDeck(int setdeckIndex)
    {
        if (579 <= setdeckIndex && setdeckIndex <= 588)
        {
            return true;
        }
        return false;
    }

    private bool IsSClassClubSetDeck(int setdeckIndex)
    {
        if (589 <= setdeckIndex && setdeckIndex <= 611)
        {
            return true;
        }
        return false;
    }

    private bool IsRClassNationSetDeck(int setdeckIndex)
    {
        if (666 <= setdeckIndex && setdeckIndex <= 675)
        {
            return true;
        }
        return false;
    }

    private bool IsRClassClubSetDeck(int setdeckIndex)
    {
        if (676 <= setdeckIndex && setdeckIndex <= 698)
        {
            return true;
        }
        return false;
    }

    public void UpdateAllEmblem()
    {
        for (int i = 0; i < MainPlayerMax; i++)
        {
            this.UpdateEmblemForPlayerChange(i);
        }
    }

    /// <summary>
    /// Redraws one slot's emblem from the current sort. In show-all mode every slot gets one, owned
    /// or not. When the slot is not an owned player the manager in slot 11 is checked, whatever
    /// slotIndex is.
    /// </summary>
    public void UpdateEmblemForPlayerChange(int slotIndex)
    {
        long playerCardId = 0;
        this.PlayerCard[slotIndex].ShowEmblem(false);

        // 국가방출 모든 국가의 엠블럼을 보여줌
        if (GameManager.Instance.bTeamManagingShowAllNationEmblem == true)
        {
            this.PlayerCard[slotIndex].ShowEmblem(true, 0);
        }
        else if (GameManager.Instance.bTeamManagingShowAllClubEmblem == true)
        {
            this.PlayerCard[slotIndex].ShowEmblem(true, 1);
        }
        else if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.NATION)
        {
            playerCardId = this.PlayerCardID[slotIndex];
            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardId);
            if (playerInfo != null)
            {
                if (playerInfo.tableOriginCardInfo.set_nation_code == GameManager.Instance.TeamManagingSortNationCode)
                {
                    this.PlayerCard[slotIndex].ShowEmblem(true, 0);
                }
            }
            else
            {
                GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(this.PlayerCardID[11]);
                if (managerInfo != null)
                {
                    if (managerInfo.tableOriginCardInfo.nation_code == GameManager.Instance.TeamManagingSortNationCode)
                    {
                        this.PlayerCard[11].ShowEmblem(true, 0);
                    }
                }
            }
        }
        else if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.CLUB)
        {
            playerCardId = this.PlayerCardID[slotIndex];
            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardId);
            if (playerInfo != null)
            {
                if (playerInfo.tableOriginCardInfo.set_club_code == GameManager.Instance.TeamManagingSortClubCode)
                {
                    this.PlayerCard[slotIndex].ShowEmblem(true, 1);
                }
            }
            else
            {
                GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(this.PlayerCardID[11]);
                if (managerInfo != null)
                {
                    if (managerInfo.tableOriginCardInfo.club_code == GameManager.Instance.TeamManagingSortClubCode)
                    {
                        this.PlayerCard[11].ShowEmblem(true, 1);
                    }
                }
            }
        }
        else if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.MAX_GRADE)
        {
            playerCardId = this.PlayerCardID[slotIndex];
            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardId);
            if (playerInfo != null)
            {
                this.PlayerCard[slotIndex].ShowEmblem(true, 2);
            }
        }
    }

    /// <summary>
    /// Highlights slots for a position and its partner position (wide and central pairs; GK has
    /// none). Example: "CM" highlights CM slots fully and WM slots as recommended.
    /// </summary>
    public void ShowRecommendCard(string playerPosition)
    {
        string[,] JohapPosition =
        {
            {"WF", "CF"}, {"CF", "WF"}, {"WM", "CM"}, {"CM", "WM"}, {"CB", "WB"}, {"WB", "CB"}, {"GK", ""}
        };
        string recommendPosition = string.Empty;
        string completeRecommendPosition = playerPosition;

        for (int i = 0; i < JohapPosition.Length / 2; i++)
        {
            if (JohapPosition[i, 0] == completeRecommendPosition)
            {
                recommendPosition = JohapPosition[i, 1];
                break;
            }
        }

        this.UpdateRecommendCard(completeRecommendPosition, recommendPosition);
    }

    /// <summary>
    /// Finds the slot's position in the pending formation, then highlights matching slots here and
    /// in the bench list.
    /// </summary>
    public void ShowRecommendCard(int slotIndex)
    {
        string[,] JohapPosition =
        {
            {"WF", "CF"}, {"CF", "WF"}, {"WM", "CM"}, {"CM", "WM"}, {"CB", "WB"}, {"WB", "CB"}, {"GK", ""}
        };
        string recommendPosition = string.Empty;
        string completeRecommendPosition = string.Empty;

        if (0 <= slotIndex && slotIndex < 11)
        {
            foreach (KeyValuePair<int, object> kvp in GameManager.Instance.formationMap)
            {
                GameManager.Formation formationTable = kvp.Value as GameManager.Formation;

                if (formationTable.formation == TeamManagingMain.Instance.ChangeFormation)
                {
                    if (formationTable.playerIndex == slotIndex)
                    {
                        completeRecommendPosition = formationTable.position;
                        break;
                    }
                }
            }

            for (int i = 0; i < JohapPosition.Length / 2; i++)
            {
                if (JohapPosition[i, 0] == completeRecommendPosition)
                {
                    recommendPosition = JohapPosition[i, 1];
                    break;
                }
            }

            this.UpdateRecommendCard(completeRecommendPosition, recommendPosition);
            TeamManagingMain.Instance.AllPlayerScript.UpdateRecommendCard(completeRecommendPosition, recommendPosition);
        }
    }


    /// <summary>
    /// Full matches are recorded first, so GetFirstRecommendPlayerPositionIndex returns a
    /// full-match slot when any exists. Cards with a running timer are not highlighted but still
    /// recorded.
    /// </summary>
    private void UpdateRecommendCard(string completeRecommendPosition, string recommendPosition)
    {
        // 초기화
        for (int i = 0; i < CompleteRecommendPlayerPositionIndex.Length; i++)
        {
            CompleteRecommendPlayerPositionIndex[i] = -1;
        }

        // 완벽합치는 포지션에 대한 처리

        int idx = 0;
        foreach (KeyValuePair<int, object> kvp in GameManager.Instance.formationMap)
        {
            GameManager.Formation formationInfo = kvp.Value as GameManager.Formation;
            if (formationInfo.formation == TeamManagingMain.Instance.ChangeFormation && formationInfo.position == completeRecommendPosition)
            {
                if (PlayerCard[formationInfo.playerIndex].IsTimer == false)
                {
                    PlayerCard[formationInfo.playerIndex].ShowCompleteRecommend(true);
                }
                CompleteRecommendPlayerPositionIndex[idx] = formationInfo.playerIndex;
                idx++;
            }
        }

        foreach (KeyValuePair<int, object> kvp in GameManager.Instance.formationMap)
        {
            GameManager.Formation formationInfo = kvp.Value as GameManager.Formation;
            if (formationInfo.formation == TeamManagingMain.Instance.ChangeFormation && formationInfo.position == recommendPosition)
            {
                if (PlayerCard[formationInfo.playerIndex].IsTimer == false)
                {
                    PlayerCard[formationInfo.playerIndex].ShowRecommend(true);
                }
                CompleteRecommendPlayerPositionIndex[idx] = formationInfo.playerIndex;
                idx++;
            }
        }

    }

    public int GetFirstRecommendPlayerPositionIndex()
    {
        return CompleteRecommendPlayerPositionIndex[0];
    }

    /// <summary>
    /// Only turns off full-match marks.
    /// </summary>
    public void ClearRecommendCard()
    {
        // 추천 포지션 이미지 Off
        for (int i = 0; i < 11; i++)
        {
            PlayerCard[i].ShowCompleteRecommend(false);
        }
    }

    /// <summary>
    /// 조직력 챠트 온오프
    /// </summary>
    private void OrganizationChartButtonDown()
    {
        if (TutorialManager.Instance.isRunning())
        {
            if (!TutorialManager.Instance.Progress(false))
            {
                return;
            }
        }

        OrganizationChartButtonDownCount_DevFunc++;
        if (OrganizationChartButtonDownCount_DevFunc == 2)
        {
            bShut_the_fuck_up = !bShut_the_fuck_up;
            PlayerSpeechBubble_Panel.gameObject.SetActive(!bShut_the_fuck_up);
            OrganizationChartButtonDownCount_DevFunc = 0;
        }
        this.OrganizationChartBackground_Sprite.spriteName = OrganizationOnOff ? "TeamManager_organizationButton_OFF" : "TeamManager_organizationButton_ON";
        OrganizationOnOff = !OrganizationOnOff;
        if (OrganizationOnOff == true)
        {
            UpdateOrganizationChart();
        }
        OrganizationChart_Panel.gameObject.SetActive(OrganizationOnOff);
        ShowOrganizationValue(OrganizationOnOff);

        UpdateSpeechData();

    }

    /// <summary>
    /// Unknown formations give an empty string; 343000 also maps to "3-4-3".
    /// </summary>
    public string GetFormationString(int formation)
    {
        switch (formation)
        {
            case 442:
                return "4-4-2";

            case 433:
                return "4-3-3";

            case 343:
            case 343000:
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
        }
        return "";
    }

    /// <summary>
    /// Also controls Update's timer through bShut_the_fuck_up.
    /// </summary>
    public void ShowSpeech(bool visible)
    {
        bShut_the_fuck_up = !visible;
        PlayerSpeechBubble_Panel.gameObject.SetActive(visible);
    }

    /// <summary>
    /// Picks one random player with a warning (low condition, position match below 90%, or at the
    /// level cap with a higher grade available) and shows a matching line; with no warnings a
    /// cheerful line goes over a random slot.
    /// </summary>
    private void UpdateSpeechData()
    {
        if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING)
        {
            return;
        }
        if (this.bShut_the_fuck_up == true)
        {
            return;
        }
        string[,] SpeechStr = new string[11, 3];

        //컨디션
        string[] Speech_Condition = { "컨디션이 바닥이네", "회복이 필요해", "기분이 안 좋아", "감기몸살인가", "힘들어", "몸 상태가 별로야" };
        //포지션
        string[] Speech_PositionMatching = { "이자리 불편해", "내 포지션이 아니야", "자리 변경 필요해", "여긴 어디? ", "저기가 명당인데" };
        //강화
        string[] Speech_Grade = { "내 한계가 궁금해", "난 진화할 수 있어", "이제 최고레벨이야", "한 등급 더 올라가자" };
        //ETC
        string[] Speech_ETC = { "새로운 지도력이 필요해", "조직력이 너무 낮아!" };
        //NoWarning
        string[] Speech_NoWarning = { "좋은 날씨!!", "오늘 기분 최고! ", "푸하하~ 나는 무적이다.", " 반가워~", "와하하~ 박살 내주마" };

        bool[,] IsCondtion = new bool[11, 3];

        for (int i = 0; i < 11; i++)
        {
            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
            if (info != null)
            {
                //컨디션
                IsCondtion[i, 0] = false;
                switch (info.condition)
                {
                    case 3:
                    case 4:
                        // Range's upper bound is exclusive, so these entries never pick the last
                        // string; the final choice below uses the full length.
                        SpeechStr[i, 0] = Speech_Condition[UnityEngine.Random.Range(0, Speech_Condition.Length - 1)];
                        IsCondtion[i, 0] = true;
                        break;

                    default:
                        break;
                }
                //포지션
                IsCondtion[i, 1] = false;
                if (this.PlayerCard[i].PositionMatchingPercent < 90f)
                {
                    GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
                    SpeechStr[i, 1] = Speech_PositionMatching[UnityEngine.Random.Range(0, Speech_PositionMatching.Length - 1)];
                    IsCondtion[i, 1] = true;
                }

                //강화가능
                IsCondtion[i, 2] = false;

                if (info.tableOriginCardInfo.maxgrade > info.tableOriginCardInfo.grade)
                {
                    switch (info.tableOriginCardInfo.grade)
                    {
                        case (int)(GameManager.PLAYERGRADE.ORDINARY):
                            if (info.level >= PlayerCardEvolutionPopup.NormalGradeMaxLevel)
                            {
                                SpeechStr[i, 2] = Speech_Grade[UnityEngine.Random.Range(0, Speech_Grade.Length - 1)];
                                IsCondtion[i, 2] = true;
                            }
                            break;

                        case (int)(GameManager.PLAYERGRADE.SPECIAL):
                            if (info.level >= PlayerCardEvolutionPopup.SpecialGradeMaxLevel)
                            {
                                SpeechStr[i, 2] = Speech_Grade[UnityEngine.Random.Range(0, Speech_Grade.Length - 1)];
                                IsCondtion[i, 2] = true;
                            }
                            break;

                        case (int)(GameManager.PLAYERGRADE.RARE):
                            if (info.level >= PlayerCardEvolutionPopup.RareGradeMaxLevel)
                            {
                                SpeechStr[i, 2] = Speech_Grade[UnityEngine.Random.Range(0, Speech_Grade.Length - 1)];
                                IsCondtion[i, 2] = true;
                            }
                            break;

                        case (int)(GameManager.PLAYERGRADE.ELITE):
                            if (info.level >= PlayerCardEvolutionPopup.EliteGradeMaxLevel)
                            {
                                SpeechStr[i, 2] = Speech_Grade[UnityEngine.Random.Range(0, Speech_Grade.Length - 1)];
                                IsCondtion[i, 2] = true;
                            }
                            break;

                        case (int)(GameManager.PLAYERGRADE.LEGEND):
                            if (info.level >= PlayerCardEvolutionPopup.LegendGradeMaxLevel)
                            {
                                SpeechStr[i, 2] = Speech_Grade[UnityEngine.Random.Range(0, Speech_Grade.Length - 1)];
                                IsCondtion[i, 2] = true;
                            }
                            break;
                    }
                }
            }
        }
        Dictionary<int, System.Collections.ArrayList> rnd = new Dictionary<int, System.Collections.ArrayList>();

        //선택가능목록
        for (int i = 0; i < 11; ++i)
        {
            System.Collections.ArrayList _IsCondtion = new System.Collections.ArrayList();

            for (int j = 0; j < 3; ++j)
            {
                if (IsCondtion[i, j] == true)
                {
                    _IsCondtion.Add(j);

                    GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID[i]);
                    if (info != null)
                    {
                        string _type = string.Empty;
                        if (j == 0)
                        {
                            _type = "컨디션";
                        }
                        else if (j == 1)
                        {
                            _type = "적합도";
                        }
                        else if (j == 1)
                        {
                            _type = "강화가능";
                        }
                    }
                }
            }
            if (_IsCondtion.Count > 0)
            {
                rnd.Add(i, _IsCondtion);
            }
        }

        // Takes the _rnd1-th entry in dictionary order; with no warnings rnd is empty, _rnd3 stays
        // -1 and the no-warning branch runs.
        int _rnd1 = UnityEngine.Random.Range(0, rnd.Count);
        int _p1 = 0;
        long _rnd2 = -1;
        int _rnd3 = -1;
        foreach (KeyValuePair<int, System.Collections.ArrayList> kvp in rnd)
        {
            if (_p1 == _rnd1)
            {
                _rnd2 = kvp.Key;
                _rnd3 = (int)(kvp.Value[UnityEngine.Random.Range(0, kvp.Value.Count)]);
                break;
            }
            _p1++;
        }

        string speech = string.Empty;
        if (0 <= _rnd3 && _rnd3 <= 2)
        {
            if (_rnd3 == 0)
            {
                speech = Speech_Condition[UnityEngine.Random.Range(0, Speech_Condition.Length)];
            }
            else if (_rnd3 == 1)
            {
                speech = Speech_PositionMatching[UnityEngine.Random.Range(0, Speech_PositionMatching.Length)];
            }
            else if (_rnd3 == 2)
            {
                speech = Speech_Grade[UnityEngine.Random.Range(0, Speech_Grade.Length)];
            }
            PlayerSpeechBubble_Panel.gameObject.SetActive(true);
            this.PlayerSpeechBubble_Label.text = speech;
            PlayerSpeechBubble_Panel.transform.localPosition = new Vector3(PlayerCard_Panel[_rnd2].transform.localPosition.x + 30, PlayerCard_Panel[_rnd2].transform.localPosition.y + 90, -550);
        }
        else if (_rnd3 == -1)
        {
            speech = Speech_NoWarning[UnityEngine.Random.Range(0, Speech_NoWarning.Length)];
            int _r = UnityEngine.Random.Range(0, 11);
            PlayerSpeechBubble_Panel.gameObject.SetActive(true);
            this.PlayerSpeechBubble_Label.text = speech;
            PlayerSpeechBubble_Panel.transform.localPosition = new Vector3(PlayerCard_Panel[_r].transform.localPosition.x + 30, PlayerCard_Panel[_r].transform.localPosition.y + 90, -550);
        }
    }
    /// <summary>
    /// 255 remaining or the default item is shown as infinite.
    /// </summary>
    public void UpdateEquipItemCount()
    {
        int shoesCode = 0;
        int uniformCode = 0;
        int maskCode = 0;
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            shoesCode = TeamManagingMain.Instance.ChangeShoes;
            uniformCode = TeamManagingMain.Instance.ChangeUniform;
        }
        else
        {
            shoesCode = GameManager.Instance.myShoesDeckCode.v;
            uniformCode = GameManager.Instance.myUniformDeckCode.v;
        }
        foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList)
        {
            if (item.itemCard.GetItemCode() == shoesCode)
            {
                if (shoesCode == GameManager.Instance.myDefaultShoesDeckCode.v || item.remainCount == 255)
                {
                    this.ShoesCount_Label.text = "∞";
                }
                else
                {
                    this.ShoesCount_Label.text = item.remainCount.ToString();
                }

            }
            else if (item.itemCard.GetItemCode() == uniformCode)
            {
                if (uniformCode == GameManager.Instance.myDefaultUniformDeckCode.v || item.remainCount == 255)
                {
                    this.UniformCount_Label.text = "∞";
                }
                else
                {
                    this.UniformCount_Label.text = item.remainCount.ToString();
                }
            }
            else if (item.itemCard.GetItemCode() == maskCode)
            {
            }
        }
    }

    /// <summary>
    /// Enables or disables the card's collider so taps are blocked during tutorial steps.
    /// </summary>
    public void CardTouchBlock_for_Tutorial(int index, bool bBlock = true)
    {
        if (bBlock == true)
        {
            if (this.PlayerCard[index] != null)
            {
                BoxCollider SubPlayerCardBoxCollider = this.PlayerCard[index].GetComponent<BoxCollider>();
                if (SubPlayerCardBoxCollider != null)
                {
                    SubPlayerCardBoxCollider.enabled = false;
                }
            }
        }
        else
        {
            if (this.PlayerCard[index] != null)
            {
                BoxCollider SubPlayerCardBoxCollider = this.PlayerCard[index].GetComponent<BoxCollider>();
                if (SubPlayerCardBoxCollider != null)
                {
                    SubPlayerCardBoxCollider.enabled = true;
                }
            }
        }

    }
    /// <summary>
    /// Sets SetCode to the manager's club or nation bonus code when the set matches; nation wins
    /// when both match. Leaves SetCode unchanged otherwise.
    /// </summary>
    public void ManagerSetCode(int managerCode, int setDeckCode)
    {
        GameManager.ManagerCardTable managerCardTable = GameManager.Instance.GetManagerTableData(managerCode);
        if (managerCardTable != null)
        {
            GameManager.SetDeckTable setdeckTable = GameManager.Instance.GetSetDeckTableData(setDeckCode);
            if (setdeckTable != null)
            {
                if (setdeckTable.set_code == managerCardTable.club_code || setdeckTable.set_code == managerCardTable.nation_code)
                {
                    if (setdeckTable.set_code == managerCardTable.club_code)
                    {
                        SetCode = managerCardTable.club_set_code;
                    }
                    if (setdeckTable.set_code == managerCardTable.nation_code)
                    {
                        SetCode = managerCardTable.nation_set_code;
                    }
                }
            }
        }
    }
    private bool AbilityAdd(float add)
    {
        if (add != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Opponent view for single league using 64-bit codes cast to int.
    /// </summary>
    public void ShowForSingleLeague(GameManager.SingleLeagueVsTeamInfo teamInfo, int teamPower, int setDeckCode)
    {
        ShowHideObjects(true);
        PlayerCardCode = new int[MainPlayerMax];
        MakeCardsForSingleLeague(teamInfo);

        int formation = 0;
        SetPlayerCardOnPositionForSingleLeague((int)teamInfo.vsTeamFormation);

        Cost_Label.gameObject.SetActive(true);
        MaxCost_Label.gameObject.SetActive(false);

        //연습챠트‥.
        int cost = 0;
        for (int i = 0; i < 11; ++i)
        {
            GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable((int)teamInfo.playerCardCode[i]);
            if (playerCard != null)
                cost += playerCard.cost;
        }

        SetCostLabel(cost);

        ShowNoticeIconPanel(false);
        TeamPowerLabel.text = teamPower.ToString();

        UpdateSetDeck(setDeckCode);

        //매니저 세트 효과
        UpdateSetDeckAvilityAndBottomFormation_forOtherScene(setDeckCode, teamInfo.managerCardCode, (int)teamInfo.vsTeamFormation);
    }

    /// <summary>
    /// Same badge as UpdateManagerSetdeck but from table codes; grades other than 0 and 1 all get
    /// the top badge.
    /// </summary>
    private void UpdateManagerSetDeckByCode(int managerCode, int setDeckCode)
    {
        string spriteNameString = string.Empty;
        GameManager.ManagerCardTable managerCardTable = GameManager.Instance.GetManagerTableData(managerCode);
        if (managerCardTable != null)
        {
            GameManager.SetDeckTable setdeckTable = GameManager.Instance.GetSetDeckTableData(setDeckCode);
            if (setdeckTable != null)
            {
                if (setdeckTable.set_code == managerCardTable.club_code || setdeckTable.set_code == managerCardTable.nation_code)
                {
                    if (managerCardTable.grade == 0)
                    {
                        spriteNameString = "Popup_Battle_Icon_setdeck_001";
                    }
                    else if (managerCardTable.grade == 1)
                    {
                        spriteNameString = "Popup_Battle_Icon_setdeck_002";
                    }
                    else if (managerCardTable.grade == 3)
                    {
                        spriteNameString = "Popup_Battle_Icon_setdeck_003";
                    }
                    else if (managerCardTable.grade == 5)
                    {
                        spriteNameString = "Popup_Battle_Icon_setdeck_003";
                    }
                    else
                    {
                        spriteNameString = "Popup_Battle_Icon_setdeck_003";
                    }
                }
            }
        }
        if (spriteNameString.Length == 0)
        {
            SetDeckAbilityManagerGrade_Sprite.gameObject.SetActive(false);
            SetDeck_ManagerGrade_EF.gameObject.SetActive(false);
        }
        else
        {
            SetDeckAbilityManagerGrade_Sprite.gameObject.SetActive(true);
            SetDeckAbilityManagerGrade_Sprite.spriteName = spriteNameString;
            SetDeck_ManagerGrade_EF.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns a copy, so changes to it do not touch the saved arrays.
    /// </summary>
    public long[] GetPlayerSavedID(int deckSlotIndex)
    {
        long[] savedPlayerCardList = new long[12];
        for (int i = 0; i < 12; ++i)
        {
            savedPlayerCardList[i] = this.PlayerSavedID[deckSlotIndex, i];
        }

        return savedPlayerCardList;
    }

    public long[] GetCurrentPlayerDeckSlotSavedID()
    {
        return GetPlayerSavedID(this.CurrentPlayerDeckSlotIndex);
    }

    public long GetCurrentPlayerDeckSlotSavedID(int slotIndex)
    {
        return this.PlayerSavedID[this.CurrentPlayerDeckSlotIndex, slotIndex];
    }

    public int[] GetPlayerSavedCode(int deckSlotIndex)
    {
        int[] savedPlayerCardCodeList = new int[12];
        for (int i = 0; i < 12; ++i)
        {
            savedPlayerCardCodeList[i] = this.PlayerSavedCode[deckSlotIndex, i];
        }

        return savedPlayerCardCodeList;
    }

    public int[] GetCurrentPlayerDeckSlotSavedCode()
    {
        return GetPlayerSavedCode(this.CurrentPlayerDeckSlotIndex);
    }

    public int GetCurrentPlayerDeckSlotSavedCode(int slotIndex)
    {
        return this.PlayerSavedCode[this.CurrentPlayerDeckSlotIndex, slotIndex];
    }

    /// <summary>
    /// Points the view at the active lineup (1-based to 0-based) and prepares animators and effects
    /// once.
    /// </summary>
    public void InitializePlayerDeckSlot()
    {
        this.CurrentPlayerDeckSlotIndex = GameManager.Instance.ActiveTeamCardDeckIndex - 1;
        this.PlayerDeckSlotNumber_Label.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1600), this.CurrentPlayerDeckSlotIndex + 1);
        this.PlayerDeckSlotName_Label.text = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].DeckName;

        if (this.PlayerCardRootMoveAnim == null)
        {
            this.PlayerCardRootMoveAnim = this.PlayerCardRoot_Panel.gameObject.GetComponent<Animator>();
            this.PlayerCardRootMoveAnim.runtimeAnimatorController = this.PlayerCardRootMoveRAC;
            this.PlayerCardRootMoveAnim.StartPlayback();
        }

        if (this.ActiveDeckEffectAnim_Panel01 == null)
        {
            this.ActiveDeckEffectAnim_Panel01 = this.ActiveDeckEffect_Panel.gameObject.GetComponent<Animator>();
            this.ActiveDeckEffectAnim_Panel01.runtimeAnimatorController = this.ActiveDeckEffectRAC01;
            this.ActiveDeckEffectAnim_Panel01.StartPlayback();
        }

        if (this.ActiveDeckEffectAnim_Panel02 == null)
        {
            // Both animator fields get the same component, so the second controller replaces the
            // first.
            this.ActiveDeckEffectAnim_Panel02 = this.ActiveDeckEffect_Panel.gameObject.GetComponent<Animator>();
            this.ActiveDeckEffectAnim_Panel02.runtimeAnimatorController = this.ActiveDeckEffectRAC02;
            this.ActiveDeckEffectAnim_Panel02.StartPlayback();
        }

        if (this.UsePlayerDeckSlot_Button_EF == null)
        {
            this.UsePlayerDeckSlot_Button_EF = Resource.Load<GameObject>("Graphic/Effect/Prefab/UsePlayerDeckSlot_Button_EF");
            this.UsePlayerDeckSlot_Button_EF = UnityEngine.GameObject.Instantiate(this.UsePlayerDeckSlot_Button_EF) as GameObject;
            this.UsePlayerDeckSlot_Button_EF.name = "UsePlayerDeckSlot_Button_EF";
            this.UsePlayerDeckSlot_Button_EF.transform.parent = this.UsePlayerDeckSlotSprite_Panel.transform;
            this.UsePlayerDeckSlot_Button_EF.transform.localPosition = new Vector3(0, -2, 0);
            this.UsePlayerDeckSlot_Button_EF.transform.localScale = Vector3.one;
            this.UsePlayerDeckSlot_Button_EF.transform.localRotation = Quaternion.identity;
            this.UsePlayerDeckSlot_Button_EF.gameObject.SetActive(false);
        }

        this.ActiveDeckEffect_Panel.gameObject.SetActive(false);

        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING && TeamManagingMain.Instance.bMultiSetFunctionActive == true)
        {
            ChangePlayerDeckSlot();
        }
    }

    /// <summary>
    /// Server lineup numbers are 1-based.
    /// </summary>
    public int GetCurrentPlayerDeckSlotServerIndex()
    {
        return this.CurrentPlayerDeckSlotIndex + 1;
    }

    /// <summary>
    /// Asks the server to unlock lineup number ActiveTeamCardDeckCount + 1.
    /// </summary>
    private void SendActiveNewPlayerDeckSlot()
    {
        NetManager.Instance.MultiDeckExpansionRequest(new NetManager.CallBackFunc(ActiveNewPlayerDeckSlotResult), GameManager.Instance.ActiveTeamCardDeckCount + 1, string.Empty);
    }

    private void ActiveNewPlayerDeckSlotResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            GameManager.Instance.topBarMenu.UpdateAll();
            this.ActiveNewPlayerDeckSlot();

            FenretoLogManager.Instance.ActiveNewPlayerDeckSlot(this.NeedCashForLog, GameManager.Instance.ActiveTeamCardDeckCount);

            if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.MULTIDECK)
            {
                if (!Tutorial.Instance.Progress(false))
                {
                    return;
                }

                TutorialManager.Instance.SetProperty(Tutorial.Category.MULTIDECK, -1);
                TutorialManager.Instance.SaveInfo(Tutorial.Category.MULTIDECK);
            }
        }
    }

    /// <summary>
    /// Unlocks the next lineup as a copy of the active one: players, formation, leader and set
    /// decks.
    /// </summary>
    private void ActiveNewPlayerDeckSlot()
    {
        this.DeactiveDeckSlot_Panel.gameObject.SetActive(false);
        this.PlayerCardRoot_Panel.gameObject.SetActive(true);

        // No-op once all five lineups are unlocked.
        if (GameManager.Instance.ActiveTeamCardDeckCount >= MaxPlayerDeckSlot)
        {
            return;
        }

        bPrevDeckIsDeactive = false;

        GameManager.Instance.ActiveTeamCardDeckCount += 1;
        this.CurrentPlayerDeckSlotIndex = GameManager.Instance.ActiveTeamCardDeckCount - 1;

        int prevDeckIndex = GameManager.Instance.ActiveTeamCardDeckIndex - 1;
        GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID = new long[12];
        for (int i = 0; i < 12; ++i)
        {
            GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID[i] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[prevDeckIndex].PlayerCardID[i];

            this.PlayerSavedID[this.CurrentPlayerDeckSlotIndex, i] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[prevDeckIndex].PlayerCardID[i];
            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(this.PlayerSavedID[this.CurrentPlayerDeckSlotIndex, i]);
            if (playerInfo != null)
            {
                this.PlayerSavedCode[this.CurrentPlayerDeckSlotIndex, i] = playerInfo.tableOriginCardInfo.index;
            }
            else
            {
                GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(this.PlayerSavedID[this.CurrentPlayerDeckSlotIndex, i]);
                if (managerInfo != null)
                {
                    this.PlayerSavedCode[this.CurrentPlayerDeckSlotIndex, i] = managerInfo.tableOriginCardInfo.index;
                }
            }
        }
        GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].nFormationIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[prevDeckIndex].nFormationIndex;
        GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].LeaderPlayerCardID = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[prevDeckIndex].LeaderPlayerCardID;
        GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].ManagerSetDeckIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[prevDeckIndex].ManagerSetDeckIndex;
        GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].SetDeckIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[prevDeckIndex].SetDeckIndex;
        SetLeaderSprite(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].LeaderPlayerCardID);

        this.ChangePlayerDeckSlot();

        // Case 6 cannot occur because the count stops at five.
        switch (GameManager.Instance.ActiveTeamCardDeckCount)
        {
            case 2:
                this.NumberText_Sprite.spriteName = "MultyDeck_HelpString00_01";
                break;

            case 3:
                this.NumberText_Sprite.spriteName = "MultyDeck_HelpString00_02";
                break;

            case 4:
                this.NumberText_Sprite.spriteName = "MultyDeck_HelpString00_03";
                break;

            case 5:
                this.NumberText_Sprite.spriteName = "MultyDeck_HelpString00_04";
                break;

            case 6:
                this.NumberText_Sprite.spriteName = "MultyDeck_HelpString00_05";
                break;
        }
        this.NumberText_Sprite.MakePixelPerfect();
        this.NewDeckSlotActiveNotice_Panel.gameObject.SetActive(true);

        TeamManagingMain.Instance.TabMenu_Panel.SetDeckTab_Button.gameObject.SetActive(true);
        this.UsePlayerDeckSlotSprite_Panel.gameObject.SetActive(false);
        this.UsePlayerDeckSlot_Button.gameObject.SetActive(true);
        this.ActiveDeckEffect_Panel.gameObject.SetActive(true);
        this.ActiveDeckEffectAnim_Panel02.runtimeAnimatorController = this.ActiveDeckEffectRAC01;
        this.ActiveDeckEffectAnim_Panel02.StopPlayback();
        this.ActiveDeckEffectAnim_Panel02.Play("ActiveDeckEffect_Panel01", -1, 0);

        if (TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex == 0)
        {
            TeamManagingMain.Instance.AllPlayerScript.ExceptCurrentPlayerDeckSlotPlayer();
        }

        // Hides the notice after two seconds unless tapped earlier.
        StartCoroutine("WaitNewDeckSlotActiveNoticePanelHide");
    }

    private IEnumerator WaitNewDeckSlotActiveNoticePanelHide()
    {
        yield return new WaitForSeconds(2f);
        this.NewDeckSlotActiveNotice_Panel.gameObject.SetActive(false);
    }

    private void NewDeckSlotActiveNoticePanelTouch()
    {
        this.NewDeckSlotActiveNotice_Panel.gameObject.SetActive(false);
    }

    public void ChangeCurrentPlayerDeckFormation(int formationIndex)
    {
        GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].nFormationIndex = formationIndex;
    }

    public void ChangeCurrnetPlayerDeckTeamLeader(long leaderID)
    {
        GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].LeaderPlayerCardID = leaderID;
    }

    /// <summary>
    /// Loads the current lineup into the view: slots, manager, formation, leader, set decks, costs
    /// and power, and whether it is the active lineup. Arrows hide at the first and last slot
    /// index.
    /// </summary>
    private void ChangePlayerDeckSlot()
    {
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            TeamManagingMain.Instance.ClearSelectionCard();
            TeamManagingMain.Instance.ClearRecommendCard();
        }

        if (this.CurrentPlayerDeckSlotIndex >= MaxPlayerDeckSlot - 1)
        {
            this.PlayerDeckSlotRight_Button.gameObject.SetActive(false);
            this.PlayerDeckSlotLeft_Button.gameObject.SetActive(true);
        }
        else if (this.CurrentPlayerDeckSlotIndex <= 0)
        {
            this.PlayerDeckSlotRight_Button.gameObject.SetActive(true);
            this.PlayerDeckSlotLeft_Button.gameObject.SetActive(false);
        }
        else
        {
            this.PlayerDeckSlotRight_Button.gameObject.SetActive(true);
            this.PlayerDeckSlotLeft_Button.gameObject.SetActive(true);
        }

        // A lineup with no card array leaves the view as it was.
        if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].PlayerCardID == null)
        {
            return;
        }

        this.PlayerDeckSlotName_Label.gameObject.SetActive(true);

        int leaderIndex = -1;
        for (int i = 0; i < 11; ++i)
        {
            this.PlayerCardID[i] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].PlayerCardID[i];
            this.PlayerSavedID[this.CurrentPlayerDeckSlotIndex, i] = this.PlayerCardID[i];
            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(this.PlayerCardID[i]);
            if (playerInfo != null)
            {
                this.PlayerCardCode[i] = playerInfo.tableOriginCardInfo.index;
                this.PlayerSavedCode[this.CurrentPlayerDeckSlotIndex, i] = this.PlayerCardCode[i];
                this.PlayerCard[i].MakePlayerCard(playerInfo, TeamManagingMain.Instance.ChangeUniform, false, -1);

                if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].PlayerCardID[i] == GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].LeaderPlayerCardID)
                {
                    this.PlayerCard[i].obj_teamLeader.gameObject.SetActive(true);
                    leaderIndex = i;
                }
                else
                {
                    this.PlayerCard[i].obj_teamLeader.gameObject.SetActive(false);
                }
            }
        }

        // The manager is handled apart from players so its code and formation come from manager
        // data.
        this.PlayerCardID[11] = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].PlayerCardID[11];
        this.PlayerSavedID[this.CurrentPlayerDeckSlotIndex, 11] = this.PlayerCardID[11];
        this.PlayerCard[11].MakeManagerCard(this.PlayerCardID[11]);
        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(this.PlayerCardID[11]);
        if (managerInfo != null)
        {
            this.PlayerCardCode[11] = managerInfo.tableOriginCardInfo.index;
            this.PlayerSavedCode[this.CurrentPlayerDeckSlotIndex, 11] = this.PlayerCardCode[11];
            // formation 이 1이면 -> formation_1 참조 , formation이 2면 ->formation_2
            int formation = 0;
            if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].nFormationIndex == 0)
            {
                formation = managerInfo.tableOriginCardInfo.formation_1;
            }
            else if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].nFormationIndex == 1)
            {
                formation = managerInfo.tableOriginCardInfo.formation_2;
            }
            // Formation must be applied before SetSlotPositionData and the cost and power updates
            // below.
            TeamManagingMain.Instance.ChangeFormation = formation;
            SetPlayerCardOnPosition(formation, true);
            SetSlotPositionData(formation);
            Formation_Label.text = GetFormationString(formation);
        }

        TeamManagingMain.Instance.ChangeFormationIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].nFormationIndex;

        TeamManagingMain.Instance.ChangeLeaderID = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].LeaderPlayerCardID;
        TeamManagingMain.Instance.ChangeLeaderSlot = leaderIndex;
        TeamManagingMain.Instance.ChangeSetDeck = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].SetDeckIndex;
        TeamManagingMain.Instance.ChangeManagerSetDeck = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].ManagerSetDeckIndex;

        if (GetCurrentPlayerDeckSlotServerIndex() == GameManager.Instance.ActiveTeamCardDeckIndex)
        {
            this.ActiveDeckBorder_Panel.gameObject.SetActive(true);
            this.UsePlayerDeckSlotSprite_Panel.gameObject.SetActive(true);
            this.UsePlayerDeckSlot_Button_EF.gameObject.SetActive(true);
            this.PlayerDeckSlotNameInput_Background.spriteName = "MultyDeck_DeckTitle2";
            this.UsePlayerDeckSlot_Button.gameObject.SetActive(false);	// 현재 사용중인 덱은 사용하는 버튼을 활성화시키지 않는다.
        }
        else
        {
            this.ActiveDeckBorder_Panel.gameObject.SetActive(false);
            this.UsePlayerDeckSlotSprite_Panel.gameObject.SetActive(false);
            this.UsePlayerDeckSlot_Button_EF.gameObject.SetActive(false);
            this.PlayerDeckSlotNameInput_Background.spriteName = "MultyDeck_DeckTitle";
            this.UsePlayerDeckSlot_Button.gameObject.SetActive(true);	// 다른 덱이라면 사용 버튼이 활성화되어있어야 함.
        }

        this.PlayerDeckSlotName_Label.text = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].DeckName;

        this.UpdateMask();

        this.UpdateTotalCost();
        this.UpdateTotalTeamPower();

        this.UpdateSetDeck(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].SetDeckIndex);

        this.UpdateManagerSetdeck();

        this.UpdateAllEmblem();
        this.UpdatePositionMatchingEmotion();

        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING && null != TeamManagingMain.Instance.AllPlayerScript)
        {
            if (null != TeamManagingMain.Instance.AllPlayerScript.Recommend_Button)
            {
                TeamManagingMain.Instance.AllPlayerScript.Recommend_Button.gameObject.SetActive(true);
            }

            if (null != TeamManagingMain.Instance.AllPlayerScript.Redo_Button)
            {
                TeamManagingMain.Instance.AllPlayerScript.Redo_Button.gameObject.SetActive(true);
            }

            if (null != TeamManagingMain.Instance.AllPlayerScript.Combine_Button)
            {
                TeamManagingMain.Instance.AllPlayerScript.Combine_Button.gameObject.SetActive(true);
            }

            TeamManagingMain.Instance.AllPlayerScript.ApplySubPlayerListChange();
        }

    }

    /// <summary>
    /// Copies the live slot ids back into GameManager's current lineup.
    /// </summary>
    public void PlayerDeckSlot_UpdatePlayerID()
    {
        for (int i = 0; i < MainPlayerMax; i++)
        {
            if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].PlayerCardID != null)
            {
                GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].PlayerCardID[i] = this.PlayerCardID[i];
            }
        }
    }

    public void PlayerDeckSlot_UpdateSetDeckCode(int setDeckIndex)
    {
        GameManager.Instance.MyTeamCardDeckList_forTeamManaging[CurrentPlayerDeckSlotIndex].SetDeckIndex = setDeckIndex;
    }

    /// <summary>
    /// 0 plays the right-slide clip, anything else the left-slide clip.
    /// </summary>
    private void PlayPlayerCardRootMoveAni(int direcion)
    {
        if (direcion == 0)
        {
            if (this.PlayerCardRootMoveAnim == null)
            {
                this.PlayerCardRootMoveAnim = this.PlayerCardRoot_Panel.gameObject.GetComponent<Animator>();
                this.PlayerCardRootMoveAnim.runtimeAnimatorController = this.PlayerCardRootMoveRAC;
            }

            if (this.PlayerCardRootMoveAnim != null)
            {
                this.PlayerCardRootMoveAnim.StopPlayback();
                this.PlayerCardRootMoveAnim.Play("PlayerCard_Panel_Right", -1, 0);
            }
        }
        else
        {
            if (this.PlayerCardRootMoveAnim == null)
            {
                this.PlayerCardRootMoveAnim = this.PlayerCardRoot_Panel.gameObject.GetComponent<Animator>();
                this.PlayerCardRootMoveAnim.runtimeAnimatorController = this.PlayerCardRootMoveRAC;
            }

            if (this.PlayerCardRootMoveAnim != null)
            {
                this.PlayerCardRootMoveAnim.StopPlayback();
                this.PlayerCardRootMoveAnim.Play("PlayerCard_Panel_Left", -1, 0);
            }
        }
    }

    /// <summary>
    /// Moving left saves the current lineup on the server first; from the locked slot nothing is
    /// sent because there is nothing to save.
    /// </summary>
    private void PlayerDeckSlotLeftButtonDown()
    {
        if (0 < this.CurrentPlayerDeckSlotIndex || bPrevDeckIsDeactive == true)
        {
            if (bPrevDeckIsDeactive == true)
            {
                PlayerDeckSlotLeftButtonDownResult(true, 0);
            }
            else
            {
                TeamManagingMain.Instance.TouchBlock(true);
                TeamManagingMain.Instance.UpdateChangeData(PlayerCardID, -1, -1, 0, false, new NetManager.CallBackFunc(this.PlayerDeckSlotLeftButtonDownResult));
            }
        }
        else
        {
            this.DeactiveDeckSlot_Panel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// From the locked slot the index is already on the last unlocked lineup, so it is not
    /// decremented.
    /// </summary>
    private void PlayerDeckSlotLeftButtonDownResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            if (bPrevDeckIsDeactive == false)
            {
                this.CurrentPlayerDeckSlotIndex--;
                this.PlayPlayerCardRootMoveAni(0);
            }
            else
            {
                this.PlayerCardRootMoveAnim.StartPlayback();
            }

            bPrevDeckIsDeactive = false;

            if (this.CurrentPlayerDeckSlotIndex == GameManager.Instance.ActiveTeamCardDeckCount - 1)
            {
                this.DeactiveDeckSlot_Panel.gameObject.SetActive(false);
            }

            if (TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex == 0)
            {
                TeamManagingMain.Instance.AllPlayerScript.ExceptCurrentPlayerDeckSlotPlayer();
            }

            this.PlayerDeckSlotNumber_Label.text = (this.CurrentPlayerDeckSlotIndex + 1).ToString() + "팀";
            TeamManagingMain.Instance.TabMenu_Panel.SetDeckTab_Button.gameObject.SetActive(true);
            this.ShowSpeech(false);
            StartCoroutine(WaitForPlayerCardRootMoveAnimation());
        }
    }

    /// <summary>
    /// Waits for the half-second slide before reloading the lineup so cards change off-screen;
    /// touch stays blocked until then.
    /// </summary>
    private IEnumerator WaitForPlayerCardRootMoveAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        this.ShowSpeech(true);
        this.PlayerCardRoot_Panel.gameObject.SetActive(true);
        this.ChangePlayerDeckSlot();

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
    /// Past the last unlocked lineup the right arrow opens the locked slot; either way the current
    /// lineup is saved first.
    /// </summary>
    private void PlayerDeckSlotRightButtonDown()
    {
        if (this.CurrentPlayerDeckSlotIndex < GameManager.Instance.ActiveTeamCardDeckCount - 1)
        {
            TeamManagingMain.Instance.TouchBlock(true);
            TeamManagingMain.Instance.UpdateChangeData(PlayerCardID, -1, -1, 0, false, new NetManager.CallBackFunc(this.PlayerDeckSlotRightButtonDownResult));
        }
        else
        {
            if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.MULTIDECK)
            {
                // 미완료 시 덱 슬롯 확창 버튼으로 못 넘어가게 block 한다
                if (!Tutorial.Instance.Progress(false))
                {
                    return;
                }
            }

            bPrevDeckIsDeactive = true;

            TeamManagingMain.Instance.TouchBlock(true);
            TeamManagingMain.Instance.UpdateChangeData(PlayerCardID, -1, -1, 0, false, new NetManager.CallBackFunc(this.PlayerDeckSlotRightButtonDownResult));
        }
    }

    private void PlayerDeckSlotRightButtonDownResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            if (bPrevDeckIsDeactive == false)
            {
                this.CurrentPlayerDeckSlotIndex++;

                if (TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex == 0)
                {
                    TeamManagingMain.Instance.AllPlayerScript.ExceptCurrentPlayerDeckSlotPlayer();
                }

                this.PlayerDeckSlotNumber_Label.text = (this.CurrentPlayerDeckSlotIndex + 1).ToString() + "팀";

                if (bPrevDeckIsDeactive == false)
                {
                    this.PlayPlayerCardRootMoveAni(1);
                }
                this.ShowSpeech(false);
                StartCoroutine(WaitForPlayerCardRootMoveAnimation());
            }
            else
            {
                this.SetDeactiveDeckSlot();

                // The locked slot shows the next number: index 1 shows "3팀".
                this.PlayerDeckSlotNumber_Label.text = (this.CurrentPlayerDeckSlotIndex + 2).ToString() + "팀";

                TeamManagingMain.Instance.TabMenu_Panel.SetDeckTab_Button.gameObject.SetActive(false);
                TeamManagingMain.Instance.TouchBlock(false);
                TeamManagingMain.Instance.TabMenu_Panel.AllPlayerTabButtonDown();

                TeamManagingMain.Instance.AllPlayerScript.Recommend_Button.gameObject.SetActive(false);
                TeamManagingMain.Instance.AllPlayerScript.Redo_Button.gameObject.SetActive(false);
                TeamManagingMain.Instance.AllPlayerScript.Combine_Button.gameObject.SetActive(false);
            }
        }
    }

    private void PlayerDeckSlotNameChangePopupUseDeckButtonDown()
    {
        this.UsePlayerDeckSlotButtonDown();
        this.PlayerDeckSlotNameChangePopup_Panel.gameObject.SetActive(false);
        this.ShowSpeech(true);
    }

    /// <summary>
    /// Saves the lineup, then asks the server to make it active; already active does nothing.
    /// </summary>
    private void UsePlayerDeckSlotButtonDown()
    {
        if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.MULTIDECK)
        {
            // 미완료 시 이후 tut 진행 못 하게 block 한다
            if (!Tutorial.Instance.Progress(false))
            {
                return;
            }
        }

        if (GameManager.Instance.ActiveTeamCardDeckIndex == (this.CurrentPlayerDeckSlotIndex + 1))
        {
            return;
        }

        TeamManagingMain.Instance.UpdateChangeData(PlayerCardID, -1, -1, 0, false, new NetManager.CallBackFunc(this.UsePlayerDeckSlotButtonDownResult));
    }

    private void UsePlayerDeckSlotButtonDownResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            NetManager.Instance.ChangeUsedMultiDeckRequest(new NetManager.CallBackFunc(UsePlayerDeckSlotResult), GetCurrentPlayerDeckSlotServerIndex());
        }
    }

    /// <summary>
    /// Only after server success does the local active lineup change.
    /// </summary>
    private void UsePlayerDeckSlotResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
			GameManager.Instance.ActiveTeamCardDeckIndex = this.CurrentPlayerDeckSlotIndex + 1;
            this.ActiveDeckBorder_Panel.gameObject.SetActive(true);
            this.ActiveDeckEffect_Panel.gameObject.SetActive(true);
            this.ActiveDeckEffectAnim_Panel02.runtimeAnimatorController = this.ActiveDeckEffectRAC02;
            this.ActiveDeckEffectAnim_Panel02.StopPlayback();
            this.ActiveDeckEffectAnim_Panel02.Play("ActiveDeckEffect_Panel02", -1, 0);
            this.UsePlayerDeckSlotSprite_Panel.gameObject.SetActive(true);
            this.UsePlayerDeckSlot_Button_EF.gameObject.SetActive(true);
            this.UsePlayerDeckSlot_Button.gameObject.SetActive(false);	// 현재 사용중인 덱은 사용하는 버튼을 활성화시키지 않는다.
            this.PlayerDeckSlotNameInput_Background.spriteName = "MultyDeck_DeckTitle2";
        }
    }

    /// <summary>
    /// Names are cut to seven characters before sending: "ABCDEFGHI" becomes "ABCDEFG". The label
    /// changes only in the success callback.
    /// </summary>
    private void OnChangeMultiDeckNameSubmit()
    {
        int nameCount = this.PlayerDeckSlotName_Input.text.Length;
        if (this.PlayerDeckSlotName_Input.text.Length > 7)
        {
            NewMultiDeckName = this.PlayerDeckSlotName_Input.text.Substring(0, 7);
        }
        else
        {
            NewMultiDeckName = this.PlayerDeckSlotName_Input.text;
        }

        this.PlayerDeckSlotName_Input.text = string.Empty;
        this.PlayerDeckSlotNameChangePopup_Panel.gameObject.SetActive(false);
        this.ShowSpeech(true);

        NetManager.Instance.ChangeMultiDeckNameRequest(new NetManager.CallBackFunc(ChangeMultiDeckNameResult), GetCurrentPlayerDeckSlotServerIndex(), NewMultiDeckName);
    }

    private void ChangeMultiDeckNameResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            this.PlayerDeckSlotName_Label.text = this.NewMultiDeckName;
            GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].DeckName = this.NewMultiDeckName;

            NewMultiDeckName = string.Empty;
        }
    }

    /// <summary>
    /// Shows the locked-slot overlay at the current card positions and blanks cost and power.
    /// </summary>
    private void SetDeactiveDeckSlot()
    {
        for (int i = 0; i < MainPlayerMax; ++i)
        {
            this.DeactivePlayerCard_Panel[i].transform.localPosition = this.PlayerCard_Panel[i].transform.localPosition;
        }

        Cost_Label.text = string.Empty;
        MaxCost_Label.text = string.Empty;
        TeamPowerLabel.text = string.Empty;
        this.UpdateSetDeck(0);

        this.PlayerCardRoot_Panel.gameObject.SetActive(false);
        this.DeactiveDeckSlot_Panel.gameObject.SetActive(true);
        this.PlayerDeckSlotRight_Button.gameObject.SetActive(false);
        this.PlayerDeckSlotLeft_Button.gameObject.SetActive(true);
        this.UsePlayerDeckSlotSprite_Panel.gameObject.SetActive(false);
        this.UsePlayerDeckSlot_Button.gameObject.SetActive(false);
        this.PlayerDeckSlotName_Label.gameObject.SetActive(false);
        this.SetDeck_ManagerGrade_EF.gameObject.SetActive(false);

        this.ActiveDeckEffect_Panel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlock prices by new lineup number: 2 free, 3 300, 4 400, 5 500; beyond five nothing opens.
    /// </summary>
    private void DeactiveDeckSlotLockButtonDown()
    {
        if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.MULTIDECK)
        {
            // 미완료 시 덱 비용 확인 못 하게 block
            if (!Tutorial.Instance.Progress(false))
            {
                return;
            }
        }

        int needCash = 0;
        if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 2)
        {
            needCash = 0;
        }
        else if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 3)
        {
            needCash = 300;
        }
        else if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 4)
        {
            needCash = 400;
        }
        else if (GameManager.Instance.ActiveTeamCardDeckCount + 1 == 5)
        {
            needCash = 500;
        }
        else
        {
            return;
        }

        string tipString = GameManager.Instance.GetLocalizationSystemTxt(1630) + needCash + GameManager.Instance.GetLocalizationSystemTxt(1631);	// ~을 개방하기 위해 ~캐시가 필요합니다. 구매하시겠습니까?
        TeamManagingMain.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.CHAGUBALL, gameObject, tipString, string.Empty, needCash, "ApplyNewPlayerDeckSlot", false);
        this.NeedCashForLog = needCash;
    }

    private void PlayerDeckSlotNameChangePopupCloseButtonDown()
    {
        this.PlayerDeckSlotNameChangePopup_Panel.gameObject.SetActive(false);
        this.ShowSpeech(true);
    }

    /// <summary>
    /// Checks cash against the same price table and opens the top-up popup when short.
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
    /// False when the current lineup has no card array.
    /// </summary>
    public bool CheckCurrentMultiDeckSlotPlayer(long playerCardID)
    {
        for (int i = 0; i < 12; i++)
        {
            if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].PlayerCardID != null)
            {
                if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[this.CurrentPlayerDeckSlotIndex].PlayerCardID[i] == playerCardID)
                {
                    return true;
                }
            }
            else return false;
        }
        return false;
    }

    /// <summary>
    /// Used to stop one card being in two lineups; only unlocked lineups are checked.
    /// </summary>
    public bool CheckMultiDeckSlotPlayerExceptCurrentDeck(long playerCardID)
    {
        for (int deckIndex = 0; deckIndex < GameManager.Instance.ActiveTeamCardDeckCount; ++deckIndex)
        {
            if (deckIndex == this.CurrentPlayerDeckSlotIndex)
            {
                continue;
            }
            for (int playerIndex = 0; playerIndex < 12; ++playerIndex)
            {
                if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckIndex].PlayerCardID[playerIndex] == playerCardID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// First unlocked lineup holding the card, or -1.
    /// </summary>
    public int GetPlayerMultiDeckSlotIndex(long playerCardID)
    {
        for (int deckIndex = 0; deckIndex < GameManager.Instance.ActiveTeamCardDeckCount; ++deckIndex)
        {
            for (int playerIndex = 0; playerIndex < 12; ++playerIndex)
            {
                if (GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckIndex].PlayerCardID[playerIndex] == playerCardID)
                {
                    return deckIndex;
                }
            }
        }
        return -1;
    }

    private void MakeCardsForSingleLeague(GameManager.SingleLeagueVsTeamInfo teamInfo)
    {
        this.PlayerCardCode[11] = (int)teamInfo.managerCardCode;
        if ((this.PlayerCard[11] != null))
        {
            this.PlayerCard[11].MakeManagerCard(this.PlayerCardCode[11]);
        }

        for (int i = 0; i < 11; i++)
        {
            if (this.PlayerCard[i] != null)
            {
                PlayerCardCode[i] = (int)teamInfo.playerCardCode[i];

                this.PlayerCard[i].MakePlayerCard((int)teamInfo.playerCardCode[i], teamInfo.playerLevel[i], teamInfo.playerCondition[i], teamInfo.uniformCode, false, 0f, 0);
            }
        }
    }

    public void ShowForSpecialMode(GameManager.SpecialModeVsTeamInfo teamInfo, int teamPower)
    {
        ShowHideObjects(true);
        PlayerCardCode = new int[MainPlayerMax];
        MakeCardsForSpecialMode(teamInfo);

        int formation = 0;
        SetPlayerCardOnPositionForSpecialMode((int)teamInfo.vsTeamFormation);

        string formationStr = teamInfo.vsTeamFormation.ToString();
        Formation_Label.text = formationStr.Substring(0, 1);
        for (int i = 1; i < formationStr.Length; i++)
            Formation_Label.text += "-" + formationStr.Substring(i, 1);

        Cost_Label.gameObject.SetActive(true);
        MaxCost_Label.gameObject.SetActive(false);

        //연습챠트‥.
        int cost = 0;
        for (int i = 0; i < 11; ++i)
        {
            GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable((int)teamInfo.playerCardCode[i]);
            if (playerCard != null)
                cost += playerCard.cost;
        }

        SetCostLabel(cost);

        ShowNoticeIconPanel(false);
        TeamPowerLabel.text = teamPower.ToString();

        UpdateSetDeck((int)teamInfo.setDeckCode);

        //매니저 세트 효과
        UpdateSetDeckAvilityAndBottomFormation_forOtherScene((int)teamInfo.setDeckCode, teamInfo.managerCardCode, (int)teamInfo.vsTeamFormation);
    }

    private void MakeCardsForSpecialMode(GameManager.SpecialModeVsTeamInfo teamInfo)
    {
        this.PlayerCardCode[11] = (int)teamInfo.managerCardCode;
        if ((this.PlayerCard[11] != null))
        {
            this.PlayerCard[11].MakeManagerCard(this.PlayerCardCode[11]);
        }

        for (int i = 0; i < 11; i++)
        {
            if (this.PlayerCard[i] != null)
            {
                PlayerCardCode[i] = (int)teamInfo.playerCardCode[i];

                this.PlayerCard[i].MakePlayerCard((int)teamInfo.playerCardCode[i], teamInfo.playerLevel[i], teamInfo.playerCondition[i], teamInfo.uniformCode, false, 0f, 0);
            }
        }
    }

    public void SetPlayerCardOnPositionForSingleLeague(int formation)
    {
        for (int i = 0; i < 11; ++i)
        {
            int positionFormation = formation * 100 + i;

            GameManager.Formation formationInfo = GameManager.Instance.GetFormationTable(positionFormation);
            if (formationInfo != null)
            {
                this.PlayerCard_Panel[i].transform.localPosition = new Vector3(formationInfo.card_x - 193f, (float)formationInfo.card_y, (float)i * 4f);
            }
        }
    }

    public void SetPlayerCardOnPositionForSpecialMode(int formation)
    {
        SetPlayerCardOnPositionForSingleLeague(formation);
    }
    /// <summary>
    /// Hides formation, notices and the manager for the loan picker.
    /// </summary>
    public void HideObjectsForSpecialLoanPanel()
    {
        FormationAndCost_Panel.gameObject.SetActive(false);
        noticeIconParentObj.SetActive(false);
        ManagerBackground_Sprite.gameObject.SetActive(false);
        if (this.PlayerCard != null && (this.PlayerCard[11] != null))
        {
            this.PlayerCard[11].gameObject.SetActive(false);
        }
    }
}
