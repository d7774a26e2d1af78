/*
 * Plays in-match cutins over a minimap view: it zooms and pans a tk2dCamera toward a player or the
 * ball, changes the game clock, fades uninvolved players, shows card art and skill labels, and
 * publishes static texts and the featured player for other code to read. Start caches scene
 * objects, animation clips and localized texts once. StartNormalCutinAnim, StartPotentialCutinAnim
 * and StartZoomCutinAnim set a cutin's targets and timers, and Update then drives every frame: it
 * zooms in while an animation, a ball chase or a lucky-boy zoom is active, and otherwise restores
 * the time scale, hides the cutin and zooms out. A cutin requested while an animation plays is
 * either dropped or kept in a single saved slot that Update replays when the animation stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class CutinPlayer : MonoBehaviour
{
	/// <summary>
	/// Kinds of cutin. The value is kept in lastActionType, where it picks zoom speed and Update's
	/// branch, and in saveActionType, where NONE marks an empty deferred slot.
	/// </summary>
	public enum ActionType
	{
		NONE,
		START_LUCKY_BOY,
		END_LUCKY_BOY,
		BREAKTHROUGH_SUCCESS,
		PRESS_SUCCESS,
		TACKLE_SUCCESS,
		MYTEAM_GOALIN,
		MYTEAM_ASSIST,
		MYTEAM_VALID_SHOOT,
		MYTEAM_SAVING,
		POTENTIAL,
	};

	/// <summary>
	/// The cutin most recently started. START_LUCKY_BOY keeps Update zooming in until
	/// EndZoomCutinAnim replaces it; BREAKTHROUGH, PRESS and TACKLE arm the cooldown when zoom-out
	/// begins.
	/// </summary>
	public ActionType lastActionType = ActionType.NONE;
	private tk2dCamera gameCamera;
	/// <summary>
	/// Multiplier on remaining distance that gives the camera's pan speed per unit of
	/// MTime.deltaTime in ZoomOut, with a floor of 1.
	/// </summary>
	private float cameraMoveSpeed = 4.0f;//비디오 시퀀스 줌인 속도
	/// <summary>
	/// Extra zoomValue removed per second of Time.deltaTime during zoom-out, on top of the sine
	/// ease.
	/// </summary>
	private float zoomSpeed = 5.0f;//시퀀스 카메라 줌 인 아웃 속도
	/// <summary>
	/// When false, ZoomIn does nothing and ZoomOut snaps the camera straight onto the ball instead
	/// of easing.
	/// </summary>
	private bool zoom = true;
	/// <summary>
	/// Camera target for zoom-in, in the same unoffset minimap coordinates as player and ball
	/// positions.
	/// </summary>
	private Vector3 cameraZoomPos;
	/// <summary>
	/// Unoffset camera position captured when a zoom-out starts, so the pan eases from where the
	/// camera really was.
	/// </summary>
	private Vector3 cameraZoomStartPos;
	/// <summary>
	/// zoomStartTime and zoomStartValue are the origin of both easing curves; each start method and
	/// each zoom-out capture resets them.
	/// </summary>
	private float zoomStartTime;
	private float zoomStartValue;
	/// <summary>
	/// -1 means no forced end; otherwise the Time.time after which Update stops the animation and
	/// ends the cutin.
	/// </summary>
	private float endAnimTime = -1;
	/// <summary>
	/// Time.time at which a ball chase may start slowing time; -1 means nothing pending. Any value
	/// of 0 or more also makes the next ZoomOut capture fresh ease origins.
	/// </summary>
	private float startWaitTime = -1;
	/// <summary>
	/// Until this Time.time a potential cutin counts as still running in Update even after its
	/// animation stops.
	/// </summary>
	private float potentialSlowTime = -1;
	/// <summary>
	/// -1 outside a potential cutin, 0 after it starts, 1 after ResumeTimePotentailAnim, 2 once
	/// Update has resumed the clock.
	/// </summary>
	private int potentialStep = -1;
	/// <summary>
	/// Global switches read at the top of StartNormalCutinAnim and StartPotentialCutinAnim; false
	/// makes those calls return at once.
	/// </summary>
	public static bool showNormalCutin = true;
	public static bool showPotentialCutin = true;
	/// <summary>
	/// True from the start of any cutin until Update or ZoomOut ends it; each place that clears it
	/// also re-enables the pause button.
	/// </summary>
	public static bool slowTime = false;
	public static float maxTimeScale = 1.8f;
	/// <summary>
	/// Time.timeScale multiplier for ordinary play; it also stretches the normal-cutin cooldown (5
	/// × 1.8 = 9).
	/// </summary>
	public static float baseTimeScale = 1.8f;
	/// <summary>
	/// Time.timeScale multiplier while the camera chases the ball after a goal.
	/// </summary>
	public static float slowTimeScale = 0.3f;
	/// <summary>
	/// The camera shows 1280/zoomValue by 720/zoomValue native units, so 3.2 gives 400×225. ZoomIn
	/// raises zoomValue toward 3.5, and ZoomOut brings it back down but never below BaseZoomValue.
	/// </summary>
	public static float BaseZoomValue = 3.2f;
	public static float zoomValue = 3.2f;
	/// <summary>
	/// MTime.time stamp, set at zoom-out plus 0.5, that gates how soon another breakthrough, press
	/// or tackle cutin may play.
	/// </summary>
	private float lastNormalActionTime;
	/// <summary>
	/// Root of the cutin UI; its Animation component holds every clip that is played, and its
	/// active flag shows whether a cutin is on screen.
	/// </summary>
	private GameObject cutinParentObj;
	private GameObject darkBGObj;
	private bool prevPlay;
	/// <summary>
	/// Camera localPosition at Start; its z is reused for every computed camera position.
	/// </summary>
	private Vector3 cameraBasePos;

	/// <summary>
	/// Start fills only one pair, CardBase or CardBaseGlobal, depending on the game mode, so every
	/// use repeats the same mode test.
	/// </summary>
	private CardBase leftCardBaseComp;
	private CardBase rightCardBaseComp;
	private CardBaseGlobal leftCardBaseGlobalComp;
	private CardBaseGlobal rightCardBaseGlobalComp;
	private UISprite leftSkillNameSprite;
	private UISprite leftSkillNameSprite2;
	private UISprite rightSkillNameSprite;
	/// <summary>
	/// Two labels per side; each cutin writes the same text into both.
	/// </summary>
	private UILabel[] leftSkillNameLabel = new UILabel[2];//부스트 업_초필살기
	private UILabel[] leftSkillNameLabel2 = new UILabel[2];//오버롤 부스트_초필살기 콤비네이션 플레이
	private UILabel[] rightSkillNameLabel = new UILabel[2];//상대필살기 컷인용
	private Ball ball;
	/// <summary>
	/// Ball position refreshed at the top of each Update; the destination for zoom-out and the
	/// start point of the zoom-in pan.
	/// </summary>
	private Vector3 CameraDestPos;
	/// <summary>
	/// Static results for other code: the featured player, headline text, announcement, sprite name
	/// and the two skill-name strings. Each start method clears or rewrites them, and OnDestroy
	/// clears the player.
	/// </summary>
	public static Player cutinMyPlayer = null;
	public static string cutinText = string.Empty;
	public static string announceMent = string.Empty;
	public static string cutinPotentialSpriteName = string.Empty;
	public static string[] cutinPotential = new string[2];
	/// <summary>
	/// Single deferred-cutin slot. A newer request overwrites an older one, and Update empties it
	/// before replaying.
	/// </summary>
	private Player savePotenPlayer;
	private Player saveCompetePlayer;
	private GameManager.PotentialTable savePotenTable;
	private float saveDelayTime = 0.0f;
	private ActionType saveActionType = ActionType.NONE;
	/// <summary>
	/// Potential effect instance currently parented under the cutin; it is deactivated and dropped
	/// when another cutin starts or Update hides the cutin.
	/// </summary>
	private GameObject currentPotentialCutinEffectObj = null;
	/// <summary>
	/// Caches keyed by name: instantiated effect objects reused across cutins, loaded face prefabs,
	/// and potential clip names already attached to the Animation.
	/// </summary>
	private Dictionary<string, GameObject> loadedPotentialCutinEffectMap = new Dictionary<string, GameObject>();
	private Dictionary<string, GameObject> loadedPotentialFaceMap = new Dictionary<string, GameObject>();
	private Dictionary<string, bool> loadedPotentialCutinAnimationMap = new Dictionary<string, bool>();
	private GameObject playerFacePanel;
	private UISprite playerFaceSprite;

	/// <summary>
	/// Clip names, passed by ref to LoadAnimation in Start and then given to Animation.Play.
	/// </summary>
	private string BREAKTHROUGH_SUCCESS_ANIM_LEFT = "Normal_Event_Breakthrough_L";
	private string BREAKTHROUGH_SUCCESS_ANIM_RIGHT = "Normal_Event_Breakthrough_R";
	private string PRESS_SUCCESS_ANIM_LEFT = "Normal_Event_Press_L";
	private string PRESS_SUCCESS_ANIM_RIGHT = "Normal_Event_Press_R";
	private string TACKLE_SUCCESS_ANIM_LEFT = "Normal_Event_Tackle_L";
	private string TACKLE_SUCCESS_ANIM_RIGHT = "Normal_Event_Tackle_R";

	/// <summary>
	/// Potential clip and effect names, chosen by card grade in StartPotentialCutinAnim.
	/// </summary>
	private string POTENTIAL_RARE_ANIMATION_NAME = "Rare_Event";
	private string POTENTIAL_ELITE_ANIMATION_NAME = "Elite_Event";
	private string POTENTIAL_MASTER_ANIMATION_NAME = "Master_Event";
	private string POTENTIAL_LEGEND_ANIMATION_NAME = "Legend_Event";
	private string POTENTIAL_RARE_EFFECT_NAME = "Rare_Event_ef";
	private string POTENTIAL_ELITE_EFFECT_NAME = "Elite_Event_ef";
	private string POTENTIAL_MASTER_EFFECT_NAME = "Master_Event_ef";
	private string POTENTIAL_LEGEND_EFFECT_NAME = "Legend_Event_ef";

	/// <summary>
	/// Headline texts filled from localization in Start; they start empty until then.
	/// </summary>
	public static string BREAKTHROUGH_SUCCESS_TEXT = string.Empty;
	public static string PRESS_SUCCESS_TEXT = string.Empty;
	public static string TACKLE_SUCCESS_TEXT = string.Empty;
	public static string MYTEAM_GOALIN_TEXT = string.Empty;
	public static string MYTEAM_ASSIST_TEXT = string.Empty;
	public static string MYTEAM_VALID_SHOOT_TEXT = string.Empty;
	public static string MYTEAM_SAVING_TEXT = string.Empty;

	/// <summary>
	/// Announcement templates, five per kind, picked with Random.Range(0, 5), which never returns
	/// 5. Start refills them from localization.
	/// </summary>
	private string[] tackle_success_ment = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	private string[] press_success_ment = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	private string[] breakthrough_success_ment = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	private string[] goalin_success_ment = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	private string[] assist_success_ment = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	private string[] validshoot_success_ment = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	private string[] saving_success_ment = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	private string[] potential_success_ment = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	private string[] goalin_heading_success_ment = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	private string[] validheading_success_ment = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

	/// <summary>
	/// One-time setup. It loads localized texts, swaps three scene effects for fresh prefab
	/// instances, finds UI by name, attaches normal clips and sets the base camera zoom.
	/// GameObject.Find only sees active objects, so everything is looked up before the cutin root
	/// and dark background are deactivated.
	/// </summary>
	void Start()
	{
		BREAKTHROUGH_SUCCESS_TEXT = GameManager.Instance.GetLocalizationSystemTxt( 1827 );//"초필살기";
		PRESS_SUCCESS_TEXT = GameManager.Instance.GetLocalizationSystemTxt( 1828 );//"프레스";
		TACKLE_SUCCESS_TEXT = GameManager.Instance.GetLocalizationSystemTxt( 1829 );//"태클";
		MYTEAM_GOALIN_TEXT = GameManager.Instance.GetLocalizationSystemTxt( 1830 );//"슛";
		MYTEAM_ASSIST_TEXT = GameManager.Instance.GetLocalizationSystemTxt( 1831 );//"패스";
		MYTEAM_VALID_SHOOT_TEXT = GameManager.Instance.GetLocalizationSystemTxt( 1832 );//"유효 슛";
		MYTEAM_SAVING_TEXT = GameManager.Instance.GetLocalizationSystemTxt( 1833 );//"선방";
		tackle_success_ment = new string[]{ GameManager.Instance.GetLocalizationSystemTxt( 1834 ), GameManager.Instance.GetLocalizationSystemTxt( 1835 ), GameManager.Instance.GetLocalizationSystemTxt( 1836 ), GameManager.Instance.GetLocalizationSystemTxt( 1837 ), GameManager.Instance.GetLocalizationSystemTxt( 1838 ) };
		press_success_ment = new string[]{ GameManager.Instance.GetLocalizationSystemTxt( 1839 ), GameManager.Instance.GetLocalizationSystemTxt( 1840 ), GameManager.Instance.GetLocalizationSystemTxt( 1841 ), GameManager.Instance.GetLocalizationSystemTxt( 1842 ), GameManager.Instance.GetLocalizationSystemTxt( 1843 ) };
		breakthrough_success_ment = new string[]{ GameManager.Instance.GetLocalizationSystemTxt( 1844 ), GameManager.Instance.GetLocalizationSystemTxt( 1845 ), GameManager.Instance.GetLocalizationSystemTxt( 1846 ), GameManager.Instance.GetLocalizationSystemTxt( 1847 ), GameManager.Instance.GetLocalizationSystemTxt( 1848 ) };
		goalin_success_ment = new string[]{ GameManager.Instance.GetLocalizationSystemTxt( 1849 ), GameManager.Instance.GetLocalizationSystemTxt( 1850 ), GameManager.Instance.GetLocalizationSystemTxt( 1851 ), GameManager.Instance.GetLocalizationSystemTxt( 1852 ), GameManager.Instance.GetLocalizationSystemTxt( 1853 ) };
		assist_success_ment = new string[]{ GameManager.Instance.GetLocalizationSystemTxt( 1854 ), GameManager.Instance.GetLocalizationSystemTxt( 1855 ), GameManager.Instance.GetLocalizationSystemTxt( 1856 ), GameManager.Instance.GetLocalizationSystemTxt( 1857 ), GameManager.Instance.GetLocalizationSystemTxt( 1858 ) };
		validshoot_success_ment = new string[]{ GameManager.Instance.GetLocalizationSystemTxt( 1859 ), GameManager.Instance.GetLocalizationSystemTxt( 1860 ), GameManager.Instance.GetLocalizationSystemTxt( 1861 ), GameManager.Instance.GetLocalizationSystemTxt( 1862 ), GameManager.Instance.GetLocalizationSystemTxt( 1863 ) };
		saving_success_ment = new string[]{ GameManager.Instance.GetLocalizationSystemTxt( 1864 ), GameManager.Instance.GetLocalizationSystemTxt( 1865 ), GameManager.Instance.GetLocalizationSystemTxt( 1866 ), GameManager.Instance.GetLocalizationSystemTxt( 1867 ), GameManager.Instance.GetLocalizationSystemTxt( 1868 ) };
		potential_success_ment = new string[]{ GameManager.Instance.GetLocalizationSystemTxt( 1869 ), GameManager.Instance.GetLocalizationSystemTxt( 1870 ), GameManager.Instance.GetLocalizationSystemTxt( 1871 ), GameManager.Instance.GetLocalizationSystemTxt( 1872 ), GameManager.Instance.GetLocalizationSystemTxt( 1873 ) };
		goalin_heading_success_ment = new string[]{ GameManager.Instance.GetLocalizationSystemTxt( 1874 ), GameManager.Instance.GetLocalizationSystemTxt( 1875 ), GameManager.Instance.GetLocalizationSystemTxt( 1876 ), GameManager.Instance.GetLocalizationSystemTxt( 1877 ), GameManager.Instance.GetLocalizationSystemTxt( 1878 ) };
		validheading_success_ment = new string[]{ GameManager.Instance.GetLocalizationSystemTxt( 1879 ), GameManager.Instance.GetLocalizationSystemTxt( 1880 ), GameManager.Instance.GetLocalizationSystemTxt( 1881 ), GameManager.Instance.GetLocalizationSystemTxt( 1882 ), GameManager.Instance.GetLocalizationSystemTxt( 1883 ) };
			
		// 임시코드.
		GameObject particle = (GameObject)Resource.Load<GameObject>("Graphic/Effect/Prefab/Lens_flare_Particle System");
		// The loaded prefab reference is replaced by its instance, and only the instance is placed
		// in the scene.
		particle = Instantiate(particle) as GameObject;
		GameObject effect00 = (GameObject)Resource.Load<GameObject>("Graphic/Effect/Prefab/square");
		effect00 = Instantiate(effect00) as GameObject;
		GameObject effect01 = (GameObject)Resource.Load<GameObject>("Graphic/Effect/Prefab/square01");
		effect01 = Instantiate(effect01) as GameObject;
		// 교체될 오브젝트
		GameObject sceneParticle = GameObject.Find("Lens_flare_Particle System");
		GameObject sceneEffect00 = GameObject.Find("square");
		GameObject sceneEffect01 = GameObject.Find("square01");

		// Each instance takes over the scene object's name, parent and local transform, so it sits
		// in exactly the same place before the original is destroyed.
		particle.name = sceneParticle.name;
		particle.transform.parent = sceneParticle.transform.parent;
		particle.transform.localPosition = sceneParticle.transform.localPosition;
		particle.transform.localScale = sceneParticle.transform.localScale;
		particle.transform.localRotation = sceneParticle.transform.localRotation;

		effect00.name = sceneEffect00.name;
		effect00.transform.parent = sceneEffect00.transform.parent;
		effect00.transform.localPosition = sceneEffect00.transform.localPosition;
		effect00.transform.localScale = sceneEffect00.transform.localScale;
		effect00.transform.localRotation = sceneEffect00.transform.localRotation;

		effect01.name = sceneEffect01.name;
		effect01.transform.parent = sceneEffect01.transform.parent;
		effect01.transform.localPosition = sceneEffect01.transform.localPosition;
		effect01.transform.localScale = sceneEffect01.transform.localScale;
		effect01.transform.localRotation = sceneEffect01.transform.localRotation;

		// Destroy runs only after all copies are made, because the originals' transforms are read
		// above.
		Destroy(sceneParticle);
		Destroy(sceneEffect00);
		Destroy(sceneEffect01);

		// In battle-minimap mode the card objects carry CardBaseGlobal instead of CardBase.
		if (GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			leftCardBaseComp = GameObject.Find("Left_PotenPlayerSprite").GetComponent<CardBase>();
			rightCardBaseComp = GameObject.Find("Right_PotenPlayerSprite").GetComponent<CardBase>();
		}
		else
		{
			leftCardBaseGlobalComp = GameObject.Find("Left_PotenPlayerSprite").GetComponent<CardBaseGlobal>();
			rightCardBaseGlobalComp = GameObject.Find("Right_PotenPlayerSprite").GetComponent<CardBaseGlobal>();
		}
		leftSkillNameSprite = GameObject.Find("Left_Skill").GetComponentInChildren<UISprite>();
		leftSkillNameSprite2 = GameObject.Find("Left_Skill02").GetComponentInChildren<UISprite>();
		rightSkillNameSprite = GameObject.Find("Right_Skill").GetComponentInChildren<UISprite>();
		leftSkillNameLabel[0] = GameObject.Find("Left_Skill1").GetComponent<UILabel>();
		leftSkillNameLabel[1] = GameObject.Find("Left_Skill2").GetComponent<UILabel>();
		leftSkillNameLabel2[0] = GameObject.Find("Left_Skill02_1").GetComponent<UILabel>();
		leftSkillNameLabel2[1] = GameObject.Find("Left_Skill02_2").GetComponent<UILabel>();
		rightSkillNameLabel[0] = GameObject.Find("Right_Skill1").GetComponent<UILabel>();
		rightSkillNameLabel[1] = GameObject.Find("Right_Skill2").GetComponent<UILabel>();
		// The face panel reference is kept because the panel is toggled inactive later, and after
		// that Find could no longer reach it.
		playerFacePanel = GameObject.Find("Player_Face_Panel");
		playerFaceSprite = playerFacePanel.GetComponentInChildren<UISprite>();

		// Clips are attached while the root is still active and reachable, and the root is then
		// hidden until a cutin plays.
		cutinParentObj = GameObject.Find("ManagerModePeople");
		if (cutinParentObj != null)
		{
			LoadAnimation(ref BREAKTHROUGH_SUCCESS_ANIM_LEFT);
			LoadAnimation(ref BREAKTHROUGH_SUCCESS_ANIM_RIGHT);
			LoadAnimation(ref PRESS_SUCCESS_ANIM_LEFT);
			LoadAnimation(ref PRESS_SUCCESS_ANIM_RIGHT);
			LoadAnimation(ref TACKLE_SUCCESS_ANIM_LEFT);
			LoadAnimation(ref TACKLE_SUCCESS_ANIM_RIGHT);
			cutinParentObj.SetActive(false);
		}
		darkBGObj = GameObject.Find("DarkBG");
		darkBGObj.SetActive(false);

		// Example: zoomValue 3.2 gives a native resolution of (int)400 × (int)225.
		gameCamera = GameObject.Find("MinimapCameraReal").GetComponent<tk2dCamera>();
		cameraBasePos = gameCamera.gameObject.transform.localPosition;
		gameCamera.nativeResolutionWidth = (int)(1280 / zoomValue);//기본 카메라 줌 크기
		gameCamera.nativeResolutionHeight = (int)(720 / zoomValue);
		// Default ball; start methods later replace it with the acting player's ball.
		ball = GameManager.Instance.m_MiniMapPlay.ball;
	}

	/// <summary>
	/// The static player would otherwise outlive this component and keep pointing into a destroyed
	/// scene.
	/// </summary>
	void OnDestroy()
	{
		cutinMyPlayer = null;
	}
	/// <summary>
	/// Per-frame state machine. It picks the time scale, ends an expired cutin, then runs one of
	/// four paths: chase the ball, hold the lucky-boy zoom, wind down to normal play, or keep a
	/// running cutin zoomed in. prevPlay is recorded last so the next frame can tell that an
	/// animation just stopped.
	/// </summary>
	void Update()
	{	
		// Normal play runs at baseTimeScale (1.8) times game speed; kick-off waits, lucky-boy time
		// and half-time wait use 1.0 instead.
		float timeScale = baseTimeScale;

		if (GameManager.Instance.m_MiniMapPlay != null){
			if (GameManager.Instance.m_MiniMapPlay.playState == MiniMapPlay.InPlay.READY_TO_KICK ||
				GameManager.Instance.m_MiniMapPlay.playState == MiniMapPlay.InPlay.LUCKYBOY_TIME){
				timeScale = 1.0f;
			}
		}

		//패스되고 카드 들어올 때 느려지는 현상이 있어서 하프때를 제외해줌.
		if (GameManager.Instance.m_MiniMapPlay != null && GameManager.Instance.m_MiniMapPlay.playState == MiniMapPlay.InPlay.WAIT_HALF_TIME)
		{			
			timeScale = 1.0f;
		}
		// 이벤트 발생으로 pause되어 왔으므로 여기에서 복귀해야 한다.
		if( !GameManager.Instance.gamePlay )
		{			
			// While play is paused nothing is chased; the camera keeps easing out, and Update
			// returns before any cutin state changes.
			chaseBall = false;
			ZoomOut();
			return;
		}	
		

		// 최대 정지 시간을 넘어서면 강제로 정지를 해제
		if( endAnimTime >= 0 && endAnimTime < Time.time )
		{	
			// Deadline set by EndNormalCutinAnim has passed: clear the slow flag, stop the chase
			// and the animation, and set prevPlay so the next ZoomOut captures new ease origins.
			if( slowTime )
			{
				slowTime = false;
				GameManager.Instance.EnablePauseButton( true );
			}
			endAnimTime = -1;
			
			chaseBall = false;
			prevPlay = true;
			if (cutinParentObj.animation.isPlaying)
			{
				cutinParentObj.animation.Stop();
			}			
		}

		// Refreshed every frame, so zoom-out keeps following the moving ball.
		CameraDestPos = ball.GetMiniBallObjPos();
		if (chaseBall && ball != null)
		{
			// The chase waits until startWaitTime; the goal cutin sets it to Time.time plus its
			// delay.
			if (startWaitTime <= 0 || startWaitTime <= Time.time)
			{			
				Time.timeScale = slowTimeScale * GameManager.Instance.GetCurrentGameSpeed();// 약간 느리게 재생해보자.
				// Both pan endpoints become the ball, so ZoomIn tracks the ball exactly.
				cameraZoomPos = ball.GetMiniBallObjPos();
				ZoomIn();
			}
		}
		else 
		{
			// Lucky-boy zoom holds regardless of animation state until EndZoomCutinAnim changes
			// lastActionType.
			if (lastActionType == ActionType.START_LUCKY_BOY)
			{
				ZoomIn();
			}			
			else
			{
				// Keeps a potential cutin zoomed in until potentialSlowTime, even after its clip
				// has finished.
				bool isPotentialSlowed = (lastActionType == ActionType.POTENTIAL && potentialSlowTime >= Time.time); // potential_step2를 위한것.
				if (!cutinParentObj.animation.isPlaying && !isPotentialSlowed)
				{
					// The slot is copied to locals and cleared before the call. Clearing afterward
					// would erase whatever the call stores back into the slot.
					if (savePotenPlayer != null)
					{
						Player t_savePotenPlayer = savePotenPlayer;
						Player t_saveCompetePlayer = saveCompetePlayer;
						GameManager.PotentialTable t_savePotenTable = savePotenTable;
						float t_saveDelayTime = saveDelayTime;
						ActionType t_saveActionType = saveActionType;
						savePotenPlayer = null;
						saveCompetePlayer = null;
						savePotenTable = null;
						saveDelayTime = 0.0f;
						saveActionType = ActionType.NONE;
						if (t_saveActionType == ActionType.POTENTIAL)
						{
							StartPotentialCutinAnim(t_savePotenPlayer, t_saveCompetePlayer, t_savePotenTable, t_saveDelayTime);
						}
						else
						{
							StartNormalCutinAnim(t_savePotenPlayer, t_saveCompetePlayer, t_saveActionType, t_saveDelayTime);
						}
						// Returning skips the restore below; the replayed cutin now owns time
						// scale and camera.
						return;
					}

					// Wind-down path: the cutin is over, so restore the pause button and the
					// normal time scale.
					if (slowTime)
					{
						slowTime = false;
						GameManager.Instance.EnablePauseButton(true);
					}
					Time.timeScale = timeScale * GameManager.Instance.GetCurrentGameSpeed();
					// UI is hidden only if it is still shown, so later frames of the zoom-out skip
					// this work.
					if (cutinParentObj.activeSelf)
					{
						cutinParentObj.SetActive(false);
						darkBGObj.SetActive(false);
						if (currentPotentialCutinEffectObj != null && currentPotentialCutinEffectObj.activeSelf)
						{
							currentPotentialCutinEffectObj.SetActive(false);
							currentPotentialCutinEffectObj = null;
						}
					}
					ZoomOut();
				}
				else
				{				
					// ResumeTimePotentailAnim set step 1; the first frame inside its window moves
					// to step 2 once, resuming and slowing the clock.
					if (isPotentialSlowed)
					{
						if (potentialStep == 1)
						{
							potentialStep = 2;
							MTime.resume();
							MTime.slow(0.5f);
						}
					}				
					// While a cutin animation runs, Time.timeScale is game speed alone, without
					// baseTimeScale.
					Time.timeScale = 1.0f * GameManager.Instance.GetCurrentGameSpeed();
					ZoomIn();
				}
			}			
		}

		// Compared by ZoomOut on the next frame: true there means the animation ended between
		// frames.
		prevPlay = cutinParentObj.animation.isPlaying;
	}

	/// <summary>
	/// True while the camera is zoomed past its base. ZoomOut clamps at BaseZoomValue, so this
	/// turns false once zoom-out finishes.
	/// </summary>
	public static bool IsCutinPlaying()
	{
		return zoomValue > BaseZoomValue;
	}

	/// <summary>
	/// Attaches Animation/&lt;name&gt; to the cutin root unless a clip with that name is already
	/// there. It returns false only when the load yields null, and the clip is registered under the
	/// same name.
	/// </summary>
	bool LoadAnimation(ref string animText)
	{
		AnimationClip clip = null;
		if (cutinParentObj.animation.GetClip(animText) == null)
		{
			clip = Resource.Load<AnimationClip>("Animation/" + animText);
			if (clip != null)
			{
				cutinParentObj.animation.AddClip(clip, animText);
			}
			else
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Eases zoomValue from zoomStartValue to 3.5 with a sine ease-out over 0.5 s (0.3 s for lucky
	/// boy). Example from 3.2 at 0.25 s: count 0.5, sin(π/4)=0.707, zoomValue 3.412, native size
	/// 375×211.
	/// </summary>
	void ZoomIn()
	{
		if (zoom)
		{
			float zoomMinusDivider = 0.5f;// sin으로 곡선화시.
			if (lastActionType == ActionType.START_LUCKY_BOY)
			{
				zoomMinusDivider = 0.3f;// 초필살 상대 돌입 이벤트 줌 = 0.3
			}
			float count = Mathf.Min(1.0f, (Time.time - zoomStartTime) / zoomMinusDivider);// 줌인하는 시간
			float linear = Mathf.Sin(count * Mathf.PI * 0.5f);
			zoomValue = (3.5f - zoomStartValue) * linear + zoomStartValue;
			gameCamera.nativeResolutionWidth = (int)(1280.0f / zoomValue);//줌 할 때 사이즈
			gameCamera.nativeResolutionHeight = (int)(720.0f / zoomValue);

			// The pan runs faster than the zoom: over 0.2 s, from the ball (CameraDestPos) to
			// cameraZoomPos.
			count = Mathf.Min(1.0f, (Time.time - zoomStartTime) / 0.2f);
			linear = Mathf.Sin(count * Mathf.PI * 0.5f);
			Vector3 pos = Vector3.zero;
			pos.x = (cameraZoomPos.x - CameraDestPos.x) * linear + CameraDestPos.x;
            pos.y = (cameraZoomPos.y - CameraDestPos.y) * linear + CameraDestPos.y;
            pos.z = cameraBasePos.z;						

			// Converts the unoffset target into camera localPosition by adding 640−640/zoomValue
			// (and 360−360/zoomValue). At 3.5 that is 457.14, and x is clamped to 0..914.29 so the
			// view stays inside 1280×720.
			float x = pos.x + (1280 / 2 - 1280 / zoomValue / 2);
			float y = pos.y + (720 / 2 - 720 / zoomValue / 2);
			gameCamera.transform.localPosition = new Vector3(Mathf.Clamp(x, 0, 1280 -1280 / zoomValue), Mathf.Clamp(y, 0, 720 - 720 / zoomValue), cameraBasePos.z);
		}
	}

	/// <summary>
	/// Returns the camera to its base zoom while following the ball. On the first call after a
	/// cutin (prevPlay) or after a pending start (startWaitTime ≥ 0) it captures new ease origins
	/// once, then on every call eases the zoom down and pans toward the ball.
	/// </summary>
	void ZoomOut()
	{
		if (prevPlay || startWaitTime >= 0.0f)
		{
			startWaitTime = -1;
			// The clock is restored only for cutins that did not chase the ball; the chase set
			// time through Time.timeScale instead.
			if (!chaseBall)
			{
				MTime.slow(1.0f);
				MTime.resume();
			}
			if (zoom)
			{
				zoomStartValue = zoomValue;
				zoomStartTime = Time.time;				
				// Removes the same offset ZoomIn adds, so the captured start matches the camera's
				// current view.
				cameraZoomStartPos.x = gameCamera.transform.localPosition.x - (1280 / 2 - 1280 / zoomValue / 2);
				cameraZoomStartPos.y = gameCamera.transform.localPosition.y - (720/ 2 - 720 / zoomValue / 2);
				cameraZoomStartPos.z = cameraBasePos.z;
			}
			// Arms the cooldown checked in StartNormalCutinAnim, counting from half a unit of
			// MTime.time after the zoom-out begins.
			if (lastActionType == ActionType.BREAKTHROUGH_SUCCESS || lastActionType == ActionType.PRESS_SUCCESS || lastActionType == ActionType.TACKLE_SUCCESS)
			{
				lastNormalActionTime = MTime.time + 0.5f;
			}
			// Passing no players with false sets every avatar back to full opacity.
			SetTranslucence(ball, null, null, false);
		}
		if (zoom)
		{
			// isMove is computed, but the condition below repeats the same comparison.
			bool isZoomout = (gameCamera.nativeResolutionWidth != 1280 || gameCamera.nativeResolutionHeight != 720);
			bool isMove = cameraBasePos != gameCamera.transform.localPosition;
			if (isZoomout)
			{
				float zoomMinusDivider = 0.5f;// sin으로 곡선화시.
				if (lastActionType == ActionType.START_LUCKY_BOY)
				{
					zoomMinusDivider = 0.3f;// 초필살 줌 값 0.3
				}
				// Example: from 3.5 at 0.25 s, the ease gives 3.288; subtracting 0.016×5 = 0.08
				// gives 3.208, which is then held at or above 3.2.
				float count = Mathf.Min(1.0f, (Time.time - zoomStartTime) / zoomMinusDivider);
				float linear = Mathf.Sin(count * Mathf.PI * 0.5f);
				zoomValue = (BaseZoomValue - zoomStartValue) * linear + zoomStartValue;
				zoomValue = Mathf.Max(BaseZoomValue, zoomValue - Time.deltaTime * zoomSpeed);
				gameCamera.nativeResolutionWidth =	(int)(1280.0f / zoomValue);
				gameCamera.nativeResolutionHeight = (int)(720.0f / zoomValue);
			}
			// 줌 아웃 중이거나 줌인 된 상태이면 카메라 이동처리 공통 루틴
			if (isZoomout || cameraBasePos != gameCamera.transform.localPosition)
			{
				// Pans over 0.5 s from the captured start toward the current ball position.
				float count = Mathf.Min(1.0f, (Time.time - zoomStartTime) / 0.5f);
				float linear = Mathf.Sin(count * Mathf.PI * 0.5f);
				Vector3 pos = Vector3.zero;

				pos.x = (CameraDestPos.x - cameraZoomStartPos.x) * linear + cameraZoomStartPos.x;
				pos.y = (CameraDestPos.y - cameraZoomStartPos.y) * linear + cameraZoomStartPos.y;
				pos.z = cameraBasePos.z;
				
				float x = pos.x + (1280 / 2 - 1280 / zoomValue / 2);
				float y = pos.y + (720 / 2 - 720 / zoomValue / 2);
				float xh = 0.0f;//전체 카메라 이동 범위 제한
				float yh = 0.0f;
				// Same offset and clamp as ZoomIn, with zero margins; z is taken from this
				// component's transform.
				Vector3 dpos = new Vector3(Mathf.Clamp(x, xh, 1280 - (1280 / zoomValue) - xh), Mathf.Clamp(y, yh, 720 - (720 / zoomValue) - yh / zoomValue), transform.localPosition.z);

				// Moves toward the target without overshooting. Example: distance 100 gives speed
				// 400, so 8 units at MTime.deltaTime 0.02; distance 0.1 gives speed 1, so 0.02
				// units.
				Vector3 distance = dpos - gameCamera.transform.localPosition;
				float distPower = distance.magnitude;
				distance.Normalize();
				float speed = Mathf.Max(distPower * cameraMoveSpeed, 1.0f);
				float moveAmount = Mathf.Min(distPower, speed * MTime.deltaTime);
				gameCamera.transform.localPosition += distance * moveAmount;
			}
			else
			{
				// Zoom and pan are complete. The pause button comes back once, and the camera is
				// then set onto the ball with the usual offset and clamp.
				gameCamera.transform.localPosition = cameraBasePos;// 끝
				if (playingCutin)
				{
					GameManager.Instance.EnablePauseButton(true);
				}
				playingCutin = false;
				float x = CameraDestPos.x + (1280 / 2 - 1280 / zoomValue / 2);
				float y = CameraDestPos.y + (720 / 2 - 720 / zoomValue / 2);
				gameCamera.transform.localPosition = new Vector3(Mathf.Clamp(x, 0, 1280 - 1280 / zoomValue), Mathf.Clamp(y, 0, 720 - 720 / zoomValue), cameraBasePos.z);
			}
		}
		else // 자연스러운 카메라 연출 제거
		{
			// Without easing, the camera jumps straight onto the ball every frame.
			gameCamera.transform.localPosition = cameraBasePos;// 끝
			if (playingCutin)
			{
				GameManager.Instance.EnablePauseButton(true);
			}
			playingCutin = false;
			float x = CameraDestPos.x + (1280 / 2 - 1280 / zoomValue / 2);
			float y = CameraDestPos.y + (720 / 2 - 720 / zoomValue / 2);
			gameCamera.transform.localPosition = new Vector3(Mathf.Clamp(x, 0, 1280 - 1280 / zoomValue), Mathf.Clamp(y, 0, 720 - 720 / zoomValue), cameraBasePos.z);
		}
	}

	/// <summary>
	/// Fills only the static announcement, headline and player for the four my-team event kinds;
	/// any other kind leaves the announcement empty and cutinMyPlayer unchanged. It plays nothing
	/// and touches neither camera nor time.
	/// </summary>
	public void SetCutinInfo(Player eventPlayer, ActionType actionType)
	{
		if (eventPlayer == null)
		{
			return;
		}
		announceMent = string.Empty;
		cutinPotentialSpriteName = string.Empty;// 캐릭터이미지 setting후 초필살기.문구 나오게 할거
		cutinPotential[0] = string.Empty;//부스트 업_초필살기
		cutinPotential[1] = string.Empty;//오버롤 부스트_초필살기
		switch (actionType)
		{
			case ActionType.MYTEAM_GOALIN:

				// Headed shots use their own template set; the name fills the single placeholder.
				if (eventPlayer.ball.shootByHeading)
				{
					announceMent = string.Format(goalin_heading_success_ment[Random.Range(0, 5)], eventPlayer.playerInfo.tableOriginCardInfo.targetName);
				}
				else
				{
					announceMent = string.Format(goalin_success_ment[Random.Range(0, 5)], eventPlayer.playerInfo.tableOriginCardInfo.targetName);
				}
				cutinMyPlayer = eventPlayer;
				cutinText = MYTEAM_GOALIN_TEXT;
				break;
 
			case ActionType.MYTEAM_ASSIST:
				announceMent = string.Format(assist_success_ment[Random.Range(0, 5)], eventPlayer.playerInfo.tableOriginCardInfo.targetName);
				cutinMyPlayer = eventPlayer;
				cutinText = MYTEAM_ASSIST_TEXT;
				break;
			case ActionType.MYTEAM_VALID_SHOOT:
				if (eventPlayer.ball.shootByHeading)
				{
					announceMent = string.Format(validheading_success_ment[Random.Range(0, 5)], eventPlayer.playerInfo.tableOriginCardInfo.targetName);
				}
				else
				{
					announceMent = string.Format(validshoot_success_ment[Random.Range(0, 5)], eventPlayer.playerInfo.tableOriginCardInfo.targetName);
				}
				cutinMyPlayer = eventPlayer;
				cutinText = MYTEAM_VALID_SHOOT_TEXT;
				break;
			case ActionType.MYTEAM_SAVING:
				announceMent = string.Format(saving_success_ment[Random.Range(0, 5)], eventPlayer.playerInfo.tableOriginCardInfo.targetName);
				cutinMyPlayer = eventPlayer;
				cutinText = MYTEAM_SAVING_TEXT;
				break;
		}
	}

	/// <summary>
	/// Lets Update leave its lucky-boy branch; the next frames fall through to the wind-down path
	/// and zoom out.
	/// </summary>
	public void EndZoomCutinAnim()
	{
		lastActionType = ActionType.END_LUCKY_BOY;
	}

	/// <summary>
	/// Starts the lucky-boy zoom with no cutin UI: it hides every cutin panel, keeps time at game
	/// speed and lets Update hold ZoomIn on the player.
	/// </summary>
	public void StartZoomCutinAnim( Player zoomPlayer )
	{		
		lastActionType = ActionType.START_LUCKY_BOY;
		cutinMyPlayer = zoomPlayer;
		announceMent = string.Empty;
		cutinPotentialSpriteName = string.Empty;// 캐릭터이미지 setting후 초필살기.문구 나오게 할거
		cutinPotential[0] = string.Empty;//부스트 업_초필살기
		cutinPotential[1] = string.Empty;//오버롤 부스트_초필살기

		chaseBall = false;
		ball = zoomPlayer.ball;
		endAnimTime = -1;
		// A non-negative startWaitTime makes the first ZoomOut after EndZoomCutinAnim capture new
		// ease origins.
		startWaitTime = Time.time;
		cameraZoomStartPos = gameObject.transform.localPosition;	
		// Target sits 100 units to the right of the player.
		cameraZoomPos = zoomPlayer.GetMiniPlayerObjPos() + new Vector3( 100.0f, 0F );
		cameraZoomPos.z = cameraBasePos.z;
		zoomStartTime = Time.time;
		zoomStartValue = zoomValue;
		potentialSlowTime = -1;
		potentialStep = -1;
		playerFacePanel.SetActive( false );
		Time.timeScale = 1.0f * GameManager.Instance.GetCurrentGameSpeed();
		darkBGObj.SetActive( false );
		cutinParentObj.SetActive( false );
		if( GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE )
		{
			leftCardBaseComp.gameObject.SetActive( false );
			rightCardBaseComp.gameObject.SetActive( false );
		}
		else
		{
			leftCardBaseGlobalComp.gameObject.SetActive( false );
			rightCardBaseGlobalComp.gameObject.SetActive( false );
		}

		// The pause button stays disabled until Update or ZoomOut ends the cutin.
		slowTime = true;
		GameManager.Instance.EnablePauseButton( false );
		playingCutin = true;
	}

	/// <summary>
	/// Starts a breakthrough, press, tackle or goal cutin after several gates: global switch,
	/// nulls, deferral of goals, attack direction, overlap with a running clip, and a cooldown. It
	/// then writes labels and announcement, fades bystanders, sets camera targets and either plays
	/// an animation or starts a ball chase.
	/// </summary>
	public void StartNormalCutinAnim( Player attacker, Player defender, ActionType actionType, float delayTime )
	{		
		if( showNormalCutin == false )
		{
			return;
		}
		
		// A null cutin root means Start found no cutin UI, so nothing can be shown.
		if( attacker == null || defender == null || cutinParentObj == null )
		{
			return;
		}
		// Only a goal is saved for later; any other kind goes on to the checks below.
		if (cutinParentObj.animation.isPlaying)
		{//컷인이 재생 중인데 골인 이벤트가 발생하면 저장했다가 컷인이 끝난 뒤 재생한다.
			if(actionType == ActionType.MYTEAM_GOALIN)
			{
				savePotenPlayer = attacker;	
				saveCompetePlayer = defender;
				savePotenTable = null;
				saveDelayTime = delayTime;
				saveActionType = actionType;
				return;
			}
		}
		// 본래의 공격 방향을 거스르면 리턴함
		if (actionType == ActionType.BREAKTHROUGH_SUCCESS && attacker.bMyTeam )
		{
			// A my-team breakthrough is dropped when the attacker's x lies on the wrong side of 0
			// for its attack direction.
			if (attacker.bAttackDirectionIsLeft)
			{
				if (attacker.gameObject.transform.localPosition.x > 0)
				{
					return;
				}
			}			
			if (!attacker.bAttackDirectionIsLeft)
			{
				if (attacker.gameObject.transform.localPosition.x < 0)
				{
					return;
				}
			}
		}

		// Another breakthrough, press or tackle is dropped while a clip is playing, so a running
		// cutin is not cut off.
		if (cutinParentObj.animation.isPlaying)
		{
			//상대편 초필살기 비슷한 종류의 이벤트가 있는 경우가 분노 초필살에도 발동하여 분노 초필살이 꺼진다.
			//따라서 비슷한 종류의 이벤트가 발동하는 경우 예외 조건을 추가해 준다.
			if(actionType == ActionType.BREAKTHROUGH_SUCCESS || actionType == ActionType.PRESS_SUCCESS ||actionType == ActionType.TACKLE_SUCCESS )
			{
				return;
			}
		}

		// 초필살 / 압박 / 태클은 일정 시간 동안 한번만 발동한다.
		if( actionType == ActionType.BREAKTHROUGH_SUCCESS || actionType == ActionType.PRESS_SUCCESS || actionType == ActionType.TACKLE_SUCCESS )
		{
			// Example: zoom-out at MTime.time 20 stores 20.5; a new cutin of these kinds is
			// refused until MTime.time passes 29.5. From the initial 0 the first one needs a time
			// above 9.
			if (lastNormalActionTime + 5.0f * baseTimeScale > MTime.time)
			{
				return;
			}
		}		
		lastActionType = actionType;
		// A lingering potential effect would otherwise stay on screen over a normal cutin.
		if (currentPotentialCutinEffectObj != null && currentPotentialCutinEffectObj.activeSelf)
		{
			currentPotentialCutinEffectObj.SetActive(false);
			currentPotentialCutinEffectObj = null;
		}
		// Cleared first so that any kind not in the switch below leaves the static outputs empty.
		cutinMyPlayer = null;
		announceMent = string.Empty;
		cutinPotentialSpriteName = string.Empty;// 캐릭터이미지 setting후 초필살기.문구 나오게 할거
		cutinPotential[0] = string.Empty;//부스트 업_초필살기
		cutinPotential[1] = string.Empty;//오버롤 부스트_초필살기

		string animText = string.Empty;

		switch( actionType )
		{
			// bAttackDirectionIsLeft true picks the _R clip; press and tackle test the defender's
			// direction instead.
			case ActionType.BREAKTHROUGH_SUCCESS :
				chaseBall = false;

				if( attacker.bAttackDirectionIsLeft == true ) // 오른쪽
				{
					animText = BREAKTHROUGH_SUCCESS_ANIM_RIGHT;
				}
				else // 왼쪽
				{
					animText = BREAKTHROUGH_SUCCESS_ANIM_LEFT;
				}

				// Sprite
				leftSkillNameSprite.spriteName = "break_through_success";
				leftSkillNameSprite2.spriteName = "break_through_success";
				rightSkillNameSprite.spriteName = "break_through_success";
				cutinPotentialSpriteName = "break_through_success";// 캐릭터이미지 setting후 초필살기.문구 나오게 할거

				// Sprite names are set but the sprites are hidden; the labels carry the visible
				// text, and cutinPotentialSpriteName publishes the name.
				leftSkillNameSprite.enabled = false;
				leftSkillNameSprite2.enabled = false;
				rightSkillNameSprite.enabled = false;
				
				// Text
				leftSkillNameLabel[0].text = GameManager.Instance.GetLocalizationSystemTxt( 1900 );//"초 필살기!!";
				leftSkillNameLabel[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1900 );//"초 필살기!!";
				
				leftSkillNameLabel2[0].text = GameManager.Instance.GetLocalizationSystemTxt( 1900 );//"초 필살기!!";
				leftSkillNameLabel2[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1900 );//"초 필살기!!";
				
				rightSkillNameLabel[0].text = GameManager.Instance.GetLocalizationSystemTxt( 1900 );//"초 필살기!!";
				rightSkillNameLabel[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1900 );//"초 필살기!!";
				cutinPotential[0] = GameManager.Instance.GetLocalizationSystemTxt(1900);//"초 필살기!!";
				cutinPotential[1] = GameManager.Instance.GetLocalizationSystemTxt(1900);//"초 필살기!!";

				// Breakthrough templates take attacker then defender; press and tackle templates
				// below take defender first.
				announceMent = string.Format( breakthrough_success_ment[Random.Range(0, 5)], attacker.playerInfo.tableOriginCardInfo.targetName, defender.playerInfo.tableOriginCardInfo.targetName );
				cutinMyPlayer = attacker;
				cutinText = BREAKTHROUGH_SUCCESS_TEXT;
				SetTranslucence( attacker.ball, attacker, defender, true );
				break;
			case ActionType.PRESS_SUCCESS :
				chaseBall = false;

				if( defender.bAttackDirectionIsLeft == true ) // 오른쪽
				{
					animText = PRESS_SUCCESS_ANIM_RIGHT;
				}
				else // 왼쪽
				{
					animText = PRESS_SUCCESS_ANIM_LEFT;
				}


				// Sprite
				leftSkillNameSprite.spriteName = "press_success";
				leftSkillNameSprite2.spriteName = "press_success";
				rightSkillNameSprite.spriteName = "press_success";
				cutinPotentialSpriteName = "press_success";// 캐릭터이미지 setting후 초필살기.문구 나오게 할거

				leftSkillNameSprite.enabled = false;
				leftSkillNameSprite2.enabled = false;
				rightSkillNameSprite.enabled = false;

				// Text
				leftSkillNameLabel[0].text = GameManager.Instance.GetLocalizationSystemTxt( 1901 );//"압박";
				leftSkillNameLabel[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1901 );//"압박";

				leftSkillNameLabel2[0].text = GameManager.Instance.GetLocalizationSystemTxt( 1901 );//"압박";
				leftSkillNameLabel2[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1901 );//"압박";

				rightSkillNameLabel[0].text = GameManager.Instance.GetLocalizationSystemTxt( 1901 );//"압박";
				rightSkillNameLabel[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1901 );//"압박";
				cutinPotential[0] = GameManager.Instance.GetLocalizationSystemTxt(1901);//"압박";
				cutinPotential[1] = GameManager.Instance.GetLocalizationSystemTxt(1901);//"압박";
				announceMent = string.Format( press_success_ment[Random.Range(0, 5)], defender.playerInfo.tableOriginCardInfo.targetName, attacker.playerInfo.tableOriginCardInfo.targetName );
				// For press and tackle the defender is the featured player.
				cutinMyPlayer = defender;
				cutinText = PRESS_SUCCESS_TEXT;
				SetTranslucence( attacker.ball, attacker, defender, true );
				break;
			case ActionType.TACKLE_SUCCESS :
				chaseBall = false;

				if( defender.bAttackDirectionIsLeft == true ) // 오른쪽
				{
					animText = TACKLE_SUCCESS_ANIM_RIGHT;
				}
				else // 왼쪽
				{
					animText = TACKLE_SUCCESS_ANIM_LEFT;
				}

				// Sprite
				leftSkillNameSprite.spriteName = "tackle_success";
				leftSkillNameSprite2.spriteName = "tackle_success";
				rightSkillNameSprite.spriteName = "tackle_success";
				cutinPotentialSpriteName = "tackle_success";// 캐릭터이미지 setting후 초필살기.문구 나오게 할거

				leftSkillNameSprite.enabled = false;
				leftSkillNameSprite2.enabled = false;
				rightSkillNameSprite.enabled = false;

				leftSkillNameLabel[0].text = GameManager.Instance.GetLocalizationSystemTxt( 1902 );//"태클";
				leftSkillNameLabel[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1902 );//"태클";

				leftSkillNameLabel2[0].text = GameManager.Instance.GetLocalizationSystemTxt( 1902 );//"태클";
				leftSkillNameLabel2[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1902 );//"태클";

				rightSkillNameLabel[0].text = GameManager.Instance.GetLocalizationSystemTxt( 1902 );//"태클";
				rightSkillNameLabel[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1902 );//"태클";
				cutinPotential[0] = GameManager.Instance.GetLocalizationSystemTxt(1902);//"태클";
				cutinPotential[1] = GameManager.Instance.GetLocalizationSystemTxt(1902);//"태클";
				announceMent = string.Format( tackle_success_ment[Random.Range(0, 5)], defender.playerInfo.tableOriginCardInfo.targetName, attacker.playerInfo.tableOriginCardInfo.targetName );
				cutinMyPlayer = defender;
				cutinText = TACKLE_SUCCESS_TEXT;

				SetTranslucence( attacker.ball, attacker, defender, true );
				break;
			// A goal has no clip or labels; the camera chases the ball instead.
			case ActionType.MYTEAM_GOALIN :
				chaseBall = true;
					
				SetTranslucence( attacker.ball, attacker, defender, true );
				
				break;
		}

		// The right-hand skill sprite object is shown for normal cutins; the potential cutin hides
		// it.
		rightSkillNameSprite.gameObject.SetActive(true);
		ball = attacker.ball;
		endAnimTime = -1;
		// Update starts the chase (goal) or allows the capture in ZoomOut only after this time.
		startWaitTime = Time.time + delayTime;
		// The zoom-out origin is taken from the camera's current view in case the next phase
		// starts from here.
		cameraZoomStartPos.x = gameCamera.transform.localPosition.x - (1280 / 2 - 1280 / zoomValue / 2);
		cameraZoomStartPos.y = gameCamera.transform.localPosition.y - (720 / 2 - 720 / zoomValue / 2);
		cameraZoomStartPos.z = cameraBasePos.z;
		// For goals Update overwrites this target with the ball position each frame.
		cameraZoomPos = attacker.GetMiniPlayerObjPos();
		cameraZoomPos.z = cameraBasePos.z;
		zoomStartTime = Time.time;
		zoomStartValue = zoomValue;
		potentialSlowTime = -1;
		potentialStep = -1;
		playerFacePanel.SetActive( false );

		// Animated cutin: game speed only, MTime slowed to 0.1, sound, dark background and clip
		// restarted from the beginning.
		if (!chaseBall)
		{
			Time.timeScale = 1.0f * GameManager.Instance.GetCurrentGameSpeed();
			MTime.slow(0.1f);

			SoundManager.Instance.PlaySound(SoundManager.OptionalSound.BREAK_THROUGH_CUTIN, 0.0f, 1.0f, false, 0.0f);
			darkBGObj.SetActive(true);
			cutinParentObj.SetActive(true);
			if (cutinParentObj.animation.isPlaying)
			{
				cutinParentObj.animation.Stop();
			}
			cutinParentObj.animation.Play(animText);
			if( GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE )
			{
				leftCardBaseComp.gameObject.SetActive( true );
				rightCardBaseComp.gameObject.SetActive( true );
				// The card layout follows the attack direction: a left-attacking my-team attacker
				// puts the defender's card on the left in the enemy uniform; otherwise the
				// attacker goes left in the my-team uniform.
				if( actionType == ActionType.BREAKTHROUGH_SUCCESS )
				{
					if( attacker.bMyTeam == true && attacker.bAttackDirectionIsLeft == true )
					{
						leftCardBaseComp.MakePlayerCard( defender.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
						rightCardBaseComp.MakePlayerCard( attacker.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false );
					}
					else
					{
						leftCardBaseComp.MakePlayerCard( attacker.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false );
						rightCardBaseComp.MakePlayerCard( defender.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
					}
					
				}
				else if( actionType == ActionType.PRESS_SUCCESS || actionType ==  ActionType.TACKLE_SUCCESS )
				{
					// Press and tackle use the same rule keyed on the defender.
					if( defender.bMyTeam == true && defender.bAttackDirectionIsLeft == true )
					{
						leftCardBaseComp.MakePlayerCard( attacker.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
						rightCardBaseComp.MakePlayerCard( defender.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false );
					}
					else
					{
						leftCardBaseComp.MakePlayerCard( defender.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false );
						rightCardBaseComp.MakePlayerCard( attacker.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
					}
				}
			}
			else
			{
				leftCardBaseGlobalComp.gameObject.SetActive( true );
				rightCardBaseGlobalComp.gameObject.SetActive( true );
				if( actionType == ActionType.BREAKTHROUGH_SUCCESS )
				{
					if( attacker.bMyTeam == true && attacker.bAttackDirectionIsLeft == true )
					{
						leftCardBaseGlobalComp.MakePlayerCard( defender.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
						rightCardBaseGlobalComp.MakePlayerCard( attacker.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false );
					}
					else
					{
						leftCardBaseGlobalComp.MakePlayerCard( attacker.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false );
						rightCardBaseGlobalComp.MakePlayerCard( defender.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
					}
					
				}
				else if( actionType == ActionType.PRESS_SUCCESS || actionType ==  ActionType.TACKLE_SUCCESS )
				{
					if( defender.bMyTeam == true && defender.bAttackDirectionIsLeft == true )
					{
						leftCardBaseGlobalComp.MakePlayerCard( attacker.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
						rightCardBaseGlobalComp.MakePlayerCard( defender.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false );
					}
					else
					{
						leftCardBaseGlobalComp.MakePlayerCard( defender.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false );
						rightCardBaseGlobalComp.MakePlayerCard( attacker.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
					}
				}
			}
		}
		else
		{
			// Goal chase: MTime back to 1.0, and with no delay Time.timeScale drops to 0.3 × game
			// speed at once instead of waiting for Update.
			MTime.slow(1.0f);
			if (delayTime <= 0.0f)
			{
				Time.timeScale = slowTimeScale * GameManager.Instance.GetCurrentGameSpeed();// 약간 느리게 재생해보자.
			}
		}
		slowTime = true;
		GameManager.Instance.EnablePauseButton(false);
		playingCutin = true;
	}

	/// <summary>
	/// With a goal saved, the saved goal is dropped and no deadline is set. Otherwise the running
	/// cutin is forced to end waitTime seconds from now through Update.
	/// </summary>
	public void EndNormalCutinAnim( float waitTime )
	{
		if (saveActionType == ActionType.MYTEAM_GOALIN)
		{
			endAnimTime = -1;
			savePotenPlayer = null;
			saveCompetePlayer = null;
			savePotenTable = null;
			saveDelayTime = 0.0f;
			saveActionType = ActionType.NONE;
		}
		else
		{
			endAnimTime = Time.time + waitTime;
		}
	}
	/// <summary>
	/// chaseBall makes Update follow the ball at slow time; playingCutin lets ZoomOut re-enable the
	/// pause button only once per cutin.
	/// </summary>
	private bool chaseBall;
	private bool playingCutin;
	/// <summary>
	/// Starts a skill cutin for one player. It returns false when switched off, missing data, the
	/// grade has no clip (below 3 or above 9), or the clip cannot load, and true when started or
	/// deferred. A running clip defers the call into the saved slot and overwrites any saved goal.
	/// </summary>
	public bool StartPotentialCutinAnim( Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable, float delayTime )
	{
		if( showPotentialCutin == false )
		{
			return false;
		}

		if( potenPlayer == null || potenTable == null || cutinParentObj == null )
		{
			return false;
		}
		
		if( cutinParentObj.animation.isPlaying ) // 이전 컷인 연출 중이면 종료할 때 까지 실행 보류
		{
			savePotenPlayer = potenPlayer;
			saveCompetePlayer = competePlayer;
			savePotenTable = potenTable;
			saveDelayTime = delayTime;
			saveActionType = ActionType.POTENTIAL;
			return true;
		}
		lastActionType = ActionType.POTENTIAL;

		announceMent = string.Empty;
		cutinPotentialSpriteName = string.Empty;// 캐릭터이미지 setting후 초필살기.문구 나오게 할거
		cutinPotential[0] = string.Empty;//부스트 업_초필살기
		cutinPotential[1] = string.Empty;//오버롤 부스트_초필살기

		string animText = string.Empty;
		string effectText = string.Empty;
		// Grades 3–4 Rare, 5–6 Elite, 7–8 Master, 9 Legend; any other grade leaves animText empty.
		if ((potenPlayer.playerInfo.tableOriginCardInfo.grade == 3) || (potenPlayer.playerInfo.tableOriginCardInfo.grade == 4))
		{
			animText = POTENTIAL_RARE_ANIMATION_NAME;
			effectText = POTENTIAL_RARE_EFFECT_NAME;
		}
		else if ((potenPlayer.playerInfo.tableOriginCardInfo.grade == 5) || (potenPlayer.playerInfo.tableOriginCardInfo.grade == 6))
		{
			animText = POTENTIAL_ELITE_ANIMATION_NAME;
			effectText = POTENTIAL_ELITE_EFFECT_NAME;
		}
		else if ((potenPlayer.playerInfo.tableOriginCardInfo.grade == 7) || (potenPlayer.playerInfo.tableOriginCardInfo.grade == 8))
		{
			animText = POTENTIAL_MASTER_ANIMATION_NAME;
			effectText = POTENTIAL_MASTER_EFFECT_NAME;
		}
		else if (potenPlayer.playerInfo.tableOriginCardInfo.grade == 9)
		{
			animText = POTENTIAL_LEGEND_ANIMATION_NAME;
			effectText = POTENTIAL_LEGEND_EFFECT_NAME;
		}
		if (animText == string.Empty)
		{
			return false;
		}
		// The map records only successful loads, so a failed name is retried on the next call.
		bool testBool = false;
		if(!loadedPotentialCutinAnimationMap.TryGetValue(animText, out testBool))
		{
			if (LoadAnimation(ref animText))
			{
				loadedPotentialCutinAnimationMap.Add(animText, true);
			}
			else
			{
				return false;
			}
		}

		// Deactivated before the lookup below, which overwrites the reference.
		if (currentPotentialCutinEffectObj != null && currentPotentialCutinEffectObj.activeSelf)
		{
			currentPotentialCutinEffectObj.SetActive(false);
			currentPotentialCutinEffectObj = null;
		}
		// TryGetValue sets the reference to null on a miss. Each effect name is then instantiated
		// once and the same instance is reused later.
		if (effectText != string.Empty && !loadedPotentialCutinEffectMap.TryGetValue(effectText, out currentPotentialCutinEffectObj))
		{
			currentPotentialCutinEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/" + effectText);
			if (currentPotentialCutinEffectObj != null)
			{
				currentPotentialCutinEffectObj = Instantiate(currentPotentialCutinEffectObj, Vector3.zero, Quaternion.identity) as GameObject;
				currentPotentialCutinEffectObj.name = effectText;
				loadedPotentialCutinEffectMap.Add(effectText, currentPotentialCutinEffectObj);
			}
		}
		if (currentPotentialCutinEffectObj != null)
		{
			if (!currentPotentialCutinEffectObj.activeSelf)
			{
				currentPotentialCutinEffectObj.SetActive(true);
			}
			// Re-parented every time, so the cached instance follows the cutin root with a reset
			// local transform.
			currentPotentialCutinEffectObj.transform.parent = cutinParentObj.transform;
			currentPotentialCutinEffectObj.transform.localPosition = Vector3.zero;
			currentPotentialCutinEffectObj.transform.localScale = Vector3.one;
			currentPotentialCutinEffectObj.transform.localRotation = Quaternion.identity;
		}

		GameObject potentialFaceObj = null;
		UIAtlas faceAtlas = null;
		// A face prefab that loads as null is not cached and is tried again next time.
		if (!loadedPotentialFaceMap.TryGetValue(potenPlayer.playerInfo.tableOriginCardInfo.facename, out potentialFaceObj))
		{//캐릭터마다 갖고 있는 얼굴 아틀라스 prefab을 불러온다.
			potentialFaceObj = Resource.Load<GameObject>(GameManager.Instance.GetFaceSpritePath(potenPlayer.playerInfo.tableOriginCardInfo.facename));
			if (potentialFaceObj != null)
			{
				loadedPotentialFaceMap.Add(potenPlayer.playerInfo.tableOriginCardInfo.facename, potentialFaceObj);
			}
		}
		if (potentialFaceObj != null)
		{
			faceAtlas = potentialFaceObj.GetComponent<UIAtlas>();
		}

		//prepare playerFace for master or higher card's cutin.
		if (faceAtlas != null && potenPlayer.playerInfo.tableOriginCardInfo.grade >= 7)//master이상 일때만 표시
		{
			// The face is shown only for grade 7 and above when an atlas exists; the card name
			// selects the sprite.
			playerFacePanel.SetActive(true);
			playerFaceSprite.atlas = faceAtlas;
			playerFaceSprite.spriteName = potenPlayer.playerInfo.tableOriginCardInfo.cardName;
		}
		else
		{
			playerFacePanel.SetActive(false);
		}

		// Text
		if( potenTable.sprite_resource != string.Empty )
		{
			// An empty sprite_resource leaves labels and sprite names as the previous cutin set
			// them.
			leftSkillNameSprite.spriteName = potenTable.sprite_resource;
			leftSkillNameSprite2.spriteName = potenTable.sprite_resource;

			cutinPotentialSpriteName = potenTable.sprite_resource;

			leftSkillNameSprite.enabled = false;
			leftSkillNameSprite2.enabled = false;
			rightSkillNameSprite.enabled = false;
			
			leftSkillNameLabel[0].text = potenTable.name;
			leftSkillNameLabel[1].text = potenTable.name;
			
			leftSkillNameLabel2[0].text = potenTable.name;
			leftSkillNameLabel2[1].text = potenTable.name;

			cutinPotential[0] = potenTable.name;//부스트 업_초필살기
			cutinPotential[1] = potenTable.name;//오버롤 부스트_초필살기
		}

		// competePlayer may be null; then only potenPlayer stays fully opaque.
		SetTranslucence( potenPlayer.ball, potenPlayer, competePlayer, true );
				
		rightSkillNameSprite.gameObject.SetActive(false);
		chaseBall = false;

		cutinMyPlayer = potenPlayer;
		cutinText = GameManager.Instance.GetLocalizationSystemTxt( 1884 );//"포텐셜!!";	
		announceMent = string.Format( potential_success_ment[Random.Range(0, 5)], potenPlayer.playerInfo.tableOriginCardInfo.targetName );
	
		ball = potenPlayer.ball;
		endAnimTime = -1;
		startWaitTime = Time.time + delayTime;
		cameraZoomStartPos = gameObject.transform.localPosition;
		cameraZoomPos = potenPlayer.GetMiniPlayerObjPos();
		cameraZoomPos.z = cameraBasePos.z;
		zoomStartTime = Time.time;
		zoomStartValue = zoomValue;
		// Update keeps this cutin zoomed in for 5 s unless ResumeTimePotentailAnim shortens the
		// window to 1 s from its call.
		potentialSlowTime = Time.time + 5.0f;
		potentialStep = 0;

		if (!chaseBall)
		{
			Time.timeScale = 1.0f * GameManager.Instance.GetCurrentGameSpeed();
			// MTime is paused here, and Update resumes it when potentialStep moves from 1 to 2.
			MTime.pause();

			darkBGObj.SetActive(false);
			cutinParentObj.SetActive(true);
			if (cutinParentObj.animation.isPlaying)
			{
				cutinParentObj.animation.Stop();
			}
			cutinParentObj.animation.Play(animText);
			if( GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE )
			{
				leftCardBaseComp.gameObject.SetActive( true );
				// Only the left card shows the skill user, in their own team's uniform.
				rightCardBaseComp.gameObject.SetActive( false );
				if( potenPlayer.bMyTeam == true )
				{
					leftCardBaseComp.MakePlayerCard( potenPlayer.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false );
				}
				else
				{
					leftCardBaseComp.MakePlayerCard( potenPlayer.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
				}
			}
			else
			{
				leftCardBaseGlobalComp.gameObject.SetActive( true );
				rightCardBaseGlobalComp.gameObject.SetActive( false );
				if( potenPlayer.bMyTeam == true )
				{
					leftCardBaseGlobalComp.MakePlayerCard( potenPlayer.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false );
				}
				else
				{
					leftCardBaseGlobalComp.MakePlayerCard( potenPlayer.playerInfo, GameManager.Instance.enemyTeamUniformIndex.v, false );
				}
			}
		}
		else
		{
			// chaseBall was just set to false, so this else branch does not run here.
			if (delayTime <= 0.0f)
			{
				Time.timeScale = slowTimeScale * GameManager.Instance.GetCurrentGameSpeed();
			}
		}
		slowTime = true;
		GameManager.Instance.EnablePauseButton( false );

		playingCutin = true;

		return true;
	}

	/// <summary>
	/// Converts an unoffset minimap position into a position in the zoomed view. Example: zoomValue
	/// 3.2 and camera at (440, 250) give an origin of (0, 2.5); world (100, 100) maps to (320,
	/// 312).
	/// </summary>
	public Vector3 GetWorldToScreenPointByMiniObjPos(Vector3 wPos)
	{//컷인 화면 끝에 나올 팻말 위치 구할 때 사용된다.
		Vector3 retPos = Vector3.zero;
		Vector3 basePos = new Vector3(640, 360, 0);
		Vector3 camPos = gameCamera.transform.localPosition;
		// Removes the offset ZoomIn and ZoomOut add, giving the unoffset corner of the view.
		camPos -= (basePos - (basePos / zoomValue));// 처음 위치가 반만큼 어긋나있다.

		retPos = (wPos - camPos) * zoomValue;
		retPos.z = 0.0f;
		return retPos;
	}

	/// <summary>
	/// Moves the potential cutin to step 1 and gives Update a 1 s window in which to resume the
	/// clock.
	/// </summary>
	public void ResumeTimePotentailAnim()
	{
		potentialStep = 1;
		potentialSlowTime = Time.time + 1.0f;
	}

	/// <summary>
	/// With true, every avatar except p1 and p2 goes to 0.3 alpha; with false, all go to 1.0. A
	/// null ball does nothing.
	/// </summary>
	private void SetTranslucence( Ball _ball, Player p1, Player p2, bool setTranslucence )
	{
		if( _ball == null )
		{
			return;
		}

		// Walks the first eleven entries of both the player and enemy arrays, so each must hold at
		// least eleven avatars.
		for( int i = 0; i < 11; ++i )
		{
			if( setTranslucence == true && _ball.player[i] != p1 && _ball.player[i] != p2 )
			{
				_ball.player[i].avatarComponent.SetAlpha( 0.3f );	
			}
			else
			{
				_ball.player[i].avatarComponent.SetAlpha( 1.0f );		
			}
			if( setTranslucence == true && _ball.enemy[i] != p1 && _ball.enemy[i] != p2 )
			{
				_ball.enemy[i].avatarComponent.SetAlpha( 0.3f );
			}
			else
			{
				_ball.enemy[i].avatarComponent.SetAlpha( 1.0f );
			}
		}
	}

	/// <summary>
	/// Show and Hide toggle the effect object and uniform pattern on whichever card component Start
	/// found for the current game mode.
	/// </summary>
	public void ShowLeftPlayerCardEffect()
	{
		if( GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE )
		{
			leftCardBaseComp.VisibleEffectObject( true );
			leftCardBaseComp.VisibleUniformPatternSprite( true );
		}
		else
		{
			leftCardBaseGlobalComp.VisibleEffectObject( true );
			leftCardBaseGlobalComp.VisibleUniformPatternSprite( true );
		}
	}

	public void HideLeftPlayerCardEffect()
	{
		if( GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE )
		{
			leftCardBaseComp.VisibleEffectObject( false );
			leftCardBaseComp.VisibleUniformPatternSprite( false );
		}
		else
		{
			leftCardBaseGlobalComp.VisibleEffectObject( false );
			leftCardBaseGlobalComp.VisibleUniformPatternSprite( false );
		}
	}

	public void ShowRightPlayerCardEffect()
	{
		if( GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE )
		{
			rightCardBaseComp.VisibleEffectObject( true );
			rightCardBaseComp.VisibleUniformPatternSprite( true );
		}
		else
		{
			rightCardBaseGlobalComp.VisibleEffectObject( true );
			rightCardBaseGlobalComp.VisibleUniformPatternSprite( true );
		}
	}

	public void HideRightPlayerCardEffect()
	{
		if( GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE )
		{
			rightCardBaseComp.VisibleEffectObject( false );
			rightCardBaseComp.VisibleUniformPatternSprite( false );
		}
		else
		{
			rightCardBaseGlobalComp.VisibleEffectObject( false );
			rightCardBaseGlobalComp.VisibleUniformPatternSprite( false );
		}
	}
}
