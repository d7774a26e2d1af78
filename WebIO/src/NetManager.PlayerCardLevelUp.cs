/*
 * Builds and sends the web requests for selling player cards, leveling a card up with material
 * cards, redistributing a card's ability points and grading a card up, and applies the matching
 * replies to the totals and the stored card in GameManager.Instance. Each request method first
 * stores the caller's delegate in callbackFuncs under its CallBackType slot. It then fills a
 * request packet from its arguments and passes it to SendMessageToServer, with the matching result
 * method as the reply handler. Each result method parses the reply with CheckResult, updates local
 * state on success, and reports through ProcessCallBack with a success flag and a code, which is
 * 1, -1 or -100 in this code.
 */
using System.Collections.Generic;

using UnityEngine;

using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.WebRes;

public partial class NetManager : MonoBehaviour
{
    /// <summary>
    /// Reads UniqueIDList, CodeList and LevelList in parallel by index for the first itemcount
    /// entries, so each list must hold at least itemcount items. For example, itemcount 2 with
    /// lists of three entries sends only the first two cards, and itemcount 0 sends an empty sell
    /// list. Each level is cast to byte, so it must be 0 to 255 to arrive unchanged.
    /// </summary>
    public void SellPlayerCardRequest(NetManager.CallBackFunc del, List<long>	UniqueIDList, List<int> CodeList, List<int> LevelList, int itemcount)
	{
		WebReqSellPlayer req = new WebReqSellPlayer();
		// The slot is the same SELL_PLAYERCARD id passed to SendMessageToServer and CheckResult,
		// so ProcessCallBack reaches the delegate stored here. The delegate is stored before the
		// send so it is in place when the reply arrives.
		this.callbackFuncs[(int)CallBackType.SELL_PLAYERCARD] = del;
		string	str = "[WebReqSellPlayer]\r\n";
		for (int i = 0; i < itemcount; i++)
		{
			// Each sold card goes into m_cSellList as a MATERIAL_CARD that carries its level, its
			// table code and its unique id, in the same order as the input lists.
			PktStruct.MATERIAL_CARD info = new PktStruct.MATERIAL_CARD();
			info.m_nLevel = (byte)LevelList[i];
			info.m_tBaseCard.m_nCode = CodeList[i];
			info.m_tBaseCard.m_nUniqueID = UniqueIDList[i];
			req.m_Content.m_cSellList.Add(info);
			
			str = (str + "m_nLevel : " + info.m_nLevel + "\r\n");
			str = (str + "m_nCode : " + info.m_tBaseCard.m_nCode + "\r\n");
			str = (str + "m_nUniqueID : " + info.m_tBaseCard.m_nUniqueID + "\r\n");
		}

		this.SendMessageToServer(req, new WebIO.OnWebResult(this.SellPlayerCardResult), (int)CallBackType.SELL_PLAYERCARD);
	}

	/// <summary>
	/// Handles the sell reply. When CheckResult returns null the caller gets false with -1, Success
	/// gives true with 1 and Fail gives false with -100. These are the only three outcomes that
	/// call ProcessCallBack; any other result code returns without calling the stored delegate.
	/// </summary>
	public void SellPlayerCardResult(string	resString)
	{
		WebResSellPlayer result = this.CheckResult<WebResSellPlayer>("SellPlayerCardResult", resString, (int)CallBackType.SELL_PLAYERCARD);
		if (result == null)
		{
			this.ProcessCallBack(CallBackType.SELL_PLAYERCARD, false, -1);
			return;
		}
		if (result.m_nResult == WebResultBase.Success)
		{
			// Gold is overwritten with the reply's final total rather than adjusted by a sale
			// amount, so the local value becomes whatever the reply reports.
			GameManager.Instance.myGold.v = result.m_nFinalGold;
			this.ProcessCallBack(CallBackType.SELL_PLAYERCARD, true, 1);
		}
		else if (result.m_nResult == WebResultBase.Fail)
		{
			this.ProcessCallBack(CallBackType.SELL_PLAYERCARD, false, -100);
		}
	}

