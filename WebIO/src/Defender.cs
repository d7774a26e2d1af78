/*
 * Defines the defending player type, which builds on Player and tags itself as defense in Awake.
 * Update stops early when play is off or paused, on multiplayer clients that are not the master or
 * are showing a replay, during tutorials or set pieces, and when the zoom camera takes the player.
 * Otherwise it runs the base update, the attack and defense AI and the facing update, then records
 * the last nonzero movement direction. GetRealAttackTeamMoveRect fills in the x/z box this
 * defender may roam while its team attacks, narrowed by ball position and the offside-line enemy.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// 수비수 역할을 수행하는 Player의 자식 클래스
/// </summary>
public class Defender : Player
{
    public Defender()
    {
    }

    public override void Awake()
    {
        base.Awake();

        myPositionType = Player.PositionType.DEFENSE;
    }

	public override void Start()
	{
		base.Start();
	}

    public override void Update()
    {
		if (GameManager.Instance.gamePlay == false)
			return;

		if (GameManager.Instance.gameMode == GameManager.GameMode.PAUSE)
			return;

		if ( MultiGameManager.IsMultiGame() == true )
		{
			// In multiplayer only the master instance, and only outside a replay, runs the rest of
			// this update.
			if ( MultiGameManager.MultiGameMaster() == false || MultiGameManager.IsBigMatchReplay() == true )
			{
				return;
			}
		}

		// MustUpdate runs ahead of the tutorial and noUpdate checks, so it still runs when those
		// return early.
		MustUpdate();

        if (CheckTutorials())
            return;

		if ( noUpdate == true )
			return;

		// 수비수는 골킥 등일 때 멈춘다
		if (ball.bWaitGoalKick || ball.bWaitCornerKick || ball.bWaitThrowIn)
            return;

		// When the zoom camera controller returns true for this player, the base update, AI and
		// facing are skipped this frame.
		if ( ZoomCameraController.PlayerUpdate(this) == true )
		{
			return;
		}

		base.Update();

        UpdateAttackAI();
        UpdateDefenseAI();

        UpdateMiniPlayerInfo();

        UpdateFaceDirection(false);

        // 이동했는지 체크해서 상대방 움직임에 따라서 반응하는 기능에 대한 코드
        controlDestPos = this.gameObject.transform.localPosition;

        // lastDirection keeps the last nonzero displacement, so a frame without movement does not
        // erase it.
        Vector3 currDirection = this.gameObject.transform.localPosition - prevPosition;

        if (currDirection != Vector3.zero)
        {
            lastDirection = currDirection;
        }
    }

    public override void GetRealAttackTeamMoveRect(bool bInCrossZone, 
                                            ref float startXPos, ref float endXPos, 
                                            ref float startZPos, ref float endZPos)
    {
        // The starting box is the formation anchor plus or minus the formation boundary and the
        // player's extension: an anchor x of 10 with a boundary of 5 and an extension of 1 gives 4
        // to 16.
        startXPos = GetFormationMoveAttackX() - (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
        endXPos = GetFormationMoveAttackX() + (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);

        startZPos = GetFormationMoveAttackZ() - (formation.move_attack_boundary_z + playerInfo.boundary_extension_z);
        endZPos = GetFormationMoveAttackZ() + (formation.move_attack_boundary_z + playerInfo.boundary_extension_z);

        // 12월 3일 1차 수비 알고리즘
        if(bInCrossZone == true)
        {
            if(bAttackDirectionIsLeft == true)
            {
                // In the cross zone the box runs from the ball to the penalty area edge, with its
                // start kept at least a goal-area width inside the goal line.
                endXPos = ball.leftPenaltyArea.x + ball.leftPenaltyArea.width;
                startXPos = ball.transform.localPosition.x;
                startXPos = Mathf.Max(startXPos, (-ball.fieldHalfSizeX.v + ball.leftGoalArea.width));
            }
            else
            {
                startXPos = ball.rightPenaltyArea.x;
                endXPos = ball.transform.localPosition.x;
                endXPos = Mathf.Min(endXPos, (ball.fieldHalfSizeX.v - ball.rightGoalArea.width));
            }
        }
        else
        {
            float halfDistGoalToGoal = ball.fieldHalfSizeX.v + ball.rightPenaltyArea.x;          

            if (bAttackDirectionIsLeft == true)
            {
                // With fieldHalfSizeX 50 and rightPenaltyArea.x 34 the divisor is 84. A ball at x
                // 8 gives rate 0.5, so the center sits mid-box. A ball at x 50 gives rate 1, so
                // the center lands on endXPos. The window is then capped at 10 meters on each side
                // of the center.
                float rate = 1f - Mathf.Min(1f, Mathf.Abs((ball.fieldHalfSizeX.v - ball.gameObject.transform.localPosition.x) / halfDistGoalToGoal));

                float centerXPos = startXPos + ((endXPos - startXPos) * rate);

                startXPos = Mathf.Max(startXPos, centerXPos - (10f * Ball.oneMeter.v));
                endXPos = Mathf.Min(endXPos, centerXPos + (10f * Ball.oneMeter.v));
            }
            else
            {
                float rate = 1f - Mathf.Min(1f, Mathf.Abs((ball.fieldHalfSizeX.v + ball.gameObject.transform.localPosition.x) / halfDistGoalToGoal));

                // This mirrors the left case, measuring the ball from the other half line and
                // placing the center back from endXPos.
                float centerXPos = endXPos - ((endXPos - startXPos) * rate);

                startXPos = Mathf.Max(startXPos, centerXPos - (10f * Ball.oneMeter.v));
                endXPos = Mathf.Min(endXPos, centerXPos + (10f * Ball.oneMeter.v));
            }            
        }

		Player offsideLineEnemy = GetOffsideLineEnemy();

        // 역오프사이드 고려해서 추가 보정
        if(offsideLineEnemy != null)
        {
            if(bAttackDirectionIsLeft == true)
            {
                // The start stays no further than 2 meters behind the offside-line enemy and at
                // least 1 unit inside the field edge.
                startXPos = Mathf.Max(startXPos, offsideLineEnemy.transform.localPosition.x - (2f * Ball.oneMeter.v));
                startXPos = Mathf.Max(startXPos, -ball.fieldHalfSizeX.v + 1f);
            }
            else
            {
                endXPos = Mathf.Min(endXPos, offsideLineEnemy.transform.localPosition.x + (2f * Ball.oneMeter.v));
                endXPos = Mathf.Min(endXPos, ball.fieldHalfSizeX.v - 1f);
            }
        }

        // 움직일 수 있는 이동거리가 보정전에 너무 짧으면 원복 시킨다.
        if (bAttackDirectionIsLeft == true && startXPos > endXPos)
        {
            // If the clamps invert the box, only the clamped side is reset to its formation bound.
            startXPos = GetFormationMoveAttackX() - (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
        }
        else if (bAttackDirectionIsLeft == false && startXPos > endXPos)
        {
            endXPos = GetFormationMoveAttackX() + (formation.move_attack_boundary_x + playerInfo.boundary_extension_x);
        }
    }
}
