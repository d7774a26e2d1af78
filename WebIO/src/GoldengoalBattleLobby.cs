/*
 * Drives the golden goal battle lobby screen. On Start it wires the ranking and last-season
 * callbacks and fills the rest-time counter, team info, ranking rate and reward panels from
 * GameManager, then runs ShowPopups. ShowPopups opens at most one popup per call, in a fixed
 * order: intro, last-season result, ranking change, then basic mission reward. The intro,
 * last-season and ranking-change handlers call ShowPopups again, so the chain moves one step per
 * close until nothing is left and new basic missions are checked. Update watches for the ranking
 * reset window and sends the player back to the main lobby. The start button runs a chain of
 * server requests (mission create, pre-start, enemy fetch) before the match scene loads, and
 * re-enables the button if either of the first two fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoldengoalBattleLobby : MonoBehaviour
{
	public ChangeRankViewPopup rankingChangePopup;

	/// <summary>
	/// Digit sprites for the ranking rate, filled from the end of the text backwards: index 0 holds
	/// the rightmost digit.
	/// </summary>
	public UISprite[] rankingRateSprites = new UISprite[3];
	public UIButton rewardButton;
	public UISprite rankingRateDotSprite;

	// 팀정보 + 현재랭킹 + 연승기록
	public UILabel teamNameLabel;
	public UILabel teamRankingLabel;
	public UILabel teamStreakRecordLabel;

	// 팀역량 + 팀 Emblem
	public UISprite teamPowerSprite;
	public UILabel teamPowerLabel;
	public UISprite teamEmblemSprite;

	// 유저 프로필 이미지
	public UISprite basePortraitSprite;
	public UITexture portraitTexture;

	// 지급보상
	public UISprite currentRewardSprite;
	public UILabel currentRewardLabel;
	public UISprite nextRewardSprite;
	public UILabel nextRewardLabel;

	// Start Button.
	public UIButton startButton;

	public GameObject deadlineWidgetParent;
	public UISprite deadlineUnitSprite;
	/// <summary>
	/// Index 0 shows the ones digit and index 1 the tens digit, as SetDeadlineNumber writes them.
	/// </summary>
	public UISprite[] deadlineNumberSprite = new UISprite[2];
	public Transform deadlineNumber;

	//상대팀 정보 팝업
	public EnemyTeamInfoPopup teamInfoPopup;

	public GoldengoalLobbyRankingTable rankingTable;	// 골든골배틀 랭킹 테이블

	// 리그 지난 순위 팝업
	public GoldengoalLobbyLastSeasonResultPopup lastSeasonResultPopup;

	GameObject mIntroPopup;
	GameObject mRewardPopup;
	GoldengoalLobbyMissionPopup mMissionPopup;
	GameObject mMissionEffect;
	NormalPopup mNormalPopup;
	TopBarMenu mTopBarMeun;

	/// <summary>
	/// Set once the reset-time notice has been opened, so Update, which checks every frame, does
	/// not reopen it; nothing in this class clears it.
	/// </summary>
	bool mMaintenacePopupOpen;

	BasicMissionPopup mBasicMissionPopup;
	MissionRewardPopup mBasicMissionRewardPopup;
	/// <summary>
	/// Tutorial queued by OnShowBasicMissionPopup and started by OnCloseBasicMissionPopup; UNKNOWN
	/// means nothing is queued.
	/// </summary>
	Tutorial.Category mReservedTutorial;

	/// <summary>
	/// Returns true when some popup was opened. The first check that opens one stops the rest, so
	/// the intro must be closed before the last-season result can appear, and so on.
	/// </summary>
	public bool ShowPopups()
	{
		bool open = false;

		open = OpenIntroPopup();

		if (!open)
		{
			open = OpenLastSeasonRankingPopup();
		}

		if (!open)
		{
			open = OpenRankingChangePopup();
		}

		if (!open)
		{
			// 귓속말 미션이 완료 상태이면 완료상태창 띄움.
			open = CheckBasicMissionComplete();
		}

		// 귓속말미션 완료 여부 확인 완료
		// 신규시즌 미션중 보여줄 보상의 완료여부를 판별하시오.
		if( !open )
		{
			// Runs only when no popup opened: asks MissionManager to check basic missions, then
			// the coroutine waits for the server reply before showing any newly created ones.
			MissionManager.Instance.CheckBasicMission();
			StartCoroutine("WaitCreateNewBasicMission");	
		}

		return open;
	}

	/// <summary>
	/// Polls once per frame until MissionManager no longer waits on the server, then shows the new
	/// basic missions; clearing the shared list afterwards keeps them from being shown again.
	/// </summary>
	IEnumerator WaitCreateNewBasicMission()
	{
		MissionManager missionMng = MissionManager.Instance;
		
		while (missionMng.IsWaitServerResult()) {
			yield return null;
		}

		List<MissionManager.MyMissionInfo> newMissionList = missionMng.newBasicMissionList;

		// 서버에 보상가져옴 신규미션 확인 완료
		if( newMissionList.Count > 0 )
		{
			OpenBasicMissionPopup( ref newMissionList );
			newMissionList.Clear();
		}
	}
	
	/// <summary>
	/// Picks today's reward entry in three passes. First it takes the first entry whose integer
	/// rank limit is at or above the player's rank. Failing that, it takes the first entry whose
	/// percentage limit is at or above the ranking rate, and failing that, the last entry. For
	/// example, with rank 7 and integer limits 1, 3, 10, the entry with limit 10 wins. An empty
	/// list leaves both reward widgets untouched.
	/// </summary>
	public void UpdateRewardInfo()
	{
		GameManager gameManager = GameManager.Instance;

		List<object> rewardList = gameManager.goldenGoalRewardList;
		int rewardCnt = rewardList.Count;

		int myRank = gameManager.goldenGoalMyRanking;

		int openRewardIndex = -1;

		for (int i = 0; i < rewardCnt; i++) {
			GameManager.GoldenGoalRewardTable rewardData = rewardList[i] as GameManager.GoldenGoalRewardTable;
			if (rewardData.rankType == (int)RewardTable.RankType.Integer && (int)rewardData.rankValue >= myRank) {
				openRewardIndex = i;
				break;
			}
		}

		if (openRewardIndex == -1) {
			float myRankingRate = gameManager.goldenGoalMyRankingRate;
			for (int i = 0; i < rewardCnt; i++) {
				GameManager.GoldenGoalRewardTable rewardData = rewardList[i] as GameManager.GoldenGoalRewardTable;
				if (rewardData.rankType == (int)RewardTable.RankType.Float) {
					if (rewardData.rankValue >= myRankingRate) {
						openRewardIndex = i;
						break;
					}
				}
			}
		}

		if (openRewardIndex == -1) {
			openRewardIndex = rewardCnt - 1;
		}

		// 오늘의 지급 보상.
		if (openRewardIndex != -1) {

			GameManager.GoldenGoalRewardTable rewardTable = rewardList[openRewardIndex] as GameManager.GoldenGoalRewardTable;

			currentRewardLabel.text = string.Format("차구볼 {0}개", rewardTable.itemCount);
			currentRewardSprite.spriteName = rewardTable.spriteName;
			currentRewardSprite.MakePixelPerfect();

			Vector3 v = Vector3.zero;
			// Rewards of 100 or more items shift the sprite 20 units right; smaller ones sit at x
			// = 0.
			if (rewardTable.itemCount >= 100)
			{
				v.x = 20;
			}
			currentRewardSprite.cachedTransform.localPosition = v;


			// The entry just before today's one is shown as the next reward; at index 0 there is
			// none, so the next widgets are hidden.
			if (openRewardIndex > 0) {	// 다음날 지급 보상
				rewardTable = rewardList[openRewardIndex - 1] as GameManager.GoldenGoalRewardTable;

				nextRewardLabel.text = string.Format("차구볼 {0}개", rewardTable.itemCount);
				nextRewardSprite.spriteName = rewardTable.spriteName;
				nextRewardSprite.MakePixelPerfect();

				nextRewardLabel.enabled = true;
				nextRewardSprite.enabled = true;

				v = Vector3.zero;

				if (rewardTable.itemCount >= 100)
				{
					v.x = 20;
				}
				nextRewardSprite.cachedTransform.localPosition = v;
				
			}
			else {
				// 다음은 없음
				nextRewardLabel.enabled = false;
				nextRewardSprite.enabled = false;
			}
		}
	}

	/// <summary>
	/// Caches the scene's TopBarMenu, which Update uses to close its popups, and clears any
	/// reserved tutorial.
	/// </summary>
	void Awake()
	{
		mTopBarMeun = GameObject.FindObjectOfType<TopBarMenu>();
		mReservedTutorial = Tutorial.Category.UNKNOWN;
	}

	/// <summary>
	/// Hooks the last-season popup so that closing it continues the ShowPopups chain, then fills
	/// every panel before the first ShowPopups.
	/// </summary>
	void Start()
	{
		rankingTable.onClickTeamInfo = OnClickTeamInfoButton;

		lastSeasonResultPopup.onClickButton = delegate (GoldengoalLobbyLastSeasonResultPopup.ButtonType buttonType) {
			lastSeasonResultPopup.ClosePopup();
			ShowPopups();
		};

		SetRestTime(GameManager.Instance.goldengoalRestTime);
		UpdatePlayerInfo();
		UpdateRewardInfo();

		ShowPopups();
	}

	/// <summary>
	/// Runs every frame during the ranking reset window or while a last-season reward is pending.
	/// It waits until the intro, last-season and ranking-change popups are all closed, then closes
	/// other popups and opens the return notice once.
	/// </summary>
	void Update()
	{
		GameManager gameManager = GameManager.Instance;

		if (gameManager.isGoldengoalRankingCleaningTime || gameManager.NeedGoldengoalLastReward())
		{
			if (mIntroPopup == null ||
				!mIntroPopup.gameObject.activeSelf)
			{
				if (!lastSeasonResultPopup.gameObject.activeSelf &&
					!rankingChangePopup.gameObject.activeSelf)
				{
					// 혹시 모르니 열려있는 팝업은 다 닫음
					if (teamInfoPopup.gameObject.activeSelf)
					{
						teamInfoPopup.gameObject.SetActive(false);
					}

					mTopBarMeun.CloseAllPopup();

					if(!mMaintenacePopupOpen)
					{
						OpenNormalPopup("23시 50분 ~ 12시 10분까지는\n" +
						                "골든골배틀 초기화 시간 입니다.\n\n" +
						                 "메인 로비로 돌아갑니다.");

						// Replaces the shared notice popup's default close handler, so from here
						// on its OK button leads to the main lobby.
						mNormalPopup.onClickOkButton = delegate (NormalPopup.Button button) {
							gameManager.EnterToMainLobby();
						};

						mMaintenacePopupOpen = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Fills the team name, power, emblem, best streak, rank and ranking rate from GameManager,
	/// then requests the profile image, which arrives later through OnLoadedPlayerProfileTexture.
	/// </summary>
	void UpdatePlayerInfo()
	{
		GameManager gameManager = GameManager.Instance;

		teamNameLabel.text = gameManager.myTeamName;

		int power = gameManager.GetMyTeamPower();
		// Below 1000 power the question-mark sprite and white text are used; 1000 and up get the
		// other sprite and light blue text.
		if (power < 1000) {
			teamPowerSprite.spriteName = "TeamManager_team_power_Question";
			teamPowerLabel.color = Color.white;
		}
		else {
			teamPowerSprite.spriteName = "main_right_TeamPower_Master";
			teamPowerLabel.color = new Color32(146, 226, 251, 255);
		}

		teamPowerSprite.MakePixelPerfect();
		teamPowerLabel.text = power.ToString();

		GameManager.Emblem emblemData = gameManager.GetEmblemTable( gameManager.myEmblem.v );
		// Without emblem data the emblem sprite keeps its previous name.
		if( emblemData != null )
		{
			teamEmblemSprite.spriteName = string.Format("emblem_{0}", emblemData.sprite_number);
		}

		teamStreakRecordLabel.text = string.Format("{0}연승", gameManager.goldenGoalMyMaxWinCount.v);
		teamRankingLabel.text = string.Format("{0}위", gameManager.goldenGoalMyRanking);

		SetRankingRate(gameManager.goldenGoalMyRankingRate);

		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, OnLoadedPlayerProfileTexture, "my", true);
	}

	/// <summary>
	/// Shows the ranking rate, clamped to 0..100, as up to three digit sprites plus an optional dot
	/// sprite.
	/// </summary>
	void SetRankingRate(float rankingRate)
	{
		rankingRate = Mathf.Clamp(rankingRate, 0, 100);


		//0.0 <= rate <= 100.0 를 0.1 단위로 소수점 첫째자리까지 올림처리
		for (int i = 0; i < 100; i++) {
			float min = (float)i;
			float max = (float)(i + 0.1f);
			if (rankingRate > min && rankingRate <= max) {
				rankingRate = max;
				break;
			}
		}

		string rankingRateText = string.Empty;
		rankingRate = Mathf.FloorToInt(rankingRate * 10f) / 10f;

		// 100 is shown without a decimal so that it fits in three digits; every other rate uses
		// one decimal, e.g. 5.0 or 12.3.
		if (rankingRate >= 100f) {
			rankingRateText = "100";
		}
		else {
			rankingRateText = string.Format("{0:F1}", rankingRate);
		}

		int pointIndex = 0;
		rankingRateDotSprite.gameObject.SetActive(false);

		// Walks the text from its end. For 12.3, i = 0 takes '3'; i = 1 meets '.', shows the dot,
		// sets pointIndex to 1 and takes '2'; i = 2 takes '1'. For 5.0 the third sprite is hidden
		// because only two digits exist.
		for (int i = 0; i < 3; i++) {

			int currentIndex = rankingRateText.Length - 1 - i - pointIndex;

			if (i < rankingRateText.Length - pointIndex) {

				if (rankingRateText[currentIndex] == '.') {
					pointIndex = 1;
					currentIndex = rankingRateText.Length - 1 - i - pointIndex;
					rankingRateDotSprite.gameObject.SetActive(true);
				}

				rankingRateSprites[i].gameObject.SetActive(true);

				rankingRateSprites[i].spriteName = string.Format("GB_Main_num{0}", rankingRateText[currentIndex]);
				rankingRateSprites[i].MakePixelPerfect();
			}
			else {
				rankingRateSprites[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows the remaining time in its largest nonzero unit: days if any, else hours, else minutes.
	/// For 1 day 5 hours it shows 1 with the day unit sprite.
	/// </summary>
	void SetRestTime(TimeSpan restTime)
	{
		string spriteName;
		Vector3 v = Vector3.zero;

		if (restTime.Days > 0) {
			spriteName = "GB_Main_LeagueFinal_String01";
			SetDeadlineNumber(restTime.Days);
		}
		else if (restTime.Hours > 0) {
			spriteName = "GB_Main_LeagueFinal_String02";
			SetDeadlineNumber(restTime.Hours);
			// Only the hour display shifts the number 24 units left; days and minutes keep x = 0.
			v.x = -26 + 2;	// 숫자 위치 조정

		}
		else {
			spriteName = "GB_Main_LeagueFinal_String03";
			SetDeadlineNumber(restTime.Minutes);
		}

		deadlineNumber.localPosition = v;
		deadlineUnitSprite.spriteName = spriteName;
		deadlineUnitSprite.MakePixelPerfect();
	}

	/// <summary>
	/// Writes digits from the least significant one into slot 0 upward. The do-while always writes
	/// at least one digit, so 0 shows as '0', and 23 puts '3' in slot 0 and '2' in slot 1. Slots
	/// that are not written stay disabled.
	/// </summary>
	void SetDeadlineNumber(int number)
	{
		// 일단 다 false
		foreach(UISprite sprite in deadlineNumberSprite)
		{
			sprite.enabled = false;
		}

		int i = 0;

		do {
			UISprite numberSprite = deadlineNumberSprite[i];
			numberSprite.enabled = true;
			numberSprite.spriteName = string.Format("GB_Main_LeagueFinal_Count{0}", number % 10);
			numberSprite.MakePixelPerfect();
			number /= 10;
			i++;
		} while (number > 0);
	}

	/// <summary>
	/// Shows the intro once per team name: a PlayerPrefs flag keyed by the team name stays 0 until
	/// OnClickIntroPopupCloseButton sets it to 1.
	/// </summary>
	bool OpenIntroPopup()
	{
		bool open = false;

		if (PlayerPrefs.GetInt("#" + GameManager.Instance.myTeamName + "?goldengoalintro", 0) == 0)
		{
			// The panel is created once, parented beside the lobby and reused on later calls.
			if (mIntroPopup == null)
			{
				GameObject go = Resource.Load<GameObject>("Prefabs/BattleLeagueMode/GoldenGoalIntroPanel");
				
				mIntroPopup = Instantiate(go) as GameObject;
				
				Transform t = mIntroPopup.transform;
				t.parent = transform.parent;
				t.localScale = Vector3.one;
				t.localRotation = Quaternion.identity;
				t.localPosition = new Vector3(0, 0, 300);
				
				// The close button reaches OnClickIntroPopupCloseButton by method name, so
				// renaming that method breaks closing the intro.
				UIButtonMessage message = mIntroPopup.GetComponentInChildren<UIButtonMessage>();
				if (message != null)
				{
					message.target = gameObject;
					message.functionName = "OnClickIntroPopupCloseButton";
				}
			}
			mIntroPopup.SetActive(true);
			open = true;
		}

		return open;
	}

	/// <summary>
	/// Lazily builds one shared notice popup whose default OK button just closes it; later callers
	/// reuse it with new text.
	/// </summary>
	void OpenNormalPopup(string text)
	{
		if ( mNormalPopup == null )
		{
			GameObject go = Resource.Load<GameObject>(  "Prefabs/CommonPopup/NormalPopup" );
			GameObject obj = Instantiate( go ) as GameObject;
			obj.transform.parent = transform.parent;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localPosition = new Vector3( 0, 0, 100 );
			
			mNormalPopup = obj.GetComponent<NormalPopup>();
			mNormalPopup.onClickOkButton = delegate( NormalPopup.Button button ) {
				mNormalPopup.ClosePopup();
			};
		}
		
		mNormalPopup.OpenPopup( text, string.Empty );
	}

	/// <summary>
	/// Opens the last-season result whenever GameManager holds any last-season rankers; the button
	/// handler set in Start continues the chain.
	/// </summary>
	bool OpenLastSeasonRankingPopup()
	{
		bool open = false;

		GameManager gameManager = GameManager.Instance;

		if (gameManager.goldenGoalLastSeasonRankers.Count > 0)
		{
			lastSeasonResultPopup.OpenPopup();
			open = true;
		}

		return open;
	}

	/// <summary>
	/// Opens only when the current and previous ranks are both known (nonzero), the previous rank
	/// number is larger (the player moved up), and there are more than two total rankers. For
	/// example, moving from 15 to 9 opens it.
	/// </summary>
	bool OpenRankingChangePopup()
	{
		bool open = false;

		GameManager gameManager = GameManager.Instance;

		if (gameManager.goldenGoalMyRanking != 0 &&
			gameManager.goldenGoalMyExRanking != 0 &&
			gameManager.goldenGoalMyExRanking > gameManager.goldenGoalMyRanking &&
			gameManager.goldenGoalTotalRankerList.Count > 2 )
		{
			rankingChangePopup.gameObject.SetActive(true);

			rankingChangePopup.onClickOk = delegate(int type) {
				rankingChangePopup.gameObject.SetActive(false);
				// Zeroing the previous rank makes the next ShowPopups skip this popup; otherwise
				// its condition would still hold and the chain would reopen it.
				gameManager.goldenGoalMyExRanking = 0;

				ShowPopups();
			};
			rankingChangePopup.OpenPopup(3);
			open = true;
		}

		return open;
	}

	// 튜토리얼 돌리기
	bool StartTutorial()
	{
		bool open = false;

		TutorialManager tutorialMng = TutorialManager.Instance;
		int tutorialProperty = tutorialMng.GetProperty(Tutorial.Category.GOLDENGOAL);

		if (tutorialProperty > -1)
		{
			tutorialMng.ClearReceiver();
			tutorialMng.onEndScene = new TutorialManager.SceneEvent(OnEndTutorial);
			tutorialMng.StartScene(Tutorial.Category.GOLDENGOAL, 1);
			open = true;
		}

		return open;
	}

	/// <summary>
	/// Reports the finished tutorial to the server behind the loading panel, then marks it done and
	/// resumes the popup chain.
	/// </summary>
	void OnEndTutorial(int sceneNo)
	{
		SceneManager.Instance.OpenBaseLoadingPanel();
		
		NetManager.Instance.TutorialRequest( delegate(bool success, int value) {
			TutorialManager.Instance.SetProperty( Tutorial.Category.GOLDENGOAL, -1 );
			SceneManager.Instance.CloseBaseLoadingPanel();

			ShowPopups();

		}, 42);
	}

	/// <summary>
	/// Requests the reward for a completed, unrewarded teamwork basic mission, but only when the
	/// OPEN_SUPERCUP tutorial property is 0. The loading panel stays up until
	/// RequestBasicMissionResult.
	/// </summary>
	bool CheckBasicMissionComplete()
	{
		bool open = false;

		// 닫힌 상태이면서 미션 성공상태이면 보상주고 창열기.
		MissionManager.MyMissionInfo myBasicMission = MissionManager.Instance.basicMissionList.Find( BasicMissionPredicate );
		
		if( myBasicMission != null && myBasicMission.bRewardState == false )
		{
			// 튜토레얼이 끝나있나 확인
			if( TutorialManager.Instance.GetProperty(Tutorial.Category.OPEN_SUPERCUP) == 0 )
			{
			
				// SOUND : 기본미션 완료 튜토리얼
				SoundManager.Instance.PlaySound((int)SoundListInGame.SFX_BasicMissionComplete, 0, 1);
				
				List<MissionManager.MyMissionInfo> tempMissionInfoList = new List<MissionManager.MyMissionInfo>();
							tempMissionInfoList.Add(myBasicMission);
				
				SceneManager.Instance.OpenBaseLoadingPanel();
				NetManager.Instance.MissionRewardRequest(RequestBasicMissionResult, GameManager.MissionTable.MISSION_TYPE.BASIC, ref tempMissionInfoList);
			
				open = true;
			}
		}
		
		return open;
	}

	/// <summary>
	/// Matches the teamwork basic mission in state 1, the state this lobby treats as complete.
	/// </summary>
	private static bool BasicMissionPredicate(MissionManager.MyMissionInfo member)
	{
		return member.missionIndex == (int)MissionIndex.BASIC_TEAMWORK && member.missionState == 1;
	}

	/// <summary>
	/// Closes the loading panel in every case. On success it marks the mission rewarded, which
	/// stops CheckBasicMissionComplete from requesting it again, shows the collected reward items
	/// and then clears them from MissionManager.
	/// </summary>
	void RequestBasicMissionResult(bool success, int value)
	{
		SceneManager.Instance.CloseBaseLoadingPanel();
		
		if( success == true )
		{
			MissionManager missionManager = MissionManager.Instance;
			
			MissionManager.MyMissionInfo basicMission = missionManager.basicMissionList.Find( BasicMissionPredicate );
			if( basicMission != null )
			{
				// MissionViewOpen 중 완료하면 버튼이 enable이 되서는 안된다. 따라서 반대인 것을 설정.
				basicMission.bRewardState = true;
			}
			
			missionManager.SortMissionList();

			OpenBasicMissionRewardPopup(missionManager.rewardPacketItemList);
			
			missionManager.rewardPacketItemList.Clear();
		}
	}
	
	/// <summary>
	/// Built once as a child of the lobby itself at z -20. Its confirm button leaves for the main
	/// lobby, so this popup ends the lobby's popup chain.
	/// </summary>
	void OpenBasicMissionRewardPopup(List<KeyValuePair<int, int>> rewardList)
	{
		// 보상팝업 처리.
		if ( mBasicMissionRewardPopup == null )
		{
			GameObject go = Resource.Load<GameObject>("Prefabs/MainLobby/MissionRewardPopup");
			GameObject obj = Instantiate(go) as GameObject;
			Transform t = obj.transform;
			t.parent = transform;
			t.localScale = Vector3.one;
			t.localRotation = Quaternion.identity;
			t.localPosition = new Vector3(0, 0, -20);
			
			mBasicMissionRewardPopup = obj.GetComponent<MissionRewardPopup>();
			mBasicMissionRewardPopup.onClickConfirmButton = GameManager.Instance.EnterToMainLobby;
		}

		//보상 = 기본미션(0), 일반미션(1)
		mBasicMissionRewardPopup.OpenPopup(1, rewardList);
	}

	/// <summary>
	/// Built once. Its show and close callbacks let a mission shown in the popup reserve a tutorial
	/// that starts only after the popup closes.
	/// </summary>
	void OpenBasicMissionPopup(ref List<MissionManager.MyMissionInfo> missionList)
	{
		if (mBasicMissionPopup == null)
		{
			GameObject go = Resource.Load<GameObject>("Prefabs/CommonPopup/BasicMissionPopup");
			GameObject obj = Instantiate(go) as GameObject;
			Transform t = obj.transform;
			t.parent = transform.parent;
			t.localScale = Vector3.one;
			t.localRotation = Quaternion.identity;
			t.localPosition = new Vector3(0, 0, 400);
			
			mBasicMissionPopup = obj.GetComponent<BasicMissionPopup>();
			mBasicMissionPopup.onShowMission = OnShowBasicMissionPopup;
			mBasicMissionPopup.onClose = OnCloseBasicMissionPopup;
		}
		
		mBasicMissionPopup.OpenPanel(ref missionList);
	}

	/// <summary>
	/// Keeps only the first reservation: a teamwork mission reserves the lead tutorial when that
	/// tutorial's property is 0.
	/// </summary>
	void OnShowBasicMissionPopup(GameManager.MissionTable mission)
	{
		if ( mReservedTutorial != Tutorial.Category.UNKNOWN ) 
			return;

		if ( mission.index == (int)MissionIndex.BASIC_TEAMWORK )
		{
			Tutorial.Category category = Tutorial.Category.LEAD_GOLDENGOAL;
			
			if (TutorialManager.Instance.GetProperty(category) == 0) // non read
			{
				mReservedTutorial = category;
			}
		}
	}

	/// <summary>
	/// Starts the reserved tutorial with the season 1 or the normal scenario and clears the
	/// reservation right away. When the tutorial ends, it reports to the server and sets the
	/// property to -1, so the tutorial is not reserved again.
	/// </summary>
	void OnCloseBasicMissionPopup()
	{
		if (mReservedTutorial == Tutorial.Category.LEAD_GOLDENGOAL)
		{						
			TutorialManager tutorialManager = TutorialManager.Instance;
			
			tutorialManager.ClearReceiver();
			
			tutorialManager.onEndScene = delegate(int sceneNo) {
				
				NetManager.Instance.TutorialRequest ( delegate(bool success, int value) {
					tutorialManager.SetProperty(Tutorial.Category.LEAD_GOLDENGOAL, -1);
				}, (int)Tutorial.TutorialType.NUMBER_038);
			};
			
			tutorialManager.StartScene(mReservedTutorial, GameManager.Instance.isSeason1User ? (int)Tutorial.ScenarioType.SEASON101 : (int)Tutorial.ScenarioType.NORMAL );
			
			mReservedTutorial = Tutorial.Category.UNKNOWN;
		}
	}

	/// <summary>
	/// Deactivating and then reactivating the effect object restarts it on every call.
	/// </summary>
	void PlayMissionEffect()
	{
		if (mMissionEffect == null)
		{
			GameObject go = Resource.Load<GameObject>("Graphic/Effect/Prefab/GoldenGoal_RightPanel_EF");
			
			mMissionEffect = Instantiate(go) as GameObject;
			
			Transform t = mMissionEffect.transform;
			t.parent = transform;
			t.localScale = Vector3.one;
			t.localRotation = Quaternion.identity;
			t.localPosition = new Vector3(0, 0, -10);
		}
		
		mMissionEffect.SetActive(false);
		mMissionEffect.SetActive(true);
	}

	/// <summary>
	/// Stores the seen flag before hiding the intro, then resumes ShowPopups, which now skips the
	/// intro.
	/// </summary>
	void OnClickIntroPopupCloseButton()
	{
		PlayerPrefs.SetInt("#" + GameManager.Instance.myTeamName + "?goldengoalintro", 1);
		mIntroPopup.SetActive(false);

		ShowPopups();
	}

	void OnClickRewardPopupCloseButton()
	{
		mRewardPopup.SetActive(false);
	}

	/// <summary>
	/// Derives the displayed rank from the player's position in the clicked tab's list: tab 0 is
	/// friends, tab 1 the total ranking, any other the top ranking. An unknown userId logs an error
	/// and opens nothing.
	/// </summary>
	void OnClickTeamInfoButton(int tabIndex, int itemIndex, string userId)
	{
		int ranking;
		int streak;
		string nickname;

		GameManager gameManager = GameManager.Instance;

		if (tabIndex == 0) {

			int myFriendIndex = gameManager.myFriendList.FindIndex(delegate(GameManager.MyFriendInfo myFriend) {
				return myFriend.kakaoId == userId;
			});

			if (myFriendIndex == -1) {
				Debug.LogError("친구 정보가 없음. 일단 돌려보냄");
				return;
			}

			GameManager.MyFriendInfo myFriendInfo = gameManager.myFriendList[myFriendIndex];

			ranking = myFriendIndex + 1; 
			nickname = myFriendInfo.kakaoNickName;
			streak = myFriendInfo.goldengoalStreak;
		}
		else if (tabIndex == 1) {

			int totalRankerIndex = gameManager.goldenGoalTotalRankerList.FindIndex(delegate(RankingManager.GoldengoalRanker ranker) {
				return ranker.userId == userId;
			});

			if (totalRankerIndex == -1) {
				Debug.LogError("랭커 정보가 없음. 일단 돌려보냄");
				return;
			}

			RankingManager.GoldengoalRanker totalRanker = gameManager.goldenGoalTotalRankerList[totalRankerIndex];

			// The total ranking list starts after goldenGoalTotalRankerTop, so index 4 with an
			// offset of 20 gives rank 25.
			ranking = totalRankerIndex + gameManager.goldenGoalTotalRankerTop + 1; 
			nickname = totalRanker.nickName;
			streak = totalRanker.streak;

		}
		else {
			int topRankerIndex = gameManager.goldenGoalTopRankerList.FindIndex(delegate(RankingManager.GoldengoalRanker ranker) {
				return ranker.userId == userId;
			});

			if (topRankerIndex == -1) {
				Debug.LogError("친구 정보가 없음. 일단 돌려보냄");
				return;
			}

			RankingManager.GoldengoalRanker topRanker = gameManager.goldenGoalTopRankerList[topRankerIndex];

			ranking = topRankerIndex + 1; 
			nickname = topRanker.nickName;
			streak = topRanker.streak;
		}

		teamInfoPopup.OpenPopupForGoldenGoal(ranking, streak, nickname, userId);
	}

	void OnClickRewardButton()
	{
		if (mRewardPopup == null)
		{
			GameObject go = Resource.Load<GameObject>("Prefabs/BattleLeagueMode/GoldenGoalRewardPanel");
			mRewardPopup = Instantiate(go) as GameObject;
			Transform t = mRewardPopup.transform;
			t.parent = transform.parent;
			t.localScale = Vector3.one;
			t.localRotation = Quaternion.identity;
			t.localPosition = new Vector3(0, 0, 400);
		}
		
		mRewardPopup.SetActive(true);
	}

	/// <summary>
	/// Checks, in order, for a start already in progress, a full inventory, the reset window and
	/// fewer than 2 whistles, and stops at the first that applies. With 1 whistle, the shortage
	/// popup asks for 1 more.
	/// </summary>
	void OnClickStartButton()
	{
		if( !startButton.isEnabled )
		{
			// 중복 클릭 방지
			return;
		}
		
		GameManager gameMgr = GameManager.Instance;

		if( gameMgr.IsFullInventory() )
		{
			OpenNormalPopup( GameManager.Instance.GetLocalizationSystemTxt( 22 ) );

			return;
		}


		if (GameManager.Instance.isGoldengoalRankingCleaningTime)
		{
			OpenNormalPopup("23시 50분 ~ 12시 10분까지는\n" +
							"골든골배틀 초기화 시간 입니다.\n\n" +
							"잠시 후 이용해주시기 바랍니다.");
			return;
		}

		// 휘슬 2개 보유해야 시작 가능
		if (gameMgr.myWhistleCount.v < 2)
		{
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, 2 - GameManager.Instance.myWhistleCount.v);
			return;
		}

		// The button stays disabled until a request fails or the scene changes, so a second click
		// cannot send the requests twice.
		startButton.isEnabled = false;
		collider.enabled = true;
		SceneManager.Instance.OpenBaseLoadingPanel();
		NetManager.Instance.GoldenGoalMissionCreateRequest(NetGoldenGoalMissionCreateResult);

	}

	/// <summary>
	/// Second step, after mission creation. On success it fetches the opponent's status; on failure
	/// it restores the button, collider and loading panel just as the first step does.
	/// </summary>
	void NetGoldenGoalPreStartRequest( bool bSuccess, int resultValue )
	{
		if( bSuccess )
		{
			// 상대 정보 가져오기.
			RankingManager.Instance.FetchGoldengoalEnemyStatus(ResultFetchGoldengoalEnemyStatus, GameManager.Instance.enemyKakaoId);
		}
		else
		{
			startButton.isEnabled = true;
			collider.enabled = false;
			SceneManager.Instance.CloseBaseLoadingPanel();
		}
	}

	/// <summary>
	/// First server step of a start; success moves on to the pre-start request.
	/// </summary>
	void NetGoldenGoalMissionCreateResult( bool bSuccess, int resultValue )
	{
		if( bSuccess )
		{
            NetManager.Instance.GoldenGoalPreStartRequest( NetGoldenGoalPreStartRequest );
		}
		else
		{
			startButton.isEnabled = true;
			collider.enabled = false;
			SceneManager.Instance.CloseBaseLoadingPanel();
		}
	}

	// 서버에 상대 정보 요청
	public  void ResultFetchGoldengoalEnemyStatus(bool success, int value, string message)
	{
		StartCoroutine("DoStartGame");
	}

	/// <summary>
	/// Logs the game start and closes the loading panel, then plays the whistle for 1 second and
	/// shows the game loading panel for 0.5 seconds. After that it resets the game mode, flags a
	/// golden goal game and loads the single play scene.
	/// </summary>
	IEnumerator DoStartGame()
	{
		FenretoLogManager.Instance.GameStart('D', 0, string.Empty, string.Empty, 0, 0, 0, 0);
		SceneManager.Instance.CloseBaseLoadingPanel();

		SoundManager.Instance.PlaySound((int)SoundListInGame.SFX_WhistleBlow, 0, 1);
		
		Animator whisleAnim = GameUtils.AddWhistleEffect(startButton.transform, new Vector3(0, 0, -50));
		whisleAnim.gameObject.SetActive(true);
		whisleAnim.Play("Minigame_Start_2_Button_EF");
		
		yield return new WaitForSeconds(1f);
		
		SceneManager.Instance.OpenGameLoadingPanel(false, null);
		yield return new WaitForSeconds(0.5f);
		
		GameManager.Instance.ResetGameMode();
		GameManager.Instance.goldenGoalGame = true;
		GameManager.Instance.SetGameScene( GameManager.GameScene.SINGLE_GAME );
		SceneManager.Instance.LoadLevel( "SingleActionPlay" );
	}

	void OnClickShopButton()
	{
		GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
		GameManager.Instance.EnterShop();
	}

	void OnClickTeamManagingButton()
	{
		GameManager.Instance.EnterToTeamManagingScene();
	}

	/// <summary>
	/// The image loads asynchronously. Unity's overloaded equality makes a destroyed lobby compare
	/// equal to null, so a late callback returns without touching destroyed widgets.
	/// </summary>
	void OnLoadedPlayerProfileTexture(string param, Texture2D texture)
	{
		if (this == null)
		{
			// 네 이건 정상
			return;
		}
		portraitTexture.mainTexture = texture;
		basePortraitSprite.gameObject.SetActive(false);
	}
}
