/*
 * Handles the client side of card and pack server calls: combining player cards, changing
 * potential, reading the last ability redistribution and level-up fail counts, and opening player,
 * manager and item packs. Each request method stores the caller's delegate in callbackFuncs under
 * its protocol id, fills a packet, usually logs it, and hands it to SendMessageToServer with the
 * matching result method. Each result method parses the reply with CheckResult, copies server
 * values into GameManager and TeamManagingMain, and then calls ProcessCallBack. A null parse gives
 * FAIL, Success gives SUCCESS, and Fail gives GSFFAIL; any other m_nResult value reaches no branch
 * and fires no callback.
 */
using UnityEngine;
using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;
using System.Net.Sockets;
using System.Security.Cryptography;

public partial class NetManager : MonoBehaviour
{
	/// <summary>
	/// Handles the reply to a combine request. On success it adds the resulting card to the local
	/// collection, copies its stats and added abilities, reports the mileage gained to the combine
	/// popup, and stores the new mileage total.
	/// </summary>
	public void PlayerCardCombineResult(string resString)
	{
		// The protocol id passed here must match the one the request was sent with, because
		// CheckResult and ProcessCallBack use it to tie the reply back to the registered delegate.
		WebResCombinePlayer combineResult = CheckResult< WebResCombinePlayer >( "PlayerCardCombineResult", resString, (int)EWebPacketProtocol.WEB_REQ_COMBINE_PLAYER );


		if (combineResult == null)
		{
			ProcessCallBack( NetManager.CallBackType.PLAYER_COMBINE, false, (int)WebResultPacket.FAIL );
		}
		else if (combineResult.m_nResult == WebResultBase.Success)
		{
			// The new card's info object is filled field by field from tPlayerCard; level, exp,
			// slot and condition come straight from the server and are not recomputed here.
			GameManager.PlayerInfo playerInfo = GameManager.Instance.AddNewMyPlayerCard( combineResult.tPlayerCard.m_tBaseCard.m_nUniqueID, combineResult.tPlayerCard.m_tBaseCard.m_nCode);
			playerInfo.activePotentialIndex = combineResult.tPlayerCard.m_nActivePotentialIdx;
			playerInfo.condition = combineResult.tPlayerCard.m_nCondition;
			playerInfo.exp = combineResult.tPlayerCard.m_nExp;
			playerInfo.level = combineResult.tPlayerCard.m_nLevel;
			playerInfo.slotIndex = combineResult.tPlayerCard.m_nSlot;
			// The added-ability values are written through their .v members. The server's
			// m_nStrength goes into add_stamina_ability, and there is no field named strength on
			// the client side.
			playerInfo.add_catch_ability.v = combineResult.tPlayerAbility.m_tAddAbility.m_nCatch;
			playerInfo.add_defensive_ability.v = combineResult.tPlayerAbility.m_tAddAbility.m_nDefense;
			playerInfo.add_dribble_ability.v = combineResult.tPlayerAbility.m_tAddAbility.m_nDribble;
			playerInfo.add_passing_ability.v = combineResult.tPlayerAbility.m_tAddAbility.m_nPass;
			playerInfo.add_shoot_ability.v = combineResult.tPlayerAbility.m_tAddAbility.m_nShoot;
			playerInfo.add_speed_ability.v = combineResult.tPlayerAbility.m_tAddAbility.m_nSpeed;
			playerInfo.add_stamina_ability.v = combineResult.tPlayerAbility.m_tAddAbility.m_nStrength;
			// The first argument is 2 here, while the pack-open handlers pass 1 for cards obtained
			// from packs.
			FenretoLogManager.Instance.GetPlayerCard(2, combineResult.tPlayerCard.m_tBaseCard.m_nUniqueID);
			
			// The mileage gain is the server total minus the stored total, so this must run before
			// the store below. For example, stored 940 and server 990 gives the popup 50.
			TeamManagingMain.Instance.PlayerCombinePopupScript.SetCombineCardData(combineResult.tPlayerCard.m_tBaseCard.m_nUniqueID, combineResult.tPlayerCard.m_nSlot
				, ( combineResult.m_nCombineMileage - GameManager.Instance.myCombineMileage.v ));
			GameManager.Instance.myCombineMileage.v = combineResult.m_nCombineMileage;
			// The stored mileage is capped at 1000, but the gain above uses the uncapped value.
			// For example, stored 940 and server 1030 shows 90 gained and stores 1000.
			if( GameManager.Instance.myCombineMileage.v > 1000 )
				GameManager.Instance.myCombineMileage.v = 1000;			
			
			// A freshly combined card starts with a level-up fail count of 0 in TeamManagingMain's
			// table.
			TeamManagingMain.Instance.Add_LevelUpFaildCountPlayer(combineResult.tPlayerCard.m_tBaseCard.m_nUniqueID, 0);
			ProcessCallBack( NetManager.CallBackType.PLAYER_COMBINE, true, (int)WebResultPacket.SUCCESS);
			
		}
		else if (combineResult.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack( NetManager.CallBackType.PLAYER_COMBINE, false, (int)WebResultPacket.GSFFAIL );
		}
	}

