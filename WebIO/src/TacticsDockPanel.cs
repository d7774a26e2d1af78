/*
 * In-match dock panel for switching among five tactics presets and spending the time, drink and
 * shield boost items. Using an item takes two clicks on its button. The first click makes UseItem
 * select it and show its tooltip. The second click checks injury time, cooldown, gold and
 * remaining uses, then charges the item and starts its cooldown. Update ticks cooldowns and the
 * shield timer in match time and hides finished effects. It also arms the time item once injury
 * time starts and clears the selection when a click misses every item button. The second half
 * resets cooldowns and the shield, and destroying the panel saves the active preset locally and to
 * the server.
 */
using System;
using UnityEngine;

public class TacticsDockPanel : MonoBehaviour
{
    public GameObject tacticsDockPanelObj;
    
    public GameObject timeEffectParentObj;
    
    public ManagerBody managerBody;
    public UIButton[] presetButton;
    public UILabel[] presetLabel;
    public GameObject[] boostItemCoverObj;
    public GameObject[] boostItemRunningObj;
    public UISprite[] boostItemCooldownSprite;
    public GameObject[] boostItemTooltipObj;
    public Camera nguiCamera;
    public UISprite boostTimeItemTooltipSprite;
    public GameObject timeDisableObj;
    public GameObject drinkDisableObj;
    public GameObject shieldDisableObj;
    public UISprite timeRemainBgSprite;
    public UISprite timeRemainCountSprite;
    public UILabel timeRemainCountLabel;
    public UISprite drinkRemainBgSprite;
    public UISprite drinkRemainCountSprite;
    public UILabel drinkRemainCountLabel;
    public UISprite shieldRemainBgSprite;
    public UISprite shieldRemainCountSprite;
    public UILabel shieldRemainCountLabel;
    public GameObject timeItemUsingEffectObj;
    public UIButton[] boostItemButton;
    public GameObject buffInfoObj;
    public UILabel buffLabel;
    public UILabel tacticsManagerLabel;

    public GameObject tacticsAttackFieldArrowParentObj;
    public GameObject tacticsAttackFieldArrowDefault;
    public GameObject tacticsAttackFieldArrowMiddle;
    public GameObject tacticsAttackFieldArrowSide;
    
    private float showTacticsAttackFieldArrowTime = -1f;
    /// <summary>
    /// Time.time at which the buff banner hides; −1 means no banner is pending.
    /// </summary>
    private float buffShowTime = -1f;
    /// <summary>
    /// Remaining cooldown per item slot in match time; a negative value means the slot is ready.
    /// itemCoolTime holds the full length used for the fill ratio.
    /// </summary>
    private float[] coolTime = new float[(int)GameManager.ITEM_BOOST_POSITION.COUNT];
    private float[] itemCoolTime = new float[(int)GameManager.ITEM_BOOST_POSITION.COUNT];
    private int[] itemPrice = new int[(int)GameManager.ITEM_BOOST_POSITION.COUNT];
    /// <summary>
    /// Uses left per slot, starting at 2; Start sets 2 again for slots that have a booster card.
    /// </summary>
    private int[] remainBoostItemCount = new int[] { 2, 2, 2 };

    /// <summary>
    /// Set once injury time starts, so the ready effect is switched on only once per half;
    /// StartSecondHalf clears it.
    /// </summary>
    private bool timeItemEffectActive = false;
    private GameObject timeItemButtonEffectObj = null;

    /// <summary>
    /// Gold is read once at Start and spending is totalled separately, so affordability is checked
    /// against that start amount minus spending, not live gold.
    /// </summary>
    private long myTotalGold = 0;
    private long totalUseGold = 0;

    /// <summary>
    /// −1 with no item selected; otherwise the slot whose cover and tooltip are shown while it
    /// waits for the confirming second click.
    /// </summary>
    private int selectBoostItemIndex = -1;

    /// <summary>
    /// Only ever set to SECOND_HALF, so StartSecondHalf runs once, on the first frame the second
    /// half is seen.
    /// </summary>
    private MiniMapPlay.InPlay prePlayType = MiniMapPlay.InPlay.NONE;

    private GameObject timeItemEffect = null;
    private GameObject[] drinkItemPlayerEffects = null;
    private GameObject[] shieldItemPlayerEffects = null;