	/// <summary>
	/// Sends the card's current level, exp and base ability points, together with the material
	/// cards that are to be consumed, under the PLAYER_LEVELUP slot. level, activePotentialIndex,
	/// tutorialType and multiDeckIndex are each cast to byte, so each must be 0 to 255 to arrive
	/// unchanged. tutorialType is 0 when the caller leaves it out.
	/// </summary>
	public void PlayerCardLevelUpRequest(CallBackFunc del, long uniqueID, GameManager.PlayerInfo info, PlayerLevelUpScript.MaterialCardInfo[] materialCards, int materialCardCounter, int itemCode, int priceItemCode, int slot, int	teamPower, int multiDeckIndex,	int tutorialType	= 0)
	{
		WebReqLevelUpPlayerByExp req = new WebReqLevelUpPlayerByExp();
		this.callbackFuncs[(int)CallBackType.PLAYER_LEVELUP] = del;
		// The card's table code comes from info.tableOriginCardInfo.index, while the unique id
		// comes from the separate uniqueID argument, so the caller must pass an id that belongs to
		// the same card.
		req.m_Content.m_tBaseCard.m_nCode = info.tableOriginCardInfo.index;
		req.m_Content.m_tBaseCard.m_nUniqueID = uniqueID;
		req.m_Content.m_nSlot = slot;
		req.m_Content.m_nLevel = (byte)info.level;
		req.m_Content.m_nExp = info.exp;
		req.m_Content.m_nLevelupItemCode = itemCode;
		req.m_Content.m_nLevelupPriceItemCode = priceItemCode;
		// Each ability point that is sent is the add_ value minus its plus_add_ part, so only the
		// base points go out. For example, an add_catch of 12 with a plus_add_catch of 4 sends 8.
		// The difference is cast to byte, so it must be 0 to 255 to arrive unchanged.
		req.m_Content.m_tAbilityPoint.m_nCatch = (byte)(info.add_catch_ability.v - info.plus_add_catch_ability.v);
		req.m_Content.m_tAbilityPoint.m_nDefense = (byte)(info.add_defensive_ability.v - info.plus_add_defensive_ability.v);
		req.m_Content.m_tAbilityPoint.m_nDribble = (byte)(info.add_dribble_ability.v - info.plus_add_dribble_ability.v);
		req.m_Content.m_tAbilityPoint.m_nPass = (byte)(info.add_passing_ability.v - info.plus_add_passing_ability.v);
		req.m_Content.m_tAbilityPoint.m_nShoot = (byte)(info.add_shoot_ability.v - info.plus_add_shoot_ability.v);
		req.m_Content.m_tAbilityPoint.m_nSpeed = (byte)(info.add_speed_ability.v - info.plus_add_speed_ability.v);
		// The wire field named for strength is filled from the stamina values, and the result
		// handlers map it back to the stamina fields in the same way.
		req.m_Content.m_tAbilityPoint.m_nStrength = (byte)(info.add_stamina_ability.v - info.plus_add_stamina_ability.v);
		req.m_Content.m_nActivePotential = (byte)info.activePotentialIndex;
		req.m_Content.m_nTeamPower	= teamPower;
		req.m_Content.m_nTutorialType	= (byte)tutorialType;
		req.m_Content.m_DeckNo	= (byte)multiDeckIndex;
		string str = "Log [WebReqLevelUpPlayer]\r\n";
		str = str + "m_tBaseCard.m_nCode : " + req.m_Content.m_tBaseCard.m_nCode + "\r\n";
		str = str + "m_tBaseCard.m_nUniqueID : " + req.m_Content.m_tBaseCard.m_nUniqueID + "\r\n";
		str = str + "m_nSlot : " + req.m_Content.m_nSlot + "\r\n";
		str = str + "m_nLevel : " + req.m_Content.m_nLevel + "\r\n";
		str = str + "m_nExp : " + req.m_Content.m_nExp + "\r\n";
		str = str + "m_nLevelupItemCode : " + req.m_Content.m_nLevelupItemCode + "\r\n";
		str = str + "m_nLevelupPriceItemCode : " + req.m_Content.m_nLevelupPriceItemCode + "\r\n";
		str = str + "m_tAbilityPoint.m_nCatch : " + req.m_Content.m_tAbilityPoint.m_nCatch + "\r\n";
		str = str + "m_tAbilityPoint.m_nDefense : " + req.m_Content.m_tAbilityPoint.m_nDefense + "\r\n";
		str = str + "m_tAbilityPoint.m_nDribble : " + req.m_Content.m_tAbilityPoint.m_nDribble + "\r\n";
		str = str + "m_tAbilityPoint.m_nPass : " + req.m_Content.m_tAbilityPoint.m_nPass + "\r\n";
		str = str + "m_tAbilityPoint.m_nShoot : " + req.m_Content.m_tAbilityPoint.m_nShoot + "\r\n";
		str = str + "m_tAbilityPoint.m_nSpeed : " + req.m_Content.m_tAbilityPoint.m_nSpeed + "\r\n";
		str = str + "m_tAbilityPoint.m_nStrength : " + req.m_Content.m_tAbilityPoint.m_nStrength + "\r\n";
		str = str + "m_nActivePotential : " + req.m_Content.m_nActivePotential + "\r\n";
		str = str + "m_nTeamPower : " + req.m_Content.m_nTeamPower + "\r\n";
		str = str + "m_DeckNo : " + req.m_Content.m_DeckNo + "\r\n";
		str = str + "m_nTutorialType : " + req.m_Content.m_nTutorialType + "\r\n";
		// Only the first materialCardCounter entries of materialCards are read, so the array must
		// hold at least that many. Any entry whose ID is -1 is skipped. For example, IDs 5, -1 and
		// 9 with a counter of 3 add two material cards. The index in the log line is the array
		// position, not the position in m_cMaterialList.
		for (int i = 0; i < materialCardCounter; i++)
		{
			if (materialCards[i].ID != -1L)
			{
				PktStruct.MATERIAL_CARD materialCard = new PktStruct.MATERIAL_CARD();
				materialCard.m_nLevel = materialCards[i].Level;
				materialCard.m_tBaseCard.m_nUniqueID = materialCards[i].ID;
				materialCard.m_tBaseCard.m_nCode = materialCards[i].Code;
				req.m_Content.m_cMaterialList.Add(materialCard);
				// The PlusPoint value in this log line is always the constant 0; it is not read
				// from the card.
				str = str + "Material Card " + i + " : , "+
						"[level]" + materialCard.m_nLevel + ", "+
						"[PlusPoint]" + 0 + ", "+
						"[UniqueID]" + materialCard.m_tBaseCard.m_nUniqueID + ", "+
						"[Code]" + materialCard.m_tBaseCard.m_nCode + "\r\n";
			}
		}
		// The log is written before the send, so the packet contents appear in the log even when
		// no reply arrives.
		Debug.Log(str);
		this.SendMessageToServer(req, new WebIO.OnWebResult(this.PlayerCardLevelUpResult), (int)CallBackType.PLAYER_LEVELUP);
	}

