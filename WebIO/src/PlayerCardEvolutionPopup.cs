/*
 * Runs the screen that evolves a player card: two copies of the same original card, plus a
 * material item for grade 2 and above, are sent to the server and come back as one higher-grade
 * card. Initialize works out the discounted gold cost and lays out the display cards.
 * AddEvolutionCard and AddEvolutionItemCard fill the slots and enable the evolve button. The
 * evolve button goes through TeamManagingMain.UpdateChangeData into ReqEvolutionPlayerCard, which
 * sends the grade-up request. EvolutionPlayerCardResult starts the animation, and
 * EvolutionEffectEnd then applies the result that SetEvolutionCardData stored. The methods share
 * state through fields: the card count, the selected and material ids, the item code, and the
 * result id and slot.
 */
using UnityEngine;

public class PlayerCardEvolutionPopup : MonoBehaviour {

    /// <summary>
    /// Highest level each grade can reach. They are public statics so other screens can read them;
    /// Legend is capped at 30, the same as Master.
    /// </summary>
    public static int NormalGradeMaxLevel = 10;
    public static int SpecialGradeMaxLevel = 15;
    public static int RareGradeMaxLevel = 20;
    public static int EliteGradeMaxLevel = 25;
    public static int MasterGradeMaxLevel = 30;
    public static int LegendGradeMaxLevel = 30;	// 30이상은 없음

    public UILabel Cost_Label;
    public UIButton[] EvolutionMaterialItemSelect_ButtonList;
    /// <summary>
    /// Static display cards shown in the popup: index 0 is the card being evolved and index 1 is
    /// the material card. LoadPrefabs creates them and ReleasePrefab destroys them.
    /// </summary>
    private CardBase[] Evolution_Card;
    private ItemCardBase MaterialItem_Card;

    public UIButton EvolutionMaterialItemSelect_Button;		// 진화석 선택하기 버튼
    /// <summary>
    /// Number of player cards placed: 0 means none, 1 means the target is chosen, 2 means the
    /// material is chosen as well. EvolutionButtonDown acts only at 2.
    /// </summary>
    private int EvolutionCardCount = 0;

    /// <summary>
    /// -1 means no target card; CheckEvolutionable or AddEvolutionCard sets it.
    /// </summary>
    public long SelectCardID = -1;
    public int SelectCardSlotIndex = -1;

    private GameManager.PlayerInfo SelectCardInfo = null;

    private long MaterialCardID = -1;
    private GameManager.PlayerInfo MaterialCardInfo = null;

    /// <summary>
    /// -1 means no item. AddEvolutionCard treats any value of 0 or more as chosen, while
    /// PlayEvolutionEffect shows the item card only for values above 0.
    /// </summary>
    public int MaterialItemCode = -1;

    /// <summary>
    /// Set by SetEvolutionCardData. When ResultCardSlot is -1, UpdateEvolutionCardData treats the
    /// result card as not sitting in a lineup slot.
    /// </summary>
    private long ResultCardID = -1;
    private int ResultCardSlot = -1;

    private int EvolutionCardGrade = 0;

    private int Cost;

    /// <summary>
    /// Server outcome, held from EvolutionPlayerCardResult until the animation ends and
    /// EvolutionProcess reads it and clears it.
    /// </summary>
    private bool bEvolutionResult = false;

    private Vector3 EvolutionCardInitPosition;
    private Vector3 EvolutionCardInitScale;

    public UIButton Evolution_Button;
    public UIButton DeleteMaterialItem_Button;

    public UILabel CardBack1_Label;
    public UISprite CardBack1_Sprite;
    public UILabel Label3;

    public GameObject EvolutionCardAnim_Object;
    private GameObject EvolutionCardAnimation_Object_EF;

    /// <summary>
    /// Copies of the cards parented under the animation object, so the animation moves these copies
    /// while the static cards are hidden.
    /// </summary>
    private CardBase[] EffectPlayerCard = new CardBase[2];
    private ItemCardBase EffectMaterialCard;

    public UIPanel LevelUpButtonBlock_Panel;
    public UISprite[] EvolutionButtonBackground_Sprite;

    /// <summary>
    /// Unity calls Start only once per component, so this sound plays the first time the popup
    /// becomes active, not on later reopenings.
    /// </summary>
    void Start()
    {
        SoundManager.Instance.PlaySound(SoundID.U_ALLIN, 0, 1.0f, false, 0, null);
    }

    void Update()
    {
    }

    /// <summary>
    /// LoadPrefabs runs before the playerID check, so the display objects exist and are reset even
    /// when the method returns early for an unknown card.
    /// </summary>
    public void Initialize(long playerID)
    {
        LoadPrefabs();
        
        // Puts the animation root at the same x and y as Evolution_Card[0] (-226, 100), so the
        // effect starts over the target card.
        EvolutionCardAnim_Object.transform.localPosition = new Vector3(-226, 100, -200);

        GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerID);
        if (playerID == -1 || playerInfo == null)
            return;