    /// <summary>
    /// Remaining shield duration in match time; −1 when no shield is running.
    /// </summary>
    private float shieldPlayTime = -1f;

    private bool bInit;

    public GameObject ManagerMentObj;

    /// <summary>
    /// The time item starts disabled and is only unlocked by Update once injury time begins.
    /// </summary>
    private void Start()
    {
        GameManager.ManagerInfo info = GameManager.Instance.GetDeckManagerCardInfo();
        if (info != null)
        {
            managerBody.MakeBody(info.tableOriginCardInfo.index);
        }

        
        this.timeDisableObj.SetActive(true);
        this.timeItemUsingEffectObj.SetActive(false);
        this.drinkDisableObj.SetActive(false);
        this.shieldDisableObj.SetActive(false);
        this.buffInfoObj.SetActive(false);

        this.timeItemEffectActive = false;

        for (int i = 0; i < (int)GameManager.ITEM_BOOST_POSITION.COUNT; ++i)
        {
            this.boostItemCoverObj[i].SetActive(false);
            this.boostItemRunningObj[i].SetActive(false);
            this.boostItemCooldownSprite[i].gameObject.SetActive(false);
            this.boostItemTooltipObj[i].SetActive(false);

            coolTime[i] = -1f;
        }

        
        for (int i = 0; i < (int)GameManager.ITEM_BOOST_POSITION.COUNT;++i )
        {
            // Slots whose code maps to no booster card keep a zero price and zero cooldown.
            GameManager.ItemBoostCard itemBoostCard = GameManager.Instance.GetItemBoostCard( GameManager.Instance.battleModeInGameBoostItemCode[i] );
            if (itemBoostCard != null)
            {
                this.itemPrice[i] = itemBoostCard.price;
                this.itemCoolTime[i] = itemBoostCard.coolTime;
                this.remainBoostItemCount[i] = 2;
            }
        }

        // Gold snapshot used by UseItem; later changes to myGold are not seen by this panel.
        this.myTotalGold = GameManager.Instance.myGold.v;
        this.totalUseGold = 0;

        this.UpdatePresetName();

        // The dock object is switched on around the preset button update and then put back to its
        // former active state, so Start leaves the panel's visibility as it found it.
        bool bActive = this.tacticsDockPanelObj.activeSelf;
        this.tacticsDockPanelObj.SetActive(true);
        this.UpdatePresetButtonEnable(TacticsManager.Instance.myActivePresetIndex);
        this.tacticsDockPanelObj.SetActive(bActive);
        this.bInit = true;
    }

    private void OnDestroy()
    {
        // Unless GameManager.destroyThis is set, the active preset for the current formation is
        // stored locally and sent to the server without a callback.
        if (GameManager.destroyThis == false)
        {
            //로컬 저장
            TacticsManager.Instance.SaveActivePreset(GameManager.Instance.myTeamFormation.v, TacticsManager.Instance.myActivePresetIndex);
            //서버 저장
            NetManager.Instance.ChangeActivePresetRequest(null, GameManager.Instance.myTeamFormation.v, TacticsManager.Instance.myActivePresetIndex);
        }
    }

