/*
 * Turns a shot by the ball's current owner into a ball flight and updates the match around it. It
 * picks the target goal and the defending keeper, fires the shooter's and keeper's potentials,
 * asks the shooter whether the shot is on target and the keeper whether it goes in, and then
 * builds a destination with MakeShootIn or MakeShootOut. From that destination it shapes the path,
 * which is either straight and extended past the goal or curved through a midpoint. It then sets
 * flight time, speed and start time, releases ownership, and triggers wall jumps, cut-ins,
 * statistics, timeline entries and sounds. The return value is true only for a shot that ends up
 * both on target and valid.
 */
using UnityEngine;

public partial class Ball : MonoBehaviour
{
    /// <summary>
    /// Shoot resolves one shot from the ball owner. shootDir may be any length and is normalized
    /// here; a zero vector is a special case that several branches below check for. The result is
    /// the final result00 &amp;&amp; shootValid, which after the branching below means the shot was
    /// treated as on target and valid.
    /// </summary>
    public bool Shoot(bool bAttackDirectionIsLeft, Vector3 shootDir, bool bHeadingShoot, float movingShootingValue, bool skipShootAnim)
    {
        Vector3 goalTarget;

        // goalPost[0] is the target when attacking left and goalPost[1] when attacking right; its
        // x is the goal line and its z is the goal centre, given how the goal mouth is built from
        // it below.
        if (bAttackDirectionIsLeft == true)
            goalTarget = goalPost[0];
        else
            goalTarget = goalPost[1];

        // The direction is normalized before any test or multiplication so that the ray of
        // shootDir * 1000 and the dot products below work on a unit vector.
        shootDir.Normalize();

        Vector3 tempDestPos;

        bool bCheckTutoImpossibleMode = false;
        // A tutorial that demands a goal is found through the TutorialSingleGamePlay singleton;
        // without that instance the shot is never forced.
        if (TutorialSingleGamePlay.Instance != null && TutorialSingleGamePlay.Instance.EnableTutorialMustGoalIn())
        {
            bCheckTutoImpossibleMode = true;
        }

        if (bCheckTutoImpossibleMode == true)
        {
            // The goal mouth is the segment from goalTarget - halfZ to goalTarget + halfZ along z.
            // The shot counts as aimed at the goal if a 1000-unit ray from the ball crosses that
            // segment. A zero direction or a ray that misses is replaced.
            if (shootDir == Vector3.zero || !IsIntersectLineToLine(goalTarget - new Vector3(0.0f, 0.0f, goalPostHalfSizeZ.v), goalTarget + new Vector3(0.0f, 0.0f, goalPostHalfSizeZ.v),
                                                               this.gameObject.transform.localPosition,
                                                               this.gameObject.transform.localPosition + (shootDir * 1000.0f)))
            {
                // The new aim point is on the goal line at a random z kept 0.1 inside each post,
                // so the forced shot always points between the posts.
                shootDir = new Vector3(goalTarget.x, goalTarget.y, UnityEngine.Random.Range(-goalPostHalfSizeZ.v + 0.1f, goalPostHalfSizeZ.v - 0.1f));
                shootDir = (shootDir - this.gameObject.transform.localPosition).normalized;
            }
        }

        // shooter is kept separately from owner because owner is cleared further down, while every
        // later step still needs the shooter.
        shooter = owner;

        noRotationShoot = false;
        shootAnimationPotentialDealayTime = 0.0f;
        checkTryCatchGoalKeeper = false;
        shootByDivingHeading = false;
        shootByHeading = bHeadingShoot;
        // A penalty shot is recorded here so the timeline text at the end can name it even after
        // ResetKickerInfo clears the kicker flags.
        shootByPenaltyKick = shooter.bPenaltyKicker;

        bool bKickOrderMode = false;

        // The set-piece state is captured now because ResetKickerInfo near the end is only called
        // for these kickers, and by then their flags may have been read for other choices.
        if (shooter.bKickOffKicker == true || shooter.bFreeKicker == true || shooter.bCornerKicker == true || shooter.bPenaltyKicker == true || shooter.bThrower == true || shooter.myPositionType == Player.PositionType.GOALKEEPER)
        {
            bKickOrderMode = true;
        }

        // dist is in world units; it is divided by oneMeter.v wherever metres are needed.
        float dist = Vector3.Distance(goalTarget, shooter.gameObject.transform.localPosition);

        bool bLongKick = false;

        if (shooter.bFreeKicker == true)
            bLongKick = true;

        // Random.Range with ints excludes the upper bound, so kickType is 0 or 1 at random.
        int kickType = Random.Range(0, 2);

        // Headers and shots from farther than 40 metres always use kickType 1, and a missed shot
        // is also switched to 1 below.
        if (shootByHeading == true)
        {
            kickType = 1;
        }
        else if (dist > 40.0f * oneMeter.v)
        {
            kickType = 1;
        }

        if (PotentialGaugeData.Instance != null)
        {
            // The potential-shot flag is cleared before this shot's potentials are tried.
            PotentialGaugeData.Instance.PotentialShooted = false;
        }

        Player goalKeeper = null;
        // The defending keeper is enemy[0] when my team attacks left and the shot goes toward
        // negative x, when it attacks right and the shot goes toward positive x, or when the
        // direction is zero and the shooter is on my team. In every other case it is player[0].
        // Index 0 of each array is used as that side's keeper.
        if ((GameManager.Instance.bMyTeamAttackDirectionIsLeft == true && shootDir.x < 0.0f) ||
            (GameManager.Instance.bMyTeamAttackDirectionIsLeft == false && shootDir.x > 0.0f || (shootDir == Vector3.zero && shooter.bMyTeam == true)))
        {
            goalKeeper = enemy[0];
        }
        else
        {
            goalKeeper = player[0];
        }

        // shootPenaltyLineOut is true when the shooter stands outside the penalty area he is
        // attacking.
        shootPenaltyLineOut = !shooter.InEnemyPenaltyArea();
        shootByAutoControl = ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE;

        // The height difference is dropped, so this is the ground distance in metres. For example,
        // 30 units apart with oneMeter.v of 2 gives 15.
        Vector3 dist00 = shooter.transform.localPosition - goalKeeper.transform.localPosition;
        dist00.y = 0.0f;
        shootDistanceToGoalkeeper = dist00.magnitude / oneMeter.v;

        // forCheckPotential is cleared before the potential calls. It is read again when
        // shootWithPotentialSpecialIndex is set, so only a change made after this point matters
        // there.
        shooter.forCheckPotential = false;

        PotentialManager.POTENTIAL_TYPE id00 = PotentialManager.POTENTIAL_TYPE.NONE;

        // The attacking potentials are tried in a fixed order: SHOOT, LOBBING_SHOOT, PENALTY_KICK,
        // DIRECT_SHOOT_FREEKICK, LONG_SHOOT. Each is tried only while id00 is still NONE, so the
        // first one that fires is the one kept. Headers skip the first two.
        if (id00 == PotentialManager.POTENTIAL_TYPE.NONE && shootByHeading == false)
        {
            id00 = PotentialManager.Instance.UsePotential(this.shooter,                                                                               // 나
                                                          goalKeeper,                                                                                 // 상대팀 키퍼(상대)
                                                          PotentialManager.POTENTIAL_TYPE.SHOOT,
                                                          false,
                                                          true);
        }

        if (id00 == PotentialManager.POTENTIAL_TYPE.NONE && shootByHeading == false)
        {
            id00 = PotentialManager.Instance.UsePotential(this.shooter,                                                                               // 나
                                                          goalKeeper,                                                                                 // 상대팀 키퍼(상대)
                                                          PotentialManager.POTENTIAL_TYPE.LOBBING_SHOOT,
                                                          false,
                                                          true);
        }

        // On a penalty the keeper also gets a SAVING_PENALTY_KICK attempt with the roles swapped,
        // whether or not the shooter's potential fired.
        if (shooter.bPenaltyKicker == true)
        {
            if (id00 == PotentialManager.POTENTIAL_TYPE.NONE)
            {
                id00 = PotentialManager.Instance.UsePotential(this.shooter,                                                                           // 나
                                                              goalKeeper,                                                                             // 상대팀 키퍼(상대)
                                                              PotentialManager.POTENTIAL_TYPE.PENALTY_KICK,
                                                              false,
                                                              true);
            }

            PotentialManager.Instance.UsePotential(goalKeeper,                                                                                        // 상대팀 키퍼(나)
                                                   this.shooter,                                                                                        // 나
                                                   PotentialManager.POTENTIAL_TYPE.SAVING_PENALTY_KICK,
                                                   true,
                                                   true);
        }

        // The free-kick potential is tried only for free kickers who are not keepers and not
        // throwers.
        if (id00 == PotentialManager.POTENTIAL_TYPE.NONE && bLongKick == true && shooter.myPositionType != Player.PositionType.GOALKEEPER && shooter.bThrower == false)
        {
            id00 = PotentialManager.Instance.UsePotential(this.shooter,                                                                               // 나
                                                          goalKeeper,                                                                                 // 상대팀 키퍼(상대)
                                                          PotentialManager.POTENTIAL_TYPE.DIRECT_SHOOT_FREEKICK,
                                                          false,
                                                          true);
        }

        // LONG_SHOOT is tried only when the shooter is farther from the keeper than the width of
        // leftPenaltyArea. That width is used for both ends.
        if (id00 == PotentialManager.POTENTIAL_TYPE.NONE)
        {
            float tempDistance00 = Vector3.Distance(goalKeeper.gameObject.transform.localPosition,
                                                    shooter.gameObject.transform.localPosition);

            if (tempDistance00 > this.leftPenaltyArea.width)
            {
                id00 = PotentialManager.Instance.UsePotential(this.shooter,                                                                           // 나
                                                              goalKeeper,                                                                             // 상대팀 키퍼(상대)
                                                              PotentialManager.POTENTIAL_TYPE.LONG_SHOOT,
                                                              false,
                                                              true);
            }
        }

        PotentialManager.POTENTIAL_TYPE id01 = PotentialManager.POTENTIAL_TYPE.NONE;

        // The keeper's SAVING, CATCHING, PERPECT_SAVING and SAVING_1_ON_1 attempts run for their
        // effects only; their return values are not kept. Only PUNCHING is stored in id01.
        PotentialManager.Instance.UsePotential(goalKeeper,                                                                                            // 상대팀 키퍼(나)
                                               this.shooter,                                                                                          // 나
                                               PotentialManager.POTENTIAL_TYPE.SAVING,
                                               true,
                                               true);

        PotentialManager.Instance.UsePotential(goalKeeper,                                                                                            // 상대팀 키퍼(나)
                                               this.shooter,                                                                                          // 나
                                               PotentialManager.POTENTIAL_TYPE.CATCHING,
                                               true,
                                               true);

        // PERPECT_SAVING is tried only while the ball is outside the keeper's own penalty area,
        // and SAVING_1_ON_1 only when the shooter has no defender in front.
        if (!goalKeeper.BallInMyPenaltyArea())
        {
            PotentialManager.Instance.UsePotential(goalKeeper,                                                                                        // 상대팀 키퍼(나)
                                                   this.shooter,                                                                                      // 나
                                                   PotentialManager.POTENTIAL_TYPE.PERPECT_SAVING,
                                                   true,
                                                   true);
        }

        id01 = PotentialManager.Instance.UsePotential(goalKeeper,                                                                                     // 상대팀 키퍼(나)
                                                      this.shooter,                                                                                   // 나
                                                      PotentialManager.POTENTIAL_TYPE.PUNCHING,
                                                      true,
                                                      true);

        if (shooter.IsNoFrontDefender() == true)
        {
            PotentialManager.Instance.UsePotential(goalKeeper,                                                                                        // 상대팀 키퍼(나)
                                                   this.shooter,                                                                                      // 나
                                                   PotentialManager.POTENTIAL_TYPE.SAVING_1_ON_1,
                                                   true,
                                                   true);
        }

        // All the potentials have been fired before this check, so their effects apply to the
        // on-target test.
        bool result00 = shooter.CheckShootOnTarget(
            goalKeeper,
            shooter,
            shootDir,
            bHeadingShoot,
            movingShootingValue
            );

        // shootResult means a goal. It can be true only if the shot is on target and the keeper's
        // IsGoalin also says yes.
        if (result00 == false)
        {
            this.shootResult = false;
        }
        else
        {
            this.shootResult = goalKeeper.IsGoalin();
        }

        // IsValidShoot is always evaluated, even for off-target shots, because the three branches
        // below depend on both results.
        bool shootValid = IsValidShoot(shootDir, goalTarget);
        // A zero direction counts as valid once the shot is on target. After this block result00
        // and shootValid are both true or both false.
        if (result00 == true && (shootValid == true || (shootDir == Vector3.zero)))
        {
            // Success
            // 슛한 공이 상대 키퍼에게 갔거나 키퍼를 통과해서 골에 들어간 상황
            MakeShootIn(shootResult,
                        shootDir,
                        goalTarget,
                        bAttackDirectionIsLeft,
                        out tempDestPos,
                        kickType);
            shootValid = true;
        }
        else if (result00 == false && shootValid == true)
        {
            // 슛한 공이 골대를 벗어난 상황
            kickType = 1;
            // An aimed but off-target shot is built as a miss with kickType 1, whatever the random
            // pick was.
            MakeShootOut(shootValid,
                        shootDir,
                        goalTarget,
                        bAttackDirectionIsLeft,
                        out tempDestPos,
                        kickType);

            result00 = false;
            shootValid = false;
        }
        else
        {
            // This branch also covers a shot that was on target but not valid. result00 is cleared
            // here, so shootResult is reset just below even if IsGoalin said yes.
            MakeShootOut(shootValid,
                        shootDir,
                        goalTarget,
                        bAttackDirectionIsLeft,
                        out tempDestPos,
                        kickType);

            result00 = false;
            shootValid = false;
        }

        if (result00 == false)
        {
            this.shootResult = false;
        }

        {
            // The destination from MakeShootIn or MakeShootOut is only a base; it is extended or
            // curved further down.
            this.destXZ = tempDestPos;

            if (this.shooter != null)
            {
                this.ballLastTouchPlayer = this.shooter;
            }

            FormulaValue fm = GameManager.Instance.fm;
            // For a non-goal straight or lobbed shot, the keeper catches it when a 0–100 roll is
            // below catch_rate. With catch_rate 70, about 70 shots in 100 are caught.
            shootCatch = false;
            if (this.shootResult == false)
            {
                if (eState == BallState.SHOOT || eState == BallState.LOBBING_SHOOT)
                {
                    shootCatch = UnityEngine.Random.Range(0.0f, 100.0f) < goalKeeper.playerInfo.catch_rate ? true : false;
                }
            }

            // When the keeper's punching potential fired and the ball neither goes in nor is
            // caught, a straight shot is turned into a lobbed one.
            if (id01 != PotentialManager.POTENTIAL_TYPE.NONE)
            {
                if (this.shootResult == false && this.shootCatch == false)
                {
                    if (this.eState == BallState.SHOOT)
                    {
                        this.eState = BallState.LOBBING_SHOOT;
                    }
                }
            }

            curveTypeShoot = false;
            PotentialManager.POTENTIAL_ACTIONTYPE id02 = PotentialManager.POTENTIAL_ACTIONTYPE.NONE;
            // Only a BANANA_KICK or INSIDE_KICK action from the shooter's potential curves the
            // ball. id02 keeps which one so the curve shape below can depend on it.
            if (id00 != PotentialManager.POTENTIAL_TYPE.NONE)
            {
                if (this.shooter.myPotentialTable.actionType == (int)PotentialManager.POTENTIAL_ACTIONTYPE.BANANA_KICK ||
                    this.shooter.myPotentialTable.actionType == (int)PotentialManager.POTENTIAL_ACTIONTYPE.INSIDE_KICK)
                {
                    curveTypeShoot = true;
                    if (this.eState == BallState.SHOOT)
                    {
                        this.eState = BallState.LOBBING_SHOOT;
                    }
                    else if (this.eState == BallState.SHOOT_OUT)
                    {
                        this.eState = BallState.LOBBING_SHOOT_OUT;
                    }

                    id02 = (PotentialManager.POTENTIAL_ACTIONTYPE)this.shooter.myPotentialTable.actionType;
                }
            }
            // A free kick without a curving potential curves in 90 rolls out of 100; otherwise any
            // lobbing state is forced back to a straight one.
            if (curveTypeShoot == false)
            {
                if (bLongKick)
                {
                    if (Random.Range(0, 100) < 90)
                    {
                        curveTypeShoot = true;
                        if (this.eState == BallState.SHOOT)
                        {
                            this.eState = BallState.LOBBING_SHOOT;
                        }
                        else if (this.eState == BallState.SHOOT_OUT)
                        {
                            this.eState = BallState.LOBBING_SHOOT_OUT;
                        }
                    }
                    else
                    {
                        if (this.eState == BallState.LOBBING_SHOOT)
                        {
                            this.eState = BallState.SHOOT;
                        }
                        else if (this.eState == BallState.LOBBING_SHOOT_OUT)
                        {
                            this.eState = BallState.SHOOT_OUT;
                        }
                    }
                }
            }

            // The start position is read after MakeShootIn/MakeShootOut, so the shot starts from
            // where the ball is at this point.
            shootStartPos = this.gameObject.transform.localPosition;
            // Curved shots and headers never bounce off a post.
            if (curveTypeShoot == false && shootByHeading == false)
            {
                this.bounceGoalPostType = CheckBounceGoalPost();
            }
            else
            {
                this.bounceGoalPostType = BounceGoalPostType.NONE;
            }

            Vector3 shootVec = (this.destXZ - this.shootStartPos).normalized;
            if (curveTypeShoot == false)
            {
                // A straight shot's destination is pushed 20–40 metres further along the shot
                // line, so the ball runs on past its target.
                float extendValue = Random.Range(20.0f, 40.0f) * oneMeter.v;
                this.destXZ = this.destXZ + shootVec * extendValue;
            }
            else
            {
                // For a curved shot at goal, curveShootdestXZ gets the long 20–40 metre extension.
                // destXZ only moves (2 - cos) × 5 metres, where cos is the angle to the attack
                // axis: a shot straight down the axis (cos 1) moves 5 metres, and one at 60° (cos
                // 0.5) moves 7.5 metres.
                if (this.eState == BallState.SHOOT || this.eState == BallState.LOBBING_SHOOT)
                {
                    float extendValue = Random.Range(20.0f, 40.0f) * oneMeter.v;

                    this.curveShootdestXZ = this.destXZ + shootVec * extendValue;

                    float cosValue = 1.0f;
                    if (goalKeeper.bAttackDirectionIsLeft == true)
                    {
                        cosValue = Vector3.Dot(shootVec, Vector3.right);
                    }
                    else
                    {
                        cosValue = Vector3.Dot(shootVec, Vector3.left);
                    }

                    extendValue = (2.0f - cosValue) * 5.0f * oneMeter.v;
                    this.destXZ = this.destXZ + shootVec * extendValue;
                }
                else
                {
                    // For a curved miss both destinations share the same 20–40 metre extension.
                    float extendValue = Random.Range(20.0f, 40.0f) * oneMeter.v;

                    this.destXZ = this.destXZ + shootVec * extendValue;
                    this.curveShootdestXZ = this.destXZ;
                }
            }

            // The destination is never below ground level. The distance is measured to it in world
            // units and converted to metres for the timing.
            this.destXZ.y = Mathf.Max(this.destXZ.y, 0.0f);
            destDistance = (this.destXZ - this.shootStartPos).magnitude;
            float playerBallShootDistance = destDistance / oneMeter.v;

            if (curveTypeShoot == true)
            {
                curveShootBallRotType = false;

                // cos is the dot product of the shot line with the keeper's attack direction,
                // which is the shooter's goal axis. Wider angles give smaller values.
                float cosValue = 1.0f;
                if (goalKeeper.bAttackDirectionIsLeft == true)
                {
                    cosValue = Vector3.Dot(shootVec, Vector3.right);
                }
                else
                {
                    cosValue = Vector3.Dot(shootVec, Vector3.left);
                }

                float rotValue = 90.0f;
                float midPosScale00 = 0.2f;
                float midPosScale01 = 0.25f;

                // midPosScale00 sets how far the midpoint is bent sideways and grows by (2 - cos).
                // With cos 1, a banana kick gives 0.5 and an inside kick 0.1. midPosScale01 sets
                // how far the end point moves along z.
                if (id02 == PotentialManager.POTENTIAL_ACTIONTYPE.BANANA_KICK)
                {
                    midPosScale01 = 0.25f;
                    midPosScale00 = 0.5f;
                    midPosScale00 = midPosScale00 * (2.0f - cosValue);
                }
                else if (id02 == PotentialManager.POTENTIAL_ACTIONTYPE.INSIDE_KICK)
                {
                    midPosScale01 = 0.1f;
                    midPosScale00 = 0.1f;
                    midPosScale00 = midPosScale00 * (2.0f - cosValue);
                }
                else if (id02 == PotentialManager.POTENTIAL_ACTIONTYPE.NONE)
                {
                    midPosScale01 = 0.25f;
                    midPosScale00 = 0.2f;
                    midPosScale00 = midPosScale00 * (2.0f - cosValue);
                }

                // The bend side depends on which half the destination is in. Within 45° of the
                // axis (cos above about 0.707) the sign of the destination's z decides; at wider
                // angles the sign of the start's z decides. Each case flips rotValue,
                // midPosScale01 or both, and records the flip in curveShootBallRotType.
                if (destXZ.x > 0.0f)
                {
                    if (cosValue > Mathf.Cos(45.0f * Mathf.Deg2Rad))
                    {
                        if (destXZ.z > 0.0f)
                        {
                            rotValue = -rotValue;
                            midPosScale01 = -midPosScale01;
                            curveShootBallRotType = true;
                        }
                    }
                    else
                    {
                        if (shootStartPos.z < 0.0f)
                        {
                            rotValue = -rotValue;
                            midPosScale01 = -midPosScale01;
                            curveShootBallRotType = true;
                        }
                    }
                }
                else
                {
                    if (cosValue > Mathf.Cos(45.0f * Mathf.Deg2Rad))
                    {
                        if (destXZ.z < 0.0f)
                        {
                            rotValue = -rotValue;
                        }
                        else
                        {
                            midPosScale01 = -midPosScale01;
                            curveShootBallRotType = true;
                        }
                    }
                    else
                    {
                        if (shootStartPos.z > 0.0f)
                        {
                            rotValue = -rotValue;
                        }
                        else
                        {
                            midPosScale01 = -midPosScale01;
                            curveShootBallRotType = true;
                        }
                    }
                }

                // The midpoint lies 40% of the way along the shot line, plus a sideways offset:
                // the shot line turned ±90° about the vertical, with a length of destDistance ×
                // midPosScale00 capped at 150. For example, a distance of 200 with scale 0.5 gives
                // an offset of 100.
                shootMidPos = shootStartPos + shootVec * destDistance * 0.4f + (Quaternion.Euler(0.0f, rotValue, 0.0f) * (shootVec * Mathf.Min(destDistance * midPosScale00, 150.0f)));

                // The end point then slides along z by destDistance × midPosScale01. For example,
                // 200 × 0.25 moves it 50.
                destXZ.z += destDistance * midPosScale01;

                if (this.eState == BallState.SHOOT || this.eState == BallState.LOBBING_SHOOT)
                {
                    // A curved shot at goal is clamped between the posts. Its timing uses the
                    // extended curveShootdestXZ, not the clamped end point.
                    destXZ.z = Mathf.Clamp(destXZ.z, -this.goalPostHalfSizeZ.v, this.goalPostHalfSizeZ.v);
                    playerBallShootDistance = (curveShootdestXZ - this.shootStartPos).magnitude / oneMeter.v;
                }

                // destDistance is recomputed because the z shift and the clamp moved destXZ.
                destDistance = (this.destXZ - this.shootStartPos).magnitude;
            }

            {
                bounceFreekickShoot = false;
                if (bLongKick == true)
                {
                    if (this.eState == BallState.SHOOT || this.eState == BallState.LOBBING_SHOOT)
                    {
                        // The bounce chance in percent is 35 minus the shot distance in metres,
                        // truncated. A 20-metre free kick bounces in 15 rolls of 100; from 35
                        // metres or farther it never does.
                        int tempValue = (int)(30.0f - dist / oneMeter.v + 5.0f);
                        if (Random.Range(0, 100) < tempValue)
                        {
                            bounceFreekickShoot = true;
                        }
                    }
                }
            }

            // Flight time scales with metre distance and falls as shoot_ability rises, so the base
            // speed is (shoot_ability + fm._103831.v) / fm._103832.v, independent of distance.
            shootingTime = (playerBallShootDistance / (shooter.playerInfo.shoot_ability + (fm._103831).v)) * (fm._103832).v;
            shootBallSpeed = playerBallShootDistance / shootingTime;

            // The potential's speed bonus is added first and then scaled by its percent factor.
            shootBallSpeed += shooter.playerInfo.potential_Value_BALL_SPEED_UP_BY_SHOOT;
            shootBallSpeed *= shooter.playerInfo.potential_Percent_BALL_SPEED_UP_BY_SHOOT;

            // Shoot Last Power Gauge Factor.
            float shootRate;
            // For my team, the last power-gauge rate interpolates between fm._104503.v at rate 0
            // and fm._104513.v at rate 1, divided by 100, and scales the speed.
            if (shooter.bMyTeam == true && Player.GetLastShootGaugeRate(out shootRate) == true)
            {
                float powerScale = (fm._104513.v - fm._104503.v);
                float gaugeScale = (powerScale * shootRate + fm._104503.v) * 0.01f;

                shootBallSpeed *= gaugeScale;
            }

            // The time is recomputed from the final speed in metres. Only after that is the speed
            // converted to world units per second through oneMeter.
            shootingTime = playerBallShootDistance / shootBallSpeed;
            shootBallSpeed *= Ball.oneMeter.v;

            // The flight starts after the animation delay unless the animation is skipped. A
            // potential delay takes priority, and headers get no standard delay.
            this.shootStartTime = MTime.time;

            if (skipShootAnim == false)
            {
                if (shootAnimationPotentialDealayTime > 0.0f)
                {
                    this.shootStartTime += shootAnimationPotentialDealayTime;
                }
                else if (bHeadingShoot == false)
                {
                    this.shootStartTime += shootAnimationStartDealayTime;
                }
            }
            if (shootByHeading == true)
            {
                // A header records the starting lob height and a drop speed: 100–500 for a goal
                // and 500–600 for a miss.
                startRobbingHeightByHeading = robbing_Height;

                if (this.shootResult == true)
                {
                    dropBallSpeedByHeading = UnityEngine.Random.Range(100.0f, 500.0f);
                }
                else
                {
                    dropBallSpeedByHeading = UnityEngine.Random.Range(500.0f, 600.0f);

                }
                
                // The end line between the posts is taken on the side where the destination lies,
                // at x = ±fieldHalfSizeX.
                Vector3 lineStart;
                Vector3 lineEnd;
                if (destXZ.x < 0.0f)
                {
                    lineStart = new Vector3(-fieldHalfSizeX.v, 0.0f, -goalPostHalfSizeZ.v);
                    lineEnd = new Vector3(-fieldHalfSizeX.v, 0.0f, goalPostHalfSizeZ.v);
                }
                else
                {
                    lineStart = new Vector3(fieldHalfSizeX.v, 0.0f, -goalPostHalfSizeZ.v);
                    lineEnd = new Vector3(fieldHalfSizeX.v, 0.0f, goalPostHalfSizeZ.v);
                }

                // A lobbed header miss whose path crosses the mouth of the goal drops at speed 10.
                if (this.eState == BallState.LOBBING_SHOOT_OUT)
                {
                    if (IsIntersectLineToLine(this.gameObject.transform.localPosition, destXZ, lineStart, lineEnd))
                    {
                        dropBallSpeedByHeading = 10.0f;
                    }
                }
            }

            // Ownership is released only after every calculation that needed owner or shooter
            // positions. Receiver info is then cleared, so no pass target stays attached to the
            // ball in flight.
            if (owner != null)
            {
                owner.bOwnBall = false;
            }

            owner = null;

            AllClearReceiverInfo();

            bMidRangeShoot = false;
            // A mid-range shot is one taken by my team from outside the penalty area it attacks.
            // The test uses the shooter's x and z as a 2D point.
            if (shooter.bMyTeam)
            {
                Vector2 shooterPos = new Vector2(this.shooter.transform.localPosition.x, this.shooter.transform.localPosition.z);
                if (shooter.bAttackDirectionIsLeft)
                {
                    bMidRangeShoot = !this.leftPenaltyArea.Contains(shooterPos);
                }
                else
                {
                    bMidRangeShoot = !this.rightPenaltyArea.Contains(shooterPos);
                }
            }

            if (bHeadingShoot == false)
            {
                // The special mission index is taken from the shooter's potential table only for
                // non-header shots whose potential check flag is set.
                shootWithPotentialSpecialIndex = 0;
                if (this.shooter.forCheckPotential == true)
                {
                    if (this.shooter.myPotentialTable != null)
                    {
                        shootWithPotentialSpecialIndex = this.shooter.myPotentialTable.specialMissionType;
                    }
                }
            }

            // Kicker flags are reset only for set-piece takers and keepers, as captured at the
            // start.
            if (bKickOrderMode == true)
            {
                this.shooter.ResetKickerInfo();
            }

            // On a free kick every wall player of the defending team turns toward the ball and
            // starts a WALL_PLAYER_JUMP action. The loop expects at least 11 entries in each team
            // array.
            if (bLongKick == true)
            {
                Player[] CheckTeamPlayers = null;

                if (this.shooter.bMyTeam == true)
                {
                    CheckTeamPlayers = this.enemy;
                }
                else
                {
                    CheckTeamPlayers = this.player;
                }

                for (int tempI = 0; tempI < 11; tempI++)
                {
                    if (CheckTeamPlayers[tempI].bWallPlayer == true)
                    {
                        CheckTeamPlayers[tempI].lastDirection = this.transform.localPosition - CheckTeamPlayers[tempI].transform.localPosition;
                        CheckTeamPlayers[tempI].SetActionInfo(0.0f,
                                                              0.0f,
                                                              0.49f,
                                                              true,
                                                              Player.ACT_FSM.WALL_PLAYER_JUMP,
                                                              Vector3.zero,
                                                              CheckTeamPlayers[tempI].transform.localPosition);
                    }
                }
            }

            // Stamina is charged once per shot attempt, whether or not the shot is on target.
            shooter.UpdateStamina_forOnce(EventManager.Type2.SHOOT_ATTEMP);

            if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && shooter.bMyTeam == true)
            {
                PotentialGaugeData.Instance.AddShootingCount();
            }

            // A potential cut-in is shown only for a goal scored with a potential. When none is
            // shown, my team's on-target valid shot gets the normal goal cut-in. Its delay is a
            // quarter of the ball's travel time to enemy[0].
            bool showCutin = false;
            if (shootResult == true && id00 != PotentialManager.POTENTIAL_TYPE.NONE)
            {
                showCutin = PotentialManager.Instance.ShowCutin(shooter, goalKeeper, id00);
            }

            if (showCutin == false && shooter != null && shooter.bMyTeam == true && result00 == true && shootValid == true)
            {
                EventManager.Instance.StartNormalCutinAnim(ballLastTouchPlayer,
                                                           enemy[0],
                                                           CutinPlayer.ActionType.MYTEAM_GOALIN,
                                                           Vector3.Distance(enemy[0].gameObject.transform.localPosition, this.gameObject.transform.localPosition) / this.shootBallSpeed * 0.25f);
            }

            // In battle minimap mode, a valid shot by my team also gets a cut-in entry and a
            // timeline card.
            if (result00 == true && shootValid == true && GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE && shooter.bMyTeam == true)
            {
                EventManager.Instance.SetCutinInfo(shooter, CutinPlayer.ActionType.MYTEAM_VALID_SHOOT);
                TimeLineDock.Instance.InsertNewCard(shooter, CutinPlayer.MYTEAM_VALID_SHOOT_TEXT, false, 2);
            }

            // Per-player shot counts go in the slot from GetRecordIndex. Team totals and valid or
            // invalid counts follow the same final result.
            shooter.recordShootCount[shooter.GetRecordIndex()]++;
            if (shooter.bMyTeam)
            {
                GameManager.Instance.myTeamShootCount.v++;
            }
            else
            {
                GameManager.Instance.enemyTeamShootCount.v++;
            }

            if (result00 == true && shootValid == true)
            {
                if (shooter.bMyTeam)
                {
                    GameManager.Instance.myTeamValidShootCount.v++;
                }
                else
                {
                    GameManager.Instance.enemyTeamValidShootCount.v++;
                }
            }
            else
            {
                shooter.recordInvalidShootCount[shooter.GetRecordIndex()]++;
            }
            
            // Only valid shots reach the match timeline. My team's entries go on the left and the
            // enemy's on the right, and the text marks a potential shot first, then a penalty,
            // then a normal shot.
            if (result00 == true && shootValid == true)
            {
                GameManager.GameTimeLineInfo tempInfo = new GameManager.GameTimeLineInfo();
                if (shooter.bMyTeam)
                {
                    tempInfo.leftPlayerName = shooter.playerInfo.tableOriginCardInfo.targetName;

                    if (id00 != PotentialManager.POTENTIAL_TYPE.NONE)
                    {
                        tempInfo.leftText = GameManager.Instance.GetLocalizationSystemTxt(GameManager.LocalizationSystemTextIndex.T_30719);
                    }
                    else if (shootByPenaltyKick)
                    {
                        tempInfo.leftText = GameManager.Instance.GetLocalizationSystemTxt(GameManager.LocalizationSystemTextIndex.T_31551);
                    }
                    else
                    {
                        tempInfo.leftText = GameManager.Instance.GetLocalizationSystemTxt(GameManager.LocalizationSystemTextIndex.T_32012);
                    }

                    tempInfo.leftColorType = 1;
                }
                else
                {
                    tempInfo.rightPlayerName = shooter.playerInfo.tableOriginCardInfo.targetName;

                    if (id00 != PotentialManager.POTENTIAL_TYPE.NONE)
                    {
                        tempInfo.rightText = GameManager.Instance.GetLocalizationSystemTxt(GameManager.LocalizationSystemTextIndex.T_30719);
                    }
                    else if (shootByPenaltyKick)
                    {
                        tempInfo.rightText = GameManager.Instance.GetLocalizationSystemTxt(GameManager.LocalizationSystemTextIndex.T_31551);
                    }
                    else
                    {
                        tempInfo.rightText = GameManager.Instance.GetLocalizationSystemTxt(GameManager.LocalizationSystemTextIndex.T_32012);
                    }

                    tempInfo.rightColorType = 1;
                }
                tempInfo.shooterCardGrade = shooter.playerInfo.tableOriginCardInfo.grade;

                GameManager.Instance.AddTimeLineInfo(tempInfo);
            }

            // Headers leave the replay action unchanged.
            if( !shootByHeading )
                shooter.replayActFSM = Player.ACT_FSM.SHOOT;

            // The kick sound is delayed by 0.15 s when the normal cut-in is showing for my team's
            // valid non-header shot in single minimap mode.
            float tempTime = 0.0f;
            if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && result00 == true && shootValid == true && shooter != null && shooter.bMyTeam && shootByHeading == false)
            {
                if(CutinPlayer.showNormalCutin == true)
                    tempTime = 0.15f;
            }

