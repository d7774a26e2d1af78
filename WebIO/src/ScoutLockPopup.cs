/*
 * Explains why a scouter slot is still locked. Open looks up the level-1 table rows for the slot
 * and for the slot before it, then shows the slot's sprite, name and explanation. When the
 * previous row exists, the message is a localized format filled with that scouter's name. Close
 * hands control to the popup manager's cancel handler.
 */
using UnityEngine;

public class ScoutLockPopup : MonoBehaviour {

	void Start()
	{
	
	}

	
	public UISprite sp_scout;
	public UILabel lb_scoutName;
	public UILabel lb_content;
	public UILabel lb_explanation;


	/// <summary>
	/// 스카우터 슬롯인덱스로 스카우트 팝업 오픈
	/// </summary>
	/// <param name="slotIndex">Slot index.</param>
	public void Open(int slotIndex)
	{
		GameManager.ScouterTable data = null;
		GameManager.ScouterTable prevData = null;
		GameManager.Instance.GetScouterTable(slotIndex, 1, out data);
		GameManager.Instance.GetScouterTable(slotIndex - 1, 1, out prevData);

		// Returns without showing the popup when the slot has no table row.
		if(data == null)
			return;

		sp_scout.spriteName = data.spriteName;
		lb_scoutName.text = data.name;
		lb_explanation.text = data.explanation;

		// With no previous row, lb_content keeps whatever text it had before.
		if(prevData != null)
		{
			lb_content.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(422), prevData.name);
		}
		gameObject.SetActive(true);
	}

	public void Close()
	{
		TransferMarketMain.Instance.popupMgr.Click_Cancel();
	}
}