	/// <summary>
	/// Builds and sends a potential-update request for a player or manager card. When bManager is
	/// true, the caller's updateType is ignored and 2 is sent. multiDeckIndex is cast to byte, so
	/// 256 would be sent as 0. The deck number is not included in the debug log.
	/// </summary>
	public void UpdatePotentialRequest(NetManager.CallBackFunc del, long uniqueID, int cardCode, int slotIndex, int itemCode, int updateType, int curentPotentialValue, int teamPower , bool bManager , int multiDeckIndex)
	{
		WebReqUpdatePotential webPacket = new WebReqUpdatePotential();
		
		// The delegate is stored before sending so that the result handler's ProcessCallBack can
		// find it. A second request on the same protocol replaces the delegate of the first.
		callbackFuncs[(int)EWebPacketProtocol.WEB_REQ_UPDATE_POTENTIAL] = del;
		
		webPacket.m_Content.m_nUniqueID = uniqueID;
		
		if( bManager ) updateType = 2;
			
		// The client slot index is converted to the server's numbering before sending; the raw
		// slotIndex is never put on the wire.
		webPacket.m_Content.m_nSlot = TeamManagingMain.GetPlayerServerSlotIndex( slotIndex );
		webPacket.m_Content.m_nUseItemCode = itemCode;
		webPacket.m_Content.m_nReqType = updateType;
		webPacket.m_Content.m_nCardCode = cardCode;
		webPacket.m_Content.m_nCurPotential = curentPotentialValue;
		webPacket.m_Content.m_nTeamPower = teamPower;
		webPacket.m_Content.m_nDeckNo = (byte)multiDeckIndex ;
		
		string writeString = "[WebReqUpdatePotential]\r\n";				
		writeString += "m_nUniqueID : " + webPacket.m_Content.m_nUniqueID + "\r\n";
		writeString += "m_nCardCode : " + webPacket.m_Content.m_nCardCode + "\r\n";
		writeString += "m_nSlot : " + webPacket.m_Content.m_nSlot + "\r\n";
		writeString += "m_nUseItemCode : " + webPacket.m_Content.m_nUseItemCode + "\r\n";
		writeString += "m_nReqType : " + webPacket.m_Content.m_nReqType + "\r\n";
		writeString += "m_nCurPotential : " + webPacket.m_Content.m_nCurPotential + "\r\n";
		writeString += "m_nTeamPower : " + webPacket.m_Content.m_nTeamPower + "\r\n";
		Debug.Log (writeString);
		
		SendMessageToServer( webPacket, new WebIO.OnWebResult(UpdatePotentialResult), (int)EWebPacketProtocol.WEB_REQ_UPDATE_POTENTIAL );
		
	}

	/// <summary>
	/// Handles the potential-update reply. It overwrites the four currency totals with the server's
	/// final values, then writes the new potential slot to the matching player card or, failing
	/// that, to the manager card with that unique ID.
	/// </summary>
	public void UpdatePotentialResult(string resString)
	{
		WebResUpdatePotential updatePotentialResult = CheckResult< WebResUpdatePotential >( "UpdatePotentialResult", resString, (int)EWebPacketProtocol.WEB_REQ_UPDATE_POTENTIAL );
		
		
		if (updatePotentialResult == null)
		{
			ProcessCallBack( NetManager.CallBackType.PLAYER_POTENTIALUPDATE, false, (int)WebResultPacket.FAIL );
		}
		else if (updatePotentialResult.m_nResult == WebResultBase.Success)
		{
			// The server sends final totals, not deltas, so these assignments replace the local
			// values outright.
			GameManager.Instance.myCash.v = updatePotentialResult.m_nFinalCash;
			GameManager.Instance.myGold.v = updatePotentialResult.m_nFinalGold;
			
			GameManager.Instance.mySocialCount.v = updatePotentialResult.m_nFinalSocialCount;
			// The server's ball count is stored as the whistle count.
			GameManager.Instance.myWhistleCount.v = updatePotentialResult.m_nFinalBallCount;
			
			// Player cards are searched first. The same m_nPotentialSlot value is stored as
			// activePotentialIndex for players and as activeSkillCount for managers.
			GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(updatePotentialResult.m_nUniqueID);
			
			if (playerInfo != null)
			{
				playerInfo.activePotentialIndex = updatePotentialResult.m_nPotentialSlot;
			}
			else
			{
				GameManager.ManagerInfo manangerinfo = GameManager.Instance.GetMyManagerCardInfo(updatePotentialResult.m_nUniqueID);
				// If neither collection holds the ID, only the currencies change, and the callback
				// below still reports SUCCESS.
				if( manangerinfo != null )
					manangerinfo.activeSkillCount = updatePotentialResult.m_nPotentialSlot;
			}
			ProcessCallBack( NetManager.CallBackType.PLAYER_POTENTIALUPDATE, true, (int)WebResultPacket.SUCCESS);
			
		}
		else if (updatePotentialResult.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack( NetManager.CallBackType.PLAYER_POTENTIALUPDATE, false, (int)WebResultPacket.GSFFAIL );
		}
		
	}

