/*
 * Runs the client side of the golden goal mode (opponent change, match start, match end, mission
 * creation, last season result) and the worldcup info and start calls. Each request method stores
 * the caller's callback in callbackFuncs under its packet id, builds a request from GameManager
 * state, and sends it with SendMessageToServer, naming the result handler to run on the reply.
 * Each handler runs CheckResult first: null reports WRONG_TID, Success copies server values into
 * GameManager and related singletons, logs through FenretoLogManager and reports success, and Fail
 * reports failure. A result that is neither Success nor Fail reaches no ProcessCallBack call. The
 * start and end requests read the opponent ids that GoldenGoalChangeOtherTeamResult stores, and
 * the end request reads the booster slots that GoldenGoalStartResult fills.
 */
using UnityEngine;
using System;
using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;

public partial class NetManager : MonoBehaviour
{
	public void GoldenGoalChangeOtherTeamResult(string resString)
	{
		// When CheckResult returns null, the caller gets WRONG_TID and no GameManager field
		// changes.
		var result = CheckResult<WebRes_GoldenGoalChangeOtherTeam>("GoldenGoalChangeOtherTeamResult", resString, PKTNDEF.PKT_CS_GOLDENGOAL_CHANGE_OTHER_TEAM);
		if (result == null)
		{
			this.ProcessCallBack(CallBackType.GOLDENGOAL_CHANGE_ENEMY, false, (int)NetResultCode.WRONG_TID);
			return;
		}

		if (result.m_nResult == WebResultBase.Success)
		{
			// Computed before the next line overwrites myCash, so the difference is still
			// available; spending comes out positive, e.g. myCash 500 and final 450 give 50.
			int cashSpend = GameManager.Instance.myCash.v - result.m_nFinalCash;

			GameManager.Instance.myCash.v = result.m_nFinalCash;
			// The PC id and public id stored here are what GoldenGoalStartRequest and
			// GoldenGoalEndRequest later send as the opponent.
			GameManager.Instance.goldenGoalEnemyPCId.v = result.m_MatchUserInfo.m_nPC_ID;
			GameManager.Instance.enemyKakaoId = result.m_MatchUserInfo.m_sPubID;
			GameManager.Instance.enemyTeamEmblemIndex.v = result.m_MatchUserInfo.m_nEmblem;
			GameManager.Instance.enemyTeamName = result.m_MatchUserInfo.m_sTeamName;
			GameManager.Instance.goldenGoalEnemyServerTeampower = result.m_MatchUserInfo.m_nTeamPower;
			GameManager.Instance.goldenGoalEnemyPowerValue.v = result.m_fFactor;
			// A newly assigned opponent starts with a win count of 0.
			GameManager.Instance.goldenGoalEnemyWinCount.v = 0;

			// The URL is kept only when the flag is exactly 1; any other value stores an empty
			// string, so the previous opponent's image URL does not stay in place.
			if (result.m_MatchUserInfo.m_tOptionInfo.m_nOpenImageFlag == 1)
			{
				GameManager.Instance.enemyKakaoProfileImageURL = result.m_MatchUserInfo.m_sProfileUrl;
			}
			else
			{
				GameManager.Instance.enemyKakaoProfileImageURL = string.Empty;
			}

			FenretoLogManager.Instance.GoldenGoalChangeTeam(cashSpend, result.m_MatchUserInfo.m_sPubID);

			ProcessCallBack(CallBackType.GOLDENGOAL_CHANGE_ENEMY, true, (int)NetResultCode.SUCCESS);
		}
		else if (result.m_nResult == WebResultBase.Fail)
		{
			this.ProcessCallBack(CallBackType.GOLDENGOAL_CHANGE_ENEMY, false, (int)NetResultCode.FAIL);
		}
	}

