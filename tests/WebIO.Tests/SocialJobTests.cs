// The lobby's social and side jobs (mini game, live battle, collabo, mail, friends, chat, missions, bingo,
// attendance, events, rankings, tutorial, options): each entry request as its screen sends it, through
// WebClient to the game server stand-in and back through CheckResult to the callback, and one effect of the
// result handler. The stand-in answers result 0 with zero values and empty lists, so an effect shows as a
// value the handler replaced or a list it cleared.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Xunit;

namespace WebIO.Tests
{
	public class SocialJobTests : Client, IClassFixture<ServerFixture>
	{
		readonly NetManager m_Net;

		public SocialJobTests(ServerFixture server)
		{
			m_Net = NewNetManager(server.Url);
			// As StartupScene.Awake: the session brings the SDK's controller, which the log manager asks
			// for the game code when a result handler logs a purchase or a reward.
			NMSession.CreateSession();
		}

		// Sends a request with a callback that keeps what it is given, and runs frames until it is called.
		static (bool, int) Send(Action<NetManager.CallBackFunc> request)
		{
			(bool, int)? got = null;
			request((bSuccess, resultValue) => got = (bSuccess, resultValue));
			Assert.True(RunUntil(() => got != null));
			return got.Value;
		}

		[Fact]
		public void MiniGame_Start_TakesTheFinalGoldFromTheServer()
		{
			GameManager gm = GameManager.Instance;
			gm.myGold.v = 1200;
			// as MiniGameLobbyMain's start button, with no boost item chosen
			Assert.Equal((true, 1), Send(cb => m_Net.StartMiniGameRequest(cb, 7, 100, new bool[4], gm.myMiniGameRandomItem[0], gm.myMiniGameRandomItem[1])));
			Assert.Equal(0, gm.myGold.v);
		}

		[Fact]
		public void MiniGame_LastWeekRanking_FillsTheRankPopupsFieldsAndEndsTheWait()
		{
			GameManager gm = GameManager.Instance;
			gm.LastMiniGameFriendRankRequestDate = DateTime.MinValue;      // last week's reward is due
			var reply = new ChaGuPacketLib.WebResLastFriendMiniGameResult
			{
				m_cMiniGameRankInfoList = new List<ChaGuPacketLib.PktStruct.RewardRankInfo> { new ChaGuPacketLib.PktStruct.RewardRankInfo { m_nRank = 1, m_nWinPoint = 90, m_nEmblem = 4, m_sPubID = "friend" } },
				m_tMyRankInfo = new ChaGuPacketLib.PktStruct.RewardRankInfo { m_nRank = 2, m_nWinPoint = 70 },
				m_tRewardItem = new ChaGuPacketLib.PktStruct.REWARD_ITEM(0, 300001, 3),
			};
			using (var web = new Responder(Sealed(reply)))
			{
				NewNetManager(web.Url);
				// the lobby without its scene (no Start or Update), and a rank panel without its rows
				// (no Awake), dragged above its top, where the refresh that ends the callback draws nothing
				var lobby = new UnityEngine.GameObject("MiniGameLobbyMain").AddComponent<MiniGameLobbyMain>();
				lobby.enabled = false;
				var panel = new UnityEngine.GameObject("RankPanel");
				panel.SetActive(false);
				lobby.RankPanelScript = panel.AddComponent<RankPanel>();
				lobby.RankPanelScript.friendDraggablePanel = panel.AddComponent<UIDraggablePanel>();
				panel.transform.localPosition = new UnityEngine.Vector3(0, -200, 0);

				lobby.SendMessage("CheckLastWeekRanking");     // as its Start
				Assert.True(lobby.bWaitServerReceive);
				Assert.True(RunUntil(() => !lobby.bWaitServerReceive));
				UnityEngine.Object.DestroyImmediate(lobby.gameObject);
				UnityEngine.Object.DestroyImmediate(panel);
			}
			var got = Assert.Single(gm.myFriendMinigameResultInfoList);
			Assert.Equal((1, 90, 4, "friend"), (got.rank, got.winPoint, got.emblemIndex, got.kakaoId));
			Assert.Equal((2, 70), (gm.myFriendMinigameResultMyRank, gm.myFriendMinigameResultMyWinPoint));
			Assert.Equal((300001, 3), (gm.myFriendMinigameRewardItemCode, gm.myFriendMinigameRewardItemRemainCount));
		}

