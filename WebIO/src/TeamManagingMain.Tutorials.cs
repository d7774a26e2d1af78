/*
 * Runs the team-management screen's side of several tutorials and keeps some per-card bookkeeping.
 * Each OnEnter...TutorialCut method gets a scene and cut number and either reshapes the UI (locks
 * list dragging, re-sorts lists, places a highlight hole and touch collider over a card) or sends
 * a tutorial reward request. Each reward request is paired with WaitServerRecv under a string key,
 * and the matching ...Result callback calls CompleteServerRecv with the same key and then moves
 * that tutorial category's property to a negative value. The class also tracks recent level-up
 * stats and level-up failure counts per card ID, and finishes ability redistribution, evolution
 * and leadership requests. Fields such as bAbilityRedistributeResult, evolutionEndType,
 * readerSkillEndType and saveCost are written by one method and read by a later one, so the calls
 * must happen in that order.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public partial class TeamManagingMain : MonoBehaviour {
	public delegate void CallBackFunc();

	/// <summary>
	/// NONE is 0 and the other members count upward in declaration order, and the blank line does
	/// not restart the count. Inserting a member therefore shifts the value of every member after
	/// it.
	/// </summary>
	public enum PopupType
	{
		NONE = 0,
		POTENTIALDEV,
		POTENTIALINIT,
		LEADERSHIPDEV,
		REDISTRIBUTEABILITY,
		LEVELUPLUCKY,
		COMBINELUCKY,
		COMBINEPRESERVE,
		CONDITIONRECOVERY,
		LEVELUPPRICESALE,
		COST_EXTEND,
		PLYAER_SLOT_EXTEND,
		ITEM_SLOT_EXTEND,
		EVOLUTION_MATERIAL,
		MASTER_EVOLUTION_MATERIAL_ITEM,
		MASTER_EVOLUTION_GOLD,

		LEVELUP_PLUSCARD,
		INIT_LEVELUP,
		INIT_LEVELUPPLUS,
		CUSTOM_RARE,
	}

	/// <summary>
	/// ClickCharge passes GOLDCHARGE to ExitTeamManagingProcess; HERE is 0 and the rest count
	/// upward in order.
	/// </summary>
	public enum TeamManagingExitType
	{
		HERE = 0,
		PREVSCENE,
		HOME,
		GOLDCHARGE,
		SHOP,
		UPDATEALLCONDITION,
	}

	void OnEnterManagementTutorialCut(int sceneNo, int cutNo)
	{
		// Runs for every cut, before any scene-specific handling.
		CheckTutorialUIActive(sceneNo, cutNo);

		if(sceneNo == 1) 
		{
			UIDraggablePanel allPlayerDraggablePanel = AllPlayerScript.ItemList_Panel.GetComponent<UIDraggablePanel>();

			// Dragging is turned off only on cut 1 and turned back on for every other cut of this
			// scene, so the list can't scroll while that cut points into it.
			allPlayerDraggablePanel.enabled = (cutNo != 1);

			if(cutNo == 0)
			{
				// The unconditional break means only the first entry the enumeration yields is
				// checked. If that card's ID is in myAllManagerCardMap, the list is re-sorted by
				// two button messages; an empty list does nothing.
				foreach(KeyValuePair<int, AllPlayer.ManagingPlayerCardData> pair in AllPlayerScript.SubPlayerDataList)
				{
					if(GameManager.Instance.myAllManagerCardMap.ContainsKey(pair.Value.ID))
					{
						AllPlayerScript.SendMessage("SortButtonDown");
						AllPlayerScript.SendMessage("PositionButtonDown");
					}
					break;
				}
			}
		}

		if(sceneNo == 2)
		{
			UIDraggablePanel allPlayerDraggablePanel = AllPlayerScript.ItemList_Panel.GetComponent<UIDraggablePanel>();

			// In scene 2 the list is locked on cut 2 instead, the cut that highlights a grid cell
			// below.
			allPlayerDraggablePanel.enabled = (cutNo != 2);

			if(cutNo == 0)
			{
				foreach(KeyValuePair<int, AllPlayer.ManagingPlayerCardData> pair in AllPlayerScript.SubPlayerDataList)
				{
					if(GameManager.Instance.myAllManagerCardMap.ContainsKey(pair.Value.ID))
					{
						AllPlayerScript.SendMessage("SortButtonDown");
						AllPlayerScript.SendMessage("PositionButtonDown");
					}
					break;
				}
			}
			else if(cutNo == 2)
			{
				// Finds the first sub-player whose code matches, by CheckSameNamePlayer, any of
				// deck codes 10 down to 0 (eleven slots), and keeps that entry's key as a grid
				// index.
				int tutorialIndex = -1;

				foreach(KeyValuePair<int, AllPlayer.ManagingPlayerCardData> pair in AllPlayerScript.SubPlayerDataList)
				{
					for(int k = 10; k >= 0; k--)
					{
						if(CheckSameNamePlayer(pair.Value.Code, SelectionPlayerScript.PlayerCardCode[k]))
						{
							tutorialIndex = pair.Key;
							break;
						}
					}

					if(tutorialIndex != -1)
						break;
				}

				// Only keys 0 to 2 are highlighted. No match (-1) or a larger key stops the scene
				// and sets the MANAGEMENT property to -1.
				if(tutorialIndex == -1 || tutorialIndex > 2)
				{
					Tutorial.Instance.StopScene();
					TutorialManager.Instance.SetProperty(Tutorial.Category.MANAGEMENT, -1);
				}
				else
				{
					float cellWidth = AllPlayerScript.Grid.cellWidth;
					float cellHeight = AllPlayerScript.Grid.cellHeight;

					// Column is index % 3 and row is index / 3, and rows go downward. For index 2
					// with cellWidth 150: x = 2*150 + 190 = 490, y = 0. Because index is at most 2
					// here, y is always 0.
					Vector2 pos = new Vector2(tutorialIndex % 3 * cellWidth + 190f, tutorialIndex / 3 * -cellHeight);
					Vector2 screenPos = Tutorial.ConvertToScreenPos(pos, true);
					Vector4 hole = new Vector4(screenPos.x, screenPos.y, 100f, 100f);

					GameManager.TutorialTable.Arrow arrow = new GameManager.TutorialTable.Arrow();
					// The finger arrow sits 20 units left of the cell centre, at 90 degrees, with
					// animation 0.
					arrow.position = new Vector2(screenPos.x - 20f, screenPos.y);
					arrow.angle = 90f;
					arrow.animation = 0;

					// The touchable rect is centred on the cell and has the cell's full size,
					// while the visual hole is a fixed 100 by 100.
					Rect collider = new Rect(screenPos.x - cellWidth * 0.5f, screenPos.y - cellHeight * 0.5f, cellWidth, cellHeight);

					Tutorial.Instance.SetBackground(1, hole);
					Tutorial.Instance.SetEmphasis(0, screenPos);
					Tutorial.Instance.SetFinger(0, arrow);
					Tutorial.Instance.SetCollider(Tutorial.Collision.HOLE, collider);
				}
			}
			else if(cutNo == 7)
			{
				// A result of -1 means no recommended position. In that case a localized warning
				// is shown, the scene is stopped, the receiver is cleared, MANAGEMENT is set to
				// -1, and the method returns before any hole is placed.
				int positionIndex = SelectionPlayerScript.GetFirstRecommendPlayerPositionIndex();

				if(positionIndex == -1)
				{
					CommonPopupScript.OpenWarning(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(1640), string.Empty, string.Empty, 1);
					Tutorial.Instance.StopScene();
					TutorialManager.Instance.ClearReceiver();
					TutorialManager.Instance.SetProperty(Tutorial.Category.MANAGEMENT, -1);
					return;
				}

				Vector3 pos = CalculateDeckCardPosition(positionIndex);
				Vector2 screenPos = Tutorial.ConvertToScreenPos(pos, true);
				Vector4 hole = new Vector4(screenPos.x, screenPos.y, 100f, 100f);

				Tutorial.Instance.SetBackground(1, hole);
				// The collider is 100 by 100 centred on the card, the same size as the hole.
				Tutorial.Instance.SetCollider(Tutorial.Collision.HOLE, new Rect(screenPos.x - 50f, screenPos.y - 50f, 100f, 100f));
			}
			else if(cutNo == 13)
			{
				// The final cut reports a custom analytics event through Adjust.
				Adjust.trackCustomEvent(AdjustEventType.TEAM_MANAGEMENT_TUTORIAL);
			}
		}
	}

	void OnEnterCoachTutorialCut(int sceneNo, int cutNo)
	{
		if(sceneNo == 2) 
		{
			if(cutNo == 2)
			{
				// CoachTutorialRewardResult completes the wait registered on the next line, and
				// the key strings in the two places must match.
				NetManager.Instance.TutorialRequest(CoachTutorialRewardResult, 9, 200000021);
				WaitServerRecv("CoachTutorialReward");
			}
			else if(cutNo == 3)
			{
				AllPlayerScript.SendMessage("PositionButtonDown");
				// Cut 3 re-sorts the list by position and then by sort index 7.
				AllPlayerScript.SendMessage("TypeSortButtonDownByIndex", 7);
			}
		}
	}

	void OnEnterSellTutorialCut (int sceneNo, int cutNo)
	{
		if(sceneNo == 1 && cutNo == 3)
		{
			// The reward is requested on scene 1, cut 3, and SellTutorialRewardResult closes the
			// "SellTutorialReward" wait.
			NetManager.Instance.TutorialRequest(SellTutorialRewardResult, 45, 100000797);
			WaitServerRecv("SellTutorialReward");
		}

		if(sceneNo == 2 && cutNo == 0)
		{
			// Scene 2, cut 0 sorts the list by recency and sort index 1.
			AllPlayerScript.SendMessage("RecentButtonDown");
			AllPlayerScript.SendMessage("TypeSortButtonDownByIndex", 1);
		}
	}

	private void SellTutorialRewardResult(bool success, int value)
	{
		// On failure nothing is done, so the wait is not completed and SELL_AND_INVENTORY keeps
		// its current value.
		if(success == true )
		{
			CompleteServerRecv("SellTutorialReward");
			TutorialManager.Instance.SetProperty(Tutorial.Category.SELL_AND_INVENTORY, -1);
		}
	}

	void OnEnterEquipmentTutorialCut(int sceneNo, int cutNo)
	{
		// Runs for every cut before the scene check.
		CheckTutorialUIActive(sceneNo, cutNo);

		if(sceneNo == 2)
		{
			if(cutNo == 0)
			{
				OpenItemPanel(true);

				// The panel is opened first so that ItemMainScript is ready to sort. Shoes sort
				// with 1, uniforms with 2, and any other type leaves the order as it is.
				GameManager.BaseItemCard.ITEM_TYPE type = SearchSuitableItem();

				if(type == GameManager.BaseItemCard.ITEM_TYPE.SHOES)
				{
					ItemMainScript.SortItems(1);
				}
				else if(type == GameManager.BaseItemCard.ITEM_TYPE.UNIFORM)
				{
					ItemMainScript.SortItems(2);
				}
			}
		}
	}

	/// <summary>
	/// Returns the playerIndex of the first formationMap entry that belongs to ChangeFormation and
	/// satisfies match, or -1 if none does. When several match, which one is returned depends on
	/// the map's enumeration order.
	/// </summary>
	public int FindDeckPlayerIndex(Predicate<int> match)
    {
        int retVal = -1;

		foreach(KeyValuePair<int, object> kv in GameManager.Instance.formationMap) 
        {
            GameManager.Formation deckPlayerInfo = kv.Value as GameManager.Formation;

            if(deckPlayerInfo.formation == ChangeFormation && match(deckPlayerInfo.playerIndex))
            {
                retVal = deckPlayerInfo.playerIndex;
                break;
            }
        }

        return retVal;
    }

	void OnEnterRefreshTutorialCut(int sceneNo, int cutNo)
	{
		TutorialManager tutorialManager = TutorialManager.Instance;

		if(sceneNo == 2)
		{
			if(cutNo==2)
			{
				GameManager gameMgr = GameManager.Instance;

				int tutorialIndex = -1;

				// Looks for the first deck slot whose card has condition 4. Only if no such slot
				// exists does it look for condition 3. For example, slot conditions [3, 4] give
				// index 1, because 4 is searched first.
				for(int i=0; i<gameMgr.myCardDeckId.Length; i++)
				{
					GameManager.PlayerInfo info = gameMgr.GetMyPlayerCardInfo(gameMgr.myCardDeckId[i]);

					if(info != null && info.condition == 4)
					{
						tutorialIndex = i;
						break;
					}
				}

				if(tutorialIndex == -1)
				{
					for(int i=0; i<gameMgr.myCardDeckId.Length; i++)
					{
						GameManager.PlayerInfo info = gameMgr.GetMyPlayerCardInfo(gameMgr.myCardDeckId[i]);

						if(info != null && info.condition == 3)
						{
							tutorialIndex = i;
							break;
						}
					}
				}

				// If neither condition is found, no hole or collider is set for this cut.
				if(tutorialIndex != -1)
				{
					Vector3 pos = CalculateDeckCardPosition(tutorialIndex);
					Vector2 screenPos = Tutorial.ConvertToScreenPos(pos, true);
					Vector4 hole = new Vector4(screenPos.x, screenPos.y, 100f, 100f);

					Tutorial.Instance.SetBackground(1, hole);
					Tutorial.Instance.SetCollider(Tutorial.Collision.HOLE, new Rect(screenPos.x - 50f, screenPos.y - 50f, 100f, 100f));
				}
			}
			else if (cutNo == 4)
			{
				// RefreshTutorialRewardResult completes "RefreshTutorialReward" and sets REFRESH
				// to -1.
				NetManager.Instance.TutorialRequest(RefreshTutorialRewardResult, 3, 400001);
				WaitServerRecv("RefreshTutorialReward");
			}
		}
	}

	/// <summary>
	/// Adds up the local positions of the selection panel, its PlayerCard_Panel child, that child's
	/// own PlayerCard_Panel child, and Panel_&lt;positionIndex&gt; (for example Panel_3). The
	/// result is the card's position in the space of the selection panel's parent, which matches
	/// the real position only if none of those transforms is rotated or scaled. Each named child
	/// must exist.
	/// </summary>
	Vector3 CalculateDeckCardPosition(int positionIndex)
	{
		Transform transform = SelectionPlayerScript.transform;

		Vector3 pos = transform.localPosition;

		transform = transform.Find("PlayerCard_Panel");

		pos += transform.localPosition;

		transform = transform.Find("PlayerCard_Panel");

		pos += transform.localPosition;

		transform = transform.Find("Panel_" + positionIndex);

		pos += transform.localPosition;

		return pos;
	}

	void CostWarningBuyButtondown()
	{
		// Opens the use-item popup in cost-extend mode, then hides the cost warning.
		OpenUseItemPopup(true);
		UseItemPopupScript.OpenCostExtend();

		CostWarning_Panel.gameObject.SetActive(false);
	}

	void CostWarningCancelButtondown()
	{
		CostWarning_Panel.gameObject.SetActive(false);
	}

	public void OnEnterCombineTutorialCut(int sceneNo, int cutNo)
	{
	}

	public void OnEndCombineTutorialScene(int sceneNo)
	{
		// Scenes 0 to 2 chain straight into the next COMBINE scene. Scene 3 or later restores the
		// list sort and ends the category.
		if(sceneNo < 3)
		{
			TutorialManager.Instance.StartScene(Tutorial.Category.COMBINE, sceneNo+1);
		}
		else
		{
			// The index comes from PrevSortType, so its integer value must be 0 to 7. Values 3 and
			// 4 both map to GradeButtonDown.
			string[] methodName = {"ClubButtonDown", "NationButtonDown", "CostButtonDown", "GradeButtonDown", "GradeButtonDown", "LevelUpLevelButtonDown", "PositionButtonDown", "RecentButtonDown"};

			AllPlayerScript.SendMessage(methodName[(int)PrevSortType]);

			TutorialManager.Instance.SetProperty(Tutorial.Category.COMBINE, -1);
		}

	}

	void onClick_BuyingItemShowOK()
	{
		// Shows the selection panel's speech again and hides the buying-item panel.
		SelectionPlayerScript.ShowSpeech(true);
		buyingItemShowPanel.gameObject.SetActive(false);
	}

	public void RedistributeAbilityRequestResult(bool bSuccess, int resultValue)
	{
		if(bSuccess == true )
		{
			// On success, one redistribution item is removed from the local item list before the
			// UI is updated.
			GameManager.Instance.DeleteMyItemCard(UseItemPopup.AbilityRedistributeItemCode, 1);

			Instance.CompleteServerRecv("WebReqRedistributeAbility");


			// This must be set before RedistributeAbilityProcess runs, because that method
			// branches on it.
			bAbilityRedistributeResult = bSuccess;
			
			// The card ID comes from the level-up popup, or else from the evolution popup; if
			// neither flag is set it stays -1.
			long playerID = -1;
			if (bPlayerLevelUp)
			{
				playerID = PlayerLevelUpPopupScript.SelectCardID;
			}
			else if (bPlayerEvolution)
			{
				playerID = PlayerEvolutionPopupScript.SelectCardID;
			}


			// Types 1 and 3 open a fresh result popup through RedistributeAbilityProcess. Types 0
			// and 2 update the result popup already shown and play its effect.
			if(AbilityRedistributeType == 1 || AbilityRedistributeType == 3)
			{
				RedistributeAbilityProcess();
			}
			else
			{
				LevelupResultPopupScript.SetAbilityChange();
				
				LevelupResultPopupScript.RedistributeEffectStart();
			}

			// Types 0 and 1 work on level-up stats, and types 2 and 3 on plus stats. The saved
			// "recent" entry for the card is dropped so it is not shown again.
			if(AbilityRedistributeType == 0 || AbilityRedistributeType == 1) // 레벨업 스탯
			{
				TeamManagingMain.Instance.DeleteRecentLevelupStat(false, playerID);
			}
			else if(AbilityRedistributeType == 2 || AbilityRedistributeType == 3) // 플러스 스탯
			{
				TeamManagingMain.Instance.DeleteRecentLevelupStat(true, playerID);
			}

			// A value of -3 is what StrengthenReward2Result sets. In that case the STRENGTHEN
			// tutorial continues at scene 5, and the category is then marked -1.
			int tutorial_property = TutorialManager.Instance.GetProperty(Tutorial.Category.STRENGTHEN);
			if(tutorial_property == -3)
			{
				TutorialManager.Instance.StartScene(Tutorial.Category.STRENGTHEN, 5);
				TutorialManager.Instance.SetProperty(Tutorial.Category.STRENGTHEN, -1);
			}	
		}
	}

	/// <summary>
	/// Works out the card ID the same way RedistributeAbilityRequestResult does, so the same popup
	/// flags must still be set when this runs.
	/// </summary>
	public void RedistributeAbilityProcess()
	{
		long playerID = -1;
		if (bPlayerLevelUp)
		{
			playerID = PlayerLevelUpPopupScript.SelectCardID;
		}
		else if (bPlayerEvolution)
		{
			playerID = PlayerEvolutionPopupScript.SelectCardID;
		}
		
		if( bAbilityRedistributeResult == true )
		{
			GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(playerID);

			if(info != null)
			{
				OpenLevelupResultPopup(true);
				// The popup is set up in goalkeeper mode when the card's table position is "GK".
				LevelupResultPopupScript.Initialize((info.tableOriginCardInfo.position == "GK"), 0);
				if(AbilityRedistributeType == 0 || AbilityRedistributeType == 1)
				{
					LevelupResultPopupScript.Set( playerID );
				}
				else if(AbilityRedistributeType == 2 || AbilityRedistributeType == 3)
				{
					LevelupResultPopupScript.SetPlus( playerID );
					
				}
				if( bPlayerLevelUp == true)
				{
					PlayerLevelUpPopupScript.SetPlayerCardAbilityLabel();
				}
			}
			
			// Stats are stored as shoot, dribble, defensive, passing, speed, catch, stamina. This
			// order differs from SaveRecentLevelupStat's order, so the two arrays can't be
			// compared index by index.
			int[] resStat = new int[7];
			if(info != null && (AbilityRedistributeType == 0 || AbilityRedistributeType == 1))
			{
				// info is read here only when the card was found.
				resStat[0] = (int)info.add_shoot_ability.v;
				resStat[1] = (int)info.add_dribble_ability.v;
				resStat[2] = (int)info.add_defensive_ability.v;
				resStat[3] = (int)info.add_passing_ability.v;
				resStat[4] = (int)info.add_speed_ability.v;
				resStat[5] = (int)info.add_catch_ability.v;
				resStat[6] = (int)info.add_stamina_ability.v;
				FenretoLogManager.Instance.AbilityReDistribution(AbilityRedistributeType, playerID ,UseItemPopup.AbilityRedistributeItemCode, LevelupResultPopupScript.GetBeforeAddAbility(), resStat);
			}
			else if(info != null && (AbilityRedistributeType == 2 || AbilityRedistributeType == 3))
			{
				resStat[0] = (int)info.plus_add_shoot_ability.v;
				resStat[1] = (int)info.plus_add_dribble_ability.v;
				resStat[2] = (int)info.plus_add_defensive_ability.v;
				resStat[3] = (int)info.plus_add_passing_ability.v;
				resStat[4] = (int)info.plus_add_speed_ability.v;
				resStat[5] = (int)info.plus_add_catch_ability.v;
				resStat[6] = (int)info.plus_add_stamina_ability.v;
				FenretoLogManager.Instance.AbilityReDistribution(AbilityRedistributeType, playerID ,UseItemPopup.AbilityRedistributeItemCode, LevelupResultPopupScript.GetBeforeAddAbility(), resStat);
			}
		}
		else
		{
			// If the redistribution failed, the log gets card 0 and the pre-change abilities as
			// both the before and after values.
			FenretoLogManager.Instance.AbilityReDistribution(AbilityRedistributeType, 0 ,UseItemPopup.AbilityRedistributeItemCode, LevelupResultPopupScript.GetBeforeAddAbility(), LevelupResultPopupScript.GetBeforeAddAbility());
		}
	}

	void ClickCharge()
	{
		// Touch is blocked before leaving the screen for gold charging.
		TouchBlock(true);

		ExitTeamManagingProcess(TeamManagingExitType.GOLDCHARGE, true);
	}

	/// <summary>
	/// Adds up remainCount over every item card entry with this code. For example, stacks of 3 and
	/// 5 give 8; a code with no entries gives 0.
	/// </summary>
	public int GetItemTotalCount(int itemCode)
	{
		int count = 0;

		foreach(GameManager.ItemCardInfo info in GameManager.Instance.myAllItemCardList)
		{
			if(info.itemCard.GetItemCode() == itemCode)
			{
				count += info.remainCount;
			}
		}

		return count;
	}

	/// <summary>
	/// isPlus chooses between the plus-stat list and the level-up stat list, and the method does a
	/// linear scan by card ID.
	/// </summary>
	public bool IsSavedRecentLevelupStat(bool isPlus, long id)
	{
		if(isPlus == false)
		{
			foreach (KeyValuePair<long, int[]> obj in RecentLevelupStatList) 
			{
				if ( obj.Key == id)
				{
					return true;
				}
			}
		}
		else
		{
			foreach (KeyValuePair<long, int[]> obj in RecentPlusLevelupStatList) 
			{
				if ( obj.Key == id)
				{
					return true;
				}
			}
		}

		return false;
	}

	public void GetSavedRecentLevelupStat(bool isPlus, long id, out int[] stat)
	{
		// If no entry is found, the caller gets a new all-zero array of seven. If one is found,
		// the stored array itself is returned, so writing to it changes the saved entry.
		stat = new int[7];
		
		if(isPlus == false)
		{
			foreach (KeyValuePair<long, int[]> obj in RecentLevelupStatList) 
			{
				if ( obj.Key == id)
				{
					stat = obj.Value;
				}
			}
		}
		else
		{
			foreach (KeyValuePair<long, int[]> obj in RecentPlusLevelupStatList) 
			{
				if ( obj.Key == id)
				{
					stat = obj.Value;
				}
			}
		}
	}

	/// <summary>
	/// The first save for an ID wins. A later call with the same ID returns early, and that early
	/// return also keeps Add from running twice for one key.
	/// </summary>
	public void SaveRecentLevelupStat(bool isPlus, long id, int _catch,	int _defence,int _dribble,int _pass,int _shoot,	int _speed,	int _strength)
	{
		
		if(isPlus == false)
		{
			foreach (KeyValuePair<long, int[]> obj in RecentLevelupStatList) 
			{
				if ( obj.Key == id)
				{
					return;
				}
			}
		}
		else
		{
			foreach (KeyValuePair<long, int[]> obj in RecentPlusLevelupStatList) 
			{
				if ( obj.Key == id)
				{
					return;
				}
			}
		}
		
		int[] value = new int[7];
		
		// Stored order is catch, defence, dribble, pass, shoot, speed, strength at indices 0 to 6.
		value[0] = _catch;
		value[1] = _defence;
		value[2] = _dribble;
		value[3] = _pass;
		value[4] = _shoot;
		value[5] = _speed;
		value[6] = _strength;

		if(isPlus == false)
		{
			RecentLevelupStatList.Add(id, value);
		}
		else
		{
			RecentPlusLevelupStatList.Add(id, value);
		}
	}

	/// <summary>
	/// Called after a redistribution so that the card's saved recent stats are discarded.
	/// </summary>
	public void DeleteRecentLevelupStat(bool isPlus, long id)
	{
		if(isPlus == false)
		{
			RecentLevelupStatList.Remove(id);
		}
		else
		{
			RecentPlusLevelupStatList.Remove(id);
		}
	}

	/// <summary>
	/// Returns -1 when there is no entry, which is different from a stored count of 0.
	/// </summary>
	public int GetLevelUpFailCount(long id)
	{	
		foreach (KeyValuePair<long, int> obj in LevelUpFailCountList)
		{	
			if ( obj.Key == id)
			{	
				return obj.Value;
			}
		}

		return -1;
	}

	/// <summary>
	/// A duplicate ID shows a red warning naming this method and keeps the existing count.
	/// </summary>
	public void Add_LevelUpFaildCountPlayer(long id, int failCount)
	{	
		foreach (KeyValuePair<long, int> obj in LevelUpFailCountList)
		{	
			if ( obj.Key == id)
			{	
				CommonPopupScript.OpenWarning("[ff0000]Add_LevelUpFaildCountPlayer[-]", string.Empty,string.Empty, string.Empty, 1);
				return;
			}
		}

		LevelUpFailCountList.Add(id, failCount);
	}
	
	/// <summary>
	/// Increments by removing the entry and adding it again; for example, 2 becomes 3. A stored
	/// value of -1 looks the same as a missing entry and causes the warning.
	/// </summary>
	public void Update_LevelUpFailCount(long id)
	{	
		int failCount = -1;
		foreach (KeyValuePair<long, int> obj in LevelUpFailCountList)
		{	
			if ( obj.Key == id)
			{	
				failCount = obj.Value;
				break;
			}
		}
		if(failCount == -1)
		{
			CommonPopupScript.OpenWarning("[ff0000]Update_LevelUpFailCount[-]", string.Empty,string.Empty, string.Empty, 1);
			return;
		}

		LevelUpFailCountList.Remove(id);
		LevelUpFailCountList.Add(id, failCount + 1);
	}
	
	/// <summary>
	/// Resets the count to 0 only for an ID that already has an entry; otherwise it shows a
	/// warning.
	/// </summary>
	public void Init_LevelUpFailCount(long id)
	{	
		bool isSuccessRemove = LevelUpFailCountList.Remove(id);
		if(isSuccessRemove)
		{
			LevelUpFailCountList.Add(id, 0);
		}
		else
		{
			CommonPopupScript.OpenWarning("[ff0000]Init_LevelUpFailCount[-]", string.Empty,string.Empty, string.Empty, 1);
		}
	}

	public void Delete_RecieceLevelUpFailCountPlayer(long id)
	{	
		LevelUpFailCountList.Remove(id);
	}

	void OnEnterSuitabilityTutorialCut(int sceneNo, int cutNo)
	{
		if(sceneNo == 2)
		{
			if(cutNo==0)
			{
				GameManager gameMgr = GameManager.Instance;
				// If a player is found, a click on that card is simulated with the card's
				// GameObject. Otherwise the scene is stopped.
				int tutorial_index = FindUnsuitablePositionPlayer();
				if(tutorial_index != -1)
				{
					GameObject go = SelectionPlayerScript.GetPlayerCardObject(tutorial_index);
					SelectionPlayerScript.SendMessage("PlayerCardClicked", go);
				}
				else
				{
					Tutorial.Instance.StopScene();
				}
			}
		}
	}

	public void OnEnterPotentialTutorialCut(int sceneNo, int cutNo)
	{
		if(sceneNo == 1)
		{
			if(cutNo==6)
			{
				// The wait is registered before the request here, and PotentialRewardResult
				// completes it.
				WaitServerRecv("PotentialTutorialReward");
				NetManager.Instance.TutorialRequest(PotentialRewardResult, 6, 400003);
			}
		}
	}

	public void PotentialRewardResult( bool success, int value)
	{
		if(success == true )
		{
			CompleteServerRecv("PotentialTutorialReward");
			// Besides moving POTENTIAL to -2, the popup's potential-development data is refreshed.
			TutorialManager.Instance.SetProperty(Tutorial.Category.POTENTIAL, -2);
			UseItemPopupScript.UpdatePotenDevOpenData();
		}
	}	

	void OnEnterFriendshipTutorialCut(int sceneNo, int cutNo)
	{
		CheckTutorialUIActive(sceneNo, cutNo);
		
		if(sceneNo == 1) 
		{
			UIDraggablePanel allPlayerDraggablePanel = AllPlayerScript.ItemList_Panel.GetComponent<UIDraggablePanel>();
			
			// Dragging is locked only on cut 4 of scene 1.
			allPlayerDraggablePanel.enabled = (cutNo != 4);
		}
	}

	public void RefreshTutorialRewardResult( bool success, int resultValue)
	{
		if(success == true )
		{
			CompleteServerRecv("RefreshTutorialReward");
			TutorialManager.Instance.SetProperty(Tutorial.Category.REFRESH, -1);
		}
	}

	void CombineTutorialReward1Result(bool success, int value)
	{
		if(success == true)
		{
			CompleteServerRecv("CombineTutorialReward1");
			// The COMBINE reward callbacks move the property to -2 and then -3; the second one
			// also opens the combine-lucky popup.
			TutorialManager.Instance.SetProperty(Tutorial.Category.COMBINE, -2);
		}
	}

	void CombineTutorialReward2Result(bool success, int value)
	{
		if(success == true)
		{
			CompleteServerRecv("CombineTutorialReward2");
			TutorialManager.Instance.SetProperty(Tutorial.Category.COMBINE, -3);
			UseItemPopupScript.OpenCombineLucky();
		}
	}

	public void AddCombineRewardCardsToAllPlayerPanel(List<long> rewardPlayerIds, bool manager)
	{
		// Nothing happens outside the team-managing scene. Inside it, every card is added first,
		// and the list change is applied once at the end.
		if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			foreach(long id in rewardPlayerIds)
			{
				AllPlayerScript.AddCard(id, manager);
			}

			AllPlayerScript.ApplySubPlayerListChange();
		}
	}

	void CoachTutorialRewardResult(bool success, int value)
	{
		if(success == true )
		{
			CompleteServerRecv("CoachTutorialReward");
			TutorialManager.Instance.SetProperty(Tutorial.Category.COACH, -1);
		}
	}

	public void RequestStrengthenTutorialReward(int rewardNo)
	{
		// Skipped entirely while bWaitServerReceive is true. A rewardNo other than 1 to 3 also
		// sends nothing.
		if(bWaitServerReceive == false)
		{
			if(rewardNo == 1)
			{
				WaitServerRecv("StrengthenTutorialReward1");
				NetManager.Instance.TutorialRequest(StrengthenReward1Result, 7, 100000797);
			}
			else if(rewardNo == 2)
			{
				WaitServerRecv("StrengthenTutorialReward2");
				NetManager.Instance.TutorialRequest(StrengthenReward2Result, 4, 400005);
			}
			else if(rewardNo == 3)
			{
				WaitServerRecv("StrengthenTutorialReward3");
				NetManager.Instance.TutorialRequest(StrengthenReward3Result, 5, 500002);
			}
		}
	}

	/// <summary>
	/// Every field starts at -1, which stands for "no slot" or "no card".
	/// </summary>
	public class CardSlotChangeData
	{
		public int	SrcSlotIndex;
		public long SrcCardID;
		public int	SrcCardCode;

		public int	TargetSlotIndex;
		public long TargetCardID;
		public int	TargetCardCode;

		public CardSlotChangeData()
		{
			SrcSlotIndex = -1;
			TargetSlotIndex = -1;
            SrcCardID = -1;
			TargetCardID = -1;
			SrcCardCode = -1;
			TargetCardCode = -1;
		}
	}

	void OnEnterStrengthenTutorialCut(int sceneNo, int cutNo)
	{
		Debug.Log("팀강화 튜토리얼 - 신 " + sceneNo + " 컷 " + cutNo);

		TutorialManager tutorialManager = TutorialManager.Instance;

		if(sceneNo == 3)
		{
			// Cuts 4, 7 and 15 of scene 3 request rewards 1, 2 and 3. Their callbacks set
			// STRENGTHEN to -2, -3 and -4 in turn.
			if(cutNo == 4)
			{
				RequestStrengthenTutorialReward(1);
			}

			if(cutNo == 7)
			{
				RequestStrengthenTutorialReward(2);
			}

			if(cutNo == 15)
			{
				RequestStrengthenTutorialReward(3);
			}
		}
	}

	void StrengthenReward1Result(bool success, int value)
	{
		if(success == true )
		{
			CompleteServerRecv("StrengthenTutorialReward1");

			TutorialManager.Instance.SetProperty(Tutorial.Category.STRENGTHEN, -2);
		}
	}

	void StrengthenReward2Result(bool success, int value)
	{
		if(success == true )
		{
			CompleteServerRecv("StrengthenTutorialReward2");

			TutorialManager.Instance.SetProperty(Tutorial.Category.STRENGTHEN, -3);
		}
	}

	void StrengthenReward3Result(bool success, int value)
	{
		if(success == true )
		{
			CompleteServerRecv("StrengthenTutorialReward3");

			TutorialManager.Instance.SetProperty(Tutorial.Category.STRENGTHEN, -4);
		}
	}

	public void OnEnterEvolutionTutorialCut(int sceneNo, int cutNo)
	{
		if(sceneNo == 1)
		{
			if(cutNo == 1)
			{
				// The search runs only if the detail popup doesn't exist or is hidden, so
				// re-entering the cut does not reopen it.
				if((CardDetail == null || !CardDetail.gameObject.activeSelf) )
				{
					long targetPlayerId = FindEvolvablePlayer();

					if(targetPlayerId != -1)
					{
						OpenCardDetailPopup(true);

						// The index is -1 when the player is not in the deck.
						int playerDeckIndex = Array.FindIndex(GameManager.Instance.myCardDeckId, (long id)=>{ return id == targetPlayerId; } );

						CardDetail.OpenPlayerCardDetail(targetPlayerId, playerDeckIndex, true);
					}
				}
			}
		}
	}

	public void EvolutionEnd(long playerCardID, int nType = 0, int nCost = 0)
	{
		GameManager.PlayerInfo cardInfo = GameManager.Instance.GetMyPlayerCardInfo( playerCardID );

		// An unknown card returns before any wait is registered or request is sent.
		if( cardInfo == null ) return;

		WaitServerRecv("WebReqGradeUpPlayerEndByExp");

		NetManager.Instance.PlayerCardGradeUpEndRequestByExp(EvolutionEndResult, nType, playerCardID, cardInfo);

		// Saved for SetEvolutionCardData, which logs them later. saveCost is shared with
		// ReaderSkillEnd, so the most recent of the two calls wins.
		evolutionEndType = nType;
		saveCost = nCost;
	}

	public void EvolutionEndResult(bool bSuccess, int resultValue)
	{
		// On success the top bar and player list are refreshed, selection marks are cleared, all
		// popups are closed, and a sound is played.
		if(bSuccess == true )
		{
			CompleteServerRecv("WebReqGradeUpPlayerEndByExp");
			
			topBarMenuComp.UpdateAll();
			
            AllPlayerScript.DeleteAllSelectCheckSprite();
            AllPlayerScript.DeleteSelectingText();
            AllPlayerScript.RefreshAllPlayerList();
			
			CloseAllPopupPanel();

			SoundManager.Instance.PlaySound(1380);
		}
	}

	public void SetEvolutionCardData(long id, int newCardCode)
	{
		GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo( id );
		
		if( info == null ) return;

		// Logs the type and cost stored by the latest EvolutionEnd together with the new card
		// code.
		FenretoLogManager.Instance.PlayerGradeUpEnd_Global(id, evolutionEndType, saveCost, newCardCode);
	}

	public void ReaderSkillEnd( long  CardID, int nType = 0, int nCost = 0)
	{	
		GameManager.ManagerInfo cardInfo = GameManager.Instance.GetMyManagerCardInfo( CardID );
		
		if( cardInfo == null )	return;	
		
		WaitServerRecv("UpdatePotentialRequestEndbyExp");
		
		// Sends the manager card's table index, -1, the type, and the server index of the current
		// deck slot.
		NetManager.Instance.UpdatePotentialRequestEndbyExp(ReaderSkillEndResult, CardID, cardInfo.tableOriginCardInfo.index, -1, nType, Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex());

		readerSkillEndType = nType;
		saveCost = nCost;
	}

	public void ReaderSkillEndResult(bool bSuccess, int resultValue)
	{
		if(bSuccess == true )
		{
			CompleteServerRecv("UpdatePotentialRequestEndbyExp");
			
			topBarMenuComp.UpdateAll();
			
			AllPlayerScript.RefreshAllPlayerList();
			
			SoundManager.Instance.PlaySound(1381);
		}
	}
	

	public void SetReaderSkillCardData(long id)
	{
		GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo( id );
		
		if(info == null)
			return;

		// Logs the type and cost stored by ReaderSkillEnd together with the card's current active
		// skill count.
		FenretoLogManager.Instance.LeaderShipDevEnd_Global(id, readerSkillEndType, saveCost, info.activeSkillCount);
	}
}
