/*
 * Client-side request and response handlers that talk to the game server for cup mode (auto end,
 * rewards, give up, cut-scene saves) and for scouting (info, dispatch, adding scouters, starting,
 * ending, levelling up). Each request method first stores the caller's delegate in callbackFuncs
 * at its CallBackType index, then fills a request packet and hands it to SendMessageToServer
 * together with the matching result handler. Each result handler parses the reply through
 * CheckResult and copies server totals and lists into the shared GameManager.Instance. It then
 * reports through ProcessCallBack with a flag and a code: 1 for success, -100 for a server Fail,
 * and for an unparsed reply -1 in cup mode but a success report in most scout handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class NetManager : MonoBehaviour
{
	#region 공격컵모드 (컷신 배틀결과, 자동끝)
	// 공격컵모드 - 배틀 결과 요청 및 응답 처리
	public void CupModeAutoEndResult(string resString)
	{		
		// Handles the reply to the automatic cup-mode end; it has no matching request method here,
		// so the caller stored under CUPMODE_AUTO_END receives the result.
		Debug.LogWarning("컵모드 종료(자동) 요청 결과");
		
		// CheckResult parses the reply into the typed packet using the handler name and callback
		// index, and yields null when parsing or validation fails.
		ChaGuPacketLib.WebResCupModeEnd2 resPacket = CheckResult<ChaGuPacketLib.WebResCupModeEnd2>("CupModeAutoEndResult", resString, (int)CallBackType.CUPMODE_AUTO_END);
		
		if (resPacket == null) 
		{
			Debug.LogWarning("null");
			
			// A null packet is reported as failure with code -1, distinct from the -100 used when
			// the server returns Fail.
			ProcessCallBack(NetManager.CallBackType.CUPMODE_AUTO_END, false, -1); 
			return;
		}
		
		// Success and Fail are tested separately; a result matching neither triggers no callback
		// at all.
		if (resPacket.m_nResult == PacketLib.WebResultBase.Success) 
		{			
			Debug.LogWarning("Success");	
			
			// The server sends final totals, not deltas, so the four currencies are overwritten
			// rather than adjusted.
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
 			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
 			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
 			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			
			// Cards are appended to cupmodeRewardCard1 and the list is not cleared here, so
			// entries persist until other code clears it; CupModeRewardResult later reads this
			// list for its log.
			if(resPacket.m_nRewardCardList1.Count > 0)
			{
				for(int i = 0; i < resPacket.m_nRewardCardList1.Count; i++)
				{				
					GameManager.Instance.cupmodeRewardCard1.Add(resPacket.m_nRewardCardList1[i]);
				}
			}
			
			// m_nRewardList1 is pointed at the same accumulated reward list.
			GameManager.Instance.m_nRewardList1 = GameManager.Instance.cupmodeRewardCard1;
			
			// The top bar is refreshed only after all four totals have been written, so it never
			// shows a mix of old and new values.
			GameManager.Instance.UpdateTopBar();
			
			// Start and end times are both reset to the current moment.
			GameManager.Instance.m_tStartTime = GameManager.Instance.m_tEndTime = System.DateTime.Now;
			
			// PlayerPrefs.GetInt uses CupIndex as the key and returns 0 if nothing is stored; the
			// trailing 0 is passed as is.
			FenretoLogManager.Instance.CupEndAuto_Global(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), GameManager.Instance.endtype, GameManager.Instance.useball, GameManager.Instance.playcount, 0);
			
			// Only this branch reports success, after GameManager state is fully updated.
			ProcessCallBack(NetManager.CallBackType.CUPMODE_AUTO_END, true, 1);
 		}
		else if(resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			Debug.LogWarning("Fail");
			
			ProcessCallBack(NetManager.CallBackType.CUPMODE_AUTO_END, false, -100);
		}
	}
	#endregion
	
	#region 공격컵모드 보상
	/// <summary>
	/// Sends the reward claim for a cup mission; rewardType and missionindex are copied into the
	/// packet unchanged.
	/// </summary>
	public void CupModeReward(NetManager.CallBackFunc del, byte rewardType, int missionindex)
	{
		// callbackFuncs keeps one delegate per callback type, so a second claim sent before the
		// first reply replaces the earlier delegate.
		callbackFuncs[(int)CallBackType.CUPMODE_REWARD] = del;
		ChaGuPacketLib.WebReqCupModeReward reqPacket1 = new ChaGuPacketLib.WebReqCupModeReward();
		
		reqPacket1.m_Content.m_nRewardType = rewardType;
		reqPacket1.m_Content.m_nMissionIndex = missionindex;
		
		// The reply string is delivered to CupModeRewardResult under the CUPMODE_REWARD index.
		SendMessageToServer(reqPacket1, new WebIO.OnWebResult(this.CupModeRewardResult), (int)CallBackType.CUPMODE_REWARD);	
	}
	
	// 공격컵모드 - 보상 결과 요청 및 응답 처리
	public void CupModeRewardResult(string resString)
	{		
		// Applies a reward reply: currencies, per-difficulty clear records, first-clear flags, new
		// player and item cards, and a reward log.
		Debug.LogWarning("컵모드 보상 요청 결과");
		
		ChaGuPacketLib.WebResCupModeReward resPacket = CheckResult<ChaGuPacketLib.WebResCupModeReward>("CupModeRewardResult", resString, (int)CallBackType.CUPMODE_REWARD);
		
		if (resPacket == null) 
		{
			Debug.LogWarning("null");
			
			ProcessCallBack(NetManager.CallBackType.CUPMODE_REWARD, false, -1); 
			return;
		}
		
		if (resPacket.m_nResult == PacketLib.WebResultBase.Success) 
		{			
			Debug.LogWarning("Success");	
			
			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
 			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
 			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			
			// The three loops below only log each clear record's three clear values, difficulty
			// and stage; they change no state.
			if(resPacket.m_cEasyModeClearInfoList.Count != 0)
			{
				for(int i = 0; i < resPacket.m_cEasyModeClearInfoList.Count; i++)
				{					
					Debug.LogWarning(resPacket.m_cEasyModeClearInfoList[i].m_nClear_1 + "   /   "
								   + resPacket.m_cEasyModeClearInfoList[i].m_nClear_2 + "    /   "
								   + resPacket.m_cEasyModeClearInfoList[i].m_nClear_3 + "    /   "
								   + resPacket.m_cEasyModeClearInfoList[i].m_nDifficulty + " /   "
								   + resPacket.m_cEasyModeClearInfoList[i].m_nStage);
				}
			}
			
			if(resPacket.m_cNormalModeClearInfoList.Count != 0)
			{
				for(int i = 0; i < resPacket.m_cNormalModeClearInfoList.Count; i++)
				{
					Debug.LogWarning(resPacket.m_cNormalModeClearInfoList[i].m_nClear_1 + "   /   "
								   + resPacket.m_cNormalModeClearInfoList[i].m_nClear_2 + "    /   "
								   + resPacket.m_cNormalModeClearInfoList[i].m_nClear_3 + "    /   "
								   + resPacket.m_cNormalModeClearInfoList[i].m_nDifficulty + " /   "
								   + resPacket.m_cNormalModeClearInfoList[i].m_nStage);
				}
			}
			
			if(resPacket.m_cHardModeClearInfoList.Count != 0)
			{
				for(int i = 0; i < resPacket.m_cHardModeClearInfoList.Count; i++)
				{
					Debug.LogWarning(resPacket.m_cHardModeClearInfoList[i].m_nClear_1 + "   /   "
								   + resPacket.m_cHardModeClearInfoList[i].m_nClear_2 + "    /   "
								   + resPacket.m_cHardModeClearInfoList[i].m_nClear_3 + "    /   "
								   + resPacket.m_cHardModeClearInfoList[i].m_nDifficulty + " /   "
								   + resPacket.m_cHardModeClearInfoList[i].m_nStage);
				}
			}
			
			
			// The current GameManager lists are emptied before the fields are repointed at the
			// packet's lists, so any other holder of the old list objects sees them empty.
			GameManager.Instance.m_cEasyModeClearInfoList.Clear();
			GameManager.Instance.m_cNormalModeClearInfoList.Clear();
			GameManager.Instance.m_cHardModeClearInfoList.Clear();
			
			GameManager.Instance.m_cEasyModeClearInfoList = resPacket.m_cEasyModeClearInfoList;
			GameManager.Instance.m_cNormalModeClearInfoList = resPacket.m_cNormalModeClearInfoList;
			GameManager.Instance.m_cHardModeClearInfoList = resPacket.m_cHardModeClearInfoList;
			
			// The first-complete list is taken directly from the packet and may be null, hence the
			// check that follows.
			GameManager.Instance.m_nFirstCompleteRewardList = resPacket.m_nFirstCompleteInfoList;
			
			if(GameManager.Instance.m_nFirstCompleteRewardList != null)
			{
				if(GameManager.Instance.m_nFirstCompleteRewardList.Count > 0)
				{
					// Element 3 equal to 1 switches AutoModeOnOff on; any other value leaves it as
					// it was, never switching it off. This reads index 3 after checking only that
					// the list is non-empty.
					if(GameManager.Instance.m_nFirstCompleteRewardList[3] == 1)
					{
						GameManager.Instance.AutoModeOnOff = true;
					}
				}
			}
			
			// Each reward card becomes a player card; AddNewMyPlayerCard can return null, and then
			// its details are skipped.
			for(int i = 0; i < resPacket.m_tRewardCardList.Count; i++)
			{
				GameManager.PlayerInfo newCard = GameManager.Instance.AddNewMyPlayerCard(resPacket.m_tRewardCardList[i].m_tBaseCard.m_nUniqueID, resPacket.m_tRewardCardList[i].m_tBaseCard.m_nCode);
				if( newCard != null )
				{
					// plusPoint is filled from the packet's plus level-up try count.
					newCard.activePotentialIndex = resPacket.m_tRewardCardList[i].m_nActivePotentialIdx;
					newCard.condition = resPacket.m_tRewardCardList[i].m_nCondition;
					newCard.exp = resPacket.m_tRewardCardList[i].m_nExp;
					newCard.level = resPacket.m_tRewardCardList[i].m_nLevel;
					newCard.plusPoint = resPacket.m_tRewardCardList[i].m_nPlusLvUpTryCount;
					newCard.slotIndex = resPacket.m_tRewardCardList[i].m_nSlot;
				}
			}
			
			for(int i = 0; i < resPacket.m_tRewardItemList.Count; i++)
			{
				ChaGuPacketLib.PktStruct.REWARD_ITEM itemdata = resPacket.m_tRewardItemList[i];
				
				// Items with a code of 0 or less are ignored, and only those stored directly are
				// added to the inventory; other storage types are not added here.
				if(itemdata.m_tItemCard.m_nCode > 0)
				{
					if(itemdata.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT)
						GameManager.Instance.AddNewMyItemCard(itemdata.m_tItemCard.m_nCode, itemdata.m_tItemCard.m_nRemainCount);
				}
			}
			
			GameManager.Instance.m_tStartTime = GameManager.Instance.m_tEndTime = System.DateTime.Now;
			
			// cardcount1 stays 0 when cupmodeRewardCard2 is empty; with 3 cards it becomes 3 and
			// sizes _rewardcard2 to match.
			int cardcount1 = 0;
			if(GameManager.Instance.cupmodeRewardCard2.Count > 0) { cardcount1 = GameManager.Instance.cupmodeRewardCard2.Count; }
			
			// Both lists are copied into arrays of exactly their length for the log call; an empty
			// list gives a zero-length array.
			int[] _rewardcard1 = new int[GameManager.Instance.cupmodeRewardCard1.Count];
			int[] _rewardcard2 = new int[cardcount1];
			
			if(GameManager.Instance.cupmodeRewardCard1.Count > 0)
			{
				for(int i = 0; i < GameManager.Instance.cupmodeRewardCard1.Count; i++)
				{
					_rewardcard1[i] = GameManager.Instance.cupmodeRewardCard1[i];
				}
			}
			
			if(GameManager.Instance.cupmodeRewardCard2.Count > 0)
			{
				for(int i = 0; i < GameManager.Instance.cupmodeRewardCard2.Count; i++)
				{
					_rewardcard2[i] = GameManager.Instance.cupmodeRewardCard2[i];
				}
			}
			
			int _missioncount = 0;
			// The mission count is twice the sum of the first three entries; for entries 1, 0, 1
			// it is (1 + 0 + 1) * 2 = 4.
			if(GameManager.Instance.m_nFirstCompleteRewardList.Count > 0)
			{
				_missioncount = (GameManager.Instance.m_nFirstCompleteRewardList[0] + GameManager.Instance.m_nFirstCompleteRewardList[1] + GameManager.Instance.m_nFirstCompleteRewardList[2])*2;
			}
			
			// Logs the claim with the cup index read from PlayerPrefs, the stored reward type and
			// ball use, the mission count and both card arrays.
			FenretoLogManager.Instance.CupReward_Global(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), GameManager.Instance.rewardtype, GameManager.Instance.rewarduseball, _missioncount, _rewardcard1, _rewardcard2);
			
			GameManager.Instance.UpdateTopBar();
			
			// Success is reported last, after the top bar has been refreshed.
			ProcessCallBack(NetManager.CallBackType.CUPMODE_REWARD, true, 1);
 		}
		else if(resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			Debug.LogWarning("Fail : " + resPacket.m_nResKey);
			
			ProcessCallBack(NetManager.CallBackType.CUPMODE_REWARD, false, -100);
		}
	}
	
	/// <summary>
	/// Sends an empty give-up request; only the delegate is stored.
	/// </summary>
	public void CupModeGiveUp(NetManager.CallBackFunc del)
	{	
		callbackFuncs[(int)CallBackType.CUPMODE_GIVEUP] = del;
		ChaGuPacketLib.WebReqCupModeGiveUp reqPacket1 = new ChaGuPacketLib.WebReqCupModeGiveUp();
		
		SendMessageToServer(reqPacket1, new WebIO.OnWebResult(this.CupModeGiveUpResult), (int)CallBackType.CUPMODE_GIVEUP);	
	}
	
	/// <summary>
	/// Handles the give-up reply; unlike the reward handler, it logs with Debug.Log.
	/// </summary>
	public void CupModeGiveUpResult(string resString)
	{	
		ChaGuPacketLib.WebResCupModeGiveUp resPacket = CheckResult<ChaGuPacketLib.WebResCupModeGiveUp>("CupModeGiveUpResult", resString, (int)CallBackType.CUPMODE_GIVEUP);
		
		if (resPacket == null) 
		{
			Debug.Log("null");
			
			ProcessCallBack(NetManager.CallBackType.CUPMODE_GIVEUP, false, -1); 
			return;
		}
		
		// Fail reports -100 but does not return; the Success test below cannot also match the same
		// result value.
		if(resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			Debug.Log("Fail");
			
			ProcessCallBack(NetManager.CallBackType.CUPMODE_GIVEUP, false, -100);
		}
		
		if(resPacket.m_nResult == PacketLib.WebResultBase.Success) 
		{			
			Debug.Log("Success");	
			
			// On success, the times are reset and the cup-mode lists are cleared through
			// ClearCupModeList before the caller is told.
			GameManager.Instance.m_tStartTime = GameManager.Instance.m_tEndTime = System.DateTime.Now;
			
			GameManager.Instance.ClearCupModeList();
			
			ProcessCallBack(NetManager.CallBackType.CUPMODE_GIVEUP, true, 1);
 		}
	}
	
	/// <summary>
	/// Saves cut-scene progress for one act: actindex becomes the act index, savetype the type and
	/// cutscene the info value.
	/// </summary>
	public void CupModeCutScene(NetManager.CallBackFunc del, int savetype, int actindex, int cutscene)
	{	
		Debug.LogWarning("컵모드 컷신연출정보 저장요청");
		
		callbackFuncs[(int)CallBackType.CUPMODE_CUTSCENE] = del;
		ChaGuPacketLib.WebReqCupModeActInfoUpdate reqPacket1 = new ChaGuPacketLib.WebReqCupModeActInfoUpdate();
		
		reqPacket1.m_Content.m_cActInfo.m_nIndex = actindex;
		// Both values are cast to byte, so inputs above 255 keep only their low eight bits; 300
		// would be sent as 44.
		reqPacket1.m_Content.m_cActInfo.m_nType = (byte)savetype;
		reqPacket1.m_Content.m_cActInfo.m_nInfo = (byte)cutscene;
		
		Debug.LogWarning(actindex + " /   " + savetype + "    /   "+ cutscene);
		
		SendMessageToServer(reqPacket1, new WebIO.OnWebResult(this.CutSceneResult), (int)CallBackType.CUPMODE_CUTSCENE);	
	}
	
	/// <summary>
	/// Handles the cut-scene save reply; no local state changes, and only the outcome is passed on.
	/// </summary>
	public void CutSceneResult(string resString)
	{	
		Debug.LogWarning("컵모드 컷신연출정보 저장요청 결과");
		
		ChaGuPacketLib.WebResCupModeActInfoUpdate resPacket = CheckResult<ChaGuPacketLib.WebResCupModeActInfoUpdate>("CutSceneResult", resString, (int)CallBackType.CUPMODE_CUTSCENE);
		
		if (resPacket == null) 
		{
			Debug.Log("null");
			
			ProcessCallBack(NetManager.CallBackType.CUPMODE_CUTSCENE, false, -1); 
			return;
		}
		
		if(resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			Debug.Log("Fail");
			
			ProcessCallBack(NetManager.CallBackType.CUPMODE_CUTSCENE, false, -100);
		}
		
		if(resPacket.m_nResult == PacketLib.WebResultBase.Success) 
		{			
			Debug.Log("Success");	
			
			ProcessCallBack(NetManager.CallBackType.CUPMODE_CUTSCENE, true, 1);
 		}
	}
	
	
	#endregion
	
	#region 스카우트
	/// <summary>
	/// Requests the current scout state with an empty packet.
	/// </summary>
	public void ScoutInfo(NetManager.CallBackFunc del)
	{
		callbackFuncs[(int)CallBackType.SCOUT_INFO] = del;
		ChaGuPacketLib.WebReqScoutInfo reqPacket1 = new ChaGuPacketLib.WebReqScoutInfo();
		
       	SendMessageToServer(reqPacket1, new WebIO.OnWebResult(this.ScoutInfoResult), (int)CallBackType.SCOUT_INFO);	
	}
	/// <summary>
	/// Private, so only the request above routes replies here.
	/// </summary>
	private void ScoutInfoResult(string resString)
	{
		ChaGuPacketLib.WebResScoutInfo resPacket = CheckResult<ChaGuPacketLib.WebResScoutInfo>("ScoutInfoResult", resString, (int)CallBackType.SCOUT_INFO);
		
		// When the reply cannot be parsed, this handler still reports success with code 1 and
		// leaves scout state unchanged.
		if (resPacket == null) 
		{
			Debug.Log("정보없음");
			
			ProcessCallBack(NetManager.CallBackType.SCOUT_INFO, true, 1); 
			return;
		}
		if(resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			ProcessCallBack(NetManager.CallBackType.SCOUT_INFO, false, -100);
			Debug.Log("실패");				
		}
		
		if(resPacket.m_nResult == PacketLib.WebResultBase.Success) 
		{
			// These six fields form the scout state shared by all scout handlers; each successful
			// reply replaces them together from the packet's lists and scout info.
			GameManager.Instance.m_cScout_List = resPacket.m_cProcessCards;
			GameManager.Instance.m_cScoutInfo_List = resPacket.m_cScouterInfo;
			GameManager.Instance.m_nPlayerIndexCard = resPacket.m_cProposedCards;
			GameManager.Instance.m_tExpiredTime = resPacket.m_tScoutInfo.m_tExpiredTime;
			GameManager.Instance.m_nScouterCount = resPacket.m_tScoutInfo.m_nScouterCount;
			GameManager.Instance.m_nScouterDispatchCount = resPacket.m_tScoutInfo.m_nNormalSendCount;
			
			ProcessCallBack(NetManager.CallBackType.SCOUT_INFO, true, 1);
		}
	}
	
	
	/// <summary>
	/// Dispatches scouts with a type and a list of byte constraints placed directly into the
	/// request.
	/// </summary>
	public void ScoutDispatch(NetManager.CallBackFunc del, byte type, List<byte> constraint)
	{
		callbackFuncs[(int)CallBackType.SCOUT_DISPATCHSCOUT] = del;
       ChaGuPacketLib.WebReqScoutSend reqPacket1 = new ChaGuPacketLib.WebReqScoutSend();
		
		reqPacket1.m_Content.m_nType = type;
		reqPacket1.m_Content.m_nConstraint = constraint;
		
       	SendMessageToServer(reqPacket1, new WebIO.OnWebResult(this.ScoutDispatchResult), (int)CallBackType.SCOUT_DISPATCHSCOUT);	
	}
	public void ScoutDispatchResult(string resString)
	{
		// The handler name given to CheckResult is StartScoutResult, not this method's name.
		ChaGuPacketLib.WebResScoutSend resPacket = CheckResult<ChaGuPacketLib.WebResScoutSend>("StartScoutResult", resString, (int)CallBackType.SCOUT_DISPATCHSCOUT);
		
		if (resPacket == null) 
		{
			Debug.Log("정보없음");
			
			// An unparsed reply is again reported as success with code 1.
			ProcessCallBack(NetManager.CallBackType.SCOUT_DISPATCHSCOUT, true, 1); 
			return;
		}
		if(resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			ProcessCallBack(NetManager.CallBackType.SCOUT_DISPATCHSCOUT, false, -100);
			Debug.Log("실패");				
		}
			
		if(resPacket.m_nResult == PacketLib.WebResultBase.Success) 
		{
			// Dispatching also returns final currency totals, which are written before the scout
			// state.
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			
			GameManager.Instance.m_cScout_List = resPacket.m_cProcessCards;
			GameManager.Instance.m_cScoutInfo_List = resPacket.m_cScouterInfo;
			GameManager.Instance.m_nPlayerIndexCard = resPacket.m_cProposedCards;
			GameManager.Instance.m_tExpiredTime = resPacket.m_tScoutInfo.m_tExpiredTime;
			GameManager.Instance.m_nScouterCount = resPacket.m_tScoutInfo.m_nScouterCount;
			GameManager.Instance.m_nScouterDispatchCount = resPacket.m_tScoutInfo.m_nNormalSendCount;
			
			ProcessCallBack(NetManager.CallBackType.SCOUT_DISPATCHSCOUT, true, 1);	
		}
	}
	
	/// <summary>
	/// The nScoutID argument is sent in the packet's m_nCurrentCount field.
	/// </summary>
	public void AddScout(NetManager.CallBackFunc del, byte nScoutID)
	{
		callbackFuncs[(int)CallBackType.SCOUT_ADDSCOUT] = del;
		ChaGuPacketLib.WebReqScoutAddScouter reqPacket1 = new ChaGuPacketLib.WebReqScoutAddScouter();
		
		reqPacket1.m_Content.m_nCurrentCount = nScoutID;
		
       	SendMessageToServer(reqPacket1, new WebIO.OnWebResult(this.AddScoutResult), (int)CallBackType.SCOUT_ADDSCOUT);	
	}
	
	/// <summary>
	/// Handles the add-scouter reply with the same update pattern as dispatch: currencies, then the
	/// six scout-state fields.
	/// </summary>
	public void  AddScoutResult(string resString)
	{
		
		ChaGuPacketLib.WebResScoutAddScouter resPacket = CheckResult<ChaGuPacketLib.WebResScoutAddScouter>("AddScoutResult", resString, (int)CallBackType.SCOUT_ADDSCOUT);
		
		
		if (resPacket == null) 
		{
			Debug.Log("정보없음");
			
			ProcessCallBack(NetManager.CallBackType.SCOUT_ADDSCOUT, true, 1); 
			return;
		}
		if(resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			ProcessCallBack(NetManager.CallBackType.SCOUT_ADDSCOUT, false, -100);
			Debug.Log("실패");				
		}
		if(resPacket.m_nResult == PacketLib.WebResultBase.Success) 
		{
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			
			GameManager.Instance.m_cScout_List = resPacket.m_cProcessCards;
			GameManager.Instance.m_cScoutInfo_List = resPacket.m_cScouterInfo;	
			GameManager.Instance.m_nPlayerIndexCard = resPacket.m_cProposedCards;
			GameManager.Instance.m_tExpiredTime = resPacket.m_tScoutInfo.m_tExpiredTime;
			GameManager.Instance.m_nScouterCount = resPacket.m_tScoutInfo.m_nScouterCount;
			GameManager.Instance.m_nScouterDispatchCount = resPacket.m_tScoutInfo.m_nNormalSendCount;
			ProcessCallBack(NetManager.CallBackType.SCOUT_ADDSCOUT, true, 1);
		}
	}
	
	/// <summary>
	/// Starts scouting one player: the card slot, player code and scouter slot are sent as given.
	/// </summary>
	public void StartScout(NetManager.CallBackFunc del, byte nCardSlot, int nPlayerCode, byte nScouterSlot)
	{
		callbackFuncs[(int)CallBackType.SCOUT_STARTSCOUT] = del;
		ChaGuPacketLib.WebReqScoutStart reqPacket1 = new ChaGuPacketLib.WebReqScoutStart();
		
		reqPacket1.m_Content.m_nCardSlot = nCardSlot;
		reqPacket1.m_Content.m_nCode = nPlayerCode;
		reqPacket1.m_Content.m_nScouterSlot = nScouterSlot;
		
       	SendMessageToServer(reqPacket1, new WebIO.OnWebResult(this.StartScoutResult), (int)CallBackType.SCOUT_STARTSCOUT);	
	}
	/// <summary>
	/// Handles the start reply; on success it writes currencies and the scout state, and adds no
	/// card.
	/// </summary>
	public void StartScoutResult(string resString)
	{
		ChaGuPacketLib.WebResScoutStart resPacket = CheckResult<ChaGuPacketLib.WebResScoutStart>("StartScoutResult", resString, (int)CallBackType.SCOUT_STARTSCOUT);
		
		if (resPacket == null) 
		{
			Debug.Log("정보없음");
			
			ProcessCallBack(NetManager.CallBackType.SCOUT_STARTSCOUT, true, 1); 
			return;
		}
		if(resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			ProcessCallBack(NetManager.CallBackType.SCOUT_STARTSCOUT, false, -100);
			Debug.Log("실패");				
		}
		
		if(resPacket.m_nResult == PacketLib.WebResultBase.Success) 
		{
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			
			GameManager.Instance.m_cScout_List = resPacket.m_cProcessCards;
			GameManager.Instance.m_cScoutInfo_List = resPacket.m_cScouterInfo;	
			GameManager.Instance.m_nPlayerIndexCard = resPacket.m_cProposedCards;
			GameManager.Instance.m_tExpiredTime = resPacket.m_tScoutInfo.m_tExpiredTime;
			GameManager.Instance.m_nScouterCount = resPacket.m_tScoutInfo.m_nScouterCount;
			GameManager.Instance.m_nScouterDispatchCount = resPacket.m_tScoutInfo.m_nNormalSendCount;
			
			ProcessCallBack(NetManager.CallBackType.SCOUT_STARTSCOUT, true, 1);
		}
	}
	
	/// <summary>
	/// Ends a scout for the scouter slot and player code; nEndType is sent as the packet type.
	/// </summary>
	public void EndScout(NetManager.CallBackFunc del, byte nEndType, byte nScoutSlot, int nplayerCode)
	{
		callbackFuncs[(int)CallBackType.SCOUT_ENDSCOUT] = del;
        ChaGuPacketLib.WebReqScoutEnd reqPacket1 = new ChaGuPacketLib.WebReqScoutEnd();
	
		reqPacket1.m_Content.m_nType = nEndType;
		reqPacket1.m_Content.m_nScouterSlot = nScoutSlot;
		reqPacket1.m_Content.m_nCode = nplayerCode;
		
		// this.EndScout here resolves to the string overload below, because that is the one
		// matching the OnWebResult delegate.
		SendMessageToServer(reqPacket1, new WebIO.OnWebResult(this.EndScout), (int)CallBackType.SCOUT_ENDSCOUT);	
	}
	
	/// <summary>
	/// Handles the end reply; besides the usual updates, on success it may add the scouted card to
	/// the collection.
	/// </summary>
	public void EndScout(string resString)
	{
		ChaGuPacketLib.WebResScoutEnd resPacket = CheckResult<ChaGuPacketLib.WebResScoutEnd>("EndScout", resString, (int)CallBackType.SCOUT_ENDSCOUT);
		
		if (resPacket == null) 
		{
			Debug.Log("정보없음");
			
			ProcessCallBack(NetManager.CallBackType.SCOUT_ENDSCOUT, true, 1); 
			return;
		}
		if(resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			ProcessCallBack(NetManager.CallBackType.SCOUT_ENDSCOUT, false, -100);
			Debug.Log("실패");				
		}
		
		if(resPacket.m_nResult == PacketLib.WebResultBase.Success) 
		{
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			
			GameManager.Instance.m_cScout_List = resPacket.m_cProcessCards;
			GameManager.Instance.m_cScoutInfo_List = resPacket.m_cScouterInfo;	
			GameManager.Instance.m_nPlayerIndexCard = resPacket.m_cProposedCards;
			GameManager.Instance.m_tExpiredTime = resPacket.m_tScoutInfo.m_tExpiredTime;
			GameManager.Instance.m_nScouterCount = resPacket.m_tScoutInfo.m_nScouterCount;
			GameManager.Instance.m_nScouterDispatchCount = resPacket.m_tScoutInfo.m_nNormalSendCount;
			
			// Codes above 200000000 create a manager card, other positive codes a player card, and
			// 0 or below add nothing.
			if(resPacket.m_tPlayerCard.m_tBaseCard.m_nCode > 200000000)
			{ 
				GameManager.ManagerInfo newCard = GameManager.Instance.AddNewMyManagerCard(resPacket.m_tPlayerCard.m_tBaseCard.m_nUniqueID, resPacket.m_tPlayerCard.m_tBaseCard.m_nCode);
				if(newCard != null)
				{
					newCard.slotIndex = resPacket.m_tPlayerCard.m_nSlot;
					// For manager cards, activeSkillCount is filled from the packet's active
					// potential index.
					newCard.activeSkillCount = resPacket.m_tPlayerCard.m_nActivePotentialIdx;
				}
			}
			else if(resPacket.m_tPlayerCard.m_tBaseCard.m_nCode > 0)
			{
				// In this branch the returned card's fields are set without a null check.
				GameManager.PlayerInfo newCard = GameManager.Instance.AddNewMyPlayerCard(resPacket.m_tPlayerCard.m_tBaseCard.m_nUniqueID, resPacket.m_tPlayerCard.m_tBaseCard.m_nCode);
				newCard.activePotentialIndex = resPacket.m_tPlayerCard.m_nActivePotentialIdx;
				newCard.condition = resPacket.m_tPlayerCard.m_nCondition;
				newCard.exp = resPacket.m_tPlayerCard.m_nExp;
				newCard.level = resPacket.m_tPlayerCard.m_nLevel;
				newCard.slotIndex = resPacket.m_tPlayerCard.m_nSlot;	
				// The bonus abilities come from m_cPlayerAbilityList; the packet's strength value
				// fills the stamina bonus.
				newCard.add_shoot_ability.v = resPacket.m_cPlayerAbilityList.m_tAddAbility.m_nShoot;
				newCard.add_dribble_ability.v = resPacket.m_cPlayerAbilityList.m_tAddAbility.m_nDribble;
				newCard.add_defensive_ability.v = resPacket.m_cPlayerAbilityList.m_tAddAbility.m_nDefense;
				newCard.add_passing_ability.v = resPacket.m_cPlayerAbilityList.m_tAddAbility.m_nPass;
				newCard.add_speed_ability.v = resPacket.m_cPlayerAbilityList.m_tAddAbility.m_nSpeed;
				newCard.add_catch_ability.v = resPacket.m_cPlayerAbilityList.m_tAddAbility.m_nCatch;
				newCard.add_stamina_ability.v = resPacket.m_cPlayerAbilityList.m_tAddAbility.m_nStrength;
			}
			
			// The acquisition log runs on every success, including when no card was added, using 6
			// and the card's unique ID.
			FenretoLogManager.Instance.GetPlayerCard(6,resPacket.m_tPlayerCard.m_tBaseCard.m_nUniqueID);
			
			ProcessCallBack(NetManager.CallBackType.SCOUT_ENDSCOUT, true, 1);
		}
	}
	/// <summary>
	/// Parses the same end reply type as EndScout and updates currencies and scout state, but never
	/// adds a card.
	/// </summary>
	public void EndScoutCancel(string resString)
	{
		ChaGuPacketLib.WebResScoutEnd resPacket = CheckResult<ChaGuPacketLib.WebResScoutEnd>("EndScout", resString, (int)CallBackType.SCOUT_ENDSCOUT);
		
		if (resPacket == null) 
		{
			Debug.Log("정보없음");
			
			// Unlike the other scout handlers, an unparsed reply here reports false, though still
			// with code 1.
			ProcessCallBack(NetManager.CallBackType.SCOUT_ENDSCOUT, false, 1); 
			return;
		}
		if(resPacket.m_nResult == PacketLib.WebResultBase.Fail)
		{
			ProcessCallBack(NetManager.CallBackType.SCOUT_ENDSCOUT, false, -100);
			Debug.Log("실패");				
		}

		if(resPacket.m_nResult == PacketLib.WebResultBase.Success) 
		{
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			
			GameManager.Instance.m_cScout_List = resPacket.m_cProcessCards;
			GameManager.Instance.m_cScoutInfo_List = resPacket.m_cScouterInfo;	
			GameManager.Instance.m_nPlayerIndexCard = resPacket.m_cProposedCards;
			GameManager.Instance.m_tExpiredTime = resPacket.m_tScoutInfo.m_tExpiredTime;
			GameManager.Instance.m_nScouterCount = resPacket.m_tScoutInfo.m_nScouterCount;
			GameManager.Instance.m_nScouterDispatchCount = resPacket.m_tScoutInfo.m_nNormalSendCount;
			
			ProcessCallBack(NetManager.CallBackType.SCOUT_ENDSCOUT, true, 1);
		}
	
	}
	
	/// <summary>
	/// Starts levelling up the scouter in the given slot; the reply goes to LevelUpScoutResult.
	/// </summary>
	public void LevelUpScout(NetManager.CallBackFunc del,int scoutSlot)
	{
		callbackFuncs[(int)CallBackType.SCOUT_LEVELUPSCOUT] = del;
		ChaGuPacketLib.WebReqScouterLevelUpStart reqPacket1 = new ChaGuPacketLib.WebReqScouterLevelUpStart();
		
		// scoutSlot is cast to byte, so values above 255 keep only their low eight bits.
		reqPacket1.m_Content.m_nScouterSlot =(byte)scoutSlot;
		
       	SendMessageToServer(reqPacket1, new WebIO.OnWebResult(this.LevelUpScoutResult), (int)CallBackType.SCOUT_LEVELUPSCOUT);	
	}
	#endregion
}
