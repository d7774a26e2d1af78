using UnityEngine;
using System.Collections.Generic;

public partial class Player : MonoBehaviour
{

	// 선수 정보 (built once: the fuller PlayerCloneAvatar is in Player.TypesAndTutorials.cs)
	/*public class PlayerCloneAvatar
	{
		public GameObject		miniPlayerCloneObj		= null;		// 클론 아바타 애니메이션 스프라이트 오브젝트
		public Vector3			pos						; 			// 클론 아바타 생성된 시점 공의 위치
	};*/

	public bool 						showDebug							= false;						// 디버그 정보 표시
	public bool							showDebugPlayerRadius				= false;						// 디버그
	public bool							showDebugGoalKeeperPassLine			= false;						//골키퍼일때 라인그리기
	
	private GameObject					debugParentObject					= null;
	//debug line
	private List<GameObject> debugLine = new List<GameObject>();
	
	//debug mouse down position for test potential 
	private Vector3 mouseDownWorldPosDebug;
	private Vector3 mouseDownPosDebug;
	private int		boundInputType;
	public GameManager.Formation formation = new GameManager.Formation(); 		//시작 위치와 도착위치
	public GameManager.PlayerInfo playerInfo=null;
	public GameObject[] playersObj = new GameObject[11];
	public GameObject[] enemiesObj = new GameObject[11];
	
	public Player[] player = new Player[11];
	public Player[] enemy = new Player[11];
	public GameObject ballObj;
	public Ball ball;
	public GameObject miniPlayerObj	= null;
	public AvatarComponent avatarComponent = null;		//유니폼을 다르게 표현하기 위해 사용
	
	public int avatarDir = -1;
	public float miniPlayerObjHeight = 0.0f;
	
	public tk2dAnimatedSprite lowStaminaAnimatedSprite = null;
	
	public bool ballDepthGreater = false;
	
	private float					avatarDirNoChangeTime	= 0.0f;
	public Vector3					currentAvatarDirection	= Vector3.zero;
	public float					lastChangeFaceDirectionTime = 0.0f;
	private float					minChangeFaceDirectionUpdateTime = 0.2f;
	public List<PlayerCloneAvatar>	playerCloneAvatarList	= new List<PlayerCloneAvatar>();

	public bool						keepDirectionAnimation	= false;						// 방향을 고정시킨다(사이드 라인 방향 유지 등에서 사용한다)
	
	public Vector3	prevPosition			= Vector3.zero;
	public Vector3	lastDirection			= Vector3.zero;

	public int		nMyIndex				= 0;
	public bool		bMyTeam					= false;
	public bool		bKickOffKicker			= false;
	public bool		bAttacking				= false;
	public bool		bOwnBall				= false;
	public bool		bFirstHalf				= false;
	public bool		bAttackDirectionIsLeft	= false;
	
	public bool		bFreeKicker				= false;						// 자유로운 킥커 ON 인지 확인
	public bool		bPenaltyKicker			= false;						// 패널티킥 킥커 ON 인지 확인
	public bool		bCornerKicker			= false;						// 코너킥 킥커 ON 인지 확인
	public bool		bOffSide				= false;
	public bool		bThrower				= false;						// 스로우 인 선수인지 확인
	public bool		bWallPlayer				= false;						// 수비시 벽에 서는 선수라면 false
	
	public float		freeKickUserInputTime	= 0.0f;
	public float		failCheckTime			= 0.0f;
	public Vector3 vectorForPotential = new Vector3();
	public int	intForPotential = 0;
	public bool forCheckPotential = false;
	public GameManager.PotentialTable myPotentialTable = null;
	public float		tryPotentialTime		= 0.0f;

	// 선수 움직임
	protected bool		noUpdate				= false;		// 선수만 Update 안 함. 이펙트 있으면 이펙트는 Update 함.

	public static bool	dontMyPressTackle		= false;		// 우리팀 몸통 박치기 안 함
	public static bool	dontEnemyPressTackle	= false;		// 적팀 몸통 박치기 안 함

	//액션 관련 변수 
	public Vector3	actionSrcPos			= Vector3.zero;
	public Vector3	actionDestPos			= Vector3.zero;
	private Vector3	actionMidPos			= Vector3.zero;
	
