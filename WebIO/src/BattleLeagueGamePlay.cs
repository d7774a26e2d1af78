/*
 * Runs the heads-up display for a minimap battle match. It shows the used booster items with
 * tooltips that close on a timer, and a possession gauge that refreshes in steps of match minutes.
 * It draws grade-coloured circles under the player's eleven players and shows a popup for an enemy
 * picked near a click. It also drives a pause panel that saves its grade-circle and camera-zoom
 * options and sends a forfeit request over the network. Start stores references, saved options and
 * the gauge's base scales, and Update does nothing until GameManager reports that play has
 * started. The Click methods are not called anywhere inside this class.
 */
using UnityEngine;

public class BattleLeagueGamePlay : MonoBehaviour {
	public UnityEngine.GameObject boosterPanelObj;
	/// <summary>
	/// Every loop below indexes this array and boostItemButtonSprite, tooltipObj and tooltipLabel
	/// from 0 to 5, so each one needs at least six entries.
	/// </summary>
	public UnityEngine.GameObject[] boostItemObj;
	public UISprite[] boostItemButtonSprite;
	public UnityEngine.GameObject[] tooltipObj;
	public UILabel[] tooltipLabel;

	/// <summary>
	/// Index 0 is the player's team and index 1 is the enemy, as UpdatePossesionGauge writes them.
	/// </summary>
	public UILabel[] possesionLabel = new UILabel[2];
	public UISprite[] possesionSprite = new UISprite[2];
	public UITweener[] possesionTweener = new UITweener[2];
	/// <summary>
	/// Filled in Start before any tween runs, so gauge widths are always computed from the original
	/// scale and never from a tweened one.
	/// </summary>
	private UnityEngine.Vector3[] basePossesionSpriteSize = new UnityEngine.Vector3[2];
	/// <summary>
	/// The last possession value pushed to the gauge. Starting at 50 means a first reading of
	/// exactly 50 causes no tween.
	/// </summary>
	private float prevPossesion = 50f;
	/// <summary>
	/// Overwritten in Start from GV(104601). Update divides by it as an int, so it must not be
	/// zero.
	/// </summary>
	private int possesionUpdateInterval = 5;
	/// <summary>
	/// Starts at 0, so the gauge first refreshes once play time reaches one interval. With an
	/// interval of 5, minutes 0 to 4 give unit 0 and minute 5 gives unit 1, which triggers a
	/// refresh.
	/// </summary>
	private int lastPossesionUpdateUnit = 0;

	/// <summary>
	/// Eleven entries, matched by index to gamePlayMyTeamCardList.
	/// </summary>
	public tk2dSprite[] playerCircleSprite;

	public UnityEngine.GameObject pausePanelObj;
	public UnityEngine.GameObject puasePopupObj;
	public UIButton pausePopupOkButton;
	public UIButton pausePopupCancelButton;
	public UILabel pausePopupLabel;

	public UIButton pauseGradeCircleShowButton;
	public UIButton pauseGradeCircleHideButton;
	public UISprite pauseGradeCircleShowButtonSprite;
	public UISprite pauseGradeCircleHideButtonSprite;
	public UILabel pauseGradeCircleShowLabel;
	public UILabel pauseGradeCircleHideLabel;
	/// <summary>
	/// Colour for the label of the selected pause option, while pauseNormalLabelColor is used for
	/// the others.
	/// </summary>
	private UnityEngine.Color pauseSelectLabelColor = new UnityEngine.Color32( 254, 215, 000, 255 );
	private UnityEngine.Color pauseNormalLabelColor = new UnityEngine.Color32( 165, 243, 254, 255 );

	public UIButton pauseCameraZoom1Button;
	public UIButton pauseCameraZoom2Button;
	public UIButton pauseCameraZoom3Button;
	public UISprite pauseCameraZoom1ButtonSprite;
	public UISprite pauseCameraZoom2ButtonSprite;
	public UISprite pauseCameraZoom3ButtonSprite;
	public UILabel pauseCameraZoom1Label;
	public UILabel pauseCameraZoom2Label;
	public UILabel pauseCameraZoom3Label;

	public static float zoomValue = 2f;

	public UnityEngine.GameObject selectEnemyPlayerInfoParentObj;
	public CardBase selectEnemyPlayerCard;
	public CardBaseGlobal selectEnemyPlayerCardGlobal;
	public UnityEngine.GameObject selectEnemyArrowObj;

	public UnityEngine.GameObject selectEnemyNormalPlayerBgObj;
	public UnityEngine.GameObject selectEnemyGoalkeeperPlayerBgObj;

	public UILabel[] selectEnemyStatNameLabel;
	public UILabel[] selectEnemyStatLabel;

