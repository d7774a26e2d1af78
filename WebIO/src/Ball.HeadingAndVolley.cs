/*
 * Decides and applies aerial contests for the ball: a header against a chaser, a diving header,
 * and a volley shooter after a cross. The file also holds helpers for pass-type classification, a
 * goal-area pass check, minimap coordinate mapping, the floating potential-name label and the
 * timed special ball. Set_HeaderJumpStartPos stores the target spots and timings and clears the
 * checkCompete flags. The readiness checks set those flags again and test who stands in position,
 * and the competition methods then shoot or knock the ball loose. The header, chaser, divingHeader
 * and volleyShooter fields carry that state between stages and are nulled once it is resolved.
 */
using UnityEngine;


public partial class Ball : MonoBehaviour {
	// built once: BallState is in Ball.cs (with SKILL_RAINBOW added there)
	/*public enum BallState	{
		IDLE,
		PASSING,
		LOBBING_PASS,
		OWNED,
		LOOSE,
		THROWIN,
		SHOOT,
		LOBBING_SHOOT,
		SHOOT_OUT,
		LOBBING_SHOOT_OUT,
		GOALIN,
		SKILL_RAINBOW,
		MAX
	}*/

    // 해딩 점프 시작위치에 도달했을때 해딩 경합을 판정한다.
    public void HeaderAniStartPos()
    {
        // The flag is raised before the null check, so the header stage counts as checked even
        // when no header was assigned.
        checkCompeteHeader = true;
        if (header == null)
            return;

        // When ReadyVolleyShoot has accepted a volley shooter, the header is disabled. That makes
        // headerReady false below, so the volley takes priority over the header.
        if (headerIsVolleyShooter)
            header.bHeaderEnable = false;

        // Distances are measured on the XZ plane only. The header's spot is the start position
        // plus the offset and the chaser's spot is the start position minus it, so the two
        // contestants are judged at opposite sides of the landing point. Each must be within 3
        // scaled meters.
        Vector3 diff = header.gameObject.transform.localPosition - (headerJumpStartPos + headerJumpStartOffset);
        diff.y = 0;
        float distance = diff.magnitude;
        bool headerReady = false;
        if (distance < 3.0f * oneMeter.v && header.CanMove() && header.bHeaderEnable)
            headerReady = true;

        bool chaserReady = false;
        // The chaser is looked up again at this moment instead of reusing the stored field.
        chaser = GetChaser();
        if (chaser != null)
        {
            diff = chaser.gameObject.transform.localPosition - (headerJumpStartPos - headerJumpStartOffset);
            diff.y = 0;
            distance = diff.magnitude;
            if (distance < 3.0f * oneMeter.v && chaser.CanMove())
                chaserReady = true;
        }

        // Both contestants are in place, so the duel is decided here. Otherwise each one is
        // handled alone in the else branch.
        if (headerReady && chaserReady)
        {
            // Both potentials are requested before the winner is known. The attacker's cut-in is
            // shown only if the header wins, and the defender's only if the chaser wins.
            PotentialManager.POTENTIAL_TYPE attackerPotential = PotentialManager.Instance.UsePotential(header, chaser, PotentialManager.POTENTIAL_TYPE.COMPETE_ATTACKER_HEADING, false, true);
            PotentialManager.POTENTIAL_TYPE defenderPotential = PotentialManager.Instance.UsePotential(chaser, header, PotentialManager.POTENTIAL_TYPE.COMPETE_DEFENDER_HEADING, false, true);

            // A true result means the header wins the duel.
            if (GetCompetePlayers(header, chaser))
            {
                // Raising this flag makes the diving-header search further down skip, because
                // someone has already won the ball in the air.
                checkCompeteDivingHeader = true;
                EventManager.Instance.Event(header, chaser, EventManager.EventType.MY_COPETE_SUCCESS);
                // The flag is cleared before the shoot-potential call, so the index read a few
                // lines below reflects only what UsePotential or ShowCutin set in between.
                header.forCheckPotential = false;
                if (attackerPotential != PotentialManager.POTENTIAL_TYPE.NONE)
                    PotentialManager.Instance.ShowCutin(header, chaser, attackerPotential);

                // If a shoot potential fires, its cut-in is shown instead of starting the heading
                // directly with SetHeading.
                PotentialManager.POTENTIAL_TYPE shootPotential = PotentialManager.Instance.UsePotential(header, chaser, PotentialManager.POTENTIAL_TYPE.SHOOT_AFTER_CORNERKICK_OR_CROSS_PASS, false, true);
                if (shootPotential != PotentialManager.POTENTIAL_TYPE.NONE)
                    PotentialManager.Instance.ShowCutin(header, chaser, shootPotential);
                else
                    header.SetHeading(true, false);

                // The index defaults to 0 and takes the header's potential table index only when
                // the potential check left forCheckPotential set.
                shootWithPotentialSpecialIndex = 0;
                if (header.forCheckPotential && header.myPotentialTable != null)
                    shootWithPotentialSpecialIndex = header.myPotentialTable.index;

                // The losing chaser still plays a heading, passed false as the first argument.
                chaser.SetHeading(false, false);
            }
            else
            {
                // The chaser's defense record is incremented in this branch before the coin flip,
                // so it counts even if chaserWin turns out false.
                chaser.recordDefenseCount[chaser.GetRecordIndex()]++;
                // Random.Range with integer bounds returns 0 to 99, so values 0 to 49 give the
                // chaser the ball: 50 of 100 outcomes.
                bool chaserWin = Random.Range(0, 100) < 50;
                if (chaserWin && defenderPotential != PotentialManager.POTENTIAL_TYPE.NONE)
                    PotentialManager.Instance.ShowCutin(chaser, header, defenderPotential);

                if (chaserWin)
                {
                    // In a multiplayer game that is not in its set state, both sound ids are
                    // queued through MultiGameManager with the chaser's side. Otherwise the sound
                    // plays only for a my-team chaser, and gameAnnounce 0 picks the first id.
                    if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
                        MultiGameManager.Instance.AddPlayTeamMentSound(2173, 3173, 0.2f, chaser.bMyTeam);
                    else if (chaser.bMyTeam)
                        SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == 0 ? 2173 : 3173, 0.2f, 1.0f, false, 0f, null);
                }

                header.SetHeading(false, false);
                chaser.SetHeading(chaserWin, false);
                if (chaserWin)
                    checkCompeteDivingHeader = true;

                if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && chaser.bMyTeam)
                    PotentialGaugeData.Instance.AddCutOffCount();
            }
        }
        else
        {
            // At most one contestant is ready here, and each is resolved without a duel.
            if (headerReady)
            {
                checkCompeteDivingHeader = true;
                header.forCheckPotential = false;
                // In this branch chaserReady is false whenever headerReady is true, so null is
                // what gets passed as the opponent.
                PotentialManager.POTENTIAL_TYPE shootPotential = PotentialManager.Instance.UsePotential(header, chaserReady ? chaser : null, PotentialManager.POTENTIAL_TYPE.SHOOT_AFTER_CORNERKICK_OR_CROSS_PASS, false, true);
                if (shootPotential != PotentialManager.POTENTIAL_TYPE.NONE)
                    PotentialManager.Instance.ShowCutin(header, chaserReady ? chaser : null, shootPotential);
                else
                    header.SetHeading(true, false);

                shootWithPotentialSpecialIndex = 0;
                if (header.forCheckPotential && header.myPotentialTable != null)
                    shootWithPotentialSpecialIndex = header.myPotentialTable.index;
            }
            if (chaserReady)
            {
                // A lone chaser still gets the 50 of 100 roll to decide whether its heading wins
                // the ball.
                bool chaserWin = Random.Range(0, 100) < 50;
                chaser.SetHeading(chaserWin, false);
                if (chaserWin)
                    checkCompeteDivingHeader = true;

                if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && chaser.bMyTeam && chaserWin)
                    PotentialGaugeData.Instance.AddCutOffCount();
            }
        }

        // Storing readiness here lets HeadingCompetition shoot only for a header that was actually
        // in position.
        header.bHeaderEnable = headerReady;

        // No one won the ball in the air, so a teammate waiting to dive may take it, unless the
        // header stage belongs to a volley.
        if (!checkCompeteDivingHeader)
        {
            divingHeader = null;
            if (!headerIsVolleyShooter)
            {
                Player[] teamPlayers = null;
                if (header.bMyTeam)
                    teamPlayers = player;
                else
                    teamPlayers = enemy;

                // The loop takes the first of the 11 players on the header's side found in
                // DIVING_HEADING_WAIT and stops there.
                for (int i = 0; i < 11; i++)
                {
                    if (teamPlayers[i].actFSM == Player.ACT_FSM.DIVING_HEADING_WAIT)
                    {
                        divingHeader = teamPlayers[i];
                        break;
                    }
                }
            }
        }

        // Clearing a header that was not in place makes HeadingCompetition fall through to the
        // chaser case.
        if (!headerReady)
            header = null;
    }

    // 해딩 경합 결과를 적용한다.
    public void HeadingCompetition()
    {
        // The header shoots only if it is still enabled and its heading animation is playing.
        // Otherwise a chaser in HEADING_SHOOT clears the ball away.
        if (header != null && header.bHeaderEnable && header.IsPlayingHeadingAnimation())
        {
            ClearTrail();
            // An assist ball credits the last passer as assister, and the flag is reset right
            // after the shot.
            if (bAssistBall)
                assister = lastPasser;

            header.Attack_Shoot(Vector3.zero, true, false, 0f, false);
            bAssistBall = false;
            passReceiveTime = MTime.time;
            // The heading count goes to the shooter only when shooter is set after the shot.
            if (shooter != null)
                shooter.recordHeadingCount[shooter.GetRecordIndex()]++;
        }
        else if (chaser != null && chaser.actFSM == Player.ACT_FSM.HEADING_SHOOT)
        {
            ClearTrail();
            // The loose direction is 1 when the chaser attacks left and 2 otherwise. The speed is
            // 20 to 30 scaled meters, and the next random value is drawn from 150 to 300.
            int looseDir = 0;
            if (chaser.bAttackDirectionIsLeft)
                looseDir = 1;
            else
                looseDir = 2;

            ClearTrail();
            chaser.LooseBall(looseDir, Random.Range(20.0f, 30.0f) * oneMeter.v, Random.Range(150.0f, 300.0f), Vector3.zero, chaser, 0f, false);
            // The loose ball is recorded with LOBBING_SHOOT as its previous state, and
            // cantOwnLooseBall is set.
            old_eState = Ball.BallState.LOBBING_SHOOT;
            cantOwnLooseBall = true;
            chaser = null;
        }

        // Whatever the outcome, the header is disabled and both contestants are cleared, so a
        // later call with no new setup does nothing.
        if (header != null)
            header.bHeaderEnable = false;

        header = null;
        chaser = null;
    }

    // 다이빙해딩 점프 시작위치에 도달했을때 판정한다.
    public void HeaderDivingAniStartPos()
    {
        // As with the header stage, the flag is raised even when no diving header was found.
        checkCompeteDivingHeader = true;
        if (divingHeader == null)
            return;

        Vector3 diff = divingHeader.gameObject.transform.localPosition - (headerDivingJumpStartPos + headerJumpStartOffset);
        diff.y = 0;
        float distance = diff.magnitude;
        bool divingReady = false;
        // The diving window is 7.01 scaled meters, much wider than the 3 used for the normal duel.
        // The same offset is added as for the header.
        if (distance < 7.01f * oneMeter.v && divingHeader.CanMove())
            divingReady = true;

        // The second argument true marks the heading as a diving one. A player out of range is
        // dropped, so HeadingDivingCompetition does nothing.
        if (divingReady)
            divingHeader.SetHeading(true, true);
        else
            divingHeader = null;
    }

    // 다이빙해딩 결과를 적용한다.
    public void HeadingDivingCompetition()
    {
        if (divingHeader != null && divingHeader.IsPlayingHeadingAnimation())
        {
            ClearTrail();
            if (bAssistBall)
                assister = lastPasser;

            divingHeader.Attack_Shoot(Vector3.zero, true, false, 0f, false);
            bAssistBall = false;
            passReceiveTime = MTime.time;
            // shootByDivingHeading is the only difference from the normal header's shot path.
            shootByDivingHeading = true;
            if (shooter != null)
                shooter.recordHeadingCount[shooter.GetRecordIndex()]++;
        }

        // Every aerial participant is cleared after the diving stage, ending the whole header
        // sequence.
        if (header != null)
            header.bHeaderEnable = false;

        header = null;
        divingHeader = null;
        chaser = null;
    }

    private void ReadyVolleyShoot()
    {
        // headerIsVolleyShooter is reset first, so only a shooter accepted in this call can make
        // HeaderAniStartPos disable the header.
        headerIsVolleyShooter = false;
        checkCompeteVolleyShoot = true;
        if (volleyShooter == null || !volleyShooter.bVolleyShooterEnable)
        {
            volleyShooter = null;
            return;
        }

        Vector3 diff = volleyShooter.gameObject.transform.localPosition - volleyShootPosByCrossPass;
        diff.y = 0;
        // The volley shooter must be within 1 scaled meter of the volley spot on the XZ plane and
        // able to move. Otherwise it is dropped.
        if (diff.magnitude < 1.0f * oneMeter.v && volleyShooter.CanMove())
        {
            headerIsVolleyShooter = true;
            // The potential result is discarded here, and the last argument is false, unlike the
            // header calls.
            PotentialManager.Instance.UsePotential(volleyShooter, null, PotentialManager.POTENTIAL_TYPE.SHOOT_AFTER_CORNERKICK_OR_CROSS_PASS, false, false);
        }
        else
        {
            volleyShooter = null;
        }
    }

    private void StartVolleyShoot()
    {
        // The volley flag is cleared before the shot, and volleyShooter is nulled afterwards, so
        // the volley fires at most once per setup.
        headerIsVolleyShooter = false;
        checkCompeteVolleyShoot = true;
        if (volleyShooter == null)
            return;

        ClearTrail();
        if (bAssistBall)
            assister = lastPasser;

        volleyShooter.Attack_Shoot(Vector3.zero, false, true, 0f, false);
        bAssistBall = false;
        passReceiveTime = MTime.time;
        volleyShooter = null;
    }

    /// <summary>
    /// Heading and diving targets are clamped to one unit inside the field, for example half size
    /// 50 and x = 60 gives 49. The offset and the volley target are stored unclamped. Clearing the
    /// three flags re-arms each stage.
    /// </summary>
    public void Set_HeaderJumpStartPos(Vector3 headingDest, float heaingTime, Vector3 offset, Vector3 divingHeadingDest, float divingHeaingTime, Vector3 volleyShootDest, float volleyShootTime)
    {
        headingDest.x = Mathf.Clamp(headingDest.x, -fieldHalfSizeX.v + 1.0f, fieldHalfSizeX.v - 1.0f);
        headingDest.z = Mathf.Clamp(headingDest.z, -fieldHalfSizeZ.v + 1.0f, fieldHalfSizeZ.v - 1.0f);
        divingHeadingDest.x = Mathf.Clamp(divingHeadingDest.x, -fieldHalfSizeX.v + 1.0f, fieldHalfSizeX.v - 1.0f);
        divingHeadingDest.z = Mathf.Clamp(divingHeadingDest.z, -fieldHalfSizeZ.v + 1.0f, fieldHalfSizeZ.v - 1.0f);

        headerJumpStartPos = headingDest;
        headerJumpStartOffset = offset;
        headerJumpTime = heaingTime;
        checkCompeteHeader = false;

        headerDivingJumpStartPos = divingHeadingDest;
        headerDivingJumpTime = divingHeaingTime;
        checkCompeteDivingHeader = false;

        volleyShootPosByCrossPass = volleyShootDest;
        volleyShootTimeByCrossPass = volleyShootTime;
        checkCompeteVolleyShoot = false;
    }

	// 현재 맨처음터치한 플레이어가 보는 눈으로 봤을때 공 패스의 타입을 얻어낸다. (나중에 이값들을 강제하지 않고 결과만 평가하여 애니등을지정한다.)
	//  리턴값 : 0 : left or right일반패스. 
	//			1: 수직던지기.
	//			2: 비스듬 던지기.
	public static int GetPassTypeByPassDir( bool attackDirectionIsLeft, Vector3 passDir )
	{
		// A zero direction is type 0. A direction with only a Y part becomes zero after
		// flattening, normalizes to zero, gives a dot of 0 and also ends as type 0.
		if( passDir == Vector3.zero) return 0;

		passDir.y = 0;
		// The absolute dot with +Z is the cosine between the flat direction and the Z axis.
		// (0,0,1) gives 1 and is type 1 whenever passTypeAngle1 is below 1.
		float dirDot = Vector3.Dot( passDir.normalized, new Vector3(0,0,1) );

		dirDot = Mathf.Abs( dirDot );
		int retPassType = 0;
		
		// Below the threshold, type 2 means the X part points toward the passer's attack direction
		// (negative X when attacking left). Otherwise the type is 0.
		if( dirDot > passTypeAngle1 )
		{
			retPassType = 1;
		}
		else 
		{
			// 오른쪽필드로 향하고, 방향벡터가 오른쪽을 향한다.
			if( (attackDirectionIsLeft && passDir.x < 0 ) ||  
				(!attackDirectionIsLeft && passDir.x > 0 ) )
			{
				retPassType = 2;
			}
			else // 오른쪽 필드로 향하나, 방향백터가 왼쪽을 향한다.
			{
				retPassType = 0;
			}
		}

		return retPassType;
	}

    /// <summary>
    /// True only for a pass, a non-cross lobbing pass or a loose ball, not last touched by this
    /// keeper, whose destination lies outside the field and whose path crosses the goal-mouth
    /// segment the keeper defends.
    /// </summary>
    public bool IsPassOrLooseInGoalArea(Player goalKeeper)
    {
        if (goalKeeper == null)
            return false;

        if (eState != Ball.BallState.PASSING && eState != Ball.BallState.LOBBING_PASS && //슛은 포함하지 않읍니다.
            eState != Ball.BallState.LOOSE )
            return false;
        if (eState == Ball.BallState.LOBBING_PASS && bCrossPass)
            return false;
        
        if( ballLastTouchPlayer == goalKeeper)  // 골키퍼가 공유한 경우라면
            return false;
        
        // 1. 시작위치를 잡는다. 패스일 경우 (패스시작위치) 루즈볼은 멈춘위치.
        Vector3 startPos = Vector3.zero;
        // The state check above guarantees that one of these two branches sets startPos.
        if (eState == Ball.BallState.PASSING || eState == Ball.BallState.LOBBING_PASS)
            startPos = passStartPos; 
        else if (eState == Ball.BallState.LOOSE)
            startPos = looseBallStartPos;

        //3. 패스의 방향이 그라운드 바깥이고 (필드기준임.)
        if( destXZ.x < -fieldHalfSizeX.v || destXZ.x > fieldHalfSizeX.v  || 
            destXZ.z < -fieldHalfSizeZ.v || destXZ.z > fieldHalfSizeZ.v )
        {
            //4. 패스의 방향이 지키고 있는 골대쪽이면. 
            //   우리 진영으로 공이 넘어온 거니까 우리골대의 방향이랑 같은지 판단.
            if (goalKeeper.bAttackDirectionIsLeft)
            {
                // A keeper attacking left defends the +X goal line. Both sides use rightGoalArea's
                // Z span for the segment.
                if( IsIntersectLineToLine(startPos, destXZ, 
                                          new Vector3(fieldHalfSizeX.v, 0, rightGoalArea.y ), 
                                          new Vector3(fieldHalfSizeX.v, 0, (rightGoalArea.y + rightGoalArea.height) ) ) )
                {
                    return true;
                }
            }
            else
            {
                if (IsIntersectLineToLine(startPos, destXZ,
                                          new Vector3(-fieldHalfSizeX.v, 0, rightGoalArea.y ), 
                                          new Vector3(-fieldHalfSizeX.v, 0, (rightGoalArea.y + rightGoalArea.height) ) ) )
                {
                    return true;
                }
            }
        }

        return false;
    }


	// =====================================================================================
	//  Function : clearOffSidePlayer
	//  Desc : 리셋해준다.
	// =====================================================================================
	public void ClearOffSidePlayer()
	{
		// Both arrays are expected to hold 11 players each.
		for(int i=0; i<11; i++)
		{
			player[i].bOffSide = false;
			enemy[i].bOffSide = false;
		}
	}

    /// <summary>
    /// setReceiver must not be null. The receiver gets its destination before switching act, and
    /// its move speed is updated last.
    /// </summary>
    public void SetReceiver(Player setReceiver, Vector3 setPos) // 리시버를 지정한다.
    {
        receiver = setReceiver;
        receiver.Set_DestXZ(setPos);
        receiver.SetAct(Player.ACT_FSM.RECEIVER);
        receiver.playerInfo.UpdateReceiverMoveSpeed();
    }

    public void ClearTrail()
    {
        if( ballTrailSpriteComp != null ) ballTrailSpriteComp.ClearPoint();
    }

    /// <summary>
    /// True only when a trail component exists and holds at least one point.
    /// </summary>
    public bool TrailShowState()
    {
        if(ballTrailSpriteComp!=null && ballTrailSpriteComp.TrailPointCount() > 0) 
            return true;
        else 
            return false;
    }

    /// <summary>
    /// Maps field rates in the range -1 to 1 onto the trapezoid minimap. rateY = 1 gives the top Y,
    /// 0 gives the centre and -1 gives the bottom.
    /// </summary>
    public Vector3 CalcFieldPositionByRate(float rateX, float rateY, out float oneBaseRateY)
    {
        Vector3 position = Vector3.zero;

        if (rateY >= 0)
        {
            position.y = mini2DFieldCenterY + (mini2DFieldTopY - mini2DFieldCenterY) * rateY;
        }
        else
        {
            position.y = mini2DFieldCenterY + (mini2DFieldCenterY - mini2DFieldBottomY) * rateY;
        }

        float underLength = mini2DFieldLeftTopX - mini2DFieldLeftBottomX;
        // oneBaseRateY rescales rateY to 0 to 1, for example rateY = -1 gives 0 and rateY = 0.5
        // gives 0.75.
        oneBaseRateY = (rateY + 1.0f) * 0.5f; // 0 ~ 1.0f
        // The extra width shrinks toward the top. It is the full left-edge difference at the
        // bottom and 0 at the top, which widens the lower rows.
        underLength *= 1.0f - oneBaseRateY;
        // The sign of rateX picks the right or left edge, and its magnitude scales that edge's
        // widened X.
        if (rateX >= 0)
        {
            position.x = (mini2DFieldRightTopX + underLength) * rateX;
        }
        else
        {
            position.x = (mini2DFieldLeftTopX - underLength) * -rateX;
        }

        return position;
    }
    
    /// <summary>
    /// Gives rates relative to the centre of the top edge. The upper half height divides Y in both
    /// directions.
    /// </summary>
    public void GetRateByMiniObjectPos(Vector3 miniObjPos, out float rateX, out float rateY)
    {
        float halfLength = (mini2DFieldRightTopX - mini2DFieldLeftTopX) * 0.5f;
        float centerX = mini2DFieldLeftTopX + halfLength;
        float halfLengthY = mini2DFieldTopY - mini2DFieldCenterY;
        rateX = (miniObjPos.x - centerX) / halfLength;
        rateY = (miniObjPos.y - mini2DFieldCenterY) / halfLengthY;
    }

    public Vector3 ConvertFieldPosition(Vector3 pos)
    {
        float rateX, rateY;
        float baseRateY;
        // 필드 비율을 얻어낸다.
        GetFieldRateByPos(pos, out rateX, out rateY, out baseRateY );
        // The out value received here is CalcFieldPositionByRate's oneBaseRateY, so the depth z
        // runs from 40 at the bottom row to 50 at the top.
        float underLength = 0;
        Vector3 newPos;

        // 비율에 맞는 2D 위치를 얻어낸다.
        newPos = CalcFieldPositionByRate(rateX, rateY, out underLength);

        // Z축 심도에 적용한다.
        newPos.z = 40 + (underLength * 10);
        return newPos;
    }

    /// <summary>
    /// Only players in a set-piece act (kickoff, free kick, penalty, corner or throw-in) are
    /// switched to act. Every player except exceptPlayer gets the new act end time.
    /// </summary>
    public void SetAllPlayersAct(Player.ACT_FSM act, float actTime, Player exceptPlayer)
    {
        for (int i = 0; i < 11; ++i)
        {
            if (exceptPlayer != player[i])
            {
                if (player[i].actFSM == Player.ACT_FSM.KICKOFF ||
                    player[i].actFSM == Player.ACT_FSM.FREE_KICK ||
                    player[i].actFSM == Player.ACT_FSM.PENALTY_KICK ||
                    player[i].actFSM == Player.ACT_FSM.CORNER_KICK ||
                    player[i].actFSM == Player.ACT_FSM.THROW_IN ||
                    player[i].actFSM == Player.ACT_FSM.THROW_IN_IDLE )
                {
                    player[i].SetAct(act);
                }
                player[i].actFSMTime = MTime.time + actTime;
            }
            if (exceptPlayer != enemy[i])
            {
                if (enemy[i].actFSM == Player.ACT_FSM.KICKOFF ||
                    enemy[i].actFSM == Player.ACT_FSM.FREE_KICK ||
                    enemy[i].actFSM == Player.ACT_FSM.PENALTY_KICK ||
                    enemy[i].actFSM == Player.ACT_FSM.CORNER_KICK ||
                    enemy[i].actFSM == Player.ACT_FSM.THROW_IN ||
                    enemy[i].actFSM == Player.ACT_FSM.THROW_IN_IDLE )
                {
                    enemy[i].SetAct(act);
                }
                enemy[i].actFSMTime = MTime.time + actTime;
            }
        }
    }

    public void InitPotentialNameEffect()
    {
        // The parent is built at scale 1.5 under the PotentialNamePanel object, and the prefab is
        // instantiated as its child. Either missing object rebuilds both.
        if (potentialNameEffectParentObj == null || potentialNameEffectObj == null)
        {
            GameObject potentialNameEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/PotentialName");
            if (potentialNameEffect != null)
            {
                potentialNameEffectParentObj = new GameObject("PotentialNameParent");
                potentialNameEffectParentObj.transform.parent = GameObject.Find("PotentialNamePanel").transform;
                potentialNameEffectParentObj.transform.localPosition = Vector3.zero;
                potentialNameEffectParentObj.transform.localScale = Vector3.one * 1.5f;
                potentialNameEffectParentObj.transform.localRotation = Quaternion.identity;

                potentialNameEffectObj = Instantiate(potentialNameEffect, Vector3.zero, Quaternion.identity) as GameObject;
                potentialNameEffectObj.transform.parent = potentialNameEffectParentObj.transform;
                potentialNameEffectObj.transform.localPosition = Vector3.zero;
                potentialNameEffectObj.transform.localScale = Vector3.one;
                potentialNameEffectObj.transform.localRotation = Quaternion.identity;
            }
        }
        // The label script is fetched and the parent hidden each call, so the effect starts
        // invisible.
        potentialNameScript = potentialNameEffectObj.GetComponentInChildren<PotentialName>();

        potentialNameEffectParentObj.SetActive(false);
    }

    public bool IsActivePotentialNameEffect()
    {
        if (potentialNameScript == null || potentialNameEffectObj.animation == null)
            return false;

        // The effect counts as active only while its parent object is active.
        if (potentialNameEffectParentObj.activeSelf) 
            return true;

        return false;
    }

    public void PlayPotentialNameEffect(int type, string txt, bool potentialText = false,
                                        float offsetX=0, float offsetY=0, int offsetType = 0,
                                        float effectScale = 1.0f)
    {
        if (potentialNameScript == null || potentialNameEffectObj.animation == null)
            return;

        // A label shown with potentialText true blocks any new label until the effect hides.
        if (potentialNameEffectParentObj.activeSelf && isPotentialNameText) // 필살기 적용중이면 중복실행 안함
            return;

        isPotentialNameText = potentialText;
        
        // 일반 방향 위치 옵셋, 특수축구보이스 위치 옵셋, 차고슛 특수효과 위치 옵셋
        
        potentialNameOffsetX = offsetX;
        potentialNameOffsetY = offsetY;
        potentialNameOffsetType = offsetType;
        
        if (potentialNameEffectParentObj.activeSelf == false)
        {
            potentialNameEffectParentObj.SetActive(true);            
        }

        // Type 1 mirrors the X offset when the owner is not flipped, and type 2 when it is.
        // prevOriginOffset remembers whether the original side was kept.
        Vector3 offset = new Vector3(potentialNameOffsetX, potentialNameOffsetY, 0);
        if (owner != null)
        {
            if (potentialNameOffsetType == 1 && owner.IsFlipX(false) == false)
            {
                offset.x *= -1;
                prevOriginOffset = false;
            }
            else if (potentialNameOffsetType == 2 && owner.IsFlipX(false) == true)
            {
                offset.x *= -1;
                prevOriginOffset = false;
            }
            else
            {
                prevOriginOffset = true;
            }
        }
        else 
        {
            prevOriginOffset = true;
        }

        // The scale argument overrides the 1.5 set at creation. The label is anchored at the
        // ball's screen position plus the offset.
        potentialNameEffectParentObj.transform.localScale = Vector3.one * effectScale;
        potentialNameEffectParentObj.transform.localPosition = GetBallCameraViewLocation() + new Vector3(0, 0, 0) + offset;
        potentialNameScript.SetLabelText(txt, type);

        // Stopping first restarts an animation that is already running from its beginning.
        if (potentialNameEffectObj.animation.isPlaying)
        {
            potentialNameEffectObj.animation.Stop();
        }
        potentialNameEffectObj.animation.Play();
    }

    void UpdatePotentialNameEffect()
    {
        if (potentialNameScript == null || potentialNameEffectObj.animation == null ||
            potentialNameEffectParentObj.activeSelf == false)
            return;

        // The parent is hidden once the animation ends. While it plays, the label is re-anchored
        // on the ball every update.
        if (potentialNameEffectObj.animation.isPlaying == false)
        {
            potentialNameEffectParentObj.SetActive(false);
        }
        else
        {
            potentialNameEffectParentObj.transform.localPosition = GetBallCameraViewLocation();
        }

        Vector3 offset = new Vector3(potentialNameOffsetX, potentialNameOffsetY, 0);
        if (owner != null)
        {
            if (potentialNameOffsetType == 1 && owner.IsFlipX(false) == false)
            {
                offset.x *= -1;
                prevOriginOffset = false;
            }
            else if (potentialNameOffsetType == 2 && owner.IsFlipX(false) == true)
            {
                offset.x *= -1;
                prevOriginOffset = false;
            }
            else
            {
                prevOriginOffset = true;
            }
        }
        else 
        {
            // Without an owner, the last flip decision stored in prevOriginOffset is reused.
            if (potentialNameOffsetType == 1 || potentialNameOffsetType == 2)
            {
                if (!prevOriginOffset) offset.x *= -1;
            }
        }

        // The offset is added after re-anchoring, including on the update that hides the label.
        potentialNameEffectParentObj.transform.localPosition += new Vector3(0, 0, 0) + offset;
    }

    public Vector3 GetBallCameraViewLocation()
    {
        Vector3 pos = Vector3.zero;
        
        // Only the two minimap modes give a screen position. Any other mode returns zero.
        if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
        {
            pos = GameManager.Instance.zoomCameraController.GetWorldToScreenPointByMiniObjPos(GetMiniBallObjPos(false));
        }
        else if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
        {
            pos = EventManager.Instance.cutinPlayer.GetWorldToScreenPointByMiniObjPos(GetMiniBallObjPos(false));
        }

        return pos;
    }

    /// <summary>
    /// Owner type 0 is no special ball, 1 is my team's and 2 is the enemy's.
    /// </summary>
    public bool IsOwnSpecialBall()
    {
        if (specialBallOwnerType == 0)
            return false;
        
        return true;
    }

    public void SetSpecialBallInfo(GameManager.SpecialPlayerFunctionTable _specialBallDebuffTable, bool specialBallOwnerIsMyTeam, float holdingTime, string changeBallSpriteName, Color color)
    {
        specialBallDebuffTable = _specialBallDebuffTable;
        // Only an enemy special ball increments the game manager's counter. The expiry is now plus
        // holdingTime.
        if (specialBallOwnerIsMyTeam)
        {
            specialBallOwnerType = 1;
        }
        else
        {
            specialBallOwnerType = 2;
            GameManager.Instance.enemyTeamChangeSpecialBallCount.v++;
        }
        specialBallOwnerTime = MTime.time + holdingTime;
        ballSprite.SetSprite(changeBallSpriteName);
        ballSprite.color = color;
    }

    void UpdateSpecialBall()
    {
        if (specialBallOwnerType == 0)
            return;

        // Past expiry, the time is set to -1, the type to 0, and the sprite and color are
        // restored.
        if (specialBallOwnerTime >= 0 && specialBallOwnerTime < MTime.time)
        {
            specialBallOwnerTime = -1f;
            specialBallOwnerType = 0;
            ballSprite.SetSprite(ballBaseSpriteId);
            ballSprite.color = Color.white;
        }

        // While active, the debuff is reapplied to any owner from the team opposite the ball's
        // owner type, with -1 as the duration.
        if (specialBallOwnerTime >= 0 && owner != null)
        {
            if (specialBallOwnerType == 1 && owner.bMyTeam == false)
            {
                owner.SetSpecialDebuff(specialBallDebuffTable, -1f);
            }
            else if (specialBallOwnerType == 2 && owner.bMyTeam == true)
            {
                owner.SetSpecialDebuff(specialBallDebuffTable, -1f);
            }
        }
    }

    /// <summary>
    /// Only values beyond the half sizes move, to one unit inside. Half size 50 turns -52 into -49,
    /// while exactly 50 stays 50. The bounds come from the ball reference, not this instance.
    /// </summary>
    public void ClippingInField(ref Vector3 newDest)
    {
        // 실제로 맾는데가 없으므로 clipping 해야한다.
        if (newDest.x < -ball.fieldHalfSizeX.v)
            newDest.x = -(ball.fieldHalfSizeX.v-1);
        if (newDest.x > ball.fieldHalfSizeX.v)
            newDest.x = ball.fieldHalfSizeX.v-1;

        if (newDest.z < -ball.fieldHalfSizeZ.v)
            newDest.z = -(ball.fieldHalfSizeZ.v-1);
        if (newDest.z > ball.fieldHalfSizeZ.v)
            newDest.z = ball.fieldHalfSizeZ.v-1;
    }


    /// <summary>
    /// Each post side has top, bottom and crossbar contacts for inside and outside, plus NONE and
    /// TOP.
    /// </summary>
    public enum BounceGoalPostType
    {
        NONE,
        LEFT_TOP_INSIDE,
        LEFT_BOTTOM_INSIDE,
        LEFT_CROSS_INSIDE,
        LEFT_TOP_OUTSIDE,
        LEFT_BOTTOM_OUTSIDE,
        LEFT_CROSS_OUTSIDE,
        RIGHT_TOP_INSIDE,
        RIGHT_BOTTOM_INSIDE,
        RIGHT_CROSS_INSIDE,
        RIGHT_TOP_OUTSIDE,
        RIGHT_BOTTOM_OUTSIDE,
        RIGHT_CROSS_OUTSIDE,
        TOP,                    // 크로스바 위 (높이 2배)
    }

    public enum PostPos { LEFT_POST, RIGHT_POST }
}
