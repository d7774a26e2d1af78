/*
 * Resolves defensive play for a player: randomized outcome checks for tackles, presses, pass cuts,
 * fouls and referee calls, and what happens after a successful press or a foul. DrawPress knocks
 * the ball away from its owner through LooseBall, which also interrupts the owner. Interrupted
 * sets actFSMTime, and SetDefenseMovePos ignores new move orders until that time has passed.
 * Defense_MoveToBasePos and the goalkeeper helpers compute target positions from the ball's
 * position, the formation and the tuning values in GameManager.Instance.fm. Man-marking state is
 * kept in myManMarkPlayer.
 */
using UnityEngine;
using MiniJSON;
using System.Linq;

using System;

public partial class Player : MonoBehaviour
{
#region used by AI
	
	/// <summary>
	/// Resolves a successful press by this player on the ball owner: the ball is knocked loose in a
	/// random direction, both players are sent into a roll, and sounds and effects are played.
	/// ball.owner must be set on entry, because its lastDirection is read before any null check.
	/// </summary>
	void DrawPress()
	{
		Player owner = ball.owner;
		
		Vector3 pressNormal = lastDirection.normalized;
		Vector3 ownerNormal = owner.lastDirection.normalized;
		
		Vector3 resultNormal = Vector3.right;
		
		// Headings in degrees measured from +x toward +z, in the range -180 to 180.
		float angle1 = Mathf.Atan2(pressNormal.z, pressNormal.x) * 180 / Mathf.PI;
		float angle2 = Mathf.Atan2(ownerNormal.z, ownerNormal.x) * 180 / Mathf.PI;
		
		// Picks one of two ways to build the random angle window, by comparing the dot product of
		// the two headings with Mathf.Cos(90.0f).
		if (Vector3.Dot(pressNormal, ownerNormal) > Mathf.Cos(90.0f))
		{
			float minAngle = 0.0f;
			float maxAngle = 0.0f;
			
			// Example: angle1 30 and angle2 0 differ by less than 90, so the window is 75 to 315.
			// That keeps the ball at least 45 degrees away from both headings and wraps across
			// 360.
			if (Mathf.Abs(angle1 - angle2) < 90.0f)
			{
				if (angle1 > angle2)
				{
					minAngle = angle1+45.0f;	
					maxAngle = angle2-45.0f+360.0f;	
				}
				else
				{
					minAngle = angle2+45.0f;	
					maxAngle = angle1-45.0f+360.0f;		
				}				
			}
			else
			{
				// Example: angle1 120 and angle2 -60 differ by 180, so the window is -15 to 75,
				// keeping 45 degrees away from each heading.
				if (angle1 > angle2)
				{
					minAngle = angle2 + 45.0f;
					maxAngle = angle1 - 45.0f;
				}
				else
				{
					minAngle = angle1 + 45.0f;
					maxAngle = angle2 - 45.0f;
				}				
			}
			
			float angle = UnityEngine.Random.Range(minAngle, maxAngle);			//반사..
			// Rotates +x about the Y axis by the chosen angle to get the direction the ball is
			// knocked.
			resultNormal = Quaternion.Euler(0, angle, 0) * Vector3.right;
		}
		else
		{
			float minAngle = 0.0f;
			float maxAngle = 0.0f;

			// Chooses one of the two arcs between the headings at random. When the end comes out
			// lower than the start, 360 is added so that Random.Range gets a rising range.
			if (UnityEngine.Random.Range(0, 100) < 50)
			{
				minAngle = angle2 + 45.0f;
				maxAngle = angle1 - 45.0f;
				
				if (maxAngle < minAngle)
				{
					maxAngle += 360.0f;
				}
			}
			else
			{
				minAngle = angle1 + 45.0f;
				maxAngle = angle2 - 45.0f;
				
				if (maxAngle < minAngle)
				{
					maxAngle += 360.0f;
				}
			}
			
			float angle = UnityEngine.Random.Range(minAngle, maxAngle);			//반사..
			resultNormal = Quaternion.Euler(0, angle, 0) * Vector3.right;			
		}
		// Counts a break of a rugby or sparta formation, but only when the owner is on the other
		// team and has index 9.
		if (owner != null && !owner.bMyTeam && owner.nMyIndex==9 )
		{
			if (owner.GetSpecialPlayer<RugbyPlayer>() != null)
			{
				GameManager.Instance.myTeamBreakRugbyTeamFormation.v++;
			}
			if (owner.GetSpecialPlayer<SpartaPlayer>() != null)
			{
				GameManager.Instance.myTeamBreakSpartaTeamFormation.v++;
			}
		}
		
		if (owner != null && !owner.bMyTeam )
		{
			PharaohPlayer pharaohSpecial = owner.GetSpecialPlayer<PharaohPlayer>();
			if (pharaohSpecial != null)
			{
				// A pharaoh owner on the other team releases every player attached to it before it
				// loses the ball.
				pharaohSpecial.LiberateAllAttachPlayer();
			}
		}
	
		// Mode 3 sends the ball exactly along resultNormal for 10 meters. LooseBall also
		// interrupts the owner for 0.5 seconds and calls SetAttack(true) on the owner.
		ball.owner.LooseBall(3, 10.0f*Ball.oneMeter.v, 100, resultNormal, owner, 0.0f, true);
		
		
		Vector3 ownerDirection;
		Vector3 pressPlayerDirection;
		
		
		float leftRate = 1.0f;

		// leftRate sets the side of the 70-degree turn applied to both knock-back headings. It
		// depends on whether the owner is ahead in z and on the sign of this player's x heading,
		// so both players turn the same way.
		if (owner.transform.localPosition.z > this.gameObject.transform.localPosition.z)
		{
			if (Vector3.Dot(Vector3.right, lastDirection.normalized) > 0.0f)
			{
				leftRate = 1.0f;
			}
			else
			{
				leftRate = -1.0f;
			}			
		}
		else 
		{
			if (Vector3.Dot(Vector3.right, lastDirection.normalized) > 0.0f)
			{
				leftRate = -1.0f;
			}
			else
			{
				leftRate = 1.0f;
			}				
		}

		// ownerDirection is this player's own heading turned by 70 degrees and moves this player,
		// while pressPlayerDirection is the owner's heading turned by 70 degrees and moves the
		// owner.
		ownerDirection = Quaternion.Euler(0.0f, 70.0f*leftRate, 0.0f) * lastDirection;
		pressPlayerDirection = Quaternion.Euler(0.0f, 70.0f*leftRate, 0.0f) * owner.lastDirection;
		

		bool pressShowRugbyAction = false;
		bool pressShowMaskRugbyAction = false;
		bool pressShowSpartaAction = false;
		bool pressShowMaskSpartaAction = false;

		RugbyPlayer rugby = GetSpecialPlayer<RugbyPlayer>();
		MaskRugby maskRugby = GetSpecialMask<MaskRugby>();
		SpartaPlayer sparta = GetSpecialPlayer<SpartaPlayer>();
		MaskSparta maskSparta = GetSpecialMask<MaskSparta>();

		// A special on this player (rugby, mask rugby, sparta guarding the captain, mask sparta,
		// tried in that order) sends the owner into TRIPLE_ROLL with 1.5 as the first argument and
		// a target 10 meters away. Otherwise it is a plain ROLL with 0.8 and a target 5 meters
		// away.
		if (rugby != null && rugby.attackFunctionTable != null)
		{
			owner.SetActionInfo(1.5f, 0.0f, 0.0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, owner.transform.localPosition+pressPlayerDirection.normalized*10.0f*Ball.oneMeter.v, false);
			pressShowRugbyAction = true;
		}
		else if( GameManager.Instance.CanUseMaskSkill() && maskRugby != null && maskRugby.specialPlayerFunctionTable  != null)
		{
			owner.SetActionInfo(1.5f, 0.0f, 0.0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, owner.transform.localPosition+pressPlayerDirection.normalized*10.0f*Ball.oneMeter.v, false);
			pressShowMaskRugbyAction = true;
		}
		else if (sparta != null && sparta.protectCaptain)
		{
			owner.SetActionInfo(1.5f, 0.0f, 0.0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, owner.transform.localPosition+pressPlayerDirection.normalized*10.0f*Ball.oneMeter.v, false);
			pressShowSpartaAction = true;
		}
		else if( GameManager.Instance.CanUseMaskSkill() && maskSparta != null && maskSparta.specialPlayerFunctionTable  != null)
		{
			owner.SetActionInfo(1.5f, 0.0f, 0.0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, owner.transform.localPosition+pressPlayerDirection.normalized*10.0f*Ball.oneMeter.v, false);
			pressShowMaskSpartaAction = true;
		}
		else
		{
			owner.SetActionInfo(0.8f, 0.0f, 0.0f, true, ACT_FSM.ROLL, Vector3.zero, owner.transform.localPosition+pressPlayerDirection.normalized*5.0f*Ball.oneMeter.v, false);
		}		
		
		RugbyPlayer rugbyOwner = owner.GetSpecialPlayer<RugbyPlayer>();
		MaskRugby maskRugbyOwner = owner.GetSpecialMask<MaskRugby>();
		SpartaPlayer spartaOwner = owner.GetSpecialPlayer<SpartaPlayer>();
		MaskSparta maskSpartaOwner = owner.GetSpecialMask<MaskSparta>();

		// The owner's specials decide this player's roll in the same way. The mask rugby test here
		// checks specialModeGame, while the other mask tests check CanUseMaskSkill.
		if (rugbyOwner != null && rugbyOwner.attackFunctionTable != null)
		{
			SetActionInfo(1.5f, 0.0f, 0.0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, gameObject.transform.localPosition+ownerDirection.normalized*10.0f*Ball.oneMeter.v, false);
			pressShowRugbyAction = true;
		}
		else if(GameManager.Instance.specialModeGame &&  maskRugbyOwner != null && maskRugbyOwner.specialPlayerFunctionTable != null)
		{
			SetActionInfo(1.5f, 0.0f, 0.0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, gameObject.transform.localPosition+ownerDirection.normalized*10.0f*Ball.oneMeter.v, false);
			pressShowMaskRugbyAction = true;
		}
		else if (spartaOwner != null && spartaOwner.protectCaptain)
		{
			SetActionInfo(1.5f, 0.0f, 0.0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, gameObject.transform.localPosition+ownerDirection.normalized*10.0f*Ball.oneMeter.v, false);
			pressShowSpartaAction = true;
		}
		else if( GameManager.Instance.CanUseMaskSkill() && maskSpartaOwner != null && maskSpartaOwner.specialPlayerFunctionTable  != null)
		{
			SetActionInfo(1.5f, 0.0f, 0.0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, gameObject.transform.localPosition+ownerDirection.normalized*10.0f*Ball.oneMeter.v, false);
			pressShowMaskSpartaAction = true;
		}
		else
		{
			SetActionInfo(0.8f, 0.0f, 0.0f, true, ACT_FSM.ROLL, Vector3.zero, gameObject.transform.localPosition+ownerDirection.normalized*5.0f*Ball.oneMeter.v, false);
		}		
		
		SoundManager.Instance.PlaySound(1107);
		SoundManager.Instance.PlaySound(1109);
		
		// Several flags can be set, but the else-if chain shows only one hit effect, in the order
		// rugby, mask rugby, sparta, mask sparta. Within each kind this player's component is
		// tried before the owner's, and mask effects receive the player wearing the mask.
		if (pressShowRugbyAction)
		{
			if (rugby != null)
			{
				StartCoroutine(rugby.ShowHitEffect());
			}
			else if (rugbyOwner != null)
			{
				StartCoroutine(rugbyOwner.ShowHitEffect());
			}
		}
		else if ( pressShowMaskRugbyAction)
		{
			if (maskRugby != null)
			{
				StartCoroutine(maskRugby.ShowHitEffect(this));

			}
			else if (maskRugbyOwner != null)
			{
				StartCoroutine(maskRugbyOwner.ShowHitEffect(owner));

			}
		}
		else if (pressShowSpartaAction)
		{
			if (sparta != null)
			{
				StartCoroutine(sparta.ShowHitEffect());
			}
			else if (spartaOwner != null)
			{
				StartCoroutine(spartaOwner.ShowHitEffect());
			}
		}
		else if ( pressShowMaskSpartaAction)
		{
			if (maskSparta != null)
			{
				StartCoroutine(maskSparta.ShowHitEffect(this));

			}
			else if (maskSpartaOwner != null)
			{
				StartCoroutine(maskSpartaOwner.ShowHitEffect(owner));

			}
		}
		// Plays the tackle effect on both players' minimap objects.
		StartCoroutine(EventManager.Instance.Emoticon(owner, owner.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF",1,0.8f,Vector3.one));
		StartCoroutine(EventManager.Instance.Emoticon(this, miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF",1,0.8f,Vector3.one));

	}
	
	/// <summary>
	/// Returns a percentage chance that this player wins a tackle against the current ball owner,
	/// or 0 when nobody owns the ball. Formula: base terms, minus the gap between the owner's
	/// breakthrough and this player's tackle power times a coefficient, then the flat potential
	/// bonus is added, the result is scaled by the potential percent and clamped to the table
	/// bounds.
	/// </summary>
	public float GetTackleSuccessRate()
	{
		if (ball.owner == null)
		{
			return 0.0f;
		}

		FormulaValue fm = GameManager.Instance.fm;
		float successRate = fm._102201.v - (ball.owner.playerInfo.breakthrough_ability - this.playerInfo.tackle_power) * fm._102202.v + fm._102203.v;

		// Example: a base of 40, plus a potential value of 5, times a percent of 1.1 gives 49.5
		// before the clamp.
		successRate = (successRate+playerInfo.potential_Value_TACKLE_SUCCESS_UP)*playerInfo.potential_Percent_TACKLE_SUCCESS_UP;
		successRate = Mathf.Clamp(successRate, fm._102221.v, fm._102222.v);

		return successRate;
	}	
	
	/// <summary>
	/// Rolls a tackle using GetTackleSuccessRate. It fails when there is no owner, and it always
	/// succeeds while any of the three tutorial stages is active.
	/// </summary>
	public bool SuccessTackle()
	{
		if (ball.owner == null)
		{
			return false;
		}

		if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) > 0)
    {
			return true;
    }

    if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) > 0)
    {
      return true;
    }

    if (TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) > 0)
		{
			return true;
		}