            SoundManager.Instance.PlaySound(SOUND_INFO.KICK_COMMON, tempTime);

            // During a multiplayer game that is not in its set state, a team shout sound plays for
            // either side. Otherwise only my team's shots get commentary.
            if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
            {
                MultiGameManager.Instance.AddPlayTeamMentSound(SOUND_INFO.MUL_SHOOT, SOUND_INFO.MUL_SHOOT_EN, 0.0f, shooter.bMyTeam);
            }
            else
            {
                if (shooter.bMyTeam)
                {
                    string callName = shooter.playerInfo.tableOriginCardInfo.callName;

                    // A call name whose first character is '0' counts as having none.
                    if (callName[0] == '0')
                    {
                        callName = string.Empty;
                    }

                    // The call name plays only when a 0–100 roll does not exceed TeamCallPercent;
                    // otherwise the generic shoot announcement plays, in the language chosen by
                    // gameAnnounce.
                    float tempRandTeamCallingPercent = GameManager.Instance.GV(GameManager.VALUE.TeamCallPercent);
                    if (UnityEngine.Random.Range(0.0f, 100.0f) > tempRandTeamCallingPercent)
                    { 
                        callName = string.Empty; 
                    }

                    if (string.IsNullOrEmpty(callName) == false)
                    {
                        SoundManager.Instance.PlayCallname(callName);
                    }
                    else
                    {
                        SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == 0 ? SOUND_INFO.ANNOUNCE_SHOOT : SOUND_INFO.ANNOUNCE_SHOOT_EN);
                    }
                }
            }

            // A shot that was on target but invalid returns false, because both flags were cleared
            // above.
            return result00 && shootValid;
        }
    }
}
