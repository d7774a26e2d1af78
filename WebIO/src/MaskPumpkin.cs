/*
 * Runs a mask skill that turns the ball special for a while after this side has spent long enough
 * attacking. Each Update, UpdatePumpkinBall adds attacking time to skillCoolTime while no effect
 * is active. Once that reaches the table's threshold and this side holds the ball, it applies the
 * special ball through the input gate and starts skillHoldingTime. When the holding time passes,
 * both counters reset.
 */
using UnityEngine;

public class MaskPumpkin : MaskBase
{
	private float skillCoolTime;
	/// <summary>
	/// -1 means no special-ball effect is active.
	/// </summary>
	private float skillHoldingTime = -1f;

	public MaskPumpkin()
	{
		maskType = SpecialMaskType.PUMPKIN;
	}

    public override void Update()
    {
		UpdatePumpkinBall();
    }

	public override float GetCoolTimeRate()
	{
		if(skillHoldingTime >= 0f)
		{
			return 0f;
		}

		if(specialPlayerFunctionTable == null
		|| specialPlayerFunctionTable.obstcleCreateValue <= 0)
		{
			return 0f;
		}

		// Accumulated fraction, e.g. 3 of 6 seconds gives 0.5. It can exceed 1, because
		// accumulation continues while waiting for input or the ball.
		return (skillCoolTime) / (float)specialPlayerFunctionTable.obstcleCreateValue;
	}

	private void UpdatePumpkinBall()
	{
		Player myPlayer = null;
		if(bMyTeam)
		{
			// Element 0 of this side's array supplies the attacking state and the ball.
			myPlayer = GameManager.Instance.m_MiniMapPlay.player[0];
		}
		else
		{
			myPlayer = GameManager.Instance.m_MiniMapPlay.enemy[0];
		}
		Ball ball = myPlayer.ball;

		
		Player owner = ball.owner;
		if(skillHoldingTime >= 0
		&& skillHoldingTime < MTime.time)
		{
			skillCoolTime = 0;
			skillHoldingTime = -1;
		}
		
		if(myPlayer.bAttacking && skillHoldingTime < 0)
		{
			skillCoolTime += MTime.deltaTime;
			if(skillCoolTime >= specialPlayerFunctionTable.obstcleCreateValue
			&& owner != null
			&& owner.bMyTeam == bMyTeam)
			{
				bool bUpdateValue = false;
				if(bMyTeam && ZoomCameraController.IsUserControllMode() && SpecialBasePlayer.CheckInput(specialPlayerFunctionTable.obstcleCreateType))
				{
					bUpdateValue = true;
				}
				else if(ZoomCameraController.IsUserControllMode() == false && ball.IsOwnSpecialBall() == false)
				{
					bUpdateValue = true;
				}
				if(bUpdateValue)
				{
					string ballSpriteName = string.Empty;
					if(bMyTeam)
					{
						ballSpriteName = specialPlayerFunctionTable.myTeamBallSpriteName;
					}
					else
					{
						ballSpriteName = specialPlayerFunctionTable.enemyTeamBallSpriteName;
					}

					ball.SetSpecialBallInfo(specialPlayerFunctionTable, owner.bMyTeam, specialPlayerFunctionTable.holdingTime, ballSpriteName, Color.white);
					
					skillHoldingTime = MTime.time + specialPlayerFunctionTable.holdingTime;
					
					SoundManager.Instance.PlaySound(SoundTable.sound.Voice_BlowingPumpkin, 0f, 1.0f, false, 0f);
				}
			}
		}
	}
}
