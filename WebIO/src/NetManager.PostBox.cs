/*
 * Runs the client side of several server exchanges: sending social points, loading and claiming
 * post box mail, inviting friends, setting the representative player and fetching key player
 * records. Each request method stores the caller's delegate in callbackFuncs under its
 * CallBackType slot, fills a request packet and passes it to SendMessageToServer together with its
 * matching result method. Each result method parses the reply with CheckResult, copies server
 * values into GameManager.Instance state on Success, and ends with ProcessCallBack: false/-1 for
 * an unparsed reply, false/-100 for Fail. LoadPostBoxResult rebuilds
 * GameManager.Instance.mailInfoList, which RecvPostItemResult later reads and prunes by post
 * number.
 */
using UnityEngine;

public partial class NetManager : MonoBehaviour
{
	//ソーシャルポイント送る受け取る
	public void SendSocialPointResult(string resString)
	{
		// A null from CheckResult is reported as false with -1, the same code every handler here
		// uses for an unparsed reply.
		ChaGuPacketLib.WebResSendSocialPoint webRes = CheckResult<ChaGuPacketLib.WebResSendSocialPoint>("SendSocialPointResult", resString, (int)CallBackType.SEND_SOCIALPOINT);
		if(webRes == null)
		{
			ProcessCallBack(CallBackType.SEND_SOCIALPOINT, false, -1);
			return;
		}
		
		// A result that is neither Success nor Fail reaches neither branch, so no ProcessCallBack
		// runs for it.
		if(webRes.m_nResult == ChaGuPacketLib.WebResSendSocialPoint.Success)
		{
			// Each entry records the last send time for one friend's public id.
			for(int i=0 ; i<webRes.m_cSendSocialPointInfoLIst.Count ; ++i)
			{
				GameManager.Instance.SetMyFriendSocialInfo(webRes.m_cSendSocialPointInfoLIst[i].m_sPubID, webRes.m_cSendSocialPointInfoLIst[i].m_tLastSendSocialPointDate);
			}
			
			GameManager.Instance.mySocialCount.v = webRes.m_nFinalSocialCount;
			
			// Packs two counts into one callback int: received social points times 100000 plus the
			// number of friends sent to. Example: 3 points and 7 friends give 300007, which
			// /100000 and %100000 split back into 3 and 7 while the friend count stays below
			// 100000.
			int result = (webRes.m_nGetSocialCount * 100000 + webRes.m_cSendSocialPointInfoLIst.Count);
			// Integer division by 500 is stored in the shared tempSaveDataString before the
			// callback, so it is already set when the callback runs. Example: 1250 gold gives "2".
			tempSaveDataString = ((webRes.m_nQuiescenceRewardGold / 500).ToString());
			
			ProcessCallBack(CallBackType.SEND_SOCIALPOINT, true, result);
		}
		else if(webRes.m_nResult == ChaGuPacketLib.WebResSendSocialPoint.Fail)
		{
			ProcessCallBack(CallBackType.SEND_SOCIALPOINT, false, -100);
		}
	}

