/*
 * Popup shown when a golden goal streak ends, displaying the reached streak as digit sprites and
 * the cash cost of a normal or plus retry. OpenPopup reads the win and retry counts from
 * GameManager. The retryCount setter computes both fees, which the retry buttons pass to a
 * confirmation popup created on demand. CheckMultiDeckEffect then shows a tooltip when a set-deck
 * effect waives a fee on the first retry. Cancel sends an end request and, on result 3, moves to
 * the result scene. The charge-cash popup is also created here on demand, and the confirmation
 * popup reaches it through this class.
 */
using UnityEngine;

public class GoldengoalStreakFailPopup : MonoBehaviour
{
	public	const string PREFAB_PATH = "Prefabs/Goldengoal/GoldengoalStreakFailPopup";

	public UISprite[]	digitSprites = new UISprite[3];
	public UILabel		infoLabel;
	public UIButton[] 	popupButtons;
	
	private	int			retryFee		= 0;
	private int			retryPlusFee	= 0;
	
	private GoldengoalRetryConfirmPopup	goldengoalRetryConfirmPopup = null;
	private ChargeCashPopup 			chargeCashPopup				= null;
	private MultiSetDeckTooltip	multiSetDeckTooltip = null;

	//------------------------------------//
	
	public int streak
	{
		set
		{
			// Values above 999 show as 999 and negatives as 0, since only three digit sprites
			// exist.
			int	newStreak	= Mathf.Clamp( value, 0, 999 );
			
			digitSprites[0].enabled	= true;

			// Sprite 0 always holds the ones digit, and the other sprites sit to its left. For 47,
			// sprite 0 shows 7 at x 18 and sprite 1 shows 4 at x -18. For 305, the sprites show 5,
			// 0 and 3 at x 36, 0 and -36.
			if( newStreak < 10 )
			{
				digitSprites[0].cachedTransform.localPosition = Vector3.zero;
				
				SetDigitSprite( 0, newStreak );

				digitSprites[1].enabled = false;
				digitSprites[2].enabled = false;
			}
		
			else if( newStreak < 100 )
			{
				digitSprites[0].cachedTransform.localPosition = new Vector3( 18.0f, 0.0f );
				
				SetDigitSprite( 0, newStreak % 10 );

				digitSprites[1].enabled	= true;
				digitSprites[1].cachedTransform.localPosition = new Vector3( -18.0f, 0.0f );

				SetDigitSprite( 1, newStreak / 10 );
				
				digitSprites[2].enabled = false;
			}

			else
			{
				digitSprites[0].cachedTransform.localPosition = new Vector3( 36.0f, 0.0f );
				
				SetDigitSprite( 0, newStreak % 10 );
				
				digitSprites[1].enabled	= true;
				digitSprites[1].cachedTransform.localPosition = Vector3.zero;

				SetDigitSprite( 1, ( newStreak % 100 ) / 10 );
				
				digitSprites[2].enabled = true;
				digitSprites[2].cachedTransform.localPosition = new Vector3( -36.0f, 0.0f );
				
				SetDigitSprite( 2, newStreak / 100 );
			}
		}
	}
	
	private int mRetryCount = 0;
	public int retryCount
	{
		get
		{
			return mRetryCount;
		}

		set
		{
			// The base fees are 3 and 5, multiplied by 2 to the power of the retry count. A count
			// of 2 gives a rate of 4, so the fees become 12 and 20. Zero or negative counts keep
			// the base fees.
			retryFee		= 3;
			retryPlusFee	= 5;
			
			if( value > 0 )
			{
				int cashRate = (int)Mathf.Pow( 2.0f, value );
				retryFee	*= cashRate;
				retryPlusFee*= cashRate;
			}
			
			mRetryCount = value;
			
			
			GameManager.MultiSetDeckTable multiDeckTable = null;
			// The waiver applies only in SINGLE_MINIMAP_MODE golden goal games, and only before
			// any retry. A function_type1 of 11 zeroes the normal fee and 10 zeroes the plus fee.
			if( GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && GameManager.Instance.goldenGoalGame == true )
			{
				multiDeckTable	= GameManager.Instance.GetMyActiveMultiSetDeckByEffectType( 10 );
			}

			if( mRetryCount <= 0 && multiDeckTable != null )
			{
				if( multiDeckTable.function_type1 == 11 )
				{
					retryFee = 0;
				}
				else if( multiDeckTable.function_type1 == 10 )
				{
					retryPlusFee = 0;
				}
			}

			infoLabel.text = string.Format( "(일반 도전 시 차구볼 {0}개 / 플러스 도전 시 차구볼 {1}개 소모)", retryFee, retryPlusFee );
		}
	}

