/*
 * Runs the lobby side panel of a mini game: it shows the chosen kicker card's stats, lets the
 * player toggle paid boost items, buy a random booster and level up one of three kicker abilities.
 * Boost item toggles don't spend money at once; they build a pending gold and cash total in
 * addGoldValue and addCashValue, which each affordability check adds to the real balance. Random
 * booster purchases and upgrades go through lobbyMain, which holds a wait-for-server flag;
 * handlers that start a request return early while that flag is set. Upgrade prices are computed
 * from the stored levels each time the level-up tab opens or an upgrade result arrives.
 */
using UnityEngine;

public class LobbyDataPanel : MonoBehaviour
{
    public MiniGameLobbyMain			lobbyMain = null;				// 미니게임 로비화면
    public CardBase							playerCard = null;				// 키커 카드
    public UILabel								Name_Label = null;				// 팀 네임

    public UILabel								Shoot_Label = null;				// 키커 카드 능력치
    public UILabel								ShootAdd_Label = null;
    public UILabel								Speed_Label = null;
    public UILabel								SpeedAdd_Label = null;
    public UILabel								Stamina_Label = null;
    public UILabel								StaminaAdd_Label = null;

    public UIPanel								Item_Panel = null;				// 아이템 보유,강화 활성탭
    public UIPanel								LevelUp_Panel = null;
    public UIButton							ItemTab_Button = null;
    public UIButton							LevelupTab_Button = null;
    public UISprite							ItemTabButton_Sprite = null;
    public UISprite							LevelupTabButton_Sprite = null;

    public UILabel								RandomItemPrice_Label = null;	// 아이템 정보
    public GameObject[]						selectBoostItemSpriteObj = null;
    public UISprite[]							MiniGameItem_Sprite = null;
    public UILabel[]							MiniGameItemPrice_Label = null;
    public UISprite[]							MiniGameItemGoldSprite = null;
    [HideInInspector]
    public bool[]							SelectBoostItemCheck = new bool[4] {false, false, false, false};
    public GameObject[]						MiniGameRandomItem_Object = null;
    public UISprite[]							MiniGameRandomItem_Sprite = null;
    
    public GameObject[]						selectLevelupSpriteObj = null;	// 강화 아이템 정보
    public GameObject[]						MiniGameKickerLevelupItem_Object = null;
    public UILabel[]							MiniGameKickerLevelupItemPrice_Label = null;
    public UILabel[]							MiniGameKickerUpgradeLevel_Label = null;
    /// <summary>
    /// Radio-style selection over the three ability upgrades: UpdateClickKicker keeps at most one
    /// entry true.
    /// </summary>
    private bool[]							SelectLevelupItemCheck = new bool[3] {false, false, false};
    public UILabel								LevelUpItemExplain_Label = null;
    
    /// <summary>
    /// Start at -1 and hold real prices only after UpdateLevelUpPrice has run, which happens when
    /// the level-up tab opens.
    /// </summary>
    private SecurityInt						ShootLeveUpPrice = new SecurityInt(-1);
    private SecurityInt						SpeedLeveUpPrice = new SecurityInt(-1);
    private SecurityInt						StrengthLeveUpPrice = new SecurityInt(-1);

    /// <summary>
    /// -1 means no upgrade is selected; otherwise one of the codes in KickerLevelupItemCode, which
    /// KickerUpgradeButtonDown matches to pick the price and level to check.
    /// </summary>
    public int								SelectKickerLevelupItemCode = -1;
    private int								SelectKickerLevelupItemIndex = -1;
    private int[]							KickerLevelupItemCode = new int[3];

    public ChargeCashPopup				chargeCashPopup = null;
    public ChargeGoldPopup				chargeGoldPopup = null;

    private int								ChangeUniformCode = -1;
    private int								ChangeShoesCode = -1;


    public UILabel							randomItemMovePriceLabel = null;
    public BuyRandomBoostPopup			buyRandomBoostPopup = null;
	   
    private GameObject						randomItemEffect1 = null;
    private GameObject						randomItemEffect2 = null;
    private Vector3							randomItemMovePriceBasePos = Vector3.zero;