	/// <summary>
	/// Handles the level-up reply. Unlike the other handlers here, a null parse sets
	/// continueErrorType to PLAYER_LEVELUP and reports false with -100, the same code that a Fail
	/// result gives. Success reports true with -1 in the E_LevelupFail case and true with 1
	/// otherwise.
	/// </summary>
	public void PlayerCardLevelUpResult(string resString)
	{
		WebResLevelUpPlayerByExp result = this.CheckResult<WebResLevelUpPlayerByExp>("PlayerCardLevelUpResult", resString, (int)CallBackType.PLAYER_LEVELUP);
		if (result == null)
		{
			this.continueErrorType = CallBackType.PLAYER_LEVELUP;
			this.ProcessCallBack(CallBackType.PLAYER_LEVELUP, false, -100);
		}
		else
		{
			string str = "[WebResLevelUpPlayer]\r\n";
			str = str + "ID : " + result.m_nUniqueID + "\r\n";
			str = str + "level : " + result.m_nLevel + "\r\n";
			str = str + "add_shoot_ability.v : " + result.m_tAbilityPoint.m_nShoot + "\r\n";
			str = str + "add_dribble_ability.v : " + result.m_tAbilityPoint.m_nDribble + "\r\n";
			str = str + "add_defensive_ability.v : " + result.m_tAbilityPoint.m_nDefense + "\r\n";
			str = str + "add_passing_ability.v : " + result.m_tAbilityPoint.m_nPass + "\r\n";
			str = str + "add_speed_ability.v : " + result.m_tAbilityPoint.m_nSpeed + "\r\n";
			str = str + "add_catch_ability.v : " + result.m_tAbilityPoint.m_nCatch + "\r\n";
			str = str + "add_stamina_ability.v : " + result.m_tAbilityPoint.m_nStrength + "\r\n";
			str = str + "level : " + result.m_nLevel + "\r\n";
			str = str + "exp : " + result.m_nExp + "\r\n";		
			str = str + "m_nFinalGold : " + result.m_nFinalGold + "\r\n";
			str = str + "m_nFinalCash : " + result.m_nFinalCash + "\r\n";
			str = str + "m_nFinalSocialCount : " + result.m_nFinalSocialCount + "\r\n";
			str = str + "m_nFinalBallCount : " + result.m_nFinalBallCount + "\r\n";
			if (result.m_nResult == WebResultBase.Success)
			{
				// When the result key is E_LevelupFail, success reports -1 instead of 1, so the waiting
				// screen can tell this case apart. A card not in the local list is left out, and the
				// totals and the callback still follow the reply.
				if (result.m_nResKey == ResInfo.E_LevelupFail)
				{
					// The local card is found by the unique id in the reply, not by the id that
					// was sent in the request.
					GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(result.m_nUniqueID);
					GameManager.Instance.myGold.v = result.m_nFinalGold;
					GameManager.Instance.myCash.v = result.m_nFinalCash;
					GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;
					GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;
					if (info != null)
					{
						// Each stored add_ value is rebuilt as the reply's base point plus its
						// plus-ability part, which reverses the subtraction made when sending. For
						// example, a base of 8 with a plus of 4 stores 12. The plus_add_ fields
						// are not changed in this branch.
						info.add_shoot_ability.v = result.m_tAbilityPoint.m_nShoot + result.m_tPlusAbility.m_tAddAbility.m_nShoot;
						info.add_dribble_ability.v = result.m_tAbilityPoint.m_nDribble + result.m_tPlusAbility.m_tAddAbility.m_nDribble;
						info.add_defensive_ability.v = result.m_tAbilityPoint.m_nDefense + result.m_tPlusAbility.m_tAddAbility.m_nDefense;
						info.add_passing_ability.v = result.m_tAbilityPoint.m_nPass + result.m_tPlusAbility.m_tAddAbility.m_nPass;
						info.add_speed_ability.v = result.m_tAbilityPoint.m_nSpeed + result.m_tPlusAbility.m_tAddAbility.m_nSpeed;
						info.add_catch_ability.v = result.m_tAbilityPoint.m_nCatch + result.m_tPlusAbility.m_tAddAbility.m_nCatch;
						info.add_stamina_ability.v = result.m_tAbilityPoint.m_nStrength + result.m_tPlusAbility.m_tAddAbility.m_nStrength;
						info.level = result.m_nLevel;
						info.exp = result.m_nExp;
					}
					this.ProcessCallBack(CallBackType.PLAYER_LEVELUP, true, -1);
				}
				else
				{
					// In this branch the card lookup comes before any state change, so the totals
					// are written only when the card is found.
					GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(result.m_nUniqueID);
					// If the card is not in the local list, the gold, cash and other totals stay
					// as they were, and the screen is still told the request succeeded.
					if (playerInfo != null)
					{
						GameManager.Instance.myGold.v = result.m_nFinalGold;
						GameManager.Instance.myCash.v = result.m_nFinalCash;
						GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;
						GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;
						// This is the same rebuild as in the E_LevelupFail branch: base plus
						// plus-ability part for each ability, with strength going into the stamina
						// field, followed by level and exp taken from the reply.
						playerInfo.add_shoot_ability.v = result.m_tAbilityPoint.m_nShoot + result.m_tPlusAbility.m_tAddAbility.m_nShoot;
						playerInfo.add_dribble_ability.v = result.m_tAbilityPoint.m_nDribble + result.m_tPlusAbility.m_tAddAbility.m_nDribble;
						playerInfo.add_defensive_ability.v = result.m_tAbilityPoint.m_nDefense + result.m_tPlusAbility.m_tAddAbility.m_nDefense;
						playerInfo.add_passing_ability.v = result.m_tAbilityPoint.m_nPass + result.m_tPlusAbility.m_tAddAbility.m_nPass;
						playerInfo.add_speed_ability.v = result.m_tAbilityPoint.m_nSpeed + result.m_tPlusAbility.m_tAddAbility.m_nSpeed;
						playerInfo.add_catch_ability.v = result.m_tAbilityPoint.m_nCatch + result.m_tPlusAbility.m_tAddAbility.m_nCatch;
						playerInfo.add_stamina_ability.v = result.m_tAbilityPoint.m_nStrength + result.m_tPlusAbility.m_tAddAbility.m_nStrength;
						playerInfo.level = result.m_nLevel;
						playerInfo.exp = result.m_nExp;
						this.ProcessCallBack(CallBackType.PLAYER_LEVELUP, true, 1);
					}
					else
					{
						this.ProcessCallBack(CallBackType.PLAYER_LEVELUP, true, 1);
					}
				}
			}
			else if (result.m_nResult == WebResultBase.Fail)
			{
				// A Fail result leaves the totals and the card untouched and reports false with
				// -100.
				this.ProcessCallBack(CallBackType.PLAYER_LEVELUP, false, -100);
			}
		}
	}

