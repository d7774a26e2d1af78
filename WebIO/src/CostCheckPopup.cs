/*
 * Confirmation popup for spending gold, balls or whistles. Open shows the cost, sets the icon and
 * text for the currency, and wires the OK button to the caller's target and method. If the balance
 * is below the cost and the caller isn't already charging, Open returns false and points OK at
 * ClickChargeBasicOK instead, which opens the shortage warning for the missing amount. The
 * remaining handlers close this popup before handing off to a charge popup or the shop.
 */
using UnityEngine;

public class CostCheckPopup : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/CommonPopup/CostCheckPopup";
	
	public UISprite img_Icon;
	public UILabel lb_btnLabel;
	public UIButtonMessage btn_OkMessage;
	public UIButton btn_Cancel;
	public UILabel lb_content;
	public UILabel lb_contentState;
	public UILabel lb_chargeMoney;
	
	private int chargeMoney;
	
	
	/// <summary>
	/// Balance minus cost from the last Open; a negative value means the player is short.
	/// </summary>
	private long needMoney;
	
	public enum ChargeState
	{
		GOLD=0,
		CHAGUBALL=1,
		WHISTLE=2,
	}
	private ChargeState Mode=ChargeState.CHAGUBALL;
	
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public bool Open(ChargeState state,GameObject target,string content,string subContent=""
		,int chargeMoney=0,string functionName="ClickChargeBasicOK",bool bIsCharging = false)
	{
		bool isCharge=true;
		
		btn_OkMessage.target=target;
		lb_content.text=content;
		lb_chargeMoney.text=chargeMoney.ToString();
		
		Mode=state;
		
		btn_OkMessage.functionName=functionName;
		
		lb_btnLabel.text= GameManager.Instance.GetLocalizationSystemTxt(1541);
		// Each currency sets its icon, default text and needMoney; any mode other than balls or
		// whistles counts as gold.
		if(Mode==ChargeState.CHAGUBALL)
		{	
			img_Icon.spriteName="Popup_icon_ball_001";
			lb_contentState.text= GameManager.Instance.GetLocalizationSystemTxt(1538);
			needMoney=GameManager.Instance.myCash.v-chargeMoney;
		}
		else if(Mode==ChargeState.WHISTLE)
		{
			img_Icon.spriteName="Popup_icon_whistle_001";
			lb_contentState.text= GameManager.Instance.GetLocalizationSystemTxt(1539);
			
			needMoney=GameManager.Instance.myWhistleCount.v-chargeMoney;
		}
		else
		{
			needMoney=GameManager.Instance.myGold.v-chargeMoney;
			
			img_Icon.spriteName="popup_icon_gold_001";
			lb_contentState.text= GameManager.Instance.GetLocalizationSystemTxt(1540);
		}
		
		// A non-empty subContent replaces the currency's default text.
		if(subContent!= string.Empty)
		{
			lb_contentState.text = subContent;
		}

		// Example: 100 gold against a cost of 150 gives -50, so Open returns false and OK later
		// asks for the 50 that are missing.
		if(!bIsCharging && needMoney<0)
		{
			isCharge=false;
			
			btn_OkMessage.target=this.gameObject;
			btn_OkMessage.functionName="ClickChargeBasicOK";
		}
		
		
		this.gameObject.SetActive(true);
		
		return isCharge;
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
	
	void ClickChargeBasicOK()
	{
		if(Mode==ChargeState.CHAGUBALL)
		{
			// Passes the shortfall (cost minus balance) as the amount.
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.CHAGUBALL, (int)-needMoney);
		}
		else if(Mode==ChargeState.WHISTLE)
		{
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, (int)-needMoney);
		}
		else if(Mode==ChargeState.GOLD)
		{
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.GOLD, (int)-needMoney);
		}
		
		this.gameObject.SetActive(false);
	}
	
	
	void OpenGoldengoalChargePopup()
	{
		Close();
		
		GameManager.Instance.CheckChargePopup(transform.parent.gameObject);
		GameManager.Instance.goldengoalChargePopup.OpenPopup();
	}
	
	void OpenGotoShop()
	{
		Close();
		
		GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Gold;
		GameManager.Instance.EnterShop();
	}
	
	void OpenGotoWhistleShop()
	{
		Close();
		
		GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Whistle;
		GameManager.Instance.EnterShop();
	}
}