    /// <summary>
    /// Pending cost of selected gold boost items, kept as a negative or zero amount: selecting
    /// subtracts the price and deselecting adds it back, so myGold plus this value is the gold left
    /// after the selection.
    /// </summary>
    private long							addGoldValue = 0;
    /// <summary>
    /// Same running total as addGoldValue, for boost items paid with cash.
    /// </summary>
    private int								addCashValue = 0;
    
    private GameObject		KickerLevelUpItem_EF = null;
    private Animator			KickerLevelUpItem_EF_Anim = null;

    public System.Action			onClickStartButton = null;				// 물어보고 출발하기
    public System.Action			onClickChangeKickerButton = null;		// 키커 변경
    public System.Action			onClickRandomBoosterButton = null;		// 랜덤 아이템 구매
    public System.Action			onClickUpgradeKickerButton = null;		// 선수 강화

    void Start()
    {
        Initialize();
    }

    void OnDisable()
    {
        if( KickerLevelUpItem_EF != null )
        {
            KickerLevelUpItem_EF.SetActive( false );
        }
    }

    void Initialize()
    {
        // Clears every selection first, so the selectBoostItemSpriteObj and selectLevelupSpriteObj
        // arrays must hold at least four and three objects.
        for( int i = 0; i < 4; ++i )
        {
            SelectBoostItemCheck[i] = false;
            selectBoostItemSpriteObj[i].gameObject.SetActive( false );
        }

        for( int i = 0; i < 3; ++i )
        {
            SelectLevelupItemCheck[i] = false;
            selectLevelupSpriteObj[i].gameObject.SetActive( false );
        }

        // Slot order matters: index 0, 1 and 2 line up with the shoot, speed and stamina price
        // labels, level labels and server request index.
        KickerLevelupItemCode[0] = 600024;
        KickerLevelupItemCode[1] = 600025;
        KickerLevelupItemCode[2] = 600026;

        // Opens on the boost item tab, which also restores the highlight objects from the now
        // cleared flags.
        ItemTabButtonDown();
        SetMiniGameItem();

        RandomItemPrice_Label.text = GameManager.Instance.miniGameLeagueRandomBoostItemPrice.ToString();
        
        UpdateRandomItem();

        ChangeUniformCode = GameManager.Instance.GetMyCurrentEquipUniformCode();
        ChangeShoesCode = GameManager.Instance.GetMyCurrentEquipShoesCode();

        randomItemMovePriceLabel.gameObject.SetActive( false );
        // Saved so every purchase can restart the floating price label from the same spot before
        // tweening it upward.
        randomItemMovePriceBasePos = randomItemMovePriceLabel.transform.localPosition;

        // Created only once and parented to this panel at its origin; KickerUpgradeResult later
        // moves it onto the upgraded slot before playing it.
        if( KickerLevelUpItem_EF == null )
        {
            KickerLevelUpItem_EF = Instantiate( Resource.Load< GameObject >( "Graphic/Effect/Prefab/KickerLevelUpItem_EF" ) ) as GameObject;
            KickerLevelUpItem_EF.transform.parent = gameObject.transform;
            KickerLevelUpItem_EF.transform.localScale = Vector3.one;
            KickerLevelUpItem_EF.transform.localRotation = Quaternion.identity;
            KickerLevelUpItem_EF.transform.localPosition = Vector3.zero;
            KickerLevelUpItem_EF_Anim = KickerLevelUpItem_EF.GetComponent< Animator >();
            KickerLevelUpItem_EF.SetActive( false );
        }
    }

    public void SetMyPlayerInfo( long kickerId )
    {
        // A non-positive id or an unknown card skips the stat labels and card, but the team name
        // is still set.
        if( kickerId > 0 )
        {
            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo( kickerId );
            if( info != null )
            {
                // Base stats are shown with no decimals ("F0"), so a value of 54.6 appears as 55.
                Shoot_Label.text = info.tableOriginCardInfo.shoot_ability.ToString("F0");
                Speed_Label.text = info.tableOriginCardInfo.speed_ability.ToString("F0");
                Stamina_Label.text = info.tableOriginCardInfo.stamina_ability.ToString("F0");

				// A zero bonus leaves the label empty; any other bonus is cut to an int and
				// prefixed with "+", so 3.7 shows "+3".
				if( info.add_shoot_ability.v == 0f )
				{
					ShootAdd_Label.text = string.Empty;
				}
				else
				{
					ShootAdd_Label.text = "+" + ((int)info.add_shoot_ability.v).ToString();
				}

				if( info.add_speed_ability.v == 0f )
				{
					SpeedAdd_Label.text = string.Empty;
				}
				else
				{
					SpeedAdd_Label.text = "+" + ((int)info.add_speed_ability.v).ToString();
				}

				if( info.add_stamina_ability.v == 0f )
				{
					StaminaAdd_Label.text = string.Empty;
				}
				else
				{
					StaminaAdd_Label.text = "+" + ((int)info.add_stamina_ability.v).ToString();
				}

                playerCard.MakePlayerCard( info, GameManager.Instance.GetMyCurrentEquipUniformCode(), false, -1f );

            }
        }
        Name_Label.text = GameManager.Instance.myTeamName;
    }

