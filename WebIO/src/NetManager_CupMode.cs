/*
 * Builds and sends the cup-mode web requests for ending a played match, starting an automatic run
 * and ending an automatic run, and applies the server's replies to GameManager state. Each request
 * method stores the caller's delegate in callbackFuncs under its CallBackType slot, fills a
 * request packet, and passes it to SendMessageToServer together with the handler for the reply.
 * CupModeEndResult and CupModeAutoStartResult parse the reply with CheckResult and report to the
 * caller through ProcessCallBack. CupModeEnd stages per-player statistics in
 * GameManager.tempPlayerRecord, and CupModeEndResult adds them to each card's lifetime totals only
 * after a successful reply, so the two must run as a pair. Match scores, league standings, mission
 * progress and item usage are all read from and written back to the GameManager singleton.
 */
using UnityEngine;
using ChaGuPacketLib;

using PktRes_CUPMODE_MATCH_END = ChaGuPacketLib.WebResCupModeEnd;
using PktRes_CUPMODE_AUTO_START2 = ChaGuPacketLib.WebResCupModeStart2;
using PktRes_CUPMODE_AUTO_END2 = ChaGuPacketLib.WebResCupModeEnd2;

public partial class NetManager : MonoBehaviour
{
    /// <summary>
    /// Sends the end-of-match request for a played cup match. It packs one record per starting
    /// player, accumulates mission statistics on a win, and advances the league table for
    /// matchRound. When the league reaches its final round, it also evaluates the cup's three
    /// missions. The reply is handled by CupModeEndResult.
    /// </summary>
    public void CupModeEnd(NetManager.CallBackFunc del, int matchRound, long gameGetGold)
    {
        UnityEngine.Debug.LogWarning("\uCEF5\uBAA8\uB4DC \uC885\uB8CC \uC694\uCCAD");
        // The delegate is stored before sending so that ProcessCallBack in the result handler can
        // find it under the CUPMODE_END slot.
        callbackFuncs[(int)NetManager.CallBackType.CUPMODE_END] = del;
        WebReqCupModeEnd packet_send = new WebReqCupModeEnd();
        packet_send.m_Content.m_nInGamePlayGold = gameGetGold;
        GameManager gameMgr = GameManager.Instance;
        // The MVP is matched against the loop index n below, so nMyIndex must use the same 0 to 10
        // positions as gamePlayMyTeamCardList.
        Player mvpPlayer = gameMgr.GetMyTeamMVP();
        int mvpIndex = mvpPlayer.nMyIndex;

        // Team-wide counters for this match. They are filled in the player loop and the score
        // checks, and are added to the running mission totals only when the match is won.
        int hatTrickCnt = 0;
        int loseOver2Cnt = 0;
        int scoreDiffCount = 0;
        int headingCount = 0;
        int tackling = 0;
        int pressing = 0;
        int goal = 0;
        int passCount = 0;
        int breaktrough = 0;
        int penaltyareagoal = 0;
        // Reset so that a match that does not reach the final-round mission block leaves a star
        // count of 0, which CupModeEndResult then uses to skip the star-mission update.
        GameManager.Instance.cupModeStarCountSave = 0;

        // Assumes exactly 11 entries in gamePlayMyTeamCardList, myPlayerGradePoint and
        // tempPlayerRecord; the same 11 slots are read back in CupModeEndResult.
        for (int n = 0; n < 11; n++)
        {
            GameManager.PlayerInfo playerCardInfo = gameMgr.gamePlayMyTeamCardList[n];
            GameManager.PlayerCard tableInfo = gameMgr.GetPlayerCardTable(playerCardInfo.index);

            PktStruct.PLAYER_RECORD playerRecord = new PktStruct.PLAYER_RECORD();
            playerRecord.m_tBaseCard.m_nCode = playerCardInfo.index;
            playerRecord.m_tBaseCard.m_nUniqueID = playerCardInfo.uniqId;
            // Each per-player statistic is a two-element array, and every field sums slot 0 and
            // slot 1.
            playerRecord.m_tRecord.m_nAssist = playerCardInfo.player.recordAssistCount[0] + playerCardInfo.player.recordAssistCount[1];
            playerRecord.m_tRecord.m_nDefenseSuccess = playerCardInfo.player.recordDefenseCount[0] + playerCardInfo.player.recordDefenseCount[1];
            playerRecord.m_tRecord.m_nGoal = playerCardInfo.player.recordGoalInCount[0] + playerCardInfo.player.recordGoalInCount[1];
            playerRecord.m_tRecord.m_nMVP = mvpIndex == n ? 1 : 0;
            // Total passes are successes plus failures over both slots. For example, successes 5
            // and 3 with failures 1 and 2 give 11.
            playerRecord.m_tRecord.m_nPassCount = playerCardInfo.player.recordPassSuccessCount[0] + playerCardInfo.player.recordPassFailCount[0] + playerCardInfo.player.recordPassSuccessCount[1] + playerCardInfo.player.recordPassFailCount[1];
            playerRecord.m_tRecord.m_nPassSuccessCount = playerCardInfo.player.recordPassSuccessCount[0] + playerCardInfo.player.recordPassSuccessCount[1];
            playerRecord.m_tRecord.m_nPlayCount = 1;
            playerRecord.m_tRecord.m_nSaving = playerCardInfo.player.recordSavingSuccessCount[0] + playerCardInfo.player.recordSavingSuccessCount[1];
            // The match rating is capped at 10, so a grade point of 12.4 is sent as 10 while 7.5
            // passes through unchanged.
            playerRecord.m_tRecord.m_fCumRating = Mathf.Min(10, gameMgr.myPlayerGradePoint[n]);

            packet_send.m_Content.m_cPCPlayRecordList.Add(playerRecord);

            // Cleared before refilling so that no value from a previous match survives;
            // CupModeEndResult later adds these values to the card's totals.
            GameManager.Instance.tempPlayerRecord[n].Clear();
            GameManager.Instance.tempPlayerRecord[n].playerCardID = playerCardInfo.uniqId;
            GameManager.Instance.tempPlayerRecord[n].assist = playerCardInfo.player.recordAssistCount[0] + playerCardInfo.player.recordAssistCount[1];
            GameManager.Instance.tempPlayerRecord[n].defense_success = playerCardInfo.player.recordDefenseCount[0] + playerCardInfo.player.recordDefenseCount[1];
            GameManager.Instance.tempPlayerRecord[n].goal = playerCardInfo.player.recordGoalInCount[0] + playerCardInfo.player.recordGoalInCount[1];
            GameManager.Instance.tempPlayerRecord[n].mvp = mvpIndex == n ? 1 : 0;
            GameManager.Instance.tempPlayerRecord[n].pass_count = playerCardInfo.player.recordPassSuccessCount[0] + playerCardInfo.player.recordPassFailCount[0] + playerCardInfo.player.recordPassSuccessCount[1] + playerCardInfo.player.recordPassFailCount[1];
            GameManager.Instance.tempPlayerRecord[n].pass_success = playerCardInfo.player.recordPassSuccessCount[0] + playerCardInfo.player.recordPassSuccessCount[1];
            GameManager.Instance.tempPlayerRecord[n].play_count = 1;
            GameManager.Instance.tempPlayerRecord[n].saving = playerCardInfo.player.recordSavingSuccessCount[0] + playerCardInfo.player.recordSavingSuccessCount[1];
            GameManager.Instance.tempPlayerRecord[n].cum_rating = Mathf.Min(10, GameManager.Instance.myPlayerGradePoint[n]);

            // Only successful passes count toward the team pass total, unlike the per-player pass
            // count above, which also includes failures.
            passCount += playerCardInfo.player.recordPassSuccessCount[0] + playerCardInfo.player.recordPassSuccessCount[1];
            // Breakthroughs combine the press and tackle breakthrough successes from both slots.
            breaktrough += playerCardInfo.player.recordPressBreakThroughSuccessCount[0] + playerCardInfo.player.recordPressBreakThroughSuccessCount[1] + playerCardInfo.player.recordTackleBreakThroughSuccessCount[0] + playerCardInfo.player.recordTackleBreakThroughSuccessCount[1];
            pressing += playerCardInfo.player.recordPressSuccessCount[0] + playerCardInfo.player.recordPressSuccessCount[1];
            tackling += playerCardInfo.player.recordTackleSuccessCount[0] + playerCardInfo.player.recordTackleSuccessCount[1];
            // Headed goals include diving headers.
            headingCount += playerCardInfo.player.recordHeadingGoalInCount[0] + playerCardInfo.player.recordHeadingGoalInCount[1] + playerCardInfo.player.recordDivingHeadingGoalInCount[0] + playerCardInfo.player.recordDivingHeadingGoalInCount[1];

            // A player with more than 2 goals counts as one hat-trick. For example, 2 goals in
            // slot 0 plus 1 in slot 1 gives 3, which adds one; 2 goals in total adds nothing.
            if (playerCardInfo.player.recordGoalInCount[0] + playerCardInfo.player.recordGoalInCount[1] > 2)
                hatTrickCnt++;
        }

        // \uC2B9\uB9AC
        goal = gameMgr.myTeamScore.v;
        // The team goal count and penalty-area goals come from whole-team scores, not from the
        // per-player loop.
        penaltyareagoal = gameMgr.myTeamShootGoalInInPenaltyArea.v;
        // Set to 1 only for a win without conceding. A 2-0 result qualifies; 2-1 and 0-0 do not.
        if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v && gameMgr.enemyTeamScore.v == 0)
            loseOver2Cnt = 1;