	//우편함 정보받기
	public void LoadPostBoxRequest(NetManager.CallBackFunc del)
	{
		// The delegate must be in its slot before sending, because the result method finds it
		// through ProcessCallBack; a second request of the same type before the reply replaces it.
		callbackFuncs[(int)CallBackType.LOAD_POSTBOX] = del;
		ChaGuPacketLib.WebReqLoadPostBox webReq = new ChaGuPacketLib.WebReqLoadPostBox();
		webReq.m_Content.m_nPage = 0;
		SendMessageToServer<ChaGuPacketLib.WebReqLoadPostBox>(webReq, LoadPostBoxResult, (int)CallBackType.LOAD_POSTBOX);
	}
	public void LoadPostBoxResult(string resString)
	{
		ChaGuPacketLib.WebResLoadPostBox webRes = CheckResult<ChaGuPacketLib.WebResLoadPostBox>("LoadPostBoxResult", resString, (int)CallBackType.LOAD_POSTBOX);
		if(webRes == null)
		{
			ProcessCallBack(CallBackType.LOAD_POSTBOX, false, -1);
			return;
		}
		
		if(webRes.m_nResult == ChaGuPacketLib.WebResLoadPostBox.Success)
		{
			// The list is cleared and refilled from the reply, so mail no longer on the server
			// disappears locally.
			GameManager.Instance.mailInfoList.Clear();
				
			for(int i=0 ; i<webRes.m_cPostList.Count ; ++i)
			{
				GameManager.MailInfo newMailInfo = new GameManager.MailInfo();
				newMailInfo.mailIndex = webRes.m_cPostList[i].m_nPostNo;
				
				// The first four characters are the post code, so m_sPostCode needs at least four
				// characters or Substring throws.
				newMailInfo.postCode = webRes.m_cPostList[i].m_sPostCode.Substring(0,4);
				
				if(webRes.m_cPostList[i].m_sPostCode.Length > 4)
				{
					// For these four codes the text after the code holds "enemy:my#power#index".
					// Example: "G030" + "3:2#1500#4" sets enemyScore 3, myScore 2,
					// friendlyMode_enemyTeamPower 1500 and friendlyMode_enemyTeamIndex 4; later
					// '#' fields are optional.
					if(	newMailInfo.postCode == "G030" ||
						newMailInfo.postCode == "G031" ||
						newMailInfo.postCode == "G046" || 
						newMailInfo.postCode == "G511" )
					{
						string scorePacket = webRes.m_cPostList[i].m_sPostCode.Substring(4);

						string[] finalStringArray = scorePacket.Split('#');
						
						if(finalStringArray.Length >= 1)
						{
							int scoreIndex = finalStringArray[0].IndexOf(":");
							
							// Without a colon, neither score field is assigned here.
							if(scoreIndex >= 0)
							{
								string enemyScoreString = finalStringArray[0].Substring(0, scoreIndex);
								if(string.IsNullOrEmpty(enemyScoreString) == false)
								{
									// int.TryParse writes 0 to the out field when the text is not
									// a valid integer.
									int.TryParse(enemyScoreString, out newMailInfo.enemyScore);
								}
								
								string myScoreString = finalStringArray[0].Substring(scoreIndex + 1);
								if(string.IsNullOrEmpty(myScoreString) == false)
								{
									int.TryParse(myScoreString, out newMailInfo.myScore);
								}
							}
						}
						
						if(finalStringArray.Length >= 2)
						{
							if(string.IsNullOrEmpty(finalStringArray[1]) == false)
							{
								int.TryParse(finalStringArray[1], out newMailInfo.friendlyMode_enemyTeamPower);
							}
						}

						if(finalStringArray.Length >= 3)
						{
							if(string.IsNullOrEmpty(finalStringArray[2]) == false)
							{
								int.TryParse(finalStringArray[2], out newMailInfo.friendlyMode_enemyTeamIndex);
							}
						}
					}
				}
				
				// Type 1 marks system mail and 0 friend mail; any other value leaves senderType
				// unassigned here.
				if(webRes.m_cPostList[i].m_nPostType == 1) 
				{
					newMailInfo.senderType  = (int)GameManager.MailInfo.SEND_TYPE.SEND_SYSTEM;
				}
				else if(webRes.m_cPostList[i].m_nPostType == 0)
				{
					newMailInfo.senderType  = (int)GameManager.MailInfo.SEND_TYPE.SEND_FRIEND;
				}
					
				newMailInfo.senderKakaoId = webRes.m_cPostList[i].m_tSender.m_sPubID;
				newMailInfo.giftItemCode = webRes.m_cPostList[i].m_tItemCard.m_nCode;
				newMailInfo.giftItemCount = webRes.m_cPostList[i].m_tItemCard.m_nRemainCount;
				newMailInfo.expireTime = webRes.m_cPostList[i].m_tExpireDate;
				newMailInfo.senderTeamName = webRes.m_cPostList[i].m_tSender.m_sTeamName;
				
				// The sender's display data comes first from the friend list, then from non-app
				// friends, then from localized system text 644. Only the two fallback paths clear
				// the image URL and set emblem 0.
				GameManager.MyFriendInfo myFriendInfo = GameManager.Instance.GetMyFriendInfo(newMailInfo.senderKakaoId);
				if(myFriendInfo != null)
				{
					// Only TYPE_KAKAOFRIEND entries supply a profile image URL; other friend types
					// leave it unassigned.
					if(myFriendInfo.friendType == GameManager.MyFriendInfo.TYPE.TYPE_KAKAOFRIEND)
					{
						newMailInfo.senderKakaoProfileImageUrl = myFriendInfo.kakaoProfileImageURL;
					}
					newMailInfo.senderKakaoNickName = myFriendInfo.kakaoNickName;
					newMailInfo.senderEmblemIndex = myFriendInfo.emblemIndex;
				}
				else
				{
					KakaoFriends.Friend kakaoFriend = KakaoFriends.Instance.GetNonAppFriendInfo(newMailInfo.senderKakaoId);
					if(kakaoFriend != null)
					{
						newMailInfo.senderKakaoProfileImageUrl = string.Empty;
						newMailInfo.senderKakaoNickName = kakaoFriend.nickname;
					}
					else
					{
						newMailInfo.senderKakaoProfileImageUrl = string.Empty;
						newMailInfo.senderKakaoNickName = GameManager.Instance.GetLocalizationSystemTxt(644);
					}
						
					newMailInfo.senderEmblemIndex = 0;
				}
					
				GameManager.Instance.mailInfoList.Add(newMailInfo);
					
			}
			
			// The mail count is taken from the rebuilt list.
			GameManager.Instance.myMailTotalCount.v = GameManager.Instance.mailInfoList.Count;
			
			ProcessCallBack(CallBackType.LOAD_POSTBOX, true, 1);			
		}
		else if(webRes.m_nResult == ChaGuPacketLib.WebResLoadPostBox.Fail)
		{
			ProcessCallBack(CallBackType.LOAD_POSTBOX, false, -100);
		}
	}