    void ChangePlayerButtonDown()
    {
        if (onClickChangeKickerButton != null)
            onClickChangeKickerButton();
    }

    void RandomItemPickupButtonDown()
    {
        if( lobbyMain.bWaitServerReceive == true )
        { 
            return;
        }

        // Counts pending boost item costs as spent: with 1000 gold and 800 already pending,
        // addGoldValue is -800, so a 300 price sends the player to the gold charge popup.
        if( GameManager.Instance.miniGameLeagueRandomBoostItemPrice > GameManager.Instance.myGold.v + addGoldValue )
        {
            chargeGoldPopup.OpenPopup();
            return;            
        }

        // The two roulette effects are made on first purchase and kept for later ones; if the
        // prefab fails to load both stay null and are still handed to the popup.
        if( randomItemEffect1 == null )
        {
            GameObject perfabEf = Resource.Load< GameObject >( "Graphic/Effect/Prefab/Booster_Rouletteitem" );
            if( perfabEf != null )
            {
                randomItemEffect1 = Instantiate( perfabEf ) as GameObject;
                randomItemEffect1.transform.parent =  Item_Panel.gameObject.transform;
                randomItemEffect1.transform.localPosition = new Vector3( -45.0f, -178.0f, 0.0f );
                randomItemEffect1.transform.localScale = Vector3.one;
                randomItemEffect1.transform.localRotation = Quaternion.identity;
                randomItemEffect1.SetActive( false );
            

                randomItemEffect2 = Instantiate( perfabEf ) as GameObject;
                randomItemEffect2.transform.parent =  Item_Panel.gameObject.transform;
                randomItemEffect2.transform.localPosition = new Vector3( 80.0f, -178.0f, 0.0f );;
                randomItemEffect2.transform.localScale = Vector3.one;
                randomItemEffect2.transform.localRotation = Quaternion.identity;;
                randomItemEffect2.SetActive( false );
            }
        }
        
        // Text is set now but the label stays hidden until BuyingRandomItemRequest runs from the
        // popup.
        randomItemMovePriceLabel.text = string.Format( "-{0}", GameManager.Instance.miniGameLeagueRandomBoostItemPrice );            
        // The popup receives both callbacks: BuyingRandomItemRequest when the request goes out and
        // BuyingRandItemResult when it succeeds.
        buyRandomBoostPopup.OpenPopup(  GameManager.Instance.miniGameLeagueRandomBoostItemPrice, BuyingRandomItemRequest, BuyingRandItemResult, randomItemEffect1, randomItemEffect2 );
    }

    void EndMovePriceLabel()
    {
        // Called by iTween through the "EndMovePriceLabel" name given as onComplete in
        // BuyingRandomItemRequest, so renaming it breaks the hide step.
        randomItemMovePriceLabel.gameObject.SetActive( false );
    }

    void BuyingRandomItemRequest()
    {              
        // Resets position and alpha first so a second purchase during an earlier animation starts
        // from the base spot at full opacity.
        randomItemMovePriceLabel.gameObject.SetActive( true );
        randomItemMovePriceLabel.transform.localPosition = randomItemMovePriceBasePos;
        randomItemMovePriceLabel.StopFadeAlpha( 1.0f );
        randomItemMovePriceLabel.SetFadeAlpha( 0.0f, 0.0f, 0.6f );        
        // Floats the "-price" label 100 units up over one second in local space while it fades out
        // over 0.6 seconds, then hides it.
        iTween.MoveTo( randomItemMovePriceLabel.gameObject, iTween.Hash( "position", randomItemMovePriceBasePos + new Vector3( 0.0f, 100.0f, 0.0f ), "easeType", "easeOutQuint", "time", 1.0f,  "islocal", true, "oncompletetarget", gameObject, "onComplete", "EndMovePriceLabel" ) );
        
        // Sets lobbyMain's waiting state, which blocks new random purchases and upgrades until
        // BuyingRandItemResult clears it.
        lobbyMain.WaitServerRecv( "WebResBuyRandomBoosterItem" );        
    }

