/*
 * Runs the in-match tutorials (intro or intro2, touch control, pass and cross) on top of the
 * mini-map match. TutorialManager calls the OnEnter…Cut and OnEnd…Scene handlers as cuts and
 * scenes advance; those handlers stage players and the ball and write an integer property for
 * their category. Every frame, Update hands those properties to four per-category checks, which
 * call Progress once the player has done what the current state asks, or restage the drill after a
 * failure. Shared fields (actionPlayer, enemyPlayer, passReceiver, their base positions and
 * actionStartTime) carry the staging from the cut handlers to the per-frame checks and coroutines.
 * CheckIngameTutorial picks which tutorial to launch and wires the callbacks, SaveControlMode has
 * to run before RestoreControlMode, and the intro's result scene builds ten reward cards and sends
 * the chosen one to the server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton component. Awake publishes it through Instance and OnDestroy clears it again, so
/// Instance is null before Awake and after destruction.
/// </summary>
public class TutorialSingleGamePlay : MonoBehaviour {
    /// <summary>
    /// Kind of pass reported to OnReceivePass. In receivedPass, UNKNOWN also means that no pass is
    /// being judged, and that is the only value that lets OnReceivePass start a new check.
    /// </summary>
    public enum PassType {
        UNKNOWN = 0,
        SHORT,
        LONG,
        THROUGH,
        CROSS,
    }
    /// <summary>
    /// The cut handlers switch this on in the cuts where the user is meant to act and off in the
    /// others. Awake starts it off.
    /// </summary>
    public bool usableStick { get; set; }

    /// <summary>
    /// Intro scene numbers passed to the intro cut and scene handlers. When a scene below
    /// INTRO_SCENE_RESULT ends, the next number is started. INTRO_SCENE_RESULT (11) and
    /// INTRO_SCENE_INTRUSION (10) are also reused as loop counts over players and reward cards.
    /// </summary>
    public const int INTRO_SCENE_MOVING = 4;
    public const int INTRO_SCENE_PASS = 5;
    public const int INTRO_SCENE_SHOOT = 6;
    public const int INTRO_SCENE_PRESS = 7;
    public const int INTRO_SCENE_TACKLE = 8;
    public const int INTRO_SCENE_PLAY = 9;
    public const int INTRO_SCENE_INTRUSION = 10;
    public const int INTRO_SCENE_RESULT = 11;
    /// <summary>
    /// Values of the INTRO or INTRO2 property read by UpdateIntro and EnemyMoveRandomPos. IDLE
    /// gives no per-frame work; each cut handler writes IDLE unless its cut arms one of the other
    /// states.
    /// </summary>
    public const int INTRO_STATE_IDLE = 1;
    public const int INTRO_STATE_MOVING = 2;
    public const int INTRO_STATE_PASS = 3;
    public const int INTRO_STATE_SHOOT = 4;
    public const int INTRO_STATE_PRESS = 5;
    public const int INTRO_STATE_TACKLE = 6;
    public const int INTRO_STATE_PLAY = 7;

    /// <summary>
    /// Touch-control scene numbers. Scenes below TOUCH_SCENE_END - 1 (7) chain to the next one, and
    /// the end of scene 7 finishes the tutorial.
    /// </summary>
    public const int TOUCH_SCENE_MOVING = 2;
    public const int TOUCH_SCENE_PASS = 3;
    public const int TOUCH_SCENE_SHOOT = 4;
    public const int TOUCH_SCENE_PRESS = 5;
    public const int TOUCH_SCENE_TACKLE = 6;
    public const int TOUCH_SCENE_PLAY = 7;
    public const int TOUCH_SCENE_END = 8;
    public const int TOUCH_STATE_IDLE = 1;
    /// <summary>
    /// Each value here is ten times its TOUCH_SCENE number plus a last digit.
    /// OnEndTouchTutorialScene writes sceneNo * 10 + 9 in the same form, so when scene 7 ends it
    /// writes 79, which is the TOUCH_STATE_PLAY value.
    /// </summary>
    public const int TOUCH_STATE_MOVING = 21;
    public const int TOUCH_STATE_PASSING = 33;
    public const int TOUCH_STATE_SHOOTING = 43;
    public const int TOUCH_STATE_PRESSING = 53;
    public const int TOUCH_STATE_TACKLE = 63;
    public const int TOUCH_STATE_PLAY = 79;

    /// <summary>
    /// Pass tutorial scenes run SHORT, LONG, THROUGH in order. UpdatePass treats any state above
    /// PASS_STATE_IDLE as a live drill, and DoPassProcess compares the armed state with the kind of
    /// pass received.
    /// </summary>
    public const int PASS_SCENE_SHORT = 1;
    public const int PASS_SCENE_LONG = 2;
    public const int PASS_SCENE_THROUGH = 3;
    public const int PASS_STATE_IDLE = 1;
    public const int PASS_STATE_SHORT = 2;
    public const int PASS_STATE_LONG = 3;
    public const int PASS_STATE_THROUGH = 4;

    /// <summary>
    /// Values of the CROSS property. Cut handlers move it through IDLE, MOVING, ARRIVED, CROSSING,
    /// FLOATING, SHOOT and GOAL. UpdateCross acts on MOVING and SHOOT, DoPassProcess acts on
    /// ARRIVED, and ResetStatusCrossing puts it back to ARRIVED after a failed attempt.
    /// </summary>
    public const int CROSS_STATE_IDLE = 1;
    public const int CROSS_STATE_MOVING = 2;
    public const int CROSS_STATE_ARRIVED = 3;
    public const int CROSS_STATE_CROSSING = 4;
    public const int CROSS_STATE_FLOATING = 5;
    public const int CROSS_STATE_SHOOT = 6;
    public const int CROSS_STATE_RETRY = 7;
    public const int CROSS_STATE_GOAL = 8;

    /// <summary>
    /// Effect prefab that intro result cut 3 instantiates under the chosen card. The animation
    /// state it plays has the same name as the prefab's last path segment.
    /// </summary>
    public const string CARD_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/CardPack_Open_Set_EF";

    public ZoomCameraController zoomCameraController;
    /// <summary>
    /// Ten slots for the reward screen. MakeRewardCards parents one card under each slot, and
    /// ClickCard0 to ClickCard9 address the same indices.
    /// </summary>
    public GameObject[] tutorialCardButton = new GameObject[10];
    public GameObject tutorialResultPanel;
    public UISprite introTutorialBackgroundSprite;
    /// <summary>
    /// MakeBackground uses entries 0 and 1: one strip at the top edge and one mirrored strip at the
    /// bottom edge.
    /// </summary>
    public UISprite[] introTutorialGradationSprite;
    public UISprite introTutorialTextSprite;

    static TutorialSingleGamePlay _instance = null;
    public static TutorialSingleGamePlay Instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Distance in local units that the ball owner has covered since intro moving cut 3 reset it.
    /// UpdateIntro compares it with 30 metres.
    /// </summary>
    float moveLength;
    /// <summary>
    /// Owner position from the previous frame. Each frame, the step from this point is added to
    /// moveLength, so this must be seeded before the moving state starts.
    /// </summary>
    Vector3 ballOwnerPrevPos = Vector3.zero;
    /// <summary>
    /// -1 means the timed action has not begun. The update checks stamp MTime.time when the ball
    /// leaves the relevant player and progress a fixed number of seconds later. In the intro PLAY
    /// state the field holds the kickoff time instead.
    /// </summary>
    public float actionStartTime = -1f;
    public Player actionPlayer;
    /// <summary>
    /// Anchor for KeepActionPlayerNearBase and the point the crossing reset returns the action
    /// player to. Each staging step rewrites it.
    /// </summary>
    public Vector3 actionPlayerBasePos = Vector3.zero;
    public Player enemyPlayer;
    /// <summary>
    /// Assigned only by SetPassPosition. Its base position is captured at cross cut 3 for
    /// ResetStatusCrossing.
    /// </summary>
    Player passReceiver;
    public Vector3 passReceiverBasePos = Vector3.zero;
    /// <summary>
    /// Set when a cross attempt has failed, so UpdateCross and DoPassProcess schedule only one
    /// reset. ResetStatusCrossing and cross cut 5 clear it.
    /// </summary>
    bool failed;
    /// <summary>
    /// Ball state from the previous frame. The cross shoot check reacts only to changes, so a state
    /// that persists is judged once.
    /// </summary>
    Ball.BallState prevBallState;
    int currentIndex;
    /// <summary>
    /// -1 until a card slot is clicked on the result screen. Result cut 3 and ClickSelectCard both
    /// index the reward arrays with it.
    /// </summary>
    int selectCardIndex;

    /// <summary>
    /// The cut number is read by DoPassProcess to tell the first cross from a retry. Scene-end
    /// handlers set it to -1.
    /// </summary>
    int tutorialSceneNo;
    int tutorialCutNo;
    /// <summary>
    /// UNKNOWN while no pass is being judged. DoPassProcess sets it at once so later passes are
    /// ignored, and every reset puts it back to UNKNOWN.
    /// </summary>
    PassType receivedPass;

    /// <summary>
    /// Created on the first card click by SelectCard and reused afterwards. It stays null until
    /// then.
    /// </summary>
    WideUseCardDetailPopup CardDetailPopup;

    /// <summary>
    /// Parallel arrays: rewardCards[i] shows the card whose code is rewardCardIndices[i], and both
    /// are indexed by the clicked slot.
    /// </summary>
    CardBaseGlobal[] rewardCards = new CardBaseGlobal[10];
    int[] rewardCardIndices = new int[10];

    /// <summary>
    /// Control modes restored by RestoreControlMode. Unless SaveControlMode has run, restoring
    /// applies these defaults.
    /// </summary>
    ZoomCameraController.ControllMode saveActionMode = ZoomCameraController.ControllMode.ANALOG_MODE;
    ZoomCameraController.ControllMode saveCurrentMode = ZoomCameraController.ControllMode.AI_MODE;

    /// <summary>
    /// Publishes the singleton before any tutorial callback can reach Instance. The stick stays
    /// blocked until a cut enables it.
    /// </summary>
    void Awake() {
        _instance = this;

        usableStick = false;
    }

    /// <summary>
    /// All four checks run every frame. Each one reads only its own category property and does
    /// nothing unless that property is in its active range, so normally only the running tutorial's
    /// check does any work.
    /// </summary>
    void Update() {
        UpdateIntro();
        UpdateTouch();
        UpdatePass();
        UpdateCross();
    }

    /// <summary>
    /// A touch state reserved by a cut handler. OnEnterTouchTutorialCut always finishes by writing
    /// nextState, which is IDLE for pass and shoot cut 3, so those states are applied in LateUpdate
    /// to override that write rather than being lost.
    /// </summary>
    bool updateTouchStateLately;
    int reservedTouchState;

    /// <summary>
    /// Applies the reserved touch state once, after this frame's Update, then drops the flag so
    /// later frames leave the property alone.
    /// </summary>
    void LateUpdate() {
        if (updateTouchStateLately) {
            TutorialManager.Instance.SetProperty(Tutorial.Category.TOUCH_CONTROL, reservedTouchState);
            updateTouchStateLately = false;
        }
    }

    /// <summary>
    /// Clears the singleton so Instance does not return a destroyed component.
    /// </summary>
    void OnDestroy() {
        _instance = null;
    }
    
    /// <summary>
    /// Started by the press and tackle staging cuts. The enemy ball carrier keeps wandering to
    /// random points near its starting spot while the press or tackle state lasts, and the
    /// coroutine ends when that state changes or enemyPlayer becomes null.
    /// </summary>
    IEnumerator EnemyMoveRandomPos() {
        if (enemyPlayer == null) {
            yield break;
        }

        // The start position is captured once, so every destination is drawn around this point:
        // within 15 metres on x and on z, a 30 by 30 metre square, with no drift.
        Vector3 enemyPos = enemyPlayer.transform.localPosition;
        // Overrides the enemy's dribble-speed potential values and recomputes its abilities before
        // it starts moving.
        enemyPlayer.playerInfo.potential_Value_DIRIBBLE_SPEED_UP = 0f;
        enemyPlayer.playerInfo.potential_Percent_DIRIBBLE_SPEED_UP = 0.7f;
        enemyPlayer.playerInfo.UpdateBaseAbilities();

        TutorialManager tutorialManager = TutorialManager.Instance;
        int tutorialIntroProperty = tutorialManager.GetProperty(Tutorial.Category.INTRO);
        int tutorialIntro2Property = tutorialManager.GetProperty(Tutorial.Category.INTRO2);
        int tutorialTouchProperty = tutorialManager.GetProperty(Tutorial.Category.TOUCH_CONTROL);

        // If an intro category has a positive property it takes precedence. The touch branch runs
        // only when neither intro property is positive.
        if (tutorialIntroProperty > 0 || tutorialIntro2Property > 0) {
            int property;
            Tutorial.Category category;

            if (tutorialIntroProperty > 0) {
                property = tutorialIntroProperty;
                category = Tutorial.Category.INTRO;
            } else {
                property = tutorialIntro2Property;
                category = Tutorial.Category.INTRO2;
            }
            
            // Polls once per frame while the intro state is IDLE, so movement waits until a cut
            // arms the drill.
            while (property == INTRO_STATE_IDLE) {
                yield return 0;
                property = tutorialManager.GetProperty(category);
            }
            // Re-reads the state after each 1.2 second move, so the enemy can still be sent on one
            // more move just after the state has moved on.
            while (enemyPlayer != null && (property == INTRO_STATE_PRESS || property == INTRO_STATE_TACKLE)) {
                yield return new WaitForSeconds(1.2f);
                if (enemyPlayer == null) {
                    break;
                }
                
                Vector3 destPos = Vector3.zero;
                // Random.Range over floats gives a value from -15 to 15 metres. For example, a
                // start x of 0 and a draw of 6.2 send the enemy to x = 6.2 m. The y coordinate
                // stays 0.
                destPos.x = enemyPos.x + Random.Range(-15f, 15f) * Ball.oneMeter.v;
                destPos.z = enemyPos.z + Random.Range(-15f, 15f) * Ball.oneMeter.v;
                enemyPlayer.Set_DestXZ(destPos);
                enemyPlayer.SetAct(Player.ACT_FSM.MOVE);
                property = tutorialManager.GetProperty(category);
            }
        }
        else if(tutorialTouchProperty > 0){
            // Reads the touch property before each yield and polls every frame until the pressing
            // or tackle state appears.
            while (tutorialTouchProperty != TOUCH_STATE_PRESSING && tutorialTouchProperty != TOUCH_STATE_TACKLE) {
                tutorialTouchProperty = tutorialManager.GetProperty(Tutorial.Category.TOUCH_CONTROL);
                yield return 0;
            }
            // Same wandering as the intro branch, but the enemy changes destination every 0.5
            // seconds.
            while (enemyPlayer != null && (tutorialTouchProperty == TOUCH_STATE_PRESSING || tutorialTouchProperty == TOUCH_STATE_TACKLE)) {
                yield return new WaitForSeconds(0.5f);
                if (enemyPlayer == null) {
                    break;
                }
                
                Vector3 destPos = Vector3.zero;
                destPos.x = enemyPos.x + Random.Range(-15f, 15f) * Ball.oneMeter.v;
                destPos.z = enemyPos.z + Random.Range(-15f, 15f) * Ball.oneMeter.v;
                enemyPlayer.Set_DestXZ(destPos);
                enemyPlayer.SetAct(Player.ACT_FSM.MOVE);
                tutorialTouchProperty = tutorialManager.GetProperty(Tutorial.Category.TOUCH_CONTROL);
            }
        }
    }

    /// <summary>
    /// Snaps the action player back to its base once it is more than 30 metres away, so a drill
    /// cannot be left by running off. Within that radius the player moves freely.
    /// </summary>
    void KeepActionPlayerNearBase() {
        if (Vector3.Distance(actionPlayerBasePos, actionPlayer.transform.localPosition) > 30f * Ball.oneMeter.v) {
            actionPlayer.transform.localPosition = actionPlayerBasePos;
        }
    }

    /// <summary>
    /// Applies a tackle on contact: only while another player owns the ball and the action player
    /// is in its TACKLE act. Contact means the centres are no further apart than playerRadius +
    /// ballRadius; for example, radii of 0.5 and 0.2 trigger at 0.7 or less.
    /// </summary>
    void CheckTackleContact(Ball ball) {
        if (ball.owner != null && ball.owner != actionPlayer && actionPlayer.actFSM == Player.ACT_FSM.TACKLE) {
            Vector3 offset = ball.owner.gameObject.transform.localPosition - actionPlayer.gameObject.transform.localPosition;
            float contactDistance = ball.playerRadius + ball.ballRadius;
            if (offset.magnitude <= contactDistance) {
                actionPlayer.Defense_Tackle();
            }
        }
    }

    /// <summary>
    /// Called every frame of the press and tackle drills. Once the enemy has lost the ball, it
    /// refreshes the enemy's previous position, info and facing so the player who lost the ball is
    /// drawn in its current state.
    /// </summary>
    void RefreshLooseEnemy() {
        if (!enemyPlayer.bOwnBall) {
            enemyPlayer.prevPosition = enemyPlayer.transform.localPosition;
            enemyPlayer.UpdateMiniPlayerInfo();
            enemyPlayer.UpdateFaceDirection(false);
        }
    }

    /// <summary>
    /// Per-frame intro checks. Each state has its own success test, and Progress(false) is called
    /// once that test passes.
    /// </summary>
    void UpdateIntro() {
        TutorialManager tutorialManager = TutorialManager.Instance;
        // Falls back to INTRO2 when INTRO is zero or negative, so both intro variants share the
        // same state values.
        int property = tutorialManager.GetProperty(Tutorial.Category.INTRO);
        if (property <= 0) {
            property = tutorialManager.GetProperty(Tutorial.Category.INTRO2);
        }

        if (property > 0) {
            Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
            // The moving drill passes once the accumulated path of the ball owner exceeds 30
            // metres. The check is skipped on frames when nobody owns the ball.
            if (property == INTRO_STATE_MOVING) {
                if (ball.owner == null) {
                    return;
                }
                // Distance is summed frame by frame, so moving back and forth counts in full. For
                // example, 20 m forward and 11 m back gives 31 m and passes.
                moveLength += Vector3.Distance(ballOwnerPrevPos, ball.owner.transform.localPosition);
                ballOwnerPrevPos = ball.owner.transform.localPosition;
                if (moveLength > 30f * Ball.oneMeter.v) {
                    tutorialManager.Progress(false);
                }
            } else if (property == INTRO_STATE_PASS) {
                KeepActionPlayerNearBase();
                // The timer starts on the first frame the action player no longer owns the ball.
                // The drill progresses two seconds later whatever happened to the pass.
                if (actionStartTime < 0f && actionPlayer != ball.owner) {
                    actionStartTime = MTime.time;
                }
                if (actionStartTime >= 0f && actionStartTime + 2f < MTime.time) {
                    tutorialManager.Progress(false);
                }
            } else if (property == INTRO_STATE_SHOOT) {
                KeepActionPlayerNearBase();
                if (actionStartTime < 0f && actionPlayer != ball.owner) {
                    actionStartTime = MTime.time;
                }
                if (actionStartTime >= 0f && actionStartTime + 2f < MTime.time) {
                    // Two seconds after the ball leaves the action player, a ball in the goal
                    // state passes the drill. Any other state restages the shot through
                    // ResetStatusShoot, which also resets the timer.
                    if (ball.eState == Ball.BallState.GOALIN) {
                        tutorialManager.Progress(false);
                    } else {
                        ResetStatusShoot();
                    }
                }
            } else if (property == INTRO_STATE_PRESS) {
                KeepActionPlayerNearBase();
                // The press timer starts when the enemy no longer owns the ball, and the drill
                // progresses two seconds later.
                if (actionStartTime < 0f && enemyPlayer != ball.owner) {
                    actionStartTime = MTime.time;
                }
                if (actionStartTime >= 0f && actionStartTime + 2f < MTime.time) {
                    tutorialManager.Progress(false);
                }
                RefreshLooseEnemy();
            } else if (property == INTRO_STATE_TACKLE) {
                KeepActionPlayerNearBase();
                // Tackle contact is tested every frame before the timer check, so a tackle that
                // wins the ball also starts the two-second timer.
                CheckTackleContact(ball);
                if (actionStartTime < 0f && enemyPlayer != ball.owner) {
                    actionStartTime = MTime.time;
                }
                if (actionStartTime >= 0f && actionStartTime + 2f < MTime.time) {
                    tutorialManager.Progress(false);
                }
                RefreshLooseEnemy();
            } else if (property == INTRO_STATE_PLAY && actionStartTime + 50f < MTime.time
                       && ball.eState != Ball.BallState.GOALIN
                       && !GameManager.Instance.m_MiniMapPlay.WaitKickOffKickerPass()) {
                // In the PLAY state actionStartTime holds the kickoff time set when the tackle
                // scene ended. The intro ends 50 seconds later, but only while the ball is not in
                // the goal state and no kickoff pass is pending.
                tutorialManager.Progress(false);
            }
        }
    }

    /// <summary>
    /// Per-frame touch-control checks. Their success tests are those of the intro drills, except
    /// that pass and shoot look at bOwnBall, and the pass wait is three seconds.
    /// </summary>
    void UpdateTouch() {
        TutorialManager tutorialManager = TutorialManager.Instance;
        int property = tutorialManager.GetProperty(Tutorial.Category.TOUCH_CONTROL);
        if (property > 0) {
            Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
            if (property == TOUCH_STATE_PASSING) {
                // Because of the else-if, the frame that starts the timer never also tests it. The
                // drill progresses three seconds after the action player loses the ball.
                if (actionStartTime < 0f && !actionPlayer.bOwnBall) {
                    actionStartTime = MTime.time;
                } else if (actionStartTime >= 0f && actionStartTime + 3f < MTime.time) {
                    tutorialManager.Progress(false);
                }
            } else if (property == TOUCH_STATE_SHOOTING) {
                // Same as the intro shot: a goal two seconds after the ball leaves the action
                // player progresses, and anything else restages the shot.
                KeepActionPlayerNearBase();
                if (actionStartTime < 0f && !actionPlayer.bOwnBall) {
                    actionStartTime = MTime.time;
                } else if (actionStartTime >= 0f && actionStartTime + 2f < MTime.time) {
                    if (ball.eState == Ball.BallState.GOALIN) {
                        tutorialManager.Progress(false);
                    } else {
                        ResetStatusShoot();
                    }
                }
            } else if (property == TOUCH_STATE_PRESSING) {
                // Pressing drill: the timer starts once the enemy has lost the ball, and the drill
                // progresses two seconds later.
                KeepActionPlayerNearBase();
                if (actionStartTime < 0f && enemyPlayer != ball.owner) {
                    actionStartTime = MTime.time;
                }
                if (actionStartTime >= 0f && actionStartTime + 2f < MTime.time) {
                    tutorialManager.Progress(false);
                }
                RefreshLooseEnemy();
            } else if (property == TOUCH_STATE_TACKLE) {
                // Tackle drill: contact applies the tackle, then the same two-second timer runs
                // from the moment the enemy loses the ball.
                KeepActionPlayerNearBase();
                CheckTackleContact(ball);
                if (actionStartTime < 0f && enemyPlayer != ball.owner) {
                    actionStartTime = MTime.time;
                }
                if (actionStartTime >= 0f && actionStartTime + 2f < MTime.time) {
                    tutorialManager.Progress(false);
                }
                RefreshLooseEnemy();
            }
        }
    }

    /// <summary>
    /// During any live pass drill, only the leash on the action player applies. Passes themselves
    /// are judged in DoPassProcess.
    /// </summary>
    void UpdatePass() {
        int property = TutorialManager.Instance.GetProperty(Tutorial.Category.PASS);
        if (property > PASS_STATE_IDLE) {
            KeepActionPlayerNearBase();
        }
    }

    /// <summary>
    /// Per-frame cross checks. In the moving state the runner is kept on a corridor; in the shoot
    /// state the outcome is judged from changes in ball state.
    /// </summary>
    void UpdateCross() {
        int property = TutorialManager.Instance.GetProperty(Tutorial.Category.CROSS);
        if (property > 0) {
            Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
            if (property == CROSS_STATE_MOVING) {
                Vector3 position = actionPlayer.transform.localPosition;
                // Keeps the action player on a strip from 13 to 45 metres in x and 25 to 30 metres
                // in z. Reaching an x above 40 metres (for example 41 m) progresses to the next
                // cut.
                position.x = Mathf.Clamp(position.x, 13f * Ball.oneMeter.v, 45f * Ball.oneMeter.v);
                position.z = Mathf.Clamp(position.z, 25f * Ball.oneMeter.v, 30f * Ball.oneMeter.v);
                actionPlayer.transform.localPosition = position;
                if (position.x > 40f * Ball.oneMeter.v) {
                    TutorialManager.Instance.Progress(false);
                }
            } else if (property == CROSS_STATE_SHOOT) {
                // Reacts only on a change of ball state and only while no failure is pending. A
                // goal progresses after 1.5 seconds; losing the ball loose, out of play or to
                // another owner marks a failure and restages after one second.
                if (!failed && ball.eState != prevBallState) {
                    if (ball.eState == Ball.BallState.GOALIN) {
                        StartCoroutine("DelayedProgress", 1.5f);
                    } else if (ball.eState == Ball.BallState.LOOSE || ball.eState == Ball.BallState.SHOOT_OUT || ball.eState == Ball.BallState.OWNED) {
                        failed = true;
                        StartCoroutine("ResetStatusCrossing", 1f);
                    }
                }
                prevBallState = ball.eState;
            }
        }
    }

    /// <summary>
    /// Called when an intro scene ends. It chains to the next scene, starts the free-play match
    /// after the tackle scene, and after the result scene closes the tutorial and returns to the
    /// lobby.
    /// </summary>
    public void OnEndIntroTutorialScene(int sceneNo) {
        tutorialCutNo = -1;
        TutorialManager tutorialManager = TutorialManager.Instance;
        Tutorial.Category category = tutorialManager.category;
        // Chains every scene below the result scene to sceneNo + 1, starting at cut 0. The
        // branches below then add extra work for particular scenes.
        if (sceneNo < INTRO_SCENE_RESULT) {
            tutorialManager.StartScene(category, sceneNo + 1, 0);
        }

        // After the tackle scene the tutorial switches to free play. Kickoff happens here and
        // actionStartTime records it, which starts the 50-second PLAY window checked by
        // UpdateIntro.
        if (sceneNo == INTRO_SCENE_TACKLE) {
            GameManager.Instance.m_MiniMapPlay.KickOff(1f, false, true);
            actionStartTime = MTime.time;
            usableStick = true;
            tutorialManager.SetProperty(category, INTRO_STATE_PLAY);

            // During free play the control-mode and pause buttons are disabled while chat stays
            // available.
            zoomCameraController.changeModeButtonObj.GetComponent<UIButton>().isEnabled = false;
            GameManager.Instance.uiManagerComp.EnablePauseButton(false);
            GameManager.Instance.uiManagerComp.EnableChattingButton(true);

        } else if (sceneNo == INTRO_SCENE_RESULT) {
            // -3 is written as the end value for the current category, after the tutorial
            // callbacks are detached.
            tutorialManager.ClearReceiver();
            tutorialManager.SetProperty(category, -3);   // end

            // Loops over slots 0 to 10 of both teams' card lists and stops updates on every player
            // that exists. Empty slots are skipped.
            for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayMyTeamCardList[i];
                if (playerInfo != null) {
                    playerInfo.player.SetNoUpdate(true);
                }

                playerInfo = GameManager.Instance.gamePlayEnemyTeamCardList[i];
                if (playerInfo != null) {
                    playerInfo.player.SetNoUpdate(true);
                }
            }

            // Restores the control modes saved at moving cut 0 before leaving for the lobby.
            RestoreControlMode();
            GameManager.Instance.EnterToMainLobby();
        }
    }

    /// <summary>
    /// Called as each intro cut starts. It stages players and the ball for that cut and arms the
    /// state the cut needs. Any cut that arms nothing writes IDLE, which stops the per-frame
    /// checks.
    /// </summary>
    public void OnEnterIntroTutorialCut(int sceneNo, int cutNo) {
        tutorialSceneNo = sceneNo;
        tutorialCutNo = cutNo;

        // Default for cuts that arm nothing. The final write always happens, so the state never
        // carries over from a previous cut.
        int nextState = INTRO_STATE_IDLE;

        if (sceneNo == INTRO_SCENE_MOVING) {
            // The first cut switches both control modes to analog after saving the user's modes,
            // idles and resets all 11 players per side, and seeds the owner position used by the
            // movement measurement.
            if (cutNo == 0) {
                SaveControlMode(0);
                usableStick = false;
                MiniMapPlay miniMapPlay = GameManager.Instance.m_MiniMapPlay;
                // Needs the ball to have an owner at this point. That position is the starting
                // point the moving drill measures from.
                ballOwnerPrevPos = miniMapPlay.ball.owner.transform.localPosition;
                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    miniMapPlay.player[i].SetIdle();
                    miniMapPlay.player[i].ResetKickerInfo();
                    miniMapPlay.enemy[i].SetIdle();
                    miniMapPlay.enemy[i].ResetKickerInfo();
                }
            } else if (cutNo == 3) {
                // Opens the moving drill: the distance is reset, the stick is enabled and the
                // state is armed.
                moveLength = 0f;
                usableStick = true;
                nextState = INTRO_STATE_MOVING;
            }
            else if (cutNo == 4) {
                // Ends the moving drill by idling whoever holds the ball and handing the ball back
                // to that same player, so the next scene starts with no movement left over.
                Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                Player player = ball.owner;
                player.prevPosition = player.transform.localPosition;
                player.SetIdle();
                player.UpdateMiniPlayerInfo();
                player.UpdateFaceDirection(false);
                ball.SetOwner(player, 1);
            }

        } else if (sceneNo == INTRO_SCENE_PASS) {
            // Stages the pass drill with the action player at the origin and the receiver 10
            // metres to the left. The base position for the leash is captured here, and the timer
            // is cleared.
            if (cutNo == 1) {
                SetPassPosition(Vector3.zero, new Vector3(-10f * Ball.oneMeter.v, 0f, 0f));
                actionPlayerBasePos = actionPlayer.transform.localPosition;
                actionStartTime = -1f;
            }
            // A separate if, not an else-if, since cut 1 never matches. Cut 2 enables the stick
            // and arms the pass state.
            if (cutNo == 2) {
                usableStick = true;
                nextState = INTRO_STATE_PASS;
            } else if (cutNo == 3) {
                // After the drill, the action player is idled and the ball is put back at its feet
                // as owner.
                Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                Player player = actionPlayer;
                player.prevPosition = player.transform.localPosition;
                player.SetIdle();
                player.UpdateMiniPlayerInfo();
                player.UpdateFaceDirection(false);
                ball.transform.localPosition = player.transform.localPosition;
                ball.SetOwner(player, 1);
            }

        } else if (sceneNo == INTRO_SCENE_SHOOT) {
            // Stages the shot 40 metres out through ResetStatusShoot, which also clears the timer.
            if (cutNo == 1) {
                ResetStatusShoot();
            } else if (cutNo == 2) {
                nextState = INTRO_STATE_SHOOT;
            } else if (cutNo == 3) {
                Player player = actionPlayer;
                player.prevPosition = player.transform.localPosition;
                player.SetIdle();
                player.UpdateMiniPlayerInfo();
                player.UpdateFaceDirection(false);
                Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                ball.transform.localPosition = player.transform.localPosition;
                ball.SetOwner(player, 1);
            }
        } else if (sceneNo == INTRO_SCENE_PRESS) {
            if (cutNo == 1) {
                // Press staging: enemy[9] stands at the origin facing left with the ball, and the
                // action player stands 20 metres to the left facing right. Other outfield players
                // are sent to x = 1000, out of play.
                Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                enemyPlayer = GameManager.Instance.m_MiniMapPlay.enemy[9];
                Player player = enemyPlayer;
                player.transform.localPosition = Vector3.zero;
                player.prevPosition = player.transform.localPosition;
                player.SetIdle();
                player.lastDirection = Vector3.left;
                player.avatarComponent.SetFlipX(true, false);
                player.UpdateMiniPlayerInfo();
                player.UpdateFaceDirection(false);
                ball.transform.localPosition = player.transform.localPosition;
                ball.SetOwner(player, 1);
                
                //settting state which can move
                StartCoroutine("EnemyMoveRandomPos");

                // The action player's base becomes this spot 20 metres left, so the 30-metre leash
                // is centred on it throughout the drill.
                actionPlayer.transform.localPosition = new Vector3(-20f * Ball.oneMeter.v, 0f, 0f);
                actionPlayer.prevPosition = actionPlayer.transform.localPosition;
                actionPlayer.lastDirection = Vector3.right;
                actionPlayer.avatarComponent.SetFlipX(false, false);
                actionPlayer.UpdateMiniPlayerInfo();
                actionPlayer.UpdateFaceDirection(false);
                actionPlayerBasePos = actionPlayer.transform.localPosition;
                actionStartTime = -1f;

                // Tells the camera controller which player defends in the press and clears its
                // pressed flag. The values are static, so they stay in force until another cut
                // overwrites them.
                ZoomCameraController.pressDefensePlayer = actionPlayer;
                ZoomCameraController.pressedPressState = false;

                // Loops over slots 0 to 10 on both sides and moves everyone except the two actors
                // and the goalkeepers to x = 1000.
                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    Player p = GameManager.Instance.m_MiniMapPlay.player[i];
                    if (p != player && p != actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER) {
                        p.transform.localPosition = new Vector3(1000f, 0f, 0f);
                    }
                    p = GameManager.Instance.m_MiniMapPlay.enemy[i];
                    if (p != player && p != actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER) {
                        p.transform.localPosition = new Vector3(1000f, 0f, 0f);
                    }
                }
            } else if (cutNo == 2) {
                nextState = INTRO_STATE_PRESS;
            } else if (cutNo == 3) {
                Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                Player player = actionPlayer;
                player.prevPosition = player.transform.localPosition;
                player.SetIdle();
                player.UpdateMiniPlayerInfo();
                player.UpdateFaceDirection(false);
                ball.transform.localPosition = player.transform.localPosition;
                ball.SetOwner(player, 1);
            }

        } else if (sceneNo == INTRO_SCENE_TACKLE) {
            // Same staging as the press scene, but the parked players also stop updating, so none
            // of them can come back into the tackle drill.
            if (cutNo == 1) {
                Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                enemyPlayer = GameManager.Instance.m_MiniMapPlay.enemy[9];
                Player player = enemyPlayer;
                player.transform.localPosition = Vector3.zero;
                player.prevPosition = player.transform.localPosition;
                player.SetIdle();
                player.lastDirection = Vector3.left;
                player.avatarComponent.SetFlipX(true, false);
                player.UpdateMiniPlayerInfo();
                player.UpdateFaceDirection(false);
                ball.transform.localPosition = player.transform.localPosition;
                ball.SetOwner(player, 1);
                
                //settting state which can move
                StartCoroutine("EnemyMoveRandomPos");

                actionPlayer.transform.localPosition = new Vector3(-20f * Ball.oneMeter.v, 0f, 0f);
                actionPlayer.prevPosition = actionPlayer.transform.localPosition;
                actionPlayer.lastDirection = Vector3.right;
                actionPlayer.avatarComponent.SetFlipX(false, false);
                actionPlayer.UpdateMiniPlayerInfo();
                actionPlayer.UpdateFaceDirection(false);
                actionPlayerBasePos = actionPlayer.transform.localPosition;
                actionStartTime = -1f;

                ZoomCameraController.pressDefensePlayer = actionPlayer;
                ZoomCameraController.pressedPressState = false;

                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    Player p = GameManager.Instance.m_MiniMapPlay.player[i];
                    if (p != player && p != actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER) {
                        p.transform.localPosition = new Vector3(1000f, 0f, 0f);
                        p.SetNoUpdate(true);
                    }
                    p = GameManager.Instance.m_MiniMapPlay.enemy[i];
                    if (p != player && p != actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER) {
                        p.transform.localPosition = new Vector3(1000f, 0f, 0f);
                        p.SetNoUpdate(true);
                    }
                }
            } else if (cutNo == 2) {
                nextState = INTRO_STATE_TACKLE;
            } else if (cutNo == 3) {
                Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                Player player = actionPlayer;
                player.prevPosition = player.transform.localPosition;
                player.SetIdle();
                player.UpdateMiniPlayerInfo();
                player.UpdateFaceDirection(false);
                ball.transform.localPosition = player.transform.localPosition;
                ball.SetOwner(player, 1);
            }
        } else if (sceneNo == INTRO_SCENE_INTRUSION) {
            // The intrusion scene starts with the stick off and all players on both sides idled in
            // place.
            if (cutNo == 0) {
                usableStick = false;

                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    Player player = GameManager.Instance.m_MiniMapPlay.player[i];
                    player.prevPosition = player.transform.localPosition;
                    player.SetIdle();
                    player.UpdateMiniPlayerInfo();
                    player.UpdateFaceDirection(false);

                    player = GameManager.Instance.m_MiniMapPlay.enemy[i];
                    player.prevPosition = player.transform.localPosition;
                    player.SetIdle();
                    player.UpdateMiniPlayerInfo();
                    player.UpdateFaceDirection(false);
                }
            }
        } else if (sceneNo == INTRO_SCENE_RESULT) {
            // The first result cut shows the panel, builds the background, creates the ten cards,
            // fills them and idles everyone. selectCardIndex goes back to -1 so a click is needed.
            if (cutNo == 1) {
                GameObject sprResult = tutorialResultPanel;
                sprResult.SetActive(true);

                // MakeRewardCards has to run before ShuffleRewardCards, because the shuffle writes
                // into the card components the first call creates.
                MakeBackground();
                MakeRewardCards();
                ShuffleRewardCards();

                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    Player player = GameManager.Instance.m_MiniMapPlay.player[i];
                    player.SetIdle();
                    player.UpdateMiniPlayerInfo();
                    player.UpdateFaceDirection(false);

                    player = GameManager.Instance.m_MiniMapPlay.enemy[i];
                    player.SetIdle();
                    player.UpdateMiniPlayerInfo();
                    player.UpdateFaceDirection(false);
                }

                selectCardIndex = -1;
            } else if (cutNo == 3) {
                // Reveal cut: the panel background and buttons are hidden and the chosen card
                // moves onto the panel. This relies on SelectCard having set selectCardIndex to a
                // slot from 0 to 9.
                GameObject sprResult = tutorialResultPanel;
                sprResult.transform.Find("BG").gameObject.SetActive(false);
                sprResult.transform.Find("ButtonPanel").gameObject.SetActive(false);

                // The card is re-parented to the panel and placed at (0, 120, 10) with the same
                // 0.71 scale it had in its slot.
                Transform selectCardTransform = rewardCards[selectCardIndex].transform;
                selectCardTransform.parent = sprResult.transform;
                selectCardTransform.localPosition = new Vector3(0f, 120f, 10f);
                selectCardTransform.localScale = new Vector3(0.71f, 0.71f, 1f);
                selectCardTransform.localRotation = Quaternion.identity;

                // The effect is instantiated under the card with an identity local transform, so
                // it follows the card.
                GameObject dup = Resource.Load<GameObject>(CARD_EFFECT_PREFAB_PATH);

                GameObject instance = Instantiate(dup) as GameObject;
                Transform trans = instance.transform;
                trans.parent = selectCardTransform;
                trans.localScale = Vector3.one;
                trans.localRotation = Quaternion.identity;
                trans.localPosition = Vector3.zero;
                
                Animator anim = instance.GetComponent<Animator>();
                anim.Play("CardPack_Open_Set_EF");
            }
        }

        TutorialManager tutorialManager = TutorialManager.Instance;
        tutorialManager.SetProperty(tutorialManager.category, nextState);
    }

    /// <summary>
    /// Creates one card object under each of the first ten button slots and stores its component in
    /// rewardCards. The card colliders are disabled, so clicks reach the slot buttons.
    /// </summary>
    private void MakeRewardCards() {
        GameObject dup = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
        for (int i = 0; i < INTRO_SCENE_INTRUSION; ++i) {
            GameObject cardObj = Instantiate(dup) as GameObject;
            Transform trans = cardObj.transform;

            trans.parent = tutorialCardButton[i].transform;
            trans.localScale = new Vector3(0.71f, 0.71f, 1f);
            trans.localRotation = Quaternion.identity;
            trans.localPosition = new Vector3(0f, 0f, 10f);
            // With the card's own collider off, the slot's click handler receives the tap.
            cardObj.collider.enabled = false;
            cardObj.SetActive(true);

            rewardCards[i] = cardObj.GetComponent<CardBaseGlobal>();
        }
    }

    /// <summary>
    /// Fills the ten cards with distinct special cards. The candidates are those whose tutorial
    /// code matches the set code of the user's emblem, and each card is drawn with the current
    /// uniform.
    /// </summary>
    private void ShuffleRewardCards() {
        GameManager gameManager = GameManager.Instance;

        int rewardSet = -1;
        // With no emblem entry, rewardSet stays -1 and only cards whose tutorial code is -1 become
        // candidates.
        GameManager.Emblem emblem = gameManager.GetEmblemTable(gameManager.myEmblem.v);
        if (emblem != null) {
            rewardSet = emblem.set_code;
        }

        int uniformCode = gameManager.GetMyCurrentEquipUniformCode();
        List<int> specialCardCode = new List<int>();
        // Collects the card index of every special card in the matching set. Order follows the
        // source list.
        foreach (object o in gameManager.playerSpecialCardList) {
            GameManager.PlayerCard playerCard = o as GameManager.PlayerCard;
            if (playerCard.creat_code_tutorial == rewardSet) {
                specialCardCode.Add(playerCard.index);
            }
        }

        // Each draw picks a random remaining candidate and removes it, so the ten cards never
        // repeat. The candidate list needs at least ten entries. For example, with 12 candidates
        // the last draw chooses from 3.
        for (int i = 0; i < rewardCardIndices.Length; ++i) {
            int rIndex = Random.Range(0, specialCardCode.Count);

            int randomIndex = specialCardCode[rIndex];
            rewardCardIndices[i] = randomIndex;
            rewardCards[i].MakePlayerCard(randomIndex, 1, 2, uniformCode, false, 0f, 0);
            specialCardCode.RemoveAt(rIndex);
        }
    }

    /// <summary>
    /// Server answer to the card pick. On success the popup closes, INTRO is set to -2 and the
    /// tutorial progresses; on failure the popup buttons are enabled again so the user can retry or
    /// cancel.
    /// </summary>
    public void RequestRewardResult(bool success, int resultValue) {
        if (success) {
            CardDetailPopup.gameObject.SetActive(false);

            TutorialManager.Instance.SetProperty(Tutorial.Category.INTRO, -2);
            TutorialManager.Instance.Progress(true);
        }
        else {
            CardDetailPopup.Submit_Button.isEnabled = true;
            CardDetailPopup.Cancel_Button.isEnabled = true;
        }
    }

    /// <summary>
    /// Click handlers for the ten slots, each forwarding its fixed slot index.
    /// </summary>
    void ClickCard0() {
        SelectCard(0);
    }
    void ClickCard1() {
        SelectCard(1);
    }
    void ClickCard2() {
        SelectCard(2);
    }
    void ClickCard3() {
        SelectCard(3);
    }
    void ClickCard4() {
        SelectCard(4);
    }
    void ClickCard5() {
        SelectCard(5);
    }
    void ClickCard6() {
        SelectCard(6);
    }
    void ClickCard7() {
        SelectCard(7);
    }
    void ClickCard8() {
        SelectCard(8);
    }
    void ClickCard9() {
        SelectCard(9);
    }

    /// <summary>
    /// Remembers the slot and opens the detail popup for that slot's card. The index is clamped to
    /// 0 through 9, matching the ten reward arrays.
    /// </summary>
    void SelectCard(int index) {
        index = Mathf.Clamp(index, 0, 9);
        selectCardIndex = index;
        // The popup is created once under this object at z = -500 and reused for later clicks.
        if (CardDetailPopup == null) {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/WideUseCardDetailPopup_Panel");

            prefab = Instantiate(prefab) as GameObject;
            CardDetailPopup = prefab.GetComponent<WideUseCardDetailPopup>();
            CardDetailPopup.transform.parent = this.gameObject.transform;
            CardDetailPopup.transform.localPosition = new Vector3(0f, 0f, -500f);
            CardDetailPopup.transform.localScale = Vector3.one;
            CardDetailPopup.transform.localRotation = Quaternion.identity;

            // Routes the popup's submit button to ClickSelectCard on this object by method name,
            // provided the button has that message component.
            UIButtonMessage buttonMessage = CardDetailPopup.Submit_Button.GetComponent<UIButtonMessage>();
            if (buttonMessage != null) {
                buttonMessage.target = this.gameObject;
                buttonMessage.functionName = "ClickSelectCard";
            }
        }

        CardDetailPopup.gameObject.SetActive(true);

        // Shows the card whose code sits in the parallel index array for this slot, with the lock
        // button hidden.
        CardDetailPopup.OpenPlayerCardDetail(rewardCardIndices[index], 2, 0, 1);
        CardDetailPopup.ShowLockButton(false);
    }

    /// <summary>
    /// Sends the pick only once a slot has been chosen. Both popup buttons are disabled while the
    /// request is in flight, and RequestRewardResult enables them again on failure.
    /// </summary>
    void ClickSelectCard() {
        if (selectCardIndex >= 0) {
            selectCardIndex = Mathf.Clamp(selectCardIndex, 0, 9);

            CardDetailPopup.Submit_Button.isEnabled = false;
            CardDetailPopup.Cancel_Button.isEnabled = false;

            // Request type 1 carries the chosen card's code, and RequestRewardResult handles the
            // reply.
            NetManager.Instance.TutorialRequest(RequestRewardResult, 1, rewardCardIndices[selectCardIndex]);
        }
    }

    /// <summary>
    /// Called when a touch scene ends. It writes the scene's closing state, then either chains to
    /// the next scene or finishes the tutorial and starts the first half.
    /// </summary>
    public void OnEndTouchTutorialScene(int sceneNo) {
        tutorialCutNo = -1;
        TutorialManager tutorialManager = TutorialManager.Instance;
        // Writes sceneNo * 10 + 9. For example, scene 3 ending gives 39, and scene 7 gives 79,
        // which the following -2 then overwrites.
        tutorialManager.SetProperty(Tutorial.Category.TOUCH_CONTROL, sceneNo * INTRO_SCENE_INTRUSION + 9);    // next state
        if (sceneNo < TOUCH_SCENE_END - 1) {
            tutorialManager.StartScene(Tutorial.Category.TOUCH_CONTROL, sceneNo + 1, 0);
        } else {
            TutorialManager.Instance.SetProperty(Tutorial.Category.TOUCH_CONTROL, -2);
            // When the device is online the completion is sent as request type 20; offline it is
            // saved locally through TutorialManager.
            if (Application.internetReachability != NetworkReachability.NotReachable) {
                NetManager.Instance.TutorialRequest(null, 20, 0);
            } else {
                TutorialManager.Instance.SaveInfo(Tutorial.Category.TOUCH_CONTROL);
            }

            // Puts back the control modes saved at touch moving cut 0 and re-enables the mode
            // button before the match proper starts.
            RestoreControlMode();
            zoomCameraController.changeModeButtonObj.GetComponent<UIButton>().isEnabled = true;

            GameManager.Instance.StartFirstHalf();
        }
    }

    /// <summary>
    /// Called as each touch cut starts. It stages the drill and ends by writing nextState, so a
    /// state for pass or shoot cut 3 must go through the LateUpdate reservation instead.
    /// </summary>
    public void OnEnterTouchTutorialCut(int sceneNo, int cutNo) {
        tutorialSceneNo = sceneNo;
        tutorialCutNo = cutNo;
        TutorialManager tutorialManager = TutorialManager.Instance;

        Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

        // The default IDLE is written after every cut that arms nothing.
        int nextState = TOUCH_STATE_IDLE;
        
        if (sceneNo == TOUCH_SCENE_MOVING) {
            switch (cutNo) {
            case 0:
                // The first cut switches both modes to touch after saving the user's modes, then
                // idles and resets every player.
                SaveControlMode(1);
                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    GameManager.Instance.m_MiniMapPlay.player[i].SetIdle();
                    GameManager.Instance.m_MiniMapPlay.enemy[i].SetIdle();
                    GameManager.Instance.m_MiniMapPlay.player[i].ResetKickerInfo();
                    GameManager.Instance.m_MiniMapPlay.enemy[i].ResetKickerInfo();
                }
                actionStartTime = -1f;
                break;
            }
        } else if (sceneNo == TOUCH_SCENE_PASS) {
            switch (cutNo) {
            case 0:
                // Records the current ball owner and clears the timer. Cut 1 then restages through
                // SetPassPosition, which picks the action player again.
                actionPlayer = ball.owner;
                actionStartTime = -1f;
                break;
            case 1:
                // Action player 10 metres left of centre and receiver at the origin, so the pass
                // goes to the right.
                SetPassPosition(new Vector3(-10f * Ball.oneMeter.v, 0f), new Vector3(0f, 0f));
                break;
            case 3:
                // Reserved here because the IDLE write that ends this method would cancel a direct
                // set. LateUpdate applies it after the frame's Update.
                updateTouchStateLately = true;
                reservedTouchState = TOUCH_STATE_PASSING;
                break;
            }
        } else if (sceneNo == TOUCH_SCENE_SHOOT) {
            switch (cutNo) {
            case 0:
                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    GameManager.Instance.m_MiniMapPlay.player[i].SetIdle();
                    GameManager.Instance.m_MiniMapPlay.enemy[i].SetIdle();
                    GameManager.Instance.m_MiniMapPlay.player[i].ResetKickerInfo();
                    GameManager.Instance.m_MiniMapPlay.enemy[i].ResetKickerInfo();
                }
                break;
            case 1:
                // Stages the shot 40 metres out with a cleared timer.
                ResetStatusShoot();
                break;
            case 3:
                updateTouchStateLately = true;
                reservedTouchState = TOUCH_STATE_SHOOTING;
                break;
            }
        } else if (sceneNo == TOUCH_SCENE_PRESS) {
            if (cutNo == 0) {
                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    GameManager.Instance.m_MiniMapPlay.player[i].SetIdle();
                    GameManager.Instance.m_MiniMapPlay.enemy[i].SetIdle();
                    GameManager.Instance.m_MiniMapPlay.player[i].ResetKickerInfo();
                    GameManager.Instance.m_MiniMapPlay.enemy[i].ResetKickerInfo();
                }
            } else if (cutNo == 1) {
                // Same press staging as the intro: enemy[9] with the ball at the origin and the
                // action player 20 metres left. Everyone else apart from the goalkeepers is parked
                // at x = 1000.
                Ball _Ball = GameManager.Instance.m_MiniMapPlay.ball;
                enemyPlayer = GameManager.Instance.m_MiniMapPlay.enemy[9];
                Player player = enemyPlayer;
                player.transform.localPosition = Vector3.zero;
                player.prevPosition = player.transform.localPosition;
                player.SetIdle();
                player.lastDirection = Vector3.left;
                player.avatarComponent.SetFlipX(true, false);
                player.UpdateMiniPlayerInfo();
                player.UpdateFaceDirection(false);
                _Ball.transform.localPosition = player.transform.localPosition;
                _Ball.SetOwner(player, 1);
                // The wandering coroutine waits for the pressing or tackle state, which cut 3
                // arms.
                StartCoroutine("EnemyMoveRandomPos");

                actionPlayer.transform.localPosition = new Vector3(-20f * Ball.oneMeter.v, 0f, 0f);
                actionPlayer.prevPosition = actionPlayer.transform.localPosition;
                actionPlayer.lastDirection = Vector3.right;
                actionPlayer.avatarComponent.SetFlipX(false, false);
                actionPlayer.UpdateMiniPlayerInfo();
                actionPlayer.UpdateFaceDirection(false);
                actionPlayerBasePos = actionPlayer.transform.localPosition;
                actionStartTime = -1f;

                ZoomCameraController.pressDefensePlayer = actionPlayer;
                ZoomCameraController.pressedPressState = false;

                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    Player p = GameManager.Instance.m_MiniMapPlay.player[i];
                    if (p != player && p != actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER) {
                        p.transform.localPosition = new Vector3(1000f, 0f, 0f);
                    }
                    p = GameManager.Instance.m_MiniMapPlay.enemy[i];
                    if (p != player && p != enemyPlayer && p.myPositionType != Player.PositionType.GOALKEEPER) {
                        p.transform.localPosition = new Vector3(1000f, 0f, 0f);
                    }
                }
            } else if (cutNo == 3) {
                nextState = TOUCH_STATE_PRESSING;
            }
        } else if (sceneNo == TOUCH_SCENE_TACKLE) {
            if (cutNo == 0) {
                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    GameManager.Instance.m_MiniMapPlay.player[i].SetIdle();
                    GameManager.Instance.m_MiniMapPlay.enemy[i].SetIdle();
                    GameManager.Instance.m_MiniMapPlay.player[i].ResetKickerInfo();
                    GameManager.Instance.m_MiniMapPlay.enemy[i].ResetKickerInfo();
                }
            } else if (cutNo == 1) {
                // Tackle staging. It matches the press cut, and the parked players also stop
                // updating.
                Ball _Ball = GameManager.Instance.m_MiniMapPlay.ball;
                enemyPlayer = GameManager.Instance.m_MiniMapPlay.enemy[9];
                Player player = enemyPlayer;
                player.transform.localPosition = Vector3.zero;
                player.prevPosition = player.transform.localPosition;
                player.SetIdle();
                player.lastDirection = Vector3.left;
                player.avatarComponent.SetFlipX(true, false);
                player.UpdateMiniPlayerInfo();
                player.UpdateFaceDirection(false);
                _Ball.transform.localPosition = player.transform.localPosition;
                _Ball.SetOwner(player, 1);
                StartCoroutine("EnemyMoveRandomPos");

                actionPlayer.transform.localPosition = new Vector3(-20f * Ball.oneMeter.v, 0f, 0f);
                actionPlayer.prevPosition = actionPlayer.transform.localPosition;
                actionPlayer.lastDirection = Vector3.right;
                actionPlayer.avatarComponent.SetFlipX(false, false);
                actionPlayer.UpdateMiniPlayerInfo();
                actionPlayer.UpdateFaceDirection(false);
                actionPlayerBasePos = actionPlayer.transform.localPosition;
                actionStartTime = -1f;

                ZoomCameraController.pressDefensePlayer = actionPlayer;
                ZoomCameraController.pressedPressState = false;

                for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
                    Player p = GameManager.Instance.m_MiniMapPlay.player[i];
                    if (p != player && p != actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER) {
                        p.transform.localPosition = new Vector3(1000f, 0f, 0f);
                        p.SetNoUpdate(true);
                    }
                    p = GameManager.Instance.m_MiniMapPlay.enemy[i];
                    if (p != player && p != enemyPlayer && p.myPositionType != Player.PositionType.GOALKEEPER) {
                        p.transform.localPosition = new Vector3(1000f, 0f, 0f);
                        p.SetNoUpdate(true);
                    }
                }
            } else if (cutNo == 3) {
                nextState = TOUCH_STATE_TACKLE;
            }
        } else if (sceneNo == TOUCH_SCENE_PLAY) {
            // Free-play cut: the timer is cleared and the press defender cleared, so the camera no
            // longer treats the action player as the presser.
            if (cutNo == 0) {
                actionStartTime = -1f;
                ZoomCameraController.pressDefensePlayer = null;
                ZoomCameraController.pressedPressState = false;
            }
        }
        // Writes the chosen state for the touch category. Cuts that arm nothing leave IDLE, which
        // disables the per-frame touch checks.
        tutorialManager.SetProperty(Tutorial.Category.TOUCH_CONTROL, nextState);
    }

    /// <summary>
    /// Called as each pass cut starts. Each scene has a single cut that enables the stick, arms its
    /// drill state and restages the players; the other cuts write IDLE and block the stick.
    /// </summary>
    public void OnEnterPassTutorialCut(int sceneNo, int cutNo) {
        tutorialSceneNo = sceneNo;
        tutorialCutNo = cutNo;
        TutorialManager tutorialManager = TutorialManager.Instance;

        // Short pass: cut 2 arms the drill, and cuts 0 and 3 keep it idle.
        if (sceneNo == PASS_SCENE_SHORT) {
            switch (cutNo) {
            case 0:
            case 3:
                tutorialManager.SetProperty(Tutorial.Category.PASS, PASS_STATE_IDLE);
                usableStick = false;
                break;
            case 2:
                tutorialManager.SetProperty(Tutorial.Category.PASS, PASS_STATE_SHORT);
                usableStick = true;
                ResetStatusShortPass();
                break;
            }
        }
        else if (sceneNo == PASS_SCENE_LONG) {
            // Long pass: cuts 1 and 2 both arm the drill, so the players are restaged again when
            // cut 2 starts.
            switch (cutNo) {
            case 0:
                tutorialManager.SetProperty(Tutorial.Category.PASS, PASS_STATE_IDLE);
                usableStick = false;
                break;
            case 1:
            case 2:
                tutorialManager.SetProperty(Tutorial.Category.PASS, PASS_STATE_LONG);
                usableStick = true;
                ResetStatusLongPass();
                break;
            }
        }
        else if (sceneNo == PASS_SCENE_THROUGH) {
            // Cut 3 of the through-pass scene reports a tracking event.
            if (cutNo == 3) {
                Adjust.trackCustomEvent(AdjustEventType.PASSING_TUTORIAL);
            }
            
            switch (cutNo) {
            case 0:
            case 2:
            case 3:
                tutorialManager.SetProperty(Tutorial.Category.PASS, PASS_STATE_IDLE);
                usableStick = false;
                break;
            case 1:
                tutorialManager.SetProperty(Tutorial.Category.PASS, PASS_STATE_THROUGH);
                usableStick = true;
                ResetStatusThroughPass();
                break;
            }
        }
    }

    /// <summary>
    /// Called when a pass scene ends. Short chains to long and long to through; the end of through
    /// finishes the tutorial and starts the first half.
    /// </summary>
    public void OnEndPassTutorialScene(int sceneNo) {
        tutorialCutNo = -1;
        TutorialManager tutorialManager = TutorialManager.Instance;
        if (sceneNo != PASS_SCENE_THROUGH) {
            TutorialManager.Instance.StartScene(Tutorial.Category.PASS, sceneNo + 1, 0);
        } else {
            // -1 marks the pass tutorial finished. Online, completion is sent as request type 25;
            // offline it is saved locally.
            TutorialManager.Instance.SetProperty(Tutorial.Category.PASS, -1);
            if (Application.internetReachability != NetworkReachability.NotReachable) {
                NetManager.Instance.TutorialRequest(null, 25, 0);
            } else {
                TutorialManager.Instance.SaveInfo(Tutorial.Category.PASS);
            }

            RestoreControlMode();
            zoomCameraController.changeModeButtonObj.GetComponent<UIButton>().isEnabled = true;

            GameManager.Instance.StartFirstHalf();
        }
    }

    /// <summary>
    /// Called as each cross cut starts. Only the cut number matters: it sets the cross state,
    /// switches the stick and stages the matching step, pausing game time during the floating cut.
    /// </summary>
    public void OnEnterCrossTutorialCut(int sceneNo, int cutNo) {
        tutorialSceneNo = sceneNo;
        tutorialCutNo = cutNo;
        TutorialManager tutorialManager = TutorialManager.Instance;

        switch (cutNo) {
        case 0:
        case 1:
            tutorialManager.SetProperty(Tutorial.Category.CROSS, CROSS_STATE_IDLE);
            usableStick = false;
            break;
        case 2:
            tutorialManager.SetProperty(Tutorial.Category.CROSS, CROSS_STATE_MOVING);
            InitializeForCrossTutorial();
            usableStick = true;
            break;
        // After the run, the action player is stopped and its position and the receiver's become
        // the bases that ResetStatusCrossing returns to after a failed attempt.
        case 3:
            tutorialManager.SetProperty(Tutorial.Category.CROSS, CROSS_STATE_IDLE);
            usableStick = false;
            actionPlayer.SetIdle();
            actionPlayer.ResetKickerInfo();
            actionPlayer.prevPosition = actionPlayer.transform.localPosition;
            actionPlayerBasePos = actionPlayer.transform.localPosition;
            passReceiverBasePos = passReceiver.transform.localPosition;
            break;
        case 4:
            tutorialManager.SetProperty(Tutorial.Category.CROSS, CROSS_STATE_ARRIVED);
            usableStick = false;
            break;
        // Clears any earlier failure and advances on its own after 0.5 seconds through
        // DelayedProgress.
        case 5:
            tutorialManager.SetProperty(Tutorial.Category.CROSS, CROSS_STATE_CROSSING);
            failed = false;
            usableStick = false;
            StartCoroutine("DelayedProgress", 0.5f);
            break;
        // Pauses MTime so the ball hangs in the air while this cut plays. Cut 7 resumes it.
        case 6:
            tutorialManager.SetProperty(Tutorial.Category.CROSS, CROSS_STATE_FLOATING);
            usableStick = false;
            MTime.pause();
            break;
        // Resumes time and enables the stick for the shot. From here UpdateCross watches the ball
        // state.
        case 7:
            tutorialManager.SetProperty(Tutorial.Category.CROSS, CROSS_STATE_SHOOT);
            usableStick = true;
            MTime.resume();
            actionStartTime = -1f;
            break;
        case 8:
            tutorialManager.SetProperty(Tutorial.Category.CROSS, CROSS_STATE_GOAL);
            usableStick = false;
            break;
        }
    }

    /// <summary>
    /// Waits in real coroutine time, then calls Progress(true).
    /// </summary>
    IEnumerator DelayedProgress(float delay) {
        yield return new WaitForSeconds(delay);
        TutorialManager.Instance.Progress(true);
    }

    /// <summary>
    /// Decides whether an in-game tutorial starts at match start and launches at most one. Certain
    /// match modes always return false. Otherwise, when no tutorial is running and the match is
    /// neither special nor multi mode, PASS, CROSS and TOUCH_CONTROL are tried in that order.
    /// </summary>
    public bool CheckIngameTutorial() {
        bool started = false;
        if (GameManager.Instance.worldcupModeGame || GameManager.Instance.collaboMonsterGame || GameManager.Instance.collaboAnimationGame || GameManager.Instance.goldenGoalGame) {
            return false;
        }
        TutorialManager tutorialManager = TutorialManager.Instance;
        // A tutorial that is already running blocks any new launch, and the method returns false.
        if (!tutorialManager.isRunning()) {
            GameManager gameManager = GameManager.Instance;
            if (!gameManager.specialModeGame && !gameManager.multiModeGame) {
                // Pass and cross both lock the mode, pause and chat buttons and save the user's
                // modes before forcing analog, so their end handlers can restore them.
                if (tutorialManager.isLaunchable(Tutorial.Category.PASS)) {
                    zoomCameraController.changeModeButtonObj.GetComponent<UIButton>().isEnabled = false;
                    gameManager.uiManagerComp.EnablePauseButton(false);
                    gameManager.uiManagerComp.EnableChattingButton(false);
                    SaveControlMode(0);

                    tutorialManager.ClearReceiver();
                    tutorialManager.afterEnterCut = new TutorialManager.CutEvent(this.OnEnterPassTutorialCut);
                    tutorialManager.onEndScene = new TutorialManager.SceneEvent(this.OnEndPassTutorialScene);
                    tutorialManager.StartScene(Tutorial.Category.PASS, PASS_SCENE_SHORT, 0);
                    started = true;
                } else if (tutorialManager.isLaunchable(Tutorial.Category.CROSS)) {
                    zoomCameraController.changeModeButtonObj.GetComponent<UIButton>().isEnabled = false;
                    gameManager.uiManagerComp.EnablePauseButton(false);
                    gameManager.uiManagerComp.EnableChattingButton(false);
                    SaveControlMode(0);

                    tutorialManager.ClearReceiver();
                    tutorialManager.afterEnterCut = new TutorialManager.CutEvent(this.OnEnterCrossTutorialCut);
                    // The cross end handler is inline: it marks CROSS as -1, sends request type 26
                    // or saves offline, restores the modes, re-enables the mode button and starts
                    // the first half.
                    tutorialManager.onEndScene = new TutorialManager.SceneEvent((int sceneNo) => {
                        TutorialManager.Instance.SetProperty(Tutorial.Category.CROSS, -1);

                        if (Application.internetReachability != NetworkReachability.NotReachable) {
                            NetManager.Instance.TutorialRequest(null, 26, 0);
                        } else {
                            TutorialManager.Instance.SaveInfo(Tutorial.Category.CROSS);
                        }

                        RestoreControlMode();
                        zoomCameraController.changeModeButtonObj.GetComponent<UIButton>().isEnabled = true;

                        GameManager.Instance.StartFirstHalf();
                    });
                    tutorialManager.StartScene(Tutorial.Category.CROSS, 1, 0);
                    started = true;
                }
                else if (tutorialManager.isLaunchable(Tutorial.Category.TOUCH_CONTROL)){
                    // The touch tutorial starts at scene 1 in IDLE without touching the buttons.
                    // Its modes are saved when touch moving cut 0 begins.
                    tutorialManager.ClearReceiver();
                    tutorialManager.afterEnterCut = new TutorialManager.CutEvent(OnEnterTouchTutorialCut);
                    tutorialManager.onEndScene = new TutorialManager.SceneEvent(OnEndTouchTutorialScene);
                    tutorialManager.SetProperty(Tutorial.Category.TOUCH_CONTROL, TOUCH_STATE_IDLE);
                    Tutorial.Instance.StartScene(Tutorial.Category.TOUCH_CONTROL, 1, 0);
                    started = true;
                }
            }
        }
        return started;
    }

    /// <summary>
    /// Reapplies the modes saved by SaveControlMode. Without an earlier save, the field defaults
    /// are applied.
    /// </summary>
    public void RestoreControlMode() {
        zoomCameraController.SetControllMode(saveCurrentMode, saveActionMode);
    }

    /// <summary>
    /// Saves the current and action modes, then forces both to analog for 0 or touch for 1. Any
    /// other value only saves.
    /// </summary>
    void SaveControlMode(int controlType) {
        saveActionMode = GameManager.Instance.zoomCameraController.GetActionMode();
        saveCurrentMode = GameManager.Instance.zoomCameraController.GetCurrentMode();

        if (controlType == 0) {
            zoomCameraController.SetControllMode(ZoomCameraController.ControllMode.ANALOG_MODE, ZoomCameraController.ControllMode.ANALOG_MODE);
        }
        else if (controlType == 1) {
            zoomCameraController.SetControllMode(ZoomCameraController.ControllMode.TOUCH_MODE, ZoomCameraController.ControllMode.TOUCH_MODE);
        }
    }

    /// <summary>
    /// Stages a two-player drill: the ball goes to the action player at playerPosition and the
    /// receiver stands at receiverPosition. All other outfield players are parked far off, own side
    /// at x = -1000 and enemies at x = 1000.
    /// </summary>
    public void SetPassPosition(Vector3 playerPosition, Vector3 receiverPosition) {
        MiniMapPlay miniMapPlay = GameManager.Instance.m_MiniMapPlay;
        // The action player is always ball.player[9]. The receiver is ball.player[10] whenever
        // entry 9 is the action player.
        actionPlayer = miniMapPlay.ball.player[9];
        passReceiver = miniMapPlay.ball.player[9];
        if (passReceiver == actionPlayer) {
            passReceiver = miniMapPlay.ball.player[10];
        }

        // Goalkeepers on both sides stay where they are, so shots and crosses still face a keeper.
        for (int i = 0; i < INTRO_SCENE_RESULT; ++i) {
            Player player = miniMapPlay.player[i];
            if (player != actionPlayer && player != passReceiver && player.myPositionType != Player.PositionType.GOALKEEPER) {
                player.transform.localPosition = new Vector3(-1000f, 0f);
            }

            player = GameManager.Instance.m_MiniMapPlay.enemy[i];
            if (player != actionPlayer && player != passReceiver && player.myPositionType != Player.PositionType.GOALKEEPER) {
                player.transform.localPosition = new Vector3(1000f, 0f);
            }
        }

        // The ball is placed and owned before the players move. Set_LocalPosition then puts the
        // action player on the same point.
        Ball ball = miniMapPlay.ball;
        ball.transform.localPosition = playerPosition;
        ball.SetOwner(actionPlayer, 1);

        // The action player is flipped when it stands right of the receiver, and the receiver gets
        // the opposite flip. For example, short pass from -10 m to 5 m gives false for the action
        // player and true for the receiver.
        bool flipX = playerPosition.x > receiverPosition.x ? true : false;

        actionPlayer.Set_LocalPosition(playerPosition);
        actionPlayer.controlDestPos = playerPosition;
        actionPlayer.SetIdle();
        // lastDirection is fixed to left for the action player and right for the receiver,
        // whatever the flip.
        actionPlayer.lastDirection = Vector3.left;
        actionPlayer.avatarComponent.SetFlipX(flipX, false);
        actionPlayer.UpdateMiniPlayerInfo();
        actionPlayer.UpdateFaceDirection(false);

        passReceiver.Set_LocalPosition(receiverPosition);
        passReceiver.SetIdle();
        passReceiver.lastDirection = Vector3.right;
        passReceiver.avatarComponent.SetFlipX(!flipX, false);
        passReceiver.UpdateMiniPlayerInfo();
        passReceiver.UpdateFaceDirection(false);

    }

    /// <summary>
    /// Restages the shot at 40 metres on x with the receiver at -10 metres and the timer cleared.
    /// SetPassPosition would flip the shooter (40 &gt; -10), so the shooter is turned back to face
    /// right.
    /// </summary>
    public void ResetStatusShoot() {
        actionStartTime = -1f;
        actionPlayerBasePos = new Vector3(40f * Ball.oneMeter.v, 0f);
        SetPassPosition(actionPlayerBasePos, new Vector3(-10f * Ball.oneMeter.v, 0f));
        Player player = actionPlayer;
        player.lastDirection = Vector3.right;
        player.avatarComponent.SetFlipX(false, false);
    }

    /// <summary>
    /// Short-pass drill from -10 m to 5 m, a 15-metre gap. Kicker info is reset, the leash base is
    /// taken, and the timer and pass result are cleared so a new attempt can be judged.
    /// </summary>
    void ResetStatusShortPass() {
        Vector3 playerPosition = new Vector3(-10f * Ball.oneMeter.v, 0f);
        Vector3 receiverPosition = new Vector3(5f * Ball.oneMeter.v, 0f);
        SetPassPosition(playerPosition, receiverPosition);

        actionPlayer.ResetKickerInfo();
        passReceiver.ResetKickerInfo();
        actionPlayerBasePos = actionPlayer.transform.localPosition;
        actionStartTime = -1f;
        receivedPass = PassType.UNKNOWN;
    }

    /// <summary>
    /// Long-pass drill from -10 m to 15 m, a 25-metre gap. The reset is otherwise the same as for
    /// the short pass.
    /// </summary>
    void ResetStatusLongPass() {
        Vector3 playerPosition = new Vector3(-10f * Ball.oneMeter.v, 0f);
        Vector3 receiverPosition = new Vector3(15f * Ball.oneMeter.v, 0f);
        SetPassPosition(playerPosition, receiverPosition);

        actionPlayer.ResetKickerInfo();
        passReceiver.ResetKickerInfo();
        actionPlayerBasePos = actionPlayer.transform.localPosition;
        actionStartTime = -1f;
        receivedPass = PassType.UNKNOWN;
    }

    /// <summary>
    /// Through-pass drill: the receiver starts at 5 m with a 3-metre z offset. The reset is
    /// otherwise the same as for the short pass.
    /// </summary>
    void ResetStatusThroughPass() {
        Vector3 playerPosition = new Vector3(-10f * Ball.oneMeter.v, 0f);
        Vector3 receiverPosition = new Vector3(5f * Ball.oneMeter.v, 0f, 3f * Ball.oneMeter.v);
        SetPassPosition(playerPosition, receiverPosition);

        actionPlayer.ResetKickerInfo();
        passReceiver.ResetKickerInfo();
        actionPlayerBasePos = actionPlayer.transform.localPosition;
        actionStartTime = -1f;
        receivedPass = PassType.UNKNOWN;
    }

    /// <summary>
    /// Restages a failed cross after the delay: the state goes back to ARRIVED, both players return
    /// to their bases from cut 3, the ball returns to the action player, and the stick and flags
    /// are cleared.
    /// </summary>
    IEnumerator ResetStatusCrossing(float delay) {
        yield return new WaitForSeconds(delay);

        TutorialManager.Instance.SetProperty(Tutorial.Category.CROSS, CROSS_STATE_ARRIVED);
        actionPlayer.transform.localPosition = actionPlayerBasePos;
        passReceiver.transform.localPosition = passReceiverBasePos;
        Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
        ball.SetOwner(actionPlayer, 1);
        ball.transform.localPosition = actionPlayerBasePos;
        usableStick = false;
        receivedPass = PassType.UNKNOWN;
        failed = false;
    }

    /// <summary>
    /// Cross setup: the runner starts at (20, 28) metres with the receiver at (38, -10), and
    /// player[8] is placed at (30, 20).
    /// </summary>
    void InitializeForCrossTutorial() {
        Vector3 playerPosition = new Vector3(20f, 0f, 28f) * Ball.oneMeter.v;
        Vector3 receiverPosition = new Vector3(38f, 0f, -10f) * Ball.oneMeter.v;
        SetPassPosition(playerPosition, receiverPosition);

        Vector3 goalkeeperPosition = new Vector3(30f, 0f, 20f) * (float)Ball.oneMeter;
        GameManager.Instance.m_MiniMapPlay.player[8].Set_LocalPosition(goalkeeperPosition);

        actionPlayer.ResetKickerInfo();
        passReceiver.ResetKickerInfo();
        actionPlayerBasePos = actionPlayer.transform.localPosition;
        actionStartTime = -1f;
        receivedPass = PassType.UNKNOWN;
    }

    /// <summary>
    /// Only the first pass of an attempt is judged; later passes are ignored until a reset returns
    /// receivedPass to UNKNOWN.
    /// </summary>
    public void OnReceivePass(PassType pass) {
        if (receivedPass == PassType.UNKNOWN) {
            StartCoroutine("DoPassProcess", pass);
        }
    }

    /// <summary>
    /// Judges a received pass for the running pass or cross tutorial; any other category does
    /// nothing. receivedPass is recorded at once so OnReceivePass ignores further passes while this
    /// runs.
    /// </summary>
    IEnumerator DoPassProcess(PassType pass) {
        TutorialManager tutorialManager = TutorialManager.Instance;
        Tutorial.Category category = tutorialManager.category;
        if (tutorialManager.isRunning()) {
            if (category == Tutorial.Category.PASS || category == Tutorial.Category.CROSS) {
                // Clears the ball's offside player before judging, so the drill pass is not called
                // offside.
                receivedPass = pass;
                GameManager.Instance.m_MiniMapPlay.ball.ClearOffSidePlayer();

                if (category == Tutorial.Category.PASS) {
                    // Waits two seconds, then reads the drill state again. A pass of the kind the
                    // state asks for progresses, and any other kind restages that drill, which
                    // also re-enables judging.
                    yield return new WaitForSeconds(2f);
                    int state = tutorialManager.GetProperty(Tutorial.Category.PASS);
                    switch (state) {
                    case PASS_STATE_SHORT:
                        if (receivedPass == PassType.SHORT) {
                            tutorialManager.Progress(false);
                        } else {
                            ResetStatusShortPass();
                        }
                        break;
                    case PASS_STATE_LONG:
                        if (receivedPass == PassType.LONG) {
                            tutorialManager.Progress(false);
                        } else {
                            ResetStatusLongPass();
                        }
                        break;
                    case PASS_STATE_THROUGH:
                        if (receivedPass == PassType.THROUGH) {
                            tutorialManager.Progress(false);
                        } else {
                            ResetStatusThroughPass();
                        }
                        break;
                    }
                } else if (category == Tutorial.Category.CROSS) {
                    // A cross only counts in the ARRIVED state. During cut 4 it advances the
                    // tutorial; after a failed attempt the cut is no longer 4, so a retry jumps
                    // straight back to SHOOT with the stick on. A non-cross pass fails and
                    // restages.
                    int state = tutorialManager.GetProperty(Tutorial.Category.CROSS);
                    switch (state) {
                    case CROSS_STATE_ARRIVED:
                        if (pass == PassType.CROSS) {
                            if (tutorialCutNo == 4) {
                                Tutorial.Instance.Progress(true);
                            } else {
                                tutorialManager.SetProperty(Tutorial.Category.CROSS, CROSS_STATE_SHOOT);
                                usableStick = true;
                            }
                        } else {
                            failed = true;
                            StartCoroutine("ResetStatusCrossing", 1f);
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dresses the result screen from a dynamically loaded atlas: a sliced black background at
    /// 1280×720, two gradation strips and the text sprite, layered by depth 0, 1 and 2.
    /// </summary>
    void MakeBackground() {
        GameObject atlasObject = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTutorial/Season2_Tutorial_Character2");
        UIAtlas atlas = atlasObject.GetComponent<UIAtlas>();

        introTutorialBackgroundSprite.atlas = atlas;
        introTutorialBackgroundSprite.spriteName = "Tutorial_BG_Black";
        introTutorialBackgroundSprite.depth = 0;
        introTutorialBackgroundSprite.cachedTransform.localScale = new Vector3(1280, 720, 1);
        introTutorialBackgroundSprite.cachedTransform.localPosition = Vector3.zero;
        introTutorialBackgroundSprite.type = UISprite.Type.Sliced;

        introTutorialGradationSprite[0].atlas = atlas;
        introTutorialGradationSprite[0].spriteName = "Tutorial_Gradation";
        introTutorialGradationSprite[0].depth = 1;
        introTutorialGradationSprite[0].pivot = UIWidget.Pivot.Top;
        introTutorialGradationSprite[0].type = UISprite.Type.Tiled;
        introTutorialGradationSprite[0].cachedTransform.localScale = new Vector3(1300, 190, 1);
        introTutorialGradationSprite[0].cachedTransform.localPosition = new Vector3(0f, 360);

        introTutorialGradationSprite[1].atlas = atlas;
        introTutorialGradationSprite[1].spriteName = "Tutorial_Gradation";
        introTutorialGradationSprite[1].depth = 1;
        introTutorialGradationSprite[1].pivot = UIWidget.Pivot.Top;
        introTutorialGradationSprite[1].type = UISprite.Type.Tiled;
        // The negative y scale mirrors the top-pivoted strip, so it grows upward from the bottom
        // edge at -360, while the first strip hangs down from +360.
        introTutorialGradationSprite[1].cachedTransform.localScale = new Vector3(1300, -190, 1);
        introTutorialGradationSprite[1].cachedTransform.localPosition = new Vector3(0f, -360f);

        introTutorialTextSprite.atlas = atlas;
        introTutorialTextSprite.spriteName = "Tutorial_String";
        introTutorialTextSprite.depth = 2;
        introTutorialTextSprite.MakePixelPerfect();
    }

    /// <summary>
    /// True during the intro's PLAY state (7) until the user leads by at least three. For example,
    /// a 2 to 0 score gives true (2 &lt; 3) and 3 to 0 gives false.
    /// </summary>
    public bool EnableTutorialMustGoalIn() {
        if (TutorialManager.Instance.isRunning() == true && TutorialManager.Instance.category == Tutorial.Category.INTRO
            && TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) == 7
            && GameManager.Instance.myTeamScore.v < GameManager.Instance.enemyTeamScore.v + 3) {

            return true;
        }

        return false;
    }
}
