/*
 * Shows a gained mask. In special mode, each confirm removes the front of GameManager's new-mask
 * list and shows the next one, hiding the popup once the list is empty. Otherwise confirm just
 * hides it; the other button loads the team managing scene.
 */
using UnityEngine;

public class GetMaskItemPopup : MonoBehaviour 
{
	public MaskItemObject itemobject;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void Open(int maskIndex)
	{
		itemobject.MakeMaskItem(maskIndex, 0, true);
	}

	
	public void Open2(int maskIndex)
	{
		itemobject.MakeMaskItem2(maskIndex, 0, true);
	}

	void MoveTeamManaginButtonDown()
	{
		GameManager.Instance.SetGameScene (GameManager.GameScene.TEAM_MANAGING);
		SceneManager.Instance.LoadLevel( "TeamManaging" );
	}

	void SubmitButtonDown()
	{
		GameManager gm = GameManager.Instance;
		
		// 스페셜 모드일 경우 획득 마스크들 체크하게
		if( gm.specialModeNewMaskList.Count > 0)
		{

			gm.specialModeNewMaskList.RemoveAt(0);
			if( gm.specialModeNewMaskList.Count > 0)
			{
				Open2( gm.specialModeNewMaskList[0] );
			}
			else {
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
