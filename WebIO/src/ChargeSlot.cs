/*
 * Shows a purchase popup for one item and sends the chosen shop entry to the server. Open fills up
 * to four rows from GameManager's shop map with the entries for that item and stores each row's
 * shop key in BuyItemShopIndex. The four select handlers record a row in SelectCount.
 * onClick_BuyItemOK checks the CHAGUBALL balance and the slot ceiling, then calls BuyItemRequest.
 * On success, NetBuyItemResult_fromNet shows the bought card on a result panel through
 * OpenShowResult and refreshes the top bar. Open must run before any selection or confirm, because
 * it sets the shop keys, slot type and item index those steps read.
 */
using UnityEngine;

public class ChargeSlot : MonoBehaviour 
{
    /// <summary>
    /// Row objects, used in parallel with Label_Count, Label_Price, Spr_Selected and Spr_PayType by
    /// row number. ClearSelect and the hide loop in Open reach index 3, so each array needs at
    /// least four entries.
    /// </summary>
    public GameObject[] BuyingItemList;
    /// <summary>
    /// -1 means no row is chosen; 0 to 3 names the chosen row and indexes BuyItemShopIndex.
    /// </summary>
    private int SelectCount = -1;
    /// <summary>
    /// Card at the top of the popup, created from a prefab on the first Open and reused afterwards.
    /// </summary>
    private ItemCardBase ItemCard;
    public UILabel[] Label_Count;
    public UILabel[] Label_Price;
    public UISprite[] Spr_Selected;
    public UISprite[] Spr_PayType;

    /// <summary>
    /// Item index passed to the latest Open, later handed to OpenShowResult by the success
    /// callback.
    /// </summary>
    private int BuyItemIndex;
    /// <summary>
    /// Shop-map key for each of the four rows, in row order; hidden rows hold 0. A new array is
    /// made on every Open.
    /// </summary>
    private int[] BuyItemShopIndex;

    /// <summary>
    /// This and SlotType receive the same argument in Open. The confirm step checks limits with
    /// SlotType, while the server callback picks its branch from OpenSlotType.
    /// </summary>
    private GameManager.SlotType OpenSlotType;
    private GameManager.SlotType SlotType;

    // 우측 패널 추가 변경 사항
    public GameObject ChargePopup;

    /// <summary>
    /// Result panel; OpenShowResult shows it and onClick_BuyingItemShowOK hides it.
    /// </summary>
    public UIPanel buyingItemShowPanel;
    public UILabel label_BuyingItem;
    public UILabel label_Option;
    /// <summary>
    /// If left unassigned, OpenShowResult creates it on first use under buyingItemShowPanel.
    /// </summary>
    public ItemCardBase BuyingItemShowCardObject;

    // 한도 초과 알림 팝업
    private GameObject noticePopup;

