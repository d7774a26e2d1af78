/*
 * Resolves defensive duels for a player: tackles, presses and a forced knock-down, plus the
 * weighted random picks behind second dribble targets and pass direction. Defense_Tackle_Animation
 * starts the tackle move. Defense_Tackle resolves the tackle in order: a foul roll and referee
 * call first, then a tackle-versus-breakthrough roll. Defense_Press follows the same two stages
 * and adds a possible draw through DrawPress. Each outcome updates the per-player record counters,
 * moves or clears ball ownership, and sets the action state of the presser and the ball owner
 * through SetActionInfo.
 */
using System.Linq;
using System;
using UnityEngine;

public partial class Player : MonoBehaviour
{
    /// <summary>
    /// Returns the second-slice chance used when the first dribble target is 3, chosen by this
    /// player's attack type from the tactics table. The default of 30 is kept when the attack type
    /// matches none of the three listed values. Tuning values are truncated to int by the cast.
    /// </summary>
    int GetPercentSecondTarget4Dribble2()
    {
        int percent = 30;
        FormulaValue fm = GameManager.Instance.fm;

        // Indexed by nMyIndex, so this player's slot must exist in myTacticsPlayerInfo.
        TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;
        if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
        {
            percent = (int)fm._105977.v;
        }
        else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
        {
            percent = (int)fm._105987.v;
        }
        else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
        {
            percent = (int)fm._105997.v;
        }

        return percent;
    }

    /// <summary>
    /// Returns the chance, out of 100, that a dribble whose first target is 4 picks target 2 as its
    /// second target instead of 1. It keeps 75 unless the attack type is DEFAULT, CENTER or SIDE,
    /// each of which reads its own tuning value.
    /// </summary>
    int GetPercentSecondTarget5Dribble()
    {
        int percent = 75;
        FormulaValue fm = GameManager.Instance.fm;

        TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;
        if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
        {
            percent = (int)fm._105978.v;
        }
        else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
        {
            percent = (int)fm._105988.v;
        }
        else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
        {
            percent = (int)fm._105998.v;
        }

        return percent;
    }

    /// <summary>
    /// Picks the second dribble target by a weighted roll that depends on which first target was
    /// chosen. FindFirstDribbleDest runs first, and dribbleFinalDestPoint1 is read only after it
    /// returns.
    /// </summary>
    void FindSecondDribbleDest()
    {
        FindFirstDribbleDest();

        // A negative value means no second target is set yet. An existing choice is left
        // unchanged, and so is the case where the first target is outside 0..4.
        if (dribbleFinalDestPoint2 < 0)
        {
            if (dribbleFinalDestPoint1 == 0)
            {
                // For first target 0, the roll over 0..99 chooses between only targets 0 and 1.
                if (UnityEngine.Random.Range(0, 100) < GetPercentSecondTarget1Dribble())
                {
                    dribbleFinalDestPoint2 = 0;
                }
                else
                {
                    dribbleFinalDestPoint2 = 1;
                }
            }
            else if (dribbleFinalDestPoint1 == 1)
            {
                int percent1 = GetPercentSecondTarget2Dribble1();
                int percent2 = GetPercentSecondTarget2Dribble2();

                // Three-way split over integers 0..99. For example, with percent1 = 30 and
                // percent2 = 40, rolls 0-29 give target 0, rolls 30-69 give target 2 and rolls
                // 70-99 give target 1. If the two percents sum to 100 or more, target 1 is never
                // chosen.
                int randomValue = UnityEngine.Random.Range(0, 100);
                if (randomValue < percent1)
                {
                    dribbleFinalDestPoint2 = 0;
                }
                else if (randomValue < percent1 + percent2)
                {
                    dribbleFinalDestPoint2 = 2;
                }
                else
                {
                    dribbleFinalDestPoint2 = 1;
                }
            }
            else if (dribbleFinalDestPoint1 == 2)
            {
                int percent1 = GetPercentSecondTarget3Dribble1();
                int percent2 = GetPercentSecondTarget3Dribble2();

                // Same three-way split as for first target 1, using the target-3 pair of chances.
                int randomValue = UnityEngine.Random.Range(0, 100);
                if (randomValue < percent1)
                {
                    dribbleFinalDestPoint2 = 0;
                }
                else if (randomValue < percent1 + percent2)
                {
                    dribbleFinalDestPoint2 = 2;
                }
                else
                {
                    dribbleFinalDestPoint2 = 1;
                }
            }
            else if (dribbleFinalDestPoint1 == 3)
            {
                int percent1 = GetPercentSecondTarget4Dribble1();
                int percent2 = GetPercentSecondTarget4Dribble2();

                // Same three-way split again, using the target-4 pair, whose second chance comes
                // from GetPercentSecondTarget4Dribble2.
                int randomValue = UnityEngine.Random.Range(0, 100);
                if (randomValue < percent1)
                {
                    dribbleFinalDestPoint2 = 0;
                }
                else if (randomValue < percent1 + percent2)
                {
                    dribbleFinalDestPoint2 = 2;
                }
                else
                {
                    dribbleFinalDestPoint2 = 1;
                }
            }
            else if (dribbleFinalDestPoint1 == 4)
            {
                // For first target 4, only targets 2 and 1 are possible; target 0 is not reachable
                // from here.
                if (UnityEngine.Random.Range(0, 100) < GetPercentSecondTarget5Dribble())
                {
                    dribbleFinalDestPoint2 = 2;
                }
                else
                {
                    dribbleFinalDestPoint2 = 1;
                }
            }
        }
    }

