/*
 * Runs the client side of several server exchanges: starting and ending a friendly match, reading
 * and opening the time box, loading the in-game banner list and asking for super cup info. Each
 * request method stores the caller's callback in callbackFuncs under its protocol index, builds a
 * request object and hands it to SendMessageToServer together with its result handler. Each result
 * handler parses the reply with CheckResult and reports through ProcessCallBack: 1 on success,
 * -100 on a Fail result and -1 when the reply can't be used. All shared state lives in
 * GameManager.Instance fields. FriendlyMatchEnd_Request fills tempPlayerRecord, and
 * FriendlyMatchEnd_Result later adds those figures to the player cards, so the end result depends
 * on its own request having run first.
 */
using UnityEngine;
using System;
using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;

/// <summary>
/// 친선전/타임박스/대형광고판
/// </summary>
public partial class NetManager : MonoBehaviour {

    /// <summary>
    /// Handles the reply to a friendly match start. On success it syncs the wallet, resets
    /// per-match item slots and rebuilds the opponent's whole team state in GameManager before
    /// reporting success, so the match can read a complete enemy setup once the callback fires.
    /// </summary>
    public void FriendlyMatchStart_Result(string resString) {

        Debug.Log($"receive WebReqFsMatchStart : {resString}");

        // CheckResult returns null when the reply for this protocol can't be used; that case
        // reports -1 and returns before any state is touched.
        WebResFsMatchStart wr = CheckResult<WebResFsMatchStart>("FriendlyMatchStart_Result", resString, (byte)EProtocolType.FRIENDLY_MATCH_START);
        if (wr == null) {
            ProcessCallBack(CallBackType.FRIENDLY_MATCH_START, false, -1);
            return;
        }
        if (((WebResultBase)wr).m_nResult == WebResultBase.Success) {

            // The ids -1000 and -1001 take a short path: only enemyTeamPcId is stored, with no
            // wallet sync or team setup, and the callback still reports success.
            if (wr.m_nPC_ID == -1000L) {
                GameManager.Instance.enemyTeamPcId = wr.m_nPC_ID;
            }
            else if (wr.m_nPC_ID == -1001L) {
                GameManager.Instance.enemyTeamPcId = wr.m_nPC_ID;
            }
            else {
                int tempMoney = wr.m_nFinalCash - GameManager.Instance.myCash.v;
                int tempGold = (int)(wr.m_nFinalGold - GameManager.Instance.myGold.v);

                // The server's final whistle, gold and cash totals overwrite the local values
                // rather than adjusting them.
                GameManager.Instance.myWhistleCount.v = wr.m_nFinalBallCount;
                GameManager.Instance.myGold.v = wr.m_nFinalGold;
                GameManager.Instance.myCash.v = wr.m_nFinalCash;

                // Clears the four boost item slots and the two random item slots, so nothing
                // chosen for an earlier match carries into this one.
                for(int i=0; i < 4; i++) {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
                }

                for(int i=0; i<2; i++) {
                    GameManager.Instance.mySingleLeagueRandomItem[i] = 0;
                }

                // The equipped uniform and shoes codes are read before UseEquipItemByPlayGame
                // applies the server's used flags; its return value is kept in
                // remainItemZeroGamePlay.
                GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
                GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();

                GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(wr.m_nUsedUniform, wr.m_nUsedShoes);
                GameManager.Instance.UseItemByPlayGame(GameManager.Instance.useInGameItemCode.v);

                // Logs the start under the 'Z' tag, the same tag that GameEnd uses in
                // FriendlyMatchEnd_Result.
                FenretoLogManager.Instance.GameStart('Z', 0, string.Empty, string.Empty, 0, 0, 0, 0);

                GameManager.Instance.enemyKakaoProfileImageURL = wr.m_sProfileUrl;
                GameManager.Instance.enemyIsFacebookUser = (wr.m_tTeamInfo.m_nFaceBookAuth == 1);
                // The enemy deck is cleared, defense difficulty and balance are fixed at 1 and 1f,
                // and the rest of the enemy profile comes from m_tTeamInfo.
                GameManager.Instance.ClearEnemyActiveMultiSetDeck();
                GameManager.Instance.enemyTeamDefenseDifficulty.v = 1;
                GameManager.Instance.enemyTeamName = wr.m_sTeamName;
                GameManager.Instance.enemyTeamPcId = wr.m_nPC_ID;
                GameManager.Instance.enemyTeamUniformIndex.v = wr.m_tTeamInfo.m_nUniformCard;
                GameManager.Instance.enemyTeamShoesItemIndex.v = wr.m_tTeamInfo.m_nShoesCard;
                GameManager.Instance.enemyTeamMaskItemIndex.v = wr.m_tTeamInfo.m_nMaskCard;
                GameManager.Instance.enemyTeamMaskLevel.v = wr.m_tTeamInfo.m_nMaskLevel;
                GameManager.Instance.enemyTeamSetDeckIndex.v = wr.m_tTeamInfo.m_nSetDeckIndex;
                GameManager.Instance.enemyTeamManagerSetDeckIndex.v = wr.m_tTeamInfo.m_nManagerSetDeckIndex;
                GameManager.Instance.enemyTeamEmblemIndex.v = wr.m_tTeamInfo.m_nEmblem;
                GameManager.Instance.enemyTeamBalance.v = 1f;
                GameManager.Instance.enemyKakaoId = wr.m_tTeamInfo.m_sPubID;
                // The server's mask visibility option goes through ServerToClientOptionValue with
                // VALUE_ON as the second argument; the mask shows only when the converted value
                // equals VALUE_ON.
                GameManager.Instance.enemyMaskShowOption = (ServerToClientOptionValue(wr.m_tTeamInfo.m_tOptionInfo.m_nMaskVisible, (int)OPT_VALUE.VALUE_ON) == (int)OPT_VALUE.VALUE_ON);

                // managerIndex stays -1 unless the card list holds a slot 0 entry, which marks the
                // manager card; if there are several slot 0 entries, the last one wins.
                int managerIndex = -1;
                int managerActiveSkillIndex = 0;

                for (int i = 0; i < wr.m_tTeamInfo.m_cPlayerCardList.Count; i++) {
                    int slot = wr.m_tTeamInfo.m_cPlayerCardList[i].m_nSlot;
                    // Slots 1 to 11 are field players and map to list index slot - 1, so slot 1
                    // goes to index 0 and slot 11 to index 10. Any other slot value is ignored,
                    // and list entries for slots absent from the reply stay as they were.
                    if (slot >= 1 && slot <= 11) {
                        GameManager.PlayerInfo pi = new GameManager.PlayerInfo();

                        // Each slot gets a fresh PlayerInfo reset to its defaults before the
                        // reply's values are written into it.
                        pi.ResetAllData();

                        GameManager.Instance.gamePlayEnemyTeamCardList[slot - 1] = pi;
                        pi.uniqId = wr.m_tTeamInfo.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID;
                        pi.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(wr.m_tTeamInfo.m_cPlayerCardList[i].m_tBaseCard.m_nCode);
                        pi.activePotentialIndex = wr.m_tTeamInfo.m_cPlayerCardList[i].m_nActivePotentialIdx;
                        pi.condition = wr.m_tTeamInfo.m_cPlayerCardList[i].m_nCondition;
                        pi.exp = wr.m_tTeamInfo.m_cPlayerCardList[i].m_nExp;
                        pi.level = wr.m_tTeamInfo.m_cPlayerCardList[i].m_nLevel;
                        pi.slotIndex = wr.m_tTeamInfo.m_cPlayerCardList[i].m_nSlot;
					    // The card whose unique id equals m_nRepresentPlayerUniqueID sets the
					    // enemy representative code to its table index.
					    if (pi.uniqId == wr.m_tTeamInfo.m_nRepresentPlayerUniqueID) {
						    GameManager.Instance.enemyRepresentPlayerCode = pi.tableOriginCardInfo.index;
					    }
                    }
                    else if (slot == 0) {
                        managerIndex = i;
                        managerActiveSkillIndex = wr.m_tTeamInfo.m_cPlayerCardList[i].m_nActivePotentialIdx;
                    }
                }

                // This second pass over all 11 enemy slots joins ability data to cards by unique
                // id. It runs after the slot loop because it reads the PlayerInfo objects that
                // loop placed in the list.
                for (int i = 0; i < 11; i++) {
                    GameManager.PlayerInfo pi = GameManager.Instance.gamePlayEnemyTeamCardList[i];

                    // Only the first ability entry with a matching id is used; when nothing
                    // matches, the add_* values keep what they had.
                    for (int j = 0; j < wr.m_tTeamInfo.m_cPlayerAbilityList.Count; j++) {
                        if (pi.uniqId == wr.m_tTeamInfo.m_cPlayerAbilityList[j].m_nUniqueID) {
                            pi.add_shoot_ability.v = wr.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nShoot;
                            pi.add_dribble_ability.v = wr.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nDribble;
                            pi.add_defensive_ability.v = wr.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nDefense;
                            pi.add_passing_ability.v = wr.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nPass;
                            pi.add_speed_ability.v = wr.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nSpeed;
                            pi.add_catch_ability.v = wr.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nCatch;
                            pi.add_stamina_ability.v = wr.m_tTeamInfo.m_cPlayerAbilityList[j].m_tAddAbility.m_nStrength;
                            break;
                        }
                    }

                    // The plus ability list is optional and is skipped when null.
                    if (null != wr.m_tTeamInfo.m_PlayerPlusAbility) {
                        for (int j = 0; j < wr.m_tTeamInfo.m_PlayerPlusAbility.Count; j++) {
                            if (pi.uniqId == wr.m_tTeamInfo.m_PlayerPlusAbility[j].m_nUniqueID) {
                                pi.plus_add_shoot_ability.v = wr.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nShoot;
                                pi.plus_add_dribble_ability.v = wr.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nDribble;
                                pi.plus_add_defensive_ability.v = wr.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nDefense;
                                pi.plus_add_passing_ability.v = wr.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nPass;
                                pi.plus_add_speed_ability.v = wr.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nSpeed;
                                pi.plus_add_catch_ability.v = wr.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nCatch;
                                pi.plus_add_stamina_ability.v = wr.m_tTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nStrength;
                                break;
                            }
                        }
                    }

                    // Plus bonuses are folded into the add_* values, so each add_* ends as base
                    // plus bonus: shoot 10 with a plus shoot of 2 becomes 12.
                    pi.add_shoot_ability.v += pi.plus_add_shoot_ability.v;
                    pi.add_dribble_ability.v += pi.plus_add_dribble_ability.v;
                    pi.add_defensive_ability.v += pi.plus_add_defensive_ability.v;
                    pi.add_passing_ability.v += pi.plus_add_passing_ability.v;
                    pi.add_speed_ability.v += pi.plus_add_speed_ability.v;
                    pi.add_catch_ability.v += pi.plus_add_catch_ability.v;
                    pi.add_stamina_ability.v += pi.plus_add_stamina_ability.v;

                    // plusPoint is the sum of the seven plus bonuses cast to int, which drops any
                    // fraction: plus shoot 2 and plus pass 3 with the rest 0 gives 5.
                    float tempPlusPoint =
                        pi.plus_add_shoot_ability.v +
                        pi.plus_add_dribble_ability.v +
                        pi.plus_add_defensive_ability.v +
                        pi.plus_add_passing_ability.v +
                        pi.plus_add_speed_ability.v +
                        pi.plus_add_catch_ability.v +
                        pi.plus_add_stamina_ability.v;
                    pi.plusPoint = (int)tempPlusPoint;
                }

                // When there is a manager card, its code and active skill are stored and the
                // formation comes from its table row. m_nFormationIndex 0 picks formation_1 and
                // any other value picks formation_2; a missing table row leaves the formation
                // unchanged.
                if (managerIndex >= 0) {
                    GameManager.Instance.enemyTeamManagerIndex.v = wr.m_tTeamInfo.m_cPlayerCardList[managerIndex].m_tBaseCard.m_nCode;
					GameManager.Instance.enemyTeamManagerActiveSkill.v = managerActiveSkillIndex;
                    GameManager.ManagerCardTable currTable = GameManager.Instance.GetManagerTableData(GameManager.Instance.enemyTeamManagerIndex.v);
                    if (currTable != null) {
                        if (wr.m_tTeamInfo.m_nFormationIndex == 0) {
                            GameManager.Instance.enemyTeamFormation.v = currTable.formation_1;
                        }

                        else {
                            GameManager.Instance.enemyTeamFormation.v = currTable.formation_2;
                        }
                    }
                }

                else {
                    // Without a manager card the manager index becomes 0, while the formation and
                    // the manager active skill keep their earlier values.
                    GameManager.Instance.enemyTeamManagerIndex.v = 0;
                }

                // This call must follow the manager and equipment assignments above, because every
                // argument is read back from those enemy fields. false is passed as the first
                // argument both here and to SetGamePlayerOrganizationChart.
                GameManager.Instance.SetPlayerCardsAbility(false, GameManager.Instance.enemyTeamManagerIndex.v, GameManager.Instance.enemyTeamManagerActiveSkill.v,
                                                           GameManager.Instance.enemyTeamUniformIndex.v, GameManager.Instance.enemyTeamShoesItemIndex.v,
                                                           GameManager.Instance.enemyTeamMaskItemIndex.v, GameManager.Instance.enemyTeamMaskLevel.v,
                                                           GameManager.Instance.enemyTeamSetDeckIndex.v);

                GameManager.Instance.SetGamePlayerOrganizationChart(false);
            }
            // Reached on both the reserved-id path and the full setup path.
            ProcessCallBack(CallBackType.FRIENDLY_MATCH_START, true, 1);
        }

        else if (((WebResultBase)wr).m_nResult == WebResultBase.Fail) {
            // -100 marks a server Fail result, as distinct from -1 for a reply that can't be used.
            ProcessCallBack(CallBackType.FRIENDLY_MATCH_START, false, -100);
        }
    }

