/*
 * Handles the client side of several server exchanges: starting and ending an animation
 * collaboration match, registering for rankings, reading super cup win/draw/lose totals, and
 * starting and ending a super cup match. Each Request method stores the caller's callback in
 * callbackFuncs under its message id, builds a request packet (mostly from GameManager state) and
 * sends it with the matching Result handler. Each Result handler parses the reply with
 * CheckResult, applies any reply data to GameManager on success and then reports through
 * ProcessCallBack. A null parse reports -1, success reports 1, and Fail reports -100 unless the
 * handler maps a specific error key. Boost and random item codes stored by a start handler sit in
 * GameManager slot arrays, and the matching end request reads those same arrays to tell the server
 * what was used.
 */
using UnityEngine;
using System;
using System.Linq;
using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.WebRes;

public partial class NetManager : MonoBehaviour
{
	#region Call AnimationCollabo start

	/// <summary>
	/// Applies a collaboration match start reply: it stores the team index and grade that
	/// AnimationCollaboEndGameRequest later sends back, replaces the currency balances, fills the
	/// item slot arrays and consumes equipped items before reporting success.
	/// </summary>
	public void AnimationCollaboStartGameResult( string resString )
	{
		// CheckResult returning null is treated as an unusable reply, so the callback gets false
		// with code -1 and no GameManager state is touched.
		WebResAnimationCollaboStart resPacket = CheckResult<WebResAnimationCollaboStart>( "AnimationCollaboStartGameResult", resString, SMessage.AnimationCollabo_StartGameResult );
		if( resPacket == null )
		{
			ProcessCallBack( CallBackType.ANIMATION_COLLABO_START_GAME, false, -1);
			return;
		}

		if( resPacket.m_nResult == WebResultBase.Success )
		{
			GameManager.Instance.collaboTeamIndex = resPacket.m_nTeamIndex;
			GameManager.Instance.collaboGrade = resPacket.m_Grade;
			
			// The deltas must be computed before the balances below are overwritten. Spending
			// gives a negative delta; for example cash 100 going to a final 70 yields -30.
			int addCash = (resPacket.m_nFinalCash - GameManager.Instance.myCash.v );
			// Gold is cast to int before subtraction completes, so the delta is kept as an int for
			// the log call.
			int addGold = (int)(resPacket.m_nFinalGold - GameManager.Instance.myGold.v );

			// The server's final values replace the local ones outright rather than being adjusted
			// by the deltas.
			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			
			// Only the enemy multi set deck is cleared here. Unlike the super cup start handler,
			// nothing from the reply is loaded into it.
			GameManager.Instance.ClearEnemyActiveMultiSetDeck();

			// Always four boost slots. Reply entries fill them in order and any slot past the list
			// length is zeroed, so a two-item list leaves slots 2 and 3 at 0.
			int[] boostUse = new int[4];
			for( int i = 0; i < 4; i ++ )
			{
				if( i < resPacket.m_cListBoostItem.Count )
				{
					GameManager.Instance.myTeamUseBoostItemInGame[i] = resPacket.m_cListBoostItem[i].m_nCode;
					boostUse[i] = resPacket.m_cListBoostItem[i].m_nCode;
				}
				else
				{
					GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
					boostUse[i] = 0;
				}
			}

			// Mathf.Abs turns the spend into a positive amount for the log, so a -30 cash delta is
			// logged as 30.
			FenretoLogManager.Instance.BuyBooster ('A', Mathf.Abs(addGold), Mathf.Abs( addCash ), boostUse);

			// Two random item slots are filled the same way, with missing entries set to 0. The
			// end request later sends back only the slots that are above 0.
			for( int i = 0; i < 2; i ++ )
			{
				if( i < resPacket.m_cListRandomItem.Count )
				{
					GameManager.Instance.myTeamUseRandomItemInGame[i] = resPacket.m_cListRandomItem[i].m_nCode;
				}
				else
				{
					GameManager.Instance.myTeamUseRandomItemInGame[i] = 0;
				}
			}
			// The single league random item selection is reset once the match has started with it.
			for(int i=0; i<2; i++)
			{
				GameManager.Instance.mySingleLeagueRandomItem[i] = 0;
			}
			// The equipped uniform and shoes codes are captured before UseEquipItemByPlayGame
			// consumes uses. Its return value is kept in remainItemZeroGamePlay.
			GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
			GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();
			GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(resPacket.m_nUsedUniform, resPacket.m_nUsedShoes);
			GameManager.Instance.UseItemByPlayGame( GameManager.Instance.useInGameItemCode.v );

			FenretoLogManager.Instance.GameStart ('A', 0, string.Empty, string.Empty, 0, resPacket.m_nTeamIndex, 0, 0);
			ProcessCallBack( CallBackType.ANIMATION_COLLABO_START_GAME, true, 1 );
		}
		else if (resPacket.m_nResult == WebResultBase.Fail)
		{			
			ProcessCallBack( CallBackType.ANIMATION_COLLABO_START_GAME, false, -100 );
		}
	}