        // The gold cost depends only on the card's current grade.
        int goldCost = TeamManagingMain.Instance.GetGradeUpGoldCost(playerInfo.tableOriginCardInfo.grade);

        int saleEffectPercent = MultiSetDeckManager.Instance.GetEffect_EvolutionSalePercent();
        // The discount is a percentage of the base cost; for example, a cost of 10000 at 15% gives
        // 1500 off.
        float saleEffectGold = (float)goldCost * (saleEffectPercent * 0.01f);
        if (saleEffectPercent > 0)
        {
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(true);
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].transform.localPosition = new Vector3(-270, -307f,750);
            // The tooltip text is the percent value followed by the Korean word for discount, for
            // example "15% 할인".
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].OpenTooltip(saleEffectPercent + "% 할인", MultiSetDeckTooltip.Align.RIGHT);
        }
        else
        {
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
        }

        // The cast truncates the discount, so fractions favour the game: 999 at 15% is 149.85,
        // which gives 149 off and a cost of 850.
        goldCost -= (int)saleEffectGold;

        Cost = goldCost;
        Cost_Label.text = goldCost.ToString();

        // The button starts disabled until AddEvolutionCard or AddEvolutionItemCard finds all
        // required inputs present.
        SetLevelUpButtonEnable(false);

        //카드백 라벨 스프라이트
        EvolutionCardGrade = playerInfo.tableOriginCardInfo.grade;
        
        // Grades 0 and 1 need no material item, so the item slot, its labels and its select button
        // are hidden; AddEvolutionCard then enables evolving with the two cards alone.
        if(EvolutionCardGrade < 2)
        {
            CardBack1_Label.gameObject.SetActive(false);
            CardBack1_Sprite.gameObject.SetActive(false);
            Label3.gameObject.SetActive(false);
            EvolutionMaterialItemSelect_Button.gameObject.SetActive(false);
        }
        else
        {
            CardBack1_Label.gameObject.SetActive(true);
            CardBack1_Sprite.gameObject.SetActive(true);
            Label3.gameObject.SetActive(true);
            EvolutionMaterialItemSelect_Button.gameObject.SetActive(true);
        }

        SelectCardSlotIndex = -1;
        // Looks through the 11 lineup slots for the field SelectCardID, not the playerID argument.
        // The index stays -1 when the card is not in the lineup and is later converted to a server
        // slot index for the request.
        for (int i = 0; i < 11; i++)
        {
            if (TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[i] == SelectCardID)
            {
                SelectCardSlotIndex = i;
                break;
            }
        }

        // Clears any item left from an earlier session, so the button checks start from no item.
        MaterialItemCode = -1;
        DeleteMaterialItem_Button.gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroys the six display objects. Each is detached first because Object.Destroy only takes
    /// effect at the end of the frame, and each field is nulled so LoadPrefabs creates a new object
    /// next time. The particle object is kept and reused.
    /// </summary>
    private void ReleasePrefab()
    {
        if (Evolution_Card != null)
        {
            if (Evolution_Card[0] != null)
            {
                Evolution_Card[0].transform.parent = null;
                Object.Destroy(Evolution_Card[0].gameObject);
                Evolution_Card[0] = null;
            }

            if (Evolution_Card[1] != null)
            {
                Evolution_Card[1].transform.parent = null;
                Object.Destroy(Evolution_Card[1].gameObject);
                Evolution_Card[1] = null;
            }
        }

        if (MaterialItem_Card != null)
        {
            MaterialItem_Card.transform.parent = null;
            Object.Destroy(MaterialItem_Card.gameObject);
            MaterialItem_Card = null;
        }

        if (EffectPlayerCard != null)
        {
            if (EffectPlayerCard[0] != null)
            {
                EffectPlayerCard[0].gameObject.transform.parent = null;
                Object.Destroy(EffectPlayerCard[0].gameObject);
                EffectPlayerCard[0] = null;
            }

            if (EffectPlayerCard[1] != null)
            {
                EffectPlayerCard[1].gameObject.transform.parent = null;
                Object.Destroy(EffectPlayerCard[1].gameObject);
                EffectPlayerCard[1] = null;
            }
        }

        if (EffectMaterialCard != null)
        {
            EffectMaterialCard.gameObject.transform.parent = null;
            Object.Destroy(EffectMaterialCard.gameObject);
            EffectMaterialCard = null;
        }
    }

    /// <summary>
    /// Each object is instantiated only when its field is null, but parent, position, scale,
    /// rotation and active state are reset every time. Repeated Initialize calls therefore reuse
    /// the objects and restore the starting layout: the target at x -226, the material at 43, the
    /// item at 222.
    /// </summary>
    private void LoadPrefabs()
    {
        // 이펙트는 해상도바뀌어도 살아있어야해서 keep만 하고 바꾸지 않음.
        if (EvolutionCardAnimation_Object_EF == null)
        {
            EvolutionCardAnimation_Object_EF = Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/EvolutionCardAnimation_Object_EF")) as GameObject;
        }
        EvolutionCardAnimation_Object_EF.transform.parent = EvolutionCardAnim_Object.gameObject.transform;
        EvolutionCardAnimation_Object_EF.transform.localScale = Vector3.one;
        EvolutionCardAnimation_Object_EF.transform.localPosition = Vector3.zero;
        EvolutionCardAnimation_Object_EF.SetActive(false);
        EvolutionCardAnimation_Object_EF.name = "EvolutionCardAnimation_Object_EF";

        // Stops any animation still running, so a reopened popup does not continue the evolution
        // animation from its last frame.
        Animation anim_Obj = EvolutionCardAnim_Object.gameObject.GetComponent<Animation>();
        if (anim_Obj != null)
        {
            anim_Obj.Stop();
        }

        if (Evolution_Card == null)
        {
            Evolution_Card = new CardBase[2];
        }

        if (Evolution_Card[0] == null)
        {
            GameObject cardResource = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            cardResource = Instantiate(cardResource) as GameObject;
            Evolution_Card[0] = cardResource.GetComponent<CardBase>();
        }

        Evolution_Card[0].transform.parent = base.gameObject.transform;
        Evolution_Card[0].transform.localPosition = new Vector3(-226, 100, 0);
        Evolution_Card[0].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f); //0.8f 일때 변경. 기본이 큼)
        Evolution_Card[0].transform.localRotation = Quaternion.identity;
        // Only the target slot is shown at first; AddEvolutionCard reveals slot 1 once a material
        // card is accepted.
        Evolution_Card[0].gameObject.SetActive(true);
        Evolution_Card[0].name = "EvolutionCard1";

        if (Evolution_Card[1] == null)
        {
            GameObject cardResource = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            cardResource = Instantiate(cardResource) as GameObject;
            Evolution_Card[1] = cardResource.GetComponent<CardBase>();
        }

        Evolution_Card[1].transform.parent = base.gameObject.transform;
        Evolution_Card[1].transform.localPosition = new Vector3(43, 100, 0);
        Evolution_Card[1].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f); //0.8f 일때 변경. 기본이 큼)
        Evolution_Card[1].transform.localRotation = Quaternion.identity;
        Evolution_Card[1].gameObject.SetActive(false);
        Evolution_Card[1].name = "EvolutionCard2";

        if (MaterialItem_Card == null)
        {
            GameObject cardResource = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            cardResource = Instantiate(cardResource) as GameObject;
            MaterialItem_Card = cardResource.GetComponent<ItemCardBase>();
        }

        MaterialItem_Card.transform.parent = base.gameObject.transform;
        MaterialItem_Card.transform.localPosition = new Vector3(222, 100, 50);
        MaterialItem_Card.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f); //0.8f 일때 변경. 기본이 큼)
        MaterialItem_Card.transform.localRotation = Quaternion.identity;
        MaterialItem_Card.gameObject.SetActive(false);
        MaterialItem_Card.name = "MaterialItemCard";

        if (EffectPlayerCard[0] == null)
        {
            GameObject cardResource = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            cardResource = Instantiate(cardResource) as GameObject;
            EffectPlayerCard[0] = cardResource.GetComponent<CardBase>();
        }

        // The effect copies sit at the animation root's origin and stay hidden until
        // PlayEvolutionEffect turns them on.
        EffectPlayerCard[0].transform.parent = EvolutionCardAnim_Object.transform;
        EffectPlayerCard[0].transform.localPosition = Vector3.zero;
        EffectPlayerCard[0].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f); //0.8f 일때 변경. 기본이 큼)
        EffectPlayerCard[0].transform.localRotation = Quaternion.identity;
        EffectPlayerCard[0].gameObject.SetActive(false);
        EffectPlayerCard[0].name = "Evolution_Card1";

        if (EffectPlayerCard[1] == null)
        {
            GameObject cardResource = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            cardResource = Instantiate(cardResource) as GameObject;
            EffectPlayerCard[1] = cardResource.GetComponent<CardBase>();
        }

        EffectPlayerCard[1].transform.parent = EvolutionCardAnim_Object.transform;
        EffectPlayerCard[1].transform.localPosition = Vector3.zero;
        EffectPlayerCard[1].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f); //0.8f 일때 변경. 기본이 큼)
        EffectPlayerCard[1].transform.localRotation = Quaternion.identity;
        EffectPlayerCard[1].gameObject.SetActive(false);
        EffectPlayerCard[1].name = "Evolution_Card2";

        if(EffectMaterialCard == null)
        {
            GameObject cardResource = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            cardResource = Instantiate(cardResource) as GameObject;
            EffectMaterialCard = cardResource.GetComponent<ItemCardBase>();
        }
        EffectMaterialCard.transform.parent = EvolutionCardAnim_Object.transform;
        EffectMaterialCard.transform.localPosition = Vector3.zero;
        EffectMaterialCard.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f); //0.8f 일때 변경. 기본이 큼)
        EffectMaterialCard.transform.localRotation = Quaternion.identity;
        EffectMaterialCard.gameObject.SetActive(false);
        EffectMaterialCard.name = "MaterialItem_Card";
    }

    /// <summary>
    /// Swaps the static cards for their effect copies and blocks touch input; touch stays blocked
    /// until EvolutionEffectEnd releases it. The clip is loaded and added on first use, then
    /// played.
    /// </summary>
    private void PlayEvolutionEffect()
    {
        Evolution_Card[0].gameObject.SetActive(false);
        Evolution_Card[1].gameObject.SetActive(false);
   
        MaterialItem_Card.gameObject.SetActive(false);
        TeamManagingMain.Instance.TouchBlock(true);

        if (EvolutionCardAnim_Object != null)
        {
            EffectPlayerCard[0].gameObject.SetActive(true);
            EffectPlayerCard[1].gameObject.SetActive(true);

            // The item copy joins the animation only when an item code above 0 is set; grade 0 and
            // 1 evolutions leave it hidden.
            if (MaterialItemCode > 0)
                EffectMaterialCard.gameObject.SetActive(true);
            else
                EffectMaterialCard.gameObject.SetActive(false);

            EvolutionCardAnim_Object.gameObject.SetActive(true);

            Animation anim = EvolutionCardAnim_Object.GetComponent<Animation>();
            if (anim == null)
            {
                anim = EvolutionCardAnim_Object.AddComponent<Animation>();
            }

            if (anim != null)
            {
                // The clip is added only when the Animation component does not yet hold it, so
                // later evolutions reuse the one already attached.
                if (anim.GetClip("EvolutionCardAnimation_Object_Start") == null)
                {
                    AnimationClip ani_clip = Resource.Load<AnimationClip>("Animation/EvolutionCardAnimation_Object_Start");
                    if (ani_clip != null)
                    {
                        anim.AddClip(ani_clip, "EvolutionCardAnimation_Object_Start");
                    }
                }

                anim.Play("EvolutionCardAnimation_Object_Start");
            }
            else
            {
                anim.Stop();
                anim.Play("EvolutionCardAnimation_Object_Start");
            }
        }
    }

    /// <summary>
    /// Shows the particle object and rebuilds effect card 0 from whatever GameManager holds for
    /// SelectCardID at that moment.
    /// </summary>
    public void ParticleEffectStart()
    {
        EvolutionCardAnimation_Object_EF.gameObject.SetActive(true);
        
        if (EffectPlayerCard[0] != null)
        {
            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(SelectCardID);
            if (playerInfo != null)
            {
                EffectPlayerCard[0].MakePlayerCard(playerInfo, TeamManagingMain.Instance.ChangeUniform, false, -1);
            }
        }
    }

    /// <summary>
    /// Stops the animation and hides the particles, then releases touch before EvolutionProcess
    /// opens the result popup, so that popup can be tapped.
    /// </summary>
    public void EvolutionEffectEnd()
    {
        Animation anim_Obj = EvolutionCardAnim_Object.gameObject.GetComponent<Animation>();
        if (anim_Obj != null)
        {
            anim_Obj.Stop();
        }
        EvolutionCardAnimation_Object_EF.SetActive(false);

        TeamManagingMain.Instance.TouchBlock(false);
        EvolutionProcess();
    }

    // 진화 결과
    private void EvolutionProcess()
    {
        if (bEvolutionResult == true)
        {
            UpdateEvolutionCardData();

            TeamManagingMain.Instance.OpenGetCardSuccessPopup(2, ResultCardID, "진화 완료", "다음 카드를 획득하였습니다.", null);

            EvolutionCardCount = 0;

            TeamManagingMain.Instance.CompleteServerRecv("GradeUp 성공");

            TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();

            SetDeckManager.Instance.UpdateAllSetDeck();
            TeamManagingMain.Instance.SelectionPlayerScript.UpdateCurrentMultiDeckSetDeck();   // 멀티덱 구성상태 갱신

            // 고등급 카드 강화 성공 메세지
            GameManager.PlayerInfo targetCard = GameManager.Instance.GetMyPlayerCardInfo(ResultCardID);
            // Grades 5 and 6 are broadcast with the uniform flag false; grade 7 and above set it
            // to true.
            if (targetCard != null && targetCard.tableOriginCardInfo.grade >= 5)
            {
                bool bUniformCard = false;
                if (targetCard.tableOriginCardInfo.grade > 6)//유니폼 카드
                    bUniformCard = true;

                ChattingManager.Instance.BroadcastNotiMessage(KakaoManager.Instance.myUserId, targetCard.tableOriginCardInfo.index,
                                                                ChatProtocol.NOTIMESSAGETYPE.CARD_EVOLUTION, bUniformCard);
            }
        }
        else
        {
            TeamManagingMain.Instance.CompleteServerRecv("GradeUp 실패");
        }

        bEvolutionResult = false;
        ResultCardID = -1;
        ResultCardSlot = -1;
        MaterialItemCode = -1;
        
        EvolutionMaterialItemSelect_Button.gameObject.SetActive(true);
        DeleteMaterialItem_Button.gameObject.SetActive(false);
    }

    /// <summary>
    /// Brings local card lists in line with the server result. ResultCardSlot -1 means the result
    /// is not in a lineup slot: the source and material cards are removed from the all-player list,
    /// and the result is removed then added, so it appears once even when its id equals
    /// SelectCardID. Otherwise only the material card leaves the list, and the slot is updated in
    /// place.
    /// </summary>
    private void UpdateEvolutionCardData()
    {
        if (ResultCardSlot == -1)
        {
            bool bPrevSavedCard = false;
            bPrevSavedCard = TeamManagingMain.Instance.IsCardLock(SelectCardID);

            // When the server keeps the same id (the card upgraded in place), only the material
            // card is deleted; a new id means the source card is gone as well.
            if (ResultCardID != SelectCardID)
            {
                FenretoLogManager.Instance.LostPlayerCard(3, SelectCardID);
                GameManager.Instance.DeletePlayerCard(SelectCardID);
            }
            FenretoLogManager.Instance.LostPlayerCard(4, MaterialCardID);
            GameManager.Instance.DeletePlayerCard(MaterialCardID);

            TeamManagingMain.Instance.AllPlayerScript.RemoveCard(SelectCardID);
            TeamManagingMain.Instance.AllPlayerScript.RemoveCard(MaterialCardID);
            GameManager.Instance.CheckMySingleLeagueBestPlayer(SelectCardID);
            GameManager.Instance.CheckMySingleLeagueBestPlayer(MaterialCardID);

            TeamManagingMain.Instance.AllPlayerScript.RemoveCard(ResultCardID);
            TeamManagingMain.Instance.AllPlayerScript.AddCard(ResultCardID);

            // The lock moves to the result card when the source was locked; deleting before
            // setting avoids adding a second lock entry for the same id.
            if (bPrevSavedCard)
            {
                TeamManagingMain.Instance.DeleteCardLock(ResultCardID);
                TeamManagingMain.Instance.SetCardLock(ResultCardID);
            }

            TeamManagingMain.Instance.AllPlayerScript.RefreshAllPlayerList();
        }
        else
        {
            //진화 강제는 하지 않고 데코덱에 들어간경우에만 강제 갱신
            bool bPrevSavedCard = false;
            bPrevSavedCard = TeamManagingMain.Instance.IsCardLock(SelectCardID);

            // With a new id, the old source card's lock entry is also released.
            if (ResultCardID != SelectCardID)
            {
                FenretoLogManager.Instance.LostPlayerCard(3, SelectCardID);
                GameManager.Instance.DeletePlayerCard(SelectCardID);
                TeamManagingMain.Instance.ReleaseCardLock(SelectCardID);
            }
            FenretoLogManager.Instance.LostPlayerCard(4, MaterialCardID);
            GameManager.Instance.DeletePlayerCard(MaterialCardID);

            TeamManagingMain.Instance.AllPlayerScript.RemoveCard(MaterialCardID);
            GameManager.Instance.CheckMySingleLeagueBestPlayer(SelectCardID);
            GameManager.Instance.CheckMySingleLeagueBestPlayer(MaterialCardID);

            GameManager.PlayerInfo cardInfo = GameManager.Instance.GetMyPlayerCardInfo(ResultCardID);
            if (cardInfo != null)
            {
                // The slot is rewritten only when the result card belongs to the current
                // multi-deck.
                if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(ResultCardID))
                {
                    TeamManagingMain.Instance.SelectionPlayerScript.ChangeCardData(ResultCardSlot, ResultCardID, cardInfo.tableOriginCardInfo.index);
                }

                if (bPrevSavedCard)
                {
                    TeamManagingMain.Instance.DeleteCardLock(ResultCardID);
                    TeamManagingMain.Instance.SetCardLock(ResultCardID);
                }
            }

            TeamManagingMain.Instance.AllPlayerScript.RefreshAllPlayerList();
        }
    }
    
    // 진화하기 버튼
    private void EvolutionButtonDown()
    {
        if (EvolutionCardCount == 2)
        {
            if (CheckCost() == false)
            {
                TeamManagingMain.Instance.OpenChargeGoldPopup();
                return;
            }

            TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1, -1, 0, false, ReqEvolutionPlayerCard);
        }
    }

    private void MaterialItemSelectButtonDown()
    {
        TeamManagingMain.Instance.OpenUseItemSelectPopup_Old(true);
        // The item list is filtered by the grade of the target card.
        TeamManagingMain.Instance.UseItemSelectPopupScript.OpenEvolutionMaterial(EvolutionCardGrade);
    }

    /// <summary>
    /// Clears the chosen item and disables the evolve button, since grade 2 and above cannot evolve
    /// without an item.
    /// </summary>
    private void DeleteMaterialItemButtonDown()
    {
        MaterialItem_Card.gameObject.SetActive(false);

        MaterialItemCode = -1;
        DeleteMaterialItem_Button.gameObject.SetActive(false);

        SetLevelUpButtonEnable(false);

        EvolutionMaterialItemSelect_Button.gameObject.SetActive(true);
    }

    private void ReDistributionAllButtonDown()
    {
        // After opening the redistribution popup, sets TeamManagingMain.AbilityRedistributeType to
        // 1.
        TeamManagingMain.Instance.OpenUseItemPopup(true);
        TeamManagingMain.Instance.UseItemPopupScript.OpenRedistributeAbility();

        TeamManagingMain.Instance.AbilityRedistributeType = 1;
    }

    //골드가 충분한가 체크
    private bool CheckCost()
    {
        GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(SelectCardID);

        bool bNeedCost = false;

        if (Cost <= GameManager.Instance.myGold.v)
        {
            bNeedCost = true;
        }

        return bNeedCost;
    }

    /// <summary>
    /// When disabled, the block panel covers the button and the three background sprites are dimmed
    /// to half grey, so the sprite array must hold at least three entries.
    /// </summary>
    private void SetLevelUpButtonEnable(bool bEnable)
    {
        LevelUpButtonBlock_Panel.gameObject.SetActive(!bEnable);

        if (bEnable == true)
        {
            EvolutionButtonBackground_Sprite[0].color = new Color(1f, 1f, 1f);
            EvolutionButtonBackground_Sprite[1].color = new Color(1f, 1f, 1f);
            EvolutionButtonBackground_Sprite[2].color = new Color(1f, 1f, 1f);
        }
        else
        {
            EvolutionButtonBackground_Sprite[0].color = new Color(0.5f, 0.5f, 0.5f);
            EvolutionButtonBackground_Sprite[1].color = new Color(0.5f, 0.5f, 0.5f);
            EvolutionButtonBackground_Sprite[2].color = new Color(0.5f, 0.5f, 0.5f);
        }

        Evolution_Button.isEnabled = bEnable;   // 등업 버튼 뒷판
    }

    /// <summary>
    /// Accepts a card only if it exists, CheckMaxLevel returns true for its grade and level, and
    /// its grade is not yet its maximum grade. On success it sets SelectCardID and SelectCardInfo,
    /// which Initialize's slot search then reads.
    /// </summary>
    public bool CheckEvolutionable(long playerID)
    {
        GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerID);

        if (playerInfo == null)
        {
            return false;
        }

        // 카드의 경험치가 만렙일 경우
        if (TeamManagingMain.Instance.CheckMaxLevel(playerInfo.tableOriginCardInfo.grade, playerInfo.level) == false)
        {
            return false;
        }

        if (playerInfo.tableOriginCardInfo.grade == playerInfo.tableOriginCardInfo.maxgrade)
        {
            return false;
        }

        SelectCardID = playerID;
        SelectCardInfo = playerInfo;
        return true;
    }
    /// <summary>
    /// Returns true and raises EvolutionCardCount only when the card is accepted. The first
    /// accepted card becomes the target and the second becomes the material; any call after two
    /// cards are placed is rejected.
    /// </summary>
    public bool AddEvolutionCard(long playerID)
    {
        for (int i = 0; i < 3; i++)
        {
            // Picking the current material card again removes it: slot 1 is hidden, the count goes
            // back to 1 and the list check mark is cleared.
            if (MaterialCardID == playerID)
            {
                Evolution_Card[1].gameObject.SetActive(false);
                EvolutionCardCount = 1;
                MaterialCardID = -1;
                TeamManagingMain.Instance.AllPlayerScript.DeleteSelectCheckSprite(playerID);

                return false;
            }
        }

        if (EvolutionCardCount > 1)
            return false;

        GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerID);

        if (playerID == -1 || playerInfo == null)
        {
            return false;
        }

        if (EvolutionCardCount == 0)
        {

            // 카드의 경험치가 만렙일 경우
            if (TeamManagingMain.Instance.CheckMaxLevel(playerInfo.tableOriginCardInfo.grade, playerInfo.level) == false)
            {
                return false;
            }

            // A card already at its maximum grade is rejected; for example, grade 4 with maxgrade
            // 4 cannot evolve.
            if (playerInfo.tableOriginCardInfo.grade >= playerInfo.tableOriginCardInfo.maxgrade)
            {
                return false;
            }

            SelectCardID = playerID;
            SelectCardInfo = playerInfo;

            if (Evolution_Card[0] != null)
            {
                Evolution_Card[0].gameObject.SetActive(true);
                EffectPlayerCard[0].gameObject.SetActive(false);

                GameManager.PlayerInfo playerInfo2 = GameManager.Instance.GetMyPlayerCardInfo(SelectCardID);
                if (playerInfo2 != null)
                {
                    Evolution_Card[0].MakePlayerCard(playerInfo2, TeamManagingMain.Instance.ChangeUniform, false);

                    Evolution_Card[0].ShowLock(TeamManagingMain.Instance.IsCardLock(SelectCardID));

                    EffectPlayerCard[0].MakePlayerCard(playerInfo2, TeamManagingMain.Instance.ChangeUniform, false);
                }
            }
        }
        else if (EvolutionCardCount == 1)
        {
            // A card kept in the storage box cannot be used as material; a warning is shown
            // instead.
            if (TeamManagingMain.Instance.IsCardLock(playerID))
            {// 성장소재로 사용하려는 카드가 보관함에 둔 카드일 경우
                TeamManagingMain.Instance.CommonPopupScript.OpenWarning("", GameManager.Instance.GetLocalizationSystemTxt(PacketData.LocalizationSystemIndex.MULTIDECK_WARNING2), GameManager.Instance.GetLocalizationSystemTxt(PacketData.LocalizationSystemIndex.MULTIDECK_WARNING3), "", OkCancelPopup.OkCancelPopupSize.Normal);
                return false;
            }

            MaterialCardID = playerID;
            MaterialCardInfo = playerInfo;

            // The same card cannot be both target and material.
            if (SelectCardID == MaterialCardID)
            {
                return false;
            }
            
            // The material must share the target's original card index, so only copies of the same
            // original card can be combined.
            if (SelectCardInfo.tableOriginCardInfo.index != MaterialCardInfo.tableOriginCardInfo.index)
            {
                MaterialCardID = 0;
                MaterialCardInfo = null;
                return false;
            }

            if (Evolution_Card[1] != null)
            {
                Evolution_Card[1].gameObject.SetActive(true);
                EffectPlayerCard[1].gameObject.SetActive(false);

                GameManager.PlayerInfo playerInfo2 = GameManager.Instance.GetMyPlayerCardInfo(MaterialCardID);
                if (playerInfo2 != null)
                {
                    Evolution_Card[1].MakePlayerCard(playerInfo2, TeamManagingMain.Instance.ChangeUniform, false);

                    EffectPlayerCard[1].MakePlayerCard(playerInfo2, TeamManagingMain.Instance.ChangeUniform, false);

                }
            }

            // Grades 0 and 1 can evolve as soon as two cards are placed; higher grades also need
            // an item code of 0 or more already set.
            if (EvolutionCardGrade < 2)
            {
                SetLevelUpButtonEnable(true);
            }
            else
            {
                if (MaterialItemCode >= 0)
                {
                    SetLevelUpButtonEnable(true);
                }
            }
        }

        EvolutionCardCount++;
        return true;
    }

    /// <summary>
    /// Shows the item on both the static card and its effect copy. The button is enabled here only
    /// when two cards are already placed; when the item is chosen first, AddEvolutionCard enables
    /// it instead.
    /// </summary>
    public void AddEvolutionItemCard(int itemCode)
    {
        MaterialItem_Card.gameObject.SetActive(true);
        EffectMaterialCard.gameObject.SetActive(false);

        MaterialItem_Card.MakeCard(itemCode, 1);
        EffectMaterialCard.MakeCard(itemCode, 1);

        MaterialItemCode = itemCode;
        DeleteMaterialItem_Button.gameObject.SetActive(true);
        EvolutionMaterialItemSelect_Button.gameObject.SetActive(false);

        if (EvolutionCardCount == 2)
        {
            SetLevelUpButtonEnable(true);
        }
    }
    
    // 진화에 필요한 패킷
    private void ReqEvolutionPlayerCard(bool bSuccess, int resultValue)
    {
        // Ignores the callback while a server reply is pending, so a second request is not sent.
        if (TeamManagingMain.Instance.bWaitServerReceive == true)
            return;

        if (bSuccess == true)
        {
            // Works out which multi-deck slot to send. A card in the current deck uses that deck's
            // server slot index. Otherwise the client index gets 1 added, so client slot 3 is sent
            // as 4, and a card in no deck is sent as 0.
            int multideckSlotIndex = -1;
            if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(SelectCardID))
            {
                multideckSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex();
            }
            else
            {
                multideckSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(SelectCardID);
                if (multideckSlotIndex == -1)
                {
                    // 보관함으로 처리
                    multideckSlotIndex = 0;
                }
                else
                {
                    // 선수 리스트 1페이지에서 작동하므로 서버 기준으로 전환 
                    // 멀티스위치는 1벤치가 빠진 11명으로만 처리한다, 12명 체제 아님
                    multideckSlotIndex = multideckSlotIndex + 1;
                }
            }

            // EvolutionPlayerCardResult receives the reply; WaitServerRecv marks the wait that the
            // reply handler closes with CompleteServerRecv.
            NetManager.Instance.PlayerCardGradeUpRequest(EvolutionPlayerCardResult
                , SelectCardID, SelectCardInfo
                , MaterialCardID, MaterialCardInfo, MaterialItemCode
                , TeamManagingMain.GetPlayerServerSlotIndex(SelectCardSlotIndex), TeamManagingMain.Instance.GetChangeDataResultTeamPower(), multideckSlotIndex);
            TeamManagingMain.Instance.WaitServerRecv("WebReqGradeUpPlayer");
        }
    }
    /// <summary>
    /// Records the result card id and converts its server slot to a client slot for
    /// UpdateEvolutionCardData. It also logs the grade-up with a cost taken from the result card's
    /// grade rather than the discounted Cost, or -1 when that card is not found.
    /// </summary>
    public void SetEvolutionCardData(long id, int serverSlotIndex)
    {
        ResultCardID = id;
        ResultCardSlot = TeamManagingMain.GetPlayerClientSlotIndex(serverSlotIndex);

        int TargetOriginIndex = 0;
        int CostGold = -1;
        {
            // 선수강화 로그
            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
            if (playerInfo != null)
            {
                TargetOriginIndex = playerInfo.tableOriginCardInfo.index;
                CostGold = TeamManagingMain.Instance.GetGradeUpGoldCost(playerInfo.tableOriginCardInfo.grade);
            }
        }

        FenretoLogManager.Instance.PlayerGradeUp
            (SelectCardID,
            MaterialCardID, MaterialItemCode,
            CostGold, TargetOriginIndex);
    }

    /// <summary>
    /// Stores the outcome for EvolutionProcess. On success it plays the animation, and the local
    /// data changes wait for EvolutionEffectEnd. The mission counter call runs whether the request
    /// succeeded or failed.
    /// </summary>
    public void EvolutionPlayerCardResult(bool bSuccess, int resultValue)
    {
        bEvolutionResult = bSuccess;

        if (bSuccess == true)
        {
            TeamManagingMain.Instance.CompleteServerRecv("WebReqGradeUpPlayer");

            PlayEvolutionEffect();

            SelectCardSlotIndex = -1;

            // One unit of the item is removed locally only for these three item codes.
            if (MaterialItemCode == UseItemSelectPopup.EvolutionEliteJokerItem_Code
                || MaterialItemCode == UseItemSelectPopup.EvolutionRareJokerItem_Code
                || MaterialItemCode == UseItemSelectPopup.EvolutionCloverItem_Code)
            {
                GameManager.Instance.DeleteMyItemCard(MaterialItemCode, 1);
            }

            TeamManagingMain.Instance.topBarMenuComp.UpdateAll();

            TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectCheckSprite();
            TeamManagingMain.Instance.AllPlayerScript.DeleteSelectingText();
        }
        else
        {
            TeamManagingMain.Instance.CompleteServerRecv("WebReqGradeUpPlayer");
        }

        MissionManager.Instance.TryManyEvolutionCard();
    }
    
    /// <summary>
    /// Clears the counters and flags and returns to the player selection view without destroying
    /// the display objects; CloseButtonDown follows it with ReleasePrefab.
    /// </summary>
    public void Reset()
    {
        EvolutionCardCount = 0;
        EvolutionCardGrade = 0;
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);

        TeamManagingMain.Instance.bPlayerEvolution = false;
        TeamManagingMain.Instance.ClearSelectionCard();
        TeamManagingMain.Instance.AllPlayerScript.DeleteSelectingText();
        TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(true);
    }
    /// <summary>
    /// Destroys the display objects after Reset, so the next Initialize builds fresh ones, and then
    /// hides the popup.
    /// </summary>
    public void CloseButtonDown()
    {
        Reset();
        ReleasePrefab();
        TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(false);
        this.gameObject.SetActive(false);
    }
}
