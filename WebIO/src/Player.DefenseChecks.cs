/*
 * Drives a player's defensive and attacking decisions: geometry tests against the ball, formation
 * boxes and penalty areas, plus changes to the act state machine. TryTryCutLowPass projects the
 * player onto a ground pass's line to decide whether to run for an interception, and
 * DefensePlayerProcessNearBall settles contact with a passing or loose ball, updating per-player
 * record counters and ball ownership. Search and count helpers walk the fixed 11-slot team arrays,
 * picking this.player or enemy by bMyTeam and skipping goalkeepers. State changes pair SetAct with
 * an actFSMTime, and UpdateAttackAI returns early until MTime.time passes that time before
 * reaching WhatCanIdo.
 */
using System;
using UnityEngine;

public partial class Player : MonoBehaviour
{
	/// <summary>
	/// Intercepts only if the player reaches the closest point on the pass line no later than the
	/// ball does. needCheckDefenseRange false skips the defense_range limit on the perpendicular
	/// distance. A player already in TRY_CUT_PASS is sent back to idle once that point lies behind
	/// the ball.
	/// </summary>
	void TryTryCutLowPass(bool needCheckDefenseRange)
	{
		Vector3 ballDir = ball.destXZ - ball.gameObject.transform.localPosition;
		// dist1 is how far the ball still has to travel to its destination.
		float dist1 = ballDir.magnitude;
		ballDir.Normalize();
		
		Vector3 myDir = ball.destXZ - gameObject.transform.localPosition;

		// Positive only when the destination is still ahead of the player along the pass
		// direction, so players beyond the receiver are ignored.
		float passingBallAngle = Vector3.Dot(ballDir, myDir.normalized);

		// dist2 is how far before the destination the player's closest point on the pass line
		// lies. Example: ball 20 units from destXZ and player level with a point 8 units short of
		// it gives dist1 = 20 and dist2 = 8, so the ball still has 12 units to cover to that
		// point.
		float dist2 = Vector3.Dot(ball.destXZ - gameObject.transform.localPosition, ballDir);
		
		// onBallPos is the foot of the perpendicular from the player to the pass line, which is
		// the interception target.
		Vector3 onBallPos = ball.destXZ - ballDir * dist2;
	
		float distance = Vector3.Distance(onBallPos, gameObject.transform.localPosition);

		if (needCheckDefenseRange == false || distance <= playerInfo.defense_range)
		{
			bool bDefensibleFromStartPosToDestPos = true;
			
			// On a through pass, only the first third of the pass length can be cut. Example:
			// destDistance 30 allows interception points within 10 units of passStartPos.
			if (ball.bThroughPass && Vector3.Distance(onBallPos, ball.passStartPos) > ball.destDistance*1f*0.33333f)
			{
				bDefensibleFromStartPosToDestPos = false;
			}

			// Compares run time with ball time to the same point. Example: 3 units at speed 6 is
			// 0.5 s, and 12 units at passBallSpeed 24 is 0.5 s, so the cut attempt starts. dist2 <
			// dist1 keeps the point ahead of the ball, and the TRY_CUT_PASS check stops the
			// attempt from restarting every frame.
			if (bDefensibleFromStartPosToDestPos && dist2 < dist1 && actFSM != ACT_FSM.TRY_CUT_PASS && passingBallAngle > 0f && distance / GetCurrentSpeed() <= (dist1 - dist2) / ball.passBallSpeed)
			{
				Defense_TryCutPass(onBallPos);
			}
			else if (dist2 >= dist1 && actFSM == ACT_FSM.TRY_CUT_PASS)
			{
				SetIdle();
			}
		}
	}

