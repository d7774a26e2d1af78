/*
 * Keeps one player's facing animation, minimap marker, formation targets and playing side in step.
 * UpdateFaceDirection takes a clip, flip and direction from GetActionClipAndDirInfo. It applies
 * them to the live avatar and its clone avatars, or, in multi-game mode outside set state, stores
 * them in the multiGame and multiClone fields instead. UpdateMiniPlayerInfo maps the player's
 * field position through the ball's rate functions into minimap coordinates and places clones
 * relative to the player's marker. The formation getters add per-player tactic offsets to base
 * formation values that UpdateAttackDirectionFormation has scaled and mirrored for the current
 * side.
 */
using UnityEngine;

public partial class Player : MonoBehaviour
{
    /// <summary>
    /// Recomputes the wanted clip, flip and direction, then applies them unless a hold or throttle
    /// blocks the change. GetActionClipAndDirInfo receives actFSM, actionState, actionTime and
    /// actionDestPos by ref, so that call may also rewrite those fields.
    /// </summary>
    public void UpdateFaceDirection(bool bDirBallDestPos)
    {
        if (avatarComponent == null)
        {
            return;
        }
        // These defaults stand if GetActionClipAndDirInfo leaves its outputs untouched; dir starts
        // negative.
        bool depthGreater = false;
        string clipName = string.Empty;
        bool bFlipX = false;
        int dir = -1;
        GetActionClipAndDirInfo(false, bDirBallDestPos, ref depthGreater, ref clipName, ref bFlipX, ref actFSM, ref actionState, ref actionTime, ref actionDestPos, ref dir);

        string curClipName = avatarComponent.clipName;
        // In multi-game mode outside set state the avatar component is not driven, so the clip
        // last stored in multiGameAvatarAnim is compared instead.
        if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
        {
            curClipName = multiGameAvatarAnim;
        }

        // Two cases skip the change. In the first, keepDirectionAnimation is set,
        // lastChangeFaceDirectionTime is still ahead of now and the current clip is not an idle
        // one, so the time acts as a hold-until mark. In the second, the new clip is idle and too
        // little time has passed: with the last change at 10.0 and a minimum of 0.3, a call at
        // 10.2 is skipped and one at 10.4 applies.
        if (keepDirectionAnimation && lastChangeFaceDirectionTime > MTime.time && !curClipName.Contains("Idle_"))
        {
        }
        else if (clipName.Contains("Idle_") && (lastChangeFaceDirectionTime + minChangeFaceDirectionUpdateTime) >= MTime.time)
        {
        }
        else
        {
            // Applying a change ends any hold and restamps the time, which restarts the idle
            // throttle window above.
            keepDirectionAnimation = false;

            lastChangeFaceDirectionTime = MTime.time;
            avatarDir = dir;

            if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
            {
                multiGameAvatarAnim = clipName;
                multiGameFlip = bFlipX;
            }
            else
            {
                // The second argument is true when dir is negative or the avatar already plays
                // this clip.
                avatarComponent.SetFlipX(bFlipX, dir < 0 || avatarComponent.clipName == clipName);
                avatarComponent.ChangeAnimation(clipName, true);
            }

            // The low-stamina sprite is flipped opposite to the avatar, so it always receives
            // !bFlipX.
            if (lowStaminaAnimatedSprite.gameObject.activeSelf)
            {
                if (bFlipX)
                {
                    lowStaminaAnimatedSprite.FlipX(false);
                }
                else
                {
                    lowStaminaAnimatedSprite.FlipX(true);
                }
            }

            for (int i = 0; i < playerCloneAvatarList.Count; i++)
            {
                PlayerCloneAvatar pca = playerCloneAvatarList[i];
                bool isShowCloneAvatar = false;
                // In multi-game mode clone visibility comes from the shared multiShowCloneAvatar
                // flag; otherwise it comes from each clone object's own active state.
                if (MultiGameManager.IsMultiGame())
                {
                    isShowCloneAvatar = multiShowCloneAvatar;
                }
                else
                {
                    isShowCloneAvatar = pca.miniPlayerCloneObj != null && pca.miniPlayerCloneObj.activeSelf;
                }

                // Only visible clones that are not fading out and not locked with bDontChangeAnim
                // follow the new clip.
                if (pca.miniPlayerCloneObj != null && isShowCloneAvatar && pca.cloneFadeOut <= 0 && !pca.bDontChangeAnim)
                {
                    if (!MultiGameManager.IsMultiGame())
                    {
                        // A nonzero intForPotential overrides the player's flip for clones:
                        // positive flips them and negative does not. Zero keeps them mirroring
                        // bFlipX.
                        if (intForPotential == 0)
                        {
                            pca.avatarCloneComponent.SetFlipX(bFlipX, dir < 0);
                        }
                        else
                        {
                            pca.avatarCloneComponent.SetFlipX(intForPotential > 0, dir < 0);
                        }
                        pca.avatarCloneComponent.ChangeAnimation(clipName, true);
                    }
                    else
                    {
                        // Every eligible clone writes the same shared fields, so the values they
                        // hold do not depend on which clone is last.
                        if (intForPotential == 0)
                        {
                            multiCloneAvatarFlipX = bFlipX;
                        }
                        else
                        {
                            multiCloneAvatarFlipX = intForPotential > 0;
                        }
                        multiCloneAvatarAnim = clipName;
                    }
                }
            }

            // ballDepthGreater changes only when a face change was applied, not on skipped calls.
            ballDepthGreater = depthGreater;
        }
    }

