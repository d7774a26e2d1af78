/*
 * Runs the attacking decisions of a ball-carrying player, mostly for the AI. Attack_BallOwner_AI
 * weighs shooting, passing and dribbling from the distance to goal, tactics settings and stamina,
 * and rolls for an attack type. It then dispatches to dribble, shoot, an AI pass or a cross.
 * Receivers come from FindBestPassReceiver, which scores teammates by how many opponents are near
 * them or in the pass lane, then draws one by position-based chances; Attack_AI_Pass picks the
 * pass kind by distance. Attack_Pass is the common exit to the ball object, with ActionAfterPass
 * putting the kicker into a pass or throw-in action. All methods share the ball, the 11-player
 * arrays player and enemy, bMyTeam, bAttackDirectionIsLeft and the kicker flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GSFU;

public partial class Player : MonoBehaviour {
	// 선수AI
    public bool Attack_BallOwner_AI(float movingShootingValue = 0f, bool skipShootAnim = false, bool checkShoot = false)
    {
        // 공이 오른쪽/왼쪽 골라인에 가까워져 있으면 패스투핀치 x
        bool bPassThuPinch = false;
        // bPassThuPinch is set when the carrier stands within one unit of the goal line it
        // attacks. Example: with fieldHalfSizeX 50 and attack to the left, x = -49.5 passes
        // because -49.5 <= -49. Later this zeroes the dribble weight, blocks the plain-dribble
        // branch of the cross-zone roll and allows a second receiver search.
        if (bAttackDirectionIsLeft)
        {
            if (gameObject.transform.localPosition.x <= -ball.fieldHalfSizeX.v + 1.0f)
            {
                bPassThuPinch = true;
            }
        }
        if (bAttackDirectionIsLeft == false)
        {
            if (gameObject.transform.localPosition.x >= ball.fieldHalfSizeX.v - 1.0f)
            {
                bPassThuPinch = true;
            }
        }

        // 현재 위치에서 가장 가까운 골포스트를 슈팅지점으로 정한다
        Vector3 shootingPos;
        bool bInDribbleArea = false;
        // goalPost[0] is the target when attacking left and goalPost[1] otherwise. The matching
        // dribble area is tested with the carrier's local (x, z) packed as a Vector2.
        if (bAttackDirectionIsLeft)
        {
            shootingPos = ball.goalPost[0];
            bInDribbleArea = ball.leftGoalLimitDribbleArea.Contains(new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z));
        }
        else
        {
            shootingPos = ball.goalPost[1];
            bInDribbleArea = ball.rightGoalLimitDribbleArea.Contains(new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z));
        }

        // This is measured in local units. The shooting weight divides it by Ball.oneMeter.v, but
        // shoot_range1 and shoot_range2 compare against the raw value.
        float distance = Vector3.Distance(gameObject.transform.localPosition, shootingPos);

        FormulaValue fm = GameManager.Instance.fm;

        // 선수별 슈팅성향에 따른 거리비율을 마련해준다	
        float shootingDistanceRate = 1.0f;
        // The tactics array is chosen by team and indexed by this player's nMyIndex. When it is
        // null, shootingDistanceRate stays 1 and the breakthrough type stays DEFAULT.
        TacticsManager.TacticsPlayerInfo[] tacticsPlayerInfo = null;
        if (bMyTeam)
        {
            tacticsPlayerInfo = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tacticsPlayerInfo = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tacticsPlayerInfo != null)
        {
            if (tacticsPlayerInfo[nMyIndex].shootType == TacticsManager.TacticsPlayerInfo.ShootType.VERY_SHORT)
            {
                shootingDistanceRate = fm._105931.v;
            }
            else if (tacticsPlayerInfo[nMyIndex].shootType == TacticsManager.TacticsPlayerInfo.ShootType.SHORT)
            {
                shootingDistanceRate = fm._105932.v;
            }
            else if (tacticsPlayerInfo[nMyIndex].shootType == TacticsManager.TacticsPlayerInfo.ShootType.DEFAULT)
            {
                shootingDistanceRate = fm._105933.v;
            }
            else if (tacticsPlayerInfo[nMyIndex].shootType == TacticsManager.TacticsPlayerInfo.ShootType.LONG)
            {
                shootingDistanceRate = fm._105934.v;
            }
            else if (tacticsPlayerInfo[nMyIndex].shootType == TacticsManager.TacticsPlayerInfo.ShootType.VERY_LONG)
            {
                shootingDistanceRate = fm._105935.v;
            }
        }

        // The shooting weight falls linearly with metres to goal, is scaled by the shooting-style
        // rate and is floored at 0. Example with illustrative numbers: a table value of 30, 20 m
        // away and rate 1 give 10; at 35 m it gives 0, so the shooting band of the roll is empty.
        float shootingP = Mathf.Max(0, (fm._100801.v - distance / Ball.oneMeter.v) * shootingDistanceRate);

        // The base pass weight is the player's pass_rate plus the team-wide subPassValue, floored
        // at 0 so a large negative offset cannot drive the total down.
        float passP = Mathf.Max(0, playerInfo.pass_rate + teamShareDataInfo.subPassValue);

        float dribbleP = playerInfo.dribble_rate;

        // 선수별 공격성향에 따른 돌파확률
        TacticsManager.TacticsPlayerInfo.BreakThroughType breakThroughType = TacticsManager.TacticsPlayerInfo.BreakThroughType.DEFAULT;

        // A team in all-defense mode is forced to ONLY_PASS whatever the player's own breakthrough
        // setting is.
        if (tacticsPlayerInfo != null)
        {
            if (bMyTeam && GameManager.Instance.inGameMyAllDefense == 1)
                breakThroughType = TacticsManager.TacticsPlayerInfo.BreakThroughType.ONLY_PASS;
            else if (!bMyTeam && GameManager.Instance.inGameEnemyAllDefense == 1)
                breakThroughType = TacticsManager.TacticsPlayerInfo.BreakThroughType.ONLY_PASS;
            else if (tacticsPlayerInfo != null)
                breakThroughType = tacticsPlayerInfo[nMyIndex].breakThroughType;
        }


        // Each breakthrough type adds its own pair of table offsets to the dribble and pass
        // weights, and each result is floored at 0. An unmatched type leaves both weights
        // unchanged.
        if (breakThroughType == TacticsManager.TacticsPlayerInfo.BreakThroughType.ONLY_PASS)
        {
            dribbleP = Mathf.Max(0, dribbleP + fm._105951.v);
            passP = Mathf.Max(0, passP + fm._105941.v);
        }
        else if (breakThroughType == TacticsManager.TacticsPlayerInfo.BreakThroughType.PASS)
        {
            dribbleP = Mathf.Max(0, dribbleP + fm._105952.v);
            passP = Mathf.Max(0, passP + fm._105942.v);
        }
        else if (breakThroughType == TacticsManager.TacticsPlayerInfo.BreakThroughType.DEFAULT)
        {
            dribbleP = Mathf.Max(0, dribbleP + fm._105953.v);
            passP = Mathf.Max(0, passP + fm._105943.v);
        }
        else if (breakThroughType == TacticsManager.TacticsPlayerInfo.BreakThroughType.BREAKTHROUGH)
        {
            dribbleP = Mathf.Max(0, dribbleP + fm._105954.v);
            passP = Mathf.Max(0, passP + fm._105944.v);
        }
        else if (breakThroughType == TacticsManager.TacticsPlayerInfo.BreakThroughType.ONLY_BREAKTHROUGH)
        {
            dribbleP = Mathf.Max(0, dribbleP + fm._105955.v);
            passP = Mathf.Max(0, passP + fm._105945.v);
        }

        // 선수의 스테미너현재가 0이거나 공이 골라인 가까이 있으면 드리블 비율을 0로
        if (playerInfo.stamina_now <= 0 || bPassThuPinch)
            dribbleP = 0;
        else if (playerInfo.stamina_now <= playerInfo.stamina_max * 0.5f)
        {
            // Below half stamina the dribble weight scales linearly, reaching full weight at
            // exactly half. Example: stamina 30 of 100 gives a factor of 0.3 * 2 = 0.6.
            dribbleP = dribbleP * (playerInfo.stamina_now / playerInfo.stamina_max) * 2;
        }

        // 확률총합
        float totalP = shootingP + passP + dribbleP;
        // The roll is uniform over the summed weights. If all three weights are 0, randP is 0, no
        // strict "<" test below succeeds, and the player dribbles.
        float randP = UnityEngine.Random.Range(0f, totalP);

        // 패스일때 수비가 커트할 확률과, 패스 타입 판단변수
        int getPassCutCount = 0, getPassDirType = 0;

        // 최적의 패스 받을 선수 체크
        Player passReceiver = null;

        // 공격 타입
        int attackType = 0;

        // 크로스존 체크
        if (IsInCrossZone())
        {

            // Inside the cross zone a separate three-way roll on table weights decides, and randP
            // and distance are ignored.
            List<Player> tempEnemies = null;
            int useVarType = 0;
            float crossP = fm._104801.v + fm._104802.v + fm._104803.v;
            float crossP_Rand = UnityEngine.Random.Range(0, crossP);
            // In the first band the player looks for a receiver with no penalty-box restriction
            // and no no-mark check. A receiver found means a pass (3); otherwise the player
            // dribbles (1).
            if (crossP_Rand < fm._104801.v) // 슈팅(중앙위치 or 패널티 박스 안에서 30 m 이내)
            {
                getPassCutCount = 0;
                getPassDirType = 0;
                passReceiver = FindBestPassReceiver(ref getPassCutCount, ref getPassDirType, false, false);
                if (passReceiver != null)
                    attackType = 3;
                else
                    attackType = 1;
            }
            else if (bPassThuPinch == false && crossP_Rand < fm._104801.v + fm._104802.v) // 패스(패널티박스 10m 내에 상대방이 없을 때)
            {
                // The second band dribbles, but only when the carrier is not pinched at the goal
                // line. Otherwise control falls through to the cross test.
                attackType = 1;
            }
            else if (AreThereAnyAttackersInPenaltyBox(ref tempEnemies, 10f * Ball.oneMeter.v)) // 크로스(페널티박스 10m 내에 상대방이 있을 때)
            {
                // A cross (4) is chosen only when the penalty-box search with a 10 m range reports
                // attackers.
                attackType = 4;
            }
            else // 현재위치 바로 옆자리의 선수에게 패스(패널티박스 10m 내에 상대방이 있을 때)
            {
                // This is the fallback when there is no cross target: the same receiver search as
                // the first band, with a dribble if it finds no one.
                getPassCutCount = 0;
                getPassDirType = 0;
                passReceiver = FindBestPassReceiver(ref getPassCutCount, ref getPassDirType, false, false);
                if (passReceiver != null)
                    attackType = 3;
                else
                    attackType = 1;
            }
        }
        else if (bInDribbleArea)
        {
            // 골 격차구역
            attackType = 2;
        }
        else if (randP < shootingP && playerInfo.shoot_range1 < distance && distance < playerInfo.shoot_range2) // 슈팅(중앙위치 or 패널티 박스 안에서 30 m 이내)
        {
            // A shot needs both the roll in the shooting band and a distance strictly between the
            // player's two shoot ranges. A shooting-band roll that fails the range test also
            // satisfies the pass test below, because randP < shootingP <= shootingP + passP, so it
            // becomes a pass attempt.
            attackType = 2;
        }
        else if (randP < shootingP + passP) // 패스(페널티박스 10m 내에 상대방이 없을 때)
        {
            // Inside the enemy penalty area the search skips its running best-score pick, so a
            // receiver can come only from the position draw. When no receiver is found there, the
            // player shoots (2); outside it, the player dribbles (1).
            bool bCheckInEnemyPenalty = InEnemyPenaltyArea();

            getPassCutCount = 0;
            getPassDirType = 0;
            passReceiver = FindBestPassReceiver(ref getPassCutCount, ref getPassDirType, bCheckInEnemyPenalty, true);
            if (bPassThuPinch && passReceiver == null)
            {
                // When pinched at the goal line, a failed search is retried without the
                // penalty-box flag before giving up.
                passReceiver = FindBestPassReceiver(ref getPassCutCount, ref getPassDirType, false, true);
            }
            if (bCheckInEnemyPenalty && passReceiver == null)
                attackType = 2;
            else if (!bCheckInEnemyPenalty && passReceiver == null)
                attackType = 1;
            else
                attackType = 3;
        }
        else // 드리블(페널티박스 10m 내에 상대방이 있을 때)
        {
            attackType = 1;
        }

        // 드리블공격 또는 패스공격
        if (checkShoot)
        {
            // With checkShoot the method only reports whether a shot was chosen and performs no
            // action. In every other case it returns false, even after an action ran.
            if (attackType == 2)
                return true;
        }
        else
        {
            // Types 1 to 4 map to dribble, shoot, AI pass and cross. attackType is always set to
            // one of them above, so exactly one action runs.
            switch (attackType)
            {
                case 1:
                    Attack_Dribble();
                    break;

                case 2:
                    Attack_Shoot(Vector3.zero, false, false, movingShootingValue, skipShootAnim);
                    break;

                case 3:
                    Attack_AI_Pass(passReceiver, getPassCutCount, getPassDirType);
                    break;

                case 4:
                    Attack_Cross();
                    break;
            }
        }

        return false;
    }

    /// <summary>
    /// Chooses the pass kind from the distance between ball and receiver, using the direction type
    /// (0, 1 or 2) and cut count that FindBestPassReceiver reported. passReceiver must be non-null,
    /// because passDir reads its transform before the later null check.
    /// </summary>
    public void Attack_AI_Pass(Player passReceiver, int getPassCutCount, int getPassType)
    {
        // 패스범위를 결정해준다(거리에 따라 다른 종류의 패스를 사용)
        // 40cm 내외	: 들고차기(30%).발로차기(70%)
        // 15m 내외	: 텐더치기
        // 40m 내외	: 텐더치기(80% ~ 50% ... 10%줄어듬),로빙(20% ~ 50% ... 10%씩 늘어남)
        // 40m 초과	: 로빙
        Vector3 passDir = passReceiver.transform.localPosition - ball.transform.localPosition;
        float distance = passDir.magnitude;

        // Under 15 m, direction type 0 is always a ground pass. Other types go on the ground when
        // Random.Range(0, 100), which gives 0 to 99, is below 70, that is 70% of the time, and lob
        // otherwise.
        if (distance < 15.0f * Ball.oneMeter.v)
        {
            bool bLobbing = true;
            if (getPassType == 0 || UnityEngine.Random.Range(0, 100) < 70)
            {
                bLobbing = false;
            }
            Attack_Pass(passReceiver, bLobbing, false, true, false, passDir, false);
        }
        // 공들고차기의 경우 이곳에 진입한다
        else if (distance < ball.shortPassLength)
        {
            // Up to ball.shortPassLength, types 0 and 1 always pass to the player, and type 2 does
            // so 70% of the time. The lob odds match the short band.
            if (getPassType == 0 || getPassType == 1 || UnityEngine.Random.Range(0, 100) < 70)
            {
                bool bLobbing = true;
                if (getPassType == 0 || UnityEngine.Random.Range(0, 100) < 70)
                {
                    bLobbing = false;
                }
                
                Attack_Pass(passReceiver, bLobbing, false, true, false, passDir, false);
            }
            else
            {
                // The through ball is aimed 15 to 40 m along the pass direction. The vector is
                // converted to units before it reaches Attack_PassThru as the destination.
                Attack_PassThru(false, passDir.normalized * UnityEngine.Random.Range(15.0f, 40.0f) * Ball.oneMeter.v);	// 15~40미터 사이로 공을 대시해준다 
            }
        }
        else
        {
            // Beyond the short length, types 0 and 1 always pass to the player. Type 2 does so
            // with (50 + 10 * cuts)% chance, so 3 cuts give 80% and 5 or more always pass. These
            // long passes lob 80% of the time.
            if (getPassType == 0 || getPassType == 1 || UnityEngine.Random.Range(0, 100) < 50 + getPassCutCount * 10)
            {
                Attack_Pass(passReceiver, (UnityEngine.Random.Range(0, 100) < 80) ? true : false , false, true, false, passDir, false); 
            }
            else
            {
                Attack_PassThru(false, passDir.normalized * UnityEngine.Random.Range(15.0f, 40.0f) * Ball.oneMeter.v); // 15~40미터 사이로 공을 대시해준다 
            }
        }

        // When an AI defender passes to an attacker or midfielder, the receiver shows one of three
        // localized texts. Random.Range(0, 3) on ints yields 0 to 2, so each text is equally
        // likely.
        if (!ZoomCameraController.IsUserControllMode() && myPositionType == PositionType.DEFENSE && passReceiver != null)
        {
            if (passReceiver.myPositionType == PositionType.ATTACK || passReceiver.myPositionType == PositionType.MIDDLE)
            {
                int randNum = UnityEngine.Random.Range(0, 3);

                switch (randNum)
                {
                    case 0:
                        passReceiver.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2409));
                        break;
                    case 1:
                        passReceiver.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2407));
                        break;
                    case 2:
                        passReceiver.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2404));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing without a tutorial instance. A long pass lobs and reports LONG, and a short
    /// pass stays on the ground and reports SHORT. The pass skips the offside check, is flagged
    /// perfect, and the tutorial is told its type afterwards.
    /// </summary>
    public void TutorialPass(Player passReceiver, bool bLongPass)
    {
        if (TutorialSingleGamePlay.Instance != null)
        {
            Vector3 passDir = passReceiver.transform.localPosition - ball.transform.localPosition;

            bool bLobbing = false;
            TutorialSingleGamePlay.PassType passType = TutorialSingleGamePlay.PassType.SHORT;

            if (bLongPass)
            {
                bLobbing = true;
                passType = TutorialSingleGamePlay.PassType.LONG;
            }

            Attack_Pass(passReceiver, bLobbing, false, false, true, passDir, false);

            TutorialSingleGamePlay.Instance.OnReceivePass(passType);
        }
    }
    
    /// <summary>
    /// Set-piece takers wait on freeKickUserInputTime and everyone else waits on actFSMTime. A pass
    /// becomes usable once MTime.time has reached the stored time.
    /// </summary>
    public bool CheckUsablePass()
    {
        if (bKickOffKicker || bFreeKicker || bCornerKicker || bThrower || bPenaltyKicker)
        {
            if (freeKickUserInputTime > MTime.time)
            {
                return false;
            }
        }
        else if (actFSMTime > MTime.time)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the chosen teammate or null and writes that teammate's cut count and direction type
    /// through the ref parameters. Both team arrays are assumed to hold 11 players.
    /// </summary>
    public Player FindBestPassReceiver(ref int getPassCutCount, ref int getPassDirType, bool inEnemyPenaltyBox, bool checkNoMarkDribble, bool checkOnlyFrontPlayer = false)
    {
        Player[] alliance, enemies;
        if (bMyTeam)
        {
            alliance = player;
            enemies = enemy;
        }
        else
        {
            alliance = enemy;
            enemies = player;
        }

        
        // mayBeOffside marks a carrier within 26 m of the goal line being attacked. Example: half
        // length 52 m, attacking right, x = 30 m gives 22 < 26. It keeps type-0 candidates out of
        // the draw and enables the no-mark check at the end.
        bool mayBeOffside = false;
        if (bAttackDirectionIsLeft)
        {
            if (ball.fieldHalfSizeX.v + gameObject.transform.localPosition.x < 26 * Ball.oneMeter.v)
            {
                mayBeOffside = true;
            }
        }
        if (bAttackDirectionIsLeft == false)
        {
            if (ball.fieldHalfSizeX.v - gameObject.transform.localPosition.x < 26 * Ball.oneMeter.v)
            {
                mayBeOffside = true;
            }
        }


        // The 10 m radius is squared once so each opponent test can compare sqrMagnitude without a
        // square root.
        float enemyPassCutRange = 10 * Ball.oneMeter.v;
        enemyPassCutRange *= enemyPassCutRange;

        List<KeyValuePair<float, Player>> directForwardSortedList = new List<KeyValuePair<float, Player>>();
        List<KeyValuePair<float, Player>> forwardSortedList = new List<KeyValuePair<float, Player>>();
        List<KeyValuePair<float, Player>> backwardSortedList = new List<KeyValuePair<float, Player>>();

        // Direction types are stored at loop slot i, but cut counts are stored at the mate's
        // clamped nMyIndex, and the final lookup uses bestReceiver.nMyIndex. The two match only
        // when a player's nMyIndex equals its array slot.
        int[] getPassCutCount_List = new int[11];
        int[] getPassDirType_List = new int[11];

        Player bestReceiver = null;
        // Starting at MinValue means the first scored mate becomes the running best, unless
        // inEnemyPenaltyBox suppresses that pick.
        float bestPassP = float.MinValue;

        FormulaValue fm = GameManager.Instance.fm;

        for (int i = 0; i < 11; ++i)
        {
            // 패스오류검출용=
            float fxPoint = -1; 
            // 카운터 초기화=
            getPassCutCount_List[i] = 0; 
            getPassDirType_List[i] = 0; 

            // 자신위치는 체크안해도됨=
            Player mate = alliance[i];
            if (mate == this)
            {
                continue;
            }

            // Mates behind the carrier along the attack direction are skipped. A mate at exactly
            // the same x is kept.
            if (checkOnlyFrontPlayer)
            {
                if (bAttackDirectionIsLeft)
                {
                    if (mate.transform.localPosition.x > this.transform.localPosition.x)
                        continue;
                }
                else if (bAttackDirectionIsLeft == false)
                {
                    if (mate.transform.localPosition.x < this.transform.localPosition.x)
                        continue;
                }
            }


            // 공차기 방향 계산=
            int cutCount = 0, mateCount = 0; 
            Vector3 passDir = mate.transform.localPosition - ball.gameObject.transform.localPosition; 
            // The distance is in metres and is measured from the ball, not from the carrier.
            float distance = passDir.magnitude / Ball.oneMeter.v; 

            int passDirType = Ball.GetPassTypeByPassDir(bAttackDirectionIsLeft, passDir);
            getPassDirType_List[i] = passDirType;


            // By default a type-0 pass must be strictly between 0 and 30 m, and types 1 and 2
            // strictly between 0 and 40 m. SHORT and LONG passing styles replace these bounds with
            // table values. The carrier's own tactics entry governs, not the mate's.
            float shortDistancePass = 0;
            float forwardDistancePass = 0;
            float backwardDistancePass = 0;
            float directForwardDistance = 30;
            float forwardDistance = 40;
            float backwardDistance = 40;

            TacticsManager.TacticsPlayerInfo[] tacticsPlayerInfo = null;

            if (bMyTeam)
            {
                tacticsPlayerInfo = TacticsManager.Instance.myTacticsPlayerInfo;
            }
            else
            {
                tacticsPlayerInfo = TacticsManager.Instance.enemyTacticsPlayerInfo;
            }

            // 선수별 패스형식에 따른 거리제한을 둔다
            TacticsManager.TacticsPlayerInfo.PassType passType = TacticsManager.TacticsPlayerInfo.PassType.DEFAULT;

            if (tacticsPlayerInfo != null)
            {
                // A team in all-defense mode always uses the LONG distance bounds.
                if (bMyTeam && GameManager.Instance.inGameMyAllDefense == 1)
                    passType = TacticsManager.TacticsPlayerInfo.PassType.LONG;
                else if (!bMyTeam && GameManager.Instance.inGameEnemyAllDefense == 1)
                    passType = TacticsManager.TacticsPlayerInfo.PassType.LONG;
                else
                    passType = tacticsPlayerInfo[nMyIndex].passType;
            }
            
            if (passType == TacticsManager.TacticsPlayerInfo.PassType.SHORT)
            {
                shortDistancePass = 0;
                forwardDistancePass = fm._105924.v;
                backwardDistancePass = fm._105924.v;
                directForwardDistance = fm._105926.v;
                forwardDistance = fm._105925.v;
                backwardDistance = fm._105925.v;
            }
            else if (passType == TacticsManager.TacticsPlayerInfo.PassType.LONG)
            {
                shortDistancePass = 0;
                forwardDistancePass = fm._105927.v;
                backwardDistancePass = fm._105927.v;
                directForwardDistance = fm._105929.v;
                forwardDistance = fm._105928.v;
                backwardDistance = fm._105928.v;
            }

            // 뒤로 돌리는 경우 5미터 ~ 40미터
            if (passDirType == 0 && (distance <= shortDistancePass || distance >= directForwardDistance))
                continue;
            // 전방 5미터 ~ 40미터
            else if (passDirType == 1 && (distance <= forwardDistancePass || distance >= forwardDistance))
                continue;
            // 후방 패스의 경우 5미터 ~ 40미터
            else if (passDirType == 2 && (distance <= backwardDistancePass || distance >= backwardDistance))
                continue;

            // A CENTER carrier considers only mates inside the middle half of the pitch width, and
            // a SIDE carrier only those outside it. Example: fieldHalfSizeZ 34 puts the boundary
            // at |z| = 17.
            if (tacticsPlayerInfo != null && tacticsPlayerInfo[nMyIndex].attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
            {
                if (mate.transform.localPosition.z > ball.fieldHalfSizeZ.v * 0.5f || mate.transform.localPosition.z < -ball.fieldHalfSizeZ.v * 0.5f)
                    continue;
            }
            else if (tacticsPlayerInfo != null && tacticsPlayerInfo[nMyIndex].attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
            {
                if (mate.transform.localPosition.z <= ball.fieldHalfSizeZ.v * 0.5f && mate.transform.localPosition.z >= -ball.fieldHalfSizeZ.v * 0.5f)
                    continue;
            }

            // The vector is normalized only after its length has been read, because the lane test
            // below needs a unit direction.
            passDir.Normalize();

            // 경로에 선수가 겹치는지 체크
            for (int j = 0; j < 11; ++j)
            {
                // Goalkeepers are never counted as cutters or as nearby markers.
                Player enemy = enemies[j];

                // 골키퍼는 컷트 확률계산시 생략
                if (enemy.myPositionType == PositionType.GOALKEEPER) 
                    continue;
                Vector3 enmeyDir = mate.transform.localPosition - enemy.transform.localPosition;

                // dotEnemy > 0 means the opponent is short of the mate along the pass, and dotBall
                // < 0 means it is past the ball. Together they place the opponent between ball and
                // receiver.
                float dotEnemy = Vector3.Dot(passDir, enmeyDir.normalized);
                Vector3 ballDir = ball.gameObject.transform.localPosition - enemy.transform.localPosition;

                float dotBall = Vector3.Dot(passDir, ballDir.normalized);

                // 내적계산=
                if (dotEnemy > 0.0f && dotBall < 0.0f)
                {
                    float projectionLength = Vector3.Dot(enmeyDir, passDir);

                    // Projecting back from the mate gives the lane point nearest the opponent. The
                    // squared gap is compared to the opponent's squared defense_range.
                    Vector3 destPos = mate.transform.localPosition - passDir * projectionLength;

                    float getDistance = (destPos - enemy.transform.localPosition).sqrMagnitude;

                    if (getDistance <= enemy.playerInfo.defense_range * enemy.playerInfo.defense_range)
                    {
                        // 차단 확률 증가=
                        cutCount++;
                    }
                }

                // 옆에 30M 바운더리에 선수있는지 카운트
                if ((mate.transform.localPosition - enemy.transform.localPosition).sqrMagnitude < enemyPassCutRange)
                {
                    // This counts opponents within 10 m of the mate, whether or not they are in
                    // the lane.
                    mateCount++;
                }
            }

            // 해당 선수의 패스 개연성수치 계산
            fxPoint = fm._101701.v - (mateCount * fm._101702.v + cutCount * fm._101703.v + distance * fm._101704.v);

            getPassCutCount_List[Mathf.Clamp(mate.nMyIndex, 0, 10)] = cutCount;


            // 로빙 리스트에 추가
            if (mayBeOffside == false && passDirType == 0) // 로빙
            {
                if (backwardSortedList.Count <= 0)
                {
                    backwardSortedList.Add(new KeyValuePair<float, Player>(fxPoint, mate));
                }
                else
                {
                    bool bFindSameValue = false;
                    for (int k = 0; k < backwardSortedList.Count; ++k)
                    {
                        if (fxPoint > backwardSortedList[k].Key)
                        {
                            bFindSameValue = true;
                            backwardSortedList.Insert(k, new KeyValuePair<float, Player>(fxPoint, mate));
                            break;
                        }
                    }
                    if (bFindSameValue == false)
                    {
                        backwardSortedList.Add(new KeyValuePair<float, Player>(fxPoint, mate));
                    }
                }
            }
            else if (passDirType == 1) // 텐더
            {
                if (forwardSortedList.Count <= 0)
                {
                    forwardSortedList.Add(new KeyValuePair<float, Player>(fxPoint, mate));
                }
                else
                {
                    bool bFindSameValue = false;
                    for (int k = 0; k < forwardSortedList.Count; ++k)
                    {
                        if (fxPoint > forwardSortedList[k].Key)
                        {
                            bFindSameValue = true;
                            forwardSortedList.Insert(k, new KeyValuePair<float, Player>(fxPoint, mate));
                            break;
                        }
                    }
                    if (bFindSameValue == false)
                    {
                        forwardSortedList.Add(new KeyValuePair<float, Player>(fxPoint, mate));
                    }
                }
            }
            else if (passDirType == 2) // 반픽
            {
                if (directForwardSortedList.Count <= 0)
                {
                    directForwardSortedList.Add(new KeyValuePair<float, Player>(fxPoint, mate));
                }
                else
                {
                    bool bFindSameValue = false;
                    for (int k = 0; k < directForwardSortedList.Count; ++k)
                    {
                        if (fxPoint > directForwardSortedList[k].Key)
                        {
                            bFindSameValue = true;
                            directForwardSortedList.Insert(k, new KeyValuePair<float, Player>(fxPoint, mate));
                            break;
                        }
                    }
                    if (bFindSameValue == false)
                    {
                        directForwardSortedList.Add(new KeyValuePair<float, Player>(fxPoint, mate));
                    }
                }
            }

            // 최적의 패스수치 선수를 모두 뽑은 다음에 수치결과를 취합해서 뽑아야 골고루 뽑을 수 있을변수 계산
            if (inEnemyPenaltyBox == false && bestPassP < fxPoint)
            {
                bestReceiver = mate;
                bestPassP = fxPoint;
                getPassDirType = passDirType;
            }
        }

        // 공격진 성향에 따른 패스순위
        /*
		   공격진(최하 0% - 최고 100%)
		   1. CF확률 ?/8
		   2. WF확률 ?/8
		   3. CM확률 ?/8
		   4. WM확률 ?/8
		   5. CB확률 ?/8
		   6. WB확률 ?/8
		   */

        // 리스트별로 순회하며 무작위로 결정될 성선수 선정=

            // 방향성 우선도(0:반픽패스, 1:텐더(거리이어주기), 2:로빙패스)
            int passTypePriority = 0;
            // The draw cycles through directForwardSortedList, forwardSortedList and
            // backwardSortedList in turn. Each list head is accepted with a table percentage
            // chosen by its card position and list; rejected heads are removed. Positions other
            // than the six listed are always rejected. Every counted iteration removes one entry,
            // and the reset on an empty backward list is not counted, so the loop ends.
            int eachTypeSum = directForwardSortedList.Count + forwardSortedList.Count + backwardSortedList.Count;
            for (int getCount = 0; getCount < eachTypeSum; ++getCount)
            {
                // 반픽 처리(0번)
                if (passTypePriority == 0)
                {
                    if (directForwardSortedList.Count > 0)
                    {
                        string position = directForwardSortedList[0].Value.playerInfo.tableOriginCardInfo.position;

                        bool bFindValid = false;

                        // The table value is cast to int and compared with 0 to 99, so 100 or more
                        // always accepts and 0 or less never does.
                        if (position == "CF" && UnityEngine.Random.Range(0, 100) < (int)fm._101801.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "WF" && UnityEngine.Random.Range(0, 100) < (int)fm._101811.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "CM" && UnityEngine.Random.Range(0, 100) < (int)fm._101821.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "WM" && UnityEngine.Random.Range(0, 100) < (int)fm._101831.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "CB" && UnityEngine.Random.Range(0, 100) < (int)fm._101841.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "WB" && UnityEngine.Random.Range(0, 100) < (int)fm._101851.v)
                        {
                            bFindValid = true;
                        }

                        if (bFindValid)
                        {
                            bestReceiver = directForwardSortedList[0].Value;
                            break;
                        }
                        else
                            directForwardSortedList.RemoveAt(0);
                    }
                    else
                    {
                        passTypePriority = 1;
                    }
                }

                // 리턴(1번)
                if (passTypePriority == 1)
                {
                    if (forwardSortedList.Count > 0)
                    {
                        string position = forwardSortedList[0].Value.playerInfo.tableOriginCardInfo.position;

                        bool bFindValid = false;

                        if (position == "CF" && UnityEngine.Random.Range(0, 100) < (int)fm._101802.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "WF" && UnityEngine.Random.Range(0, 100) < (int)fm._101812.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "CM" && UnityEngine.Random.Range(0, 100) < (int)fm._101822.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "WM" && UnityEngine.Random.Range(0, 100) < (int)fm._101832.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "CB" && UnityEngine.Random.Range(0, 100) < (int)fm._101842.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "WB" && UnityEngine.Random.Range(0, 100) < (int)fm._101852.v)
                        {
                            bFindValid = true;
                        }

                        if (bFindValid)
                        {
                            bestReceiver = forwardSortedList[0].Value;
                            break;
                        }
                        else
                            forwardSortedList.RemoveAt(0);
                    }
                    else
                    {
                        passTypePriority = 2;
                    }
                }

                // 로빙(2번)
                if (passTypePriority == 2)
                {
                    if (backwardSortedList.Count > 0)
                    {
                        string position = backwardSortedList[0].Value.playerInfo.tableOriginCardInfo.position;

                        bool bFindValid = false;

                        if (position == "CF" && UnityEngine.Random.Range(0, 100) < (int)fm._101803.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "WF" && UnityEngine.Random.Range(0, 100) < (int)fm._101813.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "CM" && UnityEngine.Random.Range(0, 100) < (int)fm._101823.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "WM" && UnityEngine.Random.Range(0, 100) < (int)fm._101833.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "CB" && UnityEngine.Random.Range(0, 100) < (int)fm._101843.v)
                        {
                            bFindValid = true;
                        }
                        else if (position == "WB" && UnityEngine.Random.Range(0, 100) < (int)fm._101853.v)
                        {
                            bFindValid = true;
                        }

                        if (bFindValid)
                        {
                            bestReceiver = backwardSortedList[0].Value;
                            break;
                        }
                        else
                            backwardSortedList.RemoveAt(0);
                    }
                    else
                    {
                        // The decrement cancels the loop increment, so restarting the rotation
                        // does not use up one of the eachTypeSum draws.
                        passTypePriority = 0;
                        getCount--;
                        continue;
                    }
                }

                // 다음 순서로 이동
                passTypePriority = (passTypePriority + 1) % 3;
            }

        // The ref outputs take the stored counts of whichever receiver won, whether it came from
        // the draw or the fallback.
        if (bestReceiver != null)
        {
            int findBestPassReceiver_Index = Mathf.Clamp(bestReceiver.nMyIndex, 0, 10);
            getPassCutCount = getPassCutCount_List[findBestPassReceiver_Index];
            getPassDirType = getPassDirType_List[findBestPassReceiver_Index];
        }

        // 돌파경로가 생겨날 때 주어지는 역패스 조건처리
        if (mayBeOffside == true && bestReceiver != null)
        {
            // Near goal, a clear run (no marker ahead) cancels the pass, and the caller then
            // dribbles or shoots instead.
            if (checkNoMarkDribble && NoMarkDirbble())
            {
                bestReceiver = null;
            }
        }

        return bestReceiver;
    }

    /// <summary>
    /// Returns true when no outfield opponent is ahead of the carrier and within 10 m sideways of
    /// the line to goal. The cross product with world up gives the horizontal side axis, and the
    /// absolute dot is the lateral offset. Example: an opponent 20 m ahead and 6 m to the side
    /// counts as marking, so the result is false. Forward distance is not limited.
    /// </summary>
    public bool NoMarkDirbble()
    {
        Vector3 goalPoint;

        if (bAttackDirectionIsLeft)
            goalPoint = ball.goalPost[0];
        else
            goalPoint = ball.goalPost[1];

        Vector3 goalDir = goalPoint - gameObject.transform.localPosition;
        goalDir.Normalize();

        bool bExistMarkEnemy = false;

        Player[] enemyTeam = null;

        if (bMyTeam)
            enemyTeam = enemy;
        else
            enemyTeam = player;

        for (int i = 0; i < 11; ++i)
        {
            Player enemy = enemyTeam[i];

            // 골키퍼는 컷트 확률계산시 생략
            if (enemy.myPositionType == PositionType.GOALKEEPER)
                continue;

            Vector3 enemyDir = enemy.transform.localPosition - gameObject.transform.localPosition;

            float dotEnemy = Vector3.Dot(enemyDir.normalized, goalDir);

            // 자신보다 앞 방향에 있을 때,
            if (dotEnemy > 0.0f)
            {
                Vector3 horizons = Vector3.Cross(goalDir, new Vector3(0.0f, 1.0f, 0.0f));
                float horizonsDist = Mathf.Abs(Vector3.Dot(horizons, enemyDir));
                // 수비선수가 10미터 이내에 근접해 있을 경우
                if (horizonsDist < 10.0f * Ball.oneMeter.v)
                {
                    bExistMarkEnemy = true;
                    break;
                }
            }
        }

        // 진행방향 앞쪽에 근접해 있지 않으면 역패스 조건 리턴
        return !bExistMarkEnemy;
    }

    public Player FindReceiverForThrowin(Vector3 passDir)
    {
        // A zero direction is replaced by a unit z pointing toward the pitch centre line, so a
        // thrower on the positive-z side throws toward -z.
        if (passDir == Vector3.zero)
        {
            if (gameObject.transform.localPosition.z > 0.0f)
            {
                passDir = new Vector3(0.0f, 0.0f, -1.0f);
            }
            else
            {
                passDir = new Vector3(0.0f, 0.0f, 1.0f);
            }
        }
        passDir.Normalize();

        Player findPlayer = null;
        float minDist = float.MaxValue;

        Player[] alliance = null;

        if (bMyTeam)
            alliance = player;
        else
            alliance = enemy;

        // Picks the outfield teammate closest to the infinite line through the thrower along
        // passDir. A negative alpha still projects, so players behind the thrower are considered
        // too. Returns null only when no teammate qualifies.
        for (int i = 0; i < 11; ++i)
        {
            if (alliance[i] == this || alliance[i].myPositionType == PositionType.GOALKEEPER)
                continue;

            float alpha = Vector3.Dot(passDir, alliance[i].transform.localPosition - gameObject.transform.localPosition);

            Vector3 projPoint = gameObject.transform.localPosition + alpha * passDir;

            float distance = Vector3.Distance(alliance[i].transform.localPosition, projPoint);

            if (distance < minDist)
            {
                findPlayer = alliance[i];
                minDist = distance;
            }
        }

        return findPlayer;
    }

    /// <summary>
    /// Sends the ball loose instead of to a player, and returns early if ball.SetPassBaseInfo
    /// refuses.
    /// </summary>
    public void ChangePassToLooseBall(Player toWho, bool bLobbing, Vector3 passDir)
    {
        if (!ball.SetPassBaseInfo(false, true))
        {
            return;
        }

        // 개인 플레이가 아닐 경우 선택한 선수의 상태는 투볼로
        bool bNoMove = false;
        if (bKickOffKicker || bFreeKicker || bCornerKicker || bPenaltyKicker || bThrower || myPositionType == PositionType.GOALKEEPER)
        {
            bNoMove = true;
        }

        FormulaValue fm = GameManager.Instance.fm;

        float val = 1.0f;
        if (bLobbing)
        {
            val = UnityEngine.Random.Range(fm._103103.v, fm._103104.v);
        }
        else
        {
            val = UnityEngine.Random.Range(fm._103101.v, fm._103102.v);
        }

        // val is a random length in metres, from separate table ranges for lob and ground. Because
        // speed = val / time, it reduces to (passing_ability + 150) / 6 whatever val is. Example:
        // ability 90 gives 40 m/s before the potential bonus, multiplier and unit conversion.
        float time = val / (playerInfo.passing_ability + 150.0f) * 6.0f;
        float speed = val / time;
        speed = (speed + playerInfo.potential_Value_PASS_SPEED_UP) * playerInfo.potential_Percent_PASS_SPEED_UP;
        speed *= Ball.oneMeter.v;
        // The loose-ball move gets half the computed speed, and the bounce uses the full speed for
        // its time, length / speed.
        LooseBall(3, val * Ball.oneMeter.v, speed * 0.5f, passDir, this, ball.passAnimationStartDealayTime, false);

        // 공 바운스처리
        if (speed > 0.0f)
        {
            ball.StartPassBounce(val * Ball.oneMeter.v / speed, val * Ball.oneMeter.v);
        }

        // Set-piece takers and goalkeepers have their kicker flags cleared and all players set to
        // IDLE after the loose ball starts.
        if (bNoMove)
        {
            ResetKickerInfo();
        }
    }

    public void ResetKickerInfo()
    {
        // The ball call runs first, and only then are the five kicker flags cleared.
        ball.SetAllPlayersAct(ACT_FSM.IDLE, 0.0f, this);
        bKickOffKicker = false;
        bPenaltyKicker = false;
        bFreeKicker = false;
        bCornerKicker = false;
        bThrower = false;
    }

    /// <summary>
    /// The parameter hides the field of the same name. Nothing happens while someone owns the ball.
    /// Otherwise a thrower enters THROW_IN_THROW for 0.45 and any other passer enters PASS for a
    /// table duration.
    /// </summary>
    public void ActionAfterPass(bool bThrower)
    {
        if (ball.owner == null)
        {
            if (bThrower)
            {
                SetActionInfo(0.45f, 0.0f, 0.0f, true, ACT_FSM.THROW_IN_THROW, Vector3.zero, gameObject.transform.localPosition);
            }
            else
            {
                FormulaValue fm = GameManager.Instance.fm;
                SetActionInfo(fm._104001.v, 0.0f, 0.0f, true, ACT_FSM.PASS, Vector3.zero, gameObject.transform.localPosition);
            }
        }
    }
    
    // 오프사이드 조건체크
    public virtual void Attack_Pass(Player toWho, bool bLobbing = false, bool bCrossInPenalty_Box = false, bool bCheckOffside = true, bool bPerfectPass = false, Vector3 passDir = default(Vector3), bool bCornerKick = false, bool goalKeeperPunching = false, Vector3 goalKeeperPunchingDestPos = default(Vector3))
    {
        // Every pass entry is a no-op while the game is not in play.
        if (!GameManager.Instance.gamePlay)
        {
            return;
        }

        // SetOffSidePlayer runs before any pass is sent, as it also does in Attack_Cross and
        // Attack_PassThru.
        SetOffSidePlayer();

        // bThrower is read before routing because ChangePassToLooseBall can clear it through
        // ResetKickerInfo. ActionAfterPass still needs the original value.
        bool bForLooseBall = bThrower;

        // A throw-in without a target gets one from the direction. If that search also returns
        // null, the branch below turns the throw into a loose ball.
        if(toWho == null && bThrower)
        {
            toWho = FindReceiverForThrowin(passDir);
        }

        if (goalKeeperPunching)
        {
            // A goalkeeper punch goes straight to the ball with its destination and returns
            // without running ActionAfterPass.
            ball.Pass(toWho, bLobbing, bCrossInPenalty_Box, bPerfectPass, passDir, bCornerKick, true, goalKeeperPunchingDestPos);
            return;
        }
        else
        {
            // 포지션이 튜토리얼용이면
            if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) == 3 ||
                TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) == 3 ||
                TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) == 33)
            {
                // These tutorial states send an ordinary pass with no offside filtering.
                ball.Pass(toWho, bLobbing, bCrossInPenalty_Box, bPerfectPass, passDir, bCornerKick, false);
            }
            // AI가 패스를 차버릴 선수가 없다면
            else if (toWho == null)
            {
                ChangePassToLooseBall(toWho, bLobbing, passDir);
            }
            // 코너킥 패스일 경우
            else if (bCornerKick)
            {
                ball.PassCross(toWho, bLobbing, passDir);
            }
            // 또한 해접/프리킥/페널티킥 일 경우도 오프사이드 판정필요 없음
            else if (bKickOffKicker || bFreeKicker || bPenaltyKicker || bCornerKicker || bThrower)
            {
                ball.Pass(toWho, bLobbing, bCrossInPenalty_Box, bPerfectPass, passDir, bCornerKick, false);
            }
            // 그 외에는 오프사이드 판정필요
            else
            {
                // An offside receiver triggers a pass_offside_filter percent chance that the
                // passer dribbles instead. That path returns early, so ActionAfterPass is skipped.
                if (bCheckOffside && toWho.bOffSide && UnityEngine.Random.Range(0f, 100f) < playerInfo.pass_offside_filter)
                {
                    Attack_Dribble();
                    return;
                }
                ball.Pass(toWho, bLobbing, bCrossInPenalty_Box, bPerfectPass, passDir, bCornerKick,false);
            }
        }

        ActionAfterPass(bForLooseBall);
    }

    // 가짜 오프사이드를 연출하기 위한 주변선수 움직이는 연출
    public virtual void Attack_FakeMovement(Player[] team, Vector3 destXZ, int fromIndex, int toIndex, int skipIndex = -1)
    {
        // Each member whose nMyIndex is in [fromIndex, toIndex], except skipIndex, moves toward
        // destXZ by a random 2/3 to all of the distance. Example: a member 30 m away gets a target
        // 20 to 30 m along that line.
        for (int i = 0; i < 11; ++i)
        {
            if (team[i].nMyIndex == skipIndex)
                continue;

            if (fromIndex <= team[i].nMyIndex && team[i].nMyIndex <= toIndex)
            {
                Vector3 deltaV = destXZ - team[i].transform.localPosition;
                
                team[i].SetAct(ACT_FSM.MOVE);
                team[i].Set_DestXZ(team[i].transform.localPosition + deltaV.normalized * UnityEngine.Random.Range(deltaV.magnitude * 2.0f / 3.0f, deltaV.magnitude));
            }
        }
    }
	
    /// <summary>
    /// Returns the cross target's nMyIndex, or -1 when play is stopped or no target exists. A
    /// stored crosspassTargetIndex is reused only while that player is still in the cross zone;
    /// otherwise it is reset to -1.
    /// </summary>
    public virtual int Attack_Cross() // 페널티박스 내진입해서 크로스
    {
        if (!GameManager.Instance.gamePlay)
        {
            return -1;
        }

        Player crossPasser = null;
        if (crosspassTargetIndex >= 0)
        {
            if (bMyTeam)
            {
                crossPasser = player[crosspassTargetIndex];
            }
            else
            {
                crossPasser = enemy[crosspassTargetIndex];
            }

            if (crossPasser.IsInCrossZone() == false)
            {
                crossPasser = null;
                crosspassTargetIndex = -1;
            }
        }

        if (crossPasser == null)
        {
            List<Player> findPlayers = new List<Player>();
            // When there is no stored target, one player is picked uniformly from those the 10 m
            // penalty-box search collects.
            AreThereAnyAttackersInPenaltyBox(ref findPlayers, 10f * Ball.oneMeter.v);

            int crossPasserIndex = 0;
            if (findPlayers.Count > 0)
            {
                crossPasserIndex = UnityEngine.Random.Range(0, findPlayers.Count);
                crossPasser = findPlayers[crossPasserIndex];
            }
        }

        if (crossPasser == null)
        {
            return -1;
        }

        SetOffSidePlayer();

        // Crosses are always lobbed with no explicit direction. The pass action starts only if the
        // ball has already left the carrier.
        ball.PassCross(crossPasser, true, Vector3.zero);

        if (ball.owner == null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            SetActionInfo(fm._104001.v, 0.0f, 0.0f, true, ACT_FSM.PASS, Vector3.zero, gameObject.transform.localPosition);
        }

        return crossPasser.nMyIndex;
    }

    /// <summary>
    /// Kicks the ball toward vecDest rather than to a player. The pass action starts only once the
    /// ball has no owner.
    /// </summary>
    public virtual void Attack_PassThru(bool bLobbing, Vector3 vecDest) // 페널티 박스 진입 없이 dest 가까운 위치로 공을 그냥 대시. 
    {
        if (!GameManager.Instance.gamePlay)
        {
            return;
        }

        SetOffSidePlayer();

        ball.PassThru(bLobbing, vecDest);

        if (ball.owner == null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            SetActionInfo(fm._104001.v, 0.0f, 0.0f, true, ACT_FSM.PASS, Vector3.zero, gameObject.transform.localPosition);
        }
    }
}
