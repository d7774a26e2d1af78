/*
 * Runs a timed hazard for one team. After a random cooldown, it spawns obstcleCreateCount balls at
 * random field points; when the user controls the camera, it also waits for input. The balls slide
 * diagonally, bounce off the field edges and stun non-goalkeeper opponents who come within
 * damageRange. Update drives a repeating cycle through nextShowFrankenBallTime and
 * frankenBallPlayTime, where -1 marks an idle timer. ShowFrankenBall and HideFrankenBall move
 * ObjectData entries between the pooled list and the playing list. Each playing ball owns a
 * looping sound whose unique id is kept in frankenBallSound, and HideFrankenBall and Destructor
 * stop those sounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaskFranken : MaskBase
{
	/// <summary>
	/// One ball. The local position of worldPosObj holds the ball's field coordinate, which is
	/// mapped each frame to display positions for the two effect objects. The GameObject is created
	/// when the instance is built, so pooled entries keep and reuse it.
	/// </summary>
	class ObjectData
	{
		public GameObject worldPosObj = new GameObject();
		public GameObject effectObj;
		public GameObject effectObj2;
		public float effectStartTime;
		public Vector3 dir = Vector3.right;
	}
	/// <summary>
	/// Idle entries. GetNewObject takes them from the front and ReturnObject adds them back at the
	/// end.
	/// </summary>
	List<ObjectData> objectPoolList = new List<ObjectData>();
	/// <summary>
	/// Balls that are currently moving and dealing damage. HideFrankenBall empties this list.
	/// </summary>
	List<ObjectData> playObjectList = new List<ObjectData>();
	/// <summary>
	/// Time the current cooldown began, used as the base for GetCoolTimeRate.
	/// </summary>
	float startFrankenBallTime;
	/// <summary>
	/// Time the next spawn becomes allowed. It is -1 while nothing is scheduled or while balls are
	/// out.
	/// </summary>
	float nextShowFrankenBallTime = -1.0f;
	/// <summary>
	/// Time at which the playing balls are removed. It is -1 when none are out.
	/// </summary>
	float frankenBallPlayTime = -1.0f;
	/// <summary>
	/// Sound unique ids indexed by ball. The array is allocated at the first spawn with
	/// obstcleCreateCount slots, and 0 marks a stopped slot.
	/// </summary>
	int[] frankenBallSound;
	public MaskFranken()
	{
		maskType = SpecialMaskType.FRANKEN;
	}
	public override float GetCoolTimeRate()
	{
		// Returns 0 while balls are out. Otherwise it returns the elapsed fraction of the
		// cooldown: start 10, next 14 and time 12 give 0.5. The result is not clamped, so it
		// passes 1 while a due spawn waits for input.
		if (frankenBallPlayTime >= 0.0f)
			return 0.0f;
		// A zero or negative span returns a full gauge instead of dividing by it. This covers the
		// initial values of 0 and -1.
		if ((nextShowFrankenBallTime - startFrankenBallTime) <= 0.0f)
			return 1.0f;
		return (MTime.time - startFrankenBallTime) / (nextShowFrankenBallTime - startFrankenBallTime);
	}
	public override void Destructor()
	{
		if (frankenBallSound != null)
		{
			for (int i = 0; i < frankenBallSound.Length; i++)
			{
				// The stop is only reserved while SoundManager is not being destroyed. The slot is
				// zeroed either way.
				if (!SoundManager.destroyThis && frankenBallSound[i] > 0)
					SoundManager.Instance.ReserveStopSoundByUniqId(frankenBallSound[i]);
				frankenBallSound[i] = 0;
			}
		}
	}
	void ShowFrankenBall()
	{
		// With no count configured nothing spawns. The caller has already set frankenBallPlayTime,
		// so the holding time still runs.
		if (specialPlayerFunctionTable.obstcleCreateCount <= 0)
			return;

		if (frankenBallSound == null)
			frankenBallSound = new int[specialPlayerFunctionTable.obstcleCreateCount];

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		for (int i = 0; i < specialPlayerFunctionTable.obstcleCreateCount; i++)
		{
			ObjectData objectData = GetNewObject();
			Vector3 position = Vector3.zero;
			// Spawn points are inset 1 unit from each edge, so a ball starts inside the bounds
			// that the bounce loop checks.
			position.x = Random.Range(-ball.fieldHalfSizeX.v + 1.0f, ball.fieldHalfSizeX.v - 1.0f);
			position.y = 0.0f;
			position.z = Random.Range(-ball.fieldHalfSizeZ.v + 1.0f, ball.fieldHalfSizeZ.v - 1.0f);
			objectData.worldPosObj.transform.localPosition = position;
			// Integer Random.Range excludes 4, so k is 0 to 3. The heading is therefore one of the
			// four diagonals: 45, 135, 225 or 315 degrees around Y.
			objectData.dir = Quaternion.Euler(0, 45.0f + Random.Range(0, 4) * 90, 0) * Vector3.right;
			objectData.effectObj.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
			// The second object is drawn at twice the ball's scale.
			objectData.effectObj2.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f * 2.0f;
			objectData.effectObj.SetActive(true);
			objectData.effectObj2.SetActive(true);
			objectData.effectStartTime = MTime.time;

			playObjectList.Add(objectData);

			// Any sound still left in this slot is stopped before the new loop replaces its id.
			if (frankenBallSound[i] > 0)
				SoundManager.Instance.StopSoundByUniqId(frankenBallSound[i]);
			// Starts a looping sound attached to the ball's world object. Its id is read back from
			// lastPlayEffectSoundUniqId right after the call.
			SoundManager.Instance.PlaySound(1075, 0, 1.0f, true, 0.0f, objectData.worldPosObj);
			frankenBallSound[i] = SoundManager.Instance.lastPlayEffectSoundUniqId;
		}
	}
	void HideFrankenBall()
	{
		for (int i = 0; i < playObjectList.Count; i++)
		{
			ReturnObject(playObjectList[i]);
			// Slot i pairs with playObjectList[i], because ShowFrankenBall fills both in the same
			// order.
			SoundManager.Instance.StopSoundByUniqId(frankenBallSound[i]);
			frankenBallSound[i] = 0;
		}
		playObjectList.Clear();
	}
	public override void Update()
	{
		UpdateFrankenBall();
	}
	void UpdateFrankenBall()
	{
		// When both timers are idle, the last cycle has ended or none has begun, so the next spawn
		// is scheduled a random interval from now.
		if (nextShowFrankenBallTime < 0.0f && frankenBallPlayTime < 0.0f)
		{
			nextShowFrankenBallTime = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);
			startFrankenBallTime = MTime.time;
		}
		
		if (nextShowFrankenBallTime >= 0.0f)
		{
			if (nextShowFrankenBallTime < MTime.time)
			{
				// In user-control mode only a bMyTeam mask fires, and only on the configured
				// input. Without that mode it fires as soon as the cooldown passes. If the mode is
				// on and bMyTeam is false, neither branch runs and the spawn waits.
				if (bMyTeam && ZoomCameraController.IsUserControllMode() && SpecialBasePlayer.CheckInput(specialPlayerFunctionTable.obstcleCreateType))
				{
					nextShowFrankenBallTime = -1.0f;
					frankenBallPlayTime = MTime.time + specialPlayerFunctionTable.holdingTime;
					ShowFrankenBall();
				}
				else if (!ZoomCameraController.IsUserControllMode())
				{
					nextShowFrankenBallTime = -1.0f;
					frankenBallPlayTime = MTime.time + specialPlayerFunctionTable.holdingTime;
					ShowFrankenBall();
				}
			}
		}
		
		// Once the holding time is over, both timers go to -1, so the next Update schedules a
		// fresh cooldown.
		if (frankenBallPlayTime >= 0.0f)
		{
			if (frankenBallPlayTime < MTime.time)
			{
				frankenBallPlayTime = -1.0f;
				nextShowFrankenBallTime = -1.0f;
				HideFrankenBall();
			}
		}

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		// The pairs p4-p1, p1-p2, p2-p3 and p3-p4 form the x-min, z-max, x-max and z-min edges
		// used by the bounce test.
		Vector3 p1 = new Vector3(-ball.fieldHalfSizeX.v, 0.0f, ball.fieldHalfSizeZ.v);
		Vector3 p2 = new Vector3(ball.fieldHalfSizeX.v, 0.0f, ball.fieldHalfSizeZ.v);
		Vector3 p3 = new Vector3(ball.fieldHalfSizeX.v, 0.0f, -ball.fieldHalfSizeZ.v);
		Vector3 p4 = new Vector3(-ball.fieldHalfSizeX.v, 0.0f, -ball.fieldHalfSizeZ.v);
		for (int i = 0; i < playObjectList.Count; i++)
		{
			ObjectData objectData = playObjectList[i];

			Vector3 startPosition = objectData.worldPosObj.transform.localPosition;
			Vector3 dir = objectData.dir.normalized;
			// effectStartTime is reset on every step, so delta is the time since this ball last
			// moved.
			float delta = MTime.time - objectData.effectStartTime;
			if (delta > 0.0f)
			{
				objectData.effectStartTime = MTime.time;
				// Speed is in meters scaled by Ball.oneMeter. For example, speed 2, delta 0.5 and
				// oneMeter 10 move the ball 10 units.
				Vector3 endPosition = startPosition + dir * delta * specialPlayerFunctionTable.moveSpeed * Ball.oneMeter.v;
				// 필드 밖이면 튕기기
				while (true)
				{
					// Each pass finds the edges endPosition lies beyond and reflects it across the
					// first edge the path from startPosition actually crosses. It then restarts
					// from the hit point, so one long step can bounce several times. The loop ends
					// when no edge is crossed.
					bool bLeft = false;
					bool bUp = false;
					bool bRight = false;
					bool bDown = false;
					if (endPosition.x < -ball.fieldHalfSizeX.v)
					{
						bLeft = true;
						if (endPosition.z < -ball.fieldHalfSizeZ.v)
							bDown = true;
						else if (endPosition.z > ball.fieldHalfSizeZ.v)
							bUp = true;
					}
					else if (endPosition.x > ball.fieldHalfSizeX.v)
					{
						bRight = true;
						if (endPosition.z < -ball.fieldHalfSizeZ.v)
							bDown = true;
						else if (endPosition.z > ball.fieldHalfSizeZ.v)
							bUp = true;
					}
					else if (endPosition.z < -ball.fieldHalfSizeZ.v)
					{
						bDown = true;
					}
					else if (endPosition.z > ball.fieldHalfSizeZ.v)
					{
						bUp = true;
					}

					Vector3 intersect = endPosition;
					if (bLeft && Ball.IsIntersectLineToLine(p4, p1, startPosition, endPosition, ref intersect))    // 오른쪽 가로 벽(좌)
					{
						startPosition = intersect;
						// Mirrors x across the left edge. With a half width of 50, an x of -53
						// becomes -50 + 3 = -47.
						endPosition.x = -ball.fieldHalfSizeX.v + (-ball.fieldHalfSizeX.v - endPosition.x);
					}
					else if (bUp && Ball.IsIntersectLineToLine(p1, p2, startPosition, endPosition, ref intersect))    // 아래 세로 벽
					{
						startPosition = intersect;
						endPosition.z = ball.fieldHalfSizeZ.v + (ball.fieldHalfSizeZ.v - endPosition.z);
					}
					else if (bRight && Ball.IsIntersectLineToLine(p2, p3, startPosition, endPosition, ref intersect))    // 오른쪽 가로 벽(우)
					{
						startPosition = intersect;
						endPosition.x = ball.fieldHalfSizeX.v + (ball.fieldHalfSizeX.v - endPosition.x);
					}
					else if (bDown && Ball.IsIntersectLineToLine(p3, p4, startPosition, endPosition, ref intersect))    // 윗쪽 세로 벽
					{
						startPosition = intersect;
						endPosition.z = -ball.fieldHalfSizeZ.v + (-ball.fieldHalfSizeZ.v - endPosition.z);
					}
					else
						break;
				}
				objectData.worldPosObj.transform.localPosition = endPosition;
				// startPosition is now the last wall hit, so this is the reflected heading. With
				// no bounce it keeps the old direction unnormalized, and the next step normalizes
				// it.
				objectData.dir = endPosition - startPosition;
			}
			Vector3 playPosition = ball.ConvertFieldPosition(objectData.worldPosObj.transform.localPosition);
			objectData.effectObj.transform.localPosition = playPosition + new Vector3(0, 0, 0);
			// The second object sits 15 units lower on y than the ball.
			objectData.effectObj2.transform.localPosition = playPosition + new Vector3(0, -15, 0);

			Player[] targetTeamPlayers = null;
			if (bMyTeam)
				targetTeamPlayers = ball.enemy;
			else
				targetTeamPlayers = ball.player;

			// The range is converted from meters to units and then squared, so it can be compared
			// with sqrMagnitude.
			float damageRangeSqr = specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;
			damageRangeSqr *= damageRangeSqr;
			// Checks the first 11 entries of the opposing team array. Goalkeepers and set-piece
			// takers are skipped.
			for (int j = 0; j < 11; j++)
			{
				Player attackTargetPlayer = targetTeamPlayers[j];
				if (attackTargetPlayer.myPositionType == Player.PositionType.GOALKEEPER)
					continue;

				if (attackTargetPlayer.bKickOffKicker || attackTargetPlayer.bFreeKicker || attackTargetPlayer.bCornerKicker || attackTargetPlayer.bPenaltyKicker || attackTargetPlayer.bThrower)
					continue;

				// No earlier hit is recorded here, so the debuff and state are applied again on
				// each frame the player stays in range.
				if ((objectData.worldPosObj.transform.localPosition - attackTargetPlayer.transform.localPosition).sqrMagnitude < damageRangeSqr)
				{
					if (attackTargetPlayer == ball.owner)
					{
						// A ball owner in range loses the ball before being stunned.
						attackTargetPlayer.LooseBall(3, 3.0f * Ball.oneMeter.v, 30, attackTargetPlayer.currentAvatarDirection, attackTargetPlayer);
					}

					// The duration returned here also times state 64 and the shock effect.
					float stunTime = attackTargetPlayer.SetSpecialDebuff(specialPlayerFunctionTable, -1);
					attackTargetPlayer.SetSpecailState(64, stunTime);
					FrankenPlayer frankenPlayer = attackTargetPlayer.GetSpecialPlayer<FrankenPlayer>();
					if (frankenPlayer != null)
					{
						frankenPlayer.ShowElectricShockEffect(true, stunTime);
					}
				}
			}
		}
	}

	/// <summary>
	/// Takes the oldest pooled entry. Otherwise it instantiates both prefabs, parents them under
	/// ObjectManager and leaves them inactive until ShowFrankenBall places, scales and enables
	/// them.
	/// </summary>
	ObjectData GetNewObject()
	{
		ObjectData objectData = null;
		if (objectPoolList.Count > 0)
		{
			objectData = objectPoolList[0];
			objectPoolList.RemoveAt(0);
		}
		else
		{
			objectData = new ObjectData();
			objectData.effectStartTime = 0.0f;

			objectData.effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_FrankenBall_EF");
			objectData.effectObj = (GameObject)GameObject.Instantiate(objectData.effectObj);
			objectData.effectObj.name = "franken_mask";
			objectData.effectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
			objectData.effectObj.transform.localPosition = Vector3.zero;
			objectData.effectObj.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
			objectData.effectObj.transform.localRotation = Quaternion.identity;
			objectData.effectObj.SetActive(false);

			objectData.effectObj2 = Resource.Load<GameObject>("Prefabs/SpecialPlayer/FrankenShadowObject");
			objectData.effectObj2 = (GameObject)GameObject.Instantiate(objectData.effectObj2);
			objectData.effectObj2.name = "franken_mask2";
			objectData.effectObj2.transform.parent = ObjectManager.Instance.gameObject.transform;
			objectData.effectObj2.transform.localPosition = Vector3.zero;
			objectData.effectObj2.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
			objectData.effectObj2.transform.localRotation = Quaternion.identity;
			objectData.effectObj2.SetActive(false);
		}
		return objectData;
	}
	/// <summary>
	/// Hides both effects and pools the entry. worldPosObj stays alive for reuse.
	/// </summary>
	void ReturnObject(ObjectData objectData)
	{
		if (objectData == null)
			return;
		if (objectData.effectObj != null)
		{
			objectData.effectObj.SetActive(false);
		}
		if (objectData.effectObj2 != null)
		{
			objectData.effectObj2.SetActive(false);
		}
		objectPoolList.Add(objectData);
	}
}
