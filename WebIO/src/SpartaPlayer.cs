/*
 * Drives the SPARTA special player through three features: a shield cycle that appears on a timer
 * and hits nearby players, a press-kick visual state, and a team attack mode built around the
 * player in the CRUGER slot. Update runs each frame, advancing the shield state machine in
 * UpdateShield and then the press-kick visuals in UpdatePressKick. WhatCanIdo, UpdateDefenseAI,
 * OwnBall, UpdateForceMoveSpeed and Defense_Press are public entry points that steer myPlayer and
 * its teammates. Which features act depends on which function tables SetSpecialFunction has
 * stored, and each one returns early while its table is null. Instances on the same side read each
 * other's chase target through GetSpecialPlayer, and effect objects are created on first use and
 * reused after that by toggling them active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpartaPlayer : SpecialBasePlayer
{
    /// <summary>
    /// Stored by SetSpecialFunction; while null, UpdateShield and IsShieldSkill do nothing. Its
    /// damageRange, scale and interval bounds drive the shield cycle.
    /// </summary>
    public GameManager.SpecialPlayerFunctionTable shieldFunctionTable = null;
    /// <summary>
    /// Non-null marks this player as having the press kick (see IsSpartaPressKick); its scale sizes
    /// both press-kick effects.
    /// </summary>
    public GameManager.SpecialPlayerFunctionTable pressKickFunctionTable = null;
    /// <summary>
    /// Gates the attack mode: WhatCanIdo, UpdateDefenseAI, OwnBall, UpdateForceMoveSpeed and the
    /// warp and disappear effects return early while it is null.
    /// </summary>
    public GameManager.SpecialPlayerFunctionTable attackFunctionTable = null;
    public GameObject shieldEffectObj = null;
    public GameObject shieldHitEffectObj = null;
    /// <summary>
    /// Shield phase: 0 waiting, 1 appearing for one second, 2 active and hitting nearby players, 3
    /// breaking for one second before returning to 0.
    /// </summary>
    public int shieldEffectState = 0;
    /// <summary>
    /// Time at which a waiting shield appears; a negative value means no time has been drawn yet,
    /// and UpdateShield then draws one.
    /// </summary>
    public float shieldEffectNextStartTime = -1f;
    public float shieldShowStartTime = -1f;
    public float shieldDestructStartTime = -1f;
    /// <summary>
    /// Position saved at the end of the previous update, used to choose between the idle and move
    /// animations.
    /// </summary>
    public Vector3 shieldPrevPos = Vector3.zero;
    /// <summary>
    /// Animator state last played on the shield, kept so Play is called only when the state
    /// actually changes.
    /// </summary>
    public string shieldCurAnim = string.Empty;
    public GameObject pressKickSteamObj = null;
    public GameObject pressKickHitObj = null;
    /// <summary>
    /// Set by WhatCanIdo while guarding the Cruger; it and chaseDefender are reset at the start of
    /// every WhatCanIdo call.
    /// </summary>
    public bool protectCaptain;
    public bool chaseDefender;
    public bool chaseEnemy;
    /// <summary>
    /// Enemy this player is committed to chasing; teammates read it through CheckChasePlayer so a
    /// second backup does not pick the same enemy.
    /// </summary>
    public Player chaseEnemyPlayer = null;
    public GameObject runEffect;
    public GameObject hitEffect;
    /// <summary>
    /// End time of the running hit effect, or -1 while idle; warpEffectPlayTime and
    /// disappearEffectPlayTime follow the same pattern.
    /// </summary>
    public float hitEffectPlayTime = -1f;
    public GameObject warpEffect;
    public float warpEffectPlayTime = -1f;
    public GameObject disappearEffect;
    public float disappearEffectPlayTime = -1f;

    /// <summary>
    /// Unique id of the looping team-attack sound started in OwnBall; 0 means none is tracked.
    /// </summary>
    private int teamAttackRunSoundId = 0;

    public SpartaPlayer()
        : base()
    {
        playerType = SpecialPlayerType.SPARTA;
    }

    public override void Destructor()
    {
        // When SoundManager.destroyThis is set the stop request is skipped; the id is cleared
        // either way so nothing later tries to stop it again.
        if (!SoundManager.destroyThis)
        {
            if (teamAttackRunSoundId > 0)
            {
                SoundManager.Instance.ReserveStopSoundByUniqId(teamAttackRunSoundId);
            }
        }
        teamAttackRunSoundId = 0;
    }

    /// <summary>
    /// Routes a table to one of the three slots by its functionType. Null tables and other types
    /// are ignored, and a later table of the same type replaces the earlier one.
    /// </summary>
    public void SetSpecialFunction(GameManager.SpecialPlayerFunctionTable functionTable)
    {
        if (functionTable != null)
        {
            if (functionTable.functionType == (int)GameManager.SpecialPlayerFunctionCode.SPARTA_SHIELD)
            {
                shieldFunctionTable = functionTable;
            }
            else if (functionTable.functionType == (int)GameManager.SpecialPlayerFunctionCode.SPARTA_PRESS_KICK)
            {
                pressKickFunctionTable = functionTable;
            }
            else if (functionTable.functionType == (int)GameManager.SpecialPlayerFunctionCode.SPARTA_ATTACK)
            {
                attackFunctionTable = functionTable;
            }
        }
    }

    public override void Update()
    {
        // Nothing runs while the minimap play waits for the kickoff kicker's pass, so neither the
        // shield state nor the press-kick visuals advance during that wait.
        if (GameManager.Instance.m_MiniMapPlay != null)
        {
            if (GameManager.Instance.m_MiniMapPlay.WaitKickOffKickerPass())
            {
                return;
            }
        }
        UpdateShield();
        UpdatePressKick();

        // The team-attack loop started in OwnBall is stopped as soon as the player at index 9 no
        // longer owns the ball; this check runs on every instance that holds a sound id.
        if (teamAttackRunSoundId > 0)
        {
            if (myPlayer.nMyIndex == 9 && myPlayer.ball.owner != myPlayer) //크루거가 볼을 잃으면 정지
            {
                SoundManager.Instance.StopSoundByUniqId(teamAttackRunSoundId);
                teamAttackRunSoundId = 0;
            }
        }
    }

    /// <summary>
    /// Coroutine started when the shield becomes active. It shows localized text 2420 above
    /// myPlayer once per second while the shield plays its move animation, polls each frame while
    /// it idles, and ends once the shield leaves state 2.
    /// </summary>
    IEnumerator EmoticonText()
    {
        while (true)
        {
            if (shieldEffectState != 2)
            {
                yield break;
            }

            if(shieldCurAnim != "Specialemode_Obstruction_KeeperShild_Move_EF")
            {
                yield return 0;
            }

            else
            {
                // The text offset depends on which half myPlayer stands in: x below 0 uses an x
                // offset of 100, otherwise -30.
                if (myPlayer.transform.localPosition.x < 0)
                {
                    //내진영
                    myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2420), false, 100.0f, 50.0f, 0);
                }
                else
                {
                    //상대진영
                    myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2420), false, -30.0f, 50.0f, 0);
                }

                yield return new WaitForSeconds(1.0f);
            }
        }
    }

    /// <summary>
    /// Advances the shield state machine once per frame. The state blocks run first, so a shield
    /// that finished breaking in this call already has its next start time before the waiting check
    /// below.
    /// </summary>
    void UpdateShield()
    {
        if (shieldFunctionTable == null)
        {
            return;
        }

        if (shieldEffectState == 1)
        {
            // 실드 출력
            shieldEffectObj.transform.localPosition = myPlayer.ball.ConvertFieldPosition(myPlayer.transform.localPosition) + new Vector3(0, 0, -1f);
            // Seeds the previous position so state 2's movement check starts from where the shield
            // appeared.
            shieldPrevPos = shieldEffectObj.transform.localPosition;
            // After one second of the appear animation, the shield becomes active, switches to
            // idle from its first frame, and starts the text coroutine.
            if (shieldShowStartTime + 1f < MTime.time)
            {
                shieldEffectState = 2;
                shieldCurAnim = "Specialemode_Obstruction_KeeperShild_Idle_EF";
                shieldEffectObj.GetComponent<Animator>().Play(shieldCurAnim, 0, 0);

                myPlayer.StartCoroutine(EmoticonText());
            }
        }
        else if (shieldEffectState == 2)
        {
            // 실드 유지 중
            Vector3 lastPos = shieldEffectObj.transform.localPosition;
            shieldEffectObj.transform.localPosition = myPlayer.ball.ConvertFieldPosition(myPlayer.transform.localPosition) + new Vector3(0, 0, -1f);
            // Movement threshold is 0.1 m per second scaled by this frame's delta time, squared to
            // compare with sqrMagnitude. For example, at deltaTime 0.02 the shield must move more
            // than 0.002 m to count as moving.
            float moveMinSqr = 0.1f * Ball.oneMeter.v * MTime.deltaTime;
            moveMinSqr *= moveMinSqr;
            // shieldPrevPos holds the position from before the previous update, so the comparison
            // spans two updates. Any larger change plays the move animation; otherwise the idle
            // animation plays.
            if (shieldPrevPos != shieldEffectObj.transform.localPosition && (shieldPrevPos - shieldEffectObj.transform.localPosition).sqrMagnitude > moveMinSqr)
            {
                if (shieldCurAnim != "Specialemode_Obstruction_KeeperShild_Move_EF")
                {
                    shieldCurAnim = "Specialemode_Obstruction_KeeperShild_Move_EF";
                    shieldEffectObj.GetComponent<Animator>().Play(shieldCurAnim, 0, 0);
                }
            }
            else
            {
                if (shieldCurAnim != "Specialemode_Obstruction_KeeperShild_Idle_EF")
                {
                    shieldCurAnim = "Specialemode_Obstruction_KeeperShild_Idle_EF";
                    shieldEffectObj.GetComponent<Animator>().Play(shieldCurAnim, 0, 0);
                }
            }
            shieldPrevPos = lastPos;

            // 프로텍터의 주위에 적이 접근하면 공격
            for (int i = 0; i < 11; i++)
            {
                Player p = myPlayer.player[i];
                if (p.myPositionType == Player.PositionType.GOALKEEPER)
                {
                    continue;
                }
                if (p.bKickOffKicker || p.bFreeKicker || p.bCornerKicker || p.bPenaltyKicker || p.bThrower)
                {
                    continue;
                }
                Vector3 pos = p.transform.localPosition - myPlayer.transform.localPosition;
                pos.y = 0f;
                float shieldDis = shieldFunctionTable.damageRange * Ball.oneMeter.v; //쉴드 범위

                // 실드 공격
                if (pos.sqrMagnitude < shieldDis * shieldDis)
                {
                    if (p.bOwnBall)
                    {
                        // A ball carrier loses the ball backward: its last direction is turned by
                        // a random yaw within ±80 degrees and then negated.
                        Vector3 ballDir = Quaternion.Euler(0, UnityEngine.Random.Range(-80f, 80f), 0) * p.lastDirection;
                        p.LooseBall(3, 5f * Ball.oneMeter.v, 100f, -ballDir, p, 0);
                    }

                    // The hit player is put into PUNCHING with a target point 10 m behind it along
                    // its last direction; this repeats on every update while it stays in range.
                    p.SetActionInfo(1f, 0, 0, true, Player.ACT_FSM.PUNCHING, Vector3.zero, p.transform.localPosition - p.lastDirection.normalized * 10f * Ball.oneMeter.v);
                }
            }
        }
        else if (shieldEffectState == 3)
        {
            // 실드 부서짐
            if (shieldDestructStartTime < MTime.time)
            {
                // One second after DestructShield, the shield is hidden and reset to waiting. It
                // gets a new random start time between obstcleIntervalMin and obstcleIntervalMax
                // from now.
                shieldEffectObj.SetActive(false);
                shieldEffectState = 0;
                shieldEffectNextStartTime = MTime.time + UnityEngine.Random.Range(shieldFunctionTable.obstcleIntervalMin, shieldFunctionTable.obstcleIntervalMax);
            }
        }

        // Only reached with a negative value before the first shield: the first wait is drawn
        // here, and later waits are drawn when a shield finishes breaking.
        if (shieldEffectNextStartTime < 0)
        {
            shieldEffectNextStartTime = MTime.time + UnityEngine.Random.Range(shieldFunctionTable.obstcleIntervalMin, shieldFunctionTable.obstcleIntervalMax);
        }

        if (shieldEffectState == 0)
        {
            // 실드 대기중
            if (shieldEffectNextStartTime < MTime.time)
            {
                // The shield object is created once, parented to ObjectManager's object, and
                // scaled by the table's scale as a percentage (scale 100 gives 1.0); later cycles
                // reuse it.
                if (shieldEffectObj == null)
                {
                    shieldEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_KeeperShild_EF");
                    shieldEffectObj = UnityEngine.Object.Instantiate(shieldEffectObj) as GameObject;
                    shieldEffectObj.name = "shield_goal";
                    shieldEffectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
                    shieldEffectObj.transform.localPosition = Vector3.zero;
                    shieldEffectObj.transform.localScale = Vector3.one * shieldFunctionTable.scale * 0.01f;
                    shieldEffectObj.transform.localRotation = Quaternion.identity;
                }
                shieldEffectObj.SetActive(true);
                // Each cycle restarts the appear animation from its first frame and starts the
                // one-second state 1 timer.
                shieldEffectObj.GetComponent<Animator>().Play("Specialemode_Obstruction_KeeperShild_Appear_EF", 0, 0);
                shieldEffectState = 1;
                shieldShowStartTime = MTime.time;

                SoundManager.Instance.PlaySound(1187, 0f, 1.0f, true, myPlayer.transform.localPosition.x);
            }
        }
    }

    /// <summary>
    /// Reports whether the shield is active. Only in state 2 is shieldDis written, as damageRange
    /// converted to field units; otherwise the ref value is left as it was and false is returned.
    /// </summary>
    public bool IsShieldSkill(ref float shieldDis)
    {
        if (shieldFunctionTable != null)
        {
            if (shieldEffectState == 2)
            {
                shieldDis = shieldFunctionTable.damageRange * Ball.oneMeter.v;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Breaks an active shield. Calls in any other state, or with no shield table, do nothing, so a
    /// shield that is already breaking is not broken again.
    /// </summary>
    public void DestructShield(Vector3 hitPos)
    {
        if (shieldFunctionTable != null)
        {
            if (shieldEffectState == 2)
            {
                // State 3 holds for one second through shieldDestructStartTime before UpdateShield
                // hides the shield.
                shieldEffectState = 3;
                // Which breaking animation plays depends on which side of x = 0 the shield stands.
                if (shieldEffectObj.transform.localPosition.x < 0)
                {
                    shieldEffectObj.GetComponent<Animator>().Play("Specialemode_Obstruction_KeeperShild_Destruction_L_EF", 0, 0);
                }
                else
                {
                    shieldEffectObj.GetComponent<Animator>().Play("Specialemode_Obstruction_KeeperShild_Destruction_R_EF", 0, 0);
                }
                shieldDestructStartTime = MTime.time + 1f;

                if (myPlayer.transform.localPosition.x < 0)
                {
                    //내진영
                    myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2422), false, 100.0f, 50.0f, 0);
                }
                else
                {
                    //상대진영
                    myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2422), false, -30.0f, 50.0f, 0);
                }

                // The hit effect runs at hitPos on myPlayer's coroutine runner, separately from
                // the shield object.
                myPlayer.StartCoroutine(DestructHitEffect(hitPos));

                SoundManager.Instance.PlaySound(1188, 0f, 1.0f, true, myPlayer.transform.localPosition.x);

                // The counter on GameManager is raised only when the broken shield belongs to a
                // player outside my team.
                if (myPlayer.bMyTeam == false)
                {
                    GameManager.Instance.myTeamDestroySpartaShield.v++;
                }
            }
        }
    }

    /// <summary>
    /// Creates the hit object once and moves it to hitPos in field coordinates, with the same -1 z
    /// offset as the shield. It then shows the object and hides it one second later.
    /// </summary>
    IEnumerator DestructHitEffect(Vector3 hitPos)
    {
        if (shieldHitEffectObj == null)
        {
            shieldHitEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Keeper_Hit_EF");
            shieldHitEffectObj = UnityEngine.Object.Instantiate(shieldHitEffectObj) as GameObject;
            shieldHitEffectObj.name = "shield_hit";
            shieldHitEffectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
            shieldHitEffectObj.transform.localPosition = Vector3.zero;
            shieldHitEffectObj.transform.localScale = Vector3.one * 0.3f;
            shieldHitEffectObj.transform.localRotation = Quaternion.identity;
        }
        shieldHitEffectObj.transform.localPosition = myPlayer.ball.ConvertFieldPosition(hitPos) + new Vector3(0, 0, -1f);
        shieldHitEffectObj.SetActive(true);

        yield return new WaitForSeconds(1f);

        shieldHitEffectObj.SetActive(false);
    }

    /// <summary>
    /// Runs each frame while a press-kick table is set; the visuals follow myPlayer.bPressReady.
    /// </summary>
    void UpdatePressKick()
    {
        if (pressKickFunctionTable == null)
        {
            return;
        }

        if (myPlayer.bPressReady)
        {
            // Avatar part 5 is tinted red while ready and white otherwise, so the color is
            // rewritten every frame in both states.
            myPlayer.avatarComponent.ChangePartColor(5, Color.red);
            // Text and sound fire only while the steam is not yet visible, which is the first
            // ready update, because the ShowPressKickSteamEffect(true) call right after makes it
            // active.
            if (pressKickSteamObj == null || pressKickSteamObj.activeSelf == false)
            {
                myPlayer.PlayPlayerText("스파르타", 40, 15, 0.7f);
                SoundManager.Instance.PlaySound(1189, 0f, 1.0f, true, myPlayer.transform.localPosition.x);
            }
            ShowPressKickSteamEffect(true);
        }
        else
        {
            myPlayer.avatarComponent.ChangePartColor(5, Color.white);
            ShowPressKickSteamEffect(false);
        }
    }

    /// <summary>
    /// Shows or hides the steam attached to myPlayer's face object, creating it on the first show;
    /// a hide before it exists does nothing.
    /// </summary>
    public void ShowPressKickSteamEffect(bool bShow)
    {
        if (bShow)
        {
            if (pressKickSteamObj == null)
            {
                pressKickSteamObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_FrankenSteam_EF");
                pressKickSteamObj = UnityEngine.Object.Instantiate(pressKickSteamObj) as GameObject;
                pressKickSteamObj.transform.parent = myPlayer.avatarComponent.GetFaceObject().transform;
                pressKickSteamObj.transform.localPosition = Vector3.zero;
                pressKickSteamObj.transform.localScale = Vector3.one * pressKickFunctionTable.scale * 0.01f;
                pressKickSteamObj.transform.localRotation = Quaternion.identity;
                // Created inactive so the activeSelf check below is the one place that turns it
                // on.
                pressKickSteamObj.SetActive(false);
            }

            if (pressKickSteamObj.activeSelf == false)
            {
                pressKickSteamObj.SetActive(true);
            }
        }
        else
        {
            if (pressKickSteamObj != null)
            {
                if (pressKickSteamObj.activeSelf == true)
                {
                    pressKickSteamObj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// True whenever a press-kick table has been stored; it does not look at bPressReady.
    /// </summary>
    public bool IsSpartaPressKick()
    {
        if (pressKickFunctionTable != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Coroutine that plays the press-kick hit at myPlayer's mini player position for 0.5 s,
    /// creating the object once under the mini player's parent.
    /// </summary>
    public IEnumerator ShowPressKickHitEffect()
    {
        if (pressKickHitObj == null)
        {
            pressKickHitObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Hit_EF");
            pressKickHitObj = UnityEngine.Object.Instantiate(pressKickHitObj) as GameObject;
            pressKickHitObj.transform.parent = myPlayer.miniPlayerObj.transform.parent;
            pressKickHitObj.transform.localPosition = new Vector3(0, 0, -0.0002f);
            pressKickHitObj.transform.localScale = Vector3.one * pressKickFunctionTable.scale * 0.01f;
            pressKickHitObj.transform.localRotation = Quaternion.identity;
        }

        // Placed 0.0002 units further toward -z than the mini player position.
        Vector3 effectPos = myPlayer.GetMiniPlayerObjPos(false);
        effectPos.z -= 0.0002f;
        pressKickHitObj.transform.localPosition = effectPos;
        // Deactivating first makes the activation a fresh enable, even if the object is still
        // visible from an earlier hit.
        pressKickHitObj.SetActive(false);
        pressKickHitObj.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        pressKickHitObj.SetActive(false);
    }

    /// <summary>
    /// Decides this call's attack-mode action for myPlayer. It returns true when it handled
    /// myPlayer and false otherwise, including when no attack table is set.
    /// </summary>
    public bool WhatCanIdo()
    {
        protectCaptain = false;
        chaseDefender = false;
        if (attackFunctionTable == null)
        {
            return false;
        }

        //백업의 수비수, 측면수비수가 볼을 갖고 있지 않으면 처리하지 않음
        if (myPlayer.nMyIndex == (int)GameManager.SpartaPosition.LEFT_DEFENDER ||
            myPlayer.nMyIndex == (int)GameManager.SpartaPosition.CENTER_DEFENDER ||
            myPlayer.nMyIndex == (int)GameManager.SpartaPosition.RIGHT_DEFENDER ||
            myPlayer.nMyIndex == (int)GameManager.SpartaPosition.DORVAVAN)
        {
            // Players in the four defender slots act here only while holding the ball, when they
            // pass to the Cruger below. Otherwise they return false with the run effect hidden.
            if (myPlayer.bOwnBall == false)
            {
                HideRunEffect();
                return false;
            }
        }

        // 스파르타 - 크루거
        Player[] team = null;
        Player[] enemy = null;
        // team is myPlayer's own side: myPlayer.player when bMyTeam is set, else myPlayer.enemy.
        // enemy is the other array.
        if (myPlayer.bMyTeam)
        {
            team = myPlayer.player;
            enemy = myPlayer.enemy;
        }
        else
        {
            team = myPlayer.enemy;
            enemy = myPlayer.player;
        }

        // 크루거
        if (myPlayer.nMyIndex == (int)GameManager.SpartaPosition.CRUGER)
        {
            // With the ball, the Cruger shoots once inside the enemy penalty area and otherwise
            // dribbles with defender avoidance turned off.
            if (myPlayer.bOwnBall)
            {
                if (myPlayer.InEnemyPenaltyArea())
                {
                    myPlayer.Attack_Shoot(Vector3.zero, false, false, 0, false);
                }
                else
                {
                    myPlayer.dribbleIgnoreDefender = true;
                    myPlayer.dribbleFinalDestPoint1 = 2;
                    myPlayer.dribbleFinalDestPoint2 = 1;
                    myPlayer.Attack_Dribble();
                }
            }
            else
            {
                // Without the ball, and unless waiting to receive a pass or for a diving header,
                // the Cruger teleports to its attack formation point when more than 1 m away.
                // Disappear and warp effects surround the jump, and it then moves there.
                if (myPlayer.actFSM != Player.ACT_FSM.RECEIVER && myPlayer.actFSM != Player.ACT_FSM.DIVING_HEADING_WAIT)
                {
                    Vector3 attackPos = new Vector3(myPlayer.GetFormationMoveAttackX(), 0, myPlayer.GetFormationMoveAttackZ());

                    if (Vector3.Distance(myPlayer.transform.localPosition, attackPos) > Ball.oneMeter.v)
                    {
                        myPlayer.StartCoroutine(ShowDisappearEffect());
                        myPlayer.transform.localPosition = attackPos;
                        myPlayer.UpdateMiniPlayerInfo();
                        myPlayer.StartCoroutine(ShowWarpEffect());
                    }

                    myPlayer.Set_DestXZ(attackPos);
                    myPlayer.SetAct(Player.ACT_FSM.MOVE);
                }
            }
        }
        // 스파르타 - 백업 (크루거가 공격중일때)
        else if (myPlayer.bOwnBall)
        {
            // A backup holding the ball drops any chase and passes straight to the team's Cruger,
            // along the vector from myPlayer to it.
            chaseEnemy = false;
            chaseEnemyPlayer = null;
            myPlayer.Attack_Pass(team[(int)GameManager.SpartaPosition.CRUGER],
                                 true,
                                 false,
                                 false,
                                 true,
                                 team[(int)GameManager.SpartaPosition.CRUGER].transform.localPosition - myPlayer.transform.localPosition,
                                 false,
                                 false,
                                 Vector3.zero);
        }
        else if (team[(int)GameManager.SpartaPosition.CRUGER].bOwnBall)
        {
            // Backups guard the Cruger while it carries the ball. An enemy is a candidate only if
            // it is within 12 m of the Cruger along x.
            float detectDistX = 12f * Ball.oneMeter.v;
            Player detectPlayer = null;
            // A chase target from an earlier call is kept without rechecking range, so the backup
            // stays on it until it presses it or the chase is cleared.
            if (chaseEnemyPlayer != null)
            {
                detectPlayer = chaseEnemyPlayer;
            }
            else
            {
                // 스파르타 - 크루거 주위에 적이 있으면 잡으러 이동(공격)
                // 내가 가장 근접한 플레이어인 적
                for (int i = 0; i < 11; i++)
                {
                    Player p = enemy[i];

                    if (p.myPositionType == Player.PositionType.GOALKEEPER)
                    {
                        continue;
                    }

                    if (Mathf.Abs(p.transform.localPosition.x - team[(int)GameManager.SpartaPosition.CRUGER].transform.localPosition.x) > detectDistX)
                    {
                        continue;
                    }

                    // Enemies already in an action (actionTime 0 or more) are skipped, as are
                    // enemies another backup is chasing.
                    if (p.actionTime >= 0f)
                    {
                        continue;
                    }

                    if (CheckChasePlayer(p))
                    {
                        continue;
                    }

                    // An enemy is taken only when myPlayer is its closest eligible teammate. The
                    // first such enemy in index order wins and is announced with text and sound.
                    if (GetNearPlayer(p) == myPlayer)
                    {
                        detectPlayer = p;
                        myPlayer.PlayPlayerText("스파르타", 40, 15, 0.7f);
                        SoundManager.Instance.PlaySound(1189, 0f, 1.0f, true, myPlayer.transform.localPosition.x);
                        break;
                    }
                }
            }

            if (detectPlayer != null)
            {
                float distReceiverToNearEnemy = Vector3.Distance(detectPlayer.transform.localPosition, myPlayer.transform.localPosition);
                // Within two player radii, the backup presses at once and drops the chase. Farther
                // away, it keeps the target and moves to the enemy's current position.
                if (distReceiverToNearEnemy <= myPlayer.ball.playerRadius * 2.0f)
                {
                    chaseEnemy = false;
                    chaseEnemyPlayer = null;
                    Defense_Press(detectPlayer);
                }
                else
                {
                    chaseEnemy = true;
                    chaseEnemyPlayer = detectPlayer;
                    myPlayer.Set_DestXZ(detectPlayer.transform.localPosition);
                    myPlayer.SetAct(Player.ACT_FSM.MOVE);
                }
                chaseDefender = true;
            }
            else
            {
                // With no target, the backup returns to its slot around the Cruger from
                // GetMyDefensePos.
                chaseDefender = false;
                chaseEnemy = false;
                chaseEnemyPlayer = null;

                Vector3 myPos = GetMyDefensePos(myPlayer, team[(int)GameManager.SpartaPosition.CRUGER]);

                myPlayer.Set_DestXZ(myPos);
                myPlayer.SetAct(Player.ACT_FSM.MOVE);
            }

            protectCaptain = true;

            // 스파르타 - 달리는 이펙트
            if (myPlayer.actionTime < 0f && myPlayer.transform.localPosition != myPlayer.prevPosition)
            {
                ShowRunEffect();
            }
            else
            {
                HideRunEffect();
            }
        }
        else
        {
            // No relevant player holds the ball, so the chase state is cleared and control returns
            // false.
            chaseEnemy = false;
            chaseEnemyPlayer = null;

            HideRunEffect();
            return false;
        }

        // 크루거는 스테미나 사용이 없음
        if (team[(int)GameManager.SpartaPosition.CRUGER].bOwnBall)
        {
            // Whenever the team's Cruger holds the ball, the player handled here is refilled to
            // full stamina, on every call.
            myPlayer.SetFullStamina();
        }

        // Only guarding backups keep the run effect; the Cruger path hides it here.
        if (!protectCaptain)
        {
            HideRunEffect();
        }

        return true;
    }

    /// <summary>
    /// True when a teammate other than myPlayer, outside the four defender slots, has a
    /// SpartaPlayer whose chaseEnemyPlayer is enemyPlayer.
    /// </summary>
    private bool CheckChasePlayer(Player enemyPlayer)
    {
        Player[] team = null;
        if (myPlayer.bMyTeam)
        {
            team = myPlayer.player;
        }
        else
        {
            team = myPlayer.enemy;
        }

        for (int i = 0; i < 11; i++)
        {
            Player p = team[i];
            if (myPlayer == p)
            {
                continue;
            }
            if (p.nMyIndex == (int)GameManager.SpartaPosition.LEFT_DEFENDER ||
                p.nMyIndex == (int)GameManager.SpartaPosition.CENTER_DEFENDER ||
                p.nMyIndex == (int)GameManager.SpartaPosition.RIGHT_DEFENDER ||
                p.nMyIndex == (int)GameManager.SpartaPosition.DORVAVAN)
            {
                continue;
            }

            SpartaPlayer sp = p.GetSpecialPlayer<SpartaPlayer>();
            if (sp != null)
            {
                if (sp.chaseEnemyPlayer == enemyPlayer)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the teammate outside the four defender slots that is closest to enemyPlayer, with
    /// myPlayer and the Cruger included. Ties go to the lower index, and it returns null only if
    /// every slot is a defender slot.
    /// </summary>
    private Player GetNearPlayer(Player enemyPlayer)
    {
        Player[] team = null;
        if (myPlayer.bMyTeam)
        {
            team = myPlayer.player;
        }
        else
        {
            team = myPlayer.enemy;
        }

        float minDist = float.MaxValue;
        Player detectPlayer = null;
        for (int i = 0; i < 11; i++)
        {
            Player p = team[i];
            if (p.nMyIndex == (int)GameManager.SpartaPosition.LEFT_DEFENDER ||
                p.nMyIndex == (int)GameManager.SpartaPosition.CENTER_DEFENDER ||
                p.nMyIndex == (int)GameManager.SpartaPosition.RIGHT_DEFENDER ||
                p.nMyIndex == (int)GameManager.SpartaPosition.DORVAVAN)
            {
                continue;
            }

            // Squared distance is enough for finding the minimum, so no square root is taken.
            float distReceiverToNearEnemy = (enemyPlayer.transform.localPosition - p.transform.localPosition).sqrMagnitude;
            if (distReceiverToNearEnemy < minDist)
            {
                minDist = distReceiverToNearEnemy;
                detectPlayer = p;
            }
        }
        return detectPlayer;
    }

    /// <summary>
    /// Defense-phase hook that clears all chase and guard state and hides the run effect. It then
    /// handles only the Cruger and returns true just for it.
    /// </summary>
    public bool UpdateDefenseAI()
    {
        protectCaptain = false;
        chaseDefender = false;
        chaseEnemy = false;
        chaseEnemyPlayer = null;

        HideRunEffect();

        if (attackFunctionTable == null)
        {
            return false;
        }

        // 스파르타 - 크루거
        if (myPlayer.nMyIndex == (int)GameManager.SpartaPosition.CRUGER)
        {
            // The Cruger warps to its defense formation point when more than 1 m away, then hands
            // that point to SetDefenseMovePos.
            Vector3 defensePos = new Vector3(myPlayer.GetFormationMoveDefenseX(), 0, myPlayer.GetFormationMoveDefenseZ());

            if (Vector3.Distance(myPlayer.transform.localPosition, defensePos) > Ball.oneMeter.v)
            {
                myPlayer.StartCoroutine(ShowDisappearEffect());
                myPlayer.transform.localPosition = defensePos;
                myPlayer.UpdateMiniPlayerInfo();
                myPlayer.StartCoroutine(ShowWarpEffect());
            }

            myPlayer.SetDefenseMovePos(defensePos);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Computes a backup's slot relative to the captain: 6 m ahead in x, plus a z offset in 6 m
    /// cells chosen by nMyIndex. Indices not listed get a z offset of 0.
    /// </summary>
    Vector3 GetMyDefensePos(Player player, Player captainPlayer)
    {
        float distX = 0f;
        float distZ = 0f;

        float cellZ = 6f * Ball.oneMeter.v;
        distX = 6f * Ball.oneMeter.v;

        // For index 7, distZ = 1.5 × 6 m = 9 m, giving (captain.x + 6 m, captain.z + 9 m). With
        // bAttackDirectionIsLeft both signs flip, giving (captain.x − 6 m, captain.z − 9 m).
        if (player.nMyIndex == 10)
        {
            distZ = cellZ * 0.5f;
        }
        else if (player.nMyIndex == 7)
        {
            distZ = cellZ * 1.5f;
        }
        else if (player.nMyIndex == 6)
        {
            distZ = cellZ * 2.5f;
        }
        else if (player.nMyIndex == 8)
        {
            distZ = -cellZ * 0.5f;
        }
        else if (player.nMyIndex == 5)
        {
            distZ = -cellZ * 1.5f;
        }
        else if (player.nMyIndex == 4)
        {
            distZ = -cellZ * 2.5f;
        }

        // Flipping both axes turns the layout 180° for a team attacking toward -x, so each slot
        // keeps its place relative to the attack direction.
        if (player.bAttackDirectionIsLeft)
        {
            distX *= -1f;
            distZ *= -1f;
        }
        return captainPlayer.transform.localPosition + new Vector3(distX, 0, distZ);
    }

    // 스파르타 공격
    public void OwnBall()
    {
        if (myPlayer.nMyIndex != (int)GameManager.SpartaPosition.CRUGER)
        {
            return;
        }

        if (myPlayer.bKickOffKicker)
        {
            return;
        }

        if (attackFunctionTable == null)
        {
            return;
        }

        Player[] team = null;
        if (myPlayer.bMyTeam)
        {
            team = myPlayer.player;
        }
        else
        {
            team = myPlayer.enemy;
        }

        for (int i = 0; i < 11; i++)
        {
            Player p = team[i];
            if (p.nMyIndex == (int)GameManager.SpartaPosition.LEFT_DEFENDER ||
                p.nMyIndex == (int)GameManager.SpartaPosition.CENTER_DEFENDER ||
                p.nMyIndex == (int)GameManager.SpartaPosition.RIGHT_DEFENDER ||
                p.nMyIndex == (int)GameManager.SpartaPosition.DORVAVAN)
            {
                continue;
            }

            if (p == myPlayer)
            {
                continue;
            }

            // Each backup is placed at its slot instantly and also given the slot as its move
            // target.
            Vector3 spartaDefensePos = GetMyDefensePos(team[i], myPlayer);

            team[i].transform.localPosition = spartaDefensePos;
            team[i].Set_DestXZ(spartaDefensePos);
            team[i].SetAct(Player.ACT_FSM.MOVE);

            // Abilities are recomputed for each moved teammate, and for the Cruger further below.
            team[i].playerInfo.UpdateBaseAbilities();
            team[i].UpdateMiniPlayerInfo();

            SpartaPlayer sp = team[i].GetSpecialPlayer<SpartaPlayer>();
            if (sp != null)
            {
                // The warp effect runs on the teammate's own SpartaPlayer, so it appears at that
                // teammate's new mini player position.
                team[i].StartCoroutine(sp.ShowWarpEffect());
                sp.chaseEnemy = false;
                sp.chaseEnemyPlayer = null;
            }
        }

        SoundManager.Instance.PlaySound(1191, 0f, 1.0f, true, myPlayer.transform.localPosition.x);

        myPlayer.playerInfo.UpdateBaseAbilities();
        myPlayer.PlayPlayerText("전진!\n앞으로~", 40, 15, 0.7f);

        // A previous loop is stopped before a new one starts. The new unique id is read from
        // lastPlayEffectSoundUniqId right after PlaySound so that it refers to this sound.
        if (teamAttackRunSoundId > 0)
        {
            SoundManager.Instance.StopSoundByUniqId(teamAttackRunSoundId);
        }
        SoundManager.Instance.PlaySound(1192, 0f, 1.0f);
        teamAttackRunSoundId = SoundManager.Instance.lastPlayEffectSoundUniqId;
    }

    // 스파르타 - 크루거 속도
    public void UpdateForceMoveSpeed()
    {
        if (attackFunctionTable == null)
        {
            return;
        }

        if (myPlayer.nMyIndex == (int)GameManager.SpartaPosition.LEFT_DEFENDER ||
            myPlayer.nMyIndex == (int)GameManager.SpartaPosition.CENTER_DEFENDER ||
            myPlayer.nMyIndex == (int)GameManager.SpartaPosition.RIGHT_DEFENDER ||
            myPlayer.nMyIndex == (int)GameManager.SpartaPosition.DORVAVAN)
        {
            return;
        }

        if (attackFunctionTable != null)
        {
            Player[] team = null;
            if (myPlayer.bMyTeam)
            {
                team = myPlayer.player;
            }
            else
            {
                team = myPlayer.enemy;
            }

            if (team[(int)GameManager.SpartaPosition.CRUGER].bOwnBall)
            {
                // 스파르타 - 크루거 공격일때는 속도 증가
                myPlayer.playerInfo.best_move_speed = attackFunctionTable.moveSpeed * Ball.oneMeter.v;
                myPlayer.playerInfo.move_speed = attackFunctionTable.moveSpeed * Ball.oneMeter.v;
                myPlayer.playerInfo.dribble_speed = attackFunctionTable.moveSpeed * Ball.oneMeter.v;
            }
        }
    }

    /// <summary>
    /// Resolves a press by myPlayer on attacker. On success the attacker is knocked away; on
    /// failure myPlayer rolls aside, and the kind of roll depends on whether the attacker has a
    /// Sparta attack table or a MaskSparta table.
    /// </summary>
    public void Defense_Press(Player attacker)
    {
        if (myPlayer.SuccessPress(attacker))
        {
            Vector3 dir = Quaternion.Euler(0, -90f, 0) * myPlayer.lastDirection;
            if (Vector3.Dot(dir.normalized, (attacker.transform.localPosition - myPlayer.transform.localPosition).normalized) > 0f)
            {
                dir = Quaternion.Euler(0, -100, 0) * myPlayer.lastDirection;
            }
            else
            {
                dir = Quaternion.Euler(0, 100, 0) * myPlayer.lastDirection;
            }
            // The attacker is sent along the line from myPlayer to it, toward a point 10 m from
            // myPlayer. myPlayer turns to face that line and plays a short KICK_PLAYER action.
            Vector3 pressDir = (attacker.transform.localPosition - myPlayer.transform.localPosition).normalized;
            attacker.SetSpecailState((uint)GameManager.SpecialState.BEATEN, 0.7f);
            attacker.SetActionInfo(1.5f, 0, 0, true, Player.ACT_FSM.TRIPLE_ROLL, Vector3.zero, myPlayer.transform.localPosition + (pressDir * 10f * Ball.oneMeter.v));
            attacker.StartCoroutine(EventManager.Instance.Emoticon(attacker, attacker.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 1.5f));
            myPlayer.StartCoroutine(ShowHitEffect());
            myPlayer.lastDirection = pressDir;
            myPlayer.SetActionInfo(0.4f, 0, 0, true, Player.ACT_FSM.KICK_PLAYER, Vector3.zero, myPlayer.transform.localPosition);
            
            SoundManager.Instance.PlaySound(1190, 0f, 1.0f, true, myPlayer.transform.localPosition.x);
        }
        else
        {
            // dir is the attacker's last direction turned -90°. If myPlayer stands on that side
            // (positive dot product), the roll uses -100°, otherwise +100°, so myPlayer rolls
            // toward its own side of the attacker's path and slightly backward.
            Vector3 dir = Quaternion.Euler(0, -90f, 0) * attacker.lastDirection;
            if (Vector3.Dot(dir.normalized, (myPlayer.transform.localPosition - attacker.transform.localPosition).normalized) > 0f)
            {
                dir = Quaternion.Euler(0, -100, 0) * attacker.lastDirection;
            }
            else
            {
                dir = Quaternion.Euler(0, 100, 0) * attacker.lastDirection;
            }

            SpartaPlayer sp = attacker.GetSpecialPlayer<SpartaPlayer>();
            MaskSparta mc = attacker.GetSpecialMask<MaskSparta>();
            // Against a Sparta attacker with an attack table, or a MaskSparta with a table,
            // myPlayer gets FAKE_DEFENDER_BLOCK and a TRIPLE_ROLL toward a point 10 m away, and
            // the attacker shows its hit effect. Any other attacker causes a ROLL toward a point 5
            // m away.
            if (sp != null && sp.attackFunctionTable != null)
            {
                myPlayer.SetSpecailState((uint)GameManager.SpecialState.FAKE_DEFENDER_BLOCK, 1.5f);
                myPlayer.SetActionInfo(1.5f, 0, 0, true, Player.ACT_FSM.TRIPLE_ROLL, Vector3.zero, myPlayer.transform.localPosition + (dir.normalized * 10f * Ball.oneMeter.v), true);
                myPlayer.StartCoroutine(EventManager.Instance.Emoticon(myPlayer, myPlayer.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 1.5f));
                attacker.StartCoroutine(sp.ShowHitEffect());
            }
            else if (mc != null && mc.specialPlayerFunctionTable != null)
            {
                myPlayer.SetSpecailState((uint)GameManager.SpecialState.FAKE_DEFENDER_BLOCK, 1.5f);
                myPlayer.SetActionInfo(1.5f, 0, 0, true, Player.ACT_FSM.TRIPLE_ROLL, Vector3.zero, myPlayer.transform.localPosition + (dir.normalized * 10f * Ball.oneMeter.v), true);
                myPlayer.StartCoroutine(EventManager.Instance.Emoticon(myPlayer, myPlayer.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 1.5f));
                attacker.StartCoroutine(mc.ShowHitEffect(attacker));
            }
            else
            {
                myPlayer.SetActionInfo(0.8f, 0, 0, true, Player.ACT_FSM.ROLL, Vector3.zero, myPlayer.transform.localPosition + (dir.normalized * 5f * Ball.oneMeter.v), true);
            }
        }
    }

    /// <summary>
    /// Creates the looping run effect under the mini player, inactive and scaled by the attack
    /// table's scale.
    /// </summary>
    private void InitRunEffect()
    {
        runEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Tackle_Looping_EF");
        runEffect = UnityEngine.Object.Instantiate(runEffect) as GameObject;
        runEffect.transform.parent = myPlayer.miniPlayerObj.transform;
        runEffect.transform.localPosition = new Vector3(0, 0, -0.0001f);
        runEffect.transform.localScale = Vector3.one * attackFunctionTable.scale * 0.01f;
        runEffect.transform.localRotation = Quaternion.identity;
        runEffect.SetActive(false);
    }
    private void ShowRunEffect()
    {
        if (runEffect == null)
        {
            InitRunEffect();
        }

        // Facing is set only when the effect turns on: it is rotated 180° around y for a team
        // attacking left.
        if (runEffect.activeSelf == false)
        {
            if (myPlayer.bAttackDirectionIsLeft)
            {
                runEffect.transform.localRotation = Quaternion.Euler(0, 180f, 0);
            }
            else
            {
                runEffect.transform.localRotation = Quaternion.identity;
            }
            runEffect.SetActive(true);
        }
    }
    private void HideRunEffect()
    {
        if (runEffect == null)
        {
            return;
        }

        if (runEffect.activeSelf == true)
        {
            runEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the hit effect at the mini player position for 0.34 s. hitEffectPlayTime doubles as a
    /// busy flag: a call made while one is running only retriggers the object and pushes the end
    /// time, and the first coroutine keeps waiting for the new end. For example, a call at t = 10
    /// ends at 10.34; another at 10.2 moves the end to 10.54, and the first coroutine hides the
    /// effect then.
    /// </summary>
    public IEnumerator ShowHitEffect()
    {
        if (hitEffect == null)
        {
            hitEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Hit_EF");
            hitEffect = UnityEngine.Object.Instantiate(hitEffect) as GameObject;
            hitEffect.transform.parent = myPlayer.miniPlayerObj.transform.parent;
            hitEffect.transform.localPosition = new Vector3(0, 0, -0.0002f);
            hitEffect.transform.localScale = Vector3.one * attackFunctionTable.scale * 0.01f;
            hitEffect.transform.localRotation = Quaternion.identity;
        }

        Vector3 effectPos = myPlayer.GetMiniPlayerObjPos(false);
        effectPos.z -= 0.0002f;
        hitEffect.transform.localPosition = effectPos;
        float playTime = 0.34f;
        if (hitEffectPlayTime >= 0)
        {
            hitEffect.SetActive(false);
            hitEffectPlayTime = Time.time + playTime;
            hitEffect.SetActive(true);
            yield break;
        }
        hitEffectPlayTime = Time.time + playTime;
        hitEffect.SetActive(true);
        // Times here use Time.time, while the shield cycle uses MTime.time.
        while (hitEffectPlayTime > Time.time)
        {
            yield return null;
        }
        hitEffectPlayTime = -1f;
        hitEffect.SetActive(false);
    }

    /// <summary>
    /// Same pattern as ShowHitEffect, with a 0.5 s portal effect that is started after a teleport
    /// and placed at the mini player's new position.
    /// </summary>
    private IEnumerator ShowWarpEffect()
    {
        if (attackFunctionTable == null)
        {
            yield break;
        }

        if (warpEffect == null)
        {
            warpEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Portal_EF");
            warpEffect = UnityEngine.Object.Instantiate(warpEffect) as GameObject;
            warpEffect.transform.parent = myPlayer.miniPlayerObj.transform.parent;
            warpEffect.transform.localPosition = new Vector3(0, 0, -0.0002f);
            warpEffect.transform.localScale = Vector3.one * attackFunctionTable.scale * 0.01f;
            warpEffect.transform.localRotation = Quaternion.identity;
        }

        Vector3 effectPos = myPlayer.GetMiniPlayerObjPos(false);
        effectPos.z -= 0.0002f;
        warpEffect.transform.localPosition = effectPos;
        float playTime = 0.5f;
        if (warpEffectPlayTime >= 0)
        {
            warpEffect.SetActive(false);
            warpEffectPlayTime = Time.time + playTime;
            warpEffect.SetActive(true);
            yield break;
        }
        warpEffectPlayTime = Time.time + playTime;
        warpEffect.SetActive(true);
        while (warpEffectPlayTime > Time.time)
        {
            yield return null;
        }
        warpEffectPlayTime = -1f;
        warpEffect.SetActive(false);
    }

    /// <summary>
    /// Same pattern with the portal-open effect. StartCoroutine runs it up to its first yield at
    /// once, so the position is read before the caller moves myPlayer and calls
    /// UpdateMiniPlayerInfo.
    /// </summary>
    private IEnumerator ShowDisappearEffect()
    {
        if (attackFunctionTable == null)
        {
            yield break;
        }

        if (disappearEffect == null)
        {
            disappearEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Portalopen_EF");
            disappearEffect = UnityEngine.Object.Instantiate(disappearEffect) as GameObject;
            disappearEffect.transform.parent = myPlayer.miniPlayerObj.transform.parent;
            disappearEffect.transform.localPosition = new Vector3(0, 0, -0.0002f);
            disappearEffect.transform.localScale = Vector3.one * attackFunctionTable.scale * 0.01f;
            disappearEffect.transform.localRotation = Quaternion.identity;
        }

        Vector3 effectPos = myPlayer.GetMiniPlayerObjPos(false);
        effectPos.z -= 0.0002f;
        disappearEffect.transform.localPosition = effectPos;
        float playTime = 0.5f;
        if (disappearEffectPlayTime >= 0)
        {
            disappearEffect.SetActive(false);
            disappearEffectPlayTime = Time.time + playTime;
            disappearEffect.SetActive(true);
            yield break;
        }
        disappearEffectPlayTime = Time.time + playTime;
        disappearEffect.SetActive(true);
        while (disappearEffectPlayTime > Time.time)
        {
            yield return null;
        }
        disappearEffectPlayTime = -1f;
        disappearEffect.SetActive(false);
    }
}
