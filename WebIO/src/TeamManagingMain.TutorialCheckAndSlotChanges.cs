/*
 * Runs tutorial launching and the swapping of cards between the starting lineup
 * (SelectionPlayerScript) and the roster (AllPlayerScript) on the team-management screen.
 * CheckTutorial starts at most one tutorial per call, taking categories in a fixed priority order
 * and binding that category's callbacks on TutorialManager before the scene starts. A
 * roster-to-lineup swap goes TryChangePlayerCardSlot, then CheckChangePlayerCardSlot, then
 * StartChangePlayerCardSlot. A lineup-to-lineup swap goes TryChangeMainPlayerCardSlot, then
 * StartChangeMainPlayerCardSlotTween, then EndChangeMainPlayerCardSlotTween, then
 * ChangeMainPlayerCardSlot. Between a request and its completion, the slot pair is held in
 * MainPlayerIndex_for_ChangeMoveTween and SubPlayerIndex_for_ChangeMoveTween, and
 * bCheckLeaderChange records whether the leader moves. Client slots are 0–10 for players and 11
 * for the manager; server slots are 0 for the manager and 1–11 for players.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class TeamManagingMain : MonoBehaviour 
{
	/// <summary>
	/// Returns true only when it started a tutorial. Nothing is checked while a tutorial is already
	/// running. Otherwise the branches are tried top to bottom, and the first one whose condition
	/// holds is the only one launched.
	/// </summary>
	bool	CheckTutorial()
	{
		bool	bLauched = false;
		TutorialManager tutorialMgr = TutorialManager.Instance;
		if(tutorialMgr.isRunning() == false)
		{
			// MANAGEMENT also needs at least one owned card that AllPlayerScript reports as a
			// substitute.
			if(tutorialMgr.isLaunchable(Tutorial.Category.MANAGEMENT) && ExistAnySubstitute())
			{
				tutorialMgr.ClearReceiver();
				tutorialMgr.afterEnterCut = OnEnterManagementTutorialCut;
				// When scene 1 ends, scene 2 of the same category starts, chaining the two scenes.
				// Any other scene number ending does nothing here.
				tutorialMgr.onEndScene = sceneNo =>{
					if(sceneNo == 1)
						tutorialMgr.StartScene(Tutorial.Category.MANAGEMENT, 2);
				};

				// The category's property is set to -1 and completion is requested at launch,
				// before scene 1 plays, not when the scenes end.
				TutorialManager.Instance.SetProperty(Tutorial.Category.MANAGEMENT, -1);
				Tutorial.RequestTutorialComplete(Tutorial.Category.MANAGEMENT);
				tutorialMgr.StartScene(Tutorial.Category.MANAGEMENT, 1);
				bLauched = true;
			}
			else if(tutorialMgr.GetProperty(Tutorial.Category.STRENGTHEN) == 1)
			{
				tutorialMgr.ClearReceiver();
				tutorialMgr.onEndScene = Tutorial.Receiver.OnEndStrengthenTutorialScene;
				tutorialMgr.afterEnterCut = OnEnterStrengthenTutorialCut;
				tutorialMgr.StartScene(Tutorial.Category.STRENGTHEN, 2);
				bLauched = true;
			}
			else if(tutorialMgr.isLaunchable(Tutorial.Category.COACH))
			{
				tutorialMgr.afterEnterCut = OnEnterCoachTutorialCut;
				tutorialMgr.onEndScene = Tutorial.Receiver.OnEndCoachTutorialScene;
				tutorialMgr.StartScene(Tutorial.Category.COACH);

				bLauched = true;
			}
			else if(tutorialMgr.isLaunchable(Tutorial.Category.REFRESH))
			{
				tutorialMgr.ClearReceiver();
				tutorialMgr.afterEnterCut = OnEnterRefreshTutorialCut;
				tutorialMgr.onEndScene = Tutorial.Receiver.OnEndRefreshTutorialScene;
				tutorialMgr.StartScene(Tutorial.Category.REFRESH);
				bLauched = true;
			}
			else if(tutorialMgr.isLaunchable(Tutorial.Category.SUITABILITY))
			{
				tutorialMgr.ClearReceiver();
				tutorialMgr.onEndScene = Tutorial.Receiver.OnEndSuitablityTutorialScene;
				tutorialMgr.afterEnterCut = OnEnterSuitabilityTutorialCut;
				tutorialMgr.StartScene(Tutorial.Category.SUITABILITY);
				bLauched = true;
			}
				else if(tutorialMgr.isLaunchable(Tutorial.Category.EVOLUTION))
			{
				// EVOLUTION binds no callbacks. Its property is set to -1 right after the scene
				// starts.
				tutorialMgr.ClearReceiver();
				tutorialMgr.StartScene(Tutorial.Category.EVOLUTION);
				tutorialMgr.SetProperty(Tutorial.Category.EVOLUTION, -1);

				// With no network the progress is saved locally; otherwise it is sent to the
				// server with a null callback.
				if(Application.internetReachability == NetworkReachability.NotReachable)
					tutorialMgr.SaveInfo(Tutorial.Category.EVOLUTION);
				else
					NetManager.Instance.TutorialRequest(null, (int)Tutorial.Category.EVOLUTION, 0);
				
				bLauched = true;
			}
			else if(tutorialMgr.isLaunchable(Tutorial.Category.MULTIDECK))
			{
				tutorialMgr.ClearReceiver();
				// MULTIDECK and SELL_AND_INVENTORY are started through Tutorial.Instance rather
				// than through tutorialMgr.
				Tutorial.Instance.StartScene(Tutorial.Category.MULTIDECK);
				bLauched = true;
			}
			else if(tutorialMgr.isLaunchable(Tutorial.Category.SELL_AND_INVENTORY))
			{
				tutorialMgr.ClearReceiver();
				tutorialMgr.onEndScene = Tutorial.Receiver.OnEndSellTutorialScene;
				tutorialMgr.afterEnterCut = OnEnterSellTutorialCut;
				Tutorial.Instance.StartScene(Tutorial.Category.SELL_AND_INVENTORY);
				bLauched = true;
			}
		}
		return bLauched;
	}

	/// <summary>
	/// Returns true at the first owned card ID that AllPlayerScript reports as a substitute. It
	/// returns false for an empty card map.
	/// </summary>
	bool	ExistAnySubstitute()
	{
		foreach(long cardID in GameManager.Instance.myAllPlayerCardMap.Keys)
		{
			if(AllPlayerScript.IsSubPlayer(cardID))
				return	true;
		}	
		
		return	false;
	}

	/// <summary>
	/// Looks only at the first entry of SubPlayerDataList and returns false when that entry is a
	/// manager card or when no card info is found for its ID. With an empty list, the lookup runs
	/// with ID -1.
	/// </summary>
	bool	CheckDeckForManagementTutorial()
	{
		GameManager gameMgr = GameManager.Instance;
		long substituteID = -1;		
		foreach(AllPlayer.ManagingPlayerCardData playerCardData in AllPlayerScript.SubPlayerDataList.Values)
		{
			if(playerCardData.bManager == false)
			{				
				substituteID = playerCardData.ID;
			}
			else
				return	false;
			
			// This break limits the loop to the first value in the dictionary's enumeration order.
			break;
		}

		GameManager.PlayerInfo substituteInfo = gameMgr.GetMyPlayerCardInfo(substituteID);
		if(substituteInfo==null)
			return false;
		
		GameManager.PlayerCard substituteCard = substituteInfo.tableOriginCardInfo;

		int targetDeckIndex = gameMgr.ActiveTeamCardDeckIndex - 1;
		GameManager.PlayerDeckSlotInfo deckInfo = gameMgr.MyTeamCardDeckList_forTeamManaging[targetDeckIndex];

		return	true;
	}

	/// <summary>
	/// Walks owned items in list order and returns the type of the first uniform, shoes, mask or
	/// ball item whose code matches none of ChangeShoes, ChangeUniform, ChangeMask and ChangeBall.
	/// Returns NONE when no item qualifies.
	/// </summary>
	GameManager.BaseItemCard.ITEM_TYPE	SearchSuitableItem()
	{
		foreach(GameManager.ItemCardInfo ci in GameManager.Instance.myAllItemCardList)
		{
			GameManager.BaseItemCard.ITEM_TYPE	itemType = ci.itemCard.baseItemType;
			if(itemType == GameManager.BaseItemCard.ITEM_TYPE.UNIFORM || itemType == GameManager.BaseItemCard.ITEM_TYPE.SHOES || itemType == GameManager.BaseItemCard.ITEM_TYPE.MASK || itemType == GameManager.BaseItemCard.ITEM_TYPE.BALL)
			{
				int	itemCode = ci.itemCard.GetItemCode();
				if(itemCode != ChangeShoes && itemCode != ChangeUniform && itemCode != ChangeMask && itemCode != ChangeBall)
					return	itemType;
			}
		}

		return	GameManager.BaseItemCard.ITEM_TYPE.NONE;
	}

	int	FindBadConditionDeckPlayer()
	{
		int	index = -1;
		// Indices 0–10 are the eleven lineup slots in client numbering.
		for(int i=0; i<11; i++)
		{
			GameManager.PlayerInfo pci = GameManager.Instance.GetDeckPlayerCardInfo(i);
			// Returns the first lineup slot whose condition value is above 2, or -1; an empty slot
			// is passed over.
			if(pci != null && pci.condition > 2)
			{
				index = i;
				break;
			}
		}

		return	index;
	}

	/// <summary>
	/// Returns the first lineup slot whose player's position match rate in the current formation is
	/// below 0.8, or -1 if there is none. For example, with slots 0–2 at or above 0.8 and slot 3 at
	/// 0.75, it returns 3. Empty slots are skipped.
	/// </summary>
	int	FindUnsuitablePositionPlayer()
	{
		int	index = -1;
		GameManager gameMgr = GameManager.Instance;
		for(int i=0; i<11; i++)
		{
			GameManager.PlayerInfo pci = gameMgr.GetDeckPlayerCardInfo(i);
			if(pci != null)
			{
				int originIndex = pci.tableOriginCardInfo.index;
				if(gameMgr.GetPlayerPositionMatchingRate(originIndex, i, gameMgr.myTeamFormation.v) < 0.8f)
				{
					index = i;
					break;
				}
			}
		}

		return	index;
	}

	/// <summary>
	/// Turns off all eight selection-action modes at once, so no action mode stays armed.
	/// </summary>
	public void ResetPlayerSelectAction()
	{
		bPlayerCompare = false;
		bPlayerChange = false;
		bPlayerLoan = false;
		bPlayerLevelUp = false;
		bPlayerEvolution = false;
		bPlayerCombine = false;
		bManagerChange= false;
		bCardSell = false;
	}



	/// <summary>
	/// Only a successful response sets bRecvRecordKeyPlayer. A failure leaves the flag as it was.
	/// </summary>
	public void NetKeyPlayerRecordResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			CompleteServerRecv("KeyPlayerRecord 성공");
			GameManager.Instance.bRecvRecordKeyPlayer = true;
		}
	}

	/// <summary>
	/// Examples: client 0 maps to server 1, client 10 to 11, and client 11 (manager) to 0. Any
	/// value outside 0–11 gives -1.
	/// </summary>
	public static int 	GetPlayerServerSlotIndex(int clientSlotIndex)
	{
		//클라이언트 : 0~10(선수) , 11(감독)
		//서버 : 0(감독),  1~11(선수)
		if(0 <= clientSlotIndex && clientSlotIndex <= 10)
			return clientSlotIndex + 1;
		if(clientSlotIndex == 11)
			return 0;

		return -1;
	}
	
	/// <summary>
	/// Inverse of GetPlayerServerSlotIndex: server 1 maps to client 0, 11 to 10, and 0 to 11. Other
	/// values give -1, so valid indices round-trip through both methods.
	/// </summary>
	public static int GetPlayerClientSlotIndex(int serverSlotIndex)
	{
		//클라이언트 : 0~10(선수) , 11(감독)
		//서버 : 0(감독),  1~11(선수)
		if(1 <= serverSlotIndex && serverSlotIndex<=11)
			return serverSlotIndex - 1;
		if(serverSlotIndex == 0)
			return 11;
		
		return -1;
	}
	
	/// <summary>
	/// Returns -1 when there is no lineup script, as well as whatever the script returns when
	/// nothing is selected.
	/// </summary>
	public int GetSelectMainPlayerIndex()
	{	
		if(SelectionPlayerScript != null)
			return SelectionPlayerScript.GetSelectedCardIndex();
		return -1;
	}

	public int GetSelectSubPlayerIndex()
	{
		if(AllPlayerScript != null)
			return AllPlayerScript.GetSelectedCardIndex();
		return -1;
	}

	/// <summary>
	/// Each side is cleared independently, so a missing script on one side does not stop the other
	/// from being cleared.
	/// </summary>
	public void ClearRecommendCard()
	{
		if (AllPlayerScript != null)
		{
			AllPlayerScript.ClearRecommendCard();
		}

		if (SelectionPlayerScript != null)
		{
			SelectionPlayerScript.ClearRecommendCard();
		}
	}
	
	public void ClearSelectionCard()
	{
		if (AllPlayerScript != null)
		{
			AllPlayerScript.ClearSelectedCardIndex();
		}
		
		if (SelectionPlayerScript != null)
		{
			SelectionPlayerScript.ClearSelectedCardIndex();
		}
	}

	/// <summary>
	/// Accepts only the manager slot (11) on the lineup side, and only a roster entry that exists
	/// and is a manager card. The pair is stored for the tween's completion, and the tween starts
	/// with its final argument set to true.
	/// </summary>
	public void TryChangeManagerCardSlot(int mainManagerIndex, int subManagerIndex)
	{
		if( mainManagerIndex != 11)
			return;
		long mainManagerID = SelectionPlayerScript.PlayerCardID[mainManagerIndex];
		int mainManagerCode = SelectionPlayerScript.PlayerCardCode[mainManagerIndex];
		AllPlayer.ManagingPlayerCardData subManagerData = null;
		
		AllPlayerScript.SubPlayerDataList.TryGetValue(subManagerIndex, out subManagerData);
		if(subManagerData==null || subManagerData.bManager==false)
			return;
		
		long subPlayerID = subManagerData.ID;
		int subPlayerCode = subManagerData.Code;			
		
		MainPlayerIndex_for_ChangeMoveTween = mainManagerIndex;
		SubPlayerIndex_for_ChangeMoveTween = subManagerIndex;
		StartChangePlayerCardSlotTween(mainManagerID, subPlayerID, true);
	}

	/// <summary>
	/// The manager IDs and codes are swapped and saved even when no manager table data exists for
	/// the incoming code. Only the formation switch and the view refresh depend on that table data.
	/// </summary>
	public void ChangeManagerCardSlot(int mainManagerIndex, int subManagerIndex)
	{
		long mainManagerID = SelectionPlayerScript.PlayerCardID[mainManagerIndex];
		int mainManagerCode = SelectionPlayerScript.PlayerCardCode[mainManagerIndex];
		AllPlayer.ManagingPlayerCardData subManagerData = null;
		
		AllPlayerScript.SubPlayerDataList.TryGetValue(subManagerIndex, out subManagerData);
		if(subManagerData==null || subManagerData.bManager==false)
			return;
		
		long subPlayerID = subManagerData.ID;
		int subPlayerCode = subManagerData.Code;			
		
		SelectionPlayerScript.ChangeManagerCardData(mainManagerIndex, subPlayerID, subPlayerCode);
		AllPlayerScript.ChangeManagerCardData(subManagerIndex, mainManagerID, mainManagerCode);

		SaveChangePlayerCardInfo(mainManagerIndex, subManagerIndex, mainManagerID, mainManagerCode, subPlayerID, subPlayerCode);

		GameManager.ManagerCardTable managerData = GameManager.Instance.GetManagerTableData(subPlayerCode);
		if(managerData != null)
		{
			// The new manager's formation_1 becomes the working formation. The deck's formation
			// index and ChangeFormationIndex are both reset to 0 with it.
			ChangeFormation = managerData.formation_1;
			GameManager.Instance.MyTeamCardDeckList_forTeamManaging[SelectionPlayerScript.CurrentPlayerDeckSlotIndex].nFormationIndex = 0;
			SelectionPlayerScript.SetPlayerCardOnPosition(ChangeFormation, true);
			UpdateFormationTextInSelectionPlayer();
			SetDeckManager.Instance.UpdateAllSetDeck();

			SelectionPlayerScript.UpdateSetDeck(ChangeSetDeck);
			AllPlayerScript.UpdateAllPlayerCardLock();
			AllPlayerScript.UpdateAllNewSprite();
			MultiSetDeckManager.Instance.UpdateDeck();
			ChangeFormationIndex = 0;
			SelectionPlayerScript.SetSlotPositionData(ChangeFormation);
			SelectionPlayerScript.UpdatePositionMatchingEmotion();
			SelectionPlayerScript.UpdateAllEmblem();
			bManagerChange = false;
			Instance.ClearRecommendCard();
			SelectionPlayerScript.UpdateOrganizationChart();
			SelectionPlayerScript.UpdateTotalTeamPower();
		}
	}

	
	/// <summary>
	/// Recommendation and change state is cleared before any check, so a same-slot or rejected
	/// request still leaves change mode off.
	/// </summary>
	public void TryChangeMainPlayerCardSlot(int playerIndex1, int playerIndex2)
	{
		bPlayerChange = false;
		SelectionPlayerScript.ClearRecommendCard();
		AllPlayerScript.ClearRecommendCard();

		// 같은 위치 선수정보면 바로 리턴
		if(playerIndex1 == playerIndex2)
			return;
		
		if(CheckChangablePosition(SelectionPlayerScript.PlayerCardID[playerIndex1], SelectionPlayerScript.PlayerCardID[playerIndex2], false) == true)	// 바꿀 수 있는 포지션한가?
		{
			MainPlayerIndex_for_ChangeMoveTween = playerIndex1;
			SubPlayerIndex_for_ChangeMoveTween = playerIndex2;

			// If either card is representPlayerId, the flag makes ChangeMainPlayerCardSlot call
			// SetChangeLeader once the data swap is done.
			if(SelectionPlayerScript.PlayerCardID[playerIndex1] == GameManager.Instance.representPlayerId.v
			|| SelectionPlayerScript.PlayerCardID[playerIndex2] == GameManager.Instance.representPlayerId.v)
				bCheckLeaderChange = true;
			else
				bCheckLeaderChange = false;
			
			StartChangeMainPlayerCardSlotTween(playerIndex1, playerIndex2);
		}
		else
		{
			CommonPopupScript.OpenWarning("", GameManager.Instance.GetLocalizationSystemTxt(1636), "", "", 1, null, null);
		}
	}

	/// <summary>
	/// All four ID and code values are read before either write. Otherwise the second
	/// ChangeCardData would copy the value the first one just wrote. The save call receives the
	/// first slot's original ID and code.
	/// </summary>
	void ChangeMainPlayerCardSlot(int playerIndex1, int playerIndex2)
	{
		long playerID1 = SelectionPlayerScript.PlayerCardID[playerIndex1];
		int playerCode1 = SelectionPlayerScript.PlayerCardCode[playerIndex1];
		long playerID2 = SelectionPlayerScript.PlayerCardID[playerIndex2];
		int playerCode2 = SelectionPlayerScript.PlayerCardCode[playerIndex2];
		
		bool IsNewLeader = false;
		SelectionPlayerScript.ChangeCardData(playerIndex1, playerID2, playerCode2);
		SelectionPlayerScript.ChangeCardData(playerIndex2, playerID1, playerCode1);
		SaveChangeMainPlayerCardInfo(playerIndex1, playerIndex2, playerID1, playerCode1);

		if(bCheckLeaderChange)
		{
			// The leader value stays 0 when neither swapped ID equals representPlayerId.
			long leader = 0;
			if(playerID1 == GameManager.Instance.representPlayerId.v)
				leader = playerID1;
			else if(playerID2 == GameManager.Instance.representPlayerId.v)
				leader = playerID2;

			SetChangeLeader(leader);
			bCheckLeaderChange = false;
		}
		SelectionPlayerScript.UpdateOrganizationChart();
		SelectionPlayerScript.UpdateTotalTeamPower();

		SelectionPlayerScript.UpdateAllEmblem();
		// 해당되는 세트
		SetDeckManager.Instance.UpdateAllSetDeck();
	}

	/// <summary>
	/// Sums condition over the eleven lineup cards. Cards with no info add nothing, so an empty
	/// lineup gives 0.
	/// </summary>
	public int GetCurrentKeyPlayerTotalCondition()
	{
		int sum = 0;
		for (int i=0;i<11;i++)
		{
			GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(SelectionPlayerScript.PlayerCardID[i]);
			if (playerCardInfo != null)
			{
				sum += playerCardInfo.condition;
			}
		}
		return sum;
	}
	
	/// <summary>
	/// For each active deck, this reports to MissionManager the average position match, the average
	/// condition, and whether all lineup cards share a grade, a club set or a nation set. The
	/// averages use ChangeFormation for the match rate.
	/// </summary>
	void ChangePlayerCardForMission()
	{
		MissionManager.Instance.ChangePlayerCard();

		// 선택된 포메이션으로 키플레이어의 평균 포지셔닝 매칭 수치를 가져 온다.
		float fMatching = 0.0f;
		int nCondition = 0;
		int nSameGrade = -1;
		bool bSameSetClub = true;
		bool bSameSetNation = true;
		int gradeValue = 0;
		int national = 0;

		for(int j = 0; j < GameManager.Instance.ActiveTeamCardDeckCount; ++j)
		{

			// The goalkeeper in slot 0 seeds the club and nation references for this deck before
			// the per-slot loop.
			GameManager.PlayerInfo pci = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[j].PlayerCardID[0]);	// 골키퍼 정보
			if (pci != null)
			{
				gradeValue = pci.tableOriginCardInfo.set_club_code;
				national = pci.tableOriginCardInfo.set_nation_code;
				bSameSetClub = true;
				bSameSetNation = true;
			}
			
			for(int i=0; i<11; i++) 
			{
				pci = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[j].PlayerCardID[i]);
				if(pci != null)
				{
					fMatching += GameManager.Instance.GetPlayerPositionMatchingRate(pci.tableOriginCardInfo.index, i, ChangeFormation);
					nCondition += pci.condition;
					
					// Slot 0 sets the reference grade, club and nation. Each later card drops a
					// flag at its first mismatch, and the flag then stays dropped. For example,
					// grades G, G, H set nSameGrade to -1 at the third card.
					if(i == 0)	// 등급 구하기
					{
						nSameGrade = GameManager.Instance.GetOriginalGrade(pci.tableOriginCardInfo.grade);
						gradeValue = pci.tableOriginCardInfo.set_club_code;
						national = pci.tableOriginCardInfo.set_nation_code;
						bSameSetClub = true;
						bSameSetNation = true;
					}
					else
					{
						if(nSameGrade != -1 && nSameGrade != GameManager.Instance.GetOriginalGrade(pci.tableOriginCardInfo.grade))	// 등급이 다르므로 체크 할 필요 없다.
							nSameGrade = -1;

						if(bSameSetClub && gradeValue != pci.tableOriginCardInfo.set_club_code)
							bSameSetClub = false;

						if(bSameSetNation && national != pci.tableOriginCardInfo.set_nation_code)
							bSameSetNation = false;
					}
				}
			}

			// Both averages divide by 11 whatever the number of filled slots. A match-rate sum of
			// 8.8 reports 8.8/11*100 = 80, and a condition sum of 33 reports 3.0.
			MissionManager.Instance.KeyPlayerAverageMatchingPercent(fMatching/11 * 100.0f);			// 키플레이어 포지셔닝 매칭 평균 갯수
			MissionManager.Instance.KeyPlayerAverageCondition(nCondition / 11.0f);					// 키플레이어 컨디션 평균 갯수
			if(nSameGrade >= 0)
				MissionManager.Instance.AllKeyPlayerSameGradeCard(nSameGrade);						// 같은 종류
			if(bSameSetClub)
				 MissionManager.Instance.SetSetDeck(MissionManager.SetDeckType.CLUB);					// 클럽 셋트
			if(bSameSetNation)
				 MissionManager.Instance.SetSetDeck(MissionManager.SetDeckType.NATION);					// 국가별 셋트
		}
	}

	/// <summary>
	/// Dresses two temporary card objects as the cards in the two slots and moves each toward the
	/// other slot over 0.3 seconds. A slot with no card info keeps its start position at the zero
	/// vector.
	/// </summary>
	public void StartChangeMainPlayerCardSlotTween(int index1, int index2)
	{
		Vector3 pos1 = new Vector3();
		Vector3 pos2 = new Vector3();

		long playerCardID = SelectionPlayerScript.PlayerCardID[index1];
		GameManager.PlayerInfo pci = GameManager.Instance.GetMyPlayerCardInfo(playerCardID);
		if(pci != null)
		{
			CardBaseObject0_for_ChangeMoveTween.gameObject.SetActive(true);			
			CardBaseObject0_for_ChangeMoveTween.MakePlayerCard(pci, ChangeUniform, false);
			pos1 = SelectionPlayerScript.GetPlayerCard_Root(index1).transform.position;
		}

		long playerCardID2 = SelectionPlayerScript.PlayerCardID[index2];
		GameManager.PlayerInfo pci2 = GameManager.Instance.GetMyPlayerCardInfo(playerCardID2);
		if(pci2 != null)
		{
			CardBaseObject1_for_ChangeMoveTween.gameObject.SetActive(true);
			CardBaseObject1_for_ChangeMoveTween.MakePlayerCard(pci2, ChangeUniform, false);
			pos2 = SelectionPlayerScript.GetPlayerCard_Root(index2).transform.position;
		}

		// Any tween still running on the temporary cards is stopped first, so a new swap starts
		// from the slot positions.
		iTween.Stop(CardBaseObject0_for_ChangeMoveTween.gameObject);
		iTween.Stop(CardBaseObject1_for_ChangeMoveTween.gameObject);
		CardBaseObject0_for_ChangeMoveTween.transform.position = pos1;
		CardBaseObject1_for_ChangeMoveTween.transform.position = pos2;
		
		iTween.MoveTo(CardBaseObject0_for_ChangeMoveTween.gameObject, iTween.Hash("position", new Vector3(pos2.x, pos2.y, 0.0f), "time", 0.3f, "easetype", "easeOutQuint", "islocal", false));
		// Only this second tween carries oncomplete, so EndChangeMainPlayerCardSlotTween runs once
		// per swap. The target's z is forced to 0 on both moves.
		iTween.MoveTo(CardBaseObject1_for_ChangeMoveTween.gameObject, iTween.Hash("position", new Vector3(pos1.x, pos1.y, 0.0f), "time", 0.3f, "easetype", "easeOutQuint", "islocal", false, 
																       "oncomplete", "EndChangeMainPlayerCardSlotTween", "oncompletetarget", gameObject));


		SoundManager.Instance.PlaySound(SoundManager.SOUND_EFFECT.CHARACTER_MOVE1);
		// The mission report runs here when the animation starts, before the data swap that
		// happens when the tween completes.
		ChangePlayerCardForMission();
	}
	
	/// <summary>
	/// Applies the swap using the stored pair, hides the temporary cards, shows both real slot
	/// cards again, and resets the stored pair to -1.
	/// </summary>
	public void EndChangeMainPlayerCardSlotTween()
	{
		ChangeMainPlayerCardSlot(MainPlayerIndex_for_ChangeMoveTween, SubPlayerIndex_for_ChangeMoveTween);
		CardBaseObject0_for_ChangeMoveTween.gameObject.SetActive(false);			
		CardBaseObject1_for_ChangeMoveTween.gameObject.SetActive(false);
		SelectionPlayerScript.ShowPlayerCardRoot(true, MainPlayerIndex_for_ChangeMoveTween);
		SelectionPlayerScript.ShowPlayerCardRoot(true, SubPlayerIndex_for_ChangeMoveTween);
		MainPlayerIndex_for_ChangeMoveTween = -1;
		SubPlayerIndex_for_ChangeMoveTween = -1;
	}

	/// <summary>
	/// Returns false when the incoming card's name index is already used by a lineup card. The
	/// exception is when the incoming and outgoing cards share both name index and name, which
	/// returns true. A code missing from playerCardMap keeps index 0 and an empty name. For
	/// example, incoming index 7 with another lineup card at 7 and the outgoing card at 4 gives
	/// false.
	/// </summary>
	bool CheckSameNamePlayer(int playerCode, int mainPlayerCode)
	{
		int[] nameIndex = new int[11];

		int defaultNameIndex = 0;
		int defaultCode = 0;
		string defaultTargetName0 = string.Empty;
		string defaultTargetName1 = string.Empty;
		int naemIndexArrayCount = 0;
		
		for (int i = 0; i < 11; ++i)
			nameIndex[i] = -1;
		
		foreach (KeyValuePair<int, object> item in GameManager.Instance.playerCardMap)
		{
			GameManager.PlayerCard playerCard = item.Value as GameManager.PlayerCard;
			
			for (int j = 0; j < 11; ++j)
			{
				if (item.Key == SelectionPlayerScript.PlayerCardCode[j])
				{
					// Each map key is counted at most once, because of the break. The lineup has
					// at most eleven distinct codes, so the count never runs past the array.
					nameIndex[naemIndexArrayCount] = playerCard.targetNameIndex;
					naemIndexArrayCount++;
					break;
				}
			}

			if(item.Key == playerCode)
			{
				defaultNameIndex = playerCard.targetNameIndex;
				defaultTargetName0 = playerCard.targetName;
			}

			if(item.Key == mainPlayerCode)
			{
				defaultCode = playerCard.targetNameIndex;
				defaultTargetName1 = playerCard.targetName;
			}
		}
		
		//바꾸려는 선수와 메인선수 인덱스와 이름이 같을때 바꿔줌.
		if(defaultNameIndex == defaultCode && defaultTargetName0 == defaultTargetName1)
		{
			return true;
		}
		else if(defaultNameIndex == defaultCode && defaultTargetName0 != defaultTargetName1)
		{
			Debug.Log("check name error : different name");
		}
		else if(defaultNameIndex != defaultCode && defaultTargetName0 == defaultTargetName1)
		{
			Debug.Log("check name error : different name index");
		}
			
		// Unused entries still hold -1 and are skipped. The outgoing card's own index is in the
		// array too, so a case that fell through from the checks above ends in false here.
		for (int i = 0; i < 11; ++i)
		{
			if (nameIndex[i] == -1)
				continue;
			
			if (nameIndex[i] == defaultNameIndex)
				return false;
		}
		
		return true;
	}

	bool PreCheckChangePlayerCostLimit(long inLeaderPlayerCaredID, int changeSlotIndex)
	{
		//감독
		if(changeSlotIndex == 11)
			return true;

		return true;
	}

	/// <summary>
	/// Returns true only when the roster-to-lineup swap may start now. Checks run in this order:
	/// develop card, same name, position, cost, set deactivation, leader. Each false result is
	/// either silent or opens a popup or another flow that resumes the swap later.
	/// </summary>
	bool CheckChangePlayerCardSlot(int mainPlayerIndex, int subPlayerIndex)
	{
		long mainPlayerID = SelectionPlayerScript.PlayerCardID[mainPlayerIndex];
		int mainPlayerCode = SelectionPlayerScript.PlayerCardCode[mainPlayerIndex];
		
		// 선택된 선수의 정보
		AllPlayer.ManagingPlayerCardData subPlayerData = null;
		if(AllPlayerScript.SubPlayerDataList.TryGetValue(subPlayerIndex, out subPlayerData))
		{
			long subPlayerID = subPlayerData.ID;
			int subPlayerCode = subPlayerData.Code;			
			
			// 개발 선수
			if(IsDevelop(subPlayerID) == true)
				return false;
			
			
			// 동명 선수 체크
			if(CheckSameNamePlayer(subPlayerCode, mainPlayerCode) == false)
			{
				CommonPopupScript.OpenWarning("", GameManager.Instance.GetLocalizationSystemTxt(1637), "", "", 1, null, null);
				bPlayerChange = false;
				SelectionPlayerScript.ClearRecommendCard();
				AllPlayerScript.ClearRecommendCard();
				return false;
			}
			
			// 바꿀 수 있는 포지션한가?
			if(CheckChangablePosition(mainPlayerID, subPlayerID, false) == true)
			{
				// The pair is stored before the remaining checks so the set-deactivation popup
				// answer and ChangeLeaderResult can resume with the same slots.
				MainPlayerIndex_for_ChangeMoveTween = mainPlayerIndex;
				SubPlayerIndex_for_ChangeMoveTween = subPlayerIndex;

				//이 선수로 바꾸면 비용제한에 걸리는지.
				if(!PreCheckChangePlayerCostLimit(subPlayerID, mainPlayerIndex))
				{
					if (CostWarning_Panel != null)
					{
						CostWarning_Panel.gameObject.SetActive(true);
						
						CostWarningOver_Label.text = OverCost.ToString();
						CostWarningMax_Label.text = "(" + GameManager.Instance.myLimitCost.v.ToString() + ")";
					}
					return false;
				}

				// 비활성화되는 세트
				if(CheckDeactiveSetDeck(subPlayerID, mainPlayerIndex) == true && bAgreeChangePlayerDeactiveSetDeck == false)
				{					
					if(TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.MANAGEMENT)
					{
						return true;
					}
					else
					{
						if(CommonPopupScript != null)
						{
							CommonPopupScript.OpenWarning("", GameManager.Instance.GetLocalizationSystemTxt(1645), GameManager.Instance.GetLocalizationSystemTxt(1619), GameManager.Instance.GetLocalizationSystemTxt(1620), 2, AgreePlayerDeactiveSetDeck, DisagreePlayerDeactiveSetDeck);
						}
						return false;
					}
				}
				
				int index = SelectionPlayerScript.CurrentPlayerDeckSlotIndex;
				// Replacing the current deck's leader goes through a server request instead.
				// Returning false stops the caller, and ChangeLeaderResult starts the swap on
				// success.
				if (mainPlayerID == GameManager.Instance.MyTeamCardDeckList_forTeamManaging[index].LeaderPlayerCardID)
				{
					TryChangeLeader(mainPlayerID, subPlayerID, mainPlayerIndex);
					return false;
				}
				
				return true;
			}
			else
			{
				CommonPopupScript.OpenWarning("", GameManager.Instance.GetLocalizationSystemTxt(1636), "", "", 1, null, null);
				return false;
			}
		}
		else
			return false;
	}
	
	/// <summary>
	/// Reads the first 12 IDs (11 players plus the manager), so the array must hold at least 12
	/// entries. Returns true when either the set check or the basic set check reports a
	/// deactivation.
	/// </summary>
	public bool CheckAllPlayerDeactiveSetDeck(long[] playerID)
	{
		long[] targetPlayerIDList = new long[12];
		for (int i = 0; i < 12; i++)
		{
			targetPlayerIDList[i] = playerID[i];
		}

		if (SetDeckManager.Instance.CheckDeactiveSetDeck(targetPlayerIDList) == true)
			return true;
		else
		{
			if(SetDeckManager.Instance.CheckDeactiveBasicSetDeck(targetPlayerIDList) == true)
				return true;
			
			return false;
		}
	}
	
	/// <summary>
	/// Builds the lineup as it would be after the change. For example, with changeSlotIndex 4,
	/// entry 4 becomes inPlayerID and the other entries, including manager slot 11, keep their
	/// current values.
	/// </summary>
	public bool CheckDeactiveSetDeck(long inPlayerID, int changeSlotIndex)
	{
		// 비활성화되는 세트
		long[] targetPlayerIDList = new long[12];
		for (int i = 0; i < 12; i++)
		{
			if (i == changeSlotIndex)
				targetPlayerIDList[i] = inPlayerID;
			else
				targetPlayerIDList[i] = SelectionPlayerScript.PlayerCardID[i];
		}
		
		if (SetDeckManager.Instance.CheckDeactiveSetDeck(targetPlayerIDList) == true)
			return true;
		else
		{
			if(SetDeckManager.Instance.CheckDeactiveBasicSetDeck(targetPlayerIDList) == true)
				return true;

			return false;
		}
	}
	
	void AgreePlayerDeactiveSetDeck()
	{
		bAgreeChangePlayerDeactiveSetDeck = true;
		// With the flag set, the re-run skips the set prompt while every other check runs again.
		// The flag stays true until the next TryChangePlayerCardSlot clears it.
		if(CheckChangePlayerCardSlot(MainPlayerIndex_for_ChangeMoveTween, SubPlayerIndex_for_ChangeMoveTween))
			StartChangePlayerCardSlot(MainPlayerIndex_for_ChangeMoveTween, SubPlayerIndex_for_ChangeMoveTween);

		bPlayerChange = false;
		SelectionPlayerScript.ClearRecommendCard();
		AllPlayerScript.ClearRecommendCard();

		SetDeckManager.Instance.UpdateAllSetDeck();
	}

	void DisagreePlayerDeactiveSetDeck()
	{
		bAgreeChangePlayerDeactiveSetDeck = false;
		SetDeckManager.Instance.UpdateAllSetDeck();
	}

	/// <summary>
	/// Sends the post-swap lineup through UpdateChangeData with ChangeLeaderResult as the callback.
	/// bCheckLeaderChange stays set so that ChangePlayerCardSlot names the incoming card as leader.
	/// </summary>
	void TryChangeLeader(long outLeaderPlayerCardID, long inLeaderPlayerCaredID, int changeSlotIndex)
	{
		long[] targetPlayerIDList = new long[12];
		for (int i = 0; i < 12; ++i)
		{
			if (i == changeSlotIndex)
				targetPlayerIDList[i] = inLeaderPlayerCaredID;
			else
				targetPlayerIDList[i] = SelectionPlayerScript.PlayerCardID[i];
		}
		
		bCheckLeaderChange = true;
		UpdateChangeData(targetPlayerIDList, -1, changeSlotIndex, 0, false, ChangeLeaderResult );
	}
		
	/// <summary>
	/// Nothing here runs on failure. On success the swap starts from the stored pair, and the
	/// leader is set from representPlayerId.
	/// </summary>
	void ChangeLeaderResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			CompleteServerRecv("ChangePlayerRequest");
			StartChangePlayerCardSlot(MainPlayerIndex_for_ChangeMoveTween, SubPlayerIndex_for_ChangeMoveTween);

			bPlayerChange = false;
			SelectionPlayerScript.ClearRecommendCard();
			AllPlayerScript.ClearRecommendCard();
			SetChangeLeader(GameManager.Instance.representPlayerId.v);
		}
	}

	/// <summary>
	/// Does nothing when the roster index has no entry. The final false argument separates this
	/// path from the manager swap.
	/// </summary>
	void StartChangePlayerCardSlot(int mainPlayerIndex, int subPlayerIndex)
	{
		long mainPlayerID = SelectionPlayerScript.PlayerCardID[mainPlayerIndex];

		AllPlayer.ManagingPlayerCardData subPlayerData = null;
		AllPlayerScript.SubPlayerDataList.TryGetValue(subPlayerIndex, out subPlayerData);
		
		if(subPlayerData != null)
		{
			long subPlayerID = subPlayerData.ID;
			StartChangePlayerCardSlotTween(mainPlayerID, subPlayerID, false);
		}
	}
	
	public void TryChangePlayerCardSlot(int mainPlayerIndex, int subPlayerIndex)
	{
		// The agreement flag is cleared first so every new request asks again about set
		// deactivation. Selection state is cleared whether or not the swap starts.
		bAgreeChangePlayerDeactiveSetDeck = false;
		if(CheckChangePlayerCardSlot(mainPlayerIndex, subPlayerIndex))
			StartChangePlayerCardSlot(mainPlayerIndex, subPlayerIndex);
		
		bPlayerChange = false;
		SelectionPlayerScript.ClearRecommendCard();
		AllPlayerScript.ClearRecommendCard();
	}
	
	/// <summary>
	/// Puts the roster card into the lineup slot and the outgoing card back at the roster index. If
	/// the outgoing card led the current deck, leadership moves to the incoming card. The save
	/// passes -1 as the roster index, where the manager swap passes its index.
	/// </summary>
	void ChangePlayerCardSlot(int mainPlayerIndex, int subPlayerIndex)
	{
		long mainPlayerID = SelectionPlayerScript.PlayerCardID[mainPlayerIndex];
		int mainPlayerCode = SelectionPlayerScript.PlayerCardCode[mainPlayerIndex];
		
		// 선택된 선수의 정보
		AllPlayer.ManagingPlayerCardData subPlayerData = null;
		AllPlayerScript.SubPlayerDataList.TryGetValue(subPlayerIndex, out subPlayerData);
		
		if(subPlayerData != null)
		{
			long subPlayerID = subPlayerData.ID;
			int subPlayerCode = subPlayerData.Code;

			bool bIsLeader = false;
			SelectionPlayerScript.ChangeCardData(mainPlayerIndex, subPlayerID, subPlayerCode);
			int index = SelectionPlayerScript.CurrentPlayerDeckSlotIndex;
			//현재 덱의 팀장이면 팀장 아이디 교체
			if(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[index].LeaderPlayerCardID == mainPlayerID)
				SelectionPlayerScript.ChangeCurrnetPlayerDeckTeamLeader(subPlayerID);


			AllPlayerScript.ChangeCardData(subPlayerIndex, mainPlayerID, mainPlayerCode);
			AllPlayerScript.UpdateAllPlayerCardLock();
			AllPlayerScript.UpdateAllNewSprite();

			SaveChangePlayerCardInfo(mainPlayerIndex, -1, mainPlayerID, mainPlayerCode, subPlayerID, subPlayerCode);

			SelectionPlayerScript.UpdateTotalCost();

			// 해당되는 세트
			SetDeckManager.Instance.UpdateAllSetDeck();
			SelectionPlayerScript.UpdateSetDeck(ChangeSetDeck);
			MultiSetDeckManager.Instance.UpdateDeck();

			// This flag was set by TryChangeLeader before the server request.
			if(bCheckLeaderChange)
				SetChangeLeader(subPlayerID);
		}
		SelectionPlayerScript.UpdateOrganizationChart();
		SelectionPlayerScript.UpdateTotalTeamPower();
		ChangePlayerCardForMission();
	}

	/// <summary>
	/// Records ChangeLeaderID and then, only if the card sits in lineup slots 0–10, marks that slot
	/// as leader. A card that exists but is not in the lineup changes ChangeLeaderID but leaves
	/// ChangeLeaderSlot as it was.
	/// </summary>
	public void SetChangeLeader(long newLeaderID)
	{
		GameManager.PlayerInfo playerIfno = GameManager.Instance.GetMyPlayerCardInfo(newLeaderID);
		if(playerIfno != null)
		{
			Debug.Log("새로운 주장 " + playerIfno.tableOriginCardInfo.targetName);

			ChangeLeaderID = newLeaderID;
			
			for (int i = 0; i < 11; ++i)
			{
				if (SelectionPlayerScript.PlayerCardID[i] == newLeaderID)
				{
					SelectionPlayerScript.ChangeCurrnetPlayerDeckTeamLeader(newLeaderID);
					ChangeLeaderSlot = i;
					SelectionPlayerScript.SetLeaderSprite(newLeaderID);
					break;
				}
			}
		}
		else
		{
			playerIfno = GameManager.Instance.GetMyPlayerCardInfo(newLeaderID);
			if(playerIfno == null)
				Debug.Log( newLeaderID  + " 존재 하지 않는 주장");
			else
				Debug.Log("주전에 없는 주장 : " + playerIfno.tableOriginCardInfo.targetName);
		}
	}
}
