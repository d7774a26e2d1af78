/*
 * Runs a tap-timing shooting minigame: balls fly toward eight touch slots, and the player taps
 * them to damage a keeper across successive stages. Update launches balls in groups, choosing
 * their slots with MakeBallMoveTargetIndex or its fever variant, and hands each ball to
 * MiniGame_Ball and a matching touch area to MiniGame_UI. TouchShoot and TouchMiss then judge taps
 * and missed balls, updating keeper HP, user HP, score, combo speed and the fever gauge. Keeper HP
 * at zero clears the stage, and StageReady sets up the next one; user HP at zero reserves finish
 * balls whose results multiply the total score before GameOverProcess and the result request.
 * Start calls Initialize, which must build the ball component, sprite tables and effects before
 * Update launches anything, and KickOff stays false until StageStart runs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class MiniGame : MonoBehaviour
{
	/// <summary>
	/// This value does more than its name says: it caps the dex, power and HP levels at 20,
	/// multiplies the power level in GetAdditionalScore, and is compared with the starting-combo
	/// boost in Initialize.
	/// </summary>
	private const int MaxFeverBallCount = 20;
	/// <summary>
	/// Returned by GeMaxBallCount, and it also sizes the monster table in
	/// ChangeKeeperSpriteCollection, so keeper looks repeat every eleven stages.
	/// </summary>
	private const int MaxBallCount = 11;

	/// <summary>
	/// User HP lost for a BAD touch outside fever and for each real (non-fake) ball that TouchMiss
	/// reports; UpdateUserHp still ignores it during fever and in tutorial scenes 2 and 3.
	/// </summary>
	private const int UserDamagePerBad = 5;

	/// <summary>
	/// Returned by GetMaxTouchCount; the slot arrays below hold eight entries, indices 0 to 7.
	/// </summary>
	private const int MaxTouchCount = 8;

	/// <summary>
	/// Compared with the fake-ball flag that Shoot fills in: a MISS on a bomb starts the bomb
	/// penalty, while any other flag value plays the balloon effect.
	/// </summary>
	public const int FAKEBALL_BOMB = 0;
	public const int FAKEBALL_BALLOON = 1;

	/// <summary>
	/// Scene numbers reported through OnEnterTutorialCut; the checks in this class compare
	/// mTutorialScene with the same numbers written as literals.
	/// </summary>
	private const int TUTORIAL_SCENE_FIRST_TRY = 2;
	private const int TUTORIAL_SCENE_SECOND_TRY = 3;
	private const int TUTORIAL_SCENE_FEVER = 4;
	private const int TUTORIAL_SCENE_HP = 5;
	private const int TUTORIAL_SCENE_PLAY = 6;
	private const int TUTORIAL_SCENE_FINALKICK_READY = 7;
	private const int TUTORIAL_SCENE_FINALKICK = 8;
	private const int TUTORIAL_SCENE_END = 9;

	private const int TUTORIAL_STATE_START = 1;
	private const int TUTORIAL_STATE_TOSS_ONCE = 2;
	private const int TUTORIAL_STATE_WAIT_TOUCH = 3;
	private const int TUTORIAL_STATE_PLAY = 3;

	/// <summary>
	/// Starts at 1 and is raised by StageClear. It raises ball speed, shortens reload time,
	/// increases keeper max HP and the fake-ball chance, and its parity picks which keeper sprite
	/// is current.
	/// </summary>
	public SecurityInt StageCount = new SecurityInt(1);

	/// <summary>
	/// Recomputed in UpdateComboSpeed as ComboSuccessGroupCount / 3 + 1 + AddComboSpeed and kept at
	/// least 1; higher values shorten both ball arrival time and reload time.
	/// </summary>
	private SecurityInt ComboSpeed = new SecurityInt(1);
	/// <summary>
	/// Set to 2 in Initialize when the starting-combo boost equals 20, and cleared by the first
	/// failed group in UpdateComboSpeed.
	/// </summary>
	public SecurityInt AddComboSpeed = new SecurityInt(0);

	public SecurityInt MaxComboCount = new SecurityInt(0);
	public SecurityInt MaxPerfectCount = new SecurityInt(0);

	/// <summary>
	/// Screen-to-reference scale against a 1280x720 layout; auto-play uses it to turn touch-area
	/// positions into screen pixels.
	/// </summary>
	public SecurityFloat ResX = new SecurityFloat(0.0f);
	public SecurityFloat ResY = new SecurityFloat(0.0f);

	private GameObject Kicker_FinKick_EF;
	private GameObject GoalPostObject;
	
	private GameObject Minigame_Fevertime_Background;
	private GameObject Minigame_Kicker_Bomb_EF;

    private MiniGame_Ball BallScript;

    //KickerObject
    public tk2dSprite KickerSprite;

    public tk2dSprite KickerShadowSprite;

    public tk2dSprite[] KeeperSprite;

    public tk2dSprite KeeperShadowSprite;

    public GameObject KickerObject;

    public GameObject KeeperObject;

    public GameObject MiniGameCamera;

    /// <summary>
    /// Per-touch combo: it grows by BoostManager.hitComboUp for each GOOD, GREAT or PERFECT, and
    /// resets to 0 on a BAD or MISS outside fever unless passFirstBad absorbs it.
    /// </summary>
    private SecurityInt ComboCount = new SecurityInt(0);

    /// <summary>
    /// Set to GetKeeperMaxHp in StageReady and lowered by ball damage; at zero or below,
    /// StageClearCheck reports a clear unless finish shooting is reserved.
    /// </summary>
    private SecurityInt KeeperHp = new SecurityInt(0);

    /// <summary>
    /// Grows by the frame time while launching is allowed. When it reaches NextBallReloadTime and
    /// the target slot is free, the next ball launches and this timer resets to 0.
    /// </summary>
    private SecurityFloat BallReloadElapsedTime = new SecurityFloat(0.0f);

    private SecurityFloat NextBallReloadTime = new SecurityFloat(0.0f);

    private SecurityFloat BallDamage = new SecurityFloat(0.0f);

    /// <summary>
    /// Score gained in the current stage only; StageClear resets it to 0.
    /// </summary>
    private SecurityFloat StageScore = new SecurityFloat(0.0f);

    /// <summary>
    /// Copy of TotalScore after each regular shot. Finish-ball multipliers do not touch it, so the
    /// result request receives both the pre-multiplier and the final total.
    /// </summary>
    private SecurityFloat PrevFinalKickScore = new SecurityFloat(0.0f);

    public SecurityFloat TotalScore = new SecurityFloat(0.0f);

    /// <summary>
    /// Grows while ComboCount is above 1, and is added to each shot score through GetComboScore.
    /// </summary>
    private SecurityFloat ComboScore = new SecurityFloat(0.0f);

    /// <summary>
    /// After a bomb touch, taps and the idle kicker pose are blocked until this many seconds have
    /// passed.
    /// </summary>
    private SecurityFloat BombTouchPenaltyTime = new SecurityFloat(1.0f);

    private SecurityFloat BombTouchElapsedTime = new SecurityFloat(0.0f);

    private bool bBGM = true;

    public SecurityInt MaxComboSuccessGroupCount = new SecurityInt(6);

    /// <summary>
    /// Slot of the last ball in the current group. Outside fever, that ball waits twice the reload
    /// time, and creating its touch area counts toward ComboSuccessGroupCountforTouchArea.
    /// </summary>
    private SecurityInt LastTargetIndex = new SecurityInt(-1);

    //마지막 공보다 함께 나온 공이 후에 나올 수도 있기 때문에 이전 마지막 공을 하나 더 기억해 둬야한다.
    private SecurityInt PrevLastTargetIndex = new SecurityInt(-1);

    /// <summary>
    /// Balls of the current group still waiting to launch. When it reaches 0, Update starts the
    /// pause before building the next group.
    /// </summary>
    private SecurityInt GroupBallCount = new SecurityInt(0);

    /// <summary>
    /// Size of the current group: 1 in tutorial scenes 2 and 3 and for finish balls, 4 when fever
    /// starts, otherwise 3 to 5 from GetGroupBallCount.
    /// </summary>
    private SecurityInt MaxGroupBallCount = new SecurityInt(0);

    /// <summary>
    /// Slots the previous group did not target, packed to the front and padded with -1. The next
    /// group draws from these first, so consecutive groups tend to cover different slots;
    /// Initialize fills it with 0 to 7.
    /// </summary>
    private int[] PrevGroupBallUnTargetIndex = new int[8];

    /// <summary>
    /// Target slot of each ball in the current group in launch order; entries past the group size
    /// are -1 after MakeBallMoveTargetIndex.
    /// </summary>
    private int[] GroupBallTargetIndex = new int[8];

    /// <summary>
    /// Number of groups fully hit. On a failure it drops by its remainder mod 3 plus 3, removing
    /// one speed tier: 7 becomes 3, so ComboSpeed falls from 3 to 2.
    /// </summary>
    private SecurityInt ComboSuccessGroupCount = new SecurityInt(0);
    /// <summary>
    /// Increased when the last ball of a group gets its touch area, and reset on failure. It is
    /// passed to CreateTouchArea, and above 3 it lets GREAT touches shake the screen as well as
    /// PERFECT ones.
    /// </summary>
    private SecurityInt ComboSuccessGroupCountforTouchArea = new SecurityInt(0);

    /// <summary>
    /// Successful touches in the current group. On the group's final touch, TouchShoot compares it
    /// with the ball count from the UI to detect a full group combo.
    /// </summary>
    private SecurityInt TouchSuccessCount = new SecurityInt(0);

    private SecurityFloat GroupBallReloadElapsedTime = new SecurityFloat(0.0f);

    /// <summary>
    /// Pause between groups: 0.5 s normally, 0 when fever starts, and 2 s while fever is ending.
    /// </summary>
    private SecurityFloat NextBallGroupReloadTime = new SecurityFloat(0.5f);

    /// <summary>
    /// Finish balls launched after user HP reaches 0; CheckLastFinishBall treats one as the last,
    /// or two with the lastChance boost.
    /// </summary>
    private SecurityInt FinishBallCount = new SecurityInt(0);

    /// <summary>
    /// Fever gauge from 0 to 100; reaching 100 reserves fever in UpdateFeverValue.
    /// </summary>
    public SecurityInt FeverValue = new SecurityInt(0);

    /// <summary>
    /// Counts fever balls from 1 and is passed to CreateTouchArea as the touch-area state during
    /// fever; it returns to 1 when fever ends.
    /// </summary>
    private SecurityInt FeverBallCount = new SecurityInt(1);

    private SecurityFloat FeverTimeLength = new SecurityFloat(8f);

    private SecurityFloat FeverElapsedTime = new SecurityFloat(0.0f);

    /// <summary>
    /// Time of the last stage clear; Update turns KickOff back on 5 s after it.
    /// </summary>
    private SecurityFloat ShowStageClearMessageTime = new SecurityFloat(0.0f);

    /// <summary>
    /// Time of GameOverProcess; the result request or tutorial progress follows 3 s later.
    /// </summary>
    private SecurityFloat GameOverTime = new SecurityFloat(0.0f);

    /// <summary>
    /// Stamped by SetKicerShootPosition; once more than 0.3 s have passed, Update restores the idle
    /// kicker sprite.
    /// </summary>
    private SecurityFloat LastShootTime = new SecurityFloat(0.0f);

    /// <summary>
    /// Stamped by SetKeeperSprite, so hit sprites show for at least 0.3 s before Update switches to
    /// groggy or idle.
    /// </summary>
    private SecurityFloat LastHitTime = new SecurityFloat(0.0f);

    private SecurityFloat BGVolume = new SecurityFloat(0.0f);

    /// <summary>
    /// Read from the kicker card in Initialize: the speed ability raises critical chance, and the
    /// shoot ability adds 0.2 damage per point.
    /// </summary>
    private SecurityFloat PlayerCardAbility_Speed = new SecurityFloat(0.0f);
    private SecurityFloat PlayerCardAbility_Shoot = new SecurityFloat(0.0f);
    private SecurityFloat PlayerCardAbility_Stamina = new SecurityFloat(0.0f);

    private SecurityInt MonsterCount = new SecurityInt(0);

    /// <summary>
    /// Reduced by the per-second drain and by BAD touches or missed balls outside fever; at 0 or
    /// below, UpdateUserHp reserves finish shooting.
    /// </summary>
    public SecurityFloat UserHp = new SecurityFloat(0.0f);

    /// <summary>
    /// Taken from mini-game data table 0 and applied once per accumulated second in Update.
    /// </summary>
    private SecurityInt UserDamagePerSecond = new SecurityInt(0);
    private SecurityFloat UserDamageElpasedTime = new SecurityFloat(0.0f);
	/// <summary>
	/// Set by PerfectTouchForAutoPlay; Update then sends one synthetic tap to this touch area and
	/// clears the request.
	/// </summary>
	int PerfectTouchIndex = -1;
	bool bTouchNowForAutoPlay = false;
	public bool bAutoPlay = false;

	/// <summary>
	/// Grows while the next ball waits for an occupied slot, and is reset when a ball launches.
	/// </summary>
	private SecurityFloat CheckUsingTime = new SecurityFloat(0.0f);

    /// <summary>
    /// BallSpeedControlValue is added to the computed arrival time and BallIntervalControlValue to
    /// the reload time; both start at 0.
    /// </summary>
    private SecurityFloat FeverBallSpeedControlValue = new SecurityFloat(0.0f);
    private SecurityFloat BallSpeedControlValue = new SecurityFloat(0.0f);
    private SecurityFloat BallIntervalControlValue = new SecurityFloat(0.0f);

    public int GetMaxTouchCount()
    {
        return MaxTouchCount;
    }

    public int GeMaxBallCount()
    {
        return MaxBallCount;
    }

    private static MiniGame _instance = null;
    /// <summary>
    /// Finds an existing MiniGame in the scene on first access, or creates one on a new GameObject;
    /// OnDestroy clears the cache so the next access searches again.
    /// </summary>
    public static MiniGame Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(MiniGame)) as MiniGame;
                if (_instance == null)
                {
                    _instance = new GameObject("MiniGameObject", typeof(MiniGame)).GetComponent<MiniGame>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Clears the tutorial flag and allows taps before Start's Initialize decides the real
        // tutorial state.
        mTutorial = false;
        mClickable = true;
    }

    // Use this for initialization
    void Start()
    {
        // Builds the whole game state on the first frame; Update's launching depends on the
        // BallScript created here.
        Initialize();
    }

    void OnDestroy()
    {
        // Clears the singleton so Instance does not return a destroyed component.
        _instance = null;
    }

	private bool mTutorial = false;
    public bool isTutorial
    {
        get { return mTutorial; }
    }

    private bool mAttention = true;
    private float minFps = 100f;

    float fpsLastTime = 0;

    int fpsOutputCount;

    int fpsCount = 0;

    float avgFps = 0;

    float fpsCheckCounter = 0;

	private bool mClickable;

    // Update is called once per frame
    void Update()
    {
        // While paused, the rest of Update does not run, so timers, ball launches and HP drain
        // freeze; only tutorial clicks are checked.
        if (isPaused)
        {
            if (isTutorial)
            {
                CheckClickOnTutorial();
            }
            
            return;
        }

        // Counts frames per second of real time: avgFps sums the per-second counts, and
        // fpsCheckCounter counts how many seconds were summed.
        fpsCount++;
        if (Time.realtimeSinceStartup - fpsLastTime >= 1f)
        {
            fpsOutputCount = fpsCount;
            fpsLastTime = Time.realtimeSinceStartup;
            avgFps += fpsCount;

            fpsCount = 0;
            fpsCheckCounter++;
        }

        // The bomb penalty ends once its elapsed time passes BombTouchPenaltyTime, and the timer
        // restarts from 0 for the next bomb.
        if (bBombTouch)
        {
            BombTouchElapsedTime.v += Time.deltaTime;

            if (BombTouchElapsedTime.v > BombTouchPenaltyTime.v)
            {
                bBombTouch = false;
                BombTouchElapsedTime.v = 0;
            }
        }
	
		if(!bAutoPlay)
		{
			// A manual tap counts only while play is running: not game over, no stage clear
			// pending, kick-off active, no bomb penalty, and taps allowed by the tutorial.
			if (Input.GetMouseButtonDown(0) && !GameOver && !bStageClear && KickOff && !bBombTouch && mClickable)
			{
				TouchShoot(Input.mousePosition);
			}
		}
		else 
		{
			// Auto-play taps only after PerfectTouchForAutoPlay has named a touch area, under the
			// same play conditions as manual taps.
			if(bTouchNowForAutoPlay && !GameOver && !bStageClear && KickOff && !bBombTouch && PerfectTouchIndex != -1)
			{
				// Converts a centred UI position to screen pixels: on 1920x1080, ResX is 1.5, so
				// area x = 100 becomes 100 * 1.5 + 960 = 1110.
				Vector3 fakeMousePosition = new Vector3(MiniGame_UI.Instance.TouchAreaPosition[PerfectTouchIndex].x * ResX.v + Screen.width/2, MiniGame_UI.Instance.TouchAreaPosition[PerfectTouchIndex].y * ResY.v + Screen.height/2, 0);

				TouchShoot(fakeMousePosition);
				bTouchNowForAutoPlay = false;
			}
		}

        if (bFeverTimeStart)
        {
            FeverElapsedTime.v += Time.deltaTime;

            // Fever ends in two steps. Once 8 s have passed and the current group has fully
            // launched, the group pause becomes 2 s; fever then stops after the last touch
            // resolves and more than 10 s (8 + 2) have passed.
            if (FeverElapsedTime.v >= FeverTimeLength.v && GroupBallCount.v <= 0)
            {
                NextBallGroupReloadTime.v = 2f;

                if (bLastTouchCheckComplete && FeverElapsedTime.v > FeverTimeLength.v + NextBallGroupReloadTime.v)
                {
                    // Resets every fever flag and the fever ball count, and clears both fever slot
                    // sets, so the next fever reseeds its slots.
                    bFeverMentPlayed = false;

                    bFeverTimeStart = false;
                    bFeverTimeReservation = false;
                    bLastTouchCheckComplete = false;

                    FeverElapsedTime.v = 0;
                    FeverBallCount.v = 1;
                    FeverStop();
					ClearFeverTargetIndex();
					// Tutorial scene 4 waits for the end of fever before advancing.
					if(mTutorialScene == 4)
					{
						// 튜토리얼 시점
						PauseAndProgressTutorial();
					}
                }
            }
        }

        //한묶음 공 생성 처리부
        if (GroupBallCount.v <= 0)
        {

            // Returning here ends the whole Update for this frame. Ball launching, HP drain, the
            // stage-clear and game-over timers and the idle poses below all wait until the group
            // pause has elapsed.
            GroupBallReloadElapsedTime.v += Time.deltaTime;

            if (GroupBallReloadElapsedTime.v < NextBallGroupReloadTime.v)
            {
                return;
            }

            GroupBallReloadElapsedTime.v = 0f;

            // A reserved fever turns the next group into four balls with no pause between groups,
            // and fever starts from here.
            if (bFeverTimeReservation)
            {
                MaxGroupBallCount.v = 4;
                NextBallGroupReloadTime.v = 0f;
                bFeverTimeStart = true;
            }
            else
            {
                if (isTutorial)
                {
                    // In tutorial scenes 2 and 3, each group is a single ball.
                    if (mTutorialScene == 2 || mTutorialScene == 3)
                    {
                        MaxGroupBallCount.v = 1;
                        NextBallReloadTime.v = 4f;
                    }
                    else
                    {
                        MaxGroupBallCount.v = GetGroupBallCount();
                        NextBallGroupReloadTime.v = 0.5f;
                    }
                }
                else
                {
                    MaxGroupBallCount.v = GetGroupBallCount();
                    NextBallGroupReloadTime.v = 0.5f;
                }
            }

            //groupball 수량 -> 위에서 result로 생성
            GroupBallCount.v = MaxGroupBallCount.v;

            //그룹으로 생성해야 할 볼의 타겟 터치 위치를 배열에 저장
            if(!bFeverTimeReservation)
                MakeBallMoveTargetIndex(MaxGroupBallCount.v);
            else 
                MakeBallMoveTargetIndexForFever();

            // The previous last slot is kept because balls of the old group can still be in flight
            // after the new group is built. TouchMiss outside fever compares against it.
            PrevLastTargetIndex.v = LastTargetIndex.v;

            // The last ball's slot is the final entry of the group: a group of 4 uses
            // GroupBallTargetIndex[3].
            LastTargetIndex.v = GroupBallTargetIndex[MaxGroupBallCount.v - 1];

            // After user HP runs out, each group becomes one finish ball. Before the first finish
            // ball, WaitFinishEffectEnd is set, which blocks launching in the check below until it
            // is cleared.
            if(bFinishShootingReservation)
            {
                MaxGroupBallCount.v = 1;
                GroupBallCount.v = 1;
                NextBallGroupReloadTime.v = 0.5f;
                bFinishBallStart = true;

                if(FinishBallCount.v < 1)
                {
                    WaitFinishEffectEnd = true;
                }
                else 
                {
                    WaitFinishEffectEnd = false;
                }
                
                
                // Once the last finish ball is out, a pending fever is cancelled.
                if(CheckLastFinishBall())
                {
                    bFeverTimeReservation = false;
                }
            }
		}

		BallReloadElapsedTime.v += Time.deltaTime;
		// Launching needs kick-off, a keeper still standing, finish balls left, and no wait for
		// the finish effect.
		if (KickOff && !StageClearCheck()&& !CheckLastFinishBall() && !WaitFinishEffectEnd)
		{
            int ballTargetIndex = 0;
            // Finish balls and tutorial scene 2 aim at slot 2; otherwise the ball takes the next
            // entry in launch order, e.g. group size 4 with 3 left gives index 1.
            if (bFinishBallStart || mTutorialScene == 2)
            {
                ballTargetIndex = 2;
            }
            else 
            {
                ballTargetIndex = GroupBallTargetIndex[MaxGroupBallCount.v - GroupBallCount.v];
            }

            // A ball aimed at the previous group's last slot re-opens the last-touch check, so
            // fever and finish handling wait for that touch.
            if (ballTargetIndex == PrevLastTargetIndex.v)
            {
                bLastTouchCheckComplete = false;
            }

            // Outside fever, the last ball of a group waits twice the reload time; at stage 1 with
            // ComboSpeed 1 that is 0.625 s for other balls and 1.25 s for the last.
            if (bFeverTimeStart)
            {
                NextBallReloadTime.v = GetBallReloadTime();
            }
            else 
            {
    			if (ballTargetIndex == LastTargetIndex.v)
    			{
    				NextBallReloadTime.v = GetBallReloadTime() * 2;
    			}
    			else
    			{
    				NextBallReloadTime.v = GetBallReloadTime();
    			}
            }

            if (BallReloadElapsedTime.v >= NextBallReloadTime.v)
            {
                float bat = GetBallArrivalTime();
                
                // If the target slot still shows a touch area, nothing launches and the elapsed
                // time keeps growing, so the ball goes out on the first frame the slot frees.
                if(!MiniGame_UI.Instance.IsUsingTouchArea(ballTargetIndex))
                {
                    CheckUsingTime.v = 0;
                    BallReloadElapsedTime.v = 0;
                    bool bFakeBall = IsFakeBall();
                    // A negative index from BallScript.Start means no ball started, and no touch
                    // area is made for it.
                    int ballIndex = BallScript.Start(bat, ballTargetIndex, NextBallReloadTime.v,
                                bFakeBall, bFinishBallStart, ballTargetIndex == LastTargetIndex.v);
                    if (ballIndex > -1)
                    {
                        // Outside fever, the state is the ball's 1-based position in its group;
                        // during fever it is the running fever ball count.
                        int touchAreaState = 0;
                        if (!bFeverTimeStart)
                            touchAreaState = MaxGroupBallCount.v - GroupBallCount.v + 1;
                        else 
                            touchAreaState = FeverBallCount.v;
                        if(MiniGame_UI.Instance.CreateTouchArea(bat, ballTargetIndex, ballIndex, touchAreaState, 
                            ComboSuccessGroupCountforTouchArea.v, ballTargetIndex == LastTargetIndex.v, bFakeBall, bFinishBallStart))
                        {
                            // The group counter only drops when the touch area was created, so a
                            // failed creation retries the same ball on a later frame.
                            if(ballTargetIndex == LastTargetIndex.v)
                                ComboSuccessGroupCountforTouchArea.v++;
    					    // Decreasing this to 0 makes the next Update start the pause before a
    					    // new group.
    					    GroupBallCount.v--;

                            if (bFeverTimeStart && !bFinishShootingReservation)
                            {
                                FeverBallCount.v++;

								PlayFeverStartMent();
                                PlayFeverBackgroudnEffect();
								
								// Tutorial scene 4, cut 1 pauses on the first fever ball.
								if(mTutorialScene == 4 && mTutorialCut == 1)
								{
									// 튜토리얼시점
									PauseAndProgressTutorial();
								}
                            }
                            // FinishBallCount counts launched finish balls, and
                            // CheckLastFinishBall uses it to stop launching.
                            if(bFinishBallStart)
                            {
                                FinishBallCount.v++;
								
								// Tutorial scene 6 pauses as soon as a finish ball appears.
								if(mTutorialScene == 6)
								{
									// 튜토리얼시점
									PauseAndProgressTutorial();
								}
                            }
                        }
                    }
                }
                else
                {
                    CheckUsingTime.v += Time.deltaTime;
                }
            }

            //사용자 피 닳음
            if (!bFeverTimeStart)
            {
                // The per-second drain runs only while launching is allowed and fever is off;
                // partial seconds carry over until they reach 1 s.
                UserDamageElpasedTime.v += Time.deltaTime;

                if (UserDamageElpasedTime.v >= 1f)
                {
                    UpdateUserHp(UserDamagePerSecond.v);
                    UserDamageElpasedTime.v = 0;
                }
            }
            
		}
		
        // KickOff returns 5 s after a clear; StageReady clears bStageClear on its own.
        if (bStageClear && Time.time - ShowStageClearMessageTime.v > 5f)
        {
            KickOff = true;
        }

        //게임오버를 하면
        if (!bSendRequestResultPacket && GameOver && (Time.time - GameOverTime.v > 3f))
        {
            // The flag makes the game-over branch run once. In the tutorial, the return skips the
            // rest of this frame's Update.
            bSendRequestResultPacket = true;

			if(isTutorial)
			{
				TutorialManager.Instance.Progress(true);
				return;
			}
			else
			{
	            MiniGame_UI.Instance.GameSetObject.SetActive(false);
				MiniGame_UI.Instance.ResultPanelScript.RequestResultData((int)PrevFinalKickScore.v, (int)TotalScore.v, 
														MaxComboCount.v, MaxPerfectCount.v, StageCount.v);                
			}                 
        }

        //플레이어 캐릭터 기본 모션
        if (KickOff && (Time.time - LastShootTime.v) > 0.3f && !bBombTouch)
        {
            // Resetting LastShootTime keeps the kicker in the idle sprite (index 12) until the
            // next shot stamps a new time.
            LastShootTime.v = 0;
            SetKickerShootSprite(12);
            SetKicerShootPosition(12);
            
            // 튜토리얼 시점
            WhenPlayersAttention();
        }

        //슈팅히어로 기본 모션
        if ((Time.time - LastHitTime.v)  > 0.3f && UserHp.v > 0)
        {
            // Below 20% of max HP the keeper shows its groggy sprite, e.g. under 50 of 250 at
            // stage 1; above that, the idle sprite returns only when kick-off is off.
            LastHitTime.v = 0;

            if (GetKeeperHp() < GetKeeperMaxHp()*0.2)
            {
                SetKeeperSprite(GetKeeperSpriteNameGroggy());
            }
            else if (!KickOff)
            {
                SetKeeperSprite(GetKeeperSpriteNameIdle());
            }
        }
    }

    public void Initialize()
    {
		// Either mini-game tutorial property being positive makes this a tutorial run, which
		// starts at scene 2.
		mTutorial = TutorialManager.Instance.GetProperty(Tutorial.Category.MINIGAME) > 0 || 
					TutorialManager.Instance.GetProperty(Tutorial.Category.MINIGAME2) > 0;
		
		if(isTutorial)
		{
			mTutorialScene = 2;
		}

        // E.g. a 1920x1080 screen gives ResX = ResY = 1.5.
        ResX.v = (float)Screen.width/1280.0f;
        ResY.v = (float)Screen.height/720.0f;

        BGVolume.v = SoundManager.Instance.GetBgVolume();

        // Without card info, the abilities stay at 0, and damage and critical chance use only
        // levels and boosts.
        GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.MiniGameData_KickerUniqueID.v);

        if (playerCardInfo != null)
        {
            PlayerCardAbility_Shoot.v = playerCardInfo.tableOriginCardInfo.shoot_ability;
            PlayerCardAbility_Speed.v = playerCardInfo.tableOriginCardInfo.speed_ability;
            PlayerCardAbility_Stamina.v = playerCardInfo.tableOriginCardInfo.stamina_ability;
        }
        else
        {
            Debug.Log("Player Card Info Load Failed!!!!");
        }      
        
        // The ball handler lives on a child object of this component and receives this instance so
        // it can call back into the game.
        BallScript = new GameObject("Ball Class", typeof(MiniGame_Ball)).GetComponent<MiniGame_Ball>();
        BallScript.transform.parent = gameObject.transform;
        BallScript.Initialize(this);

        // Seeds the reload time before the first frame compares against it.
        NextBallReloadTime.v = GetBallReloadTime();

        GameManager.MiniGameData data = GameManager.Instance.GetMiniGameDataTable(0);
        UserDamagePerSecond.v = data.user_damage_per_second;

		// Stored so StageReady can put the keeper back in place at stage 1.
		KeeperStandPosition = KeeperObject.transform.localPosition;

        // Indices 0 to 9 are shot poses chosen by the touched slot index, 12 is the idle pose, and
        // 14 is the bomb pose used by SetKickerTouchBombSprite.
        KickerShootSpriteName = new string[15];

        KickerShootSpriteName[0] = "KICK_LOW";
        KickerShootSpriteName[1] = "KICK_LOW";
        KickerShootSpriteName[2] = "KICK_MID";
        KickerShootSpriteName[3] = "KICK_MID";
        KickerShootSpriteName[4] = "KICK_RTOP";
        KickerShootSpriteName[5] = "KICK_RTOP";
        KickerShootSpriteName[6] = "KICK_RTOP3";
        KickerShootSpriteName[7] = "KICK_RTOP3";
        KickerShootSpriteName[8] = "KICK_RTOP";
        KickerShootSpriteName[9] = "KICK_RTOP3";
        KickerShootSpriteName[10] = "IDLE_004"; //수비 공 차기
        KickerShootSpriteName[11] = "IDLE_003";
        KickerShootSpriteName[12] = "IDLE_002"; //일반 공 차기
        KickerShootSpriteName[13] = "IDLE_001"; //최종 공 차기
        KickerShootSpriteName[14] = "BOMB";

        // Positions are read from marker sprites placed in the scene, then the markers are hidden.
        KickerShootPosition = new Vector3[14];

		KickerShootPosition[0] = Debug_Shoot_Position_Sprite[0].gameObject.transform.localPosition;
		KickerShootPosition[1] = Debug_Shoot_Position_Sprite[1].gameObject.transform.localPosition;
		KickerShootPosition[2] = Debug_Shoot_Position_Sprite[2].gameObject.transform.localPosition;
		KickerShootPosition[3] = Debug_Shoot_Position_Sprite[3].gameObject.transform.localPosition;
		KickerShootPosition[4] = Debug_Shoot_Position_Sprite[4].gameObject.transform.localPosition;
		KickerShootPosition[5] = Debug_Shoot_Position_Sprite[5].gameObject.transform.localPosition;
		KickerShootPosition[6] = Debug_Shoot_Position_Sprite[6].gameObject.transform.localPosition;
		KickerShootPosition[7] = Debug_Shoot_Position_Sprite[7].gameObject.transform.localPosition;
		KickerShootPosition[8] = Debug_Shoot_Position_Sprite[8].gameObject.transform.localPosition;
		KickerShootPosition[9] = Debug_Shoot_Position_Sprite[9].gameObject.transform.localPosition;
		KickerShootPosition[10] = Debug_Shoot_Position_Sprite[10].gameObject.transform.localPosition;
		KickerShootPosition[11] = Debug_Shoot_Position_Sprite[11].gameObject.transform.localPosition;
		KickerShootPosition[12] = Debug_Shoot_Position_Sprite[12].gameObject.transform.localPosition;
		KickerShootPosition[13] = Debug_Shoot_Position_Sprite[13].gameObject.transform.localPosition;

		Debug_Shoot_Position_Sprite[0].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[1].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[2].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[3].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[4].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[5].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[6].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[7].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[8].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[9].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[10].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[11].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[12].gameObject.SetActive(false);
		Debug_Shoot_Position_Sprite[13].gameObject.SetActive(false);
       
		LoadPrefabs();
		
		// At the start, every slot counts as unused, so the first group draws from all eight
		// slots.
		for(int i = 0; i<8; i++)
		{
			PrevGroupBallUnTargetIndex[i] = i;
		}
			
		ClearFeverTargetIndex();
		
		// Holds the judged results of up to two finish balls; TOUCH_NONE marks one not yet judged.
		FinishTouchArea = new MiniGame_UI_TouchArea.TOUCH_AREA[2];
		FinishTouchArea[0] = MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_NONE;
		FinishTouchArea[1] = MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_NONE;
		
		
		// Outside the tutorial, boosts are applied, and the combo starts at the starting-combo
		// boost value.
		if(!isTutorial)
		{
	        GameManager.Instance.boostManager.SetBoostTime(GameManager.Instance.myTeamUseBoostItemInGame, GameManager.Instance.myTeamUseRandomItemInGame);
			
			string str = string.Empty;
			str += "startCombo10 : " + BoostManager.startCombo20 + "\r\n"; 
			str += "passFirstBad : " + BoostManager.passFirstBad + "\r\n"; 
			str += "hitRangeUp : " + BoostManager.hitRangeUp + "\r\n"; 
			str += "lastChance : " + BoostManager.lastChance + "\r\n"; 
			str += "criticalUp : " + BoostManager.criticalUp + "\r\n"; 
			str += "hitComboUp : " + BoostManager.hitComboUp + "\r\n"; 
			str += "hitScoreUp : " + BoostManager.hitScoreUp + "\r\n"; 
			str += "goalKeeperDamageUp : " + BoostManager.goalKeeperDamageUp + "\r\n"; 
			str += "shootLevelUp : " + BoostManager.shootLevelUp + "\r\n"; 
			str += "speedLevelUp : " + BoostManager.speedLevelUp + "\r\n"; 
			str += "hpLevelUp : " + BoostManager.hpLevelUp + "\r\n"; 

			ComboCount.v = BoostManager.startCombo20;
			// A starting combo equal to 20 also adds 2 to ComboSpeed until the first failed group.
			if(BoostManager.startCombo20 == MaxFeverBallCount)
				AddComboSpeed.v = 2;
		}

        // The UI is initialized after game state, then StageReady runs through a coroutine with no
        // delay, and the game BGM starts.
        MiniGame_UI.Instance.Initialize(this);

        StartCoroutine("StageReady", 0);

        SoundManager.Instance.PlaySound((int)SoundId.MG_GAME_BGM, 0.0f, 1, false, 0.0f);
    }

    void LoadPrefabs()
    {
		// The goal post hangs under this object, while the effect prefabs hang under Root and stay
		// hidden until used.
		GoalPostObject = GameObject.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/Post")) as GameObject;
		GoalPostObject.transform.parent = this.transform;
		
		GoalPostObject.transform.localPosition = new Vector3(370.0f, 330.0f, 1000.0f);
		// setup animation 초기값 잡아줌
		GoalPostObject.animation.Play("Post_setup");
		GoalPostObject.animation.Stop("Post_setup");
		

		Minigame_Fevertime_Background = GameObject.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/Minigame_Fevertime_Background")) as GameObject;
		Minigame_Fevertime_Background.transform.parent = Root.transform;
		
		Minigame_Fevertime_Background.transform.localPosition = Vector3.zero;
		Minigame_Fevertime_Background.SetActive(false);
		
		
		
		Kicker_FinKick_EF = GameObject.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/Kicker_FinKick_EF")) as GameObject;
        Kicker_FinKick_EF.transform.parent = Root.transform;
		
		Kicker_FinKick_EF.transform.localPosition = Vector3.zero;
		Kicker_FinKick_EF.SetActive(false);
		
		
		
		Minigame_Kicker_Bomb_EF = GameObject.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/Minigame_Kicker_Bomb_EF")) as GameObject;
		Minigame_Kicker_Bomb_EF.transform.parent = Root.transform;
		
		Minigame_Kicker_Bomb_EF.transform.localPosition = Vector3.zero;
		Minigame_Kicker_Bomb_EF.SetActive(false);
    }

    public IEnumerator StageReady(float time)
    {
        yield return new WaitForSeconds(time);

        // Resets the last-group flag and refills keeper HP for the new stage before the UI reads
        // it.
        bLastGroupBall = false;
        MiniGame_UI.Instance.StageReady();
        KeeperHp.v = GetKeeperMaxHp();

        // Stage 1 also refills user HP, spawns the goal post and puts the keeper back; later
        // stages swap keeper sprites and play the delete and setup animations.
        if (StageCount.v == 1)
        {
            UserHp.v = GetUserMaxHp();
			PlayGoalPostSpawnAnimaion();
			
			KeeperObject.transform.localPosition = KeeperStandPosition;
			KeeperObject.transform.localScale = Vector3.one;
			KeeperShadowSprite.gameObject.SetActive(true);
        }
        else
        {
			ChangeKeeperSpriteCollection();
			
			PlayerKeeperDeleteAnim();
			PlayKeeperSetUpAnim();
        }
		
		bStageClear = false;
		MiniGame_UI.Instance.UpdateKeeperEnergy();
		
        // Resets the second keeper sprite's scale, rotation and position each stage.
        KeeperSprite[1].transform.localScale = Vector3.one;
        KeeperSprite[1].transform.localRotation = Quaternion.Euler(Vector3.zero);
        KeeperSprite[1].transform.localPosition = new Vector3(0, 500, 0);
		
		MiniGame_UI.Instance.KeeperUI.SetActive(true);
    }

    public void StageClear()
    {
        // Marks the clear, stamps the time Update uses to restore KickOff after 5 s, and moves to
        // the next stage.
        bStageClear = true;
		ShowStageClearMessageTime.v = Time.time;

        StageCount.v++;
        StageScore.v = 0;
        
		// Alternates the two keeper sprites: stage 2 makes sprite 1 current and sprite 0 next,
		// stage 3 swaps back; StageReady then loads the new look onto the current sprite.
		if(StageCount.v % 2 == 1)
		{
			CurrentKeeperIndex = 0;
			NextKeeperIndex = 1;
		}
		else
		{
			CurrentKeeperIndex = 1;
			NextKeeperIndex = 0;
		}

		// Index 13 only stamps LastShootTime, holding off the idle pose for 0.3 s.
		SetKicerShootPosition(13);
        StartCoroutine("StageReady", 0);
    }

    public void StageStart()
    {
        // Enables launching; the tutorial hooks are attached only on the first stage of a tutorial
        // run.
        KickOff = true;

		if(isTutorial && StageCount.v == 1)
		{
			TutorialManager TutorialInstance = TutorialManager.Instance;
			Tutorial.Category category;
			if(TutorialInstance.GetProperty(Tutorial.Category.MINIGAME) > 0)
				category = Tutorial.Category.MINIGAME;
			else
				category = Tutorial.Category.MINIGAME2;
			
			// Tutorial cut changes arrive through OnEnterTutorialCut, which pauses, resumes and
			// toggles input for this game.
			TutorialInstance.afterEnterCut = OnEnterTutorialCut;
			TutorialInstance.onEndScene = Tutorial.Receiver.OnEndMinigameTutorialScene;
			TutorialInstance.onSkip = Tutorial.Receiver.OnSkipMinigameTutorial;
			
			Tutorial.Instance.StartScene(category, 2, 0);
		}

        //게임 시작 시점
        GameManager.Instance.gamePlayRealTime.v = Time.realtimeSinceStartup;
    }

	void ChangeKeeperSpriteCollection()
	{
		// Monster numbers cycle 1 to 11 by stage: stage 2 gives 2, stage 12 gives (11 % 11) =
		// index 0, so 1 again.
		int[] arrMonsterCount = new int[MaxBallCount] {1, 2, 3, 4, 5, 6, 7, 8, 9, 10, MaxBallCount};
        MonsterCount.v = arrMonsterCount[(StageCount.v - 1)%MaxBallCount];
		
		string prefabName = "Graphic/2DAtlas/Minigame_monster" + MonsterCount.v + "/" + "Minigame_monster" + MonsterCount.v;
		GameObject obj = Resource.Load<GameObject>(prefabName);
	
		// If the atlas prefab fails to load, the keeper keeps its previous sprite collection.
		if(obj != null)
		{
			tk2dSpriteCollectionData scd = obj.GetComponent<tk2dSpriteCollectionData>();
			string defaultSpriteName = "Minigame_monster" + MonsterCount.v.ToString() + "_idle";
			KeeperSprite[CurrentKeeperIndex].SwitchCollectionAndSprite(scd, defaultSpriteName);
		}
	}

	void PlayFeverStartMent()
	{
		// The voices play once per fever; bFeverMentPlayed is cleared when fever ends.
		if(!bFeverMentPlayed)
		{
			SoundManager.Instance.PlaySound((int)SoundId.MG_VOICE_SPECIAL_ATTACK, 0.0f, 1, false, 0.0f);
			
			SoundManager.Instance.PlaySound((int)SoundId.MG_VOICE_MISSION_IN, 0.0f, 1, false, 0.0f);
		}
		bFeverMentPlayed = true;
	}

    public bool TouchShoot(Vector3 mouseTouchPosition)
    {
        // The UI fills these values: the touched slot, the ball index, whether this is the group's
        // final ball, and the group's ball count.
        int touchAreaIndex = -1;
        int ballIndex = -1;
		bool isFinalKickReady = false;
		int ballCount = 0;
		
        bool isAutoPlayPerfect = false;
		
        MiniGame_UI_TouchArea.TOUCH_AREA eventResult = MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_NONE;
        // When no touch area is hit, nothing is judged, but the last-group and final-kick checks
        // at the end still run.
        if (MiniGame_UI.Instance.CheckUISlotTouch(mouseTouchPosition, ref touchAreaIndex, ref ballIndex, ref isFinalKickReady, ref ballCount))
        {
            int fakeBallFlag = -1;
            bool isFinalKick = false;
            // Shoot lets the ball handler judge the touch and report whether the ball was a bomb
            // or balloon and whether it was a finish ball.
            Shoot(ref eventResult, ref fakeBallFlag, ref isFinalKick, ballIndex);
            // The last-touch flag follows whether this touch resolved the group's final ball;
            // fever ending and the final kick wait on it.
            if (isFinalKickReady)
            {
                bLastTouchCheckComplete = true;
            }
            else 
            {
                bLastTouchCheckComplete = false;
            }

            bool bCritical = false;
            if (eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT ||
                eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT ||
                eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD)
            {
                // Any GOOD, GREAT or PERFECT makes the method return true; auto-play then upgrades
                // the result to PERFECT.
                isAutoPlayPerfect = true;
				
				if(bAutoPlay)
				{
					eventResult = MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT;
				}
					
				if(eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
					MaxPerfectCount.v++;
                
                bCritical = IsCritical();
                // Damage is the formula from GetTotalAttackDamage scaled by the keeper-damage
                // boost; UpdateKeeperHp later truncates it to an int.
                BallDamage.v = GetTotalAttackDamage(eventResult, bCritical) * BoostManager.goalKeeperDamageUp;

                if (!bBombTouch)
                {
                    SetKickerShootSprite(touchAreaIndex);
                    SetKicerShootPosition(touchAreaIndex);

                    // Clearing mAttention lets WhenPlayersAttention fire once when the kicker
                    // returns to idle.
                    mAttention = false;
                }

                // Regular balls add score; finish balls multiply the whole TotalScore instead.
                if (!isFinalKick)
                {   
                    UpdateScore(GetShootScore(eventResult) + BoostManager.hitScoreUp);
                }
                else 
                {
                    // Without lastChance, one finish ball applies its own multiplier. With
                    // lastChance, the better of two results applies on the second ball, ranked by
                    // enum order: GOOD then PERFECT gives ×2.
                    FinishTouchArea[FinishBallCount.v - 1] = eventResult;
                    if (BoostManager.lastChance)
                    {
                        if (FinishBallCount.v == 2)
                        {
                            MiniGame_UI_TouchArea.TOUCH_AREA currFinishTouch = FinishTouchArea[0] >= FinishTouchArea[1] ? FinishTouchArea[0] : FinishTouchArea[1];

                            if (currFinishTouch == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD)
                            {
                                SetFinishGoodTouchScore();
                            }
                            else if (currFinishTouch == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT)
                            {
                                SetFinishGreatTouchScore();
                            }
                            else if (currFinishTouch == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
                            {
                                SetFinishPerfectTouchScore();
                            }
                        }
                    }
                    else
                    {
                        if (eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD)
                        {
                            SetFinishGoodTouchScore();
                        }
                        else if (eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT)
                        {
                            SetFinishGreatTouchScore();
                        }
                        else if (eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
                        {
                            SetFinishPerfectTouchScore();
                        }
                    }


                }

                // The combo score is updated before UpdateCombCount, so it uses the combo count
                // from before this touch.
                UpdateComboScore(eventResult);
                UpdateKeeperHp((int)BallDamage.v);

                //스테이지 클리어 조건이 되면
                if (StageClearCheck() && !bFinishShootingReservation)
                {
                    SetKeeperSprite(GetKeeperSpriteNameHit2());
					StageClear();
					bFinishEffectEnd = true;
					
					KickOff = false;
					
					bLastGroupBall = false;
                }

                MiniGame_UI.Instance.ShowTouchEffect(touchAreaIndex, eventResult, bCritical);

                if (bAllwaysShake)
                {
                    PlayerShakeAnimaiton();
                }
                else
                {
                    // Above three completed groups, GREAT shakes the screen as well as PERFECT.
                    if (ComboSuccessGroupCountforTouchArea.v > 3)
                    {
                        if (eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT ||
                           eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
                        {
                            PlayerShakeAnimaiton();
                        }
                    }
                    else if (eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
                    {
                        PlayerShakeAnimaiton();
                    }
                }

                if (isFinalKick)
                {
                    // The last finish ball clears the balls in flight, starts the finish-kick
                    // effect and stops launching.
                    if (CheckLastFinishBall())
                    {
                        BallScript.Reset();
                        StartFinishKickEffect();
                        KickOff = false;
                    }
                }

                MiniGame_UI.Instance.UpdateKeeperEnergy();

                // A one-ball group counts as a completed touch on its own; larger groups
                // accumulate touches.
                if (ballCount == 1)
                    TouchSuccessCount.v = 1;
                else 
                    TouchSuccessCount.v++;
   
                if (isFinalKickReady)
                {
					// Hitting every ball of the group raises ComboSuccessGroupCount and speed,
					// plays the group voice and starts the count over.
					if(TouchSuccessCount.v == ballCount)
                    {
						UpdateComboSpeed(true);
                        PlayGroupComboShootVoice();
						TouchSuccessCount.v = 0;
                        bGroupComboFailed = false;

                    }
                    else 
                    {
                        PlayerShootVoice(eventResult);

                    }   
                }
                else 
                {
                    PlayerShootVoice(eventResult);
                }
            }
            else if (eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD)
            {
                if (isFinalKick)
                {
                    // A BAD finish ball applies a multiplier only as the second finish ball, using
                    // the better of the two results; the last finish ball then ends the game.
                    FinishTouchArea[FinishBallCount.v - 1] = eventResult;
                    if (FinishBallCount.v == 2)
                    {
                        MiniGame_UI_TouchArea.TOUCH_AREA currFinishTouch = FinishTouchArea[0] >= FinishTouchArea[1] ? FinishTouchArea[0] : FinishTouchArea[1];

                        if (currFinishTouch == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD)
                        {
                            SetFinishGoodTouchScore();
                        }
                        else if (currFinishTouch == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT)
                        {
                            SetFinishGreatTouchScore();
                        }
                        else if (currFinishTouch == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
                        {
                            SetFinishPerfectTouchScore();
                        }
                    }

                    if (CheckLastFinishBall())
                    {
						GameOverProcess();

                        KickOff = false;
                    }
                }

                // A BAD on the last slot after the keeper is already down clears the stage.
                if (LastTargetIndex.v == touchAreaIndex && bLastGroupBall)
                {
					StageClear();
					KickOff = false;
                }

                UpdateComboSpeed(false);
				
				TouchSuccessCount.v = 0;
            }
            else if (eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_MISS)
            {
                // A MISS result comes from tapping a fake ball: bombs freeze input for the penalty
                // time, and balloons only play their effect.
                UpdateComboSpeed(false);
                if (fakeBallFlag == MiniGame.FAKEBALL_BOMB)
                {
                    bBombTouch = true;
                    SetKickerTouchBombSprite();
                    PlayKickerBombEffect();
					
                    SoundManager.Instance.PlaySound((int)SoundId.MG_BOMB_TOUCH, 0.0f, 1, false, 0.0f);
					MiniGame_UI.Instance.PlayerBombTouchEffect();
                }
                else
                {
                    SoundManager.Instance.PlaySound((int)SoundId.MG_BALLOON_TOUCH, 0.0f, 1, false, 0.0f);
                    MiniGame_UI.Instance.PlayBallonTouchEffect(touchAreaIndex);
                }
				
                TouchSuccessCount.v = 0;
            }

            // Sound, fever gauge, combo count and the player energy bar are updated for every
            // judged touch, including BAD and MISS.
            PlayKickSound(eventResult, bCritical);
            UpdateFeverValue(eventResult);
            UpdateCombCount(eventResult);

            MiniGame_UI.Instance.UpdatePlayerEnergy();

            // During fever, BAD messages are not shown.
            if (bFeverTimeStart)
            {
                if (eventResult != MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD)
                    MiniGame_UI.Instance.ShootTouchMessage(touchAreaIndex, eventResult);
            }
            else 
            {
                MiniGame_UI.Instance.ShootTouchMessage(touchAreaIndex, eventResult);
            }
            // The touched area times out right after judging, so it cannot be judged twice.
            MiniGame_UI.Instance.TouchAreaUIScript[touchAreaIndex].TimeOut();

            if (eventResult == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD && !bFeverTimeStart)
            {
                // BAD touches cost user HP only outside fever, after the combo and fever updates
                // above.
                UpdateUserHp(UserDamagePerBad);
                
            }
        }

        //마지막 그룹볼 조건을 체크
        if (StageClearCheck())
        {
            // Once the keeper is down, the next BAD or missed ball on the last slot clears the
            // stage.
            bLastGroupBall = true;
        }

        // With HP gone, the finish ball out and its touch resolved, the UI shows the final kick.
        if (UserHp.v <= 0 && bFinishBallStart && bLastTouchCheckComplete && bFinishShootingReservation)
        {
            MiniGame_UI.Instance.ShowFinalKick();
        }

		// CheckClickOnTutorial resumes the tutorial only when this returns true.
		return isAutoPlayPerfect;
    }
    
	public void TouchMiss(int touchareaindex, bool bFakeBall, bool bFinishBall, int createCount)
	{
        // Missing a fake ball costs nothing; missing a real ball costs HP, speed, combo and fever
        // gauge.
        if (!bFakeBall)
        {
            UpdateUserHp(UserDamagePerBad);
            UpdateComboSpeed(false);
            UpdateCombCount(MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_MISS);
            UpdateFeverValue(MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_MISS);
            MiniGame_UI.Instance.LastAreaEffectOff();
        }
        int lastTargetIndex = -1;
        // During fever the current group's last slot is used; otherwise the previous one is used,
        // because by the time a ball lands unhit, the next group may already have replaced
        // LastTargetIndex.
        if (bFeverTimeStart)
        {
            lastTargetIndex = LastTargetIndex.v;
        }
        else 
        {
            lastTargetIndex = PrevLastTargetIndex.v;
        }
        if(touchareaindex == lastTargetIndex)
        {
            bLastTouchCheckComplete = true;

            // With the keeper already down and finish shooting reserved, a miss on the last slot
            // clears the stage.
            if (bLastGroupBall && bFinishShootingReservation)
            {
                StageClear();
                KickOff = false;
            }

            //마지막 그룹볼 조건을 체크
            if (StageClearCheck())
            {
                bLastGroupBall = true;
            }
        }


        // With HP gone, the final kick can be shown, and a missed last finish ball ends the game.
        if (UserHp.v <= 0)
        {
            if (bFinishBallStart && bLastTouchCheckComplete && bFinishShootingReservation)
            {
                MiniGame_UI.Instance.ShowFinalKick();
            }

            if (bFinishBall && CheckLastFinishBall())
            {
                GameOverProcess();

                KickOff = false;
            }
        }
		    
        PlayKickSound(MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_MISS, false);
		TouchSuccessCount.v = 0;
	}

    private bool CheckLastFinishBall()
    {
        // With lastChance, two finish balls are allowed before the sequence counts as over;
        // otherwise one.
        if (BoostManager.lastChance)
        {
            if(FinishBallCount.v >= 2)
                return true;
        }
        else 
        {
            if (FinishBallCount.v >= 1)
                return true;
        }

        return false;
    }
	
    private void PlayKickSound(MiniGame_UI_TouchArea.TOUCH_AREA touch, bool bcritial)
    {
		// A critical plays the large kick sound whatever the result.
		if(bcritial)
		{
			SoundManager.Instance.PlaySound((int)SoundId.MG_KICK_LARGE, 0.0f, 1, false, 0.0f);
			return;
		}

        switch (touch)
        {
			case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD:
				// Stopping before playing restarts the clip when kicks come quickly.
				SoundManager.Instance.StopSound((int) SoundId.MG_KICK_SMALL);
	            SoundManager.Instance.PlaySound((int)SoundId.MG_KICK_SMALL, 0.0f, 1, false, 0.0f);
	            break;
			case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT:
				SoundManager.Instance.StopSound((int) SoundId.MG_KICK_MIDDLE);
	            SoundManager.Instance.PlaySound((int)SoundId.MG_KICK_MIDDLE, 0.0f, 1, false, 0.0f);
	            break;
			case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT:
				SoundManager.Instance.StopSound((int) SoundId.MG_KICK_LARGE);
	            SoundManager.Instance.PlaySound((int)SoundId.MG_KICK_LARGE, 0.0f, 1, false, 0.0f);
	            break;
			case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD:
				SoundManager.Instance.StopSound((int) SoundId.MG_KICK_MISS);
				SoundManager.Instance.PlaySound((int) SoundId.MG_KICK_MISS, 0.0f, 1, false, 0.0f);
	            break;
	        case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_MISS:
				SoundManager.Instance.StopSound((int) SoundId.MG_KICK_MISS);
				SoundManager.Instance.PlaySound((int) SoundId.MG_KICK_MISS, 0.0f, 1, false, 0.0f);
	            break;
		}
	}

    private void PlayerShootVoice(MiniGame_UI_TouchArea.TOUCH_AREA touch)
    {
        // The same voice plays for GOOD, GREAT and PERFECT; BAD and MISS stay silent.
        switch (touch)
        {
			case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD:
	            SoundManager.Instance.PlaySound((int)SoundId.MG_VOICE_ATTACK_CUTE_01, 0.0f, 1, false, 0.0f);
	            break;
			case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT:
				SoundManager.Instance.PlaySound((int)SoundId.MG_VOICE_ATTACK_CUTE_01, 0.0f, 1, false, 0.0f);
	            break;
			case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT:
				SoundManager.Instance.PlaySound((int)SoundId.MG_VOICE_ATTACK_CUTE_01, 0.0f, 1, false, 0.0f);
	            break;
		}
	}

    public Vector3 GetBallMoveTargetPosition(int index)
    {
        // Looks up the slot position in mini-game data table 0; other indices give Vector3.zero.
        if (0 <= index && index <= GetMaxTouchCount())
        {
            GameManager.MiniGameData data = GameManager.Instance.GetMiniGameDataTable(0);
            return (Vector3)data.touch_slot_position[index];
        }
        else
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Same slot selection as MakeBallMoveTargetIndex, but with a fixed group of four and no
    /// shuffling of the unused slots.
    /// </summary>
    void MakeBallMoveTargetIndexTest() 
    {
        int ballCount = 4;
        int[] allArr = new int[8];
        int prevExistCount = 0;
        for (int i = 0; i < 8; i++)
        {
            allArr[i] = -1;
        }
        string _debugStr = ballCount + " : MakeableTargetIndex : ";
		
		    
		for (int j = 0; j < 8; j++) 
        {
            if (PrevGroupBallUnTargetIndex[j] != -1)
            {
                allArr[j] = PrevGroupBallUnTargetIndex[j];
                _debugStr += allArr[j] + ",";
                prevExistCount++;
            }
			
			PrevGroupBallUnTargetIndex[j] = -1;
		}
        
        int randomNum = 0;
        int[] resultArr = new int[8];
        for (int k = 0; k < 8; k++)
        {
            resultArr[k] = -1;
        }

        int prevResultCount = 0;
        for (int i = 0; i < prevExistCount; i++)
        {
            resultArr[i] = allArr[i];
            if (resultArr[i] != -1)
                prevResultCount++;
        }

         _debugStr = "Add : ";
        int index = 0;
        for (int i = 0; i < ballCount; i++)
        {
            if (resultArr[i] == -1)
            {
                resultArr[i] = GroupBallTargetIndex[index];
                index++;

                _debugStr += resultArr[i] + ",";
            }
        }

		
		_debugStr = string.Empty;
		
		
		for(int i = 0; i<8; i++)
		{
			GroupBallTargetIndex[i] = -1;
			if(i < ballCount)
			{
				GroupBallTargetIndex[i] = resultArr[i];
				_debugStr += GroupBallTargetIndex[i] + " , ";
			}
		}
        _debugStr += " || ";
		
		int countIndex = 0;
		for(int i = 0; i<8 ; i++)
		{
			bool isNotExist = true;
			for(int j = 0; j<ballCount; j++)
			{
				if(GroupBallTargetIndex[j] == i)
				{
					isNotExist = false;
				}
			}
			
			PrevGroupBallUnTargetIndex[countIndex] = -1;
			if(isNotExist)
			{
				PrevGroupBallUnTargetIndex[countIndex] = i;
				_debugStr += PrevGroupBallUnTargetIndex[countIndex] + ",";
				countIndex++;
			}
			
		}
    }

	/// <summary>
	/// Two sets of four slots that fever groups alternate between; -1 means not yet chosen.
	/// </summary>
	int[] FeverTargetIndex1 = new int[4];
	int[] FeverTargetIndex2 = new int[4];

    void ClearFeverTargetIndex()
    {
        // Called at startup and when fever ends, so the next fever reseeds both sets.
        for (int i = 0; i < 4; i++)
        {
            FeverTargetIndex1[i] = -1;
            FeverTargetIndex2[i] = -1;
        }
    }

    void MakeBallMoveTargetIndexForFever()
    {
		
		// On the first fever group both sets are empty, so they are seeded from the previous
		// group's unused slots and then from the current group's targets.
		if(FeverTargetIndex1[0] == -1 && FeverTargetIndex2[0] == -1)
		{
			int existCount = 0;
			for(int i = 0 ; i < 8; i++)
			{
				if(PrevGroupBallUnTargetIndex[i] != -1)
				{
					if(i < 4)
					{
						FeverTargetIndex1[i] = PrevGroupBallUnTargetIndex[i];
						existCount++;
					}
					else
					{
						FeverTargetIndex2[i - 4] = PrevGroupBallUnTargetIndex[i];
						existCount++;
						break;
					}
					
					PrevGroupBallUnTargetIndex[i] = -1;
				}
			}
			
			if(existCount >= 4)
			{
				int temp = 0;
				for(int i = existCount-4; i < 4; i++)
				{
					FeverTargetIndex2[i] = GroupBallTargetIndex[temp];
					GroupBallTargetIndex[temp] = -1;
					temp++;
				}
			}
			
			if(existCount < 4)
			{
				int temp2 = 0;
				for(int i = existCount; i < 4; i++)
				{
					FeverTargetIndex1[i] = GroupBallTargetIndex[temp2];
					GroupBallTargetIndex[temp2] = -1;
					temp2++;
				}
				
				for(int i = 0; i < 4; i++)
				{
					FeverTargetIndex2[i] = GroupBallTargetIndex[i+temp2];
					GroupBallTargetIndex[i+temp2] = -1;
				}
			}
		}
		
		string debugStr1 = string.Empty;
		string debugStr2 = string.Empty;
		// Set 2 becomes this group's targets and set 1 the unused list; e.g. set 1 {0,1,2,3} and
		// set 2 {4,5,6,7} give targets 4 to 7.
		for(int i = 0; i < 4; i++)
		{
			
			PrevGroupBallUnTargetIndex[i] = FeverTargetIndex1[i];
			GroupBallTargetIndex[i] = FeverTargetIndex2[i];
			
			debugStr1 += GroupBallTargetIndex[i] + ",";
			debugStr2 += PrevGroupBallUnTargetIndex[i] + ",";
		}
		
		debugStr1 = string.Empty;
		debugStr2 = string.Empty;
		int[] tempArr = new int[4];
		// Swapping the sets makes the next fever group target the slots this one left unused: in
		// that example, 0 to 3.
		for(int i = 0; i < 4; i++)
		{
			tempArr[i] = FeverTargetIndex1[i];
			FeverTargetIndex1[i] = FeverTargetIndex2[i];
			FeverTargetIndex2[i] = tempArr[i];
			
			debugStr1 += FeverTargetIndex2[i] + ",";
			debugStr2 += FeverTargetIndex1[i] + ",";
		}
    }

    void MakeBallMoveTargetIndex(int ballCount)
    {
       
        if (bFeverTimeReservation)
        {
            ballCount = 4;
        }
        
        int[] allArr = new int[8]; //모든 볼 번호

        // Gathers the previous group's unused slots and empties that list; it is rebuilt at the
        // end.
        int prevExistCount = 0;
        for (int i = 0; i < 8; i++)
        {
            allArr[i] = -1;
        }
        string _debugStr = ballCount + " : MakeableTargetIndex : ";
		for(int i = 0; i < 8; i++)
        {	
            if (PrevGroupBallUnTargetIndex[i] != -1)
            {
                allArr[i] = PrevGroupBallUnTargetIndex[i];
                _debugStr += allArr[i] + ",";
                prevExistCount++;
            }

            PrevGroupBallUnTargetIndex[i] = -1;
        }


        int randomNum = UnityEngine.Random.Range(0, prevExistCount);

        int[] resultArr = new int[8];
        for (int i = 0; i < 8; i++)
        {
            resultArr[i] = -1;
        }

        int prevResultCount = 0;
        for (int i = 0; i < prevExistCount; i++)
        {
            resultArr[i] = allArr[i];
            if(resultArr[i] != -1)
                prevResultCount++;
        }

        if (!bFeverTimeReservation)
        {
            int[] mixResultArr;
            // Unused slots are shuffled so the new group does not always take them in ascending
            // order.
            MixTargetIndex(resultArr, out mixResultArr, prevResultCount);
            for (int i = 0; i < prevResultCount; i++)
            {
                resultArr[i] = mixResultArr[i];
            }
        }
        
        int index = 0;
        // Unused slots come first, and any remaining balls reuse the previous group's targets in
        // order: with three unused slots and a group of five, two balls take the previous group's
        // first two slots.
        for (int i = 0; i < ballCount; i++)
        {
            if (resultArr[i] == -1)
            {
                resultArr[i] = GroupBallTargetIndex[index];
                index++;
            }
        }

        _debugStr = string.Empty;
        // Stores the new targets; entries past the group size become -1.
        for (int i = 0; i < 8; i++)
        {
            GroupBallTargetIndex[i] = -1;
            if (i < ballCount)
            {
                GroupBallTargetIndex[i] = resultArr[i];
                _debugStr += GroupBallTargetIndex[i] + " , ";
            }
        }
        _debugStr += " || ";

        int countIndex = 0;
        // Rebuilds the unused list from every slot 0 to 7 that the new group does not target,
        // packed from index 0.
        for (int i = 0; i < 8; i++)
        {
            bool isNotExist = true;
            for (int j = 0; j < ballCount; j++)
            {
                if (GroupBallTargetIndex[j] == i)
                {
                    isNotExist = false;
                }
            }

            PrevGroupBallUnTargetIndex[countIndex] = -1;
            if (isNotExist)
            {
                PrevGroupBallUnTargetIndex[countIndex] = i;
                _debugStr += PrevGroupBallUnTargetIndex[countIndex] + ",";
                countIndex++;
            }
        }
    }
	
	void MixTargetIndex(int[] inArr, out int[] outArr, int length)
	{
		// Marks which slots appear in the first length entries of inArr; those entries must be
		// slot numbers 0 to 7.
		bool[] tempArr = new bool[8]{ false, false, false, false, false, false, false, false};
		for(int i = 0; i <length; i++)
		{
			tempArr[inArr[i]] = true;
		}
		
		int[] resultTempArr = new int[8]{ -1, -1, -1, -1, -1, -1, -1, -1};
		int outIndex = 0;
		// Each pass collects the marked slots not yet picked and takes one with Random.Range, so
		// the output is a reordering of the input slots.
		for(int i = 0; i<length; i++)
		{
			int[] availableResultTempArr = new int[8];
			int availableIndex = 0;
			for(int j = 0; j < 8; j ++)
			{
				int k = 0;
				for(; k < 8; k ++)
				{
					if(resultTempArr[k] == j)
						break;
				}
				if(k == 8 && tempArr[j])
				{
					availableResultTempArr[availableIndex] = j;
					availableIndex++;
				}
					
			}
			resultTempArr[outIndex] = availableResultTempArr[UnityEngine.Random.Range(0, availableIndex-1)];
			outIndex++;
		}
		
		// Entries past length are -1, matching the caller's convention for empty slots.
		outArr = new int[8] { -1, -1, -1, -1, -1, -1, -1, -1};
		for(int i = 0; i<8 ; i++)
		{
			outArr[i] = -1;
		}

		for(int i = 0; i<length; i++)
		{
			outArr[i] = resultTempArr[i];
		}
	}

    private void Shoot(ref MiniGame_UI_TouchArea.TOUCH_AREA touchArea, ref int fakeBallType, ref bool finishBall, int ballIndex)
    {
        // A negative ball index leaves the result, flag and finish outputs at the caller's
        // defaults.
        if (ballIndex > -1)
        {
            BallScript.Shoot(ref touchArea, ref fakeBallType, ref finishBall, ballIndex);
        }
    }

    private bool bBombTouch = false;

    /// <summary>
    /// Set once the keeper is down, so a BAD or missed ball on the last slot clears the stage.
    /// </summary>
    public bool bLastGroupBall = false;

    //한번도 실패하지 않고 콤보슛만 쏜 경우의 수 체크
    private bool bGroupComboFailed = false;

    //마지막 볼 타겟 체크
    private bool bLastTouchCheckComplete = false;

    /// <summary>
    /// True from the first fever group until fever ends in Update; it stops HP loss, combo speed
    /// changes and gauge decay.
    /// </summary>
    public bool bFeverTimeStart = false;

	/// <summary>
	/// Set when the gauge reaches 100; the next group then starts fever, and the gauge stops
	/// changing.
	/// </summary>
	bool bFeverTimeReservation = false;
	bool bFeverMentPlayed = false;

    /// <summary>
    /// Set by GameOverProcess; Update requests results 3 s later, and UpdateUserHp stops.
    /// </summary>
    private bool GameOver = false;

    /// <summary>
    /// Gates launching, taps, the idle kicker pose and combo counting.
    /// </summary>
    public bool KickOff = false;

    public bool bStageClear = false;

    /// <summary>
    /// Set when user HP reaches 0. It turns later groups into finish balls, stops fake balls, and
    /// keeps StageClearCheck false.
    /// </summary>
    private bool bFinishShootingReservation = false;
    private bool bFinishBallStart = false;

    public bool bFinishEffectEnd = false;
    /// <summary>
    /// While true, Update does not launch balls.
    /// </summary>
    public bool WaitFinishEffectEnd = false;

    private MiniGame_UI_TouchArea.TOUCH_AREA[] FinishTouchArea;

    public tk2dSprite[] Debug_Shoot_Position_Sprite;
    
    /// <summary>
    /// Keeps the result request from being sent twice.
    /// </summary>
    private bool bSendRequestResultPacket = false;

    private string[] KickerShootSpriteName;

    private Vector3[] KickerShootPosition;
	
	private Vector3 KeeperStandPosition;

    private bool bGamePause = false;

    public bool isPaused
    {
        get
        {
            return bGamePause;
        }
    }

    public GameObject Root;
	
	public GameObject KeeperHitEffect;
	
    /// <summary>
    /// When true, every successful touch shakes the screen; otherwise the combo and result rules in
    /// TouchShoot decide.
    /// </summary>
    bool bAllwaysShake = false;

    private void WhenPlayersAttention()
    {
        // Fires once per shot: TouchShoot clears mAttention, and the first idle frame after it can
        // advance tutorial scene 2 cut 5 or scene 3 cut 1.
        if (mAttention == false)
        {
            mAttention = true;

            if (isTutorial)
            {
                if ((mTutorialScene == 2 && mTutorialCut == 5) || (mTutorialScene == 3 && mTutorialCut == 1))
                {
                    PauseAndProgressTutorial();
                }
            }
        }
    }


    private void SetKickerShootSprite(int targetIndex)
    {
        // Slots 0, 2, 4 and 6 show the kicker unflipped; other indices mirror it.
        if (0 <= targetIndex && targetIndex <= 14 && KickerSprite != null)
        {
            if (targetIndex == 0 || targetIndex == 2 || targetIndex == 4 || targetIndex == 6)
            {
                KickerSprite.FlipX(false);
            }
            else
            {
                KickerSprite.FlipX(true);
            }

            KickerSprite.SetSprite(KickerShootSpriteName[targetIndex]);
        }
    }

    private void SetKickerTouchBombSprite()
    {
        // Index 14 holds the bomb pose.
        KickerSprite.SetSprite(KickerShootSpriteName[14]);
    }
	
	void PlayKickerBombEffect()
	{
		Minigame_Kicker_Bomb_EF.SetActive(true);
		
		Animation objAnim = Minigame_Kicker_Bomb_EF.GetComponent<Animation>();
        if (objAnim != null)
        {
			objAnim.Stop("Minigame_Kicker_Bomb_EF");
            objAnim.Play("Minigame_Kicker_Bomb_EF");
        }
	}

    private void SetKicerShootPosition(int targetIndex)
    {
        // Only stamps LastShootTime, which delays the idle pose by 0.3 s.
        if (0 <= targetIndex && targetIndex <= 14 && KickerObject != null)
        {
            LastShootTime.v = Time.time;
        }
    }

    public void SetKeeperSprite(string spriteName)
    {
        // The stamp holds the hit sprite for 0.3 s before Update may show groggy or idle.
        LastHitTime.v = Time.time;

		KeeperSprite[CurrentKeeperIndex].SetSprite(spriteName);
    }

    public string GetKeeperSpriteNameGroggy()
    {
        return "Minigame_monster" + MonsterCount.v + "_groggy";
    }

    public string GetKeeperSpriteNameHit()
    {
        return "Minigame_monster" + MonsterCount.v + "_hit";
    }

    public string GetKeeperSpriteNameHit2()
    {
        return "Minigame_monster" + MonsterCount.v + "_hit2";
    }

    public string GetKeeperSpriteNameIdle()
    {
        return "Minigame_monster" + MonsterCount.v + "_idle";
    }
	
	public void PlayGoalPostSpawnAnimaion()
	{
		if(GoalPostObject != null)
		{
	        Animation objAnim = GoalPostObject.GetComponent<Animation>();
	        if (objAnim != null)
	        {
				// Queued rather than played, so a running clip on the post finishes first.
				objAnim.PlayQueued("Post_setup");
				SoundManager.Instance.PlaySound((int)SoundId.MG_GOAL_SETUP, 0.0f, 1, false, 0.0f);
	        }
		}
	}
	
	public void PlayGoalPostDestroyAnimation()
	{
		if(GoalPostObject != null)
		{
			Animation objAnim = GoalPostObject.GetComponent<Animation>();
			if (objAnim != null)
			{
				objAnim.Play("Post_destroy");
			}
		}
	}
	
	public void PlayKeeperHitEffect()
	{
		if(KeeperHitEffect != null)
		{
			KeeperHitEffect.SetActive(true);
			Animation objAnim = KeeperHitEffect.GetComponent<Animation>();
			if (objAnim != null)
			{
				objAnim.Stop("Keeper_Hit_EF");
				// Stopping first makes the hit effect restart on each hit.
				objAnim.PlayQueued("Keeper_Hit_EF");
			}
		}
	}

    public void StartFinishKickEffect()
    {
        // Hides the keeper shadow and runs the finish-kick effect, stopping any other clip on it.
        KeeperShadowSprite.gameObject.SetActive(false);
        Kicker_FinKick_EF.SetActive(true);
		
		Animation objAnim = Kicker_FinKick_EF.GetComponent<Animation>();
        if (objAnim != null)
        {
            SoundManager.Instance.PlaySound((int)SoundId.MG_ULTIMATE_ATTACK, 0.0f, 1, false, 0.0f);
            objAnim.Play("Kicker_FinKick_EF", PlayMode.StopAll);
        }
    }

    public void PlayFinishKickEffect()
    {
		Animation objAnim = Kicker_FinKick_EF.GetComponent<Animation>();
        if (objAnim != null)
        {
			// Speed 1 resumes the finish-kick clip that PauseFinishKickEffect froze with speed 0,
			// and the keeper energy bar is hidden.
			objAnim["Kicker_FinKick_EF"].speed = 1;
        }

        MiniGame_UI.Instance.KeeperEneryBar_Panel.gameObject.SetActive(false);
    }

    public void PauseFinishKickEffect()
    {
        Animation objAnim = Kicker_FinKick_EF.GetComponent<Animation>();
        if (objAnim != null)
        {
            objAnim["Kicker_FinKick_EF"].speed = 0;
        }
    }
	
	/// <summary>
	/// Keeper sprite in play this stage and the outgoing one; StageClear sets them by stage parity.
	/// </summary>
	private int CurrentKeeperIndex;
	private int NextKeeperIndex = 1;
	
	public void PlayKeeperFinishAnim()
	{
		Animation objAnim = null;
		
		objAnim = KeeperSprite[CurrentKeeperIndex].GetComponent<Animation>();
		
		if(objAnim != null)
		{
			objAnim.Play("Keeper_Fin");
		}
	}
	
	public void PlayKeeperDamageAnim()
	{
		Animation objAnim = null;
		
		objAnim = KeeperSprite[CurrentKeeperIndex].GetComponent<Animation>();
		
		if(objAnim != null)
		{
			objAnim.Stop("Keeper_damage");
			objAnim.Play("Keeper_damage");
		}
	}
	
	public void PlayerKeeperDeleteAnim()
	{
		SoundManager.Instance.PlaySound((int)SoundId.MG_HERO_OUT, 0.0f, 1, false, 0.0f);
		
		Animation objAnim = null;
		
		objAnim = KeeperSprite[NextKeeperIndex].GetComponent<Animation>();
		
		if(objAnim != null)
		{	
			objAnim.Play("Keeper_delete");
		}
	}
	
	public void PlayKeeperSetUpAnim()
	{
		Animation objAnim = null;
		
		objAnim = KeeperSprite[CurrentKeeperIndex].GetComponent<Animation>();
		
		if(objAnim != null)
		{	
			objAnim.Play("Keeper_Setup");
		}
	}

    public void PerfectTouchForAutoPlay(int touchIndex)
    {
        // Update sends one tap to this area on its next unpaused frame.
        bTouchNowForAutoPlay = true;
		PerfectTouchIndex = touchIndex;
    }
	
	void PlayerShakeAnimaiton()
	{
		if(null != Root)
		{
			Animation objAnim = Root.GetComponent<Animation>();
			
			if(null != objAnim)
			{
				// Shakes the whole Root hierarchy.
				objAnim.Play("Root_Perfect_vibration");
			}
		}
	}

    // 볼 도착 시간 구하기
    public float GetBallArrivalTime()
    {
        // Seconds a ball takes to reach its slot, from GetBallMinSpeedArrivalTime.
        return GetBallMinSpeedArrivalTime();
    }

    // 볼 느린 시간 속도 구하기
    private float GetBallMinSpeedArrivalTime()
    {
        // During fever, balls arrive 0.1 s slower than the last value cached before fever.
        if (bFeverTimeStart)
        {
            return BallArrivalTimeBeforFeverBall + 0.1f;
        }

        // At stage 1 with ComboSpeed 1: 1.7 - (1 + 0.5) * 0.07 = 1.595 s; the result never drops
        // below 0.9 before the control value is added.
        float speed = 1.7f - (ComboSpeed.v + StageCount.v / 2f) * 0.07f;
		if(speed < 0.9f)
		{
			speed = 0.9f;
		}
		// The cached value is what fever balls reuse.
		BallArrivalTimeBeforFeverBall = speed + BallSpeedControlValue.v;
        return BallArrivalTimeBeforFeverBall;
    }

	float BallArrivalTimeBeforFeverBall;
	float BallReloadTimeBeforFeverBall;

    public float GetBallGroupReloadTime() //볼 생성 간격
    {
        return 0.2f;
    }


    public int GetGroupBallCount()
    {
        // The integer Random.Range excludes its upper bound, so groups hold 3, 4 or 5 balls.
        int arg = UnityEngine.Random.Range(3, 6);
        return arg;
    }

    public float GetBallReloadTime()
    {
        // During fever the last pre-fever reload time is reused.
        if (bFeverTimeStart)
        {
            return BallReloadTimeBeforFeverBall;
        }

        // Stage 1 with ComboSpeed 1: 0.7 - (0.5 + 1) * 0.05 = 0.625 s; stage 10 with ComboSpeed 5
        // gives 0.2 s, and the floor is 0.15 s.
        float reloadTime = 0.7f - (StageCount.v / 2f + ComboSpeed.v) * 0.05f;

		if(reloadTime < 0.15f)
		{
			reloadTime = 0.15f;
		}
		
		BallReloadTimeBeforFeverBall = reloadTime + BallIntervalControlValue.v;
        return BallReloadTimeBeforFeverBall;
    }

    private float GetBallMaxReloadTime()
    {
        return 2f - StageCount.v * 0.1f;
    }

    private float GetBallMinReloadTime()
    {
        return 0.1f;
    }

    private bool IsCritical()
    {
        // Dex 1, speed ability 50 and criticalUp 1 give (10 + 1 + 5) * 0.6 = 9.6, so rolls 0 to 9
        // crit: 10%.
        if (UnityEngine.Random.Range(0, 100) < (10 + GetUserDexLevel() + PlayerCardAbility_Speed.v * 0.1f) * 0.6f * BoostManager.criticalUp)
        {
            return true;
        }
        return false;
    }

    private bool IsFakeBall()
    {
        // From stage 3 on, outside fever and finish shooting, the fake-ball chance is 3% per
        // stage: 9% at stage 3, 30% at stage 10.
        if (isTutorial) return false;
        if (!bFeverTimeStart && !bFinishShootingReservation)
        {
            if (StageCount.v >= 3)
            {
                if (UnityEngine.Random.Range(0, 100) < StageCount.v * 3)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //크리티컬시 배율
    private float GetCriticalMultiple(bool isCritical)
    {
        if (isCritical)
        {
            // Dex 1 doubles damage at 2.05; dex 20 triples it.
            return 2.0f + GetUserDexLevel() * 0.05f;
        }
        else
        {
            return 1.0f;
        }
    }

    private float GetTotalAttackDamage(MiniGame_UI_TouchArea.TOUCH_AREA touchArea, bool isCritical)
    {
        // Base 10, shoot ability 50 and power level 3 give (10 + 10 + 6) = 26, then 53.3 on a
        // dex-1 critical.
        return (GetBaseDamage(touchArea) + GetAdditionalDamagebyCard() + GetAdditionalDamagebyPower()) * GetCriticalMultiple(isCritical);
    }

    //base Damage
    public float GetBaseDamage(MiniGame_UI_TouchArea.TOUCH_AREA touchArea)
    {
        // The table holds values for BAD, GOOD, GREAT and PERFECT at 0 to 3; MISS and NONE deal 0.
        GameManager.MiniGameData data = GameManager.Instance.GetMiniGameDataTable(0);

        if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD)
        {
            return (float)data.range_damage[0];
        }
        else if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD)
        {
            return (float)data.range_damage[1];
        }
        else if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT)
        {
            return (float)data.range_damage[2];
        }
        else if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
        {
            return (float)data.range_damage[3];
        }
        
        return 0;
    }

    //슈팅히어로 최대 에너지
    public int GetKeeperMaxHp()
    {
        // Stage 1 gives 250, stage 4 gives 700.
        return (100 + StageCount.v * 150);
    }

    //슈팅히어로 남은 에너지/체력
    public int GetKeeperHp()
    {
        return KeeperHp.v;
    }

    //슈팅히어로 체력 갱신
    public void UpdateKeeperHp(int damage)
    {
        // HP may go negative; StageClearCheck treats any value at or below 0 as down.
        KeeperHp.v -= damage;
    }

    private float GetBaseScore(MiniGame_UI_TouchArea.TOUCH_AREA touchArea)
    {
        // Score table indices follow the same order as the damage table; MISS and NONE score 0.
        GameManager.MiniGameData data = GameManager.Instance.GetMiniGameDataTable(0);
        if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD)
        {
            return (float)data.hit_score[0];
        }
        else if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD)
        {
            return (float)data.hit_score[1];
        }
        else if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT)
        {
            return (float)data.hit_score[2];
        }
        else if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
        {
            return (float)data.hit_score[3];
        }
        return 0;
    }

    private float GetAdditionalScore()
    {
        // Power level 3 adds 60 to every successful shot.
        return GetUserPowerLevel() * MaxFeverBallCount;
    }

    private float GetShootScore(MiniGame_UI_TouchArea.TOUCH_AREA touchArea)
    {
        if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD || touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_MISS)
        {
            return 0;
        }

        // During fever every successful shot scores as PERFECT, including the combo and power
        // bonus, times 1.2.
        if (bFeverTimeStart)
        {
			return (GetBaseScore(MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT) + GetComboScore() + GetAdditionalScore()) * 1.2f;
        }

        return GetBaseScore(touchArea) + GetComboScore() + GetAdditionalScore();
    }
	
    public bool StageClearCheck()
    {
        // Finish shooting keeps this false, so a finish ball cannot clear the stage.
        if (GetKeeperHp() <= 0 && !bFinishShootingReservation)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void UpdateScore(float shootscore)
    {
        StageScore.v += shootscore;
        TotalScore.v += shootscore;
        // Keeps the score before finish multipliers for the result request.
        PrevFinalKickScore.v = TotalScore.v;

        MiniGame_UI.Instance.UpdateScore(TotalScore.v);
    }

    private void SetFinishPerfectTouchScore()
    {
        // Finish multipliers compound on the running total: 10000 becomes 20000 for PERFECT, 15000
        // for GREAT and 12000 for GOOD.
        TotalScore.v *= 2.0f;

        MiniGame_UI.Instance.UpdateScore(TotalScore.v);
    }

    private void SetFinishGreatTouchScore()
    {

        TotalScore.v *= 1.5f;

        MiniGame_UI.Instance.UpdateScore(TotalScore.v);
    }

    private void SetFinishGoodTouchScore()
    {
        TotalScore.v *= 1.2f;

        MiniGame_UI.Instance.UpdateScore(TotalScore.v);
    }

    public void UpdateCombCount(MiniGame_UI_TouchArea.TOUCH_AREA touchArea)
    {
        // Combos change only while KickOff is on.
        if (KickOff)
        {
            if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD
                || touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT
                || touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
            {
                ComboCount.v += 1 * BoostManager.hitComboUp;
                MiniGame_UI.Instance.UpdateCombo(ComboCount.v, true);

                if (ComboCount.v > MaxComboCount.v)
                {
                    MaxComboCount.v = ComboCount.v;
                }
            }
            else
            {
                // passFirstBad absorbs one failure and is then cleared; during fever a failure
                // keeps the combo.
                if(BoostManager.passFirstBad)
                {
                    BoostManager.passFirstBad = false;
                }
                else if (!bFeverTimeStart)
                {
                    ComboCount.v = 0;
                }
                MiniGame_UI.Instance.UpdateCombo(ComboCount.v, false);
            }
        }
    }

    private void UpdateComboScore(MiniGame_UI_TouchArea.TOUCH_AREA touchArea)
    {
        // Combo score builds only once the combo passes 1, using the table's GOOD, GREAT and
        // PERFECT entries.
        if (ComboCount.v > 1)
        {
            GameManager.MiniGameData data = GameManager.Instance.GetMiniGameDataTable(0);
            if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD)
            {
                ComboScore.v += data.combo_score[0] * BoostManager.hitComboUp;
            }
            else if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT)
            {
                ComboScore.v += data.combo_score[1] * BoostManager.hitComboUp;
            }
            else if (touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
            {
                ComboScore.v += data.combo_score[2] * BoostManager.hitComboUp;
            }
            else
            {
                ComboScore.v = 0;
            }
        }
    }

    private void PlayGroupComboShootVoice()
    {
        SoundManager.Instance.PlaySound((int)SoundId.MG_VOICE_ATTACK_CUTE_GREAT, 0.0f, 1, false, 0.0f);
    }

    public void UpdateComboSpeed(bool success)
    {
        // Speed is frozen during fever.
        if (bFeverTimeStart) return;
        if (success)
        {
            ComboSuccessGroupCount.v++;

        }
        else
        {
            // E.g. 7 completed groups: 7 % 3 = 1, so 7 - 4 = 3 and ComboSpeed drops from 3 to 2;
            // results below 0 are raised to 0.
            int mod = ComboSuccessGroupCount.v % 3;
            ComboSuccessGroupCount.v -= (mod + 3);

            if (ComboSuccessGroupCount.v < 0)
            {
                ComboSuccessGroupCount.v = 0;
            }

            ComboSuccessGroupCountforTouchArea.v = 0;
            AddComboSpeed.v = 0;
            bGroupComboFailed = true;
			
			MiniGame_UI.Instance.ResetAllTouchAreaColor();
        }
		
        // Every three completed groups add one speed step on top of the base 1 and the boost.
        ComboSpeed.v = ComboSuccessGroupCount.v / 3 + 1 + AddComboSpeed.v;

        if (ComboSpeed.v <= 0)
        {
            ComboSpeed.v = 1;
        }
    }

    //콤보 스코어
    private float GetComboScore()
    {
        return ComboScore.v;
    }

    //스테이지 클리어
    private float GetStageClearScore()
    {
		// Stage 3 gives 5000 * 3 * 4 / 2 = 30000, computed in integers.
		return (5000 * StageCount.v * (1 + StageCount.v) / 2);
    }

    public void UpdateFeverValue(MiniGame_UI_TouchArea.TOUCH_AREA touch)
    {
        // Once fever is reserved, the gauge stays at 100 until FeverStop.
        if (bFeverTimeReservation)
        {
            return;
        }

        bool plus = false;
        switch (touch)
        {
            case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD:
                FeverValue.v -= 20;
                plus = false;
                break;
            case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD:
                FeverValue.v += 5;
                plus = true;
                break;
            case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT:
                FeverValue.v += 7;
                plus = true;
                break;
            case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT:
                FeverValue.v += 10;
                plus = true;
                break;
            case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_MISS:
                FeverValue.v -= 20;
                plus = false;
                break;
            case MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_NONE:
                plus = false;
                break;
        }

        // Ten PERFECT touches fill the gauge from 0; BAD or MISS takes 20, and the result is
        // clamped to 0 to 100.
        if (FeverValue.v >= 100)
        {
            FeverValue.v = 100;
            bFeverTimeReservation = true;
        }

        if (FeverValue.v < 0)
        {
            FeverValue.v = 0;
        }

        // During fever the gauge reads full.
        if (bFeverTimeStart)
        {
            FeverValue.v = 100;
        }

        MiniGame_UI.Instance.UpdateFeverGauge(plus);
    }

    private void PlayFeverBackgroudnEffect()
    {
        Minigame_Fevertime_Background.SetActive(true);
    }

    private void FeverStop()
    {
        // Empties the gauge and hides the fever background.
        FeverValue.v = 0;
        MiniGame_UI.Instance.UpdateFeverGauge(false);
        Minigame_Fevertime_Background.SetActive(false);
    }

    private int GetUserLevel()
    {
        int level = 1;
        if (level > 255)
        {
            level = 255;
        }
        if (level < 1)
        {
            level = 1;
        }

        return level;
    }

    private int GetUserDexLevel()
    {
        // Upgrade level plus boost, clamped to 1 to 20; the power and HP levels below use the same
        // rule.
        int level = GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v + BoostManager.speedLevelUp;
        if (level > MaxFeverBallCount)
        {
            level = MaxFeverBallCount;
        }
        if (level < 1)
        {
            level = 1;
        }
        return level;
    }

    private int GetUserPowerLevel()
    {
        int level = GameManager.Instance.MiniGameData_UpgradePowerLevel.v + BoostManager.shootLevelUp;
        if (level > MaxFeverBallCount)
        {
            level = MaxFeverBallCount;
        }
        if (level < 1)
        {
            level = 1;
        }
        return level;
    }

    private int GetUserHpLevel()
    {
        int level = GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v + BoostManager.hpLevelUp;
        if (level > MaxFeverBallCount)
        {
            level = MaxFeverBallCount;
        }
        if (level < 1)
        {
            level = 1;
        }
        return level;
    }

    public float GetUserMaxHp()
    {
        // HP level 5 gives 80; the cap at level 20 is 140.
        return 60 + GetUserHpLevel() * 4;
    }

    //없어짐.
    private void RecoverUserHp()
    {
        if (bFinishShootingReservation)
        {
            return;
        }

        if (bFeverTimeStart)
        {
            return;
        }

        UserHp.v += 4 + StageCount.v;
        if (UserHp.v > GetUserMaxHp())
        {
            UserHp.v = GetUserMaxHp();
        }
    }

    private float GetAdditionalDamagebyCard()
    {
        return PlayerCardAbility_Shoot.v * 0.2f;
    }

    private float GetAdditionalDamagebyPower()
    {
        return GetUserPowerLevel()*2;
    }

    public void UpdateUserHp(int damage)
    {
        // Tutorial scenes 2 and 3 and fever time cost no HP.
        if (mTutorialScene == 2 || mTutorialScene == 3)
        {
            return;
        }

        if (bFeverTimeStart) return;
        if (!GameOver)
        {
            UserHp.v -= damage;

            // HP at 0 or below reserves finish shooting; later groups then become finish balls.
            if (UserHp.v <= 0)
            {
                bFinishShootingReservation = true;
            }

            MiniGame_UI.Instance.UpdatePlayerEnergy();
        }
    }

    public void GameOverProcess()
    {
        GameOver = true;
        GameOverTime.v = Time.time;

        //게임 종료 시점
        GameManager.Instance.gamePlayRealTime.v = Time.realtimeSinceStartup - GameManager.Instance.gamePlayRealTime.v;

        MiniGame_UI.Instance.ShowGameOver();
    }

    public void Pause()
    {
        // Pause and Resume ignore repeat calls, so the ball handler and UI are paused or resumed
        // once.
        if (!isPaused)
        {
            bGamePause = true;

            BallScript.Pause();
            MiniGame_UI.Instance.Pause();
        }
    }

    public void Resume()
    {
        if (isPaused)
        {
            bGamePause = false;

            BallScript.Resume();
            MiniGame_UI.Instance.Resume();
        }
    }

	/// <summary>
	/// Scene, cut and property last reported by the tutorial through OnEnterTutorialCut.
	/// </summary>
	int mTutorialScene;
	int mTutorialCut;
	int mTutorialProperty;
	
	public void CheckBallState(int ballIndex, MiniGame_UI_TouchArea.TOUCH_AREA touchArea)
	{
        // Scene 2 cut 3 and scene 8 cut 0 pause for the next tutorial step when a ball reports its
        // state.
        if ((mTutorialScene == 2 && mTutorialCut == 3) || (mTutorialScene == 8 && mTutorialCut == 0))
        {
            PauseAndProgressTutorial();
        }
	}

    public void CheckClickOnTutorial()
    {
		if (mClickable && Input.GetMouseButtonDown(0))
        {
			if (isPaused)
            {
				// In scene 2 cut 5 and scene 8 cut 1, a tap is judged while paused, and only a
				// good result resumes play.
				if ((mTutorialScene == 2 && mTutorialCut == 5) || (mTutorialScene == 8 && mTutorialCut == 1))
                {
					if(TouchShoot(Input.mousePosition))
					{
						Resume();
						
						if(mTutorialScene == 8 && mTutorialCut == 1)
						{
							TutorialManager.Instance.Progress(true);
						}
					}
                }
            }
        }
    }

    public void OnEnterTutorialCut(int sceneNo, int cutNo)
    {
        // Cut numbers switch input, pause state, ball watching and auto-play for the matching
        // tutorial steps.
        mTutorialScene = sceneNo;
        mTutorialCut = cutNo;
        mTutorialProperty = TutorialManager.Instance.GetProperty();

        if (sceneNo == 2)
        {
            if (cutNo == 0)
            {
				// Scene 2 starts paused with taps blocked; cut 3 resumes play and sets the
				// tutorial property to 2.
				mClickable = false;
                Pause();
            }
            else if (cutNo == 3)
            {
                TutorialManager.Instance.SetProperty(2);
                mTutorialProperty = 2;

                Resume();
                BallScript.watch = true;
            }
            else if (cutNo == 4)
            {
                BallScript.watch = false;
            }
            else if (cutNo == 5)
            {
				mClickable = true;
            }
        }
        else if (sceneNo == 3)
        {
            if (cutNo == 1)
            {
                Resume();
            }
        }
        else if (sceneNo == 4)
        {
            if (cutNo == 1)
            {
                Resume();
                // Scene 4 cut 1 lets auto-play take the fever taps; cut 3 hands control back.
                bAutoPlay = true;
            }
            else if (cutNo == 3)
            {
                Resume();
                bAutoPlay = false;
            }
        }
        else if (sceneNo == 6)
        {
            Resume();
        }
		else if (sceneNo == 7)
		{
			mClickable = false;
		}
        else if (sceneNo == 8)
        {
            if (cutNo == 0)
            {
				mClickable = false;
                BallScript.watch = true;
                Resume();
            }
            else if (cutNo == 1)
            {
				mClickable = true;
                BallScript.watch = false;
            }
        }
    }

    private void PauseAndProgressTutorial()
    {
        // Pausing first keeps balls and timers still while the tutorial shows its next cut.
        Pause();
        TutorialManager.Instance.Progress(true);
    }
}
