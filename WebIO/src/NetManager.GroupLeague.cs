/*
 * Turns the client's web replies for the group battle league, battle history, battle team details,
 * friend team power and stop-play into state held on GameManager.Instance. Each request method
 * first stores its CallBackFunc in callbackFuncs under its protocol number and then sends a
 * request, naming the matching Result method as the reply handler. Each Result method parses the
 * reply with CheckResult, rebuilds or updates GameManager lists and fields, and reports through
 * ProcessCallBack with a success flag and a code. A null parse gives -1, Success gives 1 and Fail
 * gives a negative code, except for the current-league handler, which reports 0 or 1 on Fail.
 * Friend team power is fetched in batches of up to 30 ids: each reply that is not the last sends
 * the next request, using KakaoFriends.Instance.sendLastIndex as the shared cursor.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GSFProtocol;
using GSFConnector_Unity;
using ICSharpCode.SharpZipLib.Zip;
using GSFPacketLibSerializer;
using UnityEngine;
using System.Net.Sockets;
using ChaGuPacketLib;
using PacketLib;

public partial class NetManager : MonoBehaviour
{
    // 선착순 리그 마지막 결과를 불러옵니다
    public void LastGroupLeagueResultResult(string resString)
    {
        // Handles the reply that carries the finished season's group league table, the player's
        // final grade, rank and win point, and a reward item card.
        WebResLastGroupBLeagueResult res = CheckResult<WebResLastGroupBLeagueResult>("LastGroupLeagueResultResult", resString, (int)WebPROTOCOL.WEB_REQLASTGROUPBLEAGUERESULT);

        // CheckResult gave nothing usable, so the caller gets a failure with code -1 and no
        // GameManager state is touched.
        if (null == res) {
            ProcessCallBack(CallBackType.LAST_GROUP_LEAGUE_RESULT, false, -1);
            return;
        }

        // Only Success and Fail are handled; any other m_nResult value changes nothing and fires
        // no callback.
        if (res.m_nResult == (int)WebResultBase.Success) {
            // The result list is rebuilt from scratch on each reply, so stale rows from an earlier
            // call never mix with the new ones.
            GameManager.Instance.myGroupLeagueResultInfoList.Clear();
            for (int i = 0; i < res.m_cBGroupTeamRankList.Count; i++) {
                GameManager.MyGroupLeagueResultInfo resultInfo = new GameManager.MyGroupLeagueResultInfo();

                // A positive dummy index marks a server-generated team; it never shows a profile
                // image, and its name and emblem come from the local dummy table when an entry
                // exists, falling back to the server's values otherwise.
                if (res.m_cBGroupTeamRankList[i].m_nDummyTeamIndex > 0) {
                    GameManager.BattleDummyTeamTable dummyTeamTable = GameManager.Instance.GetBattleDummyTeamTable(res.m_cBGroupTeamRankList[i].m_nDummyTeamIndex);
                    resultInfo.kakaoProfileImageURL = string.Empty;
                    resultInfo.rank = res.m_cBGroupTeamRankList[i].m_nRank;
                    resultInfo.winPoint = res.m_cBGroupTeamRankList[i].m_nWinPoint;

                    if (null != dummyTeamTable) {
                        resultInfo.teamName = dummyTeamTable.teamName;
                        resultInfo.emblemIndex = dummyTeamTable.emblem;
                    }
                    else {
                        resultInfo.teamName = res.m_cBGroupTeamRankList[i].m_sTeamName;
                        resultInfo.emblemIndex = res.m_cBGroupTeamRankList[i].m_nEmblem;
                    }
                }
                else {
                    // 공개 또는 비공개 - profileURL 이 empty 로 들어옵니다.
                    PktStruct.BGroupTeamRankInfo tempRankInfo = res.m_cBGroupTeamRankList[i];
                    // A real team's profile URL is kept only when its open-image flag is exactly
                    // 1; any other flag value hides the image.
                    if (tempRankInfo.m_tClientOptionInfo.m_nOpenImageFlag == 1)
                    {
                        resultInfo.kakaoProfileImageURL = res.m_cBGroupTeamRankList[i].m_sProfileUrl;
                    }
                    else
                    {
                        resultInfo.kakaoProfileImageURL = string.Empty;
                    }
                    
                    resultInfo.rank = res.m_cBGroupTeamRankList[i].m_nRank;
                    resultInfo.teamName = res.m_cBGroupTeamRankList[i].m_sTeamName;
                    resultInfo.winPoint = res.m_cBGroupTeamRankList[i].m_nWinPoint;
                    resultInfo.emblemIndex = res.m_cBGroupTeamRankList[i].m_nEmblem;
                }

                GameManager.Instance.myGroupLeagueResultInfoList.Add(resultInfo);

            }

            // Sorting runs after every row is added, so the list order is whatever
            // SortMyGroupLeagueResult decides, not the order in the reply.
            GameManager.Instance.SortMyGroupLeagueResult();

            int seasonOffType = 0;

            // Compares the grade held before this reply with the final grade, and must run before
            // the grade is reset to 0 further down. For example, a stored grade of 3 and a final
            // grade of 2 give 0, equal grades give 1, and a stored grade of 1 with a final grade
            // of 2 gives 2.
            if (GameManager.Instance.myGroupBattleLeagueGrade > res.m_nGrade)
            {
                seasonOffType = 0;
            }
            else if (GameManager.Instance.myGroupBattleLeagueGrade == res.m_nGrade)
            {
                seasonOffType = 1;
            }
            else
            {
                seasonOffType = 2;
            }
         
            // Passes the final grade, win point, rank, the type worked out above, and the reward
            // card's code and count to the log manager.
            FenretoLogManager.Instance.GroupBattleSeasonOff(res.m_nGrade, res.m_nWinPoint, res.m_nRank, seasonOffType, 
                                res.m_tRewardItem.m_tItemCard.m_nCode, res.m_tRewardItem.m_tItemCard.m_nRemainCount);

            // Keeps the finished season's grade, rank, win point and reward on GameManager so they
            // can still be read after the live standing is cleared below.
            GameManager.Instance.myGroupLeagueResultGrade = res.m_nGrade;
            GameManager.Instance.myGroupLeagueResultMyRank = res.m_nRank;
            GameManager.Instance.myGroupLeagueResultMyWinPoint = res.m_nWinPoint;
            GameManager.Instance.myGroupLeagueRewardItemCode = res.m_tRewardItem.m_tItemCard.m_nCode;
            GameManager.Instance.myGroupLeagueRewardItemRemainCount = res.m_tRewardItem.m_tItemCard.m_nRemainCount;

            // m_nRewardStorageType 이 0 이면 보관함 지급입니다.
            if (res.m_tRewardItem.m_tItemCard.m_nCode > 0 && res.m_tRewardItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT)
            {
                // The card is added to the local inventory only when a real code (> 0) arrives
                // with direct delivery; rewards sent to storage, or a zero code, add nothing here.
                GameManager.Instance.AddNewMyItemCard(res.m_tRewardItem.m_tItemCard.m_nCode, res.m_tRewardItem.m_tItemCard.m_nRemainCount);
            }

            // Clears the live season standing now that its result has been taken: rank, previous
            // rank, grade, win, lose, draw, goal counts and streak all go to 0.
            GameManager.Instance.myGroupBattleLeaguePreRank = 0;
            GameManager.Instance.myGroupBattleLeagueRank = 0;
            GameManager.Instance.myGroupBattleLeagueGrade = 0;
            GameManager.Instance.myGroupBattleLeagueWin = 0;
            GameManager.Instance.myGroupBattleLeagueLose = 0;
            GameManager.Instance.myGroupBattleLeagueDraw = 0;
            // Win point restarts at 1000 rather than 0.
            GameManager.Instance.myGroupBattleLeagueWinPoint = 1000;
            GameManager.Instance.myGroupBattleLeagueTotalGoalInCount = 0;
            GameManager.Instance.myGroupBattleLeagueTotalLoseGoalInCount = 0;
            GameManager.Instance.myGroupBattleLeagueContinueWinCount = 0;

            // Success is reported only after every GameManager field above has been updated.
            ProcessCallBack(CallBackType.LAST_GROUP_LEAGUE_RESULT, true, 1);
        }
        else if (res.m_nResult == (int)WebResultBase.Fail) {
            // A server-side failure is reported with code -100, and the stored result fields keep
            // their previous values.
            ProcessCallBack(CallBackType.LAST_GROUP_LEAGUE_RESULT, false, -100);
        }
    }

    // 선착순 리그 현황을 불러옵니다
    public void CurrentGroupLeagueInfoRequest(CallBackFunc del)
    {
        // The callback is stored under the protocol number before sending, so the reply handler
        // and any later code can find it by that slot.
        callbackFuncs[(int)WebPROTOCOL.WEB_REQCURGROUPBLEAGUEINFO] = del;

        WebReqCurGroupBLeagueInfo req = new WebReqCurGroupBLeagueInfo();
        // The request has no fields to fill; CurrentGroupLeagueInfoResult handles the reply.
        SendMessageToServer(req, CurrentGroupLeagueInfoResult, (int)WebPROTOCOL.WEB_REQCURGROUPBLEAGUEINFO);
    }

    public void CurrentGroupLeagueInfoResult(string resString)
    {
        // Handles the current group league table: every team in the player's group with its power,
        // points, match counts and profile data.
        WebResCurGroupBLeagueInfo res = CheckResult<WebResCurGroupBLeagueInfo>("CurrentGroupLeagueInfoResult", resString, (int)WebPROTOCOL.WEB_REQCURGROUPBLEAGUEINFO);

        if (null == res) {
            ProcessCallBack(CallBackType.CURRENT_GROUP_LEAGUE_INFO, false, -1);
            return;
        }

        GameManager gameManager = GameManager.Instance;

        if (res.m_nResult == (int)WebResultBase.Success) {
            // Records when the team power data was last refreshed, using the game's clock, as soon
            // as a successful reply arrives.
            GameManager.Instance.lastGroupBattleTeamPowerRefreshDate = GameManager.Instance.GetDateTimeNow();

            // The team list is rebuilt entirely from this reply.
            GameManager.Instance.groupBattleTeamInfoList.Clear();
            PktStruct.BGroupTeamInfo tempGroupInfo;

            for (int i = 0; i < res.m_cBGroupTeamList.Count; i++) {
                
                // Keeps a copy of the server row for the play-result flags and the grade read
                // further down.
                tempGroupInfo = res.m_cBGroupTeamList[i];
                GameManager.GroupBattleTeamInfo teamInfo = new GameManager.GroupBattleTeamInfo
				{
					kakaoId = res.m_cBGroupTeamList[i].m_sPubID,
					teamName = res.m_cBGroupTeamList[i].m_sTeamName,
					teamPower = res.m_cBGroupTeamList[i].m_nTeamPower,
					winPoint = res.m_cBGroupTeamList[i].m_nWinPoint,
					gameCount = res.m_cBGroupTeamList[i].m_nMatchCount,
					kakaoProfileImageURL = res.m_cBGroupTeamList[i].m_sProfileUrl,
					createAccountDate = res.m_cBGroupTeamList[i].m_tCreateDate,
					goalInCount = res.m_cBGroupTeamList[i].m_nTotalGoal,
					loseGoalCount = res.m_cBGroupTeamList[i].m_nTotlaLoseGoal,
					winGameCount = res.m_cBGroupTeamList[i].m_nWinCount,
					emblemIndex = res.m_cBGroupTeamList[i].m_nEmblem,
					dummyTeamIndex = res.m_cBGroupTeamList[i].m_nDummyTeamIndex,
                   
                };
                // The profile image counts as public only when the open-image flag is exactly 1.
                teamInfo.bPublicProfileImage = res.m_cBGroupTeamList[i].m_tClientOptionInfo.m_nOpenImageFlag == 1;
                teamInfo.VIPgrade = res.m_cBGroupTeamList[i].m_nVipGrade;

                // 최근에 나랑 플레이 했었던 사람의 공,수 여부를 표시해 주자. p45241
                if (tempGroupInfo.m_nMyPlayFlag != 0)
                {
                    // Fills offenseResult from the most recent game the player played against this
                    // team: 1 when more goals were scored than conceded (3 to 1), 3 when fewer, 2
                    // on a draw. With the flag at 0 the field keeps its default value.
                    if (tempGroupInfo.m_nMyPlay_Goal > tempGroupInfo.m_nMyPlay_LoseGoal)
                        teamInfo.offenseResult = 1;
                    else if (tempGroupInfo.m_nMyPlay_Goal < tempGroupInfo.m_nMyPlay_LoseGoal)
                        teamInfo.offenseResult = 3;
                    else
                        teamInfo.offenseResult = 2;
                }
                // Fills defenseResult the same way, from the game this team played against the
                // player: 1, 3 or 2 for more, fewer or equal goals.
                if (tempGroupInfo.m_nEnemyPlayFlag != 0)
                {
                    if(tempGroupInfo.m_nEnemyPlay_Goal > tempGroupInfo.m_nEnemyPlay_LoseGoal)
                        teamInfo.defenseResult = 1;
                    else if (tempGroupInfo.m_nEnemyPlay_Goal < tempGroupInfo.m_nEnemyPlay_LoseGoal)
                        teamInfo.defenseResult = 3;
                    else
                        teamInfo.defenseResult = 2;
                }

                // 내 카카오 아이디(PID)를 찾아 프로파일, 팀이름, 엠블렘, winPoint 를 다시 설정하자.
                if (string.Compare(KakaoManager.Instance.myUserId, teamInfo.kakaoId, true) == 0)
                {
                    // The player's own row is matched by id ignoring case, and its name, profile
                    // URL and emblem are replaced with the locally held values, so local edits
                    // show even if the server row is older.
                    teamInfo.teamName = GameManager.Instance.myTeamName;
                    teamInfo.kakaoProfileImageURL = KakaoManager.Instance.myProfileUrl;
                    teamInfo.emblemIndex = GameManager.Instance.myEmblem.v;
                    teamInfo.bPublicProfileImage = true;  // 그룹리그 전체 공개

                    // The player's grade, win point and goal totals are taken from this row, while
                    // win, lose and draw counts are set to 0 rather than read from the reply.
                    GameManager.Instance.myGroupBattleLeagueGrade = tempGroupInfo.m_nGrade;
                    
                    GameManager.Instance.myGroupBattleLeagueWin = 0;
                    GameManager.Instance.myGroupBattleLeagueLose = 0;
                    GameManager.Instance.myGroupBattleLeagueDraw = 0;
                    GameManager.Instance.myGroupBattleLeagueWinPoint = teamInfo.winPoint;
                    GameManager.Instance.myGroupBattleLeagueTotalGoalInCount = teamInfo.goalInCount;
                    GameManager.Instance.myGroupBattleLeagueTotalLoseGoalInCount = teamInfo.loseGoalCount;
                }

                // 더미팀 정보를 매칭
                if (string.Empty == teamInfo.kakaoId)
                {
                    // A dummy team is recognised by an id equal to string.Empty; a null id does
                    // not match, so such a row is added without dummy data.
                    GameManager.BattleDummyTeamTable dummyTeamTable = GameManager.Instance.GetBattleDummyTeamTable(teamInfo.dummyTeamIndex);

                    if (null != dummyTeamTable) {
                        teamInfo.teamName = dummyTeamTable.teamName;
                        teamInfo.emblemIndex = dummyTeamTable.emblem;
                        // Team power for a dummy comes from the local dummy table through
                        // GetBattleDummyTeamPower, replacing the server's value.
                        teamInfo.teamPower = GameManager.Instance.GetBattleDummyTeamPower(dummyTeamTable);

                        // Renumbers the weekday as Monday 1 to Sunday 7; DayOfWeek itself counts
                        // Sunday as 0.
                        int dayOfWeek = 0;
                        DateTime nowDateTime = GameManager.Instance.GetDateTimeNow();
                        DayOfWeek dow = nowDateTime.DayOfWeek;
                        switch (dow)
                        {
                            case DayOfWeek.Monday: dayOfWeek = 1; break;
                            case DayOfWeek.Tuesday: dayOfWeek = 2; break;
                            case DayOfWeek.Wednesday: dayOfWeek = 3; break;
                            case DayOfWeek.Thursday: dayOfWeek = 4; break;
                            case DayOfWeek.Friday: dayOfWeek = 5; break;
                            case DayOfWeek.Saturday: dayOfWeek = 6; break;
                            case DayOfWeek.Sunday: dayOfWeek = 7; break;
                        }

                        // The score table key is weekday times 100 plus the hour rounded down to
                        // an even number. For example, Wednesday at 15:40 gives 3 * 100 + 14 =
                        // 314, and Sunday at 23:10 gives 722.
                        GameManager.BattleDummyScoreTable tempDummyScoreTableInfo = GameManager.Instance.GetBattleDummyScoreTable(dayOfWeek * 100 + (nowDateTime.Hour / 2 * 2));
                        // battleScoreIndex is 1-based and clamped to the five slots 0 to 4, so an
                        // index of 1 reads slot 0, 7 reads slot 4, and 0 or less reads slot 0.
                        teamInfo.winPoint = tempDummyScoreTableInfo.winPoint[Mathf.Clamp(dummyTeamTable.battleScoreIndex - 1, 0, 4)];
                    }
                }

                // Each row is added after all overrides, so the list holds the values the client
                // will show, not the raw server values.
                GameManager.Instance.groupBattleTeamInfoList.Add(teamInfo);
            }

            // Sorting happens once, after the whole list is built.
            GameManager.Instance.SortGroupLeagueTeamInfoList();

            // Copies whatever rank is held right after sorting into the previous-rank field before
            // success is reported.
            GameManager.Instance.myGroupBattleLeaguePreRank = GameManager.Instance.myGroupBattleLeagueRank;
            ProcessCallBack(CallBackType.CURRENT_GROUP_LEAGUE_INFO, true, 1);
        }
        else if (res.m_nResult == (int)WebResultBase.Fail) {

            // A failure with this reason key is reported as code 1, and any other failure as 0; in
            // both cases the team list keeps its previous contents.
            if (res.m_nResKey == (int)PktDefWebFailReason.DiffireentEntryBgroup)
            {
                // 선착순 길드가 변경되었음을 알려줍니다.
                ProcessCallBack(CallBackType.CURRENT_GROUP_LEAGUE_INFO, false, 1);
            }
            else {
                // Any failure reason other than the one above is reported as code 0.
                ProcessCallBack(CallBackType.CURRENT_GROUP_LEAGUE_INFO, false, 0);
            }
        }
    }

    // 배틀리그 경기 기록을 얻는다
    public void BattleGameHistoryRequest(CallBackFunc del)
    {
        // Stores the callback for the history reply under this protocol's slot.
        callbackFuncs[(int)WebPROTOCOL.WEB_REQBATTLELEAGUEHISTORY] = del;

        WebReqBattleLeagueHistory req = new WebReqBattleLeagueHistory();
        SendMessageToServer(req, BattleGameHistoryResult, (int)WebPROTOCOL.WEB_REQBATTLELEAGUEHISTORY);
    }

    public void BattleGameHistoryResult(string resString)
    {
        // Handles the player's recent battle league matches.
        WebResBattleLeagueHistory res = CheckResult<WebResBattleLeagueHistory>("BattleGameHistoryResult", resString, (int)WebPROTOCOL.WEB_REQBATTLELEAGUEHISTORY);

        if (null == res) {
            ProcessCallBack(CallBackType.BATTLE_GAME_HISTORY, false, -1);
            return;
        }

        if (res.m_nResult == (int)WebResultBase.Success) {
            // History is rebuilt from the reply each time.
            GameManager.Instance.myGameHistoryList.Clear();
            for (int i = 0; i < res.m_cBattleLeagueHistoryList.Count; i++) {
                GameManager.GameHistoryInfo tempInfo = new GameManager.GameHistoryInfo();
                PktStruct.BattleLeagueHistoryData serverData = res.m_cBattleLeagueHistoryList[i];

                // For a dummy opponent, fields are filled only when the dummy table has an entry;
                // otherwise the entry is still added, with every field at its default value.
                if (res.m_cBattleLeagueHistoryList[i].m_nDummyTeamIndex > 0)
                {
                    // 더미 팀 정보를 찾는다.
                    GameManager.BattleDummyTeamTable dummyTeamTable = GameManager.Instance.GetBattleDummyTeamTable(res.m_cBattleLeagueHistoryList[i].m_nDummyTeamIndex);
                    if (null != dummyTeamTable) {
                        tempInfo.enemyProfileImageURL = string.Empty;
                        tempInfo.gameType = res.m_cBattleLeagueHistoryList[i].m_nType;
                        tempInfo.enemyTeamName = dummyTeamTable.teamName;
                        tempInfo.myScore = res.m_cBattleLeagueHistoryList[i].m_nMyScore;
                        tempInfo.enemyScore = res.m_cBattleLeagueHistoryList[i].m_nEnemyScore;
                        tempInfo.emblemIndex = dummyTeamTable.emblem;

                        tempInfo.gameDate = res.m_cBattleLeagueHistoryList[i].m_tMatchDate;
                        tempInfo.giveupResult = (res.m_cBattleLeagueHistoryList[i].m_nResultType == MatchResult.ENEMY_GIVE_UP ? true : false);
                        tempInfo.offense = true;    // p2764 더미팀일때는 '수'로 나옵니다. 2013.07.11.
                    }
                }
                else {
                    // 공개 또는 비공개 - profileURL 이 empty 로 들어옵니다.
                    if (serverData.m_tOptionInfo.m_nOpenImageFlag == 1)
                    {
                        // A real opponent's profile URL is kept only when its open-image flag is
                        // exactly 1.
                        tempInfo.enemyProfileImageURL = res.m_cBattleLeagueHistoryList[i].m_sProfileUrl;
                    }
                    else
                    {
                        tempInfo.enemyProfileImageURL = string.Empty;
                    }
                   
                    tempInfo.gameType = res.m_cBattleLeagueHistoryList[i].m_nType;
                    tempInfo.enemyTeamName = res.m_cBattleLeagueHistoryList[i].m_sTeamName;
                    tempInfo.myScore = res.m_cBattleLeagueHistoryList[i].m_nMyScore;
                    tempInfo.enemyScore = res.m_cBattleLeagueHistoryList[i].m_nEnemyScore;
                    tempInfo.emblemIndex = res.m_cBattleLeagueHistoryList[i].m_nEmblem;

                    tempInfo.gameDate = res.m_cBattleLeagueHistoryList[i].m_tMatchDate;
                    tempInfo.giveupResult = (res.m_cBattleLeagueHistoryList[i].m_nResultType == MatchResult.ENEMY_GIVE_UP ? true : false);
                    // For a real opponent the offense flag is true only when the battle group type
                    // is MY_HOME.
                    tempInfo.offense = serverData.m_nGroupBattleType == BattleGroupType.MY_HOME;
                }

                GameManager.Instance.myGameHistoryList.Add(tempInfo);
            }

            // Orders the matches newest first: an earlier gameDate sorts after a later one, and
            // equal dates compare as 0, so their relative order is not fixed.
            GameManager.Instance.myGameHistoryList.Sort(delegate(GameManager.GameHistoryInfo l, GameManager.GameHistoryInfo r)
            {
                if (l.gameDate < r.gameDate)
                    return 1;
                else if (l.gameDate > r.gameDate)
                    return -1;

                return 0;
            });

            // Keeps the 20 newest matches; for example, 27 entries give RemoveRange(20, 7), which
            // drops the seven oldest.
            if (GameManager.Instance.myGameHistoryList.Count > 20)
            {
                int count = GameManager.Instance.myGameHistoryList.Count - 20;
                GameManager.Instance.myGameHistoryList.RemoveRange(20, count);
            }

            ProcessCallBack(CallBackType.BATTLE_GAME_HISTORY, true, 1);
        }
        else if (res.m_nResult == (int)WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.BATTLE_GAME_HISTORY, false, -100);
        }
    }

    // 배틀리그 정보를 얻는다
    public void BattleTeamInfoRequest(CallBackFunc del, string kakaoId, int gameType)
    {
        // Stores the callback for the detailed team info reply.
        callbackFuncs[(int)WebPROTOCOL.WEB_REQDETAILTEAMINFO_V2] = del;

        WebReqDetailTeamInfo_V2 req = new WebReqDetailTeamInfo_V2();
        req.m_Content.m_sPubID = kakaoId;
        // The game type is narrowed to a byte for the request, so it must fit in 0 to 255.
        req.m_Content.m_nType = (byte)gameType;
        SendMessageToServer(req, BattleTeamInfoResult, (int)WebPROTOCOL.WEB_REQDETAILTEAMINFO_V2);
    }

    public void BattleTeamInfoResult(string resString)
    {
        // Handles one team's detailed lineup and fills the per-team cache on GameManager.
        WebResDetailTeamInfo_V2 res = CheckResult<WebResDetailTeamInfo_V2>("BattleTeamInfo2Result", resString, (int)WebPROTOCOL.WEB_REQDETAILTEAMINFO_V2);

        if (null == res) {
            ProcessCallBack(CallBackType.BATTLE_TEAM_INFO, false, -1);
            return;
        }

        if (res.m_nResult == (int)WebResultBase.Success) {
            PktStruct.BattlePlayTeamInfo serverBattlePlayInfo = res.m_tTeamInfo;
            GameManager.BattleTeamCacheInfo cacheInfo;
            // The cache is keyed by the team's id; an existing entry is reused and overwritten
            // field by field, so any value this reply does not set keeps its earlier content.
            if (GameManager.Instance.battleTeamCacheInfoMap.TryGetValue(serverBattlePlayInfo.m_sPubID, out cacheInfo) == false)
            {
                cacheInfo = new GameManager.BattleTeamCacheInfo();
                GameManager.Instance.battleTeamCacheInfoMap.Add(serverBattlePlayInfo.m_sPubID, cacheInfo);
            }

            // m_cPlayerCardList: 슬롯 0: 감독, 1 ~ 11: 선수0 ~ 선수10
            foreach (PktStruct.PLAYER_CARD playerCard in serverBattlePlayInfo.m_cPlayerCardList)
            {
                // The slot number chooses the target: slots 1 to 11 go to array indices 0 to 10,
                // slot 0 is the manager, and any other slot is ignored. The arrays must hold at
                // least 11 entries.
                int playerIndex = playerCard.m_nSlot;
                if (1 <= playerIndex && playerIndex <= 11)
                {
                    // Card code, level and condition for one player are written at the same index,
                    // so the three arrays stay aligned per player.
                    cacheInfo.playerCardCode[playerIndex - 1] = playerCard.m_tBaseCard.m_nCode;
                    cacheInfo.playerLevel[playerIndex - 1] = playerCard.m_nLevel;
                    cacheInfo.playerCondition[playerIndex - 1] = playerCard.m_nCondition;

                    // The represent player is found by unique ID; if no card matches,
                    // representPlayerIndex keeps the value it had before.
                    if (serverBattlePlayInfo.m_nRepresentPlayerUniqueID == playerCard.m_tBaseCard.m_nUniqueID)
                    {
                        cacheInfo.representPlayerIndex = playerIndex - 1;
                    }

                    // Reset to 0 first, so a player with no plus ability in this reply does not
                    // keep a total left over from an earlier reply.
                    cacheInfo.playerPlusPoint[playerIndex - 1] = 0;
                    // 플러스 능력치도 팀 세팅창, 대진표 창에서 보여주자.
                    if(null != serverBattlePlayInfo.m_PlayerPlusAbility)
                    {
                        foreach(PktStruct.PLAYER_PLUS_ABILITY plusAbility in serverBattlePlayInfo.m_PlayerPlusAbility)
                        {
                            if(playerCard.m_tBaseCard.m_nUniqueID == plusAbility.m_nUniqueID)
                            {
                                // The plus point is the sum of all seven added stats; for example,
                                // 2 catch, 1 dribble and 3 shoot with the rest 0 give 6. If
                                // several ability entries match, the last one wins.
                                cacheInfo.playerPlusPoint[playerIndex - 1] = plusAbility.m_tAddAbility.m_nCatch + plusAbility.m_tAddAbility.m_nDefense +
                                                                                plusAbility.m_tAddAbility.m_nDribble + plusAbility.m_tAddAbility.m_nPass +
                                                                                plusAbility.m_tAddAbility.m_nShoot + plusAbility.m_tAddAbility.m_nSpeed +
                                                                                plusAbility.m_tAddAbility.m_nStrength;
                            }
                        }
                    }
                }
                else if (playerIndex == 0)
                {
                    // Slot 0 holds the manager card, and only its code is kept.
                    cacheInfo.managerCardCode = playerCard.m_tBaseCard.m_nCode;
                }
            }

            cacheInfo.kakaoId = serverBattlePlayInfo.m_sPubID;
            // m_nTeamIndex from the reply is stored as the dummy team index.
            cacheInfo.dummyTeamIndex = serverBattlePlayInfo.m_nTeamIndex;
            cacheInfo.teamPower = serverBattlePlayInfo.m_nTeamPower;
            cacheInfo.uniformCode = serverBattlePlayInfo.m_nUniformCard;
            cacheInfo.emblemCode = serverBattlePlayInfo.m_nEmblem;
            cacheInfo.managerFormationIndex = serverBattlePlayInfo.m_nFormationIndex;
            cacheInfo.setDeckCode = serverBattlePlayInfo.m_nSetDeckIndex;
            cacheInfo.managerSetDeckCode = serverBattlePlayInfo.m_nManagerSetDeckIndex;
            cacheInfo.shoesCardIndex = serverBattlePlayInfo.m_nShoesCard;
            cacheInfo.maskCardIndex = serverBattlePlayInfo.m_nMaskCard;
            cacheInfo.maskLevel = serverBattlePlayInfo.m_nMaskLevel;

            // The mask and VIP visibility flags are true only when the converted option value
            // equals VALUE_ON.
            cacheInfo.showMask = (ServerToClientOptionValue(serverBattlePlayInfo.m_tOptionInfo.m_nMaskVisible, (int)OPT_VALUE.VALUE_ON) == (int)OPT_VALUE.VALUE_ON);
            cacheInfo.showVIP = (ServerToClientOptionValue(serverBattlePlayInfo.m_tOptionInfo.m_nVipVisible, (int)OPT_VALUE.VALUE_ON) == (int)OPT_VALUE.VALUE_ON);
            // The win point goes to friendScore for type 0 and to groupScore for type 1; any other
            // type leaves both scores unchanged.
            if (serverBattlePlayInfo.m_nType == 0) cacheInfo.friendScore = serverBattlePlayInfo.m_nWinPoint;
            else if (serverBattlePlayInfo.m_nType == 1) cacheInfo.groupScore = serverBattlePlayInfo.m_nWinPoint;

            ProcessCallBack(CallBackType.BATTLE_TEAM_INFO, true, 1);
        }
        else if (res.m_nResult == (int)WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.BATTLE_TEAM_INFO, false, -100);
        }
    }

    // 친구 감독 카드, 자신, 팀 파워를 가져온다
    public void FriendTeamPowerRequest(CallBackFunc del)
    {
        callbackFuncs[(int)WebPROTOCOL.WEB_REQREFRESHFRIENDSCORE] = del;

        WebReqRefreshFriendScore req = new WebReqRefreshFriendScore();

        // At most 30 friend ids go into one request.
        int sendCount = 30;
        int count = 0;
        // Reading starts at the shared cursor. It is only advanced here, so a fresh pass over the
        // friend list must start with the cursor at 0.
        int lastIndex = KakaoFriends.Instance.sendLastIndex;

        // Cleared first, so a batch that finds no ids sends an empty list rather than the previous
        // batch's ids.
        req.m_Content.m_sFriendList = string.Empty;
		int isSendMyInfo = 0;

        // Walks the friend list from the cursor. The player's own id is skipped but still takes up
        // a position, so one batch can visit 31 entries.
        for (int i = lastIndex; i < GameManager.Instance.myFriendList.Count; i++)
        {
            GameManager.MyFriendInfo tempFriendInfo = GameManager.Instance.myFriendList[i];

            if (string.Compare(tempFriendInfo.kakaoId, KakaoManager.Instance.myUserId, true) == 0) // 카카오 id는 대소문자 구별X. 동일하면 0
            {
                isSendMyInfo = 1;  // 내정보는 한번만 추가됨으로, 중복 추가하지 않는다.
                continue; // 내정보는 패스
            }

            // Builds a comma-separated id list with no leading comma, for example "a", then "a,b",
            // then "a,b,c".
            if (count == 0)
            {
                req.m_Content.m_sFriendList = tempFriendInfo.kakaoId;    // ','구분된 PID
            }
            else
            {
                req.m_Content.m_sFriendList += ',' + tempFriendInfo.kakaoId;    // ','구분된 PID
            }
            count++;

            // Stops once 30 ids have been added; entries after that point, even the player's own,
            // are left for the next batch.
            if (count >= sendCount)
                break;
        }

        // Moves the cursor past the ids sent plus the skipped own entry. For example, with 75
        // friends and the player at index 10, the batches end at 31, 61 and 75.
        KakaoFriends.Instance.sendLastIndex += count;
		KakaoFriends.Instance.sendLastIndex += isSendMyInfo;

        // The sent count excludes the player's own skipped entry.
        req.m_Content.m_nSendCount = count;		

        // Marks the last batch once the cursor reaches the end of the list; an empty friend list
        // gives one request with count 0 and the flag at 1.
        if (KakaoFriends.Instance.sendLastIndex >= GameManager.Instance.myFriendList.Count)  //마지막 PID 전송
            req.m_Content.m_nLastFlag = 1;
        else
            req.m_Content.m_nLastFlag = 0;

        // FriendTeamPowerResult handles the reply and may send the next batch.
        SendMessageToServer(req, FriendTeamPowerResult, (int)WebPROTOCOL.WEB_REQREFRESHFRIENDSCORE);
    }

    public void FriendTeamPowerResult(string resString)
    {
        WebResRefreshFriendScore res = CheckResult<WebResRefreshFriendScore>("FriendTeamPowerResult", resString, (int)WebPROTOCOL.WEB_REQREFRESHFRIENDSCORE);

        if (null == res) {
            ProcessCallBack(CallBackType.FRIEND_TEAM_POWER, false, -1);
            return;
        }

        if (res.m_nResult == (int)WebResultBase.Success) {
            // Maps each server id to its row position, so every local friend can be matched with
            // one lookup.
            Dictionary<string, int> pidIndexMap = new Dictionary<string, int>();

            for (int i = 0; i < res.m_cFriendInfo.Count; i++) {
                pidIndexMap.Add(res.m_cFriendInfo[i].m_sPubID, i);
            }

            for (int i = 0; i < GameManager.Instance.myFriendList.Count; i++) {
                GameManager.MyFriendInfo friend = GameManager.Instance.myFriendList[i];

                int serverIndex = 0;

                // pid를 이용한 친구찾기
                if (pidIndexMap.TryGetValue(friend.kakaoId, out serverIndex))
                {
                    // The dictionary lookup is exact and case-sensitive, so a local id that
                    // differs only in letter case gets no update.
                    SetFriendInfo(friend, ref res.m_cFriendInfo, serverIndex);
                }
            }

            // Remembers the cursor position reached by the batch that has just been applied.
            KakaoFriends.Instance.sendPrevLastIndex = KakaoFriends.Instance.sendLastIndex;

            // The callback fires once, after the reply to the final batch, not once per batch.
            if (res.m_nLastFlag == 1) {
                ProcessCallBack(CallBackType.FRIEND_TEAM_POWER, true, 1);
            }
            else {      // myFriendList 끝까지 도달할때까지 재귀호출
                // Sends the next batch with the stored callback; the chain ends only when a reply
                // carries a last flag of 1 or fails.
                FriendTeamPowerRequest(callbackFuncs[(int)WebPROTOCOL.WEB_REQREFRESHFRIENDSCORE]);
            }
        }
        else if (res.m_nResult == (int)WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.FRIEND_TEAM_POWER, false, -100);
        }
    }

    /// <summary>
    /// Copies one server friend row into a local friend entry, field by field, overwriting what the
    /// entry held before.
    /// </summary>
    private void SetFriendInfo(GameManager.MyFriendInfo getFriendInfo, PktStruct.FriendInfo serverFriendInfo)
    {
        getFriendInfo.teamName = serverFriendInfo.m_sTeamName;
        getFriendInfo.teamPower = serverFriendInfo.m_nTeamPower;
        getFriendInfo.friendLeagueWinPoint = serverFriendInfo.m_nBLeagueWinPoint;
        getFriendInfo.miniGamePoint = serverFriendInfo.m_nMiniGamePoint;
        getFriendInfo.miniGameMaxStage = serverFriendInfo.m_nMiniGameClearStage;
        getFriendInfo.miniGameMaxCombo = serverFriendInfo.m_nMiniGameMaxComobo;
        getFriendInfo.miniGameMaxPerfect = serverFriendInfo.m_nMiniGameMaxPerfect;
        getFriendInfo.createAccountDate = serverFriendInfo.m_tCreateDate;
        getFriendInfo.lastSendSocialPointDate = serverFriendInfo.m_tSendSocialPointDate;
        getFriendInfo.sendTicketData = serverFriendInfo.m_tSendTicketDate;
        getFriendInfo.goalInCount = serverFriendInfo.m_nBLeagueTotalGoal;
        getFriendInfo.loseGoalCount = serverFriendInfo.m_nBLeagueTotalLoseGoal;
        getFriendInfo.winGameCount = serverFriendInfo.m_nBLeagueWinCount;
        getFriendInfo.emblemIndex = serverFriendInfo.m_nEmblem;
        getFriendInfo.singleLeagueClassType = serverFriendInfo.m_nSingleLeagueGrade;
        getFriendInfo.battleGroupLeagueClassType = serverFriendInfo.m_nBGroupLeagueGrade;
        getFriendInfo.specialModeClearStage = serverFriendInfo.m_nSpecialModeClearStage;
        getFriendInfo.maskIndex = serverFriendInfo.m_nMask;
        getFriendInfo.representPlayerAverageAbility = serverFriendInfo.m_nRepresentAvrAbility;

        getFriendInfo.representPlayerCardCode = serverFriendInfo.m_tRepresentPlayerCard.m_tBaseCard.m_nCode;
        getFriendInfo.representPlayerUniqueID = serverFriendInfo.m_tRepresentPlayerCard.m_tBaseCard.m_nUniqueID;
        
		getFriendInfo.defaultUniformCode = serverFriendInfo.m_nDefaultUniformCode;
		getFriendInfo.equipUniformCode = serverFriendInfo.m_nEquipUniformCode;

        getFriendInfo.representPlayerCondition = serverFriendInfo.m_tRepresentPlayerCard.m_nCondition;
        getFriendInfo.representPlayerLevel = serverFriendInfo.m_tRepresentPlayerCard.m_nLevel;

		getFriendInfo.specialModeFriendRentalLastDate = serverFriendInfo.m_tUseSPModePlay;
		
		// The id is also overwritten with the server's value, which can differ in letter case from
		// the local one.
		getFriendInfo.kakaoId = serverFriendInfo.m_sPubID;

        getFriendInfo.bPushGiftMessage = (serverFriendInfo.m_tOptionInfo.m_nRecvGameMsgFlag == 1);
        getFriendInfo.bPushBoastMessage = (serverFriendInfo.m_tOptionInfo.m_nRecvBoastMsgFlag == 1);
        getFriendInfo.bPublicProfileImage = (serverFriendInfo.m_tOptionInfo.m_nOpenImageFlag == 1);

        getFriendInfo.lastLoginDate = serverFriendInfo.m_tLastLoginDate;
        getFriendInfo.sendInActivityDate = serverFriendInfo.m_tSendReturnMessageDate;
		// VIP visibility is true only when the converted option value equals VALUE_ON.
		getFriendInfo.bVipVisible = (ServerToClientOptionValue(serverFriendInfo.m_tOptionInfo.m_nVipVisible, (int)OPT_VALUE.VALUE_ON) == (int)OPT_VALUE.VALUE_ON);
        getFriendInfo.VIPgrade = serverFriendInfo.m_nVipGrade;

        // A zero act index or difficulty from the server is stored as 1, so these fields are never
        // 0 after this call.
        getFriendInfo.cupmode_ActIndex = serverFriendInfo.m_nActIndex;
        if (getFriendInfo.cupmode_ActIndex == 0)
            getFriendInfo.cupmode_ActIndex = 1;
        getFriendInfo.cupmode_Difficulty = serverFriendInfo.m_nDifficulty;
        if (getFriendInfo.cupmode_Difficulty == 0)
            getFriendInfo.cupmode_Difficulty = 1;

        // The friend type comes from GameManager.friendRequestType at the time of the call, so it
        // must be set before friend data is applied.
        getFriendInfo.friendType = GameManager.Instance.friendRequestType;

        Debug.Log(string.Format("PID: {0}, Code: {1},  UID: {2}",
            getFriendInfo.kakaoId,
            getFriendInfo.representPlayerCardCode,
            getFriendInfo.representPlayerUniqueID));

        // The represent plus point is logged as it already stands, since this method does not set
        // it.
        Debug.Log(string.Format("represent_xxx : {0}, {1}, {2}, {3}, {4}, {5},", getFriendInfo.representPlayerAverageAbility,
            getFriendInfo.representPlayerCardCode,
            getFriendInfo.representPlayerUniqueID,
            getFriendInfo.representPlayerCondition,
            getFriendInfo.representPlayerLevel,
            getFriendInfo.representPlayerPlusPoint
            )
        );
    }
    /// <summary>
    /// Overload used by the batch handler: it picks the row by index and forwards to the method
    /// above; the index must be within the list.
    /// </summary>
    private void SetFriendInfo(GameManager.MyFriendInfo getFriendInfo, ref List<PktStruct.FriendInfo> serverFriendInfo, int index)
    {
        this.SetFriendInfo(getFriendInfo, serverFriendInfo[index]);
    }

    // 특정 게임 종료를 알려준다
    public void StopPlayRequest(CallBackFunc del, int gameType)
    {
        // Stores the callback for the stop-play reply.
        callbackFuncs[(int)WebPROTOCOL.WEB_REQSTOPPLAY] = del;

        WebReqStopPlay req = new WebReqStopPlay();
        req.m_Content.m_PlayMode = (byte)gameType;

        SendMessageToServer(req, StopPlayResult, (int)WebPROTOCOL.WEB_REQSTOPPLAY);
    }

    public void StopPlayResult(string resString)
    {
        WebResStopPlay res = CheckResult<WebResStopPlay>("StopPlayResult", resString, (int)WebPROTOCOL.WEB_REQSTOPPLAY);

        if (null == res) {
            ProcessCallBack(CallBackType.STOP_GAME_PLAY, false, -1);
            return;
        }

        if (res.m_nResult == (int)WebResultBase.Success) {
            // On success, a cup mode game steps its round counter back by one; other modes change
            // no state.
            if(GameManager.Instance.cupModeGame)
                GameManager.Instance.cupmodeRound--;
            ProcessCallBack(CallBackType.STOP_GAME_PLAY, true, 1);
        }
        else if (res.m_nResult == (int)WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.STOP_GAME_PLAY, false, -100);
        }
    }

    // 그룹배틀리그 - 아이템 사용을 알려준다
    public void UseBattleLeagueInGameBoosterRequest(CallBackFunc del, int itemCode)
    {
        // Stores the callback for the booster-use reply.
        callbackFuncs[(int)WebPROTOCOL.WEB_REQUSEINGAMEBOOSTER] = del;

        WebReqUseInGameBooster req = new WebReqUseInGameBooster();
        req.m_Content.m_nInGameBoosterCode = itemCode;
        // Each request reports the use of exactly one booster of the given code.
        req.m_Content.m_nInGameBoosterCount = 1;

        SendMessageToServer(req, UseBattleLeagueInGameBoosterResult, (int)WebPROTOCOL.WEB_REQUSEINGAMEBOOSTER);
    }
}