	/// <summary>
	/// selectBoosterItem needs at least LeagueBoosterItemMaxTypeCount entries; entry i selects
	/// goldenGoalBoostItemCodeList[i], and each selected booster is sent as one card with count 1.
	/// continueType is cast to byte, so only its low 8 bits reach the server.
	/// </summary>
	public void GoldenGoalStartRequest(CallBackFunc del, int continueType, bool[] selectBoosterItem)
	{
		// Registered before sending; a second request with the same packet id replaces the earlier
		// callback.
		callbackFuncs[PKTNDEF.PKT_CS_GOLDENGOAL_START] = del;
		WebReq_GoldenGoalStart reqPacket = new WebReq_GoldenGoalStart();
		reqPacket.m_Content.m_sEnemyPubID = GameManager.Instance.enemyKakaoId;
		reqPacket.m_Content.m_nEnemyPC_ID = GameManager.Instance.goldenGoalEnemyPCId.v;
		reqPacket.m_Content.m_nContinuePlay = (byte)continueType;
		for (int i = 0; i < GameManager.LeagueBoosterItemMaxTypeCount; ++i)
		{
			if (selectBoosterItem[i])
			{
				ITEM_CARD itemCard = new ITEM_CARD();
				itemCard.m_nCode = GameManager.Instance.goldenGoalBoostItemCodeList[i];
				itemCard.m_nRemainCount = 1;
				reqPacket.m_Content.m_cListBoostItem.Add(itemCard);
			}
		}
		this.SendMessageToServer(reqPacket, GoldenGoalStartResult, PKTNDEF.PKT_CS_GOLDENGOAL_START);
	}
	/// <summary>
	/// On success, clears the current game, applies the server's final currency values, rebuilds
	/// the enemy team (cards, abilities, manager, formation, tactics, equipment) into GameManager,
	/// then computes card abilities and fires the callback last, so listeners see a fully built
	/// enemy.
	/// </summary>
	public void GoldenGoalStartResult(string resString)
	{
		var result = CheckResult<WebRes_GoldenGoalStart>("GoldenGoalStartResult", resString, PKTNDEF.PKT_CS_GOLDENGOAL_START);
		if (result == null)
		{
			this.ProcessCallBack(CallBackType.GOLDENGOAL_START_GAME, false, (int)NetResultCode.WRONG_TID);
			return;
		}

		if (result.m_nResult == WebResultBase.Success)
		{
			GameManager.Instance.LeaveGamePlay(true);
			// The sign here is opposite to the opponent-change handler: spending gives a negative
			// value, e.g. myCash 300 and final 280 give -20. Both differences must be taken before
			// the next lines overwrite myCash and myGold.
			int cashSpend = result.m_nFinalCash - GameManager.Instance.myCash.v;
			int ballSpend = (int)(result.m_nFinalGold - GameManager.Instance.myGold.v);
			GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;
			GameManager.Instance.myGold.v = result.m_nFinalGold;
			GameManager.Instance.myCash.v = result.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;
			GameManager.Instance.ClearEnemyActiveMultiSetDeck();
			// The old enemy set-deck data is cleared before the server's set codes are applied.
			GameManager.Instance.SetEnemyActiveMultiSetDeck(ref result.m_tTeamInfo.m_cMultiDeckSetCode);
			
			GameManager.Instance.goldenGoalNewRecord = false;
			GameManager.Instance.goldenGoalGiveupGame = false;
			GoldengoalMissionManager.Instance.InitMissionInfo();
			// Only a HALF_TIME continue type turns the half-time buff on; every other value resets
			// it.
			if (result.m_nContinuePlay == (int)ContinueType.HALF_TIME)
			{
				GameManager.Instance.SetHalfTimeBuff(true);
			}
			else
			{
				GameManager.Instance.ResetHalfTimeBuff();
			}

			// Exactly four slots are filled: server boosters past the fourth are ignored and
			// missing ones become 0, e.g. two boosters with codes a and b give [a, b, 0, 0].
			// myTeamUseBoostItemInGame needs at least four entries.
			int[] buyItem = new int[4];
			for (int i = 0; i < 4; ++i)
			{
				if (i < result.m_cListBoostItem.Count)
				{
					GameManager.Instance.myTeamUseBoostItemInGame[i] = result.m_cListBoostItem[i].m_nCode;
					buyItem[i] = result.m_cListBoostItem[i].m_nCode;
				}
				else
				{
					GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
					buyItem[i] = 0;
				}
			}
			// Gold spending is passed as a magnitude here, while GoldenStartGame below receives
			// the signed values.
			FenretoLogManager.Instance.BuyBooster(FenretoLogManager.ModeName.GOLDENGOAL, Mathf.Abs(ballSpend), cashSpend, buyItem);

			// The two random-item slots are emptied for every golden goal start.
			for (int i = 0; i < 2; ++i)
			{
				GameManager.Instance.myTeamUseRandomItemInGame[i] = 0;
			}

			GameManager.Instance.enemyTeamDefenseDifficulty.v = GameManager.Instance.GetGoldenEnemyRandomDefenseDifficultType();
			GameManager.Instance.enemyTeamUniformIndex.v = result.m_tTeamInfo.m_nUniformCard;
			GameManager.Instance.enemyTeamShoesItemIndex.v = result.m_tTeamInfo.m_nShoesCard;
			GameManager.Instance.enemyTeamMaskItemIndex.v = result.m_tTeamInfo.m_nMaskCard;
			GameManager.Instance.enemyTeamMaskLevel.v = result.m_tTeamInfo.m_nMaskLevel;
			GameManager.Instance.enemyTeamSetDeckIndex.v = result.m_tTeamInfo.m_nSetDeckIndex;
			GameManager.Instance.enemyTeamManagerSetDeckIndex.v = result.m_tTeamInfo.m_nManagerSetDeckIndex;
			GameManager.Instance.enemyTeamEmblemIndex.v = result.m_tTeamInfo.m_nEmblem;
			GameManager.Instance.enemyTeamBalance.v = result.m_fFactor;
			GameManager.Instance.enemyRepresentPlayerCode = 0;
			GameManager.Instance.enemyMaskShowOption = ServerToClientOptionValue(result.m_tTeamInfo.m_tOptionInfo.m_nMaskVisible, (int)OPT_VALUE.VALUE_ON) == (int)OPT_VALUE.VALUE_ON;
			// Tactic presets are applied only when the flag is exactly 1; otherwise both enemy
			// tactics fields are set to null.
			if (result.existTactics == 1)
			{
				TacticsManager.Instance.SetEnemyPresets(ref result.m_tTacticPresets);
			}
			else
			{
				TacticsManager.Instance.enemyTacticsFormationInfo = null;
				TacticsManager.Instance.enemyTacticsPlayerInfo = null;
			}

			// A list size other than 12 is only logged; processing goes on with whatever cards
			// arrived.
			if (result.m_tTeamInfo.m_cPlayerCardList.Count != 12)
			{
				Debug.Log("Error-126");
			}
			// -1 marks that no slot-0 card has been seen yet; if several cards have slot 0, the
			// last one wins.
			int managerIndex = -1;
			int managerSkill = 0;
			for (int i = 0; i < result.m_tTeamInfo.m_cPlayerCardList.Count; i++)
			{
				// Slots 1 to 11 map to array indices 0 to 10, slot 0 is the manager, and any other
				// slot value is skipped.
				int slotIndex = result.m_tTeamInfo.m_cPlayerCardList[i].m_nSlot;
				if (1 <= slotIndex && slotIndex <= 11)
				{
					GameManager.PlayerInfo pi = new GameManager.PlayerInfo();
					pi.ResetAllData();
					// The new object is placed in the array before its fields are set; because it
					// is a reference, the assignments below land in the stored entry.
					GameManager.Instance.gamePlayEnemyTeamCardList[slotIndex - 1] = pi;	
					pi.uniqId = result.m_tTeamInfo.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID;
					pi.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(result.m_tTeamInfo.m_cPlayerCardList[i].m_tBaseCard.m_nCode);
					pi.activePotentialIndex = result.m_tTeamInfo.m_cPlayerCardList[i].m_nActivePotentialIdx;
					pi.condition = result.m_tTeamInfo.m_cPlayerCardList[i].m_nCondition;
					pi.exp = result.m_tTeamInfo.m_cPlayerCardList[i].m_nExp;
					pi.level = result.m_tTeamInfo.m_cPlayerCardList[i].m_nLevel;
					pi.slotIndex = result.m_tTeamInfo.m_cPlayerCardList[i].m_nSlot;
					pi.baseAbilityRate = result.m_fFactor;
				}
				else if (slotIndex == 0)
				{
					managerIndex = i;
					managerSkill = result.m_tTeamInfo.m_cPlayerCardList[i].m_nActivePotentialIdx;
				}
			}
			// Walks all eleven entries, including any slot that no card in this response replaced.
			for (int i = 0; i < 11; ++i)
			{
				GameManager.PlayerInfo pi = GameManager.Instance.gamePlayEnemyTeamCardList[i];
				// Only the first ability entry with a matching unique id is applied.
				for (int j = 0; j < result.m_tTeamInfo.m_cPlayerAbilityList.Count; j++)
				{
					if (pi.uniqId == result.m_tTeamInfo.m_cPlayerAbilityList[j].m_nUniqueID)
					{
						pi.add_shoot_ability.v = result.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nShoot;
						pi.add_dribble_ability.v = result.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nDribble;
						pi.add_defensive_ability.v= result.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nDefense;
						pi.add_passing_ability.v = result.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nPass;
						pi.add_speed_ability.v = result.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nSpeed;
						pi.add_catch_ability.v = result.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nCatch;
						pi.add_stamina_ability.v = result.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nStrength;
						break;
					}
				}
				// The plus-ability list can be null and is checked before use.
				if (result.m_tTeamInfo.m_PlayerPlusAbility != null)
				{
					for (int j = 0; j < result.m_tTeamInfo.m_PlayerPlusAbility.Count; j++)
					{
						if (pi.uniqId == result.m_tTeamInfo.m_PlayerPlusAbility[j].m_nUniqueID)
						{
							pi.plus_add_shoot_ability.v = result.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nShoot;
							pi.plus_add_dribble_ability.v = result.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nDribble;
							pi.plus_add_defensive_ability.v = result.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nDefense;
							pi.plus_add_passing_ability.v = result.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nPass;
							pi.plus_add_speed_ability.v = result.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nSpeed;
							pi.plus_add_catch_ability.v = result.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nCatch;
							pi.plus_add_stamina_ability.v = result.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nStrength;
							break;
						}
					}
				}
				// The plus values are folded into the base add values, e.g. add_shoot 5 with
				// plus_add_shoot 3 becomes 8.
				pi.add_shoot_ability.v += pi.plus_add_shoot_ability.v;
				pi.add_dribble_ability.v += pi.plus_add_dribble_ability.v;
				pi.add_defensive_ability.v += pi.plus_add_defensive_ability.v;
				pi.add_passing_ability.v += pi.plus_add_passing_ability.v;
				pi.add_speed_ability.v += pi.plus_add_speed_ability.v;
				pi.add_catch_ability.v += pi.plus_add_catch_ability.v;
				pi.add_stamina_ability.v += pi.plus_add_stamina_ability.v;
				// plusPoint is the sum of the seven plus values, truncated toward zero by the int
				// cast.
				float _fPoint = pi.plus_add_shoot_ability.v +
					pi.plus_add_dribble_ability.v +
					pi.plus_add_defensive_ability.v +
					pi.plus_add_passing_ability.v +
					pi.plus_add_speed_ability.v +
					pi.plus_add_catch_ability.v +
					pi.plus_add_stamina_ability.v;
				pi.plusPoint = (int)_fPoint;
			}

			// With a manager card, formation_1 is used for formation index 0 and formation_2 for
			// any other index; if no manager table row is found, the formation keeps its previous
			// value.
			if (managerIndex >= 0)
			{
				GameManager.Instance.enemyTeamManagerIndex.v = result.m_tTeamInfo.m_cPlayerCardList[managerIndex].m_tBaseCard.m_nCode;
				GameManager.Instance.enemyTeamManagerActiveSkill.v = managerSkill;
				var managerData = GameManager.Instance.GetManagerTableData(GameManager.Instance.enemyTeamManagerIndex.v);
				if (managerData != null)
				{
					if (result.m_tTeamInfo.m_nFormationIndex == 0)
					{
						GameManager.Instance.enemyTeamFormation.v = managerData.formation_1;
					}
					else
					{
						GameManager.Instance.enemyTeamFormation.v = managerData.formation_2;
					}
				}
			}
			else
			{
				// Only the manager index is reset here; enemyTeamManagerActiveSkill keeps its
				// previous value and is passed on below.
				GameManager.Instance.enemyTeamManagerIndex.v = 0;
			}
			// Must run after every enemy field above is set, since it reads them as its arguments;
			// false appears to select the enemy side, matching the SetGamePlayerOrganizationChart
			// call after it.
			GameManager.Instance.SetPlayerCardsAbility(false, GameManager.Instance.enemyTeamManagerIndex.v, GameManager.Instance.enemyTeamManagerActiveSkill.v,
				GameManager.Instance.enemyTeamUniformIndex.v, GameManager.Instance.enemyTeamShoesItemIndex.v,
				GameManager.Instance.enemyTeamMaskItemIndex.v, GameManager.Instance.enemyTeamMaskLevel.v,
				GameManager.Instance.enemyTeamSetDeckIndex.v);
			GameManager.Instance.SetGamePlayerOrganizationChart(false);
			GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
			GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();
			// The server's used uniform and shoes counts are applied to the local equipment, and
			// the returned value is stored as remainItemZeroGamePlay.
			GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(result.m_nUsedUniform, result.m_nUsedShoes);

			// Logs the win count stored before this match, since the end result is what updates
			// it.
			FenretoLogManager.Instance.GoldenStartGame(GameManager.Instance.goldenGoalCurrentWinCount.v, result.m_nContinuePlay, cashSpend, ballSpend);

			ProcessCallBack(CallBackType.GOLDENGOAL_START_GAME, true, (int)NetResultCode.SUCCESS);
		}
		else if (result.m_nResult == WebResultBase.Fail)
		{
			this.ProcessCallBack(CallBackType.GOLDENGOAL_START_GAME, false, (int)NetResultCode.FAIL);
		}
	}

