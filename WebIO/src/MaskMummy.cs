/*
 * Runs a scorpion hazard for one team. After a random cooldown, obstcleCreateCount scorpions spawn
 * at random field points; in user-control mode they also wait for input. They slide diagonally,
 * bounce off the field edges and are removed after holdingTime. Each frame a scorpion's animation
 * follows the quadrant of its heading. Opponents within damageRange who are not already in state
 * 8192 receive a debuff that sets that state and starts the MummyPlayer buff. Timers at -1 mean
 * idle, and entries move between a pooled list and a playing list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaskMummy : MaskBase
{
	/// <summary>
	/// One scorpion. The local position of worldPosObj holds its field coordinate, which is mapped
	/// each frame to the display position of effectObj.
	/// </summary>
	class ObjectData
	{
		public GameObject worldPosObj = new GameObject();
		public GameObject effectObj;
		public float effectStartTime;
		public Vector3 dir = Vector3.right;
	}
	List<ObjectData> objectPoolList = new List<ObjectData>();
	List<ObjectData> playObjectList = new List<ObjectData>();
	float startScorpionTime;
	/// <summary>
	/// Time the next wave becomes allowed. It is -1 while nothing is scheduled or while scorpions
	/// are out.
	/// </summary>
	float nextShowScorpionTime = -1.0f;
	/// <summary>
	/// Time at which the playing scorpions are removed. It is -1 when none are out.
	/// </summary>
	float scorpionPlayTime = -1.0f;
	public MaskMummy()
	{
		maskType = SpecialMaskType.MUMMY;
	}
	public override float GetCoolTimeRate()
	{
		// Returns 0 while scorpions are out. Otherwise it returns the elapsed cooldown fraction:
		// start 20, next 30 and time 25 give 0.5. The result is unclamped, so it passes 1 while a
		// due wave waits for input.
		if (scorpionPlayTime >= 0.0f)
			return 0.0f;
		// A zero or negative span returns a full gauge. This covers the initial values of 0 and
		// -1.
		if ((nextShowScorpionTime - startScorpionTime) <= 0.0f)
			return 1.0f;
		return (MTime.time - startScorpionTime) / (nextShowScorpionTime - startScorpionTime);
	}
	public override void Destructor()
	{
	}
	public override void RefereeTime()    // 심판 등장시
	{
		// Returns every active scorpion to the pool.
		HideScorpion();
	}
	void ShowScorpion()
	{
		// With no count, no scorpions appear, even though the caller has already started the
		// holding time.
		if (specialPlayerFunctionTable.obstcleCreateCount <= 0)
			return;

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		for (int i = 0; i < specialPlayerFunctionTable.obstcleCreateCount; i++)
		{
			ObjectData objectData = GetNewObject();
			Vector3 position = Vector3.zero;
			// Spawn points are inset 1 unit from each edge.
			position.x = Random.Range(-ball.fieldHalfSizeX.v + 1.0f, ball.fieldHalfSizeX.v - 1.0f);
			position.y = 0.0f;
			position.z = Random.Range(-ball.fieldHalfSizeZ.v + 1.0f, ball.fieldHalfSizeZ.v - 1.0f);
			objectData.worldPosObj.transform.localPosition = position;
			// Integer Random.Range excludes 4, so the heading is one of the four diagonals, 45 +
			// 90k degrees.
			objectData.dir = Quaternion.Euler(0, 45.0f + Random.Range(0, 4) * 90, 0) * Vector3.right;
			objectData.effectObj.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
			objectData.effectObj.SetActive(true);
			objectData.effectStartTime = MTime.time;

			playObjectList.Add(objectData);
		}
		// Plays one non-looping sound per wave, not one per scorpion.
		SoundManager.Instance.PlaySound(1193, 0, 1.0f, false, 0.0f, null);
	}
	void HideScorpion()
	{
		for (int i = 0; i < playObjectList.Count; i++)
		{
			ReturnObject(playObjectList[i]);
		}
		playObjectList.Clear();
	}
	public override void Update()
	{
		// When both timers are idle, the next wave is scheduled a random obstcleIntervalMin to
		// obstcleIntervalMax seconds from now.
		if (nextShowScorpionTime < 0.0f && scorpionPlayTime < 0.0f)
		{
			nextShowScorpionTime = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);
			startScorpionTime = MTime.time;
		}

		if (nextShowScorpionTime >= 0.0f)
		{
			if (nextShowScorpionTime < MTime.time)
			{
				// In user-control mode only a bMyTeam mask fires, and only on the configured
				// input. Without that mode the wave fires once the cooldown passes.
				if (bMyTeam && ZoomCameraController.IsUserControllMode() && SpecialBasePlayer.CheckInput(specialPlayerFunctionTable.obstcleCreateType))
				{
					nextShowScorpionTime = -1.0f;
					scorpionPlayTime = MTime.time + specialPlayerFunctionTable.holdingTime;
					ShowScorpion();
				}
				else if (!ZoomCameraController.IsUserControllMode())
				{
					nextShowScorpionTime = -1.0f;
					scorpionPlayTime = MTime.time + specialPlayerFunctionTable.holdingTime;
					ShowScorpion();
				}
			}
		}

		if (scorpionPlayTime >= 0.0f)
		{
			if (scorpionPlayTime < MTime.time)
			{
				// Resetting both timers to -1 makes the next Update start a new cooldown.
				scorpionPlayTime = -1.0f;
				nextShowScorpionTime = -1.0f;
				HideScorpion();
			}
		}

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		Vector3 p1 = new Vector3(-ball.fieldHalfSizeX.v, 0.0f, ball.fieldHalfSizeZ.v);
		Vector3 p2 = new Vector3(ball.fieldHalfSizeX.v, 0.0f, ball.fieldHalfSizeZ.v);
		Vector3 p3 = new Vector3(ball.fieldHalfSizeX.v, 0.0f, -ball.fieldHalfSizeZ.v);
		Vector3 p4 = new Vector3(-ball.fieldHalfSizeX.v, 0.0f, -ball.fieldHalfSizeZ.v);
		for (int i = 0; i < playObjectList.Count; i++)
		{
			ObjectData objectData = playObjectList[i];
			
			Vector3 startPosition = objectData.worldPosObj.transform.localPosition;
			Vector3 dir = objectData.dir.normalized;
			// effectStartTime is reset on every step, so delta is the time since this scorpion
			// last moved.
			float delta = MTime.time - objectData.effectStartTime;
			if (delta > 0.0f)
			{
				objectData.effectStartTime = MTime.time;
				Vector3 endPosition = startPosition + dir * delta * specialPlayerFunctionTable.moveSpeed * Ball.oneMeter.v;
				// 필드 밖이면 튕기기
				while (true)
				{
					// Each pass reflects endPosition across the first edge the path actually
					// crosses and restarts from the hit point. The loop stops when no edge is
					// crossed.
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
						// becomes -47.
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
				// Measured from the last wall hit, this is the reflected heading.
				objectData.dir = endPosition - startPosition;
			}
			Vector3 playPosition = ball.ConvertFieldPosition(objectData.worldPosObj.transform.localPosition);
			objectData.effectObj.transform.localPosition = playPosition + new Vector3(0, 0, 0);
			string aniName = string.Empty;
			// The quadrant of the heading picks the clip. For example, a dir of (1, 0, -1) gives
			// Right_Down, and a zero x or z counts as Left or Down.
			if (objectData.dir.x > 0.0f && objectData.dir.z > 0.0f)
			{
				aniName = "Specialemode_Obstruction_Scorpion_Right_Up_EF";
			}
			else if (objectData.dir.x > 0.0f && objectData.dir.z <= 0.0f)
			{
				aniName = "Specialemode_Obstruction_Scorpion_Right_Down_EF";
			}
			else if (objectData.dir.x <= 0.0f && objectData.dir.z > 0.0f)
			{
				aniName = "Specialemode_Obstruction_Scorpion_Left_Up_EF";
			}
			else
			{
				aniName = "Specialemode_Obstruction_Scorpion_Left_Down_EF";
			}

			var currentAnimatorStateInfo = objectData.effectObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
			// Play restarts the clip from time 0, so it is only called when the wanted state
			// differs from the current one.
			if (!currentAnimatorStateInfo.IsName(aniName))
			{
				objectData.effectObj.GetComponent<Animator>().Play(aniName, 0, 0);
			}

			Player[] targetTeamPlayers = null;
			if (bMyTeam)
				targetTeamPlayers = ball.enemy;
			else
				targetTeamPlayers = ball.player;

			float damageRangeSqr = specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;
			damageRangeSqr *= damageRangeSqr;
			for (int j = 0; j < 11; j++)
			{
				Player attackTargetPlayer = targetTeamPlayers[j];
				if (attackTargetPlayer.myPositionType == Player.PositionType.GOALKEEPER)
					continue;
			
				if (attackTargetPlayer.bKickOffKicker || attackTargetPlayer.bFreeKicker || attackTargetPlayer.bCornerKicker || attackTargetPlayer.bPenaltyKicker || attackTargetPlayer.bThrower)
					continue;

				// Players already in state 8192 are skipped, so the stun is not reapplied while it
				// lasts.
				if (attackTargetPlayer.IsSpecailState(8192))
					continue;

				if ((objectData.worldPosObj.transform.localPosition - attackTargetPlayer.transform.localPosition).sqrMagnitude < damageRangeSqr)
				{
					// The returned duration also times state 8192 and the scorpion buff.
					float stunTime = attackTargetPlayer.SetSpecialDebuff(specialPlayerFunctionTable, -1);
					attackTargetPlayer.SetSpecailState(8192, stunTime);
					MummyPlayer mummyPlayer = attackTargetPlayer.GetSpecialPlayer<MummyPlayer>();
					if (mummyPlayer != null)
					{
						mummyPlayer.StartScorpionBuff(stunTime);
					}
					SoundManager.Instance.PlaySound(1194, 0, 1.0f, true, attackTargetPlayer.transform.localPosition.x, null);
				}
			}
		}
	}

	/// <summary>
	/// Takes the oldest pooled scorpion. Otherwise it instantiates one from the prefab, parented
	/// under ObjectManager and left inactive until ShowScorpion places, scales and enables it.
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
			objectData.effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Scorpion_EF");
			objectData.effectObj = (GameObject)GameObject.Instantiate(objectData.effectObj);
			objectData.effectObj.name = "mask_scorpion";
			if (objectData.effectObj != null)
			{
				objectData.effectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
				objectData.effectObj.transform.localPosition = Vector3.zero;
				objectData.effectObj.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
				
				objectData.effectObj.transform.localRotation = Quaternion.identity;
				objectData.effectObj.SetActive(false);
			}
		}
		return objectData;
	}
	/// <summary>
	/// Hides the effect and pools the entry. worldPosObj stays alive for reuse.
	/// </summary>
	void ReturnObject(ObjectData objectData)
	{
		if (objectData == null)
			return;
		if (objectData.effectObj != null)
		{
			objectData.effectObj.SetActive(false);
		}
		objectPoolList.Add(objectData);
	}
}
