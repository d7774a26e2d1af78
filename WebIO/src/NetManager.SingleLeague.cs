/*
 * Runs the single league's web exchanges: best-player records, match start, match end and the
 * end-of-league reward request. Each request method stores the caller's callback in callbackFuncs
 * under its CallBackType, builds a packet and hands it to SendMessageToServer together with the
 * matching result method. Each result method turns the reply string into a typed packet with
 * CheckResult and updates GameManager and MissionManager. It then calls ProcessCallBack with true
 * and 1 on Success, false and -100 on Fail, and false and -1 when no packet was produced. The
 * start reply fills the boost and random item slots that the end request reads back, and the end
 * request fills tempPlayerRecord, which the end reply adds to each card's totals, so the calls
 * belong in the order start, end request, end reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;


#pragma warning disable 252,253,219

public partial class NetManager : MonoBehaviour
{
	/* 싱글리그 - 베스트플레이어 */
	// 싱글리그 - 베스트플레이어
	public void SingleLeagueBestPlayerResult( string resString )
	{
		// CheckResult receives the handler name, the raw reply and the callback slot index; a null
		// return is the only case reported with code -1, which keeps parse or check failures apart
		// from a server-side Fail.
		WebResSLeagueBestPlayer recvPacket = CheckResult<WebResSLeagueBestPlayer>("SingleLeagueBestPlayerResult", resString, (int)CallBackType.SINGLE_LEAGUE_BESTPLAYER);
		if(recvPacket == null)
		{
			ProcessCallBack( CallBackType.SINGLE_LEAGUE_BESTPLAYER, false, -1 );
		}
		else
		{
			// Only Success and Fail are compared here; the best-player lists are touched only on
			// Success.
			if(recvPacket.m_nResult == WebResSLeagueBestPlayer.Success)
			{
				// Each of the four record lists (assist, defense, goal, saving) is cleared before
				// AddRange, so after a successful reply the stored lists hold exactly the server's
				// entries rather than growing with every call.
				GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Assist.Clear();
				GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Assist.AddRange(recvPacket.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Assist);
				
				GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Defense.Clear();
				GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Defense.AddRange(recvPacket.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Defense);
				
				GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Goal.Clear();
				GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Goal.AddRange(recvPacket.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Goal);
				
				GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Saving.Clear();
				GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Saving.AddRange(recvPacket.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Saving);

				ProcessCallBack( CallBackType.SINGLE_LEAGUE_BESTPLAYER, true, 1 );
				
			}
			else if(recvPacket.m_nResult == WebResSLeagueBestPlayer.Fail)
			{
				// -100 marks a reply that parsed but carried the Fail result.
				ProcessCallBack( CallBackType.SINGLE_LEAGUE_BESTPLAYER, false, -100 );
			}
		}

	}
	
	
	
	/* 싱글리그 - 싱글플레이 시작  */
	// 싱글리그 - 싱글플레이 시작
	public void SingleLeagueStartSinglePlayRequest(CallBackFunc del, bool[] selItems, int matchTeamIndex)
	{
		// The slot is written before sending; a second start request issued before the first reply
		// arrives replaces the earlier callback in the same slot.
		callbackFuncs[(int)CallBackType.SINGLE_LEAGUE_GAME_START] = del;
		
		WebReqStartSinglePlay packet = new WebReqStartSinglePlay();
		
		// selItems needs at least four entries; each true index from 0 to 3 is sent as a byte,
		// e.g. {true, false, true, false} sends [0, 2].
		for(int i = 0; i < 4; ++i)
		{
			if(selItems[i])
			{
				packet.m_Content.m_cSelectPlayItem.Add((byte)i);
			}
		}
		
		// The two random items picked for this match go with the request; the success handler then
		// zeroes mySingleLeagueRandomItem so they are not sent again.
		packet.m_Content.m_nRandomItem1 = GameManager.Instance.mySingleLeagueRandomItem[0];
		packet.m_Content.m_nRandomItem2 = GameManager.Instance.mySingleLeagueRandomItem[1];
		
		packet.m_Content.m_nOtherTeamIndex = matchTeamIndex;
		
		packet.m_Content.m_nUseItemCode = GameManager.Instance.useInGameItemCode.v;
		
		// SingleLeagueStartSinglePlayResult is bound as the handler for this reply.
		SendMessageToServer(packet, new WebIO.OnWebResult(SingleLeagueStartSinglePlayResult), (int)CallBackType.SINGLE_LEAGUE_GAME_START);
	}
	
	
	// 싱글리그 - 싱글플레이 시작
	public void SingleLeagueStartSinglePlayResult( string resString )
	{		
		WebResStartSinglePlay recvPacket = CheckResult<WebResStartSinglePlay>("SingleLeagueStartSinglePlayResult", resString, (int)CallBackType.SINGLE_LEAGUE_GAME_START);
		if(recvPacket == null)
		{
			ProcessCallBack( CallBackType.SINGLE_LEAGUE_GAME_START, false, -1 );
		}
		else
		{
			if(recvPacket.m_nResult == WebResStartSinglePlay.Success)
			{
				// Both gaps are taken before the local balances are overwritten, so they measure
				// what the start cost, e.g. gold 5000 locally and 4200 from the server gives
				// goldGap -800, logged as 800 through Mathf.Abs.
				int cashGap = recvPacket.m_nFinalCash - GameManager.Instance.myCash.v;
				int goldGap = (int)(recvPacket.m_nFinalGold - GameManager.Instance.myGold.v);

				// The server's final whistle, gold and cash values replace the local ones rather
				// than being adjusted by the gaps.
				GameManager.Instance.myWhistleCount.v = recvPacket.m_nFinalBallCount;
				GameManager.Instance.myGold.v = recvPacket.m_nFinalGold;
				GameManager.Instance.myCash.v = recvPacket.m_nFinalCash;
				
				GameManager.Instance.ClearEnemyActiveMultiSetDeck();
				
				// Four boost slots are filled from the server list in order; slots past the list's
				// count are set to 0 so no code from an earlier match remains. Entries past the
				// fourth are not copied. SingleLeagueEndSinglePlayRequest later reads these same
				// slots and sends only codes above zero.
				int[] itemCode = new int[4];
				for(int i = 0; i <4 ; ++i)
				{
					if(i < recvPacket.m_cListBoostItem.Count)
					{
						GameManager.Instance.myTeamUseBoostItemInGame[i] = recvPacket.m_cListBoostItem[i].m_nCode;
						itemCode[i] = recvPacket.m_cListBoostItem[i].m_nCode;
					}
					else
					{
						GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
						itemCode[i] = 0;
					}
				}
				FenretoLogManager.Instance.BuyBooster('S', Mathf.Abs(goldGap), Mathf.Abs(cashGap), itemCode);
				
				// Random item codes copy into myTeamUseRandomItemInGame in list order; the second
				// loop zeroes the slots from the list's count up to two, e.g. one item returned
				// sets slot 0 to its code and slot 1 to 0.
				for(int i = 0; i < recvPacket.m_cListRandomItem.Count; ++i)
				{
					GameManager.Instance.myTeamUseRandomItemInGame[i] = recvPacket.m_cListRandomItem[i].m_nCode;
				}
				for(int i = recvPacket.m_cListRandomItem.Count; i < 2; ++i)
				{
					GameManager.Instance.myTeamUseRandomItemInGame[i] = 0;
				}
				
				// The lobby selections sent with the request are cleared once the server has
				// accepted them.
				for(int i = 0; i < 2; ++i)
				{
					GameManager.Instance.mySingleLeagueRandomItem[i] = 0;
				}
				
				// The currently equipped uniform and shoes codes are recorded for the match, then
				// UseEquipItemByPlayGame receives the uniform and shoes the server reports as
				// used, and its return value is kept in remainItemZeroGamePlay.
				GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
				GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();
				GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(recvPacket.m_nUsedUniform, recvPacket.m_nUsedShoes);
				GameManager.Instance.UseItemByPlayGame(GameManager.Instance.useInGameItemCode.v);
				
				// matchIndex packs grade, year and round into decimal digits: grade 2, year 3,
				// round 15 gives 3 * 10000 + 3 * 100 + 15 = 30315. Year and round each need to
				// stay below 100 for the fields not to overlap; SingleLeagueEndSinglePlayResult
				// builds the same number for its log.
				int matchIndex = (GameManager.Instance.mySingleLeagueGrade + 1) * 10000 
				+ GameManager.Instance.mySingleLeagueYear * 100 
				+ GameManager.Instance.mySingleLeagueRound;

				// The match start is logged with mode 'S'; the empty strings and zeros fill
				// parameters this mode does not use.
				FenretoLogManager.Instance.GameStart('S', matchIndex, string.Empty, string.Empty, 0, 0, 0, 0);
				
				ProcessCallBack( CallBackType.SINGLE_LEAGUE_GAME_START, true, 1 );
			}
			else if(recvPacket.m_nResult == WebResStartSinglePlay.Fail)
			{
				ProcessCallBack( CallBackType.SINGLE_LEAGUE_GAME_START, false, -100 );
			}
		}
	}
	
	
	
	/* 싱글리그 - 싱글플레이 종료  */
	private void SetMissionChangeConditionInfo(ref List<ACHIEVE_CONDITION> setList, ref List<ACCUMULATE_CONDITION> accList)
	{
	    // Copies pending mission condition changes from MissionManager into the two outgoing
	    // lists. Entries of changeConditionInfoList become ACHIEVE_CONDITION items carrying type,
	    // mission number, condition number, count and round. Entries of both the challenge map and
	    // the achievement map become ACCUMULATE_CONDITION items carrying only condition number and
	    // count, and both go into accList. Items are appended without clearing either list, and
	    // MissionManager's collections are only read here.
	    for(int i = 0; i < MissionManager.Instance.changeConditionInfoList.Count; ++i)
	    {
	        MissionManager.ChangeConditionInfo change = MissionManager.Instance.changeConditionInfoList[i];
	        
	        ACHIEVE_CONDITION achiCond = new ACHIEVE_CONDITION();
            achiCond.m_nMissionType = (byte)change.missionType;
            achiCond.m_nMissionNumber = change.missionIndex;
            achiCond.m_nConditionNumber = change.conditionIndex;
            achiCond.m_nCurCount = change.changeValue;
	        achiCond.m_nRound = change.round;
            
            setList.Add(achiCond);
            
            Debug.Log(string.Format("#*#* 미션 컨디션 갱신<1> : {0} == {1} == {2} == {3}", change.missionType, change.missionIndex, change.conditionIndex, change.changeValue));
	    }
	    
	    // Only the map values are used; the int keys play no part in what is sent.
	    foreach(KeyValuePair<int, MissionManager.ChangeConditionInfo> key in MissionManager.Instance.challengeChangeConditionInfoMap)
	    {
	        MissionManager.ChangeConditionInfo change = key.Value;
	        
	        ACCUMULATE_CONDITION accCond = new ACCUMULATE_CONDITION();
            accCond.m_nConditionNumber = change.conditionIndex;
            accCond.m_nCurCount = change.changeValue;
            
            accList.Add(accCond);
            
            Debug.Log(string.Format("#*#* 미션 컨디션 갱신<2> : {0} == {1} == {2} == {3}", change.missionType, change.missionIndex, change.conditionIndex, change.changeValue));
	    }
	    
	    foreach(KeyValuePair<int, MissionManager.ChangeConditionInfo> key in MissionManager.Instance.achievementChangeConditionInfoMap)
	    {
	        MissionManager.ChangeConditionInfo change = key.Value;
	        
	        ACCUMULATE_CONDITION accCond = new ACCUMULATE_CONDITION();
            accCond.m_nConditionNumber = change.conditionIndex;
            accCond.m_nCurCount = change.changeValue;
            
            accList.Add(accCond);
            
            Debug.Log(string.Format("#*#* 미션 컨디션 갱신<3> : {0} == {1} == {2} == {3}", change.missionType, change.missionIndex, change.conditionIndex, change.changeValue));
	    }
	}
	
	/// <summary>
	/// Refills singleLeagueEndGameSendCompleteList from GetCurrentCompleteMissionList, clearing it
	/// first so earlier results do not repeat. Each listed mission is then appended to setList as a
	/// COMPLETE_MISSION with its table's mission type, mission index, sendMissionState and round.
	/// </summary>
	private void SetMissionCompleteInfoForSingleLeagueGameEnd(ref List<COMPLETE_MISSION> setList)
	{
        MissionManager.Instance.singleLeagueEndGameSendCompleteList.Clear();
        MissionManager.Instance.GetCurrentCompleteMissionList(ref MissionManager.Instance.singleLeagueEndGameSendCompleteList, false, false, true);
        
        for(int i = 0; i < MissionManager.Instance.singleLeagueEndGameSendCompleteList.Count; i++)
        {
            MissionManager.MyMissionInfo tempMission = MissionManager.Instance.singleLeagueEndGameSendCompleteList[i];
            
            COMPLETE_MISSION tempSendMission = new COMPLETE_MISSION();
            tempSendMission.m_nType = (byte)tempMission.missionTable.missionType;
            tempSendMission.m_nMissionNumber = tempMission.missionIndex;
            tempSendMission.m_nProgressState = (byte)tempMission.sendMissionState;
            tempSendMission.m_nRound = tempMission.missionRound;
            
            setList.Add(tempSendMission);
        }
	}


	/// <summary>
	/// Builds the end-of-match report: score, gold earned in play, per-player statistics for the
	/// eleven slots, NPC statistics, the boost and random items used, and mission condition and
	/// completion lists. On the way it also writes the same player statistics into tempPlayerRecord
	/// for SingleLeagueEndSinglePlayResult to use after a successful reply.
	/// </summary>
	public void SingleLeagueEndSinglePlayRequest(CallBackFunc del, int matchTeamIndex, long gameGetGold)
	{
		callbackFuncs[(int)CallBackType.SINGLE_LEAGUE_GAME_END] = del;
		
		WebReqEndSinglePlay packet = new WebReqEndSinglePlay();
		
		
		// 경기결과(내팀득점, 상대팀득점)
		packet.m_Content.m_nMyTeamGoalPoint = GameManager.Instance.myTeamScore.v;
		// The opponent's score is sent in m_nLosePoint, the points conceded.
		packet.m_Content.m_nLosePoint = GameManager.Instance.enemyTeamScore.v;		
		
		
		// 인게임 획득 골드
		packet.m_Content.m_nInGameplayGold = gameGetGold;
		
		
		// 자신의 MVP 인덱스
		Player myMVP = GameManager.Instance.GetMyTeamMVP();
		// The MVP's nMyIndex is compared with the slot index i below, so only the slot whose index
		// equals it gets an MVP count of 1.
		int mvpIndex = myMVP.nMyIndex;
		
		
		// 플레이결과
		int otherTeamIndex = matchTeamIndex;
		// The opponent's team table supplies the NPC code for each slot through
		// enemyTeam.player[i].
		GameManager.SingleLeagueTeamTable enemyTeam = GameManager.Instance.GetSingleLeagueTeamTable(otherTeamIndex);
		// Exactly eleven slots are read, so both card lists, myPlayerGradePoint, tempPlayerRecord
		// and enemyTeam.player need at least eleven entries.
		for(int i = 0; i < 11; ++i)
		{
			GameManager.PlayerInfo myPlayer = GameManager.Instance.gamePlayMyTeamCardList[i];
			GameManager.PlayerCard myPlayerTable = GameManager.Instance.GetPlayerCardTable(myPlayer.index);
			
			PLAYER_RECORD playRecord = new PLAYER_RECORD();
			playRecord.m_tBaseCard.m_nCode = myPlayer.index;
			playRecord.m_tBaseCard.m_nUniqueID = myPlayer.uniqId;
			
			// Every statistic array has two entries that are summed, e.g. assists [1, 2] give 3.
			// The pass count adds successes and failures from both entries, while the pass success
			// count adds only the successes.
			playRecord.m_tRecord.m_nAssist = myPlayer.player.recordAssistCount[0] + myPlayer.player.recordAssistCount[1];
			playRecord.m_tRecord.m_nDefenseSuccess = myPlayer.player.recordDefenseCount[0] + myPlayer.player.recordDefenseCount[1];
			playRecord.m_tRecord.m_nGoal = myPlayer.player.recordGoalInCount[0] + myPlayer.player.recordGoalInCount[1];
			playRecord.m_tRecord.m_nMVP = (mvpIndex == i) ? 1 : 0;
			playRecord.m_tRecord.m_nPassCount = myPlayer.player.recordPassSuccessCount[0] + myPlayer.player.recordPassFailCount[0] + myPlayer.player.recordPassSuccessCount[1] + myPlayer.player.recordPassFailCount[1];
			playRecord.m_tRecord.m_nPassSuccessCount = myPlayer.player.recordPassSuccessCount[0] + myPlayer.player.recordPassSuccessCount[1];
			playRecord.m_tRecord.m_nPlayCount = 1;
			playRecord.m_tRecord.m_nSaving = myPlayer.player.recordSavingSuccessCount[0] + myPlayer.player.recordSavingSuccessCount[1];
			// The rating is capped at 10, e.g. a grade point of 11.5 is sent as 10; lower values
			// pass unchanged.
			playRecord.m_tRecord.m_fCumRating = Mathf.Min(10f, GameManager.Instance.myPlayerGradePoint[i]);
			
			packet.m_Content.m_cPCPlayRecordList.Add(playRecord);
			
			// The finished record is passed by ref to UpdateSingleLeagueUserPlayerRecord as soon
			// as it has been added to the packet.
			GameManager.Instance.UpdateSingleLeagueUserPlayerRecord(ref playRecord);
			
			
			GameManager.PlayerInfo enemyPlayer = GameManager.Instance.gamePlayEnemyTeamCardList[i];
			
			GAME_PLAY_NPC_BEST_RECORD npcRecord = new GAME_PLAY_NPC_BEST_RECORD();
			npcRecord.m_nAssistCount = enemyPlayer.player.recordAssistCount[0] + enemyPlayer.player.recordAssistCount[1];
			npcRecord.m_nDefenseCount = enemyPlayer.player.recordDefenseCount[0] + enemyPlayer.player.recordDefenseCount[1];
			npcRecord.m_nGoalCount = enemyPlayer.player.recordGoalInCount[0] + enemyPlayer.player.recordGoalInCount[1];
			npcRecord.m_nSaveCount = enemyPlayer.player.recordSavingSuccessCount[0] + enemyPlayer.player.recordSavingSuccessCount[1];
			npcRecord.m_nCode = enemyTeam.player[i];
			// An NPC record is sent only if at least one of its four counts is above zero; NPCs
			// with no assists, defenses, goals or saves are left out of the list.
			if(npcRecord.m_nAssistCount > 0
			|| npcRecord.m_nDefenseCount > 0
			|| npcRecord.m_nGoalCount > 0
			|| npcRecord.m_nSaveCount > 0
			)
			{
				packet.m_Content.m_cNpcPlayRecordList.Add(npcRecord);
			}
			
			
			// The slot is cleared and refilled with the same sums used in the packet record.
			// SingleLeagueEndSinglePlayResult adds these values to the card totals only after a
			// successful reply, so a failed request leaves the totals unchanged.
			GameManager.Instance.tempPlayerRecord[i].Clear();
			GameManager.Instance.tempPlayerRecord[i].playerCardID = myPlayer.uniqId;
			GameManager.Instance.tempPlayerRecord[i].assist = myPlayer.player.recordAssistCount[0] + myPlayer.player.recordAssistCount[1];
			GameManager.Instance.tempPlayerRecord[i].defense_success = myPlayer.player.recordDefenseCount[0] + myPlayer.player.recordDefenseCount[1];
			GameManager.Instance.tempPlayerRecord[i].goal = myPlayer.player.recordGoalInCount[0] + myPlayer.player.recordGoalInCount[1];
			GameManager.Instance.tempPlayerRecord[i].mvp = (mvpIndex == i) ? 1 : 0;
			GameManager.Instance.tempPlayerRecord[i].pass_count = myPlayer.player.recordPassSuccessCount[0] + myPlayer.player.recordPassFailCount[0] + myPlayer.player.recordPassSuccessCount[1] + myPlayer.player.recordPassFailCount[1];
			GameManager.Instance.tempPlayerRecord[i].pass_success = myPlayer.player.recordPassSuccessCount[0] + myPlayer.player.recordPassSuccessCount[1];
			GameManager.Instance.tempPlayerRecord[i].play_count = 1f;
			GameManager.Instance.tempPlayerRecord[i].saving = myPlayer.player.recordSavingSuccessCount[0] + myPlayer.player.recordSavingSuccessCount[1];
			GameManager.Instance.tempPlayerRecord[i].cum_rating = Mathf.Min(10f, GameManager.Instance.myPlayerGradePoint[i]);
		}
		
		
		// 사용한 부스터 아이템
		for(int i = 0; i < 4; ++i)
		{
			// Only slots with a positive code are reported, each with a count of 1; the zeroed
			// slots set by the start handler are skipped.
			if(GameManager.Instance.myTeamUseBoostItemInGame[i] > 0)
			{
				ITEM_CARD usedBoostItem = new ITEM_CARD();
				usedBoostItem.m_nCode = GameManager.Instance.myTeamUseBoostItemInGame[i];
				usedBoostItem.m_nRemainCount = 1;
				packet.m_Content.m_cListBoostItem.Add(usedBoostItem);
			}
		}
		
		// 사용한 랜덤아이템
		for(int i = 0; i < 2; ++i)
		{
			// The same rule applies to the two random item slots.
			if(GameManager.Instance.myTeamUseRandomItemInGame[i] > 0)
			{
				ITEM_CARD usedRandomItem = new ITEM_CARD();
				usedRandomItem.m_nCode = GameManager.Instance.myTeamUseRandomItemInGame[i];
				usedRandomItem.m_nRemainCount = 1;
				packet.m_Content.m_cListRandomItem.Add(usedRandomItem);
			}
		}
		
		// The mission helpers append into the packet's own lists, which start out empty in this
		// new packet.
		SetMissionChangeConditionInfo(ref packet.m_Content.m_cAchieveConditionList, ref packet.m_Content.m_cAccumulateConditionList);
		SetMissionCompleteInfoForSingleLeagueGameEnd(ref packet.m_Content.m_cCompleteMissionList);
		

        // The three loops below only write debug logs. The first and third look up each mission's
        // table with GetMissionTable so its name can be printed.
        for(int i = 0; i < packet.m_Content.m_cAchieveConditionList.Count; ++i)
        {
            GameManager.MissionTable table = GameManager.Instance.GetMissionTable((GameManager.MissionTable.MISSION_TYPE)packet.m_Content.m_cAchieveConditionList[i].m_nMissionType
                    , packet.m_Content.m_cAchieveConditionList[i].m_nMissionNumber);
            Debug.Log(string.Format(">>> 컨디션요청1 : {0} - {1} - {2} ( {3}-{4} )"
                    , table.name
                    , table.missionType
                    , table.index
                    , packet.m_Content.m_cAchieveConditionList[i].m_nConditionNumber
                    , packet.m_Content.m_cAchieveConditionList[i].m_nCurCount));
        }
        
        for(int i = 0; i < packet.m_Content.m_cAccumulateConditionList.Count; ++i)
        {
            Debug.Log(string.Format(">>> 컨디션요청1 : ( {0}-{1} )"
                    , packet.m_Content.m_cAccumulateConditionList[i].m_nConditionNumber
                    , packet.m_Content.m_cAccumulateConditionList[i].m_nCurCount));
        }
        
        for(int i = 0; i < packet.m_Content.m_cCompleteMissionList.Count; ++i)
        {
            GameManager.MissionTable table = GameManager.Instance.GetMissionTable((GameManager.MissionTable.MISSION_TYPE)packet.m_Content.m_cCompleteMissionList[i].m_nType
                    , packet.m_Content.m_cCompleteMissionList[i].m_nMissionNumber);
            Debug.Log(string.Format("<<< 완료요청 : {0} - {1} - {2} ## {3}"
                    , table.name
                    , table.missionType
                    , table.index
                    , packet.m_Content.m_cCompleteMissionList[i].m_nProgressState));
        }

		
		// SingleLeagueEndSinglePlayResult is bound as the handler for this reply.
		SendMessageToServer(packet, new WebIO.OnWebResult(SingleLeagueEndSinglePlayResult), (int)CallBackType.SINGLE_LEAGUE_GAME_END);
	}
	
	public void SingleLeagueEndSinglePlayResult( string resString )
	{		
		// Invalid replies and Fail results skip every state change below, including the mission
		// updates and the card totals.
		WebResEndSinglePlay recvPacket = CheckResult<WebResEndSinglePlay>("SingleLeagueEndSinglePlayResult", resString, (int)CallBackType.SINGLE_LEAGUE_GAME_END);
		if(recvPacket == null)
		{
			ProcessCallBack( CallBackType.SINGLE_LEAGUE_GAME_END, false, -1 );
		}
		else
		{
			if(recvPacket.m_nResult == WebResEndSinglePlay.Success)
			{
				// ClearEndGameInfo runs only after the server has accepted the report.
				MissionManager.Instance.ClearEndGameInfo();
				
				// The play result list is replaced only when a result info object exists. The
				// SetReward call that follows receives the three base reward codes, their counts,
				// whether each is stored directly, the base gold, the in-game gold and the sum of
				// rival and owner mission gold.
				if(GameManager.Instance.singleLeagueGameResultInfo != null)
				{
					GameManager.Instance.singleLeagueGameResultInfo.m_cListPlayResult.Clear();
					GameManager.Instance.singleLeagueGameResultInfo.m_cListPlayResult.AddRange(recvPacket.m_cListPlayResult);
				}
				
				// 보상아이템 정보 초기화 
				GameManager.Instance.SetReward(
					recvPacket.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode, 
					recvPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode,
					recvPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode,

					recvPacket.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount, 
					recvPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount, 
					recvPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount,

					(recvPacket.m_tMatchBaseReward.m_cWinItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT),
					(recvPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT),
					(recvPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT),
					
					recvPacket.m_tMatchBaseReward.m_nGold,
					recvPacket.m_nInGameplayGold,
                    recvPacket.m_nRivalMissionGold + recvPacket.m_nOwnerMissionGold);

				// The server's final whistle, gold, cash and social counts overwrite the local
				// values.
				GameManager.Instance.myWhistleCount.v = recvPacket.m_nFinalBallCount;
				GameManager.Instance.myGold.v = recvPacket.m_nFinalGold;
				GameManager.Instance.myCash.v =	recvPacket.m_nFinalCash;
				GameManager.Instance.mySocialCount.v = recvPacket.m_nFinalSocialCount;
				
                // The server's completion list updates the missions waiting for completion before
                // the rival and club owner reward info is cleared.
                MissionManager.Instance.UpdateWaitCompleteListMissionState(ref recvPacket.m_cCompleteMissionList, true);
				MissionManager.Instance.ClearSingleLeagueRivalMissionRewardInfo();
				MissionManager.Instance.ClearSingleLeagueClubOwnerMissionRewardInfo();
                
		        // A running rival or club owner mission is flagged complete and its table kept, so
		        // the reward display still has it after the mission lists are emptied below.
		        MissionManager.MyMissionInfo rivalMission = MissionManager.Instance.GetRunningRivalMission();
		        if(rivalMission != null)
		        {
		            MissionManager.Instance.rivalMissionComplete = true;
		            MissionManager.Instance.rivalMissonCompleteTable = rivalMission.missionTable;
		        }
		        
		        MissionManager.MyMissionInfo clubOwnerMission = MissionManager.Instance.GetRunningClubOwnerMission();
		        if(clubOwnerMission != null)
		        {
		            MissionManager.Instance.clubOwnerMissionComplete = true;
		            MissionManager.Instance.clubOwnerMissonCompleteTable = clubOwnerMission.missionTable;
		        }
		        
		        // Both lists are cleared only after the running missions have been read from them.
		        MissionManager.Instance.rivalMissionList.Clear();
		        MissionManager.Instance.clubOwnerMissionList.Clear();
		        
		        // For each reward entry, each of its two items with a positive code goes to slot 0
		        // (item 1) or slot 1 (item 2): type 5 fills the rival arrays, type 4 fills the
		        // club owner arrays, and other types fill neither. A later entry of the same type
		        // overwrites an earlier one's slot. Items marked for direct storage are also added
		        // to the inventory through AddNewMyItemCard.
		        if(recvPacket.m_cMissionRewardList != null)
		        {
        		    for (int i = 0; i < recvPacket.m_cMissionRewardList.Count; ++i)
                    {
                        
                        MISSION_REWARD misReward = recvPacket.m_cMissionRewardList[i];
                        
                        if (misReward.m_tRewardItem1.m_tItemCard.m_nCode > 0)
                        {
                            
                            if(recvPacket.m_cMissionRewardList[i].m_nType == 5)
                            {
                                MissionManager.Instance.rivalMissionRewardItemCode[0] = recvPacket.m_cMissionRewardList[i].m_tRewardItem1.m_tItemCard.m_nCode;
                                MissionManager.Instance.rivalMissionRewardItemCount[0] = recvPacket.m_cMissionRewardList[i].m_tRewardItem1.m_tItemCard.m_nRemainCount;
                            }
                            else
                            {
		                        if(recvPacket.m_cMissionRewardList[i].m_nType == 4)
		                        {
		                            MissionManager.Instance.clubOwnerMissionRewardItemCode[0] = recvPacket.m_cMissionRewardList[i].m_tRewardItem1.m_tItemCard.m_nCode;
		                            MissionManager.Instance.clubOwnerMissionRewardItemCount[0] = recvPacket.m_cMissionRewardList[i].m_tRewardItem1.m_tItemCard.m_nRemainCount;
		                        }
                            }
                            
                            if (misReward.m_tRewardItem1.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT)
                            {
                                GameManager.Instance.AddNewMyItemCard(recvPacket.m_cMissionRewardList[i].m_tRewardItem1.m_tItemCard.m_nCode, recvPacket.m_cMissionRewardList[i].m_tRewardItem1.m_tItemCard.m_nRemainCount);
                            }

                        }

                        if (misReward.m_tRewardItem2.m_tItemCard.m_nCode > 0)
                        {

                            if(recvPacket.m_cMissionRewardList[i].m_nType == 5)
                            {
                                MissionManager.Instance.rivalMissionRewardItemCode[1] = recvPacket.m_cMissionRewardList[i].m_tRewardItem2.m_tItemCard.m_nCode;
                                MissionManager.Instance.rivalMissionRewardItemCount[1] = recvPacket.m_cMissionRewardList[i].m_tRewardItem2.m_tItemCard.m_nRemainCount;
                            }
                            else
                            {
		                        if(recvPacket.m_cMissionRewardList[i].m_nType == 4)
		                        {
		                            MissionManager.Instance.clubOwnerMissionRewardItemCode[1] = recvPacket.m_cMissionRewardList[i].m_tRewardItem2.m_tItemCard.m_nCode;
		                            MissionManager.Instance.clubOwnerMissionRewardItemCount[1] = recvPacket.m_cMissionRewardList[i].m_tRewardItem2.m_tItemCard.m_nRemainCount;
		                        }
                            }
                            
                            if (misReward.m_tRewardItem2.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT)
                            {
                                GameManager.Instance.AddNewMyItemCard(recvPacket.m_cMissionRewardList[i].m_tRewardItem2.m_tItemCard.m_nCode, recvPacket.m_cMissionRewardList[i].m_tRewardItem2.m_tItemCard.m_nRemainCount);
                            }
                        }

                    }
		        }

	            // SuccessClubOwnerMission runs only when a club owner mission was flagged complete
	            // and at least one of its two reward slots holds a positive code.
	            if(MissionManager.Instance.clubOwnerMissionComplete)	
	            {
	                if(MissionManager.Instance.clubOwnerMissionRewardItemCode[0] > 0 || MissionManager.Instance.clubOwnerMissionRewardItemCode[1] > 0)
	                {
	                    MissionManager.Instance.SuccessClubOwnerMission();
	                }
	            }
		        
		        // Both arrays start at zero; a base reward fills its position (0 win, 1 clean
		        // sheet, 2 gap over three points) only when its code is positive.
		        int[] fenretoUnit = new int[3];
		        int[] fenretoUnitCount = new int[3];
		        if(recvPacket.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode > 0)
		        {
		            fenretoUnit[0] = recvPacket.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode;
		            fenretoUnitCount[0] = recvPacket.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount;
		        }
		        if(recvPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode > 0)
		        {
		            fenretoUnit[1] = recvPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode;
		            fenretoUnitCount[1] = recvPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount;
		        }
		        if(recvPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode > 0)
		        {
		            fenretoUnit[2] = recvPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode;
		            fenretoUnitCount[2] = recvPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount;
		        }
		        
				// Same packing as in the start handler, e.g. grade 0, year 1, round 5 gives 10105.
				int matchIndex = (GameManager.Instance.mySingleLeagueGrade + 1) * 10000 
				+ GameManager.Instance.mySingleLeagueYear * 100 
				+ GameManager.Instance.mySingleLeagueRound;
				
				// Camera mode is logged as 0 for AI, 1 for analog and 2 for touch; any other mode
				// keeps the initial 0.
				int cameraMode = 0;
	            if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE)
	            {
	                cameraMode = 0;
	            }                        
	            else if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE)
	            {
	                cameraMode = 1;
	            }                    
	            else if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE)
	            {
	                cameraMode = 2;
	            }		
				
                // The statistics stored by the end request are added to each player card's running
                // totals; a card ID that GetMyPlayerCardInfo cannot find is skipped.
                for(int i = 0; i < 11; ++i)
                {
                    GameManager.PlayerInfo pi = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.tempPlayerRecord[i].playerCardID);
                    if (pi != null)
                    {
                        pi.record_total_assist += GameManager.Instance.tempPlayerRecord[i].assist;
                        pi.record_total_cum_rating += GameManager.Instance.tempPlayerRecord[i].cum_rating;
                        pi.record_total_defense_success += GameManager.Instance.tempPlayerRecord[i].defense_success;
                        pi.record_total_goal += GameManager.Instance.tempPlayerRecord[i].goal;
                        pi.record_total_mvp += GameManager.Instance.tempPlayerRecord[i].mvp;
                        pi.record_total_pass_count += GameManager.Instance.tempPlayerRecord[i].pass_count;
                        pi.record_total_pass_success += GameManager.Instance.tempPlayerRecord[i].pass_success;
                        pi.record_total_playe_count += GameManager.Instance.tempPlayerRecord[i].play_count;
                        pi.record_total_saving += GameManager.Instance.tempPlayerRecord[i].saving;
                    }
                }
                
				// The logged gold is base reward + in-game gold + rival mission gold + owner
				// mission gold, e.g. 1000 + 350 + 200 + 0 = 1550.
				FenretoLogManager.Instance.GameEnd('S',
                		fenretoUnit,
                		fenretoUnitCount,
                		recvPacket.m_tMatchBaseReward.m_nGold + recvPacket.m_nInGameplayGold + recvPacket.m_nRivalMissionGold + recvPacket.m_nOwnerMissionGold,
                		GameManager.Instance.myTeamScore.v,
                		GameManager.Instance.enemyTeamScore.v,
                		0, 0,	// 우리팀 / 적팀의 인원수 
						matchIndex,
						string.Empty,
						string.Empty,
						0,
						0,
						cameraMode,
						GameManager.Instance.gamePlayRealTime.v,
						0,0,0,0);
				
				// The success callback runs only after all the state above has been updated.
				ProcessCallBack( CallBackType.SINGLE_LEAGUE_GAME_END, true, 1 );
			}
			else if(recvPacket.m_nResult == WebResEndSinglePlay.Fail)
			{
				ProcessCallBack( CallBackType.SINGLE_LEAGUE_GAME_END, false, -100 );
			}
		}
	}
	
	
	
	/* 싱글리그 - 보상하기 */
	// 싱글리그 - 보상요청
	public void SingleLeagueRewardRequest(CallBackFunc del)
	{
		// The caller's callback is stored in the reward slot, replacing any earlier one.
		callbackFuncs[(int)CallBackType.SINGLE_LEAGUE_REWARD] = del;
		
		
		WebReqReturnSingleLobby packet = new WebReqReturnSingleLobby();

		// The season mission is attached only when one is running and the current round equals the
		// schedule's length, e.g. round 20 of a 20-match schedule; otherwise m_tSeasonMission
		// keeps the values of a newly built packet.
		MissionManager.MyMissionInfo sm = MissionManager.Instance.GetRunningSeasonMission();
		if(sm != null && GameManager.Instance.mySingleLeagueRound == GameManager.Instance.singleLeagueMatchScheduleList.Count)
		{
			packet.m_Content.m_tSeasonMission.m_nMissionNumber = sm.missionIndex;
			packet.m_Content.m_tSeasonMission.m_nType = (byte)sm.missionTable.missionType;
			packet.m_Content.m_tSeasonMission.m_nProgressState = (byte)sm.missionState;
            packet.m_Content.m_tSeasonMission.m_nRound = sm.missionRound;
		}

		// SingleLeaguRewardResult is bound as the handler for this reply.
		SendMessageToServer(packet, new WebIO.OnWebResult(SingleLeaguRewardResult), (int)CallBackType.SINGLE_LEAGUE_REWARD);
	}

}
#pragma warning restore 252,253,219
