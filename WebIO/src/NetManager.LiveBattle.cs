/*
 * Handles the live multiplayer battle exchange and the detailed-tactics load and save with the web
 * server, using request/response pairs. Each request method stores the caller's delegate in
 * callbackFuncs under its CallBackType slot, builds a packet and sends it along with a result
 * handler. Each handler parses the reply with CheckResult, writes into the GameManager,
 * MultiGameManager or TacticsManager singletons, and then reports through ProcessCallBack with a
 * success flag and a code. The end request reads both scores from GameManager when it sends, so
 * they must be final before it is called.
 */
using UnityEngine;
using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.WebRes;

public partial class NetManager : MonoBehaviour
{
	#region --- 30~49
	/// <summary>
	/// Parses the ready reply and, on success, rebuilds the enemy team state in GameManager before
	/// reporting: deck, item indexes, the eleven field players, their ability bonuses, the manager
	/// and formation, and then derived stats. Codes are -1 when the reply cannot be parsed, 1 on
	/// success and -100 on Fail. Any other result value reports nothing.
	/// </summary>
	private void LiveBattleReadyChallengerResult ( string resString )
	{
		CallBackType type = CallBackType.LIVEBATTLE_READY_CHALLENGER;

		WebResConfirmLiveBattle resPacket = CheckResult<WebResConfirmLiveBattle>
			( "LiveBattleReadyChallengerResult", resString, (int)type );

		if (resPacket == null)
		{
			ProcessCallBack ( type, false, -1 );
			
			return;
		}

		if (resPacket.m_nResult == WebResultBase.Success)
		{
			MultiGameManager.Instance.battleUniqNumber = resPacket.m_nBattleNo;

			GameManager.Instance.enemyKakaoProfileImageURL = resPacket.m_sProfileUrl;
			
			// 상대 아이템 정보 셋팅
			GameManager.Instance.ClearEnemyActiveMultiSetDeck( );
			// The enemy set-deck is cleared first so that codes from an earlier match do not
			// remain, and the packet's code list is passed by ref.
			GameManager.Instance.SetEnemyActiveMultiSetDeck( ref resPacket.m_tEnemyTeamInfo.m_cMultiDeckSetCode );

			// 20140102_멀티_부스트수정
			for ( int i = 0; i < 4; ++i )
			{
				// Our own per-game usage counters are zeroed for the new match: four boost item
				// slots and two random item slots.
				GameManager.Instance.myTeamUseBoostItemInGame[ i ] = 0;
			}
			
			for ( int i = 0; i < 2; ++i )
			{
				GameManager.Instance.myTeamUseRandomItemInGame[ i ] = 0;
			}
			
			// Enemy defense difficulty is set to 1 rather than read from the reply.
			GameManager.Instance.enemyTeamDefenseDifficulty.v = 1;
			
			// Equipment, deck, manager deck and emblem indexes are copied field by field from the
			// enemy team info into GameManager's .v wrappers.
			GameManager.Instance.enemyTeamUniformIndex.v = resPacket.m_tEnemyTeamInfo.m_nUniformCard;
			GameManager.Instance.enemyTeamShoesItemIndex.v = resPacket.m_tEnemyTeamInfo.m_nShoesCard;
			GameManager.Instance.enemyTeamMaskItemIndex.v = resPacket.m_tEnemyTeamInfo.m_nMaskCard;
			GameManager.Instance.enemyTeamMaskLevel.v = resPacket.m_tEnemyTeamInfo.m_nMaskLevel;
			GameManager.Instance.enemyTeamSetDeckIndex.v = resPacket.m_tEnemyTeamInfo.m_nSetDeckIndex;
			GameManager.Instance.enemyTeamManagerSetDeckIndex.v = resPacket.m_tEnemyTeamInfo.m_nManagerSetDeckIndex;
			GameManager.Instance.enemyTeamEmblemIndex.v = resPacket.m_tEnemyTeamInfo.m_nEmblem;
			GameManager.Instance.enemyTeamBalance.v = 1.0f; // 밸런스 정보는 클라에서 현재 정보 없이 설정값 그대로 적용 하도록 수정
			// The server's mask option is converted by ServerToClientOptionValue with VALUE_ON as
			// its second argument. The flag is true only when the result equals VALUE_ON.
			GameManager.Instance.enemyMaskShowOption = ServerToClientOptionValue( resPacket.m_tEnemyTeamInfo.m_tOptionInfo.m_nMaskVisible, (int)OPT_VALUE.VALUE_ON ) == (int)OPT_VALUE.VALUE_ON;
			
			// managerIndex stays -1 unless a slot-0 card appears. If several do, the last one
			// wins, and its active potential index becomes the manager skill.
			int managerIndex = -1;
			int managerActiveSkillIndex = 0;
			
			for ( int i = 0; i < resPacket.m_tEnemyTeamInfo.m_cPlayerCardList.Count; ++i )
			{
				// Slots 1 to 11 are field players stored at index slot-1, so slot 5 goes to
				// gamePlayEnemyTeamCardList[4]. Slot 0 is the manager, and any other slot number
				// is ignored. Array entries whose slot is not in the list keep their previous
				// PlayerInfo.
				int slotIndex = resPacket.m_tEnemyTeamInfo.m_cPlayerCardList[ i ].m_nSlot;
				if ( slotIndex >= 1 && 
					 slotIndex <= 11 )
				{
					// A fresh PlayerInfo is reset and placed in the array before it is filled.
					// Every field not copied below therefore starts from ResetAllData's values,
					// including the plus bonuses summed later.
					GameManager.PlayerInfo playerInfoEnemyTeam = new GameManager.PlayerInfo( );
					playerInfoEnemyTeam.ResetAllData( );
					
					GameManager.Instance.gamePlayEnemyTeamCardList[ slotIndex - 1 ] = playerInfoEnemyTeam;
					
					playerInfoEnemyTeam.uniqId = resPacket.m_tEnemyTeamInfo.m_cPlayerCardList[ i ].m_tBaseCard.m_nUniqueID;
					playerInfoEnemyTeam.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable( resPacket.m_tEnemyTeamInfo.m_cPlayerCardList[ i ].m_tBaseCard.m_nCode );

					playerInfoEnemyTeam.activePotentialIndex = resPacket.m_tEnemyTeamInfo.m_cPlayerCardList[ i ].m_nActivePotentialIdx;
					playerInfoEnemyTeam.condition = resPacket.m_tEnemyTeamInfo.m_cPlayerCardList[ i ].m_nCondition;
					playerInfoEnemyTeam.exp = resPacket.m_tEnemyTeamInfo.m_cPlayerCardList[ i ].m_nExp;
					playerInfoEnemyTeam.level = resPacket.m_tEnemyTeamInfo.m_cPlayerCardList[ i ].m_nLevel;
					playerInfoEnemyTeam.slotIndex = resPacket.m_tEnemyTeamInfo.m_cPlayerCardList[ i ].m_nSlot;
					
					// 플레이 패킷에 대표선수 정보가 있을 경우 대표선수값 셋팅
					if ( playerInfoEnemyTeam.uniqId == resPacket.m_tEnemyTeamInfo.m_nRepresentPlayerUniqueID )
					{
						// The representative player code is set only when a card's unique ID
						// matches. If none matches, enemyRepresentPlayerCode keeps its earlier
						// value.
						GameManager.Instance.enemyRepresentPlayerCode = playerInfoEnemyTeam.tableOriginCardInfo.index;
					}
				}
				else if ( slotIndex == 0 ) //0번슬롯은 매니저
				{
					managerIndex = i;                                          //어쩌피 인덱스만 필요
					managerActiveSkillIndex = resPacket.m_tEnemyTeamInfo.m_cPlayerCardList[ i ].m_nActivePotentialIdx;
				}
			}

			//능력치 변경정보 적용
			for ( int i = 0; i < 11; ++i )
			{
				// For each of the eleven field entries, the first ability record with the same
				// unique ID sets the base bonuses. The first matching plus record then sets the
				// plus bonuses, and a null m_PlayerPlusAbility skips that step.
				GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayEnemyTeamCardList[ i ];
				
				for ( int j = 0; j < resPacket.m_tEnemyTeamInfo.m_cPlayerAbilityList.Count; ++j )
				{
					if ( playerInfo.uniqId == resPacket.m_tEnemyTeamInfo.m_cPlayerAbilityList[ j ].m_nUniqueID )
					{
						playerInfo.add_shoot_ability.v			= resPacket.m_tEnemyTeamInfo.m_cPlayerAbilityList[ j ].m_tAddAbility.m_nShoot;
						playerInfo.add_dribble_ability.v			= resPacket.m_tEnemyTeamInfo.m_cPlayerAbilityList[ j ].m_tAddAbility.m_nDribble;
						playerInfo.add_defensive_ability.v	= resPacket.m_tEnemyTeamInfo.m_cPlayerAbilityList[ j ].m_tAddAbility.m_nDefense;
						playerInfo.add_passing_ability.v		= resPacket.m_tEnemyTeamInfo.m_cPlayerAbilityList[ j ].m_tAddAbility.m_nPass;
						playerInfo.add_speed_ability.v		= resPacket.m_tEnemyTeamInfo.m_cPlayerAbilityList[ j ].m_tAddAbility.m_nSpeed;
						playerInfo.add_catch_ability.v		= resPacket.m_tEnemyTeamInfo.m_cPlayerAbilityList[ j ].m_tAddAbility.m_nCatch;
						playerInfo.add_stamina_ability.v		= resPacket.m_tEnemyTeamInfo.m_cPlayerAbilityList[ j ].m_tAddAbility.m_nStrength;
						break;
					}
				}

				//플러스 강화
				if ( resPacket.m_tEnemyTeamInfo.m_PlayerPlusAbility != null )
				{
					for ( int j = 0; j < resPacket.m_tEnemyTeamInfo.m_PlayerPlusAbility.Count; ++j )
					{
						if ( playerInfo.uniqId == resPacket.m_tEnemyTeamInfo.m_PlayerPlusAbility[ j ].m_nUniqueID )
						{
							playerInfo.plus_add_shoot_ability.v			= resPacket.m_tEnemyTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nShoot;
							playerInfo.plus_add_dribble_ability.v		= resPacket.m_tEnemyTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nDribble;
							playerInfo.plus_add_defensive_ability.v		= resPacket.m_tEnemyTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nDefense;
							playerInfo.plus_add_passing_ability.v		= resPacket.m_tEnemyTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nPass;
							playerInfo.plus_add_speed_ability.v			= resPacket.m_tEnemyTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nSpeed;
							playerInfo.plus_add_catch_ability.v			= resPacket.m_tEnemyTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nCatch;
							playerInfo.plus_add_stamina_ability.v		= resPacket.m_tEnemyTeamInfo.m_PlayerPlusAbility[j].m_tAddAbility.m_nStrength;
							break;
						}
					}
				}
				
				// The plus bonuses are folded into the base bonuses, so base shoot 4 with plus
				// shoot 2 becomes 6. This runs for every entry, so an entry that matched no
				// ability record still has its existing add_ values raised by its plus values.
				playerInfo.add_shoot_ability.v			+= playerInfo.plus_add_shoot_ability.v;
				playerInfo.add_dribble_ability.v		+= playerInfo.plus_add_dribble_ability.v;
				playerInfo.add_defensive_ability.v		+= playerInfo.plus_add_defensive_ability.v;
				playerInfo.add_passing_ability.v		+= playerInfo.plus_add_passing_ability.v;
				playerInfo.add_speed_ability.v			+= playerInfo.plus_add_speed_ability.v;
				playerInfo.add_catch_ability.v			+= playerInfo.plus_add_catch_ability.v;
				playerInfo.add_stamina_ability.v		+= playerInfo.plus_add_stamina_ability.v;
				
				// plusPoint is the sum of the seven plus bonuses truncated to an int. For example,
				// plus shoot 2, plus dribble 3 and the rest 0 give 5.
				float fPlusPoint = playerInfo.plus_add_shoot_ability.v +
								   playerInfo.plus_add_dribble_ability.v +
								   playerInfo.plus_add_defensive_ability.v +
								   playerInfo.plus_add_passing_ability.v +
								   playerInfo.plus_add_speed_ability.v +
								   playerInfo.plus_add_catch_ability.v +
								   playerInfo.plus_add_stamina_ability.v;
				playerInfo.plusPoint = (int)fPlusPoint;	
			}
			
			// 매니저 정보 셋팅
			if ( managerIndex >= 0 )
			{
				// The manager's base card code becomes the manager index and is looked up in the
				// manager table. Formation index 0 selects formation_1 and any other value selects
				// formation_2. If the table has no entry, the formation keeps its previous value.
				GameManager.Instance.enemyTeamManagerIndex.v = resPacket.m_tEnemyTeamInfo.m_cPlayerCardList[ managerIndex ].m_tBaseCard.m_nCode;
				GameManager.Instance.enemyTeamManagerActiveSkill.v = managerActiveSkillIndex;

				GameManager.ManagerCardTable mrTable = GameManager.Instance.GetManagerTableData( GameManager.Instance.enemyTeamManagerIndex.v );
				if ( mrTable != null )
				{
					if( resPacket.m_tEnemyTeamInfo.m_nFormationIndex == 0 )
						GameManager.Instance.enemyTeamFormation.v = mrTable.formation_1;
					else
						GameManager.Instance.enemyTeamFormation.v = mrTable.formation_2;
				}
			}
			else
			{
				// Without a slot-0 card the manager index becomes 0, while the active skill and
				// the formation stay as they were.
				GameManager.Instance.enemyTeamManagerIndex.v = 0;
			}

			// 스탯적용
			GameManager.Instance.SetPlayerCardsAbility( false,
														GameManager.Instance.enemyTeamManagerIndex.v,
														GameManager.Instance.enemyTeamManagerActiveSkill.v,
														GameManager.Instance.enemyTeamUniformIndex.v,
														GameManager.Instance.enemyTeamShoesItemIndex.v,
														GameManager.Instance.enemyTeamMaskItemIndex.v,
														GameManager.Instance.enemyTeamMaskLevel.v,
														GameManager.Instance.enemyTeamSetDeckIndex.v );

			// 전술인원 셋팅
			GameManager.Instance.SetGamePlayerOrganizationChart( false );
			
			// Success is reported only after SetPlayerCardsAbility and
			// SetGamePlayerOrganizationChart, both called with false, have run on the enemy values
			// written above.
			ProcessCallBack ( type, true, 1);
		}
		else if (resPacket.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack ( type, false, -100);
		}
	}

