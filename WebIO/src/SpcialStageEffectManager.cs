/*
 * Runs the stage-wide obstacle effects of a special-mode match. Start picks one function table for
 * the current special stage, and each Update uses its functionType to call one routine. That
 * routine spawns, moves and times effect objects, and applies ball loss, debuffs and special
 * states to the field players those objects reach. The routines share the pooled ObjectData lists,
 * the spawn timer and the rugby and sparta lists, and the table is fixed after Start, so only one
 * routine's state is used by an instance. Each Get method reuses a pooled entry or instantiates
 * prefabs, and each Return method hides the entry and adds it back to its pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every timer in this class is an absolute MTime.time value, not a countdown. A pause in Update
/// therefore leaves overdue events to fire on the first update that runs afterwards.
/// </summary>
public class SpcialStageEffectManager : MonoBehaviour {
	/// <summary>
	/// Static handle to the live manager. It is set in Awake and cleared in OnDestroy, so code that
	/// reaches it after destruction gets null.
	/// </summary>
	static public SpcialStageEffectManager Instance = null;

	/// <summary>
	/// Assigned only in Start. It stays null outside special mode or when no stage table is found,
	/// and Update then does nothing at all.
	/// </summary>
	GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable;
	/// <summary>
	/// Pooled record for one field obstacle. worldPosObj holds its field position, which
	/// ConvertFieldPosition maps to the display position of effectObj (and effectObj2 if used).
	/// effectStartTime anchors the timing windows, or holds the last movement step for moving
	/// obstacles. prevTime lets a time threshold be seen exactly once. soundUniqIndex is a playing
	/// sound id, with 0 meaning none. bSetFlag marks that the one-shot phase has run, and dir is
	/// the travel direction of moving obstacles.
	/// </summary>
	class ObjectData {
		/// <summary>
		/// Each new ObjectData creates its own empty GameObject here. It only carries a position,
		/// and nothing in this class destroys it.
		/// </summary>
		public GameObject worldPosObj = new GameObject();
		public GameObject effectObj = null;
		public GameObject effectObj2 = null;
		public float effectStartTime = 0f;
		public float prevTime = 0f;
		public int soundUniqIndex = 0;
		public bool bSetFlag = false;
		public Vector3 dir = Vector3.right;
	}
	/// <summary>
	/// Idle ObjectData entries. GetNewObject takes from the front and ReturnObject appends at the
	/// back.
	/// </summary>
	List<ObjectData> objectPoolList = new List<ObjectData>();
	/// <summary>
	/// Obstacles currently alive for the active functionType. The update loops remove entries with
	/// RemoveAt followed by i-- so the next entry is not skipped.
	/// </summary>
	List<ObjectData> playObjectList = new List<ObjectData>();
	/// <summary>
	/// Time of the next bomb or oil batch. Starting at 0 makes the first batch appear on the first
	/// update that reaches the spawn check.
	/// </summary>
	float nextStageEffectShowTime = 0f;

	/// <summary>
	/// Seconds the first enemy has spent attacking while no pumpkin ball is held. It resets to 0
	/// only when a holding period ends.
	/// </summary>
	float skillCoolTime = 0f;
	/// <summary>
	/// End time of the current pumpkin ball holding period, or -1 when none is active.
	/// </summary>
	float skillHoldingTime = -1f;

	/// <summary>
	/// Rugby throw objects in flight or stuck to a hit player. Entries move to the pool when their
	/// progress reaches 1.
	/// </summary>
	List<RugbyPlayer.StraightThrowInfo> activeStarightObjectList = new List<RugbyPlayer.StraightThrowInfo>();
	List<RugbyPlayer.StraightThrowInfo> starightObjectPoolList = new List<RugbyPlayer.StraightThrowInfo>();

	/// <summary>
	/// Looping sound ids, one per franken obstacle, sized obstcleCreateCount when first created. A
	/// slot is 0 or less when no sound is held.
	/// </summary>
	int[] frankenBallSound = null;
	/// <summary>
	/// Which layout the 12 rugby avatars hold: 0 before the first layout, 1 while enemy[0] attacks
	/// left, 2 otherwise. It lets UpdateRugbyPlayerBasePos rebuild positions only when the side
	/// changes.
	/// </summary>
	int currentSetPos = 0; // 1,2
	/// <summary>
	/// Field positions of the 12 avatars. These are the start points of their throws.
	/// </summary>
	Vector3[] avatarPos;
	GameObject[] avatarGameObject;
	AvatarComponent[] avatarComponent;
	/// <summary>
	/// Per avatar: the time before which it may not throw again, and the armed random wait before
	/// its first throw (-1 means not armed).
	/// </summary>
	float[] nextStraightThrowTime;
	float[] waitTimeForThrow;
	/// <summary>
	/// Idle clip and flip for each avatar, restored once a throw animation has ended.
	/// </summary>
	string[] baseAnimationName;
	bool[] baseAnimationFlipX;

	/// <summary>
	/// One plunger strike. State 1 means the face marker is shown, 2 the plunger has hit and the
	/// debuff is applied, 3 the release clip is playing. A start time of -1 means finished, and the
	/// next update returns the entry to the pool.
	/// </summary>
	class SpartaArrowInfo {
		public int spartaArrowState = 0;
		public int spartaArrowTargetIndex = -1;
		public float spartaArrowStartTime = -1f;
		public GameObject spartaArrowEffectObj1 = null;
		public GameObject spartaArrowEffectObj2 = null;
	}
	List<SpartaArrowInfo> spartaArrowPlayList = new List<SpartaArrowInfo>();
	List<SpartaArrowInfo> spartaArrowPoolList = new List<SpartaArrowInfo>();
	/// <summary>
	/// Time of the next allowed strike, or -1 before the first schedule.
	/// </summary>
	float spartaArrowNextStartTime = -1f;

	/// <summary>
	/// Per field player index 0..10, with -1 meaning idle: the time the lift started, the drop
	/// duration, the drop start time and the height the drop starts from.
	/// </summary>
	float[] oilFallPlayerHeightTime;
	float[] oilFallPlayerDropTime;
	float[] oilFallPlayerDropStartTime;
	float[] oilFallPlayerDropStartHeight;
	/// <summary>
	/// True once the oil hit sound has played for the current batch. A new batch clears it, so the
	/// sound plays at most once per batch.
	/// </summary>
	bool oilSoundPlay = false;

	void Awake() {
		// Set in Awake rather than Start so that other components' Start methods already see the
		// instance.
		Instance = this;
	}

	void Start () {
		// Outside special mode the table stays null, which turns off every routine in Update.
		if (GameManager.Instance.specialModeGame) {
			var stageTable = GameManager.Instance.GetSpecialStageTable(GameManager.Instance.specialModeStageIndex.v);
			if (stageTable != null) {
				// The stage's obstcleIndex selects the function table. It is read only once, so a
				// change during the match is not picked up.
				specialPlayerFunctionTable = GameManager.Instance.GetSpecialPlayerFunctionTable(stageTable.obstcleIndex);
			}
		}
	}

	void OnDestroy() {
		// Stops each held looping franken sound unless SoundManager.destroyThis is set. Each slot
		// is then zeroed so the id is not used again.
		if (frankenBallSound != null) {
			for (int i = 0; i < frankenBallSound.Length; i++) {
				if (!SoundManager.destroyThis && frankenBallSound[i] > 0) {
					SoundManager.Instance.StopSoundByUniqId(frankenBallSound[i]);
				}
				frankenBallSound[i] = 0;
			}
		}
		Instance = null;
	}

	public void Update() {
		// While the mini map play waits for the kick-off kicker's pass, no obstacle spawns, moves
		// or hits. Schedules keep running on MTime.time, so an overdue batch spawns at once
		// afterwards.
		if (GameManager.Instance.m_MiniMapPlay != null && GameManager.Instance.m_MiniMapPlay.WaitKickOffKickerPass()) {
			return;
		}

		// Each functionType value reaches at most one routine. Values not listed, such as 0, make
		// Update do nothing.
		if (specialPlayerFunctionTable != null) {
			if (specialPlayerFunctionTable.functionType == 1) { // bomb
				UpdateNuclearBomb();
			}
			else if (specialPlayerFunctionTable.functionType == 2) { // pumpkin
				UpdatePumpkinBall();
			}
			else if (specialPlayerFunctionTable.functionType == 4) { // rugby
				UpdateRugbyBall();
			}
			else if (specialPlayerFunctionTable.functionType == 3) { // franken
				UpdateFrankenBall();
			}
			else if (specialPlayerFunctionTable.functionType == 5) { // oil
				UpdateOilFall();
			}
			else if (specialPlayerFunctionTable.functionType == 6) { // SpartaArrow
				UpdateSpartaArrow();
			}
			else if (specialPlayerFunctionTable.functionType == 8) { // Pharaoh
				UpdatePharaoh();
			}
			else if (specialPlayerFunctionTable.functionType == 7) { // Mummy
				UpdateMummy();
			}
		}
	}

	void UpdateNuclearBomb() {
		// Timeline of one bomb: a warning sound can start one second after spawning, it explodes
		// once after 2.5 s, and it returns to the pool after 5 s. For example, a bomb spawned at
		// t=10 may get the sound when a frame crosses t=11, explodes on the first frame after
		// 12.5, and is removed after 15.
		Ball ball = null;
		if (GameManager.Instance.m_MiniMapPlay != null) {
			ball = GameManager.Instance.m_MiniMapPlay.ball;
		}
		else {
			return;
		}

		// First pass: among the bombs whose one-second mark falls in this frame, only the one
		// closest in x to the ball gets the warning sound.
		ObjectData soundPlayObj = null;
		float soundPlayHorizontalPos = float.MaxValue;
		for (int i = 0; i<playObjectList.Count; i++) {
			var objData = playObjectList[i];
			float prevTime = objData.prevTime;
			// prevTime is replaced before the test, so the interval (previous frame, now] contains
			// the mark in exactly one frame. On the spawn frame now equals effectStartTime, so the
			// mark cannot match yet.
			objData.prevTime = MTime.time;

			float checkTime = objData.effectStartTime + 1.0f;
			// soundUniqIndex of 0 also keeps a bomb from getting a second warning sound.
			if (objData.soundUniqIndex == 0 && checkTime > prevTime && checkTime <= MTime.time) {
				float diff = Mathf.Abs(ball.transform.localPosition.x - objData.worldPosObj.transform.localPosition.x);
				if (diff < soundPlayHorizontalPos) {
					soundPlayObj = objData;
					soundPlayHorizontalPos = diff;
				}
			}
		}
		if (soundPlayObj != null) {
			SoundManager.Instance.PlaySound(1068, 0f, 1f, true, soundPlayObj.worldPosObj.transform.localPosition.x);
			// The id is stored so the explosion can stop this bomb's warning sound.
			soundPlayObj.soundUniqIndex = SoundManager.Instance.lastPlayEffectSoundUniqId;
		}

		// Second pass: explosions and removals. It also finds the exploding bomb closest in x to
		// the ball, so only one explosion sound plays per frame.
		bool bFind = false;
		float foundNearPosX = 0f;
		soundPlayHorizontalPos = float.MaxValue;
		for (int i = 0; i<playObjectList.Count; i++) {
			ObjectData objData = playObjectList[i];

			// bSetFlag makes the explosion run exactly once, and sends the entry to the removal
			// branch in later frames.
			if (!objData.bSetFlag && objData.effectStartTime + 2.5f < MTime.time) {
				objData.bSetFlag = true;
				// 플레이어들 충돌 체크.
				Player[] AllPlayer = null;
				AllPlayer = ball.player;
				// damageRange is in meters and Ball.oneMeter converts it to field units. Squared
				// values avoid a square root: damageRange 3 with oneMeter 10 gives radius 30 and
				// compares against 900.
				float checkRadius = specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;
				float checkRadiusSqr = checkRadius*checkRadius;
				// Only the first 11 entries of ball.player are tested. Goalkeepers and any
				// kick-off, free-kick, corner, penalty or throw-in taker are never hit.
				for(int j = 0 ; j < 11 ; j++) {
					var player = AllPlayer[j];

					if (player.myPositionType == Player.PositionType.GOALKEEPER) {
						continue;
					}

					if (player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower) {
						continue;
					}

					// The distance includes y, unlike the rugby hit test, which ignores y.
					var checkVec = objData.worldPosObj.transform.localPosition - player.transform.localPosition;
					if (checkVec.sqrMagnitude < checkRadiusSqr) {
						// A ball owner in range loses the ball, pushed away from the bomb's
						// centre. Losses by my team are also counted.
						if (player == ball.owner) {
							if (player.bMyTeam) {
								GameManager.Instance.myTeamLoseBallByNuclear.v++;
							}
							player.LooseBall(3, 7f * Ball.oneMeter.v, 100f, player.transform.localPosition - objData.worldPosObj.transform.localPosition, player, 0, false);
						}

						// SetSpecialDebuff returns the debuff duration. The special state and the
						// explosion action apply only when that duration is positive and
						// deubffType is 1.
						float debuffTime = player.SetSpecialDebuff(specialPlayerFunctionTable);
						if (debuffTime > 0 && specialPlayerFunctionTable.deubffType == 1) {
							player.SetSpecailState(8u, debuffTime);
							player.SetActionInfo(debuffTime, 0f, 0f, false, Player.ACT_FSM.PLAYER_EXPLOSION, Vector3.zero, player.gameObject.transform.localPosition, false);
						}

						// The explosion effect is shown only for players that have a BombPlayer
						// special component.
						var bombPlayer = player.GetSpecialPlayer<BombPlayer>();
						if (bombPlayer != null) {
							bombPlayer.ShowBombExplosionEffect(true, debuffTime);
						}
					}
				}
				// Exploding ends this bomb's warning sound, and the id is cleared so it is not
				// stopped again.
				if (objData.soundUniqIndex > 0) {
					SoundManager.Instance.StopSoundByUniqId(objData.soundUniqIndex);
					objData.soundUniqIndex = 0;
				}

				float diff = Mathf.Abs(ball.transform.localPosition.x - objData.worldPosObj.transform.localPosition.x);
				if (diff < soundPlayHorizontalPos) {
					bFind = true;
					foundNearPosX = objData.worldPosObj.transform.localPosition.x;
					soundPlayHorizontalPos = diff;
				}
			}
			else if (objData.bSetFlag && objData.effectStartTime + 5f < MTime.time) {
				ReturnObject(objData);
				playObjectList.RemoveAt(i);
				i--;
			}
		}
		if (bFind) {
			SoundManager.Instance.PlaySound(1061, 0f, 1f, true, foundNearPosX);
		}

		// Spawns obstcleCreateCount bombs at once and schedules the next batch. For example, an
		// interval of 3..6 at t=20 gives the next batch at some time between 23 and 26.
		if (nextStageEffectShowTime < MTime.time) {
			nextStageEffectShowTime = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);
			for (int i = 0; i < specialPlayerFunctionTable.obstcleCreateCount; i++) {
				ObjectData newObj = GetNewObject();
				Vector3 newPos = Vector3.zero;
				// Bombs may land anywhere inside the field half sizes, edges included.
				newPos.x = Random.Range(-(ball.fieldHalfSizeX.v), ball.fieldHalfSizeX.v);
				newPos.y = 0f;
				newPos.z = Random.Range(-(ball.fieldHalfSizeZ.v), ball.fieldHalfSizeZ.v);
				newObj.worldPosObj.transform.localPosition = newPos;
				newObj.bSetFlag = false;
				newObj.effectStartTime = MTime.time;
				// The effect is shown at the converted field position right away. The explosion
				// follows 2.5 s later.
				newObj.effectObj.transform.localPosition = ball.ConvertFieldPosition(newObj.worldPosObj.transform.localPosition);
				newObj.effectObj.SetActive(true);
				playObjectList.Add(newObj);
			}
		}
	}

	ObjectData GetNewObject() {
		// Takes the oldest pooled entry, or builds a new one with the prefab for the current
		// functionType. For the other types (pumpkin, rugby, sparta) no effect object is loaded
		// and both effect fields stay null.
		ObjectData newObj;

		if (objectPoolList.Count > 0) {
			newObj = objectPoolList[0];
			objectPoolList.RemoveAt(0);
		}
		else {
			newObj = new ObjectData();

			newObj.effectStartTime = 0f;
			if (specialPlayerFunctionTable.functionType == 1) { // bomb
				newObj.effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_BigExplosion_EF");
				// Instantiate replaces the loaded prefab reference with its clone, so effectObj
				// always refers to a scene object.
				newObj.effectObj = Instantiate(newObj.effectObj) as GameObject;
				newObj.effectObj.name = "stage_effect";
			}
			else if (specialPlayerFunctionTable.functionType == 3) { // franken
				newObj.effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_FrankenBall_EF");
				newObj.effectObj = Instantiate(newObj.effectObj) as GameObject;
				newObj.effectObj.name = "stage_effect";

				// Only the franken type gets a second object, a shadow, which UpdateFrankenBall
				// moves along with the ball.
				newObj.effectObj2 = Resource.Load<GameObject>("Prefabs/SpecialPlayer/FrankenShadowObject");
				newObj.effectObj2 = Instantiate(newObj.effectObj2) as GameObject;
				newObj.effectObj2.name = "stage_effect2";
			}
			else if (specialPlayerFunctionTable.functionType == 5) { // oil
				newObj.effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_OilVolcano_EF");
				newObj.effectObj = Instantiate(newObj.effectObj) as GameObject;
				newObj.effectObj.name = "stage_effect";
			}
			else if (specialPlayerFunctionTable.functionType == 8) { // Pharaoh
				newObj.effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialmode_SandStorm_EF");
				newObj.effectObj = Instantiate(newObj.effectObj) as GameObject;
				newObj.effectObj.name = "stage_effect";
			}
			else if (specialPlayerFunctionTable.functionType == 7) { // Mummy
				newObj.effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Scorpion_EF");
				newObj.effectObj = Instantiate(newObj.effectObj) as GameObject;
				newObj.effectObj.name = "stage_effect";
			}

			if (newObj.effectObj != null) {
				// New effects hang under this manager and start hidden; the caller activates them.
				// Scale is table.scale in percent, so a scale of 150 gives 1.5.
				newObj.effectObj.transform.parent = gameObject.transform;
				newObj.effectObj.transform.localPosition = Vector3.zero;
				newObj.effectObj.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
				newObj.effectObj.transform.localRotation = Quaternion.identity;
				newObj.effectObj.SetActive(false);
			}
			if (newObj.effectObj2 != null) {
				newObj.effectObj2.transform.parent = gameObject.transform;
				newObj.effectObj2.transform.localPosition = Vector3.zero;
				newObj.effectObj2.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
				newObj.effectObj2.transform.localRotation = Quaternion.identity;
				newObj.effectObj2.SetActive(false);
			}
		}
		// Only these fields are reset on reuse. Position, dir, effectStartTime and effect scale
		// must be set by the caller.
		newObj.bSetFlag = false;
		newObj.soundUniqIndex = 0;
		newObj.prevTime = 0;

		return newObj;
	}
	/// <summary>
	/// Hides an entry and appends it to the pool; null is ignored. The caller must remove the entry
	/// from playObjectList itself.
	/// </summary>
	void ReturnObject(ObjectData objectData) {
		if (objectData == null)
			return;
		if (objectData.effectObj != null)
			objectData.effectObj.SetActive(false);
		if (objectData.effectObj2 != null)
			objectData.effectObj2.SetActive(false);
		objectPoolList.Add(objectData);
	}

	/***********************************
	 * 펌킨
	 * *********************************/
	void UpdatePumpkinBall() {
		// Makes the ball special for a while after the first enemy has spent enough time
		// attacking. skillCoolTime grows only while enemy[0].bAttacking and no holding period is
		// active. For example, with obstcleCreateValue 10 and holdingTime 5, ten attacking seconds
		// ending at t=30 make the ball special until t=35, and counting then starts again from 0.
		Player enemy1 = GameManager.Instance.m_MiniMapPlay.enemy[0];
		Ball ball = enemy1.ball;
		Player owner = ball.owner;
		// When a holding period has ended, both values reset, so the cool time starts over.
		if (skillHoldingTime >= 0 && skillHoldingTime < MTime.time) {
			skillCoolTime = 0f;
			skillHoldingTime = -1f;
		}

		if (enemy1.bAttacking && skillHoldingTime < 0f) {
			skillCoolTime += MTime.deltaTime;
			if (skillCoolTime >= specialPlayerFunctionTable.obstcleCreateValue) {
				// If the ball already holds a special ball, skillCoolTime keeps growing and the
				// trigger is retried every frame until the ball is free.
				if (!ball.IsOwnSpecialBall()) {
					string ballName = string.Empty;
					// The sprite name depends on the team of enemy[0]. The colour passed is a
					// green tint (29, 246, 0 out of 255).
					if (enemy1.bMyTeam) {
						ballName = specialPlayerFunctionTable.myTeamBallSpriteName;
					}
					else {
						ballName = specialPlayerFunctionTable.enemyTeamBallSpriteName;
					}
					ball.SetSpecialBallInfo(specialPlayerFunctionTable, enemy1.bMyTeam, specialPlayerFunctionTable.holdingTime, ballName, new Color(29f / 255f, 246f / 255f, 0));
					skillHoldingTime = MTime.time + specialPlayerFunctionTable.holdingTime;

					SoundManager.Instance.PlaySound(1072, 0f, 1f, false, 0f);
				}
			}
		}
	}

	/***********************************
	 * 럭비
	 * *********************************/
	void InitRugbyBall() {
		// Builds the 12 thrower avatars only once. A non-null avatarPos marks that this has been
		// done, and every other rugby array is created along with it.
		if (avatarPos != null) {
			return;
		}
		avatarPos = new Vector3[12];
		avatarGameObject = new GameObject[12];
		avatarComponent = new AvatarComponent[12];
		nextStraightThrowTime = new float[12];
		waitTimeForThrow = new float[12];
		baseAnimationName = new string[12];
		baseAnimationFlipX = new bool[12];

		// All avatars use the head, skin and scale of the first enemy team card, and the keeper
		// colours of the enemy uniform.
		var myPlayerCard = GameManager.Instance.gamePlayEnemyTeamCardList[0].tableOriginCardInfo;
		var itemTable = GameManager.Instance.GetItemUniformCard(GameManager.Instance.enemyTeamUniformIndex.v);

		for (int i = 0; i < 12; i++) {
			nextStraightThrowTime[i] = 0f;
			waitTimeForThrow[i] = -1f;
			avatarGameObject[i] = new GameObject("dodgeplayer_" + (i + 1).ToString());
			avatarGameObject[i].transform.parent = ObjectManager.Instance.gameObject.transform;
			// Base scale 0.5 by 0.5, multiplied by the zoom camera's player scale and by the card
			// scale in percent.
			avatarGameObject[i].transform.localScale = new Vector3(0.5f, 0.5f, 1f) * ZoomCameraController.playerScaleMul *  myPlayerCard.scale * 0.01f;
			// Parked at z 200 until UpdateRugbyPlayerBasePos places them on the first rugby
			// update.
			avatarGameObject[i].transform.localPosition = new Vector3(0f, 0f, 200f);
			avatarComponent[i] = avatarGameObject[i].AddComponent<AvatarComponent>();
			avatarComponent[i].InitPartIndexStringInfo(myPlayerCard.headName, myPlayerCard.skinName, false);
			avatarComponent[i].ChangeAnimation("Idle_90", true);
			avatarComponent[i].ChangeScale((int)AvatarComponent.PartType.HEAD, ZoomCameraController.headScaleMul);
			avatarComponent[i].ChangeOffset((int)AvatarComponent.PartType.HEAD, new Vector3(0f, ZoomCameraController.headOffsetY, 0f));

			if (itemTable != null) {
				Vector3 uniformTop = Vector3.zero;
				Vector3 uniformBottom = Vector3.zero;
				// A game that is not a home game takes the home keeper colours, and a home game
				// takes the away keeper colours.
				if (!GameManager.Instance.homeGame) {
					uniformTop = itemTable.homeKeeperTop;
					uniformBottom = itemTable.homeKeeperBottom;
				}
				else {
					uniformTop = itemTable.awayKeeperTop;
					uniformBottom = itemTable.awayKeeperBottom;
				}
				avatarComponent[i].ChangeUniformColor(uniformTop, uniformBottom);
			}
		}
	}
	void UpdateRugbyPlayerBasePos() {
		// Arranges the 12 avatars around the right end of the field while enemy[0] attacks left,
		// and around the mirrored left end otherwise. currentSetPos makes the loop run only when
		// the side changes. Indices 0..2 stand beyond the top touchline, 3..8 beyond the goal line
		// and 9..11 beyond the bottom touchline. The cross-zone checks in UpdateRugbyBall pick
		// avatars 0..5 or 6..11 from this layout.
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

		if (GameManager.Instance.m_MiniMapPlay.enemy[0].bAttackDirectionIsLeft && currentSetPos != 1) {
			currentSetPos = 1;

			// sideGap puts the goal-line row 10 units outside the field, and goalSideGap puts the
			// touchline rows 5 units outside. gapRight spaces the touchline avatars at 1/4, 2/4
			// and 3/4 of the penalty area width from the goal line. gapUp is a quarter of the
			// distance from the penalty area edge to the touchline: with fieldHalfSizeZ 40 and
			// area height 40 it is 5, giving z of 35, 30, 25 and -25, -30, -35.
			float sideGap = 10f;
			float goalSideGap = 5f;
			float gapRight = ball.rightPenaltyArea.width * 0.25f;
			float gapUp = (ball.fieldHalfSizeZ.v - ball.rightPenaltyArea.height * 0.5f) * 0.25f;
			for (int i = 0; i<12; i++) {
				Vector3 setPos = Vector3.zero;
				switch (i) {
					case 0:
						setPos = new Vector3(ball.fieldHalfSizeX.v - gapRight, 0f, ball.fieldHalfSizeZ.v + goalSideGap);
						break;
					case 1:
						setPos = new Vector3(ball.fieldHalfSizeX.v - gapRight * 2f, 0f, ball.fieldHalfSizeZ.v + goalSideGap);
						break;
					case 2:
						setPos = new Vector3(ball.fieldHalfSizeX.v - gapRight * 3f, 0f, ball.fieldHalfSizeZ.v + goalSideGap);
						break;
					case 3:
						setPos = new Vector3(ball.fieldHalfSizeX.v + sideGap, 0f, (ball.fieldHalfSizeZ.v - gapUp));
						break;
					case 4:
						setPos = new Vector3(ball.fieldHalfSizeX.v + sideGap, 0f, (ball.fieldHalfSizeZ.v - gapUp * 2f));
						break;
					case 5:
						setPos = new Vector3(ball.fieldHalfSizeX.v + sideGap, 0f, (ball.fieldHalfSizeZ.v - gapUp * 3f));
						break;
					case 6:
						setPos = new Vector3(ball.fieldHalfSizeX.v + sideGap, 0f, (-ball.fieldHalfSizeZ.v + gapUp * 3f));
						break;
					case 7:
						setPos = new Vector3(ball.fieldHalfSizeX.v + sideGap, 0f, (-ball.fieldHalfSizeZ.v + gapUp * 2f));
						break;
					case 8:
						setPos = new Vector3(ball.fieldHalfSizeX.v + sideGap, 0f, (-ball.fieldHalfSizeZ.v + gapUp));
						break;
					case 9:
						setPos = new Vector3(ball.fieldHalfSizeX.v - gapRight, 0f, -(ball.fieldHalfSizeZ.v + goalSideGap));
						break;
					case 10:
						setPos = new Vector3(ball.fieldHalfSizeX.v - gapRight * 2f, 0f, -(ball.fieldHalfSizeZ.v + goalSideGap));
						break;
					case 11:
						setPos = new Vector3(ball.fieldHalfSizeX.v - gapRight * 3f, 0f, -(ball.fieldHalfSizeZ.v + goalSideGap));
						break;
				}

				// The idle clip depends on the row. The clip and flip are saved so the end of a
				// throw can restore them.
				string changeAnimName = string.Empty;
				if (i >= 0 && i <= 2) {
					changeAnimName = "Idle_180";
				}
				else if (i >= 3 && i <= 8) {
					changeAnimName = "Idle_90";
				}
				else {
					changeAnimName = "Idle_00";
				}
				baseAnimationName[i] = changeAnimName;
				baseAnimationFlipX[i] = true;
				avatarComponent[i].SetFlipX(true, false);
				avatarComponent[i].ChangeAnimation(changeAnimName, true);
				avatarPos[i] = setPos;
				avatarGameObject[i].transform.localPosition = ball.ConvertFieldPosition(setPos);
			}
		}
		else if (!GameManager.Instance.m_MiniMapPlay.enemy[0].bAttackDirectionIsLeft && currentSetPos != 2) {
			currentSetPos = 2;

			float sideGap = 10f;
			float goalSideGap = 5f;
			float gapRight = ball.rightPenaltyArea.width * 0.25f;
			float gapUp = (ball.fieldHalfSizeZ.v - ball.rightPenaltyArea.height * 0.5f) * 0.25f;
			for (int i = 0; i<12; i++) {
				Vector3 setPos = Vector3.zero;
				switch (i) {
					case 0:
						setPos = new Vector3(-ball.fieldHalfSizeX.v + gapRight, 0f, ball.fieldHalfSizeZ.v + goalSideGap);
						break;
					case 1:
						setPos = new Vector3(-ball.fieldHalfSizeX.v + gapRight * 2f, 0f, ball.fieldHalfSizeZ.v + goalSideGap);
						break;
					case 2:
						setPos = new Vector3(-ball.fieldHalfSizeX.v + gapRight * 3f, 0f, ball.fieldHalfSizeZ.v + goalSideGap);
						break;
					case 3:
						setPos = new Vector3(-ball.fieldHalfSizeX.v - sideGap, 0f, (ball.fieldHalfSizeZ.v - gapUp));
						break;
					case 4:
						setPos = new Vector3(-ball.fieldHalfSizeX.v - sideGap, 0f, (ball.fieldHalfSizeZ.v - gapUp * 2f));
						break;
					case 5:
						setPos = new Vector3(-ball.fieldHalfSizeX.v - sideGap, 0f, (ball.fieldHalfSizeZ.v - gapUp * 3f));
						break;
					case 6:
						setPos = new Vector3(-ball.fieldHalfSizeX.v - sideGap, 0f, (-ball.fieldHalfSizeZ.v + gapUp * 3f));
						break;
					case 7:
						setPos = new Vector3(-ball.fieldHalfSizeX.v - sideGap, 0f, (-ball.fieldHalfSizeZ.v + gapUp * 2f));
						break;
					case 8:
						setPos = new Vector3(-ball.fieldHalfSizeX.v - sideGap, 0f, (-ball.fieldHalfSizeZ.v + gapUp));
						break;
					case 9:
						setPos = new Vector3(-ball.fieldHalfSizeX.v + gapRight, 0f, -(ball.fieldHalfSizeZ.v + goalSideGap));
						break;
					case 10:
						setPos = new Vector3(-ball.fieldHalfSizeX.v + gapRight * 2f, 0f, -(ball.fieldHalfSizeZ.v + goalSideGap));
						break;
					case 11:
						setPos = new Vector3(-ball.fieldHalfSizeX.v + gapRight * 3f, 0f, -(ball.fieldHalfSizeZ.v + goalSideGap));
						break;
				}

				string changeAnimName = string.Empty;
				if (i >= 0 && i <= 2) {
					changeAnimName = "Idle_180";
				}
				else if (i >= 3 && i <= 8) {
					changeAnimName = "Idle_90";
				}
				else {
					changeAnimName = "Idle_00";
				}
				baseAnimationName[i] = changeAnimName;
				baseAnimationFlipX[i] = false;
				avatarComponent[i].SetFlipX(false, false);
				avatarComponent[i].ChangeAnimation(changeAnimName, true);
				avatarPos[i] = setPos;
				avatarGameObject[i].transform.localPosition = ball.ConvertFieldPosition(setPos);
			}
		}
	}
	void UpdateRugbyBall() {
		// Each frame has three phases. First, thrown objects in flight are moved and tested for
		// hits. Second, while a player of my team owns the ball in an enemy cross zone, that
		// zone's avatars throw. Third, avatars whose throw clip has finished go back to idle.
		// InitRugbyBall and the layout update must come first, because every later step reads
		// their arrays.
		InitRugbyBall();
		UpdateRugbyPlayerBasePos();

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

		Player[] AllPlayer = null;
		AllPlayer = ball.player;
		Player owner = ball.owner;

		float checkDamageRadius = specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;
		float checkDamageRadiusSqr = checkDamageRadius * checkDamageRadius;
		for (int i = 0; i < activeStarightObjectList.Count; i++) {
			var info = activeStarightObjectList[i];

			// Progress starts at the delayed start time and is clamped at 0 before it, then eased
			// with a sine. moveSpeed is used here as the flight duration: with moveTime 1, after
			// 0.5 s the progress is sin(π/4) ≈ 0.707, so the object is 70.7% along its path.
			float percent = Mathf.Max(0f, (MTime.time - info.startTime) / info.moveTime);
			float sinPercent = Mathf.Sin(percent*Mathf.PI*0.5f);
			Vector3 nowPos = (info.endPos - info.startPos) * sinPercent + info.startPos;

			// The object's animation, stopped at launch, starts once the launch delay has passed.
			if (info.gameObject.animation != null && !info.gameObject.animation.isPlaying && info.startTime <= MTime.time) {
				info.gameObject.animation.Play();
			}
			if (!info.bHitPlayer) {
				Vector3 convPos = ball.ConvertFieldPosition(nowPos);
				// The object is drawn 15 units above its shadow at the same converted position.
				info.gameObject.transform.localPosition = convPos + new Vector3(0f, 15f, 0f);
				info.shadowObject.transform.localPosition = convPos;

				for (int j = 0; j<11; j++) {
					var player = AllPlayer[j];
					// Players already in a hit or struggling action are skipped, so a player is
					// not hit again while reacting. Keepers and set-piece takers are also immune.
					if (player.actFSM == Player.ACT_FSM.HIT_STRAIGHT_BALL_FRONT || player.actFSM == Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK || player.actFSM == Player.ACT_FSM.PLAYER_STRUGGLING || player.actFSM == Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK_FALL) {
						continue;
					}

					if (player.myPositionType == Player.PositionType.GOALKEEPER) {
						continue;
					}

					if (player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower) {
						continue;
					}

					Vector3 tempCheckVec = nowPos - player.transform.localPosition;
					// y is ignored, so only the flat distance on the field counts.
					tempCheckVec.y = 0f;
					// The first player found in range takes the hit, and the break stops the loop,
					// so each object hits at most one player.
					if (tempCheckVec.sqrMagnitude < checkDamageRadiusSqr) {
						Vector3 useVec = info.endPos - info.startPos;
						// vectorForPotential takes the throw direction. It is reversed for a front
						// hit, and the attached-object offsets below read it.
						player.vectorForPotential = useVec;
						if (player.ball.owner == player) {
							player.LooseBall(3, 0f, 0f, Vector3.zero, player, 0, false);
						}

						// Both reactions move the player toward a point 10 meters along the throw
						// direction.
						Vector3 shotPos = player.transform.localPosition + useVec.normalized * 10f * Ball.oneMeter.v;
						// A negative dot product means the player faces against the throw, which
						// gives the front reaction; otherwise the back reaction is used. Either
						// way a 0.7 s hit action runs, then a reserved 1 s follow-up, with the
						// special state held for the full 1.7 s.
						if (Vector3.Dot(player.currentAvatarDirection.normalized, (useVec).normalized) < 0f) {
							player.vectorForPotential *= -1f;
							player.SetActionInfo(0.7f, 0f, 0f, true, Player.ACT_FSM.HIT_STRAIGHT_BALL_FRONT, Vector3.zero, shotPos, false);
							player.SetActionInfoReserve(1f, 0f, 0f, true, Player.ACT_FSM.PLAYER_STRUGGLING, Vector3.zero, shotPos, false);
							player.SetSpecailState(16u, 0.7f + 1f);
						}
						else {
							player.SetActionInfo(0.7f, 0f, 0f, true, Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK, Vector3.zero, shotPos, false);
							player.SetActionInfoReserve(1f, 0f, 0f, true, Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK_FALL, Vector3.zero, shotPos, false);
							player.SetSpecailState(16u, 0.7f + 1f);
						}

						info.bHitPlayer = true;
						info.hitPlayer = player;

						SoundManager.Instance.PlaySound(1082, 0f, 1f, false, 0f);
						break;
					}
				}
			}
			else {
				// Once it has hit, the object sticks to the player. It is offset back along the
				// throw direction and up by amounts that depend on the player's direction.
				// Directions not listed keep offsets of 0, 0 and 0.05.
				Player player = info.hitPlayer;
				if (player.actFSM == Player.ACT_FSM.HIT_STRAIGHT_BALL_FRONT) {
					float height = 0f;
					float height2 = 0f;
					float fheight = 0.05f;
					int direction = Player.GetDirrectionByDirVec(player.vectorForPotential);
					if (direction == (int)DefinePlayer.DIRECTION.INDEX_UP) {
						height = 8f;
						height2 = 8f;
						fheight = 0.05f;
					}
					else if (direction == (int)DefinePlayer.DIRECTION.INDEX_UP_SIDE) {
						height = 8f;
						height2 = 8f;
						fheight = 0.05f;
					}
					else if (direction == (int)DefinePlayer.DIRECTION.INDEX_SIDE) {
						height = 6f;
						height2 = 6f;
						fheight = 0.05f;
					}
					else if (direction == (int)DefinePlayer.DIRECTION.INDEX_DOWN_SIDE) {
						height = 5f;
						height2 = 7f;
						fheight = 0f;
					}
					else if (direction == (int)DefinePlayer.DIRECTION.INDEX_DOWN) {
						height = 5f;
						height2 = 7f;
						fheight = 0f;
					}
					Vector3 useVec = info.endPos - info.startPos;
					nowPos = player.transform.localPosition - useVec.normalized * height;
					Vector3 convPos = ball.ConvertFieldPosition(nowPos);
					info.gameObject.transform.localPosition = convPos + new Vector3(0f, height2, fheight);
					info.shadowObject.transform.localPosition = convPos;
				}
				else if (player.actFSM == Player.ACT_FSM.HIT_STRAIGHT_BALL_BACK) {
					float height = 0f;
					float height2 = 0f;
					float fheight = 0.05f;
					int direction = Player.GetDirrectionByDirVec(player.vectorForPotential);
					if (direction == (int)DefinePlayer.DIRECTION.INDEX_UP) {
						height = 5f;
						height2 = 8f;
						fheight = 0.05f;
					}
					else if (direction == (int)DefinePlayer.DIRECTION.INDEX_UP_SIDE) {
						height = 5f;
						height2 = 8f;
						fheight = 0.05f;
					}
					else if (direction == (int)DefinePlayer.DIRECTION.INDEX_SIDE) {
						height = 5f;
						height2 = 11f;
						fheight = 0.05f;
					}
					else if (direction == (int)DefinePlayer.DIRECTION.INDEX_DOWN_SIDE) {
						height = 5f;
						height2 = 11f;
						fheight = 0f;
					}
					else if (direction == (int)DefinePlayer.DIRECTION.INDEX_DOWN) {
						height = 9f;
						height2 = 11f;
						fheight = 0f;
					}
					Vector3 useVec = info.endPos - info.startPos;
					nowPos = player.transform.localPosition - useVec.normalized * height;
					Vector3 convPos = ball.ConvertFieldPosition(nowPos);
					info.gameObject.transform.localPosition = convPos + new Vector3(0f, height2, fheight);
					info.shadowObject.transform.localPosition = convPos;
				}
				else {
					percent = 1f;
				}
			}

			// Because progress is still computed from time, a stuck object is also removed once
			// its move time ends, even while the hit action lasts.
			if (percent >= 1f) {
				ReturnStraightThrowInfo(info);
				activeStarightObjectList.RemoveAt(i);
				i--;
			}
		}

		// Only a ball owner of my team triggers throws. In one cross zone avatars 0..5 throw, in
		// the other 6..11. Outside both, the waits are cleared and, with nEnd at -1, the loop
		// below runs no times.
		if (owner != null && owner.bMyTeam) {
			int nStart = 0;
			int nEnd = -1;
			if (owner.IsInEnemyCrossZone(true)) {
				nStart = 0;
				nEnd = 5;
			}
			else if (owner.IsInEnemyCrossZone(false)) {
				nStart = 6;
				nEnd = 11;
			}
			else {
				for (int i = 0; i < 12; i++) {
					waitTimeForThrow[i] = -1f;
				}
			}

			for (int i = nStart; i<=nEnd; i++) {
				// Two-stage trigger: a free avatar first arms a random wait of 0.1..2 s, then
				// throws once it has passed. The wait is not cleared after a throw, so later
				// throws follow only the interval. For example, a wait armed at t=50 for t=51.3
				// throws at 51.3, and the next throw comes one interval later without a new wait,
				// until the owner leaves the zone or loses the ball.
				if (specialPlayerFunctionTable.obstcleCreateCount>0 && nextStraightThrowTime[i] < MTime.time) {
					if (waitTimeForThrow[i] < 0f) {
						waitTimeForThrow[i] = MTime.time + Random.Range(0.1f, 2);
					}
					else {
						if (waitTimeForThrow[i] > MTime.time) {
							continue;
						}
						nextStraightThrowTime[i] = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);

						// The movement pattern AI comes from the table, with one value for when
						// enemy[0] is attacking and another for defending.
						int useAi = ball.enemy[0].bAttacking ? specialPlayerFunctionTable.movePatternAiAttack : specialPlayerFunctionTable.movePatternAiDefense;

						Player findTargetPlayer = null;
						Vector3[] dirs = null;
						bool applyRuleUserClosePosit = true;
						int endMaxCount = 0;

						// GetObjectDirections fills dirs with end positions, starting from this
						// avatar's position. One object is launched for each entry.
						SpecialBasePlayer.GetObjectDirections(specialPlayerFunctionTable, useAi, owner.enemy[0], owner, avatarPos[i], Vector3.right, ref applyRuleUserClosePosit, ref endMaxCount, ref dirs, ref findTargetPlayer);

						for (int j = 0; j < dirs.Length; j++) {
							var info = GetStraightThrowInfo();

							Vector3 setDirVec = dirs[j] - avatarPos[i];
							float startDelayTime = 0.27f;

							info.bHitPlayer = false;
							info.hitPlayer = null;
							// The object is turned about z by atan2 of the flat direction in
							// degrees; a direction of (0, 0, 1) gives 90°.
							info.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(setDirVec.z, setDirVec.x) * 180f / Mathf.PI);
							// Flight starts 0.27 s after the avatar's throw clip is started, so
							// for that time the object waits at its start with progress 0.
							info.startTime = MTime.time + startDelayTime;
							info.moveTime = specialPlayerFunctionTable.moveSpeed;
							info.startPos = avatarPos[i];
							info.endPos = dirs[j];
							activeStarightObjectList.Add(info);

							int directionIndex = Player.GetDirrectionByDirVec(setDirVec);
							string changeAnimName = string.Empty;
							if (directionIndex == (int)DefinePlayer.DIRECTION.INDEX_UP) {
								changeAnimName = "Throwin_00";
							}
							else if (directionIndex == (int)DefinePlayer.DIRECTION.INDEX_UP_SIDE) {
								changeAnimName = "Throwin_45";
							}
							else if (directionIndex == (int)DefinePlayer.DIRECTION.INDEX_SIDE) {
								changeAnimName = "Throwin_90";
							}
							else if (directionIndex == (int)DefinePlayer.DIRECTION.INDEX_DOWN_SIDE) {
								changeAnimName = "Throwin_135";
							}
							else if (directionIndex == (int)DefinePlayer.DIRECTION.INDEX_DOWN) {
								changeAnimName = "Throwin_180";
							}
							avatarComponent[i].SetFlipX(setDirVec.x < 0, false);
							// When the current clip already has the name of the throw clip, the
							// name is cleared first so that ChangeAnimation does not see the clip
							// as already playing.
							if (avatarComponent[i].clipName == changeAnimName) {
								avatarComponent[i].clipName = string.Empty;
							}
							avatarComponent[i].ChangeAnimation(changeAnimName, true);
							if (info.gameObject.animation != null) {
								info.gameObject.animation.Stop();
							}
						}

						SoundManager.Instance.PlaySound(1081, 0f, 1f, false, 0f);
					}
				}
			}
		}
		else {
			for (int i = 0; i<12; i++) {
				waitTimeForThrow[i] = -1f;
			}
		}

		// Any avatar whose throw clip has finished gets its saved idle clip and flip back.
		for (int i = 0; i < 12; i++) {
			if (avatarComponent[i].IsEndAnim() && avatarComponent[i].clipName != baseAnimationName[i]) {
				avatarComponent[i].SetFlipX(baseAnimationFlipX[i], false);
				avatarComponent[i].ChangeAnimation(baseAnimationName[i], true);
			}
		}
	}
	RugbyPlayer.StraightThrowInfo GetStraightThrowInfo() {
		// Reuses the oldest pooled throw, or instantiates a ball and a shadow under ObjectManager.
		// Both are returned active, and the caller sets the path and times.
		RugbyPlayer.StraightThrowInfo newInfo;
		if (starightObjectPoolList.Count > 0) {
			newInfo = starightObjectPoolList[0];
			starightObjectPoolList.RemoveAt(0);
		}
		else {
			newInfo = new RugbyPlayer.StraightThrowInfo();

			newInfo.gameObject = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_RugbyBall_EF");
			newInfo.gameObject = Instantiate(newInfo.gameObject) as GameObject;
			newInfo.gameObject.name = "straight_throw_ball";
			newInfo.gameObject.transform.parent = ObjectManager.Instance.gameObject.transform;
			newInfo.gameObject.transform.localPosition = Vector3.zero;
			newInfo.gameObject.transform.localScale = Vector3.one;
			newInfo.gameObject.transform.localRotation = Quaternion.identity;

			newInfo.shadowObject = Resource.Load<GameObject>("Prefabs/SpecialPlayer/RugbyShadowObject");
			newInfo.shadowObject = Instantiate(newInfo.shadowObject) as GameObject;
			newInfo.shadowObject.name = "straight_throw_ball_shadow";
			newInfo.shadowObject.transform.parent = ObjectManager.Instance.gameObject.transform;
			newInfo.shadowObject.transform.localPosition = Vector3.zero;
			newInfo.shadowObject.transform.localScale = Vector3.one;
			newInfo.shadowObject.transform.localRotation = Quaternion.identity;
		}
		newInfo.gameObject.SetActive(true);
		newInfo.shadowObject.SetActive(true);

		return newInfo;
	}
	void ReturnStraightThrowInfo(RugbyPlayer.StraightThrowInfo info) {
		// Hides the ball and shadow and pools the entry. The caller removes it from the active
		// list.
		if (info == null)
			return;
		info.gameObject.SetActive(false);
		info.shadowObject.SetActive(false);
		starightObjectPoolList.Add(info);
	}

	/**********************************t
	 * 프랑켄슈타인
	 * ********************************/
	void InitFrankenBall() {
		// Creates the full set of franken balls once. Nothing happens when the count is zero or
		// balls already exist. Each ball starts at least 1 unit inside the field, moves along a
		// diagonal, and gets its own looping sound tied to its worldPosObj.
		if (specialPlayerFunctionTable.obstcleCreateCount<=0)
			return;
		
		if (playObjectList.Count > 0)
			return;
		
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		if (frankenBallSound == null) {
			frankenBallSound = new int[specialPlayerFunctionTable.obstcleCreateCount];
		}
		for (int i = 0; i<specialPlayerFunctionTable.obstcleCreateCount; i++) {
			ObjectData newObj = GetNewObject();
			Vector3 newPos = Vector3.zero;
			newPos.x = Random.Range(-(ball.fieldHalfSizeX.v - 1f), (ball.fieldHalfSizeX.v - 1f));
			newPos.y = 0f;
			newPos.z = Random.Range(-(ball.fieldHalfSizeZ.v - 1f), (ball.fieldHalfSizeZ.v - 1f));
			newObj.worldPosObj.transform.localPosition = newPos;
			// 45 plus a random multiple of 90 degrees about y gives one of four diagonals; a
			// random value of 2, for example, gives 225°.
			newObj.dir = Quaternion.Euler(0f, 45f + Random.Range(0, 4) * 90f, 0f) * Vector3.right;
			newObj.effectObj.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
			// The shadow is drawn at twice the ball's scale.
			newObj.effectObj2.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f * 2f;
			newObj.effectObj.SetActive(true);
			newObj.effectObj2.SetActive(true);
			newObj.effectStartTime = MTime.time;
			playObjectList.Add(newObj);

			// A sound id still held in the slot is stopped before the slot is reused.
			if (frankenBallSound[i] > 0) {
				SoundManager.Instance.StopSoundByUniqId(frankenBallSound[i]);
			}
			SoundManager.Instance.PlaySound(1075, 0f, 1f, true, 0f, newObj.worldPosObj);
			frankenBallSound[i] = SoundManager.Instance.lastPlayEffectSoundUniqId;
		}
	}

	void UpdateFrankenBall() {
		// Moves each franken ball by the time since its last step at moveSpeed meters per second,
		// bouncing off the field edges. Players in range are hit in every frame they stay in
		// range, since nothing marks them as already hit.
		InitFrankenBall();

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		Vector3 lineTopLeft = new Vector3(-ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v);
		Vector3 lineTopRight = new Vector3(ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v);
		Vector3 lineBottomRight = new Vector3(ball.fieldHalfSizeX.v, 0f, -ball.fieldHalfSizeZ.v);
		Vector3 lineBottomLeft = new Vector3(-ball.fieldHalfSizeX.v, 0f, -ball.fieldHalfSizeZ.v);

		for(int i = 0; i < playObjectList.Count; i ++) {
			ObjectData objData = playObjectList[i];
			Vector3 startPos = objData.worldPosObj.transform.localPosition;
			Vector3 dir = objData.dir.normalized;
			// effectStartTime serves as the time of the last step here. A step happens only when
			// time has advanced.
			float deltaTime = MTime.time - objData.effectStartTime;
			if (deltaTime > 0f) {
				objData.effectStartTime = MTime.time;
				// For example, moveSpeed 2, oneMeter 10 and a 0.05 s frame move the ball 1 unit.
				Vector3 endPos = startPos + dir * deltaTime * specialPlayerFunctionTable.moveSpeed * Ball.oneMeter.v;
				// Reflection loop: it finds which side the end point has crossed, moves the start
				// to where the path meets that edge, and mirrors the end point across it. It
				// repeats for corner cases and stops once the end point is inside, or no edge is
				// intersected. With half size x 50, a step from x 49 to 52 bounces at x 50 and
				// ends at 48.
				while(true) {
					bool bLeft = false;
					bool bTop = false;
					bool bRight = false;
					bool bBottom = false;
					if (endPos.x < -ball.fieldHalfSizeX.v) {
						bLeft = true;
						if (endPos.z < -ball.fieldHalfSizeZ.v) {
							bBottom = true;
						}
						else if (endPos.z > ball.fieldHalfSizeZ.v) {
							bTop = true;
						}
					}
					else if (endPos.x > ball.fieldHalfSizeX.v) {
						bRight = true;
						if (endPos.z < -ball.fieldHalfSizeZ.v) {
							bBottom = true;
						}
						else if (endPos.z > ball.fieldHalfSizeZ.v) {
							bTop = true;
						}
					}
					else if (endPos.z < -ball.fieldHalfSizeZ.v) {
						bBottom = true;
					}
					else if (endPos.z > ball.fieldHalfSizeZ.v) {
						bTop = true;
					}

					Vector3 resultPos = endPos;
					if (bLeft && Ball.IsIntersectLineToLine(lineBottomLeft, lineTopLeft, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.x = -ball.fieldHalfSizeX.v + (-ball.fieldHalfSizeX.v-endPos.x);
					}
					else if (bTop && Ball.IsIntersectLineToLine(lineTopLeft, lineTopRight, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.z = ball.fieldHalfSizeZ.v + (ball.fieldHalfSizeZ.v-endPos.z);
					}
					else if (bRight && Ball.IsIntersectLineToLine(lineTopRight, lineBottomRight, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.x = ball.fieldHalfSizeX.v + (ball.fieldHalfSizeX.v-endPos.x);
					}
					else if (bBottom && Ball.IsIntersectLineToLine(lineBottomRight, lineBottomLeft, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.z = -ball.fieldHalfSizeZ.v + (-ball.fieldHalfSizeZ.v-endPos.z);
					}
					else {
						break;
					}
				}
				objData.worldPosObj.transform.localPosition = endPos;
				// The new direction is the last segment, so a bounce turns the ball's travel from
				// the next frame on.
				objData.dir = endPos - startPos;
			}
			Vector3 convPos = ball.ConvertFieldPosition(objData.worldPosObj.transform.localPosition);
			objData.effectObj.transform.localPosition = convPos + new Vector3(0f, 0f, 0f);
			// The shadow sits 15 units below the ball's display position.
			objData.effectObj2.transform.localPosition = convPos + new Vector3(0f, -15f, 0f);

			Player[] AllPlayer = null;
			AllPlayer = ball.player;
			float checkRadius = specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;
			float checkRadiusSqr = checkRadius*checkRadius;
			// Same immunities as the bombs. A hit player loses the ball along its own facing, and
			// the special state is set again each frame with the returned debuff time.
			for (int j = 0; j < 11; j++) {
				var player = AllPlayer[j];

				if (player.myPositionType == Player.PositionType.GOALKEEPER) {
					continue;
				}
				if (player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower) {
					continue;
				}

				var checkVec = objData.worldPosObj.transform.localPosition - player.transform.localPosition;
				if (checkVec.sqrMagnitude < checkRadiusSqr) {
					if (player == ball.owner) {
						if (player.bMyTeam) {
							GameManager.Instance.myTeamLoseBallByFrankenBall.v++;
						}
						player.LooseBall(3, 3f*Ball.oneMeter.v, 30f, player.currentAvatarDirection, player, 0, false);
					}
					float debuffTime = player.SetSpecialDebuff(specialPlayerFunctionTable);
					player.SetSpecailState(64u, debuffTime);

					var frankenPlayer = player.GetSpecialPlayer<FrankenPlayer>();
					if (frankenPlayer != null) {
						frankenPlayer.ShowElectricShockEffect(true, debuffTime);
					}
				}
			}
		}
	}

	/**********************************t
	 * 오일
	 * ********************************/
	void InitOilFall() {
		// The per-player oil arrays are created on first use with every slot at -1, meaning idle.
		if (oilFallPlayerHeightTime == null) {
			oilFallPlayerHeightTime = new float[11];
			oilFallPlayerDropTime = new float[11];
			oilFallPlayerDropStartTime = new float[11];
			oilFallPlayerDropStartHeight = new float[11];
			for (int i = 0; i<11; i++) {
				oilFallPlayerHeightTime[i] = -1f;
				oilFallPlayerDropTime[i] = -1f;
				oilFallPlayerDropStartTime[i] = -1f;
				oilFallPlayerDropStartHeight[i] = -1f;
			}
		}
	}
	void UpdateOilFall() {
		// Timeline of one oil spawn: nothing happens in the first 1.5 s. From 1.5 to 3.3 s,
		// players in range are lifted into the air. On the first frame after that, every lifted
		// player starts falling, and the entry is returned after 4 s. A spawn sound plays at the
		// new batch's obstacle closest in x to the ball, and a hit sound plays once per batch.
		Ball ball = null;
		if (GameManager.Instance.m_MiniMapPlay != null) {
			ball = GameManager.Instance.m_MiniMapPlay.ball;
		}
		else {
			return;
		}

		InitOilFall();

		Player[] AllPlayer = null;
		AllPlayer = ball.player;

		bool bFind = false;
		float foundNearPosX = 0f;
		float soundPlayHorizontalPos = float.MaxValue;

		for (int i = 0; i<playObjectList.Count; i++) {
			ObjectData objData = playObjectList[i];
			float prevTime = objData.prevTime;
			objData.prevTime = MTime.time;

			// Before 1.5 s the obstacle is only shown.
			float checkTime = objData.effectStartTime + 1.5f;
			if (checkTime > MTime.time) {
				continue;
			}
			else if (objData.effectStartTime + 1.5f + 1.8f > MTime.time && !objData.bSetFlag) {
				// The !bFind test takes the first obstacle in list order that is in its lift
				// window this frame as the hit sound's position. The comparison always passes,
				// because soundPlayHorizontalPos starts at its maximum.
				if (!oilSoundPlay && !bFind) {
					bFind = true;
					float diff = Mathf.Abs(ball.transform.localPosition.x - objData.worldPosObj.transform.localPosition.x);
					if (diff < soundPlayHorizontalPos) {
						foundNearPosX = objData.worldPosObj.transform.localPosition.x;
						soundPlayHorizontalPos = diff;
					}
				}

				float checkRadius = specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;
				float checkRadiusSqr = checkRadius*checkRadius;
				for (int j = 0; j<11; j++) {
					var player = AllPlayer[j];

					if (player.myPositionType == Player.PositionType.GOALKEEPER) {
						continue;
					}

					if (player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower) {
						continue;
					}

					// Besides keepers and set-piece takers, players waiting for a kick are skipped
					// as well.
					if (player.IsWaitKickState()) {
						continue;
					}

					var checkVec = objData.worldPosObj.transform.localPosition - player.transform.localPosition;
					if (checkVec.sqrMagnitude < checkRadiusSqr) {
						if (player == ball.owner) {
							if (player.bMyTeam) {
								GameManager.Instance.myTeamLoseBallByOilFall.v++;
							}
							player.LooseBall(3, 7f * Ball.oneMeter.v, 100f, player.transform.localPosition - objData.worldPosObj.transform.localPosition, player, 0, false);
						}

						float debuffTime = player.SetSpecialDebuff(specialPlayerFunctionTable);
						if (debuffTime > 0 && specialPlayerFunctionTable.deubffType == 1) {
							player.SetSpecailState(2u, debuffTime);
							player.SetActionInfo(debuffTime, 0f, 0f, true, Player.ACT_FSM.PLAYER_STRUGGLING, Vector3.zero, player.gameObject.transform.localPosition, false);
						}
						// While lifted, a player's grade circle is hidden and its body part is
						// fully transparent.
						player.showGradeCircle = false;
						player.avatarComponent.SetAlpha((int)AvatarComponent.PartType.BODY, 0f);
						// The lift start is recorded once per player, and any pending drop is
						// cancelled.
						if (oilFallPlayerHeightTime[j] < 0f) {
							oilFallPlayerHeightTime[j] = MTime.time;
						}
						oilFallPlayerDropTime[j] = -1f;
						oilFallPlayerDropStartTime[j] = -1f;
						oilFallPlayerDropStartHeight[j] = -1f;

						// The lift eases over 0.3 s to 60 units plus 1.2 times the z gap between
						// obstacle and player. For example, with the obstacle at z 10 and the
						// player at z 0 the peak is 72, and after 0.15 s the height is sin(π/4) ×
						// 72 ≈ 50.9.
						float percent = Mathf.Clamp(Mathf.Max(0f, (MTime.time - oilFallPlayerHeightTime[j]) / 0.3f), 0f, 1f);
						float height = 60f;
						height += (objData.worldPosObj.transform.localPosition.z - player.transform.localPosition.z) * 1.2f; // 플레이어 높이 날아올라가는 높이 보정
						float sinPercent = Mathf.Sin(percent * Mathf.PI * 0.5f);
						player.miniPlayerObjHeight = height * sinPercent;
					}
				}
			}
			else {
				// Once per obstacle, every lifted player starts falling. The slots are shared by
				// all obstacles, so one obstacle ending drops players lifted by any obstacle.
				if (!objData.bSetFlag) {
					objData.bSetFlag = true;
					for (int j = 0; j < 11; j++) {
						var player = AllPlayer[j];
						if (oilFallPlayerHeightTime[j] >= 0f) {
							// The fall lasts as long as the lift did, capped at 0.3 s; a player
							// lifted for 0.1 s falls for 0.1 s.
							oilFallPlayerDropTime[j] = Mathf.Min(0.3f, MTime.time - oilFallPlayerHeightTime[j]);
							oilFallPlayerDropStartTime[j] = MTime.time;
							oilFallPlayerDropStartHeight[j] = player.miniPlayerObjHeight;
							oilFallPlayerHeightTime[j] = -1f;
							player.SetSpecailState(2u, oilFallPlayerDropTime[j]);
							player.SetActionInfo(oilFallPlayerDropTime[j], 0f, 0f, true, Player.ACT_FSM.PLAYER_STRUGGLING, Vector3.zero, player.gameObject.transform.localPosition, false);
						}
					}
				}

				// The entry is returned 4 s after spawning, 0.7 s after its lift window closed.
				if (objData.effectStartTime + 4f < MTime.time) {
					ReturnObject(objData);
					playObjectList.RemoveAt(i);
					i--;
				}
			}
		}

		if (bFind) {
			SoundManager.Instance.PlaySound(1179, 0f, 1f, true, foundNearPosX);
			oilSoundPlay = true;
		}

		// Falling players ease from their start height down to 0. When they land, the grade circle
		// and body alpha come back and the slot becomes idle.
		for (int j = 0; j < 11; j++) {
			var player = AllPlayer[j];
			if (oilFallPlayerDropTime[j] >= 0f) {
				float percent = Mathf.Clamp(Mathf.Max(0f, (MTime.time - oilFallPlayerDropStartTime[j]) / oilFallPlayerDropTime[j]), 0f, 1f);
				float sinPercent = Mathf.Sin(percent * Mathf.PI * 0.5f);
				player.miniPlayerObjHeight = oilFallPlayerDropStartHeight[j] - oilFallPlayerDropStartHeight[j] * sinPercent;
				if (sinPercent >= 1f) {
					player.miniPlayerObjHeight = 0f;
					player.showGradeCircle = true;
					player.avatarComponent.SetAlpha((int)AvatarComponent.PartType.BODY, 1f);
					oilFallPlayerDropTime[j] = -1f;
				}
			}
		}

		// Spawns obstcleCreateCount oil obstacles and schedules the next batch. oilSoundPlay is
		// cleared so this batch may play its hit sound again.
		if (nextStageEffectShowTime < MTime.time) {
			nextStageEffectShowTime = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);
			oilSoundPlay = false;

			bFind = false;
			foundNearPosX = 0f;
			soundPlayHorizontalPos = float.MaxValue;
			for (int i = 0; i < specialPlayerFunctionTable.obstcleCreateCount; i++) {
				ObjectData newObj = GetNewObject();
				Vector3 newPos = Vector3.zero;
				newPos.x = Random.Range(-(ball.fieldHalfSizeX.v), ball.fieldHalfSizeX.v);
				newPos.y = 0f;
				newPos.z = Random.Range(-(ball.fieldHalfSizeZ.v), ball.fieldHalfSizeZ.v);
				newObj.worldPosObj.transform.localPosition = newPos;
				newObj.effectStartTime = MTime.time;
				newObj.effectObj.transform.localPosition = ball.ConvertFieldPosition(newObj.worldPosObj.transform.localPosition);
				newObj.effectObj.SetActive(true);
				playObjectList.Add(newObj);

				float diff = Mathf.Abs(ball.transform.localPosition.x - newObj.worldPosObj.transform.localPosition.x);
				if (diff < soundPlayHorizontalPos) {
					bFind = true;
					foundNearPosX = newObj.worldPosObj.transform.localPosition.x;
					soundPlayHorizontalPos = diff;
				}
			}
			if (bFind) {
				SoundManager.Instance.PlaySound(1178, 0f, 1f, true, foundNearPosX);
			}
		}
	}

	/**********************************t
	 * 스파르타 화살
	 * ********************************/
	void UpdateSpartaArrow() {
		// Timeline of one strike from its start: a marker is shown on the owner's face. After 2 s
		// the marker hides, the plunger appears and plays its first clip, and the debuff is
		// applied once (state 1 to 2). After 5 s the release clip plays (state 3). After 5.5 s the
		// plunger hides and the entry is marked finished, so the next update returns it to the
		// pool.
		Ball ball = null;
		if (GameManager.Instance.m_MiniMapPlay != null) {
			ball = GameManager.Instance.m_MiniMapPlay.ball;
		}
		else {
			return;
		}
		for (int i = 0; i < spartaArrowPlayList.Count; i++) {
			SpartaArrowInfo info = spartaArrowPlayList[i];
			Player player = null;

			// Until the release clip starts, the plunger follows the target player's converted
			// position every frame.
			if (info.spartaArrowStartTime >= 0f && info.spartaArrowTargetIndex >= 0 && info.spartaArrowState < 3) {
				player = ball.player[info.spartaArrowTargetIndex];
				info.spartaArrowEffectObj2.transform.localPosition = ball.ConvertFieldPosition(player.transform.localPosition);
			}

			if (info.spartaArrowStartTime >= 0f) {
				// Within the 2 s, the ball and the player are stopped. The arrow is shown for 3 s,
				// and 0.5 s is the gap between the stop and its release.
				float defaultStopTime = 2f; // 공 멈추는 시간
				float defaultArrowTime = 3f; // 화살 보여지는 시간
				float defaultEndArrowTime = 0.5f; // 공 멈췄다가 풀리기까지 차이시간

				if (info.spartaArrowStartTime + defaultStopTime < MTime.time) {
					if (info.spartaArrowEffectObj1 != null && info.spartaArrowEffectObj1.activeSelf) {
						info.spartaArrowEffectObj1.SetActive(false);
					}

					if (info.spartaArrowState == 1) {
						info.spartaArrowState = 2;
						info.spartaArrowEffectObj2.SetActive(true);
						info.spartaArrowEffectObj2.GetComponent<Animator>().Play("Specialemode_Obstruction_Plunger01_EF", 0, 0f);
						if (player != null) {
							float debuffTime = player.SetSpecialDebuff(specialPlayerFunctionTable);
							if (debuffTime > 0 && specialPlayerFunctionTable.deubffType == 1) {
								// Only a ball owner who is not a set-piece taker loses the ball,
								// pushed along the direction it last moved. A hit player of my
								// team adds to the counter.
								if (player.bOwnBall && !player.bKickOffKicker && !player.bFreeKicker && !player.bCornerKicker && !player.bPenaltyKicker && !player.bThrower) {
									if (player.bMyTeam) {
										GameManager.Instance.myTeamLoseBallBySpartaArrow.v++;
									}
									player.LooseBall(3, 7f * Ball.oneMeter.v, 100f, player.lastDirection, player, 0, false);
								}

								player.SetSpecailState(8u, debuffTime);
								player.SetActionInfo(debuffTime, 0f, 0f, false, Player.ACT_FSM.IDLE, Vector3.zero, player.gameObject.transform.localPosition, false);
							}
						}
					}

					// When state 2 is past 5 s, the release clip starts on this frame. The 5.5 s
					// end is then checked on later frames through the else branch.
					if (info.spartaArrowState == 2 && info.spartaArrowStartTime + defaultStopTime + defaultArrowTime < MTime.time) {
						info.spartaArrowState = 3;
						info.spartaArrowEffectObj2.GetComponent<Animator>().Play("Specialemode_Obstruction_Plunger02_EF", 0, 0f);
					}
					else if (info.spartaArrowStartTime + defaultStopTime + defaultArrowTime + defaultEndArrowTime < MTime.time) {
						info.spartaArrowEffectObj2.SetActive(false);
						info.spartaArrowStartTime = -1f;
						info.spartaArrowTargetIndex = -1;
					}
				}
			}
			else {
				ReturnSpartaArrowInfo(info);
				spartaArrowPlayList.RemoveAt(i);
				i--;
			}
		}
		// The first strike is scheduled one random interval after this routine first runs.
		if (spartaArrowNextStartTime < 0f) {
			spartaArrowNextStartTime = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);
		}
		// A strike targets only a ball owner of my team who is not the goalkeeper. A set-piece
		// taker ends the update early without rescheduling, so a strike that is due fires as soon
		// as that player no longer has the set-piece role.
		if (spartaArrowNextStartTime < MTime.time && ball.owner != null && ball.owner.bMyTeam && ball.owner.myPositionType != Player.PositionType.GOALKEEPER) {
			if (ball.owner.bKickOffKicker || ball.owner.bFreeKicker || ball.owner.bCornerKicker || ball.owner.bPenaltyKicker || ball.owner.bThrower) {
				return;
			}
			bool bExistTarget = false;
			// A player already targeted by an active strike is not targeted twice.
			for (int i = 0; i < spartaArrowPlayList.Count; i++) {
				if (spartaArrowPlayList[i].spartaArrowTargetIndex == ball.owner.nMyIndex) {
					bExistTarget = true;
					break;
				}
			}

			if (!bExistTarget && !ball.owner.IsWaitKickState()) {
				// The next strike is scheduled only when one actually starts.
				spartaArrowNextStartTime = MTime.time + Random.Range(specialPlayerFunctionTable.obstcleIntervalMin, specialPlayerFunctionTable.obstcleIntervalMax);

				SpartaArrowInfo newInfo = GetSpartaArrowInfo();
				spartaArrowPlayList.Add(newInfo);

				newInfo.spartaArrowTargetIndex = ball.owner.nMyIndex;
				newInfo.spartaArrowStartTime = MTime.time;
				GameObject faceAnchor = ball.owner.avatarComponent.GetFaceObject();
				// The marker is parented to the owner's face object so it moves with the avatar.
				// Its local z of -0.6 places it in front of the face.
				newInfo.spartaArrowEffectObj1.transform.parent = faceAnchor.transform;
				newInfo.spartaArrowEffectObj1.transform.localPosition = new Vector3(0f, 0f, -0.6f);
				newInfo.spartaArrowEffectObj1.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
				newInfo.spartaArrowEffectObj1.transform.localRotation = Quaternion.identity;
				newInfo.spartaArrowEffectObj1.SetActive(true);
				newInfo.spartaArrowState = 1;

				// The coroutine shows the text shortly after the marker.
				StartCoroutine(ArrowEmoticonText(ball.owner));

				SoundManager.Instance.PlaySound(1185, 0f, 1f, true, ball.owner.transform.localPosition.x);
			}
		}
	}

	IEnumerator ArrowEmoticonText(Player setPlayer) {
		// Waits 0.27 s, then shows a localized system text as the player's potential name effect.
		yield return new WaitForSeconds(0.27f);

		setPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2425));
	}
	SpartaArrowInfo GetSpartaArrowInfo() {
		// Reuses the oldest pooled strike, or instantiates the marker and plunger. Only the
		// plunger is parented, under ObjectManager; the marker is parented to a face when used.
		// Both are returned hidden.
		SpartaArrowInfo newInfo;
		if (spartaArrowPoolList.Count > 0) {
			newInfo = spartaArrowPoolList[0];
			spartaArrowPoolList.RemoveAt(0);
		}
		else {
			newInfo = new SpartaArrowInfo();

			newInfo.spartaArrowEffectObj1 = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Plunger_Marking_EF");
			newInfo.spartaArrowEffectObj1 = Instantiate(newInfo.spartaArrowEffectObj1) as GameObject;
			newInfo.spartaArrowEffectObj1.name = "sparta_arrow1";
			newInfo.spartaArrowEffectObj1.transform.localPosition = Vector3.zero;
			newInfo.spartaArrowEffectObj1.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
			newInfo.spartaArrowEffectObj1.transform.localRotation = Quaternion.identity;

			newInfo.spartaArrowEffectObj2 = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Plunger_EF");
			newInfo.spartaArrowEffectObj2 = Instantiate(newInfo.spartaArrowEffectObj2) as GameObject;
			newInfo.spartaArrowEffectObj2.name = "sparta_arrow2";
			newInfo.spartaArrowEffectObj2.transform.parent = ObjectManager.Instance.gameObject.transform;
			newInfo.spartaArrowEffectObj2.transform.localPosition = Vector3.zero;
			newInfo.spartaArrowEffectObj2.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
			newInfo.spartaArrowEffectObj2.transform.localRotation = Quaternion.identity;
		}
		newInfo.spartaArrowEffectObj1.SetActive(false);
		newInfo.spartaArrowEffectObj2.SetActive(false);

		return newInfo;
	}
	void ReturnSpartaArrowInfo(SpartaArrowInfo info) {
		// Hides both objects and pools the entry. The marker stays parented to the face it was
		// last attached to.
		if (info == null)
			return;
		info.spartaArrowEffectObj1.SetActive(false);
		info.spartaArrowEffectObj2.SetActive(false);
		spartaArrowPoolList.Add(info);
	}

	/**********************************t
	 * 미라
	 * ********************************/
	void InitPharaoh() {
		// Creates the full set of sandstorms once, like the franken balls but without a shadow or
		// a looping sound. A single sound plays after creation.
		if (specialPlayerFunctionTable.obstcleCreateCount<=0)
			return;

		if (playObjectList.Count > 0)
			return;

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		for (int i = 0; i<specialPlayerFunctionTable.obstcleCreateCount; i++) {
			ObjectData newObj = GetNewObject();
			Vector3 newPos = Vector3.zero;
			newPos.x = Random.Range(-(ball.fieldHalfSizeX.v - 1f), (ball.fieldHalfSizeX.v - 1f));
			newPos.y = 0f;
			newPos.z = Random.Range(-(ball.fieldHalfSizeZ.v - 1f), (ball.fieldHalfSizeZ.v - 1f));
			newObj.worldPosObj.transform.localPosition = newPos;
			newObj.dir = Quaternion.Euler(0f, 45f + Random.Range(0, 4) * 90f, 0f) * Vector3.right;
			newObj.effectObj.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
			newObj.effectObj.SetActive(true);
			newObj.effectStartTime = MTime.time;
			playObjectList.Add(newObj);
		}

		SoundManager.Instance.PlaySound(1202, 0f, 1f, false, 0f, null);
	}

	void UpdatePharaoh() {
		// Moves the sandstorms with the same bounce loop as the franken balls, and tests for hits
		// every frame.
		InitPharaoh();

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		Vector3 lineTopLeft = new Vector3(-ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v);
		Vector3 lineTopRight = new Vector3(ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v);
		Vector3 lineBottomRight = new Vector3(ball.fieldHalfSizeX.v, 0f, -ball.fieldHalfSizeZ.v);
		Vector3 lineBottomLeft = new Vector3(-ball.fieldHalfSizeX.v, 0f, -ball.fieldHalfSizeZ.v);

		for(int i = 0; i < playObjectList.Count; i ++) {
			ObjectData objData = playObjectList[i];
			Vector3 startPos = objData.worldPosObj.transform.localPosition;
			Vector3 dir = objData.dir.normalized;
			float deltaTime = MTime.time - objData.effectStartTime;
			if (deltaTime > 0f) {
				objData.effectStartTime = MTime.time;
				Vector3 endPos = startPos + dir * deltaTime * specialPlayerFunctionTable.moveSpeed * Ball.oneMeter.v;
				while(true) {
					bool bLeft = false;
					bool bTop = false;
					bool bRight = false;
					bool bBottom = false;
					if (endPos.x < -ball.fieldHalfSizeX.v) {
						bLeft = true;
						if (endPos.z < -ball.fieldHalfSizeZ.v) {
							bBottom = true;
						}
						else if (endPos.z > ball.fieldHalfSizeZ.v) {
							bTop = true;
						}
					}
					else if (endPos.x > ball.fieldHalfSizeX.v) {
						bRight = true;
						if (endPos.z < -ball.fieldHalfSizeZ.v) {
							bBottom = true;
						}
						else if (endPos.z > ball.fieldHalfSizeZ.v) {
							bTop = true;
						}
					}
					else if (endPos.z < -ball.fieldHalfSizeZ.v) {
						bBottom = true;
					}
					else if (endPos.z > ball.fieldHalfSizeZ.v) {
						bTop = true;
					}

					Vector3 resultPos = endPos;
					if (bLeft && Ball.IsIntersectLineToLine(lineBottomLeft, lineTopLeft, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.x = -ball.fieldHalfSizeX.v + (-ball.fieldHalfSizeX.v-endPos.x);
					}
					else if (bTop && Ball.IsIntersectLineToLine(lineTopLeft, lineTopRight, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.z = ball.fieldHalfSizeZ.v + (ball.fieldHalfSizeZ.v-endPos.z);
					}
					else if (bRight && Ball.IsIntersectLineToLine(lineTopRight, lineBottomRight, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.x = ball.fieldHalfSizeX.v + (ball.fieldHalfSizeX.v-endPos.x);
					}
					else if (bBottom && Ball.IsIntersectLineToLine(lineBottomRight, lineBottomLeft, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.z = -ball.fieldHalfSizeZ.v + (-ball.fieldHalfSizeZ.v-endPos.z);
					}
					else {
						break;
					}
				}
				objData.worldPosObj.transform.localPosition = endPos;
				objData.dir = endPos - startPos;
			}
			Vector3 convPos = ball.ConvertFieldPosition(objData.worldPosObj.transform.localPosition);
			objData.effectObj.transform.localPosition = convPos + new Vector3(0f, 0f, 0f);

			Player[] AllPlayer = null;
			AllPlayer = ball.player;
			float checkRadius = specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;
			float checkRadiusSqr = checkRadius*checkRadius;
			for (int j = 0; j < 11; j++) {
				var player = AllPlayer[j];

				if (player.myPositionType == Player.PositionType.GOALKEEPER) {
					continue;
				}

				if (player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower) {
					continue;
				}

				if (player.IsWaitKickState()) {
					continue;
				}

				// Players whose special state matches 6144u are skipped, as are those waiting for
				// a kick, keepers and set-piece takers.
				if (player.IsSpecailState(6144u)) {
					continue;
				}

				var checkVec = objData.worldPosObj.transform.localPosition - player.transform.localPosition;
				if (checkVec.sqrMagnitude < checkRadiusSqr) {
					if (player == ball.owner) {
						if (player.bMyTeam) {
							GameManager.Instance.myTeamLoseBallByPharaohTornado.v++;
						}
						player.LooseBall(3, 3f*Ball.oneMeter.v, 30f, player.currentAvatarDirection, player, 0, false);
					}
					// This routine sets no special state itself. A player with a PharaohPlayer
					// component starts the tornado buff for the debuff time, given the sandstorm's
					// position object.
					float debuffTime = player.SetSpecialDebuff(specialPlayerFunctionTable);

					var pharaohPlayer = player.GetSpecialPlayer<PharaohPlayer>();
					if (pharaohPlayer != null) {
						pharaohPlayer.StartTornadoBuff(debuffTime, objData.worldPosObj);
					}
				}
			}
		}
	}

	/**********************************t
	 * 사막
	 * ********************************/
	void InitMummy() {
		// Creates the full set of scorpions once, in the same way as the sandstorms, and then
		// plays one sound.
		if (specialPlayerFunctionTable.obstcleCreateCount <= 0) {
			return;
		}

		if (playObjectList.Count > 0) {
			return;
		}

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		for (int i = 0; i<specialPlayerFunctionTable.obstcleCreateCount; i++) {
			ObjectData newObj = GetNewObject();
			Vector3 newPos = Vector3.zero;
			newPos.x = Random.Range(-(ball.fieldHalfSizeX.v - 1f), (ball.fieldHalfSizeX.v - 1f));
			newPos.y = 0f;
			newPos.z = Random.Range(-(ball.fieldHalfSizeZ.v - 1f), (ball.fieldHalfSizeZ.v - 1f));
			newObj.worldPosObj.transform.localPosition = newPos;
			newObj.dir = Quaternion.Euler(0f, 45f + Random.Range(0, 4) * 90f, 0f) * Vector3.right;
			newObj.effectObj.transform.localScale = Vector3.one * specialPlayerFunctionTable.scale * 0.01f;
			newObj.effectObj.SetActive(true);
			newObj.effectStartTime = MTime.time;
			playObjectList.Add(newObj);
		}

		SoundManager.Instance.PlaySound(1193, 0f, 1f, false, 0f, null);
	}

	void UpdateMummy() {
		// Moves the scorpions with the same bounce loop, chooses an animation from their
		// direction, and tests for hits every frame.
		InitMummy();

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		Vector3 lineTopLeft = new Vector3(-ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v);
		Vector3 lineTopRight = new Vector3(ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v);
		Vector3 lineBottomRight = new Vector3(ball.fieldHalfSizeX.v, 0f, -ball.fieldHalfSizeZ.v);
		Vector3 lineBottomLeft = new Vector3(-ball.fieldHalfSizeX.v, 0f, -ball.fieldHalfSizeZ.v);

		for(int i = 0; i < playObjectList.Count; i ++) {
			ObjectData objData = playObjectList[i];
			Vector3 startPos = objData.worldPosObj.transform.localPosition;
			Vector3 dir = objData.dir.normalized;
			float deltaTime = MTime.time - objData.effectStartTime;
			if (deltaTime > 0f) {
				objData.effectStartTime = MTime.time;
				Vector3 endPos = startPos + dir * deltaTime * specialPlayerFunctionTable.moveSpeed * Ball.oneMeter.v;
				while(true) {
					bool bLeft = false;
					bool bTop = false;
					bool bRight = false;
					bool bBottom = false;
					if (endPos.x < -ball.fieldHalfSizeX.v) {
						bLeft = true;
						if (endPos.z < -ball.fieldHalfSizeZ.v) {
							bBottom = true;
						}
						else if (endPos.z > ball.fieldHalfSizeZ.v) {
							bTop = true;
						}
					}
					else if (endPos.x > ball.fieldHalfSizeX.v) {
						bRight = true;
						if (endPos.z < -ball.fieldHalfSizeZ.v) {
							bBottom = true;
						}
						else if (endPos.z > ball.fieldHalfSizeZ.v) {
							bTop = true;
						}
					}
					else if (endPos.z < -ball.fieldHalfSizeZ.v) {
						bBottom = true;
					}
					else if (endPos.z > ball.fieldHalfSizeZ.v) {
						bTop = true;
					}

					Vector3 resultPos = endPos;
					if (bLeft && Ball.IsIntersectLineToLine(lineBottomLeft, lineTopLeft, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.x = -ball.fieldHalfSizeX.v + (-ball.fieldHalfSizeX.v-endPos.x);
					}
					else if (bTop && Ball.IsIntersectLineToLine(lineTopLeft, lineTopRight, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.z = ball.fieldHalfSizeZ.v + (ball.fieldHalfSizeZ.v-endPos.z);
					}
					else if (bRight && Ball.IsIntersectLineToLine(lineTopRight, lineBottomRight, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.x = ball.fieldHalfSizeX.v + (ball.fieldHalfSizeX.v-endPos.x);
					}
					else if (bBottom && Ball.IsIntersectLineToLine(lineBottomRight, lineBottomLeft, startPos, endPos, ref resultPos)) {
						startPos = resultPos;
						endPos.z = -ball.fieldHalfSizeZ.v + (-ball.fieldHalfSizeZ.v-endPos.z);
					}
					else {
						break;
					}
				}
				objData.worldPosObj.transform.localPosition = endPos;
				objData.dir = endPos - startPos;
			}
			Vector3 convPos = ball.ConvertFieldPosition(objData.worldPosObj.transform.localPosition);
			objData.effectObj.transform.localPosition = convPos + new Vector3(0f, 0f, 0f);

			string changeAnimationName = string.Empty;
			// The clip follows the signs of dir's x and z. A zero component counts as left or
			// down.
			if (objData.dir.x > 0f && objData.dir.z > 0f) {
				changeAnimationName = "Specialemode_Obstruction_Scorpion_Right_Up_EF";
			}
			else if (objData.dir.x > 0f && objData.dir.z <= 0f) {
				changeAnimationName = "Specialemode_Obstruction_Scorpion_Right_Down_EF";
			}
			else if (objData.dir.x <= 0f && objData.dir.z > 0f) {
				changeAnimationName = "Specialemode_Obstruction_Scorpion_Left_Up_EF";
			}
			else {
				changeAnimationName = "Specialemode_Obstruction_Scorpion_Left_Down_EF";
			}
			var anim = objData.effectObj.GetComponent<Animator>();
			var animState = anim.GetCurrentAnimatorStateInfo(0);
			// The clip is restarted only when the current state differs, so the animation is not
			// reset every frame.
			if (!animState.IsName(changeAnimationName)) {
				objData.effectObj.GetComponent<Animator>().Play(changeAnimationName, 0, 0f);
			}

			Player[] AllPlayer = null;
			AllPlayer = ball.player;
			float checkRadius = specialPlayerFunctionTable.damageRange * Ball.oneMeter.v;
			float checkRadiusSqr = checkRadius*checkRadius;
			for (int j = 0; j < 11; j++) {
				var player = AllPlayer[j];

				if (player.myPositionType == Player.PositionType.GOALKEEPER) {
					continue;
				}

				if (player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower) {
					continue;
				}

				if (player.IsWaitKickState()) {
					continue;
				}

				// This check reads the same state that a hit sets below, so a player is not hit
				// again while the state lasts.
				if (player.IsSpecailState(8192u)) {
					continue;
				}

				var checkVec = objData.worldPosObj.transform.localPosition - player.transform.localPosition;
				if (checkVec.sqrMagnitude < checkRadiusSqr) {
					if (player == ball.owner) {
						if (player.bMyTeam) {
							GameManager.Instance.myTeamLoseBallByScorpion.v++;
						}
						player.LooseBall(3, 3f*Ball.oneMeter.v, 30f, player.currentAvatarDirection, player, 0, false);
					}
					float debuffTime = player.SetSpecialDebuff(specialPlayerFunctionTable);
					player.SetSpecailState(8192u, debuffTime);

					var mummyPlayer = player.GetSpecialPlayer<MummyPlayer>();
					if (mummyPlayer != null) {
						mummyPlayer.StartScorpionBuff(debuffTime);
					}

					// The hit sound plays once for each hit, passing the hit player's x.
					SoundManager.Instance.PlaySound(1194, 0f, 1f, true, player.transform.localPosition.x);
				}
			}
		}
	}
}
