/*
 * Part of the Player class that handles off-ball movement, pass-target choice, offside checks,
 * shot and goal rolls, set-piece states and per-difficulty defense modes. Every routine reads the
 * shared 11-element player and enemy arrays, picking the opponent side from bMyTeam, plus the
 * shared ball for field size, goal geometry and the current shooter. Movement routines compute a
 * point, pass it through Set_DestXZ and then switch to ACT_FSM.MOVE. CheckShootOnTarget must run
 * before IsGoalin, because a successful check stores the attacker in ball.shooter and
 * GetGoalinSuccessRate and IsGoalin both read it.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Player : MonoBehaviour
{
//유효성 보정된 DestXZ를 세팅해주고, 그제서야 체크되는 불완전한 DestXZ는 여기서는 보정해 줄 수 없다.(buttonInput때문)
	public void Set_DestXZ(Vector3 newDest)
	{
		// newDest is passed by reference so Ball can pull it inside the field before the
		// goalkeeper clamp and the assignment below.
		ball.ClippingInField(ref newDest);
		
		if(myPositionType == PositionType.GOALKEEPER)
		{
			// Goalkeepers keep x at least three player radii inside each end line; with
			// fieldHalfSizeX 50 and playerRadius 1, x is clamped to [-47, 47].
			float limit = ball.playerRadius * 3.0f;
			newDest.x = Mathf.Clamp(newDest.x, -ball.fieldHalfSizeX.v + limit, ball.fieldHalfSizeX.v - limit);
		}
		
		// Only the destination is stored; the act state is not changed here, so the callers in
		// this class follow with SetAct(ACT_FSM.MOVE).
		moveDestXZ = newDest;
	}
	
	public void Set_NewXZ(Vector3 newXZ)
	{
		// Moves the object at once, with none of the field clipping that Set_DestXZ applies.
		this.gameObject.transform.localPosition = new Vector3(newXZ.x, newXZ.y, newXZ.z);
	}
	
	private void Dribble()
	{
	}
	
	//return : Receiver 넘버
	public int Pass(int nWho)
	{
		return nWho;
	}
	
	public void Cross()
	{
	}

	public void Shoot()
	{
	}
	
	public void Defense()
	{
	}
	
	public void Handling()
	{
	}
	
	public void Long_Pass()
	{
	}
	
	public void Short_Pass()
	{
	}
	
	public void Interrupt()
	{
	}
	
	public void Tackle()
	{
	}
	
	public void Block()
	{
	}
	
	public void Punching()
	{
	}
	
	public void Hold()
	{
	}
	
	public void Idle()
	{
	}
	
	public void Fail()
	{
	}
	
	//pass할 다음 캐릭터를 반환
    public virtual int PassTo( Player[] players, int myIndex, string except1 = "", string except2 = "" )
    {
        // Stays -1 only when no candidate passes the filters and both array entries 1 and 2 match
        // myIndex.
        int result = -1;
        
        List< int > validPlayers = new List< int >();
        
        // Reads exactly 11 entries, so players must hold at least 11; it skips this player by
        // nMyIndex and anyone whose card position equals either exclusion string.
        for( int i = 0; i < 11; ++i )
        {
            if( players[ i ].nMyIndex == myIndex )
                continue;
            if( players[ i ].playerInfo.tableOriginCardInfo.position == except1 )
                continue;
            if( players[ i ].playerInfo.tableOriginCardInfo.position == except2 )
                continue;
            
            validPlayers.Add( players[ i ].nMyIndex );
        }
        
        // The fallback returns array index 1, or 2 if entry 1 is this player, while the normal
        // path returns a candidate's nMyIndex picked uniformly, since the int Random.Range
        // excludes its upper bound.
        if( validPlayers.Count <= 0 )
        {
            if( players[ 1 ].nMyIndex != myIndex )
                result = 1;
            else if( players[ 2 ].nMyIndex != myIndex )
                result = 2;
        }
        else
            result = validPlayers[ Random.Range( 0, validPlayers.Count ) ];
        
        return result;
    }
    
    /// <summary>
    /// The base version leaves all four bounds at zero; subclasses fill in the rectangle the
    /// attacker may move in.
    /// </summary>
    public virtual void GetRealAttackTeamMoveRect( bool bInCrossZone, ref float startXPos, ref float endXPos, ref float startZPos, ref float endZPos ) {}
	
	public Vector3 Attacker_MovementWithoutBall( bool bInCrossZone, bool bGetOnlyPos = false )
	{
		float zoneStartXPos = 0f;
		float zoneEndXPos = 0f;
		float zoneStartZPos = 0f;
		float zoneEndZPos = 0f;
		
		GetRealAttackTeamMoveRect( bInCrossZone, ref zoneStartXPos, ref zoneEndXPos, ref zoneStartZPos, ref zoneEndZPos );

		// Rect x maps to field X and Rect y to field Z, so center.y below is a Z coordinate.
		Rect formationSquare = new Rect(zoneStartXPos, zoneStartZPos, zoneEndXPos-zoneStartXPos, zoneEndZPos-zoneStartZPos);
		
		Vector2 currentFixedPosition = new Vector2((float)this.gameObject.transform.localPosition.x, (float)this.gameObject.transform.localPosition.z);
		
		// Offside is sampled at the current position, before moving, and is used at the end to
		// decide whether to show an effect.
		bool orgOffside = IsOffSide(transform.localPosition);
		
		float x=0f, z=0f;	//이동할 지점
		// A player outside the zone just heads for its center, with no avoidance.
		if (formationSquare.Contains(currentFixedPosition) == false)
		{
			x = formationSquare.center.x;
			z = formationSquare.center.y;
		}
		else
		{	
			// Target Setting 위해 Array pointer만 불러온다. (Frequent reference for Script Optimization) 
			Player[] opponents = null;
			if(this.bMyTeam == true)
			{
				opponents = enemy;
			}
			else
			{
				opponents = player;
			}

			FormulaValue fv = GameManager.Instance.fm;
			// Turns shot ability into an avoidance radius: the formula value plus a random amount
			// from -1 to 2, clamped to 0..10 and scaled to meters, then squared so it can be
			// compared with sqrMagnitude. A clamped 4 with oneMeter 1 gives a threshold of 16.
			float shootAbility = (this.playerInfo.GetCurrentShootAbility() + fv._100501.v) / fv._100502.v + Random.Range(-1.0f, 2.0f);
			
			shootAbility = Mathf.Clamp(shootAbility, 0, 10);
			shootAbility *= Ball.oneMeter.v;

			shootAbility *= shootAbility;
			
			int managedCount = 0;
			Vector3 calculatedLine = Vector3.zero;
			Vector3 prevInteractDirection = Vector3.zero;
			// Goalkeepers are ignored, and the loop stops once three nearby opponents have been
			// counted.
			for(int i=0;i<11;i++)
			{	
				Player targetOpponent = opponents[i];
				if(targetOpponent.myPositionType == PositionType.GOALKEEPER)	// GK anti-avoid
					continue;
					
				// Points from the opponent to this player, so after normalizing it is the
				// direction away from that opponent.
				Vector3 distanceV = this.gameObject.transform.localPosition - targetOpponent.transform.localPosition;
				if(distanceV.sqrMagnitude < shootAbility)
				{
					managedCount++;
					distanceV.Normalize();
					// The running sum is zero here only if earlier away-directions cancelled out
					// or an opponent stood exactly on this player; then a perpendicular to the
					// last direction seeds the line.
					if(managedCount>1 && calculatedLine == Vector3.zero)	// 일자 방지(한개는 회전 고려중)
					{
						// Crossing with world up gives a horizontal vector at right angles to the
						// previous away-direction.
						calculatedLine = Vector3.Cross(prevInteractDirection, new Vector3(0,1,0));
						// -distanceV points toward the current opponent, so a positive dot means
						// the perpendicular heads toward it and is flipped.
						if(Vector3.Dot(-distanceV, calculatedLine)>0f)	// 전방으로 회전 방지
							calculatedLine = -calculatedLine;
					}
					// Adding each unit away-direction and renormalizing keeps the line an averaged
					// heading away from all counted opponents.
					calculatedLine += distanceV.normalized;
					calculatedLine.Normalize();
					
					prevInteractDirection = distanceV;
				}
				
				if(managedCount>=3)
				break;
			}
			
			// With no opponent in range, any random point inside the zone is chosen.
			if ( managedCount == 0 )
			{
				x = Random.Range(zoneStartXPos, zoneEndXPos);
				z = Random.Range(zoneStartZPos, zoneEndZPos);;
			}
			else
			{	// 예상 진로가 없을 경우, 회피상대 직각방향으로 향함.
				// Falls back to a perpendicular of the last opponent direction, or failing that to
				// the direction toward the formation attack point.
				if(calculatedLine==Vector3.zero)	// 예상진로가 없거나 실시간 간섭 라인이 없을 경우
				{
					if(prevInteractDirection != Vector3.zero)
					{
						calculatedLine = Vector3.Cross(prevInteractDirection, new Vector3(0,1,0));
					}
					else
					{
						calculatedLine = new Vector3(GetFormationMoveAttackX(), 0f, GetFormationMoveAttackZ())-this.gameObject.transform.localPosition;
						calculatedLine.Normalize();
					}
				}
				
				// Boundary Check
				Vector3 leftTop, rightTop, rightBottom, leftBottom;

				// The four zone corners; the "Top" corners use the start Z and the "Bottom"
				// corners the end Z.
				leftTop		= new Vector3( zoneStartXPos, 0, zoneStartZPos);
				rightTop	= new Vector3( zoneEndXPos, 0, zoneStartZPos);
				rightBottom	= new Vector3( zoneEndXPos, 0, zoneEndZPos);
				leftBottom	= new Vector3( zoneStartXPos, 0, zoneEndZPos);
				
				// A 1000-unit segment stands in for a ray from the player along the chosen line.
				Vector3 lineTarget = this.gameObject.transform.localPosition+ calculatedLine*1000.0f;	// Raycast address
				Vector3 lineInstersectPos = Vector3.zero;
				
				bool bIntersect = false;
				// Only an edge the direction points toward is tested, in the order left, right,
				// start-Z, end-Z, and the first hit wins.
				if (calculatedLine.x < 0f && Ball.IsIntersectLineToLine(leftTop, leftBottom, this.gameObject.transform.localPosition, lineTarget, ref lineInstersectPos)) {
					bIntersect = true;
				} else if (calculatedLine.x > 0f && Ball.IsIntersectLineToLine(rightTop, rightBottom, this.gameObject.transform.localPosition, lineTarget, ref lineInstersectPos)) {
					bIntersect = true;
				} else if (calculatedLine.z < 0f && Ball.IsIntersectLineToLine(leftTop, rightTop, this.gameObject.transform.localPosition, lineTarget, ref lineInstersectPos)) {
					bIntersect = true;
				} else if (calculatedLine.z > 0f && Ball.IsIntersectLineToLine(rightBottom, leftBottom, this.gameObject.transform.localPosition, lineTarget, ref lineInstersectPos)) {
					bIntersect = true;
				}
				
				if(bIntersect)
				{
					// The destination lands a random 50 to 100 percent of the way to the edge; an
					// edge 20 units away gives a point 10 to 20 units along the line.
					calculatedLine = lineInstersectPos - this.gameObject.transform.localPosition;
					lineInstersectPos = this.gameObject.transform.localPosition+calculatedLine*Random.Range(0.5f, 1.0f);	// 예상선에서 거리를 남기는 로직 추가
					
					x = lineInstersectPos.x;
					z = lineInstersectPos.z;
				}
				else
				{
					// With no edge hit, the player goes to the zone center.
					x = formationSquare.center.x;
					z = formationSquare.center.y;
				}
			}
				
		}
		
		// Limits
		x = Mathf.Clamp(x, -ball.fieldHalfSizeX.v+1f, ball.fieldHalfSizeX.v-1f);
		// Together with the x clamp above, keeps the destination one unit inside the field on both
		// axes; y is always 0.
		z = Mathf.Clamp(z, -ball.fieldHalfSizeZ.v+1f, ball.fieldHalfSizeZ.v-1f);

		Vector3 dest = new Vector3( x, 0, z);

		// Move if needed.
		if( bGetOnlyPos == false )
		{
			// With bGetOnlyPos true, the point is only returned, so callers can query it without
			// moving the player.
			Set_DestXZ( dest );
			SetAct(ACT_FSM.MOVE);
		
			// A player who was offside gets a 30 percent chance of an effect, shown only when the
			// new x moves against the attack direction; one of two localized texts is then picked
			// with equal odds.
			if( orgOffside && Random.Range(0, 100) < 30 )
			{
				if ( bAttackDirectionIsLeft && dest.x > this.transform.localPosition.x 
					|| bAttackDirectionIsLeft == false && dest.x < this.transform.localPosition.x )
				{
					if( Random.Range(0,2) == 0 )
						PlayPotentialNameEffect( 2, GameManager.Instance.GetLocalizationSystemTxt(2408), false, 0, 0, 0, 1.0f);
					else
						PlayPotentialNameEffect( 2, GameManager.Instance.GetLocalizationSystemTxt(2406), false, 0, 0, 0, 1.0f);
				}
			}
		}
		
		return dest;
	}
	
	public void SetPenaltyKick(bool bSet)
	{
		// Acts on all 22 players in the shared arrays, whichever player it is called on; setting
		// gives each the penalty state with actFSMTime two seconds ahead, and clearing returns
		// them to IDLE.
		for(int i=0;i<11;i++)
		{
			if(bSet==true)
			{
				player[i].SetAct(ACT_FSM.PENALTY_KICK);
				enemy[i].SetAct(ACT_FSM.PENALTY_KICK);
				player[i].actFSMTime = enemy[i].actFSMTime = MTime.time + 2.0f;
			}
			else
			{
				player[i].SetAct(ACT_FSM.IDLE);
				enemy[i].SetAct(ACT_FSM.IDLE);
			}
		}
	}
	
	public void SetCornerKick(bool bSet)
	{
		// Same pattern as SetPenaltyKick, for the corner-kick state.
		for(int i=0;i<11;i++)
		{
			if(bSet==true)
			{
				player[i].SetAct(ACT_FSM.CORNER_KICK);
				enemy[i].SetAct(ACT_FSM.CORNER_KICK);
				player[i].actFSMTime = enemy[i].actFSMTime = MTime.time + 2.0f;
			}
			else
			{
				player[i].SetAct(ACT_FSM.IDLE);
				enemy[i].SetAct(ACT_FSM.IDLE);
			}
		}
	}
	
	public virtual float GetGoalkeeperLimitLineValue()
	{
		// With the base value 0, the goalkeeper clamp in the defense branch below spans the full
		// field half size.
		return 0f;
	}
	
	//******************* GoalKeeper FSM
	public void GoalKeeper_MovementWithoutBall()
	{
		// Owning the ball does nothing here.
		if ( this.bOwnBall )
		{
		}
		else if( this.bAttacking )
			{
				// When attacking left with the ball at positive x, the target x is kept no lower
				// than rightGoalArea.x.
				Vector3 formationTarget = new Vector3( GetFormationMoveAttackX(), 0, GetFormationMoveAttackZ() );
				
				if( bAttackDirectionIsLeft == true )
				{
					if( ball.gameObject.transform.localPosition.x > 0f ) formationTarget.x = Mathf.Max( formationTarget.x, ball.rightGoalArea.x );
				}
				else
				{
					
					// The mirrored rule keeps x no higher than the far edge of leftGoalArea while
					// the ball is at negative x.
					if( ball.gameObject.transform.localPosition.x < 0f ) formationTarget.x = Mathf.Min( formationTarget.x, ball.leftGoalArea.x+ball.leftGoalArea.width );
				}
				
				Set_DestXZ( formationTarget );
				SetAct(ACT_FSM.MOVE);
			}
		else
		{
			float x = GetFormationMoveDefenseX();
			// When that side's all-defense flag equals 1, ATTACK and MIDDLE players shift 10
			// meters against their attack direction: +x when attacking left, -x otherwise.
			if( (bMyTeam == true && GameManager.Instance.inGameMyAllDefense == 1 && ( myPositionType == PositionType.ATTACK || myPositionType == PositionType.MIDDLE ))
				|| (bMyTeam == false && GameManager.Instance.inGameEnemyAllDefense == 1 && ( myPositionType == PositionType.ATTACK || myPositionType == PositionType.MIDDLE ) ) )
			{
				if( bAttackDirectionIsLeft == true )
				{
					x += 10f * Ball.oneMeter.v;
				}
				else
				{
					x -= 10f * Ball.oneMeter.v;
				}
			}
			
			// The position checks show this branch also runs for outfield players; only
			// goalkeepers get the virtual limit-line clamp.
			if( myPositionType == PositionType.GOALKEEPER )
			{
				x = Mathf.Clamp(x, -ball.fieldHalfSizeX.v+GetGoalkeeperLimitLineValue(), ball.fieldHalfSizeX.v-GetGoalkeeperLimitLineValue());
			}
			
			Vector3 formationTarget = new Vector3( x, 0, GetFormationMoveDefenseZ() );
			
			Set_DestXZ( formationTarget );
			SetAct(ACT_FSM.MOVE);
		}
	}
	
	public bool IsOffSide(Vector3 pos)
	{
		// Compares pos.x with the opponent GetOffsideLineEnemy returns; only being strictly beyond
		// it in the attack direction counts, so equal x is onside.
		Player minPositionPlayer = GetOffsideLineEnemy();
		
		if( minPositionPlayer == null ) return false;
		
		if ( this.bAttackDirectionIsLeft == true )
		{
			if ( pos.x < minPositionPlayer.transform.localPosition.x ) return true;
		}
		else
		{
			if ( pos.x > minPositionPlayer.transform.localPosition.x ) return true;
		}
		
		return false;
	}
	
	public Player GetOffsideLineEnemy()
	{
		Player[] opponentTeam = null;
		if( this.bMyTeam == true )
		{
			opponentTeam = enemy;
		}
		else
		{
			opponentTeam = player;
		}
		
		// Tracks the two opponents farthest along the attack direction (lowest x when attacking
		// left, highest otherwise), starting from sentinels that any real position beats.
		float second_min_positionX = 0;
		Player second_minPositionPlayer = null;
		float min_positionX = 0;
		Player minPositionPlayer = null;
		
		
		if( bAttackDirectionIsLeft == true )
		{
			second_min_positionX = float.MaxValue;
			min_positionX = float.MaxValue;
		}
		else
		{
			second_min_positionX = float.MinValue;
			min_positionX = float.MinValue;
		}
		
		for(int i=0;i<11;i++)
		{
			if ( bAttackDirectionIsLeft == true )
			{
				// Attacking left with opponents at -40, -30 and -45 in that order: after -40 the
				// min is -40; -30 becomes second; -45 becomes the min and pushes -40 to second, so
				// the player at -40 is returned.
				if ( opponentTeam[i].transform.localPosition.x < min_positionX ) 
				{
					second_min_positionX = min_positionX;
					second_minPositionPlayer = minPositionPlayer;
					
					min_positionX = opponentTeam[i].transform.localPosition.x;
					minPositionPlayer = opponentTeam[i];
				}
				else if ( opponentTeam[i].transform.localPosition.x < second_min_positionX )  
				{
					second_min_positionX = opponentTeam[i].transform.localPosition.x;
					second_minPositionPlayer = opponentTeam[i];
				}
			}
			else
			{
				if ( opponentTeam[i].transform.localPosition.x > min_positionX ) 
				{
					second_min_positionX = min_positionX;
					second_minPositionPlayer = minPositionPlayer;
					
					min_positionX = opponentTeam[i].transform.localPosition.x;
					minPositionPlayer = opponentTeam[i];
				}
				else if ( opponentTeam[i].transform.localPosition.x > second_min_positionX )  
				{
					second_min_positionX = opponentTeam[i].transform.localPosition.x;
					second_minPositionPlayer = opponentTeam[i];
				}
			}
		}
		
		// Element 0 is returned only if no second player was ever recorded.
		if ( second_minPositionPlayer != null ) return second_minPositionPlayer;
		
		return opponentTeam[0];
	}
	
	// (전방 가중치, 횡 가중치, 후방 가중치)
	public virtual void flexiblePassRate(out float forwardPass, out float crossPass, out float backPass)
	{
		//기본 밸런스
		forwardPass = 10f;
		// Base weights for forward, cross and back passes; subclasses override them.
		crossPass = 10f;
		backPass = 1f;
	}
	
	public virtual int GetShootAction( int overhead, int scissors, int heading )
	{
		//슛하는 생각에 따른 확률을 넣어준다.
		
		int nSum = overhead+scissors+heading;
		// The int Random.Range excludes nSum, so with weights 2, 1, 1 a stance of 0 or 1 gives 0,
		// 2 gives 1 and 3 gives 2. With all weights zero the stance is 0, no branch matches, and
		// -1 is returned.
		int stance = Random.Range(0, nSum);

		if( stance < overhead )
			return 0;
		else if( stance < overhead+scissors )
			return 1;
		else if( stance < nSum )
			return 2;
		
		return -1;
	}
	
	public virtual int GetShootAction( float overhead, float scissors, float heading )
	{
		//슛하는 생각에 따른 확률을 넣어준다.
		
		float nSum = overhead+scissors+heading;
		// The float Random.Range can return nSum itself, which then falls through to -1, as do
		// all-zero weights.
		float stance = Random.Range(0f, nSum);

		if( stance < overhead )
			return 0;
		else if( stance < overhead+scissors )
			return 1;
		else if( stance < nSum )
			return 2;
		
		return -1;
	}

	/// <summary>
	/// Returns true with the camera controller's gauge only in single minimap mode with analog
	/// control; otherwise it returns false and leaves the gauge at 0.5.
	/// </summary>
	public static bool GetLastShootGaugeRate( out float gaugeValue )
	{
		bool result = false;

		gaugeValue = 0.5f;

		if( GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE
			&& ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE )
		{
			result = true;

			gaugeValue = GameManager.Instance.zoomCameraController.shootGaugeRate;
		}

		return result;
	}

	public virtual bool CheckShootOnTarget(Player goalkeeper, Player attacker, Vector3 shootDir, bool headingShoot, float movingShootingValue)
	{
		// shootDir != Vector3.zero 일 경우, Goalpost Direction까지 체크

		bool exceptGaugeBonus = false;
		float gaugeValue = 0f;

		// Only this player's own team gets the gauge bonus, and never for headers.
		if( attacker.bMyTeam && headingShoot == false )
			exceptGaugeBonus = GetLastShootGaugeRate( out gaugeValue );

		// The base rate uses the attacker-to-goalkeeper distance, the two defender counts in
		// range, the header flag and the gauge bonus, all computed on this player's info.
		float resultPer = playerInfo.GetValidShootRate( Vector3.Distance(attacker.transform.localPosition, goalkeeper.transform.localPosition), GetDefensePlayerCountInRange(false), GetDefensePlayerCountInRange(true), headingShoot, exceptGaugeBonus, gaugeValue );		

		FormulaValue fv = GameManager.Instance.fm;
		// The moving-shot penalty is subtracted before clamping, so it cannot push the rate below
		// the lower bound.
		resultPer -= movingShootingValue;

		// Tutorial states are checked before the direction test and the roll; forced successes
		// also record ball.shooter, and INTRO2 equal to 7 forces a miss.
		int nTutorialProperty = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO);

		if( nTutorialProperty == 4 )
		{
			ball.shooter = attacker;
			return true;
		}

		nTutorialProperty = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2);
		if( nTutorialProperty == 4 )
		{
			ball.shooter = attacker;
			return true;
		}

		if( nTutorialProperty == 7 )
		{
			return false;
		}

		nTutorialProperty = TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL);
		if( nTutorialProperty == 43 )
		{
			ball.shooter = attacker;
			return true;
		}

		nTutorialProperty = TutorialManager.Instance.GetProperty(Tutorial.Category.CROSS);
		if( nTutorialProperty == 6 )
		{
			ball.shooter = attacker;
			return true;
		}

		if( TutorialSingleGamePlay.Instance != null && TutorialSingleGamePlay.Instance.EnableTutorialMustGoalIn() )
		{
			ball.shooter = attacker;
			return true;
		}

		// Check On Targets
		if(shootDir!=Vector3.zero)
		{			
			// With a nonzero shootDir, the attacker's target goal post is goalPost[0] when
			// attacking left and goalPost[1] otherwise, and the shot fails at once if
			// Ball.IsValidShoot rejects the direction.
			Vector3 goalpostDir = new Vector3();
			
			if (attacker.bAttackDirectionIsLeft) {
				goalpostDir = ball.goalPost[0];	// Left them
			} else {
				goalpostDir = ball.goalPost[1];	// Right them
			}
			
			if(ball.IsValidShoot(shootDir, goalpostDir)==false)	// Targetting area error
				return false;
		}		
		
		// Clamps to the formula bounds, then rolls 0 to 100; only a success records the attacker
		// as ball.shooter for the goal roll.
		resultPer = Mathf.Clamp( resultPer, fv._102035.v, fv._102036.v );
		float rand = Random.Range(0.0f, 100.0f);

		if(rand<resultPer)
		{
			ball.shooter = attacker;

			return true;
		}
		else
		{
			return false;
		}
	}
	
	public float GetGoalinSuccessRate()
	{
		// Runs on the defending goalkeeper: its own saving stat and its distance to the shooter
		// feed the formula.
		if(ball.shooter == null)
			return 0f;
		
		FormulaValue fv = GameManager.Instance.fm;
		// The rate is a base value minus the saving-over-shot-power gap times a factor, minus the
		// distance in meters times a factor, minus the two defender counts times their factors,
		// then clamped.
		float resultPer = fv._102101.v - (playerInfo.saving - ball.shooter.playerInfo.shoot_power)*fv._102102.v - Vector3.Distance(ball.shooter.transform.localPosition, this.gameObject.transform.localPosition)/Ball.oneMeter.v*fv._102112.v - GetDefensePlayerCountInRange(false)*fv._102113.v - GetDefensePlayerCountInRange(true)*fv._102114.v;
		resultPer = Mathf.Clamp( resultPer, fv._102121.v, fv._102122.v );

		// The penalty bonus and the potential adjustments below come after the clamp, so the
		// result can exceed the upper bound.
		if(ball.shooter.bPenaltyKicker)
			resultPer += 30;

		resultPer = ( resultPer + ball.shooter.playerInfo.potential_Value_SHOOT_SUCCESS_UP ) * ball.shooter.playerInfo.potential_Percent_SHOOT_SUCCESS_UP;

		// Target By Shooter's Position.  Left/Right X axis sign change.
		if(ball.shooter.gameObject.transform.localPosition.z<-ball.goalPostHalfSizeZ.v)
		{
			// For a shooter beyond the post on the negative-z side, the rate is halved when the
			// line from that post lies within 10 degrees of -z, since cos 10° is about 0.985.
			Vector3 goalpostCenter = Vector3.zero;

			if(ball.shooter.bAttackDirectionIsLeft)
				goalpostCenter = new Vector3(-ball.fieldHalfSizeX.v, 0f, -ball.goalPostHalfSizeZ.v);
			else
				goalpostCenter = new Vector3(ball.fieldHalfSizeX.v, 0f, -ball.goalPostHalfSizeZ.v);

			if(Vector3.Dot(new Vector3(0f, 0f, -1f), (ball.shooter.gameObject.transform.localPosition - goalpostCenter).normalized)>Mathf.Cos(10f*Mathf.Deg2Rad))	// inAngle(10)
			{
				resultPer = resultPer*0.5f;
			}
		}
		else if(ball.shooter.gameObject.transform.localPosition.z>ball.goalPostHalfSizeZ.v)
		{
			// Mirrors the check above for shooters beyond the positive-z post.
			Vector3 goalpostCenter = Vector3.zero;

			if(ball.shooter.bAttackDirectionIsLeft)
				goalpostCenter = new Vector3(-ball.fieldHalfSizeX.v, 0f, ball.goalPostHalfSizeZ.v);
			else
				goalpostCenter = new Vector3(ball.fieldHalfSizeX.v, 0f, ball.goalPostHalfSizeZ.v);

			if(Vector3.Dot(new Vector3(0f, 0f, 1f), (ball.shooter.gameObject.transform.localPosition - goalpostCenter).normalized)>Mathf.Cos(10f*Mathf.Deg2Rad))
			{
				resultPer = resultPer*0.5f;
			}
		}

		// The perfect-saving potential overrides every earlier adjustment.
		if( playerInfo.potential_Value_PERPECT_SAVING )
		{
			resultPer = 0.0f;
		}

		return resultPer;
	}

	public bool IsGoalin()
	{
		// Tutorial overrides apply only while a tutorial is running; afterwards ball.shooter must
		// be set, since it is read directly below.
		TutorialManager tutorialInstance = TutorialManager.Instance;
		
		if( tutorialInstance.isRunning() )
		{
			if( tutorialInstance.GetProperty(Tutorial.Category.INTRO) == 4 )
			{
				return true;
			}

			if( tutorialInstance.GetProperty(Tutorial.Category.INTRO2) == 4 )
			{
				return true;
			}

			if( tutorialInstance.GetProperty(Tutorial.Category.TOUCH_CONTROL) == 43 )
			{
				return true;
			}

			if( tutorialInstance.GetProperty(Tutorial.Category.CROSS) == 6 )
			{
				return true;
			}

			if( TutorialSingleGamePlay.Instance != null && TutorialSingleGamePlay.Instance.EnableTutorialMustGoalIn() )
			{
				return true;
			}
		}

		float resultPer = GetGoalinSuccessRate();

		if(ball.shooter.bMyTeam)
		{
			resultPer = resultPer * BoostManager.shootSuccessUp;

			float gaugeValue = 0f;

			if( GetLastShootGaugeRate( out gaugeValue ) )
			{
				FormulaValue fv = GameManager.Instance.fm;
				// The gauge bonus moves linearly from _104502 at gauge 0 to _104512 at gauge 1, so
				// gauge 0.5 adds their midpoint.
				resultPer += fv._104502.v + ( fv._104512.v - fv._104502.v ) * gaugeValue;
			}
		}
		
		if(Random.Range(0.0f, 100.0f)<resultPer)
			return true;
		else
			return false;
	}
	
	public void SetOffSidePlayer()
	{
		// Offside flags are left untouched during any throw-in state.
		if( actFSM == ACT_FSM.THROW_IN || actFSM == ACT_FSM.THROW_IN_IDLE || actFSM == ACT_FSM.THROW_IN_THROW )
		{
			return;
		}

		Player[] defenseTeam = null;
		Player[] offenseTeam = null;
		
		if( bMyTeam == true )
		{
			defenseTeam = enemy;
			offenseTeam = player;
		}
		else
		{
			defenseTeam = player;
			offenseTeam = enemy;
		}
		
		float second_min_positionX = 0;
		float min_positionX = 0;
		
		// The line starts at x = 0, so only defenders past halfway, and beyond the ball, can move
		// it. Each deeper defender pushes the previous minimum into second_min_positionX, so
		// visiting order matters: attacking left with the ball at -10, defenders met at -20 then
		// -35 give a line of -20, but met at -35 then -20 leave it at 0.
		min_positionX = 0;
		
		for(int i=10;i>=0;i--)
		{
			if ( bAttackDirectionIsLeft == true )
			{
				
				if ( defenseTeam[i].transform.localPosition.x < min_positionX ) 
				{
					if(defenseTeam[i].transform.localPosition.x < ball.transform.localPosition.x)	// 공보다 뒤쪽 사람은 오프사이드가 될 수 없다.
					{
						second_min_positionX = min_positionX;
						min_positionX = defenseTeam[i].transform.localPosition.x;
					}
				}
			}
			else
			{
				if ( defenseTeam[i].transform.localPosition.x > min_positionX ) 
				{
					if(defenseTeam[i].transform.localPosition.x > ball.transform.localPosition.x)	// 공보다 뒤쪽 사람은 오프사이드가 될 수 없다.
					{
						second_min_positionX = min_positionX;
						min_positionX = defenseTeam[i].transform.localPosition.x;
					}
				}
			}
			
			// Clears the flag on both teams for every index before the attacking side is re-marked
			// below.
			player[i].bOffSide = false;
			enemy[i].bOffSide = false;
		}
		
		// While a tutorial runs, every attacker is marked onside.
		bool bTutorialRunning = TutorialManager.Instance.isRunning();
		
		for(int i=0;i<11;i++)
		{
			if ( bAttackDirectionIsLeft == true )
			{
				if(bTutorialRunning==false) // 튜토리얼 중에는 폐지
				{
					// An attacker is offside only if strictly beyond both the line and the ball in
					// the attack direction.
					if ( offenseTeam[i].transform.localPosition.x < second_min_positionX // second_min_positionX 보다 x값이 작아야 한다.
						&& offenseTeam[i].transform.localPosition.x < ball.transform.localPosition.x	// ball보다 우측에 있어야함.
						)
					{
						offenseTeam[i].bOffSide = true;
					}
					else
					{
						offenseTeam[i].bOffSide = false;
					}
				}
				else
				{
					offenseTeam[i].bOffSide = false;
				}
			}
			else
			{
				if(bTutorialRunning==false) // 튜토리얼 중에는 폐지
				{
					if ( offenseTeam[i].transform.localPosition.x > second_min_positionX // second_min_positionX 보다 x값이 커야 한다.
						&& offenseTeam[i].transform.localPosition.x > ball.transform.localPosition.x	// ball보다 좌측에 있어야함.
						)
					{
						offenseTeam[i].bOffSide = true;
					}
					else
					{
						offenseTeam[i].bOffSide = false;
					}
				}
				else
				{
					offenseTeam[i].bOffSide = false;
				}
			}
		}
	}
	

	public bool CheckReadyState(int nMin, int nMax)
	{
		// Counts consecutive players from nMin in SS_MODE_IDLE and stops at the first one that is
		// not; an empty range (nMin >= nMax) returns true.
		int nCount = 0;
		for( int i=nMin; i<nMax; i++)
		{
			if( player[i].actFSM == Player.ACT_FSM.SS_MODE_IDLE )
				nCount ++;
			else
				break;		
		}
			
		if( nCount >= nMax-nMin )
			return true;
		else
			return false;
	}
	
	public bool CheckReadyState_WithPosition(bool bCheckAttacker, bool bCheckMidfielder, bool bCheckDefender)
	{
		// Returns false if any non-idle player has a checked position type; goalkeepers are never
		// checked, and all flags false always yields true.
		for( int i=0; i<11; i++)
		{
			if( player[i].actFSM != Player.ACT_FSM.SS_MODE_IDLE )
			{
				if( bCheckAttacker && player[i].myPositionType == Player.PositionType.ATTACK )
					return false;
				else if( bCheckMidfielder && player[i].myPositionType == Player.PositionType.MIDDLE )
					return false;
				else if( bCheckDefender && player[i].myPositionType == Player.PositionType.DEFENSE )
					return false;			
			}
		}
			
		return true;
	}
	
	public bool IsFlipX(bool checkMulti = false)
	{
		// Without an avatar, false is reported; in a multiplayer game with checkMulti,
		// multiGameFlip is used instead of the avatar flag.
		if( avatarComponent == null ) return false;
			
		if( checkMulti 
			&& MultiGameManager.IsMultiGame() )
		{
			return multiGameFlip;
		}
		
		return avatarComponent.bFlipX;
	}
	
	public void UpdateKeepAvatarCurrentDirectionPos(float keepTime = 0f, bool checkOwner = false)
	{
		// Skipped only when checkOwner is set and this player holds the ball.
		if( checkOwner == false || this.bOwnBall == false )
		{
			// Resetting to -1 before UpdateFaceDirection(true) lets the facing update run now.
			this.lastChangeFaceDirectionTime = -1;
			UpdateFaceDirection(true);
			
			this.keepDirectionAnimation = true;
			
			// The stored time plus minChangeFaceDirectionUpdateTime equals now plus keepTime: with
			// now 10, keepTime 1 and minimum 0.5 it stores 10.5, and 10.5 + 0.5 = 11.
			this.lastChangeFaceDirectionTime = MTime.time + keepTime - this.minChangeFaceDirectionUpdateTime;
		}
	}
	
	public bool IsSingleActionTouchMode()
	{
		if( ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE )
		{
			return true;
		}
		return false;
	}
	
	public bool IsSingleActionAnalogMode()
	{
		if( ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE )
		{
			return true;
		}
		return false;
	}
	
	public bool IsInterceptPossible(Vector3 destPos)
    {
		// Called on a defender, to test whether it can reach a ball passed from the ball's current
		// spot to destPos.
		Vector3 ballVec = destPos - ball.gameObject.transform.localPosition;
		
		float ballDist = ballVec.magnitude;
		
		ballVec.Normalize();
		
		//캐릭터의 현위치를 공 Vector에 내적해서 얻은 수치가 공간거리보다 적어야 한다.
		float dott = Vector3.Dot(destPos - this.gameObject.transform.localPosition , ballVec);
		// dott is this player's distance back from destPos along the pass line, and interceptPos
		// is the foot of the perpendicular from the player to that line.
		Vector3 interceptPos = destPos - ballVec*dott;

		// The foot must lie after the pass start, and the run must take no longer than the ball
		// does. Ball at the origin, dest at (20,0,0), player at (10,0,3): a 3-unit run at speed 6
		// takes 0.5 s, and 10 remaining units at ball speed 20 also take 0.5 s, so it returns
		// true. A zero-length pass gives dott 0 and returns false.
		if( dott < ballDist
			&& Vector3.Distance(interceptPos, this.gameObject.transform.localPosition)/GetCurrentSpeed() <= (ballDist-dott)/ball.passBallSpeed)
		{
			return true;
		}
		
		return false;
	}
	
	public bool Attacker_Pass()
	{
		// Defenders and goalkeepers return true without passing.
		if( myPositionType == PositionType.DEFENSE || myPositionType == PositionType.GOALKEEPER )
			return true;
		
		Player[] passingTarget = null;
		Player[] opponentTeam = null;

		if(bMyTeam == true)
		{
			passingTarget = player;
			opponentTeam = enemy;
		}
		else
		{
			passingTarget = enemy;
			opponentTeam = player;
		}
		
		List<int> goodPass = new List<int>();
		for( int i = 0; i < passingTarget.Length; ++i )
		{
			// Candidates are teammates other than this player whose PositionType value is not
			// greater than this player's.
			if( i != nMyIndex && passingTarget[ i ].myPositionType <= myPositionType )
			{
				bool badPass = false;
				
				for( int j = 0; j < opponentTeam.Length; ++j )
				{
					// A candidate is rejected if any opponent is within 6 meters of it or
					// IsInterceptPossible reports it can cut the pass.
					if( Vector3.Distance( passingTarget[ i ].transform.localPosition, opponentTeam[ j ].transform.localPosition ) < 6f * Ball.oneMeter.v
						|| opponentTeam[ j ].IsInterceptPossible( passingTarget[ i ].transform.localPosition ) )
					{
						badPass = true;

						break;
					}
				}
				
				if( badPass == false )
					goodPass.Add( i );
			}
		}
		
		
		if( goodPass.Count == 0 )
		{
			return false;
		}
		
		if( goodPass.Count > 0 )
		{
			for( int i = 0; i < goodPass.Count; ++i )
			{
				// Passes to the first safe candidate, in index order, with a larger absolute x
				// than the passer, or on a 3 percent roll per candidate, with a random bool
				// argument. True is returned even when no candidate qualified.
				if( Mathf.Abs( passingTarget[ goodPass[ i ] ].transform.localPosition.x ) > Mathf.Abs( passingTarget[ nMyIndex ].transform.localPosition.x )
				||	Random.Range( 0, 100 ) < 3 )
				{
					Attack_Pass( passingTarget[ goodPass[ i ] ], Random.Range(0, 2) < 1 ? true : false );
					
					break;
				}
			}
			
			return true;
		}
		

		return false;
	}
	
	public void SetLuckyBoyMark() 
	{
		// Each call spawns a new clover mark and adds the bonuses below again.
		LuckyMark = UnityEngine.Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/LuckyBoy_Clover"), Vector3.zero, Quaternion.identity) as GameObject;

		if (LuckyMark != null)
		{
			GameObject player_And_Ball = GameObject.Find("Player_And_Ball") as GameObject;

			if (player_And_Ball != null)
			{			
				if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
				{
					// The mark is parented to the face object only in the two minimap modes, and
					// only when a "Player_And_Ball" object exists.
					GameObject FaceObject = avatarComponent.GetFaceObject();

					if( FaceObject != null )
					{
						LuckyMark.transform.parent = FaceObject.transform;

						LuckyMark.transform.localPosition = new Vector3(  0 , -70 , 0 );

						LuckyMark.transform.localScale    = new Vector3(  2.80f , 2.80f , 1.50f );
					}

				}
				else if(GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
				{
					GameObject FaceObject = avatarComponent.GetFaceObject();
					
					if( FaceObject != null )
					{
						LuckyMark.transform.parent = FaceObject.transform;
						
						LuckyMark.transform.localPosition = new Vector3(  0 , -70 , 0 );

						LuckyMark.transform.localScale    = new Vector3(  2.80f , 2.80f , 1.50f );
					}
				}
			}
		}

		// Every card ability gets 3 plus the first deck value of the active multi-set deck for
		// effect type 5, if one exists.
		float addRate = 3f;
		
		GameManager.MultiSetDeckTable activeEffect = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(5);
	
		if( activeEffect != null )
		{
			addRate += activeEffect.deck_value[0];
		}

		playerInfo.cards_shoot_ability += addRate;
		playerInfo.cards_dribble_ability += addRate;
		playerInfo.cards_defensive_ability += addRate;
		playerInfo.cards_passing_ability += addRate;
		playerInfo.cards_speed_ability += addRate;
		playerInfo.cards_stamina_ability += addRate;
		playerInfo.cards_catch_ability += addRate;

		// Recomputes base abilities so the card bonuses take effect.
		playerInfo.UpdateBaseAbilities();
	}

	public void SetDefenseDifficulty(int difficulty)
	{
		// These defaults stand for goalkeepers and for any difficulty outside 1 to 5; every branch
		// leaves exactly one of the three flags set.
		this.bBallDefense = true;
		this.bLineDefense = false;
		this.bPersonDefense = false;

		switch(difficulty)
		{
		// Attackers always use ball defense; at difficulty 1 every position does too.
		case 1:
			{
				if(this.myPositionType == PositionType.ATTACK)
				{
					this.bBallDefense = true;
					this.bLineDefense = false;
					this.bPersonDefense = false;
				}
				else if(this.myPositionType == PositionType.MIDDLE)
				{
					this.bBallDefense = true;
					this.bLineDefense = false;
					this.bPersonDefense = false;
				}
				else if(this.myPositionType == PositionType.DEFENSE)
				{
					this.bBallDefense = true;
					this.bLineDefense = false;
					this.bPersonDefense = false;
				}
			}
			break;

		case 2:
			{
				if(this.myPositionType == PositionType.ATTACK)
				{
					this.bBallDefense = true;
					this.bLineDefense = false;
					this.bPersonDefense = false;
				}
				else if(this.myPositionType == PositionType.MIDDLE)
				{
					this.bBallDefense = false;
					this.bLineDefense = false;
					this.bPersonDefense = true;
				}
				else if(this.myPositionType == PositionType.DEFENSE)
				{
					this.bBallDefense = false;
					this.bLineDefense = false;
					this.bPersonDefense = true;
				}
			}
			break;

		// At difficulty 3, defenders whose position is "CB" hold the line and other defenders mark
		// players.
		case 3:
			{
				if(this.myPositionType == PositionType.ATTACK)
				{
					this.bBallDefense = true;
					this.bLineDefense = false;
					this.bPersonDefense = false;
				}
				else if(this.myPositionType == PositionType.MIDDLE)
				{
					this.bBallDefense = false;
					this.bLineDefense = false;
					this.bPersonDefense = true;
				}
				else if(this.myPositionType == PositionType.DEFENSE)
				{
					this.bBallDefense = false;
					if( playerInfo.position == "CB" )
					{
						this.bLineDefense = true;
						this.bPersonDefense = false;
					}
					else
					{
						this.bLineDefense = false;
						this.bPersonDefense = true;
					}
				}
			}
			break;

		case 4:
			{
				if(this.myPositionType == PositionType.ATTACK)
				{
					this.bBallDefense = true;
					this.bLineDefense = false;
					this.bPersonDefense = false;
				}
				else if(this.myPositionType == PositionType.MIDDLE)
				{
					this.bBallDefense = false;
					this.bLineDefense = false;
					this.bPersonDefense = true;
				}
				else if(this.myPositionType == PositionType.DEFENSE)
				{
					this.bBallDefense = false;
					this.bLineDefense = true;
					this.bPersonDefense = false;
				}
			}
			break;

		case 5:
			{
				if(this.myPositionType == PositionType.ATTACK)
				{
					this.bBallDefense = true;
					this.bLineDefense = false;
					this.bPersonDefense = false;
				}
				else if(this.myPositionType == PositionType.MIDDLE)
				{
					this.bBallDefense = false;
					this.bLineDefense = true;
					this.bPersonDefense = false;
				}
				else if(this.myPositionType == PositionType.DEFENSE)
				{
					this.bBallDefense = false;
					this.bLineDefense = true;
					this.bPersonDefense = false;
				}
			}
			break;
		}
	}
	
	public bool IsUnbeatable()
	{
		// A negative time disables the state; otherwise it lasts until MTime.time passes the
		// stored time.
		return ownerUnbeatableTime >= 0f && ownerUnbeatableTime >= MTime.time;
	}
}