    void BuyingRandItemResult()
    {
        // Redraws the owned random item slots and the top bar from the updated data before
        // releasing the wait state.
        UpdateRandomItem();

        lobbyMain.topBarMenuComp.UpdateAll();

        lobbyMain.CompleteServerRecv( "WebResBuyRandomBoosterItem 성공" );
    }

    void UpdateRandomItem()
    {
        // Loops over myMiniGameRandomItem, so the slot object and sprite arrays must be at least
        // that long; a code with no boost card hides its slot.
        for( int i = 0; i < GameManager.Instance.myMiniGameRandomItem.Length; ++i )
        {
            GameManager.ItemBoostCard card = GameManager.Instance.GetItemBoostCard( GameManager.Instance.myMiniGameRandomItem[i] );
            if( card != null )
            {
                MiniGameRandomItem_Object[i].gameObject.SetActive( true );
                MiniGameRandomItem_Sprite[i].spriteName = card.spriteName;
            }
            else
            {
                MiniGameRandomItem_Object[i].gameObject.SetActive( false );
            }
        }
    }

    void ItemTabButtonDown()
    {
        Item_Panel.gameObject.SetActive( true );
        LevelUp_Panel.gameObject.SetActive( false );

        for( int i = 0; i < 4; ++i )
        {
            // Restores the highlight state kept in SelectBoostItemCheck, since the flags outlive
            // tab switches.
            selectBoostItemSpriteObj[i].SetActive( SelectBoostItemCheck[i] );
        }

        // The tab in front is disabled and given the first tab sprite; the other stays clickable.
        ItemTab_Button.isEnabled = false;
        LevelupTab_Button.isEnabled = true;

        ItemTabButton_Sprite.spriteName = "main_right_tab01";
        LevelupTabButton_Sprite.spriteName = "main_right_tab02";
    }

    void LevelUpTabButtonDown()
    {
        Item_Panel.gameObject.SetActive( false );
        LevelUp_Panel.gameObject.SetActive( true );

        for( int i = 0; i < 3; ++i )
        {
            selectLevelupSpriteObj[i].SetActive( SelectLevelupItemCheck[i] );
        }

        // Level and price labels are refreshed every time this tab opens, so they show the current
        // GameManager data.
        UpdateKickerPlayerLevel();

        ItemTab_Button.isEnabled = true;
        LevelupTab_Button.isEnabled = false;

        ItemTabButton_Sprite.spriteName = "main_right_tab02";
        LevelupTabButton_Sprite.spriteName = "main_right_tab01";

        UpdateLevelUpPrice();
    }

    void StartButtonDown()
    {
        if (onClickStartButton != null)
            onClickStartButton();
    }

    void SetMiniGameItem()
    {
        for( int i = 0; i < 4; i++ )
        {
            // Only cards that resolve get a sprite and price; payType 0 shows the gold icon, 1 the
            // other currency icon, and any other value leaves the icon unchanged.
            GameManager.ItemBoostCard card = GameManager.Instance.GetItemBoostCard( GameManager.Instance.miniGameLeagueBoostItemCodeList[i] );
            if( card != null )
            {
                MiniGameItem_Sprite[i].spriteName = card.spriteName;
                MiniGameItemPrice_Label[i].text = card.price.ToString();

                if( card.payType == 0 )
                {
                    MiniGameItemGoldSprite[i].spriteName = "money_gold";
                }
                else if( card.payType == 1 )
                {
                    MiniGameItemGoldSprite[i].spriteName = "chaguball_Icon";
                }
            }
        }

        LevelUpItemExplain_Label.text = string.Empty;
    }