    /// <summary>
    /// Picks 0, 1 or 2 with probability proportional to each rate. For example, rates 2, 1 and 1
    /// give a draw in [0, 4]: below 2 returns 0, below 3 returns 1, and below 4 returns 2. The -1
    /// result is returned when the draw lands exactly on totalRate or when all rates are zero,
    /// because then no strict comparison holds.
    /// </summary>
    public virtual int GetPassDirection(float forwardPassRate, float crossPassRate, float backPassRate)
    {
        float totalRate = forwardPassRate + crossPassRate + backPassRate;
        float randomValue = UnityEngine.Random.Range(0f, totalRate);

        if (randomValue < forwardPassRate)
        {
            return 0; // Forward pass
        }
        else if (randomValue < forwardPassRate + crossPassRate)
        {
            return 1; // Cross pass
        }
        else if (randomValue < totalRate)
        {
            return 2; // Back pass
        }

        return -1; // No valid direction
    }

    /// <summary>
    /// Starts the tackle move toward a target point and plays its effects. A default zero direction
    /// means the tackle aims at the current ball owner, so ball.owner must be set in that case.
    /// </summary>
    public void Defense_Tackle_Animation(Vector3 tackleDir = new Vector3())
    {
        // While an action is still running (actFSMTime in the future) nothing is started, so a new
        // tackle cannot cut into an ongoing one.
        if (actFSMTime > MTime.time)
            return;

        // The potential is rolled against the ball owner, and a cut-in is shown only when a
        // potential type actually fired.
        PotentialManager.POTENTIAL_TYPE ptype = PotentialManager.Instance.UsePotential(this, ball.owner, PotentialManager.POTENTIAL_TYPE.TACKLE, false, true);
        if (ptype != PotentialManager.POTENTIAL_TYPE.NONE)
        {
            PotentialManager.Instance.ShowCutin(this, ball.owner, ptype);
        }

        // Cleared here and set again by Defense_Tackle, which marks that the tackle has reached
        // its resolving stage.
        bTryInterruptTackle = false;

        Vector3 posTarget = Vector3.zero;

        FormulaValue fm = GameManager.Instance.fm;
        // Reach grows with move speed, is capped by a tuning maximum and is then scaled to world
        // units. For example, a base of 2, a speed factor of 0.1 and move_speed 10 give 3, which
        // stays 3 under a cap of 4 and becomes 3 metres.
        float tackleDistance = fm._100901.v + playerInfo.move_speed * fm._100902.v;
        tackleDistance = Mathf.Min(fm._100903.v, tackleDistance) * Ball.oneMeter.v;

        // An explicit direction wins. Otherwise the player lunges along the line toward the ball
        // owner, always covering the full tackleDistance whatever the gap.
        if (tackleDir != Vector3.zero)
        {
            posTarget = gameObject.transform.localPosition + tackleDir.normalized * tackleDistance;
        }
        else
        {
            posTarget = gameObject.transform.localPosition + (ball.owner.gameObject.transform.localPosition - gameObject.transform.localPosition).normalized * tackleDistance;
        }

        // Run time is distance over best move speed, then shifted and scaled by the tackle-speed
        // potential values. The second and third SetActionInfo time arguments add up to 1.
        float fRunTime = tackleDistance / playerInfo.best_move_speed;
        float fNowTime = (fRunTime + playerInfo.potential_Value_TACKLE_SPEED_UP) * playerInfo.potential_Percent_TACKLE_SPEED_UP;
        SetActionInfo(fNowTime, 0f, 1f - fNowTime, true, ACT_FSM.TACKLE, Vector3.zero, posTarget, true);

        StartCoroutine(EventManager.Instance.Emoticon(this, miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 1.7f));

        SoundManager.Instance.PlaySound(1049);

        replayActFSM = ACT_FSM.TACKLE;

        SoundManager.Instance.PlaySound(1104);

        // Counts toward the golden-goal mission only for this team's own players.
        if (bMyTeam && GameManager.Instance.goldenGoalGame)
        {
            GoldengoalMissionManager.Instance.TackleMinX(1);
        }

        // A MummyPlayer component adds an extra sound only when its tackle skill check passes.
        MummyPlayer mummyPlayer = GetSpecialPlayer<MummyPlayer>();
        if (mummyPlayer != null)
        {
            if (mummyPlayer.CheckTackleSkill())
            {
                SoundManager.Instance.PlaySound(1197, 0f, 1f, true, transform.localPosition.x);
            }
        }
    }