    private void Update()
    {
        MiniMapPlay miniMapPlay = GameManager.Instance.m_MiniMapPlay;
        if (miniMapPlay == null)
            return;

        // The play-state check runs before the cooldown tick, so the second-half reset happens on
        // the same frame the half begins.
        if ((miniMapPlay.playState == MiniMapPlay.InPlay.SECOND_HALF) && (this.prePlayType != miniMapPlay.playState))
        {
            this.prePlayType = miniMapPlay.playState;
            this.StartSecondHalf();
        }

        if (miniMapPlay.playState == MiniMapPlay.InPlay.FIRST_HALF || miniMapPlay.playState == MiniMapPlay.InPlay.SECOND_HALF)
        {
            // Cooldowns advance only during the two halves and scale with
            // MiniMapPlay.time_variable, so they pause between halves. For example, 15 left of a
            // 60 cooldown shows a fill of 0.25.
            float time = MTime.deltaTime * MiniMapPlay.time_variable.v;
            for (int coolTimeIndex = 0; coolTimeIndex < (int)GameManager.ITEM_BOOST_POSITION.COUNT; ++coolTimeIndex)
            {
                if (this.coolTime[coolTimeIndex] >= 0f)
                {
                    this.coolTime[coolTimeIndex] -= time;
                    if (this.coolTime[coolTimeIndex] < 0f)
                    {
                        // Snapped to exactly −1 so the "ready" test (below zero) and the ">= 0
                        // means running" test stay consistent.
                        this.coolTime[coolTimeIndex] = -1f;
                        this.boostItemCooldownSprite[coolTimeIndex].gameObject.SetActive(false);
                    }
                    else
                    {
                        this.boostItemCooldownSprite[coolTimeIndex].fillAmount = this.coolTime[coolTimeIndex] / this.itemCoolTime[coolTimeIndex];
                    }
                }
            }
        }

        // One-shot effects are left in place and only deactivated once their animation stops, so a
        // later use can reactivate the same objects.
        if (this.timeItemEffect != null)
        {
            if (this.timeItemEffect.animation.isPlaying == false)
            {
                this.timeItemEffect.SetActive(false);                
            }
        }

        if (this.drinkItemPlayerEffects != null)
        {
            for (int i = 0; i < this.drinkItemPlayerEffects.Length; ++i)
            {
                if (this.drinkItemPlayerEffects[i].animation.isPlaying == false)
                {
                    this.drinkItemPlayerEffects[i].SetActive(false);
                }
            }
        }

        if (this.shieldPlayTime >= 0f)
        {
            // Counts down in the same scaled match time as the cooldowns; ClickShieldItem starts
            // it at 900.
            this.shieldPlayTime -= MTime.deltaTime * MiniMapPlay.time_variable.v;
            if (this.shieldPlayTime < 0f)
            {
                this.shieldPlayTime = -1f;
                
                if (this.shieldItemPlayerEffects != null)
                {
                    for (int i = 0; i < this.shieldItemPlayerEffects.Length; ++i)
                    {
                        this.shieldItemPlayerEffects[i].SetActive(false);
                    }
                }

                // The defense value written on expiry depends on whether the second half's play
                // time is past 2100. All eleven cards then rerun UpdateBaseAbilities so the change
                // takes effect.
                if (miniMapPlay.playState == MiniMapPlay.InPlay.SECOND_HALF && miniMapPlay.GetCurrentPlayTime() > 2100f)
                {
                    GameManager.Instance.inGameMyAllDefense = 0;
                }
                else
                {
                    GameManager.Instance.inGameMyAllDefense = -1;
                }
                for (int i = 0; i < 11; ++i)
                {
                    GameManager.Instance.gamePlayMyTeamCardList[i].UpdateBaseAbilities();
                }
                this.boostItemRunningObj[(int)GameManager.ITEM_BOOST_POSITION.SHIELD].SetActive(false);
            }
        }
        
        // A start time of zero or more means injury time has begun; from then on the time button
        // is unlocked if uses remain, and its ready effect is shown.
        if (miniMapPlay.startInjuryTime.v >= 0f)
        {
            if (this.timeDisableObj.activeSelf && remainBoostItemCount[(int)GameManager.ITEM_BOOST_POSITION.TIME] > 0 )
            {
                this.timeDisableObj.SetActive(false);
            }

            if (this.timeItemButtonEffectObj == null)
            {
                // The ready effect is created once, on first need, and placed at a fixed local
                // position beside the time button under the same parent.
                this.timeItemButtonEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/BattleMode_TimeButton_ready_EF");
                if (this.timeItemButtonEffectObj != null)
                {
                    this.timeItemButtonEffectObj = UnityEngine.Object.Instantiate(this.timeItemButtonEffectObj) as GameObject;
                    this.timeItemButtonEffectObj.transform.parent = this.timeDisableObj.transform.parent;
                    this.timeItemButtonEffectObj.transform.localPosition = new Vector3(283f, -267f, 0f);
                    this.timeItemButtonEffectObj.transform.localScale = Vector3.one;
                    this.timeItemButtonEffectObj.transform.localRotation = Quaternion.identity;
                }
            }

            if (this.timeItemEffectActive == false)
            {
                this.timeItemEffectActive = true;
                this.timeItemButtonEffectObj.SetActive(true);
            }
        }

        if (this.timeItemButtonEffectObj != null && this.timeItemEffectActive)
        {
            if (this.timeItemButtonEffectObj.animation.isPlaying == false )
            {
                this.timeItemButtonEffectObj.SetActive(false);
            }
        }

        // The banner uses Time.time, not the scaled match time, so it stays for 3 seconds whatever
        // the match speed.
        if (this.buffShowTime >= 0f)
        {
            if (this.buffShowTime < Time.time)
            {
                this.buffShowTime = -1f;
                this.buffInfoObj.SetActive(false);
            }
        }

        // While an item is selected (the index is −1 otherwise), a mouse release is hit-tested
        // against every item button's collider.
        if (this.selectBoostItemIndex >= (int)GameManager.ITEM_BOOST_POSITION.TIME)
        {
            if (Input.GetMouseButtonUp(0) == true)
            {
                Ray ray = this.nguiCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                
                bool bEqualButtonClick = false;

                for (int i = 0; i < (int)GameManager.ITEM_BOOST_POSITION.COUNT;++i)
                {
                    // Each button is enabled just for the test so disabled buttons still count as
                    // hits, then its previous state is restored.
                    bool bBackup = this.boostItemButton[i].isEnabled;
                    this.boostItemButton[i].isEnabled = true;

                    if (this.boostItemButton[i].gameObject.collider.Raycast(ray, out hit, 9999) == true)
                    {
                        bEqualButtonClick = true;
                        this.boostItemButton[i].isEnabled = bBackup;
                        break;
                    }

                    this.boostItemButton[i].isEnabled = bBackup;
                }

                // A release that misses every item button cancels the pending selection, so the
                // next click on an item starts over with the first step.
                if (bEqualButtonClick == false)
                {
                    this.selectBoostItemIndex = -1;
                    for (int i = 0; i < (int)GameManager.ITEM_BOOST_POSITION.COUNT; ++i)
                    {
                        this.boostItemCoverObj[i].SetActive(false);
                        this.boostItemTooltipObj[i].SetActive(false);
                    }
                }
            }
        }
    }

