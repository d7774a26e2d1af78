/*
 * Gives a special player rugby-style powers in a match. The index-9 player acts as captain, the
 * players at indices 0–3 act as the front line, and the rest escort the captain. Each Update moves
 * pooled rugby-ball obstacles along eased paths and knocks down the first eligible opponent each
 * ball reaches. The throwing player fires new volleys when an opponent carries the ball into the
 * penalty area. WhatCanIdo, UpdateDefenseAI, OwnBall and UpdateForceMoveSpeed let the front
 * players feed the captain, warp the captain to formation, and place escorts in a ring around the
 * captain. The function tables must be assigned through SetSpecialFunction before these run,
 * because throws, effect scales and forced speeds read them. The effect coroutines share one
 * object per effect and use their play-time fields as a deadline, or -1 when idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RugbyPlayer : SpecialBasePlayer
{
    /// <summary>
    /// Flight state of one thrown obstacle ball and its ground shadow. Instances are recycled
    /// through the pool lists, so their GameObjects are created only once.
    /// </summary>
    public class StraightThrowInfo
    {
        /// <summary>
        /// While false the ball flies and tests for hits. Once true, Update stops moving it along
        /// its path and pins it to hitPlayer instead.
        /// </summary>
        public bool bHitPlayer = false;
        public Player hitPlayer = null;
        public GameObject gameObject = null;
        public GameObject shadowObject = null;
        /// <summary>
        /// startTime is in MTime.time. moveTime divides the elapsed time, so t reaches 1 after
        /// moveTime seconds.
        /// </summary>
        public float startTime = 0;
        public float moveTime = 0;
        public Vector3 startPos = Vector3.zero;
        public Vector3 endPos = Vector3.zero;
    }
    /// <summary>
    /// Each table is filled by SetSpecialFunction according to its functionType. A null table
    /// disables the matching behaviour, for example UpdateStraightThrow returns at once without
    /// straightThrowFunctionTable.
    /// </summary>
    public GameManager.SpecialPlayerFunctionTable attackFunctionTable = null;
    public GameManager.SpecialPlayerFunctionTable pressFunctionTable = null;
    public GameManager.SpecialPlayerFunctionTable straightThrowFunctionTable = null;

    /// <summary>
    /// Every info sits in one of these two lists at a time: GetStraightThrowInfo takes it out of
    /// the pool before it is added here, and ReturnStraightThrowInfo puts it back after removal
    /// from here.
    /// </summary>
    public List<StraightThrowInfo> activeStarightObjectList = new List<StraightThrowInfo>();
    public List<StraightThrowInfo> starightObjectPoolList = new List<StraightThrowInfo>();

    /// <summary>
    /// Reset to false at the start of WhatCanIdo and UpdateDefenseAI. It is set true only while
    /// this player is escorting a captain who holds the ball.
    /// </summary>
    public bool protectCaptain = false;
    public GameObject runEffect = null;
    public GameObject hitEffect = null;
    /// <summary>
    /// Each play-time field holds the Time.time at which its effect should turn off, or -1 when no
    /// coroutine for that effect is running.
    /// </summary>
    public float hitEffectPlayTime = -1f;
    public GameObject warpEffect = null;
    public float warpEffectPlayTime = -1f;
    public GameObject disappearEffect = null;
    public float disappearEffectPlayTime = -1f;

    /// <summary>
    /// Unique id of the looping run sound started in OwnBall. Zero means no sound is tracked.
    /// </summary>
    int rugbyRunSoundId = 0;

    /// <summary>
    /// Earliest MTime.time at which the next volley may be thrown.
    /// </summary>
    private float nextStraightThrowTime = 0f;
    
    public RugbyPlayer()
    {
        playerType = SpecialPlayerType.RUGBY;
    }

    /// <summary>
    /// The sound is stopped only while the SoundManager is not being torn down. The id is cleared
    /// either way, so a later call cannot stop it a second time.
    /// </summary>
    public override void Destructor()
    {
        if (SoundManager.destroyThis == false)
        {
            if (rugbyRunSoundId > 0)
            {
                SoundManager.Instance.ReserveStopSoundByUniqId(rugbyRunSoundId);
            }
        }

        rugbyRunSoundId = 0;
    }

    /// <summary>
    /// Routes a table to a slot by its functionType code. Unmatched codes and null are ignored, and
    /// a second table with the same code replaces the first.
    /// </summary>
    public void SetSpecialFunction(GameManager.SpecialPlayerFunctionTable functionTable)
    {
        if (functionTable != null)
        {
            if (functionTable.functionType == 1006)
            {
                attackFunctionTable = functionTable;
            }
            else if (functionTable.functionType == 1007)
            {
                pressFunctionTable = functionTable;
            }
            else if (functionTable.functionType == 1008)
            {
                straightThrowFunctionTable = functionTable;
            }
        }
    }

    /// <summary>
    /// Nothing here runs while the mini-map play waits for the kick-off pass, so balls in flight
    /// are not repositioned during that wait.
    /// </summary>
    public override void Update()
    {
        if (GameManager.Instance.m_MiniMapPlay != null && GameManager.Instance.m_MiniMapPlay.WaitKickOffKickerPass()) return;

        UpdateStraightThrow();
        // Stops the run sound once the index-9 player no longer owns the ball, and clears the id
        // so the stop happens once.
        if (rugbyRunSoundId > 0 && myPlayer.nMyIndex == 9 && myPlayer.ball.owner != myPlayer)
        {
            SoundManager.Instance.StopSoundByUniqId(rugbyRunSoundId);
            rugbyRunSoundId = 0;
        }
    }

    /// <summary>
    /// Moves active balls, resolves hits, recycles finished balls, then possibly throws a new
    /// volley. Removal inside the loop is why the index is adjusted after RemoveAt.
    /// </summary>
    private void UpdateStraightThrow()
    {
        if (straightThrowFunctionTable == null)
        {
            return;
        }

        // Hit tests compare squared horizontal distances to avoid a square root. For example,
        // damageRange 2 with oneMeter.v 10 gives a radius of 20 and a threshold of 400.
        float radius = straightThrowFunctionTable.damageRange * Ball.oneMeter.v;
        float distance = radius * radius;

        for (int i = 0; i < activeStarightObjectList.Count; i++)
        {
            StraightThrowInfo info = activeStarightObjectList[i];
            // t is clamped below at 0 but not above. The sine eases the flight out: at t = 0.5, x
            // ≈ 0.707, so the ball has covered about 71% of its path and slows as it nears endPos.
            float t = Mathf.Max(0, (MTime.time - info.startTime) / info.moveTime);
            float x = Mathf.Sin(t * Mathf.PI / 2);
            Vector3 pos = (info.endPos - info.startPos) * x + info.startPos;

            if (info.bHitPlayer == false)
            {
                Vector3 ballPos = myPlayer.ball.ConvertFieldPosition(pos);
                // The ball is drawn 15 units above its shadow, and the shadow stays on the
                // converted ground position.
                info.gameObject.transform.localPosition = ballPos + new Vector3(0, 15, 0);
                info.shadowObject.transform.localPosition = ballPos;

                // Only the side opposing myPlayer can be hit.
                Player[] players = null;
                if (myPlayer.bMyTeam)
                {
                    players = myPlayer.enemy;
                }
                else
                {
                    players = myPlayer.player;
                }

                // Only the first 11 entries of the roster are tested.
                for (int j = 0; j < 11; j++)
                {
                    Player player = players[j];

                    // Players already reacting to a hit, or struggling, are skipped so a second
                    // ball cannot restart their reaction.
                    if (player.actFSM != Player.ACT_FSM.HIT_STRAIGHT_BALL_FRONT &&
                        player.actFSM != Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK &&
                        player.actFSM != Player.ACT_FSM.PLAYER_STRUGGLING &&
                        player.actFSM != Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK_FALL)
                    {
                        // Goalkeepers are never hit.
                        if (player.myPositionType == Player.PositionType.GOALKEEPER)
                        {
                            continue;
                        }

                        // Players taking a kick-off, free kick, corner, penalty or throw-in are
                        // also immune.
                        if (player.bKickOffKicker ||
                            player.bFreeKicker ||
                            player.bCornerKicker ||
                            player.bPenaltyKicker ||
                            player.bThrower)
                        {
                            continue;
                        }

                        Vector3 d = pos - player.transform.localPosition;
                        // Height is dropped, so only the ground-plane gap counts toward a hit.
                        d.y = 0;
                        if (d.sqrMagnitude < distance)
                        {
                            // 当たった時の処理を書く
                            Vector3 die = (info.endPos - info.startPos);

                            // The throw direction is stored on the victim. Later frames read it
                            // back through GetDirrectionByDirVec to choose where the carried ball
                            // sits.
                            player.vectorForPotential = die;

                            // A victim holding the ball drops it. The team counter is incremented
                            // only when the victim is on my team.
                            if (player.ball.owner == player)
                            {
                                if (player.bMyTeam)
                                {
                                    GameManager.Instance.myTeamLoseBallByRugbyGoalKeeper.v++;
                                }
                                player.LooseBall(3, 0, 0, Vector3.zero, player, 0, false);
                            }

                            // The knock-back target lies 10 meters from the victim along the throw
                            // direction.
                            Vector3 nextPos = player.transform.localPosition + die.normalized * 10f * Ball.oneMeter.v;
                            // A negative dot product means the victim faces against the throw, so
                            // they take the front reaction and the stored direction is flipped.
                            // Otherwise they take the back reaction. In both cases a follow-up
                            // state is reserved after the 0.7-second hit.
                            if (Vector3.Dot(player.currentAvatarDirection.normalized, die.normalized) < 0)
                            {
                                player.vectorForPotential = player.vectorForPotential * -1f;
                                player.SetActionInfo(0.7f, 0.0f, 0.0f, true, Player.ACT_FSM.HIT_STRAIGHT_BALL_FRONT, Vector3.zero, nextPos, false);
                                player.SetActionInfoReserve(1.0f, 0.0f, 0.0f, true, Player.ACT_FSM.PLAYER_STRUGGLING, Vector3.zero, nextPos, false);
                                player.SetSpecailState(16, 1.7f);
                            }
                            else
                            {
                                player.SetActionInfo(0.7f, 0.0f, 0.0f, true, Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK, Vector3.zero, nextPos, false);
                                player.SetActionInfoReserve(1.0f, 0.0f, 0.0f, true, Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK_FALL, Vector3.zero, nextPos, false);
                                player.SetSpecailState(16, 1.7f);
                            }

                            // Recording the victim switches this ball to follow them. The break
                            // means each ball hits at most one player.
                            info.bHitPlayer = true;
                            info.hitPlayer = player;
                            SoundManager.Instance.PlaySound(1082, 0f, 1f, false, 0);
                            break;
                        }
                    }
                }
            }
            else
            {
                // While the victim is still in a hit state, the ball is drawn stuck to them. When
                // that state ends, t is forced to 1 so the ball is recycled this frame.
                Player player = info.hitPlayer;
                if (player.actFSM == Player.ACT_FSM.HIT_STRAIGHT_BALL_FRONT)
                {
                    float offsetXZ = 0;
                    float offsetY = 0;
                    float offsetZ = 0.05f;

                    // The direction index picks the offsets. Any index outside 0–4 leaves the
                    // defaults of 0, 0 and 0.05, which places the ball at the victim's own ground
                    // position.
                    int dirIndex = Player.GetDirrectionByDirVec(player.vectorForPotential);

                    switch (dirIndex)
                    {
                        case 0:
                            offsetXZ = 8;
                            offsetY = 8f;
                            offsetZ = 0.05f;
                            break;
                        case 1:
                            offsetXZ = 8;
                            offsetY = 8f;
                            offsetZ = 0.05f;
                            break;
                        case 2:
                            offsetXZ = 6;
                            offsetY = 6f;
                            offsetZ = 0.05f;
                            break;
                        case 3:
                            offsetXZ = 5;
                            offsetY = 7f;
                            offsetZ = 0f;
                            break;
                        case 4:
                            offsetXZ = 5;
                            offsetY = 7f;
                            offsetZ = 0f;
                            break;
                    }
                    Vector3 die = (info.endPos - info.startPos);

                    // The ball is placed offsetXZ units back along the throw direction from the
                    // victim.
                    pos = player.transform.localPosition - die.normalized * offsetXZ;

                    Vector3 ballPos = myPlayer.ball.ConvertFieldPosition(pos);
                    info.gameObject.transform.localPosition = ballPos + new Vector3(0, offsetY, offsetZ);
                    info.shadowObject.transform.localPosition = ballPos;
                }
                else if (player.actFSM == Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK)
                {
                    float offsetXZ = 0;
                    float offsetY = 0;
                    float offsetZ = 0.05f;

                    int dirIndex = Player.GetDirrectionByDirVec(player.vectorForPotential);

                    switch (dirIndex)
                    {
                        case 0:
                            offsetXZ = 5f;
                            offsetY = 8f;
                            offsetZ = 0.05f;
                            break;
                        case 1:
                            offsetXZ = 5f;
                            offsetY = 8f;
                            offsetZ = 0.05f;
                            break;
                        case 2:
                            offsetXZ = 5f;
                            offsetY = 11f;
                            offsetZ = 0.05f;
                            break;
                        case 3:
                            offsetXZ = 5f;
                            offsetY = 11.0f;
                            offsetZ = 0f;
                            break;
                        case 4:
                            offsetXZ = 9;
                            offsetY = 11f;
                            offsetZ = 0f;
                            break;
                    }
                    Vector3 die = (info.endPos - info.startPos);

                    pos = player.transform.localPosition - die.normalized * offsetXZ;

                    Vector3 ballPos = myPlayer.ball.ConvertFieldPosition(pos);
                    info.gameObject.transform.localPosition = ballPos + new Vector3(0, offsetY, offsetZ);
                    info.shadowObject.transform.localPosition = ballPos;
                }
                else
                {
                    // The victim has left both hit states, for example by moving into the reserved
                    // follow-up, so the ball is retired below.
                    t = 1f;
                }
            }

            // After RemoveAt the next element shifts into index i, and decrementing i makes the
            // loop revisit it instead of skipping it.
            if (t >= 1f)
            {
                ReturnStraightThrowInfo(info);
                activeStarightObjectList.RemoveAt(i);
                i--;
            }
        }
        
        // 投げる
        if (straightThrowFunctionTable.obstcleCreateCount > 0 &&
            nextStraightThrowTime < MTime.time &&
            myPlayer.ball.owner != null && 
            myPlayer.bMyTeam != myPlayer.ball.owner.bMyTeam &&
            myPlayer.ball.owner != null && 
            myPlayer.ball.owner.bMyTeam != myPlayer.bMyTeam && 
            myPlayer.ball.owner.InEnemyPenaltyArea())
        {
            // Reached when the table allows obstacles, the cooldown has passed, and the ball
            // carrier is an opponent inside InEnemyPenaltyArea. The AI pattern depends on whether
            // this player is currently attacking.
            int moveType = myPlayer.bAttacking ? straightThrowFunctionTable.movePatternAiAttack : straightThrowFunctionTable.movePatternAiDefense;
            if (CheckPreState(straightThrowFunctionTable.obstcleCreateType, moveType, myPlayer))
            {
                // The cooldown restarts only when CheckPreState passes. For example, with min 3
                // and max 5 the next volley comes 3 to 5 seconds from now.
                nextStraightThrowTime = MTime.time + UnityEngine.Random.Range(straightThrowFunctionTable.obstcleIntervalMin, straightThrowFunctionTable.obstcleIntervalMax);

                Player targetPlayer = null;
                Vector3[] destArray = null;
                bool isBackDirection = true;
                int maxRangeCounter = 0;

                // Fills destArray with one destination per ball. The other ref outputs are not
                // used by this method.
                GetObjectDirections(straightThrowFunctionTable, moveType, myPlayer, myPlayer.ball.owner, myPlayer.transform.localPosition, myPlayer.currentAvatarDirection,
                                                ref isBackDirection, ref maxRangeCounter, ref destArray, ref targetPlayer);

                // Every ball of a volley starts from this player's position at the same time and
                // differs only in its destination.
                for (int i = 0; i < destArray.Length; i++)
                {
                    StraightThrowInfo info = GetStraightThrowInfo();
                    Vector3 dir = destArray[i] - myPlayer.transform.localPosition;
                    info.bHitPlayer = false;
                    info.hitPlayer = null;
                    // The sprite is rolled about Z to the angle of the throw on the ground plane.
                    // For example, a direction of (1, 0, 1) gives atan2(1, 1) = 45°.
                    info.gameObject.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.z, dir.x) * 180 / Mathf.PI);
                    info.startTime = MTime.time;
                    // The table's moveSpeed serves as the flight duration, so a larger value gives
                    // a slower ball.
                    info.moveTime = (float)straightThrowFunctionTable.moveSpeed;
                    info.startPos = myPlayer.transform.localPosition;
                    info.endPos = destArray[i];

                    activeStarightObjectList.Add(info);
                }
                // One throw sound is played per volley, not per ball.
                SoundManager.Instance.PlaySound(1081, 0f, 1f, false, 0);
            }
        }
    }

    /// <summary>
    /// Reuses the oldest pooled info or builds a new ball and shadow under the ObjectManager. Scale
    /// is applied only at creation, so recycled objects keep the scale from the table at that time.
    /// </summary>
    private StraightThrowInfo GetStraightThrowInfo()
    {
        StraightThrowInfo info = null;
        if (starightObjectPoolList.Count > 0)
        {
            info = starightObjectPoolList[0];
            starightObjectPoolList.RemoveAt(0);
        }
        else
        {
            info = new StraightThrowInfo();

            info.gameObject = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_RugbyBall_EF");
            info.gameObject = MonoBehaviour.Instantiate(info.gameObject) as GameObject;
            info.gameObject.name = "straight_throw_ball";
            info.gameObject.transform.parent = ObjectManager.Instance.gameObject.transform;
            info.gameObject.transform.localPosition = Vector3.zero;
            info.gameObject.transform.localScale = Vector3.one * straightThrowFunctionTable.scale * 0.01f;
            info.gameObject.transform.localRotation = Quaternion.identity;

            info.shadowObject = Resource.Load<GameObject>("Prefabs/SpecialPlayer/RugbyShadowObject");
            info.shadowObject = MonoBehaviour.Instantiate(info.shadowObject) as GameObject;
            info.shadowObject.name = "straight_throw_ball_shadow";
            info.shadowObject.transform.parent = ObjectManager.Instance.gameObject.transform;
            info.shadowObject.transform.localPosition = Vector3.zero;
            info.shadowObject.transform.localScale = Vector3.one * straightThrowFunctionTable.scale * 0.01f;
            info.shadowObject.transform.localRotation = Quaternion.identity;
        }
        // Pooled objects were deactivated on return, so both are reactivated on every fetch.
        info.gameObject.SetActive(true);
        info.shadowObject.SetActive(true);
        return info;
    }

    /// <summary>
    /// A null info is ignored. The caller is responsible for removing the info from the active
    /// list.
    /// </summary>
    private void ReturnStraightThrowInfo(StraightThrowInfo info)
    {
        if (info == null)
        {
            return;
        }
        info.gameObject.SetActive(false);
        info.shadowObject.SetActive(false);
        starightObjectPoolList.Add(info);
    }

    /// <summary>
    /// Attack AI. It returns false for a front player without the ball, and for an escort when the
    /// captain does not hold the ball. Otherwise it issues an action and returns true. It also
    /// refreshes stamina and run-effect state.
    /// </summary>
    public bool WhatCanIdo()
    {
        protectCaptain = false;

        // Front players with the ball fall through to the pass-to-captain branch.
        if (myPlayer.nMyIndex == 0 || myPlayer.nMyIndex == 1 || myPlayer.nMyIndex == 2 || myPlayer.nMyIndex == 3)
        {
            if (myPlayer.bOwnBall == false)
            {
                HideRunEffect();
                return false;
            }
        }
        Player[] player = null;
        Player[] enemy = null;
        if (myPlayer.bMyTeam)
        {
            player = myPlayer.player;
            enemy = myPlayer.enemy;
        }
        else
        {
            player = myPlayer.enemy;
            enemy = myPlayer.player;
        }

        // The captain shoots from inside the enemy penalty area. Elsewhere it dribbles with
        // defenders ignored.
        if (myPlayer.nMyIndex == 9) // キャプテン
        {
            if (myPlayer.bOwnBall)
            {
                // ボールは今キャプテンが持っている

                if (myPlayer.InEnemyPenaltyArea())
                {
                    myPlayer.Attack_Shoot(Vector3.zero, false, false, 0f, false);
                }
                else
                {
                    myPlayer.dribbleIgnoreDefender = true;
                    myPlayer.dribbleFinalDestPoint1 = 2;
                    myPlayer.dribbleFinalDestPoint2 = 1;
                    myPlayer.Attack_Dribble();
                }
            }
            else
            {
                // ボールは前線の仲間が持っている

                if (myPlayer.actFSM != Player.ACT_FSM.RECEIVER &&
                    myPlayer.actFSM != Player.ACT_FSM.DIVING_HEADING_WAIT)
                {
                    // When more than a meter from the attack formation point, the captain warps
                    // there. StartCoroutine runs each effect coroutine up to its first yield
                    // immediately, so the disappear effect takes the old position and the warp
                    // effect, started after UpdateMiniPlayerInfo, takes the new one.
                    Vector3 formationPos = new Vector3(myPlayer.GetFormationMoveAttackX(), 0, myPlayer.GetFormationMoveAttackZ());
                    if (Vector3.Distance(myPlayer.transform.localPosition, formationPos) > Ball.oneMeter.v)
                    {
                        myPlayer.StartCoroutine(ShowDisappearEffect());
                        myPlayer.transform.localPosition = formationPos;
                        myPlayer.UpdateMiniPlayerInfo();
                        myPlayer.StartCoroutine(ShowWarpEffect());
                    }
                    myPlayer.Set_DestXZ(formationPos);
                    myPlayer.SetAct(Player.ACT_FSM.MOVE);
                }
            }
        }
        else
        {
            // A non-captain holding the ball always passes straight to the index-9 teammate.
            if (myPlayer.bOwnBall)
            {
                // キャプテンへパスを出す
                myPlayer.Attack_Pass(player[9], true, false, false, true, player[9].transform.localPosition - myPlayer.transform.localPosition);
            }
            else
            {
                // Escorting happens only while the captain has the ball.
                if (player[9].bOwnBall)
                {
                    // Looks for the first active defender within 3 meters whose nearest enemy is
                    // this player, and the loop stops there. tmminDist therefore holds that
                    // defender's distance when one is found.
                    float dist = 3 * Ball.oneMeter.v;
                    Player targetEnemy = null;
                    float tmminDist = 0f;

                    for (int i = 0; i < 11; i++)
                    {
                        Player me = enemy[i];

                        if (me.myPositionType == Player.PositionType.GOALKEEPER)
                        {
                            continue;
                        }

                        if (me.bCurrentBallDefense || me.bCurrentLineDefense || me.bCurrentPersonDefense)
                        {
                            tmminDist = Vector3.Distance(me.transform.localPosition, myPlayer.transform.localPosition);
                            if (tmminDist < dist)
                            {
                                if (me.GetNearEnemyPlayer() == myPlayer)
                                {
                                    targetEnemy = me;
                                    break;
                                }
                            }
                        }
                    }
                    if (targetEnemy != null)
                    {
                        // Within two player radii, the escort presses the defender. Farther out,
                        // it closes in first.
                        if (tmminDist <= myPlayer.ball.playerRadius * 2f)
                        {
                            Defense_Press(targetEnemy);
                        }
                        else
                        {
                            myPlayer.Set_DestXZ(targetEnemy.transform.localPosition);
                            myPlayer.SetAct(Player.ACT_FSM.MOVE);
                        }
                    }
                    else
                    {
                        // With no threat found, the escort takes its ring slot around the captain.
                        Vector3 destPos = (GetMyDefensePos(myPlayer, player[9]));

                        myPlayer.Set_DestXZ(destPos);
                        myPlayer.SetAct(Player.ACT_FSM.MOVE);
                    }
                    protectCaptain = true;
                    // The run effect shows only while no timed action is running and the player
                    // moved since the previous frame.
                    if (myPlayer.actionTime < 0 && myPlayer.transform.localPosition != myPlayer.prevPosition)
                    {
                        ShowRunEffect();
                    }
                    else
                    {
                        HideRunEffect();
                    }
                }
                else
                {
                    HideRunEffect();
                    return false;
                }
            }
        }
        // Stamina is refilled every call while the captain holds the ball.
        if (player[9].bOwnBall)
        {
            myPlayer.SetFullStamina();
        }
        if (!protectCaptain)
        {
            HideRunEffect();
        }
        return true;
    }

    /// <summary>
    /// Defense AI handles only the captain, warping it to its defense formation point if more than
    /// a meter away. It returns false for every other index.
    /// </summary>
    public bool UpdateDefenseAI()
    {
        protectCaptain = false;
        HideRunEffect();
        if (myPlayer.nMyIndex == 9)
        {
            Vector3 formationPos = new Vector3(myPlayer.GetFormationMoveDefenseX(), 0, myPlayer.GetFormationMoveDefenseZ());
            if (Vector3.Distance(myPlayer.transform.localPosition, formationPos) > Ball.oneMeter.v)
            {
                myPlayer.StartCoroutine(ShowDisappearEffect());
                myPlayer.transform.localPosition = formationPos;
                myPlayer.UpdateMiniPlayerInfo();
                myPlayer.StartCoroutine(ShowWarpEffect());
            }
            myPlayer.SetDefenseMovePos(formationPos);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gives each escort index a fixed slot 5 meters from the captain: indices 10, 7 and 6 at +30°,
    /// +90° and +150°, and indices 8, 4 and 5 at the mirrored angles. Any other index uses 0°, and
    /// all angles flip sign when attacking left. For index 7, rotating right by 90° about Y gives
    /// (0, 0, -1), so that slot is 5 meters toward -Z.
    /// </summary>
    private Vector3 GetMyDefensePos(Player player, Player captainPlayer)
    {
        float angle = 0;

        if (player.nMyIndex == 10)
        {
            angle = 30f;
        }
        else if (player.nMyIndex == 7)
        {
            angle = 90f;
        }
        else if (player.nMyIndex == 6)
        {
            angle = 150f;
        }
        else if (player.nMyIndex == 8)
        {
            angle = -30f;
        }
        else if (player.nMyIndex == 4)
        {
            angle = -90f;
        }
        else if (player.nMyIndex == 5)
        {
            angle = -150f;
        }

        if (player.bAttackDirectionIsLeft)
        {
            angle *= -1f;
        }
        return (captainPlayer.transform.localPosition + Quaternion.Euler(0, angle, 0) * Vector3.right * 5f * Ball.oneMeter.v);
    }

    /// <summary>
    /// Runs when the ball is gained. Only a captain who is not the kick-off taker continues. It
    /// teleports every escort to its ring slot, refreshes abilities, then restarts the run sound.
    /// </summary>
    public void OwnBall()
    {
        if (myPlayer.nMyIndex != 9)
        {
            return;
        }
        if (myPlayer.bKickOffKicker)
        {
            return;
        }

        Player[] player = null;
        if (myPlayer.bMyTeam)
        {
            player = myPlayer.player;
        }
        else
        {
            player = myPlayer.enemy;
        }

        for (int j = 0; j < 11; j++)
        {
            if (player[j].nMyIndex == 0 || player[j].nMyIndex == 1 || player[j].nMyIndex == 2 || player[j].nMyIndex == 3)
            {
                continue;
            }

            if (player[j] == myPlayer)
            {
                continue;
            }

            Vector3 formationPos = GetMyDefensePos(player[j], myPlayer);
            player[j].transform.localPosition = formationPos;
            player[j].Set_DestXZ(formationPos);
            player[j].SetAct(Player.ACT_FSM.MOVE);
            player[j].playerInfo.UpdateBaseAbilities();
            player[j].UpdateMiniPlayerInfo();

            // A warp effect plays only for teammates that carry this special player type, and it
            // runs on that teammate.
            RugbyPlayer specialPlayer = player[j].GetSpecialPlayer<RugbyPlayer>();
            if (specialPlayer != null)
            {
                player[j].StartCoroutine(specialPlayer.ShowWarpEffect());
            }
        }


        myPlayer.playerInfo.UpdateBaseAbilities();

        if (rugbyRunSoundId > 0)
        {
            SoundManager.Instance.StopSoundByUniqId(rugbyRunSoundId);
        }
        SoundManager.Instance.PlaySound(1080, 0f, 1f, false, 0f);
        // The new sound's id is read from lastPlayEffectSoundUniqId immediately after PlaySound,
        // so the next stop targets this sound.
        rugbyRunSoundId = SoundManager.Instance.lastPlayEffectSoundUniqId;
    }

    /// <summary>
    /// Front players are exempt. For escorts with an attack table, best, move and dribble speeds
    /// are all set to moveSpeed meters while the captain holds the ball. No value is restored here.
    /// </summary>
    public void UpdateForceMoveSpeed()
    {
        // 前線確認
        if (myPlayer.nMyIndex == 0 || myPlayer.nMyIndex == 1 || myPlayer.nMyIndex == 2 || myPlayer.nMyIndex == 3)
        {
            return;
        }

        // キャプテンラグビー
        if (attackFunctionTable != null)
        {
            Player[] player = null;
            if (myPlayer.bMyTeam)
            {
                player = myPlayer.player;
            }
            else
            {
                player = myPlayer.enemy;
            }

            if (player[9].bOwnBall)
            {
                myPlayer.playerInfo.best_move_speed = (float)attackFunctionTable.moveSpeed * Ball.oneMeter.v;
                myPlayer.playerInfo.move_speed = (float)attackFunctionTable.moveSpeed * Ball.oneMeter.v;
                myPlayer.playerInfo.dribble_speed = (float)attackFunctionTable.moveSpeed * Ball.oneMeter.v;
            }
        }
    }

    /// <summary>
    /// If the press succeeds, the attacker is spun away 10 meters, about 100° to the side they
    /// stand on relative to the presser's heading. On failure the same side test uses the
    /// attacker's heading. The presser then tumbles 10 meters if the attacker has a rugby attack
    /// table or a rugby mask table, and otherwise takes a plain 5-meter roll.
    /// </summary>
    public void Defense_Press(Player attacker)
    {
        if (myPlayer.SuccessPress(attacker))
        {
            Vector3 dir = Quaternion.Euler(0f, -90, 0) * myPlayer.lastDirection;
            if (Vector3.Dot(dir.normalized, (attacker.transform.localPosition - myPlayer.transform.localPosition).normalized) > 0)
            {
                dir = Quaternion.Euler(0f, -100, 0f) * myPlayer.lastDirection;
            }
            else
            {
                dir = Quaternion.Euler(0f, 100, 0f) * myPlayer.lastDirection;
            }

            attacker.SetSpecailState(32, 1.5f);
            attacker.SetActionInfo(1.5f, 0.0f, 0.0f, true, Player.ACT_FSM.TRIPLE_ROLL, Vector3.zero, attacker.transform.localPosition + dir.normalized * 10f * Ball.oneMeter.v, true);
            attacker.StartCoroutine(EventManager.Instance.Emoticon(attacker, attacker.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 1.5f));
            myPlayer.StartCoroutine(ShowHitEffect());
        }
        else
        {
            Vector3 dir = Quaternion.Euler(0f, -90, 0) * attacker.lastDirection;
            if (Vector3.Dot(dir.normalized, (myPlayer.transform.localPosition - attacker.transform.localPosition).normalized) > 0)
            {
                dir = Quaternion.Euler(0f, -100, 0f) * attacker.lastDirection;
            }
            else
            {
                dir = Quaternion.Euler(0f, 100, 0f) * attacker.lastDirection;
            }

            RugbyPlayer specialPlayer = attacker.GetSpecialPlayer<RugbyPlayer>();
            MaskRugby specialMask = attacker.GetSpecialMask<MaskRugby>();

            if (specialPlayer != null && specialPlayer.attackFunctionTable != null)
            {
                myPlayer.SetSpecailState(32, 1.5f);
                myPlayer.SetActionInfo(1.5f, 0.0f, 0.0f, true, Player.ACT_FSM.TRIPLE_ROLL, Vector3.zero, myPlayer.transform.localPosition + dir.normalized * 10f * Ball.oneMeter.v, true);
                myPlayer.StartCoroutine(EventManager.Instance.Emoticon(myPlayer, myPlayer.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 1.5f));
                attacker.StartCoroutine(specialPlayer.ShowHitEffect());
            }
            else if (specialMask != null && specialMask.specialPlayerFunctionTable != null)
            {
                myPlayer.SetSpecailState(32, 1.5f);
                myPlayer.SetActionInfo(1.5f, 0.0f, 0.0f, true, Player.ACT_FSM.TRIPLE_ROLL, Vector3.zero, myPlayer.transform.localPosition + dir.normalized * 10f * Ball.oneMeter.v, true);
                myPlayer.StartCoroutine(EventManager.Instance.Emoticon(myPlayer, myPlayer.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 1.5f));
                attacker.StartCoroutine(specialMask.ShowHitEffect(attacker));
            }
            else
            {
                myPlayer.SetActionInfo(0.8f, 0.0f, 0.0f, true, Player.ACT_FSM.ROLL, Vector3.zero, myPlayer.transform.localPosition + dir.normalized * 5f * Ball.oneMeter.v, true);
            }
        }
    }


    /// <summary>
    /// The run effect is parented to the mini player so it follows them. It is scaled by the attack
    /// table and starts hidden.
    /// </summary>
    private void InitRunEffect()
    {
        runEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Windprotect_EF");
        runEffect = MonoBehaviour.Instantiate(runEffect) as GameObject;
        runEffect.transform.parent = myPlayer.miniPlayerObj.transform;
        runEffect.transform.localPosition = new Vector3(0f, 0f, -0.0001f);
        runEffect.transform.localScale = Vector3.one * attackFunctionTable.scale * 0.01f;
        runEffect.transform.localRotation = Quaternion.identity;
        runEffect.SetActive(false);
    }

    /// <summary>
    /// Created on first use. An already visible effect returns early, so its facing is set only
    /// when it is turned on and is flipped 180° when attacking left.
    /// </summary>
    private void ShowRunEffect()
    {
        if (runEffect == null)
        {
            InitRunEffect();
        }
        if (runEffect.activeSelf)
        {
            return;
        }

        if (myPlayer.bAttackDirectionIsLeft)
        {
            runEffect.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            runEffect.transform.localRotation = Quaternion.identity;
        }

        runEffect.SetActive(true);
    }

    private void HideRunEffect()
    {
        if (runEffect == null)
        {
            return;
        }
        if (runEffect.activeSelf == false)
        {
            return;
        }
        runEffect.SetActive(false);
    }

    /// <summary>
    /// Uses one shared hit effect placed under the mini player's parent, so it stays where it
    /// appeared rather than following the player. A second call while active only pushes the
    /// deadline 0.34 seconds out, and the first coroutine's loop keeps running until that new
    /// deadline.
    /// </summary>
    public IEnumerator ShowHitEffect()
    {
        // 必殺エフェクトがなかったら作成
        if (hitEffect == null)
        {
            hitEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Hit_EF");
            hitEffect = MonoBehaviour.Instantiate(hitEffect) as GameObject;
            hitEffect.transform.parent = myPlayer.miniPlayerObj.transform.parent;
            hitEffect.transform.localPosition = new Vector3(0f, 0f, -0.0002f);
            hitEffect.transform.localScale = Vector3.one * attackFunctionTable.scale * 0.01f;
            hitEffect.transform.localRotation = Quaternion.identity;
        }

        // エフェクト出現地点がおかしいので、修正を入れる
        Vector3 effectPos = myPlayer.GetMiniPlayerObjPos(false);
        effectPos.z -= 0.0002f;
        hitEffect.transform.localPosition = effectPos;

        float playTime = 0.34f;

        // エフェクト中なら、表示時間だけ延長
        if (hitEffectPlayTime >= 0f)
        {
            hitEffect.SetActive(false); // エフェクトをTrue→Trueにしても再度出ないので、一旦
            hitEffectPlayTime = Time.time + playTime;
            hitEffect.SetActive(true);
        }
        // そうでないならコルーチンを開始する
        else
        {
            hitEffectPlayTime = Time.time + playTime;
            hitEffect.SetActive(true);
            // Polls once per frame because the deadline may move while waiting.
            while (hitEffectPlayTime > Time.time)
            {
                yield return null;
            }

            // Resetting to -1 marks the effect idle so the next call starts a fresh coroutine.
            hitEffectPlayTime = -1f;
            hitEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Works like the hit effect, lasting 0.5 seconds, and marks the spot where a warped player
    /// arrives.
    /// </summary>
    private IEnumerator ShowWarpEffect()
    {
        // 必殺エフェクトがなかったら作成
        if (warpEffect == null)
        {
            warpEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Portal_EF");
            warpEffect = MonoBehaviour.Instantiate(warpEffect) as GameObject;
            warpEffect.transform.parent = myPlayer.miniPlayerObj.transform.parent;
            warpEffect.transform.localPosition = new Vector3(0f, 0f, -0.0002f);
            warpEffect.transform.localScale = Vector3.one * attackFunctionTable.scale * 0.01f;
            warpEffect.transform.localRotation = Quaternion.identity;
        }

        // エフェクト出現地点がおかしいので、修正を入れる
        Vector3 effectPos = myPlayer.GetMiniPlayerObjPos(false);
        effectPos.z -= 0.0002f;
        warpEffect.transform.localPosition = effectPos;

        float playTime = 0.5f;

        // エフェクト中なら、表示時間だけ延長
        if (warpEffectPlayTime >= 0f)
        {
            warpEffect.SetActive(false); // エフェクトをTrue→Trueにしても再度出ないので、一旦
            warpEffectPlayTime = Time.time + playTime;
            warpEffect.SetActive(true);
        }
        // そうでないならコルーチンを開始する
        else
        {
            warpEffectPlayTime = Time.time + playTime;
            warpEffect.SetActive(true);
            while (warpEffectPlayTime > Time.time)
            {
                yield return null;
            }

            warpEffectPlayTime = -1f;
            warpEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Works like the warp effect, lasting 0.5 seconds, and marks the spot a warped player leaves.
    /// It must start before the player is moved.
    /// </summary>
    private IEnumerator ShowDisappearEffect()
    {
        // 必殺エフェクトがなかったら作成
        if (disappearEffect == null)
        {
            disappearEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Portalopen_EF");
            disappearEffect = MonoBehaviour.Instantiate(disappearEffect) as GameObject;
            disappearEffect.transform.parent = myPlayer.miniPlayerObj.transform.parent;
            disappearEffect.transform.localPosition = new Vector3(0f, 0f, -0.0002f);
            disappearEffect.transform.localScale = Vector3.one * attackFunctionTable.scale * 0.01f;
            disappearEffect.transform.localRotation = Quaternion.identity;
        }

        // エフェクト出現地点がおかしいので、修正を入れる
        Vector3 effectPos = myPlayer.GetMiniPlayerObjPos(false);
        effectPos.z -= 0.0002f;
        disappearEffect.transform.localPosition = effectPos;

        float playTime = 0.5f;

        // エフェクト中なら、表示時間だけ延長
        if (disappearEffectPlayTime >= 0f)
        {
            disappearEffect.SetActive(false); // エフェクトをTrue→Trueにしても再度出ないので、一旦
            disappearEffectPlayTime = Time.time + playTime;
            disappearEffect.SetActive(true);
        }
        // そうでないならコルーチンを開始する
        else
        {
            disappearEffectPlayTime = Time.time + playTime;
            disappearEffect.SetActive(true);
            while (disappearEffectPlayTime > Time.time)
            {
                yield return null;
            }

            disappearEffectPlayTime = -1f;
            disappearEffect.SetActive(false);
        }
    }
}
