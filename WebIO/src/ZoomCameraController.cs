/*
 * Runs the zoomed camera over the 2D match view and the on-screen controls for the user's team.
 * Three control modes are handled: stick and buttons (ANALOG_MODE), taps and swipes (TOUCH_MODE)
 * and automatic play (AI_MODE). Initialize must run before Update does any work, since it caches
 * cameras and buttons, loads saved options from PlayerPrefs and calls UpdateMode, which writes the
 * public static zoom and scale fields. Each frame Update turns input into move targets, passes,
 * shots, crosses and tackles on the Ball and Player objects reached through GameManager, and picks
 * the defender to steer. It also refreshes the selection markers, the cross target and any auto
 * zoom, then eases the camera toward its target. The pause-panel handlers save changed options and
 * apply them again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZoomCameraController : MonoBehaviour
{
	/// <summary>
	/// Members are numbered from 1 so that ANALOG, TOUCH and AI are 1, 2 and 3. UpdateMode saves
	/// these numbers under "actionplaymode" and "actionplaymode2", and Initialize casts the saved
	/// ints back to this enum.
	/// </summary>
	public enum ControllMode
	{
		ANALOG_MODE = 1,
		TOUCH_MODE,
		AI_MODE
	}

	// inspector 설정
	public GameObject shootButtonObj;
	public GameObject passButtonObj;
	public GameObject throughPassSpriteObj;	
	public GameObject throughPassCollider;
	public GameObject pressButtonObj;
	public GameObject tackleSpriteObj;
	public GameObject tackleButtonObj;	
	public GameObject maskButtonObj;
	public GameObject stickbgObj;
	public GameObject stickObj;
	public GameObject stickPanel;
	/// <summary>
	/// ShowResultTimeLine and ShowResultReward deactivate every element of this array, so each slot
	/// must be assigned in the inspector.
	/// </summary>
	public GameObject[] hideObjectForResultPanel = new GameObject[5];
	public GameObject controllPanel1;
	public GameObject controllPanel2;
	public GameObject controllPanel3;
	public GameObject controllPanel4;
	public GameObject controllPanel5;
	public UIButton maskButton;
	public UISprite maskButtonGaugeSprite;
	public UILabel shootButtonLable;
	public UILabel passButtonLabel;
	/// <summary>
	/// True while the shoot and pass labels show the heading text. Update uses it to change the
	/// labels only on the frame the cross state starts or ends, not on every frame.
	/// </summary>
	private bool bSetHeadingButton = false;
	public static float headOffsetY;
	public static float headOffsetYForGoalKeeper;
	/// <summary>
	/// Update sets this to true at the start of input handling and clears it in AI and touch modes,
	/// or when the stick is released. The static PlayerUpdate moves a player by hand only while it
	/// is true.
	/// </summary>
	public static bool zoomPlay;
	/// <summary>
	/// The user-team player the user currently steers on defence. UpdatePressPlayer chooses it, the
	/// stick and tackle act on it, and UpdateSelectCircleArrow attaches the selection effect to it.
	/// </summary>
	public static Player pressDefensePlayer;
	/// <summary>
	/// Set by PressPressButton and cleared by ReleasePressState. While it is true, the analog
	/// defence branch of Update stops steering pressDefensePlayer and centres the stick.
	/// </summary>
	public static bool pressedPressState;
	public static bool showAllPlayerName;
	/// <summary>
	/// Copy of pressDefensePlayer from the end of the previous UpdatePressPlayer call. It tells
	/// that method whether a defender was already chosen.
	/// </summary>
	private Player prevPressDefensePlayer;
	/// <summary>
	/// Distance from the ball owner to the defender at the moment the defender was chosen.
	/// UpdatePressPlayer compares later distances with it to tell whether the defender is closing
	/// in.
	/// </summary>
	private float prevPressDefensePlayerBallDistance;
	/// <summary>
	/// Time the defender last got closer than its starting distance, or the time it was chosen.
	/// UpdatePressPlayer switches defenders once this is too long ago.
	/// </summary>
	private float prevPressDefensePlayerBallFarStartTime;
	/// <summary>
	/// Time the current defender was chosen. UpdatePressPlayer uses it both for the minimum hold
	/// before a reconsideration and for the maximum hold.
	/// </summary>
	private float prevPressDefensePlayerStartTime;

	/// <summary>
	/// The non-AI mode the user picked, set from optionControllTypeValue. ChangeMode switches back
	/// to it when leaving AI mode.
	/// </summary>
	private ControllMode actionControllMode = ControllMode.ANALOG_MODE;
	/// <summary>
	/// Current mode, shared as a static. Initialize loads it from PlayerPrefs, the tutorial checks
	/// there force ANALOG, and multiplayer forces AI.
	/// </summary>
	public static ControllMode controllMode = ControllMode.AI_MODE;

	/// <summary>
	/// MTime time at which the pass hold began. Update resets it to the current time on every frame
	/// the pass button is not held, so GetLongPassTimeRate measures only the current hold.
	/// </summary>
	private float passPressTime = -1f;
	
	private float shootPressTime = -1f;
	/// <summary>
	/// Charge of the last shot: ReleaseShootButton stores GetShootTimeRate here, PressShootButton
	/// resets it to 0, and the initial value is -1.
	/// </summary>
	public float shootGaugeRate {
		get {
			return shootGaugeRateValue;
		}
	}

	/// <summary>
	/// Render scale values shared as statics. SetBattleGameOptionValues and
	/// SetSingleGameAnalogOptionValues overwrite them with formula values, so these initial numbers
	/// hold only until one of those setters runs.
	/// </summary>
	public static float ballScaleMul = 1f;
	public static float playerScaleMul = 1f;
	public static float headScaleMul = 1f;
	public static float ballOffsetX = 1f;
	public static float playerNameMul = 1f;
	/// <summary>
	/// Magnification of the field camera. The tk2dCamera native resolution is set to 1280/zoomValue
	/// by 720/zoomValue, so 2 gives 640x360, which shows a quarter of the 1280x720 area.
	/// </summary>
	public static float zoomValue = 2f;
	public static float cameraMoveSpeed = 5f;
	public static float touchModeEffectScale = 200f;
	/// <summary>
	/// InitFieldInfo sets these to 650 and 420 and derives the camera clamp margins from them.
	/// </summary>
	public static float halfMoveScreenX = 608f;
	public static float halfMoveScreenY = 320f;
	
	/// <summary>
	/// Guards the one-time part of Initialize. That method can be called again; later calls skip
	/// the component lookups and the trail setup.
	/// </summary>
	private bool bInit;
	private UIButton shootButton;
	private UIButton passButton;
	
	public GameObject changeModeButtonObj;
	private GameObject changeModeButtonAutoEffectObj;
	private UISprite changeModeSprite;
	public UILabel changeModeLabel;
	
	public GameObject NGUICameraObj;
	private Camera nguiCamera;
	
	private GameObject touchModeSelectEffect;
	/// <summary>
	/// Pool of idle tap effects. GetTouchModeSelectEffect takes from here, and
	/// ReturnTouchModeSelectEffect puts effects back once their animation stops.
	/// </summary>
	private List<GameObject> touchModeSelectEffectPoolList = new List<GameObject>();
	/// <summary>
	/// Tap effects currently playing. UpdateTouchModeSelectEffect moves finished ones back to the
	/// pool.
	/// </summary>
	private List<GameObject> touchModeSelectEffectUsingList = new List<GameObject>();
	
	/// <summary>
	/// Camera clamp margins set by InitFieldInfo: 640-650 = -10 and 360-420 = -60. Being negative,
	/// they let the camera move slightly past the 0 and 1280-1280/zoom bounds.
	/// </summary>
	private float moveScreenOffsetX;
	private float moveScreenOffsetY;
	public GameObject crossPressButtonCommandObj;
	
	private Vector3 passPressPos;
	private Vector3 shootPressPos;
	
	/// <summary>
	/// Set while the analog pass button is held. ShowThroughPassSpriteObj checks it after its 0.3 s
	/// wait, so a short tap never shows the through-pass sprite.
	/// </summary>
	private bool pressedPassButton;
	/// <summary>
	/// Set after a long touch fires a through pass. It stops the same hold from firing again, and
	/// it is cleared when the finger lifts.
	/// </summary>
	private bool touchModeThroughPass;
	/// <summary>
	/// Ball owner at the moment the touch began. A long press fires a through pass only if the same
	/// player still has the ball.
	/// </summary>
	private Player press1FingerBallOwner;	
	private Vector3 mouseDownPos;
	/// <summary>
	/// Time.time when the current touch began, or -1 when no touch is down. press1FingerTime holds
	/// how long the touch has lasted, which separates a tap (up to 0.5 s) from a long press.
	/// </summary>
	private float press1FingerStartTime = -1;
	private float press1FingerTime = -1;
	private float doubleClickTime = -1;
	public GameObject trailCameraObj;
	private Camera trailCamera;
	private TrailSprite touchTrailSpriteComp;
	/// <summary>
	/// One circle per user-team player index 0-10. UpdateSelectCircleArrow places them at z 51 over
	/// each player's minimap position.
	/// </summary>
	public GameObject[] myCircleObj = new GameObject[11];
	/// <summary>
	/// When false, the next Update snaps the camera straight to its target instead of easing toward
	/// it. The lucky-boy methods clear it to force a jump.
	/// </summary>
	private bool firstSet;
	private Vector3 destPos;
	
	public tk2dSprite selectCircleSprite;
	public tk2dSprite selectArrowSprite;
	/// <summary>
	/// Sprite id of the plain arrow, used when optionGradeCircleValue is 0. The array holds one
	/// arrow per card grade 0-9, filled in Awake.
	/// </summary>
	private int selectArrowSpriteId;
	private int[] selectArrowGradeSpriteId;
	
	private Camera myCamera;
	
	public GameObject PlayerPointArrowPanel;
	private MyTeamPointArrow myTeamPointArrow;
	
	public GameObject guidePointObj;
	public tk2dSprite guideLineSprite;
	private TrailSprite guideLineTrailSpriteComp;
	/// <summary>
	/// Player whose touch-drawn guide line is being built, or null.
	/// </summary>
	private Player guideLinePlayer;
	/// <summary>
	/// Set from guideLinePlayer when a press starts and cleared on release. Update reads it at the
	/// top of the frame, so taps and swipes are ignored for a press that was drawing a guide line.
	/// </summary>
	private Player guideLineClickPlayer;
	public GameObject touchTrailObj;
	public GameObject playerValidShooteffectobj;

	public GameObject crossPassTargetParentObj;
	public UISprite crossPassTargetFaceSprite;
	public UILabel crossPassTargetNameLabel;

	public GameObject pausePanelObj;
	public GameObject puasePopupObj;
	public UILabel pausePopupLabel;
	public UIButton pausePopupOkButton;
	public UIButton pausePopupCancelButton;
	public UIButton pauseCameraZoom1Button, pauseCameraZoom2Button, pauseCameraZoom3Button;
	public UIButton pauseControllPadButton, pauseControllTouchButton;
	public UIButton pauseGradeCircleShowButton, pauseGradeCircleHideButton;
	public UIButton pauseScoreBoardBigButton, pauseScoreBoardSmallButton;
	public UIButton pauseMinimapShowButton, pauseMinimapHideButton;
	public UISprite pauseCameraZoom1ButtonSprite, pauseCameraZoom2ButtonSprite, pauseCameraZoom3ButtonSprite;
	public UISprite pauseControllPadButtonSprite, pauseControllTouchButtonSprite;
	public UISprite pauseGradeCircleShowButtonSprite, pauseGradeCircleHideButtonSprite;
	public UISprite pauseScoreBoardBigButtonSprite, pauseScoreBoardSmallButtonSprite;
	public UISprite pauseMinimapShowButtonSprite, pauseMinimapHideButtonSprite;
	public UILabel pauseCameraZoom1Label, pauseCameraZoom2Label, pauseCameraZoom3Label;
	public UILabel pauseControllPadLabel, pauseControllTouchLabel;
	public UILabel pauseGradeCircleShowLabel, pauseGradeCircleHideLabel;
	public UILabel pauseScoreBoardBigLabel, pauseScoreBoardSmallLabel;
	public UILabel pauseMinimapShowLabel, pauseMinimapHideLabel;
	public UILabel pauseScoreBoardNameLabel;

	/// <summary>
	/// Label colours for the selected and unselected pause options, given as 0-255 channel values
	/// divided by 255.
	/// </summary>
	private Color pauseSelectLabelColor = new Color(254.0f / 255.0f, 215.0f / 255.0f, 0.0f / 255.0f);
	private Color pauseNormalLabelColor = new Color(165.0f / 255.0f, 243.0f / 255.0f, 254.0f / 255.0f);

	public MissionCompleteInGamePopup missionCompleteInGamePopup;
	
	private GameObject selectPlayerEffect;

	/// <summary>
	/// Set by the shoot and pass press handlers and cleared at the end of Update. A HUD button
	/// press therefore does not also count as a field tap in touch mode on the same frame.
	/// </summary>
	private bool bPressedButton;
	private bool bPressedPassButton;
	private bool bPressedShootButton;

	/// <summary>
	/// Replaced in Initialize by UIRoot.manualHeight. It scales NGUI camera world coordinates into
	/// UI pixels for the stick.
	/// </summary>
	float manualHeight = 720f;

	public GameObject cameraAnchorObj;
	InGameMyBoostItem inGameMyBoostItem;

	private float autoZoomInTime;
	private float autoZoomStopTime;
	private float autoZoomOutTime;
	private bool autoZoomShowEmoticon;
	/// <summary>
	/// Kind of auto zoom in progress, 0 when none. 1 resumes MTime and shows a random cheer text, 2
	/// pans the camera from the ball to the lucky player, and 3 is the return pan that
	/// UpdateAutoZoom switches to from 2.
	/// </summary>
	private byte autoZoomType;
	private bool dragMovePlay;
	/// <summary>
	/// Static so that PlayerUpdate can read it. It allows a player without the ball to be moved by
	/// the stick while the ball is loose or a misplaced pass is arriving.
	/// </summary>
	private static bool canMoveSelectPlayerStickMove;
	/// <summary>
	/// 0 selects the stick (ANALOG) and 1 selects touch; the value is saved under
	/// "optionControllTypeValue".
	/// </summary>
	private int optionControllTypeValue;
	private int optionScoreBoardValue;
	private int optionMinimapValue;
	/// <summary>
	/// Mouse button 0 state from the previous frame, written at the end of Update. Comparing it
	/// with the current state detects the frames where a press starts and ends.
	/// </summary>
	private bool bPrev0ButtonDown;
	public MultiGameDockPanel multiGameDockPanel;
	/// <summary>
	/// Long-pass charge captured by ReleasePassButton. ClickPassButton and the touch cross check
	/// require it to be at least 1 before a cross.
	/// </summary>
	private float longPassGaugeRateValue = -1f;
	private float shootGaugeRateValue = -1f;
	/// <summary>
	/// realtimeSinceStartup when the auto zoom began, or -1 when none is running. IsPlayingAutoZoom
	/// and the camera snap in Update both test it.
	/// </summary>
	private float autoZoomStartTime = -1f;
	/// <summary>
	/// Zoom the auto zoom eases toward. The base value keeps the zoom from before it began, so the
	/// end of the auto zoom can restore it.
	/// </summary>
	private float autoZoomWantZoomValue = 1f;
	private float autoZoomBaseZoomValue = 1f;
	private float autoZoomBaseCameraMoveSpeed = 1f;
	/// <summary>
	/// Pan endpoints for auto zoom types 2 and 3. Update places the camera at src + (dest - src) *
	/// autoZoomInterpValue.
	/// </summary>
	private Vector3 autoZoomSrcPos = Vector3.zero;
	private Vector3 autoZoomDestPos = Vector3.zero;
	private float autoZoomInterpValue = 1f;
	/// <summary>
	/// Stick direction stored while a loose or misplaced ball arrives. A later stick direction
	/// within 7.5 degrees of it does not take control, so the user must change direction to take
	/// control.
	/// </summary>
	private Vector3 selectPlayerStickMovePos = Vector3.zero;
	/// <summary>
	/// Cosine of 7.5 degrees, about 0.9914. Two normalised directions whose dot product is above
	/// this differ by less than 7.5 degrees.
	/// </summary>
	private float cos7_5 = Mathf.Cos(7.5f / 180f * Mathf.PI);
	public UILabel[] stageMissionLabels = new UILabel[3];
	/// <summary>
	/// Zoom option 0-2, saved under "optionCameraZoomValue". SetSingleGameAnalogOptionValues maps
	/// it to a formula zoom value.
	/// </summary>
	private int optionCameraZoomValue = 1;
	/// <summary>
	/// 0 shows plain circles plus a selection circle under the controlled player. 1 shows
	/// grade-coloured circles and grade arrows instead.
	/// </summary>
	private int optionGradeCircleValue = 1;

	/// <summary>
	/// Cycles the zoom option 0 -&gt; 1 -&gt; 2 -&gt; 0; for example (2 + 1) % 3 = 0. It then saves
	/// the option, refreshes the pause panel and calls UpdateMode so the new zoom applies at once.
	/// Returns the new option value.
	/// </summary>
	public int ChangeCameraZoomForMultiGame()
	{
		optionCameraZoomValue = (optionCameraZoomValue + 1) % 3;
		PlayerPrefs.SetInt("optionCameraZoomValue", optionCameraZoomValue);
		UpdatePauseUI();
		UpdateMode();
		return optionCameraZoomValue;
	}

	// optionCameraZoomValue 값: 좁게 / 보통 / 넓게
	public enum CameraZoomType
	{
		CAMERA_TYPE_1 = 0,
		CAMERA_TYPE_2 = 1,
		CAMERA_TYPE_3 = 2,
	}

	// 미니맵 위 공 높이의 오브젝트가 놓이는 z (MiniMapPlay 의 오프사이드 선과 같은 60)
	public const float miniBallZ = 60.0f;

	public int GetCameraZoomType()
	{
		return optionCameraZoomValue;
	}

	/// <summary>
	/// True only while a tutorial is running in the TOUCH_CONTROL category at property 1. Update
	/// then ignores touch holds and taps in touch mode.
	/// </summary>
	private bool blockTouchInput
	{
		get
		{
			TutorialManager tm = TutorialManager.Instance;
			if(tm.isRunning() == false) return false;

			Tutorial.Category category = Tutorial.Instance.category;
			if( category != Tutorial.Category.TOUCH_CONTROL ) return false;

			int property = tm.GetProperty(category);
			return (property == 1);
		}
	}

	/// <summary>
	/// Caches sprite ids once, so later frames swap arrows by id without looking up names. Grades
	/// 1-2, 3-4, 5-6 and 7-8 share a sprite, which matches the grouping used in UpdateGradeCircle.
	/// </summary>
	void Awake()
	{
		touchModeSelectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/ClickPoint");
		selectArrowSpriteId = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r");
		selectArrowGradeSpriteId = new int[10];
		selectArrowGradeSpriteId[0] = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r_Normal");
		selectArrowGradeSpriteId[1] = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r_Special");
		selectArrowGradeSpriteId[2] = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r_Special");
		selectArrowGradeSpriteId[3] = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r_Rare");
		selectArrowGradeSpriteId[4] = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r_Rare");
		selectArrowGradeSpriteId[5] = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r_Elite");
		selectArrowGradeSpriteId[6] = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r_Elite");
		selectArrowGradeSpriteId[7] = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r_Master");
		selectArrowGradeSpriteId[8] = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r_Master");
		selectArrowGradeSpriteId[9] = selectArrowSprite.Collection.GetSpriteIdByName("arrow_r_Legend");
	}
 
	void Start()
	{
		crossPassTargetParentObj.SetActive(false);
	}
	
	/// <summary>
	/// Prepares the controller for a match and may run more than once. Work behind bInit (component
	/// lookups, saved options, the multiplayer dock panel, trail components) happens only on the
	/// first call. Scale values, the selection effect, the golden-goal booster panel, the zoom and
	/// the HUD state are reset on every call.
	/// </summary>
	public void Initialize()
	{
		ballScaleMul = 0.5f;
		playerScaleMul = 1f;
		ballOffsetX = 0.7f;
		zoomPlay = true;
		bSetHeadingButton = false;
		
		// Read before bInit is set, so both one-time blocks in this method see the same first-call
		// value.
		bool bInitTemp = bInit;

		// The selection effect is created once. On later calls it is detached from the mini player
		// it was last parented to and hidden.
		if( selectPlayerEffect == null)
		{
			selectPlayerEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Player_selected_EF");
			if(selectPlayerEffect != null){
				selectPlayerEffect = Instantiate(selectPlayerEffect) as GameObject;
				selectPlayerEffect.SetActive(false);
			}
		}else{
			selectPlayerEffect.transform.parent = null;
			selectPlayerEffect.SetActive(false);
		}

		if (!bInitTemp)
		{
			bInit = true;
			myCamera = gameObject.GetComponent<Camera>();
			nguiCamera = NGUICameraObj.GetComponent<Camera>();

			shootButton = shootButtonObj.GetComponent<UIButton>();
			passButton = passButtonObj.GetComponent<UIButton>();

			changeModeSprite = changeModeButtonObj.GetComponentInChildren<UISprite>();
			myTeamPointArrow = PlayerPointArrowPanel.GetComponent<MyTeamPointArrow>();
			myTeamPointArrow.Initialize();

			// Saved modes default to ANALOG. The option and tutorial checks below may override
			// them.
			controllMode = (ControllMode)PlayerPrefs.GetInt("actionplaymode", (int)ControllMode.ANALOG_MODE);
			actionControllMode = (ControllMode)PlayerPrefs.GetInt("actionplaymode2", (int)ControllMode.ANALOG_MODE);
			optionCameraZoomValue = PlayerPrefs.GetInt("optionCameraZoomValue", optionCameraZoomValue);
			optionControllTypeValue = PlayerPrefs.GetInt("optionControllTypeValue", optionControllTypeValue);
			optionGradeCircleValue = PlayerPrefs.GetInt("optionGradeCircleValue",  optionGradeCircleValue);
			optionScoreBoardValue = PlayerPrefs.GetInt("optionScoreBoardValue",  optionScoreBoardValue);
			optionMinimapValue = PlayerPrefs.GetInt("optionMinimapValue",  optionMinimapValue);

			UIRoot root_UIRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
			manualHeight = root_UIRoot.manualHeight;

			// Golden-goal games force the small scoreboard (value 1) and hide the scoreboard
			// choice on the pause panel.
			if (GameManager.Instance.goldenGoalGame) {
				optionScoreBoardValue = 1;
				pauseScoreBoardNameLabel.gameObject.SetActive(false);
				pauseScoreBoardBigButton.gameObject.SetActive(false);
				pauseScoreBoardSmallButton.gameObject.SetActive(false);
				pauseScoreBoardBigLabel.gameObject.SetActive(false);
				pauseScoreBoardSmallLabel.gameObject.SetActive(false);
			}else{
				pauseScoreBoardNameLabel.gameObject.SetActive(true);
				pauseScoreBoardBigButton.gameObject.SetActive(true);
				pauseScoreBoardSmallButton.gameObject.SetActive(true);
				pauseScoreBoardBigLabel.gameObject.SetActive(true);
				pauseScoreBoardSmallLabel.gameObject.SetActive(true);
			}

			// The saved control-type option takes precedence over the saved action mode. Any value
			// other than 0 or 1 leaves the loaded mode as it is.
			if(optionControllTypeValue == 0)
			{
				actionControllMode = ControllMode.ANALOG_MODE;
			}
			else if(optionControllTypeValue == 1)
			{
				actionControllMode = ControllMode.TOUCH_MODE;
			}

			// While either intro tutorial has a property above 0, the game starts in stick mode.
			if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) > 0 ||
				TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) > 0)
			{
				controllMode = ZoomCameraController.ControllMode.ANALOG_MODE;
			}

			// Multiplayer games start in AI mode with the small scoreboard and no mode toggle. The
			// dock panel is created unless a big-match replay is playing.
			if (GameManager.Instance.multiModeGame) {
				controllMode = ControllMode.AI_MODE;
				optionScoreBoardValue = 1;
				changeModeButtonObj.SetActive(false);

				bool bCreatePanel = true;
				if (MultiGameManager.IsBigMatchReplay())
				{
					bCreatePanel = false;
				}

				if (bCreatePanel)
				{
					GameObject multiGameDockPanelPrefab = Resource.Load<GameObject>("Prefabs/MultiGameDockPanel");
					GameObject multiGameDockPanelObj = Instantiate(multiGameDockPanelPrefab) as GameObject;
					multiGameDockPanelObj.transform.parent = cameraAnchorObj.transform;
					multiGameDockPanelObj.transform.localPosition = new Vector3(0f, 0f, 500f);
					multiGameDockPanelObj.transform.localScale = Vector3.one;
					multiGameDockPanelObj.transform.localRotation = Quaternion.identity;
					multiGameDockPanelObj.SetActive(true);
					multiGameDockPanel = multiGameDockPanelObj.GetComponent<MultiGameDockPanel>();
				}
			}
		}

		// The golden-goal booster panel is created once per controller, but its data is refreshed
		// on every Initialize.
		if (GameManager.Instance.goldenGoalGame) 
		{
			if(inGameMyBoostItem == null){
				GameObject inGameMyBoostItemPrefab = Resource.Load<GameObject>("Prefabs/CommonPopup/InGameMyBoosterPanel");
				GameObject inGameMyBoostItemObj = Instantiate(inGameMyBoostItemPrefab) as GameObject;
				inGameMyBoostItemObj.transform.parent = cameraAnchorObj.transform;
				inGameMyBoostItemObj.transform.localPosition = new Vector3(0f, 0f, 490f);
				inGameMyBoostItemObj.transform.localScale = Vector3.one;
				inGameMyBoostItemObj.transform.localRotation = Quaternion.identity;
				inGameMyBoostItem = inGameMyBoostItemObj.GetComponent<InGameMyBoostItem>();
			}
			inGameMyBoostItem.InitData();
		}

		// UpdateMode sets zoomValue, so the camera resolution below must be computed after it.
		UpdateMode();

		gameObject.GetComponent<tk2dCamera>().nativeResolutionWidth = (int)(1280f / zoomValue);
		gameObject.GetComponent<tk2dCamera>().nativeResolutionHeight = (int)(720f / zoomValue);
		
		InitFieldInfo();
		
		// Trail components are added only on the first call, because AddComponent on later calls
		// would stack duplicate trails on this object.
		if (!bInitTemp)
		{
			trailCamera = trailCameraObj.GetComponent<Camera>();
			
			touchTrailSpriteComp = gameObject.AddComponent<TrailSprite>();
			// Creates the trail drawn under a finger in touch mode.
			touchTrailSpriteComp.InitTrail(100, touchTrailObj, false, true, 10, 10, 0f, 1f, 1000f);

			guideLineTrailSpriteComp = gameObject.AddComponent<TrailSprite>();
			// Creates the trail that shows a player's drawn guide line; it gets a point cap and a
			// minimum UV length.
			guideLineTrailSpriteComp.InitTrail(100, guideLineSprite.gameObject, false, false, 5, 5, 1f, 1f, 1000f);
			guideLineTrailSpriteComp.SetCheckMaxCount(true);
			guideLineTrailSpriteComp.SetMinTotalLengthForUV(200f);
		}
		
		guidePointObj.SetActive(false);
		crossPressButtonCommandObj.SetActive(false);
		
		// The shot effect is created once, under the guide point's parent, and starts hidden.
		if (playerValidShooteffectobj == null)
		{
			playerValidShooteffectobj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Rare_Shooting_normalshoot_EF");
			playerValidShooteffectobj = Instantiate(playerValidShooteffectobj) as GameObject;
			playerValidShooteffectobj.transform.parent = guidePointObj.transform.parent;
			playerValidShooteffectobj.transform.localPosition = Vector3.zero;
			playerValidShooteffectobj.transform.localScale = Vector3.one;
			playerValidShooteffectobj.transform.localRotation = Quaternion.identity;
		}
		playerValidShooteffectobj.SetActive(false);

		UpdateGradeCircle();

		if (GameManager.Instance.uiManagerComp != null)
		{
			// An option value of 0 means the big scoreboard, hence the comparison passed as true.
			GameManager.Instance.uiManagerComp.SetScoreBoardType( optionScoreBoardValue == 0 );
		}

		missionCompleteInGamePopup.UpdatePosByScoreBoardSize(optionScoreBoardValue == 0);

		// The stage mission button appears only in special mode. It starts disabled and
		// UnSetLuckyBoyEvent or EnableMissionButton turns it on.
		if (GameManager.Instance.specialModeGame) {
			stageMissionButton.gameObject.SetActive(true);
			stageMissionButton.isEnabled = false;
			InitStageMissionPopup();
		} else {
			stageMissionButton.gameObject.SetActive(false);
		}
		stageMissionPopupObj.SetActive(false);
	}

	/// <summary>
	/// Applies the current controllMode to everything that depends on it. Touch and AI load the
	/// semi-auto scale values and ANALOG loads the analog ones. It then sets the mode button look,
	/// shows the HUD controls for the mode and resizes the camera. It also clears tap effects,
	/// press state and guide lines, and saves both modes once the intro tutorials are done.
	/// </summary>
	public void UpdateMode() {
		if (controllMode == ControllMode.TOUCH_MODE || 
		    controllMode == ControllMode.AI_MODE) {
			SetSingleGameSemiAutoOptionValues(optionCameraZoomValue);
		}else if(controllMode == ControllMode.ANALOG_MODE) {
			SetSingleGameAnalogOptionValues(optionCameraZoomValue);
		}

		// The auto-play effect on the mode button is loaded once and reused; it is shown only in
		// AI mode outside multiplayer.
		if (controllMode == ControllMode.AI_MODE && GameManager.Instance.multiModeGame == false) {
			changeModeSprite.spriteName = "Top_Hud_Auto_DeActive_Button";
			if (changeModeLabel != null) {
				changeModeLabel.text = GameManager.Instance.GetLocalizationSystemTxt(706);
			}
			if (changeModeButtonAutoEffectObj == null) {
				changeModeButtonAutoEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Autobutton_EF");
				if (changeModeButtonAutoEffectObj != null) {
					changeModeButtonAutoEffectObj = Instantiate(changeModeButtonAutoEffectObj) as GameObject;
					changeModeButtonAutoEffectObj.transform.parent = changeModeButtonObj.transform;
					changeModeButtonAutoEffectObj.transform.localPosition = new Vector3(0, 5f, -10);
					changeModeButtonAutoEffectObj.transform.localScale = Vector3.one;
					changeModeButtonAutoEffectObj.transform.localRotation = Quaternion.identity;
				}
			}
			changeModeButtonAutoEffectObj.SetActive (true);
		} else {
			changeModeSprite.spriteName = "Top_Hud_Auto_Active_Button";
			if (changeModeLabel != null) {
				changeModeLabel.text = GameManager.Instance.GetLocalizationSystemTxt(707);
			}
			if (changeModeButtonAutoEffectObj != null) {
				changeModeButtonAutoEffectObj.SetActive (false);
			}
		}
		
		// Stick mode shows the stick and the pass and shoot buttons. Update later switches between
		// the attack and defence button sets each frame.
		if (controllMode == ControllMode.ANALOG_MODE)
		{
			stickbgObj.SetActive(true);
			stickObj.SetActive(true);
			
			passButtonObj.SetActive(true);
			shootButtonObj.SetActive(true);
			
			throughPassSpriteObj.SetActive(false);
			throughPassCollider.SetActive(false);

			pressButtonObj.SetActive(false);
			tackleSpriteObj.SetActive(false);
			tackleButtonObj.SetActive(false);
			
			pressedPassButton = false;
			
			// The mask button is shown only when CheckMaskButton's skill, deck and player
			// conditions all hold.
			if(CheckMaskButton()) {
				maskButtonObj.SetActive(true);
			} else {
				maskButtonObj.SetActive(false);
			}
		
			stickPanel.transform.localPosition = new Vector3(160f, 170f, stickPanel.transform.localPosition.z);
			
			UpdateShowMyTeamArrow();

			GameManager.Instance.uiManagerComp.SetActiveChattingButton(false);
		}
		else if (controllMode == ControllMode.AI_MODE)
		{
			passButtonObj.SetActive(false);
			shootButtonObj.SetActive(false);

			throughPassSpriteObj.SetActive(false);
			throughPassCollider.SetActive(false);

			pressButtonObj.SetActive(false);
			tackleSpriteObj.SetActive(false);
			tackleButtonObj.SetActive(false);

			maskButtonObj.SetActive(false);

			stickbgObj.SetActive(false);
			stickObj.SetActive(false);
			stickObj.transform.localPosition = Vector3.zero;
			
			pressedPassButton = false;
			bPressedPassButton = false;
			
			UpdateShowMyTeamArrow();

			GameManager.Instance.uiManagerComp.SetActiveChattingButton(true);
		}
		else if (controllMode == ControllMode.TOUCH_MODE)
		{
			stickbgObj.SetActive(false);
			stickObj.SetActive(false);
			
			passButtonObj.SetActive(false);
			shootButtonObj.SetActive(false);
			
			throughPassSpriteObj.SetActive(false);
			throughPassCollider.SetActive(false);

			pressButtonObj.SetActive(false);
			tackleSpriteObj.SetActive(false);
			tackleButtonObj.SetActive(false);
			
			maskButtonObj.SetActive(false);
			
			stickObj.transform.localPosition = Vector3.zero;
			
			pressedPassButton = false;
			bPressedPassButton = false;

			UpdateShowMyTeamArrow();

			GameManager.Instance.uiManagerComp.SetActiveChattingButton(false);
		}

		// zoomValue may have changed above, so the tk2d native resolution is recomputed: 1280/zoom
		// by 720/zoom.
		gameObject.GetComponent<tk2dCamera>().nativeResolutionWidth = (int)(1280f / zoomValue);
		gameObject.GetComponent<tk2dCamera>().nativeResolutionHeight = (int)(720f / zoomValue);

		// Playing tap effects are stopped and returned before the pool is cleared, and selection
		// markers are refreshed for the new mode.
		AllStopTouchModeSelectEffect();
		UpdateSelectCircleArrow();
		ClearTouchModeSelectEffect();
		
		// Press state and the guide line are reset so nothing from the previous mode carries over.
		ReleasePressState();
		
		bPressedPassButton = false;

		canMoveSelectPlayerStickMove = false;

		guideLineSprite.gameObject.SetActive(false);
		guidePointObj.SetActive(false);
		
		guideLineClickPlayer = null;
		if (guideLineTrailSpriteComp != null) guideLineTrailSpriteComp.ClearPoint();
		if (guideLinePlayer != null) guideLinePlayer.ResetGuideLine();
		guideLinePlayer = null;
		
		if (touchTrailSpriteComp != null) touchTrailSpriteComp.ClearPoint();
		
		// Modes are saved only in the single minimap mode after both intro tutorials are complete,
		// so a tutorial's forced stick mode never replaces the user's saved choice. The enum
		// numbers 1, 2 and 3 are written out by hand.
		if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE
            && TutorialManager.Instance.IsCompleted(Tutorial.Category.INTRO)
            && TutorialManager.Instance.IsCompleted(Tutorial.Category.INTRO2))
		{
			if (controllMode == ControllMode.ANALOG_MODE)
			{
				PlayerPrefs.SetInt("actionplaymode", 1);
			}
			else if (controllMode == ControllMode.TOUCH_MODE)
			{
				PlayerPrefs.SetInt("actionplaymode", 2);
			}
			else if (controllMode == ControllMode.AI_MODE)
			{
				PlayerPrefs.SetInt("actionplaymode", 3);
			}
			
			if (actionControllMode == ControllMode.ANALOG_MODE)
			{
				PlayerPrefs.SetInt("actionplaymode2", 1);
			}
			else if (actionControllMode == ControllMode.TOUCH_MODE)
			{
				PlayerPrefs.SetInt("actionplaymode2", 2);
			}
			else if (actionControllMode == ControllMode.AI_MODE)
			{
				PlayerPrefs.SetInt("actionplaymode2", 3);
			}
		}
	}
	
	/// <summary>
	/// Runs every frame to place the grade circles, the selection circle, the selection arrow and
	/// the selection effect. In a multiplayer match outside INGAME_PLAY_GAME, all circles are
	/// hidden and nothing else is done. AI mode hides the selection markers. Touch and stick modes
	/// put the effect on pressDefensePlayer and the selection circle on the user's ball owner, or
	/// on the defender when the team lacks the ball.
	/// </summary>
	private void UpdateSelectCircleArrow()
	{
		Ball ball = null;
		if (GameManager.Instance.m_MiniMapPlay != null)
		{
			ball = GameManager.Instance.m_MiniMapPlay.ball;
			if(MultiGameManager.IsMultiGame())
			{
				if (MultiGameManager.Instance.netState != MultiGameManager.NETSTATE.INGAME_PLAY_GAME)
				{
					// The loop assumes all 11 circle slots are assigned.
					for (int i = 0; i < 11; i++)
					{
						myCircleObj[i].SetActive(false);
					}

					return;
				}
			}
		}

		if (ball == null)
		{
			return;
		}
		
		if(controllMode == ControllMode.AI_MODE)
		{
			if(selectCircleSprite.gameObject.activeSelf)
			{
				selectCircleSprite.gameObject.SetActive(false);
			}
			
			if(selectArrowSprite.gameObject.activeSelf)
			{
				selectArrowSprite.gameObject.SetActive(false);
			}

			if(selectPlayerEffect.activeSelf)
			{
				selectPlayerEffect.SetActive(false);
			}

			for (int i = 0; i < 11; i++)
			{
				// SetActive is called only when the state actually changes, and the circle follows
				// the player's showGradeCircle flag.
				if(ball.player[i].showGradeCircle && myCircleObj[i].activeSelf == false)
				{
					myCircleObj[i].SetActive(true);
				}
				else if(ball.player[i].showGradeCircle == false && myCircleObj[i].activeSelf)
				{
					myCircleObj[i].SetActive(false);
				}
				
				// z 51 places circles in the same layer as the selection circle and the arrow.
				myCircleObj[i].transform.localPosition = new Vector3(ball.player[i].GetMiniPlayerObjPos(false).x, ball.player[i].GetMiniPlayerObjPos(false).y, 51f);
			}
		}
		else if(controllMode == ControllMode.TOUCH_MODE)
		{
			if(selectArrowSprite.gameObject.activeSelf)
			{
				selectArrowSprite.gameObject.SetActive(false);
			}

			if(pressDefensePlayer != null)
			{
				// The effect is re-parented only when the defender changes, and it is then reset
				// to the defender's local origin.
				if(selectPlayerEffect.transform.parent != pressDefensePlayer.miniPlayerObj.transform)
				{
					selectPlayerEffect.transform.parent = pressDefensePlayer.miniPlayerObj.transform;

					selectPlayerEffect.transform.localPosition = Vector3.zero;
					selectPlayerEffect.transform.localScale = Vector3.one;
					selectPlayerEffect.transform.localRotation = Quaternion.identity;
				}
			}

			if(selectPlayerEffect.activeSelf)
			{
				// The effect is hidden while the chosen defender's team is attacking, or when no
				// defender is chosen. It is shown again below once the defender is defending.
				if(pressDefensePlayer == null || pressDefensePlayer.bAttacking)
				{
					selectPlayerEffect.SetActive(false);
				}
			}
			
			if(!selectPlayerEffect.activeSelf && pressDefensePlayer != null && !pressDefensePlayer.bAttacking)
			{
				selectPlayerEffect.SetActive(true);
			}

			// With plain circles, the selection circle marks the user's outfield ball owner, and
			// that player's own grade circle is hidden so the two do not stack.
			if (optionGradeCircleValue == 0 &&
			    ball != null &&
			    ball.owner != null &&
			    ball.owner.bMyTeam &&
			    ball.owner.myPositionType != Player.PositionType.GOALKEEPER)
			{
				if(!selectCircleSprite.gameObject.activeSelf)
				{
					selectCircleSprite.gameObject.SetActive(true);
				}
				
				selectCircleSprite.gameObject.transform.localPosition = new Vector3(ball.owner.GetMiniPlayerObjPos(false).x, ball.owner.GetMiniPlayerObjPos(false).y, 51f);

				for (int i = 0; i < 11; i++)
				{
					if(ball.player[i].nMyIndex != ball.owner.nMyIndex)
					{
						if(ball.player[i].showGradeCircle && myCircleObj[i].activeSelf == false)
						{
							myCircleObj[i].SetActive(true);
						}
						else if(ball.player[i].showGradeCircle == false && myCircleObj[i].activeSelf)
						{
							myCircleObj[i].SetActive(false);
						}

						myCircleObj[i].transform.localPosition = new Vector3(ball.player[i].GetMiniPlayerObjPos(false).x, ball.player[i].GetMiniPlayerObjPos(false).y, 51f);
					}
					else if(myCircleObj[i].activeSelf)
					{
						myCircleObj[i].SetActive(false);
					}
				}
			}
			else if (optionGradeCircleValue == 0 && pressDefensePlayer != null)
			{
				if(!selectCircleSprite.gameObject.activeSelf)
				{
					selectCircleSprite.gameObject.SetActive(true);
				}
				
				selectCircleSprite.gameObject.transform.localPosition = new Vector3(pressDefensePlayer.GetMiniPlayerObjPos(false).x, pressDefensePlayer.GetMiniPlayerObjPos(false).y, 51f);

				for (int i = 0; i < 11; i++)
				{
					if(ball.player[i].nMyIndex != pressDefensePlayer.nMyIndex)
					{
						if(ball.player[i].showGradeCircle && myCircleObj[i].activeSelf == false)
						{
							myCircleObj[i].SetActive(true);
						}
						else if(ball.player[i].showGradeCircle == false && myCircleObj[i].activeSelf)
						{
							myCircleObj[i].SetActive(false);
						}

						myCircleObj[i].transform.localPosition = new Vector3(ball.player[i].GetMiniPlayerObjPos(false).x, ball.player[i].GetMiniPlayerObjPos(false).y, 51f);
					}
					else if(myCircleObj[i].activeSelf)
					{
						myCircleObj[i].SetActive(false);
					}
				}
			}
			else
			{
				if(selectCircleSprite.gameObject.activeSelf)
				{
					selectCircleSprite.gameObject.SetActive(false);
				}

				for (int i = 0; i < 11; i++)
				{
					if(ball.player[i].showGradeCircle && myCircleObj[i].activeSelf == false)
					{
						myCircleObj[i].SetActive(true);
					}
					else if(ball.player[i].showGradeCircle == false && myCircleObj[i].activeSelf)
					{
						myCircleObj[i].SetActive(false);
					}
					
					myCircleObj[i].transform.localPosition = new Vector3(ball.player[i].GetMiniPlayerObjPos(false).x, ball.player[i].GetMiniPlayerObjPos(false).y, 51f);
				}
			}
		}
		else if(controllMode == ControllMode.ANALOG_MODE)
		{
			if(pressDefensePlayer != null)
			{
				if(selectPlayerEffect.transform.parent != pressDefensePlayer.miniPlayerObj.transform)
				{
					selectPlayerEffect.transform.parent = pressDefensePlayer.miniPlayerObj.transform;

					selectPlayerEffect.transform.localPosition = Vector3.zero;
					selectPlayerEffect.transform.localScale = Vector3.one;
					selectPlayerEffect.transform.localRotation = Quaternion.identity;
				}
			}

			if(selectPlayerEffect.activeSelf)
			{
				if(pressDefensePlayer == null || pressDefensePlayer.bAttacking)
				{
					selectPlayerEffect.SetActive(false);
				}
			}

			
			if(!selectPlayerEffect.activeSelf && pressDefensePlayer != null && !pressDefensePlayer.bAttacking)
			{
				selectPlayerEffect.SetActive(true);
			}

			if (ball != null &&
			    ball.owner != null &&
			    ball.owner.bMyTeam &&
			    ball.owner.myPositionType != Player.PositionType.GOALKEEPER)
			{
				// Option 0 shows the plain arrow with a selection circle. Option 1 shows a grade
				// arrow and hides the circle, leaving the owner's grade circle visible.
				if (optionGradeCircleValue == 0) {
					if (selectArrowSprite.spriteId != selectArrowSpriteId) {
						selectArrowSprite.SetSprite (selectArrowSpriteId);
					}
					if (!selectCircleSprite.gameObject.activeSelf) {
						selectCircleSprite.gameObject.SetActive (true);
					}	
					selectCircleSprite.gameObject.transform.localPosition = new Vector3 (ball.owner.GetMiniPlayerObjPos (false).x, ball.owner.GetMiniPlayerObjPos (false).y, 51f);
				} else if (optionGradeCircleValue == 1) {
					// The grade is clamped to 0-9 so that it always indexes the 10-entry array; a
					// grade of 12 would show the grade 9 arrow.
					int grade = Mathf.Clamp (ball.owner.playerInfo.tableOriginCardInfo.grade, 0, 9);
					if (selectArrowSprite.spriteId != selectArrowGradeSpriteId [grade]) {
						selectArrowSprite.SetSprite (selectArrowGradeSpriteId [grade]);
					}
					if (selectCircleSprite.gameObject.activeSelf) {
						selectCircleSprite.gameObject.SetActive (false);
					}
				}
					
				// The arrow is shown only while the stick is pushed and points the way the stick
				// points.
				if(stickObj.transform.localPosition != Vector3.zero)
				{
					if(!selectArrowSprite.gameObject.activeSelf)
					{
						selectArrowSprite.gameObject.SetActive(true);
					}
					
					// The arrow sits 25 units from the owner along the stick direction and is
					// rotated by atan2 in degrees. A stick at (0, 150) gives 90 degrees and places
					// the arrow 25 units above the player.
					Vector3 dir = stickObj.transform.localPosition.normalized;
					dir.z = 0f;
					selectArrowSprite.gameObject.transform.localPosition = (dir * 25f) + new Vector3(ball.owner.GetMiniPlayerObjPos(false).x, ball.owner.GetMiniPlayerObjPos(false).y, 51f);
					selectArrowSprite.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(stickObj.transform.localPosition.y, stickObj.transform.localPosition.x) * 180f / Mathf.PI);
				}
				else if(selectArrowSprite.gameObject.activeSelf)
				{
					selectArrowSprite.gameObject.SetActive(false);
				}
				
				for (int i = 0; i < 11; i++)
				{
					// In grade mode the owner keeps its own circle; in plain mode it is hidden
					// under the selection circle.
					if (optionGradeCircleValue == 1 || ball.player[i].nMyIndex != ball.owner.nMyIndex)
					{
						if(ball.player[i].showGradeCircle && myCircleObj[i].activeSelf == false)
						{
							myCircleObj[i].SetActive(true);
						}
						else if(ball.player[i].showGradeCircle == false && myCircleObj[i].activeSelf)
						{
							myCircleObj[i].SetActive(false);
						}

						myCircleObj[i].transform.localPosition = new Vector3(ball.player[i].GetMiniPlayerObjPos(false).x, ball.player[i].GetMiniPlayerObjPos(false).y, 51f);
					}
					else if(myCircleObj[i].activeSelf)
					{
						myCircleObj[i].SetActive(false);
					}
				}
			}
			else if (optionGradeCircleValue == 0 && pressDefensePlayer != null)
			{
				if(selectArrowSprite.gameObject.activeSelf)
				{
					selectArrowSprite.gameObject.SetActive(false);
				}

				if(!selectCircleSprite.gameObject.activeSelf)
				{
					selectCircleSprite.gameObject.SetActive(true);
				}
				
				selectCircleSprite.gameObject.transform.localPosition = new Vector3(pressDefensePlayer.GetMiniPlayerObjPos(false).x, pressDefensePlayer.GetMiniPlayerObjPos(false).y, 51f);
				
				for (int i = 0; i < 11; i++)
				{
					if(ball.player[i].nMyIndex != pressDefensePlayer.nMyIndex)
					{
						if(ball.player[i].showGradeCircle && myCircleObj[i].activeSelf == false)
						{
							myCircleObj[i].SetActive(true);
						}
						else if(ball.player[i].showGradeCircle == false && myCircleObj[i].activeSelf)
						{
							myCircleObj[i].SetActive(false);
						}

						myCircleObj[i].transform.localPosition = new Vector3(ball.player[i].GetMiniPlayerObjPos(false).x, ball.player[i].GetMiniPlayerObjPos(false).y, 51f);
					}
					else if(myCircleObj[i].activeSelf)
					{
						myCircleObj[i].SetActive(false);
					}
				}
			}
			else
			{
				if(selectCircleSprite.gameObject.activeSelf)
				{
					selectCircleSprite.gameObject.SetActive(false);
				}

				if(selectArrowSprite.gameObject.activeSelf)
				{
					selectArrowSprite.gameObject.SetActive(false);
				}
				
				for (int i = 0; i < 11; i++)
				{
					if(ball.player[i].showGradeCircle && myCircleObj[i].activeSelf == false)
					{
						myCircleObj[i].SetActive(true);
					}
					else if(ball.player[i].showGradeCircle == false && myCircleObj[i].activeSelf)
					{
						myCircleObj[i].SetActive(false);
					}
					
					myCircleObj[i].transform.localPosition = new Vector3(ball.player[i].GetMiniPlayerObjPos(false).x, ball.player[i].GetMiniPlayerObjPos(false).y, 51f);
				}
			}
		}
	}
	
	/// <summary>
	/// Chooses the attacker the next cross is aimed at and shows that player's face and name. The
	/// choice is stored on the ball owner as crosspassTargetIndex, with -1 for none. A new target
	/// is picked at random among attackers in the penalty box, and the portrait then follows that
	/// player horizontally until crossing is no longer possible.
	/// </summary>
	private void UpdateCrossPassTarget()
	{
		if (GameManager.Instance.m_MiniMapPlay == null)
		{
			return;
		}

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		if (ball == null)
		{
			return;
		}

		if (GameManager.Instance.multiModeGame)
		{
			return;
		}

		bool bCanCross = false;
		if (ball.owner != null && ball.owner.bMyTeam)	// NOTE: 항상 크로스 버튼 우측 상단에 선수 사진이 나타나게 하기로 결정.
		{
			if (ball.owner.bThrower == false)
			{
				if (ball.owner.IsInCrossZone(false))
				{
					bCanCross = true;
				}
			}
		}

		List<Player> nearAttackers = new List<Player>();
		// A stored target is kept only while it is still among the attackers found near the box.
		// Otherwise it is reset so a new target is picked in this same call.
		if (bCanCross && ball.owner.crosspassTargetIndex >= 0)
		{
			if (ball.owner.AreThereAnyAttackersInPenaltyBox(ref nearAttackers, 10f * Ball.oneMeter.v))
			{
				int j = 0;
				for (j = 0; j < nearAttackers.Count; j++)
				{
					if (nearAttackers[j].nMyIndex == ball.owner.crosspassTargetIndex)
					{
						break;
					}
				}

				if (j == nearAttackers.Count)
				{
					ball.owner.crosspassTargetIndex = -1;
				}
			}
		}

		// Outside a cross position the owner's target is cleared, so returning to the zone picks a
		// fresh one.
		if (bCanCross == false && ball.owner != null)
		{
			ball.owner.crosspassTargetIndex = -1;
		}

		if (bCanCross && ball.owner.crosspassTargetIndex < 0)
		{
			// The list filled above is reused when it already has entries; otherwise the search
			// runs now.
			if (nearAttackers.Count > 0 || ball.owner.AreThereAnyAttackersInPenaltyBox(ref nearAttackers, 10f * Ball.oneMeter.v))
			{
				// The int overload of Random.Range excludes its upper bound, so every index in the
				// list can be chosen.
				Player targetPlayer = nearAttackers[UnityEngine.Random.Range(0, nearAttackers.Count)];
				ball.owner.crosspassTargetIndex = targetPlayer.nMyIndex;

				string assetPath = GameManager.Instance.GetFaceSpritePath(targetPlayer.playerInfo.tableOriginCardInfo.headName);

				GameObject spritePrefab = Resource.Load<GameObject>(assetPath);
				crossPassTargetFaceSprite.atlas = spritePrefab.GetComponent<UIAtlas>();
				crossPassTargetFaceSprite.spriteName = targetPlayer.playerInfo.tableOriginCardInfo.cardName;

				crossPassTargetNameLabel.text = targetPlayer.playerInfo.tableOriginCardInfo.targetName;

				// The sprite is first set to its native pixel size, then scaled by 30/128, so a
				// 128 px face becomes 30 units wide.
				crossPassTargetFaceSprite.MakePixelPerfect();
				crossPassTargetFaceSprite.gameObject.transform.localScale *= 30f / 128f;
				Vector3 localPosition = crossPassTargetParentObj.transform.localPosition;
				localPosition.x = ball.player[ball.owner.crosspassTargetIndex].GetAvatarBodyCameraViewLocation().x;
				// The portrait sits at y = -236 when the owner is at positive z and at y = 231
				// otherwise; x follows the target's on-screen body position.
				if (ball.owner.transform.localPosition.z > 0f)
				{
					localPosition.y = -430f + 194f;
				}
				else
				{
					localPosition.y = 231f;
		
				}
				crossPassTargetParentObj.transform.localPosition = localPosition;

				crossPassTargetParentObj.SetActive(true);

				// The announcement sound plays once, when a new target is picked, and the sound id
				// depends on the announce option.
				SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == 0 ? 2512 : 3512, 0f, 1f, false);
			}
			else if (crossPassTargetParentObj.activeSelf)
			{
				crossPassTargetParentObj.SetActive(false);
			}
		}
		else if (bCanCross && ball.owner.crosspassTargetIndex >= 0 && crossPassTargetParentObj.activeSelf)
		{
			Vector3 localPosition = crossPassTargetParentObj.transform.localPosition;
			localPosition.x = ball.player[ball.owner.crosspassTargetIndex].GetAvatarBodyCameraViewLocation().x;
			if (ball.owner.transform.localPosition.z > 0f)
			{
				localPosition.y = -430f + 194f;
			}
			else
			{
				localPosition.y = 231f;
			}
			crossPassTargetParentObj.transform.localPosition = localPosition;
		}
		else if (crossPassTargetParentObj.activeSelf)
		{
			crossPassTargetParentObj.SetActive(false);
		}
	}
	
	public static bool IsUserControllMode()
	{
		if (controllMode == ControllMode.ANALOG_MODE ||
			controllMode == ControllMode.TOUCH_MODE)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Moves a user-team player by hand for this frame and returns true, or returns false so other
	/// code can handle the player. An attacker qualifies only as the ball owner, or while the ball
	/// is loose and stick movement is allowed. A defender qualifies only as pressDefensePlayer. In
	/// both cases the ball must have an owner, or canMoveSelectPlayerStickMove must be set.
	/// Movement also needs zoomPlay, no set-piece role, and an action state outside every listed
	/// restart or stoppage state.
	/// </summary>
	public static bool PlayerUpdate(Player player)
	{
		if (!player.bMyTeam)
		{
			return false;
		}

		if (player.bAttacking)
		{
			if (player.ball.owner != null && player.ball.owner != player)
			{
				return false;
			}
			if (player.ball.owner == null && !canMoveSelectPlayerStickMove)
			{
				return false;
			}
		}

		if (!player.bAttacking)
		{
			if (player.ball.owner == null && !canMoveSelectPlayerStickMove)
			{
				return false;
			}
			if (pressDefensePlayer != player)
			{
				return false;
			}
		}

		// Saved before moving so lastDirection can be derived from the step actually taken.
		player.prevPosition = player.transform.localPosition;

		if (zoomPlay
		    && !player.bKickOffKicker && !player.bFreeKicker && !player.bPenaltyKicker && !player.bCornerKicker && !player.bThrower
		    && player.actionTime < 0f
		    && player.CanMove()
		    && player.actFSMTime < MTime.time
		    && player.actFSM != Player.ACT_FSM.KICKOFF
		    && player.actFSM != Player.ACT_FSM.INTERRUPTED
		    && player.actFSM != Player.ACT_FSM.HANDLING
		    && player.actFSM != Player.ACT_FSM.THROW_IN
		    && player.actFSM != Player.ACT_FSM.THROW_IN_IDLE
		    && player.actFSM != Player.ACT_FSM.THROW_IN_THROW
		    && player.actFSM != Player.ACT_FSM.CORNER_KICK
		    && player.actFSM != Player.ACT_FSM.FREE_KICK
		    && player.actFSM != Player.ACT_FSM.PENALTY_KICK
		    && player.actFSM != Player.ACT_FSM.HALF_TIME
		    && player.actFSM != Player.ACT_FSM.GAMEOVER
		    && player.actFSM != Player.ACT_FSM.CELEBRATION_TIME
		    && player.ssActFSM == 0)
		{
			// Returns early, leaving the player unmoved, when CheckMoveAttackTeamOilGoldBox
			// reports true.
			if (player.CheckMoveAttackTeamOilGoldBox())
			{
				return false;
			}

			FormulaValue fm = GameManager.Instance.fm;
			player.DefensePlayerProcessNearBall(fm._104901.v);

			// Height is ignored, so the move happens in the x-z plane toward controlDestPos, which
			// the stick code sets.
			Vector3 moveDir = player.controlDestPos - player.transform.localPosition;
			moveDir.y = 0f;

			if (moveDir == Vector3.zero)
			{
				player.SetAct(Player.ACT_FSM.IDLE);
			}
			else
			{
				float moveDistance = moveDir.magnitude;
				moveDir.Normalize();

				// The step is capped at the remaining distance so the player stops on the target.
				// At a distance of 0.5 and a speed of 10 with a delta of 0.1, the step is min(0.5,
				// 1) = 0.5.
				float step = Mathf.Min(moveDistance, player.GetCurrentSpeed() * MTime.deltaTime);
				player.transform.localPosition += moveDir * step;
				player.SetAct(Player.ACT_FSM.DRIBBLE);
				// Dribble time is scaled by the match's time variable.
				player.recordDribbleTime[0] += MTime.deltaTime * MiniMapPlay.time_variable.v;
			}

			player.UpdateMiniPlayerInfo();
			player.UpdateFaceDirection(false);

			// lastDirection changes only when the player moved, so an idle frame keeps the last
			// facing.
			Vector3 moved = player.gameObject.transform.localPosition - player.prevPosition;
			if (moved != Vector3.zero)
			{
				player.lastDirection = moved;
			}
			return true;
		}

		return false;
	}

	/// <summary>
	/// Per-frame driver. First it handles mode-specific holds (touch trails and guide lines, the
	/// analog button sets, the auto shot) and updates the defender choice. It then refreshes
	/// markers, the cross target and auto zoom, and moves the camera. Last, it reads press, release
	/// and swipe gestures, decides this frame's attack action and dispatches it to the ball owner.
	/// </summary>
	public void Update()
	{
		if (GameManager.Instance.m_MiniMapPlay == null || GameManager.Instance.m_MiniMapPlay.ball == null)
		{
			return;
		}
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		// Snapshot taken before the touch code below may clear guideLineClickPlayer on release.
		// The release-frame tap and swipe checks can therefore still see that the press was
		// drawing a guide line.
		Player pressPlayer = guideLineClickPlayer;

		// 미니 컨트롤
		if (controllMode == ControllMode.TOUCH_MODE)
		{
			if (Input.GetMouseButton(0) && !blockTouchInput)
			{
				float rateX = 1f;
				float rateY = 1f;
				Vector3 localPos = GetWorldPosByMousePos(out rateX, out rateY);

				Player tempGuideLinePlayer = guideLinePlayer;
				// On the first frame of a press with dragMovePlay set, a user-team outfield owner
				// within 5 m of the touch point starts a new guide line. A touch anywhere else
				// drops the current one.
				if (dragMovePlay && bPrev0ButtonDown == false)
				{
					if (ball.owner != null && ball.owner.bMyTeam
					    && ball.owner.bPenaltyKicker == false
					    && ball.owner.myPositionType != Player.PositionType.GOALKEEPER
					    && Vector3.Distance(ball.owner.gameObject.transform.localPosition, localPos) < 5f * Ball.oneMeter.v)
					{
						guideLinePlayer = ball.owner;
						guideLinePlayer.ResetGuideLine();
						guideLineTrailSpriteComp.ClearPoint();
					}
					else
					{
						if (guideLinePlayer != null)
						{
							guideLinePlayer.ResetGuideLine();
							guideLineTrailSpriteComp.ClearPoint();
						}
						guideLinePlayer = null;
					}
					
					guideLineClickPlayer = guideLinePlayer;
				}

				if (guideLinePlayer == null)
				{
					// Without a guide line the finger leaves a plain trail. The trail camera point
					// is shifted by (-640, -360) so that the screen centre is the origin.
					Vector3 pos = trailCamera.ScreenToWorldPoint(Input.mousePosition) + new Vector3(-640f, -360f, 0f);
					pos.z = 30f;
					touchTrailSpriteComp.AddPoint(pos, true);
				}
				else
				{
					if (tempGuideLinePlayer != null && tempGuideLinePlayer != guideLinePlayer)
					{
						tempGuideLinePlayer.ResetGuideLine();
						guideLineTrailSpriteComp.ClearPoint();
					}

					float rate = 0f;
					Vector3 pos = ball.CalcFieldPositionByRate(rateX, rateY, out rate);
					pos.z = 51f;

					// AddPoint returns true only when it accepts the point. Only then do the guide
					// marker and the player's stored path grow, so the two stay in step.
					if (guideLineTrailSpriteComp.AddPoint(pos, true))
					{
						guidePointObj.gameObject.transform.localPosition = pos;
						guideLinePlayer.AddGuideLinePoint(localPos);
					}

					if (!guidePointObj.activeSelf)
					{
						guidePointObj.SetActive(true);
					}
				}
			}
			else
			{
				// Lifting the finger ends the press and the through-pass latch, and clears the
				// finger trail.
				ReleasePressState();
				touchModeThroughPass = false;
				touchTrailSpriteComp.ClearPoint();
				guideLineClickPlayer = null;
			}

			UpdatePressPlayer();
		}
		else if (controllMode == ControllMode.ANALOG_MODE)
		{
			// The button set follows whether player 0's team is attacking. Pass and shoot are
			// shown in attack, press and tackle in defence.
			if (GameManager.Instance.m_MiniMapPlay.player[0].bAttacking)
			{
				passButtonObj.SetActive(true);
				shootButtonObj.SetActive(true);

				pressButtonObj.SetActive(false);
				tackleSpriteObj.SetActive(false);
				tackleButtonObj.SetActive(false);

				if (CheckMaskButton()) {
					maskButtonObj.SetActive(true);
				} else {
					maskButtonObj.SetActive(false);
				}
			}
			else
			{
				passButtonObj.SetActive(false);
				shootButtonObj.SetActive(false);

				throughPassSpriteObj.SetActive(false);
				throughPassCollider.SetActive(false);

				pressButtonObj.SetActive(true);
				tackleButtonObj.SetActive(true);

				pressedPassButton = false;
				bPressedShootButton = false;

				if(CheckMaskButton())
				{
					maskButtonObj.SetActive(true);
				}
				else
				{
					maskButtonObj.SetActive(false);
				}

				bPressedPassButton = false;
				
				// While defending, the pass timer is kept at the current time so no stale charge
				// carries into the next attack.
				passPressTime = MTime.time;
			}

			UpdatePressPlayer();

			// A shot held to full charge (0.5 s, rate 1) fires by itself. The controller sends the
			// shoot button its release and click messages, as if the user had let go.
			if (bPressedShootButton
			    && ball.owner != null && ball.owner.bMyTeam
			    && ball.owner.actionTime < 0 )
			{
				float rate = GetShootTimeRate();
				if (rate >= 1f)
				{
					shootButtonObj.SendMessage("OnPress", false);
					shootButtonObj.SendMessage("OnClick");
				}
			}
		}
		else if (controllMode == ControllMode.AI_MODE)
		{
			ReleasePressState();
			UpdatePressPlayer();
		}
		
		UpdateGuideLinePlayer();
		UpdateTouchModeSelectEffect();
		UpdateSelectCircleArrow();
		UpdateCrossPassTarget();
		UpdateAutoZoom();
		
		// The mask gauge fills with player 0's cool-down rate, and the button becomes usable only
		// at a full 1.
		if(controllPanel5.activeSelf && maskButtonObj.activeSelf && ball.player[0] != null)
		{
			maskButtonGaugeSprite.fillAmount = ball.player[0].GetSpecialMaskCoolTimeRate();
			maskButton.isEnabled = maskButtonGaugeSprite.fillAmount >= 1f;
		}
		else
		{
			maskButtonGaugeSprite.fillAmount = 0f;
		}

		// During a crossed lobbing pass both buttons read the heading text; the normal texts come
		// back once the ball leaves that state.
		if (ball.eState == Ball.BallState.LOBBING_PASS && ball.bCrossPass)
		{
			if (bSetHeadingButton == false)
			{
				bSetHeadingButton = true;
				shootButtonLable.text = GameManager.Instance.GetLocalizationSystemTxt(708);
				passButtonLabel.text = GameManager.Instance.GetLocalizationSystemTxt(708);
			}
		}
		else
		{
			if (bSetHeadingButton)
			{
				bSetHeadingButton = false;
				shootButtonLable.text = GameManager.Instance.GetLocalizationSystemTxt(709);
				passButtonLabel.text = GameManager.Instance.GetLocalizationSystemTxt(710);
			}
		}

		Vector3 destControllDir = Vector3.zero;
		float posX = 0f;
		float posY = 0f;

		// Auto zoom types 2 and 3 aim the camera along the pan path; otherwise it follows the
		// ball. The 640-640/zoom and 360-360/zoom terms offset the target for the zoomed view; at
		// zoom 2 a ball at x = 0 gives posX = 320.
		if (autoZoomType == 2 || autoZoomType == 3)
		{
			destPos = (autoZoomDestPos - autoZoomSrcPos) * autoZoomInterpValue + autoZoomSrcPos;
			posX = destPos.x + (640f - 640f / zoomValue);
			posY = destPos.y + (360f - 360f / zoomValue);
		}
		else
		{
			posX = ball.GetMiniBallObjPos(false).x + (640f - 640f / zoomValue);
			posY = ball.GetMiniBallObjPos(false).y + (360f - 360f / zoomValue);
		}

		// Clamps the camera to the field. At zoom 2 with margins -10 and -60, x stays in [-10,
		// 650] and y stays in [-60, 390], since the upper y bound adds 60/2.
		destPos = new Vector3(Mathf.Clamp(posX, moveScreenOffsetX, 1280f - (1280f / zoomValue) - moveScreenOffsetX), 
							  Mathf.Clamp(posY, moveScreenOffsetY, 720f - (720f / zoomValue) - (moveScreenOffsetY / zoomValue)), 
							  transform.localPosition.z);

		// The camera jumps straight to the target on the first frame and during auto zoom, so it
		// matches the zoom change exactly.
		if (firstSet == false || autoZoomStartTime >= 0f)
		{
			transform.localPosition = destPos;
			firstSet = true;
		}
		else
		{
			Vector3 distance = destPos - transform.localPosition;
			float distanceSize = distance.magnitude;
			distance.Normalize();

			// Speed is proportional to the remaining distance with a floor of 1, so the camera
			// slows as it arrives; the step is capped so it cannot overshoot. For example, 100
			// units at speed factor 5 and a delta of 0.02 gives a step of 10.
			float moveSpeed = Mathf.Max(distanceSize * cameraMoveSpeed, 1f);
			float addDistance = Mathf.Min(distanceSize, moveSpeed * MTime.deltaTime);

			transform.localPosition += (distance * addDistance);
		}
		bool bAttackByDirectionControll = false;
		bool bAttackByPassControll = false;
		bool bAttackByPassControllUsePlayer = false;
		Player selectedPlayerByPassControll = null;
		bool bDoubleClickOn = false; 
		bool bMouseMove = false;
		Vector3 mouseMoveDir = Vector3.zero;

		zoomPlay = true;
		
		if (Input.GetMouseButtonDown (0))
		{
			if(doubleClickTime + 0.3f > Time.time){
				bDoubleClickOn = true;
			}
			// The press start position is kept so that the release frame can measure how far the
			// finger travelled.
			mouseDownPos = Input.mousePosition;
			doubleClickTime = Time.time;
		}
		
		// On the release frame, travel of more than 0.05625 of the screen width counts as a swipe,
		// which is 72 px on a 1280 px wide screen. mouseMoveDir keeps the screen-space direction.
		if (bPrev0ButtonDown && !Input.GetMouseButton(0))
		{
			if (Vector3.Distance(mouseDownPos, Input.mousePosition) / Screen.width > 0.05625f)
			{
				bMouseMove = true;
				mouseMoveDir = Input.mousePosition - mouseDownPos;
			}
		}
		else if (!bPrev0ButtonDown && Input.GetMouseButton (0))
		{
			// On the frame a press begins, the start time and the current ball owner are recorded
			// for the tap and long-press tests.
			press1FingerStartTime = Time.time;
			press1FingerBallOwner = ball.owner;
		}
		
		if (press1FingerStartTime >= 0)
		{
			press1FingerTime = (Time.time - press1FingerStartTime);
		}
		else
		{
			press1FingerTime = -1;
		}
		
		// With no press down, the timer and the owner snapshot are reset, so press1FingerTime
		// reads -1 on the next frame.
		if (!Input.GetMouseButton (0))
		{
			press1FingerStartTime = -1;
			press1FingerBallOwner = null;
		}

		if (ball.owner != null && ball.owner.bMyTeam)
		{
			if (controllMode == ControllMode.ANALOG_MODE)
			{
				// The stick reads the first touch on the left half of the screen and falls back to
				// the mouse position when there is none.
				Vector3 stickInputPos = Input.mousePosition;
				if(Input.touchCount > 0)
				{
					for(int i = 0 ; i < Input.touchCount;i++){
						Vector2 touchPos = Input.GetTouch(i).position;
						if(touchPos.x < Screen.width * 0.5f) {
							stickInputPos = touchPos;
							break;
						}
					}
				}

				Vector3 stickMoveDir = Vector3.zero;
				
				// Loose-ball stick control is reset every frame while the user's team holds the
				// ball.
				selectPlayerStickMovePos = Vector3.zero;
				canMoveSelectPlayerStickMove = false;

				bool stickControllEnable = true;

				int tkesu = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO);
				int tkesu2 = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2);
				int tpass = TutorialManager.Instance.GetProperty(Tutorial.Category.PASS);
				int tCrossPass = TutorialManager.Instance.GetProperty(Tutorial.Category.CROSS);
				// During the intro, pass and cross tutorials the stick works only when the
				// tutorial allows it.
				if (tkesu > 0 || tkesu2 > 0 || tpass > 0 || tCrossPass > 0)
				{
					if (TutorialSingleGamePlay.Instance.usableStick == false) {
						stickControllEnable = false;
					}
				}

				if ((stickControllEnable &&
                     Input.GetMouseButton(0) && stickInputPos.x < Screen.width * 0.5f) || stickMoveDir != Vector3.zero) 
				{
					// The NGUI camera world point is offset, and a negative x marks the left half,
					// where the stick lives.
					Vector3 pos = nguiCamera.ScreenToWorldPoint(stickInputPos) + new Vector3(0f, 1000f, 70f);
					if (pos.x < 0f || stickMoveDir != Vector3.zero)
					{
						zoomPlay = true;

						// Converts to UI pixels relative to the stick panel. Only the direction of
						// the result is used afterwards: the knob is drawn 150 units out along it,
						// and the owner's target is set 0.1 of its current speed ahead, with stick
						// y mapped to field z.
						pos = new Vector3(pos.x * manualHeight / 2f, pos.y * manualHeight / 2f, pos.z) - stickPanel.transform.localPosition + new Vector3(640f, manualHeight / 2f);
						
						if (stickMoveDir != Vector3.zero)
						{
							pos = stickMoveDir.normalized * 100f;
						}

						stickObj.transform.localPosition = pos.normalized * 150f;

						pos.Normalize();
						ball.owner.controlDestPos = ball.owner.gameObject.transform.localPosition + new Vector3(pos.x * ball.owner.GetCurrentSpeed() * 0.1f, 0f, pos.y * ball.owner.GetCurrentSpeed() * 0.1f);
					}
				}
				else
				{
					zoomPlay = false;
					stickObj.transform.localPosition = Vector3.zero;
				}
				// The early intro steps and the pass and cross tutorials keep zoomPlay on even
				// with the stick released, so the player still moves under tutorial control.
				if (tkesu > 0 && tkesu < 7) {
					zoomPlay = true;
				} else if (tkesu2 > 0 && tkesu2 < 7) {
					zoomPlay = true;
				} else if (tpass > 0) {
					zoomPlay = true;
				} else if (tCrossPass > 0) {
					zoomPlay = true;
				}

				// Shooting is allowed only in the attacking half: x < 0 when the owner attacks to
				// the left, x > 0 otherwise. A user-team header re-enables it below.
				passButton.isEnabled = true;
				if (ball.owner.bAttackDirectionIsLeft) {
					if (ball.owner.transform.localPosition.x < 0f) {
						shootButton.isEnabled = true;
					} else {
						shootButton.isEnabled = false;
					}
				} else {
					if (ball.owner.transform.localPosition.x > 0f) {
						shootButton.isEnabled = true;
					} else {
						shootButton.isEnabled = false;
					}
				}

				if (ball.header != null && ball.header.bMyTeam) {
					shootButton.isEnabled = true;
				}

			
				if (ball.owner != null && ball.owner.bMyTeam) {
					// At kick-offs, throw-ins and corners shooting is off. At free kicks it stays
					// on only when IsUsableKickByFreeKick allows the kick.
					if (ball.owner.bKickOffKicker || ball.owner.bThrower || ball.owner.bCornerKicker || ball.owner.bFreeKicker) {
                        if (ball.owner.bFreeKicker && ball.owner.IsUsableKickByFreeKick() == false) {
                            shootButton.isEnabled = false;
                        } else if (ball.owner.bFreeKicker == false) {
                            shootButton.isEnabled = false;
                        }
					}
				}

				if (ball.owner.bPenaltyKicker)
				{
					passButton.isEnabled = false;
				}

				// Each tutorial step disables the buttons it is not teaching.
				if (tkesu == 1 || tkesu == 2) {
					shootButton.isEnabled = false;
					passButton.isEnabled = false;
				} else if (tkesu == 3) {
					shootButton.isEnabled = false;
				} else if (tkesu == 4) {
					passButton.isEnabled = false;
				}
				if (tkesu2 == 1 || tkesu2 == 2) {
					shootButton.isEnabled = false;
					passButton.isEnabled = false;
				} else if (tkesu2 == 3) {
					shootButton.isEnabled = false;
				} else if (tkesu2 == 4) {
					passButton.isEnabled = false;
				}
				if(tpass > 1) {
					shootButton.isEnabled = false;
				}
				if (tCrossPass == 2) {
					shootButton.isEnabled = false;
					passButton.isEnabled = false;
				} else if (tCrossPass == 3) {
					shootButton.isEnabled = false;
				}

			}
			else if (controllMode == ControllMode.AI_MODE)
			{
				zoomPlay = false;
			}
			else if (controllMode == ControllMode.TOUCH_MODE)
			{
				zoomPlay = false;
				
				// A penalty kicker cannot use tap passes or long-press through passes.
				bool bShootByPassControllUsePlayer = true;
				if (ball != null && ball.owner != null)
				{
					if (ball.owner.bPenaltyKicker == true)
					{
						bShootByPassControllUsePlayer = false;
					}
				}

				// A tap is a release of no more than 0.5 s that is not a swipe, did not draw a
				// guide line and did not hit a HUD button. It selects the teammate nearest the
				// tapped point among those within 40 m of the owner, or 70 m when the goalkeeper
				// has the ball.
				if (bShootByPassControllUsePlayer && !bPressedButton && Input.GetMouseButtonUp (0) && !blockTouchInput && !bMouseMove 
				    && pressPlayer == null && press1FingerTime >= 0 && press1FingerTime <= 0.5f)
				{
					float rateX = 1f;
					float rateY = 1f;
					Vector3 localPos = GetWorldPosByMousePos(out rateX, out rateY);

					float minDist = 99999f;
					Player selectedPlayer = null;
					float defineDist = 40f * Ball.oneMeter.v;

					if (ball.owner.myPositionType == Player.PositionType.GOALKEEPER)
					{
						defineDist = 70f * Ball.oneMeter.v;
					}

					for (int i = 0; i < 11; i++)
					{
						Player player = GameManager.Instance.m_MiniMapPlay.player[i];
						if (player == ball.owner)
						{
							continue;
						}

						if (Vector3.Distance(ball.owner.transform.localPosition, player.transform.localPosition) < defineDist)
						{
							float playerDist = Vector3.Distance(player.transform.localPosition, localPos);
							if (playerDist < minDist)
							{
								minDist = playerDist;
								selectedPlayer = GameManager.Instance.m_MiniMapPlay.player[i];
							}
						}
					}

					bAttackByPassControllUsePlayer = selectedPlayer != null;
					selectedPlayerByPassControll = selectedPlayer;

					float rate = 0f;
					Vector3 pos = ball.CalcFieldPositionByRate(rateX, rateY, out rate);
					pos.z = 51f;
					// A click effect plays at the tapped point, on the same field plane as the
					// circles.
					ShowTouchModeSelectEffect(pos);
				}
				
				// A swipe becomes a shot only from the attacking half, aimed along the swipe with
				// screen y mapped to field z.
				if (ball.owner.bAttackDirectionIsLeft)
				{
					if (ball.owner.transform.localPosition.x < 0 && bMouseMove && pressPlayer == null )
					{
						bAttackByPassControll = true;
						destControllDir = new Vector3(mouseMoveDir.x, 0f, mouseMoveDir.y);
					}
				}
				else
				{
					if (ball.owner.transform.localPosition.x > 0 && bMouseMove && pressPlayer == null )
					{
						bAttackByPassControll = true;
						destControllDir = new Vector3(mouseMoveDir.x, 0f, mouseMoveDir.y);
					}
				}
				
				// A press held past 0.5 s by the same owner fires one through pass toward the
				// finger; touchModeThroughPass blocks repeats until release.
				if (bShootByPassControllUsePlayer && !bAttackByPassControll && ball.owner && ball.owner == press1FingerBallOwner 
				    && ball.owner.bAttacking && !touchModeThroughPass
				    && press1FingerTime >= 0 && press1FingerTime > 0.5f && pressPlayer == null)
				{
					float rateX = 1f;
					float rateY = 1f;
					Vector3 localPos = GetWorldPosByMousePos(out rateX, out rateY);
					
					ThroughPass(localPos - ball.owner.transform.localPosition, false);
					touchModeThroughPass = true;
				}

				// Below touch tutorial step 79 the long-press latch is cleared, and certain steps
				// cancel the tap pass, the swipe shot or both.
				int ttouch = TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL);
				if (ttouch > 0 && ttouch < 79) {
					touchModeThroughPass = false;
					if (ttouch == 1) {
						bAttackByPassControllUsePlayer = false;
						bAttackByPassControll = false;
					} else if (ttouch == 21) {
						bAttackByPassControllUsePlayer = false;
						bAttackByPassControll = false;
					} else if (ttouch == 33) {
						bAttackByPassControll = false;
					}
				}
			}
		}
		else if (controllMode == ControllMode.ANALOG_MODE)
		{
			// In stick mode without the ball, the stick steers pressDefensePlayer unless the press
			// button is held.
			if (pressDefensePlayer != null)
			{
				Vector3 stickInputPos = Input.mousePosition;
				if(Input.touchCount > 0)
				{
					for(int i = 0 ; i < Input.touchCount;i++){
						Vector2 touchPos = Input.GetTouch(i).position;
						if(touchPos.x < Screen.width * 0.5f) {
							stickInputPos = touchPos;
							break;
						}
					}
				}
				Vector3 stickMoveDir = Vector3.zero;
				if (pressedPressState == false)
				{
					if ((Input.GetMouseButton(0) && stickInputPos.x < Screen.width * 0.5f) || stickMoveDir != Vector3.zero)
					{
						bool stickControllEnable = true;
						int tkesu = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO);
						int tkesu2 = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2);
						if (tkesu > 0 || tkesu2 > 0) {
							if (TutorialSingleGamePlay.Instance.usableStick == false) {
								stickControllEnable = false;
							}
						}

						Vector3 pos = nguiCamera.ScreenToWorldPoint(stickInputPos) + new Vector3(0f, 1000f, 70f);
						if (stickControllEnable && pos.x < 0f || stickMoveDir != Vector3.zero)
						{
							zoomPlay = true;

							pos = new Vector3(pos.x * manualHeight / 2f, pos.y * manualHeight / 2f, pos.z) - stickPanel.transform.localPosition + new Vector3(640f, manualHeight / 2f);
							
							if (stickMoveDir != Vector3.zero)
							{
								pos = stickMoveDir.normalized * 100f;
							}

							stickObj.transform.localPosition = pos.normalized * 150f;
							
							bool canMoveStick = true;

							// For a misplaced lob, the stick is blocked until the ball has covered
							// 2/3 of its distance (20 of 30 m, for example), and the direction
							// held meanwhile is stored. After that point, holding the same
							// direction within 7.5 degrees stays blocked; a new direction hands
							// over control.
							if(pressDefensePlayer.bAttacking && ball.bPassMiss && ball.eState == Ball.BallState.LOBBING_PASS)
							{
								float distancePass = Vector3.Distance(ball.passStartPos, ball.gameObject.transform.localPosition);
								if(distancePass > ball.destDistance * 2f/ 3f)
								{
									if(selectPlayerStickMovePos == Vector3.zero)
									{
										selectPlayerStickMovePos = pos;
										canMoveSelectPlayerStickMove = true;
										canMoveStick = true;
									}
									else if(canMoveSelectPlayerStickMove == false && Vector3.Dot(selectPlayerStickMovePos.normalized, pos.normalized) > cos7_5)
									{
										canMoveSelectPlayerStickMove = false;
										canMoveStick = false;
									}
									else
									{
										canMoveSelectPlayerStickMove = true;
										canMoveStick = true;
									}
								}
								else
								{
									canMoveSelectPlayerStickMove = false;
									selectPlayerStickMovePos = pos;
									canMoveStick = false;
								}
							}
							else if(pressDefensePlayer.bAttacking && ball.bPassMiss && ball.eState == Ball.BallState.PASSING)
							{
								canMoveSelectPlayerStickMove = false;
								selectPlayerStickMovePos = pos;
								canMoveStick = false;
							}
							else if(ball.eState == Ball.BallState.LOOSE)
							{
								if(selectPlayerStickMovePos == Vector3.zero)
								{
									selectPlayerStickMovePos = pos;
									canMoveSelectPlayerStickMove = true;
									canMoveStick = true;
								}
								else if(canMoveSelectPlayerStickMove == false && Vector3.Dot(selectPlayerStickMovePos.normalized, pos.normalized) > cos7_5)
								{
									canMoveSelectPlayerStickMove = false;
									canMoveStick = false;
								}
								else
								{
									canMoveSelectPlayerStickMove = true;
									canMoveStick = true;
								}
							}
							else if(pressDefensePlayer.bAttacking)
							{
								canMoveSelectPlayerStickMove = false;
								selectPlayerStickMovePos = Vector3.zero;
							}
							else
							{
								canMoveSelectPlayerStickMove = true;
								selectPlayerStickMovePos = Vector3.zero;
							}
							
							
							if(canMoveStick)
							{
								pos.Normalize();
								pressDefensePlayer.controlDestPos = pressDefensePlayer.gameObject.transform.localPosition + new Vector3(pos.x * pressDefensePlayer.GetCurrentSpeed() * 0.1f, 0f, pos.y * pressDefensePlayer.GetCurrentSpeed() * 0.1f);
							}
						}
					}
					else
					{
						zoomPlay = false;
						canMoveSelectPlayerStickMove = false;
						selectPlayerStickMovePos = Vector3.zero;
						stickObj.transform.localPosition = Vector3.zero;
					}
				}
				else
				{
					zoomPlay = false;
					canMoveSelectPlayerStickMove = false;
					selectPlayerStickMovePos = Vector3.zero;
					stickObj.transform.localPosition = Vector3.zero;
				}
			}
			else
			{
				canMoveSelectPlayerStickMove = false;
				selectPlayerStickMovePos = Vector3.zero;
				stickObj.transform.localPosition = Vector3.zero;
			}

			if (ball.header != null && ball.header.bMyTeam) {
				shootButton.isEnabled = true;
			}
		}
		else if (controllMode == ControllMode.TOUCH_MODE)
		{
			// Touch defence: any hold presses the defender and any swipe tackles, except during
			// touch tutorial steps below 70. There only step 53 allows the press and only step 63
			// allows the tackle.
			zoomPlay = false;

			bool bButton = true;
			bool bTackleButton = true;
			int ttouch = TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL);
			if (ttouch > 0 && ttouch < 70) {
				if (ttouch != 53) {
					bButton = false;
				}
				if (ttouch != 63) {
					bTackleButton = false;
				}
			}

			if (bButton && Input.GetMouseButton(0))
			{
				PressPressButton();
			}
			
			if (bTackleButton && bMouseMove)
			{
				ClickTackleButton();
			}

			// A swipe while a user-team player is about to head the ball requests the header in
			// the swipe direction.
			if (ball.owner == null && ball.header != null && ball.header.bMyTeam && bMouseMove && pressPlayer == null)
			{
				bAttackByPassControll = true;
				destControllDir = new Vector3(mouseMoveDir.x, 0f, mouseMoveDir.y);
			}
		}


		// With the ball in the air, a swipe or tap arms the user's volley shooter and header
		// instead of passing.
		if (ball.owner == null)
		{
			if (bAttackByPassControll || bAttackByPassControllUsePlayer)
			{
				if (ball.volleyShooter != null && ball.volleyShooter.bMyTeam)
				{
					ball.volleyShooter.bVolleyShooterEnable = true;
				}
			}
		}
		bool bRequestedHeader = false;
		if (ball.owner == null) {
			if (bAttackByPassControll || bAttackByPassControllUsePlayer) {
				if (ball.header != null && ball.header.bMyTeam) {
					ball.header.bHeaderEnable = true;
					bRequestedHeader = true;
				}
			}
		}
		// Runs this frame's action for the user's ball owner: a swipe shoots, a tap passes or
		// crosses, and otherwise the button states are refreshed.
		if (ball.owner != null && ball.owner.bMyTeam && bAttackByPassControll)
		{
			ball.owner.Attack_Shoot(destControllDir, false, false, 0f, false);
		}
		else if (ball.owner != null && ball.owner.bMyTeam && bAttackByPassControllUsePlayer)
		{
			if (selectedPlayerByPassControll != null)
			{
				// 크로스구역이면 크로스날리기
				bool bUseCrossButton = false;
				List<Player> nearAttackers = null;
				if (ball.owner.IsInCrossZone(false) && ball.owner.bThrower == false
					&& ball.owner.AreThereAnyAttackersInPenaltyBox(ref nearAttackers, 10f * Ball.oneMeter.v))
				{
					// NOTE: 지정한 선수 방향으로 크로스하지 않도록 변경.
					bool bCrossIsLongPass = true;
					// With both modes set to the stick, a cross also needs a full long-pass
					// charge. In other modes GetLongPassTimeRate returns 1, so the cross is tried
					// at once.
					if ((controllMode == ControllMode.ANALOG_MODE && actionControllMode == ControllMode.ANALOG_MODE) && GetLongPassTimeRate() < 1f)
						bCrossIsLongPass = false;

					if (bCrossIsLongPass)	// 크로스는 tap 입력 없어도 바로 시도한다.
					{
						if (ball.owner.Attack_Cross() >= 0)
							bUseCrossButton = true;
					}
				}

				bool bSuccess = bUseCrossButton;
				if (bSuccess == false)
				{
					// The owner's opponents, used to count defenders that could cut out the pass.
					Player[] attackPlayers = null;
					if (ball.owner.bMyTeam)
					{
						attackPlayers = ball.enemy;
					}
					else
					{
						attackPlayers = ball.player;
					}

					Vector3 vDir = (selectedPlayerByPassControll.transform.localPosition - ball.transform.localPosition);
					float fMag = vDir.magnitude / Ball.oneMeter.v;

					int defenderCount = 0;
					int passtypeSuccess = Ball.GetPassTypeByPassDir(ball.owner.bAttackDirectionIsLeft, vDir);

					vDir.Normalize();
					for (int i = 0; i < 11; i++)
					{
						Player tempDefenser = attackPlayers[i];
						if (tempDefenser.myPositionType == Player.PositionType.GOALKEEPER) continue;

						// An outfield opponent counts when it lies between the ball and the target
						// along the pass direction. The first cosine is positive and the second
						// negative. Its squared distance from the pass line must also be no more
						// than its defense_range squared.
						Vector3 vCenter = (selectedPlayerByPassControll.transform.localPosition - tempDefenser.transform.localPosition);
						float fCosTheta = Vector3.Dot(vDir, vCenter.normalized);

						Vector3 pDef = (ball.transform.localPosition - tempDefenser.transform.localPosition);
						float fCosTheta2 = Vector3.Dot(vDir, pDef.normalized);

						if (fCosTheta > 0 && fCosTheta2 < 0)
						{
							// fDpCoord is the foot of the perpendicular from the opponent to the
							// line through the target along vDir.
							float fDp = Vector3.Dot(vCenter, vDir);
							Vector3 fDpCoord = (selectedPlayerByPassControll.transform.localPosition - (vDir * fDp));

							float fLen = (fDpCoord - tempDefenser.transform.localPosition).sqrMagnitude;
							if (fLen <= tempDefenser.playerInfo.defense_range * tempDefenser.playerInfo.defense_range)
								++defenderCount;
						}
					}
					ball.owner.Attack_AI_Pass(selectedPlayerByPassControll, defenderCount, passtypeSuccess);
				}
			}
		}
		else if (ball.owner != null && ball.owner.bMyTeam && bAttackByDirectionControll)
		{
			float rateX = 1f;
			float rateY = 1f;
			Vector3 localPos = GetWorldPosByMousePos(out rateX, out rateY);

			ball.owner.controlDestPos = localPos;
		}
		else if (bRequestedHeader == false)
		{
			// While a moving pass is in flight, only shooting is offered. Without a user-team
			// owner or header, both buttons are disabled.
			if ((ball.eState == Ball.BallState.PASSING || ball.eState == Ball.BallState.PASSING) && ball.movingPass)
			{
				passButton.isEnabled = false;
				shootButton.isEnabled = true;
			}
			else if (ball.owner == null || ball.owner.bMyTeam == false) {
				if (ball.header == null || ball.header.bMyTeam == false) {
					shootButton.isEnabled = false;
					passButton.isEnabled = false;
				}
			}
		}

		// Outside a pass hold, the pass timer follows the clock so the next charge starts at zero.
		if(!bPressedPassButton)
		{
			passPressTime = MTime.time;
		}

		// Both resets must happen last: bPressedButton covers only this frame, and
		// bPrev0ButtonDown feeds next frame's edge tests.
		bPressedButton = false;
		bPrev0ButtonDown = Input.GetMouseButton(0);
	}

	/// <summary>
	/// True when the mask skill is allowed, a mask deck is chosen, and player 0's mask reports that
	/// its button should show.
	/// </summary>
	private bool CheckMaskButton()
	{
		MiniMapPlay miniMapPlay = GameManager.Instance.m_MiniMapPlay;

		if (GameManager.Instance.CanUseMaskSkill()
		    && GameManager.Instance.myMaskDeckCode.v > 0
		    && miniMapPlay != null 
		    && miniMapPlay.player[0].specialMask != null 
		    && miniMapPlay.player[0].specialMask.CheckShowMaskButton()) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Multiplayer never shows the minimap option; otherwise it follows the saved option, where 1
	/// means shown.
	/// </summary>
	public bool IsShowMinimapOption() {
		if (GameManager.Instance.multiModeGame) {
			return false;
		}
		return optionMinimapValue == 1;
	}

	// zoomInTime 부터 stopTime 까지 in, out 하는거임.
	public bool IsPlayingAutoZoom()
	{
		return autoZoomStartTime >= 0f;
	}

	/// <summary>
	/// Starts an auto zoom timed on realtimeSinceStartup, so it keeps running while match time is
	/// paused or scaled. The current zoom and camera speed are saved so they can be restored. Type
	/// 2 also pans from the ball to 100 units right of the lucky player, whose index is clamped to
	/// 0-10.
	/// </summary>
	public void SetAutoZoomInZoomOut(float zoomInTime, float zoomStopTime, float zoomOutTime, float wantZoomValue, byte zoomType)
	{
		autoZoomStartTime = Time.realtimeSinceStartup;
		autoZoomInTime = zoomInTime;
		autoZoomStopTime = zoomStopTime;
		autoZoomOutTime = zoomOutTime;
		autoZoomWantZoomValue = wantZoomValue;
		autoZoomBaseZoomValue = zoomValue;
		autoZoomShowEmoticon = false;
		autoZoomBaseCameraMoveSpeed = cameraMoveSpeed;
		autoZoomType = zoomType;

		if (autoZoomType == 2)
		{
			Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
			Vector3 targetPlayerPos = GameManager.Instance.gamePlayMyTeamCardList[Mathf.Clamp(GameManager.Instance.myLuckyBoyIndex, 0, 10)].player.GetMiniPlayerObjPos(false);

			// 카메라 이동 값 설정.
			autoZoomSrcPos = ball.GetMiniBallObjPos(false);
			autoZoomDestPos = targetPlayerPos + new Vector3(100f, 0f, 0f);
			autoZoomInterpValue = 0f;
		}
	}

	public bool bPressMaskButton;

	/// <summary>
	/// Advances the auto zoom through its in, hold and out phases, using a sine ease of
	/// sin(t*pi/2). With in 0.5 s, hold 1 s, out 0.5 s, base 2 and target 3: at 0.25 s the zoom is
	/// 2 + 0.707 = 2.707, it holds at 3 until 1.5 s, it reads 2.293 at 1.75 s, and after 2 s it
	/// returns to 2 and resets.
	/// </summary>
	private void UpdateAutoZoom()
	{
		if (autoZoomStartTime < 0f)
		{
			return;
		}

		if (autoZoomStartTime + autoZoomInTime > Time.realtimeSinceStartup)
		{
			float localTime = Mathf.Min(1f, (Time.realtimeSinceStartup - autoZoomStartTime) / autoZoomInTime);
			float interpValue = Mathf.Sin(localTime * Mathf.PI * 0.5f);
			autoZoomInterpValue = interpValue;
			zoomValue = (autoZoomWantZoomValue - autoZoomBaseZoomValue) * interpValue + (autoZoomBaseZoomValue);
		}
		else if (autoZoomStartTime + autoZoomInTime + autoZoomStopTime > Time.realtimeSinceStartup)
		{
			// During the hold, type 1 shows a random cheer text over the shooter once.
			if (autoZoomShowEmoticon == false && autoZoomType == 1)
			{
				autoZoomShowEmoticon = true;

				string[] saLuckyText = {GameManager.Instance.GetLocalizationSystemTxt(2349), // "GO!GO!GO!",
										GameManager.Instance.GetLocalizationSystemTxt(2353), // "C'MON~",
										GameManager.Instance.GetLocalizationSystemTxt(2352) }; // "CRAZY!!"
				
				// The int overload of Random.Range excludes 3, so index 0, 1 or 2 is chosen.
				GameManager.Instance.m_MiniMapPlay.ball.shooter.PlayPotentialNameEffect(2, saLuckyText[ UnityEngine.Random.Range(0,3) ]);
			}

			zoomValue = autoZoomWantZoomValue;
		}
		else if (autoZoomStartTime + autoZoomInTime + autoZoomStopTime + autoZoomOutTime > Time.realtimeSinceStartup)
		{
			// Type 1 resumes match time, enables the pause button and slows the camera to speed 1
			// during the zoom out.
			if (autoZoomType == 1)
			{
				MTime.timeScale = 1f;
				MTime.resume();
				
				GameManager.Instance.EnablePauseButton(true);

				cameraMoveSpeed = 1f;
			}
			else if (autoZoomType == 2)
			{
				// Type 2 changes to 3 once, on the first frame of zoom out, and swaps the pan
				// endpoints, so the rising interp value carries the camera back toward the ball
				// position.
				autoZoomType = 3;

				Vector3 temp = autoZoomSrcPos;
				autoZoomSrcPos = autoZoomDestPos;
				autoZoomDestPos = temp;
			}

			float localTime = Mathf.Min(1f, (Time.realtimeSinceStartup - (autoZoomStartTime + autoZoomInTime + autoZoomStopTime)) / autoZoomOutTime);
			float interpValue = Mathf.Sin(localTime * Mathf.PI * 0.5f);
			autoZoomInterpValue = interpValue;
			zoomValue = (autoZoomBaseZoomValue - autoZoomWantZoomValue) * interpValue + (autoZoomWantZoomValue);
		}
		else
		{
			if (autoZoomType == 1)
			{
				MTime.timeScale = 1f;
				MTime.resume();
				
				GameManager.Instance.EnablePauseButton(true);
			}

			// Restores the zoom and camera speed from before the auto zoom and marks it finished.
			zoomValue = autoZoomBaseZoomValue;
			autoZoomStartTime = -1f;
			autoZoomType = 0;

			cameraMoveSpeed = autoZoomBaseCameraMoveSpeed;
		}

		gameObject.GetComponent<tk2dCamera>().nativeResolutionWidth = (int)(1280f / zoomValue);
		gameObject.GetComponent<tk2dCamera>().nativeResolutionHeight = (int)(720f / zoomValue);
	}

	/// <summary>
	/// Maps the mouse position to field coordinates on a trapezoid view of the field. rateY runs
	/// from -1 at the bottom edge to 1 at the top. The half width for that row blends from the
	/// bottom x to the top x, so at rateY 0 it is their average. The result is (halfX * rateX, 0,
	/// halfZ * rateY), both rates clamped to [-1, 1].
	/// </summary>
	public Vector3 GetWorldPosByMousePos(out float rateX, out float rateY)
	{
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		Vector3 localPos = myCamera.ScreenToWorldPoint(Input.mousePosition) + new Vector3(-640f, -360f, 0f);

		if (localPos.y >= ball.mini2DFieldCenterY)
		{
			rateY = (localPos.y - ball.mini2DFieldCenterY) / (ball.mini2DFieldTopY - ball.mini2DFieldCenterY);
		}
		else
		{
			rateY = (ball.mini2DFieldCenterY - localPos.y) / (ball.mini2DFieldCenterY - ball.mini2DFieldBottomY) * -1f;
		}
		rateY = Mathf.Clamp(rateY, -1f, 1f);
				
		float sizeX = (ball.mini2DFieldRightBottomX - ((rateY + 1f) * 0.5f) * (ball.mini2DFieldRightBottomX - ball.mini2DFieldRightTopX));
				
		rateX = localPos.x / sizeX;
		rateX = Mathf.Clamp(rateX, -1f, 1f);

		return new Vector3(ball.fieldHalfSizeX.v * rateX, 0f, ball.fieldHalfSizeZ.v * rateY);
	}
	
	/// <summary>
	/// Starts a shot charge: the timer begins, the gauge resets to 0, and the press is flagged so
	/// the touch tap test skips this frame.
	/// </summary>
	public void PressShootButton()
	{
		shootPressTime = MTime.time;
		shootPressPos = Input.mousePosition;

		bPressedButton = true;
		bPressedShootButton = true;
		shootGaugeRateValue = 0f;
	}
	
	/// <summary>
	/// The rate must be read before the flag is cleared, since GetShootTimeRate returns -1 once the
	/// button counts as released.
	/// </summary>
	public void ReleaseShootButton()
	{
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		if (ball == null || ball.owner == null)
		{
			return;
		}
		
		shootGaugeRateValue = GetShootTimeRate();

		bPressedShootButton = false;
	}
	
	/// <summary>
	/// Starts a pass charge. In stick mode the through-pass sprite appears if the button is still
	/// held 0.3 s later.
	/// </summary>
	public void PressPassButton()
	{
		passPressTime = MTime.time;
		passPressPos = Input.mousePosition;

		bPressedButton = true;
		bPressedPassButton = true;

		if (controllMode == ControllMode.ANALOG_MODE)
		{
			StartCoroutine(ShowThroughPassSpriteObj());
		}
	}

	/// <summary>
	/// Shows the through-pass collider at once, and the sprite only if the pass is still held after
	/// 0.3 s.
	/// </summary>
	IEnumerator ShowThroughPassSpriteObj()
	{
		pressedPassButton = true;
		throughPassCollider.SetActive(true);
		
		yield return new WaitForSeconds(0.3f);
		
		if (pressedPassButton)
		{
			throughPassSpriteObj.SetActive(true);
		}
	}

	/// <summary>
	/// Ends a pass hold in stick mode. The charge is captured before the flags clear. If the
	/// release point hits the through-pass collider or the shoot button, the owner crosses when in
	/// the cross zone with attackers in the box and full charge; otherwise it plays a through pass
	/// along the stick. A penalty kicker's release is ignored.
	/// </summary>
	public void ReleasePassButton()
	{
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

		if (ball != null && ball.owner != null && ball.owner.bPenaltyKicker)
		{
			return;
		}

		longPassGaugeRateValue = GetLongPassTimeRate();
	
		bPressedPassButton = false;
		pressedPassButton = false;

		throughPassSpriteObj.SetActive(false);
		
		Ray ray;
		
		if (UICamera.currentTouch != null)
		{
			ray = nguiCamera.ScreenPointToRay(UICamera.currentTouch.pos);
		}
		else
		{
			ray = nguiCamera.ScreenPointToRay(Input.mousePosition);
		}
		// The shoot button is enabled only for the raycast below, and its previous state is
		// restored at the end.
		bool temp_bUsable = shootButton.isEnabled;
		shootButton.isEnabled = true;
		if (ball != null && ball.owner != null)
		{
			RaycastHit hit;

			if (throughPassCollider.collider.Raycast(ray, out hit, 9999f) || shootButtonObj.collider.Raycast(ray, out hit, 9999f))
			{
				List<Player> nearAttackers = null;

				if (ball.owner.IsInCrossZone(false) && ball.owner.bThrower == false
					&& ball.owner.AreThereAnyAttackersInPenaltyBox(ref nearAttackers, 10f * Ball.oneMeter.v)
					&& longPassGaugeRateValue >= 1f)
				{
					ball.owner.Attack_Cross();
				}
				else
				{
					Vector3 dir = new Vector3(stickObj.transform.localPosition.x, 0, stickObj.transform.localPosition.y);
					ThroughPass(dir, false);
				}
			}
		}
		throughPassCollider.SetActive(false);
		shootButton.isEnabled = temp_bUsable;
	}

	/// <summary>
	/// Plays a through pass along dir. A zero dir is replaced by the direction to the best pass
	/// receiver; with no receiver it stays zero, and so does its normalised form. The length is
	/// random between 15 and 40 m.
	/// </summary>
	private void ThroughPass(Vector3 dir, bool bLobbing) {
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

		if (ball.owner == null)
		{
			return;
		}

		if(dir == Vector3.zero)
		{
			int passType = 0;
			int defenders = 0;
			Player passReceiver = ball.owner.FindBestPassReceiver(ref passType, ref defenders, false, true, false);

			if(passReceiver != null)
			{
				dir = (passReceiver.transform.localPosition - ball.transform.localPosition);
			}
		}

		dir = dir.normalized * (UnityEngine.Random.Range(15f, 40f) * Ball.oneMeter.v);
        ball.owner.touch_PassThru(dir, bLobbing);
	}

	/// <summary>
	/// Fires a shot. It also marks a moving pass as shot by control and arms the user's volley
	/// shooter and header. A stick-mode owner shoots along the stick, or with a zero direction when
	/// a header player is set.
	/// </summary>
	public void ClickShootButton()
	{
		bPressedShootButton = false;
		shootPressTime = -1f;

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		
		if ((ball.eState == Ball.BallState.PASSING || ball.eState == Ball.BallState.PASSING) && ball.movingPass)
		{
			ball.movingShootByControl = true;
		}

		if (ball.volleyShooter != null && ball.volleyShooter.bMyTeam)
		{
			ball.volleyShooter.bVolleyShooterEnable = true;
		}
		
		if (ball.header != null && ball.header.bMyTeam)
		{
			ball.header.bHeaderEnable = true;
		}
		
		if (ball.owner != null && ball.owner.bMyTeam && controllMode == ControllMode.ANALOG_MODE)
		{
			if (ball.header == null)
			{
				ball.owner.Attack_Shoot(new Vector3(stickObj.transform.localPosition.x, 0, stickObj.transform.localPosition.y), false, false, 0f, false);
			}
			else
			{
				// 헤더공이면 박치기 날리기를 요청한다.
				ball.owner.Attack_Shoot(Vector3.zero, false, false, 0f, false);
			}
		}
	}
	
	/// <summary>
	/// Pass charge in stick mode: held time / 0.5 s, clamped to 0-1, so 0.25 s gives 0.5. It is -1
	/// when not held, and always 1 in other modes.
	/// </summary>
	public float GetLongPassTimeRate()
	{
		if (controllMode == ControllMode.ANALOG_MODE)
		{
			if (bPressedPassButton)
			{
				return Mathf.Clamp01((MTime.time - passPressTime) / 0.5f);
			}
			else
			{
				return -1f;
			}
		}
		return 1f;
	}

	/// <summary>
	/// Same charge rule for the shot: 0.5 s reaches 1, -1 means not held, and non-stick modes
	/// return 1.
	/// </summary>
	public float GetShootTimeRate()
	{
		float rate = 1f;
		if (controllMode == ControllMode.ANALOG_MODE)
		{
			if (bPressedShootButton)
			{
				rate = Mathf.Clamp01((MTime.time - shootPressTime) / 0.5f);
			}
			else
			{
				rate = -1f;
			}
		}
		return rate;
	}
	
	/// <summary>
	/// Handles a pass click. Volley and header players are armed first. A ball owner then crosses
	/// when in the cross zone with attackers in the box and full charge. Otherwise in stick mode, a
	/// pushed stick passes toward a player in the stick's direction, and a neutral stick passes
	/// automatically. The pass state is reset at the end.
	/// </summary>
	public void ClickPassButton()
	{
		bPressedPassButton = false;

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

		if (ball != null && ball.owner != null && ball.owner.bPenaltyKicker)
		{
			return;
		}

		if (ball.volleyShooter != null && ball.volleyShooter.bMyTeam)
		{
			ball.volleyShooter.bVolleyShooterEnable = true;
		}

		if (ball.header != null && ball.header.bMyTeam)
		{
			ball.header.bHeaderEnable = true;
		}
		if (ball.owner != null && ball.owner.bMyTeam)
		{
			List<Player> nearAttackers = null;
			bool bInCZ = ball.owner.IsInCrossZone(false);
			bool bFoundAttackers = ball.owner.AreThereAnyAttackersInPenaltyBox(ref nearAttackers, 10f * Ball.oneMeter.v);

			if (ball.owner.IsInCrossZone(false) && ball.owner.bThrower == false
				&& ball.owner.AreThereAnyAttackersInPenaltyBox(ref nearAttackers, 10f * Ball.oneMeter.v)
				&& longPassGaugeRateValue >= 1f)
			{
				ball.owner.Attack_Cross();
			}
			else if (controllMode == ControllMode.ANALOG_MODE)
			{
				// A hold longer than 0.5 s counts as a long pass.
				float tick = MTime.time - passPressTime;
				bool isLongPass = tick > 0.5f;
				
				Vector3 pos = stickObj.transform.localPosition;
				if (pos != Vector3.zero) // 페이크 패스, 롱 패스
				{
					float closestMagnitue = float.MaxValue;
					Player skillClosestPlayerToDirection = null;
					float skillClosestMagnitude = float.MaxValue;
					float longClosestMagnitude = 0f;
					float skillLongClosestMagnitude = float.MaxValue;
					Player longClosestPlayerToDirection = null;

					Player skillClosestPlayerToSelfDirection = null;
					float selfLongClosestMagnitude = float.MaxValue;

					// Stick (x, y) maps to field (x, z).
					Vector3 inputDirection = new Vector3(pos.x, 0f, pos.y).normalized;

					FormulaValue fm = GameManager.Instance.fm;
					// The formula value is taken as a full cone angle in degrees and halved. A
					// 60-degree cone gives cos 30 degrees, about 0.866, as the minimum dot
					// product.
					float cosCriticalPoint = Mathf.Cos(fm._103401.v * 0.5f / 180.0f * Mathf.PI);

					for (int i = 0; i < 11; i++) {
						Player player = GameManager.Instance.m_MiniMapPlay.player[i];
						if (player == ball.owner) {
							// if self, ignore
							continue;
						}

						if(ball.owner.bThrower && player.myPositionType == Player.PositionType.GOALKEEPER)
						{
							continue;
						}
				
						Vector3 direction = player.transform.localPosition - ball.owner.transform.localPosition;
						//현재 방향 인풋 방향 벡터 내적
						float distanceToMe = direction.magnitude;

						// For the goalkeeper, candidates are ranked by squared distance from the
						// stick ray rather than from the keeper. Under 30 m they count as short
						// targets and between 30 and 40 m as long ones.
						if (ball.owner.myPositionType == Player.PositionType.GOALKEEPER)
						{
							Vector3 possibleDestPosToDirection = ball.owner.transform.localPosition + Vector3.Dot(inputDirection, direction) * inputDirection;
							float possibleDistToDirection = (possibleDestPosToDirection - player.transform.localPosition).sqrMagnitude;

							if (Vector3.Dot(inputDirection, direction.normalized) >= cosCriticalPoint)
							{
								if (distanceToMe < 30f * Ball.oneMeter.v)
								{
									if (possibleDistToDirection < skillClosestMagnitude)
									{
										skillClosestPlayerToDirection = player;
										skillClosestMagnitude = possibleDistToDirection;
									}
								}
								else if (distanceToMe < 40f * Ball.oneMeter.v && possibleDistToDirection < skillLongClosestMagnitude)
								{
									longClosestPlayerToDirection = player;
									skillLongClosestMagnitude = possibleDistToDirection;
								}
							}

							// The keeper also tracks the player closest to its input line in any
							// direction, as a fallback.
							if (possibleDistToDirection < selfLongClosestMagnitude)
							{
								skillClosestPlayerToSelfDirection = player;
								selfLongClosestMagnitude = possibleDistToDirection;
							}
						}
						else
						{
							// An outfielder picks the nearest teammate within 30 m in the cone for
							// short passes. For long passes it picks the farthest in the cone
							// between 30 and 40 m, because longClosestMagnitude starts at 0 and
							// grows.
							if (Vector3.Dot(inputDirection, direction.normalized) >= cosCriticalPoint)
							{
								if (distanceToMe < 30f * Ball.oneMeter.v && distanceToMe < closestMagnitue)
								{
									skillClosestPlayerToDirection = player;
									closestMagnitue = distanceToMe;
								}

								if (distanceToMe >= 30f * Ball.oneMeter.v && distanceToMe < 40f * Ball.oneMeter.v && distanceToMe > longClosestMagnitude)
								{
									longClosestPlayerToDirection = player;
									longClosestMagnitude = distanceToMe;
								}
							}
							distanceToMe = Vector3.Distance(GameManager.Instance.m_MiniMapPlay.player[i].gameObject.
							                                transform.localPosition, ball.owner.transform.localPosition);
							if (distanceToMe < selfLongClosestMagnitude)
							{
								skillClosestPlayerToSelfDirection = player;
								selfLongClosestMagnitude = distanceToMe;
							}
						}
					}

					Player selectedPlayer = null;
					if (isLongPass)
					{
						selectedPlayer = longClosestPlayerToDirection;
					}
					else
					{
						selectedPlayer = skillClosestPlayerToDirection;
					}

					//골키퍼n 자신 피하기
					if(selectedPlayer == null && ball.owner.myPositionType == Player.PositionType.GOALKEEPER)
					{
						selectedPlayer = skillClosestPlayerToSelfDirection;
					}
					
					Vector3 dir = Vector3.zero;
					
					if (selectedPlayer != null)
					{
						dir = (selectedPlayer.transform.localPosition - ball.transform.localPosition);
					}
					
					dir.y = 0;
					// Long passes pass true as the second argument. Short passes pass true with
					// 20% chance within shortPassLength and with 70% chance beyond it.
					if (isLongPass)
					{
						ball.owner.Attack_Pass(selectedPlayer, true, false, false, false, inputDirection, false, false);
					}
					else
					{
						if (dir.magnitude < ball.shortPassLength)
						{
							ball.owner.Attack_Pass(selectedPlayer, UnityEngine.Random.Range(0, 100) < 20, false, false, false, inputDirection, false, false);
						}
						else 
						{
							ball.owner.Attack_Pass(selectedPlayer, UnityEngine.Random.Range(0, 100) < 70, false, false, false, inputDirection, false, false);
						}
					}

					if (TutorialSingleGamePlay.Instance != null)
					{
						TutorialSingleGamePlay.PassType passType = isLongPass ? TutorialSingleGamePlay.PassType.LONG : TutorialSingleGamePlay.PassType.SHORT;
						TutorialSingleGamePlay.Instance.OnReceivePass(passType);
					}
				}
				else
				{
					// With a neutral stick, the goalkeeper passes automatically and outfielders
					// use the best receiver, with a tutorial-specific pass during the pass
					// tutorial.
					if(ball.owner.myPositionType == Player.PositionType.GOALKEEPER)
					{
						Goalkeeper goalKeeper = ball.owner as Goalkeeper;
						goalKeeper.AIAutoPass(false);
					}
					else
					{
						int fPass = 0;
						int fPaaDef = 0;
						Player tkesuPassPlayer = ball.owner.FindBestPassReceiver(ref fPass, ref fPaaDef, false, true, false);
						if(tkesuPassPlayer != null)
						{
							if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.PASS)
							{
								ball.owner.TutorialPass(tkesuPassPlayer, isLongPass);
							}
							else 
							{
								ball.owner.Attack_AI_Pass(tkesuPassPlayer, fPass, fPaaDef);
							}
						}
						else
						{
							// With no receiver, the cross tutorial passes to player 8. Otherwise
							// PassTo with "GK" chooses the index within the owner's team.
							Player passPlayer;
							if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.CROSS)
							{
								passPlayer = ball.player[8];
							}
							else
							{
								Player[] attackers = null;
								if (ball.owner.bMyTeam)
								{
									attackers = ball.player;
								}
								else
								{
									attackers = ball.enemy;
								}
								int gkIndex = ball.owner.PassTo(attackers, ball.owner.nMyIndex, "GK");

								passPlayer = attackers[gkIndex];
							}

							ball.owner.Attack_Pass(passPlayer, true, false, false, false);
						}
						
						if (TutorialSingleGamePlay.Instance != null)
						{
							TutorialSingleGamePlay.PassType passType = longPassGaugeRateValue >= 1f ? TutorialSingleGamePlay.PassType.LONG : TutorialSingleGamePlay.PassType.SHORT;
							TutorialSingleGamePlay.Instance.OnReceivePass(passType);
						}
					}
				}
			}
		}

		// Clears the pass state for the next press and hides the through-pass sprite and collider.
		passPressTime = MTime.time;

		pressedPassButton = false;
		
		throughPassSpriteObj.SetActive(false);
		throughPassCollider.SetActive(false);
	}
	
	/// <summary>
	/// Returns the nearest outfield player from ball.player that is free to press, or null. Type 1
	/// takes only ball defenders, type 2 also line and person defenders, and type 3 anyone within
	/// 20 m of the ball.
	/// </summary>
	private Player GetNearDefensePlayer(int playerType)
	{
		Ball ball = null;

		if (GameManager.Instance.m_MiniMapPlay != null)
		{
			ball = GameManager.Instance.m_MiniMapPlay.ball;
		}

		float minDist = float.MaxValue;
		Player result = null;
		
		for (int i = 0; i < 11; i++)
		{
			Player player = ball.player[i];
			if (player.myPositionType == Player.PositionType.GOALKEEPER) continue;

			if (CheckPressPlayer(player) == false) continue;

			if ((playerType == 1 && player.bCurrentBallDefense) ||
			    (playerType == 2 && (player.bCurrentBallDefense || player.bCurrentLineDefense || player.bCurrentPersonDefense)) ||
			    playerType == 3)
			{
				float distBallToPlayer = Vector3.Distance(player.gameObject.transform.localPosition, ball.gameObject.transform.localPosition);
				
				if (playerType != 3 || distBallToPlayer < 20f * Ball.oneMeter.v)
				{
					if (distBallToPlayer < minDist)
					{
						minDist = distBallToPlayer;
						result = player;
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Returns the outfield player of ball.player nearest destPos, without checking whether it can
	/// move.
	/// </summary>
	private Player GetNearPlayer(Vector3 destPos)
	{
		Ball ball = null;
		
		if (GameManager.Instance.m_MiniMapPlay != null)
		{
			ball = GameManager.Instance.m_MiniMapPlay.ball;
		}
		
		float minDist = float.MaxValue;
		Player result = null;
		
		for (int i = 0; i < 11; i++)
		{
			Player player = ball.player[i];
			if (player.myPositionType == Player.PositionType.GOALKEEPER) continue;
			
			float distPlayerToBallDest = Vector3.Distance(player.gameObject.transform.localPosition, destPos);
			
			if (distPlayerToBallDest < minDist)
			{
				minDist = distPlayerToBallDest;
				result = player;
			}
		}
		
		return result;
	}

	/// <summary>
	/// False while the player is in a fail, tackle, stun, roll or struggle state, or cannot move.
	/// Such players are never chosen as the defender.
	/// </summary>
	private bool CheckPressPlayer(Player pressPlayer)
	{
		if (pressPlayer.actFSM == Player.ACT_FSM.PRESS_FAIL ||
		    pressPlayer.actFSM == Player.ACT_FSM.TACKLE ||
		    pressPlayer.actFSM == Player.ACT_FSM.PLAYER_ELECTRONIC_SHOCK ||
		    pressPlayer.actFSM == Player.ACT_FSM.PLAYER_EXPLOSION ||
		    pressPlayer.actFSM == Player.ACT_FSM.PLAYER_STRUGGLING ||
		    pressPlayer.actFSM == Player.ACT_FSM.ROLL ||
		    pressPlayer.actFSM == Player.ACT_FSM.TACKLEFALL ||
		    pressPlayer.actFSM == Player.ACT_FSM.TRIPLE_ROLL ||
		    pressPlayer.CanMove() == false)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Keeps pressDefensePlayer on a sensible defender. A disabled defender is replaced at once.
	/// Otherwise the choice is reconsidered only when there is no previous one or the minimum hold
	/// time has passed. When the opponent has the ball, distance and time rules decide a switch;
	/// with the ball in flight, the player nearest its destination is taken. It is skipped during
	/// the intro and touch tutorial steps and outside play.
	/// </summary>
	private void UpdatePressPlayer()
	{
		int tkesu = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO);
		if (tkesu > 0 && tkesu < 7) {
			return;
		}
		tkesu = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2);
		if (tkesu > 0 && tkesu < 7) {
			return;
		}
		tkesu = TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL);
		if (tkesu > 0 && tkesu < 79) { // 터치 컨트롤러 설명
			return;
		}

		if (GameManager.Instance.gamePlay == false) {
			return;
		}
		
		Ball ball = null;
		
		if (GameManager.Instance.m_MiniMapPlay != null)
		{
			ball = GameManager.Instance.m_MiniMapPlay.ball;
		}

		FormulaValue fm = GameManager.Instance.fm;


		// progress of select press player
		if (pressDefensePlayer != null && !CheckPressPlayer(pressDefensePlayer))
		{
			Player near = GetNearDefensePlayer(1);
			
			if (near != null)
			{
				pressDefensePlayer = near;

				float distBallToPlayer = Vector3.Distance(ball.gameObject.transform.localPosition, pressDefensePlayer.gameObject.transform.localPosition);
				prevPressDefensePlayerBallDistance = distBallToPlayer;
				prevPressDefensePlayerBallFarStartTime = MTime.time;
				prevPressDefensePlayerStartTime = MTime.time;
			}
			else 
			{
				near = GetNearDefensePlayer(3);
				
				if (near != null)
				{
					pressDefensePlayer = near;

					float distBallToPlayer = Vector3.Distance(ball.gameObject.transform.localPosition, pressDefensePlayer.gameObject.transform.localPosition);
					prevPressDefensePlayerBallDistance = distBallToPlayer;
					prevPressDefensePlayerBallFarStartTime = MTime.time;
					prevPressDefensePlayerStartTime = MTime.time;
				}
			}
		}
		else if (prevPressDefensePlayer == null || (prevPressDefensePlayer != null && prevPressDefensePlayerStartTime + fm._103201.v < MTime.time))
		{
			if (ball != null && ball.owner != null && ball.owner.bMyTeam == false)
			{
				if (controllMode == ControllMode.ANALOG_MODE || controllMode == ControllMode.TOUCH_MODE)
				{
					if (prevPressDefensePlayer == null)
					{
						pressDefensePlayer = GetNearDefensePlayer(2);
						
						if (pressDefensePlayer != null)
						{
							float distBallToPlayer = Vector3.Distance(ball.owner.gameObject.transform.localPosition, pressDefensePlayer.gameObject.transform.localPosition);
							prevPressDefensePlayerBallDistance = distBallToPlayer;
							prevPressDefensePlayerBallFarStartTime = MTime.time;
							prevPressDefensePlayerStartTime = MTime.time;
						}
						else
						{
							prevPressDefensePlayerBallDistance = 0f;
							prevPressDefensePlayerBallFarStartTime = 0f;
							prevPressDefensePlayerStartTime = 0f;
						}
					}
					else
					{
						// Switches when the defender is beyond the formula distance of the owner.
						// It also switches when the defender has been no closer than its starting
						// distance for too long, or has been held too long, in both cases only
						// when more than 3 m away.
						float distBallToPlayer = Vector3.Distance(ball.owner.gameObject.transform.localPosition, prevPressDefensePlayer.gameObject.transform.localPosition);
						
						bool bChangeDefensePlayer = false;
						
						if (distBallToPlayer > fm._103202.v * Ball.oneMeter.v)
						{
							bChangeDefensePlayer = true;
						}
						else
						{
							// The far timer restarts whenever the defender is closer than when it
							// was chosen.
							if (distBallToPlayer < prevPressDefensePlayerBallDistance)
							{
								prevPressDefensePlayerBallFarStartTime = MTime.time;
							}
							if (MTime.time - prevPressDefensePlayerBallFarStartTime > fm._103203.v && distBallToPlayer > 3f * Ball.oneMeter.v)
							{
								bChangeDefensePlayer = true;
							}
							if(MTime.time - prevPressDefensePlayerStartTime > fm._103204.v && distBallToPlayer > 3f * Ball.oneMeter.v)
							{
								bChangeDefensePlayer = true;
							}
						}
						
						if (bChangeDefensePlayer)
						{
							// 공격수 방향에서 가장 가까이 있는 선수를 우선으로 선정해서 구해주자.
							Player[] selectDist = new Player[2];
							Player[] selectDistSelf = new Player[2];

							float[] selectDistScore = new float[] {float.MaxValue, float.MaxValue};
							float[] selectDistSelfScore = new float[] {float.MaxValue, float.MaxValue};

							for (int i = 0; i < 11; ++i)
							{
								if (ball.player[i].myPositionType == Player.PositionType.GOALKEEPER) continue;

								// When attacking left, a player qualifies with x below the owner's
								// x plus the margin; when attacking right, with x above the
								// owner's x minus the margin.
								if ((ball.owner.bAttackDirectionIsLeft
								     && ball.player[i].gameObject.transform.localPosition.x < ball.owner.gameObject.transform.localPosition.x + fm._103301.v * Ball.oneMeter.v)
								    || (!ball.owner.bAttackDirectionIsLeft
								     && ball.player[i].gameObject.transform.localPosition.x > ball.owner.gameObject.transform.localPosition.x - fm._103301.v * Ball.oneMeter.v))
								{
									float distPlayerToOwner = (ball.player[i].gameObject.transform.localPosition - ball.owner.gameObject.transform.localPosition).sqrMagnitude;

									if (distPlayerToOwner < selectDistScore[0])
									{
										selectDist[1] = selectDist[0];
										selectDistScore[1] = selectDistScore[0];

										selectDist[0] = ball.player[i];
										selectDistScore[0] = distPlayerToOwner;
									}
									else if (distPlayerToOwner < selectDistScore[1])
									{
										selectDist[1] = ball.player[i];
										selectDistScore[1] = distPlayerToOwner;
									}
								}

								float distPlayerToOwnerSelf = (ball.player[i].gameObject.transform.localPosition - ball.owner.gameObject.transform.localPosition).sqrMagnitude;

								if (distPlayerToOwnerSelf < selectDistSelfScore[0])
								{
									selectDistSelf[1] = selectDistSelf[0];
									selectDistSelfScore[1] = selectDistSelfScore[0];

									selectDistSelf[0] = ball.player[i];
									selectDistSelfScore[0] = distPlayerToOwnerSelf;
								}
								else if (distPlayerToOwnerSelf < selectDistSelfScore[1])
								{
									selectDistSelf[1] = ball.player[i];
									selectDistSelfScore[1] = distPlayerToOwnerSelf;
								}
							}
							
							if (selectDist[0] == null && selectDist[1] == null)
							{
								selectDist[0] = selectDistSelf[0];
								selectDist[1] = selectDistSelf[1];
							}

							if(selectDist[0] != null && selectDist[1] == null)
							{
								pressDefensePlayer = selectDist[0];
							}
							else if(selectDist[0] != null && selectDist[1] != null)
							{
								Vector3 aVector = selectDist[0].gameObject.transform.localPosition - ball.owner.gameObject.transform.localPosition;
								Vector3 bVector = selectDist[1].gameObject.transform.localPosition - ball.owner.gameObject.transform.localPosition;

								float magA = aVector.magnitude;
								float magB = bVector.magnitude;

								// When the two candidates are more than 5 m apart in distance, the
								// nearer one wins. Otherwise the one closer to the projected point
								// on the owner's line toward the attacked end (x = plus or minus
								// fieldHalfSizeX) is chosen.
								if(Mathf.Abs(magA - magB) > (5f * Ball.oneMeter.v))
								{
									pressDefensePlayer = selectDist[0];
								}
								else
								{
									//두 선수의 후보가 최단 거리가 비슷할 경우에는..
									//공격 진영과의 거리를 기준으로 측정하여 선택해준다.
									
									Vector3 endPos = Vector3.zero;
									
									if(ball.owner.bAttackDirectionIsLeft)
									{
										endPos = new Vector3(-ball.fieldHalfSizeX.v, 0f,0f);
									}
									else
									{
										endPos = new Vector3(ball.fieldHalfSizeX.v, 0f, 0f);
									}
									
									Vector3 inputDirection = (endPos - ball.owner.gameObject.transform.localPosition).normalized;
									
									Vector3 possibleDestPosA = ball.owner.gameObject.transform.localPosition + (Vector3.Dot(inputDirection, aVector) * inputDirection);
									Vector3 possibleDestPosB = ball.owner.gameObject.transform.localPosition + (Vector3.Dot(inputDirection, bVector) * inputDirection);

									if((selectDist[0].gameObject.transform.localPosition - possibleDestPosA).sqrMagnitude < (selectDist[1].gameObject.transform.localPosition - possibleDestPosA).sqrMagnitude)
									{
										pressDefensePlayer = selectDist[0];
									}
									else
									{
										pressDefensePlayer = selectDist[1];
									}
								}
							}

							// The timers restart only when the chosen defender actually changes.
							if(pressDefensePlayer != null && pressDefensePlayer != prevPressDefensePlayer)
							{
								distBallToPlayer = Vector3.Distance(ball.owner.gameObject.transform.localPosition, pressDefensePlayer.gameObject.transform.localPosition);
								prevPressDefensePlayerBallDistance = distBallToPlayer;
								prevPressDefensePlayerBallFarStartTime = MTime.time;
								prevPressDefensePlayerStartTime = MTime.time;
							}
						}
					}
				}
			}
			else if (ball != null && ball.owner == null)
			{
				// While a pass or loose ball travels, the defender is the outfielder nearest the
				// ball's destination.
				if (controllMode == ControllMode.ANALOG_MODE || controllMode == ControllMode.TOUCH_MODE)
				{
					if (ball.eState == Ball.BallState.PASSING || ball.eState == Ball.BallState.LOBBING_PASS || ball.eState == Ball.BallState.LOOSE)
					{
						pressDefensePlayer = GetNearPlayer(ball.destXZ);
						
						if (pressDefensePlayer != null)
						{
							float distBallToPlayer = Vector3.Distance(ball.gameObject.transform.localPosition, pressDefensePlayer.gameObject.transform.localPosition);
							prevPressDefensePlayerBallDistance = distBallToPlayer;
							prevPressDefensePlayerBallFarStartTime = MTime.time;
							prevPressDefensePlayerStartTime = MTime.time;
						
						}
						else
						{
							prevPressDefensePlayerBallDistance = 0f;
							prevPressDefensePlayerBallFarStartTime = 0f;
							prevPressDefensePlayerStartTime = 0f;
						}
					}
				}
			}
			else
			{
				pressDefensePlayer = null;
				prevPressDefensePlayerBallDistance = 0f;
				prevPressDefensePlayerBallFarStartTime = 0f;
				prevPressDefensePlayerStartTime = 0f;
			}
		}

		// Any press ends as soon as player 0's team attacks.
		if (ball != null && ball.player != null && ball.player[0].bAttacking)
		{
			ReleasePressState();
		}

		// Remembered so the next call can tell a first choice from a reconsideration.
		prevPressDefensePlayer = pressDefensePlayer;
	}
	
	public void PressPressButton()
	{
		pressedPressState = true;

		if (controllMode == ControllMode.ANALOG_MODE)
		{
			tackleSpriteObj.SetActive(true);
		}
	}

	public void ReleasePressState()
	{
		pressedPressState = false;
	}

	/// <summary>
	/// Ends a press and tackles when the finger lifts off the press button, so dragging off the
	/// button acts as a tackle. With two touches the second touch is tested.
	/// </summary>
	public void ReleasePressButton()
	{
		ReleasePressState();
		
		tackleSpriteObj.SetActive(false);
		
		Ray ray;
		
		if (Input.touchCount >= 2)
		{
			ray = nguiCamera.ScreenPointToRay(Input.GetTouch(1).position);
		}
		else if (Input.touchCount >= 1)
		{
			ray = nguiCamera.ScreenPointToRay(Input.GetTouch(0).position);
		}
		else
		{
			ray = nguiCamera.ScreenPointToRay(Input.mousePosition);
		}
		
		RaycastHit hit;
		
		if (pressButtonObj.collider.Raycast(ray, out hit, 9999f) == false)
		{
			ClickTackleButton();
		}
	}

	/// <summary>
	/// Tackles with pressDefensePlayer only while an opponent has the ball and is not already
	/// tackling. Stick mode aims along the stick; touch mode passes a zero direction.
	/// </summary>
	public void ClickTackleButton()
	{
		Ball ball = null;
		if (GameManager.Instance.m_MiniMapPlay != null)
		{
			ball = GameManager.Instance.m_MiniMapPlay.ball;
		}
		
		if(ball != null && ball.owner != null && ball.owner.bMyTeam == false
		   && ball.owner.actFSM != Player.ACT_FSM.TACKLE)
		{
			if (controllMode == ControllMode.ANALOG_MODE)
			{
				Player temp = pressDefensePlayer;
				if(temp != null)
				{
					Vector3 tackleDir = Vector3.zero;
					if (controllMode == ControllMode.ANALOG_MODE && stickObj.transform.localPosition != Vector3.zero) {
						tackleDir = new Vector3(stickObj.transform.localPosition.x, 0f, stickObj.transform.localPosition.y);
					}
					temp.Defense_Tackle_Animation(tackleDir);
				}
			}
			else if (controllMode == ControllMode.TOUCH_MODE)
			{
				Player temp = pressDefensePlayer;
				
				if(temp != null)
				{
					temp.Defense_Tackle_Animation(Vector3.zero);
				}
			}
		}
	}
	
	private void PressMaskButton()
	{
		bPressMaskButton = true;
	}
	
	private void ReleaseMaskButton()
	{
		bPressMaskButton = false;
	}
	
	private void ClearTouchModeSelectEffect()
	{
		AllStopTouchModeSelectEffect();
		
		touchModeSelectEffectPoolList.Clear();
	}
	
	/// <summary>
	/// Plays a pooled click effect at pos, scaled by touchModeEffectScale, and tracks it until its
	/// animation ends.
	/// </summary>
	private void ShowTouchModeSelectEffect(Vector3 pos)
	{
		GameObject effectObj = GetTouchModeSelectEffect();
		
		if (effectObj == null)
		{
			return;
		}
		
		if (effectObj.animation != null)
		{
			effectObj.animation.Play();
		}
		
		effectObj.transform.parent = guidePointObj.transform.parent;
		effectObj.transform.localPosition = pos;
		effectObj.transform.localScale = new Vector3(touchModeEffectScale, touchModeEffectScale, 1f);
		effectObj.transform.localRotation = Quaternion.identity;

		effectObj.SetActive(true);
		touchModeSelectEffectUsingList.Add(effectObj);
	}
	
	/// <summary>
	/// Reuses the oldest pooled effect and instantiates a new one only when the pool is empty.
	/// </summary>
	private GameObject GetTouchModeSelectEffect()
	{
		GameObject result = null;
		
		if (touchModeSelectEffectPoolList.Count > 0)
		{
			result = touchModeSelectEffectPoolList[0];
			touchModeSelectEffectPoolList.RemoveAt(0);
		}
		else
		{
			result = Instantiate(touchModeSelectEffect, Vector3.zero, Quaternion.identity) as GameObject;
		}
		
		return result;
	}
	
	private void ReturnTouchModeSelectEffect(GameObject effectObj)
	{
		if (effectObj == null)
		{
			return;
		}
		
		effectObj.SetActive(false);
		touchModeSelectEffectPoolList.Add(effectObj);
	}
	
	/// <summary>
	/// Walks backwards so RemoveAt does not skip entries. Effects without animation are returned at
	/// once.
	/// </summary>
	private void UpdateTouchModeSelectEffect()
	{
		for (int i = touchModeSelectEffectUsingList.Count - 1; i >= 0; --i)
		{
			if (touchModeSelectEffectUsingList[i].animation == null || touchModeSelectEffectUsingList[i].animation.isPlaying == false)
			{
				ReturnTouchModeSelectEffect(touchModeSelectEffectUsingList[i]);
				touchModeSelectEffectUsingList.RemoveAt(i);
			}
		}
	}
	
	private void AllStopTouchModeSelectEffect()
	{
		for (int i = touchModeSelectEffectUsingList.Count - 1; i >= 0; --i)
		{
			if (touchModeSelectEffectUsingList[i].animation != null)
			{
				touchModeSelectEffectUsingList[i].animation.Stop();
				ReturnTouchModeSelectEffect(touchModeSelectEffectUsingList[i]);
			}
		}
		touchModeSelectEffectUsingList.Clear();
	}
	
	/// <summary>
	/// Toggles between AI and the user's chosen mode, then reapplies the HUD and the game speed.
	/// </summary>
	public void ChangeMode()
	{
		if (controllMode == ControllMode.AI_MODE)
		{
			controllMode = actionControllMode;
		}
		else
		{
			controllMode = ControllMode.AI_MODE;
		}
		
		UpdateMode();
		UpdateTimeScale();
	}

	/// <summary>
	/// Applies the game speed to Time.timeScale, or hands it to the ball while slow-ball time is
	/// active.
	/// </summary>
	private void UpdateTimeScale()
	{
		if (GameManager.Instance.m_MiniMapPlay == null)
		{
			return;
		}

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		
		if (ball == null)
		{
			return;
		}

		float currentTimeScale = 1f * GameManager.Instance.GetCurrentGameSpeed();
		
		if (ball.IsSlowBall())
		{
			ball.SetSlowBallTimeScale(currentTimeScale);
		}
		else
		{
			Time.timeScale = currentTimeScale;
		}
	}
	
	public void SetControllMode(ControllMode setControllMode, ControllMode setActionMode)
	{
		controllMode = setControllMode;
		actionControllMode = setActionMode;
		
		UpdateMode();
	}
	
	public ControllMode GetCurrentMode()
	{
		return controllMode;
	}

	public ControllMode GetActionMode()
	{
		return actionControllMode;
	}
	
	/// <summary>
	/// Sets the camera clamp margins to -10 and -60, so the view may slide slightly past the field
	/// edges, then refreshes the ball's field size data.
	/// </summary>
	public void InitFieldInfo()
	{
		halfMoveScreenX = 650f;
		halfMoveScreenY = 420f;

		moveScreenOffsetX = 640 - halfMoveScreenX;
		moveScreenOffsetY = 360 - halfMoveScreenY;
		
		if (GameManager.Instance.m_MiniMapPlay != null && GameManager.Instance.m_MiniMapPlay.ball != null)
		{
			GameManager.Instance.m_MiniMapPlay.ball.InitFieldSizeData();
		}
	}
	
	// 행운의 선수 이벤트 설정.
	public void SetLuckyBoyEvent()
	{
		changeModeButtonObj.GetComponent<UIButton>().isEnabled = false;
		zoomValue = 1.1f;
		firstSet = false;
		gameObject.GetComponent<tk2dCamera>().nativeResolutionWidth = (int)(1280f / zoomValue);
		gameObject.GetComponent<tk2dCamera>().nativeResolutionHeight = (int)(720f / zoomValue);
		Update();
	}
	
	// IngameUI에세 호출.
	public Camera GetFieldCamera()
	{
		return myCamera;
	}
	
	/// <summary>
	/// Inverts Update's camera offset to turn a mini-object position into view coordinates. At zoom
	/// 2 with the camera at (320, 180), the adjusted origin is (0, 0), so (100, 50) maps to (200,
	/// 100).
	/// </summary>
	public Vector3 GetWorldToScreenPointByMiniObjPos(Vector3 wPos)
	{
		Vector3 oPos = Vector3.zero;

		Vector3 offset2 = new Vector3(640, 360, 0);
		Vector3 cameraPos = myCamera.gameObject.transform.localPosition;
		cameraPos -= offset2 - offset2 / zoomValue;
		
		oPos = (wPos - cameraPos) * zoomValue;
		oPos.z = 0;
		
		return oPos;
	}

	/// <summary>
	/// Fills minVec and maxVec with the view extents around the adjusted camera position: 640/zoom
	/// to each side in x, and 360/zoom in z.
	/// </summary>
	public void GetCurrentWorldRect(ref Vector3 minVec, ref Vector3 maxVec) 
	{
		Vector3 offset2 = new Vector3(640, 360, 0);
		Vector3 cameraPos = myCamera.gameObject.transform.localPosition;
		cameraPos -= offset2 - offset2 / zoomValue;

		minVec = Vector3.zero;
		maxVec = Vector3.zero;

		minVec.x = cameraPos.x - offset2.x / zoomValue;
		minVec.z = cameraPos.z - offset2.y / zoomValue;
		maxVec.x = cameraPos.x + offset2.x / zoomValue;
		maxVec.z = cameraPos.z + offset2.y / zoomValue;
	}
	
	/// <summary>
	/// Keeps the guide trail's point count in line with the player's stored path and hides the
	/// marker once the path is empty.
	/// </summary>
	private void UpdateGuideLinePlayer()
	{
		if (guideLinePlayer == null)
		{
			if (guidePointObj.activeSelf)
			{
				guidePointObj.SetActive(false);
			}
		}
		else
		{
			int count = guideLinePlayer.GetGuideLinePointCount();
			guideLineTrailSpriteComp.ForceChangePointCount(count);
			
			if (count <= 0 && guidePointObj.activeSelf)
			{
				guidePointObj.SetActive(false);
			}
		}
	}

	// 결과창에 타임라인과 보상이 보일때. 컨트롤러를 숨기자고 .
	public void ShowResultTimeLine() {
		for (int i = 0; i < hideObjectForResultPanel.Length; i++ ) {
			hideObjectForResultPanel[i].gameObject.SetActive(false);
		}
		
		stickPanel.SetActive(false);
		
		controllPanel1.SetActive(false);
		controllPanel2.SetActive(false);
		controllPanel3.SetActive(false);
		controllPanel4.SetActive(false);
		controllPanel5.SetActive(false);
	}
	
	public void ShowResultReward() {
		for (int i = 0; i < hideObjectForResultPanel.Length; i++ ) {
			hideObjectForResultPanel[i].gameObject.SetActive(false);
		}
		
		
		stickPanel.SetActive(false);
		
		controllPanel1.SetActive(false);
		controllPanel2.SetActive(false);
		controllPanel3.SetActive(false);
		controllPanel4.SetActive(false);
		controllPanel5.SetActive(false);
	}
	
	/// <summary>
	/// Battle games run in AI mode with zoomPlay off and take every scale value from its own
	/// formula set.
	/// </summary>
	public static void SetBattleGameOptionValues() {
		FormulaValue fm = GameManager.Instance.fm;
		zoomPlay = false;
		controllMode = ControllMode.AI_MODE;
		ballScaleMul = fm._103544.v;
		playerScaleMul = fm._103541.v;
		headScaleMul = fm._103542.v;
		ballOffsetX = fm._103545.v;
		playerNameMul = fm._103546.v;
		headOffsetY = fm._103543.v;
		headOffsetYForGoalKeeper = fm._103547.v;
		if (GameManager.Instance.m_MiniMapPlay != null && GameManager.Instance.m_MiniMapPlay.ball != null) {
			GameManager.Instance.m_MiniMapPlay.ball.ballRadius = fm._103548.v;
			GameManager.Instance.m_MiniMapPlay.ball.playerRadius = fm._103549.v;
		}
	}
	
	/// <summary>
	/// Multiplayer and single player read separate formula sets. An option outside 0-2 leaves
	/// zoomValue unchanged, but the other values are still set.
	/// </summary>
	public static void SetSingleGameAnalogOptionValues(int curOptionCameraZoomValue) {
		FormulaValue fm = GameManager.Instance.fm;

		if (GameManager.Instance.multiModeGame) {
			if (curOptionCameraZoomValue == 0) {
				zoomValue = fm._103521.v;
			} else if (curOptionCameraZoomValue == 1) {
				zoomValue = fm._103522.v;
			} else if (curOptionCameraZoomValue == 2) {
				zoomValue = fm._103523.v;
			}
			cameraMoveSpeed = fm._103524.v;

			ballScaleMul = fm._103528.v;
			playerScaleMul = fm._103525.v;
			headScaleMul = fm._103526.v;
			ballOffsetX = fm._103529.v;

			playerNameMul = fm._103530.v;
			headOffsetY = fm._103527.v;
			headOffsetYForGoalKeeper = fm._103531.v;
			if (GameManager.Instance.m_MiniMapPlay != null && GameManager.Instance.m_MiniMapPlay.ball != null) {
				GameManager.Instance.m_MiniMapPlay.ball.ballRadius = fm._103532.v;
				GameManager.Instance.m_MiniMapPlay.ball.playerRadius = fm._103533.v;
			}
		}else{
			if (curOptionCameraZoomValue == 0) {
				zoomValue = fm._103501.v;
			} else if (curOptionCameraZoomValue == 1) {
				zoomValue = fm._103502.v;
			} else if (curOptionCameraZoomValue == 2) {
				zoomValue = fm._103503.v;
			}
			cameraMoveSpeed = fm._103504.v;
			
			ballScaleMul = fm._103508.v;
			playerScaleMul = fm._103505.v;
			headScaleMul = fm._103506.v;
			ballOffsetX = fm._103509.v;

			playerNameMul = fm._103510.v;
			headOffsetY = fm._103507.v;
			headOffsetYForGoalKeeper = fm._103511.v;
			if (GameManager.Instance.m_MiniMapPlay != null && GameManager.Instance.m_MiniMapPlay.ball != null) {
				GameManager.Instance.m_MiniMapPlay.ball.ballRadius = fm._103512.v;
				GameManager.Instance.m_MiniMapPlay.ball.playerRadius = fm._103513.v;
			}
		}
	}
	
	public static void SetSingleGameSemiAutoOptionValues(int curOptionCameraZoomValue) {
		SetSingleGameAnalogOptionValues(curOptionCameraZoomValue);
		touchModeEffectScale = 200f;
	}
	
	// 행운의 선수 이벤트 설정 해제.
	public void UnSetLuckyBoyEvent() {
		if (controllMode == ControllMode.TOUCH_MODE || 
		    controllMode == ControllMode.AI_MODE) {
			SetSingleGameSemiAutoOptionValues(optionCameraZoomValue);
		}else if(controllMode == ControllMode.ANALOG_MODE) {
			SetSingleGameAnalogOptionValues(optionCameraZoomValue);
		}


		firstSet = false;
		gameObject.GetComponent<tk2dCamera>().nativeResolutionWidth = (int)(1280f / zoomValue);
		gameObject.GetComponent<tk2dCamera>().nativeResolutionHeight = (int)(720f / zoomValue);
		Update();
		
		changeModeButtonObj.GetComponent<UIButton>().isEnabled = true;

		if (stageMissionButton.gameObject.activeSelf) {
			stageMissionButton.isEnabled = true;
		}
	}

	/// <summary>
	/// Option 0 gives every circle the plain sprite. Otherwise grades map to sprites in pairs (1-2,
	/// 3-4, 5-6, 7-8), and a grade outside 0-9 keeps its previous sprite.
	/// </summary>
	private void UpdateGradeCircle()
	{
		for (int i = 0; i < 11; ++i)
		{
			Player player = GameManager.Instance.m_MiniMapPlay.player[i];

			if (optionGradeCircleValue == 0) {
				myCircleObj[i].GetComponent<tk2dSprite>().SetSprite("character_position-circle_normal");
			} else if (player.playerInfo.tableOriginCardInfo.grade == 0) {
				myCircleObj[i].GetComponent<tk2dSprite>().SetSprite("character_position-circle_normal_normal");
			}else if (player.playerInfo.tableOriginCardInfo.grade == 1 || player.playerInfo.tableOriginCardInfo.grade == 2) {
				myCircleObj[i].GetComponent<tk2dSprite>().SetSprite("character_position-circle_normal_special");
			}else if (player.playerInfo.tableOriginCardInfo.grade == 3 || player.playerInfo.tableOriginCardInfo.grade == 4) {
				myCircleObj[i].GetComponent<tk2dSprite>().SetSprite("character_position-circle_normal_rare");
			}else if (player.playerInfo.tableOriginCardInfo.grade == 5 || player.playerInfo.tableOriginCardInfo.grade == 6) {
				myCircleObj[i].GetComponent<tk2dSprite>().SetSprite("character_position-circle_normal_elite");
			}else if (player.playerInfo.tableOriginCardInfo.grade == 7 || player.playerInfo.tableOriginCardInfo.grade == 8) {
				myCircleObj[i].GetComponent<tk2dSprite>().SetSprite("character_position-circle_normal_master");
			}else if (player.playerInfo.tableOriginCardInfo.grade == 9) {
				myCircleObj[i].GetComponent<tk2dSprite>().SetSprite("character_position-circle_normal_legend");
			}
		}
	}

	/// <summary>
	/// Ignored during auto zoom or while the pause button is disabled. The panel opens only if the
	/// pause call actually paused the game.
	/// </summary>
	private void OpenPausePanel() {
		if (IsPlayingAutoZoom()) {
			return;
		}

		if(GameManager.Instance.uiManagerComp.buttonPauseBtn.isEnabled == false)
		{
			return;
		}

		GameManager.Instance.uiManagerComp.ClickPauseBtn(true);
		
		if (GameManager.Instance.pauseGamePlay) {
			UpdatePauseUI();
			pausePanelObj.SetActive(true);
			puasePopupObj.SetActive(false);
		}
	}

	private void ClickChattingButton()
	{
		GameManager.Instance.uiManagerComp.ClickChattingButton();
	}
	
	/// <summary>
	/// For each option, the selected button is disabled and drawn highlighted, while the others
	/// stay enabled. For the minimap option, value 1 highlights the show button.
	/// </summary>
	private void UpdatePauseUI() {
		if (optionCameraZoomValue == 0) {
			pauseCameraZoom1Button.isEnabled = false;
			pauseCameraZoom2Button.isEnabled = true;
			pauseCameraZoom3Button.isEnabled = true;
			pauseCameraZoom1ButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseCameraZoom2ButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseCameraZoom3ButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseCameraZoom1Label.color = pauseSelectLabelColor;
			pauseCameraZoom2Label.color = pauseNormalLabelColor;
			pauseCameraZoom3Label.color = pauseNormalLabelColor;
		} else if (optionCameraZoomValue == 1) {
			pauseCameraZoom1Button.isEnabled = true;
			pauseCameraZoom2Button.isEnabled = false;
			pauseCameraZoom3Button.isEnabled = true;
			pauseCameraZoom1ButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseCameraZoom2ButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseCameraZoom3ButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseCameraZoom1Label.color = pauseNormalLabelColor;
			pauseCameraZoom2Label.color = pauseSelectLabelColor;
			pauseCameraZoom3Label.color = pauseNormalLabelColor;
		} else if (optionCameraZoomValue == 2) {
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
		
		if (optionControllTypeValue == 0) {
			pauseControllPadButton.isEnabled = false;
			pauseControllTouchButton.isEnabled = true;
			pauseControllPadButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseControllTouchButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseControllPadLabel.color = pauseSelectLabelColor;
			pauseControllTouchLabel.color = pauseNormalLabelColor;
		} else if (optionControllTypeValue == 1) {
			pauseControllPadButton.isEnabled = true;
			pauseControllTouchButton.isEnabled = false;
			pauseControllPadButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseControllTouchButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseControllPadLabel.color = pauseNormalLabelColor;
			pauseControllTouchLabel.color = pauseSelectLabelColor;
		}

		if (optionGradeCircleValue == 0) {
			pauseGradeCircleHideButton.isEnabled = false;
			pauseGradeCircleShowButton.isEnabled = true;
			pauseGradeCircleHideButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseGradeCircleShowButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseGradeCircleHideLabel.color = pauseSelectLabelColor;
			pauseGradeCircleShowLabel.color = pauseNormalLabelColor;
		} else if (optionGradeCircleValue == 1) {
			pauseGradeCircleHideButton.isEnabled = true;
			pauseGradeCircleShowButton.isEnabled = false;
			pauseGradeCircleHideButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseGradeCircleShowButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseGradeCircleHideLabel.color = pauseNormalLabelColor;
			pauseGradeCircleShowLabel.color = pauseSelectLabelColor;
		}
		
		if (optionScoreBoardValue == 0) {
			pauseScoreBoardBigButton.isEnabled = false;
			pauseScoreBoardSmallButton.isEnabled = true;
			pauseScoreBoardBigButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseScoreBoardSmallButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseScoreBoardBigLabel.color = pauseSelectLabelColor;
			pauseScoreBoardSmallLabel.color = pauseNormalLabelColor;
		} else if (optionScoreBoardValue == 1) {
			pauseScoreBoardBigButton.isEnabled = true;
			pauseScoreBoardSmallButton.isEnabled = false;
			pauseScoreBoardBigButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseScoreBoardSmallButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseScoreBoardBigLabel.color = pauseNormalLabelColor;
			pauseScoreBoardSmallLabel.color = pauseSelectLabelColor;
		}

		if (optionMinimapValue == 0) {
			pauseMinimapShowButton.isEnabled = true;
			pauseMinimapHideButton.isEnabled = false;
			pauseMinimapShowButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseMinimapHideButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseMinimapShowLabel.color = pauseNormalLabelColor;
			pauseMinimapHideLabel.color = pauseSelectLabelColor;
		} else if (optionMinimapValue == 1) {
			pauseMinimapShowButton.isEnabled = false;
			pauseMinimapHideButton.isEnabled = true;
			pauseMinimapShowButtonSprite.spriteName = "Top_Hud_Pause_Menu_selected";
			pauseMinimapHideButtonSprite.spriteName = "Top_Hud_Pause_Menu_normal";
			pauseMinimapShowLabel.color = pauseSelectLabelColor;
			pauseMinimapHideLabel.color = pauseNormalLabelColor;
		}
	}
	
	/// <summary>
	/// Each zoom button saves its option and reapplies the mode, so the zoom changes at once.
	/// </summary>
	private void ClickPauseCameraZoom1Button() {
		optionCameraZoomValue = 0;
		PlayerPrefs.SetInt("optionCameraZoomValue", optionCameraZoomValue);
		UpdatePauseUI();

		UpdateMode();
	}
	
	private void ClickPauseCameraZoom2Button() {
		optionCameraZoomValue = 1;
		PlayerPrefs.SetInt("optionCameraZoomValue", optionCameraZoomValue);
		UpdatePauseUI();

		UpdateMode();
	}
	
	private void ClickPauseCameraZoom3Button() {
		optionCameraZoomValue = 2;
		PlayerPrefs.SetInt("optionCameraZoomValue", optionCameraZoomValue);
		UpdatePauseUI();

		UpdateMode();
	}
	
	/// <summary>
	/// Changing the control type keeps AI mode when it is on; only the mode to return to changes.
	/// </summary>
	public void ClickPauseControllPadButton() {
		optionControllTypeValue = 0;
		actionControllMode = ControllMode.ANALOG_MODE;
		if(controllMode != ControllMode.AI_MODE) {
			controllMode = actionControllMode;
		}
		PlayerPrefs.SetInt("optionControllTypeValue", optionControllTypeValue);
		UpdatePauseUI();
		UpdateMode();
	}
	
	public void ClickPauseControllTouchButton() {
		optionControllTypeValue = 1;
		actionControllMode = ControllMode.TOUCH_MODE;
		if(controllMode != ControllMode.AI_MODE) {
			controllMode = actionControllMode;
		}
		PlayerPrefs.SetInt("optionControllTypeValue", optionControllTypeValue);
		UpdatePauseUI();
		UpdateMode();
	}

	private void ClickPauseGradeCircleHideButton() {
		optionGradeCircleValue = 0;
		PlayerPrefs.SetInt("optionGradeCircleValue", optionGradeCircleValue);
		UpdatePauseUI();
		UpdateGradeCircle();
	}
	
	private void ClickPauseGradeCircleShowButton() {
		optionGradeCircleValue = 1;
		PlayerPrefs.SetInt("optionGradeCircleValue", optionGradeCircleValue);
		UpdatePauseUI();
		UpdateGradeCircle();
	}

	/// <summary>
	/// Saves the board size and passes true for the big board to the scoreboard and the mission
	/// popup.
	/// </summary>
	private void ClickScoreBoardBigButton() {
		optionScoreBoardValue = 0;
		PlayerPrefs.SetInt("optionScoreBoardValue", optionScoreBoardValue);
		UpdatePauseUI();
		
		GameManager.Instance.uiManagerComp.SetScoreBoardType(true);
		missionCompleteInGamePopup.UpdatePosByScoreBoardSize(true);
	}
	
	private void ClickScoreBoardSmallButton() {
		optionScoreBoardValue = 1;
		PlayerPrefs.SetInt("optionScoreBoardValue", optionScoreBoardValue);
		UpdatePauseUI();
		
		GameManager.Instance.uiManagerComp.SetScoreBoardType(false);
		missionCompleteInGamePopup.UpdatePosByScoreBoardSize(false);
	}
	
	/// <summary>
	/// Showing the minimap hides the team arrow through UpdateShowMyTeamArrow, and hiding it brings
	/// the arrow back outside AI mode.
	/// </summary>
	private void ClickPauseMinimapShowButton() {
		optionMinimapValue = 1;
		PlayerPrefs.SetInt("optionMinimapValue", optionMinimapValue);
		UpdatePauseUI();
		UpdateShowMyTeamArrow();
	}
	
	private void ClickPauseMinimapHideButton() {
		optionMinimapValue = 0;
		PlayerPrefs.SetInt("optionMinimapValue", optionMinimapValue);
		UpdatePauseUI();
		UpdateShowMyTeamArrow();
	}
	
	private void ClickPauseResumeButton() {
		GameManager.Instance.uiManagerComp.ClickPauseBtn(true);
		pausePanelObj.SetActive(false);
	}
	
	private void ClickPauseQuitButton() {
		puasePopupObj.SetActive(true);

		// In golden-goal games the confirm text includes the current win count.
		if (GameManager.Instance.goldenGoalGame) {
			pausePopupLabel.text = string.Format("그만 두면 {0}연승으로 종료 처리 됩니다.\n정말 그만 두시겠습니까?", GameManager.Instance.goldenGoalCurrentWinCount.v);
		}
    }

    /// <summary>
    /// Both buttons are disabled until the result returns, so the stop request cannot be sent
    /// twice. Each mode sends its own request code. Golden-goal games end locally as a 0-1 loss
    /// marked as given up.
    /// </summary>
    private void ClickPausePopupOkButton()
    {
		pausePopupOkButton.isEnabled = false;
		pausePopupCancelButton.isEnabled = false;
		if (GameManager.Instance.specialModeGame) {
			NetManager.Instance.StopPlayRequest(NetStopPlayResult, 4);  //special
		} else if (GameManager.Instance.friendlyModeGame) {
			NetManager.Instance.StopPlayRequest(NetStopPlayResult, 22);  //friendly
		} else if (GameManager.Instance.worldcupModeGame) {
			NetManager.Instance.StopPlayRequest(NetStopPlayResult, 5);  //worldcup
		} else if (GameManager.Instance.collaboMonsterGame) {
			NetManager.Instance.StopPlayRequest(NetStopPlayResult, 6);  //collabo_monster
		} else if (GameManager.Instance.collaboAnimationGame) {
			NetManager.Instance.StopPlayRequest(NetStopPlayResult, 7);  //collabo_character
		} else if (GameManager.Instance.superCupModeGame) {
			NetManager.Instance.StopPlayRequest(NetStopPlayResult, 9);  //supercup
		} else if (GameManager.Instance.goldenGoalGame) {
			GameManager.Instance.myTeamScore.v = 0;
			GameManager.Instance.enemyTeamScore.v = 1;
			GameManager.Instance.goldenGoalGiveupGame = true;
			GameManager.Instance.EndGame(false);
		} else if (GameManager.Instance.cupModeGame) {
			NetManager.Instance.StopPlayRequest(NetStopPlayResult, 21);  //cup
		} else {
			NetManager.Instance.StopPlayRequest(NetStopPlayResult, 1); //league
		}
	}

	/// <summary>
	/// On failure the buttons are re-enabled so the user can try again.
	/// </summary>
	private void NetStopPlayResult(bool bSuccess, int resultValue) {
		if (bSuccess) {
			GameManager.Instance.GiveupGame();
		} else {
			pausePopupOkButton.isEnabled = true;
			pausePopupCancelButton.isEnabled = true;
		}
		
	}

	private void ClickPausePopupCancelButton()
	{
		puasePopupObj.SetActive(false);
	}

	/// <summary>
	/// The team arrow is hidden in AI mode or when the minimap is shown.
	/// </summary>
	private void UpdateShowMyTeamArrow()
	{
		bool bShowMyTeamArrow = true;
		if (controllMode == ControllMode.AI_MODE || optionMinimapValue == 1)
		{
			bShowMyTeamArrow = false;
		}

		if (myTeamPointArrow != null)
		{
			myTeamPointArrow.bStartPoint = bShowMyTeamArrow;
			myTeamPointArrow.SetShow(bShowMyTeamArrow);
		}
	}

	/// <summary>
	/// Fills the three mission labels from the special stage's table. When no table is found, the
	/// labels keep their text.
	/// </summary>
	private void InitStageMissionPopup()
	{
		GameManager gm = GameManager.Instance;

		int stageIndex = gm.specialModeStageIndex.v;

		GameManager.SpecialStage ntt = gm.GetSpecialStageTable(stageIndex);
		
		if (ntt != null) {
			for (int i = 0; i < 3; i++) {
				stageMissionLabels[i].text = SpecialMode_StageInfoPopup.GetClearTypeString(ntt, i);
			}
		}
	}

	/// <summary>
	/// Pauses match time while the popup is open; CloseMissionPopup resumes it, so the two must be
	/// called in pairs.
	/// </summary>
	private void OpenMissionPopup()
	{
		MTime.pause();
		stageMissionPopupObj.SetActive(true);
		stageMissionButton.isEnabled = false;
	}

	private void CloseMissionPopup()
	{
		stageMissionPopupObj.SetActive(false);
		stageMissionButton.isEnabled = true;
		MTime.resume();
	}

	public void EnableMissionButton(bool enable)
	{
		stageMissionButton.isEnabled = enable;
	}

	/// <summary>
	/// Initialize, UnSetLuckyBoyEvent and the mission popup methods use these fields, so both must
	/// be assigned in the inspector.
	/// </summary>
	public UIButton stageMissionButton;
	public GameObject stageMissionPopupObj;
}
