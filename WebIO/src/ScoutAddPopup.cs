using UnityEngine;

public class ScoutAddPopup : MonoBehaviour {

	public UISprite sp_scout;
	public UILabel lb_scoutName;
	public UILabel lb_content;
	public UILabel lb_explanation;

	public UILabel lb_cost;
	int chargeMoney;


	/// <summary>
	/// 스카우터 슬롯인덱스로 스카우트 팝업 오픈
	/// </summary>
	/// <param name="slotIndex">Slot index.</param>
	public void Open(int slotIndex, int popupType)
	{
		GameManager.ScouterTable data = null;
		// Level 1 row for this slot; the price shown and charged is the hire price.
		GameManager.Instance.GetScouterTable(slotIndex, 1, out data);

		if(data == null)
			return;

		chargeMoney = data.price;
		sp_scout.spriteName = data.spriteName;
		lb_scoutName.text = data.name;
		lb_cost.text = chargeMoney.ToString();
		lb_explanation.text = data.explanation;

		switch ( popupType )
		{
		// Other popup types keep the previous content text.
		case 0: lb_content.text = GameManager.Instance.GetLocalizationSystemTxt(407); break;
		case 1: lb_content.text = GameManager.Instance.GetLocalizationSystemTxt(406); break;
		}

		gameObject.SetActive(true);
	}

	public void Close()
	{
		TransferMarketMain.Instance.popupMgr.Click_Cancel();
	}

	public void ClickOK()
	{

		// Done in long so the subtraction cannot overflow int; the shortfall is passed
		// on, e.g. 300 cash against 500 gives 200.
		long remainMoney = (long)GameManager.Instance.myCash.v - (long) chargeMoney;
		if ( remainMoney < 0)
		{
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.CHAGUBALL, (int)-remainMoney);		
		}
		else
		{
			TransferMarketMain.Instance.reqAddScout();
		}

		// Closes in both branches, after the shortage popup or the request has been started.
		Close();
	}
}
