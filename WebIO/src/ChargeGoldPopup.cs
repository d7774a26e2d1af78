/*
 * Prompt offering to buy more gold. Charging jumps to the gold section of the shop, or switches an
 * open shop to charge mode and closes. Cancel in the team managing scene also shows the selected
 * player's speech again.
 */
using UnityEngine;

public class ChargeGoldPopup : MonoBehaviour
{
	public UIButton ChargeButton;

	public void OpenPopup()
	{
		this.gameObject.SetActive(true);
		SoundManager.Instance.PlaySound(1000);		
	}

	void ClickCharge()
	{
		if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.SHOP)
			GameManager.Instance.Go_ShopDirect(GameManager.Shop_Item_Type.Gold);
		else {
			if (GameManager.Instance.shopScene != null)
				GameManager.Instance.shopScene.Set_ShopMode(ShopScene.SHOP_MODE.CHARGE, GameManager.Shop_Item_Type.Gold);

			//골대결 프로필에서 차지결제 할경우
			if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
				TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);

			this.gameObject.SetActive(false);
		}
	}

	void ClickCancel()
	{
		//골대결 프로필에서 차지결제 할경우
		if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
			TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);

		this.gameObject.SetActive(false);
	}
}