	public void OpenPopup()
	{
		gameObject.SetActive( true );

		EnableButtons( true );
	
		// streak and retryCount are set before CheckMultiDeckEffect, because it reads mRetryCount,
		// which the retryCount setter writes.
		streak	   = GameManager.Instance.goldenGoalCurrentWinCount.v;
		retryCount = GameManager.Instance.goldenGoalRetryCount.v;
		
		CheckMultiDeckEffect();
	}

	public void ClosePopup()
	{
		gameObject.SetActive( false );
	}

	/// <summary>
	/// Recomputes the doubled fee from retryCount alone, without the set-deck waiver that the
	/// setter applies. For retryCount 1 this returns 6 or 10.
	/// </summary>
	public int GetRetryFee( bool retryPlus )
	{
		int fee = retryPlus ? 5 : 3;
		if( retryCount > 0 )
		{
			int cashRate  = (int)Mathf.Pow( 2.0f, retryCount );
			fee *= cashRate;
		}
		return fee;
	}

	public void CheckChargeCashPopup()
	{
		// Creates the charge-cash popup once, under the same parent as this popup at z -110, and
		// reuses it afterwards.
		if( chargeCashPopup != null )
		{
			return;
		}

		GameObject chargePopup = Resource.Load<GameObject>( "Prefabs/CommonPopup/ChargeCashPopupPanel" );
		chargePopup = GameObject.Instantiate( chargePopup ) as GameObject;
		chargePopup.transform.parent = transform.parent;
		chargePopup.transform.localPosition = new Vector3( 0.0f, 0.0f, -110.0f );
		chargePopup.transform.localScale	= Vector3.one;
		chargePopup.transform.localRotation = Quaternion.identity;

		chargeCashPopup = chargePopup.GetComponent<ChargeCashPopup>();
	}
	
	public void OpenChargeCashPopup()
	{
		CheckChargeCashPopup();
		
		chargeCashPopup.OpenPopup();
		chargeCashPopup.useCallback 	= true;
		// The callbacks are assigned after OpenPopup. The charge button closes the charge-cash
		// popup and opens goldengoalChargePopup after CheckChargePopup.
		chargeCashPopup.onClickCharge 	= CallbackChargeCashPopupOkButton;
		chargeCashPopup.onClickCancel 	= CallbackChargeCashPopupCancelButton;
	}
	
	private void CallbackChargeCashPopupOkButton()
	{
		chargeCashPopup.ClosePopup();
		GameManager.Instance.CheckChargePopup( null );
		GameManager.Instance.goldengoalChargePopup.OpenPopup();
	}
	
	private void CallbackChargeCashPopupCancelButton()
	{
		chargeCashPopup.ClosePopup();
	}

	//------------------------------------//

	void Awake()
	{
		mRetryCount = 0;
	}

	void OnDestroy()
	{
		// Clears GameManager's reference only when it still points at this popup, so a different
		// popup registered there is left in place.
		if( GameManager.destroyThis == false && GameManager.Instance.goldengoalStreakFailPopup == this )
		{
			GameManager.Instance.goldengoalStreakFailPopup = null;
		}
	}
	
	void OnClickCancelButton()
	{
		// The buttons stay disabled until the reply. Result 3 resets the mission index and loads
		// the result scene, and any other successful result re-enables the buttons.
		EnableButtons( false );

		// 도전취소
		NetManager.Instance.GoldenGoalEndRequest(NetGoldenGoalEndResult, 1, 0 );
	}

