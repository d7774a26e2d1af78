/*
 * Runs the minigame lobby screen. On start it loads the current kicker card and refreshes the
 * friend ranking, then does one of three things: starts a tutorial, requests last week's result,
 * or begins the popup chain. Server calls go through NetManager with callbacks in this class. A
 * single wait flag, set by WaitServerRecv and cleared by CompleteServerRecv, stops game start,
 * kicker change and popups while a reply is pending. ShowPopups takes a step index, and each
 * popup's OK handler calls it with the next index until the chain runs past the last step. A
 * kicker swap goes from the compare popup to SendChangePlayerRequest to ChangePlayerResult,
 * carrying the chosen card in ComparePlayerCardID.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MiniGameLobbyMain : MonoBehaviour
{
	/// <summary>
	/// Step indexes for ShowPopups. The week-rank popup comes first and its OK handler moves to the
	/// change-rank step, whose OK handler passes an index past both and so ends the chain.
	/// </summary>
	public const int POPUP_ORDER_WEEK_RANK = 0;
	public const int POPUP_ORDER_CHANGE_RANK = 1;

	public UIPanel ChangePlayerList_Panel;
    public TopBarMenu topBarMenuComp;
    public BoostItemExplainPopup BoostItemExplainPanel;
    public LobbyDataPanel LobbyDataPanelScript;
    public RankPanel RankPanelScript;

    public UIPanel PlayerComparePopup_Panel;

    /// <summary>
    /// Object 0 draws the candidate card and object 1 the current kicker. This matches the In and
    /// Out label and arrow sets below, which OpenPlayerChangePopup fills.
    /// </summary>
    public GameObject ChangePopupCardObject0;
    public GameObject ChangePopupCardObject1;

    public UILabel InPlayerAbilityShoot_Label;
    public UILabel InPlayerAbilitySpeed_Label;
    public UILabel InPlayerAbilityStamina_Label;

    public UILabel OutPlayerAbilityShoot_Label;
    public UILabel OutPlayerAbilitySpeed_Label;
    public UILabel OutPlayerAbilityStamina_Label;

    public UISprite InPlayerAbilityShoot_Sprite;
    public UISprite InPlayerAbilitySpeed_Sprite;
    public UISprite InPlayerAbilityStamina_Sprite;

    public UISprite OutPlayerAbilityShoot_Sprite;
    public UISprite OutPlayerAbilitySpeed_Sprite;
    public UISprite OutPlayerAbilityStamina_Sprite;

    /// <summary>
    /// One panel serves both the upgrade purchase popup and the max-level notice. Each opener
    /// re-shows, hides and repositions these parts because the other variant changes them.
    /// </summary>
    public UIPanel BuyLevelUpItemPopup_Panel;

    public UIPanel BuyLevelUpItem0_Panel;
    public UIPanel BuyLevelUpItem1_Panel;
    public UISprite BuyLevelUpItem0_Sprite;
    public UISprite BuyLevelUpItem1_Sprite;
    public UISprite BuyLevelUpItemPopupArrow_Sprite;
    public UILabel BuyLevelUpItem0_Label;
    public UILabel BuyLevelUpItem1_Label;
    public UILabel BuyLevelUpItemPopupBackground_Label0;
    public UILabel BuyLevelUpItemPopupBackground_Label1;
    public UIButton BuyLevelUpItemPopupBuy_Button;
    public UIPanel BuyLevelUpItemPopupCancelButton_Panel;

    /// <summary>
    /// Unique ID of the card used as kicker here. Initialize sets it when the stored kicker is
    /// still owned; otherwise it stays 0 until a kicker change reply succeeds.
    /// </summary>
    public long MyPlayerCardID = 0;
    /// <summary>
    /// Candidate kicker ID, written by OpenPlayerChangePopup or by Initialize's fallback.
    /// SendChangePlayerRequest sends it, and ChangePlayerResult adopts it on success.
    /// </summary>
    long ComparePlayerCardID = 0;

    public NormalPopup normalPopup;
    public LastMiniGameRankResultPopup LastWeekRankPopup;
    public ChangeRankViewPopup RankChangePopup;

    public Collider screenCollider;
    public UILabel deadlineLabel;
    
    /// <summary>
    /// StartGame, SendChangePlayerRequest and ShowPopups return early while this is true. It is one
    /// bool rather than a count, so completing any request clears it even if another is still
    /// pending.
    /// </summary>
    [HideInInspector]
    public bool bWaitServerReceive = false;

    public UIButton startButton;

    /// <summary>
    /// Awake sets this and OnDestroy clears it, so Instance is null before this component awakes
    /// and after it is destroyed.
    /// </summary>
    static MiniGameLobbyMain _instance = null;

    public static MiniGameLobbyMain Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
		_instance = this;
	}

	void Start ()
    {
        // Initialize must come first: it may send a kicker change request, and it sets the ranks
        // that the change-rank step compares.
        Initialize();

        // 최초 실행시 튜토리얼 체크, 안되있을시 팝업으로 이어짐, 주간 랭킹 있을시 Initialize에서 체크
        bool bTutorial;
        bTutorial = CheckTutorial();
        if(bTutorial == false)
        {
            // While this is true, the last-week result request is on its way and
            // bWaitServerReceive stays set until its reply reaches LastWeekFriendRankResult. That
            // callback then opens the week-rank popup itself, so nothing is shown here.
            bTutorial = CheckLastWeekRanking();
        }

        // Reached only when neither a tutorial nor the last-week request was started. If
        // Initialize left a kicker change request pending, the wait flag is still set and
        // ShowPopups returns without opening anything.
        if (bTutorial == false)
        {
            ShowPopups(POPUP_ORDER_CHANGE_RANK);
        }
    }

    void OnDestroy()
    {
        _instance = null;
    }

    private void Initialize()
    {
        // my player info
        GameManager gm = GameManager.Instance;

        long kickerID = gm.MiniGameData_KickerUniqueID.v;
        GameManager.PlayerInfo myKicker = gm.GetMyPlayerCardInfo(kickerID);
        // An owned stored kicker becomes the lobby kicker right away. Otherwise MyPlayerCardID
        // stays 0 until the change request sent below succeeds.
        if (myKicker != null)
        {
            MyPlayerCardID = kickerID;
            LobbyDataPanelScript.SetMyPlayerInfo(MyPlayerCardID);
        }
        else
        {
            // 가지고 있는 카드중에 키커가 없는 경우는 로직이 꼬일수 있으므로 기본 대표선수로 서버에 요청한다.
            ComparePlayerCardID = GameManager.Instance.representPlayerId.v;
            // SendChangePlayerRequest reads ComparePlayerCardID, so that must be assigned before
            // this call; the reply arrives in ChangePlayerResult.
            SendChangePlayerRequest();
        }

        // The refresh may send a request whose reply re-sorts and redraws the list later. The sort
        // below orders the list that is on hand now.
        RefreshFriendTeamPower();
        GameManager.Instance.SortMyFriendListMiniGameOrder();

        // 내 순위 설정
        string myUserID = KakaoManager.Instance.myUserId;
        // FindIndex is zero-based and gives -1 when the user is missing, so adding one makes the
        // rank 1-based. Index 2 gives rank 3, and a missing user gets rank 0.
        int findMyUserIndex = GameManager.Instance.myFriendList.FindIndex(fi => ( (fi.kakaoId == myUserID) ));
        findMyUserIndex += 1;

        // 내 순위 저장
        GameManager.Instance.myMiniGameRank = findMyUserIndex;
        // The previous rank is seeded only while it is still 0. That way it keeps the rank from
        // before the last game for ShowPopups to compare against.
        if (GameManager.Instance.myMiniGameExRank == 0)
            GameManager.Instance.myMiniGameExRank = findMyUserIndex;

        SoundManager.Instance.PlaySound(8, 0.0f); // 경기장 효과음

        UpdateDeadlineLabel();
        LobbyDataPanelScript.onClickStartButton = StartGame;
		LobbyDataPanelScript.onClickChangeKickerButton = OpenPlayerListPanel;

        ChangePlayerListPanel changePlayerListPanel = ChangePlayerList_Panel.GetComponent<ChangePlayerListPanel>();
		changePlayerListPanel.onClickCloseButton = ClosePlayerListPanel;
        
		// Default OK handler that only closes the popup; the warnings StartGame shows rely on it.
		normalPopup.onClickOkButton = delegate(NormalPopup.Button button){
            normalPopup.ClosePopup();
        };

    }

    void UpdateDeadlineLabel()
    {
        DateTime date = GameManager.Instance.GetDateTimeNow();
        DateTime nextRequestDate = GameManager.Instance.NextMiniGameRequestDate;

        // The message depends on the time left: whole days when Days is positive, the
        // within-the-hour text when Hours is below 1, otherwise whole hours. E.g. 2 d 5 h shows 2
        // days; 0 d 5 h 30 min shows 5 hours. 40 minutes, or a date already passed, shows the
        // within-the-hour text.
        TimeSpan timeSpan = nextRequestDate - date;

        if (timeSpan.Days > 0)
        {
            int diff = timeSpan.Days;
            deadlineLabel.text = string.Format("(리그 종료까지 {0}일 남음)", diff);
        }
        else if (timeSpan.Hours < 1)
        {
            deadlineLabel.text = "(1시간 이내로 리그 마감)";
        }
        else
        {
            int diff = timeSpan.Hours;
            deadlineLabel.text = string.Format("(리그 종료까지 {0}시간 남음)", diff);
        }
    }

    void LastWeekFriendRankResult(bool bSuccess, int resultValue)
    {
		if( bSuccess )
		{
            // The flag must be cleared before ShowPopups below, which returns at once while it is
            // set.
            CompleteServerRecv("WebReqLastFriendMiniGameResult");
            
            GameManager.Instance.UpdateMinigameLastRewardDate();

            // 나의 순위가 달라졌으니 재정렬, 내 순위 갱신
            GameManager.Instance.SortMyFriendListMiniGameOrder();
            string myUserID = KakaoManager.Instance.myUserId;
            // Both ranks get the same value, so the change-rank step that follows the week-rank
            // popup finds no rise and opens nothing.
            int myOldRank = GameManager.Instance.myFriendList.FindIndex(friend => (
                (friend.kakaoId == myUserID)
            ));

            GameManager.Instance.myMiniGameRank = (myOldRank + 1);
            GameManager.Instance.myMiniGameExRank = (myOldRank + 1);
            
            ShowPopups(POPUP_ORDER_WEEK_RANK);
            RankPanelScript.UpdateList();
        }
    }
    
    void ClearItem()
    {
        // Zeroes four in-game boost item slots and two random item slots. The arrays must hold at
        // least that many entries or the indexing throws.
        for (int i = 0; i < 4; ++i)
        {
            GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
        }

        for (int i = 0; i < 2; ++i)
        {
            GameManager.Instance.myMiniGameRandomItem[i] = 0;
        }

    }

    void RefreshFriendTeamPower()
    {
  
        // Friend team power is re-requested only when more than 600 seconds (10 minutes) have
        // passed since the last successful refresh. Both send indices are zeroed before each
        // request.
        if( (GameManager.Instance.GetDateTimeNow() - GameManager.Instance.lastFriendTeamPowerRefreshDate).TotalSeconds > 600d )
        {
            KakaoFriends.Instance.sendLastIndex = 0;
            KakaoFriends.Instance.sendPrevLastIndex = 0;
            NetManager.Instance.FriendTeamPowerRequest( ResultRefreshFriendTeamPower );
        }
    }

    void ResultRefreshFriendTeamPower(bool bSuccess, int resultValue)
    {
        if(bSuccess)
        {
            GameManager.Instance.SortMyFriendListMiniGameOrder();
            RankPanelScript.UpdateList();

            // The time is stamped only on success, so after a failed refresh the next Initialize
            // requests again.
            GameManager.Instance.lastFriendTeamPowerRefreshDate = GameManager.Instance.GetDateTimeNow();
        }
    }


    void StartGame()
    {
        // During a tutorial the game starts without the server request and without the time,
        // inventory, whistle and wait checks. It loads only if Progress returns true, and returns
        // either way.
        if (TutorialManager.Instance.isRunning())
        {
            if (TutorialManager.Instance.Progress())
            {
                SceneManager.Instance.OpenGameLoadingPanel(false);
                SoundManager.Instance.PlaySound(1010, 0.0f); // 출격버튼 누를 때 효과음

                GameManager.Instance.SetGameScene(GameManager.GameScene.MINI_GAME);
                SceneManager.Instance.LoadLevel("MiniGame");
            }

            return;
        }

        var gameManager = GameManager.Instance;

        // The checks run in a fixed order and each stops with its own popup: ranking reset window,
        // full inventory, fewer than one whistle. A pending reply then returns with no message.
        if (gameManager.IsMinigameRankingClearTime() == true)
        {
            normalPopup.OpenPopup("0시 00분 ~ 0시 10분까지는\n랭킹 초기화 시간입니다.\n\n잠시 후 다시 이용해주세요.");

            return;
        }

        if (gameManager.IsFullInventory())
        {
            normalPopup.OpenPopup(GameManager.Instance.GetLocalizationSystemTxt(22));
            return;
        }

        if (gameManager.myWhistleCount.v < 1)
        {
            GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, 1);
            return;
        }

        if (bWaitServerReceive)
            return;


		GameManager.PlayerInfo myKickerCardInfo = gameManager.GetMyPlayerCardInfo(MyPlayerCardID);

		// When no owned card matches MyPlayerCardID, the button does nothing.
		if( myKickerCardInfo != null )
		{
            SceneManager.Instance.OpenBaseLoadingPanel();

			NetManager.Instance.StartMiniGameRequest( StartResult,
                                                      MyPlayerCardID,
                                                      myKickerCardInfo.tableOriginCardInfo.index,
                                                      LobbyDataPanelScript.SelectBoostItemCheck,
                                                      gameManager.myMiniGameRandomItem[0],
                                                      gameManager.myMiniGameRandomItem[1]
													 );

            // The flag is set after the request is handed off. StartResult clears it for both
            // outcomes.
            WaitServerRecv("WebReqStartMiniGame");


            // 막히도 접속이 진행되는 문제를 해결하기 위해
            screenCollider.enabled = true;
        }
    }

    /// <summary>
    /// On success the wait flag is cleared and the start coroutine plays the whistle effect before
    /// loading. On failure the input blocker is lifted and the wait flag is cleared.
    /// </summary>
    void StartResult(bool success, int value)
    {
		if( success )
		{
            // Falls back to item code 0 for the log when the kicker card can no longer be found.
            int kickerItemCode = 0;
            GameManager.PlayerInfo kicker = GameManager.Instance.GetMyPlayerCardInfo (MyPlayerCardID);
            if (kicker != null)
            {
                kickerItemCode = kicker.tableOriginCardInfo.index;
            }

            FenretoLogManager.Instance.MiniGameStart (kickerItemCode);

            CompleteServerRecv("WebReqStartMiniGame");
            // StartCoroutine by name needs the string to match the coroutine method exactly. The
            // scene load happens inside DoStartGame, not here.
            StartCoroutine("DoStartGame");
        }
		else
		{
            screenCollider.enabled = false;
            CompleteServerRecv("WebReqStartMiniGame");
		}

        // The loading panel opened in StartGame closes for both outcomes.
        SceneManager.Instance.CloseBaseLoadingPanel();
    }

    IEnumerator DoStartGame ()
    {
        // The button is disabled first so it can't be pressed again during the roughly 1.5 seconds
        // of effect and loading delay before the scene changes.
        startButton.isEnabled = false;

        // 출격 효과
        Animator effectAnim = GameUtils.AddWhistleEffect(startButton.transform);
		effectAnim.gameObject.SetActive(true);
		effectAnim.Play("Start_Button_Whistle_01_EF");
        SoundManager.Instance.PlaySound(1010, 0.0f); // 출격버튼 누를 때 효과음
        yield return new WaitForSeconds(1.0f);
        
        // 로딩 팝업
        SceneManager.Instance.OpenGameLoadingPanel(false);
        yield return new WaitForSeconds(0.5f);

        // 최종 순위 설정
        GameManager.Instance.myMiniGameExRank = GameManager.Instance.myMiniGameRank;

        GameManager.Instance.SetGameScene(GameManager.GameScene.MINI_GAME);
        SceneManager.Instance.LoadLevel("MiniGame");			
    }

	void OpenPlayerListPanel()
	{
		// The player list and the lobby data panel swap visibility. ClosePlayerListPanel and
		// ChangePlayerResult swap them back.
		ChangePlayerList_Panel.gameObject.SetActive( true );
        LobbyDataPanelScript.gameObject.SetActive( false );
    }
    
    void ClosePlayerListPanel()
	{
		ChangePlayerList_Panel.gameObject.SetActive( false );
        LobbyDataPanelScript.gameObject.SetActive( true );
    }

    public void OpenPlayerChangePopup(long id)
    {
		// id is the candidate card. If it or the current kicker card is missing, the method
		// returns before showing the popup or updating ComparePlayerCardID; the In labels may
		// already be rewritten by then.
		GameManager.PlayerInfo findCard = GameManager.Instance.GetMyPlayerCardInfo( id );

		if( findCard != null )
		{
			// 공격력,속도,스테미나
			InPlayerAbilityShoot_Label.text = findCard.tableOriginCardInfo.shoot_ability.ToString( "F0" );
			InPlayerAbilitySpeed_Label.text = findCard.tableOriginCardInfo.speed_ability.ToString( "F0" );
			InPlayerAbilityStamina_Label.text = findCard.tableOriginCardInfo.stamina_ability.ToString( "F0" );
		}
		else
		{
			return;
		}

        GameManager.PlayerInfo findMyCard = GameManager.Instance.GetMyPlayerCardInfo(MyPlayerCardID);
		if( findMyCard != null )
		{
			// 공격력,속도,스테미나
			OutPlayerAbilityShoot_Label.text = findMyCard.tableOriginCardInfo.shoot_ability.ToString( "F0" );
			OutPlayerAbilitySpeed_Label.text = findMyCard.tableOriginCardInfo.speed_ability.ToString( "F0" );
			OutPlayerAbilityStamina_Label.text = findMyCard.tableOriginCardInfo.stamina_ability.ToString( "F0" );
		}
		else
		{
			return;
		}

        PlayerComparePopup_Panel.gameObject.SetActive(true);

        var se = findCard.tableOriginCardInfo.shoot_ability+","+findMyCard.tableOriginCardInfo.shoot_ability+"\r\n";
        se += findCard.tableOriginCardInfo.speed_ability + "," + findMyCard.tableOriginCardInfo.speed_ability + "\r\n";
        se += findCard.tableOriginCardInfo.stamina_ability + "," + findMyCard.tableOriginCardInfo.stamina_ability + "\r\n";
        Debug.Log(se);

        // Labels use F0, which rounds, while the arrows compare floored values. Candidate 72.6
        // against kicker 72.4 shows labels 73 and 72 but equal arrows, because both floor to 72.
        int cardKickpower = Mathf.FloorToInt(findCard.tableOriginCardInfo.shoot_ability);
        int myCardKickpower = Mathf.FloorToInt(findMyCard.tableOriginCardInfo.shoot_ability);
        int cardSpeed = Mathf.FloorToInt(findCard.tableOriginCardInfo.speed_ability);
        int myCardSpeed = Mathf.FloorToInt(findMyCard.tableOriginCardInfo.speed_ability);
        int cardStamina = Mathf.FloorToInt(findCard.tableOriginCardInfo.stamina_ability);
        int myCardStamina = Mathf.FloorToInt(findMyCard.tableOriginCardInfo.stamina_ability);

        // For each ability, the side with the higher floored value gets the up arrow and the other
        // side the down arrow. Both sides get equal arrows when the values match.
        if (cardKickpower > myCardKickpower)
        {
            InPlayerAbilityShoot_Sprite.spriteName = "Player_Change_Arrow_UP";
            OutPlayerAbilityShoot_Sprite.spriteName = "Player_Change_Arrow_Down";
        }
        else if (cardKickpower < myCardKickpower)
        {
            InPlayerAbilityShoot_Sprite.spriteName = "Player_Change_Arrow_Down";
            OutPlayerAbilityShoot_Sprite.spriteName = "Player_Change_Arrow_UP";
        }
        else if (cardKickpower == myCardKickpower)
        {
            InPlayerAbilityShoot_Sprite.spriteName = "Player_Change_Arrow_equal";
            OutPlayerAbilityShoot_Sprite.spriteName = "Player_Change_Arrow_equal";
        }

        if (cardSpeed > myCardSpeed)
        {
            InPlayerAbilitySpeed_Sprite.spriteName = "Player_Change_Arrow_UP";
            OutPlayerAbilitySpeed_Sprite.spriteName = "Player_Change_Arrow_Down";
        }
        else if (cardSpeed < myCardSpeed)
        {
            InPlayerAbilitySpeed_Sprite.spriteName = "Player_Change_Arrow_Down";
            OutPlayerAbilitySpeed_Sprite.spriteName = "Player_Change_Arrow_UP";
        }
        else if (cardSpeed == myCardSpeed)
        {
            InPlayerAbilitySpeed_Sprite.spriteName = "Player_Change_Arrow_equal";
            OutPlayerAbilitySpeed_Sprite.spriteName = "Player_Change_Arrow_equal";
        }

        if (cardStamina > myCardStamina)
        {
            InPlayerAbilityStamina_Sprite.spriteName = "Player_Change_Arrow_UP";
            OutPlayerAbilityStamina_Sprite.spriteName = "Player_Change_Arrow_Down";
        }
        else if (cardStamina < myCardStamina)
        {
            InPlayerAbilityStamina_Sprite.spriteName = "Player_Change_Arrow_Down";
            OutPlayerAbilityStamina_Sprite.spriteName = "Player_Change_Arrow_UP";
        }
        else if (cardStamina == myCardStamina)
        {
            InPlayerAbilityStamina_Sprite.spriteName = "Player_Change_Arrow_equal";
            OutPlayerAbilityStamina_Sprite.spriteName = "Player_Change_Arrow_equal";
        }

        // MakePixelPerfect resizes each arrow sprite to the size of its newly assigned image.
        InPlayerAbilityShoot_Sprite.MakePixelPerfect();
        OutPlayerAbilityShoot_Sprite.MakePixelPerfect();
        InPlayerAbilitySpeed_Sprite.MakePixelPerfect();
        OutPlayerAbilitySpeed_Sprite.MakePixelPerfect();
        InPlayerAbilityStamina_Sprite.MakePixelPerfect();
        OutPlayerAbilityStamina_Sprite.MakePixelPerfect();

        // Both cards are drawn with the uniform currently equipped. A missing CardBase component
        // skips that card.
        CardBase cardBase = ChangePopupCardObject0.GetComponent<CardBase>();
        if (cardBase != null)
        {
            cardBase.MakePlayerCard(findCard, GameManager.Instance.GetMyCurrentEquipUniformCode(), false);
        }

        CardBase myCardBase = ChangePopupCardObject1.GetComponent<CardBase>();
        if (myCardBase != null)
        {
            myCardBase.MakePlayerCard(findMyCard, GameManager.Instance.GetMyCurrentEquipUniformCode(), false);
        }

        // Stored last, only after both cards were found, for SendChangePlayerRequest to use.
        ComparePlayerCardID = id;
    }

	void ChangePlayerButtonDown()
	{
        // 카드 교체(이전 장착 카드랑 비교후 변경)
        SendChangePlayerRequest();
    }

    void SendChangePlayerRequest()
    {
        // While a reply is pending, this returns with the compare popup still open.
        if(bWaitServerReceive)
            return;

        // If the candidate card is not owned, no request is sent, yet the popup below is still
        // closed.
        GameManager.PlayerInfo newKicker = GameManager.Instance.GetMyPlayerCardInfo(ComparePlayerCardID);
		if( newKicker != null )
		{
			NetManager.Instance.ChangeMiniGameKickerRequest( ChangePlayerResult, ComparePlayerCardID, newKicker.tableOriginCardInfo.index );

            WaitServerRecv("WebReqChangeMiniGameKicker");
        }

        PlayerComparePopup_Panel.gameObject.SetActive(false);
    }

    // For킥 강화 구매 팝업
    public void OpenBuyLevelUpItemPopup(int itemCode, int price)
    {
        // Nothing opens when GetItemBoostCard finds no card for itemCode.
        GameManager.ItemBoostCard itemCard = GameManager.Instance.GetItemBoostCard(itemCode);
        if (itemCard != null)
        {
            // Every part the max-level variant hides or centers is shown again and moved back:
            // item 0 to x -154 and the cancel button to x -60.
            BuyLevelUpItemPopup_Panel.gameObject.SetActive(true);
            BuyLevelUpItemPopupBackground_Label0.gameObject.SetActive(true);
            BuyLevelUpItem0_Panel.transform.localPosition = new Vector3(-154, BuyLevelUpItem0_Panel.transform.localPosition.y, BuyLevelUpItem0_Panel.transform.localPosition.z);
            BuyLevelUpItemPopupBuy_Button.gameObject.SetActive(true);
            BuyLevelUpItemPopupCancelButton_Panel.transform.localPosition = new Vector3(-60, BuyLevelUpItemPopupCancelButton_Panel.transform.localPosition.y, BuyLevelUpItemPopupCancelButton_Panel.transform.localPosition.z);
            BuyLevelUpItemPopupBackground_Label0.text = "강화 레벨이 오를수록 효과도 함께 증가합니다.";
            BuyLevelUpItemPopupBackground_Label1.gameObject.SetActive(true);
            BuyLevelUpItemPopupBackground_Label1.text = price.ToString() + "골드를 사용하여 강화를 진행하시겠습니까?";
            BuyLevelUpItemPopupArrow_Sprite.gameObject.SetActive(true);
            BuyLevelUpItem1_Panel.gameObject.SetActive(true);

            // Codes 600024, 600025 and 600026 select the power, speed and strength upgrade levels.
            // Item 0 shows the current level and item 1 the next, e.g. 4 and 5. Any other code
            // leaves the sprites and labels from the previous opening.
            if (itemCode == 600024)
            {
                BuyLevelUpItem0_Sprite.spriteName = "NEW_Minigame_Popup_ShootItem";
                BuyLevelUpItem1_Sprite.spriteName = "NEW_Minigame_Popup_ShootItem";
                BuyLevelUpItem0_Label.text = GameManager.Instance.MiniGameData_UpgradePowerLevel.v.ToString();
                BuyLevelUpItem1_Label.text = (GameManager.Instance.MiniGameData_UpgradePowerLevel.v + 1).ToString();
            }
            else if (itemCode == 600025)
            {
                BuyLevelUpItem0_Sprite.spriteName = "NEW_Minigame_Popup_SpeedItem";
                BuyLevelUpItem1_Sprite.spriteName = "NEW_Minigame_Popup_SpeedItem";
                BuyLevelUpItem0_Label.text = GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v.ToString();
                BuyLevelUpItem1_Label.text = (GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v + 1).ToString();
            }
            else if (itemCode == 600026)
            {
                BuyLevelUpItem0_Sprite.spriteName = "NEW_Minigame_Popup_StrengthItem";
                BuyLevelUpItem1_Sprite.spriteName = "NEW_Minigame_Popup_StrengthItem";
                BuyLevelUpItem0_Label.text = GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v.ToString();
                BuyLevelUpItem1_Label.text = (GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v + 1).ToString();
            }
        }
    }

    // For킥 강화 최대 도달 팝업
    public void OpenMaxLevelPopup(int itemCode)
    {
        GameManager.ItemBoostCard itemCard = GameManager.Instance.GetItemBoostCard(itemCode);
        if (itemCard != null)
        {
            // Same panel as the purchase popup, cut down. The arrow, second item, price text and
            // buy button are hidden, and item 0 and the cancel button are centered at x 0.
            BuyLevelUpItemPopup_Panel.gameObject.SetActive(true);
            BuyLevelUpItemPopupArrow_Sprite.gameObject.SetActive(false);
            BuyLevelUpItem1_Panel.gameObject.SetActive(false);
            BuyLevelUpItemPopupBackground_Label1.gameObject.SetActive(false);
            BuyLevelUpItem0_Panel.gameObject.transform.localPosition = new Vector3(0f, BuyLevelUpItem0_Panel.gameObject.transform.localPosition.y, BuyLevelUpItem0_Panel.gameObject.transform.localPosition.z);
            BuyLevelUpItemPopupBackground_Label0.text = "최대 레벨에 도달하여" + "\r\n" + "더 이상 강화를 진행할 수 없습니다..";
            BuyLevelUpItemPopupBuy_Button.gameObject.SetActive(false);
            BuyLevelUpItemPopupCancelButton_Panel.transform.localPosition = new Vector3(0f, BuyLevelUpItemPopupCancelButton_Panel.transform.localPosition.y, BuyLevelUpItemPopupCancelButton_Panel.transform.localPosition.z);

            // Same code mapping as OpenBuyLevelUpItemPopup, but only the current level is shown.
            if (itemCode == 600024)
            {
                BuyLevelUpItem0_Sprite.spriteName = "NEW_Minigame_Popup_ShootItem";
                BuyLevelUpItem0_Label.text = GameManager.Instance.MiniGameData_UpgradePowerLevel.v.ToString();
            }
            else if (itemCode == 600025)
            {
                BuyLevelUpItem0_Sprite.spriteName = "NEW_Minigame_Popup_SpeedItem";
                BuyLevelUpItem0_Label.text = GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v.ToString();
            }
            else if (itemCode == 600026)
            {
                BuyLevelUpItem0_Sprite.spriteName = "NEW_Minigame_Popup_StrengthItem";
                BuyLevelUpItem0_Label.text = GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v.ToString();
            }
        }
    }

    // For킥 강화 구매
    void BuyLevelUpItemPopupBuyButtonDown()
    {
        // The lobby data panel sends the upgrade request; the popup is not closed here.
        LobbyDataPanelScript.RequestKickerUpgrade();
    }
    
    // For킥 강화 닫기 or 최대 도달 닫기
    void BuyLevelUpItemPopupCancelButtonDown()
    {
        BuyLevelUpItemPopup_Panel.gameObject.SetActive(false);
    }

    void ChangePlayerResult(bool bSuccess, int resultValue)
    {
		// Only a successful reply makes the candidate the kicker, both in GameManager and in
		// MyPlayerCardID. On failure the previous kicker stays.
		if( bSuccess )
		{
            // 저장
            GameManager.Instance.MiniGameData_KickerUniqueID.v = ComparePlayerCardID;
            
            // 추천 킥커 갱신(변경 선수 사용시 킥커 정보를 변경된 카드 정보로 갱신)
            MyPlayerCardID = ComparePlayerCardID;
			LobbyDataPanelScript.SetMyPlayerInfo( MyPlayerCardID );
        }

        // The flag and the panels are reset for both outcomes, returning to the lobby data panel.
        CompleteServerRecv("WebReqChangeMiniGameKicker");

        ChangePlayerList_Panel.gameObject.SetActive( false );
        LobbyDataPanelScript.gameObject.SetActive( true );
    }
	
	void ChangePlayerSubmitButtonDown()
	{
		// Closes the compare popup without sending anything. ComparePlayerCardID keeps the last
		// candidate.
		PlayerComparePopup_Panel.gameObject.SetActive( false );
    }
    
    public void WaitServerRecv(string message = "")
    {
        bWaitServerReceive = true;
    }

    public void CompleteServerRecv(string message = "")
    {
        bWaitServerReceive = false;
    }

    bool CheckTutorial()
    {
        bool bLaunchTutorial = false;

        TutorialManager tm = TutorialManager.Instance;
        // Runs only when no tutorial is running. The first minigame tutorial is checked before the
        // second, so at most one scene starts. A true result makes Start skip the last-week check
        // and the popups.
        if (tm.isRunning() == false)
        {
            // tutorial scene starter
            if (tm.isLaunchable(Tutorial.Category.MINIGAME))
            {
                // Old receivers are cleared before the end-scene and skip handlers are attached.
                tm.ClearReceiver();
                tm.onEndScene = Tutorial.Receiver.OnEndMinigameTutorialScene;
                tm.onSkip = Tutorial.Receiver.OnSkipMinigameTutorial;

                tm.SetProperty(Tutorial.Category.MINIGAME, 1);

                Tutorial.Instance.StartScene(Tutorial.Category.MINIGAME, 1, 0);
                bLaunchTutorial = true;
            }
            else if (tm.isLaunchable(Tutorial.Category.MINIGAME2))
            {
                tm.ClearReceiver();
                tm.onEndScene = Tutorial.Receiver.OnEndMinigameTutorialScene;
                tm.onSkip = Tutorial.Receiver.OnSkipMinigameTutorial;

                tm.SetProperty(Tutorial.Category.MINIGAME2, 1);

                Tutorial.Instance.StartScene(Tutorial.Category.MINIGAME2, 1, 0);
                bLaunchTutorial = true;
            }
        }

        return bLaunchTutorial;
    }

    public void ShowPopups(int orderIndex)
    {
        if (bWaitServerReceive)
            return;

        // The comparisons use <=, so any index at or below 0 opens the week-rank popup and 1
        // checks for a rank change. 2 or more does nothing, which ends the chain.
        if (orderIndex <= POPUP_ORDER_WEEK_RANK)
        {
            OpenLastWeekRankingPopup();
        }
        else if (orderIndex <= POPUP_ORDER_CHANGE_RANK)
        {
            // Needs at least one friend, a played game, and a rank numerically smaller (better)
            // than before. Rank 3 after 5 qualifies; 5 after 3 does not.
            if(GameManager.Instance.myFriendList.Count > 0 &&
                GameManager.Instance.myMiniGamePlayed &&
                GameManager.Instance.myMiniGameRank < GameManager.Instance.myMiniGameExRank)
            {
                OpenChangeRankPopup();
            }
        }
    }

    /// <summary>
    /// When a last-week reward is due, this sets the wait flag and sends the last-week result
    /// request. The flag stays set until its reply reaches LastWeekFriendRankResult, which blocks
    /// ShowPopups and the start button until then.
    /// </summary>
    bool CheckLastWeekRanking()
    {
        bool bOpen = false;

        if (GameManager.Instance.NeedMinigameLastReward())
        {
            WaitServerRecv("WebReqLastFriendMiniGameResult");
            NetManager.Instance.LastFriendMiniGameResultRequest(LastWeekFriendRankResult);
            bOpen = true;
        }

        return bOpen;
    }

    void OpenLastWeekRankingPopup()
    {
        // Without an assigned popup, the chain goes straight to the change-rank step, so later
        // steps still run.
        if (LastWeekRankPopup != null)
        {
            LastWeekRankPopup.gameObject.SetActive(true);
            // The OK handler is set again on each opening; it hides the popup and moves on to the
            // change-rank step.
            LastWeekRankPopup.onClickOk = delegate(LastMiniGameRankResultPopup.ButtonType buttonType)
            {
                LastWeekRankPopup.gameObject.SetActive(false);
                ShowPopups(POPUP_ORDER_CHANGE_RANK);
            };

            LastWeekRankPopup.OpenPopup();
        }
        else
        {
            ShowPopups(POPUP_ORDER_CHANGE_RANK);
        }
    }

    void OpenChangeRankPopup()
    {
        RankChangePopup.gameObject.SetActive(true);
        // Its OK handler passes an index past the last step, which ends the chain.
        RankChangePopup.onClickOk = delegate(int openType)
        {
            RankChangePopup.gameObject.SetActive(false);
            ShowPopups(POPUP_ORDER_CHANGE_RANK + 1);
        };
        RankChangePopup.OpenPopup(2);
    }
}