		float successRate = GetTackleSuccessRate();		

		// The roll is on a 0-100 scale, so the rate acts as a percentage. Rates of 0 or below
		// never succeed.
		return (UnityEngine.Random.Range(0.0f, 100.0f) < successRate);
	}
	
	/// <summary>
	/// Percentage chance that this player's press beats the attacker. It is built like the tackle
	/// rate, with press power in place of tackle power, plus a term for card weight: a heavier
	/// presser gains chance when the coefficient is positive.
	/// </summary>
	public float GetPressSuccessRate(Player attacker)
	{
		if (attacker == null)
		{
			return 0.0f;
		}

		FormulaValue fm = GameManager.Instance.fm;
		float successRate = fm._102301.v
							- (attacker.playerInfo.breakthrough_ability - this.playerInfo.press_power) * fm._102302.v
							+ (playerInfo.tableOriginCardInfo.weight - attacker.playerInfo.tableOriginCardInfo.weight) * fm._102311.v;
		successRate = (successRate+playerInfo.potential_Value_PRESS_SUCCESS_UP)*playerInfo.potential_Percent_PRESS_SUCCESS_UP;
		// The organization-chart bonus is added after the potential multiplier, so it is not
		// scaled, and it is added before the clamp.
		successRate+=playerInfo.organizationChartPressSuccess;
		successRate = Mathf.Clamp(successRate, fm._102321.v, fm._102322.v);

		return successRate;
	}
		
	/// <summary>
	/// Rolls a press against the attacker. It fails for a null attacker and always succeeds during
	/// the three tutorial stages.
	/// </summary>
	public bool SuccessPress(Player attacker)
	{
		if (attacker == null)
		{
			return false;
		}		

		if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) > 0)
    {
			return true;
    }

    if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) > 0)
    {
      return true;
    }

    if (TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) > 0)
		{
			return true;
		}

		float successRate = GetPressSuccessRate(attacker);

		// The half-time bonus is added after GetPressSuccessRate has clamped, so it can push the
		// final chance beyond the clamp bounds.
		successRate += playerInfo.halfTimePressSuccess;

		return (UnityEngine.Random.Range(0.0f, 100.0f) < successRate);
	}	
	
	/// <summary>
	/// Rolls whether this player cuts a pass, with passCut_rate as a percentage from 0 to 100. A
	/// rate of 0 or less never succeeds.
	/// </summary>
	public bool CutPassSuccess()
	{		
		if (UnityEngine.Random.Range(0.0f, 100.0f) < playerInfo.passCut_rate)
		{
			return true;
		}
		return false;
	}		
	
	/// <summary>
	/// Returns whether the referee calls something: a 30 in 100 chance for this player's team when
	/// the refereeFoulDown boost is on, otherwise 50 in 100. The integer Range excludes 100.
	/// </summary>
	public bool CheckReFeree()
	{
		if (bMyTeam && BoostManager.refreeFoulDown ==true)
			return UnityEngine.Random.Range(0, 100) < 30;
		
		return UnityEngine.Random.Range(0, 100) < 50;
	}
	
	/// <summary>
	/// Rolls whether an action by this player counts as a foul at the given percentage. It never
	/// does during the tutorial stages.
	/// </summary>
	public bool CheckFoul(float foulPercent, Player targetPlayer)
	{
		if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) > 0)
		{
			return false;
		}

		if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) > 0)
    {
			return false;
    }

    if (TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) > 0)
		{
			return false;
		}

		MiniMapPlay.TeamShareData	targetTeamShareDataInfo = null;

		// The shared team data comes from the first player of the opposing side.
		if (bMyTeam)
		{
			targetTeamShareDataInfo = enemy[0].teamShareDataInfo;
		}
		else
		{
			targetTeamShareDataInfo = player[0].teamShareDataInfo;
		}


		FormulaValue fm = GameManager.Instance.fm;

		// When the opposing side has spent longer than fm._104701 in its attacking penalty box,
		// the foul chance is halved.
		if (targetTeamShareDataInfo.inEnemyPenaltyBoxTime > fm._104701.v)
		{
			foulPercent *= 0.5f;
		}

		OilPlayer oil = this.GetSpecialPlayer<OilPlayer>();
		// An oil special on this player that is buying the referee cancels the foul outright,
		// before the target is even looked at.
		if ( oil != null && oil.IsBuyingReferee() )
		{
			return false;
		}
		if(targetPlayer != null)
		{
			oil = targetPlayer.GetSpecialPlayer<OilPlayer>();
			if ( oil != null && oil.IsBuyingReferee() )
			{
				// The halving and this raise multiply together. Example: 40 becomes 20 and then
				// 30.
				foulPercent *= 1.5f; 
			}
			
		}
		return UnityEngine.Random.Range(0.0f, 100.0f) < foulPercent;
	}

	/// <summary>
	/// Knocks the ball off the current owner and calls SetAttack(true) on this player. dir selects
	/// the angle: 0 for any direction, 1 for 91 to 269 degrees (the -x half), 2 for -89 to 89 (the
	/// +x half), 3 for dirVec itself. Any other value gives angle 0, which is straight along +x.
	/// </summary>
	public void LooseBall(int dir, float dis, float speed, Vector3 dirVec, Player lastTouchPlayer, float startDelay = 0.0f, bool ySetZero = false)
	{
		if (ball.owner != null)
		{
			// Freezes the current owner for half a second and clears its ball-owning flag before
			// the ball is released.
			ball.owner.Interrupted(0.5f);
		}
		
		float angle = 0.0f;
		Vector3 direction = Vector3.zero;
		
		if (dir == 0)
		{
			angle = UnityEngine.Random.Range(0.0f, 360.0f);
		}
		else if (dir == 1)
		{
			angle = UnityEngine.Random.Range(91.0f, 269.0f);
		}			
		else if (dir == 2)
		{
			angle = UnityEngine.Random.Range(-89.0f, 89.0f);
		}			
			
        // With dir 3 the random angle is ignored and the distance is applied along the normalized
        // dirVec. If dirVec is zero, normalized gives a zero vector and the ball gets no offset.
        if (dir == 3)
        {
            direction = dirVec.normalized * dis;
        }
        else
        {
            direction = Quaternion.Euler(0, angle, 0) * new Vector3(dis, 0.0f, 0.0f);
        }

		ball.LooseBall(direction, speed, lastTouchPlayer,startDelay,ySetZero);
		SetAttack(true);
	}

	/// <summary>
	/// Records a foul by this player. It returns early while the minimap is already waiting on a
	/// fouler, so one stoppage is not recorded twice.
	/// </summary>
	public void MyFoul()
	{
		MiniMapPlay miniMap = GameManager.Instance.m_MiniMapPlay;

		if (miniMap.IsWaitFoulPlayer() == true)
			return;
		
		this.replayActFSM = ACT_FSM.PRESS_FOUL;		

		ball.SetFouler(this, gameObject.transform.localPosition);

		// In a multiplayer game (outside its setup state) the announcer sound is queued through
		// MultiGameManager for the correct side. In a single-player game it plays only for fouls
		// by the other team, with gameAnnounce picking between the two clips.
		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
		{
			MultiGameManager.Instance.AddPlayTeamMentSound(2147, 3147, 0.2f, !bMyTeam);
		}
		else if (bMyTeam == false )
		{			
			SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == 0? 2147: 3147, 0.2f);
		}

		// Checks the penalty area on the side this team defends, the right one when it attacks
		// left. Inside that area the foul info is 1, otherwise 0.
		if (bAttackDirectionIsLeft)
		{
			if (ball.rightPenaltyArea.Contains(new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z)))
			{
				miniMap.SetFoulInfo(this, 1);
			}
			else
			{
				miniMap.SetFoulInfo(this, 0);
			}
		}
		else
		{
			if (ball.leftPenaltyArea.Contains(new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z)))
			{
				miniMap.SetFoulInfo(this, 1);
			}
			else
			{
				miniMap.SetFoulInfo(this, 0);
			}
		}

		// Adds to this player's per-record foul count and to the team total. After that the
		// golden-enemy defense difficulty is updated.
		recordFoulCount[GetRecordIndex()] += 1;

		if (bMyTeam)
			GameManager.Instance.myTeamFoulCount.v++;
		else
			GameManager.Instance.enemyTeamFoulCount.v++;

    GameManager.Instance.m_MiniMapPlay.UpdateGoldenEnemyDefenseDifficulty(false);
  }

	/// <summary>
	/// Puts the player into INTERRUPTED until now plus delayTime and clears ball ownership. A call
	/// made while the player is already interrupted changes nothing, so it does not extend the
	/// timer.
	/// </summary>
	public void Interrupted(float delayTime)
	{
		if (actFSM == ACT_FSM.INTERRUPTED)
		{
			return;
		}
		
		SetAct(ACT_FSM.INTERRUPTED);
		actFSMTime = MTime.time + delayTime;
		
		bOwnBall = false;
	}
		
	/// <summary>
	/// Computes the defensive base position and issues a move order to it through
	/// SetDefenseMovePos. The position is returned even when the order was skipped because of an
	/// active action timer. Goalkeepers get Vector3.zero and no order. With bManMark the position
	/// is pulled toward a marked opponent.
	/// </summary>
	public Vector3 Defense_MoveToBasePos(bool bManMark = false)
	{
		if (myPositionType == PositionType.GOALKEEPER)
		{
			return Vector3.zero;
		}
	
		float moveDefenseX = GetFormationMoveDefenseX();	//강,,배후/수집라인 까지 이동...

		// In all-defense mode, defenders and midfielders drop back 10 meters toward their own goal
		// line, which is +x when the team attacks left.
		if (bMyTeam && GameManager.Instance.inGameMyAllDefense == 1)
		{
			if (myPositionType == PositionType.DEFENSE || myPositionType == PositionType.MIDDLE)
			{
				if (bAttackDirectionIsLeft)
					moveDefenseX += 10.0f * Ball.oneMeter.v;
				else
					moveDefenseX -= 10.0f * Ball.oneMeter.v;
			}
		}
		else if (!bMyTeam && GameManager.Instance.inGameEnemyAllDefense == 1)
		{
			if (myPositionType == PositionType.DEFENSE || myPositionType == PositionType.MIDDLE)
			{
				if (bAttackDirectionIsLeft)
					moveDefenseX += 10.0f * Ball.oneMeter.v;
				else
					moveDefenseX -= 10.0f * Ball.oneMeter.v;				
			}
		}
		
		FormulaValue fm = GameManager.Instance.fm;

		Vector3 moveDefensePos = Vector3.zero;
		
		if (bAttackDirectionIsLeft)
		{
			// The base X can move within plus or minus the formation boundary plus this player's
			// extension.
			float maxX = moveDefenseX + (formation.move_defense_boundary_x+playerInfo.boundary_extension_x);
			float minX = moveDefenseX - (formation.move_defense_boundary_x+playerInfo.boundary_extension_x);			
			
			// range is the ball's distance from this team's goal line at +x. The weight goes from
			// 0 with the ball on that line up to 1, over half the field for defenders and over the
			// whole field for everyone else.
			float range = Mathf.Abs(ball.gameObject.transform.localPosition.x - ball.fieldHalfSizeX.v);
			float xWeight = 1.0f;

			if (myPositionType == PositionType.DEFENSE)
			{
				xWeight = Mathf.Clamp(range / ball.fieldHalfSizeX.v, 0.0f, 1.0f);
				// Defenders' nearest-goal limit is pulled 5 meters away from the goal line.
				maxX -= 5.0f * Ball.oneMeter.v;
			}
			else
			{
				xWeight = Mathf.Clamp(range / ball.fieldSizeX.v, 0.0f, 1.0f);
			}
			
			// Example: with a half field of 50 and the ball at x = 0, a defender's weight is 1 and
			// it stands at minX, farthest from its goal. A midfielder on a field of 100 gets 0.5
			// and stands midway.
			float resultX = maxX + (minX - maxX) * xWeight;		// 볼의 위치와...
			
			float ballPosZ = Mathf.Clamp(ball.gameObject.transform.localPosition.z, -ball.fieldHalfSizeZ.v, ball.fieldHalfSizeZ.v);
			
			float resultLimitZ = 0.0f;
			
			// The Z shift toward the ball's side is limited so that the formation Z plus the shift
			// stays within the touchline on that side.
			if (ballPosZ < 0.0f)
			{				
				float limitZ = formation.move_defense_boundary_z+playerInfo.boundary_extension_z;
				
				if (GetFormationMoveDefenseZ() - (formation.move_defense_boundary_z+playerInfo.boundary_extension_z) < -ball.fieldHalfSizeZ.v)
				{
					limitZ = ball.fieldHalfSizeZ.v + GetFormationMoveDefenseZ();
				}								
				
				resultLimitZ = limitZ;
			}
			else
			{
				float limitZ = formation.move_defense_boundary_z+playerInfo.boundary_extension_z;
				
				if (GetFormationMoveDefenseZ() + (formation.move_defense_boundary_z+playerInfo.boundary_extension_z) > ball.fieldHalfSizeZ.v)	//exitend 확인해서 값이 딱 들어맞으면 문제 발생...
				{
					limitZ = ball.fieldHalfSizeZ.v - GetFormationMoveDefenseZ();
				}								
				
				resultLimitZ = limitZ;
			}			
			
			// Example: half width 30, formation Z 20 and boundary 15 with the ball at z = 30. 20 +
			// 15 goes past 30, so the limit becomes 10 and the result is 30, on the line.
			float resultZ = Mathf.Clamp(GetFormationMoveDefenseZ() + resultLimitZ * ballPosZ / ball.fieldHalfSizeZ.v, -ball.fieldHalfSizeZ.v, ball.fieldHalfSizeZ.v);
			
			moveDefensePos = new Vector3(resultX, 0.0f, resultZ);						
		}
		else
		{
			// Mirror of the branch above for a team defending the -x goal. Here the lower end is
			// nearest the goal, and defenders push it 5 meters out from that line.
			float moveDefenseXBase = moveDefenseX - (formation.move_defense_boundary_x+playerInfo.boundary_extension_x);
			
			float maxX = moveDefenseX + (formation.move_defense_boundary_x+playerInfo.boundary_extension_x);			
			
			// Distance from the ball to the -x goal line. At weight 0 the player stands at the
			// lower end, nearest its own goal.
			float range = Mathf.Abs(ball.gameObject.transform.localPosition.x + ball.fieldHalfSizeX.v);
			float xWeight = 1.0f;
			
			if (myPositionType == PositionType.DEFENSE)
			{
				xWeight = Mathf.Clamp(range / ball.fieldHalfSizeX.v, 0.0f, 1.0f);
				moveDefenseXBase += 5.0f * Ball.oneMeter.v;
			}
			else
			{
				xWeight = Mathf.Clamp(range / ball.fieldSizeX.v, 0.0f, 1.0f);
			}			
			
			float resultX = moveDefenseXBase + (maxX - moveDefenseXBase) * xWeight;		// 볼의 위치와...
			
			float ballPosZ = Mathf.Clamp(ball.gameObject.transform.localPosition.z, -ball.fieldHalfSizeZ.v, ball.fieldHalfSizeZ.v);
			
			float resultLimitZ = 0.0f;
			
			if (ballPosZ < 0.0f)
			{				
				float limitZ = formation.move_defense_boundary_z+playerInfo.boundary_extension_z;
				
				if (GetFormationMoveDefenseZ() - (formation.move_defense_boundary_z+playerInfo.boundary_extension_z) < -ball.fieldHalfSizeZ.v)
				{
					limitZ = ball.fieldHalfSizeZ.v + GetFormationMoveDefenseZ();
				}								
				
				resultLimitZ = limitZ;
			}
			else
			{
				float limitZ = formation.move_defense_boundary_z+playerInfo.boundary_extension_z;
				
				if (GetFormationMoveDefenseZ() + (formation.move_defense_boundary_z+playerInfo.boundary_extension_z) > ball.fieldHalfSizeZ.v)	//exitend 확인해서 값이 딱 들어맞으면 문제 발생...
				{
					limitZ = ball.fieldHalfSizeZ.v - GetFormationMoveDefenseZ();
				}								
				
				resultLimitZ = limitZ;
			}			
			
			float resultZ = Mathf.Clamp(GetFormationMoveDefenseZ() + resultLimitZ * ballPosZ / ball.fieldHalfSizeZ.v, -ball.fieldHalfSizeZ.v, ball.fieldHalfSizeZ.v);
			
			moveDefensePos = new Vector3(resultX, 0.0f, resultZ);			
		}
		
		if (bManMark)
		{
			Vector3 targetPlayerPos = Vector3.zero;
			
			// An existing mark is kept. Otherwise the nearest opponent is chosen, skipping
			// goalkeepers and anyone a teammate already marks. The choice must be within
			// defense_range of this player and within fm._103902 meters of the base position.
			if (myManMarkPlayer != null)
			{
				targetPlayerPos = myManMarkPlayer.transform.localPosition;					
			}
			else
			{
				Player[] teamPlayerInfo = null;		//공격수...
				Player[] targetPlayerInfo = null;	//수비수...
				
				if (bMyTeam)
				{
					teamPlayerInfo = enemy;
					targetPlayerInfo = player;
				}
				else
				{
					teamPlayerInfo = player;
					targetPlayerInfo = enemy;
				}		
				
				float searchDistance = float.MaxValue;
				Player searchPlayer = null;
				
				// Both sides are assumed to have exactly 11 players.
				for (int i = 0; i < 11; ++i)
				{
					Player otherPlayer = teamPlayerInfo[i];
					
					if (otherPlayer.myPositionType == PositionType.GOALKEEPER)
					{
						continue;
					}					
					
					bool foundMarked = false;
					
					for (int j = 0; j < 11; ++j)
					{
						if (targetPlayerInfo[j].myManMarkPlayer == otherPlayer)
						{
							foundMarked = true;
							break;
						}
					}
					
					if (foundMarked == false)
					{
						float targetPlayerDist = Vector3.Distance(otherPlayer.transform.localPosition, this.transform.localPosition);
						
						if (targetPlayerDist < playerInfo.defense_range && targetPlayerDist < searchDistance)
						{
							float basePosDist = Vector3.Distance(otherPlayer.transform.localPosition, moveDefensePos);
							if (basePosDist <= fm._103902.v * Ball.oneMeter.v)
							{								
								searchDistance = targetPlayerDist;
								searchPlayer = otherPlayer;
							}
						}
					}
				}
				
				if (searchPlayer != null)
				{
					myManMarkPlayer = searchPlayer;
					targetPlayerPos = myManMarkPlayer.transform.localPosition;
				}
			}
			
			if (myManMarkPlayer != null)
			{
				Vector3 pushVec = myManMarkPlayer.transform.localPosition - moveDefensePos;
				float pushDist = pushVec.magnitude;
				
				// A marked player who has drifted more than fm._103902 meters from the base
				// position is dropped. Otherwise the base position moves toward them by fm._103901
				// percent of the gap. Example: an 8-meter gap at 50 gives a 4-meter shift.
				if (pushDist > fm._103902.v * Ball.oneMeter.v)
				{
					myManMarkPlayer = null;
				}
				else
				{
					moveDefensePos += pushVec.normalized * (pushDist*fm._103901.v*0.01f);
				}
			}
		}
		else
		{
			// Without man marking, any previous mark is cleared.
			myManMarkPlayer = null;
		}
		
		SetDefenseMovePos(moveDefensePos);
		
		return moveDefensePos;
	}
	
	/// <summary>
	/// Starts a MOVE toward the destination only when no action timer is running, for example after
	/// Interrupted, and in minimap battle mode it also clears the referee-time flag. Otherwise the
	/// call does nothing.
	/// </summary>
	public void SetDefenseMovePos(Vector3 _destPos)
	{
		if (actFSMTime < MTime.time)
		{
			if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
			{
				GameManager.Instance.m_MiniMapPlay.bRefereeTime = false;
			}
			
			SetAct(ACT_FSM.MOVE);
			Set_DestXZ(_destPos);
		}
	}
	
	/// <summary>
	/// Returns where a keeper should stand on its goal line to cover a shot from the ball. For a
	/// goalkeeper, X is pulled in from the goal line by GetGoalkeeperLimitLineValue.
	/// </summary>
	public Vector3 Defense_GetGoalkeeperPosToTarget()
	{
		Vector3 defensePos = Vector3.zero;
		
		if (bAttackDirectionIsLeft)
		{
			float findX = ball.fieldHalfSizeX.v;
			
			if (myPositionType == PositionType.GOALKEEPER)
			{							
				findX = Mathf.Clamp(findX, -ball.fieldHalfSizeX.v + GetGoalkeeperLimitLineValue(), ball.fieldHalfSizeX.v - GetGoalkeeperLimitLineValue());
			}
			
			Vector3 someLeft = new Vector3(findX, 0.0f, ball.goalPostHalfSizeZ.v);
			Vector3 someRight = new Vector3(findX, 0.0f, -ball.goalPostHalfSizeZ.v);
			Vector3 ballVectorLeft = someLeft - ball.gameObject.transform.localPosition;
			Vector3 ballVectorRight = someRight - ball.gameObject.transform.localPosition;
			
			ballVectorLeft = new Vector3(ballVectorLeft.x, 0.0f, ballVectorLeft.z);
			ballVectorRight = new Vector3(ballVectorRight.x, 0.0f, ballVectorRight.z);			
			
			float ballDistLeft = ballVectorLeft.magnitude;
			float ballDistRight = ballVectorRight.magnitude;
			
			// The ray toward the farther post is shortened to the length of the nearer one. The
			// midpoint of the two equal-length points then lies on the bisector of the angle the
			// ball sees between the posts.
			if (ballDistLeft >= ballDistRight)
			{
				ballVectorLeft.Normalize();
				someLeft = ball.gameObject.transform.localPosition + (ballVectorLeft * ballDistRight);				//정확히는 B --> A 의 길이..
			}
			else
			{
				ballVectorRight.Normalize();
				someRight = ball.gameObject.transform.localPosition + (ballVectorRight * ballDistLeft);				
			}
			
			defensePos = someRight + (someLeft - someRight) * 0.5f;
			// Only the bisector's Z is kept. X is set back by one player radius from the line,
			// toward the field.
			defensePos = new Vector3(findX - ball.playerRadius, 0.0f, defensePos.z);
		}
		else
		{
			float findX = -ball.fieldHalfSizeX.v;
			
			if (myPositionType == PositionType.GOALKEEPER)
			{
				findX = Mathf.Clamp(findX, -ball.fieldHalfSizeX.v + GetGoalkeeperLimitLineValue(), ball.fieldHalfSizeX.v - GetGoalkeeperLimitLineValue());
			}
			
			Vector3 someLeft = new Vector3(findX, 0.0f, ball.goalPostHalfSizeZ.v);
			Vector3 someRight = new Vector3(findX, 0.0f, -ball.goalPostHalfSizeZ.v);
			Vector3 ballVectorLeft = someLeft - ball.gameObject.transform.localPosition;
			Vector3 ballVectorRight = someRight - ball.gameObject.transform.localPosition;
			
			ballVectorLeft = new Vector3(ballVectorLeft.x, 0.0f, ballVectorLeft.z);
			ballVectorRight = new Vector3(ballVectorRight.x, 0.0f, ballVectorRight.z);			
			
			float ballDistLeft = ballVectorLeft.magnitude;
			float ballDistRight = ballVectorRight.magnitude;
			
			if (ballDistLeft >= ballDistRight)
			{
				ballVectorLeft.Normalize();
				someLeft = ball.gameObject.transform.localPosition + (ballVectorLeft * ballDistRight);				//정확히는 B --> A 의 길이..
			}
			else
			{
				ballVectorRight.Normalize();
				someRight = ball.gameObject.transform.localPosition + (ballVectorRight * ballDistLeft);				
			}
			
			defensePos = someRight + (someLeft - someRight) * 0.5f;			
			defensePos = new Vector3(findX + ball.playerRadius, 0.0f, defensePos.z);
		}
		
		return defensePos;
	}
	
	
	/// <summary>
	/// Moves this player one frame toward intercepting a shot, along its current x line. If the
	/// ball's path from its position to destXZ crosses the goal-mouth segment at this player's x,
	/// the player heads for the crossing point. Otherwise it only tracks the ball's z.
	/// </summary>
	public void Defense_ChaseShootBall()
	{
		Vector3 someLeft = new Vector3(gameObject.transform.localPosition.x, 0.0f, ball.goalPostHalfSizeZ.v);
		Vector3 someRight = new Vector3(gameObject.transform.localPosition.x, 0.0f, -ball.goalPostHalfSizeZ.v);
		Vector3 crossPos = new Vector3();

		if (Ball.IsIntersectLineToLine(ball.gameObject.transform.localPosition, ball.destXZ, someLeft, someRight, ref crossPos))		//공쪽으로 이동은 맞음...
		{
			Vector3 normal = crossPos - gameObject.transform.localPosition;
			normal = new Vector3(normal.x, 0.0f, normal.z);
			
			if (normal != Vector3.zero)
			{
				float dist = normal.magnitude;
				normal.Normalize();				
				// Steps at most speed times frame time, and lands exactly on the target when that
				// step would reach or pass it, so the player never overshoots.
				float moveDist = Mathf.Min(MTime.deltaTime*GetCurrentSpeed(), dist);
				
				if (moveDist >= dist)	//현재위치에서 이동할 거리와 목표지점까지의 거리를 비교하여 이동할 거동의용...
				{
					gameObject.transform.localPosition = crossPos;
				}
				else
				{
					gameObject.transform.localPosition += normal * moveDist;
				}			
			}			
		}			
		else
		{
			// Fallback: a target at the player's own x and the ball's z, so the player only slides
			// sideways.
			crossPos = new Vector3(gameObject.transform.localPosition.x, 0.0f, ball.gameObject.transform.localPosition.z);
			
			Vector3 normal = crossPos - gameObject.transform.localPosition;
			
			if (normal != Vector3.zero)
			{
				float dist = normal.magnitude;
				normal.Normalize();
				float moveDist = Mathf.Min(MTime.deltaTime*GetCurrentSpeed(), dist);
				
				if (moveDist >= dist)	//현재위치에서 이동할 거리와 목표지점까지의 거리를 비교하여 이동할 거동의용...
				{
					gameObject.transform.localPosition = crossPos;
				}
				else
				{
					gameObject.transform.localPosition += normal * moveDist;
				}						
			}		
		}		
	}
#endregion
}
