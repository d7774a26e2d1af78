/*
 * Runs one player's per-frame soccer simulation and its timed scripted actions, along with the
 * clone avatars that copy those actions. Update first lets a set-piece taker whose wait has passed
 * take a kick-off, free kick, penalty, corner or throw-in. If there is no such kick, Update claims
 * loose missed passes, returns timed states to idle, and steps movement toward moveDestXZ or along
 * a guide line. UpdateActionTime plays an action queued by SetActionInfo or SetActionInfoReserve,
 * easing along a sine curve or a Bezier through a mid point, and then advances the clones. The
 * remaining methods set up the player, the team and ball references, and timed potential, buff and
 * debuff values, all measured against MTime.time, with -1 meaning unset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class Player : MonoBehaviour
{
    /// <summary>
    /// Runs each frame. Each set-piece branch below needs the player to own the ball and actFSMTime
    /// to have passed, and it returns at once, so that frame skips all later movement, state and
    /// sound handling.
    /// </summary>
    public virtual void Update()
    {
        if (actFSM == ACT_FSM.HALF_TIME || actFSM == ACT_FSM.GAMEOVER || actFSM == ACT_FSM.CELEBRATION_TIME)
            return;

        MiniMapPlay mp = GameManager.Instance.m_MiniMapPlay;
        // Stored before any movement this frame, so prevPosition holds where the player stood at
        // the start of the frame.
        prevPosition = gameObject.transform.localPosition;

        // Kick-off taker: once the wait ends, it makes a back pass and then calls
        // StopWaitInjuryTime through the GameManager instance, whatever the game mode.
        if (bKickOffKicker && bOwnBall && actFSMTime < MTime.time)
        {
            if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
                GameManager.Instance.m_MiniMapPlay.bRefereeTime = false;

            Back_Pass(true);

            GameManager.Instance.m_MiniMapPlay.StopWaitInjuryTime();
            return;
        }

        if (bFreeKicker && bOwnBall && actFSMTime < MTime.time)
        {
            // A goalkeeper taking the free kick returns without kicking and stays in this branch
            // on every later frame while the conditions hold.
            if (myPositionType == PositionType.GOALKEEPER)          //if GK, delay fk
                return;

            if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
                mp.bRefereeTime = false;

            // Distance is measured to the goal post matching the attack direction, goalPost[0]
            // when attacking left and goalPost[1] otherwise.
            float distance = 0.0f;
            if (bAttackDirectionIsLeft == true)
                distance = Vector3.Distance(transform.localPosition, ball.goalPost[0]);
            else
                distance = Vector3.Distance(transform.localPosition, ball.goalPost[1]);

            FormulaValue fm = GameManager.Instance.fm;
            bool bFK = false;
            // Within 20 m the kick is always a shot attempt. Farther out, the shot chance in
            // percent is (fm._102701 - meters) * fm._102702. For example, at 25 m it is (_102701 -
            // 25) * _102702, so the chance drops as distance grows and is zero or less once meters
            // reach _102701.
            if (distance < 20.0f * Ball.oneMeter.v) //if close enough, no random
                bFK = true;
            else if (UnityEngine.Random.Range(0.0f, 100.0f) < (fm._102701.v - distance / Ball.oneMeter.v) * fm._102702.v)
                bFK = true;

            // A shot still needs IsUsableKickByFreeKick to agree. If it does not, or if the random
            // roll fails, the kick becomes a pass instead.
            if (bFK == true && IsUsableKickByFreeKick() == true)
            {
                Attack_Shoot(new Vector3());
            }
            else
            {
                int specIndex = 0;
                int adSpecIndex = 0;
                // FindBestPassReceiver fills specIndex and adSpecIndex by ref, and Attack_AI_Pass
                // takes them together with the receiver.
                Player recv = FindBestPassReceiver(ref specIndex, ref adSpecIndex, false, true);
                if (recv != null)
                    Attack_AI_Pass(recv, specIndex, adSpecIndex);
                else
                {
                    // If no receiver is found, PassTo is asked for a teammate on the kicker's own
                    // side. If it returns -1, the pass goes to slot 10 instead.
                    Player[] myTeam = null;
                    if (bMyTeam == true)
                        myTeam = player;
                    else
                        myTeam = enemy;

                    int passTarget = PassTo(myTeam, nMyIndex, "GK");
                    if (passTarget != -1)
                        Attack_Pass(myTeam[passTarget]);
                    else
                        Attack_Pass(myTeam[10]);       //GK pass directly
                }
            }
            return;
        }

        // Penalty taker: shoots at once, then moves both teams with Attack_FakeMovement toward the
        // goal post it attacks.
        if (bPenaltyKicker && bOwnBall && actFSMTime < MTime.time)
        {
            if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
                mp.bRefereeTime = false;

            Attack_Shoot(new Vector3());

            Vector3 penaltyAreaTarget = ball.goalPost[0];
            if (bAttackDirectionIsLeft == true)
                penaltyAreaTarget = ball.goalPost[0];
            else
                penaltyAreaTarget = ball.goalPost[1];

            // The kicker's side always gets the (4, 10) call and the other side the (1, 7) call,
            // whichever of player or enemy the kicker belongs to.
            if (bMyTeam == true)
            {
                Attack_FakeMovement(player, penaltyAreaTarget, 4, 10);
                Attack_FakeMovement(enemy, penaltyAreaTarget, 1, 7);
            }
            else
            {
                Attack_FakeMovement(enemy, penaltyAreaTarget, 4, 10);
                Attack_FakeMovement(player, penaltyAreaTarget, 1, 7);
            }
            return;
        }

        if (bCornerKicker && bOwnBall && actFSMTime < MTime.time)
        {
            if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
                mp.bRefereeTime = false;

            // Attack_Cross returns an index that is passed to the kicking side's
            // Attack_FakeMovement as its last argument. On -1 it falls back to index 10.
            int useDefenderIndex = Attack_Cross();
            if (useDefenderIndex == -1)
                useDefenderIndex = 10;//for safety

            if (bMyTeam == true)
            {
                // The kicking side's players move toward ball.destXZ, the cross landing point,
                // using the same (own 5, 10 / other 1, 7) call split as the penalty branch but
                // with the defender index added.
                Attack_FakeMovement(player, ball.destXZ, 5, 10, useDefenderIndex);
                Attack_FakeMovement(enemy, ball.destXZ, 1, 7);
            }
            else
            {
                Attack_FakeMovement(enemy, ball.destXZ, 5, 10, useDefenderIndex);
                Attack_FakeMovement(player, ball.destXZ, 1, 7);
            }
            return;
        }

        if (bThrower && bOwnBall && actFSMTime < MTime.time)
        {
            if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
                mp.bRefereeTime = false;

            Player[] myTeam = null;
            if (bMyTeam == true)
                myTeam = player;
            else
                myTeam = enemy;

            // Candidates are every teammate other than the thrower and any goalkeeper who stands
            // within ball.fieldHalfSizeZ of the thrower.
            List<int> nearPlayerList = new List<int>();
            for (int i = 0; i < myTeam.Length; i++)
            {
                if (i != nMyIndex && myTeam[i].myPositionType != PositionType.GOALKEEPER &&                           //except me, GK
                    Vector3.Distance(gameObject.transform.localPosition, myTeam[i].transform.localPosition) < ball.fieldHalfSizeZ.v)        //check in field range
                {
                    nearPlayerList.Add(i);
                }
            }

            int passTarget = 6;
            // Random.Range with int bounds excludes the upper bound, so each candidate has an
            // equal chance. With 3 candidates, an index from 0 to 2 is picked.
            if (nearPlayerList.Count > 0)
                passTarget = nearPlayerList[UnityEngine.Random.Range(0, nearPlayerList.Count)];
            else
            {
                // With no candidate, PassTo picks the target. A -1 result sends the throw straight
                // to slot 10.
                passTarget = PassTo(bMyTeam == true ? player : enemy, nMyIndex, "GK");
            }

            if (bMyTeam == true)
            {
                if (passTarget != -1)
                    Attack_Pass(player[passTarget], true, false);
                else
                    Attack_Pass(player[10], true, false);       //GK pass directly
            }
            else
            {
                if (passTarget != -1)
                    Attack_Pass(enemy[passTarget], true, false);
                else
                    Attack_Pass(enemy[10], true, false);        //GK pass directly
            }
            return;
        }

        // Only for a missed pass with no receiver that is still travelling as a pass or lobbed
        // pass. Every attacking player runs this check, but only the one nearest ball.destXZ
        // claims the ball.
        if (bAttacking && ball.bPassMiss == true && ball.receiver == null)  //this code should be between bKickOffKicker etc check and ActFsm check.
        {
            if (ball.eState == Ball.BallState.PASSING || ball.eState == Ball.BallState.LOBBING_PASS)
            {
                float passDist = Vector3.Distance(ball.gameObject.transform.localPosition, ball.passStartPos);
                // The threshold is about two thirds of the planned distance. For destDistance 30,
                // the ball must be more than about 20 from passStartPos before anyone claims it.
                if (passDist > ball.destDistance * 2.0f * 0.3333f)
                {
                    Player targetPlayer = GetNearPlayer(ball.destXZ);
                    if (targetPlayer == this)
                        ball.SetReceiver(this, ball.destXZ);
                }
            }
        }

        // Timed states end here. Once actFSMTime passes, the player returns to SS_MODE_IDLE if an
        // SS action state is set, or to IDLE otherwise, and referee time ends in battle mode.
        if (actFSM != ACT_FSM.IDLE && actFSM != ACT_FSM.MOVE && actFSM != ACT_FSM.RECEIVER &&
            actFSM != ACT_FSM.DIVING_HEADING_WAIT && actFSM != ACT_FSM.DRIBBLE && actFSM != ACT_FSM.IDLE_CUT_PASS &&
            actFSM != ACT_FSM.CHASE_BALL && actFSM != ACT_FSM.TRY_CUT_LOBBINGPASS && actFSM != ACT_FSM.KICKOFF) //HALF_TIME ~ CELEBRATION are included to these cases.
        {
            if (actFSMTime < MTime.time)
            {
                if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
                    mp.bRefereeTime = false;

                if (ssActFSM != SS_ACT_FSM.NON_SS)
                    SetAct(ACT_FSM.SS_MODE_IDLE);
                else
                    SetAct(ACT_FSM.IDLE);
            }
        }

        // Movement step for the moving states. Reaching the target ends MOVE and DRIBBLE with
        // idle, and it ends TRY_CUT_PASS with IDLE_CUT_PASS.
        if (actFSM == ACT_FSM.MOVE || actFSM == ACT_FSM.DRIBBLE || actFSM == ACT_FSM.TRY_CUT_PASS || actFSM == ACT_FSM.TRY_CUT_LOBBINGPASS || actFSM == ACT_FSM.RECEIVER || actFSM == ACT_FSM.DIVING_HEADING_WAIT)
        {
            bool moveFlag = true;

            // A defender in MOVE who is more than 5 m behind the ball, on the side away from their
            // attack direction, skips this frame's step with 40% chance. Random.Range(0, 100)
            // yields 0 to 99, so values below 40 give 40 out of 100.
            if (actFSM == ACT_FSM.MOVE && bAttacking == false)
            {
                if ((bAttackDirectionIsLeft == true && gameObject.transform.localPosition.x > ball.gameObject.transform.localPosition.x + 5.0f * Ball.oneMeter.v) ||
                    (bAttackDirectionIsLeft == false && gameObject.transform.localPosition.x < ball.gameObject.transform.localPosition.x - 5.0f * Ball.oneMeter.v))
                {
                    if (UnityEngine.Random.Range(0, 100) < 40)
                        moveFlag = false;
                }
            }

            if (moveFlag == true)
            {
                bool prevPenaltyArea = InEnemyPenaltyArea();
                Vector3 moveDistXZ = moveDestXZ - gameObject.transform.localPosition;

                // Height is dropped so that distance and direction are measured only on the XZ
                // plane.
                moveDistXZ = new Vector3(moveDistXZ.x, 0, moveDistXZ.z);
                float totalMoveDist = moveDistXZ.magnitude;
                moveDistXZ.Normalize();

                // Without playerInfo the whole Update stops here, which also skips the cut-pass
                // cancel and press-sound handling below.
                if (playerInfo == null)
                    return;

                float runDist = 0.0f;

                // The step is capped at the remaining distance. For example, at speed 5 and
                // deltaTime 0.02 the step is 0.1, and if only 0.06 remains the step is 0.06.
                runDist = Mathf.Min(totalMoveDist, GetCurrentSpeed() * MTime.deltaTime);
                if (guideLineList.Count > 0)
                {
                    // GetCurrentPosByGuideLine advances along the guide line and may use it up.
                    // The fake totalMoveDist set next decides arrival: runDist + 1 keeps the
                    // player moving while points remain, and runDist - 1 forces the arrival checks
                    // below to pass once the line is empty.
                    gameObject.transform.localPosition = GetCurrentPosByGuideLine(runDist);

                    if (guideLineList.Count > 0)
                        totalMoveDist = runDist + 1;
                    else
                        totalMoveDist = runDist - 1;
                }
                else
                {
                    if (runDist >= totalMoveDist)           //dest 값을 더하려는 값이 더 크면
                    {
                        gameObject.transform.localPosition = moveDestXZ;     //정확하게 설정해줌
                    }
                    else                            //아직 이동해야할 거리가 많이 남았다
                    {
                        gameObject.transform.localPosition += moveDistXZ * runDist;   //이동시킴
                    }
                }

                if (actFSM == ACT_FSM.DRIBBLE)
                {
                    // Dribble time is added to the slot GetRecordIndex returns. In single minimap
                    // mode without a guide line, slot 0 is redirected to slot 1. Time is scaled by
                    // MiniMapPlay.time_variable.
                    int checkIdx = GetRecordIndex();
                    if (checkIdx == 0 && GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && guideLineList.Count <= 0)
                        checkIdx = 1;

                    recordDribbleTime[checkIdx] += MTime.deltaTime * MiniMapPlay.time_variable.v;
                }

                if (actFSM == ACT_FSM.MOVE || actFSM == ACT_FSM.DRIBBLE)
                {
                    // Arrival means this step covered everything left, so the state drops to idle
                    // in the same frame the player reaches moveDestXZ.
                    if (totalMoveDist <= runDist)
                    {
                        if (ssActFSM != SS_ACT_FSM.NON_SS)
                            SetAct(ACT_FSM.SS_MODE_IDLE);
                        else
                            SetAct(ACT_FSM.IDLE);
                    }
                }
                else if (actFSM == ACT_FSM.TRY_CUT_PASS)
                {
                    if (totalMoveDist <= runDist)
                        SetAct(ACT_FSM.IDLE_CUT_PASS);
                }

                // Counts only the frame in which an enemy ball carrier crosses from outside into
                // the penalty area, so staying inside adds nothing more.
                if (!bMyTeam && bOwnBall && prevPenaltyArea == false && InEnemyPenaltyArea() == true)
                    GameManager.Instance.enemyDribbleCountInMyPenaltyArea.v++;
            }

            // Cut-pass attempts are cancelled once someone owns the ball or the ball is no longer
            // a plain pass. This can happen in the same frame TRY_CUT_PASS changed to
            // IDLE_CUT_PASS above.
            if (ball.owner != null || ball.eState != Ball.BallState.PASSING)
            {
                if (actFSM == ACT_FSM.TRY_CUT_PASS || actFSM == ACT_FSM.IDLE_CUT_PASS)
                    SetIdle();
            }
        }

        // Free-kick movement uses the same capped step as above but has no guide line, no arrival
        // snap and no state change. The Min cap keeps the player from overshooting moveDestXZ.
        if (actFSM == ACT_FSM.FREE_KICK)        //직접 FK 상태에서 이동은 AI에 의한 것
        {
            Vector3 moveDistXZ = moveDestXZ - gameObject.transform.localPosition;
            moveDistXZ = new Vector3(moveDistXZ.x, 0, moveDistXZ.z);
            float totalMoveDist = moveDistXZ.magnitude;
            moveDistXZ.Normalize();

            float runDist = Mathf.Min(totalMoveDist, GetCurrentSpeed() * MTime.deltaTime);
            gameObject.transform.localPosition += moveDistXZ * runDist;
        }

        if (pressSoundIndex > 0) // 밀기 사운드 키값이 있으면 stop 처리
        {
            bool bAnimationCheck = false;
            string clipName = String.Empty;

            // The current clip comes from multiGameAvatarAnim during a multi game that is not yet
            // in its set state, and from the avatar component otherwise.
            if (MultiGameManager.IsMultiGame() && MultiGameManager.IsMultiGameSetState() == false)
            {
                clipName = multiGameAvatarAnim;
            }
            else
            {
                clipName = avatarComponent.clipName;
            }

			// The press sound stops as soon as the avatar plays any clip other than the five
			// Press_ direction clips.
			if (clipName != "Press_00" && clipName != "Press_45" && clipName != "Press_90" && clipName != "Press_135" && clipName != "Press_180")
			{
                bAnimationCheck = true;
			}

			if (bAnimationCheck || MTime.deltaTime <= 0) // 일시정지 이벤트시 풀링되어 있던 사운드가 출력되는 점을 방지하기 위해 사운드가 아직 재생되고 있는지 확인후 stop
			{
				SoundManager.Instance.StopSoundByUniqId(pressSoundIndex);
				pressSoundIndex = 0;
			}
		}
    }

    /// <summary>
    /// Returns the raw offset from the current position to actionDestPos. It is not normalized and
    /// keeps the Y component.
    /// </summary>
    public Vector3 GetActionMoveDirection()
    {
        Vector3 validPos = actionDestPos - this.gameObject.transform.localPosition;
        return validPos;
    }

    /// <summary>
    /// Advances the action set by SetActionInfo. actionTime &lt; 0 means no action. While an action
    /// runs, SetAct(actionState) is called again every frame. When actFSMTime passes, a reserved
    /// action starts or the player snaps to actionDestPos. Clones are advanced at the end of every
    /// call.
    /// </summary>
    public void UpdateActionTime() //for pass or shoot ball
    {
        if (actionTime >= 0.0f)
        {
            SetAct(actionState);

            if (actFSMTime <= MTime.time)
            {
                // Only one reserved action is held. It starts from the current position as soon as
                // the running one ends, with no idle frame in between.
                if (actionReserve == true)
                {
                    actionReserve = false;
                    SetActionInfo(actionMoveTimeReserve, actionStartDelayReserve, actionEndDelayReserve, actionSetActFsmReserve, actionStateReserve, actionMidPosReserve, actionDestPosReserve, actionCheckOwnerReserve);
                }
                else
                {
                    actionTime = -1.0f;
                    gameObject.transform.localPosition = actionDestPos;			//prevent to make error
                    
                    UpdateKeepAvatarCurrentDirectionPos();
                }
            }
            else if (actionTime + actionStartDelay <= MTime.time)
            {
                // Progress runs from 0 to 1 over the move time only, between the start delay and
                // the end delay. For actionTime 10, start delay 0.1, move 0.4 and end delay 0.1,
                // actFSMTime is 10.6, and at 10.3 runPercent is (10.3 - 10 - 0.1) / 0.4 = 0.5.
                // From 10.5 on it stays at 1.
                float runPercent = 1.0f;    //sin의 360도는 0 ~ 1.0 범위에 0 ~ 90도 정도만 사용하자
                if (MTime.time < actFSMTime - actionEndDelay)
                    runPercent = Mathf.Min(1.0f, (MTime.time - actionTime - actionStartDelay) / (actFSMTime - actionTime - actionStartDelay - actionEndDelay));

                // A zero actionMidPos means no mid point, so the straight eased path is used. Any
                // other value selects the Bezier path.
                if (actionMidPos == Vector3.zero)
                {
                    if (myPositionType == PositionType.GOALKEEPER)
                    {
                        bool goalState = false;
                        // The goal-area checks are skipped while the ball is scoring, either
                        // already GOALIN or a shot whose shootResult is true.
                        if (ball.eState == Ball.BallState.GOALIN || ((ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT) && ball.shootResult == true))
                            goalState = true;

                        if (goalState == false)     //골인상태가 아니면 체크
                        {
                            if (runPercent < 1.0f)
                            {
                                // During a forward jump that has not finished, a goalkeeper not
                                // holding the ball retargets actionDestPos to the ball whenever
                                // the ball is inside the goal area on the keeper's half (left area
                                // for x < 0, right area for x > 0).
                                if (actFSM == ACT_FSM.GOALKEEPER_FORWARDJUMP && ball.owner != this)
                                {
                                    if (gameObject.transform.localPosition.x < 0)
                                    {
                                        if (ball.leftGoalArea.Contains(new Vector2(ball.gameObject.transform.localPosition.x, ball.gameObject.transform.localPosition.z)) == true)
                                        {
                                            actionDestPos = ball.gameObject.transform.localPosition;
                                        }
                                    }

                                    if (gameObject.transform.localPosition.x > 0)
                                    {
                                        if (ball.rightGoalArea.Contains(new Vector2(ball.gameObject.transform.localPosition.x, ball.gameObject.transform.localPosition.z)) == true)
                                        {
                                            actionDestPos = ball.gameObject.transform.localPosition;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Once the move is complete but the end delay is still running, a
                                // ball in the keeper's goal area ends the action early. Setting
                                // actFSMTime to now makes the recursive call take the completion
                                // branch. That inner call also advances the clones, so this call
                                // returns without doing it again.
                                if (ball.owner != this)
                                {
                                    if (gameObject.transform.localPosition.x < 0 &&
                                        ball.leftGoalArea.Contains(new Vector2(ball.gameObject.transform.localPosition.x, ball.gameObject.transform.localPosition.z)) == true)
                                    {
                                        actFSMTime = MTime.time;    //강제로 poiter action time update를 호출하면, 다음 프레임에 바로 이 곳으로 와서 여기는 두번 실행될 것이다.

                                        UpdateActionTime();
                                        return;
                                    }

                                    if (gameObject.transform.localPosition.x > 0 &&
                                        ball.rightGoalArea.Contains(new Vector2(ball.gameObject.transform.localPosition.x, ball.gameObject.transform.localPosition.z)) == true)
                                    {
                                        actFSMTime = MTime.time;    //강제로 poiter action time update를 호출하면, 다음 프레임에 바로 이 곳으로 와서 여기는 두번 실행될 것이다.

                                        UpdateActionTime();
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    Vector3 validPos = Vector3.zero;
                    
                    // Sine easing over a quarter wave gives fast starts and slow stops. At
                    // runPercent 0.5 the factor is sin(45°) ≈ 0.707, so the player is about 71% of
                    // the way from actionSrcPos to actionDestPos.
                    float sin = Mathf.Sin(runPercent * (Mathf.PI * 0.5f));
                    validPos.x = (actionDestPos.x - actionSrcPos.x) * sin + actionSrcPos.x;
                    validPos.y = (actionDestPos.y - actionSrcPos.y) * sin + actionSrcPos.y;
                    validPos.z = (actionDestPos.z - actionSrcPos.z) * sin + actionSrcPos.z;

                    gameObject.transform.localPosition = validPos;
                }
                else
                {
                    Vector3 validPos = Vector3.zero;
                    // The Bezier path takes runPercent directly, with no sine easing, through
                    // actionMidPos on each axis.
                    validPos.x = ball.Bezier(actionSrcPos.x, actionMidPos.x, actionDestPos.x, runPercent);
                    validPos.y = ball.Bezier(actionSrcPos.y, actionMidPos.y, actionDestPos.y, runPercent);
                    validPos.z = ball.Bezier(actionSrcPos.z, actionMidPos.z, actionDestPos.z, runPercent);

                    gameObject.transform.localPosition = validPos;
                }
            }
        }
        else
        {
            actionTime = -1.0f;
        }
        
        UpdateCloneActionTime();
    }
    /// <summary>
    /// Cancels the running action and resets lastChangeFaceDirectionTime, and also cancels every
    /// clone action.
    /// </summary>
    public void ClearActionInfo()
    {
        actionTime = -1.0f;
        lastChangeFaceDirectionTime = -1.0f;

        ClearCloneActionInfo();
    }
    /// <summary>
    /// When setActFsm is true, this starts a new action from the current position, with total
    /// duration moveTime + startDelayTime + endDelayTime ending at actFSMTime. When it is false,
    /// only actionMidPos changes and the facing update and guide-line reset run. Either way the
    /// guide line is cleared.
    /// </summary>
    public void SetActionInfo(float moveTime, float startDelayTime, float endDelayTime, bool setActFsm, ACT_FSM _actionState, Vector3 midPos, Vector3 destPos, bool checkOwner = false)
    {
        float prevActionTime = actionTime;
        ACT_FSM prevActionState = actionState;

        actionTime = MTime.time;
        actionState = _actionState;

        actionMidPos = midPos;

        if (setActFsm == true)
        {
            actionSrcPos = this.gameObject.transform.localPosition;
            actionDestPos = destPos;
            SetAct(_actionState);

            actFSMTime = MTime.time + moveTime + startDelayTime + endDelayTime;
            actionStartDelay = startDelayTime;
            actionEndDelay = endDelayTime;
        }

        // UpdateKeepAvatarCurrentDirectionPos runs while the new actionTime and actionState are in
        // place. When setActFsm is false, they are put back to their previous values right after.
        UpdateKeepAvatarCurrentDirectionPos(moveTime + startDelayTime + endDelayTime, checkOwner);

        if (setActFsm == false)
        {
            actionTime = prevActionTime;
            actionState = prevActionState;
        }

        ResetGuideLine();
    }

    /// <summary>
    /// Stores a single follow-up action that UpdateActionTime passes to SetActionInfo when the
    /// current action ends. A second call before then overwrites the first.
    /// </summary>
    public void SetActionInfoReserve(float moveTime, float startDelayTime, float endDelayTime, bool setActFsm, ACT_FSM _actionState, Vector3 midPos, Vector3 destPos, bool checkOwner = false)
    {
        actionReserve = true;
        actionMoveTimeReserve = moveTime;
        actionStartDelayReserve = startDelayTime;
        actionEndDelayReserve = endDelayTime;
        actionSetActFsmReserve = setActFsm;
        actionStateReserve = _actionState;
        actionMidPosReserve = midPos;
        actionDestPosReserve = destPos;
        actionCheckOwnerReserve = checkOwner;
    }

    /// <summary>
    /// Advances each clone's timed move with the same timing and sine easing as UpdateActionTime. A
    /// clone whose action has ended either starts its fade or is hidden at once. An idle clone with
    /// a running fade has its alpha lowered over 0.5 s until it is hidden.
    /// </summary>
    public void UpdateCloneActionTime() //for pass or shoot ball
    {
        for (int i = 0; i < playerCloneAvatarList.Count; i++)
        {
            PlayerCloneAvatar cloneAvatarInfo = playerCloneAvatarList[i];
            if (cloneAvatarInfo.cloneActionTime >= 0.0f)
            {
                if (cloneAvatarInfo.cloneActionEndTime <= MTime.time)
                {
                    cloneAvatarInfo.cloneActionTime = -1.0f;
                    cloneAvatarInfo.clonePlayerPos = cloneAvatarInfo.cloneActionDestPos;

                    // cloneFadeOut >= 0 means a fade was requested. It is overwritten with the
                    // current time, which then marks when the fade started.
                    if (cloneAvatarInfo.cloneFadeOut >= 0.0f)
                        cloneAvatarInfo.cloneFadeOut = MTime.time;
                    else
                    {
                        // In a multi game, visibility and alpha go into the shared
                        // multiShowCloneAvatar and multiCloneAlpha fields instead of the clone
                        // object.
                        if (MultiGameManager.IsMultiGame() == false)
                            cloneAvatarInfo.miniPlayerCloneObj.SetActive(false);
                        else
                            multiShowCloneAvatar = false;
                    }
                }
                else if (cloneAvatarInfo.cloneActionTime + cloneAvatarInfo.cloneActionStartDelay <= MTime.time)
                {
                    float runPercent = 1.0f;    //sin의 360도는 0 ~ 1.0 범위에 0 ~ 90도 정도만 사용하자
                    if (MTime.time < cloneAvatarInfo.cloneActionEndTime - cloneAvatarInfo.cloneActionEndDelay)
                        runPercent = Mathf.Min(1.0f, (MTime.time - cloneAvatarInfo.cloneActionTime - cloneAvatarInfo.cloneActionStartDelay) / (cloneAvatarInfo.cloneActionEndTime - cloneAvatarInfo.cloneActionTime - cloneAvatarInfo.cloneActionStartDelay - cloneAvatarInfo.cloneActionEndDelay));

                    float sin = Mathf.Sin(runPercent * (Mathf.PI * 0.5f));
                    cloneAvatarInfo.clonePlayerPos.x = (cloneAvatarInfo.cloneActionDestPos.x - cloneAvatarInfo.cloneActionSrcPos.x) * sin + cloneAvatarInfo.cloneActionSrcPos.x;
                    cloneAvatarInfo.clonePlayerPos.y = (cloneAvatarInfo.cloneActionDestPos.y - cloneAvatarInfo.cloneActionSrcPos.y) * sin + cloneAvatarInfo.cloneActionSrcPos.y;
                    cloneAvatarInfo.clonePlayerPos.z = (cloneAvatarInfo.cloneActionDestPos.z - cloneAvatarInfo.cloneActionSrcPos.z) * sin + cloneAvatarInfo.cloneActionSrcPos.z;
                }
            }
            else
            {
                // The clone is idle or has finished, so cloneActionTime is kept at -1 and only a
                // pending fade is processed.
                cloneAvatarInfo.cloneActionTime = -1.0f;

                if (cloneAvatarInfo.cloneFadeOut >= 0.0f)
                {
                    float fadeOutTime = 0.5f;
                    float gap = MTime.time - cloneAvatarInfo.cloneFadeOut;
                    // Alpha falls linearly from 1 to 0. For example, 0.2 s into the fade, alpha is
                    // 1 - 0.2 / 0.5 = 0.6, and at 0.5 s the clone is hidden and cloneFadeOut
                    // returns to -1.
                    if (gap >= fadeOutTime)
                    {
                        cloneAvatarInfo.cloneFadeOut = -1.0f;

                        if (MultiGameManager.IsMultiGame() == false)
                            cloneAvatarInfo.miniPlayerCloneObj.SetActive(false);
                        else
                            multiShowCloneAvatar = false;
                    }
                    else
                    {
                        if (MultiGameManager.IsMultiGame() == false)
                        {
                            cloneAvatarInfo.avatarCloneComponent.SetAlpha(1.0f - gap / fadeOutTime);
                        }
                        else
                        {
                            multiCloneAlpha = 1.0f - gap / fadeOutTime;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops every clone's move by marking it idle. Fades already running, and clone positions, are
    /// left as they are.
    /// </summary>
    public void ClearCloneActionInfo()
    {
        for (int i = 0; i < playerCloneAvatarList.Count; i++)
        {
            PlayerCloneAvatar cloneAvatarInfo = playerCloneAvatarList[i];
            cloneAvatarInfo.cloneActionTime = -1.0f;
        }
    }

    /// <summary>
    /// Each clone accessor checks only the upper bound. An index at or past the list count is
    /// ignored, or returns the zero vector, null or false.
    /// </summary>
    public void SetClonePlayerPos(int index, Vector3 setPos)
    {
        if (index >= playerCloneAvatarList.Count)
            return;

        PlayerCloneAvatar cloneAvatarInfo = playerCloneAvatarList[index];
        cloneAvatarInfo.clonePlayerPos = setPos;
    }

    /// <summary>
    /// Changes the animation only on a visible clone that is not fading (cloneFadeOut &lt;= 0) and
    /// has not yet been changed during this action. bDontChangeAnim then blocks further changes
    /// until SetCloneActionInfo clears it.
    /// </summary>
    public void SetCloneForceAnim(int index, string clipName, bool flipX, int dir)
    {
        if (index >= playerCloneAvatarList.Count)
            return;

        PlayerCloneAvatar cloneAvatarInfo = playerCloneAvatarList[index];
        // A fading clone has cloneFadeOut set to its fade start time, which is above 0, so this
        // check excludes it.
        if (cloneAvatarInfo.miniPlayerCloneObj != null && cloneAvatarInfo.miniPlayerCloneObj.activeSelf == true &&
            cloneAvatarInfo.cloneFadeOut <= 0.0f && cloneAvatarInfo.bDontChangeAnim == false)
        {
            cloneAvatarInfo.avatarCloneComponent.SetFlipX(flipX, dir < 0);
            cloneAvatarInfo.avatarCloneComponent.ChangeAnimation(clipName);
            cloneAvatarInfo.bDontChangeAnim = true;
        }
    }

    /// <summary>
    /// Plays the tackle emoticon effect on a visible clone and plays sounds 1049 and 1104.
    /// </summary>
    public void SetCloneTackleEffect(int index)
    {
        if (index >= playerCloneAvatarList.Count)
            return;

        PlayerCloneAvatar cloneAvatarInfo = playerCloneAvatarList[index];
        if (cloneAvatarInfo.miniPlayerCloneObj != null && cloneAvatarInfo.miniPlayerCloneObj.activeSelf == true)
        {
           StartCoroutine(EventManager.Instance.Emoticon(this, cloneAvatarInfo.miniPlayerCloneObj, -1, "Graphic/Effect/Prefab/Tackle_EF"));
		   SoundManager.Instance.PlaySound(1049);
		   SoundManager.Instance.PlaySound(1104);

		}
    }

    public Vector3 GetClonePos(int index)
    {
        if (index >= playerCloneAvatarList.Count)
            return new Vector3(0, 0, 0);

        return playerCloneAvatarList[index].clonePlayerPos;
    }

    public PlayerCloneAvatar GetCloneAvatarInfo(int index)
    {
        if (playerCloneAvatarList.Count > index)
            return playerCloneAvatarList[index];

        return null;
    }

    /// <summary>
    /// Active means the clone object exists, is shown and is not in the middle of a fade.
    /// </summary>
    public bool IsActiveClone(int index)
    {
        if (index >= playerCloneAvatarList.Count)
            return false;

        PlayerCloneAvatar cloneAvatarInfo = playerCloneAvatarList[index];
        if (cloneAvatarInfo.miniPlayerCloneObj != null && cloneAvatarInfo.miniPlayerCloneObj.activeSelf == true &&
            cloneAvatarInfo.cloneFadeOut <= 0.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shows or hides only the first clone, and calls SetActive only when the state actually
    /// changes.
    /// </summary>
    public void ShowCloneAvatar(bool bShow)
    {
        if (playerCloneAvatarList.Count <= 0)
            return;

        PlayerCloneAvatar cloneAvatarInfo = playerCloneAvatarList[0];
        if (cloneAvatarInfo.miniPlayerCloneObj != null)
        {
            if (cloneAvatarInfo.miniPlayerCloneObj.activeSelf != bShow)
                cloneAvatarInfo.miniPlayerCloneObj.SetActive(bShow);
        }
    }

    /// <summary>
    /// Starts a clone move from the clone's current position. fadeOutAfterActionEnd sets
    /// cloneFadeOut to 0, so the clone fades when the move ends. Otherwise cloneFadeOut is -1 and
    /// the clone is hidden at once. Each call also allows one new animation change.
    /// </summary>
    public void SetCloneActionInfo(int index, float moveTime, float startDelayTime, float endDelayTime, Vector3 destPos, bool fadeOutAfterActionEnd)
    {
        if (index >= playerCloneAvatarList.Count)
            return;

        PlayerCloneAvatar cloneAvatarInfo = playerCloneAvatarList[index];
        cloneAvatarInfo.cloneActionTime = MTime.time;
        cloneAvatarInfo.cloneFadeOut = (fadeOutAfterActionEnd) ? 0.0f : -1.0f;
        cloneAvatarInfo.cloneActionSrcPos = cloneAvatarInfo.clonePlayerPos;
        cloneAvatarInfo.cloneActionDestPos = destPos;
        cloneAvatarInfo.cloneActionEndTime = MTime.time + moveTime + startDelayTime + endDelayTime;
        cloneAvatarInfo.cloneActionStartDelay = startDelayTime;
        cloneAvatarInfo.cloneActionEndDelay = endDelayTime;
        cloneAvatarInfo.bDontChangeAnim = false;
    }
    
    /// <summary>
    /// playerInfo must be assigned before the potential table lookup and UpdatePlayerAbilityInfo,
    /// because both read it. The object name is prefixed with my_ or en_ depending on the team.
    /// </summary>
    public void InitData(GameManager.PlayerInfo _playerInfo, int uniformIndex, bool myTeam, int index, int backNumber, GameObject mini2DPlayerParentObject)
    {
        bMyTeam = myTeam;
        nMyIndex = index;
        playerInfo = _playerInfo;

        myPotentialTable = GameManager.Instance.GetPotentialTable(playerInfo.GetPotentialIndex());

        playerInfo.UpdatePlayerAbilityInfo(this);

        base.name = (myTeam == true ? "my_" : "en_") + playerInfo.tableOriginCardInfo.name;

        // The sprite is scaled by 130 on X and Y and tilted 45° around X.
        transform.localScale = new Vector3(130.0f, 130.0f, 1.0f);
        transform.localRotation = Quaternion.Euler(45.0f, 0, 0);

        InitMiniPlayerInfo(mini2DPlayerParentObject);
    }

    /// <summary>
    /// Places the player at the formation spot for attack or defense. moveDestXZ and prevPosition
    /// are set to that spot so the first MOVE step has no distance to cover.
    /// </summary>
    public void InitPosition()
    {
        if (bAttacking == true)
            transform.localPosition = new Vector3(GetFormationInitAttackX(), 0, GetFormationInitAttackZ());
        else
            transform.localPosition = new Vector3(GetFormationInitDefenseX(), 0, GetFormationInitDefenseZ());

        moveDestXZ = transform.localPosition;
        prevPosition = transform.localPosition;
    }

    /// <summary>
    /// baseZoomValue is read from ZoomCameraController in single mode and from CutinPlayer in
    /// battle mode. In any other mode it is left unchanged.
    /// </summary>
    public void PreInitStartGame()
    {
        if (playerNameLabel != null)
            playerNameLabel.gameObject.transform.localScale = new Vector3(ZoomCameraController.playerNameMul, ZoomCameraController.playerNameMul, 1);

        if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
            baseZoomValue = ZoomCameraController.zoomValue;
        else if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
            baseZoomValue = CutinPlayer.zoomValue;
    }



    /// <summary>
    /// potenCooltime holds an absolute end time, or -1 for none. This resets an expired end time to
    /// -1.
    /// </summary>
    public void UpdatePotenCooltime()
    {
        if (potenCooltime >= 0.0f && potenCooltime < MTime.time)
            potenCooltime = -1f;
    }

    /// <summary>
    /// True while the stored end time has not yet passed, up to and including the end time itself.
    /// </summary>
    public bool IsPotenCooltime()
    {
        if (potenCooltime >= 0.0f && potenCooltime >= MTime.time)
            return true;

        return false;
    }

    /// <summary>
    /// A negative cooltime clears the cooldown. Otherwise the end time is now plus cooltime.
    /// </summary>
    public void SetPotentialCooltime(float cooltime)
    {
        if (cooltime < 0.0f)
            potenCooltime = -1f;
        else
            potenCooltime = MTime.time + cooltime;
    }

    /// <summary>
    /// The same rule holds for the buff: a negative setTime clears it, and any other value sets an
    /// absolute end time.
    /// </summary>
    public void SetPotentialBuffTime(float setTime)
    {
        if (setTime < 0.0f)
            myPotentialBuffTime = -1.0f;
        else
            myPotentialBuffTime = MTime.time + setTime;
    }

    public bool IsPotentialBuffTime()
    {
        if (myPotentialBuffTime >= 0.0f && myPotentialBuffTime >= MTime.time)
            return true;

        return false;
    }

    /// <summary>
    /// CanTryUsePotential stays false for 1 s after this call. For example, after a try at 5.0 it
    /// becomes true only once time exceeds 6.0.
    /// </summary>
    public void TryUsePotential()
    {
        tryPotentialTime = MTime.time;
    }

    public bool CanTryUsePotential()
    {
        if (tryPotentialTime + 1.0f < MTime.time)
            return true;

        return false;
    }

    /// <summary>
    /// Removes at most one expired debuff per call. The break is needed because removing from the
    /// dictionary during the foreach would break the enumeration. Debuffs with a negative time
    /// never expire here. Any removal or buff expiry rebuilds the potential and base abilities.
    /// </summary>
    private void UpdatePotentialBuffTime()
    {
        bool bCheckClear = false;

        foreach (KeyValuePair<int, DebuffInfo> debuffInfo in myDeBuffMap)   
        {
            if (debuffInfo.Value.debuffTime >= 0.0f)
            {
                if (debuffInfo.Value.debuffTime < MTime.time)
                {
                    myDeBuffMap.Remove(debuffInfo.Key);
                    bCheckClear = true;

                    break;
                }
            }
        }

        if (myPotentialBuffTime >= 0.0f)
        {
            if (myPotentialBuffTime < MTime.time)
            {
                myPotentialBuffTime = -1.0f;
                bCheckClear = true;


            }
        }

        if (bCheckClear == true)
        {
            playerInfo.ClearPotential();
            playerInfo.UpdateMyPotentialInfo();
            playerInfo.UpdateBaseAbilities();
        }
    }

    /// <summary>
    /// Keys are collected first and removed after the loop, so the dictionary is not changed while
    /// it is being enumerated. Only debuffs with time &gt;= 0 are removed. Abilities are always
    /// rebuilt, even when nothing was removed.
    /// </summary>
    private void ClearDebuff()
    {
        List<int> checkTypeDel = new List<int>();

        foreach (KeyValuePair<int, DebuffInfo> debuffInfo in myDeBuffMap)
        {
            if (debuffInfo.Value.debuffTime >= 0.0f)
            {
                checkTypeDel.Add(debuffInfo.Key);
            }
        }

        for (int i = 0; i < checkTypeDel.Count; i++)
        {
            myDeBuffMap.Remove(checkTypeDel[i]);
        }

        playerInfo.ClearPotential();
        playerInfo.UpdateMyPotentialInfo();
        playerInfo.UpdateBaseAbilities();
    }

    /// <summary>
    /// Adds or updates the debuff for setType, with debuffTime stored as an absolute end time. An
    /// existing entry whose time is negative keeps that time, so a permanent debuff stays permanent
    /// while its value and percent are replaced. The changed entry is written back into the map.
    /// </summary>
    public void SetDeBuffInof(int setType, float setValue, float setPercent, float debuffTime)
    {
        DebuffInfo oldDeBuffInfo;
        if (myDeBuffMap.TryGetValue(setType, out oldDeBuffInfo))
        {
            oldDeBuffInfo.abilityType = (PotentialManager.ABILITY_TYPE)setType;
            oldDeBuffInfo.debuffValue = setValue;
            oldDeBuffInfo.debuffPercent = setPercent;
            if(oldDeBuffInfo.debuffTime >= 0.0f)
                oldDeBuffInfo.debuffTime = MTime.time + debuffTime;

            myDeBuffMap[setType] = oldDeBuffInfo;
        }
        else
        {
            DebuffInfo newDeBuffInfo = new DebuffInfo();

            newDeBuffInfo.abilityType = (PotentialManager.ABILITY_TYPE)setType;
            newDeBuffInfo.debuffValue = setValue;
            newDeBuffInfo.debuffPercent = setPercent;
            newDeBuffInfo.debuffTime = MTime.time + debuffTime;

            myDeBuffMap.Add(setType, newDeBuffInfo);
        }
    }

    /// <summary>
    /// Converts the table's debuff time. A negative value becomes -(now + 1), so SetDeBuffInof
    /// stores now - (now + 1) = -1, which no expiry check removes. For example, at time 30 it
    /// passes -31 and -1 is stored. A value of 255 becomes 0.1 s. A non-negative forceDebuffTime
    /// overrides all of this.
    /// </summary>
    public float SetSpecialDebuff(GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable, float forceDebuffTime = -1.0f)
    {
        if (specialPlayerFunctionTable == null)
            return 0.0f;

        float retDebuffTime = 0.0f;

        float debuffTime = 0.0f;
        if (specialPlayerFunctionTable.debuffTime < 0.0f)
            debuffTime = -(MTime.time + 1.0f);
        else if (specialPlayerFunctionTable.debuffTime == 255.0f)
            debuffTime = 0.1f;
        else
            debuffTime = specialPlayerFunctionTable.debuffTime;

        if (forceDebuffTime >= 0.0f)
            debuffTime = forceDebuffTime;

        // Type 1 hands the time to SetBlindTime. Type 2 sets two percents from the value: with a
        // value of 20, POSITION_SPECIALBUFF gets 1.2 and POSITION_SPECIALBUFFSPEED gets 0.8. Type
        // 3 sets DEFERENCE_SPECIALBUFFSPEED to 1 + value / 100.
        if (specialPlayerFunctionTable.deubffType == 1)
            SetBlindTime(debuffTime);
        else if (specialPlayerFunctionTable.deubffType == 2)
        {
            SetDeBuffInof((int)PotentialManager.ABILITY_TYPE.POSITION_SPECIALBUFF, 0.0f, specialPlayerFunctionTable.debuffValue * 0.01f + 1.0f, debuffTime);
            SetDeBuffInof((int)PotentialManager.ABILITY_TYPE.POSITION_SPECIALBUFFSPEED, 0.0f, -specialPlayerFunctionTable.debuffValue * 0.01f + 1.0f, debuffTime);
        }
        else if (specialPlayerFunctionTable.deubffType == 3)
            SetDeBuffInof((int)PotentialManager.ABILITY_TYPE.DEFERENCE_SPECIALBUFFSPEED, 0.0f, specialPlayerFunctionTable.debuffValue * 0.01f + 1.0f, debuffTime);

        // Any nonzero type, including types outside 1 to 3, rebuilds abilities and returns the
        // converted time, which can be negative. Type 0 returns 0.
        if (specialPlayerFunctionTable.deubffType != 0)
        {
            playerInfo.ClearPotential();
            playerInfo.UpdateMyPotentialInfo();
            playerInfo.UpdateBaseAbilities();

            retDebuffTime = debuffTime;
        }

        return retDebuffTime;
    }

    /// <summary>
    /// Must run before Update, since it sets the ball and team references that Update reads.
    /// Exactly 11 entries are read from each object array, so both arrays need at least 11 objects,
    /// and the player and enemy arrays must already hold 11 slots.
    /// </summary>
    public void SetPlayerInfos(GameObject[] _playersObj, GameObject[] _enemiesObj, GameObject _ballObj, bool firstHalf, MiniMapPlay.TeamShareData _teamShareDataInfo)
    {
        playersObj = _playersObj;
        enemiesObj = _enemiesObj;
        ballObj = _ballObj;
        bFirstHalf = firstHalf;
        teamShareDataInfo = _teamShareDataInfo;

        for (int i = 0; i < 11; i++)
        {
            player[i] = playersObj[i].GetComponent<Player>();
            enemy[i] = enemiesObj[i].GetComponent<Player>();
        }
        ball = ballObj.GetComponent<Ball>();
    }
}
