/*
 * Confirmation dialog for retrying a failed golden goal streak, in normal or plus form. OpenPopup
 * stores the fee and sets the mode, and the mode setter rewrites the texts. On confirm, the popup
 * either hands off to the charge-cash popup when cash is short, or sends a start request flagging
 * the boosters used in the last game. A successful reply increases the retry count, closes both
 * popups and restarts through ReadyGame.
 */
using UnityEngine;

public class GoldengoalRetryConfirmPopup : MonoBehaviour
{
	public	const string PREFAB_PATH = "Prefabs/Goldengoal/GoldengoalRetryConfirmPopup";

	public GameObject	retryButtonParent;
	public GameObject	retryButtonPlusParent;

	public UIButton		confirmButton;
	public UIButton		cancelButton;
	public UISprite		confirmButtonSprite;
	public UISprite		cancelButtonSprite;
	public UILabel		infoLabel;
	public UILabel		plusLabel;

	public UIButton[] 	popupButtons;

	private int			needCashCount = 0;

	//-----------------------------------//
	
	private bool mRetryPlus = false;
	
	public bool isRetryPlus
	{
		get
		{
			return mRetryPlus;
		}

		set
		{
			// Plus mode lifts the info label by 40 units and shows the extra label. Normal mode
			// puts the info label back at the origin and hides the extra label.
			Vector3 plusInfoPos = Vector3.zero;
			if( value == true )
			{
				plusInfoPos.y = 40.0f;
				plusLabel.enabled = true;
				infoLabel.text = string.Format("[0073c8]{0}차구볼[-]을 사용하여\n플러스 도전하시겠습니까?", needCashCount);
				plusLabel.text = "[ff0000]플러스 도전에서는\n유리한 부스터 효과를 받을 수 있습니다.[-]";
			}
			else
			{
				plusLabel.enabled = false;
				infoLabel.text = string.Format("[0073c8]{0}차구볼[-]을 사용하여\n연승에 도전하시겠습니까?", needCashCount);
			}
			infoLabel.cachedTransform.localPosition = plusInfoPos;
			mRetryPlus = value;
		}
	}

	public void OpenPopup( bool retryPlus, int cashCount )
	{
		gameObject.SetActive( true );

		// needCashCount must be set before isRetryPlus, because the setter formats it into the
		// label text.
		needCashCount = cashCount;
		isRetryPlus = retryPlus;
	}

	public void ClosePopup()
	{
		gameObject.SetActive( false );
		// Re-enables the buttons that were disabled during a request, so the popup is clickable
		// the next time it opens.
		EnableButtons( true );
	}

	void Awake()
	{
		mRetryPlus = false;
	}

	//------------------------------------//

	void OnClickConfirmButton()
	{
		if( needCashCount > GameManager.Instance.myCash.v )
		{
			GameManager.Instance.goldengoalStreakFailPopup.OpenChargeCashPopup();
			ClosePopup();
			return;
		}

		EnableButtons( false );
		bool[] boosterItem = new bool[ 4 ];
		for( int i = 0; i < 4; i++ )
		{
			boosterItem[ i ] = false;
		}

		// Marks slot j when any positive item code used in the game equals the j-th golden goal
		// booster code. For example, a used code equal to the third list entry sets
		// boosterItem[2].
		for( int i = 0; i < 4; i++ )
		{
			if( GameManager.Instance.myTeamUseBoostItemInGame[ i ] <= 0 )
			{
				continue;
			}

			for( int j = 0; j < 4; j++ )
			{
				if( GameManager.Instance.myTeamUseBoostItemInGame[ i ] == GameManager.Instance.goldenGoalBoostItemCodeList[ j ] )
				{
					boosterItem[ j ] = true;
					break;
				}
			}
		}

		// The request mode is 2 for a plus retry and 1 for a normal retry.
		NetManager.Instance.GoldenGoalStartRequest(NetGoldenGoalStartResult, ( isRetryPlus ? 2 : 1 ), boosterItem );
	}

	private void NetGoldenGoalStartResult( bool bSuccess, int resultValue )
	{
		if( bSuccess == false )
		{
			return;	
		}
		
		GameManager.Instance.goldenGoalRetryCount.v++;
		ClosePopup();
		GameManager.Instance.goldengoalStreakFailPopup.ClosePopup();
		
		// 골든골 룰렛 리스타트
		GameManager.Instance.ReadyGame();
	}

	void OnClickCancelButton()
	{
		ClosePopup();
	}

	private void EnableButtons( bool bEnable )
	{
		for( int i = 0; i < popupButtons.Length; i++ )
		{
			popupButtons[ i ].isEnabled = bEnable;
		}
	}

}