	private ACT_FSM 		actionState				= ACT_FSM.IDLE;
	public float		actionTime				= -1;
	private float		actionStartDelay		= 0.5f;
	private float		actionEndDelay			= 0.5f;

	private bool		actionReserve			= false;
	private float		actionMoveTimeReserve	= 0.0f;
	private float		actionStartDelayReserve	= 0.0f;
	private float		actionEndDelayReserve	= 0.0f;
	
	private bool		actionSetActFsmReserve	= false;
	private ACT_FSM		actionStateReserve		= ACT_FSM.IDLE;
	private Vector3		actionDestPosReserve	= Vector3.zero;
	public Vector3		actionMidPosReserve		= Vector3.zero;
	private bool		actionCheckOwnerReserve	= false;
	
	//수비관련 변수
	private static float cos65 = Mathf.Cos(65 * Mathf.Deg2Rad);
	private static float cos40 = Mathf.Cos(40 * Mathf.Deg2Rad);
	private static Quaternion plus90 = Quaternion.Euler(0, 90, 0);
	private static Quaternion minus90 = Quaternion.Euler(0, -90, 0);
	private static float cos10 = Mathf.Cos(10 * Mathf.Deg2Rad);
	private static float cos60 = Mathf.Cos(60 * Mathf.Deg2Rad);
	
	public Vector3	controlDestPos			= Vector3.zero;
	public bool		bBallDefense			= false;
	public float	bLineDefenseStartTime	= -1;
	public bool		bLineDefense			= false;
	public float	bPersonDefenseStartTime	= -1;
	public bool		bPersonDefense			= false;
	public bool		bCurrentBallDefense		= false;
	public bool		bCurrentLineDefense		= false;
	public bool		bCurrentPersonDefense	= false;
	public bool		bLineDefenseHelper		= false;

	public int			shortPassChase 			= 0;	// 처음에 하나가 내려옴
	public bool			showGradeCircle 		= true;

	private float		baseZoomValue			= 1.0f;
	public float		ownerUnbeatableTime		= -1;

	public float		potenCooltime			= -1;
	private float		prevStamina_now			= -1;
	
	// 선수 포지션 // (built once: PositionType is in Player.TypesAndTutorials.cs)
	/*public enum PositionType
	{
		GOALKEEPER,
		DEFENSE,
		MIDFIELDER,
		FORWARD,
	};*/
	public PositionType			myPositionType	= PositionType.GOALKEEPER;

	// 포텐셜
	public float					myPotentialBuffTime	= -1;
	public Dictionary<int, DebuffInfo>	myDeBuffMap			= new Dictionary<int, DebuffInfo>();

	// PressReady 애니메이션 시작을 알리는 bool 변수
	public bool			bPrevPressReady;
	public bool			bPressReady;
	public bool			bTryCheckTackle;
	
	// 35.황금 공 상자 패시브 효과로 볼을 받지 않고 패스통과 하는 경우 볼 그 자리에 유지한다. 이때 사용할 변수.
	public bool			bTryInterruptTackle;
	
	public bool			bHeaderEnable;
	public bool			bVolleyShooterEnable;
	
	// 20150420
	public float		showValidShootMotionTime;

	public float		blindTime				= -1;

	// 공 소유자 추격 능력 (홀드시간)
	public float		chaseBallOwnerRemainTime		= -1;
	public float		chaseBallOwnerRemainTimeClearTime		= -1;
	
	public int[]				passToPlayerCount			= new int[11];
	public int[]				passToPlayerSuccessCount	= new int[11];

	public ACT_FSM				actFSM					= ACT_FSM.IDLE;				// 액션 애니메이션 표현을 위해 사용
	public ACT_FSM				oldActFSM_forStamina;
	public float				actFSMTime;
	public SS_ACT_FSM			ssActFSM				= SS_ACT_FSM.SS_IDLE;		// column sprite 애니메이션 표현을 위해 사용
	public ACT_FSM				replayActFSM			= ACT_FSM.IDLE;				// 리플레이시 슬로우에 재사용된다.
	public int					replayPotentialIndex;