    void UpdateLevelUpPrice()
    {     
		int powerLevel = GameManager.Instance.MiniGameData_UpgradePowerLevel.v;
		int speedLevel = GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v;
		int strengthLevel = GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v;

		// Price is 100 × (L² − L + 2) for current level L: level 1 costs 200, level 2 costs 400,
		// level 5 costs 2200, level 19 costs 34400.
		ShootLeveUpPrice.v = 100 * ( powerLevel * powerLevel - powerLevel + 2 );   
		SpeedLeveUpPrice.v = 100 * ( speedLevel * speedLevel - speedLevel + 2 );    
        StrengthLeveUpPrice.v = 100 * ( strengthLevel * strengthLevel - strengthLevel + 2 );

		// From level 20 the label shows "MAX" instead of a price; the price field is still
		// computed.
		if( GameManager.Instance.MiniGameData_UpgradePowerLevel.v >= 20 )
			MiniGameKickerLevelupItemPrice_Label[0].text = "MAX";
		else
        	MiniGameKickerLevelupItemPrice_Label[0].text = ShootLeveUpPrice.v.ToString();

		if( GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v >= 20 )
			MiniGameKickerLevelupItemPrice_Label[1].text = "MAX";
		else
        	MiniGameKickerLevelupItemPrice_Label[1].text = SpeedLeveUpPrice.v.ToString();
            
		if( GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v >= 20 )
			MiniGameKickerLevelupItemPrice_Label[2].text = "MAX";
		else
        	MiniGameKickerLevelupItemPrice_Label[2].text = StrengthLeveUpPrice.v.ToString();
    }

    public void CheckItem( GameObject obj, int index )
    {
        SoundManager.Instance.PlaySound(SoundManager.EFFECT_TYPE.EFFECT_TYPE_UI_TOUCH_EQUIP_ITEM);

        // The flag is flipped first and flipped back if the player can't afford the item, so a
        // failed select leaves it unselected and the pending totals unchanged.
        SelectBoostItemCheck[index] = !SelectBoostItemCheck[index];
        GameManager.ItemBoostCard card = GameManager.Instance.GetItemBoostCard( GameManager.Instance.miniGameLeagueBoostItemCodeList[index] );
        if( card != null )
        {
            if( card.payType == 0 ) // Gold
            {
                if( SelectBoostItemCheck[index] )
                {
                    // Affordability uses the balance minus items already selected; on success the
                    // price is taken from the pending total.
                    if( GameManager.Instance.myGold.v + addGoldValue < card.price )
                    {
                        SelectBoostItemCheck[index] = false;
                        chargeGoldPopup.OpenPopup();
                    }
                    else
                    {
                        addGoldValue -= card.price;
                    }
                }
                else
                {
                    // Deselecting returns the item's price to the pending total.
                    addGoldValue += card.price;
                }
            }
            else if( card.payType == 1 )
            {
                if( SelectBoostItemCheck[index] )
                {
                    if( GameManager.Instance.myCash.v + addCashValue < card.price )
                    {
                        SelectBoostItemCheck[index] = false;
                        chargeCashPopup.OpenPopup();
                    }
                    else
                    {
                        addCashValue -= card.price;
                    }
                }
                else
                {
                    addCashValue += card.price;
                }
            }

            // Both pending totals go to the top bar after every toggle so it shows the balance
            // that would remain.
            GameManager.Instance.SetTopBarAddGold( addGoldValue );
            GameManager.Instance.SetTopBarAddCash( addCashValue );
            GameManager.Instance.UpdateTopBar();
        }

        selectBoostItemSpriteObj[index].SetActive( SelectBoostItemCheck[index] );
        // The explanation popup opens on every click, whether the item ended up selected or not.
        lobbyMain.BoostItemExplainPanel.OpenPopup( GameManager.Instance.miniGameLeagueBoostItemCodeList[index], index );        
    }    

    void ItemClick( GameObject obj )
    {
        if( obj.name == "MiniGameItem01" )
        {
            CheckItem( obj, 0 );
        }
        else if( obj.name == "MiniGameItem02" )
        {
            CheckItem( obj, 1 );
        }
        else if( obj.name == "MiniGameItem03" )
        {
            CheckItem( obj, 2 );
        }
        else if( obj.name == "MiniGameItem04" )
        {
            CheckItem( obj, 3 );
        }
        else if( obj.name == "MiniGameRandomItem01_Object" )
        {
            // Random item slots use indexes 4 and 5 in the explanation popup, after the four fixed
            // slots at 0 to 3.
            lobbyMain.BoostItemExplainPanel.OpenPopup( GameManager.Instance.myMiniGameRandomItem[0], 4 );
        }
        else if( obj.name == "MiniGameRandomItem02_Object" )
        {
            lobbyMain.BoostItemExplainPanel.OpenPopup( GameManager.Instance.myMiniGameRandomItem[1], 5 );
        }
    }