	// 라이브경기_시작_요청
	public void LiveBattleStartRequest ( CallBackFunc del, long battleNo, int battleType, bool bMaster, string enemyKakaoId )
	{
		// Registers the delegate in the LIVEBATTLE_START slot, replacing any delegate stored there
		// by an earlier request.
		callbackFuncs[ (int)CallBackType.LIVEBATTLE_START ] = del;

		WebReqStartLiveBattle reqPacket = new WebReqStartLiveBattle ( );

		reqPacket.m_Content.m_nBattleNo		= battleNo;
		// battleType is narrowed to a byte and the master flag is encoded as 1 or 0. The opponent
		// account string is sent as given.
		reqPacket.m_Content.m_nBattleType	= (byte)battleType;
		reqPacket.m_Content.m_nMasterFlag	= (byte)(bMaster ? 1 : 0);
		reqPacket.m_Content.m_sEnemyAccount	= enemyKakaoId;

		SendMessageToServer ( reqPacket, LiveBattleStartResult, (int)CallBackType.LIVEBATTLE_START );
	}

	/// <summary>
	/// On success it updates the ticket count and next match date, applies the equipment use and
	/// logs the game start with 'R' and the net battle type. Codes are -1 when the reply cannot be
	/// parsed, 1 on success and -100 on Fail.
	/// </summary>
	private void LiveBattleStartResult ( string resString )
	{
		CallBackType type = CallBackType.LIVEBATTLE_START;

		WebResStartLiveBattle resPacket = CheckResult<WebResStartLiveBattle> ( "LiveBattleStartResult", resString, (int)type );
		
		if (resPacket == null)
		{
			ProcessCallBack ( type, false, -1 );
			return;
		}

		if (resPacket.m_nResult == WebResultBase.Success)
		{
			GameManager gameMgr = GameManager.Instance;

			gameMgr.myMultiGameTicketCount.v = resPacket.m_nLiveBattleTicket;

			MultiGameManager.Instance.nextMinGameDate = resPacket.m_tEnableMatchDate;
			// The server reports which uniform and shoes were used and UseEquipItemByPlayGame
			// applies that. Its return value is kept in remainItemZeroGamePlay.
			gameMgr.remainItemZeroGamePlay = gameMgr.UseEquipItemByPlayGame ( resPacket.m_nUsedUniform, resPacket.m_nUsedShoes );
			FenretoLogManager.Instance.GameStart( 'R', MultiGameManager.Instance.netBattleType, string.Empty, gameMgr.enemyKakaoId, 0, 0, 0, 0 );
			ProcessCallBack ( type, true, 1 );
		}
		else if (resPacket.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack ( type, false, -100 );
		}

	}

