/*
 * Each test drives one shop or game-mode request through NetManager, either to the shared server
 * fixture or to a Responder that serves sealed replies in order, then runs frames with RunUntil
 * until the callback fires. It asserts the (success, value) pair and one GameManager field that
 * the result handler overwrote. GameManager.Instance is one object shared by every test, so a test
 * seeds a field with a non-zero value before the call, and an asserted zero proves the handler
 * replaced it. Tests that add rows or objects to that shared state remove or destroy them before
 * or after asserting. m_Calls gathers callbacks per test, and Answer reads the first one.
 */
using System;
using System.Collections.Generic;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;
using DraveLio.IAP;
using PacketLib;
using Xunit;

namespace WebIO.Tests
{
	// The shop and the game modes: each job's entry request as its screen sends it, through WebClient to the
	// game server stand-in (result 0, empty lists), and back through its result handler to the callback.
	public class ModeJobTests : Client, IClassFixture<ServerFixture>
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so this NetManager and m_Calls start fresh
		/// every time, while m_Gm does not.
		/// </summary>
		readonly NetManager m_Net;
		/// <summary>
		/// This singleton keeps its state between tests, which is why tests seed values and clean
		/// up.
		/// </summary>
		readonly GameManager m_Gm = GameManager.Instance;
		/// <summary>
		/// Every callback is kept in arrival order, so tests can check with Assert.Single that no
		/// second callback came.
		/// </summary>
		readonly List<(bool, int)> m_Calls = new List<(bool, int)>();

		public ModeJobTests(ServerFixture server)
		{
			m_Net = NewNetManager(server.Url);
			NMSession.CreateSession();      // the SDK's controller, as the start path makes it: game logs go through it
		}

		/// <summary>
		/// This has the (bool, int) shape of NetManager.CallBackFunc, so it can be passed straight
		/// to any request.
		/// </summary>
		void Callback(bool bSuccess, int resultValue)
		{
			m_Calls.Add((bSuccess, resultValue));
		}

		// The first callback, once the reply is in.
		(bool, int) Answer()
		{
			// When RunUntil gives up it returns false, and the assertion fails the test here
			// instead of indexing an empty list.
			Assert.True(RunUntil(() => m_Calls.Count > 0));
			// Only the first callback is returned; tests that must rule out a second one check
			// m_Calls themselves.
			return m_Calls[0];
		}

		[Fact]
		public void Shop_BuyItem_TakesTheServersFinalBalances()
		{
			// the shop table ships empty: one gold-paid row, as the table would give it
			m_Gm.shopMap[9001] = new GameManager.Shop { index = 9001, payType = GameManager.Shop.PAY_TYPE.GOLD, basePrice = 300, product_id = "none" };
			// The request passes this selected index, so it has to name the row just added.
			m_Gm.nShopSelected_RealBuyingItemIndex = 9001;
			// Starting at 500 with a price of 300, a local deduction would leave 200. The asserted
			// 0 can only come from the server's reply.
			m_Gm.myGold.v = 500;
			m_Net.BuyItemRequest(Callback, m_Gm.nShopSelected_RealBuyingItemIndex, 0);

			(bool, int) answer = Answer();
			// The row is removed before asserting, so a failed assertion cannot leave it in the
			// shared map.
			m_Gm.shopMap.Remove(9001);
			Assert.Equal((true, 1), answer);
			Assert.Equal(0, (int)m_Gm.myGold.v);          // the server's final gold
		}

		[Fact]
		public void Shop_RealCashPurchase_TheUnpaidStoreAnswerReachesTheShopAndNothingIsVerified()
		{
			RavenManager raven = RavenManager.Instance;
			// BuyItem depends on the IAP object this call creates.
			raven.CreateIAP();                 // as StartupScene does
			var got = new List<(bool, int)>();
			raven.BuyItem("cash_item", string.Empty, 169, (ok, value, text) => got.Add((ok, value)));

			Assert.True(RunUntil(() => got.Count > 0));
			Assert.Equal((false, IAPResult.RESULT_USER_CANCELED), got[0]);
			// Once the answer arrives, the purchase no longer counts as pending.
			Assert.False(raven.waitPurchase);
			Assert.Empty(raven.purchaseList);              // no receipt went to the verify step
		}

		[Fact]
		public void Shop_LuckyBoxInfo_RefreshesTheDaysCounts()
		{
			// Seeded to 3, so reading 0 shows the handler took the server's count.
			m_Gm.luckyBox_openCount = 3;
			m_Net.LuckyBoxInfo_Request(Callback);

			Assert.Equal((true, 1), Answer());
			Assert.Equal(0, m_Gm.luckyBox_openCount);
		}

