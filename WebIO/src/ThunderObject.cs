/*
 * Area stun: once its move end time passes, it stuns each player of the target team within
 * thunderRange, except goalkeepers and set-piece takers, and makes the ball carrier lose the ball,
 * then hides itself one second later and is flagged for deletion.
 */
using UnityEngine;
public class ThunderObject : BaseObject
{
	public GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable;

	public float saveMoveEndTime;
	public float thunderRange = 1.0f;
	public float scale = 1.0f;
	public float hideTime = -1.0f;
	public bool thisIsMyTeam = true;

	public ThunderObject()
	{ 
		objectType = BaseObject.ObjectType.THUNDER;
	}

	public override void SetData()
	{
		// Keeps the original move end time, because Update resets moveEndTime to -1 once the
		// explosion fires.
		saveMoveEndTime = moveEndTime;
	}

	// Update is called once per frame
	public override void Update () 
	{
		base.Update();
		
		// A value of -1 marks "not scheduled", and resetting both times makes the explosion fire
		// only once.
		if (moveEndTime >= 0.0f && moveEndTime < MTime.time)
		{
			moveStartTime = -1.0f;
			moveEndTime = -1.0f;
			
			Explosion();
        }

		if (hideTime >= 0.0f && hideTime < MTime.time)
		{
			hideTime = -1.0f;
			
			waitDelete = true;
			gameObject.SetActive(false);
        }
	}
	
	private void Explosion()
	{
        // A pending hide means the explosion already happened, so this stops a second one.
        if (hideTime >= 0.0f)
        {
        	return;
        }
        
		Player[] target = null;
		if (thisIsMyTeam)
		{
			target = ball.enemy;
		}
		else
		{
			target = ball.player;
		}
		
		// Compares squared distances to avoid a square root; a range of 2 gives a threshold of 4.
		float fRange = thunderRange * thunderRange;
		// Assumes each team array holds at least 11 players.
		for (int i = 0; i < 11; ++i)
		{
			Player kBallTarget = target[i];

			if ((objectPos - kBallTarget.transform.localPosition).sqrMagnitude < fRange)
			{
				if (kBallTarget.myPositionType == Player.PositionType.GOALKEEPER) continue;
				if (kBallTarget.bKickOffKicker || 
					kBallTarget.bFreeKicker ||
					kBallTarget.bCornerKicker ||
					kBallTarget.bPenaltyKicker ||
					kBallTarget.bThrower) continue;

				if (kBallTarget == ball.owner)
				{
					kBallTarget.LooseBall(Player.kLooseResonType.hitType, 4.0f * Ball.oneMeter.v, 100.0f, kBallTarget.currentAvatarDirection, kBallTarget, 0.0f, false);
				}

				float debuffTimer = kBallTarget.SetSpecialDebuff(specialPlayerFunctionTable, -1.0f);
				kBallTarget.SetSpecailState(64u, debuffTimer);
				kBallTarget.SetActionInfo(0.3f, 0.0f, 0.0f, true, Player.ACT_FSM.PLAYER_ELECTRONIC_SHOCK, Vector3.zero, kBallTarget.transform.localPosition, false);

				FrankenPlayer frankenPlayer = kBallTarget.GetSpecialPlayer<FrankenPlayer>();
				if (frankenPlayer != null)
				{
					frankenPlayer.ShowElectricShockEffect(true, debuffTimer);
				}
			}
		}
		
        hideTime = MTime.time + 1.0f;
	}
}