	// 라이브경기_종료_요청
	public void LiveBattleEndRequest ( CallBackFunc del, long battleNo, int battleType, bool bMaster, string enemyKakaoId, 
			int giveUpType )
	{
		// Uses its own LIVEBATTLE_END slot, so it does not touch the start request's delegate.
		callbackFuncs[ (int)CallBackType.LIVEBATTLE_END ] = del;

		WebReqEndLiveBattle reqPacket = new WebReqEndLiveBattle ( );

		reqPacket.m_Content.m_nBattleNo		= battleNo;
		reqPacket.m_Content.m_nBattleType	= (byte)battleType;
		reqPacket.m_Content.m_nMasterFlag	= (byte)(bMaster ? 1 : 0);
		reqPacket.m_Content.m_sEnemyAccount	= enemyKakaoId;
		// Scores are read from GameManager at send time. In the default unchecked context each
		// byte cast keeps the low 8 bits, so 300 would become 44. giveUpType is sent as the result
		// type.
		reqPacket.m_Content.m_nMyGoal		= (byte)GameManager.Instance.myTeamScore.v;
		reqPacket.m_Content.m_nEnemyGoal	= (byte)GameManager.Instance.enemyTeamScore.v;
		reqPacket.m_Content.m_nResultType	= (byte)giveUpType;

		SendMessageToServer ( reqPacket, LiveBattleEndResult, (int)CallBackType.LIVEBATTLE_END );
	}