    void UpdateClickKicker( int index )
    {
        // Selection can't change while a request is pending, so the index sent by
        // RequestKickerUpgrade stays the one the popup showed.
        if( lobbyMain.bWaitServerReceive == true )
        {
            return;
        }

        for( int i = 0; i < 3; i++ )
        {
            if( i == index )
            {
                // Clicking the selected slot clears it; clicking another slot selects that one and
                // clears the rest.
                SelectLevelupItemCheck[i] = !SelectLevelupItemCheck[i];
            }
            else
            {
                SelectLevelupItemCheck[i] = false;
            }

            selectLevelupSpriteObj[i].SetActive( SelectLevelupItemCheck[i] );
        }

        // Only checks the clicked slot, which after the loop is the only one that can be true.
        if( SelectLevelupItemCheck[index] == false )
        {
            SelectKickerLevelupItemCode = -1;
            SelectKickerLevelupItemIndex = -1;
            LevelUpItemExplain_Label.gameObject.SetActive( false );
        }
        else
        {
            SelectKickerLevelupItemCode = KickerLevelupItemCode[index];
            SelectKickerLevelupItemIndex = index;
            LevelUpItemExplain_Label.gameObject.SetActive( true );

            switch( index )
            {
            case 0:
                LevelUpItemExplain_Label.text = "강력한 슛일수록 추가 데미지와 점수가 증가합니다.";
                break;
            case 1:
                LevelUpItemExplain_Label.text = "키커의 스피드가 올라갈수록 크리티컬 확률이 올라갑니다.";
                break;                
            case 2:
                LevelUpItemExplain_Label.text = "키커의 체력이 증가할수록 플레이 시간이 늘어납니다.";
                break;
            }     
        }
    }

    void KickerUpgradeItemClick( GameObject obj )
    {
        if( obj.name == "KickerUpgradeItem01_Object" )
        {
            UpdateClickKicker( 0 );
        }
        else if( obj.name == "KickerUpgradeItem02_Object" )
        {
            UpdateClickKicker( 1 );
        }
        else if( obj.name == "KickerUpgradeItem03_Object" )
        {
            UpdateClickKicker( 2 );
        }
    }

    void KickerUpgradeButtonDown()
    {
        // Each branch rejects a maxed ability with the max level popup and a price above gold
        // minus pending boost costs with the charge popup; otherwise it opens the buy popup with
        // the price from UpdateLevelUpPrice.
        if( SelectKickerLevelupItemCode == 600024 )
        {
			if( GameManager.Instance.MiniGameData_UpgradePowerLevel.v >= 20 )
			{
				lobbyMain.OpenMaxLevelPopup( SelectKickerLevelupItemCode );
                return;
			}

            if( ShootLeveUpPrice.v > GameManager.Instance.myGold.v + addGoldValue )
            {
                chargeGoldPopup.OpenPopup();
                return;
            }
            
            lobbyMain.OpenBuyLevelUpItemPopup( SelectKickerLevelupItemCode,  ShootLeveUpPrice.v );
        }

        if( SelectKickerLevelupItemCode == 600025 )
        {
            if( SpeedLeveUpPrice.v > GameManager.Instance.myGold.v + addGoldValue )
            {
                chargeGoldPopup.OpenPopup();
                return;
            }

			if( GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v >= 20 )
			{
				lobbyMain.OpenMaxLevelPopup( SelectKickerLevelupItemCode );
                return;
			}

            lobbyMain.OpenBuyLevelUpItemPopup( SelectKickerLevelupItemCode,  SpeedLeveUpPrice.v );
        }

        if( SelectKickerLevelupItemCode == 600026 )
        {
            if( StrengthLeveUpPrice.v > GameManager.Instance.myGold.v + addGoldValue )
            {
                chargeGoldPopup.OpenPopup();
                return;
            }

			if( GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v >= 20 )
			{
				lobbyMain.OpenMaxLevelPopup( SelectKickerLevelupItemCode );
                return;
			}

            lobbyMain.OpenBuyLevelUpItemPopup( SelectKickerLevelupItemCode,  StrengthLeveUpPrice.v );
        }

        // Hides an effect left over from an earlier upgrade; the early returns above skip this.
        KickerLevelUpItem_EF.SetActive( false );
    }