		[Fact]
		public void LiveBattle_Start_TakesTheTicketCountFromTheServer()
		{
			GameManager.Instance.myMultiGameTicketCount.v = 3;
			// as MultiGameManager on the room's "playgame" command, as the room master
			Assert.Equal((true, 1), Send(cb => m_Net.LiveBattleStartRequest(cb, 5, 0, true, "enemy")));
			Assert.Equal(0, GameManager.Instance.myMultiGameTicketCount.v);
		}

		[Fact]
		public void MonsterCollabo_Start_ClearsTheChosenRandomItems()
		{
			GameManager gm = GameManager.Instance;
			gm.mySingleLeagueRandomItem[0] = 300001;
			// as MonsterCollaboMenu.StartGame
			Assert.Equal((true, 1), Send(cb => m_Net.MonsterCollaboStartGameRequest(cb, 1, 2, new bool[4])));
			Assert.Equal(0, gm.mySingleLeagueRandomItem[0]);
		}

		[Fact]
		public void MailBox_Load_RebuildsTheMailList()
		{
			GameManager.Instance.mailInfoList.Add(new GameManager.MailInfo());
			// as MailBoxPanel when the list is to be fetched again
			Assert.Equal((true, 1), Send(cb => m_Net.LoadPostBoxRequest(cb)));
			Assert.Empty(GameManager.Instance.mailInfoList);
		}

		[Theory]
		[InlineData(1)]
		[InlineData(2)]
		public void MailBox_ReturnPointsPrompt_NamesAQueuedFriendWhoDoesNotPlay(int answerType)
		{
			GameManager gm = GameManager.Instance;
			gm.configSocialAnswerType = answerType;
			KakaoFriends.Instance.nonAppFriends["outsider"] = new KakaoFriends.Friend { nickname = "Mina" };
			// the panel without its scene, with the one popup the prompt opens
			var panel = new UnityEngine.GameObject("MailBoxPanel").AddComponent<MailBoxPanel>();
			panel.enabled = false;
			panel.popupPanelObj1 = new UnityEngine.GameObject("Popup1");
			panel.popupPanel1_Label = panel.popupPanelObj1.AddComponent<UILabel>();
			panel.popupPanel1_OkButton = panel.popupPanelObj1.AddComponent<UIButton>();
			panel.popupPanel1_CancelButton = panel.popupPanelObj1.AddComponent<UIButton>();
			panel.popupPanel1_OkButtonParentObj = panel.popupPanelObj1;
			// as after claiming that friend's social point mail, OK pressed on the claim result
			var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			((List<string>)typeof(MailBoxPanel).GetField("sendSocialPointFriendList", flags).GetValue(panel)).Add("outsider");
			typeof(MailBoxPanel).GetField("continueSocialWarningPopup1", flags).SetValue(panel, true);
			panel.SendMessage("ClickPopup1OkButton");

			KakaoFriends.Instance.nonAppFriends.Remove("outsider");
			gm.configSocialAnswerType = 1;
			Assert.True(panel.popupPanelObj1.activeSelf);     // the prompt opened (no text table is loaded to read)
			UnityEngine.Object.DestroyImmediate(panel.popupPanelObj1);
			UnityEngine.Object.DestroyImmediate(panel.gameObject);
		}

		[Fact]
		public void Friends_Info_DropsFriendsTheServerNoLongerLists()
		{
			GameManager.Instance.myIngameFriendList.Add(new GameManager.MyFriendInfo { kakaoId = "gone" });
			// as FriendCommunityPanel.RefreshInGameFriend's first request
			Assert.Equal((true, 1), Send(cb => m_Net.InGameFriendInfoRequest(cb, 1)));
			Assert.Empty(GameManager.Instance.myIngameFriendList);
		}

		[Fact]
		public void Chat_RegisterCache_ThenTheSocket_SignsInJoinsAndPumpsAMessage()
		{
			GameManager gm = GameManager.Instance;
			gm.registeredChattingCache = false;
			// as StartupScene's gate request: the flag ChattingManager waits for
			Assert.Equal((true, 1), Send(cb => m_Net.RegisterChattingCacheRequest(cb)));
			Assert.True(gm.registeredChattingCache);

			// the chat server stand-in, and what login and the team reply would have set
			int port = FreePort();
			var chat = new SocketServer("chat", new IPEndPoint(IPAddress.Loopback, port), new ChatRoom());
			chat.Start();
			m_Net.webClient.SaveRandK = "session";
			gm.receiveMyTeamInfo = true;
			ChattingManager mine = NewChat(port), other = NewChat(port);
			try
			{
				// each connects, signs in and joins the channel the sign-in reply names
				Assert.True(RunUntil(() => mine.isJoined && other.isJoined));
				other.SendChatMsg("hello");
				Assert.True(RunUntil(() => mine.messageHistory.Last.Value is ChattingManager.MessageChat));
				Assert.Equal("hello", mine.messageHistory.Last.Value.message);
			}
			finally
			{
				gm.receiveMyTeamInfo = false;
				m_Net.webClient.SaveRandK = string.Empty;
				UnityEngine.Object.DestroyImmediate(mine.gameObject);
				UnityEngine.Object.DestroyImmediate(other.gameObject);
				chat.Stop();
			}
		}

