/*
 * Builds and runs a cup-mode pre-match screen: on Start it shows the opponent for the current
 * round, the three mission texts and the reward cards, and decides between a first start and a
 * retry by comparing the first league entry's round with GameManager.cupmodeRound. The start
 * button checks the whistle balance, asks for a ball cost first on a retry, and then sends a start
 * request whose callback either plays the start effect and loads the game scene or rolls the round
 * back and unlocks the screen. The bGameStartCheck flag is shared by the start, close and
 * team-manager handlers so nothing else runs while a request is pending. Boost item clicks keep
 * running gold and cash totals that are pushed to the top bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CupLeagueListEnemy : MonoBehaviour {
    public UILabel Round;
    /// <summary>
    /// Team index of the opponent found by SetEnemyIcon; ClickTeamInfo and ShowTeamInfo also read
    /// it. If no league entry matches the round, the value from the previous lookup stays.
    /// </summary>
    public int EnemyTeamIndex;
    public UISprite EnemyIcon;
    private string spritename;

    public UISprite WhistleNum;

    public UILabel CupName;
    public UILabel EnemyTeamPower;

    /// <summary>
    /// Set to true when a start request succeeds (and, for bCupModeEnd, when CupModeEnd succeeds).
    /// </summary>
    private bool bCupModeStart = false;
    private bool bCupModeEnd = false;

    public bool bGameStart = false;
    public UILabel[] MissionName = new UILabel[3];
    public UnityEngine.GameObject[] RewardArrow = new UnityEngine.GameObject[2];
    public GameObject RewardPopup;
    public UILabel RewardLabel;
    public UILabel ReadyLabel;

    private GameObject prefab;
    /// <summary>
    /// Built only in CUP mode by SetCard; each object is named "1" to "10", and PlayerCardClicked
    /// matches a clicked object by that name.
    /// </summary>
    public GameObject[] cardObject = new GameObject[10];
    public CardBaseGlobal[] cardBaseClass = new CardBaseGlobal[10];

    /// <summary>
    /// Used only in DAILYCUP mode; these two slots already exist, so SetCard fills them in place of
    /// instantiating new ones.
    /// </summary>
    public GameObject[] DailyCupcardObject = new GameObject[2];
    public CardBaseGlobal[] DailyCupcardBaseClass = new CardBaseGlobal[2];

    public ItemCardBase[] DailyCupRewardItem = new ItemCardBase[2];

    /// <summary>
    /// Guards SetCard so the cards are built once. Set() clears it again.
    /// </summary>
    public bool bCardSet = false;

    //부스트 아이템
    private long addGoldValue = 0;
    /// <summary>
    /// addGoldValue above and this field hold the cost of the selected boost items. They are zero
    /// or negative: selecting an item subtracts its price and deselecting adds it back, so currency
    /// plus this value is what would remain.
    /// </summary>
    private int addCashValue = 0;

    public GameObject[] CupType = new GameObject[2];

    public GameObject BoostItemBaseObject;
    public GameObject[] BoostItem = new GameObject[4];
    public GameObject[] RandBoostItem = new GameObject[2];
    public ChargeCashPopup chargeCashPopup;
    public ChargeGoldPopup chargeGoldPopup;
    public GameObject chargeWhistlePopup;
    public BoostItemExplainPopup boostItemExplainPopup;

    public GameObject ReGameStart;
    /// <summary>
    /// True when entry 0's round is below cupmodeRound. In that case the start goes down the retry
    /// path, which asks for a ball cost and keeps the round number unchanged.
    /// </summary>
    public bool bReGameStart = false;

    public UILabel GameStart;

    public GameObject CashInfo;
    public UILabel CashInfoLabel;

    /// <summary>
    /// Filled from the cup table by ClickCupLeagueGameStart and later passed to the start log in
    /// NetCupModeStart, so it holds the value from the last click.
    /// </summary>
    private int needWhistleCount = 0;

    public UILabel label_vsRank;
    public UILabel label_vsRecord;
    public UILabel label_vsScore;
    public UILabel label_vsTeamName;
    public UISprite spr_vsTeamEmlem;

    public GameObject TeamInfo;
    public UIButton StartButton;

    Animator whistleEffect = null;

    /// <summary>
    /// Lock that is set before a start request and cleared only when that request fails. While it
    /// is set, a second start, the close button and the team manager button do nothing.
    /// </summary>
    private bool bGameStartCheck = false;
    /// <summary>
    /// Marks that ClickCupLeagueGameStart incremented cupmodeRound, so a failed request can
    /// decrement it again.
    /// </summary>
    private bool bRoundAdvanced = false;

    void Start() {
        prefab = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
        BoostItemBaseObject = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/BoostItem");

        Set();

        // Same test as in SetEnemyIcon. When entry 0's round is behind cupmodeRound, the current
        // round is a retry, so the button text and bReGameStart are switched.
        if (GameManager.Instance.m_nLeagueInfoList[0].m_nRound < GameManager.Instance.cupmodeRound)
        {
            GameStart.text = GameManager.Instance.GetLocalizationSystemTxt(810);
            bReGameStart = true;
        }
        else
        {
            GameStart.text = GameManager.Instance.GetLocalizationSystemTxt(809);
        }

        // Runs after Set(), which clears bCardSet, so the reward cards are always built here on
        // the first pass.
        SetCard();
    }

    void Update() {
    }

    public void Set()
    {
        // Only one of the two cup-type images is shown. Any other m_nCup value leaves both images
        // unchanged.
        if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupListCategory.CUP) {
			//CupLeague_MatchTable_img_cup
            CupType[0].SetActive(true);
            CupType[1].SetActive(false);
		} else if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupListCategory.DAILYCUP) {
			//CupLeague_MatchTable_img_dailycup
            CupType[0].SetActive(false);
            CupType[1].SetActive(true);
		}

        SetEnemyIcon();

        SetMission();

        // Resets the reward popup toggle, the card guard and the start lock. After this, SetCard
        // will build the cards again and the start button works again.
        bGameStart = false;

        bCardSet = false;

        bGameStartCheck = false;
    }

    public void SetEnemyIcon() {
        // Works out which round to display. If entry 0's round is below cupmodeRound, the
        // displayed round is one less: for example cupmodeRound 5 with entry 0 at round 4 gives 4.
        // That value is then used to search entries 1 onward, so entry 0 is never picked as the
        // opponent.
        int iTempRound = GameManager.Instance.cupmodeRound;
        ChaGuPacketLib.PktStruct.CUPMODE_LEAGUE_INFO firstInfo = GameManager.Instance.m_nLeagueInfoList[0];
        if (firstInfo.m_nRound < GameManager.Instance.cupmodeRound)
        {
            iTempRound--;
        }

        // A round that matches none of the four eRound values leaves the Round label unchanged.
        switch (iTempRound)
        {
            case (int)GameIDEnum.eRound.SIXTEEN:
                Round.text = GameManager.Instance.GetLocalizationSystemTxt(811);
                break;
            case (int)GameIDEnum.eRound.EIGHT:
                Round.text = GameManager.Instance.GetLocalizationSystemTxt(812);
                break;
            case (int)GameIDEnum.eRound.FOUR:
                Round.text = GameManager.Instance.GetLocalizationSystemTxt(813);
                break;
            case (int)GameIDEnum.eRound.TWO:
                Round.text = GameManager.Instance.GetLocalizationSystemTxt(814);
                break;
        }

        // Takes the first entry after index 0 whose round equals iTempRound.
        for (int i = 1; i < GameManager.Instance.m_nLeagueInfoList.Count; i++)
        {
            if (iTempRound == GameManager.Instance.m_nLeagueInfoList[i].m_nRound)
            {
                EnemyTeamIndex = GameManager.Instance.m_nLeagueInfoList[i].m_nTeamIndex;
                break;
            }
        }

        string spriteName1 = "emblem_";
        ChaGuPacketLib.PktStruct.CUPMODE_LEAGUE_INFO EnemyTeam = new ChaGuPacketLib.PktStruct.CUPMODE_LEAGUE_INFO();
        GameManager.CupTeamTable cupTeam = GameManager.Instance.GetCupTeamTable(EnemyTeamIndex);
        GameManager.CupListTable CupList;

        GameManager.Instance.GetCupTable(EnemyTeamIndex, out CupList);
        GameManager.Emblem EmblemInfo = GameManager.Instance.GetEmblemTable(cupTeam.markName);
        // The sprite name is "emblem_" followed by the emblem's sprite_number from the table
        // lookup on the team's markName.
        EnemyIcon.spriteName = spriteName1 + EmblemInfo.sprite_number;
        EnemyIcon.MakePixelPerfect();

        CupName.text = cupTeam.teamName;
        // The team power is cast to int before display, so any fraction is dropped.
        EnemyTeamPower.text = ((int)GameManager.Instance.GetCupTeamPower(cupTeam)).ToString();
    }

    private void SetCard() {
        if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupListCategory.CUP) {
            if (!bCardSet) {
                GameManager.CupListTable cupitem;
                // The reward set comes from the cup index saved in PlayerPrefs, and not from
                // m_nSchedule.m_nCupIndex, which the start code uses.
                GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupitem);

                GameManager.CupRewardTable cuprewarditem;
                GameManager.Instance.GetCupRewardTable(cupitem.rewardindex, out cuprewarditem);

                for (int i = 0; i < 10; i++) {
                    cardObject[i] = Instantiate(Resource.Load<GameObject>("Prefabs/CardBaseObject_Global")) as GameObject;
                    // Scene slots are named with two-digit numbers. Indices 0 to 8 get a leading
                    // zero ("Slot_01" to "Slot_09"), and index 9 becomes "Slot_10".
                    if (i < 9)
                    {
                        cardObject[i].transform.parent = GameObject.Find("[27-28]Slot_0" + (i + 1).ToString()).transform;
                    }
                    else
                    {
                        cardObject[i].transform.parent = GameObject.Find("[27-28]Slot_" + (i + 1).ToString()).transform;
                    }
                    cardObject[i].transform.localPosition = new Vector3(0, -2, -100);
                    cardObject[i].transform.localScale = new Vector3(0.37f, 0.37f, 1.0f);
                    cardObject[i].name = (i + 1).ToString();

                    cardBaseClass[i] = cardObject[i].GetComponent<CardBaseGlobal>();

                    // The button message is routed to the scene object "OtherTeam". A card prefab
                    // without UIButtonMessage is left unrouted.
                    UIButtonMessage btnMessage = cardBaseClass[i].GetComponent<UIButtonMessage>();
                    if (btnMessage != null) {
                        btnMessage.target = GameObject.Find("OtherTeam");
                    }

                    // Reward card i comes straight from card[i], so the reward table needs at
                    // least ten entries for CUP mode.
                    cardBaseClass[i].MakePlayerCard(cuprewarditem.card[i], 1, 0, GameManager.Instance.myUniformDeckCode.v);
                }

                bCardSet = true;
            }
        } else if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupListCategory.DAILYCUP) {
            if (!bCardSet) {
                GameManager.CupListTable cupitem;
                GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupitem);

                GameManager.CupRewardTable cuprewarditem;
                GameManager.Instance.GetCupRewardTable(cupitem.rewardindex, out cuprewarditem);

                for (int i = 0; i < 2; i++) {
                    UIButtonMessage btnMessage = DailyCupcardBaseClass[i].GetComponent<UIButtonMessage>();
                    if (btnMessage != null) {
                        btnMessage.target = GameObject.Find("OtherTeam");
                    }

                    // The two daily cup slots show reward entries 8 and 9. A code above 100000000
                    // is drawn as a player card, and any other code as an item card, and only the
                    // matching object is activated.
                    if (cuprewarditem.card[8 + i] > 100000000)
                    {
                        DailyCupcardBaseClass[i].gameObject.SetActive(true);
                        DailyCupRewardItem[i].gameObject.SetActive(false);
                        DailyCupcardBaseClass[i].MakePlayerCard(cuprewarditem.card[8 + i], 1, 0, GameManager.Instance.myUniformDeckCode.v);
                    }
                    else 
                    {
                        DailyCupcardBaseClass[i].gameObject.SetActive(false);
                        DailyCupRewardItem[i].gameObject.SetActive(true);
                        DailyCupRewardItem[i].MakeCard(cuprewarditem.card[8 + i], 1, CardBase.UniformType.HOME_PLAYER);
                    }
                }

                bCardSet = true;
            }
        }
    }

    private void SetMission()
    {
        GameManager.CupListTable cupitem;
        GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupitem);

        GameManager.CupMissionTable missionitem;
        GameManager.Instance.GetCupMissionTable(cupitem.missionindex, out missionitem);

        GameManager.CupMissionInfoTable missioninfoitem;

        // Fills exactly three mission labels. factornum gives how many values go into the text's
        // format placeholders: with 1, value1[i] fills {0}, and with 2, value2[i] also fills {1}.
        // Any other factornum leaves the label unchanged.
        for (int i = 0; i < 3; ++i)
        {
            GameManager.Instance.GetCupMissionInfoTable(missionitem.condition[i], out missioninfoitem);
            switch(missioninfoitem.factornum)
            {
                case 0:
                    MissionName[i].text = missioninfoitem.text;
                    break;
                case 1:
                    MissionName[i].text = string.Format(missioninfoitem.text, missionitem.value1[i]);
                    break;
                case 2:
                    MissionName[i].text = string.Format(missioninfoitem.text, missionitem.value1[i], missionitem.value2[i]);
                    break;
                    
            }
        }
    }
    //----------------------------------------------------------------------------------------
    void ClickCupLeagueGameStart() {
        if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.CUP_MODE) {
            TutorialManager.Instance.Progress();
        }

        // Costs are looked up by m_nSchedule.m_nCupIndex. If the table returns null, both costs
        // stay 0, so the whistle check always passes.
        int m_needball = 0;

        GameManager.CupListTable listinfo;
        GameManager.Instance.GetCupTable(GameManager.Instance.m_nSchedule.m_nCupIndex, out listinfo);

        if (listinfo != null)
        {
            m_needball = listinfo.needball;
            needWhistleCount = listinfo.needwhistl;
        }

        if (bReGameStart)
        {
            // A shortfall opens a warning popup with the missing amount: for example, 3 whistles
            // needed and 1 owned asks for 2.
            if (GameManager.Instance.myWhistleCount.v < needWhistleCount)
            {
                GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, needWhistleCount - GameManager.Instance.myWhistleCount.v);
            }
            else if (!bGameStartCheck)
            {
                // On a retry, no request is sent here. A cost popup shows the ball cost and calls
                // ClickReTryOK on this object when the player confirms.
                CupLeagueList.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.CHAGUBALL, gameObject, GameManager.Instance.GetLocalizationSystemTxt(837), m_needball, "ClickReTryOK");
            }
        }
        else
        {
            if (GameManager.Instance.myWhistleCount.v < needWhistleCount)
            {
                GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, needWhistleCount - GameManager.Instance.myWhistleCount.v);
            }
            else if (!bGameStartCheck)
            {
                // Set before the request goes out, so repeated clicks cannot send a second request
                // while the network reply is pending.
                bGameStartCheck = true;
                bool[] autotool = new bool[4];
                // When entry 0 is behind, the round stays as it is and the last argument is 1.
                // Otherwise the round is advanced first, the advanced value is sent with a last
                // argument of 0, and bRoundAdvanced records this so NetCupModeStart can undo it on
                // failure.
                if (GameManager.Instance.m_nLeagueInfoList[0].m_nRound < GameManager.Instance.cupmodeRound)
                {
                    NetManager.Instance.CupModeStart(NetCupModeStart, 0, autotool, GameManager.Instance.cupmodeRound, 0, 1);
                }
                else
                {
                    GameManager.Instance.cupmodeRound++;
                    bRoundAdvanced = true;
                    NetManager.Instance.CupModeStart(NetCupModeStart, 0, autotool, GameManager.Instance.cupmodeRound, 0, 0);
                }
            }
        }
    }

    public void ClickCupLeagueReGameStart()
    {
        // Same lock as the normal start. It sends the unchanged cupmodeRound with a last argument
        // of 1, which matches the retry case in ClickCupLeagueGameStart.
        if (!bGameStartCheck)
        {
            bGameStartCheck = true;
            bool[] autotool = new bool[4];
            NetManager.Instance.CupModeStart(NetCupModeStart, 0, autotool, GameManager.Instance.cupmodeRound, 0, 1);
        }
    }

    /// <summary>
    /// Callback for both start paths. On success it logs the start and launches DoStartGame by
    /// name. On failure it undoes a round increment made by this screen and releases the lock so
    /// the player can try again.
    /// </summary>
    public void NetCupModeStart(bool bSuccess, int resultValue) {
        if (bSuccess) {
             
            bCupModeStart = true;
            int m_UseBallerFlag = 0;
            int m_needball = 0;

            GameManager.CupListTable cupitem;
            GameManager.Instance.GetCupTable(GameManager.Instance.m_nSchedule.m_nCupIndex, out cupitem);
            // Only a retry reports ball use. A first start logs flag 0 and a ball cost of 0.
            if (bReGameStart)
            {
                m_UseBallerFlag = 1;
                m_needball = cupitem.needball;
            }

            FenretoLogManager.Instance.CupStart_Global(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), GameManager.Instance.cupmodeRound, needWhistleCount, m_UseBallerFlag, m_needball);
            
            StartCoroutine("DoStartGame");
            
        } else {
            if (bRoundAdvanced) {
                GameManager.Instance.cupmodeRound--;
                bRoundAdvanced = false;
            }
            bGameStartCheck = false;
        }
    }

    /// <summary>
    /// Ignored while a start request is pending or the game is loading.
    /// </summary>
    void ClickCupLeagueGameStartClose() {
        if (!bGameStartCheck) {
            gameObject.SetActive(false);
        }
    }

    void ClickCupLeagueTeamManager() {
        if (!bGameStartCheck) {
            GameManager.Instance.EnterToTeamManagingScene();
        }
    }

    public void CupModeEnd(bool bSuccess, int resultValue) {
        if (bSuccess) {
            bCupModeEnd = true;

            Debug.Log("컵모드 종료 성공");
        }
    }

    public void ClickCupLeagueRewardPopup()
    {
        // bGameStart only tracks whether the reward popup is open. Each call flips the popup, the
        // two labels and the two arrows between their two states.
        if (!bGameStart)
        {
            bGameStart = true;
            RewardPopup.SetActive(true);
            RewardLabel.gameObject.SetActive(false);
            ReadyLabel.gameObject.SetActive(true);
            RewardArrow[0].SetActive(false);
            RewardArrow[1].SetActive(true);
            // Has no effect once bCardSet is true, so opening the popup again does not duplicate
            // cards.
            SetCard();
           
        }
        else
        {
            bGameStart = false;
            RewardPopup.SetActive(false);
            RewardLabel.gameObject.SetActive(true);
            ReadyLabel.gameObject.SetActive(false);
            RewardArrow[0].SetActive(true);
            RewardArrow[1].SetActive(false);
        }
    }

    //부스트
    public void InitBoostItem()
    {
        // Creates four boost item buttons under this object, spaced 125 units apart at x = 135,
        // 260, 385 and 510. Each one uses indices 0 to 3 and reports clicks to ClickBoostItem.
        // Calling this again creates a new set and overwrites the array entries.
        for (int i = 0; i < 4; i++) {
            int itemCode = GameManager.Instance.singleLeagueBoostItemCodeList[i];
            GameManager.ItemBoostCard itemInfo = GameManager.Instance.GetItemBoostCard(itemCode);

            BoostItem[i] = Instantiate(BoostItemBaseObject, Vector3.zero, Quaternion.identity) as GameObject;

            SingleLeagueBoostItem comp = BoostItem[i].GetComponent<SingleLeagueBoostItem>();
            comp.SetBoostItem(i, itemCode, itemInfo.spriteName, itemInfo.price, itemInfo.payType, itemInfo.maxCount, false, false, ClickBoostItem);

            BoostItem[i].transform.parent = this.gameObject.transform;
            BoostItem[i].transform.localPosition = new Vector3(135 + (i * 125), 105, -10);

            BoostItem[i].transform.localScale = new Vector3(1, 1, 1);
            BoostItem[i].transform.localRotation = Quaternion.identity;

            UIButtonMessage btnMsg = BoostItem[i].GetComponent<UIButtonMessage>();
            btnMsg.functionName = "onClick";
        }

        UpdateRandBoostItem();
    }

    /// <summary>
    /// Called by a boost item with its requested select state. An item can be selected only if the
    /// balance plus the already committed total still covers its price. For example, with 1000 gold
    /// and 600 already committed (addGoldValue -600), a 500-gold item fails because 400 &lt; 500,
    /// so it is rejected and the charge popup opens. Indices outside 0 to 3 (the random items use 4
    /// and 5) and pay types other than 0 and 1 change no totals but still update the item state and
    /// the top bar.
    /// </summary>
    void ClickBoostItem(int index, bool bSelect, int itemPrice, int itemPayType, int itemCode, SingleLeagueBoostItem boostItemComp)
    {
        SoundManager.Instance.PlaySound(1022);

        if (index >= 0 && index < 4)
        {
            if (itemPayType == 0) //gold
            {
                if (bSelect) //선택됨
                {
                    if (GameManager.Instance.myGold.v + addGoldValue < itemPrice)
                    {
                        bSelect = false;
                        chargeGoldPopup.OpenPopup();
                    }
                    else
                    {
                        addGoldValue -= itemPrice;
                    }
                }
                else //선택해제됨
                {
                    addGoldValue += itemPrice;
                }
            }
            else if (itemPayType == 1) //cash
            {
                if (bSelect)
                {
                    if (GameManager.Instance.myCash.v + addCashValue < itemPrice)
                    {
                        bSelect = false;
                        chargeCashPopup.OpenPopup();
                    }
                    else
                    {
                        addCashValue -= itemPrice;
                    }
                }
                else
                {
                    addCashValue += itemPrice;
                }
            }
        }

        // Pushes the result back to the item, so a rejected selection shows as unselected, then
        // refreshes the top bar with the running totals.
        boostItemComp.SetSelectValue(bSelect);
        GameManager.Instance.SetTopBarAddGold(addGoldValue);
        GameManager.Instance.SetTopBarAddCash(addCashValue);
        GameManager.Instance.UpdateTopBar();
        boostItemExplainPopup.OpenPopup(itemCode, index);
    }

    /// <summary>
    /// Handles the two random boost slots in the same way. A code above zero creates the slot
    /// object on first use, positions it, and then configures it with index 4 or 5 and the true
    /// flag. A code of zero or less only hides an existing slot.
    /// </summary>
    public void UpdateRandBoostItem() {
        int itemCode0 = GameManager.Instance.mySingleLeagueRandomItem[0];
        int itemCode1 = GameManager.Instance.mySingleLeagueRandomItem[1];

        if (itemCode0 > 0) {
            GameManager.ItemBoostCard itemInfo = GameManager.Instance.GetItemBoostCard(itemCode0);

            if (RandBoostItem[0] == null) {
                RandBoostItem[0] = Instantiate(BoostItemBaseObject, Vector3.zero, Quaternion.identity) as GameObject;
                RandBoostItem[0].transform.parent = this.gameObject.transform;
                RandBoostItem[0].transform.localPosition = new Vector3(305, -145, 50);
                RandBoostItem[0].transform.localScale = new Vector3(1, 1, 1);
                RandBoostItem[0].transform.localRotation = Quaternion.identity;
                RandBoostItem[0].gameObject.name = string.Format("{0}", "RandomBoostItem0");

                UIButtonMessage btnMsg = RandBoostItem[0].GetComponent<UIButtonMessage>();
                btnMsg.functionName = "onClick";
            }

            RandBoostItem[0].SetActive(true);
            SingleLeagueBoostItem comp = RandBoostItem[0].GetComponent<SingleLeagueBoostItem>();
            comp.SetBoostItem(4, itemCode0, itemInfo.spriteName, itemInfo.price, itemInfo.payType, itemInfo.maxCount, false, true, ClickBoostItem);
            comp.ShowJustBoostItem(true);
        }
        else {
            if (RandBoostItem[0] != null) {
                RandBoostItem[0].SetActive(false);
            }
        }

        if (itemCode1 > 0) {
            GameManager.ItemBoostCard itemInfo = GameManager.Instance.GetItemBoostCard(itemCode1);

            if (RandBoostItem[1] == null) {
                RandBoostItem[1] = Instantiate(BoostItemBaseObject, Vector3.zero, Quaternion.identity) as GameObject;
                RandBoostItem[1].transform.parent = this.gameObject.transform;
                RandBoostItem[1].transform.localPosition = new Vector3(430, -145, 0);
                RandBoostItem[1].transform.localScale = new Vector3(1, 1, 1);
                RandBoostItem[1].transform.localRotation = Quaternion.identity;
                RandBoostItem[1].gameObject.name = string.Format("{0}", "RandomBoostItem1");

                UIButtonMessage btnMsg = RandBoostItem[1].GetComponent<UIButtonMessage>();
                btnMsg.functionName = "onClick";
            }

            RandBoostItem[1].SetActive(true);
            SingleLeagueBoostItem comp = RandBoostItem[1].GetComponent<SingleLeagueBoostItem>();
            comp.SetBoostItem(5, itemCode1, itemInfo.spriteName, itemInfo.price, itemInfo.payType, itemInfo.maxCount, false, true, ClickBoostItem);
            comp.ShowJustBoostItem(true);
        }
        else {
            if (RandBoostItem[1] != null) {
                RandBoostItem[1].SetActive(false);
            }
        }
    }

    void ClickTeamInfo() {
        ShowTeamInfo(EnemyTeamIndex);
    }

    void ClickTeamInfoClose() {
        TeamInfo.SetActive(false);
    }

    void ShowTeamInfo(int index) {
        TeamInfo.SetActive(true);

        GameManager.SingleLeagueVsTeamInfo teamInfo = new GameManager.SingleLeagueVsTeamInfo();

        GameManager.CupTeamTable enemyInfo = GameManager.Instance.GetCupTeamTable(EnemyTeamIndex);
        int representIdx = 0;
        // Copies the 11 player codes. If the represent player code appears more than once, the
        // last match wins. If it does not appear, index 0 is used. Every player gets level 1 and
        // the team's shared condition.
        for (int i = 0; i < 11; i++) {
            teamInfo.playerCardCode[i] = enemyInfo.player[i];
            if (teamInfo.playerCardCode[i] == enemyInfo.represent_player) {
                representIdx = i;
            }
            teamInfo.playerCondition[i] = enemyInfo.condition;
            teamInfo.playerLevel[i] = 1;
        }
        teamInfo.representPlayerIndex = representIdx;
        teamInfo.uniformCode = enemyInfo.uniform_number;
        teamInfo.managerCardCode = enemyInfo.manager;
        teamInfo.managerFormationIndex = 1; // 미정
        teamInfo.vsTeamFormation = enemyInfo.formation;
        teamInfo.score = 0; // 미정
        teamInfo.win = 0;
        teamInfo.lose = 0;
        teamInfo.draw = 0;
        teamInfo.emblemCode = enemyInfo.markName;
        teamInfo.setDeckCode = 0;
        teamInfo.shoesCardIndex = 0;
        teamInfo.maskCardIndex = 0;

        GameManager.CupTeamTable cupTeam = GameManager.Instance.GetCupTeamTable(EnemyTeamIndex);
        // The view and the represent player model are found by their scene object names, so both
        // objects must exist when team info is opened.
        SelectionPlayer selectionPlayerScript = GameObject.Find("SelectionPlayerRoot").GetComponent<SelectionPlayer>();
        selectionPlayerScript.ShowForSingleLeague(teamInfo, (int)GameManager.Instance.GetCupTeamPower(cupTeam), enemyInfo.setDeck);

        GameManager.PlayerCard representPlayer = GameManager.Instance.GetPlayerCardTable(enemyInfo.represent_player);
        GameManager.ItemUniformCard itemUniformCard = GameManager.Instance.GetItemUniformCard(enemyInfo.uniform_number);
        GameManager.ItemShoesCard itemShoesCard = GameManager.Instance.GetItemShoesCard(teamInfo.shoesCardIndex);
        GameObject.Find("RepresentPlayerObject").GetComponent<RepresentPlayerObject>().MakePlayer(representPlayer.facename, false, itemUniformCard, RepresentPlayerObject.UniformType.HOME_PLAYER, itemShoesCard, representPlayer.skinName);
        GameObject.Find("RepresentPlayerObject").GetComponent<RepresentPlayerObject>().FlipX(true);

        label_vsTeamName.text = enemyInfo.teamName;
        GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(enemyInfo.markName);
        if (emblem != null)
        {
            spr_vsTeamEmlem.spriteName = string.Format("emblem_{0}", emblem.sprite_number);
        }
    }

    /// <summary>
    /// Start sequence after a successful request. It plays the whistle or ball effect on the start
    /// button, waits about one second, opens the two loading panels with half-second gaps and then
    /// loads the "SingleActionPlay" scene.
    /// </summary>
    IEnumerator DoStartGame()
    {        
        SoundManager.Instance.PlaySound(1010);

        // The effect is created once under the start button and reused on later starts. Its z is
        // pushed to -600 so it draws in front.
        if (whistleEffect == null) {
            whistleEffect = GameUtils.AddWhistleEffect(StartButton.transform);
        }

        Vector3 vTempPos = whistleEffect.transform.localPosition;
        whistleEffect.transform.localPosition = new Vector3(vTempPos.x, vTempPos.y, -600);
        whistleEffect.gameObject.SetActive(false);

        GameManager.CupListTable cupitem;
        GameManager.Instance.GetCupTable(GameManager.Instance.m_nSchedule.m_nCupIndex, out cupitem);

        int Cost = 0;
        if (bReGameStart)
        {
            Cost = cupitem.needball;

            // The animation name is built from the cost: for example, a ball cost of 2 gives
            // "Start_Button_Ball_02_EF". A zero ball cost plays no ball effect.
            string st1 = "Start_Button_Ball_0";
            string st2 = "_EF";
            if (Cost != 0) {
                whistleEffect.gameObject.SetActive(true);
                whistleEffect.Play(st1 + Cost + st2);
            }
        }
        else
        {
            Cost = cupitem.needwhistl;

            string st1 = "Start_Button_Whistle_0";
            string st2 = "_EF";
            whistleEffect.gameObject.SetActive(true);
            whistleEffect.Play(st1 + Cost + st2);
        }

        // Both paths wait one second in total. A first start waits once. A retry waits half a
        // second, plays the whistle effect, and then waits another half second.
        if (!bReGameStart)
        {   
            yield return new WaitForSeconds(1.0f);
        }
        else if (bReGameStart) {
            yield return new WaitForSeconds(0.5f);

            Cost = cupitem.needwhistl;
            Debug.LogError(Cost);
            string st1 = "Start_Button_Whistle_0";
            string st2 = "_EF";
            if (!whistleEffect.gameObject.activeSelf) {
                whistleEffect.gameObject.SetActive(true);
            }
            whistleEffect.Play(st1 + Cost + st2);

            yield return new WaitForSeconds(0.5f);
        }

        // Game mode flags are reset and cupModeGame is set before loading starts, so the cup game
        // scene reads them when it opens.
        GameManager.Instance.ResetGameMode();
        GameManager.Instance.cupModeGame = true;
        SceneManager.Instance.OpenBaseLoadingPanel();
        yield return new WaitForSeconds(0.5f);
        SceneManager.Instance.OpenGameLoadingPanel(true, transform.parent.gameObject);
        yield return new WaitForSeconds(0.5f);

        GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_GAME);
        SceneManager.Instance.LoadLevel("SingleActionPlay");
    }

    private WideUseCardDetailPopup WideUseCardDetailPopup_Panel;
    /// <summary>
    /// Finds the clicked card by comparing object names with the reward cards of the active cup
    /// type and uses the first match. The detail popup is created once on first use and reused.
    /// </summary>
    void PlayerCardClicked(GameObject obj)
    {
        if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupListCategory.CUP)
        {
            for (int i = 0; i < 10; i++)
            {
                if (obj.name == cardBaseClass[i].gameObject.name)
                {
                    CardBaseGlobal TempArray = cardBaseClass[i].GetComponent<CardBaseGlobal>();

                    if (TempArray != null)
                    {
                        if (WideUseCardDetailPopup_Panel == null)
                        {
                            GameObject tempObj = Resource.Load<GameObject>("Prefabs/WideUseCardDetailPopup_Panel");
                            tempObj = Instantiate(tempObj) as GameObject;
                            WideUseCardDetailPopup_Panel = tempObj.GetComponent<WideUseCardDetailPopup>();

                            WideUseCardDetailPopup_Panel.transform.parent = this.gameObject.transform;
                            WideUseCardDetailPopup_Panel.transform.localPosition = new Vector3(0f, 0f, -650f);
                            WideUseCardDetailPopup_Panel.transform.localScale = Vector3.one;
                            WideUseCardDetailPopup_Panel.transform.localRotation = Quaternion.identity;
                        }

                        if (WideUseCardDetailPopup_Panel != null)
                        {
                            WideUseCardDetailPopup_Panel.gameObject.SetActive(true);

                            // A card with an ID opens by ID, and otherwise one with a code opens
                            // by code. A card with neither closes the popup it just activated.
                            if (TempArray.MyID > 0)
                                WideUseCardDetailPopup_Panel.OpenPlayerCardDetailByID(TempArray.MyID);
                            else if (TempArray.MyCode > 0)
                                WideUseCardDetailPopup_Panel.OpenPlayerCardDetail(TempArray.MyCode, 0, (int)GameManager.Instance.myUniformDeckCode, 0);
                            else
                                WideUseCardDetailPopup_Panel.gameObject.SetActive(false);

                        }
                        break;
                    }
                }
            }
        }
        else if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupListCategory.DAILYCUP)
        {
            for (int i = 0; i < 2; i++)
            {
                if (obj.name == DailyCupcardBaseClass[i].gameObject.name)
                {
                    CardBaseGlobal TempArray = DailyCupcardBaseClass[i].GetComponent<CardBaseGlobal>();

                    if (TempArray != null)
                    {
                        if (WideUseCardDetailPopup_Panel == null)
                        {
                            GameObject tempObj = Resource.Load<GameObject>("Prefabs/WideUseCardDetailPopup_Panel");
                            tempObj = Instantiate(tempObj) as GameObject;
                            WideUseCardDetailPopup_Panel = tempObj.GetComponent<WideUseCardDetailPopup>();

                            WideUseCardDetailPopup_Panel.transform.parent = this.gameObject.transform;
                            WideUseCardDetailPopup_Panel.transform.localPosition = new Vector3(0f, 0f, -650f);
                            WideUseCardDetailPopup_Panel.transform.localScale = Vector3.one;
                            WideUseCardDetailPopup_Panel.transform.localRotation = Quaternion.identity;
                        }

                        if (WideUseCardDetailPopup_Panel != null)
                        {
                            WideUseCardDetailPopup_Panel.gameObject.SetActive(true);

                            if (TempArray.MyID > 0)
                                WideUseCardDetailPopup_Panel.OpenPlayerCardDetailByID(TempArray.MyID);
                            else if (TempArray.MyCode > 0)
                                WideUseCardDetailPopup_Panel.OpenPlayerCardDetail(TempArray.MyCode, 0, (int)GameManager.Instance.myUniformDeckCode, 0);
                            else
                                WideUseCardDetailPopup_Panel.gameObject.SetActive(false);

                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Confirm callback named in the retry cost popup. It closes that popup first and then sends
    /// the retry start request.
    /// </summary>
    void ClickReTryOK()
    {
        CupLeagueList.Instance.costCheckPopup.Close();
        ClickCupLeagueReGameStart();
    }

    void ClickTemamManager()
    {
        GameManager.Instance.EnterToTeamManagingScene();
    }
}