	/// <summary>
	/// On success it overwrites the local whistle, gold, cash and social counts with the server's
	/// final totals, hands the three reward items to SetReward and logs the game end.
	/// </summary>
	private void LiveBattleEndResult ( string resString )
	{
		CallBackType type = CallBackType.LIVEBATTLE_END;

		WebResEndLiveBattle resPacket = CheckResult<WebResEndLiveBattle> ( "LiveBattleEndResult", resString, (int)type );
		
		if (resPacket == null)
		{
			ProcessCallBack ( type, false, -1 );
			return;
		}

		if (resPacket.m_nResult == WebResultBase.Success)
		{
			// 리워드 셋팅
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			GameManager.Instance.myGold.v			= resPacket.m_nFinalGold;
			GameManager.Instance.myCash.v			= resPacket.m_nFinalCash;
			GameManager.Instance.mySocialCount.v	= resPacket.m_nFinalSocialCount;

			// Each of the three reward slots passes its item code, its remaining count and whether
			// its storage type equals DIRECT. The last two arguments are fixed at 0.
			GameManager.Instance.SetReward( resPacket.m_tBaseReward.m_cWinItem.m_tItemCard.m_nCode,
											resPacket.m_tBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode,
											resPacket.m_tBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode,
											resPacket.m_tBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount,
											resPacket.m_tBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount,
											resPacket.m_tBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount,
											resPacket.m_tBaseReward.m_cWinItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
											resPacket.m_tBaseReward.m_cWinWithoutLosePoint.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
											resPacket.m_tBaseReward.m_cWinOver3PointGap.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
											resPacket.m_tBaseReward.m_nGold,
											0,
											0 );
			// 로그 기록
			int[] ID = new int[3];
			int[] Cnt = new int[3];

			// ID and Cnt start as zeros, and a slot is filled only when its item code is positive.
			// For example, codes 0, 7 and 0 with count 2 on the second slot give ID {0,7,0} and
			// Cnt {0,2,0}.
			if ( resPacket.m_tBaseReward.m_cWinItem.m_tItemCard.m_nCode > 0 ) {
				ID[0] = resPacket.m_tBaseReward.m_cWinItem.m_tItemCard.m_nCode;
				Cnt[0] = resPacket.m_tBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount;
			}
				
			if ( resPacket.m_tBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode > 0 ) {
				ID[1] = resPacket.m_tBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode;
				Cnt[1] = resPacket.m_tBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount;
			}
				
			if ( resPacket.m_tBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode > 0 ) {
				ID[2] = resPacket.m_tBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode;
				Cnt[2] = resPacket.m_tBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount;
			}
			
			// GameEnd receives the reward arrays, gold, both scores, battle type, opponent
			// account, game result and real play time. The other numeric arguments are fixed at 0.
			FenretoLogManager.Instance.GameEnd( 
				'R', ID, Cnt, resPacket.m_tBaseReward.m_nGold,
				GameManager.Instance.myTeamScore.v,
				GameManager.Instance.enemyTeamScore.v,
				0,//공짜여부
				0,//0:정상,1:약팀
				MultiGameManager.Instance.netBattleType,
				string.Empty,
				GameManager.Instance.enemyKakaoId,
				MultiGameManager.Instance.gameResult,
				0,
				0,
				GameManager.Instance.gamePlayRealTime.v,
				0,
				0,
				0,
				0
			);

			ProcessCallBack ( type, true, 1 );

		}
		else if (resPacket.m_nResult == WebResultBase.Fail)
		{
			// A Fail carrying E_LiveBattle_ExistEnemyMatchResult reports false with code 1, which
			// separates it from any other Fail, reported as -100.
			if ( resPacket.m_nResKey == ResInfo.E_LiveBattle_ExistEnemyMatchResult )
			{
				ProcessCallBack ( type, false, 1 );
			}
			else
			{
				ProcessCallBack ( type, false, -100 );
			}
		}
	}
	#endregion

