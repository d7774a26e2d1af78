/*
 * Moves the ball each frame and settles how a shot, loose ball or lobbed pass ends. Move_Shoot
 * puts the ball on its shot path, then checks in turn for an active shield in special-mode games,
 * a free-kick wall crossing and a goal-post hit. Any of these can hand the ball to a player as a
 * loose ball or pass and return early. Otherwise it keeps goal-in shots inside the net and sets
 * the ball's height along a parabola. Move_LooseBall eases a loose ball to destXZ, while the
 * lobbed-pass, compete, intersection and chaser helpers decide who gets or chases the ball. All of
 * them share eState and old_eState (kept by SetState), destXZ, shootStartPos, robbing_Height and
 * cantOwnLooseBall.
 */
using UnityEngine;

public partial class Ball : MonoBehaviour {
    #region Ball move

    // 슛일때	                                  
    public void Move_Shoot() {
        FormulaValue fm = GameManager.Instance.fm;
        // The position from the previous frame is kept so the wall and post checks can test the
        // segment travelled this frame and take a height halfway between the two frames.
        Vector3 oldPos = gameObject.transform.localPosition;
        //지속적으로 이동
        gameObject.transform.localPosition = GetCurrentShootPosition(MTime.time);

        //chk sparta skill
        if (shooter != null && shooter.bMyTeam  && GameManager.Instance.specialModeGame ) { //shooter가 우리팀이고 sparta라면 보호막이 있는 경우 체크하여 보호막을 깬다.
            // Only a ball in straight or lobbed shot flight can break the shield, and the shield
            // checked is always that of enemy[0].
            if (eState == BallState.SHOOT || eState == BallState.LOBBING_SHOOT) {
                Player target = enemy[0];
                SpartaPlayer targetSp = target.GetSpecialPlayer<SpartaPlayer>();
                float shieldRadius = 0.0f;
                // IsShieldSkill fills shieldRadius through ref, so the radius is only meaningful
                // when the target is a SpartaPlayer with the skill active.
                if (targetSp != null && targetSp.IsShieldSkill(ref shieldRadius)) {
                    Vector3 dir = transform.localPosition - target.transform.localPosition;
                    // Height is dropped so the shield acts as a circle on the ground plane,
                    // whatever height the ball is at.
                    dir.y = 0.0f;
                    // Squared lengths avoid a square root; with radius 3 a ball 2.5 away gives
                    // 6.25 < 9 and breaks the shield.
                    if (dir.sqrMagnitude < shieldRadius * shieldRadius) { //보호막 위치를 넘어온 경우 보호막을 깬다.
                        // The ball is pushed back out along the line from the target to the ball,
                        // so it stops on the shield's edge instead of inside it.
                        gameObject.transform.localPosition = target.transform.localPosition + (dir.normalized * shieldRadius);

                        targetSp.DestructShield(gameObject.transform.localPosition);
                        // The rebound travels a random 10 to 15 meters, scaled to field units by
                        // oneMeter.v.
                        var shootRange = UnityEngine.Random.Range(10.0f, 15.0f) * oneMeter.v;
                        // From the check above eState is SHOOT or LOBBING_SHOOT here, so a
                        // straight shot becomes a loose ball and a lobbed shot becomes a pass from
                        // the target.
                        if (eState == BallState.SHOOT || eState == BallState.SHOOT_OUT) {
                            // The loose-ball type is 1 or 2 depending on the target's attack
                            // direction, and its speed is 40% of the shot speed.
                            target.LooseBall((target.bAttackDirectionIsLeft ? 1 : 2), //Player.LOOSE_LEFT : Player.LOOSE_RIGHT same codes.
                                shootRange, shootBallSpeed * 0.4f, Vector3.zero, target, 0.0f, false);
                            // Move_LooseBall clears this flag when the loose ball reaches destXZ,
                            // when its time runs out, or when a falling ball starts its bounce.
                            cantOwnLooseBall = true;
                        } else {
                            Vector3 direction = Vector3.zero;
                            // The pass heads toward the field's centre line (+x from the negative
                            // half, -x from the positive half), turned by a random angle of up to
                            // 30 degrees either way around the vertical axis.
                            if (gameObject.transform.localPosition.x<0f) {
                                direction = Quaternion.Euler( 0f, Random.Range( -30f, 30f ), 0f ) * new Vector3( 1f, 0f, 0f );
                            } else {
                                direction = Quaternion.Euler( 0f, Random.Range( -30f, 30f ), 0f ) * new Vector3( -1f, 0f, 0f );
                            }
                            // Ownership must be given before Attack_Pass so the pass is made by
                            // the target, with mode 1 as on the other non-moving paths.
                            SetOwner(target, 1); //일단 주인을 셋팅한다.
                            target.Attack_Pass(null, true, false, true, true, direction, false, true, gameObject.transform.localPosition+direction*shootRange);
                            target.SetAttack(true); //컨트롤러가 풀리면서 애니메이션이 멈추는걸 막기 위해..
                        }
                        EventManager.Instance.EndNormalCutinAnim(0.2f);
                        // Returning here skips the goal-post, net and height steps, so the
                        // position set above stays for this frame.
                        return;
                    }
                }
            }
        }

        // The flag is cleared on the first crossing, so a free-kick shot can bounce off the wall
        // only once.
        if (bounceFreekickShoot) {
            Vector3 intersectPoint = Vector3.zero;
            // The wall is a segment between two minimap positions, and the crossing is tested on x
            // and z only, against this frame's movement.
            if (IsIntersectLineToLine(oldPos, gameObject.transform.localPosition, GameManager.Instance.m_MiniMapPlay.freekickWallPos1, GameManager.Instance.m_MiniMapPlay.freekickWallPos2, ref intersectPoint)) {
                bounceFreekickShoot = false;
                // The helper always returns y = 0, so the height is rebuilt as the midpoint of
                // this frame's move; from 4 to 2 gives 3.
                intersectPoint.y = oldPos.y + (gameObject.transform.localPosition.y - oldPos.y) * 0.5f;
                gameObject.transform.localPosition = intersectPoint;

                // The rebound goes to the first player of the side that did not shoot.
                Player target = null;
                if (shooter.bMyTeam) {
                    target = enemy[0];
                } else {
                    target = player[0];
                }

                var shootRange = UnityEngine.Random.Range(10.0f, 15.0f) * oneMeter.v;

                // Unlike the shield case any shot state can reach here, so every state except
                // SHOOT and SHOOT_OUT, lobbed ones included, ends in a pass.
                if (eState == BallState.SHOOT || eState == BallState.SHOOT_OUT) {
                    target.LooseBall((target.bAttackDirectionIsLeft ? 1 : 2), //Player.LOOSE_LEFT : Player.LOOSE_RIGHT same codes.
                        shootRange, shootBallSpeed * 0.4f, Vector3.zero, target, 0.0f, false);
                    cantOwnLooseBall = true;
                } else {
                    Vector3 direction = Vector3.zero;
                    if (gameObject.transform.localPosition.x < 0f) {
                        direction = Quaternion.Euler( 0f, Random.Range( -30f, 30f ), 0f ) * new Vector3( 1f, 0f, 0f );
                    } else {
                        direction = Quaternion.Euler( 0f, Random.Range( -30f, 30f ), 0f ) * new Vector3( -1f, 0f, 0f );
                    }

                    SetOwner(target, 1); //일단 주인을 셋팅한다.

                    target.Attack_Pass(null, true, false, true, true, direction, false, true, gameObject.transform.localPosition + direction * shootRange);
                    target.SetAttack(true); //컨트롤러가 풀리면서 애니메이션이 멈추는걸 막기 위해..
                }
                EventManager.Instance.EndNormalCutinAnim(0.2f);
                return;
            }
        }

        //골대에 충돌한경우
        if (bounceGoalPostType != BounceGoalPostType.NONE) {
            // Both distances are squared and measured from the shot start, so the post is reached
            // on the first frame where travelled distance is at least the distance to the hit
            // point.
            float dis_1 = (gameObject.transform.localPosition - shootStartPos).sqrMagnitude;
            float dis_2 = (bounceGoalPostDestPos - shootStartPos).sqrMagnitude;           
            if (dis_1 >= dis_2) { //맞은 지점까지 이동했다.
                ShowGoalPostHitEffect(ConvertFieldPosition(bounceGoalPostDestPos));
                SoundManager.Instance.PlaySound(1175);
                // A scored shot only changes course on the four inside post types; cross types
                // fall straight through to the reset below.
                if (shootResult) {//슛이 성공했다면 안쪽으로 향하기때문에 골대를 넘어가게된다..
                    if (bounceGoalPostType == BounceGoalPostType.LEFT_TOP_INSIDE ||
                        bounceGoalPostType == BounceGoalPostType.LEFT_BOTTOM_INSIDE ||
                        bounceGoalPostType == BounceGoalPostType.RIGHT_TOP_INSIDE ||
                        bounceGoalPostType == BounceGoalPostType.RIGHT_BOTTOM_INSIDE) {

                        // The path is rebuilt along bounceGoalPostAfterDir, keeping the post at
                        // the same ground distance diffMag from the new start and the destination
                        // destDistance from it.
                        Vector3 diff2 = shootStartPos - bounceGoalPostDestPos; diff2.y = 0.0f;
                        float diffMag2 = diff2.magnitude;
                        shootStartPos = bounceGoalPostDestPos - (bounceGoalPostAfterDir * diffMag2);
                        destXZ = shootStartPos + (bounceGoalPostAfterDir * destDistance);

                        // The goal counts for our side when it attacks left and the post is at
                        // negative x, or attacks right and the post is at positive x.
                        if ((player[0].bAttackDirectionIsLeft && bounceGoalPostDestPos.x < 0.0f) ||
                            (!player[0].bAttackDirectionIsLeft && bounceGoalPostDestPos.x > 0.0f)) {
                            //우리팀 골
                            GoalIn(true, false);
                        } else {
                            GoalIn(false, false);
                        }
                    }
                    EventManager.Instance.EndNormalCutinAnim(0.2f);
                    // Clearing the type makes this hit run only once per shot.
                    bounceGoalPostType = BounceGoalPostType.NONE;
                } else {
                    // On a miss the ball is pinned to the hit point, with its height halfway
                    // through this frame's move, since the stored post position may not carry the
                    // current height.
                    bounceGoalPostDestPos.y = oldPos.y + (gameObject.transform.localPosition.y - oldPos.y) * 0.5f;
                    gameObject.transform.localPosition = bounceGoalPostDestPos;

                    Player target = null;
                    Player otherPlayer = null;
                    // Here target is the shooter's own team's first player and otherPlayer the
                    // opposing team's first player.
                    if (shooter.bMyTeam) {
                        target = player[0];
                        otherPlayer = enemy[0];
                    } else {
                        target = enemy[0];
                        otherPlayer = player[0];
                    }
                    //이미 우리팀이나 상대팀 골키퍼가 볼을 가지고있다면 이미 팀설정이 바뀌었기때문에..
                    //골대 맞고 슈팅음성..
                    if (shooter != null &&
                        UnityEngine.Random.Range(0, 100) < 80) {
                        // The integer Range gives 0 to 5, so exactly one of the six cases runs and
                        // default is never reached.
                        switch (UnityEngine.Random.Range(0, 6)) {
                            case 0:
                                shooter.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2348), false, 0.0f);
                                break;

                            case 1:
                                shooter.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2358), false, 0.0f);
                                break;

                            case 2:
                                shooter.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2368), false, 0.0f);
                                break;