	#endregion

	#region Call AnimationCollabo end

	/// <summary>
	/// Builds the collaboration end request from the team index and grade saved by the start
	/// handler, along with the final scores and the in-play gold.
	/// </summary>
	public void AnimationCollaboEndGameRequest( CallBackFunc del, long stageGold, int myScore, int enemyScore )
	{
		callbackFuncs[(int)SMessage.AnimationCollabo_EndGame] = del;
		WebReqAnimationCollaboEnd req = new WebReqAnimationCollaboEnd ();
		req.m_Content.m_nTeamIndex = GameManager.Instance.collaboTeamIndex;
		// collaboGrade is narrowed to a byte for the packet, so only its low 8 bits are sent.
		req.m_Content.m_Grade = (byte)GameManager.Instance.collaboGrade;
		req.m_Content.m_nInGameplayGold = stageGold;
		req.m_Content.m_nMyTeamGoalPoint = myScore;
		req.m_Content.m_nLosePoint = enemyScore;
		// Only slots with a code above 0 are sent, each as a single item card with count 1. Zeroed
		// slots are skipped entirely.
		for( int i = 0; i < 4; i ++ )
		{
			if( GameManager.Instance.myTeamUseBoostItemInGame[i] > 0 )
			{
				req.m_Content.m_cListBoostItem.Add(new ChaGuPacketLib.PktStruct.ITEM_CARD( GameManager.Instance.myTeamUseBoostItemInGame[i], 1 ));
			}
		}

		for( int i = 0; i < 2; i ++ )
		{
			if(GameManager.Instance.myTeamUseRandomItemInGame[i] > 0 )
			{
				req.m_Content.m_cListRandomItem.Add(new ChaGuPacketLib.PktStruct.ITEM_CARD( GameManager.Instance.myTeamUseRandomItemInGame[i], 1 ));
			}
		}

		SendMessageToServer(req, new WebIO.OnWebResult(this.AnimationCollaboEndGameResult), SMessage.AnimationCollabo_EndGame);
	}

	/// <summary>
	/// Applies the collaboration match result: it passes the three reward items to SetReward,
	/// replaces the balances, then logs the end of the game with the reward codes and the control
	/// mode.
	/// </summary>
	public void AnimationCollaboEndGameResult( string resString )
	{
		WebResAnimationCollaboEnd resPacket = CheckResult<WebResAnimationCollaboEnd>( "AnimationCollaboEndGameResult", resString, SMessage.AnimationCollabo_EndGame );
		if( resPacket == null )
		{
			ProcessCallBack( CallBackType.ANIMATION_COLLABO_END_GAME, false, -1);
			return;
		}
		
		if( resPacket.m_nResult == WebResultBase.Success )
		{
			// SetReward receives the three reward slots in a fixed order (win, win without
			// conceding, win by over 3 points): first the three item codes, then the three
			// remaining counts, then three flags that are true when the storage type is
			// REWARD_STORAGE_TYPE_DIRECT. These are followed by the base gold, the in-play gold
			// and a trailing 0.
			GameManager.Instance.SetReward(
								resPacket.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode,
                                resPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode,
								resPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode,
								resPacket.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount,
								resPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount,
								resPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount,
								resPacket.m_tMatchBaseReward.m_cWinItem.m_nRewardStorageType==(byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
								resPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_nRewardStorageType==(byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
								resPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_nRewardStorageType==(byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT,
								resPacket.m_tMatchBaseReward.m_nGold,
								resPacket.m_nInGameplayGold,
								0);

			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;

			// Log arrays use the same three-slot order as SetReward. A slot stays 0 when its
			// reward code is not above 0.
			int[] itemcodes = new int[3];
			int[] itemrem = new int[3];


			if( resPacket.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode > 0 )
			{
				itemcodes[0] = resPacket.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode;
				itemrem[0] = resPacket.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount;
			}
			if( resPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode > 0 )
			{
				itemcodes[1] = resPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode;
				itemrem[1] = resPacket.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount;
			}
			if( resPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode > 0 )
			{
				itemcodes[2] = resPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode;
				itemrem[2] = resPacket.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount;
			}

			// Control mode is mapped for the log as AI 0, analog 1 and touch 2. Any other mode
			// keeps the initial 0.
			int contromode = 0;
			if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE)
				contromode = 0;
			else if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE)
				contromode = 1;
			else if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE)
				contromode = 2;

			FenretoLogManager.Instance.GameEnd ('A', itemcodes, itemrem, resPacket.m_tMatchBaseReward.m_nGold,GameManager.Instance.myTeamScore.v,GameManager.Instance.enemyTeamScore.v, 0, 0, 0, string.Empty, string.Empty, resPacket.m_nTeamIndex, 0, contromode, GameManager.Instance.gamePlayRealTime.v, 0, 0, 0, 0);

			ProcessCallBack( CallBackType.ANIMATION_COLLABO_END_GAME, true, 1);
		}
		else if (resPacket.m_nResult == WebResultBase.Fail)
		{			
			ProcessCallBack( CallBackType.ANIMATION_COLLABO_END_GAME, false, -100 );
		}

	}