		[Fact]
		public void Shop_TimeBoxOpen_KeepsTheReward()
		{
			m_Gm.timeBoxOpen_rewardItemCode = 5;
			m_Net.TimeBoxOpen_Request(Callback);

			Assert.Equal((true, 1), Answer());
			Assert.Equal(0, m_Gm.timeBoxOpen_rewardItemCode);
		}

		[Fact]
		public void Shop_OpenItemPack_AGoldItemLeavesTheTicketCount()
		{
			// The reply holds a single gold card worth 300 and a final gold of 800. The ticket
			// count is seeded to 2 and must stay 2.
			var reply = new WebResOpenItemPack { m_cItemCardList = new List<ITEM_CARD> { new ITEM_CARD(GameManager.BaseItemCard.itemGoldCardCode, 300) }, m_nFinalGold = 800 };
			m_Gm.mySpecialModeTicket.v = 2;
			// Disposing the Responder stops it once the reply has been answered.
			using (var web = new Responder(Sealed(reply)))
			{
				// This throwaway NetManager points at the Responder, but it still reports to this
				// test's Callback.
				NewNetManager(web.Url).OpenItemPackRequest(Callback, 10001);

				Assert.Equal((true, 1), Answer());
			}
			Assert.Equal(800, (int)m_Gm.myGold.v);
			Assert.Equal(2, m_Gm.mySpecialModeTicket.v);
		}

		[Fact]
		public void Shop_OpenTodayPack_AnswersNoAtOnceAndSendsNothing()
		{
			// The serial is read before the call. Finding the same serial afterwards shows
			// WebClient sent nothing.
			byte serial = m_Net.webClient.SerialByte;
			m_Net.OpenTodayPackRequest(Callback);

			// No RunUntil is needed, because the answer is already there once the call returns;
			// Assert.Single also proves it came exactly once.
			Assert.Equal((false, 0), Assert.Single(m_Calls));
			Assert.Equal(serial, m_Net.webClient.SerialByte);
		}

		[Fact]
		public void Shop_AllEventRecord_KeepsTheCashItemPaymentEvents()
		{
			var reply = new WebResEventInfo { m_nResult = WebResultBase.Success,
				m_cCashItemPaymentEventList = new List<EVENT_INFO.CASH_ITEM_PAYMENT> { new EVENT_INFO.CASH_ITEM_PAYMENT { m_nShopIndex = 9001 } } };
			using (var web = new Responder(Sealed(reply)))
			{
				NewNetManager(web.Url).AllEventRecordRequest(Callback);

				Assert.Equal((true, 1), Answer());
				Assert.Equal(9001, Assert.Single(m_Gm.m_cCashItemPaymentEventList).m_nShopIndex);
			}
		}

		[Fact]
		public void CardBook_OwnershipList_UploadsTheClientsCodesWhenTheServerHasNone()
		{
			// The map is cleared and one code is added, so the client has a single code to upload
			// while the server holds none.
			m_Gm.OwnershipCardCodeMap.Clear();
			m_Gm.AddOwnershipCardCode(101);
			m_Net.CardBookOwnershipListRequest(Callback);

			Assert.Equal((true, 1), Answer());
			Assert.True(RunUntil(() => m_Net.webClient.SerialByte == 3));   // the upload went out and was answered
		}

		[Fact]
		public void Scouting_ScoutInfo_TakesTheServersScouts()
		{
			m_Gm.m_nScouterCount = 3;
			m_Net.ScoutInfo(Callback);

			Assert.Equal((true, 1), Answer());
			Assert.Equal(0, (int)m_Gm.m_nScouterCount);
		}

		[Fact]
		public void Scouting_ScoutInfo_AFailReplyIsSentAgain_AndOnlyTheAnswersSuccessIsCalledBack()
		{
			// The first reply fails, so the request is sent again. The second reply keeps the
			// default result and carries 2 scouts.
			var fail = new WebResScoutInfo { m_nResult = WebResultBase.Fail };
			var answer = new WebResScoutInfo();
			answer.m_tScoutInfo.m_nScouterCount = 2;
			m_Gm.m_nScouterCount = 3;
			using (var web = new Responder(Sealed(fail), Sealed(answer)))
			{
				NewNetManager(web.Url).ScoutInfo(Callback);

				Assert.Equal((true, 1), Answer());
				Assert.Equal(2, m_Gm.m_nScouterCount);      // the second reply's, not the old scouts
				// The Responder served two requests, the original and the resend.
				Assert.Equal(2, web.Count);
				// The failed first reply never reached the callback.
				Assert.Single(m_Calls);
			}
		}

