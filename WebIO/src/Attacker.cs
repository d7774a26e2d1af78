/*
 * Implements an attacking player type that tags itself as ATTACK in Awake and runs its field AI
 * from Update. Update runs the AI only when the game is playing, a game mode is set and, in
 * multiplayer, this client is the master and no big-match replay is running. After the per-frame
 * attack and defense AI, Update records the current position and the last non-zero movement
 * direction. GetRealAttackTeamMoveRect gives the x/z rectangle the attacker may roam in. It starts
 * as a box around the formation attack point and is then reshaped near the goal or past halfway,
 * and limited by the offside-line enemy.
 */
using UnityEngine;

/// <summary>
/// 공격형 선수들은 공격에 치중한다.
/// 공격형 수비수들도 이 클래스를 따른다.
/// </summary>

public class Attacker : Player
{
	#region methods
	//----------------------------------------------------------
	//
	// Behaviour Functions
	// 
	//----------------------------------------------------------

	//----------------------------------------------------------
	public override void Awake()
	{
		// Shared Player setup runs first, then the position type is set on top of it.
		base.Awake();

		myPositionType = PositionType.ATTACK;
	}
	
	//----------------------------------------------------------
	public override void Start()
	{
		base.Start();
		
	}

	//----------------------------------------------------------
	public override void Update()
	{
		if(!GameManager.Instance.gamePlay) return;

		if(GameManager.Instance.gameMode == GameManager.GameMode.NOTHING)  return;

		// In a multiplayer game only the master drives the AI, and not during a big-match replay;
		// other clients return before MustUpdate.
		if (MultiGameManager.IsMultiGame()) 
		{
			if (!MultiGameManager.MultiGameMaster() || MultiGameManager.IsBigMatchReplay())
			{
				return;			
			}
		}

		// MustUpdate sits before the tutorial, noUpdate and set-piece checks, so it runs every
		// frame that passes the game-state gates even when the AI below is skipped.
		MustUpdate();

		if(CheckTutorials()) return;

		if (noUpdate) return;

		// While a goal kick, corner kick or throw-in is pending, the player is not moved by its
		// own AI.
		if(ball.bWaitGoalKick || ball.bWaitCornerKick || ball.bWaitThrowIn) return;

		// When the zoom camera controller reports it handled this player, the rest of the update
		// is skipped for this frame.
		if (ZoomCameraController.PlayerUpdate(this)) {
			return;
		}
		
		base.Update();
		
		UpdateAttackAI();

		UpdateDefenseAI();

		UpdateMiniPlayerInfo();

		UpdateFaceDirection(false);

		controlDestPos = gameObject.transform.localPosition;
		
		// A zero difference from prevPosition leaves lastDirection unchanged, so a player standing
		// still keeps its last heading.
		Vector3 pos = gameObject.transform.localPosition - prevPosition;
		if (pos != Vector3.zero)
		{
			lastDirection = pos;
		}
		
	}