	#endregion


	#region Call register raning

	/// <summary>
	/// Each flag becomes byte 1 when true and 0 when false, one for golden goal and one for super
	/// cup registration.
	/// </summary>
	public void RegisterRankingRequest( CallBackFunc del, bool initGoldengoal, bool initSupercup )
	{
		callbackFuncs[(int)SMessage.RegisterRanking] = del;
		WebReqRegisterRankServer req = new WebReqRegisterRankServer ();
		req.m_Content.m_nNeedRegister_GoldenGoal = (byte)(initGoldengoal == true ? 1 : 0);
		req.m_Content.m_nNeedRegister_SuperCup = (byte)(initSupercup == true ? 1 : 0);
		SendMessageToServer(req, new WebIO.OnWebResult(this.RegisterRankingResult), SMessage.RegisterRanking);
	}
	
	/// <summary>
	/// Registration changes no local state; the handler only turns the result into a callback.
	/// </summary>
	void RegisterRankingResult( string resString )
	{
		WebResRegisterRankServer resPacket = CheckResult<WebResRegisterRankServer>( "RegisterRankingResult", resString, SMessage.RegisterRanking );
		if( resPacket == null )
		{
			ProcessCallBack( CallBackType.REGISTER_RANKING, false, -1);
			return;
		}
		
		if( resPacket.m_nResult == WebResultBase.Success )
		{
			ProcessCallBack( CallBackType.REGISTER_RANKING, true, 1);
		}
		else if (resPacket.m_nResult == WebResultBase.Fail)
		{			
			ProcessCallBack( CallBackType.REGISTER_RANKING, false, -100 );
		}
	}
	
	#endregion
	
	#region Call supercup info

	public void SupercupInfoRequest( CallBackFunc del )
	{
		callbackFuncs[(int)SMessage.SuperCupInfo] = del;
		WebReqSuperCupInfo req = new WebReqSuperCupInfo ();
		SendMessageToServer(req, new WebIO.OnWebResult(this.SupercupInfoResult), SMessage.SuperCupInfo);
	}

	/// <summary>
	/// On success it copies the win, draw and lose totals into GameManager before calling back, so
	/// the callback can read them.
	/// </summary>
	void SupercupInfoResult( string resString )
	{
		WebResSuperCupInfo resPacket = CheckResult<WebResSuperCupInfo>( "SupercupInfoResult", resString, SMessage.SuperCupInfo );
		if( resPacket == null )
		{
			ProcessCallBack( CallBackType.SUPERCUP_INFO, false, -1);
			return;
		}
		
		if( resPacket.m_nResult == WebResultBase.Success )
		{
			GameManager gm = GameManager.Instance;
			gm.supercupMyWinCount.v  = resPacket.nWin;
			gm.supercupMyDrawCount.v = resPacket.nDraw;
			gm.supercupMyLoseCount.v = resPacket.nLose;
			
			ProcessCallBack( CallBackType.SUPERCUP_INFO, true, 1);
		}
		else if (resPacket.m_nResult == WebResultBase.Fail)
		{			
			ProcessCallBack( CallBackType.SUPERCUP_INFO, false, -100 );
		}
	}
	
	#endregion


	#region Call supercup start

