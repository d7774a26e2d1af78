/*
 * Declares the shared state of the game's central Unity component: fixed limits and index bases,
 * per-match scores and statistics, currency and progress counters held in Security* wrapper types,
 * per-mode progress for leagues, cups, special stages, golden goal, supercup and world cup, friend
 * and shop working lists, and a large set of lookup tables keyed by integer or string codes. Only
 * constants, static slots and instance fields are declared, no methods, so every member of the
 * partial GameManager reads and writes this one set of fields. Most table maps store their rows as
 * object, so readers cast each row to its concrete type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;


public partial class GameManager : MonoBehaviour 
{
	/// <summary>
	/// A compile-time constant fixed at true; as a const it cannot be assigned at runtime or
	/// changed from the Inspector, so switching this behaviour means editing the literal itself.
	/// </summary>
	public const bool	releaseBuild		= true;

	/// <summary>
	/// Fixed value of 999 for whistles; as a const it is not serialized, so no scene or prefab data
	/// can override it.
	/// </summary>
	public const int	WhistleCount_Max	= 999;

	/// <summary>
	/// Constant 3. The instance field SpecialModeTicketLimit further down starts at 5, so the two
	/// are separate values and not aliases for one another.
	/// </summary>
	public const int SpecialModeTicketMax = 3;
	

	/// <summary>
	/// Static, so one version value is shared by every GameManager and keeps its value across scene
	/// loads within the same run. The int literal 17 reaches SecurityLong only through an implicit
	/// conversion on that type.
	/// </summary>
	public static SecurityLong clientVersion	= 17;

	/// <summary>
	/// Starting index values, not sizes. They ascend, 5000 then 6000 then 10001, with 1000 between
	/// the first two starts and 4001 between the gate start and the hidden-stage start.
	/// </summary>
	public const int OBSTACLE_INDEX_START		= 5000;
	public const int GATE_INDEX_START			= 6000;
	public const int HIDDENSTAGE_INDEX_START	= 10001;

	/// <summary>
	/// Static flags: Unity does not serialize static fields, so these keep whatever value was last
	/// set across scene loads and are not touched by scene or prefab data.
	/// </summary>
	public static bool destroyThis	= false;

	public static bool showOnGUI	= false;
	
	/// <summary>
	/// Plain int constants: player and item slots share the same cap of 200, while cost tops out at
	/// 220.
	/// </summary>
	public const int MaxPlayerSlot	= 200;			// 선수 최대 보유량
	public const int MaxItemSlot	= 200; 			// 아이템 최대 보유량
	public const int MaxCost		= 220;			// 코스트 최대량
	
	
	/// <summary>
	/// Two-character code prefixes. All seven strings are distinct, so comparing the first two
	/// characters of a code against them can match at most one category. Being private, they are
	/// visible only inside GameManager, including its other partial declarations.
	/// </summary>
	private const string prefixForKoreanPlayer	= "10";
	private const string prefixForForeignPlayer	= "20";	
	private const string prefixForLegendPlayer		= "25";
	private const string prefixForMask			= "21";
	private const string prefixForManager		= "30";
	private const string prefixForCollaboCharacter	= "50";
	private const string prefixForGlobalPlayer	= "11";
	
	/// <summary>
	/// Caps of 50 in-game friends and 30 pending friend requests, both compile-time constants.
	/// </summary>
	public const int MAX_INGAME_FRIENDS			= 50;
	public const int MAX_INGAME_FRIEND_REQUESTS	= 30;
	
	/// <summary>
	/// Static slot for one shared instance; it starts null, so any read that happens before an
	/// instance stores itself here sees null.
	/// </summary>
	private static GameManager _instance = null;
	
	/// <summary>
	/// Private, so Unity does not serialize it and each new component starts with the flag cleared
	/// to false.
	/// </summary>
	private bool loadedTable_StartUp;

	
	/// <summary>
	/// Kind codes 1 and 2 for collabo content; the matching state lives in the separate
	/// collaboMonster* and collaboAnimation* fields further down.
	/// </summary>
	public const int COLLABO_INDEX_MONSTER		= 1;
	public const int COLLABO_INDEX_ANIMATION	= 2;
	
	/// <summary>
	/// Private and explicitly false; because private fields are not serialized, no scene data can
	/// start it as true.
	/// </summary>
	private bool preLoadTable = false;
	
	/// <summary>
	/// 이전화면에서 불러오는 테이블
	/// </summary>
	private bool loadedTable = false;
	
	#region ConfigUI
	/// <summary>
	/// Private flag, not serialized, so it starts false on every new component.
	/// </summary>
	private bool bShowNewLuckyboy;
	
	public int myRamSize;
	
	/// <summary>
	/// Public bools are serialized by Unity, so a value saved with the scene or prefab takes
	/// precedence over the default false. Each configShow* flag is independent; no field ties them
	/// together.
	/// </summary>
	public bool bIamGuest;
	public bool configShowGuest;
	public bool configShowShop;
	public bool configShowVip;
	public bool configShowSocial;
	public bool configShowInvite;
	public bool configShowCoupon;
	public bool configShowPopup;
	public bool configShowBoast;
	public bool configShowGift;
	public bool configShowAstaDrink;
	public bool configShowTutorial;
	public bool configShowSuperCup;
	
	public bool configShowMultiGame;
	public bool configShowGroupBattle;
	public bool configShowSpecialGame;
	
	public bool configShowInviteReward;
	
	/// <summary>
	/// The sceneNoticePopup* fields together describe one notice: a target scene name, two text
	/// lines, a URL, an open type and a day count. They are separate fields, so changing one leaves
	/// the others as they were.
	/// </summary>
	public int configSocialAnswerType;
	public string sceneNoticePopupOpenSceneName;
	public string sceneNoticePopupText1;
	public string sceneNoticePopupText2;
	public string sceneNoticePopupUrl;
	public int	sceneNoticePopupOpenType;
	public int	sceneNoticePopupOpenDayCount;
	
	
	public string tempSecurityToken;
	
	#endregion ConfigUI
	
	#region miscellaneous

	/// <summary>
	/// Public bool that starts false; serialized scene data can start it as true instead.
	/// </summary>
	public bool receiveMyTeamInfo;
	
	/// <summary>
	/// HideInInspector only hides the field in the editor; Unity still serializes it, so a saved
	/// value can still replace the default.
	/// </summary>
	[HideInInspector]
	public bool registeredChattingCache;
	
	/// <summary>
	/// DateTime is a struct, so each of these holds DateTime.MinValue until assigned; any
	/// comparison made before a real time is stored sees that minimum.
	/// </summary>
	public System.DateTime myLastLoginDate;
	public System.DateTime saveServerTime;
	/// <summary>
	/// Kept beside saveServerTime as a float count of seconds. A float has about seven significant
	/// digits: at one day (86400 s) its smallest step is 2^-7, about 0.008 s, and from 2^23 s,
	/// about 97 days, the step reaches a full second.
	/// </summary>
	public float saveClientRealTimeSinceStartUp;
	
	/// <summary>
	///	< 유저 전술 적용 값 > 
	///	-2epx -> 10점
	/// -1.5%	-> 90%
	/// 
	/// </summary>
	
	public int userSettingAttack;	//유저가 적용했음 default 5
	public int userSettingDefense;	//유저가 적용했음 default 5
	public int userSettingShoot;	//유저가 적용했음 default 5
	public int userSettingPass;	//유저가 적용했음 default 5
	public int userSettingBreakthrough;//유저가 적용했음 default 5
	public int taticsType;//유저가 적용했음, userSettingAttack~userSettingBreakthrough를 유저가 정한 기본값으로 변경함
	/// <summary>
	/// Five tactics values, one for each axis named in the userSetting* fields above; the enemy
	/// side keeps its own five enemyTactics* fields, so the two teams never share storage.
	/// </summary>
	public int tacticsAttack;
	public int tacticsDefense;
	public int tacticsShoot;
	public int tacticsPass;
	public int tacticsBreakthrough;
	public int battleModeHalfTimeBuffType;				// 0이면 버프없음
	public float battleModeHalfTimeBuffValue;				// 0이면 버프없음
	
	/// <summary>
	/// Per-match totals for both sides, held as plain ints starting at 0, in contrast to the
	/// SecurityInt counters further down.
	/// </summary>
	public int inGameMyAllDefense;
	public int inGameEnemyAllDefense;
	public int inGameMyAllOffense;
	public int inGameEnemyAllOffense;

    public GameOption gameOption;                                         // 옵션창의 게임옵션.


	public FormulaValue		fm;

    /// <summary>
    /// Public bool with a false initializer; being serialized, a true stored in the scene or prefab
    /// wins over this default.
    /// </summary>
    public bool fastSimulation = false;
	
	/// <summary>
	/// References to other components; as public serialized fields they can be wired up in the
	/// Inspector, and they compare equal to null when nothing was assigned there or in code.
	/// </summary>
	public MiniMapPlay	m_MiniMapPlay;	
	
	
	public UIManager	uiManagerComp;

	public CoinPlayer	coinPlayerComp;
	public ZoomCameraController zoomCameraController;
	public BoostManager boostManager;
    public GameReplayManager gameReplayManager;

	public TopBarMenu topBarMenu;
	
    public MissionPanel missionPanel; // 미션 
	public MailBoxPanel mailBoxPanel;
	
	public BlockShopPopup	blockShopPopup;	
	public ShopScene	shopScene;
	public SingleLeagueScene	singleLeagueScene;
	public MainLobby	mainLobby;
	
	public GoldengoalGamePanel				goldengoalGamePanel;
	public GoldengoalStreakFailPopup		goldengoalStreakFailPopup;
	public GoldengoalChargePopup			goldengoalChargePopup;
	
	/// <summary>
	/// Both arrays have length MAX_TEAM_SIZE + MAX_SUBSTITUTE_SIZE, the same as myCardDeckId,
	/// cardGold, myPlayerGradePoint and enemyPlayerGradePoint, so one slot index addresses the
	/// matching entry in each. Elements start at PlayerInfo's default value.
	/// </summary>
	public PlayerInfo[] gamePlayMyTeamCardList	= new PlayerInfo[GameDefaultInfo.MAX_TEAM_SIZE + GameDefaultInfo.MAX_SUBSTITUTE_SIZE];
	public PlayerInfo[] gamePlayEnemyTeamCardList	= new PlayerInfo[GameDefaultInfo.MAX_TEAM_SIZE + GameDefaultInfo.MAX_SUBSTITUTE_SIZE];
	
	/// <summary>
	/// Default name until a real opponent is set; cupEnemyTeamName further down starts with the
	/// same text but is a separate field.
	/// </summary>
	public string 	enemyTeamName			= "CPU Team";
	public string	enemyKakaoId;
	public string	enemyKakaoProfileImageURL;
	public bool 	enemyIsFacebookUser;		//상대가 페이스북 유저 이면 트루
	public int 		enemyRepresentPlayerCode;
	
	/// <summary>
	/// Opponent settings mirroring the local tactics fields one to one: a mask display flag
	/// followed by five tactics values.
	/// </summary>
	public bool		enemyMaskShowOption;
	public int 		enemyTacticsAttack;
	public int 		enemyTacticsDefense;
	public int 		enemyTacticsShoot;
	public int 		enemyTacticsPass;
	public int 		enemyTacticsBreakthrough;
	
	/// <summary>
	/// Opponent identifiers: a rank, two team indexes and a long PC id, all zero until set.
	/// </summary>
	public int		enemyTeamRank;
	public int		enemyTeamDummyTeamIndex;
	public int		singleLeagueEnemyTeamIndex;
	public long		enemyTeamPcId;
	
	/// <summary>
	/// Single bool for attack direction; false reads as the other side, so there is no separate
	/// field for the enemy's direction.
	/// </summary>
	public bool	bMyTeamAttackDirectionIsLeft;
	
	public string myTeamName;
	public bool gamePlay;
	
	public  int 	myLuckyBoyIndex;
	public System.DateTime	myCreateAccoutDate;
	public System.DateTime	myCreateTeamDate;
	
	
	
	/// <summary>
	/// Float seconds stamp, starting at 0.
	/// </summary>
	public float lastSendReChargeWhistleTime;
	
	
	/// <summary>
	/// Ball points and supercup tokens use the same shape: a public date of the last creation, a
	/// private float time of the last try, and a private wait flag starting false. The private
	/// members are not serialized, so a new component starts with no request pending.
	/// </summary>
	public System.DateTime myLastCreateBallPointDate;
	private float lastTryCreateBallTime;
	private bool waitCreateBallPoint = false;
	
	public System.DateTime myLastCreateSupercupTokenDate;
	private float lastTryCreateSupercupTokenTime;
	private bool waitCreateSupercupToken	= false;
	
	/// <summary>
	/// Six zero-filled slots each, indexed 0 to 5; reading or writing index 6 or above throws
	/// IndexOutOfRangeException.
	/// </summary>
	public int[] myTeamUseBoostItemInGame = { 0, 0, 0, 0, 0, 0 };
	public int[] myTeamUseRandomItemInGame = { 0, 0, 0, 0, 0, 0 };

	// 대전모드 사용 부스터 0화상 1냉동 2황금볼 3테이저 4너클 5플라이
	
	// 배틀리그
	public int[] battleModeInGameBoostItemCode	= new int[] { 0, 0, 0, 0, 0, 0 };
	/// <summary>
	/// Paired by index with battleModeInGameBoostItemCode: both hold six entries, so the code at
	/// slot i and its use count sit at the same position.
	/// </summary>
	public int[] battleModeInGameBoostItemUseCount = { 0, 0, 0, 0, 0, 0 };
	
	/// <summary>
	/// Public bool defaulting to false, serialized like the other public flags.
	/// </summary>
	public bool bMainlobby_AutoOpenGameModePanel = false;
	
	/// <summary>
	/// Integer-to-integer map; Add on a key that is already present throws ArgumentException,
	/// whereas assignment through the indexer overwrites the old value.
	/// </summary>
	public Dictionary<int,int>	potentailShootGoalInMap	= new Dictionary<int,int>();
	public List<MyTeamGoalInInfo>	myTeamGoalInInfoList	= new List<MyTeamGoalInInfo>();
	/// <summary>
	/// Starts as true, not false, before any score is recorded.
	/// </summary>
	public bool enemyLeadScore			= true;
	/// <summary>
	/// Starts at 50.0f rather than 0.
	/// </summary>
	public float myBallPossesion		= 50.0f;
	
	public System.DateTime myTodayInviteFriendDate;
	/// <summary>
	/// SecurityInt built from the literal 0 through the wrapper's implicit conversion from int.
	/// </summary>
	public SecurityInt myInvitePointCount = 0;
	
	
	/// <summary>
	/// Season state for the single league; the current round starts at 1 while rank and year start
	/// at 0.
	/// </summary>
	public bool bSingleLeagueFinalized	= false;
	
	public int mySingleLeagueRank	= 0;
	public int mySingleLeagueRound	= 1;
	public bool mySingleLeagueReSeasonPlay;
	public bool bSingleLeagueBestPlayer_Requestable;
	
	/// <summary>
	/// A constant expression: 0xffff ^ 0x01 clears only the lowest of sixteen set bits, so the
	/// field starts at 65535 XOR 1 = 65534 (0xFFFE).
	/// </summary>
	public int mySingleLeagueGrade	= 0xffff ^ 0x01;
	public int mySingleLeagueYear	= 0;
	/// <summary>
	/// The myPrevious* fields mirror round, grade and year from the current-season fields above,
	/// all starting at 0.
	/// </summary>
	public int myPreviousSingleLeagueRound	= 0;
	public int myPreviousSingleLeagueGrade	= 0;
	public int myPreviousSingleLeagueYear	= 0;


	/// <summary>
	/// Win, lose, draw and win-point tallies for the single league, all starting at 0.
	/// </summary>
	public int mySingleLeagueWin		= 0;
	public int mySingleLeagueLose		= 0;
	public int mySingleLeagueDraw		= 0;
	public int mySingleLeagueWinPoint	= 0;
	
	public int singleLeagueResetCount	= 0;
	
	public bool worldcupmode_event_for_Chuseok = false;
	
	/// <summary>
	/// Declared without a size; the length comes from whatever array is later stored here.
	/// </summary>
	public int[] mySingleLeagueRandomItem;
	public int[] singleLeagueBoostItemCodeList;
	public int singleLeagueRandomBoostItemPrice;
	public bool bRepurchase;
	
	
	/// <summary>
	/// Created empty by its initializer.
	/// </summary>
	public List<FriendGift>	friendGiftList	= new List<FriendGift>();
	
	
	public bool remainItemZeroGamePlay	= false;
	
	
	/// <summary>
	/// Group battle league standing: rank, previous rank, grade, results and goal totals, plus a
	/// next date and a last reward date.
	/// </summary>
	public System.DateTime myGroupBattleLeagueNextDate;
	public int myGroupBattleLeaguePreRank;
	public int myGroupBattleLeagueRank;
	public int myGroupBattleLeagueGrade;
	public int myGroupBattleLeagueWin;			// 7 Win
	public int myGroupBattleLeagueLose;			// 7 Lose
	public int myGroupBattleLeagueDraw;			// 7 Draw
	public int myGroupBattleLeagueWinPoint;		// 2 PTS
	public int myGroupBattleLeagueTotalGoalInCount;
	public int myGroupBattleLeagueTotalLoseGoalInCount;
	public int myGroupBattleLeagueTotalGameCount;
	
	/// <summary>
	/// Continue-win count plus a reward item code and count; the friend league block below has no
	/// matching fields.
	/// </summary>
	public int myGroupBattleLeagueContinueWinCount;
	
	public int myGroupBattleContinueRewardItemCode;
	public int myGroupBattleContinueRewardItemCount;
	
	public System.DateTime myGroupBattleLeagueLastRewardDate;

	/// <summary>
	/// Arrays with no fixed size; their length follows whatever array is assigned.
	/// </summary>
	public int[] myBattleLeagueRandomItem;
	public int[] battleLeagueBoostItemCodeList;
	public int battleLeagueRandomBoostItemPrice;
	
	/// <summary>
	/// Mirrors the myGroupBattleLeague* block field for field, except that it has no grade,
	/// continue-win count or continue reward item fields; the two leagues keep separate counters.
	/// </summary>
	public System.DateTime myFriendBattleLeagueNextDate;
	public int myFriendBattleLeaguePreRank;
	public int myFriendBattleLeagueRank;
	public int myFriendBattleLeagueWin;			// 7 Win
	public int myFriendBattleLeagueLose;			// 7 Lose
	public int myFriendBattleLeagueDraw;			// 7 Draw
	public int myFriendBattleLeagueWinPoint;		// 2 PTS
	public int myFriendBattleLeagueTotalGoalInCount;
	public int myFriendBattleLeagueTotalLoseGoalInCount;
	public int myFriendBattleLeagueTotalGameCount;
	public System.DateTime myFriendBattleLeagueLastRewardDate;
	
	
	/// <summary>
	/// Mini game state: a played flag and current and previous ranks.
	/// </summary>
	public bool myMiniGamePlayed;
	public int myMiniGameRank;
	public int myMiniGameExRank;
	
	public int[] myMiniGameRandomItem;
	public int[] miniGameLeagueBoostItemCodeList;
	public int miniGameLeagueRandomBoostItemPrice;
	
	public int[] myWorldcupRandomItem;
	
	/// <summary>
	/// Long ids, one per team slot, sized like the other per-slot arrays so the same slot index
	/// lines up across them.
	/// </summary>
	public long[] myCardDeckId	= new long[GameDefaultInfo.MAX_TEAM_SIZE + GameDefaultInfo.MAX_SUBSTITUTE_SIZE];
	/// <summary>
	/// Gold per slot, indexed like myCardDeckId.
	/// </summary>
	public int[] cardGold	= new int[GameDefaultInfo.MAX_TEAM_SIZE + GameDefaultInfo.MAX_SUBSTITUTE_SIZE];
	public float[] myPlayerGradePoint = new float[GameDefaultInfo.MAX_TEAM_SIZE + GameDefaultInfo.MAX_SUBSTITUTE_SIZE];
	public float[] enemyPlayerGradePoint = new float[GameDefaultInfo.MAX_TEAM_SIZE + GameDefaultInfo.MAX_SUBSTITUTE_SIZE];
	
	/// <summary>
	/// Parallel arrays of length 3: entry i of rewardItemCode pairs with entry i of
	/// rewardItemCount.
	/// </summary>
	public int[]	rewardItemCode	= new int[3];
	public int[]	rewardItemCount	= new int[3];
	/// <summary>
	/// Reward amounts held as long rather than int.
	/// </summary>
	public long		rewardGameGold;
	public long		rewardFieldGold;
	public long		rewardMissionGold;
	public int		rewardItemSendMailCount;
	
	/// <summary>
	/// Three attack path timings per side, left, middle and right, stored as separate floats for
	/// each team.
	/// </summary>
	public float	myLeftAttackPathTime;
	public float	myMiddleAttackPathTime;
	public float	myRightAttackPathTime;
	
	public float	enemyLeftAttackPathTime;
	public float	enemyMiddleAttackPathTime;
	public float	enemyRightAttackPathTime;
	
	public bool	homeGame;
	
	/// <summary>
	/// Refresh date, request time and a wait flag for player card condition; the flag starts false.
	/// </summary>
	public System.DateTime playerCardConditionRefreshDate;
	public float playerCardConditionRefreshRequestTime;
	public bool waitResponsePlayerCardConditionRefresh;
	
	public System.DateTime lastGroupBattleTeamPowerRefreshDate;
	public System.DateTime lastFriendTeamPowerRefreshDate;
	
	
	//
	// 출석체크
	//
	public bool firstSendAttendanceCheck;		//데이터 처음 받아서 설정
	/// <summary>
	/// Set false by its initializer so no attendance response is awaited at startup.
	/// </summary>
	public bool receiveAttendanceReward;		//WebResponse_SetAttendance에서 설정
	public bool checkShowTodayPlayerPack;
	public bool waitAttendanceResponse = false;
	/// <summary>
	/// Week and day values for attendance, both 0 until set.
	/// </summary>
	public int attendanceWeek;
	public int attendanceDay;
	
	/// <summary>
	/// The new-user and comeback groups share one shape, a reward flag, a day number and a checked
	/// flag; showNewAddedAttendance exists only on the new-user side.
	/// </summary>
	public bool newUserAddedAttendanceReward;
	public int	newUserAddedAttendanceDay;
	public bool	checkedNewUserAddedAttendanceReward;
	public bool	showNewAddedAttendance;
	public bool comebackAddedAttendanceReward;
	public int	comebackAddedAttendanceDay;
	public bool	checkedComebackAddedAttendanceReward;

	/// <summary>
	/// Lucky box state: last time, open and reset counts, their two maxima, and an item index and
	/// count.
	/// </summary>
	public System.DateTime luckyBox_lastTime;
	public int luckyBox_openCount;
	public int luckyBox_resetCount;
	public int luckyBox_OpenMax;
	public int luckyBox_ResetMax;
	public int luckyBox_ItemIndex;                                          // 2D UI로 표현하기 위해서만 
	public int luckyBox_ItemCount;                                          // 2D UI로 표현하기 위해서만


	/// <summary>
	/// Date of the last attendance reward, DateTime.MinValue until set.
	/// </summary>
	public System.DateTime lastAttendanceRewardDate;
	public bool checkReceiveTodayPlayerPack;
	
	public bool lastGoalInTeamIsMyTeam;

	public bool teamCreateStartScene;
	
	public AvatarManager		avatarManager;
	
	public bool bRecvRecordKeyPlayer;
	/// <summary>
	/// Non-generic ArrayList, so elements are stored as object and each read needs a cast to its
	/// real type.
	/// </summary>
	public System.Collections.ArrayList		RecvRecordKeyPlayerList;

	/// <summary>
	/// Retry counter, starting at 0.
	/// </summary>
	public int nRetryCount;
	public System.DateTime LastMiniGameFriendRankRequestDate;
	public System.DateTime NextMiniGameRequestDate;
	
	#endregion miscellaneous
	
	
	#region singleLeague
	
	/// <summary>
	/// Single league data received as packet structs: match schedule, team ranking, player records
	/// and team history, each created empty.
	/// </summary>
	public List<ChaGuPacketLib.PktStruct.SINGLE_MATCH_INFO>	singleLeagueMatchScheduleList	= new List<ChaGuPacketLib.PktStruct.SINGLE_MATCH_INFO>();
	public List<ChaGuPacketLib.PktStruct.SINGLE_TEAM_RECORD> singleLeagueTeamRankingList 	= new List<ChaGuPacketLib.PktStruct.SINGLE_TEAM_RECORD>();
	public List<ChaGuPacketLib.PktStruct.PLAYER_RECORD> singleLeaguePlayerRecordList 		= new List<ChaGuPacketLib.PktStruct.PLAYER_RECORD>();
	public List<ChaGuPacketLib.PktStruct.SLEAGUE_HISTORY_DATA> singleLeagueTeamHistoryList	= new List<ChaGuPacketLib.PktStruct.SLEAGUE_HISTORY_DATA>();
	public ChaGuPacketLib.PktStruct.LEAGUE_BEST_PLAYER_RECORD singleLeagueBestPlayerRecordInfo;
	
	/// <summary>
	/// Previous and current round rank numbers for the local team.
	/// </summary>
	public int		singleLeaguePrevRoundMyRankNumber;
	public int		singleLeagueCurrentRoundMyRankNumber;
	
	/// <summary>
	/// An int, not a bool, starting at 0.
	/// </summary>
	public int		nIsSingleLeagueEndReward = 0;
	
	public bool		singleLeagueSeasonEnd	= false;
	
	/// <summary>
	/// Holds the last single league result and the end-of-league best player and reward records.
	/// </summary>
	public ChaGuPacketLib.WebResEndSinglePlay singleLeagueGameResultInfo;
	public ChaGuPacketLib.PktStruct.LEAGUE_BEST_PLAYER_RECORD leagueEnd_BestPlayerRecord;
	public ChaGuPacketLib.PktStruct.SLEAGUE_END_REWARD leagueEnd_Reward;

	/// <summary>
	/// Public bool defaulting to false, serialized like the others.
	/// </summary>
	public bool bTest_Mode	= false;
	
	/// <summary>
	/// Starts at index 0.
	/// </summary>
	public int VIPeffectIndex = 0;
	public System.DateTime VIP_GradeEndDateTime;
	
	
	/// <summary>
	/// Twelve plain int counters: a win, lose, draw and give-up set for each of three match kinds,
	/// Random, Friend and Invite, all starting at 0.
	/// </summary>
	public bool multiModeGame;
	public int myMultiGameRandomWinCount;
	public int myMultiGameRandomLoseCount;
	public int myMultiGameRandomDrawCount;
	public int myMultiGameRandomGiveUpCount;
	public int myMultiGameFriendWinCount;
	public int myMultiGameFriendLoseCount;
	public int myMultiGameFriendDrawCount;
	public int myMultiGameFriendGiveUpCount;
	public int myMultiGameInviteWinCount;
	public int myMultiGameInviteLoseCount;
	public int myMultiGameInviteDrawCount;
	public int myMultiGameInviteGiveUpCount;
	
	/// <summary>
	/// Flags for returning inactive users, each false until set.
	/// </summary>
	public bool comeBackInActivityUser;
	public bool comeBackInActivityCheckPost;
	
	public bool comeBackUserReward;
	
	/// <summary>
	/// Created empty by its initializer.
	/// </summary>
	public List<string> comeBackUserList			= new List<string>();
	/// <summary>
	/// A list of key/value pairs rather than a dictionary, so the same string key may appear more
	/// than once and finding a key means scanning the list.
	/// </summary>
	public List<KeyValuePair<string,int>> comeBackUserMyAMatchRewardList	= new List<KeyValuePair<string,int>>();
	public List<KeyValuePair<string,int>> comeBackUserFriendAMatchRewardList	= new List<KeyValuePair<string,int>>();
	
		
	#endregion singleLeague
	public SpecialModeMap specialModeMapInstance;
	
	/// <summary>
	/// Public field starting at 5; because it is serialized, a value saved in the scene or prefab
	/// replaces this default.
	/// </summary>
	public int SpecialModeTicketLimit = 5;
	public System.DateTime SpecialModeTicketDateTime;
	
	/// <summary>
	/// Flag for heading to the shop after a game, false by default.
	/// </summary>
	public	bool goShopAfterGameEnd = false;

	public bool specialModeGame;
	public bool specialModeOnceClearedStage;
	
	/// <summary>
	/// Two int arrays of length 3, zero-filled; valid indexes are 0 to 2.
	/// </summary>
	public int[] mySpecialModeRandomItem = new int[] { 0, 0, 0 };
	public int[] specialModeBoostItemCodeList = new int[] { 0, 0, 0 };
	public int specialModeRandomBoostItemPrice;
	public List<ChaGuPacketLib.PktStruct.ITEM_CARD> MaskMaterialCount_forMaskBag;
	public List<ChaGuPacketLib.PktStruct.MASK_ITEM> MaskCount_forMaskBag;
	/// <summary>
	/// Private delegate, not serialized, so it stays null until something is assigned; invoking it
	/// while null throws NullReferenceException, so a null check or ?.Invoke is needed before
	/// calling.
	/// </summary>
	private Action<bool> maskLevelupCallBack;
	public ChaGuPacketLib.PktStruct.ITEM_CARD newPupOnItme;
	public List<ChaGuPacketLib.PktStruct.ITEM_CARD>	newMaskMaterialList;
	public List<int>	specialModeNewMaskList;

	/// <summary>
	/// False until the special mode info has been received.
	/// </summary>
	public bool bSpecialModeInfoReceived = false;
	/// <summary>
	/// Created empty by its initializer.
	/// </summary>
	public List<LoanPlayer>	specialModeLoanPlayerList		= new List<LoanPlayer>();
	public int specialModeSelected_SubstituteIndex;										// 웹에 보낼 선택한 용병 index
	public string specialModeSelected_LoanFriend_PID;									// 웹에 보낼 선택한 친구 PId
	public string specialModeLoaned_FriendPID;											// 결과 저장용
	
	/// <summary>
	/// Sort setting for the loan list, an int starting at 0.
	/// </summary>
	public int specialModeLoanListSort;
	/// <summary>
	/// Created with new at construction, so this field and specialModeLoanPlayerInfo below are
	/// never null at startup, while specialModeLoanPlayerAbilities between them has no initializer.
	/// </summary>
	public ChaGuPacketLib.PktStruct.PLAYER_CARD			specialModeLoanPlayerCard	= new ChaGuPacketLib.PktStruct.PLAYER_CARD();
	public ChaGuPacketLib.PktStruct.ABILITY_POINT		specialModeLoanPlayerAbilities;
	public GameManager.PlayerInfo						specialModeLoanPlayerInfo		= new GameManager.PlayerInfo();
	
	/// <summary>
	/// Loan result flag, false by default.
	/// </summary>
	public bool bLoanSuccess;
		
	public List<ChaGuPacketLib.PktStruct.ITEM_CARD> m_cMaskMaterialList;				// 재료 리스트
	public List<ChaGuPacketLib.PktStruct.MASK_ITEM> m_cMaskList;						// 마스크 리스트
	
	/// <summary>
	/// List of ints with no initializer.
	/// </summary>
	public List<int> m_cBuffStageInfo;
	
	/// <summary>
	/// All three maps share key type int and value type StageClearInfo but are separate, so an
	/// entry in one implies nothing about the others.
	/// </summary>
	public Dictionary<int, ChaGuPacketLib.PktStruct.StageClearInfo> m_specialStageClearInfoMap = new Dictionary<int, ChaGuPacketLib.PktStruct.StageClearInfo>();
	public Dictionary<int, ChaGuPacketLib.PktStruct.StageClearInfo> m_specialStageObstacleClearInfoMap = new Dictionary<int, ChaGuPacketLib.PktStruct.StageClearInfo>();
	public Dictionary<int, ChaGuPacketLib.PktStruct.StageClearInfo> m_specialStageOpenedInfoMap = new Dictionary<int, ChaGuPacketLib.PktStruct.StageClearInfo>();

	
	/// <summary>
	/// Two section clear reward values held as ints.
	/// </summary>
	public int specialStageSectionClearReward1;
	public int specialStageSectionClearReward2;
	
	
	/// <summary>
	/// Buff time stamp, DateTime.MinValue until set.
	/// </summary>
	public System.DateTime gotBuffTime;
	
	/// <summary>
	/// Wait flag for buff info, false by default.
	/// </summary>
	public bool bWaitingBuffInfo;
	
	/// <summary>
	/// SecurityFloat built from the literal 0.
	/// </summary>
	public SecurityFloat gamePlayRealTime = 0;
	
	/// <summary>
	/// Private retry state for the first battle entry, a try count and two float timings; not
	/// serialized, so each new component starts them at 0.
	/// </summary>
	private int battleFirstEnterTryCount;
	private float battleFirstEnterWaitTime;
	private float battleFirstEnterOffsetTime;
	
	/// <summary>
	/// Integer-to-integer map; Add on an existing key throws, the indexer overwrites.
	/// </summary>
	public Dictionary<int, int> OwnershipCardCodeMap	= new Dictionary<int, int>();
	/// <summary>
	/// List of card codes, created empty.
	/// </summary>
	public List<int> takeCardCodeList	= new List<int>();
	
	/// <summary>
	/// False until set.
	/// </summary>
	public bool	isNewUser = false;
	
	
	public Dictionary<int, object>	myNationClubPlayerCountMap	= new Dictionary<int, object>();		// 국가, 클럽별 가진 선수 카운트
	
	/// <summary>
	/// Two bools for the nation and club scan, both false by default.
	/// </summary>
	public bool					myNationClubInfoStart = false;
	public bool					checkMyNationClubMission = false;		//임무용 국가구단 조사
	
	#region ch
	/// <summary>
	/// Cash and gold fixed charges are two parallel groups: an active flag, a reward-popup flag,
	/// and start, payment and end dates for each.
	/// </summary>
	public bool fixedChargeCash;
	public bool fixedChargeGold;
	
	public bool fixedChargeCashIsRewardPopup = false;
	public bool fixedChargeGoldIsRewardPopup = false;
	
	public System.DateTime fixedChargeStartDateCash;
	public System.DateTime fixedChargePaymentDateCash;
	public System.DateTime fixedChargeEndDateCash;
	
	public System.DateTime fixedChargeStartDateGold;
	public System.DateTime fixedChargePaymentDateGold;
	public System.DateTime fixedChargeEndDateGold;
	#endregion ch
	#region cupMode

	//컵모드 보상 카드와 관련된 변수들 카운트로 대체
	public List<int> cupmodeRewardCard1 = new List<int>(){0,0,0,0,0,0,0};
	/// <summary>
	/// Both reward-card lists start with seven zero entries, so indexes 0 to 6 are readable before
	/// anything is added; TeamIndex starts with six, so its valid indexes are 0 to 5.
	/// </summary>
	public List<int> cupmodeRewardCard2= new List<int>(){0,0,0,0,0,0,0};
	public List<int> TeamIndex = new List<int>(){0, 0, 0, 0, 0, 0};
	public int cupmodeRound = 0;// 점프 할때 6 스텝으로 이동, 게임실패시 0이 됨

	/// <summary>
	/// Cup mode game flag, false by default.
	/// </summary>
	public bool	cupModeGame	= false;
	
	/// <summary>
	/// Starts with the same text as enemyTeamName but is a separate field, so changing one leaves
	/// the other.
	/// </summary>
	public string	cupEnemyTeamName	= "CPU Team";
	
	
	/// <summary>
	/// Opponent team index for cup mode, 0 until set.
	/// </summary>
	public int		cupModeEnemyTeamIndex;
	
	/// <summary>
	/// Schedule packet struct, with no initializer.
	/// </summary>
	public ChaGuPacketLib.PktStruct.CUPMODE_SCHEDULE	m_nSchedule;
	
	
	public List<ChaGuPacketLib.PktStruct.CUPMODE_LEAGUE_INFO>	m_nLeagueInfoList	= new List<ChaGuPacketLib.PktStruct.CUPMODE_LEAGUE_INFO>();			// 로비정보 (리그별로 TEAM정보)
	
	/// <summary>
	/// Easy, normal and hard clear info are held in three separate lists, each created empty.
	/// </summary>
	public List<ChaGuPacketLib.PktStruct.CUPMODE_CLEAR_INFO>	m_cEasyModeClearInfoList	= new List<ChaGuPacketLib.PktStruct.CUPMODE_CLEAR_INFO>();		// 쉬운 클리어 정보
	public List<ChaGuPacketLib.PktStruct.CUPMODE_CLEAR_INFO>	m_cNormalModeClearInfoList	= new List<ChaGuPacketLib.PktStruct.CUPMODE_CLEAR_INFO>();		// 보통 클리어 정보
	public List<ChaGuPacketLib.PktStruct.CUPMODE_CLEAR_INFO>	m_cHardModeClearInfoList	= new List<ChaGuPacketLib.PktStruct.CUPMODE_CLEAR_INFO>();		// 어려움 클리어 정보

	/// <summary>
	/// Created eagerly with new, so it exists before any cup game data arrives.
	/// </summary>
	public ChaGuPacketLib.PktStruct.CUPMODE_GAME_SPECIFICS	m_cGameSpecifics	= new ChaGuPacketLib.PktStruct.CUPMODE_GAME_SPECIFICS();
	
	public List<int>	m_nRewardList1	= new List<int>();		// 팀 리스트 보상
	public List<int>	m_nRewardList2	= new List<int>();		// 개인 리스트 보상
	

	/// <summary>
	/// Byte elements, so each entry holds 0 to 255; storing a larger int needs an explicit cast,
	/// which in the default unchecked context keeps only the low eight bits, so 300 becomes 44.
	/// </summary>
	public List<byte>	m_nFirstCompleteRewardList	= new List<byte>();		// 플레이어 첫 완료 보상 정보

	public List<ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO>	m_cActInfoList	= new List<ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO>();			// 최대 Act정보

	
	/// <summary>
	/// Saved star count for cup mode, starting at 0.
	/// </summary>
	public int cupModeStarCountSave;
	
	public int endtype; // 엔드타입 - 끝날때의 타입을 확인할 수 있다.
	public int useball; // 사용한 볼 = 좋은볼
	public int playcount; // 몇번 플레이했는가
	public int getgold; // 보상으로 받은 골드

	public int rewardtype; // 보상타입 - 받은 보상 아이템의 종류를 확인할 수 있다.
	public int rewarduseball; // 보상타입이 볼일 경우, 사용한 볼 개수
	public int rewardgetball; // 보상타입이 볼일 경우, 받은 볼 개수
	/// <summary>
	/// Highest act index and level, both 0 until set.
	/// </summary>
	public int maxActIndex;
	public int maxActLevel;
	
	/// <summary>
	/// Cup and mode state held as strings rather than numbers, so any arithmetic or comparison by
	/// value needs parsing first.
	/// </summary>
	public string		GameId;
	public string		GameArea;
	public string		Act;
	public string		CupAct;
	public string		DailyCupAct;
	public string		CupIndex;
	public string		CupActLevel;
	public string		DailyCupLevel;
	public string		CupType; // 난이도 EASY, NOMAL, HARD
	public string		CupAuto; // 자동진행 유무
	public string		ModeOpen1; // 오픈 유무
	public string		ModeOpen2; // 오픈 유무
	public string		ModeOpen3; // 오픈 유무
	public string		CupStage; // 현재 컵 Stage
	public string		DailyCupNormalOpen;
	public string		DailyCupHardOpen;
	
	/// <summary>
	/// An int, set apart from the string CupType above; the two are not linked by any code here.
	/// </summary>
	public int	CurrentCupType;
	
	//! <<<<  2D UI 수정으로 인한 TutoSceneManager로 부터 받아온 카드선택 코드 저장용 변수  >>>>
	public int m_nTutoSelectedPlayerCard;
	
	#endregion
	

	#region GameMode
	
	
	/// <summary>
	/// Friendly mode game flag, false by default.
	/// </summary>
	public bool friendlyModeGame	= false;
	
	/// <summary>
	/// Starts as a one-element array holding 0: index 0 is readable, but index 1 throws until a
	/// longer array is assigned.
	/// </summary>
	public int[]		teampowerGroups				= {0};
	/// <summary>
	/// Start and end times, both DateTime.MinValue until set.
	/// </summary>
	public System.DateTime m_tStartTime;
	public System.DateTime m_tEndTime;

	/// <summary>
	/// Created with new, so it exists from construction onward.
	/// </summary>
	public CupMissionClear 	CupMissionClearInfo = new CupMissionClear();
	

	//! <<<<  굿볼 오토 모드  >>>>
	public bool	AutoModeOnOff = false;
	/// <summary>
	/// Float time gap starting at 0.0f.
	/// </summary>
	public float 	TimeGap = 0.0f;
	
	#endregion GameMode
	


	#region  timeBox
	
	public System.DateTime	timeBox_nextOpenDataTime;	// 타임 박스를 열 수 있는 시간
	/// <summary>
	/// Number of time box openings, starting at 0.
	/// </summary>
	public int		timeBox_openCount;
	public int 		timeBoxOpen_rewardItemCode;		// 타임 박스 보상 코드
	public int 		timeBoxOpen_rewardCount;		// 타임 박스 보상 갯수
	
	#endregion
	
	
	//! <<< 스카우터 >>>
	public List<ChaGuPacketLib.PktStruct.SCOUT_CARD>		m_cScout_List = new List<ChaGuPacketLib.PktStruct.SCOUT_CARD>();				// 스카우터 리스트
	public List<ChaGuPacketLib.PktStruct.SCOUTER_INFO> 		m_cScoutInfo_List = new List<ChaGuPacketLib.PktStruct.SCOUTER_INFO>();		// 스카우터 정보 
	public List<int>										m_nPlayerIndexCard = new List<int>();							// 스카우터 받을 선수카드 정보

	public System.DateTime									m_tExpiredTime; // 스카우터 보안매칭 갯수 리셋타임

	/// <summary>
	/// Scouter count and dispatch count, both 0 by default.
	/// </summary>
	public int m_nScouterCount;
	public int m_nScouterDispatchCount;
	
	/// <summary>
	/// Stamp for the exclamation mark, DateTime.MinValue until set.
	/// </summary>
	public System.DateTime	tExclamationmarkTime;
	/// <summary>
	/// Private and not serialized, so every new component starts with it false.
	/// </summary>
	private bool isAutoPaused = false;
	
	public List<ChaGuPacketLib.PktStruct.ITEM_CARD> m_cWorldCupMaterialList;			// 월드컵 재료 리스트
	
	/// <summary>
	/// Starts at SpecialStageStep.None, so no after-play step is pending at startup.
	/// </summary>
	public GameManager.SpecialStageStep m_specialStageStepAfterPlaying		= GameManager.SpecialStageStep.None;
	
	// event
	public List<ChaGuPacketLib.PktStruct.EVENT_RECORD>							m_cEventRecordList				= new List<ChaGuPacketLib.PktStruct.EVENT_RECORD>();			// 이벤트 별 발표된 횟수
	/// <summary>
	/// Event data split by kind into separate lists, each created empty; m_tCashFirstPaymentEvent
	/// has no initializer.
	/// </summary>
	public List<ChaGuPacketLib.PktStruct.EVENT_INFO.SHOP_SALE>					m_cShopSaleEventList			= new List<ChaGuPacketLib.PktStruct.EVENT_INFO.SHOP_SALE>();
	public List<ChaGuPacketLib.PktStruct.EVENT_INFO.CASH_ITEM_PAYMENT>			m_cCashItemPaymentEventList		= new List<ChaGuPacketLib.PktStruct.EVENT_INFO.CASH_ITEM_PAYMENT>();
	public List<ChaGuPacketLib.PktStruct.EVENT_INFO.EVENT_MESSAGE>				m_cEventMessageList				= new List<ChaGuPacketLib.PktStruct.EVENT_INFO.EVENT_MESSAGE>();
	public ChaGuPacketLib.PktStruct.EVENT_INFO.CASH_FIRST_PAYMENT				m_tCashFirstPaymentEvent;
	public List<ChaGuPacketLib.PktStruct.EVENT_INFO.OPEN_PLAYER_PACK>			m_WishCardPackList				= new List<ChaGuPacketLib.PktStruct.EVENT_INFO.OPEN_PLAYER_PACK>();
	/// <summary>
	/// Last event update time, DateTime.MinValue until set.
	/// </summary>
	public System.DateTime																m_cLastEventUpdateTime;
	/// <summary>
	/// Starts at -1 rather than the int default of 0, so an unset value can be told apart from a
	/// stored 0.
	/// </summary>
	public int																	ShownCashItem_EventNo			= -1;
	/// <summary>
	/// Check flag for the cash item payment event, false by default.
	/// </summary>
	public bool																	bCheckEvent_CashItemPayment		= false;
	 

	
	/// <summary>
	/// Last world cup info date, DateTime.MinValue until set.
	/// </summary>
	public System.DateTime 		worldcupLastInfoDate;
	[HideInInspector]
	public bool		worldcupModeHasInfo;				// 월드컵 모드 진행 정보
	[HideInInspector]
	public bool		worldcupModeGame;					// 월드컵 모드
	[HideInInspector]
	public int		worldcupModeEnemyTeamIndex;
	[HideInInspector]
	public int		worldcupModeEnemyTeamGrade;
	[HideInInspector]
	public WorldCupModeMain.Continent	worldcupContinent;
	
	/// <summary>
	/// Keyed by int; Add on a key that is already present throws ArgumentException.
	/// </summary>
	public Dictionary<int, WorldcupTeamInfo>	worldcupWorldInfoMap	= new Dictionary<int, WorldcupTeamInfo>();
	
	[HideInInspector]
	public bool		worldcupSeason	= false;
	
	[HideInInspector]
	public bool		waitWorldcupDataDownload;
	/// <summary>
	/// Download date, DateTime.MinValue until set.
	/// </summary>
	public System.DateTime 	worldcupDownloadDate;
	
	[HideInInspector]
	public string	worldcupDataUrl;
	
	/// <summary>
	/// Two lists created empty: one of dates, one of schedule entries.
	/// </summary>
	public List<System.DateTime> koreaDateList		= new List<System.DateTime>();
	public List<WorldcupScheduleInfo> worldcupScheduleList	= new List<WorldcupScheduleInfo>();

	/// <summary>
	/// Created empty by its initializer.
	/// </summary>
	public List<CollaboInfo>	collaboList	= new List<CollaboInfo>();
	
	/// <summary>
	/// The monster and animation collabo groups each have a game flag, a team index and a grade;
	/// only the monster side also tracks points and a point-reward flag.
	/// </summary>
	public bool					collaboMonsterGame = false;
	public int					collaboTeamIndex;
	public int					collaboGrade;
	public int					collaboMonsterPoint;
	public bool					collaboMonsterPointRewardReceived;
	
	public bool					collaboAnimationGame = false;
	public int					collaboAnimationTeamIndex;
	public int					collaboAnimationGrade;
	
	
	/// <summary>
	/// Active and in-game flags are separate, and only the in-game flag has an explicit false
	/// initializer.
	/// </summary>
	public bool	goldenGoalActive;
	public bool	goldenGoalGame	= false;
	
	/// <summary>
	/// Enemy team power for golden goal, starting at 0.
	/// </summary>
	public int		goldenGoalEnemyServerTeampower	= 0;
	
	/// <summary>
	/// Four zero-filled boost code slots, valid indexes 0 to 3.
	/// </summary>
	public int[]	goldenGoalBoostItemCodeList	= new int[] { 0, 0, 0, 0 };
	
	public bool		goldenGoalNewRecord;
	public bool		goldenGoalGiveupGame;
	/// <summary>
	/// Created empty by its initializer.
	/// </summary>
	public List<int>		goldenGoalBonusBoostItemList		= new List<int>();
	public System.DateTime goldenGoalLastRewardDate;
	
	public int	goldenGoalTotalMember;
	
	/// <summary>
	/// Top and total ranker lists are kept separately, each created empty.
	/// </summary>
	public List<RankingManager.GoldengoalRanker>		goldenGoalTopRankerList		= new List<RankingManager.GoldengoalRanker>();
	public List<RankingManager.GoldengoalRanker>		goldenGoalTotalRankerList	= new List<RankingManager.GoldengoalRanker>();
	
	/// <summary>
	/// Ranking as an int, with the rate held as a float beside it.
	/// </summary>
	public int		goldenGoalMyRanking;
	public float	goldenGoalMyRankingRate;
	public int		goldenGoalMyExRanking;
	
	/// <summary>
	/// Lobby tab index plus a flag marking the friend tab as initialized.
	/// </summary>
	public int	goldenGoalLobbyTabIndex;
	public bool		goldenGoalFriendTabInitialized;
	
	/// <summary>
	/// Last season golden goal result: reward code and count, a long score, a ranking and a float
	/// rate.
	/// </summary>
	public int	goldenGoalMyLastSeasonRewardCode;
	public int	goldenGoalMyLastSeasonRewardCount;
	public long	goldenGoalMyLastSeasonScore;
	public int	goldenGoalMyLastSeasonRanking;
	public float	goldenGoalMyLastSeasonRankingRate;
	
	public int	goldenGoalLastSeasonTotalMember;
	/// <summary>
	/// Created empty by its initializer.
	/// </summary>
	public List<RankingManager.GoldengoalRanker>	goldenGoalLastSeasonRankers	= new List<RankingManager.GoldengoalRanker>();
	
	// 배틀리그
	
	public bool	waitForBattleLeagueScene;
	public int		battleLeagueTotalMember;		// 배틀리그 참가자
	
	/// <summary>
	/// Bingo creation time, DateTime.MinValue until set.
	/// </summary>
	public System.DateTime 		missionBingoCreatedTime;
	
	/// <summary>
	/// Slot map and status map keyed by int, each created empty.
	/// </summary>
	public Dictionary<int, int>				bingoSlotMap	= new Dictionary<int,int>();
	public Dictionary<int, BingoStatus>	bingoStatusMap		= new Dictionary<int, BingoStatus>();
	/// <summary>
	/// Six flags, all false at creation, indexed 0 to 5.
	/// </summary>
	[HideInInspector]
	public bool[]		bingoReceivedLine	= new bool[6];
	[HideInInspector]
	public bool		bingoReceivedCompleted;
	
	//
	// 슈퍼컵 모드
	//
	[HideInInspector]
	public bool		supercupModeActive;				// 슈퍼컵 모드
		
	/// <summary>
	/// Hidden in the Inspector but still serialized, like supercupModeActive above.
	/// </summary>
	[HideInInspector]
	public bool		superCupModeGame;					// 슈퍼컵 모드
	
	/// <summary>
	/// Top and bottom contender rankings, both starting at 0.
	/// </summary>
	[HideInInspector]
	public int		supercupContenderTopRanking	= 0;
	[HideInInspector]
	public int		supercupContenderBottomRanking	= 0;
	
	/// <summary>
	/// Single ranker value with no initializer.
	/// </summary>
	public RankingManager.SupercupRanker	supercupTopContender;
	
	/// <summary>
	/// Ranker list and top ranker list, each created empty.
	/// </summary>
	public List<RankingManager.SupercupRanker>	supercupRankerList		= new List<RankingManager.SupercupRanker>();
	public List<RankingManager.SupercupRanker>	supercupTopRankerList	= new List<RankingManager.SupercupRanker>();
	
	
	/// <summary>
	/// Enemy day win count for supercup, an int starting at 0.
	/// </summary>
	public int	supercupEnemyTeamDayWinCount;
	
	/// <summary>
	/// A received flag and the history list, false and empty at creation.
	/// </summary>
	public bool supercupHistoryReceived	= false;
	public List<GameHistoryInfo>		supercupHistoryList	= new List<GameHistoryInfo>();
	
	
	/// <summary>
	/// Last season supercup result: a received flag, ranking, rate, long score and a received date.
	/// </summary>
	public bool supercupLastSeasonRewardReceived;
	public int		supercupLastSeasonRanking;
	public float	supercupLastSeasonRankingRate;
	public long	supercupLastSeasonScore;
	public System.DateTime supercupLastSeasonRewardReceivedDate;
	/// <summary>
	/// Ranker and reward lists for the last season, each created empty.
	/// </summary>
	public List<RankingManager.SupercupRanker>	supercupLastSeasonRankers		= new List<RankingManager.SupercupRanker>();
	public List<SeasonReward> supercupLastSeasonRewardList		= new List<SeasonReward>();
	
	/// <summary>
	/// Four separate sprite name strings rather than an array.
	/// </summary>
	public string signSpriteName1;
	public string signSpriteName2;
	public string signSpriteName3;
	public string signSpriteName4;
	
	/// <summary>
	/// List field with no initializer.
	/// </summary>
	public List<AdPanelButtonData> adPanelButtonTable;
	
	//
	// 메인 모드
	//
	public GameMode		gameMode;
	
	
	/// <summary>
	/// Private reference, not serialized.
	/// </summary>
	private GameScene		gameScene;
	
	/// <summary>
	/// Score card and timeline lists per team and per half, each created empty.
	/// </summary>
	public List<GameScoreCardInfo>		GameScoreCardInfoMyTeam		= new List<GameScoreCardInfo>();
	public List<GameScoreCardInfo>		GameScoreCardInfoEnemy		= new List<GameScoreCardInfo>();
	public List<GameTimeLineInfo>		firstHalfTimeLineInfoList	= new List<GameTimeLineInfo>();
	public List<GameTimeLineInfo>		secondHalfTimeLineInfoList	= new List<GameTimeLineInfo>();
	public List<GameHistoryInfo>		myGameHistoryList	= new List<GameHistoryInfo>();
	
	/// <summary>
	/// False until history has been received.
	/// </summary>
	public bool gameHistoryReceived = false;
	
		// 배틀리그
	
	public Dictionary<string, BattleTeamCacheInfo> battleTeamCacheInfoMap	= new Dictionary<string, BattleTeamCacheInfo>();
	/// <summary>
	/// Both caches are keyed by long, unlike battleTeamCacheInfoMap above, which is keyed by
	/// string.
	/// </summary>
	public Dictionary<long, SingleLeagueVsTeamInfo> SingleLeagueVsTeamCacheInfoMap	= new Dictionary<long, SingleLeagueVsTeamInfo>();
	public Dictionary<long, SpecialModeVsTeamInfo> SpecialModeVsTeamCacheInfoMap	= new Dictionary<long, SpecialModeVsTeamInfo>();
	
	/// <summary>
	/// Group battle team and result lists, each created empty.
	/// </summary>
	public List<GroupBattleTeamInfo>	groupBattleTeamInfoList		= new List<GroupBattleTeamInfo>();
	public List<MyGroupLeagueResultInfo>	myGroupLeagueResultInfoList	= new List<MyGroupLeagueResultInfo>();
	
	/// <summary>
	/// Group league result values: win point, grade, rank, reward item code and remaining count.
	/// </summary>
	public int	myGroupLeagueResultMyWinPoint;
	
	public int		myGroupLeagueResultGrade;
	public int		myGroupLeagueResultMyRank;
	
	public int 		myGroupLeagueRewardItemCode;
	public int 		myGroupLeagueRewardItemRemainCount;
	
	/// <summary>
	/// Pause flag, false by default.
	/// </summary>
	public bool		pauseGamePlay	= false;
	
	/// <summary>
	/// Notice and mail lists, each created empty.
	/// </summary>
	public List<NoticeInfo>		noticeInfoList	= new List<NoticeInfo>();
	public List<MailInfo>		mailInfoList	= new List<MailInfo>();

	/// <summary>
	/// Group values for each side, 0 until set.
	/// </summary>
	public int 		myPlayerGroup;
	public int 		enemyPlayerGroup;

	
	/// <summary>
	/// Team managing view state: open tab, sort type, nation, club and position filters, and two
	/// emblem display flags.
	/// </summary>
	public TEAMMANAGING_OPEN_TAB	TeamManagingOpenTab;
	public TEAMMANAGING_SORTTYPE	TeamManagingSortType;
	public int						TeamManagingSortNationCode;
	public int						TeamManagingSortClubCode;
	public int						TeamManagingSortPosition;
	public bool						bTeamManagingShowAllNationEmblem;
	public bool						bTeamManagingShowAllClubEmblem;
	
	/// <summary>
	/// Array sized GameDefaultInfo.MAX_PLAYER_INVENTORY, one slot per inventory entry; elements
	/// start at the type's default.
	/// </summary>
	public PlayerGameRecord_forTeamManaging[]	tempPlayerRecord	= new PlayerGameRecord_forTeamManaging[GameDefaultInfo.MAX_PLAYER_INVENTORY];
	/// <summary>
	/// List of long ids; Contains on a List scans every element.
	/// </summary>
	public List<long>							TeamManagingLockList	= new List<long>();
	
	public int						ActiveTeamCardDeckIndex; // 서버 정보로 많이 사용
	/// <summary>
	/// Deck count held next to the active deck index.
	/// </summary>
	public int						ActiveTeamCardDeckCount;
	
	/// <summary>
	/// Array sized LobbyTeamManaging.TeamDeckCount_Max; valid indexes run from 0 to that value
	/// minus 1.
	/// </summary>
	public PlayerDeckSlotInfo[]		MyTeamCardDeckList_forTeamManaging	= new PlayerDeckSlotInfo[LobbyTeamManaging.TeamDeckCount_Max];
	
	/// <summary>
	/// Set deck codes for each side, kept in separate lists created empty.
	/// </summary>
	public List<int> MyActiveMultiSetDeckCodeList	= new List<int>();
	public List<int> EnemyActiveMultiSetDeckCodeList	= new List<int>();
	
	/// <summary>
	/// Stamp for the team manager exclamation mark, DateTime.MinValue until set.
	/// </summary>
	public System.DateTime			tTeamManagerExclamationmarkTime;
	
	//
	// 상점 컨트롤 파라메타들
	//
	public bool	bShopItemSelected;
	/// <summary>
	/// Shop selection state: selected item index, open-show value, real buying item index and the
	/// gift target's id and nickname.
	/// </summary>
	public int		nShopSelected_ItemIndex;
	public int 		nShopSelected_ItemOpenShow;
	public int		nShopSelected_RealBuyingItemIndex;
	public string	giftFriendID;
	public string	giftFriendNickname;
	public bool		bGiftWho;						// 0 : Me  1 : Friend
	/// <summary>
	/// Selected tab and direct-shop target, both of type Shop_Item_Type.
	/// </summary>
	public Shop_Item_Type	nShopSelected_Tab;
	public Shop_Item_Type	nGoShopDirect;
	
	// 상점에 보내는 타입
	public List<int>	shop_PlayerCardList;								// 선수
	public List<int>	shop_EquipmentCardList;								// 장비 유니폼, 마스크, 신발
	public List<int>	shop_ItemCardList;									// 아이템
	public List<int>	shop_ChaguballCardList;								// 차구볼 포인트
	public List<int>	shop_GoldCardList;									// 골드
	public List<int>	shop_WhistleCardList;								// 휘슬 충전
	public List<int>	shop_MileageCardList;								// 마일리지
	public List<CardItem>		shopCardItemList;							// 상점 리스트
	
	/// <summary>
	/// One CardItem reference, held apart from shopCardItemList.
	/// </summary>
	public CardItem 	ShopSelectedItemClone;								// 상점 선택됬을 시에 선택된 아이템의 정보를 저장한다.

	public int			nShopBuyItemType;									// 상점 산 아이템 타입 5 휘슬, 마일리지, 골드, 캐쉬, 볼포인트
	public int			nShopBuyItemCount;									// 상점 산 아이템 개수
	
	
	// 던질 리스트
	public List<ChaGuPacketLib.PktStruct.BUY_ITEM_INFO> shop_BuyingItemList;
	
	/// <summary>
	/// Private and not serialized, so it starts at 0 on each new component.
	/// </summary>
	private int myLastLeaderboardScore;
	
	/// <summary>
	/// SecurityInt values built from the literal 0 through the wrapper's implicit conversion from
	/// int.
	/// </summary>
	public SecurityInt					enemyTeamScore 		= 0;
	public SecurityInt 					myTeamScore 		= 0;
	public SecurityInt					stageTotalGold		= 0;
	
	public SecurityInt					enemyTeamUniformIndex		= 0;
	public SecurityInt					enemyTeamManagerIndex		= 0;
	public SecurityInt					enemyTeamManagerActiveSkill	= 0;
	public SecurityInt					enemyTeamShoesItemIndex		= 0;
	public SecurityInt					enemyTeamMaskItemIndex		= 0;
	public SecurityInt					enemyTeamMaskLevel			= 0;
	public SecurityInt					enemyTeamSetDeckIndex		= 0;
	public SecurityInt					enemyTeamManagerSetDeckIndex	= 0;
	public SecurityInt					enemyTeamEmblemIndex		= 0;
	public SecurityInt 					enemyTeamFormation			= 0;
	public SecurityInt					enemyTeamDefenseDifficulty = 0;
	/// <summary>
	/// SecurityFloat built from 0, in contrast to the SecurityInt fields around it.
	/// </summary>
	public SecurityFloat				enemyTeamBalance	= 0;
	
	//
	//< My Team Info >
	//
	public SecurityInt					myTeamUniformIndex	= 0;
	/// <summary>
	/// Uniform and shoes values for the local team, both starting at 0.
	/// </summary>
	public SecurityInt					myTeamShoesItemIndex	= 0;

	/// <summary>
	/// Formation and single league win and loss streak counters, all starting at 0.
	/// </summary>
	public SecurityInt					myTeamFormation	= 0;	
	public SecurityInt 					myTeamSingleLeagueSeasonRivalWinCount	= 0;
	public SecurityInt 					myTeamSingleLeagueSeasonContinueWinCount	= 0;
	public SecurityInt 					myTeamSingleLeagueSeasonContinueLoseCount	= 0;	//for best player
	/// <summary>
	/// Streak counters split by league: single league fields above and battle league fields below,
	/// none shared.
	/// </summary>
	public SecurityInt					myTeamSingleLeagueContinueWinCount		= 0;
	public SecurityInt 					myTeamSingleLeagueContinueLoseCount	= 0;
	public SecurityInt 					myTeamBattleLeagueContinueWinCount	= 0; // 연승 횟수
	public SecurityInt 					myTeamBattleLeagueContinueLoseCount	= 0;	// 연패 횟수
	
	/// <summary>
	/// Defense difficulty, set up like enemyTeamDefenseDifficulty for the other side.
	/// </summary>
	public SecurityInt					myTeamDefenseDifficulty	= 0;
		
	public SecurityInt					myTeamShootCount	= 0;		// 총 슛팅 시도 횟수
	public SecurityInt					myTeamValidShootCount	= 0;		// 실제 유효 슛팅 횟수
	/// <summary>
	/// Foul and offside counts, starting at 0.
	/// </summary>
	public SecurityInt					myTeamFoulCount	= 0;
	public SecurityInt					myTeamOffSideCount	= 0;
	
	public SecurityInt					myTeamMidRangeShootGoalInCount	= 0;					//	중거리 골
	public SecurityInt					myTeamHeadingShootGoalInCount	= 0;					//	헤딩 골
	public SecurityInt					myTeamFirstHalfScore	= 0;					//	1쿼터 득점
	public SecurityInt					myTeamShootGoalInInPenaltyArea	= 0;
	public SecurityInt					myTeamLoseBallByNuclear			= 0;					//	우라노미터의 핵격으로 공을 뺏긴 회수
	public SecurityInt					myTeamGoalInChangedBall			= 0;					//	푸리볼로 인해 변경된 볼을 찬 채 슛으로 득점시
	public SecurityInt					myTeamLoseBallByRollPumpkin	= 0;					//	호박아재 굴러 굴러로 공을 뺏긴 회수
	public SecurityInt					myTeamLoseBallByFrankenBall	= 0;					//	프랑켄 프리킥로 공을 뺏긴 회수
	public SecurityInt					myTeamLoseBallByRugbyGoalKeeper	= 0;					//	럭비 볼로 인해 변경된 볼을 골키퍼가 잡은 회수
	public SecurityInt					myTeamLoseBallByPharaohTornado	= 0;					//	파라오 토네이도 발동으로 공을 뺏긴 회수
	public SecurityInt					myTeamLoseBallByMummyBandage	= 0;					//	미라의 붕대로 공을 뺏긴 회수
	public SecurityInt					myTeamLoseBallByPharaoStargate	= 0;					//	파라오의 스타게이트로 공을 뺏긴 회수
	public SecurityInt					myTeamLiberatePharaoCurse	= 0;					//	파라오의 저주가 풀린 회수
	public SecurityInt					myTeamLoseBallBySpartaArrow		= 0;					//	스파르타의 화살세례로 공을 뺏긴 회수
	public SecurityInt					myTeamLoseBallByOilDrum			= 0;					//	오일드럼의 폭발로 공을 뺏긴 횟수
	public SecurityInt					myTeamLoseBallByOilFall			= 0;					//	오일드럼이 문전에 떨어져서 공을 뺏긴 횟수
	public SecurityInt					myTeamLoseBallByScorpion		= 0;					//	전갈볼에 걸려 스폰한 볼을 잡은 횟수
	public SecurityInt					myTeamDestroySpartaShield		= 0;					//	스파르타의 방패에 수비수가 부딫힌 횟수
	public SecurityInt					myTeamBreakRugbyTeamFormation	= 0;					//	럭비공의 변칙적인 튀기로 인한 대형 붕괴
	public SecurityInt					myTeamBreakSpartaTeamFormation	= 0;					//	스파르타 아스트로에 대형이 영향을 받게된 경우
	
	public SecurityInt					enemyTeamShootCount	= 0;					//	적팀이 슛한 횟수
	public SecurityInt					enemyTeamValidShootCount = 0;				//	적팀이 유효슛한 횟수
	public SecurityInt					enemyTeamFoulCount	= 0;					//	적팀이 저지른 파울 수
	public SecurityInt					enemyTeamOffSideCount = 0;					//	적팀이 저지른 오프사이드 수
	public SecurityInt					enemyTeamFirstHalfScore	= 0;					//	적팀 전반 1쿼터 득점
	public SecurityInt					enemyTeamChangeSpecialBallCount	= 0;					//	적팀에 일시적으로 특수볼이 발동된 회수
	public SecurityInt					enemyDribbleCountInMyPenaltyArea	= 0;					//	적팀이 페널티박스 안에서 드리블한 횟수
	
	
	
	/// <summary>
	/// Currency counters; gold alone is typed SecurityLong while its neighbours are SecurityInt.
	/// </summary>
	public SecurityInt					myWhistleCount	= 0;
	public SecurityInt					myCash			= 0;
	public SecurityInt					mySocialCount	= 0;
	
	public SecurityLong				myGold			= 0;
	public SecurityInt					mySupercupToken	= 0;
	
	/// <summary>
	/// SecurityInt starting at 0.
	/// </summary>
	public SecurityInt					mySpecialModeTicket	= 0;
	
	/// <summary>
	/// Declared without an initializer, unlike most neighbouring Security* fields, so it holds the
	/// type's default until set; the same is true of myBuyCostCount, myLimitItemSlot and
	/// myLimitPlayerSlot.
	/// </summary>
	public SecurityInt					myLimitCost;
	public SecurityInt					myBuyCostCount;// 코스트 사용가능 외에 돈으로 구입한 카운트
	
	public SecurityInt					myLimitItemSlot;
	public SecurityInt					myLimitPlayerSlot;

	/// <summary>
	/// Emblem, mail total, invite and per-mode game counters, all starting at 0.
	/// </summary>
	public SecurityInt					myEmblem		= 0;
	public SecurityInt					myMailTotalCount = 0;
	public SecurityInt					myTodayInviteFriendCount = 0;
	public SecurityInt					myTotalInviteFriendCount = 0;
	public SecurityInt					myTotalSingleLeagueGameCount = 0;
	public SecurityInt					myTotalBattleLeagueGameCount = 0;
	public SecurityInt					myTotalSpecialLeagueGameCount = 0;

	/// <summary>
	/// Battle type, deck ids and codes; the ids use SecurityLong, the codes SecurityInt.
	/// </summary>
	public SecurityInt					battleGameType = 0;
	public SecurityLong					representPlayerId = 0;
	public SecurityLong					myManagerDeckId = 0;
	public SecurityInt					myUniformDeckCode=0;
	/// <summary>
	/// Default uniform and shoes codes are held beside the current ones, so the current code can
	/// change while the default stays.
	/// </summary>
	public SecurityInt					myDefaultUniformDeckCode=0;
	public SecurityInt					myShoesDeckCode=0;
	public SecurityInt					myDefaultShoesDeckCode=0;
	public SecurityInt					myMaskDeckCode=0;
	public SecurityInt					myMaskDeckLevel=0;
	public SecurityInt					myManagerDeckFormationIndex=0;
	public SecurityInt					mySetDeckIndex = 0;
	
	/// <summary>
	/// Manager set deck index, starting at 0.
	/// </summary>
	public SecurityInt					myManagerSetDeckIndex = 0;

	/// <summary>
	/// Mini game data: top score, a long kicker id, three upgrade levels held as SecurityByte, and
	/// three maxima.
	/// </summary>
	public SecurityInt					MiniGameData_TopScore = 0;
	public SecurityLong					MiniGameData_KickerUniqueID = 0;
	public SecurityByte					MiniGameData_UpgradePowerLevel = 0;
	public SecurityByte					MiniGameData_UpgradeSpeedLevel = 0;
	public SecurityByte					MiniGameData_UpgradeStrengthLevel = 0;
	public SecurityInt					MiniGameData_MaxCombo = 0;
	public SecurityInt					MiniGameData_MaxPerfect = 0;
	public SecurityInt					MiniGameData_MaxStage = 0;
	
	
	
	/// <summary>
	/// Special mode stage and selection state; stage indexes use SecurityInt while player ids use
	/// SecurityLong.
	/// </summary>
	public SecurityInt					specialModeStageIndex	= 0;
	public SecurityInt					specialModeClearStageIndex	= 0;
	public SecurityLong					specialModeSelected_SubstitutePlayer_ID	= 0;				// 교체될 선수 Id
	public SecurityLong					specialModeSelected_LoanPlayer_UID	= 0;					// 대여선수 Uniqiue Id
	public SecurityInt					specialModeSelected_LoanPlayerAbility	= 0;				// 대여선수 스킬
	
	/// <summary>
	/// Substituted player index and id, kept as a pair.
	/// </summary>
	public SecurityInt					specialModeSubstitued_PlayerIndex	= 0;					// 자신의 교체된 선수 인덱스
	public SecurityLong					specialModeSubstitued_PlayerID	= 0;						// 자신의 교체된 선수 ID
	
	/// <summary>
	/// Loaned friend player id and code, kept as a pair.
	/// </summary>
	public SecurityLong					specialModeLoaned_FriendPlayerUID	= 0;						// 선택된 친구 대여 선수 ID
	public SecurityInt					specialModeLoaned_FriendPlayerCode	= 0;						// 선택된 친구 대여 선수 코드
	
	/// <summary>
	/// Total stars for special stages, starting at 0.
	/// </summary>
	public SecurityInt					specialStageTotalStar = 0;
	
	/// <summary>
	/// Current and previous world cup coin counts, both declared without initializers.
	/// </summary>
	public SecurityInt					worldcupCoinCount;
	public SecurityInt					worldcupCoinPrevCount;
	

	
	
	public SecurityInt					goldenGoalCurrentWinCount = 0;		// 현재 누적 승수
	public SecurityInt					goldenGoalClearMissionCount = 0;		// 전부 깬 미션 카운트, 깰수록 스테이지가 어려워지고 적 파워가 커진다
	public SecurityInt					goldenGoalMyMaxWinCount = 0;		// 최대 누적 승수, 서버로부터 받아온 것을 보여준다. 서버에 보낸다
	public SecurityLong					goldenGoalEnemyPCId = 0;
	public SecurityFloat					goldenGoalTotalPlayTime = 0;	// 전체 플레이 시간, 초 단위(캐쉬 아이템 소모시)
	public SecurityFloat					goldenGoalMissionReduceTime = 0;		// 감소 시간, 초 단위(최종)
	public SecurityInt					goldenGoalMissionIndex = 0;			// 미션 인덱스(현재 스테이지)
	public SecurityFloat					goldenGoalEnemyPowerValue = 0;		// 적 팀 파워
	public SecurityInt					goldenGoalRetryCount = 0;			// 다시하기 아이템 사용횟수
	
	public SecurityInt					goldenGoalEnemyWinCount = 0;		// 지난 승수, 서버로부터 받아온 것을 보여준다. 서버에 보낼 필요없다
	public SecurityLong					goldenGoalMyScore = 0;			// 내 점수
	
	public SecurityLong					goldenGoalSeasonEndTimestamp = 0;	// 골든골 시즌이 종료된 타임스탬프, unitx 타임 스탬프
	
	
	public SecurityInt					supercupMyRanking = 0;	// 내 슈퍼컵 순위
	public SecurityFloat					supercupMyRankingRate = 0;	// 내 슈퍼컵 순위 백분율
	public SecurityInt					supercupMyExRanking = 0;	// 내가 직전시즌 조회하는 순위	
	public SecurityLong					supercupMyScore = 0;	// 내 슈퍼컵 점수	
	public SecurityInt					supercupMyStreak;	// 내 슈퍼컵 연승	
	public SecurityInt					supercupMyWinCount;	// 내 슈퍼컵 점승	
	public SecurityInt					supercupMyDrawCount;	// 내 슈퍼컵 무승부	
	public SecurityInt					supercupMyLoseCount;	// 내 슈퍼컵 패배
	public SecurityInt					supercupTotalMember;	// 슈퍼컵 랭킹 참가자
	public SecurityInt					supercupEnemyRanking;	// 슈퍼컵 상대팀 랭킹
	
	
	
	/// <summary>
	/// Counter built from the literal 0.
	/// </summary>
	public SecurityInt					comeBackInActivityUserAMatchPlayCount =0;
	
	
	/// <summary>
	/// The only instance Security* field here whose initializer is non-zero: it starts at 1.0f.
	/// </summary>
	public SecurityFloat										gameSpeedUp = 1.0f;

	/// <summary>
	/// Three SecurityInt fields with no initializer, holding the type's default until set.
	/// </summary>
	public SecurityInt useInGameItemCode;

	public SecurityInt myCombineMileage;

	/// <summary>
	/// VIP grade and mileage use SecurityInt, while the payment total uses SecurityLong.
	/// </summary>
	public SecurityInt VIPgrade;	//VIP등급
	public SecurityLong VIPtotalPayment;	//누적결재금액
	public SecurityInt VIPmileage;	//VIP마일리지
	
	
	/// <summary>
	/// Multi game ticket and mode game counters, declared without initializers.
	/// </summary>
	public SecurityInt 					myMultiGameTicketCount;
	public SecurityInt myTotalFriendshipGameCount;
	public SecurityInt myTotalCupModeGameCount;
	//
	// < 친구 >
	//
	public Dictionary<string, MyNotInstallGameFriendInfo>	myNotInstallGameFriendMap	= new Dictionary<string,MyNotInstallGameFriendInfo>();
	public List<MyNotInstallGameFriendInfo>					myNotInstallGameFriendList	= new List<MyNotInstallGameFriendInfo>();

	
	/// <summary>
	/// Add on a PID that is already present throws ArgumentException; the indexer overwrites the
	/// old entry instead.
	/// </summary>
	public Dictionary<string, MyFriendInfo>	myFriendMap						= new Dictionary<string, MyFriendInfo>();		// Key : PID
	public List<MyFriendInfo>				myFriendList					= new List<MyFriendInfo>();						// 통합 리스트
	public List<MyFriendInfo>				myFriendListIngameAndFacebook	= new List<MyFriendInfo>();						// 인게임&페이스블 통합 리스트 보여주기 용
	public List<MyFriendInfo>				myFacebookFriendList			= new List<MyFriendInfo>();						// 페이스북 리스트
	public List<MyFriendInfo>				myIngameFriendList				= new List<MyFriendInfo>();						// 인게임 친구 리스트
	public List<MyFriendInfo>				myIngameFriendReqList			= new List<MyFriendInfo>();						// 인게임 친구 신청 리스트
	public List<MyFriendInfo>				myIngameFriendRecvList			= new List<MyFriendInfo>();						// 인게임 친구 받은신청 리스트
	public List<MyFriendInfo>				myIngameFriendRecommendList		= new List<MyFriendInfo>();						// 인게임 친구 추천 리스트
	public List<MyFriendInfo>				myIngameFriendSearchList		= new List<MyFriendInfo>();						// 인게임 친구 찾기 리스트
	
	// 친구리그 결과 정보
	public List<MyFriendLeagueResultInfo> myFriendLeagueResultInfoList = new List<MyFriendLeagueResultInfo>(); // 친구리스트 상위3명 정보
	public int 		myFriendLeagueResultMyWinPoint; // 나의 승점
	public int		myFriendLeagueResultMyRank; // 나의 등수
	public int		myFriendLeagueRewardItemCode; // 보상 아이템 코드
	public int		myFriendLeagueRewardItemRemainCount; // 남은 상금
	
	
		// 친구미니리그 결과 정보
	public List<MyFriendMinigameResultInfo> myFriendMinigameResultInfoList = new List<MyFriendMinigameResultInfo>(); // 친구리스트 상위3명 정보
	public int 		myFriendMinigameResultMyWinPoint; // 나의 승점
	public int		myFriendMinigameResultMyRank; // 나의 등수
	public int		myFriendMinigameRewardItemCode; // 보상 아이템 코드
	public int		myFriendMinigameRewardItemRemainCount; // 남은 상금
	
	/// <summary>
	/// Request type taken from MyFriendInfo.FriendType.
	/// </summary>
	public MyFriendInfo.FriendType friendRequestType;
	
	/// <summary>
	/// Each pubId list has a matching lastSendIndex_ and prevLastSendIndex_ field with the same
	/// suffix, all starting at 0. List indexes run only from 0 to Count minus 1, so clearing a list
	/// leaves its two cursors past the end unless they are reset as well.
	/// </summary>
	public List<string>		pubIdListToNetRequest_IngameFriend				= new List<string>();
	public List<string>		pubIdListToNetRequest_IngameFriendReq			= new List<string>();
	public List<string>		pubIdListToNetRequest_IngameFriendRecv			= new List<string>();
	public List<string>		pubIdListToNetRequest_IngameFriendRecomm		= new List<string>();

	public int				lastSendIndex_IngameFriend							= 0;
	public int				lastSendIndex_IngameFriendReq						= 0;
	public int				lastSendIndex_IngameFriendRecv						= 0;
	public int				lastSendIndex_IngameFriendRecomm					= 0;

	public int				prevLastSendIndex_IngameFriend						= 0;
	public int				prevLastSendIndex_IngameFriendReq					= 0;
	public int				prevLastSendIndex_IngameFriendRecv					= 0;
	public int				prevLastSendIndex_IngameFriendRecomm				= 0;
	
	/// <summary>
	/// Facebook invite reward follows the same list-plus-two-cursors shape, with an extra requested
	/// flag starting false.
	/// </summary>
	public List<string>		pubIdListToNetRequest_FacebookInviteReward			= new List<string>();
	public int				lastSendIndex_FacebookInviteReward					= 0;
	public int				prevLastSendIndex_FacebookInviteReward				= 0;
	public bool				facebookInviteRewardRequested						= false;

	
	/// <summary>
	/// Private static with no initializer, so it is null until assigned and shared by every
	/// instance.
	/// </summary>
	private static Dictionary<LocalPushType, LocalPushData> pushData;
	/// <summary>
	/// Row values are typed object, so each lookup must be cast to its row type and a mismatched
	/// cast throws InvalidCastException. Unity does not serialize Dictionary fields, so these start
	/// empty on every run from their initializers.
	/// </summary>
	public Dictionary<int, object>					realtimeBattleRewardTableMap		= new Dictionary<int, object>();
	public Dictionary<long, object>					tacticsDetailTableMap				= new Dictionary<long, object>();
	public List<object>								inActivityUserContactTableList		= new List<object>();
	public List<object>								inActivityUserTableList				= new List<object>();
	public Dictionary<int, object>					collectionTableMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					goldenGoalMissionTableMap			= new Dictionary<int, object>();
	public Dictionary<string, object>				postReasonTableMap					= new Dictionary<string,object>();
	public Dictionary<int, object>					worldcupTeamTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					worldcupPlayRewardTableMap			= new Dictionary<int, object>();
	public Dictionary<int, object>					worldcupCompleteRewardTableMap		= new Dictionary<int, object>();
	public List<object>								worldcupMaskMaterialTableList		= new List<object>();
	public Dictionary<int, object>					chattingFilterTableMap				= new Dictionary<int, object>();
	public List<object>								nicknameFilterList					= new List<object>();
	public Dictionary<int, object>					serverNetworkErrorMessageTableMap	= new Dictionary<int, object>();
	public Dictionary<int, object>					attendanceRewardTableMap			= new Dictionary<int, object>();
	public Dictionary<int, object>					tipTableMap							= new Dictionary<int, object>();
	public Dictionary<int, object>					dayMissionTableMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					basicMissionTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					rivalMissionTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>	clubOwnerMissionTableMap							= new Dictionary<int, object>();
	public Dictionary<int, object>					seasonMissionTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					challengeMissionTableMap			= new Dictionary<int, object>();
	public Dictionary<int, object>					eventMissionTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					bingoMissionTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					cupmodeMissionTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					achievementMissionTableMap			= new Dictionary<int, object>();
	public Dictionary<int, object>					stringTableMap						= new Dictionary<int, object>();
	public Dictionary<int, object>					formulaBalanceTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					singleRewardTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					battleRewardTableMap				= new Dictionary<int, object>();
	/// <summary>
	/// Typed with CupInGameRewardTable rather than object, so lookups need no cast.
	/// </summary>
	public Dictionary<int, CupInGameRewardTable>	cupInGameRewardTableMap				= new Dictionary<int, CupInGameRewardTable>();
	public Dictionary<int, object>					SetDeckTableMap						= new Dictionary<int, object>();

	/// <summary>
	/// Keyed by int with object values, created empty.
	/// </summary>
	public Dictionary<int, object> SetCodeTeamMap = new Dictionary<int, object>();

	/// <summary>
	/// static readonly stops the field being pointed at another list, but Add and Remove still
	/// change its contents. It starts with exactly two entries, 19 and 20, and Contains on it scans
	/// the list.
	/// </summary>
	static readonly List<int> SetDeckIndexToIgnore = new List<int> { 19, 20};

	public Dictionary<int, object>	MultiSetDeckTableMap					= new Dictionary<int, object>();

	/// <summary>
	/// Private maps, reachable only inside GameManager and never serialized.
	/// </summary>
	private Dictionary<int, object>					playModeBoostTableMap				= new Dictionary<int, object>();
	private Dictionary<int, object>					battleDummyScoreTableMap			= new Dictionary<int, object>();
	private Dictionary<int, object>					battleDummyTeamTableMap				= new Dictionary<int, object>();
	private Dictionary<int, object>					rewardBattleTableMap				= new Dictionary<int, object>();
	/// <summary>
	/// Highest group rank, starting at 0.
	/// </summary>
	public int highestGroupRank = 0;
	
	public List<object>								groupRankRewardList					= new List<object>();
	
	public List<object>								friendBattleRewardTable				= new List<object>();
	/// <summary>
	/// Keyed by string, unlike most of the int-keyed tables around it.
	/// </summary>
	private Dictionary<string, object>				singleLeagueRewardMap				= new Dictionary<string, object>();
	private List<object>							singleLeagueHistoryList				= new List<object>();
	/// <summary>
	/// Typed with CupRewardGoldTable, so reads need no cast.
	/// </summary>
	private Dictionary<int, CupRewardGoldTable>		cupRewardGoldTableMap				= new Dictionary<int, CupRewardGoldTable>();
	public List<object>								goldenGoalRewardList				= new List<object>();
	
	public List<object>								superCupRewardList					= new List<object>();
	public Dictionary<int, object>					superCupDefenseBuffMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					superCupGameRewardTableMap			= new Dictionary<int, object>();
	
	public Dictionary<int, object>					singleLeagueIntroRewardMap			= new Dictionary<int, object>();
	public List<object>								singleLeaguIntroRewardList			= new List<object>();
	
	private Dictionary<int, object>					specialModeRewardMap				= new Dictionary<int, object>();
	private Dictionary<int, object>					inviteFriendRewardTableMap			= new Dictionary<int, object>();
	private Dictionary<int, object>					singleLeaguelevelTableMap			= new Dictionary<int, object>();
	private Dictionary<int, object>					singleLeagueTeamTableMap			= new Dictionary<int, object>();
	private Dictionary<int, object>					cupTeamTableMap						= new Dictionary<int, object>();
	private Dictionary<int, object>					singleLeagueScheduleTableMap		= new Dictionary<int, object>();
	private Dictionary<int, object>					announceMentTableMap				= new Dictionary<int, object>();
	private Dictionary<int, object>					soundTableMap						= new Dictionary<int, object>();
	/// <summary>
	/// Each key maps to its own List&lt;object&gt;, which has to be created before the first row
	/// for that key is added; reading an absent key through the indexer throws
	/// KeyNotFoundException, while TryGetValue returns false.
	/// </summary>
	private Dictionary<int, List<object>>			soundGroupMap						= new Dictionary<int, List<object>>();
	
	public Dictionary<int, object>					formationMap						= new Dictionary<int, object>();
	public Dictionary<int, object>					shopMap								= new Dictionary<int, object>();
	public Dictionary<string, object>				billingCodeMap						= new Dictionary<string, object>();
	public Dictionary<int, object>					specialPlayerFunctionTableMap		= new Dictionary<int, object>();
	public Dictionary<int, object>					specialStageMap						= new Dictionary<int, object>();
	public Dictionary<int, object>					specialStageMissionMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					specialStageTeamMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					SystemFriendMap						= new Dictionary<int, object>();
	
	public Dictionary<int, object>					emblemMap							= new Dictionary<int, object>();
	/// <summary>
	/// Card map plus separate lists for the special, rare, elite, master and legend groups, each
	/// created empty.
	/// </summary>
	public Dictionary<int, object>					playerCardMap						= new Dictionary<int, object>();
	public List<object>								playerSpecialCardList				= new List<object>();
	public List<object>								playerRareCardList					= new List<object>();
	public List<object>								playerEliteCardList					= new List<object>();
	public List<object>								playerMasterCardList				= new List<object>();
	public List<object>								playerLegendCardList				= new List<object>();
	
	/// <summary>
	/// Same nesting as soundGroupMap: each int key maps to a list that must exist before rows are
	/// added to it.
	/// </summary>
	public Dictionary<int, List<object>>			playerCardGradeMap					= new Dictionary<int, List<object>>();
	/// <summary>
	/// Int keys mapping to plain strings.
	/// </summary>
	public Dictionary<int, string>					cardbookNationMap					= new Dictionary<int, string>();
	public Dictionary<int, string>					cardbookClubMap						= new Dictionary<int,string>();
	
	/// <summary>
	/// Private map, created empty and not serialized.
	/// </summary>
	private Dictionary<int, object>					MiniGameDataTableMap				= new Dictionary<int, object>();
	
	
	public Dictionary<int, object>					PotentialTableMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					PotentialGaugeTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					ManagerTableMap						= new Dictionary<int, object>();
	
	public Dictionary<int, object>					CreateTeamTableMap					= new Dictionary<int, object>();
	
	/// <summary>
	/// Separate pack maps for player, uniform and magic box cards.
	/// </summary>
	public Dictionary<int, object>					playerCardPackMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					uniformCardPackMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					magicBoxCardPackMap					= new Dictionary<int, object>();
	
	/// <summary>
	/// Uniform cards as a map plus special and rare lists.
	/// </summary>
	public Dictionary<int, object>					itemUniformCardMap					= new Dictionary<int, object>();
	public List<object>								itemUniformSpecialList				= new List<object>();
	public List<object>								itemUniformRareList					= new List<object>();
	
	public Dictionary<int, object>					itemShoesCardMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					itemMaskCardMap						= new Dictionary<int, object>();
	public Dictionary<int, object>					itemFunctionCardMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					itemBoostCardMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					goldTableMap						= new Dictionary<int, object>();
	
	/// <summary>
	/// Private static slots shared by all instances and never serialized; each holds its type's
	/// default value until assigned.
	/// </summary>
	private static ItemGoldCard staticItemGoldCard;
	private static ItemCashCard staticItemCashCard;
	private static ItemBallPointCard staticItemBallPointCard;
	private static ItemSocialPointCard staticItemSocialPointCard;
	private static ItemMultiTicketCard staticItemMultiTicketCard;
	
	/// <summary>
	/// Item card lists typed as object, each created empty.
	/// </summary>
	public List<object>								myAllItemCardList					= new List<object>();
	public List<object>								myFixedItemCardList					= new List<object>();
	
	/// <summary>
	/// Manager and player card maps keyed by long ids.
	/// </summary>
	public Dictionary<long, object>					myAllManagerCardMap					= new Dictionary<long, object>();
	public Dictionary<long, object>					myAllPlayerCardMap					= new Dictionary<long, object>();
	
	/// <summary>
	/// Four string-keyed levelup maps; a lookup uses a string key, so an int id must be turned into
	/// text first.
	/// </summary>
	public Dictionary<string, object>				levelupMap							= new Dictionary<string,object>();
	public Dictionary<string, object>				levelupExMap						= new Dictionary<string, object>();
	public Dictionary<string, object>				levelupIndexMap						= new Dictionary<string,object>();
	public Dictionary<string, object>				levelupExIndexMap					= new Dictionary<string,object>();
	public Dictionary<int, object>					ChargeTableMap						= new Dictionary<int, object>();
	/// <summary>
	/// Nested like soundGroupMap: one list per int key.
	/// </summary>
	public Dictionary<int, List<object>>			ChargeTable2Map						= new Dictionary<int, List<object>>();
	public Dictionary<int, object>					ChargeTable3Map						= new Dictionary<int, object>();
	public Dictionary<int, object>					ChargeTable4Map						= new Dictionary<int, object>();
	public Dictionary<int, object>					MaskMaterialMap						= new Dictionary<int, object>();
    /// <summary>
    /// Three levels of nesting: an int key, then another int key, then a list of TutorialTable
    /// rows; each inner dictionary and list must exist before rows can be added beneath it.
    /// </summary>
    public Dictionary<int, Dictionary<int, List<TutorialTable>>>    TutorialTableMap    = new Dictionary<int, Dictionary<int, List<TutorialTable>>>();
	
	public Dictionary<int, object>					tutorialRewardMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					buyEvent1Map						= new Dictionary<int, object>();
	public Dictionary<int, object>					collaboAnimationRewardMap			= new Dictionary<int, object>();
	public Dictionary<int, object>					collaboTeamTableMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					monthlyAttendanceRewardTableMap		= new Dictionary<int, object>();
	public Dictionary<int, object>					rewardViewTableMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					shopCommentMap						= new Dictionary<int, object>();
	public Dictionary<int, object>					ResetChargeTableMap					= new Dictionary<int, object>();

	/// <summary>
	/// Three VIP tables, each keyed by int with object rows.
	/// </summary>
	public Dictionary<int, object>					VIPbuffTableMap						= new Dictionary<int, object>();
	public Dictionary<int, object>					VIPgradeTableMap					= new Dictionary<int, object>();
	public Dictionary<int, object>					VIPshopbuyableTableMap				= new Dictionary<int, object>();

	public Dictionary<int, object>					CombineMileageTableMap				= new Dictionary<int, object>();
	
	/// <summary>
	/// Cup tables typed with their row classes, so lookups need no cast.
	/// </summary>
	public Dictionary<int, CupCutInTable>			cupCutInTableMap					= new Dictionary<int, CupCutInTable>();
	public Dictionary<int, CupActInfo>				cupActInfoMap						= new Dictionary<int, CupActInfo>();
	public Dictionary<int, string>					cardbookTournamentActMap			= new Dictionary<int, string>();
	
	/// <summary>
	/// Private int-to-int map, created empty.
	/// </summary>
	private Dictionary<int, int>					mapActMaxInfo						= new Dictionary<int, int>();
	
	/// <summary>
	/// Cup tables typed with their row classes; cupFinishNowMap and cupFinishNowMap2 use different
	/// row types.
	/// </summary>
	public Dictionary<int, CupInfoTable>			cupinfoMap							= new Dictionary<int, CupInfoTable>();
	public Dictionary<int, CupListTable>			cupMap								= new Dictionary<int, CupListTable>();
	public Dictionary<int, CupFinishNowTable>		cupFinishNowMap						= new Dictionary<int, CupFinishNowTable>();
	public Dictionary<int, CupFinishNowTable2>		cupFinishNowMap2						= new Dictionary<int, CupFinishNowTable2>();
	public Dictionary<int, CupMissionTable>			cupmissionMap						= new Dictionary<int, CupMissionTable>();
	public Dictionary<int, CupMissionInfoTable>		cupmissioninfoMap					= new Dictionary<int, CupMissionInfoTable>();
	public Dictionary<int, CupRewardTable>			cuprewardMap						= new Dictionary<int, CupRewardTable>();
	
	public Dictionary<int, TransferMarketTable>		transferMarketMap					= new Dictionary<int, TransferMarketTable>();
	/// <summary>
	/// Private int starting at 0, kept beside transferMarketMap.
	/// </summary>
	private int										transferMarketMap_MaxIndex			= 0;
	
	/// <summary>
	/// Immediate-complete tables for rows and formulas, typed with their row classes.
	/// </summary>
	public Dictionary<int, ImmediatelyCompleteTable>	immediatelyCompleteMap			= new Dictionary<int, ImmediatelyCompleteTable>();
	public Dictionary<int, ImmediatelyCompleteFormulaTable> immediatelyCompleteFormulaMap	= new Dictionary<int, ImmediatelyCompleteFormulaTable>();
	/// <summary>
	/// One list of ScouterTable rows per int key, which must exist before rows are added.
	/// </summary>
	public Dictionary<int, List<ScouterTable>>		scouterMap							= new Dictionary<int, List<ScouterTable>>();
	public Dictionary<int, ModeopenRewardTable>		modeopenRewardMap					= new Dictionary<int, ModeopenRewardTable>();
	
	/// <summary>
	/// System localization keyed by int, UI localization keyed by string.
	/// </summary>
	public Dictionary<int, LocalizationSystemTable>	localizationSystemMap			= new Dictionary<int, LocalizationSystemTable>();
	public Dictionary<string, LocalizationUITable>	localizationUIMap				= new Dictionary<string, LocalizationUITable>();
	
	/// <summary>
	/// One static array shared by every instance, holding eleven non-printing control characters
	/// and no printable ones.
	/// </summary>
	private static char[] localizationKeyTrimChars	= new char[] { '\u0001', '\u0002', '\u0004', '\u0008', '\u0010', '\u0011', '\u0014', '\u0015', '\u0018', '\u0019', '\u001c' };
	
	/// <summary>
	/// The data map nests a string-keyed dictionary under each string key; the inner dictionary
	/// must be created before entries go into it.
	/// </summary>
	public Dictionary<string, LocalizationForTableList>	localizationForTableListMap	= new Dictionary<string, LocalizationForTableList>();
	public Dictionary<string, Dictionary<string, LocalizationForTableData>>	localizationForTableDataMap	= new Dictionary<string, Dictionary<string, LocalizationForTableData>>();
	
	/// <summary>
	/// Player localization keyed by int.
	/// </summary>
	public Dictionary<int, LocalizationForPlayer>		localizationForPlayerMap = new Dictionary<int, LocalizationForPlayer>();

	public Dictionary<int, object> CombineMileageItemTableMap					= new Dictionary<int, object>();

	/// <summary>
	/// Evolution table and evolution item map, both keyed by int.
	/// </summary>
	public Dictionary<int, object>					EvolutionTableMap				= new Dictionary<int, object>();
	public Dictionary<int, object>					evolutionItemMap				= new Dictionary<int, object>();

	/// <summary>
	/// Three separate VIP attendance maps with identical types.
	/// </summary>
	public Dictionary<int, object>					vipAttendanceRewardTableMap1	= new Dictionary<int, object>();
	public Dictionary<int, object>					vipAttendanceRewardTableMap2	= new Dictionary<int, object>();
	public Dictionary<int, object>					vipAttendanceRewardTableMap3	= new Dictionary<int, object>();

	public Dictionary<int, object>	newUser_AddedAttendanceRewardTableMap = new Dictionary<int, object>();	//출석체크 Added>NEW>NormalDay
	public Dictionary<int, object>	comeback_AddedAttendanceRewardTableMap = new Dictionary<int, object>();	//출석체크 Added>Comeback>NormalDay
	
	/// <summary>
	/// Effect map keyed by int, created empty.
	/// </summary>
	public Dictionary<int, object>	luckyBoxEffectMap = new Dictionary<int, object>();
	
	/// <summary>
	/// StartUp-typed maps held apart from localizationUIMap and localizationSystemMap; the two
	/// pairs use different value types, so no entry is shared between them.
	/// </summary>
	public Dictionary<string, LocalizationUITable_StartUp>	localizationUIMap_StartUp = new Dictionary<string, LocalizationUITable_StartUp>();
	public Dictionary<int, LocalizationSystemTable_StartUp>	localizationSystemMap_StartUp = new Dictionary<int, LocalizationSystemTable_StartUp>();
}
