/*
 * Drives the ball's 2D minimap picture and its possession rules inside the partial Ball
 * MonoBehaviour. The updaters (UpdateBounce, UpdateSkill, UpdateFastMoveToOwner and
 * UpdateMiniBallInfo) read shared fields such as eState, owner, bounceY, robbing_Height and the
 * skill timers. UpdateMiniBallInfo turns the 3D field position plus those fields into a minimap
 * position, depth, scale and shadow. StartBounce, StartSkill and LooseBall only seed timers and
 * targets that the updaters then consume, and a negative bounceStartTime or skillStartTime marks
 * that animation as idle. SetOwner and LooseBall move possession and clear receivers and assist
 * data, and SetOwner also rules on offside.
 */
using UnityEngine;
using System.Collections;

public partial class Ball : MonoBehaviour
{
    /// <summary>
    /// Looks up the minimap ball, sprite and shadow objects by scene name, so those objects must
    /// exist and be active when this runs. The sprite's starting id is kept in ballBaseSpriteId.
    /// </summary>
    public void InitMiniBallInfo(GameObject mini2DBallParentObject)
    {
        miniBallObj = GameObject.Find("Ball_Parent");
        miniBallSpriteObj = GameObject.Find("Ball_Child");
        miniBallShadowObj = GameObject.Find("Ball_shadow");

        InitPotentialNameEffect();

        ballSprite = miniBallSpriteObj.GetComponent<tk2dSprite>();
        ballBaseSpriteId = ballSprite.spriteId;
    }

    /// <summary>
    /// Seeds a bounce that UpdateBounce plays out from bounceStartTime. bounceH is the first peak
    /// in the units of bounceY, and bounceT is the duration actually played. With skipFirstDrop the
    /// curve starts at the first ground contact and goes straight into the rebounds; otherwise it
    /// starts at full height and falls first. robbing_Height is zeroed, which resets the height
    /// that GetFieldRateByPos reports.
    /// </summary>
    public void StartBounce(float bounceH, float bounceT, bool skipFirstDrop = true)
    {
        bounceStartTime = MTime.time;
        bounceY = 0;
        bounceHeight = bounceH;
        bounceTime = bounceT;
        bounceSkipFirstDrop = skipFirstDrop;
        bounceState = 0;
        robbing_Height = 0f;
        // Evaluates the curve once immediately, so bounceY is valid before the next update.
        UpdateBounce();
    }

    /// <summary>
    /// A negative bounceStartTime is the idle marker set when a bounce ends or is cancelled.
    /// </summary>
    public bool IsBounce()
    {
        return bounceStartTime >= 0;
    }

    /// <summary>
    /// Computes bounceY from elapsed time with the bounce-out easing curve (constants 2.75 and
    /// 7.5625). The curve is a fall from bounceHeight to 0, then rebounds peaking at 25%, 6.25% and
    /// 1.5625% of it. It also clears cantOwnBounceBall whenever the bounce is idle or finishes,
    /// which lets SetOwner accept a new owner for a loose ball again.
    /// </summary>
    private void UpdateBounce()
    {
        if (bounceStartTime < 0)
        {
            bounceY = 0;
            cantOwnBounceBall = false;
            return;
        }
        var bounceHeightBase = bounceHeight;
        var bounceHeightTarget = 0f;
        var n1 = 2.75f;
        bool ballHeaderChecker = false;

        // ballHeight에 너무 크게 보여 공만 따로 체크
        if (shootByHeading == true)
        {
            if (eState == BallState.LOBBING_SHOOT || eState == BallState.LOBBING_SHOOT_OUT)
            {
                ballHeaderChecker = true;
            }
        }

        // [G-STAR-1119] 발과 손 사이에 튀는 볼이 아니라면 무조건 보이지 않도록...
        bool handBallChecker = false;
        if (owner != null && owner.actFSM == Player.ACT_FSM.BALL_TRAPPING)
        {
            handBallChecker = true;
        }

        // Only loose, passing, goal-in and rainbow-skill balls, heading lob shots and balls being
        // trapped keep bouncing. In any other state the bounce is cancelled at once, with bounceY
        // back at 0.
        if (ballHeaderChecker == false && handBallChecker == false && eState != BallState.SKILL_RAINBOW && eState != BallState.LOOSE && eState != BallState.PASSING && eState != BallState.GOALIN)
        {
            bounceStartTime = -1;
            bounceY = bounceHeightTarget;
            cantOwnBounceBall = false;
            return;
        }

        var firstDropCount = 1f;
        if (bounceSkipFirstDrop == false)
        {
            firstDropCount = 0;
        }

        // Stretches the curve so the played part lasts bounceTime. Example with skipFirstDrop and
        // bounceTime 1.75: b = 1.75 * 2.75 / 1.75 = 2.75 and offsetTime = 1, so t starts at 1/2.75
        // (the end of the first fall) and reaches 1 after 1.75 s. Without skipping, b equals
        // bounceTime and t starts at 0.
        var b = bounceTime * n1 / (n1 - firstDropCount);
        var offsetTime = b - bounceTime;

        var t = (MTime.time - bounceStartTime + offsetTime) / b;

        if (t >= 1)
        {
            bounceStartTime = -1;
            bounceY = bounceHeightTarget;
            cantOwnBounceBall = false;
            return;
        }

        int newBounceState = 0;

        // bounceHeightTarget becomes -bounceHeight, so each segment maps the eased value 0..1 onto
        // heights bounceHeight..0. For example, at t = 1/2.75 the first segment gives -H * 1 + H =
        // 0.
        bounceHeightTarget -= bounceHeightBase;

        if (t < 1 / n1)
        {
            bounceY = bounceHeightTarget * (7.5625f * t * t) + bounceHeightBase;
            newBounceState = 0;
        }
        else if (t < 2 / n1)
        {
            // Each later segment is a parabola centred on its own midpoint, where the eased value
            // is 0.75, 0.9375 or 0.984375, giving that rebound's peak.
            t -= 1.5f / n1;
            bounceY = bounceHeightTarget * (7.5625f * t * t + 0.75f) + bounceHeightBase;
            newBounceState = 1;
        }
        else if (t < 2.5f / n1)
        {
            t -= 2.25f / n1;
            bounceY = bounceHeightTarget * (7.5625f * t * t + 0.9375f) + bounceHeightBase;
            newBounceState = 2;
        }
        else
        {
            t -= 2.625f / n1;
            bounceY = bounceHeightTarget * (7.5625f * t * t + 0.984375f) + bounceHeightBase;
            newBounceState = 3;
        }

        // Entering a new segment means the ball has touched the ground, so one bounce sound plays,
        // chosen by the starting height: above 30, above 15, or lower.
        if (newBounceState != bounceState)
        {
            if (bounceHeight > 30)
            {
                SoundManager.Instance.PlaySound(1149, 0, 1f, false, 0, null);
            }
            else if (bounceHeight > 15)
            {
                SoundManager.Instance.PlaySound(1152, 0, 1f, false, 0, null);
            }
            else
            {
                SoundManager.Instance.PlaySound(1155, 0, 1f, false, 0, null);
            }

            bounceState = newBounceState;
        }
    }