    /// <summary>
    /// Returns the cached minimap position only when checkMulti is set and a multi-game is running;
    /// otherwise it returns the marker's live local position.
    /// </summary>
    public Vector3 GetMiniPlayerObjPos(bool checkMulti = false)
    {
        if (checkMulti && MultiGameManager.IsMultiGame())
        {
            return multiGameMiniObjPos;
        }
        else
        {
            return miniPlayerObj.transform.localPosition;
        }
    }

    /// <summary>
    /// Converts the player's local position to field rates and back into a minimap point with a
    /// depth value. The marker's z is 40 + depth * 10, so a depth of 0.5 gives z 45. The result is
    /// cached in multiGameMiniObjPos in both modes, but it is written to the transform only outside
    /// multi-game.
    /// </summary>
    public void UpdateMiniPlayerInfo()
    {
        float xrate;
        float yrate;
        float fieldAngle;

        ball.GetFieldRateByPos(gameObject.transform.localPosition, out xrate, out yrate, out fieldAngle);

        float depth = 0.0f;
        Vector3 pos = ball.CalcFieldPositionByRate(xrate, yrate, out depth);

        // Rotation is reset on every call, so any rotation set elsewhere does not persist on the
        // marker.
        miniPlayerObj.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        multiGameMiniObjPos = new Vector3(pos.x, pos.y + miniPlayerObjHeight, 40.0f + depth * 10.0f);
        if (MultiGameManager.IsMultiGame())
        {
            // Only the ball's owner refreshes the mini ball, so the ball marker updates together
            // with its carrier.
            if (ball.owner == this)
            {
                ball.UpdateMiniBallInfo();
            }

            // In multi-game mode only the first clone is placed, and its position goes into
            // multiCloneAvatarPos rather than onto a transform.
            if (playerCloneAvatarList.Count > 0)
            {
                PlayerCloneAvatar pca = playerCloneAvatarList[0];
                if (pca.miniPlayerCloneObj != null && multiShowCloneAvatar)
                {
                    ball.GetFieldRateByPos(pca.clonePlayerPos, out xrate, out yrate, out fieldAngle);

                    pos = ball.CalcFieldPositionByRate(xrate, yrate, out depth);
                    Vector3 thisPos = GetMiniPlayerObjPos(true);
                    // The clone's minimap point is made relative to the player's marker and
                    // divided by the marker's scale, giving an offset in the marker's scaled local
                    // space. A clone at (30,20) with the marker at (10,10) and scale 0.5 becomes
                    // (40,20).
                    pos.x -= thisPos.x;
                    pos.y -= thisPos.y;

                    pos.x /= miniPlayerObj.transform.localScale.x;
                    pos.y /= miniPlayerObj.transform.localScale.y;

                    // Depth is made relative to the marker's z but is not divided by scale.
                    float cloneDepth = 40.0f + depth * 10.0f - thisPos.z;

                    multiCloneAvatarPos = new Vector3(pos.x, pos.y, cloneDepth);
                }
            }
        }
        else
        {
            miniPlayerObj.transform.localPosition = multiGameMiniObjPos;
            if (ball.owner == this)
            {
                ball.UpdateMiniBallInfo();
            }

            // Same relative placement as the multi-game branch, but applied to every active
            // clone's transform and measured against the live marker transform.
            for (int i = 0; i < playerCloneAvatarList.Count; i++)
            {
                PlayerCloneAvatar pca = playerCloneAvatarList[i];
                if (pca.miniPlayerCloneObj != null && pca.miniPlayerCloneObj.activeSelf)
                {
                    ball.GetFieldRateByPos(pca.clonePlayerPos, out xrate, out yrate, out fieldAngle);

                    pos = ball.CalcFieldPositionByRate(xrate, yrate, out depth);
                    pos.x -= miniPlayerObj.transform.localPosition.x;
                    pos.y -= miniPlayerObj.transform.localPosition.y;

                    pos.x /= miniPlayerObj.transform.localScale.x;
                    pos.y /= miniPlayerObj.transform.localScale.y;

                    float cloneDepth = 40.0f + depth * 10.0f - miniPlayerObj.transform.localPosition.z;

                    pca.miniPlayerCloneObj.transform.localPosition = new Vector3(pos.x, pos.y, cloneDepth);
                    pca.miniPlayerCloneObj.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                }
            }

            // The enlarged face is used only during the celebration action when the last goal's
            // team flag matches this player's team.
            if (actFSM == ACT_FSM.CELEBRATION_TIME && GameManager.Instance.lastGoalInTeamIsMyTeam == bMyTeam)
            {
                UpdateMiniPlayerScale(true);
            }
            else
            {
                UpdateMiniPlayerScale(false);
            }

            // Passes the marker's position and the fraction stamina_now / stamina_max to the
            // minimap's stamina bar for this team slot.
            GameManager.Instance.m_MiniMapPlay.UpdateStaminaBar_AllPlayer(bMyTeam, nMyIndex, miniPlayerObj.transform.localPosition, playerInfo.stamina_now / playerInfo.stamina_max);
        }
    }

