/*
 * Warns that the player lacks enough of one currency. Open activates the popup, stores the charge
 * type, and sets a localized message, icon and currency name for that type, then shows the amount
 * passed in. ClickOK asks GameManager to open the mini shop for the stored type and hides the
 * popup, so Open must have run first. In the team-managing scene the selected player's speech
 * bubble is hidden on Open and shown again only by ClickCancel.
 */
using UnityEngine;

public class ScarcityPopup : MonoBehaviour {
	public const string PREFAB_PATH = "Prefabs/TopMenu/ScarcityPopup";
	public UISprite iconSprite;
	//msg label to be changed
	public UILabel msgLabel;
	public UILabel scarcityAmountLabel;
	public UILabel moneyTypeLabel;

	/// <summary>
	/// Written by Open; ClickOK passes it on to the mini shop.
	/// </summary>
	GameManager.Shop.CHARGE_TYPE curChargeType;

	public void Open(GameManager.Shop.CHARGE_TYPE chargeType, int scarcityAmount)
	{
		this.gameObject.SetActive(true);
		curChargeType = chargeType;
		
		// A type outside these three cases keeps the previous message, icon and currency name, but
		// the amount is still updated.
		switch(curChargeType)
		{
		case GameManager.Shop.CHARGE_TYPE.WHISTLE:
			msgLabel.text = GameManager.Instance.GetLocalizationSystemTxt(213);
			iconSprite.spriteName = "Popup_icon_whistle_001";
			moneyTypeLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1656);
			break;
		case GameManager.Shop.CHARGE_TYPE.CHAGUBALL:
			msgLabel.text = GameManager.Instance.GetLocalizationSystemTxt(214);
			iconSprite.spriteName = "Popup_icon_ball_001";
			moneyTypeLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1655);
			break;
		case GameManager.Shop.CHARGE_TYPE.GOLD:
			msgLabel.text = GameManager.Instance.GetLocalizationSystemTxt(215);
			iconSprite.spriteName = "popup_icon_gold_001";
			moneyTypeLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1657);
			break;
		}

		// The amount is shown as given; callers pass the shortfall (cost minus balance).
		scarcityAmountLabel.text = scarcityAmount.ToString();

		if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(false);
		}
	}

	void ClickOK()
	{
		// Opens the mini shop before hiding; unlike ClickCancel, this path leaves the speech
		// bubble hidden.
		GameManager.Instance.OpenMiniShopPopup(curChargeType);
		this.gameObject.SetActive(false);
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