	/// <summary>
	/// Asks for the ability points from a card's last level-up. The card code comes from the local
	/// collection. If the ID is not found, nothing is sent and no callback fires, but the delegate
	/// slot has already been overwritten. type is sent as a byte.
	/// </summary>
	public void RecentRedistributeAbilityRequest(NetManager.CallBackFunc del, long id , int type)
	{
		WebReqLevelupPlayerLastAbility webPacket = new WebReqLevelupPlayerLastAbility();
		callbackFuncs[(int)EWebPacketProtocol.WEB_REQ_LEVELUP_PLAYER_LASTABILITY] = del;
		
		GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
		
		if(playerInfo != null)
		{
			webPacket.m_Content.m_tBaseCard.m_nCode = playerInfo.tableOriginCardInfo.index;
			webPacket.m_Content.m_tBaseCard.m_nUniqueID = id;
			webPacket.m_Content.m_nType = (byte)type;
			
			string writeString = "[WebReqLevelupPlayerLastAbility]\r\n";				
			writeString += "m_nCode : " + webPacket.m_Content.m_tBaseCard.m_nCode + "\r\n";
			writeString += "m_nUniqueID : " + webPacket.m_Content.m_tBaseCard.m_nUniqueID + "\r\n";
			writeString += "m_nType : " + webPacket.m_Content.m_nType + "\r\n";
			Debug.Log (writeString);
			
			SendMessageToServer( webPacket, new WebIO.OnWebResult(RecentRedistributeAbilityResult), (int)EWebPacketProtocol.WEB_REQ_LEVELUP_PLAYER_LASTABILITY );
		}
	}

	/// <summary>
	/// Handles the reply by passing the seven ability points to the redistribution popup. It does
	/// not change any card data held in GameManager.
	/// </summary>
	public void RecentRedistributeAbilityResult(string resString)
	{
		WebResLevelupPlayerLastAbility recentRedistributeAbilityResult = CheckResult< WebResLevelupPlayerLastAbility >( "RecentRedistributeAbilityResult", resString, (int)EWebPacketProtocol.WEB_REQ_LEVELUP_PLAYER_LASTABILITY );
		
		
		if (recentRedistributeAbilityResult == null)
		{
			ProcessCallBack( NetManager.CallBackType.PLAYER_RECENTREDISTRIBUTEABILITY, false, (int)WebResultPacket.FAIL );
		}
		else if (recentRedistributeAbilityResult.m_nResult == WebResultBase.Success)
		{
			TeamManagingMain.Instance.RecentAbilityRedistributionPopupScript.SetRecentLevelupAblility(
				recentRedistributeAbilityResult.m_tBaseCard.m_nUniqueID,
				recentRedistributeAbilityResult.m_AbilityPoint.m_nCatch,
				recentRedistributeAbilityResult.m_AbilityPoint.m_nDefense,
				recentRedistributeAbilityResult.m_AbilityPoint.m_nDribble,
				recentRedistributeAbilityResult.m_AbilityPoint.m_nPass,
				recentRedistributeAbilityResult.m_AbilityPoint.m_nShoot,
				recentRedistributeAbilityResult.m_AbilityPoint.m_nSpeed,
				recentRedistributeAbilityResult.m_AbilityPoint.m_nStrength);
			
			ProcessCallBack( NetManager.CallBackType.PLAYER_RECENTREDISTRIBUTEABILITY, true, (int)WebResultPacket.SUCCESS);
		}
		else if (recentRedistributeAbilityResult.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack( NetManager.CallBackType.PLAYER_RECENTREDISTRIBUTEABILITY, false, (int)WebResultPacket.GSFFAIL );
		}
		
	}