	//우편함 보상받기
	public void RecvPostItemRequest(NetManager.CallBackFunc del, ref System.Collections.Generic.List<long> mailList)
	{
		// The post numbers are copied into the request; the ref list itself is not modified.
		callbackFuncs[(int)CallBackType.RECEIVE_POSTITEM] = del;
		ChaGuPacketLib.WebReqRecvPostItem webReq = new ChaGuPacketLib.WebReqRecvPostItem();
		for(int i=0 ; i<mailList.Count ; ++i)
		{
			webReq.m_Content.m_cPostNoList.Add(mailList[i]);
		}
		SendMessageToServer<ChaGuPacketLib.WebReqRecvPostItem>(webReq, RecvPostItemResult, (int)CallBackType.RECEIVE_POSTITEM);
	}
	public void RecvPostItemResult(string resString)
	{
		ChaGuPacketLib.WebResRecvPostItem webRes = CheckResult<ChaGuPacketLib.WebResRecvPostItem>("RecvPostItemResult", resString, (int)CallBackType.RECEIVE_POSTITEM);
		if(webRes == null)
		{
			ProcessCallBack(CallBackType.RECEIVE_POSTITEM, false, -1);
			return;
		}
		
		if(webRes.m_nResult == ChaGuPacketLib.WebResRecvPostItem.Success)
		{
			// The arrays are sized for every item and card, but code 500005 tickets take no slot,
			// so trailing entries stay 0. Example: two items, one a ticket, plus one card give
			// length 3 with index 2 unused. With no entries both arrays stay null and the loops do
			// not run.
			int recvCount = webRes.m_cRecvItemList.Count + webRes.m_cRecvPlayerCardList.Count;
			int[] itemCode = null;
			int[] itemCount = null;
				
			int tempIndex = 0;
			
			if(recvCount > 0)
			{
				itemCode = new int[recvCount];
				itemCount = new int[recvCount];
			}
			
			for(int i=0 ; i<webRes.m_cRecvItemList.Count ; ++i)
			{
				// This code is credited to mySpecialModeTicket rather than added as an item card,
				// and it is left out of the logged arrays.
				if(webRes.m_cRecvItemList[i].m_nCode == 500005)
				{
					GameManager.Instance.mySpecialModeTicket.v += webRes.m_cRecvItemList[i].m_nRemainCount;
				}
				else
				{
					GameManager.Instance.AddNewMyItemCard(webRes.m_cRecvItemList[i].m_nCode, webRes.m_cRecvItemList[i].m_nRemainCount);
						
					itemCode[tempIndex] = webRes.m_cRecvItemList[i].m_nCode;
					itemCount[tempIndex] = webRes.m_cRecvItemList[i].m_nRemainCount;
					++tempIndex;
				}
			}
				
			for(int i=0 ; i<webRes.m_cRecvPlayerCardList.Count ; ++i)
			{
				// Card codes from 100000000 up to 199999999 become player cards and 200000000 up
				// to 299999999 manager cards. Codes outside both ranges add no card but are still
				// recorded below with count 1.
				if(	webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nCode >= 100000000 &&
					webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nCode < 200000000)
				{
					GameManager.PlayerInfo playerInfo = GameManager.Instance.AddNewMyPlayerCard(webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nUniqueID, webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nCode);
					playerInfo.activePotentialIndex = webRes.m_cRecvPlayerCardList[i].m_nActivePotentialIdx;
					playerInfo.condition = webRes.m_cRecvPlayerCardList[i].m_nCondition;
					playerInfo.exp = webRes.m_cRecvPlayerCardList[i].m_nExp;
					playerInfo.level = webRes.m_cRecvPlayerCardList[i].m_nLevel;
					playerInfo.slotIndex = webRes.m_cRecvPlayerCardList[i].m_nSlot;

					FenretoLogManager.Instance.GetPlayerCard((int)FenretoLogManager.PlayerCardKind.OPENBOX, webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nUniqueID);
				}
				else if(	webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nCode >= 200000000 &&
							webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nCode < 300000000)
				{
					GameManager.ManagerInfo managerInfo = GameManager.Instance.AddNewMyManagerCard(webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nUniqueID, webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nCode);
					if (managerInfo != null)
					{
						managerInfo.slotIndex = webRes.m_cRecvPlayerCardList[i].m_nSlot;
						// The reply's active potential index is stored as the manager's
						// activeSkillCount.
						managerInfo.activeSkillCount = webRes.m_cRecvPlayerCardList[i].m_nActivePotentialIdx;
						FenretoLogManager.Instance.GetPlayerCard((int)FenretoLogManager.PlayerCardKind.OPENBOX, webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nUniqueID);
					}
				}
			
				// Every received card takes one array slot with count 1, whichever branch ran
				// above.
				itemCode[tempIndex] = webRes.m_cRecvPlayerCardList[i].m_tBaseCard.m_nCode;
				itemCount[tempIndex] = 1;
				++tempIndex;
			}
			
			// The panel is given gains computed as server totals minus the current local totals,
			// so this call and the deltas below must run before the totals are overwritten; after
			// the assignments every difference would be 0.
			if(GameManager.Instance.mailBoxPanel != null)
			{				
				GameManager.Instance.mailBoxPanel.ReceiveList(webRes.m_nFinalGold - GameManager.Instance.myGold.v, webRes.m_nFinalCash - GameManager.Instance.myCash.v, webRes.m_nFinalSocialCount - GameManager.Instance.mySocialCount.v, webRes.m_nFinalBallCount - GameManager.Instance.myWhistleCount.v, ref webRes.m_cRecvItemList, ref webRes.m_cRecvPlayerCardList);
			}
			
			int finalSendBallCount				= webRes.m_nFinalBallCount			- GameManager.Instance.myWhistleCount.v;
			int finalSendCashCount				= webRes.m_nFinalCash				- GameManager.Instance.myCash.v;
			// The gold difference is cast to int for the log call.
			int finalSendGoldCount				= (int)(webRes.m_nFinalGold			- GameManager.Instance.myGold.v);
			int finalSendSocialCount			= webRes.m_nFinalSocialCount		- GameManager.Instance.mySocialCount.v;
			
			GameManager.Instance.myWhistleCount.v			= webRes.m_nFinalBallCount;
			GameManager.Instance.myCash.v					= webRes.m_nFinalCash;
			GameManager.Instance.myGold.v					= webRes.m_nFinalGold;
			GameManager.Instance.mySocialCount.v			= webRes.m_nFinalSocialCount;
			GameManager.Instance.SpecialModeTicketLimit		= webRes.m_nFinalSpecialModeTicketLimit;
			GameManager.Instance.SpecialModeTicketDateTime	= webRes.m_tLastSpcialModeTicketRecvDate;
			
			if(finalSendSocialCount > 0)
			{
				FenretoLogManager.Instance.MailBox_SPoint(finalSendSocialCount);
			}
			
			// The dictionary serves as a lookup set of removed post numbers; Add throws if the
			// reply repeats a post number.
			System.Collections.Generic.Dictionary<long, bool> removedPostNoHashSet = new System.Collections.Generic.Dictionary<long, bool>();
			
			for(int i=0 ; i<webRes.m_cRemovedPostNoList.Count ; ++i)
			{
				removedPostNoHashSet.Add(webRes.m_cRemovedPostNoList[i], true);
			}
			
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> collectList = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
			System.Collections.Generic.List<string> recevieCash = new System.Collections.Generic.List<string>();
			
			int recevieCashCount = 0;
			
			// Only mail the server reported as removed is logged and dropped from the local list.
			for(int i=0 ; i<GameManager.Instance.mailInfoList.Count ; ++i)
			{
				bool removeTarget = false;
				if(removedPostNoHashSet.TryGetValue(GameManager.Instance.mailInfoList[i].mailIndex, out removeTarget))
				{
					GameManager.MailInfo mailInfo = GameManager.Instance.mailInfoList[i];
				
					if(mailInfo != null)
					{
						// Cash arriving as P005 gift mail is counted as a present and subtracted
						// from the cash reward. Example: cash rose by 150 with one P005 mail of
						// 100, so MailBox_Reward logs 50 and MailBox_Present logs 100 with the
						// sender id.
						if(mailInfo.postCode == "P005")
						{
							recevieCashCount += mailInfo.giftItemCount;
							finalSendCashCount -= mailInfo.giftItemCount;
							recevieCash.Add(mailInfo.senderKakaoId);
						}
						else
						{
							// Other removed mail is logged with its post code and its expire time
							// as zero-padded year-month-day_hour:minute:second.
							string collectTime = string.Format("{0}-{1:D2}-{2:D2}_{3:D2}:{4:D2}:{5:D2}", mailInfo.expireTime.Year, mailInfo.expireTime.Month, mailInfo.expireTime.Day, mailInfo.expireTime.Hour, mailInfo.expireTime.Minute, mailInfo.expireTime.Second);
							collectList.Add(new System.Collections.Generic.KeyValuePair<string, string>(mailInfo.postCode, collectTime));
						}
					}
				
					// Stepping i back after RemoveAt keeps the element that shifts into slot i
					// from being skipped.
					GameManager.Instance.mailInfoList.RemoveAt(i);
					i--;
				}
			}
			
			// Both arrays stay null when no non-P005 mail was removed.
			string[] collectTypes = null;
			string[] collectTimes = null;
				
			if(collectList.Count > 0)
			{
				collectTypes = new string[collectList.Count];
				collectTimes = new string[collectList.Count];
				
				for(int i=0 ; i<collectList.Count ; ++i)
				{
					collectTypes[i] = collectList[i].Key;
					collectTimes[i] = collectList[i].Value;
				}
			}
			
			// itemCode and itemCount may also be null here when nothing was received.
			FenretoLogManager.Instance.MailBox_Reward(finalSendCashCount, finalSendGoldCount, finalSendBallCount, itemCode, itemCount, collectTypes, collectTimes);
			
			string[] receiveIds = null;
				
			if(recevieCash.Count > 0)
			{
				receiveIds = new string[recevieCash.Count];
				
				for(int i=0 ; i<recevieCash.Count ; ++i)
				{
					receiveIds[i] = recevieCash[i];
				}
			}
			
			// The present log is written only when P005 cash was found among the removed mail.
			if(recevieCashCount > 0)
			{
				FenretoLogManager.Instance.MailBox_Present(recevieCashCount, receiveIds);
			}
					
			// The mail count is refreshed from the pruned list before missions and the callback
			// run.
			GameManager.Instance.myMailTotalCount.v = GameManager.Instance.mailInfoList.Count;
			
			MissionManager.Instance.GetMailGift();
			
			ProcessCallBack(CallBackType.RECEIVE_POSTITEM, true, 1);
		}
		else if(webRes.m_nResult == ChaGuPacketLib.WebResRecvPostItem.Fail)
		{
			ProcessCallBack(CallBackType.RECEIVE_POSTITEM, false, -100);
		}
	}