    /// <summary>
    /// Resolves a tackle against the current ball owner. A foul roll comes first; if it fails or is
    /// skipped, a tackle-versus-breakthrough roll decides between winning the ball and the owner
    /// dodging.
    /// </summary>
    public void Defense_Tackle()
    {
        bTryInterruptTackle = true;

        // A goalkeeper holding the ball can never be fouled or tackled successfully here; the
        // attempt falls through to the breakthrough outcome.
        bool ownerIsGk = false;

        if (ball.owner != null)
        {
            if (ball.owner.myPositionType == PositionType.GOALKEEPER)
            {
                ownerIsGk = true;
            }
        }

        bool isItemUsed = false;

        // Either team-specific block flag stops every foul and success roll for this side. The
        // attempt then always ends as the owner's breakthrough, although the dodge animation is
        // still skipped.
        if ((dontEnemyPressTackle && !bMyTeam) || (dontMyPressTackle && bMyTeam))
        {
            isItemUsed = true;
        }

        bool ownerIsUnbeatable = false;
        if (ball.owner != null)
        {
            ownerIsUnbeatable = ball.owner.IsUnbeatable();
        }

        // Stamina cost and the try counters are applied before any roll, so every attempt is
        // counted whatever its outcome.
        UpdateStamina_forOnce(EventManager.Type2.TACKLE_ATTEMP);
        recordTackleTryCount[GetRecordIndex()]++;

        if (ball.owner != null)
        {
            ball.owner.recordTackleBreakThroughTryCount[ball.owner.GetRecordIndex()]++;
        }

        // The foul roll is weighted 40 when the ball is in this player's penalty area and 10
        // elsewhere. The roll is skipped entirely when any guard is set.
        if (!isItemUsed && !ownerIsGk && !ownerIsUnbeatable && CheckFoul(BallInMyPenaltyArea() ? 40f : 10f, ball.owner))
        {
            EventManager.Instance.Referee(this, null, EventManager.Type2.DECLARE_FOUL);
            EventManager.Instance.Referee(this, null, EventManager.Type2.ENEMY_DECLARE_FOUL);

            Player foulVictim = null;
            if (ball.owner != null)
            {
                foulVictim = ball.owner;
            }

            // The foul happened, and CheckReFeree decides whether it is called. If it is called,
            // the victim falls and MyFoul handles the sanction. If it is not, play goes on with
            // the ball knocked loose.
            if (CheckReFeree())
            {
                if (foulVictim != null)
                {
                    // The victim falls 5 metres along their last movement direction.
                    foulVictim.SetActionInfo(1f, 0f, 0.5f, true, ACT_FSM.TACKLEFALL, Vector3.zero, foulVictim.gameObject.transform.localPosition + foulVictim.lastDirection.normalized * 5f * Ball.oneMeter.v, true);

                    SoundManager.Instance.PlaySound(1044);
                    SoundManager.Instance.PlaySound(1106);
                    SoundManager.Instance.PlaySound(1108);

                    foulVictim.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2354));
                }

                MyFoul();
            }
            else
            {
                EventManager.Instance.Referee(this, ball.owner, EventManager.Type2.DECLARE_FOULMISS);
                EventManager.Instance.Referee(this, ball.owner, EventManager.Type2.ENEMY_DECLARE_FOULMISS);

                // The foul goes uncalled, so the ball is knocked loose by this player and play
                // continues.
                LooseBall(0, 4f * Ball.oneMeter.v, 30f, Vector3.zero, this);

                if (foulVictim != null)
                {
                    foulVictim.SetActionInfo(1f, 0f, 0.5f, true, ACT_FSM.TACKLEFALL, Vector3.zero, foulVictim.gameObject.transform.localPosition + foulVictim.lastDirection.normalized * 5f * Ball.oneMeter.v, true);

                    SoundManager.Instance.PlaySound(1044);
                    SoundManager.Instance.PlaySound(1106);
                    SoundManager.Instance.PlaySound(1108);

                    foulVictim.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2354));

