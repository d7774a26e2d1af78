/*
 * Displays one boost item slot. SetBoostItem fills its icon, price and payment icon, and stores
 * the values that onClick later hands to the owner's delegate. A slot flagged as random never
 * shows its own check mark and always reports true, while a normal slot toggles bSelected on each
 * click. ShowJustBoostItem switches between an icon-only layout and one that also shows the price
 * and payment icon.
 */
using UnityEngine;
using ChaGuPacketLib.PktStruct;

public class SingleLeagueBoostItem : MonoBehaviour {

    /// <summary>
    /// The callback receives the slot index, the new selection state, the price, the payment type,
    /// the item code and the slot itself.
    /// </summary>
    public delegate void ClickItemDelegate(int  index, bool bSelect, int itemPrice, int itemPayType, int itemCode, SingleLeagueBoostItem boostItemComp);

    private bool bRandBoostItem = false;

    /// <summary>
    /// Stays -1 until SetBoostItem stores the slot index.
    /// </summary>
    private int nIndex = -1;
    private int nItemIndex;
    private int nPayType;
    private int nPrice = 0;

    public UISprite spr_Background;
    public UISprite spr_BoostItem;
    public UISprite spr_BoostItemSelected;
    public UISprite spr_BoostItemPayType;
    public UILabel label_ItemPrice;

    public bool bSelected = false;

    public ClickItemDelegate del = null;

    public int GetItemIndex() 
    {
        return nItemIndex;
    }

    public int GetPayType() 
    {
        return nPayType;
    }

    public int GetPrice() 
    {
        return nPrice;
    }

    public void Init()
    {
        spr_BoostItemSelected.gameObject.SetActive(false);
    }

    public void SetBoostItem(int index,int itemIndex, string spritename, int price, int payType, int count, bool selected, bool bRandBoost, ClickItemDelegate _del = null)
    {
        Debug.Log(index + " : " + spritename + " : " + price + " : " + count);

        // An item code of 0 hides the slot and returns before any field is set, so values from an
        // earlier call remain.
        if( itemIndex == 0)
        {
            this.gameObject.SetActive(false);
            return;
        }

        this.nIndex = index;
        this.nItemIndex = itemIndex;
        this.nPayType = payType;
        this.bRandBoostItem = bRandBoost;
        this.nPrice = price;
        this.del = _del;
        // bSelected is always reset here. The selected argument only drives the check mark further
        // down, and that later SetActive overrides this ShowCheck call, so the mark can be visible
        // while bSelected is false.
        this.bSelected = false;

        this.ShowCheck(bSelected);

        if (spr_BoostItem)
        {
            spr_BoostItem.spriteName = string.Format("{0}", spritename);
        }
        if (label_ItemPrice)
        {
            label_ItemPrice.text = string.Format("{0}", price);
        }

        if (spr_BoostItemSelected)
        {
            spr_BoostItemSelected.gameObject.SetActive(selected);
        }

        if (spr_BoostItemPayType)
        {
            // Only CASH gets its own icon. GOLD, CP, RP and any other value show the gold icon.
            switch ((PURCHASE_MONEY_TYPE)payType)
            {
                case PURCHASE_MONEY_TYPE.GOLD:
                    spr_BoostItemPayType.spriteName = string.Format("{0}", "money_gold");
                    break;
                case PURCHASE_MONEY_TYPE.CASH:
                    spr_BoostItemPayType.spriteName = string.Format("{0}", "chaguball_Icon");
                    break;
                case PURCHASE_MONEY_TYPE.CP:
                case PURCHASE_MONEY_TYPE.RP:
                default:
                    spr_BoostItemPayType.spriteName = string.Format("{0}", "money_gold");
                    break;
            }
        }
    }

    public void ShowJustBoostItem(bool bJustItem)
    {
        // The icon-only layout uses the random slot frame raised 11 units and hides the price and
        // payment icon. The other branch restores the normal frame at the origin and shows both.
        if(bJustItem)
        {
            if (spr_Background)
            {
                spr_Background.spriteName = string.Format("{0}", "main_right_Itemslot_Random");
                spr_Background.transform.localScale = new Vector3(120.0f, 120.0f, 1.0f);
                spr_Background.MakePixelPerfect();
                spr_Background.transform.localPosition = new Vector3(0.0f, 11.0f, 0.0f);
                spr_Background.gameObject.SetActive(true);
            }

            if (spr_BoostItem)
            {
                spr_BoostItem.gameObject.SetActive(true);
            }

            if (label_ItemPrice)
            {
                label_ItemPrice.gameObject.SetActive(false);
            }

            if (spr_BoostItemPayType)
            {
                spr_BoostItemPayType.gameObject.SetActive(false);
            }

        }
        else
        {
            if (spr_Background)
            {
                spr_Background.spriteName = string.Format("{0}", "main_right_Itemslot");
                spr_Background.transform.localScale = new Vector3(118.0f, 146.0f, 1.0f);
                spr_Background.MakePixelPerfect();
                spr_Background.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                spr_Background.gameObject.SetActive(true);
            }

            if (spr_BoostItem)
            {
                spr_BoostItem.gameObject.SetActive(true);
            }

            if (label_ItemPrice)
            {
                label_ItemPrice.gameObject.SetActive(true);
            }

            if (spr_BoostItemPayType)
            {
                spr_BoostItemPayType.gameObject.SetActive(true);
            }
        }
    }

    public void ShowCheck(bool bShow)
    {
        // Does nothing for random slots, so their mark is never changed here.
        if( bRandBoostItem == false && spr_BoostItemSelected)
            spr_BoostItemSelected.gameObject.SetActive(bShow);
    }

    public void onClick()
    {
        if(bRandBoostItem == false)
        {
            // Each click on a normal slot flips the state and reports the new value.
            bSelected = !bSelected;
            if (del != null)
                del(nIndex, bSelected, nPrice, nPayType, nItemIndex, this);

        }
        else
        {
            // 랜덤 아이템의 경우 실제로는 선택되는 것이 아닌, 선택유무만 알리고 다른 컴포넌트에 처리를 맡기기 위함
            bSelected = true;
            if (del != null)
                del(nIndex, bSelected, nPrice, nPayType, nItemIndex, this);

        }
    }

    // 선택된 아이템 목록을 구성 할 때 해당 아이템이 선택됨을 표시합니다.
    public void SetSelectValue(bool bSet)
    {
        bSelected = bSet;
        this.ShowCheck(bSelected);
    }
}
