/*
 * Runs the cup-league result popup, where the player first reveals a free base reward card and may
 * then pay balls to reveal a bonus card. Start fills the cup name, trophy, mission rewards and
 * bonus cost from GameManager tables, the schedule and PlayerPrefs keys, then plays the base card
 * intro. The reveal coroutine sets bRewardCheck, and both claim handlers wait on it; each checks
 * inventory room against the reward lists and either opens a full-inventory popup or asks
 * NetManager to claim. A base claim is sent as type 0 with no balls; a bonus claim is sent as type
 * 1 with the cup's reward cost, after a cost-check popup. CupModeReward is the shared server
 * callback, and it goes back to the ActCupLobby scene only once a base claim has set
 * bBaseCardOpen.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CupLeagueRewardPopup : MonoBehaviour
{
    public GameObject RewardPopup; // 보상 팝업 창 
    /// <summary>
    /// Two reward slots: index 0 is the base card and index 1 the bonus card. SetCard repoints each
    /// entry at the CardBaseGlobal on BasePlayerCard or BonusPlayerCard, and PlayerCardClicked
    /// matches clicked objects against these entries by name.
    /// </summary>
    public CardBaseGlobal[] cardBaseClass = new CardBaseGlobal[2];
   
    //보상 카드
    private bool bCupModeReward;

    //컵 리그 보상 선택 카드
    public GameObject BasePlayerCard;
    public GameObject BonusCard;
    /// <summary>
    /// Shows the bonus card cost, filled in Start from the rewardcost of the cup table that matches
    /// the current schedule.
    /// </summary>
    public UILabel BonusCardOpenNeedBall;
    public GameObject BonusPlayerCard;
    public ItemCardBase BaseItemCard;
    public ItemCardBase BonusItemCard;

    //별

    public GameObject[] Star = new GameObject[3];
    /// <summary>
    /// SetMissionClearInfo shows or hides these stars by cleared-mission count, and SetStar
    /// switches their sprite between the full and the empty star.
    /// </summary>
    public UISprite[] MissionStar = new UISprite[3];
    /// <summary>
    /// Trophy tint: index 0 is grey for an act not yet fully cleared, and index 1 is plain white
    /// for a cleared act.
    /// </summary>
    private Color[] CupColor = new Color[2];

    //컵 리그 이름 정보

    public  UILabel CupName;

    //트로피
    public GameObject Trophy;
    public GameObject TrophyFlag;
    private string spritename;

    /// <summary>
    /// Indices 0 to 2 get each mission's reward value appended to their existing text, and index 3
    /// shows the sum of the values that were earned.
    /// </summary>
    public UILabel[] MissionReward = new UILabel[4];
    /// <summary>
    /// Mission table index found by SetMissionReward; it is passed with every CupModeReward
    /// request.
    /// </summary>
    public int MissionIndex;

    public GameObject bonusPopup;

    public GameObject chargeCashPopup;

    public GameObject chargeInventoryPopup;

    //보너스 카드 오픈
    public GameObject FlagAni;

    // 베이스 카드 오픈 처리
    private bool bBaseCardOpen;

    /// <summary>
    /// Created the first time PlayerCardClicked matches a card, then reused for later clicks.
    /// </summary>
    private WideUseCardDetailPopup WideUseCardDetailPopup_Panel = null;

    /// <summary>
    /// Act table row loaded by CurrentActLevelClear; its cupindex array lists the cups that make up
    /// the act.
    /// </summary>
    private GameManager.CupActInfo cupActClearInfo;
    /// <summary>
    /// Number of cup entries before the first 65535 entry in cupindex; the clear count must reach
    /// this value.
    /// </summary>
    private int actCupMax = 0;
    /// <summary>
    /// True when every cup of the current act appears in the clear list for the act level;
    /// SetTroghy reads it to tint the trophy.
    /// </summary>
    private bool bActClear = false;

    // 보너스 카드 오픈 애니메이션
    public GameObject BaseCardAnimatorColliderObj;
    public Animator BaseCardAnimator;
    public Animator BaseCardFingerAnimator;
    public Animator BonusCardFingerAnimator;
    public GameObject BaseCardCloseObj;
    public GameObject BonusCardOpenAnimatorObj;
    /// <summary>
    /// Set when the paid bonus reveal starts.
    /// </summary>
    private bool bBonusCardOpen = false;

    /// <summary>
    /// Read right after Play; its length is how long the wait coroutines pause for the current base
    /// card clip.
    /// </summary>
    private AnimatorStateInfo BaseCardanimState;
    private AnimatorStateInfo animState;

    /// <summary>
    /// Stays false until the base card reveal clip has finished, and both claim handlers do nothing
    /// until then.
    /// </summary>
    private bool bRewardCheck = false;

    /// <summary>
    /// Bonus cost taken from the cup table in Start, stored as rewarduseball when the bonus claim
    /// is sent.
    /// </summary>
    private int useball;
    /// <summary>
    /// 초기 데이터 셋팅
    /// </summary>
    void Start()
    {
        bActClear = false;

        // The colors must be set before SetTroghy, because it tints the trophy from CupColor.
        CupColor[0] = new Color(0.4f, 0.4f, 0.4f, 1f);
        CupColor[1] = new Color(1f, 1f, 1f, 1f);

        SetCupName();

        SetTroghy();

        SetMissionReward();

        // Scans cupMap for the entry whose index, difficulty and group all match the current
        // schedule, then fetches the table again by index to read its rewardcost. If nothing
        // matches, the label keeps its prefab text and useball stays 0.
        foreach (KeyValuePair<int, GameManager.CupListTable> pair in GameManager.Instance.cupMap)
        {
            if (pair.Value.index == GameManager.Instance.m_nSchedule.m_nCupIndex && pair.Value.difficulty == GameManager.Instance.m_nSchedule.m_nDifficulty && pair.Value.group == GameManager.Instance.m_nSchedule.m_nCup)
            {
                GameManager.CupListTable cuplisttable;

                GameManager.Instance.GetCupTable(pair.Value.index, out cuplisttable);

                BonusCardOpenNeedBall.text = cuplisttable.rewardcost.ToString();
                useball = cuplisttable.rewardcost;
                break;
            }
        }

        // Plays the intro clip and captures its state, so WaitingTime knows how long to hold back
        // the finger hint.
        BaseCardAnimator.Play("Center_Cupmode01");
        BaseCardanimState = BaseCardAnimator.GetCurrentAnimatorStateInfo(0);

        StartCoroutine(WaitingTime());
    }

    IEnumerator WaitingTime()
    {
        // Waits one intro clip length, then shows the finger hint on the base card.
        yield return new WaitForSeconds(BaseCardanimState.length);
        BaseCardFingerAnimator.gameObject.SetActive(true);
    }

    void Update()
    {
    }

    /// <summary>
    /// 보상 팝업 창 닫기
    /// </summary>
    void ClickCupLeagueRewardPopupClose()
    {
        // 팝업 창 닫기
        if (GameManager.Instance.m_nRewardList1.Count != 0)
        {
            // While base rewards remain, closing only hides the popup. With an empty list there is
            // nothing to claim, so it sets the cup-mode scene and loads the lobby.
            RewardPopup.SetActive(false);
        }
        else
        {
           
            SoundManager.Instance.PlaySound(1010);
            GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE);

            

            SceneManager.Instance.OpenBaseLoadingPanel();
            SceneManager.Instance.LoadLevel("ActCupLobby");
        }
    }

    /// <summary>
    /// Claims the base reward, but only after the reveal coroutine has set bRewardCheck. The first
    /// code in m_nRewardList1 decides which inventory is checked: codes above 100000000 go through
    /// the player slot check, and all others through the item slot check.
    /// </summary>
    void ClickCupLeagueRewardBaseCard()
    {
        if (bRewardCheck)
        {
            if (GameManager.Instance.m_nRewardList1.Count != 0)
            {
                if (GameManager.Instance.m_nRewardList1[0] > 100000000)
                {
                    // The player count is player cards plus manager cards minus 12, plus the
                    // incoming rewards. For example, 45 players, 8 managers and 1 reward give
                    // 45+8−12+1 = 42; against a limit of 40 that opens the full-inventory popup.
                    if (GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count - 12 + GameManager.Instance.m_nRewardList1.Count > GameManager.Instance.myLimitPlayerSlot.v)
                    {
                        //자리 없음.
                        CupLeagueList.Instance.chargetype = 0;
                        // chargetype tells CupLeagueList which inventory is full: 0 means player
                        // slots and 1 means item slots. It is set before the popup opens.
                        CupLeagueList.Instance.OpenNormalPopup(NormalPopup.NormalType.Inventory, NormalPopup.ButtonsStyle.ConfirmCancel, GameManager.Instance.GetLocalizationSystemTxt(830), GameManager.Instance.GetLocalizationSystemTxt(831));

                    }
                    else
                    {
                        // The base claim is stored as type 0 with zero balls before the request
                        // goes to NetManager, with CupModeReward as the callback.
                        GameManager.Instance.rewardtype = 0;
                        GameManager.Instance.rewarduseball = 0;
                            NetManager.Instance.CupModeReward(CupModeReward, 0, MissionIndex);
                            SoundManager.Instance.PlaySound(1010);
                        
                        GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE);
                        // ActCreate checks this flag when the callback succeeds, to decide whether
                        // to show the loading panel and load the lobby.
                        bBaseCardOpen = true;
                    }
                }
                else
                {
                    // An item reward is checked only against the item list count and the item slot
                    // limit.
                    if (GameManager.Instance.myAllItemCardList.Count + GameManager.Instance.m_nRewardList1.Count > GameManager.Instance.myLimitItemSlot.v)
                    {
                        //자리 없음.
                        CupLeagueList.Instance.chargetype = 1;
                        CupLeagueList.Instance.OpenNormalPopup(NormalPopup.NormalType.Inventory, NormalPopup.ButtonsStyle.ConfirmCancel, GameManager.Instance.GetLocalizationSystemTxt(830), GameManager.Instance.GetLocalizationSystemTxt(831));

                    }
                    else
                    {
                        GameManager.Instance.rewardtype = 0;
                        GameManager.Instance.rewarduseball = 0;
                        NetManager.Instance.CupModeReward(CupModeReward, 0, MissionIndex);
                        SoundManager.Instance.PlaySound(1010);
                        
                        GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE);
                        bBaseCardOpen = true;
                    }
                }
            }

             else
            {
                
                // If there are no base rewards, nothing is claimed and the popup goes straight
                // back to the lobby.
                SoundManager.Instance.PlaySound(1010);
                GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE);

                SceneManager.Instance.OpenBaseLoadingPanel();
                SceneManager.Instance.LoadLevel("ActCupLobby");
            }
        }
    }

    /// <summary>
    /// Works like the base claim, but checks cupmodeRewardCard1 instead of m_nRewardList1 and does
    /// not wait for bRewardCheck. It sets no chargetype, and it does not set bBaseCardOpen, so its
    /// callback loads the lobby only if a base claim has already set the flag.
    /// </summary>
    void ClickCupLeagueRewardAutoMode()
    {
        if (GameManager.Instance.cupmodeRewardCard1.Count != 0)
        {
            // Always uses the player slot formula (player cards plus manager cards minus 12),
            // whatever kind of reward is waiting.
            if (GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count - 12 + GameManager.Instance.cupmodeRewardCard1.Count > GameManager.Instance.myLimitPlayerSlot.v)
            {
                //자리 없음.
                CupLeagueList.Instance.OpenNormalPopup(NormalPopup.NormalType.Inventory, NormalPopup.ButtonsStyle.ConfirmCancel, GameManager.Instance.GetLocalizationSystemTxt(830), GameManager.Instance.GetLocalizationSystemTxt(831));
            }
            else
            {
                GameManager.Instance.rewardtype = 0;
                GameManager.Instance.rewarduseball = 0;
                NetManager.Instance.CupModeReward(CupModeReward, 0, MissionIndex);
            }
        }
        else
        {
            SoundManager.Instance.PlaySound(1010);
            GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE);

            SceneManager.Instance.OpenBaseLoadingPanel();
            SceneManager.Instance.LoadLevel("ActCupLobby");
        }
    }

    /// <summary>
    /// Checks room for both rewards before offering the paid bonus reveal. Index 0 of
    /// m_nRewardList1 and of m_nRewardList2 is read with no count check, so both lists must hold at
    /// least one entry.
    /// </summary>
    void ClickCupLeagueRewardBonusCard()
    {
        if (bRewardCheck)
        {
            // 보너스 카드 오픈을 위한 팝업 창

            int bonusCardCost = 0;

            // Same cupMap scan as in Start, here giving the cost shown in the cost popup; the cost
            // stays 0 if no entry matches.
            foreach (KeyValuePair<int, GameManager.CupListTable> pair in GameManager.Instance.cupMap)
            {
                if (pair.Value.index == GameManager.Instance.m_nSchedule.m_nCupIndex && pair.Value.difficulty == GameManager.Instance.m_nSchedule.m_nDifficulty && pair.Value.group == GameManager.Instance.m_nSchedule.m_nCup)
                {
                    GameManager.CupListTable cuplisttable;

                    GameManager.Instance.GetCupTable(pair.Value.index, out cuplisttable);

                    bonusCardCost = cuplisttable.rewardcost;

                    break;
                }
            }
            // There are four cases, depending on whether the base code and the bonus code are
            // above 100000000. If both are players, two player slots are needed. If both are
            // items, two item slots are needed. If they are mixed, each list's count is checked
            // against its own limit.
            if (GameManager.Instance.m_nRewardList1[0] > 100000000) //베이스 카드 보상 1번째 보상이 선수일 때 
            {
                if (GameManager.Instance.m_nRewardList2[0] > 100000000) //보너스 카드 두번째 보상이 선수일 때
                {
                    // Example: 30 players plus 5 managers minus 12 plus 2 gives 25, so the check
                    // passes when the player slot limit is 25 or more.
                    if (GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count - 12 + 2 > GameManager.Instance.myLimitPlayerSlot.v)
                    {
                        //자리 없음.
                        CupLeagueList.Instance.chargetype = 0;
                        CupLeagueList.Instance.OpenNormalPopup(NormalPopup.NormalType.Inventory, NormalPopup.ButtonsStyle.ConfirmCancel, GameManager.Instance.GetLocalizationSystemTxt(830), GameManager.Instance.GetLocalizationSystemTxt(831));
                    }
                    else
                    {
                        // Passes this object and the method name of
                        // ClickCupLeagueRewardBonusCardOpen below together with the cost; that
                        // method closes the cost popup itself.
                        CupLeagueList.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.CHAGUBALL, gameObject, GameManager.Instance.GetLocalizationSystemTxt(838), bonusCardCost, "ClickCupLeagueRewardBonusCardOpen");
                    }
                }
                else //보너스 카드 보상 2번째가 아이템일 때
                {
                    if (GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count - 12 + GameManager.Instance.m_nRewardList1.Count > GameManager.Instance.myLimitPlayerSlot.v || GameManager.Instance.myAllItemCardList.Count + GameManager.Instance.m_nRewardList2.Count > GameManager.Instance.myLimitItemSlot.v)
                    {
                        // When both inventories are full, the player check is tested first, so
                        // chargetype ends up 0.
                        if (GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count - 12 + GameManager.Instance.m_nRewardList1.Count > GameManager.Instance.myLimitPlayerSlot.v)
                        {
                            CupLeagueList.Instance.chargetype = 0;
                        }
                        else if(GameManager.Instance.myAllItemCardList.Count + GameManager.Instance.m_nRewardList2.Count > GameManager.Instance.myLimitItemSlot.v)
                        {
                            CupLeagueList.Instance.chargetype = 1;
                        }
                        CupLeagueList.Instance.OpenNormalPopup(NormalPopup.NormalType.Inventory, NormalPopup.ButtonsStyle.ConfirmCancel, GameManager.Instance.GetLocalizationSystemTxt(830), GameManager.Instance.GetLocalizationSystemTxt(831));

                    }
                    else
                    {
                        CupLeagueList.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.CHAGUBALL, gameObject, GameManager.Instance.GetLocalizationSystemTxt(838), bonusCardCost, "ClickCupLeagueRewardBonusCardOpen");
                    }
                }
            }
            else //베이스 카드 보상 1번째 보상이 아이템일 때 
            {
                if (GameManager.Instance.m_nRewardList2[0] > 100000000) //보너스 카드 보상 2번째가 선수일 때
                {
                    if (GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count - 12 + GameManager.Instance.m_nRewardList2.Count > GameManager.Instance.myLimitPlayerSlot.v || GameManager.Instance.myAllItemCardList.Count + GameManager.Instance.m_nRewardList1.Count > GameManager.Instance.myLimitItemSlot.v)
                    {
                        // Here the bonus is the player reward, so m_nRewardList2 is counted
                        // against player slots and m_nRewardList1 against item slots.
                        if (GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count - 12 + GameManager.Instance.m_nRewardList2.Count > GameManager.Instance.myLimitPlayerSlot.v)
                        {
                            CupLeagueList.Instance.chargetype = 0;
                        }
                        else if (GameManager.Instance.myAllItemCardList.Count + GameManager.Instance.m_nRewardList1.Count > GameManager.Instance.myLimitItemSlot.v)
                        {
                            CupLeagueList.Instance.chargetype = 1;
                        }
                        CupLeagueList.Instance.OpenNormalPopup(NormalPopup.NormalType.Inventory, NormalPopup.ButtonsStyle.ConfirmCancel, GameManager.Instance.GetLocalizationSystemTxt(830), GameManager.Instance.GetLocalizationSystemTxt(831));

                    }
                    else
                    {
                        CupLeagueList.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.CHAGUBALL, gameObject, GameManager.Instance.GetLocalizationSystemTxt(838), bonusCardCost, "ClickCupLeagueRewardBonusCardOpen");
                    }
                }
                else//보너스 카드 보상 2번째가 아이템일 때
                {
                    // Both rewards are items, so two item slots are needed; for example, 48 items
                    // with a limit of 49 gives 50 > 49 and blocks the reveal.
                    if (GameManager.Instance.myAllItemCardList.Count + 2 > GameManager.Instance.myLimitItemSlot.v)
                    {
                        CupLeagueList.Instance.chargetype = 1;
                        CupLeagueList.Instance.OpenNormalPopup(NormalPopup.NormalType.Inventory, NormalPopup.ButtonsStyle.ConfirmCancel, GameManager.Instance.GetLocalizationSystemTxt(830), GameManager.Instance.GetLocalizationSystemTxt(831));

                    }
                    else
                    {
                        CupLeagueList.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.CHAGUBALL, gameObject, GameManager.Instance.GetLocalizationSystemTxt(838), bonusCardCost, "ClickCupLeagueRewardBonusCardOpen");
                    }
                   
                }
            }
        }
    }

    public void ClickCupLeagueRewardBaseCardOpen()
    {

        // Hides the close control and the finger hint so the reveal cannot be dismissed or
        // prompted again while it plays.
        BaseCardCloseObj.SetActive(false);

        BaseCardFingerAnimator.gameObject.SetActive(false);

        // The card face is built before the reveal clip starts, so the card already shows the
        // reward as it turns.
        SetCard(0);

        // 베이스 카드 오픈 애니메이션


        BaseCardAnimator.Play("Center_Cupmode02");
        BaseCardanimState = BaseCardAnimator.GetCurrentAnimatorStateInfo(0);

        SoundManager.Instance.PlaySound(1389);
        StartCoroutine(BaseCardSettingTime());

       
    }

    IEnumerator BaseCardSettingTime()
    {
        // After the reveal clip, this shows the bonus hint and enables both claim handlers. It
        // also switches off the base card's collider object.
        yield return new WaitForSeconds(BaseCardanimState.length);
        BonusCardFingerAnimator.gameObject.SetActive(true);

        bRewardCheck = true;
        BaseCardAnimatorColliderObj.SetActive(false);
    }

    void AddEscapeEvent(GameObject parent, GameObject target, int order, string functionName)
    {
        // Each call adds a new EscapeEventObject component, so calling it twice on the same parent
        // adds two components.
        var escapeEvent = parent.AddComponent<EscapeEventObject>();
        escapeEvent.target = target;
        escapeEvent.functionName = functionName;
        escapeEvent.order = order;
    }

    /// <summary>
    /// 보너스 카드 오픈 선택
    /// </summary>
    public void ClickCupLeagueRewardBonusCardOpen()
    {
        // Starts the paid bonus reveal: it plays the effect clip, closes the cost popup and hides
        // the face-down bonus card. The claim itself is sent 0.5 seconds later.
        bBonusCardOpen = true;
        BonusCardOpenAnimatorObj.SetActive(true);
        BonusCardOpenAnimatorObj.GetComponent<Animator>().Play("UI_30_FinalResultPanel_EF");
        animState = BonusCardOpenAnimatorObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

        CupLeagueList.Instance.costCheckPopup.Close();

        BonusCard.SetActive(false);
        // The wait is a fixed 0.5 seconds; it does not use the captured animState length.
        StartCoroutine(WaitAnimAndHideObject(0.5f));
        
    }

    IEnumerator WaitAnimAndHideObject(float waitTime)
    {
        // After the delay, the bonus card face is shown and built from m_nRewardList2.
        yield return new WaitForSeconds(waitTime);

        BonusPlayerCard.SetActive(true);
        SetCard(1);
        SoundManager.Instance.PlaySound(1389);

        GameManager.Instance.rewardtype = 1;
        GameManager.Instance.rewarduseball = useball;
        // The bonus claim is type 1 with useball from Start, not the bonusCardCost worked out in
        // the click handler.
        NetManager.Instance.CupModeReward(CupModeReward, 1, MissionIndex);
    }

    /// <summary>
    /// Server callback for both claim types; a failed claim changes nothing here.
    /// </summary>
    public void CupModeReward(bool bSuccess, int resultValue)
    {
        Debug.Log(bSuccess);
        if (bSuccess)
        {
            bCupModeReward = true;
            Debug.Log("컵모드 보상 성공");
            MissionManager.Instance.CheckAchievementComplete();
            // CurrentCupType is copied from the schedule only for the values 0 and 1; any other
            // value leaves it as it was.
            if (GameManager.Instance.m_nSchedule.m_nCup == 0)
            {
                GameManager.Instance.CurrentCupType = 0;
            }
            else if (GameManager.Instance.m_nSchedule.m_nCup == 1)
            {
                GameManager.Instance.CurrentCupType = 1;
            }
            // StartCoroutine runs ActCreate up to its first yield at once, so the loading panel
            // can open before ClearCupModeList runs.
            StartCoroutine("ActCreate");
            GameManager.Instance.ClearCupModeList();
        }
    }

    private IEnumerator ActCreate()
    {
        if (bBaseCardOpen)
        {
            // The loading panel opens under this popup's parent, and only when a base claim has
            // been made.
            SceneManager.Instance.OpenGameLoadingPanel(true, transform.parent.gameObject);
        }

        // The lobby loads 0.5 seconds later, again only when bBaseCardOpen is set.
        yield return new WaitForSeconds(0.5f);

        if (bBaseCardOpen)
        {
            SceneManager.Instance.LoadLevel("ActCupLobby");
        }
    }

    private void SetCupName()
    {
        GameManager.CupListTable cuptable;

        // The cup is looked up by the index saved under the PlayerPrefs key named by
        // GameManager.CupIndex. If no table is returned, the label keeps its current text.
        GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cuptable);

        if (cuptable != null)
        {
            CupName.text = cuptable.name;
        }
    }

    public void SetTroghy()
    {
        // Schedule cup 0 shows the act trophy, tinted by clear state, and plays a flag animation.
        // Cup 1 shows the daily trophy with a flag sprite. Any other value leaves the trophy
        // unchanged.
        if (GameManager.Instance.m_nSchedule.m_nCup == 0)
        {
            Debug.LogError(bActClear);
            // Must run before the tint below, since it sets bActClear.
            CurrentActLevelClear();


            Debug.LogError(bActClear);

            GameManager.CupActInfo cupactinfo;

            GameManager.Instance.GetCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out cupactinfo);

            // The trophy atlas comes from a prefab named by the act table's atlas field and is
            // used only if that prefab has a UIAtlas.
            GameObject resourcePrefab = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/" + cupactinfo.atlas);

            UIAtlas atlas = resourcePrefab.GetComponent<UIAtlas>();
            if (atlas != null)
            {
                Trophy.GetComponent<UISprite>().atlas = atlas;
                Trophy.GetComponent<UISprite>().spriteName = cupactinfo.centercup;

                // The act trophy is scaled to 217 by 289; the daily trophy below uses 222 by 296.
                Trophy.transform.localScale = new Vector3(217f, 289f, 1f);

                if (bActClear)
                    Trophy.GetComponent<UISprite>().color = CupColor[1];
                else if(!bActClear)
                    Trophy.GetComponent<UISprite>().color = CupColor[0];
            }

            int temp = PlayerPrefs.GetInt(GameManager.Instance.CupAct) % 4;

            if (temp == 0)
                temp = 4;

            string AniName;
            
            // The act number is padded to two digits: act 7 plays UI_flag07 and act 12 plays
            // UI_flag12.
            if (PlayerPrefs.GetInt(GameManager.Instance.CupAct) < 10)
                AniName = "UI_flag0" + PlayerPrefs.GetInt(GameManager.Instance.CupAct);
            else
                AniName = "UI_flag" + PlayerPrefs.GetInt(GameManager.Instance.CupAct);

            FlagAni.GetComponent<Animator>().Play(AniName);
        }
        else if (GameManager.Instance.m_nSchedule.m_nCup == 1)
        {
            GameManager.CupActInfo cupactinfo;

            // Daily cups look up their table by the PlayerPrefs CupType value instead of CupAct,
            // and load the atlas from a different folder.
            GameManager.Instance.GetDailyCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out cupactinfo);

            GameObject resourcePrefab = Resource.Load<GameObject>("Graphic/UI/UI_Main/CupLeague/" + cupactinfo.atlas);

            UIAtlas atlas = resourcePrefab.GetComponent<UIAtlas>();
            if (atlas != null)
            {
                Trophy.GetComponent<UISprite>().atlas = atlas;
                Trophy.GetComponent<UISprite>().spriteName = cupactinfo.topcup;

                Trophy.transform.localScale = new Vector3(222f, 296f, 1f);

                // The daily trophy shows a static flag sprite, so the animated act flag is hidden.
                TrophyFlag.SetActive(true);
                TrophyFlag.GetComponent<UISprite>().atlas = atlas;
                TrophyFlag.GetComponent<UISprite>().spriteName = cupactinfo.flag;


                FlagAni.SetActive(false);
            }
        }
    }

    /// <summary>
    /// type must be 0 for the base slot or 1 for the bonus slot, since cardBaseClass has two
    /// entries. Schedule cup 0 always builds a player card. Cup 1 builds a player card for codes
    /// above 100000000, and an item card otherwise.
    /// </summary>
    private void SetCard(int type)
    {
        // Hides the current card and that slot's item card first, so only the card built below
        // stays visible.
        cardBaseClass[type].gameObject.SetActive(false);

        if (type == 0)
        {
            BaseItemCard.gameObject.SetActive(false);
        }
        else if (type == 1)
        {
            BonusItemCard.gameObject.SetActive(false);
        }

        switch (type)
        {
            case 0:
                if (GameManager.Instance.m_nSchedule.m_nCup == 0)
                {
                    cardBaseClass[type].gameObject.SetActive(true);

                    // Points the slot at BasePlayerCard's component and sends its button messages
                    // to the object named Reward, which GameObject.Find looks up by name.
                    cardBaseClass[type] = BasePlayerCard.GetComponent<CardBaseGlobal>();
                    var uibtnMsg = cardBaseClass[type].GetComponent<UIButtonMessage>();
                    if (uibtnMsg != null)
                    {
                        uibtnMsg.target = GameObject.Find("Reward");
                    }

                    cardBaseClass[type].MakePlayerCard(GameManager.Instance.m_nRewardList1[0], 1, 0, GameManager.Instance.myUniformDeckCode.v, false, 0f, 0);
                }
                else if(GameManager.Instance.m_nSchedule.m_nCup == 1)
                {
                    if (GameManager.Instance.m_nRewardList1[0] > 100000000)
                    {
                        cardBaseClass[type].gameObject.SetActive(true);

                        cardBaseClass[type] = BasePlayerCard.GetComponent<CardBaseGlobal>();
                        var uibtnMsg = cardBaseClass[type].GetComponent<UIButtonMessage>();
                        if (uibtnMsg != null)
                        {
                            uibtnMsg.target = GameObject.Find("Reward");
                        }

                        cardBaseClass[type].MakePlayerCard(GameManager.Instance.m_nRewardList1[0], 1, 0, GameManager.Instance.myUniformDeckCode.v, false, 0f, 0);
                    }
                    else
                    {
                        BaseItemCard.gameObject.SetActive(true);
                        BaseItemCard.MakeCard(GameManager.Instance.m_nRewardList1[0], 1, CardBase.UniformType.HOME_PLAYER);
                    }
                }
                break;
            case 1:
                // Bonus slot: same steps as the base slot, but reads m_nRewardList2 and uses
                // BonusPlayerCard and BonusItemCard.
                if (GameManager.Instance.m_nSchedule.m_nCup == 0)
                {
                    cardBaseClass[type].gameObject.SetActive(true);

                    cardBaseClass[type] = BonusPlayerCard.GetComponent<CardBaseGlobal>();
                    var uibtnMsg = cardBaseClass[type].GetComponent<UIButtonMessage>();
                    if (uibtnMsg != null)
                    {
                        uibtnMsg.target = GameObject.Find("Reward");
                    }

                    cardBaseClass[type].MakePlayerCard(GameManager.Instance.m_nRewardList2[0], 1, 0, GameManager.Instance.myUniformDeckCode.v, false, 0f, 0);
                }
                else if(GameManager.Instance.m_nSchedule.m_nCup == 1)
                {
                    if (GameManager.Instance.m_nRewardList2[0] > 100000000)
                    {
                        cardBaseClass[type].gameObject.SetActive(true);

                        cardBaseClass[type] = BonusPlayerCard.GetComponent<CardBaseGlobal>();
                        var uibtnMsg = cardBaseClass[type].GetComponent<UIButtonMessage>();
                        if (uibtnMsg != null)
                        {
                            uibtnMsg.target = GameObject.Find("Reward");
                        }

                        cardBaseClass[type].MakePlayerCard(GameManager.Instance.m_nRewardList2[0], 1, 0, GameManager.Instance.myUniformDeckCode.v, false, 0f, 0);
                    }
                    else
                    {
                        BonusItemCard.gameObject.SetActive(true);
                        BonusItemCard.MakeCard(GameManager.Instance.m_nRewardList2[0], 1, CardBase.UniformType.HOME_PLAYER);
                    }
                }
                break;
        }
    }

    void SetMissionReward()
    {
        GameManager.CupListTable cuplisttable;

        // Looks up the cup by the PlayerPrefs CupIndex value, then gets its mission table through
        // missionindex.
        GameManager.Instance.GetCupTable( PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cuplisttable);

        GameManager.CupMissionTable cupmissiontable;

        GameManager.Instance.GetCupMissionTable(cuplisttable.missionindex, out cupmissiontable);

        int requestclearcount = 0;

        // Each mission whose schedule flag is 1 appends its reward value to the label's existing
        // text and adds it to the total. Any other flag appends "0". Example: with values 5, 10,
        // 20 and missions 1 and 3 cleared, the labels get 5, 0 and 20, and the total is 25.
        if (GameManager.Instance.m_nSchedule.m_nMission1 == 1)
        {
            MissionReward[0].text = MissionReward[0].text + cupmissiontable.rewardvalue[0];
            requestclearcount += cupmissiontable.rewardvalue[0];
        }
        else
        {
            MissionReward[0].text = MissionReward[0].text + "0";
        }
        if (GameManager.Instance.m_nSchedule.m_nMission2 == 1)
        {
            MissionReward[1].text = MissionReward[1].text + cupmissiontable.rewardvalue[1];
            requestclearcount += cupmissiontable.rewardvalue[1];
        }
        else
        {
            MissionReward[1].text = MissionReward[1].text + "0";
        }
        if (GameManager.Instance.m_nSchedule.m_nMission3 == 1)
        {
            MissionReward[2].text = MissionReward[2].text + cupmissiontable.rewardvalue[2];
            requestclearcount += cupmissiontable.rewardvalue[2];
        }
        else
        {
            MissionReward[2].text = MissionReward[2].text + "0";
        }
        MissionReward[3].text = requestclearcount.ToString();
        // Stored so that both claim requests send this mission index.
        MissionIndex = cupmissiontable.index;

        SetMissionClearInfo();
    }

    //미션 결과 정보
    public void SetMissionClearInfo()
    {
        // Only the number of cleared missions counts, not which ones. For example, flags 1, 0, 1
        // sum to 2 and show the first two stars. A sum outside 0 to 3 leaves all stars hidden.
        int reqMissionClear = GameManager.Instance.m_nSchedule.m_nMission1 + GameManager.Instance.m_nSchedule.m_nMission2 + GameManager.Instance.m_nSchedule.m_nMission3;

        for (int i = 0; i < 3; ++i)
        {
            MissionStar[i].gameObject.SetActive(false);
        }

        switch (reqMissionClear)
        {
            case 0:
                break;
            case 1:
                MissionStar[0].gameObject.SetActive(true);
                break;
            case 2:
                MissionStar[0].gameObject.SetActive(true);
                MissionStar[1].gameObject.SetActive(true);
                break;
            case 3:
                for (int i = 0; i < 3; ++i)
                {
                    MissionStar[i].gameObject.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    //별 개수에 따른 클리어 변화
    void SetStar(int stage)
    {
        // Hides every Star object and resets all mission stars to the empty sprite, then fills the
        // first stage stars. A stage outside 1 to 3 leaves all three empty.
        for (int i = 0; i < 3; i++)
        {
            Star[i].SetActive(false);
            MissionStar[i].spriteName = "CupLeague_Result_icon_star_empty";
        }
        
        switch (stage)
        {
            case 1:
                MissionStar[0].spriteName = "CupLeague_Result_icon_star";
                break;
            case 2:
                MissionStar[0].spriteName = MissionStar[1].spriteName = "CupLeague_Result_icon_star";
                break;
            case 3:
                for (int i = 0; i < 3; ++i)
                {
                    MissionStar[i].spriteName = "CupLeague_Result_icon_star";
                }
                break;
        }
    }

    private void PlayerCardClicked(GameObject obj)
    {
        for (int i = 0; i < 2; ++i)
        {
            // Clicked cards are matched by GameObject name against the two slots, and the loop
            // stops at the first match.
            if (obj.name == cardBaseClass[i].gameObject.name)
            {
                CardBaseGlobal pcard = cardBaseClass[i].GetComponent<CardBaseGlobal>();

                if (pcard != null)
                {
                    // The detail prefab is loaded and placed under this object at z −650 with unit
                    // scale only on first use.
                    if (WideUseCardDetailPopup_Panel == null)
                    {
                        GameObject resource = Resource.Load<GameObject>("Prefabs/WideUseCardDetailPopup_Panel");
                        resource = Instantiate(resource) as GameObject;
                        WideUseCardDetailPopup_Panel = resource.GetComponent<WideUseCardDetailPopup>();
                        WideUseCardDetailPopup_Panel.transform.parent = this.gameObject.transform;
                        WideUseCardDetailPopup_Panel.transform.localPosition = new Vector3(0, 0, -650);
                        WideUseCardDetailPopup_Panel.transform.localScale = Vector3.one;
                        WideUseCardDetailPopup_Panel.transform.localRotation = Quaternion.identity;
                    }

                    if (WideUseCardDetailPopup_Panel != null)
                    {
                        WideUseCardDetailPopup_Panel.gameObject.SetActive(true);
                        // A card with an instance ID opens by ID. Otherwise a card code opens a
                        // generic detail view with the current uniform deck. With neither, the
                        // popup is hidden again.
                        if (pcard.MyID > 0)
                        {
                            WideUseCardDetailPopup_Panel.OpenPlayerCardDetailByID(pcard.MyID, false);
                        }
                        else if (pcard.MyCode > 0)
                        {
                            WideUseCardDetailPopup_Panel.OpenPlayerCardDetail(pcard.MyCode, 0, (int)GameManager.Instance.myUniformDeckCode, 0);
                        }
                        else
                        {
                            WideUseCardDetailPopup_Panel.gameObject.SetActive(false);
                        }
                    }
                    break;
                }
            }
        }
    }

    void CurrentActLevelClear()
    {
        int cupAct = PlayerPrefs.GetInt(GameManager.Instance.CupAct);
        int cupActLevel = PlayerPrefs.GetInt(GameManager.Instance.CupActLevel);

        Debug.LogError(cupAct + "  /   " + cupActLevel);

        GameManager.Instance.GetCupActInfoTable(cupAct, cupActLevel, out cupActClearInfo);


        // Only the first 10 cupindex entries are checked, and the first 65535 marks the end of the
        // list. If none is 65535, actCupMax keeps its earlier value, which is 0 on the first call.
        for (int i = 0; i < 10; ++i)
        {
            if (cupActClearInfo.cupindex[i] == 65535)
            {
                actCupMax = i;
                break;
            }
        }


        // Act level 1, 2 or 3 selects the Easy, Normal or Hard clear list. Any other level leaves
        // bActClear as Start set it.
        switch (cupActLevel)
        {
            case 1:
                if (GameManager.Instance.m_cEasyModeClearInfoList.Count != 0)
                {
                    int count = 0;

                    // For each cleared entry, the code derives its cup index and counts matches
                    // against the act's cups. Example: cupindex 201, 202, 203, 65535 gives
                    // actCupMax 3; clears that map to 201 and 203 give count 2, so the act stays
                    // uncleared. A cup listed twice counts twice.
                    for (int i = 0; i < GameManager.Instance.m_cEasyModeClearInfoList.Count; ++i)
                    {
                        for (int j = 0; j < actCupMax; ++j)
                        {
                            if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cEasyModeClearInfoList[i].m_nCup, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nStage) == cupActClearInfo.cupindex[j])
                            {
                                count += 1;
                            }
                        }
                    }

                    // With actCupMax 0 and a non-empty list, the count of 0 equals it and the act
                    // counts as cleared.
                    if (actCupMax == count)
                    {
                        Debug.LogError(actCupMax + "    /   " + count);
                        bActClear = true;
                    }
                    else
                        bActClear = false;
                }
                else
                    bActClear = false;
                break;

            case 2:

                // Normal level, counted the same way as the Easy list above.
                if (GameManager.Instance.m_cNormalModeClearInfoList.Count != 0)
                {
                    int count = 0;

                    for (int i = 0; i < GameManager.Instance.m_cNormalModeClearInfoList.Count; ++i)
                    {
                        for (int j = 0; j < actCupMax; ++j)
                        {
                            if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cNormalModeClearInfoList[i].m_nCup, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nStage) == cupActClearInfo.cupindex[j])
                            {
                                count += 1;
                            }
                        }
                    }

                    if (actCupMax == count)
                        bActClear = true;
                    else
                        bActClear = false;
                }
                else
                    bActClear = false;

                break;

            case 3:

                // Hard level, counted the same way as the Easy list above.
                if (GameManager.Instance.m_cHardModeClearInfoList.Count != 0)
                {
                    int count = 0;

                    for (int i = 0; i < GameManager.Instance.m_cHardModeClearInfoList.Count; ++i)
                    {
                        for (int j = 0; j < actCupMax; ++j)
                        {
                            if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cHardModeClearInfoList[i].m_nCup, GameManager.Instance.m_cHardModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cHardModeClearInfoList[i].m_nStage) == cupActClearInfo.cupindex[j])
                            {
                                count += 1;
                            }
                        }
                    }

                    if (actCupMax == count)
                        bActClear = true;
                    else
                        bActClear = false;
                }
                else
                    bActClear = false;
                break;
        }
    }
    /// <summary>
    /// 백키 액션
    /// </summary>
    void ClickBackButton()
    {
    }
}
