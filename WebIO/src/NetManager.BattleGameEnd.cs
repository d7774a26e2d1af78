/*
 * Sends end-of-match reports for friend and group battles to the server and applies the replies,
 * and also requests mission info. Each request method stores the caller's delegate in
 * callbackFuncs under a CallBackType slot, builds a packet from GameManager state (used items,
 * eleven player records, booster slots and mission conditions), and sends it with the matching
 * result method as handler. The request also copies each player's stats into
 * GameManager.tempPlayerRecord, and the result method reads them back after a successful reply to
 * add them to per-card totals, so a request must precede its result and those records must stay
 * untouched in between. Each result method reports -1 when CheckResult returns null and -100 on
 * Fail. On Success it applies rewards, the server's final currencies, league tallies and a log
 * entry, then reports true with 1.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using ChaGuPacketLib;
using PacketLib;

public partial class NetManager : MonoBehaviour
{
	#region Friend Battle
	
	/// <summary>
	/// Packs the finished friend match into a WebReqEndFriendBattlePlay and sends it. stageGold,
	/// myScore and enemyScore go into the packet unchanged, while every other field is read from
	/// GameManager, so its in-game arrays must still hold this match's data when this is called.
	/// </summary>
	public void FriendBattleGameEndRequest(CallBackFunc del, long stageGold, int myScore, int enemyScore)
	{
		// Stored under the same FRIEND_BATTLE_END_GAME index that is passed to SendMessageToServer
		// below; a second call before the reply overwrites the stored delegate.
		callbackFuncs[(int)CallBackType.FRIEND_BATTLE_END_GAME] = del;
		WebReqEndFriendBattlePlay req = new WebReqEndFriendBattlePlay();
		req.m_Content.m_nInGameplayGold = stageGold;
		req.m_Content.m_nMyTeamGoalPoint = myScore;
		req.m_Content.m_nLosePoint = enemyScore;
		// Four boost-item slots are scanned. A slot holding 0 or less counts as unused and is
		// skipped, and each used one is sent as a card with count 1, so an empty list goes out
		// when no boosts were used.
		for (int i = 0; i < 4; ++i)
		{
			if (GameManager.Instance.myTeamUseBoostItemInGame[i] > 0)
			{
				req.m_Content.m_cListBoostItem.Add(new PktStruct.ITEM_CARD(GameManager.Instance.myTeamUseBoostItemInGame[i], 1));	// 사용한 부스트아이템 목록
			}
		}
		// Same rule for the two random-item slots: only codes above 0 are added, each with count
		// 1.
		for (int i = 0; i < 2; ++i)
		{
			if (GameManager.Instance.myTeamUseRandomItemInGame[i] > 0)
			{
				req.m_Content.m_cListRandomItem.Add(new PktStruct.ITEM_CARD(GameManager.Instance.myTeamUseRandomItemInGame[i], 1));	// 사용한 랜덤아이템 목록
			}
		}
		
		// 플레이 기록 보내기
		int mvpPlayerIndex = 0;
		Player mvpPlayer = GameManager.Instance.GetMyTeamMVP();
		// mvpPlayerIndex starts at 0 and stays 0 when GetMyTeamMVP returns null, so in that case
		// the record at index 0 is flagged as MVP.
		if (mvpPlayer != null)
		{
			mvpPlayerIndex = mvpPlayer.nMyIndex;
		}
		// Exactly 11 records are built, one for each index 0 to 10 of gamePlayMyTeamCardList and
		// myPlayerGradePoint, so both need at least 11 entries. The MVP flag goes to the record
		// whose loop index equals the MVP's nMyIndex.
		for (int i = 0; i < 11; ++i)
		{
			PktStruct.PLAYER_RECORD	playerRecord = new PktStruct.PLAYER_RECORD();
			GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayMyTeamCardList[i];
			playerRecord.m_tBaseCard.m_nCode = playerInfo.tableOriginCardInfo.index;
			playerRecord.m_tBaseCard.m_nUniqueID = playerInfo.uniqId;
			playerRecord.m_tRecord.m_fCumRating = GameManager.Instance.myPlayerGradePoint[i];
			// Each counter array is read at two elements and the sent value is their sum; e.g.
			// recordAssistCount {1, 2} sends m_nAssist 3.
			playerRecord.m_tRecord.m_nAssist = playerInfo.player.recordAssistCount[0] + playerInfo.player.recordAssistCount[1];
			playerRecord.m_tRecord.m_nDefenseSuccess = playerInfo.player.recordDefenseCount[0] + playerInfo.player.recordDefenseCount[1];
			playerRecord.m_tRecord.m_nGoal = playerInfo.player.recordGoalInCount[0] + playerInfo.player.recordGoalInCount[1];
			playerRecord.m_tRecord.m_nMVP = (mvpPlayerIndex == i) ? 1 : 0;
			// Pass count is successes plus failures over both elements. Successes {3, 2} and
			// failures {1, 0} give m_nPassCount 6 and m_nPassSuccessCount 5.
			playerRecord.m_tRecord.m_nPassCount = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1]
				+ playerInfo.player.recordPassFailCount[0] + playerInfo.player.recordPassFailCount[1];
			playerRecord.m_tRecord.m_nPassSuccessCount = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1];
			// Play count is fixed at 1, so adding it to a card's totals counts this one match.
			playerRecord.m_tRecord.m_nPlayCount = 1;
			playerRecord.m_tRecord.m_nSaving = playerInfo.player.recordSavingSuccessCount[0] + playerInfo.player.recordSavingSuccessCount[1];
			req.m_Content.m_cPCPlayRecordList.Add(playerRecord);
			
			// tempPlayerRecord[i] is cleared and refilled with the same values just sent. The
			// result handler later looks the card up by playerCardID and adds these to its running
			// totals, which is why no local totals change at send time.
			GameManager.Instance.tempPlayerRecord[i].Clear();
			GameManager.Instance.tempPlayerRecord[i].playerCardID = playerInfo.uniqId;
			GameManager.Instance.tempPlayerRecord[i].assist = playerInfo.player.recordAssistCount[0] + playerInfo.player.recordAssistCount[1];
			GameManager.Instance.tempPlayerRecord[i].defense_success = playerInfo.player.recordDefenseCount[0] + playerInfo.player.recordDefenseCount[1];
			GameManager.Instance.tempPlayerRecord[i].goal = playerInfo.player.recordGoalInCount[0] + playerInfo.player.recordGoalInCount[1];
			GameManager.Instance.tempPlayerRecord[i].mvp = (mvpPlayerIndex == i) ? 1 : 0;
			GameManager.Instance.tempPlayerRecord[i].pass_count = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1]
				+ playerInfo.player.recordPassFailCount[0] + playerInfo.player.recordPassFailCount[1];
			GameManager.Instance.tempPlayerRecord[i].pass_success = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1];
			GameManager.Instance.tempPlayerRecord[i].play_count = 1;
			GameManager.Instance.tempPlayerRecord[i].saving = playerInfo.player.recordSavingSuccessCount[0] + playerInfo.player.recordSavingSuccessCount[1];
			GameManager.Instance.tempPlayerRecord[i].cum_rating = GameManager.Instance.myPlayerGradePoint[i];
		}
		
		// Booster Items' Code and count
		req.m_Content.m_nInGameBoosterCode_1 = GameManager.Instance.battleModeInGameBoostItemCode[0];
		// The three in-game booster slots are copied index by index; battleModeInGameBoostItemCode
		// and battleModeInGameBoostItemUseCount each need at least three entries.
		req.m_Content.m_nInGameBoosterCode_2 = GameManager.Instance.battleModeInGameBoostItemCode[1];
		req.m_Content.m_nInGameBoosterCode_3 = GameManager.Instance.battleModeInGameBoostItemCode[2];
		req.m_Content.m_nInGameBoosterCount_1 = GameManager.Instance.battleModeInGameBoostItemUseCount[0];
		req.m_Content.m_nInGameBoosterCount_2 = GameManager.Instance.battleModeInGameBoostItemUseCount[1];
		req.m_Content.m_nInGameBoosterCount_3 = GameManager.Instance.battleModeInGameBoostItemUseCount[2];
		
		// Fills the packet's achieve and accumulate condition lists in place through ref, so it
		// must run before the request is sent.
		SetMissionChangeConditionInfo(ref req.m_Content.m_cAchieveConditionList, ref req.m_Content.m_cAccumulateConditionList);
		
		// FriendBattleGameEndResult is registered as the handler and receives the raw response
		// string.
		SendMessageToServer(req, new WebIO.OnWebResult(FriendBattleGameEndResult), (int)CallBackType.FRIEND_BATTLE_END_GAME);
	}
	
	/// <summary>
	/// Handles the friend-battle end reply. CheckResult turns resString into a
	/// WebResEndFriendBattlePlay. A null result reports false with -1 and returns; a result other
	/// than Success or Fail reaches no ProcessCallBack call in this method.
	/// </summary>
	public void FriendBattleGameEndResult(string resString)
	{
		WebResEndFriendBattlePlay res = CheckResult<WebResEndFriendBattlePlay>("FriendBattleGameEndResult", resString, (int)CallBackType.FRIEND_BATTLE_END_GAME);
		if (res == null)
		{
			ProcessCallBack(CallBackType.FRIEND_BATTLE_END_GAME, false, -1);
			return;
		}
		if (res.m_nResult == WebResultBase.Success)
		{
			MissionManager.Instance.ClearEndGameInfo();
			// Each of the three reward slots supplies a code, a remaining count, and a flag that
			// is true only when its storage type equals REWARD_STORAGE_TYPE_DIRECT. They are
			// passed grouped by kind (three codes, three counts, three flags), followed by the
			// match gold, the in-game gold returned by the server, and 0.
			GameManager.Instance.SetReward(
				res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode,
				res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode,
				res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode,
				res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount,
				res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount,
				res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount,
				(res.m_tMatchBaseReward.m_cWinItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT) ? true : false,
				(res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT) ? true : false,
				(res.m_tMatchBaseReward.m_cWinOver3PointGap.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT) ? true : false,
				res.m_tMatchBaseReward.m_nGold,
				res.m_nInGameplayGold,
				0
				);
			
			// Cash, gold, social count and ball count are overwritten with the server's final
			// values rather than adjusted, so any local change made during the match is replaced.
			GameManager.Instance.myCash.v = res.m_nFinalCash;
			GameManager.Instance.myGold.v = res.m_nFinalGold;
			GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;
			GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;
			
			// The outcome is judged from GameManager's myTeamScore and enemyTeamScore, not from
			// the scores passed to the request. A win adds 3 × BoostManager.winpointUp and a draw
			// 1 × winpointUp; with winpointUp 2, a win adds 6 points and a draw adds 2.
			if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v)
			{
				GameManager.Instance.myFriendBattleLeagueWinPoint += 3 * BoostManager.winpointUp;
				GameManager.Instance.myFriendBattleLeagueWin++;
			}
			else if (GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v)
			{
				GameManager.Instance.myFriendBattleLeagueWinPoint += 1 * BoostManager.winpointUp;
				GameManager.Instance.myFriendBattleLeagueDraw++;
			}
			else
			{
				// A loss only raises the loss count and adds no league points.
				GameManager.Instance.myFriendBattleLeagueLose++;
			}
			// Goals for and against and the game count accumulate whatever the outcome.
			GameManager.Instance.myFriendBattleLeagueTotalGoalInCount += GameManager.Instance.myTeamScore.v;
			GameManager.Instance.myFriendBattleLeagueTotalLoseGoalInCount += GameManager.Instance.enemyTeamScore.v;
			GameManager.Instance.myFriendBattleLeagueTotalGameCount++;
			
			// Called only after all the league tallies above are updated.
			GameManager.Instance.UpdateMyInfoInFriendList();
			
			// Indexes 0, 1 and 2 follow m_cWinItem, m_cWinWithoutLosePoint and
			// m_cWinOver3PointGap. A slot whose code is 0 or less leaves its entry at code 0 and
			// count 0.
			int[] itemCodeArr = new int[3];			// 보상받은 부스터 아이템 코드 목록
			int[] itemCountArr = new int[3];		// 보상받은 부스터 아이템 개수 목록
			if (res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode > 0)
			{
				itemCodeArr[0] = res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode;
				itemCountArr[0] = res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount;
			}
			if (res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode > 0)
			{
				itemCodeArr[1] = res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode;
				itemCountArr[1] = res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount;
			}
			if (res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode > 0)
			{
				itemCodeArr[2] = res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode;
				itemCountArr[2] = res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount;
			}

			// END game into FenretoLog
			int controllModeIndex = 0;	// 0 : AI / 1 : Analog / 2 : Touch
			// Any control mode other than the three tested leaves controllModeIndex at 0, the same
			// value as AI mode.
			if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE)
			{
				controllModeIndex = 0;
			}
			else if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE)
			{
				controllModeIndex = 1;
			}
			else if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE)
			{
				controllModeIndex = 2;
			}
			
			//개인 기록 저장
			for (int i = 0; i < 11; i++)
			{	
				// The card is found by the unique ID that the request saved in tempPlayerRecord.
				// If GetMyPlayerCardInfo returns null, that record is skipped and nothing is
				// added.
				GameManager.PlayerInfo pInfo = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.tempPlayerRecord[i].playerCardID);
				if( pInfo != null)
				{				
					pInfo.record_total_assist += GameManager.Instance.tempPlayerRecord[i].assist;
					pInfo.record_total_cum_rating+= GameManager.Instance.tempPlayerRecord[i].cum_rating;
					pInfo.record_total_defense_success+= GameManager.Instance.tempPlayerRecord[i].defense_success;
					pInfo.record_total_goal+= GameManager.Instance.tempPlayerRecord[i].goal;
					pInfo.record_total_mvp+= GameManager.Instance.tempPlayerRecord[i].mvp;
					pInfo.record_total_pass_count+= GameManager.Instance.tempPlayerRecord[i].pass_count;
					pInfo.record_total_pass_success+= GameManager.Instance.tempPlayerRecord[i].pass_success;
					pInfo.record_total_playe_count+=  GameManager.Instance.tempPlayerRecord[i].play_count;
					pInfo.record_total_saving+= GameManager.Instance.tempPlayerRecord[i].saving;	
				}					
			}

			// 'F' marks a friend match. The enemy ID goes in the first string argument, whereas
			// the group handler leaves that one empty and passes the ID in the second.
			FenretoLogManager.Instance.GameEnd(
				'F',
				itemCodeArr,
				itemCountArr,
				res.m_tMatchBaseReward.m_nGold,
				GameManager.Instance.myTeamScore.v,
				GameManager.Instance.enemyTeamScore.v,
				0,
				0,
				0,
				GameManager.Instance.enemyKakaoId,
				"",
				0,
				0,
				controllModeIndex,
				GameManager.Instance.gamePlayRealTime.v,
				0,
				0,
				0,
				0
			);

			// Reported only after all the local state above is updated, so the callback sees the
			// new values.
			ProcessCallBack(CallBackType.FRIEND_BATTLE_END_GAME, true, 1);
		}
		else if (res.m_nResult == WebResultBase.Fail)
		{
			// -100 separates a server Fail from the -1 used when CheckResult returns null.
			ProcessCallBack(CallBackType.FRIEND_BATTLE_END_GAME, false, -100);
		}
	}
	
	#endregion


    #region Group Battle

    /// <summary>
    /// Builds and sends the group-battle end report as a WebReqEndGroupBattlePlay, with
    /// GroupBattleGameEndResult as handler. Item lists, the 11 player records, the tempPlayerRecord
    /// copies, booster slots and mission conditions follow the same rules as the friend-battle
    /// request.
    /// </summary>
    public void GroupBattleGameEndRequest(CallBackFunc del, long stageGold, int myScore, int enemyScore)
	{
		callbackFuncs[(int)CallBackType.GROUP_BATTLE_END_GAME] = del;
		WebReqEndGroupBattlePlay req = new WebReqEndGroupBattlePlay();
		req.m_Content.m_nInGameplayGold = stageGold;
		req.m_Content.m_nMyTeamGoalPoint = myScore;
		req.m_Content.m_nLosePoint = enemyScore;
		for (int i = 0; i < 4; ++i)
		{
			if (GameManager.Instance.myTeamUseBoostItemInGame[i] > 0)
			{
				req.m_Content.m_cListBoostItem.Add(new PktStruct.ITEM_CARD(GameManager.Instance.myTeamUseBoostItemInGame[i], 1));	// 사용한 부스트아이템 목록
			}
		}
		for (int i = 0; i < 2; ++i)
		{
			if (GameManager.Instance.myTeamUseRandomItemInGame[i] > 0)
			{
				req.m_Content.m_cListRandomItem.Add(new PktStruct.ITEM_CARD(GameManager.Instance.myTeamUseRandomItemInGame[i], 1));	// 사용한 랜덤아이템 목록
			}
		}
		
		// 플레이 기록 보내기
		int mvpPlayerIndex = 0;
		Player mvpPlayer = GameManager.Instance.GetMyTeamMVP();
		// As in the friend request, a null MVP leaves index 0 flagged.
		if(mvpPlayer != null)
		{
			mvpPlayerIndex = mvpPlayer.nMyIndex;
		}
		for(int i=0;i<11;++i)
		{
			PktStruct.PLAYER_RECORD	playerRecord = new PktStruct.PLAYER_RECORD();
			GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayMyTeamCardList[i];
			playerRecord.m_tBaseCard.m_nCode = playerInfo.tableOriginCardInfo.index;
			playerRecord.m_tBaseCard.m_nUniqueID = playerInfo.uniqId;
			playerRecord.m_tRecord.m_fCumRating = GameManager.Instance.myPlayerGradePoint[i];
			playerRecord.m_tRecord.m_nAssist = playerInfo.player.recordAssistCount[0] + playerInfo.player.recordAssistCount[1];
			playerRecord.m_tRecord.m_nDefenseSuccess = playerInfo.player.recordDefenseCount[0] + playerInfo.player.recordDefenseCount[1];
			playerRecord.m_tRecord.m_nGoal = playerInfo.player.recordGoalInCount[0] + playerInfo.player.recordGoalInCount[1];
			playerRecord.m_tRecord.m_nMVP = (mvpPlayerIndex == i) ? 1 : 0;
			playerRecord.m_tRecord.m_nPassCount = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1]
				+ playerInfo.player.recordPassFailCount[0] + playerInfo.player.recordPassFailCount[1];
			playerRecord.m_tRecord.m_nPassSuccessCount = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1]; 
			playerRecord.m_tRecord.m_nPlayCount = 1;
			playerRecord.m_tRecord.m_nSaving = playerInfo.player.recordSavingSuccessCount[0] + playerInfo.player.recordSavingSuccessCount[1];
			req.m_Content.m_cPCPlayRecordList.Add(playerRecord);
			
			// Refilled for GroupBattleGameEndResult, which adds these values to the cards' running
			// totals only after a successful reply.
			GameManager.Instance.tempPlayerRecord[i].Clear();
			GameManager.Instance.tempPlayerRecord[i].playerCardID = playerInfo.uniqId;
			GameManager.Instance.tempPlayerRecord[i].assist = playerInfo.player.recordAssistCount[0] + playerInfo.player.recordAssistCount[1];
			GameManager.Instance.tempPlayerRecord[i].defense_success = playerInfo.player.recordDefenseCount[0] + playerInfo.player.recordDefenseCount[1];
			GameManager.Instance.tempPlayerRecord[i].goal = playerInfo.player.recordGoalInCount[0] + playerInfo.player.recordGoalInCount[1];
			GameManager.Instance.tempPlayerRecord[i].mvp = (mvpPlayerIndex == i) ? 1 : 0;
			GameManager.Instance.tempPlayerRecord[i].pass_count = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1]
				+ playerInfo.player.recordPassFailCount[0] + playerInfo.player.recordPassFailCount[1];
			GameManager.Instance.tempPlayerRecord[i].pass_success = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1];
			GameManager.Instance.tempPlayerRecord[i].play_count = 1;
			GameManager.Instance.tempPlayerRecord[i].saving = playerInfo.player.recordSavingSuccessCount[0] + playerInfo.player.recordSavingSuccessCount[1];
			GameManager.Instance.tempPlayerRecord[i].cum_rating = GameManager.Instance.myPlayerGradePoint[i];
		}
		
		// Booster Items' Code and count
		req.m_Content.m_nInGameBoosterCode_1 = GameManager.Instance.battleModeInGameBoostItemCode[0];
		req.m_Content.m_nInGameBoosterCode_2 = GameManager.Instance.battleModeInGameBoostItemCode[1];
		req.m_Content.m_nInGameBoosterCode_3 = GameManager.Instance.battleModeInGameBoostItemCode[2];
		req.m_Content.m_nInGameBoosterCount_1 = GameManager.Instance.battleModeInGameBoostItemUseCount[0];
		req.m_Content.m_nInGameBoosterCount_2 = GameManager.Instance.battleModeInGameBoostItemUseCount[1];
		req.m_Content.m_nInGameBoosterCount_3 = GameManager.Instance.battleModeInGameBoostItemUseCount[2];
		
		// Condition lists are filled in place before the packet is sent under the
		// GROUP_BATTLE_END_GAME slot.
		SetMissionChangeConditionInfo(ref req.m_Content.m_cAchieveConditionList, ref req.m_Content.m_cAccumulateConditionList);
		SendMessageToServer(req, new WebIO.OnWebResult(GroupBattleGameEndResult), (int)CallBackType.GROUP_BATTLE_END_GAME);
	}
	
	/// <summary>
	/// Handles the group-battle end reply with the same null, Fail and Success outcomes as the
	/// friend handler. The differences are the league scoring, which replaces the points of an
	/// earlier result against the same opponent, and the 'G' log call.
	/// </summary>
	public void GroupBattleGameEndResult(string resString)
    {
        WebResEndGroupBattlePlay res = CheckResult<WebResEndGroupBattlePlay>("GroupBattleGameEndResult", resString, (int)CallBackType.GROUP_BATTLE_END_GAME);
		if (res == null)
        {
			ProcessCallBack(CallBackType.GROUP_BATTLE_END_GAME, false, -1);
			return;
		}
		if (res.m_nResult == WebResultBase.Success)
		{
			MissionManager.Instance.ClearEndGameInfo();

            // gameManager is a local alias of GameManager.Instance, and the FindIndex delegates
            // below capture it.
            GameManager gameManager = GameManager.Instance;
			GameManager.Instance.SetReward(
				res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode,
				res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode,
				res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode,
				res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount,
				res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount,
				res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount,
				(res.m_tMatchBaseReward.m_cWinItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT) ? true : false,
				(res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT) ? true : false,
				(res.m_tMatchBaseReward.m_cWinOver3PointGap.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT) ? true : false,
				res.m_tMatchBaseReward.m_nGold,
				res.m_nInGameplayGold,
				0
			);

            GameManager.Instance.myCash.v = res.m_nFinalCash;
			GameManager.Instance.myGold.v = res.m_nFinalGold;
			GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;
			GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;
			

			List<GameManager.GroupBattleTeamInfo> listInfo = gameManager.groupBattleTeamInfoList;
			int	index = -1;
			// The opponent is searched for by dummy team index when enemyTeamDummyTeamIndex is
			// above 0, otherwise by enemyKakaoId when it is non-empty. If neither holds or no
			// entry matches, FindIndex yields -1 or the search is skipped, and index stays -1.
			if (gameManager.enemyTeamDummyTeamIndex > 0)
			{
				index = listInfo.FindIndex(
					delegate (GameManager.GroupBattleTeamInfo teamInfo){
						return (teamInfo.dummyTeamIndex == gameManager.enemyTeamDummyTeamIndex);
					}
				);
			}
			else if (!string.IsNullOrEmpty(gameManager.enemyKakaoId))
			{
				index = listInfo.FindIndex(
					delegate (GameManager.GroupBattleTeamInfo teamInfo){
						return (teamInfo.kakaoId == gameManager.enemyKakaoId);
					}
				);
			}

			// pointPerGame is the net change to league points: first minus the earlier result's
			// points, then plus this match's.
			int		pointPerGame = 0;
			GameManager.GroupBattleTeamInfo tInfo = null;
			// With no matching entry, tInfo stays null, nothing is taken back and no result is
			// stored for the opponent. An offenseResult other than 1, 2 or 3 also takes nothing
			// back.
			if (index != -1)
			{
				tInfo = listInfo[index];
				// offenseResult holds this team's last result against that opponent (1 win, 2
				// draw, 3 loss). Its points (3/2/1) are taken back here. For example,
				// a previous draw gives -2, and a new win then adds 3, so the league
				// points change by +1.
				if (tInfo.offenseResult == 1)
					pointPerGame = 3 - 6;
				else if (tInfo.offenseResult == 2)
					pointPerGame = -2;
				else if (tInfo.offenseResult == 3)
					pointPerGame = -1;
			}
			// Group scoring gives 3 for a win, 2 for a draw and 1 for a loss, with no winpointUp
			// factor. A previous loss (-1) followed by a win gives pointPerGame 2, and a loss with
			// no earlier result gives 1.
			if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v)
			{
				pointPerGame += 3;
				gameManager.myGroupBattleLeagueWin++;
				if (tInfo != null)
				{
					// Storing the new result lets the next match against this team take back
					// exactly these points.
					tInfo.offenseResult = 1;
				}
			}
			else if (GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v)
			{
				pointPerGame += 2;
				gameManager.myGroupBattleLeagueDraw++;
				if (tInfo != null)
				{
					tInfo.offenseResult = 2;
				}
			}
			else
			{
				pointPerGame += 1;
				gameManager.myGroupBattleLeagueLose++;
				if (tInfo != null)
				{
					tInfo.offenseResult = 3;
				}
			}
			
			// Only league points are netted against the earlier result. The win, draw and loss
			// counters, goal totals and game count are always added to, so a rematch still counts
			// as another game.
			GameManager.Instance.myGroupBattleLeagueWinPoint += pointPerGame;
			GameManager.Instance.myGroupBattleLeagueTotalGoalInCount += GameManager.Instance.myTeamScore.v;
			GameManager.Instance.myGroupBattleLeagueTotalLoseGoalInCount += GameManager.Instance.enemyTeamScore.v;
			GameManager.Instance.myGroupBattleLeagueTotalGameCount++;
			GameManager.Instance.UpdateMyInfoInGroupList();
			
			int[] itemCodeArr = new int[3];			// 보상받은 부스터 아이템 코드 목록
			int[] itemCountArr = new int[3];		// 보상받은 부스터 아이템 개수 목록
			// Same slot mapping as in the friend handler: a reward slot with code 0 or less leaves
			// its entry at 0.
			if (res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode > 0)
			{
				itemCodeArr[0] = res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode;
				itemCountArr[0] = res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount;
			}
			if (res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode > 0)
			{
				itemCodeArr[1] = res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode;
				itemCountArr[1] = res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount;
			}
			if (res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode > 0)
			{
				itemCodeArr[2] = res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode;
				itemCountArr[2] = res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount;
			}
			
			// END game into FenretoLog
            int controllModeIndex = 0;	// 0 : AI / 1 : Analog / 2 : Touch
			// Unmatched modes fall back to 0, as in the friend handler.
			if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE)
			{
				controllModeIndex = 0;
			}
			else if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE)
			{
				controllModeIndex = 1;
			}
			else if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE)
			{
				controllModeIndex = 2;
			}
			
			//개인 기록 저장
			for (int i = 0; i < 11; i++)
			{	
				// Per-card totals grow by the values the request stored; a record whose card is
				// not found is skipped.
				GameManager.PlayerInfo pInfo = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.tempPlayerRecord[i].playerCardID);
				if( pInfo != null)
				{				
					pInfo.record_total_assist += GameManager.Instance.tempPlayerRecord[i].assist;
					pInfo.record_total_cum_rating+= GameManager.Instance.tempPlayerRecord[i].cum_rating;
					pInfo.record_total_defense_success+= GameManager.Instance.tempPlayerRecord[i].defense_success;
					pInfo.record_total_goal+= GameManager.Instance.tempPlayerRecord[i].goal;
					pInfo.record_total_mvp+= GameManager.Instance.tempPlayerRecord[i].mvp;
					pInfo.record_total_pass_count+= GameManager.Instance.tempPlayerRecord[i].pass_count;
					pInfo.record_total_pass_success+= GameManager.Instance.tempPlayerRecord[i].pass_success;
					pInfo.record_total_playe_count+=  GameManager.Instance.tempPlayerRecord[i].play_count;
					pInfo.record_total_saving+= GameManager.Instance.tempPlayerRecord[i].saving;	
				}					
			}

            // 'G' marks a group match. The first string argument is left empty and enemyKakaoId
            // goes in the second.
            FenretoLogManager.Instance.GameEnd(
            	'G',
            	itemCodeArr,
            	itemCountArr,
            	res.m_tMatchBaseReward.m_nGold,
            	GameManager.Instance.myTeamScore.v,
            	GameManager.Instance.enemyTeamScore.v,
            	0,
            	0,
            	0,
            	"",
            	GameManager.Instance.enemyKakaoId,
            	0,
            	0,
            	controllModeIndex,
            	GameManager.Instance.gamePlayRealTime.v,
            	0,
            	0,
            	0,
            	0
            );

            // Reported as true with 1 only after every update above; a Fail result instead reports
            // -100.
            ProcessCallBack(CallBackType.GROUP_BATTLE_END_GAME, true, 1);
		}
		else if (res.m_nResult == WebResultBase.Fail)
		{
            ProcessCallBack(CallBackType.GROUP_BATTLE_END_GAME, false, -100);
		}
	}

	#endregion

    /// <summary>
    /// Registers the delegate in the MISSION_INFO slot and sends a WebReqMissionInfo with no fields
    /// set here. The response string is routed to MissionInfoResult.
    /// </summary>
    public void MissionInfoRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.MISSION_INFO] = del;
        WebReqMissionInfo req = new WebReqMissionInfo();
        SendMessageToServer(req, new WebIO.OnWebResult(MissionInfoResult), (int)CallBackType.MISSION_INFO);
    }


}
