/*
 * Shows a popup where the player picks one of two configured item codes from their owned stock and
 * passes the choice to the level-up popup. Open builds one card per parent slot the first time it
 * runs. It then refreshes each card's count from the game manager's item list. ClickItem toggles a
 * single selection and enables or disables the use button. UseItem or NoUseItem forwards the code,
 * or zero, then Close hides the popup and clears the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class UseSelectItemPopup : MonoBehaviour
{
    public List<GameObject> obj_cardParents;

    public GameObject obj_selectBack;

    public UILabel lb_topContents;
    public UILabel lb_bottomContents;

    public UIButton btn_use;

    public static int LevelupPriceFreeItem_Code = 400014;
    public static int LevelupPriceHalfSaleItem_Code = 400006;

    private bool bInitialize;

    private ItemCardBase[] itemCards;
    /// <summary>
    /// Item code per card slot, matched by index with itemCards and obj_cardParents.
    /// </summary>
    private int[] nSettingItemCode;

    /// <summary>
    /// -1 means nothing is selected; UseItem relies on the use button being enabled only while this
    /// holds a valid slot.
    /// </summary>
    private int selectIndex = -1;


	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    /// <summary>
    /// Runs once, on the first Open. Slot 0 gets the half-sale code and slot 1 the free code. Each
    /// parent gets its own card instance, parented, offset and scaled under it.
    /// </summary>
    void LoadCardPrefab()
    {
        itemCards = new ItemCardBase[obj_cardParents.Count];
        nSettingItemCode = new int[obj_cardParents.Count];
        nSettingItemCode[0] = LevelupPriceHalfSaleItem_Code;
        nSettingItemCode[1] = LevelupPriceFreeItem_Code;

        for (int i = 0; i < obj_cardParents.Count; i++)
        {
            GameObject obj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            obj = Instantiate(obj) as GameObject;
            obj.transform.parent = obj_cardParents[i].transform;
            obj.transform.localPosition = new Vector3(0, 0, -50);
            obj.transform.localScale = new Vector3(0.48f, 0.48f, 1);
            obj.transform.localRotation = Quaternion.identity;
            itemCards[i] = obj.GetComponent<ItemCardBase>();
        }
         
        bInitialize = true;
    }

    public void Open()
    {
        if (!bInitialize)
        {
            LoadCardPrefab();
        }

        for (int i = 0; i < nSettingItemCode.Length; i++)
        {
            bool bExist = false;

            foreach (GameManager.ItemCardInfo cards in GameManager.Instance.myAllItemCardList)
            {
                // An entry counts only if its remaining count is positive; if several entries
                // match, the last one's count is shown.
                if (cards.itemCard.GetItemCode() == nSettingItemCode[i] &&
                    cards.remainCount > 0)
                {
                    itemCards[i].MakeCard(nSettingItemCode[i], cards.remainCount);
					
					bExist = true;
                }	
            }
            
            if(!bExist)
            {
                // An item the player doesn't own still shows, with a count of zero.
                itemCards[i].MakeCard(nSettingItemCode[i], 0);
            }
        }

      

        lb_topContents.text = GameManager.Instance.GetLocalizationSystemTxt(2535);
        lb_bottomContents.text = string.Empty;

        // Reopening clears any earlier choice, so the use button always starts disabled.
        selectIndex = -1;
        obj_selectBack.SetActive(false);
        gameObject.SetActive(true);
        btn_use.isEnabled = false;
    }

    void ClickItem(GameObject obj)
    {
        // The clicked object must be one of the card parents; its position in that list picks the
        // slot.
        int nIndex = obj_cardParents.IndexOf(obj);

        bool bExist = false;

        foreach (GameManager.ItemCardInfo cards in GameManager.Instance.myAllItemCardList)
        {
            if (cards.itemCard.GetItemCode() == nSettingItemCode[nIndex] &&
                cards.remainCount > 0)
            {
                bExist = true;
            }
        }
        
        // Clicking the slot that is already selected, or a slot with no stock, clears the
        // selection instead.
        if (selectIndex == nIndex ||
            bExist == false)
        {
            selectIndex = -1;
            obj_selectBack.SetActive(false);

            lb_bottomContents.text = string.Empty;
            btn_use.isEnabled = false;

            return;
        }
        GameManager.ItemFunctionCard function = GameManager.Instance.GetItemFunctionCard(nSettingItemCode[nIndex]);
        if (function != null)
        {
            lb_bottomContents.text = function.explanation;
        }
        selectIndex = nIndex;
        obj_selectBack.SetActive(true);
        // Reparenting the highlight under the clicked slot moves it onto that card.
        obj_selectBack.transform.parent = obj.transform;
        obj_selectBack.transform.localPosition = Vector3.zero;
        btn_use.isEnabled = true;		
    }

    void UseItem()
    {
        if (TeamManagingMain.Instance.bPlayerLevelUp)
        {
            TeamManagingMain.Instance.PlayerLevelUpPopupScript.SetSaleItmeAndOpenChagePopup(nSettingItemCode[selectIndex]);
        }

        Close();    

    }

    void NoUseItem()
    {
        if (TeamManagingMain.Instance.bPlayerLevelUp)
        {
            // Zero tells the level-up popup that no item is applied.
            TeamManagingMain.Instance.PlayerLevelUpPopupScript.SetSaleItmeAndOpenChagePopup(0);
        }

        Close(); 
    }

    public void Close()
    {
        selectIndex = -1;
        obj_selectBack.SetActive(false);
        gameObject.SetActive(false);
        lb_bottomContents.text = string.Empty;
    }
}
