/*
 * Drives the in-match top HUD. InitData looks up its widgets by scene path once, then each frame
 * Update writes the match clock, times out the attack arrows and turns the injury-time warning on
 * or off from the MiniMapPlay state. SetUI lays out either the big score board or, in single
 * minimap mode, the mini board, mirroring sprites and labels left or right from the attack
 * direction and filling in names, scores and team power. bScoreBoardBig decides which board the
 * clock, the layout and the warning colour go to. While MultiGameManager is not in its set state,
 * the clock is left unwritten and arrow and mini-board updates are passed to it instead. The rest
 * toggles pause and resume through MTime, gates the pause and chat buttons during tutorials, and
 * builds the team info panel on demand, pausing play while the enemy panel is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    public int iMyScore;
    public int iEnemyScore;
    bool bFirstHalf;
    bool bChangeTeamPower; // 하프타임끝나고 팀파워 변경

    /// <summary>
    /// Last whole second written to the clock label. Starting at -1 makes the first UpdateHudTime
    /// write, and while injuryTime is set but startInjuryTime is not, the clock is held at this
    /// value.
    /// </summary>
    private int prevTime = -1;
    /// <summary>
    /// Match clock in seconds as computed by UpdateHudTime, e.g. 2712.4 is shown as 45:12.
    /// </summary>
    public float   fCurrentTime;
    public UISprite leftBackHudSprite;
    public UISprite rightBackHudSprite;
    public UISprite leftScoreBackSprite;
    public UISprite rightScoreBackSprite;
    public UIButton buttonPauseBtn; // Pause and resume button
    UISprite buttonPauseSprite;
    public UIButton chattingButton;

    public UILabel whichHalfLabel;
    public UISprite spriteMyPicture;
    public UISprite spriteEnemyPicture;
    public UILabel labelMyName;
    public UILabel labelEnemyName;
    public UITexture imgMyThumb;
    public UITexture imgEnemyThumb;    
    public UISprite myScoreNumberSprite1;
    public UISprite myScoreNumberSprite2;
    public UISprite enemyScoreNumberSprite1;
    public UISprite enemyScoreNumberSprite2;
    public UILabel gameTimelabel;
    public UILabel myScoreNumberLabel;
    public UILabel enemyScoreNumberLabel;
    public GameObject myTeamPowerImageObj;
    public GameObject enemyTeamPowerImageObj;
    public UILabel myTeamPowerLabel;
    public UILabel enemyTeamPowerLabel;
    public UISprite myTeamPowerBG;
    public UISprite enemyTeamPowerBG;
	private int myTeamPowerValue;
	private int enemyTeamPowerValue;
    public MiniMapPlay mmp;

    public InGameTeamInfoPanel inGameTeamInfoPanel;

    public GameObject attackArrowLeftObj;
    public GameObject attackArrowRightObj;
    public GameObject bgUIPanelObj;
    public GameObject uiPanelObj;

    GameObject injuryTimeEffectPanelObj;
    Animator injuryTimeEffectAnimator;

    /// <summary>
    /// Injury-time banner progress: 0 before any banner, 1 after the first-half banner, 2 after the
    /// second-half one; SetDefaultData resets it to 0.
    /// </summary>
    int injuryTimeEffectState;

    /// <summary>
    /// BG positions SetUI uses for a team power of 1000 or more (masterPos, 10 units higher) and
    /// for anything below it (normalPos).
    /// </summary>
    private Vector3 masterPos   = new Vector3(0, 10, 50);
    private Vector3 normalPos   = new Vector3(0,  0, 50);


    GameObject topHudArrowEffect;
    GameObject timeWarningEffect;
    GameObject timeWarningSpriteObj;

    /// <summary>
    /// MTime.time at which ShowAttackArrow last showed an arrow; a negative value means no hide is
    /// pending.
    /// </summary>
    private float attackArrowShowTime = -1.0f;
    /// <summary>
    /// Clock colour read from the label in InitData and restored when the time warning ends.
    /// </summary>
    Color baseTimeLabelColor = Color.white;

    // Mini score board
    GameObject bigScoreBoardPanelObj1;
    GameObject bigScoreBoardPanelObj2;
    GameObject miniScoreBoardPanelObj;
    /// <summary>
    /// Authored local positions of the score labels; SetUI keeps their magnitudes and picks the x
    /// sign for each side.
    /// </summary>
    Vector3 bigScoreBasePos = Vector3.zero;
    Vector3 miniScoreBasePos = Vector3.zero;
    UISprite miniScoreBoardScoreBackSprite;
    UISprite miniScoreBoardAttackArrowSprite;
    UILabel  miniScoreBoardLeftTeamNameLabel;
    UILabel  miniScoreBoardRightTeamNameLabel;
    UISprite miniScoreBoardLeftScoreNumberSprite1;
    UISprite miniScoreBoardLeftScoreNumberSprite2;
    UISprite miniScoreBoardRightScoreNumberSprite1;
    UISprite miniScoreBoardRightScoreNumberSprite2;
    UILabel  miniScoreBoardLeftScoreNumberLabel;
    UILabel  miniScoreBoardRightScoreNumberLabel;
    UILabel  miniScoreBoardwhichHalfLabel;
    UILabel  miniScoreBoardTimeLabel;
    UISprite miniScoreBoardWhichHalf;
    /// <summary>
    /// Chooses the board SetUI lays out and the label the clock and warning colour go to; it
    /// changes only in SetScoreBoardType, which acts only in single minimap mode.
    /// </summary>
    bool bScoreBoardBig = true;

    private GameOpeningPanel gameOpeningPanel;
    private GameClosingPanel gameClosingPanel;

    /// <summary>
    /// Set on the first InitData call so later calls return at once.
    /// </summary>
    bool bInit;

    //Pause, Resume Button
    NormalPopup normalPopup;
    BoxCollider buttonPauseboxCollider;

    /// <summary>
    /// Start only runs InitData; the other entry points call InitData themselves, so they also work
    /// before Start has run.
    /// </summary>
    void Start()
    {
        InitData();
    }


	public bool IsInit() {return bInit;}

    //리워드 광고 등으로 resume 될 때 초기화가 안되는 문제로 start 에서 초기화 구문 분리
    void InitData()
    {
        // This guard makes InitData idempotent; the nested InitData call that SetScoreBoardType
        // makes during this setup returns here.
        if (bInit)  return;
        bInit = true;

        // GameObject.Find returns null for missing or inactive objects, so every object below
        // whose result is dereferenced right away must exist and be active when InitData runs.
        myTeamPowerImageObj     = GameObject.Find("UIPanel/MyTeamPowerObj");
        enemyTeamPowerImageObj  = GameObject.Find("UIPanel/EnemyTeamPowerObj");

        GameObject myTPowerObj     = GameObject.Find("MyTeamPowerLabel");
        GameObject enemyTPowerObj  = GameObject.Find("EnemyTeamPowerLabel");
        // The power labels are optional; SetUI skips the power display for a side whose label was
        // not found.
        if (myTPowerObj != null)     myTeamPowerLabel     = myTPowerObj.GetComponent<UILabel>();
        if (enemyTPowerObj != null)  enemyTeamPowerLabel  = enemyTPowerObj.GetComponent<UILabel>();

        leftBackHudSprite = GameObject.Find("UsrNameBarLeft").GetComponent<UISprite>();
        rightBackHudSprite = GameObject.Find("UsrNameBarRight").GetComponent<UISprite>();
        leftScoreBackSprite = GameObject.Find("teamScoreBack1").GetComponent<UISprite>();
        rightScoreBackSprite = GameObject.Find("teamScoreBack2").GetComponent<UISprite>();

        myScoreNumberLabel = GameObject.Find("UIPanel/mySocreNumber").GetComponent<UILabel>();
        enemyScoreNumberLabel = GameObject.Find("UIPanel/enemySocreNumber").GetComponent<UILabel>();
        gameTimelabel = GameObject.Find("UIPanel/gameTime").GetComponent<UILabel>();
        // Captured before SetUI mirrors the score labels, so the unsigned base position survives
        // later sign changes.
        bigScoreBasePos = myScoreNumberLabel.transform.localPosition;

        whichHalfLabel = GameObject.Find("UIPanel/whichHalf").GetComponent<UILabel>();

        labelMyName = GameObject.Find( "UIPanel/MyName").GetComponent<UILabel>();
        labelEnemyName = GameObject.Find( "UIPanel/EnemyName").GetComponent<UILabel>();

        imgMyThumb = GameObject.Find( "UIPanel/MyProfileImage").GetComponent<UITexture>();
        imgEnemyThumb = GameObject.Find( "UIPanel/EnemyProfileImage").GetComponent<UITexture>();

        buttonPauseBtn = GameObject.Find("PauseBtn").GetComponent<UIButton>();
        buttonPauseboxCollider = GameObject.Find("PauseBtn").GetComponent<BoxCollider>();
        buttonPauseSprite = GameObject.Find("PauseBtn/Background").GetComponent<UISprite>();
        // MinimapCamera must carry a MiniMapPlay, since UpdateHudTime, SetUI and UpdateTimeWarning
        // read its state every frame.
        mmp = GameObject.Find("MinimapCamera").GetComponent<MiniMapPlay>();

        injuryTimeEffectPanelObj = GameObject.Find("InjuryTimeEffectPanel");
        injuryTimeEffectAnimator = injuryTimeEffectPanelObj.GetComponent<Animator>();
        // Each panel is found while still active and only then hidden, because GameObject.Find
        // cannot locate an inactive object later.
        injuryTimeEffectPanelObj.SetActive(false);

        bgUIPanelObj        = GameObject.Find("BgUIPanel");
        uiPanelObj          = GameObject.Find("UIPanel");
        timeWarningSpriteObj = GameObject.Find("timeWarning");

        gameOpeningPanel = GameObject.Find("1_Opening").GetComponent<GameOpeningPanel>();
        gameClosingPanel = GameObject.Find("2_Closing").GetComponent<GameClosingPanel>();
        gameClosingPanel.gameObject.SetActive(false);

        GameObject normalPopupObj = GameObject.Find("NormalPopup");
        if (normalPopupObj != null)
        {
            normalPopup = normalPopupObj.GetComponent<NormalPopup>();
            normalPopupObj.SetActive(false);
        }

        timeWarningSpriteObj.SetActive(false);

        // Read before any warning colour is applied, so SetTimeWarningColor(false) brings back the
        // label's authored colour.
        baseTimeLabelColor = gameTimelabel.color;
        gameTimelabel.effectStyle = UILabel.Effect.None;

        // The mini board lookups happen only in single minimap mode; elsewhere these fields stay
        // null and SetScoreBoardType returns early, so bScoreBoardBig stays true.
        if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
        {
            bigScoreBoardPanelObj1 = GameObject.Find("AnchorAll/2_Top/BgUIPanel");
            bigScoreBoardPanelObj2 = GameObject.Find("AnchorAll/2_Top/UIPanel");
            miniScoreBoardPanelObj = GameObject.Find("AnchorAll/2_Top/MiniScoreBoardPanel");
            miniScoreBoardScoreBackSprite = GameObject.Find("MiniScoreBoardPanel/bg1").GetComponent<UISprite>();
            miniScoreBoardAttackArrowSprite = GameObject.Find("MiniScoreBoardPanel/attackArrow").GetComponent<UISprite>();
            miniScoreBoardLeftTeamNameLabel = GameObject.Find("MiniScoreBoardPanel/leftTeamName").GetComponent<UILabel>();
            miniScoreBoardRightTeamNameLabel = GameObject.Find("MiniScoreBoardPanel/rightTeamName").GetComponent<UILabel>();
            miniScoreBoardTimeLabel = GameObject.Find("MiniScoreBoardPanel/timeLabel").GetComponent<UILabel>();
            miniScoreBoardLeftScoreNumberLabel = GameObject.Find("MiniScoreBoardPanel/leftSocreNumber").GetComponent<UILabel>();
            miniScoreBoardRightScoreNumberLabel = GameObject.Find("MiniScoreBoardPanel/rightSocreNumber").GetComponent<UILabel>();
            miniScoreBoardwhichHalfLabel = GameObject.Find("MiniScoreBoardPanel/whichHalfLabel").GetComponent<UILabel>();
            miniScoreBasePos = miniScoreBoardLeftScoreNumberLabel.transform.localPosition;

            // This runs SetUI and Update before the effect prefabs below are loaded; the null
            // checks on topHudArrowEffect and timeWarningEffect cover that.
            SetScoreBoardType(bScoreBoardBig);
        }

        // If the prefab loads, the instance is parented under BgUIPanel with its local transform
        // reset, so it sits at the panel origin at unit scale; UpdateAttackArrow then sets its
        // facing at once.
        topHudArrowEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Tophud_arrow");
        if (topHudArrowEffect != null)
        {
            topHudArrowEffect = Object.Instantiate(topHudArrowEffect) as GameObject;
            topHudArrowEffect.transform.parent    = bgUIPanelObj.transform;
            topHudArrowEffect.transform.localScale= Vector3.one;
            topHudArrowEffect.transform.localPosition= Vector3.zero;
            topHudArrowEffect.transform.localRotation= Quaternion.identity;
            topHudArrowEffect.SetActive(true);

            UpdateAttackArrow();
        }

        // The clock glow starts hidden; UpdateTimeWarning turns it on right away if injury time is
        // already running.
        timeWarningEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Clock_Glow");
        if (timeWarningEffect != null)
        {
            timeWarningEffect = Object.Instantiate(timeWarningEffect) as GameObject;
            timeWarningEffect.transform.parent    = uiPanelObj.transform;
            timeWarningEffect.transform.localScale= Vector3.one;
            timeWarningEffect.transform.localPosition= Vector3.zero;
            timeWarningEffect.transform.localRotation= Quaternion.identity;
            timeWarningEffect.SetActive(false);

            UpdateTimeWarning();
        }

        // Comes after every lookup, since SetUI and SetProfileTexture write into the labels and
        // textures found above.
        SetDefaultData();

        if (GameManager.Instance.multiModeGame)
        {	// 멀티 경기 도중 일시정지, 재개버튼이 나오지 않도록 비활성화 (tutori 도 포함)
                ((Component)buttonPauseBtn).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The clock is written first, then the arrow timeout is checked, then the warning state; all
    /// three read MiniMapPlay or MTime on every frame.
    /// </summary>
    void Update()
    {
        UpdateHudTime();

        UpdateAttackArrow();
        UpdateTimeWarning();
    }

    /// <summary>
    /// Picks the clock source in priority order: the multiplayer HUD time once MultiGameManager is
    /// in its set state, then unclamped play time once startInjuryTime is set, then a frozen clock
    /// while only injuryTime is set, and otherwise the play time clamped to the current half.
    /// </summary>
    public void UpdateHudTime()
    {
        float play_Time = mmp.play_Time.v;
        if( MultiGameManager.IsMultiGame() && MultiGameManager.IsMultiGameSetState() )
        {
            fCurrentTime = MultiGameManager.hudTime;
        }
        else if (mmp.startInjuryTime.v >= 0)
        {
            // Play time is scaled by time_variable and not clamped, so it runs past the half; e.g.
            // a product of 2760 in the second half gives 5460, shown as 91:00.
            fCurrentTime = play_Time * MiniMapPlay.time_variable.v;
            if (mmp.playState == MiniMapPlay.InPlay.SECOND_HALF)
            {
                fCurrentTime += 2700.0f;
            }
        }
        else if (mmp.injuryTime.v >= 0)
        {
            // Holds the clock at the last written second; because iCurrentTime then equals
            // prevTime, the label is not rewritten.
            fCurrentTime = prevTime;
        }
        else
        {
            // In normal play the first half is clamped to 0..2700, and the second half is offset
            // by 2700 and then clamped to 2700..5400. E.g. a first-half product of 2750 shows
            // 45:00, and a second-half product of 120 shows 47:00.
            fCurrentTime = play_Time * MiniMapPlay.time_variable.v;
            if (mmp.playState == MiniMapPlay.InPlay.FIRST_HALF)
            {
                fCurrentTime = Mathf.Clamp(fCurrentTime, 0.0f, 2700.0f);
            }
            else  if (mmp.playState == MiniMapPlay.InPlay.SECOND_HALF)
            {
                fCurrentTime += 2700.0f;
                fCurrentTime = Mathf.Clamp(fCurrentTime, 2700.0f, 5400.0f);
            }
        }

        
        // Before the multiplayer set state, the value is computed but not shown.
        if( MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState() )
        {
            return;
        }

        // The cast truncates, and the label is rewritten only when the whole second changes, e.g.
        // 65.7 gives 65 and the text 01:05.
        int iCurrentTime = (int) fCurrentTime;
        if (prevTime != iCurrentTime)
        {
            int theMinute = iCurrentTime / 60;
            int theSecond = iCurrentTime % 60;

            string sReturn = string.Format("{0:D2}:{1:D2}", theMinute, theSecond);
            // Only the visible board's label gets the text; the hidden one keeps its old value
            // until it is shown again and the clock is next written.
            if( bScoreBoardBig ) gameTimelabel.text = sReturn;
            else miniScoreBoardTimeLabel.text = sReturn;

            prevTime = iCurrentTime;
        }
        return;
    }

    /// <summary>
    /// Resets the per-match half flag, the team-power flag and the injury banner state, then
    /// redraws the board and reloads the profile images.
    /// </summary>
    public void SetDefaultData()
    {
        bFirstHalf = true;
        bChangeTeamPower = false;
        injuryTimeEffectState = 0;
        
        SetUI();
        SetProfileTexture();
    }

    /// <summary>
    /// The default texture shows at once; the real images arrive later through LoadProfileTexture,
    /// tagged "my" or "en", and the enemy image is requested only when its URL is not empty.
    /// </summary>
    public void SetProfileTexture()
    {
        // 카카오톡 이미지 설정
        imgMyThumb.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        imgEnemyThumb.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "my", true);
        if (GameManager.Instance.enemyKakaoProfileImageURL != string.Empty)
        {
            KakaoImageManager.Instance.LoadImage(GameManager.Instance.enemyKakaoProfileImageURL, LoadProfileTexture, "en", true);
        }
    }

    /// <summary>
    /// Image load callback. The `this == null` check uses Unity's overloaded equality, which
    /// reports a destroyed component as null, so a callback that arrives after the HUD is destroyed
    /// does nothing; any tag other than "my" or "en" is ignored.
    /// </summary>
    public void LoadProfileTexture(string param, Texture2D texture)
    {
        // UIManager 가 dirtied 되어서 위치, scale 등이 맛이 가있는데 어째서인지 이 콜백이 계속 호출되고 있었다.
        if (this == null) return;
    
        if (param == "my")
        {
            imgMyThumb.mainTexture = texture;
        }
        else if (param == "en")
        {
            imgEnemyThumb.mainTexture = texture;
        }
    }



    /// <summary>
    /// Toggles pause with GameManager.pauseGamePlay as the state: pausing stops MTime and shows the
    /// start icon, and resuming restarts MTime and shows the pause icon. Passing false skips both
    /// tutorial checks.
    /// </summary>
    public void ClickPauseBtn(bool enableTutorial = true)
    {
        GameManager gameManager = GameManager.Instance;
        TutorialManager tutorManager = TutorialManager.Instance;

        if (!gameManager.pauseGamePlay)
        {            
            // The pause tutorial launches only in a single minimap match that is not a world cup,
            // collaboration, golden goal or super cup game, when no tutorial is running and the
            // PAUSE tutorial is launchable.
            if(enableTutorial && gameManager.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE &&
                !gameManager.worldcupModeGame && !gameManager.collaboMonsterGame &&
                !gameManager.collaboAnimationGame && !gameManager.goldenGoalGame && !gameManager.superCupModeGame
                && !tutorManager.isRunning() && tutorManager.isLaunchable(Tutorial.Category.PAUSE))
            {
                tutorManager.ClearReceiver();
                Tutorial.Instance.StartScene(Tutorial.Category.PAUSE, 1, 0);
                tutorManager.SetProperty(Tutorial.Category.PAUSE, -1);
                // With network access the tutorial step is sent through TutorialRequest; offline,
                // SaveInfo is called instead.
                if(Application.internetReachability != NetworkReachability.NotReachable)
                {
                    NetManager.Instance.TutorialRequest(null, 19, 0);
                }
                else
                {
                    tutorManager.SaveInfo(Tutorial.Category.PAUSE);
                }
            }
            
            // Pause!!
            MTime.pause();
            buttonPauseSprite.spriteName = "Top_Hud_Start_Button";
            GameManager.Instance.pauseGamePlay = true;
        }
        else
        {
            // While the pause tutorial is running, a false result from Progress(false) leaves the
            // game paused and the icon unchanged.
            if (enableTutorial && tutorManager.isRunning() && tutorManager.category == Tutorial.Category.PAUSE && !TutorialManager.Instance.Progress(false))
            {
                return;
            }

            // Resume!!
            MTime.resume();
            buttonPauseSprite.spriteName = "Top_Hud_Pause_Button";
            GameManager.Instance.pauseGamePlay = false;
        }
    }


    /// <summary>
    /// Shows either both big board panels or the mini board panel; outside single minimap mode
    /// nothing changes. InitData is called first, so this can run before Start.
    /// </summary>
    public void SetScoreBoardType( bool bShowBig )
    {
        if( GameManager.Instance.gameMode != GameManager.GameMode.SINGLE_MINIMAP_MODE )       return;

        InitData();

        bScoreBoardBig = bShowBig;

        if( bScoreBoardBig )
        {
            bigScoreBoardPanelObj1.SetActive(true);
            bigScoreBoardPanelObj2.SetActive(true);
            miniScoreBoardPanelObj.SetActive(false);

        }
        else
        {
            bigScoreBoardPanelObj1.SetActive(false);
            bigScoreBoardPanelObj2.SetActive(false);
            miniScoreBoardPanelObj.SetActive(true);
        }

        // SetUI lays out the board now shown. Setting prevTime to 0 and running Update lets
        // UpdateHudTime write the clock into that board's label, because it writes only when the
        // whole second differs from prevTime.
        SetUI();
        prevTime = 0;
        Update();
    }



    /// <summary>
    /// Sprite name for one digit, e.g. 7 gives "Top_Hud_Count07".
    /// </summary>
    string GetNumberName( int number )
    {
        return "Top_Hud_Count0" + number.ToString();
    }

    /// <summary>
    /// Shows a score as digit sprites, capped at 99. One digit sits at basePos with the second
    /// sprite hidden; two digits sit 15 units left and right of basePos (half the 30-unit spacing).
    /// Each digit comes from its character minus '0', e.g. 12 gives sprites 1 and 2.
    /// </summary>
    void UpdateBigScore( int number, UISprite sprite1, UISprite sprite2, Vector3 basePos )
    {
        number = Mathf.Min(number, 99);
        string scoreString = number.ToString();
        
        float pixelSize = 30.0f;
        
        if( scoreString.Length == 1 )
        {
            sprite1.spriteName  = GetNumberName((int)(scoreString[0]-'0'));
            sprite1.gameObject.SetActive(true);            
            sprite2.gameObject.SetActive(false);
            sprite1.transform.localPosition = basePos;
            sprite1.MakePixelPerfect();
        }
        else if( scoreString.Length == 2 )
        {
            sprite1.spriteName  = GetNumberName((int)(scoreString[0]-'0'));
            sprite1.gameObject.SetActive(true);            
            sprite2.spriteName  = GetNumberName((int)(scoreString[1]-'0'));
            sprite2.gameObject.SetActive(true);
            sprite1.transform.localPosition = basePos + new Vector3(-pixelSize*0.5f, 0,0);
            sprite1.MakePixelPerfect();
            sprite2.transform.localPosition = basePos + new Vector3( pixelSize*0.5f, 0,0);
            sprite2.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Works like UpdateBigScore at 0.8 size. Two digits sit 12 units either side of basePos (30 *
    /// 0.8 * 0.5), and each sprite's scale is shrunk after MakePixelPerfect with z kept at 1, so
    /// the shrink applies to the size that call sets.
    /// </summary>
    void UpdateMiniScore( int number, UISprite sprite1, UISprite sprite2, Vector3 basePos )
    {
        number = Mathf.Min(number, 99);
        string scoreString = number.ToString();

        float pixelSize = 30.0f;
        float miniScale = 0.8f;

        if( scoreString.Length == 1 )
        {
            sprite1.spriteName  = GetNumberName((int)(scoreString[0]-'0'));
            sprite1.gameObject.SetActive(true);            
            sprite2.gameObject.SetActive(false);
            sprite1.transform.localPosition = basePos;
            sprite1.MakePixelPerfect();

            Vector3 scale = sprite1.transform.localScale*miniScale;
            scale.z = 1;
            sprite1.transform.localScale = scale;
        }
        else if( scoreString.Length == 2 )
        {
            sprite1.spriteName  = GetNumberName((int)(scoreString[0]-'0'));
            sprite1.gameObject.SetActive(true);            
            sprite2.spriteName  = GetNumberName((int)(scoreString[1]-'0'));
            sprite2.gameObject.SetActive(true);
            sprite1.transform.localPosition = basePos + new Vector3(-pixelSize*miniScale*0.5f, 0,0);
            sprite1.MakePixelPerfect();
            sprite2.transform.localPosition = basePos + new Vector3( pixelSize*miniScale*0.5f, 0,0);
            sprite2.MakePixelPerfect();

            Vector3 scale = sprite1.transform.localScale*miniScale;
            scale.z = 1;
            sprite1.transform.localScale = scale;

            scale = sprite2.transform.localScale*miniScale;
            scale.z = 1;
            sprite2.transform.localScale = scale;
        }
    }

    /// <summary>
    /// Redraws the visible board from game state. Side placement uses Mathf.Abs with a chosen sign,
    /// so repeating it gives the same layout. The team power label and BG are negated instead, so
    /// their second-half flip is guarded by bChangeTeamPower, which the side handled second sets.
    /// </summary>
    public void SetUI()
    {
        if( bScoreBoardBig )
        {
            labelMyName.text = GameManager.Instance.myTeamName;
            labelEnemyName.text = GameManager.Instance.enemyTeamName;


            // mini에서 백업
            if( mmp.playState == MiniMapPlay.InPlay.SECOND_HALF )
            {
                bFirstHalf = false;
            }
            else
            {
                bFirstHalf = true;
            }

            // 20140623 : 인젭스타임은 별도로 표시 : UI도 별도로 제작해서 붙여넣었음
            if( mmp.injuryTime.v >= 0)  whichHalfLabel.text = GameManager.Instance.GetLocalizationSystemTxt(703); //인젝스 타임
            else if (GameManager.Instance.goldenGoalGame)  whichHalfLabel.text = GameManager.Instance.GetLocalizationSystemTxt(704); // 연장전
            else if (bFirstHalf == true) whichHalfLabel.text = GameManager.Instance.GetLocalizationSystemTxt(701);  // 전반전
            else                         whichHalfLabel.text = GameManager.Instance.GetLocalizationSystemTxt(702);  // 후반전

            // When the attack direction is left, the back sprites get a negative x scale, red goes
            // on the left and blue on the right, and the my-team name, picture and score move to
            // positive x.
            if( GameManager.Instance.bMyTeamAttackDirectionIsLeft )
            {
                // 플레이어 좌측, 몬스터 우측
                // my team right
                leftBackHudSprite.transform.localScale = new Vector3(-Mathf.Abs(leftBackHudSprite.transform.localScale.x),
                    leftBackHudSprite.transform.localScale.y, leftBackHudSprite.transform.localScale.z);
                rightBackHudSprite.transform.localScale = new Vector3(-Mathf.Abs(rightBackHudSprite.transform.localScale.x),
                    rightBackHudSprite.transform.localScale.y, rightBackHudSprite.transform.localScale.z);
                leftScoreBackSprite.spriteName = "Top_Hud_ScoreBoard_Red";
                rightScoreBackSprite.spriteName = "Top_Hud_ScoreBoard_Blue";

                Vector3 localS = leftScoreBackSprite.transform.localScale;
                localS.x = -Mathf.Abs(localS.x);
                leftScoreBackSprite.transform.localScale = localS;

                localS = rightScoreBackSprite.transform.localScale;
                localS.x = -Mathf.Abs(localS.x);
                rightScoreBackSprite.transform.localScale = localS;

                labelMyName.transform.localPosition = new Vector3(Mathf.Abs(labelMyName.transform.localPosition.x),
                    labelMyName.transform.localPosition.y, labelMyName.transform.localPosition.z);
                labelEnemyName.transform.localPosition = new Vector3(-Mathf.Abs(labelEnemyName.transform.localPosition.x),
                    labelEnemyName.transform.localPosition.y, labelEnemyName.transform.localPosition.z);

                imgMyThumb.transform.localPosition = new Vector3(Mathf.Abs(imgMyThumb.transform.localPosition.x),
                    imgMyThumb.transform.localPosition.y, imgMyThumb.transform.localPosition.z);
                imgEnemyThumb.transform.localPosition = new Vector3(-Mathf.Abs(imgEnemyThumb.transform.localPosition.x),
                    imgEnemyThumb.transform.localPosition.y, imgEnemyThumb.transform.localPosition.z);

                // E.g. with a base x of -120, the my-team score goes to x 120 and the enemy score
                // to x -120.
                Vector3 basePos = bigScoreBasePos;
                basePos.x = Mathf.Abs(basePos.x);
                myScoreNumberLabel.text = GameManager.Instance.myTeamScore.v.ToString();
                myScoreNumberLabel.transform.localPosition = basePos;
                basePos.x = -Mathf.Abs(basePos.x);
                enemyScoreNumberLabel.text = GameManager.Instance.enemyTeamScore.v.ToString();
                enemyScoreNumberLabel.transform.localPosition = basePos;

                if (myTeamPowerImageObj != null)
                {
                    myTeamPowerImageObj.transform.localPosition = new Vector3(Mathf.Abs(myTeamPowerImageObj.transform.localPosition.x),
                        myTeamPowerImageObj.transform.localPosition.y, myTeamPowerImageObj.transform.localPosition.z);
                }

                if (enemyTeamPowerImageObj != null)
                {
                    enemyTeamPowerImageObj.transform.localPosition = new Vector3(-Mathf.Abs(myTeamPowerImageObj.transform.localPosition.x),
                        enemyTeamPowerImageObj.transform.localPosition.y, enemyTeamPowerImageObj.transform.localPosition.z);
                }

                if (enemyTeamPowerLabel != null)
                {
                    GameManager gm = GameManager.Instance;
                    enemyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayEnemyTeamCardList, gm.enemyTeamFormation.v, gm.enemyTeamManagerIndex.v, gm.enemyTeamManagerActiveSkill.v,
                        gm.enemyTeamUniformIndex.v, gm.enemyTeamShoesItemIndex.v, gm.enemyTeamMaskItemIndex.v, gm.enemyTeamMaskLevel.v, gm.enemyTeamSetDeckIndex.v,gm.enemyTeamBalance.v);
					// GetTeamPower's text must be a plain integer, because int.Parse throws a
					// FormatException otherwise. E.g. 1250 picks the master sprite at masterPos,
					// while 980 picks the normal sprite at normalPos.
					enemyTeamPowerValue = int.Parse(enemyTeamPowerLabel.text);
					if(enemyTeamPowerValue >= 1000)
					{
						enemyTeamPowerBG.spriteName = "Top_Hud_Battle_TeamInfo_RED_Master";
						enemyTeamPowerBG.transform.localPosition = masterPos;
					}
					else
					{
						enemyTeamPowerBG.spriteName = "Top_Hud_Battle_TeamInfo_RED";
						enemyTeamPowerBG.transform.localPosition = normalPos;
					}

					enemyTeamPowerBG.MakePixelPerfect();

                    // In the second half the label x and the BG x scale are negated; in this
                    // branch the my-team block below sets bChangeTeamPower, so both sides flip
                    // before the flag stops further flips.
                    if (!bFirstHalf && !bChangeTeamPower)
                    {
                        enemyTeamPowerLabel.transform.localPosition = new Vector3(-enemyTeamPowerLabel.transform.localPosition.x,
                            enemyTeamPowerLabel.transform.localPosition.y, enemyTeamPowerLabel.transform.localPosition.z);

                        enemyTeamPowerBG.transform.localScale = new Vector3(-enemyTeamPowerBG.transform.localScale.x,
                            enemyTeamPowerBG.transform.localScale.y, enemyTeamPowerBG.transform.localScale.z);
                    }
                }

                if (myTeamPowerLabel != null)
                {
                    GameManager gm = GameManager.Instance;
                    // The my-team power is drawn only when GetDeckManagerCardInfo returns a
                    // manager; otherwise the label keeps its previous text.
                    GameManager.ManagerInfo deckManagerInfo = gm.GetDeckManagerCardInfo();
                    if (deckManagerInfo != null)
                    {
                        myTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayMyTeamCardList, gm.myTeamFormation.v, deckManagerInfo.tableOriginCardInfo.index, deckManagerInfo.activeSkillCount,
                                                                gm.myTeamUniformIndex.v, gm.myTeamShoesItemIndex.v, gm.myMaskDeckCode.v, gm.myMaskDeckLevel.v, gm.mySetDeckIndex.v);
						myTeamPowerValue = int.Parse(myTeamPowerLabel.text);
						if(myTeamPowerValue >= 1000)
						{
							myTeamPowerBG.spriteName = "Top_Hud_Battle_TeamInfo_BLUE_Master";
							myTeamPowerBG.transform.localPosition = masterPos;
						}
						else
						{
							myTeamPowerBG.spriteName = "Top_Hud_Battle_TeamInfo_BLUE";
							myTeamPowerBG.transform.localPosition = normalPos;
						}

                        myTeamPowerBG.MakePixelPerfect();

                        if (!bFirstHalf && !bChangeTeamPower)
                        {
                            myTeamPowerLabel.transform.localPosition = new Vector3(-myTeamPowerLabel.transform.localPosition.x,
                                    myTeamPowerLabel.transform.localPosition.y, myTeamPowerLabel.transform.localPosition.z);

                            myTeamPowerBG.transform.localScale = new Vector3(-myTeamPowerBG.transform.localScale.x,
                                myTeamPowerBG.transform.localScale.y, myTeamPowerBG.transform.localScale.z);

                            bChangeTeamPower = true;
                        }
                    }
                }
            }
            else
            {
                // 몬스터 좌측, 플레이어 우측
                // my team left
                leftBackHudSprite.transform.localScale = new Vector3(Mathf.Abs(leftBackHudSprite.transform.localScale.x),
                    leftBackHudSprite.transform.localScale.y, leftBackHudSprite.transform.localScale.z);
                rightBackHudSprite.transform.localScale = new Vector3(Mathf.Abs(rightBackHudSprite.transform.localScale.x),
                    rightBackHudSprite.transform.localScale.y, rightBackHudSprite.transform.localScale.z);
                leftScoreBackSprite.spriteName = "Top_Hud_ScoreBoard_Blue";
                rightScoreBackSprite.spriteName = "Top_Hud_ScoreBoard_Red";

                Vector3 localS = leftScoreBackSprite.transform.localScale;
                localS.x = Mathf.Abs(localS.x);
                leftScoreBackSprite.transform.localScale = localS;

                localS = rightScoreBackSprite.transform.localScale;
                localS.x = Mathf.Abs(localS.x);
                rightScoreBackSprite.transform.localScale = localS;

                labelMyName.transform.localPosition = new Vector3(-Mathf.Abs(labelMyName.transform.localPosition.x),
                    labelMyName.transform.localPosition.y, labelMyName.transform.localPosition.z);
                labelEnemyName.transform.localPosition = new Vector3(Mathf.Abs(labelEnemyName.transform.localPosition.x),
                    labelEnemyName.transform.localPosition.y, labelEnemyName.transform.localPosition.z);

                imgMyThumb.transform.localPosition = new Vector3(-Mathf.Abs(imgMyThumb.transform.localPosition.x),
                    imgMyThumb.transform.localPosition.y, imgMyThumb.transform.localPosition.z);
                imgEnemyThumb.transform.localPosition = new Vector3(Mathf.Abs(imgEnemyThumb.transform.localPosition.x),
                    imgEnemyThumb.transform.localPosition.y, imgEnemyThumb.transform.localPosition.z);

                {
                    Vector3 basePos = bigScoreBasePos;
                    basePos.x = -Mathf.Abs(basePos.x);
                    myScoreNumberLabel.text = GameManager.Instance.myTeamScore.v.ToString();
                    myScoreNumberLabel.transform.localPosition = basePos;
                    basePos.x = Mathf.Abs(basePos.x);
                    enemyScoreNumberLabel.text = GameManager.Instance.enemyTeamScore.v.ToString();
                    enemyScoreNumberLabel.transform.localPosition = basePos;
                }

                if (myTeamPowerImageObj != null)
                {
                    myTeamPowerImageObj.transform.localPosition = new Vector3(-Mathf.Abs(myTeamPowerImageObj.transform.localPosition.x),
                        myTeamPowerImageObj.transform.localPosition.y, myTeamPowerImageObj.transform.localPosition.z);
                }

                if (enemyTeamPowerImageObj != null)
                {
                    enemyTeamPowerImageObj.transform.localPosition = new Vector3(Mathf.Abs(myTeamPowerImageObj.transform.localPosition.x),
                        enemyTeamPowerImageObj.transform.localPosition.y, enemyTeamPowerImageObj.transform.localPosition.z);
                }

                // Mirrors the branch above with the sides swapped; here the my-team power is
                // handled first, and the enemy block sets bChangeTeamPower.
                if (myTeamPowerLabel != null)
                {
                    GameManager gm = GameManager.Instance;
                    GameManager.ManagerInfo deckManagerInfo = gm.GetDeckManagerCardInfo();
                    if (deckManagerInfo != null)
                    {
                        myTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayMyTeamCardList, gm.myTeamFormation.v, deckManagerInfo.tableOriginCardInfo.index, deckManagerInfo.activeSkillCount,
                            gm.myTeamUniformIndex.v, gm.myTeamShoesItemIndex.v, gm.myMaskDeckCode.v, gm.myMaskDeckLevel.v, gm.mySetDeckIndex.v);
						myTeamPowerValue = int.Parse(myTeamPowerLabel.text);
						if(myTeamPowerValue >= 1000)
						{
							myTeamPowerBG.spriteName = "Top_Hud_Battle_TeamInfo_BLUE_Master";
							myTeamPowerBG.transform.localPosition = masterPos;
						}
						else
						{
							myTeamPowerBG.spriteName = "Top_Hud_Battle_TeamInfo_BLUE";
							myTeamPowerBG.transform.localPosition = normalPos;
						}

                        myTeamPowerBG.MakePixelPerfect();

                        if (!bFirstHalf && !bChangeTeamPower)
                        {
                            myTeamPowerLabel.transform.localPosition = new Vector3(myTeamPowerLabel.transform.localPosition.x * -1.0f,
                                myTeamPowerLabel.transform.localPosition.y, myTeamPowerLabel.transform.localPosition.z);

                            myTeamPowerBG.transform.localScale = new Vector3(myTeamPowerBG.transform.localScale.x * -1.0f,
                                myTeamPowerBG.transform.localScale.y, myTeamPowerBG.transform.localScale.z);
                        }
                    }
                }

                if (enemyTeamPowerLabel != null)
                {
                    GameManager gm = GameManager.Instance;
                    enemyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayEnemyTeamCardList, gm.enemyTeamFormation.v, gm.enemyTeamManagerIndex.v, gm.enemyTeamManagerActiveSkill.v,
                        gm.enemyTeamUniformIndex.v, gm.enemyTeamShoesItemIndex.v, gm.enemyTeamMaskItemIndex.v, gm.enemyTeamMaskLevel.v, gm.enemyTeamSetDeckIndex.v, gm.enemyTeamBalance.v);
					enemyTeamPowerValue = int.Parse(enemyTeamPowerLabel.text);
					if(enemyTeamPowerValue >= 1000)
					{
						enemyTeamPowerBG.spriteName = "Top_Hud_Battle_TeamInfo_RED_Master";
						enemyTeamPowerBG.transform.localPosition = masterPos;
					}
					else
					{
						enemyTeamPowerBG.spriteName = "Top_Hud_Battle_TeamInfo_RED";
						enemyTeamPowerBG.transform.localPosition = normalPos;
					}

                    enemyTeamPowerBG.MakePixelPerfect();

                    if (!bFirstHalf && !bChangeTeamPower)
                    {
                        enemyTeamPowerLabel.transform.localPosition = new Vector3(enemyTeamPowerLabel.transform.localPosition.x * -1.0f,
                            enemyTeamPowerLabel.transform.localPosition.y, enemyTeamPowerLabel.transform.localPosition.z);

                        enemyTeamPowerBG.transform.localScale = new Vector3(enemyTeamPowerBG.transform.localScale.x * -1.0f,
                            enemyTeamPowerBG.transform.localScale.y, enemyTeamPowerBG.transform.localScale.z);

                        bChangeTeamPower = true;
                    }
                }
            }
        }
        else
        {
            // Once the multiplayer match has loaded but is not yet in its set state, the redraw is
            // queued with AddUpdateTopHud, and the chat window is not told the board type.
            if( MultiGameManager.IsMultiGame() && MultiGameManager.Instance.inGameLoadComplete && !MultiGameManager.IsMultiGameSetState() )
            {
                MultiGameManager.Instance.AddUpdateTopHud();
                return;
            }

            // 현재 전반전이냐 후반전이냐를 체크한다.
            if( MultiGameManager.IsMultiGame() )
            {
                if( MultiGameManager.Instance.playingSecondHalf )   bFirstHalf = false;
                else                                                bFirstHalf = true;
            }
            else
            {
                if (mmp.playState == MiniMapPlay.InPlay.SECOND_HALF)    bFirstHalf = false;
                else                                                    bFirstHalf = true;
            }

            // 20140623 : 인젭스타임은 별도로 표시 : UI도 별도로 제작해서 붙여넣었음
            if( mmp.injuryTime.v >= 0)  miniScoreBoardwhichHalfLabel.text = GameManager.Instance.GetLocalizationSystemTxt(703); //인젝스 타임
            else if (GameManager.Instance.goldenGoalGame) miniScoreBoardwhichHalfLabel.text = GameManager.Instance.GetLocalizationSystemTxt(704); // 연장전
            else if (bFirstHalf == true) miniScoreBoardwhichHalfLabel.text = GameManager.Instance.GetLocalizationSystemTxt(701);  // 전반전
            else                         miniScoreBoardwhichHalfLabel.text = GameManager.Instance.GetLocalizationSystemTxt(702);  // 후반전

            int myTeamScore = GameManager.Instance.myTeamScore.v;
            int enemyTeamScore = GameManager.Instance.enemyTeamScore.v;
            bool directionIsLeft = GameManager.Instance.bMyTeamAttackDirectionIsLeft;
            string gameMyTeamName = GameManager.Instance.myTeamName;
            string enemyTeamName = GameManager.Instance.enemyTeamName;

            // Multiplayer scores, names and direction replace the GameManager values. The master
            // attacks left in the second half and the other player in the first half, so the two
            // players get opposite directions in each half.
            if( MultiGameManager.IsMultiGame() )
            {
                myTeamScore = MultiGameManager.Instance.myTeamScore;
                enemyTeamScore = MultiGameManager.Instance.enemyTeamScore;

                gameMyTeamName = MultiGameManager.Instance.gameMyTeamName;
                enemyTeamName  = MultiGameManager.Instance.netOtherPlayerTeamName;

                if( MultiGameManager.MultiGameMaster() )
                {
                    if( MultiGameManager.Instance.playingSecondHalf )   directionIsLeft = true;
                    else                                                directionIsLeft = false;
                }
                else
                {
                    if( MultiGameManager.Instance.playingSecondHalf )   directionIsLeft = false;
                    else                                                directionIsLeft = true;
                }
            }


            // A left attack puts the enemy name and score on the left and my team's on the right,
            // with the arrow and score back mirrored; the labels use the miniScoreBasePos
            // magnitude with the sign for each side.
            if( directionIsLeft )
            {
                // 왼쪽이 몬스터공 미니스코어보드
                miniScoreBoardAttackArrowSprite.transform.localScale = new Vector3(-Mathf.Abs(miniScoreBoardAttackArrowSprite.transform.localScale.x),
                    miniScoreBoardAttackArrowSprite.transform.localScale.y, miniScoreBoardAttackArrowSprite.transform.localScale.z);
                miniScoreBoardScoreBackSprite.transform.localScale = new Vector3(-Mathf.Abs(miniScoreBoardScoreBackSprite.transform.localScale.x),
                    miniScoreBoardScoreBackSprite.transform.localScale.y, miniScoreBoardScoreBackSprite.transform.localScale.z);
                // The names and scores written below use the values chosen above, which are the
                // multiplayer ones in a multiplayer match.
                miniScoreBoardLeftTeamNameLabel.text = enemyTeamName;
                miniScoreBoardRightTeamNameLabel.text = gameMyTeamName;

                Vector3 basePos = miniScoreBasePos;
                basePos.x = -Mathf.Abs(basePos.x);
                miniScoreBoardLeftScoreNumberLabel.text = enemyTeamScore.ToString();
                miniScoreBoardLeftScoreNumberLabel.transform.localPosition = basePos;
                basePos.x = Mathf.Abs(basePos.x);
                miniScoreBoardRightScoreNumberLabel.text = myTeamScore.ToString();
                miniScoreBoardRightScoreNumberLabel.transform.localPosition = basePos;
            }
            else
            {
                // 오른쪽이 몬스터공 미니스코어보드
                miniScoreBoardAttackArrowSprite.transform.localScale = new Vector3(Mathf.Abs(miniScoreBoardAttackArrowSprite.transform.localScale.x),
                    miniScoreBoardAttackArrowSprite.transform.localScale.y, miniScoreBoardAttackArrowSprite.transform.localScale.z);
                miniScoreBoardScoreBackSprite.transform.localScale = new Vector3(Mathf.Abs(miniScoreBoardScoreBackSprite.transform.localScale.x),
                    miniScoreBoardScoreBackSprite.transform.localScale.y, miniScoreBoardScoreBackSprite.transform.localScale.z);
                miniScoreBoardLeftTeamNameLabel.text = gameMyTeamName;
                miniScoreBoardRightTeamNameLabel.text = enemyTeamName;

                Vector3 basePos = miniScoreBasePos;
                basePos.x = -Mathf.Abs(basePos.x);
                miniScoreBoardLeftScoreNumberLabel.text = myTeamScore.ToString();
                miniScoreBoardLeftScoreNumberLabel.transform.localPosition = basePos;
                basePos.x = Mathf.Abs(basePos.x);
                miniScoreBoardRightScoreNumberLabel.text = enemyTeamScore.ToString();
                miniScoreBoardRightScoreNumberLabel.transform.localPosition = basePos;
            }

            // No attack arrow is shown in a golden goal game.
            miniScoreBoardAttackArrowSprite.gameObject.SetActive(!GameManager.Instance.goldenGoalGame);
        }

        // Runs after either board is drawn, except when the mini board redraw was queued above.
        Chatting.Instance.miniWindow.SetScoreType(bScoreBoardBig);
    }

    /// <summary>
    /// Before the multiplayer set state, the request is queued on MultiGameManager. Otherwise the
    /// arrow for the attack side is shown and the time is stored, so UpdateAttackArrow hides it
    /// after 3 seconds.
    /// </summary>
    public void ShowAttackArrow()
    {
        if( MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState() )
        {
            MultiGameManager.Instance.AddAttackArrow();
            return;
        }


        // The attack direction
        bool bLeftAttack = true;
        if( MultiGameManager.IsMultiGame() )
        {
            // 멀티 area 에서는 스코어보드에 바로 가져오는 것이 아니기 때문에 다음과 같이 설정
            bLeftAttack = MultiGameManager.Instance.bMyTeamAttackDirectionIsLeft;
        }
        else
        {
            bLeftAttack = GameManager.Instance.bMyTeamAttackDirectionIsLeft;
        }

        if ( bLeftAttack )
        {
            attackArrowRightObj.SetActive(false);
            attackArrowLeftObj.SetActive(true);
        }
        else
        {
            attackArrowLeftObj.SetActive(false);
            attackArrowRightObj.SetActive(true);
        }

        attackArrowShowTime = MTime.time;
    }

    public void HideAttackArrow()
    {
        attackArrowLeftObj.SetActive(false);
        attackArrowRightObj.SetActive(false);
    }

    /// <summary>
    /// E.g. an arrow shown at MTime 10.0 is hidden on the first frame where MTime.time passes 13.0,
    /// and the time is reset to -1 so this happens once.
    /// </summary>
    void UpdateAttackArrow()
    {
        // 일정시간 후에 자동으로 숨김
        if ( attackArrowShowTime >= 0.0f && attackArrowShowTime + 3.0f < MTime.time )
        {
            attackArrowShowTime = -1.0f;
            HideAttackArrow();
        }


        // Update the effect
        if (topHudArrowEffect != null)
        {
            // The effect's x scale is rewritten only when its sign disagrees with the attack
            // direction: negative when attacking left, positive otherwise.
            Vector3 tempS = topHudArrowEffect.transform.localScale;
            
            if (GameManager.Instance.bMyTeamAttackDirectionIsLeft && tempS.x > 0)  // 좌측이 우리 팀이 공격방향이다.
            {
                topHudArrowEffect.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
            }
            else if (!GameManager.Instance.bMyTeamAttackDirectionIsLeft && tempS.x < 0)   // 우측이 우리 팀이 공격방향이다.
            {
                topHudArrowEffect.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// The active state changes only when it differs from bShow.
    /// </summary>
    public void ShowTimeWarningEffect(bool bShow)
    {
        if (timeWarningEffect != null && (timeWarningEffect.activeSelf != bShow) )
        {
            timeWarningEffect.SetActive(bShow);
        }
    }

    /// <summary>
    /// The warning gives yellow text with a red outline, and its end restores the captured base
    /// colour with no outline. The colour check avoids rewriting the label every frame, and only
    /// the label of the visible board changes.
    /// </summary>
    public void SetTimeWarningColor(bool bWarningColor)
    {
        if( bWarningColor )
        {
            if( bScoreBoardBig == true && gameTimelabel.color != Color.yellow)
            {
                gameTimelabel.color = Color.yellow;
                gameTimelabel.effectColor = Color.red;
                gameTimelabel.effectStyle = UILabel.Effect.Outline;
            }
            else if( bScoreBoardBig == false && miniScoreBoardTimeLabel.color != Color.yellow )
            {
                miniScoreBoardTimeLabel.color = Color.yellow;
                miniScoreBoardTimeLabel.effectColor = Color.red;
                miniScoreBoardTimeLabel.effectStyle = UILabel.Effect.Outline;
            }
        }
        else
        {
            if( bScoreBoardBig == true && gameTimelabel.color != baseTimeLabelColor)
            {
                gameTimelabel.color = baseTimeLabelColor;
                gameTimelabel.effectStyle = UILabel.Effect.None;
            }
            else if( bScoreBoardBig == false && miniScoreBoardTimeLabel.color != baseTimeLabelColor )
            {
                miniScoreBoardTimeLabel.color = baseTimeLabelColor;
                miniScoreBoardTimeLabel.effectStyle = UILabel.Effect.None;
            }
        }
    }

    /// <summary>
    /// Skipped in multiplayer. The glow and clock colour follow injuryTime every frame, while the
    /// banner plays once on reaching first-half injury time and once more in second-half injury
    /// time.
    /// </summary>
    void UpdateTimeWarning()
    {
        if( MultiGameManager.IsMultiGame() )
        {
            return;
        }

		if (mmp.injuryTime.v >= 0)
        {
            if (timeWarningEffect != null && timeWarningEffect.activeSelf == false)
            {
                timeWarningEffect.SetActive(true);
            }

            SetTimeWarningColor(true);
        }
		else if (mmp.injuryTime.v < 0)
        {
            if (timeWarningEffect != null && timeWarningEffect.activeSelf == true)
            {
                timeWarningEffect.SetActive(false);
            }

            SetTimeWarningColor(false);
        }


        // The second-half banner plays only after the first-half one has set the state to 1, and
        // state 2 stops both.
        if (injuryTimeEffectState == 0 && mmp.injuryTime.v >= 0 && mmp.playState == MiniMapPlay.InPlay.FIRST_HALF)
        {
            injuryTimeEffectState = 1;
            StartCoroutine(ShowInjuryTimeEffect());
        }
        else if (injuryTimeEffectState == 1 && mmp.injuryTime.v >= 0 && mmp.playState == MiniMapPlay.InPlay.SECOND_HALF)
        {
            injuryTimeEffectState = 2;
            StartCoroutine(ShowInjuryTimeEffect());
        }
    }

    /// <summary>
    /// Shows the panel, restarts its animation state from the beginning on layer 0, and hides it
    /// after a 2-second WaitForSeconds, which counts scaled game time.
    /// </summary>
    public IEnumerator ShowInjuryTimeEffect()
    {
        injuryTimeEffectPanelObj.SetActive(true);
        injuryTimeEffectAnimator.Play("InjuryTimeEffectPanel", 0, 0);

        yield return new WaitForSeconds(2.0f);

        injuryTimeEffectPanelObj.SetActive(false);
    }

	/// <summary>
	/// A running tutorial forces the button off whatever enable says, and a positive BATTLE_LEAGUE
	/// or BATTLE_LEAGUE2 tutorial property keeps it off as well.
	/// </summary>
	public void EnablePauseButton(bool enable)
    {
        InitData();

        if (TutorialManager.Instance.isRunning())
        {
            buttonPauseBtn.isEnabled = false;
        }
        else
        {
            buttonPauseBtn.isEnabled = enable;
        }

        // 세계대회 전야제 튜토리얼
        if (TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE) > 0 ||
            TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE2) > 0)
        {
            buttonPauseBtn.isEnabled = false;
        }
    }

    // 채팅버튼 활성화, 비활성화
    public void EnableChattingButton(bool enable)
    {
        // InitData does not look up chattingButton, so it has to be assigned on the component; the
        // BATTLE_LEAGUE checks below override enable.
        InitData();
        chattingButton.isEnabled = enable;

        //세계대회 전야제 튜토리얼 경우 비활성화
        if(TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE) > 0 ||
            TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE2) > 0)
        {
            chattingButton.isEnabled = false;
        }
    }

    public void SetActiveChattingButton(bool active)
    {
        // Hides or shows the whole button object, while EnableChattingButton only changes whether
        // it can be pressed.
        chattingButton.gameObject.SetActive(active);
    }

    public void ClickChattingButton()
    {
        Chatting.Instance.OpenChatWindow();
    }


    public void OpenClosingPanel()
    {
        gameClosingPanel.OpenPanel();
    }
    public bool IsCompleteClosingPanel()
    {
        return gameClosingPanel.bComplete;
    }

    /// <summary>
    /// Builds the team info panel once from its prefab and keeps it in inGameTeamInfoPanel, so
    /// later calls reuse it. It is parented under the single minimap anchor or the battle minimap
    /// tactics anchor; in any other mode it gets no parent here.
    /// </summary>
    public void CheckCreateTeamInfoPanel()
    {
        if (inGameTeamInfoPanel == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/InGameTeamPanel");
            prefab = Instantiate(prefab) as GameObject;
            if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
            {
                prefab.transform.parent = GameObject.Find("MinimapObjects/UI Root (2D)/Camera/Anchor").transform;
            }
            else
                if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
            {
                prefab.transform.parent = GameObject.Find("TacticsCamera/Anchor").transform;
            }

            if (GameManager.Instance.goldenGoalGame) // 연장전일때는 경기운영과 경기에서 겹친다. 따라서 앞으로 많이 밀어넣자..(이펙트도 이상하게 나온다..)
            {
                prefab.transform.localPosition = new Vector3(0f, 0f, -300f);
            }
            else
            {
                prefab.transform.localPosition = new Vector3(0f, 0f, -200f);
            }
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localRotation = Quaternion.identity;

            inGameTeamInfoPanel = prefab.GetComponent<InGameTeamInfoPanel>();
            // Closing the panel calls CallbackEnemyTeamInfoClose, which re-enables the buttons and
            // resumes play.
            inGameTeamInfoPanel.closeButtonCallBack = CallbackEnemyTeamInfoClose;
        }
    }

    /// <summary>
    /// Activates the existing panel at (-1280, 1000) with the same depth as its normal spot;
    /// EndPreRenderTeamInfoPanel moves it back to the origin and deactivates it. Nothing happens if
    /// the panel was never created.
    /// </summary>
    public void StartPreRenderTeamInfoPanel()
    {
        if (inGameTeamInfoPanel != null)
        {
            if (GameManager.Instance.goldenGoalGame)
            {
                inGameTeamInfoPanel.gameObject.transform.localPosition = new Vector3(-1280f, 1000f, -300f);
            }
            else
            {
                inGameTeamInfoPanel.gameObject.transform.localPosition = new Vector3(-1280f, 1000f, -200f);
            }
            inGameTeamInfoPanel.gameObject.SetActive(true);
        }
    }

    public void EndPreRenderTeamInfoPanel()
    {
        if (inGameTeamInfoPanel != null)
        {
            if (GameManager.Instance.goldenGoalGame)
            {
                inGameTeamInfoPanel.gameObject.transform.localPosition = new Vector3(0f, 0f, -300f);;
            }
            else
            {
                inGameTeamInfoPanel.gameObject.transform.localPosition = new Vector3(0f, 0f, -200f);;
            }
            inGameTeamInfoPanel.gameObject.SetActive(false);
        }
    }

    public void OpenTeamInfoPanel(bool myTeamInfo, bool showCloseButton, int animType)
    {
        CheckCreateTeamInfoPanel();
        if (inGameTeamInfoPanel != null)
        {
            // Type 1 shows my team and type 2 the enemy; the panel is created on demand first.
            int teamInfoType = myTeamInfo ? 1 : 2;
            inGameTeamInfoPanel.OpenPanel(teamInfoType, showCloseButton, false);
            PlayAnimTeamInfoPanel(animType);
        }
    }

    public void OpenTeamInfoPanel(string kakaoId, string teamName, string profileUrl, int teamPower, bool showCloseButton, int animType)
    {
        CheckCreateTeamInfoPanel();
        if (inGameTeamInfoPanel != null)
        {
            // Fills the panel from the given profile data instead of from game state.
            inGameTeamInfoPanel.OpenPanel(kakaoId, teamName, profileUrl, teamPower, showCloseButton);
            PlayAnimTeamInfoPanel(animType);
        }
    }

    public void PlayAnimTeamInfoPanel(int animType)
    {
        if (inGameTeamInfoPanel != null)
        {
            inGameTeamInfoPanel.PlayAnim(animType);
        }
    }

    public void CloseTeamInfoPanel(int animType)
    {
        if (inGameTeamInfoPanel != null)
        {
            inGameTeamInfoPanel.ClosePanel(animType);
        }
    }

    public GameObject GetTeamInfoCardObj(int index)
    {
        if (inGameTeamInfoPanel != null)
        {
            return inGameTeamInfoPanel.GetPlayerCardObj(index);
        }
        // Returns null when the panel has not been created.
        return null;
    }

    public void ShowTeamInfoLuckyBoyMultideckTooltip(GameObject parentObj)
    {
        if (inGameTeamInfoPanel != null)
        {
            inGameTeamInfoPanel.CheckMultiDeckEffectLuckyBoy(parentObj);
        }
    }

    /// <summary>
    /// Opens the enemy team panel and pauses play if it is running. ClickPauseBtn gets its default
    /// true here, so this can launch the pause tutorial. The pause and chat buttons are turned off
    /// until the panel closes.
    /// </summary>
    void ClickEnemyTeamPowerButton()
    {
        CheckCreateTeamInfoPanel();
        if (inGameTeamInfoPanel != null)
        {
            inGameTeamInfoPanel.OpenPanel(2, true, true);
            inGameTeamInfoPanel.PlayAnim(1);
            if (!GameManager.Instance.pauseGamePlay)
            {
                ClickPauseBtn();
            }
            EnablePauseButton(false);
            EnableChattingButton(false);
        }
    }

    void CallbackEnemyTeamInfoClose()
    {
        EnablePauseButton(true);
        EnableChattingButton(true);
        // The buttons are re-enabled before resuming, and play resumes whenever the game is paused
        // at this point.
        if (GameManager.Instance.pauseGamePlay)
        {
            ClickPauseBtn();
        }
    }

    public bool IsActiveOpeingPanel()
    {
        // Reads activeSelf, so the result reflects the panel object itself and not its parents.
        return gameOpeningPanel.gameObject.activeSelf;
    }

    /// <summary>
    /// Returns false without showing anything when no NormalPopup was found in InitData; the
    /// confirm callback replaces any previous one.
    /// </summary>
    public bool OpenNormalPopup(string message, System.Action<NormalPopup.Button> onClickConfirm)
    {
        if (normalPopup != null)
        {
            normalPopup.onClickOkButton = onClickConfirm;
            normalPopup.OpenPopup(message, string.Empty);
            return true;
        }
        return false;
    }
}
