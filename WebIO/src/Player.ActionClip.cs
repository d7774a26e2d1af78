/*
 * Chooses the animation clip name, horizontal flip and direction index for a player in one pass.
 * It works in three stages. First a priority chain picks flipX: a timed action (_actionTime >= 0)
 * faces a per-state target, and otherwise the situation decides (a pass contest, set piece,
 * receiving, owning the ball, or the ball's position). A goalkeeper's flip is then forced to the
 * attack direction. Next a ground-plane direction vector is built from the same kinds of cases and
 * turned into dir by GetDirrectionByDirVec. Finally clipName is chosen from the action state and
 * dir, or an idle or moving clip when no action is timed. When cloneData is true, the player-state
 * writes guarded here are skipped.
 */
using UnityEngine;

public partial class Player : MonoBehaviour
{
	/// <summary>
	/// clipName, flipX and dir are outputs, and flipX and dir are always overwritten. clipName is
	/// left as passed when no branch or dir case matches, and checkBallDepth is only ever set to
	/// true here, never cleared. The _act* parameters and _actionDestPos are passed by ref but only
	/// read. When cloneData is true, the code in this method does not write currentAvatarDirection,
	/// intForPotential or pressSoundIndex, does not touch checkBallDepth and plays no sound, so a
	/// caller can compute a clip without disturbing the live player.
	/// </summary>
	public void GetActionClipAndDirInfo(bool cloneData, bool bDirBallDestPos, ref bool checkBallDepth, ref string clipName, ref bool flipX, ref Player.ACT_FSM _actFSM, ref Player.ACT_FSM _actionState, ref float _actionTime, ref Vector3 _actionDestPos, ref int dir)
	{
		bool ballInShootOut = false;
		// Both shoot-out ball states count here. The flag splits SHOOT in two: during a shoot-out
		// the shooter faces lastDirection, and otherwise the shooter faces ball.destXZ.
		if (this.ball.eState == Ball.BallState.SHOOT_OUT || this.ball.eState == Ball.BallState.LOBBING_SHOOT_OUT)
		{
			ballInShootOut = true;
		}
		// This is the default facing. Any branch below that matches none of its cases, or whose x
		// comparison ends equal, leaves this value in place.
		flipX = this.IsFlipX(true);
		// A timed action picks the target to face from the action state. If no branch below
		// matches, the IsFlipX result stands.
		if (_actionTime >= 0f)
		{
			// Ball trapping keeps the IsFlipX(true) result unchanged.
			if (_actFSM == Player.ACT_FSM.BALL_TRAPPING)
			{
				flipX = flipX;
			}
			else if (_actionState == Player.ACT_FSM.TACKLE || _actionState == Player.ACT_FSM.ROLL || _actionState == Player.ACT_FSM.TRIPLE_ROLL || _actionState == Player.ACT_FSM.MOVING_SHOOT_TACKLE || _actionState == Player.ACT_FSM.MOVING_SHOOT_DIVING)
			{
				// This faces the action's destination. For example, a player at x = 2 tackling
				// toward x = 5 gets flipX false, and one at x = 7 gets true. An equal x keeps the
				// default.
				if (base.gameObject.transform.localPosition.x < _actionDestPos.x)
				{
					flipX = false;
				}
				else if (base.gameObject.transform.localPosition.x > _actionDestPos.x)
				{
					flipX = true;
				}
			}
			else if (_actionState == Player.ACT_FSM.TACKLEFALL || _actionState == Player.ACT_FSM.TACKLE_DODGE_JUMP || _actionState == Player.ACT_FSM.PRESS_FOUL || _actFSM == Player.ACT_FSM.THROW_IN_IDLE || _actFSM == Player.ACT_FSM.CELEBRATION_TIME || _actFSM == Player.ACT_FSM.PLAYER_EXPLOSION || _actFSM == Player.ACT_FSM.PLAYER_STRUGGLING || _actFSM == Player.ACT_FSM.WALL_PLAYER_JUMP || _actionState == Player.ACT_FSM.KICK_PLAYER || (_actionState == Player.ACT_FSM.SHOOT && ballInShootOut))
			{
				// These states face the stored lastDirection. Only its sign on x matters, and a
				// zero x keeps the default.
				if (this.lastDirection.x > 0f)
				{
					flipX = false;
				}
				else if (this.lastDirection.x < 0f)
				{
					flipX = true;
				}
			}
			else if (_actionState == Player.ACT_FSM.PASS || _actFSM == Player.ACT_FSM.THROW_IN_THROW || _actFSM == Player.ACT_FSM.WALL_PLAYER_1 || _actFSM == Player.ACT_FSM.WALL_PLAYER_2 || _actFSM == Player.ACT_FSM.WALL_PLAYER_3 || (_actionState == Player.ACT_FSM.SHOOT && !ballInShootOut))
			{
				// Passes, throw-ins, wall players and a non-shoot-out SHOOT face where the ball is
				// headed, taken from ball.destXZ.
				if (base.gameObject.transform.localPosition.x < this.ball.destXZ.x)
				{
					flipX = false;
				}
				else if (base.gameObject.transform.localPosition.x > this.ball.destXZ.x)
				{
					flipX = true;
				}
			}
			else if (_actionState == Player.ACT_FSM.HEADING || _actionState == Player.ACT_FSM.HEADING_SHOOT || _actionState == Player.ACT_FSM.DIVING_HEADING || _actionState == Player.ACT_FSM.DIVING_HEADING_SHOOT)
			{
				// Headers ignore position and face the attack direction: attacking left means
				// flipX true.
				if (this.bAttackDirectionIsLeft)
				{
					flipX = true;
				}
				else
				{
					flipX = false;
				}
			}
			else if (_actionState == Player.ACT_FSM.SKILL_PHANTOM_DRIBBLE || _actionState == Player.ACT_FSM.SKILL_PHANTOM_DRIBBLE_RUN || _actionState == Player.ACT_FSM.SKILL_STEP_OVER || _actionState == Player.ACT_FSM.SKILL_STEP_OVER_RUN || _actionState == Player.ACT_FSM.SKILL_SCISSORS_KICK || _actionState == Player.ACT_FSM.NO_HEAD_THROW_IN || _actionState == Player.ACT_FSM.HIT_STRAIGHT_BALL_FRONT || _actionState == Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK || _actionState == Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK_FALL || _actionState == Player.ACT_FSM.SKILL_TURNING_KICK || _actionState == Player.ACT_FSM.SKILL_VOLLEY_KICK || _actionState == Player.ACT_FSM.SKILL_CROSS_OVER_TRUN || _actionState == Player.ACT_FSM.PLAYER_TAIL || _actionState == Player.ACT_FSM.IDLE_DIR || _actionState == Player.ACT_FSM.FLY_PLAYER_CATCH)
			{
				// The skill and hit states follow vectorForPotential. A zero x falls to the else
				// branch and gives flipX false.
				if (this.vectorForPotential.x < 0f)
				{
					flipX = true;
				}
				else
				{
					flipX = false;
				}
			}
			else if (_actionState == Player.ACT_FSM.SKILL_OVER_HEAD_KICK)
			{
				// The overhead kick inverts the rule above: a positive vectorForPotential.x flips
				// the sprite, because the player faces away from the vector's direction.
				if (this.vectorForPotential.x > 0f)
				{
					flipX = true;
				}
				else
				{
					flipX = false;
				}
			}
		}
		else if (this.goToOilGoldBoxNowState)
		{
			// The player faces the way they moved since prevPosition. If x rose from 3 to 4, flipX
			// is false, and if x did not change, the default stays.
			if (base.gameObject.transform.localPosition.x > this.prevPosition.x)
			{
				flipX = false;
			}
			else if (base.gameObject.transform.localPosition.x < this.prevPosition.x)
			{
				flipX = true;
			}
		}
		else if (_actFSM == Player.ACT_FSM.TRY_CUT_LOBBINGPASS && !this.ball.bCrossPass && this.CheckNearEnemyReceiver())
		{
			if (this.ball.passStartPos.x > this.ball.destXZ.x)
			{
				flipX = false;
			}
			else
			{
				flipX = true;
			}
		}
		else if (_actFSM == Player.ACT_FSM.RECEIVER && this.ball.eState == Ball.BallState.LOBBING_PASS && !this.ball.bCrossPass && this.CheckNearEnemyTryCutLobbingpass())
		{
			if (this.ball.passStartPos.x > this.ball.destXZ.x)
			{
				flipX = false;
			}
			else
			{
				flipX = true;
			}
		}
		else if (bDirBallDestPos)
		{
			if (base.gameObject.transform.localPosition.x < this.ball.destXZ.x)
			{
				flipX = false;
			}
			else if (base.gameObject.transform.localPosition.x > this.ball.destXZ.x)
			{
				flipX = true;
			}
		}
		else if (_actFSM == Player.ACT_FSM.KICKOFF && this.bAttacking)
		{
			if (this.bAttackDirectionIsLeft)
			{
				flipX = true;
			}
			else
			{
				flipX = false;
			}
		}
		else if (_actFSM == Player.ACT_FSM.FREE_KICK || _actFSM == Player.ACT_FSM.PENALTY_KICK || _actFSM == Player.ACT_FSM.CORNER_KICK || _actFSM == Player.ACT_FSM.THROW_IN)
		{
			// During a set piece, the taker faces the attack direction. The other players face the
			// ball's current x.
			if (this.bFreeKicker || this.bPenaltyKicker || this.bCornerKicker || this.bThrower)
			{
				if (this.bAttackDirectionIsLeft)
				{
					flipX = true;
				}
				else
				{
					flipX = false;
				}
			}
			else if (base.gameObject.transform.localPosition.x < this.ball.transform.localPosition.x)
			{
				flipX = false;
			}
			else if (base.gameObject.transform.localPosition.x > this.ball.transform.localPosition.x)
			{
				flipX = true;
			}
		}
		else if (!this.bOwnBall && this.ball.receiver == this && !this.ball.bPassMiss && !this.ball.bThroughPass && (this.ball.eState == Ball.BallState.LOBBING_PASS || this.ball.eState == Ball.BallState.PASSING))
		{
			if (base.gameObject.transform.localPosition.x < this.ball.transform.localPosition.x)
			{
				flipX = false;
			}
			else if (base.gameObject.transform.localPosition.x > this.ball.transform.localPosition.x)
			{
				flipX = true;
			}
		}
		else if (!this.bOwnBall && this.ball.receiver == this && this.ball.eState == Ball.BallState.LOBBING_PASS)
		{
			if (base.gameObject.transform.localPosition.x < this.ball.transform.localPosition.x)
			{
				flipX = false;
			}
			else if (base.gameObject.transform.localPosition.x > this.ball.transform.localPosition.x)
			{
				flipX = true;
			}
		}
		else if (this.bOwnBall || this.bAttacking)
		{
			// A player with the ball, or any attacker, faces their own direction of motion since
			// prevPosition.
			if (base.gameObject.transform.localPosition.x > this.prevPosition.x)
			{
				flipX = false;
			}
			else if (base.gameObject.transform.localPosition.x < this.prevPosition.x)
			{
				flipX = true;
			}
		}
		else if (base.gameObject.transform.localPosition.x < this.ball.transform.localPosition.x)
		{
			flipX = false;
		}
		else if (base.gameObject.transform.localPosition.x > this.ball.transform.localPosition.x)
		{
			flipX = true;
		}
		// The goalkeeper override comes after the whole chain, so it replaces every facing chosen
		// above. Only the phantom-dribble rule further down can still change flipX later.
		if (this.myPositionType == Player.PositionType.GOALKEEPER)
		{
			flipX = this.bAttackDirectionIsLeft;
		}
		dir = -1;
		Vector3 directionVector = Vector3.zero;
		// This vector decides dir. It mirrors the flip chain but chooses its own targets per
		// state.
		if (_actionTime >= 0f)
		{
			// This relies on the declaration order of ACT_FSM. Every state valued above PRESS_FAIL
			// is handled here, so the else-if tests below only see states at or below PRESS_FAIL.
			if (_actionState > Player.ACT_FSM.PRESS_FAIL)
			{
				if (_actionState == Player.ACT_FSM.SKILL_RAINBOW || _actionState == Player.ACT_FSM.SKILL_RAINBOW_RUN)
				{
					// The rainbow skills aim at the action destination. The other listed skills
					// use vectorForPotential.
					directionVector = _actionDestPos - base.gameObject.transform.localPosition;
				}
				else if (_actionState == Player.ACT_FSM.SKILL_PHANTOM_DRIBBLE || _actionState == Player.ACT_FSM.SKILL_PHANTOM_DRIBBLE_RUN || _actionState == Player.ACT_FSM.SKILL_STEP_OVER || _actionState == Player.ACT_FSM.SKILL_STEP_OVER_RUN || _actionState == Player.ACT_FSM.SKILL_POWERPUNCHING || _actionState == Player.ACT_FSM.SKILL_OVER_HEAD_KICK || _actionState == Player.ACT_FSM.SKILL_SCISSORS_KICK || _actionState == Player.ACT_FSM.SKILL_TURNING_KICK || _actionState == Player.ACT_FSM.SKILL_VOLLEY_KICK || _actionState == Player.ACT_FSM.SKILL_CROSS_OVER_TRUN)
				{
					directionVector = this.vectorForPotential;
				}
				else
				{
					directionVector = this.lastDirection;
				}
			}
			else if (_actionState == Player.ACT_FSM.TACKLE || _actionState == Player.ACT_FSM.GOALKEEPER_FORWARDJUMP || _actionState == Player.ACT_FSM.ROLL || _actionState == Player.ACT_FSM.TRIPLE_ROLL || _actionState == Player.ACT_FSM.DIVING_HEADING || _actionState == Player.ACT_FSM.DIVING_HEADING_SHOOT || _actionState == Player.ACT_FSM.MOVING_SHOOT_TACKLE || _actionState == Player.ACT_FSM.MOVING_SHOOT_DIVING)
			{
				// Lunging actions point from the player to _actionDestPos. For example, a player
				// at (0,0,0) with a destination of (3,0,-3) gets the vector (3,0,-3).
				directionVector = _actionDestPos - base.gameObject.transform.localPosition;
			}
			else if (_actionState == Player.ACT_FSM.KICK_PLAYER)
			{
				directionVector = this.lastDirection;
			}
			else if (_actionState == Player.ACT_FSM.PASS || _actFSM == Player.ACT_FSM.THROW_IN_THROW || _actFSM == Player.ACT_FSM.WALL_PLAYER_1 || _actFSM == Player.ACT_FSM.WALL_PLAYER_2 || _actFSM == Player.ACT_FSM.WALL_PLAYER_3 || (_actionState == Player.ACT_FSM.SHOOT && !ballInShootOut))
			{
				// This uses the same target as the flip chain for passes and non-shoot-out shots:
				// the ball's destination relative to the player.
				directionVector = this.ball.destXZ - base.gameObject.transform.localPosition;
			}
			else if (_actionState == Player.ACT_FSM.HEADING || _actionState == Player.ACT_FSM.HEADING_SHOOT || _actionState == Player.ACT_FSM.DIVING_HEADING || _actionState == Player.ACT_FSM.DIVING_HEADING_SHOOT)
			{
				if (this.bAttackDirectionIsLeft)
				{
					directionVector = new Vector3(-1f, 0f, 0f);
				}
				else
				{
					directionVector = new Vector3(1f, 0f, 0f);
				}
			}
			else if (_actionState == Player.ACT_FSM.THROW_IN_IDLE)
			{
				// A player waiting for a throw-in faces toward z = 0, whichever sideline they are
				// on. At z = 3 the vector is (0,0,-1), and at z = -3 or exactly 0 it is (0,0,1).
				if (base.gameObject.transform.localPosition.z > 0f)
				{
					directionVector = new Vector3(0f, 0f, -1f);
				}
				else
				{
					directionVector = new Vector3(0f, 0f, 1f);
				}
			}
			else if (_actionState == Player.ACT_FSM.NO_HEAD_THROW_IN || _actionState == Player.ACT_FSM.HIT_STRAIGHT_BALL_FRONT || _actionState == Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK || _actionState == Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK_FALL || _actionState == Player.ACT_FSM.PLAYER_TAIL || _actionState == Player.ACT_FSM.IDLE_DIR || _actionState == Player.ACT_FSM.FLY_PLAYER_CATCH)
			{
				directionVector = this.vectorForPotential;
			}
			else
			{
				directionVector = this.lastDirection;
			}
		}
		else if (this.goToOilGoldBoxNowState)
		{
			// This is the movement since prevPosition. If the player has not moved, it is the zero
			// vector, which the guard at 322 keeps out of currentAvatarDirection.
			directionVector = base.gameObject.transform.localPosition - this.prevPosition;
		}
		else if (bDirBallDestPos)
		{
			directionVector = this.ball.destXZ - base.gameObject.transform.localPosition;
		}
		else if (_actFSM == Player.ACT_FSM.FREE_KICK || _actFSM == Player.ACT_FSM.PENALTY_KICK || _actFSM == Player.ACT_FSM.CORNER_KICK || _actFSM == Player.ACT_FSM.THROW_IN)
		{
			// Free and penalty kickers face along x toward the attack. Corner takers and throwers
			// face toward z = 0, unlike the flip chain, which turns them toward the attack.
			// Everyone else faces the ball.
			if (this.bFreeKicker || this.bPenaltyKicker)
			{
				if (this.bAttackDirectionIsLeft)
				{
					directionVector = new Vector3(-1f, 0f, 0f);
				}
				else
				{
					directionVector = new Vector3(1f, 0f, 0f);
				}
			}
			else if (this.bCornerKicker || this.bThrower)
			{
				if (base.gameObject.transform.localPosition.z > 0f)
				{
					directionVector = new Vector3(0f, 0f, -1f);
				}
				else
				{
					directionVector = new Vector3(0f, 0f, 1f);
				}
			}
			else
			{
				directionVector = this.ball.transform.localPosition - base.gameObject.transform.localPosition;
			}
		}
		else if (!this.bOwnBall && this.ball.receiver == this && !this.ball.bPassMiss && !this.ball.bThroughPass && (this.ball.eState == Ball.BallState.LOBBING_PASS || this.ball.eState == Ball.BallState.PASSING))
		{
			// A clean pass receiver points at the ball. The missed or through lobbed case has no
			// branch here and falls to the rules that follow.
			directionVector = this.ball.transform.localPosition - base.gameObject.transform.localPosition;
		}
		else if (this.bOwnBall || this.bAttacking)
		{
			directionVector = base.gameObject.transform.localPosition - this.prevPosition;
		}
		else
		{
			directionVector = this.ball.transform.localPosition - base.gameObject.transform.localPosition;
		}
		// The height is dropped so that only the ground-plane heading decides dir. A ball in the
		// air therefore gives the same dir as one rolling at the same x and z.
		directionVector.y = 0f;
		// This replaces the -1 set above. Every clip switch below handles only dir values 0
		// through 4, so any other value leaves clipName as it came in.
		dir = Player.GetDirrectionByDirVec(directionVector);
		// A zero vector carries no heading, so the previous currentAvatarDirection is kept rather
		// than being zeroed.
		if (!cloneData && directionVector != Vector3.zero)
		{
			this.currentAvatarDirection = directionVector;
		}
		// Clip selection uses the same split. A timed action picks a state-specific clip.
		// Otherwise, a player standing exactly on prevPosition gets an idle clip, and a moving
		// player gets a run or press clip.
		if (_actionTime >= 0f)
		{
			// This is the same ordering test used for the direction vector: states above
			// PRESS_FAIL are the skill family handled in this block.
			if (_actionState > Player.ACT_FSM.PRESS_FAIL)
			{
				if (_actionState == Player.ACT_FSM.SKILL_MARSEILLE)
				{
					switch (dir)
					{
					case 0:
						clipName = "SKILL_Marseille_Turn_00";
						break;
					case 1:
						clipName = "SKILL_Marseille_Turn_45";
						break;
					case 2:
						clipName = "SKILL_Marseille_Turn_90";
						break;
					case 3:
						clipName = "SKILL_Marseille_Turn_135";
						break;
					case 4:
						clipName = "SKILL_Marseille_Turn_180";
						break;
					}
				}
				else if (_actionState == Player.ACT_FSM.SKILL_RAINBOW)
				{
					switch (dir)
					{
					case 0:
						clipName = "SKILL_RainbowFlick_00";
						break;
					case 1:
						clipName = "SKILL_RainbowFlick_45";
						break;
					case 2:
						clipName = "SKILL_RainbowFlick_90";
						break;
					case 3:
						clipName = "SKILL_RainbowFlick_135";
						break;
					case 4:
						clipName = "SKILL_RainbowFlick_180";
						break;
					}
				}
				else if (_actionState == Player.ACT_FSM.SKILL_RAINBOW_RUN)
				{
					switch (dir)
					{
					case 0:
						clipName = "run_00";
						break;
					case 1:
						clipName = "run_45";
						break;
					case 2:
						clipName = "run_90";
						break;
					case 3:
						clipName = "run_135";
						break;
					case 4:
						clipName = "run_180";
						break;
					}
				}
				else if (_actionState == Player.ACT_FSM.SKILL_PHANTOM_DRIBBLE)
				{
					switch (dir)
					{
					case 0:
						clipName = "Press_00";
						break;
					case 1:
						clipName = "Press_45";
						break;
					case 2:
						clipName = "Press_90";
						break;
					case 3:
						clipName = "Press_135";
						break;
					case 4:
						clipName = "Press_180";
						break;
					}
					// The sign of intForPotential overrides the flip for this skill: negative
					// means flipX true. Zero keeps the facing chosen earlier, including the
					// goalkeeper override.
					if (this.intForPotential != 0)
					{
						flipX = (this.intForPotential < 0);
					}
				}
				else if (_actionState == Player.ACT_FSM.SKILL_PHANTOM_DRIBBLE_RUN)
				{
					switch (dir)
					{
					case 0:
						clipName = "SKILL_Phantom_dribble_00";
						break;
					case 1:
						clipName = "SKILL_Phantom_dribble_45";
						break;
					case 2:
						clipName = "SKILL_Phantom_dribble_90";
						break;
					case 3:
						clipName = "SKILL_Phantom_dribble_135";
						break;
					case 4:
						clipName = "SKILL_Phantom_dribble_180";
						break;
					}
					// The run phase clears intForPotential. A later SKILL_PHANTOM_DRIBBLE call
					// then keeps the facing chosen earlier instead of reapplying the old sign.
					if (!cloneData)
					{
						this.intForPotential = 0;
					}
				}
				else if (_actionState == Player.ACT_FSM.SKILL_STEP_OVER || _actionState == Player.ACT_FSM.SKILL_STEP_OVER_RUN)
				{
					switch (dir)
					{
					case 0:
						clipName = "SKILL_Trickster_00";
						break;
					case 1:
						clipName = "SKILL_Trickster_45";
						break;
					case 2:
						clipName = "SKILL_Trickster_90";
						break;
					case 3:
						clipName = "SKILL_Trickster_135";
						break;
					case 4:
						clipName = "SKILL_Trickster_180";
						break;
					}
				}
				else if (_actionState == Player.ACT_FSM.SKILL_CROSS_OVER_TRUN)
				{
					switch (dir)
					{
					case 0:
						clipName = "SKILL_CrossOverTurn_00";
						break;
					case 1:
						clipName = "SKILL_CrossOverTurn_45";
						break;
					case 2:
						clipName = "SKILL_CrossOverTurn_90";
						break;
					case 3:
						clipName = "SKILL_CrossOverTurn_135";
						break;
					case 4:
						clipName = "SKILL_CrossOverTurn_180";
						break;
					}
				}
				else if (_actionState == Player.ACT_FSM.SKILL_OVER_HEAD_KICK)
				{
					// These strike skills use a single side-on clip, so dir is ignored.
					clipName = "SKILL_Overheadkick_90";
				}
				else if (_actionState == Player.ACT_FSM.SKILL_SCISSORS_KICK)
				{
					clipName = "SKILL_Scissors_Kick_90";
				}
				else if (_actionState == Player.ACT_FSM.SKILL_VOLLEY_KICK)
				{
					clipName = "VolleyShoot02_90";
				}
				else if (_actionState == Player.ACT_FSM.SKILL_TURNING_KICK)
				{
					clipName = "SKILL_TurnigShoot_90";
				}
				else if (_actionState == Player.ACT_FSM.SKILL_POWERPUNCHING)
				{
					clipName = "GK_SHORYUKEN_90";
				}
			}
			else if (_actionState == Player.ACT_FSM.TACKLE)
			{
				// A MummyPlayer special whose tackle skill check passes swaps the tackle for a
				// catch clip in every direction.
				MummyPlayer specialPlayer = this.GetSpecialPlayer<MummyPlayer>();
				if (specialPlayer != null && specialPlayer.CheckTackleSkill())
				{
					clipName = "GK_FRONTCATCH_90";
				}
				else
				{
					switch (dir)
					{
					case 0:
						clipName = "Tackle_00";
						break;
					case 1:
						clipName = "Tackle_45";
						break;
					case 2:
						clipName = "Tackle_90";
						break;
					case 3:
						clipName = "Tackle_135";
						break;
					case 4:
						clipName = "Tackle_180";
						break;
					}
				}
			}
			else if (_actionState == Player.ACT_FSM.MOVING_SHOOT_TACKLE)
			{
				// A moving-shoot tackle reuses the ordinary tackle clips.
				switch (dir)
				{
				case 0:
					clipName = "Tackle_00";
					break;
				case 1:
					clipName = "Tackle_45";
					break;
				case 2:
					clipName = "Tackle_90";
					break;
				case 3:
					clipName = "Tackle_135";
					break;
				case 4:
					clipName = "Tackle_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.MOVING_SHOOT_DIVING)
			{
				// The diving clips come in only three variants. dir 0 and 1 share the 45 clip, dir
				// 2 uses the 90 clip, and dir 3 and 4 share the 135 clip.
				switch (dir)
				{
				case 0:
					clipName = "Diving_HeadingB_45";
					break;
				case 1:
					clipName = "Diving_HeadingB_45";
					break;
				case 2:
					clipName = "Diving_HeadingB_90";
					break;
				case 3:
					clipName = "Diving_Heading_135";
					break;
				case 4:
					clipName = "Diving_Heading_135";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.IDLE_DIR)
			{
				switch (dir)
				{
				case 0:
					clipName = "Idle_00";
					break;
				case 1:
					clipName = "Idle_45";
					break;
				case 2:
					clipName = "Idle_90";
					break;
				case 3:
					clipName = "Idle_135";
					break;
				case 4:
					clipName = "Idle_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.FLY_PLAYER_CATCH)
			{
				// The catch states, punches and forward jump below each use one fixed clip
				// regardless of dir.
				clipName = "GK_FRONTCATCH_90";
			}
			else if (_actionState == Player.ACT_FSM.TACKLEFALL)
			{
				switch (dir)
				{
				case 0:
					clipName = "Tackle_Fall_00";
					break;
				case 1:
					clipName = "Tackle_Fall_45";
					break;
				case 2:
					clipName = "Tackle_Fall_90";
					break;
				case 3:
					clipName = "Tackle_Fall_135";
					break;
				case 4:
					clipName = "Tackle_Fall_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.KICK_PLAYER)
			{
				switch (dir)
				{
				case 0:
					clipName = "Kick_00";
					break;
				case 1:
					clipName = "Kick_45";
					break;
				case 2:
					clipName = "Kick_90";
					break;
				case 3:
					clipName = "Kick_135";
					break;
				case 4:
					clipName = "Kick_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.PLAYER_TAIL)
			{
				switch (dir)
				{
				case 0:
					clipName = "Special_Parao_00";
					break;
				case 1:
					clipName = "Special_Parao_45";
					break;
				case 2:
					clipName = "Special_Parao_90";
					break;
				case 3:
					clipName = "Special_Parao_135";
					break;
				case 4:
					clipName = "Special_Parao_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.TACKLE_DODGE_JUMP)
			{
				switch (dir)
				{
				case 0:
					clipName = "Tackle_Dogge_Jump_00";
					break;
				case 1:
					clipName = "Tackle_Dogge_Jump_45";
					break;
				case 2:
					clipName = "Tackle_Dogge_Jump_90";
					break;
				case 3:
					clipName = "Tackle_Dogge_Jump_135";
					break;
				case 4:
					clipName = "Tackle_Dogge_Jump_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.CATCHBALL)
			{
				clipName = "GK_Catch_90";
			}
			else if (_actionState == Player.ACT_FSM.CATCHBALL_UP)
			{
				clipName = "GK_Reaction_00";
				// Only the upward catch and upward punch request a ball depth check, and only for
				// live data.
				if (!cloneData)
				{
					checkBallDepth = true;
				}
			}
			else if (_actionState == Player.ACT_FSM.CATCHBALL_DOWN)
			{
				clipName = "GK_Reaction_180";
			}
			else if (_actionState == Player.ACT_FSM.PUNCHING_UP)
			{
				clipName = "GK_PunchingDive_00";
				if (!cloneData)
				{
					checkBallDepth = true;
				}
			}
			else if (_actionState == Player.ACT_FSM.PUNCHING_DOWN)
			{
				clipName = "GK_PunchingDive_180";
			}
			else if (_actionState == Player.ACT_FSM.PUNCHING)
			{
				clipName = "GK_PROTECT2_90";
			}
			else if (_actionState == Player.ACT_FSM.GOALKEEPER_FORWARDJUMP)
			{
				clipName = "GK_FRONTCATCH_90";
			}
			else if (_actionState == Player.ACT_FSM.PRESS || _actionState == Player.ACT_FSM.PRESS_FAIL)
			{
				switch (dir)
				{
				case 0:
					clipName = "Press_00";
					break;
				case 1:
					clipName = "Press_45";
					break;
				case 2:
					clipName = "Press_90";
					break;
				case 3:
					clipName = "Press_135";
					break;
				case 4:
					clipName = "Press_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.PRESS_FOUL)
			{
				clipName = "GK_PROTECT2_90";
			}
			else if (_actionState == Player.ACT_FSM.SHOOT)
			{
				// This uses exact equality. A showValidShootMotionTime of exactly 0 gives the
				// plain kick clips, and any other value, including a negative one, gives the
				// power-kick set.
				if (this.showValidShootMotionTime == 0f)
				{
					switch (dir)
					{
					case 0:
						clipName = "Kick_00";
						break;
					case 1:
						clipName = "Kick_45";
						break;
					case 2:
						clipName = "Kick_90";
						break;
					case 3:
						clipName = "Kick_135";
						break;
					case 4:
						clipName = "Kick_180";
						break;
					}
				}
				else
				{
					switch (dir)
					{
					case 0:
						clipName = "POWERKICK_00-2";
						break;
					case 1:
						clipName = "POWERKICK_45-2";
						break;
					case 2:
						clipName = "POWERKICK_90-2";
						break;
					case 3:
						clipName = "POWERKICK_135-2";
						break;
					case 4:
						clipName = "POWERKICK_180-2";
						break;
					}
				}
			}
			else if (_actionState == Player.ACT_FSM.PASS)
			{
				switch (dir)
				{
				case 0:
					clipName = "Kick_00";
					break;
				case 1:
					clipName = "Kick_45";
					break;
				case 2:
					clipName = "Kick_90";
					break;
				case 3:
					clipName = "Kick_135";
					break;
				case 4:
					clipName = "Kick_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.HEADING)
			{
				// Both standing headers use one fixed clip each. The diving headers below use the
				// three-variant mapping described above.
				clipName = "Jump Race Fail_90";
			}
			else if (_actionState == Player.ACT_FSM.HEADING_SHOOT)
			{
				clipName = "Jump in place_Heading_90_";
			}
			else if (_actionState == Player.ACT_FSM.DIVING_HEADING)
			{
				switch (dir)
				{
				case 0:
					clipName = "Diving_HeadingB_45";
					break;
				case 1:
					clipName = "Diving_HeadingB_45";
					break;
				case 2:
					clipName = "Diving_HeadingB_90";
					break;
				case 3:
					clipName = "Diving_Heading_135";
					break;
				case 4:
					clipName = "Diving_Heading_135";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.DIVING_HEADING_SHOOT)
			{
				switch (dir)
				{
				case 0:
					clipName = "Diving_HeadingB_45";
					break;
				case 1:
					clipName = "Diving_HeadingB_45";
					break;
				case 2:
					clipName = "Diving_HeadingB_90";
					break;
				case 3:
					clipName = "Diving_Heading_135";
					break;
				case 4:
					clipName = "Diving_Heading_135";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.PLAYER_EXPLOSION)
			{
				// The explosion, struggle and trapping states are direction-independent single
				// clips.
				clipName = "Bomb_45";
			}
			else if (_actionState == Player.ACT_FSM.PLAYER_STRUGGLING)
			{
				clipName = "STRUGGLE_90";
			}
			else if (_actionState == Player.ACT_FSM.BALL_TRAPPING)
			{
				clipName = "Compet_Trapping_90";
			}
			else if (_actionState == Player.ACT_FSM.CELEBRATION_TIME)
			{
				// At game over, the outcome decides the clip. For a golden-goal game that ends
				// level, my team gets OTL_B_90 and the other side celebrates. Otherwise the side
				// with fewer goals gets OTL_B_90. For example, with myTeamScore 2 and
				// enemyTeamScore 1, an enemy player gets OTL_B_90 and a player of my team
				// celebrates. In a level game that is not golden-goal, neither side gets OTL_B_90.
				if (GameManager.Instance.m_MiniMapPlay.playState == MiniMapPlay.InPlay.GAMEOVER)
				{
					if (GameManager.Instance.goldenGoalGame && GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v)
					{
						if (this.bMyTeam)
						{
							clipName = "OTL_B_90";
						}
						else
						{
							switch (dir)
							{
							case 0:
								clipName = "Ceremony01_00";
								break;
							case 1:
								clipName = "Ceramony01_45";
								break;
							case 2:
								clipName = "Ceramony01_90";
								break;
							case 3:
								clipName = "Ceremony01_135";
								break;
							case 4:
								clipName = "Ceremony01_180";
								break;
							}
						}
					}
					else if ((this.bMyTeam && GameManager.Instance.myTeamScore.v < GameManager.Instance.enemyTeamScore.v) || (!this.bMyTeam && GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v))
					{
						clipName = "OTL_B_90";
					}
					else
					{
						switch (dir)
						{
						case 0:
							clipName = "Ceremony01_00";
							break;
						case 1:
							clipName = "Ceramony01_45";
							break;
						case 2:
							clipName = "Ceramony01_90";
							break;
						case 3:
							clipName = "Ceremony01_135";
							break;
						case 4:
							clipName = "Ceremony01_180";
							break;
						}
					}
				}
				else if (GameManager.Instance.lastGoalInTeamIsMyTeam != this.bMyTeam)
				{
					clipName = "OTL_B_90";
				}
				else
				{
					switch (dir)
					{
					case 0:
						clipName = "Ceremony01_00";
						break;
					case 1:
						clipName = "Ceramony01_45";
						break;
					case 2:
						clipName = "Ceramony01_90";
						break;
					case 3:
						clipName = "Ceremony01_135";
						break;
					case 4:
						clipName = "Ceremony01_180";
						break;
					}
				}
			}
			else if (_actionState == Player.ACT_FSM.THROW_IN_IDLE)
			{
				// A throw-in taker waiting to throw picks a clip by dir, using the toward-centre
				// vector built earlier.
				switch (dir)
				{
				case 0:
					clipName = "Throwin_Idle_00";
					break;
				case 1:
					clipName = "Throwin_Idle_45";
					break;
				case 2:
					clipName = "Throwin_Idle_00";
					break;
				case 3:
					clipName = "Throwin_Idle_135";
					break;
				case 4:
					clipName = "Throwin_Idle_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.ROLL)
			{
				switch (dir)
				{
				case 0:
					clipName = "Compet_Fail_Front_00";
					break;
				case 1:
					clipName = "Compet_Fail_Front_45";
					break;
				case 2:
					clipName = "Compet_Fail_Front_90";
					break;
				case 3:
					clipName = "Compet_Fail_Front_135";
					break;
				case 4:
					clipName = "Compet_Fail_Front_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.TRIPLE_ROLL)
			{
				// Both roll states pick direction clips from the vector toward _actionDestPos.
				switch (dir)
				{
				case 0:
					clipName = "Rolling_Front_00";
					break;
				case 1:
					clipName = "Rolling_Front_45";
					break;
				case 2:
					clipName = "Rolling_Front_90";
					break;
				case 3:
					clipName = "Rolling_Front_135";
					break;
				case 4:
					clipName = "Rolling_Front_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.NO_HEAD_THROW_IN)
			{
				switch (dir)
				{
				case 0:
					clipName = "Throwin_00";
					break;
				case 1:
					clipName = "Throwin_45";
					break;
				case 2:
					clipName = "Throwin_90";
					break;
				case 3:
					clipName = "Throwin_135";
					break;
				case 4:
					clipName = "Throwin_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.THROW_IN_THROW)
			{
				switch (dir)
				{
				case 0:
					clipName = "Throwin_00";
					break;
				case 1:
					clipName = "Throwin_45";
					break;
				case 2:
					clipName = "Throwin_90";
					break;
				case 3:
					clipName = "Throwin_135";
					break;
				case 4:
					clipName = "Throwin_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.HIT_STRAIGHT_BALL_FRONT)
			{
				// Being hit front or back uses vectorForPotential as the direction, so the clip
				// follows that vector rather than the player's own motion.
				switch (dir)
				{
				case 0:
					clipName = "Hitting_Front_00";
					break;
				case 1:
					clipName = "Hitting_Front_45";
					break;
				case 2:
					clipName = "Hitting_Front_90";
					break;
				case 3:
					clipName = "Hitting_Front_135";
					break;
				case 4:
					clipName = "Hitting_Front_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK)
			{
				switch (dir)
				{
				case 0:
					clipName = "Hitting_Back_00";
					break;
				case 1:
					clipName = "Hitting_Back_45";
					break;
				case 2:
					clipName = "Hitting_Back_90";
					break;
				case 3:
					clipName = "Hitting_Back_135";
					break;
				case 4:
					clipName = "Hitting_Back_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK_FALL)
			{
				switch (dir)
				{
				case 0:
					clipName = "Tackle_Fall_00";
					break;
				case 1:
					clipName = "Tackle_Fall_45";
					break;
				case 2:
					clipName = "Tackle_Fall_90";
					break;
				case 3:
					clipName = "Tackle_Fall_135";
					break;
				case 4:
					clipName = "Tackle_Fall_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.WALL_PLAYER_1)
			{
				// Each of the three wall-player states has its own idle set. Their facing comes
				// from ball.destXZ, while the jump state uses lastDirection.
				switch (dir)
				{
				case 0:
					clipName = "Freekick_Idle_A_00";
					break;
				case 1:
					clipName = "Freekick_Idle_A_45";
					break;
				case 2:
					clipName = "Freekick_Idle_A_90";
					break;
				case 3:
					clipName = "Freekick_Idle_A_135";
					break;
				case 4:
					clipName = "Freekick_Idle_A_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.WALL_PLAYER_2)
			{
				switch (dir)
				{
				case 0:
					clipName = "Freekick_Idle_B_00";
					break;
				case 1:
					clipName = "Freekick_Idle_B_45";
					break;
				case 2:
					clipName = "Freekick_Idle_B_90";
					break;
				case 3:
					clipName = "Freekick_Idle_B_135";
					break;
				case 4:
					clipName = "Freekick_Idle_B_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.WALL_PLAYER_3)
			{
				switch (dir)
				{
				case 0:
					clipName = "Freekick_Idle_C_00";
					break;
				case 1:
					clipName = "Freekick_Idle_C_45";
					break;
				case 2:
					clipName = "Freekick_Idle_C_90";
					break;
				case 3:
					clipName = "Freekick_Idle_C_135";
					break;
				case 4:
					clipName = "Freekick_Idle_C_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.WALL_PLAYER_JUMP)
			{
				switch (dir)
				{
				case 0:
					clipName = "Freekick_JUMP_C_00";
					break;
				case 1:
					clipName = "Freekick_JUMP_C_45";
					break;
				case 2:
					clipName = "Freekick_JUMP_C_90";
					break;
				case 3:
					clipName = "Freekick_JUMP_C_135";
					break;
				case 4:
					clipName = "Freekick_JUMP_C_180";
					break;
				}
			}
			else if (_actionState == Player.ACT_FSM.IDLE)
			{
				switch (dir)
				{
				case 0:
					clipName = "Idle_00";
					break;
				case 1:
					clipName = "Idle_45";
					break;
				case 2:
					clipName = "Idle_90";
					break;
				case 3:
					clipName = "Idle_135";
					break;
				case 4:
					clipName = "Idle_180";
					break;
				}
			}
		}
		else if (this.prevPosition == base.gameObject.transform.localPosition)
		{
			if (this.myPositionType == Player.PositionType.GOALKEEPER)
			{
				// A stationary goalkeeper always uses one fixed idle clip, which matches the flip
				// forced by the goalkeeper override.
				clipName = "GK_Idle_90";
			}
			else if (_actFSM == Player.ACT_FSM.TRY_CUT_LOBBINGPASS && !this.ball.bCrossPass && this.CheckNearEnemyReceiver())
			{
				// These are the same lobbing-pass contest tests used in the flip chain, so the
				// race clip plays with the facing chosen there.
				clipName = "Compet_Race_Front_90";
			}
			else if (_actFSM == Player.ACT_FSM.RECEIVER && this.ball.eState == Ball.BallState.LOBBING_PASS && !this.ball.bCrossPass && this.CheckNearEnemyTryCutLobbingpass())
			{
				clipName = "Compet_Race_Front_90";
			}
			else
			{
				switch (dir)
				{
				case 0:
					clipName = "Idle_00";
					break;
				case 1:
					clipName = "Idle_45";
					break;
				case 2:
					clipName = "Idle_90";
					break;
				case 3:
					clipName = "Idle_135";
					break;
				case 4:
					clipName = "Idle_180";
					break;
				}
			}
		}
		else
		{
			// The special-player lookups are made once and then used by the captain-protection
			// branches below.
			RugbyPlayer specialPlayer2 = this.GetSpecialPlayer<RugbyPlayer>();
			SpartaPlayer specialPlayer3 = this.GetSpecialPlayer<SpartaPlayer>();
			if (this.bPressReady)
			{
				switch (dir)
				{
				case 0:
					clipName = "Press_00";
					break;
				case 1:
					clipName = "Press_45";
					break;
				case 2:
					clipName = "Press_90";
					break;
				case 3:
					clipName = "Press_135";
					break;
				case 4:
					clipName = "Press_180";
					break;
				}
				// The press sound starts only when no sound id is stored (pressSoundIndex <= 0).
				// The new sound's unique id is then saved, which stops it restarting on every call
				// while the player keeps pressing.
				if (!cloneData && this.pressSoundIndex <= 0)
				{
					SoundManager.Instance.PlaySound(1103, 0f, 1f, false, 0f, null);
					this.pressSoundIndex = SoundManager.Instance.lastPlayEffectSoundUniqId;
				}
			}
			else if (this.bAttacking && specialPlayer2 != null && specialPlayer2.protectCaptain)
			{
				switch (dir)
				{
				case 0:
					clipName = "Press_00";
					break;
				case 1:
					clipName = "Press_45";
					break;
				case 2:
					clipName = "Press_90";
					break;
				case 3:
					clipName = "Press_135";
					break;
				case 4:
					clipName = "Press_180";
					break;
				}
			}
			else if (this.bAttacking && specialPlayer3 != null && specialPlayer3.protectCaptain)
			{
				// A SpartaPlayer that is protecting the captain uses press clips while chasing a
				// defender. Otherwise it uses one fixed walking clip regardless of dir.
				if (specialPlayer3.chaseDefender)
				{
					switch (dir)
					{
					case 0:
						clipName = "Press_00";
						break;
					case 1:
						clipName = "Press_45";
						break;
					case 2:
						clipName = "Press_90";
						break;
					case 3:
						clipName = "Press_135";
						break;
					case 4:
						clipName = "Press_180";
						break;
					}
				}
				else
				{
					clipName = "Sparta_Walking_90";
				}
			}
			else
			{
				// An ordinary moving player gets the run clip for the heading turned into dir.
				switch (dir)
				{
				case 0:
					clipName = "run_00";
					break;
				case 1:
					clipName = "run_45";
					break;
				case 2:
					clipName = "run_90";
					break;
				case 3:
					clipName = "run_135";
					break;
				case 4:
					clipName = "run_180";
					break;
				}
			}
		}
	}
}
