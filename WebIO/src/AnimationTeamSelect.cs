/*
 * Shows or hides a panel, and forwards close clicks to onClickCloseButton when a handler is set.
 */
using UnityEngine;

public class AnimationTeamSelect : MonoBehaviour 
{
	public System.Action onClickCloseButton;
	public System.Action<int> onClickTeamButton;
	
	public void OpenPanel()
	{

		gameObject.SetActive(true);
	}
	
	public void ClosePanel()
	{
		gameObject.SetActive(false);
	}
	
	void OnClickCloseButton()
	{
		if ( onClickCloseButton != null )
		{
			onClickCloseButton();
		}
	}
	
	void OnClickLeftArrow()
	{
	
	}
	
	void OnClickRightArrow()
	{
	
	}
	
	
}
