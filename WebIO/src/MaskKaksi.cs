/*
 * Gives one team a clone tackle. After a random cooldown (and, in user-control mode, on the
 * configured input), the special player from GetCurrentMovePattern spawns three clones in a row
 * across its heading and sends them charging toward a target point. While all three clones of
 * lastSkillPlayer are active, any eligible opponent who overlaps a clone is tackled on each frame.
 * startHitTime and nextHitTime hold the cooldown reported by GetCoolTimeRate.
 */
using UnityEngine;

public class MaskKaksi : MaskBase
{
	float startHitTime;
	float nextHitTime;
	/// <summary>
	/// hitDir and hitDirUp are passed by ref to GetObjectDirections, which can update them between
	/// uses.
	/// </summary>
	int hitDir;
	/// <summary>
	/// The player whose clones the tackle check follows. It stays set after the skill ends.
	/// </summary>
	Player lastSkillPlayer;
	bool hitDirUp = true;
	public MaskKaksi()
	{
		maskType = SpecialMaskType.KAKSI;
	}

	public override void Update()
	{
		UpdateKaksiMan();
	}
	public override float GetCoolTimeRate()
	{
		// Returns a full gauge once the cooldown is over. nextHitTime starts at 0, so this also
		// holds before the first use.
		if (nextHitTime <= MTime.time)
			return 1.0f;
		if ((nextHitTime - startHitTime) <= 0.0f)
			return 1.0f;
		// Elapsed fraction of the cooldown: start 10, next 16 and time 13 give 0.5.
		return (MTime.time - startHitTime) / (nextHitTime - startHitTime);
	}
	void UpdateKaksiMan()
	{
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		// The skill needs someone to own the ball.
		if (nextHitTime < MTime.time && ball.owner != null)
		{
			bool bForward = true;
			Player specialOwner = null;
			GameManager.SpecialPlayerFunctionTable.MovePattern movePattern = GameManager.SpecialPlayerFunctionTable.MovePattern.NONE;
			bool bCheckSkillInput = false;
			if (bMyTeam && ZoomCameraController.IsUserControllMode() && SpecialBasePlayer.CheckInput(specialPlayerFunctionTable.obstcleCreateType))
			{
				bCheckSkillInput = true;
			}
			else if (!ZoomCameraController.IsUserControllMode())
			{
				bCheckSkillInput = true;
			}
			// Returns without starting the cooldown, so the check repeats on the next frame.
			if (!bCheckSkillInput || !GetCurrentMovePattern(ref bForward, ref specialOwner, ref movePattern))
				return;

			Player hitPlayer = null;
			Vector3[] hitPositions = null;
			SpecialBasePlayer.GetObjectDirections(specialPlayerFunctionTable, (int)movePattern, specialOwner, ball.owner, specialOwner.transform.localPosition, specialOwner.currentAvatarDirection, ref hitDirUp, ref hitDir, ref hitPositions, ref hitPlayer);
			if (hitPositions != null && hitPositions.Length > 0)
			{
				// An attacking owner only acts toward its attack side. If the first hit point has
				// x on the other side of 0, the skill is skipped this frame.
				if (specialOwner.bAttacking)
				{
					if (specialOwner.bAttackDirectionIsLeft && hitPositions[0].x > 0.0f)
						return;
					if (!specialOwner.bAttackDirectionIsLeft && hitPositions[0].x < 0.0f)
						return;
				}

				startHitTime = MTime.time;
				nextHitTime = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);
				const int avatarCount = 3;
				specialOwner.CloneAvatar(avatarCount);

				Vector3 arrowFaceDirection = (hitPositions[0] - specialOwner.transform.localPosition).normalized;
				// Rotating by 90 degrees about Y lines the clones up perpendicular to the charge.
				arrowFaceDirection = Quaternion.Euler(0, 90, 0) * arrowFaceDirection;
				const float LENGTH_BETWEEN_AVATARS = 3.5f;
				float lateralDistance = LENGTH_BETWEEN_AVATARS * Ball.oneMeter.v;

				Player.ACT_FSM actFSM = Player.ACT_FSM.TACKLE;
				Player.ACT_FSM eventActFSM = Player.ACT_FSM.TACKLE;
				string playAnimationName = string.Empty;
				bool bLoopAction = false;
				bool bFindActionInfo = false;
				int changeActionHomePlayDirection = -1;
				// moveSpeed is passed by ref straight from the table, so whatever this call writes
				// there is the speed each clone gets below.
				specialOwner.GetActionClipAndDirInfo(true, false, ref bFindActionInfo, ref playAnimationName, ref bLoopAction, ref actFSM, ref eventActFSM, ref specialPlayerFunctionTable.moveSpeed, ref hitPositions[0], ref changeActionHomePlayDirection);
				float actionCostTime = 0.0f;

				float z = Random.Range(specialPlayerFunctionTable.moveMinDistance, specialPlayerFunctionTable.moveMaxDistance) * Ball.oneMeter.v;
				// All clones head to the same point. It lies a random moveMinDistance to
				// moveMaxDistance meters from the owner, toward the first hit position.
				Vector3 endPosition = specialOwner.transform.localPosition + (hitPositions[0] - specialOwner.transform.localPosition).normalized * z;
				for (int i = 0; i < avatarCount; i++)
				{
					// The offset is (i - 1) times 3.5 meters for i = 0, 1 and 2. This gives clones
					// at -1, 0 and +1 spacing, centred on the owner.
					specialOwner.SetClonePlayerPos(i, specialOwner.transform.localPosition + arrowFaceDirection * (i - (avatarCount - 1) * 0.5f) * lateralDistance);
					specialOwner.SetCloneActionInfo(i, specialPlayerFunctionTable.moveSpeed, actionCostTime, 0.0f, endPosition, true);
					specialOwner.SetCloneForceAnim(i, playAnimationName, bLoopAction, changeActionHomePlayDirection);
					specialOwner.SetCloneTackleEffect(i);
				}
				specialOwner.PlayPotentialNameEffect(Player.SpcialPlayerPotentialEffectType.SPECIAL_POTENTIAL, GameManager.Instance.GetLocalizationSystemTxt(2419), false);

				lastSkillPlayer = specialOwner;
			}
		}
		else if (lastSkillPlayer != null && lastSkillPlayer.IsActiveClone(0) && lastSkillPlayer.IsActiveClone(1) && lastSkillPlayer.IsActiveClone(2))
		{
			// 분신 스킬 사용중이면 태클 판정
			Player[] playerList = null;
			if (lastSkillPlayer.bMyTeam)
				playerList = lastSkillPlayer.enemy;
			else
				playerList = lastSkillPlayer.player;

			// Checks the first 11 opponents. Goalkeepers, set-piece takers, unbeatable players and
			// players already falling from a tackle are skipped.
			for (int i = 0; i < 11; i++)
			{
				Player targetPlayer = playerList[i];
				if (targetPlayer.myPositionType == Player.PositionType.GOALKEEPER)
					continue;

				if (targetPlayer.bKickOffKicker || targetPlayer.bFreeKicker || targetPlayer.bCornerKicker || targetPlayer.bPenaltyKicker || targetPlayer.bThrower)
					continue;

				if (targetPlayer.IsUnbeatable())
					continue;

				if (targetPlayer.actFSM == Player.ACT_FSM.TACKLEFALL)
					continue;

				for (int j = 0; j < 3; j++)
				{
					Vector3 clonePosition = lastSkillPlayer.GetClonePos(j);

					Vector3 distance = clonePosition - playerList[i].transform.localPosition;
						
					// The contact radius is the player radius plus the ball radius, compared
					// squared. MaskTackle is called once for each clone in contact.
					float fieldRadius = ball.playerRadius + ball.ballRadius;

					if (distance.sqrMagnitude <= (fieldRadius * fieldRadius))
					{
						targetPlayer.MaskTackle();
					}
				}
			}
		}
	}
}
