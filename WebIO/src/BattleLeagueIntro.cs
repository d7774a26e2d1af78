/*
 * Intro popup; OK clears the battle UI's popup-open flag, asks it to show the LOAD popup, then
 * hides itself.
 */
using UnityEngine;

public class BattleLeagueIntro : MonoBehaviour 
{
	public BattleModeMainUI battleModeMainUI = null;
	
	public void OpenPopup()
	{
		gameObject.SetActive(true);
	}
	
	void ClickOk()
	{
		battleModeMainUI.bPopupOpen = false;
		battleModeMainUI.ShowPopups((int)BattleModeMainUI.eBattlePopup.LOAD);
		gameObject.SetActive(false);
	}
}