    /// <summary>
    /// Sizes the minimap marker and the head part of the avatar and clones. It does nothing without
    /// an avatar or in multi-game mode outside set state.
    /// </summary>
    public void UpdateMiniPlayerScale(bool bBigFace)
    {
        if (avatarComponent == null)
        {
            return;
        }
        if (MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
        {
            return;
        }

        // Scale is 0.5 × playerScaleMul × card scale × 0.01 on x and y; a card scale of 100 with a
        // multiplier of 1 gives 0.5.
        miniPlayerObj.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f) * ZoomCameraController.playerScaleMul * playerInfo.tableOriginCardInfo.scale * 0.01f;
        if (bBigFace)
        {
            // Big-face mode multiplies part 5's head scale by 1.3 and lifts it by 5. Normal mode
            // uses the base scale and a y offset that depends on whether the player is a
            // goalkeeper.
            avatarComponent.ChangeScale(5, ZoomCameraController.headScaleMul * 1.3f);
            avatarComponent.ChangeOffset(5, new Vector3(0, 5, 0));
        }
        else
        {
            avatarComponent.ChangeScale(5, ZoomCameraController.headScaleMul);
            avatarComponent.ChangeOffset(5, new Vector3(0.0f, myPositionType == PositionType.GOALKEEPER ? ZoomCameraController.headOffsetYForGoalKeeper : ZoomCameraController.headOffsetY, 0));
        }

        // Active clones always get the normal head scale and offset, even when the player is in
        // big-face mode.
        for (int i = 0; i < playerCloneAvatarList.Count; i++)
        {
            PlayerCloneAvatar pca = playerCloneAvatarList[i];
            if (pca.miniPlayerCloneObj != null && pca.miniPlayerCloneObj.activeSelf)
            {
                pca.avatarCloneComponent.ChangeScale(5, ZoomCameraController.headScaleMul);
                pca.avatarCloneComponent.ChangeOffset(5, new Vector3(0.0f, myPositionType == PositionType.GOALKEEPER ? ZoomCameraController.headOffsetYForGoalKeeper : ZoomCameraController.headOffsetY, 0));
            }
        }
        // Each special-player component present re-applies its own face after the scale change.
        BombPlayer bombP = this.GetSpecialPlayer<BombPlayer>();
        if (bombP != null)
        {
            bombP.UpdateFace();
        }
        FrankenPlayer frankenP = this.GetSpecialPlayer<FrankenPlayer>();
        if (frankenP != null)
        {
            frankenP.UpdateFace();
        }

        MummyPlayer mummyP = this.GetSpecialPlayer<MummyPlayer>();
        if (mummyP != null)
        {
            mummyP.UpdateFace();
        }

        PharaohPlayer pharaohP = this.GetSpecialPlayer<PharaohPlayer>();
        if (pharaohP != null)
        {
            pharaohP.UpdateFace();
        }
    }