    /// <summary>
    /// Sends a friendly match end with the final score and one record for each of my team's 11
    /// slots. It also copies the same figures into tempPlayerRecord, so FriendlyMatchEnd_Result can
    /// add them to the cards' career totals once the server confirms.
    /// </summary>
    public void FriendlyMatchEnd_Request(CallBackFunc del, long stageGold, int myScore, int enemyScore, long enemyKakaoId) {
        
        // The callback is stored under the protocol index before sending, so it is in place when
        // the result handler reports through ProcessCallBack.
        callbackFuncs[(int)EProtocolType.FRIENDLY_MATCH_END] = del;

        WebReqFsMatchEnd wr = new WebReqFsMatchEnd();
        // The enemy id parameter is sent as the enemy PC id, and enemyScore is sent as the lose
        // point.
        wr.m_Content.m_nEnemyPC_ID = enemyKakaoId;
        wr.m_Content.m_nInGamePlayGold = stageGold;
        wr.m_Content.m_nMyTeamGoalPoint = myScore;
        wr.m_Content.m_nLosePoint = enemyScore;

        Player pl = GameManager.Instance.GetMyTeamMVP();

        // The MVP slot is the nMyIndex of the player that GetMyTeamMVP returns; only the slot
        // whose loop index equals it gets an mvp value of 1.
        int mvpIndex = pl.nMyIndex;

        for (int i = 0; i < 11; i++) {

            GameManager.PlayerInfo pi = GameManager.Instance.gamePlayMyTeamCardList[i];

            GameManager.PlayerCard pc = GameManager.Instance.GetPlayerCardTable(pi.index);

            PLAYER_RECORD playerRecord;
            playerRecord = new PLAYER_RECORD();
            playerRecord.m_tBaseCard.m_nCode = pi.index;
            playerRecord.m_tBaseCard.m_nUniqueID = pi.uniqId;
            // Each count sums two entries, [0] and [1], of the player's record arrays.
            playerRecord.m_tRecord.m_nAssist = pi.player.recordAssistCount[0] + pi.player.recordAssistCount[1];
            playerRecord.m_tRecord.m_nDefenseSuccess = pi.player.recordDefenseCount[0] + pi.player.recordDefenseCount[1];
            playerRecord.m_tRecord.m_nGoal = pi.player.recordGoalInCount[0] + pi.player.recordGoalInCount[1];
            playerRecord.m_tRecord.m_nMVP = (mvpIndex == i) ? 1 : 0;
            // The pass count adds successes and failures from both entries: successes 3 and 2 with
            // failures 1 and 0 give 6 passes, 5 of them successful.
            playerRecord.m_tRecord.m_nPassCount = pi.player.recordPassSuccessCount[0] + pi.player.recordPassFailCount[0] + pi.player.recordPassSuccessCount[1] + pi.player.recordPassFailCount[1];
            playerRecord.m_tRecord.m_nPassSuccessCount = pi.player.recordPassSuccessCount[0] + pi.player.recordPassSuccessCount[1];
            // Each record counts as one appearance.
            playerRecord.m_tRecord.m_nPlayCount = 1;
            playerRecord.m_tRecord.m_nSaving = pi.player.recordSavingSuccessCount[0] + pi.player.recordSavingSuccessCount[1];
            // The grade point is capped at 10: 12.5 is sent as 10, while 7.2 is sent as is.
            playerRecord.m_tRecord.m_fCumRating = Mathf.Min(10f, GameManager.Instance.myPlayerGradePoint[i]);
            wr.m_Content.m_cPCPlayRecordList.Add(playerRecord);

            // The slot's temp record is cleared and refilled with the same values sent to the
            // server. It is keyed by the card's unique id so the result handler can find the card
            // again.
            GameManager.Instance.tempPlayerRecord[i].Clear();
            GameManager.Instance.tempPlayerRecord[i].playerCardID = pi.uniqId;
            GameManager.Instance.tempPlayerRecord[i].assist = pi.player.recordAssistCount[0] + pi.player.recordAssistCount[1];
            GameManager.Instance.tempPlayerRecord[i].defense_success = pi.player.recordDefenseCount[0] + pi.player.recordDefenseCount[1];
            GameManager.Instance.tempPlayerRecord[i].goal = pi.player.recordGoalInCount[0] + pi.player.recordGoalInCount[1];
            GameManager.Instance.tempPlayerRecord[i].mvp = (mvpIndex == i) ? 1 : 0;
            GameManager.Instance.tempPlayerRecord[i].pass_count = pi.player.recordPassSuccessCount[0] + pi.player.recordPassFailCount[0] + pi.player.recordPassSuccessCount[1] + pi.player.recordPassFailCount[1];
            GameManager.Instance.tempPlayerRecord[i].pass_success = pi.player.recordPassSuccessCount[0] + pi.player.recordPassSuccessCount[1];
            GameManager.Instance.tempPlayerRecord[i].play_count = 1.0f;
            GameManager.Instance.tempPlayerRecord[i].saving = pi.player.recordSavingSuccessCount[0] + pi.player.recordSavingSuccessCount[1];
            GameManager.Instance.tempPlayerRecord[i].cum_rating = Mathf.Min(10f, GameManager.Instance.myPlayerGradePoint[i]);
        }

        // Both mission condition lists are emptied before SetMissionChangeConditionInfo fills them
        // through its ref parameters.
        wr.m_Content.m_cAccumulateConditionList.Clear();
        wr.m_Content.m_cAchieveConditionList.Clear();
        SetMissionChangeConditionInfo(ref wr.m_Content.m_cAchieveConditionList, ref wr.m_Content.m_cAccumulateConditionList);
        
        SendMessageToServer(wr, FriendlyMatchEnd_Result, (byte)EProtocolType.FRIENDLY_MATCH_END);
    }

