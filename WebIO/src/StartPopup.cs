/*
 * Shows a pre-match popup for an opponent in friend, group or supercup battle modes, then starts
 * the match. Either OpenPopup overload copies the opponent into the save* fields, fills the
 * labels, and loads the opponent's lineup from GameManager's battle team cache. On a cache miss it
 * builds a dummy team from tables, or it requests the team from the server and lets
 * ResponseTeamInfo fill the view later. Pressing start runs ClickStart, which checks settlement
 * time, inventory, boost costs and whistles and may ask about the speed-up item; StartGame then
 * sends the start request for the mode. ResultStartGame copies the opponent into GameManager and
 * runs DoStartGame, which waits for a second team fetch before loading the GamePlay scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StartPopup : MonoBehaviour
{
	/// <summary>
	/// Mode ids stored in saveGameType and passed on to GameManager.battleGameType when a match
	/// starts; the value 2 is not used in this class.
	/// </summary>
	public const int GAME_TYPE_FRIEND = 0;
	public const int GAME_TYPE_GROUP = 1;
	public const int GAME_TYPE_SUPERCUP = 3;
	
	public BattleModeMainUI battleModeMainUI;
	public ChargeCashPopup chargeCashPopup;
	public ChargeGoldPopup chargeGoldPopup;
	public UILabel rankLabel;
	public UILabel text1Label;
	public UILabel text2Label;
	public UIButton startButton;
	public UIButton cancelButton;
	public UISprite emblemSprite;
	public SelectionPlayer selectionPlayerComp;
	public RepresentPlayerObject representPlayerComp;
	public GameObject loadingObj;
	
	/// <summary>
	/// The save* fields hold a snapshot of the opponent, written by OpenPopup and read later by
	/// StartGame and ResultStartGame, so they must stay unchanged while a start request is pending.
	/// </summary>
	private int saveGameType;
	private string saveTeamName = string.Empty;
	private string saveKakaProfileImageURL = string.Empty;
	private string saveKakaoId = string.Empty;
	private int saveDummyTeamIndex;	
	private int saveRankNumber = 1;
	private int saveTeamPower;
	private bool saveStartButton;
	private int saveEnemyWinCount;
	
	/// <summary>
	/// Static, so its value is shared by every instance; the supercup overload always resets it to
	/// false, and the other overload takes it from its caller.
	/// </summary>
	public static bool saveMaxGroupChallenge = false;
	
	public GameObject normalPopupPanelObj;
	
	public GameObject maskLevelParentObj;
	public UISprite maskMaxLevelSprite;
	public UISprite[] maskLevelNumberSprite;
	private Vector3 maskNumberBasePos = Vector3.zero;
	private GameObject maskLevel15Effect;
	private GameObject maskLevelMaxEffect;
	

	/// <summary>
	/// Makes InitData run only on the first open.
	/// </summary>
	private	bool	bInit = false;
	
	/// <summary>
	/// Set while a second enemy team fetch is in progress after a successful start; DoStartGame
	/// will not load the scene until it is false again.
	/// </summary>
	private	bool	waitEnemyTeamInfoForStart = false;
	
	// 휘슬 이펙트
	private Animator whistleEffect;

	private NormalPopup normalPopup = null;		// 공통 팝업

	// 슈퍼컵
	public UISprite supercupToooltipSprite;
	public StartPopupWinBonus supercupWinBonus;

	/// <summary>
	/// Confirm/cancel prompt for the speed-up item, created on first use in ClickStart and reused
	/// afterwards.
	/// </summary>
	NormalPopup speedUpItemPopup = null;
	
	//----------------------------------------------
	
	private void InitData()
	{
		// If no panel is assigned, normalPopup stays null, and ClickStart then instantiates a
		// fallback popup.
		if(normalPopupPanelObj != null)
			normalPopup = normalPopupPanelObj.GetComponent<NormalPopup>();	
	}
	
	private void CommonOpenProcess()
	{
		// Runs the same steps on every OpenPopup call, whichever overload is used.
		if(false == bInit)
		{
			InitData();

			bInit = true;
		}
			
		gameObject.SetActive(true);
		
		// Clears a wait flag that a previous start may have left set.
		waitEnemyTeamInfoForStart = false;
		
		SoundManager.Instance.PlaySound(1000, 0.0f, 1.0f, false);
		
		// Hides the lineup cards until UpdateInfo has team data to show; UpdateInfo turns them
		// back on.
		selectionPlayerComp.ShowAllCard(false);
		selectionPlayerComp.ShowHideObjects(false);
	}
	
	/// <summary>
	/// Supercup overload: takes every field from the ranker record, so it does not use the
	/// dummy-team path. The cache key is the ranker's userId.
	/// </summary>
	public void OpenPopup(RankingManager.SupercupRanker rankerInfo, bool useStartButton)
	{
		CommonOpenProcess();

		saveGameType = GAME_TYPE_SUPERCUP;
		
		saveKakaoId = rankerInfo.userId;
		saveTeamName = rankerInfo.nickName;
		saveKakaProfileImageURL = rankerInfo.decodedProfileUrl;
		saveRankNumber = rankerInfo.ranking;
		saveTeamPower = rankerInfo.teamPower;
		saveStartButton = useStartButton;
		
		// Supercup matches never count as a max group challenge, so no extra cash price is added
		// in ClickStart.
		saveMaxGroupChallenge = false;
		
		// win count
		saveEnemyWinCount = rankerInfo.dailyWinCount;
		// A dummy index of 0 means a real team, so ResultStartGame does not apply dummy table
		// values.
		saveDummyTeamIndex = 0;
		
		// -----------------------------------------
		
		startButton.gameObject.SetActive(useStartButton);
		
		SetRanking(saveRankNumber);
		text1Label.text = saveTeamName;
		text2Label.text = string.Format("[2f6a00]{0}[-]", rankerInfo.winPoint);
		
		GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable(rankerInfo.emblemIndex);
		// The emblem sprite is only replaced when the index is nonzero and the table entry exists;
		// otherwise it keeps the name from the previous opening.
		if(0 != rankerInfo.emblemIndex && null != emblemTable)
			emblemSprite.spriteName = string.Format("emblem_{0}", emblemTable.sprite_number);
		
		// 마스크카드 레벨 표시
		UpdateMaskLevelInfo(0, 0);

		// 슈퍼컵
		if(null != supercupToooltipSprite)
			supercupToooltipSprite.enabled = useStartButton;

		// Shows the opponent's daily win count; the other overload passes 0 here.
		if(null != supercupWinBonus)
			supercupWinBonus.SetWinCount(rankerInfo.dailyWinCount);

		// 팀 정보
		GameManager.BattleTeamCacheInfo teamInfo;
		if(GameManager.Instance.battleTeamCacheInfoMap.TryGetValue(saveKakaoId, out teamInfo) == true)
		{
			UpdateInfo(teamInfo);
		}
		else
		{		
			// Loading state: both buttons are disabled until ResponseTeamInfo calls UpdateInfo, so
			// the player cannot start or cancel against a half-filled team.
			startButton.isEnabled = false;
			cancelButton.isEnabled = false;
			
			loadingObj.SetActive(true);
			representPlayerComp.gameObject.SetActive(false);
			
			NetManager.Instance.BattleTeamInfoRequest(ResponseTeamInfo, saveKakaoId, saveGameType);
		}
	}
	
	/// <summary>
	/// General overload for friend and group opponents. It also accepts GAME_TYPE_SUPERCUP, in
	/// which case the tooltip follows useStartButton.
	/// </summary>
	public void OpenPopup(int gameType, string teamName, string kakaoId, int dummyTeamIndex, 
						string profileImageURL, bool maxGroupChallenge, int emblemIndex, int teamPowerValue, int rankNumber, int winPoint, bool useStartButton = true)
	{
		CommonOpenProcess();

		saveGameType = gameType;
		saveTeamName = teamName;
		saveKakaProfileImageURL = profileImageURL;
		saveKakaoId = kakaoId;	
		saveMaxGroupChallenge = maxGroupChallenge;
		saveDummyTeamIndex = dummyTeamIndex;
		saveRankNumber = rankNumber;
		saveTeamPower = teamPowerValue;
		saveStartButton = useStartButton;
		
		startButton.gameObject.SetActive(useStartButton);
		
		SetRanking(rankNumber);
		text1Label.text = teamName;
		text2Label.text = string.Format("[2f6a00]{0}[-]", winPoint);
		
		GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable(emblemIndex);
		if(0 != emblemIndex && null != emblemTable)
			emblemSprite.spriteName = string.Format("emblem_{0}", emblemTable.sprite_number);
		
		// 마스크카드 레벨 표시
		UpdateMaskLevelInfo(0, 0);

		// 슈퍼컵
		if(gameType == GAME_TYPE_SUPERCUP && null != supercupToooltipSprite)
			supercupToooltipSprite.enabled = useStartButton;

		if(null != supercupWinBonus)
			supercupWinBonus.SetWinCount(0);

		// 팀 정보

		bool dummyTeam = (kakaoId == string.Empty || kakaoId.Contains("dummy_"));

		if(dummyTeam == true)
			kakaoId = string.Format("dummy_{0}", dummyTeamIndex);
		
		GameManager.BattleTeamCacheInfo teamInfo;
		if(GameManager.Instance.battleTeamCacheInfoMap.TryGetValue(kakaoId, out teamInfo) == true)
		{
			UpdateInfo(teamInfo);
		}
		else
		{
			if(dummyTeam == true)
			{
				// The dummy team is built locally, so no server request is made for it.
				teamInfo = CreateDummyTeamInfo(dummyTeamIndex, kakaoId);
				if(null != teamInfo)
				{
					// TryGetValue has just missed this key, so Add will not hit a duplicate, and
					// later openings with the same index find the team in the cache.
					GameManager.Instance.battleTeamCacheInfoMap.Add(kakaoId, teamInfo);
					
					UpdateInfo(teamInfo);
				}
				else
				{
					// Closes the popup when the dummy or score table is missing, since there is no
					// team to show.
					ClosePopup();
				}
			}
			else
			{
				startButton.isEnabled = false;
				cancelButton.isEnabled = false;
				
				loadingObj.SetActive(true);
				representPlayerComp.gameObject.SetActive(false);
				
				// The reply goes to ResponseTeamInfo, which reads the cache using saveKakaoId. For
				// real ids this is the same key as the one requested here.
				NetManager.Instance.BattleTeamInfoRequest(ResponseTeamInfo, kakaoId, saveGameType);
			}
		}
	}
	
	/// <summary>
	/// Builds cache info for a dummy team from two tables: one lookup by team index and one by a
	/// day-and-hour key. Returns null if either lookup fails.
	/// </summary>
	private GameManager.BattleTeamCacheInfo CreateDummyTeamInfo(int dummyTeamIndex, string kakaoId)
	{
		// Numbers days Monday=1 through Sunday=7. DayOfWeek itself puts Sunday at 0, so each case
		// maps the day explicitly.
		int dayOfWeek = 0;
		DateTime now = GameManager.Instance.GetDateTimeNow();
		
		switch(now.DayOfWeek)
		{
		case DayOfWeek.Monday:	dayOfWeek = 1;	break;
		case DayOfWeek.Tuesday: dayOfWeek = 2;	break;
		case DayOfWeek.Wednesday: dayOfWeek = 3; break;
		case DayOfWeek.Thursday: dayOfWeek = 4; break;
		case DayOfWeek.Friday: dayOfWeek = 5; break;
		case DayOfWeek.Saturday: dayOfWeek = 6; break;
		case DayOfWeek.Sunday: dayOfWeek = 7; break;
		}
		
		// table
		GameManager.BattleDummyTeamTable battleDummyTeamTable = GameManager.Instance.GetBattleDummyTeamTable(dummyTeamIndex);
		if(null == battleDummyTeamTable)
			return null;
		
		// Key = day*100 plus the hour rounded down to an even number. For example, Wednesday at
		// 15:40 gives 3*100 + (15/2)*2 = 300 + 14 = 314, so each key covers a two-hour slot.
		int timeIndex = dayOfWeek * 100 + (now.Hour / 2) * 2;
		
		GameManager.BattleDummyScoreTable battleDummyScoreTable = GameManager.Instance.GetBattleDummyScoreTable(timeIndex);
		if(null == battleDummyScoreTable)
			return null;
		
		GameManager.BattleTeamCacheInfo teamInfo = new GameManager.BattleTeamCacheInfo();

		// Fills eleven lineup slots with the table's player codes. All slots get the same level
		// and the same condition.
		for(int i=0; i<11; ++i)
		{
			teamInfo.playerCardCode[i] = battleDummyTeamTable.playerCode[i];
			teamInfo.playerLevel[i] = battleDummyTeamTable.playerLevel;
			teamInfo.playerCondition[i] = battleDummyTeamTable.playerCondition;
		}
		
		teamInfo.dummyTeamIndex = dummyTeamIndex;
		teamInfo.kakaoId = kakaoId;
		teamInfo.uniformCode = battleDummyTeamTable.uniformCode;
		teamInfo.emblemCode = battleDummyTeamTable.emblem;
		
		teamInfo.managerCardCode = battleDummyTeamTable.managerCode;
		teamInfo.managerFormationIndex = battleDummyTeamTable.formationIndex;
		
		teamInfo.friendScore = 0;					//	친선전 점수
		// Picks one of five score columns. battleScoreIndex 1 maps to column 0, and values above 5
		// are clamped to column 4, so an index of 0 or 9 still gives a valid column.
		teamInfo.groupScore = battleDummyScoreTable.winPoint[Mathf.Clamp(battleDummyTeamTable.battleScoreIndex - 1, 0, 4)];
		
		teamInfo.setDeckCode = 0;
		teamInfo.shoesCardIndex = 0;
		teamInfo.maskCardIndex = 0;
		teamInfo.maskLevel = 1;
		teamInfo.showMask = true;
		// Uses the team power that OpenPopup stored just before this call, not a value from the
		// tables.
		teamInfo.teamPower = saveTeamPower;
		
		return teamInfo;
	}
	
	/// <summary>
	/// Callback for the server team request made while opening. The server is expected to have put
	/// the team into battleTeamCacheInfoMap, so only success and the cache entry are checked here.
	/// </summary>
	public void ResponseTeamInfo(bool success, int resultValue)
	{
		if(success == true)
		{
			representPlayerComp.gameObject.SetActive(true);
			
			GameManager.BattleTeamCacheInfo teamInfo;
			if(GameManager.Instance.battleTeamCacheInfoMap.TryGetValue(saveKakaoId, out teamInfo) == true)
			{
				// Also updates the team in battleModeMainUI's scroll list when that UI is
				// assigned.
				UpdateInfo(teamInfo);
				
				// 스크롤에도 field 갱신
				if(null != battleModeMainUI)
					battleModeMainUI.UpdateScroll(teamInfo);
			}
			else
			{
				// 받아왔는데도 값이 없다면?
				gameObject.SetActive(false);
			}
		}
		else
		{
			// 실패
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Fills the popup's lineup and representative player from cached team info. A null team info
	/// closes the popup.
	/// </summary>
	private void UpdateInfo(GameManager.BattleTeamCacheInfo info)
	{
		// null 인 경우는 삭제된 게임모드인데 팝업은 켜졌을 때 발생
		if(null == info)
		{
			ClosePopup();
			return;
		}
		
		loadingObj.SetActive(false);
		startButton.isEnabled = true;
		cancelButton.isEnabled = true;
		// Restores the start button's visibility to what the caller asked for when opening, after
		// the loading state.
		startButton.gameObject.SetActive(saveStartButton);
		
		selectionPlayerComp.ShowAllCard(true);
		selectionPlayerComp.ShowHideObjects(true);
		selectionPlayerComp.ShowForBattleLeaguePopup(info, info.teamPower);
		
		// The representative player's card is chosen by representPlayerIndex within the
		// eleven-slot playerCardCode array.
		GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable(info.playerCardCode[info.representPlayerIndex]);
		GameManager.ItemUniformCard uniformCard = GameManager.Instance.GetItemUniformCard(info.uniformCode);
		GameManager.ItemShoesCard shoesCard = GameManager.Instance.GetItemShoesCard(info.shoesCardIndex);
		
		string faceName = playerCard.facename;
		bool maskFlag = false;
		
		// A positive mask index with an existing mask card replaces the player's face with the
		// mask face and sets the mask flag; otherwise the card's own face is used.
		if(0 < info.maskCardIndex)
		{
			GameManager.ItemMaskCard maskCard = GameManager.Instance.GetItemMaskCard(info.maskCardIndex);
			if(null != maskCard)
			{
				faceName = maskCard.myFaceName;
				maskFlag = true;
			}
		}
		
		representPlayerComp.gameObject.SetActive(true);
		
		representPlayerComp.MakePlayer(faceName, maskFlag, uniformCard, RepresentPlayerObject.UniformType.HOME_PLAYER, 
									   shoesCard, playerCard.skinName);
		// Flips the model horizontally so it faces the other way in the popup.
		representPlayerComp.FlipX(true);
		
		// 마스크카드 레벨 표시
		UpdateMaskLevelInfo(info.maskCardIndex, info.maskLevel);
	}
	
	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}
	
	//--------------------------
	private void ClickStart()
	{
		// If either tutorial property is positive, start skips every check below and loads the
		// battle scene at once, without any start request.
		if(0 < TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE) ||
			0 < TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE2))
		{
			SoundManager.Instance.PlaySound(1010, 0.0f, 1.0f, false);
			GameManager.Instance.SetGameScene(GameManager.GameScene.BATTLE_GAME);
			SceneManager.Instance.OpenGameLoadingPanel(true, gameObject.transform.parent.gameObject);
			SceneManager.Instance.LoadLevel("GamePlay");
			return;
		}
		
		GameManager gameMgr = GameManager.Instance;
		
		// Fallback popup, created once under the object named "5_Center". All three of its buttons
		// only close it.
		if(normalPopup == null)
		{
			GameObject go = MonoBehaviour.Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup")) as GameObject;
			if(go != null)
			{
				go.gameObject.transform.parent = GameObject.Find("5_Center").transform;
				go.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -650.0f);
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
	
				normalPopup = go.GetComponent<NormalPopup>();
				
				normalPopup.onClickOkButton = (button => {
					normalPopup.ClosePopup();
				});
				
				normalPopup.onClickCancelButton = (button => {
					normalPopup.ClosePopup();
				});
				
				normalPopup.onClickConfirmButton = (button => {
					normalPopup.ClosePopup();
				});
			}
		}
		
		// --
		if(saveGameType == GAME_TYPE_FRIEND && GameManager.Instance.IsFriendRankingClearTime())
		{
			// 친선 정산 시간
			if(normalPopup != null)
				normalPopup.OpenPopup(gameMgr.GetLocalizationSystemTxt(1064), string.Empty);		// 1064:대회 정산 시간에는 게임 시작을 할 수 없습니다.
		
			gameObject.SetActive(false);
			return;
		}
		else if(saveGameType == GAME_TYPE_GROUP && GameManager.Instance.IsGroupRankingClearTime())
		{
			// 그룹 대회 정산 시간
			if(normalPopup != null)
				normalPopup.OpenPopup(gameMgr.GetLocalizationSystemTxt(1066), string.Empty);		// 1066:소셜 팀 대회 정산 시간에는 게임 시작을 할 수 없습니다.
			
			gameObject.SetActive(false);
			return;
		}
		else if(saveGameType == StartPopup.GAME_TYPE_SUPERCUP && GameManager.Instance.isSupercupRankingCleaningTime)
		{
			// 슈퍼컵 대회 정산 시간
			if(normalPopup != null)
				normalPopup.OpenPopup(GameManager.Instance.GetLocalizationSystemTxt(1067), string.Empty);		// 1067:슈퍼컵 대회 정산 시간에는 게임 시작을 할 수 없습니다.
			
			gameObject.SetActive(false);
			return;
		}
		
		// A full inventory also blocks every mode.
		if(true == GameManager.Instance.IsFullInventory())
		{
			// 인벤토리 풀
			if(normalPopup != null)
				normalPopup.OpenPopup(GameManager.Instance.GetLocalizationSystemTxt(22), string.Empty);		// 22:보유 카드가 300장을 초과하여 경기를 시작할 수 없어요.
			
			gameObject.SetActive(false);
			return;
		}

		// Placed after the blocking checks, so a start press during team loading still shows those
		// messages but does nothing more.
		if(false == startButton.isEnabled)
			return;
		
		// check battleLeague boost item
		bool[] checkBoostItems = null;
		// Boost selections come from the battle mode UI when it is assigned, or from the supercup
		// main screen for supercup games. With neither, the empty array means no boosts.
		if(null != battleModeMainUI)
		{
			checkBoostItems = battleModeMainUI.GetCheckBoostItems();
		}
		else if(saveGameType == StartPopup.GAME_TYPE_SUPERCUP)
		{
			SuperCupMain superCupMain = GameObject.FindObjectOfType<SuperCupMain>();
			if(null != superCupMain)
				checkBoostItems = superCupMain.checkedBoostItems;
		}
		
		if(null == checkBoostItems)
			checkBoostItems = new bool[0];

		int goldPrice = 0;
		int cashPrice = 0;
		// Index i of the selection array is matched to battleLeagueBoostItemCodeList[i]. payType 0
		// adds to the gold total and 1 to the cash total; other pay types add nothing. If a
		// selected item has no card, start does nothing.
		for(int i=0; i<checkBoostItems.Length; ++i)
		{
			if(checkBoostItems[i] == true)
			{
				GameManager.ItemBoostCard itemBoostCard = GameManager.Instance.GetItemBoostCard(GameManager.Instance.battleLeagueBoostItemCodeList[i]);
				if(null == itemBoostCard)
					return;
				
				if(itemBoostCard.payType == 0)
				{
					goldPrice += itemBoostCard.price;
				}
				else if(itemBoostCard.payType == 1)
				{
					cashPrice += itemBoostCard.price;
				}
			}
		}
		
		// 우승력체크
		if(saveMaxGroupChallenge == true)
		{
			int rematchCount = GameManager.Instance.currentGroupBattleRematchCount;			//[DailyRecord:rematchCount]우승력체크:대회우승시의 재도전횟수
			// The challenge price doubles with each rematch: 0 rematches cost 1 cash and 3
			// rematches cost 2^3 = 8.
			int price = (int)Mathf.Pow(2.0f, (float)rematchCount);
			
			cashPrice += price;
		}
		
		// Gold is checked before cash, so a player short on both only sees the gold charge popup.
		// The whistle check is skipped for supercup games.
		if(0 < goldPrice && GameManager.Instance.myGold.v < goldPrice)
		{
			chargeGoldPopup.OpenPopup();
			gameObject.SetActive(false);
			return;
		}
		else if(0 < cashPrice && GameManager.Instance.myCash.v < cashPrice)
		{
			chargeCashPopup.OpenPopup();
			gameObject.SetActive(false);
			return;
		}
		else if(saveGameType != GAME_TYPE_SUPERCUP && GameManager.Instance.myWhistleCount.v < 1)
		{
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, 1);
			gameObject.SetActive(false);
			return;
		}
		
		// 게임 속도 아이템 체크
		if(GameManager.Instance.gameOption.autoUseGameSpeedItem == false && GameManager.Instance.IsExistItem(400026) == true)
		{
			// 사용 여부 물어봄
			if(speedUpItemPopup == null)
			{
				// Parented to this popup at a small negative z offset, so it is a child object and
				// is hidden along with the popup.
				GameObject go = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
				go = MonoBehaviour.Instantiate(go) as GameObject;
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(0.0f, 0f, -10f);
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
					
				speedUpItemPopup = go.GetComponent<NormalPopup>();
				speedUpItemPopup.onClickConfirmButton = ClickGameSpeedUpPopupButton;
				speedUpItemPopup.onClickCancelButton = ClickGameSpeedUpPopupButton;
				speedUpItemPopup.buttonsStyle = NormalPopup.ButtonsStyle.ConfirmCancel;
			}
			
			speedUpItemPopup.OpenPopup(GameManager.Instance.GetLocalizationSystemTxt(1069), string.Empty);			// 경기 스피드 x 2 효과가 있는 스피드업을 사용하시겠습니까?
		}
		else
		{
			// Without the prompt, useInGameItemCode is set before StartGame, so the choice is in
			// place before the request is sent.
			if(GameManager.Instance.gameOption.autoUseGameSpeedItem == true && GameManager.Instance.IsExistItem(400026) == true)
				GameManager.Instance.useInGameItemCode.v = 400026;						// 자동 사용이 켜져 있으면 스피드업 아이템 사용으로 설정
			else
				GameManager.Instance.useInGameItemCode.v = 0;								// 사용하지 않음
			
			// 게임
			StartGame();
		}
		
	}
	
	//--------------------------
	private void StartGame()
	{
		// check battleLeague boost item
		bool[] checkBoostItems = null;
		if(null != battleModeMainUI)
		{
			checkBoostItems = battleModeMainUI.GetCheckBoostItems();
		}
		else if(saveGameType == StartPopup.GAME_TYPE_SUPERCUP)
		{
			SuperCupMain superCupMain = GameObject.FindObjectOfType<SuperCupMain>();
			if(null != superCupMain)
				checkBoostItems = superCupMain.checkedBoostItems;
		}
		
		if(null == checkBoostItems)
			checkBoostItems = new bool[0];

		// This loading panel is closed at the end of ResultStartGame, whether the request succeeds
		// or fails.
		SceneManager.Instance.OpenBaseLoadingPanel();

		// Both buttons stay disabled so a second start cannot be sent while the request is
		// pending.
		startButton.isEnabled = false;
		cancelButton.isEnabled = false;

		if(saveGameType == GAME_TYPE_FRIEND)
		{
			NetManager.Instance.FriendBattleGameStartRequest(ResultStartGame, saveKakaoId, saveKakaProfileImageURL, checkBoostItems);
		}
		else if(saveGameType == GAME_TYPE_GROUP)
		{
			NetManager.Instance.GroupBattleGameStartRequest(ResultStartGame, saveKakaoId, saveDummyTeamIndex, 
															saveMaxGroupChallenge, saveKakaProfileImageURL, checkBoostItems);
		}
		else if(saveGameType == StartPopup.GAME_TYPE_SUPERCUP)
		{
			// Stored before the request so it is already set when the match begins.
			GameManager.Instance.supercupEnemyTeamDayWinCount = saveEnemyWinCount;

			NetManager.Instance.SupercupGameStartRequest(ResultStartGame, saveKakaoId, checkBoostItems);
		}
	}
	
	/// <summary>
	/// Both buttons close the prompt and start the match; they differ only in the item code that is
	/// recorded.
	/// </summary>
	private void ClickGameSpeedUpPopupButton(NormalPopup.Button buttonType)
	{
		if(NormalPopup.Button.Confirm == buttonType)
		{
			speedUpItemPopup.ClosePopup();
			GameManager.Instance.useInGameItemCode.v = 400026;										// 스피드업 아이템 사용
			StartGame();
		}
		else
		{
			speedUpItemPopup.ClosePopup();
			GameManager.Instance.useInGameItemCode.v = 0;												// 사용하지 않음
			StartGame();
		}
	}
	
	/// <summary>
	/// Start request callback. On success it copies the saved opponent into GameManager and starts
	/// the loading coroutine; on failure it shows supercup-specific messages and closes.
	/// </summary>
	private void ResultStartGame(bool success, int resultValue)
	{
		if(success == true)
		{
			GameManager.Instance.battleGameType.v = saveGameType;
			GameManager.Instance.enemyTeamRank = saveRankNumber;
			GameManager.Instance.enemyTeamDummyTeamIndex = saveDummyTeamIndex;
			
			// 리매치 횟수 초기화
			GameManager.Instance.ResetGameMode();
			
			if(saveGameType == GAME_TYPE_SUPERCUP)
			{
				GameManager.Instance.superCupModeGame = true;

				// 랭킹 추정
				// exRank - supercupEnemyRanking
				GameManager.Instance.supercupMyExRanking.v = GameManager.Instance.supercupMyRanking.v;

				// currentRank - enemyTeamRank
				GameManager.Instance.supercupEnemyRanking.v = saveRankNumber;
			}
			
			GameManager.Instance.enemyTeamName = saveTeamName;
			GameManager.Instance.enemyKakaoProfileImageURL = saveKakaProfileImageURL;
			GameManager.Instance.enemyKakaoId = saveKakaoId;
			// Reset to 0 here and then filled by whichever branch below can supply a code.
			GameManager.Instance.enemyRepresentPlayerCode = 0;
			
			waitEnemyTeamInfoForStart = false;
			
			// Dummy opponents are handled first, so for them the friend and group branches are
			// skipped and no second team fetch is made.
			if(saveDummyTeamIndex > 0)			// more info : GameManager.Instance.battleDummyTeamTable 리스트
			{
				GameManager.BattleDummyTeamTable battleDummyTable = GameManager.Instance.GetBattleDummyTeamTable(saveDummyTeamIndex);
				if(null != battleDummyTable)
				{
					// 팀 밸런스
					for(int i=0; i<11; ++i)
					{
						// teamBalance is a percentage: 85 gives a base ability rate of 0.85 for
						// all eleven enemy cards.
						GameManager.Instance.gamePlayEnemyTeamCardList[i].baseAbilityRate = battleDummyTable.teamBalance * 0.01f;
					}
					
					GameManager.Instance.enemyRepresentPlayerCode = battleDummyTable.representPlayerCode;
					GameManager.Instance.enemyTeamBalance.v = battleDummyTable.teamBalance * 0.01f;
				}
				
			}
			else if(saveGameType == GAME_TYPE_FRIEND)
			{
				GameManager.MyFriendInfo myFriend = GameManager.Instance.GetMyFriendInfo(saveKakaoId);
				if(null != myFriend)
				{
					GameManager.Instance.enemyRepresentPlayerCode = myFriend.representPlayerCardCode;
				}
				
				FenretoLogManager.Instance.GameStart('F', 0, GameManager.Instance.enemyKakaoId, string.Empty, 0, 0, 0, 0);
			}
			else if(saveGameType == GAME_TYPE_GROUP)
			{
				// Group and supercup starts fetch the enemy team again; DoStartGame keeps looping
				// until ResultBattleTeamInfo clears this flag, so the scene does not load before
				// enemyRepresentPlayerCode is filled. If that request fails, the code stays 0.
				waitEnemyTeamInfoForStart = true;
				NetManager.Instance.BattleTeamInfoRequest(ResultBattleTeamInfo, saveKakaoId, 1);
				
				if(saveDummyTeamIndex > 0)
					FenretoLogManager.Instance.GameStart('G', 0, string.Empty, saveDummyTeamIndex.ToString(), saveMaxGroupChallenge ? 1 : 0, 0, 0, 0);
				else
					FenretoLogManager.Instance.GameStart('G', 0, string.Empty, GameManager.Instance.enemyKakaoId, saveMaxGroupChallenge ? 1 : 0, 0, 0, 0);
			}
			else if(saveGameType == StartPopup.GAME_TYPE_SUPERCUP)
			{
				waitEnemyTeamInfoForStart = true;
				NetManager.Instance.BattleTeamInfoRequest(ResultBattleTeamInfo, saveKakaoId, 0);
				
				FenretoLogManager.Instance.GameStart('U', 0, string.Empty, GameManager.Instance.enemyKakaoId, 0, 0, 0, 0);
			}
			
			// Starts the coroutine by name with its bool argument. The whistle effect plays for
			// every mode except supercup.
			StartCoroutine("DoStartGame", saveGameType != StartPopup.GAME_TYPE_SUPERCUP);
		}
		else
		{
			// Supercup failures are told apart by resultValue 0 to 3; other values and other modes
			// just close the popup.
			if(saveGameType == StartPopup.GAME_TYPE_SUPERCUP)
			{
				// 게임 시작 실패, 팝업 띄움
				if(0 == resultValue)
				{
					// 미션 참여하지 않은 상태에서 대회에 진출 하려는 경우, 혹은 미션을 초과하여 진출하려는 경우
					if(normalPopup != null)
					{
						// The OK handler assigned next stays on normalPopup after this message, so
						// later messages on the same popup also send the player to the main lobby.
						normalPopup.buttonsStyle = NormalPopup.ButtonsStyle.Ok;
						// 확인 버튼 누르면 메인 로비로 이동
						normalPopup.onClickOkButton = ((_) => GameManager.Instance.EnterToMainLobby() );
						normalPopup.OpenPopup(GameManager.Instance.GetLocalizationSystemTxt(1070), GameManager.Instance.GetLocalizationSystemTxt(1071));		// 1070: 출전자가 너무 많아요    지금은 슈퍼컵에 진출할 수 없어요. 잠시 후에 다시 시도해주세요.         // 1071: 확인
					}
				}
				else if(1 == resultValue)
				{
					// 미션을 정상적으로 수행하지 않은 유저인 경우
					if(normalPopup != null)
					{
						normalPopup.buttonsStyle = NormalPopup.ButtonsStyle.Ok;
						normalPopup.OpenPopup(GameManager.Instance.GetLocalizationSystemTxt(1072), string.Empty);		// 1072:출전하실 수 없어요    슈퍼컵 대회 진출 조건을 만족한 팀만 경기 참가가 가능해요.
					}
				}
				else if(2 == resultValue)
				{
					if(normalPopup != null)
					{
						normalPopup.buttonsStyle = NormalPopup.ButtonsStyle.Ok;
						normalPopup.OpenPopup(GameManager.Instance.GetLocalizationSystemTxt(1073), string.Empty);		// 1073:출전하실 수 없어요    월요일에 참여한 팀만 경기 참가가 가능해요.
					}
					// 대회 진출 조건을 만족한 팀 노출을 위해 강제 리프레쉬
					SuperCupMain superCupMain = GameObject.FindObjectOfType<SuperCupMain>();
					if(null != superCupMain)
						superCupMain.FetchDefaultRankings();
				}
				else if(3 == resultValue)
				{
					if(normalPopup != null)
					{
						normalPopup.buttonsStyle = NormalPopup.ButtonsStyle.Ok;
						normalPopup.OpenPopup(GameManager.Instance.GetLocalizationSystemTxt(1074), string.Empty);		// 1074:출전하실 수 없어요    슈퍼컵 대회 진출 조건을 만족한 팀만 경기 참가가 가능해요.
					}
					// 대회 진출 조건을 만족한 팀 노출을 위해 강제 리프레쉬
					SuperCupMain superCupMain = GameObject.FindObjectOfType<SuperCupMain>();
					if(null != superCupMain)
						superCupMain.FetchDefaultRankings();
				}
			}
			
			ClosePopup();
		}
		
		SceneManager.Instance.CloseBaseLoadingPanel();
	}
	
	/// <summary>
	/// Callback for the second team fetch. It takes the representative code from the cache and
	/// clears the wait flag even on failure, so DoStartGame cannot wait forever.
	/// </summary>
	private void ResultBattleTeamInfo(bool success, int resultValue)
	{
		if(success == true)
		{
			GameManager.BattleTeamCacheInfo teamInfo;
			if(GameManager.Instance.battleTeamCacheInfoMap.TryGetValue(GameManager.Instance.enemyKakaoId, out teamInfo) == true)
			{
				GameManager.Instance.enemyRepresentPlayerCode = teamInfo.playerCardCode[teamInfo.representPlayerIndex];
			}
		}
		
		waitEnemyTeamInfoForStart = false;
	}
	
	/// <summary>
	/// Forces the label's x scale to 20, keeps its y and z, and shows the rank as plain digits.
	/// </summary>
	private void SetRanking(int ranking)
	{
		Vector3 temp = rankLabel.transform.localScale;

		temp.x = 20f;

		rankLabel.transform.localScale = temp;
		rankLabel.text = string.Format("{0}", ranking);
	}
	
	/// <summary>
	/// Runs the start sequence: sound, an optional one-second whistle, the game loading panel, a
	/// half-second pause, and a per-frame wait for the enemy team fetch. Only then does it set the
	/// battle scene and load GamePlay.
	/// </summary>
	private IEnumerator DoStartGame(bool playWhisleEffect)
	{
		SoundManager.Instance.PlaySound(1010, 0.0f, 1.0f, false);
		
		if(playWhisleEffect == true)
		{
			// The whistle effect is created once at the start button and reused on later starts.
			if(whistleEffect == null)
			{
				whistleEffect = GameUtils.AddWhistleEffect(startButton.transform, new Vector3(0, 0, -200));
			}

			whistleEffect.gameObject.SetActive(true);
			whistleEffect.Play("Start_Button_Whistle_01_EF");
			
			yield return new WaitForSeconds(1.0f);
		}
		
		SceneManager.Instance.OpenGameLoadingPanel(true, gameObject.transform.parent.gameObject);
		
		yield return new WaitForSeconds(0.5f);
		
		while(waitEnemyTeamInfoForStart == true)
			yield return 0;
		
		GameManager.Instance.SetGameScene(GameManager.GameScene.BATTLE_GAME);
		SceneManager.Instance.LoadLevel("GamePlay");
	}
	
	/// <summary>
	/// Only hides the popup; the saved opponent fields keep their values until the next opening.
	/// </summary>
	private void ClickCancel()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows the opponent's mask level as one or two digit sprites with a glow effect. A mask code
	/// of 0 or less hides the whole group.
	/// </summary>
	private void UpdateMaskLevelInfo(int maskCode, int maskLevel)
	{
		if(maskLevelParentObj == null)
			return;
		
		// The first digit's starting position is captured once; a zero vector means it has not
		// been captured yet.
		if(maskNumberBasePos == Vector3.zero)
			maskNumberBasePos = maskLevelNumberSprite[0].transform.localPosition;
		
		if(maskCode <= 0)
		{
			maskLevelParentObj.SetActive(false);
		}
		else
		{
			maskLevelParentObj.SetActive(true);
			
			// Level 20 and above shows the max sprite and max effect, 15 to 19 shows the level-15
			// effect, and lower levels hide both effects. Each effect is loaded on first use and
			// then only toggled.
			maskMaxLevelSprite.gameObject.SetActive(maskLevel >= 20);
			if(maskLevel >= 20)
			{
				if(maskLevelMaxEffect == null)
				{
					GameObject go = Resource.Load<GameObject>("Graphic/Effect/Prefab/Mask_Level_FullUp_EF");
					
					maskLevelMaxEffect = MonoBehaviour.Instantiate(go) as GameObject;
					maskLevelMaxEffect.transform.parent = maskLevelParentObj.transform;
					maskLevelMaxEffect.transform.localPosition = Vector3.zero;
					maskLevelMaxEffect.transform.localScale = Vector3.one;
					maskLevelMaxEffect.transform.localRotation = Quaternion.identity;
				}
				
				maskLevelMaxEffect.SetActive(true);
				if(maskLevel15Effect != null)
					maskLevel15Effect.SetActive(false);
			}
			else if(maskLevel >= 15)
			{
				if(maskLevel15Effect == null)
				{
					GameObject go = Resource.Load<GameObject>("Graphic/Effect/Prefab/Mask_Level_15Level_EF");
					
					maskLevel15Effect = MonoBehaviour.Instantiate(go) as GameObject;
					maskLevel15Effect.transform.parent = maskLevelParentObj.transform;
					maskLevel15Effect.transform.localPosition = Vector3.zero;
					maskLevel15Effect.transform.localScale = Vector3.one;
					maskLevel15Effect.transform.localRotation = Quaternion.identity;
				}
				
				maskLevel15Effect.SetActive(true);
				if(maskLevelMaxEffect != null)
					maskLevelMaxEffect.gameObject.SetActive(false);
			}
			else
			{
				if(maskLevel15Effect != null)
					maskLevel15Effect.SetActive(false);
				
				if(maskLevelMaxEffect != null)
					maskLevelMaxEffect.SetActive(false);
				
			}
			
			// Level 7 shows one digit at the base position. Level 15 shows "1" at 12 units to the
			// left and "5" at 12 units to the right. Levels of three or more digits match neither
			// branch, so the digit sprites keep their earlier state.
			string curLevelString = maskLevel.ToString();

			if(curLevelString.Length == 1)
			{
				maskLevelNumberSprite[0].gameObject.SetActive(true);
				maskLevelNumberSprite[1].gameObject.SetActive(false);
				
				maskLevelNumberSprite[0].transform.localPosition = maskNumberBasePos;

				maskLevelNumberSprite[0].spriteName = string.Format("TeamInfo_Num{0}", curLevelString[0]);
				maskLevelNumberSprite[0].MakePixelPerfect();
			}
			else if(curLevelString.Length == 2)
			{
				maskLevelNumberSprite[0].gameObject.SetActive(true);
				maskLevelNumberSprite[1].gameObject.SetActive(true);
				
				maskLevelNumberSprite[0].transform.localPosition = maskNumberBasePos + new Vector3(-12, 0, 0);
				
				maskLevelNumberSprite[0].spriteName = string.Format("TeamInfo_Num{0}", curLevelString[0]);
				maskLevelNumberSprite[0].MakePixelPerfect();
				
				maskLevelNumberSprite[1].transform.localPosition = maskNumberBasePos + new Vector3(12, 0, 0);
				maskLevelNumberSprite[1].spriteName = string.Format("TeamInfo_Num{0}", curLevelString[1]);
				maskLevelNumberSprite[1].MakePixelPerfect();
			}
		}
	}

}