		[Fact]
		public void SingleLeague_StartSinglePlay_UsesUpTheRandomItems()
		{
			m_Gm.mySingleLeagueRandomItem[0] = 7;
			// Four false flags mean no boost item was chosen.
			m_Net.SingleLeagueStartSinglePlayRequest(Callback, new bool[4], m_Gm.GetMatchTeamIndex());

			Assert.Equal((true, 1), Answer());
			Assert.Equal(0, m_Gm.mySingleLeagueRandomItem[0]);
		}

		[Fact]
		public void SingleLeague_HistoryOpenedAfterTheGradeChanged_LeavesTheLastSeasonsRecordOutOfTheNewRow()
		{
			// The current grade is 2, while the finished season was grade 1, year 1. Its 9 wins
			// must not be counted in the grade-2 row.
			m_Gm.Set_Grade_Year_Round(2, 1, 1);          // as the lobby load after the season ended a grade lower
			m_Gm.myPreviousSingleLeagueGrade = 1;
			m_Gm.myPreviousSingleLeagueYear = 1;
			m_Gm.mySingleLeagueWin = 9;                  // that season's live record
			m_Gm.singleLeagueTeamHistoryList.Clear();
			m_Gm.singleLeagueTeamHistoryList.Add(new SLEAGUE_HISTORY_DATA { m_nLeagueGrade = 2, m_nLeagueYear = 1 });
			var grid = new UnityEngine.GameObject("Grid");
			grid.AddComponent<UIPanel>();

			// the row prefab has no file form here, so drawing stops at the first row, after the rows are filled
			Assert.Throws<ArgumentException>(() => grid.AddComponent<SingleLeagueHistoryInGrid>().InitItemLeagueHistory());
			// The grid is destroyed before the assertions, so a failure cannot leave it in the
			// scene.
			UnityEngine.Object.DestroyImmediate(grid);
			Assert.Equal(0, m_Gm.singleLeagueTeamHistoryList[0].m_nWinCount);
			// The shared history list is emptied for the tests that follow.
			m_Gm.singleLeagueTeamHistoryList.Clear();
		}

		[Fact]
		public void BattleLeague_CurrentGroupInfo_DatesTheTeamPowerRefresh()
		{
			// Starting from MinValue, a date within the last minute can only come from the
			// handler.
			m_Gm.lastGroupBattleTeamPowerRefreshDate = DateTime.MinValue;
			// as GameManager.EnterToBattleLeagueScene sends it
			m_Net.CurrentGroupLeagueInfoRequest((ok, value) => { Callback(ok, value); m_Gm.ResultCurrentGroupLeagueInfo(ok, value); });

			Assert.Equal((true, 1), Answer());
			Assert.True(m_Gm.lastGroupBattleTeamPowerRefreshDate > DateTime.Now.AddMinutes(-1));
		}

		[Fact]
		public void BattleLeague_RankingEntry_ShowsItsClassOnItsBadge()
		{
			var entry = new UnityEngine.GameObject("entry").AddComponent<BattleLeagueRankElement>();
			// The badge object, label and sprite are wired before rankClass is set, because
			// setting the class is what draws them.
			entry.rankClassObj = entry.gameObject;
			entry.classLabel = entry.gameObject.AddComponent<UILabel>();
			entry.classSprite = entry.gameObject.AddComponent<UISprite>();
			entry.rankClass = 7;

			// Class 7 must show "S" on the label and on the sprite's name.
			Assert.Equal(("S", "Spe_Player_Loan_Icon_S"), (entry.classLabel.text, entry.classSprite.spriteName));
			UnityEngine.Object.DestroyImmediate(entry.gameObject);
		}

