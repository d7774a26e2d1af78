/*
 * Shows an event popup with an image fetched from a URL, an OK button and an optional shop button.
 * OK hides the popup and runs the callback given to OpenPanel, then clears it so it runs at most
 * once. The shop button drops the callback and disables both buttons so neither can fire again.
 */
using UnityEngine;

public class EventPopup : MonoBehaviour {
	public UITexture mainUITexture;
	public GameObject okButtonObj, shopButtonObj;
	public UIButton okButton, shopButton;

	public delegate void CloseCallBack();
	public CloseCallBack saveDel;


	void Start () {

	}
	
	void Update () {
	
	}

	public void OpenPanel(string url, bool bShowShopButton, CloseCallBack del)
	{
		okButton.isEnabled = true;
		shopButton.isEnabled = true;
		if(bShowShopButton)
		{
			shopButtonObj.SetActive(true);
			okButtonObj.SetActive(true);
			// When the shop button is also shown, OK moves left to share the row. When OK is alone
			// it is centred.
			okButtonObj.transform.localPosition = new Vector3(-120, 0, 0);
		}
		else
		{
			shopButtonObj.SetActive(false);
			okButtonObj.SetActive(true);
			okButtonObj.transform.localPosition = new Vector3(0, 0, 0);
		}
		saveDel = del;
		KakaoImageManager.Instance.LoadImage(url, new KakaoImageManager.LoadCompleteDelegate(LoadTexture) , string.Empty );
		gameObject.SetActive(true);
	}

	private void ClickOkButton()
	{
		gameObject.SetActive (false);
		if(saveDel != null)
		{
			saveDel();	
		}
		saveDel = null;
	}

	private void ClickShopButton()
	{
		saveDel = null;
		okButton.isEnabled = false;
		shopButton.isEnabled = false;
		GameManager.Instance.Go_ShopDirect(GameManager.Shop_Item_Type.ChaguBall);
	}

	public void LoadTexture(string param, Texture2D texture)
	{
		// The image arrives later through a callback, and the popup may have been destroyed by
		// then. Unity's overloaded equality makes a destroyed component compare equal to null.
		if(this == null) return;
		mainUITexture.mainTexture = texture;
	}
}