		[Fact]
		public void Chat_FirstConnectFails_ThenTheRetryConnectsOnceTheServerIsUp()
		{
			GameManager gm = GameManager.Instance;
			Assert.Equal((true, 1), Send(cb => m_Net.RegisterChattingCacheRequest(cb)));
			int port = FreePort();
			m_Net.webClient.SaveRandK = "session";
			gm.receiveMyTeamInfo = true;
			ChattingManager mine = NewChat(port);
			mine.retryDelay = 0f;
			bool failed = false;
			// as the chat screen, which is told how the connect went
			mine.callbackFunc[(int)ChattingManager.CallBackType.CONNECT] = (success, value) => failed |= !success;
			var chat = new SocketServer("chat", new IPEndPoint(IPAddress.Loopback, port), new ChatRoom());
			try
			{
				// nothing listens on the port yet, then the chat server comes up
				Assert.True(RunUntil(() => failed));
				chat.Start();
				Assert.True(RunUntil(() => mine.isJoined));
			}
			finally
			{
				gm.receiveMyTeamInfo = false;
				m_Net.webClient.SaveRandK = string.Empty;
				UnityEngine.Object.DestroyImmediate(mine.gameObject);
				chat.Stop();
			}
		}

		// A chat manager whose server list names the chat server stand-in, as <chattingserveraddress> would.
		static ChattingManager NewChat(int port)
		{
			var chat = new UnityEngine.GameObject("ChattingManager").AddComponent<ChattingManager>();
			chat.serverList.Add(new KeyValuePair<string, string>("127.0.0.1", port.ToString()));
			return chat;
		}

		[Fact]
		public void Missions_Info_ClearsTheOldMissions()
		{
			MissionManager.Instance.dayMissionList.Add(new MissionManager.MyMissionInfo());
			// as StartupScene's gate request
			Assert.Equal((true, 1), Send(cb => m_Net.MissionInfoRequest(cb)));
			Assert.Empty(MissionManager.Instance.dayMissionList);
		}

		[Fact]
		public void Missions_ClearedWhileADayRefreshWaits_TheNextDaysRefreshIsStillSent()
		{
			MissionManager mm = MissionManager.Instance;
			var reply = new ChaGuPacketLib.WebResRefreshDailyMissioin { m_cDailyMissionStateList = new List<ChaGuPacketLib.PktStruct.MISSION_STATE>() };
			using (var web = new Responder(null, Sealed(reply)))
			{
				NewNetManager(web.Url);
				// a day mission of an earlier day: MissionManager.Update asks for the refresh, never answered
				mm.dayMissionDate = DateTime.MinValue;
				mm.lastDayRefreshRequestDate = DateTime.MinValue;
				mm.dayMissionList.Add(new MissionManager.MyMissionInfo());
				Assert.True(RunUntil(() => web.Count == 1));

				// as GameManager.GotoFirstSceneByNetworkError; then signed in again, a minute later
				mm.ClearAllMission();
				NetManager.Instance.GotoFirstSceneByNetworkError();
				mm.dayMissionList.Add(new MissionManager.MyMissionInfo());
				mm.lastDayRefreshRequestDate = DateTime.MinValue;
				Assert.True(RunUntil(() => web.Count == 2 && !mm.bWaitRefreshDayMission));
			}
			mm.ClearAllMission();
		}