	//친구 초대
	public void InviteKakaoFriendRequest(NetManager.CallBackFunc del, ref System.Collections.Generic.List<string> inviteList)
	{
		callbackFuncs[(int)CallBackType.INVITE_KAKAO_FRIEND] = del;
		ChaGuPacketLib.WebReqInviteKakaoFriend webReq = new ChaGuPacketLib.WebReqInviteKakaoFriend();
		for(int i=0 ; i<inviteList.Count ; ++i)
		{
			// Each entry in the list is copied into the request in order.
			webReq.m_Content.m_sInviteList.Add(inviteList[i]);
		}
		SendMessageToServer<ChaGuPacketLib.WebReqInviteKakaoFriend>(webReq, InviteKakaoFriendResult, (int)CallBackType.INVITE_KAKAO_FRIEND);
	}
	public void InviteKakaoFriendResult(string resString)
	{
		ChaGuPacketLib.WebResInviteKakaoFriend webRes = CheckResult<ChaGuPacketLib.WebResInviteKakaoFriend>("InviteKakaoFriendResult", resString, (int)CallBackType.INVITE_KAKAO_FRIEND);
		if(webRes == null)
		{
			ProcessCallBack(CallBackType.INVITE_KAKAO_FRIEND, false, -1);
			return;
		}
		
		if(webRes.m_nResult == ChaGuPacketLib.WebResInviteKakaoFriend.Success)
		{
			// The whistle bonus must be taken before myWhistleCount is overwritten on the next
			// line.
			int bonusWhistle = webRes.m_nFinalBallCount - GameManager.Instance.myWhistleCount.v;
			
			GameManager.Instance.myWhistleCount.v = webRes.m_nFinalBallCount;
			GameManager.Instance.myTotalInviteFriendCount.v = webRes.m_nTotalInviteCount;
			GameManager.Instance.myTodayInviteFriendCount.v = webRes.m_nDayInviteCount;
			GameManager.Instance.myTodayInviteFriendDate = webRes.m_tDayInviteCountDate;
			GameManager.Instance.myInvitePointCount.v = webRes.m_nInviteFriendPoint;
			
			// tempSaveDataString is cleared, then set to the nickname of the first listed friend
			// found locally; it stays empty if none match.
			tempSaveDataString = string.Empty;
			
			for(int i=0 ; i<webRes.m_cFriendInviteInfoList.Count ; ++i)
			{
				GameManager.MyNotInstallGameFriendInfo myNotInstallFriend = GameManager.Instance.GetMyNotInstallGameFriendInfo(webRes.m_cFriendInviteInfoList[i].m_sPubID);
				if(myNotInstallFriend != null)
				{
					myNotInstallFriend.lastSendInviteDate = webRes.m_cFriendInviteInfoList[i].m_tLastInviteTime;
					
					if(tempSaveDataString == string.Empty)
					{
						tempSaveDataString = myNotInstallFriend.kakaoNickName;
					}
					
					KakaoFriends.Friend k;
					// The invite is logged only for friends also present in nonAppFriends under
					// the same id.
					if (KakaoFriends.Instance.nonAppFriends.TryGetValue(myNotInstallFriend.kakaoId, out k))
					{
						FenretoLogManager.Instance.InviteFriend(k.hashedUserkey);
					}
				}
			}
			
			MissionManager.Instance.InviteFriend(webRes.m_cFriendInviteInfoList.Count);
			// Packs three values: whistle bonus times 100000, event reward times 100, plus the
			// invited count. Example: bonus 5, reward 1 and 3 friends give 500103. Splitting it
			// back needs the count below 100 and reward times 100 plus count below 100000.
			ProcessCallBack(CallBackType.INVITE_KAKAO_FRIEND, true, bonusWhistle * 100000 + webRes.m_nEventReward * 100 + webRes.m_cFriendInviteInfoList.Count);
		}
		else if(webRes.m_nResult == ChaGuPacketLib.WebResInviteKakaoFriend.Fail)
		{
			// Hitting the daily invite limit is reported as success with 0, so the caller can tell
			// it from other failures, which report -100.
			if(webRes.m_nResKey == ChaGuPacketLib.WebRes.ResInfo.E_InviteDayLimit)
			{
				ProcessCallBack(CallBackType.INVITE_KAKAO_FRIEND, true, 0);
			}
			else
			{
				ProcessCallBack(CallBackType.INVITE_KAKAO_FRIEND, false, -100);
			}
		}
	}