	/// <summary>
	/// Acts only when the ball is within ballRadius + playerRadius on the ground plane. A loose
	/// ball scales that reach by looseBallOwnBallDisRate. A loose ball always goes to this player.
	/// A passing ball goes to this player only if CutPassSuccess succeeds, and otherwise the player
	/// enters the fail-cut state. Any other ball state does nothing here.
	/// </summary>
	public void DefensePlayerProcessNearBall(float looseBallOwnBallDisRate = 1f)
	{
		Vector3 dir = ball.gameObject.transform.localPosition - gameObject.transform.localPosition;
		dir = new Vector3(dir.x, 0, dir.z);
		float dist = dir.magnitude;

		float ballOwnerDist = ball.ballRadius + ball.playerRadius;

		if (ball.eState == Ball.BallState.LOOSE)
		{
			ballOwnerDist *= looseBallOwnBallDisRate;
		}

		if (dist <= ballOwnerDist)
		{
			PotentialManager.POTENTIAL_TYPE potentialType = PotentialManager.POTENTIAL_TYPE.NONE;

			if (ball.eState == Ball.BallState.PASSING)
			{
				// The potential is rolled before the cut outcome and remembered, but its cut-in is
				// shown only if the cut succeeds.
				potentialType = PotentialManager.Instance.UsePotential(this, ball.owner, PotentialManager.POTENTIAL_TYPE.CUT_PASS);

				UpdateStamina_forOnce(EventManager.Type2.LOWPASS_BLOCK_ATTEMP);
				
			}


			if (ball.eState == Ball.BallState.PASSING)
			{
				recordPassCutTryCount[this.GetRecordIndex()]++;
			}
			
			// Evaluated for every ball state within reach, but the result only matters while the
			// ball is PASSING.
			bool bCutSuccess = CutPassSuccess();

			if (ball.eState == Ball.BallState.PASSING && bCutSuccess || ball.eState == Ball.BallState.LOOSE)
			{
				if (ball.eState == Ball.BallState.PASSING && bCutSuccess)
				{
					replayActFSM = ACT_FSM.TRY_CUT_PASS;

					recordPassCutSuccessCount[this.GetRecordIndex()]++;
					recordDefenseCount[this.GetRecordIndex()]++;
					EventManager.Instance.Event(this, ball.owner, EventManager.EventType.MY_CUT_PASS_SUCCESS);

					if (potentialType != PotentialManager.POTENTIAL_TYPE.NONE)
					{
						PotentialManager.Instance.ShowCutin(this, ball.owner, potentialType);
					}

					// The cut-off gauge only counts for the local team in single minimap mode.
					if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && bMyTeam == true)
					{
						PotentialGaugeData.Instance.AddCutOffCount();
					}				

					PlayPotentialNameEffect((int)PotentialManager.POTENTIAL_TYPE.NONE, GameManager.Instance.GetLocalizationSystemTxt(2403), false);
					// A successful cut and a loose-ball pickup take ownership with different
					// second arguments (2 and 1).
					ball.SetOwner(this, 2);
				}
				else
				{
					ball.SetOwner(this, 1);
				}
			}
			else if (ball.eState == Ball.BallState.PASSING && bCutSuccess == false)
			{
				Defense_FailCutPass();
			}
		}
	}
	
	/// <summary>
	/// Nearest opposing outfield player flagged for line, person or ball defense, by squared
	/// ground-plane distance. Returns null when no opponent carries one of those flags.
	/// </summary>
	public Player GetNearEnemyDefender()
	{
		Player[] enemy = null;

		if (bMyTeam)
			enemy = this.enemy;
		else
			enemy = player;

		float dist = float.MaxValue;

		Player nearplayer = null;

		for (int i = 0; i < 11; i++)
		{
			Player next_player = enemy[i];

			if (next_player.myPositionType == PositionType.GOALKEEPER)
				continue;

			if (next_player.bCurrentLineDefense || next_player.bCurrentPersonDefense || next_player.bCurrentBallDefense)
			{
				Vector3 v = gameObject.transform.localPosition - next_player.transform.localPosition;

				v.y = 0;

				float dist2 = v.sqrMagnitude;

				if (dist2 < dist)
				{
					dist = dist2;

					nearplayer = next_player;
				}
			}
		}

		return nearplayer;
	}
	
	/// <summary>
	/// Same search as GetNearEnemyDefender without the defense-flag filter, so it returns the
	/// nearest opposing outfield player.
	/// </summary>
	public Player GetNearEnemyPlayer()
	{
		Player[] enemy = null;

		if (bMyTeam)
			enemy = this.enemy;
		else
			enemy = player;

		float dist = float.MaxValue;

		Player nearplayer = null;

		for (int i = 0; i < 11; i++)
		{
			Player next_player = enemy[i];

			if (next_player.myPositionType == PositionType.GOALKEEPER)
				continue;

			Vector3 v = gameObject.transform.localPosition - next_player.transform.localPosition;

			v.y = 0;

			float dist2 = v.sqrMagnitude;

			if (dist2 < dist)
			{
				dist = dist2;

				nearplayer = next_player;
			}
		}

		return nearplayer;
	}

	/// <summary>
	/// Searches the player's own team, measuring to pos rather than to this player. exceptMe lets
	/// the caller ask for the nearest teammate other than itself.
	/// </summary>
	public Player GetNearPlayer(Vector3 pos, bool exceptMe = false)
	{
		Player[] player = null;

		if (bMyTeam)
			player = this.player;
		else
			player = enemy;

		float dist = float.MaxValue;

		Player nearPlayer = null;

		for (int i = 0; i < 11; i++)
		{
			Player nextPlayer = player[i];

			if (nextPlayer.myPositionType == PositionType.GOALKEEPER)
				continue;

			if (exceptMe == true && nextPlayer == this) continue;

			Vector3 v = pos - nextPlayer.transform.localPosition;

			v.y = 0;
			
			float dist2 = v.sqrMagnitude;

			if (dist2 < dist)
			{
				dist = dist2;
				
				nearPlayer = nextPlayer;
			}
		}
		
		return nearPlayer;
	}
	
	/// <summary>
	/// TACKLE and TACKLEFALL count as defending only while someone owns the ball. Every other
	/// listed act counts regardless of ball state.
	/// </summary>
	public bool IsDefensePlayer()
	{
		if (actFSM == ACT_FSM.CHASE_BALL || actFSM == ACT_FSM.FAIL_CUT_PASS
		    || actFSM == ACT_FSM.IDLE_CUT_PASS || actFSM == ACT_FSM.PRESS_FAIL || actFSM == ACT_FSM.TRY_CUT_PASS || actFSM == ACT_FSM.TRY_CUT_LOBBINGPASS
		    || (ball.owner != null && actFSM == ACT_FSM.TACKLE)
		    || (ball.owner != null && actFSM == ACT_FSM.TACKLEFALL)
		    || (actFSM == ACT_FSM.PRESS))
			return true;

		return false;
	}
	
	/// <summary>
	/// Makes one pass over outfield teammates and fills several results. nearPlayer gets the two
	/// players nearest the ball among those whose defense box contains it, nearest in slot 0.
	/// nearPlayerNoBound gets the nearest to the ball, excluding the passer and, on a loose ball,
	/// tacklers. farPlayer gets the defender furthest from its own end line.
	/// backNearNoDefensePlayer gets a non-defender behind the ball owner. Outputs are only written
	/// when a candidate is found, so callers must initialise them; nearPlayer needs two slots.
	/// </summary>
	public int GetDefensePlayerCount(Player[] nearPlayer, Player[] defensePlayer, ref Player farPlayer, ref bool bIamDefender, ref Player nearPlayerNoBound, ref Player lineOrPersonDefender, ref Player backNearNoDefensePlayer)
	{
		float farDist = 0;
		
		float slowDist = float.MaxValue;
		float ballOwnerBackNearDist = float.MaxValue;
		// Holds squared distances, matching the sqrMagnitude values compared against it.
		float[] nearDist = { float.MaxValue, float.MaxValue };

		Player[] player = null;
		
		int defensePlayerCount = 0;
		
		if (bMyTeam)
			player = this.player;
		else
			player = enemy;

		for (int i = 0; i < 11; i++)
		{
			if (player[i].myPositionType == PositionType.GOALKEEPER)
				continue;

			Vector3 dir = ball.gameObject.transform.localPosition - player[i].gameObject.transform.localPosition;

			dir.y = 0;

			float dist = dir.sqrMagnitude;
			
			if (player[i].BallInDefenseBoundRange())
			{
				// Two-slot insertion: a new nearest pushes the previous nearest into slot 1.
				if (dist < nearDist[0])
				{
					nearDist[1] = nearDist[0];
					nearDist[0] = dist;

					nearPlayer[1] = nearPlayer[0];
					nearPlayer[0] = player[i];
				}
				else if (dist < nearDist[1])
				{
					nearDist[1] = dist;

					nearPlayer[1] = player[i];
				}
			}

			if (dist < slowDist && player[i] != ball.passer)
			{
				if (ball.eState != Ball.BallState.LOOSE || ( player[i].actFSM != ACT_FSM.TACKLE && player[i].actFSM != ACT_FSM.TACKLEFALL))
				{
					nearPlayerNoBound = player[i];
					slowDist = dist;
				}
			}

			if (player[i].bCurrentLineDefense || player[i].bCurrentPersonDefense)
			{
				if (player[i] != this)
				{
					// Overwritten on each match, so it ends as the last line or person defender in
					// array order other than this player.
					lineOrPersonDefender = player[i];
				}
			}
			
			// Line-defense helpers are kept out of the defender list and count, and fall to the
			// back-near check below.
			if (player[i].IsDefensePlayer() && player[i].bLineDefenseHelper == false)
			{
				if (player[i].bAttackDirectionIsLeft)
				{
					// When attacking left, fieldHalfSizeX - x is the distance from the +x end
					// line. When attacking right, fieldHalfSizeX + x is the distance from the -x
					// end line.
					if (ball.fieldHalfSizeX.v - player[i].gameObject.transform.localPosition.x > farDist)
					{
						farPlayer = player[i];
						farDist = ball.fieldHalfSizeX.v - player[i].gameObject.transform.localPosition.x;
					}
				}
				else
				{
					if (ball.fieldHalfSizeX.v + player[i].gameObject.transform.localPosition.x > farDist)
					{
						farPlayer = player[i];
						farDist = ball.fieldHalfSizeX.v + player[i].gameObject.transform.localPosition.x;
					}
				}
				
				// The array write is capped at 11 entries, but the returned count keeps growing.
				if (defensePlayerCount < 11)
				{
					defensePlayer[defensePlayerCount] = player[i];
				}
			
				if (player[i] == this)
				{
					bIamDefender = true;
				}
			
				defensePlayerCount++;	
			}
			else if (ball.owner != null && dist < ballOwnerBackNearDist)
			{
				if (player[i].bLineDefenseHelper)
				{
					backNearNoDefensePlayer = player[i];
					// Setting the best distance to 0 locks in the first line-defense helper, since
					// no later squared distance can be below 0.
					ballOwnerBackNearDist = 0.0f;
				}
				else if (ball.owner.bAttackDirectionIsLeft && ball.owner.gameObject.transform.localPosition.x < player[i].gameObject.transform.localPosition.x
				    || ball.owner.bAttackDirectionIsLeft == false && ball.owner.gameObject.transform.localPosition.x > player[i].gameObject.transform.localPosition.x)
				{
					backNearNoDefensePlayer = player[i];
					ballOwnerBackNearDist = dist;
				}
			}
		}
		
		return defensePlayerCount;
	}
	
	/// <summary>
	/// Counts outfield teammates in a defensive act, including line-defense helpers, which the
	/// overload above leaves out.
	/// </summary>
	public int GetDefensePlayerCount()
	{
		int defensePlayerCount = 0;
		
		Player[] player = new Player[11];
		
		if (bMyTeam)
			player = this.player;
		else
			player = enemy;

		for (int i = 0; i < 11; i++)
		{
			if (player[i].myPositionType == PositionType.GOALKEEPER)
				continue;

			if (player[i].IsDefensePlayer())
			{
				defensePlayerCount++;
			}
		}
		
		return defensePlayerCount;	
	}
	
	/// <summary>
	/// Counts opposing outfielders around this player. Any within 8 m count; between 8 m and 12 m
	/// only those flagged for ball, line or person defense count. With bFrontOfMe, only those whose
	/// direction is within the cos65 cone toward the chosen goal post count. Returns 0 when nobody
	/// owns the ball.
	/// </summary>
	public int GetDefensePlayerCountInRange(bool bFrontOfMe)
	{
		if (ball.owner == null)
			return 0;
		
		Player[] player = null;
		
		if (bMyTeam)
			player = ball.enemy;
		else
			player = ball.player;
		
		// Index 0 is picked when attacking left and index 1 otherwise; the vector is measured from
		// this player, not from the ball.
		Vector3 myGoalPost = bAttackDirectionIsLeft ? ball.goalPost[0] : ball.goalPost[1];
		Vector3 ball2MyGoal = myGoalPost - gameObject.transform.localPosition;
		ball2MyGoal.Normalize();

		float nearDefenceRange = 8*Ball.oneMeter.v;
		// Squared so it can be compared with sqrMagnitude without a square root. 8 m becomes 64 *
		// oneMeter².
		nearDefenceRange *= nearDefenceRange;
		
		float farDefenceRange = 12*Ball.oneMeter.v;
		farDefenceRange *= farDefenceRange;
		
		int defenserCount = 0;
		for (int i = 0; i < 11; i++)
		{
			Player nextPlayer = player[i];
			
			if (nextPlayer.myPositionType == PositionType.GOALKEEPER)
				continue;
			
			Vector3 dir = nextPlayer.gameObject.transform.localPosition - gameObject.transform.localPosition;
			dir.y = 0;
			float dist = dir.sqrMagnitude;
			
			if (dist < nearDefenceRange)
			{
				if (bFrontOfMe)
				{
					bool bFront = Vector3.Dot(ball2MyGoal, dir.normalized) > cos65;
					if (bFront)
						defenserCount++;
				}
				else
				{
					defenserCount++;
				}
			}
			else if (dist < farDefenceRange)
			{
				if (nextPlayer.bCurrentBallDefense || nextPlayer.bCurrentLineDefense || nextPlayer.bCurrentPersonDefense)
				{
					if (bFrontOfMe)
					{
						bool bFront = Vector3.Dot(ball2MyGoal, dir.normalized) > cos65;
						if (bFront)
							defenserCount++;
					}
					else
					{
						defenserCount++;
					}
				}
			}
		}
		
		return defenserCount;
	}

	/// <summary>
	/// True when the ball's x is on the side this player attacks toward. x exactly 0 counts as
	/// neither side.
	/// </summary>
	public bool BallInAttackFieldArea()
	{
		if (bAttackDirectionIsLeft)
		{
			if (ballObj.transform.localPosition.x < 0)
			{
				return true;
			}
		}
		if (!bAttackDirectionIsLeft)
		{
			if (ballObj.transform.localPosition.x > 0)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Box test around the formation's defense point, using half-widths of the formation boundary
	/// plus the player's own extension; edges count as inside. Returns false when playerInfo or
	/// ballObj is missing.
	/// </summary>
	public bool BallInDefenseBoundRange()
	{
		if (playerInfo == null || ballObj == null)
			return false;
		
		float formationDefenseX = GetFormationDefenseX();
		
		// In all-defense mode for this player's side, attackers' and midfielders' box centre moves
		// 10 m toward +x when attacking left and toward -x otherwise.
		if (bMyTeam && GameManager.Instance.inGameMyAllDefense == 1)
		{
			if (myPositionType == PositionType.ATTACK || myPositionType == PositionType.MIDDLE)
			{
				if (bAttackDirectionIsLeft)
					formationDefenseX += 10.0f*Ball.oneMeter.v;
				else
					formationDefenseX -= 10.0f*Ball.oneMeter.v;
			}
		}
		else if (bMyTeam == false && GameManager.Instance.inGameEnemyAllDefense == 1)
		{
			if (myPositionType == PositionType.ATTACK || myPositionType == PositionType.MIDDLE)
			{
				if (bAttackDirectionIsLeft)
					formationDefenseX += 10.0f*Ball.oneMeter.v;
				else
					formationDefenseX -= 10.0f*Ball.oneMeter.v;
			}
		}
		
		if (ballObj.transform.localPosition.x < formationDefenseX - (formation.defense_boundary_x + playerInfo.boundary_extension_x)
		    || ballObj.transform.localPosition.x > formationDefenseX + (formation.defense_boundary_x + playerInfo.boundary_extension_x)
		    || ballObj.transform.localPosition.z < GetFormationDefenseZ() - (formation.defense_boundary_z + playerInfo.boundary_extension_z)
		    || ballObj.transform.localPosition.z > GetFormationDefenseZ() + (formation.defense_boundary_z + playerInfo.boundary_extension_z))
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Tests this player's own position against the attack move box or the defense move box, chosen
	/// by bAttacking. The defense box gets the same 10 m all-defense shift as
	/// BallInDefenseBoundRange. Returns false when playerInfo is null.
	/// </summary>
	public bool InMoveBoundRange()
	{
		if (playerInfo == null)
			return false;

		if (bAttacking)
		{
			if (gameObject.transform.localPosition.x >= GetFormationMoveAttackX() - (formation.move_attack_boundary_x + playerInfo.boundary_extension_x)
			    && gameObject.transform.localPosition.x <= GetFormationMoveAttackX() + (formation.move_attack_boundary_x + playerInfo.boundary_extension_x)
			    && gameObject.transform.localPosition.z >= GetFormationMoveAttackZ() - (formation.move_attack_boundary_z + playerInfo.boundary_extension_z)
			    && gameObject.transform.localPosition.z <= GetFormationMoveAttackZ() + (formation.move_attack_boundary_z + playerInfo.boundary_extension_z))
			{
				return true;
			}
		}
		else
		{
			float formationMoveDefenseX = GetFormationMoveDefenseX();
			
			if (bMyTeam && GameManager.Instance.inGameMyAllDefense == 1)
			{
				if (myPositionType == PositionType.ATTACK || myPositionType == PositionType.MIDDLE)
				{
					if (bAttackDirectionIsLeft)
						formationMoveDefenseX += 10.0f*Ball.oneMeter.v;
					else
						formationMoveDefenseX -= 10.0f*Ball.oneMeter.v;
				}
			}
			else if (bMyTeam == false && GameManager.Instance.inGameEnemyAllDefense == 1)
			{
				if (myPositionType == PositionType.ATTACK || myPositionType == PositionType.MIDDLE)
				{
					if (bAttackDirectionIsLeft)
						formationMoveDefenseX += 10.0f*Ball.oneMeter.v;
					else
						formationMoveDefenseX -= 10.0f*Ball.oneMeter.v;
				}
			}
			
			if (gameObject.transform.localPosition.x >= formationMoveDefenseX - (formation.move_defense_boundary_x + playerInfo.boundary_extension_x)
			    && gameObject.transform.localPosition.x <= formationMoveDefenseX + (formation.move_defense_boundary_x + playerInfo.boundary_extension_x)
			    && gameObject.transform.localPosition.z >= GetFormationMoveDefenseZ() - (formation.move_defense_boundary_z + playerInfo.boundary_extension_z)
			    && gameObject.transform.localPosition.z <= GetFormationMoveDefenseZ() + (formation.move_defense_boundary_z + playerInfo.boundary_extension_z))
			{
				return true;
			}
		}
		
		return false;	
	}

	/// <summary>
	/// Rect x/y are the box's minimum x and z, and width/height are twice the half-extents. The
	/// defensive box here uses GetFormationMoveDefenseX without the all-defense shift. rect is left
	/// untouched when playerInfo is null.
	/// </summary>
	public void GetMoveBoundRect(ref Rect rect)
	{
		if (playerInfo == null)
			return;
		
		if (bAttacking)
		{
			rect.Set(GetFormationMoveAttackX() - (formation.move_attack_boundary_x + playerInfo.boundary_extension_x),
			         GetFormationMoveAttackZ() - (formation.move_attack_boundary_z + playerInfo.boundary_extension_z),
			         (formation.move_attack_boundary_x + playerInfo.boundary_extension_x)*2,
			         (formation.move_attack_boundary_z + playerInfo.boundary_extension_z)*2);
		}
		else
		{
			rect.Set(GetFormationMoveDefenseX() - (formation.move_defense_boundary_x + playerInfo.boundary_extension_x),
			         GetFormationMoveDefenseZ() - (formation.move_defense_boundary_z + playerInfo.boundary_extension_z),
			         (formation.move_defense_boundary_x + playerInfo.boundary_extension_x)*2,
			         (formation.move_defense_boundary_z + playerInfo.boundary_extension_z)*2);
		}
	}

	/// <summary>
	/// Ground-plane reach test. Example: defense_range 3, rate 1.5 and addRange 0.5 accept the ball
	/// within 5 units.
	/// </summary>
	public bool BallInDefenseRange(float rate, float addRange = 0)
	{
		Vector3 dir = ballObj.transform.localPosition - gameObject.transform.localPosition;
		dir = new Vector3(dir.x, 0, dir.z);
		if (playerInfo != null && dir.magnitude <= playerInfo.defense_range * rate + addRange)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The own penalty area is the right one when attacking left. offsetX grows each area toward
	/// midfield only: the right area's left edge moves by offsetX, and the left area's right edge
	/// moves by offsetX. offsetZ widens both sides in z.
	/// </summary>
	public bool BallInMyPenaltyArea(float offsetX = 0f, float offsetZ = 0f)
	{
		if (bAttackDirectionIsLeft)
		{
			Rect r = ball.rightPenaltyArea;
			r.x -= offsetX;
			r.width += offsetX;
			r.y -= offsetZ;
			r.height += offsetZ * 2;
			return r.Contains(new Vector2(ball.transform.localPosition.x, ball.transform.localPosition.z));
		}
		else
		{
			Rect r = ball.leftPenaltyArea;
			r.width += offsetX;
			r.y -= offsetZ;
			r.height += offsetZ * 2;
			return r.Contains(new Vector2(ball.transform.localPosition.x, ball.transform.localPosition.z));	
		}
	}

	public bool InMyPenaltyArea()
	{
		if (bAttackDirectionIsLeft)
			return ball.rightPenaltyArea.Contains(new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z));
		else
			return ball.leftPenaltyArea.Contains(new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z));
	}
	
	/// <summary>
	/// Mirror of InMyPenaltyArea: a player attacking left targets the left area.
	/// </summary>
	public bool InEnemyPenaltyArea()
	{
		if (bAttackDirectionIsLeft)
			return ball.leftPenaltyArea.Contains(new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z));
		else
			return ball.rightPenaltyArea.Contains(new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z));
	}

	public void Defense_TryCutPass(Vector3 _destPos)
	{
		SetAct(ACT_FSM.TRY_CUT_PASS);
		// Locks the act for the estimated run time. Example: 3 units at speed 6 holds TRY_CUT_PASS
		// for 0.5 s.
		actFSMTime = MTime.time + Vector3.Distance(_destPos, gameObject.transform.localPosition) / GetCurrentSpeed();
		
		Set_DestXZ(_destPos);
	}

	public void Defense_TryCutLobbingPass(Vector3 _destPos, bool compete)
	{
		SetAct(ACT_FSM.TRY_CUT_LOBBINGPASS);
		actFSMTime = MTime.time;
		
		if (compete)
		{
			// When competing, the target moves playerRadius toward the ball's side in x and 1 unit
			// toward -z, leaving room beside the opponent.
			if ((ball.transform.localPosition - _destPos).x > 0)
			{
				Set_DestXZ(_destPos + new Vector3(ball.playerRadius, 0, -1));
			}
			else
			{
				Set_DestXZ(_destPos + new Vector3(-ball.playerRadius, 0, -1));
			}
		}
		else
		{
			Set_DestXZ(_destPos);
		}
	}

	/// <summary>
	/// Picks the SS-mode idle whenever an SS act is active, and clears any pending lock by setting
	/// actFSMTime to now.
	/// </summary>
	public void SetIdle()
	{
		if (ssActFSM == SS_ACT_FSM.NONE)
			SetAct(ACT_FSM.IDLE);
		else
			SetAct(ACT_FSM.SS_MODE_IDLE);
		
		actFSMTime = MTime.time;
	}

	public void Defense_ChaseBall()
	{
		SetAct(ACT_FSM.CHASE_BALL);
		actFSMTime = MTime.time;
	}
	
	public void Defense_FailCutPass()
	{
		SetAct(ACT_FSM.FAIL_CUT_PASS);
		// A random 0.1 to 0.3 s lockout before the player is reconsidered.
		actFSMTime = MTime.time + UnityEngine.Random.Range(0.1f, 0.3f);
	}

	public bool PlayerWithBall()
	{
		return bOwnBall;
	}

	/// <summary>
	/// Sends a non-goalkeeper toward a gold box position and returns true when one is found.
	/// Local-team players need the static OilPlayer.oilPlayerGoldBox flag and take the nearest box
	/// reported by any OilPlayer in the enemy array. Other players ask the MaskOil on player[0].
	/// Attackers dribble there with the ball or move there without it. Defenders use
	/// SetDefenseMovePos instead.
	/// </summary>
	public bool CheckMoveAttackTeamOilGoldBox()
	{
		if(bAttacking)
		{
			if(bMyTeam == true && OilPlayer.oilPlayerGoldBox == true && myPositionType != PositionType.GOALKEEPER)
			{
				float destDist = float.MaxValue;
				Vector3 myDest = Vector3.zero;
				for(int i = 0; i < 11; i++)
				{
					OilPlayer oilPlayer = enemy[i].GetSpecialPlayer<OilPlayer>();
					if( oilPlayer != null)
					{
						float dist = 0f;
						Vector3 oilDest = Vector3.zero;
						if(oilPlayer.GetGoldBoxPos(transform.localPosition, ref oilDest, ref dist) == true)
						{
							if(dist < destDist)
							{
								destDist = dist;
								myDest = oilDest;
							}
						}
					}
				}
				
				// destDist stays at float.MaxValue only if no OilPlayer reported a box.
				if(destDist < float.MaxValue)
				{
					// The sound plays only when goToOilGoldBoxPrevState is false;
					// goToOilGoldBoxNowState is set for this update either way.
					if(goToOilGoldBoxPrevState == false)
						SoundManager.Instance.PlaySound(1184, 0, 1f, true, transform.localPosition.x);
				
					goToOilGoldBoxNowState = true;
					ShowOilGoldBoxEffect(true);

					// y is zeroed so the destination lies on the ground plane like other XZ
					// targets.
					myDest.y = 0;
					if(bOwnBall == true)
					{
						Set_DestXZ(myDest);
						SetAct(Player.ACT_FSM.DRIBBLE);
					}
					else
					{
						Set_DestXZ(myDest);
						SetAct(Player.ACT_FSM.MOVE);
					}
				
					return true;
				}
			}
			else if(bMyTeam == false && myPositionType != PositionType.GOALKEEPER)
			{
				MaskOil maskOil = player[0].GetSpecialMask<MaskOil>();
				if(maskOil != null)
				{
					float destDist = 0f;
					Vector3 oilDest = Vector3.zero;
					if(maskOil.GetGoldBoxPos(transform.localPosition, ref oilDest, ref destDist, ball) == true)
					{
						if(goToOilGoldBoxPrevState == false)
							SoundManager.Instance.PlaySound(1184, 0, 1f, true, transform.localPosition.x);
						
						goToOilGoldBoxNowState = true;
						ShowOilGoldBoxEffect(true);

						oilDest.y = 0;
						if(bOwnBall == true)
						{
							Set_DestXZ(oilDest);
							SetAct(Player.ACT_FSM.DRIBBLE);
						}
						else
						{
							Set_DestXZ(oilDest);
							SetAct(Player.ACT_FSM.MOVE);
						}
						
						return true;
					}
				}
			}
		}
		else
		{
			if(bMyTeam == true && OilPlayer.oilPlayerGoldBox == true && myPositionType != PositionType.GOALKEEPER)
			{
				float destDist = float.MaxValue;
				Vector3 myDest = Vector3.zero;
				for(int i = 0; i < 11; i++)
				{
					OilPlayer oilPlayer = enemy[i].GetSpecialPlayer<OilPlayer>();
					if( oilPlayer != null)
					{
						float dist = 0f;
						Vector3 oilDest = Vector3.zero;
						if(oilPlayer.GetGoldBoxPos(transform.localPosition, ref oilDest, ref dist) == true)
						{
							if(dist < destDist)
							{
								destDist = dist;
								myDest = oilDest;
							}
						}
					}
				}
				
				if(destDist < float.MaxValue)
				{
					if(goToOilGoldBoxPrevState == false)
						SoundManager.Instance.PlaySound(1184, 0, 1f, true, transform.localPosition.x);
				
					goToOilGoldBoxNowState = true;
					ShowOilGoldBoxEffect(true);
					
					myDest.y = 0;
					SetDefenseMovePos(myDest);
				
					return true;
				}
			}
			else if(bMyTeam == false && myPositionType != PositionType.GOALKEEPER)
			{
				MaskOil maskOil = player[0].GetSpecialMask<MaskOil>();
				if(maskOil != null)
				{
					float destDist = 0f;
					Vector3 oilDest = Vector3.zero;
					if(maskOil.GetGoldBoxPos(transform.localPosition, ref oilDest, ref destDist, ball) == true)
					{
						if(goToOilGoldBoxPrevState == false)
							SoundManager.Instance.PlaySound(1184, 0, 1f, true, transform.localPosition.x);
						
						goToOilGoldBoxNowState = true;
						ShowOilGoldBoxEffect(true);

						oilDest.y = 0;
						SetDefenseMovePos(oilDest);
						
						return true;
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Chase timers are cleared on every attacking update, even while the act lock below is still
	/// running. After the lock, a player that cannot move idles. Angry Franken or Mummy outfielders
	/// hand control to their own AI, a gold box target wins next, and only then does WhatCanIdo
	/// run.
	/// </summary>
	public virtual void UpdateAttackAI()
	{
		if (bAttacking == false)
			return;
		
		chaseBallOwnerRemainTime = -1;
		chaseBallOwnerRemainTimeClearTime = -1;
		
		if (actFSMTime > MTime.time)
			return;
		
		if (CanMove() == false)
		{
			SetIdle();
			return;
		}

		FrankenPlayer frankenPlayer = this.GetSpecialPlayer<FrankenPlayer>();
		if (frankenPlayer != null && frankenPlayer.IsAngryFranken() && myPositionType != PositionType.GOALKEEPER)
		{
			frankenPlayer.UpdateAttackAI();
			return;
		}
		
		MummyPlayer mummyPlayer = this.GetSpecialPlayer<MummyPlayer>();
		if (mummyPlayer != null && mummyPlayer.IsAngryMummy() && myPositionType != PositionType.GOALKEEPER)
		{
			mummyPlayer.UpdateAttackAI();
			return;
		}

        if (CheckMoveAttackTeamOilGoldBox())
        {
            return;
        }

		WhatCanIdo();
	}
	
	/// <summary>
	/// Rugby and Sparta players get first chance and end the update if they act. Continuing acts,
	/// celebrations, breaks, SS mode and set-piece takers are left alone. A ball owner then picks
	/// an action, off-ball players that are neither receiving nor waiting for a diving header
	/// reposition, and a receiver may prepare a moving shoot.
	/// </summary>
	public virtual void WhatCanIdo()
	{
		RugbyPlayer rugbyPlayer = this.GetSpecialPlayer<RugbyPlayer>();
		if (rugbyPlayer != null)
		{
			if (rugbyPlayer.WhatCanIdo())
			{
				return;
			}
		}

		SpartaPlayer spartaPlayer = this.GetSpecialPlayer<SpartaPlayer>();
		if (spartaPlayer != null)
		{
			if (spartaPlayer.WhatCanIdo())
			{
				return;
			}
		}

		
		bool bKickInGoalLine = false;
		// Flags a player within 1 unit of the end line it attacks toward: x <= -halfSize + 1 when
		// attacking left.
		if (bAttackDirectionIsLeft)
		{
			if (gameObject.transform.localPosition.x <= -ball.fieldHalfSizeX.v + 1f)
				bKickInGoalLine = true;
		}
		else
		{
			if (gameObject.transform.localPosition.x >= ball.fieldHalfSizeX.v - 1f)
				bKickInGoalLine = true;
		}

		bool bNeedReCalcDribbleDir = CheckNeedReCalcDribbleDir();
		
		// A dribble continues untouched unless its direction needs recalculating or the player has
		// reached the goal line.
		if (actFSM == ACT_FSM.MOVE 
		    || (actFSM == ACT_FSM.DRIBBLE && !bNeedReCalcDribbleDir && bKickInGoalLine == false)
		    || actFSM == ACT_FSM.CELEBRATION_TIME || actFSM == ACT_FSM.HALF_TIME || actFSM == ACT_FSM.GAMEOVER 
		    || ssActFSM != SS_ACT_FSM.NONE)
		{
			return;
		}
		
		if (bKickOffKicker || bFreeKicker || bCornerKicker || bThrower || bPenaltyKicker)
		{
			return;
		}

		if (bOwnBall == true)
		{
			// Owner decisions are throttled to once per 0.25 s. Example: last decision at 10.0 and
			// now 10.1 means only a needed dribble re-aim. At 10.3 the timestamp resets and a new
			// decision is made. The goal line skips the throttle.
			if (!bKickInGoalLine && ballOwnerPassShootCycleTime + 0.25f > MTime.time)
			{
                if(bNeedReCalcDribbleDir)
				    Attack_Dribble();
                return;
			}

			ballOwnerPassShootCycleTime = MTime.time;

			if (bMyTeam)
			{
				// In single-action touch or analog mode the local team's owner only dribbles, with
				// no pass or shoot AI.
				if(this.IsSingleActionTouchMode() == true || this.IsSingleActionAnalogMode() == true)
				{
					Attack_Dribble();
				}
				else
				{
					Attack_BallOwner_AI();
				}
			}
			else
			{
				Attack_BallOwner_AI();
			}
		}
		else if (actFSM != ACT_FSM.RECEIVER && actFSM != ACT_FSM.DIVING_HEADING_WAIT)
		{
			bool bCrossZone = false;
			
			if (myPositionType == PositionType.ATTACK)
				bCrossZone = IsInCrossZone(false);
			
			Attacker_MovementWithoutBall(bCrossZone);
		}
		else if (actFSM == ACT_FSM.RECEIVER)
		{
			if (ball.eState == Ball.BallState.PASSING || ball.eState == Ball.BallState.LOBBING_PASS)
			{
				FormulaValue formula = GameManager.Instance.fm;
				
				// movingShootCheckTackleDivingType 0 means unchecked. It becomes 1 at the check
				// point, so the roll happens once per moving pass, and 2 or 3 record the chosen
				// action.
				if (ball.movingPass && ball.movingShootCheckTackleDivingType == 0 && actionTime < 0)
				{
					float checkPointTime = 0.48f;
					
					// Fires once the pass is within 0.48 s of arriving, the same lead time given
					// to SetActionInfo.
					if (ball.passStartTime + ball.passingTime - checkPointTime < MTime.time)
					{
						ball.movingShootCheckTackleDivingType = 1;
						
						if (UnityEngine.Random.Range(0f, 100f) < formula._105512.v)
						{
							float goalDist;
							
							if (bAttackDirectionIsLeft)
								goalDist = (ball.goalPost[0] - moveDestXZ).sqrMagnitude;
							else
								goalDist = (ball.goalPost[1] - moveDestXZ).sqrMagnitude;

							float formulaDist = formula._105511.v * Ball.oneMeter.v;

							// formula._105511 is in metres and compared squared against the
							// squared distance from moveDestXZ to the attacked goal post.
							if (goalDist < formulaDist*formulaDist)
							{
								if (Attack_BallOwner_AI(0, false, true))
								{
									// A ground pass always leads to the tackle variant. A lobbing
									// pass takes it with formula._105515 percent chance and
									// otherwise takes the diving variant.
									if (ball.eState == Ball.BallState.PASSING || UnityEngine.Random.Range(0f, 100f) < formula._105515.v)
									{
										ball.movingShootCheckTackleDivingType = 2;
										
										SetActionInfo(
											checkPointTime, 0, 0, true, Player.ACT_FSM.MOVING_SHOOT_TACKLE, Vector3.zero, moveDestXZ, false);
									}
									else
									{
										ball.movingShootCheckTackleDivingType = 3;
										
										SetActionInfo(
											checkPointTime, 0, 0, true, Player.ACT_FSM.MOVING_SHOOT_DIVING, Vector3.zero, moveDestXZ, false);
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
