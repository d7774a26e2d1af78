/*
 * A popup that shows and hides itself. One button loads the team-managing scene; the buy button
 * closes this popup and asks the transfer market's popup manager for its card-slot charge popup.
 */
using UnityEngine;

public class DirectBuying_item : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		
	}

	public void OpenPopop()
	{
		this.gameObject.SetActive(true);
	}
	
	public  void ClosePopop()
	{
		this.gameObject.SetActive(false);
	}

	public void ClickCancle()
	{
		ClosePopop();


	}
	public void  ClickMoveManaging()
	{
		GameManager.Instance.EnterToTeamManagingScene();


	}
	public  void ClickBuyItme()
	{
		ClosePopop();
		TransferMarketMain.Instance.popupMgr.PlayerCardSlotChargePopup();
	}
}