	/// <summary>
	/// Requests a card's level-up fail count. Unlike the redistribution request, it still sends
	/// when the card is not found locally, leaving m_nCode at the packet's initial value.
	/// </summary>
	public void LevelUpFailCountRequest(NetManager.CallBackFunc del, long id)
	{
		WebReqLevelUpFailCount webPacket = new WebReqLevelUpFailCount();
		callbackFuncs[(int)EWebPacketProtocol.WEB_REQ_LEVELUP_FAILCOUNT] = del;
		
		webPacket.m_Content.m_nUniqueID = id;
		
		GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
		
		if(playerInfo != null)
		{
			webPacket.m_Content.m_nCode = playerInfo.tableOriginCardInfo.index;
		}
		
		SendMessageToServer( webPacket, new WebIO.OnWebResult(LevelUpFailCountResult), (int)EWebPacketProtocol.WEB_REQ_LEVELUP_FAILCOUNT );
	}

	public void LevelUpFailCountResult(string resString)
	{
		WebResLevelUpFailCount levelupFailCountResult = CheckResult< WebResLevelUpFailCount >( "LevelUpFailCountResult", resString, (int)EWebPacketProtocol.WEB_REQ_LEVELUP_FAILCOUNT );
		
		
		if (levelupFailCountResult == null)
		{
			ProcessCallBack( NetManager.CallBackType.PLAYER_LEVELUPFAILCOUNT, false, (int)WebResultPacket.FAIL );
		}
		else if (levelupFailCountResult.m_nResult == WebResultBase.Success)
		{
			// The fail count is stored per unique ID in TeamManagingMain, the same table that the
			// combine and pack handlers reset to 0 for new player cards.
			TeamManagingMain.Instance.Add_LevelUpFaildCountPlayer(levelupFailCountResult.m_nUniqueID, levelupFailCountResult.m_nFailCount);
			
			ProcessCallBack( NetManager.CallBackType.PLAYER_LEVELUPFAILCOUNT, true, (int)WebResultPacket.SUCCESS);
		}
		else if (levelupFailCountResult.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack( NetManager.CallBackType.PLAYER_LEVELUPFAILCOUNT, false, (int)WebResultPacket.GSFFAIL );
		}
		
	}
	
	/// <summary>
	/// Sends a request to open one player pack. The optional custom category and code default to 0
	/// and are cast to byte, so values above 255 wrap.
	/// </summary>
	public void OpenPlayerPackRequest(NetManager.CallBackFunc del, int itemCode, int customRareCategory = 0, int customRareCode = 0)
	{
		//비 정상 경로로 CallBack 이 넘어 올 수 있으니. 
		callbackFuncs[(int)EWebPacketProtocol.WEB_REQ_OPEN_PLAYER_PACK] = del;
		
		WebReqOpenPlayerPack webPacket = new WebReqOpenPlayerPack();
		
		webPacket.m_Content.m_nItemCode = itemCode;
		
		webPacket.m_Content.m_nCustomCategory = (byte)customRareCategory;
		webPacket.m_Content.m_nCustomCode = (byte)customRareCode;
		// The item code is handed to the log manager before the request goes out, so it is already
		// set when the result handler calls GetPlayerCard for each card received.
		FenretoLogManager.Instance.SetOpenPlayerPackItemCode(itemCode);
		
		string writeString = "[WebReqOpenPlayerPack]\r\n";			
		writeString += "m_nItemCode : " + itemCode + "\n";
		writeString += "m_nCustomCategory : " + customRareCategory + "\n";
		writeString += "m_nCustomCode : " + customRareCode;
		Debug.Log(writeString);
		
		SendMessageToServer( webPacket, new WebIO.OnWebResult(OpenPlayerPackResult), (int)EWebPacketProtocol.WEB_REQ_OPEN_PLAYER_PACK );
		
	}
	
