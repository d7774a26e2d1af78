/*
 * Decides whether a player may fire an active potential skill in a given match situation. When it
 * may, it writes the table's ability bonuses into player info, plays the skill's visual and sound
 * effects, and starts the matching movement action. UsePotential is the entry point: it checks
 * tutorial, action state, table match, stamina, cooltime, gauge and a random roll, then calls
 * UpdatePotentialValues, which hands each of the table's three ability slots to
 * SetPotentialValues. SetPotentialValues also raises two static flags that UsePotential reads
 * after the per-action method has run, so the blind and fake-move steps see the flags and the
 * fakeDirection set during that same call. Effects outside single minimap mode are queued and
 * flushed from Update once CutinPlayer.slowTime is false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PotentialManager : MonoBehaviour
{
    private static PotentialManager _instance = null;
    /// <summary>
    /// Returns the cached component if there is one, otherwise the first one found in the scene,
    /// otherwise a new GameObject named PotentialManager carrying one.
    /// </summary>
    public static PotentialManager Instance
    {
        get
        {
			if(_instance == null)
				_instance = FindObjectOfType(typeof(PotentialManager)) as PotentialManager;

            if(_instance == null)
				_instance = new GameObject("PotentialManager", typeof(PotentialManager)).GetComponent<PotentialManager>();

            return _instance;
        }
    }

	/// <summary>
	/// Compared with the table's type field in UsePotential. Only ACTIVE lets a potential go on; a
	/// PASSIVE table makes UsePotential return NONE.
	/// </summary>
	public enum ACTION_TYPE
	{
	    ACTIVE = 1,
        PASSIVE = 2,
	}

    /// <summary>
    /// Values of the table's actionType field. UsePotential switches on them to pick the Potential_
    /// method that starts the movement. NONE, or any value without a case, starts no action, but
    /// abilities and effects are still applied.
    /// </summary>
    public enum POTENTIAL_ACTIONTYPE
    {
        NONE = 0,
		POWER_SHOOTING = 1,
		SCISSORS_KICK = 2,
		OVER_HEAD_KICK = 3,
		MARSEILLE_TURN = 4,
		STEP_OVER = 5,
		PHANTOM_DRIBBLE = 6,
		RAINBOW_FLICK = 7,
		SUPER_SAVE = 8,
		SUPER_HEADING = 9,
		POWER_PUNCHING = 10,
		BANANA_KICK = 11,
		INSIDE_KICK = 12,
		NO_ROTATION_KICK = 13,
		TURNING_KICK = 14,
		VOLLEY_KICK = 15,
        CROSS_OVER_TURN = 16,
    }
	
	/// <summary>
	/// Compared with the table's exercisetime field by UsePotential and ShowCutin, so a potential
	/// only fires when the caller's situation equals that value. UsePotential returns the passed
	/// value on success and NONE on any rejection.
	/// </summary>
	public enum POTENTIAL_TYPE
	{
		NONE=0,
		BREAKTHROUGH_BY_TACKLE=1,
		SHOOT=2,
		SAVING=3,
		CROSS_PASS=4,
		PASS=5,
		CUT_PASS=6,
		DIRECT_SHOOT_FREEKICK=7,
		SHOOT_AFTER_CORNERKICK_OR_CROSS_PASS=8,
		LOBBING_SHOOT=9,
		LONG_SHOOT=10,
		TACKLE=11,
		PRESS=12,
		PENALTY_KICK=13,
		DRIBBLE=14,
		SAVING_PENALTY_KICK=15,
		CROSSPASS_CORNERKICK_LOBBINGPASS=16,
		BREAKTHROUGH_BY_PRESS=17,
		THROUGH_PASS=18,
		LOBBING_PASS=19,
		INTERCEPT_BALL=20,
        COMPETE_ATTACKER_HEADING = 21,
        COMPETE_DEFENDER_HEADING = 22,
        SAVING_1_ON_1 = 23,
        THROUGH_PASS_RECEIVER = 24,
        CATCHING = 25,
        PUNCHING = 26,
        PERPECT_SAVING = 27,
        PASSIVE=100,
	}

    /// <summary>
    /// Values of the table's function_type1 to function_type3 fields, which SetPotentialValues
    /// dispatches into the matching playerInfo fields. Codes 121 to 123 and STAMINA_DECREASE_UP
    /// have no case there, so they change nothing through this class.
    /// </summary>
    public enum ABILITY_TYPE
    {
        NONE = 0,
		
		// slot1
        SHOOT_ABILITY_UP = 1,
        DRIBBLE_ABILITY_UP = 2,
        DEFENSE_ABILITY_UP = 3,
        PASS_ABILITY_UP = 4,
        SPEED_ABILITY_UP = 5,
        CATCH_ABILITY_UP = 6,
		STAMINA_ABILITY_UP = 7,
        ALL_ABILITY_UP = 8,
		
		// slot2
        BREAKTHROUGH_UP = 21,
        STAMINA_MAX_UP = 22,
        PRESS_UP = 23,
        COMPETE_UP = 24,
		
		// slot3
        BALL_SPEED_UP_BY_SHOOT = 41,
        PASS_SPEED_UP = 42,
        MOVE_SPEED_UP = 43,
        DIRIBBLE_SPEED_UP = 44,
        TACKLE_SPEED_UP = 45,

        // slot4
        VALID_SHOOT_SUCCESS_UP = 61,
        CROSS_PASS_SUCCESS_UP = 62,
        PASS_SUCCESS_UP = 63,
        PRESS_SUCCESS_UP = 64,
        TACKLE_SUCCESS_UP = 65,
        CUT_PASS_SUCCESS_UP = 66,
        SHOOT_SUCCESS_UP = 67,
        CATCH_SUCCESS_UP = 68,
        SAVING_SUCCESS_UP = 69,
        PERPECT_SAVING = 70,

        // slot5
        DEFENSE_RANGE_UP = 81,
        PUNCHING_RANGE_UP = 82,
        TACKLE_RANGE_UP = 83,
		
		// slot6
        NO_SHOOT_PENALTY_BY_FIGHT = 101,
        ENEMY_CANT_DETECT_BALL = 102,
		ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION = 103,

		// 특수 선수 디버프 (Player.SetSpecialDebuff)
		POSITION_SPECIALBUFF = 121,
		POSITION_SPECIALBUFFSPEED = 122,
		DEFERENCE_SPECIALBUFFSPEED = 123,

		// bit operation
		STAMINA_DECREASE_UP = 1000000,
    }

    /// <summary>
    /// Raised by SetPotentialValues when a slot carries one of these abilities with a non-neutral
    /// value. UsePotential resets them just before it applies abilities and reads them after the
    /// action switch to trigger ApplyBlind or ApplyFakeMove. Being static, they are also raised by
    /// any other caller of SetPotentialValues or UpdatePotentialValues.
    /// </summary>
    private static bool check_ENEMY_CANT_DETECT_BALL = false;
    private static bool check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION = false;

    /// <summary>
    /// Set by an ability-only UsePotential call that passed every check. A later normal call for
    /// the same player, table and situation treats that attempt as already paid for, then clears
    /// all four fields.
    /// </summary>
    private Player savePotentialPlayerForOnlyApplyAbility = null;
    private PotentialManager.POTENTIAL_TYPE savePotentialTypeForOnlyApplyAbility = PotentialManager.POTENTIAL_TYPE.NONE;
    private GameManager.PotentialTable savePotentialTableForOnlyApplyAbility = null;
    private bool successUsePotentialForOnlyApplyAbility = false;
    
    /// <summary>
    /// Written by each Potential_ method as the reverse of the user's action move direction, but
    /// only when the fake-move flag is set. ApplyFakeMove reads it in the same UsePotential call;
    /// otherwise it keeps its last value.
    /// </summary>
    private Vector3 fakeDirection = Vector3.zero;
    
    private float saveUsedPotentialTime = -1f;
    /// <summary>
    /// Pairs of potential user and competitor whose effects wait for the cut-in slow motion to end.
    /// Filled outside single minimap mode and drained by ShowAllSaveEffect.
    /// </summary>
    private List<KeyValuePair<Player, Player>> savePotenEffectForCutinList = new List<KeyValuePair<Player, Player>>();

    void Start()
    {
    }

    /// <summary>
    /// Polled every frame so queued effects play on the first frame CutinPlayer.slowTime is false.
    /// </summary>
    void Update()
    {
        ShowAllSaveEffect(false);
    }

    /// <summary>
    /// Clearing the static cache makes the next Instance access search the scene again or create a
    /// new manager.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Plays every queued effect in the order it was queued, then clears the list. With bForce
    /// false it does nothing while slow time is on, so entries pile up until the cut-in ends. An
    /// empty list makes this a no-op.
    /// </summary>
    public void ShowAllSaveEffect(bool bForce)
    {
        if(bForce || CutinPlayer.slowTime == false)
        {
            for(int i = 0; i < savePotenEffectForCutinList.Count; i++)
            {
                ShowPotentialEffect(savePotenEffectForCutinList[i].Key, savePotenEffectForCutinList[i].Value);
            }

            savePotenEffectForCutinList.Clear();
        }
    }

    /// <summary>
    /// Used instead of ShowPotentialEffect outside single minimap mode, so the name effect,
    /// particle effects, sounds, stamina update and MY_USE_POTENTIAL event all wait until
    /// ShowAllSaveEffect runs.
    /// </summary>
    void AddPotentialEffectForCutin(Player potenPlayer, Player competePlayer)
    {
        savePotenEffectForCutinList.Add(new KeyValuePair<Player,Player>(potenPlayer, competePlayer));
    }
    
    /// <summary>
    /// Reads everything from the user's own myPotentialTable, so a queued entry uses whatever table
    /// the player holds at flush time. Besides visuals, it applies the POTENTIAL_ATTEMP stamina
    /// update and raises MY_USE_POTENTIAL, so deferring this call defers those too.
    /// </summary>
    void ShowPotentialEffect(Player potenPlayer, Player competePlayer)
    {
        potenPlayer.PlayPotentialNameEffect(0, potenPlayer.myPotentialTable.name, true, 0f, 0f, 0, 1.25f);
        // The table holds two player effect slots. A null or empty name skips its slot; each other
        // slot is loaded from the Graphic/Effect/Prefab/ folder with its own rotation, delete and
        // attach settings.
        for (int i = 0; i < 2; ++i)
        {
            if (!string.IsNullOrEmpty(potenPlayer.myPotentialTable.player_effect_resource[i]))
            {
                StartCoroutine(EventManager.Instance.Emoticon(potenPlayer, potenPlayer.avatarComponent.GetBodyObject(), 1, "Graphic/Effect/Prefab/" + potenPlayer.myPotentialTable.player_effect_resource[i], potenPlayer.myPotentialTable.playerEffectRotationType[i], 3, Vector3.one * 3, null, false, potenPlayer.myPotentialTable.playerEffectDeleteType[i], potenPlayer.myPotentialTable.playerEffectAttachType[i]));
            }
        }

        // The ball effect attaches to the user's mini ball object and reuses the rotation type of
        // the first player slot.
        if (!string.IsNullOrEmpty(potenPlayer.myPotentialTable.ball_effect_resource))
        {
            StartCoroutine(EventManager.Instance.Emoticon(potenPlayer, potenPlayer.ball.miniBallObj, 2, "Graphic/Effect/Prefab/" + potenPlayer.myPotentialTable.ball_effect_resource, potenPlayer.myPotentialTable.playerEffectRotationType[0], 3, Vector3.one * 3, potenPlayer.ball, true, 0, 0));
        }
        
        // Both the skill sound and the voice line play, with indices taken straight from the
        // table.
        SoundManager.Instance.PlaySound(potenPlayer.myPotentialTable.soundIndex, 0f, 1f, false, 0);
        SoundManager.Instance.PlaySound(potenPlayer.myPotentialTable.mentSoundIndex, 0f, 1f, false, 0);
        potenPlayer.UpdateStamina_forOnce(EventManager.Type2.POTENTIAL_ATTEMP);
        EventManager.Instance.Event(potenPlayer, competePlayer, EventManager.EventType.MY_USE_POTENTIAL);
    }
    

    /// <summary>
    /// Starts the cut-in only for a local-team player whose table matches this situation. A missing
    /// table or a negative myPotentialBuffTime returns false before EventManager is asked;
    /// otherwise the result is whatever StartPotentialCutinAnim reports.
    /// </summary>
    public bool ShowCutin(Player potenPlayer, Player competePlayer, PotentialManager.POTENTIAL_TYPE usePotentialType)
    {
        if( potenPlayer.bMyTeam == false ) return false;
        if( potenPlayer.myPotentialTable == null || potenPlayer.myPotentialBuffTime < 0f ) return false;
        if( potenPlayer.myPotentialTable.exercisetime != (int)usePotentialType ) return false;

        return EventManager.Instance.StartPotentialCutinAnim(potenPlayer, competePlayer, potenPlayer.myPotentialTable);
    }
    
    /// <summary>
    /// Returns usePotentialType when the potential fired and NONE when any check rejects it. With
    /// bOnlyApplyAbility, abilities are applied and the attempt is remembered, but no effect or
    /// action starts. The next normal call for the same player, table and type then skips the
    /// stamina, cooltime, gauge and probability checks and does not restart cooltime or buff time.
    /// bCheckProbability false skips only the random roll.
    /// </summary>
    public PotentialManager.POTENTIAL_TYPE UsePotential(Player potenPlayer, Player competePlayer, PotentialManager.POTENTIAL_TYPE usePotentialType, bool bOnlyApplyAbility = false, bool bCheckProbability = true)
    {
        // Tutorial gameplay never triggers a potential.
        if( GameManager.Instance.IsTutorialForGamePlay() )
        {
            return PotentialManager.POTENTIAL_TYPE.NONE;
        }

        // A null player is rejected, and so is one whose actionTime is zero or more, so a
        // potential cannot start while that timer runs.
        if( potenPlayer == null )
            return PotentialManager.POTENTIAL_TYPE.NONE;

        // check actionTime
        if (potenPlayer.actionTime >= 0f)
            return PotentialManager.POTENTIAL_TYPE.NONE;

        GameManager.PotentialTable potenTable = potenPlayer.myPotentialTable;
        GameManager.GameMode gameMode = GameManager.Instance.gameMode;

        if( potenTable == null )
            return PotentialManager.POTENTIAL_TYPE.NONE;

        // The table's exercisetime must equal the requested situation; a table with exercisetime
        // 2, for example, fires only for SHOOT.
        if( potenTable.exercisetime != (int)usePotentialType )
            return PotentialManager.POTENTIAL_TYPE.NONE;

        if (potenTable.type != (int)ACTION_TYPE.ACTIVE)
        {
            return PotentialManager.POTENTIAL_TYPE.NONE;
        }


        // check duplicate active potential
        bool bAlreadCheckedSuccessVersion = false;
        // Only a normal call consumes a remembered ability-only attempt. A full match on player,
        // table and type with a recorded success marks this call as the second half of that
        // attempt. A remembered entry for the same player is cleared in either branch, so an entry
        // with a different table or type is simply dropped.
        if (bOnlyApplyAbility == false)
        {
            if (savePotentialPlayerForOnlyApplyAbility == potenPlayer &&
                    savePotentialTableForOnlyApplyAbility == potenTable &&
                    savePotentialTypeForOnlyApplyAbility == usePotentialType)
            {
                if (successUsePotentialForOnlyApplyAbility)
                {
                    bAlreadCheckedSuccessVersion = true;
                }

                savePotentialPlayerForOnlyApplyAbility = null;
                savePotentialTableForOnlyApplyAbility = null;
                successUsePotentialForOnlyApplyAbility = false;
                savePotentialTypeForOnlyApplyAbility = PotentialManager.POTENTIAL_TYPE.NONE;
            }
            else if (savePotentialPlayerForOnlyApplyAbility == potenPlayer)
            {
                // 일단은 덮어씌우는걸로 풀어주자. offensive<->defensive를 넘나드는 keeper일 경우에 계속 false로 리턴하고 있음.
                savePotentialPlayerForOnlyApplyAbility = null;
                savePotentialTableForOnlyApplyAbility = null;
                successUsePotentialForOnlyApplyAbility = false;
                savePotentialTypeForOnlyApplyAbility = PotentialManager.POTENTIAL_TYPE.NONE;
            }
        }

        // full stamina
        if (bAlreadCheckedSuccessVersion == false && potenPlayer.CanTryUsePotential() == false)
            return PotentialManager.POTENTIAL_TYPE.NONE;


        // check cooltime
        if (bAlreadCheckedSuccessVersion == false && potenPlayer.IsPotenCooltime())
        {
            return PotentialManager.POTENTIAL_TYPE.NONE;
        }

        // check potential gauge
        bool bCheckPotentialGauge = false;
        // The gauge is checked only outside multiplayer, in single minimap mode, for the local
        // team, when the table's useGauge is 1. If PotentialGaugeData.Instance is null, both the
        // gauge check and the later gauge spending are skipped.
        if (!MultiGameManager.IsMultiGame() && potenPlayer.bMyTeam && potenTable.useGauge == 1 && GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
            bCheckPotentialGauge = true;
        // Skipped for the second half of an ability-only pair. An unusable gauge rejects the
        // potential before TryUsePotential runs.
        if (bAlreadCheckedSuccessVersion == false && bCheckPotentialGauge)
        {
            if (PotentialGaugeData.Instance != null)
            {
                if (PotentialGaugeData.Instance.IsUsablePotentail() == false)
                {
                    return PotentialManager.POTENTIAL_TYPE.NONE;
                }
            }
        }

        // TryUsePotential runs before the roll, so it takes effect even when the roll below fails.
        // The second half of an ability-only pair does not call it again.
        if (bAlreadCheckedSuccessVersion == false) potenPlayer.TryUsePotential();
        
        // check probability
		int probabilityIndex = UnityEngine.Random.Range(0, 100);
        // The int overload of Random.Range gives 0 to 99. For the local team outside multiplayer,
        // a BoostManager.potentialGaugeUp above 1 shifts the roll down by 10. With
        // probabilitySingleMode 30, plain success is 0..29, 30 of 100 values; boosted rolls span
        // -10..89 and succeed on -10..29, 40 of 100 values.
        if (!MultiGameManager.IsMultiGame() && potenPlayer.bMyTeam && BoostManager.potentialGaugeUp > 1) {
            probabilityIndex -= 10;
        }
        
        // The roll is only compared in single and battle minimap modes. In any other gameMode the
        // value is drawn but never checked, so the potential passes. A roll equal to the table's
        // percentage fails.
        if (bAlreadCheckedSuccessVersion == false && bCheckProbability)
        {
			if(gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && probabilityIndex >= potenTable.probabilitySingleMode ||
			   gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE && probabilityIndex >= potenTable.probabilityBattleMode)
			{
                return PotentialManager.POTENTIAL_TYPE.NONE;
			}    
		}

        // The gauge is spent only after the roll has succeeded.
        if (bAlreadCheckedSuccessVersion == false && bCheckPotentialGauge)
        {
            if (PotentialGaugeData.Instance != null)
            {
                PotentialGaugeData.Instance.UsePotential();
            }
        }

        // effect
        if(bOnlyApplyAbility == false)
        {
            // Single minimap mode shows the effect at once; other modes queue it for the end of
            // the cut-in.
            if( GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE )
                ShowPotentialEffect(potenPlayer, competePlayer);
            else
                AddPotentialEffectForCutin(potenPlayer, competePlayer);
        }
        
        // ApplyAbility
        potenPlayer.vectorForPotential = Vector3.zero;
        // These player fields are zeroed before a Potential_ method may write them, so a skill
        // that sets neither leaves them at these values.
        potenPlayer.intForPotential = 0;
        potenPlayer.forCheckPotential = true;

        // Resetting the static flags right before UpdatePotentialValues means only this table's
        // slots can raise them. The action methods and the blind and fake-move steps below read
        // them.
        check_ENEMY_CANT_DETECT_BALL = false;
        check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION = false;
        UpdatePotentialValues(potenTable, potenPlayer, competePlayer);

        // These three calls run after UpdatePotentialValues has written into playerInfo; keep that
        // order if either side changes.
        potenPlayer.playerInfo.ClearPotential();
        potenPlayer.playerInfo.UpdateMyPotentialInfo();
        potenPlayer.playerInfo.UpdateBaseAbilities();

        // Action
        if (bOnlyApplyAbility)
        {
            // Only reached after every check passed, so the success flag stored here is always
            // true.
            savePotentialPlayerForOnlyApplyAbility = potenPlayer;
            savePotentialTableForOnlyApplyAbility = potenTable;
            successUsePotentialForOnlyApplyAbility = true;
            savePotentialTypeForOnlyApplyAbility = usePotentialType;
        }
        else
        {
            // Casts the table's int actionType. A value with no case starts no movement and leaves
            // fakeDirection from an earlier use, yet the blind and fake-move steps still run.
            switch((PotentialManager.POTENTIAL_ACTIONTYPE)potenTable.actionType)
            {
                case PotentialManager.POTENTIAL_ACTIONTYPE.POWER_SHOOTING:
                    Potential_POWER_SHOOTING(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.MARSEILLE_TURN:
                    Potential_MARSEILLE_TURN(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.RAINBOW_FLICK:
                    Potential_RAINBOW_FLICK(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.PHANTOM_DRIBBLE:
                    Potential_PHANTOM_DRIBBLE(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.SUPER_SAVE:
                    Potential_SUPER_SAVE(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.STEP_OVER:
                    Potential_STEP_OVER(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.OVER_HEAD_KICK:
                    Potential_OVER_HEAD_KICK(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.SCISSORS_KICK:
                    Potential_SCISSORS_KICK(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.SUPER_HEADING:
                    Potential_SUPER_HEADING(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.POWER_PUNCHING:
                    Potential_POWER_PUNCHING(potenPlayer, competePlayer, potenTable);
                    break;
    			case PotentialManager.POTENTIAL_ACTIONTYPE.BANANA_KICK:
    				Potential_BANANA_KICK(potenPlayer, competePlayer, potenTable);
    				break;
    			case PotentialManager.POTENTIAL_ACTIONTYPE.INSIDE_KICK:
    				Potential_INSIDE_KICK(potenPlayer, competePlayer, potenTable);
    				break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.NO_ROTATION_KICK:
                    Potential_NO_ROTATION_KICK(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.TURNING_KICK:
                    Potential_TURNING_KICK(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.VOLLEY_KICK:
                    Potential_VOLLEY_KICK(potenPlayer, competePlayer, potenTable);
                    break;
                case PotentialManager.POTENTIAL_ACTIONTYPE.CROSS_OVER_TURN:
                    Potential_CROSS_OVER_TURN(potenPlayer, competePlayer, potenTable);
                    break;
            }

            // These steps run after the switch because each Potential_ method sets fakeDirection
            // only when the flag is already raised, and ApplyFakeMove consumes that direction.
            if(check_ENEMY_CANT_DETECT_BALL)
            {
                ApplyBlind(potenTable, potenPlayer);
            }
            if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION)
            {
                ApplyFakeMove(competePlayer);
            }

            // Counts successful active uses per record slot and stores the table index for
            // replays. Only normal calls get here, so an ability-only call is counted only when
            // its second half runs.
            potenPlayer.recordUseActivePotentialCount[potenPlayer.GetRecordIndex()]++;
            potenPlayer.replayPotentialIndex = potenTable.index;
        }

		// Cooltime and buff time start only on the first successful half. The second half of an
		// ability-only pair leaves the timers the first half set.
		if(bAlreadCheckedSuccessVersion == false)
		{
            potenPlayer.SetPotentialCooltime(potenTable.cooltime);
            potenPlayer.SetPotentialBuffTime(potenTable.bufftime);
        }
		
        // Reached only after every check passed, so a result other than NONE means the potential
        // fired in this call, unless the caller passed NONE itself.
        return usePotentialType;
    }
    
    /// <summary>
    /// Shoot-type potentials (this one, BANANA_KICK, INSIDE_KICK and NO_ROTATION_KICK) start no
    /// movement here. They set PotentialGaugeData's PotentialShooted when a gauge instance exists,
    /// and pass 0 to SetUnbeatableTime when the table's unbeatable field is 1.
    /// </summary>
    private void Potential_POWER_SHOOTING(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        if (PotentialGaugeData.Instance != null)
        {
            PotentialGaugeData.Instance.PotentialShooted = true;
        }
        
        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0f);
    }

    /// <summary>
    /// Starts a 0.56 second SKILL_MARSEILLE action toward a point 6 Ball.oneMeter units ahead along
    /// the facing direction, with an unbeatable window of the same length.
    /// </summary>
    private void Potential_MARSEILLE_TURN(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        Vector3 skillDirection = potenPlayer.lastDirection;
        // When lastDirection is zero, the player faces along X: negative when IsFlipX(true) is
        // true, positive otherwise. The other dribble, heading and punching skills use the same
        // fallback.
        if(skillDirection == Vector3.zero)
        {
            if(potenPlayer.IsFlipX( true ))
            {
                skillDirection = new Vector3(-1, 0, 0);
            }
            else
            {
                skillDirection = new Vector3(1, 0, 0);
            }
        }
        skillDirection.Normalize();

        potenPlayer.SetActionInfo(0.56f, 0f, 0f, true, Player.ACT_FSM.SKILL_MARSEILLE, Vector3.zero, potenPlayer.gameObject.transform.localPosition + skillDirection * 6 * Ball.oneMeter.v );
        
        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0.56f);
    }

    /// <summary>
    /// Queues two steps: a SKILL_RAINBOW action of about 0.69 seconds toward 6 meters ahead, then a
    /// reserved SKILL_RAINBOW_RUN toward 12 meters from the starting position. The ball enters its
    /// own SKILL_RAINBOW state along the same direction.
    /// </summary>
    private void Potential_RAINBOW_FLICK(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        Vector3 skillDirection = potenPlayer.lastDirection;
        if(skillDirection == Vector3.zero)
        {
            if (potenPlayer.IsFlipX(true))
            {
                skillDirection = new Vector3(-1, 0, 0);
            }
            else
            {
                skillDirection = new Vector3(1, 0, 0);
            }
        }
        skillDirection.Normalize();
		
		potenPlayer.SetActionInfo(0.68999994f, 0.15f, 0f, true, Player.ACT_FSM.SKILL_RAINBOW, Vector3.zero, potenPlayer.gameObject.transform.localPosition + skillDirection * 6 * Ball.oneMeter.v);
		
		// 플레이어가 달려나가는 딜레이 타임
		potenPlayer.SetActionInfoReserve(0.66f, 0f, 0f, true, Player.ACT_FSM.SKILL_RAINBOW_RUN, Vector3.zero, potenPlayer.gameObject.transform.localPosition + skillDirection * 12 * Ball.oneMeter.v);
		
		potenPlayer.ball.StartSkill(Ball.BallState.SKILL_RAINBOW, skillDirection, 0);
		
		if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
		// The 1.5 second unbeatable window outlasts the two queued steps, about 0.69 plus 0.66
		// seconds.
		if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(1.5f);
    }

    /// <summary>
    /// The avatar clone is created before clone slot 0 is positioned and given its action further
    /// down.
    /// </summary>
    private void Potential_PHANTOM_DRIBBLE(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        potenPlayer.CloneAvatar(1);
        Vector3 skillDirection = potenPlayer.lastDirection;
        if(skillDirection == Vector3.zero)
        {
            if(potenPlayer.IsFlipX( true ))
            {
                skillDirection = new Vector3(-1, 0, 0);
            }
            else
            {
                skillDirection = new Vector3(1, 0, 0);
            }
        }
        skillDirection.Normalize();

        // A 50/50 roll picks +25 or -25 degrees around Y. The player moves 3 meters along that
        // rotated direction and the clone the same distance along the mirrored angle, so the two
        // split to either side of the facing.
        int randValue = UnityEngine.Random.Range(0, 100);
        float addAngle = (randValue < 50) ? 25 : -25; 
        Vector3 destPos = Quaternion.Euler( 0, addAngle, 0 ) * skillDirection;
        destPos = potenPlayer.gameObject.transform.localPosition + destPos * 3 * Ball.oneMeter.v;
        
        // For direction codes 0 and 4 from GetDirrectionByDirVec, intForPotential records the
        // split side: 1 for +25 degrees, -1 for -25. Codes 1 to 3 store 0, and any other code
        // keeps the 0 set in UsePotential.
        int curDir = Player.GetDirrectionByDirVec( skillDirection );
        switch(curDir)
        {
            case 0:
                potenPlayer.intForPotential = (addAngle > 0) ? 1 : -1;
                break;
            case 1:
                potenPlayer.intForPotential = 0;
                break;
            case 2:
                potenPlayer.intForPotential = 0;
                break;
            case 3:
                potenPlayer.intForPotential = 0;
                break;
            case 4:
                potenPlayer.intForPotential = (addAngle > 0) ? 1 : -1;
                break;
        }
        potenPlayer.vectorForPotential = skillDirection;
        // The player takes 0.30 seconds to reach the split point, then a reserved 0.21 second run
        // goes 5 meters further along the original facing. The 0.51 unbeatable time is the sum of
        // the two.
        potenPlayer.SetActionInfo(0.30f, 0f, 0f, true, Player.ACT_FSM.SKILL_PHANTOM_DRIBBLE, Vector3.zero, destPos);
		
		// 플레이어가 달려나가는 딜레이 타임
        potenPlayer.SetActionInfoReserve(0.21f, 0f, 0f, true, Player.ACT_FSM.SKILL_PHANTOM_DRIBBLE_RUN, Vector3.zero, destPos + skillDirection * 5 * Ball.oneMeter.v);

        // destPos is reused for the clone's target, rotated by -addAngle instead.
        destPos = Quaternion.Euler( 0, -addAngle, 0 ) * skillDirection;
        destPos = potenPlayer.gameObject.transform.localPosition + destPos * 3 * Ball.oneMeter.v;

		// The clone starts at the player's current position and takes the same 0.30 seconds to
		// reach the mirrored point.
		potenPlayer.SetClonePlayerPos(0, potenPlayer.gameObject.transform.localPosition);
		potenPlayer.SetCloneActionInfo(0, 0.30f, 0f, 0f, destPos, true);
		
		if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0.51f);
    }

    private void Potential_SUPER_SAVE(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0f);
    }
    
    private void Potential_STEP_OVER(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        Vector3 skillDirection = potenPlayer.lastDirection;
        if(skillDirection == Vector3.zero)
        {
            if(potenPlayer.IsFlipX( true ))
            {
                skillDirection = new Vector3(-1, 0, 0);
            }
            else
            {
                skillDirection = new Vector3(1, 0, 0);
            }
        }
        skillDirection.Normalize();

        potenPlayer.vectorForPotential = skillDirection;
        float addAngle = 25;
        
        // Example with facing (1,0,0): rotating +X by +25 degrees about Y gives about (0.906, 0,
        // -0.423), so the first step ends about (1.81, 0, -0.85) meters away. The run direction
        // (0.906, 0, 0.423) times 3 adds (2.72, 0, 1.27), ending near (4.53, 0, 0.42).
        Vector3 destPos = Quaternion.Euler( 0, addAngle, 0 ) * skillDirection;
        destPos = potenPlayer.gameObject.transform.localPosition + destPos * 2 * Ball.oneMeter.v;
        
        Vector3 runDirection = Quaternion.Euler( 0, -addAngle, 0 ) * skillDirection;
        Vector3 destPos2 = destPos + runDirection * 3 * Ball.oneMeter.v;

        potenPlayer.SetActionInfo( 0.12f, 0f, 0f, true, Player.ACT_FSM.SKILL_STEP_OVER, Vector3.zero, destPos);
		// 플레이어가 달려나가는 딜레이 타임
        potenPlayer.SetActionInfoReserve( 0.30f, 0f, 0f, true, Player.ACT_FSM.SKILL_STEP_OVER_RUN, Vector3.zero, destPos2);

        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        // 0.42 equals the 0.12 second first step plus the 0.30 second reserved run.
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0.42f);
    }

    /// <summary>
    /// Kick potentials (this one, SCISSORS_KICK, TURNING_KICK and VOLLEY_KICK) face along X toward
    /// the attack side rather than lastDirection. Each passes 0 as the first SetActionInfo time and
    /// its duration as the third, targets the current position, and uses that same duration as
    /// unbeatable time.
    /// </summary>
    private void Potential_OVER_HEAD_KICK(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        Vector3 dir;
        if( potenPlayer.bAttackDirectionIsLeft ) dir = new Vector3( -1, 0, 0 );
        else dir = new Vector3( 1, 0, 0 );

        potenPlayer.vectorForPotential = dir;
        potenPlayer.SetActionInfo( 0.00f, 0f, 0.720f, true, Player.ACT_FSM.SKILL_OVER_HEAD_KICK, Vector3.zero, potenPlayer.gameObject.transform.localPosition, false );

        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0.720f);
    }

    private void Potential_SCISSORS_KICK(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        Vector3 dir;
        if( potenPlayer.bAttackDirectionIsLeft ) dir = new Vector3( -1, 0, 0 );
        else dir = new Vector3( 1, 0, 0 );

        potenPlayer.vectorForPotential = dir;
        potenPlayer.SetActionInfo( 0.00f, 0f, 0.66f, true, Player.ACT_FSM.SKILL_SCISSORS_KICK, Vector3.zero, potenPlayer.gameObject.transform.localPosition, false);

        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0.66f);
    }
    
    /// <summary>
    /// Uses the lastDirection fallback without normalizing and starts no SetActionInfo. The heading
    /// state is switched on with SetHeading(true) instead.
    /// </summary>
    private void Potential_SUPER_HEADING(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        Vector3 skillDirection = potenPlayer.lastDirection;
        if(skillDirection == Vector3.zero)
        {
            if(potenPlayer.IsFlipX( true ))
            {
                skillDirection = new Vector3(-1, 0, 0);
            }
            else
            {
                skillDirection = new Vector3(1, 0, 0);
            }
        }

        potenPlayer.vectorForPotential = skillDirection;
        potenPlayer.SetHeading( true );
        
        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0.54f);
    }

    /// <summary>
    /// A 0.50 second SKILL_POWERPUNCHING at the current position; the direction is kept only in
    /// vectorForPotential, and the unbeatable window lasts 0.54 seconds.
    /// </summary>
    private void Potential_POWER_PUNCHING(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        Vector3 skillDirection = potenPlayer.lastDirection;

        if(skillDirection == Vector3.zero)
        {
            if(potenPlayer.IsFlipX( true ))
            {
                skillDirection = new Vector3(-1, 0, 0);
            }
            else
            {
                skillDirection = new Vector3(1, 0, 0);
            }
        }
        
        potenPlayer.vectorForPotential = skillDirection;
        potenPlayer.SetActionInfo( 0.50f, 0f, 0f, true, Player.ACT_FSM.SKILL_POWERPUNCHING, Vector3.zero, potenPlayer.gameObject.transform.localPosition, false);

        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0.54f);
    }

    private void Potential_BANANA_KICK(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
		if (PotentialGaugeData.Instance != null) {
			PotentialGaugeData.Instance.PotentialShooted = true;
		}

		if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0f);
    }

	private void Potential_INSIDE_KICK(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
		if (PotentialGaugeData.Instance != null)
        {
			PotentialGaugeData.Instance.PotentialShooted = true;
		}

		if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION)
            fakeDirection = -potenPlayer.GetActionMoveDirection();

        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0f);
    }

	private void Potential_NO_ROTATION_KICK(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
	{
		if (PotentialGaugeData.Instance != null)
        {
			PotentialGaugeData.Instance.PotentialShooted = true;
		}

		if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION)
            fakeDirection = -potenPlayer.GetActionMoveDirection();

        if(potenTable.unbeatable == 1)
            potenPlayer.SetUnbeatableTime(0f);

	    // Marks the ball for a no-rotation shot, on top of the steps shared by the shoot-type
	    // potentials.
	    potenPlayer.ball.noRotationShoot = true;
	}

    // 터닝킥
    private void Potential_TURNING_KICK(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        Vector3 dir;
        if( potenPlayer.bAttackDirectionIsLeft ) dir = new Vector3( -1, 0, 0 );
        else dir = new Vector3( 1, 0, 0 );

        potenPlayer.vectorForPotential = dir;

        potenPlayer.SetActionInfo( 0.00f, 0f, 0.42f, true, Player.ACT_FSM.SKILL_TURNING_KICK, Vector3.zero, potenPlayer.gameObject.transform.localPosition, false);

        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0.42f);

        // Stores a 0.36 second delay on the ball for the shot, inside the 0.42 second action.
        potenPlayer.ball.shootAnimationPotentialDealayTime = 0.36f;
    }

    // 발리킥
    private void Potential_VOLLEY_KICK(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        Vector3 dir;
        if( potenPlayer.bAttackDirectionIsLeft ) dir = new Vector3( -1, 0.0f, 0 ).normalized;
        else dir = new Vector3( 1, 0.0f, 0 ).normalized;

        potenPlayer.vectorForPotential = dir;
        
        potenPlayer.SetActionInfo( 0.00f, 0f, 0.48f, true, Player.ACT_FSM.SKILL_VOLLEY_KICK, Vector3.zero, potenPlayer.gameObject.transform.localPosition, false);
        
        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0.48f);
    }

    // 크로스오버 턴
    private void Potential_CROSS_OVER_TURN(Player potenPlayer, Player competePlayer, GameManager.PotentialTable potenTable)
    {
        Vector3 skillDirection = potenPlayer.lastDirection;
        if (skillDirection == Vector3.zero)
        {
            if(potenPlayer.IsFlipX( true ))
            {
                skillDirection = new Vector3(-1, 0, 0);
            }
            else
            {
                skillDirection = new Vector3(1, 0, 0);
            }
        }
		
        skillDirection.Normalize();
        potenPlayer.vectorForPotential = skillDirection;
        // Same path shape as STEP_OVER, 2 meters at +25 degrees and then 3 meters at -25, but the
        // first step takes 0.26 seconds. 0.26 plus 0.30 gives the 0.56 unbeatable time, and both
        // steps use SKILL_CROSS_OVER_TRUN.
        float addAngle = 25;
		
        Vector3 destPos = Quaternion.Euler(0, addAngle, 0) * skillDirection;
        destPos = potenPlayer.gameObject.transform.localPosition + destPos * 2 * Ball.oneMeter.v;
		
        Vector3 runDirection = Quaternion.Euler(0, -addAngle, 0) * skillDirection;
        Vector3 destPos2 = destPos + runDirection * 3 * Ball.oneMeter.v;
		
        potenPlayer.SetActionInfo(0.26f, 0f, 0f, true, Player.ACT_FSM.SKILL_CROSS_OVER_TRUN, Vector3.zero, destPos);
        potenPlayer.SetActionInfoReserve(0.30f, 0f, 0f, true, Player.ACT_FSM.SKILL_CROSS_OVER_TRUN, Vector3.zero, destPos2);
		
        if(check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION) fakeDirection = -potenPlayer.GetActionMoveDirection();
        if(potenTable.unbeatable == 1) potenPlayer.SetUnbeatableTime(0.56f);
    }
    
    /// <summary>
    /// Writes one ability slot into the given playerInfo. serPercent arrives from
    /// UpdatePotentialValues already turned into a multiplier: percent 20 becomes 1.2, -30 becomes
    /// 0.7. Each case assigns rather than adds, so two slots with the same type keep the later one.
    /// Types without a case change nothing.
    /// </summary>
    public static void SetPotentialValues(PotentialManager.ABILITY_TYPE setType, float setValue, float serPercent, GameManager.PlayerInfo playerInfo)
    {
        switch(setType)
        {
            case PotentialManager.ABILITY_TYPE.SHOOT_ABILITY_UP:
                playerInfo.potential_Value_SHOOT_ABILITY_UP = setValue;
                playerInfo.potential_Percent_SHOOT_ABILITY_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.DRIBBLE_ABILITY_UP:
                playerInfo.potential_Value_DRIBBLE_ABILITY_UP = setValue;
                playerInfo.potential_Percent_DRIBBLE_ABILITY_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.DEFENSE_ABILITY_UP:
                playerInfo.potential_Value_DEFENSE_ABILITY_UP = setValue;
                playerInfo.potential_Percent_DEFENSE_ABILITY_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.PASS_ABILITY_UP:
                playerInfo.potential_Value_PASS_ABILITY_UP = setValue;
                playerInfo.potential_Percent_PASS_ABILITY_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.SPEED_ABILITY_UP:
                playerInfo.potential_Value_SPEED_ABILITY_UP = setValue;
                playerInfo.potential_Percent_SPEED_ABILITY_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.CATCH_ABILITY_UP:
                playerInfo.potential_Value_CATCH_ABILITY_UP = setValue;
                playerInfo.potential_Percent_CATCH_ABILITY_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.STAMINA_ABILITY_UP:
                playerInfo.potential_Value_STAMINA_ABILITY_UP = setValue;
                playerInfo.potential_Percent_STAMINA_ABILITY_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.ALL_ABILITY_UP:
                playerInfo.potential_Value_ALL_ABILITY_UP = setValue;
                playerInfo.potential_Percent_ALL_ABILITY_UP = serPercent;
                break;

            case PotentialManager.ABILITY_TYPE.BREAKTHROUGH_UP:
                playerInfo.potential_Value_BREAKTHROUGH_UP = setValue;
                playerInfo.potential_Percent_BREAKTHROUGH_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.STAMINA_MAX_UP:
                playerInfo.potential_Value_STAMINA_MAX_UP = setValue;
                playerInfo.potential_Percent_STAMINA_MAX_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.PRESS_UP:
                playerInfo.potential_Value_PRESS_UP = setValue;
                playerInfo.potential_Percent_PRESS_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.COMPETE_UP:
                playerInfo.potential_Value_COMPETE_UP = setValue;
                playerInfo.potential_Percent_COMPETE_UP = serPercent;
                break;

            case PotentialManager.ABILITY_TYPE.BALL_SPEED_UP_BY_SHOOT:
                playerInfo.potential_Value_BALL_SPEED_UP_BY_SHOOT = setValue;
                playerInfo.potential_Percent_BALL_SPEED_UP_BY_SHOOT = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.PASS_SPEED_UP:
                playerInfo.potential_Value_PASS_SPEED_UP = setValue;
                playerInfo.potential_Percent_PASS_SPEED_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.MOVE_SPEED_UP:
                playerInfo.potential_Value_MOVE_SPEED_UP = setValue;
                playerInfo.potential_Percent_MOVE_SPEED_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.DIRIBBLE_SPEED_UP:
                playerInfo.potential_Value_DIRIBBLE_SPEED_UP = setValue;
                playerInfo.potential_Percent_DIRIBBLE_SPEED_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.TACKLE_SPEED_UP:
                playerInfo.potential_Value_TACKLE_SPEED_UP = setValue;
                playerInfo.potential_Percent_TACKLE_SPEED_UP = serPercent;
                break;

            case PotentialManager.ABILITY_TYPE.VALID_SHOOT_SUCCESS_UP:
                playerInfo.potential_Value_VALID_SHOOT_SUCCESS_UP = setValue;
                playerInfo.potential_Percent_VALID_SHOOT_SUCCESS_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.CROSS_PASS_SUCCESS_UP:
                playerInfo.potential_Value_CROSS_PASS_SUCCESS_UP = setValue;
                playerInfo.potential_Percent_CROSS_PASS_SUCCESS_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.PASS_SUCCESS_UP:
                playerInfo.potential_Value_PASS_SUCCESS_UP = setValue;
                playerInfo.potential_Percent_PASS_SUCCESS_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.PRESS_SUCCESS_UP:
                playerInfo.potential_Value_PRESS_SUCCESS_UP = setValue;
                playerInfo.potential_Percent_PRESS_SUCCESS_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.TACKLE_SUCCESS_UP:
                playerInfo.potential_Value_TACKLE_SUCCESS_UP = setValue;
                playerInfo.potential_Percent_TACKLE_SUCCESS_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.CUT_PASS_SUCCESS_UP:
                playerInfo.potential_Value_CUT_PASS_SUCCESS_UP = setValue;
                playerInfo.potential_Percent_CUT_PASS_SUCCESS_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.SHOOT_SUCCESS_UP:
                playerInfo.potential_Value_SHOOT_SUCCESS_UP = setValue;
                playerInfo.potential_Percent_SHOOT_SUCCESS_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.CATCH_SUCCESS_UP:
                playerInfo.potential_Value_CATCH_SUCCESS_UP = setValue;
                playerInfo.potential_Percent_CATCH_SUCCESS_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.SAVING_SUCCESS_UP:
                playerInfo.potential_Value_SAVING_SUCCESS_UP = setValue;
                playerInfo.potential_Percent_SAVING_SUCCESS_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.PERPECT_SAVING:
                // Ignores both numbers and only switches the flag on; nothing here switches it
                // off.
                playerInfo.potential_Value_PERPECT_SAVING = true;
                break;

            case PotentialManager.ABILITY_TYPE.DEFENSE_RANGE_UP:
                // Range values are stored multiplied by Ball.oneMeter.v, the factor the skill
                // methods use for meter distances, so a table value of 2 becomes 2 *
                // Ball.oneMeter.v.
                playerInfo.potential_Value_DEFENSE_RANGE_UP = setValue * Ball.oneMeter.v;
                playerInfo.potential_Percent_DEFENSE_RANGE_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.PUNCHING_RANGE_UP:
                playerInfo.potential_Value_PUNCHING_RANGE_UP = setValue * Ball.oneMeter.v;
                playerInfo.potential_Percent_PUNCHING_RANGE_UP = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.TACKLE_RANGE_UP:
                playerInfo.potential_Value_TACKLE_RANGE_UP = setValue * Ball.oneMeter.v;
                playerInfo.potential_Percent_TACKLE_RANGE_UP = serPercent;
                break;

            case PotentialManager.ABILITY_TYPE.NO_SHOOT_PENALTY_BY_FIGHT:
                playerInfo.potential_Value_NO_SHOOT_PENALTY_BY_FIGHT = setValue;
                playerInfo.potential_Percent_NO_SHOOT_PENALTY_BY_FIGHT = serPercent;
                break;
            case PotentialManager.ABILITY_TYPE.ENEMY_CANT_DETECT_BALL:
                playerInfo.potential_Value_ENEMY_CANT_DETECT_BALL = setValue;
                playerInfo.potential_Percent_ENEMY_CANT_DETECT_BALL= serPercent;
                // The flag is raised unless the slot is neutral, meaning value 0 and multiplier 1,
                // which is what a table percent of 0 produces.
                if(setValue != 0 || serPercent != 1)
                {
                    check_ENEMY_CANT_DETECT_BALL = true;
                }
                break;
            case PotentialManager.ABILITY_TYPE.ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION:
                playerInfo.potential_Value_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION = setValue;
                playerInfo.potential_Percent_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION = serPercent;
                // Same neutral test as above. The raised flag makes UsePotential call
                // ApplyFakeMove on the competitor after the action method has set fakeDirection.
                if(setValue != 0 || serPercent != 1)
                {
                    check_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION = true;
                }
                break;
        }
    }
    
    /// <summary>
    /// Handles the table's three function slots in order 1, 2, 3, skipping any slot whose
    /// function_type is 0 or less. target 0 applies to the user's playerInfo. target 1 applies to
    /// the competitor's and also registers a debuff lasting bufftime. Any other target, or a null
    /// player for that target, skips the slot.
    /// </summary>
    public static void UpdatePotentialValues(GameManager.PotentialTable potenTable, Player potenPlayer, Player competePlayer)
    {
        if(potenTable == null) return;
        
        if(potenTable.function_type1 > 0)
        {
            if(potenTable.target1 == 0 && potenPlayer != null)
            {
                // percent * 0.01 + 1 turns a table percentage into a multiplier, so 15 becomes
                // 1.15.
                SetPotentialValues( (PotentialManager.ABILITY_TYPE)potenTable.function_type1, potenTable.value1, potenTable.percent1 * 0.01f + 1f, potenPlayer.playerInfo );
            }
            else if(potenTable.target1 == 1 && competePlayer != null)
            {
                SetPotentialValues( (PotentialManager.ABILITY_TYPE)potenTable.function_type1, potenTable.value1, potenTable.percent1 * 0.01f + 1f, competePlayer.playerInfo );
                // The debuff call gets the raw function_type int, the raw value and the same
                // multiplier, plus the table's bufftime.
                competePlayer.SetDeBuffInof( potenTable.function_type1, potenTable.value1, potenTable.percent1 * 0.01f + 1f, potenTable.bufftime );
            }
        }
        
        if(potenTable.function_type2 > 0)
        {
            if(potenTable.target2 == 0 && potenPlayer != null)
            {
                SetPotentialValues( (PotentialManager.ABILITY_TYPE)potenTable.function_type2, potenTable.value2, potenTable.percent2 * 0.01f + 1f, potenPlayer.playerInfo );
            }
            else if(potenTable.target2 == 1 && competePlayer != null)
            {
                SetPotentialValues( (PotentialManager.ABILITY_TYPE)potenTable.function_type2, potenTable.value2, potenTable.percent2 * 0.01f + 1f, competePlayer.playerInfo );
                competePlayer.SetDeBuffInof( potenTable.function_type2, potenTable.value2, potenTable.percent2 * 0.01f + 1f, potenTable.bufftime );
            }
        }

        if(potenTable.function_type3 > 0)
        {
            if(potenTable.target3 == 0 && potenPlayer != null)
            {
                SetPotentialValues( (PotentialManager.ABILITY_TYPE)potenTable.function_type3, potenTable.value3, potenTable.percent3 * 0.01f + 1f, potenPlayer.playerInfo );
            }
            else if(potenTable.target3 == 1 && competePlayer != null)
            {
                SetPotentialValues( (PotentialManager.ABILITY_TYPE)potenTable.function_type3, potenTable.value3, potenTable.percent3 * 0.01f + 1f, competePlayer.playerInfo );
                competePlayer.SetDeBuffInof( potenTable.function_type3, potenTable.value3, potenTable.percent3 * 0.01f + 1f, potenTable.bufftime );
            }
        }
    }

    /// <summary>
    /// Fills the candidate array through GetDefensePlayerCount, called on enemy[0] for a local-team
    /// user and on player[0] otherwise. Each non-null candidate then gets a blind time equal to the
    /// table's bufftime. The other output arguments are not used here.
    /// </summary>
    private void ApplyBlind(GameManager.PotentialTable potenTable, Player potenPlayer)
    {
        Player[] defender = new Player[2];
        Player fowordPlayer = null;
        // Sized 11 to match the loop below; GetDefensePlayerCount decides which slots are filled.
        Player[] candiate = new Player[11];

        Player targetPlayer = null;
        Player goalKeeper = null;
        Player underPassPlayer = null;
        bool bGoingUpperPlayer = false;

        if(potenPlayer.bMyTeam)
        {
            potenPlayer.enemy[0].GetDefensePlayerCount(defender, candiate, ref goalKeeper, ref bGoingUpperPlayer, ref targetPlayer, ref underPassPlayer, ref fowordPlayer);
        }
        else
        {
            potenPlayer.player[0].GetDefensePlayerCount(defender, candiate, ref goalKeeper, ref bGoingUpperPlayer, ref targetPlayer, ref underPassPlayer, ref fowordPlayer);
        }

        for(int i = 0; i < 11; i++)
        {
            if(candiate[i] != null)
            {
                candiate[i].SetBlindTime(potenTable.bufftime);
            }
        }
    }
    
    private void ApplyFakeMove(Player competePlayer)
    {
        // Sends the competitor into PRESS_FAIL for 1 second toward a point 4 meters along
        // fakeDirection from its own position; a null competitor returns at once. A zero
        // fakeDirection stays zero when normalized in Unity, so the target is then the
        // competitor's current position.
        if(competePlayer == null) return;

        bool bTackleFail = true;
        
        if(bTackleFail)
        {
            competePlayer.SetActionInfo( 1.0f, 0f, 0f, true, Player.ACT_FSM.PRESS_FAIL, Vector3.zero, competePlayer.gameObject.transform.localPosition + fakeDirection.normalized * 4 * Ball.oneMeter.v, false );
        }
        else
        {
            competePlayer.SetActionInfo( 1.0f, 0f, 0f, true, Player.ACT_FSM.TACKLEFALL, Vector3.zero, competePlayer.gameObject.transform.localPosition + fakeDirection.normalized * 4 * Ball.oneMeter.v, false );
        }
    }
}
