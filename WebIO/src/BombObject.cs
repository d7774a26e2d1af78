/*
 * A thrown bomb that follows the base throw path and bursts only when the flight time ends. At
 * that point, every eligible opposing player within range is affected. Each one loses the ball if
 * holding it, takes the table's debuff and may be put into an explosion action and shown an
 * effect. The bomb is then hidden, the effect plays at the destination for 2 seconds, and
 * waitDelete is set.
 */
using UnityEngine;

public class BombObject : BaseObject 
{
	private const uint SPECIAL_STATE_BOMB = 8u;
	
	public GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable;
	public bool throwerIsMyTeam = true;
	public float bombRange = 1f;
	public float explosionEffectPlayTime = -1f;
	
	public BombObject()
	{
		objectType = BaseObject.ObjectType.BOMB;
	}
	
	public override void Update()
	{
		base.Update();
		
		// There is no hit test in flight. The bomb acts only once moveEndTime has passed.
		if (moveEndTime >= 0f && moveEndTime < MTime.time)
		{
			moveStartTime = -1f;
			moveEndTime = -1f;				
			
			Explosion();
		}
		
		if (explosionEffectPlayTime >= 0f && explosionEffectPlayTime < MTime.time)
		{
			explosionEffectPlayTime = -1f;				
			
			// The effect object is dereferenced without a check, so bombs need one.
			gameObjectEffect.SetActive(false);
			
			waitDelete = true;
		}
	}

	private void Explosion()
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
		
		// Unlike the bandage, this loop does not stop at the first hit. All players in range among
		// the first 11 are affected, and there is no check for an existing state.
		for (int i = 0; i < 11; ++i)
		{
			Player player = playerList[i];
			
			if (player.myPositionType == Player.PositionType.GOALKEEPER)
				continue;
			
			if (player.bKickOffKicker == true || player.bFreeKicker == true || player.bCornerKicker == true || player.bPenaltyKicker == true || player.bThrower == true)
				continue;
			
			if ((objectPos - player.transform.localPosition).sqrMagnitude < range)
			{
				if (player == ball.owner)
				{
					player.LooseBall(3, (float)7*Ball.oneMeter.v, 100f, player.transform.localPosition - moveDestPos, player, 0f, false);
				}
				
				float time = player.SetSpecialDebuff(specialPlayerFunctionTable, -1f);
				
				if (time > 0f && specialPlayerFunctionTable.deubffType == 1)
				{
					player.SetSpecailState(SPECIAL_STATE_BOMB, time);
					// The explosion action lasts as long as the debuff returned by
					// SetSpecialDebuff.
					player.SetActionInfo(time, 0f, 0f, false, Player.ACT_FSM.PLAYER_EXPLOSION, Vector3.zero, player.gameObject.transform.localPosition, false);
				}
				
				BombPlayer specialPlayer = player.GetSpecialPlayer<BombPlayer>();
				
				if (specialPlayer != null)
				{
					specialPlayer.ShowBombExplosionEffect(true, time);
				}
			}
		}
		
		SoundManager.Instance.PlaySound((int)SoundManager.EFFECT_INDEX.BOMB_EXPLOSION, 0, 1.0f, true, moveDestPos.x);
		
		gameObject.SetActive(false);
		gameObjectShadow.SetActive(false);
		
		// Keeps the effect visible for 2 seconds before Update hides it and marks the object for
		// deletion.
		explosionEffectPlayTime = MTime.time + 2f;
		
		float fieldHeight = 0f;
		
		gameObjectEffect.transform.localPosition = ConvertFieldPos(moveDestPos, 0, ref fieldHeight);
		gameObjectEffect.SetActive(true);
	}
}
