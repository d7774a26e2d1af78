/*
 * Sends card grade-up, potential-update, item-swap, special-ticket and invite-reward requests to
 * the server and applies the replies to local game state and UI. Each request method stores the
 * caller's delegate in callbackFuncs at the slot for its CallBackType, fills a request packet and
 * passes it to SendMessageToServer together with the matching result method. Each result method
 * parses the reply with CheckResult under the same CallBackType. On Success it overwrites
 * GameManager values with the server's final numbers, updates cards or UI, then calls
 * ProcessCallBack for that type. The invite reward runs as a chain of batched requests that
 * continues from its own result handler.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class NetManager : MonoBehaviour
{
	/// <summary>
	/// The callback receives a success flag and a result code. The handlers here use 1 for success,
	/// -1 when the reply could not be read, and -100 for a server Fail.
	/// </summary>
	//public delegate void CallBackFunc(bool success, int resultValue);


	public void PlayerCardGradeUpResultByExp(string resString)
	{
		// A null here means the reply could not be parsed into the reply type, so the method stops
		// before touching any local state.
		var pWeb = CheckResult<ChaGuPacketLib.WebResGradeUpPlayerByExp>("PlayerCardGradeUpResultByExp", resString, (int)NetManager.CallBackType.PLAYER_GRADEUP);

		if (pWeb == null)
		{
			ProcessCallBack(NetManager.CallBackType.PLAYER_GRADEUP, false, -1);
			return;
		}

		// Only Success and Fail are branched on; any other result value reaches the end of the
		// method without calling the callback.
		if (pWeb.m_nResult == PacketLib.WebResultBase.Success)
		{
			// The server's final totals replace the local currency values outright, so after each
			// successful reply the local counts equal the server's.
			GameManager.Instance.myGold.v = pWeb.m_nFinalGold;
			GameManager.Instance.myCash.v = pWeb.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = pWeb.m_nFinalSocialCount;
			GameManager.Instance.myWhistleCount.v = pWeb.m_nFinalBallCount;

			// If the unique ID isn't among the local player cards, the card block is skipped but
			// the currencies are still updated and the callback still reports success.
			var tmpplayerinfo = GameManager.Instance.GetMyPlayerCardInfo(pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID);
			if (tmpplayerinfo != null)
			{
				tmpplayerinfo.activePotentialIndex = pWeb.tPlayerCard.m_nActivePotentialIdx;
				tmpplayerinfo.condition = pWeb.tPlayerCard.m_nCondition;
				tmpplayerinfo.exp = pWeb.tPlayerCard.m_nExp;
				tmpplayerinfo.level = pWeb.tPlayerCard.m_nLevel;
				tmpplayerinfo.slotIndex = pWeb.tPlayerCard.m_nSlot;
				tmpplayerinfo.add_catch_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nCatch;
				tmpplayerinfo.add_defensive_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nDefense;
				tmpplayerinfo.add_dribble_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nDribble;
				tmpplayerinfo.add_passing_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nPass;
				tmpplayerinfo.add_shoot_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nShoot;
				tmpplayerinfo.add_speed_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nSpeed;
				tmpplayerinfo.add_stamina_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nStrength;
				tmpplayerinfo.m_nEvolutionCompleteTime = pWeb.tPlayerCard.m_nEvolutionCompleteTime;
                //파는 버튼을 보인다. 다른 강화 버튼들을 안보이게 한다.
                tmpplayerinfo.IsEvolution = true;//현재 성장중
				// Passes true here, as UpdatePotentialResultExp does;
				// UpdatePotentialResultEndbyExp passes false for the same call.
				TeamManagingMain.Instance.AllPlayerScript.ReChangeDevelopment(pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID, true);
            }
			ProcessCallBack(NetManager.CallBackType.PLAYER_GRADEUP, true, 1);

		}
		else if (pWeb.m_nResult == PacketLib.WebResultBase.Fail)
		{
			ProcessCallBack(NetManager.CallBackType.PLAYER_GRADEUP, false, -100);
		}


	}

	/// <summary>
	/// Builds the end-of-grade-up request from the locally held card info. The PLAYER_GRADEUPEND
	/// slot is overwritten, so calling again before the reply arrives replaces the first caller's
	/// callback.
	/// </summary>
	public void PlayerCardGradeUpEndRequestByExp(NetManager.CallBackFunc del, int nType,
												 long playerCardUniqueID, GameManager.PlayerInfo playerCardInfo)
	{
		ChaGuPacketLib.WebReqGradeUpPlayerEndByExp req = new ChaGuPacketLib.WebReqGradeUpPlayerEndByExp();

		callbackFuncs[(int)NetManager.CallBackType.PLAYER_GRADEUPEND] = del;

		// The cast keeps only the low byte, so an nType of 256 would be sent as 0.
		req.m_Content.m_nType = (byte)nType;

		//기본 정보 
        req.m_Content.m_tBaseCard.m_nCode = playerCardInfo.tableOriginCardInfo.index;
        // The unique ID comes from the parameter, while the card code comes from playerCardInfo;
        // the caller must pass matching values.
        req.m_Content.m_tBaseCard.m_nUniqueID = playerCardUniqueID;

		//카드의 슬롯 포지션
		req.m_Content.m_nSlot = -1;

		//카드의 이전 레벨 정보를 서버에 보내고 유효성 체크를 한다.
		req.m_Content.m_nLevel = (byte)playerCardInfo.level;

		//만렙시 서버에 보낼 어빌리티 포인트
		req.m_Content.m_tAbilityPoint.m_nCatch = (byte)playerCardInfo.add_catch_ability.v;
		// Each ability value is narrowed to a byte, so a value of 300 would be sent as 44 (300 -
		// 256).
		req.m_Content.m_tAbilityPoint.m_nDefense = (byte)playerCardInfo.add_defensive_ability.v;
		req.m_Content.m_tAbilityPoint.m_nDribble = (byte)playerCardInfo.add_dribble_ability.v;
		req.m_Content.m_tAbilityPoint.m_nPass = (byte)playerCardInfo.add_passing_ability.v;
		req.m_Content.m_tAbilityPoint.m_nShoot = (byte)playerCardInfo.add_shoot_ability.v;
		req.m_Content.m_tAbilityPoint.m_nSpeed = (byte)playerCardInfo.add_speed_ability.v;
		req.m_Content.m_tAbilityPoint.m_nStrength = (byte)playerCardInfo.add_stamina_ability.v;

		// Registers PlayerCardGradeUpEndResultByExp as the reply handler under the same type whose
		// callback slot was set above.
		SendMessageToServer(req, PlayerCardGradeUpEndResultByExp, (int)NetManager.CallBackType.PLAYER_GRADEUPEND);
	}

	public void PlayerCardGradeUpEndResultByExp(string resString)
	{
		// Null means an unreadable reply; the failure is reported with -1 and nothing else
		// changes.
		var pWeb = CheckResult<ChaGuPacketLib.WebResGradeUpPlayerEndByExp>("PlayerCardGradeUpEndResultByExp", resString, (int)NetManager.CallBackType.PLAYER_GRADEUPEND);

		if (pWeb == null)
		{
			ProcessCallBack(NetManager.CallBackType.PLAYER_GRADEUPEND, false, -1);
			return;
		}

		if (pWeb.m_nResult == PacketLib.WebResultBase.Success)
		{
			// Currency totals are overwritten before any card work, so they change even if the
			// card steps below do nothing.
			GameManager.Instance.myGold.v = pWeb.m_nFinalGold;
			GameManager.Instance.myCash.v = pWeb.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = pWeb.m_nFinalSocialCount;
			GameManager.Instance.myWhistleCount.v = pWeb.m_nFinalBallCount;

			//playerinfo 삭제 
			//이제 이전 카드에 대한 데이터는 더이상 필요 없으니 바꾸거나 삭제한다.
			var OldCardInfo = GameManager.Instance.GetMyPlayerCardInfo(pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID);

			// The old record is refreshed with the reply's fields before it is removed from the
			// list UI, logged, passed to SetEvolutionCardData and finally deleted, so every step
			// before the deletion reads the post-reply values.
			if (OldCardInfo != null)
			{
				OldCardInfo.activePotentialIndex = pWeb.tPlayerCard.m_nActivePotentialIdx;
				OldCardInfo.condition = pWeb.tPlayerCard.m_nCondition;
				OldCardInfo.exp = pWeb.tPlayerCard.m_nExp;
				OldCardInfo.level = pWeb.tPlayerCard.m_nLevel;
				OldCardInfo.slotIndex = pWeb.tPlayerCard.m_nSlot;
				OldCardInfo.m_nEvolutionCompleteTime = pWeb.tPlayerCard.m_nEvolutionCompleteTime;

				OldCardInfo.add_catch_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nCatch;
				OldCardInfo.add_defensive_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nDefense;
				OldCardInfo.add_dribble_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nDribble;
				OldCardInfo.add_passing_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nPass;
				OldCardInfo.add_shoot_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nShoot;
				OldCardInfo.add_speed_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nSpeed;
				OldCardInfo.add_stamina_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nStrength;

                //프로토타입 버전이기에 카드 업그레이드 실패한 몇번한지에 대한 정보가 더이상 필요 없으니까
                //체크하지 않는다. 
                TeamManagingMain.Instance.Delete_RecieceLevelUpFailCountPlayer(pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID);

				//카드를 보유 리스트에서 제거. 
				TeamManagingMain.Instance.AllPlayerScript.RemoveCard(pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID);
				// The first argument 3 matches the one passed to GetPlayerCard below, so the loss
				// of the old card and the gain of the new one are logged with the same code.
				FenretoLogManager.Instance.LostPlayerCard(3, pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID);
				TeamManagingMain.Instance.SetEvolutionCardData(pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID, pWeb.tPlayerCard.m_tBaseCard.m_nCode);
                //항상 지우는 timming 을 뒤로 한다. ( setevolutioncarddata 에서 사용됨 )
                GameManager.Instance.DeletePlayerCard(pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID);
			}



			//새로운 데이터가 추가된다. (새로운 데이터는 removecardui전에 데이터가 추가되어 졌어야 sort에서 반영된다.)

			GameManager.PlayerInfo tmpplayerinfo = GameManager.Instance.AddNewMyPlayerCard(pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID
																							, pWeb.tPlayerCard.m_tBaseCard.m_nCode);

            // AddNewMyPlayerCard is given the same unique ID as the deleted card but the reply's
            // card code; its returned record is then filled from the reply, field by field, in the
            // same way as the old record above.
            tmpplayerinfo.activePotentialIndex = pWeb.tPlayerCard.m_nActivePotentialIdx;
            tmpplayerinfo.condition = pWeb.tPlayerCard.m_nCondition;
            tmpplayerinfo.exp = pWeb.tPlayerCard.m_nExp;
            tmpplayerinfo.level = pWeb.tPlayerCard.m_nLevel;
            tmpplayerinfo.slotIndex = pWeb.tPlayerCard.m_nSlot;
            tmpplayerinfo.m_nEvolutionCompleteTime = pWeb.tPlayerCard.m_nEvolutionCompleteTime;

            tmpplayerinfo.add_catch_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nCatch;
            tmpplayerinfo.add_defensive_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nDefense;
            tmpplayerinfo.add_dribble_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nDribble;
            tmpplayerinfo.add_passing_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nPass;
            tmpplayerinfo.add_shoot_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nShoot;
            tmpplayerinfo.add_speed_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nSpeed;
            tmpplayerinfo.add_stamina_ability.v = pWeb.tPlayerAbility.m_tAddAbility.m_nStrength;

            // The popup is opened for the unique ID, which by now resolves to the record added
            // above.
            TeamManagingMain.Instance.OpenNotice_EvolutionPopup(pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID);

			//UI는 가장 맨마지막에 바뀐다.
			TeamManagingMain.Instance.AllPlayerScript.AddCard(pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID, false);
            // The gain is logged only after the card has been added to the list UI.
            FenretoLogManager.Instance.GetPlayerCard(3, pWeb.tPlayerCard.m_tBaseCard.m_nUniqueID);
            // Success is reported only after every state and UI step above has run.
            ProcessCallBack(NetManager.CallBackType.PLAYER_GRADEUPEND, true, 1);

		}
		else if (pWeb.m_nResult == PacketLib.WebResultBase.Fail)
		{
			ProcessCallBack(NetManager.CallBackType.PLAYER_GRADEUPEND, false, -100);
		}
	}

	/// <summary>
	/// Sends a potential-update request for a player or manager card, registering the callback
	/// under PLAYER_POTENTIALUPDATE.
	/// </summary>
	public void UpdatePotentialRequestExp(NetManager.CallBackFunc del,long uniqueID,int cardCode, int slotIndex, int itemCode
                                            , int updateType, int curentPotentialValue,int teamPower,bool bManager,int multiDeckIndex)
	{
		ChaGuPacketLib.WebReqUpdatePotentialByExp req = new ChaGuPacketLib.WebReqUpdatePotentialByExp();

		callbackFuncs[(int)NetManager.CallBackType.PLAYER_POTENTIALUPDATE] = del;
        
        req.m_Content.m_nUniqueID = uniqueID;
        //매니저 일 경우 강제 초기화, 
        if(bManager)
        {
            // A manager request always goes out with type 2, whatever updateType was passed; for
            // example, updateType 1 with bManager true is sent as 2.
            updateType = 2;//매니저 강화
        }

        // The UI slot index is converted to the server's slot index before sending; the raw
        // slotIndex is never sent.
        req.m_Content.m_nSlot = TeamManagingMain.GetPlayerServerSlotIndex(slotIndex);
        req.m_Content.m_nUseItemCode = itemCode;
        req.m_Content.m_nReqType = updateType;
        req.m_Content.m_nCardCode = cardCode;
        req.m_Content.m_nCurPotential = curentPotentialValue;
        req.m_Content.m_nTeamPower = teamPower;
		// The deck index is narrowed to a byte, so only 0 to 255 arrive unchanged.
		req.m_Content.m_nDeckNo = (byte)multiDeckIndex;
		// The text built here only goes to Debug.Log; it does not alter the request.
		string testmsg = "[WebReqUpdatePotential]\r\n";
		testmsg += "m_nUniqueID : " + req.m_Content.m_nUniqueID + "\r\n";
		testmsg += "m_nCardCode : " + req.m_Content.m_nCardCode + "\r\n";
		testmsg += "m_nSlot : " + req.m_Content.m_nSlot + "\r\n";
		testmsg += "m_nUseItemCode : " + req.m_Content.m_nUseItemCode + "\r\n";
		testmsg += "m_nReqType : " + req.m_Content.m_nReqType + "\r\n";
		testmsg += "m_nCurPotential : " + req.m_Content.m_nCurPotential + "\r\n";
		testmsg += "m_nTeamPower : " + req.m_Content.m_nTeamPower + "\r\n";
		Debug.Log(testmsg);

		// The reply is routed to UpdatePotentialResultExp under the same callback type.
		SendMessageToServer(req, UpdatePotentialResultExp, (int)NetManager.CallBackType.PLAYER_POTENTIALUPDATE);
	}

	public void UpdatePotentialResultExp(string resString)
	{
		// Null means an unreadable reply; the failure is reported with -1.
		var pWeb = CheckResult<ChaGuPacketLib.WebResUpdatePotentialByExp>("UpdatePotentialResultExp", resString, (int)NetManager.CallBackType.PLAYER_POTENTIALUPDATE);

		if (pWeb == null)
		{
            ProcessCallBack(NetManager.CallBackType.PLAYER_POTENTIALUPDATE, false, -1);
			return;
		}

		if (pWeb.m_nResult == PacketLib.WebResultBase.Success)
		{
			// Currency totals are taken from the reply as final values, not added to the local
			// ones.
			GameManager.Instance.myCash.v = pWeb.m_nFinalCash;
			GameManager.Instance.myGold.v = pWeb.m_nFinalGold;
			GameManager.Instance.mySocialCount.v = pWeb.m_nFinalSocialCount;
			GameManager.Instance.myWhistleCount.v = pWeb.m_nFinalBallCount;

			// The unique ID is looked up among player cards first and among manager cards only
			// when no player card matches; if neither holds it, only the currencies and the list
			// UI are updated.
			var tmpplayerinfo = GameManager.Instance.GetMyPlayerCardInfo(pWeb.m_nUniqueID);

            if (tmpplayerinfo != null)
            {
                // A player card stores the potential completion time in its evolution time field
                // and shares the IsEvolution flag with the grade-up flow.
                tmpplayerinfo.m_nEvolutionCompleteTime = pWeb.m_nPotentialCompleteTime;
                tmpplayerinfo.IsEvolution = true;//현재 성장 중. 
            }
            else
            {
                //포텐셜 매니저 작업 
                var managerinfo = GameManager.Instance.GetMyManagerCardInfo(pWeb.m_nUniqueID);

                if (managerinfo != null)
                {
                    // A manager card keeps its own completion time and flag, which
                    // UpdatePotentialResultEndbyExp later resets.
                    managerinfo.potentialCompleteTime = pWeb.m_nPotentialCompleteTime;
                    managerinfo.IsPotential = true;
                }

            }
            // Runs for either kind of card, and also when neither lookup matched.
            TeamManagingMain.Instance.AllPlayerScript.ReChangeDevelopment(pWeb.m_nUniqueID, true);
            ProcessCallBack(NetManager.CallBackType.PLAYER_POTENTIALUPDATE, true, 1);

        }
		else if (pWeb.m_nResult == PacketLib.WebResultBase.Fail)
		{
			ProcessCallBack(NetManager.CallBackType.PLAYER_POTENTIALUPDATE, false, -100);
            
        }
	}

	/// <summary>
	/// Sends the end-of-potential request with the same slot conversion as
	/// UpdatePotentialRequestExp; type and deck index are narrowed to bytes.
	/// </summary>
	public void UpdatePotentialRequestEndbyExp(NetManager.CallBackFunc del, long uniqueID,int cardCode, int slotIndex, int type,int multiDeckIndex)
	{
		ChaGuPacketLib.WebReqUpdatePotentialEndByExp req = new ChaGuPacketLib.WebReqUpdatePotentialEndByExp();

		callbackFuncs[(int)NetManager.CallBackType.PLAYER_POTENTIALUPDATE_END] = del;

		req.m_Content.m_nUniqueID = uniqueID;
		req.m_Content.m_nSlot = TeamManagingMain.GetPlayerServerSlotIndex(slotIndex);
		req.m_Content.m_nReqType = (byte)type;
		req.m_Content.m_nCardCode = cardCode;
		req.m_Content.m_nDeckNo = (byte)multiDeckIndex;
		// The log header is the same as in UpdatePotentialRequestExp, so the two logs are told
		// apart only by the fields they list.
		string testmsg = "[WebReqUpdatePotential]\r\n";
		testmsg += "m_nUniqueID : " + req.m_Content.m_nUniqueID + "\r\n";
		testmsg += "m_nCardCode : " + req.m_Content.m_nCardCode + "\r\n";
		testmsg += "m_nSlot : " + req.m_Content.m_nSlot + "\r\n";
		testmsg += "m_nReqType : " + req.m_Content.m_nReqType + "\r\n";
		Debug.Log(testmsg);

		// The reply is routed to UpdatePotentialResultEndbyExp under PLAYER_POTENTIALUPDATE_END.
		SendMessageToServer(req, UpdatePotentialResultEndbyExp, (int)NetManager.CallBackType.PLAYER_POTENTIALUPDATE_END);
	}

	public void UpdatePotentialResultEndbyExp(string resString)
	{
		// Null means an unreadable reply; the failure is reported with -1 and no card state
		// changes.
		var pWeb = CheckResult<ChaGuPacketLib.WebResUpdatePotentialEndByExp>("UpdatePotentialResultEndbyExp", resString, (int)NetManager.CallBackType.PLAYER_POTENTIALUPDATE_END);

		if (pWeb == null)
		{
            ProcessCallBack(NetManager.CallBackType.PLAYER_POTENTIALUPDATE_END, false, -1);
            return;
		}

		if (pWeb.m_nResult == PacketLib.WebResultBase.Success)
		{
			// Currency totals are overwritten from the reply before the card lookup.
			GameManager.Instance.myCash.v = pWeb.m_nFinalCash;
			GameManager.Instance.myGold.v = pWeb.m_nFinalGold;
			GameManager.Instance.mySocialCount.v = pWeb.m_nFinalSocialCount;
			GameManager.Instance.myWhistleCount.v = pWeb.m_nFinalBallCount;

			//이제 이전 카드에 대한 데이터는 더이상 필요 없으니 바꾸거나 삭제한다.
			var OldCardInfo = GameManager.Instance.GetMyManagerCardInfo(pWeb.m_nUniqueID);


		    //매니저의 경우 
			if (OldCardInfo != null)
			{
				// The reply's potential slot becomes the manager's active skill count. The
				// completion time is reset to the default DateTime and IsPotential is cleared,
				// undoing what UpdatePotentialResultExp set.
				OldCardInfo.activeSkillCount = pWeb.m_nPotentialSlot;
                OldCardInfo.potentialCompleteTime = new System.DateTime();
                OldCardInfo.IsPotential = false;//더이상 너는 포텐셜 중이 아니다.

				//viewcardUI Reset / 수련 중에 검사하기 때문에 Player도 여기서 실시간으로 Reset 해주어야한다.
				TeamManagingMain.Instance.OpenManagerCardDetail(pWeb.m_nUniqueID, -1, true);

				//카드 상세 정보창이 열려져 있는 상태라면
				//검사하여 비활성화이면 on 활성화면 비활성화로 만들어 준다.
				TeamManagingMain.Instance.CardDetail.IsManagerEffect(OldCardInfo.activeSkillCount);
				// False here pairs with the true passed when the potential update started.
				TeamManagingMain.Instance.AllPlayerScript.ReChangeDevelopment(pWeb.m_nUniqueID,false);
                TeamManagingMain.Instance.SetReaderSkillCardData(pWeb.m_nUniqueID);
            }


            // Success is reported even when no manager card matched the unique ID.
            ProcessCallBack(NetManager.CallBackType.PLAYER_POTENTIALUPDATE_END, true, 1);


		}
		else if (pWeb.m_nResult == PacketLib.WebResultBase.Fail)
		{
            ProcessCallBack(NetManager.CallBackType.PLAYER_POTENTIALUPDATE_END, false, -100);

        }
	}
	/// <summary>
	/// 아이템 강화.
	/// </summary>
	public void ReChangeItemRequest(NetManager.CallBackFunc del, int targetItemCode, int useItemCode)
	{
		// Sends the item-swap request; the target and used item codes are passed through
		// unchanged.
		ChaGuPacketLib.WebReqChangeUniformShoesBundle req = new ChaGuPacketLib.WebReqChangeUniformShoesBundle();
		this.callbackFuncs[(int)NetManager.CallBackType.RECHANGE_ITEM] = del;

		req.m_Content.m_nTargetItemCode = targetItemCode;		   
		req.m_Content.m_nUseItemCode = useItemCode;

		// The reply is routed to ReChangeItemResult under RECHANGE_ITEM.
		SendMessageToServer(req, ReChangeItemResult, (int)NetManager.CallBackType.RECHANGE_ITEM);
	}

	public void ReChangeItemResult(string resString)
	{
        // Null means an unreadable reply; the failure is reported with -1.
        var pWeb = CheckResult<ChaGuPacketLib.WebResChangeUniformShoesBundle>("ReChangeItemResult", resString, (int)NetManager.CallBackType.RECHANGE_ITEM);

		if (pWeb == null)
		{
            ProcessCallBack(NetManager.CallBackType.RECHANGE_ITEM, false, -1);
			return;
		}

		if (pWeb.m_nResult == PacketLib.WebResultBase.Success)
		{
			// The log is set with the new item code before the target item is replaced by it in
			// GameManager.
			TeamManagingMain.Instance.ItemMainScript.SetLog(pWeb.m_nNewItemCode);
			GameManager.Instance.ReChangeItem(pWeb.m_nTargetItemCode,pWeb.m_nNewItemCode);
			// Exactly one of the used item is removed per successful swap.
			GameManager.Instance.DeleteMyItemCard(pWeb.m_nUseItemCode,1);
			TeamManagingMain.Instance.ChangeShoes = pWeb.m_nShoesCode;//리스트 리셋후 살아있는 슈즈코드 셋팅.
			TeamManagingMain.Instance.ChangeUniform = pWeb.m_nUniformCode;//리스트 리셋후 살아있는 유니폼 코드 셋팅.
			// Both item lists are rebuilt only after the shoes and uniform codes above have been
			// set.
			TeamManagingMain.Instance.ItemMainScript.InitItemList();
			TeamManagingMain.Instance.ItemMainScript.InitMyItem();
            
            // The popup is opened for the new item code, and the callback runs after it.
            TeamManagingMain.Instance.ItemMainScript.OpenReChangeItmePopup(pWeb.m_nNewItemCode);
            ProcessCallBack(NetManager.CallBackType.RECHANGE_ITEM, true, 1);

        }
		else if (pWeb.m_nResult == PacketLib.WebResultBase.Fail)
		{
            ProcessCallBack(NetManager.CallBackType.RECHANGE_ITEM, false, -100);

        }
	}

	/// <summary>
	/// Sends a special-mode ticket recharge request; nType is passed unchanged.
	/// </summary>
	public void SpecialGameReChargeTicket(NetManager.CallBackFunc del, byte nType)
	{
		callbackFuncs[(int)NetManager.CallBackType.SPECIAL_RECHARGE_TICKET] = del;
		ChaGuPacketLib.WebReqRechargeSpecialModeTicket req = new ChaGuPacketLib.WebReqRechargeSpecialModeTicket();
		req.m_Content.m_nType = nType;
		SendMessageToServer(req, SpecialGameReChargeTicketResult, (int)NetManager.CallBackType.SPECIAL_RECHARGE_TICKET);
	}

	public void SpecialGameReChargeTicketResult(string resString)
	{
		// Null means an unreadable reply; the failure is reported with -1.
		var pWeb = CheckResult<ChaGuPacketLib.WebResRechargeSpecialModeTicket>("SpecialGameReChargeTicketResult", resString, (int)NetManager.CallBackType.SPECIAL_RECHARGE_TICKET);

		if (pWeb == null)
		{
			ProcessCallBack(NetManager.CallBackType.SPECIAL_RECHARGE_TICKET, false, -1);
			return;
		}

		// Only Success is branched on here, so a Fail reply changes nothing and calls no callback.
		if (pWeb.m_nResult == PacketLib.WebResultBase.Success)
		{
            GameManager.Instance.myWhistleCount.v = pWeb.m_nFinalBallCount;
            GameManager.Instance.myGold.v = pWeb.m_nFinalGold;
            GameManager.Instance.myCash.v = pWeb.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = pWeb.m_nFinalSocialCount;

            // Besides the four currencies, the ticket count, the ticket limit and the last receive
            // date are replaced by the server's values.
            GameManager.Instance.mySpecialModeTicket.v = pWeb.m_nFinalSpecialModeTicket;
			GameManager.Instance.SpecialModeTicketLimit = pWeb.m_nFinalSpecialModeTicketLimit;
			GameManager.Instance.SpecialModeTicketDateTime = pWeb.m_tLastSpcialModeTicketRecvDate;

			ProcessCallBack(NetManager.CallBackType.SPECIAL_RECHARGE_TICKET, true, 1);
		}
	}

	/// <summary>
	/// 친구들에게 이용권 요청.
	/// </summary>
	/// <param name="pubID">Pub identifier. (comma separation)</param>
	public void TicketRequestToFriend(NetManager.CallBackFunc del, List<string> pubID)
	{
		// Stores the callback and builds a request that lists the chosen IDs.
		callbackFuncs[(int)NetManager.CallBackType.TICKET_REQUEST_FRIEND] = del;
		ChaGuPacketLib.WebReqRequestSpecialModeTicket req = new ChaGuPacketLib.WebReqRequestSpecialModeTicket();

		// Joins the IDs with commas: ["a","b","c"] becomes "a,b,c", and an empty list leaves an
		// empty string.
		string tempString = string.Empty;
		for (int i = 0; i < pubID.Count; i++)
		{
			if (i == 0)
				tempString = pubID[0];
			else
				tempString = string.Format("{0},{1}", tempString, pubID[i]);
		}

		req.m_Content.m_sRecvPubIDList = tempString;

		// The count is the list length, so duplicate IDs are counted each time they appear.
		req.m_Content.m_nSendCount = pubID.Count;		   // 요청 보낸 명수

		SendMessageToServer(req, TicketRequestToFriendResult, (int)NetManager.CallBackType.TICKET_REQUEST_FRIEND);
	}

	public void TicketRequestToFriendResult(string resString)
	{

		// Null means an unreadable reply; the failure is reported with -1.
		var resPacket = CheckResult<ChaGuPacketLib.WebResRequestSpecialModeTicket>("TicketRequestToFriendResult", resString, (int)NetManager.CallBackType.TICKET_REQUEST_FRIEND);

		if (resPacket == null)
		{
			ProcessCallBack(NetManager.CallBackType.TICKET_REQUEST_FRIEND, false, -1);
			return;
		}

		if (resPacket.m_nResult == PacketLib.WebResultBase.Success)
		{
			Debug.LogWarning(string.Format("SPECIAL TICKET SENT COUNT : {0}", resPacket.m_cSendSocialPointInfoLIst.Count));

			// The array is sized to the reply's list, and slots for IDs that have no matching
			// friend stay null; for three entries with only the second unmatched, it holds [id,
			// null, id].
			string[] tempArray = new string[resPacket.m_cSendSocialPointInfoLIst.Count];
			for (int i = 0; i < resPacket.m_cSendSocialPointInfoLIst.Count; i++)
			{
				Debug.LogWarning(string.Format("SPECIAL TICKET/{0}/{1}", i+1, resPacket.m_cSendSocialPointInfoLIst[i].m_sPubID));
				Debug.LogWarning(string.Format("SPECIAL TICKET/{0}/{1}", i+1, resPacket.m_cSendSocialPointInfoLIst[i].m_tLastSendSocialPointDate));

				// The comparison ignores case. Find uses the same test as Exists, so it returns
				// the first matching friend.
				if (GameManager.Instance.myFacebookFriendList.Exists(info => string.Compare(info.kakaoId, resPacket.m_cSendSocialPointInfoLIst[i].m_sPubID, true) == 0))
				{
					var friendInfo = GameManager.Instance.myFacebookFriendList.Find(info => string.Compare( info.kakaoId, resPacket.m_cSendSocialPointInfoLIst[i].m_sPubID, true) == 0 );
					friendInfo.sendTicketData = resPacket.m_cSendSocialPointInfoLIst[i].m_tLastSendSocialPointDate;
					// The ID stored is the friend list's own kakaoId, with its casing, rather than
					// the reply's string.
					tempArray[i] = friendInfo.kakaoId;
				}
			}

			// The ticket count, limit and receive date are replaced by the server's final values
			// after the friend loop.
			GameManager.Instance.mySpecialModeTicket.v = resPacket.m_nFinalSpecialModeTicket;
			GameManager.Instance.SpecialModeTicketLimit = resPacket.m_nFinalSpecialModeTicketLimit;
			GameManager.Instance.SpecialModeTicketDateTime = resPacket.m_tLastSpcialModeTicketRecvDate;

			// The logged array may contain the null gaps left by the loop above.
			FenretoLogManager.Instance.RequestSpecialLeagueTicket(tempArray);

			ProcessCallBack(NetManager.CallBackType.TICKET_REQUEST_FRIEND, true, 1);
		}
	}

	/// <summary>
	/// Facebook초대 보상 요청
	/// </summary>
	/// <param name="del">Facebook reward call back.</param>
	public void FacebookInviteRewardRequest(NetManager.CallBackFunc del)
	{
		// The stored delegate is also reused by FacebookInviteRewardResult when it sends the next
		// batch.
		callbackFuncs[(int)NetManager.CallBackType.FACEBOOK_INVITE_REWARD] = del;
		ChaGuPacketLib.WebReqRequestFacebookInviteReward req = new ChaGuPacketLib.WebReqRequestFacebookInviteReward();

		// Each request carries at most 20 IDs, starting after the ones already sent.
		const int maxReqCountOnce = 20;
		int skipCount = GameManager.Instance.lastSendIndex_FacebookInviteReward;
		int sendCountAtWeb = 0;

		req.m_Content.m_sPubIDList = string.Empty;
		bool isFirstCompleted = false;
		foreach (string pubiID in GameManager.Instance.pubIdListToNetRequest_FacebookInviteReward)
		{
			// skipCount is decremented before the test, so the first lastSendIndex IDs are
			// skipped. With an index of 20, items 0 to 19 are skipped (skipCount 19 down to 0),
			// and item 20 is sent at -1.
			skipCount--;
			if (skipCount >= 0)
				continue;

			// The first ID is written without a leading comma, and each later ID is appended after
			// one.
			if (isFirstCompleted == false)
			{
				req.m_Content.m_sPubIDList = pubiID;
				isFirstCompleted = true;
			}
			else
			{
				req.m_Content.m_sPubIDList += "," + pubiID;
			}

			sendCountAtWeb += 1;

			// Stops after the 20th ID is appended.
			if (sendCountAtWeb >= maxReqCountOnce)
				break;

		}

		// The index advances when the request is built, before any reply arrives.
		GameManager.Instance.lastSendIndex_FacebookInviteReward += sendCountAtWeb;

		req.m_Content.m_nSendCount = sendCountAtWeb;
		// The last flag is set once the index reaches the list size. For 45 IDs the batches are 20
		// (flag 0), 20 (flag 0) and 5 (flag 1). An empty list sends no IDs with flag 1, since 0 >=
		// 0.
		if (GameManager.Instance.lastSendIndex_FacebookInviteReward >= GameManager.Instance.pubIdListToNetRequest_FacebookInviteReward.Count)
		{
			req.m_Content.m_nLastFlag = 1;
		}
		else
		{
			req.m_Content.m_nLastFlag = 0;
		}

		Debug.LogWarning(string.Format("FACEBOOK INVITE REWARD Requested : {0} / {1}", req.m_Content.m_nSendCount, req.m_Content.m_sPubIDList));
		SendMessageToServer(req, FacebookInviteRewardResult, (int)NetManager.CallBackType.FACEBOOK_INVITE_REWARD);
	}
	/// <summary>
	/// Handles each batch reply and decides whether to send the next batch or finish the chain.
	/// </summary>
	private void FacebookInviteRewardResult(string resString)
	{
		// Null means an unreadable reply; the failure is reported with -1 and the chain stops.
		var resPacket = CheckResult<ChaGuPacketLib.WebResRequestFacebookInviteReward>("FacebookInviteRewardResult", resString, (int)NetManager.CallBackType.FACEBOOK_INVITE_REWARD);

		if (resPacket == null)
		{
			ProcessCallBack(NetManager.CallBackType.FACEBOOK_INVITE_REWARD, false, -1);
			return;
		}

		if (resPacket.m_nResult == PacketLib.WebResultBase.Success)
		{
			Debug.LogWarning(string.Format("FACEBOOK INVITE REWARD Result : {0} / {1}", resPacket.m_nSendCount, resPacket.m_sPubIDList));

			// prevLastSendIndex records progress the server has accepted, while lastSendIndex was
			// already advanced when the batch was sent.
			GameManager.Instance.prevLastSendIndex_FacebookInviteReward = GameManager.Instance.lastSendIndex_FacebookInviteReward;

			// The server's echoed flag ends the chain, so the caller's callback runs once: at the
			// end, or at the first failure.
			if (resPacket.m_nLastFlag == 1)
			{
				ProcessCallBack(NetManager.CallBackType.FACEBOOK_INVITE_REWARD, true, 1);
			}
			else
			{
				// Sends the next batch with the delegate stored by the first request; each step
				// waits for a server reply before the next one is sent.
				FacebookInviteRewardRequest(callbackFuncs[(int)NetManager.CallBackType.FACEBOOK_INVITE_REWARD]);
			}
		}
		else if (resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			// A Fail reply stops the chain with -100; the batches sent before it keep their
			// advanced indexes.
			ProcessCallBack(NetManager.CallBackType.FACEBOOK_INVITE_REWARD, false, -100);
		}
	}


}
