/*
 * Runs a purchase popup for one item. Open lists the open shop entries that sell the item in fixed
 * UI rows, the onClick_Select handlers mark one row, and onClick_BuyItemOK checks the matching
 * balance and the free item slots before it sends the purchase. BuyItemShopIndex maps each row to
 * its shop key and SelectCount holds the chosen row, so Open must run before any button handler. A
 * regular purchase goes to NetManager and comes back in NetBuyItemResult_fromNet, which refreshes
 * the popup recorded in OpenPopupType. Shop index 169 goes to RavenManager instead and returns
 * through OnPurchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyShopItem : MonoBehaviour
{
	/// <summary>
	/// Row roots, indexed by the same row number as Label_Count, Label_Price, Spr_Selected and
	/// Spr_PayType.
	/// </summary>
	public GameObject[]	BuyingItemList;
	/// <summary>
	/// Created on the first Open, then reused as a child of this popup.
	/// </summary>
	ItemCardBase		ItemCard;
	public UILabel[]	Label_Count;
	public UILabel[]	Label_Price;
	public UISprite[]	Spr_Selected;
	public UISprite[]	Spr_PayType;

    /// <summary>
    /// Item code passed to Open, later handed to OpenShowResult after a successful server purchase.
    /// </summary>
    int BuyItemIndex = 0;

	/// <summary>
	/// Shop-table key for each row, filled by Open; rows with no entry hold 0.
	/// </summary>
	int[]				BuyItemShopIndex;
	/// <summary>
	/// Chosen row from 0 to 3, or -1 when nothing is selected.
	/// </summary>
	int					SelectCount = -1;
    /// <summary>
    /// Kind of popup that opened this one; after a successful purchase it decides which screen gets
    /// refreshed.
    /// </summary>
    TeamManagingMain.PopupType OpenPopupType;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
    }

    public void Open(int itemindex, TeamManagingMain.PopupType popupType)
    {
        // A NONE popup type only hides the popup and builds nothing.
        switch (popupType)
        {
            case TeamManagingMain.PopupType.NONE:
                gameObject.SetActive(false);
                return;
            default:
                break;
        }

        if (ItemCard == null)
        {
            GameObject newCard = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            newCard = Instantiate(newCard) as GameObject;
            ItemCard = newCard.GetComponent<ItemCardBase>();
            ItemCard.transform.parent = gameObject.transform;
            ItemCard.transform.localPosition = new Vector3(-233, 89, -50);
            ItemCard.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
            ItemCard.transform.localRotation = Quaternion.identity;
        }

		// The row map is rebuilt on every Open, so keys from an earlier item never carry over.
		BuyItemShopIndex = new int[4];

        OpenPopupType = popupType;

		BuyItemIndex		= itemindex;
		// The card shows the item together with the player's total held count.
		ItemCard.MakeCard( itemindex, TeamManagingMain.Instance.GetItemTotalCount( itemindex));

		int		cnt = 0;
		// Rows fill in the order shopMap enumerates, and entries for other items or with view type
		// CLOSE are skipped. For example, if two entries sell this item and one is closed, one row
		// is filled and cnt ends at 1.
		foreach (KeyValuePair< int, object> pair in GameManager.Instance.shopMap)
		{
			GameManager.Shop	shopinfo = pair.Value as GameManager.Shop;
			if (shopinfo.itemIndex == itemindex && shopinfo.viewtype != GameManager.Shop.VIEW_TYPE.CLOSE )
			{
				BuyItemShopIndex[cnt] = pair.Key;
				BuyingItemList[cnt].gameObject.SetActive(true);

				Label_Count[cnt].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(TEXT.BUYITEM_COUNT), shopinfo.showCount);
				Label_Price[cnt].text = shopinfo.price.ToString();

				// The pay-type icon comes from the entry returned by GetShopTable for the same
				// key, not from the enumerated value.
				GameManager.Shop	shop = GameManager.Instance.GetShopTable(pair.Key);
				
				switch( shop.payType)
				{
				case GameManager.Shop.PAY_TYPE.GOLD:
					Spr_PayType[cnt].spriteName ="popup_icon_gold_001";
					break;
				case GameManager.Shop.PAY_TYPE.CHAGUBALL:
					Spr_PayType[cnt].spriteName ="Popup_icon_ball_001";
					break;
				default:
					// Pay types other than GOLD and CHAGUBALL clear the icon.
					Spr_PayType[cnt].spriteName = string.Empty;
					break;
				}
				
				++cnt;
			}
		}

		// Rows after the last match are hidden and their keys are zeroed; with cnt at 1, rows 1 to
		// 3 are hidden.
		for ( int i = cnt; i < 4; i++)
		{
			BuyingItemList[ i].gameObject.SetActive(false);
            BuyItemShopIndex[i] = 0;
		}

		// Every Open starts with no row selected.
		ClearSelect();
    }

	/// <summary>
	/// Hides all four selection markers and resets SelectCount to -1. Each select handler calls it
	/// first, so only one marker shows at a time.
	/// </summary>
	void ClearSelect()
	{
		Spr_Selected[0].gameObject.SetActive( false);
		Spr_Selected[1].gameObject.SetActive( false);
		Spr_Selected[2].gameObject.SetActive( false);
		Spr_Selected[3].gameObject.SetActive( false);

		SelectCount = -1;
	}

    void onClick_Select1()
    {
		ClearSelect();

		SelectCount = 0;
		Spr_Selected[ SelectCount].gameObject.SetActive( true);
    }

	void onClick_Select2()
    {
		ClearSelect();

		SelectCount = 1;
		Spr_Selected[ SelectCount].gameObject.SetActive( true);
    }

	void onClick_Select3()
    {
		ClearSelect();

		SelectCount = 2;
		Spr_Selected[ SelectCount].gameObject.SetActive( true);
    }

	void onClick_Select4()
    {
		ClearSelect();

		SelectCount = 3;
		Spr_Selected[ SelectCount].gameObject.SetActive( true);
    }

    void onClick_BuyItemCancel()
    {
        this.gameObject.SetActive(false);
    }

    void onClick_BuyItemOK()
    {
		// With no chosen row there is no shop key to buy, so the OK press is ignored.
		if ( SelectCount < 0)
        {
            return;
        }

		GameManager.Shop	shop = GameManager.Instance.GetShopTable( BuyItemShopIndex[ SelectCount]);


        if (shop.index == 169)
        {
        }
        else
        {
            // The price is compared with the balance that matches the pay type, and a shortfall
            // stops the purchase. GOLD opens the gold charge popup. CHAGUBALL opens the scarcity
            // warning with the missing amount: a price of 100 against a balance of 30 passes 70.
            // SOCIAL_POINT and MILEAGE just return, and SYSTEM_GIFT and other types are not
            // checked.
            switch (shop.payType)
            {
                case GameManager.Shop.PAY_TYPE.GOLD:
                    if (shop.price > GameManager.Instance.myGold.v)
                    {
                        TeamManagingMain.Instance.ChargeGoldPopupScript.OpenPopup();
                        return;
                    }
                    break;
                case GameManager.Shop.PAY_TYPE.CHAGUBALL:
                    {
                        if (shop.price > GameManager.Instance.myCash.v)
                        {
                            int val = (int)shop.price - GameManager.Instance.myCash.v;
                            GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.CHAGUBALL, val);
                            return;
                        }
                        break;
                    }
                case GameManager.Shop.PAY_TYPE.SOCIAL_POINT:
                    if (shop.price > GameManager.Instance.mySocialCount.v)
                    {
                        return;
                    }
                    break;
                case GameManager.Shop.PAY_TYPE.MILEAGE:
                    if (shop.price > GameManager.Instance.VIPmileage.v)
                    {
                        return;
                    }
                    break;
                case GameManager.Shop.PAY_TYPE.SYSTEM_GIFT:
                    break;
                default:
                    break;
            }
        }

		// If the new count would need more item slots than allowed, the purchase stops. Below 200
		// slots, the slot extension popup opens and this popup closes. At 200 or more, a warning
		// is shown and this popup stays open.
		if ( !CheckItemCount( shop.itemIndex, shop.showCount))
		{
			if ( GameManager.Instance.myLimitItemSlot.v < 200)
			{
				// 슬롯 늘리기 창 띄우기.
				TeamManagingMain.Instance.OpenUseItemPopup(true);
				TeamManagingMain.Instance.UseItemPopupScript.OpenItemSlotExtend();
				this.gameObject.SetActive(false);
			}
			else
			{
				string temp_text = string.Format("{0}", GameManager.Instance.GetLocalizationSystemTxt(TEXT.ALARM_1643));
				TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty, temp_text, string.Empty, string.Empty, 1, null, null);
			}

			return;
		}

        // The chosen shop key is stored on GameManager before the request. OnPurchase reads it
        // back, and a successful server result resets it to -1.
        GameManager.Instance.nShopSelected_RealBuyingItemIndex = BuyItemShopIndex[ SelectCount];

        // Shop index 169 buys through RavenManager with its product_id and giftFriendID, but only
        // when product_id is not "none". Other entries use NetManager's buy request and enter the
        // WebReqBuyItem wait state, which the result callback ends.
        if (shop.index == 169)
        {
            if (shop.product_id != "none")
            {
                Debug.Log("----------onClick_ChargeOK()----------");

                RavenManager.Instance.BuyItem(shop.product_id, GameManager.Instance.giftFriendID, GameManager.Instance.nShopSelected_RealBuyingItemIndex, OnPurchase);
            }
        }
        else
        {
            NetManager.Instance.BuyItemRequest(NetBuyItemResult_fromNet, BuyItemShopIndex[ SelectCount], 0);   // 기본 지불 타입으로 지불
            TeamManagingMain.Instance.WaitServerRecv("WebReqBuyItem");
        }
        // The popup closes right after sending. SelectCount and BuyItemShopIndex keep their values
        // for the result callback.
        this.gameObject.SetActive(false);
    }

	/// <summary>
	/// Returns whether buying addCount more of itemCode fits in the item slots. Item code 700003
	/// always passes. Otherwise the slots needed before and after the purchase are each found by
	/// dividing the count by ItemInfo.eCOUNT.MAX and rounding up, and the difference is added to
	/// the non-fixed card count.
	/// </summary>
	bool CheckItemCount( int itemCode, int addCount)
	{
		// 카구볼은 예외
		if ( itemCode == 700003)
		{
			return true;
		}

		int	nOldNeedSlot = 0;
		int nNewNeedSlot = 0;

		int nCnt = GameManager.Instance.GetMyItemTotalRemainCount( itemCode);
		// A count of -1 sets nOldNeedSlot but skips the limit comparison, so the method returns
		// true.
		if ( nCnt == -1)	// 없는 아이템일이 없는 경우.
		{
			nOldNeedSlot = 1;
		}
		else
		{
			// If MAX were 10, holding 15 needs 2 slots. Buying 10 more makes 25, which needs 3, so
			// nNewSlot is 1.
			nOldNeedSlot = nCnt / ((int) ItemInfo.eCOUNT.MAX);
			if ( ( nCnt % ((int) ItemInfo.eCOUNT.MAX)) > 0)
			{
				nOldNeedSlot = nOldNeedSlot + 1;
			}

			nCnt += addCount;
			nNewNeedSlot = nCnt / ((int) ItemInfo.eCOUNT.MAX);
			if ( ( nCnt % ((int) ItemInfo.eCOUNT.MAX)) > 0)
			{
				nNewNeedSlot = nNewNeedSlot + 1;
			}

			int	nNewSlot = nNewNeedSlot - nOldNeedSlot; // 추가되는 슬롯 숫자.

			Debug.Log( "befor : " + nOldNeedSlot + "," + "after : " + nNewNeedSlot);

			// Cards in myFixedItemCardList are subtracted, so they do not count against
			// myLimitItemSlot.
			if ( ( GameManager.Instance.myAllItemCardList.Count - GameManager.Instance.myFixedItemCardList.Count + nNewSlot) > GameManager.Instance.myLimitItemSlot.v)
			{
				return false;
			}
		}		

		return true;
	}

    /// <summary>
    /// Opens the shop directly on the ChaguBall item type.
    /// </summary>
    void ClickCashChargeOkButton()
    {
        GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.ChaguBall;
        GameManager.Instance.EnterShop();
    }

    /// <summary>
    /// Turns off useCallback and detaches both callbacks on the cash charge popup before closing
    /// it.
    /// </summary>
    void ClickCashChargeCancelButton()
    {
        TeamManagingMain.Instance.CargeCashPopupScript.useCallback = false;
        TeamManagingMain.Instance.CargeCashPopupScript.onClickCharge = null;
        TeamManagingMain.Instance.CargeCashPopupScript.onClickCancel = null;
        TeamManagingMain.Instance.CargeCashPopupScript.ClosePopup();
    }

    /// <summary>
    /// Failure ends the waiting state and leaves the selection untouched.
    /// </summary>
    private void NetBuyItemResult_fromNet(bool success, int resultValue)
    {
        if (success == true)
        {
            // On success the stored shop key is cleared and the WebReqBuyItem wait ends before any
            // screen is refreshed.
            GameManager.Instance.nShopSelected_RealBuyingItemIndex = -1;

            TeamManagingMain.Instance.CompleteServerRecv("WebReqBuyItem");

			GameManager.Shop	shop = GameManager.Instance.GetShopTable( BuyItemShopIndex[ SelectCount]);

			// Each popup type reopens or refreshes the screen that asked for the item, and most
			// also update the top bar. LEADERSHIPDEV, LEVELUPPRICESALE, POTENTIALDEV and
			// POTENTIALINIT do nothing, and COMBINEPRESERVE skips the top bar.
			switch ( OpenPopupType)
			{
			case TeamManagingMain.PopupType.REDISTRIBUTEABILITY:
				TeamManagingMain.Instance.UseItemPopupScript.OpenRedistributeAbility( 0);
                TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
				break;
			case TeamManagingMain.PopupType.CONDITIONRECOVERY:
                TeamManagingMain.Instance.UseItemSelectPopupScript.UpdateConditionRecoveryUseCount();
                TeamManagingMain.Instance.UseItemSelectPopupScript.ClearSelection();
                TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
				break;
			case TeamManagingMain.PopupType.COMBINELUCKY:
                TeamManagingMain.Instance.UseItemPopupScript.OpenCombineLucky();
                TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
				break;
			case TeamManagingMain.PopupType.COMBINEPRESERVE:
				TeamManagingMain.Instance.UseItemSelectPopupScript.OpenCombinePreserveUse(null);
				TeamManagingMain.Instance.UseItemSelectPopupScript.SetSelectItem();
				break;
			case TeamManagingMain.PopupType.LEADERSHIPDEV:
				break;
			case TeamManagingMain.PopupType.LEVELUPLUCKY:
                TeamManagingMain.Instance.UseItemPopupScript.OpenLevelupLucky();
                TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
				break;
			case TeamManagingMain.PopupType.LEVELUPPRICESALE:
				break;
			case TeamManagingMain.PopupType.POTENTIALDEV:
				break;
			case TeamManagingMain.PopupType.POTENTIALINIT:
				break;
			// The extension types close the use item popup and show the result for the item code
			// that was given to Open.
			case TeamManagingMain.PopupType.COST_EXTEND:
				TeamManagingMain.Instance.OpenUseItemPopup(false);
				TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalCost();
                TeamManagingMain.Instance.OpenShowResult(BuyItemIndex);
                TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
				break;
			case TeamManagingMain.PopupType.PLYAER_SLOT_EXTEND:
				TeamManagingMain.Instance.OpenUseItemPopup( false);
				TeamManagingMain.Instance.OpenShowResult(BuyItemIndex);
                TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
				break;
			case TeamManagingMain.PopupType.ITEM_SLOT_EXTEND:
				TeamManagingMain.Instance.OpenUseItemPopup( false);
				TeamManagingMain.Instance.ItemMainScript.UpdateOwnCardCount();
				TeamManagingMain.Instance.OpenShowResult(BuyItemIndex);
                TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
				break;
			case TeamManagingMain.PopupType.INIT_LEVELUP:
                TeamManagingMain.Instance.UseItemPopupScript.Refresh();
                TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
				break;
			}
			
            // With the selection cleared, another OK press needs a new row choice.
            SelectCount = -1;
        }
        else
        {
            TeamManagingMain.Instance.CompleteServerRecv("WebReqBuyItem");
        }
    }

    /// <summary>
    /// Handles only a successful result whose stored shop key is 169: it shows a message panel and
    /// refreshes the condition recovery selection and the top bar. Failures are ignored.
    /// </summary>
    public void OnPurchase(bool bSuccess, int resultValue, string errorMessage)
    {
        if (bSuccess == true)
        {
            if (GameManager.Instance.nShopSelected_RealBuyingItemIndex == 169)
            {
                TeamManagingMain.Instance.OpenBuyIAPFailPanel(string.Format("{0} {1}개를 구입 하였습니다.", "아스타 회복제", 2));

                TeamManagingMain.Instance.UseItemSelectPopupScript.UpdateConditionRecoveryUseCount();
                TeamManagingMain.Instance.UseItemSelectPopupScript.ClearSelection();
                TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
            }
        }
    }
}
