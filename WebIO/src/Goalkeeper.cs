/*
 * Runs the goalkeeper's per-frame AI: Update first gates on play state, mode, multiplayer master
 * role and pending set pieces, then runs the base update and the attack and defense AI.
 * UpdateDefenseAI picks between claiming a loose or shot ball, rushing a dribbler inside the goal
 * area, holding a position between ball and goal, and general positioning. WhatCanIdo decides when
 * a held ball is released through AIAutoPass. The shared state is backPassCount and
 * ownerStartTime. OwnBall increments backPassCount and Update tracks ownerStartTime, and
 * WhatCanIdo reads both to force or delay the pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class Goalkeeper : Player
{
    /// <summary>
    /// MTime of the last wrong-direction warning; WhatCanIdo shows another only once 2 seconds have
    /// passed since this value.
    /// </summary>
    float wrongDirTextTime = 0.0f;
    /// <summary>
    /// -1 while the keeper does not hold the ball, otherwise the MTime at which the current
    /// possession began; drives the 0.5 s cut-in end and the 2 s hold before an automatic pass.
    /// </summary>
    float ownerStartTime = -1.0f;
    /// <summary>
    /// Makes EndNormalCutinAnim fire only once per possession; cleared whenever possession starts
    /// or ends.
    /// </summary>
    bool endCutin = false;
    /// <summary>
    /// Counts possessions gained while the team is attacking and is reset to 0 whenever it is not;
    /// at 2 or more WhatCanIdo forces an immediate long pass.
    /// </summary>
    int backPassCount = 0;
    float goalKeeperLineLimitX = 3.0f; //문지기 제한 범위 (ex.3.0이면 골 라인 중앙에서 좌우 3m)
    public override void Awake()
    {
        base.Awake();

        // AIAutoPass skips teammates of this position type when it chooses a receiver.
        myPositionType = PositionType.GOALKEEPER;
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        // The AI runs only during live play and never in practice mode; in a multiplayer game only
        // the master runs it, and never during a big-match replay.
        if (GameManager.Instance.gamePlay == false) return;
        if (GameManager.Instance.gameMode == GameManager.GameMode.PRACTICE_MODE) return;
        if (MultiGameManager.IsMultiGame() == true)
        {
			if (MultiGameManager.MultiGameMaster()==false || MultiGameManager.IsBigMatchReplay() == true)
                return;
        }

        if (bAttacking == false)
            backPassCount = 0;

        MustUpdate();

        if (noUpdate == true)	// 휴식(하위 객체 동기화에 필요)
            return;

        // While a goal kick, corner or throw-in is pending, the keeper keeps the previous step's
        // state and does not move.
        if (ball.bWaitGoalKick == true)
            return;
        if (ball.bWaitCornerKick == true)
            return;
        if (ball.bWaitThrowIn == true)
            return;

        // Example: the ball is gained at MTime 10.0, so ownerStartTime becomes 10.0. The cut-in
        // ends on the first frame after 10.5, and WhatCanIdo may auto-pass after 12.0.
        if (ownerStartTime < 0.0f && bOwnBall == true)
        {
            ownerStartTime = MTime.time;
            endCutin = false;
        }
        else if (bOwnBall == false)
        {
            ownerStartTime = -1.0f;
            endCutin = false;
        }

        if (endCutin == false && ownerStartTime >= 0.0f && ownerStartTime + 0.5f < MTime.time)
        {
            endCutin = true;
            EventManager.Instance.EndNormalCutinAnim();
        }

        MustUpdate();

        base.Update();

        UpdateAttackAI();
        UpdateDefenseAI();

        UpdateMiniPlayerInfo();

        UpdateFaceDirection(false);

        // lastDirection keeps the last non-zero movement, so a frame without movement does not
        // erase it; WhatCanIdo reads the ball owner's lastDirection.x for the wrong-direction
        // warning.
        Vector3 diffP = gameObject.transform.localPosition - prevPosition;
        if (diffP != Vector3.zero)
            lastDirection = diffP;
    }

    public override void OwnBall(int applyDelayType)
    {
        // Counted before the base call so each possession gained during an attack adds exactly
        // one.
        if (bAttacking == true)
            backPassCount++;
        base.OwnBall(applyDelayType);
    }

    /// <summary>
    /// Does nothing while the team attacks. Otherwise it picks one behaviour per frame, and
    /// bCanDoAction stays true only when no branch inside the penalty-area check took control, so
    /// the shot/positioning fallback at the end runs.
    /// </summary>
    public override void UpdateDefenseAI()
    {
        if (bAttacking == true)
            return;
        // While an action timer runs, the keeper can only try a catch on a free shot or goal-area
        // ball, or, mid forward jump, take the ball once the horizontal gap is within ballRadius +
        // playerRadius.
        if (actFSMTime > MTime.time)	// 액션 중이라면 패스
        {
            if (ball.owner == null && (ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT || ball.IsPassOrLooseInGoalArea(this) == true))
                Defense_TryCatchBallGoalKeeper();
            else if (actFSM == ACT_FSM.GOALKEEPER_FORWARDJUMP)
            {
                // Height is dropped so only ground distance decides contact.
                Vector3 dif = ball.gameObject.transform.localPosition - gameObject.transform.localPosition;
                dif = new Vector3(dif.x, 0.0f, dif.z);

                float mag = dif.magnitude;
                if (mag <= ball.ballRadius + ball.playerRadius)
                {
                    ball.SetOwner(this);
                }
            }
            return;
        }

        bool bCanDoAction = true;
        FormulaValue localFM = GameManager.Instance.fm;

        // On a cross the keeper keeps its position instead of chasing the ball in the air.
        if (ball.eState == Ball.BallState.LOBBING_PASS && ball.bCrossPass == true)
        {
            GoalKeeper_MovementWithoutBall();
        }
        else if (BallInMyPenaltyArea(localFM._103001.v * Ball.oneMeter.v, localFM._103001.v * 0.5f * Ball.oneMeter.v) == true)
        {
            bool bCanOwn = BallInMyPenaltyArea();
            if (ball.owner == null && bCanOwn == true)
            {
                // Cleared so the fallback at the end does not run a second behaviour this frame.
                bCanDoAction = false;
                Defense_ChaseBall();
                if (ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT || ball.IsPassOrLooseInGoalArea(this) == true)
                {
                    Defense_ChaseShootBall();
                    Defense_TryCatchBallGoalKeeper();
                }
                else if (ball.eState == Ball.BallState.SHOOT_OUT || ball.eState == Ball.BallState.LOBBING_SHOOT_OUT)
                {//보면서 가만히 있게..
                    Defense_ChaseShootBall();
                }
                else if (ball.eState != Ball.BallState.GOALIN)
                {
                    Vector3 dif = ball.gameObject.transform.localPosition - gameObject.transform.localPosition;
                    dif = new Vector3(dif.x, 0.0f, dif.z);

                    float mag = dif.magnitude;

                    // The step is capped at the remaining gap so the keeper never overshoots.
                    // Example: mag 2.0 and radii sum 0.5 give remainMag 1.5; at speed 6 and
                    // deltaTime 0.02, moveMag is 0.12, and the ball is taken only once remainMag ≤
                    // moveMag.
                    if (mag > ball.ballRadius + ball.playerRadius)
                    {
                        dif.Normalize();

                        float remainMag = mag - (ball.ballRadius + ball.playerRadius);	// 볼에게 도달하려면 앞으로 가야하는 거리
                        float moveMag = Mathf.Min(MTime.deltaTime * GetCurrentSpeed(), remainMag);	// 이번에 움직여야 하는 길이
                        gameObject.transform.localPosition += dif * moveMag;

                        // A lobbed pass is never claimed by walking into it.
                        if (ball.eState != Ball.BallState.LOBBING_PASS)
                        {
                            if (remainMag <= moveMag)
                            {
                                ball.SetOwner(this);
                            }
                        }
                    }
                    else
                    {
                        if (ball.eState != Ball.BallState.LOBBING_PASS)
                        {
                            ball.SetOwner(this);
                        }
                    }
                }
            }
            else if (ball.owner != null)
            {
                bCanDoAction = false;
                Defense_ChaseBall();
                Vector2 v2LocalPosition = new Vector2(ball.transform.localPosition.x,
                                                        ball.transform.localPosition.z);

                if ((ball.owner.actFSM == ACT_FSM.DRIBBLE || ball.owner.actFSM == ACT_FSM.IDLE)
                    && ((ball.owner.bAttackDirectionIsLeft == true && ball.leftGoalArea.Contains(v2LocalPosition)) || (ball.owner.bAttackDirectionIsLeft == false && ball.rightGoalArea.Contains(v2LocalPosition)))
                    )
                {
                    Vector3 dif = ball.gameObject.transform.localPosition - gameObject.transform.localPosition;
                    dif = new Vector3(dif.x, 0.0f, dif.z);

                    float mag = dif.magnitude;
                    if (mag > ball.ballRadius + ball.playerRadius)
                    {
                        dif.Normalize();
                        // The first frame with no action running starts a forward jump at the
                        // ball; later frames close the gap, and the action-timer branch at the top
                        // of this method handles contact during the jump.
                        if (actionTime < 0.0f)
                        {
                            SetActionInfo(0.35f, 0.0f, 0.2f, true, ACT_FSM.GOALKEEPER_FORWARDJUMP, Vector3.zero, ball.gameObject.transform.localPosition);
                        }
                        else
                        {
                            float remainMag = mag - (ball.ballRadius + ball.playerRadius);	// 볼에게 도달하려면 앞으로 가야하는 거리
                            float moveMag = Mathf.Min(MTime.deltaTime * GetCurrentSpeed(), remainMag);	// 이번에 움직여야 하는 길이
                            gameObject.transform.localPosition += dif * moveMag;

                            if (remainMag <= moveMag)
                            {
                                ball.SetOwner(this);
                            }
                        }
                    }
                    else
                    {
                        ball.SetOwner(this);
                    }
                    // Returning skips both the position hold and the fallback below.
                    return;
                }

                // 드리블이 아니라면 위치만 유지
                Vector3 pos = Defense_GetGoalkeeperPosToTarget();
                // Within one step of the target the keeper snaps onto it, so it does not oscillate
                // around the point.
                Vector3 dir = pos - gameObject.transform.localPosition;
                float directionMag = dir.magnitude;
                if (directionMag > 0.0f)
                {
                    dir.Normalize();
                    float remainMag = directionMag;
                    float moveMag = Mathf.Min(MTime.deltaTime * GetCurrentSpeed(), remainMag);	// 이번에 움직여야 하는 길이
                    if (moveMag >= remainMag)
                    {
                        gameObject.transform.localPosition = pos;
                    }
                    else
                    {
                        gameObject.transform.localPosition += dir * moveMag;
                    }
                }
            }
        }

        // Reached when no penalty-area branch acted: a free shot or goal-area ball is chased and
        // caught, and anything else leads to plain positioning.
        if (bCanDoAction == true)
        {
            if (ball.owner == null && (ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT || ball.IsPassOrLooseInGoalArea(this) == true))
            {
                Defense_ChaseBall();
                Defense_ChaseShootBall();
                Defense_TryCatchBallGoalKeeper();
            }
            else
                GoalKeeper_MovementWithoutBall();
        }
    }

    /// <summary>
    /// Converts goalKeeperLineLimitX from meters to world units. In single minimap mode it is
    /// scaled by 0.2, so 3.0 m becomes 0.6 m; battle mode and other modes use the full value.
    /// </summary>
    public override float GetGoalkeeperLimitLineValue()
    {
        if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
        {
            return goalKeeperLineLimitX * Ball.oneMeter.v;
        }
        else if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
        {
            return goalKeeperLineLimitX * 0.2f * Ball.oneMeter.v;
        }
        return goalKeeperLineLimitX * Ball.oneMeter.v;
    }

    /// <summary>
    /// Picks a receiver among teammates within 70 m, skipping keepers and "WM" positions. A
    /// teammate is safe when no opponent is within that opponent's defense_range. The farthest
    /// candidate is kept as the long-pass target, and a random safe one is used unless
    /// bOnlyLongPass.
    /// </summary>
    public void AIAutoPass(bool bOnlyLongPass = false)
    {
        GameManager.Instance.m_MiniMapPlay.StopWaitInjuryTime(); // 부상시간 중지
        Player[] targetPlayers = null;
        Player[] otherPlayers = null;
        if (bMyTeam == true)
        {
            targetPlayers = player;
            otherPlayers = enemy;
        }
        else
        {
            targetPlayers = enemy;
            otherPlayers = player;
        }

        Player tPlayer = null;// 가장 멀리 패스
        float maxDist = 0.0f;
        List<Player> arrSafeTargetPlayer = new List<Player>();// 상대보다 멀리 있는 사람
        // Both loops assume 11 entries in each team array.
        for (int n = 0; n < 11; n++)
        {
            if (targetPlayers[n].myPositionType == PositionType.GOALKEEPER)
                continue;
            if (targetPlayers[n].playerInfo.tableOriginCardInfo.position == "WM")
                continue;

            float dist = Vector3.Distance(targetPlayers[n].transform.localPosition, gameObject.transform.localPosition);
            if (dist < Ball.oneMeter.v * 70.0f)
            {
                int cnt = 0;
                for (cnt = 0; cnt < 11; cnt++)
                {
                    float oDist = Vector3.Distance(otherPlayers[cnt].transform.localPosition, targetPlayers[n].transform.localPosition);
                    if (oDist < otherPlayers[cnt].playerInfo.defense_range)
                        break;
                }
                // cnt reaches 11 only when no opponent broke the loop, i.e. no defender covers
                // this teammate.
                if (cnt == 11)
                {
                    arrSafeTargetPlayer.Add(targetPlayers[n]);
                }
                if(dist > maxDist)
                {
                    maxDist = dist;
                    tPlayer = targetPlayers[n];
                }
            }
        }

        Player tar = tPlayer;
        // With bOnlyLongPass the safe list is ignored and the farthest teammate within 70 m is
        // used.
        if (bOnlyLongPass == false && arrSafeTargetPlayer.Count > 0)
        {
            tar = arrSafeTargetPlayer[Random.Range(0, arrSafeTargetPlayer.Count)];
        }
        if (bOnlyLongPass == true)
        {//백패스 세번 이상이라면 무조건 롱패스
            backPassCount = 0;
        }

        if (tar != null)
        {
            // Defenders get a ground pass; every other receiver gets the second argument true, the
            // same flag Forward_Pass uses for lobbing.
            if (tar.myPositionType == PositionType.DEFENSE)
            {
                Attack_Pass(tar);
            }
            else
            {
                Attack_Pass(tar, true);
            }
        }
        else
        {
            // No teammate within 70 m: PassTo chooses an index, excluding the "GK" and "WM"
            // positions, and that player is passed to.
            int index = PassTo(targetPlayers, nMyIndex, "GK", "WM");
            Attack_Pass(targetPlayers[index], true, true);

        }
    }

    public override void WhatCanIdo()
    {
        // For the user's team, when a teammate holds the ball inside its own penalty area and last
        // moved against the attack direction, one of two texts is shown with a sound, at most once
        // every 2 seconds.
        if (bMyTeam == true && wrongDirTextTime + 2.0f < MTime.time && ball.owner != null && ball.owner.bMyTeam == bMyTeam && ball.owner.InMyPenaltyArea() == true)
        {
            if ((bAttackDirectionIsLeft == true && ball.owner.lastDirection.x > 0.0f) || (bAttackDirectionIsLeft == false && ball.owner.lastDirection.x < 0.0f))
            {
                wrongDirTextTime = MTime.time;

                string[] arrText = { GameManager.Instance.GetLocalizationSystemTxt(2387),
                                    GameManager.Instance.GetLocalizationSystemTxt(2386)};
                PlayPotentialNameEffect(2, arrText[Random.Range(0, 2)]);

                SoundManager.Instance.PlaySound(1118);
            }
        }

        // Returns while moving, dribbling without a direction recalculation, or in celebration,
        // half time, game over or any special action state.
        if (actFSM == ACT_FSM.MOVE
            || (actFSM == ACT_FSM.DRIBBLE && CheckNeedReCalcDribbleDir() == false)
            || actFSM == ACT_FSM.CELEBRATION_TIME
            || actFSM == ACT_FSM.HALF_TIME
            || actFSM == ACT_FSM.GAMEOVER
            || ssActFSM != SS_ACT_FSM.NONE
            )
            return;

        // At kick-off the keeper plays a back pass and clears the kicker flag.
        if (bKickOffKicker)
        {
            Back_Pass(true);
            SetKickOff(false);
        }

        // A free kick is taken only after its action timer has expired, and only once, because
        // bFreeKicker is cleared.
        if (actFSM == ACT_FSM.FREE_KICK && actFSMTime < MTime.time)
        {
            if (bFreeKicker == true)// 세트피스에서 이 사람이 차는 경우
            {
                AIAutoPass();
                bFreeKicker = false;
            }
        }

        if (bOwnBall == true)
        {
            bool bAuto = false;
            // After two or more back passes the ball is released at once as a long pass, ignoring
            // the 2 s hold.
            if (backPassCount >= 2)
            {
                bAuto = true;
            }

            bool bAIOption = (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE || bMyTeam == false);
            // Under AI control, for the opposing team, or once the current action ends, the keeper
            // holds the ball for 2 seconds from ownerStartTime before AIAutoPass.
            if (bAuto == true || bAIOption == true || actFSMTime < MTime.time)
            {
                if (bAuto == true || ownerStartTime + 2.0f < MTime.time)
                {
                    AIAutoPass(bAuto);
                }
            }
        }
        else if (actFSM != ACT_FSM.RECEIVER
            && actFSM != ACT_FSM.DIVING_HEADING_WAIT)
        {
            GoalKeeper_MovementWithoutBall();
        }
    }

    /// <summary>
    /// Overridden with no body, so calling Attack_Dribble on a keeper does nothing.
    /// </summary>
    public override void Attack_Dribble()
    {
    }

    /// <summary>
    /// Collects unmarked teammates ahead in the attack direction, and separately every teammate
    /// inside the attacked penalty area for a possible cross. With no unmarked teammate, a random
    /// index from 5 to 8 is used. When there are cross candidates, a cross is played with a
    /// cross_rate percent chance; otherwise a random candidate gets a pass, lobbed for
    /// non-defenders or when bMustBeLobbing.
    /// </summary>
    public override bool Forward_Pass(bool bMustBeLobbing)
    {
        Player[] targetPlayers = null;
        Player[] otherPlayers = null;
        if (bMyTeam == true)
        {
            targetPlayers = player;
            otherPlayers = enemy;
        }
        else
        {
            targetPlayers = enemy;
            otherPlayers = player;
        }

        //현재 공격 방향에 따라서 전방 패스인지 확인한다.
        float value = 1.0f; // 좌공격 우수비
        Rect pRect;
        if (bAttackDirectionIsLeft == true)
        {
            value = 1.0f;
            pRect = ball.leftPenaltyArea;
        }
        else
        {
            value = -1.0f;
            pRect = ball.rightPenaltyArea;
        }

        int findMate = -1;
        List<int> safeTargetPlayers = new List<int>();// 안전한 볼을 받을 놈들

        List<int> safeInGoalAreaTargetPlayers = new List<int>();// 안전한 볼을 받을 놈들
        for (int n = 0; n < targetPlayers.Length; n++)
        {
            if (n == nMyIndex)
                continue;

            //원하는 방향의 사람인가.
            if (targetPlayers[n].transform.localPosition.x * value < this.transform.localPosition.x * value)
            {
                bool bSafe = false;
                for (int i = 0; i < otherPlayers.Length; i++)
                {
                    float dist = Vector3.Distance(targetPlayers[n].transform.localPosition, otherPlayers[i].transform.localPosition);

                    // Any opponent within its own defense_range of the teammate marks that
                    // teammate as covered, and covered teammates are not added.
                    if (dist < otherPlayers[i].playerInfo.defense_range)
                    {
                        bSafe = true;
                        break;
                    }
                }
                if (bSafe == false)
                    safeTargetPlayers.Add(n);

            }
            // Cross candidates are added whether or not they are covered.
            if (pRect.Contains(new Vector2(targetPlayers[n].transform.localPosition.x, targetPlayers[n].transform.localPosition.z)))
                safeInGoalAreaTargetPlayers.Add(n);
        }

        //패스 리시버가 없는 상황이라면 임의의 랜덤한 사람들에게 로빙 패스를 건다.
        if (safeTargetPlayers.Count == 0)
        {
            safeTargetPlayers.Add(Random.Range(5, 9));
        }

        //유력한 패스 리시버를 찾았을때
        if (safeTargetPlayers.Count > 0)
        {
            // Example: cross_rate 30 means rolls 0–29 out of 0–99 cross, i.e. a 30% chance when
            // any cross candidate exists.
            if (Random.Range(0, 100) < playerInfo.cross_rate && safeInGoalAreaTargetPlayers.Count > 0)
            {
                findMate = Random.Range(0, safeInGoalAreaTargetPlayers.Count);//크로스
                Attack_Pass(targetPlayers[safeInGoalAreaTargetPlayers[findMate]], true);
            }
            else
            {
                bool bLobbing = false;

                findMate = Random.Range(0, safeTargetPlayers.Count);
                if (targetPlayers[safeTargetPlayers[findMate]].myPositionType != PositionType.DEFENSE)
                    bLobbing = true;

                Attack_Pass(targetPlayers[safeTargetPlayers[findMate]], bMustBeLobbing || bLobbing);
            }

            return true;
        }

        return false;
    }
}