	/// <summary>
	/// Slot and packet id are both PLAYER_REDISTRIBUTEABILITY. The type, active potential and deck
	/// number are sent as bytes, so each must fit in 0 to 255.
	/// </summary>
	public void RedistributeAbilityRequest(NetManager.CallBackFunc del, GameManager.PlayerInfo info, int slotIndex, int type, int itemCode, int multiDeckSlot)
	{
		WebReqRedistributeAbilityByExp req = new WebReqRedistributeAbilityByExp();
		this.callbackFuncs[(int)CallBackType.PLAYER_REDISTRIBUTEABILITY] = del;
		// Unlike level-up, no ability points, level or exp are sent here. The request carries only
		// the type, the item code, the card identity, the slot and the deck number, and the reply
		// supplies the new values.
		req.m_Content.m_nDeckNo     = (byte)multiDeckSlot;
		req.m_Content.m_nType = (byte)type;
		// The card is identified by info.uniqId together with its table index, and is not passed
		// as a separate unique-id argument as in the level-up and grade-up requests.
		req.m_Content.m_nPlayerUniqueID = info.uniqId;
		req.m_Content.m_nPlayerCode = info.tableOriginCardInfo.index;
		req.m_Content.m_nSlot = slotIndex;
		req.m_Content.m_nActivePotential = (byte)info.activePotentialIndex;
		req.m_Content.m_nUseItemCode = itemCode;
		string str = "[WebReqRedistributeAbility]\r\n";
		str = str + "m_nPlayerUniqueID  : " + req.m_Content.m_nPlayerUniqueID + "\r\n";
		str = str + "m_nActivePotential : " + req.m_Content.m_nActivePotential + "\r\n";
		str = str + "m_nPlayerCode : " + req.m_Content.m_nPlayerCode + "\r\n";
		str = str + "m_nSlot : " + req.m_Content.m_nSlot + "\r\n";
		str = str + "m_nType : " + req.m_Content.m_nType + "\r\n";
		str = str + "m_nUseItemCode : " + req.m_Content.m_nUseItemCode + "\r\n";
		str = str + "m_nDeckNo : " + req.m_Content.m_nDeckNo + "\r\n";

		this.SendMessageToServer(req, new WebIO.OnWebResult(this.RedistributeAbilityResult), (int)CallBackType.PLAYER_REDISTRIBUTEABILITY);
	}

