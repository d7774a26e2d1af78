/*
 * Extends the Player class with its action and state enums, helper types for clones, debuffs and
 * special states, and gameplay helpers that each frame's logic draws on. The helpers cover the
 * press-effect particle and the blind timer, ball taking and dribble setup, and a skill check
 * against opponents who are pressing. They also cover guide-line movement, speech balloons and the
 * tutorial gating that can freeze a player. Shared fields such as actFSM, bPressReady, blindTime
 * and guideLineList link these methods, and the ball and both team arrays are read throughout. In
 * a multi-game that is not in its set state, visual changes are queued to MultiGameManager instead
 * of applied locally.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Player : MonoBehaviour {
	public enum ACT_FSM {
		NONE,
		KICKOFF,
		IDLE,
		IDLE_DIR,
		MOVE,
		DRIBBLE,
		CHASE_BALL,
		IDLE_CUT_PASS,
		TRY_CUT_PASS,
		TRY_CUT_LOBBINGPASS,
		FAIL_CUT_PASS,
		PASS,
		CROSS_PASS,
		THROUGH_PASS,
		GROUND_PASS,
		LOBBING_PASS,
		RECEIVER,
		SHOOT,
		KICK_PLAYER,
		INTERRUPTED,

		TACKLEFALL,
		TACKLE,
		TACKLE_DODGE_JUMP,
		MOVING_SHOOT_TACKLE,
		MOVING_SHOOT_DIVING,

		PRESS,
		PRESS_FAIL,
		PRESS_FOUL,

		CATCHBALL,
		CATCHBALL_UP,
		CATCHBALL_DOWN,
		GOALKEEPER_FORWARDJUMP,
		PUNCHING_UP,
		PUNCHING_DOWN,
		PUNCHING,
		HANDLING,

		THROW_IN,
		THROW_IN_IDLE,
		THROW_IN_THROW,

		CORNER_KICK,

		FREE_KICK,

		PENALTY_KICK,

		FAIL,
		HALF_TIME,
		GAMEOVER,
		CELEBRATION_TIME,
		HEADING,
		HEADING_SHOOT,
		DIVING_HEADING_WAIT,
		DIVING_HEADING,
		DIVING_HEADING_SHOOT,

		BALL_TRAPPING,

		ROLL,
		TRIPLE_ROLL,
		PLAYER_EXPLOSION,
		PLAYER_STRUGGLING,
		PLAYER_ELECTRONIC_SHOCK,
		PLAYER_TAIL,

		NO_HEAD_THROW_IN,

		HIT_STRAIGHT_BALL_FRONT,
		HIT_STRAIGHT_BALL_BACK,
		HIT_STRAIGHT_BALL_BACK_FALL,

		WALL_PLAYER_1,
		WALL_PLAYER_2,
		WALL_PLAYER_3,
		WALL_PLAYER_JUMP,

		FLY_PLAYER_CATCH,

		// 	SS Mode
		SS_MODE_IDLE,

		// 	Skills
		SKILL_SEPARATOR,
		SKILL_MARSEILLE,
		SKILL_RAINBOW,
		SKILL_RAINBOW_RUN,
		SKILL_PHANTOM_DRIBBLE,
		SKILL_PHANTOM_DRIBBLE_RUN,
		SKILL_STEP_OVER,
		SKILL_STEP_OVER_RUN,
		SKILL_OVER_HEAD_KICK,
		SKILL_SCISSORS_KICK,
		SKILL_TURNING_KICK,
		SKILL_VOLLEY_KICK,
		SKILL_POWERPUNCHING,
		SKILL_CROSS_OVER_TRUN,

	};

	private enum Player_State {
		ATTACK = 0,
		DEFENSE = 1,
		ATTACK_EVENT = 2,
		DEFENSE_EVENT = 3, // 공수 보정이 다르기때문에 이벤트로만 따로 분류하자
		IDLE = 4,

		/// <summary>
		/// MAX follows IDLE, so it equals 5, the count of the states above it.
		/// </summary>
		MAX
	}

	public enum PositionType {
		ATTACK = 0,
		MIDDLE = 1,
		DEFENSE = 2,
		GOALKEEPER = 3,
	}

	//////////////////////////////////////////////////////////////////////////
	// structure

	public class PlayerCloneAvatar
	{
		public Vector3  clonePlayerPos;
		public GameObject   miniPlayerCloneObj;
		public AvatarComponent   avatarCloneComponent;

		public Vector3  cloneActionSrcPos;
		public Vector3  cloneActionDestPos;
		public float    cloneActionTime = -1f;
		public float    cloneActionEndTime = -1f;
		public float    cloneActionStartDelay = 0.5f;
		public float    cloneActionEndDelay = 0.5f;
		public float    cloneFadeOut = -1f;
		public bool     bDontChangeAnim = false;
	}

	/// <summary>
	/// One timed penalty on one ability, stored as both a flat value and a percent.
	/// </summary>
	public struct DebuffInfo
	{
		public float debuffTime;
		public PotentialManager.ABILITY_TYPE abilityType;
		public float debuffValue;
		public float debuffPercent;
	}

	/// <summary>
	/// Every value other than NONE is a distinct single bit, so several states can be OR'ed into
	/// one mask and tested one at a time.
	/// </summary>
	public enum SpecailState
	{
		NONE                                = 0, 
		PUMPKIN_FALL            = 0x00000001,
		PUMPKIN_STRUGGLE        = 0x00000002,
		FRANKEN_THROW_PLAYER    = 0x00000004,
		BOMB_EXPLOSION          = 0x00000008,
		FLY_PLAYER_BY_RUGBY_BALL= 0x00000010,
		TRIPLE_ROLL_BY_RUGBY    = 0x00000020,
		ELECTRONIC_SHOCK        = 0x00000040,
		OIL_STRUGGLE            = 0x00000080,
		OIL_FALL                = 0x00000100,
		TRIPLE_ROLL_BY_SPARTA   = 0x00000200,
		FLY_BY_SPARTA           = 0x00000400,
		PHARAOH_CURSE           = 0x00000800,
		PHARAOH_TORNADO         = 0x00001000,
		MUMMY_SCORPION          = 0x00002000,
		MUMMY_TACKLE            = 0x00004000,
		MUMMY_STUN              = 0x00008000,
		MUMMY_HEADBUTT          = 0x00010000,
	}

	/// <summary>
	/// Creates the press effect once, as a child of miniPlayerObj at 0.7 scale, and stops it at
	/// once so it starts hidden. Goalkeepers never get one, and a second call does nothing because
	/// pressActionEffect is already set. PlayPressEffect and StopPressEffect return early until
	/// this has found a ParticleSystem.
	/// </summary>
	public void InitPressEffect()
	{
		// 골키퍼면 표시하지 않는다
		if ( myPositionType == PositionType.GOALKEEPER )
		{
			return;
		}

		if ( pressActionEffect != null )
		{
			return;
		}
			
		GameObject effectPrefab = Resource.Load<GameObject>( "Graphic/Effect/Prefab/Press_EF" );
		if ( effectPrefab != null )
		{
			pressActionEffect = Instantiate( effectPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
			pressActionEffect.transform.parent = miniPlayerObj.transform;
			pressActionEffect.transform.localPosition = Vector3.zero;
			pressActionEffect.transform.localScale = Vector3.one * 0.7f;
			pressActionEffect.transform.localRotation = Quaternion.identity;
			pressActionEffectParticleSystemComp = pressActionEffect.GetComponentInChildren<ParticleSystem>();
			StopPressEffect();
		}
	}

	public void PlayPressEffect()
	{
		if ( pressActionEffectParticleSystemComp == null )
		{
			return;
		}

		// In a multi-game outside its set state, the particle is not driven here; a show request
		// goes to MultiGameManager. The key is nMyIndex for the own team and nMyIndex + 100 for
		// the other team, so both teams' indices stay distinct. multiShowPressEffect makes sure
		// one request is sent per change, not one per call.
		if ( MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState() )
		{
			if ( !multiShowPressEffect )
			{
				multiShowPressEffect = true;
				MultiGameManager.Instance.AddShowPressEffect ( bMyTeam ? nMyIndex : nMyIndex + 100 );
			}
		}
		else
		{
			if ( !pressActionEffectParticleSystemComp.isPlaying )
			{
				pressActionEffectParticleSystemComp.Play();
			}
		}
	}

	public void StopPressEffect()
	{
		if ( pressActionEffectParticleSystemComp == null )
		{
			return;
		}

		// Mirrors PlayPressEffect: it sends one hide request per change in a multi-game, and
		// otherwise stops the particle directly.
		if ( MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState() )
		{
			if ( multiShowPressEffect )
			{
				multiShowPressEffect = false;
				MultiGameManager.Instance.AddHidePressEffect ( bMyTeam ? nMyIndex : nMyIndex + 100 );
			}
		}
		else
		{
			if ( pressActionEffectParticleSystemComp.isPlaying )
			{
				pressActionEffectParticleSystemComp.Stop();
			}
		}
	}

	/// <summary>
	/// The effect stays visible while the player is press-ready, or while actFSM is PRESS or
	/// PRESS_FAIL, and is hidden in every other state.
	/// </summary>
	public void UpdatePressEffect()
	{
		if ( bPressReady || actFSM == ACT_FSM.PRESS || actFSM == ACT_FSM.PRESS_FAIL )
		{
			PlayPressEffect();
		}
		else
		{
			StopPressEffect();
		}
	}

	public void SetKickOffKicker( bool bSet )
	{
		bKickOffKicker = bSet;
	}

	/// <summary>
	/// The ball owner always gets dribble_speed, even while press-ready, because that check comes
	/// first. A press-ready player without the ball gets move_speed scaled by a formula value, and
	/// every other player gets plain move_speed.
	/// </summary>
	public float GetCurrentSpeed()
	{
		if ( ball != null && ball.owner == this )
		{
			return playerInfo.dribble_speed;
		}

		// 내가 프레스중일 때 프레스 능력치를 올려줌
		if ( bPressReady )
		{
			return playerInfo.move_speed * GameManager.Instance.fm._100301.v; 
		}

		return playerInfo.move_speed;
	}

	public enum SS_ACT_FSM
	{
		SS_IDLE,
		/// <summary>
		/// NONE and NON_SS are aliases of SS_IDLE, which is 0. The members after them count up from
		/// 1, so any value above 0 means an SS action is active.
		/// </summary>
		NONE = SS_IDLE,		// 필살기 모드 아님 (SS_IDLE 과 같은 값)
		NON_SS = SS_IDLE,
		// make up for goalkeeper
		SS_BACK_toGoalKeeper,
		SS_MOVE_toOffSideLine,
		SS_REACH_atOffSideLine,
		SS_PASS_toSomeone,

		SS_RECEIVED_Ball,
		SS_DRIBBLE_inPenaltyBox,
		SS_SHOOT,
		SS_PASS_toDefender,
		// back and forth for middle players and move forward
		SS_MOVE_toOffSideLine2,
		SS_REACH_atOffSideLine2,
		SS_PASS_toSomeone2,
		SS_PASS_toDefender2,
		SS_PASS_LOGNTHRU,
		// 역습 하면 상대편 골키퍼가 공을 넘겨줌 그리고 미드필더나 공격수가 뛰어들어감
		SS_COUNTERATTACK,
		// clear mode
		SS_CLEAR,
	}

	/// <summary>
	/// Sides are compared by attack direction only; a null argument gives false. The instance
	/// itself plays no part in the result.
	/// </summary>
	public bool areTheyTheSameSide( Player player1, Player player2 )
	{
		if ( player1 == null || player2 == null )
		{
			return false;
		}

		return player1.bAttackDirectionIsLeft == player2.bAttackDirectionIsLeft;
	}

	/// <summary>
	/// The halfway line is x = 0. A ball exactly on it counts as not crossed for either direction.
	/// </summary>
	public bool crossedHalfLineBall()
	{
		float ballX = ball.transform.localPosition.x;
		if ( bAttackDirectionIsLeft )
		{
			return ballX < 0f;
		}

		return ballX > 0f;
	}

	public void SetThrowInPlayer( float set_time )
	{
		// Puts the player into THROW_IN_IDLE at its current position for set_time, and sets the
		// ball to its throw-in idle height.
		SetActionInfo( set_time, 0f, 0f, true, ACT_FSM.THROW_IN_IDLE, Vector3.zero, gameObject.transform.localPosition, false );
		ball.robbing_Height = ball.throwinIdleBaseBallRobbingHeight;
	}

	//////////////////////////////////////////////////////////////////////////

	public void SetBlindTime( float setTime )
	{
		// Mathf.Max keeps the later end time, so a shorter call never cuts an existing blind
		// short. For example, at time 10 with blindTime 12, SetBlindTime(1) leaves it at 12.
		blindTime = Mathf.Max( blindTime, MTime.time + setTime );
	}

	private void UpdateBlindTime()
	{
		// Any negative blindTime means no blind is active. Once the end time has passed it is
		// reset to -1, which CanMove reads as free to move.
		if ( blindTime >= 0 && blindTime < MTime.time )
		{
			blindTime = -1;
		}
	}

	public bool CanMove()
	{
		return blindTime < 0;
	}

	//////////////////////////////////////////////////////////////////////////

	private void CheckPotential()
	{
		// Tries a breakthrough skill for the ball owner against a pressing defender in front of
		// it. Each early return stops the attempt: an action still running, not owning the ball,
		// no table, table values that don't match, the potential not allowed, or cooldown.
		if ( actionTime >= 0 )
		{
			// 기술을 쓸 수 없는 상황
			return;
		}

		if ( ball.owner != this )
		{
			return;
		}

		// 기본적인 상황
		if ( myPotentialTable == null )
		{
			return;
		}

		if ( myPotentialTable.exercisetime != 17 )
		{
			return;
		}

		if ( myPotentialTable.type != 1 )
		{
			return;
		}

		if( !CanTryUsePotential() )
		{
			return;
		}

		if( IsPotenCooltime() )
		{
			return;
		}

		bool bPotentialGauge = false;
		// The gauge applies only to the own team, in SINGLE_MINIMAP_MODE, and when the table's
		// useGauge is 1. In every other case the gauge is not checked at all.
		if( bMyTeam )
		{
			// 상황별로 나누기
			if( myPotentialTable.useGauge == 1 && GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE )
			{
				bPotentialGauge = true;
			}
		}

		// 게이지가 부족한 경우
		if( bPotentialGauge && PotentialGaugeData.Instance != null && !PotentialGaugeData.Instance.IsUsablePotentail())
		{
			return;
		}

		Player[] opponentTeam = new Player[11];
		if ( bMyTeam )
		{
			opponentTeam = enemy;
		}
		else
		{
			opponentTeam = player;
		}

		// The distances are squared so they can be compared with sqrMagnitude without a square
		// root. With oneMeter M, a defender qualifies when its squared distance lies strictly
		// between 4M² and 16M², that is between 2 and 4 meters.
		float closeMeter = 2.0f * Ball.oneMeter.v;
		float farMeter = 4.0f * Ball.oneMeter.v;

		// MagnitudeSQR로 연산량을 줄이기 위해..
		closeMeter *= closeMeter;
		farMeter *= farMeter;

		Vector3 dir = lastDirection;
		dir.Normalize();

		for ( int i = 0; i < 11; i++ )
		{
			Player opponentDefender = opponentTeam[i];

			if ( !opponentDefender.bPressReady )
			{
				continue;
			}

			Vector3 contVector = opponentDefender.gameObject.transform.localPosition - this.gameObject.transform.localPosition;
			float distSqr = contVector.sqrMagnitude;
			if ( distSqr > closeMeter && distSqr < farMeter )
			{
				// 정면에 있는지 판단.하자
				// 코사인 60도의 값이자 내적 조건
				float dot = Vector3.Dot( dir, contVector.normalized );

				// The facing direction and the unit offset to the defender are both normalized, so
				// their dot product is the cosine of the angle between them. The defender counts
				// as in front when this exceeds cos60.
				if ( dot > cos60 )
				{	
					PotentialManager.POTENTIAL_TYPE retType = PotentialManager.Instance.UsePotential( this, opponentDefender, PotentialManager.POTENTIAL_TYPE.BREAKTHROUGH_BY_PRESS, false, true );
					if ( retType != PotentialManager.POTENTIAL_TYPE.NONE )
					{
						PotentialManager.Instance.ShowCutin( this, opponentDefender, retType );
					}
					// Only the first qualifying defender is tried; the loop stops whether or not
					// UsePotential returned a skill.
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns false as soon as any non-goalkeeper opponent lies inside the cos60 front cone,
	/// however far away it is. It returns true only when none of the 11 do.
	/// </summary>
	public bool IsNoFrontDefender()
	{
		Player[] opponentTeam = new Player[11];
		if ( bMyTeam )
		{
			opponentTeam = enemy;
		}
		else
		{
			opponentTeam = player;
		}

		Vector3 dir = lastDirection;
		dir.Normalize();

		for ( int i = 0; i < 11; i++ )
		{
			Player opponentDefender = opponentTeam[i];

			if ( opponentDefender.myPositionType == PositionType.GOALKEEPER )
			{
				continue;
			}

			Vector3 contVector = opponentDefender.gameObject.transform.localPosition - this.gameObject.transform.localPosition;
			float distSqr = contVector.sqrMagnitude;

			// 정면에 있는지 판단.하자
			// 코사인 60도의 값이자 내적 조건
			float dot = Vector3.Dot( dir, contVector.normalized );

			if ( dot > cos60 )
			{
				return false;
			}
		}

		return true;
	}

	//////////////////////////////////////////////////////////////////////////

	public virtual void OwnBall( int applyDelayType )
	{
		// Takes the ball. Any SS state above 0 drops into SS_MODE_IDLE, and all other states into
		// IDLE.
		bOwnBall = true;
		controlDestPos = gameObject.transform.localPosition;

		if ( ssActFSM > 0 )
		{
			SetAct( ACT_FSM.SS_MODE_IDLE );
		}
		else
		{
			SetAct( ACT_FSM.IDLE );
		}

		FormulaValue fm = GameManager.Instance.fm;
		// applyDelayType 2 holds actFSMTime for pass_delay scaled by a formula value, 1 holds it
		// for plain pass_delay, and any other value adds no hold. Mathf.Max never shortens a hold
		// that is already longer.
		if ( applyDelayType == 2 )
		{
			actFSMTime = Mathf.Max( actFSMTime, MTime.time + playerInfo.tableOriginCardInfo.pass_delay * fm._108101.v );
		}
		else if ( applyDelayType == 1 )
		{
			actFSMTime = Mathf.Max( actFSMTime, MTime.time + playerInfo.tableOriginCardInfo.pass_delay );
		}

		SetAttack( false );

 		dribbleBaseMyPosType = (int)PositionType.MIDDLE;

		dribbleFinalDestPoint1 = -1;
		dribbleFinalDestPoint2 = -1;

		dribbleIgnoreDefender = false;

		crosspassTargetIndex = -1;
		// The base range is taken from dribble_ability through two formula values, in meters. A
		// random jitter of -1 to +2 meters is added and the result is clamped to 0 to 10 meters.
		// For example, a 4 m base becomes 3 to 6 m, and a 9.5 m base is capped at 10 m.
		dribbleDetectRange = (playerInfo.dribble_ability + fm._100601.v) / fm._100602.v * Ball.oneMeter.v;
		dribbleDetectRange = Mathf.Clamp( dribbleDetectRange + Random.Range( -1.0f, 2.0f )*Ball.oneMeter.v, 0.0f, 10.0f*Ball.oneMeter.v );

		RugbyPlayer rugbyPlayer = GetSpecialPlayer<RugbyPlayer>();
		if ( rugbyPlayer != null )
		{
			rugbyPlayer.OwnBall();
		}

		SpartaPlayer spartaPlayer = GetSpecialPlayer<SpartaPlayer>();
		if ( spartaPlayer != null )
		{
			spartaPlayer.OwnBall();
		}
	}

	//////////////////////////////////////////////////////////////////////////

	public bool CheckNearEnemyTryCutLobbingpass()
	{
		Player[] opponentTeam = null;
		if ( bMyTeam )
		{
			opponentTeam = enemy;
		}
		else
		{
			opponentTeam = player;
		}

		for ( int i = 0; i < 11; i++ )
		{
			// Counts only an opponent in TRY_CUT_LOBBINGPASS whose position equals prevPosition,
			// meaning it is standing still. Despite the method's name, distance to this player is
			// not checked.
			if ( opponentTeam[i].actFSM == ACT_FSM.TRY_CUT_LOBBINGPASS && opponentTeam[i].prevPosition == opponentTeam[i].transform.localPosition )
			{
				return true;
			}
		}

		return false;
	}

	public bool CheckNearEnemyReceiver()
	{
		Player[] opponentTeam = null;
		if ( bMyTeam )
		{
			opponentTeam = enemy;
		}
		else
		{
			opponentTeam = player;
		}

		for ( int i = 0; i < 11; i++ )
		{
			// Uses the same rule as CheckNearEnemyTryCutLobbingpass, but for opponents that are
			// stationary in the RECEIVER state.
			if ( opponentTeam[i].actFSM == ACT_FSM.RECEIVER && opponentTeam[i].prevPosition == opponentTeam[i].transform.localPosition )
			{
				return true;
			}
		}

		return false;
	}

	//////////////////////////////////////////////////////////////////////////
	// 

	public void RefereeTime()
	{
		// Clears the blind, the mini-player height and the debuffs, and forwards the referee pause
		// to every special player component.
		blindTime = -1;

		miniPlayerObjHeight = 0;

		ClearDebuff();

		for ( int i = 0; i < specialPlayer.Count; i++ )
		{
			specialPlayer[i].RefereeTime();
		}

		// 할로윈 마스크가 하나만 씌우기 위해.
		if ( nMyIndex == 0 && specialMask != null )
		{
			specialMask.RefereeTime();
		}
	}

	public T GetSpecialPlayer<T>() where T : SpecialBasePlayer
	{
		T returnValue = null;

		for ( int i = 0; i < specialPlayer.Count; i++ )
		{
			// The type must match exactly, so a subclass of T is not returned. The first match
			// wins, and null means there is none.
			if ( specialPlayer[i].GetType() == typeof ( T ) )
			{
				returnValue = specialPlayer[i] as T;
				break;
			}
		}
		
		return returnValue;
	}

	public T GetSpecialMask<T>() where T : MaskBase
	{
		T returnValue = null;
		if ( specialMask != null )
		{
			// The as cast gives null when the mask is not a T, just as it does when there is no
			// mask.
			returnValue = specialMask as T;
		}

		return returnValue;
	}

	public enum Pass_Direction
	{
		Forward_Pass = 0,
		Cross_Pass,
		Back_Pass,
	}

	public bool IsUsableVolleyPotential()
	{
		if ( myPotentialTable == null )
		{
			return false;
		}

		// Opponents pass as soon as the table matches. For the own team the gauge is checked when
		// it applies, and otherwise a random roll is made.
		if ( myPotentialTable.actionType != 15 )
		{
			return false;
		}

		if ( !bMyTeam )
		{
			return true;
		}

		bool bPotentialGauge = false;

		if( myPotentialTable.useGauge == 1 && GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE )
		{
			bPotentialGauge = true;
		}

		// 게이지가 부족한 경우
		if( bPotentialGauge && PotentialGaugeData.Instance != null && !PotentialGaugeData.Instance.IsUsablePotentail())
		{
			return false;
		}

		if( !bPotentialGauge )
		{
			// The integer Random.Range gives 0 to 99. The check fails when the roll is at or above
			// the mode's probability, so probability 30 passes on rolls 0 to 29, a 30% chance.
			// Game modes other than the two named ones always pass.
			int prob = Random.Range( 0, 100 );
			if ( ( GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && prob >= myPotentialTable.probabilitySingleMode ) || ( GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE && prob >= myPotentialTable.probabilityBattleMode ) )
			{
				return false;
			}
		}

		return true;
	}



	/// <summary>
	/// Replaces the whole line with a copy of lineList. A null list is ignored and the old line is
	/// kept.
	/// </summary>
	public void SetGuideLine( ref List<Vector2> lineList )
	{
		if ( lineList == null )
		{
			return;
		}

		ResetGuideLine();

		for ( int i = 0; i < lineList.Count; i++ )
		{
			guideLineList.Add( lineList[i] );
		}
	}

	public void AddGuideLinePoint( Vector3 addPos )
	{
		guideLineList.Add( addPos );
	}
	public int GetGuideLinePointCount()
	{
		return guideLineList.Count;
	}
	public void ResetGuideLine()
	{
		currentGuideLineIndex = 0;
		guideLineList.Clear();
	}

	/// <summary>
	/// Walks moveDis along the line, consuming points as it goes. Each point's distance is measured
	/// from the player's current position, not from the previous point. For example, at the origin
	/// with moveDis 5, a point 3 away is consumed and 2 remains; if the next point is 10 away, the
	/// result is 2 units toward it. When every point is consumed, the last point removed is
	/// returned, and an empty line returns the current position.
	/// </summary>
	public Vector3 GetCurrentPosByGuideLine( float moveDis )
	{
		if ( guideLineList.Count <= 0 )
		{
			return gameObject.transform.localPosition;
		}

		Vector3 subvec;
		Vector3 direction;
		Vector3 returnPos = gameObject.transform.localPosition;

		while ( guideLineList.Count > 0 )
		{
			subvec = guideLineList[0] - gameObject.transform.localPosition;
			float distBetweenMENDest = subvec.magnitude;
			returnPos = guideLineList[0];
			
			if ( moveDis > distBetweenMENDest )
			{
				moveDis -= distBetweenMENDest;
				guideLineList.RemoveAt(0);
			}
			else
			{
				direction = subvec.normalized;
				returnPos = gameObject.transform.localPosition + direction * moveDis;
				break;
			}
		}
		
		return returnPos;
	}

	//////////////////////////////////////////////////////////////////////////
	// Balloon
	//////////////////////////////////////////////////////////////////////////
	public void ShowBalloonSpeech( string text )
	{
		// A multi-game outside its set state forwards the text with the team-encoded index and
		// shows nothing locally.
		if ( MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState() )
		{
			MultiGameManager.Instance.AddPlayerBalloonSpeech ( text,  bMyTeam ? nMyIndex : nMyIndex + 100 );
			return;
		}

		CheckLoadPlayerBallonSpeech();
		if ( playerBalloonSpeech != null )
		{
			playerBalloonSpeech.ShowText( text );
		}
	}

	public void HideBalloonSpeech()
	{
		if ( playerBalloonSpeech != null )
		{
			playerBalloonSpeech.HideText();
		}
	}

	void CheckLoadPlayerBallonSpeech()
	{
		if ( playerBalloonSpeech == null )
		{
			// The balloon is created at most once and kept. It is parented under the object named
			// PotentialNamePanel and linked back to this player.
			GameObject playerBalloonPrefab = Resource.Load<GameObject>( "Prefabs/BattleLeagueMode/PlayerBalloon" );
			if ( playerBalloonPrefab != null )
			{
				GameObject newbj = Instantiate( playerBalloonPrefab ) as GameObject;
				newbj.transform.parent = GameObject.Find( "PotentialNamePanel" ).transform;
				newbj.transform.localPosition = Vector3.zero;
				newbj.transform.localScale = Vector3.one;
				newbj.transform.localRotation = Quaternion.identity;
				newbj.SetActive( true );
				playerBalloonSpeech = newbj.GetComponent<PlayerBalloonSpeech>();
				playerBalloonSpeech.myPlayer = this;
			}
		}
	}

	// 튜토리얼
	protected bool CheckTutorials()
	{
		// A true result means a tutorial step has frozen this player for the frame, leaving only
		// mini info and facing refreshed. The || operator stops at the first check that returns
		// true.
		return ( CheckTutorialIntro() || CheckTutorialTouch() || CheckTutorialPass() || CheckTutorialCross() );
	}

	private bool CheckTutorialIntro()
	{
		if ( false == TutorialManager.Instance.isRunning() )
		{
			return false;
		}

		// If the INTRO progress is -1, the INTRO2 progress is used in its place.
		int progress = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO);
		if( -1 == progress )
		{
			progress = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2);
		}

		// Step 7 puts no limit on the player, just like any step not listed.
		if(7 == progress)
		{
		}
		else if(1 == progress)
		{
			// 플에이어가 움직임조동불가능
			UpdateMiniPlayerInfo();
			UpdateFaceDirection( false );
			
			return true;
		}
		else if(2 == progress)
		{
			if(ball.owner != this)
			{
				// 플에이어가 움직임조동불가능
				UpdateMiniPlayerInfo();
				UpdateFaceDirection( false );
				
				return true;
			}

			Vector3 pos = this.gameObject.transform.localPosition;
			// The owner is kept in the central half of each axis, between minus and plus half of
			// the half-size. Every player that isn't the owner is frozen.
			pos.x = Mathf.Clamp(pos.x, -ball.fieldHalfSizeX.v * 0.5f, ball.fieldHalfSizeX.v * 0.5f);
			pos.z = Mathf.Clamp(pos.z, -ball.fieldHalfSizeZ.v * 0.5f, ball.fieldHalfSizeZ.v * 0.5f);
			transform.localPosition = pos;
		}
		else if(3 == progress)
		{
			if(ball.owner != this)
			{
				// 플에이어가 움직임조동불가능
				UpdateMiniPlayerInfo();
				UpdateFaceDirection( false );
				
				return true;
			}

			Vector3 pos = this.gameObject.transform.localPosition;
			pos.x = Mathf.Clamp(pos.x, -ball.fieldHalfSizeX.v * 0.5f, ball.fieldHalfSizeX.v * 0.5f);
			pos.z = Mathf.Clamp(pos.z, -ball.fieldHalfSizeZ.v * 0.5f, ball.fieldHalfSizeZ.v * 0.5f);
			transform.localPosition =pos;
		}
		else if(4 == progress)
		{
			if(ball.owner != this)
			{
				// 플에이어가 움직임조동불가능
				UpdateMiniPlayerInfo();
				UpdateFaceDirection( false );
				
				return true;
			}

			Vector3 pos = this.gameObject.transform.localPosition;
			// In step 4 the owner may only move from the halfway line forward to 2 meters short of
			// the right goal area's x.
			pos.x = Mathf.Clamp(pos.x, 0, ball.rightGoalArea.x - 2 * Ball.oneMeter.v );
			pos.z = Mathf.Clamp(pos.z, -ball.fieldHalfSizeZ.v * 0.5f, ball.fieldHalfSizeZ.v * 0.5f);
			transform.localPosition =pos;
		}
		else if(5 == progress)
		{
			bool isEligibility = false;

			// The player pressing in the zoom camera is never frozen in this step. Any other
			// player must be the own team's ball owner and the tutorial's action player.
			if(ZoomCameraController.pressDefensePlayer == this && ZoomCameraController.pressedPressState == true)
			{
				isEligibility = true;
			}

			if(true == isEligibility)
			{
			}
			else
			{
				if(ball.owner != this || bMyTeam != true || TutorialSingleGamePlay.Instance.actionPlayer != this)
				{
					// 플레이어가 움직임이 조종불가능
					UpdateMiniPlayerInfo();
					UpdateFaceDirection( false );
			
					return true;
				}
			}

			Vector3 pos		= this.gameObject.transform.localPosition;
			pos.x = Mathf.Clamp(pos.x, -ball.fieldHalfSizeX.v * 0.5f, ball.fieldHalfSizeX.v * 0.5f);
			pos.z = Mathf.Clamp(pos.z, -ball.fieldHalfSizeZ.v * 0.5f, ball.fieldHalfSizeZ.v * 0.5f);
			transform.localPosition = pos;
		}
		else if(6 == progress)
		{
			Vector3 pos1	= this.transform.localPosition;
			Rect rect		= new Rect(-ball.fieldHalfSizeX.v, -ball.fieldHalfSizeZ.v, ball.fieldSizeX.v, ball.fieldSizeZ.v);
			Vector2 posVec	= new Vector2(pos1.x, pos1.z);

			// A player is frozen unless it is on the own team, is the action player, and lies
			// inside the full field rectangle; those that pass are then clamped to the central
			// half.
			if(	bMyTeam != true || 
				TutorialSingleGamePlay.Instance.actionPlayer != this ||
				false == rect.Contains(posVec)
				)
			{
				// 플에이어가 움직임조동불가능
				UpdateMiniPlayerInfo();
				UpdateFaceDirection( false );
		
				return true;
			}

			
			
			Vector3 pos		= this.gameObject.transform.localPosition;
			pos.x = Mathf.Clamp(pos.x, -ball.fieldHalfSizeX.v * 0.5f, ball.fieldHalfSizeX.v * 0.5f);
			pos.z = Mathf.Clamp(pos.z, -ball.fieldHalfSizeZ.v * 0.5f, ball.fieldHalfSizeZ.v * 0.5f);
			this.gameObject.transform.localPosition = pos;
		}
		else if(-2 == progress)
		{
			// 플에이어가 움직임조동불가능
			UpdateMiniPlayerInfo();
			UpdateFaceDirection( false );

			return true;
		}

		return false;
	}

	private bool CheckTutorialTouch()
	{
		// Unlike the other checks, this one reads TOUCH_CONTROL progress without first checking
		// that the tutorial is running.
		int progress = TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL);

		if(1 == progress)
		{
			// 플레이어가 움직임조종불가능
			
			UpdateMiniPlayerInfo();
			UpdateFaceDirection( false );
			
			return true;
		}
		else if(33 == progress)
		{
			if(false == bMyTeam || ball.owner != this)
			{
				// 플레이어가 움직임조종불가능

				UpdateMiniPlayerInfo();
				UpdateFaceDirection( false );
				
				return true;
			}
		}
		else if(43 == progress)
		{
			if(false == bMyTeam || ball.owner != this)
			{
				// 플에이어가 움직임조종불가능

				UpdateMiniPlayerInfo();
				UpdateFaceDirection( false );
				
				return true;
			}
		}
		else if(53 == progress)
		{
			bool isEligibility = false;
			
			if(ZoomCameraController.pressDefensePlayer == this && ZoomCameraController.pressedPressState == true)
			{
				isEligibility = true;
			}
			
			if(true == isEligibility)
			{
			}
			else
			{
				if(ball.owner != this || bMyTeam != true || TutorialSingleGamePlay.Instance.actionPlayer != this)
				{
					// 플레이어가 움직임이 조종불가능
					UpdateMiniPlayerInfo();
					UpdateFaceDirection( false );
					
					return true;
				}
			}

			Vector3 pos = this.gameObject.transform.localPosition;
			pos.x = Mathf.Clamp(pos.x, -ball.fieldHalfSizeX.v * 0.5f, ball.fieldHalfSizeX.v * 0.5f);
			pos.z = Mathf.Clamp(pos.z, -ball.fieldHalfSizeZ.v * 0.5f, ball.fieldHalfSizeZ.v * 0.5f);
			this.gameObject.transform.localPosition = pos;
		}
		else if(63 == progress)
		{
			bool isEligibility = false;
			Rect rect = new Rect(-ball.fieldHalfSizeX.v, -ball.fieldHalfSizeZ.v, ball.fieldSizeX.v, ball.fieldSizeZ.v);
			Vector2 posVec = new Vector2(this.transform.localPosition.x, this.transform.localPosition.z);
			// The nested checks let an own-team player move only while it is inside the full field
			// bounds, edges included.
			if ( bMyTeam )
			{
				if ( transform.localPosition.x >= -ball.fieldHalfSizeX.v )
				{
					if ( transform.localPosition.x <= ball.fieldHalfSizeX.v )
					{
						if ( transform.localPosition.z >= -ball.fieldHalfSizeZ.v )
						{
							if ( transform.localPosition.z <= ball.fieldHalfSizeZ.v )
							{
								isEligibility = true;
							}
						}
					}
				}
			}

			if( false == isEligibility || TutorialSingleGamePlay.Instance.actionPlayer != this)
			{
				// 플에이어가 움직임조동불가능

				UpdateMiniPlayerInfo();
				UpdateFaceDirection( false );

				return true;
			}

			Vector3 pos = this.gameObject.transform.localPosition;
			pos.x = Mathf.Clamp(pos.x, -ball.fieldHalfSizeX.v * 0.5f, ball.fieldHalfSizeX.v * 0.5f);
			pos.z = Mathf.Clamp(pos.z, -ball.fieldHalfSizeZ.v * 0.5f, ball.fieldHalfSizeZ.v * 0.5f);
			this.gameObject.transform.localPosition = pos;
		}

		return false;
	}

	private bool CheckTutorialPass()
	{
		bool bReturnFlag = false;

		if( TutorialManager.Instance.isRunning())
		{
			// Applies only while the PASS category is the current one. Steps 2 to 4 clamp the ball
			// owner or the pressing player and freeze everyone else.
			if( TutorialManager.Instance.category == Tutorial.Category.PASS )
			{
				int progress = TutorialManager.Instance.GetProperty(Tutorial.Category.PASS);

				switch(progress)
				{
				case 1:
					{
						UpdateMiniPlayerInfo();
						UpdateFaceDirection( false );

						bReturnFlag = true;
					}
					break;
				case 2:
				case 3:
				case 4:
					{
						if( ball.owner == this || ZoomCameraController.pressDefensePlayer == this )
						{
							Vector3 pos	= this.gameObject.transform.localPosition;
							pos.x = Mathf.Clamp(pos.x, -ball.fieldHalfSizeX.v * 0.5f, ball.fieldHalfSizeX.v * 0.5f);
							pos.z = Mathf.Clamp(pos.z, -ball.fieldHalfSizeZ.v * 0.5f, ball.fieldHalfSizeZ.v * 0.5f);
							this.gameObject.transform.localPosition =pos;
						}
						else
						{
							// 플레이어가 움직임이 조종불가능
							UpdateMiniPlayerInfo();
							UpdateFaceDirection( false );
			
							bReturnFlag = true;
						}
					}
					break;
				}
				
			}
		}

		return bReturnFlag;
	}

	private bool CheckTutorialCross()
	{
		bool bReturnFlag = false;

		if(TutorialManager.Instance.isRunning())
		{
			if(TutorialManager.Instance.category == Tutorial.Category.CROSS)
			{
				int progress = TutorialManager.Instance.GetProperty(Tutorial.Category.CROSS);

				// Steps 1, 3, 4, 5 and 8 freeze everyone. Step 2 frees only the ball owner and
				// step 6 only the pressing player, while step 7 and any step not listed leave the
				// player free.
				switch(progress)
				{
				case 1:
					{
						UpdateMiniPlayerInfo();
						UpdateFaceDirection( false );

						bReturnFlag = true;
					}
					break;
				case 2:
					if(ball.owner != this)
					{
						UpdateMiniPlayerInfo();
						UpdateFaceDirection( false );
						
						bReturnFlag = true;
					}
					break;
				case 3:
					UpdateMiniPlayerInfo();
					UpdateFaceDirection( false );

					bReturnFlag = true;
					break;
				case 4:
					UpdateMiniPlayerInfo();
					UpdateFaceDirection( false );

					bReturnFlag = true;
					break;
				case 5:
					UpdateMiniPlayerInfo();
					UpdateFaceDirection( false );

					bReturnFlag = true;
					break;
				case 6:
					{
						if(ZoomCameraController.pressDefensePlayer != this)
						{
							UpdateMiniPlayerInfo();
							UpdateFaceDirection( false );
							
							bReturnFlag = true;
						}
					}
					break;
				case 8:
					UpdateMiniPlayerInfo();
					UpdateFaceDirection( false );

					bReturnFlag = true;
					break;
				}
			}
		}

		return bReturnFlag;
	}
}