		[Fact]
		public void BattleLeague_StartPopup_AFailedEnemyTeamInfoStillEndsTheStartWait()
		{
			// the popup without its scene; the wait and the handler are its own, as ResultStartGame uses them
			var popup = new UnityEngine.GameObject("StartPopup").AddComponent<StartPopup>();
			// The wait flag and the result handler are private, so they are reached through
			// reflection.
			var wait = typeof(StartPopup).GetField("waitEnemyTeamInfoForStart", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			var handler = (NetManager.CallBackFunc)Delegate.CreateDelegate(typeof(NetManager.CallBackFunc), popup, "ResultBattleTeamInfo");
			// This puts the popup in the state of waiting for the enemy team before the start.
			wait.SetValue(popup, true);
			// A fail reply carrying ResKey 1501, which the callback receives as (false, 9999)
			// instead of a resend.
			using (var web = new Responder(Sealed(new WebResDetailTeamInfo_V2 { m_nResult = WebResultBase.Fail, m_nResKey = 1501 })))
			{
				NewNetManager(web.Url).BattleTeamInfoRequest((ok, value) => { handler(ok, value); Callback(ok, value); }, "enemy", 1);

				Assert.Equal((false, 9999), Answer());      // the one fail that reaches the caller
			}
			Assert.False((bool)wait.GetValue(popup));      // DoStartGame goes on to the game scene
			UnityEngine.Object.DestroyImmediate(popup.gameObject);
		}

		[Fact]
		public void SpecialMode_Info_IsReceivedOnce()
		{
			// Starting false, so a true afterwards can only come from the handler.
			m_Gm.bSpecialModeInfoReceived = false;
			m_Net.SpecialModeInfoRequest(Callback);

			Assert.Equal((true, 1), Answer());
			Assert.True(m_Gm.bSpecialModeInfoReceived);
		}

		[Fact]
		public void Cup_ModeInfo_TakesTheSchedule()
		{
			m_Gm.cupmodeRound = 3;
			m_Net.CupModeInfo(Callback);

			Assert.Equal((true, 1), Answer());
			Assert.Equal(0, (int)m_Gm.cupmodeRound);
		}

		[Fact]
		public void Cup_ActEndBoast_ShowsAgainAfterTheBoastButtonHidIt()
		{
			var boast = new UnityEngine.GameObject("boast").AddComponent<ActEndBoast>();
			// ChangeAtlas_Sprite skips refilling an entry that is already set, so only the hiding
			// from ClickBoast is left to undo.
			boast.bSet = true;                  // already filled when it was first shown
			boast.ClickBoast();
			boast.ChangeAtlas_Sprite();

			Assert.True(boast.gameObject.activeSelf);
			UnityEngine.Object.DestroyImmediate(boast.gameObject);
		}

		[Fact]
		public void WorldCup_Info_DatesTheInfoByTheServersTime()
		{
			m_Gm.worldcupLastInfoDate = DateTime.MinValue;
			m_Net.WorldcupInfoRequest(Callback);

			Assert.Equal((true, 1), Answer());
			Assert.True(m_Gm.worldcupLastInfoDate > DateTime.Now.AddMinutes(-1));
		}

		[Fact]
		public void GoldenGoal_PreStart_ResetsTheRun()
		{
			// The enemy power value is raised to 2, so reading 1 afterwards shows the pre-start
			// reset ran.
			m_Gm.goldenGoalEnemyPowerValue.v = 2f;
			m_Net.GoldenGoalPreStartRequest(Callback);

			Assert.Equal((true, 1), Answer());
			Assert.Equal(1f, m_Gm.goldenGoalEnemyPowerValue.v);
		}

		[Fact]
		public void GoldenGoal_Start_LeavesPlay()
		{
			m_Gm.gamePlay = true;
			// All 11 enemy slots get empty cards, because LeaveGamePlay reads them and the server
			// sends none.
			for (int i = 0; i < 11; i++)                    // the last match's enemy slots: the stand-in sends no cards
			{
				m_Gm.gamePlayEnemyTeamCardList[i] = new GameManager.PlayerInfo();
				m_Gm.gamePlayEnemyTeamCardList[i].ResetAllData();
				m_Gm.gamePlayEnemyTeamCardList[i].tableOriginCardInfo = new GameManager.PlayerCard();
			}
			// The flag array is sized to the league booster count and left all false, so no
			// booster is used.
			m_Net.GoldenGoalStartRequest(Callback, 0, new bool[GameManager.LeagueBoosterItemMaxTypeCount]);

			Assert.Equal((true, 1), Answer());
			Assert.False(m_Gm.gamePlay);                   // LeaveGamePlay ran past its reward slots
		}

		[Fact]
		public void SuperCup_Info_TakesTheRecord()
		{
			// Seeded to 3, so reading 0 shows the server's record replaced the old one.
			m_Gm.supercupMyWinCount.v = 3;
			m_Net.SupercupInfoRequest(Callback);

			Assert.Equal((true, 1), Answer());
			Assert.Equal(0, (int)m_Gm.supercupMyWinCount.v);
		}
	}
}
