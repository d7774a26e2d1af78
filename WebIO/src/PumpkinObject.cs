/*
 * Drives one pumpkin projectile each frame. While it rolls, it looks for opposing players inside
 * the crash radius who are not goalkeepers or set-piece takers. Each one it finds loses the ball
 * if holding it and, unless already in a special state, falls; any such fall, or reaching
 * moveEndTime, calls Explosion. Explosion hides the pumpkin, shows the effect and opens a
 * debuffTime-second window in which nearby opponents are debuffed every frame. When the window
 * ends, waitDelete is set. A thrown pumpkin also fades its thrower's body paint out and back in.
 */
using UnityEngine;

public class PumpkinObject : BaseObject {
	public GameManager.SpecialPlayerFunctionTable	specialPlayerFunctionTable;

    /// <summary>
    /// Copy of moveEndTime kept by SetData; it survives Update resetting moveEndTime to -1 and
    /// anchors the thrower's fade-in.
    /// </summary>
    public float saveMoveEndTime;
    public float pumpkinRange = 1.0f;
    /// <summary>
    /// End time of the explosion effect; negative means no explosion is running.
    /// </summary>
    public float explosionEffectPlayTime = -1.0f;
	public float scale = 1.0f;
    public float crashRange = Ball.oneMeter.v * 2.0f;
    public bool thisIsMyTeam = true;

	public PumpkinObject() {
		objectType = ObjectType.PUMPKIN;
	}

    /// <summary>
    /// Must run after moveEndTime is set, or the fade-in in Update measures from a stale end time.
    /// </summary>
    public override void SetData()
    {
        saveMoveEndTime = moveEndTime;
    }

	public override void Update() {
		base.Update();

		if(moveStartTime >= 0.0f && moveType == MoveType.ROLL) {
            Player[] enemy = null;
            if (thisIsMyTeam)
            {
                enemy = ball.enemy;
            }
            else
            {
                enemy = ball.player;
            }
			// Squared radius, compared against sqrMagnitude; with the default crashRange of two
			// Ball.oneMeter.v and scale 0.5, the hit radius is one Ball.oneMeter.v.
			float	range = crashRange * scale * crashRange * scale;

			bool	bCrash = false;
			// Reads exactly 11 entries, so the enemy array must hold at least 11 players.
			for(int i = 0; i < 11; i++) {
				Player	player = enemy[i];
				if((objectPos - player.transform.localPosition).sqrMagnitude < range) {
					if(player.myPositionType == Player.PositionType.GOALKEEPER) {
						continue;
					}

					if(player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower) {
						continue;
					}

					if(player == ball.owner) {
						if(player.bMyTeam) {
							GameManager.Instance.myTeamLoseBallByRollPumpkin.v++;
						}
						// The ball is knocked along the line from the pumpkin's destination toward
						// the player.
						player.LooseBall(3, 7.0f * Ball.oneMeter.v, 100.0f, player.transform.localPosition - moveDestPos, player, 0.0f);
					}

					// Players already in a special state still lose the ball but do not fall, and
					// alone they do not trigger the explosion.
					if(player.IsSpecailState(Player.SPECIAL_STATE_BIT) == false) {
						player.SetSpecailState(Player.SPECIAL_STATE_TYPE1, 1.5f);
						player.SetActionInfo(1.0f, 0.0f, 0.5f, true, Player.ACT_FSM.TACKLEFALL, Vector3.zero, player.gameObject.transform.localPosition + player.lastDirection.normalized * 5.0f * Ball.oneMeter.v, true);
						bCrash = true;
					}
				}
			}

			if(bCrash) {
				// Clearing both times stops the roll check and keeps the end-time check below from
				// exploding a second time.
				moveStartTime = -1f;
				moveEndTime = -1f;
				Explosion();
			}
		}

		if(moveEndTime >= 0.0f && moveEndTime < MTime.time) {
			moveStartTime = -1.0f;
			moveEndTime = -1.0f;
			Explosion();
		}

		if(moveType == MoveType.THROW) {
			if(moveEndTime >= 0.0f) {
				objectOwner.avatarComponent.SetAlpha((int)Player.BODY.BODY_PAINT, 0.0f);
			}
			else {
				float restoreRange = 1.5f;
				// Fades back in over 1.5 seconds after saveMoveEndTime: 0.75 seconds later the
				// alpha is 0.5, then it stays clamped at 1.
				objectOwner.avatarComponent.SetAlpha((int)Player.BODY.BODY_PAINT, Mathf.Min(1.0f, (MTime.time - saveMoveEndTime) / restoreRange));
			}
		}

		if(explosionEffectPlayTime >= 0.0f) {
			if(explosionEffectPlayTime < MTime.time) {
				explosionEffectPlayTime = -1.0f;
				gameObjectEffect.SetActive(false);
				waitDelete = true;
			}
			else {
                Player[] enemy = null;
                if (thisIsMyTeam)
                {
                    enemy = ball.enemy;
                }
                else
                {
                    enemy = ball.player;
                }
                // Unlike the crash radius, this radius is not multiplied by scale.
                float range = pumpkinRange * pumpkinRange;
				for(int i = 0; i < 11; i++) {
					Player player = enemy[i];
					if((objectPos - player.transform.localPosition).sqrMagnitude < range) {
						if(player.myPositionType == Player.PositionType.GOALKEEPER) {
							continue;
						}

						if(player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower) {
							continue;
						}

						if(player == ball.owner) {
							if(player.bMyTeam) {
								GameManager.Instance.myTeamLoseBallByRollPumpkin.v++;
							}
							player.LooseBall(3, 4.0f * Ball.oneMeter.v, 100.0f, player.transform.localPosition - moveDestPos, player, 0.0f);
						}

                        // 디버프 적용
						float time = player.SetSpecialDebuff(specialPlayerFunctionTable, 0.1f);
						// The debuff is applied on every frame of the window; only debuff type 1
						// with a positive returned duration makes the player struggle.
						if(time > 0.0f && specialPlayerFunctionTable.deubffType == 1) {
							player.SetSpecailState(Player.SPECIAL_STATE_TYPE2, time);
							player.SetActionInfo(time, 0.0f, 0.0f, true, Player.ACT_FSM.PLAYER_STRUGGLING, Vector3.zero, player.gameObject.transform.localPosition, false);
							if(player.IsActivePotentialNameEffect() == false) {
                                player.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2382), false);
							}
						}
					}
				}
            }
		}
	}

	void Explosion() {
		SoundManager.Instance.PlaySound(1071, 0.0f, 1.0f, false, 0.0f, null);
		gameObject.SetActive(false);
        gameObjectShadow.SetActive(false);
        explosionEffectPlayTime = MTime.time + specialPlayerFunctionTable.debuffTime;

		float groundY = 0.0f;
		Vector3	pos = ConvertFieldPos(objectPos, 0.0f, ref groundY);
		pos.z = 55.0f;

		gameObjectEffect.transform.localPosition = pos;
		gameObjectEffect.SetActive(true);
	}
}
