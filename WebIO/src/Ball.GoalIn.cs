/*
 * Handles a ball crossing the goal line: it decides who gets credit from the ball's state at that
 * moment, updates player records and team statistics, and plays sounds and goal effects. It then
 * moves the ball into its GOALIN state, raises the score and adds timeline and score-card entries.
 * GoalIn reads the ball's shot, pass and loose-ball fields before SetState and overwrites the shot
 * fields after it, so the order of its steps matters. In multiplayer only the master outside a
 * replay gets past the early checks, and effects go through the multiplayer manager rather than
 * the minimap player. A separate pair of methods saves and restores the owner, passer and shooter
 * references.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Ball : MonoBehaviour
{
	/// <summary>
	/// myTeamGoalin picks the team whose score is raised; bUserControl forces the scoring-side
	/// effects and, for a my-team goal, snaps the ball behind the goal post.
	/// </summary>
	public void GoalIn(bool myTeamGoalin, bool bUserControl = false)
	{
		// Each early return leaves the score, records and ball state untouched, so the goal is
		// simply not counted on that call.
		if (CheckTutorialGoalIn())
			return;

		if (GameManager.Instance.m_MiniMapPlay.IsWaitFoulPlayer())
		{
			return;
		}

		if (MultiGameManager.IsMultiGame())
		{
			if (!MultiGameManager.MultiGameMaster() || MultiGameManager.IsBigMatchReplay())
				return;
		}
		
		// Shooter is the default credit; ball states not matched below (other than the shot, pass,
		// loose and owned cases) keep it.
		Player scoredPlayer = shooter;
		if (ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT)
		{
			// Detailed goal statistics are collected only for my-team shots, not for enemy shots
			// or goals from passes, loose balls or owned balls.
			if( shooter.bMyTeam )
			{
				GameManager.MyTeamGoalInInfo myInfo = new GameManager.MyTeamGoalInInfo();
				myInfo.playerSlotIndex = shooter.nMyIndex;
				myInfo.playerCardCode = shooter.playerInfo.tableOriginCardInfo.index;
				myInfo.playerServerId = shooter.playerInfo.uniqId;
				myInfo.bFirstHalfTime = GameManager.Instance.m_MiniMapPlay.bFirstHalf;
				myInfo.bMidRangeShoot = bMidRangeShoot;
				myInfo.bHeadingShoot = shootByHeading;
				myInfo.potentialIndex = shootWithPotentialSpecialIndex;

				// functionType stays 0 unless a special ball is active and its debuff table entry
				// is set.
				if (IsOwnSpecialBall() && specialBallDebuffTable != null)
				{
					myInfo.functionType = specialBallDebuffTable.functionType;
				}
				else
				{
					myInfo.functionType = 0;
				}
				GameManager.Instance.myTeamGoalInInfoList.Add(myInfo);

				if (bMidRangeShoot)
					GameManager.Instance.myTeamMidRangeShootGoalInCount.v++;

				if (shootByHeading)
					GameManager.Instance.myTeamHeadingShootGoalInCount.v++;

				if (shootWithPotentialSpecialIndex > 0)
				{
					GameManager.Instance.AddPotentailShootGoalIn(shootWithPotentialSpecialIndex);
				}
				// The shot origin's x and z are treated as a 2D point and tested against the
				// penalty area on the side this shooter attacks.
				Vector2 yzPos = new Vector2(shootStartPos.x, shootStartPos.z);
				if (shooter.bAttackDirectionIsLeft)
				{
					if (leftPenaltyArea.Contains(yzPos))
						GameManager.Instance.myTeamShootGoalInInPenaltyArea.v += 1;
				}
				else
				{
					if (rightPenaltyArea.Contains(yzPos))
						GameManager.Instance.myTeamShootGoalInInPenaltyArea.v += 1;
				}

				if (IsOwnSpecialBall())
				{
					GameManager.Instance.myTeamGoalInChangedBall.v++;
				}
			}
		}
		else if (ball.eState == Ball.BallState.PASSING || ball.eState == Ball.BallState.LOBBING_PASS)
		{
			scoredPlayer = passer;
		}
		else if (ball.eState == Ball.BallState.LOOSE)
		{
			scoredPlayer = ballLastTouchPlayer;
		}
		else if (ball.eState == Ball.BallState.OWNED)
		{
			// When the enemy scores while my goalkeeper holds the ball, the last passer is
			// credited instead, if one exists.
			if( !myTeamGoalin && owner.bMyTeam && owner.myPositionType == Player.PositionType.GOALKEEPER && lastPasser != null )
			{
				scoredPlayer = lastPasser;
			}
			else
			{		
				scoredPlayer = owner;
			}
		}

		if (scoredPlayer != null && shootByDivingHeading)
		{
			scoredPlayer.recordDivingHeadingGoalInCount[scoredPlayer.GetRecordIndex()]++;
		}
		if( scoredPlayer != null && shootByHeading )
		{
			scoredPlayer.recordHeadingGoalInCount[scoredPlayer.GetRecordIndex()]++;
		}

		bool bOwnGoalIn = false;
		bool bEnemyOwnGoalin = false;
		// A goal counts as an own goal when the credited player's team differs from the scoring
		// team; bEnemyOwnGoalin marks the case where that player is on my team.
		if( scoredPlayer != null && myTeamGoalin != scoredPlayer.bMyTeam )
		{
			bOwnGoalIn = true;
			if( scoredPlayer.bMyTeam )
			{
				bEnemyOwnGoalin = true;
			}
		}

		if (bOwnGoalIn)
		{
			scoredPlayer.recordOwnGoalCount[scoredPlayer.GetRecordIndex()]++;
		}

		// These shot flags are cleared once recorded so the next shot does not inherit them.
		bMidRangeShoot = false;
		shootWithPotentialSpecialIndex = 0;

		float goalInRepeatDelayTime = 0.23f;

		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
		{
			MultiGameManager.Instance.AddPlayTeamMentSound(2048,3048,0, myTeamGoalin);
		}

		// The scoring-side presentation runs for user-controlled goals, my-team goals and my-team
		// own goals; everything else takes the enemy branch below.
		if (bUserControl || myTeamGoalin || bEnemyOwnGoalin)
		{
			if( bEnemyOwnGoalin )
			{
				SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == 0 ? 2513 : 3513);
			}
			else
			{
				if( !MultiGameManager.IsMultiGame() )
				{
					SoundManager.Instance.PlaySound(1030);
				}
				if( !MultiGameManager.IsMultiGame() )
				{
					SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == 0 ? 2048 : 3048);
				}
			}

			if (MultiGameManager.IsMultiGame())
			{
				// The effect receives the scorer's slot index, or 10 when no scorer is known.
				MultiGameManager.Instance.AddGoalinEffect(goalInRepeatDelayTime, scoredPlayer != null ? scoredPlayer.nMyIndex : 10, myTeamGoalin);
			}
			else
			{
				GameManager.Instance.m_MiniMapPlay.StartGoalinEffect(goalInRepeatDelayTime, scoredPlayer != null ? scoredPlayer.nMyIndex : 10);
			}

			EventManager.Instance.EndNormalCutinAnim(goalInRepeatDelayTime);
			if (myTeamGoalin && GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
			{
				// The assist cut-in uses the same time window as the assist record below, but also
				// requires the assister to be on my team.
				if (assister != null && assister != scoredPlayer && assister.bMyTeam && (MTime.time - passReceiveTime) * MiniMapPlay.time_variable.v <= 60.0f)
				{
					EventManager.Instance.SetCutinInfo(lastPasser, CutinPlayer.ActionType.MYTEAM_ASSIST);
					TimeLineDock.Instance.InsertNewCard(lastPasser, CutinPlayer.MYTEAM_ASSIST_TEXT, false, 0);
				}
				EventManager.Instance.SetCutinInfo(scoredPlayer, CutinPlayer.ActionType.MYTEAM_GOALIN);
				TimeLineDock.Instance.InsertNewCard(scoredPlayer, CutinPlayer.MYTEAM_GOALIN_TEXT, false, 1);
			}
		}
		else
		{
			if (MultiGameManager.IsMultiGame())
			{
				// Enemy goals shift the index by 100, so a scorer in slot 3 gives 103 and no
				// scorer gives 110.
				MultiGameManager.Instance.AddGoalinEffect(goalInRepeatDelayTime, scoredPlayer != null ? scoredPlayer.nMyIndex+100 : 110, myTeamGoalin);
			}
			else
			{
				GameManager.Instance.m_MiniMapPlay.StartGoalinEffect(goalInRepeatDelayTime, scoredPlayer != null ? scoredPlayer.nMyIndex+100 : 110);
			}
		}

		// scoredPlayer can be unset for some ball states, so the goal count is only recorded when
		// a scorer is known.
		if (scoredPlayer != null)
			scoredPlayer.recordGoalInCount[scoredPlayer.GetRecordIndex()]++;

		// The time since the pass was received is scaled by time_variable and must not exceed 60;
		// for example 2 s elapsed with a factor of 20 gives 40, which counts.
		if (assister != null && assister != scoredPlayer && (MTime.time - passReceiveTime) * MiniMapPlay.time_variable.v <= 60.0f)
		{
			assister.recordAssistCount[assister.GetRecordIndex()]++;
			EventManager.Instance.Event(assister, null, EventManager.EventType.MY_ASSIST);
		}
		GameManager.Instance.lastGoalInTeamIsMyTeam = myTeamGoalin;

		if (owner != null)
			owner.bOwnBall = false;
		// The previous state is saved before SetState so the branch below can tell how the ball
		// reached the net.
		BallState prev_state = eState;
		prevArriveNet = false;
		SetState(BallState.GOALIN);
		// For goals from passes or loose balls, the pass trajectory is copied into the shot fields
		// and old_eState is set to a shot state, so later code can treat it as a shot.
		if( prev_state == BallState.PASSING || prev_state == BallState.LOBBING_PASS || prev_state == Ball.BallState.LOOSE )
		{
			shootStartPos = passStartPos;
			shootingTime = passingTime;
			shootBallSpeed = passBallSpeed;
			shootStartTime = passStartTime;
			shootByHeading = false;

			if( prev_state == BallState.PASSING )
			{
				// goalInType 1 means a pass longer than 15 m, for example a 20 m pass; 2 means 15
				// m or less.
				if( destDistance > 15f * oneMeter.v )
				{
					goalInType = 1;
				}
				else
				{
					goalInType = 2;
				}
				old_eState = BallState.SHOOT;
			}
			else if( prev_state == BallState.LOBBING_PASS )
			{
				goalInType = 3;
				old_eState = BallState.LOBBING_SHOOT;
			}
			else if( prev_state == BallState.LOOSE )
			{
				// Loose balls take their trajectory from the loose-ball fields instead,
				// overwriting the pass values copied just above.
				goalInType = 4;
				old_eState = BallState.SHOOT;
				cantOwnLooseBall = false;

				shootStartPos = looseBallStartPos;
				shootingTime = looseBallTime;
				shootBallSpeed = looseMoveSpeed;
				shootStartTime = looseBallStartTime;
			}
		}
		else
		{
			goalInType = 0;
		}
		owner = null;

		AllClearReceiverInfo();

		if (myTeamGoalin)
		{
			GameManager.Instance.myTeamScore.v++;
			// Checked after the increment: 0-1 becoming 1-1 is a tie goal, 1-1 becoming 2-1 is a
			// reversal goal, and 0-0 becoming 1-0 is a plain goal.
			if (GameManager.Instance.myTeamScore.v > 0 && GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v)
			{
				EventManager.Instance.Event(scoredPlayer, null, EventManager.EventType.MY_TIE_GOAL_IN);
			}
			else if (GameManager.Instance.enemyTeamScore.v > 0 && GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v + 1)
			{
				EventManager.Instance.Event(scoredPlayer, null, EventManager.EventType.MY_REVERSAL_GOAL_IN);
			}
			else
			{
				EventManager.Instance.Event(scoredPlayer, null, EventManager.EventType.MY_GOAL_IN);
			}

			if (bUserControl && scoredPlayer != null)
			{
				// The ball is placed 1 to 3 m outside the post on the attacked side, keeping that
				// post's y and z.
				if (scoredPlayer.bAttackDirectionIsLeft)
					destXZ = new Vector3(goalPost[0].x - UnityEngine.Random.Range(1f, 3f) * oneMeter.v, goalPost[0].y, goalPost[0].z);
				else
					destXZ = new Vector3(goalPost[1].x + UnityEngine.Random.Range(1f, 3f) * oneMeter.v, goalPost[1].y, goalPost[1].z);
				gameObject.transform.localPosition = new Vector3(destXZ.x, destXZ.y, destXZ.z);
			}
		}
		else
		{
			GameManager.Instance.enemyTeamScore.v++;
			if (false == MultiGameManager.IsMultiGame())
			{
				SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == 0 ? 2513 : 3513);
			}
		}

		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState() )
		{
			MultiGameManager.Instance.AddPlayTeamMentSound(2513, 3513, 0, !myTeamGoalin);
		}

		//Add timelineinfo
		GameManager.GameTimeLineInfo gameTimeLineInfo = null;
		GameManager.GameScoreCardInfo gameScoreCardInfo = null;

		// An own goal by a my-team player gets its own timeline entry, added before the score
		// entry.
		if (scoredPlayer != null && bEnemyOwnGoalin)
		{
			gameTimeLineInfo = new GameManager.GameTimeLineInfo();
			gameTimeLineInfo.leftPlayerName = scoredPlayer.playerInfo.tableOriginCardInfo.targetName;
			gameTimeLineInfo.leftText = GameManager.Instance.GetLocalizationSystemTxt(943);
			gameTimeLineInfo.leftColorType = 3;
			gameTimeLineInfo.shooterCardGrade = scoredPlayer.playerInfo.tableOriginCardInfo.grade;
			GameManager.Instance.AddTimeLineInfo(gameTimeLineInfo);
		}

		gameTimeLineInfo = new GameManager.GameTimeLineInfo();
		gameScoreCardInfo = new GameManager.GameScoreCardInfo();
		// The score entry goes on the scorer's team side, or on the scoring team's side when no
		// scorer is known; the score card is added only with a scorer.
		if (scoredPlayer != null ? scoredPlayer.bMyTeam : myTeamGoalin)
		{
			gameTimeLineInfo.leftText = string.Format(GameManager.Instance.GetLocalizationSystemTxt(940), GameManager.Instance.myTeamScore.v, GameManager.Instance.enemyTeamScore.v);
			gameTimeLineInfo.leftColorType = 2;
		}
		else
		{
			gameTimeLineInfo.rightText = string.Format(GameManager.Instance.GetLocalizationSystemTxt(940), GameManager.Instance.myTeamScore.v, GameManager.Instance.enemyTeamScore.v);
			gameTimeLineInfo.rightColorType = 2;
		}
		gameTimeLineInfo.goalIn = true;
		if (scoredPlayer != null)
			gameScoreCardInfo.cardIndex = scoredPlayer.nMyIndex;
		GameManager.Instance.AddTimeLineInfo(gameTimeLineInfo);
		if (scoredPlayer != null)
			GameManager.Instance.AddGameScoreCardInfo(gameScoreCardInfo, scoredPlayer.bMyTeam);
		gameScoreCardInfo = null;

		// Golden-goal missions are reported only for my-team goals and read the shooter, not the
		// credited player.
		if (GameManager.Instance.goldenGoalGame && myTeamGoalin)
		{
			if (shootPenaltyLineOut)
				GoldengoalMissionManager.Instance.OutShootPenaltyLine();
			else
				GoldengoalMissionManager.Instance.InShootPenaltyLine();
			GoldengoalMissionManager.Instance.ShootNearGoalkeeper(shootDistanceToGoalkeeper);
			GoldengoalMissionManager.Instance.MinuteX(GameManager.Instance.m_MiniMapPlay.GetCurrentPlayTime());
			GoldengoalMissionManager.Instance.DribbleMinuteX();
			if (shooter.myPositionType == Player.PositionType.DEFENSE)
				GoldengoalMissionManager.Instance.ShootDefender();
			if (shooter.myPositionType == Player.PositionType.MIDDLE)
				GoldengoalMissionManager.Instance.ShootMiddle();
			if (shootByHeading || shootByDivingHeading)
				GoldengoalMissionManager.Instance.ShootHeading();
			if (shootByAutoControl)
				GoldengoalMissionManager.Instance.AutoPlay();
		}

		// This flag is only ever set here, never cleared.
		if (GameManager.Instance.enemyTeamScore.v > GameManager.Instance.myTeamScore.v)
			GameManager.Instance.enemyLeadScore = true;
		

		GameManager.Instance.m_MiniMapPlay.setLog("    GOAL IN !!!!!!   ");

		uiManager.SetUI();

		// The goal pause lasts 2 seconds from now, matching the celebration length.
		waitGoalInTime = MTime.time + 2.0f;
		GameManager.Instance.m_MiniMapPlay.ItsCelebrationTime(2f);

		if (myTeamGoalin && !MultiGameManager.IsMultiGame())
			StartCoroutine(PlayVibrator(0.1f, 1000));
	}
	/// <summary>
	/// Waits waitTime seconds, then passes vibratorTime to the vibration call.
	/// </summary>
	public IEnumerator PlayVibrator(float waitTime, int vibratorTime)
	{
		yield return new WaitForSeconds(waitTime);
		KakaoFenreto.Instance.PlayVibrator(vibratorTime);
	}
	/// <summary>
	/// Backup slots filled by ReceiverParameterBackup and read by ReceiverParameterRestore.
	/// </summary>
	private Player ownerBackup;
	private Player passerBackup;
	private Player shooterBackup;



	private Player lastPasserBackup;

	/// <summary>
	/// Must run before ReceiverParameterRestore, or the restore writes whatever these slots last
	/// held.
	/// </summary>
	public void ReceiverParameterBackup()
	{
		ownerBackup = owner;
		passerBackup = passer;
		shooterBackup = shooter;
	}

	/// <summary>
	/// Overwrites the current owner, passer and shooter with the saved values, including nulls.
	/// </summary>
	public void ReceiverParameterRestore()
	{
		owner = ownerBackup;
		passer = passerBackup;
		shooter = shooterBackup;
	}
}
