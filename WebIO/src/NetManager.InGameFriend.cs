/*
 * Sends scout level-up completion, in-game friend, friend search and player condition recovery
 * requests to the server, and applies each reply to GameManager's shared state. Each request
 * method stores the caller's delegate in callbackFuncs under its CallBackType slot, builds a
 * packet and passes SendMessageToServer a result handler. That handler decodes the reply with
 * CheckResult, overwrites GameManager lists or counters, then reports through ProcessCallBack with
 * a success flag and a code. Friend data loads in two stages: InGameFriendInfoResult reconciles
 * local lists against the server's id lists and fills the pubIdListToNetRequest lists, then four
 * paged request/result pairs fetch details for those ids in batches of up to 30. Multi-delete
 * chains single deletes through one shared id list.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using ChaGuPacketLib;
using ChaGuPacketLib.WebRes;
using PacketLib;

public partial class NetManager : MonoBehaviour
{
	/// <summary>
	/// Handles the reply for the SCOUT_LEVELUPSCOUT slot by copying the server's final currency and
	/// scout state into GameManager and marking the scouter slot as leveling up.
	/// </summary>
	public void LevelUpScoutResult(string resString)
	{
		// CheckResult receives the callback slot as well as the raw string, and a null return
		// means the reply could not be used.
		WebResScouterLevelUpStart resPacket = CheckResult<WebResScouterLevelUpStart>("LevelUpScoutResult", resString, (int)NetManager.CallBackType.SCOUT_LEVELUPSCOUT);
		// A missing packet reports failure with code 1, unlike the friend handlers below, which
		// report -1 for the same case.
		if (resPacket == null)
		{
			Debug.Log("정보없음");
			ProcessCallBack(NetManager.CallBackType.SCOUT_LEVELUPSCOUT, false, 1);
			return;
		}
		// The Fail and Success checks are separate ifs rather than an if/else. A result that
		// matches neither produces no callback at all, so the stored delegate is never invoked.
		if (resPacket.m_nResult == WebResultBase.Fail)//실패
		{
			ProcessCallBack(NetManager.CallBackType.SCOUT_LEVELUPSCOUT, false, -100);
			Debug.Log("실패");
		}
		if (resPacket.m_nResult == WebResultBase.Success)
		{
			// Counters are overwritten with the server's final totals rather than adjusted by a
			// delta, so the client always ends up matching the server after the call.
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			// The scout lists are replaced by the response's own objects, so anything holding the
			// previous list references keeps stale data.
			GameManager.Instance.m_cScout_List = resPacket.m_cProcessCards;
			GameManager.Instance.m_cScoutInfo_List = resPacket.m_cScouterInfo;
			GameManager.Instance.m_nPlayerIndexCard = resPacket.m_cProposedCards;
			GameManager.Instance.m_tExpiredTime = resPacket.m_tScoutInfo.m_tExpiredTime;
			GameManager.Instance.m_nScouterCount = resPacket.m_tScoutInfo.m_nScouterCount;
			GameManager.Instance.m_nScouterDispatchCount = resPacket.m_tScoutInfo.m_nNormalSendCount;
			
			// Passing true flags the slot in the transfer market UI. LevelUpEndScoutResult passes
			// false for the same slot.
			TransferMarketMain.Instance.IsSetScoutLevelUp(resPacket.m_nScouterSlot, true);

			ProcessCallBack(NetManager.CallBackType.SCOUT_LEVELUPSCOUT, true, 1);
		}
	}

	/// <summary>
	/// Starts the end of a scouter level-up for one slot. The delegate overwrites whatever was
	/// stored for SCOUT_LEVELUPSCOUTEND, so a second call before the reply replaces the first
	/// caller's callback.
	/// </summary>
	public void LevelUpScoutEnd(CallBackFunc del, int scoutSlot, int nType)
	{
		this.callbackFuncs[(int)NetManager.CallBackType.SCOUT_LEVELUPSCOUTEND] = del;

		WebReqScouterLevelUpEnd packet = new WebReqScouterLevelUpEnd();
		// Both values are cast to byte. In the default unchecked context, values above 255 keep
		// only their low 8 bits, so for example 256 becomes 0.
		packet.m_Content.m_nScouterSlot = (byte)scoutSlot;
		packet.m_Content.m_nType = (byte)nType;
		this.SendMessageToServer(packet, new WebIO.OnWebResult(LevelUpEndScoutResult), (int)NetManager.CallBackType.SCOUT_LEVELUPSCOUTEND);
	}

	/// <summary>
	/// Mirrors LevelUpScoutResult field for field, but uses the end packet type and callback slot.
	/// </summary>
	public void LevelUpEndScoutResult(string resString)
	{
		WebResScouterLevelUpEnd resPacket = CheckResult<WebResScouterLevelUpEnd>("LevelUpEndScoutResult", resString, (int)NetManager.CallBackType.SCOUT_LEVELUPSCOUTEND);
		if (resPacket == null)
		{
			Debug.Log("정보없음");
			ProcessCallBack(NetManager.CallBackType.SCOUT_LEVELUPSCOUTEND, false, 1);
			return;
		}
		if (resPacket.m_nResult == WebResultBase.Fail)//실패
		{
			ProcessCallBack(NetManager.CallBackType.SCOUT_LEVELUPSCOUTEND, false, -100);
			Debug.Log("실패");
		}
		if (resPacket.m_nResult == WebResultBase.Success)
		{
			GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
			GameManager.Instance.myGold.v= resPacket.m_nFinalGold;
			GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
			GameManager.Instance.m_cScout_List = resPacket.m_cProcessCards;
			GameManager.Instance.m_cScoutInfo_List = resPacket.m_cScouterInfo;
			GameManager.Instance.m_nPlayerIndexCard = resPacket.m_cProposedCards;
			GameManager.Instance.m_tExpiredTime = resPacket.m_tScoutInfo.m_tExpiredTime;
			GameManager.Instance.m_nScouterCount = resPacket.m_tScoutInfo.m_nScouterCount;
			GameManager.Instance.m_nScouterDispatchCount = resPacket.m_tScoutInfo.m_nNormalSendCount;

			// Clears the level-up flag that LevelUpScoutResult set for this slot.
			TransferMarketMain.Instance.IsSetScoutLevelUp(resPacket.m_nScouterSlot, false);

			ProcessCallBack(NetManager.CallBackType.SCOUT_LEVELUPSCOUTEND, true, 1);
		}
	}

    #region 카카오 인게임 친구

    /// <summary>
    /// Asks for the id lists of friends, sent requests, received requests and recommendations. A
    /// reqType of 0 also makes the result handler prune and refresh the recommendation list.
    /// </summary>
    public void InGameFriendInfoRequest(CallBackFunc del, byte reqType)
    {
        callbackFuncs[(int)CallBackType.INGAME_FRIEND_INFO] = del;

        var packet = new WebReqInGameFriendInfo();
        packet.m_Content.m_ReqType = reqType;
        SendMessageToServer(packet, InGameFriendInfoResult, (int)CallBackType.INGAME_FRIEND_INFO);
    }

    /// <summary>
    /// Reconciles GameManager's four in-game friend lists with the server's id lists, then records
    /// which ids still need their details fetched.
    /// </summary>
    void InGameFriendInfoResult(string resString)
    {
        var resPacket = CheckResult<WebResInGameFriendInfo>("InGameFriendInfoResult", resString, (int)CallBackType.INGAME_FRIEND_INFO);

        if (resPacket == null)
        {
            ProcessCallBack(CallBackType.INGAME_FRIEND_INFO, false, -1);
            return;
        }

        if (resPacket.m_nResult == WebResultBase.Success)
        {
            // Logs the raw list sizes before any pruning, so they can be compared with the
            // pending-list sizes logged later.
            Debug.LogWarning(string.Format("INGAME FRIEND initial data: ingame({0}) req({1}) recv({2}) recomm({3})",
                                            resPacket.m_InGameFriends.Count, resPacket.m_InGameFriendsReq.Count, resPacket.m_InGameFriendsRecv.Count, resPacket.m_InGameFriendsRecomm.Count));

            // Only for reqType 0, recommendations are filtered so that none is the current user,
            // and none appears in the local or server lists of sent requests, received requests or
            // friends. Each comparison ignores case.
            if (resPacket.m_ReqType == 0)
            {
                // 기존 정리되지 않았던 누락 처리
                resPacket.m_InGameFriendsRecomm.RemoveAll(recommId => string.Compare(recommId, KakaoManager.Instance.myUserId, true) == 0);
                // Each RemoveAll scans a whole other list per recommendation, so the cost grows
                // with the product of the list sizes.
                resPacket.m_InGameFriendsRecomm.RemoveAll(recommId => GameManager.Instance.myIngameFriendReqList.Exists(info => string.Compare(info.kakaoId, recommId, true) == 0));
                resPacket.m_InGameFriendsRecomm.RemoveAll(recommId => resPacket.m_InGameFriendsReq.Exists(pid => string.Compare(pid, recommId, true) == 0));
                resPacket.m_InGameFriendsRecomm.RemoveAll(recommId => GameManager.Instance.myIngameFriendRecvList.Exists(info => string.Compare(info.kakaoId, recommId, true) == 0));
                resPacket.m_InGameFriendsRecomm.RemoveAll(recommId => resPacket.m_InGameFriendsRecv.Exists(pid => string.Compare(pid, recommId, true) == 0));
                resPacket.m_InGameFriendsRecomm.RemoveAll(recommId => GameManager.Instance.myIngameFriendList.Exists(info => string.Compare(info.kakaoId, recommId, true) == 0));
                resPacket.m_InGameFriendsRecomm.RemoveAll(recommId => resPacket.m_InGameFriends.Exists(pid => string.Compare(pid, recommId, true) == 0));
            }

            // 이전 리스트 이동
            GameManager.Instance.MoveIngameFriend(GameManager.Instance.myIngameFriendReqList, GameManager.Instance.myIngameFriendList, info => resPacket.m_InGameFriends.Contains(info.kakaoId), true);

            // 이전 리스트: 리스트에서 빠진 game id 삭제
            GameManager.Instance.myIngameFriendList.RemoveAll(info => !resPacket.m_InGameFriends.Contains(info.kakaoId));
            // Together with the friend-list pass above, these drop local entries whose id the
            // server no longer reports. List.Contains uses default string equality, so case
            // matters here, unlike the Compare calls elsewhere in this method.
            GameManager.Instance.myIngameFriendReqList.RemoveAll(info => !resPacket.m_InGameFriendsReq.Contains(info.kakaoId));
            GameManager.Instance.myIngameFriendRecvList.RemoveAll(info => !resPacket.m_InGameFriendsRecv.Contains(info.kakaoId));
            if (resPacket.m_ReqType == 0)
                GameManager.Instance.myIngameFriendRecommendList.RemoveAll(info => !resPacket.m_InGameFriendsRecomm.Contains(info.kakaoId));

            // 다음 전송할 리스트 설정
            GameManager.Instance.pubIdListToNetRequest_IngameFriend = resPacket.m_InGameFriends.FindAll(pubid => !GameManager.Instance.myIngameFriendList.Exists(info => string.Compare(info.kakaoId, pubid, true) == 0));
            // Pending ids are server ids that have no local entry yet. For example, if the server
            // lists friends a, b and c, and the local friend list held a and d, then d was just
            // removed and the pending list becomes b and c.
            GameManager.Instance.pubIdListToNetRequest_IngameFriendReq = resPacket.m_InGameFriendsReq.FindAll(pubid => !GameManager.Instance.myIngameFriendReqList.Exists(info => string.Compare(info.kakaoId, pubid, true) == 0));
            GameManager.Instance.pubIdListToNetRequest_IngameFriendRecv = resPacket.m_InGameFriendsRecv.FindAll(pubid => !GameManager.Instance.myIngameFriendRecvList.Exists(info => string.Compare(info.kakaoId, pubid, true) == 0));
            // When reqType is not 0, the recommendation pending list is emptied. A later
            // recommendation page request then sends an empty list and is flagged as the last
            // page.
            if (resPacket.m_ReqType == 0)
                GameManager.Instance.pubIdListToNetRequest_IngameFriendRecomm = resPacket.m_InGameFriendsRecomm.FindAll(pubid => !GameManager.Instance.myIngameFriendRecommendList.Exists(info => string.Compare(info.kakaoId, pubid, true) == 0));
            else
                GameManager.Instance.pubIdListToNetRequest_IngameFriendRecomm.Clear();
            // These counts are the ids the paged requests will actually ask for.
            Debug.LogWarning(string.Format("INGAME FRIEND pubIdList: ingame({0}) req({1}) recv({2}) recomm({3})",
                                            GameManager.Instance.pubIdListToNetRequest_IngameFriend.Count, GameManager.Instance.pubIdListToNetRequest_IngameFriendReq.Count, GameManager.Instance.pubIdListToNetRequest_IngameFriendRecv.Count, GameManager.Instance.pubIdListToNetRequest_IngameFriendRecomm.Count));

            // Success is reported only after the pending lists are set, so the callback can start
            // the paged requests right away.
            ProcessCallBack(CallBackType.INGAME_FRIEND_INFO, true, 1);
        }
        else if (resPacket.m_nResult == WebResultBase.Fail) // 실패
        {
            // A failure leaves all GameManager lists exactly as they were before the reply.
            ProcessCallBack(CallBackType.INGAME_FRIEND_INFO, false, -100);
        }
    }

    /// <summary>
    /// Builds one page of up to 30 comma-joined ids, starting after the first lastSendIndex entries
    /// of pubIdList. For example, with 70 ids and lastSendIndex 30, the page holds entries 30 to
    /// 59, lastSendIndex becomes 60 and the flag is 0. The next call sends 60 to 69, reaches 70 and
    /// sets the flag to 1.
    /// </summary>
    void InGameFriendInfoRequest_Impl(CallBackType callBackType, CallBackFunc del, ref int lastSendIndex, List<string> pubIdList, WebIO.OnWebResult callBackFunc)
    {
        callbackFuncs[(int)callBackType] = del;

        var packet = new WebReqFriend();
        int maxSize = 30;
        int size = 0;
        int index = lastSendIndex;

        // Starts empty so that an empty or fully sent list still produces a valid packet with a
        // count of 0.
        packet.m_Content.m_sFriendList = string.Empty;
        foreach (string pubid in pubIdList)
        {
            // The counter starts at lastSendIndex and drops by one for each entry, so exactly the
            // first lastSendIndex entries are skipped.
            index -= 1;
            if (index >= 0)
                continue;

            if (size == 0)
            {
                packet.m_Content.m_sFriendList = pubid;
            }
            else
            {
                packet.m_Content.m_sFriendList += string.Concat(",", pubid);
            }

            size += 1;
            if (size >= maxSize)
                break;
        }
        // The shared GameManager index advances through the ref before the reply arrives. The
        // result handler then reads the advanced value as its lastSendIndex.
        lastSendIndex += size;
        packet.m_Content.m_nSendCount = size;

        // With an empty list, size stays 0 and lastSendIndex 0 is not less than Count 0, so the
        // request is marked as the last page.
        if (lastSendIndex >= pubIdList.Count)
            packet.m_Content.m_nLastFlag = 1;
        else
            packet.m_Content.m_nLastFlag = 0;
        
        SendMessageToServer(packet, callBackFunc, (int)callBackType);
    }
    /// <summary>
    /// Handles one page reply. It adds a MyFriendInfo for each returned friend to the list matching
    /// friendType, records the page position, then either reports completion or asks for the next
    /// page.
    /// </summary>
    public void InGameFriendInfoResult_Impl(string funcName, string resString, CallBackType callBackType, GameManager.MyFriendInfo.FriendType friendType, ref int prevLastSendIndex, int lastSendIndex, Action<CallBackFunc> funcRequestMore)
    {
        var resPacket = CheckResult<WebResFriend>(funcName, resString, (int)callBackType);

        if (resPacket == null)
        {
            ProcessCallBack(callBackType, false, -1);
            return;
        }

        if (resPacket.m_nResult == WebResultBase.Success)
        {
            for (int i = 0; i < resPacket.m_cFriendList.Count; ++i)
            {
                var info = new GameManager.MyFriendInfo();
                // SetFriendInfo fills the new info from entry i of the response list.
                SetFriendInfo(info, ref resPacket.m_cFriendList, i);
                // The nickname is taken from the team name that SetFriendInfo has just set.
                info.kakaoNickName = info.teamName;
                info.friendType = friendType;

                // Only Ingame friends, and any friendType not listed, also go into myFriendList
                // and myFriendMap. The request, received and recommendation lists stay separate
                // from the general friend data.
                switch (friendType)
                {
                // The default label shares this branch, so an unexpected friendType is treated as
                // an in-game friend.
                case GameManager.MyFriendInfo.FriendType.Ingame:
                default:
                    GameManager.Instance.myIngameFriendList.Add(info);
                    GameManager.Instance.myFriendList.Add(info);
                    // The map is keyed by kakaoId and overwrites on a repeated id, while both
                    // lists simply append, so a repeated id appears twice in each list.
                    GameManager.Instance.myFriendMap[info.kakaoId] = info;
                    break;
                case GameManager.MyFriendInfo.FriendType.Ingame_Recommended:
                    GameManager.Instance.myIngameFriendRecommendList.Add(info);
                    break;
                case GameManager.MyFriendInfo.FriendType.Ingame_Received:
                    GameManager.Instance.myIngameFriendRecvList.Add(info);
                    break;
                case GameManager.MyFriendInfo.FriendType.Ingame_Requested:
                    GameManager.Instance.myIngameFriendReqList.Add(info);
                    break;
                }
            }

            // Stores the page end that was captured when this handler was invoked.
            prevLastSendIndex = lastSendIndex;

            // Paging is driven by the server's last-page flag, not by the flag this client sent.
            if (resPacket.m_nLastFlag == 1)
            {
                ProcessCallBack(callBackType, true, 1);
            }
            else
            {
                // Requests the next page with the delegate already stored for this slot, so the
                // caller's callback fires only once, after the final page.
                funcRequestMore(callbackFuncs[(int)callBackType]);
            }
        }
        else if (resPacket.m_nResult == WebResultBase.Fail) // 실패
        {
            ProcessCallBack(callBackType, false, -100);
        }
    }

    /// <summary>
    /// These four request/result pairs bind the shared paging helpers to one callback slot, index
    /// fields, pending list and friend type each. Each result passes its own request method as the
    /// next-page function.
    /// </summary>
    public void InGameFriendInfoRequest_InGameFriend(CallBackFunc del)
    {
        InGameFriendInfoRequest_Impl(CallBackType.INGAME_FRIEND_INFO_INGAME, del, ref GameManager.Instance.lastSendIndex_IngameFriend, GameManager.Instance.pubIdListToNetRequest_IngameFriend, InGameFriendInfoResult_InGameFriend);
    }
    public void InGameFriendInfoResult_InGameFriend(string resString)
    {
        InGameFriendInfoResult_Impl("InGameFriendInfoResult_InGameFriend", resString, CallBackType.INGAME_FRIEND_INFO_INGAME, GameManager.MyFriendInfo.FriendType.Ingame, ref GameManager.Instance.prevLastSendIndex_IngameFriend, GameManager.Instance.lastSendIndex_IngameFriend, InGameFriendInfoRequest_InGameFriend);
    }
    public void InGameFriendInfoRequest_InGameFriendReq(CallBackFunc del)
    {
        InGameFriendInfoRequest_Impl(CallBackType.INGAME_FRIEND_INFO_INGAME_REQ, del, ref GameManager.Instance.lastSendIndex_IngameFriendReq, GameManager.Instance.pubIdListToNetRequest_IngameFriendReq, InGameFriendInfoResult_InGameFriendReq);
    }
    public void InGameFriendInfoResult_InGameFriendReq(string resString)
    {
        InGameFriendInfoResult_Impl("InGameFriendInfoResult_InGameFriendReq", resString, CallBackType.INGAME_FRIEND_INFO_INGAME_REQ, GameManager.MyFriendInfo.FriendType.Ingame_Requested, ref GameManager.Instance.prevLastSendIndex_IngameFriendReq, GameManager.Instance.lastSendIndex_IngameFriendReq, InGameFriendInfoRequest_InGameFriendReq);
    }
    public void InGameFriendInfoRequest_InGameFriendRecv(CallBackFunc del)
    {
        InGameFriendInfoRequest_Impl(CallBackType.INGAME_FRIEND_INFO_INGAME_RECV, del, ref GameManager.Instance.lastSendIndex_IngameFriendRecv, GameManager.Instance.pubIdListToNetRequest_IngameFriendRecv, InGameFriendInfoResult_InGameFriendRecv);
    }
    public void InGameFriendInfoResult_InGameFriendRecv(string resString)
    {
        InGameFriendInfoResult_Impl("InGameFriendInfoResult_InGameFriendRecv", resString, CallBackType.INGAME_FRIEND_INFO_INGAME_RECV, GameManager.MyFriendInfo.FriendType.Ingame_Received, ref GameManager.Instance.prevLastSendIndex_IngameFriendRecv, GameManager.Instance.lastSendIndex_IngameFriendRecv, InGameFriendInfoRequest_InGameFriendRecv);
    }
    public void InGameFriendInfoRequest_InGameFriendRecomm(CallBackFunc del)
    {
        InGameFriendInfoRequest_Impl(CallBackType.INGAME_FRIEND_INFO_INGAME_RECOMM, del, ref GameManager.Instance.lastSendIndex_IngameFriendRecomm, GameManager.Instance.pubIdListToNetRequest_IngameFriendRecomm, InGameFriendInfoResult_InGameFriendRecomm);
    }
    public void InGameFriendInfoResult_InGameFriendRecomm(string resString)
    {
        InGameFriendInfoResult_Impl("InGameFriendInfoResult_InGameFriendRecomm", resString, CallBackType.INGAME_FRIEND_INFO_INGAME_RECOMM, GameManager.MyFriendInfo.FriendType.Ingame_Recommended, ref GameManager.Instance.prevLastSendIndex_IngameFriendRecomm, GameManager.Instance.lastSendIndex_IngameFriendRecomm, InGameFriendInfoRequest_InGameFriendRecomm);
    }

    /// <summary>
    /// Sends a friend request to one player id.
    /// </summary>
    public void InGameFriendAddRequest(CallBackFunc del, string playerId)
    {
        callbackFuncs[(int)CallBackType.INGAME_FRIEND_ADD] = del;

        var packet = new WebReqInGameFriendReq();
        packet.m_Content.m_ReqFriend = playerId;
        SendMessageToServer(packet, InGameFriendAddResult, (int)CallBackType.INGAME_FRIEND_ADD);
    }

    void InGameFriendAddResult(string resString)
    {
        var resPacket = CheckResult<WebResInGameFriendReq>("InGameFriendAddResult", resString, (int)CallBackType.INGAME_FRIEND_ADD);

        if (resPacket == null)
        {
            ProcessCallBack(CallBackType.INGAME_FRIEND_ADD, false, -1);
            return;
        }

        if (resPacket.m_nResult == WebResultBase.Success)
        {
            // The requested id is passed to MoveIngameFriend twice, once from the search results
            // and once from the recommendations, each time with the requested list as the target.
            // The comparison uses exact string equality.
            GameManager.Instance.MoveIngameFriend(GameManager.Instance.myIngameFriendSearchList, GameManager.Instance.myIngameFriendReqList, info => info.kakaoId == resPacket.m_ReqFriend, false);
            GameManager.Instance.MoveIngameFriend(GameManager.Instance.myIngameFriendRecommendList, GameManager.Instance.myIngameFriendReqList, info => info.kakaoId == resPacket.m_ReqFriend, false);
            ProcessCallBack(CallBackType.INGAME_FRIEND_ADD, true, 1);
        }
        else if (resPacket.m_nResult == WebResultBase.Fail)
        {
            // These six result keys are passed to the callback as its code, so callers can tell
            // them apart. Any other failure reports -100.
            switch (resPacket.m_nResKey)
            {
            case ResInfo.E_InGame_Friend_Request_Count_Limit_Error:
            case ResInfo.E_InGame_Friend_Count_Limit_Error:
            case ResInfo.E_InGame_Friend_Other_Count_Limit_Error:
            case ResInfo.E_InGame_Friend_Exist_Error:
            case ResInfo.E_InGame_Friend_Unknown:
            case ResInfo.E_InGame_Friend_Self:
                ProcessCallBack(CallBackType.INGAME_FRIEND_ADD, false, resPacket.m_nResKey);
                break;
            default:
                ProcessCallBack(CallBackType.INGAME_FRIEND_ADD, false, -100);
                break;
            }
        }
    }

    /// <summary>
    /// Answers a received friend request. The byte sent is 1 for accept and 2 for decline.
    /// </summary>
    public void InGameFriendAcceptOrDeclineRequest(CallBackFunc del, string playerId, bool accept)
    {
        callbackFuncs[(int)CallBackType.INGAME_FRIEND_ACCEPT_OR_DECLINE] = del;

        var packet = new WebReqInGameFriendRecv();
        packet.m_Content.m_RecvFriend = playerId;
        packet.m_Content.m_Accept = (byte)(accept ? 1 : 2);
        SendMessageToServer(packet, InGameFriendAcceptOrDeclineResult, (int)CallBackType.INGAME_FRIEND_ACCEPT_OR_DECLINE);
    }

    void InGameFriendAcceptOrDeclineResult(string resString)
    {
        var resPacket = CheckResult<WebResInGameFriendRecv>("InGameFriendAcceptOrDeclineResult", resString, (int)CallBackType.INGAME_FRIEND_ACCEPT_OR_DECLINE);

        if (resPacket == null)
        {
            ProcessCallBack(CallBackType.INGAME_FRIEND_ACCEPT_OR_DECLINE, false, -1);
            return;
        }

        if (resPacket.m_nResult == WebResultBase.Success)
        {
            // The branch follows the server's echoed m_Accept, not the local accept argument.
            if (resPacket.m_Accept == 1) // 수락
            {
                GameManager.Instance.MoveIngameFriend(GameManager.Instance.myIngameFriendRecvList, GameManager.Instance.myIngameFriendList, info => info.kakaoId == resPacket.m_RecvFriend, true);
            }
            else // 거절
            {
                // Declining only removes the entry from the received list, and no other list
                // changes.
                GameManager.Instance.myIngameFriendRecvList.RemoveAll(info => info.kakaoId == resPacket.m_RecvFriend);
            }
            ProcessCallBack(CallBackType.INGAME_FRIEND_ACCEPT_OR_DECLINE, true, 1);
        }
        else if (resPacket.m_nResult == WebResultBase.Fail)
        {
            switch (resPacket.m_nResKey)
            {
            // This key reports failure with code 1 instead of -100.
            case 7402:
                ProcessCallBack(CallBackType.INGAME_FRIEND_ACCEPT_OR_DECLINE, false, 1); // 이미 수락/거절 했거나 신청이 취소됨
                break;
            default:
                ProcessCallBack(CallBackType.INGAME_FRIEND_ACCEPT_OR_DECLINE, false, -100);
                break;
            }
        }
    }

    /// <summary>
    /// Deletes one in-game friend. Removing playerId from multiDeletePlayerIdList here keeps a
    /// multi-delete from sending the same id again.
    /// </summary>
    public void InGameFriendDeleteRequest(CallBackFunc del, string playerId)
    {
        callbackFuncs[(int)CallBackType.INGAME_FRIEND_DELETE] = del;

        var packet = new WebReqInGameFriendDel();
        packet.m_Content.m_DelFriend = playerId;

        // 멀티 삭제를 진행했다면, 현재 삭제한 유저는 삭제목록에서 제거한다.
        multiDeletePlayerIdList.Remove(playerId);

        SendMessageToServer(packet, InGameFriendDeleteResult, (int)CallBackType.INGAME_FRIEND_DELETE);
    }

    /// <summary>
    /// 인게임 친구 멀티 삭제 패킷 전송.
    /// </summary>
    public void InGameFriendMultiDeleteRequest(CallBackFunc del, List<string> playerIdList)
    {
        // An empty list returns before any delegate is stored, so the caller's callback is never
        // invoked.
        if (playerIdList.Count == 0)
        {
            Debug.LogWarning("InGameFriendMultiDeleteRequest: player id list count is 0");
            return;
        }

        // 멀티 삭제 목록 기억.
        // 현재 삭제중인 인게임 친구는 삭제요청 결과가 온 다음에 멀티 삭제 목록에서 제거함.
        // 다음에 삭제할 인게임 친구는 삭제요청 결과에서 멀티 삭제 목록의 첫번째 인덱스에서 가져옴.
        multiDeletePlayerIdList = playerIdList;
        // The caller's own List object is kept, not a copy, and each delete removes its id from
        // that list, so the caller's list is emptied as the chain proceeds.
        InGameFriendDeleteRequest(del, multiDeletePlayerIdList[0]);
    }

    /// <summary>
    /// Removes a deleted friend from local data and, if multi-delete ids remain, sends the next
    /// delete with the same delegate.
    /// </summary>
    void InGameFriendDeleteResult(string resString)
    {
        var resPacket = CheckResult<WebResInGameFriendDel>("InGameFriendDeleteResult", resString, (int)CallBackType.INGAME_FRIEND_DELETE);

        if (resPacket == null)
        {
            ProcessCallBack(CallBackType.INGAME_FRIEND_DELETE, false, -1);
            return;
        }

        if (resPacket.m_nResult == WebResultBase.Success)
        {
            // The id is removed from the in-game list, the general friend list and the map keyed
            // by kakaoId.
            GameManager.Instance.myIngameFriendList.RemoveAll(info => info.kakaoId == resPacket.m_DelFriend);
            GameManager.Instance.myFriendList.RemoveAll(info => info.kakaoId == resPacket.m_DelFriend);
            GameManager.Instance.myFriendMap.Remove(resPacket.m_DelFriend);

            // 멀티 삭제 목록이 남아 있으면, 다음 목록을 삭제
            if (multiDeletePlayerIdList.Count > 0)
            {
                // Chaining ends when the shared list is empty. Only then does the stored callback
                // fire, with success and code 1.
                InGameFriendDeleteRequest(callbackFuncs[(int)CallBackType.INGAME_FRIEND_DELETE], multiDeletePlayerIdList[0]);
            }
            else
            {
                ProcessCallBack(CallBackType.INGAME_FRIEND_DELETE, true, 1);
            }
        }
        else if (resPacket.m_nResult == WebResultBase.Fail)
        {
            // A failure ends a multi-delete chain with -100.
            ProcessCallBack(CallBackType.INGAME_FRIEND_DELETE, false, -100);
        }
    }
    
    /// <summary>
    /// Looks up one player id and replaces the search result list with the match, if there is one.
    /// </summary>
    public void InGameFriendSearchRequest(CallBackFunc del, string playerId)
    {
        callbackFuncs[(int)CallBackType.INGAME_FRIEND_SEARCH] = del;

        var packet = new WebReqInGameFriendSearch();
        packet.m_Content.m_SearchFriend = playerId;
        SendMessageToServer(packet, InGameFriendSearchResult, (int)CallBackType.INGAME_FRIEND_SEARCH);
    }

    void InGameFriendSearchResult(string resString)
    {
        var resPacket = CheckResult<WebResInGameFriendSearch>("InGameFriendSearchResult", resString, (int)CallBackType.INGAME_FRIEND_SEARCH);

        if (resPacket == null)
        {
            ProcessCallBack(CallBackType.INGAME_FRIEND_SEARCH, false, -1);
            return;
        }

        if (resPacket.m_nResult == WebResultBase.Success)
        {
            // Cleared on every successful reply, so a search that finds nothing leaves the list
            // empty.
            GameManager.Instance.myIngameFriendSearchList.Clear();

            if (!string.IsNullOrEmpty(resPacket.m_FriendInfo.m_sPubID))
            {
                var info = new GameManager.MyFriendInfo();
                SetFriendInfo(info, resPacket.m_FriendInfo);
                info.friendType = GameManager.MyFriendInfo.FriendType.FindResult;
                GameManager.Instance.myIngameFriendSearchList.Add(info);
            }

            // A successful search reports code 0 when a player was found and 1 when the returned
            // pub id is empty.
            int rc = 0;
            if (string.IsNullOrEmpty(resPacket.m_FriendInfo.m_sPubID))
                rc = 1;

            ProcessCallBack(CallBackType.INGAME_FRIEND_SEARCH, true, rc);
        }
        else if (resPacket.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.INGAME_FRIEND_SEARCH, false, -100);
        }
    }
    #endregion

    //일정 수치를 소모하여 컨디션등급등을 회복시킨다.
    public void RecoverPlayerConditionRequest(CallBackFunc del,long id, int code, int curCondition, int slot, int useItemCode, int multiDeckIndex)
    {
        // Spends something to restore a player card's condition. curCondition and multiDeckIndex
        // are cast to byte, so values above 255 keep only their low 8 bits.
        WebReqUpdateConditionByGC packet = new WebReqUpdateConditionByGC();
        callbackFuncs[(int)NetManager.CallBackType.RECOVER_PLAYERCONDITION] = del;

        packet.m_Content.m_nCode = code;
        packet.m_Content.m_nCurCondition = (byte)curCondition;
        packet.m_Content.m_nSlot = slot;
        packet.m_Content.m_nUniqueID = id;
        packet.m_Content.m_nUseItemCode = useItemCode;
        packet.m_Content.m_nDeckNo = (byte)multiDeckIndex;


        // Builds a debug dump of the packet fields before sending.
        string str = "[WebReqUpdateConditionByGC]\r\n";
        str += "m_nCode : " + packet.m_Content.m_nCode + "\r\n";
        str += "m_nCurCondition : " + packet.m_Content.m_nCurCondition + "\r\n";
        str += "m_nSlot : " + packet.m_Content.m_nSlot + "\r\n";
        str += "m_nUniqueID : " + packet.m_Content.m_nUniqueID + "\r\n";
        str += "m_nUseItemCode : " + packet.m_Content.m_nUseItemCode + "\r\n";
        Debug.Log(str);

        SendMessageToServer(packet, RecoverPlayerConditionResult, (int)NetManager.CallBackType.RECOVER_PLAYERCONDITION);
    }
    public void RecoverPlayerConditionResult(string resString)
    {
        WebResUpdateConditionByGC resPacket = CheckResult<WebResUpdateConditionByGC>("RecoverPlayerConditionResult", resString, (int)NetManager.CallBackType.RECOVER_PLAYERCONDITION);

        if (resPacket == null)
        {
            ProcessCallBack(NetManager.CallBackType.RECOVER_PLAYERCONDITION, false, -1);
            return;
        }

        if (resPacket.m_nResult == WebResultBase.Success)
        {
            // The card is looked up by unique id. Condition and currency totals are updated only
            // when the card is found in local data.
            GameManager.PlayerInfo cardInfo = GameManager.Instance.GetMyPlayerCardInfo(resPacket.m_nUniqueID);
            if (cardInfo != null)
            {
                cardInfo.condition = resPacket.m_nCondition;

                GameManager.Instance.myCash.v = resPacket.m_nFinalCash;
                GameManager.Instance.mySocialCount.v = resPacket.m_nFinalSocialCount;
                GameManager.Instance.myWhistleCount.v = resPacket.m_nFinalBallCount;
                GameManager.Instance.myGold.v = resPacket.m_nFinalGold;
            }

            // Success is reported even when no local card matched the returned unique id.
            ProcessCallBack(NetManager.CallBackType.RECOVER_PLAYERCONDITION, true, 1);
        }
        else if (resPacket.m_nResult == WebResultBase.Fail) //실패
        {
            ProcessCallBack(NetManager.CallBackType.RECOVER_PLAYERCONDITION, false, -100);
        }
    }
}