    /// <summary>
    /// Sets the attacking flag on every member of the player and enemy arrays. The side taken as
    /// attacking follows this instance's bMyTeam, and allDefense turns both sides to defending. A
    /// player whose flag changes is reset to idle first, or to SS_MODE_IDLE while its ssActFSM is
    /// not NONE. Players whose flag is unchanged keep their current action.
    /// </summary>
    public void SetAttack(bool allDefense = false)
    {
        bool teamAttacking = bMyTeam;
        bool enemyTeamAttacking = !bMyTeam;
        if (allDefense)
        {
            teamAttacking = false;
            enemyTeamAttacking = false;
        }

        for (int i = 0; i < player.Length; ++i)
        {
            if (player[i].bAttacking != teamAttacking)
            {
                if (player[i].ssActFSM != SS_ACT_FSM.NONE)
                {
                    player[i].SetAct(ACT_FSM.SS_MODE_IDLE);
                }
                else
                {
                    player[i].SetAct(ACT_FSM.IDLE);
                }
            }
            player[i].bAttacking = teamAttacking;
        }

        for (int i = 0; i < enemy.Length; ++i)
        {
            if (enemy[i].bAttacking != enemyTeamAttacking)
            {
                if (enemy[i].ssActFSM != SS_ACT_FSM.NONE)
                {
                    enemy[i].SetAct(ACT_FSM.SS_MODE_IDLE);
                }
                else
                {
                    enemy[i].SetAct(ACT_FSM.IDLE);
                }
            }
            enemy[i].bAttacking = enemyTeamAttacking;
        }
    }

    /// <summary>
    /// Returns the base defense_x plus a tactic offset. The offset is this slot's defensePosX ×
    /// oneMeter × formula value _105905, negated when attacking left; X getters use _105905 and Z
    /// getters use _105901. Example: defensePosX 2, oneMeter 10 and factor 0.5 give 10, or -10 when
    /// attacking left, so a base of 100 yields 90. With no tactics array the base is returned
    /// alone.
    /// </summary>
    public float GetFormationDefenseX()
    {
        float addX = 0.0f;
        TacticsManager.TacticsPlayerInfo[] tpi = null;
        if (bMyTeam)
        {
            tpi = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tpi = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tpi != null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            addX = tpi[nMyIndex].defensePosX * Ball.oneMeter.v * fm._105905.v;
            if (bAttackDirectionIsLeft)
            {
                addX = -addX;
            }
        }

        return formation.defense_x + addX;
    }

    /// <summary>
    /// Z counterpart of the defense getter, using defensePosY, formula value _105901 and base
    /// defense_z.
    /// </summary>
    public float GetFormationDefenseZ()
    {
        float addZ = 0.0f;
        TacticsManager.TacticsPlayerInfo[] tpi = null;
        if (bMyTeam)
        {
            tpi = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tpi = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tpi != null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            addZ = tpi[nMyIndex].defensePosY * Ball.oneMeter.v * fm._105901.v;
            if (bAttackDirectionIsLeft)
            {
                addZ = -addZ;
            }
        }

        return formation.defense_z + addZ;
    }