		[Fact]
		public void Missions_ACompleteTheServerRefuses_LeavesTheQueueIdle()
		{
			MissionManager mm = MissionManager.Instance;
			// the server's 1501 refusal, which CheckResult hands to the callback as a failure
			var refused = new ChaGuPacketLib.WebResCompleteMission { m_nResult = PacketLib.WebResultBase.Fail, m_nResKey = 1501 };
			using (var web = new Responder(Sealed(refused)))
			{
				NewNetManager(web.Url);
				// a day mission with no conditions is complete at once
				mm.dayMissionList.Add(new MissionManager.MyMissionInfo { missionTable = new GameManager.MissionTable() });
				mm.CheckCompleteAllMission();

				Assert.True(RunUntil(() => web.Count == 1 && !mm.IsWaitServerResult()));
			}
			mm.ClearAllMission();
		}

		[Fact]
		public void Achievements_Open_ShowsAnOngoingAchievementsProgress()
		{
			MissionManager mm = MissionManager.Instance;
			var table = new GameManager.MissionTable { missionCondition = new[] { 7 }, missionConditionCount = new[] { 10 } };
			var mission = new MissionManager.MyMissionInfo { missionTable = table };
			mission.conditionInfoMap[7] = 3;
			mm.achievementMissionList.Add(mission);
			// the popup without its scene, and the one row its prefab (not shipped) would have given
			var popup = new UnityEngine.GameObject("AchievementPopup").AddComponent<AchievementPopup>();
			popup.grid = popup.gameObject.AddComponent<UIGrid>();
			var row = new UnityEngine.GameObject("Row").AddComponent<AchievementPopup_ListItem>();
			Func<UILabel> label = () => row.gameObject.AddComponent<UILabel>();
			(row.title_label, row.description_label) = (new[] { label(), label() }, new[] { label(), label() });
			(row.rewardCnt_lable, row.onGoingCnt, row.icon) = (label(), label(), new UnityEngine.GameObject().AddComponent<UISprite>());
			(row.cover_obj, row.textType1_obj, row.textType2_obj) = (new UnityEngine.GameObject(), new UnityEngine.GameObject(), new UnityEngine.GameObject());
			(row.onGoing_obj, row.getReward_obj, row.complete_obj) = (new UnityEngine.GameObject(), new UnityEngine.GameObject(), new UnityEngine.GameObject());
			var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			((List<AchievementPopup_ListItem>)typeof(AchievementPopup).GetField("itemList", flags).GetValue(popup)).Add(row);

			popup.SendMessage("SetScrollInfo");     // as Open
			mm.ClearAllMission();
			Assert.Equal("(3/10)", row.onGoingCnt.text);
			UnityEngine.Object.DestroyImmediate(row.gameObject);
			UnityEngine.Object.DestroyImmediate(popup.gameObject);
		}

		[Fact]
		public void Achievements_ARewardTheServerRefuses_LiftsTheLoadingCover()
		{
			MissionManager mm = MissionManager.Instance;
			// the server's 1501 refusal, the failure CheckResult hands to the callback (others are resent)
			var refused = new ChaGuPacketLib.WebResMissionReward { m_nResult = PacketLib.WebResultBase.Fail, m_nResKey = 1501 };
			using (var web = new Responder(Sealed(refused)))
			{
				NewNetManager(web.Url);
				// a finished achievement whose reward is not yet claimed, and the popup without its scene
				mm.achievementMissionList.Add(new MissionManager.MyMissionInfo { missionState = 1, missionTable = new GameManager.MissionTable() });
				var popup = new UnityEngine.GameObject("AchievementPopup").AddComponent<AchievementPopup>();
				popup.loadingCoverObj = new UnityEngine.GameObject("LoadingCover");

				popup.GetReward(0);     // as the row's reward button
				Assert.True(RunUntil(() => web.Count == 1 && !popup.loadingCoverObj.activeSelf));
				UnityEngine.Object.DestroyImmediate(popup.loadingCoverObj);
				UnityEngine.Object.DestroyImmediate(popup.gameObject);
			}
			mm.ClearAllMission();
		}

		[Fact]
		public void SpecialMode_TicketRequestTheServerRefuses_EndsTheMapsWait()
		{
			var refused = new ChaGuPacketLib.WebResRequestSpecialModeTicket { m_nResult = PacketLib.WebResultBase.Fail, m_nResKey = 1501 };
			using (var web = new Responder(Sealed(refused)))
			{
				NewNetManager(web.Url);
				// the map without its scene (no Start), and a friend row
				var map = new UnityEngine.GameObject("SpecialModeMap").AddComponent<SpecialModeMap>();
				map.enabled = false;
				map.waitingPanel = new UnityEngine.GameObject("Waiting");
				GameManager.Instance.specialModeMapInstance = map;
				var row = map.gameObject.AddComponent<FacebookFriendPlayer>();

				row.Send_RequestTicket("friend");
				Assert.True(RunUntil(() => web.Count == 1 && !map.waitingPanel.activeSelf));
				GameManager.Instance.specialModeMapInstance = null;
				UnityEngine.Object.DestroyImmediate(map.waitingPanel);
				UnityEngine.Object.DestroyImmediate(map.gameObject);
			}
		}

