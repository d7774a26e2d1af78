/*
 * OpenPanel shows the popup and clears GameManager.remainItemZeroGamePlay. The team button jumps
 * to the item tab of the team manager. Cancel asks every assigned owner screen to show its pending
 * popups, then hides this popup.
 */
using UnityEngine;

public class UseItemNoticePopup : MonoBehaviour 
{
	public BattleModeMainUI				battleModeMainUI	= null;
	public SingleLeagueScene			singleLeagueScene	= null;
	public SpecialModeMap 				specialModeMap		= null;
	public MainLobby                    mainLobby           = null;

	
	void Start () 
	{
		
	}

	void Update () 
	{
		
	}
	public void OpenPanel()
	{
		GameManager.Instance.remainItemZeroGamePlay = false;
		this.gameObject.SetActive(true);
	}

	void ClickTeamButton()
	{
		//장착한 팀 약물 표시 후 장착하지  않은 약물을 표시하기 위해... ;
		GameManager.Instance.GotoTeamManagerOpenTab(GameManager.TEAMMANAGING_OPEN_TAB.ITEM);
	}
	void ClickCancelButton()
	{
		// Every non-null owner is notified, so more than one can react. The battle UI also gets
		// its popup-open flag cleared.
		if(battleModeMainUI != null)
		{
			battleModeMainUI.bPopupOpen = false;
			battleModeMainUI.ShowPopups((int)BattleModeMainUI.Popup.Mode_user_item_cnt);
		}

		if(singleLeagueScene != null)
		{
			singleLeagueScene.ShowPopups();
		}
		
		if(specialModeMap != null)//이벤트 시나리오 팝업
		{
			specialModeMap.ShowPopups();
		}

		if(mainLobby != null)
		{
			mainLobby.ShowPopups();
		}

		
		this.gameObject.SetActive(false);
	}
}
