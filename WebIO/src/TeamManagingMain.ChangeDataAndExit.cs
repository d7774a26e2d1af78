/*
 * Handles the team-management screen's card swap animation and the save-and-exit path that commits
 * lineup changes to the server. A swap starts with StartChangePlayerCardSlotTween, which animates
 * two proxy cards; EndChangePlayerCardSlotTween then applies the swap through the
 * *_for_ChangeMoveTween fields. Saving is a chain of calls in a fixed order: UpdateChangeData
 * sends the team-stat request, ChangeTeamStatDataResult stores the accepted stats and calls
 * UpdateChangePlayerData, which sends the player request, and NetChangePlayerResult updates card
 * slot indexes. NetChangePlayerResult then either runs a caller's callback or goes through
 * ExitPreProcess to Exit, which navigates by ExitType. WaitServerRecv and CompleteServerRecv set
 * the shared bWaitServerReceive flag that gates the second request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TeamManagingMain : MonoBehaviour
{
	/// <summary>
	/// Two proxy cards swap places over 0.3 seconds. Card 0 shows the lineup card for mainPlayerID
	/// and moves to the sub card's spot, growing to 0.65. Card 1 shows the sub card and moves to
	/// the main slot, shrinking to 0.45. If a card is not found, its start position stays the zero
	/// vector. With bManager, slot 11 holds the manager card, and manager cards are built from card
	/// codes instead of PlayerInfo.
	/// </summary>
	public void StartChangePlayerCardSlotTween(long mainPlayerID, long subPlayerID, bool bManager = false)
	{
		Vector3 mainCardPosition = new Vector3();
		Vector3 subCardPosition = new Vector3();
		Vector3 smallScale = new Vector3(0.45f, 0.45f, 1f);
		Vector3 bigScale = new Vector3(0.65f, 0.65f, 1f);
		if (!bManager)
		{
			// Only lineup slots 0 to 10 are searched here; slot 11 is handled by the bManager
			// branch.
			for (int i = 0; i < 11; i++)
			{
				if (SelectionPlayerScript.PlayerCardID[i] == mainPlayerID)
				{
					GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(mainPlayerID);
					if (myPlayerCardInfo != null)
					{
						CardBaseObject0_for_ChangeMoveTween.gameObject.SetActive(true);
						CardBaseObject0_for_ChangeMoveTween.MakePlayerCard(myPlayerCardInfo, ChangeUniform);
						mainCardPosition = SelectionPlayerScript.GetPlayerCard_Root(i).transform.position;
					}
					break;
				}
			}
			GameManager.PlayerInfo myPlayerCardInfo2 = GameManager.Instance.GetMyPlayerCardInfo(subPlayerID);
			if (myPlayerCardInfo2 != null)
			{
				CardBaseObject1_for_ChangeMoveTween.gameObject.SetActive(true);
				CardBaseObject1_for_ChangeMoveTween.MakePlayerCard(myPlayerCardInfo2, ChangeUniform);
				subCardPosition = AllPlayerScript.GetPlayerCardPosition(subPlayerID);
				// The real sub card is hidden while its proxy flies, and
				// EndChangePlayerCardSlotTween shows it again.
				AllPlayerScript.ShowCard(subPlayerID, false);
			}
		}
		else
		{
			if (SelectionPlayerScript.PlayerCardID[11] == mainPlayerID)
			{
				CardBaseObject0_for_ChangeMoveTween.gameObject.SetActive(true);
				CardBaseObject0_for_ChangeMoveTween.MakeManagerCard(SelectionPlayerScript.PlayerCardCode[11]);
				mainCardPosition = SelectionPlayerScript.GetPlayerCard_Root(11).transform.position;
			}
			GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(subPlayerID);
			if (myManagerCardInfo != null)
			{
				CardBaseObject1_for_ChangeMoveTween.gameObject.SetActive(true);
				CardBaseObject1_for_ChangeMoveTween.MakeManagerCard(AllPlayerScript.GetPlayerCardCode(subPlayerID));
				subCardPosition = AllPlayerScript.GetPlayerCardPosition(subPlayerID);
				AllPlayerScript.ShowCard(subPlayerID, false);
			}
		}
		// Stopping any running tweens first lets a second swap started mid-animation restart from
		// clean positions instead of blending with the old tween.
		iTween.Stop(CardBaseObject0_for_ChangeMoveTween.gameObject);
		iTween.Stop(CardBaseObject1_for_ChangeMoveTween.gameObject);
		CardBaseObject0_for_ChangeMoveTween.transform.position = mainCardPosition;
		CardBaseObject1_for_ChangeMoveTween.transform.position = subCardPosition;
		// Target z is forced to 0, so both proxies end on the same depth plane whatever the z of
		// the source slots.
		iTween.MoveTo(CardBaseObject0_for_ChangeMoveTween.gameObject, iTween.Hash("position", new Vector3(subCardPosition.x, subCardPosition.y, 0f), "time", 0.3f, "easetype", "easeOutQuint", "islocal", false));
		// Only this tween has an oncomplete, and iTween sends EndChangePlayerCardSlotTween to this
		// gameObject. Both moves use the same 0.3s time, so this one tween marks the end of the
		// whole swap.
		iTween.MoveTo(CardBaseObject1_for_ChangeMoveTween.gameObject, iTween.Hash("position", new Vector3(mainCardPosition.x, mainCardPosition.y, 0f), "time", 0.3f, "easetype", "easeOutQuint", "islocal", false, "oncomplete", "EndChangePlayerCardSlotTween", "oncompletetarget", gameObject));
		iTween.ScaleTo(CardBaseObject0_for_ChangeMoveTween.gameObject, iTween.Hash("scale", bigScale, "time", 0.3f, "easetype", "easeOutQuint"));
		iTween.ScaleTo(CardBaseObject1_for_ChangeMoveTween.gameObject, iTween.Hash("scale", smallScale, "time", 0.3f, "easetype", "easeOutQuint"));
		if (TutorialManager.Instance.isRunning() && Tutorial.Instance.category == Tutorial.Category.MANAGEMENT)
		{
			// The delay matches the 0.3s tween time, so the tutorial advances once the swap
			// animation has finished.
			StartCoroutine("DelayedTutorialProgress", 0.3f);
		}
		SoundManager.Instance.PlaySound(1005);
	}

	private IEnumerator DelayedTutorialProgress(float delay)
	{
		yield return new WaitForSeconds(delay);
		Tutorial.Instance.Progress();
	}

	/// <summary>
	/// Completes a swap using MainPlayerIndex_for_ChangeMoveTween,
	/// SubPlayerIndex_for_ChangeMoveTween and bManagerChange. These must already hold the swap's
	/// values when the tween completes, because the IDs passed to StartChangePlayerCardSlotTween
	/// are not kept.
	/// </summary>
	public void EndChangePlayerCardSlotTween()
	{
		AllPlayerScript.RemoveShowNewSpritePlayerCard(SubPlayerIndex_for_ChangeMoveTween);
		if (!bManagerChange)
		{
			ChangePlayerCardSlot(MainPlayerIndex_for_ChangeMoveTween, SubPlayerIndex_for_ChangeMoveTween);
			if (SelectionPlayerScript != null)
			{
				SelectionPlayerScript.UpdatePositionMatchingEmotion();
				SelectionPlayerScript.UpdateAllEmblem();
			}
		}
		else
		{
			// Manager swaps skip the position-matching and emblem refresh of the lineup, which
			// only the player branch above performs.
			ChangeManagerCardSlot(MainPlayerIndex_for_ChangeMoveTween, SubPlayerIndex_for_ChangeMoveTween);
		}
		CardBaseObject0_for_ChangeMoveTween.gameObject.SetActive(false);
		CardBaseObject1_for_ChangeMoveTween.gameObject.SetActive(false);
		// The proxies are hidden before the real cards are shown again, so there is no frame where
		// a card shows twice.
		SelectionPlayerScript.ShowPlayerCardRoot(true, MainPlayerIndex_for_ChangeMoveTween);
		AllPlayerScript.ShowCard(SubPlayerIndex_for_ChangeMoveTween, true);
		if (bCheckLeaderChange)
		{
			AllPlayerScript.ApplySubPlayerListChange();
		}
		UpdateEmblemForPlayerChange(MainPlayerIndex_for_ChangeMoveTween, SubPlayerIndex_for_ChangeMoveTween);
		// Resetting to -1 and clearing bCheckLeaderChange leaves no stale swap state for the next
		// tween's completion.
		MainPlayerIndex_for_ChangeMoveTween = -1;
		SubPlayerIndex_for_ChangeMoveTween = -1;
		bCheckLeaderChange = false;
	}

	private void UpdateEmblemForPlayerChange(int mainSlotIndex, int subSlotIndex)
	{
		SelectionPlayerScript.UpdateEmblemForPlayerChange(mainSlotIndex);
		AllPlayerScript.UpdateEmblemForPlayerChange(subSlotIndex);
	}

	/// <summary>
	/// Returns true only when both cards are goalkeepers or neither is. Any missing PlayerInfo,
	/// table origin info or position string returns false. Example: GK with CB gives false, CM with
	/// WF gives true. The bManager parameter is not read.
	/// </summary>
	private bool CheckChangablePosition(long Player1ID, long Player2ID, bool bManager = false)
	{
		GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(Player1ID);
		GameManager.PlayerInfo myPlayerCardInfo2 = GameManager.Instance.GetMyPlayerCardInfo(Player2ID);
		if (myPlayerCardInfo == null || myPlayerCardInfo2 == null)
		{
			return false;
		}
		if (myPlayerCardInfo.tableOriginCardInfo == null || myPlayerCardInfo2.tableOriginCardInfo == null)
		{
			return false;
		}
		if (myPlayerCardInfo.tableOriginCardInfo.position == null || myPlayerCardInfo2.tableOriginCardInfo.position == null)
		{
			return false;
		}
		if (myPlayerCardInfo.tableOriginCardInfo.position.CompareTo("GK") == 0)
		{
			if (myPlayerCardInfo2.tableOriginCardInfo.position.CompareTo("GK") == 0)
			{
				return true;
			}
			return false;
		}
		if (myPlayerCardInfo2.tableOriginCardInfo.position.CompareTo("GK") == 0)
		{
			if (myPlayerCardInfo.tableOriginCardInfo.position.CompareTo("GK") == 0)
			{
				return true;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Uses the same goalkeeper rule as CheckChangablePosition: two outfield players or two "GK"
	/// cards can be compared, and a mix returns false. Unlike that method, only missing PlayerInfo
	/// is checked before the position strings are read.
	/// </summary>
	public bool CheckCanCompare(long id1, long id2)
	{
		GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id1);
		GameManager.PlayerInfo myPlayerCardInfo2 = GameManager.Instance.GetMyPlayerCardInfo(id2);
		if (myPlayerCardInfo == null || myPlayerCardInfo2 == null)
		{
			return false;
		}
		string position = myPlayerCardInfo.tableOriginCardInfo.position;
		string position2 = myPlayerCardInfo2.tableOriginCardInfo.position;
		if (position.CompareTo("GK") != 0 && position2.CompareTo("GK") != 0)
		{
			return true;
		}
		if (position.CompareTo("GK") == 0 && position2.CompareTo("GK") == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Slot numbers are converted to server numbering: lineup index 11 (the manager) becomes 0, and
	/// indexes 0 to 10 become 1 to 11. For example, srcPlayerIndex 4 gives SrcSlotIndex 5. Target
	/// ID and code come from the saved deck slot, not the current lineup.
	/// </summary>
	private void SaveChangeMainPlayerCardInfo(int srcPlayerIndex, int targetPlayerIndex, long srcPlayerCardID, int srcPlayerCardCode)
	{
		CardSlotChangeData cardSlotChangeData = new CardSlotChangeData();
		if (srcPlayerIndex == 11)
		{
			cardSlotChangeData.SrcSlotIndex = 0;
		}
		else
		{
			cardSlotChangeData.SrcSlotIndex = srcPlayerIndex + 1;
		}
		cardSlotChangeData.SrcCardID = srcPlayerCardID;
		cardSlotChangeData.SrcCardCode = srcPlayerCardCode;
		if (targetPlayerIndex == 11)
		{
			cardSlotChangeData.TargetSlotIndex = 0;
		}
		else
		{
			cardSlotChangeData.TargetSlotIndex = targetPlayerIndex + 1;
		}
		cardSlotChangeData.TargetCardID = SelectionPlayerScript.GetCurrentPlayerDeckSlotSavedID(targetPlayerIndex);
		cardSlotChangeData.TargetCardCode = SelectionPlayerScript.GetCurrentPlayerDeckSlotSavedCode(targetPlayerIndex);
	}

	private void SaveChangePlayerCardInfo(int targetPlayerIndex, int srcPlayerIndex, long targetPlayerCardID, int targetPlayerCardCode, long srcPlayerCardID, int srcPlayerCardCode)
	{
		CardSlotChangeData cardSlotChangeData = new CardSlotChangeData();
		// SrcSlotIndex -1 marks a source card that comes from outside the lineup.
		cardSlotChangeData.SrcSlotIndex = -1;
		cardSlotChangeData.SrcCardID = srcPlayerCardID;
		cardSlotChangeData.SrcCardCode = srcPlayerCardCode;
		if (targetPlayerIndex == 11)
		{
			cardSlotChangeData.TargetSlotIndex = 0;
		}
		else
		{
			cardSlotChangeData.TargetSlotIndex = targetPlayerIndex + 1;
		}
		cardSlotChangeData.TargetCardID = SelectionPlayerScript.GetCurrentPlayerDeckSlotSavedID(targetPlayerIndex);
		cardSlotChangeData.TargetCardCode = SelectionPlayerScript.GetCurrentPlayerDeckSlotSavedCode(targetPlayerIndex);
	}

	/// <summary>
	/// Starts the save-and-exit chain. It does nothing outside the TEAM_MANAGING scene or for exit
	/// type HERE. If the cost check reports an overage, it shows the cost warning with the over
	/// amount and the limit, disables the top bar collider, and stops without saving.
	/// </summary>
	public void ExitTeamManagingProcess(TeamManagingExitType exit, bool bShowLoadingPanel = true)
	{
		if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING)
		{
			return;
		}
		if (exit == TeamManagingExitType.HERE)
		{
			return;
		}
		int costOverMultiDeckSlotIndex = -1;
		int overCost = 0;
		if (!CheckAllMultiDeckCostLimit(ref costOverMultiDeckSlotIndex, ref overCost))
		{
			CostWarning_Panel.gameObject.SetActive(true);
			CostWarningOver_Label.text = overCost.ToString();
			CostWarningMax_Label.text = "(" + GameManager.Instance.myLimitCost.v + ")";
			GameManager.Instance.topBarMenu.boxCollider.enabled = false;
			return;
		}
		// ExitType must be stored before the request chain starts, because Exit reads it only
		// after both server responses and the card-lock request have returned.
		ExitType = exit;
		// Passing exit = true makes NetChangePlayerResult go to ExitPreProcess instead of a
		// callback. The -1 and 0 arguments mean no level-up player, no leader change and no added
		// ability.
		UpdateChangeData(SelectionPlayerScript.PlayerCardID, -1L, -1, 0, true);
		if (bShowLoadingPanel)
		{
			SceneManager.Instance.OpenBaseLoadingPanel();
		}
	}

	/// <summary>
	/// Compares all 12 slots (11 players plus the manager at index 11) with the saved deck. It
	/// returns true at the first difference.
	/// </summary>
	public bool CheckSlotChange()
	{
		for (int i = 0; i < 12; i++)
		{
			if (SelectionPlayerScript.PlayerCardID[i] != SelectionPlayerScript.GetCurrentPlayerDeckSlotSavedID(i))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true when owned players plus managers plus addCount would exceed the slot limit plus
	/// 12. Example: limit 100, 105 players, 6 managers and addCount 2 give 113 &gt; 112, so true.
	/// With addCount 1 the total is 112, which is allowed.
	/// </summary>
	public bool CheckMaxPlayerSlot(int addCount)
	{
		int playerCount = GameManager.Instance.myAllPlayerCardMap.Count;
		int managerCount = GameManager.Instance.myAllManagerCardMap.Count;
		int totalCount = playerCount + managerCount + addCount;
		if (totalCount <= GameManager.Instance.myLimitPlayerSlot.v + 12)
		{
			return false;
		}
		return true;
	}

	public void SetChangeDataResultTeamPower(int teamPower)
	{
		TeamPower_forChangeData = teamPower;
	}

	public int GetChangeDataResultTeamPower()
	{
		return TeamPower_forChangeData;
	}

	/// <summary>
	/// Sends the team-stat request and stores everything the later steps of the chain read from
	/// fields. tempPlayerID must hold 11 or 12 IDs: the first 11 are read unconditionally, and a
	/// 12th is taken as the manager. changeLeaderSlotIndex outside 0 to 10 means no leader change.
	/// </summary>
	public void UpdateChangeData(long[] tempPlayerID, long levelupPlayerID, int changeLeaderSlotIndex, int totalAddAbilityForlLevelup, bool exit, NetManager.CallBackFunc lastCallBackFunc = null)
	{
		if (0 <= changeLeaderSlotIndex && changeLeaderSlotIndex <= 10)
		{
			ChangeInLeaderID_forChangeData = tempPlayerID[changeLeaderSlotIndex];
			ChangeLeaderSlotIndex_forChangeData = changeLeaderSlotIndex;
		}
		else
		{
			ChangeInLeaderID_forChangeData = -1L;
			ChangeLeaderSlotIndex_forChangeData = -1;
		}
		PlayerCardID_forChangeData = new long[12];
		int playerCount = tempPlayerID.Length;
		for (int i = 0; i < playerCount; i++)
		{
			PlayerCardID_forChangeData[i] = tempPlayerID[i];
		}
		// With only 11 IDs given, the manager is taken from the current lineup so index 11 is
		// always filled.
		if (playerCount == 11)
		{
			PlayerCardID_forChangeData[11] = SelectionPlayerScript.PlayerCardID[11];
		}
		// The set deck is reset to 0 only when a leader change happens and
		// CheckAllPlayerDeactiveSetDeck returns true for the new lineup.
		if (0 <= changeLeaderSlotIndex && changeLeaderSlotIndex <= 10 && CheckAllPlayerDeactiveSetDeck(PlayerCardID_forChangeData))
		{
			ChangeSetDeck = 0;
		}
		LevelupPlayerID_forChangeData = levelupPlayerID;
		CompleteUpdateChangeDataFunc = lastCallBackFunc;
		bExit_forChangeData = exit;
		TotalAddAbility = totalAddAbilityForlLevelup;
		GameManager.PlayerInfo[] playerInfos = new GameManager.PlayerInfo[11];
		for (int j = 0; j < 11; j++)
		{
			playerInfos[j] = GameManager.Instance.GetMyPlayerCardInfo(tempPlayerID[j]);
		}
		GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID_forChangeData[11]);
		// Without a manager card, no team power can be computed, so no request is sent and the
		// chain stops here with no server call pending.
		if (myManagerCardInfo == null)
		{
			return;
		}
		int teamPowerForTeamManaging = GameManager.Instance.GetTeamPowerForTeamManaging(playerInfos, TotalAddAbility, ChangeFormation, myManagerCardInfo.tableOriginCardInfo.index, myManagerCardInfo.activeSkillCount, ChangeUniform, ChangeShoes, ChangeMask, ChangeMaskLevel, ChangeSetDeck);
		NetManager.Instance.ChangeTeamStatRequest(new NetManager.CallBackFunc(ChangeTeamStatDataResult), ChangeFormationIndex, ChangeSetDeck, ChangeManagerSetDeck, ChangeShoes, ChangeUniform, ChangeMask, teamPowerForTeamManaging, SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex(), MultiSetDeckManager.Instance.ActiveMultiSetDeckCodeList);
		// Sets bWaitServerReceive; ChangeTeamStatDataResult clears it before moving on.
		WaitServerRecv("ChangeTeamStatRequest");
	}

	/// <summary>
	/// Only on success does it copy the Change* values into the Saved* values for the current deck
	/// slot. On failure nothing is saved and the chain stops.
	/// </summary>
	private void ChangeTeamStatDataResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			SavedManagerDeckFormationIndex[SelectionPlayerScript.CurrentPlayerDeckSlotIndex] = ChangeFormationIndex;
			SavedSetDeckIndex[SelectionPlayerScript.CurrentPlayerDeckSlotIndex] = ChangeSetDeck;
			SavedManagerSetDeckIndex[SelectionPlayerScript.CurrentPlayerDeckSlotIndex] = ChangeManagerSetDeck;
			SavedShoesDeckCode = ChangeShoes;
			SavedUniformDeckCode = ChangeUniform;
			SavedMaskDeckCode = ChangeMask;
			MultiSetDeckManager.Instance.ApplyChangeDeckData();
			// Must run before UpdateChangePlayerData, which returns early while bWaitServerReceive
			// is still set.
			CompleteServerRecv("ChangeTeamStatRequest");
			UpdateChangePlayerData();
			GameManager.Instance.UpdateMyLeaderboardScore();
		}
	}

	/// <summary>
	/// Builds the card codes sent with the lineup: table indexes for players 0 to 10 and for the
	/// manager at 11. A slot with ID 0 logs an error and aborts before any request is sent.
	/// </summary>
	private void UpdateChangePlayerData()
	{
		PlayerCardCode_forChangeData = new int[12];
		for (int i = 0; i < 11; i++)
		{
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID_forChangeData[i]);
			if (myPlayerCardInfo != null)
			{
				PlayerCardCode_forChangeData[i] = myPlayerCardInfo.tableOriginCardInfo.index;
			}
			if (PlayerCardID_forChangeData[i] == 0L)
			{
				Debug.Log("Error!!!!!!!!!!!    :    Player Card Slot [" + i + "] , " + SelectionPlayerScript.PlayerCardID[i]);
				return;
			}
		}
		GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID_forChangeData[11]);
		if (myManagerCardInfo != null)
		{
			PlayerCardCode_forChangeData[11] = myManagerCardInfo.tableOriginCardInfo.index;
		}
		// While another request is still pending, only the code array is refreshed and no new
		// request is sent.
		if (bWaitServerReceive)
		{
			return;
		}
		GameManager.PlayerInfo[] playerInfos = new GameManager.PlayerInfo[11];
		for (int j = 0; j < 11; j++)
		{
			playerInfos[j] = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID_forChangeData[j]);
		}
		GameManager.ManagerInfo myManagerCardInfo2 = GameManager.Instance.GetMyManagerCardInfo(PlayerCardID_forChangeData[11]);
		if (myManagerCardInfo2 == null)
		{
			return;
		}
		int teamPowerForTeamManaging = GameManager.Instance.GetTeamPowerForTeamManaging(playerInfos, TotalAddAbility, ChangeFormation, myManagerCardInfo2.tableOriginCardInfo.index, myManagerCardInfo2.activeSkillCount, ChangeUniform, ChangeShoes, ChangeMask, ChangeMaskLevel, ChangeSetDeck);
		int formation = 0;
		GameManager.ManagerCardTable managerTableData = GameManager.Instance.GetManagerTableData(myManagerCardInfo2.tableOriginCardInfo.index);
		if (managerTableData != null)
		{
			// ChangeFormationIndex 0 selects the manager's formation_1, and any other value
			// selects formation_2. If there is no table row, formation stays 0.
			formation = ((ChangeFormationIndex != 0) ? managerTableData.formation_2 : managerTableData.formation_1);
		}
		float organizationChart = GameManager.Instance.GetOrganizationChart(formation, PlayerCardCode_forChangeData);
		float averageAbility = GameManager.Instance.GetAverageAbility(ChangeInLeaderID_forChangeData);
		// Leader ability is the floored average: for example, 78.9 is sent as 78.
		int leaderAbility = Mathf.FloorToInt(averageAbility);
		NetManager.Instance.ChangePlayerRequest(new NetManager.CallBackFunc(NetChangePlayerResult), organizationChart, ChangeFormationIndex, PlayerCardID_forChangeData, PlayerCardCode_forChangeData, SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex(), ChangeLeaderSlotIndex_forChangeData, leaderAbility, teamPowerForTeamManaging);
		WaitServerRecv("ChangePlayerRequest");
	}

	/// <summary>
	/// On success, it writes slot numbers in server numbering: lineup player index i - 1 gets
	/// slotIndex i (1 to 11), the manager in lineup slot 11 gets 0, and every other owned card gets
	/// -1. Slots are read from SelectionPlayerScript.PlayerCardID, not from the copy sent in the
	/// request.
	/// </summary>
	public void NetChangePlayerResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			foreach (KeyValuePair<long, object> item in GameManager.Instance.myAllPlayerCardMap)
			{
				GameManager.PlayerInfo playerInfo = item.Value as GameManager.PlayerInfo;
				bool bFound = false;
				for (int i = 1; i < 12; i++)
				{
					if (item.Key == SelectionPlayerScript.PlayerCardID[i - 1])
					{
						playerInfo.slotIndex = i;
						bFound = true;
						break;
					}
				}
				if (!bFound)
				{
					playerInfo.slotIndex = -1;
				}
			}
			GameManager.Instance.UpdateMyMultiDeck();
			foreach (KeyValuePair<long, object> managerEntry in GameManager.Instance.myAllManagerCardMap)
			{
				GameManager.ManagerInfo managerInfo = managerEntry.Value as GameManager.ManagerInfo;
				if (managerInfo != null)
				{
					if (managerEntry.Key == SelectionPlayerScript.PlayerCardID[11])
					{
						managerInfo.slotIndex = 0;
					}
					else
					{
						managerInfo.slotIndex = -1;
					}
				}
			}
			// A ChangeLeaderID of 0 leaves the stored representative player unchanged.
			if (ChangeLeaderID != 0L)
			{
				GameManager.Instance.representPlayerId.v = ChangeLeaderID;
			}
			CompleteServerRecv("ChangePlayer");
			ChangeLeaderSlot = -1;
			SelectionPlayerScript.UpdateTotalTeamPower();
			if (ChangeSetDeck == 0)
			{
				SelectionPlayerScript.PlayerDeckSlot_UpdateSetDeckCode(0);
			}
			// A callback is only run for non-exit saves. Exit saves, or saves with no callback,
			// continue to ExitPreProcess.
			if (!bExit_forChangeData && CompleteUpdateChangeDataFunc != null)
			{
				CompleteUpdateChangeDataFunc(bSuccess, resultValue);
			}
			else
			{
				ExitPreProcess();
			}
		}
	}

	public long[] GetUpdateChangeDataPlayerCardID()
	{
		return PlayerCardID_forChangeData;
	}

	public int[] GetUpdateChangeDataPlayerCardCode()
	{
		return PlayerCardCode_forChangeData;
	}

	/// <summary>
	/// Returns true if any team stat differs from its saved value for the current deck slot, or if
	/// the multi set deck manager reports changed deck data. The checks stop at the first
	/// difference.
	/// </summary>
	private bool CheckChangeTeamStat()
	{
		bool result = false;
		if (SavedManagerDeckFormationIndex[SelectionPlayerScript.CurrentPlayerDeckSlotIndex] != ChangeFormationIndex)
		{
			result = true;
		}
		else if (SavedSetDeckIndex[SelectionPlayerScript.CurrentPlayerDeckSlotIndex] != ChangeSetDeck)
		{
			result = true;
		}
		else if (SavedManagerSetDeckIndex[SelectionPlayerScript.CurrentPlayerDeckSlotIndex] != ChangeManagerSetDeck)
		{
			result = true;
		}
		else if (SavedShoesDeckCode != ChangeShoes)
		{
			result = true;
		}
		else if (SavedUniformDeckCode != ChangeUniform)
		{
			result = true;
		}
		else if (SavedMaskDeckCode != ChangeMask)
		{
			result = true;
		}
		else if (MultiSetDeckManager.Instance.IsChangeDeckData())
		{
			result = true;
		}
		return result;
	}

	private bool CheckAllMultiDeckCostLimit(ref int costOverMultiDeckSlotIndex, ref int overCost)
	{
		return true;
	}

	/// <summary>
	/// Exit runs only after the card-lock request made before leaving has returned.
	/// </summary>
	private void ExitPreProcess()
	{
		ChangeCardLockRequest_BeforeExit(new NetManager.CallBackFunc(Exit));
	}

	/// <summary>
	/// ActiveTeamCardDeckIndex is 1-based, so deck 1 reads list entry 0. Formation index 0 copies
	/// formation_1 and 1 copies formation_2; any other value leaves myTeamFormation unchanged. If
	/// there is no manager card info, the formation copy is skipped, but the set deck indexes and
	/// leader are still copied.
	/// </summary>
	private void SaveActiveMultiDeckSlotInfo()
	{
		int deckIndex = GameManager.Instance.ActiveTeamCardDeckIndex - 1;
		GameManager.Instance.myManagerDeckFormationIndex.v = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckIndex].nFormationIndex;
		long managerCardID = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckIndex].PlayerCardID[11];
		GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(managerCardID);
		if (myManagerCardInfo != null)
		{
			int index = myManagerCardInfo.tableOriginCardInfo.index;
			GameManager.ManagerCardTable managerTableData = GameManager.Instance.GetManagerTableData(index);
			if (GameManager.Instance.myManagerDeckFormationIndex.v == 0)
			{
				GameManager.Instance.myTeamFormation.v = managerTableData.formation_1;
			}
			else if (GameManager.Instance.myManagerDeckFormationIndex.v == 1)
			{
				GameManager.Instance.myTeamFormation.v = managerTableData.formation_2;
			}
		}
		GameManager.Instance.mySetDeckIndex.v = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckIndex].SetDeckIndex;
		GameManager.Instance.myManagerSetDeckIndex.v = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckIndex].ManagerSetDeckIndex;
		GameManager.Instance.representPlayerId.v = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckIndex].LeaderPlayerCardID;
	}

	/// <summary>
	/// Runs only on success. It saves the card lock list and the active deck, then navigates by
	/// ExitType. Afterwards ExitType is set back to HERE, so a repeated callback does not navigate
	/// twice.
	/// </summary>
	private void Exit(bool bSuccess, int retureValue)
	{
		if (bSuccess)
		{
			SaveChangeLastPlayerCardLockList();
			SaveActiveMultiDeckSlotInfo();
			switch (ExitType)
			{
			case TeamManagingExitType.HERE:
				return;
			case TeamManagingExitType.HOME:
				topBarMenuComp.CompleteCardSlotChangeData_GoToHome();
				break;
			case TeamManagingExitType.PREVSCENE:
				topBarMenuComp.GoToPrevScene();
				break;
			case TeamManagingExitType.GOLDCHARGE:
				GameManager.Instance.Go_ShopDirect(GameManager.Shop_Item_Type.Gold);
				break;
			case TeamManagingExitType.SHOP:
				topBarMenuComp.CompleteCardSlotChangeData_GoToShop();
				break;
			case TeamManagingExitType.UPDATEALLCONDITION:
				NetManager.Instance.RefreshPlayerConditionRequest(new NetManager.CallBackFunc(GameManager.Instance.NetRefreshPlayerConditionResult));
				break;
			}
			ExitType = TeamManagingExitType.HERE;
		}
	}

	/// <summary>
	/// Checks only lineup slots 0 to 10, so the manager ID in slot 11 never counts as a main
	/// player.
	/// </summary>
	public bool CheckMainPlayer(long id)
	{
		for (int i = 0; i < 11; i++)
		{
			if (SelectionPlayerScript.PlayerCardID[i] == id)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsGetRecordInfo(long id)
	{
		// BinarySearch needs the list to be sorted, so AddGetRecordInfo inserts each new ID at its
		// sorted position.
		int index = GameManager.Instance.RecvRecordKeyPlayerList.BinarySearch(id);
		if (index < 0)
		{
			return false;
		}
		return true;
	}

	public void AddGetRecordInfo(long id)
	{
		// A negative BinarySearch result is the bitwise complement of the insertion point, so
		// ~index keeps the list sorted. An ID already in the list is not added twice.
		int index = GameManager.Instance.RecvRecordKeyPlayerList.BinarySearch(id);
		if (index <= -1)
		{
			GameManager.Instance.RecvRecordKeyPlayerList.Insert(~index, id);
		}
	}

	public void RemoveGetRecordInfo(long id)
	{
		int index = GameManager.Instance.RecvRecordKeyPlayerList.BinarySearch(id);
		if (index > -1)
		{
			GameManager.Instance.RecvRecordKeyPlayerList.RemoveAt(index);
		}
	}

	/// <summary>
	/// bWaitServerReceive is set even when the loading panel or label is missing. Only the display
	/// depends on them.
	/// </summary>
	public void WaitServerRecv(string message = "")
	{
		if (Loading_Panel != null && LoadingPanelDebugMessage_Label != null)
		{
			Loading_Panel.gameObject.SetActive(true);
			LoadingPanelDebugMessage_Label.text = message + " 응답 대기 중";
		}
		bWaitServerReceive = true;
	}

	public void CompleteServerRecv(string message = "")
	{
		if (Loading_Panel != null && LoadingPanelDebugMessage_Label != null)
		{
			Loading_Panel.gameObject.SetActive(false);
			LoadingPanelDebugMessage_Label.text = message + " 응답 처리 완료";
		}
		bWaitServerReceive = false;
	}

	public void UpdateFormationTextInSelectionPlayer()
	{
		SelectionPlayerScript.SetFormationLabel(SelectionPlayerScript.GetFormationString(ChangeFormation));
	}

	/// <summary>
	/// Returns the match between a player's position and a slot's position as a percentage. The
	/// table is symmetric. Example: CF in a WF slot gives 0.9 * 100 = 90, and a goalkeeper in any
	/// outfield slot gives 10. An unknown position on either side also returns 10.
	/// </summary>
	public static float CalcPositionMatching(string playerPosition, string slotPosition)
	{
		float[,] matchingTable = new float[7, 7]
		{
			{
				1f,
				0.9f,
				0.8f,
				0.8f,
				0.6f,
				0.6f,
				0.1f
			},
			{
				0.9f,
				1f,
				0.8f,
				0.8f,
				0.6f,
				0.6f,
				0.1f
			},
			{
				0.8f,
				0.8f,
				1f,
				0.9f,
				0.6f,
				0.6f,
				0.1f
			},
			{
				0.8f,
				0.8f,
				0.9f,
				1f,
				0.6f,
				0.6f,
				0.1f
			},
			{
				0.6f,
				0.6f,
				0.8f,
				0.8f,
				1f,
				0.9f,
				0.1f
			},
			{
				0.6f,
				0.6f,
				0.8f,
				0.8f,
				0.9f,
				1f,
				0.1f
			},
			{
				0.1f,
				0.1f,
				0.1f,
				0.1f,
				0.1f,
				0.1f,
				1f
			}
		};
		string[] positions = new string[7]
		{
			"CF",
			"WF",
			"WM",
			"CM",
			"WB",
			"CB",
			"GK"
		};
		int playerIndex = -1;
		int slotIndex = -1;
		for (int i = 0; i < 7; i++)
		{
			if (positions[i].CompareTo(playerPosition) == 0)
			{
				playerIndex = i;
			}
			if (positions[i].CompareTo(slotPosition) == 0)
			{
				slotIndex = i;
			}
		}
		if (playerIndex < 0 || slotIndex < 0)
		{
			return 10f;
		}
		return matchingTable[playerIndex, slotIndex] * 100f;
	}

	/// <summary>
	/// Runs the countdown roughly once per second of Time.time. remainSeconds = 11 -
	/// ConditionUdateCountDown is clamped to 0 to 10. For example, count 3 shows 8. Once the count
	/// passes 11, the countdown flag is cleared and the screen goes home.
	/// </summary>
	private void UpdateConditionUpdateCountDown()
	{
		if (ConditionUdateCountDown > 11)
		{
			bConditionCountDownStart = false;
			topBarMenuComp.CompleteCardSlotChangeData_GoToHome();
		}
		if (Time.time - ConditionUpdateCountDownElapsedTime > 1f)
		{
			ConditionUdateCountDown++;
			int remainSeconds = 11 - ConditionUdateCountDown;
			if (remainSeconds < 0)
			{
				remainSeconds = 0;
			}
			else if (remainSeconds > 10)
			{
				remainSeconds = 10;
			}
			string message = $"{GameManager.Instance.GetLocalizationSystemTxt(1639)}\n{remainSeconds}";
			CommonPopupScript.SetText(message);
			ConditionUpdateCountDownElapsedTime = Time.time;
		}
	}

	/// <summary>
	/// If bWaitAbilityRedistribution is set, the countdown is deferred, and
	/// bReadyForceConditionUpdate stays true to mark that it is still due.
	/// </summary>
	public void UpdateMyAllPlayerCondition()
	{
		bReadyForceConditionUpdate = true;
		if (!bWaitAbilityRedistribution)
		{
			StartAllPlayerConditionUpdateCountDown();
		}
	}

	/// <summary>
	/// The popup's button is disabled for the countdown, so it can only end through
	/// UpdateConditionUpdateCountDown going home.
	/// </summary>
	public void StartAllPlayerConditionUpdateCountDown()
	{
		ConditionUdateCountDown = 0;
		ConditionUpdateCountDownStartTime = 0f;
		string localizationSystemTxt = GameManager.Instance.GetLocalizationSystemTxt(1639);
		CommonPopupScript.OpenWarning(GameManager.Instance.GetLocalizationSystemTxt(1638), localizationSystemTxt, GameManager.Instance.GetLocalizationSystemTxt(1619));
		CommonPopupScript.One_Button.isEnabled = false;
		bConditionCountDownStart = true;
		bReadyForceConditionUpdate = false;
	}

	/// <summary>
	/// A level at or above GetMaxLevel(grade) counts as maxed. For example, level 30 with a max of
	/// 30 returns true.
	/// </summary>
	public bool CheckMaxLevel(int grade, int level)
	{
		if (level >= GetMaxLevel(grade))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the uniqId of the first card found in the map's enumeration order that has reached
	/// its grade's max level and can still rise in grade (grade &lt; maxgrade). If there is none,
	/// it returns -1.
	/// </summary>
	public long FindEvolvablePlayer()
	{
		long result = -1L;
		foreach (KeyValuePair<long, object> item in GameManager.Instance.myAllPlayerCardMap)
		{
			GameManager.PlayerInfo playerInfo = item.Value as GameManager.PlayerInfo;
			int level = playerInfo.level;
			int grade = playerInfo.tableOriginCardInfo.grade;
			int maxgrade = playerInfo.tableOriginCardInfo.maxgrade;
			if (grade < maxgrade && CheckMaxLevel(grade, level))
			{
				result = playerInfo.uniqId;
				break;
			}
		}
		return result;
	}
}