	//대표선수 셋팅
	public void SetRepresentPlayerRequest(NetManager.CallBackFunc del, int slotIndex, int avgAbility, int multiDeckIndex)
	{
		callbackFuncs[(int)CallBackType.REPRESENT_PLAYER] = del;
		ChaGuPacketLib.WebReqSetRepresentPlayer webReq = new ChaGuPacketLib.WebReqSetRepresentPlayer();
		// The UI slot is turned into the server's slot numbering, and the deck index is cast to
		// byte, so values outside 0 to 255 wrap.
		webReq.m_Content.m_nRepresentSlot = TeamManagingMain.GetPlayerServerSlotIndex(slotIndex);
		webReq.m_Content.m_nAvgAbility = avgAbility;
		webReq.m_Content.m_nDeckNo = (byte)multiDeckIndex;
		// The debug log lists the slot and ability but not the deck number.
		string tempString = "[WebReqSetRepresentPlayer]\r\n";
		tempString += "m_nRepresentSlot : " + webReq.m_Content.m_nRepresentSlot + "\r\n";
		tempString += "m_nAvgAbility : " + webReq.m_Content.m_nAvgAbility + "\r\n";
		Debug.Log(tempString);
		SendMessageToServer<ChaGuPacketLib.WebReqSetRepresentPlayer>(webReq, SetRepresentPlayerResult, (int)CallBackType.REPRESENT_PLAYER);
	}
	public void SetRepresentPlayerResult(string resString)
	{
		ChaGuPacketLib.WebResSetRepresentPlayer webRes = CheckResult<ChaGuPacketLib.WebResSetRepresentPlayer>("SetRepresentPlayerResult", resString, (int)CallBackType.REPRESENT_PLAYER);
		if(webRes == null)
		{
			ProcessCallBack(CallBackType.REPRESENT_PLAYER, false, -1);
			return;
		}
		
		if(webRes.m_nResult == ChaGuPacketLib.WebResSetRepresentPlayer.Success)
		{
			// The representative card is refreshed in the UI before the callback runs.
			TeamManagingMain.Instance.SelectionPlayerScript.SetRepresentPlayerCard();
			ProcessCallBack(CallBackType.REPRESENT_PLAYER, true, 1);
		}
		else if(webRes.m_nResult == ChaGuPacketLib.WebResSetRepresentPlayer.Fail)
		{
			ProcessCallBack(CallBackType.REPRESENT_PLAYER, false, -100);
		}
	}

