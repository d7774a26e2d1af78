/*
 * Builds a scrollable list of shop products for one charge type, lets the player pick one, and
 * runs the purchase. OpenPopup creates one row per matching shop entry and hooks each row's click
 * to SelectItem. SelectItem records the chosen shop key, moves the select mark and enables the
 * charge button. ClickOK looks that key up again, checks the in-game balance, then sends either a
 * server buy request or a store purchase. The result callback hides the wait panel, shows a
 * message popup and resets the selection to key 0.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MiniShop_ChargePopup : MonoBehaviour {
	public const string PREFAB_PATH = "Prefabs/MiniShop_ChargePopup";
	
	public UIDraggablePanel draggablePanel;
	public UIGrid grid;
	public UILabel infoLabel;
	
	public UIButton chargeButton;
	public UIButton cancelButton;
	
	public GameObject waitPanel;
	
	public GameObject iapPopupObj;
	public UILabel iapPopupLabel;
	
	// 상품 정보
	private int selectItemIndex = 0;
	
	/// <summary>
	/// Row objects created by OpenPopup and owned by this popup. SelectItem walks them to toggle
	/// select marks, and DestroyItemList destroys and empties them.
	/// </summary>
	List<GameObject> itemObjList = new List<GameObject>();

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// Shows the popup with the charge button disabled until a row is picked. It adds one row per
	/// shop entry whose chargePopup equals type, skipping entries whose present is above zero. Rows
	/// are removed only by DestroyItemList, which the cancel and insufficient-balance paths call.
	/// </summary>
	public void OpenPopup(GameManager.Shop.CHARGE_TYPE type)
	{
		gameObject.SetActive(true);
		chargeButton.isEnabled = false;
			
		infoLabel.text = string.Empty;
		
		GameObject itemPrefab = Resource.Load<GameObject>("Prefabs/MiniShop_ChargePopup_ListItem");
		
		Transform gridTransform = grid.transform;
		foreach( KeyValuePair<int, System.Object> shopPair in GameManager.Instance.shopMap )
		{
			GameManager.Shop shop = shopPair.Value as GameManager.Shop;
			if( shop.chargePopup == type )
			{
				if( shop.present > 0 ) continue;
			
				GameObject instObject = Instantiate(itemPrefab) as GameObject;
				Transform instTransform = instObject.transform;
				
				// Local scale, rotation and position are reset after parenting so the row starts
				// at the grid origin, and grid.Reposition below then lays the rows out.
				instTransform.parent = gridTransform;
				instTransform.localScale = Vector3.one;
				instTransform.localRotation = Quaternion.identity;
				instTransform.localPosition = Vector3.zero;
				// Puts the row on the popup's layer so it is drawn and clicked along with the rest
				// of the popup.
				NGUITools.SetLayer(instTransform.gameObject, gameObject.layer);

				MiniShop_ChargePopup_ListItem item = instTransform.GetComponent<MiniShop_ChargePopup_ListItem>();
				item.itemIndex = shopPair.Key;
				// The amount is showCount and the bonus is the rest of count. For example, count
				// 120 with showCount 100 shows 100 (+20).
				item.SetChargeInfo(shop.chargePopup, shop.showCount, (shop.count-shop.showCount) );
				
				// A display string, when present, replaces the numeric price in the label, but the
				// numeric price is still stored on the row.
				if( shop.defaultPriceString == null ) {
					item.SetPriceInfo( shop.payType, shop.price );
				}
				else {
					item.SetPriceInfo(shop.payType, shop.price, shop.defaultPriceString);
				}
				
				// A row click passes the row's shop key to SelectItem.
				item.onClickSelectButton = SelectItem;
				
				itemObjList.Add(instObject);
				
				// Linking each row to the draggable panel lets drags that start on a row scroll
				// the list.
				UIDragPanelContents contents = instObject.GetComponent<UIDragPanelContents>();
				contents.draggablePanel = draggablePanel;
			}
		}
		
		if( itemObjList.Count > 0 )
		{
			Vector3 local = draggablePanel.transform.worldToLocalMatrix.MultiplyPoint3x4(itemObjList[0].transform.position);
			// Only when at least one row was added, springs the panel toward a fixed local
			// position at strength 8.
			SpringPanel.Begin(draggablePanel.gameObject, new Vector3(0.0f, 69.0f, 0.0f), 8);
		}
		
		grid.Reposition();
		waitPanel.SetActive(false);
	}
	
	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, but the list is cleared at once, so
	/// the next OpenPopup starts with no tracked rows.
	/// </summary>
	private void DestroyItemList(){
		
		if( itemObjList.Count > 0 ){
			
			for(int i = 0; i < itemObjList.Count; i++){
				
				Destroy(itemObjList[i]);
			}
		}
		
		itemObjList.Clear();
	}
	
	private void ClickOK()
	{
		// Looks the product up again by selectItemIndex. An unknown key logs an error and stops
		// here.
		GameManager.Shop shop = GameManager.Instance.GetShopTable(selectItemIndex);
		if( shop == null )
		{
			Debug.LogError("잘못된 상품 정보");
			return;
		}
		
		// Only in-game currencies are checked locally. For CHAGUBALL or GOLD, a price above the
		// balance opens the scarcity popup with the shortfall and closes this popup; for example,
		// price 500 against 320 gold passes 180. REAL_CASH and unknown pay types go on to the
		// purchase step.
		switch (shop.payType)
		{
		default:
			Debug.Log("다른 pay type이 들어왔다");
			break;
		case GameManager.Shop.PAY_TYPE.CHAGUBALL:
		
			if( shop.price > GameManager.Instance.myCash.v )
			{
				GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.CHAGUBALL, (int)(shop.price-GameManager.Instance.myCash.v));
				DestroyItemList();
				gameObject.SetActive(false);
				return;
			}
			break;
			
		case GameManager.Shop.PAY_TYPE.GOLD:
			if( shop.price > GameManager.Instance.myGold.v )
			{
				GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.GOLD, (int)(shop.price-GameManager.Instance.myGold.v));
				DestroyItemList();
				gameObject.SetActive(false);
				return;
			}
			break;
		case GameManager.Shop.PAY_TYPE.REAL_CASH:
			break;
		}
		
		
		// 구입 - 파는것은 server 쪽에서 처리
		switch ( shop.chargePopup )
		{
		// The charge type, not the pay type, picks the channel. WHISTLE and GOLD go through the
		// server and report to NetBuyItemResult_fromNet, while CHAGUBALL goes through the store
		// purchase and reports to OnPurchase. Other charge types send nothing.
		case GameManager.Shop.CHARGE_TYPE.WHISTLE:
		case GameManager.Shop.CHARGE_TYPE.GOLD:
			// The wait panel stays up until the matching result callback hides it.
			waitPanel.SetActive(true);
			NetManager.Instance.BuyItemRequest(NetBuyItemResult_fromNet, shop.index, 0);
			break;
			
		case GameManager.Shop.CHARGE_TYPE.CHAGUBALL:
			waitPanel.SetActive(true);
			RavenManager.Instance.BuyItem(shop.product_id, string.Empty, selectItemIndex, OnPurchase);
			break;
		}
	}
	
	/// <summary>
	/// On success, refreshes the top bar and shows a localized message formatted with the product's
	/// count, for WHISTLE and GOLD products only. On failure, it shows a single localized message.
	/// </summary>
	public void NetBuyItemResult_fromNet(bool success, int resultValue)
	{
		waitPanel.SetActive(false);
		
		if (success)
		{
			GameManager.Instance.UpdateTopBar();
			
			// The product is the one under selectItemIndex when the result arrives.
			GameManager.Shop shop = GameManager.Instance.GetShopTable(selectItemIndex);
			if( shop != null )
			{
				switch ( shop.chargePopup )
				{
				case GameManager.Shop.CHARGE_TYPE.WHISTLE:
					OpenIAPPopup( string.Format(GameManager.Instance.GetLocalizationSystemTxt(1649), shop.count) );
					break;
				case GameManager.Shop.CHARGE_TYPE.GOLD:
					OpenIAPPopup( string.Format(GameManager.Instance.GetLocalizationSystemTxt(1650), shop.count) );
					break;
				}
			}
		}
		else
		{
			OpenIAPPopup( GameManager.Instance.GetLocalizationSystemTxt(1733) );
		}
		
		// Resets the selection to key 0, which unmarks every row whose key differs and sets the
		// charge button from whether key 0 finds a shop entry.
		SelectItem(0);
	}
	
	/// <summary>
	/// On success, the localized message is formatted with resultValue. On failure, codes 1 to 9,
	/// 16 and -1008 each map to their own localized text, and any other code falls back to a common
	/// one.
	/// </summary>
	public void OnPurchase(bool bSuccess, int resultValue, string errorMessage)
	{
		waitPanel.SetActive(false);

		if (bSuccess)
		{
			GameManager.Instance.UpdateTopBar();
			
			OpenIAPPopup(string.Format(GameManager.Instance.GetLocalizationSystemTxt(1648), resultValue));
		}
		else
		{
			if( resultValue == 1 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1602));
			}
			else if( resultValue == 2 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1603));
			}
			else if( resultValue == 3 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1604));
			}
			else if( resultValue == 4 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1605));
			}
			else if( resultValue == 5 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1606));
			}
			else if( resultValue == 6 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1607));
			}
			else if( resultValue == 7 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1608));
			}
			else if( resultValue == 8 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1609));
			}
			else if( resultValue == 9 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1610));
			}
			else if( resultValue == 16 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1611));
			}
			else if( resultValue == -1008 )
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1612));
			}
			else
			{
				OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1735));
			}
		}
		
		SelectItem(0);
	}
	
	private void ClickCancel()
	{
		DestroyItemList();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Marks only the row whose key equals itemIndex. If the key finds a shop entry, the info label
	/// shows its name and the charge button is enabled; otherwise the label is emptied and the
	/// button disabled.
	/// </summary>
	private void SelectItem(int itemIndex)
	{
		selectItemIndex = itemIndex;
		
		for (int i = 0; i < itemObjList.Count; i++)
		{
			MiniShop_ChargePopup_ListItem listItem = itemObjList[i].GetComponent<MiniShop_ChargePopup_ListItem>();
			
			if( listItem.itemIndex == selectItemIndex ) {
				listItem.Select();
			}
			else {
				listItem.Unselect();
			}
		}
		
		GameManager.Shop itemShop = GameManager.Instance.GetShopTable(itemIndex);
		if( itemShop != null )
		{
			infoLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(209), itemShop.name);
			chargeButton.isEnabled = true;
		}
		else
		{
			infoLabel.text = string.Empty;
			chargeButton.isEnabled = false;
		}
	}
	
	private void ClickIAPCloseButton()
	{
		iapPopupObj.SetActive(false);
	}
	
	/// <summary>
	/// One message popup is reused, so a new message replaces the previous one until
	/// ClickIAPCloseButton hides it.
	/// </summary>
	private void OpenIAPPopup(string msg)
	{
		iapPopupObj.SetActive(true);
		iapPopupLabel.text = msg;
	}
}
