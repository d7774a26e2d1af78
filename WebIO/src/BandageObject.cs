/*
 * A thrown bandage projectile that flies along the base throw path, turns its sprite to face the
 * direction of travel, and each frame tests for an opposing outfield player in range. The first
 * player hit, or reaching the destination, makes it burst: the projectile is hidden and its effect
 * is shown at the destination. A hit player loses the ball if they hold it, takes the table's
 * debuff, and may be marked as bandaged, pushed back, stunned and given a sound. After the burst,
 * the effect is hidden on a later frame and waitDelete is set so the owner can remove it.
 */
using UnityEngine;

public class BandageObject : BaseObject 
{
	private const uint SPECIAL_STATE_BANDAGED = 32768u;
	
	public GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable;
	public bool throwerIsMyTeam = true;
	public float bombRange = 1f;
	public float explosionEffectPlayTime = -1f;
	
	public BandageObject()
	{
		objectType = BaseObject.ObjectType.BANDAGE;
	}
	
	public override void Update()
	{
		base.Update();

		Vector3 direction = moveDestPos - moveStartPos;

		if (moveDestPos.x < moveStartPos.x)
		{
			// Moving left, ThrowObject mirrors the sprite with a negative x scale, so 180 degrees
			// is taken off the angle. For example, a direction of (-1, 0, 0) gives Atan2 = 180
			// degrees, and 180 - 180 = 0.
			gameObject.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.z, direction.x) / Mathf.PI * 180f - 180f);
		}
		else
		{
			gameObject.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.z, direction.x) / Mathf.PI * 180f);

		}



		// The flight ended without a hit, so the bandage bursts at the destination. Clearing both
		// times stops the base class from moving it any further.
		if (moveEndTime >= 0f && moveEndTime < MTime.time)
		{
			moveStartTime = -1f;
			moveEndTime = -1f;				
			
			Explosion();
		}
		
		// Explosion sets this to the current time, so the effect is cleared on the first later
		// frame whose time is greater.
		if (explosionEffectPlayTime >= 0f && explosionEffectPlayTime < MTime.time)
		{
			explosionEffectPlayTime = -1f;				
			
			if (gameObjectEffect != null)
			{
				gameObjectEffect.SetActive(false);
			}
			
			waitDelete = true;
		}

		// The hit test runs every frame until the burst. Each call affects at most one
		// player because it returns on the first hit.
		if (explosionEffectPlayTime < 0f && waitDelete == false && CheckHit() == true)
		{
			Explosion();
		}
	}

	/// <summary>
	/// Searches the opposing team's first 11 players, skipping goalkeepers, set-piece takers and
	/// anyone already bandaged. It compares squared distances: with bombRange 2 the limit is 4, so
	/// a player 1.5 away (2.25) is hit.
	/// </summary>
	private bool CheckHit()
	{
		Player[] playerList = null;
		
		if (throwerIsMyTeam == true)
		{
			playerList = ball.enemy;
		}
		else
		{
			playerList = ball.player;
		}
		
		float range = bombRange * bombRange;
		
		for (int i = 0; i < 11; ++i)
		{
			Player player = playerList[i];	
			
			if (player.myPositionType == Player.PositionType.GOALKEEPER)
				continue;
			
			if (player.bKickOffKicker == true || player.bFreeKicker == true || player.bCornerKicker == true || player.bPenaltyKicker == true || player.bThrower == true)
				continue;

			// 이미 감겨있으면 무시
			if( player.IsSpecailState(SPECIAL_STATE_BANDAGED) == true )
				continue;
			
			if ((objectPos - player.transform.localPosition).sqrMagnitude < range)
			{
				if (player == ball.owner)
				{
					if (player.bMyTeam == true)
					{
						GameManager.Instance.myTeamLoseBallByMummyBandage.v += 1; 
					}
					
					// The loose ball is sent along the line from the destination toward the
					// player, that is, away from where the bandage landed.
					player.LooseBall(3, (float)7*Ball.oneMeter.v, 100f, player.transform.localPosition - moveDestPos, player, 0f, false);
				}
				
				float time = player.SetSpecialDebuff(specialPlayerFunctionTable, -1f);
				
				// Only debuff type 1 with a positive duration marks the player as bandaged for
				// that time. That mark is what later hit tests skip. The player also gets a 0.5 s
				// idle action toward a point 3 meters further along the throw direction.
				if (time > 0f && specialPlayerFunctionTable.deubffType == 1)
				{
					player.SetSpecailState(SPECIAL_STATE_BANDAGED, time);
					player.SetActionInfo(0.5f, 0f, 0f, true, Player.ACT_FSM.IDLE, Vector3.zero, player.gameObject.transform.localPosition + (moveDestPos - moveStartPos).normalized * 3f * Ball.oneMeter.v, false);
				}

				// 스턴효과
				MummyPlayer specialPlayer = player.GetSpecialPlayer<MummyPlayer>();
				if (specialPlayer != null)
				{
					specialPlayer.StartStunMummy(time, moveDestPos-moveStartPos);
				}

				// 효과소리
				SoundManager.Instance.PlaySound((int)SoundManager.EFFECT_INDEX.MUMMY_STUN, 0, 1.0f, true, player.transform.localPosition.x);

				// Returning here limits each call to one player, even if several are in range.
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// The effect is placed at the destination even when the burst came from an earlier hit.
	/// </summary>
	private void Explosion()
	{
		gameObject.SetActive(false);
		
		explosionEffectPlayTime = MTime.time;
		
		if (gameObjectEffect != null) 
		{
			float fieldHeight = 0f;
			
			gameObjectEffect.transform.localPosition = ConvertFieldPos(moveDestPos, 0, ref fieldHeight);
			gameObjectEffect.SetActive(true);
		}
	}
}
