using UnityEngine;

/// <summary>
/// Main script of the "GameResult" scene. It makes the eleven mini cards that the analysis tabs
/// line up with, finds the best and worst players by grade point, and opens the panel that fits
/// the mode just played. After a group battle it asks the server for the win streak; the panels
/// leave the scene only once that answer is in (bWaitGroupBattleContinueWinResult).
/// </summary>
public class GameResultPanel : MonoBehaviour
{
	public MiniPlayerCardBase[] miniPlayerCard;

	// 분석 탭 (OpenTab 의 index 순서)
	public GameResultGameSummaryPanel gameSummaryPanel;
	public GameResultPlayerPointPanel playerPointPanel;
	public GameResultPlayerConditionPanel playerConditionPanel;
	public GameResultPassAnalysisPanel passAnalysisPanel;
	public GameResultBreakThroughAnalysisPanel breakThroughAnalysisPanel;
	public GameResultDefenseAnalysisPanel defenseAnalysisPanel;
	public GameResultAttackPathPanel attackPathPanel;
	public GameResultReplayGoalinPanel replayGoalinPanel;

	public GameResultFinalResultPanel finalResultPanel;
	public GameResultSpecialResultPanel specialResultPanel;
	public GameResultGoldenGoalResultPanel goldenGoalResultPanel;

	[HideInInspector]
	public int avPointBestPlayerIndex;
	[HideInInspector]
	public int avPointWorstPlayerIndex;
	[HideInInspector]
	public bool bWaitGroupBattleContinueWinResult;

	private int currentTab = -1;

	void Start()
	{
		GameManager gm = GameManager.Instance;

		FindBestAndWorstPlayer(gm);
		MakeMiniPlayerCards(gm);

		// Only a finished group battle updates the win streak; the answer may bring a reward.
		if (NetManager.Instance.bLoginSuccess && gm.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE
		    && gm.superCupModeGame == false && gm.battleGameType.v == 1)
		{
			bWaitGroupBattleContinueWinResult = true;
			NetManager.Instance.GroupBattleContinueWinInfoRequest(GroupBattleContinueWinInfoResult, true);
		}

		if (gm.goldenGoalGame && goldenGoalResultPanel != null)
			goldenGoalResultPanel.OpenPanel();
		else if (gm.specialModeGame && specialResultPanel != null)
			specialResultPanel.OpenPanel();
		else
			OpenTab(0);
	}

	/// <summary>
	/// A failed request also clears the wait, so leaving the scene is never blocked.
	/// </summary>
	void GroupBattleContinueWinInfoResult(bool bSuccess, int resultValue)
	{
		bWaitGroupBattleContinueWinResult = false;
	}

	/// <summary>
	/// Same rule as GameManager.GetMyTeamMVP / GetMyTeamWorstPlayer: strict comparisons, so on a
	/// tie the lower index wins.
	/// </summary>
	void FindBestAndWorstPlayer(GameManager gm)
	{
		avPointBestPlayerIndex = 0;
		avPointWorstPlayerIndex = 0;
		for (int i = 1; i < GameDefine.MAX_PLAYER; ++i)
		{
			if (gm.myPlayerGradePoint[i] > gm.myPlayerGradePoint[avPointBestPlayerIndex])
				avPointBestPlayerIndex = i;
			if (gm.myPlayerGradePoint[i] < gm.myPlayerGradePoint[avPointWorstPlayerIndex])
				avPointWorstPlayerIndex = i;
		}
	}

	void MakeMiniPlayerCards(GameManager gm)
	{
		if (miniPlayerCard == null)
			return;

		for (int i = 0; i < miniPlayerCard.Length && i < GameDefine.MAX_PLAYER; ++i)
		{
			GameManager.PlayerInfo info = gm.gamePlayMyTeamCardList[i];
			if (miniPlayerCard[i] == null || info == null || info.tableOriginCardInfo == null)
				continue;

			miniPlayerCard[i].MakeCard(info.tableOriginCardInfo.index, info.level);
			miniPlayerCard[i].SetCallBackFunction(ClickCard, i);
		}
	}

	/// <summary>
	/// Tabs: 0 summary, 1 grade points, 2 condition, 3 pass, 4 breakthrough, 5 defense,
	/// 6 attack path, 7 goal replay. Reopening the shown tab does nothing.
	/// </summary>
	public void OpenTab(int index)
	{
		if (index == currentTab)
			return;

		if (currentTab == 6 && attackPathPanel != null)
			attackPathPanel.ClosePanel();

		MonoBehaviour[] tabs = GetTabs();
		for (int i = 0; i < tabs.Length; ++i)
		{
			if (tabs[i] != null)
				tabs[i].gameObject.SetActive(i == index);
		}
		currentTab = index;

		switch (index)
		{
			case 0: if (gameSummaryPanel != null) gameSummaryPanel.OpenPanel(); break;
			case 1: if (playerPointPanel != null) playerPointPanel.OpenPanel(); break;
			case 2: if (playerConditionPanel != null) playerConditionPanel.OpenPanel(); break;
			case 3: if (passAnalysisPanel != null) passAnalysisPanel.OpenPanel(); break;
			case 4: if (breakThroughAnalysisPanel != null) breakThroughAnalysisPanel.OpenPanel(); break;
			case 5: if (defenseAnalysisPanel != null) defenseAnalysisPanel.OpenPanel(); break;
			case 6: if (attackPathPanel != null) attackPathPanel.OpenPanel(); break;
			case 7: if (replayGoalinPanel != null) replayGoalinPanel.OpenReplayPanel(); break;
		}
	}

	MonoBehaviour[] GetTabs()
	{
		return new MonoBehaviour[] { gameSummaryPanel, playerPointPanel, playerConditionPanel, passAnalysisPanel,
		                             breakThroughAnalysisPanel, defenseAnalysisPanel, attackPathPanel, replayGoalinPanel };
	}

	// 탭 버튼 (UIButtonMessage)
	void ClickSummaryTab()		{ OpenTab(0); }
	void ClickPointTab()		{ OpenTab(1); }
	void ClickConditionTab()	{ OpenTab(2); }
	void ClickPassTab()			{ OpenTab(3); }
	void ClickBreakThroughTab()	{ OpenTab(4); }
	void ClickDefenseTab()		{ OpenTab(5); }
	void ClickAttackPathTab()	{ OpenTab(6); }
	void ClickReplayTab()		{ OpenTab(7); }

	/// <summary>
	/// A mini card tap goes to the analysis tab on show; the other tabs have no card popups.
	/// </summary>
	void ClickCard(int index)
	{
		if (currentTab == 3 && passAnalysisPanel != null)
			passAnalysisPanel.ClickCard(index);
		else if (currentTab == 4 && breakThroughAnalysisPanel != null)
			breakThroughAnalysisPanel.ClickCard(index);
		else if (currentTab == 5 && defenseAnalysisPanel != null)
			defenseAnalysisPanel.ClickCard(index);
	}

	/// <summary>
	/// Leaves the analysis for the reward screen, which then takes the player back to the lobby.
	/// </summary>
	void ClickNextButton()
	{
		if (finalResultPanel == null)
			return;

		if (currentTab == 6 && attackPathPanel != null)
			attackPathPanel.ClosePanel();
		foreach (MonoBehaviour tab in GetTabs())
		{
			if (tab != null)
				tab.gameObject.SetActive(false);
		}
		currentTab = -1;

		finalResultPanel.gameObject.SetActive(true);
		finalResultPanel.OpenPanel();
	}
}
