/*
 * Runs a special "mummy" player: each frame it advances a transformation effect, throws bandage
 * volleys and cycles an "angry" phase in which the AI casts a bandage at an opponent.
 * SetSpecialFunction supplies the three function tables, and each feature stays inert until its
 * table arrives. All timers are absolute MTime.time values, with a negative value meaning
 * inactive. A cast started in UpdateAngryAI is carried on by UpdateAngryMummy: the bandage flies,
 * the target is wrapped through its own ChangeMummy, the caster flies in, and then the ball is
 * knocked loose. UpdateFace reads the same timers to tint avatar part 5, and RefereeTime clears
 * the visible state.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MummyPlayer : SpecialBasePlayer
{
    /// <summary>
    /// Pause after the bandage lands before the caster starts flying. It is also part of the type-2
    /// timing: 0.5 + 0.35 - 0.1 puts the hit animation 0.75 s after the target is wrapped, 0.1 s
    /// before the caster lands.
    /// </summary>
    private const float castBandageHitWaitTime = 0.5f;
    /// <summary>
    /// Length of the caster's flight to the target; when it ends the cast is finished and the ball
    /// is knocked loose.
    /// </summary>
    private const float castBandageFlyingTime2 = 0.35f;

    public GameManager.SpecialPlayerFunctionTable bandageFunctionTable;
    public GameManager.SpecialPlayerFunctionTable tackleFunctionTable;
    public GameManager.SpecialPlayerFunctionTable stunFunctionTable;

    /// <summary>
    /// Absolute time of the next bandage volley; 0 lets the first volley fire as soon as the
    /// pre-state check passes.
    /// </summary>
    private float bandageNextTime = 0.0f;
    /// <summary>
    /// Passed by ref to GetObjectDirections together with bandageDir, so whatever it stores carries
    /// over from one volley to the next.
    /// </summary>
    private bool bandageDirUp = true;
    private int bandageDir;

    private GameObject changeMummyObj = null;
    /// <summary>
    /// End time of the current transformation, or -1 when none is running.
    /// </summary>
    private float changeMummyTime = -1.0f;
    /// <summary>
    /// Time the transformation began; set to -1 once the struggle animation has started, so that
    /// animation is triggered only once.
    /// </summary>
    private float changeMummyStartTime = -1.0f;
    private GameObject scorpionHitEffectObj = null;
    private GameObject scorpionDebuffEffectObj = null;
    /// <summary>
    /// End time of the scorpion poison, or -1 when the player is not poisoned.
    /// </summary>
    private float scorpionDebuffTime = -1.0f;
    /// <summary>
    /// Next time the poison text repeats while the poison lasts.
    /// </summary>
    private float scorpionDebuffTextTime = -1.0f;

    private GameObject angryEffectObject = null;
    /// <summary>
    /// Time the next angry phase starts, or -1 when none is scheduled.
    /// </summary>
    private float nextAngryTime = -1.0f;
    /// <summary>
    /// End time of the angry phase, or -1. A cast sets it to 0, which is already in the past, so
    /// the next UpdateAngryMummy ends the phase.
    /// </summary>
    private float angryEffectPlayTime = -1.0f;

    private Player castBandageTargetPlayer = null;
    /// <summary>
    /// Time the current cast began, or -1 when no cast is in progress; most of UpdateAngryMummy is
    /// keyed on it.
    /// </summary>
    private float castBandageStartTime = -1.0f;
    private Vector3 castBandageStartPos = Vector3.zero;
    /// <summary>
    /// Point 1 m short of the target on the caster's side, where the caster flies to.
    /// </summary>
    private Vector3 castBandageTargetPos = Vector3.zero;
    private Vector3 castBandageDestPos = Vector3.zero;
    private GameObject castBandageFlyEffectObj = null;

    /// <summary>
    /// Time the caster's flight began, or -1 while the bandage is still travelling or waiting.
    /// </summary>
    private float castBandageFlyStartTime = -1.0f;
    /// <summary>
    /// Bandage travel time, recomputed for each cast as distance * 0.003.
    /// </summary>
    private float castBandageFlyingTime = 0.5f;

    /// <summary>
    /// 1 for a transformation from StartStunMummy (the ChangeMummy default) and 2 for one caused by
    /// a cast hit; selects the animation timeline in UpdateChangeMummy.
    /// </summary>
    private int mummyType;

    public MummyPlayer() : base()
    {
        playerType = SpecialBasePlayer.SpecialPlayerType.MUMMY;
    }

    /// <summary>
    /// Drops the reference to the cast target so it is not held after teardown.
    /// </summary>
    public override void Destructor()
    {
        castBandageTargetPlayer = null;
    }

    /// <summary>
    /// Restores the part-5 colour, hides the poison effect, ends any transformation, ends the angry
    /// phase and abandons any cast in progress.
    /// </summary>
    public override void RefereeTime()
    {
        myPlayer.avatarComponent.ChangePartColor(5, Color.white, true);

        if ((scorpionDebuffEffectObj != null) && (scorpionDebuffEffectObj.activeSelf))
        {
            scorpionDebuffEffectObj.SetActive(false);
        }

        ChangeMummy(false, 0.0f, false, string.Empty);
        
        angryEffectPlayTime = -1.0f;

        castBandageStartTime = -1.0f;
        castBandageFlyStartTime = -1.0f;
        castBandageTargetPlayer = null;
    }

    /// <summary>
    /// Routes a table to a slot by its functionType code. A null table or any other code is
    /// ignored, and a later table with the same code replaces the earlier one.
    /// </summary>
    public void SetSpecialFunction(GameManager.SpecialPlayerFunctionTable functionTable)
    {
        if ((functionTable != null) && (functionTable.functionType == 1018))
        {
            bandageFunctionTable = functionTable;
        }
        else if ((functionTable != null) && (functionTable.functionType == 1016))
        {
            tackleFunctionTable = functionTable;
        }
        else if ((functionTable != null) && (functionTable.functionType == 1017))
        {
            stunFunctionTable = functionTable;
        }
    }

    /// <summary>
    /// Order matters only in that UpdateAngryMummy can call another mummy's ChangeMummy, which that
    /// mummy's own UpdateChangeMummy then advances.
    /// </summary>
    public override void Update()
    {
        UpdateChangeMummy();
        UpdateBandage();
        UpdateAngryMummy();
    }

    /// <summary>
    /// Priority: poison first, then angry or casting (red), then plain white. When the poison
    /// expires, the colour is reset but the scale set by the poison branch is not changed here.
    /// </summary>
    public void UpdateFace()
    {
        if (scorpionDebuffTime >= 0.0f)
        {
            // Poison has expired: clear the timer, restore white and hide the effect.
            if (scorpionDebuffTime < MTime.time)
            {
                scorpionDebuffTime = -1.0f;
                myPlayer.avatarComponent.ChangePartColor(5, Color.white, true);

                scorpionDebuffEffectObj.SetActive(false);
            }
            else
            {
                myPlayer.avatarComponent.ChangeScale(5, ZoomCameraController.headScaleMul * 1.3f);
                myPlayer.avatarComponent.ChangePartColor(5, new Color(0.454901961f, 0.0f, 0.8666667f), true);

                // Keeps the poison effect over the player by converting its field position on
                // every call.
                scorpionDebuffEffectObj.transform.localPosition = myPlayer.ball.ConvertFieldPosition(myPlayer.transform.localPosition);

                // Repeats the poison text every 0.5 s; the first repeat was scheduled by
                // StartScorpionBuff.
                if (scorpionDebuffTextTime < MTime.time)
                {
                    scorpionDebuffTextTime = MTime.time + 0.5f;

                    myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2377), false, 0.0f, -30.0f, 0, 2.0f);
                }
            }
        }
        else if ((angryEffectPlayTime >= 0.0f) || (castBandageStartTime >= 0.0f))
        {
            myPlayer.avatarComponent.ChangeScale(5, ZoomCameraController.headScaleMul * 1.3f);
            myPlayer.avatarComponent.ChangePartColor(5, Color.red, true);
        }
        else
        {
            myPlayer.avatarComponent.ChangePartColor(5, Color.white, true);
        }
    }

    /// <summary>
    /// Starts poison for debuffTime seconds. The hit effect runs as a coroutine on myPlayer, and
    /// the rest of the visual work is done by UpdateFace while scorpionDebuffTime is set.
    /// </summary>
    public void StartScorpionBuff(float debuffTime)
    {
        myPlayer.StartCoroutine(ShowScorpionHitEffect());

        scorpionDebuffTime = MTime.time + debuffTime;
        scorpionDebuffTextTime = MTime.time + 0.5f;
        myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2360), false, 0.0f, 0.0f, 0, 1.0f);

        // Puts the player into a PUNCHING action with a time argument of 0.5, at its current
        // position.
        myPlayer.SetActionInfo(0.5f, 0.0f, 0.0f, true, Player.ACT_FSM.PUNCHING, Vector3.zero, myPlayer.transform.localPosition, false);

        // The poison effect is created once, parented to ObjectManager, and reused on later hits.
        if (scorpionDebuffEffectObj == null)
        {
            scorpionDebuffEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialmode_ScolpionPoison_EF") as GameObject;
            scorpionDebuffEffectObj = UnityEngine.Object.Instantiate(scorpionDebuffEffectObj) as GameObject;
            scorpionDebuffEffectObj.name = "scorpion_poison";
            scorpionDebuffEffectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
            scorpionDebuffEffectObj.transform.localPosition = Vector3.zero;
            scorpionDebuffEffectObj.transform.localScale = Vector3.one;
            scorpionDebuffEffectObj.transform.localRotation = Quaternion.identity;

            scorpionDebuffEffectObj.SetActive(false);
        }

        scorpionDebuffEffectObj.SetActive(true);
    }

    /// <summary>
    /// Plays a one-second hit effect at the player. Deactivating and reactivating restarts it. If a
    /// second hit comes within the second, the first coroutine still hides the effect at its own
    /// one-second mark.
    /// </summary>
    private IEnumerator ShowScorpionHitEffect()
    {
        if (scorpionHitEffectObj == null)
        {
            scorpionHitEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Keeper_Hit_EF") as GameObject;
            scorpionHitEffectObj = UnityEngine.Object.Instantiate(scorpionHitEffectObj) as GameObject;
            scorpionHitEffectObj.name = "scorpion_hit";
            scorpionHitEffectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
            scorpionHitEffectObj.transform.localPosition = Vector3.zero;
            scorpionHitEffectObj.transform.localScale = Vector3.one * 0.3f;
            scorpionHitEffectObj.transform.localRotation = Quaternion.identity;

            scorpionHitEffectObj.SetActive(false);
        }

        scorpionHitEffectObj.SetActive(false);
        scorpionHitEffectObj.SetActive(true);
        scorpionHitEffectObj.transform.localPosition = myPlayer.ball.ConvertFieldPosition(myPlayer.transform.localPosition);

        yield return new WaitForSeconds(1.0f);

        scorpionHitEffectObj.SetActive(false);
    }
    
    /// <summary>
    /// Throws bandage volleys at random intervals while the bandage table is set.
    /// </summary>
    private void UpdateBandage()
    {
        if (bandageFunctionTable == null)
        {
            return;
        }

        // obstcleCreateCount is used only as an on/off switch here; the number of bandages per
        // volley is directions.Length.
        if ((bandageFunctionTable.obstcleCreateCount > 0) && (bandageNextTime < MTime.time))
        {
            int usingMovePattern = (myPlayer.bAttacking) ? bandageFunctionTable.movePatternAiAttack : bandageFunctionTable.movePatternAiDefense;

            // When the pre-state check fails, the next time is not moved, so the check is tried
            // again next frame.
            if (!CheckPreState(bandageFunctionTable.obstcleCreateType, usingMovePattern, myPlayer))
            {
                return;
            }

            // The next volley is scheduled before the throw; with a min of 2 and max of 4 it fires
            // 2 to 4 s later.
            bandageNextTime = MTime.time + UnityEngine.Random.Range(bandageFunctionTable.obstcleIntervalMin, bandageFunctionTable.obstcleIntervalMax);

            Player targetPlayer = null;
            Vector3[] directions = null;
            // Fills directions with one vector per bandage to throw.
            GetObjectDirections(bandageFunctionTable, usingMovePattern,
                                myPlayer, myPlayer.ball.owner, myPlayer.transform.localPosition, myPlayer.currentAvatarDirection,
                                ref bandageDirUp, ref bandageDir, 
                                ref directions, ref targetPlayer);

            for (int i = 0; i < directions.Length; ++i)
            {
                // The range is given in meters and scaled by Ball.oneMeter. The scale field is
                // divided by 100, so 100 gives 1.0.
                ObjectManager.Instance.AddThrowBandage(myPlayer, bandageFunctionTable,
                                                        myPlayer.transform.localPosition, directions[i],
                                                        bandageFunctionTable.moveSpeed, bandageFunctionTable.damageRange * Ball.oneMeter.v,
                                                            myPlayer.bMyTeam, bandageFunctionTable.scale * 0.01f
                                                      );
            }
            
            // One sound per volley, not per bandage.
            SoundManager.Instance.PlaySound(1195, 0.0f, 1.0f, true, myPlayer.transform.localPosition.x, null);
        }
    }

    /// <summary>
    /// Type-1 transformation for debuffTime seconds with text, flipped to match dir.x.
    /// </summary>
    public void StartStunMummy(float debuffTime, Vector3 dir)
    {
        ChangeMummy(true, debuffTime, true, "Specialemode_Obstruction_Bandage_Mummy_EF", 1, dir);

    }

    /// <summary>
    /// Creates the mummy effect once, under miniPlayerObj so it moves with the player, and leaves
    /// it inactive.
    /// </summary>
    private void InitChangeMummy()
    {
        if (changeMummyObj == null)
        {
            changeMummyObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Bandage_Mummy_EF") as GameObject;
            changeMummyObj = UnityEngine.Object.Instantiate(changeMummyObj) as GameObject;
            changeMummyObj.transform.parent = myPlayer.miniPlayerObj.transform;
            changeMummyObj.transform.localPosition = Vector3.zero;
            changeMummyObj.transform.localScale = Vector3.one;
            changeMummyObj.transform.localRotation = Quaternion.identity;

            changeMummyObj.SetActive(false);
        }
    }

    /// <summary>
    /// Turns the transformation on or off. On: the start is now and the end is Max(current end, now
    /// + changeTime), so a new call never shortens a running one. For example, with an end of 10
    /// and a call at t = 8 with changeTime 1, the end stays 10. The avatar is hidden (alpha 0)
    /// while the effect plays. Off: the effect is hidden and alpha is set back to 1.
    /// </summary>
    public void ChangeMummy(bool bChange, float changeTime, bool showText, string animName, int setMummyType = 1, Vector3 dirVec = new Vector3())
    {
        if (bChange)
        {
            InitChangeMummy();
            mummyType = setMummyType;

            changeMummyStartTime = MTime.time;
            changeMummyTime = Mathf.Max(changeMummyTime,  MTime.time + changeTime);

            // Deactivating then activating, followed by Play from time 0, restarts the animation
            // even if the effect was already showing.
            changeMummyObj.SetActive(false);
            changeMummyObj.SetActive(true);
            changeMummyObj.GetComponent<Animator>().Play(animName, 0, 0.0f);

            myPlayer.avatarComponent.SetAlpha(0.0f);

            Vector3 scaleVec = changeMummyObj.transform.localScale;

            // A negative dirVec.x mirrors the effect on x; the default zero vector leaves it
            // facing positive x.
            if ((dirVec.x< 0.0f) && (changeMummyObj != null))
            {
                scaleVec.x = -Mathf.Abs(scaleVec.x);
            }
            else
            {
                scaleVec.x = Mathf.Abs(scaleVec.x);
            }
            changeMummyObj.transform.localScale = scaleVec;
            

        }
        else
        {
            if (changeMummyObj != null)
            {
                changeMummyObj.SetActive(false);
            }

            myPlayer.avatarComponent.SetAlpha(1.0f);
        }
        

        // The text is shown whether the transformation is being turned on or off.
        if (showText)
        {
            myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2423), false, 0.0f, -30.0f, 0, 2.0f);
        }
    }

    /// <summary>
    /// Advances the transformation by time since start. Type 1, with changeTime 3: struggle at 1.0
    /// s, disappear at 2.4 s, off at 3.0 s. Type 2, with debuffTime 3: hit at 0.75 s, struggle at
    /// 1.75 s, disappear at 2.4 s, off at 3.0 s. In type 2 the end and disappear checks come first,
    /// so they override the later stages.
    /// </summary>
    private void UpdateChangeMummy()
    {
        if (changeMummyTime >= 0.0f)
        {
            if (mummyType == 1)
            {
                if ((changeMummyStartTime >= 0.0f) && (changeMummyStartTime + 1.0f < MTime.time))
                {
                    changeMummyStartTime = -1.0f;

                    changeMummyObj.GetComponent<Animator>().Play("Specialemode_Obstruction_Bandage_03_Struggle_Mummy_EF", 0, 0.0f);
                }
                else
                if (changeMummyTime < MTime.time)
                {
                    changeMummyTime = -1.0f;

                    ChangeMummy(false, 0.0f, false, string.Empty);
                }
                else if (changeMummyTime - 0.6f < MTime.time)
                {
                    string disappearMummyName = "Specialemode_Obstruction_Bandage_04_Disappear_Mummy_EF";
                    Animator mummyAnim = changeMummyObj.GetComponent<Animator>();
                    // The IsName check stops Play from restarting the disappear clip every frame
                    // in the last 0.6 s, and also shows the text once.
                    if (!mummyAnim.GetCurrentAnimatorStateInfo(0).IsName(disappearMummyName))
                    {
                        changeMummyObj.GetComponent<Animator>().Play(disappearMummyName, 0, 0.0f);
                        myPlayer.avatarComponent.SetAlpha(1.0f);

                        myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2423), false, 0.0f, -30.0f, 0, 2.0f);
                    }                    
                }
            }
            else if(mummyType == 2)
            {
                if (changeMummyTime < MTime.time)
                {
                    changeMummyTime = -1.0f;

                    ChangeMummy(false, 0.0f, false, string.Empty);
                }
                else if (changeMummyTime - 0.6f < MTime.time)
                {
                    string disappearMummyName = "Specialemode_Obstruction_Bandage_04_Disappear_Mummy_EF";
                    Animator mummyAnim = changeMummyObj.GetComponent<Animator>();
                    if (!mummyAnim.GetCurrentAnimatorStateInfo(0).IsName(disappearMummyName))
                    {
                        changeMummyObj.GetComponent<Animator>().Play(disappearMummyName, 0, 0.0f);
                        myPlayer.avatarComponent.SetAlpha(1.0f);

                        myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2423), false, 0.0f, -30.0f, 0, 2.0f);
                    }
                }
                else
                if (changeMummyStartTime >= 0.0f && changeMummyStartTime + castBandageHitWaitTime + castBandageFlyingTime2 - 0.1f + 1.0f < MTime.time)
                {
                    changeMummyStartTime = -1.0f;
                    changeMummyObj.GetComponent<Animator>().Play("Specialemode_Obstruction_Bandage_03_Struggle_Mummy_EF", 0, 0.0f);
                }
                else if (changeMummyStartTime >= 0.0f && changeMummyStartTime + castBandageHitWaitTime + castBandageFlyingTime2 - 0.1f < MTime.time)
                {
                    string successMummyName = "Specialemode_Obstruction_Bandage_02_Hit_Mummy_EF";
                    Animator mummyAnim = changeMummyObj.GetComponent<Animator>();
                    if (!mummyAnim.GetCurrentAnimatorStateInfo(0).IsName(successMummyName))
                    {
                        changeMummyObj.GetComponent<Animator>().Play(successMummyName, 0, 0.0f);

                        myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2421), false, 0.0f, 0.0f, 0, 1.0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when a tackle table has been assigned.
    /// </summary>
    public bool CheckTackleSkill()
    {
        if (tackleFunctionTable != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs the cast timeline, then the angry phase and its scheduling. The cast goes: bandage
    /// flight (castBandageFlyingTime), wrap the target, wait castBandageHitWaitTime, caster flight
    /// (castBandageFlyingTime2), knock the ball loose.
    /// </summary>
    private void UpdateAngryMummy()
    {
        if (stunFunctionTable == null)
        {
            return;
        }

        if (castBandageStartTime >= 0.0f)
        {
            if (castBandageFlyStartTime < 0.0f)
            {
                // bezierVal is the elapsed fraction of the flight, clamped to 0..1. Sin(t*pi/2)
                // eases out, so halfway through the time the trail is about 0.707 of the way
                // there.
                float bezierVal = 1.0f - Mathf.Clamp((castBandageStartTime + castBandageFlyingTime - MTime.time) / castBandageFlyingTime, 0.0f, 1.0f);
                Vector3 curBezierPos = Vector3.zero;
                float sinVal = Mathf.Sin(bezierVal * Mathf.PI / 2.0f);
                curBezierPos.x = ((castBandageDestPos.x - castBandageStartPos.x) * sinVal) + castBandageStartPos.x;
                curBezierPos.y = ((castBandageDestPos.y - castBandageStartPos.y) * sinVal) + castBandageStartPos.y;
                curBezierPos.z = ((castBandageDestPos.z - castBandageStartPos.z) * sinVal) + castBandageStartPos.z;

                // The trail is drawn 10 units above the converted field position.
                castBandageFlyEffectObj.transform.localPosition = myPlayer.ball.ConvertFieldPosition(curBezierPos) + new Vector3(0.0f, 10.0f, 0.0f);
            }

            // This stays true for every frame of the hit wait. The wrap is applied only once,
            // because after the first ChangeMummy the target's effect is active.
            if ((castBandageFlyStartTime < 0.0f) && (castBandageStartTime + castBandageFlyingTime < MTime.time))
            {
                MummyPlayer targetMummy = null;
                if (castBandageTargetPlayer != null)
                {
                    targetMummy = castBandageTargetPlayer.GetSpecialPlayer<MummyPlayer>();
                }
                
                // The wrap is applied only when the target is itself a mummy player.
                if (targetMummy != null)
                {
                    if ((targetMummy.changeMummyObj == null) || (!targetMummy.changeMummyObj.activeSelf))
                    {
                        // 넘어지고 붕대 감기...
                        float debuffTime = castBandageTargetPlayer.SetSpecialDebuff(stunFunctionTable, -1.0f);
                        
                        // The three timing arguments are (debuffTime - 0.85) - start, 0.85 and
                        // start, where start = Max(0, debuffTime - 1.85). For debuffTime 3: 1.0,
                        // 0.85, 1.15. For debuffTime 1.5: 0.65, 0.85, 0. The destination is 5 m
                        // along the cast direction.
                        castBandageTargetPlayer.SetSpecailState(65536u, debuffTime);

                        float invincibleTime = 0.85f;
                        float invincibleStartTime = Mathf.Max(0.0f, (debuffTime - invincibleTime - 1.0f));
                        castBandageTargetPlayer.SetActionInfo(
                            (debuffTime - invincibleTime) - invincibleStartTime,
                            invincibleTime,
                            invincibleStartTime,
                            true,
                            Player.ACT_FSM.IDLE,
                            Vector3.zero,
                            castBandageTargetPlayer.transform.localPosition + ((castBandageDestPos - castBandageStartPos).normalized * 5.0f * Ball.oneMeter.v),
                            false);

                        // Type-2 transformation on the target for the debuff time, flipped to
                        // match the cast direction.
                        targetMummy.ChangeMummy(true, debuffTime, true, "Specialemode_Obstruction_Bandage_01_Appear_Mummy_EF", 2, (castBandageDestPos - castBandageStartPos));
                        
                        SoundManager.Instance.PlaySound(1201, 0.0f, 1.0f, true, castBandageTargetPos.x, null);
                    }
                }
            }

            // After the hit wait the caster flies to castBandageTargetPos; the 0.35 and 0.5 values
            // go to SetActionInfo.
            if ((castBandageFlyStartTime < 0.0f) && (castBandageStartTime + castBandageFlyingTime + castBandageHitWaitTime < MTime.time))
            {
                castBandageFlyStartTime = MTime.time;

                myPlayer.vectorForPotential = (castBandageDestPos - castBandageStartPos);
                myPlayer.SetActionInfo(castBandageFlyingTime2, 0.0f, castBandageHitWaitTime, true, Player.ACT_FSM.FLY_PLAYER_CATCH, Vector3.zero, castBandageTargetPos, false);
            }
            
            // The caster has landed. castBandageFlyStartTime is left set, but nothing reads it
            // once castBandageStartTime is -1, and the next cast resets it.
            if ((castBandageFlyStartTime >= 0.0f) && (castBandageFlyStartTime + castBandageFlyingTime2 < MTime.time))
            {
                if ((castBandageTargetPlayer != null) && castBandageTargetPlayer.bOwnBall)
                {
                    // 공 떨어지기 ..
                    castBandageTargetPlayer.LooseBall(3, 3.0f * Ball.oneMeter.v, 30.0f, castBandageTargetPlayer.currentAvatarDirection, castBandageTargetPlayer, 0.0f, false);
                }
                
                castBandageTargetPlayer = null;

                castBandageFlyEffectObj.SetActive(false);
                castBandageStartTime = -1.0f;
            }
        }

        // The angry phase ends early if this player gets the ball.
        if (angryEffectPlayTime >= 0.0f)
        {
            if (myPlayer.bOwnBall || (angryEffectPlayTime < MTime.time))
            {
                angryEffectPlayTime = -1.0f;
                ShowAngryEffect(false, 0.0f);
            }
        }

        // A new angry phase is scheduled only when no cast, angry phase or schedule exists, at a
        // random interval from the stun table.
        if ((castBandageStartTime < 0.0f) && (angryEffectPlayTime < 0.0f) && (nextAngryTime < 0.0f))
        {
            nextAngryTime = MTime.time + UnityEngine.Random.Range(stunFunctionTable.obstcleIntervalMin, stunFunctionTable.obstcleIntervalMax);
        }

        if ((nextAngryTime >= 0.0f) && (nextAngryTime < MTime.time))
        {
            // While this player holds the ball, the scheduled time is kept, so the phase starts on
            // the first frame without the ball.
            if (!myPlayer.bOwnBall)
            {
                nextAngryTime = -1.0f;

                ShowAngryEffect(true, stunFunctionTable.holdingTime);

                SoundManager.Instance.PlaySound(1199, 0.0f, 1.0f, true, myPlayer.transform.localPosition.x, null);
            }
        }
    }

    /// <summary>
    /// Created once, parented to the face object so it follows it. The stun table's scale is
    /// divided by 100.
    /// </summary>
    private void InitAngryEffect()
    {
        if (angryEffectObject == null)
        {
            angryEffectObject = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_FrankenSteam_EF") as GameObject;
            angryEffectObject = UnityEngine.Object.Instantiate(angryEffectObject) as GameObject;
            angryEffectObject.transform.parent = myPlayer.avatarComponent.GetFaceObject().transform;
            angryEffectObject.transform.localPosition = Vector3.zero;
            angryEffectObject.transform.localScale = Vector3.one * stunFunctionTable.scale * 0.01f;
            angryEffectObject.transform.localRotation = Quaternion.identity;

            angryEffectObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Showing extends the end to Max(current end, now + showTime). Hiding does not touch the
    /// timer; callers clear it.
    /// </summary>
    private void ShowAngryEffect(bool bShow, float showTime)
    {
        if (bShow)
        {
            InitAngryEffect();
            angryEffectPlayTime = Mathf.Max(angryEffectPlayTime, MTime.time + showTime);
            angryEffectObject.SetActive(true);
        }
        else
        {
            if (angryEffectObject != null)
            {
                angryEffectObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// True from the start of an angry phase until UpdateAngryMummy clears the timer.
    /// </summary>
    public bool IsAngryMummy()
    {
        return (angryEffectPlayTime >= 0.0f);
    }

    public void UpdateAttackAI()
    {
        UpdateAngryAI();
    }

    public void UpdateDefenseAI()
    {
        UpdateAngryAI();
    }

    /// <summary>
    /// Chooses what the angry mummy does. An opponent within damageRange triggers a cast; otherwise
    /// it moves toward the closest eligible opponent; otherwise, if idle, it wanders to a random
    /// point in its move rect.
    /// </summary>
    private void UpdateAngryAI()
    {
        Rect moveRect = new Rect();
        myPlayer.GetMoveBoundRect(ref moveRect);

        Player[] targetPlayers = null;
        // Opponents are myPlayer.enemy for this team and myPlayer.player for the other.
        if (myPlayer.bMyTeam)
        {
            targetPlayers = myPlayer.enemy;
        }
        else
        {
            targetPlayers = myPlayer.player;
        }

        Player nearestPlayer = null;
        Player fartestPlayer = null;
        float nearestDistance = float.MaxValue;
        Vector2 playerPos2d = Vector2.zero;

        // Squared, so it can be compared with sqrMagnitude without a square root. A damageRange of
        // 2 gives (2 * oneMeter)^2.
        float minDistance = stunFunctionTable.damageRange * Ball.oneMeter.v;
        minDistance *= minDistance;

        // Only the first 11 entries are scanned; goalkeepers, players outside the move rect
        // (checked on x,z) and players with state 98304 are skipped.
        for (int i = 0; i < 11; ++i)
        {
            Player targetPlayer = targetPlayers[i];
            if (targetPlayer.myPositionType == Player.PositionType.GOALKEEPER)
            {
                continue;
            }

            playerPos2d.x = targetPlayer.transform.localPosition.x;
            playerPos2d.y = targetPlayer.transform.localPosition.z;
            if (moveRect.Contains(playerPos2d))
            {
                float distance = (targetPlayer.transform.localPosition - myPlayer.transform.localPosition).sqrMagnitude;

                if (targetPlayer.IsSpecailState(98304u))
                {
                    continue;
                }

                // The first opponent found in range wins and the loop stops, so nearestPlayer is
                // the first in range in array order, not the closest.
                if (distance < minDistance)
                {
                    fartestPlayer = null;

                    nearestPlayer = targetPlayer;

                    break;
                }
                else
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    fartestPlayer = targetPlayer;
                }
            }
        }

        // Starts a cast. Everything after this is driven frame by frame by UpdateAngryMummy.
        if (nearestPlayer != null)
        {
            // 스턴 시키기..
            castBandageStartTime = MTime.time;
            castBandageFlyStartTime = -1.0f;
            castBandageStartPos = myPlayer.transform.localPosition;
            castBandageDestPos = nearestPlayer.transform.localPosition;

            // Travel time grows with distance; 200 units give 0.6 s.
            castBandageFlyingTime = (castBandageStartPos - castBandageDestPos).magnitude * 0.003f;

            castBandageTargetPlayer = nearestPlayer;
            // One meter short of the target, back toward the caster.
            castBandageTargetPos = castBandageDestPos + ((castBandageStartPos - castBandageDestPos).normalized * 1.0f * (float)Ball.oneMeter);

            // Ends the angry phase on the next UpdateAngryMummy, while the cast keeps UpdateFace
            // red.
            angryEffectPlayTime = 0.0f;

            float debuffTime = nearestPlayer.SetSpecialDebuff(stunFunctionTable, -1.0f);

            nearestPlayer.SetSpecailState(65536u, debuffTime);

            // The target is held IDLE at its own position with debuffTime as the first timing
            // argument, from the moment of the cast.
            nearestPlayer.SetActionInfo(
                debuffTime,
                0.0f,
                0.0f,
                true,
                Player.ACT_FSM.IDLE,
                Vector3.zero,
                nearestPlayer.transform.localPosition,
                false);

            myPlayer.vectorForPotential = (castBandageDestPos - castBandageStartPos);
            // The caster gets an IDLE_DIR action lasting the bandage flight plus 1 s, pointed
            // along the cast through vectorForPotential.
            myPlayer.SetActionInfo(castBandageFlyingTime + 1.0f, 0.0f, 0.0f, true, Player.ACT_FSM.IDLE_DIR, Vector3.zero, myPlayer.transform.localPosition, false);
            
            myPlayer.PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2363), false, 0.0f, 0.0f, 0, 1.0f);
            
            SoundManager.Instance.PlaySound(1200, 0.0f, 1.0f, true, myPlayer.transform.localPosition.x, null);

            // Trail effect is created once under ObjectManager and reused; toggling restarts it at
            // the caster, 10 units up.
            if (castBandageFlyEffectObj == null)
            {
                castBandageFlyEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Bandage_trail_EF") as GameObject;
                castBandageFlyEffectObj = UnityEngine.Object.Instantiate(castBandageFlyEffectObj) as GameObject;
                castBandageFlyEffectObj.name = "bandage_trail";
                castBandageFlyEffectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
                castBandageFlyEffectObj.transform.localPosition = Vector3.zero;
                castBandageFlyEffectObj.transform.localScale = Vector3.one;
                castBandageFlyEffectObj.transform.localRotation = Quaternion.identity;

                castBandageFlyEffectObj.SetActive(false);
            }

            castBandageFlyEffectObj.SetActive(false);
            castBandageFlyEffectObj.SetActive(true);
            castBandageFlyEffectObj.transform.localPosition = myPlayer.ball.ConvertFieldPosition(myPlayer.transform.localPosition) + new Vector3(0.0f, 10.0f, 0.0f);
        }
        else if (fartestPlayer != null)
        {
            // 다가가기 ...
            myPlayer.Set_DestXZ(fartestPlayer.transform.localPosition);
            myPlayer.SetAct(Player.ACT_FSM.MOVE);
        }
        else
        if(myPlayer.actFSM == Player.ACT_FSM.IDLE )
        {
            // The rect's x and y are used as world x and z for a random point inside it.
            myPlayer.Set_DestXZ(new Vector3(moveRect.x + UnityEngine.Random.Range( 0.0f, moveRect.width ) , 0.0f,  moveRect.y +  UnityEngine.Random.Range( 0.0f, moveRect.height ) ));
            myPlayer.SetAct(Player.ACT_FSM.MOVE);
        }

    }
}