    /// <summary>
    /// Begins a ball skill: records the start time and position, sets the state, and derives
    /// skillMoveDir and the eight-way index skillDir that UpdateSkill reads. A zero skillDirVec
    /// means the direction comes from _skillDir (the change case); otherwise the given vector is
    /// used as is (the heel-pass case).
    /// </summary>
    public void StartSkill(BallState skillType, Vector3 skillDirVec, int _skillDir)
    {
        skillStartTime = MTime.time;
        SetState(skillType);
        skillMoveDir = Vector3.zero;
        skillStartPos = gameObject.transform.localPosition;
        skillStartBounce = false;

        if (skillDirVec == Vector3.zero) // 체인지의 경우
        {
            // Index 0 is +z, and the index steps through +x (2), -z (4) and -x (6), with odd
            // indices on the diagonals. An index outside 0..7 leaves the vector zero.
            switch (_skillDir)
            {
                case 0: skillMoveDir = new Vector3(0, 0, 1); break;
                case 1: skillMoveDir = new Vector3(1, 0, 1); break;
                case 2: skillMoveDir = new Vector3(1, 0, 0); break;
                case 3: skillMoveDir = new Vector3(1, 0, -1); break;
                case 4: skillMoveDir = new Vector3(0, 0, -1); break;
                case 5: skillMoveDir = new Vector3(-1, 0, -1); break;
                case 6: skillMoveDir = new Vector3(-1, 0, 0); break;
                case 7: skillMoveDir = new Vector3(-1, 0, 1); break;
            }

            // Diagonals become unit length; for example, (1, 0, 1) turns into about (0.707, 0,
            // 0.707).
            skillMoveDir.Normalize();
            skillDir = _skillDir;
        }
        else // 힐패스의 경우
        {
            skillMoveDir = skillDirVec;
            skillDir = Player.GetDirrectionByDirVec(skillMoveDir);

            // For vectors pointing toward -x, indices 1, 2 and 3 are mirrored to 7, 6 and 5, so
            // the left side uses its own indices.
            if (skillMoveDir.x < 0)
            {
                if (skillDir == 1) skillDir = 7;
                else if (skillDir == 2) skillDir = 6;
                else if (skillDir == 3) skillDir = 5;
            }
        }
    }

