/*
 * Warns that the team's total cost is over the limit. OpenPopup shows it, blocks back navigation
 * through TopBarMenu.bCantBack, plays the open sound and fills the localized message with the
 * current total and the limit.
 */
using UnityEngine;

public class OverCostPopup : MonoBehaviour 
{
    public UILabel costLabel;

    public void OpenPopup()
    {
        gameObject.SetActive( true );

        TopBarMenu.bCantBack = true;

        // 윈도우 열리는 사운드 재생
        SoundManager.Instance.PlaySound( GAME_SOUND_ID.SOUND_ENUM.DLG_OPEN, 0.0f, 1f, false, 0.0f );

        int myCost = GameManager.Instance.GetCurrentMyPlayerTotalCost();
        int limitCostLevel = GameManager.Instance.myLimitCost.v;

        costLabel.text = string.Format( GameManager.Instance.GetLocalizationSystemTxt( (int)GameManager.LOCALIZATION_SYSTEM.UI_POPUP_4 ), //-- Cost가 %d를 넘어갔습니다.
                                        myCost,
                                        limitCostLevel );
    }
	
	/// <summary>
	/// Clears the back-block flag before hiding; hiding the popup any other way leaves the flag
	/// set.
	/// </summary>
	void ClickOk() {
		TopBarMenu.bCantBack = false;
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
