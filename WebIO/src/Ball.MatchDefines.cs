using UnityEngine;

/// <summary>
/// Shot aiming, the goal-in flight types, the shot sounds and the debug markers of the ball.
/// </summary>
public partial class Ball : MonoBehaviour
{
	/// <summary>
	/// Flight of a goal-in ball, indexed by goalInType (set in GoalIn): 0 a shot, 1 a long pass,
	/// 2 a short pass, 3 a lobbed pass, 4 a loose ball.
	/// </summary>
	public enum AirType
	{
		CUT = 0,
		AIRLANE = 1,
		ROLLING = 2,
		FLOATING = 3,
		DEFEND = 4,
	}

	public static class SOUND_INFO
	{
		public const int KICK_COMMON = 1032;			// 슛 킥 소리
		public const int ANNOUNCE_SHOOT = 2120;			// 중계 "슛" (한국어)
		public const int ANNOUNCE_SHOOT_EN = 3120;		// 중계 "슛" (영어)
		public const int MUL_SHOOT = ANNOUNCE_SHOOT;
		public const int MUL_SHOOT_EN = ANNOUNCE_SHOOT_EN;
	}

	/// <summary>
	/// A shot on target: the ball flies to where its line crosses the goal line, kept half a metre
	/// inside the posts. The keeper's save or the goal is settled by shootResult, not here. A zero
	/// direction, or one that never reaches the goal line, takes a random point in the mouth.
	/// kickType 0 is a low shot, 1 a lob.
	/// </summary>
	void MakeShootIn(bool bGoalIn, Vector3 shootDir, Vector3 goalTarget, bool bAttackDirectionIsLeft, out Vector3 destPos, int kickType)
	{
		float limitZ = Mathf.Max(0f, goalPostHalfSizeZ.v - 0.5f * oneMeter.v);
		float z;
		if (GetGoalLineCrossZ(shootDir, goalTarget, out z))
			z = Mathf.Clamp(z, goalTarget.z - limitZ, goalTarget.z + limitZ);
		else
			z = goalTarget.z + Random.Range(-limitZ, limitZ);

		destPos = new Vector3(goalTarget.x, 0f, z);
		SetState(kickType == 0 ? BallState.SHOOT : BallState.LOBBING_SHOOT);
	}

	/// <summary>
	/// A shot that misses. Aimed at the mouth but not on target (shootValid), it goes 0.5 to 3
	/// metres wide of the nearer post; a lob may go over instead, which the lob height takes care
	/// of. Aimed wide, it keeps its own line, but never nearer the goal than that and never past
	/// the touch line.
	/// </summary>
	void MakeShootOut(bool shootValid, Vector3 shootDir, Vector3 goalTarget, bool bAttackDirectionIsLeft, out Vector3 destPos, int kickType)
	{
		float wideZ = goalPostHalfSizeZ.v + Random.Range(0.5f, 3.0f) * oneMeter.v;
		float z;
		bool bCross = GetGoalLineCrossZ(shootDir, goalTarget, out z);
		if (bCross == false)
			z = gameObject.transform.localPosition.z;

		float side = (z - goalTarget.z < 0f) ? -1f : 1f;
		if (shootValid || bCross == false || Mathf.Abs(z - goalTarget.z) < wideZ)
			z = goalTarget.z + side * wideZ;
		z = Mathf.Clamp(z, -fieldHalfSizeZ.v, fieldHalfSizeZ.v);

		destPos = new Vector3(goalTarget.x, 0f, z);
		SetState(kickType == 0 ? BallState.SHOOT_OUT : BallState.LOBBING_SHOOT_OUT);
	}

	/// <summary>
	/// z where the line from the ball along shootDir meets the goal line; false when the
	/// direction does not head for that goal line.
	/// </summary>
	bool GetGoalLineCrossZ(Vector3 shootDir, Vector3 goalTarget, out float z)
	{
		Vector3 pos = gameObject.transform.localPosition;
		z = pos.z;
		float dx = goalTarget.x - pos.x;
		if (Mathf.Abs(shootDir.x) < 0.0001f || dx * shootDir.x <= 0f)
			return false;

		z = pos.z + shootDir.z * (dx / shootDir.x);
		return true;
	}

	/// <summary>
	/// With showDebug on, two markers follow the ball's destination and the start of its last
	/// pass or shot; turning it off removes them.
	/// </summary>
	void UpdateDebug()
	{
		if (showDebug == false)
		{
			if (debugParentObject != null)
			{
				Destroy(debugParentObject);
				debugParentObject = null;
				debugLine.Clear();
			}
			return;
		}

		if (debugParentObject == null)
		{
			debugParentObject = new GameObject("BallDebug");
			debugParentObject.transform.parent = gameObject.transform.parent;
			debugParentObject.transform.localPosition = Vector3.zero;
			debugLine.Clear();
			for (int i = 0; i < 2; ++i)
			{
				GameObject marker = new GameObject(i == 0 ? "DestXZ" : "StartPos");
				marker.transform.parent = debugParentObject.transform;
				debugLine.Add(marker);
			}
		}

		bool bShoot = eState == BallState.SHOOT || eState == BallState.LOBBING_SHOOT || eState == BallState.SHOOT_OUT || eState == BallState.LOBBING_SHOOT_OUT;
		debugLine[0].transform.localPosition = destXZ;
		debugLine[1].transform.localPosition = bShoot ? shootStartPos : passStartPos;
	}
}
