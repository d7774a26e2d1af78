/*
 * Runs the store scene: it builds the shop's item lists, switches between the choice screen and
 * the card, charge and mileage panels, and carries a purchase from selection through local checks,
 * a server or store request, and the result display. Most state is shared through the GameManager
 * singleton, chiefly the selected tab, the selected shop index and the real buying index. Grid
 * items write these values and raise flags, and Update polls the flags each frame. A tab change is
 * split across frames: SetTab first records the tab, Update clears the grid, and on a later frame
 * SetTab runs for real. Network and store callbacks end each purchase by hiding the waiting panel
 * and opening a result or popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Define;


/// <summary>
/// The component registers itself as GameManager.Instance.shopScene in Awake. OnDestroy clears that
/// registration only while it still points at this instance, so other code can reach the live scene
/// through the singleton.
/// </summary>
public class ShopScene : MonoBehaviour
{

    /// <summary>
    /// The integer values 0 to 4 index chargeIconSpriteName directly and serve as the fromType and
    /// toType codes in setCharging, so the enum order must match the sprite array. Max is given the
    /// same value, 4, as Dollar.
    /// </summary>
    public enum CURRENCY_TYPE : int
    {
        SocialPoint = 0,
        Gold,
        ChaguBall,
        Whistle,
        Dollar,
        Max = 4
    }

    /// <summary>
    /// The mode decides which main panel Set_ShopMode shows and whether SetItemExplanation also
    /// fills the VIP labels. It also decides whether a successful server purchase ends in
    /// ShowBuyingItem or in ShowCharing.
    /// </summary>
    public enum SHOP_MODE { NONE = -1, SHOP = 0, CHARGE, MILEAGE, MAX }

    #region-------- 변수들 -----------

    public GameObject topBarMenu;

    public GameObject shopChoicePanel;
    public GameObject cardShopPanel;
    public GameObject chargePanel;
    public GameObject mileagePanel;

    public GameObject buyItemPanel;
    public GameObject waitingPanel;
    public GameObject buyingErrorPanel;
    public GameObject buyingSuccessPanel;

    public GameObject buyingItemShowPanel;

    public GameObject buyItemClonePanel;
    public GameObject roulettePanel;

    public GameObject shopStandPanel1;
    public GameObject shopStandPanel2;
    public ItemInGrid cardShopStandGrid1;
    public ItemInGrid cardShopStandGrid2;
    /// <summary>
    /// This holds whichever of the three grids SetTab chose last. SetItemList, ClearItemList and
    /// directBuying_item all act on it, so it must be set before any of them runs; InitPanel points
    /// it at grid 1.
    /// </summary>
    public ItemInGrid cardShopStandGrid;	// ItemGrid 를 붙힌 UI Panel 
    public GameObject shopStandPanel3;
    public ItemInGrid cardShopStandGrid3;
    public GameObject VIP_InfomationPopupObject;
    /// <summary>
    /// This is changed only through Set_ShopMode and onClick_GoBuygingSpecificItem. The charge path
    /// reads it to send the result to the charging view instead of the card reveal.
    /// </summary>
    private ShopScene.SHOP_MODE shop_mode = SHOP_MODE.SHOP;

    /// <summary>
    /// A non-zero value is a pending shop index for a direct purchase. Update calls
    /// directBuying_item with it every frame until the grid holds that card, and the value then
    /// returns to 0.
    /// </summary>
    int nDirectBuyingItemIndex = 0;

    //Tab
    public UISprite tab_Player_Background;
    public UISprite tab_Equipment_Background;
    public UISprite tab_Etc_Background;
    public UISprite tab_ChaguBall_Background;
    public UISprite tab_Gold_Background;
    public UISprite tab_Whistle_Background;

    public GameObject[] shopTabObj = new GameObject[6];

    //prefab
    GameObject PlayerCardBaseObject;
    GameObject ItemCardBaseObject;
    /// <summary>
    /// This holds the one card clone made by setItemClone. Confirm, cancel and
    /// Clear_BuyingItemShowPanel destroy it and null the field. A second setItemClone call before
    /// that only overwrites the reference.
    /// </summary>
    GameObject CardItemCloneObj = null;

    public UILabel label_selectedCharge_Explanation;
    public UILabel label_selectedItem_Name;
    public UILabel label_selectedItem_Explanation;
    public UILabel label_selectedItem_ShortExplanation;

    public UILabel label_selectedItem_Name_VIP;
    public UILabel label_selectedItem_Explanation_VIP;
    public UILabel label_selectedItem_ShortExplanation_VIP;

    public UILabel label_buyingError;
    public UILabel label_buyingSuccess;

    public GameObject buyingFailedPanel;
    public UILabel label_WhyBuyingFailed;

    /// <summary>
    /// This is a three-state counter for deferred tab changes. 0 means idle, 1 means a clear is
    /// pending in Update, and 2 means the next SetTab call may rebuild. SetTab resets it to 0 once
    /// it finishes.
    /// </summary>
    int nClearGridData = 0;

    /// <summary>
    /// These popups are created lazily from prefabs on first use, placed under this object's
    /// parent, and reused after that.
    /// </summary>
    GameObject costLimitPopup;
    GameObject goldDeficitPopup;
    GameObject cashDeficitPopup;
    GameObject socialCountDeficitPopup;
    GameObject noticePopup;

    /// <summary>
    /// The four option rows of the buy panel line up by position with
    /// ShopSelectedItemClone.subItemList. Row i shows sub-item i, and onClick_SelectN reads entry
    /// N-1.
    /// </summary>
    public GameObject[] BuyingItemList = new GameObject[4];
    public GameObject[] BuyingItem_Checked = new GameObject[4];

    public PackItemOpenResultPanel PackItemOpenResult;

    public UILabel label_BuyingItem;
    public UILabel label_UniformOption;

    /// <summary>
    /// This is the tab that SetTab stored while a grid clear was pending. Update passes it back
    /// into SetTab once nClearGridData reaches 2.
    /// </summary>
    GameManager.Shop_Item_Type eSaveTab = GameManager.Shop_Item_Type.Max_Tab;

    /// <summary>
    /// Ids enter through SetCardLock and leave through ReleaseCardLock. ExitShopProcess sends
    /// whatever remains to the server when the scene is left.
    /// </summary>
    List<long> CardLockList = new List<long>();                // 팀편성 잠금 상태 리스트

    public GameObject cardShopNewLabelObj;
    public GameObject cardShopEventLabelObj;
    public GameObject chargeShopNewLabelObj;
    public GameObject chargeShopEventLabelObj;
    public GameObject cardShopObj;
    public GameObject chargeShopObj;
    public GameObject mileageShopNewLabelObj;
    public GameObject mileageShopEventLabelObj;
    public GameObject mileageShopObj;

    #endregion

    /// <summary>
    /// These lists hold the card objects that BuyingItemShow creates under buyingItemShowPanel.
    /// Clear_BuyingItemShowPanel destroys and empties both lists before the next display.
    /// </summary>
    public List<CardBaseGlobal> buyingItem_PlayerList = new List<CardBaseGlobal>();
    public List<ItemCardBase> buyingItem_ItemList = new List<ItemCardBase>();

    public GameObject chargeAskingPanel;
    public UISprite spr_ChargeFrom;
    public UISprite spr_ChargeTo;
    public UILabel label_ChargeFrom;
    public UILabel label_ChargeTo;
    /// <summary>
    /// Positions 0 to 4 follow CURRENCY_TYPE: SocialPoint, Gold, ChaguBall, Whistle, Dollar.
    /// OpenChargeAsking, OpenChargeRealCash and OpenChargingSuccess index this array with those
    /// codes.
    /// </summary>
    string[] chargeIconSpriteName = new string[5] { "Popup_icon_friendPoint_001", "popup_icon_gold_001", "Popup_icon_ball_001", "Popup_icon_whistle_001", "popup_icon_dollor_001" };

    public GameObject chargingSuccessPanel;
    public UILabel label_SuccessHowmany;
    public UISprite spr_SuccessWhat;

    public GameObject chargingFailedPanel;
    public UILabel label_failedWhat;
    public UILabel label_failedHowabout;
    public UISprite spr_failedWhat;

    public GameObject guestWarningPopupPanelObj;

    #region MonoBehaviour

    /// <summary>
    /// Awake runs before any Start, so the registration here makes GameManager.Instance.shopScene
    /// available to grid items and other objects during their own Start.
    /// </summary>
    private void Awake()
    {
        shop_mode = SHOP_MODE.SHOP;

        // 라벨 효과 로딩
        LabelEffect.Instance.LoadEffects();

        GameManager.Instance.shopScene = this;
    }

    // Use this for initialization
    void Start()
    {
        // Start plays the scene sound and resets the selected tab to Max_Tab, meaning no tab. The
        // panels go back to the choice screen before the item lists are built and the card prefabs
        // are loaded.
        SoundManager.Instance.PlaySound(3, 0f, 1f, false);
        GameManager gmTmp = GameManager.Instance;
        gmTmp.nShopSelected_Tab = GameManager.Shop_Item_Type.Max_Tab;

        InitPanel();
        gmTmp.nShopSelected_ItemIndex = 0;
        gmTmp.nShopSelected_ItemOpenShow = 0;

        // Each category list in GameManager is filled from shopMap and sorted here. The tab grids
        // read these lists when SetTab rebuilds them, so this must happen before any tab is shown.
        InitItemList();

        LoadCardBasePrefab();

        // Passing 0 falls into the index <= 0 branch of SetItemExplanation, which clears the three
        // name and description labels.
        SetItemExplanation(0);		//우선은 0 ( 모르는 아이템 ) // 팩 선택해줘 로 나오게 하겠다.. 

        // nGoShopDirect is Max_Tab for a normal entry. Any other value skips the choice screen:
        // Mileage opens the mileage mode, and every other tab opens charge mode on that tab.
        if (gmTmp.nGoShopDirect != GameManager.Shop_Item_Type.Max_Tab)
        {
            if (GameManager.Instance.nGoShopDirect == GameManager.Shop_Item_Type.Mileage)
                Set_ShopMode(SHOP_MODE.MILEAGE, GameManager.Instance.nGoShopDirect);
            else
                Set_ShopMode(SHOP_MODE.CHARGE, GameManager.Instance.nGoShopDirect);
        }
        else
        {
            // The shop tutorial can start only on a normal entry. A direct jump into charge or
            // mileage never launches it from here.
            if (TutorialManager.Instance.isLaunchable(Tutorial.Category.SHOP))
            {
                LaunchTutorial();
            }
        }

        // Two requests go out, and both raise the waiting panel. ResAllEventRecord_fromNet lowers
        // it again whether it succeeds or not.
        NetManager.Instance.AllEventRecordRequest(new NetManager.CallBackFunc(ResAllEventRecord_fromNet));
        SetWaiting(true);

        NetManager.Instance.LuckyBoxInfo_Request(new NetManager.CallBackFunc(LuckyBoxInfoResult_fromNet));
        SetWaiting(true);

        // Get_DigitString is called with 3 and the current VIP mileage value, and the label shows
        // the returned text as it is.
        label_Mileage.text = string.Format("{0}", GameManager.Instance.Get_DigitString(3, GameManager.Instance.VIPmileage.v));

        // Players connected to none of the three social channels, and not in a tutorial, get the
        // guest warning. OpenGuestWarningPopup limits it to one showing per calendar day.
        if (!KakaoManager.Instance.IsConnectedToFacebook
            && !KakaoManager.Instance.IsConnectedToGooglePlus
            && !KakaoManager.Instance.IsConnectedToAppleGameCenter
            && !TutorialManager.Instance.isRunning())
        {
            OpenGuestWarningPopup();
        }
    }

    /// <summary>
    /// LaunchTutorial registers this as afterEnterCut, so it runs as each tutorial cut starts.
    /// Scene 2 cut 1 claims a reward and resets the scroll offset. Cuts 2 and 3 lock and then
    /// unlock scrolling on stand panels 1 and 3, and scene 3 cut 1 refreshes the gold shown in the
    /// top bar.
    /// </summary>
    void OnEnterShopTutorialCut(int sceneNo, int cutNo)
    {
        if (sceneNo == 2 && cutNo == 1)
        {	// 선수 구입 다 보고 충전으로 넘어갈때
            // The reward answer arrives in ShopTutorialRewardResult. MoveRelative with a zero
            // vector is then applied to panel 1.
            NetManager.Instance.TutorialRequest(ShopTutorialRewardResult, 2, 500001);

            UIDraggablePanel panel        = shopStandPanel1.GetComponent<UIDraggablePanel>();
            panel.MoveRelative(new Vector3(0, 0, 0));
        }
        else if (sceneNo == 2 && cutNo == 2)
        {	// 스크롤 기능 중지
            // One chained assignment sets enabled on both draggable panels, so the two always
            // switch together.
            shopStandPanel1.GetComponent<UIDraggablePanel>().enabled
                = shopStandPanel3.GetComponent<UIDraggablePanel>().enabled = false;
        }
        else if (sceneNo == 2 && cutNo == 3)
        {	// 스크롤 기능 활성화
            shopStandPanel1.GetComponent<UIDraggablePanel>().enabled
                = shopStandPanel3.GetComponent<UIDraggablePanel>().enabled = true;
        }
        else if (sceneNo == 3 && cutNo == 1)
        {
            topBarMenu.GetComponent<TopBarMenu>().UpdateGold();
        }
    }

    /// <summary>
    /// On success the top bar's gold is refreshed and the SHOP tutorial property is set to -2. A
    /// failure changes nothing.
    /// </summary>
    public void ShopTutorialRewardResult(bool success, int value)
    {
        if (success)
        {
            topBarMenu.GetComponent<TopBarMenu>().UpdateGold();
            TutorialManager.Instance.SetProperty(Tutorial.Category.SHOP, -2);
        }
    }

    /// <summary>
    /// The popup is shown at most once per calendar day. The last showing time is kept in
    /// PlayerPrefs, and if the stored day matches today's year, month and day the method returns
    /// early.
    /// </summary>
    void OpenGuestWarningPopup()
    {
        System.DateTime current = System.DateTime.Now;
        string alreadyCheckedDateTime = PlayerPrefs.GetString("GuestLoginWarningTime", string.Empty);

        try
        {
            // A missing or unparseable stored value throws FormatException. The catch leaves it to
            // fall through, so the popup is then shown and a fresh time is stored.
            System.DateTime checked_date = System.Convert.ToDateTime(alreadyCheckedDateTime);

            if (checked_date.Year == current.Year &&
                checked_date.Month == current.Month &&
                checked_date.Day == current.Day)
            {
                return;
            }
        }
        catch (System.FormatException)
        {
            // empty
        }

        // The current local time is stored in its default string form, which is what
        // Convert.ToDateTime reads back on the next check.
        PlayerPrefs.SetString("GuestLoginWarningTime", current.ToString());
        guestWarningPopupPanelObj.SetActive(true);
    }

    void ClickGuestWarningPopupOkButton()
    {
        guestWarningPopupPanelObj.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Grid items set bShopItemSelected when one is tapped. The flag is handled here once and
        // cleared, and the description labels follow the new selection.
        if (GameManager.Instance.bShopItemSelected)
        {
            SetItemExplanation(GameManager.Instance.nShopSelected_ItemIndex);
            GameManager.Instance.bShopItemSelected = false;

            // A real selection on a tab whose integer value is 3 or more, other than Mileage,
            // opens the charge flow at once through setCharging without waiting for a buy button.
            if (GameManager.Instance.nShopSelected_ItemIndex != -1 && (int)GameManager.Instance.nShopSelected_Tab >= 3 && GameManager.Instance.nShopSelected_Tab != GameManager.Shop_Item_Type.Mileage)
                setCharging();
        }

        // The gift friend flag is cleared even when no friend id is set, so one raised flag runs
        // OpenGift at most once.
        if (GameManager.Instance.bGiftWho)
        {
            if (GameManager.Instance.giftFriendID != null)
            {
                OpenGift();
            }

            GameManager.Instance.bGiftWho = false;
        }

        // This is the deferred half of SetTab. A click sets the counter to 1 and saves the tab.
        // The next Update clears the grid and sets 2, and the Update after that calls SetTab
        // again, which now passes its check, rebuilds, and returns the counter to 0.
        if (nClearGridData == 1)
        {
            ClearItemList();
            nClearGridData = 2;
        }
        else if (nClearGridData == 2)
        {
            SetTab(eSaveTab);
        }

        // directBuying_item clears the pending index once it finds the card. Until then this
        // retries every frame.
        if (nDirectBuyingItemIndex > 0)
        {
            directBuying_item(nDirectBuyingItemIndex);
        }
    }

    /// <summary>
    /// OnDestroy empties the shared shop lists, the selected clone and the tab, so a later shop
    /// scene starts clean. The destroyThis guard skips this cleanup while the GameManager itself is
    /// being torn down.
    /// </summary>
    void OnDestroy()
    {
        if (GameManager.destroyThis == false)
        {
            // Another shop scene may already have registered itself, so the reference is cleared
            // only when it still points at this instance.
            if (GameManager.Instance.shopScene == this)
                GameManager.Instance.shopScene = null;

            GameManager.Instance.shop_PlayerCardList.Clear();
            GameManager.Instance.shop_EquipmentCardList.Clear();
            GameManager.Instance.shop_ItemCardList.Clear();
            GameManager.Instance.shop_ChaguballCardList.Clear();
            GameManager.Instance.shop_GoldCardList.Clear();
            GameManager.Instance.shop_WhistleCardList.Clear();
            GameManager.Instance.shop_MileageCardList.Clear();
            GameManager.Instance.shopCardItemList.Clear();

            GameManager.Instance.ShopSelectedItemClone = null;

            // The tab is reset to Player_Pack rather than Max_Tab. Start sets it back to Max_Tab
            // on the next entry.
            GameManager.Instance.nShopSelected_Tab = GameManager.Shop_Item_Type.Player_Pack;
        }
    }

    #endregion

    #region Init Functions

    /// <summary>
    /// InitPanel returns the UI to the shop choice screen. The top bar and every purchase, result,
    /// charge and gift panel are hidden, only stand panel 1 is left on, and the new and event
    /// badges are hidden until RefreshLabels shows them.
    /// </summary>
    void InitPanel()
    {
        topBarMenu.SetActive(false);
        shopChoicePanel.SetActive(true);
        cardShopPanel.SetActive(false);
        chargePanel.SetActive(false);

        buyItemPanel.SetActive(false);
        buyingFailedPanel.SetActive(false);

        buyingErrorPanel.SetActive(false);
        buyingSuccessPanel.SetActive(false);

        buyingItemShowPanel.SetActive(false);

        shopStandPanel1.SetActive(true);
        shopStandPanel2.SetActive(false);

        // With VIP shown, the three entry buttons sit at x = -336, 0 and 336. Without it, the card
        // and charge buttons sit at -240 and 240, and the mileage button is not moved.
        if (GameManager.Instance.configShowVip)
        {
            cardShopObj.transform.localPosition = new Vector3(-336, -49, -5);
            chargeShopObj.transform.localPosition = new Vector3(0, -49, -5);
            mileageShopObj.transform.localPosition = new Vector3(336, -40, -5);
        }
        else
        {
            cardShopObj.transform.localPosition = new Vector3(-240, -49, -5);
            chargeShopObj.transform.localPosition = new Vector3(240, -49, -5);
        }

        mileagePanel.SetActive(false);

        shopStandPanel3.SetActive(false);
        // Grid 1 is the default target, so a ClearItemList or SetItemList that runs before any tab
        // change acts on the card pack grid.
        cardShopStandGrid = cardShopStandGrid1;         // 시작은 카드파드부터니까

        roulettePanel.SetActive(false);

        chargeAskingPanel.SetActive(false);
        chargingSuccessPanel.SetActive(false);
        chargingFailedPanel.SetActive(false);

        chargeRealCashPanel.SetActive(false);

        giftFriendPanel.SetActive(false);
        giftAskPanel.SetActive(false);

        cardShopNewLabelObj.SetActive(false);
        cardShopEventLabelObj.SetActive(false);
        chargeShopNewLabelObj.SetActive(false);
        chargeShopEventLabelObj.SetActive(false);
        mileageShopNewLabelObj.SetActive(false);
        mileageShopEventLabelObj.SetActive(false);
        mileagePanel.SetActive(false);
    }

    /// <summary>
    /// Each prefab is loaded only while its field is still null, so calling this again does not
    /// reload them. BuyingItemShow instantiates from both prefabs.
    /// </summary>
    void LoadCardBasePrefab()
    {
        //prefab object 
        if (PlayerCardBaseObject == null)
        {
            PlayerCardBaseObject = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
        }

        if (ItemCardBaseObject == null)
        {
            ItemCardBaseObject = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
        }

        // The VIP information popup starts hidden. VIPmileageInfo_FromNet opens it after a
        // successful request.
        VIP_InfomationPopupObject.SetActive(false);
    }

    /// <summary>
    /// All seven category lists are cleared before they are refilled, so running this again does
    /// not duplicate entries. Only the shop index is stored; the other data is looked up later
    /// through GetShopTable.
    /// </summary>
    void InitItemList()
    {
        GameManager.Instance.shop_PlayerCardList.Clear();
        GameManager.Instance.shop_EquipmentCardList.Clear();
        GameManager.Instance.shop_ItemCardList.Clear();
        GameManager.Instance.shop_ChaguballCardList.Clear();
        GameManager.Instance.shop_GoldCardList.Clear();
        GameManager.Instance.shop_WhistleCardList.Clear();
        GameManager.Instance.shop_MileageCardList.Clear();

        foreach (KeyValuePair<int, object> element in GameManager.Instance.shopMap)
        {
            // Entries that are not GameManager.Shop objects are skipped.
            GameManager.Shop shop = element.Value as GameManager.Shop;
            if (shop == null)
                continue;

            // Type codes 0 to 6 each go to one list. Any other type is dropped and never appears
            // in a tab.
            switch (shop.type)
            {
                case 0: // ( GameManager.Shop_Item_Type.Player_Pack ):
                    GameManager.Instance.shop_PlayerCardList.Add(shop.index);
                    break;
                case 1: // ( GameManager.Shop_Item_Type.Equipment_Pack ):
                    GameManager.Instance.shop_EquipmentCardList.Add(shop.index);
                    break;
                case 2: // ( GameManager.Shop_Item_Type.Etc_Pack ):
                    GameManager.Instance.shop_ItemCardList.Add(shop.index);
                    break;
                case 3: // ( GameManager.Shop_Item_Type.Gold ):
                    GameManager.Instance.shop_GoldCardList.Add(shop.index);
                    break;
                case 4: // ( GameManager.Shop_Item_Type.ChaguBall ):
                    GameManager.Instance.shop_ChaguballCardList.Add(shop.index);
                    break;
                case 5: // ( GameManager.Shop_Item_Type.Whistle ):
                    GameManager.Instance.shop_WhistleCardList.Add(shop.index);
                    break;
                case 6: // ( GameManager.Shop_Item_Type.Mileage ):
                    GameManager.Instance.shop_MileageCardList.Add(shop.index);
                    break;
                default: break;
            }
        }

        // Each list is sorted with the same comparer, so every tab is shown in sortValue order.
        GameManager.Instance.shop_PlayerCardList.Sort(SortShopList);
        GameManager.Instance.shop_EquipmentCardList.Sort(SortShopList);
        GameManager.Instance.shop_ItemCardList.Sort(SortShopList);
        GameManager.Instance.shop_ChaguballCardList.Sort(SortShopList);
        GameManager.Instance.shop_GoldCardList.Sort(SortShopList);
        GameManager.Instance.shop_WhistleCardList.Sort(SortShopList);
        GameManager.Instance.shop_MileageCardList.Sort(SortShopList);
    }

    /// <summary>
    /// The comparer orders by sortValue first. Ties are broken by index only when both entries
    /// share the same viewtype hundreds group. For example, sortValue 5 against 7 returns -1. Equal
    /// sortValues with viewtype 1203 and 1250 (both group 12) and index 40 against 31 return 1.
    /// Equal sortValues with viewtype 1203 and 1305 return 0.
    /// </summary>
    private int SortShopList(int s1, int s2)
    {
        GameManager.Shop shopTable1 = GameManager.Instance.GetShopTable(s1);
        GameManager.Shop shopTable2 = GameManager.Instance.GetShopTable(s2);

        if (shopTable1.sortValue > shopTable2.sortValue)
            return 1;
        else if (shopTable1.sortValue < shopTable2.sortValue)
            return -1;
        else
        {
            // Integer division by 100 drops the last two digits, so 1203 / 100 gives 12.
            if (shopTable1.viewtype / 100 == shopTable2.viewtype / 100)
            {
                if (shopTable1.index > shopTable2.index)
                    return 1;
                else if (shopTable1.index < shopTable2.index)
                    return -1;
            }
        }

        return 0;
    }


    /// <summary>
    /// Positive indices are looked up in the shop table and fill the three labels. In mileage mode
    /// the three VIP labels are filled as well. Zero or negative indices clear only the regular
    /// labels, and the VIP labels keep their last text.
    /// </summary>
    void SetItemExplanation(int index)
    {
        if (index > 0)
        {
            GameManager.Shop selectedShopItem
                = GameManager.Instance.GetShopTable(index);

            if (shop_mode == SHOP_MODE.MILEAGE)
            {
                label_selectedItem_Name_VIP.text = string.Format("{0}", selectedShopItem.name);
                label_selectedItem_Explanation_VIP.text = string.Format("{0}", selectedShopItem.explanation1);
                label_selectedItem_ShortExplanation_VIP.text = string.Format("{0}", selectedShopItem.explanation2);
            }


            label_selectedItem_Name.text = string.Format("{0}", selectedShopItem.name);
            label_selectedItem_Explanation.text = string.Format("{0}", selectedShopItem.explanation1);
            label_selectedItem_ShortExplanation.text = string.Format("{0}", selectedShopItem.explanation2);
        }
        else
        {
            label_selectedItem_Name.text = string.Empty;
            label_selectedItem_Explanation.text = string.Empty;
            label_selectedItem_ShortExplanation.text = string.Empty;
        }
    }

    #endregion

    #region--------- click event ------------


    /// <summary>
    /// Without a positive selection, the description label shows a localized prompt instead of
    /// opening the buy panel. In charge mode nothing more happens here, because charge tabs are
    /// handled from Update through setCharging.
    /// </summary>
    public void onClick_BuyItem()
    {

        if (GameManager.Instance.nShopSelected_ItemIndex <= 0)
        {
            //제대로 선택을 먼저 해주세요.
            label_selectedItem_Explanation.text = GameManager.Instance.GetLocalizationSystemTxt(1702);
            return;
        }

        if (shop_mode != SHOP_MODE.CHARGE)
        {
            // While a tutorial runs, the click is accepted only if Progress(false) returns true.
            // This gate repeats on several buttons.
            if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.Progress(false) == false)
                return;

            buyItemPanel.SetActive(true);
            // setBuyingItem returns at once unless buyItemPanel is active, so the panel is
            // activated first.
            setBuyingItem();
        }
    }

    public void onClick_GoCharge()
    {
        // This opens charge mode on the ChaguBall tab. Set_ShopMode handles the panel switch.
        Set_ShopMode(SHOP_MODE.CHARGE, GameManager.Shop_Item_Type.ChaguBall);
        Debug.Log("충전 페이지 이동");
    }

    public void onClick_GoCardShop()
    {
        Set_ShopMode(SHOP_MODE.SHOP, GameManager.Shop_Item_Type.Player_Pack);
        Debug.Log("카드 구매 이동");
    }

    /// <summary>
    /// ExitShopProcess may send the card-lock save request, but the scene load is started right
    /// after it without waiting for the answer. Exit does nothing further for the TEAMMANAGING
    /// type.
    /// </summary>
    public void onClick_GoTeamManagement()
    {
        ExitShopProcess(ShopExitType.TEAMMANAGING);

        GameManager.Instance.SetGameScene(GameManager.GameScene.TEAM_MANAGING);
        SceneManager.Instance.LoadLevel("TeamManaging");
    }

    public void onClick_GoVIP()
    {
        Set_ShopMode(SHOP_MODE.MILEAGE, GameManager.Shop_Item_Type.Mileage);
        Debug.Log("VIP 마일리지 샵 이동");
    }

    public void onTab_Player()
    {
        SetTab(GameManager.Shop_Item_Type.Player_Pack);
        Debug.Log("onTab_Player()");
    }
    /// <summary>
    /// The Equipment and Etc tabs are gated by tutorial progress. The Player, ChaguBall, Gold and
    /// Whistle tabs are not.
    /// </summary>
    public void onTab_Equipment()
    {
        if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.Progress(false) == false)
            return;

        SetTab(GameManager.Shop_Item_Type.Equipment_Pack);
        Debug.Log("onTab_Equipment()");
    }
    public void onTab_Etc()
    {
        if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.Progress(false) == false)
            return;

        SetTab(GameManager.Shop_Item_Type.Etc_Pack);
        Debug.Log("onTab_Etc()");
    }
    public void onTab_ChaguBall()
    {
        SetTab(GameManager.Shop_Item_Type.ChaguBall);
        Debug.Log("onTab_ChaguBall()");
    }
    public void onTab_Gold()
    {
        SetTab(GameManager.Shop_Item_Type.Gold);
        Debug.Log("onTab_Gold()");
    }
    public void onTab_Whistle()
    {
        SetTab(GameManager.Shop_Item_Type.Whistle);
        Debug.Log("onTab_Ball()");
    }

    public void ClearGridData()
    {
    }

    /// <summary>
    /// SetTab runs in two phases. While nClearGridData is below 2, it only saves the tab and asks
    /// Update for a grid clear. When Update calls it again with the counter at 2, it resets the
    /// selection, switches the stand panel and the tab sprites, and rebuilds the grid.
    /// </summary>
    void SetTab(GameManager.Shop_Item_Type eTab)
    {
        if (nClearGridData < 2)
        {
            eSaveTab = eTab;
            nClearGridData = 1;
            return;
        }

        // DoWait(true) starts the coroutine that watches the wait flag. The matching DoWait(false)
        // at the end of this method lets that coroutine hide the waiting panel on the next frame.
        DoWait(true);
        nClearGridData = 0;

        GameManager.Instance.ResetShopCardItemList();

        // The selection, the open-show flag and the real buying index are all reset, so a buy
        // cannot carry over from the previous tab. onClick_BuyItem rejects the -1 index.
        GameManager.Instance.nShopSelected_ItemIndex = -1;          // 선택한 아이템 없음
        GameManager.Instance.nShopSelected_ItemOpenShow = 0;
        GameManager.Instance.nShopSelected_RealBuyingItemIndex = -1;    // 구매할 실질적인 아이템 인덱스

        // Passing -1 clears the description labels through the index <= 0 branch.
        SetItemExplanation(-1);

        //NEW UI
        panel_playerItemGrade.gameObject.SetActive(false);
        label_playerItemGrade.gameObject.SetActive(false);

       
        // All three stand panels are hidden first, and the switch then turns on only the one the
        // tab needs.
        shopStandPanel1.SetActive(false);
        shopStandPanel2.SetActive(false);
        shopStandPanel3.SetActive(false);

        GameManager.Instance.nShopSelected_Tab = eTab;		//현재 고른 탭이 뭔지 취급...
        switch (eTab)
        {
            // Mileage uses grid 3 and leaves the card and charge tab sprites untouched.
            case GameManager.Shop_Item_Type.Mileage:
                cardShopStandGrid = cardShopStandGrid3;
                shopStandPanel3.SetActive(true);
                break;
            case GameManager.Shop_Item_Type.Player_Pack:
                tab_Player_Background.spriteName = "Market02_Market_tab_b_on2";
                tab_Equipment_Background.spriteName = "Market02_Market_tab_b_off2";
                tab_Etc_Background.spriteName = "Market02_Market_tab_b_off2";

                shopStandPanel1.SetActive(true);
                //NEW UI
                panel_playerItemGrade.gameObject.SetActive(true);
                label_playerItemGrade.gameObject.SetActive(true);
                panel_playerItemGrade.ClearGrade();
                cardShopStandGrid = cardShopStandGrid1;     // ItemGrid 를 붙힌 UI Panel 
                break;
            case GameManager.Shop_Item_Type.Equipment_Pack:
                tab_Player_Background.spriteName = "Market02_Market_tab_b_off2";
                tab_Equipment_Background.spriteName = "Market02_Market_tab_b_on2";
                tab_Etc_Background.spriteName = "Market02_Market_tab_b_off2";
                shopStandPanel1.SetActive(true);
                cardShopStandGrid = cardShopStandGrid1;
                break;
            case GameManager.Shop_Item_Type.Etc_Pack:
                tab_Player_Background.spriteName = "Market02_Market_tab_b_off2";
                tab_Equipment_Background.spriteName = "Market02_Market_tab_b_off2";
                tab_Etc_Background.spriteName = "Market02_Market_tab_b_on2";
                shopStandPanel1.SetActive(true);
                cardShopStandGrid = cardShopStandGrid1;
                break;
            case GameManager.Shop_Item_Type.ChaguBall:
                tab_ChaguBall_Background.spriteName = "Market02_Market_tab_b_on2";
                tab_Gold_Background.spriteName = "Market02_Market_tab_b_off2";
                tab_Whistle_Background.spriteName = "Market02_Market_tab_b_off2";

                shopStandPanel2.SetActive(true);
                cardShopStandGrid = cardShopStandGrid2;

                // Each charge tab reads its own shop comment row, 1, 2 or 3 for ChaguBall, Gold
                // and Whistle. The row's comment text replaces the charge explanation label.
                GameManager.ShopCommentTable getShopCT1 = GameManager.Instance.GetShopCommentTable(1);
                label_selectedCharge_Explanation.text = getShopCT1.comment;
                break;
            case GameManager.Shop_Item_Type.Gold:
                tab_ChaguBall_Background.spriteName = "Market02_Market_tab_b_off2";
                tab_Gold_Background.spriteName = "Market02_Market_tab_b_on2";
                tab_Whistle_Background.spriteName = "Market02_Market_tab_b_off2";

                shopStandPanel2.SetActive(true);
                cardShopStandGrid = cardShopStandGrid2;

                GameManager.ShopCommentTable getShopCT2 = GameManager.Instance.GetShopCommentTable(2);
                label_selectedCharge_Explanation.text = getShopCT2.comment;
                break;
            case GameManager.Shop_Item_Type.Whistle:
                tab_ChaguBall_Background.spriteName = "Market02_Market_tab_b_off2";
                tab_Gold_Background.spriteName = "Market02_Market_tab_b_off2";
                tab_Whistle_Background.spriteName = "Market02_Market_tab_b_on2";

                shopStandPanel2.SetActive(true);
                cardShopStandGrid = cardShopStandGrid2;

                GameManager.ShopCommentTable getShopCT3 = GameManager.Instance.GetShopCommentTable(3);
                label_selectedCharge_Explanation.text = getShopCT3.comment;
                break;
            // Any other tab, including Max_Tab, marks the Player tab sprite as on but shows stand
            // panel 2 and grid 2.
            default:
                tab_Player_Background.spriteName = "Market02_Market_tab_b_on2";
                tab_Equipment_Background.spriteName = "Market02_Market_tab_b_off2";
                tab_Etc_Background.spriteName = "Market02_Market_tab_b_off2";
                shopStandPanel2.SetActive(true);
                cardShopStandGrid = cardShopStandGrid2;
                break;

        }

        // The grid is rebuilt only after cardShopStandGrid has been chosen above, because
        // SetItemList acts on that field.
        SetItemList(eTab);
        DoWait(false);
    }

    /// <summary>
    /// SetItemList resets the items of the current grid and refreshes the card shop UIPanel. The
    /// eTab argument is not read here. It returns quietly if no grid is set.
    /// </summary>
    void SetItemList(GameManager.Shop_Item_Type eTab)
    {
        if (cardShopStandGrid == null)
            return;

        ItemInGrid shopGridItem = cardShopStandGrid.GetComponent<ItemInGrid>();

        if (shopGridItem)
            shopGridItem.ResetItems();

        UIPanel uiPanel = cardShopPanel.GetComponent<UIPanel>();
        uiPanel.Refresh();


    }

    /// <summary>
    /// ClearItemList is the first phase of a tab change and runs from Update. It clears the current
    /// grid's items and refreshes the panel; rebuilding is left to SetTab.
    /// </summary>
    void ClearItemList()
    {
        if (cardShopStandGrid == null)
            return;

        ItemInGrid shopGridItem = cardShopStandGrid.GetComponent<ItemInGrid>();

        if (shopGridItem)
            shopGridItem.ClearItems();

        UIPanel uiPanel = cardShopPanel.GetComponent<UIPanel>();
        uiPanel.Refresh();
    }

    /// <summary>
    /// LaunchTutorial drops any earlier receivers before registering this scene's cut and end
    /// callbacks. It sets the SHOP property to 1 and then starts scene 1 of the shop tutorial at
    /// cut 0.
    /// </summary>
    void LaunchTutorial()
    {
        TutorialManager tutorialTable = TutorialManager.Instance;
        tutorialTable.ClearReceiver();

        tutorialTable.afterEnterCut = OnEnterShopTutorialCut;
        tutorialTable.onEndScene = Tutorial.Receiver.OnEndShopTutorialEnd;

		tutorialTable.SetProperty( Tutorial.Category.SHOP, 1 );

        tutorialTable.StartScene( Tutorial.Category.SHOP, 1, 0 );
    }

    #endregion

    /// <summary>
    /// This works like onClick_GoCardShop, with a tutorial progress gate added and the card shop
    /// event badge refreshed.
    /// </summary>
    public void onClick_BuyCard()
    {
        TutorialManager tutorialManager = TutorialManager.Instance;
        if (tutorialManager.isRunning() && tutorialManager.Progress(false) == false)
            return;

        Set_ShopMode(SHOP_MODE.SHOP, GameManager.Shop_Item_Type.Player_Pack);
        RefreshLabels(SHOP_MODE.SHOP);
        Debug.Log("카드 구매 입장");
    }

    public void onClick_Charge()
    {
        Set_ShopMode(SHOP_MODE.CHARGE, GameManager.Shop_Item_Type.ChaguBall);
        // RefreshLabels only updates labels in SHOP mode, so with CHARGE this call leaves them
        // unchanged.
        RefreshLabels(SHOP_MODE.CHARGE);
        Debug.Log("충전 하기 입장");
    }

    public void onClick_Mileage()
    {
        // 강제 셋팅 
        Set_ShopMode(SHOP_MODE.MILEAGE, GameManager.Shop_Item_Type.Mileage);
        RefreshLabels(SHOP_MODE.MILEAGE);
        Debug.Log("VIP 망일리지 샵 입장");
    }

    /// <summary>
    /// Set_ShopMode records the mode and shows the matching main panel with the top bar in shop
    /// style, then routes the tab through SetTab. A NONE or MAX mode hides all three panels and
    /// shows nothing else.
    /// </summary>
    public void Set_ShopMode(SHOP_MODE mode, GameManager.Shop_Item_Type selectTab)
    {
        shop_mode = mode;

        // Entering card mode while the shop tutorial can launch and none is running resets to the
        // choice screen and starts the tutorial instead. The requested tab is then ignored,
        // although shop_mode stays SHOP.
        if ( shop_mode == SHOP_MODE.SHOP && TutorialManager.Instance.isRunning() == false && TutorialManager.Instance.isLaunchable( Tutorial.Category.SHOP ) )
        {
            InitPanel();
            LaunchTutorial();
            return;
        }

        // All three main panels are hidden first, so only the one for the new mode is left active.
        chargePanel.SetActive(false);
        cardShopPanel.SetActive(false);
        mileagePanel.SetActive(false);

        if (shop_mode == SHOP_MODE.SHOP)
        {
            shopChoicePanel.SetActive(false);
            topBarMenu.SetActive(true);
            TopBarMenu getTopBar = topBarMenu.GetComponent<TopBarMenu>();
            getTopBar.ShowShopStyle();

            cardShopPanel.SetActive(true);
            SetTab(selectTab);
        }
        else if (shop_mode == SHOP_MODE.CHARGE)
        {
            shopChoicePanel.SetActive(false);
            topBarMenu.SetActive(true);
            TopBarMenu getTopBar = topBarMenu.GetComponent<TopBarMenu>();
            getTopBar.ShowShopStyle();

            chargePanel.SetActive(true);
            SetTab(selectTab);
        }
        else if (shop_mode == SHOP_MODE.MILEAGE)
        {
            shopChoicePanel.SetActive(false);
            topBarMenu.SetActive(true);
            TopBarMenu getTopBar = topBarMenu.GetComponent<TopBarMenu>();
            getTopBar.ShowShopStyle();

            mileagePanel.SetActive(true);
            SetTab(selectTab);
        }
    }

    /// <summary>
    /// Going back is left to the top bar's GoToPrevScene. No card-lock save is made on this path.
    /// </summary>
    public void onClick_Exit()
    {
        TopBarMenu getTopBar = topBarMenu.GetComponent<TopBarMenu>();
        getTopBar.GoToPrevScene();
    }

    /// <summary>
    /// setItemClone builds a buyable card for the current selection under parentPanel and seeds its
    /// sub-item list with that one shop entry. ShopSelectedItemClone, which setBuyingItem reads, is
    /// not assigned here.
    /// </summary>
    void setItemClone(GameObject parentPanel, Vector3 posVec, bool bShowBack = true)
    {
        GameObject item = null;
        int index = GameManager.Instance.nShopSelected_ItemIndex;
        GameManager.Shop shopTable = GameManager.Instance.GetShopTable(index);

        // Only entries with a non-zero viewtype hundreds group are cloned. For the rest, no object
        // is created and CardItemCloneObj keeps its previous value.
        int type = shopTable.viewtype / 100;
        if (type != 0)
        {	// 카드팩이라면 차구컬렉션 뷰에 적용될 형태를 리턴한다 (dynamic 카드검출)
            // The object type comes from the entry's dynamic_name and picks the CardItemObj2, 3 or
            // 4 prefab.
            int objType = GameManager.Instance.GetCardItemObjectType(shopTable.dynamic_name);
            if (objType == 2)
            {
                item = Resource.Load<GameObject>("Prefabs/Shop/CardItemObj2");
            }
            else if (objType == 3)
            {
                item = Resource.Load<GameObject>("Prefabs/Shop/CardItemObj3");
            }
            else if (objType == 4)
            {
                item = Resource.Load<GameObject>("Prefabs/Shop/CardItemObj4");
            }
            else
            {
                item = null;
            }
            List<string> pngNameList = new List<string>();
            CardItemCloneObj = Instantiate(item, Vector3.zero, Quaternion.identity) as GameObject;
            CardItemCloneObj.transform.parent = parentPanel.transform;
            CardItemCloneObj.transform.localPosition = new Vector3(posVec.z, posVec.y, posVec.z);
            CardItemCloneObj.transform.localScale = new Vector3(1f, 1f, 1f);
            CardItem getMyCardItem = CardItemCloneObj.GetComponent<CardItem>();
            getMyCardItem.buyable = true;
            // The clone's own sub-item carries the shop index and the current tab as an int.
            // SetItem receives the same tab together with the image name list.
            getMyCardItem.subItem.index = shopTable.index;
            getMyCardItem.subItem.tab = (int)GameManager.Instance.nShopSelected_Tab;
            pngNameList.Add(shopTable.itemImageName);

            getMyCardItem.SetItem(objType, (int)GameManager.Instance.nShopSelected_Tab, ref shopTable, ref pngNameList);

            // A copy of the clone's sub-item is added to subItemList, so the list has at least
            // this entry.
            CardItem.SubItem subItemTmp = new CardItem.SubItem();
            subItemTmp.index = getMyCardItem.subItem.index;
            subItemTmp.tab = getMyCardItem.subItem.tab;
            getMyCardItem.subItemList.Add(subItemTmp);

            getMyCardItem.SetCheckBox(false);
            // bShowBack true shows the full card. The result view calls this with false, so only
            // the card face is shown.
            getMyCardItem.ShowOnlyCard(!bShowBack);
        }
    }

    /// <summary>
    /// setBuyingItem fills the buy panel's option rows from ShopSelectedItemClone.subItemList. Row
    /// i shows the price, pay-type icon and count text of sub-item i. Every row starts unchecked,
    /// and then the last row is checked and becomes the real buying index, so by default the last
    /// option is bought.
    /// </summary>
    public void setBuyingItem()
    {
        if (buyItemPanel.activeSelf == false)
            return;

        setItemClone(buyItemClonePanel, new Vector3(0f, 0f, 0f), true);
        classifyPlayerPack();

        int i = 0;

        // The list must hold one to four entries. BuyingItemList and BuyingItem_Checked have four
        // slots, and the code after the loop reads entry i - 1.
        for (i = 0; i < GameManager.Instance.ShopSelectedItemClone.subItemList.Count; i++)
        {
            BuyingItemList[i].SetActive(true);

            CardItem.SubItem sub = GameManager.Instance.ShopSelectedItemClone.subItemList[i];
            GameManager.Shop element = GameManager.Instance.GetShopTable(sub.index);

            //text_num_green  -> i번째 ( 1 ,2, 3 ,.. )
            string sLabelName = string.Format("Label_Count{0}", i + 1);
            // The labels are found by name in the active scene, Label_Count1 to Label_Count4 and
            // likewise for price and pay type. Those objects must exist and be active for Find to
            // return them.
            UILabel textCount = GameObject.Find(sLabelName).GetComponent<UILabel>();
            textCount.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1701), element.showCount);


            //text_num_yellow -> i 번째( 1, 2, 3..)
            sLabelName = string.Format("Label_Price{0}", i + 1);
            UILabel textPrice = GameObject.Find(sLabelName).GetComponent<UILabel>();
            textPrice.text = string.Format("{0}", element.price);

            // PayTypeImageName
            sLabelName = string.Format("Spr_PayType{0}", i + 1);
            UISprite sPayType = GameObject.Find(sLabelName).GetComponent<UISprite>();
            sPayType.spriteName = GameManager.Instance.GetPayTypeImage(element.payType);

          
            // Buying Item view On
            BuyingItemList[i].SetActive(true);

            //정산 - 체크 : Off
            BuyingItem_Checked[i].SetActive(false);
        }

        // After the loop, i equals the sub-item count. With three options, for example, row 3 is
        // checked and subItemList[2].index becomes the real buying index.
        BuyingItem_Checked[i - 1].SetActive(true);

        GameManager.Instance.nShopSelected_RealBuyingItemIndex
            = GameManager.Instance.ShopSelectedItemClone.subItemList[i - 1].index;

        // Rows from the sub-item count up to 3 are hidden, so with two options rows 3 and 4
        // disappear.
        for (int j = i; j < 4; j++)    // 사용하지 않는 edit box는 안보이게 한다
        {
            BuyingItemList[j].SetActive(false);
            BuyingItem_Checked[j].SetActive(false);
        }
    }


    /// <summary>
    /// A running tutorial is advanced with Progress(true) before the purchase goes through the
    /// normal path with tutor flag 0.
    /// </summary>
    public void onClick_BuyItemOK()
    {
        if (TutorialManager.Instance.isRunning())
            TutorialManager.Instance.Progress(true);

        onClick_BuyItemOK_(0);
    }

    /// <summary>
    /// Without a positive real buying index, the method returns before the clone or the panel is
    /// touched. Otherwise the clone is destroyed and the panel closed, so the purchase result
    /// starts without them.
    /// </summary>
    public void onClick_BuyItemOK_(byte nTutor = 0)
    {
        if (GameManager.Instance.nShopSelected_RealBuyingItemIndex <= 0)
        {
            return;         // 문제가 있다면 중단
        }

        NGUITools.DestroyImmediate(CardItemCloneObj);
        CardItemCloneObj = null;

        buyItemPanel.SetActive(false);

        // Shop index 169 on the Etc tab is sent to setCharging instead of a normal purchase.
        // setCharging treats it as a real-cash charge.
        if (GameManager.Instance.nShopSelected_Tab == GameManager.Shop_Item_Type.Etc_Pack
             && GameManager.Instance.nShopSelected_ItemIndex == 169)
        {
            setCharging();
        }
        else
        {
            BuyingItem(nTutor);
        }

    }

    /// <summary>
    /// BuyingItem checks the purchase locally in order: balance for the pay type,
    /// shop-index-specific cap limits, and inventory room. The first check that fails opens a popup
    /// and returns. Only when all pass is BuyItemRequest sent, and its answer arrives in
    /// NetBuyItemResult_fromNet.
    /// </summary>
    public void BuyingItem(byte nTutor = 0)
    {
        GameManager.Shop getShop = GameManager.Instance.GetShopTable(GameManager.Instance.nShopSelected_RealBuyingItemIndex);
        int needGold = (int)getShop.price;
        // With tutor flag 2, a ChaguBall-priced item is charged at repurchasePrice instead of its
        // list price.
        if (nTutor == 2 && getShop.payType == GameManager.Shop.PAY_TYPE.CHAGUBALL)
            needGold = getShop.repurchasePrice;

        switch (getShop.payType)
        {
            case (GameManager.Shop.PAY_TYPE.GOLD):
                {
                    // The shortfall passed on is the price minus the held gold. For example,
                    // needGold 500 with 320 gold held opens the gold popup with 180.
                    if (needGold > GameManager.Instance.myGold.v)
                    {
                        // The pack result panel is hidden whenever it is active or this is a
                        // repurchase (flag 2), so the deficit popup is not covered by it.
                        if (nTutor == 2 || PackItemOpenResult.gameObject.activeSelf) { PackItemOpenResult.gameObject.SetActive(false); }
                        ShowGoldDeficitPopup(needGold - (int)GameManager.Instance.myGold.v);
                        return;
                    }
                }
                break;
            case (GameManager.Shop.PAY_TYPE.CHAGUBALL):
                {
                    if (needGold > GameManager.Instance.myCash.v)
                    {
                        if (nTutor == 2 || PackItemOpenResult.gameObject.activeSelf) { PackItemOpenResult.gameObject.SetActive(false); }
                        ShowCashDeficitPopup(needGold - GameManager.Instance.myCash.v);
                        return;
                    }
                }
                break;
            case (GameManager.Shop.PAY_TYPE.SOCIAL_POINT):
                {
                    if (needGold > GameManager.Instance.mySocialCount.v)
                    {
                        if (nTutor == 2 || PackItemOpenResult.gameObject.activeSelf) { PackItemOpenResult.gameObject.SetActive(false); }
                        ShowSocialCountDeficitPopup();
                        return;
                    }
                }
                break;
            case (GameManager.Shop.PAY_TYPE.MILEAGE):
                {
                    if (needGold > GameManager.Instance.VIPmileage.v)
                    {
                        if (nTutor == 2 || PackItemOpenResult.gameObject.activeSelf) { PackItemOpenResult.gameObject.SetActive(false); }
                        ShowMileageLackPopup();
                        return;
                    }
                }
                break;
            // System gift items skip the balance check.
            case (GameManager.Shop.PAY_TYPE.SYSTEM_GIFT):
                break;
            default: break;
        }

        // These five shop indices are capped by the cost limit. A purchase is refused when the
        // current limit plus the item's count would exceed 220. For example, a limit of 210 and a
        // count of 20 gives 230, which is refused. It is also refused when the purchase counter
        // would pass 99999.
        if (GameManager.Instance.nShopSelected_RealBuyingItemIndex == 113 ||
            GameManager.Instance.nShopSelected_RealBuyingItemIndex == 114 ||
            GameManager.Instance.nShopSelected_RealBuyingItemIndex == 150 ||
            GameManager.Instance.nShopSelected_RealBuyingItemIndex == 151 ||
            GameManager.Instance.nShopSelected_RealBuyingItemIndex == 152)
        {
            if (GameManager.Instance.myLimitCost.v + getShop.count > 220 ||
                GameManager.Instance.myBuyCostCount.v + 1 > 99999)
            {
                ShowCostOverPopup();

                Debug.Log("더이상 코스트를 확장 할수 없다. ");
                return;
            }
        }
        // Index 115 adds 50 to the player slot limit, which is capped at 200. For example, 160
        // slots becomes 210 and the purchase is refused.
        if (GameManager.Instance.nShopSelected_RealBuyingItemIndex == 115)
        {
            if (GameManager.Instance.myLimitPlayerSlot.v + 50 > 200)
            {
                ShowPlayerSlotOverPopup();
                Debug.Log(" 선수 구매 한도를 넘어 선다.");
                return;
            }
        }
        // Index 116 works the same way for the item slot limit: a 50 step with a cap of 200.
        if (GameManager.Instance.nShopSelected_RealBuyingItemIndex == 116)
        {
            if (GameManager.Instance.myLimitItemSlot.v + 50 > 200)
            {
                ShowItemSlotOverPopup();
                Debug.Log("창고를 더이상 늘릴수 없다.");
                return;
            }
        }

        // IsItemAddable is given the item index and the count shown for the entry. A false result
        // stops the purchase after choosing a message by item type.
        bool test = GameManager.Instance.IsItemAddable(getShop.itemIndex, getShop.showCount);
        if (test == false)
        {
            string itemTypeString = string.Empty;
            // Pack items report their own type. When IsPackItem returns -1, the type is taken from
            // the card type of the item index.
            int nItemType = GameManager.Instance.IsPackItem(getShop.itemIndex);
            if (nItemType == -1)
            {
                nItemType = CardType.GetCardType(getShop.itemIndex);
            }
            // Types 0 to 5 and 13 get a specific word, types 9 to 12 share one generic word, types
            // 6 to 8 keep an empty string, and anything else becomes "?". The word fills the
            // localized notice used below.
            switch (nItemType)
            {
                case 0: itemTypeString = string.Format("선수 카드"); break;
                case 1: itemTypeString = string.Format("감독 카드"); break;
                case 2: itemTypeString = string.Format("아이템"); break;
                case 3: itemTypeString = string.Format("유니폼"); break;
                case 4: itemTypeString = string.Format("축구화"); break;
                case 5: itemTypeString = string.Format("마스크"); break;
                case 6:
                case 7:
                case 8:
                    break;
                case 9:
                case 10:
                case 11:
                case 12:
                    itemTypeString = string.Format("해당 아이템");
                    break;
                case 13:
                    itemTypeString = string.Format("마스크 재료");
                    break;
                default:
                    itemTypeString = string.Format("?");
                    break;
            }

            // For player or manager cards, two overflow checks pick the message. Going past 200
            // total opens a notice. Going past the current slot limit opens the buying-failed
            // panel with its reason text. If neither check trips, no popup is shown.
            if (nItemType == 0 || nItemType == 1)
            {
                PackItemOpenResult.gameObject.SetActive(false);
                if (isOverMaxPlayer(getShop.showCount))
                {
                    ShowNoticePopup(GameManager.Instance.GetLocalizationSystemTxt(1753));
                }
                else if (isOverCurLimitPlayerCount(getShop.showCount))
                {
                    OpenBuyingError(17);
                    label_WhyBuyingFailed.text = GameManager.Instance.GetLocalizationSystemTxt(1754);
                }
            }
            else
            {
                string notice = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1755), itemTypeString);
                ShowNoticePopup(notice);
                PackItemOpenResult.gameObject.SetActive(false);
            }

            // 구매 불가 시 - 튜토리얼 도중이라면 튜토리얼을 종료시키자
            if (TutorialManager.Instance.isRunning())
                Tutorial.Instance.StopScene();

            Debug.Log("구매실패 - " + itemTypeString);
            return;
        }

        // Both pay-type branches send the same request with the real buying index and the tutor
        // flag, after raising the waiting panel.
        if (getShop.payType == GameManager.Shop.PAY_TYPE.CHAGUBALL)
        {
            SetWaiting(true);
            NetManager.Instance.BuyItemRequest(new NetManager.CallBackFunc(NetBuyItemResult_fromNet), GameManager.Instance.nShopSelected_RealBuyingItemIndex, nTutor);
        }
        else
        {
            SetWaiting(true);
            NetManager.Instance.BuyItemRequest(new NetManager.CallBackFunc(NetBuyItemResult_fromNet), GameManager.Instance.nShopSelected_RealBuyingItemIndex, nTutor);
        }

        Debug.Log("구매 - 요청");
    }

    /// <summary>
    /// On success the waiting panel is hidden, the top bar and mileage label are refreshed, and the
    /// result is shown: the card reveal outside charge mode, or the charge summary in charge mode.
    /// On failure nothing runs here, so the waiting panel stays up.
    /// </summary>
    public void NetBuyItemResult_fromNet(bool success, int resultValue)
    {
        if (success)
        {
            SetWaiting(false);

            TopBarMenu getTopBar = topBarMenu.GetComponent<TopBarMenu>();
            getTopBar.ShowShopStyle();

            //NEW UI
            label_Mileage.text = string.Format("{0}", GameManager.Instance.Get_DigitString(3, GameManager.Instance.VIPmileage.v));

            if (shop_mode != SHOP_MODE.CHARGE)
                ShowBuyingItem();
            else
                ShowCharing();

            Debug.Log("구매 성공 ");
        }
    }

    /// <summary>
    /// This sends the end-of-repurchase request. Its callback only logs on success.
    /// </summary>
    public void ReBuyingEnd()
    {
        NetManager.Instance.ReBuyingEndRequest(new NetManager.CallBackFunc(NetReBuyingEndResult_fromNet));
        Debug.Log("요청 - 재 구매 끝");
    }

    public void NetReBuyingEndResult_fromNet(bool success, int resultValue)
    {
        if (success)
            Debug.Log("응답 - 재 구매 끝 (따로 응답 없으니까.. 신경 안써도 됨)");
    }

    /// <summary>
    /// Cancel destroys the clone and resets the real buying index to -1. onClick_BuyItemOK_ then
    /// refuses to buy until a new option is chosen.
    /// </summary>
    public void onClick_BuyItemCancel()
    {
        NGUITools.DestroyImmediate(CardItemCloneObj);
        CardItemCloneObj = null;
        buyItemPanel.SetActive(false);

        GameManager.Instance.nShopSelected_RealBuyingItemIndex = -1;
        Debug.Log("구매-취소");
    }

    /// <summary>
    /// Each select button copies the index of the sub-item at its position into the real buying
    /// index and moves the check mark. The position must exist in subItemList.
    /// </summary>
    public void onClick_Select1()
    {
        GameManager.Instance.nShopSelected_RealBuyingItemIndex
             = GameManager.Instance.ShopSelectedItemClone.subItemList[0].index;
        SetChecked_SelectButton(1);
       
        Debug.Log("Select1 -  " + GameManager.Instance.nShopSelected_RealBuyingItemIndex);
    }

    public void onClick_Select2()
    {
        GameManager.Instance.nShopSelected_RealBuyingItemIndex
             = GameManager.Instance.ShopSelectedItemClone.subItemList[1].index;
        SetChecked_SelectButton(2);
        Debug.Log("Select2 -  " + GameManager.Instance.nShopSelected_RealBuyingItemIndex);
    }

    public void onClick_Select3()
    {
        // Only the third option is gated by tutorial progress.
        if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.Progress(false) == false)
            return;

        GameManager.Instance.nShopSelected_RealBuyingItemIndex
             = GameManager.Instance.ShopSelectedItemClone.subItemList[2].index;
        SetChecked_SelectButton(3);
        Debug.Log("Select3 -  " + GameManager.Instance.nShopSelected_RealBuyingItemIndex);
    }

    public void onClick_Select4()
    {
        GameManager.Instance.nShopSelected_RealBuyingItemIndex
             = GameManager.Instance.ShopSelectedItemClone.subItemList[3].index;
        SetChecked_SelectButton(4);
        Debug.Log("Select4 -  " +   GameManager.Instance.nShopSelected_RealBuyingItemIndex);
    }
   
    /// <summary>
    /// buttonIndex is 1-based. Rows beyond the sub-item count are left untouched, which matches
    /// what setBuyingItem already hid.
    /// </summary>
    public void SetChecked_SelectButton(int buttonIndex)
    {
        for (int i = 0; i < GameManager.Instance.ShopSelectedItemClone.subItemList.Count; i++)
        {
            if (buttonIndex == (i + 1))
                BuyingItem_Checked[i].SetActive(true);
            else
                BuyingItem_Checked[i].SetActive(false);
        }
    }

    public void SetWaiting(bool bActive)
    {
        waitingPanel.SetActive(bActive);
    }

    /// <summary>
    /// The failure panel closes, and card mode reopens on the Etc_Pack tab.
    /// </summary>
    public void onClick_GoBuyingPage()
    {
        buyingFailedPanel.SetActive(false);
        Set_ShopMode(SHOP_MODE.SHOP, GameManager.Shop_Item_Type.Etc_Pack);
        Debug.Log("구매 실패 - 구매페이지 이동하기");
    }

    /// <summary>
    /// After switching to the Etc tab, a direct purchase of shop index 115 is started. SetTab only
    /// schedules its rebuild, so if the card is not yet in the grid, directBuying_item stores 115
    /// and Update keeps retrying until it appears.
    /// </summary>
    public void onClick_GoBuygingSpecificItem()
    {
        onClick_GoBuyingPage();

        shop_mode = SHOP_MODE.SHOP;

        directBuying_item(115);

        Debug.Log("선수 카드 구매 실패 - 슬롯 확장 구입하기");
    }

    /// <summary>
    /// When the card is found, the method simulates a tap on it and then the buy button, which
    /// opens the buy panel for it, and clears the pending index. If the grid component is missing,
    /// nothing happens and no retry is scheduled.
    /// </summary>
    void directBuying_item(int index)
    {
        ItemInGrid pItemGrid = cardShopStandGrid.GetComponent<ItemInGrid>();
        if (pItemGrid != null)
        {
            CardItem getCardItem = pItemGrid.getCardItem(index);
            if (getCardItem != null)
            {
                getCardItem.onItem_Click();
                onClick_BuyItem();

                nDirectBuyingItemIndex = 0;
            }
            else    // 아직 로딩되지 않았으면 다음 프레임에 다시 시도
            {
                nDirectBuyingItemIndex = index;
            }
        }
    }

    public void onClick_BuyingFailedCancel()
    {
        buyingFailedPanel.SetActive(false);
        Debug.Log("구매 실패 - 창 닫기");
    }

    // 에러 발생시 팝업 
    public void OpenBuyingError(int nError)
    {
        // Codes 1 to 22 select a fixed message for the error panel, and unknown codes get the
        // generic message. Code 17 opens buyingFailedPanel instead and sets no text here; the
        // caller fills label_WhyBuyingFailed.
        switch (nError)
        {
            case 1:
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "알수없는 오류가 발생했습니다.");
                break;
            case 2: // CS_INVALID_INPUT_DATA
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "잘못된 요청이 있습니다.");
                break;
            case 3: // CS_NOT_ENOUGH_COINS
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "게임머니가 부족합니다.");
                break;
            case 4: // CS_NOT_ENOUGH_CASH
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "캐쉬가 부족합니다.");
                break;
            case 5: // CS_NOT_ENOUGH_SOCIAL_COINS
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "우정포인트가 부족합니다.");
                break;
            case 6: // CS_FAIL_TO_UPDATE_COINS
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "알수없는 오류가 발생했습니다. - no.6");
                break;
            case 7: // CS_FAIL_TO_UPDATE_CASH
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "알수없는 오류가 발생했습니다. - no.7");
                break;
            case 8: // CS_FAIL_TO_UPDATE_SCOINS
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "알수없는 오류가 발생했습니다. - no.8");
                break;
            case 9: // CS_FAIL_TO_INSERT_NEWCARD
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "알수없는 오류가 발생했습니다. - no.9");
                break;
            case 10: // CS_FAIL_TO_INSERT_NEWITEM
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "알수없는 오류가 발생했습니다. - no.10");
                break;
            case 11: // CS_CONFLICT_LOGIN
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "중복 로그인 입니다.");
                break;
            case 12: // RU_FAIL_TO_GET_PARAM
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "요청데이타에 에러가 있습니다.");
                break;
            case 13: // RU_FAIL_TO_DATABASE
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "DB에러 입니다.");
                break;
            case 14: // RU_FAIL_TO_RATELIMIT
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "요청 회수 제한 에러가 발생했습니다.");
                break;
            case 15: // RU_FAIL_TO_ITEM_TABLE
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "존재 하지 않는 아이템 입니다.");
                break;
            case 16: // RU_FAIL_TO_BUYPLAYERLIMIT
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "아이템 창고가 꽉 찼습니다. 정리후 다시 시도해 주세요.");
                break;
            case 17: // RU_FAIL_TO_BUYCASE
                buyingFailedPanel.SetActive(true);
                break;
            case 18: // RU_FAIL_TO_CONSTANT_PARM
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "아이템 가격에 오류가 있습니다.");
                break;
            case 19: // RU_FAIL_TO_DIFFERENT_COIN
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "플레이어의 정보가 틀립니다. - no.19");
                break;
            case 20: // RU_FAIL_TO_CHECK_ITEMCODE
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "아이템 코드 오류");
                break;
            case 21: // RU_FAIL_TO_SELL
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "판매 할 수 없는 아이템 입니다.");
                break;
            case 22: // RU_FIAL_TO_USER_NO_COMMON
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "사용자 정보가 없습니다.");
                break;
            default:
                buyingErrorPanel.SetActive(true);
                label_buyingError.text = string.Format("{0}", "알수없는 오류가 발생했습니다.");
                break;
        }
    }
    public void onClick_BuyingErrorOK()
    {
        buyingErrorPanel.SetActive(false);
    }

    /// <summary>
    /// The count used is players minus 11 plus managers minus 1 plus the new cards, compared
    /// against a hard cap of 200. For example, 180 players, 3 managers and 40 new cards give 180 -
    /// 11 + 3 - 1 + 40 = 211, which is over the cap.
    /// </summary>
    private bool isOverMaxPlayer(int count)
    {
        if ((GameManager.Instance.myAllPlayerCardMap.Count - 11 +
            GameManager.Instance.myAllManagerCardMap.Count - 1 + count) <= 200)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// This uses the same count as isOverMaxPlayer, compared against the player's current slot
    /// limit instead of 200. With a limit of 150, for example, the 211 above is over as well.
    /// </summary>
    private bool isOverCurLimitPlayerCount(int count)
    {
        if ((GameManager.Instance.myAllPlayerCardMap.Count - 11 +
            GameManager.Instance.myAllManagerCardMap.Count - 1 + count) <= GameManager.Instance.myLimitPlayerSlot.v)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void ShowBuyingItem()
    {
        BuyingItemShow();
    }

    public void onClick_BuyingSuccessOK()
    {
        buyingSuccessPanel.SetActive(false);

        BuyingItemShow();
    }

    /// <summary>
    /// BuyingItemShow lays out the cards returned by the last purchase, player and manager cards in
    /// a grid and item cards centred, and also feeds them to PackItemOpenResult. When the open-show
    /// flag is 1, the pack result panel or the roulette replaces this view, and the opening is
    /// logged.
    /// </summary>
    public void BuyingItemShow()
    {
        Clear_BuyingItemShowPanel();

        // Only flag 0 shows the simple result panel here. Flag 1 hides it again further down.
        if (GameManager.Instance.nShopSelected_ItemOpenShow == 0)
            buyingItemShowPanel.SetActive(true);

        int nCount = 0;

        // The array has one slot per bought entry, and nCount fills it in order with each entry's
        // unique id.
        long[] uCards = new long[GameManager.Instance.shop_BuyingItemList.Count];

        int i = 0;
        int j = 0;

        foreach (BUY_ITEM_INFO element in GameManager.Instance.shop_BuyingItemList)
        {
            int cardType = -1;

            // A non-zero player card code marks the entry as a player or manager card. Otherwise
            // the item card fields are used.
            if (element.m_tPlayerCard.m_tBaseCard.m_nCode != 0)    // 플레이어 카드라면
            {
                cardType = CardType.GetCardType(element.m_tPlayerCard.m_tBaseCard.m_nCode);
                GameObject BuyingItem = Instantiate(PlayerCardBaseObject, Vector3.zero, Quaternion.identity) as GameObject;
                CardBaseGlobal itemObj = BuyingItem.GetComponent<CardBaseGlobal>();

                // Card type 0 builds a PlayerInfo from the packet, and type 1 looks up the manager
                // table. Other types still get the instantiated object, placed but left unbuilt.
                switch (cardType)
                {
                    case 0:
                        {
                            GameManager.PlayerInfo cardInfo = new GameManager.PlayerInfo();

                            cardInfo.uniqId = element.m_tPlayerCard.m_tBaseCard.m_nUniqueID;
                            cardInfo.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(element.m_tPlayerCard.m_tBaseCard.m_nCode);
                            cardInfo.activePotentialIndex = element.m_tPlayerCard.m_nActivePotentialIdx;
                            cardInfo.condition = element.m_tPlayerCard.m_nCondition;
                            cardInfo.exp = element.m_tPlayerCard.m_nExp;
                            cardInfo.level = element.m_tPlayerCard.m_nLevel;
                            cardInfo.slotIndex = element.m_tPlayerCard.m_nSlot;

                            itemObj.MakePlayerCard(cardInfo, GameManager.Instance.GetMyCurrentEquipUniformCode());

                            PackItemOpenResult.AddPlayerCard(cardInfo);
                        }
                        break;

                    case 1:
                        {
                            GameManager.ManagerCardTable cardInfo = GameManager.Instance.GetManagerTableData(element.m_tPlayerCard.m_tBaseCard.m_nCode);
                            itemObj.MakeManagerCard(cardInfo.index);

                            PackItemOpenResult.AddManagerCard(element.m_tPlayerCard.m_tBaseCard.m_nUniqueID);
                        }
                        break;
                }                                

                itemObj.gameObject.transform.parent = buyingItemShowPanel.transform;
                // Cards go in rows of five, 128 apart from x = -256, and rows drop 175 from y =
                // 120. The sixth card (i = 1, j = 0) lands at (-256, -55).
                itemObj.gameObject.transform.localPosition = new Vector3(-256 + j * 128, 120 - 175 * i, -200);
                itemObj.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
                itemObj.gameObject.transform.localRotation = Quaternion.identity;

                itemObj.name = "BuyingItem";

                buyingItem_PlayerList.Add(itemObj);

                uCards[nCount] = element.m_tPlayerCard.m_tBaseCard.m_nUniqueID;
                nCount++;
            }
            else                                                     // 아이템 카드라면
            {
                cardType = CardType.GetCardType(element.m_tItemCard.m_nCode);

                float buyingItem_y = 80;

                // Item types 2 to 5 use the item card prefab and are centred at y = 80. Other
                // types fall back to a clone of the selected shop entry without its back side.
                if (cardType == 2
                    || cardType == 3
                    || cardType == 4
                    || cardType == 5
                    )
                {
                    GameObject BuyingItem = Instantiate(
                        ItemCardBaseObject,
                        Vector3.zero,
                        Quaternion.identity
                         ) as GameObject;

                    ItemCardBase itemObj = BuyingItem.GetComponent<ItemCardBase>();

                    itemObj.MakeCard(element.m_tItemCard.m_nCode, element.m_tItemCard.m_nRemainCount);

                    itemObj.gameObject.transform.parent = buyingItemShowPanel.transform;
                    itemObj.gameObject.transform.localPosition = new Vector3(0, buyingItem_y, -200);
                    itemObj.gameObject.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
                    itemObj.gameObject.transform.localRotation = Quaternion.identity;

                    itemObj.name = "BuyingItem";

                    buyingItem_ItemList.Add(itemObj);

                    PackItemOpenResult.AddItemCard(element.m_tItemCard.m_nCode, 0);

                    // A uniform adds its stat bonuses to the option label, which also moves the
                    // caption below.
                    if (cardType == 3)					// 유니폼이면 옵션 설명을 보여준다.
                        SetOption_Explanation(element.m_tItemCard.m_nCode);
                }
                else
                {
                    setItemClone(buyingItemShowPanel, new Vector3(0f, buyingItem_y, 0), false);
                }

                GameManager.Shop shopItem
                    = GameManager.Instance.GetShopTable(GameManager.Instance.nShopSelected_RealBuyingItemIndex);
                string explanation = string.Empty;

                // For the cap-raising indices, the caption gives the old and new value. For
                // example, a cost limit of 180 with an item count of 10 formats 170 and 180. Index
                // 115 and 116 subtract their fixed step of 50 instead.
                if (GameManager.Instance.nShopSelected_RealBuyingItemIndex == 113 ||
                    GameManager.Instance.nShopSelected_RealBuyingItemIndex == 114 ||
                    GameManager.Instance.nShopSelected_RealBuyingItemIndex == 150 ||
                    GameManager.Instance.nShopSelected_RealBuyingItemIndex == 151 ||
                    GameManager.Instance.nShopSelected_RealBuyingItemIndex == 152)
                {
                    label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1711);
                    explanation = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1712), GameManager.Instance.myLimitCost.v - shopItem.count, GameManager.Instance.myLimitCost.v);
                    SoundManager.Instance.PlaySound(1308);
                    SetOption_Explanation(explanation);
                }
                else if (GameManager.Instance.nShopSelected_RealBuyingItemIndex == 115)
                {
                    label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1713);
                    explanation = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1714), GameManager.Instance.myLimitPlayerSlot.v - 50, GameManager.Instance.myLimitPlayerSlot.v);
                    SetOption_Explanation(explanation);
                }
                else if (GameManager.Instance.nShopSelected_RealBuyingItemIndex == 116)
                {
                    label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1715);
                    explanation = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1716), GameManager.Instance.myLimitItemSlot.v - 50, GameManager.Instance.myLimitItemSlot.v);
                    SetOption_Explanation(explanation);
                }
                else
                {
                    label_BuyingItem.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1717), shopItem.name, shopItem.showCount);
                }

                // The caption sits at y = -125 when the option label is visible and at y = -140
                // when it is not, so the two do not overlap.
                if (label_UniformOption.gameObject.activeSelf)
                    label_BuyingItem.gameObject.transform.localPosition = new Vector3(0f, -125f, -1f);
                else
                    label_BuyingItem.gameObject.transform.localPosition = new Vector3(0f, -140f, -1f);

                uCards[nCount] = element.m_tPlayerCard.m_tBaseCard.m_nUniqueID;
                nCount++;
            }

            // j counts columns and wraps after five, and i then moves to the next row.
            if (++j >= 5)
            {
                j = 0;
                i++;
            }
        }


        // The pack item code is taken from the selected shop entry, not from the sub-item that was
        // bought, and is set only if that entry exists.
        GameManager.Shop getShop = GameManager.Instance.GetShopTable(GameManager.Instance.nShopSelected_ItemIndex);
        if (getShop != null)
        {
            PackItemOpenResult.SetPackItemCode(getShop.itemIndex);
        }

        //카드 오픈창 화면 보여 주기
        if ( GameManager.Instance.nShopSelected_ItemOpenShow == 1 )
        {
            // Each range of selected shop indices sends its own third argument (1 to 6, 9 or 10)
            // to SetResult_forShop. Only the 174, 179, 182 and 187 group passes true as the last
            // argument. Indices 35 and 36 run the roulette instead, and any other index shows
            // nothing but still hides the simple panel.
            if ( 1 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 8 )
            {
                PackItemOpenResult.gameObject.SetActive( true );
                PackItemOpenResult.SetResult_forShop( 0, getShop.itemIndex, 1, false );
            }
            else if ( 9 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 16 )
            {
                PackItemOpenResult.gameObject.SetActive( true );
                PackItemOpenResult.SetResult_forShop( 0, getShop.itemIndex, 2, false );
            }
            else if ( 17 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 24 )
            {
                PackItemOpenResult.gameObject.SetActive( true );
                PackItemOpenResult.SetResult_forShop( 0, getShop.itemIndex, 3, false );
            }
            else if ( 25 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 32 )
            {
                PackItemOpenResult.gameObject.SetActive( true );
                PackItemOpenResult.SetResult_forShop( 0, getShop.itemIndex, 4, false );
            }
            else if ( 137 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 140 )
            {
                PackItemOpenResult.gameObject.SetActive( true );
                PackItemOpenResult.SetResult_forShop( 0, getShop.itemIndex, 5, false );
            }
            else if ( 153 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 168 )
            {
                PackItemOpenResult.gameObject.SetActive( true );
                PackItemOpenResult.SetResult_forShop( 0, getShop.itemIndex, 6, false );
            }
            else if ( GameManager.Instance.nShopSelected_ItemIndex == 195 )
            {
                PackItemOpenResult.gameObject.SetActive( true );
                PackItemOpenResult.SetResult_forShop( 0, getShop.itemIndex, 10, false );
            }
            else if ( GameManager.Instance.nShopSelected_ItemIndex == 174 ||
                      GameManager.Instance.nShopSelected_ItemIndex == 179 ||
                      GameManager.Instance.nShopSelected_ItemIndex == 182 ||
                      GameManager.Instance.nShopSelected_ItemIndex == 187 )
            {
                PackItemOpenResult.gameObject.SetActive( true );
                PackItemOpenResult.SetResult_forShop( 0, getShop.itemIndex, 9, true );
            }
            else if ( 35 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 36 )
            {
                // The roulette is opened and started once for each bought entry, with the item
                // code of that entry.
                foreach ( BUY_ITEM_INFO element in GameManager.Instance.shop_BuyingItemList )
                {
                    roulettePanel.SetActive( true );
                    roulettePanel.GetComponent<CardCombineRoulettePanel>().OpenCombineUniformCardPanel( element.m_tItemCard.m_nCode );
                    roulettePanel.GetComponent<CardCombineRoulettePanel>().StartRoulette( 2 );
                }
            }

            buyingItemShowPanel.SetActive( false );
            PackItemOpenResult.shop_Scene = this;

            //Card팩 구매 로그
            if ( ( 1 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 8 ) ||
                 ( 9 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 16 ) ||
                 ( 17 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 24 ) ||
                 ( 25 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 32 ) ||
                 ( 33 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 34 ) ||
                 ( 137 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 140 ) ||
                 ( 153 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 168 ) )
            {
                // Pack openings log the bought sub-item's item code and then the unique ids
                // collected above. Uniform packs log the index and item code of the real bought
                // entry instead.
                GameManager.Shop nShop_RealItem = GameManager.Instance.GetShopTable( GameManager.Instance.nShopSelected_RealBuyingItemIndex );
                if ( nShop_RealItem != null )
                {
                    FenretoLogManager.Instance.SetOpenPlayerPackItemCode( nShop_RealItem.itemIndex );
                }
                FenretoLogManager.Instance.OpenPlayerPack( uCards );
            }
            else if ( 35 <= GameManager.Instance.nShopSelected_ItemIndex && GameManager.Instance.nShopSelected_ItemIndex <= 36 )
            {
                GameManager.Shop nShop_RealItem = GameManager.Instance.GetShopTable( GameManager.Instance.nShopSelected_RealBuyingItemIndex );
                if ( nShop_RealItem != null )
                {
                    FenretoLogManager.Instance.SetOpenPlayerPackItemCode(nShop_RealItem.itemIndex);
                    FenretoLogManager.Instance.OpenUniformPack( nShop_RealItem.index, nShop_RealItem.itemIndex );
                }
            }
            else if ( GameManager.Instance.nShopSelected_ItemIndex == 174 ||
                      GameManager.Instance.nShopSelected_ItemIndex == 179 ||
                      GameManager.Instance.nShopSelected_ItemIndex == 182 ||
                      GameManager.Instance.nShopSelected_ItemIndex == 187 )
            {
                GameManager.Shop nShop_RealItem = GameManager.Instance.GetShopTable( GameManager.Instance.nShopSelected_RealBuyingItemIndex );
                if ( nShop_RealItem != null )
                {
                    FenretoLogManager.Instance.SetOpenPlayerPackItemCode( nShop_RealItem.itemIndex );
                }
                FenretoLogManager.Instance.OpenPlayerPack( uCards );
            }
        }
    }

    public void onClick_BuyingItemShowOK()
    {
        Clear_BuyingItemShowPanel();

        buyingItemShowPanel.SetActive(false);
    }

    /// <summary>
    /// This destroys every card made by BuyingItemShow and the shop clone, empties both lists,
    /// resets the pack result panel and hides the option label. BuyingItemShow calls it first, so
    /// repeated purchases do not stack cards.
    /// </summary>
    public void Clear_BuyingItemShowPanel()
    {
        foreach ( CardBaseGlobal element in buyingItem_PlayerList )
        {
            NGUITools.DestroyImmediate( element.gameObject );
        }

        foreach ( ItemCardBase element in buyingItem_ItemList )
        {
            NGUITools.DestroyImmediate( element.gameObject );
        }

        if ( CardItemCloneObj != null )
        {
            NGUITools.DestroyImmediate( CardItemCloneObj );
            CardItemCloneObj = null;
        }

        buyingItem_PlayerList.Clear();
        buyingItem_ItemList.Clear();
        PackItemOpenResult.Initialize();

        ShowOption_Explanation(false);
    }

    /// <summary>
    /// CheckCost adds up the table cost of every held player in slots 1 to 11 and reports whether
    /// the total stays within myLimitCost. For example, eleven players of cost 20 make 220, which
    /// passes a limit of 220 and fails one of 210.
    /// </summary>
    public bool CheckCost()
    {
        int nCurCost = 0;

        foreach ( KeyValuePair<long, object> element in GameManager.Instance.myAllPlayerCardMap )
        {
            GameManager.PlayerInfo getPlayerInfo = element.Value as GameManager.PlayerInfo;
            if ( getPlayerInfo == null )
                continue;

			// Slots outside 1 to 11 are not counted in the cost total, and entries that are not
			// PlayerInfo are skipped.
			if (getPlayerInfo.slotIndex >= 1 
                && getPlayerInfo.slotIndex <= 11)
                nCurCost += getPlayerInfo.tableOriginCardInfo.cost;
        }

        if ( nCurCost > GameManager.Instance.myLimitCost.v )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The popup is created once and placed under this object's parent. Each call reopens it and
    /// writes the current total cost and limit into its label.
    /// </summary>
    public void ShowCostLimitPopup()
    {
        if ( costLimitPopup == null )
        {
            costLimitPopup = Instantiate( Resource.Load<GameObject>( "Prefabs/CommonPopup/OverCostPanel" ), Vector3.zero, Quaternion.identity ) as GameObject;
            if ( costLimitPopup != null )
            {
                costLimitPopup.transform.parent = gameObject.transform.parent;
                costLimitPopup.transform.localPosition = Vector3.zero;
                costLimitPopup.transform.localScale = Vector3.one;
            }
        }
        OverCostPopup popupPanel = costLimitPopup.GetComponent<OverCostPopup>();
        popupPanel.OpenPopup();
        popupPanel.costLabel.text = string.Format("({0}/{1}", GameManager.Instance.GetCurrentMyPlayerTotalCost(), GameManager.Instance.myLimitCost.v);
    }

    /// <summary>
    /// Gold and ChaguBall shortfalls are both handed to the shared GameManager warning popup, along
    /// with the missing amount.
    /// </summary>
    public void ShowGoldDeficitPopup(int scarcityAmount)
    {
        GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.GOLD, scarcityAmount);
    }

    public void ShowCashDeficitPopup(int scarcityAmount)
    {
        GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.CHAGUBALL, scarcityAmount);
    }

    public void ShowSocialCountDeficitPopup()
    {
        if (socialCountDeficitPopup == null)
        {
            socialCountDeficitPopup = Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/SocialCountDeficitPopupPanel"), Vector3.zero, Quaternion.identity) as GameObject;
            if (socialCountDeficitPopup != null)
            {
                socialCountDeficitPopup.transform.parent = gameObject.transform.parent;
                socialCountDeficitPopup.transform.localPosition = Vector3.zero;
                socialCountDeficitPopup.transform.localScale = Vector3.one;
            }
        }
        SocialCountDeficitPopup popupPanel = socialCountDeficitPopup.GetComponent<SocialCountDeficitPopup>();
        popupPanel.OpenPopup();
    }

    /// <summary>
    /// The cost, player slot and item slot overflow notices each show one localized text through
    /// the shared notice popup.
    /// </summary>
    public void ShowCostOverPopup()
    {
        string notice = GameManager.Instance.GetLocalizationSystemTxt(1724);
        ShowNoticePopup(notice);
    }

    public void ShowPlayerSlotOverPopup()
    {
        string notice = GameManager.Instance.GetLocalizationSystemTxt(1725);
        ShowNoticePopup(notice);
    }

    public void ShowItemSlotOverPopup()
    {
        string notice = GameManager.Instance.GetLocalizationSystemTxt(1726);
        ShowNoticePopup(notice);
    }

    /// <summary>
    /// The notice popup is created on first use and reused after that, so each call only swaps the
    /// text it opens with.
    /// </summary>
    public void ShowNoticePopup(string notice)
    {
        if (noticePopup == null)
        {
            noticePopup = Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/NoticePopupPanel"), Vector3.zero, Quaternion.identity) as GameObject;
            if (noticePopup != null)
            {
                noticePopup.transform.parent = gameObject.transform.parent;
                noticePopup.transform.localPosition = Vector3.zero;
                noticePopup.transform.localScale = Vector3.one;
            }
        }
        NoticePopup popupPanel = noticePopup.GetComponent<NoticePopup>();
        popupPanel.OpenPopup(notice);
    }

    public void ShowOption_Explanation(bool bShow)
    {
        label_UniformOption.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// The uniform's positive stats are joined into one line. Each localized template receives the
    /// text so far, a separator that is ", " after the first stat, and the stat value. For example,
    /// catch 2 and speed 3 give the catch text first and then the speed text appended after a
    /// comma. An unknown uniform clears and hides the label.
    /// </summary>
    public void SetOption_Explanation(int nItemCode)
    {
        GameManager.ItemUniformCard itemUniForm
            = GameManager.Instance.GetItemUniformCard( nItemCode );
        if ( itemUniForm != null )
        {
            string sExplanation = string.Empty;

            if ( itemUniForm.catchAbility > 0f ) { sExplanation = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1704 ), sExplanation, ( sExplanation.Length > 0 ? ", " : string.Empty ), itemUniForm.catchAbility ); }
            if ( itemUniForm.defensiveAbility > 0f ) { sExplanation = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1705 ), sExplanation, ( sExplanation.Length > 0 ? ", " : string.Empty ), itemUniForm.defensiveAbility ); }
            if ( itemUniForm.dribbleAbility > 0f ) { sExplanation = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1706 ), sExplanation, ( sExplanation.Length > 0 ? ", " : string.Empty ), itemUniForm.dribbleAbility ); }
            if ( itemUniForm.passingAbility > 0f ) { sExplanation = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1707 ), sExplanation, ( sExplanation.Length > 0 ? ", " : string.Empty ), itemUniForm.passingAbility ); }
            if ( itemUniForm.shootAbility > 0f ) { sExplanation = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1708 ), sExplanation, ( sExplanation.Length > 0 ? ", " : string.Empty ), itemUniForm.shootAbility ); }
            if ( itemUniForm.speedAbility > 0f ) { sExplanation = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1709 ), sExplanation, ( sExplanation.Length > 0 ? ", " : string.Empty ), itemUniForm.speedAbility ); }
            if ( itemUniForm.staminaAbility > 0f ) { sExplanation = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1710 ), sExplanation, ( sExplanation.Length > 0 ? ", " : string.Empty ), itemUniForm.staminaAbility ); }

            label_UniformOption.text = sExplanation;
            ShowOption_Explanation( true );
        }
        else
        {
            label_UniformOption.text = string.Empty;
            ShowOption_Explanation( false );
        }
    }

    /// <summary>
    /// An empty text hides the option label, and any other text shows it as given.
    /// </summary>
    public void SetOption_Explanation(string explanation = "")
    {
        if (explanation.Length > 0)
        {
            label_UniformOption.text = explanation;
            ShowOption_Explanation(true);
        }
        else
        {
            label_UniformOption.text = string.Empty;
            ShowOption_Explanation(false);
        }
    }

    #region --- charging ----------

    /// <summary>
    /// setCharging takes the selected charge entry through its checks. It tests the balance for its
    /// pay type and the whistle cap, then works out the from and to currencies. It then branches:
    /// fixed-charge items open their own panel, real-cash and gift charges go to the store or the
    /// friend list, and currency swaps ask for confirmation.
    /// </summary>
    public void setCharging()
    {
        GameManager.Shop getShop = GameManager.Instance.GetShopTable(GameManager.Instance.nShopSelected_ItemIndex);

        switch (getShop.payType)
        {
            case (GameManager.Shop.PAY_TYPE.GOLD):
                if (getShop.price > GameManager.Instance.myGold.v)
                {
                    SetWaiting(false);
                    ShowGoldDeficitPopup((int)getShop.price - (int)GameManager.Instance.myGold.v);
                    return;
                }
                break;
            case (GameManager.Shop.PAY_TYPE.CHAGUBALL):
                if (getShop.price > GameManager.Instance.myCash.v)
                {
                    SetWaiting(false);
                    ShowCashDeficitPopup((int)getShop.price - GameManager.Instance.myCash.v);
                    return;
                }
                break;
            case (GameManager.Shop.PAY_TYPE.SOCIAL_POINT):
                if (getShop.price > GameManager.Instance.mySocialCount.v)
                {
                    SetWaiting(false);
                    ShowSocialCountDeficitPopup();
                    return;
                }
                break;
            case (GameManager.Shop.PAY_TYPE.SYSTEM_GIFT):
                break;
            default: break;
        }

        //보유갯수 체크
        switch (getShop.type)
        {
            case 3: // 골드
            case 4: // 차구볼
                break;
            // Whistles are capped at 999 held. For example, holding 995 and buying 10 makes 1005,
            // and the charge is refused with a notice.
            case 5: // 승리의 휘슬
                if (getShop.showCount + GameManager.Instance.myWhistleCount.v > 999)
                {
                    string notice = string.Format("{0}", "더이상 [477A1C]충전[-]할 수 없습니다.");
                    ShowNoticePopup(notice);
                    return;
                }
                break;
            default: break;
        }


        // Both codes start at 0, the SocialPoint code. A pay type or item type not listed in the
        // switches below keeps that value and therefore shows the SocialPoint icon.
        int fromType = 0; int toType = 0;

        //적용 전 재화 체크
        switch (getShop.payType)
        {
            case GameManager.Shop.PAY_TYPE.GOLD: fromType = (int)CURRENCY_TYPE.Gold; break;
            case GameManager.Shop.PAY_TYPE.CHAGUBALL: fromType = (int)CURRENCY_TYPE.ChaguBall; break;
            case GameManager.Shop.PAY_TYPE.REAL_CASH: fromType = (int)CURRENCY_TYPE.Dollar; break;
            case GameManager.Shop.PAY_TYPE.SOCIAL_POINT: fromType = (int)CURRENCY_TYPE.SocialPoint; break;
            case GameManager.Shop.PAY_TYPE.SYSTEM_GIFT:
            default: Debug.Log("해당 사항 없슴"); break;
        }

        switch (getShop.type)
        {
            case 3: toType = (int)CURRENCY_TYPE.Gold; break;
            case 4: toType = (int)CURRENCY_TYPE.ChaguBall; break;
            case 5: toType = (int)CURRENCY_TYPE.Whistle; break;
            default: break;
        }

        // 정액제 상품은 따로 체크
        if (getShop.index == 170 ||
            getShop.index == 171)
        {
            // Shop indices 170 and 171 are fixed-charge products. A player linked to none of the
            // three channels first gets an OK popup, whose button opens the panel. Linked players
            // go straight to the panel. Both paths return without the checks below.
            if (string.IsNullOrEmpty( NMSession.GetInstance().GetChannelID(NMChannel.Facebook)) && 
                string.IsNullOrEmpty(NMSession.GetInstance().GetChannelID(NMChannel.AppleGameCenter)) &&
                string.IsNullOrEmpty(NMSession.GetInstance().GetChannelID(NMChannel.GooglePlus)))
            {
                SceneManager.Instance.OpenNormalOkPopup(GameManager.Instance.GetLocalizationSystemTxt(3109), string.Empty, delegate(NormalPopup.Button btn)
                {
                    OpenFixedChargeBuyPanel(getShop);
                });
            }
            else
            {
                OpenFixedChargeBuyPanel(getShop);
            }

            return;
        }

        // Type 4 entries are bought with real money. Entries marked present = 1 open the friend
        // list, so the purchase becomes a gift sent later through onClick_GiftAskSend.
        if (getShop.type == 4)    // 실제 캐쉬로 충전 할 경우
        {
            if (getShop.present == 1)
            {
                OpenFriendList();
                return;
            }

            // The price text is the entry's defaultPriceString when one exists. Otherwise it is
            // the numeric price turned into a string.
            if (getShop.defaultPriceString == null)
            {
                string strprice = string.Format("{0}", getShop.price);
                OpenChargeRealCash(fromType, strprice, toType, getShop.showCount);
            }
            else
            {
                OpenChargeRealCash(fromType, getShop.defaultPriceString, toType, getShop.showCount);
            }
        }
        else if (getShop.type == 2 && getShop.index == 169)
        {
            // Index 169 under type 2 skips the confirmation panel and goes straight into the store
            // purchase, by setting bRealCash before onClick_ChargeOK.
            bRealCash = true;
            onClick_ChargeOK();
        }
        else
        {
            //기존 재화 체크
            switch (fromType)
            {
                case ((int)CURRENCY_TYPE.Gold):			//골드
                    if (GameManager.Instance.myGold.v < getShop.price)
                    {
                        string notice = "골드가 부족합니다.";
                        ShowNoticePopup(notice);
                        return;
                    }
                    break;
                case ((int)CURRENCY_TYPE.ChaguBall):		//차구볼
                    if (GameManager.Instance.myCash.v < getShop.price)
                    {
                        chargingFailedPanel.SetActive(true);
                        return;
                    }
                    break;
                case ((int)CURRENCY_TYPE.SocialPoint):			//우정포인트
                    if (GameManager.Instance.mySocialCount.v < getShop.price)
                    {
                        string notice = "우정포인트가 부족합니다";
                        ShowNoticePopup(notice);
                        return;
                    }
                    break;
                default: break;
            }

            OpenChargeAsking(fromType, getShop.price, toType, getShop.showCount);
        }
    }
    #endregion

    /// <summary>
    /// OpenChargeAsking clears bRealCash, so confirming sends a server purchase rather than a store
    /// purchase. Both type codes must be 0 to 4, because they index chargeIconSpriteName.
    /// </summary>
    public void OpenChargeAsking(int fromType, float fromPrice, int toType, int toGet)
    {
        bRealCash = false;

        spr_ChargeFrom.spriteName = chargeIconSpriteName[fromType];
        spr_ChargeTo.spriteName = chargeIconSpriteName[toType];
        label_ChargeFrom.text = fromPrice.ToString();
        label_ChargeTo.text = toGet.ToString();
        chargeAskingPanel.SetActive(true);
    }

    /// <summary>
    /// OnPurchase is the store purchase callback. It hides the loading panel and reports the
    /// outcome in the IAP popup. A success on index 170 or 171 also starts that fixed-charge
    /// period. Failure codes 1 to 9, 16 and -1008 each have their own text, and any other code gets
    /// a default.
    /// </summary>
    public void OnPurchase(bool bSuccess, int resultValue, string errorMessage)
    {
        SceneManager.Instance.CloseBaseLoadingPanel();
        if ( bSuccess )
        {
            if ( GameManager.Instance.nShopSelected_RealBuyingItemIndex == 169 )
            {
                OpenBuyIAPFailPanel( string.Format( "{0} {1}개를 구입 하였습니다.", "아스타 회복제", resultValue ) );
            }
            else if ( GameManager.Instance.nShopSelected_RealBuyingItemIndex == 170 )
            {
                // The period starts at midnight of the current day and ends at 23:59:59
                // twenty-nine days later, so the purchase day counts as day 1 of 30 days.
                System.DateTime now = GameManager.Instance.GetDateTimeNow();
                now = new System.DateTime( now.Year, now.Month, now.Day, 0, 0, 0 );
                GameManager.Instance.fixedChargeStartDateCash = now;
                now = now.AddDays( 29 );
                now = new System.DateTime( now.Year, now.Month, now.Day, 23, 59, 59 );
                GameManager.Instance.fixedChargeEndDateCash = now;
                GameManager.Instance.fixedChargeCash            = true;
                // The reward popup flag is raised together with the active flag, for other screens
                // to read.
                GameManager.Instance.fixedChargeCashIsRewardPopup = true;
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1727));
            }
            else if ( GameManager.Instance.nShopSelected_RealBuyingItemIndex == 171 )
            {
                System.DateTime now = GameManager.Instance.GetDateTimeNow();
                now = new System.DateTime( now.Year, now.Month, now.Day, 0, 0, 0 );
                GameManager.Instance.fixedChargeStartDateGold = now;
                now = now.AddDays( 29 );
                now = new System.DateTime( now.Year, now.Month, now.Day, 23, 59, 59 );
                GameManager.Instance.fixedChargeEndDateGold = now;
                GameManager.Instance.fixedChargeGold        = true;
                GameManager.Instance.fixedChargeGoldIsRewardPopup = true;
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1728));
            }
            else
            {
                OpenBuyIAPFailPanel( string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1729 ), resultValue ) );
            }
        }
        else
        {
            if ( resultValue == 1 )             // payment fail
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1730));
            }
            else if ( resultValue == 2 )        // payment cancel
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1731));
            }
			else if ( resultValue == 3 ) 	//Payment delayed
			{
				OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1737));
			}
			else if ( resultValue == 4 ) 	//Payment denied
			{
				OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1738));		
			}
			else if ( resultValue == 5 ) 	//Payment refunded
			{
				OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1739));
			}
			else if ( resultValue == 6 ) 	//Developer payload doesn't match saved value
			{
				OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1740));
			}
			else if ( resultValue == 7 ) 	//Waiting for a response
			{
				OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1741));
			}
			else if ( resultValue == 8 ) 	//Payment Already Requesting
			{
				OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1742));
			}
            else if ( resultValue == 9 ) 	//VerifyPaymentReceipt_Process Is Response...
            {
                OpenBuyIAPFailPanel("RESPONSE_CONTINUE");
            }
            else if ( resultValue == 16 )
            {
                OpenBuyIAPFailPanel("PAYMENT_CONTINUE");
            }
			else if ( resultValue == -1008 )
			{
				OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1743));
			}
			else
			{
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1735));
            }
		}
    }

    /// <summary>
    /// This callback handles gift purchases. The gift target is cleared first, whatever the result,
    /// so a later charge is not sent as a gift. Success reports the count saved in
    /// giftPurchaseCount.
    /// </summary>
    public void OnPurchaseGift(bool bSuccess, int resultValue, string errorMessage)
    {
        SceneManager.Instance.CloseBaseLoadingPanel();

        GameManager.Instance.giftFriendID = string.Empty;
        GameManager.Instance.giftFriendNickname = string.Empty;
        if (bSuccess)
        {
            OpenBuyIAPFailPanel( string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1744 ), giftPurchaseCount ) );
        }
        else
        {
            if (resultValue == 1)             // payment fail
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1745));
            }
            else if (resultValue == 2)        // payment cancel
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1746));
            }
            else if (resultValue == 3) 	//Payment delayed
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1737));
            }
            else if (resultValue == 4) 	//Payment denied
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1738));
            }
            else if (resultValue == 5) 	//Payment refunded
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1739));
            }
            else if (resultValue == 6) 	//Developer payload doesn't match saved value
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1740));
            }
            else if (resultValue == 7) 	//Waiting for a response
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1741));
            }
            else if (resultValue == 8) 	//Payment Already Requesting
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1742));
            }
            else if (resultValue == 9) 	//VerifyPaymentReceipt_Process Is Response...
            {
                OpenBuyIAPFailPanel("RESPONSE_CONTINUE");
            }
            else if ( resultValue == 16 )
            {
                OpenBuyIAPFailPanel("PAYMENT_CONTINUE");
            }
            else if (resultValue == -1008)
            {
                OpenBuyIAPFailPanel(GameManager.Instance.GetLocalizationSystemTxt(1743));
            }
            else
            {
                OpenBuyIAPFailPanel( string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1736 ), resultValue ) );
            }
        }
    }

    /// <summary>
    /// onClick_ChargeOK confirms the selected charge. The selected index becomes the real buying
    /// index. A real-cash charge goes to the store purchase, with OnPurchase as callback. Otherwise
    /// a server purchase is sent with tutor flag 0, without raising the waiting panel.
    /// </summary>
    public void onClick_ChargeOK()
    {
        GameManager.Instance.nShopSelected_RealBuyingItemIndex
            = GameManager.Instance.nShopSelected_ItemIndex;

        if (bRealCash == true)
        {
            GameManager.Shop shopItem = GameManager.Instance.GetShopTable(GameManager.Instance.nShopSelected_RealBuyingItemIndex);

            // A product_id of "none" marks an entry with no store product, and only the error
            // notice appears.
            if ( shopItem.product_id != "none" )
            {
				Debug.Log("----------onClick_ChargeOK()----------");
                    SceneManager.Instance.OpenBaseLoadingPanel();
                    RavenManager.Instance.BuyItem(shopItem.product_id ,GameManager.Instance.giftFriendID,GameManager.Instance.nShopSelected_RealBuyingItemIndex, OnPurchase );
					// The gift target is cleared right after the store call, so only this purchase
					// carries it.
					GameManager.Instance.giftFriendID = string.Empty;
					GameManager.Instance.giftFriendNickname = string.Empty;
            }
            else
            {
                ShowNoticePopup("Charge cash error. (32)");
            }
        }
        else
        {
            NetManager.Instance.BuyItemRequest(new NetManager.CallBackFunc(NetBuyItemResult_fromNet), GameManager.Instance.nShopSelected_RealBuyingItemIndex ,0);
        }

        chargeAskingPanel.SetActive(false);
        // For the two fixed-charge indices, their panel is also closed.
        if ( GameManager.Instance.nShopSelected_RealBuyingItemIndex == 170 ||
            GameManager.Instance.nShopSelected_RealBuyingItemIndex == 171 )
        {
            fixedChargePanel.SetActive( false );
        }
    }
    public void onClick_ChargeCancel()
    {
        chargeAskingPanel.SetActive(false);
    }

    /// <summary>
    /// ShowCharing scans the bought entries for item cards. Card types 7, 8 and 9 open the success
    /// panel for Gold, ChaguBall and Whistle, with the entry's remaining count as the amount. If
    /// several match, each call overwrites the same panel.
    /// </summary>
    public void ShowCharing()
    {
        int cardType = -1;

        foreach (BUY_ITEM_INFO element in GameManager.Instance.shop_BuyingItemList)
        {
            if (element.m_tPlayerCard.m_tBaseCard.m_nCode == 0)           // 플레이어아이템 없을때
            {
                cardType = CardType.GetCardType(element.m_tItemCard.m_nCode);
                switch (cardType)
                {
                    case 7:
                        OpenChargingSuccess((int)CURRENCY_TYPE.Gold, element.m_tItemCard.m_nRemainCount);
                        break;

                    case 8:
                        OpenChargingSuccess((int)CURRENCY_TYPE.ChaguBall, element.m_tItemCard.m_nRemainCount);
                        break;

                    case 9:
                        OpenChargingSuccess((int)CURRENCY_TYPE.Whistle, element.m_tItemCard.m_nRemainCount);
                        break;

                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// how must be a CURRENCY_TYPE code from 0 to 4. It picks the localized amount text and indexes
    /// the icon array.
    /// </summary>
    public void OpenChargingSuccess(int how, int many)
    {
        switch (how)
        {
            case ((int)CURRENCY_TYPE.SocialPoint): label_SuccessHowmany.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1719), many); break; 
            case ((int)CURRENCY_TYPE.Gold): label_SuccessHowmany.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1720), many); break; 
            case ((int)CURRENCY_TYPE.ChaguBall): label_SuccessHowmany.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1721), many); break; 
            case ((int)CURRENCY_TYPE.Whistle): label_SuccessHowmany.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1722), many); break; 
            case ((int)CURRENCY_TYPE.Dollar): label_SuccessHowmany.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1723), many); break; 
            default: label_SuccessHowmany.text = string.Format("label_SuccessHowmany error"); break;
        }
        spr_SuccessWhat.spriteName = chargeIconSpriteName[how];

        chargingSuccessPanel.SetActive(true);
    }

    public void onClick_ChargingSuccess()
    {
        chargingSuccessPanel.SetActive(false);
    }

    public void onClick_ChargingFailed()
    {
        chargingFailedPanel.SetActive(false);
    }


    //--------------------------------------------------
    //-------------- 캐시 충전하기 -----------------
    public GameObject chargeRealCashPanel;

    /// <summary>
    /// bRealCash is set true by OpenChargeRealCash, by OpenFixedChargeBuyPanel when it offers a
    /// purchase, and by the index 169 path. OpenChargeAsking sets it false, and only
    /// onClick_ChargeOK reads it.
    /// </summary>
    bool bRealCash = false;     // 실제 캐쉬 충전인지 체크

    /// <summary>
    /// This reuses the confirmation panel of OpenChargeAsking but takes the price as a string, so
    /// defaultPriceString can be shown as it is. It also marks the charge as real cash.
    /// </summary>
    public void OpenChargeRealCash(int fromType, string fromPrice, int toType, int toGet)
    {
        bRealCash = true;

        spr_ChargeFrom.spriteName = chargeIconSpriteName[fromType];
        spr_ChargeTo.spriteName = chargeIconSpriteName[toType];
        label_ChargeFrom.text = fromPrice;
        label_ChargeTo.text = toGet.ToString();
        chargeAskingPanel.SetActive(true);
    }

    public void onClick_ChargeRealCashOK()
    {
        chargeRealCashPanel.SetActive(false);
    }


    //-----------------------------
    #region shopResponse : 신청 응답 영역

    IEnumerator ShopListWaiting()
    {
        // The coroutine yields every frame until DoWait(false) clears the flag, and then hides the
        // waiting panel. So the panel stays up for at least one frame after each SetTab.
        while ( shopListWaiting == true )
        {
            yield return 0;
        }
        SetWaiting( false );
    }

    #endregion

    #region EventAboutShopScene_OnlyThis

    public GameObject eventPanel;
    public UITexture texture_Event;
    int _tutorSave;

    #region 이벤트를 뿌려주는 곳 
    /// <summary>
    /// Both outcomes hide the waiting panel raised in Start. The NONE mode passed on leaves
    /// RefreshLabels with nothing to update.
    /// </summary>
    public void ResAllEventRecord_fromNet( bool bSuccess, int resultValue )
    {
        SetWaiting( false );            // 기존 웨이팅
        if ( bSuccess )
        {
            Debug.Log( " ResAllEventRecord_fromNet in ShopScene.cs- 수신성공 " );
            RefreshLabels( SHOP_MODE.NONE );
        }
        else
        {
            Debug.Log( " ResAllEventRecord_fromNet in ShopScene.cs- 수신실패" );
        }
    }

    /// <summary>
    /// The first-payment event popup opens at most once per day per team. It needs an OS type of 0
    /// or 2, a non-zero purchase cap, and a current time inside the event window. The player's
    /// record count for the event must be below the cap, and neither PlayerPrefs day stamp may
    /// already equal today. When it opens, both stamps are set to today and the method returns
    /// true.
    /// </summary>
    public bool CheckEvent_FirstBuy()
    {
        EVENT_INFO.CASH_FIRST_PAYMENT scData = GameManager.Instance.m_tCashFirstPaymentEvent;

        if ( scData.m_nOSType != 0 && scData.m_nOSType != 2 )
        {
            return false;       // 이벤트 OS 타입이 안드로이드나(0) IOS(2) 가 아니다...
        }
        System.DateTime curDate = GameManager.Instance.GetDateTimeNow();

        bool bShow = true;

        if ( scData.m_nMaxBuyCount != 0 &&      // 최대 구매횟수가 0이 아니면서
             scData.m_tStartDate <= curDate && curDate <= scData.m_tEndDate )     // 시간도 맞다면 
        {
            // Every matching record is checked. One record at or over the cap is enough to
            // suppress the popup.
            foreach ( ChaGuPacketLib.PktStruct.EVENT_RECORD evData in GameManager.Instance.m_cEventRecordList )
            {
                if ( evData.m_nEventNo == scData.m_nEventNo &&
                     evData.m_nEventType == scData.m_nEventType &&
                     evData.m_nCount >= scData.m_nMaxBuyCount )
                {
                    bShow = false;
                }
            }

            // Dates are compared as integers of the form year * 10000 + month * 100 + day, so a
            // larger value is a later day. The stored stamps use the same form.
            int today = curDate.Year * 10000 + curDate.Month * 100 + curDate.Day;
            // One key combines the team name with the event type and number. The second key below
            // uses the profile URL instead, so the same banner is also shown once per day.
            int nExpireDayForCompare = PlayerPrefs.GetInt( "#" + GameManager.Instance.myTeamName + "?event+" + scData.m_nEventType.ToString() + "," + scData.m_nEventNo.ToString(), 20000101 );
            if ( bShow && nExpireDayForCompare < today )  // 내가 오늘 이벤트를 못 봤더라면?
            {
                nExpireDayForCompare = PlayerPrefs.GetInt( "#" + GameManager.Instance.myTeamName + "?event+" + scData.m_sProfileUrl, 20000101 );
                if ( nExpireDayForCompare < today )
                {
                    PlayerPrefs.SetInt( "#" + GameManager.Instance.myTeamName + "?event+" + scData.m_sProfileUrl, today );

                    PlayerPrefs.SetInt( "#" + GameManager.Instance.myTeamName + "?event+" + scData.m_nEventType.ToString() + "," + scData.m_nEventNo.ToString(), today );

                    OpenFirstEvent( scData.m_sProfileUrl );
                    return true;    // Event First를 등록했다...
                }
            }
        }
        return false;       // Event First가 해당 기간이 아니다.
    }

    GameObject eventPopupObj = null;
    /// <summary>
    /// The event popup is created once under this transform at z = -40 and reused, so each call
    /// only reopens it with the given URL.
    /// </summary>
    public void OpenFirstEvent( string url )    // 최초결제 팝업 
    {
        if ( eventPopupObj == null )
        {
            GameObject eventPopup = Resource.Load<GameObject>( "Prefabs/CommonPopup/EventPopup" );
            eventPopupObj = Instantiate( eventPopup ) as GameObject;
            eventPopupObj.transform.parent = this.transform;
            eventPopupObj.transform.localPosition = new Vector3( 0, 0, -40 );
            eventPopupObj.transform.localScale = Vector3.one;
            eventPopupObj.transform.localRotation = Quaternion.identity;
        }
        eventPopupObj.GetComponent<EventPopup>().OpenPanel( url, false, null );
    }
    public void onClick_EventOK()
    {
        Debug.Log( "이벤트 - 확인 " );
        eventPanel.SetActive( false );
    }

    #endregion


    #region 이벤트적용 - HOLD
    public void OpenPurchaseEvent( int nShopIndex , System.Collections.Generic.List<ITEM_CARD> rewardList )
    {
    }

    public void onClick_PurchaseEventOK()
    {
    }


    #endregion


    /// <summary>
    /// Only SHOP mode does anything here. Sale events set bit 1 and cash payment events set bit 2,
    /// for active events on shop entries of type 0. The card shop event badge is shown when either
    /// bit is set.
    /// </summary>
    private void RefreshLabels( SHOP_MODE mode )
    {
        GameManager PM = GameManager.Instance;
        System.DateTime curDate = GameManager.Instance.GetDateTimeNow();

        if ( mode == SHOP_MODE.SHOP ) // 카드구매
        {
            int shopBitMask = 0;

            foreach ( ChaGuPacketLib.PktStruct.EVENT_INFO.SHOP_SALE element in PM.m_cShopSaleEventList )
            {
                // The window includes the start time and excludes the end time.
                if ( element.m_tStartDate <= curDate && curDate < element.m_tEndDate )
                {
                    int shopIndex = element.m_nShopIndex;

                    GameManager.Shop getShopElement = PM.GetShopTable( shopIndex );
                    if ( getShopElement != null )
                    {
                        if ( getShopElement.type == 0 )
                            shopBitMask |= 0x1;
                    }
                }
            }

            foreach ( ChaGuPacketLib.PktStruct.EVENT_INFO.CASH_ITEM_PAYMENT element in PM.m_cCashItemPaymentEventList )
            {
                if ( element.m_tStartDate <= curDate && curDate < element.m_tEndDate )
                {
                    int shopIndex = element.m_nShopIndex;

                    GameManager.Shop getShopElement = PM.GetShopTable( shopIndex );
                    if ( getShopElement != null )
                    {
                        if ( getShopElement.type == 0 )
                            shopBitMask |= 0x2;
                    }
                }
            }

            if ( shopBitMask == 0 )
                cardShopEventLabelObj.SetActive( false );
            else
                cardShopEventLabelObj.SetActive( true );
        }
    }


    #endregion


    //---------------- 선물 - start ---------------------
    public GameObject giftFriendPanel;      // 친구목록

    /// <summary>
    /// The friend list panel is opened by setCharging for gift entries. OK only closes it. Picking
    /// a friend is expected to set giftFriendID and bGiftWho, which Update turns into OpenGift.
    /// </summary>
    public void OpenFriendList()    // 충전 수정 - 친구목록 열기
    {
        giftFriendPanel.SetActive(true);
    }
    public void CloseFriendList()   // 충전 수정 - 친구목록 닫기
    {
        giftFriendPanel.SetActive(false);
    }

    public void onClick_GiftFriendOK()
    {
        CloseFriendList();      // 친구목록 닫기
    }

    public GameObject giftAskPanel;     // ? (선물 선택한 아이템) 을 ? (선물 보낼 대상)에게 보내시겠습니까?
    public UILabel label_giftAskWho;    // ? 부분의 UILabel text

    /// <summary>
    /// OpenGift opens the confirmation only when a friend id is set and a shop entry is selected.
    /// The selection is copied into the real buying index, and the question names the friend and
    /// the entry.
    /// </summary>
    public void OpenGift()
    {
        GameManager.Shop getShop = GameManager.Instance.GetShopTable(GameManager.Instance.nShopSelected_ItemIndex);
        if (GameManager.Instance.giftFriendID != string.Empty && GameManager.Instance.nShopSelected_ItemIndex > 0)
        {
            // 질문 상황 열기
            OpenGiftAsk();
            //---------------- 선물로 선택한 index 저장
            GameManager.Instance.nShopSelected_RealBuyingItemIndex = GameManager.Instance.nShopSelected_ItemIndex;
            //----------------

            label_giftAskWho.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1718), GameManager.Instance.giftFriendNickname, getShop.name);
        }
    }
    public void OpenGiftAsk()// 충전 수정 - 주고 방 열기
    {
        giftAskPanel.SetActive(true);
    }
    public void CloseGiftAsk()// 충전 수정 -  주고 방 닫기
    {
        giftAskPanel.SetActive(false);
    }

    public void onClick_GiftAskCancel() // 취소 버튼
    {
        giftAskPanel.SetActive(false);
    }

    /// <summary>
    /// Both gift panels close, and the entry's count is saved for the success text before the store
    /// purchase starts. OnPurchaseGift receives the result.
    /// </summary>
    public void onClick_GiftAskSend()   // 선물 보내기 버튼 누를 시
    {
        // 창 닫기
        CloseGiftAsk();
        CloseFriendList();

        GameManager.Shop getShop = GameManager.Instance.GetShopTable( GameManager.Instance.nShopSelected_RealBuyingItemIndex );
        if ( getShop.product_id != "none" )
        {
			Debug.Log("----------onClick_ChargeOK()----------");
			giftPurchaseCount = getShop.count;
            SceneManager.Instance.OpenBaseLoadingPanel();
            RavenManager.Instance.BuyItem(getShop.product_id, GameManager.Instance.giftFriendID, GameManager.Instance.nShopSelected_RealBuyingItemIndex, OnPurchaseGift);
        }
        else
        {
            ShowNoticePopup("테이블 에러");
        }
    }
    //----------------------- 선물 end-----------
    public GameObject buyingIAPFailPopupPanelObj;
    public UILabel iapPopupLabel;

    /// <summary>
    /// The IAP popup carries every store purchase outcome, success or failure, as plain text.
    /// </summary>
    private void OpenBuyIAPFailPanel(string text)
    {
        iapPopupLabel.text = text;
        buyingIAPFailPopupPanelObj.SetActive(true);
    }

    private void ClickBuyIAPFailOKButton()
    {
        buyingIAPFailPopupPanelObj.SetActive(false);
    }

    #region===== ShopScene Wait Processing ==========
    bool shopListWaiting = false;
    /// <summary>
    /// Only DoWait(true) starts a coroutine. DoWait(false) just clears the flag, and the running
    /// coroutine then hides the waiting panel on its next frame.
    /// </summary>
    public void DoWait(bool bWait)
    {
        shopListWaiting = bWait;
        if ( shopListWaiting == true )
        {
            SetWaiting( true );
            StartCoroutine( ShopListWaiting() );
        }
    }
    #endregion

    /// <summary>
    /// IsSelectable returns false while the friend list, gift confirmation, real-cash or charge
    /// confirmation panel is open, and true otherwise.
    /// </summary>
    public bool IsSelectable()
    {
        if ( !giftFriendPanel.activeSelf
            && !giftAskPanel.activeSelf
            && !chargeRealCashPanel.activeSelf
            && !chargeAskingPanel.activeSelf )
        {
            return true;
        }

        return false;
    }

    public enum ShopExitType
    {
        HERE = 0,
        PREVSCENE,
        TEAMMANAGING,
        HOME,
    }

    /// <summary>
    /// ExitShopProcess stores the exit type, and Exit reads it after the optional lock save
    /// answers. Only HOME and PREVSCENE lead to navigation there.
    /// </summary>
    ShopExitType ExitType;

	#region NEW_UI
	public PlayerItemGrade panel_playerItemGrade;
    public UILabel label_playerItemGrade;

	public PlayerItemGrade buyItemPanel_playerItemGrade;

	public GameObject generalItemBuying;

	public GameObject playerPackGrade;
	#endregion

	public UISprite classificationPlayerPackItemBack;
    
    /// <summary>
    /// SetPlayerItemGrade forwards the index to the grade filter panel shown on the Player_Pack
    /// tab.
    /// </summary>
    public void SetPlayerItemGrade(int index)
    {
        panel_playerItemGrade.SetGrade(index);
    }

    /// <summary>
    /// The grade widget in the buy panel is shown only for the viewtype hundreds groups listed, and
    /// is then filled from the selected entry's shop index. Any other group hides it.
    /// </summary>
    public void classifyPlayerPack()
    {
        bool isPlayerItem = true;

		GameManager.Shop shopItemClassify = GameManager.Instance.GetShopTable(GameManager.Instance.nShopSelected_ItemIndex);
		int viewCode = shopItemClassify.viewtype / 100;
   
        switch (viewCode)
        {
            case 160:
            case 161:
            case 162:
            case 163:
            case 164:
            case 100:
            case 101:
            case 102:
            case 103:
            case 121:
                isPlayerItem = true;
                break;
            default:
                isPlayerItem = false;
                break;
        }

        if (isPlayerItem)
        {
            buyItemPanel_playerItemGrade.ClearGrade();
            buyItemPanel_playerItemGrade.SetGrade(shopItemClassify.index, true);
            buyItemPanel_playerItemGrade.gameObject.SetActive(true);
        }
        else
        {
            buyItemPanel_playerItemGrade.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ExitShopProcess saves card locks when there are any. The locked ids are sent to the server
    /// with Exit as the callback and added to TeamManagingLockList at once. With no locks, Exit
    /// runs directly with success.
    /// </summary>
    public void ExitShopProcess( ShopExitType type )
    {
        ExitType = type;

        if ( CardLockList.Count > 0 )
        {
            // The debug text lists each locked id with a player's target name or a manager's name.
            // Ids that match neither are left out.
            string DebugMessege = string.Empty;
            foreach ( long Id in CardLockList )
            {
                GameManager.PlayerInfo pPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo( Id );
                if ( pPlayerInfo != null )
                {
                    DebugMessege += Id + ":" + pPlayerInfo.tableOriginCardInfo.targetName + "\n";
                    continue;
                }
                GameManager.ManagerInfo pManagerInfo = GameManager.Instance.GetMyManagerCardInfo( Id );
                if ( pManagerInfo != null )
                {
                    DebugMessege += Id + ":" + pManagerInfo.tableOriginCardInfo.name + "\n";
                    continue;
                }
            }
            Debug.Log( DebugMessege );
            List<long> unlockList = new List<long>();
            NetManager.Instance.SavePlayerCardLockRequest( new NetManager.CallBackFunc( Exit ), CardLockList, unlockList );
            GameManager.Instance.TeamManagingLockList.AddRange( CardLockList );
        }
        else
        {
            Exit( true, -1 );
        }
    }

    /// <summary>
    /// Exit runs only on success. It copies the known locked ids into TeamManagingLockList and then
    /// goes home or back through the top bar, according to the stored exit type.
    /// </summary>
    void Exit( bool bSuccess, int resultValue )
    {
        if ( bSuccess )
        {
            SaveChangeLastPlayerCardLockList();

            if ( ExitType == ShopExitType.HOME )
            {
                if ( topBarMenu != null )
                {
                    TopBarMenu topBarMenu_Script = topBarMenu.GetComponent<TopBarMenu>();
                    if ( topBarMenu_Script != null )
                    {
                        topBarMenu_Script.CompleteCardSlotChangeData_GoToHome();
                    }
                }
            }
            else if ( ExitType == ShopExitType.PREVSCENE )
            {
                if ( topBarMenu != null )
                {
                    TopBarMenu topBarMenu_Script = topBarMenu.GetComponent<TopBarMenu>();
                    if ( topBarMenu_Script != null )
                    {
                        topBarMenu_Script.GoToPrevScene();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ids found as a player or manager are added to TeamManagingLockList, and ids found as neither
    /// are only logged. Together with the AddRange in ExitShopProcess, a locked id can appear in
    /// that list twice.
    /// </summary>
    void SaveChangeLastPlayerCardLockList()
    {
        string logMsg = "잠김" + "\r\n";
        foreach ( long Id in CardLockList )
        {
            GameManager.PlayerInfo pPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo( Id );
            if ( pPlayerInfo != null )
            {
                GameManager.Instance.TeamManagingLockList.Add( Id );
                logMsg += Id + "," + pPlayerInfo.tableOriginCardInfo.targetName + "\r\n";
                continue;
            }
            GameManager.ManagerInfo pManagerInfo = GameManager.Instance.GetMyManagerCardInfo( Id );
            if ( pManagerInfo != null )
            {
                GameManager.Instance.TeamManagingLockList.Add( Id );
                logMsg += Id + "," + pManagerInfo.tableOriginCardInfo.name + "\r\n";
                continue;
            }
            logMsg += Id + "," + "없는 선수" + "\r\n";
        }
        Debug.Log( logMsg );
    }

    /// <summary>
    /// The id is appended without a duplicate check.
    /// </summary>
    public void SetCardLock( long id )
    {
        CardLockList.Add( id );
    }

    public void ReleaseCardLock( long id )
    {
        // Only the first matching id is removed. The loop breaks right after Remove, because going
        // on with a foreach over a changed List throws.
        foreach ( long unlockId in CardLockList )
        {
            if ( id == unlockId )
            {
                CardLockList.Remove( id );
                break;
            }
        }
    }

    public bool IsCardLock( long id )
    {
        foreach ( long Id in CardLockList )
        {
            if ( id == Id )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 정액제 
    /// </summary>
    public GameObject fixedChargePanel;

    public UILabel fixedChargeExplanation1;
    public UILabel fixedChargeExplanation2;
    public UILabel fixedChargePriceValue;
    public UISprite fixedChargePriceIcon;
    public UISprite fixedChargePriceBG;
    public GameObject fixedChargeBtnBuy;
    public GameObject fixedChargeBtnCancel;
    public GameObject fixedChargeBtnOK;

    /// <summary>
    /// OpenFixedChargeBuyPanel fills the fixed-charge panel for shop index 170 or 171. If that plan
    /// is already active, it shows the days left with only an OK button. Otherwise it shows the
    /// price with Buy and Cancel buttons and marks the charge as real cash, so confirming goes to
    /// the store. Other indices do nothing.
    /// </summary>
    private void OpenFixedChargeBuyPanel( GameManager.Shop selectItem )
    {
        if ( selectItem.index == 170 )
        {
            fixedChargePanel.SetActive( true );
            if(GameManager.Instance.fixedChargeCash == true )
            {
                System.DateTime today   = GameManager.Instance.GetDateTimeNow();
                // The days left count only calendar dates, plus one. If the end date is today the
                // panel shows 1, and if it is two days away it shows 3.
                System.TimeSpan dueDay  = GameManager.Instance.fixedChargeEndDateCash.Date.Subtract( today.Date );
                Debug.Log("이미 차구볼 정액제 적용중");
                fixedChargeExplanation1.text    = GameManager.Instance.GetLocalizationSystemTxt( 1747 );
                fixedChargeExplanation2.text    = string.Format(GameManager.Instance.GetLocalizationSystemTxt( 1748 ),( dueDay.Days + 1 ) );
                fixedChargePriceValue.gameObject.SetActive( false );
                fixedChargePriceIcon.gameObject.SetActive( false );
                fixedChargePriceBG.gameObject.SetActive( false );
                fixedChargeBtnBuy.SetActive( false );
                fixedChargeBtnCancel.SetActive( false );
                fixedChargeBtnOK.SetActive( true );
            }
            else
            {
                bRealCash = true;
                fixedChargeExplanation1.text    = GameManager.Instance.GetLocalizationSystemTxt( 1749 );
                fixedChargeExplanation2.text    = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1750 ), GameManager.Instance.GetStringTableText(1366) );
                fixedChargePriceValue.gameObject.SetActive( true );
                fixedChargePriceIcon.gameObject.SetActive( true );
                // defaultPriceString is shown when present. Otherwise iosPrice is turned into the
                // price text.
                if ( selectItem.defaultPriceString == null )
                {
                    fixedChargePriceValue.text      = selectItem.iosPrice.ToString( );
                }
                else
                {
                    fixedChargePriceValue.text      = selectItem.defaultPriceString;
                }
                fixedChargePriceIcon.spriteName = "popup_icon_dollor_001";
                fixedChargePriceBG.gameObject.SetActive( true );
                fixedChargeBtnBuy.SetActive( true );
                fixedChargeBtnCancel.SetActive( true );
                fixedChargeBtnOK.SetActive( false );
            }
        }
        else if(selectItem.index == 171)
        {
            fixedChargePanel.SetActive( true );
            if ( GameManager.Instance.fixedChargeGold == true )
            {
                System.DateTime today   = GameManager.Instance.GetDateTimeNow();
                System.TimeSpan dueDay  = GameManager.Instance.fixedChargeEndDateGold.Date.Subtract( today.Date );
                Debug.Log( "이미 골드 정액제 적용중" );
                fixedChargeExplanation1.text    = GameManager.Instance.GetLocalizationSystemTxt( 1747 );
                fixedChargeExplanation2.text    = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1748 ), ( dueDay.Days + 1 ) );
                fixedChargePriceValue.gameObject.SetActive( false );
                fixedChargePriceIcon.gameObject.SetActive( false );
                fixedChargePriceBG.gameObject.SetActive( false );
                fixedChargeBtnBuy.SetActive( false );
                fixedChargeBtnCancel.SetActive( false );
                fixedChargeBtnOK.SetActive( true );
            }
            else
            {
                bRealCash = true;
                fixedChargeExplanation1.text    = GameManager.Instance.GetLocalizationSystemTxt( 1751 );
                fixedChargeExplanation2.text    = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1752 ), GameManager.Instance.GetStringTableText(1367) );
                fixedChargePriceValue.gameObject.SetActive( true );
                fixedChargePriceIcon.gameObject.SetActive( true );
                if ( selectItem.defaultPriceString == null )
                {
                    fixedChargePriceValue.text = selectItem.iosPrice.ToString();
                }
                else
                {
                    fixedChargePriceValue.text = selectItem.defaultPriceString;
                }
                fixedChargePriceIcon.spriteName = "popup_icon_dollor_001";
                fixedChargePriceBG.gameObject.SetActive( true );
                fixedChargeBtnBuy.SetActive( true );
                fixedChargeBtnCancel.SetActive( true );
                fixedChargeBtnOK.SetActive( false );
            }
        }
    }

    private void FixedChargeClose()
    {
        fixedChargePanel.SetActive( false );
    }

    //---------마일리지샵 관련 -------------    

    // 마일리지  보유 갯수 라벨
    public UILabel label_Mileage;

    /// <summary>
    /// 마일리지 부족 처리 
    /// </summary>
    public GameObject mileageLackPanel;

    public void onClick_MileageLack()
    {
        mileageLackPanel.SetActive( false );
    }

    /// <summary>
    /// Mileage shortfalls from BuyingItem open this panel with sound 1000.
    /// </summary>
    public void ShowMileageLackPopup()
    {
        mileageLackPanel.SetActive( true );
        SoundManager.Instance.PlaySound( 1000 );
    }

    public void onClick_VIPgrade()
    {
        VIPmileageInfoRequest(1);
    }
   
    /// <summary>
    /// The detail value goes with the request, and a successful answer opens the VIP information
    /// popup through VIPmileageInfo_FromNet.
    /// </summary>
    public void VIPmileageInfoRequest(int detail)
    {            
        NetManager.Instance.VIPmileageInfoRequest(new NetManager.CallBackFunc(VIPmileageInfo_FromNet), detail);
        Debug.Log(" vip 마일리지 정보 요청  ");
    }

    public void VIPmileageInfo_FromNet(bool bSuccess, int resultValue)
    {
        if (bSuccess)           // VIP 팝업 띄우기
        {
            VIPinformationPopup popupPanel = VIP_InfomationPopupObject.GetComponent<VIPinformationPopup>();
            popupPanel.Open(0);
            Debug.Log("vip 정보 수신 완료");
        }
        else
        {
            Debug.Log("vip 마일리지 error");
        }
    }

	//------- luckyBox ----
    public void onClick_LuckyBox()
    {
        // The lucky box button forwards to OpenLuckyBoxPanel.
        OpenLuckyBoxPanel();
    }

    public void OpenLuckyBoxPanel()
    {
    }

    /// <summary>
    /// On success update_LuckyBoxFree runs. Neither outcome lowers the waiting panel raised for
    /// this request in Start.
    /// </summary>
    public void LuckyBoxInfoResult_fromNet(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            update_LuckyBoxFree();

            Debug.Log("LuckyBoxInfo_Result - 수신 성공");
        }
        else
        {
            Debug.Log("LuckyBoxInfo_Result - 수신 실패");
        }
    }

    public void update_LuckyBoxFree()
    {

    }

    /// <summary>
    /// Escape returns to the choice screen when the shop was entered normally. After a direct jump
    /// into a tab it leaves the scene through onClick_Exit.
    /// </summary>
    void PrevGoShop_ByEscape()
    {
        if ( GameManager.Instance.nGoShopDirect == GameManager.Shop_Item_Type.Max_Tab )
        {
            InitPanel();
        }
        else 
        {
            onClick_Exit();
        }
    }

	/// <summary>
	/// onClick_GiftAskSend sets this from the gift entry's count, and OnPurchaseGift reads it to
	/// word the success message.
	/// </summary>
	int giftPurchaseCount = 0;
}
