using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace WebIO.Tests
{
	// The team jobs (team creation, the lobby, team management, card and item work): each entry request
	// goes out as its screen sends it, to the game server stand-in, and back through CheckResult to the
	// callback. The stand-in answers result 0 with zeros and empty lists, and unique ID 0 for a card.
	public class TeamJobTests : Client, IClassFixture<ServerFixture>, IDisposable
	{
		readonly NetManager m_Net;
		readonly List<(bool, int)> m_Calls = new List<(bool, int)>();
		readonly List<GameObject> m_Screens = new List<GameObject>();

		public TeamJobTests(ServerFixture server)
		{
			m_Net = NewNetManager(server.Url);
			NMSession.CreateSession();      // as StartupScene.Awake: the game log goes through its controller
		}

		public void Dispose()
		{
			foreach (GameObject go in m_Screens)
				UnityEngine.Object.DestroyImmediate(go);
			GameManager.Instance.myAllPlayerCardMap.Remove(0);
			GameManager.Instance.playerCardMap.Remove(0);
		}

		void Callback(bool bSuccess, int resultValue)
		{
			m_Calls.Add((bSuccess, resultValue));
		}

		// The screen's own callback, after noting what it was given.
		NetManager.CallBackFunc Then(NetManager.CallBackFunc screen)
		{
			return (bSuccess, resultValue) => { Callback(bSuccess, resultValue); screen(bSuccess, resultValue); };
		}

		bool Answered(int count = 1)
		{
			return RunUntil(() => m_Calls.Count >= count);
		}

		// A screen script without its scene: it gets no Awake, Start or Update, which reach for the scene's
		// objects. An active one (disabled) is what FindObjectOfType finds as the screen's Instance.
		T Screen<T>(bool active = false) where T : MonoBehaviour
		{
			var go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			m_Screens.Add(go);
			T screen = go.AddComponent<T>();
			screen.enabled = false;
			go.SetActive(active);
			return screen;
		}

		// One of my cards, under the unique ID the stand-in answers.
		static GameManager.PlayerInfo MyCard()
		{
			var card = new GameManager.PlayerInfo { uniqId = 0, level = 5, condition = 3, activePotentialIndex = 2 };
			card.tableOriginCardInfo = new GameManager.PlayerCard();
			GameManager.Instance.myAllPlayerCardMap[0] = card;
			return card;
		}

		[Fact]
		public void TeamCreate_SubmitTeamName_ChecksTheNameAndEnablesNext()
		{
			TeamCreateMain screen = Screen<TeamCreateMain>();
			screen.createTeamNameInput = screen.gameObject.AddComponent<UIInput>();
			screen.createTeamNameNextButton = screen.gameObject.AddComponent<UIButton>();
			screen.checkNameText = Screen<CheckNameText>(true);
			screen.createTeamNameNextButton.isEnabled = false;
			screen.createTeamNameInput.text = "abc12";

			screen.SubmitTeamName();

			Assert.Equal("ABC12", GameManager.Instance.myTeamName);       // kept in capitals
			Assert.True(RunUntil(() => screen.createTeamNameNextButton.isEnabled));
			Assert.False(screen.checkNameText.gameObject.activeSelf);
		}

		[Fact]
		public void TeamCreate_CreateTeamNameTakesTheNewKeyString_ThenCreateTeam()
		{
			m_Net.webClient.SaveRandK = "from login";
			m_Net.CreateTeamNameRequest(Callback, "ABC12");
			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
			Assert.Equal("", m_Net.webClient.SaveRandK);      // the stand-in's: no login session here

			m_Net.CreateTeamRequest(Callback, 1, 2, new int[11], new int[7], 3, 0.5f, 100);
			Assert.True(Answered(2));
			Assert.Equal((true, 1), m_Calls[1]);
		}

		[Fact]
		public void MainLobby_VipGrade_TakesTheServersVipInfo()
		{
			// The lobby's first request, TodaySpecialInfo, sends nothing: it answers failure at once.
			MainLobby lobby = Screen<MainLobby>();
			GameManager.Instance.VIPgrade.v = 3;

			NetManager.Instance.VIPmileageInfoRequest(Then(lobby.VIPmileageInfo_FromNet), 1);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
			Assert.Equal(0, GameManager.Instance.VIPgrade.v);
		}

		[Fact]
		public void TeamManaging_KeyPlayerRecord_MarksTheRecordsReceived()
		{
			TeamManagingMain screen = Screen<TeamManagingMain>(true);
			GameManager.Instance.bRecvRecordKeyPlayer = false;

			NetManager.Instance.KeyPlayerRecordRequest(Then(screen.NetKeyPlayerRecordResult));

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
			Assert.True(GameManager.Instance.bRecvRecordKeyPlayer);
		}

		[Fact]
		public void Tactics_Load_WithNoneSaved_AnswersTheLobbyGate()
		{
			// None saved (-1): nothing is applied, and the start's lobby gate waits for this success.
			m_Net.DetailTacticsLoadRequest(Callback);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
		}

		[Fact]
		public void Tactics_Save_SendsFivePresetNames_WhenTheTableHasNoPresetRows()
		{
			// The tactics table ships with no preset header rows.
			m_Net.DetailTacticsSaveRequest(Callback, 433);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
		}

		[Fact]
		public void CardLevelUp_TakesTheServersLevel()
		{
			GameManager.PlayerInfo card = MyCard();

			m_Net.PlayerCardLevelUpRequest(Callback, 0, card, new PlayerLevelUpScript.MaterialCardInfo[0], 0, 0, 0, 1, 100, 0);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
			Assert.Equal(0, card.level);
		}

		// A card sold or merged away meanwhile is not in my list when its reply comes: the screen is
		// still answered.
		[Fact]
		public void CardLevelUp_FailKey_ForACardNoLongerHeld_IsAnswered()
		{
			var reply = new ChaGuPacketLib.WebResLevelUpPlayerByExp { m_nResKey = ChaGuPacketLib.WebRes.ResInfo.E_LevelupFail, m_nUniqueID = 99 };
			using (var web = new Responder(Sealed(reply)))
			{
				NewNetManager(web.Url).PlayerCardLevelUpRequest(Callback, 99, MyCard(), new PlayerLevelUpScript.MaterialCardInfo[0], 0, 0, 0, 1, 100, 0);
				Assert.True(Answered());
			}
			Assert.Equal((true, -1), m_Calls[0]);
		}

		[Fact]
		public void CardLevelUp_ForACardNoLongerHeld_IsAnswered()
		{
			var card = new GameManager.PlayerInfo { uniqId = 0, tableOriginCardInfo = new GameManager.PlayerCard() };

			m_Net.PlayerCardLevelUpRequest(Callback, 0, card, new PlayerLevelUpScript.MaterialCardInfo[0], 0, 0, 0, 1, 100, 0);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
		}

		// A grade 6 card leveled with a grade 6 card of level 1: (0 + 1 + 10) * 3 / 7, floored to 4.7.
		[Fact]
		public void CardLevelUp_MaterialBonus_ForAGradeSixCard_IsComputed()
		{
			TeamManagingMain screen = Screen<TeamManagingMain>(true);

			Assert.Equal(4.7f, screen.GetCardLevelUpAddtionalSuccessPercent(6, new[] { 1 }, new[] { 6 }, 1));
		}

		// A grade 9 card goes to level 35; its exp row holds 30 levels, the rest read 0.
		[Fact]
		public void CardLevelUp_ExpForAGradeNineCardPastLevelThirty_IsRead()
		{
			TeamManagingMain screen = Screen<TeamManagingMain>(true);
			GameManager.Instance.levelupIndexMap["10star"] = new GameManager.LevelupIndexTable { index = "10star" };
			try
			{
				Assert.Equal(0, screen.GetLevelAllExp(31, 9));
			}
			finally
			{
				GameManager.Instance.levelupIndexMap.Remove("10star");
			}
		}

		[Fact]
		public void Redistribute_ForACardNoLongerHeld_IsAnswered()
		{
			var card = new GameManager.PlayerInfo { uniqId = 0, tableOriginCardInfo = new GameManager.PlayerCard() };

			m_Net.RedistributeAbilityRequest(Callback, card, 1, 0, 0, 0);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
		}

		// Confirming the gold redistribution popup with the manager changed in the lineup: it is no
		// leadership development, so it does not save the lineup first as one does.
		[Fact]
		public void UseGold_RedistributeConfirm_SendsNoLeadershipDevelopment()
		{
			MyCard();
			GameManager.Instance.myAllManagerCardMap[5] = new GameManager.ManagerInfo { tableOriginCardInfo = new GameManager.ManagerCardTable() };
			TeamManagingMain screen = Screen<TeamManagingMain>(true);
			screen.SelectionPlayerScript = Screen<SelectionplayerScript>();
			screen.SelectionPlayerScript.PlayerCardID = new long[12];
			screen.SelectionPlayerScript.PlayerCardID[11] = 5;
			typeof(SelectionplayerScript).GetField("PlayerSavedID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(screen.SelectionPlayerScript, new long[5, 12]);
			UseGoldPopup popup = Screen<UseGoldPopup>(true);
			popup.Explain_Label = popup.gameObject.AddComponent<UILabel>();
			try
			{
				using (var web = new Responder())
				{
					NewNetManager(web.Url);
					popup.OpenRedistributeAbility(1);
					popup.SendMessage("SubmitButtonDown");
					Assert.False(RunUntil(() => web.Count > 0, frames: 50));
				}
			}
			finally
			{
				GameManager.Instance.myAllManagerCardMap.Remove(5);
			}
		}

		[Fact]
		public void Combine_AddsTheNewCard()
		{
			GameManager.Instance.playerCardMap[0] = new GameManager.PlayerCard();    // the tables ship empty
			TeamManagingMain screen = Screen<TeamManagingMain>(true);
			screen.PlayerCombinePopupScript = Screen<PlayerCombinePopup>();

			m_Net.PlayerCardCombineRequest(Callback, new PlayerCombinePopup.MaterialCardData[0], 0, 0, 0);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
			Assert.NotNull(GameManager.Instance.GetMyPlayerCardInfo(0));
		}

		[Fact]
		public void Evolution_TakesTheServersFinalCash()
		{
			var card = new GameManager.PlayerInfo { uniqId = 7, tableOriginCardInfo = new GameManager.PlayerCard() };
			var material = new GameManager.PlayerInfo { uniqId = 8, tableOriginCardInfo = new GameManager.PlayerCard() };
			GameManager.Instance.myCash.v = 50;

			m_Net.PlayerCardGradeUpRequestByExp(Callback, 7, card, 8, material, new List<int>(), 1, 100, 0);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
			Assert.Equal(0, GameManager.Instance.myCash.v);
		}

		// Master evolution answered with the evolved card under a new unique ID, the old one gone: the
		// effect's result step shows the evolved card.
		[Fact]
		public void MasterEvolution_ResultStep_ShowsTheEvolvedCard()
		{
			MyCard();
			GameManager.Instance.EvolutionTableMap[900] = new GameManager.EvolutionTable();
			TeamManagingMain screen = Screen<TeamManagingMain>(true);
			screen.MultiSetDeckTooltipPanel[0] = Screen<MultiSetDeckTooltip>();
			MasterEvolutionPopup popup = Screen<MasterEvolutionPopup>(true);
			var card = Screen<CardBase>(true);
			foreach (var part in typeof(CardBase).GetFields())      // each part of the card on its own object
				if (part.FieldType.IsSubclassOf(typeof(Component)))
					part.SetValue(card, new GameObject(part.Name) { transform = { parent = card.transform } }.AddComponent(part.FieldType));
			var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			typeof(MasterEvolutionPopup).GetField("EvolutionPlayerCard", flags).SetValue(popup, card);
			typeof(MasterEvolutionPopup).GetField("MaterialPlayerCard", flags).SetValue(popup, new[] { Screen<CardBase>(), Screen<CardBase>() });
			typeof(MasterEvolutionPopup).GetField("EvolutionPlayerID", flags).SetValue(popup, 7L);
			typeof(MasterEvolutionPopup).GetField("EvolutionTableIndex", flags).SetValue(popup, 900);
			card.MyID = 7;
			try
			{
				popup.SetEvolutionResultData(0, 0);     // as the grade-up reply does
				popup.PlayEffect();
				Assert.True(RunUntil(() => card.MyID == 0, 0.5f, 20));
				Assert.True(card.gameObject.activeSelf);
			}
			finally
			{
				GameManager.Instance.EvolutionTableMap.Remove(900);
			}
		}

		[Fact]
		public void Potential_Update_SetsTheCardsActivePotential()
		{
			GameManager.PlayerInfo card = MyCard();

			m_Net.UpdatePotentialRequest(Callback, 0, 0, 0, 0, 1, card.activePotentialIndex, 100, false, 0);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
			Assert.Equal(0, card.activePotentialIndex);
		}

		[Fact]
		public void CardDetail_RecoverCondition_TakesTheServersCondition()
		{
			GameManager.PlayerInfo card = MyCard();

			m_Net.RecoverPlayerConditionRequest(Callback, 0, 0, card.condition, 1, 0, 0);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
			Assert.Equal(0, card.condition);
		}

		// A nation-or-club multi set of two codes, both met by the one slot whose eleven share nation 7
		// and club 8, while the second slot is empty: one slot, so the set is not met.
		[Fact]
		public void MultiSetDeck_OneSlotMeetingTwoCodes_CountsOnce()
		{
			GameManager gm = GameManager.Instance;
			var set = new GameManager.MultiSetDeckTable { index = 900, sort = 1, deck_type = 3, deck_count = 2 };
			set.deck_code[0] = 7;
			set.deck_code[1] = 8;
			var team = new GameManager.PlayerDeckSlotInfo { PlayerCardID = new long[12] };
			for (int i = 0; i < 11; i++)
			{
				team.PlayerCardID[i] = 1000 + i;
				gm.myAllPlayerCardMap[1000 + i] = new GameManager.PlayerInfo { tableOriginCardInfo = new GameManager.PlayerCard { position = "CF", set_nation_code = 7, set_club_code = 8 } };
				gm.formationMap[-1 - i] = new GameManager.Formation { playerIndex = i, position = "CF" };    // formation 0: no coach
			}
			gm.MultiSetDeckTableMap[900] = set;
			gm.MyTeamCardDeckList_forTeamManaging[0] = team;
			gm.MyTeamCardDeckList_forTeamManaging[1] = new GameManager.PlayerDeckSlotInfo { PlayerCardID = new long[12] };
			gm.ActiveTeamCardDeckCount = 2;
			try
			{
				MultiSetDeckManager multi = Screen<MultiSetDeckManager>(true);
				multi.UpdateDeck();
				Assert.Equal((1, false), (multi.MultiSetDeckMap[900].CardCount, multi.MultiSetDeckMap[900].bEnable));
			}
			finally
			{
				gm.ActiveTeamCardDeckCount = 1;
				gm.MyTeamCardDeckList_forTeamManaging = new GameManager.PlayerDeckSlotInfo[5];
				gm.MultiSetDeckTableMap.Remove(900);
				for (int i = 0; i < 11; i++)
				{
					gm.myAllPlayerCardMap.Remove(1000 + i);
					gm.formationMap.Remove(-1 - i);
				}
			}
		}

		[Fact]
		public void UniformCard_ShowsTheUniformsGradeArtwork()
		{
			GameManager.Instance.itemUniformCardMap[900] = new GameManager.ItemUniformCard { index = 900, grade = 3 };
			try
			{
				UniformCardBase card = Screen<UniformCardBase>();
				foreach (var f in typeof(UniformCardBase).GetFields())
					f.SetValue(card, card.gameObject.AddComponent(f.FieldType));

				card.MakeUniformCard(900);

				Assert.Equal(("item_rare_plate", "item_r_ability", "item_r_uni_rabel"), (card.Background_Sprite.spriteName, card.Buffback_Sprite.spriteName, card.CardTypeName_Sprite.spriteName));
			}
			finally
			{
				GameManager.Instance.itemUniformCardMap.Remove(900);
			}
		}

		// The second lineup, not the active one, is shown and its manager was swapped: undo brings back
		// that lineup's own manager, not the active lineup's.
		[Fact]
		public void SelectionPlayer_UndoOnANonActiveLineup_RestoresItsManager()
		{
			GameManager gm = GameManager.Instance;
			gm.MyTeamCardDeckList_forTeamManaging[0] = new GameManager.PlayerDeckSlotInfo { PlayerCardID = new long[12] };
			gm.MyTeamCardDeckList_forTeamManaging[1] = new GameManager.PlayerDeckSlotInfo { PlayerCardID = new long[12] };
			gm.MyTeamCardDeckList_forTeamManaging[0].PlayerCardID[11] = 501;
			try
			{
				Screen<TeamManagingMain>(true);
				SelectionPlayer screen = Screen<SelectionPlayer>();
				UISprite sprite = screen.gameObject.AddComponent<UISprite>();
				screen.PlayerCard = new CardBaseGlobal[12];
				screen.PlayerCard_Panel = new UIPanel[11];
				Array.Fill(screen.PlayerCard_Panel, screen.gameObject.AddComponent<UIPanel>());
				screen.OrganizPoint_Sprite = new UISprite[11];
				Array.Fill(screen.OrganizPoint_Sprite, sprite);
				screen.OrganizLine_Sprite = new UISprite[24];
				Array.Fill(screen.OrganizLine_Sprite, sprite);
				screen.Formation_Label = screen.OrganizationValuePower_Label = screen.OrganizationValuePlayerPower_Label = screen.TeamPowerLabel = screen.gameObject.AddComponent<UILabel>();
				screen.PlayerCardID = new long[12];
				screen.PlayerCardCode = new int[12];
				screen.PlayerSavedID = new long[5, 12];
				screen.PlayerSavedCode = new int[5, 12];
				screen.CurrentPlayerDeckSlotIndex = 1;
				screen.PlayerSavedID[1, 11] = 502;
				screen.PlayerCardID[11] = 503;

				screen.UndoLastSlotChange();

				Assert.Equal(502, screen.PlayerCardID[11]);
			}
			finally
			{
				gm.MyTeamCardDeckList_forTeamManaging = new GameManager.PlayerDeckSlotInfo[5];
			}
		}

		[Fact]
		public void Items_SellItem_TakesTheServersFinalGold()
		{
			GameManager.Instance.myGold.v = 50;

			m_Net.SellItemRequest(Callback, 1, 1);

			Assert.True(Answered());
			Assert.Equal((true, 1), m_Calls[0]);
			Assert.Equal(0, GameManager.Instance.myGold.v);
		}
	}
}