	/// <summary>
	/// Handles the redistribution reply. A null parse reports false with -1 and Fail reports false
	/// with -100. On Success the four totals are overwritten first, so they update even when the
	/// card is not found locally, and the callback reports true with 1 whether or not the card was
	/// found.
	/// </summary>
	public void RedistributeAbilityResult(string resString)
	{
		WebResRedistributeAbilityByExp result = this.CheckResult<WebResRedistributeAbilityByExp>("RedistributeAbilityResult", resString, (int)CallBackType.PLAYER_REDISTRIBUTEABILITY);
		if (result == null)
		{
			this.ProcessCallBack(CallBackType.PLAYER_REDISTRIBUTEABILITY, false, -1);
		}
		else if (result.m_nResult == WebResultBase.Success)
		{
			GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;
			GameManager.Instance.myGold.v = result.m_nFinalGold;
			GameManager.Instance.myCash.v = result.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;
			GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(result.m_nUniqueID);
			if (myPlayerCardInfo != null)
			{
				// exp and level are also taken from the reply, so the local card matches the
				// reply's values even if they are the same as before.
				myPlayerCardInfo.exp = result.m_nExp;
				myPlayerCardInfo.level = result.m_nLevel;

				string str = "[WebResRedistributeAbility]\r\n";
				str = str + "info.exp : " + myPlayerCardInfo.exp + "\r\n";
				str = str + "info.level : " + myPlayerCardInfo.level + "\r\n";
				str = str + "info.plusPoint : " + myPlayerCardInfo.plusPoint + "\r\n";

				// Each add_ value is rebuilt as the base point plus the plus part, in the same way
				// as in level-up.
				myPlayerCardInfo.add_shoot_ability.v = result.m_tAbilityPoint.m_nShoot + result.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot;
				myPlayerCardInfo.add_dribble_ability.v = result.m_tAbilityPoint.m_nDribble + result.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble;
				myPlayerCardInfo.add_defensive_ability.v = result.m_tAbilityPoint.m_nDefense + result.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense;
				myPlayerCardInfo.add_passing_ability.v = result.m_tAbilityPoint.m_nPass + result.m_tPlusAbilityPoint.m_tAddAbility.m_nPass;
				myPlayerCardInfo.add_speed_ability.v = result.m_tAbilityPoint.m_nSpeed + result.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed;
				myPlayerCardInfo.add_catch_ability.v = result.m_tAbilityPoint.m_nCatch + result.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch;
				myPlayerCardInfo.add_stamina_ability.v = result.m_tAbilityPoint.m_nStrength + result.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength;

				// Logs the numeric sum of the seven base points, then the sum of the seven plus
				// parts. For example, base points of 3, 2, 1, 0, 0, 0 and 0 log 6.
				UnityEngine.Debug.Log( result.m_tAbilityPoint.m_nShoot + result.m_tAbilityPoint.m_nDribble + result.m_tAbilityPoint.m_nDefense + result.m_tAbilityPoint.m_nPass + result.m_tAbilityPoint.m_nSpeed + result.m_tAbilityPoint.m_nCatch + result.m_tAbilityPoint.m_nStrength );
				UnityEngine.Debug.Log( result.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot + result.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble + result.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense + result.m_tPlusAbilityPoint.m_tAddAbility.m_nPass + result.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed + result.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch + result.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength );
				
				// Unlike the level-up handler, this step also stores the plus parts in the
				// plus_add_ fields. A later level-up request subtracts these new values from add_
				// to get the base points it sends.
				myPlayerCardInfo.plus_add_shoot_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot;
				myPlayerCardInfo.plus_add_dribble_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble;
				myPlayerCardInfo.plus_add_defensive_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense;
				myPlayerCardInfo.plus_add_passing_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nPass;
				myPlayerCardInfo.plus_add_speed_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed;
				myPlayerCardInfo.plus_add_catch_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch;
				myPlayerCardInfo.plus_add_stamina_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength;


				string logstr = string.Empty;
				// These log lines read the BeforePlusLevelup_ values from
				// TeamManagingMain.Instance, so that instance must exist whenever the card is
				// found on this path. The values are only read here and are not changed.
				logstr = logstr + "add_shoot_ability : "  + myPlayerCardInfo.add_shoot_ability.v + "b_shoot_ability  : " + TeamManagingMain.Instance.BeforePlusLevelup_ShootAdd +"\n" ;
				logstr = logstr + "add_dribble_ability : " + myPlayerCardInfo.add_dribble_ability.v + "b_dribble_ability : " + TeamManagingMain.Instance.BeforePlusLevelup_DribbleAdd +"\n" ;
				logstr = logstr + "add_defensive_ability : " + myPlayerCardInfo.add_defensive_ability.v + "b_defensive_ability : " + TeamManagingMain.Instance.BeforePlusLevelup_DefenceAdd +"\n" ;
				logstr = logstr + "add_passing_ability : " + myPlayerCardInfo.add_passing_ability.v + "b_passing_ability : " + TeamManagingMain.Instance.BeforePlusLevelup_PassAdd +"\n" ;
				logstr = logstr + "add_speed_ability : " + myPlayerCardInfo.add_speed_ability.v + "b_speed_ability  : " + TeamManagingMain.Instance.BeforePlusLevelup_SpeedAdd +"\n" ;
				logstr = logstr + "add_catch_ability : " + myPlayerCardInfo.add_catch_ability.v + "b_catch_ability  :  " + TeamManagingMain.Instance.BeforePlusLevelup_CatchAdd +"\n" ;
				logstr = logstr + "add_stamina_ability : " + myPlayerCardInfo.add_stamina_ability.v + "b_stamina_ability : " + TeamManagingMain.Instance.BeforePlusLevelup_StaminaAdd +"\n" ;
				Debug.Log( logstr );

				// Each line starts with the change from the matching BeforeLevelup_ value. For
				// example, a new add_shoot of 15 against a before value of 11 starts the line with
				// 4, followed by the reply's base and plus parts.
				str = str + (myPlayerCardInfo.add_shoot_ability.v - TeamManagingMain.Instance.BeforeLevelup_ShootAdd) + " add_shoot_ability : " + result.m_tAbilityPoint.m_nShoot + " plus_add_shoot_ability : " + result.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot +"\r\n" ;
				str = str + (myPlayerCardInfo.add_dribble_ability.v - TeamManagingMain.Instance.BeforeLevelup_DribbleAdd) + " add_dribble : " + result.m_tAbilityPoint.m_nDribble + " plus_add_dribble : " + result.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble +"\r\n" ;
				str = str + (myPlayerCardInfo.add_defensive_ability.v - TeamManagingMain.Instance.BeforeLevelup_DefenceAdd) + " add_defensive : " + result.m_tAbilityPoint.m_nDefense + " plus_add_passing : " + result.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense +"\r\n" ;
				str = str + (myPlayerCardInfo.add_passing_ability.v - TeamManagingMain.Instance.BeforeLevelup_PassAdd) + " add_passing : " + result.m_tAbilityPoint.m_nPass + " plus_add_passing : " + result.m_tPlusAbilityPoint.m_tAddAbility.m_nPass +"\r\n" ;
				str = str + (myPlayerCardInfo.add_speed_ability.v - TeamManagingMain.Instance.BeforeLevelup_SpeedAdd) + " add_speed : " + result.m_tAbilityPoint.m_nSpeed + " plus_add_speed : " + result.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed +"\r\n" ;
				str = str + (myPlayerCardInfo.add_catch_ability.v - TeamManagingMain.Instance.BeforeLevelup_CatchAdd) + " add_catch : " + result.m_tAbilityPoint.m_nCatch + " plus_add_catch : " + result.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch +"\r\n" ;
				str = str + (myPlayerCardInfo.add_stamina_ability.v - TeamManagingMain.Instance.BeforeLevelup_StaminaAdd) + " add_stamina : " + result.m_tAbilityPoint.m_nStrength + " plus_add_stamina : " + result.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength +"\r\n" ;
				Debug.Log( str );

				// str is reset and reused here to log the seven BeforeLevelup_ values by
				// themselves.
				str = "shoot : " + TeamManagingMain.Instance.BeforeLevelup_ShootAdd + "\n";
				str = str + "dribble : " + TeamManagingMain.Instance.BeforeLevelup_DribbleAdd + "\n";
				str = str + "defence : " + TeamManagingMain.Instance.BeforeLevelup_DefenceAdd + "\n";
				str = str + "pass : " + TeamManagingMain.Instance.BeforeLevelup_PassAdd + "\n";
				str = str + "speed : " + TeamManagingMain.Instance.BeforeLevelup_SpeedAdd + "\n";
				str = str + "catch : " + TeamManagingMain.Instance.BeforeLevelup_CatchAdd + "\n";
				str = str + "stamina : " + TeamManagingMain.Instance.BeforeLevelup_StaminaAdd;
				Debug.Log( str );
			}
			this.ProcessCallBack(CallBackType.PLAYER_REDISTRIBUTEABILITY, true, 1);
		}
		else if (result.m_nResult == WebResultBase.Fail)
		{
			this.ProcessCallBack(CallBackType.PLAYER_REDISTRIBUTEABILITY, false, -100);
		}
	}