	/// <summary>
	/// Results come back through the ref parameters. The base box is the formation attack point
	/// plus or minus (formation boundary + player extension) on each axis; e.g. attack x 10,
	/// boundary 5, extension 1 gives x from 4 to 16.
	/// </summary>
	public override void GetRealAttackTeamMoveRect(bool bInCrossZone
														, ref float startXPos, ref float endXPos, ref float startZPos, ref float endZPos )
	{
		FormulaValue _f = GameManager.Instance.fm;
		
		startXPos = GetFormationMoveAttackX() - (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
		endXPos = GetFormationMoveAttackX() + (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
		
		startZPos = GetFormationMoveAttackZ() - (formation.move_attack_boundary_z + playerInfo.boundary_extension_z);
		endZPos = GetFormationMoveAttackZ() + (formation.move_attack_boundary_z + playerInfo.boundary_extension_z);
		
		if(bInCrossZone)
		{//공격 진영에 가까이 있는 경우는...
			
			// Attacking left, x runs from the ball to the far edge of the left penalty area. The
			// start is kept at least a goal-area width inside the left touchline.
			if(bAttackDirectionIsLeft)
			{
				endXPos = ball.leftPenaltyArea.x + ball.leftPenaltyArea.width;
				startXPos = ball.gameObject.transform.localPosition.x;

				startXPos = Mathf.Max(startXPos, -ball.fieldHalfSizeX.v + ball.leftGoalArea.width);
			}
			else
			{
				// Attacking right, it is the mirror: from the right penalty area start to the
				// ball, with the end kept a goal-area width inside the right end.
				startXPos = ball.rightPenaltyArea.x;
				endXPos = ball.gameObject.transform.localPosition.x;

				endXPos = Mathf.Min(endXPos, ball.fieldHalfSizeX.v - ball.rightGoalArea.width);
			}
		}
		else if( crossedHalfLineBall() )
		{
			// leftRatio falls from 1 at the centre line to 0 at the penalty-area line; e.g.
			// penalty area x 40 and ball x 10 give 1 - 0.25 = 0.75. Only the edge facing away from
			// the attack direction is pulled toward the formation point by this ratio.
			float halfWidth = ball.rightPenaltyArea.x;
			float leftRatio = 1.0f - Mathf.Min(1.0f, Mathf.Abs(ball.gameObject.transform.localPosition.x / halfWidth));
			if(bAttackDirectionIsLeft)
			{
				endXPos = GetFormationMoveAttackX() + (formation.move_attack_boundary_x + playerInfo.boundary_extension_x) * leftRatio;
			}
			else
			{
				startXPos = GetFormationMoveAttackX() - (formation.move_attack_boundary_x + playerInfo.boundary_extension_x) * leftRatio;
			}
		}
		
		//가장 앞의 선수보다 뒤에 서지 않는다. 
		Player offsideEnemy = GetOffsideLineEnemy();
		if(offsideEnemy != null)
		{
			if(bAttackDirectionIsLeft)
			{
				// The offset is _f._102901 metres converted with Ball.oneMeter. The player may not
				// go further than that beyond the offside-line enemy, and stays 1 unit inside the
				// field end.
				startXPos = Mathf.Max(startXPos, offsideEnemy.gameObject.transform.localPosition.x - (_f._102901.v * Ball.oneMeter.v));
				
				startXPos = Mathf.Max(startXPos, -ball.fieldHalfSizeX.v + 1.0f);
			}
			else
			{
				endXPos = Mathf.Min(endXPos, offsideEnemy.gameObject.transform.localPosition.x + (_f._102901.v * Ball.oneMeter.v));

				endXPos = Mathf.Min(endXPos, ball.fieldHalfSizeX.v - 1.0f);
			}
		}
		
		// If the clamps left start beyond end, both edges are clamped again around the offside
		// enemy. Without one, only the start edge falls back to the base formation box.
		if(bAttackDirectionIsLeft && startXPos > endXPos)
		{
			if(offsideEnemy != null)
			{
				startXPos = Mathf.Max(startXPos, offsideEnemy.gameObject.transform.localPosition.x - (_f._102901.v * Ball.oneMeter.v));
				startXPos = Mathf.Max(startXPos, -ball.fieldHalfSizeX.v + 1.0f);
				
				endXPos = Mathf.Min(endXPos, offsideEnemy.gameObject.transform.localPosition.x + (_f._102901.v * Ball.oneMeter.v));
				endXPos = Mathf.Min(endXPos, ball.fieldHalfSizeX.v - 1.0f);
			}
			else
			{
				startXPos = GetFormationMoveAttackX() - (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
			}
		}
		else if(!bAttackDirectionIsLeft && startXPos > endXPos)
		{
			if(offsideEnemy != null)
			{
				startXPos = Mathf.Max(startXPos, offsideEnemy.gameObject.transform.localPosition.x - (_f._102901.v * Ball.oneMeter.v));
				startXPos = Mathf.Max(startXPos, -ball.fieldHalfSizeX.v + 1.0f);
				
				endXPos = Mathf.Min(endXPos, offsideEnemy.gameObject.transform.localPosition.x + (_f._102901.v * Ball.oneMeter.v));
				endXPos = Mathf.Min(endXPos, ball.fieldHalfSizeX.v - 1.0f);
			}
			else
			{
				endXPos = GetFormationMoveAttackX() + (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
			}
		}
	}

	#endregion
}
