/*
 * Builds the popup shown before entering a cup: Set fills either the cup league view (group 0) or
 * the daily cup view (group 1) with trophy, cup name, whistle cost, reward cards and missions,
 * each looked up from tables keyed by the cup index stored in PlayerPrefs. Mission clear data then
 * decides the star count, and only a full three stars unlocks the auto-mode button. Join and
 * auto-mode clicks resume a matching ongoing cup, create a new one or ask to reset, and
 * ClickCupLeagueCreate then gives up the old cup and either creates a new one or opens the
 * auto-mode popup, depending on bAutoMode.
 */
using UnityEngine;
using System;

public class CupLeagueCreatePopup : MonoBehaviour
{

	public UISprite Trophy;
	public UISprite TrophyBack;
	public UISprite TrophyFlag;
	string spritename;
	public UISprite WhistleNum;
	public UILabel CupCreate;
	public UILabel CupName;
	public UILabel CupLeaguePower;

	public GameObject CupLeagueResetCreate;
	public GameObject CupLeagueAutoModePopup;

	/// <summary>
	/// Card prefab loaded in Start; SetCard reloads it if it is still null when the cards are
	/// built.
	/// </summary>
	GameObject prefab;

	/// <summary>
	/// Set true by the auto-mode click and false by the join click; ClickCupLeagueCreate reads it
	/// after a reset is confirmed to choose between creating a cup and opening the auto-mode popup.
	/// </summary>
	public bool bAutoMode;

	public GameObject CupLeagueAutoModeButton;
	public UISprite CupLeagueAutoModeButtonSprite;
	public UILabel CupLeagueAutoModeButtonUILabel;
	public UILabel CupLeagueInfoLabel;
	public GameObject AutoModeOffBG;
    
	/// <summary>
	/// Card detail panel, instantiated on the first card click and reused on every later click.
	/// </summary>
	WideUseCardDetailPopup WideUseCardDetailPopup_Panel = null;

	public GameObject[] Star = new GameObject[3];
	public UILabel[] MissionName = new UILabel[3];
	public UILabel[] MissionReward = new UILabel[3];
	public GameObject[] MissionClear = new GameObject[3];
	public GameObject[] Mission = new GameObject[3];
	public UISprite[] MissionBack = new UISprite[3];
	public UISprite[] MissionBack2 = new UISprite[3];
	/// <summary>
	/// Cup league reward cards, one per scene slot; SetCard destroys and rebuilds all ten on each
	/// call so repeated Set calls do not stack copies.
	/// </summary>
	public GameObject[] cardObject = new GameObject[10];
	public CardBaseGlobal[] cardBaseClass = new CardBaseGlobal[10];

	public int group; //0: cupleague, 1: dailycup
	public GameObject[] CupType = new GameObject[2];
	public int level;

	public UILabel DailyCupLevelLabel;
	public UISprite DailyCupTrophy;
	public UISprite DailyCupTrophyFlag;
	public UILabel DailyCupCreate;

	/// <summary>
	/// Daily cup reward slots; each slot shows either the player card or the item card, never both.
	/// </summary>
	public GameObject[] DailyCupcardObject = new GameObject[2];
	public CardBaseGlobal[] DailyCupcardBaseClass = new CardBaseGlobal[2];
	public ItemCardBase[] DailyCupRewardItem = new ItemCardBase[2];

	public UISprite[] DailyCupLevelSprite = new UISprite[2];
	public UnityEngine.GameObject[] DailyCupMissionClear = new UnityEngine.GameObject[3];

	/// <summary>
	/// Star count written by SetStar, the sum of the three mission clear values; it starts at 0.
	/// </summary>
	public int StarGetStatus = new int();

