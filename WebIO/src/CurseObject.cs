/*
 * Projectile for the curse ability that explodes when its flight ends. Update detects the end of
 * the move from the base movement times and calls Explosion. Explosion debuffs opposing outfield
 * players within bombRange. It then hides the projectile and shows a ground or hit effect for two
 * seconds, after which the object is marked for deletion.
 */
using UnityEngine;

public class CurseObject : BaseObject
{
	public GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable;
	/// <summary>
	/// Decides which team is hit: the ball's enemy array when true, otherwise its player array.
	/// </summary>
	public bool throwerIsMyTeam = true;
	/// <summary>
	/// Radius in field position units, compared squared against the distance from objectPos.
	/// </summary>
	public float bombRange = 1f;
	public float explosionEffectPlayTime = -1f;

	public CurseObject()
	{
		this.objectType = BaseObject.ObjectType.CURSE;
	}

	public override void Update()
	{
		base.Update();
		// Clearing both move times first makes Explosion run only once.
		if (this.moveEndTime >= 0f && this.moveEndTime < MTime.time)
		{
			this.moveStartTime = -1f;
			this.moveEndTime = -1f;
			this.Explosion();
		}
		if (this.explosionEffectPlayTime >= 0f && this.explosionEffectPlayTime < MTime.time)
		{
			this.explosionEffectPlayTime = -1f;
			this.gameObjectEffect.SetActive(false);
			// Marks the object for removal once the effect has played.
			this.waitDelete = true;
		}
	}

	private void Explosion()
	{
		Player[] targets = null;
		if (this.throwerIsMyTeam)
		{
			targets = this.ball.enemy;
		}
		else
		{
			targets = this.ball.player;
		}
		float rangeSquared = this.bombRange * this.bombRange;
		bool anyHit = false;
		// When the owner has a PharaohPlayer role, each hit player is attached to it for the
		// debuff time.
		PharaohPlayer pharaohPlayer = null;
		if (this.objectOwner != null)
		{
			pharaohPlayer = this.objectOwner.GetSpecialPlayer<PharaohPlayer>();
		}
		// Reads the first 11 target entries. Goalkeepers, set-piece takers and players already in
		// any bit of state mask 6144 are skipped.
		for (int i = 0; i < 11; i++)
		{
			Player player = targets[i];
			if (player.myPositionType != Player.PositionType.GOALKEEPER)
			{
				if (!(player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower))
				{
					if (!player.IsSpecailState(6144u))
					{
						if ((this.objectPos - player.transform.localPosition).sqrMagnitude < rangeSquared)
						{
							if (player == this.ball.owner)
							{
								// A hit ball owner is pushed away from the landing point,
								// moveDestPos, not from objectPos.
								player.LooseBall(3, 7f * Ball.oneMeter.v, 100f, player.transform.localPosition - this.moveDestPos, player, 0f, false);
							}
							float debuffTime = player.SetSpecialDebuff(this.specialPlayerFunctionTable, -1f);
							if (debuffTime > 0f && (int)this.specialPlayerFunctionTable.deubffType == 1)
							{
								player.SetSpecailState(2048u, debuffTime);
								player.SetActionInfo(debuffTime, 0f, 0f, true, Player.ACT_FSM.PLAYER_TAIL, Vector3.zero, player.gameObject.transform.localPosition, false);
							}
							if (pharaohPlayer != null)
							{
								pharaohPlayer.AttachPlayer(player, debuffTime);
							}
							anyHit = true;
							SoundManager.Instance.PlaySound(1208, 0f, 1f, true, player.transform.localPosition.x, null);
						}
					}
				}
			}
		}
		this.gameObject.SetActive(false);
		this.gameObjectShadow.SetActive(false);
		this.explosionEffectPlayTime = MTime.time + 2f;
		float fieldHeight = 0f;
		// The effect is placed at the landing point converted to field coordinates, at height 0.
		this.gameObjectEffect.transform.localPosition = this.ConvertFieldPos(this.moveDestPos, 0f, ref fieldHeight);
		this.gameObjectEffect.SetActive(true);
		// Plays the hit animation if at least one player was caught, otherwise the ground
		// animation.
		if (anyHit)
		{
			this.gameObjectEffect.GetComponent<Animator>().Play("Specialmode_Pharaoh_CurseBallPlayerHit_EF", 0, 0f);
		}
		else
		{
			this.gameObjectEffect.GetComponent<Animator>().Play("Specialmode_Pharaoh_CurseBallGround_EF", 0, 0f);
		}
	}
}