	public UnityEngine.GameObject selectEnemyPlayerBgLeftObj;
	public UnityEngine.GameObject selectEnemyPlayerBgRightObj;

	/// <summary>
	/// Set to -1 while the enemy popup is closed, and otherwise to the time it opened. Update
	/// closes the popup 5 seconds later.
	/// </summary>
	private float selectEnemyTime = -1f;

	/// <summary>
	/// Holds the open time of each tooltip, or -1 when it is closed. The array starts at 0, but the
	/// first UpdateBoostItemPos call resets every entry to -1.
	/// </summary>
	private float[] boostOpenTime = new float[6];

	private float boostItemLeftPosX = 0f;
	private float boostItemRightPosX = 570f;

	/// <summary>
	/// Set to -1 before any layout, 1 for the left layout and 2 for the right one.
	/// UpdateBoostItemPos rebuilds the slots only when this value changes.
	/// </summary>
	private int boostItemPos = -1;

	/// <summary>
	/// Grade circles are plain at 0 and grade-coloured at 1. The camera zoom option takes 0, 1 or
	/// 2, matching the Zoom1, Zoom2 and Zoom3 buttons. Start loads both from PlayerPrefs.
	/// </summary>
	private int optionGradeCircleValue = 1;
	private int optionCameraZoomValue = 1;

	private bool bInitPlayerCircle = false;

	private tk2dCamera gameCamera;

	// Use this for initialization
	void Start () {
		// The enemy popup stays hidden until a click picks an enemy.
		selectEnemyPlayerInfoParentObj.gameObject.SetActive( false );

		gameCamera = GameObject.Find( "MinimapCameraReal" ).GetComponent<tk2dCamera>();

		{
			TweenPosition tp = selectEnemyArrowObj.GetComponent<TweenPosition>();
			if ( tp != null )
			{
				// The arrow tween ends at y 85, the same local height ClickEnemyPlayerButton gives
				// the arrow when it attaches it to an enemy.
				tp.from = new Vector3( 0f, 150f, 0f );
				tp.to = new Vector3( 0f, 85f, 0f );
			}
		}
		selectEnemyArrowObj.SetActive( false );

		{
			// The field's current value serves as the default when nothing has been saved yet.
			optionGradeCircleValue = PlayerPrefs.GetInt( "optionGradeCircleValue", optionGradeCircleValue );
		}
		
		{
			optionCameraZoomValue = PlayerPrefs.GetInt( "optionCameraZoomValue", optionCameraZoomValue );
		}

		// The circles stay hidden until Update attaches them to player objects.
		for ( int i = 0; i < 11; ++i )
		{
			playerCircleSprite[ i ].gameObject.SetActive( false );
		}

		basePossesionSpriteSize[ 0 ] = possesionSprite[ 0 ].cachedTransform.localScale;
		basePossesionSpriteSize[ 1 ] = possesionSprite[ 1 ].cachedTransform.localScale;

		// The cast to int drops any fraction of the configured value.
		possesionUpdateInterval = (int) GameManager.Instance.GV( 104601 );
		prevPossesion = 50f;

		selectEnemyStatNameLabel[ 0 ].text = GameManager.Instance.GetLocalizationSystemTxt( 1885 );
		selectEnemyStatNameLabel[ 1 ].text = GameManager.Instance.GetLocalizationSystemTxt( 1886 );
		// This label is set to 1888 here, then switched between 1887 and 1888 by
		// ClickEnemyPlayerButton depending on whether the enemy is a goalkeeper.
		selectEnemyStatNameLabel[ 2 ].text = GameManager.Instance.GetLocalizationSystemTxt( 1888 );
		selectEnemyStatNameLabel[ 3 ].text = GameManager.Instance.GetLocalizationSystemTxt( 1889 );
		selectEnemyStatNameLabel[ 4 ].text = GameManager.Instance.GetLocalizationSystemTxt( 1890 );
		selectEnemyStatNameLabel[ 5 ].text = GameManager.Instance.GetLocalizationSystemTxt( 1891 );
	}
	