    /// <summary>
    /// Same defense-based offset as GetFormationDefenseX, added to move_defense_x instead.
    /// </summary>
    public float GetFormationMoveDefenseX()
    {
        float addX = 0.0f;
        TacticsManager.TacticsPlayerInfo[] tpi = null;
        if (bMyTeam)
        {
            tpi = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tpi = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tpi != null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            addX = tpi[nMyIndex].defensePosX * Ball.oneMeter.v * fm._105905.v;
            if (bAttackDirectionIsLeft)
            {
                addX = -addX;
            }
        }

        return formation.move_defense_x + addX;
    }

    /// <summary>
    /// Same defensePosY offset, added to move_defense_z.
    /// </summary>
    public float GetFormationMoveDefenseZ()
    {
        float addZ = 0.0f;
        TacticsManager.TacticsPlayerInfo[] tpi = null;
        if (bMyTeam)
        {
            tpi = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tpi = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tpi != null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            addZ = tpi[nMyIndex].defensePosY * Ball.oneMeter.v * fm._105901.v;
            if (bAttackDirectionIsLeft)
            {
                addZ = -addZ;
            }
        }

        return formation.move_defense_z + addZ;
    }

    /// <summary>
    /// Uses the attack tactic offset attackPosX on top of move_attack_x, which
    /// AddAttackMoveBasePosX can shift.
    /// </summary>
    public float GetFormationMoveAttackX()
    {
        float addX = 0.0f;
        TacticsManager.TacticsPlayerInfo[] tpi = null;
        if (bMyTeam)
        {
            tpi = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tpi = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tpi != null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            addX = tpi[nMyIndex].attackPosX * Ball.oneMeter.v * fm._105905.v;
            if (bAttackDirectionIsLeft)
            {
                addX = -addX;
            }
        }

        return formation.move_attack_x + addX;
    }

    /// <summary>
    /// Uses the attack tactic offset attackPosY on top of move_attack_z.
    /// </summary>
    public float GetFormationMoveAttackZ()
    {
        float addZ = 0.0f;
        TacticsManager.TacticsPlayerInfo[] tpi = null;
        if (bMyTeam)
        {
            tpi = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tpi = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tpi != null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            addZ = tpi[nMyIndex].attackPosY * Ball.oneMeter.v * fm._105901.v;
            if (bAttackDirectionIsLeft)
            {
                addZ = -addZ;
            }
        }

        return formation.move_attack_z + addZ;
    }

    /// <summary>
    /// Adds the defense offset to init_x. GetFormationInitAttackX uses the same base with the
    /// attack offset, so the two differ only by their tactic term.
    /// </summary>
    public float GetFormationInitDefenseX()
    {
        float addX = 0.0f;
        TacticsManager.TacticsPlayerInfo[] tpi = null;
        if (bMyTeam)
        {
            tpi = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tpi = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tpi != null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            addX = tpi[nMyIndex].defensePosX * Ball.oneMeter.v * fm._105905.v;
            if (bAttackDirectionIsLeft)
            {
                addX = -addX;
            }
        }

        return formation.init_x + addX;
    }

    /// <summary>
    /// Adds the defense offset to init_z.
    /// </summary>
    public float GetFormationInitDefenseZ()
    {
        float addZ = 0.0f;
        TacticsManager.TacticsPlayerInfo[] tpi = null;
        if (bMyTeam)
        {
            tpi = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tpi = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tpi != null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            addZ = tpi[nMyIndex].defensePosY * Ball.oneMeter.v * fm._105901.v;
            if (bAttackDirectionIsLeft)
            {
                addZ = -addZ;
            }
        }

        return formation.init_z + addZ;
    }

    /// <summary>
    /// Adds the attack offset to the shared init_x base.
    /// </summary>
    public float GetFormationInitAttackX()
    {
        float addX = 0.0f;
        TacticsManager.TacticsPlayerInfo[] tpi = null;
        if (bMyTeam)
        {
            tpi = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tpi = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tpi != null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            addX = tpi[nMyIndex].attackPosX * Ball.oneMeter.v * fm._105905.v;
            if (bAttackDirectionIsLeft)
            {
                addX = -addX;
            }
        }

        return formation.init_x + addX;
    }

