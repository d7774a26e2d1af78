/*
 * Sends the web requests for worldcup mode, world-expansion stages, special-mode buff info and the
 * collaboration modes, and applies each reply to the shared GameManager.Instance state. Each
 * request method stores the caller's delegate in callbackFuncs at its CallBackType index, fills a
 * packet and passes it to SendMessageToServer together with its matching result method. Each
 * result method parses the raw reply through CheckResult, copies the server's totals over local
 * values, writes log events and then calls ProcessCallBack with a success flag and a code. The
 * code is -1 when parsing returns null, usually -100 on Fail, and 1 or a computed amount on
 * Success. Start and end calls share state: a start result stores the opponent, grade and boost
 * and random item slots, and the matching end request reads them back.
 */
using UnityEngine;
using System.Collections.Generic;
using PacketLib;
using System.Reflection;
using ChaGuPacketLib;
using System;

public partial class NetManager : MonoBehaviour {
    /// <summary>
    /// Applies the worldcup start reply: stores the opponent nation and grade, replaces currency
    /// totals with the server's, fills the four boost and two random item slots that
    /// WorldcupEndGameRequest later sends back, consumes equipped gear and the chosen in-game item,
    /// and logs the booster purchase and the game start.
    /// </summary>
    private void WorldcupStartGameResult(string resString)
    {
        // CheckResult gets the method name and the callback slot along with the raw reply; a null
        // return is treated as an unusable reply.
        WebRes_WorldCupStart res = CheckResult<WebRes_WorldCupStart>(MethodInfo.GetCurrentMethod().Name, resString, (int)CallBackType.WORLDCUP_START_GAME);
        // A null result reports -1 to the caller and leaves all game state untouched.
        if (res == null)
        {
            ProcessCallBack(CallBackType.WORLDCUP_START_GAME, false, -1);
            return;
        }

        // Only Success and Fail are handled; for any other result code no branch runs, so the
        // stored delegate is never invoked for that reply.
        if (res.m_nResult == WebResultBase.Success)
        {
            GameManager.Instance.worldcupModeEnemyTeamIndex = res.m_Nation;
            // The grade is kept zero-based here, and WorldcupEndGameRequest adds 1 back: a server
            // grade of 2 is stored as 1 and sent again as 2.
            GameManager.Instance.worldcupModeEnemyTeamGrade = res.m_Grade - 1;
            // Both differences must be taken before the totals are overwritten below. Example:
            // local gold 1000 and server gold 800 give goldItemDiff -200, which the booster log
            // receives as 200 through Mathf.Abs. The long gold difference is cast to int.
            int cashItemDiff = res.m_nFinalCash - GameManager.Instance.myCash.v;
            int goldItemDiff = (int)(res.m_nFinalGold - GameManager.Instance.myGold.v);

            GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;
            GameManager.Instance.myGold.v = res.m_nFinalGold;
            GameManager.Instance.myCash.v = res.m_nFinalCash;

            GameManager.Instance.ClearEnemyActiveMultiSetDeck();

            // Boost slots 0 to 3 take the server list in order; a list of two codes fills slots 0
            // and 1 and leaves slots 2 and 3 at 0. tempItemCode mirrors the slots and is used only
            // for the booster log.
            int[] tempItemCode = new int[4];
            for (int i = 0; i < 4; i++)
            {
                if (i < res.m_cListBoostItem.Count)
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = res.m_cListBoostItem[i].m_nCode;
                    tempItemCode[i] = res.m_cListBoostItem[i].m_nCode;
                }
                else
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
                    tempItemCode[i] = 0;
                }
            }

            // Absolute values are logged, so the log gets the size of each currency change
            // whatever its sign.
            FenretoLogManager.Instance.BuyBooster('W', Mathf.Abs(goldItemDiff), Mathf.Abs(cashItemDiff), tempItemCode);

            // Random item codes are copied in the order the server returned them. Like the boost
            // slots, slots left unfilled are zeroed.
            for (int i = 0; i < res.m_cListRandomItem.Count; i++)
            {
                GameManager.Instance.myTeamUseRandomItemInGame[i] = res.m_cListRandomItem[i].m_nCode;
            }
            for (int i = res.m_cListRandomItem.Count; i < 2; i++)
            {
                GameManager.Instance.myTeamUseRandomItemInGame[i] = 0;
            }