        packet_send.m_Content.m_nMyTeamGoalPoint = gameMgr.myTeamScore.v;
        packet_send.m_Content.m_nLosePoint = gameMgr.enemyTeamScore.v;

        GameManager.CupListTable cuplisttable;
        // The cup table is looked up by the integer stored in PlayerPrefs under the key held in
        // CupIndex, and its mission index then selects the mission table.
        GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cuplisttable);

        GameManager.CupMissionTable cupmissiontable;
        GameManager.Instance.GetCupMissionTable(cuplisttable.missionindex, out cupmissiontable);

        int idx = 0;
        bool check = false;
        // Finds the first mission slot whose condition code is 4. Its value1 is then used as the
        // required winning margin.
        for (int i = 0; i < cupmissiontable.condition.Length; i++)
        {
            if (cupmissiontable.condition[i] == 4)
            {
                idx = i;
                check = true;
                break;
            }
        }
        if (check)
        {
            // The win must have a margin of at least value1. For example, with value1 = 3, a 4-1
            // win gives a margin of 3 > 2 and sets the count to 1, while a 3-1 win does not.
            if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v && (gameMgr.myTeamScore.v - gameMgr.enemyTeamScore.v) > cupmissiontable.value1[idx] - 1)
                scoreDiffCount = 1;
        }
        else
        {
            // The count stays 0 when the mission table has no condition code 4.
            scoreDiffCount = 0;
        }

        
        bool iswin = false;

        // The running mission totals grow only on a win. On a loss or draw, the packet's specifics
        // are not filled from them here and gameMgr.m_cGameSpecifics is not reassigned.
        if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v)
        {
            iswin = true;
            packet_send.m_Content.m_cGameSpecifics.m_nHattrick = gameMgr.m_cGameSpecifics.m_nHattrick + hatTrickCnt;
            packet_send.m_Content.m_cGameSpecifics.m_nLosePoint = gameMgr.m_cGameSpecifics.m_nLosePoint + loseOver2Cnt;
            packet_send.m_Content.m_cGameSpecifics.m_nGoalGap = gameMgr.m_cGameSpecifics.m_nGoalGap + scoreDiffCount;
            packet_send.m_Content.m_cGameSpecifics.m_nHeading = gameMgr.m_cGameSpecifics.m_nHeading + headingCount;
            packet_send.m_Content.m_cGameSpecifics.m_nTackle = gameMgr.m_cGameSpecifics.m_nTackle + tackling;
            packet_send.m_Content.m_cGameSpecifics.m_nPressure = gameMgr.m_cGameSpecifics.m_nPressure + pressing;
            packet_send.m_Content.m_cGameSpecifics.m_nGoal = gameMgr.m_cGameSpecifics.m_nGoal + goal;
            packet_send.m_Content.m_cGameSpecifics.m_nPass = gameMgr.m_cGameSpecifics.m_nPass + passCount;
            packet_send.m_Content.m_cGameSpecifics.m_nBreakthrough = gameMgr.m_cGameSpecifics.m_nBreakthrough + breaktrough;
            packet_send.m_Content.m_cGameSpecifics.m_nPenaltyAreaGoal = gameMgr.m_cGameSpecifics.m_nPenaltyAreaGoal + penaltyareagoal;
            // The totals just sent become the new running totals that the final-round mission
            // check reads below.
            gameMgr.m_cGameSpecifics = packet_send.m_Content.m_cGameSpecifics;
        }

        // Four boost slots are checked; a slot value of 0 or less means no item. Each used item is
        // reported with a count of 1.
        for (int i = 0; i < 4; i++)
        {
            if (GameManager.Instance.myTeamUseBoostItemInGame[i] > 0)
            {
                PktStruct.ITEM_CARD item = new PktStruct.ITEM_CARD();
                item.m_nCode = GameManager.Instance.myTeamUseBoostItemInGame[i];
                item.m_nRemainCount = 1;
                packet_send.m_Content.m_cListBoostItem.Add(item);
            }
        }

        // Only two random-item slots are checked, in the same way as the boost slots.
        for (int i = 0; i < 2; i++)
        {
            if (GameManager.Instance.myTeamUseRandomItemInGame[i] > 0)
            {
                PktStruct.ITEM_CARD item = new PktStruct.ITEM_CARD();
                item.m_nCode = GameManager.Instance.myTeamUseRandomItemInGame[i];
                item.m_nRemainCount = 1;
                packet_send.m_Content.m_cListRandomItem.Add(item);
            }
        }

        //\uB9AC\uADF8 \uC21C\uC704
        int count = 0;
        // TeamIndex is used as scratch space to pair the two teams of this round, so it is emptied
        // first.
        gameMgr.TeamIndex.Clear();

        #region

        // A single scratch struct is reused for every league entry written below; each field is
        // reassigned before every write.
        PktStruct.CUPMODE_LEAGUE_INFO leagueinfo = new PktStruct.CUPMODE_LEAGUE_INFO();
        // The packet first receives a full copy of the league list, and the entries changed below
        // are then overwritten in both lists at the same position.
        for (int i = 0; i < gameMgr.m_nLeagueInfoList.Count; i++)
            packet_send.m_Content.m_nLeagueInfoList.Add(gameMgr.m_nLeagueInfoList[i]);

        // Scans for teams that are due to play round matchRound. The first match is recorded as
        // this team, the second as the opponent, and the third triggers the simulated results for
        // the remaining teams before the scan stops.
        for (int i = 0; i < gameMgr.m_nLeagueInfoList.Count; i++)
        {
            // An entry matches when its recorded round is one less than matchRound. For example,
            // with matchRound 2, only entries whose m_nRound is 1 are collected.
            if (matchRound == gameMgr.m_nLeagueInfoList[i].m_nRound + 1)
            {
                gameMgr.TeamIndex.Add(gameMgr.m_nLeagueInfoList[i].m_nTeamIndex);
                // Two collected teams form the played pairing: the first is written with this
                // team's score and the second with the opponent's score.
                if (gameMgr.TeamIndex.Count == 2)
                {
                    //\uC774\uACA8\uC11C \uB9AC\uADF8 \uC21C\uC704 \uAC31\uC2E0
                    foreach (PktStruct.CUPMODE_LEAGUE_INFO item in new System.Collections.Generic.List<PktStruct.CUPMODE_LEAGUE_INFO>(gameMgr.m_nLeagueInfoList))
                    {
                        if (item.m_nTeamIndex == gameMgr.TeamIndex[0])
                        {
                            Debug.LogWarning(item.m_nTeamIndex);
                            // item.m_nTeamOrder is used as a position in the list, so the code
                            // relies on each entry's team order matching its own index.
                            leagueinfo.m_nTeamOrder = gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder].m_nTeamOrder;
                            leagueinfo.m_nTeamIndex = gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder].m_nTeamIndex;
                            leagueinfo.m_nScore = gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder].m_nScore;
                            // Round scores are stored at index matchRound - 1, so round 1 writes
                            // slot 0.
                            leagueinfo.m_nScore[matchRound - 1] = gameMgr.myTeamScore.v;

                            // The first team advances one round only when it wins; otherwise its
                            // round is kept.
                            if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v)
                                leagueinfo.m_nRound = (byte)(gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder].m_nRound + 1);
                            else
                                leagueinfo.m_nRound = gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder].m_nRound;

                            gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder] = leagueinfo;
                            packet_send.m_Content.m_nLeagueInfoList[(int)item.m_nTeamOrder] = leagueinfo;
                        }
                        else if (item.m_nTeamIndex == gameMgr.TeamIndex[1])
                        {
                            Debug.LogWarning(item.m_nTeamIndex);

                            leagueinfo.m_nTeamOrder = gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder].m_nTeamOrder;
                            leagueinfo.m_nTeamIndex = gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder].m_nTeamIndex;
                            leagueinfo.m_nScore = gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder].m_nScore;
                            // The opponent receives the enemy score and keeps its round unchanged,
                            // whatever the result.
                            leagueinfo.m_nScore[matchRound - 1] = gameMgr.enemyTeamScore.v;
                            leagueinfo.m_nRound = gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder].m_nRound;

                            gameMgr.m_nLeagueInfoList[(int)item.m_nTeamOrder] = leagueinfo;
                            packet_send.m_Content.m_nLeagueInfoList[(int)item.m_nTeamOrder] = leagueinfo;

                            // Scanning stops once the opponent is written. If the opponent appears
                            // before the first team in the list, the first team is not updated.
                            break;
                        }
                    }

                    // Emptied so that the next matching entry starts a new pair and reaches the
                    // count > 1 branch.
                    gameMgr.TeamIndex.Clear();
                }
                else if (count > 1)
                {
                    // Other teams receive simulated results only when this team won.
                    if (iswin)
                    {
                        switch (matchRound)
                        {
                            case 1:
                                {// 4\uC704 \uAE4C\uC9C0 \uAC31\uC2E0
                                    // Round 1 updates the teams found through list positions 2, 3
                                    // and 4. Each gets a round score of the enemy score plus 1 and
                                    // its round set to matchRound. For example, with an enemy
                                    // score of 1, each gets 2 and round 1.
                                    byte pick = gameMgr.m_nLeagueInfoList[matchRound + 1].m_nTeamOrder;
                                    leagueinfo.m_nTeamOrder = gameMgr.m_nLeagueInfoList[pick].m_nTeamOrder;
                                    leagueinfo.m_nTeamIndex = gameMgr.m_nLeagueInfoList[pick].m_nTeamIndex;
                                    leagueinfo.m_nScore = gameMgr.m_nLeagueInfoList[pick].m_nScore;
                                    leagueinfo.m_nScore[matchRound - 1] = gameMgr.enemyTeamScore.v + 1; // \uD328\uBC30\uD588\uC9C0\uB9CC 1\uC0B4\uC9DC\uB9AC \uACB0\uACFC\uC774\uBBC0\uB85C 1\uC0B4\uC9DC\uB9AC
                                    leagueinfo.m_nRound = (byte)matchRound; //0~3 (1~4\uD578\uB4DC\uC774\uC9C0\uB9CC 0\uBD80\uD130 \uC2DC\uC791) 
                                    gameMgr.m_nLeagueInfoList[pick] = leagueinfo;
                                    packet_send.m_Content.m_nLeagueInfoList[pick] = leagueinfo;

                                    pick = gameMgr.m_nLeagueInfoList[matchRound + 2].m_nTeamOrder;
                                    leagueinfo.m_nTeamOrder = gameMgr.m_nLeagueInfoList[pick].m_nTeamOrder;
                                    leagueinfo.m_nTeamIndex = gameMgr.m_nLeagueInfoList[pick].m_nTeamIndex;
                                    leagueinfo.m_nScore = gameMgr.m_nLeagueInfoList[pick].m_nScore;
                                    leagueinfo.m_nScore[matchRound - 1] = gameMgr.enemyTeamScore.v + 1;
                                    leagueinfo.m_nRound = (byte)matchRound;
                                    gameMgr.m_nLeagueInfoList[pick] = leagueinfo;
                                    packet_send.m_Content.m_nLeagueInfoList[pick] = leagueinfo;

                                    pick = gameMgr.m_nLeagueInfoList[matchRound + 3].m_nTeamOrder;
                                    leagueinfo.m_nTeamOrder = gameMgr.m_nLeagueInfoList[pick].m_nTeamOrder;
                                    leagueinfo.m_nTeamIndex = gameMgr.m_nLeagueInfoList[pick].m_nTeamIndex;
                                    leagueinfo.m_nScore = gameMgr.m_nLeagueInfoList[pick].m_nScore;
                                    leagueinfo.m_nScore[matchRound - 1] = gameMgr.enemyTeamScore.v + 1;
                                    leagueinfo.m_nRound = (byte)matchRound;
                                    gameMgr.m_nLeagueInfoList[pick] = leagueinfo;
                                    packet_send.m_Content.m_nLeagueInfoList[pick] = leagueinfo;
                                }
                                break;
                            // Round 2 updates only the teams found through positions 3 and 4,
                            // using the same scoring.
                            case 2:
                                {// 8\uC704 \uAE4C\uC9C0 \uAC31\uC2E0
                                    byte pick = gameMgr.m_nLeagueInfoList[matchRound + 1].m_nTeamOrder;
                                    leagueinfo.m_nTeamOrder = gameMgr.m_nLeagueInfoList[pick].m_nTeamOrder;
                                    leagueinfo.m_nTeamIndex = gameMgr.m_nLeagueInfoList[pick].m_nTeamIndex;
                                    leagueinfo.m_nScore = gameMgr.m_nLeagueInfoList[pick].m_nScore;
                                    leagueinfo.m_nScore[matchRound - 1] = gameMgr.enemyTeamScore.v + 1;
                                    leagueinfo.m_nRound = (byte)matchRound;
                                    gameMgr.m_nLeagueInfoList[pick] = leagueinfo;
                                    packet_send.m_Content.m_nLeagueInfoList[pick] = leagueinfo;

                                    pick = gameMgr.m_nLeagueInfoList[matchRound + 2].m_nTeamOrder;
                                    leagueinfo.m_nTeamOrder = gameMgr.m_nLeagueInfoList[pick].m_nTeamOrder;
                                    leagueinfo.m_nTeamIndex = gameMgr.m_nLeagueInfoList[pick].m_nTeamIndex;
                                    leagueinfo.m_nScore = gameMgr.m_nLeagueInfoList[pick].m_nScore;
                                    leagueinfo.m_nScore[matchRound - 1] = gameMgr.enemyTeamScore.v + 1;
                                    leagueinfo.m_nRound = (byte)matchRound;
                                    gameMgr.m_nLeagueInfoList[pick] = leagueinfo;
                                    packet_send.m_Content.m_nLeagueInfoList[pick] = leagueinfo;
                                }
                                break;
                            // Round 3 updates only the team found through position 4. Any other
                            // matchRound value changes nothing in this switch.
                            case 3:
                                {// 16\uC704 \uAE4C\uC9C0 \uAC31\uC2E0
                                    byte pick = gameMgr.m_nLeagueInfoList[matchRound + 1].m_nTeamOrder;
                                    leagueinfo.m_nTeamOrder = gameMgr.m_nLeagueInfoList[pick].m_nTeamOrder;
                                    leagueinfo.m_nTeamIndex = gameMgr.m_nLeagueInfoList[pick].m_nTeamIndex;
                                    leagueinfo.m_nScore = gameMgr.m_nLeagueInfoList[pick].m_nScore;
                                    leagueinfo.m_nScore[matchRound - 1] = gameMgr.enemyTeamScore.v + 1;
                                    leagueinfo.m_nRound = (byte)matchRound;
                                    gameMgr.m_nLeagueInfoList[pick] = leagueinfo;
                                    packet_send.m_Content.m_nLeagueInfoList[pick] = leagueinfo;
                                }
                                break;
                        }
                    }

                    // Ends the league scan after the third matching entry, whether the match was
                    // won or not.
                    break;
                }

                // Counts matching entries. It is reached after a pairing is written and after the
                // first match; it is skipped after the branch above.
                count++;
            }
        }

        #endregion

        // Mission results are evaluated only when the entry at position 0 has reached round 4.
        // They use the running totals, which include this match only if it was won.
        if (gameMgr.m_nLeagueInfoList[0].m_nRound == 4) // \uB9AC\uADF8 \uACB0\uC2B9\uC2DC
        {
            //\uBBF8\uC158 \uC870\uAC74 \uC815\uBCF4\uC800\uC7A5
            bool[] result = new bool[3];
            // Each condition slot is tested against one running total and fills the matching
            // result flag. The flag array holds three slots, matching the three clear fields.
            for (int i = 0; i < cupmissiontable.condition.Length; i++)
            {
                if (cupmissiontable.condition[i] == 1)
                {
                    // Condition code 1 always counts as cleared.
                    result[i] = true;
                }
                else if (cupmissiontable.condition[i] == 2)
                {
                    // A threshold is met when the running total reaches value1. For example,
                    // value1 = 2 with 2 accumulated hat-tricks passes.
                    if (cupmissiontable.value1[i] <= gameMgr.m_cGameSpecifics.m_nHattrick)                        
                        result[i] = true;
                    
                }
                else if (cupmissiontable.condition[i] == 3)
                {
                    if (cupmissiontable.value1[i] <= gameMgr.m_cGameSpecifics.m_nLosePoint)                        
                        result[i] = true;
                    
                }
                else if (cupmissiontable.condition[i] == 4)
                {
                    // The goal-gap condition compares value2 against the count of qualifying wins,
                    // while the per-match margin above used value1 of the same slot.
                    if (cupmissiontable.value2[i] <= gameMgr.m_cGameSpecifics.m_nGoalGap)                        
                        result[i] = true;
                    
                }
                else if (cupmissiontable.condition[i] == 5)
                {
                    if (cupmissiontable.value1[i] <= gameMgr.m_cGameSpecifics.m_nHeading)                        
                        result[i] = true;
                    
                }
                else if (cupmissiontable.condition[i] == 6)
                {
                    if (cupmissiontable.value1[i] <= gameMgr.m_cGameSpecifics.m_nTackle)                        
                        result[i] = true;
                    
                }
                else if (cupmissiontable.condition[i] == 7)
                {
                    if (cupmissiontable.value1[i] <= gameMgr.m_cGameSpecifics.m_nPressure)                        
                        result[i] = true;
                    
                }
                else if (cupmissiontable.condition[i] == 8)
                {
                    if (cupmissiontable.value1[i] <= gameMgr.m_cGameSpecifics.m_nGoal)                        
                        result[i] = true;
                    
                }
                else if (cupmissiontable.condition[i] == 9)
                {
                    if (cupmissiontable.value1[i] <= gameMgr.m_cGameSpecifics.m_nPass)                        
                        result[i] = true;
                    
                }
                else if (cupmissiontable.condition[i] == 10)
                {
                    if (cupmissiontable.value1[i] <= gameMgr.m_cGameSpecifics.m_nBreakthrough)                        
                        result[i] = true;
                    
                }
                else if (cupmissiontable.condition[i] == 11)
                {
                    if (cupmissiontable.value1[i] <= gameMgr.m_cGameSpecifics.m_nPenaltyAreaGoal)                        
                        result[i] = true;                    
                }
            }

            // The stage and difficulty come from PlayerPrefs and the league manager, the same
            // sources that CupModeAutoStart reads.
            packet_send.m_Content.m_nClearInfo.m_nStage = PlayerPrefs.GetInt(GameManager.Instance.CupStage);
            packet_send.m_Content.m_nClearInfo.m_nDifficulty = (byte)CupLeagueManager.Instance.CupLeagueLevel;

            // Each boolean result is converted to 0 or 1, so the three clear fields can be summed
            // below.
            if (result[0])
                packet_send.m_Content.m_nClearInfo.m_nClear_1 = 1; // \uBBF8\uC158 \uC644\uB8CC
            else
                packet_send.m_Content.m_nClearInfo.m_nClear_1 = 0;

            if (result[1])
                packet_send.m_Content.m_nClearInfo.m_nClear_2 = 1;
            else
                packet_send.m_Content.m_nClearInfo.m_nClear_2 = 0;

            if (result[2])
                packet_send.m_Content.m_nClearInfo.m_nClear_3 = 1;
            else
                packet_send.m_Content.m_nClearInfo.m_nClear_3 = 0;

            // The clear flags are mirrored into the schedule so that local state matches what is
            // sent.
            GameManager.Instance.m_nSchedule.m_nMission1 = packet_send.m_Content.m_nClearInfo.m_nClear_1;
            GameManager.Instance.m_nSchedule.m_nMission2 = packet_send.m_Content.m_nClearInfo.m_nClear_2;
            GameManager.Instance.m_nSchedule.m_nMission3 = packet_send.m_Content.m_nClearInfo.m_nClear_3;

            bool isAllClear = false;
            // clearCount ranges from 0 to 3. For example, flags 1, 0, 1 give 2 stars, and only 3
            // counts as all clear.
            int clearCount = packet_send.m_Content.m_nClearInfo.m_nClear_1 + packet_send.m_Content.m_nClearInfo.m_nClear_2 + packet_send.m_Content.m_nClearInfo.m_nClear_3;
            if (clearCount == 3)
            {
                isAllClear = true;
            }            
            // The star count is saved for CupModeEndResult, which logs it and triggers the star
            // mission when it is above 0.
            GameManager.Instance.cupModeStarCountSave = clearCount;

            GameManager.CupMissionClear successData = new GameManager.CupMissionClear( PlayerPrefs.GetInt(GameManager.Instance.CupStage)
                                                                                , CupLeagueManager.Instance.CupLeagueLevel
                                                                                , packet_send.m_Content.m_nClearInfo.m_nClear_1
                                                                                , packet_send.m_Content.m_nClearInfo.m_nClear_2
                                                                                , packet_send.m_Content.m_nClearInfo.m_nClear_3
                                                                                , clearCount
                                                                                , isAllClear);
            
        }
        // The achievement and accumulation condition lists are filled through ref parameters just
        // before sending, after all match data is in place.
        SetMissionChangeConditionInfo(ref packet_send.m_Content.m_cAchieveConditionList, ref packet_send.m_Content.m_cAccumulateConditionList);

        // The reply goes to CupModeEndResult, keyed by the same CUPMODE_END slot as the stored
        // delegate.
        SendMessageToServer(packet_send, new WebIO.OnWebResult(CupModeEndResult), (int)NetManager.CallBackType.CUPMODE_END);
    }

    /// <summary>
    /// Applies the end-of-match reply. On success it updates currencies, stores reward cards,
    /// grants match rewards, adds the staged player records to each card's totals, logs the match
    /// and invokes the callback with true and 1.
    /// </summary>
    public void CupModeEndResult(string resString)
    {
        UnityEngine.Debug.LogWarning("\uCEF5\uBAA8\uB4DC \uC885\uB8CC \uC694\uCCAD \uACB0\uACFC");
        // A null result from CheckResult is reported to the caller as failure with code -1.
        PktRes_CUPMODE_MATCH_END packet_res = this.CheckResult<PktRes_CUPMODE_MATCH_END>("CupModeEndResult", resString, (int)CallBackType.CUPMODE_END);
        if (packet_res == null)
        {
            Debug.LogWarning("null");
            this.ProcessCallBack(CallBackType.CUPMODE_END, false, -1);
            return;
        }

        if (packet_res.m_nResult == PacketLib.WebResultBase.Success)
        {
            Debug.LogWarning("Success");
            MissionManager.Instance.ClearEndGameInfo();
            
            // The server's final balances replace local values; they are not added to them.
            GameManager.Instance.myWhistleCount.v = packet_res.m_nFinalBallCount;
            GameManager.Instance.myGold.v = packet_res.m_nFinalGold;
            GameManager.Instance.myCash.v = packet_res.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = packet_res.m_nFinalSocialCount;

            // One slot per reward kind: win, win without conceding, and win by a large margin. A
            // slot stays 0 when the server's item code is not positive; the codes are passed to
            // the log call below.
            int[] winItemCode = new int[3] { 0, 0, 0 };
            int[] winItemCount = new int[3] { 0, 0, 0 };

            if (packet_res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode > 0)
            {
                winItemCode[0] = packet_res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode;
                winItemCount[0] = packet_res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount;
            }
            if (packet_res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode > 0)
            {
                winItemCode[1] = packet_res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode;
                winItemCount[1] = packet_res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount;
            }
            if (packet_res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode > 0)
            {
                winItemCode[2] = packet_res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode;
                winItemCount[2] = packet_res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount;
            }

            // Reward cards are stored only when list 1 is present and both lists have at least one
            // card. The two cupmode reward lists are appended to, not replaced.
            if (packet_res.m_nRewardCardList1 != null)
            {
                if (packet_res.m_nRewardCardList1.Count > 0 && packet_res.m_nRewardCardList2.Count > 0)
                {
                    // 1 : 오리지날 리워드, 2 : 더블 리워드

                    GameManager.Instance.m_nRewardList1 = packet_res.m_nRewardCardList1;
                    GameManager.Instance.m_nRewardList2 = packet_res.m_nRewardCardList2;

                    for (int i = 0; i < packet_res.m_nRewardCardList1.Count; i++)
                    {
                        GameManager.Instance.cupmodeRewardCard1.Add(packet_res.m_nRewardCardList1[i]);
                    }

                    for (int i = 0; i < packet_res.m_nRewardCardList2.Count; i++)
                    {
                        GameManager.Instance.cupmodeRewardCard2.Add(packet_res.m_nRewardCardList2[i]);
                    }
                }
            }
            else
            {
                Debug.LogWarning("null");
            }
     

            // The three storage flags are true when the reward's storage type equals
            // REWARD_STORAGE_TYPE_DIRECT. Base gold and in-game gold are passed separately,
            // followed by a final 0.
            GameManager.Instance.SetReward( packet_res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode, packet_res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode,
                                            packet_res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode, packet_res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount,
                                            packet_res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount, packet_res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount,
                                            packet_res.m_tMatchBaseReward.m_cWinItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT, packet_res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT, packet_res.m_tMatchBaseReward.m_cWinOver3PointGap.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
                                            packet_res.m_tMatchBaseReward.m_nGold, packet_res.m_nInGameplayGold, 0);
                                                                                                                        	

            GameManager.Instance.UpdateTopBar();

            // Adds the records staged by CupModeEnd to each card's lifetime totals. A card that
            // GetMyPlayerCardInfo cannot find is skipped.
            for (int i = 0; i < 11; i++)
            {
                var _playerInfo = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.tempPlayerRecord[i].playerCardID);

                if (_playerInfo != null)
                {
                    _playerInfo.record_total_assist += GameManager.Instance.tempPlayerRecord[i].assist;
                    _playerInfo.record_total_cum_rating += GameManager.Instance.tempPlayerRecord[i].cum_rating;
                    _playerInfo.record_total_defense_success += GameManager.Instance.tempPlayerRecord[i].defense_success;
                    _playerInfo.record_total_goal += GameManager.Instance.tempPlayerRecord[i].goal;
                    _playerInfo.record_total_mvp += GameManager.Instance.tempPlayerRecord[i].mvp;
                    _playerInfo.record_total_pass_count += GameManager.Instance.tempPlayerRecord[i].pass_count;
                    _playerInfo.record_total_pass_success += GameManager.Instance.tempPlayerRecord[i].pass_success;
                    _playerInfo.record_total_playe_count += GameManager.Instance.tempPlayerRecord[i].play_count;
                    _playerInfo.record_total_saving += GameManager.Instance.tempPlayerRecord[i].saving;
                }
            }

            // Logs the total gold as base reward plus in-game gold, along with the reward codes
            // and the saved star count.
            FenretoLogManager.Instance.CupEnd_Global(GameManager.Instance.m_nSchedule.m_nCupIndex,
                GameManager.Instance.myTeamScore.v,GameManager.Instance.enemyTeamScore.v,
                packet_res.m_tMatchBaseReward.m_nGold + packet_res.m_nInGameplayGold,winItemCode,GameManager.Instance.cupModeStarCountSave);


            // 추가 업적 적용
            if (GameManager.Instance.cupModeStarCountSave > 0)
            {
                MissionManager.Instance.GetNewStarCupModeState(GameManager.Instance.cupModeStarCountSave);
            }


            

            this.ProcessCallBack(CallBackType.CUPMODE_END, true, 1);
        }
        else if (packet_res.m_nResult == PacketLib.WebResultBase.Fail)
        {
            // An explicit failure is reported with code -100. Result values other than Success and
            // Fail reach no callback here.
            Debug.LogWarning("Fail");
            this.ProcessCallBack(CallBackType.CUPMODE_END, false, -100);
        }
    }

    /// <summary>
    /// Requests an automatic cup run. Cup identity and stage come from PlayerPrefs, difficulty
    /// comes from the league manager, and the selected play items are sent as slot indices.
    /// </summary>
    public void CupModeAutoStart(NetManager.CallBackFunc del, int cup, bool[] selItems, int automode, int playcount)
    {
        UnityEngine.Debug.LogWarning("\uCEF5\uBAA8\uB4DC \uC2DC\uC791(\uC790\uB3D9) \uC694\uCCAD");
        callbackFuncs[(int)NetManager.CallBackType.CUPMODE_AUTO_START] = del;
        WebReqCupModeStart2 packet_send = new WebReqCupModeStart2();
        // Each value is read from PlayerPrefs under the key string that GameManager holds, so the
        // preferences must be set before this call.
        packet_send.m_Content.m_nActIndex = PlayerPrefs.GetInt(GameManager.Instance.CupAct);
        packet_send.m_Content.m_nCupIndex = PlayerPrefs.GetInt(GameManager.Instance.CupIndex);
        packet_send.m_Content.m_nCup = (byte)PlayerPrefs.GetInt(GameManager.Instance.CupType);
        // The byte casts keep only the low 8 bits, so values above 255 wrap. For example, 300 is
        // sent as 44.
        packet_send.m_Content.m_nMode = (byte)automode;
        packet_send.m_Content.m_nDifficulty = (byte)CupLeagueManager.Instance.CupLeagueLevel;
        packet_send.m_Content.m_nStage = PlayerPrefs.GetInt(GameManager.Instance.CupStage);
        packet_send.m_Content.m_nReplayCnt = (byte)playcount;

        // The replay count and difficulty are also kept in the schedule for later screens.
        GameManager.Instance.m_nSchedule.m_nReplayCnt = (byte)playcount;
        GameManager.Instance.m_nSchedule.m_nDifficulty = (byte)CupLeagueManager.Instance.CupLeagueLevel;

        // Reads the first four flags of selItems, so the array must hold at least four entries.
        // For example, {true, false, true, false} sends the indices 0 and 2.
        for (int i = 0; i < 4; ++i)
        {
            if (selItems[i])
                packet_send.m_Content.m_cSelectPlayItem.Add((byte)i);
        }

        this.SendMessageToServer(packet_send, new WebIO.OnWebResult(CupModeAutoStartResult), (int)NetManager.CallBackType.CUPMODE_AUTO_START);
    }

    /// <summary>
    /// Applies the auto-start reply. It sets balances, fills the four boost slots from the server's
    /// list, records equipped gear and the start/end times, computes the wait before start, and
    /// reports to the caller.
    /// </summary>
    public void CupModeAutoStartResult(string resString)
    {
        PktRes_CUPMODE_AUTO_START2 packet_res = this.CheckResult<PktRes_CUPMODE_AUTO_START2>("CupModeAutoStartResult", resString, (int)CallBackType.CUPMODE_AUTO_START);
        if (packet_res == null)
        {
            Debug.LogWarning("null");
            this.ProcessCallBack(CallBackType.CUPMODE_AUTO_START, false, -1);
            return;
        }

        if (packet_res.m_nResult == PacketLib.WebResultBase.Success)
        {
            Debug.LogWarning("성공");

            int cash = packet_res.m_nFinalCash - GameManager.Instance.myCash.v;
            int gold = (int)(packet_res.m_nFinalGold - GameManager.Instance.myGold.v);
            // The server's final balances overwrite the local ones.
            GameManager.Instance.myWhistleCount.v = packet_res.m_nFinalBallCount;
            GameManager.Instance.myGold.v = packet_res.m_nFinalGold;
            GameManager.Instance.myCash.v = packet_res.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = packet_res.m_nFinalSocialCount;

            GameManager.Instance.ClearEnemyActiveMultiSetDeck();

            int[] itemCode = new int[4];
            // Boost slots beyond the server list's length are set to 0, which CupModeAutoEnd later
            // treats as an empty slot.
            for (int i = 0; i < 4; i++)
            {
                if (i < packet_res.m_cListBoostItem.Count)
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = packet_res.m_cListBoostItem[i].m_nCode;
                    itemCode[i] = packet_res.m_cListBoostItem[i].m_nCode;
                }
                else
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
                    itemCode[i] = 0;
                }
            }

            GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
            GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();

            GameManager.Instance.m_tStartTime = packet_res.m_tStartTime;
            GameManager.Instance.m_tEndTime = packet_res.m_tEndTime;

            // The return value of UseEquipItemByPlayGame is kept in remainItemZeroGamePlay, using
            // the uniform and shoe usage reported by the server.
            GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(packet_res.m_nUsedUniform, packet_res.m_nUsedShoes);

            // TimeSpan.Seconds returns only the seconds component, so a gap of 1 minute 5 seconds
            // gives 5. A start time already past gives a negative value, which is clamped to 0.
            GameManager.Instance.TimeGap = (GameManager.Instance.m_tStartTime - GameManager.Instance.GetDateTimeNow()).Seconds;
            if (GameManager.Instance.TimeGap < 0)
                GameManager.Instance.TimeGap = 0;

            this.ProcessCallBack(CallBackType.CUPMODE_AUTO_START, true, 1);
        }
        else if (packet_res.m_nResult == PacketLib.WebResultBase.Fail)
        {
            Debug.LogWarning("실패");
            // An explicit failure is reported with code -100; a null parse was reported above with
            // -1.
            this.ProcessCallBack(CallBackType.CUPMODE_AUTO_START, false, -100);
        }
    }

    /// <summary>
    /// Requests the end of an automatic run. It sends the end type, ball count, replay count,
    /// in-game gold and the boost items in use, and keeps the same values in GameManager. ballCount
    /// defaults to 0.
    /// </summary>
    public void CupModeAutoEnd(NetManager.CallBackFunc del, int endType, int gameGetGold, int playCount, int ballCount = 0)
    {
        UnityEngine.Debug.LogWarning("\uCEF5\uBAA8\uB4DC \uC885\uB8CC(\uC790\uB3D9) \uC694\uCCAD");
        callbackFuncs[(int)NetManager.CallBackType.CUPMODE_AUTO_END] = del;
        WebReqCupModeEnd2 packet_send = new WebReqCupModeEnd2();
        packet_send.m_Content.m_nEndType = (byte)endType;
        packet_send.m_Content.m_nBallCount = ballCount;
        packet_send.m_Content.m_nReplayCnt = (byte)playCount;
        packet_send.m_Content.m_nInGamePlayGold = gameGetGold;
        // The values are kept on GameManager as well as in the packet, so they remain readable
        // after the request is sent.
        GameManager.Instance.rewardGameGold = gameGetGold;
        GameManager.Instance.endtype = endType;
        GameManager.Instance.useball = ballCount;
        GameManager.Instance.playcount = playCount;

        GameManager gameMgr = GameManager.Instance;

        // The boost items come from the slots that CupModeAutoStartResult filled. Only slots with
        // a positive code are sent, each with a count of 1, and no random-item list is built here.
        for (int i = 0; i < 4; i++)
        {
            if (GameManager.Instance.myTeamUseBoostItemInGame[i] > 0)
            {
                PktStruct.ITEM_CARD item = new PktStruct.ITEM_CARD();
                item.m_nCode = GameManager.Instance.myTeamUseBoostItemInGame[i];
                item.m_nRemainCount = 1;
                packet_send.m_Content.m_cListBoostItem.Add(item);
            }
        }

        // The reply is routed to CupModeAutoEndResult through the CUPMODE_AUTO_END slot that holds
        // the stored delegate.
        SendMessageToServer(packet_send, new WebIO.OnWebResult(CupModeAutoEndResult), (int)NetManager.CallBackType.CUPMODE_AUTO_END);
    }
}