    /// <summary>
    /// Adds the attack offset to the shared init_z base.
    /// </summary>
    public float GetFormationInitAttackZ()
    {
        float addZ = 0.0f;
        TacticsManager.TacticsPlayerInfo[] tpi = null;
        if (bMyTeam)
        {
            tpi = TacticsManager.Instance.myTacticsPlayerInfo;
        }
        else
        {
            tpi = TacticsManager.Instance.enemyTacticsPlayerInfo;
        }

        if (tpi != null)
        {
            FormulaValue fm = GameManager.Instance.fm;
            addZ = tpi[nMyIndex].attackPosY * Ball.oneMeter.v * fm._105901.v;
            if (bAttackDirectionIsLeft)
            {
                addZ = -addZ;
            }
        }

        return formation.init_z + addZ;
    }

    /// <summary>
    /// Shifts the attack move base in the direction of play: with move_attack_x at 50 and moveX 5,
    /// it becomes 45 when attacking left and 55 otherwise. The shift lasts until
    /// UpdateAttackDirectionFormation overwrites the value.
    /// </summary>
    public void AddAttackMoveBasePosX(float moveX)
    {
        if (bAttackDirectionIsLeft)
        {
            formation.move_attack_x -= moveX;
        }
        else
        {
            formation.move_attack_x += moveX;
        }
    }

    /// <summary>
    /// Copies a formation table entry into this player, converting meter values with oneMeter.
    /// Position values keep their sign when attacking left and are negated otherwise: init_x 3 with
    /// oneMeter 10 becomes 30 or -30. Boundary values and noBallCoverRangeHalfZ are never negated.
    /// Afterwards the avatar flip is set to match the side.
    /// </summary>
    public void UpdateAttackDirectionFormation(bool setValue, GameManager.Formation _formation)
    {
        bAttackDirectionIsLeft = setValue;

        formation.index = _formation.index;
        formation.formation = _formation.formation;
        formation.playerIndex = _formation.playerIndex;
        formation.position = _formation.position;
        formation.noBallCoverRangeHalfZ = _formation.noBallCoverRangeHalfZ * Ball.oneMeter.v;

        if (bAttackDirectionIsLeft)
        {
            formation.init_x = _formation.init_x * Ball.oneMeter.v;
            formation.init_z = _formation.init_z * Ball.oneMeter.v;
            formation.defense_x = _formation.defense_x * Ball.oneMeter.v;
            formation.defense_z = _formation.defense_z * Ball.oneMeter.v;
            formation.defense_boundary_x = _formation.defense_boundary_x * Ball.oneMeter.v;
            formation.defense_boundary_z = _formation.defense_boundary_z * Ball.oneMeter.v;
            formation.move_attack_x = _formation.move_attack_x * Ball.oneMeter.v;
            formation.move_attack_z = _formation.move_attack_z * Ball.oneMeter.v;
            formation.move_defense_x = _formation.move_defense_x * Ball.oneMeter.v;
            formation.move_defense_z = _formation.move_defense_z * Ball.oneMeter.v;
            formation.move_attack_boundary_x = _formation.move_attack_boundary_x * Ball.oneMeter.v;
            formation.move_attack_boundary_z = _formation.move_attack_boundary_z * Ball.oneMeter.v;
            formation.move_defense_boundary_x = _formation.move_defense_boundary_x * Ball.oneMeter.v;
            formation.move_defense_boundary_z = _formation.move_defense_boundary_z * Ball.oneMeter.v;
        }
        else
        {
            formation.init_x = -_formation.init_x * Ball.oneMeter.v;
            formation.init_z = -_formation.init_z * Ball.oneMeter.v;
            formation.defense_x = -_formation.defense_x * Ball.oneMeter.v;
            formation.defense_z = -_formation.defense_z * Ball.oneMeter.v;
            formation.defense_boundary_x = _formation.defense_boundary_x * Ball.oneMeter.v;
            formation.defense_boundary_z = _formation.defense_boundary_z * Ball.oneMeter.v;
            formation.move_attack_x = -_formation.move_attack_x * Ball.oneMeter.v;
            formation.move_attack_z = -_formation.move_attack_z * Ball.oneMeter.v;
            formation.move_defense_x = -_formation.move_defense_x * Ball.oneMeter.v;
            formation.move_defense_z = -_formation.move_defense_z * Ball.oneMeter.v;
            formation.move_attack_boundary_x = _formation.move_attack_boundary_x * Ball.oneMeter.v;
            formation.move_attack_boundary_z = _formation.move_attack_boundary_z * Ball.oneMeter.v;
            formation.move_defense_boundary_x = _formation.move_defense_boundary_x * Ball.oneMeter.v;
            formation.move_defense_boundary_z = _formation.move_defense_boundary_z * Ball.oneMeter.v;
        }

        if (avatarComponent != null)
        {
            avatarComponent.SetFlipX(bAttackDirectionIsLeft, true);
        }
    }

