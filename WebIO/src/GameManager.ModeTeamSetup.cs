/*
 * Ends a match and builds the two eleven-card lineups for several single-player modes of the
 * GameManager partial class. LeaveGamePlay clears replay, score cards, rewards and per-slot player
 * references, resets speed, item counters and Time.timeScale, then, unless asked only to reset,
 * picks the next scene from mode flags in a fixed priority. Each SetPlayersInfo_ method fills
 * gamePlayMyTeamCardList from the saved deck and the manager's formation, runs
 * SetPlayerCardsAbility and then SetGamePlayerOrganizationChart for that side, then repeats both
 * calls for an enemy read from a mode table into the enemyTeam* fields. AddCardGradePoint,
 * AddCardGold and LootingGold adjust per-slot values during play, for slots 0 to 10.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	//며저 게임을 끝낼 때
	public void LeaveGamePlay(bool bInitGoldenGamePlay = false)
	{
		// The reset runs in the same order on both paths. The scene routing at the end only
		// happens once replay, score cards, enemy set deck and tactics are cleared.
		gameReplayManager.Clear();
		
		GameScoreCardInfoMyTeam.Clear();
		
		GameScoreCardInfoEnemy.Clear();
		
		
		ClearEnemyActiveMultiSetDeck();
		
		TacticsManager.Instance.ClearCurrentInfo();
		
		
		InitLoanPlayer(true);//특훈에 대해
		
		// Game, field and mission gold are zeroed here. The reward item arrays are cleared just
		// below.
		rewardGameGold		= 0;
		rewardFieldGold 	= 0;
		rewardMissionGold 	= 0;
		
		// The reward item slots are cleared, as many as the reward arrays hold.
		for(int ii=0;ii<rewardItemCode.Length;ii++)
{
			rewardItemCode[ii] 	= 0;
			rewardItemCount[ii] 	= 0;
		}
		
		// Only the player reference inside each of the 11 slot objects is cleared, and null slots
		// are skipped. The slot objects stay in both lists, and the SetPlayersInfo_ builders
		// reassign every slot before the next match.
		for(int ii=0;ii<11;ii++)
{
			if( gamePlayMyTeamCardList[ii] != null )
{
				gamePlayMyTeamCardList[ii].player = null;
			}
			if( gamePlayEnemyTeamCardList[ii] != null )
{
				gamePlayEnemyTeamCardList[ii].player = null;
			}
		}
		
		// gamePlay false marks the match as over. The speed-up multiplier returns to 1 and the
		// in-game item code to 0.
		gamePlay 					= false;
		
		gameSpeedUp.v 				= 1;
		useInGameItemCode.v 		= 0;
		
		
		// Unity keeps Time.timeScale across scene loads. Without this, a sped-up match would leave
		// the next scene running at that rate.
		Time.timeScale = 1f;
		
		// The fixed counts are four boost slots, two random-item slots and three battle-mode
		// counters. Each array must hold at least that many entries.
		for(int ii=0;ii<4;ii++)myTeamUseBoostItemInGame[ii] = 0;
		for(int ii=0;ii<2;ii++)myTeamUseRandomItemInGame[ii] = 0;
		for(int ii=0;ii<3;ii++)battleModeInGameBoostItemUseCount[ii] = 0;
		
		
		// When bInitGoldenGamePlay is true the method ends here, after the resets. No loading
		// panel opens, cached components, sounds and avatars stay, and no scene is entered.
		if( !bInitGoldenGamePlay )
{
			SceneManager.Instance.OpenBaseLoadingPanel();
			
			
			// These references point at components of the play scene that is about to be replaced.
			// They are dropped together with the sound clip cache and avatar collections.
			uiManagerComp = null;
			
			coinPlayerComp = null;
			
			m_MiniMapPlay	= null;
			
			zoomCameraController = null;
			
			SoundManager.Instance.ClearCacheClips( true );
			
			AvatarComponent.ClearCollections();
			
			
			// Only the first matching branch runs. The battle league tutorial check comes first,
			// then goShopAfterGameEnd, then the mode flags (multi, world cup, both collabo kinds,
			// golden goal, super cup, special, cup, friendly), then gameMode, and finally the main
			// lobby. For example, if cupModeGame and friendlyModeGame are both true, only the cup
			// branch runs and friendlyModeGame stays set.
			if( TutorialManager.Instance.GetProperty( Tutorial.Category.BATTLE_LEAGUE ) > 0 || TutorialManager.Instance.GetProperty( Tutorial.Category.BATTLE_LEAGUE2 ) > 0 )
{
				EnterToBattleLeagueScene();
			}
			else if( goShopAfterGameEnd == true )
{
				// In single minimap mode outside special mode, goShopAfterGameEnd is left set and
				// the single league scene is entered. In every other case the flag is cleared and
				// the shop opens with nGoShopDirect set to Max_Tab.
				if( gameMode == GameMode.SINGLE_MINIMAP_MODE && specialModeGame == false )
{
					LeaveGamePlayAndEnterSingleLeagueScene();
				}
				else
{
					goShopAfterGameEnd = false;
					Instance.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
					Instance.EnterShop();
				}
			}
			else if( multiModeGame )
{
				// Each mode branch clears its own flag before switching scenes. A later
				// LeaveGamePlay therefore does not route back into the same mode.
				multiModeGame = false;
				
				MultiGameManager.Instance.LeaveResultScene();
				
				
				EnterToMainLobby();
			}
			else if( worldcupModeGame )
{
				worldcupModeGame 		= false;
				// World cup also resets the enemy team index to 0 before entering the world cup
				// scene.
				worldcupModeEnemyTeamIndex 	= 0;
				
				EnterToWorldCupScene();
			}
			else if( collaboMonsterGame )
{
				// Both collabo branches reset the team index and grade to 0 and go to the main
				// lobby. SetPlayersInfo_CollaboMonster reads collaboTeamIndex, so it must be set
				// again before the next collabo match.
				collaboMonsterGame		= false;
				collaboTeamIndex 		= 0;
				collaboGrade			= 0;
				
				EnterToMainLobby();
			}
			else if( collaboAnimationGame )
{
				collaboAnimationGame		= false;
				collaboTeamIndex 			= 0;
				collaboGrade				= 0;
				
				EnterToMainLobby();
			}
			else if( goldenGoalGame == true )
{
				goldenGoalGame = false;
				
				// 골든골 랭킹집계하는 시간이면?
				if( isGoldengoalRankingCleaningTime == true )
{
					EnterToMainLobby();
				}
				else
{
					EnterToGoldengoalBattleLobby();
				}
			}
			else if( superCupModeGame == true )
{
				superCupModeGame = false;
				
				// 슈퍼컵 랭킹집계하는 시간이면?
				if( isSupercupRankingCleaningTime == true )
{
					EnterToMainLobby();
				}
				else
{
					EnterToSuperCupLobby();
				}
			}
			else if( specialModeGame == true )
{
				// Special, cup, single and battle use the same split. When logged in, the mode's
				// Enter helper runs and the mode flag is kept. Otherwise the flag and gameMode are
				// cleared, and the scene is set and loaded directly by name.
				if( NetManager.Instance.bLoginSuccess == true )
{
					EnterToSpecialLeagueScene();
				}
				else
{
					specialModeGame = false;
					
					gameMode = GameMode.NONE;
					
					SetGameScene(GameScene.SPECIAL_MODE_1);
					
					SceneManager.Instance.LoadLevel( "SpecialModeMap" );
				}
			}
			else if( cupModeGame == true )
{
				// Logs the cup flag and the login state before the branch is chosen.
				Debug.LogWarning( cupModeGame +"    /   "+ NetManager.Instance.bLoginSuccess);
				if( NetManager.Instance.bLoginSuccess == true )
{
					EnterToCupLeagueScene();
				}
				else
{
					cupModeGame = false;
					
					gameMode = GameMode.NONE;
					
					SetGameScene(GameScene.CUP_MODE_LIST);
					
					SceneManager.Instance.LoadLevel( "CupModeList" );
				}
			}
			else if( friendlyModeGame == true )
{
				// Friendly clears its flag and gameMode before the login check, so both end
				// cleared on either path.
				friendlyModeGame 	= false;
				gameMode 			= GameMode.NONE;
				
				
				if( NetManager.Instance.bLoginSuccess == true )
{
					EnterToMainLobby();
				}
				else
{
					SetGameScene( GameScene.MAIN_LOBBY );
					SceneManager.Instance.LoadLevel( "MainLobby" );
				}
			}
			else if( gameMode == GameMode.SINGLE_MINIMAP_MODE )
{
				if( NetManager.Instance.bLoginSuccess == true )
{
					LeaveGamePlayAndEnterSingleLeagueScene();
				}
				else
{
					gameMode = GameMode.NONE;
				
					SetGameScene(GameScene.SINGLE_LEAGUE);
					
					SceneManager.Instance.LoadLevel( "SingleLeagueMode" );
				}
			}
			else if( gameMode == GameMode.BATTLE_MINIMAP_MODE )
{
				if( NetManager.Instance.bLoginSuccess == true )
{
					EnterToBattleLeagueScene();
				}
				else
{
					gameMode = GameMode.NONE;
				
					SetGameScene(GameScene.BATTLE_LEAGUE);
					
					SceneManager.Instance.LoadLevel( "BattleLeagueMode" );
				}
			}
			else
{
				EnterToMainLobby();
			}
		}
	}
	
	
	//특정카드에 인생역전 점수 넣기
	public void AddCardGradePoint(bool bMyTeam, int index, float point)
{
		// Indexes outside 0 to 10 are ignored. The same guard opens AddCardGold and LootingGold.
		if( index < 0 || index >= 11 )
			return;
		
		if( bMyTeam )
{
			// The running value stays within 0 to 10. For example, 9.5 + 2 gives 10, and 1 - 3
			// gives 0.
			myPlayerGradePoint[index] = Mathf.Clamp(myPlayerGradePoint[index] + point, 0f, 10f);
		}
		else
{
			enemyPlayerGradePoint[index] = Mathf.Clamp(enemyPlayerGradePoint[index] + point, 0f, 10f);
		}
	}
	
	//특정카드에 골드 넣기
	public void AddCardGold(int index, int gold)
{
		if( index < 0 || index >= 11 )
			return;
		
		// Gold drops happen only in single minimap mode, and never in golden goal or multi games.
		// Any other mode returns before the sound plays.
		if( gameMode != GameMode.SINGLE_MINIMAP_MODE )
			return;
		
		if( goldenGoalGame == true )
			return;
		
		if( MultiGameManager.IsMultiGame() == true )
			return;
		
		// The lucky-boy slot doubles first, and the boost multiplier applies after that. For
		// example, gold 10 in the lucky slot with luckyBodyGoldUp 2 gives 10 × 2 × 2 = 40.
		if( myLuckyBoyIndex == index )
{
			gold *= 2;
		}
		
		
		gold *= BoostManager.luckyBodyGoldUp;
		
		
		SoundManager.Instance.PlaySound( 1043 );	// 돈 떼굴 굴러나오는 소리
		
		// Nothing is added to cardGold here. The amount goes only to coinPlayerComp, and if that
		// is null only the sound plays.
		if( coinPlayerComp != null )
		{
			coinPlayerComp.CreateGoldPlayerPos( index, gold );
		}
	}
	
	//겟 골드
	public void LootingGold(int index, int gold)
{
		if( index < 0 || index >= 11 )
			return;
		
		// The stage total is capped at 500. For example, with a total of 480 and gold of 50, gold
		// becomes 20 and the total reaches exactly 500. With a total already at 500, gold becomes
		// 0.
		if( stageTotalGold.v + gold > 500 )
		{
			gold = 500 - stageTotalGold.v;
		}
		
		// The per-slot gold and the stage total both grow by the same capped amount.
		cardGold[index] += gold;
		
		stageTotalGold.v += gold;
	}
	
	
	/// <summary>
	/// Scans myAllItemCardList in order and returns true on the first item whose code matches. An
	/// empty list gives false.
	/// </summary>
	public bool IsExistItem(int itemCode)
{
		for( int ii=0; ii<myAllItemCardList.Count; ii++ )
		{
			ItemCardInfo itemCardInfo = myAllItemCardList[ii] as ItemCardInfo;
			
			if( itemCardInfo.itemCard.GetItemCode() == itemCode )
				return true;
		}
		
		return false;
	}
	
	#region ==========특정 멀티 모드 처리 함수들.......
	/// <summary>
	/// The tutorial builds my side only when logged in. The enemy always comes from single league
	/// team table entry 31, with level 1 and every bonus ability at zero.
	/// </summary>
	private void SetPlayersInfo_Tutorial()
{
		if( NetManager.Instance.bLoginSuccess )
{
			// Every builder in this region sets my side's defense difficulty to 1.
			myTeamDefenseDifficulty.v 	= 1;
			
			//나의 덱구성
			// 나의 믿을 만한 코치 덱 장착
			
			myTeamUniformIndex.v			= GetMyCurrentEquipUniformCode();		// 유니폼 설정
			// Only the tutorial refreshes uniform and shoes from the current equipment here. The
			// other builders pass the stored myTeamUniformIndex and myTeamShoesItemIndex values
			// unchanged.
			myTeamShoesItemIndex.v			= GetMyCurrentEquipShoesCode();		// 기타 아이템 설정			
			
			ManagerInfo resultManagerCardInfo		= GetDeckManagerCardInfo();

			if( resultManagerCardInfo != null && resultManagerCardInfo.tableOriginCardInfo != null )
			{
				// A formation index of 0 selects formation_1, and any other value selects
				// formation_2. Without a manager or its table card, myTeamFormation keeps its
				// previous value.
				if( myManagerDeckFormationIndex.v == 0 )
				{
					myTeamFormation.v 			= resultManagerCardInfo.tableOriginCardInfo.formation_1;	// 포메이션 설정(첫번째 포지션의 포메이션-기본)
				}
				else
				{
					myTeamFormation.v 			= resultManagerCardInfo.tableOriginCardInfo.formation_2;	// 포메이션 설정(두번째 포지션의 포메이션 설정)
				}
			}
			
			//선수 덱 카드 정리
			//선수 덱 세팅
			for( int i=0 ; i<11 ; i++ )
{
				// Every slot is fetched by deck id and reset before the ability call below.
				// Ability calculation needs all 11 slots filled.
				gamePlayMyTeamCardList[i] = GetMyPlayerCardInfo( myCardDeckId[i] );		// 게임을 치룰 수 있도록 선수 덱을 게임용 덱에 세팅 
				gamePlayMyTeamCardList[i].ResetAllData();
			}
			
			
			// This runs after all 11 slots are filled, and the organization chart is computed only
			// after the abilities are set. Without a manager or its table card (code 0) only the
			// manager's bonus is left out.
			SetPlayerCardsAbility( true, ( resultManagerCardInfo != null && resultManagerCardInfo.tableOriginCardInfo != null ) ? resultManagerCardInfo.tableOriginCardInfo.index : 0, ( resultManagerCardInfo != null ) ? resultManagerCardInfo.activeSkillCount : 0, myTeamUniformIndex.v, myTeamShoesItemIndex.v, 
					myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v );
			
			// 조직력 계산
			SetGamePlayerOrganizationChart( true );
		}
		
		
		
		
		
		//상대 선수 정보(하드코딩임)
		SingleLeagueTeamTable resultSingleLeagueTeamTable = GetSingleLeagueTeamTable( 31 );
		
		
		// Name, uniform, manager, formation, AI type and emblem come straight from the team table.
		enemyTeamName					= resultSingleLeagueTeamTable.teamName;
		enemyTeamUniformIndex.v 		= resultSingleLeagueTeamTable.uniform_number;
		enemyTeamManagerIndex.v			= resultSingleLeagueTeamTable.manager;
		enemyTeamFormation.v			= resultSingleLeagueTeamTable.formation;
		enemyTeamDefenseDifficulty.v	= resultSingleLeagueTeamTable.aiType;
		enemyTeamEmblemIndex.v			= resultSingleLeagueTeamTable.markName;				// 팀 심볼 코드
		
		
		// The tutorial enemy has no shoes, no mask, mask level 1, no set deck and no manager set
		// deck.
		enemyTeamShoesItemIndex.v		= 0;
		enemyTeamMaskItemIndex.v		= 0;
		enemyTeamMaskLevel.v			= 1;
		enemyTeamSetDeckIndex.v			= 0;
		
		enemyTeamManagerSetDeckIndex.v 	= 0;
		
		enemyKakaoProfileImageURL		= string.Empty;
		
		// team_balance is stored as a percentage. For example, 85 becomes 0.85, which is used both
		// here and as each enemy card's baseAbilityRate.
		enemyTeamBalance.v 		= resultSingleLeagueTeamTable.team_balance * 0.01f;			// 상대 팀 밸런스 값
		
		enemyRepresentPlayerCode		= resultSingleLeagueTeamTable.represent_player;		// 상대 대표 선수
		
		enemyMaskShowOption				= true;
		
		// Tutorial, special and collabo set enemy tactics through UpdateEnemyTactics(0). Single
		// league and cup mode copy the five tactics fields from their tables instead.
		UpdateEnemyTactics(0);
		
		
		//상대 컴터 팀
		for( int i = 0 ; i < 11; i++ )
{
			// Each call creates new enemy PlayerInfo objects, so enemy slots are never shared with
			// an earlier match. ResetAllData runs before the table card, level, condition and the
			// table's aiPotentialIndex are filled in.
			gamePlayEnemyTeamCardList[i] 		= new GameManager.PlayerInfo();
			
			gamePlayEnemyTeamCardList[i].ResetAllData();
			
			gamePlayEnemyTeamCardList[i].tableOriginCardInfo				= GetPlayerCardTable( resultSingleLeagueTeamTable.player[i] );
			
			gamePlayEnemyTeamCardList[i].level 					= 1;
			gamePlayEnemyTeamCardList[i].condition				= resultSingleLeagueTeamTable.condition;
			gamePlayEnemyTeamCardList[i].activePotentialIndex			= gamePlayEnemyTeamCardList[i].tableOriginCardInfo.aiPotentialIndex;
			gamePlayEnemyTeamCardList[i].baseAbilityRate		= resultSingleLeagueTeamTable.team_balance * 0.01f;
			
			// Both the add_ and plus_add_ bonuses are zero for the tutorial enemy. Special mode
			// and single league fill add_ from their tables instead.
			gamePlayEnemyTeamCardList[i].add_shoot_ability.v				= 0;
			gamePlayEnemyTeamCardList[i].add_dribble_ability.v			= 0;
			gamePlayEnemyTeamCardList[i].add_defensive_ability.v			= 0;
			gamePlayEnemyTeamCardList[i].add_passing_ability.v			= 0;
			gamePlayEnemyTeamCardList[i].add_speed_ability.v				= 0;
			gamePlayEnemyTeamCardList[i].add_catch_ability.v				= 0;
			gamePlayEnemyTeamCardList[i].add_stamina_ability.v			= 0;
			
			gamePlayEnemyTeamCardList[i].plus_add_shoot_ability.v		= 0;
			gamePlayEnemyTeamCardList[i].plus_add_dribble_ability.v		= 0;
			gamePlayEnemyTeamCardList[i].plus_add_defensive_ability.v	= 0;
			gamePlayEnemyTeamCardList[i].plus_add_passing_ability.v		= 0;
			gamePlayEnemyTeamCardList[i].plus_add_speed_ability.v		= 0;
			gamePlayEnemyTeamCardList[i].plus_add_catch_ability.v		= 0;
			gamePlayEnemyTeamCardList[i].plus_add_stamina_ability.v		= 0;
		}
		
		// The enemy manager comes from the table with an active skill count of 1, followed by the
		// equipment values set above.
		SetPlayerCardsAbility(	false, 
								resultSingleLeagueTeamTable.manager, 
								1, 
								enemyTeamUniformIndex.v, 
								enemyTeamShoesItemIndex.v, 
								enemyTeamMaskItemIndex.v, 
								enemyTeamMaskLevel.v, 
								enemyTeamSetDeckIndex.v );
		
		// 조직력 계산
		SetGamePlayerOrganizationChart( false );
	}
	
	
	
	
	//스페셜 리그
	private void SetPlayersInfo_SpecialMode()
{
		{
			// Unlike the tutorial, my side is built only when logged in, and the enemy side is
			// always built.
			if( NetManager.Instance.bLoginSuccess )
{
				myTeamDefenseDifficulty.v 		= 1;
				
				//나의 덱구성
				// 나의 믿을 만한 코치 덱 장착

				ManagerInfo resultManagerCardInfo		= GetDeckManagerCardInfo();
				
				if( resultManagerCardInfo != null && resultManagerCardInfo.tableOriginCardInfo != null )
				{
					if( myManagerDeckFormationIndex.v == 0 )
					{
						myTeamFormation.v 			= resultManagerCardInfo.tableOriginCardInfo.formation_1;	// 포메이션 설정(첫번째 포지션의 포메이션-기본)
					}
					else
					{
						myTeamFormation.v 			= resultManagerCardInfo.tableOriginCardInfo.formation_2;	// 포메이션 설정(두번째 포지션의 포메이션 설정)
					}
				}
				
				//선수 덱 카드 정리
				//선수 덱 세팅
				for( int i=0 ; i<11 ; i++ )
{
					// The loan player replaces the deck card only in the chosen substitute slot,
					// and only when its info index is above 0, its unique id is 0 or more, and its
					// code is above 0. For example, with a substitute index of 3 and all three
					// checks passing, slot 3 receives specialModeLoanPlayerInfo itself. If any
					// check fails, the slot gets the deck card.
					if( specialModeSelected_SubstituteIndex == i && 
						specialModeLoanPlayerInfo.index > 0 && 
						specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID >= 0 && 
						specialModeLoanPlayerCard.m_tBaseCard.m_nCode > 0 )
					{
						gamePlayMyTeamCardList[i] = specialModeLoanPlayerInfo;		// 게임을 치룰 수 있도록 선수 덱을 게임용 덱에 세팅 
					}
					else
					{
						gamePlayMyTeamCardList[i] = GetMyPlayerCardInfo( myCardDeckId[i] );
					}
					
					gamePlayMyTeamCardList[i].ResetAllData();
				}
				
				
				// This call reads the manager's table card without the null check used for the
				// formation. A deck manager with a table card must exist before this builder runs,
				// and the same holds in the single league, cup and collabo builders.
				SetPlayerCardsAbility( true, resultManagerCardInfo.tableOriginCardInfo.index, resultManagerCardInfo.activeSkillCount, myTeamUniformIndex.v, myTeamShoesItemIndex.v, 
						myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v );
				
				// 조직력 계산
				SetGamePlayerOrganizationChart( true );
			}
			
		}
		{
			//상대 선수 정보(하드코딩임)
			GameManager.SpecialStage resultSpecialStageTable = GetSpecialStageTable( specialModeStageIndex.v );
			
			// The enemy team is found in two steps. The stage index gives a stage, and that
			// stage's teamNumber selects the special stage team.
			GameManager.SpecialStageTeam resultSpecialStageTeamTable = GetSpecialStageTeamTable( resultSpecialStageTable.teamNumber );
			
			
			enemyTeamUniformIndex.v 		= resultSpecialStageTeamTable.uniformIndex;
			enemyTeamManagerIndex.v			= resultSpecialStageTeamTable.managerCode;
			// The active skill count is stored in a field here and read back from that field in
			// the ability call below.
			enemyTeamManagerActiveSkill.v	= 1;
			enemyTeamShoesItemIndex.v		= 0;
			enemyTeamMaskItemIndex.v		= 0;
			enemyTeamMaskLevel.v			= 1;
			enemyTeamSetDeckIndex.v			= 0;
			
			enemyTeamManagerSetDeckIndex.v 	= 0;
			
			
			enemyTeamEmblemIndex.v			= resultSpecialStageTeamTable.emblemIndex;
			enemyTeamFormation.v			= resultSpecialStageTeamTable.formationIndex;
			enemyTeamDefenseDifficulty.v	= resultSpecialStageTeamTable.defenseType;
			
			
			enemyTeamName					= resultSpecialStageTeamTable.teamName;
			
			enemyKakaoProfileImageURL		= string.Empty;
			
			enemyTeamBalance.v 				= resultSpecialStageTeamTable.teamBalance * 0.01f;			// 상대 팀 밸런스 값
			
			enemyRepresentPlayerCode		= resultSpecialStageTeamTable.representPlayerIndex;		// 상대 대표 선수
			
			enemyMaskShowOption				= true;
			
			UpdateEnemyTactics(0);
			
			
			//상대 컴터 팀
			for( int i = 0; i < 11; i++ )
{
				gamePlayEnemyTeamCardList[i] 					= new GameManager.PlayerInfo();
				
				gamePlayEnemyTeamCardList[i].ResetAllData();
				
				gamePlayEnemyTeamCardList[i].tableOriginCardInfo				= GetPlayerCardTable( resultSpecialStageTeamTable.playerIndex[i] );
				
				gamePlayEnemyTeamCardList[i].baseAbilityRate		= resultSpecialStageTeamTable.teamBalance * 0.01f;
				// The special enemy's level and add_ abilities come from the stage team table, and
				// plus_add_ stays zero.
				gamePlayEnemyTeamCardList[i].level 					= resultSpecialStageTeamTable.teamLevel;
				gamePlayEnemyTeamCardList[i].condition				= resultSpecialStageTeamTable.condition;
				gamePlayEnemyTeamCardList[i].activePotentialIndex			= gamePlayEnemyTeamCardList[i].tableOriginCardInfo.aiPotentialIndex;
				
				gamePlayEnemyTeamCardList[i].add_shoot_ability.v				= resultSpecialStageTeamTable.shoot_ability;
				gamePlayEnemyTeamCardList[i].add_dribble_ability.v			= resultSpecialStageTeamTable.dribble_ability;
				gamePlayEnemyTeamCardList[i].add_defensive_ability.v			= resultSpecialStageTeamTable.defensive_ability;
				gamePlayEnemyTeamCardList[i].add_passing_ability.v			= resultSpecialStageTeamTable.passing_ability;
				gamePlayEnemyTeamCardList[i].add_speed_ability.v				= resultSpecialStageTeamTable.speed_ability;
				gamePlayEnemyTeamCardList[i].add_catch_ability.v				= resultSpecialStageTeamTable.catch_ability;
				gamePlayEnemyTeamCardList[i].add_stamina_ability.v			= resultSpecialStageTeamTable.stamina_ability;
				
				gamePlayEnemyTeamCardList[i].plus_add_shoot_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_dribble_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_defensive_ability.v	= 0;
				gamePlayEnemyTeamCardList[i].plus_add_passing_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_speed_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_catch_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_stamina_ability.v		= 0;
			}
			
			SetPlayerCardsAbility(	false,
									enemyTeamManagerIndex.v,
									enemyTeamManagerActiveSkill.v,
									enemyTeamUniformIndex.v, 
									enemyTeamShoesItemIndex.v, 
									enemyTeamMaskItemIndex.v, 
									enemyTeamMaskLevel.v, 
									enemyTeamSetDeckIndex.v );
			
			// 조직력 계산
			SetGamePlayerOrganizationChart( false );
		}
	}
	
	// 슈퍼리그 게임 정보 얻기(나의 정보)
	public void SetPlayersInfo_SingleLeague()
{
		{
			// Unlike the tutorial and special builders, my side here is built without a login
			// check.
			myTeamDefenseDifficulty.v = 1;
			
			//나의 덱구성
			// 나의 믿을 만한 코치 덱 장착
			
			ManagerInfo resultManagerCardInfo		= GetDeckManagerCardInfo();
			
			if( resultManagerCardInfo != null && resultManagerCardInfo.tableOriginCardInfo != null )
			{
				if( myManagerDeckFormationIndex.v == 0 )
				{
					myTeamFormation.v 			= resultManagerCardInfo.tableOriginCardInfo.formation_1;	// 포메이션 설정(첫번째 포지션의 포메이션-기본)
				}
				else
				{
					myTeamFormation.v 			= resultManagerCardInfo.tableOriginCardInfo.formation_2;	// 포메이션 설정(두번째 포지션의 포메이션 설정)
				}
			}
			
			//선수 덱 카드 정리
			//선수 덱 세팅
			for( int i=0 ; i<11 ; i++ )
{
				gamePlayMyTeamCardList[i] = GetMyPlayerCardInfo( myCardDeckId[i] );		// 게임을 치룰 수 있도록 선수 덱을 게임용 덱에 세팅 
				gamePlayMyTeamCardList[i].ResetAllData();
			}
			
			
			SetPlayerCardsAbility( true, resultManagerCardInfo.tableOriginCardInfo.index, resultManagerCardInfo.activeSkillCount, myTeamUniformIndex.v, myTeamShoesItemIndex.v, 
					myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v );
			
			// 조직력 계산
			SetGamePlayerOrganizationChart( true );
		}
		{
			//상대 선수 정보(하드코딩임)
			int scheduleIndex = GetScheduleIndex();
			
			// The same scheduleIndex also selects the level table further down.
			SingleLeagueScheduleTable getScheduleTable = GetSingleLeagueScheduleTable( scheduleIndex );
			
			int enemyTeamIndex = GetMatchTeamIndex();
			
			// 전국 대회 모드일 때
			if( cupModeGame == true )
			{
				for( int ii=1; ii<Instance.m_nLeagueInfoList.Count; ii++ )
				{
					if( Instance.cupmodeRound-1 == Instance.m_nLeagueInfoList[ii].m_nRound )
					{
						enemyTeamIndex = Instance.m_nLeagueInfoList[ii].m_nTeamIndex;
						
						break;
						
					}
				}
			}
			
			
			// A mismatch with the schedule's team2[0] is only logged. The enemyTeamIndex chosen
			// above is still used.
			if( getScheduleTable.team2[0] != enemyTeamIndex )
				UnityEngine.Debug.Log(string.Format("Error !!!!!!!!!!!!!!!!" +
					"        getScheduleTable.team2[0]={0} , enemyTeamIndex={1}", getScheduleTable.team2[0], enemyTeamIndex));
			
			SingleLeagueTeamTable resultSingleLeagueTeamTable = GetSingleLeagueTeamTable( enemyTeamIndex );
			
			// The chosen index is stored in singleLeagueEnemyTeamIndex before the team fields are
			// filled.
			singleLeagueEnemyTeamIndex		= enemyTeamIndex;
			
			enemyTeamName					= resultSingleLeagueTeamTable.teamName;
			
			// 전국 대회 모드일 때
			if( cupModeGame == true )
			{
				// In cup mode the displayed name comes from cupEnemyTeamName, while every other
				// field still comes from the single league team table.
				enemyTeamName				= cupEnemyTeamName;
			}
			
			
			enemyTeamUniformIndex.v 		= resultSingleLeagueTeamTable.uniform_number;
			enemyTeamManagerIndex.v			= resultSingleLeagueTeamTable.manager;
			enemyTeamManagerActiveSkill.v	= 1;
			enemyTeamFormation.v			= resultSingleLeagueTeamTable.formation;
			enemyTeamDefenseDifficulty.v	= resultSingleLeagueTeamTable.aiType;
			enemyTeamEmblemIndex.v			= resultSingleLeagueTeamTable.markName;				// 팀 심볼 코드
			
			
			enemyTeamShoesItemIndex.v		= 0;
			enemyTeamMaskItemIndex.v		= 0;
			enemyTeamMaskLevel.v			= 1;
			// Here the enemy set deck comes from the table, whereas the tutorial, special and
			// collabo builders use 0.
			enemyTeamSetDeckIndex.v			= resultSingleLeagueTeamTable.setDeck;
			
			enemyTeamManagerSetDeckIndex.v 	= 0;
			
			enemyKakaoProfileImageURL		= string.Empty;
			
			enemyTeamBalance.v 				= resultSingleLeagueTeamTable.team_balance * 0.01f;			// 상대 팀 밸런스 값
			
			enemyRepresentPlayerCode		= resultSingleLeagueTeamTable.represent_player;		// 상대 대표 선수
			
			enemyMaskShowOption				= true;
			
			
			// 전술
			enemyTacticsAttack				= resultSingleLeagueTeamTable.tacticsAttack;
			// All five tactics values are copied from the team table instead of calling
			// UpdateEnemyTactics(0).
			enemyTacticsDefense				= resultSingleLeagueTeamTable.tacticsDefense;
			enemyTacticsShoot				= resultSingleLeagueTeamTable.tacticsShoot;
			enemyTacticsPass				= resultSingleLeagueTeamTable.tacticsPass;
			enemyTacticsBreakthrough		= resultSingleLeagueTeamTable.tacticsBreakthrough;
			
			
			// 하드코딩 카드 레벨
			SingleLeaguelevelTable resultSingleLeaguelevelTable        = GetSingleLeaguelevelTable( scheduleIndex );
			
			
			//상대 컴터 팀
			for( int i=0 ; i<11 ; i++ )
{
				gamePlayEnemyTeamCardList[i] 					= new GameManager.PlayerInfo();
				
				gamePlayEnemyTeamCardList[i].ResetAllData();
				
				gamePlayEnemyTeamCardList[i].tableOriginCardInfo				= GetPlayerCardTable( resultSingleLeagueTeamTable.player[i] );
				
				// The players come from the team table, but level and add_ abilities come from the
				// level table keyed by scheduleIndex. Enemy strength therefore follows the
				// schedule position rather than the team.
				gamePlayEnemyTeamCardList[i].level 					= resultSingleLeaguelevelTable.level;
				gamePlayEnemyTeamCardList[i].condition				= resultSingleLeagueTeamTable.condition;
				gamePlayEnemyTeamCardList[i].activePotentialIndex			= gamePlayEnemyTeamCardList[i].tableOriginCardInfo.aiPotentialIndex;
				gamePlayEnemyTeamCardList[i].baseAbilityRate		= resultSingleLeagueTeamTable.team_balance * 0.01f;
				
				gamePlayEnemyTeamCardList[i].add_shoot_ability.v				= resultSingleLeaguelevelTable.shoot_ability;
				gamePlayEnemyTeamCardList[i].add_dribble_ability.v			= resultSingleLeaguelevelTable.dribble_ability;
				gamePlayEnemyTeamCardList[i].add_defensive_ability.v			= resultSingleLeaguelevelTable.defensive_ability;
				gamePlayEnemyTeamCardList[i].add_passing_ability.v			= resultSingleLeaguelevelTable.passing_ability;
				gamePlayEnemyTeamCardList[i].add_speed_ability.v				= resultSingleLeaguelevelTable.speed_ability;
				gamePlayEnemyTeamCardList[i].add_catch_ability.v				= resultSingleLeaguelevelTable.catch_ability;
				gamePlayEnemyTeamCardList[i].add_stamina_ability.v			= resultSingleLeaguelevelTable.stamina_ability;
				
				gamePlayEnemyTeamCardList[i].plus_add_shoot_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_dribble_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_defensive_ability.v	= 0;
				gamePlayEnemyTeamCardList[i].plus_add_passing_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_speed_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_catch_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_stamina_ability.v		= 0;
				
			}
			
			// As in the tutorial, the manager comes from the table with an active skill count of
			// 1.
			SetPlayerCardsAbility( false, 
				resultSingleLeagueTeamTable.manager, 
				1, 
				enemyTeamUniformIndex.v, 
				enemyTeamShoesItemIndex.v, 
				enemyTeamMaskItemIndex.v, 
				enemyTeamMaskLevel.v, 
				enemyTeamSetDeckIndex.v );
			
			// 조직력 계산
			SetGamePlayerOrganizationChart( false );
		}
	}
	
	// 챔피언스 게임 정보 얻기(나의 정보)
	public void SetPlayersInfo_CupMode()
{
		{
			// This follows the single league build but reads a CupTeamTable and uses no schedule
			// or level table.
			myTeamDefenseDifficulty.v = 1;
			
			//나의 덱구성
			// 나의 믿을 만한 코치 덱 장착
			
			
			ManagerInfo resultManagerCardInfo		= GetDeckManagerCardInfo();

			if( resultManagerCardInfo != null && resultManagerCardInfo.tableOriginCardInfo != null )
			{
				if( myManagerDeckFormationIndex.v == 0 )
				{
					myTeamFormation.v 			= resultManagerCardInfo.tableOriginCardInfo.formation_1;	// 포메이션 설정(첫번째 포지션의 포메이션-기본)
				}
				else
				{
					myTeamFormation.v 			= resultManagerCardInfo.tableOriginCardInfo.formation_2;	// 포메이션 설정(두번째 포지션의 포메이션 설정)
				}
			}
			
			//선수 덱 카드 정리
			//선수 덱 세팅
			for( int i=0 ; i<11 ; i++ )
{
				gamePlayMyTeamCardList[i] = GetMyPlayerCardInfo( myCardDeckId[i] );		// 게임을 치룰 수 있도록 선수 덱을 게임용 덱에 세팅 
				gamePlayMyTeamCardList[i].ResetAllData();
			}
			
			
			SetPlayerCardsAbility( true, resultManagerCardInfo.tableOriginCardInfo.index, resultManagerCardInfo.activeSkillCount, myTeamUniformIndex.v, myTeamShoesItemIndex.v, 
					myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v );
			
			// 조직력 계산
			SetGamePlayerOrganizationChart( true );
		}
		{
			//상대 선수 정보(하드코딩임)
			int enemyTeamIndex = GetMatchTeamIndex();
			
			// 전국 대회 모드일 때
			if( cupModeGame == true )
			{
				// This is the same round lookup as in the single league builder. Index 0 is
				// skipped, and an unmatched round keeps GetMatchTeamIndex.
				for( int ii=1; ii<Instance.m_nLeagueInfoList.Count; ii++ )
				{
					if( Instance.cupmodeRound-1 == Instance.m_nLeagueInfoList[ii].m_nRound )
					{
						enemyTeamIndex = Instance.m_nLeagueInfoList[ii].m_nTeamIndex;
						
						break;
					}
				}
			}
			
			
			CupTeamTable resultSingleLeagueTeamTable		= GetCupTeamTable( enemyTeamIndex );
			
			// The chosen index is stored in singleLeagueEnemyTeamIndex, the same field the single
			// league builder uses.
			singleLeagueEnemyTeamIndex	= enemyTeamIndex;
			
			
			enemyTeamName				= resultSingleLeagueTeamTable.teamName;
			// 전국 대회 모드일 때
			if( cupModeGame == true )
			{
				enemyTeamName				= cupEnemyTeamName;
			}
			
			
			enemyTeamUniformIndex.v 	= resultSingleLeagueTeamTable.uniform_number;
			enemyTeamManagerIndex.v		= resultSingleLeagueTeamTable.manager;
			enemyTeamManagerActiveSkill.v = 1;
			enemyTeamFormation.v		= resultSingleLeagueTeamTable.formation;
			enemyTeamDefenseDifficulty.v	= resultSingleLeagueTeamTable.aiType;
			enemyTeamEmblemIndex.v			= resultSingleLeagueTeamTable.markName;				// 팀 심볼 코드
			
			
			// The set deck comes from the cup team table, while shoes, mask and manager set deck
			// stay fixed below.
			enemyTeamSetDeckIndex.v			= resultSingleLeagueTeamTable.setDeck;
			
			
			enemyTeamShoesItemIndex.v		= 0;
			enemyTeamMaskItemIndex.v		= 0;
			enemyTeamMaskLevel.v			= 1;
			enemyTeamManagerSetDeckIndex.v 	= 0;
			
			enemyKakaoProfileImageURL		= string.Empty;
			
			enemyTeamBalance.v				= resultSingleLeagueTeamTable.team_balance * 0.01f;			// 상대 팀 밸런스 값
			
			enemyRepresentPlayerCode		= resultSingleLeagueTeamTable.represent_player;		// 상대 대표 선수
			
			enemyMaskShowOption				= true;

			// 전술
			enemyTacticsAttack				= resultSingleLeagueTeamTable.tacticsAttack;
			// The five tactics values come directly from the cup team table.
			enemyTacticsDefense				= resultSingleLeagueTeamTable.tacticsDefense;
			enemyTacticsShoot				= resultSingleLeagueTeamTable.tacticsShoot;
			enemyTacticsPass				= resultSingleLeagueTeamTable.tacticsPass;
			enemyTacticsBreakthrough		= resultSingleLeagueTeamTable.tacticsBreakthrough;
			
			
			//상대 컴터 팀
			for( int i=0 ; i<11 ; i++ )
{
				gamePlayEnemyTeamCardList[i] 					= new GameManager.PlayerInfo();
				
				gamePlayEnemyTeamCardList[i].ResetAllData();
				
				gamePlayEnemyTeamCardList[i].tableOriginCardInfo				= GetPlayerCardTable( resultSingleLeagueTeamTable.player[i] );
				
				// Cup mode enemies are fixed at level 1 with every bonus ability at zero. Only
				// team_balance through baseAbilityRate and condition vary their strength.
				gamePlayEnemyTeamCardList[i].level 					= 1;
				gamePlayEnemyTeamCardList[i].condition				= resultSingleLeagueTeamTable.condition;
				gamePlayEnemyTeamCardList[i].activePotentialIndex			= gamePlayEnemyTeamCardList[i].tableOriginCardInfo.aiPotentialIndex;
				gamePlayEnemyTeamCardList[i].baseAbilityRate		= resultSingleLeagueTeamTable.team_balance * 0.01f;
				
				gamePlayEnemyTeamCardList[i].add_shoot_ability.v				= 0;
				gamePlayEnemyTeamCardList[i].add_dribble_ability.v			= 0;
				gamePlayEnemyTeamCardList[i].add_defensive_ability.v			= 0;
				gamePlayEnemyTeamCardList[i].add_passing_ability.v			= 0;
				gamePlayEnemyTeamCardList[i].add_speed_ability.v				= 0;
				gamePlayEnemyTeamCardList[i].add_catch_ability.v				= 0;
				gamePlayEnemyTeamCardList[i].add_stamina_ability.v			= 0;
				
				gamePlayEnemyTeamCardList[i].plus_add_shoot_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_dribble_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_defensive_ability.v	= 0;
				gamePlayEnemyTeamCardList[i].plus_add_passing_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_speed_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_catch_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_stamina_ability.v		= 0;
			}
			
			SetPlayerCardsAbility( false, 
				resultSingleLeagueTeamTable.manager, 
				1, 
				enemyTeamUniformIndex.v, 
				enemyTeamShoesItemIndex.v, 
				enemyTeamMaskItemIndex.v, 
				enemyTeamMaskLevel.v, 
				enemyTeamSetDeckIndex.v );
			
			// 조직력 계산
			SetGamePlayerOrganizationChart( false );
		}
	}
	
	// 콜라보 몬스터 게임 정보 얻기(나의 정보)
	public void SetPlayersInfo_CollaboMonster()
{
		{
			// The collabo enemy depends on collaboTeamIndex. LeaveGamePlay resets that index to 0,
			// so it has to be set before this builder runs.
			myTeamDefenseDifficulty.v = 1;
			
			//나의 덱구성
			// 나의 믿을 만한 코치 덱 장착
			
			ManagerInfo resultManagerCardInfo		= GetDeckManagerCardInfo();
			
			if( resultManagerCardInfo != null && resultManagerCardInfo.tableOriginCardInfo != null )
			{
				if( myManagerDeckFormationIndex.v == 0 )
				{
					myTeamFormation.v 			= resultManagerCardInfo.tableOriginCardInfo.formation_1;	// 포메이션 설정(첫번째 포지션의 포메이션-기본)
				}
				else
				{
					myTeamFormation.v 			= resultManagerCardInfo.tableOriginCardInfo.formation_2;	// 포메이션 설정(두번째 포지션의 포메이션 설정)
				}
			}
			
			//선수 덱 카드 정리
			//선수 덱 세팅
			for( int i=0 ; i<11 ; i++ )
{
				gamePlayMyTeamCardList[i] = GetMyPlayerCardInfo( myCardDeckId[i] );		// 게임을 치룰 수 있도록 선수 덱을 게임용 덱에 세팅 
				gamePlayMyTeamCardList[i].ResetAllData();
			}
			
			SetPlayerCardsAbility( true, resultManagerCardInfo.tableOriginCardInfo.index, resultManagerCardInfo.activeSkillCount, myTeamUniformIndex.v, myTeamShoesItemIndex.v, 
					myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v );
			
			// 조직력 계산
			SetGamePlayerOrganizationChart( true );
		}
		{
			//상대 선수 정보(하드코딩임)
			CollaboTeamTable resultSingleLeagueTeamTable	= GetCollaboTeamTable( collaboTeamIndex );
			
			// singleLeagueEnemyTeamIndex takes the table row's own index field rather than the
			// collaboTeamIndex used for the lookup.
			singleLeagueEnemyTeamIndex	= resultSingleLeagueTeamTable.index;
			
			
			enemyTeamName				= resultSingleLeagueTeamTable.teamName;
			
			
			enemyTeamUniformIndex.v 	= resultSingleLeagueTeamTable.uniformCode;
			enemyTeamManagerIndex.v		= resultSingleLeagueTeamTable.managerCode;
			enemyTeamManagerActiveSkill.v	= 1;
			enemyTeamFormation.v		= resultSingleLeagueTeamTable.formation;
			enemyTeamDefenseDifficulty.v	= resultSingleLeagueTeamTable.defenseType;
			enemyTeamEmblemIndex.v			= resultSingleLeagueTeamTable.emblemIndex;				// 팀 심볼 코드
			
			
			enemyTeamShoesItemIndex.v		= 0;
			enemyTeamMaskItemIndex.v		= 0;
			enemyTeamMaskLevel.v			= 1;
			enemyTeamSetDeckIndex.v			= 0;
			enemyTeamManagerSetDeckIndex.v 	= 0;
			
			enemyKakaoProfileImageURL		= string.Empty;
			
			enemyTeamBalance.v				= resultSingleLeagueTeamTable.teamBalance * 0.01f;			// 상대 팀 밸런스 값
			
			enemyRepresentPlayerCode		= resultSingleLeagueTeamTable.representPlayerCode;		// 상대 대표 선수
			
			enemyMaskShowOption				= true;
			
			
			
			// Collabo enemy tactics go through UpdateEnemyTactics(0), as in the tutorial and
			// special builders.
			UpdateEnemyTactics(0);
			
			
			//상대 컴터 팀
			for( int i=0 ; i<11 ; i++ )
{
				gamePlayEnemyTeamCardList[i] 					= new GameManager.PlayerInfo();
				
				gamePlayEnemyTeamCardList[i].ResetAllData();
				
				gamePlayEnemyTeamCardList[i].tableOriginCardInfo				= GetPlayerCardTable( resultSingleLeagueTeamTable.playerCode[i] );
				
				// The level comes from the table's playerLevel, and both bonus ability sets stay
				// zero.
				gamePlayEnemyTeamCardList[i].level 					= resultSingleLeagueTeamTable.playerLevel;
				gamePlayEnemyTeamCardList[i].condition				= resultSingleLeagueTeamTable.condition;
				gamePlayEnemyTeamCardList[i].activePotentialIndex			= gamePlayEnemyTeamCardList[i].tableOriginCardInfo.aiPotentialIndex;
				gamePlayEnemyTeamCardList[i].baseAbilityRate		= resultSingleLeagueTeamTable.teamBalance * 0.01f;
				
				gamePlayEnemyTeamCardList[i].add_shoot_ability.v				= 0;
				gamePlayEnemyTeamCardList[i].add_dribble_ability.v			= 0;
				gamePlayEnemyTeamCardList[i].add_defensive_ability.v			= 0;
				gamePlayEnemyTeamCardList[i].add_passing_ability.v			= 0;
				gamePlayEnemyTeamCardList[i].add_speed_ability.v				= 0;
				gamePlayEnemyTeamCardList[i].add_catch_ability.v				= 0;
				gamePlayEnemyTeamCardList[i].add_stamina_ability.v			= 0;
				
				gamePlayEnemyTeamCardList[i].plus_add_shoot_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_dribble_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_defensive_ability.v	= 0;
				gamePlayEnemyTeamCardList[i].plus_add_passing_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_speed_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_catch_ability.v		= 0;
				gamePlayEnemyTeamCardList[i].plus_add_stamina_ability.v		= 0;
			}
			
			// The ability call reads back the enemy fields just set, including the active skill
			// count of 1.
			SetPlayerCardsAbility( false, 
				enemyTeamManagerIndex.v, 
				enemyTeamManagerActiveSkill.v, 
				enemyTeamUniformIndex.v, 
				enemyTeamShoesItemIndex.v, 
				enemyTeamMaskItemIndex.v, 
				enemyTeamMaskLevel.v, 
				enemyTeamSetDeckIndex.v );
			
			// 조직력 계산
			SetGamePlayerOrganizationChart( false );
		}
	}
	#endregion
}
