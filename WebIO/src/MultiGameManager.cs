/*
 * Runs a two-player online match over a relay server: it pairs two players, picks one as master
 * and one as challenger, and steps both through a handshake state machine until the match scene is
 * loaded on each side. During play the master records snapshot frames and timed events, broadcasts
 * them in batches, and both devices play the same data back slightly behind real time, so both
 * screens show the master's simulation. Relay callbacks only copy incoming messages into one of
 * two lists under a lock; ProcessRelayData swaps lists and decodes each message by its leading
 * command string, and messages built inside callbacks are queued the same way for
 * UpdateSendMsgData. UpdateMulti does the recording, interpolation, event firing, HUD clock and
 * end-of-match steps, and SendGameData serializes what the master produced. A downloaded replay
 * file is parsed into the same frame and event lists and played back by the same code.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

// means, relay or multigame
public class MultiGameManager : MonoBehaviour 
{
	#region Variable
	// singletone
	private static MultiGameManager _instance;
	/// <summary>
	/// Lazily resolves the singleton: first a scene search for an existing component, and only if
	/// none is found, a new GameObject carrying one. Awake marks that object DontDestroyOnLoad, so
	/// the instance and all its queues survive the scene load that EnterInGameScene starts when a
	/// match begins.
	/// </summary>
	public static MultiGameManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(MultiGameManager)) as MultiGameManager;
				if (_instance == null)
				{
					GameObject go = new GameObject("MultiGameManager");
					_instance = go.AddComponent<MultiGameManager>();
				}
			}
			
			return _instance;		
		}
	}
	
	// determines destroy
	public static bool destroyThis = false;
	
	// determines network acting state
	public static bool multiGame = false;
	/// <summary>
	/// True only while UpdateMulti is applying recorded state (from just after the recording step
	/// to the end of the method); IsMultiGameSetState lets other code tell playback-driven changes
	/// apart from its own.
	/// </summary>
	public static bool multiGameSetState = false;
	/// <summary>
	/// True while a downloaded replay plays: StartGamePlay then keeps the frame and event lists
	/// that LoadReplayFile filled, the playback delay drops to zero, and the one-time checks on
	/// START_SECOND_HALF and END_GAME are bypassed. EndGamePlay resets it to false.
	/// </summary>
	public static bool bigMatchReplay = false;
	
	/// <summary>
	/// Seconds between the real start of a half and the moment played-back game time reaches zero
	/// (used in PlayGameSetting and the START_SECOND_HALF handler). Because of it, playback trails
	/// recording, so frames sent in batches every sendGameDataWaitTime can arrive before their time
	/// comes. Replays use 0 instead.
	/// </summary>
	public static float multiGameDelayTime = 1.5f;
	
	public static float matchingWaitTotalTime = 30f;
	/// <summary>
	/// Length of the loading countdown that LoadComplete shows: the popup receives
	/// enterInGameStartTime plus this value minus the current real time, floored at zero.
	/// </summary>
	public static float loadingWaitTotalTime = 30f;
	public static float otherPingWaitTotalTime = 5f;
	/// <summary>
	/// OnApplicationPause treats a resume after more than this value minus 2 seconds (8 seconds
	/// with the value here) as giving up the match.
	/// </summary>
	public static float reconnectPlayerWaitTotalTime = 10f;
	
	/// <summary>
	/// Minimum Time.time gap between two relayGame sends in SendGameData; anything recorded in
	/// between goes out together in the next send.
	/// </summary>
	public static float sendGameDataWaitTime = 0.2f;
	
	// determines netchat room master, all game
	public static MultiUserType myMultiType = MultiUserType.NONE;
	/// <summary>
	/// Match clock in displayed seconds. UpdateMulti recomputes it from played-back game time
	/// unless stopHudTime is set; second-half values start from 45*60.
	/// </summary>
	public static float hudTime = 0f;
	
	/// <summary>
	/// Sent to the peer in mydevice and invitematch messages and compared with the peer's value by
	/// the role rule in ProcessRelayData to decide which side becomes master.
	/// </summary>
	public int myRamSize = 0;
	
	/// <summary>
	/// Steps of the match flow in the order the code moves through them: matching (2 to 5),
	/// play-channel setup (6 to 10), server ready exchange (11 to 14), scene loading and start (15
	/// to 19), then GAME_RESULT once EndGamePlay runs. ProcessRelayData decodes a command only in
	/// the state that expects it, so a message arriving in any other state is read past and
	/// dropped. FAIL is cleared back to NONE by UpdateMatching.
	/// </summary>
	public enum NETSTATE
	{
		FAIL = 0,
		NONE = 1,
		RANDOM_FIND_MATCH_CHANNEL = 2,
		RANDOM_WAIT_MATCH_PLAYER = 3,
		RANDOM_MATCH_MASTER = 4,
		INVITE_WAIT_MATCH_PLAYER = 5,
		PLAY_CHANNEL_FIND_PLAY_CHANNEL = 6,
		PLAY_CHANNEL_WAIT_INVITE_PLAY_CHANNEL = 7,
		PLAY_CHANNEL_WAIT_INVITE = 8,
		PLAY_CHANNEL_WAIT_READY = 9,
		PLAY_CHANNEL_READY_COMPLETE = 10, // temp state
		READY_MASTER_WAIT_SERVER_READY_STATE = 11,
		READY_MASTER_WAIT_CHALLENGER_READY_STATE= 12,
		READY_CHALLENGER_WAIT_SERVER_READY_STATE = 13,
		READY_CHALLENGER_WAIT_MASTER_COMPLETE = 14,
		ENTER_INGAME = 15,
		INGAME_WAIT_LOAD_COMPLETE = 16,
		INGAME_LOAD_COMPLETE_CHALLENGER = 17, // temp state
		INGAME_WAIT_PLAY_GAME = 18,
		INGAME_PLAY_GAME = 19,
		GAME_RESULT = 20,
	}
	/// <summary>
	/// One player's recorded appearance in a frame. WriteBufferGameData, the relayGame decoder and
	/// the replay loader all handle these fields one by one in the same order, so adding a field
	/// means changing all three together.
	/// </summary>
	public class MultiPlayerInfo
	{
		public Vector3 playerMiniPos = Vector3.zero;
		
		public string animName = string.Empty;
		public bool flipX = false;
		
		public float staminaRate = 1f;
		
		public bool ownBall = false;
		
		public bool bigFace = false;
	}
	/// <summary>
	/// Recorded ball, ball shadow and trail state for one frame; playback lerps position, scale,
	/// rotation and shadow, and takes showTrail and trailColor from the earlier frame of each pair.
	/// </summary>
	public class MultiBallInfo
	{
		public Vector3 ballMiniPos = Vector3.zero;
		public float ballMiniScale = 1f;
		
		public Vector3 ballMiniShadowPos = Vector3.zero;
		public float ballMiniShadowScale = 1f;
		
		public float ballRotationSpeed = 0f;
		
		public bool showTrail = false;
		public Color trailColor;
	}
	/// <summary>
	/// Snapshot of the ball and both sides' 11 players at one game time. Game times of 1000 and
	/// above belong to the second half, which keeps frames from both halves in one ascending order.
	/// The player arrays start with null slots, and every slot must be filled before UpdateMulti
	/// reads the frame.
	/// </summary>
	public class MultiGameFrameInfo
	{
		public float currentGameTime = 0f;
		
		public MultiPlayerInfo[] myTeamPlayerInfos = new MultiPlayerInfo[11] ;
		public MultiPlayerInfo[] enemyTeamPlayerInfos = new MultiPlayerInfo[11] ;
		public MultiBallInfo ballInfo = new MultiBallInfo();
	
		/// <summary>
		/// Estimated bytes per frame on the wire, used only by SendGameData to decide whether a
		/// send must be split; the real size changes with the lengths of animation and team name
		/// strings.
		/// </summary>
		public static int byteLength = 667;
	}
	/// <summary>
	/// SetMaster and SetChallenger store the role in the static myMultiType, which MultiGameMaster
	/// tests so that only the master queues events and records frames.
	/// </summary>
	public enum MultiUserType
	{
		NONE = 0,
		MASTER = 1,
		CHALLENGER = 2,
		OBSERVER = 3,
	};
	/// <summary>
	/// Time-ordered playback frames. The master appends its own frames in SendGameData and the
	/// challenger appends decoded relayGame frames; UpdateMulti removes a frame once playback has
	/// moved past the frame after it.
	/// </summary>
	private List<MultiGameFrameInfo> multiGameInfoList = new List<MultiGameFrameInfo>();
	
	/// <summary>
	/// GIVEUP makes every send path return early; DISCONNECT_RELAY_SERVER makes CallbackJoinChannel
	/// treat a rejoin during play as a reconnect instead of a failure.
	/// </summary>
	public enum ERROR_STATE
	{
		NONE = 0,
		WAIT_LOAD_OTHER_PLAYER = 1,
		WAIT_RECONNECT_OTHER_PLAYER = 2,
		GIVEUP_OTHER_PLAYER = 3,
		GIVEUP = 4,
		WAIT_GIVUP_ENDGAME = 5,
		DISCONNECT_RELAY_SERVER = 6,
	}
	
	/// <summary>
	/// A timed one-shot event with generic payload slots. What dataF1 to dataS1 mean depends on
	/// eventType and is fixed by the Add method that fills them and the UpdateMulti branch that
	/// reads them. Player indexes in dataI1 or dataI2 use the master's view: 0 to 10 for its own
	/// side and 100 to 110 for its opponent, and each receiver maps them to its own arrays.
	/// </summary>
	public class EventFrameInfo
	{
		/// <summary>
		/// These values travel as plain ints, so the number of every existing member must stay the
		/// same for sender and receiver to agree.
		/// </summary>
		public enum EventType
		{
			SHOW_OFFSIDELINE = 0,
			HIDE_OFFSIDELINE = 1,
			SHOW_REFEREE = 2,
			PLAYER_NAME_EFFECT = 3, 
			GOALIN_EFFECT = 4,
			ATTACK_ARROW = 5,
			START_SECOND_HALF = 6,
			UPDATE_TOP_HUD = 7,
			PLAYER_BALLOONSPEECH = 8,
			SHOW_CORNERKICK_BALLOON = 9,
			HIDE_CORNERKICK_BALLOON = 10,
			END_GAME = 11,
			SHOW_CLONE_PLAYER = 12,
			HIDE_CLONE_PLAYER = 13,
			PLAY_SOUND = 14,
			STOP_SOUND = 15,
			PLAY_MENT_SOUND = 16,
			PLAY_TEAM_SOUND = 17,
			PLAY_TEAM_MENT_SOUND = 18,
			SHOW_PRESS_EFFECT = 19,
			HIDE_PRESS_EFFECT = 20,
			SHOW_GOALPOST_HIT_EFFECT = 21,
			SHOW_COMMON_EFFECT = 22,
			HIDE_COMMON_EFFECT = 23,
		}
    	
		/// <summary>
		/// Estimated bytes per event for the split decision in SendGameData; a long dataS1, such as
		/// the JSON text of SHOW_COMMON_EFFECT, makes a real event much larger.
		/// </summary>
		public static int byteLength = 30;
		
		public float currentGameTime = 0f;
		public int eventType = 0;
		
		public float dataF1;
		public float dataF2;
		public float dataF3;
		
		public int dataI1;
		public int dataI2;
		
		public bool dataB1 = false;
		
		public string dataS1 = string.Empty;
	}
	
	/// <summary>
	/// Pending playback events other than clone avatar events; UpdateMulti applies each one when
	/// its time is reached and then removes it.
	/// </summary>
	private List<EventFrameInfo> multiGameEventInfoList = new List<EventFrameInfo>();
	/// <summary>
	/// One time-ordered list per player slot holding only SHOW_CLONE_PLAYER and HIDE_CLONE_PLAYER
	/// events, kept apart so each slot can interpolate between its own consecutive entries.
	/// StartGamePlay allocates them outside replays, LoadReplayFile does it for replays, and
	/// EndGamePlay sets them to null.
	/// </summary>
	private List<EventFrameInfo>[ ] multiMyCloneAvatarInfoList = new List<EventFrameInfo>[11];
	private List<EventFrameInfo>[ ] multiEnemyCloneAvatarInfoList = new List<EventFrameInfo>[11];
	
	/// <summary>
	/// Whether the master's last snapshot had a visible clone in each slot; it lets the recorder
	/// emit exactly one HIDE_CLONE_PLAYER when the clone goes away.
	/// </summary>
	public bool[] myClones = new bool[11];
	public bool[] enemyClones = new bool[11];
	
	public bool inGameLoadComplete = false;
	/// <summary>
	/// Set during playback from the earlier frame of the current pair: 0 to 10 for myPlayers, 100
	/// to 110 for enemyPlayers, and -1 when no player held the ball.
	/// </summary>
	public int currentBallOwnerIndex = -1;
	/// <summary>
	/// Zone whose sound UpdateMulti last played: 1 middle, 2 the end this side attacks toward, 3
	/// the other end. Starting at -1 makes the first playback update play a sound.
	/// </summary>
	private int bgmType = -1;
	
	/// <summary>
	/// Frames and events the master produced since its last send. SendGameData copies them into the
	/// playback lists and WriteBufferGameData removes each item once it has been written to a
	/// message.
	/// </summary>
	private List<MultiGameFrameInfo> sendMultiGameInfoList = new List<MultiGameFrameInfo>();
	private List<EventFrameInfo> sendMultiGameEventInfoList = new List<EventFrameInfo>();
	
	/// <summary>
	/// The last SHOW_OFFSIDELINE applied during playback; it is the starting point when the line is
	/// slid toward the next pending SHOW_OFFSIDELINE, and HIDE_OFFSIDELINE sets it back to null.
	/// </summary>
	private EventFrameInfo offsideLineInfo = null;
	
	private float currentTime = 0f;
	private float currentRealTime = 0f;
	
	/// <summary>
	/// Game time of the master's last snapshot; UpdateMulti records again only once game time is
	/// more than 0.0666 past it.
	/// </summary>
	private float saveMultiLastRecordTime = 0f;
	/// <summary>
	/// Whether the master's last recorded offside event was a show, so a single HIDE_OFFSIDELINE is
	/// emitted when the line disappears.
	/// </summary>
	private bool showOffsideLine = false;
	private Player showCornerkickBalloonPlayer = null;
	private float prevGameTime = 0f;
	
	public bool playingSecondHalf = false;
	
	// hud time
	private float startGameRealTime = 0f;
	/// <summary>
	/// Real-time base for GetCurrentGamePlayTime, reset by PlayGameSetting and StartSecondHalf.
	/// </summary>
	private float realGamePlayTime = 0f;
	/// <summary>
	/// Real time at which played-back game time is zero for the current half: the half's start plus
	/// multiGameDelayTime.
	/// </summary>
	private float replayPlayTime = 0f;
	/// <summary>
	/// Real time the second half began on the master, rebuilt from the START_SECOND_HALF payload.
	/// </summary>
	private float replaySecondPlayTime = 0f;
	/// <summary>
	/// Set by AddStartSecondHalf; from then on, events timestamped while play is in the second half
	/// get +1000.
	/// </summary>
	private bool sendStartSecondHalf = false;
	/// <summary>
	/// Freezes hudTime after a HALFTIME or GAMEFINISH referee event until START_SECOND_HALF clears
	/// it.
	/// </summary>
	private bool stopHudTime = false;
	/// <summary>
	/// Played-back game time of the previous update, used to find the one update in which the
	/// 45-minute mark is crossed.
	/// </summary>
	private float replayPrevPlayTime = 0f;
	/// <summary>
	/// Maps the master's uniqId from a looping PLAY_SOUND to the id this device's SoundManager gave
	/// the sound, so STOP_SOUND and EndGamePlay can stop it.
	/// </summary>
	private Dictionary<int,int> loopSoundMap = new Dictionary<int, int>();
	/// <summary>
	/// Master-side real-time deadlines set 2 seconds after sending playgame, START_SECOND_HALF,
	/// endgameinfo and END_GAME; the matching receive message sets each back to -1, which means
	/// nothing is outstanding.
	/// </summary>
	private float sendStartGameEventTime = -1f;
	private float sendStartSecondHalfEventTime = -1f;
	private float sendEndGameInfoEventTime = -1f;
	private float sendEndGameEventTime = -1f;
	
	/// <summary>
	/// The master attacks right in the first half and left in the second; the challenger the
	/// reverse. UpdateMulti reads it to pick the zone sound.
	/// </summary>
	public bool bMyTeamAttackDirectionIsLeft = false;
	
	public bool bEnemyGiveUp = false;

	private int netCurrentChannel = -1;
	/// <summary>
	/// Current step of the match flow; see NETSTATE.
	/// </summary>
	public NETSTATE netState = NETSTATE.NONE;
	
	/// <summary>
	/// Real time the match scene load began, the base of the loading countdown in LoadComplete.
	/// </summary>
	private float enterInGameStartTime = 0f;
	
	private float nextPingPongTime = 0f;
	/// <summary>
	/// Updated by CallbackRelayMessage whenever a message under the peer's team name arrives.
	/// </summary>
	private float lastReceiveOtherPlayerMsgTime = 0f;
	
	/// <summary>
	/// Lets UpdateMulti send the end request to the server only once per match; PlayGameSetting
	/// clears it.
	/// </summary>
	private bool sendServerEndPacket = false;
	
	// zoomcamera control
	public Player[ ] myPlayers = null;
	public Player[ ] enemyPlayers = null;
	public Ball ball = null;
	public MiniMapPlay minimapPlay = null;
	
	// game infomation
	public string gameMyTeamName = string.Empty;
	public string gameMyKakaoId = string.Empty;
	
	/// <summary>
	/// Scores as this device sees them, filled from UPDATE_TOP_HUD events; the challenger swaps the
	/// master's two values.
	/// </summary>
	public int myTeamScore = 0;
	
	public int enemyTeamScore = 0;
	
	// network rella save data
	public class SaveRelayInfo
	{
		public string saveName = string.Empty;
		public int saveMsgType = 0;
		public byte[ ] saveMsg = null;
	}
	/// <summary>
	/// Wraps a list so two instances can be swapped by reference between the callback that fills
	/// one and ProcessRelayData, which drains the other.
	/// </summary>
	private class SaveRelayLockInfo
	{
		public List<SaveRelayInfo> saveRelayInfoList = new List<SaveRelayInfo>();
	}
	
	/// <summary>
	/// Double buffer for incoming relay messages: CallbackRelayMessage adds only to the instance
	/// that is not saveRelayLockInfoCur, ProcessRelayData reads only saveRelayLockInfoCur, and the
	/// swap and the add both happen under saveRelayInfoListLock.
	/// </summary>
	private SaveRelayLockInfo saveRelayLockInfo1 = new SaveRelayLockInfo();
	private SaveRelayLockInfo saveRelayLockInfo2 = new SaveRelayLockInfo();
	private SaveRelayLockInfo saveRelayLockInfoCur = null;
	/// <summary>
	/// Size of the filling list after its last add; ProcessRelayData checks it before taking the
	/// lock, so the lock is only taken when a swap has something to hand over.
	/// </summary>
	private int saveRelayInfoListCount = 0;
	
	private readonly object saveRelayInfoListLock = new object();
	
	private float appPauseTime = 0f;
	
	private bool appPause = false;
	private float matchingStartTime = -1f;
	
	/// <summary>
	/// Resumes counted during the current match; with myPlayerDisconnectCount, a total of three
	/// forces a give-up in OnApplicationPause.
	/// </summary>
	private int myPlayerPauseCount = 0;
	private int myPlayerDisconnectCount = 0;
	private int enemyPlayerDisconnectCount = 0;
	
	/// <summary>
	/// Set when a relay rejoin during play finds no peer in the channel.
	/// </summary>
	private bool reserveLeaveChannel = false; // ex) player die or drop
	/// <summary>
	/// Set when a relay rejoin during play finds the peer again.
	/// </summary>
	private bool reserveClosePopup = false;
	
	/// <summary>
	/// True on the master. It selects which side of every mirrored mapping applies: index decoding,
	/// score order, attack direction and acknowledgement handling.
	/// </summary>
	private bool netRoomMaster = false;
	
	/// <summary>
	/// Time.time of the last relayGame send.
	/// </summary>
	private float netLastSendGameDataTime = 0f;
	
	/// <summary>
	/// 0 for random matching, otherwise the type given to StartInviteMatching or StartInviteReply;
	/// passed to the server requests and used to pick which counters NetLiveBattleEndResult
	/// adjusts.
	/// </summary>
	public int netBattleType = 0;
	
	public string netOtherPlayerTeamName = string.Empty;
	private string netOtherPlayerKakaoId = string.Empty;
	
	/// <summary>
	/// On the challenger, each flag means that event has been handled and acknowledged once, so a
	/// repeated copy is ignored. On the master, each means the challenger's acknowledgement has
	/// arrived, and WaitEndGame waits for all four.
	/// </summary>
	private bool receiveStartGameEvent = false;
	private bool receiveStartSecondHalfEvent = false;
	private bool receiveEndGameInfoEvent = false;
	private bool receiveEndGameEvent = false;
	
	/// <summary>
	/// Master's copies of the last second-half, end-information and end-game payloads, kept until
	/// the matching receive message clears them.
	/// </summary>
	private EventFrameInfo sendStartSecondhalfEventData = null;
	private byte[ ] sendEndGameInfoEventData = null;
	private EventFrameInfo sendEndGameEventData = null;

	// gamedata return var
	public int gameResult = 0; // 0 none or error, 1 victory, 2 defeat, 3 draw

	/// <summary>
	/// Marks which step set FAIL: 1 invited channel or peer mismatch, 3 channel join in an
	/// unexpected state, 4 or 5 readycomplete from an unexpected name, 6 matchok names that fit
	/// neither role.
	/// </summary>
	private int failNumber = 0;
	
	/// <summary>
	/// When random matching started waiting alone; UpdateMatching restarts the channel search 2
	/// seconds later, and CallbackSystemMessage can push it later.
	/// </summary>
	private float joinChannelTime = 0f;
	private float matchMasterTime = 0f;
	
	/// <summary>
	/// UpdateMatching abandons an invitation 10 seconds after this.
	/// </summary>
	private float inviteStartTime = 0f;
	/// <summary>
	/// Channel number from the master's inviteplay; CallbackJoinChannel accepts the join only for
	/// this channel.
	/// </summary>
	private int inviteChannelNo = -1;
	
	public DateTime nextMinGameDate; // gamate mode limit
	
	/// <summary>
	/// Battle id the challenger reads from readyserver and passes to its server ready, start and
	/// end requests.
	/// </summary>
	public long battleUniqNumber = -1;
	
	// network gameplay save data
	private class SendWaitInfo
	{
		// network data send
		public byte[ ] sendData = null;
		/// <summary>
		/// Whether the relay should echo the message; ignored when the message is sent as a
		/// whisper.
		/// </summary>
		public bool echoOpt = false;
		public bool bWhisperMsg = false;
		public string whisperTargetName = string.Empty;
	}
	/// <summary>
	/// Wraps a list so the two outgoing buffers can be swapped by reference.
	/// </summary>
	private class SendWaitLockInfo
	{
		public List<SendWaitInfo> sendWaitList = new List<SendWaitInfo>();
	}
	
	/// <summary>
	/// Double buffer for outgoing messages built in relay callbacks: SendThreadSyncMessage fills
	/// the instance that is not sendWaitLockInfoCur, and UpdateSendMsgData sends and clears the
	/// current one.
	/// </summary>
	private SendWaitLockInfo sendWaitLockInfo1 = new SendWaitLockInfo();
	private SendWaitLockInfo sendWaitLockInfo2 = new SendWaitLockInfo();
	private SendWaitLockInfo sendWaitLockInfoCur = null;
	/// <summary>
	/// 1 MB scratch buffer shared by every message writer outside CallbackJoinChannel. Each message
	/// is copied to an exact-size array before it is sent, so the next writer can reuse the buffer
	/// from position 0.
	/// </summary>
	private byte[ ] sendDataBuffer = new byte[1024*1024];
	/// <summary>
	/// Separate 1 KB scratch buffer used only inside CallbackJoinChannel, so messages built there
	/// do not write over sendDataBuffer.
	/// </summary>
	private byte[ ] sendDataBuffer2 = new byte[1024];
	private int sendWaitListCount = 0;
	
	private readonly object sendWaitListLock = new object();
	
	public ERROR_STATE errorState = ERROR_STATE.NONE;
	/// <summary>
	/// Set to 5 seconds after the moment a give-up is declared.
	/// </summary>
	private float errorDestTime = 0f;
	
	/// <summary>
	/// True between StartGamePlay and EndGamePlay; UpdateMulti does nothing outside that span.
	/// </summary>
	private bool bGamePlay = false;
	/// <summary>
	/// True while the server end request is pending; IsEndGameSuccess returns its negation and
	/// NetLiveBattleEndResult clears it on success.
	/// </summary>
	private bool bWaitEndGameResult = false;
	#endregion

	#region Function
	// for check destroy
	void OnDestroy()
	{
		// Static, so the flag can still be read after this object is gone without reaching the
		// destroyed instance.
		destroyThis = true;
	}
	
	/// <summary>
	/// Returns the match flow to idle; relay and game state are left as they are.
	/// </summary>
	public void GotoFirstSceneByNetworkError()
	{
		netState = NETSTATE.NONE;
		matchingStartTime = -1f;
	}
	
	// Called when app loses focus or comes back
	void OnApplicationPause(bool pauseStatus) 
	{
		// Going to the background only records the moment; everything is decided on resume.
		if (pauseStatus)
		{
			appPause = true;
			appPauseTime = Time.realtimeSinceStartup;
		}
		else
		{
			if (appPause)
			{
				// Every resume counts, and the count is reset by StartGamePlay and
				// PlayGameSetting.
				myPlayerPauseCount++;
				float currentTime = Time.realtimeSinceStartup;
				float diffTime = currentTime - appPauseTime;
				
				if (netState == NETSTATE.INGAME_PLAY_GAME)
				{
					// Give up when the pause outlasted the reconnect allowance minus 2 seconds
					// (over 8 seconds here), or when pauses plus disconnects reach 3. Example: a
					// third resume with no disconnects qualifies even after a 1-second pause.
					if (diffTime > reconnectPlayerWaitTotalTime-2f || myPlayerDisconnectCount + myPlayerPauseCount >= 3)
					{
						ZoomCameraController zoomController = GameManager.Instance.zoomCameraController;
						if (zoomController != null && zoomController.multiGameDockPanel != null)
						{
							// GIVEUP stops every send path; both the state change and the popup
							// depend on the dock panel existing.
							errorState = ERROR_STATE.GIVEUP;
							errorDestTime = currentRealTime + 5f;
							zoomController.multiGameDockPanel.OpenMessageNormalPopup("기권 패배 하였습니다.");
						}
					}
				}
			}
			appPause = false;
		}
	}
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Start()
	{
		// Messages reaching these callbacks are only queued or acted on by state; decoding of
		// relay data happens later in ProcessRelayData.
		RelayManager.Instance.cbJoinChannel = CallbackJoinChannel;
		RelayManager.Instance.cbRelayMessage = CallbackRelayMessage;		
		RelayManager.Instance.cbSystemMessage = CallbackSystemMessage;
		
		// Both current pointers must be set before ProcessRelayData or UpdateSendMsgData runs,
		// since both dereference them.
		saveRelayLockInfoCur = saveRelayLockInfo1;
		sendWaitLockInfoCur = sendWaitLockInfo1;
	}	
	
	/// <summary>
	/// Drives matching timeouts from currentTime: clears a failed state, restarts random matching
	/// after 2 seconds alone in a channel, and abandons an unanswered invitation after 10 seconds.
	/// </summary>
	private void UpdateMatching()
	{
		if (netState == NETSTATE.FAIL)
		{
			// FAIL lasts a single call; clearing relay and tactics state lets a new matching start
			// from NONE.
			netState = NETSTATE.NONE;
			RelayManager.Instance.ClearState();
			TacticsManager.Instance.ClearCurrentInfo();
		}
		else if (netState == NETSTATE.RANDOM_WAIT_MATCH_PLAYER)
		{
			if (joinChannelTime+2f < currentTime)
			{
				// false skips the NONE check, since the state here is RANDOM_WAIT_MATCH_PLAYER; a
				// fresh channel search begins.
				StartRandomMatching(false);
			}
		}
		else if (netState == NETSTATE.INVITE_WAIT_MATCH_PLAYER)
		{
			if (inviteStartTime+10f < currentTime)
			{
				netState = NETSTATE.NONE;
				
				if (GameManager.Instance.mainLobby != null)
				{
					GameManager.Instance.mainLobby.CloseMultiGameMainPanelWaitPopup();
					GameManager.Instance.mainLobby.OpenNormalPopup(string.Format("\"{0}\"님이 응답이 없습니다.", netOtherPlayerTeamName), NormalPopup.ButtonsStyle.Ok);
				}
			}
		}
	}
	
	/// <summary>
	/// Swaps buffers only when the current list is empty and the other one holds items, then sends
	/// everything in the current list. With onlyCurData true it only flushes what is already
	/// current and never takes the lock.
	/// </summary>
	private void UpdateSendMsgData(bool onlyCurData)
	{
		if (onlyCurData == false && sendWaitLockInfoCur.sendWaitList.Count <= 0 && sendWaitListCount > 0)
		{
			lock(sendWaitListLock)
			{
				if (sendWaitLockInfoCur == sendWaitLockInfo1)
				{
					sendWaitLockInfoCur = sendWaitLockInfo2;
				}
				else
				{
					sendWaitLockInfoCur = sendWaitLockInfo1;
				}
				sendWaitListCount = 0;
			}
		}
		
		if (sendWaitLockInfoCur.sendWaitList.Count <= 0)
			return;
		
		for(int i=0; i<sendWaitLockInfoCur.sendWaitList.Count; ++i)
		{
			SendWaitInfo sendInfo = sendWaitLockInfoCur.sendWaitList[i];
			
			// A GIVEUP state makes SendSimpleMessage drop the message, and it is still removed by
			// the Clear below.
			SendSimpleMessage(ref sendInfo.sendData, sendInfo.echoOpt, sendInfo.bWhisperMsg, sendInfo.whisperTargetName);
		}
		
		// Clearing is needed because this list becomes the filling side again at the next swap.
		sendWaitLockInfoCur.sendWaitList.Clear();
	}
	
	/// <summary>
	/// Adds to whichever instance is not current, under the same lock as the swap, so the list
	/// being sent is never touched here.
	/// </summary>
	private void SendThreadSyncMessage(SendWaitInfo newInfo)
	{
		lock(sendWaitListLock)
		{
			if (sendWaitLockInfo1 != sendWaitLockInfoCur)
			{
				sendWaitLockInfo1.sendWaitList.Add(newInfo);
				sendWaitListCount = sendWaitLockInfo1.sendWaitList.Count;
			}
			else
			{
				sendWaitLockInfo2.sendWaitList.Add(newInfo);
				sendWaitListCount = sendWaitLockInfo2.sendWaitList.Count;
			}
		}
	}
	#endregion

	#region Game Play Function
	/// <summary>
	/// Resets per-match state and binds the minimap player and ball objects; it must run before
	/// UpdateMulti, which reads minimapPlay, myPlayers, enemyPlayers and ball on every playback
	/// update.
	/// </summary>
	public void StartGamePlay()
	{
		multiGame = true;
		multiGameSetState = false;
		hudTime = 0f;
		saveMultiLastRecordTime = 0f;
		showOffsideLine = false;
		offsideLineInfo = null;
		showCornerkickBalloonPlayer = null;
		prevGameTime = 0f;
		inGameLoadComplete = false;
		playingSecondHalf = false;

		startGameRealTime = 0f;
		realGamePlayTime = 0f;
		replayPlayTime = 0f;
		currentBallOwnerIndex = -1;
		
		myTeamScore = 0;
		enemyTeamScore = 0;
	
		sendStartSecondHalf = false;
		replayPrevPlayTime = 0f;
		stopHudTime = false;
		bgmType = -1;
		bMyTeamAttackDirectionIsLeft = false;
		bEnemyGiveUp = false;
		
		appPause = false;
		appPauseTime = 0f;
		
		myPlayerPauseCount = 0;
		myPlayerDisconnectCount = 0;
		enemyPlayerDisconnectCount = 0;
		
		// init frame info
		if (bigMatchReplay == false)
		{
			multiGameInfoList.Clear();
			multiGameEventInfoList.Clear();
		}
		
		sendMultiGameInfoList.Clear();
		sendMultiGameEventInfoList.Clear();
		
		loopSoundMap.Clear();
		
		bGamePlay = true;
		
		// getcomponent all gameobject
		minimapPlay = GameManager.Instance.m_MiniMapPlay;
		myPlayers = minimapPlay.player;
		enemyPlayers = minimapPlay.enemy;
		ball = minimapPlay.ball;
		
		for (int i = 0; i < 11; i++)
		{
			myClones[i] = false;
			enemyClones[i] = false;
			
			// Same for clone lists: a replay keeps the lists LoadReplayFile built.
			if (bigMatchReplay == false)
			{
				multiMyCloneAvatarInfoList[i] = new List<EventFrameInfo>();
				multiEnemyCloneAvatarInfoList[i] = new List<EventFrameInfo>();
			}
		}
	}

	/// <summary>
	/// Tears down match state, stops looping sounds, clears relay and tactics state and all
	/// acknowledgement bookkeeping, and leaves netState at GAME_RESULT until LeaveResultScene.
	/// </summary>
	public void EndGamePlay()
	{
		bGamePlay = false;
		minimapPlay = null;
		myPlayers = null;
		enemyPlayers = null;
		ball = null;
		showCornerkickBalloonPlayer = null;
		offsideLineInfo = null;
		
		reserveLeaveChannel = false;
		reserveClosePopup = false;
		
		multiGame = false;
		bigMatchReplay = false;
		
		for (int i = 0; i < 11; i++)
		{
			// The clone lists become null here, so a later UpdateMulti relies on the multiGame and
			// bGamePlay checks to return before it touches them.
			multiMyCloneAvatarInfoList[i] = null;
			multiEnemyCloneAvatarInfoList[i] = null;
		}
		
		// clear playerframe info
		multiGameInfoList.Clear();
		multiGameEventInfoList.Clear();
		
		// release loop sound
		foreach(KeyValuePair<int,int> getData in loopSoundMap)
		{
			SoundManager.Instance.StopSoundByUniqId(getData.Value);
		}
		
		loopSoundMap.Clear();
		
		netState = NETSTATE.GAME_RESULT;
		errorState = ERROR_STATE.NONE;
		
		RelayManager.Instance.ClearState();
		TacticsManager.Instance.ClearCurrentInfo();
		
		receiveStartGameEvent = false;
		receiveStartSecondHalfEvent = false;
		receiveEndGameInfoEvent = false;
		receiveEndGameEvent = false;
		sendStartGameEventTime = -1f;
		sendStartSecondHalfEventTime = -1f;
		sendEndGameInfoEventTime = -1f;
		sendEndGameEventTime = -1f;
		
		sendStartSecondhalfEventData = null;
		sendEndGameInfoEventData = null;
		sendEndGameEventData = null;
	}
	
	/// <summary>
	/// Called when leaving the result screen; matching can start again from NONE.
	/// </summary>
	public void LeaveResultScene()
	{
		netState = NETSTATE.NONE;
		matchingStartTime = -1f;
	}

	public void SetMultiGamePlayerType(MultiUserType setType)
	{
	    myMultiType = setType;
	}
	
	/// <summary>
	/// Reads only the static role, so it answers without an instance.
	/// </summary>
	public static bool MultiGameMaster()
	{
	    if (MultiGameManager.myMultiType == MultiUserType.MASTER)
	        return true;
	    return false;
	}
	
	public static bool IsMultiGame()
	{
		return multiGame;
	}
	
	public static bool IsMultiGameSetState()
	{
		return multiGameSetState;
	}
	
	public static bool IsBigMatchReplay()
	{
		return bigMatchReplay;
	}
	
	public bool IsPlaying()
	{
		return netState == NETSTATE.INGAME_PLAY_GAME;
	}
	
	/// <summary>
	/// Keeps the instance flag and the static role in step; code here checks both.
	/// </summary>
	public void SetMaster()
	{
	    netRoomMaster = true;
		SetMultiGamePlayerType(MultiUserType.MASTER);
	}
	
	public void SetChallenger()
	{
	    netRoomMaster = false;
		SetMultiGamePlayerType(MultiUserType.CHALLENGER);
	}
	
	/// <summary>
	/// Real seconds since the current half began, multiplied by fm._107004.v.
	/// </summary>
	public float GetCurrentGamePlayTime()
	{
		FormulaValue fm = GameManager.Instance.fm;
		return (Time.realtimeSinceStartup-realGamePlayTime) * fm._107004.v;
	}

	public void StartSecondHalf()
	{
		realGamePlayTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Every Add method follows this pattern: only the master queues, the timestamp is the minimap
	/// play time, plus 1000 once the second-half event has been queued and play is in the second
	/// half, and the event waits in sendMultiGameEventInfoList for SendGameData. Example: play time
	/// 12.5 in the second half gives 1012.5. Here dataI1 carries the referee type.
	/// </summary>
	public void AddRefereeEvent(int refereeType)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.SHOW_REFEREE;
		frameInfo.dataI1 = refereeType;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// Slot use: dataS1 sprite, dataB1 potential-text flag, dataF1 and dataF2 offsets, dataI1
	/// offset type, dataF3 scale, dataI2 player index.
	/// </summary>
	public void AddPlayerNameEffect(Player namePlayer, string spriteName, bool potentialText, float offsetX, float offsetY, int offsetType, float effectScale)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.PLAYER_NAME_EFFECT;
		frameInfo.dataS1 = spriteName;
		frameInfo.dataB1 = potentialText;
		frameInfo.dataF1 = offsetX;
		frameInfo.dataF2 = offsetY;
		frameInfo.dataI1 = offsetType;
		frameInfo.dataF3 = effectScale;
		
		// A player not on the master's side is encoded as index plus 100, e.g. slot 4 becomes 104;
		// receivers decode it by role.
		if (namePlayer.bMyTeam)
		{
			frameInfo.dataI2 = namePlayer.nMyIndex;
		}
		else
		{
			frameInfo.dataI2 = namePlayer.nMyIndex+100;
		}
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// The player index is stored as given; receivers mirror it by 100 on the challenger side, and
	/// dataB1 chooses which side vibrates.
	/// </summary>
	public void AddGoalinEffect(float delayTime, int goalinPlayerIndex, bool myTeamGoalin)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.GOALIN_EFFECT;
		frameInfo.dataF1 = delayTime;
		frameInfo.dataI1 = goalinPlayerIndex;
		frameInfo.dataB1 = myTeamGoalin;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	public void AddAttackArrow()
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.ATTACK_ARROW;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// The timestamp carries no +1000 because sendStartSecondHalf is still false when it is taken;
	/// dataF1 holds real seconds since the match began so each receiver can rebuild the second-half
	/// playback clock.
	/// </summary>
	public void AddStartSecondHalf()
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.dataF1 = Time.realtimeSinceStartup-startGameRealTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.START_SECOND_HALF;
		
		sendMultiGameEventInfoList.Add(frameInfo);
		
		// From here on the other Add methods shift second-half timestamps by 1000.
		sendStartSecondHalf = true;
	}
	
	/// <summary>
	/// Carries the master's own score in dataI1 and its opponent's in dataI2; the challenger swaps
	/// them. Also sent as the answer to recentinfo after a relay reconnect.
	/// </summary>
	public void AddUpdateTopHud()
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.UPDATE_TOP_HUD;
		frameInfo.dataI1 = GameManager.Instance.myTeamScore.v;
		frameInfo.dataI2 = GameManager.Instance.enemyTeamScore.v;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// dataS1 is the text and dataI1 the player index in the master's encoding.
	/// </summary>
	public void AddPlayerBalloonSpeech(string text, int playerIndex)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.PLAYER_BALLOONSPEECH;
		frameInfo.dataS1 = text;
		frameInfo.dataI1 = playerIndex;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// dataI1 selects the balloon word and dataI2 the player; each receiver shows it only for a
	/// player on its own side.
	/// </summary>
	public void AddShowPlayerCornerkickBalloon(int index, int playerIndex)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.SHOW_CORNERKICK_BALLOON;
		frameInfo.dataI1 = index;
		frameInfo.dataI2 = playerIndex;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	public void AddHidePlayerCornerkickBalloon()
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.HIDE_CORNERKICK_BALLOON;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	public void AddEndGame()
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.END_GAME;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// uniqId in dataI2 is the master's handle for a looping sound; receivers map it to their own
	/// SoundManager id so an AddStopSound with the same uniqId can stop it.
	/// </summary>
	public void AddPlaySound(int soundIndex, bool looping, int uniqId)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.PLAY_SOUND;
		frameInfo.dataI1 = soundIndex;
		frameInfo.dataI2 = uniqId;
		frameInfo.dataB1 = looping;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// Both variants travel, and each receiver chooses by its own gameAnnounce option; dataF1 is
	/// the delay passed to PlaySound.
	/// </summary>
	public void AddPlayMentSound(int manIndex, int womanIndex, float delayTime)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.PLAY_MENT_SOUND;
		frameInfo.dataI1 = manIndex;
		frameInfo.dataI2 = womanIndex;
		frameInfo.dataF1 = delayTime;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// dataB1 names the side that should hear the sound: receivers play it only where netRoomMaster
	/// equals this flag.
	/// </summary>
	public void AddPlayTeamMentSound(int manIndex, int womanIndex, float delayTime, bool teamMaster)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.PLAY_TEAM_MENT_SOUND;
		frameInfo.dataI1 = manIndex;
		frameInfo.dataI2 = womanIndex;
		frameInfo.dataF1 = delayTime;
		frameInfo.dataB1 = teamMaster;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// Same side rule as AddPlayTeamMentSound, with a single sound index.
	/// </summary>
	public void AddPlayTeamSound(int soundIndex, bool teamMaster)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.PLAY_TEAM_SOUND;
		frameInfo.dataI1 = soundIndex;
		frameInfo.dataB1 = teamMaster;
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// Only stops a sound that a looping PLAY_SOUND registered under the same uniqId on the
	/// receiver.
	/// </summary>
	public void AddStopSound(int uniqId)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.STOP_SOUND;
		frameInfo.dataI1 = uniqId;

		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	public void AddShowPressEffect(int playerIndex)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.SHOW_PRESS_EFFECT;
		frameInfo.dataI1 = playerIndex;

		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	public void AddHidePressEffect(int playerIndex)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.HIDE_PRESS_EFFECT;
		frameInfo.dataI1 = playerIndex;

		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// The hit position travels in dataF1 to dataF3.
	/// </summary>
	public void AddShowGoalPostHitEffect(Vector3 hitPos)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.SHOW_GOALPOST_HIT_EFFECT;
		frameInfo.dataF1 = hitPos.x;
		frameInfo.dataF2 = hitPos.y;
		frameInfo.dataF3 = hitPos.z;

		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// Twelve effect parameters do not fit the fixed slots, so they travel as a JSON array of
	/// quoted strings in dataS1, with the player index in dataI1 and the effect id in dataI2. The
	/// receiver reads the array back by position 0 to 11, so the order here must match the parse in
	/// UpdateMulti.
	/// </summary>
	public void AddShowCommonEffect(int playerIndex, int attachObjType, string resource, int rotationType, float delay, float setScale, bool ballValue, bool deleteGoalinState, int effectDeleteType, int effectAttachType, Vector3 lastDirection, int effectUniqId)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.SHOW_COMMON_EFFECT;
		frameInfo.dataI1 = playerIndex;
		frameInfo.dataI2 = effectUniqId;
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
		sb.Append("[");
		// A null or empty resource becomes "." so the array still has an element at position 1.
		resource = string.IsNullOrEmpty(resource) ? "." : resource;
		sb.Append("\"");
		sb.Append(attachObjType);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(resource);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(rotationType);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(delay);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(setScale);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(ballValue);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(deleteGoalinState);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(effectDeleteType);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(effectAttachType);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(lastDirection.x);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(lastDirection.y);
		sb.Append("\"");
		sb.Append(",");
		sb.Append("\"");
		sb.Append(lastDirection.z);
		sb.Append("\"");
		sb.Append("]");
		frameInfo.dataS1 = sb.ToString();
		
		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	public void AddHideCommonEffect(int effectUniqId)
	{
		if (MultiGameMaster() == false)
			return;
		
		float currentGameTime = minimapPlay.play_Time.v;
		if (sendStartSecondHalf && minimapPlay.playState >= MiniMapPlay.InPlay.SECOND_HALF)
			currentGameTime = minimapPlay.play_Time.v + 1000f;
		
		EventFrameInfo frameInfo = new EventFrameInfo();
		frameInfo.currentGameTime = currentGameTime;
		frameInfo.eventType = (int)EventFrameInfo.EventType.HIDE_COMMON_EFFECT;
		frameInfo.dataI1 = effectUniqId;

		sendMultiGameEventInfoList.Add(frameInfo);
	}
	
	/// <summary>
	/// Called once the local match scene has loaded. In a replay play starts at once; otherwise the
	/// challenger reports loadcomplete and waits for playgame, while the master waits for that
	/// report in UpdateMulti. Both then show a countdown popup that PlayGameSetting closes.
	/// </summary>
	public void LoadComplete()
	{
		inGameLoadComplete = true;
		
		if (bigMatchReplay)
		{
			PlayGameSetting();
			return;
		}
		
		if (netRoomMaster == false && netState == NETSTATE.INGAME_WAIT_LOAD_COMPLETE)
		{
			netState = NETSTATE.INGAME_WAIT_PLAY_GAME;
			// Echo is off; only the master, in INGAME_WAIT_LOAD_COMPLETE, acts on loadcomplete.
			SendSimpleMessage("loadcomplete", false);
		}
		
		ZoomCameraController zoomController = GameManager.Instance.zoomCameraController;
		if (zoomController != null && zoomController.multiGameDockPanel != null)
		{
			errorState = ERROR_STATE.WAIT_LOAD_OTHER_PLAYER;
			// Remaining seconds of the allowance, e.g. loading started at 100 s, allowance 30 s,
			// loaded at 112 s gives 18; Mathf.Max keeps it from going negative.
			zoomController.multiGameDockPanel.OpenMessageTimePopup("상대방이 경기장에 입장 중 입니다.\n잠시만 기다려 주세요.\n시간 초과시 무효게임이 됩니다.", Mathf.Max(0, enterInGameStartTime+loadingWaitTotalTime-Time.realtimeSinceStartup));
		}
	}
	
	/// <summary>
	/// Per-update match driver. After the start handshake it records a snapshot and derived events
	/// on the master, computes played-back game time, interpolates players and ball between the two
	/// frames around it, fires due events, steps clone avatars, updates the HUD clock and zone
	/// sound, and when END_GAME fires it sends the server end request and starts WaitEndGame.
	/// </summary>
	private void UpdateMulti()
	{
		if (MultiGameManager.multiGame == false)
		{
			return;
		}
		
		// when game system source enterin game scene complete -> wait time.
		if (netRoomMaster && inGameLoadComplete && netState == NETSTATE.INGAME_LOAD_COMPLETE_CHALLENGER)
		{
			netState = NETSTATE.INGAME_WAIT_PLAY_GAME;
			SendSimpleMessage("playgame", true);
			// Acknowledgement deadline; playgamereceive resets it to -1.
			sendStartGameEventTime = Time.realtimeSinceStartup+2f;
			return;
		}
		
		if (netState != NETSTATE.INGAME_PLAY_GAME)
		{
			return;
		}
		
		if (bGamePlay == false)
		{
			return;
		}
		
		
		UIManager uiManager = GameManager.Instance.uiManagerComp;
		
		// Recording time uses the same +1000 second-half offset as event timestamps, so frames
		// stay in ascending order across halves.
		float gameTime = minimapPlay.play_Time.v;
		if (minimapPlay.playState == MiniMapPlay.InPlay.SECOND_HALF)
			gameTime = minimapPlay.play_Time.v + 1000f;
		
		// The master records at most one snapshot per 0.0666 of game time; replays never record.
		if (bigMatchReplay == false && myMultiType == MultiUserType.MASTER && saveMultiLastRecordTime+0.0666f < gameTime)
		{
			saveMultiLastRecordTime = gameTime;
			
			MultiGameFrameInfo frameInfo = new MultiGameFrameInfo();
			frameInfo.currentGameTime = gameTime;
			
			// ball info
			frameInfo.ballInfo.ballMiniPos = ball.multiGameMiniObjPos;
			frameInfo.ballInfo.ballMiniScale = ball.multiGameMiniObjScale;
			frameInfo.ballInfo.ballMiniShadowPos = ball.multiGameMiniShadowObjPos;
			frameInfo.ballInfo.ballMiniShadowScale = ball.multiGameMiniShadowObjScale;
			frameInfo.ballInfo.ballRotationSpeed = ball.multiGameBallRotation;
			frameInfo.ballInfo.showTrail = ball.multiGameShowTrail;
			frameInfo.ballInfo.trailColor = ball.multiGameTrailColor;
			
			// player info
			Player player;
			for(int i=0; i<11; ++i)
			{
				player = minimapPlay.player[i];
				
				frameInfo.myTeamPlayerInfos[i] = new MultiPlayerInfo();
				frameInfo.myTeamPlayerInfos[i].playerMiniPos = player.multiGameMiniObjPos;
				frameInfo.myTeamPlayerInfos[i].animName = player.multiGameAvatarAnim;
				// Stamina is stored as a fraction of the maximum, e.g. 30 of 60 gives 0.5.
				frameInfo.myTeamPlayerInfos[i].staminaRate = player.playerInfo.stamina_now/player.playerInfo.stamina_max;
				frameInfo.myTeamPlayerInfos[i].ownBall = player.bOwnBall;
				frameInfo.myTeamPlayerInfos[i].bigFace = player.avatarComponent.GetScale(5).x > ZoomCameraController.headScaleMul;
				frameInfo.myTeamPlayerInfos[i].flipX = player.multiGameFlip;
				
				player = minimapPlay.enemy[i];
				
				frameInfo.enemyTeamPlayerInfos[i] = new MultiPlayerInfo();
				frameInfo.enemyTeamPlayerInfos[i].playerMiniPos = player.multiGameMiniObjPos;
				frameInfo.enemyTeamPlayerInfos[i].animName = player.multiGameAvatarAnim;
				frameInfo.enemyTeamPlayerInfos[i].staminaRate = player.playerInfo.stamina_now/player.playerInfo.stamina_max;
				frameInfo.enemyTeamPlayerInfos[i].ownBall = player.bOwnBall;
				frameInfo.enemyTeamPlayerInfos[i].bigFace = player.avatarComponent.GetScale(5).x > ZoomCameraController.headScaleMul;
				frameInfo.enemyTeamPlayerInfos[i].flipX = player.multiGameFlip;
			}
			
			sendMultiGameInfoList.Add(frameInfo);
						
			// Clone avatars: while visible, a SHOW event is emitted with every snapshot so
			// receivers can interpolate between consecutive positions, and one HIDE follows when
			// visibility ends. Alpha is sent as an int in thousandths, e.g. 0.75 becomes 750.
			for (int i = 0; i < 11; i++)
			{
				player = myPlayers[i];
				
				if (player.multiShowCloneAvatar)
				{
					// show clone avatar event
					myClones[i] = true;
					EventFrameInfo frameAddInfo = new EventFrameInfo();
					frameAddInfo.currentGameTime = gameTime;
					frameAddInfo.eventType = (int)EventFrameInfo.EventType.SHOW_CLONE_PLAYER;
					frameAddInfo.dataF1 = player.multiCloneAvatarPos.x;
					frameAddInfo.dataF2 = player.multiCloneAvatarPos.y;
					frameAddInfo.dataF3 = player.multiCloneAvatarPos.z;
					frameAddInfo.dataB1 = player.multiCloneAvatarFlipX;
					frameAddInfo.dataS1 = player.multiCloneAvatarAnim;
					frameAddInfo.dataI1 = player.nMyIndex;
					frameAddInfo.dataI2 = (int)(player.multiCloneAlpha*1000f);
					sendMultiGameEventInfoList.Add(frameAddInfo);
				}
				else if (myClones[i])
				{
					// hide clone avatar event
					myClones[i] = false;
					EventFrameInfo frameAddInfo = new EventFrameInfo();
					frameAddInfo.currentGameTime = gameTime;
					frameAddInfo.eventType = (int)EventFrameInfo.EventType.HIDE_CLONE_PLAYER;
					frameAddInfo.dataF1 = player.multiCloneAvatarPos.x;
					frameAddInfo.dataF2 = player.multiCloneAvatarPos.y;
					frameAddInfo.dataF3 = player.multiCloneAvatarPos.z;
					frameAddInfo.dataB1 = player.multiCloneAvatarFlipX;
					frameAddInfo.dataS1 = player.multiCloneAvatarAnim;
					frameAddInfo.dataI1 = player.nMyIndex;
					frameAddInfo.dataI2 = (int)(player.multiCloneAlpha*1000f);
					sendMultiGameEventInfoList.Add(frameAddInfo);
				}
				
				player = enemyPlayers[i];
				
				if (player.multiShowCloneAvatar)
				{
					// show clone avatar event
					enemyClones[i] = true;
					EventFrameInfo frameAddInfo = new EventFrameInfo();
					frameAddInfo.currentGameTime = gameTime;
					frameAddInfo.eventType = (int)EventFrameInfo.EventType.SHOW_CLONE_PLAYER;
					frameAddInfo.dataF1 = player.multiCloneAvatarPos.x;
					frameAddInfo.dataF2 = player.multiCloneAvatarPos.y;
					frameAddInfo.dataF3 = player.multiCloneAvatarPos.z;
					frameAddInfo.dataB1 = player.multiCloneAvatarFlipX;
					frameAddInfo.dataS1 = player.multiCloneAvatarAnim;
					// The opponent side uses index plus 100, matching the routing in SendGameData
					// and the relayGame decoder.
					frameAddInfo.dataI1 = player.nMyIndex+100;
					frameAddInfo.dataI2 = (int)(player.multiCloneAlpha*1000f);
					sendMultiGameEventInfoList.Add(frameAddInfo);
				}
				else if (enemyClones[i])
				{
					// hide clone avatar event
					enemyClones[i] = false;
					EventFrameInfo frameAddInfo = new EventFrameInfo();
					frameAddInfo.currentGameTime = gameTime;
					frameAddInfo.eventType = (int)EventFrameInfo.EventType.HIDE_CLONE_PLAYER;
					frameAddInfo.dataF1 = player.multiCloneAvatarPos.x;
					frameAddInfo.dataF2 = player.multiCloneAvatarPos.y;
					frameAddInfo.dataF3 = player.multiCloneAvatarPos.z;
					frameAddInfo.dataB1 = player.multiCloneAvatarFlipX;
					frameAddInfo.dataS1 = player.multiCloneAvatarAnim;
					frameAddInfo.dataI1 = player.nMyIndex+100;
					frameAddInfo.dataI2 = (int)(player.multiCloneAlpha*1000f);
					sendMultiGameEventInfoList.Add(frameAddInfo);
				}
			}
			
			// Offside: while the line is visible, a SHOW event goes out with every snapshot
			// carrying its x position and the name of the side it applies to; a single HIDE
			// follows when it disappears.
			if (minimapPlay.offsideLineSprite != null)
			{
				if(showOffsideLine && minimapPlay.multiGameShowOffsideLine == false)
				{
					EventFrameInfo frameInfo2 = new EventFrameInfo();
					frameInfo2.currentGameTime = gameTime;
					frameInfo2.eventType = (int)EventFrameInfo.EventType.HIDE_OFFSIDELINE;
					sendMultiGameEventInfoList.Add(frameInfo2);
					showOffsideLine = false;
				}
				else if(minimapPlay.multiGameShowOffsideLine)
				{
					EventFrameInfo frameInfo2 = new EventFrameInfo();
					frameInfo2.currentGameTime = gameTime;
					frameInfo2.eventType = (int)EventFrameInfo.EventType.SHOW_OFFSIDELINE;
					
					frameInfo2.dataF1 = minimapPlay.multiGameOffsideLineX;
					frameInfo2.dataS1 = minimapPlay.multiGameShowOffsideMyTeam ? gameMyTeamName : netOtherPlayerTeamName;
					
					sendMultiGameEventInfoList.Add(frameInfo2);
					
					showOffsideLine = true;
				}
			}
		}
		
		multiGameSetState = true;
		
		FormulaValue fm = GameManager.Instance.fm;
		
		// Playback time is real seconds since this half's playback base, multiplied by
		// fm._107004.v. In the first half it is negative for the first multiGameDelayTime seconds,
		// which the frame loop handles by showing the first frame.
		gameTime = (Time.realtimeSinceStartup-replayPlayTime)*fm._107004.v;
		
		if (playingSecondHalf)
		{
			gameTime += 1000f;
		}
		
		// Finds the pair of consecutive frames around gameTime and lerps between them; a frame
		// whose successor is already behind gameTime is removed, keeping the list short. With
		// fewer than two frames, or no pair around gameTime yet, nothing is moved this update.
		for(int i=0; i<multiGameInfoList.Count-1; ++i)
		{
			MultiGameFrameInfo downFrameInfo = multiGameInfoList[i];
			MultiGameFrameInfo upFrameInfo = multiGameInfoList[i+1];
			
			if (gameTime < 0 ||
				(downFrameInfo.currentGameTime <= gameTime && upFrameInfo.currentGameTime >= gameTime))
			{
				if (gameTime < 0)
				{
					downFrameInfo = multiGameInfoList[0];
					upFrameInfo = downFrameInfo;
				}
				
				float gap = upFrameInfo.currentGameTime-downFrameInfo.currentGameTime;
				
				if (gap > 0f)
				{
					// Jump check: if player 2, 6 or 10 moved in x faster than 200 units per unit
					// of game time, the earlier frame is replaced by the later one so everyone
					// snaps instead of sliding. Example: a gap of 0.0666 gives a limit of 13.32,
					// so an x jump of 20 snaps.
					float limit = 200.0f * gap;
					
					if (Mathf.Abs(upFrameInfo.myTeamPlayerInfos[2].playerMiniPos.x - downFrameInfo.myTeamPlayerInfos[2].playerMiniPos.x) > limit ||
						Mathf.Abs(upFrameInfo.myTeamPlayerInfos[6].playerMiniPos.x - downFrameInfo.myTeamPlayerInfos[6].playerMiniPos.x) > limit || 
						Mathf.Abs(upFrameInfo.myTeamPlayerInfos[10].playerMiniPos.x - downFrameInfo.myTeamPlayerInfos[10].playerMiniPos.x) > limit)
					{
						downFrameInfo = upFrameInfo;
					}
				}
				
				float inverseLerp = 1f;
				if (upFrameInfo.currentGameTime-downFrameInfo.currentGameTime > 0f)
				{
					// Fraction of the way from the earlier frame to the later one, e.g. earlier
					// 10.0, later 10.1, gameTime 10.05 gives 0.5.
					inverseLerp = (gameTime-downFrameInfo.currentGameTime)/(upFrameInfo.currentGameTime-downFrameInfo.currentGameTime);
				}
				
				MultiPlayerInfo myPlayerInfo = null;
				MultiPlayerInfo enemyPlayerInfo = null;
				Vector3 dirVector; 
				Vector3 currentPosition;
				
				currentBallOwnerIndex = -1;
				
				for (int i2 = 0; i2 < 11; i2++)
				{
					// my team
					myPlayerInfo = upFrameInfo.myTeamPlayerInfos[i2];
					dirVector = myPlayerInfo.playerMiniPos - downFrameInfo.myTeamPlayerInfos[i2].playerMiniPos;
					currentPosition = downFrameInfo.myTeamPlayerInfos[i2].playerMiniPos + dirVector*inverseLerp;
					
					Player myPlayer = myPlayers[i2];
					myPlayer.miniPlayerObj.transform.localPosition = currentPosition;
					// Discrete states (animation, flip, ball ownership, big face) come from the
					// earlier frame; positions, scales, stamina and rotation are interpolated.
					myPlayer.avatarComponent.ChangeAnimation(downFrameInfo.myTeamPlayerInfos[i2].animName, true);
					myPlayer.avatarComponent.SetFlipX(downFrameInfo.myTeamPlayerInfos[i2].flipX, true);
					
					minimapPlay.UpdateStaminaBar_AllPlayer(myPlayer.bMyTeam, myPlayer.nMyIndex, myPlayer.miniPlayerObj.transform.localPosition, downFrameInfo.myTeamPlayerInfos[i2].staminaRate+(downFrameInfo.myTeamPlayerInfos[i2].staminaRate-upFrameInfo.myTeamPlayerInfos[i2].staminaRate)*inverseLerp);

					float tempVal = downFrameInfo.myTeamPlayerInfos[i2].staminaRate*2f;
					float currentVal = upFrameInfo.myTeamPlayerInfos[i2].staminaRate*2f;
					
					myPlayer.ShowLowStaminaEffect(tempVal+(currentVal-tempVal)*inverseLerp);
					myPlayer.lowStaminaAnimatedSprite.FlipX(downFrameInfo.myTeamPlayerInfos[i2].flipX == false);
					
					// bOwnBall is swapped to the recorded value only for the label refresh and
					// then put back, so the local game's own flag is unchanged.
					bool tempBool = myPlayer.bOwnBall;
					myPlayer.bOwnBall = downFrameInfo.myTeamPlayerInfos[i2].ownBall;
					myPlayer.UpdatePlayerNameLabel();
					myPlayer.bOwnBall = tempBool;
					
					myPlayer.UpdateMiniPlayerScale(downFrameInfo.myTeamPlayerInfos[i2].bigFace);

					if (downFrameInfo.myTeamPlayerInfos[i2].ownBall)
					{
						currentBallOwnerIndex = i2;
					}
					
					// enemy
					enemyPlayerInfo = upFrameInfo.enemyTeamPlayerInfos[i2];
					dirVector = enemyPlayerInfo.playerMiniPos - downFrameInfo.enemyTeamPlayerInfos[i2].playerMiniPos;
					currentPosition = downFrameInfo.enemyTeamPlayerInfos[i2].playerMiniPos + dirVector*inverseLerp;
					
					Player enemyPlayer = enemyPlayers[i2];
					enemyPlayer.miniPlayerObj.transform.localPosition = currentPosition;
					enemyPlayer.avatarComponent.ChangeAnimation(downFrameInfo.enemyTeamPlayerInfos[i2].animName, true);
					enemyPlayer.avatarComponent.SetFlipX(downFrameInfo.enemyTeamPlayerInfos[i2].flipX, true);

					minimapPlay.UpdateStaminaBar_AllPlayer(enemyPlayer.bMyTeam, enemyPlayer.nMyIndex, enemyPlayer.miniPlayerObj.transform.localPosition, downFrameInfo.enemyTeamPlayerInfos[i2].staminaRate+(downFrameInfo.enemyTeamPlayerInfos[i2].staminaRate-upFrameInfo.enemyTeamPlayerInfos[i2].staminaRate)*inverseLerp);

					tempVal = downFrameInfo.enemyTeamPlayerInfos[i2].staminaRate*2f;
					currentVal = upFrameInfo.enemyTeamPlayerInfos[i2].staminaRate*2f;
					
					enemyPlayer.ShowLowStaminaEffect(tempVal+(currentVal-tempVal)*inverseLerp);
					enemyPlayer.lowStaminaAnimatedSprite.FlipX(downFrameInfo.enemyTeamPlayerInfos[i2].flipX == false);
					
					tempBool = enemyPlayer.bOwnBall;
					enemyPlayer.bOwnBall = downFrameInfo.enemyTeamPlayerInfos[i2].ownBall;
					enemyPlayer.UpdatePlayerNameLabel();
					enemyPlayer.bOwnBall = tempBool;
					
					enemyPlayer.UpdateMiniPlayerScale(downFrameInfo.enemyTeamPlayerInfos[i2].bigFace);
					
					if (downFrameInfo.enemyTeamPlayerInfos[i2].ownBall)
					{
						currentBallOwnerIndex = i2+100;
					}
				}
				
				// ball
				dirVector = upFrameInfo.ballInfo.ballMiniPos - downFrameInfo.ballInfo.ballMiniPos;				
				currentPosition = downFrameInfo.ballInfo.ballMiniPos + dirVector*inverseLerp;
				
				float dirScale = upFrameInfo.ballInfo.ballMiniScale - downFrameInfo.ballInfo.ballMiniScale;				
				float currentScale = downFrameInfo.ballInfo.ballMiniScale + dirScale*inverseLerp;
				
				ball.miniBallObj.transform.localPosition = currentPosition;
				ball.miniBallObj.transform.localScale = new Vector3(currentScale, currentScale, 1f);
				ball.miniBallObj.transform.localRotation = Quaternion.identity;
				
				// Trail: cleared when the earlier frame has none, otherwise extended by the ball's
				// current position moved up by 1 and slightly forward in z.
				if (downFrameInfo.ballInfo.showTrail == false)
				{
					ball.ClearTrail();
				}
				else
				{
					ball.ballTrailSpriteComp.AddPoint(ball.miniBallObj.transform.localPosition + new Vector3(0f, 1f, 0.0001f), true);
				}
				
				ball.ballTrailSpriteComp.ChangeColor(downFrameInfo.ballInfo.trailColor);
				ball.ballTrailSpriteComp.SetTickness(3f, 3f*currentScale/ZoomCameraController.ballScaleMul*0.9f);
				
				dirScale = upFrameInfo.ballInfo.ballRotationSpeed - downFrameInfo.ballInfo.ballRotationSpeed;				
				currentScale = downFrameInfo.ballInfo.ballRotationSpeed + dirScale*inverseLerp;
				
				ball.miniBallSpriteObj.transform.localRotation = Quaternion.Euler(0f, 0f, currentScale);
				
				dirVector = upFrameInfo.ballInfo.ballMiniShadowPos - downFrameInfo.ballInfo.ballMiniShadowPos;				
				currentPosition = downFrameInfo.ballInfo.ballMiniShadowPos + dirVector*inverseLerp;
				
				dirScale = upFrameInfo.ballInfo.ballMiniShadowScale - downFrameInfo.ballInfo.ballMiniShadowScale;				
				currentScale = downFrameInfo.ballInfo.ballMiniShadowScale + dirScale*inverseLerp;
				
				ball.miniBallShadowObj.transform.localPosition = currentPosition;
				ball.miniBallShadowObj.transform.localScale = new Vector3(currentScale, currentScale, 1f);
				ball.miniBallShadowObj.transform.localRotation = Quaternion.identity;
				
				break;
			}
			else
			{
				if (upFrameInfo.currentGameTime < gameTime)
				{
					multiGameInfoList.RemoveAt(i);
					--i;
				}
			}		
		}
		
		bool finishSecondHalf = false;
		bool endGame = false;
		bool offsideUpdated = false;
		
		// Applies every event whose time has come and removes it. A pending SHOW_OFFSIDELINE is
		// used to slide the line and then ends the scan; other pending events are skipped and stay
		// in the list.
		for(int i=0; i<multiGameEventInfoList.Count; ++i)
		{
			EventFrameInfo frameInfo = multiGameEventInfoList[i];
			
			// Each device shows only an offside line tagged with its own team name; one tagged
			// with the peer's name is turned into a hide before it is applied.
			if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_OFFSIDELINE && frameInfo.dataS1 == netOtherPlayerTeamName)
			{
				frameInfo.eventType = (int)EventFrameInfo.EventType.HIDE_OFFSIDELINE;
			}
			
			if (frameInfo.currentGameTime <= gameTime)
			{
				if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_OFFSIDELINE)
				{
					if ((minimapPlay.offsideLineSprite.gameObject.activeSelf) == false)
					{											
						minimapPlay.offsideLineSprite.gameObject.SetActive(true);
					}
					
					minimapPlay.offsideLineSprite.dimensions = new Vector2(4f, ball.mini2DFieldTopY-ball.mini2DFieldBottomY);
					minimapPlay.offsideLineSprite.transform.localPosition = new Vector3(frameInfo.dataF1, ball.mini2DFieldCenterY, ZoomCameraController.miniBallZ);
					
					offsideLineInfo = frameInfo;
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_OFFSIDELINE)
				{
					if ((minimapPlay.offsideLineSprite.gameObject.activeSelf))
					{
						minimapPlay.offsideLineSprite.gameObject.SetActive(false);
					}
					offsideLineInfo = null;
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_REFEREE)
				{
					EventManager.Type2 eventType = (EventManager.Type2)frameInfo.dataI1;
					EventManager.Instance.Referee(null, null, (EventManager.Type2)frameInfo.dataI1);

					if (eventType == EventManager.Type2.HALFTIME ||
						eventType == EventManager.Type2.GAMEFINISH)
					{
						stopHudTime = true;
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.PLAYER_NAME_EFFECT)
				{
					Player namePlayer = null;
					
					// Index decoding is mirrored: on the master, below 100 is its own side; on the
					// challenger, below 100 is the opponent. Clamp keeps the slot in 0 to 10.
					if (netRoomMaster)
					{
						if (frameInfo.dataI2 >= 100)
							namePlayer = enemyPlayers[Mathf.Clamp(frameInfo.dataI2-100, 0, 10)];
						else
							namePlayer = myPlayers[Mathf.Clamp(frameInfo.dataI2, 0, 10)];
					}
					else
					{
						if (frameInfo.dataI2 >= 100)
							namePlayer = myPlayers[Mathf.Clamp(frameInfo.dataI2-100, 0, 10)];
						else
							namePlayer = enemyPlayers[Mathf.Clamp(frameInfo.dataI2, 0, 10)];
					}
					
					namePlayer.PlayPotentialNameEffect(0, frameInfo.dataS1, frameInfo.dataB1, frameInfo.dataF1, frameInfo.dataF2, frameInfo.dataI1, frameInfo.dataF3);
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.GOALIN_EFFECT)
				{
					// The challenger flips the player index by 100 before StartGoalinEffect and
					// plays the sound and vibration for the opposite cases, so each side reacts
					// from its own point of view.
					if (netRoomMaster)
					{
						minimapPlay.StartGoalinEffect(frameInfo.dataF1, frameInfo.dataI1);
						if (frameInfo.dataI1 < 100)
							SoundManager.Instance.PlaySound(1030, 0f, 1f, false);
						
						if (frameInfo.dataB1)
							ball.StartCoroutine(ball.PlayVibrator(0.1f, 1000));
					}
					else
					{
						if (frameInfo.dataI1 >= 100)
							minimapPlay.StartGoalinEffect(frameInfo.dataF1, frameInfo.dataI1 - 100);
						else
							minimapPlay.StartGoalinEffect(frameInfo.dataF1, frameInfo.dataI1 + 100);
						
						if (frameInfo.dataI1 >= 100)
							SoundManager.Instance.PlaySound(1030, 0f, 1f, false);
						
						if (frameInfo.dataB1 == false)
							ball.StartCoroutine(ball.PlayVibrator(0.1f, 1000));
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.ATTACK_ARROW)
				{
					if (uiManager != null)
					{
						uiManager.ShowAttackArrow();
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.START_SECOND_HALF)
				{
					// The master always handles this event, the challenger only the first copy
					// (tracked by receiveStartSecondHalfEvent), and a replay always.
					if (netRoomMaster || receiveStartSecondHalfEvent == false || bigMatchReplay)
					{
						playingSecondHalf = true;
						stopHudTime = false;
						// Rebuilds the second-half playback base from the master's elapsed real
						// time, e.g. match start at 200 s and dataF1 of 180 give 380, and playback
						// restarts at 381.5 with the 1.5 s delay.
						replaySecondPlayTime = startGameRealTime + frameInfo.dataF1;
						
						float delayTime = multiGameDelayTime;
						if (bigMatchReplay)
						{
							delayTime = 0f;
						}
						replayPlayTime = replaySecondPlayTime+delayTime;
						
						if (netRoomMaster)
						{
							bMyTeamAttackDirectionIsLeft = true;
						}
						else
						{
							bMyTeamAttackDirectionIsLeft = false;
						}
						
						uiManager.ShowTimeWarningEffect(false);
						uiManager.SetTimeWarningColor(false);
						uiManager.SetUI();
						
						// Acknowledges to the master, which clears its deadline and stored
						// payload.
						if (netRoomMaster == false)
						{
							receiveStartSecondHalfEvent = true;
							SendSimpleMessage("startsecondreceive", false);
						}
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.UPDATE_TOP_HUD)
				{
					// The master's own score arrives in dataI1, so the challenger swaps the pair
					// and also writes it into GameManager.
					if (netRoomMaster)
					{
						myTeamScore = frameInfo.dataI1;
						enemyTeamScore = frameInfo.dataI2;
					}
					else
					{
						myTeamScore = frameInfo.dataI2;
						enemyTeamScore = frameInfo.dataI1;
						GameManager.Instance.myTeamScore.v = myTeamScore;
						GameManager.Instance.enemyTeamScore.v = enemyTeamScore;
					}
					
					uiManager.SetUI();
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.PLAYER_BALLOONSPEECH)
				{
					Player player = null;
					if (netRoomMaster)
					{
						if (frameInfo.dataI1 < 100)
						{
							player = myPlayers[Mathf.Clamp(frameInfo.dataI1, 0, 10)];
						}
						else
						{
							player = enemyPlayers[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)];
						}
					}
					else
					{
						if (frameInfo.dataI1 < 100)
						{
							player = enemyPlayers[Mathf.Clamp(frameInfo.dataI1, 0, 10)];
						}
						else
						{
							player = myPlayers[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)];
						}
					}
					
					player.ShowBalloonSpeech(frameInfo.dataS1);					
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_CORNERKICK_BALLOON)
				{
					Player player = null;
					if (netRoomMaster)
					{
						// Only a player on this device's own side can show the corner-kick
						// balloon; otherwise player stays null and the event is dropped.
						if (frameInfo.dataI2 < 100)
						{
							player = myPlayers[Mathf.Clamp(frameInfo.dataI2, 0, 10)];
						}
					}
					else
					{
						if (frameInfo.dataI2 >= 100)
						{
							player = myPlayers[Mathf.Clamp(frameInfo.dataI2-100, 0, 10)];
						}
					}
					
					if (player != null)
					{
						showCornerkickBalloonPlayer = player;
						minimapPlay.ShowBalloonWord(frameInfo.dataI1);
						minimapPlay.UpdateBalloonWordPos(showCornerkickBalloonPlayer);
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_CORNERKICK_BALLOON)
				{
					showCornerkickBalloonPlayer = null;
					minimapPlay.HideBallonWord();
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.END_GAME)
				{
					if (netRoomMaster || receiveEndGameEvent == false || bigMatchReplay)
					{
						endGame = true;
						
						if (netRoomMaster == false)
						{
							receiveEndGameEvent = true;
							SendSimpleMessage("endgamereceive", false);
						}
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.PLAY_SOUND)
				{
					SoundManager.Instance.PlaySound(frameInfo.dataI1, 0f, 1f, false);
					int lastUniqId = SoundManager.Instance.lastPlayEffectSoundUniqId;
					
					// Dictionary.Add throws if the same uniqId is already mapped, so a looping
					// sound's uniqId must not be reused before its STOP_SOUND has run.
					if (frameInfo.dataB1)
					{
						loopSoundMap.Add(frameInfo.dataI2, lastUniqId);
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.STOP_SOUND)
				{
					int stopSoundId = 0;
					if(loopSoundMap.TryGetValue(frameInfo.dataI1, out stopSoundId))
					{
						SoundManager.Instance.StopSoundByUniqId(stopSoundId);
						loopSoundMap.Remove(frameInfo.dataI1);
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.PLAY_MENT_SOUND)
				{
					SoundManager.Instance.PlaySound((GameManager.Instance.gameOption.gameAnnounce == 0) ? frameInfo.dataI1 : frameInfo.dataI2, frameInfo.dataF1, 1f, false);
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.PLAY_TEAM_MENT_SOUND)
				{
					if (netRoomMaster == frameInfo.dataB1)
					{
						SoundManager.Instance.PlaySound((GameManager.Instance.gameOption.gameAnnounce == 0) ? frameInfo.dataI1 : frameInfo.dataI2, frameInfo.dataF1, 1f, false);
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.PLAY_TEAM_SOUND)
				{
					if (netRoomMaster == frameInfo.dataB1)
					{
						SoundManager.Instance.PlaySound(frameInfo.dataI1, 0f, 1f, false);
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_PRESS_EFFECT)
				{
					Player player = null;
					if (netRoomMaster)
					{
						if (frameInfo.dataI1 < 100)
						{
							player = myPlayers[Mathf.Clamp(frameInfo.dataI1, 0, 10)];
						}
						else
						{
							player = enemyPlayers[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)];
						}
					}
					else
					{
						if (frameInfo.dataI1 >= 100)
						{
							player = myPlayers[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)];
						}
						else
						{
							player = enemyPlayers[Mathf.Clamp(frameInfo.dataI1, 0, 10)];
						}
					}
					
					player.PlayPressEffect();
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_PRESS_EFFECT)
				{
					Player player = null;
					if (netRoomMaster)
					{
						if (frameInfo.dataI1 < 100)
						{
							player = myPlayers[Mathf.Clamp(frameInfo.dataI1, 0, 10)];
						}
						else
						{
							player = enemyPlayers[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)];
						}
					}
					else
					{
						if (frameInfo.dataI1 >= 100)
						{
							player = myPlayers[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)];
						}
						else
						{
							player = enemyPlayers[Mathf.Clamp(frameInfo.dataI1, 0, 10)];
						}
					}
					
					player.StopPressEffect();
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_GOALPOST_HIT_EFFECT)
				{
					ball.ShowGoalPostHitEffect(new Vector3(frameInfo.dataF1, frameInfo.dataF2, frameInfo.dataF3));
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_COMMON_EFFECT)
				{
					Player player = null;
					if (netRoomMaster)
					{
						if (frameInfo.dataI1 < 100)
						{
							player = myPlayers[Mathf.Clamp(frameInfo.dataI1, 0, 10)];
						}
						else
						{
							player = enemyPlayers[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)];
						}
					}
					else
					{
						if (frameInfo.dataI1 >= 100)
						{
							player = myPlayers[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)];
						}
						else
						{
							player = enemyPlayers[Mathf.Clamp(frameInfo.dataI1, 0, 10)];
						}
					}
					
					int ii = 0;
					// Reads back the array built by AddShowCommonEffect in the same order; a parse
					// that returns null skips the effect.
					SimpleJSON.JSONNode infoData = SimpleJSON.JSON.Parse(frameInfo.dataS1);
					if (infoData != null)
					{
						int attachObjType = (int)infoData[ii++].AsInt;
						string resource = (string)infoData[ii++];
						int rotationType = (int)infoData[ii++].AsInt;
						float delay = infoData[ii++].AsFloat;
						float setScale = infoData[ii++].AsFloat;
						bool ballValue = infoData[ii++].AsBool;
						bool deleteGoalinState = infoData[ii++].AsBool;
						int effectDeleteType = (int)infoData[ii++].AsInt;
						int effectAttachType = (int)infoData[ii++].AsInt;
						
						Vector3 lastDirection = Vector3.right;
						
						lastDirection.x = infoData[ii++].AsFloat;
						lastDirection.y = infoData[ii++].AsFloat;
						lastDirection.z = infoData[ii++].AsFloat;
						
						// Direction and effect id reach the effect through EventManager fields.
						// StartCoroutine runs the coroutine up to its first yield before
						// returning, so resetting tempEffectUniqId to 0 right after affects only
						// what the coroutine reads after that yield.
						EventManager.Instance.lastDirectionForMultiGame = lastDirection;
						EventManager.Instance.tempEffectUniqId = frameInfo.dataI2;
						
						StartCoroutine(EventManager.Instance.Emoticon(player, null, attachObjType, resource, rotationType, delay, Vector3.one*setScale, ballValue ? ball : null, deleteGoalinState, effectDeleteType, effectAttachType));
						
						EventManager.Instance.tempEffectUniqId = 0;
					}
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_COMMON_EFFECT)
				{
					// The id must equal the effectUniqId that AddShowCommonEffect sent for the
					// effect being hidden.
					EventManager.Instance.effectLiveForMultiGame.Add(frameInfo.dataI1, true);
				}
				
				multiGameEventInfoList.RemoveAt(i);
				--i;
			}
			else
			{
				// Pending offside show: slide the line part of the way from the last applied
				// position toward this one, at most once per update.
				if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_OFFSIDELINE)
				{
					if (offsideLineInfo != null && offsideUpdated == false)
					{
						if ((minimapPlay.offsideLineSprite.gameObject.activeSelf) == false)
						{											
							minimapPlay.offsideLineSprite.gameObject.SetActive(true);
						}
						
						minimapPlay.offsideLineSprite.dimensions = new Vector2(4f, ball.mini2DFieldTopY-ball.mini2DFieldBottomY);
						
						if (offsideLineInfo == null)
						{
							minimapPlay.offsideLineSprite.transform.localPosition = new Vector3(frameInfo.dataF1, ball.mini2DFieldCenterY, ZoomCameraController.miniBallZ);
						}
						else
						{
							float inverseLerp = 1f;
							if (frameInfo.currentGameTime-offsideLineInfo.currentGameTime > 0f)
							{
								inverseLerp = (gameTime-offsideLineInfo.currentGameTime)/(frameInfo.currentGameTime-offsideLineInfo.currentGameTime);
							}
							
							// Example: last applied x 50 at time 10, pending x 70 at time 11,
							// gameTime 10.25 gives 55.
							float offsidePosX = offsideLineInfo.dataF1+(frameInfo.dataF1-offsideLineInfo.dataF1)*inverseLerp;				
							
							minimapPlay.offsideLineSprite.transform.localPosition = new Vector3(offsidePosX, ball.mini2DFieldCenterY, ZoomCameraController.miniBallZ);
						}
						offsideUpdated = true;
					}
					
					if (offsideLineInfo == null || offsideUpdated)
						break;
				}
				continue;
			}
		}
		
		// my team clone
		for(int myIndex=0; myIndex < 11; ++myIndex )
		{
			for(int i=0; i<multiMyCloneAvatarInfoList[myIndex].Count; ++i)
			{
				EventFrameInfo frameInfo = multiMyCloneAvatarInfoList[myIndex][i];
				
				EventFrameInfo lastFrameInfo = null;
				if (i+1 < multiMyCloneAvatarInfoList[myIndex].Count)
				{
					// portion frame event exist
					lastFrameInfo = multiMyCloneAvatarInfoList[myIndex][i+1];
				}
				
				Player tempPlayer = myPlayers[myIndex];
				
				if (frameInfo.currentGameTime <= gameTime)
				{
					if (lastFrameInfo == null || 
						lastFrameInfo.currentGameTime >= gameTime)
					{
						if (lastFrameInfo == null)
							lastFrameInfo = frameInfo;
						
						// interpolation frame
						if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_CLONE_PLAYER)
						{
							tempPlayer.CloneAvatar(1);
							tempPlayer.ShowCloneAvatar(true);
			
							float inverseLerp2 = 1f; 
							if (lastFrameInfo.currentGameTime-frameInfo.currentGameTime > 0f)
							{
								inverseLerp2 = (gameTime-frameInfo.currentGameTime)/(lastFrameInfo.currentGameTime-frameInfo.currentGameTime);
							}
							
							Vector3 lastPos = new Vector3(lastFrameInfo.dataF1, lastFrameInfo.dataF2, lastFrameInfo.dataF3);
							Vector3 currentPos = new Vector3(frameInfo.dataF1, frameInfo.dataF2, frameInfo.dataF3);
							
							Player.PlayerCloneAvatar cloneAvatar = tempPlayer.GetCloneAvatarInfo(0);
							
							if (cloneAvatar != null)
							{
								cloneAvatar.miniPlayerCloneObj.transform.localPosition = currentPos + (lastPos-currentPos)*inverseLerp2; 
								cloneAvatar.avatarCloneComponent.SetFlipX(frameInfo.dataB1, true);
								// Alpha is lerped in thousandths and scaled back, e.g. 1000 to 500
								// at halfway gives 750, so 0.75.
								cloneAvatar.avatarCloneComponent.SetAlpha((frameInfo.dataI2+(lastFrameInfo.dataI2-frameInfo.dataI2)*inverseLerp2)*0.001f);
								cloneAvatar.avatarCloneComponent.ChangeAnimation(frameInfo.dataS1, true);
							}
						}
						else if (frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_CLONE_PLAYER)
						{
							tempPlayer.ShowCloneAvatar(false);
							multiMyCloneAvatarInfoList[myIndex].RemoveAt(i);
							--i;
						}
						continue;
					}
				}
				
				// An entry whose successor is also due has been superseded: apply its hide if it
				// is one, then drop it.
				if (frameInfo.currentGameTime <= gameTime)
				{
					if (frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_CLONE_PLAYER)
					{
						tempPlayer.ShowCloneAvatar(false);
					}
					
					multiMyCloneAvatarInfoList[myIndex].RemoveAt(i);
					--i;
				}
				else
					break; // always ordered by time
			}
			
			// enemy team clone
			for(int i=0; i<multiEnemyCloneAvatarInfoList[myIndex].Count; ++i)
			{
				EventFrameInfo frameInfo = multiEnemyCloneAvatarInfoList[myIndex][i];
				
				EventFrameInfo lastFrameInfo = null;
				if (i+1 < multiEnemyCloneAvatarInfoList[myIndex].Count)
				{
					// portion frame event exist
					lastFrameInfo = multiEnemyCloneAvatarInfoList[myIndex][i+1];
				}
				
				Player tempPlayer = enemyPlayers[myIndex];
				
				if (frameInfo.currentGameTime <= gameTime)
				{
					if (lastFrameInfo == null || 
						lastFrameInfo.currentGameTime >= gameTime)
					{
						if (lastFrameInfo == null)
							lastFrameInfo = frameInfo;
						
						// interpolation frame
						if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_CLONE_PLAYER)
						{
							tempPlayer.CloneAvatar(1);
							tempPlayer.ShowCloneAvatar(true);
			
							float inverseLerp2 = 1f; 
							if (lastFrameInfo.currentGameTime-frameInfo.currentGameTime > 0f)
							{
								inverseLerp2 = (gameTime-frameInfo.currentGameTime)/(lastFrameInfo.currentGameTime-frameInfo.currentGameTime);
							}
							
							Vector3 lastPos = new Vector3(lastFrameInfo.dataF1, lastFrameInfo.dataF2, lastFrameInfo.dataF3);
							Vector3 currentPos = new Vector3(frameInfo.dataF1, frameInfo.dataF2, frameInfo.dataF3);
							
							Player.PlayerCloneAvatar cloneAvatar = tempPlayer.GetCloneAvatarInfo(0);
							
							if (cloneAvatar != null)
							{
								cloneAvatar.miniPlayerCloneObj.transform.localPosition = currentPos + (lastPos-currentPos)*inverseLerp2; 
								cloneAvatar.avatarCloneComponent.SetFlipX(frameInfo.dataB1, true);
								cloneAvatar.avatarCloneComponent.SetAlpha((frameInfo.dataI2+(lastFrameInfo.dataI2-frameInfo.dataI2)*inverseLerp2)*0.001f);
								cloneAvatar.avatarCloneComponent.ChangeAnimation(frameInfo.dataS1, true);
							}
						}
						else if (frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_CLONE_PLAYER)
						{
							tempPlayer.ShowCloneAvatar(false);
							multiEnemyCloneAvatarInfoList[myIndex].RemoveAt(i);
							--i;
						}
						continue;
					}
				}
				
				if (frameInfo.currentGameTime <= gameTime)
				{
					if (frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_CLONE_PLAYER)
					{
						tempPlayer.ShowCloneAvatar(false);
					}
					
					multiEnemyCloneAvatarInfoList[myIndex].RemoveAt(i);
					--i;
				}
				else
					break; // always ordered by time
			}
		}
		
		for(int i=0; i<11; ++i)
		{
			// Runs every playback update so name effects started by PLAYER_NAME_EFFECT keep
			// animating.
			myPlayers[i].UpdatePotentialNameEffect();
			enemyPlayers[i].UpdatePotentialNameEffect();
		}
		
		if (showCornerkickBalloonPlayer != null)
		{
			minimapPlay.UpdateBalloonWordPos(showCornerkickBalloonPlayer);
		}
		
		// First half: played-back seconds multiplied by MiniMapPlay.time_variable; second half:
		// the 1000 offset is removed and 45*60 = 2700 is added, e.g. gameTime 1010 gives 10 times
		// time_variable plus 2700.
		if (stopHudTime == false)
		{
			if (playingSecondHalf == false)
			{
				hudTime = Mathf.Max(0f, gameTime)*MiniMapPlay.time_variable.v;
			}
			else
			{
				hudTime = Mathf.Max(0f, gameTime-1000f) * MiniMapPlay.time_variable.v + 45 * 60; 
			}
		}
		
		if (uiManager != null)
		{
			uiManager.UpdateHudTime();
		}
		
		// Fires only in the update where the scaled clock crosses 45*60, comparing the previous
		// and current game times, in either half.
		if (playingSecondHalf == false && replayPrevPlayTime*MiniMapPlay.time_variable.v < 45*60 && gameTime*MiniMapPlay.time_variable.v >= 45*60)
		{
			uiManager.ShowTimeWarningEffect(true);
			uiManager.SetTimeWarningColor(true);
			uiManager.StartCoroutine(uiManager.ShowInjuryTimeEffect());
		}
		else if (playingSecondHalf && (replayPrevPlayTime-1000f)*MiniMapPlay.time_variable.v < 45*60 && (gameTime-1000f)*MiniMapPlay.time_variable.v >= 45*60)
		{
			uiManager.ShowTimeWarningEffect(true);
			uiManager.SetTimeWarningColor(true);
			uiManager.StartCoroutine(uiManager.ShowInjuryTimeEffect());
		}
		
		// Chooses a sound by ball x: between half of each field edge value is zone 1, beyond it
		// toward the side this team attacks is zone 2, toward the other side zone 3. bgmType keeps
		// a sound from restarting while the ball stays in its zone.
		float ballPosX = ball.miniBallObj.transform.localPosition.x;
		
		if (bgmType != 1 && ballPosX > ball.mini2DFieldLeftTopX*0.5f && ballPosX < ball.mini2DFieldRightTopX*0.5f)
		{
			bgmType = 1;
			SoundManager.Instance.PlaySound(1026, 0f, 1f, false);
		}
		else if (bgmType != 2 && ((bMyTeamAttackDirectionIsLeft && ballPosX <= ball.mini2DFieldLeftTopX*0.5f) || (!bMyTeamAttackDirectionIsLeft && ballPosX >= ball.mini2DFieldRightTopX*0.5f)))
		{
			bgmType = 2;
			SoundManager.Instance.PlaySound(1027, 0f, 1f, false);
		}
		else if (bgmType != 3 && ((bMyTeamAttackDirectionIsLeft && ballPosX >= ball.mini2DFieldRightTopX*0.5f) || (!bMyTeamAttackDirectionIsLeft && ballPosX <= ball.mini2DFieldLeftTopX*0.5f)))
		{
			bgmType = 3;
			SoundManager.Instance.PlaySound(1028, 0f, 1f, false);
		}
		
		// Saved for the 45-minute crossing check in the next update.
		replayPrevPlayTime = gameTime;

		if (endGame)
		{
			// The server end request goes out once per match; gameResult is 0 until a result
			// arrives.
			if (sendServerEndPacket == false)
			{
				gameResult = 0;
				sendServerEndPacket = true;
				bWaitEndGameResult = true;
				NetManager.Instance.LiveBattleEndRequest(NetLiveBattleEndResult, battleUniqNumber, netBattleType, netRoomMaster, netOtherPlayerKakaoId, 0);
			}
			
			SoundManager.Instance.StopBgSound(true);
			
			// Win, loss and draw each play a different sound, judged from the scores this device
			// holds.
			if(myTeamScore > enemyTeamScore)
			{
				SoundManager.Instance.PlaySound(1040, 0f, 1f, false);
			}
			else if(myTeamScore < enemyTeamScore)
			{
				SoundManager.Instance.PlaySound(1042, 0f, 1f, false);
			}
			else
			{
				SoundManager.Instance.PlaySound(1041, 0f, 1f, false);
			}
			
			StartCoroutine(WaitEndGame());
		}
		
		multiGameSetState = false;
	}
	
	/// <summary>
	/// Delays teardown so acknowledgements can finish: the master waits for all four receive flags,
	/// the challenger until its own pending event list is empty, each for at most 10 real seconds
	/// checked once per frame. Then the master or challenger ending path in GameManager runs,
	/// followed by EndGamePlay.
	/// </summary>
	private IEnumerator WaitEndGame()
	{
		float curTime = Time.realtimeSinceStartup;
		
		while(netRoomMaster)
		{
			if (receiveStartGameEvent && receiveStartSecondHalfEvent && receiveEndGameInfoEvent && receiveEndGameEvent)
				break;
			
			if (curTime+10f < Time.realtimeSinceStartup)
				break;
			
			yield return 0;
		}
		
		curTime = Time.realtimeSinceStartup;
		while(netRoomMaster == false)
		{
			if (sendMultiGameEventInfoList.Count <= 0)
				break;
			
			if (curTime+10f < Time.realtimeSinceStartup)
				break;
			
			yield return 0;
		}
		
		if (MultiGameMaster())
		{
			GameManager.Instance.EndGamePlay();
		}
		else
		{
			GameManager.Instance.EndGame(false);
		}
		
		EndGamePlay();
	}
	#endregion
	
	#region Network Function
	/// <summary>
	/// Reacts to joining a relay channel according to netState. The first user whose name differs
	/// from this team's name is taken as the peer. Messages built here use sendDataBuffer2 and go
	/// out through SendThreadSyncMessage; a join in any other state sets FAIL with code 3.
	/// </summary>
	private void CallbackJoinChannel(int channelIndex, List<string> userList)
	{
		if (netState == NETSTATE.PLAY_CHANNEL_WAIT_INVITE_PLAY_CHANNEL)
		{
			string otherTeamName = string.Empty;
			
			for(int i=0; i<userList.Count; ++i)
			{
				if (userList[i] != gameMyTeamName)
				{
					otherTeamName = userList[i];
					break;
				}
			}
			
			// Challenger: accept only the channel from the master's inviteplay, and only when the
			// expected peer is in it.
			if (inviteChannelNo == channelIndex &&
				otherTeamName == netOtherPlayerTeamName)
			{
				netCurrentChannel = channelIndex;
				netState = NETSTATE.PLAY_CHANNEL_WAIT_READY;
				
				// Announces readiness with this team's name and id; the master answers in
				// PLAY_CHANNEL_WAIT_INVITE.
				SendWaitInfo sendInfo = new SendWaitInfo();
				MemoryStream ms = new MemoryStream(sendDataBuffer2);	
				BinaryWriter bw = new BinaryWriter(ms);
				
				bw.Write("readycomplete");
				bw.Write(gameMyTeamName);
				bw.Write(gameMyKakaoId);
				
				// Copies exactly ms.Position bytes, since the stream writes into a fixed-size
				// buffer.
				sendInfo.sendData = new byte[ms.Position];
				Array.Copy(sendDataBuffer2, sendInfo.sendData, (int)ms.Position);
				
				bw.Close();
				ms.Close();
				
				sendInfo.echoOpt = false;
				
				SendThreadSyncMessage(sendInfo);
			}
			else
			{
				netState = NETSTATE.FAIL;
				failNumber = 1;
			}
		}
		else if (netState == NETSTATE.RANDOM_FIND_MATCH_CHANNEL)
		{
			netCurrentChannel = channelIndex;
			string otherTeamName = string.Empty;
			
			for(int i=0; i<userList.Count; ++i)
			{
				if (userList[i] != gameMyTeamName)
				{
					otherTeamName = userList[i];
					break;
				}
			}
			
			// If a peer was already waiting, this side reports its device and the waiting peer
			// decides the roles; otherwise it waits alone and UpdateMatching retries after 2
			// seconds.
			if (otherTeamName != string.Empty)
			{
				joinChannelTime = currentTime;
				matchMasterTime = currentTime;

				netOtherPlayerTeamName = otherTeamName;
				netState = NETSTATE.RANDOM_MATCH_MASTER;
			
				SendWaitInfo sendInfo = new SendWaitInfo();
				MemoryStream ms = new MemoryStream(sendDataBuffer2);	
				BinaryWriter bw = new BinaryWriter(ms);
				
				bw.Write("mydevice");
				bw.Write("aos");
				bw.Write(myRamSize);
				
				sendInfo.sendData = new byte[ms.Position];
				Array.Copy(sendDataBuffer2, sendInfo.sendData, (int)ms.Position);
				
				bw.Close();
				ms.Close();
				
				sendInfo.echoOpt = false;
				
				SendThreadSyncMessage(sendInfo);
			}
			else
			{
				joinChannelTime = currentTime;
				netState = NETSTATE.RANDOM_WAIT_MATCH_PLAYER;
			}
		}
		else if (netState == NETSTATE.PLAY_CHANNEL_FIND_PLAY_CHANNEL)
		{
			// Master: the play channel is joined, so the channel number is whispered to the peer,
			// which joins through JoinMasterChannel.
			netState = NETSTATE.PLAY_CHANNEL_WAIT_INVITE;
			
			netCurrentChannel = channelIndex;
			
			SendWaitInfo sendInfo = new SendWaitInfo();
			MemoryStream ms = new MemoryStream(sendDataBuffer2);	
			BinaryWriter bw = new BinaryWriter(ms);
			
			bw.Write("inviteplay");
			bw.Write(gameMyTeamName);
			bw.Write(channelIndex);
			
			sendInfo.sendData = new byte[ms.Position];
			Array.Copy(sendDataBuffer2, sendInfo.sendData, (int)ms.Position);
			
			bw.Close();
			ms.Close();
			
			sendInfo.echoOpt = false;
			sendInfo.bWhisperMsg = true;
			sendInfo.whisperTargetName = netOtherPlayerTeamName;
			
			SendThreadSyncMessage(sendInfo);
		}
		else if (netState == NETSTATE.INGAME_PLAY_GAME && errorState == ERROR_STATE.DISCONNECT_RELAY_SERVER)
		{
			string otherTeamName = string.Empty;
			
			for(int i=0; i<userList.Count; ++i)
			{
				if (userList[i] != gameMyTeamName)
				{
					otherTeamName = userList[i];
					break;
				}
			}
			
			if (otherTeamName == netOtherPlayerTeamName)
			{
				errorState = ERROR_STATE.NONE;
				reserveClosePopup = true;
				
				if (netRoomMaster == false)
				{
					SendWaitInfo sendInfo = new SendWaitInfo();
					MemoryStream ms = new MemoryStream(sendDataBuffer2);	
					BinaryWriter bw = new BinaryWriter(ms);
					
					bw.Write("recentinfo");
					bw.Write(gameMyTeamName);
					bw.Write(netOtherPlayerTeamName);
					
					sendInfo.sendData = new byte[ms.Position];
					Array.Copy(sendDataBuffer2, sendInfo.sendData, (int)ms.Position);
					
					bw.Close();
					ms.Close();
					
					sendInfo.echoOpt = false;
					
					SendThreadSyncMessage(sendInfo);
				}
			}
			else
			{
				reserveLeaveChannel = true;
			}
		}
		else
		{
			netState = NETSTATE.FAIL;
			failNumber = 3;
		}
	}
				
	/// <summary>
	/// Copies the payload into a new array before queuing it with the sender name and type, so
	/// later reuse of msg by the caller cannot change the queued data. Null payloads are ignored.
	/// </summary>
	private void CallbackRelayMessage(string name, int msgType, byte[ ] msg)
	{
		if (msg == null)
		{
			return;
		}
		
		// use task thread
		SaveRelayInfo newRelayInfo = new SaveRelayInfo();
		newRelayInfo.saveName = name;
		newRelayInfo.saveMsgType = msgType;
		newRelayInfo.saveMsg = new byte[msg.Length];
		msg.CopyTo(newRelayInfo.saveMsg, 0);

		if (name == netOtherPlayerTeamName)
		{
			lastReceiveOtherPlayerMsgTime = currentRealTime;
		}
		
		lock(saveRelayInfoListLock)
		{
			if (saveRelayLockInfo1 != saveRelayLockInfoCur)
			{
				saveRelayLockInfo1.saveRelayInfoList.Add(newRelayInfo);
				saveRelayInfoListCount = saveRelayLockInfo1.saveRelayInfoList.Count;
			}
			else
			{
				saveRelayLockInfo2.saveRelayInfoList.Add(newRelayInfo);
				saveRelayInfoListCount = saveRelayLockInfo2.saveRelayInfoList.Count;
			}
		}		
	}
	
	/// <summary>
	/// While waiting alone for a random match, each system message containing the given text adds 3
	/// seconds before UpdateMatching restarts the search.
	/// </summary>
	private void CallbackSystemMessage(string name, int msgType, string msg)
	{
		if (netState == NETSTATE.RANDOM_WAIT_MATCH_PLAYER)
		{
			if (msg.Contains("입장"))
			{
				joinChannelTime += 3f;
			}
		}
	}
	
	/// <summary>
	/// Drains the current incoming buffer. Each message starts with a command string, and only the
	/// command expected in the current netState is decoded; anything else is dropped. Reads must
	/// follow the writers' field order exactly, because the binary format has no field markers.
	/// </summary>
	private void ProcessRelayData(bool onlyCurData)
	{				
		// Same swap rule as UpdateSendMsgData.
		if (onlyCurData == false && saveRelayLockInfoCur.saveRelayInfoList.Count <= 0 && saveRelayInfoListCount > 0)
		{
			lock(saveRelayInfoListLock)
			{
				if (saveRelayLockInfoCur == saveRelayLockInfo1)
				{
					saveRelayLockInfoCur = saveRelayLockInfo2;
				}
				else
				{
					saveRelayLockInfoCur = saveRelayLockInfo1;
				}
				saveRelayInfoListCount = 0;
			}
		}
		
		if (saveRelayLockInfoCur.saveRelayInfoList.Count <= 0)
		{
			return;
		}
				
		for(int relayIndex=0; relayIndex<saveRelayLockInfoCur.saveRelayInfoList.Count; ++relayIndex)
		{
			SaveRelayInfo relayInfo = saveRelayLockInfoCur.saveRelayInfoList[relayIndex];
			
			int unicastMsgIndex = 0;
			byte[ ] msg = null;				
			msg = relayInfo.saveMsg;
			if (msg == null)
			{
				continue;
			}
				
			MemoryStream ms = new MemoryStream(msg);
			BinaryReader br = new BinaryReader(ms);
			string command = br.ReadString();
			
			if (netState == NETSTATE.NONE)
			{
				// Arrives by whisper from StartInviteMatching and is accepted only while idle in
				// the main lobby. Roles are decided here and handed to the lobby, which passes
				// them back through StartInviteReply.
				if (command == "invitematch")
				{
					if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.MAIN_LOBBY && GameManager.Instance.mainLobby != null)
					{
						int matchType = br.ReadInt32();
						
						string inviteName = br.ReadString();
						string inviteOsType = br.ReadString();
						int inviteRamSize = br.ReadInt32();
						
						string masterName = string.Empty;
						string challengerName = string.Empty;
						
						netOtherPlayerTeamName = inviteName;
					
						string myOsType = "aos";
						
						// Role rule, shared with the mydevice handler: against an "ios" peer, the
						// peer is master when its RAM value is at least 1000; otherwise the larger
						// RAM value becomes master and a tie makes the peer master. Example: this
						// side 3000, peer 2000, both "aos", makes this side master.
						if (myOsType == "aos" && inviteOsType == "ios")
						{
							if (inviteRamSize >= 1000)
							{
								masterName = netOtherPlayerTeamName;
								challengerName = gameMyTeamName;
							}
							else
							{
								masterName = gameMyTeamName;
								challengerName = netOtherPlayerTeamName;
							}
						}
						else if (myOsType == "ios" && inviteOsType == "aos")
						{
							if (myRamSize >= 1000)
							{
								masterName = gameMyTeamName;
								challengerName = netOtherPlayerTeamName;
							}
							else
							{
								masterName = netOtherPlayerTeamName;
								challengerName = gameMyTeamName;
							}
						}
						else if (myRamSize > inviteRamSize)
						{
							masterName = gameMyTeamName;
							challengerName = netOtherPlayerTeamName;
						}
						else
						{
							masterName = netOtherPlayerTeamName;
							challengerName = gameMyTeamName;
						}
						
						GameManager.Instance.mainLobby.InviteMultiGame(netOtherPlayerTeamName, masterName, challengerName, matchType);
					}
				}
			}
			else if(netState == NETSTATE.RANDOM_FIND_MATCH_CHANNEL)
			{				
				// none
			}
			else if(netState == NETSTATE.RANDOM_WAIT_MATCH_PLAYER)
			{
				// Waiting side of random matching: a peer reported its device, so this side picks
				// roles and broadcasts matchok with the master's name first and the challenger's
				// second.
				if (command == "mydevice")
				{
					string inviteOsType = br.ReadString();
					int inviteRamSize = br.ReadInt32();
					
					string masterName = string.Empty;
					string challengerName = string.Empty;
					
					netOtherPlayerTeamName = relayInfo.saveName;
					matchMasterTime = currentTime;
					
					netState = NETSTATE.RANDOM_MATCH_MASTER;

					string myOsType = "aos";
					
					MemoryStream ms2 = new MemoryStream(sendDataBuffer);
					BinaryWriter bw2 = new BinaryWriter(ms2);
					
					bw2.Write("matchok");
					
					if (myOsType == "aos" && inviteOsType == "ios")
					{
						if (inviteRamSize >= 1000)
						{
							bw2.Write(netOtherPlayerTeamName);
							bw2.Write(gameMyTeamName);
						}
						else
						{
							bw2.Write(gameMyTeamName);
							bw2.Write(netOtherPlayerTeamName);
						}
					}
					else if (myOsType == "ios" && inviteOsType == "aos")
					{
						if (myRamSize >= 1000)
						{
							bw2.Write(gameMyTeamName);
							bw2.Write(netOtherPlayerTeamName);
						}
						else
						{
							bw2.Write(netOtherPlayerTeamName);
							bw2.Write(gameMyTeamName);
						}
					}
					else if (myRamSize > inviteRamSize)
					{
						bw2.Write(gameMyTeamName);
						bw2.Write(netOtherPlayerTeamName);
					}
					else
					{
						bw2.Write(netOtherPlayerTeamName);
						bw2.Write(gameMyTeamName);
					}
					
					byte[ ] testMsg = new byte[ms2.Position];
					Array.Copy(sendDataBuffer, testMsg, (int)ms2.Position);

					bw2.Close();
					ms2.Close();
					
					// This side has already switched to RANDOM_MATCH_MASTER, the state whose
					// handler reads matchok, and sends with echo on.
					SendSimpleMessage(ref testMsg, true);
				}
			}
			else if (netState == NETSTATE.RANDOM_MATCH_MASTER)
			{
				if (command == "matchok")
				{
					string masterName = br.ReadString();
					string challengerName = br.ReadString();

					// Each side must find its own name in one role and the peer's in the other;
					// any other pair sets FAIL with code 6.
					if (gameMyTeamName == masterName && netOtherPlayerTeamName == challengerName)
					{
						SetMaster();
						// Leaves the matching channel before the master looks for a play channel.
						RelayManager.Instance.LeaveChannel(false);
						netState = NETSTATE.PLAY_CHANNEL_FIND_PLAY_CHANNEL;
						
						FindPlayChannel();
						
						if (GameManager.Instance.mainLobby != null)
						{
							GameManager.Instance.mainLobby.OpenMultiGameMainPanelWaitPopup(MultiGameMainPanel.WaitPopupType.START_GAME);
						}
					}
					else if (gameMyTeamName == challengerName && netOtherPlayerTeamName == masterName)
					{
						SetChallenger();
						RelayManager.Instance.LeaveChannel(false);
						netState = NETSTATE.PLAY_CHANNEL_WAIT_INVITE_PLAY_CHANNEL;
						
						if (GameManager.Instance.mainLobby != null)
						{
							GameManager.Instance.mainLobby.OpenMultiGameMainPanelWaitPopup(MultiGameMainPanel.WaitPopupType.START_GAME);
						}
					}
					else
					{
						netState = NETSTATE.FAIL;
						failNumber = 6;
					}
				}
			}
			else if(netState == NETSTATE.PLAY_CHANNEL_WAIT_INVITE_PLAY_CHANNEL)
			{
				// The invitation is taken only from the peer chosen during matching; the channel
				// number is kept for the check in CallbackJoinChannel.
				if (command == "inviteplay")
				{
					string inviteName = br.ReadString();
					int inviteChannel = br.ReadInt32();
					
					if (netOtherPlayerTeamName == inviteName)
					{
						inviteChannelNo = inviteChannel;
						RelayManager.Instance.JoinMasterChannel(inviteChannel);
					}
				}
			}
			else if(netState == NETSTATE.PLAY_CHANNEL_WAIT_INVITE)
			{
				// Master: the challenger is in the play channel. The master answers with its own
				// readycomplete, stores the peer id and asks the server to open the battle.
				if (command == "readycomplete")
				{
					string otherTeamName = br.ReadString();
					string otherKakaoId = br.ReadString();
					
					if (netOtherPlayerTeamName == otherTeamName)
					{
						MemoryStream ms2 = new MemoryStream(sendDataBuffer);
						BinaryWriter bw2 = new BinaryWriter(ms2);
						
						bw2.Write("readycomplete");
						bw2.Write(gameMyTeamName);
						bw2.Write(gameMyKakaoId);
						
						byte[ ] testMsg = new byte[ms2.Position];
						Array.Copy(sendDataBuffer, testMsg, (int)ms2.Position);

						bw2.Close();
						ms2.Close();
						
						SendSimpleMessage(ref testMsg, false);
						
						// NetLiveBattleReadyMasterResult moves on to
						// READY_MASTER_WAIT_CHALLENGER_READY_STATE when the server agrees.
						netState = NETSTATE.READY_MASTER_WAIT_SERVER_READY_STATE;
						
						netOtherPlayerKakaoId = otherKakaoId;
						GameManager.Instance.enemyKakaoId = otherKakaoId;
						
						NetManager.Instance.LiveBattleReadyMasterRequest(NetLiveBattleReadyMasterResult, netOtherPlayerKakaoId, netBattleType);
					}
					else
					{
						netState = NETSTATE.FAIL;
						failNumber = 4;
					}
				}
			}
			else if(netState == NETSTATE.PLAY_CHANNEL_WAIT_READY)
			{
				if (command == "readycomplete")
				{
					string otherTeamName = br.ReadString();
					string otherKakaoId = br.ReadString();
					
					if (netOtherPlayerTeamName == otherTeamName)
					{
						netState = NETSTATE.PLAY_CHANNEL_READY_COMPLETE;
						netOtherPlayerKakaoId = otherKakaoId;
						GameManager.Instance.enemyKakaoId = otherKakaoId;
					}
					else
					{
						netState = NETSTATE.FAIL;
						failNumber = 5;
					}
				}
			}
			else if(netState == NETSTATE.INVITE_WAIT_MATCH_PLAYER)
			{
				// Inviter side: the invited player accepted and sent the roles it computed.
				if (command == "invitematchok")
				{
					string masterName = br.ReadString();
					string challengerName = br.ReadString();
					
					if (gameMyTeamName == masterName && netOtherPlayerTeamName == challengerName)
					{
						SetMaster();
						netState = NETSTATE.PLAY_CHANNEL_FIND_PLAY_CHANNEL;
						
						FindPlayChannel();
						
						if (GameManager.Instance.mainLobby != null)
						{
							GameManager.Instance.mainLobby.OpenMultiGameMainPanelWaitPopup(MultiGameMainPanel.WaitPopupType.START_GAME);
						}
					}
					else if (gameMyTeamName == challengerName && netOtherPlayerTeamName == masterName)
					{
						SetChallenger();
						netState = NETSTATE.PLAY_CHANNEL_WAIT_INVITE_PLAY_CHANNEL;
						
						if (GameManager.Instance.mainLobby != null)
						{
							GameManager.Instance.mainLobby.OpenMultiGameMainPanelWaitPopup(MultiGameMainPanel.WaitPopupType.START_GAME);
						}
					}
				}
				else if (command == "refuseinvite")
				{
					// The refusal counts only when it names this team as inviter and the invited
					// peer as refuser.
					string inviteTeamName = br.ReadString();
					string refuseTeamName = br.ReadString();
					
					if (inviteTeamName == gameMyTeamName && refuseTeamName == netOtherPlayerTeamName)
					{
						netState = NETSTATE.NONE;
						
						if (GameManager.Instance.mainLobby != null)
						{
							GameManager.Instance.mainLobby.CloseMultiGameMainPanelWaitPopup();
							GameManager.Instance.mainLobby.OpenNormalPopup(string.Format("\"{0}\"님이 대전을 거부 하였습니다.", refuseTeamName), NormalPopup.ButtonsStyle.Ok);
						}
					}
				}
			}
			else if(netState == NETSTATE.PLAY_CHANNEL_READY_COMPLETE)
			{
				// The battle id is read only after the name matches; the challenger then makes its
				// own server request.
				if (command == "readyserver")
				{
					string otherTeamName = br.ReadString();
					
					if (otherTeamName == netOtherPlayerTeamName)
					{
						battleUniqNumber = br.ReadInt64();
						
						netState = NETSTATE.READY_CHALLENGER_WAIT_SERVER_READY_STATE;
						NetManager.Instance.LiveBattleReadyChallengerRequest(NetLiveBattleReadyChallengerResult, battleUniqNumber, netOtherPlayerKakaoId, netBattleType);
					}
				}
			}
			else if(netState == NETSTATE.READY_MASTER_WAIT_CHALLENGER_READY_STATE)
			{
				// Reads the challenger's formation, active preset (clamped to 0 to 4) and 5
				// presets of 11 players with 9 ints each, the exact layout
				// NetLiveBattleReadyChallengerResult writes, then tells both sides to enter the
				// match.
				if (command == "readyservercomplete")
				{
					string otherTeamName = br.ReadString();
					
					if (otherTeamName == netOtherPlayerTeamName)
					{
						int managerFormation = br.ReadInt32();
						
						TacticsManager.Instance.SetEnemyTacticsDefaultValue(managerFormation);
						TacticsManager.TacticsFormationInfo enemyTacticsInfo = TacticsManager.Instance.enemyTacticsFormationInfo;
						
						enemyTacticsInfo.formation = managerFormation;
						
						int activePreset = br.ReadInt32();
						TacticsManager.Instance.enemyActivePresetIndex = Mathf.Clamp(activePreset, 0, 4);
						
						for(int ti=0; ti<5; ++ti)
						{
							TacticsManager.TacticsPlayerInfo[ ] cur = enemyTacticsInfo.tacticsInfoList[ti];
							for(int tj=0; tj<11; ++tj)
							{
								cur[tj].attackPosX = br.ReadInt32();
								cur[tj].attackPosY = br.ReadInt32();
								cur[tj].defensePosX = br.ReadInt32();
								cur[tj].defensePosY = br.ReadInt32();

								cur[tj].attackType = (TacticsManager.TacticsPlayerInfo.AttackType)br.ReadInt32();
								cur[tj].passType = (TacticsManager.TacticsPlayerInfo.PassType)br.ReadInt32();
								cur[tj].shootType = (TacticsManager.TacticsPlayerInfo.ShootType)br.ReadInt32();
								cur[tj].breakThroughType = (TacticsManager.TacticsPlayerInfo.BreakThroughType)br.ReadInt32();
								cur[tj].defenseType = (TacticsManager.TacticsPlayerInfo.DefenseType)br.ReadInt32();
							}
						}
						
						TacticsManager.Instance.enemyTacticsFormationInfo = enemyTacticsInfo;
						TacticsManager.Instance.enemyTacticsPlayerInfo = enemyTacticsInfo.tacticsInfoList[TacticsManager.Instance.enemyActivePresetIndex];
						
						MemoryStream ms2 = new MemoryStream(sendDataBuffer);
						BinaryWriter bw2 = new BinaryWriter(ms2);
						
						bw2.Write("entergame");
						bw2.Write(gameMyTeamName);
						bw2.Write(netOtherPlayerTeamName);
						
						byte[ ] testMsg = new byte[ms2.Position];
						Array.Copy(sendDataBuffer, testMsg, (int)ms2.Position);

						bw2.Close();
						ms2.Close();
						
						// Echo on; the master's own entergame branch just below enters the match
						// on this side.
						SendSimpleMessage(ref testMsg, true);
					}
				}
				else if (command == "entergame")
				{
					EnterInGame();
				}
			}
			else if(netState == NETSTATE.READY_CHALLENGER_WAIT_MASTER_COMPLETE)
			{
				if (command == "entergame")
				{
					EnterInGame();
				}
			}
			else if(netState == NETSTATE.INGAME_WAIT_LOAD_COMPLETE)
			{
				// Only the master acts, and only for a report under the peer's name.
				if (command == "loadcomplete")
				{					
					if (relayInfo.saveName == netOtherPlayerTeamName && netRoomMaster)
					{
						netState = NETSTATE.INGAME_LOAD_COMPLETE_CHALLENGER;
					}
				}
			}
			else if(netState == NETSTATE.INGAME_WAIT_PLAY_GAME)
			{
				if (command == "playgame")
				{
					// The master handles every playgame, its own echo included; the challenger
					// only the first, which it then acknowledges. Both start their play clocks in
					// PlayGameSetting.
					if (netRoomMaster || receiveStartGameEvent == false)
					{
						PlayGameSetting();
						
						NetManager.Instance.LiveBattleStartRequest(NetLiveBattleStartResult, battleUniqNumber, netBattleType, netRoomMaster, netOtherPlayerKakaoId);
						
						if (netRoomMaster == false)
						{
							receiveStartGameEvent = true;
							SendSimpleMessage("playgamereceive", false);
						}
					}
				}
			}
			else if(netState == NETSTATE.INGAME_PLAY_GAME)
			{
				// Decodes frames, then events, in WriteBufferGameData's layout. Each frame carries
				// two team blocks, each preceded by a team name; a block naming this team fills
				// myTeamPlayerInfos and any other fills enemyTeamPlayerInfos, which mirrors the
				// master's view on the challenger.
				if (command == "relayGame")
				{
					int sendFrameSize = br.ReadInt32();
					
					for(int i2=0; i2<sendFrameSize; ++i2)
					{						
						MultiGameFrameInfo frameInfo = new MultiGameFrameInfo();
						
						frameInfo.currentGameTime = br.ReadSingle();
						
						// ball info
						frameInfo.ballInfo.ballMiniPos.x = br.ReadSingle();
						frameInfo.ballInfo.ballMiniPos.y = br.ReadSingle();
						frameInfo.ballInfo.ballMiniPos.z = br.ReadSingle();
						frameInfo.ballInfo.ballMiniScale = br.ReadSingle();
						frameInfo.ballInfo.ballRotationSpeed = br.ReadSingle();
						frameInfo.ballInfo.ballMiniShadowPos.x = br.ReadSingle();
						frameInfo.ballInfo.ballMiniShadowPos.y = br.ReadSingle();
						frameInfo.ballInfo.ballMiniShadowPos.z = br.ReadSingle();
						frameInfo.ballInfo.ballMiniShadowScale = br.ReadSingle();
						frameInfo.ballInfo.showTrail = br.ReadBoolean();
						frameInfo.ballInfo.trailColor.r = br.ReadSingle();
						frameInfo.ballInfo.trailColor.g = br.ReadSingle();
						frameInfo.ballInfo.trailColor.b = br.ReadSingle();
						
						string playerRoleTeam;
						playerRoleTeam = br.ReadString();
						
						bool myTeamPlayer;
						
						myTeamPlayer = playerRoleTeam == gameMyTeamName;
						
						// player info
						for(int i3=0; i3<11; ++i3)
						{
							MultiPlayerInfo betweenInfo = null;
							
							betweenInfo = new MultiPlayerInfo();
							betweenInfo.playerMiniPos.x = br.ReadSingle();
							betweenInfo.playerMiniPos.y = br.ReadSingle();
							betweenInfo.playerMiniPos.z = br.ReadSingle();
							
							betweenInfo.animName = br.ReadString();
							betweenInfo.flipX = br.ReadBoolean();
							
							betweenInfo.staminaRate = br.ReadSingle();
							
							betweenInfo.ownBall = br.ReadBoolean();
							
							betweenInfo.bigFace = br.ReadBoolean();
							
							if (myTeamPlayer)
								frameInfo.myTeamPlayerInfos[i3] = betweenInfo;
							else
								frameInfo.enemyTeamPlayerInfos[i3] = betweenInfo;
						}
						
						playerRoleTeam = br.ReadString();
						myTeamPlayer = playerRoleTeam == gameMyTeamName;

						for(int i3=0; i3<11; ++i3)
						{
							MultiPlayerInfo betweenInfo = null;
							
							betweenInfo = new MultiPlayerInfo();
							betweenInfo.playerMiniPos.x = br.ReadSingle();
							betweenInfo.playerMiniPos.y = br.ReadSingle();
							betweenInfo.playerMiniPos.z = br.ReadSingle();
							
							betweenInfo.animName = br.ReadString();
							betweenInfo.flipX = br.ReadBoolean();
							
							betweenInfo.staminaRate = br.ReadSingle();

							betweenInfo.ownBall = br.ReadBoolean();
							
							betweenInfo.bigFace = br.ReadBoolean();
							
							if (myTeamPlayer)
								frameInfo.myTeamPlayerInfos[i3] = betweenInfo;
							else
								frameInfo.enemyTeamPlayerInfos[i3] = betweenInfo;
						}
						
						multiGameInfoList.Add(frameInfo);
					}
					
					int sendEventFrameSize = br.ReadInt32();
					
					for(int i2=0; i2<sendEventFrameSize; ++i2)
					{						
						EventFrameInfo frameInfo = new EventFrameInfo();
						
						frameInfo.currentGameTime = br.ReadSingle();
						
						frameInfo.eventType = br.ReadInt32();
						
						frameInfo.dataF1 = br.ReadSingle();
						frameInfo.dataF2 = br.ReadSingle();
						frameInfo.dataF3 = br.ReadSingle();
						
						frameInfo.dataI1 = br.ReadInt32();
						frameInfo.dataI2 = br.ReadInt32();
						
						frameInfo.dataB1 = br.ReadBoolean();
						
						frameInfo.dataS1 = br.ReadString();
						
						// Clone events go to per-slot lists, with the same mirrored index rule as
						// the other player events.
						if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_CLONE_PLAYER ||
							frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_CLONE_PLAYER)
						{
							if (netRoomMaster)
							{
								if (frameInfo.dataI1 < 100)
								{
									multiMyCloneAvatarInfoList[Mathf.Clamp(frameInfo.dataI1, 0, 10)].Add(frameInfo);
								}
								else
								{
									multiEnemyCloneAvatarInfoList[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)].Add(frameInfo);
								}
							}
							else
							{
								if (frameInfo.dataI1 < 100)
								{
									multiEnemyCloneAvatarInfoList[Mathf.Clamp(frameInfo.dataI1, 0, 10)].Add(frameInfo);
								}
								else
								{
									multiMyCloneAvatarInfoList[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)].Add(frameInfo);
								}
							}
						}
						else
						{
							multiGameEventInfoList.Add(frameInfo);
						}
					}
				}
				else if(command == "imoticon")
				{
					string otherTeamName = br.ReadString();
					int imoticonIndex = br.ReadInt32();
					
					if (otherTeamName == netOtherPlayerTeamName)
					{
						if (GameManager.Instance.zoomCameraController != null && GameManager.Instance.zoomCameraController.multiGameDockPanel)
						{
							GameManager.Instance.zoomCameraController.multiGameDockPanel.ShowEnemyImoticon(imoticonIndex);
						}
					}
				}
				else if (command == "changepreset")
				{
					// Sent with echo on, so a device can receive its own change, which the
					// gameMyTeamName branch applies to its own preset.
					string otherTeamName = br.ReadString();
					int nextPreset = br.ReadInt32();

					if (otherTeamName == netOtherPlayerTeamName)
					{
						TacticsManager.Instance.ChangeEnemyPreset(nextPreset);
					}
					else if  (otherTeamName == gameMyTeamName)
					{
						TacticsManager.Instance.ChangeMyPreset(nextPreset);
					}
				}
				else if(command == "normalchat")
				{
					string otherTeamName = br.ReadString();
					string chatMsg = br.ReadString();
					int vipLevel = br.ReadInt32();
					
					// Messages under this team's own name are accepted as well, since chat is sent
					// with echo on.
					if (otherTeamName == netOtherPlayerTeamName || otherTeamName == gameMyTeamName)
					{
						ChattingManager.Instance.AddNormalChattingMsg(otherTeamName, chatMsg, vipLevel);
						Chatting.Instance.UpdateChattingWindow();
					}
				}
				else if (command == "endgameinfo")
				{
					// Challenger only, and only once. The master wrote its own team first, so here
					// that block fills the enemy fields and the second block the own-team fields;
					// the order must match SendEndGameInfo exactly.
					string otherTeamName = br.ReadString();
					
					if (netRoomMaster == false && otherTeamName == netOtherPlayerTeamName && receiveEndGameInfoEvent == false)
					{
						GameManager gmTemp = GameManager.Instance;
						
						gmTemp.enemyTeamScore.v = br.ReadInt32();
						gmTemp.enemyLeftAttackPathTime = br.ReadSingle();
						gmTemp.enemyMiddleAttackPathTime = br.ReadSingle();
						gmTemp.enemyRightAttackPathTime = br.ReadSingle();
						gmTemp.enemyTeamShootCount.v = br.ReadInt32();
						gmTemp.enemyTeamValidShootCount.v = br.ReadInt32();
						gmTemp.enemyTeamFoulCount.v = br.ReadInt32();
						gmTemp.enemyTeamOffSideCount.v = br.ReadInt32();
						float _enemyBallPossesion = br.ReadSingle();
						
						for(int i=0; i<11; ++i)
						{
							gmTemp.enemyPlayerGradePoint[i] = br.ReadSingle();
						}
						
						int cardInfoCount = br.ReadInt32();
						gmTemp.GameScoreCardInfoEnemy.Clear();
						for(int i=0; i<cardInfoCount; ++i)
						{
							GameManager.GameScoreCardInfo newCardInfo = new GameManager.GameScoreCardInfo();
							newCardInfo.cardIndex = br.ReadInt32();
							newCardInfo.goalCount = br.ReadInt32();
							
							gmTemp.GameScoreCardInfoEnemy.Add(newCardInfo);
						}
						
						for(int i=0; i<11; ++i)
						{
							Player tempPlayer = GameManager.Instance.gamePlayEnemyTeamCardList[i].player;
							
							// Two slots per player, 36 values each: 35 ints and the dribble time
							// as a float.
							for(int myIndex=0; myIndex<2; ++myIndex)
							{
								tempPlayer.recordGoalInCount[myIndex] = br.ReadInt32();
								tempPlayer.recordHeadingGoalInCount[myIndex] = br.ReadInt32();
								tempPlayer.recordDivingHeadingGoalInCount[myIndex] = br.ReadInt32();
								tempPlayer.recordAssistCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPassSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPassFailCount[myIndex] = br.ReadInt32();
								tempPlayer.recordDefenseCount[myIndex] = br.ReadInt32();
								tempPlayer.recordShortPassSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordLongPassSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordThroughPassSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordCrossPassSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordSavingSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordTackleSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPressSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPassCutSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordCompeteSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPressBreakThroughSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordTackleBreakThroughSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordShortPassTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordLongPassTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordThroughPassTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordCrossPassTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordSavingTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordTackleTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPressTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPassCutTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordCompeteTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPressBreakThroughTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordTackleBreakThroughTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordHeadingCount[myIndex] = br.ReadInt32();
								tempPlayer.recordShootCount[myIndex] = br.ReadInt32();
								tempPlayer.recordInvalidShootCount[myIndex] = br.ReadInt32();
								tempPlayer.recordDribbleTime[myIndex] = br.ReadSingle();
								tempPlayer.recordFoulCount[myIndex] = br.ReadInt32();
								tempPlayer.recordUseActivePotentialCount[myIndex] = br.ReadInt32();
								tempPlayer.recordOwnGoalCount[myIndex] = br.ReadInt32();
							}
						}
						
						// my team team
						otherTeamName = br.ReadString();
						
						// A name mismatch is only logged; reading continues with the same layout.
						if (otherTeamName != gameMyTeamName)
						{
							Debug.Log("### 결과정보 에러 ###");
						}
						
						gmTemp.myTeamScore.v = br.ReadInt32();
						gmTemp.myLeftAttackPathTime = br.ReadSingle();
						gmTemp.myMiddleAttackPathTime = br.ReadSingle();
						gmTemp.myRightAttackPathTime = br.ReadSingle();
						gmTemp.myTeamShootCount.v = br.ReadInt32();
						gmTemp.myTeamValidShootCount.v = br.ReadInt32();
						gmTemp.myTeamFoulCount.v = br.ReadInt32();
						gmTemp.myTeamOffSideCount.v = br.ReadInt32();
						gmTemp.myBallPossesion = br.ReadSingle();
						
						for(int i=0; i<11; ++i)
						{
							gmTemp.myPlayerGradePoint[i] = br.ReadSingle();
						}
						
						cardInfoCount = br.ReadInt32();
						gmTemp.GameScoreCardInfoMyTeam.Clear();
						for(int i=0; i<cardInfoCount; ++i)
						{
							GameManager.GameScoreCardInfo newCardInfo = new GameManager.GameScoreCardInfo();
							newCardInfo.cardIndex = br.ReadInt32();
							newCardInfo.goalCount = br.ReadInt32();
							
							gmTemp.GameScoreCardInfoMyTeam.Add(newCardInfo);
						}
						
						for(int i=0; i<11; ++i)
						{
							Player tempPlayer = GameManager.Instance.gamePlayMyTeamCardList[i].player;
							
							for(int myIndex=0; myIndex<2; ++myIndex)
							{
								tempPlayer.recordGoalInCount[myIndex] = br.ReadInt32();
								tempPlayer.recordHeadingGoalInCount[myIndex] = br.ReadInt32();
								tempPlayer.recordDivingHeadingGoalInCount[myIndex] = br.ReadInt32();
								tempPlayer.recordAssistCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPassSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPassFailCount[myIndex] = br.ReadInt32();
								tempPlayer.recordDefenseCount[myIndex] = br.ReadInt32();
								tempPlayer.recordShortPassSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordLongPassSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordThroughPassSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordCrossPassSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordSavingSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordTackleSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPressSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPassCutSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordCompeteSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPressBreakThroughSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordTackleBreakThroughSuccessCount[myIndex] = br.ReadInt32();
								tempPlayer.recordShortPassTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordLongPassTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordThroughPassTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordCrossPassTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordSavingTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordTackleTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPressTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPassCutTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordCompeteTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordPressBreakThroughTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordTackleBreakThroughTryCount[myIndex] = br.ReadInt32();
								tempPlayer.recordHeadingCount[myIndex] = br.ReadInt32();
								tempPlayer.recordShootCount[myIndex] = br.ReadInt32();
								tempPlayer.recordInvalidShootCount[myIndex] = br.ReadInt32();
								tempPlayer.recordDribbleTime[myIndex] = br.ReadSingle();
								tempPlayer.recordFoulCount[myIndex] = br.ReadInt32();
								tempPlayer.recordUseActivePotentialCount[myIndex] = br.ReadInt32();
								tempPlayer.recordOwnGoalCount[myIndex] = br.ReadInt32();
							}
						}
						
						// ini 1st half lobby panel - lobby
						int timeLineInfoCount = br.ReadInt32();
						gmTemp.firstHalfTimeLineInfoList.Clear();
						for(int i=0; i<timeLineInfoCount; ++i)
						{						
							GameManager.GameTimeLineInfo info = new GameManager.GameTimeLineInfo();
							info.goalIn = br.ReadBoolean();
							info.shooterCardGrade = br.ReadInt32();
							info.timeText = br.ReadString();
							info.rightPlayerName = br.ReadString();
							info.rightText = br.ReadString();
							info.rightColorType = br.ReadInt32();
							info.leftPlayerName = br.ReadString();
							info.leftText = br.ReadString();
							info.leftColorType = br.ReadInt32();
							
							gmTemp.firstHalfTimeLineInfoList.Add(info);
						}
						
						timeLineInfoCount = br.ReadInt32();
						gmTemp.secondHalfTimeLineInfoList.Clear();
						for(int i=0; i<timeLineInfoCount; ++i)
						{						
							GameManager.GameTimeLineInfo info = new GameManager.GameTimeLineInfo();
							info.goalIn = br.ReadBoolean();
							info.shooterCardGrade = br.ReadInt32();
							info.timeText = br.ReadString();
							info.rightPlayerName = br.ReadString();
							info.rightText = br.ReadString();
							info.rightColorType = br.ReadInt32();
							info.leftPlayerName = br.ReadString();
							info.leftText = br.ReadString();
							info.leftColorType = br.ReadInt32();
							
							gmTemp.secondHalfTimeLineInfoList.Add(info);
						}
						
						if (netRoomMaster == false)
						{
							receiveEndGameInfoEvent = true;
							SendSimpleMessage("endgameinforeceive", false);
						}
					}
				}
				else if (command == "playgamereceive")
				{
					// Master: the challenger acknowledged playgame, so the deadline is cleared.
					if (netRoomMaster)
					{
						sendStartGameEventTime = -1f;
						receiveStartGameEvent = true;
						Debug.Log(">>> "+command);
					}
				}
				else if (command == "startsecondreceive")
				{
					if (netRoomMaster)
					{
						sendStartSecondHalfEventTime = -1f;
						receiveStartSecondHalfEvent = true;
						sendStartSecondhalfEventData = null;
						Debug.Log(">>> "+command);
					}
				}
				else if (command == "endgameinforeceive")
				{
					if (netRoomMaster)
					{
						sendEndGameInfoEventTime = -1f;
						receiveEndGameInfoEvent = true;
						sendEndGameInfoEventData = null;
						Debug.Log(">>> "+command);
					}
				}
				else if (command == "endgamereceive")
				{
					if (netRoomMaster)
					{
						sendEndGameEventTime = -1f;
						receiveEndGameEvent = true;
						sendEndGameEventData = null;
						Debug.Log(">>> "+command);
					}
				}
				else if (command == "recentinfo")
				{
					// Master: a reconnected challenger asked for current state, answered by a
					// fresh UPDATE_TOP_HUD event.
					if (netRoomMaster)
					{
						string otherTeamName = br.ReadString();
						string myTeamName = br.ReadString();
						
						if (myTeamName == gameMyTeamName && otherTeamName == netOtherPlayerTeamName)
						{
							AddUpdateTopHud();
						}
					}
				}
			}

			br.Close();
			ms.Close();
		}
		
		// Emptying the list lets the next call swap buffers.
		saveRelayLockInfoCur.saveRelayInfoList.Clear();
	}
	
	/// <summary>
	/// Starts play on this device: resets counters, sets the real-time bases for the HUD clock and
	/// for playback (start plus multiGameDelayTime, or plus 0 in a replay), sets the first-half
	/// attack direction and closes the loading popup.
	/// </summary>
	public void PlayGameSetting() // ingameloadcomplete data change state
	{
		netState = NETSTATE.INGAME_PLAY_GAME;
		
		minimapPlay.play_Time.v = 0f;
		netLastSendGameDataTime = 0f;
		
		myPlayerPauseCount = 0;
		myPlayerDisconnectCount = 0;
		enemyPlayerDisconnectCount = 0;
		
		float currentTime = Time.realtimeSinceStartup;
		nextPingPongTime = currentTime;
		sendServerEndPacket = false;
		bWaitEndGameResult = false;
		appPause = false;
		appPauseTime = 0f;
		
		startGameRealTime = currentTime;
		realGamePlayTime = startGameRealTime;
		float delayTime = multiGameDelayTime;
		if (bigMatchReplay)
		{
			delayTime = 0f;
		}
		replayPlayTime = startGameRealTime + delayTime;
		
		if (netRoomMaster)
		{
			bMyTeamAttackDirectionIsLeft = false;
		}
		else
		{
			bMyTeamAttackDirectionIsLeft = true;
		}
		
		ZoomCameraController zoomController = GameManager.Instance.zoomCameraController;
		if (zoomController != null && zoomController.multiGameDockPanel != null)
		{
			zoomController.multiGameDockPanel.CloseMessagePopup();
		}
		
		errorState = ERROR_STATE.NONE;
	}
	
	/// <summary>
	/// Master broadcast, at most once per sendGameDataWaitTime. Queued frames and events are first
	/// copied into this device's own playback lists, since relayGame is sent without echo, then
	/// serialized and removed from the send lists.
	/// </summary>
	private void SendGameData()
	{
		if (netState != NETSTATE.INGAME_PLAY_GAME)
		{
			return;
		}
		
		if (errorState == ERROR_STATE.GIVEUP)
		{
			return;
		}
		
		if ((netLastSendGameDataTime + sendGameDataWaitTime < Time.time) && (sendMultiGameInfoList.Count > 0 || sendMultiGameEventInfoList.Count > 0))
		{
			netLastSendGameDataTime = Time.time;
			
			multiGameInfoList.AddRange(sendMultiGameInfoList);
			
			for(int i=0; i<sendMultiGameEventInfoList.Count; ++i)
			{
				EventFrameInfo frameInfo = sendMultiGameEventInfoList[i];
				if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_CLONE_PLAYER ||
					frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_CLONE_PLAYER)
				{
					if (frameInfo.dataI1 < 100)
					{
						multiMyCloneAvatarInfoList[Mathf.Clamp(frameInfo.dataI1, 0, 10)].Add(frameInfo);
					}
					else
					{
						multiEnemyCloneAvatarInfoList[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)].Add(frameInfo);
					}
				}
				else
				{
					multiGameEventInfoList.Add(frameInfo);
				}
					
				// Second-half and end-game payloads get a 2-second acknowledgement deadline and
				// are kept until acknowledged.
				if (frameInfo.eventType == (int)EventFrameInfo.EventType.START_SECOND_HALF)
				{
					sendStartSecondHalfEventTime = Time.realtimeSinceStartup+2f;
					sendStartSecondhalfEventData = frameInfo;
				}
				else if (frameInfo.eventType == (int)EventFrameInfo.EventType.END_GAME)
				{
					sendEndGameEventTime = Time.realtimeSinceStartup+2f;
					sendEndGameEventData = frameInfo;
				}
			}

			// The estimated size decides splitting. The 9216-byte limit allows 9216/667 = 13
			// frames or 9216/30 = 307 events per message. Example: 20 frames and 5 events estimate
			// 13490 bytes, so three messages go out: 13 frames, 7 frames, then the 5 events.
			int sendDiffrence = sendMultiGameInfoList.Count*MultiGameFrameInfo.byteLength + sendMultiGameEventInfoList.Count*EventFrameInfo.byteLength;
			int sendDataLimitCount = 9216;
			
			if (sendDiffrence > sendDataLimitCount)
			{				
				if (sendMultiGameInfoList.Count > 0)
				{
					int _limitGameInfoCount = sendDataLimitCount / MultiGameFrameInfo.byteLength;

					// Each pass writes up to the limit and WriteBufferGameData removes what it
					// wrote, so the loop ends when the list is empty. Passing 0 for events writes
					// an empty event section.
					while (sendMultiGameInfoList.Count > 0)
					{					
						MemoryStream ms = new MemoryStream(sendDataBuffer);	
						BinaryWriter bw = new BinaryWriter(ms);
						
						bw.Write("relayGame");
						
						// ---
						// send gameinfo limit data
						WriteBufferGameData(bw, Mathf.Min(_limitGameInfoCount, sendMultiGameInfoList.Count), 0);
						byte[ ] testMsg = new byte[ms.Position];
						Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
						
						RelayManager.Instance.SendRelayMsg(ref testMsg, false);		
						// ---

						bw.Close();
						ms.Close();

					}
				}
				
				if (sendMultiGameEventInfoList.Count > 0)
				{
					int _limitEventInfoCount = sendDataLimitCount / EventFrameInfo.byteLength;

					while (sendMultiGameEventInfoList.Count > 0)
					{					
						MemoryStream ms = new MemoryStream(sendDataBuffer);	
						BinaryWriter bw = new BinaryWriter(ms);
						
						bw.Write("relayGame");
						
						// ---
						// send gameinfo limit data
						WriteBufferGameData(bw, 0, Mathf.Min(_limitEventInfoCount, sendMultiGameEventInfoList.Count));
						byte[ ] testMsg = new byte[ms.Position];
						Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
						
						RelayManager.Instance.SendRelayMsg(ref testMsg, false);		
						// ---

						bw.Close();
						ms.Close();
					}
				}
			}
			else
			{				
				MemoryStream ms = new MemoryStream(sendDataBuffer);	
				BinaryWriter bw = new BinaryWriter(ms);
				
				bw.Write("relayGame");
				
				// ---
				// send gameinfo limit data
				WriteBufferGameData(bw);
				byte[ ] testMsg = new byte[ms.Position];
				Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
				
				RelayManager.Instance.SendRelayMsg(ref testMsg, false);		
				// ---

				bw.Close();
				ms.Close();
			}
		}
	}
	
	/// <summary>
	/// Writes a relayGame body: frame count and frames, then event count and events. A negative
	/// count means every queued item; otherwise the count is capped at the queue length. Written
	/// items are removed from the front of their lists.
	/// </summary>
	private void WriteBufferGameData(BinaryWriter bw, int sendGameInfoCount = -1, int sendEventInfoCount = -1)
	{
		if (sendGameInfoCount < 0)
		{
			sendGameInfoCount = sendMultiGameInfoList.Count;
		}
		else
		{
			sendGameInfoCount = Mathf.Min(sendGameInfoCount, sendMultiGameInfoList.Count);
		}
		bw.Write(sendGameInfoCount);
		
		for(int i=0; i<sendGameInfoCount; ++i)
		{
			MultiGameFrameInfo frameInfo = sendMultiGameInfoList[i];
			
			bw.Write(frameInfo.currentGameTime);
			
			// ball info
			bw.Write(frameInfo.ballInfo.ballMiniPos.x);
			bw.Write(frameInfo.ballInfo.ballMiniPos.y);
			bw.Write(frameInfo.ballInfo.ballMiniPos.z);
			bw.Write(frameInfo.ballInfo.ballMiniScale);
			bw.Write(frameInfo.ballInfo.ballRotationSpeed);
			bw.Write(frameInfo.ballInfo.ballMiniShadowPos.x);
			bw.Write(frameInfo.ballInfo.ballMiniShadowPos.y);
			bw.Write(frameInfo.ballInfo.ballMiniShadowPos.z);
			bw.Write(frameInfo.ballInfo.ballMiniShadowScale);
			bw.Write(frameInfo.ballInfo.showTrail);
			bw.Write(frameInfo.ballInfo.trailColor.r);
			bw.Write(frameInfo.ballInfo.trailColor.g);
			bw.Write(frameInfo.ballInfo.trailColor.b);
			
			// Team names label the two player blocks; receivers compare them with their own name
			// to decide which side each block is.
			bw.Write(gameMyTeamName);
			for(int j=0; j<11; ++j)
			{
				MultiPlayerInfo playerInfo = frameInfo.myTeamPlayerInfos[j];
				
				bw.Write(playerInfo.playerMiniPos.x);
				bw.Write(playerInfo.playerMiniPos.y);
				bw.Write(playerInfo.playerMiniPos.z);
				
				bw.Write(playerInfo.animName);
				bw.Write(playerInfo.flipX);
				
				bw.Write(playerInfo.staminaRate);
				
				bw.Write(playerInfo.ownBall);
				
				bw.Write(playerInfo.bigFace);
			}
			
			bw.Write(netOtherPlayerTeamName);
			for(int j=0; j<11; ++j)
			{
				MultiPlayerInfo playerInfo = frameInfo.enemyTeamPlayerInfos[j];
				
				bw.Write(playerInfo.playerMiniPos.x);
				bw.Write(playerInfo.playerMiniPos.y);
				bw.Write(playerInfo.playerMiniPos.z);
				
				bw.Write(playerInfo.animName);
				bw.Write(playerInfo.flipX);
				
				bw.Write(playerInfo.staminaRate);
				
				bw.Write(playerInfo.ownBall);
				
				bw.Write(playerInfo.bigFace);
			}
		}
		
		if (sendGameInfoCount == sendMultiGameInfoList.Count)
		{
			sendMultiGameInfoList.Clear();
		}
		else if(sendGameInfoCount > 0)
		{
			sendMultiGameInfoList.RemoveRange(0, sendGameInfoCount);
		}
		
		if (sendEventInfoCount < 0)
		{
			sendEventInfoCount = sendMultiGameEventInfoList.Count;
		}
		else
		{
			sendEventInfoCount = Mathf.Min(sendEventInfoCount, sendMultiGameEventInfoList.Count);
		}
		bw.Write(sendEventInfoCount);
		
		for(int i=0; i<sendEventInfoCount; ++i)
		{
			EventFrameInfo frameInfo = sendMultiGameEventInfoList[i];
						
			bw.Write(frameInfo.currentGameTime);
			
			bw.Write(frameInfo.eventType);
			
			bw.Write(frameInfo.dataF1);
			bw.Write(frameInfo.dataF2);
			bw.Write(frameInfo.dataF3);
			
			bw.Write(frameInfo.dataI1);
			bw.Write(frameInfo.dataI2);
			
			bw.Write(frameInfo.dataB1);

			bw.Write(frameInfo.dataS1);
		}
		
		if (sendEventInfoCount == sendMultiGameEventInfoList.Count)
		{
			sendMultiGameEventInfoList.Clear();
		}
		else if(sendEventInfoCount > 0)
		{
			sendMultiGameEventInfoList.RemoveRange(0, sendEventInfoCount);
		}
	}
	
	/// <summary>
	/// Master only: sends the end-of-match statistics for both teams and keeps a copy of the
	/// payload with a 2-second acknowledgement deadline.
	/// </summary>
	public void SendEndGameInfo()
	{
		if (MultiGameMaster() == false)
		{
			return;
		}
		
		if (errorState == ERROR_STATE.GIVEUP)
		{
			return;
		}
		
		GameManager gmTemp = GameManager.Instance;
		
		MemoryStream ms = new MemoryStream(sendDataBuffer);	
		BinaryWriter bw = new BinaryWriter(ms);
		
		bw.Write("endgameinfo");
		
		// ini normal data
		float enemyBallPossesion = 100f-gmTemp.myBallPossesion;
		
		// my team team
		bw.Write(gmTemp.myTeamName);
		bw.Write(gmTemp.myTeamScore.v);
		bw.Write(gmTemp.myLeftAttackPathTime);
		bw.Write(gmTemp.myMiddleAttackPathTime);
		bw.Write(gmTemp.myRightAttackPathTime);
		bw.Write(gmTemp.myTeamShootCount.v);
		bw.Write(gmTemp.myTeamValidShootCount.v);
		bw.Write(gmTemp.myTeamFoulCount.v);
		bw.Write(gmTemp.myTeamOffSideCount.v);
		bw.Write(gmTemp.myBallPossesion);
		for(int i=0; i<11; ++i)
		{
			bw.Write(gmTemp.myPlayerGradePoint[i]);
		}
		bw.Write(gmTemp.GameScoreCardInfoMyTeam.Count);
		for(int i=0; i<gmTemp.GameScoreCardInfoMyTeam.Count; ++i)
		{
			GameManager.GameScoreCardInfo cardInfo = gmTemp.GameScoreCardInfoMyTeam[i];
			
			bw.Write(cardInfo.cardIndex);
			bw.Write(cardInfo.goalCount);
		}
		for(int i=0; i<11; ++i)
		{
			Player tempPlayer = GameManager.Instance.gamePlayMyTeamCardList[i].player;
			
			for(int myIndex=0; myIndex<2; ++myIndex)
			{
				bw.Write(tempPlayer.recordGoalInCount[myIndex]);
				bw.Write(tempPlayer.recordHeadingGoalInCount[myIndex]);
				bw.Write(tempPlayer.recordDivingHeadingGoalInCount[myIndex]);
				bw.Write(tempPlayer.recordAssistCount[myIndex]);
				bw.Write(tempPlayer.recordPassSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordPassFailCount[myIndex]);
				bw.Write(tempPlayer.recordDefenseCount[myIndex]);
				bw.Write(tempPlayer.recordShortPassSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordLongPassSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordThroughPassSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordCrossPassSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordSavingSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordTackleSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordPressSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordPassCutSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordCompeteSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordPressBreakThroughSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordTackleBreakThroughSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordShortPassTryCount[myIndex]);
				bw.Write(tempPlayer.recordLongPassTryCount[myIndex]);
				bw.Write(tempPlayer.recordThroughPassTryCount[myIndex]);
				bw.Write(tempPlayer.recordCrossPassTryCount[myIndex]);
				bw.Write(tempPlayer.recordSavingTryCount[myIndex]);
				bw.Write(tempPlayer.recordTackleTryCount[myIndex]);
				bw.Write(tempPlayer.recordPressTryCount[myIndex]);
				bw.Write(tempPlayer.recordPassCutTryCount[myIndex]);
				bw.Write(tempPlayer.recordCompeteTryCount[myIndex]);
				bw.Write(tempPlayer.recordPressBreakThroughTryCount[myIndex]);
				bw.Write(tempPlayer.recordTackleBreakThroughTryCount[myIndex]);
				bw.Write(tempPlayer.recordHeadingCount[myIndex]);
				bw.Write(tempPlayer.recordShootCount[myIndex]);
				bw.Write(tempPlayer.recordInvalidShootCount[myIndex]);
				bw.Write(tempPlayer.recordDribbleTime[myIndex]);
				bw.Write(tempPlayer.recordFoulCount[myIndex]);
				bw.Write(tempPlayer.recordUseActivePotentialCount[myIndex]);
				bw.Write(tempPlayer.recordOwnGoalCount[myIndex]);
			}
		}
		
		// ini enemy team team
		bw.Write(netOtherPlayerTeamName);
		bw.Write(gmTemp.enemyTeamScore.v);
		bw.Write(gmTemp.enemyLeftAttackPathTime);
		bw.Write(gmTemp.enemyMiddleAttackPathTime);
		bw.Write(gmTemp.enemyRightAttackPathTime);
		bw.Write(gmTemp.enemyTeamShootCount.v);
		bw.Write(gmTemp.enemyTeamValidShootCount.v);
		bw.Write(gmTemp.enemyTeamFoulCount.v);
		bw.Write(gmTemp.enemyTeamOffSideCount.v);
		bw.Write(enemyBallPossesion);
		for(int i=0; i<11; ++i)
		{
			bw.Write(gmTemp.enemyPlayerGradePoint[i]);
		}
		bw.Write(gmTemp.GameScoreCardInfoEnemy.Count);
		for(int i=0; i<gmTemp.GameScoreCardInfoEnemy.Count; ++i)
		{
			GameManager.GameScoreCardInfo cardInfo = gmTemp.GameScoreCardInfoEnemy[i];
			
			bw.Write(cardInfo.cardIndex);
			bw.Write(cardInfo.goalCount);
		}
		for(int i=0; i<11; ++i)
		{
			Player tempPlayer = GameManager.Instance.gamePlayEnemyTeamCardList[i].player;
			
			for(int myIndex=0; myIndex<2; ++myIndex)
			{
				bw.Write(tempPlayer.recordGoalInCount[myIndex]);
				bw.Write(tempPlayer.recordHeadingGoalInCount[myIndex]);
				bw.Write(tempPlayer.recordDivingHeadingGoalInCount[myIndex]);
				bw.Write(tempPlayer.recordAssistCount[myIndex]);
				bw.Write(tempPlayer.recordPassSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordPassFailCount[myIndex]);
				bw.Write(tempPlayer.recordDefenseCount[myIndex]);
				bw.Write(tempPlayer.recordShortPassSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordLongPassSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordThroughPassSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordCrossPassSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordSavingSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordTackleSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordPressSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordPassCutSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordCompeteSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordPressBreakThroughSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordTackleBreakThroughSuccessCount[myIndex]);
				bw.Write(tempPlayer.recordShortPassTryCount[myIndex]);
				bw.Write(tempPlayer.recordLongPassTryCount[myIndex]);
				bw.Write(tempPlayer.recordThroughPassTryCount[myIndex]);
				bw.Write(tempPlayer.recordCrossPassTryCount[myIndex]);
				bw.Write(tempPlayer.recordSavingTryCount[myIndex]);
				bw.Write(tempPlayer.recordTackleTryCount[myIndex]);
				bw.Write(tempPlayer.recordPressTryCount[myIndex]);
				bw.Write(tempPlayer.recordPassCutTryCount[myIndex]);
				bw.Write(tempPlayer.recordCompeteTryCount[myIndex]);
				bw.Write(tempPlayer.recordPressBreakThroughTryCount[myIndex]);
				bw.Write(tempPlayer.recordTackleBreakThroughTryCount[myIndex]);
				bw.Write(tempPlayer.recordHeadingCount[myIndex]);
				bw.Write(tempPlayer.recordShootCount[myIndex]);
				bw.Write(tempPlayer.recordInvalidShootCount[myIndex]);
				bw.Write(tempPlayer.recordDribbleTime[myIndex]);
				bw.Write(tempPlayer.recordFoulCount[myIndex]);
				bw.Write(tempPlayer.recordUseActivePotentialCount[myIndex]);
				bw.Write(tempPlayer.recordOwnGoalCount[myIndex]);
			}
		}
		
		// ini 1st half lobby panel - lobby
		bw.Write(gmTemp.firstHalfTimeLineInfoList.Count);
		for(int i=0; i<gmTemp.firstHalfTimeLineInfoList.Count; ++i)
		{						
			GameManager.GameTimeLineInfo info = gmTemp.firstHalfTimeLineInfoList[i];
			bw.Write(info.goalIn);
			bw.Write(info.shooterCardGrade);
			bw.Write(info.timeText);
			bw.Write(info.leftPlayerName);
			bw.Write(info.leftText);
			bw.Write(info.leftColorType);
			bw.Write(info.rightPlayerName);
			bw.Write(info.rightText);
			bw.Write(info.rightColorType);
		}
		
		bw.Write(gmTemp.secondHalfTimeLineInfoList.Count);
		for(int i=0; i<gmTemp.secondHalfTimeLineInfoList.Count; ++i)
		{						
			GameManager.GameTimeLineInfo info = gmTemp.secondHalfTimeLineInfoList[i];
			bw.Write(info.goalIn);
			bw.Write(info.shooterCardGrade);
			bw.Write(info.timeText);
			bw.Write(info.leftPlayerName);
			bw.Write(info.leftText);
			bw.Write(info.leftColorType);
			bw.Write(info.rightPlayerName);
			bw.Write(info.rightText);
			bw.Write(info.rightColorType);
		}
		
		byte[ ] testMsg = new byte[ms.Position];
		Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
		
		RelayManager.Instance.SendRelayMsg(ref testMsg, false);		

		// The copy lasts until endgameinforeceive clears it.
		sendEndGameInfoEventTime = Time.realtimeSinceStartup+2f;
		sendEndGameInfoEventData = new byte[ms.Position];
		Array.Copy(sendDataBuffer, sendEndGameInfoEventData, (int)ms.Position);
		
		bw.Close();
		ms.Close();
	}
	
	/// <summary>
	/// Echo is off, so the sender does not see its own emoticon come back.
	/// </summary>
	public void SendImoticon(int index)
	{
		MemoryStream ms = new MemoryStream(sendDataBuffer);	
		BinaryWriter bw = new BinaryWriter(ms);
		
		bw.Write("imoticon");
		bw.Write(gameMyTeamName);
		bw.Write(index);
		
		byte[ ] testMsg = new byte[ms.Position];
		Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);

		bw.Close();
		ms.Close();

		SendSimpleMessage(ref testMsg, false);
	}
	
	public void SendActivePreset(int index)
	{
		MemoryStream ms = new MemoryStream(sendDataBuffer);	
		BinaryWriter bw = new BinaryWriter(ms);
		
		bw.Write("changepreset");
		bw.Write(gameMyTeamName);
		bw.Write(index);
		
		byte[ ] testMsg = new byte[ms.Position];
		Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);

		bw.Close();
		ms.Close();

		SendSimpleMessage(ref testMsg, true);
	}
	
	/// <summary>
	/// Only during play and only for non-empty text; the text passes through ChattingFilterText and
	/// the VIP level is sent as 0 unless the showVIP option is on.
	/// </summary>
	public void SendNormalChatting(string chatMsg)
	{
		if (netState != NETSTATE.INGAME_PLAY_GAME)
		{
			return;
		}
		
		if (string.IsNullOrEmpty(chatMsg))
		{
			return;
		}
		
		MemoryStream ms = new MemoryStream(sendDataBuffer);	
		BinaryWriter bw = new BinaryWriter(ms);
		
		bw.Write("normalchat");
		bw.Write(gameMyTeamName);
		bw.Write(GameManager.Instance.ChattingFilterText(chatMsg));
		int useVip = 0;
		if (GameManager.Instance.gameOption.showVIP)
			useVip = GameManager.Instance.VIPgrade.v;
		bw.Write(useVip);
		
		byte[ ] testMsg = new byte[ms.Position];
		Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
		
		bw.Close();
		ms.Close();
		
		SendSimpleMessage(ref testMsg, true);
	}

	/// <summary>
	/// Sends a message made of the command string alone, unless a give-up is in effect.
	/// </summary>
	private void SendSimpleMessage(string msg, bool echoOpt)
	{
		if (errorState == ERROR_STATE.GIVEUP)
		{
			return;
		}
		
		MemoryStream ms = new MemoryStream(sendDataBuffer);	
		BinaryWriter bw = new BinaryWriter(ms);
		
		bw.Write(msg);
		
		byte[ ] testMsg = new byte[ms.Position];
		Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
		
		RelayManager.Instance.SendRelayMsg(ref testMsg, echoOpt);

		bw.Close();
		ms.Close();
	}
	
	/// <summary>
	/// Whispers go only to targetName, and echoOpt applies only to normal relay messages.
	/// </summary>
	private void SendSimpleMessage(ref byte[ ] sendData, bool echoOpt, bool whisper = false, string targetName = "")
	{
		if (errorState == ERROR_STATE.GIVEUP)
		{
			return;
		}
		
		if (whisper)
		{
			RelayManager.Instance.SendWhisperMsg(ref sendData, targetName);
		}
		else
		{
			RelayManager.Instance.SendRelayMsg(ref sendData, echoOpt);
		}
	}
	
	/// <summary>
	/// checkState true refuses when a matching flow is already running; UpdateMatching passes false
	/// to restart. The team power is passed to the relay's channel search.
	/// </summary>
	public bool StartRandomMatching(bool checkState)
	{
		if (checkState == true && netState != NETSTATE.NONE)
		{
			return false;
		}
		
		int teamPower = GameManager.Instance.GetMyTeamPower();
		
		netState = NETSTATE.RANDOM_FIND_MATCH_CHANNEL;
		netBattleType = 0;
		RelayManager.Instance.FindMatchChannel(teamPower);
		
		return true;
	}
	
	/// <summary>
	/// Whispers the invitation with battle type, team name, device and RAM value; UpdateMatching
	/// gives up after 10 seconds without invitematchok.
	/// </summary>
	public bool StartInviteMatching(bool checkState, string inviteTeamName, int battleType)
	{
		if (checkState == true && netState != NETSTATE.NONE)
		{
			return false;
		}
		
		netState = NETSTATE.INVITE_WAIT_MATCH_PLAYER;
		netBattleType = battleType;
		inviteStartTime = currentTime;
		
		netOtherPlayerTeamName = inviteTeamName;

		MemoryStream ms = new MemoryStream(sendDataBuffer);	
		BinaryWriter bw = new BinaryWriter(ms);

		bw.Write("invitematch");
		bw.Write(netBattleType);
		bw.Write(gameMyTeamName);
		bw.Write("aos");
		bw.Write(myRamSize);
		
		byte[ ] testMsg = new byte[ms.Position];
		Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
		
		bw.Close();
		ms.Close();
		
		SendSimpleMessage(ref testMsg, false, true, netOtherPlayerTeamName);
		
		return true;
	}
	
	/// <summary>
	/// Roles come from the invitematch handler; this side sets its own state directly, and the
	/// inviter reads invitematchok in INVITE_WAIT_MATCH_PLAYER.
	/// </summary>
	public bool StartInviteReply(string inviteTeamName, string masterName, string challengerName, int battleType)
	{
		if (netState != NETSTATE.NONE)
		{
			return false;
		}
		
		netBattleType = battleType;
		
		MemoryStream ms = new MemoryStream(sendDataBuffer);	
		BinaryWriter bw = new BinaryWriter(ms);
		
		bw.Write("invitematchok");
		bw.Write(masterName);
		bw.Write(challengerName);
		
		byte[ ] testMsg = new byte[ms.Position];
		Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
		
		bw.Close();
		ms.Close();
		
		SendSimpleMessage(ref testMsg, true, true, netOtherPlayerTeamName);

		if (masterName == gameMyTeamName)
		{
			netState = NETSTATE.PLAY_CHANNEL_FIND_PLAY_CHANNEL;
			SetMaster();
			FindPlayChannel();
			
			if (GameManager.Instance.mainLobby != null)
			{
				GameManager.Instance.mainLobby.OpenMultiGameMainPanelWaitPopup(MultiGameMainPanel.WaitPopupType.START_GAME);
			}
		}
		else
		{
			netState = NETSTATE.PLAY_CHANNEL_WAIT_INVITE_PLAY_CHANNEL;
			SetChallenger();
			
			if (GameManager.Instance.mainLobby != null)
			{
				GameManager.Instance.mainLobby.OpenMultiGameMainPanelWaitPopup(MultiGameMainPanel.WaitPopupType.START_GAME);
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Tells the inviter, by whisper, that this team declined.
	/// </summary>
	public bool RefuseInvite(string inviteTeamName)
	{
		MemoryStream ms = new MemoryStream(sendDataBuffer);	
		BinaryWriter bw = new BinaryWriter(ms);
		
		bw.Write("refuseinvite");
		bw.Write(inviteTeamName);
		bw.Write(gameMyTeamName);
		
		byte[ ] testMsg = new byte[ms.Position];
		Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
		
		bw.Close();
		ms.Close();
		
		SendSimpleMessage(ref testMsg, true, true, inviteTeamName);
		
		return true;
	}
	
	private void FindPlayChannel()
	{
		RelayManager.Instance.FindPlayChannel();
	}
	
	/// <summary>
	/// Master: on success it sends readyserver with the battle id; on failure the state stays where
	/// it was.
	/// </summary>
	private void NetLiveBattleReadyMasterResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			netState = NETSTATE.READY_MASTER_WAIT_CHALLENGER_READY_STATE;
			MemoryStream ms = new MemoryStream(sendDataBuffer);	
			BinaryWriter bw = new BinaryWriter(ms);
			
			bw.Write("readyserver");
			bw.Write(gameMyTeamName);
			bw.Write(battleUniqNumber);

			byte[ ] testMsg = new byte[ms.Position];
			Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
			
			bw.Close();
			ms.Close();
			
			SendSimpleMessage(ref testMsg, false);
		}
	}
	
	/// <summary>
	/// Challenger: on success it sends its formation, active preset and the full 5 by 11 tactics
	/// block in the layout the master reads. Without tactics for the formation nothing is sent and
	/// matching returns to idle.
	/// </summary>
	private void NetLiveBattleReadyChallengerResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			netState = NETSTATE.READY_CHALLENGER_WAIT_MASTER_COMPLETE;
			MemoryStream ms = new MemoryStream(sendDataBuffer);	
			BinaryWriter bw = new BinaryWriter(ms);
			
			bw.Write("readyservercomplete");
			bw.Write(gameMyTeamName);
			
			int managerFormation = 0;
			
			GameManager.ManagerInfo managerInfo = GameManager.Instance.GetDeckManagerCardInfo();
			if (managerInfo != null && managerInfo.tableOriginCardInfo != null)
			{
				if (GameManager.Instance.myManagerDeckFormationIndex.v == 0)
					managerFormation = managerInfo.tableOriginCardInfo.formation_1;
				else
					managerFormation = managerInfo.tableOriginCardInfo.formation_2;
			}
			
			bw.Write(managerFormation);
			
			TacticsManager.TacticsFormationInfo curInfo = TacticsManager.Instance.GetTacticsFormationInfo(managerFormation);
			
			if (curInfo != null)
			{
				bw.Write(curInfo.activePreset);
				
				for(int ti=0; ti<5; ++ti)
				{
					TacticsManager.TacticsPlayerInfo[ ] cur = curInfo.tacticsInfoList[ti];
					for(int tj=0; tj<11; ++tj)
					{
						bw.Write(cur[tj].attackPosX);
						bw.Write(cur[tj].attackPosY);
						bw.Write(cur[tj].defensePosX);
						bw.Write(cur[tj].defensePosY);

						bw.Write((int)cur[tj].attackType);
						bw.Write((int)cur[tj].passType);
						bw.Write((int)cur[tj].shootType);
						bw.Write((int)cur[tj].breakThroughType);
						bw.Write((int)cur[tj].defenseType);
					}
				}
				
				byte[ ] testMsg = new byte[ms.Position];
				Array.Copy(sendDataBuffer, testMsg, (int)ms.Position);
				
				bw.Close();
				ms.Close();
				
				SendSimpleMessage(ref testMsg, false);
			}
			else
			{
				netState = NETSTATE.NONE;
			}
		}
	}
	
	private void NetLiveBattleStartResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{			
		}
	}
	
	/// <summary>
	/// Builds this team for the match from the equipped items, the manager's formation and the card
	/// deck, then loads the match scene.
	/// </summary>
	private void EnterInGame()
	{
		GameManager.Instance.myTeamDefenseDifficulty.v = 1;
		
		GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
		GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();

		GameManager.ManagerInfo managerInfo = GameManager.Instance.GetDeckManagerCardInfo();
		if (managerInfo != null && managerInfo.tableOriginCardInfo != null)
		{
			if (GameManager.Instance.myManagerDeckFormationIndex.v == 0)
				GameManager.Instance.myTeamFormation.v = managerInfo.tableOriginCardInfo.formation_1;
			else
				GameManager.Instance.myTeamFormation.v = managerInfo.tableOriginCardInfo.formation_2;
		}
		
		for (int i = 0; i < 11; i++)
		{
			GameManager.Instance.gamePlayMyTeamCardList[i] = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.myCardDeckId[i]);
			GameManager.Instance.gamePlayMyTeamCardList[i].ResetAllData();
		}
		
		GameManager.Instance.SetPlayerCardsAbility(true, managerInfo.tableOriginCardInfo.index, managerInfo.activeSkillCount, GameManager.Instance.myTeamUniformIndex.v, GameManager.Instance.myTeamShoesItemIndex.v, GameManager.Instance.myMaskDeckCode.v, GameManager.Instance.myMaskDeckLevel.v, GameManager.Instance.mySetDeckIndex.v);
		GameManager.Instance.SetGamePlayerOrganizationChart(true);
		
		GameManager.Instance.enemyTeamName = netOtherPlayerTeamName;
		
		EnterInGameScene();
	}
	
	/// <summary>
	/// Resets acknowledgement bookkeeping for the new match and loads the match scene; LoadComplete
	/// continues the flow once the scene is ready.
	/// </summary>
	public void EnterInGameScene()
	{
		netState = NETSTATE.INGAME_WAIT_LOAD_COMPLETE;
		inGameLoadComplete = false;
		
		enterInGameStartTime = Time.realtimeSinceStartup;

		nextPingPongTime = -1f;
		
		bEnemyGiveUp = false;

		// my data init
		receiveStartGameEvent = false;
		receiveStartSecondHalfEvent = false;
		receiveEndGameInfoEvent = false;
		receiveEndGameEvent = false;
		sendStartGameEventTime = -1f;
		sendStartSecondHalfEventTime = -1f;
		sendEndGameInfoEventTime = -1f;
		sendEndGameEventTime = -1f;
		sendStartSecondhalfEventData = null;
		sendEndGameInfoEventData = null;
		sendEndGameEventData = null;

		SceneManager.Instance.OpenGameLoadingPanel(true, GameManager.Instance.mainLobby.transform.parent.gameObject);
		GameManager.Instance.ResetGameMode();
		GameManager.Instance.multiModeGame = true;
		GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
		SceneManager.Instance.LoadLevel("SingleActionPlay");
	}
	
	/// <summary>
	/// Failure with resultValue 1 means the match was already settled against this player: one
	/// count moves from wins to losses and one give-up is added for the battle type, the match ends
	/// with gameResult 2, and the scene is left after 5 seconds.
	/// </summary>
	private void NetLiveBattleEndResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			bWaitEndGameResult = false;
		}
		else
		{
			if (resultValue == 1)
			{
				ZoomCameraController zoomController = GameManager.Instance.zoomCameraController;
				if (zoomController != null && zoomController.multiGameDockPanel != null)
				{
					zoomController.multiGameDockPanel.OpenMessageNormalPopup("이미 상대방의 기권 승리 입니다.\n기권 패배 하였습니다.");
					
					if (netBattleType == 0)
					{
						GameManager.Instance.myMultiGameRandomWinCount--;
						GameManager.Instance.myMultiGameRandomLoseCount++;
						GameManager.Instance.myMultiGameRandomGiveUpCount++;
					}
					else if (netBattleType == 1)
					{
						GameManager.Instance.myMultiGameFriendWinCount--;
						GameManager.Instance.myMultiGameFriendLoseCount++;
						GameManager.Instance.myMultiGameFriendGiveUpCount++;
					}
					else if (netBattleType == 2)
					{
						GameManager.Instance.myMultiGameInviteWinCount--;
						GameManager.Instance.myMultiGameInviteLoseCount++;
						GameManager.Instance.myMultiGameInviteGiveUpCount++;
					}
					
					SoundManager.Instance.StopBgSound(true);
					GameManager.Instance.EndGame(true);
					EndGamePlay();
					netState = NETSTATE.NONE;
					errorState = ERROR_STATE.NONE;
					errorDestTime = -1f;
					gameResult = 2;
					
					StartCoroutine(ErrorLeaveGameTime(5f));
					
					FenretoLogManager.Instance.GameEnd('R', null, null, 0, GameManager.Instance.myTeamScore.v, GameManager.Instance.enemyTeamScore.v, 0, 0, netBattleType, string.Empty, GameManager.Instance.enemyKakaoId, gameResult, 0, 0, GameManager.Instance.gamePlayRealTime.v, 0, 0, 0, 0);
				}
			}
		}
	}
	
	/// <summary>
	/// True once the server end request has succeeded or when none is pending.
	/// </summary>
	public bool IsEndGameSuccess()
	{
		return !bWaitEndGameResult;
	}
	
	/// <summary>
	/// Waits until the server end request has been answered, then leaves the match.
	/// </summary>
	private IEnumerator ErrorLeaveGame()
	{
		while(bWaitEndGameResult)
		{
			yield return 0;
		}
		
		GameManager.Instance.LeaveGamePlay(false);
	}
	
	private IEnumerator ErrorLeaveGameTime(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		GameManager.Instance.LeaveGamePlay(false);
	}

	/// <summary>
	/// BZip2 with level 3; isStreamOwner false leaves both streams to their using blocks.
	/// </summary>
	private void CompressByte(byte[ ] data, out byte[ ] ret)
	{
		using (MemoryStream inStream = new MemoryStream(data))
		{
			using (MemoryStream outStream = new MemoryStream())
			{
				ICSharpCode.SharpZipLib.BZip2.BZip2.Compress(inStream, outStream, false, 3);
				ret = outStream.ToArray();
			}
		}
	}
	
	public void DecompressByte(byte[ ] data, out byte[ ] ret)
	{
		using (MemoryStream inStream = new MemoryStream(data))
		{
			using (MemoryStream outStream = new MemoryStream())
			{
				ICSharpCode.SharpZipLib.BZip2.BZip2.Decompress(inStream, outStream, false);
				ret = outStream.ToArray();
			}
		}
	}
	
	/// <summary>
	/// Home-team state saved by BackupReplayInfo before a replay overwrites GameManager, and
	/// written back by RestoreReplayInfo.
	/// </summary>
	public bool homeTeamShowMask;
	public int homeTeamFormation;
	public List<int> homeTeamMultiDeckList;

	public GameManager.ManagerInfo homeTeamManagerInfo;
	public int homeTeamRepresentPlayerCode;
	public string homeTeamName = string.Empty;
	public string homeTeamKakaoUrl = string.Empty;
	public string homeTeamKakaoId = string.Empty;
	public int homeTeamMaskCode;
	public int homeTeamMaskLevel;
	/// <summary>
	/// LoadReplayFile treats a value of 2 or less as putting the file's first team block into this
	/// device's own team.
	/// </summary>
	public int selectWinTeam;
	public int homeTeamSetDeckIndex;
	public int homeTeamManagerSetDeckIndex;
	public int homeTeamEmblemIndex;
	
	/// <summary>
	/// Sets the team names used by replay playback, then saves the current player's own settings so
	/// RestoreReplayInfo can put them back afterwards.
	/// </summary>
	public void BackupReplayInfo(string homeTeamName, string homeTeamKakaoId, string awayTeamName, string awayTeamKakaoId)
	{
		gameMyTeamName = homeTeamName;
		gameMyKakaoId = homeTeamKakaoId;
		netOtherPlayerTeamName = awayTeamName;
		netOtherPlayerKakaoId = awayTeamKakaoId;
		
		this.homeTeamName = GameManager.Instance.myTeamName;
		homeTeamKakaoUrl = KakaoManager.Instance.myProfileUrl;
		this.homeTeamKakaoId = KakaoManager.Instance.myUserId;
		homeTeamMaskCode = GameManager.Instance.myMaskDeckCode.v;
		homeTeamMaskLevel = GameManager.Instance.myMaskDeckLevel.v;
		homeTeamSetDeckIndex = GameManager.Instance.mySetDeckIndex.v;
		homeTeamManagerSetDeckIndex = GameManager.Instance.myManagerSetDeckIndex.v;
		homeTeamEmblemIndex = GameManager.Instance.myEmblem.v;
		
		homeTeamShowMask = GameManager.Instance.gameOption.showMask;
		
		homeTeamFormation = GameManager.Instance.myTeamFormation.v;
		
		if (homeTeamMultiDeckList == null)
		{
			homeTeamMultiDeckList = new List<int>();
		}
		homeTeamMultiDeckList.Clear();
		homeTeamMultiDeckList.AddRange(GameManager.Instance.MyActiveMultiSetDeckCodeList);
	}
	
	/// <summary>
	/// Builds the manager info from the table entry for managerCode.
	/// </summary>
	public void MakeReplayInfo(int managerCode, int managerSkillIndex, int representPlayerCode)
	{
		homeTeamManagerInfo = new GameManager.ManagerInfo();
		homeTeamManagerInfo.tableOriginCardInfo = GameManager.Instance.GetManagerTableData(managerCode);
		homeTeamManagerInfo.activeSkillCount = managerSkillIndex;
		
		homeTeamRepresentPlayerCode = representPlayerCode;
	}
	
	/// <summary>
	/// Must follow a BackupReplayInfo, since it copies homeTeamMultiDeckList, which only that
	/// method creates.
	/// </summary>
	public void RestoreReplayInfo()
	{
		GameManager.Instance.myTeamName = homeTeamName;
		KakaoManager.Instance.myProfileUrl = homeTeamKakaoUrl;
		KakaoManager.Instance.myUserId = homeTeamKakaoId;
		GameManager.Instance.myMaskDeckCode.v = homeTeamMaskCode;
		GameManager.Instance.myMaskDeckLevel.v = homeTeamMaskLevel;
		GameManager.Instance.mySetDeckIndex.v = homeTeamSetDeckIndex;
		GameManager.Instance.myManagerSetDeckIndex.v = homeTeamManagerSetDeckIndex;
		GameManager.Instance.myEmblem.v = homeTeamEmblemIndex;
		
		GameManager.Instance.gameOption.showMask = homeTeamShowMask;
		
		GameManager.Instance.myTeamFormation.v = homeTeamFormation;
		
		GameManager.Instance.MyActiveMultiSetDeckCodeList.Clear();
		GameManager.Instance.MyActiveMultiSetDeckCodeList.AddRange(homeTeamMultiDeckList);
		
		homeTeamManagerInfo = null;
	}
	
	public bool loadingReplayFile = false;
	
	/// <summary>
	/// loadingReplayFile stays true until the coroutine has parsed the whole file.
	/// </summary>
	public void LoadReplayFile(string filePath)
	{
		loadingReplayFile = true;
		StartCoroutine(StartLoadReplayFile(filePath));
	}

	private IEnumerator StartLoadReplayFile(string filePath)
	{
		WWW www;
		// Retries the download until a request finishes without error; each failure adds a line to
		// the log and starts a new request.
		while (true)
		{
			www = new WWW(filePath + AssetBundleManager.GetRandomUrlString());
		
			while(www.isDone == false)
			{
				if (www.error != null)
				{
					break;
				}
				yield return 0;
			}
		
			if (www.error != null || !www.isDone)
			{
				KakaoFenreto.Instance.logMsg += "Download ReplayFile - Error\n";
				www = null;
				continue;
			}
			else
			{
				break;
			}
		}
		
		MemoryStream memStream = new MemoryStream (www.bytes);
		ICSharpCode.SharpZipLib.Zip.ZipInputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream (memStream);
		
		// The read buffer starts at 2 MB and grows by half whenever it fills, e.g. 2097152 bytes
		// become 3145728.
		byte[ ] getBytes = new byte[2048*1024];
		
		// Only the first entry in the zip is read.
		ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry = zipStream.GetNextEntry();
		int getFileSize = 0;
		while(true)
		{
			int readSize = zipStream.Read(getBytes, getFileSize, getBytes.Length - getFileSize);
			if (readSize <= 0)
			{
				break;
			}
			
			getFileSize += readSize;
			if (getFileSize >= getBytes.Length)
			{
				byte[ ] biggerBytes = new byte[getBytes.Length*3/2];
				Array.Copy(getBytes, biggerBytes, getFileSize);
				getBytes = biggerBytes;
			}
		}
		
		zipStream.Close();
		memStream.Close();

		MemoryStream ms = new MemoryStream(getBytes, 0, getFileSize);
		BinaryReader rb = new BinaryReader(ms);
		
		// ini
		int fileVersion = rb.ReadInt32();
		gameMyTeamName = rb.ReadString();
		gameMyKakaoId = rb.ReadString();
		
		GameManager.Instance.MyActiveMultiSetDeckCodeList.Clear();
		int deckGetCount = rb.ReadInt32();
		for(int i=0; i<deckGetCount; ++i)
		{
			GameManager.Instance.MyActiveMultiSetDeckCodeList.Add(rb.ReadInt32());
		}
		
		GameManager.Instance.myTeamUniformIndex.v = rb.ReadInt32();
		GameManager.Instance.myTeamShoesItemIndex.v = rb.ReadInt32();
		GameManager.Instance.myMaskDeckCode.v = rb.ReadInt32();
		GameManager.Instance.myMaskDeckLevel.v = rb.ReadInt32();
		GameManager.Instance.mySetDeckIndex.v = rb.ReadInt32();
		GameManager.Instance.myManagerSetDeckIndex.v = rb.ReadInt32();
		GameManager.Instance.myEmblem.v = rb.ReadInt32();
		
		GameManager.Instance.gameOption.showMask = rb.ReadBoolean();
		
		homeTeamRepresentPlayerCode = rb.ReadInt32();
		
		for(int i=0; i<11; ++i)
		{
			GameManager.PlayerInfo newCardInfo = new GameManager.PlayerInfo();
			newCardInfo.ResetAllData();
			GameManager.Instance.gamePlayMyTeamCardList[i] = newCardInfo;
			
			newCardInfo.uniqId = rb.ReadInt64();
			
			newCardInfo.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(rb.ReadInt32());
			newCardInfo.activePotentialIndex = rb.ReadInt32();
			
			newCardInfo.condition = rb.ReadInt32();

			newCardInfo.exp = rb.ReadInt32();
			newCardInfo.level = rb.ReadInt32();
			newCardInfo.slotIndex = rb.ReadInt32();
			
			newCardInfo.add_shoot_ability.v = rb.ReadSingle();
			newCardInfo.add_dribble_ability.v = rb.ReadSingle();
			newCardInfo.add_defensive_ability.v = rb.ReadSingle();
			newCardInfo.add_passing_ability.v = rb.ReadSingle();
			newCardInfo.add_speed_ability.v = rb.ReadSingle();
			newCardInfo.add_catch_ability.v = rb.ReadSingle();
			newCardInfo.add_stamina_ability.v = rb.ReadSingle();
			
			newCardInfo.plusPoint = rb.ReadInt32();
		}
		int managerCode = rb.ReadInt32();
		int managerSkillCount = rb.ReadInt32();
		
		MakeReplayInfo(managerCode, managerSkillCount, homeTeamRepresentPlayerCode);
		GameManager.Instance.myTeamFormation.v = rb.ReadInt32();
		
		// my tactic
		TacticsManager.TacticsFormationInfo curInfo2 = new TacticsManager.TacticsFormationInfo();
		TacticsManager.Instance.myTacticsFormationInfo = curInfo2;	

		// A false flag leaves the new default tactics in place.
		if (rb.ReadBoolean() == true)
		{	
			curInfo2.activePreset = rb.ReadInt32();
			
			for(int ti=0; ti<5; ++ti)
			{
				TacticsManager.TacticsPlayerInfo[ ] cur = curInfo2.tacticsInfoList[ti];
				for(int tj=0; tj<11; ++tj)
				{
					cur[tj].attackPosX = rb.ReadInt32();
					cur[tj].attackPosY = rb.ReadInt32();
					cur[tj].defensePosX = rb.ReadInt32();
					cur[tj].defensePosY = rb.ReadInt32();
					cur[tj].attackType = (TacticsManager.TacticsPlayerInfo.AttackType)rb.ReadInt32();
					cur[tj].passType = (TacticsManager.TacticsPlayerInfo.PassType)rb.ReadInt32();
					cur[tj].shootType = (TacticsManager.TacticsPlayerInfo.ShootType)rb.ReadInt32();
					cur[tj].breakThroughType = (TacticsManager.TacticsPlayerInfo.BreakThroughType)rb.ReadInt32();
					cur[tj].defenseType = (TacticsManager.TacticsPlayerInfo.DefenseType)rb.ReadInt32();
				}
			}
		}
		
		GameManager.Instance.SetPlayerCardsAbility(true, managerCode, managerSkillCount, GameManager.Instance.myTeamUniformIndex.v, GameManager.Instance.myTeamShoesItemIndex.v, GameManager.Instance.myMaskDeckCode.v, GameManager.Instance.myMaskDeckLevel.v, GameManager.Instance.mySetDeckIndex.v);
		GameManager.Instance.SetGamePlayerOrganizationChart(true);
		
		netOtherPlayerTeamName = rb.ReadString();
		netOtherPlayerKakaoId = rb.ReadString();
		
		GameManager.Instance.ClearEnemyActiveMultiSetDeck();
		int multiDeckCount = rb.ReadInt32();
		for(int i=0; i<multiDeckCount; ++i)
		{
			GameManager.Instance.EnemyActiveMultiSetDeckCodeList.Add(rb.ReadInt32());
		}
		
		GameManager.Instance.enemyTeamUniformIndex.v = rb.ReadInt32();
		GameManager.Instance.enemyTeamShoesItemIndex.v = rb.ReadInt32();
		GameManager.Instance.enemyTeamMaskItemIndex.v = rb.ReadInt32();
		GameManager.Instance.enemyTeamMaskLevel.v = rb.ReadInt32();
		GameManager.Instance.enemyTeamSetDeckIndex.v = rb.ReadInt32();
		GameManager.Instance.enemyTeamManagerSetDeckIndex.v = rb.ReadInt32();
		GameManager.Instance.enemyTeamEmblemIndex.v = rb.ReadInt32();
		GameManager.Instance.enemyMaskShowOption = rb.ReadBoolean();
		
		GameManager.Instance.enemyRepresentPlayerCode = rb.ReadInt32();
		
		for(int i=0; i<11; ++i)
		{
			GameManager.PlayerInfo newCardInfo = new GameManager.PlayerInfo();
			newCardInfo.ResetAllData();
			GameManager.Instance.gamePlayEnemyTeamCardList[i] = newCardInfo;
			
			newCardInfo.uniqId = rb.ReadInt64();
			
			newCardInfo.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(rb.ReadInt32());
			newCardInfo.activePotentialIndex = rb.ReadInt32();
			
			newCardInfo.condition = rb.ReadInt32();

			newCardInfo.exp = rb.ReadInt32();
			newCardInfo.level = rb.ReadInt32();
			newCardInfo.slotIndex = rb.ReadInt32();
			
			newCardInfo.add_shoot_ability.v = rb.ReadSingle();
			newCardInfo.add_dribble_ability.v = rb.ReadSingle();
			newCardInfo.add_defensive_ability.v = rb.ReadSingle();
			newCardInfo.add_passing_ability.v = rb.ReadSingle();
			newCardInfo.add_speed_ability.v = rb.ReadSingle();
			newCardInfo.add_catch_ability.v = rb.ReadSingle();
			newCardInfo.add_stamina_ability.v = rb.ReadSingle();
			
			newCardInfo.plusPoint = rb.ReadInt32();
		}
		managerCode = rb.ReadInt32();
		managerSkillCount =rb.ReadInt32();
		GameManager.Instance.enemyTeamManagerIndex.v = managerCode;
		GameManager.Instance.enemyTeamManagerActiveSkill.v = managerSkillCount;
		GameManager.Instance.enemyTeamFormation.v = rb.ReadInt32();
		
		// enemy tactic
		curInfo2 = new TacticsManager.TacticsFormationInfo();
		TacticsManager.Instance.enemyTacticsFormationInfo = curInfo2;	

		if (rb.ReadBoolean() == true)
		{	
			curInfo2.activePreset = rb.ReadInt32();
			
			for(int ti=0; ti<5; ++ti)
			{
				TacticsManager.TacticsPlayerInfo[ ] cur = curInfo2.tacticsInfoList[ti];
				for(int tj=0; tj<11; ++tj)
				{
					cur[tj].attackPosX = rb.ReadInt32();
					cur[tj].attackPosY = rb.ReadInt32();
					cur[tj].defensePosX = rb.ReadInt32();
					cur[tj].defensePosY = rb.ReadInt32();
					cur[tj].attackType = (TacticsManager.TacticsPlayerInfo.AttackType)rb.ReadInt32();
					cur[tj].passType = (TacticsManager.TacticsPlayerInfo.PassType)rb.ReadInt32();
					cur[tj].shootType = (TacticsManager.TacticsPlayerInfo.ShootType)rb.ReadInt32();
					cur[tj].breakThroughType = (TacticsManager.TacticsPlayerInfo.BreakThroughType)rb.ReadInt32();
					cur[tj].defenseType = (TacticsManager.TacticsPlayerInfo.DefenseType)rb.ReadInt32();
				}
			}
		}
		
		GameManager.Instance.enemyTeamName = netOtherPlayerTeamName;
		GameManager.Instance.enemyKakaoProfileImageURL = string.Empty;
		GameManager.Instance.enemyKakaoId = netOtherPlayerKakaoId;
				
		GameManager.Instance.SetPlayerCardsAbility(false, GameManager.Instance.enemyTeamManagerIndex.v, GameManager.Instance.enemyTeamManagerActiveSkill.v, GameManager.Instance.enemyTeamUniformIndex.v, GameManager.Instance.enemyTeamShoesItemIndex.v, GameManager.Instance.enemyTeamMaskItemIndex.v, GameManager.Instance.enemyTeamMaskLevel.v, GameManager.Instance.enemyTeamSetDeckIndex.v);
		GameManager.Instance.SetGamePlayerOrganizationChart(false);
		
		// Chooses which recorded block becomes this team; the team names written with each frame
		// overwrite gameMyTeamName and netOtherPlayerTeamName to match.
		bool bMyTeamPlayer = selectWinTeam <= 2;
		
		multiGameInfoList.Clear();
		int sendFrameSize = rb.ReadInt32();
		for(int i2=0; i2<sendFrameSize; ++i2)
		{						
			MultiGameFrameInfo frameInfo = new MultiGameFrameInfo();
			
			multiGameInfoList.Add(frameInfo);
			
			frameInfo.currentGameTime = rb.ReadSingle();
			
			// ball info
			frameInfo.ballInfo.ballMiniPos.x = rb.ReadSingle();
			frameInfo.ballInfo.ballMiniPos.y = rb.ReadSingle();
			frameInfo.ballInfo.ballMiniPos.z = rb.ReadSingle();
			frameInfo.ballInfo.ballMiniScale = rb.ReadSingle();
			frameInfo.ballInfo.ballRotationSpeed = rb.ReadSingle();
			frameInfo.ballInfo.ballMiniShadowPos.x = rb.ReadSingle();
			frameInfo.ballInfo.ballMiniShadowPos.y = rb.ReadSingle();
			frameInfo.ballInfo.ballMiniShadowPos.z = rb.ReadSingle();
			frameInfo.ballInfo.ballMiniShadowScale = rb.ReadSingle();
			frameInfo.ballInfo.showTrail = rb.ReadBoolean();
			frameInfo.ballInfo.trailColor.r = rb.ReadSingle();
			frameInfo.ballInfo.trailColor.g = rb.ReadSingle();
			frameInfo.ballInfo.trailColor.b = rb.ReadSingle();
			
			string playerRoleTeam;
			playerRoleTeam = rb.ReadString();
			
			if (bMyTeamPlayer)
				gameMyTeamName = playerRoleTeam;
			else
				netOtherPlayerTeamName = playerRoleTeam;
			
			// player info
			for(int i3=0; i3<11; ++i3)
			{
				MultiPlayerInfo betweenInfo = null;
				
				betweenInfo = new MultiPlayerInfo();
				betweenInfo.playerMiniPos.x = rb.ReadSingle();
				betweenInfo.playerMiniPos.y = rb.ReadSingle();
				betweenInfo.playerMiniPos.z = rb.ReadSingle();
				
				betweenInfo.animName = rb.ReadString();
				betweenInfo.flipX = rb.ReadBoolean();
				
				betweenInfo.staminaRate = rb.ReadSingle();
				
				betweenInfo.ownBall = rb.ReadBoolean();
				
				betweenInfo.bigFace = rb.ReadBoolean();
				
				if (bMyTeamPlayer)
					frameInfo.myTeamPlayerInfos[i3] = betweenInfo;
				else
					frameInfo.enemyTeamPlayerInfos[i3] = betweenInfo;
			}
			
			playerRoleTeam = rb.ReadString();
			
			if (!bMyTeamPlayer)
				gameMyTeamName = playerRoleTeam;
			else
				netOtherPlayerTeamName = playerRoleTeam;
			
			for(int i3=0; i3<11; ++i3)
			{
				MultiPlayerInfo betweenInfo = null;
				
				betweenInfo = new MultiPlayerInfo();
				betweenInfo.playerMiniPos.x = rb.ReadSingle();
				betweenInfo.playerMiniPos.y = rb.ReadSingle();
				betweenInfo.playerMiniPos.z = rb.ReadSingle();
				
				betweenInfo.animName = rb.ReadString();
				betweenInfo.flipX = rb.ReadBoolean();
				
				betweenInfo.staminaRate = rb.ReadSingle();

				betweenInfo.ownBall = rb.ReadBoolean();
				
				betweenInfo.bigFace = rb.ReadBoolean();
				
				if (!bMyTeamPlayer)
					frameInfo.myTeamPlayerInfos[i3] = betweenInfo;
				else
					frameInfo.enemyTeamPlayerInfos[i3] = betweenInfo;
			}
		}
		
		multiGameEventInfoList.Clear();
		// The clone lists are null after EndGamePlay, so they are created before they are cleared.
		for(int i=0; i<11; ++i)
		{
			if (multiMyCloneAvatarInfoList[i] == null)
				multiMyCloneAvatarInfoList[i] = new List<EventFrameInfo>();
			
			if (multiEnemyCloneAvatarInfoList[i] == null)
				multiEnemyCloneAvatarInfoList[i] = new List<EventFrameInfo>();
			
			multiMyCloneAvatarInfoList[i].Clear();
			multiEnemyCloneAvatarInfoList[i].Clear();
		}
		
		int sendEventFrameSize = rb.ReadInt32();
		for(int i2=0; i2<sendEventFrameSize; ++i2)
		{						
			EventFrameInfo frameInfo = new EventFrameInfo();
			
			frameInfo.currentGameTime = rb.ReadSingle();
			
			frameInfo.eventType = rb.ReadInt32();
			
			frameInfo.dataF1 = rb.ReadSingle();
			frameInfo.dataF2 = rb.ReadSingle();
			frameInfo.dataF3 = rb.ReadSingle();
			
			frameInfo.dataI1 = rb.ReadInt32();
			frameInfo.dataI2 = rb.ReadInt32();
			
			frameInfo.dataB1 = rb.ReadBoolean();
			
			frameInfo.dataS1 = rb.ReadString();
			
			// Clone events are routed by the same mirrored index rule, with bMyTeamPlayer in place
			// of the role.
			if (frameInfo.eventType == (int)EventFrameInfo.EventType.SHOW_CLONE_PLAYER ||
				frameInfo.eventType == (int)EventFrameInfo.EventType.HIDE_CLONE_PLAYER)
			{
				if (bMyTeamPlayer)
				{
					if (frameInfo.dataI1 < 100)
					{
						multiMyCloneAvatarInfoList[Mathf.Clamp(frameInfo.dataI1, 0, 10)].Add(frameInfo);
					}
					else
					{
						multiEnemyCloneAvatarInfoList[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)].Add(frameInfo);
					}
				}
				else
				{
					if (frameInfo.dataI1 < 100)
					{
						multiEnemyCloneAvatarInfoList[Mathf.Clamp(frameInfo.dataI1, 0, 10)].Add(frameInfo);
					}
					else
					{
						multiMyCloneAvatarInfoList[Mathf.Clamp(frameInfo.dataI1-100, 0, 10)].Add(frameInfo);
					}
				}
			}
			else
			{
				multiGameEventInfoList.Add(frameInfo);
			}
		}
		
		rb.Close();
		ms.Close();
		
		loadingReplayFile = false;
	}
	
	/// <summary>
	/// Marks every acknowledgement as received, so the master loop in WaitEndGame ends at once
	/// during a replay.
	/// </summary>
	public void SetInfoForReplay()
	{
		receiveStartGameEvent = true;
		receiveStartSecondHalfEvent = true;
		receiveEndGameInfoEvent = true;
		receiveEndGameEvent = true;
	}
	#endregion
}