    #region preset

    private void ClickPresetButton1()
    {
        this.ChangePreset(0);
    }

    private void ClickPresetButton2()
    {
        this.ChangePreset(1);
    }

    private void ClickPresetButton3()
    {
        this.ChangePreset(2);
    }

    private void ClickPresetButton4()
    {
        this.ChangePreset(3);
    }

    private void ClickPresetButton5()
    {
        this.ChangePreset(4);
    }

    /// <summary>
    /// Switches the preset in TacticsManager, then disables only its button so the other presets
    /// stay clickable.
    /// </summary>
    private void ChangePreset(int index)
    {   
        TacticsManager.Instance.ChangeMyPreset(index);

        this.UpdatePresetButtonEnable(index);

        // Random.Range with integers excludes the upper bound, so one of the three localized lines
        // is picked, each formatted with the preset's label.
        int iRandom = UnityEngine.Random.Range(0, 3);
        string strMent = string.Empty;
        switch (iRandom)
        {
            case 0:
                strMent = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1903), this.presetLabel[index].text);
                break;
            case 1:
                strMent = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1904), this.presetLabel[index].text);
                break;
            case 2:
                strMent = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1905), this.presetLabel[index].text);
                break;
            default:
                strMent = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1903), this.presetLabel[index].text);
                break;
        }

        ManagerMentObj.GetComponent<ManagerTacticCall>().OpenPopup( strMent );
    }
    #endregion

    #region item

    private void ClickTimeItem()
    {
        // Runs before UseItem changes the selection, so the tooltip is chosen from the state
        // before this click.
        this.UpdateItemTimeTooltip();
        
        if (this.UseItem((int)GameManager.ITEM_BOOST_POSITION.TIME))
        {
            if (this.timeItemEffect == null)
            {
                GameObject timeItemEffectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Battlemode_LoseTime_EF");
                if (timeItemEffectPrefab != null)
                {
                    this.timeItemEffect = UnityEngine.Object.Instantiate(timeItemEffectPrefab) as GameObject;
                    this.timeItemEffect.transform.parent = this.timeEffectParentObj.transform;
                    this.timeItemEffect.transform.localPosition = new Vector3(0f, 0f, 0f);
                    this.timeItemEffect.transform.localScale = Vector3.one;
                    this.timeItemEffect.transform.localRotation = Quaternion.identity;
                }
            }

            this.timeItemEffect.SetActive(true);
            this.timeItemUsingEffectObj.SetActive(true);
            // The count label shows uses left after this use; at zero the label is hidden and the
            // disable cover blocks the button.
            if (this.remainBoostItemCount[(int)GameManager.ITEM_BOOST_POSITION.TIME] > 0)
            {
                this.timeRemainBgSprite.gameObject.SetActive(true);
                this.timeRemainCountLabel.text = this.remainBoostItemCount[(int)GameManager.ITEM_BOOST_POSITION.TIME].ToString();
            }
            else
            {
                this.timeRemainBgSprite.gameObject.SetActive(false);
                this.timeRemainCountLabel.enabled = false;

                this.timeDisableObj.SetActive(true);
            }
            // Adds 900 (15 × 60) to injury time, the same amount the shield lasts.
            GameManager.Instance.m_MiniMapPlay.AddInjuryTime(15.0f * 60.0f);
            this.boostItemRunningObj[(int)GameManager.ITEM_BOOST_POSITION.TIME].SetActive(true);
            SoundManager.Instance.PlaySound(1112);
        }
    }

    private void ClickDrinkItem()
    {
        if (this.UseItem((int)GameManager.ITEM_BOOST_POSITION.DRINK))
        {
            // The eleven stamina effects are created on first use, each parented to one player's
            // mini object, and reused afterwards.
            if (this.drinkItemPlayerEffects == null)
            {
                this.drinkItemPlayerEffects = new GameObject[11];
                GameObject drinkEffectItemPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/BattleMode_StaminaUp_EF");
                if (drinkEffectItemPrefab != null)
                {
                    for (int i = 0; i < 11; ++i)
                    {
                        this.drinkItemPlayerEffects[i] = UnityEngine.Object.Instantiate(drinkEffectItemPrefab) as GameObject;
                        this.drinkItemPlayerEffects[i].transform.parent = GameManager.Instance.gamePlayMyTeamCardList[i].player.miniPlayerObj.transform;
                        this.drinkItemPlayerEffects[i].transform.localPosition = new Vector3(0f, 0f, 0f);
                        this.drinkItemPlayerEffects[i].transform.localScale = Vector3.one;
                        this.drinkItemPlayerEffects[i].transform.localRotation = Quaternion.identity;
                    }
                }
            }

            if (this.remainBoostItemCount[(int)GameManager.ITEM_BOOST_POSITION.DRINK] > 0)
            {
                this.drinkRemainBgSprite.gameObject.SetActive(true);
                this.drinkRemainCountLabel.text = this.remainBoostItemCount[(int)GameManager.ITEM_BOOST_POSITION.DRINK].ToString();
            }
            else
            {
                this.drinkRemainBgSprite.gameObject.SetActive(false);
                this.drinkRemainCountLabel.enabled = false;

                this.drinkDisableObj.SetActive(true);
            }

            for (int i = 0; i < 11; ++i)
            {
                // Switching the effect off and on again replays it on each use even if the
                // previous run has not finished.
                this.drinkItemPlayerEffects[i].SetActive(false);
                this.drinkItemPlayerEffects[i].SetActive(true);
                GameManager.Instance.gamePlayMyTeamCardList[i].player.SetFullStamina();
            }

            // One of two buff lines is chosen at random, each with even odds.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                this.ShowBuff(GameManager.Instance.GetLocalizationSystemTxt(1894));
            }
            else
            {
                this.ShowBuff(GameManager.Instance.GetLocalizationSystemTxt(1895));
            }
            SoundManager.Instance.PlaySound(1113);
        }
    }

    private void ClickShieldItem()
    {
        if (this.UseItem((int)GameManager.ITEM_BOOST_POSITION.SHIELD))
        {
            if (this.shieldItemPlayerEffects == null)
            {
                // Shield effects are created once, like the drink effects, but raised 80 units
                // above each player.
                this.shieldItemPlayerEffects = new GameObject[11];
                GameObject shieldEffectItemPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/BattleMode_Defence_EF");
                if (shieldEffectItemPrefab != null)
                {
                    for (int i = 0; i < 11; ++i)
                    {
                        this.shieldItemPlayerEffects[i] = UnityEngine.Object.Instantiate(shieldEffectItemPrefab) as GameObject;
                        this.shieldItemPlayerEffects[i].transform.parent = GameManager.Instance.gamePlayMyTeamCardList[i].player.miniPlayerObj.transform;
                        this.shieldItemPlayerEffects[i].transform.localPosition = new Vector3(0f, 80f, 0f);
                        this.shieldItemPlayerEffects[i].transform.localScale = Vector3.one;
                        this.shieldItemPlayerEffects[i].transform.localRotation = Quaternion.identity;
                    }
                }
            }

            if (this.remainBoostItemCount[(int)GameManager.ITEM_BOOST_POSITION.SHIELD] > 0)
            {
                this.shieldRemainBgSprite.gameObject.SetActive(true);
                this.shieldRemainCountLabel.text = this.remainBoostItemCount[(int)GameManager.ITEM_BOOST_POSITION.SHIELD].ToString();
            }
            else
            {
                this.shieldRemainBgSprite.gameObject.SetActive(false);
                this.shieldRemainCountLabel.enabled = false;

                this.shieldDisableObj.SetActive(true);
            }

            for (int i = 0; i < 11; ++i)
            {
                this.shieldItemPlayerEffects[i].SetActive(false);
                this.shieldItemPlayerEffects[i].SetActive(true);
            }
            this.boostItemRunningObj[(int)GameManager.ITEM_BOOST_POSITION.SHIELD].SetActive(true);
            // Update counts this down and, when it passes zero, hides the effects and resets the
            // defense value.
            this.shieldPlayTime = 15.0f * 60.0f;

            // The team-wide defense value is raised and every card recomputes its abilities so the
            // shield applies at once.
            GameManager.Instance.inGameMyAllDefense = 1;
            for (int i = 0; i < 11; ++i)
            {
                GameManager.Instance.gamePlayMyTeamCardList[i].UpdateBaseAbilities();
            }
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                this.ShowBuff(GameManager.Instance.GetLocalizationSystemTxt(1896));
            }
            else
            {
                this.ShowBuff(GameManager.Instance.GetLocalizationSystemTxt(1897));
            }

            SoundManager.Instance.PlaySound(1114);
        }
    }

    /// <summary>
    /// Two-step use. A click on a slot other than the selected one only selects it and returns
    /// false. A click on the already selected slot goes through the checks below, and a failed
    /// check leaves the selection in place.
    /// </summary>
    private bool UseItem(int index)
    {
        if (this.selectBoostItemIndex != index)
        {
            this.selectBoostItemIndex = index;
            for (int i = 0; i < (int)GameManager.ITEM_BOOST_POSITION.COUNT; ++i)
            {
                this.boostItemCoverObj[i].SetActive(index == i);
                this.boostItemTooltipObj[i].SetActive(index == i);
            }
            return false;
        }

        if (index == (int)GameManager.ITEM_BOOST_POSITION.TIME)
        {
            // The time item is refused until injury time has started, which UpdateItemTimeTooltip
            // signals with a different tooltip sprite.
            if (GameManager.Instance.m_MiniMapPlay.startInjuryTime.v < 0f)
            {
                return false;
            }
        }
        
        if (this.coolTime[index] >= 0f)
        {
            return false;
        }

        // For example, 500 gold at the start with 300 already spent leaves 200, so an item priced
        // 250 is refused.
        if (this.myTotalGold - this.totalUseGold < this.itemPrice[index])
        {
            return false;
        }

        if (this.remainBoostItemCount[index] <= 0)
        {
            return false;
        }

        this.selectBoostItemIndex = -1;
        for (int i = 0; i < (int)GameManager.ITEM_BOOST_POSITION.COUNT; ++i)
        {
            this.boostItemCoverObj[i].SetActive(false);
            this.boostItemTooltipObj[i].SetActive(false);
        }
        // The cooldown restarts at full length with a full fill, and Update drains it.
        this.coolTime[index] = this.itemCoolTime[index];
        this.boostItemCooldownSprite[index].fillAmount = 1f;
        this.boostItemCooldownSprite[index].gameObject.SetActive(true);

        this.remainBoostItemCount[index]--;

        GameManager.Instance.battleModeInGameBoostItemUseCount[index]++;

        this.totalUseGold += this.itemPrice[index];

        // The use is reported to the server only when both battle league tutorial properties are
        // −1 or less; otherwise it stays local.
        if (TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE) <= -1 && TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE2) <= -1)
        {
            NetManager.Instance.UseBattleLeagueInGameBoosterRequest(null, GameManager.Instance.battleModeInGameBoostItemCode[index]);
        }

        return true;
    }

    /// <summary>
    /// Clears cooldowns, the running markers and the shield, and locks the time item until
    /// second-half injury time. Remaining uses and gold spent are not reset, so they carry over
    /// from the first half.
    /// </summary>
    public void StartSecondHalf()
    {
        for (int i = 0; i < (int)GameManager.ITEM_BOOST_POSITION.COUNT; ++i)
        {
            this.coolTime[i] = -1f;
            this.boostItemCooldownSprite[i].gameObject.SetActive(false);
            this.boostItemRunningObj[i].SetActive(false);
        }

        this.shieldPlayTime = -1f;
        if (this.shieldItemPlayerEffects != null)
        {
            for (int i = 0; i < this.shieldItemPlayerEffects.Length; ++i)
            {
                this.shieldItemPlayerEffects[i].SetActive(false);
            }
        }

        // Clearing the flag lets Update show the ready effect again when injury time starts in
        // this half.
        this.timeItemEffectActive = false;
        this.timeItemButtonEffectObj.SetActive(false);
        this.timeItemUsingEffectObj.SetActive(false);

        this.timeDisableObj.SetActive(true);

        // The defense value is reset and every card recomputes, so a shield running at half time
        // ends here.
        GameManager.Instance.inGameMyAllDefense = -1;
        for (int i = 0; i < 11; ++i)
        {
            GameManager.Instance.gamePlayMyTeamCardList[i].UpdateBaseAbilities();
        }
    }

    /// <summary>
    /// Replaces any banner already showing and restarts its 3-second timer.
    /// </summary>
    public void ShowBuff(string buffText)
    {
        this.buffLabel.text = buffText;
        this.buffInfoObj.SetActive(true);
        this.buffShowTime = Time.time + 3f;
    }

    private void UpdateItemTimeTooltip()
    {
        // The alternate sprite is shown only when the time slot is already selected and injury
        // time has not started, i.e. when a confirming click would be refused.
        if (this.selectBoostItemIndex != (int)GameManager.ITEM_BOOST_POSITION.TIME)
        {
            this.boostTimeItemTooltipSprite.spriteName = "Battle_Ingame_Item01_Info";
        }
        else if (GameManager.Instance.m_MiniMapPlay.startInjuryTime.v >= 0f)
        {
            this.boostTimeItemTooltipSprite.spriteName = "Battle_Ingame_Item01_Info";
        }
        else
        {
            this.boostTimeItemTooltipSprite.spriteName = "Battle_Ingame_Item01-1_Info";
        }
    }

    private string GetItemCountSpriteName(int number)
    {
        // For example, 2 gives "Battle_Ingame_ItemButton_Count_2".
        return "Battle_Ingame_ItemButton_Count_" + number.ToString();
    }
    #endregion

    #region Preset UI

    private void UpdatePresetButtonEnable(int index)
    {
        // An index outside the button range leaves every button as it was; otherwise only the
        // active preset's button is disabled.
        if (index >= 0 && index < this.presetButton.Length)
        {
            for (int i = 0; i < this.presetButton.Length; ++i)
            {
                if (index == i)
                {
                    this.presetButton[i].isEnabled = false;
                }
                else
                {
                    this.presetButton[i].isEnabled = true;
                }
            }
        }
    }

    private void UpdatePresetName()
    {
        // Fills the five preset labels, whose text ChangePreset later formats into the manager's
        // line.
        for (int i = 0; i < 5; ++i)
        {
            this.presetLabel[i].text = TacticsManager.Instance.GetPresetName(i, true);
        }
    }
    #endregion
}