	/// <summary>
	/// The opponent id is sent as the enemy public id. The two battle league random items and the
	/// selected in-game item code are read from GameManager.
	/// </summary>
	public void SupercupGameStartRequest( CallBackFunc del, string kakaoId, bool[] selItems )
	{
		callbackFuncs[(int)SMessage.SupercupGameStart] = del;
		WebReqStartPlaySuperCup req = new WebReqStartPlaySuperCup ();
		req.m_Content.m_sEnemyPubID = kakaoId;

		req.m_Content.m_nRandomItem1 = GameManager.Instance.myBattleLeagueRandomItem[0];
		req.m_Content.m_nRandomItem2 = GameManager.Instance.myBattleLeagueRandomItem[1];

		req.m_Content.m_nUseItemCode = GameManager.Instance.useInGameItemCode.v;
		
		// The packet carries the index of each true entry, not the flags themselves. For example,
		// {true,false,true} sends bytes 0 and 2, and an empty array sends none.
		for( int i = 0; i < selItems.Length; i ++ )
		{
			if( selItems[i] == true )
			{
				req.m_Content.m_cSelectPlayItem.Add( (byte)i );
			}
		}

		SendMessageToServer(req, new WebIO.OnWebResult(this.SupercupGameStartResult), SMessage.SupercupGameStart);
	}