    /// <summary>
    /// Applies a confirmed friendly match end, in this order: rewards, wallet, friendly league
    /// standing, per-player career totals and a game end log. Then it reports success.
    /// </summary>
    public void FriendlyMatchEnd_Result(string resString) {

        WebResFsMatchEnd wr = CheckResult<WebResFsMatchEnd>("FriendlyMatchEnd_Result", resString, (byte)EProtocolType.FRIENDLY_MATCH_END);
        if (wr == null) {
            ProcessCallBack(CallBackType.FRIENDLY_MATCH_END, false, -1);
            return;
        }

        if (((WebResultBase)wr).m_nResult == WebResultBase.Success) {

            // Clears the previous end-game mission info before the new reward is set.
            MissionManager.Instance.ClearEndGameInfo();

            // Passes the three reward slots m_cWinItem, m_cWinWithoutLosePoint and
            // m_cWinOver3PointGap as codes, as remaining counts and as flags. Each flag is true
            // only when that slot's storage type is INVENTORY. These are followed by the base
            // reward gold and the in-game gold.
            GameManager.Instance.SetReward(wr.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode,
                                           wr.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode,
                                           wr.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode,
                                           wr.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount,
                                           wr.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount,
                                           wr.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount,
                                           (wr.m_tMatchBaseReward.m_cWinItem.m_nRewardStorageType == (byte)EPC_RewardStorageType.INVENTORY),
                                           (wr.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_nRewardStorageType == (byte)EPC_RewardStorageType.INVENTORY),
                                           (wr.m_tMatchBaseReward.m_cWinOver3PointGap.m_nRewardStorageType == (byte)EPC_RewardStorageType.INVENTORY),
                                           wr.m_tMatchBaseReward.m_nGold,
                                           wr.m_nInGameplayGold,
                                           0);

            // Cash, gold, social count and whistle count are replaced with the server's final
            // totals.
            GameManager.Instance.myCash.v = wr.m_nFinalCash;
            GameManager.Instance.myGold.v = wr.m_nFinalGold;
            GameManager.Instance.mySocialCount.v = wr.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = wr.m_nFinalBallCount;
            // The outcome comes from the local scores, not from the reply. A win adds 3 ×
            // BoostManager.winpointUp league points, a draw adds 1 × that value and a loss adds
            // none; with winpointUp at 2, a win adds 6.
            if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v) {
                GameManager.Instance.myFriendBattleLeagueWinPoint += 3 * BoostManager.winpointUp;
                GameManager.Instance.myFriendBattleLeagueWin++;
            }            
            else if (GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v) {
                GameManager.Instance.myFriendBattleLeagueWinPoint += 1 * BoostManager.winpointUp;
                GameManager.Instance.myFriendBattleLeagueDraw++;
            }
            else {
                GameManager.Instance.myFriendBattleLeagueLose++;
            }

            // Goals for and against and the game count are added after the outcome branch, and
            // only then does UpdateMyInfoInFriendList run with the updated figures.
            GameManager.Instance.myFriendBattleLeagueTotalGoalInCount += GameManager.Instance.myTeamScore.v;
            GameManager.Instance.myFriendBattleLeagueTotalLoseGoalInCount += GameManager.Instance.enemyTeamScore.v;
            GameManager.Instance.myFriendBattleLeagueTotalGameCount++;
            GameManager.Instance.UpdateMyInfoInFriendList();

            // These three slot arrays for the log follow the same order as SetReward's slots; a
            // slot whose code is not positive stays 0 in both arrays.
            int[] itemCodes = new int[3];
            int[] itemRemainCounts = new int[3];

            if (0 < wr.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode) {
                itemCodes[0] = wr.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode;
                itemRemainCounts[0] = wr.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount;
            }

            if (0 < wr.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode) {
                itemCodes[1] = wr.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode;
                itemRemainCounts[1] = wr.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount;
            }

            if (0 < wr.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode) {
                itemCodes[2] = wr.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode;
                itemRemainCounts[2] = wr.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount;
            }

            // The control mode maps to the logged kick type: AI 0, analog 1, touch 2; any other
            // mode stays 0.
            int kickType = 0;
            if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE) {
                kickType = 0;
            }
            else if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE) {
                kickType = 1;
            }
            else if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE) {
                kickType = 2;
            }
            
            // Adds the match figures saved by FriendlyMatchEnd_Request to each card's totals,
            // looking each card up by its unique id; a card that GetMyPlayerCardInfo can't find is
            // skipped.
            for (int i = 0; i < 11; i++) {
                
                GameManager.PlayerInfo pi = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.tempPlayerRecord[i].playerCardID);
                if (pi != null) {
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
            
            // Logs the end under the 'Z' tag used at match start, with the reward slots, base
            // gold, both scores, the enemy id, the kick type and the real play time.
            FenretoLogManager.Instance.GameEnd('Z', itemCodes, itemRemainCounts, wr.m_tMatchBaseReward.m_nGold, GameManager.Instance.myTeamScore.v, GameManager.Instance.enemyTeamScore.v, 0, 0, 0, GameManager.Instance.enemyKakaoId, string.Empty, 0, 0, kickType, GameManager.Instance.gamePlayRealTime.v, 0, 0, 0, 0);
            
            ProcessCallBack(CallBackType.FRIENDLY_MATCH_END, true, 1);
        }

        else if (((WebResultBase)wr).m_nResult == WebResultBase.Fail) {
            ProcessCallBack(CallBackType.FRIENDLY_MATCH_END, false, -100);
        }
    }

    /// <summary>
    /// Asks the server for the time box state; the reply goes to TimeBoxInfo_Result.
    /// </summary>
    public void TimeBoxInfo_Request(CallBackFunc del) {
        
        callbackFuncs[(int)EProtocolType.TIMEBOX_INFO] = del;
        
        Debug.Log("타임박스 정보 요청");
        WebReqTimeBoxInfo wr = new WebReqTimeBoxInfo();
        SendMessageToServer(wr, TimeBoxInfo_Result, (byte)EProtocolType.TIMEBOX_INFO);
    }

    public void TimeBoxInfo_Result(string resString) {
    
        Debug.Log("타임박스 정보 회신 : " + resString);

        WebResTimeBoxInfo wr = CheckResult<WebResTimeBoxInfo>("TimeBoxInfo_Result", resString, (byte)EProtocolType.TIMEBOX_INFO);
        if (wr == null) {
            ProcessCallBack(CallBackType.TIMEBOX_INFO, false, -1);
            return;
        }

        if (((WebResultBase)wr).m_nResult == WebResultBase.Success) {
            
            // Stores the next open time and the open count in GameManager, for callers to read
            // after the callback.
            GameManager.Instance.timeBox_nextOpenDataTime = wr.m_tInfo.m_NextOpenDateTime;
            GameManager.Instance.timeBox_openCount = wr.m_tInfo.m_nOpenCount;

            ProcessCallBack(CallBackType.TIMEBOX_INFO, true, 1);
        }

        else if (((WebResultBase)wr).m_nResult == WebResultBase.Fail) {
            ProcessCallBack(CallBackType.TIMEBOX_INFO, false, -100);
        }
    }

    /// <summary>
    /// Requests that the time box be opened; the reward arrives in TimeBoxOpen_Result.
    /// </summary>
    public void TimeBoxOpen_Request(CallBackFunc del) {

        callbackFuncs[(int)EProtocolType.TIMEBOX_OPEN] = del;

        Debug.Log("타임박스 open 요청");
        WebReqTimeBoxOpen wr = new WebReqTimeBoxOpen();
        SendMessageToServer(wr, TimeBoxOpen_Result, (byte)EProtocolType.TIMEBOX_OPEN);
    }

    public void TimeBoxOpen_Result(string resString) {

        Debug.Log("타임박스 open 회신 : " + resString);

        WebResTimeBoxOpen wr = CheckResult<WebResTimeBoxOpen>("TimeBoxOpen_Result", resString, (byte)EProtocolType.TIMEBOX_OPEN);
        if (wr == null) {
            ProcessCallBack(CallBackType.TIMEBOX_OPEN, false, -1);
            return;
        }

        if (((WebResultBase)wr).m_nResult == WebResultBase.Success) {

            // Logs the reward code before any state is stored.
            FenretoLogManager.Instance.GetTimeBoxItem(wr.m_tRewardItem.m_nCode);

            // Refreshes the time box state from the reply the same way TimeBoxInfo_Result does.
            // The reward code and count are then kept in GameManager, so the caller can read them
            // once the callback fires.
            GameManager.Instance.timeBox_nextOpenDataTime = wr.m_tInfo.m_NextOpenDateTime;
            GameManager.Instance.timeBox_openCount = wr.m_tInfo.m_nOpenCount;

            GameManager.Instance.timeBoxOpen_rewardItemCode = wr.m_tRewardItem.m_nCode;
            GameManager.Instance.timeBoxOpen_rewardCount = wr.m_tRewardItem.m_nRemainCount;
            
            ProcessCallBack(CallBackType.TIMEBOX_OPEN, true, 1);
        }

        else if (((WebResultBase)wr).m_nResult == WebResultBase.Fail) {
            ProcessCallBack(CallBackType.TIMEBOX_OPEN, false, -100);
        }
    }

    /// <summary>
    /// Asks for the in-game banner list; the reply goes to AdvBanner_Result.
    /// </summary>
    public void AdvBanner_Request(CallBackFunc del) {
        callbackFuncs[(int)EProtocolType.ADV_BANNER] = del;

        Debug.Log("대형 광고판 정보 요청");
        WebReqInGameNoticeBanner wr = new WebReqInGameNoticeBanner();
        SendMessageToServer(wr, AdvBanner_Result, (byte)EProtocolType.ADV_BANNER);
    }

    /// <summary>
    /// Turns each banner string into an AdPanelButtonData by reading the text between eight tag
    /// pairs, and adds each complete result to adPanelButtonTable.
    /// </summary>
    public void AdvBanner_Result(string resString) {

        Debug.Log("대형 광고판 정보 회신 : " + resString);

        WebResInGameNoticeBanner wr = CheckResult<WebResInGameNoticeBanner>("AdvBanner_Result", resString, (byte)EProtocolType.ADV_BANNER);
        if (wr == null) {
            ProcessCallBack(CallBackType.ADV_BANNER_INFO, false, -1);
            return;
        }

        if (((WebResultBase)wr).m_nResult == WebResultBase.Success) {

            // The table is emptied first, so the reply replaces the old list rather than adding to
            // it.
            GameManager.Instance.adPanelButtonTable.Clear();

            string value = null;
            int startIndex = 0;
            int stopIndex = 0;
            string keyword;

            for (int i=0; i<wr.m_BannerList.Count; i++) {

                value = wr.m_BannerList[i];

                AdPanelButtonData data = new AdPanelButtonData();

                // Fields are read in a fixed order. If any of the eight tag pairs is missing,
                // continue drops the whole banner, so only banners with every field reach the
                // table.
                keyword = "<ad_action>";
                startIndex = value.IndexOf(keyword);
                stopIndex = value.IndexOf("</ad_action>");
                if (startIndex >= 0 && stopIndex >= 0) {
                    data.action = value.Substring(startIndex + keyword.Length, stopIndex - startIndex - keyword.Length);
                }
                else {
                    continue;
                }

                keyword = "<ad_reference_url>";
                startIndex = value.IndexOf(keyword);
                stopIndex = value.IndexOf("</ad_reference_url>");
                if (startIndex >= 0 && stopIndex >= 0) {
                    data.argument = value.Substring(startIndex + keyword.Length, stopIndex - startIndex - keyword.Length);
                }
                else {
                    continue;
                }

                keyword = "<ad_image_url>";
                startIndex = value.IndexOf(keyword);
                stopIndex = value.IndexOf("</ad_image_url>");
                if (startIndex >= 0 && stopIndex >= 0) {
                    data.textureUrl = value.Substring(startIndex + keyword.Length, stopIndex - startIndex - keyword.Length);
                }
                else {
                    continue;
                }

                // Each field takes the text between the first opening tag and the first closing
                // tag. For "<ad_title>Hi</ad_title>", startIndex is 0, the keyword is 10
                // characters long and stopIndex is 12, so Substring(10, 2) gives "Hi".
                keyword = "<ad_title>";
                startIndex = value.IndexOf(keyword);
                stopIndex = value.IndexOf("</ad_title>");
                if (startIndex >= 0 && stopIndex >= 0) {
                    data.title = value.Substring(startIndex + keyword.Length, stopIndex - startIndex - keyword.Length);
                }
                else {
                    continue;
                }

                keyword = "<ad_desc>";
                startIndex = value.IndexOf(keyword);
                stopIndex = value.IndexOf("</ad_desc>");
                if (startIndex >= 0 && stopIndex >= 0) {
                    data.description = value.Substring(startIndex + keyword.Length, stopIndex - startIndex - keyword.Length);
                }
                else {
                    continue;
                }

                keyword = "<ad_time_event>";
                startIndex = value.IndexOf(keyword);
                stopIndex = value.IndexOf("</ad_time_event>");
                if (startIndex >= 0 && stopIndex >= 0) {
                    string str = value.Substring(startIndex + keyword.Length, stopIndex - startIndex - keyword.Length);
                    // The time event flag is true only when the text compares equal to "Y"; any
                    // other text gives false.
                    data.bTimeEvent = (str.CompareTo("Y") == 0);
                }
                else {
                    continue;
                }

                keyword = "<ad_start_time>";
                startIndex = value.IndexOf(keyword);
                stopIndex = value.IndexOf("</ad_start_time>");
                if (startIndex >= 0 && stopIndex >= 0) {
                    string str = value.Substring(startIndex + keyword.Length, stopIndex - startIndex - keyword.Length);
                    // Start and end times are parsed with Convert.ToDateTime, which reads the text
                    // using the current culture's date formats.
                    data.startTime = Convert.ToDateTime(str);
                }
                else {
                    continue;
                }

                keyword = "<ad_end_time>";
                startIndex = value.IndexOf(keyword);
                stopIndex = value.IndexOf("</ad_end_time>");
                if (startIndex >= 0 && stopIndex >= 0) {
                    string str = value.Substring(startIndex + keyword.Length, stopIndex - startIndex - keyword.Length);
                    data.endTime = Convert.ToDateTime(str);
                }
                else {
                    continue;
                }

                // A banner is added only after all eight of its fields were found.
                GameManager.Instance.adPanelButtonTable.Add(data);
            }

            // Success is reported even when no banner passed, which leaves the table empty.
            ProcessCallBack(CallBackType.ADV_BANNER_INFO, true, 1);
        }

        else if (((WebResultBase)wr).m_nResult == WebResultBase.Fail) {
            ProcessCallBack(CallBackType.ADV_BANNER_INFO, false, -100);
        }
    }

    /// <summary>
    /// Requests super cup info. initialize is sent in m_nInitialize as 1 for true and 0 for false,
    /// and the reply goes to SupercupInfoResult.
    /// </summary>
    public void SupercupInfoRequest(CallBackFunc del, bool initialize) {
        callbackFuncs[(int)EProtocolType.SUPERCUP_INFO] = del;

        WebReqSuperCupInfo wr = new WebReqSuperCupInfo();
        wr.m_Content.m_nInitialize = (byte)((initialize) ? 1 : 0);
        SendMessageToServer(wr, SupercupInfoResult, (byte)EProtocolType.SUPERCUP_INFO);
    }
}
