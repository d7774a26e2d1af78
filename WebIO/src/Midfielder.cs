/*
 * A midfield player that tags itself with the middle position type and, on frames where play is
 * live, runs the base update plus its attack and defense AI. Update exits early for paused play,
 * replay, a failed multiplayer master check or big-match replay, tutorials, noUpdate, pending set
 * pieces and camera zoom. GetRealAttackTeamMoveRect narrows a formation box by ball position,
 * cross zone and offside line.
 */
using UnityEngine;

public class Midfielder : Player
{
	public Midfielder()
	{
	}

	public override void Awake()
	{
		base.Awake();
		myPositionType = PositionType.MIDDLE;
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		if (!GameManager.Instance.gamePlay){
            return;
        }
        if(GameManager.Instance.gameMode == GameManager.GameMode.REPLAY){
            return;
        }
		if(MultiGameManager.IsMultiGame()){
			if(!MultiGameManager.MultiGameMaster() || MultiGameManager.IsBigMatchReplay()){
				return;
			}
		}
		// Runs before the tutorial, set-piece and zoom checks, so it still runs on frames where
		// the AI is skipped.
		MustUpdate();

		if (CheckTutorials()){
			return;
		}

		if (noUpdate){
			return;
		}

		if (ball.bWaitGoalKick || ball.bWaitCornerKick || ball.bWaitThrowIn){
			return;
		}

		if (ZoomCameraController.PlayerUpdate(this)){
			return;
		}

		base.Update();
		UpdateAttackAI();
		UpdateDefenseAI();
		UpdateMiniPlayerInfo();
		UpdateFaceDirection(false);
		controlDestPos = base.gameObject.transform.localPosition;
		// lastDirection changes only when the player moved since prevPosition, so a frame spent
		// standing still keeps the previous heading.
		Vector3 to = base.gameObject.transform.localPosition - prevPosition;
		if (to != Vector3.zero){
			lastDirection = to;
		}
	}

	public override void GetRealAttackTeamMoveRect(bool bInCrossZone, ref float startXPos, ref float endXPos, ref float startZPos, ref float endZPos)
	{
		// The box is centred on the formation attack point, with half-sizes equal to the formation
		// boundary plus this player's own extension.
		startXPos = GetFormationMoveAttackX() - (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
		endXPos = GetFormationMoveAttackX() + (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
		startZPos = GetFormationMoveAttackZ() - (formation.move_attack_boundary_z + playerInfo.boundary_extension_z);
		endZPos = GetFormationMoveAttackZ() + (formation.move_attack_boundary_z + playerInfo.boundary_extension_z);

		// In the cross zone, the X span runs from the ball to the far side of the penalty area,
		// kept at least a goal-area width inside the goal line.
		if (bInCrossZone){
			if (bAttackDirectionIsLeft){
				endXPos = ball.leftPenaltyArea.x + ball.leftPenaltyArea.width;
				startXPos = ball.transform.localPosition.x;
				startXPos = Mathf.Max(startXPos, -ball.fieldHalfSizeX.v + ball.leftGoalArea.width);
			}
			else{
				startXPos = ball.rightPenaltyArea.x;
				endXPos = ball.transform.localPosition.x;
				endXPos = Mathf.Min(endXPos, ball.fieldHalfSizeX.v - ball.rightGoalArea.width);
			}
		}
		else{
			float attackRangeX = ball.fieldHalfSizeX.v + ball.rightPenaltyArea.x;
			if (bAttackDirectionIsLeft){
				// ballRatio is 1 with the ball at the right end and falls as it nears the left
				// goal. For example, with attackRangeX 84 and the ball 42 from the right end, the
				// ratio is 0.5 and the centre sits mid-box. The span is then cut to 10 m either
				// side of the centre.
				float ballRatio = 1f - Mathf.Min(1f, Mathf.Abs((ball.fieldHalfSizeX.v - ball.gameObject.transform.localPosition.x) / attackRangeX));
				float centerX = startXPos + (endXPos - startXPos) * ballRatio;
				startXPos = Mathf.Max(startXPos, centerX - 10f * Ball.oneMeter.v);
				endXPos = Mathf.Min(endXPos, centerX + 10f * Ball.oneMeter.v);
			}
			else{
				float ballRatio = 1f - Mathf.Min(1f, Mathf.Abs((ball.fieldHalfSizeX.v + ball.gameObject.transform.localPosition.x) / attackRangeX));
				float centerX = endXPos - (endXPos - startXPos) * ballRatio;
				startXPos = Mathf.Max(startXPos, centerX - 10f * Ball.oneMeter.v);
				endXPos = Mathf.Min(endXPos, centerX + 10f * Ball.oneMeter.v);
			}
		}

		// The player may go at most 2 m past the offside-line enemy and must stay 1 unit inside
		// the field edge.
		Player offsideLineEnemy = GetOffsideLineEnemy();
		if (offsideLineEnemy != null){
			if (bAttackDirectionIsLeft){
				startXPos = Mathf.Max(startXPos, offsideLineEnemy.transform.localPosition.x - 2f * Ball.oneMeter.v);
				startXPos = Mathf.Max(startXPos, -ball.fieldHalfSizeX.v + 1f);
			}
			else{
				endXPos = Mathf.Min(endXPos, offsideLineEnemy.transform.localPosition.x + 2f * Ball.oneMeter.v);
				endXPos = Mathf.Min(endXPos, ball.fieldHalfSizeX.v - 1f);
			}
		}

		// If the clamps crossed the bounds, only the bound on the attacking side is reset to its
		// formation value.
		if (bAttackDirectionIsLeft && startXPos > endXPos){
			startXPos = GetFormationMoveAttackX() - (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
		}
		else if (!bAttackDirectionIsLeft && startXPos > endXPos){
			endXPos = GetFormationMoveAttackX() + (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
		}
	}
}