                    var oilPlayer = foulVictim.GetSpecialPlayer<OilPlayer>();
                    if (oilPlayer != null)
                    {
                        oilPlayer.DropGold();
                    }
                }
            }
        }
        else
        {
            // Both potentials are rolled before the outcome is known: the owner's breakthrough
            // potential and this player's intercept potential. The later cut-in uses whichever
            // side wins.
            PotentialManager.POTENTIAL_TYPE ptypeOwner = PotentialManager.Instance.UsePotential(ball.owner, this, PotentialManager.POTENTIAL_TYPE.BREAKTHROUGH_BY_TACKLE, false, true);
            PotentialManager.POTENTIAL_TYPE ptypeMy = PotentialManager.Instance.UsePotential(this, ball.owner, PotentialManager.POTENTIAL_TYPE.INTERCEPT_BALL, false, true);

            // The owner's stamina is charged for the breakthrough attempt before the null checks
            // that follow, so ball.owner must be non-null when this branch is reached.
            ball.owner.UpdateStamina_forOnce(EventManager.Type2.BREAKTHROUGH_ATTEMP);

            // Unbeatable is read again after the potential rolls, and this fresh value gates the
            // success check.
            if (ball.owner != null)
            {
                ownerIsUnbeatable = ball.owner.IsUnbeatable();
            }

            if (!isItemUsed && !ownerIsGk && !ownerIsUnbeatable && SuccessTackle())
            {
                recordDefenseCount[GetRecordIndex()]++;
                recordTackleSuccessCount[GetRecordIndex()]++;

                EventManager.Instance.Event(this, ball.owner, EventManager.EventType.MY_TACKLE_SUCCESS);
                bool cutinOk = false;
                if (ptypeMy != PotentialManager.POTENTIAL_TYPE.NONE)
                {
                    // A potential cut-in takes priority. The plain success cut-in plays only for
                    // this team's own players and only when no potential cut-in was shown.
                    cutinOk = PotentialManager.Instance.ShowCutin(this, ball.owner, ptypeMy);
                }

                if (!cutinOk && bMyTeam)
                {
                    EventManager.Instance.StartNormalCutinAnim(ball.owner, this, CutinPlayer.ActionType.TACKLE_SUCCESS);
                }

                // During an active multiplayer match the announcer line is queued through
                // MultiGameManager with a team flag. Otherwise it plays locally only for this
                // team, choosing one of two sound ids by the announce option.
                if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
                {
                    MultiGameManager.Instance.AddPlayTeamMentSound(2156, 3156, 0.2f, bMyTeam);
                }
                else
                {
                    if (bMyTeam)
                    {
                        SoundManager.Instance.PlaySound((GameManager.Instance.gameOption.gameAnnounce == 0 ? 2156 : 3156), 0.2f);
                    }
                }

                Player foulVictim = null;
                if (ball.owner != null)
                {
                    // The owner is stunned for their own tackle_delay before ownership changes.
                    // The owner is remembered as the victim because ball.owner changes below.
                    ball.owner.Interrupted(ball.owner.playerInfo.tackle_delay);
                    foulVictim = ball.owner;
                }

                // Beating the opposing player at index 9 counts toward breaking the Rugby or
                // Sparta formation, once for each component the victim has.
                if (foulVictim != null && !foulVictim.bMyTeam && foulVictim.nMyIndex == 9)
                {
                    var rugbyPlayer = foulVictim.GetSpecialPlayer<RugbyPlayer>();
                    if (rugbyPlayer != null)
                    {
                        GameManager.Instance.myTeamBreakRugbyTeamFormation.v++;
                    }

                    var spartaPlayer = foulVictim.GetSpecialPlayer<SpartaPlayer>();
                    if (spartaPlayer != null)
                    {
                        GameManager.Instance.myTeamBreakSpartaTeamFormation.v++;
                    }
                }

                // Tackling any opposing Pharaoh player releases all players attached to it.
                if (foulVictim != null && !foulVictim.bMyTeam)
                {
                    var pharaohPlayer = foulVictim.GetSpecialPlayer<PharaohPlayer>();
                    if (pharaohPlayer != null)
                    {
                        pharaohPlayer.LiberateAllAttachPlayer();
                    }
                }

                var mummyPlayer = this.GetSpecialPlayer<MummyPlayer>();
                if (mummyPlayer != null)
                {
                    if (mummyPlayer.CheckTackleSkill())
                    {
                        SoundManager.Instance.PlaySound(1198, 0f, 1f, true, transform.localPosition.x);
                    }
                }

                if (foulVictim != null)
                {
                    var oilPlayer = foulVictim.GetSpecialPlayer<OilPlayer>();
                    if (oilPlayer != null)
                    {
                        oilPlayer.DropGold();
                    }
                }

                // A won tackle knocks the ball loose on rolls 0-39 (40 of 100) and otherwise gives
                // the ball straight to the tackler.
                if (UnityEngine.Random.Range(0, 100) < 40)
                {
                    LooseBall(0, 4f * Ball.oneMeter.v, 30f, Vector3.zero, this);
                }
                else
                {
                    ball.SetOwner(this, 1);
                }

                if (foulVictim != null)
                {
                    foulVictim.SetActionInfo(1f, 0f, 0.5f, true, ACT_FSM.TACKLEFALL, Vector3.zero, foulVictim.gameObject.transform.localPosition + foulVictim.lastDirection.normalized * 5f * Ball.oneMeter.v, true);

                    SoundManager.Instance.PlaySound(1044);
                    SoundManager.Instance.PlaySound(1106);
                    SoundManager.Instance.PlaySound(1108);

                    foulVictim.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2354));

                    // The boost stun applies only to tackles made by this team. It is converted by
                    // the mini-map time scale, so a 2-second stun with a scale of 2 becomes 1.
                    if (bMyTeam)
                    {
                        if (BoostManager.tackleStunTime > 0f)
                        {
                            foulVictim.SetBlindTime(BoostManager.tackleStunTime / MiniMapPlay.time_variable.v);
                        }
                    }
                }

                // The potential gauge counts successful tackles only in single mini-map mode and
                // only for this team.
                if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
                {
                    if (bMyTeam)
                    {
                        PotentialGaugeData.Instance.AddTackleCount();
                    }
                }

                SoundManager.Instance.PlaySound(1105);
            }
            else
            {
                // Breakthrough branch: it is reached both when the tackle roll fails and when any
                // guard (item, goalkeeper, unbeatable) blocked the roll.
                if (ball.owner != null)
                {
                    if (ball.owner.bMyTeam && GameManager.Instance.goldenGoalGame)
                    {
                        GoldengoalMissionManager.Instance.BreakThroughMinX(1);
                    }

                    ball.owner.recordTackleBreakThroughSuccessCount[ball.owner.GetRecordIndex()]++;
                }

                EventManager.Instance.Event(ball.owner, this, EventManager.EventType.MY_BREAKTHROUGH_SUCCESS);
                bool cutinOk = false;
                if (ptypeOwner != PotentialManager.POTENTIAL_TYPE.NONE)
                {
                    cutinOk = PotentialManager.Instance.ShowCutin(ball.owner, this, ptypeOwner);
                }

                if (!cutinOk && ball.owner != null && ball.owner.bMyTeam)
                {
                    EventManager.Instance.StartNormalCutinAnim(ball.owner, this, CutinPlayer.ActionType.BREAKTHROUGH_SUCCESS);
                }

                if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
                {
                    if (ball.owner != null)
                    {
                        MultiGameManager.Instance.AddPlayTeamMentSound(2129, 3129, 0.2f, ball.owner.bMyTeam);
                    }
                }
                else
                {
                    if (ball.owner != null && ball.owner.bMyTeam)
                    {
                        SoundManager.Instance.PlaySound((GameManager.Instance.gameOption.gameAnnounce == 0 ? 2129 : 3129), 0.2f);
                    }
                }

                // The dodge jump plays only when the owner is idle (actionTime below zero), is not
                // a goalkeeper and no block item is active. One of three reaction texts is chosen
                // with equal chance.
                if (!isItemUsed && ball.owner.actionTime < 0f && ball.owner.myPositionType != PositionType.GOALKEEPER)
                {
                    ball.owner.SetActionInfo(0.56f, 0f, 0f, true, ACT_FSM.TACKLE_DODGE_JUMP, Vector3.zero, ball.owner.transform.localPosition + ball.owner.lastDirection.normalized * 5f * Ball.oneMeter.v, false);

                    int randomNum = UnityEngine.Random.Range(0, 3);
                    if (randomNum == 0)
                    {
                        ball.owner.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2366));
                    }
                    else if (randomNum == 1)
                    {
                        ball.owner.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2368));
                    }
                    else if (randomNum == 2)
                    {
                        ball.owner.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2367));
                    }
                }

                // The gauge credits breakthroughs only in single mini-map mode and only when the
                // owner is on this team.
                if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
                {
                    if (ball.owner.bMyTeam)
                    {
                        PotentialGaugeData.Instance.AddBreakthroughCount();
                    }
                }

                SoundManager.Instance.PlaySound(1110);
            }
        }
    }

    /// <summary>
    /// Knocks this player down in place without a roll. A ball held by this player is knocked loose
    /// first, so the fall action is set after possession has already been released.
    /// </summary>
    public void MaskTackle()
    {
        if (ball.owner == this)
        {
            Interrupted(playerInfo.tackle_delay);
            LooseBall(0, 4f * Ball.oneMeter.v, 30f, Vector3.zero, this);
        }

        // The fall uses the same 1-second, 5-metre TACKLEFALL as a tackle victim, along this
        // player's last direction.
        SetActionInfo(1f, 0f, 0.5f, true, ACT_FSM.TACKLEFALL, Vector3.zero, this.gameObject.transform.localPosition + lastDirection.normalized * 5f * Ball.oneMeter.v, true);

        SoundManager.Instance.PlaySound(1044);
        SoundManager.Instance.PlaySound(1106);
        SoundManager.Instance.PlaySound(1108);

        PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2354));
    }

    /// <summary>
    /// Resolves a press against the ball owner using the same guards and foul stage as
    /// Defense_Tackle. A press can also end in a draw, decided by a ratio of press power to
    /// breakthrough ability, and a won press always hands the ball to the presser.
    /// </summary>
    public void Defense_Press()
    {
        FormulaValue fm = GameManager.Instance.fm;
        bool oOwnerIsGk = false;

        if (ball.owner != null)
        {
            if (ball.owner.myPositionType == PositionType.GOALKEEPER)
            {
                oOwnerIsGk = true;
            }
        }

        var isItemUsed = false;
        if ((dontEnemyPressTackle && !bMyTeam) || (dontMyPressTackle && bMyTeam))
        {
            isItemUsed = true;
        }

        bool ownerIsUnbeatable = false;
        if (ball.owner != null)
        {
            ownerIsUnbeatable = ball.owner.IsUnbeatable();
        }

        // Stamina and try counters are applied before any roll, so every press attempt is
        // recorded.
        UpdateStamina_forOnce(EventManager.Type2.BLOCK_ATTEMP);
        recordPressTryCount[GetRecordIndex()]++;
        if (ball.owner != null)
        {
            ball.owner.recordPressBreakThroughTryCount[ball.owner.GetRecordIndex()]++;
        }

        // Unlike the tackle, the foul weight is a flat 10 with no penalty-area increase.
        if (!isItemUsed && !oOwnerIsGk && !ownerIsUnbeatable && CheckFoul(10f, ball.owner))
        {
            EventManager.Instance.Referee(this, null, EventManager.Type2.DECLARE_FOUL);
            EventManager.Instance.Referee(this, null, EventManager.Type2.ENEMY_DECLARE_FOUL);
            if (CheckReFeree())
            {
                // The owner's PRESS_FOUL action is set while ball.owner is still valid; ownership
                // is cleared only afterwards. Both players move 2 metres from the presser toward
                // the ball.
                if (ball.owner != null)
                {
                    ball.owner.SetActionInfo(0.4f, 0f, 0f, true, ACT_FSM.PRESS_FOUL, Vector3.zero, this.gameObject.transform.localPosition + (ball.gameObject.transform.localPosition - this.gameObject.transform.localPosition).normalized * 2f * Ball.oneMeter.v,
                        false);
                }

                ball.SetOwner(null, 1);
                this.SetActionInfo(0.4f, 0f, 0f, true, ACT_FSM.PRESS, Vector3.zero, this.gameObject.transform.localPosition + (ball.gameObject.transform.localPosition - this.gameObject.transform.localPosition).normalized * 2f * Ball.oneMeter.v,
                    false);

                MyFoul();
            }
            else
            {
                EventManager.Instance.Referee(this, ball.owner, EventManager.Type2.DECLARE_FOULMISS);
                EventManager.Instance.Referee(this, ball.owner, EventManager.Type2.ENEMY_DECLARE_FOULMISS);

                LooseBall(0, 4f * Ball.oneMeter.v, 30f, Vector3.zero, this);
            }
        }
        else
        {
            // Recorded for replay only when the foul stage is skipped.
            replayActFSM = ACT_FSM.PRESS;

            PotentialManager.POTENTIAL_TYPE ptypeOwner = PotentialManager.Instance.UsePotential(ball.owner, this, PotentialManager.POTENTIAL_TYPE.BREAKTHROUGH_BY_PRESS, false, true);
            PotentialManager.POTENTIAL_TYPE ptypeMy = PotentialManager.Instance.UsePotential(this, ball.owner, PotentialManager.POTENTIAL_TYPE.INTERCEPT_BALL, false, true);

            if (ball.owner != null)
            {
                ownerIsUnbeatable = ball.owner.IsUnbeatable();
            }

            if (!isItemUsed && !oOwnerIsGk && !ownerIsUnbeatable && SuccessPress(ball.owner))
            {
                bool bDraw = false;
                if (ball.owner != null)
                {
                    // Draw chance in percent is a tuning base plus press power over breakthrough
                    // ability. For example, a base of 10, press_power 50 and breakthrough_ability
                    // 25 give 12, so rolls below 12 out of 100 end in a draw.
                    float fPerBreakThrough = fm._102401.v + playerInfo.press_power / ball.owner.playerInfo.breakthrough_ability;
                    if (UnityEngine.Random.Range(0f, 100f) < fPerBreakThrough)
                    {
                        bDraw = true;
                    }
                }

                // Counted before the draw check, so a draw also counts as a successful press.
                recordDefenseCount[GetRecordIndex()]++;
                recordPressSuccessCount[GetRecordIndex()]++;

                if (bDraw)
                {
                    DrawPress();
                }
                else
                {
                    EventManager.Instance.Event(this, ball.owner, EventManager.EventType.MY_PRESS_SUCCESS);

                    bool cutinOk = false;
                    if (ptypeMy != PotentialManager.POTENTIAL_TYPE.NONE)
                    {
                        cutinOk = PotentialManager.Instance.ShowCutin(this, ball.owner, ptypeMy);
                    }

                    if (!cutinOk && bMyTeam)
                    {
                        EventManager.Instance.StartNormalCutinAnim(ball.owner, this, CutinPlayer.ActionType.PRESS_SUCCESS);
                    }

                    Player foulVictim = null;
                    if (ball.owner != null)
                    {
                        // The owner is stunned for press_delay and remembered as the victim before
                        // ownership passes to the presser below.
                        ball.owner.Interrupted(ball.owner.playerInfo.press_delay);
                        foulVictim = ball.owner;
                    }

                    if (foulVictim != null && !foulVictim.bMyTeam && foulVictim.nMyIndex == 9)
                    {
                        var rugbyPlayer = foulVictim.GetSpecialPlayer<RugbyPlayer>();
                        if (rugbyPlayer != null)
                        {
                            GameManager.Instance.myTeamBreakRugbyTeamFormation.v++;
                        }

                        var spartaPlayer = foulVictim.GetSpecialPlayer<SpartaPlayer>();
                        if (spartaPlayer != null)
                        {
                            GameManager.Instance.myTeamBreakSpartaTeamFormation.v++;
                        }
                    }

                    if (foulVictim != null && !foulVictim.bMyTeam)
                    {
                        var pharaohPlayer = foulVictim.GetSpecialPlayer<PharaohPlayer>();
                        if (pharaohPlayer != null)
                        {
                            pharaohPlayer.LiberateAllAttachPlayer();
                        }
                    }

                    // Unlike the tackle, a won press always gives the presser the ball directly,
                    // with no loose-ball roll.
                    ball.SetOwner(this, 1);

                    var spartaPlayer2 = this.GetSpecialPlayer<SpartaPlayer>();
                    var maskSparta = this.GetSpecialMask<MaskSparta>();
                    // A Sparta press kick, a protecting-captain Sparta or a Sparta mask turns the
                    // presser to face the victim and plays a kick. That updated lastDirection then
                    // drives the knock-back direction computed below.
                    if ((spartaPlayer2 != null && (spartaPlayer2.IsSpartaPressKick() || spartaPlayer2.protectCaptain)) || maskSparta != null)
                    {
                        if (foulVictim != null)
                        {
                            lastDirection = (foulVictim.transform.localPosition - transform.localPosition).normalized;
                        }

                        SetActionInfo(0.4f, 0f, 0f, true, ACT_FSM.KICK_PLAYER, Vector3.zero, this.transform.localPosition, false);
                        SoundManager.Instance.PlaySound(1190, 0f, 1f, true, transform.localPosition.x);
                    }
                    else
                    {
                        SetActionInfo(0.4f, 0f, 0f, true, ACT_FSM.PRESS, Vector3.zero, this.gameObject.transform.localPosition + (ball.gameObject.transform.localPosition - this.gameObject.transform.localPosition).normalized * 2f * Ball.oneMeter.v, false);
                    }

                    if (foulVictim != null)
                    {
                        // The victim is thrown sideways on their own side and slightly backward.
                        // With lastDirection (0,0,1), rotating by -90 gives (-1,0,0). A victim on
                        // that side has a positive dot, so -100 gives about (-0.98,0,-0.17);
                        // otherwise +100 gives about (0.98,0,-0.17).
                        Vector3 vDir = Quaternion.Euler(0f, -90f, 0f) * lastDirection;
                        var fDot = Vector3.Dot(vDir.normalized, (foulVictim.transform.localPosition - this.gameObject.transform.localPosition).normalized);
                        if (fDot > 0f)
                        {
                            vDir = Quaternion.Euler(0f, -100f, 0f) * lastDirection;
                        }
                        else
                        {
                            vDir = Quaternion.Euler(0f, 100f, 0f) * lastDirection;
                        }

                        var rugbyPlayer = this.GetSpecialPlayer<RugbyPlayer>();
                        var maskRugby = this.GetSpecialMask<MaskRugby>();
                        // Special Rugby or Sparta players cause a 10-metre, 1.5-second
                        // TRIPLE_ROLL. Mask variants cause the same roll only when mask skills are
                        // allowed. All other presses cause a 5-metre, 0.8-second ROLL.
                        if ((rugbyPlayer != null && rugbyPlayer.attackFunctionTable != null) || (spartaPlayer2 != null && (spartaPlayer2.IsSpartaPressKick() || spartaPlayer2.protectCaptain)))
                        {
                            foulVictim.SetActionInfo(1.5f, 0f, 0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, foulVictim.transform.localPosition + vDir.normalized * 10f * Ball.oneMeter.v, true);
                            StartCoroutine(EventManager.Instance.Emoticon(foulVictim, foulVictim.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 1.5f));

                            if (rugbyPlayer != null)
                            {
                                StartCoroutine(rugbyPlayer.ShowHitEffect());
                            }
                            else if (spartaPlayer2 != null && spartaPlayer2.protectCaptain)
                            {
                                StartCoroutine(spartaPlayer2.ShowHitEffect());
                                foulVictim.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2421));
                            }
                            else if (spartaPlayer2 != null)
                            {
                                StartCoroutine(spartaPlayer2.ShowPressKickHitEffect());
                                foulVictim.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2421));
                            }
                        }
                        else if (GameManager.Instance.CanUseMaskSkill() && maskRugby != null && maskRugby.specialPlayerFunctionTable != null)
                        {
                            foulVictim.SetActionInfo(1.5f, 0f, 0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, foulVictim.transform.localPosition + vDir.normalized * 10f * Ball.oneMeter.v, true);
                            StartCoroutine(EventManager.Instance.Emoticon(foulVictim, foulVictim.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 1.5f));

                            StartCoroutine(maskRugby.ShowHitEffect(this));
                        }
                        else if (GameManager.Instance.CanUseMaskSkill() && maskSparta != null && maskSparta.specialPlayerFunctionTable != null)
                        {
                            foulVictim.SetActionInfo(1.5f, 0f, 0f, true, ACT_FSM.TRIPLE_ROLL, Vector3.zero, foulVictim.transform.localPosition + vDir.normalized * 10f * Ball.oneMeter.v, true);
                            StartCoroutine(EventManager.Instance.Emoticon(foulVictim, foulVictim.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 1.5f));

                            StartCoroutine(maskSparta.ShowHitEffect(this));
                        }
                        else
                        {
                            foulVictim.SetActionInfo(0.8f, 0f, 0f, true, ACT_FSM.ROLL, Vector3.zero, foulVictim.transform.localPosition + vDir.normalized * 5f * Ball.oneMeter.v, true);
                            StartCoroutine(EventManager.Instance.Emoticon(foulVictim, foulVictim.miniPlayerObj, 0, "Graphic/Effect/Prefab/Tackle_EF", 1, 0.8f));

                            SoundManager.Instance.PlaySound(1107);
                            SoundManager.Instance.PlaySound(1109);
                        }
                    }
                }

                // In single mini-map mode this team's press counter is credited after the success
                // check, including when it ended in a draw.
                if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
                {
                    if (bMyTeam)
                    {
                        PotentialGaugeData.Instance.AddPressureCount();
                    }
                }
            }
            else
            {
                // Here the draw ratio is inverted to breakthrough ability over press power. A
                // block item prevents the draw, so the owner's breakthrough is credited.
                bool bDraw = false;
                if (ball.owner != null)
                {
                    float fPerBreakThrough = fm._102401.v + ball.owner.playerInfo.breakthrough_ability / playerInfo.press_power;
                    if (UnityEngine.Random.Range(0f, 100f) < fPerBreakThrough)
                    {
                        bDraw = true;
                    }
                }

                if (!isItemUsed && bDraw)
                {
                    DrawPress();
                }
                else
                {
                    if (ball.owner != null)
                    {
                        if (ball.owner.bMyTeam && GameManager.Instance.goldenGoalGame)
                        {
                            GoldengoalMissionManager.Instance.BreakThroughMinX(1);
                        }

                        ball.owner.recordPressBreakThroughSuccessCount[ball.owner.GetRecordIndex()]++;
                    }

                    EventManager.Instance.Event(ball.owner, this, EventManager.EventType.MY_BREAKTHROUGH_SUCCESS);
                    bool cutinOk = false;
                    if (ptypeOwner != PotentialManager.POTENTIAL_TYPE.NONE)
                    {
                        cutinOk = PotentialManager.Instance.ShowCutin(ball.owner, this, ptypeOwner);
                    }

                    if (!cutinOk && ball.owner != null && ball.owner.bMyTeam)
                    {
                        EventManager.Instance.StartNormalCutinAnim(ball.owner, this, CutinPlayer.ActionType.BREAKTHROUGH_SUCCESS);
                    }

                    // The failed presser is locked for their own press_delay and moves 4 metres
                    // toward the ball.
                    SetActionInfo(playerInfo.press_delay, 0f, 0f, true, ACT_FSM.PRESS_FAIL, Vector3.zero, this.gameObject.transform.localPosition + (ball.gameObject.transform.localPosition - this.gameObject.transform.localPosition).normalized * 4f * Ball.oneMeter.v,
                        false);

                    if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
                    {
                        if (ball.owner != null)
                        {
                            MultiGameManager.Instance.AddPlayTeamMentSound(2129, 3129, 0.2f, ball.owner.bMyTeam);
                        }
                    }
                    else
                    {
                        if (ball.owner != null && ball.owner.bMyTeam)
                        {
                            SoundManager.Instance.PlaySound((GameManager.Instance.gameOption.gameAnnounce == 0 ? 2129 : 3129), 0.2f);
                        }
                    }

                    // Reaction text can appear only within 2 seconds after pressReactionTextTime,
                    // and then on a 50-out-of-100 coin. One of two texts is chosen.
                    if (((pressReactionTextTime + 2f) > MTime.time) && UnityEngine.Random.Range(0, 100) < 50)
                    {
                        int componentNum = UnityEngine.Random.Range(0, 2);

                        if (componentNum == 0)
                        {
                            ball.owner.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2365));
                        }
                        else if (componentNum == 1)
                        {
                            ball.owner.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2364));
                        }
                    }

                    // The gauge credits the breakthrough only in single mini-map mode and only
                    // when the ball owner is on this team.
                    if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
                    {
                        if (ball.owner.bMyTeam)
                        {
                            PotentialGaugeData.Instance.AddBreakthroughCount();
                        }
                    }

                    SoundManager.Instance.PlaySound(1111);
                }
            }
        }
    }
}