    public void RequestKickerUpgrade()
    {
        if( lobbyMain.bWaitServerReceive == true )
        {
            return;
        }

        // Sends the slot index, not the item code; the -1 code means nothing is selected and no
        // request goes out.
        if( SelectKickerLevelupItemCode >= 0 )
        {
            NetManager.Instance.LevelUpMiniGameAbilityRequest( KickerUpgradeResult, SelectKickerLevelupItemIndex );
            lobbyMain.WaitServerRecv( "WebReqLevelUpMiniGameAbility" );
        }
    }

    /// <summary>
    /// Runs on success and on failure; only success raises a level, but both close the buy popup
    /// and recompute prices.
    /// </summary>
    void KickerUpgradeResult( bool bSuccess, int resultValue )
    {
        if( bSuccess == true )
        {
            SoundManager.Instance.PlaySound(SoundManager.EFFECT_TYPE.EFFECT_TYPE_UI_KICKER_LEVELUP);

            lobbyMain.CompleteServerRecv( "WebReqLevelUpMiniGameAbility 성공" );

            lobbyMain.topBarMenuComp.UpdateGold( false );            

            int lv = 0;
            int price = 0;

            if( SelectKickerLevelupItemIndex == 0 )
            {
                // The level is raised here on the client after the server reports success, and the
                // price read below is the one just paid, because UpdateLevelUpPrice only runs at
                // the end.
                GameManager.Instance.MiniGameData_UpgradePowerLevel.v++;

                // Moves the shared effect onto the upgraded slot and replays its animation from
                // the start.
                KickerLevelUpItem_EF.transform.localPosition = MiniGameKickerLevelupItem_Object[0].transform.localPosition;
                KickerLevelUpItem_EF.SetActive( true );
                KickerLevelUpItem_EF_Anim.Play( "KickerLevelUpItem_EF" );
                lv = GameManager.Instance.MiniGameData_UpgradePowerLevel.v;
                price = ShootLeveUpPrice.v;
            }
            else if( SelectKickerLevelupItemIndex == 1 )
            {
                GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v++;

                KickerLevelUpItem_EF.transform.localPosition = MiniGameKickerLevelupItem_Object[1].transform.localPosition;
                KickerLevelUpItem_EF.SetActive( true );
                KickerLevelUpItem_EF_Anim.Play( "KickerLevelUpItem_EF" );
                lv = GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v;
                price = SpeedLeveUpPrice.v;
            }
            else if( SelectKickerLevelupItemIndex == 2 )
            {
                GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v++;      
              
                KickerLevelUpItem_EF.transform.localPosition = MiniGameKickerLevelupItem_Object[2].transform.localPosition;
                KickerLevelUpItem_EF.SetActive( true );
                KickerLevelUpItem_EF_Anim.Play( "KickerLevelUpItem_EF" );
                lv = GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v;
                price = StrengthLeveUpPrice.v;
            }

            UpdateKickerPlayerLevel();

            // Records the upgraded slot index, the new level and the price paid.
            FenretoLogManager.Instance.MiniGameKickerLevelup( SelectKickerLevelupItemIndex, lv, price );
        }
        
        lobbyMain.BuyLevelUpItemPopup_Panel.gameObject.SetActive( false );

        UpdateLevelUpPrice();
    }

    void UpdateKickerPlayerLevel()
    {
        MiniGameKickerUpgradeLevel_Label[0].text = GameManager.Instance.MiniGameData_UpgradePowerLevel.v.ToString();
        MiniGameKickerUpgradeLevel_Label[1].text = GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v.ToString();
        MiniGameKickerUpgradeLevel_Label[2].text = GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v.ToString();
    }

    void ClickShopButton()
    {
        // Sets the shop tab to open before entering the shop.
        GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
        GameManager.Instance.EnterShop();
    }
}
