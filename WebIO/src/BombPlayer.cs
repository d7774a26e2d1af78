/*
 * Gives a player one of two timed bomb abilities, a bomb thrower or a self-destructing bomber, and
 * shows the explosion effects that follow. A Set method turns on one role and stores its function
 * table. Update then runs every frame. It expires any explosion effect whose time has passed, then
 * runs the active role. The thrower spawns bombs through ObjectManager at random intervals. The
 * bomber shows a warning, explodes two seconds later and debuffs nearby opponents. Each hit
 * player's own BombPlayer shows the explosion effect. All timers hold absolute MTime values, and
 * -1 means idle.
 */
using System;
using UnityEngine;

public class BombPlayer : SpecialBasePlayer
{
	/// <summary>
	/// Table for the thrower role. It sets the bomb count, interval range, movement patterns,
	/// speed, damage range and scale.
	/// </summary>
	public GameManager.SpecialPlayerFunctionTable throwBombFunctionTable;
	/// <summary>
	/// Table for the bomber role. It sets the explosion interval, damage range, debuff type and
	/// effect scale.
	/// </summary>
	public GameManager.SpecialPlayerFunctionTable suicideBombFunctionTable;

	private bool throwBombMan;
	private float nextThrowBombTime;
	/// <summary>
	/// Direction state kept between throws. GetObjectDirections reads and updates it by ref, and
	/// SetThrowBombMan resets it.
	/// </summary>
	private bool bombThrowDirUp = true;
	private int bombThrowDir;

	private bool suicideBombMan;
	/// <summary>
	/// Absolute time when the pending self-destruct goes off, or -1 when no warning is running.
	/// </summary>
	private float suicideCountDown = -1f;
	/// <summary>
	/// Starts at 0, so the first Update after SetSuicideBombMan starts a warning at once.
	/// </summary>
	private float nextSuicideTime;
	private float suicideExplosionEffectPlayTime = -1f;
	private float bombExplosionEffectTime = -1f;

	private GameObject suicideBombEffect;
	private GameObject suicideWarningEffect;
	private GameObject bombExplosionEffect;

	public BombPlayer()
	{
		this.playerType = SpecialBasePlayer.SpecialPlayerType.BOMB;
	}

	public override void Update()
	{
		// Freezes the abilities and the effect timers while the minimap waits for the kick-off
		// pass.
		if (GameManager.Instance.m_MiniMapPlay != null && GameManager.Instance.m_MiniMapPlay.WaitKickOffKickerPass()) return;
		this.UpdateBombExplosionEffect();
		this.UpdateSuicideExplosionEffect();
		// If both roles are set, only the thrower role runs.
		if (this.throwBombMan)
		{
			this.UpdateThrowBombMan();
			return;
		}
		if (this.suicideBombMan)
		{
			this.UpdateSuicideBombMan();
			return;
		}
	}

