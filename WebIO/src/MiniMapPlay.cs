/*
 * Simulates a minimap football match: builds two 11-player teams and a ball from the GameManager
 * card lists, runs the match clock, ends each half after random added time, and stages restarts
 * such as kick-offs, free kicks, penalties, corners and throw-ins. Update drives each frame: it
 * draws the offside line, fires a foul reserved half a second earlier and closes halves, and once
 * InitData has run it also advances the clock, possession, zone music and balloon words. All of
 * this shares the player and enemy arrays, the ball, pause_Time and play_Time, which is scaled by
 * time_variable. Every restart method first clears special modes and does nothing while a foul is
 * reserved.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 실제 미니게임 플레이를 담당하는 개체.
/// </summary>
public class MiniMapPlay : MonoBehaviour {
	/// <summary>
	/// READY_TO_KICK is an alias with the same value 0 as READY, and NONE is -1. Update runs its
	/// clock display and added-time logic only in FIRST_HALF and SECOND_HALF. UpdatePlayTime
	/// returns early in LUCKYBOY_TIME and WAIT_HALF_TIME, and in HALF_TIME and GAMEOVER it waits on
	/// pause_Time before moving on.
	/// </summary>
	public enum InPlay{ NONE = -1, READY = 0, READY_TO_KICK = READY, LUCKYBOY_TIME, FIRST_HALF, HALF_TIME, SECOND_HALF, GAMEOVER, WAIT_HALF_TIME, };

	/// <summary>
	/// Holder objects for our 11 players. SetMyTeam destroys the previous ones and creates new ones
	/// under the minimap parent, and SetPlayerInfos hands this array to every player and to the
	/// ball.
	/// </summary>
	public GameObject[] playersObj; // 플레이어 객체
	/// <summary>
	/// Holder objects for the 11 opponents, rebuilt by SetEnemies in the same way as playersObj.
	/// </summary>
	public GameObject[] enemiesObj; // 적 객체
	/// <summary>
	/// Ball holder, recreated by SetBall on every InitData; its Ball component is stored in ball.
	/// </summary>
	public GameObject ballObj; // 공 객체

	/// <summary>
	/// Player components indexed 0 to 10 in card-list order. Most loops in this class run over
	/// exactly 11 entries and expect a component at each index.
	/// </summary>
	public Player[] player; // 우리 팀
	/// <summary>
	/// Opponent components, with the same indexing and the same 11-entry expectation as player.
	/// </summary>
	public Player[] enemy; // 상대 팀
	/// <summary>
	/// Shared ball whose owner, state and position drive the possession counters, the offside line,
	/// the added-time hold and every restart.
	/// </summary>
	public Ball ball; // 공
	/// <summary>
	/// Real seconds elapsed in the current half, reset to 0 at the start of each half. Multiplied
	/// by time_variable it gives match seconds: 90 real seconds times 30 is 2700 match seconds,
	/// which displays as 45:00.
	/// </summary>
	public SecurityFloat	play_Time = new SecurityFloat(0.0f);				//!< 플레이 시간
	public bool bMyTeamAttacking; // true 이면 우리 팀이 공격 중

	private GameObject minimapPlayerParentObject;
	public GameObject fieldObject;
	public GameObject mini2DPlayerParentObject;
	/// <summary>
	/// Displayed minutes and seconds, recomputed from play_Time on every frame of a half. When a
	/// half ends they are forced to 45:00, so the display does not show how far added time overran.
	/// </summary>
	public SecurityInt playTime_min = new SecurityInt(0);					//!< 플레이 시간 분
	public SecurityInt playTime_sec = new SecurityInt(0);					//!< 플레이 시간 초

	/// <summary>
	/// True until StartSecondHalf sets it false. KickOff and SetPlayerInfos copy it into every
	/// player.
	/// </summary>
	public bool bFirstHalf;
	/// <summary>
	/// Current match phase. Update, UpdatePlayTime, UpdateOffsideLine and isNotPlayTime all branch
	/// on it.
	/// </summary>
	public InPlay playState;
	/// <summary>
	/// Set only by InitData. Before that, Update still runs the offside, game-over, foul and
	/// half-end checks, but returns before the clock, possession, music and balloon updates.
	/// </summary>
	private bool bInit = false;

	/// <summary>
	/// Stamina bar objects for our team only. SetStaminaBar_AllPlayer creates them once and returns
	/// early on later calls, so they are reused across matches.
	/// </summary>
	private GameObject[] player_stamina_bar;
	/// <summary>
	/// Sprite of each bar. UpdateStaminaBar_AllPlayer scales it horizontally by the stamina rate.
	/// </summary>
	private tk2dSprite[] player_stamina_bar_sprite;

	// 오프사이드 라인
	public tk2dTiledSprite offsideLineSprite = null;

	// 골든골 버프 관련 변수 ------------------------
	public GameObject goldenGoalBuffPanelObj = null;
	/// <summary>
	/// Text label of the golden-goal buff panel, looked up once when ShowGoldenGoalCashBuff first
	/// creates the panel and reused after that.
	/// </summary>
	public UILabel goldenGoalBuffLabel = null;
	//----------------------------------------------

	// 말풍선 관련 변수들 ---------------------------
	public GameObject balloonWordParentObj = null;
	/// <summary>
	/// Balloon sprite. UpdateBalloonWordPos mirrors it depending on which half of the pitch the
	/// speaker stands in.
	/// </summary>
	public UISprite balloonWordSprite = null;
	/// <summary>
	/// Balloon text, filled by ShowBalloonWord from a localized string.
	/// </summary>
	public UILabel balloonWordLabel = null;
	/// <summary>
	/// Scale tween, reset and played again each time the balloon is shown.
	/// </summary>
	public TweenScale balloonTweenScaleComp = null;
	//----------------------------------------------

	public Player foulPlayer = null;				//!< 파울을 한 선수
	/// <summary>
	/// Absolute MTime.time at which Update fires the reserved foul; -1 means nothing is reserved.
	/// SetFoulInfo sets it half a second ahead, and ClearFoulPlayerInfo resets it to -1.
	/// </summary>
	public SecurityFloat reserveFoulTime = new SecurityFloat(-1.0f);	//!< 파울 시간을 예약(1프레임이 2번도는 현상을 처리하기 위해서 예약한다
	/// <summary>
	/// Chooses the restart that Update triggers: 0 calls the fouler's FreeKick and 1 calls its
	/// PenaltyKick.
	/// </summary>
	public SecurityInt playerFoulType = new SecurityInt(0);			//!< 파울 했던 종류 0:일반파울 1:패널티킥
	/// <summary>
	/// Goal-in cut-in component. Start finds it and hides it, and it stays hidden except between
	/// WaitStartGoalinEffect and EndGoalinEffect.
	/// </summary>
	private ChangeMode changeModeComponent;

	/// <summary>
	/// Queue of scripted special actions. The entry at index 0 is applied to all 22 players,
	/// SetNextSpecialMode pops it, GetNextSpecialMode peeks at index 1, and ClearSpecialMode
	/// empties the list.
	/// </summary>
	public List<Player.SS_ACT_FSM> managerSkillList = new List<Player.SS_ACT_FSM>();

	/// <summary>
	/// One instance per team is passed to every player of that team through SetPlayerInfos. All
	/// eleven therefore hold a reference to the same object, so a value written by one player is
	/// seen by the others.
	/// </summary>
	public class TeamShareData {		//!< 서버에서 계산하여 하달하여 주는 플레이어들이 서로 공유하는 데이터들의 클래스
		public float ballOwnTime;				//!< 팀의 볼 소유시간(플레이어가 예약한...)
		public float subPassValue;
		public float inEnemyPenaltyBoxTime;		//!< 페널티 박스에 이 팀 선수가 들어가 있는 시간.
		public float inEnemyPenaltyBoxTimeLastUpdateTime;	//!< 선수들이 페널티 박스안에 있는 숫자에 따라서 타이머에 증가량이 달라지기 때문에 마지막으로 업데이트한 시간이 필요하다.

		/// <summary>
		/// Starts every counter at zero, the same values ResetData writes.
		/// </summary>
		public TeamShareData()
		{
			ballOwnTime = 0.0f;
			subPassValue = 0.0f;
			inEnemyPenaltyBoxTime = 0.0f;
			inEnemyPenaltyBoxTimeLastUpdateTime = 0.0f;
		}
		/// <summary>
		/// InitData calls this so that a new match reuses the instance the players already
		/// reference instead of replacing it.
		/// </summary>
		public void ResetData()
		{
			ballOwnTime = 0.0f;
			subPassValue = 0.0f;
			inEnemyPenaltyBoxTime = 0.0f;
			inEnemyPenaltyBoxTimeLastUpdateTime = 0.0f;
		}
	}

	/// <summary>
	/// Shared data for our team, passed to each of our players in SetPlayerInfos.
	/// </summary>
	public TeamShareData playerTeamShareData = new TeamShareData();
	/// <summary>
	/// Shared data for the opponents. It is kept separate from ours so that the counters of the two
	/// teams never mix.
	/// </summary>
	public TeamShareData enemyTeamShareData = new TeamShareData();

	/// <summary>
	/// InitData starts it at -1, and the first KickOff sets it to 0. Update then switches it
	/// between 1, 2 and 3 only when the ball enters a different zone, so each cue plays once per
	/// zone change.
	/// </summary>
	public int bgmType = -1; // -1: 경기 중에 아무런 신호도 들어오지 않음, 0: 대기 중, 1: 센터 라인, 2: 왼쪽 진영, 3: 오른쪽 진영
	/// <summary>
	/// -1 means inactive. Full time and GoldenGoalGameOver store the current time here. Update
	/// waits at least 0.5 s, then resets it to -1 when it starts the celebration, so that check
	/// runs only once.
	/// </summary>
	private float gameOverTime = -1.0f; // 게임이 끝나는 시간으로부터 0.5초 후 Goalin이 아닌 경우 골 세리머니 도입
	
	/// <summary>
	/// Absolute time until which a half-time, full-time or celebration pause lasts. UpdatePlayTime
	/// moves on to HalfTime or GameOver only after MTime.time has passed it, and ItsCelebrationTime
	/// moves it to the end of the celebration.
	/// </summary>
	public SecurityFloat	pause_Time = new SecurityFloat(0.0f);			//!< 잠시 멈추어 있는 시간.
	/// <summary>
	/// Possession counters in match seconds, each the frame delta times time_variable.
	/// UpdateBallPossesion derives myBallPossesion from our time and the enemy time.
	/// </summary>
	public SecurityFloat	myBall_Time = new SecurityFloat(0.0f);		//!< 우리팀이 공격한 시간
	public SecurityFloat	enemyBall_Time = new SecurityFloat(0.0f);		//!< 상대팀이 공격한 시간
	/// <summary>
	/// Collects time when nobody owns the ball, and also time owned by either team while
	/// bRefereeTime is set.
	/// </summary>
	public SecurityFloat	loseBall_Time = new SecurityFloat(0.0f);		//!< 아무도 볼을 가지지 않았던 시간
	public SecurityFloat	passBall_Time = new SecurityFloat(0.0f);

	/// <summary>
	/// Match second of the last golden-goal difficulty reroll. UpdateGoldenEnemyDefenseDifficulty
	/// rerolls once 600 match seconds, ten match minutes, have passed since this value.
	/// </summary>
	private float goldenGameChangeEnemyDifficultyTime = 0;

	/// <summary>
	/// Goal that the kicking side of CornerKick attacks. FreeKick declares a local with the same
	/// name and leaves this field alone.
	/// </summary>
	private Vector3 goalpost;

	/// <summary>
	/// Found by name in Start.
	/// </summary>
	public GameObject ballTrailObj = null;
	/// <summary>
	/// Created and shown by InitSnowEffect only for one mask deck code, and hidden for every other
	/// code.
	/// </summary>
	public GameObject snowEffectObj = null;

	/// <summary>
	/// Last message passed to setLog.
	/// </summary>
	public string strLog = "";
	private int tick = 0;
	/// <summary>
	/// Restarts set it true in battle minimap mode. While it is true, UpdateBallPossesion books
	/// time with an owner as lost-ball time instead of team possession.
	/// </summary>
	public bool bRefereeTime;
	/// <summary>
	/// Length of added time in match seconds, 120 to 300 when Update rolls it, and -1 at the start
	/// of each half. AddInjuryTime extends it once it is running.
	/// </summary>
	public SecurityFloat injuryTime = new SecurityFloat(-1.0f);				//!< 추가되는 시간
	/// <summary>
	/// Value of play_Time, in real seconds, at which added time began; -1 outside added time.
	/// Update divides injuryTime by time_variable before comparing the two, because they use
	/// different units.
	/// </summary>
	public SecurityFloat startInjuryTime = new SecurityFloat(-1.0f);			//!< 추가 시간 시작 시간.

	/// <summary>
	/// In multiplayer the balloon is not drawn here. This flag records that ShowBalloonWord has
	/// already sent the show request, so the request goes out once until HideBallonWord sends the
	/// hide request.
	/// </summary>
	public bool multiGameShowCornerkickBalloon = false;
	/// <summary>
	/// Multiplayer replacement for showing offsideLineSprite: UpdateOffsideLine writes the line's
	/// visibility here, its side into multiGameShowOffsideMyTeam and its screen x into
	/// multiGameOffsideLineX.
	/// </summary>
	public bool multiGameShowOffsideLine = false;
	public bool multiGameShowOffsideMyTeam = false;
	public float multiGameOffsideLineX = 0.0f;

	/// <summary>
	/// StopWaitInjuryTime moves the state from 1 to 2. Update ends the half in any state but 1, and
	/// in state 1 only once five real seconds past the added time have gone.
	/// </summary>
	public SecurityInt	waitInjuryTimeState = new SecurityInt(0);                      //!< 추가시간, 0:추가시간체크시작을 하지 아니함 1:추가시간 대기중, 2:추가시간 대기 해제됨,

	/// <summary>
	/// Endpoints of a 2000-unit segment along the free-kick wall line, written by FreeKick each
	/// time it sets up a direct free kick.
	/// </summary>
	public Vector3 freekickWallPos1 = Vector3.zero;
	public Vector3 freekickWallPos2 = Vector3.zero;
	
	static Dictionary<string, int> tn;
	static Dictionary<string, int> tp;

	/// <summary>
	/// Resets phase and counters before any other callback. bInit stays false, so Update skips its
	/// clock and possession part until InitData runs.
	/// </summary>
	void Awake()
	{
		bMyTeamAttacking = true;
		bFirstHalf = true;
		playState = InPlay.READY;
		play_Time.v = 0;
		playTime_min.v = 0;
		playTime_sec.v = 0;
		pause_Time.v = 0;
		myBall_Time.v = 0;
		enemyBall_Time.v = 0;
		loseBall_Time.v = 0;
		bInit = false;
	}

	/// <summary>
	/// Looks scene objects up by name and dereferences the results at once, so the scene must
	/// contain the cut-in panel and the offside line under these paths. Both are hidden right away
	/// and shown only when needed.
	/// </summary>
	void Start()
	{
		InitBalloonWord();
		InitSnowEffect();
		changeModeComponent = GameObject.Find("0_CardCutinPanel").GetComponent<ChangeMode>();
		changeModeComponent.gameObject.SetActive(false);
		offsideLineSprite = GameObject.Find("Player_And_Ball/offsideLine").GetComponent<tk2dTiledSprite>();
		offsideLineSprite.gameObject.SetActive(false);
		
		ballTrailObj = GameObject.Find("balltrail");
	}
	
	/// <summary>
	/// The offside line, game-over celebration, buff announcement, reserved foul and half-end
	/// checks run before the bInit check. The clock, possession, zone music, balloon and late-game
	/// tactic updates run only after it.
	/// </summary>
	public void Update () {
		// Nothing is simulated while GameManager reports that no game is in play.
		if (!GameManager.Instance.gamePlay)
			return;

		// In a multiplayer game only the master simulates, and not during a big-match replay;
		// every other peer returns here for the whole frame.
		if (MultiGameManager.IsMultiGame())
		{
			if (!MultiGameManager.MultiGameMaster() || MultiGameManager.IsBigMatchReplay())
				return;
		}

		// Runs every frame before the bInit check; it decides for itself whether a half is under
		// way.
		UpdateOffsideLine();

		// Once the final whistle has been blown for at least 0.5 s, the celebration starts when
		// the ball has stopped moving, or after 5 s at most. Its length is what remains of the
		// full-time pause: with pause_Time at T+5 and the ball stopping at T+1.2 it lasts 3.8 s. A
		// draw gets no celebration from this check.
		if (playState == InPlay.GAMEOVER && gameOverTime >= 0.0f && gameOverTime + 0.5f < MTime.time) {
			if (ball.prevPosition == ball.gameObject.transform.localPosition || gameOverTime + 5.0f < MTime.time) {
				gameOverTime = -1f;
				if (GameManager.Instance.myTeamScore.v != GameManager.Instance.enemyTeamScore.v) {
					ItsCelebrationTime(pause_Time.v - MTime.time);
				}
			}
		}
		// Announces the pending half-time buff once, ten real seconds into the second half (300
		// match seconds at times 30). The localized text is picked by buff type 0 to 3, and
		// setting the type to -1 stops it from being announced again.
		if (playState == InPlay.SECOND_HALF && GameManager.Instance.battleModeHalfTimeBuffType >= 0 && play_Time.v * time_variable.v > 300.0f) {
			switch (GameManager.Instance.battleModeHalfTimeBuffType) {
				case 0: AnnounceMentSoundPlayer.Announce(GameManager.Instance.GetLocalizationSystemTxt(2001)); break;
				case 1: AnnounceMentSoundPlayer.Announce(GameManager.Instance.GetLocalizationSystemTxt(2002)); break;
				case 2: AnnounceMentSoundPlayer.Announce(GameManager.Instance.GetLocalizationSystemTxt(2003));  break;
				case 3: AnnounceMentSoundPlayer.Announce(GameManager.Instance.GetLocalizationSystemTxt(2004));  break;
				default: break;
			}
			GameManager.Instance.battleModeHalfTimeBuffType = -1;
		}

		// The fouler is copied to a local and the reservation cleared before the call, so
		// IsWaitFoulPlayer is already false if that call leads back into this class's restart
		// methods, which return early while a foul is reserved. Any foul type other than 0 or 1
		// leaves the reservation in place.
		if(foulPlayer != null && reserveFoulTime.v >= 0.0f && reserveFoulTime.v < MTime.time) {	//!< 파울 시간을 예약만해놓은것 잠시 한타임 뒤에 들어간다
			// 1프레임에 2번 도는 현상을 막기 위해서 1프레임 예약을 한다
			if(playerFoulType.v == 0) {	//!< 일반 파울
				Player fp = foulPlayer;
				ClearFoulPlayerInfo();							//!< 파울 정보 삭제..
				fp.FreeKick();
			} else if(playerFoulType.v == 1) {	//!< 패널티킥
				Player fp = foulPlayer;
				ClearFoulPlayerInfo();							//!< 파울 정보 삭제..
				fp.PenaltyKick();
			}
		}
		
		// Clock display and half-end handling run only while a half is being played.
		if (playState == InPlay.FIRST_HALF || playState == InPlay.SECOND_HALF) {	
			// 게임 시간 표기----------------------------
			float play_timeKey = play_Time.v * time_variable.v;
			playTime_min.v = (int)play_timeKey / 60;
			playTime_sec.v = (int)play_timeKey % 60;
			
			// Ending a half takes three stages across frames: start added time, wait for it to run
			// out, then end the half unless a shot or set piece holds it open.
			if (playState == InPlay.FIRST_HALF && playTime_min.v >= 45) { //첫 번째 하프 끝날 때 
				// First frame at 45:00: records the real-time start and rolls 2 to 5 match minutes
				// of added time, for example 3.2 times 60 gives 192 match seconds.
				if (startInjuryTime.v < 0.0f) {
					startInjuryTime.v = play_Time.v; // 추가시간 시작
					injuryTime.v = UnityEngine.Random.Range(2.0f, 5.0f) * 60.0f; // 추가될 시간, 2~5분
					GameManager.Instance.uiManagerComp.SetUI();
				}
				else if (startInjuryTime.v >= 0.0f && startInjuryTime.v + (injuryTime.v / time_variable.v) < play_Time.v) {
					// If a shot, goal or set piece is under way when time runs out, state 1 defers
					// the whistle. The next branch ends the half when nothing is pending (state 0
					// with the check false), when StopWaitInjuryTime has moved the state to 2, or
					// when five real seconds beyond the added time have passed.
					if (waitInjuryTimeState.v == 0 && CheckBallStateForStopInjuryTime() == true) {
						waitInjuryTimeState.v = 1; // 추가시간 대기
					} else if (waitInjuryTimeState.v != 1 || startInjuryTime.v + (injuryTime.v / time_variable.v) + (5.0f) < play_Time.v) {
						// Resets the added-time bookkeeping so the next half rolls its own added
						// time.
						waitInjuryTimeState.v = 0;
						startInjuryTime.v = -1.0f;
						GameManager.Instance.uiManagerComp.SetUI();

						EventManager.Instance.EndNormalCutinAnim(0.2f);
						playState = InPlay.HALF_TIME; // minimap:HALF_TIME
						// A golden-goal game ends after its single half, so the referee announces
						// the finish instead of the half-time result.
						if (!GameManager.Instance.goldenGoalGame) {
							if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v)
								EventManager.Instance.Referee(null, null, EventManager.Type2.HALFTIME_WINNING);
							else if (GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v)
								EventManager.Instance.Referee(null, null, EventManager.Type2.HALFTIME_TIE);
							else
								EventManager.Instance.Referee(null, null, EventManager.Type2.HALFTIME_LOSING);

							EventManager.Instance.Referee(null, null, EventManager.Type2.HALFTIME);
						} else {
							EventManager.Instance.Referee(null, null, EventManager.Type2.GAMEFINISH);
						}

						// Pause before HalfTime runs. pause_Time is set below to now plus this
						// value, and UpdatePlayTime calls HalfTime only after it has passed.
						float minPauseTime = 5.0f;
						if (GameManager.Instance.goldenGoalGame) {
							minPauseTime = 1.0f;
						}

						// Freezes every outfield player while goalkeepers keep updating, puts all
						// 22 into the HALF_TIME action until the pause ends, and resets
						// prevPosition to where each player stands.
						for (int i = 0; i < 11; i++) {
							if(player[i].myPositionType != Player.PositionType.GOALKEEPER) {
								player[i].SetNoUpdate(true);
							}
							if(enemy[i].myPositionType != Player.PositionType.GOALKEEPER) {
								enemy[i].SetNoUpdate(true);
							}
							player[i].SetAct(Player.ACT_FSM.HALF_TIME);
							enemy[i].SetAct(Player.ACT_FSM.HALF_TIME);
							pause_Time.v = player[i].actFSMTime = enemy[i].actFSMTime = MTime.time + minPauseTime; // actionTime
							player[i].prevPosition = player[i].gameObject.transform.localPosition;
							player[i].UpdateKeepAvatarCurrentDirectionPos(minPauseTime, false);
							enemy[i].prevPosition = enemy[i].gameObject.transform.localPosition;
							enemy[i].UpdateKeepAvatarCurrentDirectionPos(minPauseTime, false);
						}
						// Caps the display at 45:00, since the running clock went past 45 during
						// added time.
						playTime_min.v = 45;
						playTime_sec.v = 0;

						SoundManager.Instance.PlaySound(1031, 0, 1f, false);
						if (!GameManager.Instance.goldenGoalGame) {
							AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_FIRST_HALF,0);
						}
					}
				}
			} else if (playState == InPlay.SECOND_HALF && playTime_min.v >= 45) { //두번째 하프 끝날 때 
				if (startInjuryTime.v < 0.0f) {
					startInjuryTime.v = play_Time.v; // 추가시간 시작
					injuryTime.v = UnityEngine.Random.Range(2.0f, 5.0f) * 60.0f; // 추가될 시간, 2~5분
					GameManager.Instance.uiManagerComp.SetUI();
				}
				else if (startInjuryTime.v >= 0.0f && startInjuryTime.v + (injuryTime.v / time_variable.v) < play_Time.v) {
					if (waitInjuryTimeState.v == 0 && CheckBallStateForStopInjuryTime() == true) {
						waitInjuryTimeState.v = 1; // 추가시간 대기
					} else if (waitInjuryTimeState.v != 1 || startInjuryTime.v + (injuryTime.v / time_variable.v) + (5.0f) < play_Time.v) {
						waitInjuryTimeState.v = 0;
						startInjuryTime.v = -1.0f;
						GameManager.Instance.uiManagerComp.SetUI();

						EventManager.Instance.EndNormalCutinAnim(0.2f);

						float minPauseTime = 5.0f;
						for (int i = 0; i < 11; i++) {
							if(player[i].myPositionType != Player.PositionType.GOALKEEPER) {
								player[i].SetNoUpdate(true);
							}
							if(enemy[i].myPositionType != Player.PositionType.GOALKEEPER) {
								enemy[i].SetNoUpdate(true);
							}
							player[i].SetAct(Player.ACT_FSM.GAMEOVER);
							enemy[i].SetAct(Player.ACT_FSM.GAMEOVER);
							pause_Time.v = player[i].actFSMTime = enemy[i].actFSMTime = MTime.time + minPauseTime; // actionTime
							player[i].prevPosition = player[i].gameObject.transform.localPosition;
							player[i].UpdateKeepAvatarCurrentDirectionPos(minPauseTime, false);
							enemy[i].prevPosition = enemy[i].gameObject.transform.localPosition;
							enemy[i].UpdateKeepAvatarCurrentDirectionPos(minPauseTime, false);
						}
						playTime_min.v = 45;
						playTime_sec.v = 0;
						playState = InPlay.GAMEOVER;
						// Pause and chat are switched off once the match is decided.
						GameManager.Instance.uiManagerComp.EnablePauseButton(false);
						GameManager.Instance.uiManagerComp.EnableChattingButton(false);
						gameOverTime = MTime.time;

						EventManager.Instance.Referee(null, null, EventManager.Type2.GAMEFINISH);

						SoundManager.Instance.PlaySound(1031, 0, 1f, false);
						// In multiplayer each result is announced twice, with second arguments 1
						// and 2 and the win and lose lines swapped by result; a draw and
						// single-player games use 0.
						if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
							if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v)
							{
								AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_WIN,1);
								AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_LOSE,2);
							}
							else if (GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v)
							{
								AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_DRAW,0);
							}
							else
							{
								AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_WIN,2);
								AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_LOSE,1);
							}
						}
						else
						{
							if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v)
							{
								AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_WIN,0);
							}
							else if (GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v)
							{
								AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_DRAW,0);
							}
							else
							{
								AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_LOSE,0);
							}

						}
					}
				}
			}
		}
		
		// Everything below needs the teams and ball that InitData builds.
		if (!bInit)
			return;

		UpdatePlayTime();

		// Possession only counts during the halves, not during pauses or lucky-boy time.
		if (playState == InPlay.FIRST_HALF || playState == InPlay.SECOND_HALF) {
			UpdateBallPossesion();
		}
		
		// Zone cues for single-player only. The field is split by ball x at half of
		// fieldHalfSizeX: with fieldHalfSizeX 100, x from -50 to 50 is zone 1, and the two outer
		// parts are zones 2 and 3 depending on the attack direction of player[0]. Each branch
		// requires bgmType to differ, so a cue plays only when the ball enters another zone.
		if (bgmType != -1 && !MultiGameManager.IsMultiGame()) {
			if (bgmType != 1 && ball.gameObject.transform.localPosition.x > -ball.fieldHalfSizeX.v * 0.5f && ball.gameObject.transform.localPosition.x < ball.fieldHalfSizeX.v * 0.5f) {
				bgmType = 1;
				SoundManager.Instance.PlaySound(1026, 0, 1f, false); // 센터라인
			} else if (bgmType != 2 && (player[0].bAttackDirectionIsLeft && ball.gameObject.transform.localPosition.x <= -ball.fieldHalfSizeX.v * 0.5f
				|| !player[0].bAttackDirectionIsLeft && ball.gameObject.transform.localPosition.x >= ball.fieldHalfSizeX.v * 0.5f)) {
				bgmType = 2;
				SoundManager.Instance.PlaySound(1027, 0, 1f, false); // 왼쪽 진영
			} else if (bgmType != 3 && (player[0].bAttackDirectionIsLeft && ball.gameObject.transform.localPosition.x >= ball.fieldHalfSizeX.v * 0.5f
				|| !player[0].bAttackDirectionIsLeft && ball.gameObject.transform.localPosition.x <= -ball.fieldHalfSizeX.v * 0.5f)) {
				bgmType = 3;
				SoundManager.Instance.PlaySound(1028, 0, 1f, false); // 오른쪽 진영
			}
		}

		UpdateBalloonWord();

		// Golden-goal games reroll the enemy defense difficulty every ten match minutes.
		if (GameManager.Instance.goldenGoalGame) {
			UpdateGoldenEnemyDefenseDifficulty(true);
		}

		// Late-game tactics for single-player second halves with exactly one goal scored. After
		// 2100 match seconds, each flag still below 0 is decided once: 1 with 30% chance, else 0.
		// The leading side may go all-defense and the trailing side all-offense; with one goal in
		// total there is no draw, so the else branch means the enemy leads.
		if (playState == InPlay.SECOND_HALF && (int)GameManager.Instance.myTeamScore + (int)GameManager.Instance.enemyTeamScore == 1 && !MultiGameManager.IsMultiGame()) {
			// Snapshots are taken before the rolls, so the speeches below fire only on the frame a
			// flag moves from undecided to 1.
			int prev_inGameMyAllDefense = GameManager.Instance.inGameMyAllDefense;
			int prev_inGameEnemyAllDefense = GameManager.Instance.inGameEnemyAllDefense;
			int prev_inGameMyAllOffense = GameManager.Instance.inGameMyAllOffense;
			int prev_inGameEnemyAllOffense = GameManager.Instance.inGameEnemyAllOffense;
			if (GameManager.Instance.myTeamScore > GameManager.Instance.enemyTeamScore) {
				if (GameManager.Instance.inGameMyAllDefense < 0 && GetCurrentPlayTime() > 2100.0f) {
					if (UnityEngine.Random.Range(0, 100) < 30) GameManager.Instance.inGameMyAllDefense = 1;
					else GameManager.Instance.inGameMyAllDefense = 0;
				}
				if (GameManager.Instance.inGameEnemyAllOffense < 0 && GetCurrentPlayTime() > 2100.0f) {
					if (UnityEngine.Random.Range(0, 100) < 30) GameManager.Instance.inGameEnemyAllOffense = 1;
					else GameManager.Instance.inGameEnemyAllOffense = 0;
				}
			} else {
				if (GameManager.Instance.inGameEnemyAllDefense < 0 && GetCurrentPlayTime() > 2100.0f) {
					if (UnityEngine.Random.Range(0, 100) < 30) GameManager.Instance.inGameEnemyAllDefense = 1;
					else GameManager.Instance.inGameEnemyAllDefense = 0;
				}
				if (GameManager.Instance.inGameMyAllOffense < 0 && GetCurrentPlayTime() > 2100.0f) {
					if (UnityEngine.Random.Range(0, 100) < 30) GameManager.Instance.inGameMyAllOffense = 1;
					else GameManager.Instance.inGameMyAllOffense = 0;
				}
			}

			// Our representative player, or index 0 when none is set, announces the switch, then
			// every defender calls it out.
			if (prev_inGameMyAllDefense < 0 && GameManager.Instance.inGameMyAllDefense > 0) {
				int index = 0;
				GameManager.PlayerInfo pi = GameManager.Instance.GetMyRepresentPlayerCardInfo();
				if (pi != null) {
					index = pi.player.nMyIndex;
				}
				player [index].ShowBalloonSpeech (GameManager.Instance.GetLocalizationSystemTxt (2005));
				for (int i = 0; i < 11; i++) {
					if (player [i].myPositionType == Player.PositionType.DEFENSE) {
						player [i].ShowBalloonSpeech (GameManager.Instance.GetLocalizationSystemTxt (2006));
					}
				}
			}

			// The enemy representative is found by matching card code; if no enemy matches, only
			// the defenders speak.
			if (prev_inGameEnemyAllDefense < 0 && GameManager.Instance.inGameEnemyAllDefense > 0) {
				int index = 0;
				for (int i = 0; i < 11; i++)
				{
					if (enemy[i].playerInfo.tableOriginCardInfo.index == GameManager.Instance.enemyRepresentPlayerCode) {
						index = i;
						enemy [index].ShowBalloonSpeech (GameManager.Instance.GetLocalizationSystemTxt (2005));
						break;
					}
				}

				for (int i = 0; i < 11; i++)
				{
					if (enemy[i].myPositionType == Player.PositionType.DEFENSE) {
						enemy[i].ShowBalloonSpeech(GameManager.Instance.GetLocalizationSystemTxt (2006));
					}
				}
			}

			// All-offense also pushes each outfield player's attack base position 10 meters
			// forward.
			if (prev_inGameMyAllOffense < 0 && GameManager.Instance.inGameMyAllOffense > 0) {
				int index = 0;
				GameManager.PlayerInfo pi = GameManager.Instance.GetMyRepresentPlayerCardInfo();
				if (pi != null) {
					index = pi.player.nMyIndex;
				}
				player [index].ShowBalloonSpeech (GameManager.Instance.GetLocalizationSystemTxt (2007));
				for (int i = 0; i < 11; i++) {
					if (player [i].myPositionType != Player.PositionType.GOALKEEPER) {
						player [i].ShowBalloonSpeech (GameManager.Instance.GetLocalizationSystemTxt (2008));
						player [i].AddAttackMoveBasePosX (10.0f * Ball.oneMeter.v);
					}
				}
			}

			// Enemy version of all-offense, with the representative found by card code as in the
			// all-defense case.
			if (prev_inGameEnemyAllOffense < 0 && GameManager.Instance.inGameEnemyAllOffense > 0) {
				int index = 0;
				for (int i = 0; i < 11; i++)
				{
					if (enemy[i].playerInfo.tableOriginCardInfo.index == GameManager.Instance.enemyRepresentPlayerCode) {
						index = i;
						enemy [index].ShowBalloonSpeech (GameManager.Instance.GetLocalizationSystemTxt (2007));
						break;
					}
				}

				for (int i = 0; i < 11; i++)
				{
					if (enemy[i].myPositionType != Player.PositionType.GOALKEEPER) {
						enemy[i].ShowBalloonSpeech(GameManager.Instance.GetLocalizationSystemTxt (2008));
						enemy[i].AddAttackMoveBasePosX(10.0f * Ball.oneMeter.v);
					}
				}
			}
		}
	}

	/// <summary>
	/// Only extends added time that has already started; before the 45th minute the call is
	/// ignored. The amount is in match seconds, like injuryTime.
	/// </summary>
	public void AddInjuryTime(float addInjuryTime) {
		if(startInjuryTime.v < 0.0f) return;

		injuryTime.v = injuryTime.v + addInjuryTime;
	}
	/// <summary>
	/// Releases a half end that Update is holding for a shot or set piece; it has no effect unless
	/// the hold is active.
	/// </summary>
	public void StopWaitInjuryTime()
	{
		if(waitInjuryTimeState.v == 1)
			waitInjuryTimeState.v = 2;
	}
	/// <summary>
	/// True when the half should not end yet: the ball is being shot or has gone in, is travelling
	/// from a throw-in, free kick, corner or kick-off pass, or is held by a player flagged as taker
	/// of one of those restarts or a penalty.
	/// </summary>
	bool CheckBallStateForStopInjuryTime()
	{
		if(ball.eState == Ball.BallState.SHOOT
		  || ball.eState == Ball.BallState.SHOOT_OUT
		  || ball.eState == Ball.BallState.LOBBING_SHOOT
		  || ball.eState == Ball.BallState.LOBBING_SHOOT_OUT)
		{
			return true;
		}

		if(ball.eState == Ball.BallState.PASSING
		  || ball.eState == Ball.BallState.LOBBING_PASS)
		{
			if(ball.bThrowInPass
			   || ball.bFreeKickPass
			   || ball.bCornerKickPass
			   || ball.bKickOffPass)
			{
				return true;
			}
		}

		if(ball.eState == Ball.BallState.GOALIN)
		{
			return true;
		}
		
		if(ball.owner != null)
		{
			if(ball.owner.bKickOffKicker
			   || ball.owner.bFreeKicker
			   || ball.owner.bCornerKicker
			   || ball.owner.bPenaltyKicker
			   || ball.owner.bThrower)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Finds the player of one team nearest to basePos on the ground plane, ignoring height.
	/// Squared distances are compared, so the starting 99999 is a squared bound; if no player is
	/// closer, myP keeps the caller's value. On a tie the lower index wins, because only a strictly
	/// smaller length replaces it.
	/// </summary>
	public void GetNearPlayerFromPos(Vector3 basePos, ref Player myP, bool myTeam)
	{
		float minLen = 99999.0f;
		if (myTeam) {
			for (int i = 0; i < 11; ++i) {
				Vector3 dir = 
					basePos - player[i].gameObject.transform.localPosition;
				dir = new Vector3(dir.x, 0.0f, dir.z);
				float len = dir.sqrMagnitude;
				if (len < minLen) {
					minLen = len;
					myP = player[i];
				}
			}
		} else {
			for (int i = 0; i < 11; ++i) {
				Vector3 dir = 
					basePos - enemy[i].gameObject.transform.localPosition;
				dir = new Vector3(dir.x, 0.0f, dir.z);
				float len = dir.sqrMagnitude;
				if (len < minLen) {
					minLen = len;
					myP = enemy[i];
				}
			}
		}
	}
	
	/// <summary>
	/// Builds a fresh match: recreates the parent object, resets music, the golden-goal timer and
	/// the team share data, then builds ball, our team and enemies before SetPlayerInfos, which
	/// needs all three. It ends by placing everyone and starting lucky-boy time.
	/// </summary>
	public void InitData() {
		bInit = true;

		if (minimapPlayerParentObject != null) {
			GameObject.Destroy (minimapPlayerParentObject);
		}
		// Fresh parent for the ball and players at the field position; the previous parent is
		// destroyed first.
		minimapPlayerParentObject = new GameObject ("MinimapPlayers");
		minimapPlayerParentObject.transform.localPosition = fieldObject.transform.localPosition;
		minimapPlayerParentObject.transform.localRotation = Quaternion.identity;
		minimapPlayerParentObject.transform.localScale = Vector3.one;

		bgmType = -1;	// 아직 bgm 타입 결정 안 함.
		gameOverTime = -1.0f;
		goldenGameChangeEnemyDifficultyTime = 0.0f;
		if (playerTeamShareData != null) {
			playerTeamShareData.ResetData();
		}
		if (enemyTeamShareData != null) {
			enemyTeamShareData.ResetData();
		}
		// Ball first, because SetPlayerInfos passes ballObj to every player.
		this.SetBall();
		this.SetMyTeam();
		this.SetEnemies();
		this.SetPlayerInfos(); //나의 플레이어는 상대방의 데이타가 필요하고 상대 플레이어는 나의 데이타가 필요함
		// Difficulty, stamina bars and special-mode extras all need the player components created
		// above.
		SetPlayerDefenseDifficulty();

		SetStaminaBar_AllPlayer();

		SetSpecialModePlayerInfo();

		if(!StartLuckyBoyTime(true)) {
			StartFirstHalf(true);
			EventManager.Instance.Referee(null, null, EventManager.Type2.GAMESTART);
		}
	}
	
	/// <summary>
	/// The direction is set through player[0] only; then all 22 players reset to their start
	/// positions.
	/// </summary>
	public void SetInitPosition(bool bAttackDirectionIsLeft = true) { // 모든 인원 초기 배치. bAttackDirectionIsLeft == true : 우리 팀이 왼쪽으로 공격해서 오른쪽 골대로 이동함.
		player[0].SetAttackDirection(bAttackDirectionIsLeft);
		for (int i = 0; i < 11; ++i) {
			player[i].InitPosition();
			enemy[i].InitPosition();
		}
	}
	
	/// <summary>
	/// Gives every player both teams' objects and the ball, with its own side's TeamShareData, then
	/// gives the ball the same object arrays.
	/// </summary>
	public void SetPlayerInfos()
	{
		for (int i = 0; i < 11; ++i) {
			player[i].SetPlayerInfos(playersObj, enemiesObj, ballObj, bFirstHalf, playerTeamShareData);
			enemy[i].SetPlayerInfos(playersObj, enemiesObj, ballObj, bFirstHalf, enemyTeamShareData);
		}
		
		ball.SetPlayerInfos(playersObj, enemiesObj, ballObj, bFirstHalf);
	}
	
	/// <summary>
	/// Applies GameManager's current difficulty values to all 22 players; golden-goal rerolls call
	/// it again.
	/// </summary>
	public void SetPlayerDefenseDifficulty()
	{
		for (int i = 0; i < 11; ++i) {
			player[i].SetDefenseDifficulty(GameManager.Instance.myTeamDefenseDifficulty.v);
			enemy[i].SetDefenseDifficulty(GameManager.Instance.enemyTeamDefenseDifficulty.v);
		}
	}

	/// <summary>
	/// Does nothing outside golden-goal games. With bCheck10Min false the reroll happens at once;
	/// with true it waits 600 match seconds from the last reroll, so a reroll at 0 means the next
	/// at 600 and then 1200.
	/// </summary>
	public void UpdateGoldenEnemyDefenseDifficulty(bool bCheck10Min) {
		if (!GameManager.Instance.goldenGoalGame) {
			return;
		}

		float curT = GetCurrentPlayTime();
		if (bCheck10Min && goldenGameChangeEnemyDifficultyTime + 600.0f > curT) {
			return;
		}
		GameManager.Instance.enemyTeamDefenseDifficulty.v = GameManager.Instance.GetGoldenEnemyRandomDefenseDifficultType();
		SetPlayerDefenseDifficulty();
		goldenGameChangeEnemyDifficultyTime = curT;
		
	}
	
	/// <summary>
	/// Destroys the previous 11 holders if any, makes 11 new ones and adds the component matching
	/// the card's position string: GK, CB or WB, CM or WM, and WF or CF map to the four subclasses,
	/// anything else to Player. A card without table info leaves player[i] null and not
	/// initialized.
	/// </summary>
	public void SetMyTeam()
	{
		if (playersObj != null && playersObj.Length > 0) {
			for (int i = 0; i < 11; ++i) {
				GameObject.Destroy(playersObj[i]);
			}
		}
		
		playersObj = new GameObject[11];
		player = new Player[11];
		for (int i = 0; i < playersObj.Length; ++i) {
			playersObj[i] = new GameObject();
			playersObj[i].transform.parent = minimapPlayerParentObject.transform;

			GameManager.PlayerCard temp = GameManager.Instance.gamePlayMyTeamCardList[i].tableOriginCardInfo;
			if (temp != null) {
				switch (temp.position) {
				case "GK":
					player [i] = playersObj [i].AddComponent<Goalkeeper> ();
					break;
				case "CB":
				case "WB":
					player [i] = playersObj [i].AddComponent<Defender> ();
					break;
				case "CM":
				case "WM":
					player [i] = playersObj [i].AddComponent<Midfielder> ();
					break;
				case "WF":
				case "CF":
					player [i] = playersObj [i].AddComponent<Attacker> (); 
					break;
				default:
					player [i] = playersObj [i].AddComponent<Player> (); 
					break;
				}
				// Each player gets its card, the team uniform, the my-team flag, its index and a
				// shirt number one higher than the index.
				if (player [i] != null) {
					player [i].InitData (GameManager.Instance.gamePlayMyTeamCardList [i], GameManager.Instance.myTeamUniformIndex.v, true, i, (i + 1), mini2DPlayerParentObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Mirror of SetMyTeam for the opponents, using the enemy card list and uniform and passing
	/// false as the my-team flag.
	/// </summary>
	public void SetEnemies()
	{
		if (enemiesObj != null && enemiesObj.Length > 0) {
			for (int i = 0; i < 11; ++i) {
				GameObject.Destroy(enemiesObj[i]);
			}
		}
		enemiesObj = new GameObject[11];
		enemy = new Player[11];
		for (int i = 0; i < enemiesObj.Length; ++i) {
			enemiesObj[i] = new GameObject();
			enemiesObj[i].transform.parent = minimapPlayerParentObject.transform;

			GameManager.PlayerCard temp = GameManager.Instance.gamePlayEnemyTeamCardList[i].tableOriginCardInfo;
			if(temp != null) {
				switch (temp.position) {
				case "GK":
					enemy [i] = enemiesObj [i].AddComponent<Goalkeeper> ();
					break;
				case "CB":
				case "WB":
					enemy [i] = enemiesObj [i].AddComponent<Defender> ();
					break;
				case "CM":
				case "WM":
					enemy [i] = enemiesObj [i].AddComponent<Midfielder> ();
					break;
				case "WF":
				case "CF":
					enemy [i] = enemiesObj [i].AddComponent<Attacker> (); 
					break;
				default:
					enemy [i] = enemiesObj [i].AddComponent<Player> ();
					break;
				}
				if (enemy [i] != null) {
					enemy [i].InitData (GameManager.Instance.gamePlayEnemyTeamCardList [i], GameManager.Instance.enemyTeamUniformIndex.v, false, i, (i + 1), mini2DPlayerParentObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces the ball object under the minimap parent and initializes it with the 2D parent.
	/// </summary>
	public void SetBall()
	{
		if (ballObj != null) {
			GameObject.Destroy(ballObj);
		}
		
		ballObj = new GameObject("Ball");
		ballObj.transform.parent = minimapPlayerParentObject.transform;
		
		ball = ballObj.AddComponent<Ball>();
		ball.InitData(mini2DPlayerParentObject);
	}
	
	/// <summary>
	/// Players busy with an action get the celebration reserved for after it, with its length
	/// reduced by their actFSMTime; the rest start it now and hold it until now + stopTime.
	/// pause_Time moves to the same end.
	/// </summary>
	public void ItsCelebrationTime(float stopTime) { // 골 넣은 쪽 세레머니, 뺐기는 쪽 장탄식. 일정 시간 동안 멈춤
		for (int i = 0; i < 11; ++i) {
			if (player[i].actionTime >= 0.0f) {
				player[i].SetActionInfoReserve(0, 0, MTime.time + stopTime - player[i].actFSMTime, true, Player.ACT_FSM.CELEBRATION_TIME, Vector3.zero, player[i].gameObject.transform.localPosition, false);
			} else {
				player[i].SetActionInfo(0, 0, MTime.time + stopTime, true, Player.ACT_FSM.CELEBRATION_TIME, Vector3.zero, player[i].gameObject.transform.localPosition, false);
			}
			if (enemy[i].actionTime >= 0.0f) {
				enemy[i].SetActionInfoReserve(0, 0, MTime.time + stopTime - enemy[i].actFSMTime, true, Player.ACT_FSM.CELEBRATION_TIME, Vector3.zero, enemy[i].gameObject.transform.localPosition, false);
			} else {
				enemy[i].SetActionInfo(0, 0, MTime.time + stopTime, true, Player.ACT_FSM.CELEBRATION_TIME, Vector3.zero, enemy[i].gameObject.transform.localPosition, false);
			}
			player[i].prevPosition = player[i].gameObject.transform.localPosition;
			enemy[i].prevPosition = enemy[i].gameObject.transform.localPosition;
		}
		pause_Time.v = MTime.time + stopTime;
		GameManager.Instance.m_MiniMapPlay.setLog (" It's celebration time!");
	}

	/// <summary>
	/// Starts a restart action on all 22 players. When the kicking side is ours and the camera is
	/// not in AI mode, a wait under 5 s is stretched to at least 3.5 s and our players may act
	/// after 1.3 s; set_time 2 thus gives a 3.5 s wait. Otherwise everyone waits exactly set_time
	/// and input opens when it ends.
	/// </summary>
	private void SetPlayerState(Player.ACT_FSM setActFsm, float set_time, bool bMyTeam) {
		bool bMinimapMode = ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE || !bMyTeam;
		for (int i = 0; i < 11; ++i) {
			if (!bMinimapMode && set_time < 5.0f) {
				player[i].SetAct(setActFsm);
				enemy[i].SetAct(setActFsm);
				player[i].actFSMTime = MTime.time + Mathf.Max(3.5f, set_time);
				enemy[i].actFSMTime = MTime.time + Mathf.Max(3.5f, set_time);
				player[i].freeKickUserInputTime = MTime.time + 1.3f;
				enemy[i].freeKickUserInputTime = enemy[i].actFSMTime;
			} else {
				player[i].SetAct(setActFsm);
				enemy[i].SetAct(setActFsm);
				player[i].actFSMTime = MTime.time + set_time;
				enemy[i].actFSMTime = MTime.time + set_time;
				player[i].freeKickUserInputTime = player[i].actFSMTime;
				enemy[i].freeKickUserInputTime = enemy[i].actFSMTime;
			}
		}
	}

	// bMyTeamAttack == true 이면 우리 팀이 계속 공격
	public void KickOff(float kickoff_time, bool showAttackArrow, bool bMyTeamAttack) {
		// Ignored while a foul is reserved, so a pending free kick or penalty is not replaced by a
		// kick-off.
		if(IsWaitFoulPlayer())	return;
		// In the battle-league tutorials the wait becomes 99999 s, so it does not run out on its
		// own.
		if (TutorialManager.Instance.isRunning())
		{
			if(TutorialManager.Instance.category == Tutorial.Category.BATTLE_LEAGUE || TutorialManager.Instance.category == Tutorial.Category.BATTLE_LEAGUE2)
			{
				kickoff_time = 99999.0f;
			}
		}

		// Every restart first cancels special actions, recomputes abilities and clears the offside
		// player.
		ClearSpecialMode();

		player[0].SetKickOff(true);
		Player[] players = null;
		// players is the kicking side.
		if (bMyTeamAttack) {
			players = player;
		} else {
			players = enemy;
		}
		players[0].SetAttack(false);
		// Unfreezes everyone, since a half end freezes outfield players, places each pair at
		// formation start spots for attack or defense following player[i].bAttacking, and refills
		// stamina to the maximum.
		for (int i = 0; i < 11; ++i) {
			player[i].SetNoUpdate(false);
			enemy[i].SetNoUpdate(false);
			if (player[i].bAttacking) {
				player[i].Set_LocalPosition(new Vector3(player[i].GetFormationInitAttackX(), 0.0f, player[i].GetFormationInitAttackZ()));
				enemy[i].Set_LocalPosition(new Vector3(enemy[i].GetFormationInitDefenseX(), 0.0f, enemy[i].GetFormationInitDefenseZ()));

			} else {
				player[i].Set_LocalPosition(new Vector3(player[i].GetFormationInitDefenseX(), 0.0f, player[i].GetFormationInitDefenseZ()));
				enemy[i].Set_LocalPosition(new Vector3(enemy[i].GetFormationInitAttackX(), 0.0f, enemy[i].GetFormationInitAttackZ()));
			}
			player[i].bFirstHalf = enemy[i].bFirstHalf = bFirstHalf;
			player[i].ClearActionInfo();
			enemy[i].ClearActionInfo();
			
			player[i].calc_stamina(player[i].playerInfo.stamina_max);
			enemy[i].calc_stamina(enemy[i].playerInfo.stamina_max);
		}

		// Every formation case picks index 9 as kicker at (0, 0, 5) and index 10 as partner 2 m to
		// the side, mirrored by attack direction.
		int index = 9;
		int index2 = 10;
		switch (players[0].formation.formation) {
		case 442: index = 9; index2 = 10; break;
		case 433: index = 9; index2 = 10; break;
		case 451: index = 9; index2 = 10; break;
		case 343: index = 9; index2 = 10; break;
		default: index = 9; index2 = 10; break;
		}
		
		if (players [index2].bAttackDirectionIsLeft) {
			players [index2].Set_LocalPosition (new Vector3 (2.0f * Ball.oneMeter.v, 0.0f, -5.0f));
		} else {
			players [index2].Set_LocalPosition (new Vector3 (-2.0f * Ball.oneMeter.v, 0.0f, -5.0f));
		}
		players [index].Set_LocalPosition (new Vector3 (0.0f, 0.0f, 5.0f));
		players [index].SetKickOffKicker (true);
		// The kicker owns the ball on the centre spot and is flagged as kick-off kicker, which
		// WaitKickOffKickerPass and the added-time check read.
		ball.SetOwner(players [index], 1);
		ball.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		ball.arriveToOwner = true;

		// The state and wait time follow the kicking side, as SetPlayerState decides.
		SetPlayerState(Player.ACT_FSM.KICKOFF, kickoff_time, players[0].bMyTeam);

		if(GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
			GameManager.Instance.m_MiniMapPlay.bRefereeTime = true;

		GameManager.Instance.m_MiniMapPlay.setLog("Kick off");

		if (showAttackArrow) {
			if(GameManager.Instance.uiManagerComp != null) GameManager.Instance.uiManagerComp.ShowAttackArrow();
		} else {
			if(GameManager.Instance.uiManagerComp != null) GameManager.Instance.uiManagerComp.HideAttackArrow();
		}
		// The first kick-off switches on the zone music; later kick-offs leave the current zone as
		// it is.
		if (bgmType < 0) {
			bgmType = 0;
		}
	}

    /// <summary>
    /// Ascending by key, so nearer players come first and goalkeepers keyed with float.MaxValue
    /// come last.
    /// </summary>
    private int SortPlayerCompare (KeyValuePair<float, Player> p1, KeyValuePair<float, Player> p2) {
        if (p1.Key > p2.Key) {
            return 1;
        } else if (p1.Key < p2.Key) {
            return -1;
        } else {
            return 0;
        }
    }

	/// <summary>
	/// A direct free kick builds a defensive wall, places defenders and midfielders in random bands
	/// near goal, picks a taker and sends attackers forward, all sized by the distance to goal. A
	/// goal kick only uses formation positions. Both end in the FREE_KICK state.
	/// </summary>
	public void FreeKick(float set_time, bool bMyTeamFoul, bool bGoalKick = false, bool bOffSide = false, bool showRefree = true) { // bMyTeamFoul : playerTeam이 파울(상대방 팀이 프리킥). long set_time : 걸리는 시간 
		if(IsWaitFoulPlayer())	return;
		ClearSpecialMode();
		Player[] playerTeam = null;
		Player[] enemyTeam = null;
		// playerTeam takes the kick and enemyTeam defends, whichever side each of them is.
		if (bMyTeamFoul) {
			playerTeam = enemy;
			enemyTeam = player;
		} else {
			playerTeam = player;
			enemyTeam = enemy;
		}
		// Stamina drops to half the maximum and stamina penalties are cleared for both teams.
		for (int i = 0; i < 11; ++i) {
			playerTeam[i].bFreeKicker = enemyTeam[i].bFreeKicker = false;
			player[i].ClearActionInfo();
			enemy[i].ClearActionInfo();
			
			player[i].calc_stamina(player[i].playerInfo.stamina_max * 0.5f);
			enemy[i].calc_stamina(enemy[i].playerInfo.stamina_max * 0.5f);
			player[i].playerInfo.UpdateStaminaPenalty(false, 0.0f);
			enemy[i].playerInfo.UpdateStaminaPenalty(false, 0.0f);
		}
		Vector3 goalpost;
		float dir = 1.0f;
		// Picks the goal the kicking side attacks; a goal kick instead places the ball one
		// goal-area width in front of the other goal.
		if (playerTeam[0].bAttackDirectionIsLeft) {
			goalpost = ball.goalPost[0];
			if (bGoalKick) {
				ball.transform.localPosition = new Vector3(ball.goalPost[1].x - ball.rightGoalArea.width, 0.0f, 0.0f);
			}
			dir = -1.0f;
		} else {
			goalpost = ball.goalPost[1];
			if (bGoalKick) {
				ball.transform.localPosition = new Vector3(ball.goalPost[0].x + ball.leftGoalArea.width, 0.0f, 0.0f);
			}
			dir = 1.0f;
		}

		// Wall flags are cleared on both teams before a new wall is chosen.
		for (int i = 0; i < 11; ++i) {
			player[i].bWallPlayer = false;
			enemy[i].bWallPlayer = false;
		}
		
		if (!bGoalKick) {
			FormulaValue fv = GameManager.Instance.fm;
			Vector3 ballPos = ball.foulPosition;
			ball.transform.localPosition = ballPos;
			// goalLen, the distance to the attacked goal point, sizes both the wall and the number
			// of attackers that move forward.
			float goalLen = Vector3.Distance(ballPos, goalpost);
			Vector3 goalDir = goalpost - ballPos;
			
			int nWall = 0;
			// Wall size from table coefficients: a base count minus a term that grows with
			// distance in meters, then minus a term that grows with the angle; it is clamped to 0
			// to 10 below.
			nWall = Mathf.Max(0, (int)fv._102801.v - (int)(goalLen / Ball.oneMeter.v * fv._102802.v));
			// Angle between the ball-to-goal line and the x axis, 0 to 90 degrees: for goalDir
			// (-30, 0, 30) atan2 gives 135, and the x < 0 rule turns it into 45.
			float angle = Mathf.Abs(Mathf.Atan2(goalDir.z, goalDir.x) * 180.0f / Mathf.PI);
			if (goalDir.x < 0.0f) angle = 180.0f - angle;
			nWall -= (int)(angle * fv._102803.v);
			Vector3[] defenseBasePosArr = new Vector3[11];
			List<KeyValuePair<float, Player>> list = new List<KeyValuePair<float, Player>>();
			// Sort keys are each defender's distance from its defensive base to the ball;
			// goalkeepers get float.MaxValue and no base position.
			for (int i = 0; i < 11; ++i) {
				if(enemyTeam[i].myPositionType == Player.PositionType.GOALKEEPER) {
					list.Add(new KeyValuePair<float, Player>(float.MaxValue, enemyTeam[i]));
					defenseBasePosArr[i] = Vector3.zero;
					continue;
				}
				Vector3 defensePlayerBasePos = enemyTeam[i].Defense_MoveToBasePos(false);
				list.Add(new KeyValuePair<float, Player>(Vector3.Distance(defensePlayerBasePos, ballPos), enemyTeam[i]));
				defenseBasePosArr[i] = defensePlayerBasePos;
			}
			list.Sort(SortPlayerCompare);
			
			nWall = Mathf.Clamp(nWall, 0, 10); // 후보 0~10명 WallPlayer 배치
			Player[] wallPlayerArr = new Player[nWall];

			int count = 0;
			// The wall is filled nearest-first with midfielders, then attackers, then defenders,
			// until nWall players are chosen.
			if (count < nWall) {
				for (int i = 0; i < list.Count; ++i) {
					if (list[i].Value.myPositionType == Player.PositionType.MIDDLE) {
						wallPlayerArr[count++] = list[i].Value;
					}
					if (count >= nWall) break;
				}
			}
			
			if (count < nWall) {
				for (int i = 0; i < list.Count; ++i) {
					if (list[i].Value.myPositionType == Player.PositionType.ATTACK) {
						bool leave = true;
						for (int j = i; j < list.Count; ++j) {
							if (list[j].Value.myPositionType == Player.PositionType.ATTACK) {
								leave = false;
								break;
							}
						}
						if (leave) break;

						wallPlayerArr[count++] = list[i].Value;
					}
					if (count >= nWall) break;
				}
			}

			if (count < nWall) {
				for (int i = 0; i < list.Count; ++i) {
					if (list[i].Value.myPositionType == Player.PositionType.DEFENSE) {
						wallPlayerArr[count++] = list[i].Value;
					}
					if (count >= nWall) break;
				}
			}

			// Defending players outside the wall are placed by role below.
			List<Player> moveExceptWallList = new List<Player> ();
			for(int i= 0; i < 11; ++ i) {
				bool bExcept = false;
				for(int j = 0; j < wallPlayerArr.Length; ++ j) {
					if(wallPlayerArr[j] == enemyTeam[i]) {
						bExcept = true;
						break;
					}
				}
				if(bExcept == false) {
					moveExceptWallList.Add (enemyTeam[i]);
				}
			}


			// The two posts of the attacked goal, on its goal line at plus and minus
			// goalPostHalfSizeZ.
			Vector3 goalPoint1, goalPoint2;

			if (playerTeam[0].bAttackDirectionIsLeft) {
				goalPoint1 = new Vector3(-ball.fieldHalfSizeX.v, 0.0f, ball.goalPostHalfSizeZ.v);
				goalPoint2 = new Vector3(-ball.fieldHalfSizeX.v, 0.0f, -ball.goalPostHalfSizeZ.v);
			} else {
				goalPoint1 = new Vector3(ball.fieldHalfSizeX.v, 0.0f, ball.goalPostHalfSizeZ.v);
				goalPoint2 = new Vector3(ball.fieldHalfSizeX.v, 0.0f, -ball.goalPostHalfSizeZ.v);
			}

			Vector3 dirMaxGoal1 = (goalPoint1 - ballPos).normalized;
			Vector3 dirMaxGoal2 = (goalPoint2 - ballPos).normalized;

			// x distance from ball to goal line, measured against 55 m: a ball 27.5 m out gives
			// passRate 0.5 and offsetX (18 x 0.5 + 2) m = 11 m, so the 6 m defender band lies 8 to
			// 14 m from the goal line.
			float maxPassLength = 0.0f;
			if(playerTeam[0].bAttackDirectionIsLeft) {
				maxPassLength = ballPos.x - goalpost.x;
			} else {
				maxPassLength = goalpost.x - ballPos.x;
			}

			float passRate = maxPassLength / (55.0f * Ball.oneMeter.v);

			float offsetX = (18.0f * passRate + 2.0f) * Ball.oneMeter.v;
			float left_Dx = 0.0f;
			float left_DDx = 0.0f;
			if(playerTeam[0].bAttackDirectionIsLeft) {
				left_DDx = -ball.fieldHalfSizeX.v + offsetX + 3.0f * Ball.oneMeter.v;
				left_Dx = left_DDx - 6.0f * Ball.oneMeter.v;
			} else {
				left_Dx = ball.fieldHalfSizeX.v - offsetX - 3.0f * Ball.oneMeter.v;
				left_DDx = left_Dx + 6.0f * Ball.oneMeter.v;
			}

			float left_Dz = 9.0f * Ball.oneMeter.v;
			float left_DDz = 9.0f * Ball.oneMeter.v;
			// Each non-wall defender gets a random spot in that band on the same side of centre as
			// its base, within 9 m in z. If the spot falls between the ball-to-post lines, both
			// cross-product tests are positive and it moves 5 m further out in z.
			for (int i = 0; i < moveExceptWallList.Count; ++i) {
				if(moveExceptWallList[i].myPositionType == Player.PositionType.DEFENSE) {
					Vector3 finalPos = Vector3.zero;
					if(defenseBasePosArr[moveExceptWallList[i].nMyIndex].z > 0.0f) {
						float x = UnityEngine.Random.Range(left_Dx, left_DDx);
						float z = UnityEngine.Random.Range(0.0f, left_DDz);
						finalPos = new Vector3(x, 0.0f, z);
					} else {
						float x = UnityEngine.Random.Range(left_Dx, left_DDx);
						float z = UnityEngine.Random.Range(-left_Dz, 0.0f);
						finalPos = new Vector3(x, 0.0f, z);
					}
					bool recalcFinalPos = false;
					Vector3 dirBallToFinalPos = (finalPos - ballPos).normalized;
					if(playerTeam[0].bAttackDirectionIsLeft) {
						Vector3 normal1 = Vector3.Cross(dirMaxGoal1, Vector3.up);
						if(Vector3.Dot(dirBallToFinalPos, normal1) > 0.0f) {
							normal1 = Vector3.Cross(Vector3.up, dirMaxGoal2);
							if(Vector3.Dot(dirBallToFinalPos, normal1) > 0.0f) {
								recalcFinalPos = true;
							}
						}
					} else {
						Vector3 normal1 = Vector3.Cross(Vector3.up, dirMaxGoal1);
						if(Vector3.Dot(dirBallToFinalPos, normal1) > 0.0f) {
							normal1 = Vector3.Cross(dirMaxGoal2, Vector3.up);
							if(Vector3.Dot(dirBallToFinalPos, normal1) > 0.0f) {
								recalcFinalPos = true;
							}
						}
					}
					if(recalcFinalPos) {
						if(finalPos.z > 0.0f) {
							finalPos.z = finalPos.z + (5.0f * Ball.oneMeter.v);
						} else {
							finalPos.z = finalPos.z - (5.0f * Ball.oneMeter.v);
						}
					}
					moveExceptWallList[i].Set_DestXZ(finalPos);
				}
			}
			
			// Non-wall attackers of the defending team go straight to their defensive base.
			for (int i = 0; i < moveExceptWallList.Count; ++i) {
				if(moveExceptWallList [i].myPositionType == Player.PositionType.ATTACK) {
					moveExceptWallList[i].Set_DestXZ(defenseBasePosArr[moveExceptWallList[i].nMyIndex]);
				}
			}
			
			// Midfield band: from the goal-area edge up to 25 m beyond it, but not past the ball,
			// and 25 m either side of centre in z.
			float left_M = 0.0f;
			float left_MM = 0.0f;
			float left_Mz = -25.0f * Ball.oneMeter.v;
			float left_MMz = 25.0f * Ball.oneMeter.v;
			if(playerTeam[0].bAttackDirectionIsLeft) {
				left_M = ball.leftGoalArea.x + ball.leftGoalArea.width;
				left_MM = Mathf.Min(ballPos.x, left_M + (25.0f * Ball.oneMeter.v));
			} else {
				left_MM = ball.rightGoalArea.x;
				left_M = Mathf.Max(ballPos.x, left_MM - (25.0f * Ball.oneMeter.v));
			}
			// Non-wall midfielders use the same placement and shadow rule as the defenders, inside
			// the midfield band.
			for (int i = 0; i < moveExceptWallList.Count; ++i) {
				if (moveExceptWallList[i].myPositionType == Player.PositionType.MIDDLE) {
					Vector3 finalPos = Vector3.zero;
					if(defenseBasePosArr[moveExceptWallList[i].nMyIndex].z > 0.0f) {
						float x = UnityEngine.Random.Range(left_M, left_MM);
						float z = UnityEngine.Random.Range(0.0f, left_MMz);
						finalPos = new Vector3(x, 0.0f, z);
					} else {
						float x = UnityEngine.Random.Range(left_M, left_MM);
						float z = UnityEngine.Random.Range(left_Mz, 0.0f);
						finalPos = new Vector3(x, 0.0f, z);
					}
					bool recalcFinalPos = false;
					Vector3 dirBallToFinalPos = (finalPos - ballPos).normalized;
					if(playerTeam[0].bAttackDirectionIsLeft) {
						Vector3 normal1 = Vector3.Cross(dirMaxGoal1, Vector3.up);
						if(Vector3.Dot(dirBallToFinalPos, normal1) > 0.0f) {
							normal1 = Vector3.Cross(Vector3.up, dirMaxGoal2);
							if(Vector3.Dot(dirBallToFinalPos, normal1) > 0.0f) {
								recalcFinalPos = true;
							}
						}
					} else {
						Vector3 normal1 = Vector3.Cross(Vector3.up, dirMaxGoal1);
						if(Vector3.Dot(dirBallToFinalPos, normal1) > 0.0f) {
							normal1 = Vector3.Cross(dirMaxGoal2, Vector3.up);
							if(Vector3.Dot(dirBallToFinalPos, normal1) > 0.0f) {
								recalcFinalPos = true;
							}
						}
					}
					if(recalcFinalPos) {
						if(finalPos.z > 0.0f) {
							finalPos.z = finalPos.z + (5.0f * Ball.oneMeter.v);
						} else {
							finalPos.z = finalPos.z - (5.0f * Ball.oneMeter.v);
						}
					}
					moveExceptWallList[i].Set_DestXZ(finalPos);
				}
			}

			Vector3 intersectLinePos = Vector3.zero;
			Vector3 intersectLinePos2 = Vector3.zero;
			// The wall line crosses the ball-to-goal line one third of the way to goal plus 0 to 5
			// m.
			Vector3 linePoint = ballPos + (goalDir.normalized * (goalDir.magnitude * 0.333f + UnityEngine.Random.Range(0.0f, 5.0f) * Ball.oneMeter.v));
			// wallDir is perpendicular to the shot line and signed to point toward z = 0, away
			// from the touchline on the ball's side.
			Vector3 tempCrossDir = Vector3.Cross(goalDir.normalized, new Vector3(0.0f, 1.0f, 0.0f));
			Vector3 wallDir;
			if(ballPos.z > 0.0f) {
				if(tempCrossDir.z > 0.0f) wallDir = tempCrossDir * -1.0f;
				else wallDir = tempCrossDir;
			} else {
				if(tempCrossDir.z > 0.0f) wallDir = tempCrossDir;
				else wallDir = tempCrossDir * -1.0f;
			}

			// The wall line is intersected with the ball's lines to the near post
			// (intersectLinePos) and the far post (intersectLinePos2); the points come back
			// through ref.
			if(ballPos.z > 0.0f) {
				Ball.IsIntersectLineToLine(ballPos, ballPos + (dirMaxGoal1 * 1000.0f), linePoint - (wallDir * 1000.0f), linePoint + (wallDir * 1000.0f), ref intersectLinePos);
				Ball.IsIntersectLineToLine(ballPos, ballPos + (dirMaxGoal2 * 1000.0f), linePoint - (wallDir * 1000.0f), linePoint + (wallDir * 1000.0f), ref intersectLinePos2);
			} else {
				Ball.IsIntersectLineToLine(ballPos, ballPos + (dirMaxGoal2 * 1000.0f), linePoint - (wallDir * 1000.0f), linePoint + (wallDir * 1000.0f), ref intersectLinePos);
				Ball.IsIntersectLineToLine(ballPos, ballPos + (dirMaxGoal1 * 1000.0f), linePoint - (wallDir * 1000.0f), linePoint + (wallDir * 1000.0f), ref intersectLinePos2);
			}

			freekickWallPos1 = intersectLinePos - (wallDir * 1000.0f);
			freekickWallPos2 = intersectLinePos + (wallDir * 1000.0f);

			// 벽 플레이어 배치
			Vector3 wallTop = intersectLinePos + (-wallDir * 1.0f * Ball.oneMeter.v);
			for (int i = 0; i < wallPlayerArr.Length; ++i) {
				if(wallPlayerArr[i].myPositionType == Player.PositionType.MIDDLE) {
					wallPlayerArr[i].bWallPlayer = true;
					wallPlayerArr[i].Set_DestXZ(wallTop);
					wallTop = wallTop + (wallDir * UnityEngine.Random.Range(1.0f, 2.0f) * Ball.oneMeter.v);
				}
			}
			wallTop = intersectLinePos2 + (wallDir * 1.0f * Ball.oneMeter.v);
			for (int i = 0; i < wallPlayerArr.Length; ++i) {
				if(wallPlayerArr[i].myPositionType == Player.PositionType.ATTACK || wallPlayerArr[i].myPositionType == Player.PositionType.DEFENSE) {
					wallPlayerArr[i].bWallPlayer = true;
					wallPlayerArr[i].Set_DestXZ(wallTop);
					wallTop = wallTop + ((-wallDir) * UnityEngine.Random.Range(1.0f, 2.0f) * Ball.oneMeter.v);
				}
			}

			// Within 30 m of the goal line the kicking side's strongest shooter takes the kick,
			// goalkeeper included; farther out it is the outfield player whose attacking move area
			// is centred nearest the ball.
			Player shooter = null;
			if(playerTeam[0].bAttackDirectionIsLeft && ball.foulPosition.x < -ball.fieldHalfSizeX.v + (30.0f * Ball.oneMeter.v)
				|| !playerTeam[0].bAttackDirectionIsLeft && ball.foulPosition.x > ball.fieldHalfSizeX.v - (30.0f * Ball.oneMeter.v)) {
				float value = 0.0f;
				for (int i = 0; i < 11; ++i) {
					if(playerTeam[i].playerInfo.shoot_power > value) {
						value = playerTeam[i].playerInfo.shoot_power;
						shooter = playerTeam[i];
					}
				}
			} else {
				float minDistOut = float.MaxValue;
				for (int i = 0; i < 11; ++i) {
					if(playerTeam[i].myPositionType == Player.PositionType.GOALKEEPER) continue;
					float left = 0.0f;
					float top = 0.0f;
					float right = 0.0f;
					float bottom = 0.0f;
					playerTeam[i].GetRealAttackTeamMoveRect(false, ref left, ref right, ref top, ref bottom);
					Vector3 mediumPos = new Vector3(left + ((right - left) * 0.5f), 0.0f, top + ((bottom - top) * 0.5f));
					float dist = Vector3.Distance(mediumPos, ballPos);
					if(dist < minDistOut) {
						minDistOut = dist;
						shooter = playerTeam[i];
					}
				}
			}
			// The taker is flagged as free kicker and given the ball at the foul spot.
			shooter.Set_DestXZ(ball.foulPosition);
			ball.SetOwner(shooter, 1);
			shooter.bFreeKicker = true;
			
			int nAttackCount = 0;
			// The number of forward runners shrinks with distance: 10 minus 0.15 per meter, so 20
			// m gives 7 and 70 m gives 0.
			nAttackCount = Mathf.Max(0, 10 - (int)(goalLen / Ball.oneMeter.v * 0.15f));
			Vector3[] attackBasePosArr = new Vector3[11];
			list.Clear();
			// Kicking players are ranked by how far their attacking arrangement spot is from the
			// ball, goalkeepers last.
			for (int i = 0; i < 11; ++i) {
				if(playerTeam[i].myPositionType == Player.PositionType.GOALKEEPER) {
					list.Add(new KeyValuePair<float, Player>(float.MaxValue, playerTeam[i]));
					attackBasePosArr[i] = Vector3.zero;
					continue;
				}
				bool bCrossZone = false;
				if(playerTeam[i].myPositionType == Player.PositionType.ATTACK) {
					bCrossZone = playerTeam[i].IsInCrossZone(false);
				}
				Vector3 attackArrangementPos = playerTeam[i].Attacker_MovementWithoutBall(bCrossZone, true);
				list.Add(new KeyValuePair<float, Player>(Vector3.Distance(attackArrangementPos, ballPos), playerTeam[i]));
				attackBasePosArr[i] = attackArrangementPos;
			}
			list.Sort(SortPlayerCompare);
			
			Player[] moveAttackPlayerArr = new Player[nAttackCount];
			
			// Forward runners are chosen nearest-first among attackers, then midfielders, then
			// defenders, skipping the taker.
			count = 0;
			if (count < nAttackCount) {
				for (int i = 0; i < list.Count; ++i) {
					if(list[i].Value == shooter) continue;

					if (list[i].Value.myPositionType == Player.PositionType.ATTACK) {
						moveAttackPlayerArr[count++] = list[i].Value;
					}
					if (count >= nAttackCount) break;
				}
			}
			if (count < nAttackCount) {
				for (int i = 0; i < list.Count; ++i) {
					if(list[i].Value == shooter) continue;

					if (list[i].Value.myPositionType == Player.PositionType.MIDDLE) {
						moveAttackPlayerArr[count++] = list[i].Value;
					}
					if (count >= nAttackCount) break;
				}
			}
			if (count < nAttackCount) {
				for (int i = 0; i < list.Count; ++i) {
					if(list[i].Value == shooter) continue;

					if (list[i].Value.myPositionType == Player.PositionType.DEFENSE) {
						moveAttackPlayerArr[count++] = list[i].Value;
					}
					if (count >= nAttackCount) break;
				}
			}
			
			// Target box: the attacked penalty area, starting 2 m from the goal line.
			float left_ = 0.0f;
			float left__ = 0.0f;
			float left_z = 0.0f;
			float left__z = 0.0f;
			if(playerTeam[0].bAttackDirectionIsLeft) {
				left_ = -ball.fieldHalfSizeX.v + (2.0f * Ball.oneMeter.v);
				left__ = ball.leftPenaltyArea.x + ball.leftPenaltyArea.width;
				left_z = ball.leftPenaltyArea.y;
				left__z = ball.leftPenaltyArea.y + ball.leftPenaltyArea.height;
			} else {
				left__ = ball.fieldHalfSizeX.v - (2.0f * Ball.oneMeter.v);
				left_ = ball.rightPenaltyArea.x;
				left_z = ball.rightPenaltyArea.y;
				left__z = ball.rightPenaltyArea.y + ball.rightPenaltyArea.height;
			}
			// Attackers land in that box and midfielders in the midfield band, each on its base
			// side in z; defenders stand within 2 m of a random wall player, or at their base when
			// there is no wall.
			for (int i = 0; i < moveAttackPlayerArr.Length; ++i) {
				if(moveAttackPlayerArr[i].myPositionType == Player.PositionType.ATTACK) {
					if(attackBasePosArr[moveAttackPlayerArr[i].nMyIndex].z > 0.0f) {
						float x = UnityEngine.Random.Range(left_, left__);
						float z = UnityEngine.Random.Range(0.0f, left__z);
						moveAttackPlayerArr[i].Set_DestXZ(new Vector3(x, 0.0f, z));
					} else {
						float x = UnityEngine.Random.Range(left_, left__);
						float z = UnityEngine.Random.Range(left_z, 0.0f);
						moveAttackPlayerArr[i].Set_DestXZ(new Vector3(x, 0.0f, z));
					}
				} else	if(moveAttackPlayerArr[i].myPositionType == Player.PositionType.MIDDLE) {
					if(attackBasePosArr[moveAttackPlayerArr[i].nMyIndex].z > 0.0f) {
						float x = UnityEngine.Random.Range(left_M, left_MM);
						float z = UnityEngine.Random.Range(0.0f, left_MMz);
						moveAttackPlayerArr[i].Set_DestXZ(new Vector3(x, 0.0f, z));
					} else {
						float x = UnityEngine.Random.Range(left_M, left_MM);
						float z = UnityEngine.Random.Range(left_Mz, 0.0f);
						moveAttackPlayerArr[i].Set_DestXZ(new Vector3(x, 0.0f, z));
					}
				} else if(moveAttackPlayerArr[i].myPositionType == Player.PositionType.DEFENSE) {
					if(wallPlayerArr.Length > 0) {
						int wallIndex = UnityEngine.Random.Range(0, wallPlayerArr.Length);
						if(playerTeam[0].bAttackDirectionIsLeft) {
							Vector3 offset = Quaternion.Euler(0.0f, UnityEngine.Random.Range(0.0f, 180.0f), 0.0f) * new Vector3(0.0f, 0.0f, -UnityEngine.Random.Range(0.0f, 2.0f) * Ball.oneMeter.v);
							moveAttackPlayerArr[i].Set_DestXZ(wallPlayerArr[wallIndex].moveDestXZ + offset);
						} else {
							Vector3 offset = Quaternion.Euler(0.0f, UnityEngine.Random.Range(0.0f, 180.0f), 0.0f) * new Vector3(0.0f, 0.0f, UnityEngine.Random.Range(0.0f, 2.0f) * Ball.oneMeter.v);
							moveAttackPlayerArr[i].Set_DestXZ(wallPlayerArr[wallIndex].moveDestXZ + offset);
						}
					} else {
						moveAttackPlayerArr[i].Set_DestXZ(attackBasePosArr[moveAttackPlayerArr[i].nMyIndex]);
					}
				}
			}

			// Every other outfield player of the kicking side goes to its attacking base.
			for (int i = 0; i < 11; ++i) {
				if(playerTeam[i] == shooter) continue;
				if(playerTeam[i].myPositionType == Player.PositionType.GOALKEEPER) continue;

				bool bNext = false;
				for (int j = 0; j < moveAttackPlayerArr.Length; ++j) {
					if(moveAttackPlayerArr[j] == playerTeam[i]) {
						bNext = true;
						break;
					}
				}
				if(bNext == false) {
					playerTeam[i].Set_DestXZ(attackBasePosArr[i]);
				}
			}

			// Destinations were only targets until here; this moves all 22 onto them at once.
			for (int i = 0; i < 11; ++i) {
				playerTeam[i].gameObject.transform.localPosition = playerTeam[i].moveDestXZ;
				enemyTeam[i].gameObject.transform.localPosition = enemyTeam[i].moveDestXZ;
			}
			
			// Offside restarts skip the free-kick declarations and the announcer line but keep the
			// whistle.
			if(showRefree) {
				if(!bOffSide) {
					EventManager.Instance.Referee(ball.fouler, ball.owner, EventManager.Type2.DECLARE_FREEKICK);
					EventManager.Instance.Referee(ball.fouler, ball.owner, EventManager.Type2.ENEMY_DECLARE_FREEKICK);
				}

				if(GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
					GameManager.Instance.m_MiniMapPlay.bRefereeTime = true;

				SoundManager.Instance.PlaySound(1053, 0, 1f, false);
				if(!bOffSide) {
					// Multiplayer queues the line for either team; single-player plays it only
					// when our side takes the kick, choosing the clip by the announcer option.
					if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
						MultiGameManager.Instance.AddPlayTeamMentSound (2093, 3093,0.2f, ball.owner.bMyTeam);
					} else {
						if (ball.owner.bMyTeam) {
							SoundManager.Instance.PlaySound (GameManager.Instance.gameOption.gameAnnounce == 0 ? 2093 : 3093, 0.2f, 1f, false);
						} 
					}
				}
			}
			
		} else { // 골 킥일 경우 --------------
			// 골 킥은 심판 호각을 사용하지 않으므로 SetAct(...)가 아닌 SetActionInfo(...)로 함.
			for (int i = 0; i < 11; ++i) {
				// Goal kick: each side stands at its formation move spot, and index 0 of the
				// kicking side takes the kick from where the ball was placed.
				playerTeam[i].Set_DestXZ(new Vector3(playerTeam[i].GetFormationMoveAttackX(), 0, playerTeam[i].GetFormationMoveAttackZ()));
				enemyTeam[i].Set_DestXZ(new Vector3(enemyTeam[i].GetFormationMoveDefenseX(), 0, enemyTeam[i].GetFormationMoveDefenseZ()));
			}
			playerTeam[0].Set_DestXZ(ball.transform.localPosition);
			ball.SetOwner(playerTeam[0], 1);
			playerTeam[0].bFreeKicker = true;
			if(showRefree) {
				EventManager.Instance.StartGoalKickEvent(ball.owner.bMyTeam, ball);
			}
		}
		
		// All 22 enter FREE_KICK before the wall players get their own motions.
		SetPlayerState(Player.ACT_FSM.FREE_KICK, set_time, playerTeam[0].bMyTeam);

		for (int i = 0; i < 11; ++i) {
			Player wallPlayer = enemyTeam[i];
			if(wallPlayer.bWallPlayer) {
				Player.ACT_FSM actFsm = Player.ACT_FSM.WALL_PLAYER_1;

				int indexMotion = UnityEngine.Random.Range(0, 3);
				if(indexMotion == 0) actFsm = Player.ACT_FSM.WALL_PLAYER_1;
				else if(indexMotion == 1) actFsm = Player.ACT_FSM.WALL_PLAYER_2;
				else if(indexMotion == 2) actFsm = Player.ACT_FSM.WALL_PLAYER_3;
				
				// Wall players get one of three wall motions at random, with 5 as the time
				// argument.
				wallPlayer.SetActionInfo(0, 0, 5.0f, true, actFsm, Vector3.zero, wallPlayer.transform.localPosition, false);
			}
		}

		ball.arriveToOwner = true;
	}
	
	/// <summary>
	/// Sets up a penalty: moves both teams into lines by role, clears the circle around the spot,
	/// then picks the taker at random from the three best shooters of the side that did not foul.
	/// </summary>
	public void PenaltyKick(float set_time, bool bMyTeamFoul) {
		if(IsWaitFoulPlayer())	return;
		ClearSpecialMode();
		Vector3 penaltyKickPos = new Vector3();
		
		// Same reset as the other restarts: taker flags, actions, half stamina and stamina
		// penalties.
		for (int i = 0; i < 11; ++i) {
			player[i].bPenaltyKicker = enemy[i].bPenaltyKicker = false;
			player[i].ClearActionInfo();
			enemy[i].ClearActionInfo();
			
			player[i].calc_stamina(player[i].playerInfo.stamina_max * 0.5f);
			enemy[i].calc_stamina(enemy[i].playerInfo.stamina_max * 0.5f);
			player[i].playerInfo.UpdateStaminaPenalty(false, 0.0f);
			enemy[i].playerInfo.UpdateStaminaPenalty(false, 0.0f);
		}
		
		// Teams are placed by whether they are in attack: strikers and midfielders of the
		// attacking side on the penalty-area line at their formation z, its defenders at random x
		// within 10 units of centre, and the defending side mirrored. Goalkeepers keep formation x
		// at z = 0. When the teams attack opposite ends, every branch writes the same spot; the
		// last write is used.
		for (int j = 0; j < 2; ++j) {
			Player[] players = null;
			if (j == 0) {
				players = player;
			} else { // j == 1
				players = enemy;
			}
			
			for (int i = 0; i < 11; ++i) {
				Vector3 dest;
				float gk_x;
				// GOALKEEPER 위치 예외처리
				if (players[i].bAttacking) {
					dest = new Vector3(players[i].GetFormationMoveAttackX(), 0.0f, players[i].GetFormationMoveAttackZ());
					if (players[i].bAttackDirectionIsLeft) {	// Left
						gk_x = ball.leftPenaltyArea.x + ball.leftPenaltyArea.width;
						penaltyKickPos = new Vector3(-ball.fieldHalfSizeX.v + ball.penaltyKickPoint, 0.0f, 0.0f);
					} else {
						gk_x = ball.rightPenaltyArea.x;
						penaltyKickPos = new Vector3(ball.fieldHalfSizeX.v - ball.penaltyKickPoint, 0.0f, 0.0f);
					}
					switch (players[i].myPositionType) {
					case Player.PositionType.ATTACK: players[i].Set_LocalPosition(new Vector3(gk_x, 0.0f, dest.z)); break;
					case Player.PositionType.DEFENSE: players[i].Set_LocalPosition(new Vector3(UnityEngine.Random.Range(-10.0f, 10.0f), 0.0f, dest.z)); break;
					case Player.PositionType.MIDDLE: players[i].Set_LocalPosition(new Vector3(gk_x, 0.0f, dest.z)); break;
					case Player.PositionType.GOALKEEPER: players[i].Set_LocalPosition(new Vector3(dest.x, 0.0f, 0.0f)); break;
					}
				} else {
					dest = new Vector3(players[i].GetFormationMoveDefenseX(), 0.0f, players[i].GetFormationMoveDefenseZ());
					if (players[i].bAttackDirectionIsLeft) {	// Left
						gk_x = ball.rightPenaltyArea.x;
						penaltyKickPos = new Vector3(ball.fieldHalfSizeX.v - ball.penaltyKickPoint, 0.0f, 0.0f);
					} else {
						gk_x = ball.leftPenaltyArea.x + ball.leftPenaltyArea.width;
						penaltyKickPos = new Vector3(-ball.fieldHalfSizeX.v + ball.penaltyKickPoint, 0.0f, 0.0f);
					}
					switch (players[i].myPositionType) {
					case Player.PositionType.ATTACK: players[i].Set_LocalPosition(new Vector3(UnityEngine.Random.Range(-10.0f, 10.0f), 0.0f, dest.z)); break;
					case Player.PositionType.DEFENSE: players[i].Set_LocalPosition(new Vector3(gk_x, 0.0f, dest.z)); break;
					case Player.PositionType.MIDDLE: players[i].Set_LocalPosition(new Vector3(gk_x, 0.0f, dest.z)); break;
					case Player.PositionType.GOALKEEPER: players[i].Set_LocalPosition(new Vector3(dest.x, 0.0f, 0.0f)); break;
					}
				}
			}
		}
		ball.transform.localPosition = new Vector3(penaltyKickPos.x, penaltyKickPos.y, penaltyKickPos.z);
		// Players other than index 0 who stand inside ball.CircleRadius of the spot are pushed out
		// along their direction to its edge.
		for (int i = 1; i < 11; ++i) {
			Vector3 vec;
			float len;
			vec = player[i].transform.localPosition - ball.transform.localPosition;
			len = vec.magnitude;
			vec.Normalize();
			if (len < ball.CircleRadius) {
				player[i].Set_LocalPosition(ball.transform.localPosition + vec * ball.CircleRadius);
			}
			vec = enemy[i].transform.localPosition - ball.transform.localPosition;
			len = vec.magnitude;
			vec.Normalize();
			if (len < ball.CircleRadius) {
				enemy[i].Set_LocalPosition(ball.transform.localPosition + vec * ball.CircleRadius);
			}
		}
		Player[] players5 = null;
		if (!bMyTeamFoul) { players5 = player; }
		else { players5 = enemy; }

		// Top-three shoot power, with +10 for two exercisetime values: powers 80, 75, 72 and 70
		// keep 80, 75 and 72, and one of those three is chosen with equal chance.
		Player[] bestPlayerArr = new Player[3];
		float[] shootArr = new float[3] { float.MinValue, float.MinValue, float.MinValue };
		for (int i = 0; i < 11; ++i) {
			float shootPower = players5[i].playerInfo.shoot_power;
			//< 특성 
			if( players5[i].myPotentialTable != null )
			{
				if( players5[i].myPotentialTable.exercisetime == 10 || players5[i].myPotentialTable.exercisetime == 13 )
				{
					shootPower += 10.0f;
				}
			}

			if (shootPower > shootArr[0]) {
				shootArr[2] = shootArr[1];
				shootArr[1] = shootArr[0];
				bestPlayerArr[2] = bestPlayerArr[1];
				bestPlayerArr[1] = bestPlayerArr[0];
				shootArr[0] = shootPower;
				bestPlayerArr[0] = players5[i];
			} else if (shootPower > shootArr[1]) {
				shootArr[2] = shootArr[1];
				bestPlayerArr[2] = bestPlayerArr[1];
				shootArr[1] = shootPower;
				bestPlayerArr[1] = players5[i];
			} else if (shootPower > shootArr[2]) {
				shootArr[2] = shootPower;
				bestPlayerArr[2] = players5[i];
			}
		}
		Player player10 = bestPlayerArr[UnityEngine.Random.Range(0, 3)];
		player10.Set_LocalPosition(ball.transform.localPosition);
		ball.SetOwner(player10, 1);
		player10.bPenaltyKicker = true;
		player10.replayActFSM = Player.ACT_FSM.PENALTY_KICK;
		// The taker's side is the side that did not foul, so !bMyTeamFoul is passed as the my-team
		// flag.
		SetPlayerState(Player.ACT_FSM.PENALTY_KICK, set_time, !bMyTeamFoul);
		ball.arriveToOwner = true;
		
		if(GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
			GameManager.Instance.m_MiniMapPlay.bRefereeTime = true;

		SoundManager.Instance.PlaySound(1053, 0, 1f, false);		
		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
			MultiGameManager.Instance.AddPlayTeamMentSound (2102, 3102,0.2f, ball.owner.bMyTeam);
		} else {
			if (ball.owner.bMyTeam) {
				SoundManager.Instance.PlaySound (GameManager.Instance.gameOption.gameAnnounce == 0 ? 2102 : 3102, 0.2f, 1f, false);
			} 
		}
	}

	/// <summary>
	/// Attackers of the kicking side spread around the box and outfield players are pulled toward
	/// goal by role; the taker is index 7 of the kicking side at the corner on the ball's
	/// touchline.
	/// </summary>
	public void CornerKick(float set_time, bool bMyTeamFoul, bool showRefree = true) {	// bool bMyTeamFoul : playerTeam이 파울(상대방 팀이 코너킥)
		if(IsWaitFoulPlayer())	return;
		ClearSpecialMode();
		Player[] playerTeam = null;
		Player[] enemyTeam = null;
		if (bMyTeamFoul) {
			playerTeam = enemy;
			enemyTeam = player;
		} else {
			playerTeam = player;
			enemyTeam = enemy;
		}
		for (int i = 0; i < 11; ++i) {
			playerTeam[i].bCornerKicker = enemyTeam[i].bCornerKicker = false;
			// Attackers get a random x between goal-area width and penalty-area width from the
			// goal line, and a random z within their attack boundary plus its extension.
			if (playerTeam[i].myPositionType == Player.PositionType.ATTACK) {
				float left = 0.0f, left_ = 0.0f, left__ = 0.0f, left_z = 0.0f;
				if (playerTeam[i].bAttackDirectionIsLeft) {
					left = -ball.fieldHalfSizeX.v + ball.leftGoalArea.width;
					left_ = -ball.fieldHalfSizeX.v + ball.leftPenaltyArea.width;
				} else {
					left = ball.fieldHalfSizeX.v - ball.rightPenaltyArea.width;
					left_ = ball.fieldHalfSizeX.v - ball.rightGoalArea.width;
				}
				left_z = playerTeam[i].GetFormationMoveAttackZ() - (playerTeam[i].formation.move_attack_boundary_z + playerTeam[i].playerInfo.boundary_extension_z);
				left__ = playerTeam[i].GetFormationMoveAttackZ() + (playerTeam[i].formation.move_attack_boundary_z + playerTeam[i].playerInfo.boundary_extension_z);
				playerTeam[i].Set_LocalPosition(new Vector3(UnityEngine.Random.Range(left, left_), 0.0f, UnityEngine.Random.Range(left_z, left__)));
			} else {
				playerTeam[i].Set_LocalPosition(new Vector3(playerTeam[i].GetFormationMoveAttackX(), 0.0f, playerTeam[i].GetFormationMoveAttackZ()));
			}
			
			enemyTeam[i].Set_LocalPosition(new Vector3(enemyTeam[i].GetFormationMoveDefenseX(), 0.0f, enemyTeam[i].GetFormationMoveDefenseZ()));
			player[i].ClearActionInfo();
			enemy[i].ClearActionInfo();
			
			player[i].calc_stamina(player[i].playerInfo.stamina_max * 0.5f);
			enemy[i].calc_stamina(enemy[i].playerInfo.stamina_max * 0.5f);
		}
		
		// Stores the attacked goal in the goalpost field for the pulls below.
		if (playerTeam[0].bAttackDirectionIsLeft) {
			goalpost = ball.goalPost[0];
		} else {
			goalpost = ball.goalPost[1];
		}

		// Each outfield player of the kicking side moves a fraction of its distance to goal:
		// defenders 0 to 60%, midfielders 40 to 60%, attackers none, and any other type 50%.
		for (int i = 0; i < 11; ++i) {
			if (playerTeam [i].myPositionType == Player.PositionType.GOALKEEPER) {
				continue;
			}
			float half = 0.0f;
			if (playerTeam[i].myPositionType == Player.PositionType.DEFENSE) {
				half = UnityEngine.Random.Range(0.0f, 0.6f);
			} else if (playerTeam[i].myPositionType == Player.PositionType.MIDDLE) {
				half = UnityEngine.Random.Range(0.4f, 0.6f);
			} else if (playerTeam[i].myPositionType == Player.PositionType.ATTACK) {
				half = 0.0f;
			} else {
				half = 0.5f;
			}
			
			Vector3 dir = goalpost - playerTeam[i].transform.localPosition;
			float len = dir.magnitude;
			dir.Normalize();
			playerTeam[i].Set_LocalPosition (playerTeam[i].transform.localPosition + dir * len * half);
		}
		
		// Defending players other than WF and CF move toward goal too: defenders 0 to 90%,
		// midfielders 10 to 80%, attackers 0 to 50%.
		for (int i = 0; i < 11; ++i) {
			if (enemyTeam[i].playerInfo.position == "WF") {
				continue;
			} else if (enemyTeam[i].playerInfo.position == "CF") {
				continue;
			}
			
			float half = 0.0f;
			if (enemyTeam[i].myPositionType == Player.PositionType.DEFENSE) {
				half = UnityEngine.Random.Range(0.0f, 0.9f);
			} else if (enemyTeam[i].myPositionType == Player.PositionType.MIDDLE) {
				half = UnityEngine.Random.Range(0.1f, 0.8f);
			} else if (enemyTeam[i].myPositionType == Player.PositionType.ATTACK) {
				half = UnityEngine.Random.Range(0.0f, 0.5f);
			} else {
				half = 0.5f;
			}
			
			Vector3 dir = goalpost - enemyTeam[i].transform.localPosition;
			float len = dir.magnitude;
			dir.Normalize();
			enemyTeam[i].Set_LocalPosition(enemyTeam[i].transform.localPosition + dir * len * half);
		}
		
		// The corner is at the goal line's x on the ball's touchline: a ball z of -3 puts it at
		// -fieldHalfSizeZ.
		if (ball.transform.localPosition.z >= 0) {
			Vector3 pos = new Vector3(goalpost.x,  0.0f, ball.fieldHalfSizeZ.v);
			playerTeam [7].Set_LocalPosition (pos);
			ball.transform.localPosition = pos;
		} else {
			Vector3 pos = new Vector3(goalpost.x, 0.0f, -ball.fieldHalfSizeZ.v);
			playerTeam [7].Set_LocalPosition (pos);
			ball.transform.localPosition = pos;
		}
		ball.SetOwner(playerTeam[7], 1);
		playerTeam [7].bCornerKicker = true;
		
		if(showRefree) {

			EventManager.Instance.StartCornerKickEvent(bMyTeamFoul, ball);
		}
		
		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
			MultiGameManager.Instance.AddPlayTeamMentSound (2111, 3111,0.2f, ball.owner.bMyTeam);
		} else {
			if (ball.owner.bMyTeam) {
				SoundManager.Instance.PlaySound (GameManager.Instance.gameOption.gameAnnounce == 0 ? 2111 : 3111, 0.2f, 1f, false);
			} 
		}
		
		SetPlayerState(Player.ACT_FSM.CORNER_KICK, set_time, playerTeam[0].bMyTeam);
		ball.arriveToOwner = true;

	}
	
	// 상대팀이 아웃된 공을 받음. 땅에 공을 놓고 attack 하는 함수
	public void ThrowIn2(float set_time, bool bMyTeamTouched, bool showRefree = true) {
		// bMyTeamTouched : 우리팀이 접촉함
		if(IsWaitFoulPlayer())	return;
		ClearSpecialMode();
		for (int i = 0; i < 11; ++i) {
			player[i].bThrower = enemy[i].bThrower = false;
			player[i].ClearActionInfo();
			enemy[i].ClearActionInfo();
			
			player[i].calc_stamina(player[i].playerInfo.stamina_max * 0.5f);
			enemy[i].calc_stamina(enemy[i].playerInfo.stamina_max * 0.5f);
		}
		
		// The ball restarts where it crossed the line.
		ball.transform.localPosition = ball.intersectPointByLineOut;

		Player[] playerTeam = null;
		Player[] enemyTeam = null;
		if (bMyTeamTouched) {
			playerTeam = enemy;
			enemyTeam = player;
		} else {
			playerTeam = player;
			enemyTeam = enemy;
		}
		
		// Index 0 of each team is skipped, so it is neither moved here nor chosen as thrower.
		int indexMin = 0;
		float minDist = 9999.0f;
		for (int i = 1; i < 11; ++i) {
			float dist = 0.0f;
			// Defenders keep their attack x unless they are behind the ball; then they go a third
			// of the way from the ball to the field end, e.g. ball x 30 and half size 90 give 30 +
			// 60 / 3 = 50.
			if (playerTeam[i].myPositionType == Player.PositionType.DEFENSE) {
				dist = playerTeam[i].GetFormationMoveAttackX();
				if (playerTeam[i].bAttackDirectionIsLeft) {
					if (playerTeam[i].GetFormationMoveAttackX() < ball.transform.localPosition.x) {
						dist = ball.transform.localPosition.x + (ball.fieldHalfSizeX.v - ball.transform.localPosition.x) / 3.0f;
					}
				} else {
					if (playerTeam[i].GetFormationMoveAttackX() > ball.transform.localPosition.x) {
						dist = ball.transform.localPosition.x - (ball.fieldHalfSizeX.v + ball.transform.localPosition.x) / 3.0f;
					}
				}
				playerTeam [i].Set_NewXZ(new Vector3 (dist, 0, playerTeam [i].GetFormationMoveAttackZ ()));
			} else if (playerTeam[i].myPositionType == Player.PositionType.MIDDLE) {
				if (playerTeam[i].GetFormationMoveAttackX() < ball.transform.localPosition.x) {
					dist = ball.transform.localPosition.x - (ball.transform.localPosition.x - playerTeam[i].GetFormationMoveAttackX()) * 1.0f / 3.0f;
				} else {
					dist = ball.transform.localPosition.x + (playerTeam[i].GetFormationMoveAttackX() - ball.transform.localPosition.x) * 1.0f / 3.0f;
				}
				playerTeam[i].Set_NewXZ(new Vector3(dist, 0, playerTeam[i].GetFormationMoveAttackZ()));
			} else if (playerTeam[i].myPositionType == Player.PositionType.ATTACK) {
				if (playerTeam[i].bAttackDirectionIsLeft) {			// 왼쪽으로 공격함.
					if (playerTeam[i].GetFormationMoveAttackX() > ball.transform.localPosition.x) {
						dist = ball.transform.localPosition.x - (ball.fieldHalfSizeX.v + ball.transform.localPosition.x) * 2.0f / 3.0f;
					} else {
						dist = ball.transform.localPosition.x + (ball.transform.localPosition.x - playerTeam[i].transform.localPosition.x) * 2.0f / 3.0f;
					}
				} else {						// 오른쪽으로 공격.
					if (playerTeam[i].GetFormationMoveAttackX() < ball.transform.localPosition.x) {
						dist = ball.transform.localPosition.x + (ball.fieldHalfSizeX.v - ball.transform.localPosition.x) * 2.0f / 3.0f;
					} else {
						dist = ball.transform.localPosition.x + (playerTeam[i].GetFormationMoveAttackX() - ball.transform.localPosition.x) * 2.0f / 3.0f;
					}
				}
				playerTeam[i].Set_NewXZ(new Vector3(dist, 0, playerTeam[i].GetFormationMoveAttackZ()));
			} else {
				playerTeam[i].Set_NewXZ(new Vector3(playerTeam[i].GetFormationMoveAttackX(), 0, playerTeam[i].GetFormationMoveAttackZ()));
			}
			
			// Pull toward the ball: a player d away moves d / (3 + d / fieldHalfSizeZ); d 30 with
			// fieldHalfSizeZ 34 gives about 7.7, so distant players are pulled relatively less.
			float xDist1 = Vector3.Distance(ball.transform.localPosition, playerTeam[i].transform.localPosition);
			Vector3 direction = ball.transform.localPosition - playerTeam[i].transform.localPosition;
			direction.Normalize();
			float dist1 = xDist1 / (3.0f + xDist1 / ball.fieldHalfSizeZ.v);
			playerTeam[i].Set_LocalPosition(playerTeam[i].transform.localPosition + direction * dist1);
			
			// minDist 찾기
			if (playerTeam[i].myPositionType == Player.PositionType.DEFENSE ||
				playerTeam[i].myPositionType == Player.PositionType.MIDDLE) {
				// The thrower is the defender or midfielder nearest the ball, measured before its
				// pull; if none is found, index 0 stays chosen.
				if (xDist1 < minDist) {
					minDist = xDist1;
					indexMin = i;
				}
			}
			// The defending side follows the same pattern with defense formation spots and its own
			// fractions.
			if (enemyTeam[i].myPositionType == Player.PositionType.DEFENSE) {
				dist = enemyTeam[i].GetFormationMoveDefenseX();
				if (enemyTeam[i].bAttackDirectionIsLeft) {
					if (enemyTeam[i].GetFormationMoveDefenseX() < ball.transform.localPosition.x) {
						dist = ball.transform.localPosition.x + (ball.fieldHalfSizeX.v - ball.transform.localPosition.x) / 3.0f;
					}
				} else {
					if (enemyTeam[i].GetFormationMoveDefenseX() > ball.transform.localPosition.x) {
						dist = ball.transform.localPosition.x - (ball.fieldHalfSizeX.v + ball.transform.localPosition.x) / 3.0f;
					}
				}
				enemyTeam[i].Set_NewXZ(new Vector3(dist, 0, enemyTeam[i].GetFormationMoveDefenseZ()));
			} else if (enemyTeam[i].myPositionType == Player.PositionType.MIDDLE) {
				if (enemyTeam[i].GetFormationMoveDefenseX() > ball.transform.localPosition.x) {
					dist = ball.transform.localPosition.x + (enemyTeam[i].GetFormationMoveDefenseX() - ball.transform.localPosition.x) * 2.0f / 3.0f;
				} else {
					dist = ball.transform.localPosition.x - (ball.transform.localPosition.x - enemyTeam[i].GetFormationMoveDefenseX()) / 3.0f;
				}
				enemyTeam[i].Set_NewXZ(new Vector3(dist, 0, enemyTeam[i].GetFormationMoveDefenseZ()));
			} else if (enemyTeam[i].myPositionType == Player.PositionType.ATTACK) {
				if (enemyTeam[i].bAttackDirectionIsLeft) {			// 왼쪽으로 수비함.
					if (enemyTeam[i].GetFormationMoveDefenseX() > ball.transform.localPosition.x) {
						dist = ball.transform.localPosition.x + (enemyTeam[i].GetFormationMoveDefenseX() - ball.transform.localPosition.x) / 3.0f;
					} else {
						dist = ball.transform.localPosition.x - (ball.transform.localPosition.x - enemyTeam[i].GetFormationMoveDefenseX()) * 2.0f / 3.0f;
					}
				} else {						// 오른쪽으로 수비.
					if (enemyTeam[i].GetFormationMoveDefenseX() < ball.transform.localPosition.x) {
						dist = ball.transform.localPosition.x - (ball.transform.localPosition.x - enemyTeam[i].GetFormationMoveDefenseX()) / 3.0f;
					} else {
						dist = ball.transform.localPosition.x + (enemyTeam[i].GetFormationMoveDefenseX() - ball.transform.localPosition.x) * 2.0f / 3.0f;
					}
				}
				enemyTeam[i].Set_NewXZ(new Vector3(dist, 0, enemyTeam[i].GetFormationMoveDefenseZ()));
			} else {
				enemyTeam[i].Set_NewXZ(new Vector3(enemyTeam[i].GetFormationMoveDefenseX(), 0, enemyTeam[i].GetFormationMoveDefenseZ()));
			}
			
			xDist1 = Vector3.Distance(ball.transform.localPosition, enemyTeam[i].transform.localPosition);
			direction = ball.transform.localPosition - enemyTeam[i].transform.localPosition;
			direction.Normalize();
			dist1 = xDist1 / (3.0f + xDist1 / ball.fieldHalfSizeZ.v);
			enemyTeam[i].Set_LocalPosition(enemyTeam[i].transform.localPosition + direction * dist1);
		}
		
		// The thrower stands on the ball, owns it and waits set_time before throwing.
		playerTeam[indexMin].Set_LocalPosition(ball.transform.localPosition);
		ball.SetOwner(playerTeam[indexMin], 1);						// 한번의 Touch는 소유권을 넘겨줌.
		playerTeam[indexMin].bThrower = true;
		
		if(showRefree) {
			EventManager.Instance.StartThrowInEvent(bMyTeamTouched, ball, indexMin);
		}
		
		SetPlayerState(Player.ACT_FSM.THROW_IN, set_time, playerTeam[0].bMyTeam);
		playerTeam[indexMin].SetThrowInPlayer(set_time);
		ball.arriveToOwner = true;
	}

	/// <summary>
	/// Tuning for ThrowIn: receiver angles in degrees, receiver and marker distances in meters.
	/// </summary>
	private float LIMIT_ANGLE = 75f;
	private float INTERVAL_ANGLE = 45f;
	private float RECEIVER_APPROACH_MIN = 5f;
	private float RECEIVER_APPROACH_MAX = 12f;
	private float MARKMAN_APPROACH_MIN = 2f;
	private float MARKMAN_APPROACH_MAX = 6f;

	// 스로인 받은 선수, 스로인 패스 받을 선수 위치 조절, 동시에 상대 마크맨 배치 수정
	public void ThrowIn(float set_time, bool bMyTeamTouched, bool showRefree = true) {
		if(IsWaitFoulPlayer())	return;
		ClearSpecialMode();
		for (int i = 0; i < 11; ++i) {
			player[i].bThrower = enemy[i].bThrower = false;
			player[i].ClearActionInfo();
			enemy[i].ClearActionInfo();

			player[i].calc_stamina(player[i].playerInfo.stamina_max * 0.5f);
			enemy[i].calc_stamina(enemy[i].playerInfo.stamina_max * 0.5f);
		}

		ball.transform.localPosition = ball.intersectPointByLineOut;

		Player[] playerTeam = null;
		Player[] enemyTeam = null;
		if (bMyTeamTouched) {
			playerTeam = enemy;
			enemyTeam = player;
		} else {
			playerTeam = player;
			enemyTeam = enemy;
		}

		Vector3 ballPos = ball.transform.localPosition;
		int nDF = 0;
		int nMF = 0;
		int nFW = 0;
		// Counts outfield roles and offsets every base spot by the ball's relative position: xRate
		// 0.5 with a move boundary of 20 adds 10 to x.
		for (int i = 1; i < 11; ++i) {
			if (playerTeam [i].myPositionType == Player.PositionType.DEFENSE) {
				++ nDF;
			}
			if (playerTeam [i].myPositionType == Player.PositionType.MIDDLE) {
				++ nMF;
			}
			if (playerTeam [i].myPositionType == Player.PositionType.ATTACK) {
				++ nFW;
			}
			float xRate = ballPos.x / ball.fieldHalfSizeX.v;
			float zRate = ballPos.z / ball.fieldHalfSizeZ.v;
			playerTeam[i].Set_NewXZ (new Vector3 (playerTeam[i].GetFormationMoveAttackX() + xRate * playerTeam[i].formation.move_attack_boundary_x, 0.0f, playerTeam[i].GetFormationMoveAttackZ() + zRate * playerTeam[i].formation.move_attack_boundary_z));
			enemyTeam[i].Set_NewXZ(new Vector3 (enemyTeam[i].GetFormationMoveDefenseX() + xRate * enemyTeam[i].formation.move_defense_boundary_x, 0.0f, enemyTeam[i].GetFormationMoveDefenseZ() + zRate * enemyTeam[i].formation.move_defense_boundary_z));
		}

		// Four or more defenders throw with a defender; otherwise two or fewer midfielders means
		// an attacker throws, else a midfielder.
		Player.PositionType moveType = Player.PositionType.DEFENSE;
		if (nDF >= 4) {
			moveType = Player.PositionType.DEFENSE;
		} else if (nDF <= 3) {
			if (nMF <= 2) {
				moveType = Player.PositionType.ATTACK;
			} else {
				moveType = Player.PositionType.MIDDLE;
			}
		}

		int indexMin = 0;
		float minDist = 9999.0f;
		float valueDist = 9999.0f;
		// Nearest outfield player of that type; if none exists, indexMin stays 0.
		for (int i = 1; i < 11; ++i) {
			if(playerTeam[i].myPositionType == moveType) {
				valueDist = Vector3.Distance(ball.transform.localPosition, playerTeam[i].transform.localPosition);
				if (valueDist < minDist) {
					minDist = valueDist;
					indexMin = i;
				}
			}
		}

		playerTeam[indexMin].Set_LocalPosition(ball.transform.localPosition);
		ball.SetOwner(playerTeam[indexMin], 1);							// 한번의 Touch는 소유권을 넘겨줌.
		playerTeam[indexMin].bThrower = true;

		int indexDist1 = 0;
		int indexDist2 = 0;
		minDist = 9999.0f;
		valueDist = 9999.0f;
		// Two nearest teammates other than the thrower, tracked as first and second nearest.
		for (int i = 1; i < 11; ++i) {
			if(i != indexMin) {
				float dist = Vector3.Distance(ball.transform.localPosition, playerTeam[i].transform.localPosition);
				if (dist < minDist) {
					valueDist = minDist;
					indexDist2 = indexDist1;
					minDist = dist;
					indexDist1 = i;
				} else if (dist < valueDist) {
					valueDist = dist;
					indexDist2 = i;
				}
			}
		}
		// DIR points from the touchline into the field; the receivers are then ordered by x
		// according to which touchline it is.
		Vector3 DIR = new Vector3(0.0f, 0.0f, ballPos.z > 0.0f ? -1.0f : 1.0f);
		DIR.Normalize();
		int ri1 = indexDist1;
		int ri2 = indexDist2;
		if(ballPos.z < 0.0f) {
			if(playerTeam[indexDist1].transform.localPosition.x > playerTeam[indexDist2].transform.localPosition.x) {
				ri1 = indexDist2;
				ri2 = indexDist1;
			}
		} else if(ballPos.z > 0.0f) {
			if(playerTeam[indexDist1].transform.localPosition.x < playerTeam[indexDist2].transform.localPosition.x) {
				ri1 = indexDist2;
				ri2 = indexDist1;
			}
		}
		// The first receiver angle lies in -75 to 0, the second at least 45 degrees further and at
		// most 75; each receiver stands 5 to 12 m out, clipped into the field.
		float angle1_Min = UnityEngine.Random.Range(-LIMIT_ANGLE, 0.0f);
		Vector3 dir1 = Quaternion.Euler(0.0f, angle1_Min, 0.0f) * DIR;
		float angle1_Max = UnityEngine.Random.Range(angle1_Min + INTERVAL_ANGLE, LIMIT_ANGLE);
		Vector3 dir2 = Quaternion.Euler(0.0f, angle1_Max, 0.0f) * DIR;
		Vector3 pos1 = ballPos + dir1.normalized * UnityEngine.Random.Range(RECEIVER_APPROACH_MIN, RECEIVER_APPROACH_MAX) * Ball.oneMeter.v;
		Vector3 pos2 = ballPos + dir2.normalized * UnityEngine.Random.Range(RECEIVER_APPROACH_MIN, RECEIVER_APPROACH_MAX) * Ball.oneMeter.v;
		ball.ClippingInField(ref pos1);
		ball.ClippingInField(ref pos2);
		playerTeam[ri1].transform.localPosition = new Vector3(pos1.x, pos1.y, pos1.z);
		playerTeam[ri2].transform.localPosition = new Vector3(pos2.x, pos2.y, pos2.z);

		// The two nearest opponents, skipping the same index as the thrower, become markers.
		indexDist1 = 0;
		indexDist2 = 0;
		minDist = 9999.0f;
		valueDist = 9999.0f;
		for (int i = 1; i < 11; ++i) {
			if(i != indexMin) {
				float dist = Vector3.Distance(ball.transform.localPosition, enemyTeam[i].transform.localPosition);
				if (dist < minDist) {
					valueDist = minDist;
					indexDist2 = indexDist1;
					minDist = dist;
					indexDist1 = i;
				} else if (dist < valueDist) {
					valueDist = dist;
					indexDist2 = i;
				}
			}
		}
		int ri1_ = indexDist1;
		int ri2_ = indexDist2;
		if(ballPos.z < 0.0f) {
			if(enemyTeam[indexDist1].transform.localPosition.x > enemyTeam[indexDist2].transform.localPosition.x) {
				ri1_ = indexDist2;
				ri2_ = indexDist1;
			}
		} else if(ballPos.z > 0.0f) {
			if(enemyTeam[indexDist1].transform.localPosition.x < enemyTeam[indexDist2].transform.localPosition.x) {
				ri1_ = indexDist2;
				ri2_ = indexDist1;
			}
		}
		// Markers stand 2 to 6 m from their receiver in a random direction, clipped into the
		// field.
		Vector3 dir3 = Quaternion.Euler(0.0f, UnityEngine.Random.Range(0.0f, 360.0f), 0.0f) * -dir1;
		Vector3 dir4 = Quaternion.Euler(0.0f, UnityEngine.Random.Range(0.0f, 360.0f), 0.0f) * -dir2;
		Vector3 pos3 = playerTeam[ri1].transform.localPosition + dir3.normalized * UnityEngine.Random.Range(MARKMAN_APPROACH_MIN, MARKMAN_APPROACH_MAX) * Ball.oneMeter.v;
		Vector3 pos4 = playerTeam[ri2].transform.localPosition + dir4.normalized * UnityEngine.Random.Range(MARKMAN_APPROACH_MIN, MARKMAN_APPROACH_MAX) * Ball.oneMeter.v;
		ball.ClippingInField(ref pos3);
		ball.ClippingInField(ref pos4);
		enemyTeam[ri1_].transform.localPosition = new Vector3(pos3.x, pos3.y, pos3.z);
		enemyTeam[ri2_].transform.localPosition = new Vector3(pos4.x, pos4.y, pos4.z);

		if(showRefree) {
			EventManager.Instance.StartThrowInEvent(bMyTeamTouched, ball, indexMin);
		}
		SetPlayerState(Player.ACT_FSM.THROW_IN, set_time, playerTeam[0].bMyTeam);
		playerTeam[indexMin].SetThrowInPlayer(set_time);
		ball.arriveToOwner = true;
	}

	/// <summary>
	/// Stores the message in strLog and does nothing else.
	/// </summary>
	public void setLog (string log) {
		strLog = log;
	}

	/// <summary>
	/// Places both teams, enters LUCKYBOY_TIME with the clock at zero and sets a kick-off with a
	/// 9999-second wait and no arrow; the clock does not advance in this phase. Returns true.
	/// </summary>
	public bool StartLuckyBoyTime(bool bMyTeamAttack) {
		SetInitPosition (GameManager.Instance.bMyTeamAttackDirectionIsLeft);
		playState = InPlay.LUCKYBOY_TIME;
		play_Time.v = 0;
		playTime_min.v = 0;
		playTime_sec.v = 0;
		bFirstHalf = true;
		if (bMyTeamAttack) {
			player [0].SetAttack (false);
		} else {
			enemy [0].SetAttack (false);
		}
		KickOff (9999.0f, false, bMyTeamAttack);

		return true;
	}

	public void StartFirstHalf(bool bMyTeamAttack) {
		// In golden-goal runs of 20 or more wins, every even count hands the kick-off to the
		// enemy.
		if (GameManager.Instance.goldenGoalGame && GameManager.Instance.goldenGoalCurrentWinCount.v >= 20 && GameManager.Instance.goldenGoalCurrentWinCount.v % 2 == 0) {
			bMyTeamAttack = false;
		}
		// Clears added time and any foul still reserved from earlier play.
		waitInjuryTimeState.v = 0;
		startInjuryTime.v = -1.0f;
		injuryTime.v = -1.0f;
		ClearFoulPlayerInfo(); //!< 전 판에 파울을 하여서 파울 예약되어 있던 것을 삭제.

		AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.START_GAME,0);
		SetInitPosition(GameManager.Instance.bMyTeamAttackDirectionIsLeft);
		playState = InPlay.FIRST_HALF;
		play_Time.v = 0;
		playTime_min.v = 0;
		playTime_sec.v = 0;
		bFirstHalf = true;
		if (bMyTeamAttack) {
			player [0].SetAttack (false);
		} else {
			enemy [0].SetAttack (false);
		}
		float waitKickOff = 2.0f;
		// A golden-goal game with a pending half-time buff applies it now, waits 4 s instead of 2
		// and shows it; the coroutine receives type and value before ResetHalfTimeBuff clears
		// them.
		if (GameManager.Instance.goldenGoalGame && GameManager.Instance.battleModeHalfTimeBuffType >= 0) {
			waitKickOff = 4.0f;
			GameManager.Instance.ApplyHalfTimeBuff();
			StartCoroutine(ShowGoldenGoalCashBuff(GameManager.Instance.battleModeHalfTimeBuffType, GameManager.Instance.battleModeHalfTimeBuffValue));
			GameManager.Instance.ResetHalfTimeBuff();
		}

		KickOff (waitKickOff, true, bMyTeamAttack);
		SoundManager.Instance.PlaySound(1031, 0, 1f, false);
	}

	/// <summary>
	/// Shows the golden-goal buff: creates the panel once and caches it, after 1 s attaches an
	/// effect to each of our 11 players and shows the buff text, then after 2 s more hides the
	/// panel and destroys the effects.
	/// </summary>
	IEnumerator ShowGoldenGoalCashBuff(int buffType, float buffValue) {
		GameObject halfTimeEffect = Resource.Load<GameObject> ("Graphic/Effect/Prefab/HalfTimeBuff_EF");

		if (goldenGoalBuffPanelObj == null) {
			GameObject getObj = Resource.Load<GameObject>("Prefabs/Goldengoal/GoldenGoalBuffPanel");
			goldenGoalBuffPanelObj = Instantiate(getObj) as GameObject;
			goldenGoalBuffPanelObj.transform.parent = GameObject.Find ("MinimapObjects/UI Root (2D)/Camera/Anchor").transform;
			goldenGoalBuffPanelObj.transform.localPosition = new Vector3(0, 0, 100.0f);
			goldenGoalBuffPanelObj.transform.localScale = Vector3.one;
			goldenGoalBuffPanelObj.transform.localRotation = Quaternion.identity;
			goldenGoalBuffPanelObj.SetActive(true);

			goldenGoalBuffLabel = goldenGoalBuffPanelObj.transform.FindChild ("Label1").GetComponent<UILabel>();
			goldenGoalBuffPanelObj.SetActive(false);		
		}

		yield return new WaitForSeconds(1f);

		GameObject[] newEffects = new GameObject[11];
		for (int i = 0; i < 11; ++i) {
			newEffects[i] = Instantiate(halfTimeEffect) as GameObject;
			newEffects[i].transform.parent = GameManager.Instance.gamePlayMyTeamCardList[i].player.miniPlayerObj.transform;
			newEffects[i].transform.localPosition = Vector3.zero;
			newEffects[i].transform.localScale = Vector3.one;
			newEffects[i].transform.localRotation = Quaternion.identity;
		}

		SoundManager.Instance.PlaySound(1116, 0, 1f, false); // 골든골 버프 전환

		goldenGoalBuffPanelObj.SetActive(true);
		goldenGoalBuffLabel.text = HalfTimeBuffPanel.GetHalfTimeBuffText(buffType, (int)buffValue);

		yield return new WaitForSeconds(2f);

		goldenGoalBuffPanelObj.SetActive(false);
		for (int i = 0; i < 11; ++i) {
			Destroy (newEffects[i]);
			newEffects[i] = null;
		}
	}
	
	/// <summary>
	/// Applies the half-time buff, clears added time and fouls, swaps ends before entering
	/// SECOND_HALF, notifies multiplayer, resets the clock and kicks off.
	/// </summary>
	public void StartSecondHalf(bool bMyTeamAttack, bool bShowAttackArrow, float kickOffWaitTime, bool bShowRefereeAndAnnounce) { // 두 번째  하프 시작
		GameManager.Instance.ApplyHalfTimeBuff();

		waitInjuryTimeState.v = 0;
		startInjuryTime.v = -1.0f;
		injuryTime.v = -1.0f;
		ClearFoulPlayerInfo(); //!< 전 판에 파울을 하여서 파울 예약되어 있던 것을 삭제.
		// Must come before KickOff, which places players by their new direction.
		FieldChange();
		playState = InPlay.SECOND_HALF;
		GameManager.Instance.uiManagerComp.SetUI();

		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
			MultiGameManager.Instance.AddStartSecondHalf();
			MultiGameManager.Instance.StartSecondHalf();
		}

		play_Time.v = 0;
		playTime_min.v = 0;
		playTime_sec.v = 0;
		bFirstHalf = false;
		if (bMyTeamAttack) {
			player [0].SetAttack (false);
		} else {
			enemy [0].SetAttack (false);
		}

		KickOff (kickOffWaitTime, bShowAttackArrow, bMyTeamAttack);

		if (bShowRefereeAndAnnounce) {
			ShowStartSecondHalfRefereeAndAnnounce();
		}
	}

	// HalfTimeEnd에서 하프가 끝나고 연출을 함.
	public void ShowStartSecondHalfRefereeAndAnnounce() { // 두 번째 하프 시작 연출

		EventManager.Instance.Referee(null, null, EventManager.Type2.SECONDHALF);

		SoundManager.Instance.PlaySound(1031, 0, 1f, false);
		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
			if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v)
			{
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.LEAD_SECOND_HALF,1);
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.NOTGOOD_SECOND_HALF,2);
			}
			else
			{
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.LEAD_SECOND_HALF,2);
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.NOTGOOD_SECOND_HALF,1);
			}
		}
		else
		{
			if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v)
			{
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.LEAD_SECOND_HALF,0);
			}
			else
			{
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.NOTGOOD_SECOND_HALF,0);
			}
		}

	}
	
	/// <summary>
	/// Flips the stored direction and re-places all 22 players.
	/// </summary>
	public void FieldChange() { // 하프 끝나면 필드 반전시킴
		GameManager.Instance.bMyTeamAttackDirectionIsLeft = !GameManager.Instance.bMyTeamAttackDirectionIsLeft;
		SetInitPosition(GameManager.Instance.bMyTeamAttackDirectionIsLeft);
	}
	
	/// <summary>
	/// Saves first-half scores and clears fouls, then branches: battle mode without fast simulation
	/// waits in WAIT_HALF_TIME for the buff panel, golden-goal games end, and other modes start the
	/// second half at once with the enemy kicking off after 2 s.
	/// </summary>
	public void HalfTime() { // 1st half와 2nd half 사이 처리
		GameManager.Instance.myTeamFirstHalfScore.v = GameManager.Instance.myTeamScore.v;
		GameManager.Instance.enemyTeamFirstHalfScore.v = GameManager.Instance.enemyTeamScore.v;
		ClearFoulPlayerInfo(); //!< 전 판에 파울을 하여서 파울 예약되어 있던 것을 삭제.

		if (!GameManager.Instance.fastSimulation && GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE){
			// 하프 타임
			playState = InPlay.WAIT_HALF_TIME;
			GameObject halfTimeBuffPanel = GameObject.Find ("Bettle_HalfTime");
			halfTimeBuffPanel.GetComponent<HalfTimeBuffPanel>().OpenPanel();
			
			BattleLeagueGamePlay blGamePlay = UnityEngine.Object.FindObjectOfType<BattleLeagueGamePlay>();
			blGamePlay.SwapPossesionGauge();
			
		} else if (GameManager.Instance.goldenGoalGame) {
			GoldenGoalGameOver(false);

		} else {
			StartSecondHalf (false, true, 2f, true);
		}
	}


	/// <summary>
	/// Ends a golden-goal game: display at 45:00, GAMEOVER, buttons off, gameOverTime armed,
	/// announcements by result. Draws get a 2-second celebration here, because the check in Update
	/// only celebrates decided games.
	/// </summary>
	public void GoldenGoalGameOver(bool bPlaySound = true) { // 골든골 게임 종료
		if (bPlaySound) {
			SoundManager.Instance.PlaySound(1031, 0, 1f, false);
		}
		playTime_min.v = 45;
		playTime_sec.v = 0;
		playState = InPlay.GAMEOVER;
		GameManager.Instance.uiManagerComp.EnablePauseButton(false);
		GameManager.Instance.uiManagerComp.EnableChattingButton(false);
		gameOverTime = MTime.time;
		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
			if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v)
			{
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_WIN,1);
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_LOSE,2);
			}
			else if (GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v)
			{
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_DRAW,0);
			}
			else
			{
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_WIN,2);
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_LOSE,1);
			}
		}
		else
		{
			if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v)
			{
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_WIN,0);
			}
			else if (GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v)
			{
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_DRAW,0);
			}
			else
			{
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.FINISH_GAME_LOSE,0);
			}
		}
		if (GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v) {
			ItsCelebrationTime (2f);
		}
	}
	
	/// <summary>
	/// Stops music and zone cues, clears fouls and hands the end of the match to GameManager.
	/// </summary>
	public void GameOver() {
		bgmType = -1;
		SoundManager.Instance.StopBgSound(true);
		ClearFoulPlayerInfo(); //!< 전 판에 파울을 하여서 파울 예약되어 있던 것을 삭제.
		GameManager.Instance.EndGame(false);
	}
	
	/// <summary>
	/// Frozen during the battle-league tutorials, WAIT_HALF_TIME and LUCKYBOY_TIME. In HALF_TIME
	/// and GAMEOVER it waits for pause_Time and then calls HalfTime or GameOver; only in the other
	/// phases does the clock advance.
	/// </summary>
	public void UpdatePlayTime() { // bMiniMapPlay.InPlay.FIRST_HALF 또는 bMiniMapPlay.SECOND_HALF 일 경우 play_Time.v에 시간 채워주고 GameOver 체크용도.
		if(TutorialManager.Instance.isRunning()){
			if(TutorialManager.Instance.category == Tutorial.Category.BATTLE_LEAGUE || TutorialManager.Instance.category == Tutorial.Category.BATTLE_LEAGUE2){
				return;
			}
		}

		if (playState == InPlay.WAIT_HALF_TIME) {
			return;
		}
		
		if (playState == InPlay.LUCKYBOY_TIME) {
			return; // 할거 없슴.
		}
		
		if (playState == InPlay.HALF_TIME && pause_Time.v < MTime.time) {
			// Outside single mode HalfTime also waits until the announcer is off; until then this
			// branch runs again every frame.
			if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE || (!TimeLineDock.Instance.bAnnounceOn)) {
				HalfTime();
			}
			return;
		} else if (playState == InPlay.GAMEOVER && pause_Time.v < MTime.time) {
			GameOver();
			return;
		}
		
		// The multiplayer master takes the clock from MultiGameManager; everyone else adds the
		// frame delta.
		if(MultiGameManager.IsMultiGame() && MultiGameManager.MultiGameMaster()) {
			float rT = MultiGameManager.Instance.GetCurrentGamePlayTime();
			play_Time.v = rT;
		} else {
			play_Time.v += MTime.deltaTime;
		}
	}
	
	/// <summary>
	/// True outside FIRST_HALF and SECOND_HALF.
	/// </summary>
	public bool isNotPlayTime() {
		if (playState != InPlay.FIRST_HALF && playState != InPlay.SECOND_HALF) // 하프가 진행이 안되고 있으면
			return true;
		return false;
	}
	
	/// <summary>
	/// Only skill 3 does anything: it queues a five-step sequence and starts its first step on all
	/// 22 players.
	/// </summary>
	public void SetSpecialMode(int nSkill) { // 필살기 인게임 설정하기
		if (nSkill == 3) {
			ClearSpecialMode();
			Player.SS_ACT_FSM[] fsms = {Player.SS_ACT_FSM.SS_PASS_toDefender2, Player.SS_ACT_FSM.SS_PASS_LOGNTHRU, Player.SS_ACT_FSM.SS_COUNTERATTACK, Player.SS_ACT_FSM.SS_SHOOT, Player.SS_ACT_FSM.SS_CLEAR};
			foreach (Player.SS_ACT_FSM fsm in fsms) {
				managerSkillList.Add(fsm);
			}
			for (int i = 0; i < 11; i++) {
				player[i].SetAct_SS(managerSkillList[0]);
				enemy[i].SetAct_SS(managerSkillList[0]);
			}
		}
	}
	
	/// <summary>
	/// Drops the current step, then starts the next one on all players and returns true, or idles
	/// everyone and returns false when none is left.
	/// </summary>
	public bool SetNextSpecialMode() {
		if (managerSkillList.Count > 0) {
			managerSkillList.RemoveAt(0);
		}
		if (managerSkillList.Count > 0) {
			for (int i = 0; i < 11; ++i) {
				player[i].SetAct_SS(managerSkillList[0]);
				enemy[i].SetAct_SS(managerSkillList[0]);
			}
			return true;
		} else {
			for (int i = 0; i < 11; ++i) {
				player[i].SetAct_SS(Player.SS_ACT_FSM.SS_IDLE);
				enemy[i].SetAct_SS(Player.SS_ACT_FSM.SS_IDLE);
			}
			return false;
		}
	}

	/// <summary>
	/// Peeks at the step after the current one, or returns SS_IDLE.
	/// </summary>
	public Player.SS_ACT_FSM GetNextSpecialMode() {
		if (managerSkillList.Count > 1) {
			return managerSkillList[1];
		}
		return Player.SS_ACT_FSM.SS_IDLE;
	}
	
	/// <summary>
	/// Reset for every restart: allows loose-ball ownership, clears the trail and the queue, idles
	/// special actions, recomputes abilities, calls RefereeTime on all 22 and clears the offside
	/// player.
	/// </summary>
	public void ClearSpecialMode() {
		this.ball.cantOwnLooseBall = false;
		ball.ClearTrail();
		managerSkillList.Clear();
		for (int i = 0; i < 11; ++i) {
			player[i].SetAct_SS (Player.SS_ACT_FSM.SS_IDLE);
			player[i].playerInfo.Calc_abilities();
			player[i].RefereeTime();
			enemy[i].SetAct_SS (Player.SS_ACT_FSM.SS_IDLE);
			enemy[i].playerInfo.Calc_abilities();
			enemy[i].RefereeTime();
		}
		ball.ClearOffSidePlayer();
	}
	
	/// <summary>
	/// Team counters use match seconds, the attack-lane totals real seconds. The lane comes from
	/// ball z: beyond half of fieldHalfSizeZ on either side is a flank, else middle, with left and
	/// right swapped by attack direction.
	/// </summary>
	public void UpdateBallPossesion() { // BallPossesion(공 소유) 시간 업데이트
		float delta = MTime.deltaTime * time_variable.v;
		if (ball.owner == null) {
			loseBall_Time.v += delta;
			return;
		}
		
		if (ball.owner.bMyTeam) {
			if(!bRefereeTime)
			{
				myBall_Time.v += delta;

				float ballPosZ = ball.gameObject.transform.localPosition.z;
				if(player[0].bAttackDirectionIsLeft) {
					if(ballPosZ < -ball.fieldHalfSizeZ.v * 0.5f ) {
						GameManager.Instance.myLeftAttackPathTime = GameManager.Instance.myLeftAttackPathTime + MTime.deltaTime;
					} else if(ballPosZ > ball.fieldHalfSizeZ.v * 0.5f) {
						GameManager.Instance.myRightAttackPathTime = GameManager.Instance.myRightAttackPathTime + MTime.deltaTime;
					} else {
						GameManager.Instance.myMiddleAttackPathTime = GameManager.Instance.myMiddleAttackPathTime + MTime.deltaTime;
					}
				} else {
					if(ballPosZ < -ball.fieldHalfSizeZ.v * 0.5f ) {
						GameManager.Instance.myRightAttackPathTime = GameManager.Instance.myRightAttackPathTime + MTime.deltaTime;
					} else if(ballPosZ > ball.fieldHalfSizeZ.v * 0.5f) {
						GameManager.Instance.myLeftAttackPathTime = GameManager.Instance.myLeftAttackPathTime + MTime.deltaTime;
					} else {
						GameManager.Instance.myMiddleAttackPathTime = GameManager.Instance.myMiddleAttackPathTime + MTime.deltaTime;
					}
				}
			}
			else 
				loseBall_Time.v += delta;
			
		} else {
			if(!bRefereeTime)
			{
				enemyBall_Time.v += delta;

				float ballPosZ = ball.gameObject.transform.localPosition.z;
				if(enemy[0].bAttackDirectionIsLeft) {
					if(ballPosZ < -ball.fieldHalfSizeZ.v * 0.5f ) {
						GameManager.Instance.enemyLeftAttackPathTime = GameManager.Instance.enemyLeftAttackPathTime + MTime.deltaTime;
					} else if(ballPosZ > ball.fieldHalfSizeZ.v * 0.5f) {
						GameManager.Instance.enemyRightAttackPathTime = GameManager.Instance.enemyRightAttackPathTime + MTime.deltaTime;
					} else {
						GameManager.Instance.enemyMiddleAttackPathTime = GameManager.Instance.enemyMiddleAttackPathTime + MTime.deltaTime;
					}
				} else {
					if(ballPosZ < -ball.fieldHalfSizeZ.v * 0.5f ) {
						GameManager.Instance.enemyRightAttackPathTime = GameManager.Instance.enemyRightAttackPathTime + MTime.deltaTime;
					} else if(ballPosZ > ball.fieldHalfSizeZ.v * 0.5f) {
						GameManager.Instance.enemyLeftAttackPathTime = GameManager.Instance.enemyLeftAttackPathTime + MTime.deltaTime;
					} else {
						GameManager.Instance.enemyMiddleAttackPathTime = GameManager.Instance.enemyMiddleAttackPathTime + MTime.deltaTime;
					}
				}
			}
			else 
				loseBall_Time.v += delta;
		}
		// Possession percentage from our and the enemy time only: 60 and 40 give 60.
		if(myBall_Time.v + enemyBall_Time.v > 0) {
			GameManager.Instance.myBallPossesion = (float)(myBall_Time.v / (myBall_Time.v + enemyBall_Time.v) * 100.0f);
		}
	}

	/// <summary>
	/// Creates our 11 stamina bars once under the 2D parent; battle mode also shifts the bar's
	/// children.
	/// </summary>
	public void SetStaminaBar_AllPlayer() {
		if (player_stamina_bar != null) {
			return;
		}
		player_stamina_bar = new GameObject[11];
		player_stamina_bar_sprite = new tk2dSprite[11];

		GameObject getObj = Resource.Load<GameObject>("Prefabs/stamina_bar");
		for (int i = 0; i < 11; i++) {
			player_stamina_bar[i] = Instantiate(getObj, Vector3.zero, Quaternion.identity) as GameObject; //bar
			player_stamina_bar[i].transform.parent = mini2DPlayerParentObject.transform;
			player_stamina_bar[i].name = string.Format("myteamBar_{0}", i);
			player_stamina_bar_sprite[i] = player_stamina_bar[i].GetComponent<staminaBar>().staminaSprite;
			if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE) {
				player_stamina_bar[i].transform.localScale = new Vector3(0.7f, 0.4f, 1.0f);
			} else if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE) {
				player_stamina_bar[i].transform.localScale = new Vector3(0.7f, 0.4f, 1.0f);
				player_stamina_bar[i].transform.FindChild("stamina").transform.localPosition = new Vector3(4, 0, 0);
				player_stamina_bar[i].transform.FindChild("stamina_back").transform.localPosition = new Vector3(3, 0, 0);
			}
		}
	}

	/// <summary>
	/// Only our players have bars; the offset depends on mode and the width is 360 times
	/// staminaRate, so 0.5 gives 180.
	/// </summary>
	public void UpdateStaminaBar_AllPlayer(bool bMyTeam, int index, Vector3 playerPos, float staminaRate) {
		if (bMyTeam) {
			if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE) {
				player_stamina_bar[index].transform.localPosition = new Vector3(playerPos.x - 9.0f, playerPos.y - 4.3f, playerPos.z - 0.0002f);
			} else if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE) {
				player_stamina_bar[index].transform.localPosition = new Vector3(playerPos.x - 13.0f, playerPos.y - 4.3f, playerPos.z - 0.0002f);
			}
			player_stamina_bar_sprite[index].scale = new Vector3(360.0f * staminaRate, 360.0f, 360.0f);
		}
	}

	/// <summary>
	/// A foul that arrives while one is reserved is ignored; Update fires the reserved one 0.5 s
	/// later.
	/// </summary>
	public void SetFoulInfo(Player fouler, int foulType) {	//!< 파울 정보를 저장 파울러, 파울종류= 0:일반 1:패널티킥
		if(IsWaitFoulPlayer())	return;
		foulPlayer = fouler;
		reserveFoulTime.v = MTime.time + 0.5f; //!< 파울을 예약한다.
		playerFoulType.v = foulType;											//!< 파울종류
	}

	/// <summary>
	/// True while a fouler and a time are set; every restart method returns early then.
	/// </summary>
	public bool IsWaitFoulPlayer() {	//!< 파울 예약을 해놓았는지..
		if(foulPlayer != null && reserveFoulTime.v >= 0.0f) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Cancels the reservation; -1 marks that no time is reserved.
	/// </summary>
	public void ClearFoulPlayerInfo() {	//!< 파울 정보를 삭제
		foulPlayer = null;
		reserveFoulTime.v = -1.0f;
		playerFoulType.v = 0;
	}

	/// <summary>
	/// Single mode only: creates the balloon, takes its parts and parents it under
	/// PotentialNamePanel, hidden.
	/// </summary>
	private void InitBalloonWord() {
		if (GameManager.Instance.gameMode != GameManager.GameMode.SINGLE_MINIMAP_MODE) return;
		GameObject getObj = Resource.Load<GameObject>("Prefabs/BalloonWord");
		balloonWordParentObj = Instantiate(getObj) as GameObject;
		balloonWordParentObj.SetActive(true);
		balloonWordSprite = balloonWordParentObj.GetComponentInChildren<UISprite>();
		balloonWordLabel = balloonWordParentObj.GetComponentInChildren<UILabel>();
		balloonTweenScaleComp = balloonWordParentObj.GetComponent<TweenScale>();
		GameObject parentObj = new GameObject("PotentialNameParent");
		balloonWordParentObj.transform.parent = GameObject.Find("PotentialNamePanel").transform;
		balloonWordParentObj.transform.localPosition = Vector3.zero;
		balloonWordParentObj.transform.localScale = Vector3.one;
		balloonWordParentObj.transform.localRotation = Quaternion.identity;
		balloonWordParentObj.SetActive(false);
	}

	/// <summary>
	/// A negative index picks one of eight lines at random. Multiplayer sends the index and a
	/// speaker id once until hidden: our index, the enemy index plus 100, or 0 when no one owns the
	/// ball.
	/// </summary>
	public void ShowBalloonWord(int index) {
		if(index < 0) index = UnityEngine.Random.Range(0, 8);

		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
			if (!multiGameShowCornerkickBalloon) {
				int nMyIndex = 0;  
				if (ball.owner != null) {
					if (ball.owner.bMyTeam) {
						nMyIndex = ball.owner.nMyIndex;
					} else {
						nMyIndex = ball.owner.nMyIndex + 100;
					}
				} 
				multiGameShowCornerkickBalloon = true;
				MultiGameManager.Instance.AddShowPlayerCornerkickBalloon(index, nMyIndex);
			}
		} else {
			string word = string.Empty;
			switch (index) {
				case 0: word = GameManager.Instance.GetLocalizationSystemTxt (2009); break;
				case 1: word = GameManager.Instance.GetLocalizationSystemTxt (2010); break;
				case 2: word = GameManager.Instance.GetLocalizationSystemTxt (2011); break;
				case 3: word = GameManager.Instance.GetLocalizationSystemTxt (2012); break;
				case 4: word = GameManager.Instance.GetLocalizationSystemTxt (2013); break;
				case 5: word = GameManager.Instance.GetLocalizationSystemTxt (2014); break;
				case 6: word = GameManager.Instance.GetLocalizationSystemTxt (2015); break;
				case 7: word = GameManager.Instance.GetLocalizationSystemTxt (2016); break;
			}

			if (!balloonWordParentObj.activeSelf) balloonWordParentObj.SetActive(true);
			balloonWordLabel.text = word;
			balloonTweenScaleComp.Reset();
			balloonTweenScaleComp.Play(true);
		}
	}

	/// <summary>
	/// Multiplayer sends the hide request only if a show was sent; otherwise the balloon object is
	/// hidden.
	/// </summary>
	public void HideBallonWord() {
		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
			if (multiGameShowCornerkickBalloon)
			{
				multiGameShowCornerkickBalloon = false;
				MultiGameManager.Instance.AddHidePlayerCornerkickBalloon();
			}

		} else {
			if (balloonWordParentObj.activeSelf)
				balloonWordParentObj.SetActive(false);
		}
	}

	/// <summary>
	/// Places the balloon over the player's body in camera view: 80 right and 50 up with the sprite
	/// unflipped on the positive-x half, or 80 left with the sprite turned 180 degrees on y.
	/// </summary>
	public void UpdateBalloonWordPos(Player balloonPlayer) {
		if (!balloonWordParentObj.activeSelf || balloonPlayer == null) return;
		balloonWordParentObj.transform.localPosition = balloonPlayer.GetAvatarBodyCameraViewLocation();
		if (balloonPlayer.transform.localPosition.x > 0.0f) {
			balloonWordParentObj.transform.localPosition += new Vector3(80.0f, 50.0f, 0.0f);
			balloonWordSprite.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		} else {
			balloonWordParentObj.transform.localPosition += new Vector3(-80.0f, 50.0f, 0.0f);
			balloonWordSprite.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		}
	}

	/// <summary>
	/// Shows the balloon only while a corner kicker owns the ball in CORNER_KICK, in single-player
	/// only for our side; otherwise hides it.
	/// </summary>
	private void UpdateBalloonWord() {
		if (GameManager.Instance.gameMode != GameManager.GameMode.SINGLE_MINIMAP_MODE) return;

		if (MultiGameManager.IsMultiGame()) {
			if (!MultiGameManager.MultiGameMaster() || MultiGameManager.IsBigMatchReplay()) return;
		}

		bool isMyTeamAttacking = true;
		if (!MultiGameManager.IsMultiGame() && ball.owner != null && !ball.owner.bMyTeam) {
			isMyTeamAttacking = false;
		}

		if (ball.owner != null && isMyTeamAttacking && ball.owner.bCornerKicker && ball.owner.actFSM == Player.ACT_FSM.CORNER_KICK) {
			if (!balloonWordParentObj.activeSelf) ShowBalloonWord(-1);
			UpdateBalloonWordPos(ball.owner);
		} else {
			HideBallonWord();
		}
	}

	/// <summary>
	/// Snow appears only for one mask deck code; the effect is created once and then reused.
	/// </summary>
	private void InitSnowEffect() {
		if (GameManager.Instance.myMaskDeckCode.v != 300021) {
			if (snowEffectObj != null) snowEffectObj.SetActive(false);
			return;
		}
		if (snowEffectObj == null) {
			snowEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/InGame_snow_EF");
			snowEffectObj = Instantiate(snowEffectObj) as GameObject;
			snowEffectObj.transform.parent = mini2DPlayerParentObject.transform;
			snowEffectObj.transform.localPosition = new Vector3(0, 0, 30);
			snowEffectObj.transform.localScale = Vector3.one;
			snowEffectObj.transform.localRotation = Quaternion.identity;
		}
		snowEffectObj.SetActive(true);
	}

	/// <summary>
	/// Swaps the field sprites to the mode's atlas. Ordinary modes hide the logo and set only the
	/// ads, while single-league modes continue to the atlas lookup. A missing atlas hides the logo
	/// and keeps the current field sprites.
	/// </summary>
	private void InitMapSprite() {
		if (GameManager.Instance.gameMode != GameManager.GameMode.SINGLE_MINIMAP_MODE) return;
		tk2dSprite field_left = GameObject.Find("field_left").GetComponent<tk2dSprite>();
		tk2dSprite field_right = GameObject.Find("field_right").GetComponent<tk2dSprite>();
		tk2dSprite field_bottom_left = GameObject.Find("field_bottom_left").GetComponent<tk2dSprite>();
		tk2dSprite field_bottom_right = GameObject.Find("field_bottom_right").GetComponent<tk2dSprite>();
		tk2dSprite field_field_sign1 = GameObject.Find("field_sign1").GetComponent<tk2dSprite>();
		tk2dSprite field_field_sign2 = GameObject.Find("field_sign2").GetComponent<tk2dSprite>();
		tk2dSprite field_field_logo = GameObject.Find("field_logo").GetComponent<tk2dSprite>();

		if (!GameManager.Instance.specialModeGame && !GameManager.Instance.worldcupModeGame && !GameManager.Instance.collaboMonsterGame && !GameManager.Instance.collaboAnimationGame) {
			field_field_logo.gameObject.SetActive(false);
			// 광고만 보이도록.
			if (!GameManager.Instance.IsSingleLeagueGameMode()) {
				InitAdvertisementObj(field_left != null ? field_left.Collection : null);
				return;
			}
		}

		string atlasPath = string.Empty;
		string logoName = string.Empty;

		if (GameManager.Instance.specialModeGame) {
			GameManager.SpecialStage specialStage = GameManager.Instance.GetSpecialStageTable (GameManager.Instance.specialModeStageIndex.v);
			if (specialStage != null) {
				if (specialStage.spriteCollectionPath != string.Empty) {
					atlasPath = "Graphic/2DAtlas/" + specialStage.spriteCollectionPath;
					logoName = specialStage.logoName;
				}
			}
		} else if (GameManager.Instance.worldcupModeGame) {
			atlasPath = "Graphic/2DAtlas/Worldcup01_BrazilMap/Worldcup01_BrazilMap";
			logoName = "Grass_Field_logo_brazil";
		} else if (GameManager.Instance.collaboMonsterGame || GameManager.Instance.collaboAnimationGame) {
			GameManager.CollaboTeamTable collaboTable = GameManager.Instance.GetCollaboTeamTable (GameManager.Instance.collaboTeamIndex);
			if (collaboTable != null) {
				if (collaboTable.spriteCollectionPath != string.Empty) {
					atlasPath = "Graphic/2DAtlas/" + collaboTable.spriteCollectionPath;
					logoName = collaboTable.logoName;
				}
			}
		} else if (GameManager.Instance.cupModeGame) {
			GameManager.CupTeamTable cupTable = GameManager.Instance.GetCupTeamTable (GameManager.Instance.cupModeEnemyTeamIndex);
			if (cupTable != null) {
				atlasPath = "Graphic/2DAtlas/" + cupTable.fieldSpriteCollectionPath;
				logoName = string.Empty;
			}
		} else if (GameManager.Instance.friendlyModeGame) {
			atlasPath = "Graphic/2DAtlas/Special_BaseMap/Special_BaseMap";
			logoName = string.Empty;
		} else if (GameManager.Instance.IsSingleLeagueGameMode()) {
			GameManager.SingleLeagueTeamTable singleLeagueTable = GameManager.Instance.GetSingleLeagueTeamTable (GameManager.Instance.singleLeagueEnemyTeamIndex);
			if (singleLeagueTable != null) {
				atlasPath = "Graphic/2DAtlas/" + singleLeagueTable.fieldSpriteCollectionPath;
				logoName = string.Empty;
			}
		}

		tk2dSpriteCollectionData collectionData = null;
		GameObject findObject = Resource.Load<GameObject>(atlasPath);
		if (findObject != null)
		{
			collectionData = findObject.GetComponent<tk2dSpriteCollectionData>();
		}

		if (collectionData != null) {
			field_left.SwitchCollectionAndSprite(collectionData, "Grass_Field");
			field_right.SwitchCollectionAndSprite(collectionData, "Grass_Field");
			field_bottom_left.SwitchCollectionAndSprite(collectionData, "Grass_Field_bottom01");
			field_bottom_right.SwitchCollectionAndSprite(collectionData, "Grass_Field_bottom02");
			field_field_sign1.SwitchCollectionAndSprite(collectionData, "single_sing01");
			field_field_sign2.SwitchCollectionAndSprite(collectionData, "single_sing02");

			if (logoName != string.Empty) {
				field_field_logo.SwitchCollectionAndSprite(collectionData, logoName);
				field_field_logo.gameObject.SetActive(true);
			} else {
				field_field_logo.gameObject.SetActive(false);
			}
		} else {
			field_field_logo.gameObject.SetActive(false);
		}

		InitAdvertisementObj(field_left != null ? field_left.Collection : null);
	}

	/// <summary>
	/// Sets the four sign covers from collectionData with GameManager's sprite names, hiding each
	/// cover without a name and all of them when no collection is given.
	/// </summary>
	private void InitAdvertisementObj(tk2dSpriteCollectionData collectionData) {
		GameObject findSignCover1Obj = GameObject.Find("sign_cover1");
		GameObject findSignCover2Obj = GameObject.Find("sign_cover2");
		GameObject findSignCover3Obj = GameObject.Find("sign_cover3");
		GameObject findSignCover4Obj = GameObject.Find("sign_cover4");
		tk2dSprite signCoverSprite1 = null;
		tk2dSprite signCoverSprite2 = null;
		tk2dSprite signCoverSprite3 = null;
		tk2dSprite signCoverSprite4 = null;
		
		if (findSignCover1Obj != null) signCoverSprite1 = findSignCover1Obj.GetComponent<tk2dSprite>();
		if (findSignCover2Obj != null) signCoverSprite2 = findSignCover2Obj.GetComponent<tk2dSprite>();
		if (findSignCover3Obj != null) signCoverSprite3 = findSignCover3Obj.GetComponent<tk2dSprite>();
		if (findSignCover4Obj != null) signCoverSprite4 = findSignCover4Obj.GetComponent<tk2dSprite>();

		if (collectionData == null) {
			if (findSignCover1Obj != null) findSignCover1Obj.SetActive(false);
			if (findSignCover2Obj != null) findSignCover2Obj.SetActive(false);
			if (findSignCover3Obj != null) findSignCover3Obj.SetActive(false);
			if (findSignCover4Obj != null) findSignCover4Obj.SetActive(false);
			
		} else {
			if (signCoverSprite1 != null) {
				if (String.IsNullOrEmpty(GameManager.Instance.signSpriteName1)) {
					findSignCover1Obj.SetActive(false);
				} else {
					if (signCoverSprite1 != null) {
						signCoverSprite1.SwitchCollectionAndSprite(collectionData, GameManager.Instance.signSpriteName1);
					}
				}
			}

			if (signCoverSprite2 != null) {
				if (String.IsNullOrEmpty(GameManager.Instance.signSpriteName2)) {
					findSignCover2Obj.SetActive(false);
				} else {
					if (signCoverSprite2 != null) {
						signCoverSprite2.SwitchCollectionAndSprite(collectionData, GameManager.Instance.signSpriteName2);
					}
				}
			}
			
			if (signCoverSprite3 != null) {
				if (String.IsNullOrEmpty(GameManager.Instance.signSpriteName3)) {
					findSignCover3Obj.SetActive(false);
				} else {
					if (signCoverSprite3 != null) {
						signCoverSprite3.SwitchCollectionAndSprite(collectionData, GameManager.Instance.signSpriteName3);
					}
				}
			}
			
			if (signCoverSprite4 != null) {
				if (String.IsNullOrEmpty(GameManager.Instance.signSpriteName4)) {
					findSignCover4Obj.SetActive(false);
				} else {
					if (signCoverSprite4 != null) {
						signCoverSprite4.SwitchCollectionAndSprite(collectionData, GameManager.Instance.signSpriteName4);
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds special behaviours. The intro tutorials give every player a bomb and make every enemy a
	/// bomb thrower. Special-stage and collaboration games gather the mask table, the stage
	/// obstacle and each enemy slot's two function tables, add each behaviour kind to the players,
	/// then assign per-slot functions and the mask.
	/// </summary>
	private void SetSpecialModePlayerInfo() {
		if (TutorialManager.Instance.GetProperty (Tutorial.Category.INTRO) > 0 ||
		    TutorialManager.Instance.GetProperty (Tutorial.Category.INTRO2) > 0) {
			GameManager.SpecialPlayerFunctionTable spfTable = GameManager.Instance.GetSpecialPlayerFunctionTable(1001); // 폭탄양손들기

			for (int i = 0; i < 11; i++) {
				BombPlayer myBomb = new BombPlayer();
				myBomb.myPlayer = player [i];
				player [i].specialPlayer.Add (myBomb);

				BombPlayer enemyBomb = new BombPlayer();
				enemyBomb.myPlayer = enemy [i];
				enemy [i].specialPlayer.Add (enemyBomb);

				enemy[i].GetSpecialPlayer<BombPlayer>().SetThrowBombMan(spfTable);
			}
			return;
		}

		if (GameManager.Instance.specialModeGame || GameManager.Instance.collaboMonsterGame || GameManager.Instance.collaboAnimationGame) {
			GameManager.SpecialPlayerFunctionTable maskSpfTable = null;
			GameManager.ItemMaskCard maskCardTable = GameManager.Instance.GetItemMaskCard(GameManager.Instance.myMaskDeckCode.v);
			if (maskCardTable != null) {
				maskSpfTable = GameManager.Instance.GetSpecialPlayerFunctionTable(maskCardTable.specialFunction);
			}

			GameManager.SpecialPlayerFunctionTable obstcleSpfTable = null;
			GameManager.SpecialStageTeam specialStageTeamTable = null;
			// Entries [0, i] and [1, i] are enemy slot i's two function tables, null when the
			// stage gives none.
			GameManager.SpecialPlayerFunctionTable[,] playerFunctionTable = new GameManager.SpecialPlayerFunctionTable[2, 11];

			if (GameManager.Instance.specialModeGame) {
				GameManager.SpecialStage specialStageTable = GameManager.Instance.GetSpecialStageTable(GameManager.Instance.specialModeStageIndex.v);
				if (specialStageTable != null) {
					obstcleSpfTable = GameManager.Instance.GetSpecialPlayerFunctionTable(specialStageTable.obstcleIndex);
					specialStageTeamTable = GameManager.Instance.GetSpecialStageTeamTable(specialStageTable.teamNumber);
				}
			}

			for (int i = 0; i < 11; ++i) {
				if (specialStageTeamTable != null && specialStageTeamTable.playerFunction1[i] > 0) {
					playerFunctionTable[0, i] = GameManager.Instance.GetSpecialPlayerFunctionTable(specialStageTeamTable.playerFunction1[i]);
				} else {
					playerFunctionTable[0, i] = null;
				}
				if (specialStageTeamTable != null && specialStageTeamTable.playerFunction2[i] > 0) {
					playerFunctionTable[1, i] = GameManager.Instance.GetSpecialPlayerFunctionTable(specialStageTeamTable.playerFunction2[i]);
				} else {
					playerFunctionTable[1, i] = null;
				}
			}

			// 폭탄
			for (int i = 0; i < 11; ++i) {
				// If any source asks for bombs, every player on both teams gets a BombPlayer; the
				// break stops after the first match.
				if ((obstcleSpfTable != null && obstcleSpfTable.IsBomb())
				             || (maskSpfTable != null && maskSpfTable.IsBomb())
				             || (playerFunctionTable[0, i] != null && playerFunctionTable[0, i].IsBomb())
				             || (playerFunctionTable[1, i] != null && playerFunctionTable[1, i].IsBomb())) {
					for (int j = 0; j < 11; ++j) {
						BombPlayer myBomb = new BombPlayer();
						myBomb.myPlayer = player[j];
						player[j].specialPlayer.Add(myBomb);

						BombPlayer enemyBomb = new BombPlayer();
						enemyBomb.myPlayer = enemy[j];
						enemy[j].specialPlayer.Add(enemyBomb);
					}
					break;
				}
			}
			
			// 호박
			for (int i = 0; i < 11; ++i) {
				// Pumpkin, rugby, oil and sparta come only from enemy slot tables and go only to
				// enemies.
				if ((playerFunctionTable[0, i] != null && playerFunctionTable[0, i].IsPumpkin())
				             || (playerFunctionTable[1, i] != null && playerFunctionTable[1, i].IsPumpkin())) {
					for (int j = 0; j < 11; ++j) {
						PumpkinPlayer enemyPumpkin = new PumpkinPlayer();
						enemyPumpkin.myPlayer = enemy[j];
						enemy[j].specialPlayer.Add(enemyPumpkin);
					}
					break;
				}
			}
			
			// 프랑켄
			for (int i = 0; i < 11; ++i) {
				// Franken goes to both teams when any source asks for it; otherwise a thunder mask
				// gives it to enemies only.
				if ((obstcleSpfTable != null && obstcleSpfTable.IsFranken())
				             || (maskSpfTable != null && maskSpfTable.IsFranken())
				             || (playerFunctionTable[0, i] != null && playerFunctionTable[0, i].IsFranken())
				             || (playerFunctionTable[1, i] != null && playerFunctionTable[1, i].IsFranken())) {
					for (int j = 0; j < 11; ++j) {
						FrankenPlayer myFranken = new FrankenPlayer();
						myFranken.myPlayer = player[j];
						player[j].specialPlayer.Add(myFranken);
						
						FrankenPlayer enemyFranken = new FrankenPlayer();
						enemyFranken.myPlayer = enemy[j];
						enemy[j].specialPlayer.Add(enemyFranken);
					}
					break;
				} else if(maskSpfTable != null && maskSpfTable.IsThunder()) {
					for (int j = 0; j < 11; ++j) {
						FrankenPlayer enemyFranken = new FrankenPlayer();
						enemyFranken.myPlayer = enemy[j];
						enemy[j].specialPlayer.Add(enemyFranken);
					}
					break;
				}
			}

			// 럭비
			for (int i = 0; i < 11; ++i) {
				if ((playerFunctionTable[0, i] != null && playerFunctionTable[0, i].IsRugby())
				    || (playerFunctionTable[1, i] != null && playerFunctionTable[1, i].IsRugby())) {
					for (int j = 0; j < 11; ++j) {
						RugbyPlayer enemyRugby = new RugbyPlayer();
						enemyRugby.myPlayer = enemy[j];
						enemy[j].specialPlayer.Add(enemyRugby);
					}
					break;
				}
			}

			// 오일
			for (int i = 0; i < 11; ++i) {
				if ((playerFunctionTable[0, i] != null && playerFunctionTable[0, i].IsOil())
				    || (playerFunctionTable[1, i] != null && playerFunctionTable[1, i].IsOil())) {
					for (int j = 0; j < 11; ++j) {
						OilPlayer enemyOil = new OilPlayer();
						enemyOil.myPlayer = enemy[j];
						enemy[j].specialPlayer.Add(enemyOil);
					}
					break;
				}
			}

			// 스파르타
			for (int i = 0; i < 11; ++i) {
				if ((playerFunctionTable[0, i] != null && playerFunctionTable[0, i].IsSparta())
				    || (playerFunctionTable[1, i] != null && playerFunctionTable[1, i].IsSparta())) {
					for (int j = 0; j < 11; ++j) {
						SpartaPlayer enemySparta = new SpartaPlayer();
						enemySparta.myPlayer = enemy[j];
						enemy[j].specialPlayer.Add(enemySparta);
					}
					break;
				}
			}

			// 파라오
			for (int i = 0; i < 11; ++i) {
				// Pharaoh goes to both teams when any source asks for it.
				if ((obstcleSpfTable != null && obstcleSpfTable.IsPharaoh())
				             || (maskSpfTable != null && maskSpfTable.IsPharaoh())
				             || (playerFunctionTable[0, i] != null && playerFunctionTable[0, i].IsPharaoh())
				             || (playerFunctionTable[1, i] != null && playerFunctionTable[1, i].IsPharaoh())) {
					for (int j = 0; j < 11; ++j) {
						PharaohPlayer myPharaoh = new PharaohPlayer();
						myPharaoh.myPlayer = player[j];
						player[j].specialPlayer.Add(myPharaoh);
						
						PharaohPlayer enemyPharaoh = new PharaohPlayer();
						enemyPharaoh.myPlayer = enemy[j];
						enemy[j].specialPlayer.Add(enemyPharaoh);
					}
					break;
				}
			}

			// 파라오
			for (int i = 0; i < 11; ++i) {
				if ((obstcleSpfTable != null && obstcleSpfTable.IsPharaoh())
				             || (maskSpfTable != null && maskSpfTable.IsPharaoh())
				             || (playerFunctionTable[0, i] != null && playerFunctionTable[0, i].IsPharaoh())
				             || (playerFunctionTable[1, i] != null && playerFunctionTable[1, i].IsPharaoh())) {
					for (int j = 0; j < 11; ++j) {
						PharaohPlayer myPharaoh = new PharaohPlayer();
						myPharaoh.myPlayer = player[j];
						player[j].specialPlayer.Add(myPharaoh);
						
						PharaohPlayer enemyPharaoh = new PharaohPlayer();
						enemyPharaoh.myPlayer = enemy[j];
						enemy[j].specialPlayer.Add(enemyPharaoh);
					}
					break;
				}
			}

			// 미라
			for (int i = 0; i < 11; ++i) {
				// Mummy likewise goes to both teams when any source asks for it.
				if ((obstcleSpfTable != null && obstcleSpfTable.IsMummy())
				    || (maskSpfTable != null && maskSpfTable.IsMummy())
				    || (playerFunctionTable[0, i] != null && playerFunctionTable[0, i].IsMummy())
				    || (playerFunctionTable[1, i] != null && playerFunctionTable[1, i].IsMummy())) {
					for (int j = 0; j < 11; ++j) {
						MummyPlayer myMummy = new MummyPlayer();
						myMummy.myPlayer = player[j];
						player[j].specialPlayer.Add(myMummy);
						
						MummyPlayer enemyMummy = new MummyPlayer();
						enemyMummy.myPlayer = enemy[j];
						enemy[j].specialPlayer.Add(enemyMummy);
					}
					break;
				}
			}

			// 특수 기능 할당
			for (int i = 0; i < 11; ++i) {
				// Each slot function type is routed to the matching behaviour on enemy i, added by
				// the blocks above.
				for (int j = 0; j < 2; ++j) {
					if (playerFunctionTable[j, i] != null) {
						if (playerFunctionTable[j, i].functionType == 1000) enemy[i].GetSpecialPlayer<BombPlayer>().SetThrowBombMan(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1001) enemy[i].GetSpecialPlayer<BombPlayer>().SetSuicideBombMan(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1002) enemy[i].GetSpecialPlayer<PumpkinPlayer>().SetRollPumpkinMan(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1003) enemy[i].GetSpecialPlayer<PumpkinPlayer>().SetThrowPumpkinMan(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1005) enemy[i].GetSpecialPlayer<FrankenPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1004) enemy[i].GetSpecialPlayer<FrankenPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1006) enemy[i].GetSpecialPlayer<RugbyPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1007) enemy[i].GetSpecialPlayer<RugbyPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1008) enemy[i].GetSpecialPlayer<RugbyPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1011) enemy[i].GetSpecialPlayer<OilPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1010) enemy[i].GetSpecialPlayer<OilPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1009) enemy[i].GetSpecialPlayer<OilPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1014) enemy[i].GetSpecialPlayer<SpartaPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1013) enemy[i].GetSpecialPlayer<SpartaPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1012) enemy[i].GetSpecialPlayer<SpartaPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1020) enemy[i].GetSpecialPlayer<PharaohPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1019) enemy[i].GetSpecialPlayer<PharaohPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1018) enemy[i].GetSpecialPlayer<MummyPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1017) enemy[i].GetSpecialPlayer<MummyPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
						else if (playerFunctionTable[j, i].functionType == 1016) enemy[i].GetSpecialPlayer<MummyPlayer>().SetSpecialFunction(playerFunctionTable[j, i]);
					}
				}
			}

			// 마스크
			if (maskSpfTable != null) {
				// One mask object is shared by all 11 of our players; type 5011 instead puts a
				// debuff on every enemy.
				if(maskSpfTable.functionType == 5001) {
					MaskBomb bomb = new MaskBomb();
					bomb.bMyTeam = true;
					bomb.specialPlayerFunctionTable = maskSpfTable;
					for (int i = 0; i < 11; ++i) {
						player[i].specialMask = bomb;
					}
				} else if(maskSpfTable.functionType == 5002) {
					MaskPumpkin pumpkin = new MaskPumpkin();
					pumpkin.bMyTeam = true;
					pumpkin.specialPlayerFunctionTable = maskSpfTable;
					for (int i = 0; i < 11; ++i) {
						player[i].specialMask = pumpkin;
					}
				} else if(maskSpfTable.functionType == 5003) {
					MaskFranken franken = new MaskFranken();
					franken.bMyTeam = true;
					franken.specialPlayerFunctionTable = maskSpfTable;
					for (int i = 0; i < 11; ++i) {
						player[i].specialMask = franken;
					}					
				} else if(maskSpfTable.functionType == 5004) {
					MaskRugby rugby = new MaskRugby();
					rugby.bMyTeam = true;
					rugby.specialPlayerFunctionTable = maskSpfTable;
					for (int i = 0; i < 11; ++i) {
						player[i].specialMask = rugby;
					}
				} else if(maskSpfTable.functionType == 5005) {
					MaskThunder thunder = new MaskThunder();
					thunder.bMyTeam = true;
					thunder.specialPlayerFunctionTable = maskSpfTable;
					for (int i = 0; i < 11; ++i) {
						player[i].specialMask = thunder;
					}
				} else if(maskSpfTable.functionType == 5010) {
					MaskKaksi kaksi = new MaskKaksi();
					kaksi.bMyTeam = true;
					kaksi.specialPlayerFunctionTable = maskSpfTable;
					for (int i = 0; i < 11; ++i) {
						player[i].specialMask = kaksi;
					}				
				} else if(maskSpfTable.functionType == 5006) {
					MaskOil oil = new MaskOil();
					oil.bMyTeam = true;
					oil.specialPlayerFunctionTable = maskSpfTable;
					for (int i = 0; i < 11; ++i) {
						player[i].specialMask = oil;
					}		
				} else if(maskSpfTable.functionType == 5007) {
					MaskSparta sparta = new MaskSparta();
					sparta.bMyTeam = true;
					sparta.specialPlayerFunctionTable = maskSpfTable;
					for (int i = 0; i < 11; ++i) {
						player[i].specialMask = sparta;
					}					
				} else if(maskSpfTable.functionType == 5009) {
					MaskPharaoh pharaoh = new MaskPharaoh();
					pharaoh.bMyTeam = true;
					pharaoh.specialPlayerFunctionTable = maskSpfTable;
					for (int i = 0; i < 11; ++i) {
						player[i].specialMask = pharaoh;
					}
				} else if(maskSpfTable.functionType == 5008) {
					MaskMummy mummy = new MaskMummy();
					mummy.bMyTeam = true;
					mummy.specialPlayerFunctionTable = maskSpfTable;
					for (int i = 0; i < 11; ++i) {
						player[i].specialMask = mummy;
					}				
				} else if(maskSpfTable.functionType == 5011) {
					for (int i = 0; i < 11; ++i) {
						enemy[i].SetSpecialDebuff(maskSpfTable, -1.0f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Skipped in fast simulation; otherwise the effect starts after delayTime.
	/// </summary>
	public void StartGoalinEffect(float delayTime, int goalinPlayerIndex) {
		// 빠른경기모드는 이펙트가 필요 없음.
		if(GameManager.Instance.fastSimulation) return;

		StartCoroutine(WaitStartGoalinEffect(delayTime, goalinPlayerIndex));
	}

	/// <summary>
	/// Shows the cut-in and starts its goal-in effect; a delay of zero or less starts it in the
	/// same frame.
	/// </summary>
	IEnumerator WaitStartGoalinEffect(float delayTime, int goalinPlayerIndex) {
		if (delayTime > 0) {
			yield return new WaitForSeconds(delayTime);
		}
		changeModeComponent.gameObject.SetActive(true);
		changeModeComponent.StartGoalInEffect(goalinPlayerIndex);
	}

	/// <summary>
	/// Hides the cut-in again.
	/// </summary>
	public void EndGoalinEffect() {
		changeModeComponent.gameObject.SetActive(false);
	}

	/// <summary>
	/// False before teams exist; true while any of the 22 still carries the kick-off kicker flag.
	/// </summary>
	public bool WaitKickOffKickerPass() {	//!< 킥을 선수가 패스를 하여서 볼 소유권을 아직 넘겨주지 않았으면 true
		if (player == null || enemy == null) return false;
		for (int i = 0 ; i < 11; i++) {
			if (player[i].bKickOffKicker) {
				return true;
			}
			if (enemy[i].bKickOffKicker) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Match seconds of the current half.
	/// </summary>
	public float GetCurrentPlayTime() {
		return play_Time.v * time_variable.v;
	}

	/// <summary>
	/// Clock multiplier: one real second is 30 match seconds, so a 45-minute half lasts 90 real
	/// seconds. It is static and shared by every instance.
	/// </summary>
	public static SecurityFloat time_variable = new SecurityFloat(30.0f); // 플레이 시간 배율

	/// <summary>
	/// Draws the line at the deepest outfield defender when an attacker is beyond it and the ball
	/// carrier is not the foremost attacker.
	/// </summary>
	private void UpdateOffsideLine() { // 공격 인원에 대하여 공격을 가할 때 오프사이드 라인 그리기
		if (MultiGameManager.IsMultiGame()) {
			if (!MultiGameManager.MultiGameMaster() || MultiGameManager.IsBigMatchReplay()) return;
		}

		if (playState == InPlay.FIRST_HALF || playState == InPlay.SECOND_HALF) {
			Player[] attackTeam = null;
			Player[] defenseTeam = null;
			// In multiplayer the attacking side is whichever has bAttacking; single-player shows
			// the line only for our attacks.
			if (MultiGameManager.IsMultiGame()) {
				if (player[0].bAttacking) {
					attackTeam = player; defenseTeam = enemy;
				} else if (enemy[0].bAttacking) {
					attackTeam = enemy; defenseTeam = player;
				}
			} else {
				attackTeam = player; defenseTeam = enemy;
			}

			// No line without an attacking side, or while the ball is a shot.
			if (attackTeam == null || ! attackTeam[0].bAttacking || ball.IsShootingBall()) {
				if (MultiGameManager.IsMultiGame()) {
					multiGameShowOffsideLine = false;
				} else if (offsideLineSprite.gameObject.activeSelf) {
					offsideLineSprite.gameObject.SetActive(false);
				} 
				return;
			}

			// The start values sit at the far end, so the first comparison always replaces them.
			float maxX = 0.0f;
			float ballX = 0.0f;
			float minX = 0.0f;
			if (defenseTeam[0].bAttackDirectionIsLeft)
			{
				maxX = float.MinValue;
				ballX = float.MinValue;
				minX = float.MinValue;
			}
			else
			{
				maxX = float.MaxValue;
				ballX = float.MaxValue;
				minX = float.MaxValue;
			}

			// maxX ends as the foremost outfield attacker toward goal and minX as the deepest
			// outfield defender; goalkeepers are ignored.
			for (int i = 0 ; i < 11; i++) {
				if (attackTeam[i].myPositionType != Player.PositionType.GOALKEEPER) {

					Vector3 attackPos = attackTeam[i].transform.localPosition;
					if (!attackTeam[i].bAttackDirectionIsLeft) {
						if (attackPos.x > maxX) {
							maxX = attackPos.x;
						}
					} else {
						if (attackPos.x < maxX) {
							maxX = attackPos.x;
						}
					}
				}

				if (defenseTeam[i].myPositionType != Player.PositionType.GOALKEEPER) {
					Vector3 defensePos = defenseTeam[i].transform.localPosition;
					if (defenseTeam[i].bAttackDirectionIsLeft) {
						if (defensePos.x > minX) {
							minX = defensePos.x;
						}
					} else {
						if (defensePos.x < minX) {
							minX = defensePos.x;
						}
					}
				}
			}

			// ballX is the carrier's x only when the attacking side owns the ball.
			if (ball.owner != null && ball.owner.bMyTeam == attackTeam[0].bMyTeam) {
				ballX = ball.owner.transform.localPosition.x;
			}

			// Carrier level with or ahead of every attacker: hide the line.
			if (attackTeam [0].bAttackDirectionIsLeft) {
				if (ballX <= maxX) {
					if(MultiGameManager.IsMultiGame()) {
						multiGameShowOffsideLine = false;
					} else if(offsideLineSprite.gameObject.activeSelf) {
						offsideLineSprite.gameObject.SetActive(false);
					}
					return;
				}
			} else {
				if (ballX >= maxX) {
					if(MultiGameManager.IsMultiGame()) {
						multiGameShowOffsideLine = false;
					} else if(offsideLineSprite.gameObject.activeSelf) {
						offsideLineSprite.gameObject.SetActive(false);
					}
					return;
				}
			}

			// Example attacking +x: attackers up to 40, deepest defender 35 and carrier at 10 put
			// the line at 35; a carrier beyond the defender takes the line instead.
			if ((attackTeam[0].bAttackDirectionIsLeft && maxX < minX) || (!attackTeam[0].bAttackDirectionIsLeft && maxX > minX)) { // 오프사이드라인 이후에 상대방 공격 진영에 1명 뿐임. 오프사이드 규칙 상.
				if (attackTeam [0].bAttackDirectionIsLeft) {
					if (ballX < minX) {
						minX = ballX; // 가장 먼저 공격진영에 들어간 사람이 있으면 그 사람으로 화살표표시.
					}
				} else {
					if (ballX > minX) {
						minX = ballX; // 가장 먼저 공격진영에 들어간 사람이 있으면 그 사람으로 화살표표시.
					}
				}
				
				// Single mode maps the line x to a field rate and draws a vertical line across the
				// field.
				if(GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE) {
					float resultx = 0.0f;
					float resulty = 0.0f;
					float resultz = 0.0f;
					ball.GetFieldRateByPos(new Vector3(minX, 0.0f, 0.0f), out resultx, out resulty, out resultz);
					float halfWidth = (ball.mini2DFieldRightTopX - ball.mini2DFieldLeftTopX) * 0.5f;
					float nextHorizontlyCenterX = ball.mini2DFieldLeftTopX + halfWidth;
					if(MultiGameManager.IsMultiGame()) {
						multiGameOffsideLineX = nextHorizontlyCenterX + (halfWidth * resultx);
					} else {
						offsideLineSprite.dimensions = new Vector2(4.0f, ball.mini2DFieldTopY - ball.mini2DFieldBottomY);
						offsideLineSprite.transform.localPosition = new Vector3(nextHorizontlyCenterX + (halfWidth * resultx), ball.mini2DFieldCenterY, 60.0f);
					}
				} else if(GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE) {
					// Battle mode has different top and bottom widths, so the line is slanted:
					// both ends are computed, and the sprite is placed at their midpoint and
					// rotated by their angle plus 90 degrees.
					float resultx = 0.0f;
					float resulty = 0.0f;
					float resultz = 0.0f;
					ball.GetFieldRateByPos(new Vector3(minX, 0.0f, 0.0f), out resultx, out resulty, out resultz);
					
					float halfTopWidth = (ball.mini2DFieldRightTopX - ball.mini2DFieldLeftTopX) * 0.5f;
					float halfBottomWidth = (ball.mini2DFieldRightBottomX - ball.mini2DFieldLeftBottomX) * 0.5f;

					float nextHorizontlyCenterX = ball.mini2DFieldLeftTopX + halfTopWidth;
					float lineTopX = nextHorizontlyCenterX + halfTopWidth * resultx;
					float lineBottomX = nextHorizontlyCenterX + halfBottomWidth * resultx;

					Vector2 lineTop = new Vector2(lineTopX, ball.mini2DFieldTopY);
					Vector2 lineBottom = new Vector2(lineBottomX, ball.mini2DFieldBottomY);
					Vector2 lineDir = lineTop - lineBottom;
					
					float lineAngle = Mathf.Atan2(ball.mini2DFieldTopY - ball.mini2DFieldBottomY, lineTopX - lineBottomX) * 180.0f / Mathf.PI;
					lineAngle += 90.0f;

					float finalH = lineDir.magnitude;
					Vector2 center = lineBottom + lineDir.normalized * finalH * 0.5f;
					if(MultiGameManager.IsMultiGame()) {
						multiGameOffsideLineX = center.x;
					} else {
						offsideLineSprite.dimensions = new Vector2(4.0f, finalH);
						offsideLineSprite.transform.localPosition = new Vector3(center.x, center.y, 60.0f);
						offsideLineSprite.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, lineAngle);
					}
				}

				// Records the side, then shows the line.
				multiGameShowOffsideMyTeam = attackTeam [0].bMyTeam;
				if(MultiGameManager.IsMultiGame()) {
					multiGameShowOffsideLine = true;
				} else if (!offsideLineSprite.gameObject.activeSelf) {
					offsideLineSprite.gameObject.SetActive(true);
				}
			} else {
				if(MultiGameManager.IsMultiGame()) {
					multiGameShowOffsideLine = false;
				} else if (offsideLineSprite.gameObject.activeSelf) {
					offsideLineSprite.gameObject.SetActive(false);
				}
			}
		} else {
			if(MultiGameManager.IsMultiGame()) {
				multiGameShowOffsideLine = false;
			} else if (offsideLineSprite.gameObject.activeSelf) {
				offsideLineSprite.gameObject.SetActive(false);
			}
		}
	}
}
