/*
 * Drives the in-match mission HUD: a banner that slides in when missions complete, and side badges
 * for a rival, club-owner or golden-goal mission. Start picks which badge shows for the game mode.
 * In single and battle minimap play, Update re-checks missions every 5 seconds or as soon as
 * either score changes. Each newly completed mission is queued in missionList and recorded in the
 * static inGameMissionCompleteMap. ShowPanel slides each queued banner in from local x 500, and
 * Update holds it for 5 seconds after the tween ends before sliding it out and showing the next
 * one. OnDestroy clears the shared map and the manager's per-game mission list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionCompleteInGamePopup : MonoBehaviour
{
	public GameObject moveObj;

	public UILabel missionLabel;

	/// <summary>
	/// The DAY, BASIC and CHALLENGE branches of ShowPanel write indices 0 to 3 directly, so this
	/// array needs at least four entries.
	/// </summary>
	public UILabel[] missionTypeLabel = new UILabel[4];

	public UISprite missionTypeSprite;

	public UISprite missionIconSprite;

	public GameObject clubOwnerObj;

	public UILabel clubOwnerLabel;

	public GameObject rivalObj;

	public UILabel rivalLabel;

	public GameObject goldenObj;

	public UILabel goldenLabel;

	/// <summary>
	/// Three digit sprites for our win count. Index 0 holds the ones digit, as filled by
	/// UpdateGoldenNumberSprite.
	/// </summary>
	private UISprite[] goldenMyNumberSprite;

	private UISprite[] goldenEnemyNumberSprite;

	/// <summary>
	/// Stays null until UpdateGoldenMissionInfo instantiates the prefab, which is why
	/// UpdatePosByScoreBoardSize checks it before use.
	/// </summary>
	private GameObject goldenNumberObj;

	/// <summary>
	/// Captured in Start. ShowPanel resets the label to this scale before measuring, so shrinking a
	/// long name never compounds across banners.
	/// </summary>
	private Vector3 missionLabelBaseScale = Vector3.one;

	/// <summary>
	/// Queue of completed missions waiting for the banner. Entry 0 is shown next and removed when
	/// shown.
	/// </summary>
	private List<GameManager.MissionTable> missionList = new List<GameManager.MissionTable>();

	/// <summary>
	/// Scratch list that GetCurrentCompleteMissionList fills on each check. It is cleared before
	/// and after use.
	/// </summary>
	private List<MissionManager.MyMissionInfo> missionCompleteList = new List<MissionManager.MyMissionInfo>();

	/// <summary>
	/// -1 means the on-screen hold has not started. Otherwise it holds the MTime.time at which the
	/// slide-out begins.
	/// </summary>
	private float waitTime = -1f;

	/// <summary>
	/// Static, so it is shared across instances and survives this object until OnDestroy clears it.
	/// The key is missionType * 10000000 + missionIndex.
	/// </summary>
	public static Dictionary<int, GameManager.MissionTable> inGameMissionCompleteMap = new Dictionary<int, GameManager.MissionTable>();

	private MissionManager.MyMissionInfo rivalMissionForGame;

	private MissionManager.MyMissionInfo clubOwnerMissionForGame;

	/// <summary>
	/// True while the banner is sliding in or held on screen. False while it slides out or sits
	/// idle.
	/// </summary>
	private bool bMoveInScreen;

	/// <summary>
	/// MTime.time after which the next periodic mission check runs.
	/// </summary>
	private float missionCheckTime;

	/// <summary>
	/// Scores seen at the last check. A difference from the live scores forces an immediate check.
	/// </summary>
	private int saveMyTeamScore;

	private int saveEnemyTeamScore;

	private void Start()
	{
		this.moveObj.SetActive(false);
		// Reads the label's scale before anything changes it, giving ShowPanel its baseline.
		this.missionLabelBaseScale = this.missionLabel.transform.localScale;
		// Friendly, multi, tutorial, touch-control tutorial and event modes each hide all three
		// badges. Only golden-goal games show their panel.
		if (GameManager.Instance.friendlyModeGame)
		{
			this.rivalObj.SetActive(false);
			this.clubOwnerObj.SetActive(false);
			this.goldenObj.SetActive(false);
		}
		else if (GameManager.Instance.multiModeGame)
		{
			this.rivalObj.SetActive(false);
			this.clubOwnerObj.SetActive(false);
			this.goldenObj.SetActive(false);
		}
		else if (GameManager.Instance.IsTutorialForGamePlay())
		{
			this.rivalObj.SetActive(false);
			this.clubOwnerObj.SetActive(false);
			this.goldenObj.SetActive(false);
		}
		else if (TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) > 0)
		{
			this.rivalObj.SetActive(false);
			this.clubOwnerObj.SetActive(false);
			this.goldenObj.SetActive(false);
		}
		else if (GameManager.Instance.worldcupModeGame || GameManager.Instance.collaboMonsterGame || GameManager.Instance.collaboAnimationGame || GameManager.Instance.superCupModeGame)
		{
			this.rivalObj.SetActive(false);
			this.clubOwnerObj.SetActive(false);
			this.goldenObj.SetActive(false);
		}
		else if (GameManager.Instance.goldenGoalGame)
		{
			this.rivalObj.SetActive(false);
			this.clubOwnerObj.SetActive(false);
			this.goldenObj.SetActive(true);
			this.UpdateGoldenMissionInfo();
		}
		else
		{
			// Builds the manager's per-game mission list. This must run before
			// rivalClubOwnerMissionForGamePlay is read below.
			MissionManager.Instance.MakeDayBasicChallengeRivalClubOwnerMissionListForGamePlay();
			// A badge appears only in single minimap mode outside special games. The inner
			// specialModeGame check can therefore only pass.
			if (MissionManager.Instance.rivalClubOwnerMissionForGamePlay != null && !GameManager.Instance.specialModeGame && GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
			{
				if (!GameManager.Instance.specialModeGame)
				{
					if (MissionManager.Instance.rivalClubOwnerMissionForGamePlay.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL)
					{
						this.rivalObj.SetActive(true);
						this.clubOwnerObj.SetActive(false);
						this.goldenObj.SetActive(false);
						this.UpdateMiniMission(MissionManager.Instance.rivalClubOwnerMissionForGamePlay, this.rivalLabel);
					}
					else if (MissionManager.Instance.rivalClubOwnerMissionForGamePlay.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CLUB)
					{
						this.rivalObj.SetActive(false);
						this.clubOwnerObj.SetActive(true);
						this.goldenObj.SetActive(false);
						this.UpdateMiniMission(MissionManager.Instance.rivalClubOwnerMissionForGamePlay, this.clubOwnerLabel);
					}
				}
				else
				{
					this.rivalObj.SetActive(false);
					this.clubOwnerObj.SetActive(false);
					this.goldenObj.SetActive(false);
				}
			}
			else
			{
				this.rivalObj.SetActive(false);
				this.clubOwnerObj.SetActive(false);
				this.goldenObj.SetActive(false);
			}
			// Called only on this final branch, after the badges are set.
			GameManager.Instance.uiManagerComp.SetUI();
		}
	}

	private void OnDestroy()
	{
		// The manager list is cleared only while MissionManager.destroyThis is false.
		if (!MissionManager.destroyThis)
		{
			MissionManager.Instance.ClearDayBasicChallengeRivalClubOwnerMissionListForGamePlay();
		}
		// Because the map is static, completions would otherwise carry into the next game.
		MissionCompleteInGamePopup.inGameMissionCompleteMap.Clear();
	}

	private void Update()
	{
		// None of the banner or mission logic runs in these modes.
		if (GameManager.Instance.IsTutorialForGamePlay())
		{
			return;
		}
		if (MultiGameManager.IsMultiGame())
		{
			return;
		}
		if (GameManager.Instance.worldcupModeGame || GameManager.Instance.collaboMonsterGame || GameManager.Instance.collaboAnimationGame || GameManager.Instance.goldenGoalGame || GameManager.Instance.superCupModeGame)
		{
			return;
		}
		// Banner state machine. Slide in, then hold 5 seconds, then slide out, then show the next
		// queued mission or hide.
		if (this.moveObj.activeSelf)
		{
			if (this.bMoveInScreen)
			{
				// A missing iTween component means the slide-in finished, so the 5-second hold
				// starts now.
				if (this.waitTime < 0f && this.moveObj.GetComponent<iTween>() == null)
				{
					this.waitTime = MTime.time + 5f;
				}
				else if (this.waitTime >= 0f && this.waitTime < MTime.time)
				{
					this.bMoveInScreen = false;
					this.waitTime = -1f;
					iTween.MoveTo(this.moveObj, iTween.Hash(new object[]
					{
						"position",
						new Vector3(500f, 0f, 0f),
						"easeType",
						"easeOutQuint",
						"time",
						0.5f,
						"islocal",
						true
					}));
				}
			}
			else if (this.moveObj.GetComponent<iTween>() == null)
			{
				// After the slide-out completes, the next queued mission is shown if one exists.
				if (this.missionList.Count > 0)
				{
					this.ShowPanel();
				}
				else
				{
					this.moveObj.SetActive(false);
				}
			}
		}
		// Mission checks run only during live play, never while ready, paused, in lucky-boy time,
		// after game over or during a running tutorial.
		if (GameManager.Instance.m_MiniMapPlay == null)
		{
			return;
		}
		if (GameManager.Instance.m_MiniMapPlay.playState == MiniMapPlay.InPlay.READY || GameManager.Instance.m_MiniMapPlay.playState == MiniMapPlay.InPlay.LUCKYBOY_TIME || GameManager.Instance.m_MiniMapPlay.playState == MiniMapPlay.InPlay.GAMEOVER)
		{
			return;
		}
		if (!GameManager.Instance.gamePlay)
		{
			return;
		}
		if (GameManager.Instance.pauseGamePlay)
		{
			return;
		}
		if (TutorialManager.Instance.isRunning())
		{
			return;
		}
		// With scores unchanged, this runs at most once per 5 seconds. A goal by either side
		// triggers it on the next frame.
		if (this.missionCheckTime < MTime.time || this.saveMyTeamScore != GameManager.Instance.myTeamScore.v || this.saveEnemyTeamScore != GameManager.Instance.enemyTeamScore.v)
		{
			this.missionCheckTime = MTime.time + 5f;
			this.saveMyTeamScore = GameManager.Instance.myTeamScore.v;
			this.saveEnemyTeamScore = GameManager.Instance.enemyTeamScore.v;
			// The flag stays true only around the EndGame evaluation and completion read. It is
			// reset at the end of this block.
			MissionManager.Instance.bInGameCheck = true;
			// Evaluates missions as if the game ended now, using the call for the mode. A
			// battleGameType other than 0 or 1 evaluates nothing.
			if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
			{
				if (GameManager.Instance.specialModeGame)
				{
					MissionManager.Instance.EndGameSpecialLeague();
				}
				else
				{
					MissionManager.Instance.EndGameSingleLeague();
				}
			}
			else if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
			{
				if (GameManager.Instance.battleGameType.v == 0)
				{
					MissionManager.Instance.EndGameFriendBattleLeague();
				}
				else if (GameManager.Instance.battleGameType.v == 1)
				{
					MissionManager.Instance.EndGameGroupBattleLeague();
				}
			}
			// Refreshes the badge text with live progress or failure.
			if (MissionManager.Instance.rivalClubOwnerMissionForGamePlay != null && !GameManager.Instance.specialModeGame)
			{
				if (MissionManager.Instance.rivalClubOwnerMissionForGamePlay.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL)
				{
					this.UpdateMiniMission(MissionManager.Instance.rivalClubOwnerMissionForGamePlay, this.rivalLabel);
				}
				else if (MissionManager.Instance.rivalClubOwnerMissionForGamePlay.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CLUB)
				{
					this.UpdateMiniMission(MissionManager.Instance.rivalClubOwnerMissionForGamePlay, this.clubOwnerLabel);
				}
			}
			this.missionCompleteList.Clear();
			// Collects completions, then RestoreDayBasicChallengeRivalClubOwnerMissionList runs
			// straight after.
			MissionManager.Instance.GetCurrentCompleteMissionList(ref this.missionCompleteList, true, true, true);
			MissionManager.Instance.RestoreDayBasicChallengeRivalClubOwnerMissionList();
			for (int i = 0; i < this.missionCompleteList.Count; i++)
			{
				this.OpenPanel(this.missionCompleteList[i].missionTable);
				// For example, a type with numeric value 2 and mission index 15 gives key
				// 20000015. Index values up to 9999999 stay distinct per type.
				int key = (int)this.missionCompleteList[i].missionTable.missionType * 10000000 + this.missionCompleteList[i].missionIndex;
				GameManager.MissionTable missionTable = null;
				// The TryGetValue check keeps Add from throwing when the same key reappears in a
				// later check.
				if (!MissionCompleteInGamePopup.inGameMissionCompleteMap.TryGetValue(key, out missionTable))
				{
					MissionCompleteInGamePopup.inGameMissionCompleteMap.Add(key, this.missionCompleteList[i].missionTable);
				}
			}
			this.missionCompleteList.Clear();
			// Clears the manager's check state after completions are read.
			MissionManager.Instance.ClearCheckInfo();
			MissionManager.Instance.bInGameCheck = false;
		}
	}

	/// <summary>
	/// Queues a completion. If the banner is already active, Update shows it after the current one
	/// leaves. Otherwise it is shown at once.
	/// </summary>
	public void OpenPanel(GameManager.MissionTable completeMission)
	{
		this.missionList.Add(completeMission);
		if (this.moveObj.activeSelf)
		{
			return;
		}
		this.ShowPanel();
		this.moveObj.SetActive(true);
	}

	private void ShowPanel()
	{
		if (this.missionList.Count <= 0)
		{
			return;
		}
		GameManager.MissionTable missionTable = this.missionList[0];
		// Any other type returns here without removing the entry.
		if (missionTable.missionType != GameManager.MissionTable.MISSION_TYPE.DAY && missionTable.missionType != GameManager.MissionTable.MISSION_TYPE.BASIC && missionTable.missionType != GameManager.MissionTable.MISSION_TYPE.CHALLENGE && missionTable.missionType != GameManager.MissionTable.MISSION_TYPE.BINGO)
		{
			return;
		}
		this.missionList.RemoveAt(0);
		this.missionLabel.text = missionTable.name;
		// Resets to the base scale first so the measurement and the shrink below start from the
		// same size.
		Vector3 localScale = this.missionLabelBaseScale;
		this.missionLabel.transform.localScale = localScale;
		float maxWidth = 230f;
		// For example, with base x scale 1 and a printed width of 460, which exceeds 230, the x
		// scale becomes 1 / (460 / 230) = 0.5, fitting the name into 230 units.
		Vector2 printedSize = this.missionLabel.font.CalculatePrintedSize(this.missionLabel.text, false, UIFont.SymbolStyle.None) * this.missionLabelBaseScale.x;
		if (printedSize.x > maxWidth)
		{
			localScale.x /= printedSize.x / maxWidth;
		}
		this.missionLabel.transform.localScale = localScale;
		if (missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.DAY)
		{
			this.missionIconSprite.spriteName = "Top_Hud_Mission_Icon01";
			this.missionTypeSprite.spriteName = "Top_Hud_Mission_Title01";
			for (int i = 0; i < 4; i++)
			{
				this.missionTypeLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt(104);
			}
		}
		else if (missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.BASIC)
		{
			this.missionIconSprite.spriteName = "Top_Hud_Mission_Icon06";
			this.missionTypeSprite.spriteName = "Top_Hud_Mission_Title02";
			for (int j = 0; j < 4; j++)
			{
				this.missionTypeLabel[j].text = GameManager.Instance.GetLocalizationSystemTxt(103);
			}
		}
		else if (missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CHALLENGE)
		{
			// Only diffType 3, 2 and 1 pick an icon. Any other value leaves the previous icon name
			// in place.
			if (missionTable.diffType == 3)
			{
				this.missionIconSprite.spriteName = "Top_Hud_Mission_Icon02";
			}
			else if (missionTable.diffType == 2)
			{
				this.missionIconSprite.spriteName = "Top_Hud_Mission_Icon03";
			}
			else if (missionTable.diffType == 1)
			{
				this.missionIconSprite.spriteName = "Top_Hud_Mission_Icon04";
			}
			this.missionTypeSprite.spriteName = "Top_Hud_Mission_Title03";
			for (int k = 0; k < 4; k++)
			{
				this.missionTypeLabel[k].text = GameManager.Instance.GetLocalizationSystemTxt(105);
			}
		}
		else if (missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.BINGO)
		{
			this.missionIconSprite.spriteName = "Top_Hud_Mission_Icon07";
			this.missionTypeSprite.spriteName = "Top_Hud_Mission_Title01";
			for (int l = 0; l < this.missionTypeLabel.Length; l++)
			{
				this.missionTypeLabel[l].text = GameManager.Instance.GetLocalizationSystemTxt(110);
			}
		}
		// Resizes each sprite to its new image's native size.
		this.missionIconSprite.MakePixelPerfect();
		this.missionTypeSprite.MakePixelPerfect();
		this.moveObj.SetActive(true);
		// Starts off-screen at local x 500 with waitTime -1, so Update begins the hold only after
		// this tween ends.
		this.bMoveInScreen = true;
		this.waitTime = -1f;
		this.moveObj.transform.localPosition = new Vector3(500f, 0f, 0f);
		iTween.MoveTo(this.moveObj, iTween.Hash(new object[]
		{
			"position",
			Vector3.zero,
			"easeType",
			"easeOutQuint",
			"time",
			0.5f,
			"islocal",
			true
		}));
		SoundManager.Instance.PlaySound(0x518, 0f, 1f, false, 0f, null);
	}

	/// <summary>
	/// Formats a rival or club badge from the first condition entry of the mission table only. It
	/// computes progress and goal, or a failure, from live match data.
	/// </summary>
	private void UpdateMiniMission(MissionManager.MyMissionInfo getMission, UILabel getLabel)
	{
		int condition = getMission.missionTable.missionCondition[0];
		int conditionCount = getMission.missionTable.missionConditionCount[0];
		int conditionMin = getMission.missionTable.missionConditionMin[0];
		int conditionMax = getMission.missionTable.missionConditionMax[0];
		bool failed = false;
		int progress = 0;
		int goal = 0;
		// Condition 33 fails as soon as the enemy has any score.
		if (condition == 33)
		{
			if (GameManager.Instance.enemyTeamScore.v > 0)
			{
				failed = true;
			}
		}
		else if (condition == 34)
		{
			// Progress is our score capped at conditionMin.
			progress = Mathf.Min(GameManager.Instance.myTeamScore.v, conditionMin);
			goal = conditionMin;
		}
		else if (condition == 35)
		{
			// Scans the first 11 cards of our team for the highest sum of a player's two
			// recordGoalInCount entries, capped at 3.
			int bestGoalCount = 0;
			for (int i = 0; i < 11; i++)
			{
				Player player = GameManager.Instance.gamePlayMyTeamCardList[i].player;
				bestGoalCount = Mathf.Max(bestGoalCount, player.recordGoalInCount[0] + player.recordGoalInCount[1]);
			}
			progress = Mathf.Min(bestGoalCount, 3);
			goal = 3;
		}
		else if (condition == 36)
		{
			// For example, a score of 3 to 1 with conditionMin 2 gives a margin of 2, clamped to
			// 0..2, so the badge can read (2/2). A losing margin shows 0.
			progress = Mathf.Clamp(GameManager.Instance.myTeamScore.v - GameManager.Instance.enemyTeamScore.v, 0, conditionMin);
			goal = conditionMin;
		}
		else if (condition == 38)
		{
			// Progress is enemy score capped at conditionMax. The mission fails once it reaches
			// conditionMax.
			progress = Mathf.Min(GameManager.Instance.enemyTeamScore.v, conditionMax);
			goal = conditionMax;
			if (progress >= goal)
			{
				failed = true;
			}
		}
		else if (condition == 39 && (GameManager.Instance.m_MiniMapPlay.playState == MiniMapPlay.InPlay.SECOND_HALF || GameManager.Instance.m_MiniMapPlay.playState == MiniMapPlay.InPlay.GAMEOVER) && GameManager.Instance.myTeamFirstHalfScore.v <= GameManager.Instance.enemyTeamFirstHalfScore.v)
		{
			// Checked only from the second half on. It fails when our first-half score was not
			// ahead.
			failed = true;
		}
		string missionTypeText = string.Empty;
		if (getMission.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL)
		{
			missionTypeText = GameManager.Instance.GetLocalizationSystemTxt(106);
		}
		else if (getMission.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CLUB)
		{
			missionTypeText = GameManager.Instance.GetLocalizationSystemTxt(107);
		}
		// A failure is shown only when the table's fail-view flag is 1. It turns the label red and
		// uses localized format 108 with the type text and name.
		if (getMission.missionTable.missionConditionViewFailForGamePlay == 1 && failed)
		{
			if (getLabel.color != Color.red)
			{
				getLabel.color = Color.red;
			}
			if (getMission.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL)
			{
				getLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(108), missionTypeText, getMission.missionTable.name);
			}
			else if (getMission.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CLUB)
			{
				getLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(108), missionTypeText, getMission.missionTable.name);
			}
		}
		else if (getMission.missionTable.missionConditionViewNumberForGamePlay == 1)
		{
			getLabel.text = string.Format("{0} : {1} ({2}/{3})", new object[]
			{
				missionTypeText,
				getMission.missionTable.name,
				progress,
				goal
			});
		}
		else
		{
			getLabel.text = string.Format("{0} : {1}", missionTypeText, getMission.missionTable.name);
		}
	}

	/// <summary>
	/// A big scoreboard keeps the badges at the origin and hides the win-count digits. A small one
	/// raises the badges 30 units and shows the digits.
	/// </summary>
	public void UpdatePosByScoreBoardSize(bool bBig)
	{
		if (bBig)
		{
			this.clubOwnerObj.transform.localPosition = Vector3.zero;
			this.rivalObj.transform.localPosition = Vector3.zero;
			this.goldenObj.transform.localPosition = Vector3.zero;
			if (this.goldenNumberObj != null)
			{
				this.goldenNumberObj.SetActive(false);
			}
		}
		else
		{
			Vector3 localPosition = new Vector3(0f, 30f, 0f);
			this.clubOwnerObj.transform.localPosition = localPosition;
			this.rivalObj.transform.localPosition = localPosition;
			this.goldenObj.transform.localPosition = localPosition;
			if (this.goldenNumberObj != null)
			{
				this.goldenNumberObj.SetActive(true);
			}
		}
		if (GameManager.Instance.goldenGoalGame)
		{
			this.UpdateGoldenMissionInfo();
		}
	}

	/// <summary>
	/// Sets the golden-goal mission name when a table is found, then refreshes both win counts.
	/// </summary>
	public void UpdateGoldenMissionInfo()
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable(GameManager.Instance.goldenGoalMissionIndex.v);
		if (goldenGoalMissionTable != null)
		{
			this.goldenLabel.text = goldenGoalMissionTable.missionName;
		}
		if (this.goldenNumberObj == null)
		{
			// Instantiated once and parented under this object. Each number1..3 child under
			// mynumber and enemynumber is cached into its three-sprite array.
			this.goldenNumberObj = (UnityEngine.Object.Instantiate(Resource.Load<GameObject>("Prefabs/Goldengoal/GoldenGameWin")) as GameObject);
			this.goldenNumberObj.transform.parent = base.transform;
			this.goldenNumberObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.goldenNumberObj.transform.localScale = Vector3.one;
			this.goldenNumberObj.transform.localRotation = Quaternion.identity;
			this.goldenMyNumberSprite = new UISprite[3];
			this.goldenEnemyNumberSprite = new UISprite[3];
			for (int i = 0; i < 3; i++)
			{
				this.goldenMyNumberSprite[i] = this.goldenNumberObj.transform.FindChild("mynumber/number" + (i + 1).ToString()).GetComponent<UISprite>();
				this.goldenEnemyNumberSprite[i] = this.goldenNumberObj.transform.FindChild("enemynumber/number" + (i + 1).ToString()).GetComponent<UISprite>();
			}
		}
		this.UpdateGoldenNumberSprite(GameManager.Instance.goldenGoalCurrentWinCount.v, this.goldenMyNumberSprite);
		this.UpdateGoldenNumberSprite(GameManager.Instance.goldenGoalEnemyWinCount.v, this.goldenEnemyNumberSprite);
	}

	private void UpdateGoldenNumberSprite(int number, UISprite[] numberSprites)
	{
		// Clamped so the value fits the three digit sprites.
		number = Mathf.Clamp(number, 0, 999);
		string digits = number.ToString();
		// Fills digits right to left. For example, 47 gives "47": sprite 0 shows '7', sprite 1
		// shows '4', and sprite 2 is hidden.
		for (int i = 0; i < 3; i++)
		{
			if (i < digits.Length)
			{
				numberSprites[i].gameObject.SetActive(true);
				// The sprite name is built from the digit character itself.
				numberSprites[i].spriteName = string.Format("GB_Opening_num{0}", digits[digits.Length - i - 1]);
				numberSprites[i].MakePixelPerfect();
			}
			else
			{
				numberSprites[i].gameObject.SetActive(false);
			}
		}
	}
}