	/// <summary>
	/// Unlike level-up, the grade-up request sends the full add_ values, including their plus
	/// parts, as bytes, so each total must be 0 to 255. Slot and packet id are both PLAYER_GRADEUP.
	/// </summary>
	public void PlayerCardGradeUpRequestByExp(NetManager.CallBackFunc del, long playerCardUniqueID, GameManager.PlayerInfo playerCardInfo, long materialCardUniqueID, GameManager.PlayerInfo materialCardInfo, List<int> gradeUpItemCode, int slot, int teamPower, int multidecSlotNum)
	{

		WebReqGradeUpPlayerByExp req = new WebReqGradeUpPlayerByExp();
		// The delegate is stored under PLAYER_GRADEUP before the send, and the same slot id is
		// passed to SendMessageToServer, so the reply reaches this delegate.
		this.callbackFuncs[(int)CallBackType.PLAYER_GRADEUP]						= del;
		req.m_Content.m_tBaseCard.m_nCode			= playerCardInfo.tableOriginCardInfo.index;
		req.m_Content.m_tBaseCard.m_nUniqueID		= playerCardUniqueID;
		req.m_Content.m_nSlot						= slot;
		// Only the level is sent from the card's progress; unlike level-up, no exp field is filled
		// here.
		req.m_Content.m_nLevel						= (byte) playerCardInfo.level;
		req.m_Content.m_tAbilityPoint.m_nCatch		= (byte) playerCardInfo.add_catch_ability.v;
		req.m_Content.m_tAbilityPoint.m_nDefense	= (byte) playerCardInfo.add_defensive_ability.v;
		req.m_Content.m_tAbilityPoint.m_nDribble	= (byte) playerCardInfo.add_dribble_ability.v;
		req.m_Content.m_tAbilityPoint.m_nPass		= (byte) playerCardInfo.add_passing_ability.v;
		req.m_Content.m_tAbilityPoint.m_nShoot		= (byte) playerCardInfo.add_shoot_ability.v;
		req.m_Content.m_tAbilityPoint.m_nSpeed		= (byte) playerCardInfo.add_speed_ability.v;
		req.m_Content.m_tAbilityPoint.m_nStrength	= (byte) playerCardInfo.add_stamina_ability.v;
		req.m_Content.m_nGradeupItemCode			= gradeUpItemCode;
		// Exactly one material card is sent. Its level and code come from materialCardInfo, while
		// its unique id comes from the separate materialCardUniqueID argument, so the caller must
		// keep the two for the same card. The material level is cast to byte like the other level
		// values.
		req.m_Content.m_tMaterialCard.m_nLevel		= (byte) materialCardInfo.level;
		req.m_Content.m_tMaterialCard.m_tBaseCard.m_nCode		= materialCardInfo.tableOriginCardInfo.index;
		req.m_Content.m_tMaterialCard.m_tBaseCard.m_nUniqueID	= materialCardUniqueID;
		req.m_Content.m_nTeamPower	= teamPower;
		
		string		_log = "Log [WebReqGradeUpPlayer]\r\n";
		_log = _log + "m_nCode : " + playerCardInfo.tableOriginCardInfo.index + "\r\n";
		_log = _log + "m_nUniqueID : " + playerCardUniqueID + "\r\n";
		_log = _log + "m_nSlot : " + slot + "\r\n";
		_log = _log + "m_nLevel : " + (byte) playerCardInfo.level + "\r\n";
		_log = _log + "m_nCatch : " + (byte) playerCardInfo.add_catch_ability.v + "\r\n";
		_log = _log + "m_nDefense : " + (byte) playerCardInfo.add_defensive_ability.v + "\r\n";
		_log = _log + "m_nDribble : " + (byte) playerCardInfo.add_dribble_ability.v + "\r\n";
		_log = _log + "m_nPass : " + (byte) playerCardInfo.add_passing_ability.v + "\r\n";
		_log = _log + "m_nShoot : " + (byte) playerCardInfo.add_shoot_ability.v + "\r\n";
		_log = _log + "m_nSpeed : " + (byte) playerCardInfo.add_speed_ability.v + "\r\n";
		_log = _log + "m_nStrength : " + (byte) playerCardInfo.add_stamina_ability.v + "\r\n";
		_log = _log + "m_tMaterialCard.m_nLevel : " + (byte) materialCardInfo.level + "\r\n";
		_log = _log + "m_tMaterialCard.m_tBaseCard.m_nCode : " + materialCardInfo.tableOriginCardInfo.index + "\r\n";
		_log = _log + "m_tMaterialCard.m_tBaseCard.m_nUniqueID: " + materialCardUniqueID + "\r\n";
		_log = _log + "m_nTeamPower: " + teamPower + "\r\n";

		// The reply is handled by PlayerCardGradeUpResultByExp under the PLAYER_GRADEUP slot,
		// which follows the same request and result pattern as the other calls in this class.
		this.SendMessageToServer(req, new WebIO.OnWebResult(this.PlayerCardGradeUpResultByExp), (int)CallBackType.PLAYER_GRADEUP);
	}

}