	// Update is called once per frame
	void Update () {
		// Everything below is skipped while gamePlay is false, so the tooltip, popup and gauge
		// timers do not run then.
		if ( GameManager.Instance.gamePlay == false )
		{
			return;
		}

		// Only the first card's player is checked, but the loop that follows reads the players of
		// all eleven cards.
		if ( bInitPlayerCircle == false && GameManager.Instance.gamePlayMyTeamCardList[ 0 ].player != null )
		{
			bInitPlayerCircle = true;

			for ( int i = 0; i < 11; ++i )
			{
				Player player = GameManager.Instance.gamePlayMyTeamCardList[ i ].player;
				// Parenting to the player's minimap object makes the circle follow that player.
				// The local position and scale are then reset relative to the new parent.
				playerCircleSprite[ i ].gameObject.transform.parent = player.miniPlayerObj.transform;
				playerCircleSprite[ i ].gameObject.transform.localPosition = new UnityEngine.Vector3( 0f, 0f, 10f );
				playerCircleSprite[ i ].gameObject.transform.localScale = UnityEngine.Vector3.one * 1.5f;
				playerCircleSprite[ i ].gameObject.transform.localRotation = UnityEngine.Quaternion.identity;
				playerCircleSprite[ i ].gameObject.SetActive( true );
			}

			// Applies the current grade-circle option as soon as the circles are attached.
			UpdateGradeCircle();
		}

		// 선수 상세 정보가 계속 항상 바라보게 함. 사이드가 바뀐 경우
		if ( GameManager.Instance.bMyTeamAttackDirectionIsLeft == true )
		{
			// Only the sign of x flips and its size is kept. For example, x = 300 becomes -300
			// when attacking left, and -300 becomes 300 when attacking right.
			if ( selectEnemyPlayerInfoParentObj.transform.localPosition.x > 0f )
			{
				UnityEngine.Vector3 v = selectEnemyPlayerInfoParentObj.transform.localPosition;
				v.x = -UnityEngine.Mathf.Abs( v.x );
				selectEnemyPlayerInfoParentObj.transform.localPosition = v;
			}
		}
		else
		{
			if ( selectEnemyPlayerInfoParentObj.transform.localPosition.x < 0f )
			{
				UnityEngine.Vector3 v = selectEnemyPlayerInfoParentObj.transform.localPosition;
				v.x = UnityEngine.Mathf.Abs( v.x );
				selectEnemyPlayerInfoParentObj.transform.localPosition = v;
			}
		}

		// 부스트 아이템 툴팁 시간이 지났으면 닫음.
		for ( int i = 0; i < 6; ++i )
		{
			// A tooltip closes 3 seconds after it opened. The -1 keeps it from being checked
			// again.
			if ( boostOpenTime[ i ] >= 0f && boostOpenTime[ i ] + 3f < MTime.time )
			{
				boostOpenTime[ i ] = -1f;
				tooltipObj[ i ].SetActive( false );
			}
		}

		// Runs every frame but returns early unless the attack side differs from the current
		// layout.
		UpdateBoostItemPos();

		if ( selectEnemyTime >= 0f && selectEnemyTime + 5f < MTime.time )
		{
			selectEnemyTime = -1f;
			selectEnemyPlayerInfoParentObj.SetActive( false );
			selectEnemyArrowObj.SetActive( false );
		}

		// The cast applies to playTime_min before the integer division. For example, 12.7 minutes
		// with an interval of 5 gives 12 / 5 = 2.
		int currPossesionUpdateUnit = (int)GameManager.Instance.m_MiniMapPlay.playTime_min / possesionUpdateInterval;
		if ( currPossesionUpdateUnit != lastPossesionUpdateUnit )
		{
			UpdatePossesionGauge();
			lastPossesionUpdateUnit = currPossesionUpdateUnit;
		}
	}

	void UpdateBoostItemPos()
	{
		// Attacking left places the panel at the right x position, and the other side uses the
		// left one. Both checks return when the layout already matches, so the item slots are
		// filled only on the first call and whenever the side changes.
		if ( GameManager.Instance.bMyTeamAttackDirectionIsLeft == true )
		{
			if ( boostItemPos == 2 )
			{
				return;
			}
			boostItemPos = 2;
			boosterPanelObj.transform.localPosition = new UnityEngine.Vector3( boostItemRightPosX, 0f, 0f );
		}
		if ( GameManager.Instance.bMyTeamAttackDirectionIsLeft == false )
		{
			if ( boostItemPos == 1 )
			{
				return;
			}
			boostItemPos = 1;
			boosterPanelObj.transform.localPosition = new UnityEngine.Vector3( boostItemLeftPosX, 0f, 0f );
		}
		
		// Packs the ids of up to four boost items and two random items, skipping those that are 0
		// or less, into the front of the array. The remaining entries stay 0.
		int[] currItemIndex = new int[ 6 ];
		int currUseItemCount = 0;
		
		for ( int i = 0; i < 4; ++i )
		{
			if ( GameManager.Instance.myTeamUseBoostItemInGame[ i ] > 0 )
			{
				currItemIndex[ currUseItemCount++ ] = GameManager.Instance.myTeamUseBoostItemInGame[ i ];
			}
		}
		for ( int i = 0; i < 2; ++i )
		{
			if ( GameManager.Instance.myTeamUseRandomItemInGame[ i ] > 0 )
			{
				currItemIndex[ currUseItemCount++ ] = GameManager.Instance.myTeamUseRandomItemInGame[ i ];
			}
		}

		int use_item_id = 0;
		int i_obj = 0;
		// The left layout fills slots from index 0 upward. The right layout rotates by the number
		// of unused slots so the used items land in the last slots. For example, with 2 items, (i
		// + 4) % 6 sends ids 0 and 1 to slots 4 and 5 and the empty ids to slots 0 to 3.
		for ( int i = 0; i < 6; ++i )
		{
			// 왼쪽일 경우 아래에서 위로
			if ( boostItemPos == 1 )
			{
				use_item_id = currItemIndex[ i ];
				i_obj = i;
			}
			// 오른쪽일 경우 위에서 아래로
			else if ( boostItemPos == 2 )
			{
				use_item_id = currItemIndex[ i ];
				i_obj = ( i + ( 6 - currUseItemCount ) ) % 6;
			}

			if ( use_item_id > 0 )
			{
				boostItemObj[ i_obj ].SetActive( true );
				GameManager.ItemBoostCard ibc = GameManager.Instance.GetItemBoostCard( use_item_id );
				// When no card is found, the slot stays visible with whatever sprite and tooltip
				// text it already had.
				if ( ibc != null )
				{
					boostItemButtonSprite[ i_obj ].spriteName = ibc.spriteName;
					tooltipLabel[ i_obj ].text = ibc.explain;
				}
			}
			else
			{
				boostItemObj[ i_obj ].SetActive( false );
			}
		}

		// Every tooltip is closed because the slot contents may have moved.
		for ( int i = 0; i < 6; ++i )
		{
			boostOpenTime[ i ] = -1f;
			tooltipObj[ i ].SetActive( false );
		}
	}