    /// <summary>
    /// Loads each slot's formation using the key formation value × 100 + slot index, so formation
    /// 4, slot 2 reads entry 402. The enemy team is always given the opposite side.
    /// </summary>
    public void SetAttackDirection(bool myTeamDirectionIsLeft)
    {
        for (int i = 0; i < player.Length; ++i)
        {
            GameManager.Formation playerFormation = GameManager.Instance.GetFormationTable(GameManager.Instance.myTeamFormation.v * 100 + i);
            player[i].UpdateAttackDirectionFormation(myTeamDirectionIsLeft, playerFormation);
        }

        for (int i = 0; i < enemy.Length; ++i)
        {
            GameManager.Formation enemyFormation = GameManager.Instance.GetFormationTable(GameManager.Instance.enemyTeamFormation.v * 100 + i);
            enemy[i].UpdateAttackDirectionFormation(!myTeamDirectionIsLeft, enemyFormation);
        }
    }

    /// <summary>
    /// Clears the kickoff-kicker flag on every player and enemy. In minimap battle mode it also
    /// ends referee time.
    /// </summary>
    public void SetKickOff(bool kickoff)
    {
        for (int i = 0; i < player.Length; ++i)
        {
            player[i].bKickOffKicker = false;
        }

        for (int i = 0; i < enemy.Length; ++i)
        {
            enemy[i].bKickOffKicker = false;
        }

        if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
        {
            GameManager.Instance.m_MiniMapPlay.bRefereeTime = false;
        }
    }

    /// <summary>
    /// Shows or hides an effect attached to the avatar's face. It is loaded and instantiated only
    /// on the first show, and hiding only deactivates it so later shows reuse the same object.
    /// </summary>
    public void ShowOilGoldBoxEffect(bool bShow)
    {
        if (bShow)
        {
            if (oilGoldBoxEffect == null)
            {
                // The field first holds the loaded prefab and is then replaced by its instance.
                // The first show needs avatarComponent, since its face object becomes the parent.
                oilGoldBoxEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_MoneyBox_charm_EF");
                oilGoldBoxEffect = Instantiate(oilGoldBoxEffect) as GameObject;
                oilGoldBoxEffect.name = "oilgoldbox";
                oilGoldBoxEffect.transform.parent = avatarComponent.GetFaceObject().transform;
                // Placed at a small negative z on the face, created inactive, then switched on by
                // the check below.
                oilGoldBoxEffect.transform.localPosition = new Vector3(0, 0, -0.1f);
                oilGoldBoxEffect.transform.localScale = Vector3.one;
                oilGoldBoxEffect.transform.localRotation = Quaternion.identity;
                oilGoldBoxEffect.SetActive(false);
            }

            if (oilGoldBoxEffect.activeSelf == false)
            {
                oilGoldBoxEffect.SetActive(true);
            }
        }
        else
        {
            if (oilGoldBoxEffect != null && oilGoldBoxEffect.activeSelf)
            {
                oilGoldBoxEffect.SetActive(false);
            }
        }
    }

}
