/*
 * Prompt offering to top up the ball currency. With useCallback set, charge and cancel only invoke
 * the caller's actions and leave closing to them. Otherwise, charge opens the shop on that item
 * type, or switches an open shop to charge mode and closes.
 */
using UnityEngine;

public class ChargeCashPopup : MonoBehaviour
{
	public System.Action onClickCharge;
	public System.Action onClickCancel;
	public bool useCallback = false;

	public void OpenPopup()
	{
		this.gameObject.SetActive(true);
		SoundManager.Instance.PlaySound(1000);	
	}

	public void ClosePopup()
	{
		this.gameObject.SetActive(false);
	}

	void ClickCharge()
	{
        if (useCallback)
        {
            if (onClickCharge != null)
                onClickCharge();
        }
        else if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.SHOP)
        {
            GameManager.Instance.Go_ShopDirect(GameManager.Shop_Item_Type.ChaguBall);
        }
        else
        {
            if (GameManager.Instance.shopScene != null)
                GameManager.Instance.shopScene.Set_ShopMode(ShopScene.SHOP_MODE.CHARGE, GameManager.Shop_Item_Type.ChaguBall);
            ClosePopup();
        }
	}

	void ClickCancel()
	{
        if (useCallback)
        {
            if (onClickCancel != null)
                onClickCancel();
        }
        else
        {
            ClosePopup();
        }
	}
}