	/// <summary>
	/// Slot handlers numbered 1 to 6 map to indexes 0 to 5.
	/// </summary>
	void ClickBoostItem1()
	{
		ShowBoostItemTooltip( 0 );
	}
	void ClickBoostItem2()
	{
		ShowBoostItemTooltip( 1 );
	}
	void ClickBoostItem3()
	{
		ShowBoostItemTooltip( 2 );
	}
	void ClickBoostItem4()
	{
		ShowBoostItemTooltip( 3 );
	}
	void ClickBoostItem5()
	{
		ShowBoostItemTooltip( 4 );
	}
	void ClickBoostItem6()
	{
		ShowBoostItemTooltip( 5 );
	}

	/// <summary>
	/// Only one tooltip is open at a time. Opening the same one again restarts its 3 second timer.
	/// </summary>
	void ShowBoostItemTooltip( int index )
	{
		for ( int i = 0; i < 6; ++i )
		{
			if ( index == i )
			{
				boostOpenTime[ i ] = MTime.time;
				tooltipObj[ i ].SetActive( true );
			}
			else
			{
				boostOpenTime[ i ] = -1f;
				tooltipObj[ i ].SetActive( false );
			}
		}
	}

	void OpenPausePanel()
	{
		// The pause request is ignored while CutinPlayer.slowTime is set, or while the scene
		// object named PauseBtn has its BoxCollider disabled.
		if ( CutinPlayer.slowTime == true )
		{
			return;
		}

		if ( GameObject.Find( "PauseBtn" ).GetComponent<BoxCollider>().enabled == false )
		{
			return;
		}

		// ClickPauseBtn(true) is also the call ClickPauseResumeButton makes. The panel opens only
		// if pauseGamePlay reads true after the call.
		GameManager.Instance.uiManagerComp.ClickPauseBtn( true );
		if ( GameManager.Instance.pauseGamePlay == true )
		{
			UpdatePauseUI();

			pausePanelObj.SetActive( true );
			// The quit confirmation starts hidden each time the panel opens.
			puasePopupObj.SetActive( false );
		}
	}