	/// <summary>
	/// Applies a super cup match start. It updates balances and the token count, records which
	/// items are in use, then loads the opponent's team (cards, abilities, manager, formation,
	/// tactics, equipment) into GameManager's enemy fields and recomputes their abilities before
	/// consuming the player's equipped items.
	/// </summary>
	public void SupercupGameStartResult( string resString )
	{
		WebResStartPlaySuperCup resPacket = CheckResult<WebResStartPlaySuperCup>( "SupercupGameStartResult", resString, SMessage.SupercupGameStart );
		if( resPacket == null )
		{
			ProcessCallBack( CallBackType.SUPERCUP_START_GAME, false, -1);
			return;
		}

		if( resPacket.m_nResult == WebResultBase.Success )
		{
			// The spend deltas must be taken before the balances are overwritten. They feed the
			// booster purchase log as absolute values.
			int addCash = (resPacket.m_nFinalCash - GameManager.Instance.myCash.v );
			int addGold = (int)(resPacket.m_nFinalGold - GameManager.Instance.myGold.v );

			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			GameManager.Instance.mySupercupToken.v = resPacket.m_nFinalSuperCupToken;
			
			// The enemy deck is cleared before the reply's multi deck set codes are applied, so no
			// codes from an earlier opponent remain.
			GameManager.Instance.ClearEnemyActiveMultiSetDeck();
			GameManager.Instance.SetEnemyActiveMultiSetDeck(ref resPacket.m_tTeamInfo.m_cMultiDeckSetCode);

			int[] boostUse = new int[4];
			for( int i = 0; i < 4; i ++ )
			{
				if( i < resPacket.m_cListBoostItem.Count )
				{
					GameManager.Instance.myTeamUseBoostItemInGame[i] = resPacket.m_cListBoostItem[i].m_nCode;
					boostUse[i] = resPacket.m_cListBoostItem[i].m_nCode;
				}
				else
				{
					GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
					boostUse[i] = 0;
				}
			}
			// The log uses the same four-slot boost array built just above, with zero for unused
			// slots.
			FenretoLogManager.Instance.BuyBooster('U', Mathf.Abs (addGold), Mathf.Abs (addCash), boostUse);
			for( int i = 0; i < 2; i ++ )
			{
				if( i < resPacket.m_cListRandomItem.Count )
				{
					GameManager.Instance.myTeamUseRandomItemInGame[i] = resPacket.m_cListRandomItem[i].m_nCode;
				}
				else
				{
					GameManager.Instance.myTeamUseRandomItemInGame[i] = 0;
				}
			}
			// The battle league random item choice that was sent in the request is cleared once
			// the server has confirmed the start.
			for(int i=0; i<2; i++)
			{
				GameManager.Instance.myBattleLeagueRandomItem[i] = 0;
			}
			
			// Difficulty and balance are fixed at 1 for super cup opponents rather than taken from
			// the reply.
			GameManager.Instance.enemyTeamDefenseDifficulty.v = 1;
			GameManager.Instance.enemyTeamUniformIndex.v = resPacket.m_tTeamInfo.m_nUniformCard;
			GameManager.Instance.enemyTeamShoesItemIndex.v = resPacket.m_tTeamInfo.m_nShoesCard;
			GameManager.Instance.enemyTeamMaskItemIndex.v = resPacket.m_tTeamInfo.m_nMaskCard;
			GameManager.Instance.enemyTeamMaskLevel.v = resPacket.m_tTeamInfo.m_nMaskLevel;
			GameManager.Instance.enemyTeamSetDeckIndex.v = resPacket.m_tTeamInfo.m_nSetDeckIndex;
			GameManager.Instance.enemyTeamManagerSetDeckIndex.v = resPacket.m_tTeamInfo.m_nManagerSetDeckIndex;
			GameManager.Instance.enemyTeamEmblemIndex.v = resPacket.m_tTeamInfo.m_nEmblem;
			GameManager.Instance.enemyTeamBalance.v = 1.0f;
			// The mask is shown only when the converted server option equals VALUE_ON. VALUE_ON is
			// also the default passed to the converter.
			GameManager.Instance.enemyMaskShowOption = ( ServerToClientOptionValue(resPacket.m_tTeamInfo.m_tOptionInfo.m_nMaskVisible, (int)OPT_VALUE.VALUE_ON) == (int)OPT_VALUE.VALUE_ON );
			
			// When existTactics is 1, the reply's presets are loaded. Otherwise the enemy
			// formation and player tactics are nulled, so presets from an earlier opponent are not
			// reused.
			if( resPacket.existTactics == 1 )
			{
				TacticsManager.Instance.SetEnemyPresets( ref resPacket.m_tTacticPresets );
			}
			else
			{
				TacticsManager tacInst = TacticsManager.Instance;
				tacInst.enemyTacticsFormationInfo = null;
				tacInst.enemyTacticsPlayerInfo = null;
			}
			
			// -1 means no manager card has been seen yet. The check further down relies on this to
			// pick between loading the manager and setting the index to 0.
			int myTeamManagerIndex = -1;
			int myTeamManagerActiveSkill = 0;
			
			// Slots 1 to 11 are field players stored at array index slot-1, so slot 1 goes to
			// index 0 and slot 11 to index 10. Slot 0 marks the manager card. Any other slot value
			// is ignored.
			for( int i = 0; i < resPacket.m_tTeamInfo.m_cPlayerCardList.Count; i ++ )
			{
				int slotIndex = resPacket.m_tTeamInfo.m_cPlayerCardList[i].m_nSlot;
				if( slotIndex >= 1 && slotIndex <= 11 )
				{
					GameManager.PlayerInfo newPlayerInfo = new GameManager.PlayerInfo ();
					newPlayerInfo.ResetAllData ();

					// The fresh PlayerInfo is placed in the list first and filled afterwards. This
					// works because the list holds a reference to the same object being filled.
					GameManager.Instance.gamePlayEnemyTeamCardList[slotIndex - 1 ] = newPlayerInfo;
					
					newPlayerInfo.uniqId = resPacket.m_tTeamInfo.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID;
					newPlayerInfo.tableOriginCardInfo 
						= GameManager.Instance.GetPlayerCardTable( resPacket.m_tTeamInfo.m_cPlayerCardList[i].m_tBaseCard.m_nCode );
					newPlayerInfo.activePotentialIndex = resPacket.m_tTeamInfo.m_cPlayerCardList[i].m_nActivePotentialIdx;
					newPlayerInfo.condition = resPacket.m_tTeamInfo.m_cPlayerCardList[i].m_nCondition;
					newPlayerInfo.exp = resPacket.m_tTeamInfo.m_cPlayerCardList[i].m_nExp;
					newPlayerInfo.level = resPacket.m_tTeamInfo.m_cPlayerCardList[i].m_nLevel;
					newPlayerInfo.slotIndex = resPacket.m_tTeamInfo.m_cPlayerCardList[i].m_nSlot;
				}
				else if( slotIndex == 0 )
				{
					// If several cards use slot 0, the last one in the list wins.
					myTeamManagerIndex = i;
					myTeamManagerActiveSkill = resPacket.m_tTeamInfo.m_cPlayerCardList[i].m_nActivePotentialIdx;
				}
			}
			
			// Walks all 11 enemy slots and attaches base and plus ability bonuses by matching
			// uniqId. Only the first matching entry in each list is used, because of the break.
			for( int i = 0; i < 11; i ++ )
			{
				GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayEnemyTeamCardList[i];
				for( int k = 0; k < resPacket.m_tTeamInfo.m_cPlayerAbilityList.Count; k ++ )
				{
					if( playerInfo.uniqId == resPacket.m_tTeamInfo.m_cPlayerAbilityList[k].m_nUniqueID )
					{
						playerInfo.add_shoot_ability.v = resPacket.m_tTeamInfo.m_cPlayerAbilityList[k].m_tAddAbility.m_nShoot;
						playerInfo.add_dribble_ability.v = resPacket.m_tTeamInfo.m_cPlayerAbilityList[k].m_tAddAbility.m_nDribble;
						playerInfo.add_defensive_ability.v = resPacket.m_tTeamInfo.m_cPlayerAbilityList[k].m_tAddAbility.m_nDefense;
						playerInfo.add_passing_ability.v = resPacket.m_tTeamInfo.m_cPlayerAbilityList[k].m_tAddAbility.m_nPass;
						playerInfo.add_speed_ability.v = resPacket.m_tTeamInfo.m_cPlayerAbilityList[k].m_tAddAbility.m_nSpeed;
						playerInfo.add_catch_ability.v = resPacket.m_tTeamInfo.m_cPlayerAbilityList[k].m_tAddAbility.m_nCatch;
						playerInfo.add_stamina_ability.v = resPacket.m_tTeamInfo.m_cPlayerAbilityList[k].m_tAddAbility.m_nStrength;
						
						break;
					}
				}
				
				// The plus ability list may be absent in the reply, and in that case the matching
				// step is skipped.
				if(resPacket.m_tTeamInfo.m_PlayerPlusAbility != null)
				{
					
					for( int k = 0; k < resPacket.m_tTeamInfo.m_PlayerPlusAbility.Count; k ++ )
					{
						if( playerInfo.uniqId == resPacket.m_tTeamInfo.m_PlayerPlusAbility[k].m_nUniqueID )
						{
							playerInfo.plus_add_shoot_ability.v = resPacket.m_tTeamInfo.m_PlayerPlusAbility[k].m_tAddAbility.m_nShoot;
							playerInfo.plus_add_dribble_ability.v = resPacket.m_tTeamInfo.m_PlayerPlusAbility[k].m_tAddAbility.m_nDribble;
							playerInfo.plus_add_defensive_ability.v = resPacket.m_tTeamInfo.m_PlayerPlusAbility[k].m_tAddAbility.m_nDefense;
							playerInfo.plus_add_passing_ability.v = resPacket.m_tTeamInfo.m_PlayerPlusAbility[k].m_tAddAbility.m_nPass;
							playerInfo.plus_add_speed_ability.v = resPacket.m_tTeamInfo.m_PlayerPlusAbility[k].m_tAddAbility.m_nSpeed;
							playerInfo.plus_add_catch_ability.v = resPacket.m_tTeamInfo.m_PlayerPlusAbility[k].m_tAddAbility.m_nCatch;
							playerInfo.plus_add_stamina_ability.v = resPacket.m_tTeamInfo.m_PlayerPlusAbility[k].m_tAddAbility.m_nStrength;
							
							break;
						}
					}
				}
				
				// Plus bonuses are folded into the base add_ values. For example, a base shoot of
				// 4 and a plus shoot of 2 give add_shoot 6.
				playerInfo.add_shoot_ability.v += playerInfo.plus_add_shoot_ability.v;
				playerInfo.add_dribble_ability.v += playerInfo.plus_add_dribble_ability.v;
				playerInfo.add_defensive_ability.v += playerInfo.plus_add_defensive_ability.v;
				playerInfo.add_passing_ability.v += playerInfo.plus_add_passing_ability.v;
				playerInfo.add_speed_ability.v += playerInfo.plus_add_speed_ability.v;
				playerInfo.add_catch_ability.v += playerInfo.plus_add_catch_ability.v;
				playerInfo.add_stamina_ability.v += playerInfo.plus_add_stamina_ability.v;

				// plusPoint is the truncated total of the seven plus bonuses. For example, shoot
				// 2, pass 3 and the rest 0 give 5.
				float sum = playerInfo.plus_add_shoot_ability.v
					+ playerInfo.plus_add_dribble_ability.v
					+ playerInfo.plus_add_defensive_ability.v
					+ playerInfo.plus_add_passing_ability.v
					+ playerInfo.plus_add_speed_ability.v
					+ playerInfo.plus_add_catch_ability.v
					+ playerInfo.plus_add_stamina_ability.v;
				playerInfo.plusPoint = (int)sum;
			}
			
			
			// The manager's card code and active skill are stored. If the manager table has the
			// code, formation index 0 picks formation_1 and any other value picks formation_2. If
			// no table entry exists, the formation is left unchanged.
			if( myTeamManagerIndex >= 0 )
			{
				GameManager.Instance.enemyTeamManagerIndex.v = resPacket.m_tTeamInfo.m_cPlayerCardList[myTeamManagerIndex].m_tBaseCard.m_nCode;
				GameManager.Instance.enemyTeamManagerActiveSkill.v = myTeamManagerActiveSkill;
				
				GameManager.ManagerCardTable tableData = GameManager.Instance.GetManagerTableData( GameManager.Instance.enemyTeamManagerIndex.v );
				if( tableData != null )
				{
					if( resPacket.m_tTeamInfo.m_nFormationIndex == 0 )
					{
						GameManager.Instance.enemyTeamFormation.v = tableData.formation_1;
					}
					else
					{
						GameManager.Instance.enemyTeamFormation.v = tableData.formation_2;
					}
				}
			}
			else
			{
				// With no manager card, the index becomes 0 and the active skill keeps whatever
				// value it already had.
				GameManager.Instance.enemyTeamManagerIndex.v = 0;
			}
			
			// This must run after the card list, manager and equipment fields above are set,
			// because it reads them. The false argument selects the enemy side, which the
			// organization chart and defense buff calls then build on.
			GameManager.Instance.SetPlayerCardsAbility( false, GameManager.Instance.enemyTeamManagerIndex.v, GameManager.Instance.enemyTeamManagerActiveSkill.v,
			                                           GameManager.Instance.enemyTeamUniformIndex.v, GameManager.Instance.enemyTeamShoesItemIndex.v,
			                                           GameManager.Instance.enemyTeamMaskItemIndex.v, GameManager.Instance.enemyTeamMaskLevel.v,
			                                           GameManager.Instance.enemyTeamSetDeckIndex.v);
			GameManager.Instance.SetGamePlayerOrganizationChart( false );
			GameManager.Instance.SetSuperCupEnemyDefenseBuff();



			// The player's own equipped uniform and shoes are captured before the server-reported
			// uses are consumed, the same as in the collaboration start.
			GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
			GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();
			GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(resPacket.m_nUsedUniform, resPacket.m_nUsedShoes);
			GameManager.Instance.UseItemByPlayGame( GameManager.Instance.useInGameItemCode.v );



			ProcessCallBack( CallBackType.SUPERCUP_START_GAME, true, 1);
		}
		else if (resPacket.m_nResult == WebResultBase.Fail)
		{
			// Specific failure keys are mapped to codes 0 to 3 for the caller: mode not open, own
			// rank lookup, enemy rank lookup, and match rank limit. Any other failure reports
			// -100.
			if( resPacket.m_nResKey == ResInfo.E_NotOpenSuperCupMode )
			{
				ProcessCallBack( CallBackType.SUPERCUP_START_GAME, false, 0);
			}
			else if( resPacket.m_nResKey == ResInfo.E_GetSuperCupMyRank )
			{
				ProcessCallBack( CallBackType.SUPERCUP_START_GAME, false, 1);
			}
			else if( resPacket.m_nResKey == ResInfo.E_GetSuperCupEnemyRank )
			{
				ProcessCallBack( CallBackType.SUPERCUP_START_GAME, false, 2);
			}
			else if( resPacket.m_nResKey == ResInfo.E_EnableMatchRankLimit )
			{
				ProcessCallBack( CallBackType.SUPERCUP_START_GAME, false, 3);
			}
			else
			{
				ProcessCallBack( CallBackType.SUPERCUP_START_GAME, false, -100 );
			}
		}
	}

