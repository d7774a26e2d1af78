/*
 * Decides when a goalkeeper makes contact with the ball and turns that contact into a catch, a
 * touch-out or a punch; otherwise it moves the keeper toward a predicted intercept point.
 * Defense_TryCatchBallGoalKeeper reads the shared Ball fields (eState, shootResult, shootCatch,
 * positions, speeds). Before the keeper reaches the ball, it schedules a CATCHBALL or PUNCHING
 * action through SetActionInfo. At contact, it updates the save records, fires events, sounds and
 * potential cut-ins, then hands off to GoalKeeperCatch, GoalKeeperTouchOut or GoalKeeperPunching.
 * IsDivingForSave reports whether such an action is already running and gates which checks apply.
 * The remaining methods post set-piece timeline lines and clamp the keeper's x position.
 */
using System;
using System.Linq;
using UnityEngine;

public partial class Player : MonoBehaviour {
    /// <summary>
    /// Called while the ball is moving or owned, to react to it. It first decides whether the ball
    /// is already at the keeper (bCurrentFace). It may rewrite ball.shootResult, shootCatch and
    /// shootBallSpeed for passes and loose balls, so the save branch and the later LooseBall speed
    /// see those values.
    /// </summary>
    public void Defense_TryCatchBallGoalKeeper() {
        // Skipping the keeper who holds the ball, or who touched it last, stops a rebound from the
        // keeper's own save from starting another save.
        if (bOwnBall || ball.ballLastTouchPlayer == this) { // 1. 현재 공을 갖고 있는 선수들은 필요없음
            return;
        }

        // startTime is both the look-ahead for GetCurrentShootPosition (now + 0.3) and the action
        // start time passed to SetActionInfo. interruptionTime is the third SetActionInfo
        // argument.
        float startTime = 0.3f;
        float interruptionTime = 0.2f;

        // True once the ball's near edge has reached the keeper's x. Example for a left attack:
        // keeper x = 50, radius 0.5, ball x = 49.6 gives 49.6 + 0.5 = 50.1 >= 50, so it is true.
        bool bCurrentFace = false;
        if (bAttackDirectionIsLeft) {
            // 왼쪽을 바라보고 있을때.....
            if (ball.gameObject.transform.localPosition.x + ball.ballRadius >= gameObject.transform.localPosition.x) {
                bCurrentFace = true;
            }
        } else {
            // 오른쪽을 바라보고 있을때.....
            if (ball.gameObject.transform.localPosition.x - ball.ballRadius <= gameObject.transform.localPosition.x) {
                bCurrentFace = true;
            }
        }

        // ------------------------------------
        // 공방향
        Player shooter = ball.shooter;
        // shootStartPos stays at zero for any state not listed below, so the direction is then
        // measured from the field origin.
        Vector3 shootStartPos = Vector3.zero;
        if (ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT) {
            shootStartPos = ball.shootStartPos;
            shooter = ball.shooter;
        }
        else if (ball.eState == Ball.BallState.PASSING || ball.eState == Ball.BallState.LOBBING_PASS) {
            // A through pass is forced to a catch, because shootResult is false and shootCatch is
            // true.
            if (ball.eState == Ball.BallState.PASSING) {
                ball.shootResult = false; // through pass의 경우 false (무조건 골키퍼가 잡는걸로 수정) true = 다이빙으로 막기
                ball.shootCatch = true;
            } else if (ball.eState == Ball.BallState.LOBBING_PASS) {
                // A lobbed pass is forced to a punch. Copying passBallSpeed into shootBallSpeed
                // makes the later LooseBall call in GoalKeeperTouchOut or GoalKeeperPunching scale
                // from the pass speed.
                ball.shootResult = false;
                ball.shootCatch = false;
                ball.shootBallSpeed = ball.passBallSpeed;
            }
            
            shootStartPos = ball.passStartPos;
            shooter = ball.passer;
        }
        else if (ball.eState == Ball.BallState.LOOSE) {
            // A bouncing loose ball is punched and a rolling one is caught. Its speed becomes the
            // shot speed for the same reason as the lob pass.
            ball.shootResult = false;
            ball.shootBallSpeed = ball.looseMoveSpeed;
            if (ball.IsBounce() == true) {
                ball.shootCatch = false;
            }
            else {
                ball.shootCatch = true;
            }

            shootStartPos = ball.looseBallStartPos;
            shooter = ball.ballLastTouchPlayer;
        }
        else if (ball.eState == Ball.BallState.OWNED) {
            // For an owned ball, the path is measured from the ball's current position to destXZ.
            shootStartPos = ball.gameObject.transform.localPosition;
            shooter = ball.owner;
        }

        // Normalize turns a very short vector into zero. That happens when destXZ equals the
        // start, and then every dot-product test below sees 0.
        Vector3 passShootBallDir = ball.destXZ - shootStartPos;
        passShootBallDir.Normalize();

        // True when the shot started level with or behind the keeper on his goal side: at or below
        // his x on the negative half, at or above it on the positive half.
        bool bExceedFace = false;
        if (gameObject.transform.localPosition.x < 0f && shootStartPos.x <= gameObject.transform.localPosition.x) {
            bExceedFace = true;
        } else if (gameObject.transform.localPosition.x > 0f && shootStartPos.x >= gameObject.transform.localPosition.x) {
            bExceedFace = true;
        }

        // 내 골대 방향에서 너무 벗어났는지 검사 (현재 방향에서 막을 수 있는지 없는지 검사)
        if (bCurrentFace == true && ball.shootResult == false) {
            // The absolute z component of the unit direction, i.e. how closely the ball runs along
            // the z axis. Example: direction (0.2, 0, 0.98) gives 0.98. It is compared against
            // cos10.
            float cosfTheta = Mathf.Abs(Vector3.Dot(passShootBallDir, new Vector3(0f, 0f, 1f)));
            if (cosfTheta > cos10 || bExceedFace == true) {
                // For a ball travelling along z, x overlap alone is not contact. If its leading z
                // edge has not yet reached the keeper's z from the side it started on, contact is
                // withdrawn.
                if (shootStartPos.z < gameObject.transform.localPosition.z) {
                    if (ball.gameObject.transform.localPosition.z + ball.ballRadius < gameObject.transform.localPosition.z) {
                        bCurrentFace = false;
                    }
                } else if (shootStartPos.z > gameObject.transform.localPosition.z) {
                    if (ball.gameObject.transform.localPosition.z - ball.ballRadius > gameObject.transform.localPosition.z) {
                        bCurrentFace = false;
                    }
                }
            }
        }

        // During a dive that has not yet reached actionDestPos, a ball farther than one radius
        // away that is still approaching is not contact yet. A positive dot between the ball
        // direction and ball-to-keeper means the ball is still coming toward the keeper.
        if (bCurrentFace == true && ball.shootResult == false && IsDivingForSave()) {
            if (ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT || ball.eState == Ball.BallState.PASSING || ball.eState == Ball.BallState.LOBBING_PASS || ball.eState == Ball.BallState.LOOSE) {
                if (gameObject.transform.localPosition != actionDestPos) {
                    if (Vector3.Distance(gameObject.transform.localPosition, ball.gameObject.transform.localPosition) > ball.ballRadius) {
                        Vector3 diveHandDir = (gameObject.transform.localPosition - ball.gameObject.transform.localPosition).normalized;
                        if (Vector3.Dot(passShootBallDir, diveHandDir) > 0f) {
                            bCurrentFace = false;
                        }
                    }
                }
            }
        }

        // Without a dive, contact is also withdrawn while the ball is still approaching. This
        // applies when the position predicted 0.3 s ahead lies past the keeper's x toward his goal
        // line. The else branch then schedules a move instead.
        if (bCurrentFace == true && ball.shootResult == false && IsDivingForSave() == false) { // true = 다이빙으로 막기
            if (ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT || ball.eState == Ball.BallState.PASSING || ball.eState == Ball.BallState.LOBBING_PASS || ball.eState == Ball.BallState.LOOSE){
                Vector3 pos = ball.GetCurrentShootPosition(MTime.time + startTime);
                if (gameObject.transform.localPosition.x < 0f && pos.x < gameObject.transform.localPosition.x || 
                    gameObject.transform.localPosition.x > 0f && pos.x > gameObject.transform.localPosition.x) {
                    if (Vector3.Distance(gameObject.transform.localPosition, ball.gameObject.transform.localPosition) > ball.ballRadius) {
                        Vector3 diveHandDir = (gameObject.transform.localPosition - ball.gameObject.transform.localPosition).normalized;
                        if (Vector3.Dot(passShootBallDir, diveHandDir) > 0f) {
                            bCurrentFace = false;
                        }
                    }
                }
            }
        }

        // Contact is confirmed from here on. Every path below either awards the goal, counts a
        // save or returns early.
        if (bCurrentFace == true) {
            // 직선의 방향으로 벡터가 날라가는지 검사
            ball.checkTryCatchGoalKeeper = true; // 골키퍼의 캐칭 시도를 검사해서 Save요청을 했는가를 확인 (otherwise NoSave말풍선을 가끔 보여줌)

            // 슈팅 방어 성공 했을때 GoalKeeper 수비 성공 간접 스킬 처리 <---
            bool bGoalkeeperForceOff = false;

            // 골키퍼 스킬 확률체크 - Design - 07/02/16
            PotentialManager.POTENTIAL_TYPE resultPotential = PotentialManager.POTENTIAL_TYPE.NONE;
            // Each UsePotential call runs only while the result is still NONE, so the first kind
            // that triggers wins. The order is SAVING, PERPECT_SAVING, then CATCHING (catches
            // only) or PUNCHING (punches only), then SAVING_PENALTY_KICK (penalty shots only),
            // then SAVING_1_ON_1.
            if (resultPotential == PotentialManager.POTENTIAL_TYPE.NONE) {
                resultPotential = PotentialManager.Instance.UsePotential(this, shooter, PotentialManager.POTENTIAL_TYPE.SAVING, false, true);
            }

            if (resultPotential == PotentialManager.POTENTIAL_TYPE.NONE) {
                resultPotential = PotentialManager.Instance.UsePotential(this, shooter, PotentialManager.POTENTIAL_TYPE.PERPECT_SAVING, false, true);
            }

            if (ball.shootResult == false && ball.shootCatch == true) {
                if (resultPotential == PotentialManager.POTENTIAL_TYPE.NONE) {
                    resultPotential = PotentialManager.Instance.UsePotential(this, shooter, PotentialManager.POTENTIAL_TYPE.CATCHING, false, true);
                }
            }

            if (ball.shootResult == false && ball.shootCatch == false) {
                // one-way-hands 의 효과
                if (resultPotential == PotentialManager.POTENTIAL_TYPE.NONE) {
                    resultPotential = PotentialManager.Instance.UsePotential(this, shooter, PotentialManager.POTENTIAL_TYPE.PUNCHING, false, true);
                    if (resultPotential != PotentialManager.POTENTIAL_TYPE.NONE) {
                        // A triggered PUNCHING potential later skips the touch-out roll.
                        // GoalKeeperPunching then turns the punch into a pass.
                        bGoalkeeperForceOff = true; // 일정확률로 펀칭만 한다
                    }
                }
            }

            if (resultPotential == PotentialManager.POTENTIAL_TYPE.NONE) {
                if (ball.shootByPenaltyKick == true) {
                    resultPotential = PotentialManager.Instance.UsePotential(this, shooter, PotentialManager.POTENTIAL_TYPE.SAVING_PENALTY_KICK, false, true);
                }
            }

            if (resultPotential == PotentialManager.POTENTIAL_TYPE.NONE) {
                resultPotential = PotentialManager.Instance.UsePotential(this, shooter, PotentialManager.POTENTIAL_TYPE.SAVING_1_ON_1, false, true);
            }

            // 골대 강하게 맞아서 다른 방향으로 튕겨나가는 공은 막지 않고 지나감
            if (ball.bounceGoalPostType != Ball.BounceGoalPostType.NONE) {
                // This return comes after the potential calls and after checkTryCatchGoalKeeper
                // was set, but before any record is counted.
                return;
            }

            // Attempts are counted before the result is known, so a goal still counts as a try.
            recordSavingTryCount[GetRecordIndex()]++;


            if (ball.shootResult == true) {
                // With shootResult true, the save attempt still concedes. The goal goes to the
                // other team, via !bMyTeam.
                ball.GoalIn(!bMyTeam, false);
            }
            else {
                // Only non-goal outcomes count as saves.
                recordSavingSuccessCount[GetRecordIndex()]++;

                // Golden-goal mission progress is only credited to the keeper on bMyTeam.
                if (bMyTeam == true && GameManager.Instance.goldenGoalGame == true) {
                    GoldengoalMissionManager.Instance.SavingMinX(1);
                }

                EventManager.Instance.Event(this, shooter, EventManager.EventType.MY_SAVING);
                EventManager.Instance.EndNormalCutinAnim(0.5f);

                // The potential gauge only gains a save in SINGLE_MINIMAP_MODE, and only for
                // bMyTeam.
                if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && bMyTeam == true) {
                    PotentialGaugeData.Instance.AddSavingCount();
                }

                // shootCatch picks a catch; otherwise the ball is touched out or punched.
                if (ball.shootCatch == true) {
                    GoalKeeperCatch(passShootBallDir);

                    // Sound
                    if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
                        MultiGameManager.Instance.AddPlayTeamSound(1029, !bMyTeam);
                    }
                    else {
                        // 비 유저 vs 유저전의 경우는 상대가 슈팅에 성공 했을때 나의 팀이 세이빙에 성공할 경우 (사운드 출력). 반대의 경우는 출력 되지 않도록
                        if (shooter.bMyTeam == true && bMyTeam == false) {
                            SoundManager.Instance.PlaySound(1029);
                        }
                    }

                    // The stamina update is typed by outcome: catching here, punching in both
                    // other branches.
                    UpdateStamina_forOnce(EventManager.Type2.SHOOTFAIL_CATCHING);

                    // A triggered potential shows its own cut-in. Otherwise, only in
                    // BATTLE_MINIMAP_MODE and only for bMyTeam, a saving cut-in and timeline card
                    // are shown instead.
                    if (resultPotential != PotentialManager.POTENTIAL_TYPE.NONE) {
                        PotentialManager.Instance.ShowCutin(this, shooter, resultPotential);
                    }
                    else {
                        // ㅇㅇ선방 or 슛커트 시스템
                        if (bMyTeam && GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE) {
                            // 우리팀 세이빙만 자막에 보여준다
                            EventManager.Instance.SetCutinInfo(this, CutinPlayer.ActionType.MYTEAM_SAVING);
                            TimeLineDock.Instance.InsertNewCard(this, CutinPlayer.MYTEAM_SAVING_TEXT);
                        }
                    }
                }
                else {
                    // Random.Range with ints excludes the upper bound, so the value is 0 to 99.
                    // Values 0 to 39 (40 of 100) pick the touch-out unless a punching potential
                    // forced the punch.
                    int nRandValue = UnityEngine.Random.Range(0, 100);

                    if (bGoalkeeperForceOff == false && nRandValue < 40) { // 40% 확률로 TouchOUT
                        GoalKeeperTouchOut();

                        // Sound
                        if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
                            MultiGameManager.Instance.AddPlayTeamSound(1029, !bMyTeam);
                        }
                        else {
                            // 비 유저 vs 유저전의 경우는 상대가 슈팅에 성공 했을때 나의 팀이 세이빙에 성공할 경우 (사운드 출력). 반대의 경우는 출력 되지 않도록
                            if (shooter.bMyTeam == true && bMyTeam == false) {
                                SoundManager.Instance.PlaySound(1029);
                            }
                        }

                        UpdateStamina_forOnce(EventManager.Type2.SHOOTFAIL_PUNCHING);
                        if (resultPotential != PotentialManager.POTENTIAL_TYPE.NONE) {
                            PotentialManager.Instance.ShowCutin(this, shooter, resultPotential);
                        }
                        else {
                            if (bMyTeam && GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE) {
                                // 우리팀 세이빙만 자막에 보여준다
                                EventManager.Instance.SetCutinInfo(this, CutinPlayer.ActionType.MYTEAM_SAVING);
                                TimeLineDock.Instance.InsertNewCard(this, CutinPlayer.MYTEAM_SAVING_TEXT);
                            }
                        }
                    }
                    else {
                        // bGoalkeeperForceOff is passed on, so a punching potential becomes a
                        // directed pass inside GoalKeeperPunching.
                        GoalKeeperPunching(bGoalkeeperForceOff);

                        // Sound
                        if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState()) {
                            MultiGameManager.Instance.AddPlayTeamSound(1029, !bMyTeam);
                        }
                        else {
                            // 비 유저 vs 유저전의 경우는 상대가 슈팅에 성공 했을때 나의 팀이 세이빙에 성공할 경우 (사운드 출력). 반대의 경우는 출력 되지 않도록
                            if (shooter.bMyTeam == true && bMyTeam == false) {
                                SoundManager.Instance.PlaySound(1029);
                            }
                        }

                        UpdateStamina_forOnce(EventManager.Type2.SHOOTFAIL_PUNCHING);
                        if (resultPotential != PotentialManager.POTENTIAL_TYPE.NONE) {
                            PotentialManager.Instance.ShowCutin(this, shooter, resultPotential);
                        }
                        else {
                            if (bMyTeam && GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE) {
                                // 우리팀 세이빙만 자막에 보여준다
                                EventManager.Instance.SetCutinInfo(this, CutinPlayer.ActionType.MYTEAM_SAVING);
                                TimeLineDock.Instance.InsertNewCard(this, CutinPlayer.MYTEAM_SAVING_TEXT);
                            }
                        }
                    }
                }
            }
        }
        else { // 직선의 방향에서 벗어나는 걸로 감지되면 실제 예상경로로 검사
            // Only moving ball states get a predicted position; an OWNED ball schedules nothing
            // here.
            if (ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT || ball.eState == Ball.BallState.PASSING || ball.eState == Ball.BallState.LOBBING_PASS || ball.eState == Ball.BallState.LOOSE) {
                // 미래 위치의 슛 
                Vector3 pos = ball.GetCurrentShootPosition(MTime.time + startTime);
                
                // First move attempt: only when the shot is not already a goal and no dive is
                // running, and the position predicted 0.3 s ahead has passed the keeper's x toward
                // his goal line.
                if (ball.shootResult == false && IsDivingForSave() == false) {
                    if (gameObject.transform.localPosition.x < 0f && pos.x < gameObject.transform.localPosition.x ||
                        gameObject.transform.localPosition.x > 0f && pos.x > gameObject.transform.localPosition.x) {
                        bool bContinue = false;

                        // The keeper only moves if the ball is currently inside the goal-area
                        // rectangle on his own side, tested on x and z.
                        if (gameObject.transform.localPosition.x < 0f) {
                            if (ball.leftGoalArea.Contains(new Vector2(ball.gameObject.transform.localPosition.x, ball.gameObject.transform.localPosition.z)) == true) {
                                bContinue = true;
                            }
                        }
                        else if (gameObject.transform.localPosition.x > 0f) {
                            if (ball.rightGoalArea.Contains(new Vector2(ball.gameObject.transform.localPosition.x, ball.gameObject.transform.localPosition.z)) == true) {
                                bContinue = true;
                            }
                        }

                        if (bContinue == true) {
                            // A ball running close to the z axis, or shot from behind the keeper,
                            // takes the straight-line intercept. Any other angle takes the
                            // goal-line intersection in the else branch.
                            float cosfTheta = Mathf.Abs(Vector3.Dot(passShootBallDir, new Vector3(0f, 0f, 1f)));
                            if (cosfTheta > cos10 || bExceedFace == true) {
                                // alpha is the distance along the shot direction from the ball to
                                // the point closest to the keeper, the projection of
                                // ball-to-keeper onto the direction.
                                float alpha = Vector3.Dot(gameObject.transform.localPosition - ball.gameObject.transform.localPosition, passShootBallDir);
                                // The move is scheduled only if the ball will cover at least alpha
                                // within 0.3 s. Example: keeper 4 units along the path and ball
                                // predicted 5 units ahead gives 5 >= 4, so he moves to the point 4
                                // units along.
                                if (Vector3.Distance(pos, ball.gameObject.transform.localPosition) >= alpha) { // 슛 방향으로만 무한대만큼 날라감. 역방향으로는 못날라감
                                    Vector3 destPos;
                                    destPos = ball.gameObject.transform.localPosition + passShootBallDir * alpha;

                                    // The target x is kept 0.1 inside the goalkeeper limit line on
                                    // either side. Example: half size 50, limit 2: x = -48.5
                                    // becomes -47.9.
                                    if (destPos.x < -ball.fieldHalfSizeX.v + GetGoalkeeperLimitLineValue())
                                    {
                                        destPos.x = -ball.fieldHalfSizeX.v + GetGoalkeeperLimitLineValue() + 0.1f;
                                    }
                                    else if( destPos.x > ball.fieldHalfSizeX.v - GetGoalkeeperLimitLineValue() )
                                    {
                                        destPos.x = ball.fieldHalfSizeX.v - GetGoalkeeperLimitLineValue() - 0.1f;
                                    }

                                    // UP or DOWN is chosen by whether the target z is above or
                                    // below the keeper's z. y keeps the keeper's own height.
                                    float fDestPosToMyPlayerLength = destPos.z - gameObject.transform.localPosition.z;
                                    if (fDestPosToMyPlayerLength > 0f) {
                                        SetActionInfo(startTime, 0f, interruptionTime, true, Player.ACT_FSM.CATCHBALL_UP, Vector3.zero, new Vector3(destPos.x, gameObject.transform.localPosition.y, destPos.z), true);
                                    }
                                    else {
										SetActionInfo(startTime, 0f, interruptionTime, true, Player.ACT_FSM.CATCHBALL_DOWN, Vector3.zero, new Vector3(destPos.x, gameObject.transform.localPosition.y, destPos.z), true);
                                    }
                                }
                            }
                            else {
                                // 미래의 볼과 골키퍼 직선의 골대와 교차하는곳으로 뛰어간다
                                Vector3 intersectPos = ball.gameObject.transform.localPosition; // 현재 슛 위치

                                // The keeper's line is the limit-line x on his own half: positive
                                // unless he stands at negative x.
                                float keeperDivingPos = ball.fieldHalfSizeX.v - GetGoalkeeperLimitLineValue();
                                if (gameObject.transform.localPosition.x < 0f) {
                                    keeperDivingPos = -ball.fieldHalfSizeX.v + GetGoalkeeperLimitLineValue();
                                }

                                // Half the look-ahead is used as the start time, and the
                                // interruption time is lengthened by the same amount.
                                float realStarTime = startTime * 0.5f;
                                // Intersects the ball's segment from now to the predicted position
                                // with a line at x = keeperDivingPos spanning z from -1000 to
                                // 1000.
                                Ball.IsIntersectLineToLine(new Vector3(keeperDivingPos, 0f, -1000f), new Vector3(keeperDivingPos, 0f, 1000f), ball.gameObject.transform.localPosition, pos, ref intersectPos);

                                float fDestPosToMyPlayerLength = intersectPos.z - gameObject.transform.localPosition.z;
                                // Within one meter of the keeper's z either way, no action is set
                                // and he stays put.
                                if (fDestPosToMyPlayerLength > 1f * Ball.oneMeter.v) {
									SetActionInfo(realStarTime, 0f, interruptionTime + realStarTime, true, Player.ACT_FSM.CATCHBALL_UP, Vector3.zero, intersectPos, true);
                                }
                                else if (fDestPosToMyPlayerLength < -1f * Ball.oneMeter.v) {
									SetActionInfo(realStarTime, 0f, interruptionTime + realStarTime, true, Player.ACT_FSM.CATCHBALL_DOWN, Vector3.zero, intersectPos, true);
                                }
                            }
                        }
                    }
                }

                // Second move attempt, independent of the first. It also runs when shootResult is
                // true, which the first attempt skips, and it does not require the goal-area test.
                if (IsDivingForSave() == false) { // 명령 없을때만 예상 위치 검사 (Decelation, Acceleration 때문에 방향 벡터만 가지고 검사하면 안됨)
                    // 직선 방향으로 날라가는지 검사
                    float alpha = Vector3.Dot(gameObject.transform.localPosition - ball.gameObject.transform.localPosition, passShootBallDir);
                    // The same reach test as the first attempt: the ball must cover alpha within
                    // the 0.3 s look-ahead.
                    if (Vector3.Distance(pos, ball.gameObject.transform.localPosition) >= alpha) { // 슛 방향으로만 무한대만큼 날라감. 역방향으로는 못날라감
                        Vector3 destPos = ball.gameObject.transform.localPosition;

                        // 슈팅의 경로가 곡선형인지 판단후 그걸 체크해준다 (지난 슈팅경로에 대해서만 체크)
                        if (ball.curveTypeShoot == true) {
                            Vector3 spinPos = ball.gameObject.transform.localPosition + passShootBallDir * alpha; // 일단 현재 볼과 캐릭이 가장 가까운 곳
                            Vector3 lineNormal = (spinPos - gameObject.transform.localPosition).normalized;
                            Vector3 lineStartPos = gameObject.transform.localPosition + (-lineNormal) * 1000f;
                            Vector3 lineEndPos = gameObject.transform.localPosition + lineNormal * 1000f;

                            bool bIncludeCurveLine = false;

                            // Samples 100 times backward from now + 0.3 in steps of startTime *
                            // 0.01. Example: 0.3 gives 0.003 s steps, down to now + 0.003. Each
                            // sample forms a segment to the predicted position, and the first
                            // segment crossing the line sets destPos.
                            float divisionTime = startTime * 0.01f;
                            for (int i = 0; i < 100; ++i) {
                                destPos = ball.GetCurrentShootPosition(MTime.time + startTime - (divisionTime * i));
                                if (Ball.IsIntersectLineToLine(destPos, pos, lineStartPos, lineEndPos, ref destPos) == true) {
                                    bIncludeCurveLine = true;
                                    break;
                                }
                            }

                            // With no crossing found, the intercept falls back to a straight line
                            // along the current-to-predicted direction, at distance alpha.
                            if (bIncludeCurveLine == false) {
                                // 어쩌다가 destPos 가 이상한 값이라서 ... 곡선이 라인에 전혀 겹치지 않는 방향이면 뭐 직선으로..... 으악 
                                Vector3 lineDir = (pos - ball.gameObject.transform.localPosition).normalized;
                                destPos = ball.gameObject.transform.localPosition + lineDir * alpha;
                            }
                        }
                        else {
                            // 직선 경로
                            destPos = ball.gameObject.transform.localPosition + passShootBallDir * alpha;
                        }


                        // Same limit-line clamp as in the first attempt.
                        if (destPos.x < -ball.fieldHalfSizeX.v + GetGoalkeeperLimitLineValue()) {
                            destPos.x = -ball.fieldHalfSizeX.v + GetGoalkeeperLimitLineValue() + 0.1f;
                        } else if (destPos.x > ball.fieldHalfSizeX.v - GetGoalkeeperLimitLineValue()) {
                            destPos.x = ball.fieldHalfSizeX.v - GetGoalkeeperLimitLineValue() - 0.1f;
                        }

                        float fDestPosToMyPlayerLength = destPos.z - gameObject.transform.localPosition.z;
                        // A goal-bound shot always gets a dive, even within one meter of the
                        // keeper's z (threshold 0).
                        if (ball.shootResult == true) {
							// 대타 슈팅 (다이빙으로 막기)
							if (fDestPosToMyPlayerLength > 0f) {
								SetActionInfo(startTime, 0f, interruptionTime, true, Player.ACT_FSM.CATCHBALL_UP, Vector3.zero, new Vector3(destPos.x, gameObject.transform.localPosition.y, destPos.z), true);
							} else {
								SetActionInfo(startTime, 0f, interruptionTime, true, Player.ACT_FSM.CATCHBALL_DOWN, Vector3.zero, new Vector3(destPos.x, gameObject.transform.localPosition.y, destPos.z), true);
							}
                        } else if (ball.shootCatch == true) {
                            // 낮은 슛은 잡기
                            if (fDestPosToMyPlayerLength > 1f * Ball.oneMeter.v) {
								SetActionInfo(startTime, 0f, interruptionTime, true, Player.ACT_FSM.CATCHBALL_UP, Vector3.zero, new Vector3(destPos.x, gameObject.transform.localPosition.y, destPos.z), true);
                            } else if (fDestPosToMyPlayerLength < -1f * Ball.oneMeter.v) {
								SetActionInfo(startTime, 0f, interruptionTime, true, Player.ACT_FSM.CATCHBALL_DOWN, Vector3.zero, new Vector3(destPos.x, gameObject.transform.localPosition.y, destPos.z), true);
                            }
                        }
                        else if (ball.shootCatch == false) {
                            // Punch targets use the PUNCHING states, but a ball bouncing off the
                            // goal post gets the CATCHBALL states instead.
                            if (fDestPosToMyPlayerLength > 1f * Ball.oneMeter.v)
                            {
                                Player.ACT_FSM tryCatchAnim = Player.ACT_FSM.PUNCHING_UP;
                                if (ball.bounceGoalPostType != Ball.BounceGoalPostType.NONE) {
                                    tryCatchAnim = Player.ACT_FSM.CATCHBALL_UP;
                                }
								SetActionInfo(startTime, 0f, interruptionTime, true, tryCatchAnim, Vector3.zero, new Vector3(destPos.x, gameObject.transform.localPosition.y, destPos.z), true);
                            } else if (fDestPosToMyPlayerLength < -1f * Ball.oneMeter.v) {
                                Player.ACT_FSM tryCatchAnim = Player.ACT_FSM.PUNCHING_DOWN;
                                if (ball.bounceGoalPostType != Ball.BounceGoalPostType.NONE) {
                                    tryCatchAnim = Player.ACT_FSM.CATCHBALL_DOWN;
                                }
								SetActionInfo(startTime, 0f, interruptionTime, true, tryCatchAnim, Vector3.zero, new Vector3(destPos.x, gameObject.transform.localPosition.y, destPos.z), true);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True for the five keeper save actions. Defense_TryCatchBallGoalKeeper uses it to choose
    /// which checks and moves apply, and the save methods use it to avoid overriding a dive with a
    /// standing action.
    /// </summary>
    public bool IsDivingForSave() {
        // 골키퍼 다이빙 (body방어 말고 선방에 대한 명령에 대해서만)
        if (actFSM == Player.ACT_FSM.CATCHBALL_UP ||
            actFSM == Player.ACT_FSM.CATCHBALL_DOWN ||
            actFSM == Player.ACT_FSM.PUNCHING_UP ||
            actFSM == Player.ACT_FSM.PUNCHING_DOWN ||
            actFSM == Player.ACT_FSM.GOALKEEPER_FORWARDJUMP)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when the current action is one of five heading or acrobatic kick actions.
    /// </summary>
    public bool IsPlayingHeadingAnimation()
    {
        if (actFSM == ACT_FSM.HEADING_SHOOT ||
            actFSM == ACT_FSM.SKILL_OVER_HEAD_KICK ||
            actFSM == ACT_FSM.SKILL_SCISSORS_KICK ||
            actFSM == ACT_FSM.DIVING_HEADING_SHOOT ||
			actFSM == ACT_FSM.SKILL_VOLLEY_KICK) 
		{
            return true;
        }

        return false;
    }

    /// <summary>
    /// Knocks the ball out toward the goal line on the ball's side, as a loose ball the opponents
    /// react to more slowly. It plays a punching action unless a dive is already running.
    /// </summary>
    public void GoalKeeperTouchOut() {
        // announce
        if (MultiGameManager.IsMultiGame() == true && !MultiGameManager.IsMultiGameSetState()) {
            MultiGameManager.Instance.AddPlayTeamMentSound(2171, 3171, 0.2f, bMyTeam);
        } else {
            if (ball.ballLastTouchPlayer.bMyTeam == false && bMyTeam == true) {
                SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == GameManager.ANNOUNCER_TYPE.KOREAN ? 2171 : 3171, 0.2f);
            }
        }

        // The goal line on the ball's half: the x sign follows the ball, not the keeper.
        float xPos = ball.fieldHalfSizeX.v;
        if (ball.gameObject.transform.localPosition.x < 0f) xPos = -ball.fieldHalfSizeX.v;

        Vector3 ballDestFar; //롱킥할 목적지 (상대 골대 끝부분으로 설정) - Design - 11/06/16
        // The target z lies past the goal post's half width by 0.5 to 15 m, on the ball's z side.
        // Example: half width 3.66, roll 5, oneMeter 1 gives z = 8.66.
        if (ball.gameObject.transform.localPosition.z >= 0f) {
            ballDestFar = new Vector3(xPos, 0f, ball.goalPostHalfSizeZ.v + UnityEngine.Random.Range(0.5f, 15f) * Ball.oneMeter.v);
        }
        else {
            ballDestFar = new Vector3(xPos, 0f, -ball.goalPostHalfSizeZ.v - UnityEngine.Random.Range(0.5f, 15f) * Ball.oneMeter.v);
        }

        // Turned into a flat vector from the ball, used as the LooseBall direction.
        ballDestFar = ballDestFar - ball.gameObject.transform.localPosition;
        ballDestFar.y = 0f;

        // The distance is that vector's length plus 10 to 20 m, so the ball carries beyond the
        // target point.
        float ballDistanceFar = ballDestFar.magnitude + UnityEngine.Random.Range(10f, 20f) * Ball.oneMeter.v; // 추가 랜덤. 세게 쳐짐 - Design - 07/02/15
        // The ball leaves at half the shot speed. The keeper is passed as the last toucher, which
        // the early return in Defense_TryCatchBallGoalKeeper then relies on.
        LooseBall(3, ballDistanceFar, ball.shootBallSpeed * 0.5f, ballDestFar, this, 0f, false);
        ball.cantOwnLooseBall = true; // 선방 반사공의 경우 KickOut이 조금 둔하게 (main에서 cantOwnLooseBall true면 Ball의 KickOut을 통해 상대 시간을 0.5f 늦추기 때문에 0.2f의 시간을 Ball의 KickOut 시간에 더해서 총 0.7f 정도 늦춰짐) - Design - 07/01/31

        if (IsDivingForSave() == false) {
            SetActionInfo(0.51f, 0f, 0f, false, ACT_FSM.PUNCHING, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), true);

            // The int range gives 0 or 1, one of two localized texts with equal chance.
            int punchingRandValue = UnityEngine.Random.Range(0, 2); // 랜덤값 얻어오기

            if (punchingRandValue == 0) { // 랜덤값에 따라 다음 멘트 셋팅
                PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2360), false);
            }
            else if (punchingRandValue == 1) {
                PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2358), false);
            }
        }
        // Interrupted(0.3f) runs whether or not a dive was in progress.
        Interrupted(0.3f);

        ball.shootCatch = true; // 슛캣치나 킥아웃 ( false 이면 슛트레일 이펙트 깔삼하게 안지워짐 true면 잘지워짐) - Design - 07/02/13
        ball.ClearTrail(); // 일단 공을 더이상 끌고 다니지 않도록 EffectSystem쪽과 동기화 시켜줌 - Design - 07/02/14

        // Both sounds play on every touch-out; GoalKeeperPunching plays the same pair.
        SoundManager.Instance.PlaySound(1038);
        SoundManager.Instance.PlaySound(1036);
    }
    /// <summary>
    /// Sends the ball away after a punch save. With punchingPotential it becomes a pass by the
    /// keeper, otherwise a loose ball. It also charges 20 stamina.
    /// </summary>
    public void GoalKeeperPunching(bool punchingPotential) {
        if (MultiGameManager.IsMultiGame() == true && !MultiGameManager.IsMultiGameSetState()) {
            MultiGameManager.Instance.AddPlayTeamMentSound(2171, 3171, 0.2f, bMyTeam);
        }
        else {
            if (ball.ballLastTouchPlayer.bMyTeam == false && bMyTeam == true) {
                SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == GameManager.ANNOUNCER_TYPE.KOREAN ? 2171 : 3171, 0.2f);
            }
        }

        // The punch range in meters is percent × (8 + bonus) to percent × (12 + bonus). Example:
        // bonus 0, percent 1 gives 8 to 12 m. A percent of 0 gives zero distance.
        float playerHandPotentialAdd = 8f + playerInfo.potential_Value_PUNCHING_RANGE_UP;
        float handKickForce = 12f + playerInfo.potential_Value_PUNCHING_RANGE_UP;
        float handKickRandomMin = playerInfo.potential_Percent_PUNCHING_RANGE_UP * playerHandPotentialAdd;
        float handKickRandomMax = playerInfo.potential_Percent_PUNCHING_RANGE_UP * handKickForce;

        float ballDistance = UnityEngine.Random.Range(handKickRandomMin, handKickRandomMax) * Ball.oneMeter.v;

        if (punchingPotential ==  true) {
            Vector3 vec = Vector3.zero;
            // The pass direction points away from the keeper's own end (+x at negative x, -x
            // otherwise), turned randomly within ±30 degrees about the y axis.
            if (gameObject.transform.localPosition.x < 0f) {
                vec = Quaternion.Euler(0f, UnityEngine.Random.Range(-30f, 30f), 0f) * new Vector3(1f, 0f, 0f);
            }
            else {
                vec = Quaternion.Euler(0f, UnityEngine.Random.Range(-30f, 30f), 0f) * new Vector3(-1f, 0f, 0f);
            }

            // The keeper must own the ball before Attack_Pass can pass it from him.
            ball.SetOwner(this, 1);

            // onejump skill - Design - 11/06/16
            Attack_Pass(null, true, false, true, true, vec, false, true, ball.gameObject.transform.localPosition + vec * ballDistance);
            SetAttack(true);
        }
        else {
            // Without the potential, the ball becomes loose at 0.4 of the shot speed. Direction
            // mode 1 or 2 comes from the attack direction, with no explicit direction vector.
            LooseBall(bAttackDirectionIsLeft ? 1 : 2, ballDistance, ball.shootBallSpeed * 0.4f, Vector3.zero, this, 0f, false);
            ball.cantOwnLooseBall = true; // 선방 반사공의 경우 KickOut이 조금 둔하게 (main에서 cantOwnLooseBall true면 Ball의 KickOut을 통해 상대 시간을 0.5f 늦추기 때문에 0.2f의 시간을 Ball의 KickOut 시간에 더해서 총 0.7f 정도 늦춰짐) - Design - 07/01/31
        }


        if (IsDivingForSave() == false) {
            // The potential path already starts a pass, so no PUNCHING action is layered on it.
            if (punchingPotential == false) {
                SetActionInfo(0.51f, 0f, 0f, false, ACT_FSM.PUNCHING, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), true);
            }

            int punchingRandValue = UnityEngine.Random.Range(0, 2); // 랜덤값 얻어오기

            if (punchingRandValue == 0) { // 랜덤값에 따라 다음 멘트 셋팅
                PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2360), false);
            }
            else if (punchingRandValue == 1) {
                PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2358), false);
            }
        }
        Interrupted(0.3f);

        ball.shootCatch = true; // 슛캣치나 킥아웃 ( false 이면 슛트레일 이펙트 깔삼하게 안지워짐 true면 잘지워짐) - Design - 07/02/13
        ball.ClearTrail(); // 일단 공을 더이상 끌고 다니지 않도록 EffectSystem쪽과 동기화 시켜줌 - Design - 07/02/14

        SoundManager.Instance.PlaySound(1038);
        SoundManager.Instance.PlaySound(1036);

        // Punching costs twice the stamina of a catch.
        calc_stamina(-20f);
    }

    /// <summary>
    /// Gives the ball to the keeper after a catch. With no dive running, he slides 3 m along the
    /// shot, or catches in place for non-shot states. It also charges 10 stamina.
    /// </summary>
    public void GoalKeeperCatch(Vector3 shootBallDir) {
        if (MultiGameManager.IsMultiGame() == true && !MultiGameManager.IsMultiGameSetState()) {
            MultiGameManager.Instance.AddPlayTeamMentSound(2171, 3171, 0.2f, bMyTeam);
        }
        else {
            if (ball.ballLastTouchPlayer.bMyTeam == false && bMyTeam == true) {
                SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == GameManager.ANNOUNCER_TYPE.KOREAN ? 2171 : 3171, 0.2f);
            }
        }

        if (IsDivingForSave() == false) {
            if (ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT) {
                // Slide target: 3 m along the shot direction, with x clamped inside the limit
                // lines less one ball radius.
                Vector3 destPos = gameObject.transform.localPosition + shootBallDir * 3f * Ball.oneMeter.v;
                destPos.x = Mathf.Clamp(destPos.x, -ball.fieldHalfSizeX.v + GetGoalkeeperLimitLineValue() + ball.ballRadius, ball.fieldHalfSizeX.v - GetGoalkeeperLimitLineValue() - ball.ballRadius);

                // The slide never moves the keeper off his goal line toward midfield. Example at
                // negative x: keeper -47, target -45 gives min = -47.
                if (gameObject.transform.localPosition.x < 0f) {
                    destPos.x = Mathf.Min(destPos.x, gameObject.transform.localPosition.x);
                } else if (gameObject.transform.localPosition.x > 0f) {
                    destPos.x = Mathf.Max(destPos.x, gameObject.transform.localPosition.x);
                }

                // A shot catch gets an interruption time of 0.5; the in-place catch gets 0.
                SetActionInfo(1f, 0f, 0.5f, true, Player.ACT_FSM.CATCHBALL, Vector3.zero, destPos, true);
            }
            else {
                SetActionInfo(1f, 0f, 0f, true, Player.ACT_FSM.CATCHBALL, Vector3.zero, gameObject.transform.localPosition, true);
            }
        }

        // The int range gives 0, 1 or 2, one of three localized texts with equal chance.
        int catchingRandValue = UnityEngine.Random.Range(0, 3); // 랜덤값 얻어오기

        if (catchingRandValue == 0) { // 랜덤값에 따라 다음 멘트 셋팅
            PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2357), false, 0f);
        }
        else if (catchingRandValue == 1) {
            PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2355), false, 0f);
        }
        else if (catchingRandValue == 2) {
            PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2356), false, 0f);
        }

        // 공 주인을 setting함 (ball정보로 획득에 관련된 처리를 하기위해)
        ball.SetOwner(this, 1);


        // The catch is charged only after ownership is set.
        calc_stamina(-10f);

        SoundManager.Instance.PlaySound(1037);
        SoundManager.Instance.PlaySound(1036);

        SoundManager.Instance.PlaySound(1102);
    }

    /// <summary>
    /// Posts two timeline lines for a free kick: text 922 on the fouler's side and 941 on the
    /// other. Left means the fouler is on bMyTeam. Nothing is posted when no fouler is set. It then
    /// starts the minimap free kick for this player's team.
    /// </summary>
    public void FreeKick() {
        if (ball.fouler != null) {
            if (ball.fouler.bMyTeam == true) {
                GameManager.GameTimeLineInfo addInfo = new GameManager.GameTimeLineInfo();
                addInfo.leftText = GameManager.Instance.GetLocalizationSystemTxt(922);
                addInfo.leftColorType = 1;
                GameManager.Instance.AddTimeLineInfo(addInfo);

                addInfo = new GameManager.GameTimeLineInfo();
                addInfo.rightText = GameManager.Instance.GetLocalizationSystemTxt(941);
                addInfo.rightColorType = 1;
                GameManager.Instance.AddTimeLineInfo(addInfo);
            }
            else {
                GameManager.GameTimeLineInfo addInfo = new GameManager.GameTimeLineInfo();
                addInfo.rightText = GameManager.Instance.GetLocalizationSystemTxt(922);
                addInfo.rightColorType = 1;
                GameManager.Instance.AddTimeLineInfo(addInfo);

                addInfo = new GameManager.GameTimeLineInfo();
                addInfo.leftText = GameManager.Instance.GetLocalizationSystemTxt(941);
                addInfo.leftColorType = 1;
                GameManager.Instance.AddTimeLineInfo(addInfo);
            }
        }

        // The minimap call receives 3f here, against 2f for corner and penalty kicks.
        GameManager.Instance.m_MiniMapPlay.FreeKick(3f, bMyTeam);
        GameManager.Instance.m_MiniMapPlay.setLog("FreeKick!");
    }

    /// <summary>
    /// Starts the minimap corner kick for this player's team and logs it; no timeline line is
    /// added.
    /// </summary>
    public void CornerKick()
    {
        GameManager.Instance.m_MiniMapPlay.CornerKick(2f, bMyTeam);
        GameManager.Instance.m_MiniMapPlay.setLog("CornerKick!");
    }

    /// <summary>
    /// Same two-sided timeline pattern as FreeKick, with 942 in place of 941. It marks the penalty
    /// kick, sends both referee declaration events with the fouler, then starts the minimap penalty
    /// kick.
    /// </summary>
    public void PenaltyKick() {
        if (ball.fouler != null) {
            if (ball.fouler.bMyTeam == true) {
                GameManager.GameTimeLineInfo addInfo = new GameManager.GameTimeLineInfo();
                addInfo.leftText = GameManager.Instance.GetLocalizationSystemTxt(922);
                addInfo.leftColorType = 1;
                GameManager.Instance.AddTimeLineInfo(addInfo);

                addInfo = new GameManager.GameTimeLineInfo();
                addInfo.rightText = GameManager.Instance.GetLocalizationSystemTxt(942);
                addInfo.rightColorType = 1;
                GameManager.Instance.AddTimeLineInfo(addInfo);
            }
            else {
                GameManager.GameTimeLineInfo addInfo = new GameManager.GameTimeLineInfo();
                addInfo.rightText = GameManager.Instance.GetLocalizationSystemTxt(922);
                addInfo.rightColorType = 1;
                GameManager.Instance.AddTimeLineInfo(addInfo);

                addInfo = new GameManager.GameTimeLineInfo();
                addInfo.leftText = GameManager.Instance.GetLocalizationSystemTxt(942);
                addInfo.leftColorType = 1;
                GameManager.Instance.AddTimeLineInfo(addInfo);
            }
        }

        // SetPenaltyKick(true) comes before the referee events and the minimap call.
        SetPenaltyKick(true);
        EventManager.Instance.Referee(ball.fouler, this, EventManager.Type2.DECLARE_PENALTYKICK);
        EventManager.Instance.Referee(ball.fouler, this, EventManager.Type2.ENEMY_DECLARE_PENALTYKICK);

        GameManager.Instance.m_MiniMapPlay.PenaltyKick(2f, bMyTeam);
        GameManager.Instance.m_MiniMapPlay.setLog("PenaltyKick!");
    }

    /// <summary>
    /// Only writes a log line; no play state changes here.
    /// </summary>
    public void OffSide() {
        GameManager.Instance.m_MiniMapPlay.setLog("Off Side!");
    }

    /// <summary>
    /// Moves the player and records the same point as prevPosition. Goalkeepers have x clamped to
    /// within three player radii of each end. Example: half size 50, radius 0.5 gives x in [-48.5,
    /// 48.5].
    /// </summary>
    public void Set_LocalPosition(Vector3 newPos)
    {
        // 골키퍼의 경우는 캐릭터의   위치를 이동에서 버림
        if (myPositionType == PositionType.GOALKEEPER)
        {
            float keeperDivingPos = ball.playerRadius * 3.0f;
            newPos.x = Mathf.Clamp( newPos.x , -ball.fieldHalfSizeX.v + keeperDivingPos , ball.fieldHalfSizeX.v - keeperDivingPos);
        }

        // Setting prevPosition to the same point leaves no gap between the two.
        transform.localPosition = newPos; // 선수 위치 조절
        prevPosition = newPos;
    }
}
