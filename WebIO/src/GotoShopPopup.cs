using UnityEngine;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using PacketLib;
using ChaGuPacketLib;
using UnityEngine.SceneManagement;
#if _LIBRARY_ARABICFIX_
using ArabicSupport;
#endif

public class GotoShopPopup : MonoBehaviour {
	public UILabel				Explain_Label;
	void Start () {
		SoundManager.Instance.PlaySound(1000);
	}
	void Update () {
	}
	public void Open(string message) {
		Explain_Label.text = message;
	}
	void GotoShopButtonDown()
	{
		if( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
		{
				
			TeamManagingMain.Instance.ExitTeamManagingProcess( TeamManagingMain.TeamManagingExitType.SHOP, true );
		}
		else
		{

			GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
			GameManager.Instance.EnterShop();
		}
	}
	
	void CancelButtonDown()
	{
		if( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
		{
			TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);		
		}
		this.gameObject.SetActive( false );
	}
}
