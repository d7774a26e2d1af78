/*
 * Sends requests to the game server and applies each reply to the shared GameManager and
 * KakaoFriends singletons. Each feature has a Request method and a Result method. The Request
 * stores the caller's callback in callbackFuncs under its protocol ID, fills a packet and passes
 * SendMessageToServer the Result method to call. The Result parses the reply with CheckResult and
 * reports FAIL if that returns null; on Success it updates game state and reports SUCCESS, on Fail
 * it reports an error code, and any other result code reports nothing. Friend lists are fetched in
 * pages of up to 30 IDs: a Result calls its Request again with the stored callback until the
 * server sets the last flag.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.Msg;
using ChaGuPacketLib.PktStruct;
using ICSharpCode.SharpZipLib.Zip;
using com.kakao;

public partial class NetManager : MonoBehaviour
{
  #region 카카오 친구 정보
  /// <summary>
  /// Sends the next page of up to 30 app-friend player IDs, starting after the sendLastIndex
  /// entries already sent. For example, with 75 friends and sendLastIndex 30, entries 31 to 60 are
  /// sent, the cursor becomes 60 and the last flag is 0; the next call sends the final 15, the
  /// cursor reaches 75 and the flag becomes 1. Resuming by position needs appFriends to enumerate
  /// in the same order on every call.
  /// </summary>
  public void FriendInfoRequest(CallBackFunc del)
  {
    // The callback is stored before sending so FriendInfoResult can report to it and pass it back
    // in when it asks for the next page.
    callbackFuncs[(int)PROTOCOL_ID.ID_WEB_REQ_FRIEND] = del;
    WebReqFriend req = new WebReqFriend();

    int maxSendCount = 30;
    int sendCount = 0;
    // Counts down while the foreach skips entries: an entry is sent only once index has gone below
    // zero, that is, after the first sendLastIndex entries.
    int index = KakaoFriends.Instance.sendLastIndex;
    // Stays empty when nothing is left to send. With no app friends at all, the cursor 0 is
    // already >= a count of 0, so the empty list goes out with the last flag set.
    req.m_Content.m_sFriendList = string.Empty;

    foreach (var friend in KakaoFriends.Instance.appFriends)
    {
      index--;
      if (index >= 0)
        continue;

      // The first ID is assigned and later IDs are appended with a leading comma, so the list has
      // no leading or trailing separator.
      if (sendCount == 0)
        req.m_Content.m_sFriendList = friend.Value.playerID;
      else
        req.m_Content.m_sFriendList += "," + friend.Value.playerID;

      sendCount++;

      // Stops the page at 30 IDs; the remaining friends are sent by later calls.
      if (sendCount >= maxSendCount)
        break;
    }

    // The cursor moves forward when the request is sent, not when the reply arrives.
    // sendPrevLastIndex is brought up to it only after a successful reply.
    KakaoFriends.Instance.sendLastIndex += sendCount;

    req.m_Content.m_nSendCount = sendCount;

    // The server is told this is the final page once the cursor has covered every app friend.
    if (KakaoFriends.Instance.sendLastIndex >= KakaoFriends.Instance.appFriends.Count)
      req.m_Content.m_nLastFlag = 1;
    else
      req.m_Content.m_nLastFlag = 0;

    SendMessageToServer(req, FriendInfoResult, (int)req.WebPID);
  }

  /// <summary>
  /// Adds each returned friend to the Facebook list, the full friend list and the friend map, then
  /// either finishes or requests the next page.
  /// </summary>
  public void FriendInfoResult(string resString)
  {
    WebResFriend res = CheckResult<WebResFriend>("FriendInfoResult", resString, (int)PROTOCOL_ID.ID_WEB_REQ_FRIEND);
    if (res == null)
    {
      ProcessCallBack(CallBackType.FRIEND_INFO, false, (int)CALLBACK_RESULT.FAIL);
      return;
    }

    if (res.m_nResult == WebResultBase.Success)
    {
      Debug.Log(string.Format("FACEBOOK friend info from server: {0}", res.m_cFriendList.Count));      
      int count = res.m_cFriendList.Count;

      for (int i = 0; i < count; ++i)
      {
        GameManager.MyFriendInfo friendInfo = new GameManager.MyFriendInfo();
        // Copies the server data for entry i into the new record, including the kakaoId used for
        // the lookups below.
        SetFriendInfo(friendInfo, ref res.m_cFriendList, i);

        // Profile fields are filled only if the local friend cache knows this ID; otherwise they
        // keep the record's default values.
        KakaoFriends.Friend kakaoApi = KakaoFriends.Instance.GetAppFriendInfo(friendInfo.kakaoId);
        if (kakaoApi != null)
        {
          friendInfo.kakaoNickName = kakaoApi.nickname;
          friendInfo.kakaoProfileImageURL = kakaoApi.profileImageUrl;
          friendInfo.kakaoBlock = kakaoApi.messageBlocked;
          friendInfo.kakaoSupportedDevice = kakaoApi.supportedDevice;
        }

        Debug.Log(string.Format("FACEBOOK friend from server: {0} / {1}", kakaoApi != null ? kakaoApi.nickname : string.Empty, friendInfo.teamName));
        friendInfo.friendType = GameManager.MyFriendInfo.FriendType.Facebook;
        // A friend whose kakaoId is already in the Facebook list is skipped, so a page received
        // twice adds no duplicates. The map is keyed by kakaoId, so it holds one entry per ID.
        if (!GameManager.Instance.myFacebookFriendList.Exists((GameManager.MyFriendInfo info) => { return info.kakaoId == friendInfo.kakaoId; }))
        {
          GameManager.Instance.myFacebookFriendList.Add(friendInfo);
          GameManager.Instance.myFriendList.Add(friendInfo);
          GameManager.Instance.myFriendMap[friendInfo.kakaoId] = friendInfo;
        }
      }

      // Records the cursor as confirmed by the server, now that this page has been applied.
      KakaoFriends.Instance.sendPrevLastIndex = KakaoFriends.Instance.sendLastIndex;
      // On the final page, the player's own record is added to the friend list, the list is sorted
      // and the caller is told. Otherwise the next page is requested with the same callback, and
      // the callback fires only after the last page.
      if (res.m_nLastFlag == 1)
      {
        GameManager.MyFriendInfo myFriendInfo = new GameManager.MyFriendInfo();

        GameManager.Instance.SetMyInfoInFriendList(ref myFriendInfo, 0);

        // The player's own record is added only once, even if the paging runs again.
        if (!GameManager.Instance.myFriendList.Exists((GameManager.MyFriendInfo info) => { return info.kakaoId == myFriendInfo.kakaoId; }))
        {
          GameManager.Instance.myFriendList.Add(myFriendInfo);
          GameManager.Instance.myFriendMap[myFriendInfo.kakaoId] = myFriendInfo;
        }

        GameManager.Instance.SortMyFriendListFriendLeagueOrder();
        // Saves the rank computed by the sort as the previous rank.
        GameManager.Instance.myFriendBattleLeaguePreRank = GameManager.Instance.myFriendBattleLeagueRank;

        ProcessCallBack(CallBackType.FRIEND_INFO, true, (int)CALLBACK_RESULT.SUCCESS);
      }
      else
      {
        // 다음의 정보를 달라는 패킷을 보낸다.
        FriendInfoRequest(callbackFuncs[(int)PROTOCOL_ID.ID_WEB_REQ_FRIEND]);
      }
    }
    else if (res.m_nResult == WebResultBase.Fail)
    {
      // A failure on any page ends the paging and reports INVALID_PARAM. Pages already merged stay
      // in the lists.
      ProcessCallBack(CallBackType.FRIEND_INFO, false, (int)CALLBACK_RESULT.INVALID_PARAM);
    }
  }

  /// <summary>
  /// Works like FriendInfoRequest but pages through nonAppFriends with its own cursor,
  /// sendLastIndexNotInstall, so the two pagings do not affect each other. Up to 30 IDs are sent
  /// per call, and the last flag is set once the cursor reaches the count of nonAppFriends.
  /// </summary>
  public void NotJoinFriendInfoRequest(CallBackFunc del)
  {
    callbackFuncs[(int)PROTOCOL_ID.ID_WEB_REQ_NOT_JOIN_FRIEND_INFO] = del;
    WebReqNotJoinFriend req = new WebReqNotJoinFriend();

    int maxSendCount = 30;
    int sendCount = 0;
    int index = KakaoFriends.Instance.sendLastIndexNotInstall;
    req.m_Content.m_sFriendList = string.Empty;

    foreach (var friend in KakaoFriends.Instance.nonAppFriends)
    {
      index--;
      if (index >= 0)
        continue;

      if (sendCount == 0)
        req.m_Content.m_sFriendList = friend.Value.playerID;
      else
        req.m_Content.m_sFriendList += "," + friend.Value.playerID;

      sendCount++;

      if (sendCount >= maxSendCount)
        break;
    }

    KakaoFriends.Instance.sendLastIndexNotInstall += sendCount;

    req.m_Content.m_nSendCount = sendCount;

    if (KakaoFriends.Instance.sendLastIndexNotInstall >= KakaoFriends.Instance.nonAppFriends.Count)
      req.m_Content.m_nLastFlag = 1;
    else
      req.m_Content.m_nLastFlag = 0;

    SendMessageToServer(req, NotJoinFriendInfoResult, (int)req.WebPID);
  }

  /// <summary>
  /// Stores invite info for friends who have not installed the game, then either finishes or
  /// requests the next page.
  /// </summary>
  public void NotJoinFriendInfoResult(string resString)
  {
    WebResNotJoinFriend res = CheckResult<WebResNotJoinFriend>("NotJoinFriendInfoResult", resString, (int)PROTOCOL_ID.ID_WEB_REQ_NOT_JOIN_FRIEND_INFO);
    if (res == null)
    {
      ProcessCallBack(CallBackType.NOT_JOIN_FRIEND_INFO, false, (int)CALLBACK_RESULT.FAIL);
      return;
    }

    if (res.m_nResult == WebResultBase.Success)
    {
      for (int i = 0; i < res.m_cFriendInviteInfoList.Count; ++i)
      {
        GameManager.MyNotInstallGameFriendInfo friendInfo = new GameManager.MyNotInstallGameFriendInfo();

        friendInfo.kakaoId = res.m_cFriendInviteInfoList[i].m_sPubID;
        // Keeps the server's last invite time for this friend alongside the ID.
        friendInfo.lastSendInviteDate = res.m_cFriendInviteInfoList[i].m_tLastInviteTime;

        // Looks the ID up in the non-app friend cache, not the app friend cache, to copy profile
        // fields.
        KakaoFriends.Friend kakaoApi = KakaoFriends.Instance.GetNonAppFriendInfo(friendInfo.kakaoId);
        if (kakaoApi != null)
        {
          friendInfo.kakaoNickName = kakaoApi.nickname;
          friendInfo.kakaoProfileImageURL = kakaoApi.profileImageUrl;
          friendInfo.kakaoBlock = kakaoApi.messageBlocked;
          friendInfo.kakaoSupportedDevice = kakaoApi.supportedDevice;
        }

        // Unlike the app-friend path, entries are added here without checking whether the ID is
        // already present.
        GameManager.Instance.myNotInstallGameFriendList.Add(friendInfo);
        GameManager.Instance.myNotInstallGameFriendMap.Add(friendInfo.kakaoId, friendInfo);
      }

      KakaoFriends.Instance.sendPrevLastIndexNotInstall = KakaoFriends.Instance.sendLastIndexNotInstall;
      if (res.m_nLastFlag == 1)
      {
        // The daily and total invite counters and their date are applied only with the final page.
        GameManager.Instance.myTodayInviteFriendCount.v = res.m_nDayInviteCount;
        GameManager.Instance.myTotalInviteFriendCount.v = res.m_nTotalInviteCount;
        GameManager.Instance.myTodayInviteFriendDate = res.m_tDayInviteCountDate;

        ProcessCallBack(CallBackType.NOT_JOIN_FRIEND_INFO, true, (int)CALLBACK_RESULT.SUCCESS);
      }
      else
      {
        // 다음의 정보를 달라는 패킷을 보낸다.
        NotJoinFriendInfoRequest(callbackFuncs[(int)PROTOCOL_ID.ID_WEB_REQ_NOT_JOIN_FRIEND_INFO]);
      }
    }
    else if (res.m_nResult == WebResultBase.Fail)
    {
      ProcessCallBack(CallBackType.NOT_JOIN_FRIEND_INFO, false, (int)CALLBACK_RESULT.INVALID_PARAM);
    }
  }
  #endregion

  #region Tutorial관련
  /// <summary>
  /// Tells the server a tutorial step is done. The reward type is sent as a byte, so only values 0
  /// to 255 keep their value. selectCardCode defaults to 0 when no reward card is chosen.
  /// </summary>
  public void TutorialRequest(CallBackFunc del, int tutorialType, int selectCardCode = 0)
  {
    callbackFuncs[(int)(PROTOCOL_ID.ID_WEB_REQ_UPDATE_TUTORIAL)] = del;
    ChaGuPacketLib.WebReqUpdateTutorial req = new ChaGuPacketLib.WebReqUpdateTutorial();

    Debug.Log(string.Format("[TutorialRequest] RewardType: {0}, code: {1}", (Tutorial.Reward)tutorialType, selectCardCode));

    req.m_Content.m_nTutorialType = (byte)tutorialType;
    req.m_Content.m_tRewardItemCard.m_nCode = selectCardCode;

    // For the intro step, the chosen player card code is also kept on the client.
    if (tutorialType == (int)Tutorial.Reward.INTRO)
    {
      GameManager.Instance.m_nTutoSelectedPlayerCard = selectCardCode;
    }
    
    SendMessageToServer(req, TutorialResult, (int)req.WebPID);
  }

  /// <summary>
  /// Adds the tutorial rewards to the local inventory, adds the new cards to the team panel for the
  /// steps that need it, then reports success.
  /// </summary>
  private void TutorialResult(string resString)
  {
    ChaGuPacketLib.WebResUpdateTutorial res = CheckResult<ChaGuPacketLib.WebResUpdateTutorial>("TutorialResult", resString, (int)PROTOCOL_ID.ID_WEB_REQ_UPDATE_TUTORIAL);

    if (res == null)
    {
      ProcessCallBack(CallBackType.TUTORIAL, false, (int)CALLBACK_RESULT.FAIL);
      return;
    }

    if (res.m_nResult == WebResultBase.Success)
    {
      GameManager gameManager = GameManager.Instance;
      // 보상 아이템카드 처리
      foreach (PktStruct.ITEM_CARD itemCardInfo in res.m_cItemCardList)
      {
        // Item code 500001 is added to the gold balance by its count instead of being stored as an
        // item card.
        if (itemCardInfo.m_nCode == 500001)
        {
          gameManager.myGold.v += itemCardInfo.m_nRemainCount;
        }
        else
        {
          // Looks for an existing item card with the same code, so repeated rewards add to one
          // stack instead of making a second card.
          int itemIdx = gameManager.myAllItemCardList.FindIndex((object card) =>
          {
            GameManager.ItemCardInfo param = card as GameManager.ItemCardInfo;
            return param.itemCard.GetItemCode() == itemCardInfo.m_nCode;
          });
          if (itemIdx != -1)
          {
            GameManager.ItemCardInfo itemInfo = gameManager.myAllItemCardList[itemIdx] as GameManager.ItemCardInfo;
            if (itemInfo != null)
            {
              itemInfo.remainCount += itemCardInfo.m_nRemainCount;
            }
          }
          else
          {
            // No existing stack was found, so a new item card is created with the reward count.
            gameManager.AddNewMyItemCard(itemCardInfo.m_nCode, itemCardInfo.m_nRemainCount);
          }
        }
      }

      // Collects the unique ID of every reward player card entry, including entries skipped below
      // because their code is 0 or less.
      List<long> rewardCardUniqueIDs = new List<long>();
      // 보너스 선수카드 처리
      foreach (PktStruct.PLAYER_CARD playerCardInfo in res.m_tPlayerCardList)
      {
        // Codes above 200000000 are added as manager cards. Positive codes up to that value are
        // added as player cards. Codes of 0 or less are not added.
        if (playerCardInfo.m_tBaseCard.m_nCode > 200000000)
        {
          GameManager.ManagerInfo info = gameManager.AddNewMyManagerCard(playerCardInfo.m_tBaseCard.m_nUniqueID, playerCardInfo.m_tBaseCard.m_nCode);

          if (info != null)
          {
            info.slotIndex = playerCardInfo.m_nSlot;
            // The manager's activeSkillCount is set from the packet's active potential index
            // field.
            info.activeSkillCount = playerCardInfo.m_nActivePotentialIdx;
          }
        }
        else if (playerCardInfo.m_tBaseCard.m_nCode > 0)
        {
          // The new player card takes level, exp, condition, slot and active potential from the
          // packet.
          GameManager.PlayerInfo info = gameManager.AddNewMyPlayerCard(playerCardInfo.m_tBaseCard.m_nUniqueID, playerCardInfo.m_tBaseCard.m_nCode);

          info.activePotentialIndex = playerCardInfo.m_nActivePotentialIdx;
          info.condition = playerCardInfo.m_nCondition;
          info.exp = playerCardInfo.m_nExp;
          info.level = playerCardInfo.m_nLevel;
          info.slotIndex = playerCardInfo.m_nSlot;
          // Every bonus and plus-bonus ability, the plus level-up try count and the plus points
          // are reset to zero, so the rewarded card starts with no upgrades.
          info.add_catch_ability.v = 0f;
          info.add_defensive_ability.v = 0f;
          info.add_dribble_ability.v = 0f;
          info.add_passing_ability.v = 0f;
          info.add_shoot_ability.v = 0f;
          info.add_speed_ability.v = 0f;
          info.add_stamina_ability.v = 0f;
          info.plus_add_catch_ability.v = 0f;
          info.plus_add_defensive_ability.v = 0f;
          info.plus_add_dribble_ability.v = 0f;
          info.plus_add_passing_ability.v = 0f;
          info.plus_add_shoot_ability.v = 0f;
          info.plus_add_speed_ability.v = 0f;
          info.plus_add_stamina_ability.v = 0f;
          info.plusLevelupTryCount = 0;
          info.plusPoint = 0;
        }

        rewardCardUniqueIDs.Add(playerCardInfo.m_tBaseCard.m_nUniqueID);
      }

      // The reward type echoed by the server decides how the collected cards are shown. Most steps
      // add them to the panel with false, COACH adds them with true, and COMBINE2 or an unlisted
      // type adds nothing.
      switch ((Tutorial.Reward)res.m_nTutorialType)
      {
        case Tutorial.Reward.INTRO:
        case Tutorial.Reward.SHOP:
        case Tutorial.Reward.REFRESH:
        case Tutorial.Reward.STRENGTHEN1:
        case Tutorial.Reward.STRENGTHEN2:
        case Tutorial.Reward.POTENTIAL:
        case Tutorial.Reward.STRENGTHEN3:
        case Tutorial.Reward.SELL_AND_INVENTORY:
          TeamManagingMain.Instance.AddCombineRewardCardsToAllPlayerPanel(rewardCardUniqueIDs, false);
          break;
        case Tutorial.Reward.COMBINE2:
          break;
        case Tutorial.Reward.COACH:
          TeamManagingMain.Instance.AddCombineRewardCardsToAllPlayerPanel(rewardCardUniqueIDs, true);
          break;
        default:
          break;
      }

      // The callback runs after the inventory and the panel have been updated, so the caller sees
      // the new cards.
      ProcessCallBack(CallBackType.TUTORIAL, true, (int)CALLBACK_RESULT.SUCCESS);
    }
    else if (res.m_nResult == WebResultBase.Fail)
    {
      ProcessCallBack(CallBackType.TUTORIAL, false, (int)CALLBACK_RESULT.INVALID_PARAM);
    }
  }
  #endregion

  #region 클라옵션 정보
  /// <summary>
  /// Sends the client's notification, display and tactic settings to the server. Boolean options
  /// become 1 or 0, the mask and VIP flags also go through ClientToServerOptionValue, and the
  /// tactic values are cast to byte.
  /// </summary>
  public void ChangeOptionStateRequest(CallBackFunc del)
  {
    callbackFuncs[(int)(PROTOCOL_ID.ID_WEB_REQ_CHANGE_OPTION_STATE)] = del;
    ChaGuPacketLib.WebReqChangeOptionState req = new ChaGuPacketLib.WebReqChangeOptionState();

    req.m_Content.m_tOptionInfo.m_nRecvGameMsgFlag = GameManager.Instance.gameOption.pushGiftMessage == true ? 1 : 0;
    req.m_Content.m_tOptionInfo.m_nRecvBoastMsgFlag = GameManager.Instance.gameOption.pushBoastMessage == true ? 1 : 0;
    req.m_Content.m_tOptionInfo.m_nOpenImageFlag = GameManager.Instance.gameOption.publicKakaoProfileImage == true ? 1 : 0;
    req.m_Content.m_tOptionInfo.m_nAutoUseSpeedItem = (byte)(GameManager.Instance.gameOption.autoUseGameSpeedItem == true ? 1 : 0);
    req.m_Content.m_tOptionInfo.m_nMaskVisible = ClientToServerOptionValue(GameManager.Instance.gameOption.showMask == true ? 1 : 0);
    req.m_Content.m_tOptionInfo.m_nVipVisible = ClientToServerOptionValue(GameManager.Instance.gameOption.showVIP == true ? 1 : 0);
    req.m_Content.m_tOptionInfo.m_nGroupBtlAtkDefType = GameManager.Instance.taticsType;
    req.m_Content.m_tOptionInfo.m_nAttackTactic = (byte)GameManager.Instance.tacticsAttack;
    req.m_Content.m_tOptionInfo.m_nDefenceTactic = (byte)GameManager.Instance.tacticsDefense;
    req.m_Content.m_tOptionInfo.m_nShootTactic = (byte)GameManager.Instance.tacticsShoot;
    req.m_Content.m_tOptionInfo.m_nPassTactic = (byte)GameManager.Instance.tacticsPass;
    req.m_Content.m_tOptionInfo.m_nBreakthroughTactic = (byte)GameManager.Instance.tacticsBreakthrough;

    SendMessageToServer(req, ChangeOptionStateResult, (int)req.WebPID);
  }

  /// <summary>
  /// Replaces the local options with the values the server confirmed.
  /// </summary>
  public void ChangeOptionStateResult(string resString)
  {
    ChaGuPacketLib.WebResChangeOptionState res = CheckResult<ChaGuPacketLib.WebResChangeOptionState>("ChangeOptionStateResult", resString, (int)PROTOCOL_ID.ID_WEB_REQ_CHANGE_OPTION_STATE);
    if (res == null)
    {
      ProcessCallBack(CallBackType.CHANGE_OPTION_STATE, false, (int)CALLBACK_RESULT.FAIL);
      return;
    }

    if (res.m_nResult == WebResultBase.Success)
    {
      // A flag counts as on only if it equals 1; any other value turns the option off.
      GameManager.Instance.gameOption.pushGiftMessage = ((res.m_tOptionInfo.m_nRecvGameMsgFlag == 1) ? true : false);
      GameManager.Instance.gameOption.pushBoastMessage = ((res.m_tOptionInfo.m_nRecvBoastMsgFlag == 1) ? true : false);
      GameManager.Instance.gameOption.publicKakaoProfileImage = ((res.m_tOptionInfo.m_nOpenImageFlag == 1) ? true : false);
      GameManager.Instance.gameOption.autoUseGameSpeedItem = ((res.m_tOptionInfo.m_nAutoUseSpeedItem == 1) ? true : false);
      // The mask flag is on only when ServerToClientOptionValue returns VALUE_ON. The VIP flag is
      // not read from the reply, so showVIP keeps its local value.
      GameManager.Instance.gameOption.showMask = (ServerToClientOptionValue(res.m_tOptionInfo.m_nMaskVisible, (int)OPT_VALUE.VALUE_ON) == (int)OPT_VALUE.VALUE_ON) ? true : false;
      GameManager.Instance.taticsType = res.m_tOptionInfo.m_nGroupBtlAtkDefType;
      GameManager.Instance.tacticsAttack = res.m_tOptionInfo.m_nAttackTactic;
      GameManager.Instance.tacticsDefense = res.m_tOptionInfo.m_nDefenceTactic;
      GameManager.Instance.tacticsShoot = res.m_tOptionInfo.m_nShootTactic;
      GameManager.Instance.tacticsPass = res.m_tOptionInfo.m_nPassTactic;
      GameManager.Instance.tacticsBreakthrough = res.m_tOptionInfo.m_nBreakthroughTactic;

      ProcessCallBack(CallBackType.CHANGE_OPTION_STATE, true, (int)CALLBACK_RESULT.SUCCESS);
    }
    else if (res.m_nResult == WebResultBase.Fail)
    {
      ProcessCallBack(CallBackType.CHANGE_OPTION_STATE, false, (int)CALLBACK_RESULT.INVALID_PARAM);
    }
  }
  #endregion

  #region 휘슬 충전
  /// <summary>
  /// Asks the server to recharge whistles. The request carries no parameters.
  /// </summary>
  public void RechargeBallPointRequest(CallBackFunc del)
  {
    callbackFuncs[(int)(PROTOCOL_ID.ID_WEB_REQ_RECHARGE_BALLPOINT)] = del;
    ChaGuPacketLib.WebReqRechargeBallPoint req = new ChaGuPacketLib.WebReqRechargeBallPoint();
    SendMessageToServer(req, RechargeBallPointResult, (int)req.WebPID);
  }

  public void RechargeBallPointResult(string resString)
  {
    ChaGuPacketLib.WebResRechargeBallPoint res = CheckResult<ChaGuPacketLib.WebResRechargeBallPoint>("RechargeBallPointResult", resString, (int)PROTOCOL_ID.ID_WEB_REQ_RECHARGE_BALLPOINT);
    if (res == null)
    {
      ProcessCallBack(CallBackType.RECHARGE_BALLPOINT, false, (int)CALLBACK_RESULT.FAIL);
      return;
    }

    if (res.m_nResult == WebResultBase.Success)
    {
      // The server's final count replaces the local count instead of being added to it, and the
      // recharge time is taken from the client's clock.
      GameManager.Instance.myWhistleCount.v = res.m_nFinalBallCount;
      GameManager.Instance.myLastCreateBallPointDate = GameManager.Instance.GetDateTimeNow();

      ProcessCallBack(CallBackType.RECHARGE_BALLPOINT, true, (int)CALLBACK_RESULT.SUCCESS);
    }
    else if (res.m_nResult == WebResultBase.Fail)
    {
      ProcessCallBack(CallBackType.RECHARGE_BALLPOINT, false, (int)CALLBACK_RESULT.INVALID_PARAM);
    }
  }
  #endregion

  #region 서버시간
  /// <summary>
  /// Requests the server's current time.
  /// </summary>
  public void ServerTimeSyncRequest(CallBackFunc del)
  {
    callbackFuncs[(int)(PROTOCOL_ID.ID_WEB_REQ_TIME_SYNC)] = del;
    ChaGuPacketLib.WebReqTimeSync req = new ChaGuPacketLib.WebReqTimeSync();
    SendMessageToServer(req, ServerTimeSyncResult, (int)req.WebPID);
  }

  public void ServerTimeSyncResult(string resString)
  {
    ChaGuPacketLib.WebResTimeSync res = CheckResult<ChaGuPacketLib.WebResTimeSync>("ServerTimeSyncResult", resString, (int)PROTOCOL_ID.ID_WEB_REQ_TIME_SYNC);
    if (res == null)
    {
      ProcessCallBack(CallBackType.SERVERTIME_SYNC, false, (int)CALLBACK_RESULT.FAIL);
      return;
    }

    if (res.m_nResult == WebResultBase.Success)
    {
      // The server time and Time.realtimeSinceStartup are stored together, so both describe the
      // same moment.
      GameManager.Instance.saveServerTime = res.m_tCurDateTime;
      GameManager.Instance.saveClientRealTimeSinceStartUp = Time.realtimeSinceStartup;
      GameManager.Instance.lastSendReChargeWhistleTime = Time.realtimeSinceStartup;/*user interface에서 쓰고자 여기에도 데이터를 받아와서 넣음.*/

      ProcessCallBack(CallBackType.SERVERTIME_SYNC, true, (int)CALLBACK_RESULT.SUCCESS);
    }
    else if (res.m_nResult == WebResultBase.Fail)
    {
      ProcessCallBack(CallBackType.SERVERTIME_SYNC, false, (int)CALLBACK_RESULT.INVALID_PARAM);
    }
  }
  #endregion

  #region 접속보상
  public void LoginConnectRewardRequest(CallBackFunc del)
  {
    callbackFuncs[(int)(PROTOCOL_ID.ID_WEB_REQ_CONNECT_REWARD_INCONNECTED)] = del;
    ChaGuPacketLib.WebReqConnectRewardInConnected req = new ChaGuPacketLib.WebReqConnectRewardInConnected();
    SendMessageToServer(req, LoginConnectRewardResult, (int)req.WebPID);
  }

  /// <summary>
  /// Only reports the outcome: no game state is changed on success.
  /// </summary>
  public void LoginConnectRewardResult(string resString)
  {
    ChaGuPacketLib.WebResConnectRewardInConnected res = CheckResult<ChaGuPacketLib.WebResConnectRewardInConnected>("LoginConnectRewardResult", resString, (int)PROTOCOL_ID.ID_WEB_REQ_CONNECT_REWARD_INCONNECTED);
    if (res == null)
    {
      ProcessCallBack(CallBackType.LOGIN_CONNECT_REWARD, false, (int)CALLBACK_RESULT.FAIL);
      return;
    }

    if (res.m_nResult == WebResultBase.Success)
    {
      ProcessCallBack(CallBackType.LOGIN_CONNECT_REWARD, true, (int)CALLBACK_RESULT.SUCCESS);
    }
    else if (res.m_nResult == WebResultBase.Fail)
    {
      ProcessCallBack(CallBackType.LOGIN_CONNECT_REWARD, false, (int)CALLBACK_RESULT.INVALID_PARAM);
    }
  }
  #endregion

  #region 컨디션 리프레쉬
  /// <summary>
  /// Asks the server to refresh the condition of the player's cards.
  /// </summary>
  public void RefreshPlayerConditionRequest(CallBackFunc del)
  {
    callbackFuncs[(int)(PROTOCOL_ID.ID_WEB_REQ_CONDITION_REFRESH)] = del;
    ChaGuPacketLib.WebReqConditionRefresh req = new ChaGuPacketLib.WebReqConditionRefresh();
    SendMessageToServer(req, RefreshPlayerConditionResult, (int)req.WebPID);
  }

  public void RefreshPlayerConditionResult(string resString)
  {
    ChaGuPacketLib.WebResConditionRefresh res = CheckResult<ChaGuPacketLib.WebResConditionRefresh>("RefreshPlayerConditionResult", resString, (int)PROTOCOL_ID.ID_WEB_REQ_CONDITION_REFRESH);
    if (res == null)
    {
      ProcessCallBack(CallBackType.REFRESH_PLAYERCARD_CONDITION, false, (int)CALLBACK_RESULT.FAIL);
      return;
    }

    if (res.m_nResult == WebResultBase.Success)
    {
      // Each returned condition goes to the owned card with the same unique ID. IDs with no local
      // card are skipped.
      for (int i = 0; i < res.m_cPlayerCardConditionList.Count; i++)
      {
        GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo((long)res.m_cPlayerCardConditionList[i].m_nUniqueID);
        if (playerCardInfo != null)
        {
          playerCardInfo.condition = res.m_cPlayerCardConditionList[i].m_nCondition;
        }
      }

      // The refresh time is stamped with the client's clock only on success. A Fail reply reports
      // NONE, not INVALID_PARAM.
      GameManager.Instance.playerCardConditionRefreshDate = GameManager.Instance.GetDateTimeNow();
      ProcessCallBack(CallBackType.REFRESH_PLAYERCARD_CONDITION, true, (int)CALLBACK_RESULT.SUCCESS);
    }
    else if (res.m_nResult == WebResultBase.Fail)
    {
      ProcessCallBack(CallBackType.REFRESH_PLAYERCARD_CONDITION, false, (int)CALLBACK_RESULT.NONE);
    }
  }

  /// <summary>
  /// Runs the same condition refresh after a game, using its own protocol ID and callback slot.
  /// </summary>
  public void RefreshPlayerConditionRequest_EndGame(CallBackFunc del)
  {
    callbackFuncs[(int)(PROTOCOL_ID.ID_WEB_REQ_CONDITION_REFRESH_WHENEVER_GAME_END)] = del;
    ChaGuPacketLib.WebReqConditionRefreshWheneverGameEnd req = new ChaGuPacketLib.WebReqConditionRefreshWheneverGameEnd();
    SendMessageToServer(req, RefreshPlayerConditionResult_EndGame, (int)req.WebPID);
  }

  public void RefreshPlayerConditionResult_EndGame(string resString)
  {
    ChaGuPacketLib.WebResConditionRefreshWheneverGameEnd res = CheckResult<ChaGuPacketLib.WebResConditionRefreshWheneverGameEnd>("RefreshPlayerConditionResult_EndGame", resString, (int)PROTOCOL_ID.ID_WEB_REQ_CONDITION_REFRESH_WHENEVER_GAME_END);
    if (res == null)
    {
      ProcessCallBack(CallBackType.REFRESH_PLAYERCARD_CONDITION_END_GAME, false, (int)CALLBACK_RESULT.FAIL);
      return;
    }

    if (res.m_nResult == WebResultBase.Success)
    {
      // Applies conditions the same way as RefreshPlayerConditionResult but does not update
      // playerCardConditionRefreshDate, so this refresh does not change that date.
      for (int i = 0; i < res.m_cPlayerCardConditionList.Count; i++)
      {
        GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo((long)res.m_cPlayerCardConditionList[i].m_nUniqueID);
        if (playerCardInfo != null)
        {
          playerCardInfo.condition = res.m_cPlayerCardConditionList[i].m_nCondition;
        }
      }

      ProcessCallBack(CallBackType.REFRESH_PLAYERCARD_CONDITION_END_GAME, true, (int)CALLBACK_RESULT.SUCCESS);
    }
    else if (res.m_nResult == WebResultBase.Fail)
    {
      ProcessCallBack(CallBackType.REFRESH_PLAYERCARD_CONDITION_END_GAME, false, (int)CALLBACK_RESULT.NONE);
    }
  }
  #endregion

  #region 출첵
  /// <summary>
  /// Asks the server to record today's attendance.
  /// </summary>
  public void CheckAttendanceRequest(CallBackFunc del)
  {
    callbackFuncs[(int)(PROTOCOL_ID.ID_WEB_REQ_CHECK_ATTENDANCE)] = del;
    ChaGuPacketLib.WebReqCheckAttendance req = new ChaGuPacketLib.WebReqCheckAttendance();
    SendMessageToServer(req, CheckAttendanceResult, (int)req.WebPID);
  }

  public void CheckAttendanceResult(string resString)
  {
    ChaGuPacketLib.WebResCheckAttendance res = CheckResult<ChaGuPacketLib.WebResCheckAttendance>("CheckAttendanceResult", resString, (int)PROTOCOL_ID.ID_WEB_REQ_CHECK_ATTENDANCE);
    if (res == null)
    {
      ProcessCallBack(CallBackType.CHECK_ATTENDANCE, false, (int)CALLBACK_RESULT.FAIL);
      return;
    }

    if (res.m_nResult == WebResultBase.Success)
    {
      // Stores the date, week and day of the latest attendance as returned by the server.
      GameManager.Instance.lastAttendanceRewardDate = res.lastAttendanceInfo.m_AttendanceDate;
      GameManager.Instance.attendanceWeek = res.lastAttendanceInfo.m_nWeek;
      GameManager.Instance.attendanceDay = res.lastAttendanceInfo.m_nDay;
      ProcessCallBack(CallBackType.CHECK_ATTENDANCE, true, (int)CALLBACK_RESULT.SUCCESS);
    }
    else if (res.m_nResult == WebResultBase.Fail)
    {
      ProcessCallBack(CallBackType.CHECK_ATTENDANCE, false, (int)CALLBACK_RESULT.INVALID_PARAM);
    }
  }
  #endregion

  #region 이전조리그결과
  /// <summary>
  /// Stores the callback and sends the previous group league result request, with the reply going
  /// to LastGroupLeagueResultResult.
  /// </summary>
  public void LastGroupLeagueResultRequest(CallBackFunc del)
  {
    callbackFuncs[(int)(PROTOCOL_ID.ID_WEB_REQ_LAST_GROUP_B_LEAGUE_RESULT)] = del;
    ChaGuPacketLib.WebReqLastGroupBLeagueResult req = new ChaGuPacketLib.WebReqLastGroupBLeagueResult();
    SendMessageToServer(req, LastGroupLeagueResultResult, (int)req.WebPID);
  }
  #endregion
}