	private void NetGoldenGoalEndResult( bool bSuccess, int resultValue )
	{
		if( bSuccess == false )
		{
			return;	
		}

		switch( resultValue )
		{
		case 3: // Fail
			GameManager.Instance.goldenGoalMissionIndex.v = 0;
			GameManager.Instance.SetGameScene( GameManager.GameScene.RESULT_GAME );
			SceneManager.Instance.LoadLevel("GameResult");
			break;
		default:
			EnableButtons( true );
			break;
		}
	}

	//-- ConfirmPopup
	public void CheckRetryConfirmPopup()
	{
		if( goldengoalRetryConfirmPopup != null )
		{
			return;
		}

		GameObject 	confirmPopup = Resource.Load<GameObject>( GoldengoalRetryConfirmPopup.PREFAB_PATH );	
		confirmPopup	  = GameObject.Instantiate( confirmPopup ) as GameObject;	
		confirmPopup.transform.parent = transform.parent;
		confirmPopup.transform.localPosition = new Vector3( 0.0f, 0.0f, -110.0f );
		confirmPopup.transform.localScale	 = Vector3.one;
		confirmPopup.transform.localRotation = Quaternion.identity;

		goldengoalRetryConfirmPopup = confirmPopup.GetComponent<GoldengoalRetryConfirmPopup>();
	}

	void OnClickRetryButton()
	{
		CheckRetryConfirmPopup();
		// Passes the fee computed in the retryCount setter, which may already be waived to 0.
		goldengoalRetryConfirmPopup.OpenPopup( false, retryFee );
	}

	void OnClickRetryPlusButton()
	{
		CheckRetryConfirmPopup();
		goldengoalRetryConfirmPopup.OpenPopup( true, retryPlusFee );
	}


	private void SetDigitSprite( int index, int number )
	{
		// Sprite names are built by appending the digit, so the atlas needs GB_Popup_Count0
		// through GB_Popup_Count9.
		digitSprites[index].spriteName = string.Format( "GB_Popup_Count{0}", number );
		digitSprites[index].MakePixelPerfect();
	}

	private void EnableButtons( bool bEnable )
	{
		for( int i = 0; i < popupButtons.Length; i++ )
		{
			popupButtons[ i ].isEnabled = bEnable;
		}
	}

	public void CheckMultiDeckEffect()
	{
		if(GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && GameManager.Instance.goldenGoalGame == true)
		{
			GameManager.MultiSetDeckTable multiDeckTable	= GameManager.Instance.GetMyActiveMultiSetDeckByEffectType( 10 );
			
			// The tooltip is built once as a child of this popup. Its position depends on which
			// fee is waived, and it is closed whenever no waiver applies.
			if( mRetryCount <= 0 && multiDeckTable != null )
			{
				if( multiSetDeckTooltip == null )
				{
					GameObject	obj = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");
					
					if (obj != null)
					{
						GameObject instance = GameObject.Instantiate (obj) as GameObject;
						instance.transform.parent	  	= transform;
						instance.transform.localScale 	= Vector3.one;
						instance.transform.localRotation = Quaternion.identity;
						
						multiSetDeckTooltip = instance.GetComponent<MultiSetDeckTooltip>();
					}
				}

				if( multiSetDeckTooltip != null )
				{
					if(multiDeckTable.function_type1 == 11 )
					{
						// 도전 비용이 없어지는 경우
						multiSetDeckTooltip.transform.localPosition = new Vector3(-22.0f, -168.0f, -3.0f);
					}
					else if(multiDeckTable.function_type1 == 10 )
					{
						// 플러스 비용이 없어지는 경우
						multiSetDeckTooltip.transform.localPosition = new Vector3(145.0f, -168.0f, -2.0f);
					}
					multiSetDeckTooltip.OpenTooltip(multiDeckTable.function_explanation, MultiSetDeckTooltip.Align.BOTTOM );
				}
			}
			else
			{
				if( multiSetDeckTooltip != null )
				{
					multiSetDeckTooltip.CloseTooltip();
				}
			}
		}
		else
		{
			if( multiSetDeckTooltip != null )
			{
				multiSetDeckTooltip.CloseTooltip();
			}
		}
	}
}