	private void UpdateThrowBombMan()
	{
		int property = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO);
		// Stays idle while either intro tutorial property is above 0 or equals -2.
		if (property > 0 || property == -2)
		{
			return;
		}
		property = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2);
		if (property > 0 || property == -2)
		{
			return;
		}
		// Nothing happens if the table allows no bombs (obstcleCreateCount 0).
		if (this.throwBombFunctionTable.obstcleCreateCount > 0 && this.nextThrowBombTime < MTime.time)
		{
			// The movement pattern depends on whether this player's side is attacking. It drives
			// both the pre-state check and the direction calculation.
			int movePattern = (!this.myPlayer.bAttacking) ? this.throwBombFunctionTable.movePatternAiDefense : this.throwBombFunctionTable.movePatternAiAttack;
			if (!SpecialBasePlayer.CheckPreState(this.throwBombFunctionTable.obstcleCreateType, movePattern, this.myPlayer))
			{
				return;
			}
			// The next throw is scheduled before directions are computed. For example, with an
			// interval of 3 to 5 and a time of 10, the next try falls between 13 and 15.
			this.nextThrowBombTime = MTime.time + UnityEngine.Random.Range(this.throwBombFunctionTable.obstcleIntervalMin, this.throwBombFunctionTable.obstcleIntervalMax);
			Player player = null;
			Vector3[] objectDirections = null;
			// Fills objectDirections with one entry per bomb to throw. It also advances the stored
			// direction state.
			SpecialBasePlayer.GetObjectDirections(this.throwBombFunctionTable, movePattern, this.myPlayer, this.myPlayer.ball.owner, this.myPlayer.transform.localPosition, this.myPlayer.currentAvatarDirection, ref this.bombThrowDirUp, ref this.bombThrowDir, ref objectDirections, ref player);
			for (int i = 0; i < objectDirections.Length; i++)
			{
				// Damage range comes from table meters times Ball.oneMeter.v. Scale is a
				// percentage, so a value of 150 gives 1.5.
				ObjectManager.Instance.AddThrowBomb(this.myPlayer, this.throwBombFunctionTable, this.myPlayer.transform.localPosition, objectDirections[i], this.throwBombFunctionTable.moveSpeed, (float)this.throwBombFunctionTable.damageRange * Ball.oneMeter.v, this.myPlayer.bMyTeam, (float)this.throwBombFunctionTable.scale * 0.01f);
			}
		}
	}

	/// <summary>
	/// Adds one bomb at once, using the ball owner's position. It skips the tutorial, interval and
	/// pre-state checks in UpdateThrowBombMan.
	/// </summary>
	public void ThrowBombForTutorial()
	{
		ObjectManager.Instance.AddThrowBomb(this.myPlayer, this.throwBombFunctionTable, this.myPlayer.transform.localPosition, this.myPlayer.ball.owner.transform.localPosition, this.throwBombFunctionTable.moveSpeed, (float)this.throwBombFunctionTable.damageRange * Ball.oneMeter.v, this.myPlayer.bMyTeam, (float)this.throwBombFunctionTable.scale * 0.01f);
	}

	private void UpdateSuicideBombMan()
	{
		// The countdown is due. The warning is hidden and the blast is resolved against the
		// opposing side.
		if (this.suicideCountDown >= 0f && this.suicideCountDown < MTime.time)
		{
			this.suicideCountDown = -1f;
			this.suicideWarningEffect.SetActive(false);
			Player[] targets = null;
			if (this.myPlayer.bMyTeam)
			{
				targets = this.myPlayer.enemy;
			}
			else
			{
				targets = this.myPlayer.player;
			}
			// Compares squared distances so no square root is needed. For example, a range of 3
			// meters with oneMeter.v of 10 gives 30 units, which is 900 squared.
			float damageRange = (float)this.suicideBombFunctionTable.damageRange * Ball.oneMeter.v;
			float damageRangeSqr = damageRange * damageRange;
			// Reads the first 11 entries of the opposing array, so that array must hold at least
			// 11 players.
			for (int i = 0; i < 11; i++)
			{
				Player player = targets[i];
				// Goalkeepers and players taking kick-offs, free kicks, corners, penalties or
				// throw-ins are never affected.
				if (player.myPositionType != Player.PositionType.GOALKEEPER)
				{
					if (!(player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower))
					{
						if ((this.myPlayer.transform.localPosition - player.transform.localPosition).sqrMagnitude < damageRangeSqr)
						{
							if (player == this.myPlayer.ball.owner)
							{
								// A hit ball owner loses the ball. It is pushed along the
								// direction from the bomber to that player.
								player.LooseBall(3, 7f * Ball.oneMeter.v, 100f, player.transform.localPosition - this.myPlayer.transform.localPosition, player, 0f, false);
							}
							float debuffTime = player.SetSpecialDebuff(this.suicideBombFunctionTable, -1f);
							// The explosion state and action are only applied when a debuff was
							// actually set and the debuff type is 1.
							if (debuffTime > 0f && (int)this.suicideBombFunctionTable.deubffType == 1)
							{
								player.SetSpecailState(8u, debuffTime);
								player.SetActionInfo(debuffTime, 0f, 0f, false, Player.ACT_FSM.PLAYER_EXPLOSION, Vector3.zero, player.gameObject.transform.localPosition, false);
							}
							BombPlayer specialPlayer = player.GetSpecialPlayer<BombPlayer>();
							if (specialPlayer != null)
							{
								// The effect is shown on the victim's own BombPlayer, if it has
								// one, for the length of the debuff.
								specialPlayer.ShowBombExplosionEffect(true, debuffTime);
							}
						}
					}
				}
			}
			SoundManager.Instance.PlaySound(1061, 0f, 1f, true, this.myPlayer.transform.localPosition.x, null);
			// The blast effect stays visible for 2 seconds. UpdateSuicideExplosionEffect then
			// hides it.
			this.suicideExplosionEffectPlayTime = MTime.time + 2f;
			this.suicideBombEffect.transform.localPosition = this.myPlayer.ball.ConvertFieldPosition(this.myPlayer.transform.localPosition);
			this.suicideBombEffect.transform.localScale = Vector3.one * (float)this.suicideBombFunctionTable.scale * 0.01f;
			this.suicideBombEffect.SetActive(true);
		}
		if (this.nextSuicideTime < MTime.time)
		{
			this.nextSuicideTime = MTime.time + UnityEngine.Random.Range(this.suicideBombFunctionTable.obstcleIntervalMin, this.suicideBombFunctionTable.obstcleIntervalMax);
			// A new cycle starts: the explosion is due 2 seconds after the warning appears.
			this.suicideCountDown = MTime.time + 2f;
			SoundManager.Instance.PlaySound(1069, 0f, 1f, false, 0f, null);
			this.suicideWarningEffect.SetActive(true);
		}
	}

	public void UpdateFace()
	{
		if (this.suicideBombMan && this.suicideCountDown >= 0f)
		{
			// While a warning countdown runs, the head is enlarged to 1.6 times the camera head
			// scale.
			this.myPlayer.avatarComponent.ChangeScale(5, ZoomCameraController.headScaleMul * 1.6f);
		}
		if (this.bombExplosionEffectTime >= 0f)
		{
			// While an explosion effect is showing, the mini player is enlarged by 1.3.
			this.myPlayer.miniPlayerObj.transform.localScale = new Vector3(0.5f, 0.5f, 1f) * ZoomCameraController.playerScaleMul * 1.3f;
		}
	}

	public void SetThrowBombMan(GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable)
	{
		this.throwBombMan = true;
		this.bombThrowDir = 2;
		this.bombThrowDirUp = true;
		this.throwBombFunctionTable = specialPlayerFunctionTable;
	}

	public void SetSuicideBombMan(GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable)
	{
		this.suicideBombMan = true;
		this.suicideBombFunctionTable = specialPlayerFunctionTable;
		// The field first holds the loaded prefab, then the clone. The clone is parented under
		// ObjectManager so it can be placed anywhere on the field.
		this.suicideBombEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Explosion_EF");
		this.suicideBombEffect = (UnityEngine.Object.Instantiate(this.suicideBombEffect) as GameObject);
		this.suicideBombEffect.name = "suicide_bomb_effect";
		this.suicideBombEffect.transform.parent = ObjectManager.Instance.gameObject.transform;
		this.suicideBombEffect.transform.localPosition = Vector3.zero;
		this.suicideBombEffect.transform.localScale = Vector3.one;
		this.suicideBombEffect.transform.localRotation = Quaternion.identity;
		this.suicideBombEffect.SetActive(false);
		this.suicideWarningEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_WarningHead_EF");
		this.suicideWarningEffect = (UnityEngine.Object.Instantiate(this.suicideWarningEffect) as GameObject);
		this.suicideWarningEffect.name = "suicide_warning_effect";
		// The warning follows the player's face object, so it moves with the head.
		this.suicideWarningEffect.transform.parent = this.myPlayer.avatarComponent.GetFaceObject().transform;
		this.suicideWarningEffect.transform.localPosition = new Vector3(0f, 0f, -0.0001f);
		this.suicideWarningEffect.transform.localScale = Vector3.one;
		this.suicideWarningEffect.transform.localRotation = Quaternion.identity;
		this.suicideWarningEffect.SetActive(false);
	}

	/// <summary>
	/// Only the Kicker_Bomb prefab is loaded here. If it fails to load, bombExplosionEffect stays
	/// null.
	/// </summary>
	public void InitBombExplosionEffect(GameObject parentObj)
	{
		GameObject original = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Kicker_Bomb_EF");
		if (original != null)
		{
			this.bombExplosionEffect = (UnityEngine.Object.Instantiate(original, Vector3.zero, Quaternion.identity) as GameObject);
			this.bombExplosionEffect.transform.parent = parentObj.transform;
			this.bombExplosionEffect.transform.localPosition = Vector3.zero;
			this.bombExplosionEffect.transform.localScale = Vector3.one;
			this.bombExplosionEffect.transform.localRotation = Quaternion.identity;
			this.bombExplosionEffect.SetActive(false);
		}
	}

	public void ShowBombExplosionEffect(bool bShow, float showTime)
	{
		if (bShow)
		{
			// The effect object is created lazily on the first hit, under the mini player object.
			if (this.bombExplosionEffect == null)
			{
				this.InitBombExplosionEffect(this.myPlayer.miniPlayerObj);
			}
			// Mathf.Max keeps the later end time. For example, a hit at 10 lasting 3 ends at 13. A
			// second hit at 11 lasting 1 leaves the end at 13.
			this.bombExplosionEffectTime = Mathf.Max(this.bombExplosionEffectTime, MTime.time + showTime);
			this.bombExplosionEffect.SetActive(true);
		}
		else
		{
			this.bombExplosionEffect.SetActive(false);
		}
	}

	private void UpdateBombExplosionEffect()
	{
		// Resets the timer to -1 before hiding, so the effect is hidden only once per show.
		if (this.bombExplosionEffectTime >= 0f && this.bombExplosionEffectTime < MTime.time)
		{
			this.bombExplosionEffectTime = -1f;
			this.ShowBombExplosionEffect(false, 0f);
		}
	}

	private void UpdateSuicideExplosionEffect()
	{
		if (this.suicideExplosionEffectPlayTime >= 0f && this.suicideExplosionEffectPlayTime < MTime.time)
		{
			this.suicideExplosionEffectPlayTime = -1f;
			this.suicideBombEffect.SetActive(false);
		}
	}
}