	/// <summary>
	/// Handles a single player-pack reply. The first pass adds every card to the local collections
	/// and UI lists. The second pass applies added abilities by unique ID, so it must run after the
	/// first.
	/// </summary>
	public void OpenPlayerPackResult(string resString)
	{
		WebResOpenPlayerPack openPackResult = CheckResult<WebResOpenPlayerPack>( "OpenPlayerPackResult", resString, (int)EWebPacketProtocol.WEB_REQ_OPEN_PLAYER_PACK );
		
		
		if (openPackResult == null)
		{
			ProcessCallBack( NetManager.CallBackType.OPEN_PLAYERPACK, false, (int)WebResultPacket.FAIL );
		}
		else if (openPackResult.m_nResult == WebResultBase.Success)
		{
			// While automatic next-pack opening is on, the result popup is not opened and no cards
			// are added to it, but the collection and card list are still updated.
			if( TeamManagingMain.Instance.ItemMainScript.bAutoNextCardPackOpen == false )
				TeamManagingMain.Instance.OpenPackItemOpenResult(true);
			
			for (int i = 0; i < openPackResult.m_cPlayerCardList.Count; i++)
			{
				// Codes above 200000000 are treated as manager cards and all others as player
				// cards. For example, 200000001 goes to the manager branch and 200000000 to the
				// player branch.
				if( openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nCode > 200000000 )
				{
					GameManager.ManagerInfo myInfo = GameManager.Instance.AddNewMyManagerCard(openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nCode);
					// AddNewMyManagerCard can return null. In that case the card is left out of
					// the list and popup, but it is still logged by the GetPlayerCard call after
					// the branch.
					if( myInfo != null )
					{
						myInfo.slotIndex = openPackResult.m_cPlayerCardList[i].m_nSlot;
						myInfo.activeSkillCount = openPackResult.m_cPlayerCardList[i].m_nActivePotentialIdx;

					
					
						// The second argument to AddCard is true for manager cards and false for
						// player cards.
						TeamManagingMain.Instance.AllPlayerScript.AddCard(openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, true);
					
					
						if( TeamManagingMain.Instance.ItemMainScript.bAutoNextCardPackOpen == false )
							TeamManagingMain.Instance.PackItemOpenResultPopupScript.AddManagerCard(openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID);
					}
				}
				else
				{
					GameManager.PlayerInfo playerInfo = GameManager.Instance.AddNewMyPlayerCard(openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nCode);
					playerInfo.activePotentialIndex = openPackResult.m_cPlayerCardList[i].m_nActivePotentialIdx;
					playerInfo.condition = openPackResult.m_cPlayerCardList[i].m_nCondition;
					playerInfo.exp = openPackResult.m_cPlayerCardList[i].m_nExp;
					playerInfo.level = openPackResult.m_cPlayerCardList[i].m_nLevel;
					playerInfo.slotIndex = openPackResult.m_cPlayerCardList[i].m_nSlot;
					
					TeamManagingMain.Instance.AllPlayerScript.AddCard(openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, false);
					
					if( TeamManagingMain.Instance.ItemMainScript.bAutoNextCardPackOpen == false )
						TeamManagingMain.Instance.PackItemOpenResultPopupScript.AddPlayerCard(openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID);
					
					// Only player cards get a fail-count entry, which starts at 0.
					TeamManagingMain.Instance.Add_LevelUpFaildCountPlayer(openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, 0);
					
				}
				
				
				// Every entry in the card list is logged with kind 1, including manager cards and
				// ones whose add returned null.
				FenretoLogManager.Instance.GetPlayerCard(1, openPackResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID);
			}
			
			
			
			for (int i = 0 ; i < openPackResult.m_cPlayerAbilityList.Count ; i++)
			{
				//이미 추가되어있는 짭은 수정
				GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(openPackResult.m_cPlayerAbilityList[i].m_nUniqueID);
				// Ability entries whose unique ID is not a player card in the collection are
				// skipped, which includes manager cards.
				if (playerInfo == null)
				{
					continue;
				}
				playerInfo.add_shoot_ability.v = openPackResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nShoot;
				playerInfo.add_dribble_ability.v = openPackResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nDribble;
				playerInfo.add_defensive_ability.v = openPackResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nDefense;
				playerInfo.add_passing_ability.v = openPackResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nPass;
				playerInfo.add_speed_ability.v = openPackResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nSpeed;
				playerInfo.add_catch_ability.v = openPackResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nCatch;
				playerInfo.add_stamina_ability.v = openPackResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nStrength;
			}
			
			
			
			// The callback fires only after both passes, so the caller sees cards that already
			// have their added abilities.
			ProcessCallBack( NetManager.CallBackType.OPEN_PLAYERPACK, true, (int)WebResultPacket.SUCCESS);
			
		}
		else if (openPackResult.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack( NetManager.CallBackType.OPEN_PLAYERPACK, false, (int)WebResultPacket.GSFFAIL );
		}
	}
	
	/// <summary>
	/// Sends a request to open several player packs at once. Only the item code is sent, in the
	/// field m_nCode, and no custom rarity values are included.
	/// </summary>
	public void OpenMultiplePlayerPack(NetManager.CallBackFunc del, int itemCode)
	{
		callbackFuncs[(int)EWebPacketProtocol.WEB_REQ_MPLAYER_OPEN_PLAYER_PACK] = del;
		
		WebReqMultipleOpenPlayerPack webPacket = new WebReqMultipleOpenPlayerPack();
		
		webPacket.m_Content.m_nCode = itemCode;
		
		FenretoLogManager.Instance.SetOpenPlayerPackItemCode(itemCode);
		
		string writeString = "[WebReqMultipleOpenPlayerPack]\r\n";			
		writeString += "m_nItemCode : " + itemCode;
		Debug.Log(writeString);
		
		SendMessageToServer( webPacket, new WebIO.OnWebResult(OpenMultiplePlayerPackResult), (int)EWebPacketProtocol.WEB_REQ_MPLAYER_OPEN_PLAYER_PACK );
		
	}
	