                            case 3:
                                shooter.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2416), false, 0.0f);
                                break;

                            case 4:
                                shooter.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2413), false, 0.0f);
                                break;

                            case 5:
                                shooter.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2414), false, 0.0f);
                                break;

                            default:
                                break;
                        }
                    }

                    //골대 맞고 반대쪽 선수 골대 맞고 나간유도..
                    if (otherPlayer != null &&
                        UnityEngine.Random.Range(0, 100) < 80) {
                        // Same 80% roll for the opposing player; only case 0 uses effect type 1
                        // instead of 2.
                        switch (UnityEngine.Random.Range(0, 6)) {
                            case 0:
                                otherPlayer.PlayPotentialNameEffect(1, GameManager.Instance.GetLocalizationSystemTxt(2384), false, 0.0f);
                                break;

                            case 1:
                                otherPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2367), false, 0.0f);
                                break;

                            case 2:
                                otherPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2361), false, 0.0f);
                                break;

                            case 3:
                                otherPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2417), false, 0.0f);
                                break;

                            case 4:
                                otherPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2412), false, 0.0f);
                                break;

                            case 5:
                                otherPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2415), false, 0.0f);
                                break;

                            default:
                                break;
                        }
                    }

                    Vector3 diff = shootStartPos - bounceGoalPostDestPos; diff.y = 0.0f;
                    float diffMag = diff.magnitude;
                    // The rebound keeps a random 50 to 70% of the distance left after the post,
                    // and that ratio also scales the rebound speed.
                    float ableLooseBallDis = UnityEngine.Random.Range(0.5f, 0.7f);
                    // With destDistance 100, a post 40 away and a ratio of 0.6, the rebound is 36;
                    // a cross-outside hit makes it 68.4 and a cross-inside hit 54.
                    float lastLooseBallDis = (destDistance - diffMag) * ableLooseBallDis;
                    if (bounceGoalPostType == BounceGoalPostType.LEFT_CROSS_OUTSIDE ||
                        bounceGoalPostType == BounceGoalPostType.RIGHT_CROSS_OUTSIDE) { //골대맞고 아예 나간게 더 멀리가도록 하기 위해
                        lastLooseBallDis *= 1.9f;
                    } else if (bounceGoalPostType == BounceGoalPostType.LEFT_CROSS_INSIDE ||
                        bounceGoalPostType == BounceGoalPostType.RIGHT_CROSS_INSIDE) {
                        lastLooseBallDis *= 1.5f;
                    }

                    if (eState == BallState.SHOOT || eState == BallState.SHOOT_OUT) {
                        // Straight shots rebound as a type 3 loose ball along the post's outgoing
                        // direction; any other shot state becomes a pass to the same point.
                        target.LooseBall(3, lastLooseBallDis, shootBallSpeed * ableLooseBallDis, bounceGoalPostAfterDir, target, 0.0f, false);
                        cantOwnLooseBall = true;
                    } else {
                        SetOwner(target, 1); //일단 주인을 셋팅한다.

                        target.Attack_Pass(null, true, false, true, true, bounceGoalPostAfterDir, false, true, gameObject.transform.localPosition + bounceGoalPostAfterDir * lastLooseBallDis);
                        target.SetAttack(true); //컨트롤러가 풀리면서 애니메이션이 멈추는걸 막기 위해..
                    }
                    EventManager.Instance.EndNormalCutinAnim(0.2f);
                    //골대 안쪽은 일단 볼이 멈출때 골킥으로 변경하고, 골대 바깥쪽은 바로 골킥으로..
                    if (bounceGoalPostType == BounceGoalPostType.LEFT_CROSS_OUTSIDE ||
                        bounceGoalPostType == BounceGoalPostType.RIGHT_CROSS_OUTSIDE) {
                        waitOutBallTime = MTime.time;
                        bWaitGoalKick = true;
                        // The goal kick is given to the side opposite the last player to touch the
                        // ball.
                        EventManager.Instance.StartGoalKickEvent(!ballLastTouchPlayer.bMyTeam, this);
                    }
                    bounceGoalPostType = BounceGoalPostType.NONE;
                    return;
                }
            }
        }

        bool isGoalInArriveNet = false;

        // Once in the goal, x is capped 25 units beyond the goal line on the ball's side and z is
        // held inside the goal mouth, 5 in from one post and 1 from the other.
        if (eState == BallState.GOALIN) {
            float ablePostOutDis = 25f;
            if (gameObject.transform.localPosition.x >= 0) {
                gameObject.transform.localPosition = new Vector3(Mathf.Min(fieldHalfSizeX.v + ablePostOutDis, gameObject.transform.localPosition.x), gameObject.transform.localPosition.y, Mathf.Clamp(gameObject.transform.localPosition.z, -goalPostHalfSizeZ.v + 5, goalPostHalfSizeZ.v - 1));
                // With fieldHalfSizeX 500 the cap is 525, and reaching it marks the ball as having
                // hit the net.
                if (gameObject.transform.localPosition.x >= (fieldHalfSizeX.v + ablePostOutDis)) {
                    isGoalInArriveNet = true;
                }
            } else {
                gameObject.transform.localPosition = new Vector3(Mathf.Max(-fieldHalfSizeX.v - ablePostOutDis, gameObject.transform.localPosition.x), gameObject.transform.localPosition.y, Mathf.Clamp(gameObject.transform.localPosition.z, -goalPostHalfSizeZ.v + 5, goalPostHalfSizeZ.v - 1));
                if (gameObject.transform.localPosition.x <= -fieldHalfSizeX.v - ablePostOutDis) {
                    isGoalInArriveNet = true;
                }
            }

            // prevArriveNet latches so the net sound plays once per goal.
            if (!prevArriveNet && isGoalInArriveNet) {
                prevArriveNet = true;
                SoundManager.Instance.PlaySound(1101);
            }

            //골인시 골대 충돌(Lobbing_Shoot, 낮음 높이)
            if (isGoalInArriveNet && goalinBallHeight <= 0.0f && bounceStartTime < 0.0f &&
                eState == BallState.GOALIN && old_eState == BallState.LOBBING_SHOOT) {
                StartBounce(30.0f, 2.0f, true);
            }

            //골네트 맞고 결정페이크..
            if (!isGoalInArriveNet && goalInType == 3 && destXZ == gameObject.transform.localPosition) {
                SetLooseBallPassMiss(true);
                goalInType = 4;
                old_eState = BallState.SHOOT;
                cantOwnLooseBall = false;
                shootStartPos = looseBallStartPos;

                shootingTime = looseBallTime;
                shootBallSpeed = looseMoveSpeed;
                shootStartTime = looseBallStartTime;
            }
        }

        //공의 높이 Update
        robbing_Height = 0.0f;
        // Height is worked out only for lobbed shots and for goals that did not come from a
        // straight shot; in any other state y is left as the path put it.
        if (eState == BallState.LOBBING_SHOOT ||
            eState == BallState.LOBBING_SHOOT_OUT ||
            (eState == BallState.GOALIN && old_eState != BallState.SHOOT)) {
            float ballHeight = 0.0f;

            //도착까지 남은 거리 체크
            Vector3 tempDis = gameObject.transform.localPosition - destXZ;
            tempDis.y = 0.0f;
            float currentDis = tempDis.magnitude;

            // At the net the remaining distance is forced to zero, so time equals destDistance.
            if (isGoalInArriveNet) {
                currentDis = 0;
            }

            //헤딩공은 1차포물선 2차 직선으로 변경
            if (shootByHeading) {
                // A headed ball falls at dropBallSpeedByHeading per second and stops at zero,
                // where a single bounce starts while bounceStartTime is still negative.
                startRobbingHeightByHeading = Mathf.Max(0.0f, startRobbingHeightByHeading - dropBallSpeedByHeading * MTime.deltaTime);
                ballHeight = startRobbingHeightByHeading;
                if (ballHeight <= 0.0f && bounceStartTime < 0.0f) {
                    StartBounce(60, 2.0f);
                }
            }
            //골인 볼
            else if (eState == BallState.GOALIN && goalInType > 0) {
                if (goalInType == 1 || goalInType == 2 || goalInType == 3) {
                    float time = destDistance - currentDis;
                    // The height is t(D − t)/D with t the distance travelled and D destDistance:
                    // zero at both ends, peak D/4 halfway, so D 100 and t 50 give 25.
                    ballHeight = (-Mathf.Pow(time, 2) + destDistance * time) / destDistance;
                }
                //네트맞고멈출때 4
                else if (goalInType == 4) {

                }
            } else {
                float time = destDistance - currentDis;
                if (eState == BallState.LOBBING_SHOOT || (eState == BallState.GOALIN && old_eState == BallState.LOBBING_SHOOT)) {
                    // Scaling by 0.2 keeps a lob on the rising part of the curve; at the
                    // destination t is 0.2D and the height is 0.16D, 16 for D 100.
                    time *= 0.2f;
                }
                //포물선의 1/2 공식 = (-X^2 + XA) / A     X:현재/도착 , A:도착   
                ballHeight = (-Mathf.Pow(time, 2) + destDistance * time) / destDistance;
                if (eState == BallState.LOBBING_SHOOT || (eState == BallState.GOALIN && old_eState != BallState.SHOOT)) {
                    // Lobbed and non-straight goal heights are kept between 0 and 50.
                    ballHeight = Mathf.Clamp(ballHeight, 0f, 50f);
                }
            }

            //골대를 X축 방향으로 맞고 튕기는 경우 일단 넣고 골키퍼가 못막게(먹어놓고 빠르게 강탈..)
            if (bounceGoalPostType == BounceGoalPostType.LEFT_CROSS_INSIDE ||
                bounceGoalPostType == BounceGoalPostType.LEFT_CROSS_OUTSIDE ||
                bounceGoalPostType == BounceGoalPostType.RIGHT_CROSS_INSIDE ||
                bounceGoalPostType == BounceGoalPostType.RIGHT_CROSS_OUTSIDE) {

                // A ball that hit the post across the goal line is lifted six times higher, capped
                // at 60.
                ballHeight *= 6.0f;
                ballHeight = Mathf.Clamp(ballHeight, 0f, 60f);
            } else if (curveTypeShoot && eState == BallState.LOBBING_SHOOT) {
                ballHeight *= 1.3f;
            }


            // 높이 세팅을 호출하는 도중에 강탈유무를 변경함.
            robbing_Height = ballHeight;

            // At the net the kept height falls by 300 per second; the ball's y is set to zero
            // while robbing_Height carries the falling value.
            if (isGoalInArriveNet) {
                goalinBallHeight = Mathf.Max(0, goalinBallHeight - MTime.deltaTime * 300.0f);
                robbing_Height = goalinBallHeight;
                ballHeight = 0.0f;
            } else {
            // Away from the net the current height is remembered, so the fall at the net starts
            // from the last flight height.
            goalinBallHeight = robbing_Height;
            }
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, ballHeight, gameObject.transform.localPosition.z);
        }
    }

    // LooseBall 일때
    public void Move_LooseBall() {
        // Once the ball sits exactly on destXZ it no longer moves, and only the ownership flag is
        // cleared.
        if (destXZ != gameObject.transform.localPosition) {
            //세팅값 정해진 좌표로
            if (MTime.time - looseBallStartTime >= looseBallTime) {
                gameObject.transform.localPosition = destXZ;
                cantOwnLooseBall = false;
            } else {
                //세팅값 정해지지 않은 좌표로 이동
                float ratio = Mathf.Max((MTime.time - looseBallStartTime) / looseBallTime, 0f);

                Vector3 dest = Vector3.zero;
                // Ease-out sine makes the ball slow down near the end: at half the time, sin(π/4)
                // ≈ 0.71, so 71% of the distance is covered.
                float easeOutSinRatio = Mathf.Sin(ratio * Mathf.PI / 2);
                dest.x = (destXZ.x - looseBallStartPos.x) * easeOutSinRatio + looseBallStartPos.x;
                dest.y = (destXZ.y - looseBallStartPos.y) * easeOutSinRatio + looseBallStartPos.y;
                dest.z = (destXZ.z - looseBallStartPos.z) * easeOutSinRatio + looseBallStartPos.z;
                gameObject.transform.localPosition = dest;
                bool coolTimeEnd = false;
                // The cooldown counts as over only while ownership is blocked and the ball came
                // from a lobbed pass or a loose ball.
                if (cantOwnLooseBall) {
                    if (old_eState == BallState.LOBBING_PASS || old_eState == BallState.LOOSE) {
                        coolTimeEnd = true;
                    }
                }
                //로빙슛이나 공중에 떠있는 상태에서 루즈볼이나 로빙패스 시도시 아래로 떨어진다.
                if (robbing_Height > 0.0f) {
                    if (old_eState == BallState.LOBBING_SHOOT || coolTimeEnd) {
                        // The lifted height falls by 300 per second; reaching zero with time left
                        // starts a bounce sized by the remaining time, capped at one second.
                        robbing_Height = Mathf.Max(0, robbing_Height - MTime.deltaTime * 300.0f);
                        if (robbing_Height <= 0.0f) {
                            float remainTime = looseBallTime - (MTime.time - looseBallStartTime);
                            if (remainTime > 0.0f) {
                                remainTime = Mathf.Min(1.0f, remainTime);
                                // With 0.4 s left the bounce is 12 high and lasts 0.4 s.
                                StartBounce(30.0f * remainTime, remainTime);
                                cantOwnLooseBall = false;
                            }
                        }
                    }
                }
            }
        } else {
            cantOwnLooseBall = false;  // 패스할수있게..
        }
    }
    #endregion

    // 공이 목적지에 도달했을때 실행
    public void SetReceiveLobbingPassSuccess(Player ballReceiver, float offsetX) {
        // The state is read before ownership changes, and decides whether the trap below can run.
        bool isLobbingPass = (eState == BallState.LOBBING_PASS);
        Player bllRcr = ballReceiver;
        // SetOwner is passed ballReceiver. The ownership mode is 0 for
        // moving passes and 1 otherwise.
        bool isSetOwnerChk = SetOwner(ballReceiver, movingPass ? 0 : 1);

        // The trap runs only when SetOwner returns false on a lobbed pass.
        if (isSetOwnerChk == false && isLobbingPass) {
            bllRcr.SetUnbeatableTime(0.5f);

            // Goalkeepers never trap; others trap only once passTrappingTime is set and has been
            // reached.
            if (bllRcr.myPositionType != Player.PositionType.GOALKEEPER && passTrappingTime >= 0 && passTrappingTime <= MTime.time) {   // GK가 아닐때
                ClearTrail();
				// Roll speed is distance over 0.49 s, so with offsetX 1 and oneMeter 10 the ball
				// rolls 10 units at about 20.4 per second, ahead of the receiver's facing.
				float bounceTime = 0.49f;
                bllRcr.LooseBall(3, offsetX * oneMeter.v, (offsetX * oneMeter.v) / bounceTime, (bllRcr.lastDirection.x > 0 ? Vector3.right : Vector3.left), bllRcr, 0.0f, true);
				// The bounce starts from half the ball's current height and lasts the same 0.49 s
				// as the roll and the trapping action.
				StartBounce (base.gameObject.transform.localPosition.y * 0.5f, bounceTime, false);
                // Ownership is set again after LooseBall so the receiver keeps the ball while
                // trapping.
                SetOwner(bllRcr, 1);
                bllRcr.SetActionInfo(bounceTime, 0.0f, 0.0f, true, Player.ACT_FSM.BALL_TRAPPING, Vector3.zero, bllRcr.gameObject.transform.localPosition, false);
                bllRcr.SetUnbeatableTime(bounceTime);
                SoundManager.Instance.PlaySound(1117);
            }
        }

        //움직이는 패스일경우 볼을 움직이는 shoot으로 바로 변경한다.        
        if ( movingPass ) {
            MovingShoot();
        }
    }

    private void MovingShoot() {
        // Only the current owner can shoot, and only from the half it attacks: x ≤ 0 when
        // attacking left, x ≥ 0 when attacking right.
        if (owner == null)
            return;
        Player tempPlayer = owner;
        FormulaValue fm = GameManager.Instance.fm;

        if (tempPlayer.bAttackDirectionIsLeft) {
            if (tempPlayer.transform.localPosition.x > 0)
                return;
        }

        if (!tempPlayer.bAttackDirectionIsLeft) {
            if (tempPlayer.transform.localPosition.x < 0)
                return;
        }

        // destXZ is copied before Attack_Shoot, so the hit effect uses the position held before
        // the shot.
        Vector3 destXZ = this.destXZ;
        {
            float ablePowerShootRatio = 0;
            bool isCheckTackleDiving = false;
            // Types 2 and 3 use _105514 and turn on the tackle/diving check; every other type uses
            // _105513 without it.
            if (movingShootCheckTackleDivingType == 2 || movingShootCheckTackleDivingType == 3) {
                ablePowerShootRatio = fm._105514.v;
                isCheckTackleDiving = true;
            } else {
                ablePowerShootRatio = fm._105513.v;
                isCheckTackleDiving = false;
            }

            // Opponents, or our team when the user is not controlling, shoot only if
            // Attack_BallOwner_AI agrees.
            if (!tempPlayer.bMyTeam || !ZoomCameraController.IsUserControllMode()) {
                if (tempPlayer.Attack_BallOwner_AI(ablePowerShootRatio, isCheckTackleDiving)) {
                    tempPlayer.Attack_Shoot(Vector3.zero, false, false, ablePowerShootRatio, isCheckTackleDiving);
                    if (IsShootingBall()) {//슛일때만 날라감..
                        ShowGoalPostHitEffect(ConvertFieldPosition(destXZ));
                    }
                }
            } else if (tempPlayer.bMyTeam && movingShootByControl && ZoomCameraController.IsUserControllMode()) {
                tempPlayer.Attack_Shoot(Vector3.zero, false, false, ablePowerShootRatio, isCheckTackleDiving);
                if (IsShootingBall()) {//슛일때만 날라감..
                    ShowGoalPostHitEffect(ConvertFieldPosition(destXZ));
                }
            }
        }
    }

    //패스움직임 실패
    public void SetReceiveLobbingPassFail(Player failPlayer, Vector3 rollDir) {
        if (failPlayer == null)
            return;

        // The failed player rolls for 0.8 s toward a point 5 meters along rollDir.
        failPlayer.SetActionInfo(0.8f, 0.0f, 0.0f, true, Player.ACT_FSM.ROLL, Vector3.zero, failPlayer.gameObject.transform.localPosition + rollDir * 5f * oneMeter.v, false);
    }
    //로빙패스 컷팅Check
    public bool CheckCutLobbingPass() {
        // With no receiver nobody can cut the pass.
        if (receiver == null)
            return false;

        // Possible cutters are the eleven players on the team opposite the receiver.
        Player[] ballCuter = new Player[11];
        if (receiver.bMyTeam)
            ballCuter = enemy;
        else ballCuter = player;


        for (int cuter = 0; cuter < 11; ++cuter) {
            if (ballCuter[cuter].myPositionType == Player.PositionType.GOALKEEPER)
                continue;

            if (ballCuter[cuter].CanMove() == false)
                continue;

            Vector3 dis = gameObject.transform.localPosition - ballCuter[cuter].gameObject.transform.localPosition;
            dis.y = 0;
            // A cutter must be in the TRY_CUT_LOBBINGPASS state and within ballRadius +
            // playerRadius of the ball on the ground plane.
            if (ballCuter[cuter].actFSM == Player.ACT_FSM.TRY_CUT_LOBBINGPASS && dis.magnitude <= (ballRadius + playerRadius)) {//로빙패스의 빵졸들이 있나 체크
                //Check potential and pas_cut, prepare cutIn
                PotentialManager.POTENTIAL_TYPE conPotentialType = PotentialManager.Instance.UsePotential(ballCuter[cuter], receiver, PotentialManager.POTENTIAL_TYPE.CUT_PASS);
                ballCuter[cuter].UpdateStamina_forOnce(EventManager.Type2.LOBBINGPASS_BLOCK_ATTEMP);

                // The cutter is player1, so a tie in the compete roll goes to the receiver.
                if (GetCompetePlayers(ballCuter[cuter], receiver)) {
                    ballCuter[cuter].recordDefenseCount[ballCuter[cuter].GetRecordIndex()]++;
                    EventManager.Instance.Event(ballCuter[cuter], receiver, EventManager.EventType.MY_COPETE_SUCCESS);
                    if (conPotentialType != default(PotentialManager.POTENTIAL_TYPE)) {
                        PotentialManager.Instance.ShowCutin(ballCuter[cuter], receiver, conPotentialType);
                    }

                    if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && ballCuter[cuter].bMyTeam)
                        PotentialGaugeData.Instance.AddCutOffCount();

                    //패스실패
                    if (receiver.transform.localPosition.x > ballCuter[cuter].transform.localPosition.x) {//패스실패
                        SetReceiveLobbingPassFail(receiver, Vector3.right);
                    } else {
                        SetReceiveLobbingPassFail(receiver, Vector3.left);
                    }

                    //패스받을 사람이 정해졌다.
                    SetReceiveLobbingPassSuccess(ballCuter[cuter], 1f);

                    return true;
                } else {//빵졸들이 실패했다, 쌍방 후진..
                    // A failed cutter and the receiver both roll back, and the loop goes on to the
                    // next cutter.
                    ballCuter[cuter].Defense_FailCutPass();

                    if (ballCuter[cuter].transform.localPosition.x > receiver.transform.localPosition.x) {
                        SetReceiveLobbingPassFail(ballCuter[cuter], Vector3.right);
                    } else {
                        SetReceiveLobbingPassFail(ballCuter[cuter], Vector3.left);
                    }
                }
            }
        }

        return false;
    }
    #region 골인, 라인아웃, 스루, 샷

    public void NoGoal(bool myTeamGoalin) { }

    public bool IsValidShoot(Vector3 shootDir, Vector3 goalPost) {
        if (owner == null)
            return false;
        // check shot Vaild
        Vector3 temp1 = new Vector3(goalPost.x, goalPost.y, goalPost.z - goalPostHalfSizeZ.v);
        Vector3 temp2 = new Vector3(goalPost.x, goalPost.y, goalPost.z + goalPostHalfSizeZ.v);

        // The shot is a 1000-unit segment from the owner along shootDir, tested on x and z only,
        // so shootDir is expected to be roughly unit length.
        if (IsIntersectLineToLine(owner.transform.localPosition, owner.transform.localPosition + shootDir * 1000f, temp1, temp2)) {
            return true;
        }

        return false;
    }

    public void SetState(BallState state) {
        // Each call moves the current state into old_eState, so two calls in one frame lose the
        // earlier state.
        old_eState = eState;
        eState = state;
    }

    // Z 체크, 공이 터치라인 밖으로 벗어났는지..
    public bool IsTouchLineOut() {
        // The check is strict, so a ball exactly on the touch line is still in.
        if (Mathf.Abs(gameObject.transform.localPosition.z) > ball.fieldHalfSizeZ.v) {
            return true;
        }
        return false;
    }


    // X 체크, 공이 골라인 밖으로 벗어났는지
    public bool IsGoalLineOut() {
        // Also strict: a ball exactly on the goal line is still in.
        if (Mathf.Abs(gameObject.transform.localPosition.x) > ball.fieldHalfSizeX.v) {
            return true;
        }
        return false;
    }

    public bool IsInGoalPost() {
        // Only z is tested, so the answer means "between the posts" along the field's width and
        // does not depend on x.
        if (Mathf.Abs(gameObject.transform.localPosition.z) < goalPostHalfSizeZ.v) {
            return true;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// 두선분이 교차하는지 판별한다.
    /// </summary>
    /// <param name="aPos1">선분 a점1</param>
    /// <param name="aPos2">선분 a점2</param>
    /// <param name="bPos1">선분 b점1</param>
    /// <param name="bPos2">선분 b점2</param>
    /// <returns>true : 교차, false : 교차안함</returns>
    public static bool IsIntersectLineToLine(Vector3 aPos1, Vector3 aPos2, Vector3 bPos1, Vector3 bPos2) {
        // Shared endpoints count as crossing only when the vectors are exactly equal, y included.
        if (aPos1 == bPos1 || aPos1 == bPos2) {     // 점1 인터섹션.
            return true;
        }

        if (aPos2 == bPos1 || aPos2 == bPos2) {				// 점2 인터섹션.
            return true;
        }

        float TriangleArea;
        // Only x and z are used; this is the 2D cross product of the two directions, zero when
        // they are parallel or a segment has no length.
        TriangleArea = (bPos2.z - bPos1.z) * (aPos2.x - aPos1.x)
           - (bPos2.x - bPos1.x) * (aPos2.z - aPos1.z);

        if (TriangleArea == 0) {
            return false; // 평형 할때.
        }

        float ta, tb;
        // ta and tb become the crossing's fractions along a and b once divided by the area.
        ta = (bPos2.x - bPos1.x) * (aPos1.z - bPos1.z) - (bPos2.z - bPos1.z) * (aPos1.x - bPos1.x);
        tb = (aPos2.x - aPos1.x) * (aPos1.z - bPos1.z) - (aPos2.z - aPos1.z) * (aPos1.x - bPos1.x);

        float _ta, _tb;
        _ta = ta / TriangleArea;	// 면적의 역.
        _tb = tb / TriangleArea;

        // For a from (0,0) to (2,0) and b from (1,−1) to (1,1) in x/z, the area is 4, ta and tb
        // are 2, both fractions are 0.5, and the segments cross.
        if (_ta < 0 || _ta > 1 || _tb < 0 || _tb > 1) {
            return false; // 교차하지 않는다.
        }

        if (ta == 0 && tb == 0) {
            return false;  // 둘은 평행.
        }


        return true; // 교차하고 있다.
    }

    /// <summary>
    /// 두선분이 교차하는지 판별한다.
    /// </summary>
    /// <param name="aPos1">선분 a점1</param>
    /// <param name="aPos2">선분 a점2</param>
    /// <param name="bPos1">선분 b점1</param>
    /// <param name="bPos2">선분 b점2</param>
    /// <returns>true : 교차, false : 교차안함</returns>
    public static bool IsIntersectLineToLine(Vector3 aPos1, Vector3 aPos2, Vector3 bPos1, Vector3 bPos2, ref Vector3 intersectPoint) {
        // Same test as the overload above, also returning where the segments cross.
        if (aPos1 == bPos1 || aPos1 == bPos2) {     // 점1 인터섹션.
            intersectPoint = aPos1;
            return true;
        }

        if (aPos2 == bPos1 || aPos2 == bPos2) {                // 점2 인터섹션.
            intersectPoint = aPos2;
            return true;
        }

        float TriangleArea;
        TriangleArea = (bPos2.z - bPos1.z) * (aPos2.x - aPos1.x)
           - (bPos2.x - bPos1.x) * (aPos2.z - aPos1.z);

        if (TriangleArea == 0) {
            return false; // 평형 할때.
        }

        float ta, tb;
        ta = (bPos2.x - bPos1.x) * (aPos1.z - bPos1.z) - (bPos2.z - bPos1.z) * (aPos1.x - bPos1.x);
        tb = (aPos2.x - aPos1.x) * (aPos1.z - bPos1.z) - (aPos2.z - aPos1.z) * (aPos1.x - bPos1.x);

        float _ta, _tb;
        _ta = ta / TriangleArea;	// 면적의 역.
        _tb = tb / TriangleArea;

        if (_ta < 0 || _ta > 1 || _tb < 0 || _tb > 1) {
            return false; // 교차하지 않는다.
        }

        if (ta == 0 && tb == 0) {
            return false;  // 둘은 평행.
        }

        // The point is placed along a by _ta; in the example above it is (1, 0, 0).
        intersectPoint.x = aPos1.x + _ta * (aPos2.x - aPos1.x);
        // y is always zero, so callers that need a height set it themselves.
        intersectPoint.y = 0.0f;
        intersectPoint.z = aPos1.z + _ta * (aPos2.z - aPos1.z);

        return true; // 교차하고 있다.
    }


    // 죽음의 로빙패스
    //  1. 로빙패스의 목적지의 제일 가까운 사람을 찾음
    //  2. 찾은 사람의 방향을 일직선 패스 방향으로 바꿈
    //  3. 찾은 사람을 패스 목적지으로 이동
    public void MakeChaser() { //로빙패스용
        Player[] makeChaser;

        // Our team chases only when the last toucher is ours and attacking; in every other case
        // the enemy team chases.
        if (ballLastTouchPlayer.bMyTeam && ballLastTouchPlayer.bAttacking)
            makeChaser = player;
        else
            makeChaser = enemy;

        // 1. 로빙패스의 목적지의 제일 가까운 사람을 찾음

        float shortDis = 1000000000000.0f;
        Player nearestPlayer = null;
        // The nearest non-goalkeeper is picked by squared ground distance to the pass destination.
        for (int i = 0; i < 11; ++i) {
            if (makeChaser[i].myPositionType == Player.PositionType.GOALKEEPER)
                continue;

            Vector3 dis = destXZ - makeChaser[i].gameObject.transform.localPosition;
            dis = new Vector3(dis.x, 0, dis.z);
            float curDis = dis.sqrMagnitude;
            if (curDis < shortDis) {
                shortDis = curDis;
                nearestPlayer = makeChaser[i];
            }
        }

        // 2. 찾은 사람의 방향을 일직선 패스 방향으로 바꿈
        // 3. 찾은 사람을 패스 목적지으로 이동
        nearestPlayer.Set_DestXZ(ball.destXZ);
        // The chaser heads to ball.destXZ and switches to the RECEIVER action.
        nearestPlayer.SetAct(Player.ACT_FSM.RECEIVER);
        distanceOneThird = 0;
    }

    public void MakeChaserTwo() { //일직선 패스용(일직선 패스는 볼주인을 센터백 또는 풀백을 체크하고 가장 거리가 짧은 사람을 가져오기때문에 2명을 선정하도록 함)
        //공격 수비 일단 각각 1명씩만  , 골키퍼 제외
        float shortDis = 99999;
        Player shortPlayer = null;

        // 1. 로빙패스의 목적지의 제일 가까운 사람을 찾음
        for (int i = 0; i < 11; ++i) {
            if (player[i].myPositionType == Player.PositionType.GOALKEEPER)
                continue;

            // 루즈볼 까지의 거리 계산
            Vector3 dis = destXZ - player[i].gameObject.transform.localPosition;
            dis = new Vector3(dis.x, 0, dis.z);
            float curDis = dis.sqrMagnitude;
            if (curDis < shortDis) {
                shortDis = curDis;
                shortPlayer = player[i];
            }
        }

        // 2. 찾은 사람의 방향을 일직선 패스 방향으로 바꿈
        // 3. 찾은 사람을 패스 목적지으로 이동
        shortPlayer.Set_DestXZ(ball.destXZ);
        shortPlayer.Defense_ChaseBall();

        // 1. 로빙패스의 목적지의 제일 가까운 사람을 찾음
        shortDis = 99999;
        shortPlayer = null;

        for (int i = 0; i < 11; ++i) {
            if (enemy[i].myPositionType == Player.PositionType.GOALKEEPER)
                continue;

            Vector3 dis = destXZ - enemy[i].gameObject.transform.localPosition;
            dis = new Vector3(dis.x, 0, dis.z);
            float curDis = dis.sqrMagnitude;
            if (curDis < shortDis) {
                shortDis = curDis;
                shortPlayer = enemy[i];
            }
        }

        // 2. 찾은 사람의 방향을 일직선 패스 방향으로 바꿈
        // 3. 찾은 사람을 패스 목적지으로 이동
        shortPlayer.Set_DestXZ(ball.destXZ);
        shortPlayer.Defense_ChaseBall();

        // distanceOneThird is reset to zero, as in MakeChaser.
        distanceOneThird = 0.0f;
    }

    public Player GetChaser() {
        Player[] re;
        // This mapping is the reverse of MakeChaser's: enemies are searched when our attacking
        // team touched last.
        if (ballLastTouchPlayer.bMyTeam && ballLastTouchPlayer.bAttacking)
            re = enemy;
        else re = player;

        for (int i = 0; i < 11; ++i) {
            // The first player in array order that is trying to cut and can move is returned; null
            // if none.
            if (re[i].actFSM == Player.ACT_FSM.TRY_CUT_LOBBINGPASS && re[i].CanMove()) {
                return re[i];
            }
        }
        return null;
    }
    #region "수학적)반사벡터 구하기
    /// <summary>
    /// 반사벡터 구하기
    /// </summary>
    /// <param name="nVector">법선벡터</param>
    /// <param name="inVector">입사벡터</param>
    /// <param name="refVector">반사벡터</param>
    public static void getReflectVector(Vector3 nVector, Vector3 inVector, ref Vector3 refVector) {
        //R(반사벡터) = I(입사벡터) + 2 * N(법선벡터) * (-1 * (I · N（내적）)
        refVector = inVector + 2 * nVector * (-1 * Vector3.Dot(inVector, nVector));
        //반사벡터는 단위벡터 이여야함
        //크기를 1로 만들어 준다.
        refVector.Normalize();
    }
    #endregion

    #region "패스 볼 분실시 경합 체크와 경쟁력 비교 판단..레퍼런스: 2014GDC_WinningEleven_Online_Design_Enhancement.pdf 의 Page.37" 여기서 근력과 마치는 관련이 없음에 주의하자..

    public bool GetCompetePlayers(Player player1, Player player2) 
    {
        if (player1 == null || player2 == null)
		    return false;

        FormulaValue fm = GameManager.Instance.fm;
        // Each score is compete_ablility plus height and weight offsets from fm reference values,
        // each scaled by its own fm factor.
        float player1GetDistance = player1.playerInfo.compete_ablility + ((player1.playerInfo.tableOriginCardInfo.height - fm._102501.v) * fm._102502.v) + ((player1.playerInfo.tableOriginCardInfo.weight - fm._102511.v) * fm._102512.v);
        float player2GetDistance = player2.playerInfo.compete_ablility + ((player2.playerInfo.tableOriginCardInfo.height - fm._102501.v) * fm._102502.v) + ((player2.playerInfo.tableOriginCardInfo.weight - fm._102511.v) * fm._102512.v);
        // Each side draws uniformly from 1 to its score and player1 wins only with the larger
        // draw; with 80 against 40, player1 wins about 75% of the time.
        bool cutin = (Random.Range(1f, player1GetDistance) > Random.Range(1f, player2GetDistance));

        //레코드 처리, 1은 어택볼컨트롤러(공탈취 실패시 공격가점)
        player1.recordCompeteTryCount[player1.GetRecordIndex()]++;
        player2.recordCompeteTryCount[player2.GetRecordIndex()]++;
        if (cutin) {//player1 공격 컨트롤러    한명만 나오면 공격 가점(나머지는 방어 평점..)
            player1.recordCompeteSuccessCount[player1.GetRecordIndex()]++;
        } else {
            player2.recordCompeteSuccessCount[player2.GetRecordIndex()]++;
        }
        return cutin;
    }

    #endregion
}
