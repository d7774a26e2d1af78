/*
 * One selectable row of the charge popup. It shows the charge icon with an amount and optional
 * bonus, the price icon with price text, and a select mark. Clicks are reported through
 * onClickSelectButton with the row's shop key.
 */
using System;

using UnityEngine;

public class MiniShop_ChargePopup_ListItem : MonoBehaviour {
	public const string PREFAB_PATH = "Prefabs/MiniShop_ChargePopup_ListItem";
	
	public UISprite chargeIcon;
	public UILabel chargeLabel;
	public UISprite priceIcon;
	public UILabel priceLabel;
	public GameObject selectMark;
	
	/// <summary>
	/// Set by the owning popup to the row's shop key. NonSerialized keeps Unity from serializing
	/// it.
	/// </summary>
	[NonSerialized]
	public int itemIndex = 0;
	
	private float mPrice = 0.0f;
	private int mBonus = 0;
	private int mAmount = 0;
	
	public Action<int> onClickSelectButton;
	
	/// <summary>
	/// Indexed by CHARGE_TYPE cast to int, so the entries must follow that enum's values.
	/// priceSpriteName is indexed the same way by PAY_TYPE.
	/// </summary>
	private string[] chargeSpriteName = {"없음", "Popup_icon_ball_001", "Popup_icon_whistle_001", "popup_icon_gold_001"};
	private string[] priceSpriteName = {"popup_icon_gold_001", "Popup_icon_ball_001", "popup_icon_dollor_001"};
	
	private void OnClickSelectButton()
	{
		if( onClickSelectButton != null ) onClickSelectButton(itemIndex);
	}
	
	public void SetChargeInfo(GameManager.Shop.CHARGE_TYPE type, int amount, int bonus)
	{
		chargeIcon.spriteName = chargeSpriteName[(int)type];
		mAmount = amount;
		mBonus = bonus;
		
		// NGUI color tags draw the amount and bonus in two colors. A bonus of zero or less shows
		// the amount alone.
		if( mBonus > 0) chargeLabel.text = string.Format("[ffff00]{0}[-] [ffa6fc](+{1})[-]", mAmount, mBonus);
		else chargeLabel.text = string.Format("[ffff00]{0}[-]", mAmount);
	}
	
	public void SetPriceInfo(GameManager.Shop.PAY_TYPE type, float price)
	{
		priceIcon.spriteName = priceSpriteName[(int)type];
		mPrice = price;
		priceLabel.text = mPrice.ToString();
	}
	
	public void SetPriceInfo(GameManager.Shop.PAY_TYPE type, float price, string viewPrice)
	{
		priceIcon.spriteName = priceSpriteName[(int)type];
		mPrice = price;
		priceLabel.text = viewPrice;
	}
	
	public void Select()
	{
		selectMark.SetActive(true);
	}
	
	public void Unselect()
	{
		selectMark.SetActive(false);
	}
}