	/// <summary>
	/// Handles the multi-pack reply with the same two passes as the single-pack handler. It does
	/// not call OpenPackItemOpenResult and it reports under OPEN_MULTIPLAYERPACK.
	/// </summary>
	public void OpenMultiplePlayerPackResult(string resString)
	{
		WebResMultipleOpenPlayerPack webResult = CheckResult<WebResMultipleOpenPlayerPack>( "OpenMultiplePlayerPackResult", resString, (int)EWebPacketProtocol.WEB_REQ_MPLAYER_OPEN_PLAYER_PACK );
		
		
		if (webResult == null)
		{
			ProcessCallBack( NetManager.CallBackType.OPEN_MULTIPLAYERPACK, false, (int)WebResultPacket.FAIL );
		}
		else if (webResult.m_nResult == WebResultBase.Success)
		{
			
			for (int i = 0; i < webResult.m_cPlayerCardList.Count; i++)
			{
				// This uses the same manager-code threshold as the single-pack handler; the two
				// must be changed together.
				if( webResult.m_cPlayerCardList[i].m_tBaseCard.m_nCode > 200000000 )
				{
					GameManager.ManagerInfo myInfo = GameManager.Instance.AddNewMyManagerCard(webResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, webResult.m_cPlayerCardList[i].m_tBaseCard.m_nCode);
					if( myInfo != null )
					{
						myInfo.slotIndex = webResult.m_cPlayerCardList[i].m_nSlot;
						myInfo.activeSkillCount = webResult.m_cPlayerCardList[i].m_nActivePotentialIdx;
						TeamManagingMain.Instance.AllPlayerScript.AddCard(webResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, true);
						if( TeamManagingMain.Instance.ItemMainScript.bAutoNextCardPackOpen == false )
							TeamManagingMain.Instance.PackItemOpenResultPopupScript.AddManagerCard(webResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID);
					}
				}
				else
				{
					GameManager.PlayerInfo playerInfo = GameManager.Instance.AddNewMyPlayerCard(webResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, webResult.m_cPlayerCardList[i].m_tBaseCard.m_nCode);
					playerInfo.activePotentialIndex = webResult.m_cPlayerCardList[i].m_nActivePotentialIdx;
					playerInfo.condition = webResult.m_cPlayerCardList[i].m_nCondition;
					playerInfo.exp = webResult.m_cPlayerCardList[i].m_nExp;
					playerInfo.level = webResult.m_cPlayerCardList[i].m_nLevel;
					playerInfo.slotIndex = webResult.m_cPlayerCardList[i].m_nSlot;
					
					// A player card is listed, shown in the popup when auto-open is off, and given
					// a fail count of 0.
					TeamManagingMain.Instance.AllPlayerScript.AddCard(webResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, false);
					if( TeamManagingMain.Instance.ItemMainScript.bAutoNextCardPackOpen == false )
						TeamManagingMain.Instance.PackItemOpenResultPopupScript.AddPlayerCard(webResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID);
					
					TeamManagingMain.Instance.Add_LevelUpFaildCountPlayer(webResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID, 0);
					
				}
				
				
				FenretoLogManager.Instance.GetPlayerCard(1, webResult.m_cPlayerCardList[i].m_tBaseCard.m_nUniqueID);
			}
			
			
			
			// This pass also runs after every card has been added, so newly received player cards
			// get their added abilities.
			for (int i = 0 ; i < webResult.m_cPlayerAbilityList.Count ; i++)
			{
				//이미 추가되어있는 짭은 수정
				GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(webResult.m_cPlayerAbilityList[i].m_nUniqueID);
				if (playerInfo == null)
				{
					continue;
				}
				playerInfo.add_shoot_ability.v = webResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nShoot;
				playerInfo.add_dribble_ability.v = webResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nDribble;
				playerInfo.add_defensive_ability.v = webResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nDefense;
				playerInfo.add_passing_ability.v = webResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nPass;
				playerInfo.add_speed_ability.v = webResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nSpeed;
				playerInfo.add_catch_ability.v = webResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nCatch;
				playerInfo.add_stamina_ability.v = webResult.m_cPlayerAbilityList[i].m_tAddAbility.m_nStrength;
			}
			
			
			
			ProcessCallBack( NetManager.CallBackType.OPEN_MULTIPLAYERPACK, true, (int)WebResultPacket.SUCCESS);
			
		}
		else if (webResult.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack( NetManager.CallBackType.OPEN_MULTIPLAYERPACK, false, (int)WebResultPacket.GSFFAIL );
		}
	}
	
