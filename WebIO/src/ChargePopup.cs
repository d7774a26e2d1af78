/*
 * Shows a prompt that the player needs more of one of three currencies (whistle, ball or gold).
 * Open activates the popup, stores the type, sets a localized message and a matching icon. ClickOK
 * reads the stored type to set GameManager's direct-shop item and then enters the shop, so Open
 * must run first. In the team-managing scene, opening hides the selected player's speech bubble
 * and cancelling shows it again before the popup is deactivated.
 */
using UnityEngine;

public class ChargePopup : MonoBehaviour
{
	
	public const string PREFAB_PATH = "Prefabs/TopMenu/ChargePopup";
	
	public UISprite iconSprite;

	//msg label to be changed
	public UILabel msgLabel;

	/// <summary>
	/// Written only by Open and read by ClickOK to choose the shop item, so ClickOK acts on
	/// whatever type the last Open received.
	/// </summary>
	GameManager.Shop.CHARGE_TYPE curChargeType;

	public void Open(GameManager.Shop.CHARGE_TYPE chargeType)
	{
		this.gameObject.SetActive(true);
		curChargeType = chargeType;

		// A type outside these three cases leaves the label and icon as they were.
		switch(curChargeType)
		{
		case GameManager.Shop.CHARGE_TYPE.WHISTLE:
			msgLabel.text = GameManager.Instance.GetLocalizationSystemTxt(210);
			iconSprite.spriteName = "Popup_icon_whistle_001";
			break;
		case GameManager.Shop.CHARGE_TYPE.CHAGUBALL:
			msgLabel.text = GameManager.Instance.GetLocalizationSystemTxt(211);
			iconSprite.spriteName = "Popup_icon_ball_001";
			break;
		case GameManager.Shop.CHARGE_TYPE.GOLD:
			msgLabel.text = GameManager.Instance.GetLocalizationSystemTxt(212);
			iconSprite.spriteName = "popup_icon_gold_001";
			break;
		}

		if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(false);
		}
	}
	
	void ClickOK()
	{
		switch(curChargeType)
		{
		case GameManager.Shop.CHARGE_TYPE.WHISTLE:
			GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Whistle;
			GameManager.Instance.EnterShop();
			break;
		case GameManager.Shop.CHARGE_TYPE.CHAGUBALL:
			GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.ChaguBall;
			GameManager.Instance.EnterShop();
			break;
		case GameManager.Shop.CHARGE_TYPE.GOLD:
			GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Gold;
			GameManager.Instance.EnterShop();
			break;
		}
	}

	void ClickCancel()
	{
		if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);
		}
		this.gameObject.SetActive(false);
	}
}