    void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void Open(int itemindex, GameManager.SlotType slotType)
    {
        // NONE only hides the popup; the fields from the previous Open stay as they were.
        if (slotType == GameManager.SlotType.NONE)
        {
            ChargePopup.SetActive(false);
            return;
        }
        
        SlotType = slotType;

        // Parenting under ChargePopup makes the card show and hide with the popup.
        if(ItemCard == null)
        {
            GameObject go = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            go = Instantiate(go) as GameObject;
            ItemCard = go.GetComponent<ItemCardBase>();
            ItemCard.transform.parent = ChargePopup.transform;
            ItemCard.transform.localPosition = new Vector3(-233f, 89f, -50f);
            ItemCard.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            ItemCard.transform.localRotation = Quaternion.identity;
        }

        ChargePopup.SetActive(true);
        
        // A fresh array keeps keys from a previous item out of the new list.
        BuyItemShopIndex = new int[4];
        OpenSlotType = slotType;

        BuyItemIndex = itemindex;
        // The card shows the item with the player's owned count, e.g. two stacks of 3 and 5 give
        // 8.
        ItemCard.MakeCard(itemindex, GetItemTotalCount(itemindex));
        int index = 0;

        // Rows follow the dictionary's enumeration order. An entry gets a row only if it sells
        // this item and its viewtype is nonzero.
        foreach (System.Collections.Generic.KeyValuePair<int, object> pair in GameManager.Instance.shopMap)
        {
            GameManager.Shop shopInfo = pair.Value as GameManager.Shop;

            if (shopInfo.itemIndex == itemindex && shopInfo.viewtype != 0)
            {
                BuyItemShopIndex[index] = pair.Key;
                BuyingItemList[index].gameObject.SetActive(true);
                Label_Count[index].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2534), shopInfo.showCount);
                Label_Price[index].text = shopInfo.price.ToString();
                // The pay icon comes from a second lookup by the same key through GetShopTable
                // rather than from shopInfo.
                GameManager.Shop shop = GameManager.Instance.GetShopTable(pair.Key);
                switch(shop.payType)
                {
                    case GameManager.Shop.PAY_TYPE.GOLD:
                        Spr_PayType[index].spriteName = "popup_icon_gold_001";
                        break;
                    case GameManager.Shop.PAY_TYPE.CHAGUBALL:
                        Spr_PayType[index].spriteName = "Popup_icon_ball_001";
                        break;
                    // Pay types other than gold and CHAGUBALL get no icon.
                    default:
                        Spr_PayType[index].spriteName = string.Empty;
                        break;
                }

                ++index;
            }
        }

        // Hides the unused rows: with two matching entries, rows 2 and 3 are hidden and their keys
        // set to 0.
        for(int k = index; k < 4; ++k)
        {
            BuyingItemList[k].gameObject.SetActive(false);
            BuyItemShopIndex[k] = 0;
        }
        
        // Clears any choice from an earlier opening, so OK cannot buy a row that now holds another
        // entry.
        ClearSelect();
    }

    /// <summary>
    /// Sums remainCount over every owned card whose item code matches; returns 0 when none match.
    /// </summary>
    public int GetItemTotalCount(int itemCode)
    {
        int n = 0;
        foreach(GameManager.ItemCardInfo info in GameManager.Instance.myAllItemCardList)
        {
            if (info.itemCard.GetItemCode() == itemCode)
                n += info.remainCount;
        }
        return n;
    }

    /// <summary>
    /// Hides every selection marker and resets SelectCount. The select handlers call this first, so
    /// only one marker is shown.
    /// </summary>
    void ClearSelect()
    {
        Spr_Selected[0].gameObject.SetActive(false);
        Spr_Selected[1].gameObject.SetActive(false);
        Spr_Selected[2].gameObject.SetActive(false);
        Spr_Selected[3].gameObject.SetActive(false);
        SelectCount = -1;
    }

    /// <summary>
    /// Each of the four select handlers marks its own row; the matching shop key is read only on
    /// OK.
    /// </summary>
    void onClick_Select1()
    {
        ClearSelect();
        SelectCount = 0;
        Spr_Selected[SelectCount].gameObject.SetActive(true);
    }
    void onClick_Select2()
    {
        ClearSelect();
        SelectCount = 1;
        Spr_Selected[SelectCount].gameObject.SetActive(true);
    }
    void onClick_Select3()
    {
        ClearSelect();
        SelectCount = 2;
        Spr_Selected[SelectCount].gameObject.SetActive(true);
    }
    void onClick_Select4()
    {
        ClearSelect();
        SelectCount = 3;
        Spr_Selected[SelectCount].gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the popup without clearing SelectCount; the next Open clears it.
    /// </summary>
    void onClick_BuyItemCancel()
    {
        ChargePopup.SetActive(false);
    }

    /// <summary>
    /// Does nothing until a row is chosen.
    /// </summary>
    void onClick_BuyItemOK()
    {
        if (SelectCount < 0)
            return;

        GameManager.Shop shop = GameManager.Instance.GetShopTable(BuyItemShopIndex[SelectCount]);
        switch(shop.payType)
        {
            case GameManager.Shop.PAY_TYPE.CHAGUBALL:
                {
                    // Stops the purchase when the price exceeds the cash balance and passes the
                    // shortfall to the warning popup. For example, a price of 300 with 120 held
                    // opens it with 180. Gold prices are not checked here.
                    if(shop.price > GameManager.Instance.myCash.v)
                    {
                        int chagubal = (int)shop.price - GameManager.Instance.myCash.v;
                        GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.CHAGUBALL, chagubal);
                        return;
                    }
                }
                break;
            case GameManager.Shop.PAY_TYPE.GOLD:

                break;
        }

        // slot_extend 아이템 구매 방지
        if (SlotType == GameManager.SlotType.PLYAER_SLOT_EXTEND)
        {
            // Blocks the purchase when adding 50 slots would pass 200: 150 goes through (exactly
            // 200), while 160 is stopped (210).
            if(GameManager.Instance.myLimitPlayerSlot.v + 50 > 200)
            {
                string str = GameManager.Instance.GetLocalizationSystemTxt(1725);

                // 한도 초과 표시
                // NoticePopup
                // ---------------------------------------------------------
                if (noticePopup == null)
                {
                    // The notice popup is created once, placed under this object's parent at z
                    // -800, and reused by both limit checks.
                    noticePopup = Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/NoticePopupPanel"), Vector3.zero, Quaternion.identity) as GameObject;
                    if (noticePopup != null)
                    {
                        noticePopup.transform.parent = this.gameObject.transform.parent;
                        noticePopup.transform.localPosition = new Vector3(0, 0, -800);
                        noticePopup.transform.localScale = Vector3.one;
                    }
                }

                NoticePopup popup = noticePopup.GetComponent<NoticePopup>();
                popup.OpenPopup(str);
                // ---------------------------------------------------------
                
                Debug.Log(" 선수 구매 한도를 넘어 선다.");
                return;
            }
        }
        else
        {
            // Same 200 ceiling as the player branch, applied to the item slot limit with its own
            // message.
            if (SlotType == GameManager.SlotType.ITEM_SLOT_EXTEND)
            {
                if (GameManager.Instance.myLimitItemSlot.v + 50 > 200)
                {
                    string str = GameManager.Instance.GetLocalizationSystemTxt(1726);

                    // 한도 초과 표시
                    // NoticePopup
                    // ---------------------------------------------------------
                    if (noticePopup == null)
                    {
                        noticePopup = Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/NoticePopupPanel"), Vector3.zero, Quaternion.identity) as GameObject;
                        if (noticePopup != null)
                        {
                            noticePopup.transform.parent = this.gameObject.transform.parent;
                            noticePopup.transform.localPosition = new Vector3(0, 0, -800);
                            noticePopup.transform.localScale = Vector3.one;
                        }
                    }

                    NoticePopup popup = noticePopup.GetComponent<NoticePopup>();
                    popup.OpenPopup(str);
                    // ---------------------------------------------------------

                    Debug.Log("창고를 더이상 늘릴수 없다.");
                    return;
                }
            }
        }

        // Records the pending shop key on GameManager before the request; the success callback
        // resets it to -1.
        GameManager.Instance.nShopSelected_RealBuyingItemIndex = BuyItemShopIndex[SelectCount];
        // The popup closes right after sending rather than waiting for the reply.
        NetManager.Instance.BuyItemRequest(NetBuyItemResult_fromNet, BuyItemShopIndex[SelectCount], 0);
        ChargePopup.SetActive(false);
    }

    // 하나의 아이템으로 등록할 수 있는 카드수는 254장 제한
    bool CheckItemCount(int itemCode, int addCount)
    {
        // Item code 700003 skips the count check and always passes.
        if (itemCode == 700003)
            return true;

        int before = 0;
        int after = 0;
        int equip = GameManager.Instance.GetMyItemTotalRemainCount(itemCode);

        // A result of -1 from GetMyItemTotalRemainCount skips the comparison, so the method
        // returns true.
        if (equip == -1)
        {
            before = 1;
        }
        else
        {
            // Counts stacks of up to 254 by rounding up: 300 owned gives 2, and adding 260 makes
            // 560, which is 3 stacks, so gap is 1.
            before = equip / 254;

            if (equip % 254 > 0)
                ++before;

            equip += addCount;
            after = equip / 254;

            if (equip % 254 > 0)
                ++after;

            int gap = after - before;
            Debug.Log("befor : " + before + ",after : " + after);
            // Fails when the non-fixed cards plus the new stacks would pass the item slot limit,
            // e.g. 98 cards with gap 3 against a limit of 100.
            if ((GameManager.Instance.myAllItemCardList.Count - (GameManager.Instance.myFixedItemCardList.Count)) + gap > GameManager.Instance.myLimitItemSlot.v)
            {
                return false;
            }
        }

        return true;
    }

    void onClick_BuyingItemShowOK()
    {
        buyingItemShowPanel.gameObject.SetActive(false);
    }

    // Buying Result Packet.
    void NetBuyItemResult_fromNet(bool success, int resultValue)
    {
        // On failure nothing is shown, and the popup, already closed by OK, stays closed.
        if (success)
        {
            GameManager.Instance.nShopSelected_RealBuyingItemIndex = -1;

            // Uses SelectCount if it still holds a choice (reopening the popup clears it); it is
            // reset to -1 afterwards.
            GameManager.Shop shopInfo = SelectCount >= 0 ? GameManager.Instance.GetShopTable(BuyItemShopIndex[SelectCount]) : null;

            // Only the two slot-extend types show a result panel and refresh the top bar; other
            // types just reset the pending key and selection.
            switch (OpenSlotType)
            {
                case GameManager.SlotType.PLYAER_SLOT_EXTEND:
                {
                    ChargePopup.SetActive(false);
                    OpenShowResult(BuyItemIndex);
                    GameManager.Instance.topBarMenu.UpdateAll();
                }
                break;
                case GameManager.SlotType.ITEM_SLOT_EXTEND:
                {
                    ChargePopup.SetActive(false);
                    OpenShowResult(BuyItemIndex);
                    GameManager.Instance.topBarMenu.UpdateAll();
                }
                break;
            }

            SelectCount = -1;
        }
    }

    public void OpenShowResult(int itemIndex)
    {
        // Created from the same prefab as the popup card, then named and placed on the result
        // panel the first time a result is shown.
        if (BuyingItemShowCardObject == null)
        {
            GameObject itemCard = Instantiate(Resource.Load<GameObject>("Prefabs/ItemCardBaseObject")) as GameObject;
            itemCard.transform.parent = buyingItemShowPanel.transform;
            itemCard.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            itemCard.transform.localPosition = new Vector3(0f, 52f, 0f);
            itemCard.gameObject.SetActive(true);
            itemCard.name = "BuyingItemShowCardObject";
            BuyingItemShowCardObject = itemCard.GetComponent<ItemCardBase>();
        }

        

        // Each listed item index fills and shows the panel; any other index leaves it hidden. The
        // four cost branches differ only in the value subtracted from myLimitCost.v for the first
        // placeholder: with a limit of 20, 700004 fills 17 and 20.
        if(itemIndex == 700002)
        {
            BuyingItemShowCardObject.MakeCard(itemIndex);
            buyingItemShowPanel.gameObject.SetActive(true);
            label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1711);
            label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1712), GameManager.Instance.myLimitCost.v - 1, GameManager.Instance.myLimitCost.v);
            SoundManager.Instance.PlaySound(1308, 0, 1, false, 0, null);
        }
        else if(itemIndex == 700004)
        {
            BuyingItemShowCardObject.MakeCard(itemIndex);
            buyingItemShowPanel.gameObject.SetActive(true);
            label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1711);
            label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1712), GameManager.Instance.myLimitCost.v - 3, GameManager.Instance.myLimitCost.v);
            SoundManager.Instance.PlaySound(1308, 0, 1, false, 0, null);
        }
        else if(itemIndex == 700005)
        {
            BuyingItemShowCardObject.MakeCard(itemIndex);
            buyingItemShowPanel.gameObject.SetActive(true);
            label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1711);
            label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1712), GameManager.Instance.myLimitCost.v - 5, GameManager.Instance.myLimitCost.v);
            SoundManager.Instance.PlaySound(1308, 0, 1, false, 0, null);
        }
        else if (itemIndex == 700006)
        {
            BuyingItemShowCardObject.MakeCard(itemIndex);
            buyingItemShowPanel.gameObject.SetActive(true);
            label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1711);
            label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1712), GameManager.Instance.myLimitCost.v - 10, GameManager.Instance.myLimitCost.v);
            SoundManager.Instance.PlaySound(1308, 0, 1, false, 0, null);
        }
        else if(itemIndex == 700001)
        {
            // The two slot branches subtract 50 from the current slot limit for the first
            // placeholder and play no sound: with 250 player slots, they fill 200 and 250.
            BuyingItemShowCardObject.MakeCard(itemIndex);
            buyingItemShowPanel.gameObject.SetActive(true);
            label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1713);
            label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1714), GameManager.Instance.myLimitPlayerSlot.v - 50, GameManager.Instance.myLimitPlayerSlot.v);
        }
        else if(itemIndex == 700003)
        {
            BuyingItemShowCardObject.MakeCard(itemIndex);
            buyingItemShowPanel.gameObject.SetActive(true);
            label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1715);
            label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1716), GameManager.Instance.myLimitItemSlot.v - 50, GameManager.Instance.myLimitItemSlot.v);
        }
    }

    public void OnPurchase(bool bSuccess, int resultValue, string errorMessage)
    {
        if (bSuccess)
        {
        }
    }
}