	/// <summary>
	/// Sends a request to open an item pack; only the item code is carried.
	/// </summary>
	public void OpenItemPackRequest(NetManager.CallBackFunc del, int itemCode)
	{
		callbackFuncs[(int)EWebPacketProtocol.WEB_REQ_OPEN_ITEM_PACK] = del;
		
		WebReqOpenItemPack webPacket = new WebReqOpenItemPack();
		
		webPacket.m_Content.m_nItemCode = itemCode;
		
		string writeString = "[WebReqOpenItemPack]\r\n";			
		writeString += "m_nItemCode : " + itemCode;
		Debug.Log (writeString);
		
		SendMessageToServer( webPacket, new WebIO.OnWebResult(OpenItemPackResult), (int)EWebPacketProtocol.WEB_REQ_OPEN_ITEM_PACK );
		
	}
	
	/// <summary>
	/// Handles an item-pack reply. It builds two arrays indexed like m_cItemCardList: item codes,
	/// and the remaining count shown for each entry. Currencies are refreshed from server totals,
	/// other items go into the inventory, and the arrays are then given to the box UI that matches
	/// the pack type.
	/// </summary>
	public void OpenItemPackResult(string resString)
	{
		WebResOpenItemPack openPackResult = CheckResult< WebResOpenItemPack >( "OpenItemPackResult", resString, (int)EWebPacketProtocol.WEB_REQ_OPEN_ITEM_PACK );
		
		
		if (openPackResult == null)
		{
			ProcessCallBack( NetManager.CallBackType.OPEN_ITEMPACK, false, (int)WebResultPacket.FAIL );
		}
		else if (openPackResult.m_nResult == WebResultBase.Success)
		{
			int[] itemCode = new int[openPackResult.m_cItemCardList.Count];
			// Entries left unset stay at 0, which is what the box UI receives for them.
			long[] ItemRemainCount = new long[openPackResult.m_cItemCardList.Count];
			
			for (int i = 0; i < openPackResult.m_cItemCardList.Count; i++)
			{
				GameManager.BaseItemCard.ITEM_TYPE  argType = GameManager.BaseItemCard.GetItemTypeByItemCode(openPackResult.m_cItemCardList[i].m_nCode);
				
				// Currency-like entries are not added to the inventory. Their count is recorded in
				// the array and the global totals are updated instead.
				if( argType == GameManager.BaseItemCard.ITEM_TYPE.GOLD
					|| argType == GameManager.BaseItemCard.ITEM_TYPE.CASH
					|| argType == GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT
					|| argType == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT
					|| argType == GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET )
				{
					switch( argType )
					{
					case GameManager.BaseItemCard.ITEM_TYPE.GOLD :
						ItemRemainCount[i] = (long)(openPackResult.m_cItemCardList[i].m_nRemainCount);
						break;
					case GameManager.BaseItemCard.ITEM_TYPE.CASH :
						ItemRemainCount[i] = (long)(openPackResult.m_cItemCardList[i].m_nRemainCount);
						break;
					case GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT :
						ItemRemainCount[i] = (long)(openPackResult.m_cItemCardList[i].m_nRemainCount);
						break;
					case GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT :
						ItemRemainCount[i] = (long)(openPackResult.m_cItemCardList[i].m_nRemainCount);
						break;
					case GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET :
						ItemRemainCount[i] = (long)(openPackResult.m_cItemCardList[i].m_nRemainCount);
						break;
					}
					
					// These totals are overwritten from the same final fields on each currency
					// entry, so repeating them for several entries gives the same result.
					GameManager.Instance.myWhistleCount.v = openPackResult.m_nFinalBallCount;
					GameManager.Instance.myGold.v = openPackResult.m_nFinalGold;
					GameManager.Instance.myCash.v = openPackResult.m_nFinalCash;
					GameManager.Instance.mySocialCount.v = openPackResult.m_nFinalSocialCount;
					// Multi tickets are added rather than overwritten, so each ticket entry adds
					// to the total. For example, entries of 3 and 2 raise the ticket count by 5.
					if( argType == GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET )
						GameManager.Instance.mySpecialModeTicket.v += openPackResult.m_cItemCardList[i].m_nRemainCount;
				}
				else
				{
                    // Non-currency items are added to the inventory first. The count is then
                    // recorded only if a card with that code is found in myAllItemCardList;
                    // otherwise the entry stays 0.
                    GameManager.Instance.AddNewMyItemCard(openPackResult.m_cItemCardList[i].m_nCode, openPackResult.m_cItemCardList[i].m_nRemainCount);
					foreach (GameManager.ItemCardInfo cardInfo in GameManager.Instance.myAllItemCardList)
                    {
                        int itemCodeTemp = cardInfo.itemCard.GetItemCode();
                        if (openPackResult.m_cItemCardList[i].m_nCode == itemCodeTemp)
                        {
                            ItemRemainCount[i] = (long)(openPackResult.m_cItemCardList[i].m_nRemainCount);
                            break;
                        }
                    }					
				}
				
				itemCode[i] = openPackResult.m_cItemCardList[i].m_nCode;
			}
			
			// The top bar is refreshed once, after every total for the pack has been written.
			GameManager.Instance.UpdateTopBar();
			
			// The callback fires before the box data is given to ItemMainScript below.
			ProcessCallBack( NetManager.CallBackType.OPEN_ITEMPACK, true, (int)WebResultPacket.SUCCESS);
			
		 // The open pack code is mapped to a pack type. Type 3 receives both codes and counts,
		 // type 2 receives codes only, and other types receive no box data.
		 byte packType = ChaGuPacketLib.Define.ItemPackType.GetItemPackType(openPackResult.m_nOpenPackCode);
			if( packType == 3 )
			{
				TeamManagingMain.Instance.ItemMainScript.SetMagicBoxOpenData(itemCode, ItemRemainCount);
			}
			else if ( packType == 2 )
			{
				TeamManagingMain.Instance.ItemMainScript.SetUniformBoxOpenData(itemCode);
				// This reads itemCode[0], so this branch relies on the reply holding at least one
				// item.
				FenretoLogManager.Instance.OpenUniformPack(openPackResult.m_nOpenPackCode, itemCode[0]);
			}
			
		}
		else if (openPackResult.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack( NetManager.CallBackType.OPEN_ITEMPACK, false, (int)WebResultPacket.GSFFAIL );
		}
	}
	
