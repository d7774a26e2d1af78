/*
 * Runs a mask skill that spawns sandstorm effects at random field spots. They travel and bounce
 * off the field edges for a set time, knocking the ball loose from opposing players they touch and
 * debuffing them. Update keeps a small state machine in nextShowTornadoTime and tornadoPlayTime,
 * where -1 means unset. It schedules a cooldown, waits for input (or for non-user mode) to call
 * ShowTornado, and calls HideTornado once the holding time ends. Each frame every active object is
 * advanced, reflected off the boundary, placed on screen and tested against the opposing team.
 * Objects cycle between a pool and a play list via GetNewObject and ReturnObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaskPharaoh : MaskBase
{
	private GameObject tornadoAnimObj;
	private GameObject tornadoObj;
	private float startTornadoTime;
	/// <summary>
	/// The -1 values mean "not set", and Update and GetCoolTimeRate test for negative values rather
	/// than zero.
	/// </summary>
	private float tornadoStartTime = -1f;
	private Vector3 lastTornadoPos = Vector3.zero;
	private float nextShowTornadoTime = -1f;
	private float tornadoPlayTime = -1f;
	
	/// <summary>
	/// One pooled sandstorm: the visible effect, and the time its position was last advanced. It
	/// also holds a helper object whose local position stores the field position, and the current
	/// travel direction.
	/// </summary>
	private class ObjectData
	{
		public GameObject effectObj;
		public float effectStartTime;
		public GameObject worldPosObj = new GameObject();
		public Vector3 dir = Vector3.right;
	}

	private List<ObjectData> objectPoolList = new List<ObjectData>();
	private List<ObjectData> playObjectList = new List<ObjectData>();

	public MaskPharaoh()
	{
		maskType = SpecialMaskType.PHARAOH;
	}
	
	/// <summary>
	/// Reports 0 while a storm is active; otherwise the fraction from the cooldown start toward
	/// nextShowTornadoTime. For example, start 20, next 30 and now 25 give 0.5. While
	/// nextShowTornadoTime is -1 the difference is not positive, so it reports 1.
	/// </summary>
	public override float GetCoolTimeRate()
	{
		if(tornadoPlayTime >= 0.0f)
		{
			return 0;
		}

		if(nextShowTornadoTime - startTornadoTime <= 0)
		{
			return 1;
		}
		return (MTime.time - startTornadoTime) / (nextShowTornadoTime - startTornadoTime);
	}

	public override void Destructor()
	{
		tornadoAnimObj = null;
		tornadoObj = null;
	}
	
	/// <summary>
	/// Clears all active storms at once but leaves the timers alone, so tornadoPlayTime still runs
	/// out normally afterwards.
	/// </summary>
	public override void RefereeTime()
	{
		HideTornado();
	}
	
	private void ShowTornado()
	{
		if(specialPlayerFunctionTable.obstcleCreateCount <= 0)
		{
			return;
		}

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

		for(int i = 0; i < specialPlayerFunctionTable.obstcleCreateCount; i++)
		{
			ObjectData temp = GetNewObject();
			
			Vector3 worldPos = Vector3.zero;
			// The spawn point is random within the field shrunk by 1 unit on each side.
			worldPos.x = Random.Range(-ball.fieldHalfSizeX.v + 1.0f, ball.fieldHalfSizeX.v - 1.0f);
			worldPos.y = 0;
			worldPos.z = Random.Range(-ball.fieldHalfSizeZ.v + 1.0f, ball.fieldHalfSizeZ.v - 1.0f);
			
			temp.worldPosObj.transform.localPosition = worldPos;
			// The direction is one of the four diagonals (45°, 135°, 225° or 315° about y),
			// because the integer Random.Range(0, 4) excludes its upper bound.
			temp.dir = Quaternion.Euler(0, (45.0f + Random.Range(0, 4) * 90.0f), 0) * Vector3.right;

			temp.effectObj.transform.localScale = new Vector3(1, 1, 1) * specialPlayerFunctionTable.scale * 0.01f;
			temp.effectObj.SetActive(true);
			// Resetting effectStartTime here means the first Update moves the object only by the
			// time elapsed since spawning.
			temp.effectStartTime = MTime.time;
			
			playObjectList.Add(temp);
		}
		
		SoundManager.Instance.PlaySound(SoundTable.sound.Voice_TornadoCreation, 0f, 1.0f, false, 0f);
	}
	
	private void HideTornado()
	{
		// Every active object returns to the pool before the play list is cleared, so none is
		// lost.
		for(int i = 0; i < playObjectList.Count; i++)
		{
			ReturnObject(playObjectList[i]);
		}
		playObjectList.Clear();
	}
	
	public override void Update()
	{
		// A new cooldown is scheduled only when idle, with no cooldown pending and no storm
		// running.
		if(nextShowTornadoTime < 0
		&& tornadoPlayTime < 0)
		{
			nextShowTornadoTime = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);
			startTornadoTime = MTime.time;
		}
		if(nextShowTornadoTime >= 0
		&& nextShowTornadoTime < MTime.time)
		{
			// The same input gate as the other masks. Setting nextShowTornadoTime to -1 while
			// tornadoPlayTime is positive stops the idle check above from scheduling a cooldown
			// while the storm lasts.
			if(bMyTeam && ZoomCameraController.IsUserControllMode() && SpecialBasePlayer.CheckInput(specialPlayerFunctionTable.obstcleCreateType))
			{
				nextShowTornadoTime = -1;
				tornadoPlayTime = MTime.time + specialPlayerFunctionTable.holdingTime;
				ShowTornado();
			}
			else if(ZoomCameraController.IsUserControllMode() == false)
			{
				nextShowTornadoTime = -1;
				tornadoPlayTime = MTime.time + specialPlayerFunctionTable.holdingTime;
				ShowTornado();
			}
		}
		// When the holding time passes, both timers are cleared, so the next Update starts a fresh
		// cooldown.
		if(tornadoPlayTime >= 0
		&& tornadoPlayTime < MTime.time)
		{
			tornadoPlayTime = -1;
			nextShowTornadoTime = -1;

			HideTornado();
		}

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		
		// Corners (-X,+Z), (+X,+Z), (+X,-Z) and (-X,-Z). They are used in pairs below as the left,
		// top, right and bottom edges.
		Vector3 min_min_pos = new Vector3(-ball.fieldHalfSizeX.v, 0, ball.fieldHalfSizeZ.v);
		Vector3 max_min_pos = new Vector3(ball.fieldHalfSizeX.v, 0, ball.fieldHalfSizeZ.v);
		Vector3 max_max_pos = new Vector3(ball.fieldHalfSizeX.v, 0, -ball.fieldHalfSizeZ.v);
		Vector3 min_max_pos = new Vector3(-ball.fieldHalfSizeX.v, 0, -ball.fieldHalfSizeZ.v);
		
		for(int i = 0; i < playObjectList.Count; i++)
		{
			ObjectData temp = playObjectList[i];

			Vector3 worldPos = temp.worldPosObj.transform.localPosition;
			Vector3 moveDir = temp.dir.normalized;

			// Time since the object was last advanced. Moving effectStartTime to now makes each
			// frame travel elapsed × moveSpeed metres.
			float startTime = MTime.time - temp.effectStartTime;
			if(startTime > 0)
			{
				temp.effectStartTime = MTime.time;
				Vector3 destDir = worldPos + moveDir * startTime * specialPlayerFunctionTable.moveSpeed * Ball.oneMeter.v;
			
				// While the target lies outside the field, this finds where the path crosses the
				// matching edge, moves the start to that hit and mirrors the target across the
				// edge. It stops when the target is inside or no crossing is found. With half
				// width 10, a target x of 12 becomes 8.
				while(true)
				{
					bool bChangeLeft = false;
					bool bChangeTop = false;
					bool bChangeRight = false;
					bool bChangeBottom = false;

					// A target outside on both axes sets two flags. The else-if chain below tries
					// left or right first, and the other edge is handled on the next pass.
					if(destDir.x < -ball.fieldHalfSizeX.v)
					{
						bChangeLeft = true;
						if(destDir.z < -ball.fieldHalfSizeZ.v)
						{
							bChangeBottom = true;
						}
						else if(destDir.z > ball.fieldHalfSizeZ.v)
						{
							bChangeTop = true;
						}
					}
					else if(destDir.x > ball.fieldHalfSizeX.v)
					{
						bChangeRight = true;
						if(destDir.z < -ball.fieldHalfSizeZ.v)
						{
							bChangeBottom = true;
						}
						else if(destDir.z > ball.fieldHalfSizeZ.v)
						{
							bChangeTop = true;
						}
					}
					else if(destDir.z < -ball.fieldHalfSizeZ.v)
					{
						bChangeBottom = true;
					}
					else if(destDir.z > ball.fieldHalfSizeZ.v)
					{
						bChangeTop = true;
					}

					Vector3 collisionPos = destDir;
					if(bChangeLeft && Ball.IsIntersectLineToLine(min_max_pos, min_min_pos, worldPos, destDir, ref collisionPos))
					{
						worldPos = collisionPos;
						destDir.x = -ball.fieldHalfSizeX.v + (-ball.fieldHalfSizeX.v - destDir.x);
					}
					else if(bChangeTop && Ball.IsIntersectLineToLine(min_min_pos, max_min_pos, worldPos, destDir, ref collisionPos))
					{
						worldPos = collisionPos;
						destDir.z = ball.fieldHalfSizeZ.v + (ball.fieldHalfSizeZ.v - destDir.z);
					}
					else if(bChangeRight && Ball.IsIntersectLineToLine(max_min_pos, max_max_pos, worldPos, destDir, ref collisionPos))
					{
						worldPos = collisionPos;
						destDir.x = ball.fieldHalfSizeX.v + (ball.fieldHalfSizeX.v - destDir.x);
					}
					else if(bChangeBottom && Ball.IsIntersectLineToLine(max_max_pos, min_max_pos, worldPos, destDir, ref collisionPos))
					{
						worldPos = collisionPos;
						destDir.z = -ball.fieldHalfSizeZ.v + (-ball.fieldHalfSizeZ.v - destDir.z);
					}
					else
					{
						break;
					}
				}

				// The final position is the last target. The direction becomes the vector from the
				// last bounce point (or the start) to it, so a reflected path keeps its mirrored
				// heading.
				temp.worldPosObj.transform.localPosition = destDir;
				temp.dir = destDir - worldPos;
			}
			
			Vector3 localPos = ball.ConvertFieldPosition(temp.worldPosObj.transform.localPosition);
			temp.effectObj.transform.localPosition = localPos + new Vector3(0, 0, 0);
			
			// A storm affects the side opposite its owner: enemies for my team's mask, my players
			// otherwise.
			Player[] playerArray = null;
			if(bMyTeam)
			{
				playerArray = ball.enemy;
			}
			else
			{
				playerArray = ball.player;
			}
			
			float circleRadius = specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;
			float circleSqrRadius = circleRadius * circleRadius;
			
			// Reads exactly the first 11 entries. Goalkeepers, set-piece takers and players
			// already held or frozen are skipped.
			for(int n = 0; n < 11; n++)
			{
				Player player = playerArray[n];
				if(player.myPositionType == Player.PositionType.GOALKEEPER)
				{
					continue;
				}
				if(player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower)
				{
					continue;
				}
				if(player.IsSpecailState(BasicProtocol.HealingState.CANT_MOVE_HOLD
									   | BasicProtocol.HealingState.FROZEN))
				{
					continue;
				}

				if((temp.worldPosObj.transform.localPosition - player.transform.localPosition).sqrMagnitude < circleSqrRadius)
				{
					// An owner inside the range loses the ball, and for my team the loss counter
					// is incremented first.
					if(player == ball.owner)
					{
						if(player.bMyTeam)
						{
							GameManager.Instance.myTeamLoseBallByPharaohTornado.v++;
						}
						player.LooseBall(3, 3f * Ball.oneMeter.v, 30f, player.currentAvatarDirection, player, 0f, false);
					}

					// The debuff is applied on every frame a player stays inside the range, not
					// once per storm. Its returned time is passed to the player's PharaohPlayer,
					// if present.
					float time = player.SetSpecialDebuff(specialPlayerFunctionTable, -1);
					PharaohPlayer specialPlayer = player.GetSpecialPlayer<PharaohPlayer>();
					if(specialPlayer != null)
					{
						specialPlayer.StartTornadoBuff(time, temp.worldPosObj);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reuses the oldest pooled object, or instantiates the sandstorm prefab under the object
	/// manager with the table's scale. The new object stays hidden until ShowTornado activates it.
	/// </summary>
	private ObjectData GetNewObject()
	{
		ObjectData objectData = null;
		if(objectPoolList.Count > 0)
		{
			objectData = objectPoolList[0];
			objectPoolList.RemoveAt(0);
		}
		else
		{
			objectData = new ObjectData();
			
			objectData.effectStartTime = 0;
			objectData.effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialmode_SandStorm_EF");
			objectData.effectObj = Object.Instantiate(objectData.effectObj) as GameObject;

			objectData.effectObj.name = "mask_tornado";
			if(objectData.effectObj != null)
			{
				
				objectData.effectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
				objectData.effectObj.transform.localPosition = Vector3.zero;
				objectData.effectObj.transform.localScale = new Vector3(1, 1, 1) * specialPlayerFunctionTable.scale * 0.01f;
				objectData.effectObj.transform.localRotation = Quaternion.identity;
				objectData.effectObj.SetActive(false);
			}
		}
		
		return objectData;
	}
	
	/// <summary>
	/// Hides the effect and pools the data; a null argument is ignored.
	/// </summary>
	private void ReturnObject(ObjectData objectData)
	{
		if(objectData == null)
		{
			return;
		}
		
		if(objectData.effectObj != null)
		{
			objectData.effectObj.SetActive(false);
		}
		
		objectPoolList.Add(objectData);
	}
}