	/// <summary>
	/// The selected option's button is disabled and given the selected sprite and gold label, while
	/// the other buttons stay enabled. Option values outside the handled cases leave their group
	/// unchanged.
	/// </summary>
	void UpdatePauseUI()
	{
		if ( optionGradeCircleValue == 0 )
		{
			pauseGradeCircleHideButton.isEnabled = false;
			pauseGradeCircleShowButton.isEnabled = true;
			pauseGradeCircleHideButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseGradeCircleShowButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseGradeCircleHideLabel.color = pauseSelectLabelColor;
			pauseGradeCircleShowLabel.color = pauseNormalLabelColor;
		}
		else if ( optionGradeCircleValue == 1 )
		{
			pauseGradeCircleHideButton.isEnabled = true;
			pauseGradeCircleShowButton.isEnabled = false;
			pauseGradeCircleHideButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseGradeCircleShowButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseGradeCircleHideLabel.color = pauseNormalLabelColor;
			pauseGradeCircleShowLabel.color = pauseSelectLabelColor;
		}
		
		if ( optionCameraZoomValue == 0 )
		{
			pauseCameraZoom1Button.isEnabled = false;
			pauseCameraZoom2Button.isEnabled = true;
			pauseCameraZoom3Button.isEnabled = true;
			pauseCameraZoom1ButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseCameraZoom2ButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseCameraZoom3ButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseCameraZoom1Label.color = pauseSelectLabelColor;
			pauseCameraZoom2Label.color = pauseNormalLabelColor;
			pauseCameraZoom3Label.color = pauseNormalLabelColor;
		}
		else if ( optionCameraZoomValue == 1 )
		{
			pauseCameraZoom1Button.isEnabled = true;
			pauseCameraZoom2Button.isEnabled = false;
			pauseCameraZoom3Button.isEnabled = true;
			pauseCameraZoom1ButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseCameraZoom2ButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseCameraZoom3ButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseCameraZoom1Label.color = pauseNormalLabelColor;
			pauseCameraZoom2Label.color = pauseSelectLabelColor;
			pauseCameraZoom3Label.color = pauseNormalLabelColor;
		}
		else if ( optionCameraZoomValue == 2 )
		{
			pauseCameraZoom1Button.isEnabled = true;
			pauseCameraZoom2Button.isEnabled = true;
			pauseCameraZoom3Button.isEnabled = false;
			pauseCameraZoom1ButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseCameraZoom2ButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseCameraZoom3ButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseCameraZoom1Label.color = pauseNormalLabelColor;
			pauseCameraZoom2Label.color = pauseNormalLabelColor;
			pauseCameraZoom3Label.color = pauseSelectLabelColor;
		}
	}

	/// <summary>
	/// With the option at 0 every circle uses the plain sprite. Otherwise grades map in pairs, so
	/// grade 4 gives the rare sprite, and grade 35 gives the legend sprite. Grades not listed, such
	/// as 9 to 34, keep the sprite they already had.
	/// </summary>
	void UpdateGradeCircle()
	{
		for ( int i = 0; i < 11; ++i )
		{
			if ( optionGradeCircleValue == 0 )
			{
				playerCircleSprite[ i ].SetSprite( "character_position-circle_normal" );
			}
			else
			{
				int grade = GameManager.Instance.gamePlayMyTeamCardList[ i ].tableOriginCardInfo.grade;
				switch ( grade )
				{
				case 0:
					playerCircleSprite[ i ].SetSprite( "character_position-circle_normal_normal" );
					break;
				case 1:
				case 2:
					playerCircleSprite[ i ].SetSprite( "character_position-circle_normal_special" );
					break;
				case 3:
				case 4:
					playerCircleSprite[ i ].SetSprite( "character_position-circle_normal_rare" );
					break;
				case 5:
				case 6:
					playerCircleSprite[ i ].SetSprite( "character_position-circle_normal_elite" );
					break;
				case 7:
				case 8:
					playerCircleSprite[ i ].SetSprite( "character_position-circle_normal_master" );
					break;
				case 35:
					playerCircleSprite[ i ].SetSprite( "character_position-circle_normal_legend" );
					break;
				}
			}
		}
	}

	void ClickPauseGradeCircleHideButton()
	{
		optionGradeCircleValue = 0;
		// The choice is saved right away, so Start in a later match reads it back.
		PlayerPrefs.SetInt( "optionGradeCircleValue", optionGradeCircleValue );
		UpdatePauseUI();
		UpdateGradeCircle();
	}
	void ClickPauseGradeCircleShowButton()
	{
		optionGradeCircleValue = 1;
		PlayerPrefs.SetInt( "optionGradeCircleValue", optionGradeCircleValue );
		UpdatePauseUI();
		UpdateGradeCircle();
	}

	void ClickPauseResumeButton()
	{
		GameManager.Instance.uiManagerComp.ClickPauseBtn( true );
		pausePanelObj.SetActive( false );
	}

	void ClickPauseQuitButton()
	{
		puasePopupObj.SetActive( true );
		// The confirmation text depends on whether this is a super cup game.
		if ( GameManager.Instance.superCupModeGame == true )
		{
			pausePopupLabel.text = GameManager.Instance.GetLocalizationSystemTxt( 1898 );
		}
		else
		{
			pausePopupLabel.text = GameManager.Instance.GetLocalizationSystemTxt( 1899 );
		}
	}

	void ClickPausePopupOkButton()
	{
		// Both buttons stay disabled until NetStopPlayResult runs, so a second request cannot be
		// sent while one is pending.
		pausePopupOkButton.isEnabled = false;
		pausePopupCancelButton.isEnabled = false;

		if ( GameManager.Instance.superCupModeGame == true )
		{
			// The request code is 9 for a super cup game. Otherwise it is 2 or 3, depending on
			// whether battleGameType.v is 0.
			NetManager.Instance.StopPlayRequest( NetStopPlayResult, 9 );
		}
		else
		{
			// 기권 처리
			NetManager.Instance.StopPlayRequest( NetStopPlayResult, GameManager.Instance.battleGameType.v == 0 ? 2 : 3 );
		}
	}