	public MiniMapPlay.TeamShareData	teamShareDataInfo;
	public float				pressReactionTextTime;
	public float				pressReactionTextNextTime;
	
	/// <summary>
	/// Turning updates off also stops any press sound that is still playing, so it does not loop
	/// while the player is frozen; the sound manager is skipped if it has already been torn down.
	/// </summary>
	public void SetNoUpdate(bool bSet)
	{
		noUpdate = bSet;
		
		if(noUpdate)
		{
			if(pressSoundIndex > 0)
			{
				if(!SoundManager.destroyThis)
				{
					SoundManager.Instance.StopSoundByUniqId(pressSoundIndex);
				}
				pressSoundIndex	= 0;
			}			
		}
	}
	
	public bool IsNoUpdate()
	{
		return noUpdate;
	}
	
	public int actfsm
	{
		get
		{
			return (int)actFSM;
		}
	}
	
	public void SetAct(ACT_FSM act)
	{
		actFSM = act;
	}
	
	public ACT_FSM GetAct()
	{
		return actFSM;
	}
	
	public void SetAct_SS(SS_ACT_FSM act)
	{
		ssActFSM = act;
	}
	
	public SS_ACT_FSM GetAct_SS()
	{
		return ssActFSM;
	}
	
	/// <summary>
	/// All per-side statistics are reset here; index 0 is the user's side and index 1 is the other,
	/// as chosen by GetRecordIndex.
	/// </summary>
	public virtual void Awake()
	{
		SetAct(ACT_FSM.IDLE);
		SetAct_SS(SS_ACT_FSM.SS_IDLE);
		
		bKickOffKicker			= false;
		bOwnBall				= false;
		// The match always starts in the first half, whatever the field initializer says.
		bFirstHalf				= true;
		bFreeKicker				= false;
		bPenaltyKicker			= false;
		bCornerKicker			= false;
		bOffSide				= false;
		bThrower				= false;

		avatarDir				= -1;

		recordMaxOwnBallTime	= 0;
		recordBallPossessionTime= 0;
		
		for(int i=0; i<2; ++i)
		{
			recordGoalInCount[i]					= 0;
			recordHeadingGoalInCount[i]				= 0;
			recordDivingHeadingGoalInCount[i]		= 0;
			recordAssistCount[i]					= 0;
			recordPassSuccessCount[i]				= 0;
			recordPassFailCount[i]					= 0;
			recordDefenseCount[i]					= 0;
			recordShortPassSuccessCount[i]			= 0;
			recordLongPassSuccessCount[i]			= 0;
			recordThroughPassSuccessCount[i]		= 0;
			recordCrossPassSuccessCount[i]			= 0;
			recordSavingSuccessCount[i]				= 0;
			recordTackleSuccessCount[i]				= 0;
			recordPressSuccessCount[i]				= 0;
			recordPassCutSuccessCount[i]			= 0;
			recordCompeteSuccessCount[i]			= 0;
			recordPressBreakThroughSuccessCount[i]	= 0;
			recordTackleBreakThroughSuccessCount[i]	= 0;
			recordShortPassTryCount[i]				= 0;
			recordLongPassTryCount[i]				= 0;
			recordThroughPassTryCount[i]			= 0;
			recordCrossPassTryCount[i]				= 0;
			recordSavingTryCount[i]					= 0;
			recordTackleTryCount[i]					= 0;
			recordPressTryCount[i]					= 0;
			recordPassCutTryCount[i]				= 0;
			recordCompeteTryCount[i]				= 0;
			recordPressBreakThroughTryCount[i]		= 0;
			recordTackleBreakThroughTryCount[i]		= 0;
			recordHeadingCount[i]					= 0;
			recordShootCount[i]						= 0;
			recordInvalidShootCount[i]				= 0;
			recordDribbleTime[i]					= 0;
			recordFoulCount[i]						= 0;				// 20151209
			recordUseActivePotentialCount[i]		= 0;				// 신규 업적 (포텐셜)
			recordOwnGoalCount[i]					= 0;				// 신규 업적 (자책골)
		}

		for(int i=0; i<11; ++i)
		{
			passToPlayerCount[i]					= 0;
			passToPlayerSuccessCount[i]				= 0;
		}
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// 애니메이션 클립에 3D Effect 추가
	public GameObject	pressActionEffect					= null;
	public ParticleSystem pressActionEffectParticleSystemComp	= null;
	
	// 포텐셜 이펙트
	private GameObject	potentialNameEffectParentObj	= null;
	private GameObject	potentialNameEffectObj			= null;
	private PotentialName potentialNameScript			= null;
	private bool		isPotentialNameText				= false;		// Text 검증시 사용
	private float		potentialNameOffsetX			= 0.0f;
	private float		potentialNameOffsetY			= 0.0f;
	private int			potentialNameOffsetType			= 0;			// 0 : Upper Player Head, 1 : Lower Player Foot
	
	private GameObject	playerTextObj					= null;
	private GameObject	playerTextBgObj					= null;
	private UILabel		playerTextLabel					= null;
	private float		playerTextOffsetX				= 0.0f;
	private float		playerTextOffsetY				= 0.0f;
	
	private GameObject	potentialActiveEffectObj		= null;
	
	// 선수 프로필
	public UILabel		playerNameLabel					= null;
	
	// Man Marking Enemy Track
	private Player		myManMarkPlayer					= null;
	
	public Vector3		moveDestXZ;
	private GameObject	LuckyMark;
	private bool		bLuckyBoy;
	
	// 선수별 공유 데이터
	// 황금 포션
	public MaskBase		specialMask						= null;
	
	public uint			specialState					= 0;
	public float		specialStateTime				= -1;
	public List<SpecialBasePlayer> specialPlayer		= new List<SpecialBasePlayer>();

	// 드리블 잡기
	public float		dribbleStartTime				= 0.0f;					// 드리블 시작시 저장 드리블 초인지, 드리블 중인지 확인도 겸함
	public bool			dribbleIgnoreDefender			= false;				// 드리블시 공소유 선수보다 앞에 이미 있는 상대 선수 무시여부
	
	// 날개 아이템 전용
	public float		ballOwnerPassShootCycleTime		= 0.0f;					// 공 소유시 10초마다 점멸. 패스마다 카운트 다운 3회 완료되면 다시 10초로 올라감		

	// 배틀모드 타임라인 키 세기 카운터
	public int			battleModeTimeLineComboCount	= 0;
	
	private bool		goToOilGoldBoxPrevState;
	private bool		goToOilGoldBoxNowState;
	private GameObject	oilGoldBoxEffect;
	
	public bool			multiGameFlip;
	public bool			multiShowCloneAvatar;
	public bool			multiCloneAvatarFlipX;
	public bool			multiShowPressEffect;
	public string		multiGameAvatarAnim				= string.Empty;
	public Vector3		multiGameMiniObjPos				= Vector3.zero;
	public Vector3		multiCloneAvatarPos				= Vector3.zero;
	public float		multiCloneAlpha					= 1.0f;
	public string		multiCloneAvatarAnim			= string.Empty;
	
	// 크로스 패스 받을 우리팀 타겟		20160313
	public int			crosspassTargetIndex			= -1;
	public int			dribbleBaseMyPosType			= 1;					// 드리블 전용 포지션 타입으로 1 Goal, 2 Per 단 하나 포포 아님
	public int			dribbleFinalDestPoint1			= -1;					// 통합된 드리블형 패스 타겟
	public int			dribbleFinalDestPoint2			= -1;					// 통합된 드리블형 패스 타겟
	public float		dribbleDetectRange				= 1.0f;
	
	// Free Buff Play Effect
	private PlayerBalloonSpeech playerBalloonSpeech		= null;
	private float		callPlayDefenderDribbleTime		=0.0f;				// bOwnBall신경무시
	private float		callPlayDefenderWarningTime			= 0.0f;				// bOwnBall신경무시
	
	private int			pressSoundIndex					= 0;
	
	// 기록 관련
	private float		ownBallTime						= 0.0f;				// 점유율 계산시 사용, 차는 구간 없이 일정 이상 소유해야함
	public float		recordMaxOwnBallTime			= 0.0f;				// 최대 볼 점유 시간
	public float		recordBallPossessionTime		= 0.0f;				// 볼 점유 시간
	public bool			recordVictory					= false;			// 승리여부
	public int			recordHattrick					= 0;				// 해트트릭 횟수
	public int			recordCleanSheet				= 0;				// 무실점 여부, 연속 무실점 달성도 확인
	public int			recordPointsDifference			= 0;				// 최대 득실차
	//
	public int[]		recordGoalInCount				= new int[2];			// 골, 인
	public int[]		recordHeadingGoalInCount		= new int[2];			// 헤딩 득점, 인
	public int			recordHeadingGoal				= 0;					// 다이빙 헤딩 득점
	public int[]		recordDivingHeadingGoalInCount	= new int[2];			// 다이빙 헤딩 득점, 인
	public int[]		recordAssistCount				= new int[2];			// 도움
	//
	public int[]		recordPassSuccessCount			= new int[2];			// 패스 성공
	public int[]		recordPassFailCount				= new int[2];			// 패스 실패
	public int			recordTackle					= 0;					// 우리팀 태클 갯수
	public int			recordPress						= 0;					// 우리팀 프레스 갯수
	public int			recordGoal						= 0;					// 우리팀 골 카운트
	public int			recordPass;
	public int			recordBreakthrough;
	public int			recordPenaltyAreaGoal;
	public int[]		recordDefenseCount				= new int[2];			// 방어
	//
	public int[]		recordShortPassSuccessCount		= new int[2];			// 짧은 패스 성공
	public int[]		recordLongPassSuccessCount		= new int[2];			// 긴 패스 성공
	public int[]		recordThroughPassSuccessCount	= new int[2];			// 스루 패스 성공
	public int[]		recordCrossPassSuccessCount		= new int[2];			// 크로스 패스 성공
	public int[]		recordSavingSuccessCount		= new int[2];			// 선방: 골키퍼의 수비에 의한 공 소유시 우리 공격이 아니라면(수비 지역에서) 발생
	public int[]		recordTackleSuccessCount		= new int[2];			// 태클 성공
	public int[]		recordPressSuccessCount			= new int[2];			// 프레스 성공
	public int[]		recordPassCutSuccessCount		= new int[2];			// 패스 차단 성공
	public int[]		recordCompeteSuccessCount		= new int[2];			// 볼 경합 성공
	public int[]		recordPassCutTryCount			= new int[2];			// 패스 차단 시도
	public int[]		recordCompeteTryCount			= new int[2];			// 볼 경합 시도
	public int[]		recordPressBreakThroughTryCount	= new int[2];			// 프레스 돌파 시도
	public int[]		recordTackleBreakThroughTryCount= new int[2];			// 태클 돌파 시도
	//
	public int[]		recordTackleBreakThroughSuccessCount	= new int[2];	// 태클 돌파 성공
	public int[]		recordPressBreakThroughSuccessCount		= new int[2];	// 프레스 돌파 성공
	//
	public int[]		recordHeadingCount				= new int[2];			// 헤딩 슈팅 횟수
	public int[]		recordShootCount				= new int[2];			// 우리팀 슈팅 횟수
	public int[]		recordInvalidShootCount			= new int[2];			// 슛팅 횟수
	public float[]		recordDribbleTime				= new float[2];			// 우리팀 드리블 총 시간 계산용
	
	//
	public int[]		recordShortPassTryCount			= new int[2];			// 짧은 패스 시도
	public int[]		recordLongPassTryCount			= new int[2];			// 긴 패스 시도
	public int[]		recordThroughPassTryCount		= new int[2];			// 스루 패스 시도
	public int[]		recordCrossPassTryCount			= new int[2];			// 크로스 패스 시도
	public int[]		recordSavingTryCount			= new int[2];			// 궁극의 수비: 수비 할 수 있는 모든 상황 발생시 증가, 골키퍼만 나옴
	public int[]		recordTackleTryCount			= new int[2];			// 태클 시도
	public int[]		recordPressTryCount				= new int[2];			// 프레스 시도

	public int[]		recordFoulCount					= new int[2];			// 20151209
	
	public int[]		recordUseActivePotentialCount	= new int[2];			// 신규 업적
	public int[]		recordOwnGoalCount				= new int[2];			// 신규 업적

	// Guide Line
	private List<Vector3>		guideLineList			= new List<Vector3>();
	private int					currentGuideLineIndex	= -1;
	
	private MiniFriendIcon		friendIcon;
	public bool					bNoFaceUniformDir;
	
	/// <summary>
	/// This releases every object the player spawned outside its own hierarchy, because those
	/// objects are not destroyed along with it.
	/// </summary>
	public void OnDestroy()
	{
		if(pressSoundIndex > 0)
		{
			if(!SoundManager.destroyThis)
			{
				SoundManager.Instance.StopSoundByUniqId(pressSoundIndex);
			}				
			pressSoundIndex	= 0;
		}

		// Special player helpers and the mask get their own teardown before the shared objects are
		// destroyed.
		for (int i = 0; i < specialPlayer.Count; ++i)
		{
			specialPlayer[i].Destructor();
		}

		if(specialMask != null)
			specialMask.Destructor();

		if(miniPlayerObj != null)
		{
			Destroy(miniPlayerObj);
			miniPlayerObj	= null;
		}

		if(debugParentObject != null)
		{
			Destroy(debugParentObject);
			debugParentObject	= null;
		}
		
		for(int i = 0; i < playerCloneAvatarList.Count; ++i)
		{
			PlayerCloneAvatar cloneAvatar = playerCloneAvatarList[i];
			if(cloneAvatar.miniPlayerCloneObj != null)
			{
				Destroy(cloneAvatar.miniPlayerCloneObj);
				cloneAvatar.miniPlayerCloneObj = null;
			}
		}
		playerCloneAvatarList.Clear();
		
		
		if(potentialNameEffectParentObj != null)
		{
			Destroy(potentialNameEffectParentObj);
			potentialNameEffectParentObj	= null;
		}
		
		if(playerTextObj != null)
		{
			Destroy(playerTextObj);
			playerTextObj					= null;
		}
		
		if(LuckyMark != null)
		{
			Destroy(LuckyMark);
			LuckyMark						= null;
		}
		
		if(playerNameLabel != null)
		{
			Destroy(playerNameLabel.gameObject);
			playerNameLabel					= null;
		}

		if(lowStaminaAnimatedSprite != null)
		{
			Destroy(lowStaminaAnimatedSprite.gameObject);
			lowStaminaAnimatedSprite			= null;
		}
		
		if(pressActionEffect != null)
		{
			Destroy(pressActionEffect);
			pressActionEffect					= null;
		}
	}
	
	/// <summary>
	/// This runs every frame even when noUpdate is set, keeping timers, effects and labels current.
	/// </summary>
	public void MustUpdate()
	{
		UpdatePotenCooltime();									// 선수들 포텐셜 쿨타임 갱신
		UpdatePotentialBuffTime();								// 포텐셜 지속시간 갱신
		UpdateActionTime();
		UpdateStamina();
		UpdatePressEffect();
		UpdateBlindTime();
		UpdatePotentialNameEffect();							// 포텐셜 정보 Effect 갱신
		UpdatePlayerTextEffect();								// Player 머리 위에 Text 띄우는 Effect Update
		UpdatePlayerNameLabel();
		UpdateFriendIcon();
		
		// 포텐셜 사용 가능할 때 이펙트 갱신
		CheckPotential();

		// 가이드 라인
		if( ball.owner != this ) ResetGuideLine();
		
		if(showValidShootMotionTime != 0.0f)
		{
			// A positive value means the effect is armed but not yet shown; it is revealed 0.12 s
			// after the stored start time, and the sign is then flipped so this branch runs only
			// once per shot.
			if(showValidShootMotionTime > 0.0f && showValidShootMotionTime + 0.12f < MTime.time)
			{
				showValidShootMotionTime	= -showValidShootMotionTime;
				
				Vector3 dir = ball.destXZ - ball.shootStartPos;
				dir.y	= 0.0f;
				
				float xAxis = Vector3.Dot(dir.normalized, Vector3.right);			//update effect direction.
				// Shots toward the left are mirrored with a 180 degree turn about Y so the effect
				// sprite is never drawn upside down; the Z angle is measured from that mirrored
				// frame.
				if(xAxis > 0)
				{
					GameManager.Instance.zoomCameraController.playerValidShooteffectobj.transform.localRotation	= Quaternion.Euler(0, 0, Mathf.Atan2(dir.z, dir.x) * 180.0f / Mathf.PI);
				}
				else
				{
					GameManager.Instance.zoomCameraController.playerValidShooteffectobj.transform.localRotation	= Quaternion.Euler(0, 180, 180 - Mathf.Atan2(dir.z, dir.x) * 180.0f / Mathf.PI);
				}
				GameManager.Instance.zoomCameraController.playerValidShooteffectobj.transform.localPosition		= ball.GetMiniBallObjPos(false);
				GameManager.Instance.zoomCameraController.playerValidShooteffectobj.SetActive(true);
			}
			else if(Mathf.Abs(showValidShootMotionTime) + 1.0f < MTime.time)
			{
				showValidShootMotionTime		= 0.0f;
				GameManager.Instance.zoomCameraController.playerValidShooteffectobj.SetActive(false);
			}
		}

		// The argument is current stamina over half of maximum, so it falls below 1 once stamina
		// drops under 50%; for example 30 of 100 gives 0.6.
		ShowLowStaminaEffect(playerInfo.stamina_now / (playerInfo.stamina_max * 0.5f));

		FormulaValue fv = GameManager.Instance.fm;
		if( ball.owner == this)
		{
			// The pass modifier of the shared team data is cleared once the ball has been held
			// longer than the formula limit.
			if( teamShareDataInfo.ballOwnTime + fv._101901.v < MTime.time)
			{
				teamShareDataInfo.subPassValue = 0.0f;
			}
		}

		if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
		{
			if (ball.owner == this && actFSM == ACT_FSM.DRIBBLE)
			{
				PotentialGaugeData.Instance.AddDribbleTime(MTime.deltaTime);
			}
		}

		UpdateSpecialPlayer();

		// ball possession
		if (bOwnBall)
		{
			if (!bKickOffKicker && !bFreeKicker && !bCornerKicker && !bThrower && !bPenaltyKicker)
			{
				// Time is scaled by the match time factor so records follow game time rather than
				// real time.
				float deltaTime = MTime.deltaTime * MiniMapPlay.time_variable.v;
				ownBallTime					+= deltaTime;
				recordMaxOwnBallTime		= Mathf.Max(recordMaxOwnBallTime, ownBallTime);
				recordBallPossessionTime	+= deltaTime;
			}
		}
		else
		{
			ownBallTime = 0.0f;
		}

		if (bOwnBall && !bPenaltyKicker)
		{
			// The last-update stamp limits the penalty-box time to one increment per time value,
			// even when several players of the same side run this update in the same frame.
			if (teamShareDataInfo.inEnemyPenaltyBoxTimeLastUpdateTime < MTime.time && InEnemyPenaltyArea())
			{
				teamShareDataInfo.inEnemyPenaltyBoxTimeLastUpdateTime = MTime.time;
				teamShareDataInfo.inEnemyPenaltyBoxTime += MTime.deltaTime * MiniMapPlay.time_variable.v;
			}
		}

		// This applies only to an AI defender holding the ball, and is throttled by
		// callPlayDefenderWarningTime.
		if ((!ZoomCameraController.IsUserControllMode() && bOwnBall && myPositionType == PositionType.DEFENSE) &&	// AI unit
			callPlayDefenderWarningTime + 1.2f < MTime.time)
		{
			bool isInOwnHalf = true;
			// The test uses a quarter-field line rather than the halfway line: with half-width 50,
			// a defender attacking left must be at x of 25 or more to count as deep in his own
			// end.
			if (isInOwnHalf && bAttackDirectionIsLeft)
			{
				if (transform.localPosition.x < ball.fieldHalfSizeX.v*0.5f)
					isInOwnHalf = false;
			}
			if (isInOwnHalf && !bAttackDirectionIsLeft)
			{
				if (transform.localPosition.x > -ball.fieldHalfSizeX.v*0.5f)
					isInOwnHalf = false;
			}

			if (isInOwnHalf)
			{
				Player[] playerList = null;
				if (bMyTeam)
					playerList = enemy;
				else
					playerList = player;

				// The flag is reused here; it ends true only when an opposing goalkeeper stands
				// within 10 m.
				isInOwnHalf = false;
				float detectDistance = 10.0f * Ball.oneMeter.v;
				// The distance is squared so it can be compared with sqrMagnitude without a square
				// root.
				detectDistance *= detectDistance;

				// This loop assumes all 11 slots in the opposing array are filled; an empty slot
				// would throw.
				for (int i = 0; i < 11; ++i)
				{
					if (playerList[i].myPositionType != PositionType.GOALKEEPER) continue;
					if ((transform.localPosition - playerList[i].transform.localPosition).sqrMagnitude < detectDistance)
					{
						isInOwnHalf = true;
						break;
					}
				}
			}

			if (isInOwnHalf)
			{
				// The next check is pushed to now plus 1.2, and the condition above adds another
				// 1.2, so callouts are at least 2.4 s apart, and only half of those attempts
				// produce one.
				callPlayDefenderWarningTime = MTime.time + 1.2f;
				if (UnityEngine.Random.Range(0, 100) < 50)
				{
					Player target = GetNearPlayer(transform.localPosition, true);
					if (target != null)
					{
						int r = UnityEngine.Random.Range(0, 3);
						switch (r)
						{
						case 0:
							target.PlayPotentialNameEffect(2,	GameManager.Instance.GetLocalizationSystemTxt(2405));
							break;
						case 1:
							target.PlayPotentialNameEffect(2,	GameManager.Instance.GetLocalizationSystemTxt(2410));
							break;
						case 2:
							target.PlayPotentialNameEffect(2,	GameManager.Instance.GetLocalizationSystemTxt(2411));
							break;
						}
					}
				}
			}
		}

		if(bAttacking)
			myManMarkPlayer = null;

		// The oil gold box state must be set again every frame by other code; the effect is hidden
		// on the first frame after it stops being set.
		if(goToOilGoldBoxPrevState && !goToOilGoldBoxNowState)
			ShowOilGoldBoxEffect(false);
		goToOilGoldBoxPrevState		= goToOilGoldBoxNowState;
		goToOilGoldBoxNowState		= false;
	}
	
	/// <summary>
	/// Only the player at index 0 drives the shared mask, so it is updated once per team rather
	/// than once per player.
	/// </summary>
	void UpdateSpecialPlayer()
	{
		for (int i = 0; i < specialPlayer.Count; ++i)
		{
			specialPlayer[i].Update();
		}

		if (nMyIndex == 0 && specialMask != null)
		{
			specialMask.Update();
		}

		// A negative time means no timed state; once the expiry passes, all state bits are cleared
		// together.
		if (specialStateTime >= 0.0f && specialStateTime < MTime.time)
		{
			specialStateTime		= -1.0f;
			specialState			= 0;
		}
	}

	public float GetSpecialMaskCoolTimeRate()
	{
		if(specialMask != null)
			return specialMask.GetCoolTimeRate();
		// When there is no mask, a full rate is returned so callers treat the cooldown as ready.
		return 1.0f;	// 사용 없음 풀
	}

	/// <summary>
	/// Each call replaces every existing bit and restarts the timer; bits are never merged.
	/// </summary>
	public void SetSpecailState(uint setState, float setTime)
	{
		specialState		= setState;
		specialStateTime	= MTime.time + setTime;
	}

	public bool IsSpecailState(uint bitFlag)
	{
		return (specialState & bitFlag) != 0 ? true : false;
	}
	
	public bool IsWaitKickState()
	{
		if(	actFSM == ACT_FSM.KICKOFF ||
			actFSM == ACT_FSM.FREE_KICK ||
			actFSM == ACT_FSM.CORNER_KICK ||
			actFSM == ACT_FSM.PENALTY_KICK ||
			actFSM == ACT_FSM.THROW_IN)
			return true;
		return false;
	}
	
	/// <summary>
	/// In AI mode every player records into slot 1, so slot 0 fills only when the user is playing.
	/// </summary>
	public int GetRecordIndex()
	{
		if(ZoomCameraController.controllMode != ZoomCameraController.ControllMode.AI_MODE)
		{
			return (bMyTeam)?0:1;
		}
		else
			return 1;
	}
}