	//주력선수 경기기록 조회 정보 받기
	public void KeyPlayerRecordRequest(NetManager.CallBackFunc del)
	{
		callbackFuncs[(int)CallBackType.KEYPLAYER_RECORD] = del;
		ChaGuPacketLib.WebReqKeyPlayerRecord webReq = new ChaGuPacketLib.WebReqKeyPlayerRecord();
		SendMessageToServer<ChaGuPacketLib.WebReqKeyPlayerRecord>(webReq, KeyPlayerRecordResult, (int)CallBackType.KEYPLAYER_RECORD);
	}
	public void KeyPlayerRecordResult(string resString)
	{
		ChaGuPacketLib.WebResKeyPlayerRecord webRes = CheckResult<ChaGuPacketLib.WebResKeyPlayerRecord>("KeyPlayerRecordResult", resString, (int)CallBackType.KEYPLAYER_RECORD);
		if(webRes == null)
		{
			ProcessCallBack(CallBackType.KEYPLAYER_RECORD, false, -1);
			return;
		}
		
		if(webRes.m_nResult == ChaGuPacketLib.WebResKeyPlayerRecord.Success)
		{
			// An empty record list zeroes the stored totals of each deck card that resolves to
			// local player info, and still marks it with AddGetRecordInfo.
			if(webRes.m_cPlayerRecordList.Count == 0)
			{
				for(int i=0 ; i<GameManager.Instance.myCardDeckId.Length ; ++i)
				{
					GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.myCardDeckId[i]);
					if(playerInfo != null)
					{
						playerInfo.record_total_assist = 0;
						playerInfo.record_total_cum_rating = 0;
						playerInfo.record_total_goal = 0;
						playerInfo.record_total_mvp = 0;
						playerInfo.record_total_pass_success = 0;
						playerInfo.record_total_defense_success = 0;
						playerInfo.record_total_playe_count = 0;
						playerInfo.record_total_saving = 0;
							
						TeamManagingMain.Instance.AddGetRecordInfo(GameManager.Instance.myCardDeckId[i]);
					}
				}
			}
			else
			{
				// Records for unique ids with no local player card are skipped.
				for(int i=0 ; i<webRes.m_cPlayerRecordList.Count ; ++i)
				{
					GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(webRes.m_cPlayerRecordList[i].m_tBaseCard.m_nUniqueID);
					
					if(playerInfo != null)
					{
						playerInfo.record_total_assist = webRes.m_cPlayerRecordList[i].m_tRecord.m_nAssist;
						playerInfo.record_total_cum_rating = webRes.m_cPlayerRecordList[i].m_tRecord.m_fCumRating;
						playerInfo.record_total_goal = webRes.m_cPlayerRecordList[i].m_tRecord.m_nGoal;
						playerInfo.record_total_mvp = webRes.m_cPlayerRecordList[i].m_tRecord.m_nMVP;
						playerInfo.record_total_pass_success = webRes.m_cPlayerRecordList[i].m_tRecord.m_nPassSuccessCount;
						playerInfo.record_total_pass_count = webRes.m_cPlayerRecordList[i].m_tRecord.m_nPassCount;
						playerInfo.record_total_defense_success = webRes.m_cPlayerRecordList[i].m_tRecord.m_nDefenseSuccess;
						playerInfo.record_total_playe_count = webRes.m_cPlayerRecordList[i].m_tRecord.m_nPlayCount;
						playerInfo.record_total_saving = webRes.m_cPlayerRecordList[i].m_tRecord.m_nSaving;
				
						// Each updated card's unique id is passed to TeamManagingMain through
						// AddGetRecordInfo.
						TeamManagingMain.Instance.AddGetRecordInfo(webRes.m_cPlayerRecordList[i].m_tBaseCard.m_nUniqueID);
					}
				}
			}
			
			ProcessCallBack(CallBackType.KEYPLAYER_RECORD, true, 1);
		}
		else if(webRes.m_nResult == ChaGuPacketLib.WebResKeyPlayerRecord.Fail)
		{
			ProcessCallBack(CallBackType.KEYPLAYER_RECORD, false, -100);
		}
	}
}