	/// <summary>
	/// Starts the auto-mode tutorial only when no tutorial is running, the popup shows the cup
	/// league view and the tutorial manager reports it as launchable; returns true only in that
	/// case.
	/// </summary>
	bool CheckTutorial()
	{
		bool bRet = false;
		TutorialManager tuMgr = TutorialManager.Instance;

		if(tuMgr.isRunning() == false)
		{
			if( group == 0 && tuMgr.isLaunchable(Tutorial.Category.CUP_MODE_AUTO))
			{
				tuMgr.ClearReceiver();
                // When the tutorial scene ends the auto-mode popup is hidden again.
                tuMgr.onEndScene = delegate (int sceneNo)
                {
                    CupLeagueAutoModePopup.SetActive(false);
                };
                tuMgr.SetProperty(Tutorial.Category.CUP_MODE_AUTO, -1);

                // Completion is requested before the scene starts, at scene 1.
                Tutorial.RequestTutorialComplete(Tutorial.Category.CUP_MODE_AUTO);
                Tutorial.Instance.StartScene(Tutorial.Category.CUP_MODE_AUTO, 1);

				bRet = true;
			}
		}
		
		return bRet;
	}
    private void Start()
	{
		// Loads the card prefab once the component starts, ahead of the first SetCard call.
		prefab = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Call after group, level and the PlayerPrefs cup keys are set; it switches the visible cup
	/// view, fills every section from the tables and ends by trying the auto-mode tutorial.
	/// </summary>
	public void Set()
	{
		if (group == 0)
		{
			CupType[0].SetActive(true);
			CupType[1].SetActive(false);
			this.CupCreate.text = GameManager.Instance.GetLocalizationSystemTxt(815);

			// The resume text is used only when a league is in progress and its schedule matches
			// both the stored cup index and the chosen difficulty; ClickCupLeagueJoin checks the
			// same three conditions to load the cup scene directly.
			if (GameManager.Instance.m_nLeagueInfoList.Count != 0)
			{
				if (GameManager.Instance.m_nSchedule.m_nCupIndex == PlayerPrefs.GetInt(GameManager.Instance.CupIndex))
				{
					if (GameManager.Instance.m_nSchedule.m_nDifficulty == CupLeagueManager.Instance.CupLeagueLevel)
					{
						// 이어하기
						this.CupCreate.text = GameManager.Instance.GetLocalizationSystemTxt(816);
					}
				}
			}

			SetTroghy();
			SetCupName();
			SetWhistle();
			SetCard();
			SetMission();
			CupLeagueInfoLabel.text = GameManager.Instance.GetLocalizationSystemTxt(853);
		}
		else if (group == 1)
		{
			CupType[0].SetActive(false);
			CupType[1].SetActive(true);
			DailyCupCreate.text = GameManager.Instance.GetLocalizationSystemTxt(815);

			if (GameManager.Instance.m_nLeagueInfoList.Count != 0)
			{
				if (GameManager.Instance.m_nSchedule.m_nCupIndex == PlayerPrefs.GetInt(GameManager.Instance.CupIndex))
				{
					if (GameManager.Instance.m_nSchedule.m_nDifficulty == CupLeagueManager.Instance.CupLeagueLevel)
					{
						// 이어하기
						DailyCupCreate.text = GameManager.Instance.GetLocalizationSystemTxt(816);
					}
				}
			}

			// Only daily cup levels 1 to 3 set the level label; any other level leaves its
			// previous text.
			switch (level)
			{
			case 1:
				DailyCupLevelLabel.text = GameManager.Instance.GetLocalizationSystemTxt(821);
				break;
			case 2:
				DailyCupLevelLabel.text = GameManager.Instance.GetLocalizationSystemTxt(822);
				break;
			case 3:
				DailyCupLevelLabel.text = GameManager.Instance.GetLocalizationSystemTxt(823);
				break;
			default:
				break;
			}

			SetTroghy();
			SetCupName();
			SetWhistle();
			SetCard();
			SetMission();
			CupLeagueInfoLabel.text = GameManager.Instance.GetLocalizationSystemTxt(855);
		}

		// Runs after all views are filled; its return value is not used here.
		CheckTutorial();

	}

	/// <summary>
	/// Cup league trophies take their atlas from the act table row, chosen by the stored act and
	/// act level; daily cup trophies only change sprite names on the atlas already assigned.
	/// </summary>
	public 	void 	SetTroghy()
	{
		if (group == 0)
		{
			GameManager.CupActInfo cupActInfoRow;
			GameManager.Instance.GetCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out cupActInfoRow);
			// The atlas prefab name comes from the table row, so a row naming no existing prefab
			// leaves tTempObj null.
			GameObject tTempObj = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/" + cupActInfoRow.atlas);
			UIAtlas tTempAtlas = tTempObj.GetComponent<UIAtlas>();
			if(tTempAtlas != null)
			{
				Trophy.atlas = tTempAtlas;
				Trophy.spriteName = cupActInfoRow.bottomcup;
				
				if (TrophyBack != null)
				{
					// Act levels 1 to 3 pick one of three backdrop sprites; any other level keeps
					// the current sprite.
					if(PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) == 1)
						TrophyBack.spriteName = "CupLeague_Lobby02_img_tree01";
					else if (PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) == 2)
						TrophyBack.spriteName = "CupLeague_Lobby02_img_tree02";
					else if (PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) == 3)
						TrophyBack.spriteName = "CupLeague_Lobby02_img_tree03";
				}