	#endregion


	#region Call supercup end


	/// <summary>
	/// Builds the super cup end request from the final scores, the item slots saved at start,
	/// per-player match records for all 11 of the player's team cards, and the in-game booster
	/// codes and use counts. The result goes to SupercupGameEndResult.
	/// </summary>
	public void SupercupGameEndRequest( CallBackFunc del, int myScore, int enemyScore )
	{
		callbackFuncs[(int)SMessage.SuperCupGameEnd] = del;
		WebReqEndPlaySuperCup req = new WebReqEndPlaySuperCup ();
		// No in-play gold is sent for super cup matches.
		req.m_Content.m_nInGameplayGold = 0;
		req.m_Content.m_nMyTeamGoalPoint = myScore;
		req.m_Content.m_nLosePoint = enemyScore;

		for( int i = 0; i < 4; i ++ )
		{
			if( GameManager.Instance.myTeamUseBoostItemInGame[i] > 0 )
			{
				req.m_Content.m_cListBoostItem.Add(new ChaGuPacketLib.PktStruct.ITEM_CARD( GameManager.Instance.myTeamUseBoostItemInGame[i], 1 ));
			}
		}

		for( int i = 0; i < 2; i ++ )
		{
			if(GameManager.Instance.myTeamUseRandomItemInGame[i] > 0 )
			{
				req.m_Content.m_cListRandomItem.Add(new 
				                            ChaGuPacketLib.PktStruct.ITEM_CARD( GameManager.Instance.myTeamUseRandomItemInGame[i], 1 ));
			}
		}
		
		// The MVP is identified by the player's nMyIndex, which is compared to each slot index 0
		// to 10 when setting the MVP flag.
		int myTeamMVPCode = 0;
		Player mvpPlayer = GameManager.Instance.GetMyTeamMVP();
		if( mvpPlayer != null )
		{
			myTeamMVPCode = mvpPlayer.nMyIndex;
		}
		
		// Each statistic is the sum of the two elements of a record array. Pass count is successes
		// plus failures; for example, successes 3+2 and failures 1+0 give a pass count of 6 and a
		// pass success of 5.
		for( int i = 0; i < 11; i ++ )
		{
			ChaGuPacketLib.PktStruct.PLAYER_RECORD newRecord = new ChaGuPacketLib.PktStruct.PLAYER_RECORD();
			
			GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayMyTeamCardList[i];
			newRecord.m_tBaseCard.m_nCode = playerInfo.tableOriginCardInfo.index;
			newRecord.m_tBaseCard.m_nUniqueID = playerInfo.uniqId;
			newRecord.m_tRecord.m_fCumRating = GameManager.Instance.myPlayerGradePoint[i];
			newRecord.m_tRecord.m_nAssist = playerInfo.player.recordAssistCount[0] + playerInfo.player.recordAssistCount[1];
			newRecord.m_tRecord.m_nDefenseSuccess = playerInfo.player.recordDefenseCount[0] + playerInfo.player.recordDefenseCount[1];
			newRecord.m_tRecord.m_nGoal = playerInfo.player.recordGoalInCount[0] + playerInfo.player.recordGoalInCount[1];
			newRecord.m_tRecord.m_nMVP = ( myTeamMVPCode == i ) ? 1 : 0;
			newRecord.m_tRecord.m_nPassCount 
				= playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1]
					+ playerInfo.player.recordPassFailCount[0] + playerInfo.player.recordPassFailCount[1];
			newRecord.m_tRecord.m_nPassSuccessCount = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1];
			newRecord.m_tRecord.m_nPlayCount = 1;
			newRecord.m_tRecord.m_nSaving = playerInfo.player.recordSavingSuccessCount[0] + playerInfo.player.recordSavingSuccessCount[1];
			