    /// <summary>
    /// Plays the rainbow skill in two phases on the ball's x and z. First comes a 0.15 s pull-back
    /// opposite skillMoveDir, then a 250-high bounce while the ball travels 15 meters forward over
    /// the remaining 1.35 s. Both phases ease with sin(t * PI / 2), so halfway through a phase the
    /// ball has covered about 70.7% of the distance. Nothing happens here for other states.
    /// </summary>
    void UpdateSkill()
    {
        if (skillStartTime < 0)
            return;
        if (eState == BallState.SKILL_RAINBOW)
        {
            float bounceTime = 150f / 1000;
            var playerMoveDis = 5 * 3;
            var bendTime = 2.5f;  //이펙트 이동 및 공의 이동거리 체크


            // The pull-back length in meters depends on direction: 1.5 forward and on the forward
            // diagonals, 2.5 sideways and on the back diagonals, and 3 straight back.
            switch (skillDir)
            {
                case 0: bendTime = 1.5f; break;
                case 1:
                case 7: bendTime = 1.5f; break;
                case 2:
                case 6: bendTime = 2.5f; break;
                case 3:
                case 5: bendTime = 2.5f; break;
                case 4: bendTime = 3f; break; //백무빙엔 예외
            }

            var bounceTime2 = 1.5f - bounceTime;

            if (skillStartBounce == false && MTime.time - skillStartTime < bounceTime)
            {
                var targetPos = skillStartPos + -skillMoveDir * bendTime * oneMeter.v;

                float t = (MTime.time - skillStartTime) / bounceTime;
                float esi = Mathf.Sin(t * Mathf.PI / 2);

                targetPos.x = (targetPos.x - skillStartPos.x) * esi + skillStartPos.x;
                targetPos.z = (targetPos.z - skillStartPos.z) * esi + skillStartPos.z;
                gameObject.transform.localPosition = targetPos;
            }
            else
            {
                // Runs once at the phase change. It starts the bounce, moves skillStartTime
                // forward by 0.15 s so the second phase's clock starts at 0, and rebases
                // skillStartPos to the pulled-back point.
                if (skillStartBounce == false)
                {
                    StartBounce(250, bounceTime2, true);
                    skillStartBounce = true;
                    skillStartTime += bounceTime * 1f;
                    skillStartPos += -skillMoveDir * bendTime * oneMeter.v;
                }

                var targetPos = skillStartPos + skillMoveDir * playerMoveDis * oneMeter.v;

                float t = Mathf.Min(1, (MTime.time - skillStartTime) / bounceTime2);
                float esi = Mathf.Sin(t * Mathf.PI / 2);

                targetPos.x = (targetPos.x - skillStartPos.x) * esi + skillStartPos.x;
                targetPos.z = (targetPos.z - skillStartPos.z) * esi + skillStartPos.z;

                gameObject.transform.localPosition = targetPos;

                // When the move completes, skillStartTime goes back to -1 and ownership is
                // re-applied to the current owner, which normally returns the state to OWNED. With
                // no owner, the state is left as is.
                if (t >= 1)
                {
                    skillStartTime = -1;
                    if (this.owner != null)
                    {
                        SetOwner(this.owner, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// With checkMulti in a multi game, returns the position stored by UpdateMiniBallInfo instead
    /// of the transform, since that method does not write the transforms in multi games.
    /// </summary>
    public Vector3 GetMiniBallObjPos(bool checkMulti = false)
    {
        if (checkMulti == true)
        {
            if (MultiGameManager.IsMultiGame())
            {
                return multiGameMiniObjPos;
            }
        }

        return miniBallObj.transform.localPosition;
    }

    /// <summary>
    /// Projects the ball onto the minimap. The field position becomes rates, the rates become a 2D
    /// position plus a depth value zz, and state-dependent rules then adjust offset, depth and
    /// scale for the ball and its shadow. Results are stored in the multiGameMini fields and,
    /// outside multi games, are also written to the transforms.
    /// </summary>
    public void UpdateMiniBallInfo()
    {
        // In multi games only the master computes, and nothing is computed during a big match
        // replay.
        if (MultiGameManager.IsMultiGame())
        {
            if (false == MultiGameManager.MultiGameMaster() ||
            MultiGameManager.IsBigMatchReplay() == true)
                return;
        }

        float realX;
        float realY;
        float realHeight;
        GetFieldRateByPos(gameObject.transform.localPosition, out realX, out realY, out realHeight);

        // The real height is kept so scale and shadow still use it when the goal-in case below
        // zeroes the height used for the vertical offset.
        float beforeCalc = realHeight;

        if (eState == BallState.GOALIN && bounceStartTime >= 0)
        {
            realHeight = 0;
        }

        float playerGap = 0f;
        if (owner != null)
        {
            if (MultiGameManager.IsMultiGame())
            {
                playerGap = owner.multiGameMiniObjPos.z;
            }
            else
            {
                playerGap = owner.miniPlayerObj.transform.localPosition.z;
            }
        }

        float ff;
        Vector3 ballFieldPos = CalcFieldPositionByRate(realX, realY, out ff);
        // The default depth follows ff from CalcFieldPositionByRate and sits slightly below 40 +
        // ff * 10.
        float zz = (40f + ff * 10f) - 0.0001f;

        // Above 7 meters the ball gets the fixed depth 39, except after a goal. Otherwise, a ball
        // that is not bouncing and has an owner takes the owner's depth.
        if (realHeight > 7 && eState != BallState.GOALIN)
        {
            zz = 39;
        }
        else if (bounceStartTime < 0 && owner != null)
        {
            zz = playerGap;
        }

        float addY = 0;

        // An owned ball is offset vertically by the owner's facing (0 to 4, scaled by
        // ballOffsetX). Its depth is nudged by +0.0005 for facings 0 and 1 and by -0.0001 for
        // facings 2 to 4.
        if (eState == BallState.OWNED && owner != null)
        {
            switch (owner.avatarDir)
            {
                case 0:
                    addY = 15 * ZoomCameraController.ballOffsetX;
                    zz += 0.0005f;
                    break;
                case 1:
                    addY = 10 * ZoomCameraController.ballOffsetX;
                    zz += 0.0005f;
                    break;
                case 2:
                    addY = 0;
                    zz -= 0.0001f;
                    break;
                case 3:
                    addY = -10 * ZoomCameraController.ballOffsetX;
                    zz -= 0.0001f;
                    break;
                case 4:
                    addY = -15 * ZoomCameraController.ballOffsetX;
                    zz -= 0.0001f;
                    break;
            }

            if (arriveToOwner)
            {
                if (owner.actFSM == Player.ACT_FSM.DRIBBLE)
                {
                    // While dribbling after arrival, ballDribbleDis ping-pongs between 0 and 10 at
                    // 45 units per second, so one out-and-back cycle takes about 0.44 s.
                    // ballDribbleDir holds the current direction.
                    float dd = 10;
                    if (ballDribbleDir)
                    {
                        if (ballDribbleDis < dd)
                        {
                            ballDribbleDis = Mathf.Min(ballDribbleDis + (MTime.deltaTime * 45f), dd);
                            if (ballDribbleDis >= dd)
                            {
                                ballDribbleDir = false;
                            }
                        }
                    }
                    else
                    {
                        if (ballDribbleDis > 0)
                        {
                            ballDribbleDis = Mathf.Max(ballDribbleDis - (MTime.deltaTime * 45f), 0);
                            if (ballDribbleDis <= 0)
                            {
                                ballDribbleDir = true;
                            }
                        }
                    }
                    var flipState = 1f;
                    if (owner.IsFlipX(true))
                    {
                        flipState = -1f;
                    }

                    // The dribble offset follows the facing. Diagonals use 0.7 per axis, close to
                    // 1/√2, and x follows the owner's flip.
                    switch (owner.avatarDir)
                    {
                        case 0:
                            ballFieldPos.y += ballDribbleDis;
                            break;
                        case 1:
                            ballFieldPos.x += ballDribbleDis * 0.7f * flipState;
                            ballFieldPos.y += ballDribbleDis * 0.7f;
                            break;
                        case 2:
                            ballFieldPos.x += ballDribbleDis * flipState;
                            break;
                        case 3:
                            ballFieldPos.x += ballDribbleDis * 0.7f * flipState;
                            ballFieldPos.y -= ballDribbleDis * 0.7f;
                            break;
                        case 4:
                            ballFieldPos.y -= ballDribbleDis;
                            break;
                    }
                }
                else
                {
                    // Any action other than dribbling resets the dribble offset to its start, and
                    // so does not having arrived yet.
                    ballDribbleDir = true;
                    ballDribbleDis = 0;
                }
            }
            else
            {
                ballDribbleDir = true;
                ballDribbleDis = 0;
            }
        }
        float addX = 0;

        // For the vertical offset, a positive bounceY is used alone; otherwise the offset is twice
        // the height in meters plus addY.
        float addZ = bounceY;
        float addH = realHeight * 2f;

        realHeight = beforeCalc;

        if (owner != null && owner.ballDepthGreater == true)
        {
            zz = playerGap + 0.0006f;
        }
        // Scale grows by 1 per 15 meters of real height; for example, 7.5 meters gives 1.5.
        ballScale = 1 + realHeight / 15;


        // The throw-in taker sorts the ball against its own depth, choosing the side by the sign
        // of the ball's z. baseThrowinBallScale is reset to -1 so the next throw-in pass captures
        // a fresh base scale.
        if (owner != null && owner.bThrower == true)
        {
            if (gameObject.transform.localPosition.z > 0)
            {
                zz = playerGap - 0.0001f;
            }
            else
            {
                zz = playerGap + 0.0006f;
            }

            baseThrowinBallScale = -1;
            ballScale = 1;
        }

        // During a throw-in lob pass, the depth is clamped past the last touching player's mini
        // object, with the side again chosen by the sign of z.
        if (bThrowInPass == true && eState == BallState.LOBBING_PASS)
        {
            if (gameObject.transform.localPosition.z > 0)
            {
                zz = Mathf.Min(zz, ballLastTouchPlayer.GetMiniPlayerObjPos(false).z - 0.0006f);
            }
            else
            {
                zz = Mathf.Max(zz, ballLastTouchPlayer.GetMiniPlayerObjPos(false).z + 0.0006f);
            }

            if (baseThrowinBallScale < 0)
            {
                baseThrowinBallScale = ballScale;
            }

            float checkLength = Vector3.Distance(gameObject.transform.localPosition, destXZ);
            // Rearranged, the test is (destDistance - checkLength) * 0.7 < destDistance * 0.2, so
            // it holds while less than about 28.6% of destDistance has been covered. During that
            // stretch, growth over the base scale is magnified tenfold and floored at 1; for
            // example, base 1.0 and scale 1.05 give 1.5.
            if (destDistance * 0.3f + (destDistance - checkLength) * 0.7f < destDistance * 0.5f)
            {
                ballScale = Mathf.Max(1, 1 + (ballScale / baseThrowinBallScale - 1) * 10f);
            }
        }


        // Trapping and catching players put the ball 0.0001 off their own depth.
        if (owner != null && owner.actFSM == Player.ACT_FSM.BALL_TRAPPING)
        {
            zz = playerGap - 0.0001f;
        }

        if (owner != null && owner.actFSM == Player.ACT_FSM.CATCHBALL)
        {
            zz = playerGap - 0.0001f;
        }

        // Curve-type shots get the fixed depth 40.
        if (curveTypeShoot == true && IsShootingBall())
        {
            zz = 40;
        }

        // [G-PLAY-853] CurveType이 아닌 슈팅에 대해선 position조정 해줌.
        if (noRotationShoot == true && IsShootingBall() == true)
        {
            // Wobbles non-curve shots sideways. The shot direction, rotated 90 degrees about y, is
            // scaled by a triangle wave with a period of 0.1 s. subTmp is the elapsed time modulo
            // 0.1, cc climbs from 0 to 15 and back, and subtracting 7.5 centres it, so the offset
            // runs from -7.5 to 7.5. For example, at 0.05 s cc is 15 - 7.5 = 7.5.
            Vector3 diff = (destXZ - shootStartPos).normalized;
            diff = Quaternion.Euler(0, 90, 0) * diff;

            float movePower = 300f; // X 이동력(300)
            float fillPower = 0.1f; // 이벤트 주기(0.1)
            float half = fillPower * 0.5f;
            float subTmp = MTime.time - shootStartTime - (int)((MTime.time - shootStartTime) / fillPower) * fillPower;
            float cc = 0;
            if (subTmp < half)
            {
                cc = subTmp * movePower;

            }
            else
            {
                cc = (fillPower - subTmp) * movePower;
            }

            cc -= (half * 0.5f * movePower);
            diff *= cc;
            // The field z component maps to minimap y.
            ballFieldPos.x += diff.x;
            ballFieldPos.y += diff.z;
        }

        // The ball's 2D position uses bounceY when it is positive, and otherwise the height offset
        // plus the facing offset.
        multiGameMiniObjPos = new Vector3(ballFieldPos.x + addX, ballFieldPos.y + (addZ > 0 ? addZ : addH + addY), zz);
        multiGameMiniObjScale = ballScale * ZoomCameraController.ballScaleMul;

        // Lob states raise the depth to 51 for the shadow only, since the ball's position is
        // already stored.
        if (eState == BallState.LOBBING_SHOOT_OUT || eState == BallState.LOBBING_SHOOT || eState == BallState.LOBBING_PASS)
        {
            zz = 51;
        }

        float shadowOffsetY = 13 * ZoomCameraController.ballScaleMul;
        // The shadow sits 13 scaled units below the ground point, ignores the height offset, and
        // scales with the real height.
        multiGameMiniShadowObjPos = new Vector3(ballFieldPos.x, ballFieldPos.y - shadowOffsetY + addY, zz + 0.0001f);
        multiGameMiniShadowObjScale = (1 + beforeCalc / 15) * ZoomCameraController.ballScaleMul;

        // Multi games stop here, so only the stored fields are updated.
        if (MultiGameManager.IsMultiGame())
            return;

        miniBallObj.transform.localPosition = this.multiGameMiniObjPos;
        miniBallObj.transform.localScale = new Vector3(multiGameMiniObjScale, multiGameMiniObjScale, 1);
        miniBallObj.transform.localRotation = Quaternion.Euler(0, 0, 0);

        // Trail thickness follows the ball's scale.
        ballTrailSpriteComp.SetTickness(3f, 3f * ballScale * 0.9f);

        miniBallShadowObj.transform.localPosition = this.multiGameMiniShadowObjPos;
        miniBallShadowObj.transform.localScale = new Vector3(multiGameMiniShadowObjScale, multiGameMiniShadowObjScale, 1f);
        miniBallShadowObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Converts a field position into rates where the field edges are -1 and 1; for example, x at
    /// half of fieldHalfSizeX gives 0.5. The height rate comes from robbing_Height in meters, not
    /// from pos.y.
    /// </summary>
    public void GetFieldRateByPos(Vector3 pos, out float rateX, out float rateY, out float rateH)
    {
        rateX = pos.x / fieldHalfSizeX.v;
        rateY = pos.z / fieldHalfSizeZ.v;
        rateH = robbing_Height / oneMeter.v;
    }

    /// <summary>
    /// A ball counts as out only when it is strictly past a half size, so a ball exactly on the
    /// line is still in. The touch-line check compares z and the end-line check compares x.
    /// </summary>
    public bool CheckLineOut()
    {
        if (CheckEndLineOut() || CheckTouchLineOut())
        {
            return true;
        }
        return false;
    }

    public bool CheckTouchLineOut()
    {
        var position = this.gameObject.transform.localPosition;
        if (position.z < -fieldHalfSizeZ.v || position.z > fieldHalfSizeZ.v)
        {
            return true;
        }
        return false;
    }

    public bool CheckEndLineOut()
    {
        var position = this.gameObject.transform.localPosition;
        if (position.x < -fieldHalfSizeX.v || position.x > fieldHalfSizeX.v)
        {
            return true;
        }
        return false;
    }

    public void SetPosition(Vector3 newXZ)
    {
        base.transform.localPosition = newXZ;
    }

    /// <summary>
    /// Also retargets destXZ to the foul spot.
    /// </summary>
    public void SetFouler(Player setFouler, Vector3 foulPos)
    {
        fouler = setFouler;
        foulPosition = foulPos;
        destXZ = foulPos;
    }

    public bool IsShootingBall()
    {
        if (eState == BallState.SHOOT || eState == BallState.SHOOT_OUT || eState == BallState.LOBBING_SHOOT || eState == BallState.LOBBING_SHOOT_OUT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries to hand the ball to newOwner (null makes it loose) and returns true only when the
    /// touch is ruled offside. It returns false early while a foul player is awaited, or when a
    /// loose ball is locked by cantOwnLooseBall or cantOwnBounceBall against a non-null owner. Even
    /// then, the injury-time stops and the assist reset above those checks have already run.
    /// </summary>
    public bool SetOwner(Player newOwner, int applyDelayType = 1)
    {
        // Captured before any state change; it chooses the call-name chance at the end.
        BallState prevState = eState;

        // [G-STAR-562] [1076] 슈팅시에 골키퍼가 터치하더라도 멈추기
        if (ballLastTouchPlayer != null)
        {
            if (ballLastTouchPlayer.myPositionType == Player.PositionType.GOALKEEPER)
            {
                GameManager.Instance.m_MiniMapPlay.StopWaitInjuryTime();
            }
        }

        if (ball.eState == BallState.LOOSE)
        {
            GameManager.Instance.m_MiniMapPlay.StopWaitInjuryTime();
        }

        bool offSide = false;

        // [G-STAR-200] 팀이 변동되면 무조건 어시스트 정보가 초기화 되도록 변경.
        if (owner == null || newOwner == null)
        {
            bAssistBall = false;
        }
        else if (owner.bMyTeam != newOwner.bMyTeam)
        {
            bAssistBall = false;
        }

        if (GameManager.Instance.m_MiniMapPlay.IsWaitFoulPlayer())
        {
            return false;
        }

        if (eState == BallState.LOOSE)
        {
            if (cantOwnLooseBall == true)
            {
                if (newOwner != null)
                {
                    return false;
                }
            }

            if (cantOwnBounceBall == true)
            {
                if (newOwner != null)
                {
                    return false;
                }
            }
        }

        if (owner != null)
            owner.bOwnBall = false;

        // ballOwnTime is stamped only on a real change of owner.
        if (owner != newOwner && newOwner != null)
        {
            newOwner.teamShareDataInfo.ballOwnTime = MTime.time;
        }

        owner = newOwner;

        if (newOwner != null)
        {
            ballLastTouchPlayer = newOwner;
            // changeAttackTeamTime marks when possession passes to the other side.
            if (newOwner.bMyTeam != changeAttackTeam)
            {
                changeAttackTeamTime = MTime.time;
                changeAttackTeam = newOwner.bMyTeam;
            }
        }

        // GM오토 반칙 안뜨는것 방지 코드
        if (owner != null)
        {
            var oilPlayer = owner.GetSpecialPlayer<OilPlayer> ();
			// When oilPlayer reports IsBuyingReferee, the offside flag is cleared and the touch is
			// accepted normally.
			if (oilPlayer != null && oilPlayer.IsBuyingReferee ())
			{
				owner.bOffSide = false;
			}
			
            // On offside, the owner becomes the fouler at the current ball spot and that side's
            // offside count rises. Sound and referee events fire and a free kick is started.
            // OwnBall is not called and the state is not set to OWNED.
            if (owner.bOffSide == true)
            {
                offSide = true;

                SetFouler(owner, gameObject.transform.localPosition);

                if (fouler.bMyTeam)
                {
                    GameManager.Instance.myTeamOffSideCount.v++;
                }
                else
                {
                    GameManager.Instance.enemyTeamOffSideCount.v++;
                }

                if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
                    GameManager.Instance.m_MiniMapPlay.bRefereeTime = true;

                // Multi games queue the sound with both announce ids. Locally it plays only when
                // the offside owner is not on my team, with the id chosen by gameAnnounce.
                if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
                {
                    MultiGameManager.Instance.AddPlayTeamMentSound(2138, 3138, 0.2f, !owner.bMyTeam);
                }
                else
                {
                    if (!owner.bMyTeam)
                        SoundManager.Instance.PlaySound((GameManager.Instance.gameOption.gameAnnounce == 0) ? 2138 : 3138, 0.2f);
                }

                EventManager.Instance.Referee(this.fouler, null, EventManager.Type2.ENEMY_DECLARE_OFFSIDE);
                EventManager.Instance.Referee(this.fouler, null, EventManager.Type2.DECLARE_OFFSIDE);
                GameManager.Instance.m_MiniMapPlay.FreeKick(2f, owner.bMyTeam, false, true, true);
                ClearOffSidePlayer();
            }
            else
            {
                owner.OwnBall(applyDelayType);
                SetState(BallState.OWNED);

                // Height is kept only when the new owner is the header; header and chaser are
                // cleared either way.
                if (header == null || (owner != header))
                {
                    robbing_Height = 0;
                }

                header = null;
                chaser = null;

                passingForHeading = false;
				
                // Setting arriveToOwner to false lets UpdateFastMoveToOwner glide the ball to the
                // new owner.
                arriveToOwner = false;
                GameManager.Instance.m_MiniMapPlay.setLog("New Owner : " + owner.name);
                ClearOffSidePlayer();
            }
        }
        else
        {
            SetState(BallState.LOOSE);
        }

        if (passer)
        {
            passer = null;
        }

        // Pending pass receivers are released on every path past the early returns.
        AllClearReceiverInfo();

        if (offSide == false && owner != null && owner.bMyTeam == true)
        {
            var callName = owner.playerInfo.tableOriginCardInfo.callName;

            // A call name starting with '0' counts as none.
            if (!string.IsNullOrEmpty(callName) && callName[0] == '0')
            {
                callName = string.Empty;
            }

            if (!string.IsNullOrEmpty(callName))
            {
                float rate = 0f;
                float delay = 0f;

                // The chance (in percent) and the delay come from GV, keyed by the previous state:
                // one pair after a pass and another after a loose ball. Other previous states keep
                // rate at 0.
                if (prevState == BallState.PASSING)
                {
                    rate = GameManager.Instance.GV(190001);
                    delay = GameManager.Instance.GV(190003);
                }
                else if (prevState == BallState.LOOSE)
                {
                    rate = GameManager.Instance.GV(190002);
                    delay = GameManager.Instance.GV(190004);
                }

                if (Random.Range(0f, 100f) <= rate)
                {
                    StartCoroutine(PlayCallnameDelay(callName, delay));
                }
            }
        }

        return offSide;
    }

    /// <summary>
    /// Waits delay seconds through WaitForSeconds before playing the call name, so the sound lags
    /// the catch.
    /// </summary>
    IEnumerator PlayCallnameDelay(string callName, float delay)
    {
        yield return new WaitForSeconds(delay);
        SoundManager.Instance.PlayCallname(callName, true);
    }

    /// <summary>
    /// Only when a receiver is set, clears it and returns every player in RECEIVER state, across
    /// both 11-player arrays, to idle.
    /// </summary>
    public void AllClearReceiverInfo()
    {
        if (receiver != null)
        {
            receiver = null;
            for (var i = 0; i < 11; i++)
            {
                if (player[i].actFSM == Player.ACT_FSM.RECEIVER)
                {
                    player[i].SetIdle();
                }

                if (enemy[i].actFSM == Player.ACT_FSM.RECEIVER)
                {
                    enemy[i].SetIdle();
                }
            }
        }
    }

    /// <summary>
    /// Moves an owned ball toward the owner's position plus a facing-based x offset that flips with
    /// the owner. Once arriveToOwner is set, the ball snaps there on every call. Before that it
    /// steps at 50 units per second, or 200 while dribbling; for example, a 0.02 s frame while
    /// dribbling gives a 4-unit step.
    /// </summary>
    public void UpdateFastMoveToOwner()
    {
        if (eState != BallState.OWNED || owner == null || owner.actFSM == Player.ACT_FSM.BALL_TRAPPING)
        {
            return;
        }

        Vector3 position = owner.gameObject.transform.localPosition;

        Vector3 delta = Vector3.zero;
        var flipState = 1f;

        if (owner.IsFlipX(true) == true)
        {
            flipState = -1f;
        }

        switch (owner.avatarDir)
        {
            case 0:
                delta = new Vector3(0, 0, 0);
                break;
            case 1:
                delta = new Vector3(10f * ZoomCameraController.ballOffsetX * flipState, 0, 0);
                break;
            case 2:
                delta = new Vector3(15f * ZoomCameraController.ballOffsetX * flipState, 0, 0);
                break;
            case 3:
                delta = new Vector3(10f * ZoomCameraController.ballOffsetX * flipState, 0, 0);
                break;
            case 4:
                delta = new Vector3(0, 0, 0);
                break;
        }

        position += delta;

        if (arriveToOwner)
        {
            gameObject.transform.localPosition = position;
            return;
        }

        // Limits the glide to one step per MTime.time value, so a second call at the same time
        // does not double the speed.
        if (fastMoveLastUpdateTime >= MTime.time)
        {
            return;
        }

        fastMoveLastUpdateTime = MTime.time;

        var moveDelta = position - gameObject.transform.localPosition;
        // Only horizontal distance counts.
        moveDelta.y = 0;

        float moveSpeed = 50f;
        if (owner.actFSM == Player.ACT_FSM.DRIBBLE)
        {
            moveSpeed = 200f;
        }
        float moveDis = moveSpeed * MTime.deltaTime;

        // When the remaining distance fits within this step, the ball snaps to the target and
        // arrival is set.
        if (moveDis < moveDelta.magnitude)
        {
            gameObject.transform.localPosition += moveDelta.normalized * moveDis;

            // [G-STAR-1057] ball의 y축 값 0으로 고정시키기
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 0, gameObject.transform.localPosition.z);
        }
        else
        {
            arriveToOwner = true;
            gameObject.transform.localPosition = position;
        }
    }

    /// <summary>
    /// Releases the ball to roll toward its current position plus delta at the given speed,
    /// clearing owner, assist and receivers. looseBallTime is distance over speed; for example,
    /// distance 30 at speed 60 gives 0.5 s. A speed of 0 or less leaves the ball in place with a
    /// time of 0.
    /// </summary>
    public void LooseBall(Vector3 delta, float speed, Player lastTouchPlayer, float startDelay = 0, bool ySetZero = false)
    {
        GameManager.Instance.m_MiniMapPlay.StopWaitInjuryTime();

        if (owner != null)
        {
            owner.bOwnBall = false;
        }
        cantOwnLooseBall = false;

        if (lastTouchPlayer != null)
        {
            ballLastTouchPlayer = lastTouchPlayer;
        }

        owner = null;

        bAssistBall = false;
        assister = null;

        AllClearReceiverInfo();

        SetState(BallState.LOOSE);
        destXZ = gameObject.transform.localPosition + delta;
        // The target is flattened to the ground.
        destXZ = new Vector3(destXZ.x, 0, destXZ.z); // ball에 높이 관련 로직 추가해놨으니 돌아갈 수 있도록 Vector3로 바꿔줌
        looseMoveSpeed = speed;
        looseBallStartTime = MTime.time;
        looseBallStartPos = gameObject.transform.localPosition;
        // With ySetZero the start is also on the ground; otherwise any start height counts in the
        // distance.
        if (ySetZero == true)
        {
            looseBallStartPos.y = 0;
        }

        if (looseMoveSpeed <= 0)
        {
            destXZ = gameObject.transform.localPosition;
            looseBallTime = 0;
        }
        else
        {
            looseBallTime = Vector3.Distance(destXZ, looseBallStartPos) / looseMoveSpeed;
        }

        // startDelay shifts the start later without changing looseBallTime.
        looseBallStartTime += startDelay;
    }

    /// <summary>
    /// Forces GOALIN, clears receivers and returns true when any listed tutorial category matches.
    /// INTRO and INTRO2 match when above 0 and not 7, TOUCH_CONTROL when above 0 and not 79, PASS
    /// when above 0, and CROSS only at 6.
    /// </summary>
    private bool CheckTutorialGoalIn()
    {
        bool isTutorialGoal = false;
        TutorialManager tutorialMgr = TutorialManager.Instance;

        int introState = tutorialMgr.GetProperty(Tutorial.Category.INTRO);
        int intro2State = tutorialMgr.GetProperty(Tutorial.Category.INTRO2);
        int touchState = tutorialMgr.GetProperty(Tutorial.Category.TOUCH_CONTROL);
        int passState = tutorialMgr.GetProperty(Tutorial.Category.PASS);
        int crossState = tutorialMgr.GetProperty(Tutorial.Category.CROSS);

        if ((introState > 0 && introState != 7) ||
            (intro2State > 0 && intro2State != 7) ||
            (touchState > 0 && touchState != 79) ||
            passState > 0 ||
            crossState == 6)
        {
            SetState(BallState.GOALIN);
            AllClearReceiverInfo();
            isTutorialGoal = true;
        }

        return isTutorialGoal;
    }
}