            // The pending worldcup random item picks are reset to 0 once the reply has been
            // applied.
            for (int i = 0; i < 2; i++)
            {
                GameManager.Instance.myWorldcupRandomItem[i] = 0;
            }

            // The currently equipped uniform and shoes codes are recorded for the match before
            // UseEquipItemByPlayGame is given the server's used uniform and shoes; its return
            // value is kept in remainItemZeroGamePlay.
            GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
            GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();
            GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(res.m_nUsedUniform, res.m_nUsedShoes);

            // Consumes the in-game item selected in useInGameItemCode.
            GameManager.Instance.UseItemByPlayGame(GameManager.Instance.useInGameItemCode.v);

            FenretoLogManager.Instance.GameStart('W', 0, "", "", 0, res.m_Nation, 0, 0);

            ProcessCallBack(CallBackType.WORLDCUP_START_GAME, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.WORLDCUP_START_GAME, false, -100);
        }
    }

    /// <summary>
    /// Sends the end of a worldcup match. The opponent nation, grade and item slots are read from
    /// what WorldcupStartGameResult stored, so this has to follow a successful start. Assigning the
    /// delegate first means a newer request of the same type replaces an earlier one that is still
    /// pending.
    /// </summary>
    public void WorldcupEndGameRequest(NetManager.CallBackFunc del, long stageGold, int myScore, int enemyScore)
    {
        callbackFuncs[(int)CallBackType.WORLDCUP_END_GAME] = del;
        WebReq_WorldCupEnd msg = new WebReq_WorldCupEnd();
        
        msg.m_Content.m_Nation = GameManager.Instance.worldcupModeEnemyTeamIndex;
        // Turns the zero-based stored grade back into the server's numbering.
        msg.m_Content.m_Grade = (byte)(GameManager.Instance.worldcupModeEnemyTeamGrade + 1);
        msg.m_Content.m_nInGameplayGold = stageGold;
        msg.m_Content.m_nMyTeamGoalPoint = myScore;
        msg.m_Content.m_nLosePoint = enemyScore;

        // Only occupied slots (code above 0) are sent, each as a card with count 1; empty slots
        // are left out, so either list can be empty.
        for (int i = 0; i < 4; i++)
        {
            if (GameManager.Instance.myTeamUseBoostItemInGame[i] > 0)
            {
                msg.m_Content.m_cListBoostItem.Add(new ChaGuPacketLib.PktStruct.ITEM_CARD(GameManager.Instance.myTeamUseBoostItemInGame[i], 1));
            }
        }

        for (int i = 0; i < 2; i++)
        {
            if (GameManager.Instance.myTeamUseRandomItemInGame[i] > 0)
            {
                msg.m_Content.m_cListRandomItem.Add(new ChaGuPacketLib.PktStruct.ITEM_CARD(GameManager.Instance.myTeamUseRandomItemInGame[i], 1));
            }
        }

        SendMessageToServer(msg, WorldcupEndGameResult, (int)CallBackType.WORLDCUP_END_GAME);
    }

    /// <summary>
    /// Applies the worldcup end reply: on a clear result it marks the nation's difficulty as
    /// cleared, hands the three match reward slots to SetReward, replaces currencies and the coin
    /// count with server totals, and logs the game end and the coin change.
    /// </summary>
    private void WorldcupEndGameResult(string resString)
    {
        WebRes_WorldCupEnd res = CheckResult<WebRes_WorldCupEnd>(MethodInfo.GetCurrentMethod().Name, resString, (int)CallBackType.WORLDCUP_END_GAME);
        if (res == null)
        {
            ProcessCallBack(CallBackType.WORLDCUP_END_GAME, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            // m_Result_type 1 is the only case that records a clear; any other value goes straight
            // to the rewards.
            if (res.m_Result_type == 1)
            {
                GameManager.WorldcupTeamTable table = GameManager.Instance.GetWorldcupTeamTable(res.m_Nation);
                GameManager.WorldcupTeamInfo info;
                // The clear map is keyed by the table's nationCode for the reply's nation, not by
                // m_Nation itself.
                int key = table.nationCode;
                if (GameManager.Instance.worldcupWorldInfoMap.TryGetValue(key, out info))
                {
                    // Grades 1, 2 and 3 set the easy, normal and hard flags; any other grade sets
                    // no flag.
                    if (res.m_Grade == 1)
                    {
                        info.easyClear = true;
                    }
                    else if (res.m_Grade == 2)
                    {
                        info.normalClear = true;
                    }
                    else if (res.m_Grade == 3)
                    {
                        info.hardClear = true;
                    }
                }
                else
                {
                    // With no entry yet, a new info is created with index equal to the key,
                    // flagged for the cleared grade and added to the map.
                    info = new GameManager.WorldcupTeamInfo();
                    info.index = key;
                    if (res.m_Grade == 1)
                    {
                        info.easyClear = true;
                    }
                    else if (res.m_Grade == 2)
                    {
                        info.normalClear = true;
                    }
                    else if (res.m_Grade == 3)
                    {
                        info.hardClear = true;
                    }

                    GameManager.Instance.worldcupWorldInfoMap.Add(key, info);
                }
            }

            // Each reward slot, m_cWinItem, m_cWinWithoutLosePoint and m_cWinOver3PointGap, passes
            // its code, its remaining count and whether its storage type equals
            // REWARD_STORAGE_TYPE_DIRECT, followed by the base reward gold, the gold earned in
            // play and 0 for the last argument.
            GameManager.Instance.SetReward(
                res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode,
                res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode,
                res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode,
                res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount,
                res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount,
                res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount,
                res.m_tMatchBaseReward.m_cWinItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
                res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
                res.m_tMatchBaseReward.m_cWinOver3PointGap.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
                res.m_tMatchBaseReward.m_nGold,
                res.m_nInGameplayGold,
                0L);

            // Cash, gold, social and ball counts are replaced, not adjusted, so the server's
            // totals override whatever was held locally.
            GameManager.Instance.myCash.v = res.m_nFinalCash;
            GameManager.Instance.myGold.v = res.m_nFinalGold;
            GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;

            GameManager.Instance.worldcupCoinCount.v = res.m_WorldCupCoin;

            // A slot whose reward code is 0 or less stays 0 in both arrays, so the three positions
            // stay aligned with the three reward slots.
            int[] itemCodes = new int[3];
            int[] remainCounts = new int[3];

            if (res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode > 0)
            {
                itemCodes[0] = res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode;
                remainCounts[0] = res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount;
            }

            if (res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode > 0)
            {
                itemCodes[1] = res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode;
                remainCounts[1] = res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount;
            }

            if (res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode > 0)
            {
                itemCodes[2] = res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode;
                remainCounts[2] = res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount;
            }

            // Maps the control mode to a log value: AI_MODE gives 0, ANALOG_MODE 1, TOUCH_MODE 2,
            // and any other mode keeps the initial 0.
            int userDefinedType = 0;
            if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE)
            {
                userDefinedType = 0;
            }
            else if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE)
            {
                userDefinedType = 1;
            }
            else if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE)
            {
                userDefinedType = 2;
            }

            // GameEnd receives the reward slots, the base gold, the local match scores from
            // myTeamScore and enemyTeamScore, the nation, the control mode value and the real play
            // time.
            FenretoLogManager.Instance.GameEnd('W', itemCodes, remainCounts, res.m_tMatchBaseReward.m_nGold,
                                                 GameManager.Instance.myTeamScore.v, GameManager.Instance.enemyTeamScore.v, 0, 0, 0, "", "",
                                                 res.m_Nation, 0, userDefinedType, GameManager.Instance.gamePlayRealTime.v, 0, 0, 0, 0);

            // worldcupCoinPrevCount is not updated here; WorldcupGachaResult sets it. Example: a
            // previous count of 5 and a server count of 8 log a gain of 3 with a total of 8.
            int tempWorldcupCoin = res.m_WorldCupCoin - GameManager.Instance.worldcupCoinPrevCount.v;
            FenretoLogManager.Instance.WorldCupCoin(tempWorldcupCoin, res.m_WorldCupCoin);

            ProcessCallBack(CallBackType.WORLDCUP_END_GAME, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.WORLDCUP_END_GAME, false, -100);
        }
    }

    /** 13.11.04 월드컵 모드 가챠뽑기 */
    public void WorldcupGachaRequest(NetManager.CallBackFunc del)
    {
        // The request packet has no content set; the drawn items and the new coin total all come
        // back in the reply.
        callbackFuncs[(int)CallBackType.WORLDCUP_GACHA] = del;
        WebReq_WorldCupCoin msg = new WebReq_WorldCupCoin();

        SendMessageToServer(msg, WorldcupGachaResult, (int)CallBackType.WORLDCUP_GACHA);
    }

    /** 13.11.04 월드컵 모드 가챠뽑기 */
    public void WorldcupGachaResult(string resString)
    {
        WebRes_WorldCupCoin res = CheckResult<WebRes_WorldCupCoin>(MethodInfo.GetCurrentMethod().Name, resString, (int)CallBackType.WORLDCUP_GACHA);
        if (res == null)
        {
            ProcessCallBack(CallBackType.WORLDCUP_GACHA, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            // The material list is replaced, not appended to, and then passed by ref to
            // AddNewMaskMaterial; the log arrays below are built from the list after that call, so
            // they reflect whatever it leaves there.
            GameManager.Instance.m_cWorldCupMaterialList.Clear();
            GameManager.Instance.m_cWorldCupMaterialList.AddRange(res.m_ResultItemLIst);
            GameManager.Instance.AddNewMaskMaterial(ref GameManager.Instance.m_cWorldCupMaterialList);

            // Current and previous coin counts both take the server value, so the next
            // WorldcupEndGameResult measures its coin change from this point.
            GameManager.Instance.worldcupCoinCount.v = res.m_WorldCupCoin;
            GameManager.Instance.worldcupCoinPrevCount.v = res.m_WorldCupCoin;

            // Parallel arrays sized to the list; an empty result list logs two empty arrays.
            long[] itemCode = new long[GameManager.Instance.m_cWorldCupMaterialList.Count];
            int[] remainCount = new int[GameManager.Instance.m_cWorldCupMaterialList.Count];
            for (int i = 0; i < GameManager.Instance.m_cWorldCupMaterialList.Count; i++ )
            {
                itemCode[i] = GameManager.Instance.m_cWorldCupMaterialList[i].m_nCode;
                remainCount[i] = GameManager.Instance.m_cWorldCupMaterialList[i].m_nRemainCount;
            }
            FenretoLogManager.Instance.GetWorldCupGachaItem(itemCode, remainCount);            

            ProcessCallBack(CallBackType.WORLDCUP_GACHA, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.WORLDCUP_GACHA, false, -100);
        }
    }

    // 월드 확장 : 장애물 클리어
    public void ClearObstacleRequest(NetManager.CallBackFunc del, int obstacleIndex)
    {
        // Clears the obstacle stage at obstacleIndex, sending a fixed item code with it.
        callbackFuncs[(int)CallBackType.SPECIAL_CLEAR_OBSTACLE] = del;
        var msg = new WebReqClearObstacleStage();
        msg.m_Content.stageIndex = obstacleIndex;
        msg.m_Content.itemCode = 400017;
        SendMessageToServer(msg, ClearObstacleResult, (int)CallBackType.SPECIAL_CLEAR_OBSTACLE);
    }

    // 월드 확장 : 장애물 클리어
    public void ClearObstacleResult(string resString)
    {
        WebResClearObstacleStage res = CheckResult<WebResClearObstacleStage>(MethodInfo.GetCurrentMethod().Name, resString, (int)CallBackType.SPECIAL_CLEAR_OBSTACLE);
        if (res == null)
        {
            ProcessCallBack(CallBackType.SPECIAL_CLEAR_OBSTACLE, false, -1);
            return;
        }

        // No local state is updated on success; only the callback is told.
        if (res.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.SPECIAL_CLEAR_OBSTACLE, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.SPECIAL_CLEAR_OBSTACLE, false, -100);
        }
    }

    // 월드 확장 : 다음월드오픈
    public void NextWorldOpenRequest(NetManager.CallBackFunc del, int obstacleIndex)
    {
        // Opens the next world for the stage index given; NextWorldOpenResult handles the reply.
        callbackFuncs[(int)CallBackType.SPECIAL_MODE_NEXTWORLD_OPEN] = del;
        var msg = new WebReqClearWorldExpansionStage();
        msg.m_Content.stageIndex = obstacleIndex;
        SendMessageToServer(msg, NextWorldOpenResult, (int)CallBackType.SPECIAL_MODE_NEXTWORLD_OPEN);
    }

    // 월드 확장 : 다음월드오픈
    public void NextWorldOpenResult(string resString)
    {
        WebResClearWorldExpansionStage res = CheckResult<WebResClearWorldExpansionStage>(MethodInfo.GetCurrentMethod().Name, resString, (int)CallBackType.SPECIAL_MODE_NEXTWORLD_OPEN);
        if (res == null)
        {
            ProcessCallBack(CallBackType.SPECIAL_MODE_NEXTWORLD_OPEN, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            // On success the callback code is how far the social count dropped: 10 locally and 7
            // from the server gives 3. A server total higher than the local one gives a negative
            // code.
            int socialItemDiff = GameManager.Instance.mySocialCount.v - res.m_nFinalSocialCount;
            GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;

            ProcessCallBack(CallBackType.SPECIAL_MODE_NEXTWORLD_OPEN, true, socialItemDiff);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.SPECIAL_MODE_NEXTWORLD_OPEN, false, -100);
        }
    }

    // 월드 확장 : 스테이지 오픈
    public void StageOpenRequst(NetManager.CallBackFunc del, int stageIndex)
    {
        // Opens the stage at stageIndex; StageOpenResult handles the reply.
        callbackFuncs[(int)CallBackType.SPECIAL_MODE_OPENSTAGE] = del;
        var msg = new WebReqOpenStageMode();
        msg.m_Content.stageIndex = stageIndex;
        SendMessageToServer(msg, StageOpenResult, (int)CallBackType.SPECIAL_MODE_OPENSTAGE);
    }

    // 월드 확장 : 스테이지 오픈
    public void StageOpenResult(string resString)
    {
        WebResOpenStageMode res = CheckResult<WebResOpenStageMode>(MethodInfo.GetCurrentMethod().Name, resString, (int)CallBackType.SPECIAL_MODE_OPENSTAGE);
        if (res == null)
        {
            ProcessCallBack(CallBackType.SPECIAL_MODE_OPENSTAGE, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            // Same as in NextWorldOpenResult: the code is the local social count minus the server
            // total, e.g. 4 - 1 = 3.
            int socialItemDiff = GameManager.Instance.mySocialCount.v - res.m_nFinalSocialCount;
            GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;

            ProcessCallBack(CallBackType.SPECIAL_MODE_OPENSTAGE, true, socialItemDiff);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.SPECIAL_MODE_OPENSTAGE, false, -100);
        }
    }

    // 특수모드 버프정보
    public void SpecialModeBuffRequest(NetManager.CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.SPECIAL_MODE_BUFFINFO] = del;
        WebReqBuffHiddenSpecialStage msg = new WebReqBuffHiddenSpecialStage();

        // bWaitingBuffInfo is raised before sending and cleared only on success, so after a null
        // or failed reply it stays true.
        GameManager.Instance.bWaitingBuffInfo = true;
        SendMessageToServer(msg, SpecialModeBuffResult, (int)CallBackType.SPECIAL_MODE_BUFFINFO);
    }

    // 특수모드 버프정보
    public void SpecialModeBuffResult(string resString)
    {
        WebResBuffHiddenSpecialStage res = CheckResult<WebResBuffHiddenSpecialStage>(MethodInfo.GetCurrentMethod().Name, resString, (int)CallBackType.SPECIAL_MODE_BUFFINFO);
        if (res == null)
        {
            ProcessCallBack(CallBackType.SPECIAL_MODE_BUFFINFO, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            // The buff list is replaced whole, and gotBuffTime records from GetDateTimeNow when it
            // arrived.
            GameManager.Instance.m_cBuffStageInfo.Clear();
            GameManager.Instance.m_cBuffStageInfo.AddRange(res.m_cBuffStageInfo);
            GameManager.Instance.gotBuffTime = GameManager.Instance.GetDateTimeNow();
            GameManager.Instance.bWaitingBuffInfo = false;

            ProcessCallBack(CallBackType.SPECIAL_MODE_BUFFINFO, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            // Unlike the other handlers, Fail here reports -1, the same code as an unreadable
            // reply.
            ProcessCallBack(CallBackType.SPECIAL_MODE_BUFFINFO, false, -1);
        }
    }

    public void MonsterCollaboScoreRequest(NetManager.CallBackFunc del)
    {
        // Loads the stored collaboration score into collaboMonsterPoint;
        // MonsterCollaboEndGameResult later measures the score change against this value.
        callbackFuncs[(int)CallBackType.MONSTER_COLLABO_SCORE] = del;
        WebReqMonsterCollaboScore msg = new WebReqMonsterCollaboScore();

        SendMessageToServer(msg, MonsterCollaboScoreResult, (int)CallBackType.MONSTER_COLLABO_SCORE);
    }

    private void MonsterCollaboScoreResult(string resString)
    {
        WebResMonsterCollaboScore res = CheckResult<WebResMonsterCollaboScore>(MethodInfo.GetCurrentMethod().Name, resString, (int)CallBackType.MONSTER_COLLABO_SCORE);
        if (res == null)
        {
            ProcessCallBack(CallBackType.MONSTER_COLLABO_SCORE, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            GameManager.Instance.collaboMonsterPoint = res.m_nMonsterCollaboScore;
            ProcessCallBack(CallBackType.MONSTER_COLLABO_SCORE, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.MONSTER_COLLABO_SCORE, false, -100);
        }
    }

    /// <summary>
    /// Starts a monster collaboration match. selItems needs at least four entries; each true entry
    /// i adds the byte i to m_cSelectPlayItem, so true, false, true, false sends 0 and 2. The two
    /// random items come from mySingleLeagueRandomItem, which MonsterCollaboStartGameResult resets
    /// on success.
    /// </summary>
    public void MonsterCollaboStartGameRequest(NetManager.CallBackFunc del, int gameGrade, int teamIndex, bool[] selItems)
    {
        callbackFuncs[(int)CallBackType.MONSTER_COLLABO_START_GAME] = del;
        WebReqMonsterCollaboStart msg = new WebReqMonsterCollaboStart();

        msg.m_Content.m_nRandomItem1 = GameManager.Instance.mySingleLeagueRandomItem[0];
        msg.m_Content.m_nRandomItem2 = GameManager.Instance.mySingleLeagueRandomItem[1];

        for (int i = 0; i < 4; i++)
        {
            if (selItems[i])
            {
                msg.m_Content.m_cSelectPlayItem.Add((byte)i);
            }
        }

        msg.m_Content.m_Grade = (byte)gameGrade;
        msg.m_Content.m_nTeamIndex = teamIndex;
        msg.m_Content.m_nUseItemCode = GameManager.Instance.useInGameItemCode.v;

        SendMessageToServer(msg, MonsterCollaboStartGameResult, (int)CallBackType.MONSTER_COLLABO_START_GAME);
    }

    /// <summary>
    /// Works like WorldcupStartGameResult, except that team index and grade are stored unchanged
    /// with no -1, the social count is also taken from the server, the logs are tagged 'T', and
    /// mySingleLeagueRandomItem is reset instead of the worldcup picks.
    /// </summary>
    public void MonsterCollaboStartGameResult(string resString)
    {
        WebResMonsterCollaboStart res = CheckResult<WebResMonsterCollaboStart>(MethodInfo.GetCurrentMethod().Name, resString, (int)CallBackType.MONSTER_COLLABO_START_GAME);
        if (res == null)
        {
            ProcessCallBack(CallBackType.MONSTER_COLLABO_START_GAME, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            GameManager.Instance.collaboTeamIndex = res.m_nTeamIndex;
            GameManager.Instance.collaboGrade = res.m_Grade;

            // Taken before the totals below are overwritten, then logged as absolute values.
            int cashItemDiff = res.m_nFinalCash - GameManager.Instance.myCash.v;
            int goldItemDiff = (int)(res.m_nFinalGold - GameManager.Instance.myGold.v);

            GameManager.Instance.myGold.v = res.m_nFinalGold;
            GameManager.Instance.myCash.v = res.m_nFinalCash;
            GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;
            GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;

            GameManager.Instance.ClearEnemyActiveMultiSetDeck();

            int[] tempItemCode = new int[4];
            for (int i = 0; i < 4; i++)
            {
                if (i < res.m_cListBoostItem.Count)
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = res.m_cListBoostItem[i].m_nCode;
                    tempItemCode[i] = res.m_cListBoostItem[i].m_nCode;
                }
                else
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
                    tempItemCode[i] = 0;
                }
            }

            FenretoLogManager.Instance.BuyBooster('T', Mathf.Abs(goldItemDiff), Mathf.Abs(cashItemDiff), tempItemCode);

            // As in the worldcup handler, random codes fill the slots in server order and missing
            // slots are zeroed.
            for (int i = 0; i < res.m_cListRandomItem.Count; i++)
            {
                GameManager.Instance.myTeamUseRandomItemInGame[i] = res.m_cListRandomItem[i].m_nCode;
            }
            for (int i = res.m_cListRandomItem.Count; i < 2; i++)
            {
                GameManager.Instance.myTeamUseRandomItemInGame[i] = 0;
            }

            for (int i = 0; i < 2; i++)
            {
                GameManager.Instance.mySingleLeagueRandomItem[i] = 0;
            }

            // Equipped gear is recorded and consumed in the same order as in
            // WorldcupStartGameResult.
            GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
            GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();
            GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(res.m_nUsedUniform, res.m_nUsedShoes);

            GameManager.Instance.UseItemByPlayGame(GameManager.Instance.useInGameItemCode.v);

            FenretoLogManager.Instance.GameStart('T', 0, "", "", 0, res.m_nTeamIndex, 0, 0);

            ProcessCallBack(CallBackType.MONSTER_COLLABO_START_GAME, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.MONSTER_COLLABO_START_GAME, false, -100);
        }
    }

    /// <summary>
    /// Same layout as WorldcupEndGameRequest, but team index and grade come from collaboTeamIndex
    /// and collaboGrade with no offset; only boost and random slots with codes above 0 are sent,
    /// each with count 1.
    /// </summary>
    public void MonsterCollaboEndGameRequest(NetManager.CallBackFunc del, long stageGold, int myScore, int enemyScore)
    {
        callbackFuncs[(int)CallBackType.MONSTER_COLLABO_END_GAME] = del;
        WebReqMonsterCollaboEnd msg = new WebReqMonsterCollaboEnd();

        msg.m_Content.m_nTeamIndex = GameManager.Instance.collaboTeamIndex;
        msg.m_Content.m_Grade = (byte)GameManager.Instance.collaboGrade;
        msg.m_Content.m_nInGameplayGold = stageGold;
        msg.m_Content.m_nMyTeamGoalPoint = myScore;
        msg.m_Content.m_nLosePoint = enemyScore;

        for (int i = 0; i < 4; i++)
        {
            if (GameManager.Instance.myTeamUseBoostItemInGame[i] > 0)
            {
                msg.m_Content.m_cListBoostItem.Add(new ChaGuPacketLib.PktStruct.ITEM_CARD(GameManager.Instance.myTeamUseBoostItemInGame[i], 1));
            }
        }

        for (int i = 0; i < 2; i++)
        {
            if (GameManager.Instance.myTeamUseRandomItemInGame[i] > 0)
            {
                msg.m_Content.m_cListRandomItem.Add(new ChaGuPacketLib.PktStruct.ITEM_CARD(GameManager.Instance.myTeamUseRandomItemInGame[i], 1));
            }
        }

        SendMessageToServer(msg, MonsterCollaboEndGameResult, (int)CallBackType.MONSTER_COLLABO_END_GAME);
    }

    /// <summary>
    /// Applies the collaboration end reply: rewards through SetReward, currency totals from the
    /// server, the score change, the mail count when a reward was posted, then the game end log.
    /// </summary>
    public void MonsterCollaboEndGameResult(string resString)
    {
        WebResMonsterCollaboEnd res = CheckResult<WebResMonsterCollaboEnd>(MethodInfo.GetCurrentMethod().Name, resString, (int)CallBackType.MONSTER_COLLABO_END_GAME);
        if (res == null)
        {
            ProcessCallBack(CallBackType.MONSTER_COLLABO_END_GAME, false, -1);
            return;
        }

        if (res.m_nResult == WebResultBase.Success)
        {
            // Same SetReward arguments as in WorldcupEndGameResult.
            GameManager.Instance.SetReward(
                res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode,
                res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode,
                res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode,
                res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount,
                res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount,
                res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount,
                res.m_tMatchBaseReward.m_cWinItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
                res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
                res.m_tMatchBaseReward.m_cWinOver3PointGap.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
                res.m_tMatchBaseReward.m_nGold,
                res.m_nInGameplayGold,
                0L);

            GameManager.Instance.myCash.v = res.m_nFinalCash;
            GameManager.Instance.myGold.v = res.m_nFinalGold;
            GameManager.Instance.mySocialCount.v = res.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;

            // The change is taken before collaboMonsterPoint is replaced: 1200 stored and 1500
            // returned gives 300, which goes to the game end log.
            int diff = res.m_nMonsterCollaboScore - GameManager.Instance.collaboMonsterPoint;
            GameManager.Instance.collaboMonsterPoint = res.m_nMonsterCollaboScore;

            // 이번주 최고 점수, 보상
            GameManager.Instance.collaboMonsterPointRewardReceived = (res.m_nPostChaguBallReward == 1);
            // Only the value 1 counts as received; when it does, the local mail total is raised by
            // one.
            if (GameManager.Instance.collaboMonsterPointRewardReceived)
            {
                GameManager.Instance.myMailTotalCount.v = GameManager.Instance.myMailTotalCount.v + 1;
            }

            int[] itemCodes = new int[3];
            int[] remainCounts = new int[3];

            if (res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode > 0)
            {
                itemCodes[0] = res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode;
                remainCounts[0] = res.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount;
            }

            if (res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode > 0)
            {
                itemCodes[1] = res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode;
                remainCounts[1] = res.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount;
            }

            if (res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode > 0)
            {
                itemCodes[2] = res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode;
                remainCounts[2] = res.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount;
            }

            // Same control-mode mapping as in WorldcupEndGameResult: 0, 1 or 2, with any other
            // mode giving 0.
            int userDefinedType = 0;
            if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE)
            {
                userDefinedType = 0;
            }
            else if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE)
            {
                userDefinedType = 1;
            }
            else if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE)
            {
                userDefinedType = 2;
            }

            // Same GameEnd call as the worldcup end, but with the score change diff in the seventh
            // argument and the team index in place of the nation.
            FenretoLogManager.Instance.GameEnd('T', itemCodes, remainCounts, res.m_tMatchBaseReward.m_nGold,
                                                 GameManager.Instance.myTeamScore.v, GameManager.Instance.enemyTeamScore.v, diff, 0, 0, "", "",
                                                 res.m_nTeamIndex, 0, userDefinedType, GameManager.Instance.gamePlayRealTime.v, 0, 0, 0, 0);

            ProcessCallBack(CallBackType.MONSTER_COLLABO_END_GAME, true, 1);
        }
        else if (res.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.MONSTER_COLLABO_END_GAME, false, -100);
        }
    }

    /// <summary>
    /// Builds the animation collaboration start the same way as MonsterCollaboStartGameRequest:
    /// selItems needs four entries, the single league random items and the selected in-game item
    /// are sent, and AnimationCollaboStartGameResult is registered for the reply.
    /// </summary>
    public void AnimationCollaboStartGameRequest(NetManager.CallBackFunc del, int gameGrade, int teamIndex, bool[] selItems)
    {
        callbackFuncs[(int)CallBackType.ANIMATION_COLLABO_START_GAME] = del;
        WebReqAnimationCollaboStart msg = new WebReqAnimationCollaboStart();

        msg.m_Content.m_nRandomItem1 = GameManager.Instance.mySingleLeagueRandomItem[0];
        msg.m_Content.m_nRandomItem2 = GameManager.Instance.mySingleLeagueRandomItem[1];

        for (int i = 0; i < 4; i++)
        {
            if (selItems[i])
            {
                msg.m_Content.m_cSelectPlayItem.Add((byte)i);
            }
        }

        msg.m_Content.m_Grade = (byte)gameGrade;
        msg.m_Content.m_nTeamIndex = teamIndex;
        msg.m_Content.m_nUseItemCode = GameManager.Instance.useInGameItemCode.v;

        SendMessageToServer(msg, AnimationCollaboStartGameResult, (int)CallBackType.ANIMATION_COLLABO_START_GAME);
    }
}