		[Fact]
		public void Bingo_Fetch_RebuildsTheBoard()
		{
			GameManager.Instance.bingoSlotMap[9] = 1;
			// as MainLobby when the board is a week old
			Assert.Equal((true, 1), Send(cb => m_Net.FetchBingoInfoRequest(cb)));
			Assert.Empty(GameManager.Instance.bingoSlotMap);
		}

		[Fact]
		public void Attendance_MonthlyCheck_TakesTheDayFromTheServer()
		{
			GameManager.Instance.attendanceDay = 5;
			// as GameManager.EnterToMainLobby's wait
			Assert.Equal((true, 1), Send(cb => m_Net.CheckMonthlyAttendanceRequest(cb)));
			Assert.Equal(0, GameManager.Instance.attendanceDay);
		}

		[Fact]
		public void Events_AllEventRecord_StampsTheUpdateTime()
		{
			GameManager.Instance.m_cLastEventUpdateTime = DateTime.MinValue;
			// as MainLobby when the event list is 20 minutes old
			Assert.Equal((true, 1), Send(cb => m_Net.AllEventRecordRequest(cb)));
			Assert.NotEqual(DateTime.MinValue, GameManager.Instance.m_cLastEventUpdateTime);
		}

		[Fact]
		public void Rankings_RegisterGoesThrough_ButTheRankingServiceAnswersFailure()
		{
			// as TeamCreateMain's registration, then StartupScene's world ranking fetch
			Assert.Equal((true, 1), Send(cb => m_Net.RegisterRankingRequest(cb, true, true)));

			GameManager.Instance.goldenGoalMyRanking = 7;
			(bool, int)? got = null;
			RankingManager.Instance.FetchGoldengoalGlobalRankingInfo((success, code, message) => got = (success, code));
			Assert.Equal((false, -1), got);
			Assert.Equal(7, GameManager.Instance.goldenGoalMyRanking);    // a failure leaves the rank as it was
		}

		[Fact]
		public void Tutorial_Request_ReachesTheScreensCallback()
		{
			TutorialManager tutorial = TutorialManager.Instance;
			tutorial.SetProperty(Tutorial.Category.EVENT_MISSION, 1);
			// as MainLobby launching the event-mission tutorial, with its callback
			Assert.Equal((true, 1), Send(cb => m_Net.TutorialRequest((s, v) => { tutorial.SetProperty(Tutorial.Category.EVENT_MISSION, -1); cb(s, v); }, (int)Tutorial.Reward.EVENT_MISSION, 0)));
			Assert.Equal(-1, tutorial.GetProperty(Tutorial.Category.EVENT_MISSION));
		}

		// A category mid-step (1) when all are completed is sent too, and ends completed.
		[Fact]
		public void Tutorial_CompleteAll_SendsACategoryThatWasMidStep()
		{
			TutorialManager tutorial = TutorialManager.Instance;
			tutorial.SkipAllTutorial();
			tutorial.SetProperty(Tutorial.Category.MISSION, 1);
			// the reward table ships empty: the mission's row, as the table would give it
			GameManager.Instance.tutorialRewardMap[(int)Tutorial.Reward.MISSION] = new GameManager.TutorialReward { no = (int)Tutorial.Reward.MISSION, tutorialNo = (int)Tutorial.Category.MISSION };
			bool done = false;
			tutorial.MakeAllTutorialComplete(() => done = true);
			Assert.True(RunUntil(() => done));
			GameManager.Instance.tutorialRewardMap.Remove((int)Tutorial.Reward.MISSION);
			Assert.Equal(-1, tutorial.GetProperty(Tutorial.Category.MISSION));
		}

		[Fact]
		public void Options_ChangeState_TakesTheServersValues()
		{
			// as OptionPanel's "public profile image: on"
			GameManager.Instance.gameOption.publicKakaoProfileImage = true;
			Assert.Equal((true, 1), Send(cb => m_Net.ChangeOptionStateRequest(cb)));
			Assert.False(GameManager.Instance.gameOption.publicKakaoProfileImage);
		}
	}
}
