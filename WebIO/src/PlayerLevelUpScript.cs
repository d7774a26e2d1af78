/*
 * Runs the player-card level-up screen. The user chooses a target card, then adds player or
 * manager cards as materials into up to maxCardCount slots, and may add a lucky item. Each change
 * recomputes the predicted exp, the gold cost and an animated preview bar. Initialize has to run
 * first: it creates the card objects through LoadPrefabs and fills MaterialCardsInfo.
 * MaterialCardsInfo (slot data) and MaterialCard (displayed cards) are parallel arrays, and
 * MaterialCardCounter counts used slots shown three per page. Confirming runs a chain of popups,
 * then a change-data request, then the level-up request; the result deletes the materials,
 * animates the real exp bar in Update and finally resets the screen in EndResetExpUp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Besides its public entry points, this component gets callbacks from the UI: material card clicks
/// are routed here by the UIButtonMessage target set in AddMaterialCard, and the cost popup calls
/// back by the method name ClickChargeBasicOK.
/// </summary>
public class PlayerLevelUpScript : MonoBehaviour
{
    /// <summary>
    /// Anchors that material card instances are parented under; LoadPrefabs reads indexes 0 to
    /// maxCardCount-1, so the array needs at least that many entries, and a null anchor leaves that
    /// MaterialCard slot null.
    /// </summary>
    public GameObject[] obj_MaterialCard;
    public GameObject obj_LuckyCard;
    public GameObject obj_MaterialCardParent;
    public GameObject obj_Material_L_Btn;
    public GameObject obj_Material_R_Btn;
    /// <summary>
    /// Id of the target card; -1 means none chosen. Both AddMaterialCard overloads compare
    /// candidates against it so the target can never be used as its own material.
    /// </summary>
    public long SelectCardID = -1L;
    /// <summary>
    /// Lineup slot of the target as passed to Initialize; -1 means the target is not in the lineup.
    /// It is converted by GetPlayerServerSlotIndex when the request is sent.
    /// </summary>
    public int SelectCardSlotIndex = -1;
    public UILabel Health_Label;
    public UILabel HealthAdd_Label;
    public UILabel Shoot_Label;
    public UILabel ShootAdd_Label;
    public UILabel Dribble_Label;
    public UILabel DribbleAdd_Label;
    public UILabel Pass_Label;
    public UILabel PassAdd_Label;
    public UILabel Defence_Label;
    public UILabel DefenceAdd_Label;
    public UILabel Speed_Label;
    public UILabel SpeedAdd_Label;
    public UILabel DribbleTitle_Label;
    public UILabel Cost_Label;
    public UILabel lb_maxLevelText;
    public UILabel lb_currentLevelText;
    public UILabel lb_AddLevelText;
    public UISlider slider_Exp;
    public UISprite img_ExpAdd;
    public UILabel exp_Label;
    public UIButton btn_lowCardSelect;
    public UIButton LevelUp_Button;
    public UIButton SelectLuckyCard_Button;
    public UIButton LuckyItemDelete_Button;
    /// <summary>
    /// Exp and level snapshots taken in Initialize and again just before the level-up request; the
    /// result handler compares the new level with LevelBeforeLevelUpRequest to decide whether a
    /// level was gained and sends both snapshots to the log.
    /// </summary>
    public int ExpBeforeLevelUpRequest;
    public int LevelBeforeLevelUpRequest = 1;
    public int PlusItemCardAddPoint;
    /// <summary>
    /// Nine slots make three pages of three cards (nMaterialPageMax is 3); this constant sizes
    /// MaterialCardsInfo, MaterialCard and the grade, level and isComer scratch arrays.
    /// </summary>
    public static int maxCardCount = 9;
    /// <summary>
    /// Slot state parallel to MaterialCard. An entry with ID -1 is an empty slot, and the code
    /// keeps used slots packed from index 0 (see IsMaterialLineUp). Initialize replaces every entry
    /// with a fresh empty one.
    /// </summary>
    private PlayerLevelUpScript.MaterialCardInfo[] MaterialCardsInfo = new PlayerLevelUpScript.MaterialCardInfo[PlayerLevelUpScript.maxCardCount];
    public int CurrentLevelUpType;
    /// <summary>
    /// Remembers that a lucky item was attached, so that EndResetExpUp can call AddLuckyCard again
    /// after a level-up and refresh the card with the remaining count.
    /// </summary>
    private bool IsLuckyItem;
    /// <summary>
    /// Running sum of the ability gains from each successful level-up; in this class it is only
    /// ever added to, in LevelUpPlayerCardResult.
    /// </summary>
    public int TotalAddAbility;
    /// <summary>
    /// Each stat pair holds the displayed total (table base plus added value) and the added part
    /// without the plus_add bonus. SetPlayerCardAbilityLabel fills them, and OpenResetStatesPopup
    /// passes the Add values to the result popup as the values before the level-up.
    /// </summary>
    private int Defence;
    private int DefenceAdd;
    private int Dribble;
    private int DribbleAdd;
    private int Stamina;
    private int StaminaAdd;
    private int Pass;
    private int PassAdd;
    private int Shoot;
    private int ShootAdd;
    private int Speed;
    private int SpeedAdd;
    /// <summary>
    /// Scratch arrays filled in material order, not slot order, by
    /// UpdateMaterialCardLevelUpAddtionalSuccessExp and read by UpdateCost; entries past the
    /// current material count keep whatever an earlier call wrote.
    /// </summary>
    private int[] grade = new int[PlayerLevelUpScript.maxCardCount];
    private int[] level = new int[PlayerLevelUpScript.maxCardCount];
    private bool[] isComer = new bool[PlayerLevelUpScript.maxCardCount];
    public GameObject LevelUpCardAnimation_Object;
    public UIPanel LevelUpMaterialCard_Panel;
    public GameObject obj_SliderEffect;
    public GameObject[] obj_MaterialCardEffect;
    public GameObject obj_EffectCollider;
    public Animator ani_Progress_EF;
    /// <summary>
    /// Material page shown, from 0 to nMaterialPageMax-1. MoveSliderCard shifts the card parent by
    /// page * 3 * nMaterialCardWidth.
    /// </summary>
    private int nMaterialPageCount;
    private int nMaterialPageMax = 3;
    private float nMaterialCardWidth = 140f;
    /// <summary>
    /// Code of the sale item picked for this level-up, 0 when none. It is sent with the request,
    /// consumed and cleared in DeleteMaterialCardInMyCardList.
    /// </summary>
    private int LevelUpPriceSaleItemCode;
    private GameManager.PlayerInfo selectPlayerInfo;
    /// <summary>
    /// Item code of the attached lucky item, 0 when none; sent with the level-up request and used
    /// to decide whether the lucky-card effect plays.
    /// </summary>
    private int SelectCardCode;
    private CardBaseGlobal SelectCard;
    private CardBaseGlobal[] MaterialCard;
    private ItemCardBase LuckyCard;
    private bool SelectPlayerIsMainPlayer;
    private int MaterialCardCounter;
    private int currentCost;
    /// <summary>
    /// Flags that Update checks every frame: the first drives the preview overlay tween, the second
    /// the real exp bar tween after a level-up. Reset clears both.
    /// </summary>
    private bool bUpdateProgress_Add;
    private bool bUpdateProgress;
    /// <summary>
    /// Tween lengths in seconds. Each frame adds deltaTime divided by these to t_tempTime, so t
    /// reaches 1 after 0.4 s or 0.5 s.
    /// </summary>
    private float t_UpdateTime_Add = 0.4f;
    private float t_UpdateTime = 0.5f;
    /// <summary>
    /// State shared by both tweens. Values are in level units: the whole part counts levels gained
    /// past the current one and the fraction is the fill of the bar.
    /// </summary>
    private float t_tempTime;
    private float startValue_Progress;
    private float endValue_Progress;
    private int nTempCount;
    private float moveValue_Progress_Add;
    private float moveValue_Progress;
    private float currentCradExp;
    /// <summary>
    /// currentExpRate is the fraction of the current level already earned. initExpRate is where the
    /// preview returns when all materials are removed. slider_ExpValue is the last clamped value
    /// written to the slider.
    /// </summary>
    private float currentExpRate;
    private float initExpRate;
    private float slider_ExpValue;
    /// <summary>
    /// Result flags set in LevelUpPlayerCardResult and cleared just before the request. bLevelUp
    /// selects the result popup path in EndResetExpUp, and bGreateSuccess picks the stronger slider
    /// animation.
    /// </summary>
    private bool bLevelUp;
    private bool bGreateSuccess;
    /// <summary>
    /// True when the predicted exp reaches the card's max level. It caps the preview and makes the
    /// level text show maxLevel when the tween ends.
    /// </summary>
    private bool bExpMax;
    /// <summary>
    /// Card id that the auto-select methods append after at most two cheap picks when it is
    /// non-zero.
    /// </summary>
    private long newCard;

    public int GetMaterialCardCounter()
    {
        return this.MaterialCardCounter;
    }

    private void Start()
    {
        SoundManager.Instance.PlaySound(1000, 0f, 1f, false, 0f, null);
    }

    /// <summary>
    /// Runs whichever bar tween is flagged. Both tweens advance the same t_tempTime and read the
    /// same start and end values, so starting one restarts the timing of the other.
    /// </summary>
    private void Update()
    {
        if (this.bUpdateProgress_Add)
        {
            this.ProgressUpdateNew();
        }
        if (this.bUpdateProgress)
        {
            this.ProgressUpdateEffectNew();
        }
    }

    /// <summary>
    /// Creates, once each, the target card, the material cards and the lucky card from prefabs; the
    /// null checks make repeat calls (each Initialize) reuse the existing objects. The target's
    /// card animation is stopped first so the card sits at its rest pose.
    /// </summary>
    private void LoadPrefabs()
    {
        Animation cardAnimation = this.LevelUpCardAnimation_Object.gameObject.GetComponent<Animation>();
        if (cardAnimation != null)
        {
            cardAnimation.Stop();
        }
        if (this.SelectCard == null)
        {
            GameObject selectCardObject = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
            selectCardObject = (UnityEngine.Object.Instantiate(selectCardObject) as GameObject);
            this.SelectCard = selectCardObject.GetComponent<CardBaseGlobal>();
            this.SelectCard.transform.parent = this.LevelUpCardAnimation_Object.transform;
            this.SelectCard.transform.localPosition = Vector3.zero;
            this.SelectCard.transform.localScale = Vector3.one;
            this.SelectCard.transform.localRotation = Quaternion.identity;
            this.SelectCard.gameObject.SetActive(true);
        }
        if (this.MaterialCard == null)
        {
            this.MaterialCard = new CardBaseGlobal[PlayerLevelUpScript.maxCardCount];
            GameObject cardPrefab = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
            GameObject cardObject = null;
            for (int i = 0; i < PlayerLevelUpScript.maxCardCount; i++)
            {
                // A slot is filled only if it is still empty and its anchor exists. Because the
                // array was just allocated, every slot with an anchor gets a card.
                if (this.MaterialCard[i] == null && this.obj_MaterialCard[i] != null)
                {
                    cardObject = (UnityEngine.Object.Instantiate(cardPrefab) as GameObject);
                    this.MaterialCard[i] = cardObject.GetComponent<CardBaseGlobal>();
                    this.MaterialCard[i].transform.parent = this.obj_MaterialCard[i].transform;
                    this.MaterialCard[i].transform.localPosition = Vector3.zero;
                    // Material cards are shown at 0.63 scale so three of them fit one page of
                    // width 3 * nMaterialCardWidth.
                    this.MaterialCard[i].transform.localScale = new Vector3(0.63f, 0.63f, 1f);
                    this.MaterialCard[i].transform.localRotation = Quaternion.identity;
                    // PlayerCardClicked matches a clicked object's name against these names to
                    // find the slot, so the names have to stay unique per index.
                    this.MaterialCard[i].name = string.Format("MaterialCard_{0}", i);
                }
            }
        }
        if (this.LuckyCard == null)
        {
            GameObject luckyCardObject = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            luckyCardObject = (UnityEngine.Object.Instantiate(luckyCardObject) as GameObject);
            this.LuckyCard = luckyCardObject.GetComponent<ItemCardBase>();
            this.LuckyCard.transform.parent = this.obj_LuckyCard.transform;
            this.LuckyCard.transform.localPosition = new Vector3(0f, 1f, -20f);
            this.LuckyCard.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
            this.LuckyCard.transform.localRotation = Quaternion.identity;
            // The lucky card starts hidden; AddLuckyCard shows it only when the player owns at
            // least one lucky item.
            this.LuckyCard.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Prepares the screen for the card with the given id. The steps run in order: objects are
    /// loaded, level and exp are saved, the slots are emptied, and SetSelectCardInfo sets
    /// SelectCardID, which SetLevelUpImpossible and SetPlayerCardAbilityLabel read later. The
    /// starting bar value is the current-level exp divided by the exp needed for the next level: 30
    /// of 120 gives 0.25, which seeds the slider, currentExpRate, initExpRate and the start of the
    /// preview tween.
    /// </summary>
    public void Initialize(int slotIndex, long id, int code)
    {
        this.LoadPrefabs();
        this.selectPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
        if (this.selectPlayerInfo != null)
        {
            this.LevelBeforeLevelUpRequest = this.selectPlayerInfo.level;
            this.ExpBeforeLevelUpRequest = this.selectPlayerInfo.exp;
        }
        for (int i = 0; i < this.MaterialCardsInfo.Length; i++)
        {
            this.MaterialCardsInfo[i] = new PlayerLevelUpScript.MaterialCardInfo();
        }
        this.SetSelectCardInfo(slotIndex, id, code);
        this.currentCradExp = (float)this.selectPlayerInfo.currentLevelExp;
        float levelAllExp = 0f;
        // type3 equal to 1 passes true as the table flag to GetLevelAllExp; the same test marks
        // isComer for materials in the exp calculation.
        if (this.selectPlayerInfo.tableOriginCardInfo.type3 != 1)
        {
            levelAllExp = TeamManagingMain.Instance.GetLevelAllExp(this.selectPlayerInfo.level + 1, this.selectPlayerInfo.tableOriginCardInfo.grade, false);
        }
        else
        {
            levelAllExp = TeamManagingMain.Instance.GetLevelAllExp(this.selectPlayerInfo.level + 1, this.selectPlayerInfo.tableOriginCardInfo.grade, true);
        }
        this.SetExpProgress(this.currentCradExp / levelAllExp);
        this.currentExpRate = this.currentCradExp / levelAllExp;
        this.initExpRate = this.currentCradExp / levelAllExp;
        this.moveValue_Progress_Add = this.currentCradExp / levelAllExp;
        this.SetMaxLevelText(this.selectPlayerInfo.maxLevel);
        this.SetCurrentLevelText(this.selectPlayerInfo.level);
        if (this.SelectCard != null && this.selectPlayerInfo != null)
        {
            this.SelectCard.MakePlayerCard(this.selectPlayerInfo, TeamManagingMain.Instance.ChangeUniform, false, -1f);
            this.SelectCard.ShowLock(TeamManagingMain.Instance.IsCardLock(this.selectPlayerInfo.uniqId));
            // Goalkeepers get a different title on the dribble row, because
            // SetPlayerCardAbilityLabel shows catch ability in that row for them.
            if (this.selectPlayerInfo.tableOriginCardInfo.position == "GK")
            {
                this.DribbleTitle_Label.text = GameManager.Instance.GetLocalizationSystemTxt(0x75F);
            }
            else
            {
                this.DribbleTitle_Label.text = GameManager.Instance.GetLocalizationSystemTxt(0x760);
            }
        }
        this.MaterialCard[0].gameObject.SetActive(false);
        this.MaterialCard[1].gameObject.SetActive(false);
        this.MaterialCard[2].gameObject.SetActive(false);
        this.IsLuckyItem = false;
        this.CurrentLevelUpType = -1;
        // Enables or disables the level-up and auto-select buttons from the max-level check; it
        // depends on SelectCardID, set a few steps earlier.
        this.SetLevelUpImpossible(this.SelectCardID);
        this.SetPlayerCardAbilityLabel();
        // Reset sets bPlayerLevelUp to false, so the flag is set to true only after Reset.
        this.Reset();
        this.SelectCard.gameObject.SetActive(true);
        TeamManagingMain.Instance.bPlayerLevelUp = true;
        this.UpdateExpText(0);
    }

    /// <summary>
    /// Empties every material slot, hides the effects and the lucky card, zeroes cost and counter,
    /// and returns to page 0. It also stops both tweens and clears bPlayerLevelUp; callers that
    /// keep the screen open set the flag again afterwards.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < this.MaterialCard.Length; i++)
        {
            this.MaterialCard[i].gameObject.SetActive(false);
            // DeleteMaterialCard lowers MaterialCardCounter for every slot that has an info
            // object, empty or not, so the counter is set back to 0 explicitly below.
            this.DeleteMaterialCard(i);
        }
        for (int j = 0; j < this.obj_MaterialCardEffect.Length; j++)
        {
            this.obj_MaterialCardEffect[j].SetActive(false);
        }
        // Effect index 3 belongs to the lucky item (IsEffectMaterial turns it on when
        // SelectCardCode is non-zero); indexes 0 to 2 cover the visible material slots.
        this.obj_MaterialCardEffect[3].SetActive(false);
        this.LuckyCard.gameObject.SetActive(false);
        this.SelectCardCode = 0;
        this.MaterialCardCounter = 0;
        this.MoveSliderCard(0, false);
        this.ShowAddGageProgress(false);
        // A zero cost also disables LevelUp_Button, so with no materials the button stays off.
        this.SetCost(0);
        this.SelectLuckyCard_Button.isEnabled = true;
        this.LuckyItemDelete_Button.gameObject.SetActive(false);
        // At max level the auto-select button is disabled as well; otherwise Reset leaves that
        // button as it was.
        if (TeamManagingMain.Instance.CheckMaxLevel(this.selectPlayerInfo.tableOriginCardInfo.grade, this.selectPlayerInfo.level))
        {
            this.LevelUp_Button.isEnabled = false;
            this.btn_lowCardSelect.isEnabled = false;
        }
        this.bUpdateProgress_Add = false;
        this.bUpdateProgress = false;
        TeamManagingMain.Instance.bPlayerLevelUp = false;
    }

    /// <summary>
    /// Reads the target's stats from GameManager and fills the labels. A total is the table base
    /// plus the added value, and the bracketed bonus is the added value minus its plus_add part:
    /// base 50, add 12, plus_add 4 shows 62 and (+8). For a GK, catch ability takes the dribble
    /// row. Nothing changes if the card is not found.
    /// </summary>
    public void SetPlayerCardAbilityLabel()
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo != null)
        {
            if (myPlayerCardInfo.tableOriginCardInfo.position == "GK")
            {
                this.Dribble = (int)(myPlayerCardInfo.tableOriginCardInfo.catch_ability + myPlayerCardInfo.add_catch_ability.v);
                this.DribbleAdd = (int)(myPlayerCardInfo.add_catch_ability.v - myPlayerCardInfo.plus_add_catch_ability.v);
            }
            else
            {
                this.Dribble = (int)(myPlayerCardInfo.tableOriginCardInfo.dribble_ability + myPlayerCardInfo.add_dribble_ability.v);
                this.DribbleAdd = (int)(myPlayerCardInfo.add_dribble_ability.v - myPlayerCardInfo.plus_add_dribble_ability.v);
            }
            this.Defence = (int)(myPlayerCardInfo.tableOriginCardInfo.defensive_ability + myPlayerCardInfo.add_defensive_ability.v);
            this.Stamina = (int)(myPlayerCardInfo.tableOriginCardInfo.stamina_ability + myPlayerCardInfo.add_stamina_ability.v);
            this.Pass = (int)(myPlayerCardInfo.tableOriginCardInfo.passing_ability + myPlayerCardInfo.add_passing_ability.v);
            this.Shoot = (int)(myPlayerCardInfo.tableOriginCardInfo.shoot_ability + myPlayerCardInfo.add_shoot_ability.v);
            this.Speed = (int)(myPlayerCardInfo.tableOriginCardInfo.speed_ability + myPlayerCardInfo.add_speed_ability.v);
            this.DefenceAdd = (int)(myPlayerCardInfo.add_defensive_ability.v - myPlayerCardInfo.plus_add_defensive_ability.v);
            this.StaminaAdd = (int)(myPlayerCardInfo.add_stamina_ability.v - myPlayerCardInfo.plus_add_stamina_ability.v);
            this.PassAdd = (int)(myPlayerCardInfo.add_passing_ability.v - myPlayerCardInfo.plus_add_passing_ability.v);
            this.ShootAdd = (int)(myPlayerCardInfo.add_shoot_ability.v - myPlayerCardInfo.plus_add_shoot_ability.v);
            this.SpeedAdd = (int)(myPlayerCardInfo.add_speed_ability.v - myPlayerCardInfo.plus_add_speed_ability.v);
            this.Defence_Label.text = this.Defence.ToString();
            this.Dribble_Label.text = this.Dribble.ToString();
            this.Health_Label.text = this.Stamina.ToString();
            this.Pass_Label.text = this.Pass.ToString();
            this.Shoot_Label.text = this.Shoot.ToString();
            this.Speed_Label.text = this.Speed.ToString();
            this.DefenceAdd_Label.text = "(+" + this.DefenceAdd.ToString() + ")";
            this.DribbleAdd_Label.text = "(+" + this.DribbleAdd.ToString() + ")";
            this.HealthAdd_Label.text = "(+" + this.StaminaAdd.ToString() + ")";
            this.PassAdd_Label.text = "(+" + this.PassAdd.ToString() + ")";
            this.ShootAdd_Label.text = "(+" + this.ShootAdd.ToString() + ")";
            this.SpeedAdd_Label.text = "(+" + this.SpeedAdd.ToString() + ")";
        }
    }

    /// <summary>
    /// Toggles the card at a list slot as a material. Checks run in order: valid and not the
    /// target, not locked (warning popup), not in development. A card already in a slot is removed
    /// instead and false is returned. Otherwise the card goes into the first free slot, the
    /// prediction is recomputed, and the page holding the new card is shown. True is returned only
    /// when a card was added.
    /// </summary>
    public bool AddMaterialCard(int cardSlotIndex, bool bManager)
    {
        GameManager.PlayerInfo playerInfo = null;
        long playerCardId = -1L;
        GameManager.ManagerInfo managerInfo = null;
        long managerCardId = -1L;
        if (!bManager)
        {
            // The list script fills playerInfo and playerCardId by reference from the list slot;
            // an empty slot leaves them null and -1, which the check below rejects.
            TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardInfo(cardSlotIndex, ref playerInfo, ref playerCardId);
            if (playerInfo == null || playerCardId == -1L || playerCardId == this.SelectCardID)
            {
                return false;
            }
        }
        else
        {
            TeamManagingMain.Instance.AllPlayerScript.GetManagerCardInfo(cardSlotIndex, ref managerInfo, ref managerCardId);
            if (managerInfo == null || managerCardId == -1L || managerCardId == this.SelectCardID)
            {
                return false;
            }
        }
        // Locked cards cannot be spent. The user gets a warning and nothing changes.
        if (TeamManagingMain.Instance.IsCardLock(bManager ? managerCardId : playerCardId))
        {
            TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(0x652), GameManager.Instance.GetLocalizationSystemTxt(0x653), string.Empty, 1, null, null);
            return false;
        }
        if (TeamManagingMain.Instance.IsDevelop(bManager ? managerCardId : playerCardId))
        {
            return false;
        }
        // Picking a card that is already a material removes it: the slot is cleared, later cards
        // shift forward to keep slots packed, and cost and preview are recomputed. False is
        // returned because nothing was added.
        for (int i = 0; i < this.MaterialCardsInfo.Length; i++)
        {
            if (!bManager)
            {
                if (this.MaterialCardsInfo[i].ID == playerCardId)
                {
                    this.DeleteMaterialCard(i);
                    this.IsMaterialLineUp(i);
                    this.UpdateMaterialCardLevelUpAddtionalSuccessExp();
                    return false;
                }
            }
            else if (this.MaterialCardsInfo[i].ID == managerCardId)
            {
                this.DeleteMaterialCard(i);
                this.IsMaterialLineUp(i);
                this.UpdateMaterialCardLevelUpAddtionalSuccessExp();
                return false;
            }
        }
        for (int j = 0; j < this.MaterialCardsInfo.Length; j++)
        {
            if (!bManager)
            {
                if (this.MaterialCardsInfo[j].ID == playerCardId)
                {
                    TeamManagingMain.Instance.CommonPopupScript.OpenWarning(GameManager.Instance.GetLocalizationSystemTxt(0x65C), GameManager.Instance.GetLocalizationSystemTxt(0x65D), string.Empty, string.Empty, 1, null, null);
                    return false;
                }
            }
            else if (this.MaterialCardsInfo[j].ID == managerCardId)
            {
                TeamManagingMain.Instance.CommonPopupScript.OpenWarning(GameManager.Instance.GetLocalizationSystemTxt(0x65C), GameManager.Instance.GetLocalizationSystemTxt(0x65D), string.Empty, string.Empty, 1, null, null);
                return false;
            }
        }
        // Takes the first slot that is null or has ID -1. Because removals compact the array, this
        // is the slot right after the last used one.
        int slotIndex = -1;
        for (int k = 0; k < this.MaterialCardsInfo.Length; k++)
        {
            if (this.MaterialCardsInfo[k] == null)
            {
                slotIndex = k;
                break;
            }
            if (this.MaterialCardsInfo[k].ID == -1L)
            {
                slotIndex = k;
                break;
            }
        }
        // All maxCardCount slots are taken, so the card is refused without a message.
        if (slotIndex == -1)
        {
            return false;
        }
        if (this.MaterialCard[slotIndex] != null)
        {
            this.MaterialCard[slotIndex].gameObject.SetActive(true);
            UIButtonMessage buttonMessage = this.MaterialCard[slotIndex].GetComponent<UIButtonMessage>();
            if (buttonMessage != null)
            {
                // Routes clicks on this material card to this component, where PlayerCardClicked
                // removes it.
                buttonMessage.target = base.gameObject;
            }
            CardBaseGlobal cardBase = this.MaterialCard[slotIndex].GetComponent<CardBaseGlobal>();
            if (cardBase != null)
            {
                if (!bManager)
                {
                    cardBase.MakePlayerCard(playerInfo, TeamManagingMain.Instance.ChangeUniform, false, -1f);
                    this.MaterialCardsInfo[slotIndex].ID = playerCardId;
                    this.MaterialCardsInfo[slotIndex].Code = playerInfo.tableOriginCardInfo.index;
                    // Level and plus point are narrowed to byte to fit MaterialCardInfo.
                    this.MaterialCardsInfo[slotIndex].Level = (byte)playerInfo.level;
                    this.MaterialCardsInfo[slotIndex].PlusPoint = (byte)playerInfo.plusPoint;
                    this.MaterialCardCounter++;
                }
                else
                {
                    cardBase.MakeManagerCard(managerInfo.tableOriginCardInfo.index);
                    this.MaterialCardsInfo[slotIndex].ID = managerCardId;
                    this.MaterialCardsInfo[slotIndex].Code = managerInfo.tableOriginCardInfo.index;
                    // Manager materials are recorded as level 1 with no plus point; the exp
                    // calculation uses level 1 for them too.
                    this.MaterialCardsInfo[slotIndex].Level = 1;
                    this.MaterialCardsInfo[slotIndex].PlusPoint = 0;
                    this.MaterialCardCounter++;
                }
                this.UpdateMaterialCardLevelUpAddtionalSuccessExp();
                // Shows the page that holds the newest card: counts 1 to 3 show page 0, 4 to 6
                // page 1, and 7 to 9 page 2. Adding the fifth card, for example, moves to page 1.
                if (this.MaterialCardCounter > 6)
                {
                    this.MoveSliderCard(2, false);
                }
                else if (this.MaterialCardCounter > 3)
                {
                    this.MoveSliderCard(1, false);
                }
                else
                {
                    this.MoveSliderCard(0, false);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same toggle-and-add flow as the slot-based overload, but looks the card up by id in
    /// GameManager. The auto-select methods use this one. Both lookups run whatever bManager is,
    /// and the lock and development checks use the id directly since it is the same for either
    /// kind.
    /// </summary>
    public bool AddMaterialCard(long playerID, bool bManager)
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(playerID);
        GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(playerID);
        long managerCardId = playerID;
        if (!bManager)
        {
            if (myPlayerCardInfo == null || playerID == -1L || playerID == this.SelectCardID)
            {
                return false;
            }
        }
        else if (myManagerCardInfo == null || managerCardId == -1L || managerCardId == this.SelectCardID)
        {
            return false;
        }
        if (TeamManagingMain.Instance.IsCardLock(playerID))
        {
            TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(0x652), GameManager.Instance.GetLocalizationSystemTxt(0x653), string.Empty, 1, null, null);
            return false;
        }
        if (TeamManagingMain.Instance.IsDevelop(playerID))
        {
            return false;
        }
        for (int i = 0; i < this.MaterialCardsInfo.Length; i++)
        {
            if (!bManager)
            {
                if (this.MaterialCardsInfo[i].ID == playerID)
                {
                    this.DeleteMaterialCard(i);
                    this.IsMaterialLineUp(i);
                    this.UpdateMaterialCardLevelUpAddtionalSuccessExp();
                    return false;
                }
            }
            else if (this.MaterialCardsInfo[i].ID == managerCardId)
            {
                this.DeleteMaterialCard(i);
                this.IsMaterialLineUp(i);
                this.UpdateMaterialCardLevelUpAddtionalSuccessExp();
                return false;
            }
        }
        for (int j = 0; j < this.MaterialCardsInfo.Length; j++)
        {
            if (!bManager)
            {
                if (this.MaterialCardsInfo[j].ID == playerID)
                {
                    TeamManagingMain.Instance.CommonPopupScript.OpenWarning(GameManager.Instance.GetLocalizationSystemTxt(0x65C), GameManager.Instance.GetLocalizationSystemTxt(0x65D), string.Empty, string.Empty, 1, null, null);
                    return false;
                }
            }
            else if (this.MaterialCardsInfo[j].ID == managerCardId)
            {
                TeamManagingMain.Instance.CommonPopupScript.OpenWarning(GameManager.Instance.GetLocalizationSystemTxt(0x65C), GameManager.Instance.GetLocalizationSystemTxt(0x65D), string.Empty, string.Empty, 1, null, null);
                return false;
            }
        }
        int slotIndex = -1;
        for (int k = 0; k < this.MaterialCardsInfo.Length; k++)
        {
            if (this.MaterialCardsInfo[k] == null)
            {
                slotIndex = k;
                break;
            }
            if (this.MaterialCardsInfo[k].ID == -1L)
            {
                slotIndex = k;
                break;
            }
        }
        if (slotIndex == -1)
        {
            return false;
        }
        if (this.MaterialCard[slotIndex] != null)
        {
            this.MaterialCard[slotIndex].gameObject.SetActive(true);
            UIButtonMessage buttonMessage = this.MaterialCard[slotIndex].GetComponent<UIButtonMessage>();
            if (buttonMessage != null)
            {
                buttonMessage.target = base.gameObject;
            }
            CardBaseGlobal cardBase = this.MaterialCard[slotIndex].GetComponent<CardBaseGlobal>();
            if (cardBase != null)
            {
                if (!bManager)
                {
                    cardBase.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false, -1f);
                    this.MaterialCardsInfo[slotIndex].ID = playerID;
                    this.MaterialCardsInfo[slotIndex].Code = myPlayerCardInfo.tableOriginCardInfo.index;
                    this.MaterialCardsInfo[slotIndex].Level = (byte)myPlayerCardInfo.level;
                    this.MaterialCardsInfo[slotIndex].PlusPoint = (byte)myPlayerCardInfo.plusPoint;
                    this.MaterialCardCounter++;
                }
                else
                {
                    cardBase.MakeManagerCard(myManagerCardInfo.tableOriginCardInfo.index);
                    this.MaterialCardsInfo[slotIndex].ID = managerCardId;
                    this.MaterialCardsInfo[slotIndex].Code = myManagerCardInfo.tableOriginCardInfo.index;
                    this.MaterialCardsInfo[slotIndex].Level = 1;
                    this.MaterialCardsInfo[slotIndex].PlusPoint = 0;
                    this.MaterialCardCounter++;
                }
                this.UpdateMaterialCardLevelUpAddtionalSuccessExp();
                if (this.MaterialCardCounter > 6)
                {
                    this.MoveSliderCard(2, false);
                }
                else if (this.MaterialCardCounter > 3)
                {
                    this.MoveSliderCard(1, false);
                }
                else
                {
                    this.MoveSliderCard(0, false);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Attaches the lucky item whose code UseItemPopup supplies, showing the card with the owned
    /// count. When none are owned it detaches through LuckyCardDeleteButtonDown. EndResetExpUp
    /// calls it again after a level-up, so the count refreshes or the card disappears once the last
    /// item is used.
    /// </summary>
    public void AddLuckyCard()
    {
        int itemCode = UseItemPopup.LevelupLuckyItemCode;
        int itemTotalCount = TeamManagingMain.Instance.GetItemTotalCount(itemCode);
        if (itemTotalCount > 0)
        {
            this.LuckyItemDelete_Button.gameObject.SetActive(true);
            this.LuckyCard.gameObject.SetActive(true);
            this.SelectCardCode = UseItemPopup.LevelupLuckyItemCode;
            this.LuckyCard.MakeCard(this.SelectCardCode, itemTotalCount);
            this.IsLuckyItem = true;
        }
        else
        {
            this.LuckyCardDeleteButtonDown();
        }
    }

    public void AddPlusCard(int itemCode)
    {
    }

    public int GetSalePrice()
    {
        return 0;
    }

    /// <summary>
    /// Records the chosen sale item, then opens the cost popup. The half-price item recomputes
    /// currentCost with the item flag set, the free item sets it to 0, and any other code keeps the
    /// last computed cost. Cost_Label is not updated here; the popup receives currentCost directly.
    /// </summary>
    public void SetSaleItmeAndOpenChagePopup(int code)
    {
        this.LevelUpPriceSaleItemCode = code;
        if (this.LevelUpPriceSaleItemCode == UseSelectItemPopup.LevelupPriceHalfSaleItem_Code)
        {
            this.UpdateCost(true);
        }
        if (this.LevelUpPriceSaleItemCode == UseSelectItemPopup.LevelupPriceFreeItem_Code)
        {
            this.currentCost = 0;
        }
        this.OpenChagePopup();
    }

    public void PlayerCardLevelUpRequest()
    {
    }

    public void LevelUpResultClose()
    {
    }

    public void OpenInitPlusLeveupPopupUseCash()
    {
    }

    public void SetUseInitPlusItem(bool bUse)
    {
    }

    public void InitPlusLevelUp()
    {
    }

    public void RequestUpdateTeamPower_forCritical(int criticalLevel)
    {
    }

    public void LevelUpInitialize()
    {
    }

    public void LevelupEffect2()
    {
    }

    public void LevelupEffect3()
    {
    }

    public void LevelupEffect4()
    {
    }

    public void LevelupEffect5()
    {
    }

    public void LevelupEffect6()
    {
    }

    public void LevelupEffectEnd()
    {
    }

    /// <summary>
    /// Scans the owned player map for the key equal to id whose value is a PlayerInfo. When found
    /// it records the id and the slot; slot -1 marks the target as not a lineup player. When no
    /// entry matches, SelectCardID and the slot keep their earlier values.
    /// </summary>
    private void SetSelectCardInfo(int slotIndex, long id, int code)
    {
        foreach (KeyValuePair<long, object> keyValuePair in GameManager.Instance.myAllPlayerCardMap)
        {
            GameManager.PlayerInfo playerInfo = keyValuePair.Value as GameManager.PlayerInfo;
            if (playerInfo != null && keyValuePair.Key == id)
            {
                this.SelectCardID = keyValuePair.Key;
                if (slotIndex == -1)
                {
                    this.SelectPlayerIsMainPlayer = false;
                }
                else
                {
                    this.SelectPlayerIsMainPlayer = true;
                }
                this.SelectCardSlotIndex = slotIndex;
                break;
            }
        }
    }

    /// <summary>
    /// A card already at its max level for its grade cannot be levelled, so both the level-up and
    /// the auto-select buttons are turned off; otherwise both are turned on. An unknown id leaves
    /// the buttons as they are.
    /// </summary>
    private void SetLevelUpImpossible(long id)
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
        if (myPlayerCardInfo != null)
        {
            if (TeamManagingMain.Instance.CheckMaxLevel(myPlayerCardInfo.tableOriginCardInfo.grade, myPlayerCardInfo.level))
            {
                this.LevelUp_Button.isEnabled = false;
                this.btn_lowCardSelect.isEnabled = false;
            }
            else
            {
                this.LevelUp_Button.isEnabled = true;
                this.btn_lowCardSelect.isEnabled = true;
            }
        }
    }

    /// <summary>
    /// Clamps to the slider range 0..1 (for example 1.3 becomes 1) and stores the value in
    /// slider_ExpValue, which IsEffectExpUpSlider uses as the tween start.
    /// </summary>
    private void SetExpProgress(float value)
    {
        if (value < 0f)
        {
            value = 0f;
        }
        if (value > 1f)
        {
            value = 1f;
        }
        this.slider_ExpValue = value;
        this.slider_Exp.sliderValue = value;
    }

    private void SetAddExpProgress(float value)
    {
        this.SetProgressData(value);
        this.ShowAddGageProgress(true);
    }

    private void ShowAddGageProgress(bool bShow)
    {
        this.img_ExpAdd.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// Starts the preview tween from wherever the preview currently is (moveValue_Progress_Add),
    /// not from zero, so adding or removing materials moves the overlay smoothly from its last
    /// position. t_tempTime restarts at 0.
    /// </summary>
    private void SetProgressData(float all)
    {
        this.endValue_Progress = all;
        this.startValue_Progress = this.moveValue_Progress_Add;
        this.bUpdateProgress_Add = true;
        this.t_tempTime = 0f;
    }

    /// <summary>
    /// One frame of the preview tween. Mathf.Lerp clamps t to 1, so the value lands exactly on
    /// endValue_Progress and the equality test below eventually ends the tween. Example: from 0.25
    /// to 1.75, at t = 0.5 the value is 1.0, which gives one level gained and an empty overlay
    /// fill.
    /// </summary>
    private void ProgressUpdateNew()
    {
        this.t_tempTime += Time.deltaTime / this.t_UpdateTime_Add;
        this.moveValue_Progress_Add = Mathf.Lerp(this.startValue_Progress, this.endValue_Progress, this.t_tempTime);
        int levelsGained = Mathf.FloorToInt(this.moveValue_Progress_Add);
        float fillAmount = this.moveValue_Progress_Add - (float)levelsGained;
        // The level label changes only when the whole number of levels gained changes, not on
        // every frame.
        if (this.nTempCount != levelsGained)
        {
            if (levelsGained > 0)
            {
                this.SetAddLevelText(levelsGained + this.selectPlayerInfo.level);
            }
            this.nTempCount = levelsGained;
        }
        if (this.endValue_Progress == this.moveValue_Progress_Add)
        {
            this.bUpdateProgress_Add = false;
            // When the prediction reaches the cap, the final label shows maxLevel. The capped
            // value stays just below it, so the floor would show one level less.
            if (this.bExpMax)
            {
                this.SetAddLevelText(this.selectPlayerInfo.maxLevel);
            }
            else
            {
                this.SetAddLevelText(levelsGained + this.selectPlayerInfo.level);
            }
        }
        this.img_ExpAdd.fillAmount = fillAmount;
    }

    /// <summary>
    /// One frame of the real bar tween after the server result. The slider shows only the fraction,
    /// so a tween from 0.25 to 2.25 fills and wraps the bar twice before stopping at 0.25. Reaching
    /// the end starts the slider effect and stops the tween.
    /// </summary>
    private void ProgressUpdateEffectNew()
    {
        this.t_tempTime += Time.deltaTime / this.t_UpdateTime;
        this.moveValue_Progress_Add = Mathf.Lerp(this.startValue_Progress, this.endValue_Progress, this.t_tempTime);
        int levelsGained = Mathf.FloorToInt(this.moveValue_Progress_Add);
        this.SetExpProgress(this.moveValue_Progress_Add - (float)levelsGained);
        if (this.endValue_Progress == this.moveValue_Progress_Add)
        {
            this.StartSlider_Effect();
            this.bUpdateProgress = false;
        }
    }

    /// <summary>
    /// Also resets nTempCount, so the next preview tween compares its level count against 0.
    /// </summary>
    private void SetMaxLevelText(int level)
    {
        this.lb_maxLevelText.text = string.Format("/{0}", level);
        this.nTempCount = 0;
    }

    private void SetCurrentLevelText(int level)
    {
        this.lb_currentLevelText.gameObject.SetActive(true);
        this.lb_AddLevelText.gameObject.SetActive(false);
        this.lb_currentLevelText.text = string.Format("Lv {0}", level);
        this.slider_Exp.foreground.gameObject.SetActive(true);
    }

    /// <summary>
    /// Updates the level label during the preview. While the level is unchanged the current-level
    /// label shows. Once a level is gained, the label for the added level shows instead and the
    /// slider's exp fill is hidden, except when the card is one level below max, where the fill
    /// stays visible.
    /// </summary>
    private void SetAddLevelText(int level)
    {
        if (this.selectPlayerInfo.level == this.selectPlayerInfo.maxLevel - 1)
        {
            this.slider_Exp.foreground.gameObject.SetActive(true);
            if (level == this.selectPlayerInfo.level)
            {
                this.lb_currentLevelText.gameObject.SetActive(true);
                this.lb_AddLevelText.gameObject.SetActive(false);
                this.lb_currentLevelText.text = string.Format("Lv {0}", level);
            }
            else
            {
                this.lb_AddLevelText.gameObject.SetActive(true);
                this.lb_currentLevelText.gameObject.SetActive(false);
                this.lb_AddLevelText.text = string.Format("Lv{0}", level);
            }
        }
        else if (level == this.selectPlayerInfo.level)
        {
            this.lb_currentLevelText.gameObject.SetActive(true);
            this.lb_AddLevelText.gameObject.SetActive(false);
            this.lb_currentLevelText.text = string.Format("Lv {0}", level);
            this.slider_Exp.foreground.gameObject.SetActive(true);
        }
        else
        {
            this.lb_AddLevelText.gameObject.SetActive(true);
            this.lb_currentLevelText.gameObject.SetActive(false);
            this.lb_AddLevelText.text = string.Format("Lv{0}", level);
            this.slider_Exp.foreground.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Empties one slot. It clears the card's selection mark in the list, resets the info to the
    /// empty sentinel, hides the card and lowers MaterialCardCounter (even for a slot that was
    /// already empty). It then adjusts the page: with 6 cards left on page 2 the view moves to page
    /// 1, with 3 left on page 1 it moves to page 0, and the other two calls re-show the current
    /// page to refresh the arrow buttons. Out-of-range indexes do nothing.
    /// </summary>
    private void DeleteMaterialCard(int index)
    {
        if (0 <= index && index < PlayerLevelUpScript.maxCardCount && this.MaterialCardsInfo[index] != null)
        {
            TeamManagingMain.Instance.AllPlayerScript.DeleteSelectSellSprite(this.MaterialCardsInfo[index].ID);
            this.MaterialCardsInfo[index].ID = -1L;
            this.MaterialCardsInfo[index].Code = -1;
            this.MaterialCardsInfo[index].Level = 0;
            this.MaterialCardsInfo[index].PlusPoint = 0;
            this.MaterialCard[index].gameObject.SetActive(false);
            this.MaterialCardCounter--;
            if (this.MaterialCardCounter < 7 && this.nMaterialPageCount == 1)
            {
                this.MoveSliderCard(1, false);
            }
            if (this.MaterialCardCounter < 4 && this.nMaterialPageCount == 0)
            {
                this.MoveSliderCard(0, false);
            }
            if (this.MaterialCardCounter == 3 && this.nMaterialPageCount == 1)
            {
                this.MoveSliderCard(0, false);
            }
            if (this.MaterialCardCounter == 6 && this.nMaterialPageCount == 2)
            {
                this.MoveSliderCard(1, false);
            }
        }
    }

    /// <summary>
    /// Keeps used slots packed after a removal by shifting each later card one slot forward. It
    /// runs after DeleteMaterialCard, so the counter has already been lowered. Example: slots 0 to
    /// 3 used and slot 1 removed gives counter 3; i = 1 copies slot 2 into 1, then i = 2 copies
    /// slot 3 into 2 and empties slot 3.
    /// </summary>
    private void IsMaterialLineUp(int index)
    {
        if (index != PlayerLevelUpScript.maxCardCount - 1 && this.MaterialCardCounter > 0)
        {
            for (int i = index; i < this.MaterialCardCounter; i++)
            {
                if (this.MaterialCardsInfo[i + 1] != null && this.MaterialCardsInfo[i + 1].ID != -1L)
                {
                    // The display of slot i is rebuilt from the next slot's card data, and then
                    // the info fields are copied across.
                    CardBaseGlobal nextCard = this.MaterialCard[i + 1].GetComponent<CardBaseGlobal>();
                    if (nextCard != null)
                    {
                        if (nextCard.IsManager)
                        {
                            this.MaterialCard[i].MakeManagerCard(this.MaterialCardsInfo[i + 1].ID);
                        }
                        else
                        {
                            GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.MaterialCardsInfo[i + 1].ID);
                            this.MaterialCard[i].MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false, -1f);
                        }
                        this.MaterialCardsInfo[i].ID = this.MaterialCardsInfo[i + 1].ID;
                        this.MaterialCardsInfo[i].Code = this.MaterialCardsInfo[i + 1].Code;
                        this.MaterialCardsInfo[i].Level = this.MaterialCardsInfo[i + 1].Level;
                        this.MaterialCardsInfo[i].PlusPoint = this.MaterialCardsInfo[i + 1].PlusPoint;
                        this.MaterialCard[i].gameObject.SetActive(true);
                        this.MaterialCardsInfo[i + 1].ID = -1L;
                        this.MaterialCardsInfo[i + 1].Code = -1;
                        this.MaterialCardsInfo[i + 1].Level = 0;
                        this.MaterialCardsInfo[i + 1].PlusPoint = 0;
                        this.MaterialCard[i + 1].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recomputes the predicted exp, bar and cost from the current materials. With no materials it
    /// zeroes the cost, moves the preview back to initExpRate and clears bExpMax. Otherwise it
    /// collects level, grade and comer flag per material and asks TeamManagingMain for the exp they
    /// add. A deck success-rate bonus is applied, the result is added to the card's current-level
    /// exp, and that total is split into whole levels and a fraction.
    /// </summary>
    private void UpdateMaterialCardLevelUpAddtionalSuccessExp()
    {
        if (this.MaterialCardCounter <= 0)
        {
            this.SetCost(0);
            this.SetProgressData(this.initExpRate);
            this.UpdateExpText(0);
            this.bExpMax = false;
            return;
        }
        int materialCount = 0;
        bool[] samePosition = new bool[this.MaterialCardsInfo.Length];
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        // level, grade and isComer are packed by material count (materialCount), while the same-position
        // flags in samePosition are indexed by slot.
        for (int i = 0; i < this.MaterialCardsInfo.Length; i++)
        {
            if (this.MaterialCardsInfo[i].ID != -1L)
            {
                AllPlayer.ManagingPlayerCardData managingPlayerCardData;
                TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardManagingData(this.MaterialCardsInfo[i].ID, out managingPlayerCardData);
                // Cards without managing data still take a zeroed entry, so they count in
                // materialCount.
                if (managingPlayerCardData != null)
                {
                    if (!managingPlayerCardData.bManager)
                    {
                        GameManager.PlayerInfo materialInfo = GameManager.Instance.GetMyPlayerCardInfo(this.MaterialCardsInfo[i].ID);
                        if (materialInfo != null)
                        {
                            this.level[materialCount] = materialInfo.level;
                            this.grade[materialCount] = materialInfo.tableOriginCardInfo.grade;
                            this.isComer[materialCount] = (materialInfo.tableOriginCardInfo.type3 == 1);
                            samePosition[i] = (materialInfo.tableOriginCardInfo.position == myPlayerCardInfo.tableOriginCardInfo.position);
                            materialCount++;
                        }
                    }
                    else
                    {
                        GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(this.MaterialCardsInfo[i].ID);
                        if (myManagerCardInfo != null)
                        {
                            this.level[materialCount] = 1;
                            this.grade[materialCount] = myManagerCardInfo.tableOriginCardInfo.grade;
                            this.isComer[materialCount] = false;
                            materialCount++;
                            samePosition[i] = false;
                        }
                    }
                }
                else
                {
                    this.level[materialCount] = 0;
                    this.grade[materialCount] = 0;
                    this.isComer[materialCount] = false;
                    samePosition[materialCount] = false;
                    materialCount++;
                }
            }
        }
        if (myPlayerCardInfo == null)
        {
            return;
        }
        float addExp = TeamManagingMain.Instance.GetCardLevelUpAddtional(this.level, this.grade, this.isComer, samePosition, this.MaterialCardCounter);
        // The deck bonus is a percentage floored to a whole number: addExp 200 with a rate of 15
        // adds floor(30) = 30, giving 230.
        float effect_LevelupSuccessRate = MultiSetDeckManager.Instance.GetEffect_LevelupSuccessRate();
        if (effect_LevelupSuccessRate > 0f)
        {
            addExp += (float)Mathf.FloorToInt(addExp * effect_LevelupSuccessRate * 0.01f);
        }
        float totalExp = addExp + (float)myPlayerCardInfo.currentLevelExp;
        if (totalExp < 0f)
        {
            totalExp = 0f;
        }
        int levelsGained = 0;
        float lastLevelExp = 0f;
        // If the materials add nothing, the label shows the card's own exp; otherwise it shows the
        // total and turns red once the total covers the current level.
        if (totalExp == (float)myPlayerCardInfo.currentLevelExp)
        {
            this.UpdateExpText(0);
        }
        else
        {
            this.UpdateExpText((int)totalExp);
        }
        // Subtracts each next level's requirement in turn until the exp runs out or the table
        // returns 0 for a level past the end.
        while (totalExp > 0f)
        {
            levelsGained++;
            float levelExp = 0f;
            if (myPlayerCardInfo.tableOriginCardInfo.type3 != 1)
            {
                levelExp = TeamManagingMain.Instance.GetLevelAllExp(myPlayerCardInfo.level + levelsGained, myPlayerCardInfo.tableOriginCardInfo.grade, false);
            }
            else
            {
                levelExp = TeamManagingMain.Instance.GetLevelAllExp(myPlayerCardInfo.level + levelsGained, myPlayerCardInfo.tableOriginCardInfo.grade, true);
            }
            if (levelExp == 0f)
            {
                break;
            }
            totalExp -= levelExp;
            lastLevelExp = levelExp;
        }
        // The loop counts one level too many: the level whose requirement drove the exp to zero or
        // below has not been completed.
        levelsGained--;
        // Fractional result: the whole part is the number of levels gained and the fraction is how
        // far into the next level the bar fills. Example: 250 total exp, next level needs 100 and
        // the one after needs 200. The loop ends at levelsGained = 2 with totalExp = -50, levelsGained becomes 1 after
        // the decrement, and the result is 1 + (200 - 50) / 200 = 1.75.
        float expProgress = (float)levelsGained + (lastLevelExp + totalExp) / lastLevelExp;
        // When the prediction reaches maxLevel, it is capped to 0.999 of the last level. Example:
        // level 10, max 15 gives 15 - 11 + 0.999 = 4.999, so the overlay shows level 14 almost
        // full during the tween and Lv 15 when it ends.
        this.bExpMax = (expProgress + (float)myPlayerCardInfo.level >= (float)myPlayerCardInfo.maxLevel);
        if (this.bExpMax)
        {
            expProgress = (float)myPlayerCardInfo.maxLevel - (myPlayerCardInfo.level + 1) + 0.999f;
        }
        this.SetAddExpProgress(expProgress);
        // UpdateCost writes currentCost, and SetCost then shows it and enables the level-up button
        // only when it is above 0.
        this.UpdateCost(false);
        this.SetCost(this.currentCost);
    }

    /// <summary>
    /// Takes the base cost from TeamManagingMain using the same scratch arrays and material count,
    /// then subtracts a floored deck sale percentage: base 1000 with a 10 percent sale gives 1000 -
    /// 100 = 900. bItem is passed through for the half-price sale item. It only sets currentCost;
    /// SetCost updates the display.
    /// </summary>
    private void UpdateCost(bool bItem = false)
    {
        int baseCost = TeamManagingMain.Instance.GetCardLevelUpCost(this.level, this.grade, this.isComer, this.MaterialCardCounter, bItem);
        float effect_LevelupSale = MultiSetDeckManager.Instance.GetEffect_LevelupSale();
        if (effect_LevelupSale > 0f)
        {
            this.currentCost = baseCost - Mathf.FloorToInt((float)baseCost * effect_LevelupSale * 0.01f);
        }
        else
        {
            this.currentCost = baseCost;
        }
    }

    /// <summary>
    /// Any cost of 0 or less is shown as 0 and disables the level-up button, so the button is
    /// enabled only when there is something to pay for.
    /// </summary>
    private void SetCost(int cost)
    {
        if (cost > 0)
        {
            this.currentCost = cost;
            this.LevelUp_Button.isEnabled = true;
        }
        else
        {
            this.currentCost = 0;
            this.LevelUp_Button.isEnabled = false;
        }
        this.Cost_Label.text = this.currentCost.ToString();
    }

    /// <summary>
    /// Shows exp against the requirement of the current level, taken from the star table for grade
    /// + 1 (grade 2 reads "3star") as the cumulative index at the level minus the index at level -
    /// 1. With addExp 0 it shows the card's own exp, hidden at max level. Otherwise it shows
    /// addExp, wrapped in the NGUI red colour tag when it reaches the requirement: need 100 and
    /// total 150 shows ([ff0000]150[-]/100).
    /// </summary>
    private void UpdateExpText(int addExp = 0)
    {
        if (this.selectPlayerInfo != null)
        {
            string tableKey = string.Format("{0}star", this.selectPlayerInfo.tableOriginCardInfo.grade + 1);
            GameManager.LevelupIndexTable levelupIndexTable = GameManager.Instance.GetLevelupIndexTable(tableKey);
            float levelExp = levelupIndexTable.totallevelupindex[this.selectPlayerInfo.level] - levelupIndexTable.totallevelupindex[this.selectPlayerInfo.level - 1];
            this.exp_Label.gameObject.SetActive(true);
            if (addExp == 0)
            {
                if (this.selectPlayerInfo.isMaxLevel)
                {
                    this.exp_Label.gameObject.SetActive(false);
                }
                else
                {
                    this.exp_Label.text = string.Format("({0}/{1})", this.selectPlayerInfo.currentLevelExp, (int)levelExp);
                }
            }
            else if (levelExp > (float)addExp)
            {
                this.exp_Label.text = string.Format("({0}/{1})", addExp, (int)levelExp);
            }
            else
            {
                this.exp_Label.text = string.Format("([ff0000]{0}[-]/{1})", addExp, (int)levelExp);
            }
        }
        else
        {
            this.exp_Label.text = string.Format("({0}/{1})", 0, 0);
        }
    }

    /// <summary>
    /// Enables the lucky-item button only while at least one lucky item is owned, and hides the
    /// detach button.
    /// </summary>
    private void UpdateItemButton()
    {
        int code = UseItemPopup.LevelupLuckyItemCode;
        int itemTotalCount = TeamManagingMain.Instance.GetItemTotalCount(code);
        if (itemTotalCount > 0)
        {
            this.SelectLuckyCard_Button.isEnabled = true;
        }
        else
        {
            this.SelectLuckyCard_Button.isEnabled = false;
        }
        this.LuckyItemDelete_Button.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles a click on a material card. The clicked object's name (MaterialCard_i) is matched
    /// against the slot cards to find the slot, which is then removed, compacted and recomputed.
    /// Clicks on other objects do nothing.
    /// </summary>
    private void PlayerCardClicked(GameObject obj)
    {
        string name = obj.name;
        for (int i = 0; i < this.MaterialCard.Length; i++)
        {
            if (this.MaterialCard[i] != null && name.CompareTo(this.MaterialCard[i].gameObject.name) == 0)
            {
                this.DeleteMaterialCard(i);
                this.IsMaterialLineUp(i);
                this.UpdateMaterialCardLevelUpAddtionalSuccessExp();
                break;
            }
        }
    }

    /// <summary>
    /// Auto-selects cheap materials, marking them with check sprites. Cards are skipped when
    /// locked, in development, in another multi-deck or above grade 8. The rest go into buckets
    /// indexed by cost (player cost or manager mix_cost, 0 to 29), and cards are then added
    /// cheapest bucket first.
    /// </summary>
    private void LowCardSelectOld()
    {
        for (int i = 0; i < this.MaterialCard.Length; i++)
        {
            this.MaterialCard[i].gameObject.SetActive(false);
            this.DeleteMaterialCard(i);
        }
        this.MaterialCardCounter = 0;
        TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectCheckSprite();
        TeamManagingMain.Instance.ClearSelectionCard();
        int costBucketCount = 30;
        ArrayList[] cardsByCost = new ArrayList[costBucketCount];
        using (Dictionary<int, AllPlayer.ManagingPlayerCardData>.Enumerator enumerator = TeamManagingMain.Instance.AllPlayerScript.SubPlayerDataList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, AllPlayer.ManagingPlayerCardData> data = enumerator.Current;
                if (TeamManagingMain.Instance.IsCardLock(data.Value.ID))
                {
                    continue;
                }
                if (TeamManagingMain.Instance.IsDevelop(data.Value.ID))
                {
                    continue;
                }
                if (TeamManagingMain.Instance.SelectionPlayerScript.CheckMultiDeckSlotPlayerExceptCurrentDeck(data.Value.ID))
                {
                    continue;
                }
                GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(data.Value.ID);
                if (myPlayerCardInfo != null && myPlayerCardInfo.tableOriginCardInfo.grade > 8)
                {
                    continue;
                }
                if (!data.Value.bManager)
                {
                    GameManager.PlayerInfo candidateInfo = GameManager.Instance.GetMyPlayerCardInfo(data.Value.ID);
                    if (candidateInfo != null)
                    {
                        if (cardsByCost[candidateInfo.tableOriginCardInfo.cost] == null)
                        {
                            cardsByCost[candidateInfo.tableOriginCardInfo.cost] = new ArrayList();
                        }
                        cardsByCost[candidateInfo.tableOriginCardInfo.cost].Add(data.Value.ID);
                    }
                }
                else
                {
                    GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(data.Value.ID);
                    if (myManagerCardInfo != null)
                    {
                        if (cardsByCost[myManagerCardInfo.tableOriginCardInfo.mix_cost] == null)
                        {
                            cardsByCost[myManagerCardInfo.tableOriginCardInfo.mix_cost] = new ArrayList();
                        }
                        cardsByCost[myManagerCardInfo.tableOriginCardInfo.mix_cost].Add(data.Value.ID);
                    }
                }
            }
        }
        int pickedCount = 0;
        ArrayList[] cheapestByCost = new ArrayList[costBucketCount];
        // Copies the buckets in cost order, stopping a bucket once the copied count exceeds
        // MaterialCard.Length.
        for (int j = 0; j < costBucketCount; j++)
        {
            if (cardsByCost[j] != null)
            {
                foreach (object obj in cardsByCost[j])
                {
                    long cardId = (long)obj;
                    if (pickedCount > this.MaterialCard.Length)
                    {
                        break;
                    }
                    if (cheapestByCost[j] == null)
                    {
                        cheapestByCost[j] = new ArrayList();
                    }
                    cheapestByCost[j].Add(cardId);
                    pickedCount++;
                }
            }
        }
        int highestGrade = 0;
        pickedCount = 0;
        bool stopForNewCard = false;
        for (int k = 0; k < costBucketCount; k++)
        {
            if (cheapestByCost[k] != null)
            {
                foreach (object obj in cheapestByCost[k])
                {
                    long cardId = (long)obj;
                    // Stops after three successful additions; returning here also skips the
                    // newCard step below.
                    if (pickedCount > 2)
                    {
                        return;
                    }
                    // When newCard is set, only two cheap cards are taken before the loops end and
                    // newCard is appended.
                    if (pickedCount > 1 && this.newCard != 0L)
                    {
                        stopForNewCard = true;
                        break;
                    }
                    GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(cardId);
                    if (playerInfo != null)
                    {
                        if (this.AddMaterialCard(cardId, false))
                        {
                            if (playerInfo.tableOriginCardInfo.grade > highestGrade)
                            {
                                highestGrade = playerInfo.tableOriginCardInfo.grade;
                            }
                            TeamManagingMain.Instance.AllPlayerScript.AddSelectCheckSprite(cardId);
                            pickedCount++;
                        }
                    }
                    else
                    {
                        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(cardId);
                        if (managerInfo != null && this.AddMaterialCard(cardId, true))
                        {
                            if (managerInfo.tableOriginCardInfo.grade > highestGrade)
                            {
                                highestGrade = managerInfo.tableOriginCardInfo.grade;
                            }
                            TeamManagingMain.Instance.AllPlayerScript.AddSelectCheckSprite(cardId);
                            pickedCount++;
                        }
                    }
                }
            }
            if (stopForNewCard)
            {
                break;
            }
        }
        if (this.newCard != 0L)
        {
            GameManager.PlayerInfo newCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.newCard);
            if (newCardInfo != null)
            {
                if (this.AddMaterialCard(this.newCard, false))
                {
                    if (newCardInfo.tableOriginCardInfo.grade > highestGrade)
                    {
                        highestGrade = newCardInfo.tableOriginCardInfo.grade;
                    }
                    TeamManagingMain.Instance.AllPlayerScript.AddSelectCheckSprite(this.newCard);
                    pickedCount++;
                }
            }
            else
            {
                GameManager.ManagerInfo newManagerInfo = GameManager.Instance.GetMyManagerCardInfo(this.newCard);
                if (newManagerInfo != null && this.AddMaterialCard(this.newCard, true))
                {
                    if (newManagerInfo.tableOriginCardInfo.grade > highestGrade)
                    {
                        highestGrade = newManagerInfo.tableOriginCardInfo.grade;
                    }
                    TeamManagingMain.Instance.AllPlayerScript.AddSelectCheckSprite(this.newCard);
                    pickedCount++;
                }
            }
        }
    }

    /// <summary>
    /// Auto-selects cheap materials and marks them with sell sprites. The candidate filters and
    /// cost buckets are the same as in LowCardSelectOld, but it fills up to maxCardCount slots,
    /// clears earlier sell marks first and returns to page 0. Each pick goes through
    /// AddMaterialCard, so only cards it accepts are counted and marked.
    /// </summary>
    private void LowCardSelect()
    {
        for (int i = 0; i < this.MaterialCard.Length; i++)
        {
            this.MaterialCard[i].gameObject.SetActive(false);
            this.DeleteMaterialCard(i);
        }
        this.MaterialCardCounter = 0;
        this.MoveSliderCard(0, false);
        TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectSellSprite();
        int costBucketCount = 30;
        ArrayList[] cardsByCost = new ArrayList[costBucketCount];
        using (Dictionary<int, AllPlayer.ManagingPlayerCardData>.Enumerator enumerator = TeamManagingMain.Instance.AllPlayerScript.SubPlayerDataList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, AllPlayer.ManagingPlayerCardData> data = enumerator.Current;
                if (TeamManagingMain.Instance.IsCardLock(data.Value.ID))
                {
                    continue;
                }
                if (TeamManagingMain.Instance.IsDevelop(data.Value.ID))
                {
                    continue;
                }
                if (TeamManagingMain.Instance.SelectionPlayerScript.CheckMultiDeckSlotPlayerExceptCurrentDeck(data.Value.ID))
                {
                    continue;
                }
                GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(data.Value.ID);
                if (myPlayerCardInfo != null && myPlayerCardInfo.tableOriginCardInfo.grade > 8)
                {
                    continue;
                }
                if (!data.Value.bManager)
                {
                    GameManager.PlayerInfo candidateInfo = GameManager.Instance.GetMyPlayerCardInfo(data.Value.ID);
                    if (candidateInfo != null)
                    {
                        if (cardsByCost[candidateInfo.tableOriginCardInfo.cost] == null)
                        {
                            cardsByCost[candidateInfo.tableOriginCardInfo.cost] = new ArrayList();
                        }
                        cardsByCost[candidateInfo.tableOriginCardInfo.cost].Add(data.Value.ID);
                    }
                }
                else
                {
                    GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(data.Value.ID);
                    if (myManagerCardInfo != null)
                    {
                        if (cardsByCost[myManagerCardInfo.tableOriginCardInfo.mix_cost] == null)
                        {
                            cardsByCost[myManagerCardInfo.tableOriginCardInfo.mix_cost] = new ArrayList();
                        }
                        cardsByCost[myManagerCardInfo.tableOriginCardInfo.mix_cost].Add(data.Value.ID);
                    }
                }
            }
        }
        int pickedCount = 0;
        ArrayList[] cheapestByCost = new ArrayList[costBucketCount];
        for (int j = 0; j < costBucketCount; j++)
        {
            if (cardsByCost[j] != null)
            {
                foreach (object obj in cardsByCost[j])
                {
                    long cardId = (long)obj;
                    if (pickedCount > this.MaterialCard.Length)
                    {
                        break;
                    }
                    if (cheapestByCost[j] == null)
                    {
                        cheapestByCost[j] = new ArrayList();
                    }
                    cheapestByCost[j].Add(cardId);
                    pickedCount++;
                }
            }
        }
        int highestGrade = 0;
        pickedCount = 0;
        bool stopForNewCard = false;
        for (int k = 0; k < costBucketCount; k++)
        {
            if (cheapestByCost[k] != null)
            {
                foreach (object obj in cheapestByCost[k])
                {
                    long cardId = (long)obj;
                    // Stops once maxCardCount cards have been added; returning here skips the
                    // newCard step.
                    if (pickedCount > PlayerLevelUpScript.maxCardCount - 1)
                    {
                        return;
                    }
                    if (pickedCount > 1 && this.newCard != 0L)
                    {
                        stopForNewCard = true;
                        break;
                    }
                    GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(cardId);
                    if (playerInfo != null)
                    {
                        if (this.AddMaterialCard(cardId, false))
                        {
                            if (playerInfo.tableOriginCardInfo.grade > highestGrade)
                            {
                                highestGrade = playerInfo.tableOriginCardInfo.grade;
                            }
                            TeamManagingMain.Instance.AllPlayerScript.AddSelectSellSprite(cardId);
                            pickedCount++;
                        }
                    }
                    else
                    {
                        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(cardId);
                        if (managerInfo != null && this.AddMaterialCard(cardId, true))
                        {
                            if (managerInfo.tableOriginCardInfo.grade > highestGrade)
                            {
                                highestGrade = managerInfo.tableOriginCardInfo.grade;
                            }
                            TeamManagingMain.Instance.AllPlayerScript.AddSelectSellSprite(cardId);
                            pickedCount++;
                        }
                    }
                }
            }
            if (stopForNewCard)
            {
                break;
            }
        }
        // Appends newCard last, as a player card if a player lookup finds it, otherwise as a
        // manager card.
        if (this.newCard != 0L)
        {
            GameManager.PlayerInfo newCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.newCard);
            if (newCardInfo != null)
            {
                if (this.AddMaterialCard(this.newCard, false))
                {
                    if (newCardInfo.tableOriginCardInfo.grade > highestGrade)
                    {
                        highestGrade = newCardInfo.tableOriginCardInfo.grade;
                    }
                    TeamManagingMain.Instance.AllPlayerScript.AddSelectSellSprite(this.newCard);
                    pickedCount++;
                }
            }
            else
            {
                GameManager.ManagerInfo newManagerInfo = GameManager.Instance.GetMyManagerCardInfo(this.newCard);
                if (newManagerInfo != null && this.AddMaterialCard(this.newCard, true))
                {
                    if (newManagerInfo.tableOriginCardInfo.grade > highestGrade)
                    {
                        highestGrade = newManagerInfo.tableOriginCardInfo.grade;
                    }
                    TeamManagingMain.Instance.AllPlayerScript.AddSelectSellSprite(this.newCard);
                    pickedCount++;
                }
            }
        }
    }

    /// <summary>
    /// First step of confirming. The tutorial advances if the strengthen tutorial is running. If
    /// any material is above grade 2, a confirm warning is shown whose OK calls CheckSaleOpenPopup;
    /// otherwise that method runs directly.
    /// </summary>
    private void LevelUpButtonDown()
    {
        if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.STRENGTHEN)
        {
            TutorialManager.Instance.Progress(false);
        }
        bool hasHighGradeMaterial = false;
        foreach (PlayerLevelUpScript.MaterialCardInfo materialCardInfo in this.MaterialCardsInfo)
        {
            if (materialCardInfo.ID != -1L)
            {
                GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(materialCardInfo.ID);
                if (myPlayerCardInfo != null)
                {
                    if (myPlayerCardInfo.tableOriginCardInfo.grade > 2)
                    {
                        hasHighGradeMaterial = true;
                        break;
                    }
                }
                else
                {
                    GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(materialCardInfo.ID);
                    if (myManagerCardInfo != null && myManagerCardInfo.tableOriginCardInfo.grade > 2)
                    {
                        hasHighGradeMaterial = true;
                        break;
                    }
                }
            }
        }
        if (hasHighGradeMaterial)
        {
            TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(0x66F), GameManager.Instance.GetLocalizationSystemTxt(0x653), GameManager.Instance.GetLocalizationSystemTxt(0x654), 2, new DebugCommonPopup.CallBackFunc(this.CheckSaleOpenPopup), null);
        }
        else
        {
            this.CheckSaleOpenPopup();
        }
    }

    /// <summary>
    /// If the player owns a half-price or free level-up item with uses left, the item choice popup
    /// opens; otherwise the gold cost popup opens with the cost already computed.
    /// </summary>
    private void CheckSaleOpenPopup()
    {
        bool hasSaleItem = false;
        foreach (GameManager.ItemCardInfo itemCardInfo in GameManager.Instance.myAllItemCardList)
        {
            if (itemCardInfo.itemCard.GetItemCode() == UseSelectItemPopup.LevelupPriceHalfSaleItem_Code || itemCardInfo.itemCard.GetItemCode() == UseSelectItemPopup.LevelupPriceFreeItem_Code)
            {
                if (itemCardInfo.remainCount > 0)
                {
                    hasSaleItem = true;
                }
            }
        }
        if (!hasSaleItem)
        {
            this.OpenChagePopup();
        }
        else
        {
            TeamManagingMain.Instance.OpenUseItemSelectPopup(true);
        }
    }

    /// <summary>
    /// Opens the gold cost popup for currentCost, passing this object and the method name
    /// ClickChargeBasicOK as the confirm callback.
    /// </summary>
    private void OpenChagePopup()
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        TeamManagingMain.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.GOLD, base.gameObject, GameManager.Instance.GetLocalizationSystemTxt(0x60F), string.Empty, this.currentCost, "ClickChargeBasicOK", false);
    }

    private void LuckyCardSelectButtonDown()
    {
        if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.STRENGTHEN)
        {
            TutorialManager.Instance.Progress(false);
        }
        TeamManagingMain.Instance.OpenUseItemPopup(true);
        TeamManagingMain.Instance.UseItemPopupScript.OpenLevelupLucky();
    }

    /// <summary>
    /// Detaches the lucky item; with SelectCardCode at 0 the request sends no lucky item and no
    /// lucky effect plays.
    /// </summary>
    private void LuckyCardDeleteButtonDown()
    {
        this.LuckyItemDelete_Button.gameObject.SetActive(false);
        this.LuckyCard.gameObject.SetActive(false);
        this.SelectCardCode = 0;
        this.IsLuckyItem = false;
    }

    /// <summary>
    /// Leaves the screen: resets it, clears the list's selection marks and texts, hides the
    /// tooltips, returns to the player list tab and deactivates this panel.
    /// </summary>
    private void CloseButtonDown()
    {
        this.Reset();
        TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectSellSprite();
        TeamManagingMain.Instance.AllPlayerScript.DeleteSelectingText();
        TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(false);
        TeamManagingMain.Instance.bPlayerLevelUp = false;
        TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(true);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
        TeamManagingMain.Instance.TabMenu_Panel.AllPlayerTabButtonDown();
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Confirm callback of the cost popup. It closes the popup, then sends the change-data request
    /// for the current lineup, with ReqLevelUpPlayerCard as the completion callback. The level-up
    /// request itself is sent from that callback.
    /// </summary>
    private void ClickChargeBasicOK()
    {
        if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.STRENGTHEN)
        {
            TutorialManager.Instance.Progress(false);
        }
        Debug.Log("강화");
        TeamManagingMain.Instance.OpenCostBasePopup(false, CostCheckPopup.ChargeState.GOLD, base.gameObject, string.Empty, string.Empty, 0, "ClickChargeBasicOK", false);
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
        {
            return;
        }
        int changeType;
        if ((myPlayerCardInfo.level + 1) % 5 == 5)
        {
            changeType = 3;
        }
        else
        {
            changeType = 2;
        }
        TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, this.SelectCardID, -1, changeType, false, new NetManager.CallBackFunc(this.ReqLevelUpPlayerCard));
    }

    /// <summary>
    /// Runs after the change-data request. On success it packs the used slots into a new array and
    /// saves the card's added stats in TeamManagingMain, so the result can compute gains. It also
    /// saves level and exp, works out the tutorial step and deck slot, and sends the level-up
    /// request. Nothing happens on failure or when no target is set.
    /// </summary>
    private void ReqLevelUpPlayerCard(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            TeamManagingMain.Instance.CompleteServerRecv("ChangePlayer");
            if (this.SelectCardID != -1L)
            {
                int materialCount = 0;
                // Compacts the used slots to the front of a new array. materialCount is the number of
                // materials sent.
                PlayerLevelUpScript.MaterialCardInfo[] sentMaterials = new PlayerLevelUpScript.MaterialCardInfo[PlayerLevelUpScript.maxCardCount];
                // Each index first gets an empty info; a used slot is then written at
                // materialCount, which never exceeds i, so later iterations never overwrite a
                // placed entry. The placed entries are the same objects as in MaterialCardsInfo.
                for (int i = 0; i < this.MaterialCard.Length; i++)
                {
                    sentMaterials[i] = new PlayerLevelUpScript.MaterialCardInfo();
                    if (this.MaterialCardsInfo[i] != null && this.MaterialCardsInfo[i].ID != -1L)
                    {
                        sentMaterials[materialCount] = this.MaterialCardsInfo[i];
                        materialCount++;
                    }
                }
                GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
                if (myPlayerCardInfo == null)
                {
                    return;
                }
                TeamManagingMain.Instance.BeforeLevelup_DefenceAdd = myPlayerCardInfo.add_defensive_ability.v;
                TeamManagingMain.Instance.BeforeLevelup_DribbleAdd = myPlayerCardInfo.add_dribble_ability.v;
                TeamManagingMain.Instance.BeforeLevelup_StaminaAdd = myPlayerCardInfo.add_stamina_ability.v;
                TeamManagingMain.Instance.BeforeLevelup_PassAdd = myPlayerCardInfo.add_passing_ability.v;
                TeamManagingMain.Instance.BeforeLevelup_ShootAdd = myPlayerCardInfo.add_shoot_ability.v;
                TeamManagingMain.Instance.BeforeLevelup_SpeedAdd = myPlayerCardInfo.add_speed_ability.v;
                TeamManagingMain.Instance.BeforeLevelup_CatchAdd = myPlayerCardInfo.add_catch_ability.v;
                this.LevelBeforeLevelUpRequest = myPlayerCardInfo.level;
                this.ExpBeforeLevelUpRequest = myPlayerCardInfo.exp;
                int tutorialStep = 0;
                // A strengthen tutorial property of -3 sends tutorial step 4; otherwise 0.
                if (TutorialManager.Instance.GetProperty(Tutorial.Category.STRENGTHEN) == -3)
                {
                    tutorialStep = 4;
                }
                int multiDeckSlotIndex = -1;
                // The deck slot sent is 1-based: the current deck's index plus one if the card is
                // in it, else the deck that contains it plus one, or 0 when no deck contains it.
                if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(this.SelectCardID))
                {
                    multiDeckSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex + 1;
                }
                else
                {
                    multiDeckSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(this.SelectCardID);
                    if (multiDeckSlotIndex == -1)
                    {
                        multiDeckSlotIndex = 0;
                    }
                    else
                    {
                        multiDeckSlotIndex++;
                    }
                }
                NetManager.Instance.PlayerCardLevelUpRequest(new NetManager.CallBackFunc(this.LevelUpPlayerCardResult), this.SelectCardID, myPlayerCardInfo, sentMaterials, materialCount, this.SelectCardCode, this.LevelUpPriceSaleItemCode, TeamManagingMain.GetPlayerServerSlotIndex(this.SelectCardSlotIndex), TeamManagingMain.Instance.GetChangeDataResultTeamPower(), multiDeckSlotIndex, tutorialStep);
                // Marks the wait that LevelUpPlayerCardResult completes.
                TeamManagingMain.Instance.WaitServerRecv("LevelUpPlayer");
                TeamManagingMain.Instance.AbilityRedistributeType = -1;
                this.bLevelUp = false;
                this.bGreateSuccess = false;
            }
        }
    }

    /// <summary>
    /// Handles the level-up response. It always ends the server wait; on failure it stops there. On
    /// success it records the material ids before they are cleared and sums the stat gains against
    /// the saved values. It deletes the materials locally, refreshes the list and top bar, and sets
    /// the level-up and great-success flags. It then computes where the real bar should end, logs
    /// the result and starts the material effects and the bar tween.
    /// </summary>
    private void LevelUpPlayerCardResult(bool bSuccess, int resultValue)
    {
        TeamManagingMain.Instance.bWaitServerReceive = false;
        TeamManagingMain.Instance.CompleteServerRecv("LevelUpPlayer 성공");
        if (!bSuccess)
        {
            return;
        }
        if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.STRENGTHEN)
        {
            TutorialManager.Instance.SetProperty(Tutorial.Category.STRENGTHEN, -1);
        }
        long[] materialIds = new long[this.MaterialCard.Length];
        for (int i = 0; i < this.MaterialCard.Length; i++)
        {
            materialIds[i] = this.MaterialCardsInfo[i].ID;
        }
        int level = 0;
        int currentLevelUpExp = 0;
        this.selectPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (this.selectPlayerInfo == null)
        {
            return;
        }
        level = this.selectPlayerInfo.level;
        currentLevelUpExp = this.selectPlayerInfo.exp;
        // Gains in the order shoot, dribble, defence, pass, speed, catch, stamina, each being the
        // new added value minus the one saved before the request; the log receives the array in
        // this order.
        int[] abilityGains = new int[]
        {
            (int)(this.selectPlayerInfo.add_shoot_ability.v - TeamManagingMain.Instance.BeforeLevelup_ShootAdd),
            (int)(this.selectPlayerInfo.add_dribble_ability.v - TeamManagingMain.Instance.BeforeLevelup_DribbleAdd),
            (int)(this.selectPlayerInfo.add_defensive_ability.v - TeamManagingMain.Instance.BeforeLevelup_DefenceAdd),
            (int)(this.selectPlayerInfo.add_passing_ability.v - TeamManagingMain.Instance.BeforeLevelup_PassAdd),
            (int)(this.selectPlayerInfo.add_speed_ability.v - TeamManagingMain.Instance.BeforeLevelup_SpeedAdd),
            (int)(this.selectPlayerInfo.add_catch_ability.v - TeamManagingMain.Instance.BeforeLevelup_CatchAdd),
            (int)(this.selectPlayerInfo.add_stamina_ability.v - TeamManagingMain.Instance.BeforeLevelup_StaminaAdd)
        };
        for (int j = 0; j < 7; j++)
        {
            this.TotalAddAbility += abilityGains[j];
        }
        MissionManager.Instance.TryLevelupCard();
        MissionManager.Instance.TryManyLevelupCard();
        // Copied first because DeleteMaterialCardInMyCardList sets LevelUpPriceSaleItemCode to 0,
        // and the log needs the code actually used.
        int levelUpPriceSaleItemCode = this.LevelUpPriceSaleItemCode;
        // This removes the cards from the owned lists but keeps the IDs in MaterialCardsInfo,
        // which IsEffectMaterial reads further down to decide which slot effects to show.
        this.DeleteMaterialCardInMyCardList();
        TeamManagingMain.Instance.AllPlayerScript.UpdateDragPanelCardOrderID();
        TeamManagingMain.Instance.AllPlayerScript.UpdateCardObjectData();
        TeamManagingMain.Instance.AllPlayerScript.RefreshAllPlayerList();
        TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectSellSprite();
        TeamManagingMain.Instance.AllPlayerScript.UpdateSelectingTextSprite();
        TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(true);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
        TeamManagingMain.Instance.AllPlayerScript.MoveDragPanelStartPosition();
        TeamManagingMain.Instance.DeleteRecentLevelupStat(false, this.SelectCardID);
        GameManager.Instance.UpdateTopBar();
        float endRate = 0f;
        float nextLevelExp = 0f;
        if (this.LevelBeforeLevelUpRequest != level)
        {
            Debug.Log("Level Up");
            this.bLevelUp = true;
        }
        // A result of 1 is a great success and -1 a normal one; any other value keeps
        // bGreateSuccess false, as set before the request.
        if (resultValue == 1)
        {
            Debug.Log("대성공");
            this.bGreateSuccess = true;
        }
        else if (resultValue == -1)
        {
            Debug.Log("성공");
            this.bGreateSuccess = false;
        }
        this.currentCradExp = (float)this.selectPlayerInfo.currentLevelExp;
        if (this.selectPlayerInfo.tableOriginCardInfo.type3 != 1)
        {
            nextLevelExp = TeamManagingMain.Instance.GetLevelAllExp(this.selectPlayerInfo.level + 1, this.selectPlayerInfo.tableOriginCardInfo.grade, false);
        }
        else
        {
            nextLevelExp = TeamManagingMain.Instance.GetLevelAllExp(this.selectPlayerInfo.level + 1, this.selectPlayerInfo.tableOriginCardInfo.grade, true);
        }
        // At max level the bar ends just short of a whole number of levels so it finishes full: 3
        // levels gained gives 2.999. Otherwise it ends at the new fraction plus the levels gained:
        // 40 of 160 after going from level 5 to 7 gives 0.25 + 2 = 2.25.
        if (this.selectPlayerInfo.isMaxLevel)
        {
            this.initExpRate = 1f;
            this.currentExpRate = 1f;
            endRate = (float)(level - this.LevelBeforeLevelUpRequest) - 0.001f;
        }
        else
        {
            this.initExpRate = this.currentCradExp / nextLevelExp;
            this.currentExpRate = this.currentCradExp / nextLevelExp;
            endRate = this.currentExpRate + (float)(level - this.LevelBeforeLevelUpRequest);
        }
        FenretoLogManager.Instance.PlayerLevelUp_Global(this.SelectCardID, materialIds, this.SelectCardCode, levelUpPriceSaleItemCode, this.currentCost, this.LevelBeforeLevelUpRequest, level, this.ExpBeforeLevelUpRequest, currentLevelUpExp, this.bGreateSuccess, abilityGains);
        this.IsEffectMaterial();
        this.IsEffectExpUpSlider(endRate);
    }

    /// <summary>
    /// Turns on the effect collider and plays an effect over each of the three visible slots on the
    /// current page that held a material, then empties every slot. The lucky effect at index 3
    /// plays only when a lucky item was used, and the lucky card is hidden.
    /// </summary>
    private void IsEffectMaterial()
    {
        this.obj_EffectCollider.SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            if (this.MaterialCardsInfo[i] != null)
            {
                if (this.MaterialCardsInfo[this.nMaterialPageCount * 3 + i].ID != -1L)
                {
                    this.obj_MaterialCardEffect[i].SetActive(true);
                }
                else
                {
                    this.obj_MaterialCardEffect[i].SetActive(false);
                }
            }
            else
            {
                this.obj_MaterialCardEffect[i].SetActive(false);
            }
        }
        for (int j = 0; j < PlayerLevelUpScript.maxCardCount; j++)
        {
            this.DeleteMaterialCard(j);
        }
        if (this.SelectCardCode != 0)
        {
            this.obj_MaterialCardEffect[3].SetActive(true);
        }
        else
        {
            this.obj_MaterialCardEffect[3].SetActive(false);
        }
        this.LuckyCard.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts the real bar tween from the slider's current value to endRate. The preview overlay is
    /// hidden, the level label switches to the new level and a sound plays; the EffectSlider
    /// coroutine stops that sound.
    /// </summary>
    private void IsEffectExpUpSlider(float endRate)
    {
        this.bUpdateProgress = true;
        this.t_tempTime = 0f;
        this.startValue_Progress = this.slider_ExpValue;
        this.endValue_Progress = endRate;
        this.slider_Exp.foreground.gameObject.SetActive(true);
        this.ShowAddGageProgress(false);
        this.SetCurrentLevelText(this.selectPlayerInfo.level);
        SoundManager.Instance.PlaySound(1376, 0f, 1f, false, 0f, null);
    }

    /// <summary>
    /// Plays the slider effect when the bar tween ends, using the stronger animation and an extra
    /// sound for a great success. The effect is placed along the bar at 366 times the clamped rate
    /// (0.5 puts it at x = 183). The coroutine then finishes the sequence.
    /// </summary>
    public void StartSlider_Effect()
    {
        this.obj_SliderEffect.SetActive(true);
        if (this.bGreateSuccess)
        {
            this.ani_Progress_EF.Play("UI_PlayerLevelUp_Panel_EXP_progress_X2_EF");
            SoundManager.Instance.PlaySound(1377, 0f, 1f, false, 0f, null);
        }
        else
        {
            this.ani_Progress_EF.Play("UI_PlayerLevelUp_Panel_EXP_progress_EF");
        }
        if (this.currentExpRate > 1f)
        {
            this.currentExpRate = 1f;
        }
        float x = 366f * this.currentExpRate;
        this.obj_SliderEffect.transform.localPosition = new Vector3(x, 0f, -100f);
        base.StartCoroutine(this.EffectSlider());
    }

    /// <summary>
    /// Stops the bar sound, waits 1.2 seconds for the effect, then resets the screen through
    /// EndResetExpUp.
    /// </summary>
    private IEnumerator EffectSlider()
    {
        SoundManager.Instance.StopSound(1376);
        yield return new WaitForSeconds(1.2f);
        this.EndResetExpUp();
        yield break;
    }

    /// <summary>
    /// Ends the level-up sequence. It hides the effects and sets the bar to the new rate, or full
    /// at max level. moveValue_Progress_Add takes the same rate, so the next preview starts from
    /// it. Reset then empties the screen and stops both tweens. After a level-up the result popup
    /// opens before SetPlayerCardAbilityLabel runs, so the popup still gets the old added stats as
    /// the before values.
    /// </summary>
    public void EndResetExpUp()
    {
        this.obj_SliderEffect.SetActive(false);
        this.obj_EffectCollider.SetActive(false);
        this.SetProgressData(this.currentExpRate);
        if (this.selectPlayerInfo.isMaxLevel)
        {
            this.SetExpProgress(1f);
        }
        else
        {
            this.SetExpProgress(this.currentExpRate);
            this.moveValue_Progress_Add = this.currentExpRate;
        }
        this.UpdateExpText(0);
        this.Reset();
        if (this.bLevelUp)
        {
            SoundManager.Instance.PlaySound(1378, 0f, 1f, false, 0f, null);
            this.OpenResetStatesPopup();
            this.SelectCard.UpdateCardLevel(this.selectPlayerInfo.level, this.selectPlayerInfo.tableOriginCardInfo.grade);
            this.SetPlayerCardAbilityLabel();
            if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(this.SelectCardID))
            {
                TeamManagingMain.Instance.SelectionPlayerScript.InitializeMyPlayerCards();
            }
        }
        // Reset cleared this flag, so it is set again to keep the level-up screen active.
        TeamManagingMain.Instance.bPlayerLevelUp = true;
        if (this.IsLuckyItem)
        {
            this.AddLuckyCard();
        }
    }

    /// <summary>
    /// Removes the spent cards from the owned data. A slot counts as a player card if the player
    /// lookup finds it, otherwise as a manager card; only positive ids are logged as lost. One
    /// lucky item and one sale item, when used, are consumed. The counter and sale code are
    /// cleared, while the slot IDs stay in place for IsEffectMaterial.
    /// </summary>
    private void DeleteMaterialCardInMyCardList()
    {
        for (int i = 0; i < this.MaterialCard.Length; i++)
        {
            if (this.MaterialCardsInfo[i] != null)
            {
                GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.MaterialCardsInfo[i].ID);
                if (myPlayerCardInfo != null)
                {
                    if (this.MaterialCardsInfo[i].ID > 0L)
                    {
                        FenretoLogManager.Instance.LostPlayerCard(2, this.MaterialCardsInfo[i].ID);
                    }
                    GameManager.Instance.DeletePlayerCard(this.MaterialCardsInfo[i].ID);
                    TeamManagingMain.Instance.Delete_RecieceLevelUpFailCountPlayer(this.MaterialCardsInfo[i].ID);
                }
                else
                {
                    if (this.MaterialCardsInfo[i].ID > 0L)
                    {
                        FenretoLogManager.Instance.LostPlayerCard(2, this.MaterialCardsInfo[i].ID);
                    }
                    GameManager.Instance.DeleteManagerCard(this.MaterialCardsInfo[i].ID);
                }
                TeamManagingMain.Instance.AllPlayerScript.RemoveCard(this.MaterialCardsInfo[i].ID);
                GameManager.Instance.CheckMySingleLeagueBestPlayer(this.MaterialCardsInfo[i].ID);
            }
        }
        if (this.SelectCardCode != 0)
        {
            GameManager.Instance.DeleteMyItemCard(this.SelectCardCode, 1);
        }
        if (this.LevelUpPriceSaleItemCode == UseSelectItemPopup.LevelupPriceHalfSaleItem_Code || this.LevelUpPriceSaleItemCode == UseSelectItemPopup.LevelupPriceFreeItem_Code)
        {
            GameManager.Instance.DeleteMyItemCard(this.LevelUpPriceSaleItemCode, 1);
        }
        this.MaterialCardCounter = 0;
        this.LevelUpPriceSaleItemCode = 0;
    }

    /// <summary>
    /// Opens the level-up result popup with the keeper flag for a GK. It passes the added stats
    /// stored before the level-up, followed by the new card info, the old level and whether it was
    /// a great success.
    /// </summary>
    private void OpenResetStatesPopup()
    {
        if (this.selectPlayerInfo != null)
        {
            bool resetKeeper = false;
            if (this.selectPlayerInfo.tableOriginCardInfo.position == "GK")
            {
                resetKeeper = true;
            }
            TeamManagingMain.Instance.OpenLevelupResultPopup(true);
            TeamManagingMain.Instance.LevelupResultPopupScript.Initialize(resetKeeper, 1);
            TeamManagingMain.Instance.LevelupResultPopupScript.SetBeforeAddAbility(this.DefenceAdd, this.DribbleAdd, this.StaminaAdd, this.PassAdd, this.ShootAdd, this.SpeedAdd, this.DribbleAdd);
            TeamManagingMain.Instance.LevelupResultPopupScript.SetBaseLeveUp(this.selectPlayerInfo, this.LevelBeforeLevelUpRequest, this.bGreateSuccess);
        }
    }

    /// <summary>
    /// Page arrows; MoveSliderCard ignores pages outside 0 to nMaterialPageMax-1, so pressing past
    /// either end does nothing.
    /// </summary>
    public void ClickSlider_Right()
    {
        this.MoveSliderCard(this.nMaterialPageCount + 1, false);
    }

    public void ClickSlider_Left()
    {
        this.MoveSliderCard(this.nMaterialPageCount - 1, false);
    }

    /// <summary>
    /// Shows material page index and sets the arrows. The left arrow shows on pages 1 and 2. The
    /// right arrow shows on page 0 once it holds 3 or more cards and on page 1 once it holds 6 or
    /// more, so the next page can be reached only when the current one is full. The parent moves
    /// left by index * 3 * 140, for example 840 for page 2.
    /// </summary>
    public void MoveSliderCard(int index = 0, bool bAni = false)
    {
        if (index > this.nMaterialPageMax - 1 || index < 0)
        {
            return;
        }
        this.obj_Material_L_Btn.SetActive(false);
        this.obj_Material_R_Btn.SetActive(false);
        if (index == 1 || index == 2)
        {
            this.obj_Material_L_Btn.SetActive(true);
        }
        if (index == 1 && this.MaterialCardCounter == 6)
        {
            this.obj_Material_R_Btn.SetActive(true);
        }
        if (index == 0 && this.MaterialCardCounter == 3)
        {
            this.obj_Material_R_Btn.SetActive(true);
        }
        if (index == 1 && this.MaterialCardCounter > 6)
        {
            this.obj_Material_R_Btn.SetActive(true);
        }
        if (index == 0 && this.MaterialCardCounter > 3)
        {
            this.obj_Material_R_Btn.SetActive(true);
        }
        float pageOffset = (float)index * this.nMaterialCardWidth * 3f;
        this.obj_MaterialCardParent.transform.localPosition = new Vector3(-pageOffset, 0f, 0f);
        this.nMaterialPageCount = index;
    }

    /// <summary>
    /// One slot's material data. The defaults (ID -1, Code -1) are the empty-slot sentinel that the
    /// other methods test and restore.
    /// </summary>
    public class MaterialCardInfo
    {
        public long ID;
        public int Code;
        public byte Level;
        public byte PlusPoint;

        public MaterialCardInfo()
        {
            this.ID = -1L;
            this.Code = -1;
            this.Level = 0;
            this.PlusPoint = 0;
        }
    }
}
