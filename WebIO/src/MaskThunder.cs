/*
 * Runs a mask skill that launches thunder objects from a chosen player toward target points at
 * random intervals. Each Update checks three conditions: the cooldown has passed, the table allows
 * at least one object, and someone holds the ball. It then applies the same input gate as the
 * other masks and picks a player with GetCurrentMovePattern. Finally it restarts the cooldown and
 * passes every position from GetObjectDirections to ObjectManager.AddThunder.
 */
using UnityEngine;

public class MaskThunder : MaskBase
{
	private float startHitTime;
	private float nextHitTime;
	private int hitDir;
	private bool hitDirUp = true;

	public MaskThunder()
    {
        maskType = SpecialMaskType.THUNDER;
	}

    public override void Update()
    {
        UpdateThunderMan();
	}

	/// <summary>
	/// Cooldown progress from 0 to 1. For example, start 4, next 8 and now 5 give 0.25. It reports
	/// 1 once the window has passed or when it has zero length.
	/// </summary>
	public override float GetCoolTimeRate()
	{
		if(nextHitTime <= MTime.time)
		{
			return 1.0f;
		}
		if(nextHitTime - startHitTime <= 0)
		{
			return 1.0f;
		}
		return (MTime.time - startHitTime) / (nextHitTime - startHitTime);
	}
	
	private void UpdateThunderMan()
    {
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		
		if(specialPlayerFunctionTable.obstcleCreateCount > 0
		&& nextHitTime < MTime.time
		&& ball.owner != null)
		{
			bool bSelectUserPlayer = true;
			Player destPlayer = null;
			GameManager.SpecialPlayerFunctionTable.MovePattern destMovePattern = GameManager.SpecialPlayerFunctionTable.MovePattern.NONE;

			bool bCheck = false;
			if(bMyTeam && ZoomCameraController.IsUserControllMode() && SpecialBasePlayer.CheckInput(specialPlayerFunctionTable.obstcleCreateType))
			{
				bCheck = true;
			}
			else if(ZoomCameraController.IsUserControllMode() == false)
			{
				bCheck = true;
			}
			// Returning here leaves the cooldown untouched, so the check repeats next frame.
			if(bCheck == false || GetCurrentMovePattern(ref bSelectUserPlayer, ref destPlayer, ref destMovePattern) == false)
			{
				return;
			}

			// The cooldown restarts before positions are computed, so it restarts even when the
			// position array comes back empty.
			startHitTime = MTime.time;
			nextHitTime = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);
			
			Player playerMain = null;
			Vector3[] worldPosObjs = null;
			SpecialBasePlayer.GetObjectDirections(specialPlayerFunctionTable, (int)destMovePattern, destPlayer, ball.owner, destPlayer.transform.localPosition, destPlayer.currentAvatarDirection, ref hitDirUp, ref hitDir, ref worldPosObjs, ref playerMain);
			for(int i = 0; i < worldPosObjs.Length; i++)
			{
				// The damage range is passed in field units (metres × Ball.oneMeter) and the scale
				// in hundredths.
				ObjectManager.Instance.AddThunder(destPlayer, specialPlayerFunctionTable, destPlayer.transform.localPosition, worldPosObjs[i], specialPlayerFunctionTable.moveSpeed, specialPlayerFunctionTable.damageRange * Ball.oneMeter.v, destPlayer.bMyTeam, specialPlayerFunctionTable.scale * 0.01f);
			}
		}
	}
}
