/*
 * Drives one selectable card in a shop item list: SetItem fills its labels, sprites, gift markers,
 * emblem and corner tags from a GameManager.Shop entry, and onItem_Click toggles its selection
 * into GameManager's shared shop-selection state. SetItem starts with LoadSprites, which renames
 * and hides the selection, frame and gift widgets, so each call re-enables only what the new entry
 * needs. The labelType, isNewItem and buyable properties keep their backing fields and the
 * matching marker objects in step. Awake must run before SetItem, because it records the name
 * label's base scale that every later width fit starts from.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CardItem : MonoBehaviour {
    public enum LabelType
    {
        LABEL_NONE, LABEL_SALE, LABEL_EVENT, LABEL_HOT, LABEL_NEW
    }

    public UISprite select_Check;
    public UISprite select_Box;
    public UISprite frame_Window;
    public UISprite spr_Back;
    public UILabel label_Cost;
    public UISprite spr_PriceType;
    public UILabel label_shoeName;
    public UILabel label_ShoeGrade;
    public UISprite spr_Shoe;
    public UISprite spr_ShoeGradeBack;
    public UISprite spr_ShoeLabel;
    public UISprite spr_ShoePlate;
    public UILabel label_name;
    public UISprite spr_item;
    CardPackTitle cardPackTitle;
    public UILabel warningLabel;

    public GameObject obj_FreeGift_Base;
    public UISprite spr_FreeGift_Text;
    public GameObject obj_GiftRibbon;
   
    public UILabel label_FreeGift_Text;
    public UISprite spr_Emblem;

    public GameObject buyableObj;
    public UILabel buyableLabel;

    /// <summary>
    /// Identifies which shop entry this card shows; onItem_Click copies index and viewDirect into
    /// GameManager, and Awake sets index to -1 so an unfilled card selects nothing meaningful.
    /// </summary>
    public class SubItem
    {
        public int tab = 0;
        public int index = 0;
        public int viewType = 0;
        public int viewDirect = 0;
    };
    public SubItem subItem = new SubItem();


    public string image = "";


    public UISprite spr_Label;
    public GameObject obj_New;
    LabelType mLabelType = LabelType.LABEL_NONE;
    bool mNewItem = false;

    public bool bBuyable = false;


    // 다중 상품
    public List<SubItem> subItemList = new List<SubItem>();

    /// <summary>
    /// Captured once in Awake so each SetItem rescales the name label from this original value
    /// instead of from an already shrunk scale.
    /// </summary>
    Vector3 labelBaseScale = Vector3.one;
    /// <summary>
    /// Width limits for the printed item name, compared against the printed size multiplied by the
    /// label's base x scale; SetItem switches maxWidth to maxWidth2 for shop types 3 to 5 and the
    /// field keeps that value afterwards.
    /// </summary>
    float maxWidth = 140.0f;
    float maxWidth2 = 200.0f;

    /// <summary>
    /// Resets the card to an empty, unlabelled state; the hidden spr_Label here matches mLabelType
    /// NONE, which the labelType setter relies on because it only acts when the value changes.
    /// </summary>
    void Awake()
    {
        image = "";

        subItem.index = -1;
        subItem.viewType = 0;

        spr_Label.gameObject.SetActive(false);
        obj_New.SetActive(false);

        mLabelType = LabelType.LABEL_NONE;
        mNewItem = false;
        labelBaseScale = label_name.transform.localScale;
    }

	// Use this for initialization
	void Start () {	
	}

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Suffixes each widget's object name with the item name so cards in one list get distinct
    /// object names, and hides the check, box, frame and all gift widgets so a reused card drops
    /// its previous state.
    /// </summary>
    public void LoadSprites(string name)
    {
        select_Check.name = string.Format("Spr_Selected_Check_{0}", name);
        select_Check.gameObject.SetActive(false);
        select_Box.name = string.Format("Spr_Selected_Box_{0}", name);
        select_Box.gameObject.SetActive(false);

        frame_Window.name = string.Format("Spr_Window_{0}", name);
        frame_Window.gameObject.SetActive(false);


        if (obj_FreeGift_Base != null)
            obj_FreeGift_Base.SetActive(false);

        if (spr_FreeGift_Text != null)
            spr_FreeGift_Text.gameObject.SetActive(false);

        if (label_FreeGift_Text != null)
            label_FreeGift_Text.gameObject.SetActive(false);

        if (obj_GiftRibbon != null)
            obj_GiftRibbon.SetActive(false);
      
    }

    /// <summary>
    /// Clicks are ignored while the card is not buyable, while a running tutorial refuses to
    /// advance, or while the shop scene reports selection as not allowed.
    /// </summary>
    public void onItem_Click()
    {
        if (buyable == false)
            return;

        Debug.Log("OnItemClick() - Clicked then Who am I ? " + gameObject.GetComponentInChildren<UILabel>().text);


        if (TutorialManager.Instance.isRunning() && !TutorialManager.Instance.Progress(false))
            return;

        if (GameManager.Instance.shopScene.IsSelectable() == false)
            return;


        // Read before SetCheckBox flips it, so isActive means "was selected before this click";
        // false leads to selecting, true to clearing.
        bool isActive = select_Check.gameObject.activeSelf;

        // 체크 박스 적용
        SetCheckBox(!isActive);

        if (!isActive)
        {
            // Publishes this card as the current selection, including its index and viewDirect
            // value, and asks the shop scene to show the grade for that index.
            GameManager.Instance.bShopItemSelected = true;
            GameManager.Instance.nShopSelected_ItemIndex = subItem.index;
            GameManager.Instance.nShopSelected_ItemOpenShow = subItem.viewDirect;
            GameManager.Instance.ShopSelectedItemClone = this;
            GameManager.Instance.SetCheckBox_ShopCardItemList(subItem.index);

            // 장비 등급별 표시
            GameManager.Instance.shopScene.SetPlayerItemGrade(subItem.index);
        }
        else
        {
            // Deselecting clears the index to -1 and the clone reference, while bShopItemSelected
            // is still set to true as in the selecting branch.
            GameManager.Instance.bShopItemSelected = true;
            GameManager.Instance.nShopSelected_ItemIndex = -1;
            GameManager.Instance.nShopSelected_ItemOpenShow = 0;
            GameManager.Instance.ShopSelectedItemClone = null;
        }

        // Runs on both select and deselect so GameManager can update the other cards in the list.
        GameManager.Instance.SetInactiveOther_ShopCard();
    }

    /// <summary>
    /// Fills the card from shopItem; the order matters because LoadSprites must hide widgets before
    /// the later steps turn the needed ones back on, and objAtlas loaded for the frame is reused
    /// for the item sprite.
    /// </summary>
    public void SetItem(int nCloneType, int nTab, ref GameManager.Shop shopItem, ref List<string> imageList)
    {
        LoadSprites(shopItem.name);

        string atlasName = null;
        // Because shopItem is passed by ref, this default atlas name is written back into the
        // caller's entry as well as used for the load below.
        if (shopItem.atlas == string.Empty)
        {
            shopItem.atlas = string.Format("CardPackItem");
            atlasName = string.Format("Player_cardpack_normal");
        }

        // Integer division picks the item family from the index: 212345 / 100000 gives 2, which
        // sends the card down the shoe branch further on.
        int nTab2 = shopItem.itemIndex / 100000;

        // 상점 SubTap에서 슈즈는 아이템등급 표시..
        label_shoeName.name = string.Format("Label_ShoeName{0}", shopItem.name);
        label_ShoeGrade.name = string.Format("Label_ShoeGrade{0}", shopItem.name);
        spr_Shoe.name = string.Format("Spr_Shoe{0}", shopItem.name);
        spr_ShoeGradeBack.name = string.Format("Spr_ShoeGradeBack{0}", shopItem.name);
        spr_ShoeLabel.name = string.Format("Spr_ShoeLabel{0}", shopItem.name);
        spr_ShoePlate.name = string.Format("Spr_ShoePlate{0}", shopItem.name);

        // 아이템 이름/가격/화폐
        label_name.name = string.Format("Label_ItemName_{0}", shopItem.name);
        if (shopItem.dynamic_name == 1)
        {
            label_name.text = string.Format("{0}", shopItem.name);
        }
        else
        {
            label_name.text = string.Empty;
        }

        // 마일리지로 구매시 화폐 텍스트 안뜨기..
		if( shopItem.payType == GameManager.Shop.PAY_TYPE.MILEAGE ) {
			// Mileage items hide only the currency icon; since this is an if/else-if chain, they
			// also skip the name label move that tab 3 and higher would get.
			spr_PriceType.enabled = false;
		}

        else if (3 <= nTab)
        {
            label_name.transform.localPosition = new Vector3(0, 110, 0);
        }

        // 이름 길이가 대응 못하는 경우 있으니 가로 크기 줄임-_-
        Vector3 scale = labelBaseScale;
        label_name.transform.localScale = scale;

        Vector2 size = label_name.font.CalculatePrintedSize(label_name.text, false, UIFont.SymbolStyle.None) * labelBaseScale.x;
        if (3 <= shopItem.type && shopItem.type <= 5)
            maxWidth = maxWidth2;
        if (size.x > maxWidth)
            scale.x /= size.x / (float)maxWidth;
        label_name.transform.localScale = scale;


        spr_PriceType.name = string.Format("Spr_PriceType_{0}", shopItem.name);
        spr_PriceType.spriteName = GameManager.Instance.GetPayTypeImage(shopItem.payType);
        spr_PriceType.MakePixelPerfect();
        label_Cost.name = string.Format("Label_Cost_{0}", shopItem.name);
        // A non-null defaultPriceString overrides the numeric price as the displayed cost text.
        if (shopItem.defaultPriceString == null)
        {
            label_Cost.text = shopItem.price.ToString();
        }
        else
        {
            label_Cost.text = shopItem.defaultPriceString;
        }

        

        string PATH_MEMORYBOOK_ATLAS = string.Format("Graphic/UI/DynamicLoad/{0}", shopItem.atlas);
        // If the atlas prefab or its UIAtlas component is missing, frame_Window keeps its previous
        // atlas and sprite name.
        GameObject objAtlas = Resource.Load<GameObject>(PATH_MEMORYBOOK_ATLAS);
        if (objAtlas != null)
        {
            UIAtlas theAtlas = objAtlas.GetComponent<UIAtlas>();
            if (theAtlas != null)
            {
                frame_Window.atlas = theAtlas;
                frame_Window.spriteName = string.Format("{0}", shopItem.plateName);
            }
        }

        // The plate frame is shown only for entries with dynamic_name 1 and a non-empty plateName
        // on tabs below 3 or on tab 6; every other case hides it.
        if (shopItem.dynamic_name == 1 && nTab < 3 && shopItem.plateName.Length != 0)
        {
            SetFrameWindowActive(true);
        }
        else if (shopItem.dynamic_name == 1 && nTab == 6 && shopItem.plateName.Length != 0)
        {
            SetFrameWindowActive(true);
        }
        else
        {
                SetFrameWindowActive(false);
        }

        
        // The ribbon is only ever switched on here; LoadSprites at the start of this method is
        // what hides it for entries without a present.
        if(shopItem.present == 1)
        {
            if (obj_GiftRibbon != null)
            {
                obj_GiftRibbon.SetActive(true);
            }
        }


        // A positive addMark shows the gift base and text; types 3, 4 and 5 each format their own
        // localized string with addMark as the argument, and any other type clears and hides both
        // widgets again.
        if (label_FreeGift_Text != null && shopItem.addMark > 0)
        {
            if (label_FreeGift_Text != null)
            {
                label_FreeGift_Text.gameObject.SetActive(true);
            }
            if (obj_FreeGift_Base != null)
            {
                obj_FreeGift_Base.SetActive(true);
            }
                       

            switch (shopItem.type)
            {
                case (int)ShopItem_type.TOP_LINE: //3
                    label_FreeGift_Text.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(ConstantsGlobal.localization_1756), shopItem.addMark);
							break;
                case (int)ShopItem_type.MID_LINE: //4
                    label_FreeGift_Text.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(ConstantsGlobal.localization_1757), shopItem.addMark);
							break;
                case (int)ShopItem_type.BOTTOM_LINE: //5
                    label_FreeGift_Text.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(ConstantsGlobal.localization_1758), shopItem.addMark);
							break;
                default:
                    label_FreeGift_Text.text = string.Empty;
                    if (label_FreeGift_Text != null)
                    {
                        label_FreeGift_Text.gameObject.SetActive(false);
                    }
                    if (obj_FreeGift_Base != null)
                    {
                        obj_FreeGift_Base.SetActive(false);
                    }
              break;
            }	// end switch
        }	// end if
        else
        {
            if (label_FreeGift_Text != null)
            {
                label_FreeGift_Text.gameObject.SetActive(false);
            }
            if (obj_FreeGift_Base != null)
            {
                obj_FreeGift_Base.SetActive(false);
            }
        }

        spr_item.name = string.Format("Spr_Item_{0}", shopItem.name);

        /// 구단 관련
        if(shopItem.title_prefab_name.Length > 0)
        {
            // The title prefab is instantiated once per card and cached in cardPackTitle; later
            // calls only update its title text, so a different title_prefab_name on a reused card
            // does not swap the prefab.
            if (cardPackTitle == null)
            {
                GameObject titlePrefab = Resource.Load<GameObject>("Prefabs/Shop/CardPackTitles/" + shopItem.title_prefab_name);
                GameObject clone = (GameObject)GameObject.Instantiate(titlePrefab);
                clone.transform.parent = this.transform;
                clone.transform.localScale = Vector3.one;
                clone.transform.localRotation = Quaternion.identity;
                // Parented to this card with identity rotation and unit scale, and pushed to z -10
                // relative to the card.
                clone.transform.localPosition = new Vector3(0, 0, -10);
                cardPackTitle = clone.GetComponent<CardPackTitle>();
            }
            cardPackTitle.SetTitle(shopItem.name_pack_title);
        }
        // 슈즈
        if (nTab2 == 2)
        {
            // Shoe cards replace the frame and item sprite with the dedicated shoe widgets, all
            // drawn from one atlas named by the shoe card data.
            SetFrameWindowActive(false);
            spr_item.gameObject.SetActive(false);

            GameManager.ItemShoesCard itemShoes = GameManager.Instance.GetItemShoesCard(shopItem.itemIndex);
            string PATH_SHOES_ATLAS = string.Format("Graphic/UI/DynamicLoad/DynamicTeamManager/{0}", itemShoes.atlasName);
            GameObject objShoe = Resource.Load<GameObject>(PATH_SHOES_ATLAS);
            if (objShoe != null)
            {
                UIAtlas theAtlas = objShoe.GetComponent<UIAtlas>();

                if (label_shoeName)
                {
                }
                if (label_ShoeGrade)
                {
                    // The grade label shows the shoe's shootAbility value as text.
                    label_ShoeGrade.text = string.Format("{0}", itemShoes.shootAbility);
                }
                if (spr_Shoe)
                {
                    spr_Shoe.atlas = theAtlas;
                    spr_Shoe.spriteName = string.Format("{0}", itemShoes.shoesName);
                }
                if (spr_ShoeGradeBack)
                {
                    spr_ShoeGradeBack.atlas = theAtlas;
                    spr_ShoeGradeBack.spriteName = string.Format("{0}", itemShoes.funtionName);
                }
                if (spr_ShoeLabel)
                {
                    spr_ShoeLabel.atlas = theAtlas;
                    spr_ShoeLabel.spriteName = string.Format("{0}", itemShoes.labelName);
                }
                if (spr_ShoePlate)
                {
                    spr_ShoePlate.atlas = theAtlas;
                    spr_ShoePlate.spriteName = string.Format("{0}", itemShoes.plateName);
                }
            }
            else
            {
                // Returning here leaves the emblem, warning label and event markers unchanged from
                // the previous state of this card.
                Debug.LogError("objShoe == null");
                return;
            }
        }
        else // 일반
        {
            // Non-shoe cards hide all six shoe widgets and show the item sprite from the same
            // atlas loaded for the frame.
            label_shoeName.gameObject.SetActive(false);
            label_ShoeGrade.gameObject.SetActive(false);
            spr_Shoe.gameObject.SetActive(false);
            spr_ShoeGradeBack.gameObject.SetActive(false);
            spr_ShoeLabel.gameObject.SetActive(false);
            spr_ShoePlate.gameObject.SetActive(false);

            // The item sprite is assigned only when exactly one image name is supplied, and that
            // name is used directly as the sprite name.
            if (imageList.Count == 1)
            {
                atlasName = imageList[0];

                if (spr_item)
                {
                    if (objAtlas != null)
                {
                    UIAtlas theAtlas = objAtlas.GetComponent<UIAtlas>();
                    if (theAtlas != null)
                    {
                        spr_item.atlas = theAtlas;
                        spr_item.spriteName = string.Format("{0}", atlasName);

                        // The object type from dynamic_name picks the sizing: types 3 and 5 get a
                        // fixed scale and a position raised by 52, and every other type is sized
                        // to the sprite's native pixels.
                        switch (GameManager.Instance.GetCardItemObjectType(shopItem.dynamic_name))
                        {
                            case 2:
                                spr_item.MakePixelPerfect();
                                break;
                            case 3:
                                spr_item.transform.localScale = new Vector3(158.79f, 176.44f, 1.0f);
                                spr_item.transform.localPosition = new Vector3(0.0f, 52.0f, 0.0f);
                                break;
                            case 4:
                                spr_item.MakePixelPerfect();
                                break;
                            case 5:
                                spr_item.transform.localScale = new Vector3(158.79f, 176.44f, 1.0f);
                                spr_item.transform.localPosition = new Vector3(0.0f, 52.0f, 0.0f);
                                break;
                            default:
                                spr_item.MakePixelPerfect();
                                break;
                        }	// end switch
                    }	// end if
                    else
                    {
                        // Without a usable atlas the item sprite is blanked and the frame hidden,
                        // so no stale art from a previous entry remains.
                        spr_item.spriteName = string.Empty;
                        SetFrameWindowActive(false);
                    }
                }	// end if
                else
                {
                    spr_item.spriteName = string.Empty;
                    SetFrameWindowActive(false);
                }
            }	// end if
            }	// end if
            else if (imageList.Count > 1)
            {
            }	// end if
        }



        // Integer division strips the two lowest digits: a viewtype of 16123 gives 161 and the B
        // emblem, while any value outside 160 to 164 hides the emblem.
        int viewtype = shopItem.viewtype / 100;
        spr_Emblem.gameObject.SetActive(true);
        switch (viewtype)
        {
            case 160:
                spr_Emblem.spriteName = string.Format("cardpack_Club_emb_A");
                break;
            case 161:
                spr_Emblem.spriteName = string.Format("cardpack_Club_emb_B");
                break;
            case 162:
                spr_Emblem.spriteName = string.Format("cardpack_Club_emb_C");
                break;
            case 163:
                spr_Emblem.spriteName = string.Format("cardpack_Club_emb_D");
                break;
            case 164:
                spr_Emblem.spriteName = string.Format("cardpack_Club_emb_E");
                break;
            default:
                spr_Emblem.gameObject.SetActive(false);
                break;
        }

        System.DateTime nowDate = GameManager.Instance.GetDateTimeNow();


        if(warningLabel != null)
            warningLabel.gameObject.SetActive(false);

        // New shows the separate New marker and clears the corner label; Hot and Event set the
        // corner label.
        isNewItem = (1 == shopItem.eventmarkType);
        switch (shopItem.eventmarkType)
        {
            case 1: // New
                labelType = CardItem.LabelType.LABEL_NONE;
                break;
            case 2: // Hot
                labelType = CardItem.LabelType.LABEL_HOT;
                break;
            case 3:
                labelType = CardItem.LabelType.LABEL_EVENT;
                break;
            default:
                labelType = CardItem.LabelType.LABEL_NONE;
                break;
        }	// end switch
    }

    /// <summary>
    /// Null-checks frame_Window so cards without a frame can still call this from SetItem.
    /// </summary>
    public void SetFrameWindowActive(bool bActive)
    {
        if (frame_Window)
        {
            frame_Window.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// The check mark and the box are always shown or hidden together; onItem_Click reads the check
    /// mark's state as the card's selection state.
    /// </summary>
    public void SetCheckBox(bool bActive)
    {
        if (select_Check)
        {
            select_Check.gameObject.SetActive(bActive);
        }
        if (select_Box)
        {
            select_Box.gameObject.SetActive(bActive);
        }
    }

    // Only Card
    public void ShowOnlyCard(bool bSet)
    {
        if (spr_Back)	//Backplate2
        {
            spr_Back.gameObject.SetActive(!bSet);
        }
        if (spr_PriceType) //Cost_Icon
        {
            spr_PriceType.gameObject.SetActive(!bSet);
        }
        if (label_Cost) //Label_Cost
        {
            label_Cost.gameObject.SetActive(!bSet);
        }
    }

    /// <summary>
    /// Setting the same value again does nothing, so the sprite is swapped and rescaled only when
    /// the type actually changes.
    /// </summary>
    public LabelType labelType
    {
        get
        {
            return mLabelType;
        }
        set
        {
            if (labelType != value)
            {
                if (value == LabelType.LABEL_NONE)
                {
                    spr_Label.gameObject.SetActive(false);
                }
                else
                {
                    spr_Label.gameObject.SetActive(true);

                    string spriteName = string.Empty;
                    // LABEL_NEW falls through with an empty sprite name and the 0.5 factor, while
                    // Sale, Event and Hot use their own sprite with 0.7.
                    float scale = 0.5f;
                    if (value == LabelType.LABEL_SALE)
                    {
                        spriteName = "Label_Sale";
                        scale = 0.7f;
                    }
                    else if (value == LabelType.LABEL_EVENT)
                    {
                        spriteName = "Label_Event";
                        scale = 0.7f;
                    }
                    if (value == LabelType.LABEL_HOT)
                    {
                        spriteName = "Label_Hot";
                        scale = 0.7f;
                    }

                    spr_Label.spriteName = spriteName;
                    // MakePixelPerfect resets the scale to the sprite's native size before the
                    // factor is applied, so repeated changes do not compound: a 100 by 40 sprite
                    // becomes 70 by 28 at 0.7.
                    spr_Label.MakePixelPerfect();
                    Vector3 localScale = spr_Label.transform.localScale;
                    localScale.x *= scale;
                    localScale.y *= scale;
                    spr_Label.transform.localScale = localScale;
                }

                mLabelType = value;
            }
        }
    }

    /// <summary>
    /// obj_New is toggled only when the flag changes; the field is assigned on every set.
    /// </summary>
    public bool isNewItem
    {
        get
        {
            return mNewItem;
        }
        set
        {
            if (value != isNewItem)
            {
                obj_New.SetActive(value);
            }

            mNewItem = value;
        }
    }

    /// <summary>
    /// buyableObj is shown when the card is not buyable, so the overlay and the early return in
    /// onItem_Click always agree.
    /// </summary>
    public bool buyable
    {
        get
        {
            return bBuyable;
        }
        set
        {
            bBuyable = value;
            if (buyableObj != null)
            {
                buyableObj.SetActive(!bBuyable);
            }
        }
    }

    /// <summary>
    /// Sets the text of the label that sits with the not-buyable overlay, and does nothing when
    /// that label is not assigned.
    /// </summary>
    public void SetBuyableLabel(string text)
    {
        if (buyableLabel != null)
        {
            buyableLabel.text = text;
        }
    }
};