			req.m_Content.m_cPCPlayRecordList.Add( newRecord );
			

			// tempPlayerRecord[i] is cleared and then filled with the same values sent to the
			// server, so the local copy matches the request.
			GameManager.Instance.tempPlayerRecord[i].Clear();
			GameManager.Instance.tempPlayerRecord[i].playerCardID = playerInfo.uniqId;
			GameManager.Instance.tempPlayerRecord[i].assist = playerInfo.player.recordAssistCount[0] + playerInfo.player.recordAssistCount[1];
			GameManager.Instance.tempPlayerRecord[i].defense_success = playerInfo.player.recordDefenseCount[0] + playerInfo.player.recordDefenseCount[1];
			GameManager.Instance.tempPlayerRecord[i].goal = playerInfo.player.recordGoalInCount[0] + playerInfo.player.recordGoalInCount[1];
			GameManager.Instance.tempPlayerRecord[i].mvp = ( myTeamMVPCode == i ) ? 1 : 0;
			GameManager.Instance.tempPlayerRecord[i].pass_count = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1]
				+ playerInfo.player.recordPassFailCount[0] + playerInfo.player.recordPassFailCount[1];
			GameManager.Instance.tempPlayerRecord[i].pass_success = playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1];
			GameManager.Instance.tempPlayerRecord[i].play_count = 1;
			GameManager.Instance.tempPlayerRecord[i].saving = playerInfo.player.recordSavingSuccessCount[0] + playerInfo.player.recordSavingSuccessCount[1];
			
			GameManager.Instance.tempPlayerRecord[i].cum_rating = GameManager.Instance.myPlayerGradePoint[i];
		}

		// The three booster code and count pairs are copied slot by slot from the battle mode
		// arrays into the numbered packet fields.
		req.m_Content.m_nInGameBoosterCode_1 = GameManager.Instance.battleModeInGameBoostItemCode[0];
		req.m_Content.m_nInGameBoosterCode_2 = GameManager.Instance.battleModeInGameBoostItemCode[1];
		req.m_Content.m_nInGameBoosterCode_3 = GameManager.Instance.battleModeInGameBoostItemCode[2];
		req.m_Content.m_nInGameBoosterCount_1 = GameManager.Instance.battleModeInGameBoostItemUseCount[0];
		req.m_Content.m_nInGameBoosterCount_2 = GameManager.Instance.battleModeInGameBoostItemUseCount[1];
		req.m_Content.m_nInGameBoosterCount_3 = GameManager.Instance.battleModeInGameBoostItemUseCount[2];

		SendMessageToServer(req, new WebIO.OnWebResult(this.SupercupGameEndResult), SMessage.SuperCupGameEnd);
	}

	#endregion
}