	void NetStopPlayResult( bool bSuccess, int resultValue )
	{
		// On success the game is given up. On failure both buttons are enabled again so the player
		// can retry or cancel.
		if ( bSuccess == true )
		{
			GameManager.Instance.GiveupGame();
		}
		else
		{
			pausePopupOkButton.isEnabled = true;
			pausePopupCancelButton.isEnabled = true;
		}
	}

	void ClickPausePopupCancelButton()
	{
		puasePopupObj.SetActive( false );
	}

	void ClickEnemyPlayerButton()
	{
		// 게임이 시작되지 않았을 경우를 대비
		if ( GameManager.Instance.m_MiniMapPlay == null || GameManager.Instance.m_MiniMapPlay.ball == null )
		{
			return;
		}

		// Converts the mouse position from screen pixels to a 1280 by 720 space centred on the
		// screen. For example, a click at (1440, 540) on a 1920 by 1080 screen becomes (480, 0),
		// and then (320, 0) after scaling.
		UnityEngine.Vector3 mousePos = UnityEngine.Input.mousePosition - new UnityEngine.Vector3( UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.5f, 0f );
		mousePos.x *= ( 1280f / UnityEngine.Screen.width );
		mousePos.y *= ( 720f / UnityEngine.Screen.height );
		Player closestPlayer = null;
		float closestDistanceMouse = float.MaxValue;

		FormulaValue fm = GameManager.Instance.fm;
		// Checks the eleven enemies and keeps the nearest one that lies within the fm._104301.v
		// radius. Because the comparison is strict, a tie keeps the lower index.
		for ( int i = 0; i < 11; ++i )
		{
			Player target = GameManager.Instance.m_MiniMapPlay.enemy[ i ];

			UnityEngine.Vector3 targetPos = target.GetMiniPlayerObjPos();
			// Setting z to 0 makes the distance two-dimensional.
			targetPos.z = 0f;

			// 마우스 클릭에 가까운 선수를 찾아냄.
			float currentDistanceMouse = UnityEngine.Vector3.Distance( mousePos, targetPos );
			if ( currentDistanceMouse < closestDistanceMouse &&
			     currentDistanceMouse < fm._104301.v )
			{
				closestDistanceMouse = currentDistanceMouse;
				closestPlayer = target;
			}
		}

		if ( closestPlayer != null )
		{
			// The card component used depends on whether the game mode is BATTLE_MINIMAP_MODE.
			if ( GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE )
			{
				selectEnemyPlayerCard.MakePlayerCard( closestPlayer.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
			}
			else
			{
				selectEnemyPlayerCardGlobal.MakePlayerCard( closestPlayer.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
			}
		}
		else
		{
			// A click that finds no enemy in range closes any open popup and its arrow.
			selectEnemyTime = -1f;
			selectEnemyArrowObj.SetActive( false );
			selectEnemyPlayerInfoParentObj.SetActive( false );
			return;
		}

		// A goalkeeper gets its own background and a different name on stat row 2, matching
		// GetPlayerStat, which maps that row to catch for goalkeepers.
		if ( closestPlayer.myPositionType == Player.PositionType.GOALKEEPER )
		{
			selectEnemyNormalPlayerBgObj.SetActive( false );
			selectEnemyGoalkeeperPlayerBgObj.SetActive( true );

			for ( int i = 0; i < 6; ++i )
			{
				selectEnemyStatLabel[ i ].text = GetPlayerStat( i, closestPlayer );
			}

			selectEnemyStatNameLabel[ 2 ].text = GameManager.Instance.GetLocalizationSystemTxt( 1887 );
		}
		else
		{
			selectEnemyNormalPlayerBgObj.SetActive( true );
			selectEnemyGoalkeeperPlayerBgObj.SetActive( false );

			for ( int i = 0; i < 6; ++i )
			{
				selectEnemyStatLabel[ i ].text = GetPlayerStat( i, closestPlayer );
			}
		 
			selectEnemyStatNameLabel[ 2 ].text = GameManager.Instance.GetLocalizationSystemTxt( 1888 );
		}

		// Attaches the arrow to the enemy's minimap object at the height where its tween ends.
		selectEnemyArrowObj.transform.parent = closestPlayer.miniPlayerObj.transform;
		selectEnemyArrowObj.transform.localPosition = new UnityEngine.Vector3( 0f, 85f, 0f );
		selectEnemyArrowObj.transform.localScale = UnityEngine.Vector3.one;
		selectEnemyArrowObj.transform.localRotation = UnityEngine.Quaternion.identity;
		selectEnemyArrowObj.SetActive( true );

		if ( GameManager.Instance.bMyTeamAttackDirectionIsLeft == true )
		{
			selectEnemyPlayerBgLeftObj.SetActive( true );
			selectEnemyPlayerBgRightObj.SetActive( false );
		}
		else
		{
			selectEnemyPlayerBgLeftObj.SetActive( false );
			selectEnemyPlayerBgRightObj.SetActive( true );
		}

		selectEnemyPlayerInfoParentObj.SetActive( true );
		// Starts the 5 second auto-close. Clicking again restarts it.
		selectEnemyTime = MTime.time;
	}

	/// <summary>
	/// Maps the row index to a stat. The mapping is the identity except that row 2 of a goalkeeper
	/// maps to catch (6). An index outside 0 to 5 leaves statValue at 0 and shows stamina. The
	/// result is the base value cut to an int, followed by a yellow "+bonus" tag when the bonus is
	/// above 0. For example, a base of 72.9 with a bonus of 5.4 gives "72 [ffff00]+5[-]".
	/// </summary>
	string GetPlayerStat( int index, Player player )
	{
		string returnValue = string.Empty;
		int statValue = 0;

		if ( player.myPositionType == Player.PositionType.GOALKEEPER )
		{
			switch ( index )
			{
			case 0: statValue = 0; break;
			case 1: statValue = 1; break;
			case 2: statValue = 6; break;
			case 3: statValue = 3; break;
			case 4: statValue = 4; break;
			case 5: statValue = 5; break;
			}
		}
		else
		{
			switch ( index )
			{
			case 0: statValue = 0; break;
			case 1: statValue = 1; break;
			case 2: statValue = 2; break;
			case 3: statValue = 3; break;
			case 4: statValue = 4; break;
			case 5: statValue = 5; break;
			}
		}
		if ( statValue == 0 )
		{
			if ( player.playerInfo.add_stamina_ability.v > 0f )
			{
				returnValue = string.Format( "{0} [ffff00]+{1}[-]", (int)player.playerInfo.tableOriginCardInfo.stamina_ability, (int)player.playerInfo.add_stamina_ability.v );
			}
			else
			{
				returnValue = string.Format( "{0}", (int)player.playerInfo.tableOriginCardInfo.stamina_ability );
			}
		}
		else if ( statValue == 1 )
		{
			if ( player.playerInfo.add_shoot_ability.v > 0f )
			{
				returnValue = string.Format( "{0} [ffff00]+{1}[-]", (int)player.playerInfo.tableOriginCardInfo.shoot_ability, (int)player.playerInfo.add_shoot_ability.v );
			}
			else
			{
				returnValue = string.Format( "{0}", (int)player.playerInfo.tableOriginCardInfo.shoot_ability );
			}
		}
		else if ( statValue == 2 )
		{
			if ( player.playerInfo.add_dribble_ability.v > 0f )
			{
				returnValue = string.Format( "{0} [ffff00]+{1}[-]", (int)player.playerInfo.tableOriginCardInfo.dribble_ability, (int)player.playerInfo.add_dribble_ability.v );
			}
			else
			{
				returnValue = string.Format( "{0}", (int)player.playerInfo.tableOriginCardInfo.dribble_ability );
			}
		}
		else if ( statValue == 3 )
		{
			if ( player.playerInfo.add_passing_ability.v > 0f )
			{
				returnValue = string.Format( "{0} [ffff00]+{1}[-]", (int)player.playerInfo.tableOriginCardInfo.passing_ability, (int)player.playerInfo.add_passing_ability.v );
			}
			else
			{
				returnValue = string.Format( "{0}", (int)player.playerInfo.tableOriginCardInfo.passing_ability );
			}
		}
		else if ( statValue == 4 )
		{
			if ( player.playerInfo.add_defensive_ability.v > 0f )
			{
				returnValue = string.Format( "{0} [ffff00]+{1}[-]", (int)player.playerInfo.tableOriginCardInfo.defensive_ability, (int)player.playerInfo.add_defensive_ability.v );
			}
			else
			{
				returnValue = string.Format( "{0}", (int)player.playerInfo.tableOriginCardInfo.defensive_ability );
			}
		}
		else if ( statValue == 5 )
		{
			if ( player.playerInfo.add_speed_ability.v > 0f )
			{
				returnValue = string.Format( "{0} [ffff00]+{1}[-]", (int)player.playerInfo.tableOriginCardInfo.speed_ability, (int)player.playerInfo.add_speed_ability.v );
			}
			else
			{
				returnValue = string.Format( "{0}", (int)player.playerInfo.tableOriginCardInfo.speed_ability );
			}
		}
		else if ( statValue == 6 )
		{
			if ( player.playerInfo.add_catch_ability.v > 0f )
			{
				returnValue = string.Format( "{0} [ffff00]+{1}[-]", (int)player.playerInfo.tableOriginCardInfo.catch_ability, (int)player.playerInfo.add_catch_ability.v );
			}
			else
			{
				returnValue = string.Format( "{0}", (int)player.playerInfo.tableOriginCardInfo.catch_ability );
			}
		}

		return returnValue;
	}

	public void SwapPossesionGauge()
	{
		// Swaps the two labels' positions and the two sprites' positions. Both sprites are set to
		// an absolute 180 degree turn about Y, so a second call swaps the positions back but
		// leaves the rotation unchanged.
		UnityEngine.Vector3 temp = possesionLabel[ 0 ].cachedTransform.localPosition;
		possesionLabel[ 0 ].cachedTransform.localPosition = possesionLabel[ 1 ].cachedTransform.localPosition;
		possesionLabel[ 1 ].cachedTransform.localPosition = temp;

		possesionSprite[ 0 ].cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis( 180f, UnityEngine.Vector3.up );
		possesionSprite[ 1 ].cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis( 180f, UnityEngine.Vector3.up );
		temp = possesionSprite[ 0 ].cachedTransform.localPosition;
		possesionSprite[ 0 ].cachedTransform.localPosition = possesionSprite[ 1 ].cachedTransform.localPosition;
		possesionSprite[ 1 ].cachedTransform.localPosition = temp;
	}

	void UpdatePossesionGauge()
	{
		// Nothing is redrawn unless the value has changed since the last push.
		float currPossesion = GameManager.Instance.myBallPossesion;

		if ( currPossesion != prevPossesion )
		{
			// The labels use the clamped integer, while the widths below use the raw float.
			int myPoss = (int)currPossesion;
			myPoss = UnityEngine.Mathf.Clamp( myPoss, 0, 100 );
			int enemyPoss = 100 - myPoss;

			possesionLabel[ 0 ].text = myPoss + "%";
			possesionLabel[ 1 ].text = enemyPoss + "%";

			UnityEngine.Vector3 targetSpriteSize = basePossesionSpriteSize[ 0 ];
			// The width is scaled around a fixed 25 units. At 50 it equals the base width, at 0 it
			// is 25, and at 100 it is 2 × base − 25. For example, with a base of 200 and
			// possession 60: 175 × 1.2 + 25 = 235 for the player and 175 × 0.8 + 25 = 165 for the
			// enemy.
			targetSpriteSize.x = ( targetSpriteSize.x - 25f ) * ( currPossesion * 0.02f ) + 25f;
			UnityEngine.Vector3 enemySpriteSize = basePossesionSpriteSize[ 1 ];
			enemySpriteSize.x = ( enemySpriteSize.x - 25f ) * ( ( 100f - currPossesion ) * 0.02f ) + 25f;

			// Both bars tween to their new widths over 0.5 seconds.
			TweenScale.Begin( possesionSprite[ 0 ].gameObject, 0.5f, targetSpriteSize );
			TweenScale.Begin( possesionSprite[ 1 ].gameObject, 0.5f, enemySpriteSize );
			prevPossesion = currPossesion;
		}
	}

	void ClickPauseCameraZoom1Button()
	{
		optionCameraZoomValue = 0;
		// Saves the index, refreshes the pause buttons, then sets both the current and base cut-in
		// zoom to the configured value for this level. The Zoom2 and Zoom3 handlers below follow
		// the same steps with indexes 1 and 2.
		PlayerPrefs.SetInt( "optionCameraZoomValue", optionCameraZoomValue );
		UpdatePauseUI();
		
		FormulaValue fm = GameManager.Instance.fm;
		CutinPlayer.zoomValue = fm._103521.v;
		CutinPlayer.BaseZoomValue = fm._103521.v;
	}

	void ClickPauseCameraZoom2Button()
	{
		optionCameraZoomValue = 1;
		PlayerPrefs.SetInt( "optionCameraZoomValue", optionCameraZoomValue );
		UpdatePauseUI();
		
		FormulaValue fm = GameManager.Instance.fm;
		CutinPlayer.zoomValue = fm._103522.v;
		CutinPlayer.BaseZoomValue = fm._103522.v;
	}

	void ClickPauseCameraZoom3Button()
	{
		optionCameraZoomValue = 2;
		PlayerPrefs.SetInt( "optionCameraZoomValue", optionCameraZoomValue );
		UpdatePauseUI();
		
		FormulaValue fm = GameManager.Instance.fm;
		CutinPlayer.zoomValue = fm._103523.v;
		CutinPlayer.BaseZoomValue = fm._103523.v;
	}
}
