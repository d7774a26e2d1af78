/*
 * Shows a popup of up to five item cards for one card-management action, lets the player pick one,
 * and then uses it, buys more of it or cancels. Each public Open method sets OpenPopupType and
 * calls OpenInitialize, which fills the parallel ItemCode/ItemCount arrays, lays out the cards and
 * restores any earlier selection. The Open method then makes the selectable cards clickable.
 * CardClick records SelectItemCode, and UseItemButtonDown acts on that code according to
 * OpenPopupType, mostly by handing it to other TeamManagingMain popups. Condition recovery instead
 * runs a chain of two server callbacks. Close clears the selection, removes the click handlers and
 * resets the type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UseItemSelectPopup : MonoBehaviour
{
    /// <summary>
    /// Card objects are created lazily in OpenInitialize, LimitItemCount of them, and reused across
    /// opens. Each is named ItemCard_&lt;index&gt;, which is the name CardClick matches on.
    /// </summary>
    private ItemCardBase[] CardBaseObject;
    /// <summary>
    /// Held-count labels, parallel to CardBaseObject. This array needs at least five entries
    /// because OpenInitialize shows or hides every index up to LimitItemCount.
    /// </summary>
    public UILabel[] ItemCount_Label;
    public UIPanel Select_Panel;
    public UIButton UseItem_Button;
    public UIButton UseItemSelectBuy_Button;
    public UILabel UseItemSelectExplain_Label;
    public UIPanel UseItemSelectCard_Panel;

    /// <summary>
    /// Must have three entries, because OpenInitialize scales each one by the layout chosen for the
    /// popup type.
    /// </summary>
    public UISprite[] UseItemSelectBackground_Sprite;

    /// <summary>
    /// Code of the highlighted item, or 0 when nothing is selected. ClearSelection zeroes it, so it
    /// survives a reopen only when OpenInitialize runs without Close in between, as in the recovery
    /// result path.
    /// </summary>
    private int SelectItemCode;
    /// <summary>
    /// ItemCode, ItemCount and NeedItemCount are parallel by card index and sized to
    /// LimitItemCount. Only the first MaxItemCount entries are reset and used on each open.
    /// </summary>
    private int[] ItemCode;
    private int[] ItemCount;
    private int[] NeedItemCount;
    /// <summary>
    /// Number of cards shown for the current open (0 to 5), taken from OpenInitialize's itemcount.
    /// </summary>
    private int MaxItemCount;
    private int LimitItemCount;

    /// <summary>
    /// Target card of a condition recovery. It is captured in OpenConditionRecoveryUse and read
    /// later by both server callbacks; Close resets the ID to 0.
    /// </summary>
    private long ConditionRecovery_PlayerCardID;
    /// <summary>
    /// Lineup slot of that card, or -1 when the card is not in any of the 11 lineup slots.
    /// </summary>
    private int ConditionRecovery_PlayerCardSlot = -1;
    /// <summary>
    /// Condition before recovery. It is sent with the request and logged beside the value read
    /// after it.
    /// </summary>
    private int ConditionRecovery_PlayerCardCondition;

    /// <summary>
    /// Grade and level set by OpenLevelUpPriceSale or OpenEvolutionMaterial. They keep their values
    /// from the last such call, and the cancel and half-sale paths pass them to the gold popup.
    /// </summary>
    private int SelectCardGrade;
    private int SelectCardLevel;

    /// <summary>
    /// Per-card flag for the combine-preserve popup; a card gets a click handler only when its flag
    /// is true. Every flag is reset to false on each open.
    /// </summary>
    private bool[] ActiveGrade;

    /// <summary>
    /// Item codes written into ItemCode by OpenInitialize for each popup type, and compared with
    /// SelectItemCode in the use and result handlers.
    /// </summary>
    public static int CombinePreserve_RareCardItemCode = 400024;
    public static int CombinePreserve_EliteCardItemCode = 400007;
    public static int CombinePreserve_LegendCardItemCode = 400008;
    public static int CombinePreserve_MasterCardItemCode = 400009;

    public static int ConditionRecovery_NormalCode = 400001;
    public static int ConditionRecovery_HighClassCode = 400015;
    public static int ConditionRecovery_AstarCode = 400025;

    public static int LevelupPriceFreeItem_Code = 400014;
    public static int LevelupPriceHalfSaleItem_Code = 400006;

    public static int EvolutionEliteJokerItem_Code = 400011;
    public static int EvolutionRareJokerItem_Code = 400012;
    public static int EvolutionCloverItem_Code = 400013;

    public static int PlusLevelUpMaterialItem0_Code = 400018;
    public static int PlusLevelUpMaterialItem1_Code = 400019;
    public static int PlusLevelUpMaterialItem2_Code = 400020;
    public static int PlusLevelUpMaterialItem3_Code = 400021;
    public static int PlusLevelUpMaterialItem4_Code = 400022;

    public static int HighLevelCloverItem_Code = 400032;
    public static int MasterJokerItem_Code = 400033;

    public static int LevelupLuckyItemCode = 400005;
    public static int LevelupSuccessItemCode = 400034;

    /// <summary>
    /// Picks the item set and layout in OpenInitialize and the action in UseItemButtonDown,
    /// CancelButtonDown and Close. It is NONE after Close.
    /// </summary>
    private TeamManagingMain.PopupType OpenPopupType;

    private void Start()
    {
        // Start runs once per component, so this sound plays on first activation only, not on
        // every reopen.
        SoundManager.Instance.PlaySound(1000, 0f, 1f, false, 0, null);
    }

    private void Update()
    {
    }

    /// <summary>
    /// Prepares the popup for itemcount cards. It allocates arrays and card objects on first use,
    /// fills the codes and layout for OpenPopupType, shows held counts, restores a prior selection
    /// and sets the buy button. The grade argument is read only by the evolution case. Callers must
    /// set OpenPopupType before calling.
    /// </summary>
    private void OpenInitialize(int itemcount, int grade, int[] needItemCount = null)
    {
        // Arrays are sized for five cards, the largest set (plus-card level-up); an itemcount
        // above 5 would index past them.
        LimitItemCount = 5;
        MaxItemCount = itemcount;
        if (CardBaseObject == null)
        {
            CardBaseObject = new ItemCardBase[LimitItemCount];
        }

        if (ActiveGrade == null)
        {
            ActiveGrade = new bool[LimitItemCount];
        }

        if (ItemCode == null)
        {
            ItemCode = new int[LimitItemCount];
        }

        if (ItemCount == null)
        {
            ItemCount = new int[LimitItemCount];
        }

        if (NeedItemCount == null)
        {
            NeedItemCount = new int[LimitItemCount];
        }

        // Resets only the cards used this time. When needItemCount is null, as every caller here
        // passes, each shown card needs one item.
        for (int i = 0; i < MaxItemCount; i++)
        {
            ItemCode[i] = 0;
            ActiveGrade[i] = false;
            ItemCount[i] = 0;
            if (needItemCount == null)
            {
                NeedItemCount[i] = 1;
            }
        }

        // Card objects are created once and parented under the card panel; later opens skip this
        // step because the slots are already filled.
        for (int i = 0; i < LimitItemCount; i++)
        {
            if (CardBaseObject[i] == null)
            {
                GameObject cardObject = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
                cardObject = UnityEngine.Object.Instantiate(cardObject) as GameObject;
                CardBaseObject[i] = cardObject.GetComponent<ItemCardBase>();
                CardBaseObject[i].transform.parent = UseItemSelectCard_Panel.gameObject.transform;
                CardBaseObject[i].transform.localPosition = new Vector3(0, 70, 0);
                CardBaseObject[i].transform.localScale = new Vector3(0.65f, 0.65f, 1f);
                CardBaseObject[i].transform.localRotation = Quaternion.identity;
                CardBaseObject[i].name = "ItemCard_" + i;            
            }
        }

        // Both buttons start disabled until CardClick or a restored selection enables them.
        UseItemSelectExplain_Label.text = string.Empty;
        UseItem_Button.isEnabled = false;
        UseItemSelectBuy_Button.isEnabled = false;
        // Scales for the three background sprites. The plus-card case uses wider values to fit its
        // five cards.
        Vector2[] vec = new Vector2[3];
        switch (this.OpenPopupType)
        {
            case TeamManagingMain.PopupType.COMBINEPRESERVE:
                {
                    ItemCode[0] = CombinePreserve_RareCardItemCode;
                    ItemCode[1] = CombinePreserve_EliteCardItemCode;
                    // Index 3 is filled, but OpenCombinePreserveUse shows three cards, so only the
                    // first three codes get visible cards.
                    ItemCode[2] = CombinePreserve_MasterCardItemCode;
                    ItemCode[3] = CombinePreserve_LegendCardItemCode;
                    this.UseItemSelectBuy_Button.gameObject.SetActive(true);
                    vec[0] = new Vector3(750f, 600f);
                    vec[1] = new Vector2(716f, 286f);
                    vec[2] = new Vector2(722f, 472f);
                    break;
                }
            case TeamManagingMain.PopupType.CONDITIONRECOVERY:
                {
                    ItemCode[0] = ConditionRecovery_NormalCode;
                    ItemCode[1] = ConditionRecovery_HighClassCode;
                    ItemCode[2] = ConditionRecovery_AstarCode;
                    this.UseItemSelectBuy_Button.gameObject.SetActive(true);
                    // A positive bonus rate shows a tooltip built from that rate; otherwise the
                    // tooltip is hidden.
                    int bonusSuccessRate = MultiSetDeckManager.Instance.GetEffect_ConditionRecoverBonusSuccessRate();
                    if (bonusSuccessRate > 0)
                    {
                        string tooltipText = string.Concat(bonusSuccessRate, "%확률로 컨디션 추가회복");
                        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(true);
                        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].transform.localPosition = new Vector3(-200f, 295f, 300f);
                        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].OpenTooltip(tooltipText, MultiSetDeckTooltip.Align.NONE);
                    }
                    else
                    {
                        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
                    }
                    vec[0] = new Vector3(750f, 600f);
                    vec[1] = new Vector2(716f, 286f);
                    vec[2] = new Vector2(722f, 472f);
                    break;
                }
            case TeamManagingMain.PopupType.LEVELUPPRICESALE:
                {
                    ItemCode[0] = LevelupPriceFreeItem_Code;
                    ItemCode[1] = LevelupPriceHalfSaleItem_Code;
                    this.UseItemSelectBuy_Button.gameObject.SetActive(false);
                    vec[0] = new Vector3(750f, 600f);
                    vec[1] = new Vector2(716f, 286f);
                    vec[2] = new Vector2(722f, 472f);
                    break;
                }
            case TeamManagingMain.PopupType.EVOLUTION_MATERIAL:
                {
                    // Grades 2 and 3 get a joker plus the clover, and grade 4 gets only the
                    // clover. OpenEvolutionMaterial passes a matching card count (2, 2 or 1); any
                    // other grade sets no code and shows no card.
                    if (grade == 2)
                    {
                        ItemCode[0] = EvolutionRareJokerItem_Code;
                        ItemCode[1] = EvolutionCloverItem_Code;
                    }
                    else if (grade == 3)
                    {
                        ItemCode[0] = EvolutionEliteJokerItem_Code;
                        ItemCode[1] = EvolutionCloverItem_Code;
                    }
                    else if (grade == 4)
                    {
                        ItemCode[0] = EvolutionCloverItem_Code;
                    }
                    this.UseItemSelectBuy_Button.gameObject.SetActive(false);
                    vec[0] = new Vector3(750f, 600f);
                    vec[1] = new Vector2(716f, 286f);
                    vec[2] = new Vector2(722f, 472f);
                    break;
                }
            case TeamManagingMain.PopupType.LEVELUP_PLUSCARD:
                {
                    ItemCode[0] = PlusLevelUpMaterialItem0_Code;
                    ItemCode[1] = PlusLevelUpMaterialItem1_Code;
                    ItemCode[2] = PlusLevelUpMaterialItem2_Code;
                    ItemCode[3] = PlusLevelUpMaterialItem3_Code;
                    ItemCode[4] = PlusLevelUpMaterialItem4_Code;
                    this.UseItemSelectBuy_Button.gameObject.SetActive(false);
                    vec[0] = new Vector3(1050f, 600f);
                    vec[1] = new Vector2(1013f, 286f);
                    vec[2] = new Vector2(1020f, 472f);
                    break;
                }
            case TeamManagingMain.PopupType.LEVELUPLUCKY:
                {
                    ItemCode[0] = LevelupLuckyItemCode;
                    ItemCode[1] = LevelupSuccessItemCode;
                    this.UseItemSelectBuy_Button.gameObject.SetActive(false);
                    vec[0] = new Vector3(750f, 600f);
                    vec[1] = new Vector2(716f, 286f);
                    vec[2] = new Vector2(722f, 472f);
                    break;
                }

        }

        this.UseItemSelectBackground_Sprite[0].transform.localScale = vec[0];
        this.UseItemSelectBackground_Sprite[1].transform.localScale = vec[1];
        this.UseItemSelectBackground_Sprite[2].transform.localScale = vec[2];


        // MakeCard gets its count from TeamManagingMain's total, while the label set below shows
        // remainCount from the owned list.
        for (int i = 0; i < MaxItemCount; i++)
        {
            this.CardBaseObject[i].gameObject.SetActive(true);
            this.ItemCount_Label[i].gameObject.SetActive(true);
            this.CardBaseObject[i].MakeCard(this.ItemCode[i], TeamManagingMain.Instance.GetItemTotalCount(this.ItemCode[i]));
        }

        // Hides the unused slots; for example, with 2 cards shown, indexes 2 to 4 are hidden.
        for (int i = MaxItemCount; i < LimitItemCount; i++)
        {
            this.CardBaseObject[i].gameObject.SetActive(false);
            this.ItemCount_Label[i].gameObject.SetActive(false);
        }

        // Copies remainCount for each shown code from the owned item list. The count variable
        // tallies matches and ends the scan once it reaches MaxItemCount, and codes that are not
        // owned keep 0. With MaxItemCount 0 the loop exits at once.
        int count = 0;
        foreach (GameManager.ItemCardInfo ItemCardInfo in GameManager.Instance.myAllItemCardList)
        {
            if (count >= MaxItemCount)
            {
                break;
            }

            for (int i = 0; i < MaxItemCount; i++)
            {
                if (ItemCardInfo.itemCard.GetItemCode() == ItemCode[i])
                {
                    ItemCount[i] = ItemCardInfo.remainCount;
                    count++;
                }
            }
        }

        for (int i = 0; i < MaxItemCount; i++)
        {
            this.ItemCount_Label[i].text = "(보유 : " + this.ItemCount[i] + "개)";
        }
        // Layout must run before the reselection below, which copies a card's position onto
        // Select_Panel.
        this.SetCardPosition();
        bool reselected = false;
        // A nonzero SelectItemCode here means the popup was reinitialized without Close, as from
        // RecoverPlayerConditionResult. The same item is reselected only if enough remain;
        // otherwise the highlight is hidden.
        if (this.SelectItemCode != 0)
        {
            for (int i = 0; i < this.MaxItemCount; i++)
            {
                if (this.ItemCode[i] == this.SelectItemCode && this.ItemCount[i] >= this.NeedItemCount[i])
                {
                    this.Select_Panel.gameObject.SetActive(true);
                    this.Select_Panel.transform.localPosition = this.CardBaseObject[i].transform.localPosition;
                    this.CardClick(this.CardBaseObject[i].gameObject);
                    reselected = true;
                    break;
                }
            }
        }
        if(!reselected)
        {
            this.Select_Panel.gameObject.SetActive(false);
        }
        // Overrides the per-case buy-button visibility with ItemCode[0]'s popup_buy flag when that
        // code is in the map. CardClick sets it again for the picked item.
        foreach (KeyValuePair<int, System.Object> pair in GameManager.Instance.itemFunctionCardMap)
        {
            GameManager.ItemFunctionCard itemFunctionCard = pair.Value as GameManager.ItemFunctionCard;
            if (pair.Key == this.ItemCode[0])
            {
                if (itemFunctionCard.popup_buy != 0)
                {
                    this.UseItemSelectBuy_Button.gameObject.SetActive(true);
                    break;
                }
                this.UseItemSelectBuy_Button.gameObject.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Also called by Close. Zeroing SelectItemCode stops the next OpenInitialize from restoring
    /// this choice.
    /// </summary>
    public void ClearSelection()
    {
        this.Select_Panel.gameObject.SetActive(false);
        this.SelectItemCode = 0;
        this.UseItem_Button.isEnabled = false;
        this.UseItemSelectBuy_Button.isEnabled = false;
    }

    /// <summary>
    /// Spreads the shown cards and their labels 200 units apart around x = 0, with separate paths
    /// for even and odd counts.
    /// </summary>
    private void SetCardPosition()
    {
        int indexOffset = 0;
        // Even count: i=0 and 1 go to -100 and 100, i=2 and 3 to -300 and 300, all at y 75.
        if (this.MaxItemCount % 2 == 0)
        {
            int spacing = -1;
            for (int i = 0; i < this.MaxItemCount; i++)
            {
                if (i % 2 == 0)
                {
                    spacing += 2;
                }
                else
                {
                    indexOffset++;
                }
                int direction = 0;
                if (i % 2 == 1)
                {
                    direction = 100;
                    indexOffset *= -1;
                }
                else
                {
                    direction = -100;
                    indexOffset *= -1;
                }
                this.CardBaseObject[i].transform.localPosition = new Vector2(direction * spacing, 75f);
                this.ItemCount_Label[i].transform.localPosition = new Vector2(direction * spacing, 75f);
            }
            return;
        }
        // Odd count, for 5 cards: the steps write to indexes 2, 3, 1, 4, 0 at x 0, 200, -200, 400,
        // -400, so cards sit left to right in index order from -400 to 400. For 3 cards the result
        // is -200, 0, 200.
        int oddSpacing = 0;
        for (int j = 0; j < this.MaxItemCount; j++)
        {
            if (j % 2 == 1)
            {
                oddSpacing += 2;
                indexOffset++;
            }
            int direction = 0;
            if (j % 2 == 0)
            {
                direction = -100;
                indexOffset *= -1;
            }
            else
            {
                direction = 100;
                indexOffset *= -1;
            }
            // In the odd case the target index is MaxItemCount / 2 - indexOffset, and y is taken from the
            // current positions rather than reset.
            this.CardBaseObject[this.MaxItemCount / 2 - indexOffset].transform.localPosition = new Vector2(direction * oddSpacing, this.CardBaseObject[j].transform.localPosition.y);
            this.ItemCount_Label[this.MaxItemCount / 2 - indexOffset].transform.localPosition = new Vector2(direction * oddSpacing, this.ItemCount_Label[j].transform.localPosition.y);
        }
    }

    /// <summary>
    /// Makes card i clickable. UIButtonMessage sends CardClick to this object with the card as its
    /// argument, and a collider is added for input. Each call adds a new message component, which
    /// is why Close removes them before the next open.
    /// </summary>
    private void SetCardComponent(int i)
    {
        UIButtonMessage uibuttonMessage = this.CardBaseObject[i].gameObject.AddComponent<UIButtonMessage>();
        if (uibuttonMessage != null)
        {
            uibuttonMessage.target = base.gameObject;
            uibuttonMessage.functionName = "CardClick";
        }
        NGUITools.AddWidgetCollider(this.CardBaseObject[i].gameObject);
    }

    /// <summary>
    /// Shows three cards. Without cardGrade every flag stays false from OpenInitialize, so no card
    /// is clickable; when given, cardGrade needs at least three entries.
    /// </summary>
    public void OpenCombinePreserveUse(bool[] cardGrade = null)
    {
        this.OpenPopupType = TeamManagingMain.PopupType.COMBINEPRESERVE;
        this.OpenInitialize(3, -1, null);
        for (int i = 0; i < this.MaxItemCount; i++)
        {
            if (cardGrade != null)
            {
                this.ActiveGrade[i] = cardGrade[i];
            }
            if (this.ActiveGrade[i])
            {
                this.SetCardComponent(i);
            }
        }
    }

    /// <summary>
    /// Does nothing, not even OpenInitialize, when no card info exists for id. The third card (the
    /// Astar code) is shown only when configShowAstaDrink is set.
    /// </summary>
    public void OpenConditionRecoveryUse(long id)
    {
        this.OpenPopupType = TeamManagingMain.PopupType.CONDITIONRECOVERY;
        int lineupSlot = -1;
        GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
        // Looks for the card in the 11 lineup slots. lineupSlot stays -1 when the card is not in the
        // lineup.
        for (int i = 0; i < 11; i++)
        {
            if (TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[i] == id)
            {
                lineupSlot = i;
                break;
            }
        }
        if (playerCardInfo != null)
        {
            if (GameManager.Instance.configShowAstaDrink)
            {
                this.OpenInitialize(3, this.SelectCardGrade, null);
            }
            else
            {
                this.OpenInitialize(2, this.SelectCardGrade, null);
            }

            // The recovery target fields are replaced only for a valid id and condition; otherwise
            // the earlier values stay and the callbacks use them.
            if (id != -1L && playerCardInfo.condition != -1)
            {
                this.ConditionRecovery_PlayerCardID = id;
                this.ConditionRecovery_PlayerCardCondition = playerCardInfo.condition;
                this.ConditionRecovery_PlayerCardSlot = lineupSlot;
            }
            for (int i = 0; i < this.MaxItemCount; i++)
            {
                this.SetCardComponent(i);
            }
        }
    }

    public void OpenLevelUpPlusCardUse()
    {
        this.OpenPopupType = TeamManagingMain.PopupType.LEVELUP_PLUSCARD;
        this.OpenInitialize(5, 0, null);
        for (int i = 0; i < this.MaxItemCount; i++)
        {
            this.SetCardComponent(i);
        }
    }

    /// <summary>
    /// Refreshes card counts without rebuilding the popup. It needs a prior open so that
    /// CardBaseObject and MaxItemCount are set, and it does not update ItemCount or the held-count
    /// labels.
    /// </summary>
    public void UpdateConditionRecoveryUseCount()
    {
        if (ItemCode == null)
        {
            ItemCode = new int[4];
        }

        ItemCode[0] = ConditionRecovery_NormalCode;
        ItemCode[1] = ConditionRecovery_HighClassCode;
        ItemCode[2] = ConditionRecovery_AstarCode;

        for (int i = 0; i < MaxItemCount; i++)
        {
            CardBaseObject[i].gameObject.SetActive(true);
            CardBaseObject[i].MakeCard(ItemCode[i], TeamManagingMain.Instance.GetItemTotalCount(ItemCode[i]));
        }
    }

    /// <summary>
    /// Level and grade are kept for the gold popup that the half-sale and cancel paths reopen.
    /// </summary>
    public void OpenLevelUpPriceSale(int level, int grade)
    {
        SelectCardLevel = level;
        SelectCardGrade = grade;
        OpenPopupType = TeamManagingMain.PopupType.LEVELUPPRICESALE;
        OpenInitialize(2, SelectCardGrade, null);
        for (int i = 0; i < MaxItemCount; i++)
        {
            SetCardComponent(i);
        }
    }

    /// <summary>
    /// The card count comes from grade: 4 gives 1, 2 or 3 gives 2, and anything else gives 0.
    /// SetCardComponent runs after OpenInitialize so ItemCount is already filled, and only owned
    /// items become clickable.
    /// </summary>
    public void OpenEvolutionMaterial(int grade)
    {
        SelectCardGrade = grade;
        OpenPopupType = TeamManagingMain.PopupType.EVOLUTION_MATERIAL;
        int validMaterial = 0;
        if (SelectCardGrade == 4)
        {
            validMaterial = 1;
        }
        else if (SelectCardGrade == 2 || SelectCardGrade == 3)
        {
            validMaterial = 2;
        }
        OpenInitialize(validMaterial, SelectCardGrade, null);
        for (int i = 0; i < MaxItemCount; i++)
        {
            if (ItemCount[i] > 0)
            {
                SetCardComponent(i);
            }
        }
    }

    /// <summary>
    /// Passes SelectCardGrade left over from an earlier open; the lucky case does not read it.
    /// </summary>
    public void OpenLevelupLucky()
    {
        OpenPopupType = TeamManagingMain.PopupType.LEVELUPLUCKY;
        OpenInitialize(2, SelectCardGrade, null);
        for (int i = 0; i < MaxItemCount; i++)
        {
            SetCardComponent(i);
        }
    }

    /// <summary>
    /// Handler called through UIButtonMessage; it finds the card by name (ItemCard_i). Buy is
    /// enabled for any pick, but Use only when the remaining count meets NeedItemCount (1); for
    /// example, holding 0 leaves Use disabled.
    /// </summary>
    private void CardClick(GameObject obj)
    {
        for (int i = 0; i < MaxItemCount; i++)
        {
            if (CardBaseObject[i].name.CompareTo(obj.name) == 0)
            {
                this.UseItemSelectBuy_Button.isEnabled = true;
                this.Select_Panel.gameObject.SetActive(true);
                this.Select_Panel.transform.localPosition = this.CardBaseObject[i].transform.localPosition;
                this.SelectItemCode = this.ItemCode[i];
                if (GameManager.Instance.GetMyItemTotalRemainCount(this.SelectItemCode) >= NeedItemCount[i])
                {
                    this.UseItem_Button.isEnabled = true;
                }
                else
                {
                    this.UseItem_Button.isEnabled = false;
                }
                // Clicking a card advances a running tutorial by one step.
                if (TutorialManager.Instance.isRunning())
                {
                    TutorialManager.Instance.Progress(false);
                }
                GameManager.ItemFunctionCard itemFunctionCard = GameManager.Instance.GetItemFunctionCard(this.SelectItemCode);
                if (itemFunctionCard != null)
                {
                    this.UseItemSelectExplain_Label.text = itemFunctionCard.explanation;
                    if (itemFunctionCard.popup_buy != 0)
                    {
                        this.UseItemSelectBuy_Button.gameObject.SetActive(true);
                    }
                    else
                    {
                        this.UseItemSelectBuy_Button.gameObject.SetActive(false);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Re-highlights SelectItemCode if it is among the shown codes. Unlike CardClick, it enables
    /// Use without checking the count; if nothing matches, the panel is left unchanged.
    /// </summary>
    public void SetSelectItem()
    {
        for (int i = 0; i < this.MaxItemCount; i++)
        {
            if (this.SelectItemCode == this.ItemCode[i])
            {
                this.Select_Panel.gameObject.SetActive(true);
                this.Select_Panel.transform.localPosition = this.CardBaseObject[i].transform.localPosition;
                this.SelectItemCode = this.ItemCode[i];
                this.UseItem_Button.isEnabled = true;
                this.UseItemSelectBuy_Button.isEnabled = true;
                GameManager.ItemFunctionCard itemFunctionCard = GameManager.Instance.GetItemFunctionCard(this.SelectItemCode);
                if (itemFunctionCard != null)
                {
                    this.UseItemSelectExplain_Label.text = itemFunctionCard.explanation;
                }
            }
        }
    }

    /// <summary>
    /// Acts on SelectItemCode according to the popup type, then closes. Condition recovery is the
    /// exception and stays open while the server chain runs, as does the lucky case when the
    /// tutorial refuses to advance.
    /// </summary>
    private void UseItemButtonDown()
    {
        switch (this.OpenPopupType)
        {
            case TeamManagingMain.PopupType.COMBINEPRESERVE:
                {
                    TeamManagingMain.Instance.PlayerCombinePopupScript.AddPreservationCardCard(this.SelectItemCode);
                    this.Close();
                    return;
                }
            case TeamManagingMain.PopupType.CONDITIONRECOVERY:
                {
                    // First step of the recovery chain. This update's callback
                    // RecoverPlayerCondition sends the recovery request, whose result reaches
                    // RecoverPlayerConditionResult.
                    TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1L, -1, 0, false, new NetManager.CallBackFunc(this.RecoverPlayerCondition));
                    return;
                }
            case TeamManagingMain.PopupType.LEVELUPPRICESALE:
                {
                    // The half-sale item reopens the gold popup in mode 1 with the sale price,
                    // while the free item requests the level-up directly. Any other code just
                    // closes.
                    if (this.SelectItemCode == LevelupPriceHalfSaleItem_Code)
                    {
                        long id = TeamManagingMain.Instance.PlayerLevelUpPopupScript.SelectCardID;
                        GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
                        if (playerCardInfo != null)
                        {
                            int levelUpGoldCost = TeamManagingMain.Instance.GetLevelUpGoldCost(playerCardInfo.level, playerCardInfo.tableOriginCardInfo.grade, false);
                            int effect_LevelupSale = MultiSetDeckManager.Instance.GetEffect_LevelupSale();
                            float speedCost = ((float)levelUpGoldCost) * (((float)effect_LevelupSale) * 0.01f);
                            TeamManagingMain.Instance.OpenUseGoldPopup(true);
                            TeamManagingMain.Instance.UseGoldPopupScript.OpenLevelup(1, SelectCardLevel, SelectCardGrade, TeamManagingMain.Instance.PlayerLevelUpPopupScript.GetSalePrice());                            
                        }
                    }
                    else if (this.SelectItemCode == LevelupPriceFreeItem_Code)
                    {
                        TeamManagingMain.Instance.PlayerLevelUpPopupScript.PlayerCardLevelUpRequest();
                    }
                    this.Close();
                    return;
                }
            case TeamManagingMain.PopupType.EVOLUTION_MATERIAL:
                {
                    this.Close();
                    return;
                }
            case TeamManagingMain.PopupType.LEVELUP_PLUSCARD:
                {
                    TeamManagingMain.Instance.PlayerLevelUpPopupScript.AddPlusCard(this.SelectItemCode);
                    this.Close();
                    return;
                }
            case TeamManagingMain.PopupType.LEVELUPLUCKY:
                {                    
                    // During the strengthening tutorial a refused step returns early, so the lucky
                    // card is not added and the popup stays open.
                    if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.STRENGTHEN)
                    {
                        if (!Tutorial.Instance.Progress(false))
                        {
                            return;
                        }
                    }
                    TeamManagingMain.Instance.PlayerLevelUpPopupScript.AddLuckyCard();
                    this.Close();
                    return;
                }
            default:
                {
                    return;
                }
        }
    }

    /// <summary>
    /// With the shop turned off, shows the block popup if one exists and stops. Otherwise it opens
    /// the buy popup for the selected code, which is 0 when nothing has been picked.
    /// </summary>
    private void BuyItemButtonDown()
    {
        if(!GameManager.Instance.configShowShop){
            if(GameManager.Instance.blockShopPopup != null){
                GameManager.Instance.blockShopPopup.OpenPanel();
            }
            return;
        }
        TeamManagingMain.Instance.OpenBuyShopItem(true);
        TeamManagingMain.Instance.BuyShopItemPopup.Open(this.SelectItemCode, this.OpenPopupType);
    }

    private void CancelButtonDown()
    {
        // Cancelling the price sale returns to the gold popup in mode 0, unlike mode 1 from the
        // half-sale item.
        if (this.OpenPopupType == TeamManagingMain.PopupType.LEVELUPPRICESALE)
        {
            TeamManagingMain.Instance.OpenUseGoldPopup(true);
            TeamManagingMain.Instance.UseGoldPopupScript.OpenLevelup(0, SelectCardLevel, SelectCardGrade, TeamManagingMain.Instance.PlayerLevelUpPopupScript.GetSalePrice());
        }
        this.Close();
    }

    /// <summary>
    /// The tooltip check reads OpenPopupType before it is reset below. Removing each
    /// UIButtonMessage keeps SetCardComponent from stacking handlers on the next open; the
    /// colliders remain.
    /// </summary>
    public void Close()
    {
        if ((this.OpenPopupType != TeamManagingMain.PopupType.EVOLUTION_MATERIAL) && (this.OpenPopupType != TeamManagingMain.PopupType.LEVELUPLUCKY))
        {
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
        }
        this.ClearSelection();
        for (int i = 0; i < this.MaxItemCount; i++)
        {
            UIButtonMessage uibuttonMessage = this.CardBaseObject[i].gameObject.GetComponent<UIButtonMessage>();
            if (uibuttonMessage != null)
            {
                UnityEngine.Object.DestroyObject(uibuttonMessage);
                uibuttonMessage = null;
            }
        }
        // Resetting the type makes a late RecoverPlayerConditionResult skip its UI, item and sound
        // updates.
        this.OpenPopupType = TeamManagingMain.PopupType.NONE;
        this.ConditionRecovery_PlayerCardID = 0L;
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);
        }
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs after UpdateChangeData, and sends nothing on failure. currentFavoriteIndex is 1-based,
    /// with 0 meaning no slot: a card in current multi-deck slot 2 gives 3, one found elsewhere at
    /// slot 0 gives 1, and one in no slot gives 0.
    /// </summary>
    private void RecoverPlayerCondition(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            int currentFavoriteIndex = -1;
            if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(this.ConditionRecovery_PlayerCardID))
            {
                currentFavoriteIndex = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex + 1;
            }
            else
            {
                currentFavoriteIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(this.ConditionRecovery_PlayerCardID);
                if (currentFavoriteIndex == -1)
                {
                    currentFavoriteIndex = 0;
                }
                else
                {
                    currentFavoriteIndex++;
                }
            }
            // The lineup slot goes through GetPlayerServerSlotIndex, including -1 when the card is
            // outside the lineup. SelectItemCode is passed in two arguments.
            NetManager.Instance.RecoverPlayerConditionRequest(new NetManager.CallBackFunc(this.RecoverPlayerConditionResult), this.ConditionRecovery_PlayerCardID, this.SelectItemCode, this.ConditionRecovery_PlayerCardCondition, TeamManagingMain.GetPlayerServerSlotIndex(this.ConditionRecovery_PlayerCardSlot), this.SelectItemCode, currentFavoriteIndex);
        }
    }

    private void RecoverPlayerConditionResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            TeamManagingMain.Instance.CompleteServerRecv("WebReqUpdateCondition");
            // The detail is refreshed, one item deducted locally, a sound played and the result
            // logged only if the popup is still open for recovery.
            if (this.OpenPopupType == TeamManagingMain.PopupType.CONDITIONRECOVERY)
            {
                TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.UpdatePlayerCardData();
                TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.PlayRecoverEffect();
                TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.UpdateRecoverButtonState();

                // Lowers the local item count by one to match the item used.
                GameManager.Instance.DeleteMyItemCard(this.SelectItemCode, 1);
                if (this.SelectItemCode == ConditionRecovery_NormalCode)
                {
                    SoundManager.Instance.PlaySound(1302, 0f, 1f, false, 0, null);
                }
                else if (this.SelectItemCode == ConditionRecovery_HighClassCode)
                {
                    SoundManager.Instance.PlaySound(1303, 0f, 1f, false, 0, null);
                }
                else if (this.SelectItemCode == ConditionRecovery_AstarCode)
                {
                    SoundManager.Instance.PlaySound(1303, 0f, 1f, false, 0, null);
                }

                // Condition after recovery, or -1 when the card is no longer found; it is logged
                // next to the stored before value.
                int currCondition = -1;
                GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.ConditionRecovery_PlayerCardID);
                if (playerCardInfo != null)
                {
                    currCondition = playerCardInfo.condition;
                }
                FenretoLogManager.Instance.Condition(this.ConditionRecovery_PlayerCardID, this.SelectItemCode, this.ConditionRecovery_PlayerCardCondition, currCondition);
                // A condition state of 0 closes the popup. Otherwise the handlers are removed and
                // the popup is reopened for the detail card, so OpenInitialize, with
                // SelectItemCode still set, reselects the same item if one remains.
                if (TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.GetConditionState() == 0)
                {
                    this.Close();
                }
                else
                {
                    for (int i = 0; i < this.MaxItemCount; i++)
                    {
                        UIButtonMessage uibuttonMessage = this.CardBaseObject[i].gameObject.GetComponent<UIButtonMessage>();
                        if (uibuttonMessage != null)
                        {
                            UnityEngine.Object.DestroyObject(uibuttonMessage);
                        }
                    }
                    this.OpenConditionRecoveryUse(TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.GetPlayerCardID());
                }
                MissionManager.Instance.RecoveryPlayerCondition();
                // The key player average divides the total over 11 slots; for example, a total of
                // 880 gives 80.
                MissionManager.Instance.KeyPlayerAverageCondition(TeamManagingMain.Instance.GetCurrentKeyPlayerTotalCondition() / 11f);
            }
            // The tutorial advances on any successful result, even when the popup was closed in
            // the meantime.
            if (TutorialManager.Instance.isRunning())
            {
                TutorialManager.Instance.Progress(false);
            }
        }
    }
}
