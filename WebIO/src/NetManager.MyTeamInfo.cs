/*
 * Loads the player's full account state from a team-info web response into the game's shared
 * singletons when the player logs in. MyTeamInfoResult parses and validates the packet. On success
 * it copies currencies, counters, league records and dates into GameManager. It then rebuilds the
 * player, manager and item card collections, the decks and the tutorial flags. It also works out
 * the two fixed-charge subscription windows and may send a follow-up reward request. Order matters
 * throughout: cards must be registered before their abilities and deck slots are looked up, and
 * the midnight-truncated `todayTime` is reused by later checks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Zip.Compression;

using ChaGuPacketLib;
using PacketLib;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;


public partial class NetManager : MonoBehaviour
{
	/// <summary>
	/// Handles the raw response string for the team-info request. It reports the outcome through
	/// ProcessCallBack with CallBackType.MY_INFO: success, a generic invalid error, or a team-check
	/// error.
	/// </summary>
	public void MyTeamInfoResult( string resString )
	{
		// CheckResult parses the string into WebResMyTeam and checks that it is the
		// MY_TEAM_INFO_RES packet type. A null return means parsing or validation failed.
		WebResMyTeam cRecvPacket = CheckResult<WebResMyTeam>("MyTeamInfoResult", resString, (int)WebPacket.NoType.MY_TEAM_INFO_RES);
		if( cRecvPacket == null)
		{
			// On a parse or type failure the caller gets INVALID_ERROR, and no GameManager state
			// has been touched yet.
			ProcessCallBack(CallBackType.MY_INFO, false, (int)WebErrorCode.INVALID_ERROR);
			return;
		}
		
		// Only Success and Fail are handled. Any other result code falls through both branches,
		// and no callback is raised.
		if( cRecvPacket.m_nResult == WebResMyTeam.Success ) 
		{
			// The login flag is set before any data is copied. It stays set even if a later step
			// in this branch throws.
			bLoginSuccess = true;
			
			// The `.v` targets below are wrapper fields and the plain ones are direct fields.
			// Either way, each server value overwrites the local one rather than adding to it.
			GameManager.Instance.myCreateAccoutDate = cRecvPacket.m_UserData.m_tCreateAccountDate;
			GameManager.Instance.myCreateTeamDate = cRecvPacket.m_UserData.m_tCreateTeamDate;
			GameManager.Instance.myLastCreateBallPointDate = cRecvPacket.m_UserData.m_tLastBallPointRecvDate;
			GameManager.Instance.mySupercupToken.v = cRecvPacket.m_UserData.m_nSuperCupTokenCount;
			GameManager.Instance.myLastCreateSupercupTokenDate = cRecvPacket.m_UserData.m_tLastRecvSuperCupTokenDate;
			GameManager.Instance.myFriendBattleLeagueNextDate = cRecvPacket.m_tLobbyFriendBLeagueInfo.m_tNextLeagueStartDate;
			GameManager.Instance.myGroupBattleLeagueNextDate = cRecvPacket.m_tLobbyGroupBLeagueInfo.m_tNextLeagueStartDate;
			GameManager.Instance.myTeamName = cRecvPacket.m_UserData.m_sTeamName;
			GameManager.Instance.myGold.v = cRecvPacket.m_UserData.m_nGold;
			GameManager.Instance.myCash.v = cRecvPacket.m_UserData.m_nCash;
			GameManager.Instance.myWhistleCount.v = cRecvPacket.m_UserData.m_nBallCount;
			GameManager.Instance.mySocialCount.v = cRecvPacket.m_UserData.m_nSocialCount;
			GameManager.Instance.mySpecialModeTicket.v = cRecvPacket.m_UserData.m_nSpecialModeTicket;
			GameManager.Instance.myLimitCost.v = cRecvPacket.m_UserData.m_nLimitCost;
			GameManager.Instance.myBuyCostCount.v = cRecvPacket.m_UserData.m_nBuyCostCount;
			GameManager.Instance.myLimitItemSlot.v = cRecvPacket.m_UserData.m_nLimitItemSlot;
			GameManager.Instance.myLimitPlayerSlot.v = cRecvPacket.m_UserData.m_nLimitPlayerSlot;
			GameManager.Instance.myEmblem.v = cRecvPacket.m_UserData.m_nEmblem;
			GameManager.Instance.myTotalSingleLeagueGameCount.v = cRecvPacket.m_UserData.m_nTotSinglePlayCount;
			GameManager.Instance.myTotalBattleLeagueGameCount.v = cRecvPacket.m_UserData.m_nTotBattlePlayCount;
			GameManager.Instance.myTotalSpecialLeagueGameCount.v = cRecvPacket.m_UserData.m_nTotalSpecialPlayCount;
			GameManager.Instance.myTotalCupModeGameCount.v = cRecvPacket.m_UserData.m_nTotCupModePlayCount;
			GameManager.Instance.m_nTutoSelectedPlayerCard = cRecvPacket.m_UserData.m_nTutoSelectedPlayerCard;

			// The team name becomes the game id. Every key string below is built as id + suffix +
			// area. For example, team "Tigers" with area "1" gives Act = "TigersAct1" and CupStage
			// = "TigersCupStage1". Each key is therefore unique per team name.
			GameManager.Instance.GameId = cRecvPacket.m_UserData.m_sTeamName;
			GameManager.Instance.GameArea = "1";
			GameManager.Instance.Act = GameManager.Instance.GameId + "Act" +GameManager.Instance.GameArea;
			GameManager.Instance.CupAct = GameManager.Instance.GameId + "CupAct" +GameManager.Instance.GameArea;
			GameManager.Instance.DailyCupAct = GameManager.Instance.GameId + "DailyCupAct" +GameManager.Instance.GameArea;
			GameManager.Instance.CupIndex = GameManager.Instance.GameId + "CupIndex" +GameManager.Instance.GameArea;
			GameManager.Instance.CupActLevel = GameManager.Instance.GameId + "CupActLevel" +GameManager.Instance.GameArea;
			GameManager.Instance.DailyCupLevel = GameManager.Instance.GameId + "DailyCupLevel" +GameManager.Instance.GameArea;
			GameManager.Instance.CupType = GameManager.Instance.GameId + "CupType" +GameManager.Instance.GameArea;	//덱 #1,2,3 에 언제든지 바꿀수 있는 타입
			GameManager.Instance.CupAuto = GameManager.Instance.GameId + "CupAuto" +GameManager.Instance.GameArea;		//덱 #1,2,3 모드별 타입
			GameManager.Instance.CupStage = GameManager.Instance.GameId + "CupStage" +GameManager.Instance.GameArea;
			GameManager.Instance.ModeOpen1 = GameManager.Instance.GameId + "ModeOpen1" +GameManager.Instance.GameArea;
			GameManager.Instance.ModeOpen2 = GameManager.Instance.GameId + "ModeOpen2" +GameManager.Instance.GameArea;
			GameManager.Instance.ModeOpen3 = GameManager.Instance.GameId + "ModeOpen3" +GameManager.Instance.GameArea;
			GameManager.Instance.DailyCupNormalOpen = GameManager.Instance.GameId + "DailyCupNormalOpen" +GameManager.Instance.GameArea;
			GameManager.Instance.DailyCupHardOpen = GameManager.Instance.GameId + "DailyCupHardOpen" +GameManager.Instance.GameArea;

			GameManager.Instance.myTotalFriendshipGameCount.v = cRecvPacket.m_UserData.m_nTotFsMatchPlayCount;
			GameManager.Instance.myMailTotalCount.v = cRecvPacket.m_nTotalPostCount;
			// The flag is true only when the post type equals COMEBACK. Any other post type clears
			// it.
			GameManager.Instance.comeBackInActivityCheckPost = cRecvPacket.m_nPostType == (int)WebResMyTeam.MyInfoPostType.COMEBACK;
			
			MissionManager.Instance.totalDayMissionRewardCardCost = cRecvPacket.m_UserData.m_nRecvDailyMissionRewardCost;

			GameManager.Instance.myTeamSingleLeagueSeasonContinueWinCount.v = cRecvPacket.m_UserData.m_nConSLeagueSeasonWin;
			GameManager.Instance.myTeamSingleLeagueSeasonContinueLoseCount.v = cRecvPacket.m_UserData.m_nConSLeagueSeasonLose;
			
			GameManager.Instance.myTeamSingleLeagueContinueWinCount.v = cRecvPacket.m_UserData.m_nConTotSLeagueWin;
			GameManager.Instance.myTeamSingleLeagueContinueLoseCount.v = cRecvPacket.m_UserData.m_nConTotSLeagueLose;
			GameManager.Instance.myTeamBattleLeagueContinueWinCount.v = cRecvPacket.m_UserData.m_nConTotBLeagueWin;
			GameManager.Instance.myTeamBattleLeagueContinueLoseCount.v = cRecvPacket.m_UserData.m_nConTotBLeagueLose;
	
			GameManager.Instance.VIPgrade.v = cRecvPacket.m_UserData.m_tVipInfo.m_nVipGrade;
			GameManager.Instance.VIPtotalPayment.v = cRecvPacket.m_UserData.m_tVipInfo.m_nTotalPayment;
			GameManager.Instance.VIPmileage.v = cRecvPacket.m_UserData.m_tVipInfo.m_nVipMileage;
			GameManager.Instance.VIP_GradeEndDateTime = cRecvPacket.m_UserData.m_tVipInfo.m_tGradeEndDateTime;

			GameManager.Instance.myFriendBattleLeagueTotalGoalInCount = cRecvPacket.m_tLobbyFriendBLeagueInfo.m_nScore;
			GameManager.Instance.myFriendBattleLeagueTotalLoseGoalInCount = cRecvPacket.m_tLobbyFriendBLeagueInfo.m_nLosePoint;
			GameManager.Instance.myFriendBattleLeagueTotalGameCount = cRecvPacket.m_tLobbyFriendBLeagueInfo.m_nTotalMatchCount;
			GameManager.Instance.myFriendBattleLeagueWin = cRecvPacket.m_tLobbyFriendBLeagueInfo.m_tMatchRecord.m_nWinCount;
			GameManager.Instance.myFriendBattleLeagueLose = cRecvPacket.m_tLobbyFriendBLeagueInfo.m_tMatchRecord.m_nLoseCount;
			GameManager.Instance.myFriendBattleLeagueDraw = cRecvPacket.m_tLobbyFriendBLeagueInfo.m_tMatchRecord.m_nDrawCount;
			GameManager.Instance.myFriendBattleLeagueWinPoint = cRecvPacket.m_tLobbyFriendBLeagueInfo.m_tMatchRecord.m_nWinPoint;
		
			GameManager.Instance.myGroupBattleLeagueGrade = cRecvPacket.m_tLobbyGroupBLeagueInfo.m_nGrade;
			GameManager.Instance.myGroupBattleLeagueTotalGoalInCount = cRecvPacket.m_tLobbyGroupBLeagueInfo.m_nScore;
			GameManager.Instance.myGroupBattleLeagueTotalLoseGoalInCount = cRecvPacket.m_tLobbyGroupBLeagueInfo.m_nLosePoint;
			GameManager.Instance.myGroupBattleLeagueTotalGameCount = cRecvPacket.m_tLobbyGroupBLeagueInfo.m_nTotalMatchCount;
			GameManager.Instance.myGroupBattleLeagueWin = cRecvPacket.m_tLobbyGroupBLeagueInfo.m_tMatchRecord.m_nWinCount;
			GameManager.Instance.myGroupBattleLeagueLose = cRecvPacket.m_tLobbyGroupBLeagueInfo.m_tMatchRecord.m_nLoseCount;
			GameManager.Instance.myGroupBattleLeagueDraw = cRecvPacket.m_tLobbyGroupBLeagueInfo.m_tMatchRecord.m_nDrawCount;
			GameManager.Instance.myGroupBattleLeagueWinPoint = cRecvPacket.m_tLobbyGroupBLeagueInfo.m_tMatchRecord.m_nWinPoint;

			// 게임 시작시 서버에서 레벨업 상태 정보 와서 변경 
			GameManager.Instance.Set_Grade_Year_Round(cRecvPacket.m_UserData.m_tSingleLeague.m_nGrade,
			                                          cRecvPacket.m_UserData.m_tSingleLeague.m_nYear,
			                                          cRecvPacket.m_UserData.m_tSingleLeague.m_nCurRound);

			// The "previous" values are copied right after Set_Grade_Year_Round. They capture
			// whatever that call leaves in the current single-league fields, so both sets match at
			// this point.
			GameManager.Instance.myPreviousSingleLeagueRound = GameManager.Instance.mySingleLeagueRound;
			GameManager.Instance.myPreviousSingleLeagueGrade = GameManager.Instance.mySingleLeagueGrade;
			GameManager.Instance.myPreviousSingleLeagueYear = GameManager.Instance.mySingleLeagueYear;

			GameManager.Instance.mySingleLeagueWin = cRecvPacket.m_UserData.m_tSingleLeague.m_tMatchRecord.m_nWinCount;
			GameManager.Instance.mySingleLeagueLose = cRecvPacket.m_UserData.m_tSingleLeague.m_tMatchRecord.m_nLoseCount;
			GameManager.Instance.mySingleLeagueDraw = cRecvPacket.m_UserData.m_tSingleLeague.m_tMatchRecord.m_nDrawCount;
			GameManager.Instance.mySingleLeagueWinPoint = cRecvPacket.m_UserData.m_tSingleLeague.m_tMatchRecord.m_nWinPoint;

			GameManager.Instance.singleLeagueResetCount = cRecvPacket.m_UserData.m_nResetSingleLeagueCount;

			// Each mode gets a two-slot random item array. Index 0 takes m_nItem1 and index 1
			// takes m_nItem2.
			GameManager.Instance.myBattleLeagueRandomItem[0] = cRecvPacket.m_tEquipRandomItem.m_tBLeaguePlayRandItem.m_nItem1;
			GameManager.Instance.myBattleLeagueRandomItem[1] = cRecvPacket.m_tEquipRandomItem.m_tBLeaguePlayRandItem.m_nItem2;
			GameManager.Instance.mySingleLeagueRandomItem[0] = cRecvPacket.m_tEquipRandomItem.m_tSLeaguePlayRandItem.m_nItem1;
			GameManager.Instance.mySingleLeagueRandomItem[1] = cRecvPacket.m_tEquipRandomItem.m_tSLeaguePlayRandItem.m_nItem2;
			GameManager.Instance.myMiniGameRandomItem[0] = cRecvPacket.m_tEquipRandomItem.m_tMiniGamePlayRandItem.m_nItem1;
			GameManager.Instance.myMiniGameRandomItem[1] = cRecvPacket.m_tEquipRandomItem.m_tMiniGamePlayRandItem.m_nItem2;
			GameManager.Instance.mySpecialModeRandomItem[0] = cRecvPacket.m_tEquipRandomItem.m_tSpecialPlayRandItem.m_nItem1;
			GameManager.Instance.mySpecialModeRandomItem[1] = cRecvPacket.m_tEquipRandomItem.m_tSpecialPlayRandItem.m_nItem2;

			// The default uniform comes from the server. The default shoes use a fixed code. The
			// mask deck call passes a constant second argument of 1.
			GameManager.Instance.SetDefaultUniformDeck(cRecvPacket.m_UserData.m_nDefaultUniform);
			GameManager.Instance.SetUniformDeck(cRecvPacket.m_UserData.m_tEquipSlot.m_nUniformCode);
			GameManager.Instance.SetDefaultShoesDeck(299999);
			GameManager.Instance.SetShoesDeck(cRecvPacket.m_UserData.m_tEquipSlot.m_nShoesCode);
			GameManager.Instance.SetMaskDeck(cRecvPacket.m_UserData.m_tEquipSlot.m_nMaskItemCode, 1);

			// 스페셜모드 입장권 총 갯수와 충전될 일시 정보
			GameManager.Instance.SpecialModeTicketLimit = cRecvPacket.m_UserData.m_nSpecialModeTicketLimit;
			GameManager.Instance.SpecialModeTicketDateTime = cRecvPacket.m_UserData.m_nSpecialModeTicketDate;

			GameManager.Instance.MiniGameData_TopScore.v = cRecvPacket.m_UserData.m_tMiniGameInfo.m_nTopScore;
			GameManager.Instance.MiniGameData_KickerUniqueID.v = cRecvPacket.m_UserData.m_tMiniGameInfo.m_nKickerUniqueID;
			GameManager.Instance.MiniGameData_UpgradePowerLevel.v = cRecvPacket.m_UserData.m_tMiniGameInfo.m_nPowerLevel;
			GameManager.Instance.MiniGameData_UpgradeSpeedLevel.v = cRecvPacket.m_UserData.m_tMiniGameInfo.m_nSpeedLevel;
			GameManager.Instance.MiniGameData_UpgradeStrengthLevel.v = cRecvPacket.m_UserData.m_tMiniGameInfo.m_nStrengthLevel;
			GameManager.Instance.MiniGameData_MaxCombo.v = cRecvPacket.m_UserData.m_tMiniGameInfo.m_nMaxCombo;
			GameManager.Instance.MiniGameData_MaxPerfect.v = cRecvPacket.m_UserData.m_tMiniGameInfo.m_nMaxPerfect;
			GameManager.Instance.MiniGameData_MaxStage.v = cRecvPacket.m_UserData.m_tMiniGameInfo.m_nMaxStage;
			GameManager.Instance.LastMiniGameFriendRankRequestDate = cRecvPacket.m_UserData.m_tMiniGameLastRecvRewardDate;
			// The next mini-game request date is read from the friend battle league's next start
			// date, the same source used for myFriendBattleLeagueNextDate.
			GameManager.Instance.NextMiniGameRequestDate = cRecvPacket.m_tLobbyFriendBLeagueInfo.m_tNextLeagueStartDate;

			//선수카드 컨디션 갱신되었다는 데이트 초기화
			GameManager.Instance.playerCardConditionRefreshDate = cRecvPacket.m_UserData.m_tConditionUpdateDate;

			//친선전 & 전국쟁 보상을 받은 날짜 읽어옴.
			GameManager.Instance.myFriendBattleLeagueLastRewardDate = cRecvPacket.m_UserData.m_tFriendBtlGameLastRecvRewardDate;
			GameManager.Instance.myGroupBattleLeagueLastRewardDate = cRecvPacket.m_UserData.m_tGroupBtlGameLastRecvRewardDate;
			GameManager.Instance.goldenGoalLastRewardDate = cRecvPacket.m_UserData.m_tGoldenGoalRecvRewardDate;
			GameManager.Instance.supercupLastSeasonRewardReceivedDate = cRecvPacket.m_UserData.m_tSuperCupLastRecvRewardDate;

			//BGM 빠른 전환을 위해 20분에 한번의 주기로 서버에 팀파워를 갱신하기 위한 시간을 초기화함.
			GameManager.Instance.lastGroupBattleTeamPowerRefreshDate = GameManager.Instance.GetDateTimeNow();
			GameManager.Instance.lastFriendTeamPowerRefreshDate = GameManager.Instance.GetDateTimeNow();

			// 차구볼 정액제 정보
			// 시작날짜
			GameManager.Instance.fixedChargeStartDateCash = cRecvPacket.m_UserData.m_tBuffInfo.m_tChaguBallStartDate;
			// The start date keeps its calendar day but its time is reset to midnight. For
			// example, a start on day 1 at 15:20 becomes day 1 at 00:00:00.
			int year = GameManager.Instance.fixedChargeStartDateCash.Year;
			int mon = GameManager.Instance.fixedChargeStartDateCash.Month;
			int day = GameManager.Instance.fixedChargeStartDateCash.Day;
			int hour = 00;
			int min = 00;
			int sec = 00;
			GameManager.Instance.fixedChargeStartDateCash = new DateTime(year, mon, day, hour, min, sec);
			GameManager.Instance.fixedChargePaymentDateCash = cRecvPacket.m_UserData.m_tBuffInfo.m_tChaguBallRecvDate;
			// 끝 날짜는 시작날짜 + 29일이고 시간은 해당 이니셜라이징 날짜에서 하루 남았으'므로' 목적을 위해 끝나는 시간은 23:59:59
			GameManager.Instance.fixedChargeEndDateCash = GameManager.Instance.fixedChargeStartDateCash.AddDays(29);
			// The end date is start + 29 days, set to 23:59:59. For example, a day-1 start ends on
			// day 30 at 23:59:59, so the window covers 30 whole calendar days inclusive.
			year = GameManager.Instance.fixedChargeEndDateCash.Year;
			mon = GameManager.Instance.fixedChargeEndDateCash.Month;
			day = GameManager.Instance.fixedChargeEndDateCash.Day;
			hour = 23;
			min = 59;
			sec = 59;
			GameManager.Instance.fixedChargeEndDateCash = new DateTime(year, mon, day, hour, min, sec);
			// 골드 정액제 정보
			GameManager.Instance.fixedChargeStartDateGold = cRecvPacket.m_UserData.m_tBuffInfo.m_tGoldStartDate;
			// The gold subscription window repeats the cash calculation exactly: start truncated
			// to midnight, end on start + 29 days at 23:59:59.
			year = GameManager.Instance.fixedChargeStartDateGold.Year;
			mon = GameManager.Instance.fixedChargeStartDateGold.Month;
			day = GameManager.Instance.fixedChargeStartDateGold.Day;
			hour = 00;
			min = 00;
			sec = 00;
			GameManager.Instance.fixedChargeStartDateGold = new DateTime(year, mon, day, hour, min, sec);
			GameManager.Instance.fixedChargePaymentDateGold = cRecvPacket.m_UserData.m_tBuffInfo.m_tGoldRecvDate;
			GameManager.Instance.fixedChargeEndDateGold = GameManager.Instance.fixedChargeStartDateGold.AddDays(29);
			year = GameManager.Instance.fixedChargeEndDateGold.Year;
			mon = GameManager.Instance.fixedChargeEndDateGold.Month;
			day = GameManager.Instance.fixedChargeEndDateGold.Day;
			hour = 23;
			min = 59;
			sec = 59;
			GameManager.Instance.fixedChargeEndDateGold = new DateTime(year, mon, day, hour, min, sec);
			// 결제여부 확인
			DateTime todayTime = GameManager.Instance.GetDateTimeNow();
			// The checks use the un-truncated current time against the inclusive window. This code
			// only ever sets fixedChargeCash and fixedChargeGold to true and never clears them.
			if (GameManager.Instance.fixedChargeStartDateCash <= todayTime && todayTime <= GameManager.Instance.fixedChargeEndDateCash) 
				GameManager.Instance.fixedChargeCash = true;
			if (GameManager.Instance.fixedChargeStartDateGold <= todayTime && todayTime <= GameManager.Instance.fixedChargeEndDateGold) 
				GameManager.Instance.fixedChargeGold = true;
			
			// 팝업보여줄지 여부
			// 결제 유효한 상태이고 마지막으로 지급된 날짜가 오늘보다 이전이라면 팝업 보여줘야함	
			todayTime     = GameManager.Instance.GetDateTimeNow();         // 오늘날짜
			year = todayTime.Year;                                         // 
			mon = todayTime.Month;                                         // 시분초를 00:00:00 으로
			day = todayTime.Day;                                           // 맞춰줌.
			hour = 00;                                                     // 마지막 지급날을 비교하기
			min = 00;                                                      // 위해.
			sec = 00;                                                      // 
			todayTime = new DateTime(year, mon, day, hour, min, sec);      // 
			// The last payment date is compared against today's midnight. Any payment before today
			// triggers the popup, but one made earlier today does not. The popup also needs the
			// subscription to be active.
			if (GameManager.Instance.fixedChargeCash && cRecvPacket.m_UserData.m_tBuffInfo.m_tChaguBallRecvDate < todayTime) {
				GameManager.Instance.fixedChargeCashIsRewardPopup = true;
			}
			if (GameManager.Instance.fixedChargeGold && cRecvPacket.m_UserData.m_tBuffInfo.m_tGoldRecvDate < todayTime) {
				GameManager.Instance.fixedChargeGoldIsRewardPopup = true;
			}

			// 보상을 지급해야할 상품을 탐색해 루틴 실행
			if (GameManager.Instance.fixedChargeCashIsRewardPopup && GameManager.Instance.fixedChargeGoldIsRewardPopup) {		// 2개 다 보상 조건 충족
				// 누르면 웹으로 보상지급 후 팝업 띄워준다.
				FixedChargeCheckRequest(NetFixedChargeCheckResult, cRecvPacket.m_UserData.m_tBuffInfo.m_nChaguBallItemCode, cRecvPacket.m_UserData.m_tBuffInfo.m_nGoldItemCode, 0);
			} else if (GameManager.Instance.fixedChargeCashIsRewardPopup) {											// 차구볼만
				// The third argument tells the three cases apart: 0 when both rewards are due, 1
				// for cash only, 2 for gold only. The item code of the product that is not due is
				// passed as 0. The response is handled by NetFixedChargeCheckResult.
				FixedChargeCheckRequest(NetFixedChargeCheckResult, cRecvPacket.m_UserData.m_tBuffInfo.m_nChaguBallItemCode, 0, 1);
			} else if (GameManager.Instance.fixedChargeGoldIsRewardPopup) {											// 골드만
				FixedChargeCheckRequest(NetFixedChargeCheckResult, 0, cRecvPacket.m_UserData.m_tBuffInfo.m_nGoldItemCode, 2);
			}
			
			// 32.	Facebook 초대 Bonus 상태 (0:Not Retrun(아직 보상 안 주었음), 1:Return(준 상태임))
			GameManager.Instance.facebookInviteRewardRequested = (cRecvPacket.m_UserData.m_facebookAuthReward == 1);

			// These log lines only report the computed subscription state. They change nothing.
			Debug.Log("차구볼 정액제 : " + GameManager.Instance.fixedChargeCash.ToString() + "\r\n" + GameManager.Instance.fixedChargeStartDateCash + " ~ " + GameManager.Instance.fixedChargeEndDateCash);
			Debug.Log("골드 정액제 : " + GameManager.Instance.fixedChargeGold.ToString() + "\r\n" + GameManager.Instance.fixedChargeStartDateGold + " ~ " + GameManager.Instance.fixedChargeEndDateGold);
			Debug.Log("차구볼 정액제 마지막 지급 날짜 : " + cRecvPacket.m_UserData.m_tBuffInfo.m_tChaguBallRecvDate);
			Debug.Log("골드 정액제 마지막 지급 날짜 : " + cRecvPacket.m_UserData.m_tBuffInfo.m_tGoldRecvDate);
			Debug.Log("차구볼 정액 팝업 띄울래 : " + GameManager.Instance.fixedChargeCashIsRewardPopup.ToString());
			Debug.Log("골드 정액 팝업 띄울래 : " + GameManager.Instance.fixedChargeGoldIsRewardPopup.ToString());

			// 선수카드
			for(int i=0; i<cRecvPacket.m_cPlayerCardList.Count; ++i)
			{
				// Cards with a base code above 200000000 are registered as manager cards.
				// `continue` then skips the player-card path, so a card is never added as both.
				if (cRecvPacket.m_cPlayerCardList[i].m_tBaseCard.m_nCode > 200000000)
				{
					// A null return from AddNewMyManagerCard skips the extra fields, but the card
					// is still treated as handled. The slot, active skill count, potential
					// completion time and level-up state come from the same packet entry.
					GameManager.ManagerInfo managerCard = GameManager.Instance.AddNewMyManagerCard(cRecvPacket.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, cRecvPacket.m_cPlayerCardList[i].m_tBaseCard.m_nCode);
					if (managerCard != null)
					{
						managerCard.slotIndex = cRecvPacket.m_cPlayerCardList[i].m_nSlot;
						managerCard.activeSkillCount = cRecvPacket.m_cPlayerCardList[i].m_nActivePotentialIdx;
						managerCard.potentialCompleteTime = cRecvPacket.m_cPlayerCardList[i].m_nPotentialCompleteTime;
						managerCard.IsPotential = cRecvPacket.m_cPlayerCardList[i].IsInManagerLevelUpProcess();
					}
					continue;
				}
				
				// A player card gets its level, exp, condition, slot, potential index and
				// evolution state. These are applied only when AddNewMyPlayerCard returns a
				// non-null entry.
				GameManager.PlayerInfo tempInfo = GameManager.Instance.AddNewMyPlayerCard(cRecvPacket.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, cRecvPacket.m_cPlayerCardList[i].m_tBaseCard.m_nCode);
				if (tempInfo != null)
				{
					tempInfo.activePotentialIndex = cRecvPacket.m_cPlayerCardList[i].m_nActivePotentialIdx;
					tempInfo.condition = cRecvPacket.m_cPlayerCardList[i].m_nCondition;
					tempInfo.exp = cRecvPacket.m_cPlayerCardList[i].m_nExp;
					tempInfo.level = cRecvPacket.m_cPlayerCardList[i].m_nLevel;
					tempInfo.slotIndex = cRecvPacket.m_cPlayerCardList[i].m_nSlot;
					tempInfo.m_nEvolutionCompleteTime = cRecvPacket.m_cPlayerCardList[i].m_nEvolutionCompleteTime;
					tempInfo.IsEvolution = cRecvPacket.m_cPlayerCardList[i].IsInGradeUpProcess();
				}
			}

			// Base ability bonuses are matched to cards by unique ID. This loop must run after the
			// card loop, or every lookup would return null and be skipped.
			for(int i=0; i<cRecvPacket.m_cPlayerAbilityList.Count; ++i)
			{
				GameManager.PlayerInfo tempInfo = GameManager.Instance.GetMyPlayerCardInfo(cRecvPacket.m_cPlayerAbilityList[i].m_nUniqueID);
				if (tempInfo == null)
				{
					continue;
				}
				
				tempInfo.add_shoot_ability.v = cRecvPacket.m_cPlayerAbilityList[i].m_tAddAbility.m_nShoot;
				tempInfo.add_dribble_ability.v = cRecvPacket.m_cPlayerAbilityList[i].m_tAddAbility.m_nDribble;
				tempInfo.add_defensive_ability.v = cRecvPacket.m_cPlayerAbilityList[i].m_tAddAbility.m_nDefense;
				tempInfo.add_passing_ability.v = cRecvPacket.m_cPlayerAbilityList[i].m_tAddAbility.m_nPass;
				tempInfo.add_speed_ability.v = cRecvPacket.m_cPlayerAbilityList[i].m_tAddAbility.m_nSpeed;
				tempInfo.add_catch_ability.v = cRecvPacket.m_cPlayerAbilityList[i].m_tAddAbility.m_nCatch;
				tempInfo.add_stamina_ability.v = cRecvPacket.m_cPlayerAbilityList[i].m_tAddAbility.m_nStrength;
			}

			// The plus-ability list may be null, so it is guarded. Each entry must have its card
			// already registered by the card loop.
			if (null != cRecvPacket.m_cPlayerPlusAbilityList)
			{
				for(int i=0; i<cRecvPacket.m_cPlayerPlusAbilityList.Count; ++i)
				{
					GameManager.PlayerInfo tempInfo = GameManager.Instance.GetMyPlayerCardInfo(cRecvPacket.m_cPlayerPlusAbilityList[i].m_nUniqueID);
					if (tempInfo == null)
					{
						continue;
					}
					
					tempInfo.plus_add_shoot_ability.v = cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nShoot;
					tempInfo.plus_add_dribble_ability.v = cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nDribble;
					tempInfo.plus_add_defensive_ability.v = cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nDefense;
					tempInfo.plus_add_passing_ability.v = cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nPass;
					tempInfo.plus_add_speed_ability.v = cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nSpeed;
					tempInfo.plus_add_catch_ability.v = cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nCatch;
					tempInfo.plus_add_stamina_ability.v = cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nStrength;
					// The plus bonuses are stored on their own in the plus_ fields and also added
					// on top of the base add_ values set by the previous loop. This loop must come
					// second, or the base assignment would overwrite the sum. Example: base shoot
					// 5 and plus shoot 3 give add_shoot 8 and plus_add_shoot 3.
					tempInfo.add_shoot_ability.v += cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nShoot;
					tempInfo.add_dribble_ability.v += cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nDribble;
					tempInfo.add_defensive_ability.v += cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nDefense;
					tempInfo.add_passing_ability.v += cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nPass;
					tempInfo.add_speed_ability.v += cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nSpeed;
					tempInfo.add_catch_ability.v += cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nCatch;
					tempInfo.add_stamina_ability.v += cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nStrength;
					tempInfo.plusLevelupTryCount = cRecvPacket.m_cPlayerPlusAbilityList[i].m_nTryCount;
					// plusPoint is the sum of all seven plus stats. For example, shoot 3, dribble
					// 2, speed 1 and the rest 0 give 6.
					tempInfo.plusPoint = cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nShoot + cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nDribble
						+ cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nDefense + cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nPass
						+ cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nSpeed + cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nCatch
						+ cRecvPacket.m_cPlayerPlusAbilityList[i].m_tAddAbility.m_nStrength;
				}
			}

			// 아이템카드
			for(int i=0; i<cRecvPacket.m_cItemCardList.Count; ++i)
			{
				// Item cards are added by code with their remaining count. This branch looks up no
				// ID and applies no filter.
				GameManager.Instance.AddNewMyItemCard(cRecvPacket.m_cItemCardList[i].m_nCode, cRecvPacket.m_cItemCardList[i].m_nRemainCount);
			}

			// 덱
			if (null != cRecvPacket.m_cDeckList)
			{
				// With at least one server deck, the multi-deck path is used. An empty list falls
				// back to the single formation fields on the user data.
				if (cRecvPacket.m_cDeckList.Count >= 1)
				{
					int usedIndex = 1;
					// An active deck number larger than the deck count resets to deck 1. For
					// example, 3 decks with used number 5 gives usedIndex 1, which reads element
					// 0. Deck numbers are 1-based, so element usedIndex-1 is read.
					if (cRecvPacket.m_UserData.m_UsedDeckNo > cRecvPacket.m_cDeckList.Count)
					{
						usedIndex = 1;
					}
					else
					{
						usedIndex = cRecvPacket.m_UserData.m_UsedDeckNo;
					}
					GameManager.Instance.myManagerDeckFormationIndex.v = cRecvPacket.m_cDeckList[usedIndex-1].m_Formation;
					GameManager.Instance.mySetDeckIndex.v = cRecvPacket.m_cDeckList[usedIndex-1].m_SetDeck;
					GameManager.Instance.myManagerSetDeckIndex.v = cRecvPacket.m_cDeckList[usedIndex-1].m_SubSetDeck;
					// The representative player comes from m_cDeckPlayerList at the same index as
					// m_cDeckList. The two lists are read as parallel, entry for entry.
					GameManager.Instance.SetRepresentPlayer(cRecvPacket.m_cDeckPlayerList[usedIndex-1].m_RepresentPlayerUniqueID);
					GameManager.Instance.ActiveTeamCardDeckIndex = usedIndex;
					// The active deck count is taken from the deck-player list, not from
					// m_cDeckList. The loop below also runs over the deck-player list.
					GameManager.Instance.ActiveTeamCardDeckCount = cRecvPacket.m_cDeckPlayerList.Count;
					for(int i=0; i<cRecvPacket.m_cDeckPlayerList.Count; ++i)
					{
						// A fresh ID array is allocated for each deck, so slots the server does
						// not fill stay 0. It replaces whatever array that deck held before.
						GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].PlayerCardID = new long[(int)GameManager.TEAM_LIMIT_COUNT];

						for(int j=0; j<((int)GameManager.TEAM_LIMIT_COUNT); j++ )
						{
							// Server slot numbers are mapped to client slot positions before
							// storing. The j loop reads one player entry for every index up to
							// TEAM_LIMIT_COUNT.
							int slot = TeamManagingMain.GetPlayerClientSlotIndex( cRecvPacket.m_cDeckPlayerList[i].m_PlayerList[j].m_nSlot );

							GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].PlayerCardID[slot] = cRecvPacket.m_cDeckPlayerList[i].m_PlayerList[j].m_tBaseCard.m_nUniqueID;
						}
						
						// The leader comes from the deck-player list, while the set deck, manager
						// set deck, formation and name come from m_cDeckList at the same index i.
						GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].LeaderPlayerCardID = cRecvPacket.m_cDeckPlayerList[i].m_RepresentPlayerUniqueID;
						GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].SetDeckIndex = cRecvPacket.m_cDeckList[i].m_SetDeck;
						GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].ManagerSetDeckIndex = cRecvPacket.m_cDeckList[i].m_SubSetDeck;
						GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].nFormationIndex = cRecvPacket.m_cDeckList[i].m_Formation;
						GameManager.Instance.MyTeamCardDeckList_forTeamManaging[i].DeckName = cRecvPacket.m_cDeckList[i].m_DeckName;
					}
				}
				else
				{
					GameManager.Instance.myManagerDeckFormationIndex.v = cRecvPacket.m_UserData.m_nFormationIndex;
					GameManager.Instance.mySetDeckIndex.v = cRecvPacket.m_UserData.m_nSetDeckIndex;
					GameManager.Instance.myManagerSetDeckIndex.v = cRecvPacket.m_UserData.m_nManagerSetDeckIndex;
				}
				// UpdateMyMultiDeck runs after both the non-empty and the empty deck-list
				// branches.
				GameManager.Instance.UpdateMyMultiDeck();
			}
			else
			{
				// With no deck list at all, the single-deck path runs. UpdateMyDeck is called
				// first, and the deck-0 entry is then filled from myCardDeckId.
				GameManager.Instance.UpdateMyDeck();

				GameManager.Instance.MyTeamCardDeckList_forTeamManaging[0].PlayerCardID = new long[(int)GameManager.TEAM_LIMIT_COUNT];
				
				// The first TEAM_LIMIT_COUNT-1 slots are copied from myCardDeckId. Index 11 is
				// then set separately to the manager deck ID.
				for(int i=0; i<((int)GameManager.TEAM_LIMIT_COUNT)-1; ++i)
				{
					GameManager.Instance.MyTeamCardDeckList_forTeamManaging[0].PlayerCardID[i] = GameManager.Instance.myCardDeckId[i];
				}
				GameManager.Instance.MyTeamCardDeckList_forTeamManaging[0].PlayerCardID[11] = GameManager.Instance.myManagerDeckId.v;
				GameManager.Instance.MyTeamCardDeckList_forTeamManaging[0].LeaderPlayerCardID = cRecvPacket.m_UserData.m_nRepresentPlayerUniqueID;
				GameManager.Instance.SetRepresentPlayer(cRecvPacket.m_UserData.m_nRepresentPlayerUniqueID);
				GameManager.Instance.myManagerDeckFormationIndex.v = cRecvPacket.m_UserData.m_nFormationIndex;
				GameManager.Instance.mySetDeckIndex.v = cRecvPacket.m_UserData.m_nSetDeckIndex;
				GameManager.Instance.myManagerSetDeckIndex.v = cRecvPacket.m_UserData.m_nManagerSetDeckIndex;
			}
			
			
			// The server's multi-set-deck codes are appended to the existing list. The list is not
			// cleared first.
			GameManager.Instance.MyActiveMultiSetDeckCodeList.AddRange(cRecvPacket.m_MultiSetDeckList);
			GameManager.Instance.myCombineMileage.v = cRecvPacket.m_UserData.m_nCombineMileage;
			// Combine mileage is capped at 1000. For example, a server value of 1250 is stored as
			// 1000, while 800 is kept as is.
			if (GameManager.Instance.myCombineMileage.v > 1000)
			{
				GameManager.Instance.myCombineMileage.v = 1000;
			}

			// 오늘 날짜와 서버에서 받은 날짜 비교 후 플레이어팩 열림 여부 설정
			GameManager.Instance.checkReceiveTodayPlayerPack = (cRecvPacket.m_UserData.m_tTodayPackOpenDate == todayTime) ? false : true;
			
			// The flag is true unless the server's open date equals todayTime exactly. todayTime
			// was reset to midnight earlier, so a pack opened today must be recorded at 00:00:00
			// to count as already received.
			Tutorial.Category tutoCategory = Tutorial.Category.UNKNOWN;
			
			foreach(ChaGuPacketLib.PktStruct.TUTORIAL_INFO tutorialInfo in cRecvPacket.m_cTutorialInfoList)
			{
				// Each tutorial entry is looked up by number, and entries with no matching reward
				// are skipped. The category comes from the reward's tutorialNo, not directly from
				// m_nNo.
				GameManager.TutorialReward reward = GameManager.Instance.GetTutorialReward(tutorialInfo.m_nNo);
				
					if (reward != null)
					{
						tutoCategory = (Tutorial.Category)reward.tutorialNo;
						
						// A reward that has not been received yet sets the property to 0. Any
						// other reward flag sets it to -1.
						int completeFlag = (tutorialInfo.m_nRewardFlag == (int)Tutorial.RewardInfo.NOT_RECEIVED) ? 0 : -1;
						TutorialManager.Instance.SetProperty(tutoCategory, completeFlag);
					}
			}
			// DumpProperties runs once, after every tutorial property has been set.
			TutorialManager.Instance.DumpProperties();
			// receiveMyTeamInfo is set only on the success path. It is raised just before the
			// success callback, so callback handlers see the fully loaded state.
			GameManager.Instance.receiveMyTeamInfo = true;
			ProcessCallBack(CallBackType.MY_INFO, true, (int)NetManager.CallBackReturnCode.RECV);
		}
		else if( cRecvPacket.m_nResult == WebResMyTeam.Fail )
		{
			// A Fail result reports CHECK_TEAM. Nothing after the null check has written to
			// GameManager on this path.
			ProcessCallBack(CallBackType.MY_INFO, false, (int)WebErrorCode.CHECK_TEAM);	
		}	
	}
}
