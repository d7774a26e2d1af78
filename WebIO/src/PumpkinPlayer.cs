/*
 * Lets a special player periodically launch rolling and thrown pumpkins once SetRollPumpkinMan or
 * SetThrowPumpkinMan has supplied a function table, and both abilities can be active together.
 * Each frame, unless the minimap is waiting for the kick-off pass, each enabled ability checks its
 * create count, its cooldown and CheckPreState. It then gets launch points from
 * GetObjectDirections and hands each point to ObjectManager. The direction index and up flag
 * persist between launches through ref arguments. A throw also needs the ball owner nearby and
 * waits out a wind-up delay before firing.
 */
using UnityEngine;

public class PumpkinPlayer : SpecialBasePlayer {
	public	GameManager.SpecialPlayerFunctionTable	rollPumpkinFunctionTable;
	public	GameManager.SpecialPlayerFunctionTable	throwPumpkinFunctionTable;

	bool		rollPumpkinMan = false;
	/// <summary>
	/// Time after which the next roll may launch; it starts at zero.
	/// </summary>
	float		nextRollPumpkinTime;
	int			pumpkinRollDir = 0;
	bool		pumpkinRollDirUp = true;

	bool		throwPumpkinMan = false;
	float		nextThrowPumpkinTime;
	int			pumpkinThrowDir = 0;
	bool		pumpkinThrowDirUp = true;
	/// <summary>
	/// Wind-up deadline for the next throw; negative means no wind-up is running.
	/// </summary>
	float		pumpkinThrowDelayTime = -1.0f;

	public PumpkinPlayer() {
		playerType = SpecialPlayerType.PUMPKIN;
	}

	public override void Update() {
		if(GameManager.Instance.m_MiniMapPlay != null && GameManager.Instance.m_MiniMapPlay.WaitKickOffKickerPass() == true) {
            return;
        }

		if(rollPumpkinMan)
			UpdateRollPumpkinMan();

		if(throwPumpkinMan)
			UpdateThrowPumpkinMan();
	}

    void UpdateRollPumpkinMan()
    {
        if (rollPumpkinFunctionTable.obstcleCreateCount > 0 && nextRollPumpkinTime < MTime.time)
        {
            int movePatternAi = myPlayer.bAttacking ? rollPumpkinFunctionTable.movePatternAiAttack : rollPumpkinFunctionTable.movePatternAiDefense;

            // A failed precondition leaves the cooldown untouched, so the check runs again next
            // frame.
            if (CheckPreState(rollPumpkinFunctionTable.obstcleCreateType, movePatternAi, myPlayer) == false)
                return;

            // The cooldown is drawn at random between the table's minimum and maximum intervals.
            nextRollPumpkinTime = MTime.time + Random.Range(rollPumpkinFunctionTable.obstcleIntervalMin, rollPumpkinFunctionTable.obstcleIntervalMax);

            Player target = null;
            Vector3[] directions = null;
			GetObjectDirections(rollPumpkinFunctionTable, movePatternAi, myPlayer, myPlayer.ball.owner, myPlayer.transform.localPosition, myPlayer.currentAvatarDirection, ref pumpkinRollDirUp, ref pumpkinRollDir, ref directions, ref target);

			for(int i = 0; i < directions.Length; i++) {
				// The table scale is divided by 100, so 150 becomes 1.5, and damageRange is
				// multiplied by Ball.oneMeter.v.
				ObjectManager.Instance.AddRollPumpkin(myPlayer, rollPumpkinFunctionTable, myPlayer.transform.localPosition, directions[i], rollPumpkinFunctionTable.moveSpeed, rollPumpkinFunctionTable.damageRange * Ball.oneMeter.v, myPlayer.bMyTeam, rollPumpkinFunctionTable.scale * 0.01f);
			}

			if(directions.Length > 0) {
				// Launch sounds play only when at least one pumpkin was created, each placed by an
				// x coordinate.
				SoundManager.Instance.PlaySound(1073, 0.0f, 1.0f, true, myPlayer.transform.localPosition.x, null);
				SoundManager.Instance.PlaySound(1074, 0.0f, 1.0f, true, directions[0].x, null);
			}
		}
	}



