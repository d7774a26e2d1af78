/*
 * Drives the football on the minimap for each frame. It holds the field geometry, the ball's state
 * and the players attached to it. Update returns early unless play is running outside the
 * simulation minimap mode and, in a multi game, only the master runs it. It then runs the
 * per-frame sub-updates and detects end-line and touch-line exits, which start goal-kick, corner
 * or throw-in events or score a goal. After a one-second wait it asks the minimap to restart play.
 * It also moves loose and passing balls, spins and trails the mini ball, restores slowed time and
 * loops the dribble sound. Awake builds the geometry, and SetPlayerInfos must fill the player
 * arrays before Update can run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Ball : MonoBehaviour
{
    // 상태  =============================================================
    public enum BallState
    {
        /// <summary>
        /// The estate property casts these values to int, so reordering or inserting members
        /// changes the numbers other code receives.
        /// </summary>
        UNKNOWN, LOOSE, OWNED, PASSING, DEAD, SHOOT, ROBBING, GOALKICK, GOALIN, THROWIN, HANDLE,
        SHOOT_READY, LOBBING_PASS, LOBBING_SHOOT, ROBBING_RUN, SHOOT_OUT, LOBBING_SHOOT_OUT,
        SKILL_RAINBOW,
    }
    
    // 필드 사이즈
    // 실제는 698 * 434
    public SecurityFloat fieldSizeX       = new SecurityFloat( 698.0f );
    public SecurityFloat fieldSizeZ       = new SecurityFloat( 434.0f );
    /// <summary>
    /// The half sizes are stored separately and must stay exactly half the full sizes (349 = 698 /
    /// 2, 217 = 434 / 2). The field is centred on the origin, so x runs from -349 to 349 and z from
    /// -217 to 217, as the goal posts and throw-in lines built from these values assume.
    /// </summary>
    public SecurityFloat fieldHalfSizeX   = new SecurityFloat( 349.0f );
    public SecurityFloat fieldHalfSizeZ   = new SecurityFloat( 217.0f );

    /// <summary>
    /// This is the number of field units per metre, and the other distances multiply it. It is
    /// static because instance field initializers such as CircleRadius may only read static
    /// members; for example 9.15 * 6.345 gives a radius of about 58.06 units.
    /// </summary>
    public static SecurityFloat oneMeter   = new SecurityFloat( 6.345f );             // 규정 1m 거리계산
    /// <summary>
    /// This starts at 0 and is only set to 45 by InitFieldSizeData in the battle and single minimap
    /// modes. The goal test in Update compares the absolute z of the previous position against it,
    /// so with 0 only a ball at exactly z = 0 passes that test.
    /// </summary>
    public SecurityFloat goalPostHalfSizeZ = new SecurityFloat( 0.0f );               // 골포스트 크기 절반
    /// <summary>
    /// This holds the cosine of 25 degrees (0.43633235 rad), about 0.906.
    /// </summary>
    private static float passTypeAngle1    = Mathf.Cos( 0.43633235f );                 // 25도

    // 그외 =============================================================
    public float        CircleRadius = (9.15f * oneMeter.v); // 동그라미 원.
    public Vector3[]    goalPost;
    public Rect         leftPenaltyArea;                // penalty area.
    public Rect         rightPenaltyArea;               // penalty area.
    public Rect         leftGoalArea;                   // goal area.
    public Rect         rightGoalArea;                  // goal area.
    public Rect         leftGoalLimitDribbleArea;       // goal area 드리블 제한(+ 패널티 박스 + area 너비 만큼)
    public Rect         rightGoalLimitDribbleArea;      // goal area 드리블 제한(+ 패널티 박스 + area 너비 만큼)
    public Rect         leftCrossZone_RightAttack;      // 우측 공격 시 왼쪽 크로스 가능 지역
    public Rect         rightCrossZone_RightAttack;     // 우측 공격 시 오른쪽 크로스 가능 지역
    public Rect         leftCrossZone_LeftAttack;       // 좌측 공격 시 왼쪽 크로스 가능 지역
    public Rect         rightCrossZone_LeftAttack;      // 좌측 공격 시 오른쪽 크로스 가능 지역
    public float        penaltyKickPoint     = ( oneMeter.v * 14.5f ); // 패널티 킥 거리.
    /// <summary>
    /// All pass and kick lengths scale with oneMeter. The penalty spot is about 92.0 units, a short
    /// pass about 190.4, a normal pass about 222.1, a long pass about 253.8 and a goalkeeper kick
    /// about 444.2.
    /// </summary>
    public float        shortPassLength      = ( oneMeter.v * 30f   ); // 패스 길이
    public float        longPassLength       = ( oneMeter.v * 40f   ); // 패스 길이
    public float        goalKeeperPassLength = ( oneMeter.v * 70f   ); // 킥 길이
    public float        normalPassLength     = ( oneMeter.v * 35f   ); // 일반 패스 길이
    public float        robbing_Height;                                          // 스프린트 로밍 i
    public float        goalinBallHeight;
    public bool         passBallHeightX2;
    public bool         passBallHeightHalf;
    public bool         passBallHeightCrossBar;
    private float       ballDribbleDis    = 0f;
    private bool        ballDribbleDir    = true;
    /// <summary>
    /// A value of -1 marks this timer as not running. The same sentinel is used by skillStartTime,
    /// passTrappingTime, saveTimeScale, waitGoalInTime, waitOutBallTime and specialBallOwnerTime,
    /// and Update tests such timers with &gt;= 0.
    /// </summary>
    private float       bounceStartTime   = -1f;
    private float       bounceTime        = 1.5f;
    private bool        bounceSkipFirstDrop = true;
    private float       bounceY;
    private float       bounceHeight;
    private int         bounceState;
    private Vector3     skillMoveDir;
    private Vector3     skillStartPos;
    private float       skillStartTime    = -1f;
    private bool        skillStartBounce;
    private int         skillDir;
    public float        passStartTime;
    public float        passingTime;
    public Vector3      passStartPos;
    private float       shootStartTime;
    private float       shootingTime;
    public Vector3      shootStartPos;
    public Vector3      shootMidPos;
    public float        passAnimationStartDealayTime;
    public float        shootAnimationStartDealayTime = 0.12f;
    public float        shootAnimationPotentialDealayTime = 0f;
    public float        throwinAnimationStartDelayTime = 0.27f;
    public float        throwinIdleBaseBallRobbingHeight = 50.0f;
    public float        baseThrowinBallScale = 1.0f;
    public bool         noRotationShoot = false;
    private int         goalInType = 0;
    public bool         cantOwnLooseBall;
    public bool         cantOwnBounceBall;
    public bool         shootResult;
    public bool         shootCatch;
    public bool         shootByHeading;
    public bool         shootByDivingHeading;
    public bool         shootByPenaltyKick;
    public bool         shootPenaltyLineOut;
    public float        shootDistanceToGoalkeeper;  // 슛으로 골키퍼까지 도달한 거리.
    public bool         shootByAutoControl;
    public bool         bounceFreekickShoot;
    public bool         curveTypeShoot;
    public bool         curveShootBallRotType;
    private Vector3     curveShootdestXZ;
    public bool         bThrowInPass = false;
    public bool         bFreeKickPass = false;
    public bool         bKickOffPass = false;
    public bool         bCornerKickPass = false;
    public bool         bCrossPass = false;
    public bool         bThroughPass = false;
    public bool         bPassMiss = false;
    public bool         bMidRangeShoot = false;
    public int          shootWithPotentialSpecialIndex;         // 슛 시 융합 or 특수능력 인덱스.
    public int          passDirType;
    /// <summary>
    /// These defaults are replaced in InitFieldSizeData by the zoom camera's half extents in the
    /// battle and single minimap modes. Update treats a mini ball beyond plus or minus these values
    /// as off screen when it decides to restart play.
    /// </summary>
    public float        half2DScreenX = 608.0f;                                  // mini일 때 사용.
    public float        half2DScreenY = 320.0f;                                  // mini일 때 사용.
    public Vector3      prevPosition;
    /// <summary>
    /// The out checks in Update need this to be true, so the ball must be seen inside the field on
    /// one frame before it can trigger a goal kick, corner or throw-in. Start resets it to false.
    /// </summary>
    private bool        prevBallInField = false;
    private bool        prevOriginOffset = true;
    public bool         bAssistBall;
    public Player       assister;

    public TrailSprite  ballTrailSpriteComp;
    public float        mini2DFieldLeftTopX;
    public float        mini2DFieldRightTopX;
    public float        mini2DFieldTopY;
    public float        mini2DFieldLeftBottomX;
    public float        mini2DFieldRightBottomX;
    public float        mini2DFieldBottomY;
    public float        mini2DFieldCenterY;
    public GameObject   miniBallObj;
    public GameObject   miniBallSpriteObj;
    public tk2dSprite   miniBall;
    public GameObject   miniBallShadowObj;
    public tk2dSprite   miniBallShadow;
    public float        distanceOneThird;

    public Vector3      headerJumpStartPos;
    public Vector3      headerJumpStartOffset;
    public float        headerJumpTime;
    public Vector3      headerDivingJumpStartPos;
    public float        headerDivingJumpTime;
    public float        startRobbingHeightByHeading = 1.0f;
    public float        dropBallSpeedByHeading = 1.0f;
    /// <summary>
    /// This holds the time scale to restore after a cross-pass slow-down; -1 means nothing is
    /// saved. CheckTimeSlowByCrossPass writes it back to Time.timeScale and clears it.
    /// </summary>
    private float       saveTimeScale = -1f;
    public bool         passingForHeading;
    public bool         headerIsVolleyShooter;
    public Vector3      volleyShootPosByCrossPass;
    public float        volleyShootTimeByCrossPass;
    public float        crossJumpHeightVariable = 3f;
    public bool         checkCompeteHeader = true;
    public bool         checkCompeteDivingHeader = true;
    public bool         checkCompeteVolleyShoot;
    public bool         movingPass = false;
    public int          movingShootCheckTackleDivingType = 0;
    public bool         movingShootByControl = false;
    public Vector3      passTrappingPos;
    public float        passTrappingTime = -1f;
    public bool         checkTryCatchGoalKeeper;
    public bool         changeAttackTeam = true;
    public float        changeAttackTeamTime;
    public bool         prevArriveNet;
    public float        ballScale = 1.0f;

    /// <summary>
    /// This is only updated when the ball actually moved on the ground plane, so a stopped ball
    /// keeps the heading it last travelled.
    /// </summary>
    public Vector3      lastDirection = Vector3.right;  // 미니맵에서 처음 찼을 때 턴 후 사출되는 뻘짓을 방지하고자.

    public BounceGoalPostType bounceGoalPostType = BounceGoalPostType.NONE;
    public Vector3 bounceGoalPostDestPos = Vector3.zero;
    public Vector3 bounceGoalPostAfterDir = Vector3.zero;
    public Vector3 foulPosition = Vector3.zero;

    public float        destDistance = 0.0f;
    public Vector3      destXZ       = Vector3.zero;

    /// <summary>
    /// Each array is sized for eleven players and replaced by SetPlayerInfos. Update treats index 0
    /// of player and enemy as the two goalkeepers.
    /// </summary>
    public GameObject[] playersObj  = new GameObject[ 11 ];
    public GameObject[] enemiesObj  = new GameObject[ 11 ];
    public Player[]     player      = new Player[ 11 ];
    public Player[]     enemy       = new Player[ 11 ];
    public float        ballRadius   = 14.0f;
    public float        playerRadius = 20.0f;
    public Player       owner;
    public Player       passer;
    public Player       receiver; // 패스에서 선수를 가져올 때만.
    public Player       shooter;
    public Player       fouler; // 마지막 파울러(파울로우 발생 3초간, 파울 유니폼 색상 표시)
    public Player       header;
    public Player       volleyShooter;
    public Player       divingHeader;
    public Player       chaser;
    private Player      lastPasser;
    private float       passReceiveTime;

    /// <summary>
    /// This is the integer value of eState, which depends on the enum's member order.
    /// </summary>
    public int          estate          { get { return ((int) eState); } }
    public bool         bFirstHalf;
    public BallState    old_eState;
    public BallState    eState;
    public GameObject   ballObj;
    /// <summary>
    /// SetPlayerInfos takes this from the Ball component on ballObj, and Update reads its eState in
    /// the goal tests.
    /// </summary>
    public Ball         ball;

    public Player       ballLastTouchPlayer;
    
    public Vector3      looseBallStartPos;
    public float        looseBallStartTime;
    public float        looseBallTime;
    public float        looseMoveSpeed; // 루스볼시 무브 스피드 
    public float        shootBallSpeed; // 슛시 볼 스피드
    public float        passBallSpeed;  // 패스시 볼 스피드
    public bool         arriveToOwner;  // 오너 도착
    public float        fastMoveLastUpdateTime;   // 오너 이동 상황 처리 안해줘서(골기퍼 에서 처리) 골인시 문제

    public bool         bGoalKeeperTouched = false;
    /// <summary>
    /// Each of these flags is set when the ball leaves the field and an event starts. While any of
    /// them is set, Update detects no new line-out, and once the restart fires the flag is cleared.
    /// </summary>
    public bool         bWaitGoalKick = false;
    public bool         bWaitCornerKick = false;
    public bool         bWaitThrowIn = false;

    private UIManager   uiManager;

    /// <summary>
    /// This holds the time after which a pending kick-off or golden-goal game over fires; -1 means
    /// none is pending.
    /// </summary>
    public float		waitGoalInTime = -1.0f;
    public Vector3      intersectPointByLineOut = Vector3.zero;
    /// <summary>
    /// This holds the time the ball went out; the restart waits at least one second after it. -1
    /// means no restart is pending.
    /// </summary>
    public float		waitOutBallTime = -1.0f;
    private GameObject  potentialNameEffectParentObj;
    private GameObject  potentialNameEffectObj;
    private PotentialName  potentialNameScript;
    
    private bool        isPotentialNameText;            // PotentialNameEffect playAni가 밀리면(20160421 해외버그) 골로 넣어서 처리.
    private float       potentialNameOffsetX;
    private float       potentialNameOffsetY;
    private int         potentialNameOffsetType;
    
    private int         ballBaseSpriteId;
    private int         specialBallOwnerType;   // 0(Normal), 1(SpecialOrder), 2(GlobalOrder)
    private float       specialBallOwnerTime = -1f;
    private GameManager.SpecialPlayerFunctionTable specialBallDebuffTable = null;
    private tk2dSprite  ballSprite;
    private GameObject  goalPostHitEffect;
    private GameObject  ballTrailEffect;
    private UnityEngine.TrailRenderer eliteBallChildTrailRenderer;
    private UnityEngine.TrailRenderer rareBallChildTrailRenderer;
    /// <summary>
    /// This holds the unique id of the looping dribble sound, or 0 when none is playing.
    /// StartDribbleSound only plays when it is 0 or below.
    /// </summary>
    private int         dribbleSoundIndex;
    // Multi게임에서 동기화 처리 용. 20160812 박스하지 않고 전달.
    public Vector3      multiGameMiniObjPos = Vector3.zero;
    /// <summary>
    /// In a multi game outside the set state, Update and UpdateTrail write the rotation, trail
    /// visibility and trail colour into these fields instead of changing the sprites directly.
    /// </summary>
    public float        multiGameMiniObjScale = 1.0f;
    public Vector3      multiGameMiniShadowObjPos = Vector3.zero;
    public float        multiGameMiniShadowObjScale = 1.0f;
    public Color        multiGameTrailColor = Color.white;
    public float        multiGameBallRotation = 0.0f;
    public bool         multiGameShowTrail = false;
    
    // Tst, Debug.
    public bool showDebug;
    private GameObject  debugParentObject;
    private List<GameObject> debugLine = new List<GameObject>();

    /// <summary>
    /// Awake resets ownership, the wait flags and the state to DEAD, places the goals and builds
    /// the field rectangles before any Start or Update runs.
    /// </summary>
    private void Awake()
    {
        owner           = null;
        passer          = null;
        receiver        = null;
        shooter         = null;
        header          = null;
        chaser          = null;
        
        bWaitGoalKick   = false;
        bWaitCornerKick = false;
        bWaitThrowIn    = false;
        bFirstHalf      = true;
        this.old_eState = BallState.DEAD;
        this.eState     = BallState.DEAD;
        // The two goal centres sit on the end lines at x = -349 and x = 349 with z = 0.
        goalPost        = new Vector3[ 2 ];
        goalPost[0]     = new Vector3( -fieldHalfSizeX.v, 0, 0 );
        goalPost[1]     = new Vector3( fieldHalfSizeX.v, 0, 0 );
        robbing_Height  = 0;
        
        bGoalKeeperTouched = false;
        
        // This reads GameManager.Instance.gameMode, so the game manager must exist and its mode
        // must be set before this Awake.
        InitFieldSizeData();
        
        FormulaValue fm = GameManager.Instance.fm;
        // The formula values hold colour channels from 0 to 255, and dividing by 255 maps them
        // into Unity's 0 to 1 range. For example, a channel of 255 gives 1.0.
        normalBallTrailColor = new Color( fm._105802.v / 255f, fm._105803.v / 255f, fm._105804.v / 255f );
        movingPassTrailColor = new Color( fm._105805.v / 255f, fm._105806.v / 255f, fm._105807.v / 255f );
        failPassTrailColor   = new Color( fm._105808.v / 255f, fm._105809.v / 255f, fm._105810.v / 255f );
    }

    /// <summary>
    /// Start fetches the UI manager and makes sure the mini ball has a trail. miniBallObj must
    /// already be assigned at this point.
    /// </summary>
    void Start()
    {
        waitGoalInTime = -1f;
        prevBallInField = false;
        
        uiManager = GameManager.Instance.uiManagerComp;
        
        ballTrailSpriteComp = miniBallObj.GetComponent<TrailSprite>();
        // A TrailSprite is only added and initialised when the mini ball lacks one, so a trail
        // already on the object keeps its own settings.
        if ( ballTrailSpriteComp == null )
        {
            FormulaValue fm = GameManager.Instance.fm;
            ballTrailSpriteComp = miniBallObj.AddComponent<TrailSprite>();
            ballTrailSpriteComp.InitTrail( 100, GameManager.Instance.m_MiniMapPlay.ballTrailObj,
                                            false, true, 3, 3, 0, 1, 250, fm._105801.v );
        }
    }

    void OnDestroy()
    {
        // This stops the looping dribble sound so that it does not keep playing after the ball is
        // destroyed.
        StopDribbleSound();
    }

    // 호출위치는 함수에서 남짱한 것만 두어야함.
    public void Update()
    {
        // Nothing is simulated while play is stopped.
        if ( !GameManager.Instance.gamePlay )
        {
            return;
        }
        
        if ( GameManager.Instance.gameMode == GameManager.GameMode.SIMULATION_MINIMAP_MODE )
        {
            return;
        }
        // 미니맵 도중에 게임이 끝나서 결과창이다.
        
        if ( MultiGameManager.IsMultiGame() )
        {
            // In multi games only the master simulates the ball, and a big match replay does not
            // simulate it either.
            if ( MultiGameManager.MultiGameMaster() == false || MultiGameManager.IsBigMatchReplay() == true)
            {
                return;
            }
        }
        
        // The position at the start of the frame is kept so that the net movement can update
        // lastDirection at the end.
        Vector3 ballLastPos = transform.localPosition;  // HIT! 케이스 Slip으로 변경.
        MiniMapPlay miniMap = GameManager.Instance.m_MiniMapPlay;
        bool bWaitFoulPlayer = miniMap.IsWaitFoulPlayer();

        // This if has no braces and guards the next if, so both conditions must hold. At least one
        // second must have passed since the ball went out, and the ball must be owned, still since
        // the last frame, or off screen. For example, with an exit at t = 10, the restart fires on
        // the first frame after t = 11 at which the ball stops or leaves the screen.
        if ( waitOutBallTime >= 0 && waitOutBallTime + 1 < MTime.time )
        if ( owner != null || prevPosition == gameObject.transform.localPosition || GetMiniBallObjPos( true ).x < -half2DScreenX || GetMiniBallObjPos( true ).x > half2DScreenX || 
            GetMiniBallObjPos( true ).y < -half2DScreenY || GetMiniBallObjPos( true ).y > half2DScreenY )
        {
            // Only one restart runs, in the order goal kick, corner, throw-in. Each is passed the
            // last toucher's team flag, so ballLastTouchPlayer must be set whenever a wait flag
            // is.
            if ( bWaitGoalKick )
            {
                bWaitGoalKick = false;

                miniMap.FreeKick( 3, ballLastTouchPlayer.bMyTeam, true );
            }
            else if ( bWaitCornerKick )
            {
                bWaitCornerKick = false;

                miniMap.CornerKick( 3, ballLastTouchPlayer.bMyTeam );
            }
            else if ( bWaitThrowIn )
            {
                bWaitThrowIn = false;

                miniMap.ThrowIn( 3, ballLastTouchPlayer.bMyTeam );
            }
            // The timer is cleared whether or not a flag was set, so the restart check runs once
            // per out event.
            waitOutBallTime = -1;
        }
        
        // These sub-updates run before any movement, so they see the position left by the previous
        // frame.
        UpdateDebug();

        UpdatePotentialNameEffect();
        UpdateSkill();
        UpdateBounce();
        UpdateSpecialBall();
        // GOALIN is included here, so a scored ball keeps moving along its shot path.
        if ( ( eState == BallState.SHOOT || eState == BallState.LOBBING_SHOOT || eState == BallState.SHOOT_OUT || eState == BallState.LOBBING_SHOOT_OUT || eState == BallState.GOALIN ) )
        {
            Move_Shoot();
        }

        bool bOutProcess = true;
        if ( owner != null )
        {
            // While a penalty taker, free-kick taker, corner taker or thrower holds the ball, it
            // may stand outside the lines without an out event.
            if ( owner.bPenaltyKicker || owner.bFreeKicker || owner.bCornerKicker || owner.bThrower )
            {
                bOutProcess = false;
            }
        }
        
        // During the pass or cross tutorial, no line-out events are raised at all.
        if ( TutorialManager.Instance.GetProperty( Tutorial.Category.PASS ) > 0 || TutorialManager.Instance.GetProperty( Tutorial.Category.CROSS ) > 0 )
        {
            bOutProcess = false;
        }
        
        // The end-line check runs only on the frame the ball leaves the field, because
        // prevBallInField is true just then. It is also skipped while a restart or a foul is
        // pending and after a goal.
        if ( ( bOutProcess == true ) && ( bWaitGoalKick == false && bWaitCornerKick == false && bWaitThrowIn == false ) && ( prevBallInField == true ) && ( bWaitFoulPlayer == false ) &&
                ( CheckEndLineOut() == true ) && eState != BallState.GOALIN )
        {
            bool newCheckEndLineOut = true;
            Player getGoalKeeper = null;
            // The keeper is chosen from the side the ball is heading to. For example, if
            // player[0]'s team attacks left (toward -x) and destXZ.x is greater than 0, the ball
            // is heading into that team's own half, so its keeper player[0] is used; otherwise
            // enemy[0] is.
            if ( ( ( player[0].bAttackDirectionIsLeft == true ) && ( destXZ.x > 0.0f ) ) || ( (player[0].bAttackDirectionIsLeft == false) && (destXZ.x < 0.0f) ) )
            {
                getGoalKeeper = player[0];
            }
            else
            {
                getGoalKeeper = enemy[0];
            }
            
            // 골키퍼 상태일 경우 터치 되서 바깥으로 나가는지 체크 하지 말자.
            if ( checkTryCatchGoalKeeper == false && shootResult == false )
            {
                // 골라인 처리
                if ( ( eState == BallState.LOBBING_SHOOT || eState == BallState.SHOOT ) || IsPassOrLooseInGoalArea( getGoalKeeper ) == true )
                {
                    // A shot, or a pass or loose ball in the keeper's goal area, is pulled back
                    // 0.001 inside the goal line. For example, x = 352 becomes 348.999. This skips
                    // the goal-kick and corner branch for this frame, and it only happens when no
                    // keeper catch is being tried and the shot result is false.
                    Vector3 goalInBallPosition = gameObject.transform.localPosition;
                    if ( goalInBallPosition.x < 0.0f )
                    {
                        goalInBallPosition.x = -fieldHalfSizeX.v + 0.001f;
                    }
                    else
                    {
                        goalInBallPosition.x = fieldHalfSizeX.v - 0.001f;
                    }
                    gameObject.transform.localPosition = goalInBallPosition;
                    newCheckEndLineOut = false;
                }
            }
            
            // A shot that bounces off a post raises no out event. Clearing bOutProcess also skips
            // the throw-in check below.
            if ( IsShootingBall() == true && bounceGoalPostType != BounceGoalPostType.NONE )
            {
                newCheckEndLineOut = false;
                bOutProcess = false;
            }
            
            if ( newCheckEndLineOut == true )
            {
                // A negative x means the ball crossed the left end line; the else branch mirrors
                // this for the right end line.
                if ( gameObject.transform.localPosition.x < 0 )
                {
                    // 결승전 슛아웃 연출 종료 추가.
                    if ( eState == BallState.SHOOT_OUT || eState == BallState.LOBBING_SHOOT_OUT )
                    {
                        EventManager.Instance.EndNormalCutinAnim();
                    }
                    
                    // 골문 중앙 공이 완전히 넘어가지 않았을 때 골처리.
                    if ( eState != BallState.SHOOT_OUT && ball.eState != BallState.LOBBING_SHOOT_OUT && IsInGoalPost() == true && 
                            prevPosition.x >= -fieldHalfSizeX.v && Mathf.Abs( prevPosition.z ) <= goalPostHalfSizeZ.v )
                    {
                        // A goal is given when the ball is inside the posts and its previous
                        // position was still on or inside the line (x >= -349) and within the post
                        // half width. Shoot-out states are excluded, and the side that attacks
                        // left scores.
                        GoalIn( GameManager.Instance.bMyTeamAttackDirectionIsLeft );
                    }
                    else if ( ballLastTouchPlayer.bAttackDirectionIsLeft == true )
                    {
                        if ( shooter != null )
                        {
                            if ( eState == BallState.SHOOT_OUT || eState == BallState.LOBBING_SHOOT_OUT )
                            {
                                // The shoot-out miss sound and keeper text play only when there is
                                // a shooter, because ShootOutSoundText reads its team.
                                ShootOutSoundText(getGoalKeeper);
                            }
                        }
                        // Setting the wait time starts the one-second delay that the restart check
                        // at the top of Update waits for. The goal-kick event receives the
                        // negation of the last toucher's team flag.
                        waitOutBallTime = MTime.time;
                        bWaitGoalKick = true;
                        EventManager.Instance.StartGoalKickEvent( !ballLastTouchPlayer.bMyTeam, this );
                    }
                    else
                    {
                        if ( shooter != null )
                        {
                            if ( eState == BallState.SHOOT_OUT || eState == BallState.LOBBING_SHOOT_OUT )
                            {
                                ShootOutSoundText(getGoalKeeper);
                            }
                        }
                        waitOutBallTime = MTime.time;
                        bWaitCornerKick = true;
                        // The corner event receives the last toucher's own team flag.
                        EventManager.Instance.StartCornerKickEvent( ballLastTouchPlayer.bMyTeam, this );
                    }
                }
                else 
                {
                    // 결승전 슛아웃 연출 종료 추가.
                    if ( eState == BallState.SHOOT_OUT || eState == BallState.LOBBING_SHOOT_OUT )
                    {
                        EventManager.Instance.EndNormalCutinAnim();
                    }
                    
                    // 오른쪽 골문 중앙 공이 완전히 넘어가지 않았을 때 골처리.
                    if ( eState != BallState.SHOOT_OUT && ball.eState != BallState.LOBBING_SHOOT_OUT && IsInGoalPost() == true && 
                            prevPosition.x <= fieldHalfSizeX.v && Mathf.Abs( prevPosition.z ) <= goalPostHalfSizeZ.v )
                    {
                        // The right-hand goal is scored by the side that does not attack left.
                        GoalIn( !GameManager.Instance.bMyTeamAttackDirectionIsLeft );
                    }
                    else if ( ballLastTouchPlayer.bAttackDirectionIsLeft == false )
                    {
                        if ( shooter != null )
                        {
                            if ( eState == BallState.SHOOT_OUT || eState == BallState.LOBBING_SHOOT_OUT )
                            {
                                ShootOutSoundText(getGoalKeeper);
                            }
                        }
                        waitOutBallTime = MTime.time;
                        bWaitGoalKick = true;
                        EventManager.Instance.StartGoalKickEvent( !ballLastTouchPlayer.bMyTeam, this );
                    }
                    else 
                    {
                        if ( shooter != null )
                        {
                            if ( eState == BallState.SHOOT_OUT || eState == BallState.LOBBING_SHOOT_OUT )
                            {
                                ShootOutSoundText(getGoalKeeper);
                            }
                        }
                        waitOutBallTime = MTime.time;
                        bWaitCornerKick = true;
                        EventManager.Instance.StartCornerKickEvent( ballLastTouchPlayer.bMyTeam, this );
                    }
                }
            }
        }

        // A touch-line exit only counts when the ball has not also crossed an end line, so the
        // end-line branch has priority. It is also skipped when the state is already THROWIN.
        if ( ( bOutProcess == true ) && ( bWaitGoalKick == false && bWaitCornerKick == false && bWaitThrowIn == false ) && ( prevBallInField == true ) && ( bWaitFoulPlayer == false ) &&
                ( CheckTouchLineOut() == true && CheckEndLineOut() == false ) && eState != BallState.THROWIN )
        {
            // 결승전 슛아웃 연출 종료 추가.
            if ( eState == BallState.SHOOT_OUT || eState == BallState.LOBBING_SHOOT_OUT )
            {
                EventManager.Instance.EndNormalCutinAnim();
            }

            // The crossing is measured against the touch line on the side the ball is on. For
            // example, a ball that moves from z = 210 to z = 225 is tested against the line z =
            // 217, and the crossing point is written into intersectPointByLineOut; the return
            // value is not used.
            float throwinLineOutPosZ = ( gameObject.transform.localPosition.z > 0.0f ) ? fieldHalfSizeZ.v : -fieldHalfSizeZ.v;
            IsIntersectLineToLine( prevPosition, gameObject.transform.localPosition, new Vector3( -fieldHalfSizeX.v, 0.0f, throwinLineOutPosZ ), 
                                    new Vector3( fieldHalfSizeX.v, 0.0f, throwinLineOutPosZ ), ref intersectPointByLineOut );
                        
            waitOutBallTime = MTime.time;
            bWaitThrowIn = true;
            EventManager.Instance.StartThrowInEvent( ballLastTouchPlayer.bMyTeam, this );
            GameManager.Instance.m_MiniMapPlay.UpdateGoldenEnemyDefenseDifficulty( false );
        }

        if ( prevPosition != gameObject.transform.localPosition )
        {
            // 미니에서 리플 공 회전.
            float sign = 1.0f;
            // The sprite spins at twistPower degrees per second, and its sign is flipped when the
            // ball moves toward +x. With a frame of 0.02 seconds, a normal ball turns 10 degrees
            // and a curve shot turns 30 degrees, in a direction set by curveShootBallRotType.
            if ( gameObject.transform.localPosition.x > prevPosition.x )
            {
                sign = -1.0f;
            }
            
            // 커브 슛 회전 처리.
            float twistPower = 500.0f;
            if ( curveTypeShoot == true && IsShootingBall() == true )
            {
                if ( curveShootBallRotType == true )
                {
                    twistPower = 1500.0f;
                }
                else
                {
                    twistPower = -1500.0f;
                }
            }
            
            if ( MultiGameManager.IsMultiGame() )
            {
                // In multi games the rotation only accumulates in the sync field instead of
                // turning the sprite.
                multiGameBallRotation += ( MTime.deltaTime * sign * twistPower );
            }
            else
            {
                miniBallSpriteObj.transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, ( miniBallSpriteObj.transform.localRotation.eulerAngles.z + ( MTime.deltaTime * sign * twistPower ) ) );
            }
        }

        // These are stored after the out checks on purpose, so that next frame's checks compare
        // against this frame's position and in-field flag.
        prevPosition = gameObject.transform.localPosition;
        prevBallInField = !CheckLineOut();

        // A ball being trapped by its owner still moves as a loose ball. Passes check the
        // slow-motion cut-off line, and in every other state any saved time scale is restored at
        // once.
        if ( ( eState == BallState.LOOSE ) || ( eState == BallState.OWNED && owner != null && owner.actFSM == Player.ACT_FSM.BALL_TRAPPING ) )
        {
            CheckTimeSlowByCrossPass( false );
            Move_LooseBall();
        }
        else if ( eState == BallState.PASSING || eState == BallState.LOBBING_PASS )
        {
            CheckTimeSlowByCrossPass( true );
            Move_Pass();
        }
        else
        {
            CheckTimeSlowByCrossPass( false );
        }
        
        // Once the goal wait ends, a golden-goal game finishes; otherwise kick-off is given with
        // the negation of lastGoalInTeamIsMyTeam.
        if ( waitGoalInTime >= 0 && waitGoalInTime < MTime.time )
        {
            waitGoalInTime = -1;
            if ( GameManager.Instance.goldenGoalGame == true )
            {
                GameManager.Instance.m_MiniMapPlay.GoldenGoalGameOver();
            }
            else
            {
                miniMap.KickOff( 3, true, !GameManager.Instance.lastGoalInTeamIsMyTeam );
            }
        }
        
        if ( owner == null )
        {
            // The mini ball info is only refreshed while the ball is unowned.
            UpdateMiniBallInfo();
        }
        
        UpdateFastMoveToOwner();
        UpdateTrail();
        Vector3 ballMove = transform.localPosition - ballLastPos;
        ballMove.y = 0.0f;
        // The movement has its y part removed and is not normalised, and a zero movement leaves
        // the previous direction in place.
        if ( ballMove != Vector3.zero )
        {
            lastDirection = ballMove;
        }
        
        // 미니맵일 때 자기 공을 덮으러 들어갈 때 드리블 루프 사운드 삽입.
        if ( owner != null && owner.actFSM == Player.ACT_FSM.DRIBBLE )
        {
            // This is called every dribbling frame, but the id guard in StartDribbleSound keeps it
            // to one playing loop.
            StartDribbleSound();
        }
        else 
        {
            StopDribbleSound();
        }
    }
    
    /// <summary>
    /// UpdateTrail fades the trail when the ball is scored, unknown, owned or did not move, and
    /// otherwise extends the trail and colours it. The mini ball position is offset by 1 on y and
    /// 0.0001 on z for each point.
    /// </summary>
    public void UpdateTrail()
    {
        if ( eState == BallState.GOALIN || BallState.UNKNOWN == eState || eState == BallState.OWNED || prevPosition == gameObject.transform.localPosition )
        {
            // In a multi game outside the set state, only the sync flag is changed here and the
            // local trail is left as it is.
            if ( MultiGameManager.IsMultiGame() && ( MultiGameManager.IsMultiGameSetState() == false ) )
            {
                multiGameShowTrail = false;
            }
            else
            {
                ballTrailSpriteComp.FadeOut();
                ballTrailSpriteComp.AddPoint( GetMiniBallObjPos() + new Vector3( 0.0f, 1.0f, 0.0001f), false );
            }
        }
        else 
        {
            if ( MultiGameManager.IsMultiGame() && ( MultiGameManager.IsMultiGameSetState() == false ) )
            {
                multiGameShowTrail = true;
            }
            else
            {
                ballTrailSpriteComp.AddPoint( GetMiniBallObjPos() + new Vector3( 0.0f, 1.0f, 0.0001f), true );
            }
            
            // 만약 이동이라면 색상 갱신 처리.
            Color changeColor;
            // For passes, a missed pass takes priority over a moving pass, and both fall back to
            // the normal colour.
            if ( eState == BallState.PASSING || eState == BallState.LOBBING_PASS )
            {
                if ( bPassMiss == true )
                {
                    changeColor = failPassTrailColor;
                }
                else if ( movingPass == true )
                {
                    changeColor = movingPassTrailColor;
                }
                else 
                {
                    changeColor = normalBallTrailColor;
                }
            }
            else 
            {
                changeColor = normalBallTrailColor;
            }
            
            if ( MultiGameManager.IsMultiGame() && ( MultiGameManager.IsMultiGameSetState() == false ) )
            {
                multiGameTrailColor = changeColor;
            }
            else
            {
                ballTrailSpriteComp.ChangeColor( changeColor );
            }
        }
    }

    /// <summary>
    /// These default to white, and Awake replaces them with the colours read from the formula
    /// values.
    /// </summary>
    public Color normalBallTrailColor = Color.white;
    public Color movingPassTrailColor = Color.white;
    public Color failPassTrailColor = Color.white;

    // Play. 미니맵일 때 자기 공을 덮으러 들어갈 때 드리블 루프 사운드 삽입.
    private void StartDribbleSound()
    {
        // A positive id means a loop is already playing, so this call does nothing. The id is
        // taken from the sound manager right after PlaySound.
        if ( dribbleSoundIndex <= 0 )
        {
            SoundManager.Instance.PlaySound( 1144 );                                            // 드리블 사운드 뿡뿡
            dribbleSoundIndex = SoundManager.Instance.lastPlayEffectSoundUniqId;
        }
    }

    private void StopDribbleSound()
    {
        if ( dribbleSoundIndex > 0 )
        {
            // The stop call is skipped once SoundManager.destroyThis is set, but the id is cleared
            // either way so that the next start plays a fresh loop.
            if ( SoundManager.destroyThis == false )
            {
                SoundManager.Instance.StopSoundByUniqId( dribbleSoundIndex );
            }
            dribbleSoundIndex = 0;
        }
    }
    
    /// <summary>
    /// The callers only reach this with a non-null shooter, which the method dereferences.
    /// </summary>
    private void ShootOutSoundText(Player getGoalKeeper)
    {
        // In a multi game outside the set state, the sounds are queued through the multi game
        // manager for the two teams instead of being played locally. The second argument passed
        // there is the opposite of the shooter's team flag.
        if ( MultiGameManager.IsMultiGame() && ( MultiGameManager.IsMultiGameSetState() == false ) )
        {
            MultiGameManager.Instance.AddPlayTeamSound( 1029, shooter.bMyTeam );
            MultiGameManager.Instance.AddPlayTeamMentSound( 2165, 3165, 0.2f, !shooter.bMyTeam );
        }
        else if ( shooter.bMyTeam == true )
        {
            SoundManager.Instance.PlaySound( 1029 );                                            // 실축 미생
        }
        else
        {
            // The game announce option picks between two announcer clips, played with the 0.2
            // argument.
            SoundManager.Instance.PlaySound( ( GameManager.Instance.gameOption.gameAnnounce == 0 ) ? 2165 : 3165, 0.2f );      // 골키퍼 미생
        }
        
        // 골키퍼 미생.
        int randText = UnityEngine.Random.Range( 0, 3 );
        if ( randText == 0 )
        {
            getGoalKeeper.PlayPotentialNameEffect( 2, GameManager.Instance.GetLocalizationSystemTxt( 2368 ) );
        }
        else if ( randText == 1 )
        {
            getGoalKeeper.PlayPotentialNameEffect( 2, GameManager.Instance.GetLocalizationSystemTxt( 2359 ) );
        }
        else if ( randText == 2 )
        {
            getGoalKeeper.PlayPotentialNameEffect( 2, GameManager.Instance.GetLocalizationSystemTxt( 2361 ) );
        }
    }
    
    /// <summary>
    /// This restores the saved time scale unless a cut-in is slowing time. For passes it waits
    /// until the ball passes a line inside the penalty area in the direction of travel. With the
    /// minimap rectangles, goalAreaToPenaltyLen is (-58 - (-127)) * 0.5 = 34.5, so a pass toward +z
    /// restores once z &gt; 127 - 34.5 = 92.5, and a pass toward -z restores once z &lt; -92.5.
    /// </summary>
    private void CheckTimeSlowByCrossPass( bool bCheckLine )
    {
        // 슬로우 체크.
        if ( saveTimeScale >= 0 && CutinPlayer.slowTime == false )
        {
            if ( bCheckLine == true )
            {
                float passDis = ( destXZ - passStartPos ).z;
                float ballZ = gameObject.transform.localPosition.z;
                float goalAreaToPenaltyLen = ( leftGoalArea.y - leftPenaltyArea.y ) * 0.5f;
                
                if ( ( passDis > 0 && ballZ > leftPenaltyArea.y + leftPenaltyArea.height - goalAreaToPenaltyLen ) ||
                        ( passDis < 0 && ballZ < leftPenaltyArea.y + goalAreaToPenaltyLen ) )
                {
                    Time.timeScale = saveTimeScale;
                    saveTimeScale = -1;
                }
            }
            else 
            {
                Time.timeScale = saveTimeScale;
                saveTimeScale = -1;
            }
        }
    }
    
    public bool IsSlowBall()
    {
        // This is true while a time scale is saved for later restoring.
        return ( saveTimeScale >= 0 );
    }
    
    public void SetSlowBallTimeScale( float setValue )
    {
        saveTimeScale = setValue;
    }

    /// <summary>
    /// InitData puts the ball at the origin with a 15 by 15 scale and a 45 degree tilt about x. It
    /// clears the destination and all speeds before setting up the mini ball.
    /// </summary>
    public void InitData( GameObject mini2DBallParentObject )
    {
        this.gameObject.transform.localPosition = new Vector3( 0, 0, 0 );
        this.gameObject.transform.localScale    = new Vector3( 15f, 15f, 1.0f );
        this.gameObject.transform.localRotation = Quaternion.Euler( 45f, 0, 0 );
        this.destDistance = 0;
        this.destXZ     = this.gameObject.transform.localPosition;
        
        looseMoveSpeed = 0;
        shootBallSpeed = 0;
        passBallSpeed = 0;

        InitMiniBallInfo( mini2DBallParentObject );
    }
    
    public void InitFieldSizeData()
    {
        // The battle and single minimap branches set identical values. In other modes the
        // rectangles keep their previous values, which are zero rectangles if nothing set them,
        // and goalPostHalfSizeZ stays 0.
        if ( GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE )
        {
            // Battle의 경우 이전 데이터로 모두 고정.
            mini2DFieldLeftTopX     = -476.0f;
            mini2DFieldRightTopX    = 476.0f;
            mini2DFieldTopY         = 246.0f;
            mini2DFieldLeftBottomX  = -476.0f;
            mini2DFieldRightBottomX = 476.0f;
            mini2DFieldBottomY      = -344.0f;
            mini2DFieldCenterY      = -49.0f;
            half2DScreenX           = ZoomCameraController.halfMoveScreenX;
            half2DScreenY           = ZoomCameraController.halfMoveScreenY;
            
            goalPostHalfSizeZ.v     = 45.0f;
            // Rect.Set takes x, y, width and height, and y holds field z here. This gives a
            // penalty area from x -349 to -246 and z -127 to 127; the right one is mirrored to
            // start at x 246.
            leftPenaltyArea.Set( -fieldHalfSizeX.v, -8.0f - 119.0f, 103.0f, 254.0f );
            rightPenaltyArea.Set( fieldHalfSizeX.v - leftPenaltyArea.width, leftPenaltyArea.y, leftPenaltyArea.width, leftPenaltyArea.height );
            // The goal area spans x -349 to -307 and z -58 to 58.
            leftGoalArea.Set( -fieldHalfSizeX.v, -58.0f, 42.0f, 116.0f );
            rightGoalArea.Set( fieldHalfSizeX.v - leftGoalArea.width, leftGoalArea.y, leftGoalArea.width, leftGoalArea.height );
            
            // These are half the gaps between the goal area and penalty area edges: (-246 -
            // (-307)) * 0.5 = 30.5 and (127 - 58) * 0.5 = 34.5. The dribble-limit zone becomes x
            // -349 to -276.5 and z -92.5 to 92.5, and the right zone is mirrored to x 276.5 to
            // 349.
            float widthMinusPenaltyToGoalArea = ( ( leftPenaltyArea.x + leftPenaltyArea.width ) - ( leftGoalArea.x + leftGoalArea.width ) ) * 0.5f;
            float heightMinusPenaltyToGoalArea = ( ( leftPenaltyArea.y + leftPenaltyArea.height ) - ( leftGoalArea.y + leftGoalArea.height ) ) * 0.5f;
            leftGoalLimitDribbleArea.Set( leftGoalArea.x, leftGoalArea.y - heightMinusPenaltyToGoalArea, leftGoalArea.width + widthMinusPenaltyToGoalArea,
                    leftGoalArea.height + ( heightMinusPenaltyToGoalArea * 2.0f )
                );
            rightGoalLimitDribbleArea.Set( rightGoalArea.x - widthMinusPenaltyToGoalArea, rightGoalArea.y - heightMinusPenaltyToGoalArea, rightGoalArea.width + widthMinusPenaltyToGoalArea,
                    rightGoalArea.height + ( heightMinusPenaltyToGoalArea * 2.0f )
                );
        }
        else if ( GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE )
        {
            mini2DFieldLeftTopX     = -476.0f;
            mini2DFieldRightTopX    = 476.0f;
            mini2DFieldTopY         = 246.0f;
            mini2DFieldLeftBottomX  = -476.0f;
            mini2DFieldRightBottomX = 476.0f;
            mini2DFieldBottomY      = -344.0f;
            mini2DFieldCenterY      = -49.0f;
            half2DScreenX           = ZoomCameraController.halfMoveScreenX;
            half2DScreenY           = ZoomCameraController.halfMoveScreenY;
            
            goalPostHalfSizeZ.v     = 45.0f;
            leftPenaltyArea.Set( -fieldHalfSizeX.v, -8.0f - 119.0f, 103.0f, 254.0f );
            rightPenaltyArea.Set( fieldHalfSizeX.v - leftPenaltyArea.width, leftPenaltyArea.y, leftPenaltyArea.width, leftPenaltyArea.height );
            leftGoalArea.Set( -fieldHalfSizeX.v, -58.0f, 42.0f, 116.0f );
            rightGoalArea.Set( fieldHalfSizeX.v - leftGoalArea.width, leftGoalArea.y, leftGoalArea.width, leftGoalArea.height );
            
            float widthMinusPenaltyToGoalArea = ( ( leftPenaltyArea.x + leftPenaltyArea.width ) - ( leftGoalArea.x + leftGoalArea.width ) ) * 0.5f;
            float heightMinusPenaltyToGoalArea = ( ( leftPenaltyArea.y + leftPenaltyArea.height ) - ( leftGoalArea.y + leftGoalArea.height ) ) * 0.5f;
            leftGoalLimitDribbleArea.Set( leftGoalArea.x, leftGoalArea.y - heightMinusPenaltyToGoalArea, leftGoalArea.width + widthMinusPenaltyToGoalArea,
                    leftGoalArea.height + ( heightMinusPenaltyToGoalArea * 2.0f )
                );
            rightGoalLimitDribbleArea.Set( rightGoalArea.x - widthMinusPenaltyToGoalArea, rightGoalArea.y - heightMinusPenaltyToGoalArea, rightGoalArea.width + widthMinusPenaltyToGoalArea,
                    rightGoalArea.height + ( heightMinusPenaltyToGoalArea * 2.0f )
                );
        }

        // The cross zones are the strips beside the penalty areas, reaching one unit past the
        // field edges, and they are computed in every mode. With the minimap values, each is 105
        // wide and 92 high. The zones for attacking right span x 245 to 350 with z -218 to -126 or
        // 126 to 218, and the zones for attacking left mirror them at x -350 to -245.
        leftCrossZone_RightAttack.Set( fieldHalfSizeX.v - rightPenaltyArea.width - 1.0f, -fieldHalfSizeZ.v - 1.0f, rightPenaltyArea.width + 2.0f, fieldHalfSizeZ.v - ( rightPenaltyArea.height / 2.0f ) + 2.0f );
        rightCrossZone_RightAttack.Set( fieldHalfSizeX.v - rightPenaltyArea.width - 1.0f, ( rightPenaltyArea.height/2.0f ) - 1.0f, leftCrossZone_RightAttack.width, leftCrossZone_RightAttack.height );
        leftCrossZone_LeftAttack.Set( -fieldHalfSizeX.v - 1.0f, ( leftPenaltyArea.height / 2.0f ) - 1.0f, leftCrossZone_RightAttack.width, leftCrossZone_RightAttack.height );
        rightCrossZone_LeftAttack.Set( -fieldHalfSizeX.v - 1.0f, -fieldHalfSizeZ.v - 1.0f, leftCrossZone_RightAttack.width, leftCrossZone_RightAttack.height );
    }

    /// <summary>
    /// SetPlayerInfos keeps references to the given arrays and reads the Player component from each
    /// of the first 11 objects. Each array needs at least 11 entries that carry a Player, and
    /// ballObj needs a Ball component.
    /// </summary>
    public void SetPlayerInfos( GameObject[] _playersObj, GameObject[] _enemiesObj, GameObject _ballObj, bool firstHalf )
    {
        playersObj      = _playersObj;
        enemiesObj      = _enemiesObj;
        ballObj         = _ballObj;
        bFirstHalf      = firstHalf;

        for ( int i = 0 ; i < 11 ; i++ )
        {
            player[i]   = playersObj[i].GetComponent<Player>();
            enemy[i]    = enemiesObj[i].GetComponent<Player>();
        }

        ball            = ballObj.GetComponent<Ball>();
    }
}
