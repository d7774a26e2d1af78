/*
 * Prepares the eleven-card lineups for a match and keeps the player, manager and item card
 * collections along with the equipped deck settings. Each mode setup picks my formation from the
 * deck manager card. It fills gamePlayMyTeamCardList from myCardDeckId and then calls
 * SetPlayerCardsAbility and SetGamePlayerOrganizationChart. Some modes build the enemy side the
 * same way from a table row. UpdateMyDeck and UpdateMyMultiDeck fill myCardDeckId and
 * myManagerDeckId, which the setup methods later read, so the deck must be filled before a lineup
 * is built. After a match, myPlayerGradePoint is scanned in lineup order to pick the MVP, the best
 * three and the worst player.
 */
using System;
using System.Collections.Generic;
using ChaGuPacketLib;
using UnityEngine;
using GSFProtocol;
using GSFConnector;
using ChatConnector;
using OpenFeint;
using PacketLib;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Builds both sides for the world cup mode. My side comes from the current deck. The enemy
	/// side comes entirely from the world cup team table row at worldcupModeEnemyTeamIndex.
	/// </summary>
	public void SetPlayersInfo_BrazilWorldcup()
	{
		// 팀간 공방차 설정( default : 1 )
		myTeamDefenseDifficulty.v = 1;

		GameManager.ManagerInfo deckManagerCardInfo = GetDeckManagerCardInfo();
		// The formation is taken from the manager card's table entry: formation_1 when
		// myManagerDeckFormationIndex is 0, formation_2 for any other value. If the manager card
		// or its table entry is missing, myTeamFormation keeps whatever value it had.
		if (deckManagerCardInfo != null && deckManagerCardInfo.tableOriginCardInfo != null)
		{
			if (myManagerDeckFormationIndex.v == 0)
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_1;
			else
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_2;
		}

		// Lineup position i takes the card whose id sits in myCardDeckId[i]. PlayerInfo is a class
		// (it is cast with "as"), so the slot refers to the same object stored in
		// myAllPlayerCardMap, and ResetAllData acts on that owned card instance.
		for (int i = 0; i < 11; i++)
		{
			gamePlayMyTeamCardList[i] = GetMyPlayerCardInfo(myCardDeckId[i]);
			gamePlayMyTeamCardList[i].ResetAllData();
		}

		// Runs only after all 11 slots are filled. The first argument marks my side. The manager
		// is passed as its table index, together with the active skill count and the equipped
		// uniform, shoes, mask code and level, and set deck.
		SetPlayerCardsAbility(true, deckManagerCardInfo.tableOriginCardInfo.index, deckManagerCardInfo.activeSkillCount, myTeamUniformIndex.v, myTeamShoesItemIndex.v,
			myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v);
		SetGamePlayerOrganizationChart(true);

		GameManager.WorldcupTeamTable teamTable = GetWorldcupTeamTable(worldcupModeEnemyTeamIndex);
		// The world cup row's index is written into singleLeagueEnemyTeamIndex, so anything that
		// reads the single-league enemy index sees this team.
		singleLeagueEnemyTeamIndex = teamTable.index;

		enemyTeamName = teamTable.teamName;
		enemyTeamUniformIndex.v = (int)teamTable.uniformCode;
		enemyTeamManagerIndex.v = (int)teamTable.managerCode;
		enemyTeamManagerActiveSkill.v = 1;
		enemyTeamFormation.v = teamTable.formation;
		enemyTeamDefenseDifficulty.v = (int)teamTable.defenseType;
		enemyTeamEmblemIndex.v = (int)teamTable.emblemIndex;
		enemyTeamShoesItemIndex.v = 0;
		enemyTeamMaskItemIndex.v = 0;
		enemyTeamMaskLevel.v = 1;
		enemyTeamSetDeckIndex.v = (int)teamTable.setDeckCode;
		enemyTeamManagerSetDeckIndex.v = 0;
		enemyKakaoProfileImageURL = string.Empty;
		// The table stores balance as a whole percentage: teamBalance 85 gives 0.85f, and 100
		// gives 1.0f.
		enemyTeamBalance.v = (float)(teamTable.teamBalance) * 0.01f;
		enemyRepresentPlayerCode = teamTable.representPlayerCode;
		enemyMaskShowOption = true;
		UpdateEnemyTactics(0);



		for (int i = 0; i < 11; i++)
		{
			// Enemy cards are fresh PlayerInfo objects that do not belong to any collection. Every
			// one of the 11 shares the row's single level and condition value, while each takes
			// its own card code from playerCode[i].
			gamePlayEnemyTeamCardList[i] = new PlayerInfo();
			gamePlayEnemyTeamCardList[i].ResetAllData();

			gamePlayEnemyTeamCardList[i].tableOriginCardInfo = GetPlayerCardTable(teamTable.playerCode[i]);
			gamePlayEnemyTeamCardList[i].level = (int)teamTable.playerLevel;
			gamePlayEnemyTeamCardList[i].condition = (int)teamTable.playerCondition;

			// The potential comes from the card table's aiPotentialIndex, whereas SetDummyTeam
			// always uses 0.
			gamePlayEnemyTeamCardList[i].activePotentialIndex = gamePlayEnemyTeamCardList[i].tableOriginCardInfo.aiPotentialIndex;

			// 개인별 밸런스율 설정
			gamePlayEnemyTeamCardList[i].baseAbilityRate = (float)(teamTable.teamBalance) * 0.01f;

			// 카드 스텟 초기화
			gamePlayEnemyTeamCardList[i].add_shoot_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].add_dribble_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].add_defensive_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].add_passing_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].add_speed_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].add_catch_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].add_stamina_ability.v = 0f;

			gamePlayEnemyTeamCardList[i].plus_add_shoot_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].plus_add_dribble_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].plus_add_defensive_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].plus_add_passing_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].plus_add_speed_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].plus_add_catch_ability.v = 0f;
			gamePlayEnemyTeamCardList[i].plus_add_stamina_ability.v = 0f;
		}

		// The first argument marks the enemy side. Here the manager is passed as the table code
		// stored in enemyTeamManagerIndex, the same kind of value my side passes via
		// tableOriginCardInfo.index.
		SetPlayerCardsAbility(false, enemyTeamManagerIndex.v, enemyTeamManagerActiveSkill.v, enemyTeamUniformIndex.v, enemyTeamShoesItemIndex.v,
			enemyTeamMaskItemIndex.v, enemyTeamMaskLevel.v, enemyTeamSetDeckIndex.v);
		SetGamePlayerOrganizationChart(false);
	}

	/// <summary>
	/// Builds only my side. The enemy lineup list is not touched here, and
	/// SetSuperCupEnemyDefenseBuff later adds to whatever entries that list already holds.
	/// </summary>
	public void SetPlayersInfo_SuperCup()
	{
		// 팀간 공방차 설정( default : 1 )
		myTeamDefenseDifficulty.v = 1;

		GameManager.ManagerInfo deckManagerCardInfo = GetDeckManagerCardInfo();
		if (deckManagerCardInfo != null && deckManagerCardInfo.tableOriginCardInfo != null)
		{
			if (myManagerDeckFormationIndex.v == 0)
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_1;
			else
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_2;
		}

		for (int i = 0; i < 11; i++)
		{
			gamePlayMyTeamCardList[i] = GetMyPlayerCardInfo(myCardDeckId[i]);
			gamePlayMyTeamCardList[i].ResetAllData();
		}

		SetPlayerCardsAbility(true, deckManagerCardInfo.tableOriginCardInfo.index, deckManagerCardInfo.activeSkillCount, myTeamUniformIndex.v, myTeamShoesItemIndex.v,
			myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v);
		SetGamePlayerOrganizationChart(true);
	}

	public int GetScheduleIndex()
	{
		// Packs three numbers into one key. Grade 3, round 12 and year 5 give 300000 + 1200 + 5 =
		// 301205. The parts stay separable only while the year is below 100 and the round is below
		// 1000.
		return mySingleLeagueGrade * 100000 + mySingleLeagueRound * 100 + mySingleLeagueYear;
	}

	public void SetDummyTeam(int dummyTeamIndex)
	{
		// A negative index only clears the player reference on the 11 existing enemy entries and
		// returns. Team data, formation and abilities are left as they were.
		if (dummyTeamIndex < 0)
		{
			for (int i = 0; i < 11; i++)
			{
				gamePlayEnemyTeamCardList[i].player = null;
			}
			return;
		}
		GameManager.BattleDummyTeamTable teamTable = GetBattleDummyTeamTable(dummyTeamIndex);

		enemyTeamName = teamTable.teamName;
		enemyTeamUniformIndex.v = (int)teamTable.uniformCode;
		enemyTeamShoesItemIndex.v = 0;
		enemyTeamMaskItemIndex.v = 0;
		enemyTeamMaskLevel.v = 1;
		// Unlike the world cup path, the dummy team always gets set deck 0, and its emblem,
		// defense type and manager code are read without casts.
		enemyTeamSetDeckIndex.v = 0;
		enemyTeamManagerSetDeckIndex.v = 0;
		enemyTeamEmblemIndex.v = teamTable.emblem;
		enemyTeamDefenseDifficulty.v = teamTable.defenseType;
		enemyTeamManagerIndex.v = teamTable.managerCode;
		enemyTeamManagerActiveSkill.v = 1;
		enemyKakaoProfileImageURL = string.Empty;
		enemyTeamBalance.v = (float)(teamTable.teamBalance) * 0.01f;
		enemyRepresentPlayerCode = teamTable.representPlayerCode;
		enemyMaskShowOption = true;
		UpdateEnemyTactics(0);

		for (int i = 0; i < 11; i++)
		{
			gamePlayEnemyTeamCardList[i] = new PlayerInfo();
			gamePlayEnemyTeamCardList[i].ResetAllData();

			gamePlayEnemyTeamCardList[i].tableOriginCardInfo = GetPlayerCardTable(teamTable.playerCode[i]);
			gamePlayEnemyTeamCardList[i].level = (int)teamTable.playerLevel;
			// Dummy players always use potential index 0, and each one's ability rate equals the
			// team balance percentage divided by 100.
			gamePlayEnemyTeamCardList[i].activePotentialIndex = 0;
			gamePlayEnemyTeamCardList[i].baseAbilityRate = (float)(teamTable.teamBalance) * 0.01f;
			gamePlayEnemyTeamCardList[i].condition = (int)teamTable.playerCondition;
		}

		// The enemy formation is looked up through the manager table for the row's managerCode.
		// formationIndex 0 selects formation_1 and any other value selects formation_2. If the
		// manager table entry is missing, enemyTeamFormation keeps its previous value.
		GameManager.ManagerCardTable enemyTeamManagerTable = GetManagerTableData(enemyTeamManagerIndex.v);
		if (enemyTeamManagerTable != null)
		{
			if (teamTable.formationIndex == 0)
				enemyTeamFormation.v = enemyTeamManagerTable.formation_1;
			else
				enemyTeamFormation.v = enemyTeamManagerTable.formation_2;
		}

		SetPlayerCardsAbility(false, enemyTeamManagerIndex.v, enemyTeamManagerActiveSkill.v, enemyTeamUniformIndex.v, enemyTeamShoesItemIndex.v,
			enemyTeamMaskItemIndex.v, enemyTeamMaskLevel.v, enemyTeamSetDeckIndex.v);
		SetGamePlayerOrganizationChart(false);
	}

	/// <summary>
	/// Builds only my side, with the same steps as SetPlayersInfo_SuperCup.
	/// </summary>
	public void SetPlayersInfo_GoldenGoal()
	{
		// 팀간 공방차 설정( default : 1 )
		myTeamDefenseDifficulty.v = 1;

		GameManager.ManagerInfo deckManagerCardInfo = GetDeckManagerCardInfo();
		if (deckManagerCardInfo != null && deckManagerCardInfo.tableOriginCardInfo != null)
		{
			if (myManagerDeckFormationIndex.v == 0)
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_1;
			else
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_2;
		}

		for (int i = 0; i < 11; i++)
		{
			gamePlayMyTeamCardList[i] = GetMyPlayerCardInfo(myCardDeckId[i]);
			gamePlayMyTeamCardList[i].ResetAllData();
		}

		SetPlayerCardsAbility(true, deckManagerCardInfo.tableOriginCardInfo.index, deckManagerCardInfo.activeSkillCount, myTeamUniformIndex.v, myTeamShoesItemIndex.v,
			myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v);
		SetGamePlayerOrganizationChart(true);
	}

	/// <summary>
	/// Has an empty body, so calling it changes no state.
	/// </summary>
	public void SetPlayersInfo_MultiMode()
	{
	}

	/// <summary>
	/// Builds only my side, with the same steps as the other single-side setups.
	/// </summary>
	public void SetPlayersInfo_FriendlyMode()
	{
		// 팀간 공방차 설정( default : 1 )
		myTeamDefenseDifficulty.v = 1;

		GameManager.ManagerInfo deckManagerCardInfo = GetDeckManagerCardInfo();
		if (deckManagerCardInfo != null && deckManagerCardInfo.tableOriginCardInfo != null)
		{
			if (myManagerDeckFormationIndex.v == 0)
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_1;
			else
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_2;
		}

		for (int i = 0; i < 11; i++)
		{
			gamePlayMyTeamCardList[i] = GetMyPlayerCardInfo(myCardDeckId[i]);
			gamePlayMyTeamCardList[i].ResetAllData();
		}

		SetPlayerCardsAbility(true, deckManagerCardInfo.tableOriginCardInfo.index, deckManagerCardInfo.activeSkillCount, myTeamUniformIndex.v, myTeamShoesItemIndex.v,
			myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v);
		SetGamePlayerOrganizationChart(true);
	}

	public void SetPlayersInfo_BattleLeague()
	{
		// The enemy setup runs only when the BATTLE_LEAGUE tutorial property is above 0 or the
		// BATTLE_LEAGUE2 property is above 2. It copies the first four battle league boost codes
		// and two fixed random item codes into my in-game slots.
		if (TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE) > 0 ||
			TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE2) > 2)
		{
			for (int i = 0; i < 4; i++)
				myTeamUseBoostItemInGame[i] = battleLeagueBoostItemCodeList[i];

			myTeamUseRandomItemInGame[0] = 600012;
			myTeamUseRandomItemInGame[1] = 600015;
			
			// Loads dummy team 1 as the opponent. It is called before my side is built, but it
			// only writes enemy fields and the enemy lineup.
			SetDummyTeam(1);
		}

		// 팀간 공방차 설정( default : 1 )
		myTeamDefenseDifficulty.v = 1;

		GameManager.ManagerInfo deckManagerCardInfo = GetDeckManagerCardInfo();
		if (deckManagerCardInfo != null && deckManagerCardInfo.tableOriginCardInfo != null)
		{
			if (myManagerDeckFormationIndex.v == 0)
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_1;
			else
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_2;
		}

		for (int i = 0; i < 11; i++)
		{
			gamePlayMyTeamCardList[i] = GetMyPlayerCardInfo(myCardDeckId[i]);
			gamePlayMyTeamCardList[i].ResetAllData();
		}

		SetPlayerCardsAbility(true, deckManagerCardInfo.tableOriginCardInfo.index, deckManagerCardInfo.activeSkillCount, myTeamUniformIndex.v, myTeamShoesItemIndex.v,
			myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v);
		SetGamePlayerOrganizationChart(true);

		// In random friend battle rooms, my 11 players get the active multi set deck buff for the
		// random ranked game effect type. This is applied as the last step. If no such deck is
		// active, the buff method receives null and leaves the stats unchanged.
		if (battleGameType.v == (byte)SocketFriendBattle.FRIEND_BATTLE_ROOM_TYPE.RANDOM)
		{
			GameManager.MultiSetDeckTable effectValue = GetMyActiveMultiSetDeckByEffectType((int)Define.MULTI_SET_DECK_EFFECT_TYPE.FRIEND_RANK_BATTLE_RANDOM_GAME);
			SetFriendBattleLeagueMultideckBuff(true, effectValue);
		}
	}

	public void SetSuperCupEnemyDefenseBuff()
	{
		float buffShoot = 0;
		float buffDribble = 0;
		float buffDefensive = 0;
		float buffPassing = 0;
		float buffSpeed = 0;
		float buffStamina = 0;
		float buffCatch = 0;
		// The win count is capped at 20, so 25 daily wins read the same row as 20. If the row is
		// missing, every buff stays 0 and the loop below adds nothing.
		GameManager.SuperCupDefenseBuffTable superCupBuff = GetSuperCupDefenseBuffTable(Mathf.Min(20, supercupEnemyTeamDayWinCount));
		if (superCupBuff != null)
		{
			buffShoot = superCupBuff.shootAbility;
			buffDribble = superCupBuff.dribbleAbility;
			buffDefensive = superCupBuff.defensiveAbility;
			buffPassing = superCupBuff.passingAbility;
			buffSpeed = superCupBuff.speedAbility;
			buffStamina = superCupBuff.staminaAbility;
			buffCatch = superCupBuff.catchAbility;
		}

		// The buffs are added on top of the current cards_ values for all 11 enemy players.
		// Calling this twice applies the buff twice.
		for (int i = 0; i < 11; i++)
		{
			gamePlayEnemyTeamCardList[i].cards_shoot_ability += buffShoot;
			gamePlayEnemyTeamCardList[i].cards_dribble_ability += buffDribble;
			gamePlayEnemyTeamCardList[i].cards_defensive_ability += buffDefensive;
			gamePlayEnemyTeamCardList[i].cards_passing_ability += buffPassing;
			gamePlayEnemyTeamCardList[i].cards_speed_ability += buffSpeed;
			gamePlayEnemyTeamCardList[i].cards_stamina_ability += buffStamina;
			gamePlayEnemyTeamCardList[i].cards_catch_ability += buffCatch;
		}
	}

	/// <summary>
	/// Adds the single value deck_value[0] to all seven cards_ stats of each of the 11 players on
	/// the chosen side. With buffTable 2.5, every stat rises by 2.5. A null table changes nothing,
	/// and repeated calls stack.
	/// </summary>
	public void SetFriendBattleLeagueMultideckBuff(bool bMyTeam, MultiSetDeckTable buffTable)
	{
		if (buffTable != null)
		{
			float buffValue = buffTable.deck_value[0];
			for (int i = 0; i < 11; i++)
			{
				GameManager.PlayerInfo playerInfo = null;
				if(bMyTeam)
					playerInfo = gamePlayMyTeamCardList[i];
				else
					playerInfo = gamePlayEnemyTeamCardList[i];

				playerInfo.cards_shoot_ability += buffValue;
				playerInfo.cards_dribble_ability += buffValue;
				playerInfo.cards_defensive_ability += buffValue;
				playerInfo.cards_passing_ability += buffValue;
				playerInfo.cards_speed_ability += buffValue;
				playerInfo.cards_stamina_ability += buffValue;
				playerInfo.cards_catch_ability += buffValue;
			}
		}
	}

	public void SetGameScene(GameScene setScene)
	{
		// Setting the scene that is already current returns early, so prevScene is not overwritten
		// with the current scene.
		if (gameScene == setScene)
			return;

		// The outgoing scene is captured before the fields change, so TopBarMenu receives the old
		// scene and the new one.
		GameScene currPrevScene = gameScene;

		prevScene = gameScene;
		gameScene = setScene;

		TopBarMenu.SetPrevGameScene(currPrevScene, gameScene);
	}

	public GameScene GetCurrentGameScene()
	{
		return gameScene;
	}

	/// <summary>
	/// Groups card grades into levels. 1–2 become 2, 3–4 become 4, 5–6 become 6, 7–8 become 8, and
	/// 9 becomes 9. 0, negative values and values above 9 are returned unchanged.
	/// </summary>
	private int MakeGradeLevel(int grade)
	{
		if (grade < 0)
		{
			return grade;
		}
		if (grade == 0)
		{
			return 0;
		}
		if (grade <= 2)
		{
			return 2;
		}
		if (grade <= 4)
		{
			return 4;
		}
		if (grade <= 6)
		{
			return 6;
		}
		if (grade <= 8)
		{
			return 8;
		}
		if (grade <= 9)
		{
			return 9;
		}
		return grade;
	}

	private bool IsSameGradeLevel(int grade1, int grade2)
	{
		// Two grades match when their grouped levels match. Grades 3 and 4 match (both give 4),
		// while grades 4 and 5 do not (4 and 6).
		return MakeGradeLevel(grade1) == MakeGradeLevel(grade2);
	}


	// 선수카드 관련
	public PlayerInfo AddNewMyPlayerCard(long id, int index)
	{
		// Creates the card, sets its unique id and resolves the table entry. If the index is not
		// in the table, it logs and returns null without storing anything or touching mission
		// counters.
		PlayerInfo playerInfo = new PlayerInfo();
		playerInfo.uniqId = id;

		playerInfo.tableOriginCardInfo = GetPlayerCardTable(index);

		if (playerInfo.tableOriginCardInfo == null)
		{
			Debug.LogError(string.Format("에러! 테이블에서 카드를 찾을 수 없음. 인덱스: {0}", index));
			return null;
		}

		// The card is stored before the counting below, so the count always includes the new card
		// itself.
		myAllPlayerCardMap.Add(id, playerInfo);

		if (Instance.isNewUser)
		{
			AddOwnershipCardCode(index, true);
		}

		// Counts every owned player and manager card whose grade falls in the same level as the
		// new card. For example, a new grade 4 card also counts owned grade 3 cards.
		int gradeLevelCardCount = 0;
		foreach (KeyValuePair<long, object> pair in myAllPlayerCardMap)
		{	
			PlayerInfo pi = pair.Value as PlayerInfo;
			if (IsSameGradeLevel(pi.tableOriginCardInfo.grade, playerInfo.tableOriginCardInfo.grade))
			{
				gradeLevelCardCount++;
			}
		}

		foreach (KeyValuePair<long, object> pair in myAllManagerCardMap)
		{	
			ManagerInfo mg = pair.Value as ManagerInfo;
			if (IsSameGradeLevel(mg.tableOriginCardInfo.grade, playerInfo.tableOriginCardInfo.grade))
			{
				gradeLevelCardCount++;
			}
		}

		MissionManager.Instance.HaveManyPlayerGradeCard(playerInfo.tableOriginCardInfo.grade, gradeLevelCardCount);
		// The mission receives the total of player and manager cards combined.
		MissionManager.Instance.HaveManyPlayerCard(myAllPlayerCardMap.Count + myAllManagerCardMap.Count);

		// Once receiveMyTeamInfo is set, a card code not yet in OwnershipCardCodeMap is recorded
		// and appended to takeCardCodeList. A code already present only logs.
		if(receiveMyTeamInfo)
		{
			if (!OwnershipCardCodeMap.ContainsKey(index))
			{
				Debug.Log("새로운 [선수] 카드 획득 : " + GetPlayerCardTable(index).targetName);
				AddOwnershipCardCode(index, false);

				takeCardCodeList.Add(index);
			}
			else
			{
				Debug.Log("이미 소유 했던 카드");
			}	
		}

		
		// Reads back the object just stored under id, which is the same instance created above.
		return myAllPlayerCardMap[id] as PlayerInfo;
	}

	public void DeletePlayerCard(long id)
	{
		myAllPlayerCardMap.Remove(id);
	}

	// 감독카드 관련
	public ManagerInfo AddNewMyManagerCard(long id, int index)
	{
		// Works like AddNewMyPlayerCard, with two differences: no uniqId is set, and grades are
		// compared exactly rather than by level, so grade 3 and grade 4 cards are counted
		// separately.
		ManagerInfo managerInfo = new ManagerInfo();
		managerInfo.tableOriginCardInfo = GetManagerTableData(index);

		if (managerInfo.tableOriginCardInfo == null)
		{
			Debug.LogError(string.Format("에러! 테이블에서 카드를 찾을 수 없음. 인덱스: {0}", index));
			return null;
		}

		myAllManagerCardMap.Add(id, managerInfo);

		if (Instance.isNewUser)
		{
			AddOwnershipCardCode(index, true);
		}

		int gradeLevelCardCount = 0;
		foreach (KeyValuePair<long, object> pair in myAllPlayerCardMap)
		{	
			PlayerInfo pi = pair.Value as PlayerInfo;
			if (pi.tableOriginCardInfo.grade == managerInfo.tableOriginCardInfo.grade)
			{
				gradeLevelCardCount++;
			}
		}

		foreach (KeyValuePair<long, object> pair in myAllManagerCardMap)
		{	
			ManagerInfo mg = pair.Value as ManagerInfo;
			if (mg.tableOriginCardInfo.grade == managerInfo.tableOriginCardInfo.grade)
			{
				gradeLevelCardCount++;
			}
		}

		MissionManager.Instance.HaveManyPlayerGradeCard(managerInfo.tableOriginCardInfo.grade, gradeLevelCardCount);
		MissionManager.Instance.HaveManyPlayerCard(myAllPlayerCardMap.Count + myAllManagerCardMap.Count);

		if(receiveMyTeamInfo)
		{
			if (!OwnershipCardCodeMap.ContainsKey(index))
			{
				Debug.Log("새로운 [감독] 카드 획득 : " + GetManagerTableData(index).name);
				AddOwnershipCardCode(index, false);
				takeCardCodeList.Add(index);
			}
			else
			{
				Debug.Log("이미 소유 했던 카드");
			}
		}

		return myAllManagerCardMap[id] as ManagerInfo;
	}

	public void DeleteManagerCard(long id)
	{
		myAllManagerCardMap.Remove(id);
	}
    
    /// <summary>
    /// Rebuilds the deck ids from the slot numbers stored on each card. Every position starts at
    /// -1, so a position with no card assigned stays -1.
    /// </summary>
    public void UpdateMyDeck()
    {
        for (int i = 0; i < myCardDeckId.Length; i++)
        {
            myCardDeckId[i] = -1;
        }
        myManagerDeckId.v = -1;

		// The first manager card found with slotIndex 0 becomes the deck manager. If several have
		// slot 0, the map's iteration order decides which one wins.
		foreach(KeyValuePair<long, object> pair in myAllManagerCardMap)
		{
			ManagerInfo info = pair.Value as ManagerInfo;
			if (info == null)
				continue;

			if (info.slotIndex == 0)
			{
				myManagerDeckId.v = pair.Key;
				break;
			}
		}

		// This lookup reads the myManagerDeckId just set above, so the manager must be chosen
		// before the formation.
		GameManager.ManagerInfo deckManagerCardInfo = GetDeckManagerCardInfo();
		if (deckManagerCardInfo != null && deckManagerCardInfo.tableOriginCardInfo != null)
		{
			if (myManagerDeckFormationIndex.v == 0)
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_1;
			else
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_2;
		}

		foreach(KeyValuePair<long, object> pair in myAllPlayerCardMap)
		{
			PlayerInfo info = pair.Value as PlayerInfo;
			if (info == null)
				continue;

			// Slots are numbered 1 to 11 and positions 0 to 10: slotIndex 1 goes to
			// myCardDeckId[0], and slotIndex 11 goes to myCardDeckId[10]. Any other slot value is
			// ignored.
			if (info.slotIndex >= 1 && info.slotIndex <= 11)
			{
				myCardDeckId[info.slotIndex - 1] = pair.Key;
			}
		}
    }

	/// <summary>
	/// Rebuilds the deck ids from the active team deck list instead of the per-card slots.
	/// ActiveTeamCardDeckIndex is 1-based, so deck 1 reads element 0.
	/// </summary>
	public void UpdateMyMultiDeck()
	{
		for (int i = 0; i < myCardDeckId.Length; i++)
		{
			myCardDeckId[i] = -1;
		}
		myManagerDeckId.v = -1;

		foreach (KeyValuePair<long, object> pair in myAllManagerCardMap)
		{
			ManagerInfo info = pair.Value as ManagerInfo;
			if (info == null)
				continue;

			int managerDeckIndex = (int)Instance.ActiveTeamCardDeckIndex - 1;
			// In each deck entry, PlayerCardID[11] holds the manager id. myManagerDeckId is set
			// only if an owned manager card has that id.
			if (MyTeamCardDeckList_forTeamManaging[managerDeckIndex].PlayerCardID[11] == pair.Key)
			{
				myManagerDeckId.v = pair.Key;
				break;
			}
		}

		GameManager.ManagerInfo deckManagerCardInfo = GetDeckManagerCardInfo();
		if (deckManagerCardInfo != null && deckManagerCardInfo.tableOriginCardInfo != null)
		{
			if (myManagerDeckFormationIndex.v == 0)
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_1;
			else
				myTeamFormation.v = deckManagerCardInfo.tableOriginCardInfo.formation_2;
		}

		int numberOfPlayers = 0;
		foreach (KeyValuePair<long, object> pair in myAllPlayerCardMap)
		{
			PlayerInfo info = pair.Value as PlayerInfo;
			if (info == null)
				continue;

			// The counter is checked before each owned card and increases on every position match.
			// The break is reached only after more than 11 matches have been counted.
			if (numberOfPlayers > 11)
				break;

			int cardDeckIndex = (int)Instance.ActiveTeamCardDeckIndex - 1;
			// PlayerCardID[0..10] give the 11 lineup positions. Each owned card is written to
			// every position that names its id.
			for (int i = 0; i < 11; i++)
			{
				if (Instance.MyTeamCardDeckList_forTeamManaging[cardDeckIndex].PlayerCardID[i] == pair.Key)
				{
					myCardDeckId[i] = pair.Key;
					numberOfPlayers++;
				}
			}
		}
	}

	public void ClearEnemyActiveMultiSetDeck()
	{
		// The list is only appended to, so it has to be cleared before a new enemy's decks are
		// set.
		EnemyActiveMultiSetDeckCodeList.Clear();
	}

	public void SetEnemyActiveMultiSetDeck(ref List<int> enemyMultiDeckList)
	{
		if (enemyMultiDeckList != null)
		{
			// A null list is ignored, and a non-null list is added after any codes already
			// present.
			EnemyActiveMultiSetDeckCodeList.AddRange(enemyMultiDeckList);
		}
	}

	public void SetRepresentPlayer(long playerId)
	{
		representPlayerId.v = playerId;
	}

	public int GetMyCurrentEquipUniformCode()
	{
		// 0 means no uniform is chosen, so the default uniform code is returned instead.
		if (myUniformDeckCode.v == 0)
			return myDefaultUniformDeckCode.v;

		return myUniformDeckCode.v;
	}

	public void SetUniformDeck(int uniformCode)
	{
		myUniformDeckCode.v = uniformCode;
	}

	public void SetDefaultUniformDeck(int defaultUniformCode)
	{
		myDefaultUniformDeckCode.v = defaultUniformCode;
	}
	
	
	
	public int GetMyCurrentEquipShoesCode()
	{
		// 0 means no shoes are chosen, so the default shoes code is returned instead.
		if (myShoesDeckCode.v == 0)
			return myDefaultShoesDeckCode.v;

		return myShoesDeckCode.v;
	}
	
	public void SetShoesDeck(int shoesCode)
	{
		myShoesDeckCode.v = shoesCode;
	}
	
	public void SetDefaultShoesDeck(int defaultShoesCode)
	{
		myDefaultShoesDeckCode.v = defaultShoesCode;
	}
	
	
	
	public void SetMaskDeck(int maskCode, int maskLevel)
	{
		// The mask code and level are stored together, so the level always belongs to the current
		// mask.
		myMaskDeckCode.v = maskCode;
		myMaskDeckLevel.v = maskLevel;
	}

	public void SetSetDeck(int setdeckIndex)
	{
		mySetDeckIndex.v = setdeckIndex;
	}

	public void SetManagerSetDeck(int setdeckIndex)
	{
		myManagerSetDeckIndex.v = setdeckIndex;
	}

	public void SetFormationIndex(int formationIndex)
	{
		myManagerDeckFormationIndex.v = formationIndex;
	}

	public GameManager.ManagerInfo GetDeckManagerCardInfo()
	{
		// During a big match replay in multi mode, the replay's home manager is returned in place
		// of my own card.
		if (multiModeGame && MultiGameManager.IsBigMatchReplay())
		{
			return MultiGameManager.Instance.homeTeamManagerInfo;
		}

		object obj = null;
		// The lookup uses myManagerDeckId. A value of -1, or an id no longer in the map, yields
		// null.
		if (myAllManagerCardMap.TryGetValue(myManagerDeckId.v, out obj))
		{
			return obj as ManagerInfo;
		}

		return null;
	}

	public GameManager.ManagerInfo GetMyManagerCardInfo(long managerId)
	{
		object obj = null;
		if (myAllManagerCardMap.TryGetValue(managerId, out obj))
		{
			return obj as ManagerInfo;
		}

		return null;
	}

	public GameManager.ItemUniformCard GetDeckUniformCardInfo()
	{
		return GetItemUniformCard(GetMyCurrentEquipUniformCode());
	}
	


	public GameManager.PlayerInfo GetDeckPlayerCardInfo(int index)
	{
		// Only positions 0 to 10 are valid. A position holding -1, or an id no longer owned, also
		// yields null.
		if (index < 0 || index > 10)
		{
			return null;
		}

		object obj = null;
		if (myAllPlayerCardMap.TryGetValue(myCardDeckId[index], out obj))
		{
			return obj as PlayerInfo;
		}
		
		return null;
	}

	public GameManager.PlayerInfo GetMyPlayerCardInfo(long cardId)
	{
		object obj = null;
		if (myAllPlayerCardMap.TryGetValue(cardId, out obj))
		{
			return obj as PlayerInfo;
		}

		return null;
	}

	public GameManager.PlayerInfo GetMyRepresentPlayerCardInfo()
	{
		// In a big match replay, the lineup is searched for the card whose table index equals the
		// home team's represent code. If none matches, null is returned.
		if (multiModeGame && MultiGameManager.IsBigMatchReplay())
		{
			GameManager.PlayerInfo result = null;
			for (int i = 0; i < 11; i++)
			{
				if (gamePlayMyTeamCardList[i].tableOriginCardInfo.index == MultiGameManager.Instance.homeTeamRepresentPlayerCode)
				{
					result = gamePlayMyTeamCardList[i];
					break;
				}
			}

			return result;
		}

		return GetMyPlayerCardInfo(representPlayerId.v);
	}

	public Player GetMyTeamMVP()
	{
		float maxGradePoint = float.MinValue;
		Player maxPlayer = null;

		// The comparison is strict, so on a tie the earlier lineup position keeps the MVP spot.
		for (int i = 0; i < 11; ++i)
		{
			if (myPlayerGradePoint[i] > maxGradePoint)
			{
				maxGradePoint = myPlayerGradePoint[i];
				maxPlayer = gamePlayMyTeamCardList[i].player;
			}
		}

		return maxPlayer;
	}
	/// <summary>
	/// Keeps a sorted top three by shifting lower entries down. With points 5, 9 and 7: 5 goes to
	/// first place; 9 takes first and moves 5 to second; 7 beats 5, takes second and moves 5 to
	/// third. An equal score never displaces an earlier player.
	/// </summary>
	public void GetBestPlayer(ref Player bestPlayer1, ref Player bestPlayer2, ref Player bestPlayer3)
	{
		float[] maxGradePoint = { float.MinValue, float.MinValue, float.MinValue };
		Player[] maxPlayer = { null, null, null };

		for (int i = 0; i < 11; ++i)
		{
			if (myPlayerGradePoint[i] > maxGradePoint[0])
			{
				maxGradePoint[2] = maxGradePoint[1];
				maxGradePoint[1] = maxGradePoint[0];
				maxPlayer[2] = maxPlayer[1];
				maxPlayer[1] = maxPlayer[0];

				maxGradePoint[0] = myPlayerGradePoint[i];
				maxPlayer[0] = gamePlayMyTeamCardList[i].player;
			}
			else if (myPlayerGradePoint[i] > maxGradePoint[1])
			{
				maxGradePoint[2] = maxGradePoint[1];
				maxPlayer[2] = maxPlayer[1];

				maxGradePoint[1] = myPlayerGradePoint[i];
				maxPlayer[1] = gamePlayMyTeamCardList[i].player;
			}
			else if (myPlayerGradePoint[i] > maxGradePoint[2])
			{
				maxGradePoint[2] = myPlayerGradePoint[i];
				maxPlayer[2] = gamePlayMyTeamCardList[i].player;
			}
		}

		bestPlayer1 = maxPlayer[0];
		bestPlayer2 = maxPlayer[1];
		bestPlayer3 = maxPlayer[2];
	}

	public Player GetMyTeamWorstPlayer()
	{
		float minGradePoint = float.MaxValue;
		Player minPlayer = null;

		for (int i = 0; i < 11; ++i)
		{
			// The comparison is strict, so on a tie the earlier lineup position is reported as the
			// worst.
			if (myPlayerGradePoint[i] < minGradePoint)
			{
				minGradePoint = myPlayerGradePoint[i];
				minPlayer = gamePlayMyTeamCardList[i].player;
			}
		}

		return minPlayer;
	}

	/// <summary>
	/// Item codes of type NONE are ignored. Items whose max count is neither 1 nor 255 first fill
	/// existing stacks of the same type and code. A full fit returns immediately, and any overflow
	/// moves on to the next stack.
	/// </summary>
	public void AddNewMyItemCard(int itemCode, int addCount)
	{
		BaseItemCard.ITEM_TYPE itemType = BaseItemCard.GetItemTypeByItemCode(itemCode);
		if (itemType == BaseItemCard.ITEM_TYPE.NONE)
			return;

		BaseItemCard itemCard = GetBaseItemCard(itemCode);
		int itemMaxCount = itemCard.GetMaxCount();
		if (itemMaxCount != 1 && itemMaxCount != 255)
		{
			for (int i = 0; i < myAllItemCardList.Count; ++i)
			{
				ItemCardInfo itemcardInfo = myAllItemCardList[i] as ItemCardInfo;
				if (itemcardInfo.itemCard.baseItemType == itemType	&&
					itemcardInfo.itemCard.GetItemCode() == itemCode)
				{
					int maxCount = itemcardInfo.itemCard.GetMaxCount();
					if (itemcardInfo.remainCount < maxCount)
					{
						// With max 10, a stack at 7 and 5 added, the stack becomes 10 and 2
						// remain. Adding exactly 3 is not over the max, so it goes to the else
						// branch and returns.
						if (itemcardInfo.remainCount + addCount > maxCount)
						{
							addCount -= maxCount - itemcardInfo.remainCount;
							itemcardInfo.remainCount = maxCount;
							continue;
						}
						else
						{
							itemcardInfo.remainCount += addCount;
							return;
						}
					}
				}
			}
		}

		// Whatever count is left becomes one new entry. Single-count and 255-max items always take
		// this path with the full count.
		GameManager.ItemCardInfo addItemCardInfo = new ItemCardInfo();
		addItemCardInfo.itemCard = itemCard;
		addItemCardInfo.remainCount = addCount;

		switch (itemType)
		{
		case GameManager.BaseItemCard.ITEM_TYPE.ITEM_PACK:
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
		case GameManager.BaseItemCard.ITEM_TYPE.MASK:
		case GameManager.BaseItemCard.ITEM_TYPE.MASK_MATERIAL:
		case GameManager.BaseItemCard.ITEM_TYPE.FUNCTION:
		case GameManager.BaseItemCard.ITEM_TYPE.EXTEND_FUNCTION:
		case GameManager.BaseItemCard.ITEM_TYPE.BOOST:
			myAllItemCardList.Add(addItemCardInfo);
			break;
		// Gold, cash, ball point and social point codes get no list entry, and neither does any
		// type not named in the switch.
		case GameManager.BaseItemCard.ITEM_TYPE.GOLD:
		case GameManager.BaseItemCard.ITEM_TYPE.CASH:
		case GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT:
		case GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT:
			break;
		}

		if (itemType == BaseItemCard.ITEM_TYPE.SHOES || itemType == BaseItemCard.ITEM_TYPE.UNIFORM)
		{
			// Shoes and uniforms are also kept in myFixedItemCardList, and both lists hold the
			// same entry object.
			myFixedItemCardList.Add(addItemCardInfo);
		}
	}

	public void DecreaseMaskMaterial(int nMaskCode)
	{
		foreach (GameManager.ItemCardInfo info in myAllItemCardList)
		{
			int nItemCode = info.itemCard.GetItemCode();
			// Only item codes at or above 800001 are looked up as mask materials. Each matching
			// entry loses one from its count.
			if (800001 <= nItemCode)
			{
				GameManager.ItemMaskMaterial material = GetMaskMaterial(nItemCode);
				if (material.mask_code == nMaskCode)
				{
					info.remainCount--;

					if (info.remainCount == 0)
					{
						// Removing from a list while a foreach is enumerating it would throw
						// InvalidOperationException on the next step, so the loop stops right
						// after the removal.
						myAllItemCardList.Remove(info);
						break;
					}
				}
			}
		}
	}

	public bool CheckExclamationmark_TeamManager()
	{
		// Starts one year ahead as an upper bound and lowers it to the earliest completion time
		// among evolving players and managers in potential growth. With nothing in progress, the
		// bound stays a year away and the result is false.
		tTeamManagerExclamationmarkTime = Instance.GetDateTimeNow() + new TimeSpan(365, 0, 0, 0);

		foreach (object oPlayerInfo in myAllPlayerCardMap.Values)
		{
			GameManager.PlayerInfo pPlayerInfo = oPlayerInfo as GameManager.PlayerInfo;
			if (pPlayerInfo != null && pPlayerInfo.IsEvolution &&
				tTeamManagerExclamationmarkTime > pPlayerInfo.m_nEvolutionCompleteTime)
			{
				tTeamManagerExclamationmarkTime = pPlayerInfo.m_nEvolutionCompleteTime;
			}
		}

		foreach (object oManagerInfo in myAllManagerCardMap.Values)
		{
			GameManager.ManagerInfo pManagerInfo = oManagerInfo as GameManager.ManagerInfo;
			if (pManagerInfo != null && pManagerInfo.IsPotential &&
				tTeamManagerExclamationmarkTime > pManagerInfo.potentialCompleteTime)
			{
				tTeamManagerExclamationmarkTime = pManagerInfo.potentialCompleteTime;
			}
		}

		// Returns true once any tracked completion time has passed. The earliest time also stays
		// stored in tTeamManagerExclamationmarkTime.
		return Instance.GetDateTimeNow() > tTeamManagerExclamationmarkTime;
	}

	public bool IsItemAddable(int itemCode, int count)
	{
		// A pack item's card type takes priority. A result of -1 falls back to the card type
		// derived from the code.
		int cardType = Instance.IsPackItem(itemCode);
		if (cardType == -1)
		{
			cardType = ChaGuPacketLib.Define.CardType.GetCardType(itemCode);
		}

		bool isAddable = false;
		switch (cardType)
		{
			case 0:
			case 1:
			{
				// Only cards beyond the 11 lineup players and 1 manager count against the slot
				// limit. With 30 players, 3 managers, count 2 and limit 25, the total is 19 + 2 +
				// 2 = 23, so the item is addable.
				if (Instance.myAllPlayerCardMap.Count - 11 +
					(Instance.myAllManagerCardMap.Count - 1) + count <= Instance.myLimitPlayerSlot.v)
				{
					isAddable = true;
				}
				break;
			}
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			{
				isAddable = IsAddable_Item(itemCode, count);
				break;
			}
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			{
				// Types 7 to 12 are always addable. Types 2 to 6 and 13 use the item capacity
				// check, and any unlisted type returns false.
				isAddable = true;
				break;
			}
			case 12:
			{
				isAddable = true;
				break;
			}
			case 13:
			{
				isAddable = IsAddable_Item(itemCode, count);
				break;
			}
		}

		return isAddable;
	}
}
