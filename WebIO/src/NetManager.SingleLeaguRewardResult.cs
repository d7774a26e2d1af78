/*
 * Applies the server's answer to a single-league reward claim to the client's game state. The
 * reply is parsed by CheckResult. Currencies are then overwritten with the server's final totals,
 * and the current round, grade and year are copied into the previous-season fields. When the reply
 * marks a season-end reward, it also stores rankings, best players, item cards and season-mission
 * rewards, and reports them to the log manager. The new grade, year and round are applied only
 * after all of that, so every season-end step still reads the old values, and the
 * SINGLE_LEAGUE_REWARD callback fires last.
 */
using UnityEngine;

using ChaGuPacketLib;
using PacketLib;

public partial class NetManager : MonoBehaviour
{
	public void SingleLeaguRewardResult(string resString)
	{
		// A null reply yields code -1 and a Fail result yields -100. Any other result code reaches
		// no branch here, so this method fires no callback for it.
		WebResReturnSingleLobby webRes = CheckResult<WebResReturnSingleLobby>("SingleLeaguRewardResult", resString, (int)CallBackType.SINGLE_LEAGUE_REWARD);
		if (webRes == null)
		{
			ProcessCallBack(CallBackType.SINGLE_LEAGUE_REWARD, false, -1);
		}
		else if (webRes.m_nResult == WebResultBase.Success)
		{
			// 단기리그 보상
            int nGetGoldForEndReward = (int)(webRes.m_nFinalGold - GameManager.Instance.myGold.v);

			// The gold gain was computed just above, before myGold is overwritten. For example, a
			// stored 1000 and a final 1500 give 500, which is later sent to the season-off log.
			GameManager.Instance.myWhistleCount.v = webRes.m_nFinalBallCount;
			GameManager.Instance.myGold.v = webRes.m_nFinalGold;
			GameManager.Instance.myCash.v = webRes.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = webRes.m_nFinalSocialCount;

            // The current round, grade and year are snapshotted before Set_Grade_Year_Round at the
            // end replaces them with the server's values.
            GameManager.Instance.myPreviousSingleLeagueRound = GameManager.Instance.mySingleLeagueRound;
            GameManager.Instance.myPreviousSingleLeagueGrade = GameManager.Instance.mySingleLeagueGrade;
            GameManager.Instance.myPreviousSingleLeagueYear = GameManager.Instance.mySingleLeagueYear;

			// Only a check value of exactly 1 runs the season-end work. Otherwise only the
			// currencies and standings are refreshed.
			if(webRes.m_tSLeagueEndReward.m_nCheckReward == 1) // 종료 보상
			{
                // 시즌 종료 반영
				MissionManager.Instance.EndSeasonSingleLeague(GameManager.Instance.mySingleLeagueGrade, GameManager.Instance.mySingleLeagueYear);

				// 리그 시즌 종료
				GameManager.Instance.bSingleLeagueFinalized = true;

				// The ranking list is replaced with the server's table, not merged with it.
				GameManager.Instance.singleLeagueTeamRankingList.Clear();
				GameManager.Instance.singleLeagueTeamRankingList.AddRange(webRes.m_cRankingTable);
				GameManager.Instance.leagueEnd_BestPlayerRecord = webRes.m_tLeagueBestPlayerInfo;
				GameManager.Instance.leagueEnd_Reward = webRes.m_tSLeagueEndReward;
				// The card is added locally only when it has a positive code and the direct
				// storage type. Other storage types are not placed in the inventory here.
				if ((webRes.m_tSLeagueEndReward.m_tRewardItem.m_tItemCard.m_nCode > 0) && (webRes.m_tSLeagueEndReward.m_tRewardItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT))
				{
					// 아이템 카드 획득(count가 0인 경우에도 추가해준다)
					GameManager.Instance.AddNewMyItemCard(webRes.m_tSLeagueEndReward.m_tRewardItem.m_tItemCard.m_nCode, 
													      webRes.m_tSLeagueEndReward.m_tRewardItem.m_tItemCard.m_nRemainCount);
				}

				// 첫번째 팀의 순위를 얻는다.
				int nRanking = 1;
				// Rank is the 1-based position of the entry whose team index is 0. For example,
				// finding it at index 2 gives rank 3, and if no entry matches the rank stays 1.
				for (int i = 0; i < webRes.m_cRankingTable.Count; i ++) {
					if (webRes.m_cRankingTable[i].m_nTeamIndex == 0)
					{
						// 내 팀이다.
						nRanking = i + 1;
						break;
					}
				}
				// 최고 선수
				// m_nTeamIndex == 0 : 첫번째 테이블의 내 팀의 선수
				int[] arrMVPPlayers = new int[4];
				// Slots 0 to 3 hold the top goal, assist, saving and defense player codes. Only
				// the first entry of each list is checked, and a slot stays 0 when its list is
				// null or that player is not on team index 0.
				if (webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Goal != null) {
					if (webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Goal[0].m_nTeamIndex == 0) {
						arrMVPPlayers[0] = webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Goal[0].m_nCode;
					}
				}
				if (webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Assist != null) {
					if (webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Assist[0].m_nTeamIndex == 0) {
						arrMVPPlayers[1] = webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Assist[0].m_nCode;
					}
				}
				if (webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Saving != null) {
					if (webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Saving[0].m_nTeamIndex == 0) {
						arrMVPPlayers[2] = webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Saving[0].m_nCode;
					}
				}
				if (webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Defense != null) {
					if (webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Defense[0].m_nTeamIndex == 0) {
						arrMVPPlayers[3] = webRes.m_tLeagueBestPlayerInfo.m_cBestPlayerRecord_Defense[0].m_nCode;
					}
				}

				// 로그 서버에 보고
				FenretoLogManager.Instance.SingleLeagueSeasonOff(
					                                   GameManager.Instance.mySingleLeagueGrade, 
                                                       nRanking, 
					                                   nGetGoldForEndReward,
					                                   arrMVPPlayers,
					                                   webRes.m_tSLeagueEndReward.m_tRewardItem.m_tItemCard.m_nCode,
					                                   webRes.m_tSLeagueEndReward.m_tRewardItem.m_tItemCard.m_nRemainCount);

				// 리그 종료 보상 플래그
				GameManager.Instance.nIsSingleLeagueEndReward = 2;
				// Both the end-reward flag value 2 and the season-end flag are set only on this
				// season-end path.
				GameManager.Instance.singleLeagueSeasonEnd = true;

				// 시즌 종료 보상 미션 완료 처리
				MissionManager.Instance.AwardSingleLeagueSeason();
				
				// 시즌 보상 미션 보상 정보 세팅
				MissionManager.Instance.ClearSingleLeagueSeasonMissionRewardInfo(); // 기존 보상 정보를 초기화한다.

				// This is read after AwardSingleLeagueSeason and the reward-info reset, so it
				// reflects the mission state those calls leave. A null result leaves
				// seasonMissionComplete unchanged.
				MissionManager.MyMissionInfo myMission = MissionManager.Instance.GetRunningSeasonMission();
				if (myMission != null) {
					MissionManager.Instance.seasonMissionComplete = true;
					MissionManager.Instance.seasonMissonCompleteTable = myMission.missionTable;
				}

				// 리그 종료 보상 정보 
				MissionManager.Instance.seasonMissionList.Clear();

				// Both reward slots are recorded regardless of storage type. Only direct-storage
				// items with a positive code are added to the inventory below.
				MissionManager.Instance.seasonMissionRewardItemCode[0] = webRes.tSeaseonMissionReward.m_tRewardItem1.m_tItemCard.m_nCode;
				MissionManager.Instance.seasonMissionRewardItemCount[0] = webRes.tSeaseonMissionReward.m_tRewardItem1.m_tItemCard.m_nRemainCount;
				MissionManager.Instance.seasonMissionRewardItemCode[1] = webRes.tSeaseonMissionReward.m_tRewardItem2.m_tItemCard.m_nCode;
				MissionManager.Instance.seasonMissionRewardItemCount[1] = webRes.tSeaseonMissionReward.m_tRewardItem2.m_tItemCard.m_nRemainCount;
				if ((webRes.tSeaseonMissionReward.m_tRewardItem1.m_tItemCard.m_nCode > 0) && (webRes.tSeaseonMissionReward.m_tRewardItem1.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT))
				{
					// 아이템 카드 획득(count가 0인 경우에도 추가해준다)
					GameManager.Instance.AddNewMyItemCard(webRes.tSeaseonMissionReward.m_tRewardItem1.m_tItemCard.m_nCode, 
														  webRes.tSeaseonMissionReward.m_tRewardItem1.m_tItemCard.m_nRemainCount);
				}
				if ((webRes.tSeaseonMissionReward.m_tRewardItem2.m_tItemCard.m_nCode > 0) && (webRes.tSeaseonMissionReward.m_tRewardItem2.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT))
				{
					// 아이템 카드 획득(count가 0인 경우에도 추가해준다)
					GameManager.Instance.AddNewMyItemCard(webRes.tSeaseonMissionReward.m_tRewardItem2.m_tItemCard.m_nCode, 
														  webRes.tSeaseonMissionReward.m_tRewardItem2.m_tItemCard.m_nRemainCount);
				}
			}

            // This is applied last so the mission, log and ranking steps above all used the
            // finished season's grade and year.
            GameManager.Instance.Set_Grade_Year_Round(webRes.m_nGrade, webRes.m_nYear, webRes.m_nCurRound);

			GameManager.Instance.UpdateSingleLeagueRankInfoAndSceduleList();

			ProcessCallBack(CallBackType.SINGLE_LEAGUE_REWARD, true, 1);
		}
		else if (webRes.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack(CallBackType.SINGLE_LEAGUE_REWARD, false, -100);
		}
	}
}
