/*
 * A Unity MonoBehaviour singleton that drives match presentation and rewards. Emoticon spawns a
 * timed effect prefab on a player, its body or the ball, orients and mirrors it every frame, then
 * destroys it; in a multiplayer match it forwards the effect to MultiGameManager instead. Event
 * maps an EventType to card grade points and gold. Referee dispatches a Type2 situation to a
 * private handler that runs ShowReferee, which fades the cut-in panel in, holds it and fades it
 * out. The UI references used by ShowReferee are found by name in InitData during Awake, so they
 * exist only in the two minimap modes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoBehaviour
{
	/// <summary>
	/// Situations that Event turns into rewards; each value has its own private handler below.
	/// </summary>
	public enum EventType
	{
		MY_NICE_LONG_PASS = 0,
		MY_GOAL_IN = 1,
		MY_TIE_GOAL_IN = 2,
		MY_REVERSAL_GOAL_IN = 3,
		MY_BREAKTHROUGH_SUCCESS = 4,
		MY_TACKLE_SUCCESS = 5,
		MY_PRESS_SUCCESS = 6,
		MY_CUT_PASS_SUCCESS = 7,
		MY_SAVING = 8,
		MY_USE_POTENTIAL = 9,
		MY_ASSIST = 10,
		MY_COPETE_SUCCESS = 11
	}

	/// <summary>
	/// Match and referee situations. Referee dispatches some of them, and ShowReferee draws only
	/// the referee calls, kick-off, half time, full time and AGAINST_GOAL. DEFAULT (99999) means
	/// "no situation" and Referee ignores it without logging.
	/// </summary>
	public enum Type2
	{
		SHOOTATTEMP_NORMAL = 0,
		SHOOTATTEMP_HEADING = 1,
		SHOOTATTEMP_OVERHEAD = 2,
		SHOOTATTEMP_SCISSOR = 3,
		SHOOTATTEMP_LONG = 4,
		SHOOTATTEMP_FREEKICK = 5,
		SHOOTATTEMP_CORNERKICK = 6,
		SHOOTATTEMP_THROWIN = 7,
		SHOOTATTEMP_PENALTYKICK = 8,
		SHOOTSUCCESS = 9,
		SHOOTFAIL_OUT = 10,
		SHOOTFAIL_GOALPOST = 11,
		SHOOTFAIL_PUNCHING = 12,
		SHOOTFAIL_CATCHING = 13,
		DECLARE_FREEKICK = 14,
		DECLARE_CORNERKICK = 15,
		DECLARE_THROWIN = 16,
		DECLARE_PENALTYKICK = 17,
		DECLARE_OFFSIDE = 18,
		DECLARE_FOUL = 19,
		DECLARE_FOULMISS = 20,
		DECLARE_GOALKICK = 21,
		PASSATTEMP_LOW = 22,
		PASSATTEMP_LOBBING = 23,
		PASSATTEMP_LOWCROSS = 24,
		PASSATTEMP_LOBBINGCROSS = 25,
		PASSATTEMP_BACK = 26,
		PASSSUCCESS = 27,
		LOBBINGPASS_SUCCESS = 28,
		CROSS_SUCCESS = 29,
		PASSFAIL = 30,
		DRIBBLE_ATTEMP = 31,
		BREAKTHROUGH_ATTEMP = 32,
		BREAKTHROUGH_SUCCESS_TACKLE_FAILED = 33,
		BREAKTHROUGH_SUCCESS_BLOCK_FAILED = 34,
		BREAKTHROUGH_FAIL_TACKLE = 35,
		BREAKTHROUGH_FAIL_BLOCK = 36,
		TACKLE_ATTEMP = 37,
		TACKLE_SUCCESS = 38,
		TACKLE_FAIL = 39,
		BLOCK_ATTEMP = 40,
		BLOCK_SUCCESS = 41,
		BLOCK_FAIL = 42,
		LOWPASS_BLOCK_ATTEMP = 43,
		LOBBINGPASS_BLOCK_ATTEMP = 44,
		PASS_BLOCK_SUCCESS = 45,
		PASS_BLOCK_FAIL = 46,
		ENEMY_SHOOTATTEMP_NORMAL = 47,
		ENEMY_SHOOTATTEMP_HEADING = 48,
		ENEMY_SHOOTATTEMP_OVERHEAD = 49,
		ENEMY_SHOOTATTEMP_SCISSOR = 50,
		ENEMY_SHOOTSUCCESS = 51,
		ENEMY_SHOOTFAIL_OUT = 52,
		ENEMY_SHOOTFAIL_GOALPAST = 53,
		ENEMY_SHOOTFAIL_PUNCHING = 54,
		ENEMY_SHOOTFAIL_CATCHING = 55,
		ENEMY_DECLARE_FREEKICK = 56,
		ENEMY_DECLARE_CORNERKICK = 57,
		ENEMY_DECLARE_THROWIN = 58,
		ENEMY_DECLARE_PENALTYKICK = 59,
		ENEMY_DECLARE_OFFSIDE = 60,
		ENEMY_DECLARE_FOUL = 61,
		ENEMY_DECLARE_FOULMISS = 62,
		ENEMY_DECLARE_GOALKICK = 63,
		GAMESTART = 64,
		HALFTIME = 65,
		HALFTIME_WINNING = 66,
		HALFTIME_TIE = 67,
		HALFTIME_LOSING = 68,
		SECONDHALF = 69,
		GAMEFINISH = 70,
		LOSSTIME = 71,
		LOSSTIME_1 = 72,
		LOSSTIME_2 = 73,
		LOSSTIME_3 = 74,
		WIN = 75,
		TIE = 76,
		TIE_OVERTIME = 77,
		LOSE = 78,
		OVERTIME_START = 79,
		OVERTIME_HALFTIME = 80,
		OVERTIME_SECONDHALF = 81,
		OVERTIME_TIE = 82,
		SHOOTOUT = 83,
		SHOOTEVENT = 84,
		_1_WINNING_GOAL = 85,
		_2_WINNING_GOAL = 86,
		_1_LOSING_GOAL = 87,
		_1_LOSING_AGAINST_GOAL = 88,
		_2_LOSING_AGAINST_GOAL = 89,
		FIRST_GOAL = 90,
		FIRST_AGAINST_GOAL = 91,
		TIE_AFTER_GOAL = 92,
		WINNING_AFTER_GOAL = 93,
		TIE_AFTER_AGAINST_GOAL = 94,
		SECONDHALF_FIRST_GOAL = 95,
		SECONDHALF_FIRST_AGAINST_GOAL = 96,
		GOAL = 97,
		AGAINST_GOAL = 98,
		ANNOUNCE_GOAL = 99,
		ANNOUNCE_GOAL_TIE = 100,
		ANNOUNCE_TIE = 101,
		SHOOT_WAIT = 102,
		SHOOT = 103,
		SHOOTMODE_SUCCESS = 104,
		SHOOTMODE_FAIL_OUT = 105,
		SHOOTMODE_FAIL_GOLAPOAST = 106,
		SHOOTMODE_FAIL_GOALKEEPING = 107,
		KEEPING_WAIT = 108,
		FLY = 109,
		KEEPING_SUCCESS = 110,
		KEEPING_SUCCESS_GOALPAST = 111,
		KEEPING_SUCCESS_OUT = 112,
		KEEPING_FAIL = 113,
		SPECIAL1 = 114,
		SPECIAL2 = 115,
		SPECIAL3 = 116,
		LBMENT1 = 117,
		LBMENT2 = 118,
		LBMENT3 = 119,
		LBMENT4 = 120,
		LBMENT5 = 121,
		LBMENT6 = 122,
		LBMENT7 = 123,
		SHOOT_ATTEMP = 124,
		PASS_ATTEMP = 125,
		POTENTIAL_ATTEMP = 126,
		DEFAULT = 99999
	}

	/// <summary>
	/// Cached instance returned by Instance. OnDestroy clears it so that the next access looks it
	/// up again.
	/// </summary>
	private static EventManager _instance;

	/// <summary>
	/// True while ShowReferee is playing its fade sequence. It stays untouched when the tutorial
	/// check or the multiplayer forwarding path returns early.
	/// </summary>
	public bool bRefereeOn;

	public bool FadingIn;

	/// <summary>
	/// Inside ShowReferee and Referee this field is hidden by their parameter of the same name.
	/// </summary>
	public Type2 type2 = Type2.DEFAULT;

	public GameObject CutInText;

	public UIPanel CutInTextPanel;

	public UISprite CutInText_refree;

	public UISprite CutInText_sit;

	public GameObject objCutInText_sit;

	public GameObject objCutInText_refreebg;

	public GameObject objCutInText_bg;

	public GameObject objCutInText_refree;

	/// <summary>
	/// Ten caption objects filled by InitData. ShowReferee deactivates all ten and then activates
	/// at most one of them by index, for example 6 for kick-off and 9 for goal-in.
	/// </summary>
	public GameObject[] CutInTextObj = new GameObject[10];

	public GameManager.PlayerInfo ShooterInfo;

	/// <summary>
	/// Added only in battle minimap mode. The cut-in forwarding methods check it for null, so in
	/// other modes they do nothing and StartPotentialCutinAnim returns false.
	/// </summary>
	public CutinPlayer cutinPlayer;

	/// <summary>
	/// When positive and the effect is shown locally, Emoticon takes this as the id whose key in
	/// effectLiveForMultiGame ends the effect early.
	/// </summary>
	public int tempEffectUniqId;

	/// <summary>
	/// Pre-incremented before each use, so the first forwarded effect gets id 1. An id of 0 inside
	/// Emoticon means the effect is spawned locally.
	/// </summary>
	private int effectLiveId;

	/// <summary>
	/// In a multiplayer match this replaces the ball or player direction when a locally spawned
	/// effect sets its first orientation.
	/// </summary>
	public Vector3 lastDirectionForMultiGame = Vector3.right;

	/// <summary>
	/// Only the presence of a key is checked, never its bool value. Adding an id makes the matching
	/// local Emoticon loop stop on its next frame, and the key is removed once that effect is
	/// destroyed.
	/// </summary>
	public Dictionary<int, bool> effectLiveForMultiGame = new Dictionary<int, bool>();

	/// <summary>
	/// Lazy singleton. It returns the cached component, otherwise the first EventManager found in
	/// the scene, otherwise a new GameObject carrying one. Creating one runs its Awake and
	/// therefore InitData.
	/// </summary>
	public static EventManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (UnityEngine.Object.FindObjectOfType(typeof(EventManager)) as EventManager);
				if (_instance == null)
				{
					_instance = new GameObject("EventManager", typeof(EventManager)).GetComponent<EventManager>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Runs InitData in Awake so the cut-in references are set before other components' Start calls
	/// can trigger ShowReferee.
	/// </summary>
	private void Awake()
	{
		InitData();
	}

	private void Start()
	{
	}

	/// <summary>
	/// Clearing the cache stops Instance from returning a destroyed component, which Unity's
	/// overloaded == would report as null anyway.
	/// </summary>
	private void OnDestroy()
	{
		_instance = null;
	}

	/// <summary>
	/// Both branches look up the same named scene objects; battle mode also adds a CutinPlayer. The
	/// scene must contain "CutInTextPanel", "CutInText_refree" and "CutInText_sit", because
	/// GetComponent on a null Find result throws. In any other game mode all of these references
	/// stay unset.
	/// </summary>
	private void InitData()
	{
		if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			cutinPlayer = base.gameObject.AddComponent<CutinPlayer>();
			objCutInText_sit = GameObject.Find("CutInText_sit");
			objCutInText_refreebg = GameObject.Find("CutInText_refreebg");
			objCutInText_bg = GameObject.Find("CutInText_bg");
			objCutInText_refree = GameObject.Find("CutInText_refree");
			CutInText = GameObject.Find("CutInText");
			CutInTextPanel = GameObject.Find("CutInTextPanel").GetComponent<UIPanel>();
			CutInText_refree = GameObject.Find("CutInText_refree").GetComponent<UISprite>();
			CutInText_sit = GameObject.Find("CutInText_sit").GetComponent<UISprite>();
			objCutInText_sit.SetActive(false);
			// Index order matters: ShowReferee switches captions on by these indices (0 corner
			// kick through 9 goal-in).
			CutInTextObj[0] = GameObject.Find("CornerKick");
			CutInTextObj[1] = GameObject.Find("Throw-In");
			CutInTextObj[2] = GameObject.Find("Free Kick");
			CutInTextObj[3] = GameObject.Find("Time Up");
			CutInTextObj[4] = GameObject.Find("Goal Kick");
			CutInTextObj[5] = GameObject.Find("Half Time");
			CutInTextObj[6] = GameObject.Find("Kick Off");
			CutInTextObj[7] = GameObject.Find("Off-Side");
			CutInTextObj[8] = GameObject.Find("Penalty Kick");
			CutInTextObj[9] = GameObject.Find("Goal-In");
		}
		else if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
		{
			objCutInText_sit = GameObject.Find("CutInText_sit");
			objCutInText_refreebg = GameObject.Find("CutInText_refreebg");
			objCutInText_bg = GameObject.Find("CutInText_bg");
			objCutInText_refree = GameObject.Find("CutInText_refree");
			CutInText = GameObject.Find("CutInText");
			CutInTextPanel = GameObject.Find("CutInTextPanel").GetComponent<UIPanel>();
			CutInText_refree = GameObject.Find("CutInText_refree").GetComponent<UISprite>();
			CutInText_sit = GameObject.Find("CutInText_sit").GetComponent<UISprite>();
			objCutInText_sit.SetActive(false);
			CutInTextObj[0] = GameObject.Find("CornerKick");
			CutInTextObj[1] = GameObject.Find("Throw-In");
			CutInTextObj[2] = GameObject.Find("Free Kick");
			CutInTextObj[3] = GameObject.Find("Time Up");
			CutInTextObj[4] = GameObject.Find("Goal Kick");
			CutInTextObj[5] = GameObject.Find("Half Time");
			CutInTextObj[6] = GameObject.Find("Kick Off");
			CutInTextObj[7] = GameObject.Find("Off-Side");
			CutInTextObj[8] = GameObject.Find("Penalty Kick");
			CutInTextObj[9] = GameObject.Find("Goal-In");
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Vector3.one cannot be a default parameter value, so this overload supplies a unit scale and
	/// forwards to the full version.
	/// </summary>
	public IEnumerator Emoticon(Player attachPlayer, GameObject attachObj, int attachObjType, string resource, int rotationType = 1, float delay = 1.5f) { return Emoticon(attachPlayer, attachObj, attachObjType, resource, rotationType, delay, Vector3.one); }

	/// <summary>
	/// Coroutine that runs one effect. It resolves the attach target, then either forwards the
	/// effect to MultiGameManager or loads and parents the prefab locally. It waits out the delay,
	/// stopping early on ball, owner or external conditions, and finally hides or destroys the
	/// effect. Callers must run it with StartCoroutine.
	/// </summary>
	public IEnumerator Emoticon(Player attachPlayer, GameObject attachObj, int attachObjType, string resource, int rotationType, float delay, Vector3 setScale, Ball ball = null, bool deleteGoalinState = false, int effectDeleteType = 0, int effectAttachType = 0)
	{
		// Under fast simulation no effect is shown at all.
		if (GameManager.Instance.fastSimulation)
		{
			yield break;
		}
		if (attachPlayer == null)
		{
			yield break;
		}
		// In the multiplayer set state a caller may pass no object. It is then chosen by
		// attachObjType: 0 is the mini player, 1 is the avatar body and 2 is the mini ball.
		if (MultiGameManager.IsMultiGame() && MultiGameManager.IsMultiGameSetState() && attachObj == null)
		{
			if (attachObjType == 0)
			{
				attachObj = attachPlayer.miniPlayerObj;
			}
			else if (attachObjType == 1)
			{
				attachObj = attachPlayer.avatarComponent.GetBodyObject();
			}
			else if (attachObjType == 2)
			{
				attachObj = attachPlayer.ball.miniBallObj;
			}
		}
		// An empty resource path or a target that still cannot be found ends the coroutine with
		// nothing spawned.
		if (resource == string.Empty || attachObj == null)
		{
			yield break;
		}
		int effectUniqId = 0;
		int currentMultiGameEffectId = 0;
		// Live multiplayer match: for attachObjType >= 0 the effect is sent to MultiGameManager
		// and no local object is created. With a negative attachObjType, effectUniqId stays 0 and
		// the local path below runs.
		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
		{
			if (attachObjType >= 0)
			{
				int playerIndex = -1;
				// Own players are sent by index, and opponents by index plus 100, so enemy 3
				// becomes 103.
				if (attachPlayer.bMyTeam)
				{
					playerIndex = attachPlayer.nMyIndex;
				}
				else
				{
					playerIndex = attachPlayer.nMyIndex + 100;
				}
				Vector3 setDirection = Vector3.right;
				if (ball != null)
				{
					setDirection = ball.lastDirection.normalized;
				}
				else
				{
					setDirection = attachPlayer.lastDirection.normalized;
				}
				effectUniqId = ++effectLiveId;
				// Only setScale.x is sent, so a non-uniform scale is not reproduced on the other
				// side.
				MultiGameManager.Instance.AddShowCommonEffect(playerIndex, attachObjType, resource, rotationType, delay, setScale.x, ball != null, deleteGoalinState, effectDeleteType, effectAttachType, setDirection, effectUniqId);
			}
		}
		else if (tempEffectUniqId > 0)
		{
			// Reached in the set state or outside multiplayer. It links this local effect to an id
			// that effectLiveForMultiGame can cancel.
			currentMultiGameEffectId = tempEffectUniqId;
		}
		GameObject emoObject = null;
		Vector3 effectDir = Vector3.zero;
		Vector3 lastDirection = Vector3.right;
		// Local path: instantiate the prefab, parent it and place it at the attach object's
		// origin.
		if (effectUniqId == 0)
		{
			GameObject loadObj = Resource.Load<GameObject>(resource);
			if (loadObj != null)
			{
				emoObject = (UnityEngine.Object.Instantiate(loadObj, Vector3.zero, Quaternion.identity) as GameObject);
			}
			if (emoObject == null)
			{
				yield break;
			}
			emoObject.transform.parent = attachObj.transform;
			emoObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			emoObject.transform.localScale = setScale;
			// Initial direction comes from the multiplayer field, the ball, or the player, in that
			// priority.
			if (MultiGameManager.IsMultiGame())
			{
				lastDirection = lastDirectionForMultiGame;
			}
			else if (ball != null)
			{
				lastDirection = ball.lastDirection.normalized;
			}
			else
			{
				lastDirection = attachPlayer.lastDirection.normalized;
			}
			// rotationType 0 keeps identity rotation. 1 rotates about Z toward the direction and
			// mirrors X when facing left. 2 only mirrors. Example for type 1: direction
			// (0.707,0,0.707) gives 45° with positive scale.x; (-0.707,0,0.707) gives -45° with
			// negative scale.x. An x of exactly 0 counts as left.
			if (rotationType == 0)
			{
				emoObject.transform.localRotation = Quaternion.identity;
			}
			else if (rotationType == 1)
			{
				effectDir = lastDirection;
				if (lastDirection.x > 0f)
				{
					emoObject.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(lastDirection.z, lastDirection.x) * 180f / (float)Math.PI);
					setScale.x = Mathf.Abs(setScale.x);
					emoObject.transform.localScale = setScale;
				}
				else
				{
					emoObject.transform.localRotation = Quaternion.Euler(0f, 0f, (0f - Mathf.Atan2(lastDirection.z, 0f - lastDirection.x)) * 180f / (float)Math.PI);
					setScale.x = Mathf.Abs(setScale.x) * -1f;
					emoObject.transform.localScale = setScale;
				}
			}
			else if (rotationType == 2)
			{
				if (lastDirection.x > 0f)
				{
					emoObject.transform.localRotation = Quaternion.identity;
					setScale.x = Mathf.Abs(setScale.x);
					emoObject.transform.localScale = setScale;
				}
				else
				{
					emoObject.transform.localRotation = Quaternion.identity;
					setScale.x = Mathf.Abs(setScale.x) * -1f;
					emoObject.transform.localScale = setScale;
				}
			}
			if (emoObject.GetComponent<Animation>() != null)
			{
				emoObject.GetComponent<Animation>().Play();
			}
			// Reparenting to the great-grandparent keeps the world position set above, so the
			// effect stops following the attach object from here on.
			if (effectAttachType == 1)
			{
				emoObject.transform.parent = emoObject.transform.parent.parent.parent;
			}
			// An animated prefab lives for its clip length, which overrides the delay argument.
			if (emoObject.GetComponent<Animation>() != null && emoObject.GetComponent<Animation>().clip != null)
			{
				delay = emoObject.GetComponent<Animation>().clip.length;
			}
		}
		// Snapshots taken before waiting: a later ball owner or last toucher that differs from
		// these ends or alters the effect.
		Player saveLastBallToucher = (ball != null) ? ball.ballLastTouchPlayer : null;
		Player ballOwner = (ball != null) ? ball.owner : null;
		// Forwarded path: only the wait and the exit rules run here, with the original delay,
		// before MultiGameManager is told to hide the effect.
		if (effectUniqId > 0)
		{
			if (effectUniqId > 0)
			{
				float delayStart = MTime.time;
				while (MTime.time < delayStart + delay)
				{
					// Returns without the hide call when GameManager.destroyThis is false and
					// gameplay has stopped.
					if (!GameManager.destroyThis && !GameManager.Instance.gamePlay)
					{
						yield break;
					}
					// With deleteGoalinState, the effect ends after one more frame once the ball
					// is in the goal or loose, or once a different non-null player owns it.
					if (deleteGoalinState && ball != null && (ball.eState == Ball.BallState.GOALIN || ball.eState == Ball.BallState.LOOSE))
					{
						yield return 0;
						break;
					}
					if (deleteGoalinState && ball != null && ball.owner != null && ball.owner != ballOwner)
					{
						yield return 0;
						break;
					}
					// effectDeleteType 1 ends the effect as soon as the attached player's ball has
					// any owner.
					if (effectDeleteType == 1 && attachPlayer != null && attachPlayer.ball.owner != null)
					{
						yield return 0;
						break;
					}
					if (effectAttachType == 1)
					{
						yield return 0;
						continue;
					}
					yield return 0;
				}
				if (!GameManager.destroyThis && !GameManager.Instance.gamePlay)
				{
					yield break;
				}
				MultiGameManager.Instance.AddHideCommonEffect(effectUniqId);
			}
			yield break;
		}
		// Only the first particle system found is tracked, for the emission cut-off below.
		ParticleSystem getParticle = emoObject.GetComponentInChildren<ParticleSystem>();
		float delayStart2 = MTime.time;
		while (MTime.time < delayStart2 + delay)
		{
			if (!GameManager.destroyThis && !GameManager.Instance.gamePlay)
			{
				yield break;
			}
			if (deleteGoalinState && ball != null && (ball.eState == Ball.BallState.GOALIN || ball.eState == Ball.BallState.LOOSE))
			{
				yield return 0;
				break;
			}
			if (deleteGoalinState && ball != null && ball.owner != null && ball.owner != ballOwner)
			{
				yield return 0;
				break;
			}
			if (effectDeleteType == 1 && attachPlayer != null && attachPlayer.ball.owner != null)
			{
				yield return 0;
				break;
			}
			// Detached effects skip everything after this point each frame: no re-orientation, no
			// cancellation by id and no particle cut-off.
			if (effectAttachType == 1)
			{
				yield return 0;
				continue;
			}
			bool getDummy = false;
			// A key for this effect's id in effectLiveForMultiGame ends it after one more frame.
			if (currentMultiGameEffectId > 0 && effectLiveForMultiGame.TryGetValue(currentMultiGameEffectId, out getDummy))
			{
				yield return 0;
				break;
			}
			if (ball != null)
			{
				lastDirection = ball.lastDirection.normalized;
			}
			else
			{
				lastDirection = attachPlayer.lastDirection.normalized;
			}
			// Each frame the facing is recomputed. Ball direction wins; otherwise, while the
			// player has an action (actionTime >= 0), the action's source-to-destination vector is
			// used, falling back to currentAvatarDirection when that vector is zero; otherwise the
			// player's lastDirection.
			if (rotationType == 1)
			{
				if (ball != null)
				{
					effectDir = lastDirection;
				}
				else if (attachPlayer.actionTime >= 0f)
				{
					effectDir = (attachPlayer.actionDestPos - attachPlayer.actionSrcPos).normalized;
					if (effectDir == Vector3.zero)
					{
						effectDir = attachPlayer.currentAvatarDirection;
					}
				}
				else
				{
					effectDir = lastDirection;
				}
				if (effectDir.x > 0f)
				{
					emoObject.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(effectDir.z, effectDir.x) * 180f / (float)Math.PI);
					setScale.x = Mathf.Abs(setScale.x);
					emoObject.transform.localScale = setScale;
				}
				else
				{
					emoObject.transform.localRotation = Quaternion.Euler(0f, 0f, (0f - Mathf.Atan2(effectDir.z, 0f - effectDir.x)) * 180f / (float)Math.PI);
					setScale.x = Mathf.Abs(setScale.x) * -1f;
					emoObject.transform.localScale = setScale;
				}
			}
			else if (rotationType == 2)
			{
				if (ball != null)
				{
					effectDir = lastDirection;
				}
				else if (attachPlayer.actionTime >= 0f)
				{
					effectDir = (attachPlayer.actionDestPos - attachPlayer.actionSrcPos).normalized;
					if (effectDir == Vector3.zero)
					{
						effectDir = attachPlayer.currentAvatarDirection;
					}
				}
				else
				{
					effectDir = lastDirection;
				}
				// For type 2 the flip follows lastDirection.x, and rotation stays identity.
				if (lastDirection.x > 0f)
				{
					emoObject.transform.localRotation = Quaternion.identity;
					setScale.x = Mathf.Abs(setScale.x);
					emoObject.transform.localScale = setScale;
				}
				else
				{
					emoObject.transform.localRotation = Quaternion.identity;
					setScale.x = Mathf.Abs(setScale.x) * -1f;
					emoObject.transform.localScale = setScale;
				}
			}
			if (!GameManager.destroyThis && !GameManager.Instance.gamePlay)
			{
				yield break;
			}
			// Once the ball's last toucher differs from the snapshot, new particle emission stops.
			// Clearing getParticle makes this happen only once, and particles already emitted
			// remain.
			if (getParticle != null && ball != null && saveLastBallToucher != ball.ballLastTouchPlayer)
			{
				getParticle.emissionRate = 0f;
				getParticle = null;
			}
			yield return 0;
		}
		// The same gameplay check as inside the loop leaves the object undestroyed when it returns
		// here.
		if (!GameManager.destroyThis && !GameManager.Instance.gamePlay)
		{
			yield break;
		}
		bool getDummy2 = false;
		// The id is removed before destroying, so a later effect reusing tempEffectUniqId is not
		// cancelled by a stale key.
		if (currentMultiGameEffectId > 0 && effectLiveForMultiGame.TryGetValue(currentMultiGameEffectId, out getDummy2))
		{
			effectLiveForMultiGame.Remove(currentMultiGameEffectId);
		}
		UnityEngine.Object.Destroy(emoObject);
	}

	/// <summary>
	/// Dispatches a reward event to its handler; a value outside the switch does nothing.
	/// </summary>
	public void Event(Player eventPlayer, Player competePlayer, EventType eventType)
	{
		switch (eventType)
		{
		case EventType.MY_NICE_LONG_PASS:
			MY_NICE_LONG_PASS(eventPlayer, competePlayer);
			break;
		case EventType.MY_GOAL_IN:
			MY_GOAL_IN(eventPlayer, competePlayer);
			break;
		case EventType.MY_TIE_GOAL_IN:
			MY_TIE_GOAL_IN(eventPlayer, competePlayer);
			break;
		case EventType.MY_REVERSAL_GOAL_IN:
			MY_REVERSAL_GOAL_IN(eventPlayer, competePlayer);
			break;
		case EventType.MY_BREAKTHROUGH_SUCCESS:
			MY_BREAKTHROUGH_SUCCESS(eventPlayer, competePlayer);
			break;
		case EventType.MY_TACKLE_SUCCESS:
			MY_TACKLE_SUCCESS(eventPlayer, competePlayer);
			break;
		case EventType.MY_PRESS_SUCCESS:
			MY_PRESS_SUCCESS(eventPlayer, competePlayer);
			break;
		case EventType.MY_CUT_PASS_SUCCESS:
			MY_CUT_PASS_SUCCESS(eventPlayer, competePlayer);
			break;
		case EventType.MY_SAVING:
			MY_SAVING(eventPlayer, competePlayer);
			break;
		case EventType.MY_USE_POTENTIAL:
			MY_USE_POTENTIAL(eventPlayer, competePlayer);
			break;
		case EventType.MY_ASSIST:
			MY_ASSIST(eventPlayer, competePlayer);
			break;
		case EventType.MY_COPETE_SUCCESS:
			MY_COPETE_SUCCESS(eventPlayer, competePlayer);
			break;
		}
	}

	/// <summary>
	/// Each reward handler ignores a null eventPlayer, and Unity's == also treats a destroyed
	/// Player as null. Grade points go to the player's team and index; gold uses the index only.
	/// </summary>
	private void MY_NICE_LONG_PASS(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 0.3f);
			GameManager.Instance.AddCardGold(eventPlayer.nMyIndex, 1);
		}
	}

	/// <summary>
	/// Goal rewards rise with the score context: 0.5 for a goal, 1 for an equaliser, 1.5 for a
	/// go-ahead goal here.
	/// </summary>
	private void MY_GOAL_IN(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 0.5f);
			GameManager.Instance.AddCardGold(eventPlayer.nMyIndex, 1);
		}
	}

	private void MY_TIE_GOAL_IN(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 1f);
			GameManager.Instance.AddCardGold(eventPlayer.nMyIndex, 1);
		}
	}

	private void MY_REVERSAL_GOAL_IN(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 1.5f);
			GameManager.Instance.AddCardGold(eventPlayer.nMyIndex, 1);
		}
	}

	private void MY_BREAKTHROUGH_SUCCESS(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 0.3f);
			GameManager.Instance.AddCardGold(eventPlayer.nMyIndex, 1);
		}
	}

	/// <summary>
	/// Tackles and presses add grade points only, with no gold.
	/// </summary>
	private void MY_TACKLE_SUCCESS(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 0.3f);
		}
	}

	private void MY_PRESS_SUCCESS(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 0.2f);
		}
	}

	private void MY_CUT_PASS_SUCCESS(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 0.3f);
			GameManager.Instance.AddCardGold(eventPlayer.nMyIndex, 1);
		}
	}

	private void MY_SAVING(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 0.5f);
			GameManager.Instance.AddCardGold(eventPlayer.nMyIndex, 1);
		}
	}

	private void MY_USE_POTENTIAL(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 0.3f);
			GameManager.Instance.AddCardGold(eventPlayer.nMyIndex, 1);
		}
	}

	private void MY_ASSIST(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 0.5f);
			GameManager.Instance.AddCardGold(eventPlayer.nMyIndex, 1);
		}
	}

	private void MY_COPETE_SUCCESS(Player eventPlayer, Player competePlayer)
	{
		if (!(eventPlayer == null))
		{
			GameManager.Instance.AddCardGradePoint(eventPlayer.bMyTeam, eventPlayer.nMyIndex, 0.2f);
			GameManager.Instance.AddCardGold(eventPlayer.nMyIndex, 1);
		}
	}

	/// <summary>
	/// Coroutine that shows one referee cut-in. It skips during the intro and touch-control
	/// tutorials and forwards the call in a live multiplayer match. Otherwise it sets the sprites
	/// and caption for the situation and fades CutInTextPanel in over about 0.2s, holds 0.8s and
	/// fades out over about 0.2s.
	/// </summary>
	public IEnumerator ShowReferee(Type2 type2)
	{
		if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) > 0L || TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) > 0L || TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) > 0L)
		{
			yield break;
		}
		if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
		{
			// Only the numeric situation is sent; nothing is drawn locally and bRefereeOn is not
			// set.
			MultiGameManager.Instance.AddRefereeEvent((int)type2);
			yield break;
		}
		bRefereeOn = true;
		// All ten captions are switched off first so that only the one chosen below is visible.
		for (int k = 0; k < 10; k++)
		{
			CutInTextObj[k].SetActive(false);
		}
		// Own-team and enemy variants of a call share the same display. MakePixelPerfect resizes
		// each sprite to its new image.
		switch (type2)
		{
		case Type2.GAMESTART:
		case Type2.SECONDHALF:
			objCutInText_bg.SetActive(true);
			objCutInText_refreebg.SetActive(true);
			objCutInText_refree.SetActive(true);
			CutInText_refree.spriteName = "referee5";
			CutInText_sit.spriteName = "ment_text_kickoff";
			CutInText_refree.MakePixelPerfect();
			CutInText_sit.MakePixelPerfect();
			CutInTextObj[6].SetActive(true);
			break;
		case Type2.ENEMY_DECLARE_FREEKICK:
		case Type2.DECLARE_FREEKICK:
			objCutInText_bg.SetActive(true);
			objCutInText_refreebg.SetActive(true);
			objCutInText_refree.SetActive(true);
			CutInText_refree.spriteName = "referee2";
			CutInText_sit.spriteName = "ment_text_freekick";
			CutInText_refree.MakePixelPerfect();
			CutInText_sit.MakePixelPerfect();
			CutInTextObj[2].SetActive(true);
			break;
		case Type2.ENEMY_DECLARE_PENALTYKICK:
		case Type2.DECLARE_PENALTYKICK:
			objCutInText_bg.SetActive(true);
			objCutInText_refreebg.SetActive(true);
			objCutInText_refree.SetActive(true);
			CutInText_refree.spriteName = "referee2";
			CutInText_sit.spriteName = "ment_text_PenaltyKick";
			CutInText_refree.MakePixelPerfect();
			CutInText_sit.MakePixelPerfect();
			CutInTextObj[8].SetActive(true);
			break;
		case Type2.ENEMY_DECLARE_THROWIN:
		case Type2.DECLARE_THROWIN:
			objCutInText_bg.SetActive(true);
			objCutInText_refreebg.SetActive(true);
			objCutInText_refree.SetActive(true);
			CutInText_refree.spriteName = "referee6";
			CutInText_sit.spriteName = "ment_text_DrawIn";
			CutInText_refree.MakePixelPerfect();
			CutInText_sit.MakePixelPerfect();
			CutInTextObj[1].SetActive(true);
			break;
		case Type2.ENEMY_DECLARE_CORNERKICK:
		case Type2.DECLARE_CORNERKICK:
			objCutInText_bg.SetActive(true);
			objCutInText_refreebg.SetActive(true);
			objCutInText_refree.SetActive(true);
			CutInText_refree.spriteName = "referee4";
			CutInText_sit.spriteName = "ment_text_CornerKick";
			CutInText_refree.MakePixelPerfect();
			CutInText_sit.MakePixelPerfect();
			CutInTextObj[0].SetActive(true);
			break;
		case Type2.ENEMY_DECLARE_OFFSIDE:
		case Type2.DECLARE_OFFSIDE:
			objCutInText_bg.SetActive(true);
			objCutInText_refreebg.SetActive(true);
			objCutInText_refree.SetActive(true);
			CutInText_refree.spriteName = "referee7";
			CutInText_sit.spriteName = "ment_text_Off-Side";
			CutInText_refree.MakePixelPerfect();
			CutInText_sit.MakePixelPerfect();
			CutInTextObj[7].SetActive(true);
			break;
		case Type2.HALFTIME:
			objCutInText_bg.SetActive(true);
			objCutInText_refreebg.SetActive(true);
			objCutInText_refree.SetActive(true);
			CutInText_refree.spriteName = "referee5";
			CutInText_sit.spriteName = "ment_text_HalfTime";
			CutInText_refree.MakePixelPerfect();
			CutInText_sit.MakePixelPerfect();
			CutInTextObj[5].SetActive(true);
			break;
		case Type2.GAMEFINISH:
			objCutInText_bg.SetActive(true);
			objCutInText_refreebg.SetActive(true);
			objCutInText_refree.SetActive(true);
			CutInText_refree.spriteName = "referee5";
			CutInText_sit.spriteName = "ment_text_Full_Time";
			CutInText_refree.MakePixelPerfect();
			CutInText_sit.MakePixelPerfect();
			CutInTextObj[3].SetActive(true);
			break;
		// Goal-in shows the caption alone, without the background or referee.
		case Type2.AGAINST_GOAL:
			objCutInText_bg.SetActive(false);
			objCutInText_refreebg.SetActive(false);
			objCutInText_refree.SetActive(false);
			CutInText_sit.spriteName = "ment_text_goalin";
			CutInText_sit.MakePixelPerfect();
			CutInTextObj[9].SetActive(true);
			break;
		case Type2.ENEMY_DECLARE_GOALKICK:
		case Type2.DECLARE_GOALKICK:
			objCutInText_bg.SetActive(true);
			objCutInText_refreebg.SetActive(true);
			objCutInText_refree.SetActive(true);
			CutInText_refree.spriteName = "referee2";
			CutInText_sit.spriteName = "ment_text_goalkick";
			CutInText_refree.MakePixelPerfect();
			CutInText_sit.MakePixelPerfect();
			CutInTextObj[4].SetActive(true);
			break;
		// Any other situation hides everything and clears both sprite names. The fade timing below
		// still runs, keeping bRefereeOn true for about 1.2 seconds.
		default:
			objCutInText_bg.SetActive(false);
			objCutInText_sit.SetActive(false);
			objCutInText_refreebg.SetActive(false);
			objCutInText_refree.SetActive(false);
			CutInText_refree.spriteName = string.Empty;
			CutInText_sit.spriteName = string.Empty;
			break;
		}
		// Each step adds the elapsed fraction to the current alpha, so the ramp accumulates. With
		// ideal 13 ms steps, alpha from 0 goes about 0.07, 0.2, 0.4, 0.67 and then clamps at 1.
		// The first check adds 0 because no time has passed.
		float starttime = Time.time;
		while (starttime > Time.time - 0.2f)
		{
			CutInTextPanel.alpha = Mathf.Clamp(CutInTextPanel.alpha + (Time.time - starttime) / 0.2f, 0f, 1f);
			yield return new WaitForSeconds(0.0133333337f);
		}
		// Forces full opacity in case the loop ended before the clamp reached 1.
		CutInTextPanel.alpha = 1f;
		starttime = Time.time;
		// Holds the panel fully visible for 0.8 seconds, checking every frame.
		while (starttime > Time.time - 0.8f)
		{
			yield return 0;
		}
		starttime = Time.time;
		while (starttime > Time.time - 0.2f)
		{
			// Fade-out mirrors the fade-in, subtracting an accumulating fraction until the clamp
			// reaches 0.
			CutInTextPanel.alpha = Mathf.Clamp(CutInTextPanel.alpha - (Time.time - starttime) / 0.2f, 0f, 1f);
			yield return new WaitForSeconds(0.0133333337f);
		}
		// Forces full transparency in case the loop ended before the clamp reached 0.
		CutInTextPanel.alpha = 0f;
		bRefereeOn = false;
	}

	/// <summary>
	/// Maps a situation to its handler. Handlers that start ShowReferee produce a cut-in, while the
	/// empty handlers leave their situations with no visible effect. DEFAULT is ignored silently
	/// and any value not listed is logged as an error.
	/// </summary>
	public void Referee(Player bad, Player sad, Type2 type2)
	{
		switch (type2)
		{
		case Type2.DECLARE_PENALTYKICK:
			DECLARE_PENALTYKICK(bad, sad);
			break;
		case Type2.ENEMY_DECLARE_PENALTYKICK:
			ENEMY_DECLARE_PENALTYKICK(bad, sad);
			break;
		case Type2.DECLARE_FREEKICK:
			DECLARE_FREEKICK(bad, sad);
			break;
		case Type2.ENEMY_DECLARE_FREEKICK:
			ENEMY_DECLARE_FREEKICK(bad, sad);
			break;
		case Type2.DECLARE_CORNERKICK:
			DECLARE_CORNERKICK(sad);
			break;
		case Type2.ENEMY_DECLARE_CORNERKICK:
			ENEMY_DECLARE_CORNERKICK(sad);
			break;
		case Type2.DECLARE_THROWIN:
			DECLARE_THROWIN(bad, sad);
			break;
		case Type2.ENEMY_DECLARE_THROWIN:
			ENEMY_DECLARE_THROWIN(bad, sad);
			break;
		case Type2.DECLARE_FOUL:
			DECLARE_FOUL(bad);
			break;
		case Type2.ENEMY_DECLARE_FOUL:
			ENEMY_DECLARE_FOUL(bad);
			break;
		case Type2.DECLARE_FOULMISS:
			DECLARE_FOULMISS(bad, sad);
			break;
		case Type2.ENEMY_DECLARE_FOULMISS:
			ENEMY_DECLARE_FOULMISS(bad, sad);
			break;
		case Type2.DECLARE_OFFSIDE:
			DECLARE_OFFSIDE(bad);
			break;
		case Type2.ENEMY_DECLARE_OFFSIDE:
			ENEMY_DECLARE_OFFSIDE(bad);
			break;
		case Type2.GAMESTART:
			GAMESTART();
			break;
		case Type2.HALFTIME:
			HALFTIME();
			break;
		case Type2.HALFTIME_LOSING:
			HALFTIME_LOSING();
			break;
		case Type2.HALFTIME_TIE:
			HALFTIME_TIE();
			break;
		case Type2.HALFTIME_WINNING:
			HALFTIME_WINNING();
			break;
		case Type2.SECONDHALF:
			SECONDHALF();
			break;
		case Type2.GAMEFINISH:
			GAMEFINISH();
			break;
		case Type2.WIN:
			WIN();
			break;
		case Type2.TIE:
			TIE();
			break;
		case Type2.LOSE:
			LOSE();
			break;
		case Type2.TIE_OVERTIME:
			TIE_OVERTIME();
			break;
		case Type2.OVERTIME_START:
			OVERTIME_START();
			break;
		case Type2.OVERTIME_HALFTIME:
			OVERTIME_HALFTIME();
			break;
		case Type2.OVERTIME_SECONDHALF:
			OVERTIME_SECONDHALF();
			break;
		case Type2.OVERTIME_TIE:
			OVERTIME_TIE();
			break;
		case Type2.ANNOUNCE_GOAL:
			ANNOUNCE_GOAL();
			break;
		case Type2.ANNOUNCE_GOAL_TIE:
			ANNOUNCE_GOAL_TIE();
			break;
		case Type2.ANNOUNCE_TIE:
			ANNOUNCE_TIE();
			break;
		case Type2.DECLARE_GOALKICK:
			DECLARE_GOALKICK();
			break;
		case Type2.ENEMY_DECLARE_GOALKICK:
			ENEMY_DECLARE_GOALKICK();
			break;
		case Type2.AGAINST_GOAL:
			AGAINST_GOAL();
			break;
		case Type2.DEFAULT:
			break;
		default:
			Debug.LogError("un-specified reefree situation : " + type2);
			break;
		}
	}

	/// <summary>
	/// The cut-in methods below forward to cutinPlayer and do nothing when it was never added.
	/// </summary>
	public void SetCutinInfo(Player eventPlayer, CutinPlayer.ActionType actionType)
	{
		if (cutinPlayer != null)
		{
			cutinPlayer.SetCutinInfo(eventPlayer, actionType);
		}
	}

	public void StartZoomCutinAnim(Player zoomPlayer)
	{
		if (cutinPlayer != null)
		{
			cutinPlayer.StartZoomCutinAnim(zoomPlayer);
		}
	}

	public void EndZoomCutinAnim()
	{
		if (cutinPlayer != null)
		{
			cutinPlayer.EndZoomCutinAnim();
		}
	}

	public void StartNormalCutinAnim(Player attacker, Player defender, CutinPlayer.ActionType actionType, float delayTime = 0f)
	{
		if (cutinPlayer != null)
		{
			cutinPlayer.StartNormalCutinAnim(attacker, defender, actionType, delayTime);
		}
	}

	public void EndNormalCutinAnim(float waitTime = 0.2f)
	{
		if (cutinPlayer != null)
		{
			cutinPlayer.EndNormalCutinAnim(waitTime);
		}
	}

	/// <summary>
	/// Returns false when there is no cutinPlayer, so callers can tell that no potential cut-in
	/// started.
	/// </summary>
	public bool StartPotentialCutinAnim(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable, float delayTime = 0f)
	{
		if (cutinPlayer != null)
		{
			return cutinPlayer.StartPotentialCutinAnim(potenPlayer, competePlayer, potenTable, delayTime);
		}
		return false;
	}

	/// <summary>
	/// Each handler below starts ShowReferee as a coroutine on this component and passes the
	/// situation it displays.
	/// </summary>
	private void DECLARE_FREEKICK(Player fouler, Player kicker)
	{
		StartCoroutine(ShowReferee(Type2.ENEMY_DECLARE_FREEKICK));
	}

	private void DECLARE_CORNERKICK(Player kicker)
	{
		StartCoroutine(ShowReferee(Type2.DECLARE_CORNERKICK));
	}

	private void DECLARE_THROWIN(Player bad, Player thrower)
	{
		StartCoroutine(ShowReferee(Type2.DECLARE_THROWIN));
	}

	private void DECLARE_PENALTYKICK(Player fouler, Player kicker)
	{
		StartCoroutine(ShowReferee(Type2.DECLARE_PENALTYKICK));
	}

	private void DECLARE_GOALKICK()
	{
		StartCoroutine(ShowReferee(Type2.DECLARE_GOALKICK));
	}

	private void ENEMY_DECLARE_GOALKICK()
	{
		StartCoroutine(ShowReferee(Type2.DECLARE_GOALKICK));
	}

	private void DECLARE_OFFSIDE(Player fouler)
	{
		StartCoroutine(ShowReferee(Type2.DECLARE_OFFSIDE));
	}

	private void DECLARE_FOUL(Player fouler)
	{
	}

	private void DECLARE_FOULMISS(Player fouler, Player sad)
	{
	}

	private void ENEMY_DECLARE_FREEKICK(Player fouler, Player kicker)
	{
		StartCoroutine(ShowReferee(Type2.ENEMY_DECLARE_FREEKICK));
	}

	private void ENEMY_DECLARE_CORNERKICK(Player kicker)
	{
		StartCoroutine(ShowReferee(Type2.ENEMY_DECLARE_CORNERKICK));
	}

	private void ENEMY_DECLARE_THROWIN(Player bad, Player thrower)
	{
		StartCoroutine(ShowReferee(Type2.ENEMY_DECLARE_THROWIN));
	}

	private void ENEMY_DECLARE_PENALTYKICK(Player fouler, Player kicker)
	{
		StartCoroutine(ShowReferee(Type2.DECLARE_PENALTYKICK));
	}

	private void ENEMY_DECLARE_OFFSIDE(Player fouler)
	{
		StartCoroutine(ShowReferee(Type2.ENEMY_DECLARE_OFFSIDE));
	}

	private void ENEMY_DECLARE_FOUL(Player fouler)
	{
	}

	private void ENEMY_DECLARE_FOULMISS(Player fouler, Player sad)
	{
	}

	private void GAMESTART()
	{
		StartCoroutine(ShowReferee(Type2.GAMESTART));
	}

	private void HALFTIME()
	{
		StartCoroutine(ShowReferee(Type2.HALFTIME));
	}

	private void HALFTIME_WINNING()
	{
	}

	private void HALFTIME_TIE()
	{
	}

	private void HALFTIME_LOSING()
	{
	}

	private void SECONDHALF()
	{
		StartCoroutine(ShowReferee(Type2.SECONDHALF));
	}

	private void GAMEFINISH()
	{
		StartCoroutine(ShowReferee(Type2.GAMEFINISH));
	}

	private void WIN()
	{
	}

	private void TIE()
	{
	}

	private void TIE_OVERTIME()
	{
	}

	private void LOSE()
	{
	}

	private void OVERTIME_START()
	{
	}

	private void OVERTIME_HALFTIME()
	{
	}

	private void OVERTIME_SECONDHALF()
	{
	}

	private void OVERTIME_TIE()
	{
	}

	private void AGAINST_GOAL()
	{
		StartCoroutine(ShowReferee(Type2.AGAINST_GOAL));
	}

	private void ANNOUNCE_GOAL()
	{
	}

	private void ANNOUNCE_GOAL_TIE()
	{
	}

	private void ANNOUNCE_TIE()
	{
	}

	/// <summary>
	/// bMyTeam picks the own team's player[0] or the enemy's enemy[0] as the second argument, with
	/// the ball's last toucher as the first. Then sound 1053 plays, and in battle minimap mode the
	/// minimap play is flagged as referee time.
	/// </summary>
	public void StartGoalKickEvent(bool bMyTeam, Ball ball)
	{
		if (bMyTeam)
		{
			Referee(ball.ballLastTouchPlayer, ball.player[0], Type2.DECLARE_GOALKICK);
		}
		else
		{
			Referee(ball.ballLastTouchPlayer, ball.enemy[0], Type2.ENEMY_DECLARE_GOALKICK);
		}
		SoundManager.Instance.PlaySound(1053, 0f, 1f, false, 0f);
		if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			GameManager.Instance.m_MiniMapPlay.bRefereeTime = true;
		}
	}

	/// <summary>
	/// When the own team is at fault, the enemy side takes the corner with enemy[7]; otherwise
	/// player[7] takes it. No offending player is passed.
	/// </summary>
	public void StartCornerKickEvent(bool bMyTeamFoul, Ball ball)
	{
		if (bMyTeamFoul)
		{
			Referee(null, ball.enemy[7], Type2.ENEMY_DECLARE_CORNERKICK);
		}
		else
		{
			Referee(null, ball.player[7], Type2.DECLARE_CORNERKICK);
		}
		SoundManager.Instance.PlaySound(1053, 0f, 1f, false, 0f);
		if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			GameManager.Instance.m_MiniMapPlay.bRefereeTime = true;
		}
	}

	/// <summary>
	/// When the own team touched the ball last, the enemy at throwerIndex (0 by default) throws in,
	/// and otherwise the own player at that index does.
	/// </summary>
	public void StartThrowInEvent(bool bMyTeamTouched, Ball ball, int throwerIndex = 0)
	{
		if (bMyTeamTouched)
		{
			Referee(ball.ballLastTouchPlayer, ball.enemy[throwerIndex], Type2.ENEMY_DECLARE_THROWIN);
		}
		else
		{
			Referee(ball.ballLastTouchPlayer, ball.player[throwerIndex], Type2.DECLARE_THROWIN);
		}
		SoundManager.Instance.PlaySound(1053, 0f, 1f, false, 0f);
		if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			GameManager.Instance.m_MiniMapPlay.bRefereeTime = true;
		}
	}
}