	#region 전술 	PacketNo : 146/147
	/// <summary>
	/// Requests the saved detailed tactics. The reply goes to DetailTacticsLoadResult through the
	/// DETAILTACTICSTLOAD slot, and the request carries no fields.
	/// </summary>
	public void DetailTacticsLoadRequest ( CallBackFunc del )
	{
		callbackFuncs[ (int)CallBackType.DETAILTACTICSTLOAD ] = del;
        
		WebReqLoadTactics reqPacket = new WebReqLoadTactics();

		SendMessageToServer ( reqPacket, DetailTacticsLoadResult, (int)CallBackType.DETAILTACTICSTLOAD );
	}

	/// <summary>
	/// Merges server tactics into TacticsManager's myTacticsFormationMap in place. It only updates
	/// formations already in the map and never adds new ones.
	/// </summary>
	public void DetailTacticsLoadResult ( string resString )
	{
		WebResLoadTactics resPacket = CheckResult<WebResLoadTactics> ( "DetailTacticsLoadResult", resString, (int)CallBackType.DETAILTACTICSTLOAD );
		
		if (resPacket == null)
		{
			ProcessCallBack ( CallBackType.DETAILTACTICSTLOAD, false, -1 );
			return;
		}
 
		if (resPacket.m_nResult == WebResultBase.Success)
		{
			// An existTactics of -1 or lower means nothing is stored, and it is reported as
			// success with code 1 with no local change.
			if( resPacket.existTactics <= -1 )
			{
				ProcessCallBack ( CallBackType.DETAILTACTICSTLOAD, true, 1 );
			}
			else
			{
				TacticsManager.TacticsFormationInfo formationInfo = null;

				// Exactly ten entries of m_TacticList are read. An entry is skipped, leaving local
				// data unchanged, when its formation is 0 or below, when no local formation
				// matches it, or when its activePresetNo is 255.
				for( int i = 0; i < 10; ++i )
				{
					Debug.Log( "※※ " + (i+1) + "번째 서버 패킷의 포메이션 값 : " + resPacket.m_TacticList[i].formation );

					if( resPacket.m_TacticList[i].formation <= 0 )
					{
						Debug.Log("※※ resPacket.m_TacticList[a].formation 의 값이 '0'이다 pass");
						continue;
					}

					formationInfo = null;
					TacticsManager.Instance.myTacticsFormationMap.TryGetValue( resPacket.m_TacticList[i].formation, out formationInfo );
					if( formationInfo == null )
					{
						Debug.Log( "※※ 이건 로그가 찍히면 절대 안된다" );
					}
					else
					{
						if( resPacket.m_TacticList[i].activePresetNo == 255 )
						{
							Debug.Log( "※※ 한번도 세팅된 적이 없는 포메이션  : " + resPacket.m_TacticList[i].formation);
							continue;
						}


						// The formation key and active preset are written only after all skip
						// checks pass.
						formationInfo.formation = resPacket.m_TacticList[i].formation;
						formationInfo.activePreset = resPacket.m_TacticList[i].activePresetNo;

						// Each of the five presets copies its name and ten player details. Packet
						// index k-1 maps to local index k, so packet entry 0 lands at
						// tacticsInfoList[j][1] and local index 0 of a preset is never written.
						for( int j = 0; j < 5; ++j )
						{
							formationInfo.presetNameList[ j ] = resPacket.m_TacticList[i].presetNameList[ j ];


							for( int k = 1; k < 11; ++k )
							{
								// Each preset has its own packet list, so the switch picks
								// presetPlayerDetailList1 to 5 by preset index j. The five cases
								// differ only in which list they read.
								switch (j)
								{
								case 0:
									formationInfo.tacticsInfoList[j][k].attackPosX	= resPacket.m_TacticList[i].presetPlayerDetailList1[k-1].attackPosX;

									formationInfo.tacticsInfoList[j][k].attackPosY		= resPacket.m_TacticList[i].presetPlayerDetailList1[k-1].attackPosY;
									formationInfo.tacticsInfoList[j][k].defensePosX		= resPacket.m_TacticList[i].presetPlayerDetailList1[k-1].defensePosX;
									formationInfo.tacticsInfoList[j][k].defensePosY		= resPacket.m_TacticList[i].presetPlayerDetailList1[k-1].defensePosY;
									// Type numbers are cast directly to the TacticsPlayerInfo
									// enums, so a number with no named member becomes an unnamed
									// enum value.
									formationInfo.tacticsInfoList[j][k].attackType		= (TacticsManager.TacticsPlayerInfo.AttackType)resPacket.m_TacticList[i].presetPlayerDetailList1[k-1].attackType;
									formationInfo.tacticsInfoList[j][k].passType		= (TacticsManager.TacticsPlayerInfo.PassType)resPacket.m_TacticList[i].presetPlayerDetailList1[k-1].passType;
									formationInfo.tacticsInfoList[j][k].shootType		= (TacticsManager.TacticsPlayerInfo.ShootType)resPacket.m_TacticList[i].presetPlayerDetailList1[k-1].shootType;
									formationInfo.tacticsInfoList[j][k].breakThroughType= (TacticsManager.TacticsPlayerInfo.BreakThroughType)resPacket.m_TacticList[i].presetPlayerDetailList1[k-1].breakThroughType;
									formationInfo.tacticsInfoList[j][k].defenseType		= (TacticsManager.TacticsPlayerInfo.DefenseType)resPacket.m_TacticList[i].presetPlayerDetailList1[k-1].defenseType;
									break;
								case 1:
									formationInfo.tacticsInfoList[j][k].attackPosX		= resPacket.m_TacticList[i].presetPlayerDetailList2[k-1].attackPosX;
									formationInfo.tacticsInfoList[j][k].attackPosY		= resPacket.m_TacticList[i].presetPlayerDetailList2[k-1].attackPosY;
									formationInfo.tacticsInfoList[j][k].defensePosX		= resPacket.m_TacticList[i].presetPlayerDetailList2[k-1].defensePosX;
									formationInfo.tacticsInfoList[j][k].defensePosY		= resPacket.m_TacticList[i].presetPlayerDetailList2[k-1].defensePosY;
									formationInfo.tacticsInfoList[j][k].attackType		= (TacticsManager.TacticsPlayerInfo.AttackType)resPacket.m_TacticList[i].presetPlayerDetailList2[k-1].attackType;
									formationInfo.tacticsInfoList[j][k].passType		= (TacticsManager.TacticsPlayerInfo.PassType)resPacket.m_TacticList[i].presetPlayerDetailList2[k-1].passType;
									formationInfo.tacticsInfoList[j][k].shootType		= (TacticsManager.TacticsPlayerInfo.ShootType)resPacket.m_TacticList[i].presetPlayerDetailList2[k-1].shootType;
									formationInfo.tacticsInfoList[j][k].breakThroughType= (TacticsManager.TacticsPlayerInfo.BreakThroughType)resPacket.m_TacticList[i].presetPlayerDetailList2[k-1].breakThroughType;
									formationInfo.tacticsInfoList[j][k].defenseType		= (TacticsManager.TacticsPlayerInfo.DefenseType)resPacket.m_TacticList[i].presetPlayerDetailList2[k-1].defenseType;
									break;
								case 2:
									formationInfo.tacticsInfoList[j][k].attackPosX		= resPacket.m_TacticList[i].presetPlayerDetailList3[k-1].attackPosX;
									formationInfo.tacticsInfoList[j][k].attackPosY		= resPacket.m_TacticList[i].presetPlayerDetailList3[k-1].attackPosY;
									formationInfo.tacticsInfoList[j][k].defensePosX		= resPacket.m_TacticList[i].presetPlayerDetailList3[k-1].defensePosX;
									formationInfo.tacticsInfoList[j][k].defensePosY		= resPacket.m_TacticList[i].presetPlayerDetailList3[k-1].defensePosY;
									formationInfo.tacticsInfoList[j][k].attackType		= (TacticsManager.TacticsPlayerInfo.AttackType)resPacket.m_TacticList[i].presetPlayerDetailList3[k-1].attackType;
									formationInfo.tacticsInfoList[j][k].passType		= (TacticsManager.TacticsPlayerInfo.PassType)resPacket.m_TacticList[i].presetPlayerDetailList3[k-1].passType;
									formationInfo.tacticsInfoList[j][k].shootType		= (TacticsManager.TacticsPlayerInfo.ShootType)resPacket.m_TacticList[i].presetPlayerDetailList3[k-1].shootType;
									formationInfo.tacticsInfoList[j][k].breakThroughType= (TacticsManager.TacticsPlayerInfo.BreakThroughType)resPacket.m_TacticList[i].presetPlayerDetailList3[k-1].breakThroughType;
									formationInfo.tacticsInfoList[j][k].defenseType		= (TacticsManager.TacticsPlayerInfo.DefenseType)resPacket.m_TacticList[i].presetPlayerDetailList3[k-1].defenseType;
									break;
								case 3:
									formationInfo.tacticsInfoList[j][k].attackPosX		= resPacket.m_TacticList[i].presetPlayerDetailList4[k-1].attackPosX;
									formationInfo.tacticsInfoList[j][k].attackPosY		= resPacket.m_TacticList[i].presetPlayerDetailList4[k-1].attackPosY;
									formationInfo.tacticsInfoList[j][k].defensePosX		= resPacket.m_TacticList[i].presetPlayerDetailList4[k-1].defensePosX;
									formationInfo.tacticsInfoList[j][k].defensePosY		= resPacket.m_TacticList[i].presetPlayerDetailList4[k-1].defensePosY;
									formationInfo.tacticsInfoList[j][k].attackType		= (TacticsManager.TacticsPlayerInfo.AttackType)resPacket.m_TacticList[i].presetPlayerDetailList4[k-1].attackType;
									formationInfo.tacticsInfoList[j][k].passType		= (TacticsManager.TacticsPlayerInfo.PassType)resPacket.m_TacticList[i].presetPlayerDetailList4[k-1].passType;
									formationInfo.tacticsInfoList[j][k].shootType		= (TacticsManager.TacticsPlayerInfo.ShootType)resPacket.m_TacticList[i].presetPlayerDetailList4[k-1].shootType;
									formationInfo.tacticsInfoList[j][k].breakThroughType= (TacticsManager.TacticsPlayerInfo.BreakThroughType)resPacket.m_TacticList[i].presetPlayerDetailList4[k-1].breakThroughType;
									formationInfo.tacticsInfoList[j][k].defenseType		= (TacticsManager.TacticsPlayerInfo.DefenseType)resPacket.m_TacticList[i].presetPlayerDetailList4[k-1].defenseType;
									break;
								case 4:
									formationInfo.tacticsInfoList[j][k].attackPosX		= resPacket.m_TacticList[i].presetPlayerDetailList5[k-1].attackPosX;
									formationInfo.tacticsInfoList[j][k].attackPosY		= resPacket.m_TacticList[i].presetPlayerDetailList5[k-1].attackPosY;
									formationInfo.tacticsInfoList[j][k].defensePosX		= resPacket.m_TacticList[i].presetPlayerDetailList5[k-1].defensePosX;
									formationInfo.tacticsInfoList[j][k].defensePosY		= resPacket.m_TacticList[i].presetPlayerDetailList5[k-1].defensePosY;
									formationInfo.tacticsInfoList[j][k].attackType		= (TacticsManager.TacticsPlayerInfo.AttackType)resPacket.m_TacticList[i].presetPlayerDetailList5[k-1].attackType;
									formationInfo.tacticsInfoList[j][k].passType		= (TacticsManager.TacticsPlayerInfo.PassType)resPacket.m_TacticList[i].presetPlayerDetailList5[k-1].passType;
									formationInfo.tacticsInfoList[j][k].shootType		= (TacticsManager.TacticsPlayerInfo.ShootType)resPacket.m_TacticList[i].presetPlayerDetailList5[k-1].shootType;
									formationInfo.tacticsInfoList[j][k].breakThroughType= (TacticsManager.TacticsPlayerInfo.BreakThroughType)resPacket.m_TacticList[i].presetPlayerDetailList5[k-1].breakThroughType;
									formationInfo.tacticsInfoList[j][k].defenseType		= (TacticsManager.TacticsPlayerInfo.DefenseType)resPacket.m_TacticList[i].presetPlayerDetailList5[k-1].defenseType;
									break;
								}
							}
						}
					}
				}
				// Success is reported after the loop whether or not any entry was applied.
				ProcessCallBack ( CallBackType.DETAILTACTICSTLOAD, true, 1 );
			}
		}
		else if (resPacket.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack ( CallBackType.DETAILTACTICSTLOAD, false, -100 );
		}
	}