	/// <summary>
	/// endType is sent as a byte; play time is sent only for a NORMAL finish and is 0 for every
	/// other end type.
	/// </summary>
	public void GoldenGoalEndRequest(CallBackFunc del, int endType, int missionClear)
	{
		callbackFuncs[PKTNDEF.PKT_CS_GOLDENGOAL_END] = del;
		WebReq_GoldenGoalEnd reqPacket = new WebReq_GoldenGoalEnd();
		reqPacket.m_Content.m_nEndState = (byte)endType;
		reqPacket.m_Content.m_fPlayTime = (endType == (int)FinishType.NORMAL) ? GameManager.Instance.m_MiniMapPlay.GetCurrentPlayTime() : 0.0f;
		reqPacket.m_Content.m_nEnemyPC_ID = GameManager.Instance.goldenGoalEnemyPCId.v;
		reqPacket.m_Content.m_nMyTeamGoalPoint = GameManager.Instance.myTeamScore.v;
		reqPacket.m_Content.m_nLosePoint = GameManager.Instance.enemyTeamScore.v;
		reqPacket.m_Content.m_nMissionState = (byte)missionClear;
		// Sends back the booster codes that GoldenGoalStartResult stored, one card each, skipping
		// empty slots with code 0.
		for (int i = 0; i < GameManager.LeagueBoosterItemMaxTypeCount; ++i)
		{
			if (GameManager.Instance.myTeamUseBoostItemInGame[i] > 0)
			{
				reqPacket.m_Content.m_cListBoostItem.Add(new ITEM_CARD(GameManager.Instance.myTeamUseBoostItemInGame[i], 1));
			}
		}

		this.SendMessageToServer(reqPacket, GoldenGoalEndResult, PKTNDEF.PKT_CS_GOLDENGOAL_END);
	}
	public void GoldenGoalEndResult(string resString)
	{
		var result = CheckResult<WebRes_GoldenGoalEnd>("GoldenGoalEndResult", resString, PKTNDEF.PKT_CS_GOLDENGOAL_END);
		if (result == null)
		{
			this.ProcessCallBack(CallBackType.GOLDENGOAL_END_GAME, false, (int)NetResultCode.WRONG_TID);
			return;
		}

		if (result.m_nResult == WebResultBase.Success)
		{
			// This value is a gold difference taken before myGold is overwritten; a gain is
			// positive, e.g. 1000 to 1200 gives 200.
			int cashSpend = (int)(result.m_nFinalGold - GameManager.Instance.myGold.v);
			GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;
			GameManager.Instance.myGold.v = result.m_nFinalGold;
			GameManager.Instance.myCash.v = result.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;

			GameManager.Instance.goldenGoalTotalPlayTime.v = result.m_fPlayTime;
			GameManager.Instance.goldenGoalMissionReduceTime.v = result.m_fReduceTime;
			GameManager.Instance.goldenGoalCurrentWinCount.v = result.m_nWinningStreak;
			GameManager.Instance.goldenGoalClearMissionCount.v = result.m_nClearMissionCount;

			// Only a strictly greater streak counts as a new record; equal to the stored maximum
			// does not, and the maximum itself is not updated here.
			if (GameManager.Instance.goldenGoalCurrentWinCount.v > GameManager.Instance.goldenGoalMyMaxWinCount.v)
			{
				GameManager.Instance.goldenGoalNewRecord = true;
			}
			else
			{
				GameManager.Instance.goldenGoalNewRecord = false;
			}

			// At most three rewards are used; extra entries are ignored and unused slots stay 0.
			// SetReward runs only when the list is not null.
			int[] rewardItemCode = new int[3];
			int[] rewardItemCount = new int[3];
			if (result.m_rewardList != null)
			{
				for (int i = 0; i < result.m_rewardList.Count && i < 3; i++)
				{
					rewardItemCode[i] = result.m_rewardList[i].m_nCode;
					rewardItemCount[i] = result.m_rewardList[i].m_nRemainCount;
				}
				GameManager.Instance.SetReward(rewardItemCode[0], rewardItemCode[1], rewardItemCode[2], rewardItemCount[0], rewardItemCount[1], rewardItemCount[2], false, false, false, cashSpend, 0, 0);
			}
			// Cleared first, so a null bonus list leaves it empty instead of keeping the last
			// match's bonuses.
			GameManager.Instance.goldenGoalBonusBoostItemList.Clear();
			if (result.m_cListBonusBoost != null)
			{
				for (int i = 0; i < result.m_cListBonusBoost.Count; ++i)
				{
					GameManager.Instance.goldenGoalBonusBoostItemList.Add(result.m_cListBonusBoost[i].m_nCode);
				}
			}

			if (result.m_nPlayState == (int)GoldenGoalPlayState.CONTINUE_WIN)
			{
				MissionManager.Instance.GoldenGoalConinueWin(result.m_nWinningStreak);
				GameManager.Instance.myTotalGoldengoalGameCount++;
			}

			// Stays 0 when the control mode is none of the three listed.
			int controller = 0;
			if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE)
			{
				controller = (int)FenretoLogManager.ControllType.AI;
			}
			else if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE)
			{
				controller = (int)FenretoLogManager.ControllType.ANALOG;
			}
			else if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE)
			{
				controller = (int)FenretoLogManager.ControllType.TOUCH;
			}

			// A continued win is logged as a full game end; every other play state uses the
			// golden-goal end log. Both log play time minus reduce time, e.g. 120 and 15 give 105.
			if (result.m_nPlayState == (int)GoldenGoalPlayState.CONTINUE_WIN)
			{
				FenretoLogManager.Instance.GameEnd(FenretoLogManager.ModeName.GOLDENGOAL, rewardItemCode, rewardItemCount, cashSpend, GameManager.Instance.myTeamScore.v, GameManager.Instance.enemyTeamScore.v,
					0, 0, result.m_nPlayState, GameManager.Instance.enemyKakaoId, string.Empty, result.m_nClearMissionCount, 0, controller,
					result.m_fPlayTime - result.m_fReduceTime, 0, 0, 0, 0);
			}
			else
			{
				FenretoLogManager.Instance.GoldenEndGame(result.m_nWinningStreak, GameManager.Instance.myTeamScore.v, GameManager.Instance.enemyTeamScore.v, cashSpend, rewardItemCode,
					result.m_fPlayTime - result.m_fReduceTime);
			}


			// The callback gets the server's play state as its code, not SUCCESS, so listeners can
			// tell a continued win from other outcomes.
			ProcessCallBack(CallBackType.GOLDENGOAL_END_GAME, true, result.m_nPlayState);
		}
		else if (result.m_nResult == WebResultBase.Fail)
		{
			this.ProcessCallBack(CallBackType.GOLDENGOAL_END_GAME, false, (int)NetResultCode.FAIL);
		}
	}

	public void GoldenGoalMissionCreateRequest(CallBackFunc del)
	{
		callbackFuncs[PKTNDEF.PKT_CS_GOLDENGOAL_CREATE_MISSION] = del;
		WebReq_GoldenGoalMissionCreate reqPacket = new WebReq_GoldenGoalMissionCreate();
		// The request carries no fields; the mission index comes only from the reply.
		this.SendMessageToServer(reqPacket, GoldenGoalMissionCreateResult, PKTNDEF.PKT_CS_GOLDENGOAL_CREATE_MISSION);
	}
	public void GoldenGoalMissionCreateResult(string resString)
	{
		var result = CheckResult<WebRes_GoldenGoalMissionCreate>("GoldenGoalMissionCreateResult", resString, PKTNDEF.PKT_CS_GOLDENGOAL_CREATE_MISSION);
		if (result == null)
		{
			this.ProcessCallBack(CallBackType.GOLDENGOAL_CREATE_MISSION, false, (int)NetResultCode.WRONG_TID);
			return;
		}

		if (result.m_nResult == WebResultBase.Success)
		{
			// The index is stored before the callback runs, so listeners can read it right away.
			GameManager.Instance.goldenGoalMissionIndex.v = result.m_nMissionIndex;
			FenretoLogManager.Instance.GoldenGoalCreateMission(result.m_nMissionIndex);
			ProcessCallBack(CallBackType.GOLDENGOAL_CREATE_MISSION, true, (int)NetResultCode.SUCCESS);
		}
		else if (result.m_nResult == WebResultBase.Fail)
		{
			this.ProcessCallBack(CallBackType.GOLDENGOAL_CREATE_MISSION, false, (int)NetResultCode.FAIL);
		}
	}
	public void GoldenGoalLastSeasonResultRequest(CallBackFunc del)
	{
		callbackFuncs[PKTNDEF.PKT_CS_LAST_GOLDENGOAL_RESULT] = del;
		WebReqLastGoldenGoalResult reqPacket = new WebReqLastGoldenGoalResult();
		// The reply is handled by the private GoldenGoalLastSeasonResultResult.
		this.SendMessageToServer(reqPacket, GoldenGoalLastSeasonResultResult, PKTNDEF.PKT_CS_LAST_GOLDENGOAL_RESULT);
	}
	private void GoldenGoalLastSeasonResultResult(string resString)
	{
		var result = CheckResult<WebResLastGoldenGoalResult>("GoldenGoalLastSeasonResultResult", resString, PKTNDEF.PKT_CS_LAST_GOLDENGOAL_RESULT);
		if (result == null)
		{
			this.ProcessCallBack(CallBackType.LAST_GOLDENGOAL_RESULT, false, (int)NetResultCode.WRONG_TID);
			return;
		}

		if (result.m_nResult == WebResultBase.Success)
		{
			GameManager gm = GameManager.Instance;
			gm.goldenGoalMyLastSeasonScore = result.nScore;
			gm.goldenGoalMyLastSeasonRanking = result.nMyRank;
			gm.goldenGoalMyLastSeasonRankingRate = result.fRankRate;

			// Score, rank and reward are always recorded, but the item is added to the inventory
			// only for the direct storage type.
			REWARD_ITEM reward = result.m_tRewardItem;
			ITEM_CARD card = reward.m_tItemCard;
			int itemCode = (int)card.m_nCode;
			int itemCount = (int)card.m_nRemainCount;

			gm.goldenGoalMyLastSeasonRewardCode = itemCode;
			gm.goldenGoalMyLastSeasonRewardCount = itemCount;
			if (reward.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT)
			{
				gm.AddNewMyItemCard(itemCode, itemCount);
			}

			FenretoLogManager.Instance.GoldengoalBattleSeasonOff(result.nScore, result.nMyRank, result.fRankRate, itemCode, itemCount);

			ProcessCallBack(CallBackType.LAST_GOLDENGOAL_RESULT, true, (int)NetResultCode.SUCCESS);
		}
		else if (result.m_nResult == WebResultBase.Fail)
		{
			// The not-time reward code is reported as NO_RESULT; every other failure reports FAIL.
			if (result.m_nResKey == PKTNDEF.RESCODE_CMN_REWARD_NOT_TIME)
			{
				this.ProcessCallBack(CallBackType.LAST_GOLDENGOAL_RESULT, false, (int)NetResultCode.NO_RESULT);
			}
			else
			{
				this.ProcessCallBack(CallBackType.LAST_GOLDENGOAL_RESULT, false, (int)NetResultCode.FAIL);
			}
		}
	}
	public void WorldcupInfoRequest(CallBackFunc del)
	{
		callbackFuncs[PKTNDEF.PKT_CS_WORLDCUP_INFO] = del;
		WebReq_WorldCupInfo reqPacket = new WebReq_WorldCupInfo();
		this.SendMessageToServer(reqPacket, WorldcupInfoResult, PKTNDEF.PKT_CS_WORLDCUP_INFO);
	}
	private void WorldcupInfoResult(string resString)
	{
		var result = CheckResult<WebRes_WorldCupInfo>("WorldcupInfoResult", resString, PKTNDEF.PKT_CS_WORLDCUP_INFO);
		if (result == null)
		{
			this.ProcessCallBack(CallBackType.WORLDCUP_INFO, false, (int)NetResultCode.WRONG_TID);
			return;
		}
		if (result.m_nResult == WebResultBase.Success)
		{
			// Coins and both random booster items come straight from the reply;
			// myWorldcupRandomItem needs at least two entries.
			GameManager.Instance.worldcupCoinCount.v = result.m_WorldCupCoin;
			GameManager.Instance.myWorldcupRandomItem[0] = result.m_RandomBoosterItem.m_nItem1;
			GameManager.Instance.myWorldcupRandomItem[1] = result.m_RandomBoosterItem.m_nItem2;

			GameManager.Instance.worldcupLastInfoDate = result.m_tServerTime;

			// Each entry's nation code is looked up in the team table, and the table's own
			// nationCode becomes the key into worldcupWorldInfoMap.
			for (int i = 0; i < result.m_WorldCupInfoList.Count; ++i)
			{
				int nationcode = result.m_WorldCupInfoList[i].nationCode;
				GameManager.WorldcupTeamTable table = GameManager.Instance.worldcupTeamTableMap[nationcode] as GameManager.WorldcupTeamTable;
				int teamCode = table.nationCode;
				GameManager.WorldcupTeamInfo worldInfo;
				// Flags are only ever set to true, so an existing entry keeps clears recorded
				// earlier even if this reply reports 0.
				if (GameManager.Instance.worldcupWorldInfoMap.TryGetValue(teamCode, out worldInfo))
				{
					if(result.m_WorldCupInfoList[i].isLowGradeClear == 1)
					{
						worldInfo.easyClear = true;
					}
					if(result.m_WorldCupInfoList[i].isNormalGradeClear == 1)
					{
						worldInfo.normalClear = true;
					}
					if(result.m_WorldCupInfoList[i].isHighGradeClear == 1)
					{
						worldInfo.hardClear = true;
					}
				}
				else
				{
					// A nation not yet in the map gets a new entry holding this reply's clear
					// flags.
					worldInfo = new GameManager.WorldcupTeamInfo();
					worldInfo.index = teamCode;
					if(result.m_WorldCupInfoList[i].isLowGradeClear == 1)
					{
						worldInfo.easyClear = true;
					}
					if(result.m_WorldCupInfoList[i].isNormalGradeClear == 1)
					{
						worldInfo.normalClear = true;
					}
					if(result.m_WorldCupInfoList[i].isHighGradeClear == 1)
					{
						worldInfo.hardClear = true;
					}
					
					GameManager.Instance.worldcupWorldInfoMap.Add(worldInfo.index, worldInfo);
				}				
			}

			ProcessCallBack(CallBackType.WORLDCUP_INFO, true, (int)NetResultCode.SUCCESS);
		}
		else if (result.m_nResult == WebResultBase.Fail)
		{
			this.ProcessCallBack(CallBackType.WORLDCUP_INFO, false, (int)NetResultCode.FAIL);
		}
	}

	/// <summary>
	/// Sends grade + 1 and combines grade and nation into one number, e.g. grade 1 and nationIndex
	/// 7 give Grade 2 and Nation 107.
	/// </summary>
	public void WorldcupStartGameRequest(CallBackFunc del, int nationIndex, bool[] selItems)
	{
		callbackFuncs[PKTNDEF.PKT_CS_WORLDCUP_START] = del;
		WebReq_WorldCupStart reqPacket = new WebReq_WorldCupStart();
		GameManager gm = GameManager.Instance;
		int grade = gm.worldcupModeEnemyTeamGrade;
		reqPacket.m_Content.m_Grade = (byte)(grade + 1);
		reqPacket.m_Content.m_Nation = grade * 100 + nationIndex;
		reqPacket.m_Content.m_nUseItemCode = GameManager.Instance.useInGameItemCode.v;
		// Both random-item slots are always sent with count 1, whatever code they hold.
		for (int i = 0; i < 2; ++i)
		{
			ITEM_CARD itemCard = new ITEM_CARD();
			itemCard.m_nCode = gm.myWorldcupRandomItem[i];
			itemCard.m_nRemainCount = 1;
			reqPacket.m_Content.m_cListRandomItem.Add(itemCard);
		}
		// selItems needs at least LeagueBoosterItemMaxTypeCount entries; codes come from the
		// single-league booster list, not the golden goal list.
		for (int i = 0; i < GameManager.LeagueBoosterItemMaxTypeCount; ++i)
		{
			if (selItems[i])
			{
				ITEM_CARD itemCard = new ITEM_CARD();
				itemCard.m_nCode = GameManager.Instance.singleLeagueBoostItemCodeList[i];
				itemCard.m_nRemainCount = 1;
				reqPacket.m_Content.m_cListBoostItem.Add(itemCard);
			}
		}
		this.SendMessageToServer(reqPacket, WorldcupStartGameResult, PKTNDEF.PKT_CS_WORLDCUP_START);
	}
}
