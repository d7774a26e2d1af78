/*
 * Runs a mask skill that throws money-box effects from a chosen player toward a target point,
 * where they stay on the field for a short time. Update calls UpdateGoldBox each frame. It first
 * moves every live box along an eased path and retires the expired ones, then, once the cooldown
 * has passed and someone holds the ball, asks the base helpers for a target and launches one new
 * box through DropGold. Boxes move between a free pool and a play list via GetGoldBox and
 * ReturnGoldBoxInfo, so the prefab is instantiated only when the pool is empty. GetGoldBoxPos lets
 * other code find the nearest live box.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaskOil : MaskBase
{
	/// <summary>
	/// startHitTime and nextHitTime bound the current cooldown window. Both start at zero, so a
	/// launch can happen on the first frame that passes the other checks.
	/// </summary>
	private float startHitTime;
	private float nextHitTime;
	private int hitDir;
	/// <summary>
	/// hitDir and hitDirUp are passed by ref to GetObjectDirections, which can carry them over from
	/// one launch to the next.
	/// </summary>
	private bool hitDirUp = true;
	
	/// <summary>
	/// One pooled money box: its scene object, the flight start time and duration, and the flight
	/// endpoints. worldObjPos is the last computed field position, which GetGoldBoxPos reads.
	/// </summary>
	public class GoldBoxInfo
	{
		public GameObject gameObject;
		public float startTime;
		public float moveTime;
		public Vector3 startPos = Vector3.zero;
		public Vector3 endPos = Vector3.zero;
		public Vector3 worldObjPos = Vector3.zero;
	};
	/// <summary>
	/// An instance sits in at most one of these lists. GetGoldBox takes it from the pool, DropGold
	/// adds it to the play list, and expiry returns it to the pool.
	/// </summary>
	private List<GoldBoxInfo> goldBoxObjectPoolList = new List<GoldBoxInfo>();
	private List<GoldBoxInfo> goldBoxObjectPlayList = new List<GoldBoxInfo>();
	
	public MaskOil()
    {
        maskType = SpecialMaskType.OIL;
	}

    public override void Update()
    {
		UpdateGoldBox();
	}

	/// <summary>
	/// Progress through the cooldown, from 0 to 1. For example, start 10, next 14 and now 11 give
	/// 0.25. Once the window has passed, or if it has zero length, this reports 1.
	/// </summary>
	public override float GetCoolTimeRate()
	{
		if(nextHitTime <= MTime.time)
		{
			return 1.0f;
		}
		if(nextHitTime - startHitTime <= 0)
		{
			return 1.0f;
		}
		return (MTime.time - startHitTime) / (nextHitTime - startHitTime);
	}

	private void UpdateGoldBox()
    {
		if(specialPlayerFunctionTable == null)
		{
			return;
		}
		if(GameManager.Instance.m_MiniMapPlay == null)
		{
			return;
		}
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

		float circleRadius = specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;
		float circleSqrRadius = circleRadius * circleRadius;

		for(int i = 0; i < goldBoxObjectPlayList.Count; i++)
		{
			GoldBoxInfo info = goldBoxObjectPlayList[i];

			// Flight progress is clamped to 0..1 and eased with sin(rate·π/2), so the box starts
			// fast and slows to a stop. Halfway through the move time it is sin(π/4) ≈ 0.71 of the
			// way there.
			float moveRate = Mathf.Clamp(Mathf.Max(0, (MTime.time - info.startTime) / (float)info.moveTime), 0f, 1f);
			float sinValue = Mathf.Sin(moveRate * Mathf.PI / 2f);

			Vector3 worldGoldPos = (info.endPos - info.startPos) * sinValue + info.startPos;
			// The ball converts the field position into the object's local position, and
			// worldObjPos keeps the field position for distance checks.
			Vector3 localPos = ball.ConvertFieldPosition(worldGoldPos);
			info.gameObject.transform.localPosition = localPos;
			info.worldObjPos = worldGoldPos;
			bool bHit = false;
			// True only on the first frame after landing, when the previous frame's time was still
			// before the end. The looping animation therefore starts once instead of restarting
			// every frame.
			if(moveRate >= 1f && MTime.time - MTime.deltaTime < info.startTime + info.moveTime)
			{
				info.gameObject.GetComponent<Animator>().Play("Specialemode_Obstruction_MoneyBox_Looping_EF", 0, 0f);
			}

			// A box stays 3 seconds after landing. Removing at i and stepping i back keeps the
			// loop from skipping the next entry.
			if(bHit || info.startTime + info.moveTime + 3f < MTime.time)
			{
				ReturnGoldBoxInfo(info);
				goldBoxObjectPlayList.RemoveAt(i);
				i--;
			}
		}

		if(nextHitTime < MTime.time && ball.owner != null)
		{
			bool bSelectUserPlayer = true;
			Player destPlayer = null;
			GameManager.SpecialPlayerFunctionTable.MovePattern destMovePattern = GameManager.SpecialPlayerFunctionTable.MovePattern.NONE;

			bool bUpdateValue = false;
			// For my team under user control, a launch needs the configured input. Outside user
			// control it fires without input. In the remaining case, the enemy side in user mode,
			// nothing fires.
			if(bMyTeam && ZoomCameraController.IsUserControllMode() && SpecialBasePlayer.CheckInput(specialPlayerFunctionTable.obstcleCreateType))
			{
				bUpdateValue = true;
			}
			else if(ZoomCameraController.IsUserControllMode() == false)
			{
				bUpdateValue = true;
			}
			// Returning here leaves the cooldown untouched, so the whole check repeats next frame.
			if(bUpdateValue == false || GetCurrentMovePattern(ref bSelectUserPlayer, ref destPlayer, ref destMovePattern) == false)
			{
				return;
			}

			Player playerMain = null;
			Vector3[] worldPosObjs = null;
			SpecialBasePlayer.GetObjectDirections(specialPlayerFunctionTable, (int)destMovePattern, destPlayer, ball.owner, destPlayer.transform.localPosition, destPlayer.currentAvatarDirection, ref hitDirUp, ref hitDir, ref worldPosObjs, ref playerMain);
			// The cooldown restarts only when at least one target position came back, and only the
			// first position is used.
			if(worldPosObjs != null
			&& worldPosObjs.Length > 0)
			{
				startHitTime = MTime.time;
				nextHitTime = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);
				DropGold(destPlayer.transform.localPosition, worldPosObjs[0]);
			}
		}
	}
	
	/// <summary>
	/// Reuses the oldest pooled box when there is one. Otherwise it loads and instantiates the
	/// prefab under the object manager, scaled by the table's scale in hundredths, so a scale of
	/// 100 gives unit size.
	/// </summary>
	private GoldBoxInfo GetGoldBox()
	{
		GoldBoxInfo info = null;
		if(goldBoxObjectPoolList.Count > 0)
		{
			info = goldBoxObjectPoolList[0];
			goldBoxObjectPoolList.RemoveAt(0);
		}
		else
		{
			info = new GoldBoxInfo();
			info.gameObject = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_MoneyBox_EF");
			info.gameObject = Object.Instantiate(info.gameObject) as GameObject;
			info.gameObject.name = "goldbox";
			info.gameObject.transform.parent = ObjectManager.Instance.gameObject.transform;
			info.gameObject.transform.localPosition = Vector3.zero;
			info.gameObject.transform.localScale = new Vector3(1f, 1f, 1f) * specialPlayerFunctionTable.scale * 0.01f;
			info.gameObject.transform.localRotation = Quaternion.identity;
		}
		info.gameObject.SetActive(true);
		return info;
	}
	
	/// <summary>
	/// Hides the box and puts it back in the pool; a null argument is ignored.
	/// </summary>
	private void ReturnGoldBoxInfo(GoldBoxInfo info)
	{
		if(info == null)
		{
			return;
		}
		info.gameObject.SetActive(false);
		goldBoxObjectPoolList.Add(info);
	}
	
	/// <summary>
	/// Starts a 0.495-second flight from startPos to destPos and resets the rotation of a possibly
	/// reused box. It plays the launch animation from its first frame and a sound positioned by the
	/// box's x.
	/// </summary>
	private void DropGold(Vector3 startPos, Vector3 destPos)
	{
		GoldBoxInfo info = GetGoldBox();
		info.gameObject.transform.localRotation = Quaternion.identity;
		info.startTime = MTime.time;
		info.moveTime = 0.495f;
		info.startPos = startPos;
		info.worldObjPos = info.startPos;
		info.endPos = destPos;

		info.gameObject.GetComponent<Animator>().Play("Specialemode_Obstruction_MoneyBox_EF", 0, 0f);

		goldBoxObjectPlayList.Add(info);

		SoundManager.Instance.PlaySound(SoundTable.sound.Voice_IgnitionBomb, 0f, 1.0f, true, info.worldObjPos.x);
	}

	/// <summary>
	/// Finds the live box nearest playerPos on the ground plane (y ignored) within 10 m. It writes
	/// that box's squared distance to dis and a standing point to destPos, or returns false when no
	/// box qualifies.
	/// </summary>
	public bool GetGoldBoxPos(Vector3 playerPos, ref Vector3 destPos, ref float dis, Ball ball)
	{
		if(goldBoxObjectPlayList.Count <= 0)
		{
			return false;
		}

		float radius = 10.0f * Ball.oneMeter.v;
		float sqrRadius = radius * radius;

		dis = float.MaxValue;

		bool bSelect = false;

		for(int i = 0; i < goldBoxObjectPlayList.Count; i++)
		{
			GoldBoxInfo temp = goldBoxObjectPlayList[i];

			Vector3 dir = temp.worldObjPos - playerPos;
			dir.y = 0.0f;

			float sqrMg = dir.sqrMagnitude;

			// Comparing squared lengths avoids square roots. Both dis and the 10 m limit are
			// squared here, and dis stays squared on return.
			if(sqrMg < dis && sqrMg < sqrRadius)
			{
				dis = sqrMg;
				destPos = temp.worldObjPos;
				bSelect = true;
			}
		}

		if(bSelect == false)
		{
			return false;
		}

		// The target is clamped to the field plus a 5 m margin on every side.
		float min_x = -ball.fieldHalfSizeX.v - 5.0f * Ball.oneMeter.v;
		float max_x = ball.fieldHalfSizeX.v + 5.0f * Ball.oneMeter.v;
		float min_z = -ball.fieldHalfSizeZ.v - 5.0f * Ball.oneMeter.v;
		float max_z = ball.fieldHalfSizeZ.v + 5.0f * Ball.oneMeter.v;
		destPos.x = Mathf.Clamp(destPos.x, min_x, max_x);
		destPos.z = Mathf.Clamp(destPos.z, min_z, max_z);

		// Pulls the point back toward the player by damageRange metres along the player-to-box
		// line, giving the edge of the box's range nearest the player. If the point equals
		// playerPos, the normalized vector is zero and the point is unchanged.
		destPos = destPos - (destPos - playerPos).normalized * specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;

		return true;
	}
}