	/// <summary>
	/// Stores the delegate and then reports failure with result 0 straight away. No request is sent
	/// to the server.
	/// </summary>
	public void OpenTodayPackRequest(NetManager.CallBackFunc del)
	{
		callbackFuncs[(int)EWebPacketProtocol.WEB_REQ_OPEN_TODAY_PACK] = del;
		
		WebReqOpenTodayPack webPacket = new WebReqOpenTodayPack();
		
		ProcessCallBack( NetManager.CallBackType.OPEN_TODAYPACK, false, 0);
	}
	
	public void OpenTodayPackResult(string resString)
	{
	}
	
	/// <summary>
	/// Like the today-pack request, this reports failure with result 0 immediately without sending
	/// anything.
	/// </summary>
	public void TodaySpecialInfoRequest(NetManager.CallBackFunc del)
	{
		callbackFuncs[(int)EWebPacketProtocol.WEB_REQ_TODAY_SPECIAL_INFO] = del;
		
		WebReqTodaySpecialInfo webPacket = new WebReqTodaySpecialInfo();
		
		ProcessCallBack( NetManager.CallBackType.TODAYSPECIAL_INFO, false, 0);
		
	}
	
	/// <summary>
	/// Only reports status through the callback; no local state is changed on success.
	/// </summary>
	public void TodaySpecialInfoResult(string resString)
	{
		WebResTodaySpecialInfo specialInfoResult = CheckResult< WebResTodaySpecialInfo >( "TodaySpecialInfoResult", resString, (int)EWebPacketProtocol.WEB_REQ_TODAY_SPECIAL_INFO );
		
		
		if (specialInfoResult == null)
		{
			ProcessCallBack( NetManager.CallBackType.TODAYSPECIAL_INFO, false, (int)WebResultPacket.FAIL );
		}
		else if (specialInfoResult.m_nResult == WebResultBase.Success)
		{
			ProcessCallBack( NetManager.CallBackType.TODAYSPECIAL_INFO, true, (int)WebResultPacket.SUCCESS);
		}
		else if (specialInfoResult.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack( NetManager.CallBackType.TODAYSPECIAL_INFO, false, (int)WebResultPacket.GSFFAIL );
		}
		
	}
	
	/// <summary>
	/// Sends an empty today-special open packet. TodaySpecialOpenResult is registered as the
	/// handler for the reply.
	/// </summary>
	public void TodaySpecialOpenRequest(NetManager.CallBackFunc del)
	{
		callbackFuncs[(int)EWebPacketProtocol.WEB_REQ_TODAY_SPECIAL_OPEN] = del;
		
		WebReqTodaySpecialOpen webPacket = new WebReqTodaySpecialOpen();
		
		string writeString = "[WebReqTodaySpecialOpen]\r\n";			
		Debug.Log (writeString);
		
		SendMessageToServer( webPacket, new WebIO.OnWebResult(TodaySpecialOpenResult), (int)EWebPacketProtocol.WEB_REQ_TODAY_SPECIAL_OPEN );
		
	}
}
