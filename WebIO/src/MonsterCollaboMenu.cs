/*
 * Drives the collabo match setup panel: the player picks a difficulty, toggles four priced boost
 * items and up to two drawn ones, and starts a match. Selections are paid provisionally:
 * mAddGoldValue and mAddCashValue hold the pending deduction shown in the top bar until ClosePopup
 * resets them, while mBoostItem records the picks sent with the start request. Awake allocates
 * arrays, and Start builds the child popups and boost items and selects easy. OpenPopup fills the
 * team info. Starting runs local checks, an optional speed item prompt, a NetManager request, and
 * on success a timed move to the single play scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterCollaboMenu : MonoBehaviour {
    public const string PREFAB_PATH = "Prefabs/Collabo/Monster/MonsterCollaboMenuPanel";

    const string BOOST_ITEM_PREFAB_PATH = "Prefabs/SingleLeagueMode/BoostItemObj";

    const string CHARGE_GOLD_POPUP_PREFAB_PATH = "Prefabs/CommonPopup/ChargeGoldPopupPanel";
    const string CHARGE_CASH_POPUP_PREFAB_PATH = "Prefabs/CommonPopup/ChargeCashPopupPanel";
    const string BOOST_ITEM_EXPLAIN_POPUP_PREFAB_PATH = "Prefabs/CommonPopup/BoostItemExplainPanel";

    const string RANDOM_BOOST_POPUP_PREFAB_PATH = "Prefabs/CommonPopup/BuyRandomBoostPopupPanel";
    const string RANDOM_BOOST_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/Booster_Rouletteitem";
    const string ENEMY_TEAM_INFO_POPUP_PATH = "Prefabs/EnemyTeamInfoPanel";

    public UILabel teamPowerLabel;                          // 팀파워 정보
    public UILabel infoLabel;								// 오른쪽 아래 정보
    /// <summary>
    /// One check sprite per difficulty button, in easy, normal, hard order; each difficulty handler
    /// enables exactly one.
    /// </summary>
    public UISprite[] buttonCheckSprites = new UISprite[3];
    public UISprite[] boostFrameSprites = new UISprite[4];	// 버프 아이템 샐렉트 X 짤
    public UISprite[] boostCheckSprites = new UISprite[4];  // 버프 아이템 체크여부 V 짤

    /// <summary>
    /// Digit sprites for the team point number, filled from the right by the teamPoint setter.
    /// </summary>
    public UISprite[] pointSprites = new UISprite[8];

    public UIButton startButton;

    public UISprite[] randomInnerSprie = new UISprite[2];           // 확률형 아이템의 내부 연출용 스프라이트
    public UISprite[] randomItemSprite = new UISprite[2];           // 확률형 아이템의 공통 연출용 스프라이트
    public UILabel randomItemMovePriceLabel;

    /// <summary>
    /// Game loading panel that OpenPopup creates once, beside this panel under the same parent.
    /// </summary>
    GameObject gameLoadingPanelObj;

    [HideInInspector] public MainLobby mainLobby;
    public UITweener scrollTweener;              // 몬스터죠! 보드의 회전 애니메이션

    /// <summary>
    /// The four fixed boost items built in InitBoostItem; slot i matches mBoostItem[i].
    /// </summary>
    SingleLeagueBoostItem[] boostItem = new SingleLeagueBoostItem[4];
    /// <summary>
    /// Confirm/cancel prompt for the speed item, created the first time OnClickStartButton needs
    /// it.
    /// </summary>
    NormalPopup speedUpItemPopup;

    bool[] mBoostItem;               // 버프 아이템 체크여부(V)의 상태를 저장
    ChargeGoldPopup mChargeGoldPopup;
    ChargeCashPopup mChargeCashPopup;
    BoostItemExplainPopup mBoostItemExplainPopup;

    /// <summary>
    /// Holds minus the total price of the selected gold items, so myGold.v + mAddGoldValue is the
    /// gold still free; with 1000 gold and a 600 item selected, 400 is left.
    /// </summary>
    long mAddGoldValue;                 // 골드의 임시 변화량.
    /// <summary>
    /// Same rule for cash-priced items, measured against myCash.v.
    /// </summary>
    int mAddCashValue;					// 캐쉬의 임시 변화량.
    int mTeamNumber;					// 선택한 팀

    /// <summary>
    /// 1 easy, 2 normal, 3 hard; it is sent with the start request and passed as the team index to
    /// the team info popup.
    /// </summary>
    int mSelectDifficulty;				// 선택된 난이도
    /// <summary>
    /// Each difficulty handler sets this to the same value as mSelectDifficulty; it selects the
    /// collabo team table whose power is shown.
    /// </summary>
    int mTeamIndex;						// 적 몬스터죠! Table 정보의 팀번호
    int mTeamPower;						// 상대팀의 파워

    // 뽑기 아이템
    Vector3 mRandomItemMovePriceBasePos;
    GameObject[] mRandomBoostItem;              // 버프 아이템의 프리팹(총 2개)
    GameObject[] mRandomItemEffect;             // 구매시 나타나는 이펙트 프리팹(총 2개)
    BuyRandomBoostPopup mBuyRandomBoostPopup;   // 뽑기 및 이펙트처리

    // 현재 팀 정보 확인
    MonsterCollaboTeamInfo mTeamInfoPanel;

    /// <summary>
    /// Shows the panel for a team number, with that team's power and explanation when a table
    /// exists, plus the collabo point total. On first activation Start runs after this returns, and
    /// its OnClickEasyButton call replaces teamPower with the easy team's power.
    /// </summary>
    public void OpenPopup(int teamNumber)
    {
        mTeamNumber = teamNumber;
      
        gameObject.SetActive(true);

        var teamTable = GameManager.Instance.GetCollaboTeamTable(teamNumber);
        if(teamTable != null)
        {
            teamPower = (int)GameManager.Instance.GetCollaboTeamPower(teamTable);
            infoLabel.text = teamTable.explain;
        }

		// t60609 2주년 몬안성 콜라보 수정 사항
		teamPoint = GameManager.Instance.collaboMonsterPoint;

        // Created only once; later opens reuse the same loading panel instance.
        if (gameLoadingPanelObj == null)
        {
            gameLoadingPanelObj = Resource.Load<GameObject>("Prefabs/GameLoadingPanel");
            gameLoadingPanelObj = Instantiate(gameLoadingPanelObj) as GameObject;
            gameLoadingPanelObj.transform.parent = transform.parent;
            gameLoadingPanelObj.transform.localPosition = new Vector3(0f, 0f, -710f);
            gameLoadingPanelObj.transform.localScale = Vector3.one;
            gameLoadingPanelObj.transform.localRotation = Quaternion.identity;
        }

        // The board tween object stays hidden on open; OnFinishScroll toggles the tweener.
        scrollTweener.gameObject.SetActive(false);
    }

    /// <summary>
    /// Discards every provisional purchase: it zeroes pending gold and cash, pushes the zeros to
    /// the top bar, and unchecks both the mBoostItem flags and the four item views, so a reopen
    /// starts with nothing selected.
    /// </summary>
    public void ClosePopup()
    {
        mAddGoldValue = 0;
        mAddCashValue = 0;

        GameManager.Instance.SetTopBarAddGold(mAddGoldValue);
        GameManager.Instance.SetTopBarAddCash(mAddCashValue);
        GameManager.Instance.UpdateTopBar();

        // mBoostItem is allocated in Awake, which has run once the panel has been active.
        for (int i = 0; i < mBoostItem.Length; ++i)
        {
            mBoostItem[i] = false;
        }

        // Entries stay null until Start's InitBoostItem has built them, hence the check.
        for (int i = 0; i < 4; ++i)
        {
            if (boostItem[i] != null)
            {
                boostItem[i].SetSelectValue(false);
            }
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// The setter also writes the number to teamPowerLabel, so assigning through it keeps the label
    /// and the value in step.
    /// </summary>
    public int teamPower
    {
        get
        {
            return mTeamPower;
        }
        set
        {
            teamPowerLabel.text = value.ToString();
            mTeamPower = value;
        }
    }

	/// <summary>
	/// Write-only: draws the value as digit sprites from right to left, least significant digit
	/// first, each one sprite width further left. Example: 305 puts 5 at x 0, 0 one width left and
	/// 3 two widths left, and the other sprites stay hidden.
	/// </summary>
	public int teamPoint
	{
		set
		{
			foreach (UISprite sprite in pointSprites)
			{
				sprite.enabled = false;
			}

			int point = value;
			int count = 0;

			float px = 0f;
			Vector3 pos = Vector3.zero;

			// do-while, so a value of 0 still shows one zero digit.
			do
			{
				pointSprites[count].spriteName = string.Format("Monster_Mainpage{0}_80scale", point % 10);
				pointSprites[count].MakePixelPerfect();

				pointSprites[count].cachedTransform.localPosition = pos;

				pointSprites[count].enabled = true;
				// Steps left by this sprite's localScale.x as it stands after MakePixelPerfect.
				pos.x -= pointSprites[count].cachedTransform.localScale.x;

				point /= 10;
				count++;
			} while (point != 0);
		}
	}

	// Use this for initialization
    void Awake()
    {
        // Allocated in Awake so ClosePopup and UpdateRandBoostItem find the arrays before Start's
        // work uses them.
        mBoostItem = new bool[4];
        mTeamNumber = 0;

        mAddGoldValue = 0;
        mAddCashValue = 0;

        mRandomBoostItem = new GameObject[2];
    }

	/// <summary>
	/// Builds the child popups and boost items, hides the floating price label and every check
	/// sprite, then selects easy; the popups have to exist before any item or random button click
	/// opens them.
	/// </summary>
	void Start ()
    {
        LoadPopupPrefabs();

        InitBoostItem();

        randomItemMovePriceLabel.gameObject.SetActive(false);
        // Base position that BuyingRandomItemRequest moves the label back to before each float-up.
        mRandomItemMovePriceBasePos = randomItemMovePriceLabel.transform.localPosition;

        for (int i = 0; i < buttonCheckSprites.Length; ++i)
        {
            buttonCheckSprites[i].enabled = false;
        }
        for (int i = 0; i < boostCheckSprites.Length; ++i)
        {
            boostCheckSprites[i].enabled = false;
        }

        OnClickEasyButton();
    }

    /// <summary>
    /// Creates the gold and cash charge popups and the boost explanation popup once, as inactive
    /// children; OnClickBoostItem and OnClickRandomItemButton open them later.
    /// </summary>
    void LoadPopupPrefabs()
    {
        GameObject prefab;
        GameObject obj;
        Transform tran;

        // 자동충전 팝업
        prefab = Resource.Load<GameObject>(CHARGE_GOLD_POPUP_PREFAB_PATH);
        obj = Instantiate(prefab) as GameObject;

        tran = obj.transform;
        tran.parent = transform;
        tran.localScale = Vector3.one;
        tran.localRotation = Quaternion.identity;
        tran.localPosition = new Vector3(0, 0, -90);
        mChargeGoldPopup = obj.GetComponent<ChargeGoldPopup>();
        obj.SetActive(false);

        prefab = Resource.Load<GameObject>(CHARGE_CASH_POPUP_PREFAB_PATH);
        obj = Instantiate(prefab) as GameObject;

        tran = obj.transform;
        tran.parent = transform;
        tran.localScale = Vector3.one;
        tran.localRotation = Quaternion.identity;
        tran.localPosition = new Vector3(0, 0, -90);
        mChargeCashPopup = obj.GetComponent<ChargeCashPopup>();
        obj.SetActive(false);

        prefab = Resource.Load<GameObject>(BOOST_ITEM_EXPLAIN_POPUP_PREFAB_PATH);
        obj = Instantiate(prefab) as GameObject;

        tran = obj.transform;
        tran.parent = transform;
        tran.localScale = Vector3.one;
        tran.localRotation = Quaternion.identity;
        tran.localPosition = new Vector3(0, 0, -10);
        mBoostItemExplainPopup = obj.GetComponent<BoostItemExplainPopup>();
        mBoostItemExplainPopup.basePos = new Vector3(-55, 86);
        obj.SetActive(false);
    }

    /// <summary>
    /// 버프 아이템들을 로드 후 유니티 씬에 배치
    /// </summary>
    void InitBoostItem()
    {
        // Fixed items take codes from singleLeagueBoostItemCodeList[0..3] and sit in one row: x =
        // 122 + i*125 gives 122, 247, 372 and 497 at y 96.
        GameObject prefab = Resource.Load<GameObject>(BOOST_ITEM_PREFAB_PATH);
        for (int i = 0; i < 4; ++i)
        {
            int itemCode = GameManager.Instance.singleLeagueBoostItemCodeList[i];

            GameManager.ItemBoostCard itemBoostCard = GameManager.Instance.GetItemBoostCard(itemCode);

            GameObject obj;
            Transform tran;

            obj = Instantiate(prefab) as GameObject;
            boostItem[i] = obj.GetComponent<SingleLeagueBoostItem>();
            // Slot i is passed as the index, so clicks report 0 to 3 and update mBoostItem[i]; the
            // two random slots get false, true instead of false, false.
            boostItem[i].SetBoostItem(i, itemCode, itemBoostCard.spriteName, itemBoostCard.price, itemBoostCard.payType, itemBoostCard.maxCount, false, false, new SingleLeagueBoostItem.ClickItemDelegate(OnClickBoostItem));
            boostItem[i].SetSelectValue(false);

            float posX = 122f + (i * 125f);
            float posY = 96f;
            float posZ = 45f;

            tran = obj.transform;
            tran.parent = transform;
            tran.localScale = Vector3.one;
            tran.localRotation = Quaternion.identity;
            tran.localPosition = new Vector3(posX, posY, posZ);

            UIButtonMessage msg = obj.GetComponent<UIButtonMessage>();
            // Routes each button's message to the onClick method.
            msg.functionName = "onClick";
        }

        // The two random slots reuse the same prefab at x 247 and 372 on a lower row at y -64,
        // under the second and third fixed items.
        mRandomBoostItem[0] = Instantiate(prefab) as GameObject;
        mRandomBoostItem[0].transform.parent = gameObject.transform;
        mRandomBoostItem[0].transform.localScale = Vector3.one;
        mRandomBoostItem[0].transform.localRotation = Quaternion.identity;
        mRandomBoostItem[0].transform.localPosition = new Vector3(247, -64, 40);
        mRandomBoostItem[0].gameObject.name = "RandomBoostItem0";

        UIButtonMessage msg1 = mRandomBoostItem[0].GetComponent<UIButtonMessage>();
        msg1.functionName = "onClick";

        mRandomBoostItem[1] = Instantiate(prefab) as GameObject;
        mRandomBoostItem[1].transform.parent = gameObject.transform;
        mRandomBoostItem[1].transform.localScale = Vector3.one;
        mRandomBoostItem[1].transform.localRotation = Quaternion.identity;
        mRandomBoostItem[1].transform.localPosition = new Vector3(372, -64, 40);
        mRandomBoostItem[1].gameObject.name = "RandomBoostItem1";

        UIButtonMessage msg2 = mRandomBoostItem[1].GetComponent<UIButtonMessage>();
        msg2.functionName = "onClick";

        // Shows or hides the random slots according to the current holdings.
        UpdateRandBoostItem();
    }

    /// <summary>
    /// A positive code in mySingleLeagueRandomItem[k] shows slot k with that item, and zero or less
    /// hides it. The slots get indices 4 and 5, outside the 0 to 3 range that OnClickBoostItem
    /// charges for, so toggling a drawn item changes neither the pending gold, the cash nor
    /// mBoostItem.
    /// </summary>
    void UpdateRandBoostItem()
    {
        int randomItem1 = GameManager.Instance.mySingleLeagueRandomItem[0];
        int randomItem2 = GameManager.Instance.mySingleLeagueRandomItem[1];

        if (randomItem1 > 0)
        {
            GameManager.ItemBoostCard itemBoostCard = GameManager.Instance.GetItemBoostCard(randomItem1);

            mRandomBoostItem[0].SetActive(true);
            SingleLeagueBoostItem boostItem = mRandomBoostItem[0].GetComponent<SingleLeagueBoostItem>();
            boostItem.SetBoostItem(4, randomItem1, itemBoostCard.spriteName, itemBoostCard.price, itemBoostCard.payType, itemBoostCard.maxCount, false, true, new SingleLeagueBoostItem.ClickItemDelegate(OnClickBoostItem));
            boostItem.ShowJustBoostItem(true);
        }
        else
        {
            if (mRandomBoostItem[0] != null)
            {
                mRandomBoostItem[0].SetActive(false);
            }
        }

        if (randomItem2 > 0)
        {
            GameManager.ItemBoostCard itemBoostCard = GameManager.Instance.GetItemBoostCard(randomItem2);

            mRandomBoostItem[1].SetActive(true);
            SingleLeagueBoostItem boostItem = mRandomBoostItem[1].GetComponent<SingleLeagueBoostItem>();
            boostItem.SetBoostItem(5, randomItem2, itemBoostCard.spriteName, itemBoostCard.price, itemBoostCard.payType, itemBoostCard.maxCount, false, true, new SingleLeagueBoostItem.ClickItemDelegate(OnClickBoostItem));
            boostItem.ShowJustBoostItem(true);
        }
        else
        {
            if (mRandomBoostItem[1] != null)
            {
                mRandomBoostItem[1].SetActive(false);
            }
        }
    }

    /// <summary>
    /// For fixed slots (0 to 3), payType 0 charges gold and 1 charges cash. Selecting needs balance
    /// plus pending change of at least the price, or the selection is refused and the matching
    /// charge popup opens; deselecting refunds the price into the pending change. Example: 1000
    /// gold, pending -600, a 500 item: 400 &lt; 500, so it stays unselected. Any other payType
    /// records the choice without a charge.
    /// </summary>
    void OnClickBoostItem(int index, bool bSelect, int itemPrice, int itemPayType, int itemCode, SingleLeagueBoostItem boostItemComp)
    {
        SoundManager.Instance.PlaySound(1022);

        if (index >= 0 && index < 4)
        {
            if (itemPayType == 0)
            {
                if (bSelect == true)
                {
                    if (GameManager.Instance.myGold.v + mAddGoldValue < itemPrice)
                    {
                        bSelect = false;

                        mChargeGoldPopup.OpenPopup();
                    }
                    else
                    {
                        mAddGoldValue -= itemPrice;
                    }
                }
                else
                {
                    mAddGoldValue += itemPrice;
                }
            }
            else if (itemPayType == 1)
            {
                if (bSelect == true)
                {
                    if (GameManager.Instance.myCash.v + mAddCashValue < itemPrice)
                    {
                        bSelect = false;

                        mChargeCashPopup.OpenPopup();
                    }
                    else
                    {
                        mAddCashValue -= itemPrice;
                    }
                }
                else
                {
                    mAddCashValue += itemPrice;
                }
            }

            mBoostItem[index] = bSelect;
        }

        // Applied after the checks, so a refused selection shows unchecked in the slot.
        boostItemComp.SetSelectValue(bSelect);

        // The top bar shows balances with the pending changes applied.
        GameManager.Instance.SetTopBarAddGold(mAddGoldValue);
        GameManager.Instance.SetTopBarAddCash(mAddCashValue);
        GameManager.Instance.UpdateTopBar();

        // The explanation popup opens on every click, including refused ones.
        mBoostItemExplainPopup.OpenPopup(itemCode, index);
    }

    // 팝업 이미지의 X버튼 클릭
    void OnClickCloseButton()
    {
        ClosePopup();
    }

    //몬스터죠! 2020 콜라보 변경 시작(20.06.10)
    void OnClickTeamInfoButton()
    {
        // The team info popup is created once, and its close callback only hides it.
        if(mTeamInfoPanel == null)
        {
            var teamInfoResource = Resource.Load<GameObject>("Prefabs/Collabo/Monster/MonsterCollaboTeamInfoPopup");
            var teamInfoObj = Instantiate(teamInfoResource) as GameObject;

            var tran = teamInfoObj.transform;
            tran.parent = transform;
            tran.localScale = Vector3.one;
            tran.localRotation = Quaternion.identity;
            tran.localPosition = new Vector3(0, 0, 0);
            mTeamInfoPanel = teamInfoObj.GetComponent<MonsterCollaboTeamInfo>();
            mTeamInfoPanel.onClickCloseButton = () => { mTeamInfoPanel.ClosePopup(); };
        }

        // mSelectDifficulty is passed as the team index, equal to mTeamIndex because each
        // difficulty handler sets both to the same value.
        mTeamInfoPanel.OpenPopup(mSelectDifficulty, teamPower);
    }

    // 상난하
    void OnClickDetailButton()
    {
    }

    /// <summary>
    /// Each difficulty handler checks only its own button, sets difficulty and team index to one
    /// value (1 here, 2 and 3 in the next two) and shows that team table's power.
    /// </summary>
    void OnClickEasyButton()
    {
        buttonCheckSprites[0].enabled = true;
        buttonCheckSprites[1].enabled = false;
        buttonCheckSprites[2].enabled = false;

        mSelectDifficulty = 1;
        mTeamIndex = 1;

        GameManager.CollaboTeamTable teamTableD = GameManager.Instance.GetCollaboTeamTable(mTeamIndex);
        teamPower = (int)GameManager.Instance.GetCollaboTeamPower(teamTableD);
    }

    void OnClickNormalButton()
    {
        buttonCheckSprites[0].enabled = false;
        buttonCheckSprites[1].enabled = true;
        buttonCheckSprites[2].enabled = false;

        mSelectDifficulty = 2;
        mTeamIndex = 2;

        GameManager.CollaboTeamTable teamTableD = GameManager.Instance.GetCollaboTeamTable(mTeamIndex);
        teamPower = (int)GameManager.Instance.GetCollaboTeamPower(teamTableD);
    }

    void OnClickHardButton()
    {
        buttonCheckSprites[0].enabled = false;
        buttonCheckSprites[1].enabled = false;
        buttonCheckSprites[2].enabled = true;

        mSelectDifficulty = 3;
        mTeamIndex = 3;

        GameManager.CollaboTeamTable teamTableD = GameManager.Instance.GetCollaboTeamTable(mTeamIndex);
        teamPower = (int)GameManager.Instance.GetCollaboTeamPower(teamTableD);
    }

    /// <summary>
    /// Affordability uses gold after pending selections, so selected gold items lower what is
    /// available for a draw.
    /// </summary>
    void OnClickRandomItemButton()
    {
        if (GameManager.Instance.myGold.v + mAddGoldValue < GameManager.Instance.singleLeagueRandomBoostItemPrice)
        {
            mChargeGoldPopup.OpenPopup();
        }
        else
        {
            ShowBuyingRandomBoostItemPopup();
        }
    }

    /// <summary>
    /// Checks run in order, and each failure returns before any request: a full inventory shows a
    /// notice, fewer than one whistle opens the scarcity popup, and a failed deck cost check stops
    /// here. Then, if item 400026 is held and auto use is off, the prompt decides; otherwise auto
    /// use sets 400026 or the code is cleared to 0, and the game starts.
    /// </summary>
    void OnClickStartButton()
    {
        SoundManager.Instance.PlaySound(1010);

        if (GameManager.Instance.IsFullInventory())
        {
            mainLobby.OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(22), NormalPopup.ButtonsStyle.Ok);
            return;
        }

        if (GameManager.Instance.myWhistleCount.v < 1)
        {
            GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, 1);
            return;
        }

        if (!GameManager.Instance.CheckDeckCost())
        {
            return;
        }

        if (!GameManager.Instance.gameOption.autoUseGameSpeedItem && GameManager.Instance.IsExistItem(400026))
        {
            // The prompt is created once; both of its buttons go to ClickGameSpeedUpPopupButton,
            // which checks which button was pressed.
            if (speedUpItemPopup == null)
            {
                GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
                GameObject obj = Instantiate(prefab) as GameObject;
                obj.transform.parent = transform;
                obj.transform.localPosition = new Vector3(0, 0, -10);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                speedUpItemPopup = obj.GetComponent<NormalPopup>();
                speedUpItemPopup.onClickConfirmButton = ClickGameSpeedUpPopupButton;
                speedUpItemPopup.onClickCancelButton = ClickGameSpeedUpPopupButton;
                speedUpItemPopup.buttonsStyle = NormalPopup.ButtonsStyle.ConfirmCancel;
            }

            speedUpItemPopup.OpenPopup("[605440]경기 속도 증가 아이템을 사용 하시겠습니까?[-]\n[31a6e1]사용 시 경기 진행 속도 상승[-]",
                "[8b7f6a](게임 시작 시 자동 적용은 옵션에서 설정)[-]");
        }
        else
        {
            if (GameManager.Instance.gameOption.autoUseGameSpeedItem && GameManager.Instance.IsExistItem(400026))
            {
                GameManager.Instance.useInGameItemCode.v = 400026;
            }
            else
            {
                GameManager.Instance.useInGameItemCode.v = 0;
            }

            StartGame();
        }
    }

    // 게임 시작 공통처리
    void StartGame()
    {
        // Locks input before the request by disabling the start button, raising the lobby scene
        // lock and showing the base loading panel; StartGameResult undoes the first two on failure
        // and closes the panel in both cases.
        startButton.isEnabled = false;
        mainLobby.IncreaseSceneLockRef();
        SceneManager.Instance.OpenBaseLoadingPanel();

        // mBoostItem carries the four fixed slot selections into the request.
        NetManager.Instance.MonsterCollaboStartGameRequest(StartGameResult, mSelectDifficulty, mTeamIndex, mBoostItem);
    }

    /// <summary>
    /// Both buttons close the prompt and start the game; only the item code differs, 400026 for
    /// confirm and 0 otherwise.
    /// </summary>
    void ClickGameSpeedUpPopupButton(NormalPopup.Button buttonType)
    {
        if (buttonType == NormalPopup.Button.Confirm)
        {
            speedUpItemPopup.ClosePopup();
            GameManager.Instance.useInGameItemCode.v = 400026;
            StartGame();
        }
        else
        {
            speedUpItemPopup.ClosePopup();
            GameManager.Instance.useInGameItemCode.v = 0;
            StartGame();
        }
    }

    // 몬스터죠! 콜라보 중단으로 인한 요리사 팀 관리방향 변경(20.10.20)
    void OnClickManagementButton()
    {
        GameManager.Instance.EnterToTeamManagingScene();
    }

    // 뽑기 아이템 구매 팝업을 띄운다
    void ShowBuyingRandomBoostItemPopup()
    {
        // The effect objects are created once, under this panel's parent near the two random slot
        // positions, and only when the effect prefab loads.
        if (mRandomItemEffect == null)
        {
            mRandomItemEffect = new GameObject[2];
            GameObject prefab = Resource.Load<GameObject>(RANDOM_BOOST_EFFECT_PREFAB_PATH);
            if (prefab != null)
            {
                mRandomItemEffect[0] = Instantiate(prefab) as GameObject;
                mRandomItemEffect[0].transform.parent = gameObject.transform.parent;
                mRandomItemEffect[0].transform.localPosition = new Vector3(249, -52, 40);
                mRandomItemEffect[0].transform.localScale = Vector3.one;
                mRandomItemEffect[0].transform.localRotation = Quaternion.identity;
                mRandomItemEffect[0].SetActive(false);

                mRandomItemEffect[1] = Instantiate(prefab) as GameObject;
                mRandomItemEffect[1].transform.parent = gameObject.transform.parent;
                mRandomItemEffect[1].transform.localPosition = new Vector3(372, -52, 40);
                mRandomItemEffect[1].transform.localScale = Vector3.one;
                mRandomItemEffect[1].transform.localRotation = Quaternion.identity;
                mRandomItemEffect[1].SetActive(false);
            }
        }

        // The purchase popup is also built once; it gets the price, the callbacks for the
        // animation and the result, and both effect objects.
        if (mBuyRandomBoostPopup == null)
        {
            var prefab = Resource.Load<GameObject>(RANDOM_BOOST_POPUP_PREFAB_PATH);
            var obj = Instantiate(prefab) as GameObject;
            if (obj != null)
            {
                obj.transform.parent = transform.parent;
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localPosition = Vector3.zero;
                mBuyRandomBoostPopup = obj.GetComponent<BuyRandomBoostPopup>();
            }
        }

        // The price label shows the cost as a negative change.
        randomItemMovePriceLabel.text = string.Format("-{0}", GameManager.Instance.singleLeagueRandomBoostItemPrice);

        mBuyRandomBoostPopup.OpenPopup(GameManager.Instance.singleLeagueRandomBoostItemPrice, BuyingRandomItemRequest, BuyingRandItemResult, mRandomItemEffect[0], mRandomItemEffect[1]);
    }

    // 뽑기아이템 구매시 나타나는 이펙트
    void BuyingRandomItemRequest()
    {
        // Puts the price label back at its base position, stops any earlier fade and starts a new
        // one, and moves it up 100 units over 1 s; iTween then calls EndMovePriceLabel on this
        // object.
        randomItemMovePriceLabel.gameObject.SetActive(true);
        randomItemMovePriceLabel.transform.localPosition = mRandomItemMovePriceBasePos;
        randomItemMovePriceLabel.StopFadeAlpha(1f);
        randomItemMovePriceLabel.SetFadeAlpha(0f, 0f, 0.6f);
        iTween.MoveTo(randomItemMovePriceLabel.gameObject, iTween.Hash("position", mRandomItemMovePriceBasePos + new Vector3(0, 100f, 0), "easeType", "easeOutQuint", "time", 1f, "islocal", true, "oncompletetarget", gameObject, "onComplete", "EndMovePriceLabel"));
    }

    // 뽑기아이템 결과값 나오면 이펙트로 새로 뽑힌 뽑기아이템을 설정해 준다
    public void BuyingRandItemResult()
    {
        // Refreshes both random slots from the new holdings and the top bar from the new balances.
        UpdateRandBoostItem();
        GameManager.Instance.UpdateTopBar();
    }

    /// <summary>
    /// On success the coroutine takes over, and the button and scene lock stay as StartGame left
    /// them while the scene changes; on failure both are restored.
    /// </summary>
    void StartGameResult(bool success, int value)
    {
        if (success)
        {
            StartCoroutine("DoStartGame");
        }
        else
        {
            startButton.isEnabled = true;
            mainLobby.DecreaseSceneLockRef();
        }

        SceneManager.Instance.CloseBaseLoadingPanel();
    }

    IEnumerator DoStartGame()
    {
        // Sequence: whistle effect on the start button, 1 s wait, game loading panel, 0.5 s wait,
        // then game mode reset, collabo flag and the switch to SingleActionPlay.
        Animator effectAnim = GameUtils.AddWhistleEffect(startButton.transform);
        effectAnim.gameObject.SetActive(true);
        effectAnim.Play("Start_Button_Whistle_01_EF");

        yield return new WaitForSeconds(1f);

        SceneManager.Instance.OpenGameLoadingPanel(true, transform.parent.gameObject);
        yield return new WaitForSeconds(0.5f);

        GameManager.Instance.ResetGameMode();
        GameManager.Instance.collaboMonsterGame = true;
        GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);

        SceneManager.Instance.LoadLevel("SingleActionPlay");
    }

    void OnFinishScroll()
    {
        // Flips the board tween's direction on each call.
        scrollTweener.Toggle();
    }
}