    void UpdateThrowPumpkinMan() {
		if(throwPumpkinFunctionTable.obstcleCreateCount > 0 && nextThrowPumpkinTime < MTime.time) {
			int movePatternAi = myPlayer.bAttacking ? throwPumpkinFunctionTable.movePatternAiAttack : throwPumpkinFunctionTable.movePatternAiDefense;

			if(CheckPreState(throwPumpkinFunctionTable.obstcleCreateType, movePatternAi, myPlayer) == false) {
				// Any failed condition resets the wind-up, so it starts over the next time the
				// conditions pass.
				pumpkinThrowDelayTime = -1.0f;
				return;
			}

			if(myPlayer.ball.owner != null) {
				float dist = Vector3.Distance(myPlayer.ball.owner.transform.localPosition, myPlayer.transform.localPosition);
				// With no ball owner this check is skipped; otherwise the owner must be within 1.5
				// times this player's defense_range.
				if(dist > myPlayer.playerInfo.defense_range * 1.5f) {
					pumpkinThrowDelayTime = -1.0f;
					return;
				}
			}

			// With spairValue 0.5, the first passing frame sets the deadline half a second ahead,
			// and the throw fires on the first later frame where the conditions still hold.
			if(pumpkinThrowDelayTime < 0.0f) {
                pumpkinThrowDelayTime = MTime.time + throwPumpkinFunctionTable.spairValue;
			}

			if(pumpkinThrowDelayTime > MTime.time)
				return;

			pumpkinThrowDelayTime = -1.0f;

			nextThrowPumpkinTime = MTime.time + Random.Range(throwPumpkinFunctionTable.obstcleIntervalMin, throwPumpkinFunctionTable.obstcleIntervalMax);

			Player target = null;
			Vector3[] directions = null;
			GetObjectDirections(throwPumpkinFunctionTable, movePatternAi, myPlayer, myPlayer.ball.owner, myPlayer.transform.localPosition, myPlayer.currentAvatarDirection, ref pumpkinThrowDirUp, ref pumpkinThrowDir, ref directions, ref target);

            for (int i = 0; i < directions.Length; i++) {
				if(i == 0) {
					// Directions are treated as points here: the player's position is subtracted
					// to get the vector toward the first one.
					myPlayer.vectorForPotential = directions[i] - myPlayer.transform.localPosition;
				}
                ObjectManager.Instance.AddThrowPumpkin(myPlayer, throwPumpkinFunctionTable, myPlayer.transform.localPosition, directions[i], throwPumpkinFunctionTable.moveSpeed, throwPumpkinFunctionTable.damageRange * Ball.oneMeter.v, myPlayer.bMyTeam, throwPumpkinFunctionTable.scale * 0.01f);
            }

			// Plays the throw action for 0.45 seconds.
			myPlayer.SetActionInfo(0.45f, 0.0f, 0.0f, true, Player.ACT_FSM.NO_HEAD_THROW_IN, Vector3.zero, myPlayer.transform.localPosition, false);
			SoundManager.Instance.PlaySound(1070, 0.0f, 1.0f, false, 0.0f, null);
		}
	}


    /// <summary>
    /// Enables rolling and restarts direction choice from random, upward.
    /// </summary>
    public void SetRollPumpkinMan(GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable) {
        rollPumpkinMan = true;
        pumpkinRollDir = (int)PUMPKIN_DIR.RANDON;
        pumpkinRollDirUp = true;
        rollPumpkinFunctionTable = specialPlayerFunctionTable;
    }

    public void SetThrowPumpkinMan(GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable) {
        throwPumpkinMan = true;
        pumpkinThrowDir = (int)PUMPKIN_DIR.RANDON;
        pumpkinThrowDirUp = true;
        throwPumpkinFunctionTable = specialPlayerFunctionTable;
    }
}
