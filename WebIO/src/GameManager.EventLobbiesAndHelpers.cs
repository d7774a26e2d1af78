/*
 * Drives the server-callback chains that load the super cup and golden goal lobbies, and holds
 * lobby-side helpers for mode flags, unlock rules, friend lists, mask materials, the loaned player
 * and mail-based reward detection. Each lobby entry is a sequence in which a callback either
 * issues the next request or closes the base loading panel on failure, so a broken step never
 * leaves the panel open. The super cup chain runs SupercupLastSeasonRewardResult, then season
 * info, then a ranking window around the player, then the scene load. The golden goal chain runs
 * from EnterToGoldengoalBattleLobby through the global ranking and the optional last-season reward
 * to DoEnterToGoldengoalLobby. All methods read and write GameManager fields shared with the rest
 * of the partial class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ChaGuPacketLib;

using Debug = UnityEngine.Debug;


public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// First link of the super cup entry chain: records when the last-season reward was received,
	/// then requests season info whether or not the reward call succeeded.
	/// </summary>
	void SupercupLastSeasonRewardResult( bool success, int value )
	{
		if (success)
		{
			// In the "dev" zone the received date is set to the top of the previous hour instead
			// of the season start. For example, 14:37:12.500 minus a shift of 1h 37m 12.5s gives
			// 13:00:00.000.
			if (FenretoRankingManager.Instance.GetZoneState() == "dev")
			{
				DateTime receivedTime = GetDateTimeNow();
				TimeSpan shift = new TimeSpan(0, 1, receivedTime.Minute, receivedTime.Second, receivedTime.Millisecond);
				supercupLastSeasonRewardReceivedDate = receivedTime - shift;
			}
			else
				supercupLastSeasonRewardReceivedDate = supercupLastSeasonStartTime;
		}

		RankingManager.Instance.FetchSupercupSeasonInfo(SupercupRankingInfoResult);
	}
	
	/// <summary>
	/// Computes the contender rank range shown in the lobby and then requests the rankings around
	/// the player; on failure the chain stops and only the loading panel is closed.
	/// </summary>
	void SupercupRankingInfoResult( bool success, int code, string message )
	{
		if (success)
		{
			if ((int)supercupTotalMember > 0)
			{
				// The window above the player widens with the streak, from 10% up to 30% when the
				// streak is 20 or more. For example, a streak of 5 and rank 101 give 0.15 and
				// prevStart (int)(0.85*100)=85. The cap min(95, 85) leaves 85, and prevEnd is 105.
				// With 100 members, top=86 and bottom=100.
				int tailProportion = 10 + Mathf.Min(20, supercupMyStreak.v);
				float tailProportionValue = tailProportion * 0.01f;
				int prevStart = (int)((1f - tailProportionValue) * ((int)supercupMyRanking - 1));
				// Guarantees at least five ranks above the player even when the proportional
				// window is narrower, and the next line keeps it from going below the first rank.
				prevStart = Mathf.Min(((int)supercupMyRanking - 1 - 5), prevStart);
				prevStart = Mathf.Max(0, prevStart);
				int prevEnd = (int)supercupMyRanking - 1 + 5;
				supercupContenderTopRanking = Mathf.Min(prevStart + 1, (int)supercupTotalMember);
				supercupContenderBottomRanking = Mathf.Min(prevEnd + 1, (int)supercupTotalMember);
			}
			else
			{
				// With no members yet, defaults are written so that the lobby shows a single-entry
				// range and the fetch below asks for ranks 0 to 20.
				supercupMyRanking.v = 0;
				supercupMyRankingRate.v = 100f;
				supercupMyScore.v = 0;
				supercupTotalMember.v = 1;
				supercupContenderTopRanking = 1;
				supercupContenderBottomRanking = 1;
			}

			// Requests ranks from 20 above to 20 below the player's rank, clamped at 0 at the top.
			RankingManager.Instance.FetchSupercupRanking(FetchSupercupAroundRankingResult, Mathf.Max(0, (int)supercupMyRanking - 20), (int)supercupMyRanking + 20);
		}
		else
		{
			SceneManager.Instance.CloseBaseLoadingPanel();
		}
	}
	
	/// <summary>
	/// Last link of the super cup chain: clears the game mode and loads the lobby scene only when
	/// the ranking window arrived.
	/// </summary>
	void FetchSupercupAroundRankingResult( bool success, int code, string message )
	{
		if (success)
		{
			gameMode = GameMode.NONE;
			gameScene = GameScene.SUPERCUP_LEAGUE;
			SceneManager.Instance.LoadLevel("SuperCupLeagueLobby");
		}
		else
		{
			SceneManager.Instance.CloseBaseLoadingPanel();
		}
	}
	
	/// <summary>
	/// Starts the golden goal chain. When the current win count is non-zero and beats the stored
	/// maximum, the friend tab is marked for rebuilding. The loading panel is opened here and
	/// closed by whichever callback fails.
	/// </summary>
	public void EnterToGoldengoalBattleLobby( )
	{
		if (goldenGoalCurrentWinCount.v != 0 && goldenGoalCurrentWinCount.v > goldenGoalMyMaxWinCount.v)
			goldenGoalFriendTabInitialized = false;

		SceneManager.Instance.OpenBaseLoadingPanel();
		RankingManager.Instance.FetchGoldengoalGlobalRankingInfo(FetchGoldengoalInfoResult);
	}
	
	void FetchGoldengoalInfoResult( bool success, int code, string message )
	{
		if (success)
		{
			// Default window is entries 0 to 99 when no members are known.
			int start = 0;
			int end = 99;
			if (goldenGoalTotalMember > 0)
			{
				// Centres a 100-entry window on the player, clamped to the list size. For example,
				// rank 200 of 1000 gives start 151 and end min(250, 999)=250.
				start = Mathf.Max(0, goldenGoalMyRanking - 49);
				end = Mathf.Max(0, Mathf.Min(start + 99, goldenGoalTotalMember - 1));
			}
			
			RankingManager.Instance.FetchGoldengoalGlobalRanking(FetchGoldengoalRankingResult, start, end);
		}
		else
		{
			SceneManager.Instance.CloseBaseLoadingPanel();
		}
	}
	
	/// <summary>
	/// Sends the player back to the main lobby during ranking cleanup. Otherwise it either fetches
	/// the last-season reward first or enters the lobby directly.
	/// </summary>
	void FetchGoldengoalRankingResult( bool success, int code, string message )
	{
		if (success)
		{
			if (isGoldengoalRankingCleaningTime)
			{
				EnterToMainLobby();
			}
			else
			{
				if (NeedGoldengoalLastReward())
				{
					goldenGoalFriendTabInitialized = false;
					NetManager.Instance.GoldenGoalLastSeasonResultRequest(GoldenGoalLastRewardResult);
				}
				else
				{
					DoEnterToGoldengoalLobby();
				}
			}
		}
		else
		{
			SceneManager.Instance.CloseBaseLoadingPanel();
		}
	}
	
	/// <summary>
	/// On success it records the reward date and, if the player had a last-season ranking, fetches
	/// that ranking (argument 9) before entering.
	/// </summary>
	void GoldenGoalLastRewardResult( bool success, int value )
	{
		if (success)
		{
			goldenGoalLastRewardDate = goldengoalLastSeasonStartTime;
			if (goldenGoalMyLastSeasonRanking != 0)
			{
				RankingManager.Instance.FetchGoldengoalLastSeasonRanking(FetchGoldengoalLastSeasonRanking, 9);
			}
			else
			{
				DoEnterToGoldengoalLobby();
			}
		}
		else
		{
			// On failure with value 0, a popup is shown and the scene collider disabled if the
			// main lobby is current, while other scenes are sent to the main lobby. Any failure
			// closes the loading panel.
			if (value == 0) // 23:50 ~ 12:10
			{
				if (GetCurrentGameScene() == GameScene.MAIN_LOBBY)
				{
					MainLobby lobby = UnityEngine.Object.FindObjectOfType<MainLobby>();
					if (lobby != null)
					{
						lobby.OpenNormalPopup("23시 50분 ~ 12시 10분까지는\n골든골배틀 초기화 시간 입니다.\n\n잠시 후 이용해주시기 바랍니다." , NormalPopup.ButtonsStyle.Ok);
						lobby.sceneColliderObj.SetActive(false);
					}
				}
				else
				{
					EnterToMainLobby();
				}
			}

			SceneManager.Instance.CloseBaseLoadingPanel();
		}
	}
	
	/// <summary>
	/// The result of the last-season fetch is ignored; the lobby is entered whether or not it
	/// succeeded.
	/// </summary>
	void FetchGoldengoalLastSeasonRanking( bool success, int code, string message )
	{
		DoEnterToGoldengoalLobby();
	}
	
	void DoEnterToGoldengoalLobby( )
	{
		// Clears the top-ranker list before the scene load, so the new lobby starts without stale
		// entries.
		goldenGoalTopRankerList.Clear();
		
		gameMode = GameMode.NONE;
		gameScene = GameScene.GOLDENGOAL_BATTLE_LOBBY;
		SceneManager.Instance.LoadLevel("GoldengoalBattleLobby");
	}
	
	/// <summary>
	/// Clears all nine mode flags this file reads, so a following game starts as a plain league
	/// match until a caller sets one again.
	/// </summary>
	public void ResetGameMode( )
	{
		specialModeGame = false;
		worldcupModeGame = false;
		collaboMonsterGame = false;
		collaboAnimationGame = false;
		goldenGoalGame = false;
		superCupModeGame = false;
		multiModeGame = false;
		cupModeGame = false;
		friendlyModeGame = false;
	}
	
	// 스킬 쓸수 있는 상황인지 판단해서 리턴
	public bool CanUseMaskSkill( )
	{
		return ( specialModeGame == true ||
				 collaboMonsterGame == true ||
				 collaboAnimationGame == true );
	}
	
	/// <summary>
	/// True only in SINGLE_MINIMAP_MODE when none of the seven event flags tested below is set.
	/// </summary>
	public bool IsSingleLeagueGameMode( )
	{
		if (gameMode == GameMode.SINGLE_MINIMAP_MODE)
		{
			if (specialModeGame)
				return false;
			if (worldcupModeGame)
				return false;
			if (collaboMonsterGame)
				return false;
			if (collaboAnimationGame)
				return false;
			if (goldenGoalGame)
				return false;
			if (cupModeGame == true)
				return false;
			if (friendlyModeGame)
				return false;
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Fills the player's own friend-list entry. When myInfo is null, the entry is looked up in
	/// myFriendMap by the own user id and handed back through ref. If it is absent there, nothing
	/// is written.
	/// </summary>
	public void SetMyInfoInFriendList( ref MyFriendInfo myInfo, int setType = 0 )
	{
		if ((myInfo == null) && !myFriendMap.TryGetValue(KakaoManager.Instance.myUserId, out myInfo))
		{
			return;
		}

		myInfo.kakaoId = KakaoManager.Instance.myUserId;
		myInfo.teamName = myTeamName;
		myInfo.teamPower = GetMyTeamPower();
		myInfo.kakaoId = KakaoManager.Instance.myUserId;
		myInfo.kakaoNickName = KakaoManager.Instance.myNickName;
		myInfo.kakaoProfileImageURL = KakaoManager.Instance.myProfileUrl;
		myInfo.createAccountDate = myCreateAccoutDate;
		myInfo.lastSendSocialPointDate = GetDateTimeNow();
		myInfo.emblemIndex = myEmblem.v;
		myInfo.singleLeagueClassType = mySingleLeagueGrade;
		myInfo.battleGroupLeagueClassType = myGroupBattleLeagueGrade;
		myInfo.specialModeClearStage = specialModeClearStageIndex.v;

		// setType 0 writes both stat groups, 1 only the friend-battle stats and 2 only the
		// mini-game stats; any other value writes neither.
		if (setType == 0 || setType == 1)
		{
			myInfo.friendLeagueWinPoint = myFriendBattleLeagueWinPoint;
			myInfo.goalInCount = myFriendBattleLeagueTotalGoalInCount;
			myInfo.loseGoalCount = myFriendBattleLeagueTotalLoseGoalInCount;
			myInfo.winGameCount = myFriendBattleLeagueWin;
		}
		
		if (setType == 0 || setType == 2)
		{
			myInfo.miniGamePoint = MiniGameData_TopScore.v;
			myInfo.miniGameMaxStage = MiniGameData_MaxStage.v;
			myInfo.miniGameMaxCombo = MiniGameData_MaxCombo.v;
			myInfo.miniGameMaxPerfect = MiniGameData_MaxPerfect.v;
		}
	}
	
	public void ClearSpecialModeList( )
	{
		m_cMaskMaterialList.Clear();
		m_cMaskList.Clear();
		m_cBuffStageInfo.Clear();
		
		m_specialStageClearInfoMap.Clear();
		m_specialStageObstacleClearInfoMap.Clear();
		m_specialStageOpenedInfoMap.Clear();
	}
	
	/// <summary>
	/// Resets the cup schedule and game specifics to fresh values and empties the league, reward
	/// and reward-card lists.
	/// </summary>
	public void ClearCupModeList()
	{
		Instance.m_nSchedule = new PktStruct.CUPMODE_SCHEDULE();
		Instance.m_nLeagueInfoList.Clear();
		
		Instance.m_cGameSpecifics = new PktStruct.CUPMODE_GAME_SPECIFICS();
		
		Instance.m_nRewardList1.Clear();
		Instance.m_nRewardList2.Clear();
		
		Instance.cupmodeRewardCard1.Clear();
		Instance.cupmodeRewardCard2.Clear();

		// Hides the cup list arrow effect if an instance exists in the scene.
		if (GameObject.Find("UI_ActCupListIndex_Arrow_EF(Clone)") != null)
		{
			GameObject.Find("UI_ActCupListIndex_Arrow_EF(Clone)").SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns the highest index among stages marked "Y" whose stage table entry has relatedHidden
	/// of 0 or more and whose index lies below OBSTACLE_INDEX_START, or 0 when none qualifies.
	/// </summary>
	public int GetLastClearStage()
	{
		int maxclear = 0;
		var iter = Instance.m_specialStageClearInfoMap.GetEnumerator();
		
		while (iter.MoveNext())
		{
			PktStruct.StageClearInfo stage = iter.Current.Value;
			SpecialStage specialStageInfo = GetSpecialStageTable(stage.m_nStageIdx);
			if (specialStageInfo.relatedHidden >= 0 && stage.m_nStageIdx < OBSTACLE_INDEX_START && stage.m_nStageIdx > maxclear && stage.m_sStatus == "Y")
			{
				maxclear = stage.m_nStageIdx;
			}
		}
		return maxclear;
	}
	
	/// <summary>
	/// Counts bag entries whose material maps to the same mask code as materialCode. It counts
	/// entries, not their remaining counts.
	/// </summary>
	public int GetSameMaskMaterialCount( int materialCode )
	{
		int acount = 0;
		ItemMaskMaterial tmpMaterial = GetMaskMaterial(materialCode);
		foreach( var temp in MaskMaterialCount_forMaskBag)
		{
			ItemMaskMaterial sub_material = GetMaskMaterial(temp.m_nCode);
			if (sub_material.GetMaskCode() == tmpMaterial.GetMaskCode())
			{
				acount ++;
			}
		}
		return acount;
	}

	// 메인로비에서 결과 UI에 인게임 매치에 들어가는 n매치수
	public int aMatchCount
	{
		get { return myTotalSingleLeagueGameCount.v + myTotalBattleLeagueGameCount.v + myTotalFriendshipGameCount.v + myTotalCupModeGameCount.v; }
	}
	
	/// <summary>
	/// Sums the cost of cards placed in slots 1 to 11 and fails only when the sum exceeds
	/// myLimitCost, so a total equal to the limit passes. Map values that are not PlayerInfo are
	/// skipped.
	/// </summary>
	public bool CheckDeckCost( )
	{
		int currentCost = 0;
		
		foreach( KeyValuePair<long , System.Object> iter in myAllPlayerCardMap )
		{
			PlayerInfo myCardInfo = iter.Value as PlayerInfo;
			
			if (myCardInfo == null)
				continue;
			
			if (myCardInfo.slotIndex >= 1 && myCardInfo.slotIndex <= 11)
			{
				currentCost += myCardInfo.tableOriginCardInfo.cost;
			}
		}
		if (currentCost > myLimitCost.v)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Opens the loading panel and then calls the transaction callback directly, so the scene
	/// switch happens with no server round trip.
	/// </summary>
	public void EnterToTransferMarketLobby( )
	{
		SceneManager.Instance.OpenBaseLoadingPanel();
		
		OnEnterTransferMarketGetRemainTransaction(true, 0, String.Empty);
	}
	
	void OnEnterTransferMarketGetRemainTransaction( bool bSuccess , int resultValue , String resultString )
	{
		Instance.SetGameScene(GameScene.TRANSFERMARKET);
		SceneManager.Instance.LoadLevel("TransferMarket");
	}
	
	/// <summary>
	/// Inserts a comma every digit characters from the right. For 1234567 with digit 3, the length
	/// is 7, loopCount 2 and index 1, giving "1,234567" and then "1,234,567" at index 5.
	/// </summary>
	public string Get_DigitString( int digit , long number )
	{
		string temp = number.ToString();
		
		long loopCount = temp.Length / digit;
		long index = temp.Length % digit;
		// For a length of 6 the first group is a full group, so one insertion is dropped: "123456"
		// becomes "123,456".
		if (index == 0)
		{
			// 자릿수가 딱 떨어지는 경우
			loopCount--;
			index = digit;
		}
		
		long i;
		for (i=0 ; i<loopCount ; ++i)
		{
			temp = temp.Insert( ( int )index , "," );
			// Steps past the group just passed plus the comma that was inserted.
			index += (digit + 1);
		}
		
		return temp;
	}
	
	/// <summary>
	/// Advances the after-play step and wraps to Step_NONE once Step_MAX is reached. After
	/// FinishStep_AfterPlaying, the next call therefore also lands on Step_NONE.
	/// </summary>
	public void NextStep_AfterPlaying()
	{
		m_specialStageStepAfterPlaying += 1;
		if( m_specialStageStepAfterPlaying >= SpecialStageStep.Step_MAX )
		{
			m_specialStageStepAfterPlaying = SpecialStageStep.Step_NONE;
		}
	}
	
	public void FinishStep_AfterPlaying()
	{
		m_specialStageStepAfterPlaying = SpecialStageStep.Step_MAX;
	}
	
	/// <summary>
	/// Reports whether one of the first eleven deck cards shares playerTargetIndex. It returns
	/// false at once when the target equals exceptionIndex.
	/// </summary>
	public bool IsThere_SamePlayer_Best11(int playerTargetIndex, int exceptionIndex)
	{
		if (playerTargetIndex == exceptionIndex)
			return false;
		
		for (int i=0 ; i<11 ; ++i)
		{
			PlayerInfo findPlayer = GetMyPlayerCardInfo( myCardDeckId[i] );
			if (findPlayer != null && findPlayer.tableOriginCardInfo.targetNameIndex == playerTargetIndex)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Resets every loan-related field. With bAllClear false, the selected loan player info and the
	/// loaned friend PID are kept, so an existing selection survives.
	/// </summary>
	public void InitLoanPlayer(bool bAllClear = true)
	{
		Debug.Log ("InitLoanPlayer() ");
		specialModeSelected_SubstituteIndex = -1;
		specialModeSelected_LoanFriend_PID = String.Empty;
		
		specialModeLoaned_FriendPlayerUID.v = 0;
		
		// 선수 정보 초기화
		specialModeLoanPlayerCard.m_tBaseCard.m_nCode = 0;
		specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID = 0;
		specialModeLoanPlayerCard.m_nActivePotentialIdx = 0;
		specialModeLoanPlayerCard.m_nCondition = 0;
		specialModeLoanPlayerCard.m_nExp = 0;
		specialModeLoanPlayerCard.m_nLevel = 0;
		specialModeLoanPlayerCard.m_nSlot = 0;
		
		specialModeLoanPlayerAbilities.m_nCatch = 0;
		specialModeLoanPlayerAbilities.m_nDefense = 0;
		specialModeLoanPlayerAbilities.m_nDribble = 0;
		specialModeLoanPlayerAbilities.m_nPass = 0;
		specialModeLoanPlayerAbilities.m_nShoot = 0;
		specialModeLoanPlayerAbilities.m_nSpeed = 0;
		specialModeLoanPlayerAbilities.m_nStrength = 0;
		
		specialModeLoanListSort = 0;
		
		if (bAllClear)
		{
			// +버튼을 눌러서 새로 들어가기 위해서 Select를 초기화 해준다
			specialModeLoanPlayerInfo.index = 0;
			specialModeLoanPlayerInfo.player = null;
			specialModeLoanPlayerInfo.tableOriginCardInfo = null;
			specialModeLoaned_FriendPID = String.Empty;
		}
		
		specialModeSubstitued_PlayerIndex.v = -1;
		specialModeSubstitued_PlayerID.v = 0;
		specialModeLoaned_FriendPlayerCode.v = 0;
	}
	
	/// <summary>
	/// The server cancel is sent only after a successful loan. The flag is cleared before the reply
	/// arrives, and the local reset runs in every case.
	/// </summary>
	public void CancelLoanRequest()
	{
		if (bLoanSuccess)
		{
			NetManager.Instance.CancelLoanRequest(CancelLoan_FromNet);
			Debug.Log( " 임대 취소 보냄 " );
			bLoanSuccess = false;
		}
		InitLoanPlayer(true);
	}
		
	/// <summary>
	/// On a successful cancel the loan grid, if present, is reset. A failure only logs.
	/// </summary>
	public void CancelLoan_FromNet(bool bSuccess , int resultValue)
	{
		if (bSuccess)
		{
			Debug.Log("----임대 취소 완료 ");
			
			if( specialModeMapInstance.loan_Grid != null)
			{
				specialModeMapInstance.loan_Grid.GetComponent<LoanGrid>().ResetLoanObject();
			}
		}
		else
		{
			Debug.Log("임대 취소가 안된거라구??/");
		}
	}

	/// <summary>
	/// Merges received materials into the mask material list, summing counts for known codes and
	/// appending new ones. The received batch is also kept in newMaskMaterialList. For example,
	/// existing [A:3, B:1] plus received [A:2, C:4] gives [A:5, B:1, C:4].
	/// </summary>
	public void AddNewMaskMaterial( ref List<PktStruct.ITEM_CARD> materialList)
	{
		newMaskMaterialList.Clear();

		if( materialList.Count > 0 )
		{
			newMaskMaterialList.AddRange( materialList );
		}

		int totalCount = m_cMaskMaterialList.Count + materialList.Count;

		// The merged array is sized to hold every existing and received entry.
		PktStruct.ITEM_CARD [] newMaskMaterial = new PktStruct.ITEM_CARD[totalCount];
		int i = 0;
		foreach( var iter in m_cMaskMaterialList )
		{
			newMaskMaterial[i].m_nCode = iter.m_nCode;
			newMaskMaterial[i].m_nRemainCount = iter.m_nRemainCount;
			i++;
		}

		for( int k = 0; k < materialList.Count; k++ )
		{
			bool bNew = true;
			// The search range includes codes appended earlier in this batch, so a code repeated
			// in materialList merges into its first copy.
			for( int j = 0; j < i; j++ )
			{
				if( newMaskMaterial[j].m_nCode == materialList[k].m_nCode )
				{
					newMaskMaterial[j].m_nRemainCount += materialList[k].m_nRemainCount;
					bNew = false;
					ItemMaskMaterial mat = GetMaskMaterial( materialList[k].m_nCode );
					if( mat != null )
						Debug.Log( mat.name + " 추가됨 ," + materialList[k].m_nRemainCount );
				}
			}
			if( bNew )
			{
				ItemMaskMaterial mat = GetMaskMaterial( materialList[k].m_nCode );
				if(mat != null)
					Debug.Log( mat.name + " 새로 추가됨 ," + materialList[k].m_nRemainCount );

				newMaskMaterial[i].m_nCode = materialList[k].m_nCode;
				newMaskMaterial[i].m_nRemainCount = materialList[k].m_nRemainCount;
				i++;
			}
		}
		
		// Only the first i slots are copied back; slots left unused because of merged duplicates
		// are dropped.
		m_cMaskMaterialList.Clear();
		for (int j = 0; j < i; j++)
		{
			m_cMaskMaterialList.Add(newMaskMaterial[j]); 
		}
	}

	/// <summary>
	/// Adds materialCount to the entry with that code by removing it and appending a replacement
	/// with the summed count, so a touched entry moves to the end of the list. An unknown code is
	/// simply appended.
	/// </summary>
	public void AddMaskMaterial(int materialCode, int materialCount)
	{
		for (int i = 0; i < m_cMaskMaterialList.Count; i++)
		{
			if (m_cMaskMaterialList[i].m_nCode == materialCode)
			{
				materialCount = m_cMaskMaterialList[i].m_nRemainCount + materialCount;
				m_cMaskMaterialList.RemoveAt(i);
				break;
			}
		}

		m_cMaskMaterialList.Add( new PktStruct.ITEM_CARD( materialCode, materialCount));
	}
	
	/// <summary>
	/// Keeps only uniform, shoes and ball cards as the newly worn item and adds them to the owned
	/// items. Other types clear the stored code and count to 0.
	/// </summary>
	public void AddNewPutOnItem( PktStruct.ITEM_CARD card )
	{
		BaseItemCard.ITEM_TYPE itemType = BaseItemCard.GetItemTypeByItemCode( card.m_nCode );
		if( itemType != BaseItemCard.ITEM_TYPE.UNIFORM &&
		    itemType != BaseItemCard.ITEM_TYPE.SHOES   &&
		    itemType != BaseItemCard.ITEM_TYPE.BALL       )
		{
			newPupOnItme.m_nCode = 0;
			newPupOnItme.m_nRemainCount = 0;
		}
		else
		{
			newPupOnItme = card;
			Instance.AddNewMyItemCard( card.m_nCode, card.m_nRemainCount );
		}
	}

	public void ClearComeBackUserInfo( )
	{
		comeBackUserReward = false;
		comeBackUserList.Clear();
		comeBackUserMyAMatchRewardList.Clear();
		comeBackUserFriendAMatchRewardList.Clear();
	}

	/// <summary>
	/// Rebuilds the comeback reward state from the mailbox. Each mail is reported once per team
	/// name, post code and sender. PlayerPrefs.GetInt returns 0 for a missing key, and the key is
	/// set to 1 the first time, so later calls skip mail already seen.
	/// </summary>
	public void UpdateComeBackUserPostInfo( )
	{
		ClearComeBackUserInfo();
		for (int i = 0; i < mailInfoList.Count; ++i)
		{
			MailInfo info = mailInfoList[i];
			
			//친구추천 보상 (1회한정)
			if(info.postCode == "H002")
			{
				string key = string.Format("${0}:{1}:{2}",myTeamName,info.postCode,info.senderTeamName);
				
				int checkRewardCount = PlayerPrefs.GetInt(key);
				
				if(checkRewardCount==0)
				{
					PlayerPrefs.SetInt(key,1);
					comeBackUserReward = true;
				}
			}
			//사용하지 않는 우편
			else if(info.postCode == "H001")
			{
				continue;
			}
			//친구랭킹 보상
			else if(info.postCode == "H003")
			{
				string key = string.Format("${0}:{1}:{2}",myTeamName,info.postCode,info.senderTeamName);
				
				int checkRewardCount = PlayerPrefs.GetInt(key);
				
				if(checkRewardCount==0)
				{
					PlayerPrefs.SetInt(key,1);
					comeBackUserList.Add(info.senderTeamName);
				}
			}
			//A매치 10 ,50 ,100 ,200, 300 상금 
			else if(info.postCode == "H004" ||info.postCode == "H005" ||info.postCode == "H006" ||info.postCode == "H007" ||info.postCode == "H008")
			{
				// Maps the five post codes to the amount stored alongside the sender name.
				int reward = 0;
				if(info.postCode == "H004"){
					reward = 10;
				}else if(info.postCode == "H005"){
					reward = MAX_INGAME_FRIENDS;
				}else if(info.postCode == "H006"){
					reward = 100;
				}else if(info.postCode == "H007"){
					reward = 200;
				}else if(info.postCode == "H008"){
					reward = 300;
				}
			
				//나 자신이 특정 기준인경우
				if(info.senderType == 1)
				{
					string key = string.Format("${0}:{1}:{2}",myTeamName,info.postCode,info.senderTeamName);				
					
					int checkRewardCount = PlayerPrefs.GetInt(key);
					
					if(checkRewardCount==0)
					{
						PlayerPrefs.SetInt(key,1);
						comeBackUserMyAMatchRewardList.Add(new KeyValuePair<string,int>(info.senderTeamName,reward));
					}
				}
				//친구가 특정 기준인경우
				else if(info.senderType == 0)
				{
					string key = string.Format("${0}:{1}:{2}",myTeamName,info.postCode,info.senderTeamName);
					
					int checkRewardCount = PlayerPrefs.GetInt(key);
					
					if(checkRewardCount == 0)
					{
						PlayerPrefs.SetInt(key,1);
						comeBackUserFriendAMatchRewardList.Add(new KeyValuePair<string,int>(info.senderTeamName,reward));
					}
				}
			}
		}
	}	
	
	/// <summary>
	/// Assumes myFriendList is already in rank order: each entry's new rank becomes its position
	/// plus one, and its previous new rank becomes its old rank. Sort the list before calling.
	/// </summary>
	public void UpdateFriendBattleRank( )
	{
		for( int i = 0; i < myFriendList.Count; ++i )
		{
			myFriendList[i].oldRank = myFriendList[i].newRank;
			myFriendList[i].newRank = i+1;
		}
	}
	
	/// <summary>
	/// Same rank update as above, applied to the group battle team list, which must also be sorted
	/// first.
	/// </summary>
	public void UpdateGroupBattleRank( )
	{
		for( int i = 0; i < groupBattleTeamInfoList.Count; ++i )
		{
			groupBattleTeamInfoList[i].oldRank = groupBattleTeamInfoList[i].newRank;
			groupBattleTeamInfoList[i].newRank = i+1;
		}
	}

	void CheckMonthlyAttendanceResult( bool success, int resultValue )
	{
		if (success)
		{
			firstSendAttendanceCheck = true;
			waitAttendanceResponse = false;
		}
	}
	
	/// <summary>
	/// Any reply clears the waiting flag. Only a success marks the reward as received, enables the
	/// today player pack check and logs the attendance day event.
	/// </summary>
	void CheckMonthlyAttendanceRewardResult( bool success, int resultValue )
	{
		if (success)
		{
			waitAttendanceResponse = false;
			receiveAttendanceReward = true;
			checkShowTodayPlayerPack = true;			

			// [LOBBY][ATTENDANCE][MONTH][DAY]
			FenretoLogManager.Instance.Event( Instance.attendanceDay );
		}
		else
		{
			waitAttendanceResponse = false;
			receiveAttendanceReward = false;
			checkShowTodayPlayerPack = false;
		}
	}

	/// <summary>
	/// Returns the single league to a fresh state at Amateur, year 1, round 1, and zeroes the
	/// stored first-round flag for this team.
	/// </summary>
	public void Reset_SingleLeagueInfo()
	{
		bSingleLeagueFinalized = false;
		mySingleLeagueRank = 0;
		mySingleLeagueReSeasonPlay = false;		// 새 시즌 도전
		bSingleLeagueBestPlayer_Requestable = true;
		myPreviousSingleLeagueRound = 0;
		myPreviousSingleLeagueGrade = -1;
		myPreviousSingleLeagueYear = 0;
		mySingleLeagueWin = 0;
		mySingleLeagueLose = 0;
		mySingleLeagueDraw = 0;
		mySingleLeagueWinPoint = 0;
		
		singleLeaguePrevRoundMyRankNumber = 0;
		singleLeagueCurrentRoundMyRankNumber = 0;
		nIsSingleLeagueEndReward = 0;
		singleLeagueSeasonEnd = false;
		ClearSingleLeagueList();
		Set_Grade_Year_Round( (int)SingleLeagueGradeClass.Amateur , 1 , 1 );
		
		PlayerPrefs.SetInt( "$"+Instance.myTeamName+"SingleLeagueFirstRound"   , 0    );
	}
	
	public void VIPmileageInfoRequest(int detail)
	{	
		NetManager.Instance.VIPmileageInfoRequest(VIPmileageInfo_FromNet, detail);
		Debug.Log( " vip 마일리지 정보 요청  " );
	}
	
	/// <summary>
	/// Only logs the outcome; any mileage data is handled elsewhere.
	/// </summary>
	public void VIPmileageInfo_FromNet(bool bSuccess , int resultValue )
	{
		if (bSuccess)
		{
			Debug.Log( "vip 정보 수신 완료" );
		}
		else
		{
			Debug.Log( "vip 마일리지 error" );
		}
	}

	/// <summary>
	/// Both additional-reward callbacks mark their check as done whatever the result, so a failed
	/// request is not retried through these flags.
	/// </summary>
	void Check_NewUser_AddedAttendanceRewardResult( bool success, int resultValue )
	{
		waitAttendanceResponse = false;
		checkedNewUserAddedAttendanceReward = true;
	}

	void Check_Comeback_AddedAttendanceRewardResult( bool success, int resultValue )
	{
		waitAttendanceResponse = false;
		checkedComebackAddedAttendanceReward = true;
	}
	
	/// <summary>
	/// Returns the map key of the first reward whose tutorialNo equals the category, cast to
	/// Tutorial.Reward, or UNKNOWN when no entry matches.
	/// </summary>
	public Tutorial.Reward FindTutorialRewardByCategory(Tutorial.Category category)
	{
		Tutorial.Reward reward = Tutorial.Reward.UNKNOWN; 
		foreach( KeyValuePair<int, System.Object> iter2 in tutorialRewardMap )
		{
			TutorialReward tr = iter2.Value as TutorialReward;
			if (tr.tutorialNo == ((int)category))
			{
				reward = (Tutorial.Reward)iter2.Key;
				break;
			}
		}
		return reward;
	}
	
	/// <summary>
	/// The unlocks form a chain, each needing the previous one plus 3 games of the previous mode.
	/// Disabling the tutorial or being a season 1 user unlocks every mode.
	/// </summary>
	public bool isBattleLeagueUnlocked
	{
		get {
			return !configShowTutorial || isSeason1User || myTotalSingleLeagueGameCount.v >= 3;
		}
	}

	public bool isSpecialLeagueUnlocked
	{
		get {
			return !configShowTutorial || isSeason1User || (isBattleLeagueUnlocked && myTotalBattleLeagueGameCount.v >= 3);
		}
	}

	public bool isGoldengoalBattleUnlocked
	{
		get {
			return !configShowTutorial || isSeason1User || (isSpecialLeagueUnlocked && myTotalSpecialLeagueGameCount.v >= 3);
		}
	}
	
	public bool isSupercupUnlocked
	{
		get {
			return !configShowTutorial || isSeason1User || (isGoldengoalBattleUnlocked && myTotalGoldengoalGameCount >= 3);
		}
	}
	
	public bool isMultiGameUnlocked
	{
		get {
			// Multi game is also open when the OPEN_COMPLETE tutorial property is -1, without the
			// super cup condition.
			return !configShowTutorial || isSeason1User || TutorialManager.Instance.GetProperty(Tutorial.Category.OPEN_COMPLETE) == -1 || (isSupercupUnlocked && myTotalSupercupGameCount >= 3);
		}
	}
	
	public bool isSeason1User
	{
		get {
			return tacticsAttack > 0;
		}
	}
	
	/// <summary>
	/// Uploads a power score only when signed in and when it differs from the last value sent. For
	/// example, team power 3000, 120 matches and grade 4 (80 points) give 1000+3000+120+80 = 4200.
	/// </summary>
	public void UpdateMyLeaderboardScore()
	{
		// 구글플러스 리더보드 업로드
		if (!KakaoManager.Instance.IsConnectedToGooglePlus)
			return;
		
		// 파워 계산법
		// 전체 팀 파워 수치(0 ~ 5000)
		// 50경기 도전했을때 최대 AMatch 경기수 (0 ~ 500)
		// 그룹배틀 리그 (0 ~ 200)
		
		int basePoint = 1000;
		
		int teamPower = GetMyTeamPower();
		
		int amatch = aMatchCount;
		
		int groupBattle = myGroupBattleLeagueGrade * 20;
		
		// 전체 팀 파워 수치(0 ~ 5000)
		// 경기수(0 ~ 500)
		// 그룹배틀 리그 (0 ~ 200)
		
		int powerValue = basePoint + teamPower + amatch + groupBattle;
		
		if (myLastLeaderboardScore != powerValue)
		{
			myLastLeaderboardScore = powerValue;
			
			KakaoFenreto.Instance.UpdateLeaderboardScore(powerValue);
		}
	}
	
	/// <summary>
	/// Golden goal games always run at 1. Otherwise the speed-up applies in battle minimap mode,
	/// and in single minimap mode only while the camera is not in user-control mode.
	/// </summary>
	public float GetCurrentGameSpeed()
	{
		float tempSpeed = 1f;
		if (goldenGoalGame == false)
		{
			if (gameMode == GameMode.SINGLE_MINIMAP_MODE && !ZoomCameraController.IsUserControllMode())
			{
				tempSpeed = gameSpeedUp.v;
			}
			else if( gameMode == GameMode.BATTLE_MINIMAP_MODE )
			{
				tempSpeed = gameSpeedUp.v;
			}
		}
		
		return tempSpeed;
	}
	
	/// <summary>
	/// Returns null when the id is not in myNotInstallGameFriendMap.
	/// </summary>
	public MyNotInstallGameFriendInfo GetMyNotInstallGameFriendInfo( string kakaoId )
	{
		MyNotInstallGameFriendInfo info = null;
		if (myNotInstallGameFriendMap.TryGetValue( kakaoId , out info ))
		{
			return info;
		}
		return null;
	}
	
	/// <summary>
	/// Matching entries are copied to 'to', and also to myFriendList and myFriendMap when
	/// to_ingameFriend is set, before being removed from 'from'. The matches are collected before
	/// RemoveAll, which keeps the copy intact.
	/// </summary>
	public void MoveIngameFriend( List<MyFriendInfo> from, List<MyFriendInfo> to, Predicate<MyFriendInfo> match, bool to_ingameFriend = false )
	{
		List<MyFriendInfo> tmp = from.FindAll(match);
		to.AddRange(tmp);
		if( to_ingameFriend )
		{
			myFriendList.AddRange(tmp);
			foreach( var info in tmp )
			{
				myFriendMap[info.kakaoId] = info;
			}
		}
		from.RemoveAll(match);
	}
	
	public List<MyFriendInfo> GetMultiDeleteTargetList()
	{
		// Builds a new list on each call; changing it does not affect myIngameFriendList.
		return myIngameFriendList.FindAll( (MyFriendInfo info) => {return info.bMultiCheck_Delete;} );
	}
	
	public void UpdateFriendListIngameAndFacebook()
	{
		myFriendListIngameAndFacebook = myFriendList.FindAll( ( MyFriendInfo info ) => { return info.representPlayerCardCode != 0; } );
	}
	
	public bool IsMyIngameFriendListFull
	{
		get
		{
			return myIngameFriendList.Count >= MAX_INGAME_FRIENDS;
		}
	}
	
	public bool IsMyIngameFriendRequestListFull
	{
		get
		{
			return myIngameFriendReqList.Count >= MAX_INGAME_FRIEND_REQUESTS;
		}
	}

	/// <summary>
	/// Removes Facebook friends from every friend collection. The map is rebuilt with the other
	/// entries and then swapped in, so any code holding the old map reference still sees the
	/// Facebook entries.
	/// </summary>
	public void RemoveFacebookFriends()
	{
		myFacebookFriendList.Clear();
		
		pubIdListToNetRequest_FacebookInviteReward.Clear();
		
		myFriendListIngameAndFacebook.RemoveAll( ( MyFriendInfo info ) =>
		{
			return info.friendType == MyFriendInfo.FriendType.Facebook;
		}
		);
		
		myFriendList.RemoveAll( (MyFriendInfo info) =>
		{
			return info.friendType == MyFriendInfo.FriendType.Facebook;
		}
		);
		
		Dictionary<string, MyFriendInfo> myFacebookMap = new Dictionary<string, MyFriendInfo>();
		foreach( KeyValuePair<string, MyFriendInfo> it in myFriendMap )
		{
			if( it.Value.friendType != MyFriendInfo.FriendType.Facebook )
			{
				myFacebookMap[it.Key] = it.Value;
			}
		}
		myFriendMap = myFacebookMap;
	}

	/// <summary>
	/// Local push checks run only for a signed-in user, in this fixed order.
	/// </summary>
	void CheckLocalPush( bool isPaused )
	{
		if (!KakaoManager.Instance.IsSignedIn())
			return;
	
		CheckWhistleLocalPush( isPaused, LocalPushType.WHISTLE );
		CheckGroupBattleEndLocalPush( isPaused, LocalPushType.GROUP_BATTLE_END );
		CheckGroupBattleStartLocalPush( isPaused, LocalPushType.GROUP_BATTLE_START );
	}
}