				TrophyFlag.atlas = tTempAtlas;
				TrophyFlag.spriteName = cupActInfoRow.createcupflag;
			}
		}
		else if (group == 1)
		{
			GameManager.CupActInfo cupActInfoRow;
			// Daily cups are looked up by the stored cup type and daily cup level rather than by
			// act.
			GameManager.Instance.GetDailyCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel), out cupActInfoRow);
			DailyCupTrophy.spriteName = cupActInfoRow.topcup;
			DailyCupTrophyFlag.spriteName = cupActInfoRow.flag;
		}
	}

	/// <summary>
	/// Chooses the clear-info list by difficulty (1 easy, 2 normal, 3 hard), finds the entry for
	/// the current cup and shows its mission marks and star count; other difficulties change
	/// nothing.
	/// </summary>
	public void SetMissionClearInfo()
	{
		int allclear;
		GameManager.CupListTable cupLeagueRow;
		GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupLeagueRow);
		// Each list entry is turned into a cup index from its cup, difficulty and stage, and
		// compared with this stored index.
		int currentcup = PlayerPrefs.GetInt(GameManager.Instance.CupIndex);
		bool bcheck = false;

		switch (CupLeagueManager.Instance.CupLeagueLevel)
		{
		case 1:
			if (GameManager.Instance.m_cEasyModeClearInfoList.Count != 0)
			{
				for (int i = 0; i < GameManager.Instance.m_cEasyModeClearInfoList.Count; i++)
				{
					// Only the first matching entry is used, because the loop breaks after it.
					if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cEasyModeClearInfoList[i].m_nCup, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nStage) == currentcup)
					{
						SetMissionClear(GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_1, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_2, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_3);
						// Example: clear values 1, 0 and 1 add up to 2, so two stars show and auto
						// mode stays locked.
						allclear = GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_3;
						SetStar(allclear);
						bcheck = true;
						break;
					}
				}

				// A list with entries but none for this cup resets the display the same way as an
				// empty list.
				if (!bcheck)
				{
					SetMissionClear(0, 0, 0);
					SetStar(0);
				}
			}
			else
			{
				SetMissionClear(0, 0, 0);
				SetStar(0);
			}

			break;

		case 2:
			if (GameManager.Instance.m_cNormalModeClearInfoList.Count != 0)
			{
				for (int i = 0; i < GameManager.Instance.m_cNormalModeClearInfoList.Count; i++)
				{
					if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cNormalModeClearInfoList[i].m_nCup, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nStage) == currentcup)
					{
						SetMissionClear(GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_1, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_2, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_3);
						allclear = GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_3;
						SetStar(allclear);
						bcheck = true;
						break;
					}
				}

				if (!bcheck)
				{
					SetMissionClear(0, 0, 0);
					SetStar(0);
				}
			}
			else
			{
				SetMissionClear(0, 0, 0);
				SetStar(0);
			}

			break;

		case 3:
			if (GameManager.Instance.m_cHardModeClearInfoList.Count != 0)
			{
				for (int i = 0; i < GameManager.Instance.m_cHardModeClearInfoList.Count; i++)
				{
					if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cHardModeClearInfoList[i].m_nCup, GameManager.Instance.m_cHardModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cHardModeClearInfoList[i].m_nStage) == currentcup)
					{
						SetMissionClear(GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_1, GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_2, GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_3);
						allclear = GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_3;
						SetStar(allclear);
						bcheck = true;
						break;
					}
				}

				if (!bcheck)
				{
					SetMissionClear(0, 0, 0);
					SetStar(0);
				}
			}
			else
			{
				SetMissionClear(0, 0, 0);
				SetStar(0);
			}

			break;
		}
	}

	/// <summary>
	/// Shows stage stars and daily cup clear marks in order from the first; values outside 0 to 3
	/// leave all of them hidden.
	/// </summary>
	private void SetStar(int stage)
	{
		StarGetStatus = stage;
		
		// Auto mode is locked first and unlocked only in the three-star case below, so every call
		// other than stage 3 leaves it disabled.
		CupLeagueAutoModeButton.GetComponent<BoxCollider>().enabled = false;
		
		AutoModeOffBG.SetActive(true);

		for (int i = 0; i < 3; i++)
		{
			// All marks are cleared before the switch, so a lower count after a higher one hides
			// the extra stars.
			Star[i].SetActive(false);
			DailyCupMissionClear[i].SetActive(false);
		}
		
		switch (stage)
		{
		case 0:
			break;
		case 1:
			Star[0].SetActive(true);
			DailyCupMissionClear[0].SetActive(true);
			break;
		case 2:
			Star[0].SetActive(true);
			Star[1].SetActive(true);
			DailyCupMissionClear[0].SetActive(true);
			DailyCupMissionClear[1].SetActive(true);
			break;
		case 3:
			for (int i = 0; i < 3; i++)
			{
				Star[i].SetActive(true);
				DailyCupMissionClear[i].SetActive(true);
			}
			
			// Three stars enable the auto-mode button and hide the overlay that marks it as off.
			CupLeagueAutoModeButton.GetComponent<BoxCollider>().enabled = true;
			
			AutoModeOffBG.SetActive(false);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Shows each of the three missions as cleared or pending by swapping the mission and clear
	/// objects and their border sprites.
	/// </summary>
	private void SetMissionClear(int mission_1, int mission_2, int mission_3)
	{
		bool[] missionclearcheck = new bool[3];
		// Only a value of exactly 1 counts as cleared; 0, 2 or negative values all show as
		// pending.
		if (mission_1 == 1)
			missionclearcheck[0] = true;
		if (mission_2 == 1)
			missionclearcheck[1] = true;
		if (mission_3 == 1)
			missionclearcheck[2] = true;
		for (int i = 0; i < 3; i++)
		{
			MissionClear[i].SetActive(missionclearcheck[i]);
			Mission[i].SetActive(!missionclearcheck[i]);

			if (missionclearcheck[i])
			{
				MissionBack[i].spriteName = "CupLeague_Popup_img_border_006";
				MissionBack2[i].spriteName = "CupLeague_Popup_img_border_007";
			}
			else
			{
				MissionBack[i].spriteName = "CupLeague_Popup_img_border_008";
				MissionBack2[i].spriteName = "CupLeague_Popup_img_border_009";
			}
		}
	}

	//==========CupLeguae Info Text=============
	private void 		SetCupName()
	{
		GameManager.CupListTable cupTableRow;
		GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupTableRow);
		if(cupTableRow != null)
		{
			CupName.text = cupTableRow.name;
			// The power label shows the allowed range, for example teampowmin 1000 and teampowmax
			// 2000 give "1000 ~ 2000".
			CupLeaguePower.text = cupTableRow.teampowmin + " ~ " + cupTableRow.teampowmax;
		}
		else
		{
			// Without a table row the name falls back to a fixed text and the power label keeps
			// its earlier text.
			CupName.text = "Winner Cup";
		}
	}

	private void SetWhistle()
	{
		GameManager.CupListTable cupLeagueRow;
		// The whistle count picks a sprite by name, for example needwhistl 3 gives
		// "CupLeague_Popup_img_number_3"; a missing row shows the 0 sprite.
		GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupLeagueRow);
		string numberstring = "CupLeague_Popup_img_number_";

		if (cupLeagueRow == null)
			WhistleNum.spriteName = numberstring + 0;
		else
			WhistleNum.spriteName = numberstring + cupLeagueRow.needwhistl;
	}

	//=========CuplLeague Create============
	private void ClickCupLeagueClose()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// With no league in progress it creates one at once; with one in progress it either resumes
	/// it, when cup and difficulty match, or asks to reset it through Popup.
	/// </summary>
	private void ClickCupLeagueJoin()
	{
		// Cleared so that a confirmed reset creates a new cup instead of opening auto mode.
		bAutoMode = false;

		if (GameManager.Instance.m_nLeagueInfoList.Count != 0)
		{
			if (GameManager.Instance.m_nSchedule.m_nCupIndex == PlayerPrefs.GetInt(GameManager.Instance.CupIndex))
			{
				if (GameManager.Instance.m_nSchedule.m_nDifficulty == CupLeagueManager.Instance.CupLeagueLevel)
				{
					// Resume path: shows the loading panel, plays a sound, sets the game scene
					// state and loads the cup list scene.
					SceneManager.Instance.OpenBaseLoadingPanel();
					
					SoundManager.Instance.PlaySound(1010, 0.0f, 1.0f, false);
					
					GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE_LIST);
					
					SceneManager.Instance.LoadLevel("CupModeList");
				}
				else
				{
					Popup();
				}
			}
			else
			{
				Popup();
			}
		}
		else
		{
			// During the cup tutorial, creating the cup also advances the tutorial by one step.
			if (TutorialManager.Instance.isRunning() == true && Tutorial.Instance.category == Tutorial.Category.CUP_MODE)
			{
				// 튜토리얼 컵리그 생성 진행
				TutorialManager.Instance.Progress(false);
			}

			NetManager.Instance.CupModeCreate(new NetManager.CallBackFunc(NetCupModeCreate));
		}
	}

	#region 자동모드
	
	/// <summary>
	/// Marks auto mode, then asks to reset an ongoing league or, when none exists, opens the
	/// auto-mode popup directly.
	/// </summary>
	private void ClickCupLeagueAutoModeStart()
	{
		// During the auto-mode tutorial the tutorial is advanced and its object is moved to z
		// -650, the same depth used for the card detail panel.
		if (TutorialManager.Instance.isRunning() == true && Tutorial.Instance.category == Tutorial.Category.CUP_MODE_AUTO)
		{
			// 튜토리얼 컵리그 자동모드 진행
			TutorialManager.Instance.Progress(false);
			GameObject.Find("Tutorial(Clone)").transform.localPosition = new Vector3(0f, 0f, -650f);
		}

		bAutoMode = true;
		if (GameManager.Instance.m_nLeagueInfoList.Count != 0)
		{
			Popup();
		}
		else
		{
			CupLeagueAutoModePopup.SetActive(true);
		}
	}

	private void ClickCupLeagueAutoModeClose()
	{
		CupLeagueAutoModePopup.SetActive(false);
	}
	#endregion

	/// <summary>
	/// Fills the reward cards from the reward row named by the cup table row; the cup league shows
	/// reward slots 0 to 9, the daily cup shows slots 8 and 9.
	/// </summary>
	private void SetCard()
	{
		GameManager.CupListTable cupTableRow;
		GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupTableRow);
		GameManager.CupRewardTable cupRewardRow;
		GameManager.Instance.GetCupRewardTable(cupTableRow.rewardindex, out cupRewardRow);

		if (group == 0)
		{
			// Previous cards are destroyed before new ones are made.
			for (int i = 0; i < 10; i++)
			{
				if (cardObject[i] != null)
				{
					Destroy(cardObject[i].transform.gameObject);
				}
			}
			
			for (int i = 0; i < 10; i++)
			{
				//카드 프리팹 가져와서
				if (prefab == null)
				{
					// Covers a call that arrives before Start has loaded the prefab.
					prefab = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
				}
				
				//인스턴스화
				cardObject[i] = Instantiate(prefab) as GameObject;
				// Slot names are two-digit: i = 0 looks for "[27-28]Slot_01", i = 8 for
				// "[27-28]Slot_09", and i = 9 for "[27-28]Slot_10".
				if (i < 9)
				{
					//씬에 배치해뒀던 폴더.
					cardObject[i].transform.parent = GameObject.Find("[27-28]Slot_0" + (i + 1)).transform;
				}
				else
				{
					cardObject[i].transform.parent = GameObject.Find("[27-28]Slot_"  + (i + 1)).transform;
				}
				
				//카드 행,열
				cardObject[i].transform.localPosition = new Vector3(0f, -2f, -150f);
				cardObject[i].transform.localScale = new Vector3(0.35f, 0.35f, 1f);
				
				//카드 이름을 정해줌. 0,1,2 ~~
				cardObject[i].name = i.ToString();

				// PlayerCardClicked finds the clicked card by comparing object names, which is why
				// each card is named with its index.
				cardBaseClass[i] = cardObject[i].GetComponent<CardBaseGlobal>();

				UIButtonMessage ubmsg = cardBaseClass[i].GetComponent<UIButtonMessage>();
				if(ubmsg != null)
				{            
					// Card clicks are sent to the object named "Create", found in the scene at
					// build time.
					ubmsg.target = GameObject.Find("Create");
				}

				// Each card is built from reward slot i with the player's uniform deck code.
				cardBaseClass[i].MakePlayerCard(cupRewardRow.card[i],1,0,GameManager.Instance.myUniformDeckCode.v);
			}
		}
		else if (group == 1)
		{
			for (int i = 0; i < 2; i++)
			{
				// The daily cup cards already exist in the scene, so only their click target is
				// set, not recreated.
				UIButtonMessage ubmsg = DailyCupcardObject[i].GetComponent<UIButtonMessage>();
				if(ubmsg != null)
				{            
					ubmsg.target = GameObject.Find("Create");
				}

				// Reward values above 100000000 are shown as player cards and all others as item
				// cards; i = 0 reads card[8] and i = 1 reads card[9].
				if(cupRewardRow.card[8+i] > 100000000)
				{
					DailyCupcardBaseClass[i].gameObject.SetActive(true);
					DailyCupRewardItem[i].gameObject.SetActive(false);
					DailyCupcardBaseClass[i].MakePlayerCard(cupRewardRow.card[8 + i],1,0,GameManager.Instance.myUniformDeckCode.v);
				}
				else
				{
					DailyCupcardBaseClass[i].gameObject.SetActive(false);
					DailyCupRewardItem[i].gameObject.SetActive(true);
					DailyCupRewardItem[i].MakeCard(cupRewardRow.card[8 + i],1);
				}
			}
		}
	}

	/// <summary>
	/// Fills the three mission texts and rewards from the mission row of the current cup, then
	/// shows their clear state.
	/// </summary>
	private void SetMission()
	{
		GameManager.CupListTable cupTableRow;
		GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupTableRow);
		GameManager.CupMissionTable cupMissionRow;
		GameManager.Instance.GetCupMissionTable(cupTableRow.missionindex, out cupMissionRow);
		
		for (int i = 0; i < 3; i++)
		{
			GameManager.CupMissionInfoTable out_cupMissionInfoRow;
			GameManager.Instance.GetCupMissionInfoTable(cupMissionRow.condition[i], out out_cupMissionInfoRow);
			// factornum is the number of values formatted into the mission text; for example a
			// text "Win {0} games" with value1 3 becomes "Win 3 games", and counts other than 0 to
			// 2 leave the label unchanged.
			switch (out_cupMissionInfoRow.factornum)
			{
			case 0:
				MissionName[i].text = out_cupMissionInfoRow.text;
				break;
			case 1:
				MissionName[i].text = string.Format(out_cupMissionInfoRow.text, cupMissionRow.value1[i]);
				break;
			case 2:
				MissionName[i].text = string.Format(out_cupMissionInfoRow.text, cupMissionRow.value1[i], cupMissionRow.value2[i]);
				break;
			default:
				break;
			}
			
			MissionReward[i].text = cupMissionRow.rewardvalue[i].ToString();
		}

		// Clear marks and stars are applied after the texts are written.
		SetMissionClearInfo();
	}

	//=========play 버튼 누른 이후 팝업==========
	private void Popup()
	{
		// Opens the reset confirmation; ClickCupLeagueCreate branches on bAutoMode, which the join
		// or auto-mode click set before this popup opened.
		ActCreate.Instance.OpenNormalPopup(NormalPopup.NormalType.CupReset, NormalPopup.ButtonsStyle.ConfirmCancel, 
		                                   GameManager.Instance.GetLocalizationSystemTxt(832), GameManager.Instance.GetLocalizationSystemTxt(833));
	}
	
	/// <summary>
	/// Normal mode sends a give-up request followed by a create request; auto mode gives up, closes
	/// the reset popup and opens the auto-mode popup instead of creating.
	/// </summary>
	public void ClickCupLeagueCreate()
	{
		if (bAutoMode == false)
		{
			NetManager.Instance.CupModeGiveUp(new NetManager.CallBackFunc(NetCupModeGiveUp));
			NetManager.Instance.CupModeCreate(new NetManager.CallBackFunc(NetCupModeCreate));
		}
		else
		{
			NetManager.Instance.CupModeGiveUp(new NetManager.CallBackFunc(NetCupModeGiveUp));
			CupLeagueResetCreate.SetActive(false);
			CupLeagueAutoModePopup.SetActive(true);
		}
	}

	private void ClickCupLeagueCreateCancle()
	{
		CupLeagueResetCreate.SetActive(false);
	}

	/// <summary>
	/// Opens the card detail panel for the clicked reward card, matched by object name against the
	/// cup league or daily cup cards; only the first match is handled.
	/// </summary>
	private void PlayerCardClicked(GameObject obj)
	{
		if (group == 0)
		{
			for (int i = 0; i < 10; i++)
			{
				if (obj.name == cardBaseClass[i].gameObject.name)
				{
					CardBaseGlobal playerCard = cardBaseClass[i].GetComponent<CardBaseGlobal>();
					
					if (playerCard != null)
					{
						// The panel is created once, parented under this popup at z -650 with unit
						// scale and no rotation.
						if (WideUseCardDetailPopup_Panel == null)
						{
							
							GameObject WideUseCardDetailPopup_prefab_obj = Resource.Load<GameObject>("Prefabs/WideUseCardDetailPopup_Panel");
							WideUseCardDetailPopup_prefab_obj = Instantiate(WideUseCardDetailPopup_prefab_obj) as GameObject;
							
							WideUseCardDetailPopup_Panel = WideUseCardDetailPopup_prefab_obj.GetComponent<WideUseCardDetailPopup>();
							WideUseCardDetailPopup_Panel.transform.parent = this.gameObject.transform;
							WideUseCardDetailPopup_Panel.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -650f);
							WideUseCardDetailPopup_Panel.transform.localScale = UnityEngine.Vector3.one;
							WideUseCardDetailPopup_Panel.transform.localRotation = UnityEngine.Quaternion.identity;
							
						}
						
						if (WideUseCardDetailPopup_Panel != null)
						{
							WideUseCardDetailPopup_Panel.gameObject.SetActive(true);
							// A card with an ID opens by ID; otherwise a card code opens it with
							// the uniform deck code; with neither, the panel is hidden again.
							if (playerCard.MyID > 0)
							{
								WideUseCardDetailPopup_Panel.OpenPlayerCardDetailByID(playerCard.MyID);
							}
							else if (playerCard.MyCode > 0)
							{
								WideUseCardDetailPopup_Panel.OpenPlayerCardDetail(playerCard.MyCode, 0, (int)GameManager.Instance.myUniformDeckCode, 0);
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
		else if (group == 1)
		{
			// Same lookup for the two daily cup cards.
			for (int i = 0; i < 2; i++)
			{
				if (obj.name == DailyCupcardBaseClass[i].gameObject.name)
				{
					CardBaseGlobal playerCard = DailyCupcardBaseClass[i].GetComponent<CardBaseGlobal>();
					
					if (playerCard != null)
					{
						if (WideUseCardDetailPopup_Panel == null)
						{
							
							GameObject WideUseCardDetailPopup_prefab_obj = Resource.Load<GameObject>("Prefabs/WideUseCardDetailPopup_Panel");
							WideUseCardDetailPopup_prefab_obj = Instantiate(WideUseCardDetailPopup_prefab_obj) as GameObject;
							
							WideUseCardDetailPopup_Panel = WideUseCardDetailPopup_prefab_obj.GetComponent<WideUseCardDetailPopup>();
							WideUseCardDetailPopup_Panel.transform.parent = this.gameObject.transform;
							WideUseCardDetailPopup_Panel.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -650f);
							WideUseCardDetailPopup_Panel.transform.localScale = UnityEngine.Vector3.one;
							WideUseCardDetailPopup_Panel.transform.localRotation = UnityEngine.Quaternion.identity;
							
						}
						
						if (WideUseCardDetailPopup_Panel != null)
						{
							WideUseCardDetailPopup_Panel.gameObject.SetActive(true);
							if (playerCard.MyID > 0)
							{
								WideUseCardDetailPopup_Panel.OpenPlayerCardDetailByID(playerCard.MyID);
							}
							else if (playerCard.MyCode > 0)
							{
								WideUseCardDetailPopup_Panel.OpenPlayerCardDetail(playerCard.MyCode, 0, (int)GameManager.Instance.myUniformDeckCode, 0);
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
	}

	/// <summary>
	/// On success, logs the new cup; cup type 0 logs the cup act and act level, type 1 logs the
	/// daily cup act and level, and other types or a failure log nothing.
	/// </summary>
	public void NetCupModeCreate(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			if(PlayerPrefs.GetInt(GameManager.Instance.CupType) == 0)
			{
				FenretoLogManager.Instance.CupCreate_Global(PlayerPrefs.GetInt(GameManager.Instance.CupAct),PlayerPrefs.GetInt(GameManager.Instance.CupActLevel),PlayerPrefs.GetInt(GameManager.Instance.CupType),PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
			}
			else if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == 1)
			{
				FenretoLogManager.Instance.CupCreate_Global(PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct),PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel),PlayerPrefs.GetInt(GameManager.Instance.CupType),PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
			}
		}
	}

	/// <summary>
	/// Logs a successful give-up with the same cup type split as NetCupModeCreate.
	/// </summary>
	public void NetCupModeGiveUp(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			if(PlayerPrefs.GetInt(GameManager.Instance.CupType) == 0)
			{
				FenretoLogManager.Instance.CupGiveup_Global(PlayerPrefs.GetInt(GameManager.Instance.CupAct),PlayerPrefs.GetInt(GameManager.Instance.CupActLevel),PlayerPrefs.GetInt(GameManager.Instance.CupType),PlayerPrefs.GetInt(GameManager.Instance.CupIndex));		
			}
			else if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == 1)
			{
				FenretoLogManager.Instance.CupGiveup_Global(PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct),PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel),PlayerPrefs.GetInt(GameManager.Instance.CupType),PlayerPrefs.GetInt(GameManager.Instance.CupIndex));		
			}
		}
	}
}