	/// <summary>
	/// Builds a save packet from the local formation stored under formationKey. activePresetIndex
	/// defaults to 0 and is sent as a byte.
	/// </summary>
	public void DetailTacticsSaveRequest ( CallBackFunc del, int formationKey, int activePresetIndex = 0 )
	{
		callbackFuncs[ (int)CallBackType.DETAILTACTICSTSAVE ] = del;

		WebReqSaveTactics reqPacket = new WebReqSaveTactics();

		TacticsManager.TacticsFormationInfo formationInfo = null;
		TacticsManager.Instance.myTacticsFormationMap.TryGetValue( formationKey, out formationInfo );
		// If the formation is missing, the method returns without sending anything, and the
		// delegate stored above is not called here.
		if( formationInfo == null )
		{
			Debug.Log( "※※ 이 로그 절대 찍히면 안됨" );
			return;
		}

		// Init is called on the tactic list before the formation, preset and any list entries are
		// set.
		reqPacket.m_Content.m_TacticList.Init();

		reqPacket.m_Content.m_TacticList.formation = formationKey;
		reqPacket.m_Content.m_TacticList.activePresetNo = (byte)activePresetIndex;
		ChaGuPacketLib.PktStruct.PresetPlayerDetail detailObj = new ChaGuPacketLib.PktStruct.PresetPlayerDetail();
		// Each tacticsInfoList entry is one preset. Its name is added, then players 1 to 10 in
		// order, which mirrors the load path where packet index 0 holds local index 1.
		for(int i=0; i< formationInfo.tacticsInfoList.Count; i++)
		{
			reqPacket.m_Content.m_TacticList.presetNameList.Add( formationInfo.presetNameList[i] );
			Debug.Log( (i + 1) + "번째 보내는 프리셋 이름 : " + reqPacket.m_Content.m_TacticList.presetNameList[i] );
			
			for(int j=1; j<11; j++) //순서를 보장하기 위해서 0번 인덱스는 버리고 1부터 보낸다
			{
				// Positions are narrowed to sbyte and types to byte. An sbyte cast keeps the low 8
				// bits, so 130 becomes -126.
				detailObj.attackPosX			= (sbyte)formationInfo.tacticsInfoList[i][j].attackPosX;
				detailObj.attackPosY			= (sbyte)formationInfo.tacticsInfoList[i][j].attackPosY;
				detailObj.defensePosX		= (sbyte)formationInfo.tacticsInfoList[i][j].defensePosX;
				detailObj.defensePosY		= (sbyte)formationInfo.tacticsInfoList[i][j].defensePosY;
				detailObj.attackType		= (byte)formationInfo.tacticsInfoList[i][j].attackType;
				detailObj.passType			= (byte)formationInfo.tacticsInfoList[i][j].passType;
				detailObj.shootType			= (byte)formationInfo.tacticsInfoList[i][j].shootType;
				detailObj.breakThroughType	= (byte)formationInfo.tacticsInfoList[i][j].breakThroughType;
				detailObj.defenseType		= (byte)formationInfo.tacticsInfoList[i][j].defenseType;

				//아 개 2차원 배열이 없어서 진짜 하드코딩..
				switch (i)
				{
				// Preset index i chooses which of the five detail lists receives the entry. An
				// index of 5 or more matches no case, so only its name is added.
				case 0:
					reqPacket.m_Content.m_TacticList.presetPlayerDetailList1.Add( detailObj );
					break;
				case 1:
					reqPacket.m_Content.m_TacticList.presetPlayerDetailList2.Add( detailObj );
					break;
				case 2:
					reqPacket.m_Content.m_TacticList.presetPlayerDetailList3.Add( detailObj );
					break;
				case 3:
					reqPacket.m_Content.m_TacticList.presetPlayerDetailList4.Add( detailObj );
					break;
				case 4:
					reqPacket.m_Content.m_TacticList.presetPlayerDetailList5.Add( detailObj );
					break;
				}
			}
		}

		// The reply is handled by DetailTacticsSaveResult through the DETAILTACTICSTSAVE slot.
		SendMessageToServer ( reqPacket, DetailTacticsSaveResult, (int)CallBackType.DETAILTACTICSTSAVE );
	}
	#endregion
}
