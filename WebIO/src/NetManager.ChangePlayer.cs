/*
 * Builds and sends the server requests for team-management actions and applies their results:
 * lineup changes, tactic and equipment changes, card lock lists, player records, plus-level-ups
 * and level initialization. Each request method stores the caller's delegate in callbackFuncs
 * under its packet type, fills a request packet from its arguments and from GameManager or
 * TeamManagingMain state, logs it, and passes it to SendMessageToServer together with its paired
 * result method. Each result method parses the reply with CheckResult and reports through
 * ProcessCallBack: an unparsable reply reports failure with -1, Success writes the server's values
 * into local state before reporting, and Fail reports FAILED. A reply whose result is neither
 * Success nor Fail reaches no ProcessCallBack call in these handlers. A new request of the same
 * packet type replaces the delegate stored by the previous one.
 */
using UnityEngine;
using System.Collections.Generic;

using PacketLib;
using WebIO;

using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.WebRes;

public partial class NetManager : MonoBehaviour
{
    //선수 변경
    //----------------------------------------------------------------------
    public void ChangePlayerRequest(CallBackFunc del, float organizationValue, int formationIndex, long[] playerCardID, int[] playerCardCode, int playerMultiDeckIndex, int changeLeaderSlotIndex = -1, int changeLeaderAgvAbility = 0, int teamPower = 0)
    {
        var msg = new WebReqChangePlayer();

        // The delegate is stored before sending so the result handler can reach it; it replaces
        // any delegate still waiting from an earlier CHANGE_PLAYER request.
        callbackFuncs[(int)PACKET_TYPE_CLIENT.CHANGE_PLAYER] = del;

        // The cast keeps only the low 8 bits, so deck indexes from 0 to 255 go through unchanged.
        msg.m_Content.m_nDeckNo = (byte)playerMultiDeckIndex;
        string logstring = "[WebReqChangePlayer]\r\n";
        // The first list entry is always the representative slot. It is built straight from the
        // argument arrays at index REPRESENT, with only slot, code and unique ID set; condition,
        // potential, exp and level stay at their defaults.
        PLAYER_CARD newCard = new PLAYER_CARD();
        newCard.m_nSlot = TeamManagingMain.GetPlayerServerSlotIndex((int)PlayerSlotIndex.REPRESENT);
        newCard.m_tBaseCard.m_nCode = playerCardCode[(int)PlayerSlotIndex.REPRESENT];
        newCard.m_tBaseCard.m_nUniqueID = playerCardID[(int)PlayerSlotIndex.REPRESENT];
        msg.m_Content.m_cNewKeyPlayerList.Add(newCard);
        logstring += string.Format("[{0}] : {1},{2}({3})\r\n", newCard.m_nSlot, newCard.m_tBaseCard.m_nUniqueID, newCard.m_tBaseCard.m_nCode, (int)PlayerSlotIndex.REPRESENT);

        // Indexes 0 to 10 are the fielded slots, so playerCardID needs at least 11 entries here
        // and 12 for the out-card loop below. Each ID that GameManager knows becomes a full card
        // entry whose code comes from the card table, not from playerCardCode. An unknown ID is
        // only logged and leaves no entry in the packet.
        for (int i = 0; i < 11; ++i)
        {
            long tempPlayerunique = playerCardID[i];

            GameManager.PlayerInfo keyPlayer = GameManager.Instance.GetMyPlayerCardInfo(tempPlayerunique);
            if (keyPlayer != null)
            {

                newCard = new PLAYER_CARD();
                // The client's slot index is converted to the server's slot numbering before it
                // goes into the packet.
                newCard.m_nSlot = TeamManagingMain.GetPlayerServerSlotIndex(i);
                newCard.m_tBaseCard.m_nCode = keyPlayer.tableOriginCardInfo.index;
                newCard.m_tBaseCard.m_nUniqueID = tempPlayerunique;
                newCard.m_nCondition = (byte)keyPlayer.condition;
                newCard.m_nActivePotentialIdx = (byte)keyPlayer.activePotentialIndex;
                newCard.m_nExp = keyPlayer.exp;
                newCard.m_nLevel = (byte)keyPlayer.level;

                msg.m_Content.m_cNewKeyPlayerList.Add(newCard);
                // The card is looked up again only to read its name for the log; it is the same
                // unique ID that was just found above.
                logstring += string.Format("{0} [{1}] : {2},{3}({4}),{5},{6},{7},{8}\r\n", GameManager.Instance.GetMyPlayerCardInfo(newCard.m_tBaseCard.m_nUniqueID).tableOriginCardInfo.targetName, newCard.m_nSlot, newCard.m_tBaseCard.m_nUniqueID, newCard.m_tBaseCard.m_nCode, i, newCard.m_nCondition, newCard.m_nActivePotentialIdx, newCard.m_nExp, newCard.m_nLevel);

            }
            else
            {
                // This message has no line break, so it runs into the next log line.
                logstring += string.Format("Can't not found player {0}", tempPlayerunique);
            }

        }

        // 선택 해제된 애들은 해제해 줘야 한다

        logstring += "Out Card : \r\n";

        // Finds the cards that are leaving the deck. For each of the 12 saved deck slots, the
        // saved ID is compared with all 12 new IDs. If it matches none of them, it goes into
        // m_cOutList. Example: saved slots hold A..L, and the new array replaces L with M, so only
        // L is sent as out. A saved ID held in two slots is added twice.
        for (int i = 0; i < 12; ++i)
        {
            bool isLoop = false;
            // The -1 is always overwritten, because the inner loop runs 12 times and reads the
            // saved ID on every pass.
            long outPlayerID = -1;
            for (int j = 0; j < 12; ++j)
            {
                // The saved ID depends only on i; it is read again on each j.
                outPlayerID = TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotSavedID(i);

                if (outPlayerID == playerCardID[j])
                {
                    isLoop = true;
                }
            }



            if (!isLoop)
            {
                // The ID is sent as out whether or not GameManager knows the card; the lookup
                // below only affects the log.
                msg.m_Content.m_cOutList.Add(outPlayerID);

                GameManager.PlayerInfo outKeyPlayer = GameManager.Instance.GetMyPlayerCardInfo(outPlayerID);
                if (outKeyPlayer != null)
                {
                    logstring += string.Format("{0},{1}, \r\n", GameManager.Instance.GetMyPlayerCardInfo(outPlayerID).tableOriginCardInfo.targetName, outPlayerID);
                }
                else
                {
                    // An out card that GameManager doesn't know is printed as a bare ID.
                    Debug.Log(outPlayerID);
                }
            }
        }

        logstring += "\r\n";

        // The set-deck and manager set-deck indexes come from TeamManagingMain's pending values,
        // not from the arguments.
        msg.m_Content.m_nFormation = formationIndex;
        msg.m_Content.m_nManagerSetDeckIndex = TeamManagingMain.Instance.ChangeManagerSetDeck;
        msg.m_Content.m_nSetDeckIndex = TeamManagingMain.Instance.ChangeSetDeck;

        msg.m_Content.m_nTeamPower = teamPower;
        // The leader slot also goes through the server slot mapping, including the default -1 when
        // no leader change was passed.
        msg.m_Content.m_nChangeRepresentSlot = TeamManagingMain.GetPlayerServerSlotIndex(changeLeaderSlotIndex);
        msg.m_Content.m_nNewRepresentAvgAbility = changeLeaderAgvAbility;
        msg.m_Content.m_fOrganizationValue = organizationValue;

        // The packet is sent before the rest of the log is built, so the lines below only read
        // back fields that are already set.
        SendMessageToServer(msg, ChangePlayerResult, (int)PACKET_TYPE_CLIENT.CHANGE_PLAYER);
        logstring += string.Format("{0}{1}", "[m_nDeckNo] : ", msg.m_Content.m_nDeckNo + "\r\n");
        logstring += string.Format("{0}{1}", "[m_nFormation] : ", msg.m_Content.m_nFormation + "\r\n");
        logstring += string.Format("{0}{1}", "[m_nManagerSetDeckIndex] : ", msg.m_Content.m_nManagerSetDeckIndex + "\r\n");
        logstring += string.Format("{0}{1}", "[m_nSetDeckIndex] : ", msg.m_Content.m_nSetDeckIndex + "\r\n");
        logstring += string.Format("{0}{1}", "[m_nTeamPower] : ", msg.m_Content.m_nTeamPower + "\r\n");
        logstring += string.Format("{0}{1}", "[m_nChangeRepresentSlot] : ", msg.m_Content.m_nChangeRepresentSlot + "\r\n");
        logstring += string.Format("{0}{1}", "[m_nNewRepresentAvgAbility] : ", msg.m_Content.m_nNewRepresentAvgAbility + "\r\n");
        // Logs the argument rather than the packet field; both hold the same value.
        logstring += string.Format("{0}{1}", "[m_fOrganizationValue] : ", organizationValue + "\r\n");
        Debug.Log(logstring);

    }

    public void ChangePlayerResult(string resString)
    {
        // CheckResult returns null when the reply can't be used as a WebResChangePlayer, and that
        // case reports failure with -1.
        WebResChangePlayer msg = CheckResult<WebResChangePlayer>("ChangePlayerResult", resString, (int)PACKET_TYPE_CLIENT.CHANGE_PLAYER);

        if (msg == null)
        {
            ProcessCallBack(CallBackType.CHANGE_PLAYER, false, -1);
            return;
        }

        if (msg.m_nResult == WebResultBase.Success)
        {
            // The server's representative UID is taken as the authority, both for GameManager and
            // for TeamManagingMain's leader display.
            GameManager.Instance.representPlayerId.v = msg.nRepresentPlyerUid;
            TeamManagingMain.Instance.SetChangeLeader(msg.nRepresentPlyerUid);
            // The pending slot and sub-list edits are committed to local state only after the
            // server accepts them; a failed reply leaves them uncommitted.
            TeamManagingMain.Instance.SelectionPlayerScript.ApplySlotChange();
            TeamManagingMain.Instance.AllPlayerScript.ApplySubPlayerListChange();

            // The callback runs after all local state is updated, so the caller sees the new
            // lineup.
            ProcessCallBack(CallBackType.CHANGE_PLAYER, true, (int)GAME_RES_CODE.SUCCESS);

        }
        else if (msg.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.CHANGE_PLAYER, false, (int)GAME_RES_CODE.FAILED);
        }
    }

    //전술 변경
    //----------------------------------------------------------------------
    public void ChangeTeamStatRequest(CallBackFunc del, int formation, int setdeck, int managersetdeck,
                                     int shoes, int uniform, int maskcode, int teamPower = 0, int multiDeckIndex = 0,
                                     List<int> activeMultiSetDeckList = null)
    {
        var msg = new WebReqChangeTeamStat();

        // Stored before sending, like the other requests; a later CHANGE_TEAM_STAT request
        // replaces this delegate.
        callbackFuncs[(int)PACKET_TYPE_CLIENT.CHANGE_TEAM_STAT] = del;

        // A uniform or shoes code equal to the player's default deck code is sent as 0. Example:
        // default uniform 5 and uniform 5 sends 0, while uniform 6 sends 6.
        if (uniform == GameManager.Instance.myDefaultUniformDeckCode.v)
            uniform = 0;

        if (shoes == GameManager.Instance.myDefaultShoesDeckCode.v)
            shoes = 0;


        msg.m_Content.m_tTeamStatVar.m_nFormation = formation;
        msg.m_Content.m_tTeamStatVar.m_nSetDeck = setdeck;
        msg.m_Content.m_tTeamStatVar.m_nManagerSetDeck = managersetdeck;
        msg.m_Content.m_tTeamStatVar.m_nShoesCode = shoes;
        msg.m_Content.m_tTeamStatVar.m_nUniformCode = uniform;
        msg.m_Content.m_tTeamStatVar.m_nMaskCode = maskcode;
        msg.m_Content.m_tTeamStatVar.m_nTeamPower = teamPower;
        // Passing 0 selects the active deck from GameManager, so deck 0 is sent only when it is
        // the active deck. Any other value is used as given and cast to a byte.
        if (multiDeckIndex == 0) {
            msg.m_Content.m_DeckNo = (byte)GameManager.Instance.ActiveTeamCardDeckIndex;
        } else {
            msg.m_Content.m_DeckNo = (byte)multiDeckIndex;
        }

        // 전술 변경 시 사용하는 다중 세트덱 리스트(ActiveDeck 이만큼 받음)
        msg.m_Content.m_tTeamStatVar.m_MultiSetDeckList = new List<int>();

        // 만약, activeMultiSetDeckList 가 null 값일 경우, 따로 파리미터로 지정하지 않은 경우
        if (activeMultiSetDeckList == null) {
            // 이미 null 이 아니라면 이전에 넣은 덱을 활성덱에 참조 (세팅 비 바꾸다가 활성덱 바꿀시)
            if (GameManager.Instance.MyActiveMultiSetDeckCodeList == null) {
                // 값만 넣고 아직 안만든 경우 초기화
                GameManager.Instance.MyActiveMultiSetDeckCodeList = new List<int>();
            }
            // With no list argument, the stored active list is copied into the packet. Creating an
            // empty stored list first keeps AddRange from getting null, and it also leaves
            // GameManager holding that empty list afterward.
            msg.m_Content.m_tTeamStatVar.m_MultiSetDeckList.AddRange(GameManager.Instance.MyActiveMultiSetDeckCodeList);
        } else {
            // 그외에는 파라미터로 들어온 활성덱(변경되는 것은 바로서버로 보내고 저장은 활성덱 바꿀시)
            msg.m_Content.m_tTeamStatVar.m_MultiSetDeckList.AddRange(activeMultiSetDeckList);
        }

        // 로그 쓰기
        string addMultiSetDeckLog = "Log [WebReqChangeTeamStat]\r\n";
        addMultiSetDeckLog +="m_nFormation : "+ msg.m_Content.m_tTeamStatVar.m_nFormation+"\r\n";
        addMultiSetDeckLog +="m_nSetDeck : "+ msg.m_Content.m_tTeamStatVar.m_nSetDeck+"\r\n";
        addMultiSetDeckLog +="m_nManagerSetDeck : "+ msg.m_Content.m_tTeamStatVar.m_nManagerSetDeck+"\r\n";
        addMultiSetDeckLog +="m_nShoesCode  : "+ msg.m_Content.m_tTeamStatVar.m_nShoesCode+"\r\n";
        addMultiSetDeckLog +="m_nUniformCode  : "+ msg.m_Content.m_tTeamStatVar.m_nUniformCode+"\r\n";
        addMultiSetDeckLog +="m_nMaskCode  : "+ msg.m_Content.m_tTeamStatVar.m_nMaskCode+"\r\n";
        addMultiSetDeckLog +="m_nTeamPower  : "+ msg.m_Content.m_tTeamStatVar.m_nTeamPower+"\r\n";
        addMultiSetDeckLog +="m_DeckNo  : "+ msg.m_Content.m_DeckNo+"\r\n";
        addMultiSetDeckLog +="m_MultiSetDeckList : \n";
        // Each code is followed by a comma, including the last one.
        foreach(int addMultiSetDeckNum in msg.m_Content.m_tTeamStatVar.m_MultiSetDeckList){
            addMultiSetDeckLog += addMultiSetDeckNum + ",";
        }
        Debug.Log(addMultiSetDeckLog);
        // The packet is sent only after the whole log has been built.
        SendMessageToServer(msg, ChangeTeamStatResult, (int)PACKET_TYPE_CLIENT.CHANGE_TEAM_STAT);
    }

    public void ChangeTeamStatResult(string resString)
    {
        // An unparsable reply reports failure with -1, and local state is left unchanged.
        WebResChangeTeamStat msg = CheckResult<WebResChangeTeamStat>("ChangeTeamStatResult", resString, (int)PACKET_TYPE_CLIENT.CHANGE_TEAM_STAT);

        if (msg == null)
        {
            ProcessCallBack(CallBackType.CHANGE_TEAM_STAT, false, -1);
            return;
        }

        if (msg.m_nResult == WebResultBase.Success)
        {
            // Every value applied here is the server's echo from m_tTeamStatVar, not the values
            // the request sent.
            GameManager.Instance.SetUniformDeck(msg.m_tTeamStatVar.m_nUniformCode);
            GameManager.Instance.SetShoesDeck(msg.m_tTeamStatVar.m_nShoesCode);
            GameManager.Instance.SetSetDeck(msg.m_tTeamStatVar.m_nSetDeck);
            GameManager.Instance.SetManagerSetDeck(msg.m_tTeamStatVar.m_nManagerSetDeck);
            GameManager.Instance.SetFormationIndex(msg.m_tTeamStatVar.m_nFormation);
            // The count defaults to 1 and is replaced by the remaining count of the first mask
            // entry with the same code. Example: mask 7 not in m_cMaskList leads to SetMaskDeck(7,
            // 1); mask 7 with 4 remaining leads to SetMaskDeck(7, 4).
            int count = 1;
            for (int i = 0; i < GameManager.Instance.m_cMaskList.Count; i++) {
                if (GameManager.Instance.m_cMaskList[i].m_nCode == msg.m_tTeamStatVar.m_nMaskCode) {
                    count = GameManager.Instance.m_cMaskList[i].m_nRemainCount;
                    break;
                }
            }

            GameManager.Instance.SetMaskDeck(msg.m_tTeamStatVar.m_nMaskCode, count);
            // When the server sends no list, the stored list stays as it was. Building a new List
            // copies the elements, so the reply object and GameManager share no list.
            if (msg.m_tTeamStatVar.m_MultiSetDeckList != null) {
                // The server's list replaces the stored list.
                GameManager.Instance.MyActiveMultiSetDeckCodeList = new List<int>(msg.m_tTeamStatVar.m_MultiSetDeckList);
            }


            // The callback runs before the team power is applied below, so code inside it still
            // sees the previous team power in TeamManagingMain.
            ProcessCallBack(CallBackType.CHANGE_TEAM_STAT, true, (int)GAME_RES_CODE.SUCCESS);

            // TeamManagingMain is updated directly only in the TEAM_MANAGING scene. In other
            // scenes the value is kept in reserved_TeamManagingMain_ChangeDataResultTeamPower for
            // later use.
            if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING) {
                TeamManagingMain.Instance.SetChangeDataResultTeamPower(msg.m_tTeamStatVar.m_nTeamPower);
            } else {
                reserved_TeamManagingMain_ChangeDataResultTeamPower = msg.m_tTeamStatVar.m_nTeamPower;
            }

        }
        else if (msg.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.CHANGE_TEAM_STAT, false, (int)GAME_RES_CODE.FAILED);
        }
    }


    public void LoadPlayerCardLockRequest(CallBackFunc del)
    {
        // The request carries no content, only its packet type.
        var msg = new WebReq_LoadPlayerCardLockList();

        callbackFuncs[(int)PACKET_TYPE_CLIENT.LOAD_PLAYERCARDLOCKLIST] = del;
        SendMessageToServer(msg, LoadPlayerCardLockResult, (int)PACKET_TYPE_CLIENT.LOAD_PLAYERCARDLOCKLIST);
    }

    public void LoadPlayerCardLockResult(string resString)
    {
        WebRes_LoadPlayerCardLockList msg = CheckResult<WebRes_LoadPlayerCardLockList>("LoadPlayerCardLockResult", resString, (int)PACKET_TYPE_CLIENT.LOAD_PLAYERCARDLOCKLIST);

        if (msg == null)
        {
            ProcessCallBack(CallBackType.LOAD_PLAYERCARDLOCK, false, -1);
            return;
        }

        if (msg.m_nResult == WebResultBase.Success)
        {
            GameManager.PlayerInfo lockPlayerInfo;
            string logText = string.Empty;
            // Each UID is tried as a player card first and then as a manager card, only to name it
            // in the log. A UID that matches neither is left out of the log but still stored
            // below.
            foreach (long unique in msg.m_PlayerLockList)
            {
                lockPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(unique);
                if (lockPlayerInfo != null)
                {
                    logText += unique + ":" + lockPlayerInfo.tableOriginCardInfo.targetName + "\n";
                }
                else
                {
                    GameManager.ManagerInfo lockMangerInfo = GameManager.Instance.GetMyManagerCardInfo(unique);
                    if (lockMangerInfo != null)
                    {
                        logText += unique + ":" + lockMangerInfo.tableOriginCardInfo.name + "\n";
                    }
                }
            }
            Debug.Log(logText);

            // The server's UIDs are appended to whatever TeamManagingLockList already holds;
            // nothing here clears the list first.
            GameManager.Instance.TeamManagingLockList.AddRange(msg.m_PlayerLockList);
            ProcessCallBack(CallBackType.LOAD_PLAYERCARDLOCK, true, (int)GAME_RES_CODE.SUCCESS);

        }
        else if (msg.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.LOAD_PLAYERCARDLOCK, false, (int)GAME_RES_CODE.FAILED);
        }
    }

    /// <summary>
    /// Locks and releases travel in one packet, with locks first and then releases. Both lists must
    /// be non-null, because foreach over null throws.
    /// </summary>
    public void SavePlayerCardLockRequest(CallBackFunc del, List<long> lockList, List<long> releaseList)
    {
        var msg = new WebReq_SavePlayerCardLockList();

        callbackFuncs[(int)PACKET_TYPE_CLIENT.SAVE_PLAYERCARDLOCKLIST] = del;

        #region CS_LOG

        string logstring = "잠금\r\n";

        #endregion

        PLAYERCARD_LOCKLIST tempPlayerLock;

        foreach (long lockuid in lockList)
        {
            tempPlayerLock = new PLAYERCARD_LOCKLIST();
            // isLock is 1 for a lock and 0 for a release; the server tells the two apart only by
            // this flag.
            tempPlayerLock.isLock = 1;
            tempPlayerLock.playerCardUid = lockuid;
            msg.m_Content.m_PlayerCardLockList.Add(tempPlayerLock);

            #region CS_LOG
            // The player-then-manager lookup only names the UID in the log. A UID the client
            // doesn't own is still sent.
            GameManager.PlayerInfo lockPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(lockuid);
            if (lockPlayerInfo != null)
            {
                logstring += "선수 : " + lockuid + "," + lockPlayerInfo.tableOriginCardInfo.targetName + "\r\n";
            }
            else
            {
                GameManager.ManagerInfo lockManagerInfo = GameManager.Instance.GetMyManagerCardInfo(lockuid);
                if (lockManagerInfo != null)
                {
                    logstring += "감독 : " + lockuid + "," + lockManagerInfo.tableOriginCardInfo.name + "\r\n";
                }
            }
            #endregion
        }

        Debug.Log(logstring);

        // The string is reset so the release entries appear in a separate log message.
        logstring = "풀림\r\n";

        foreach (long releaseuid in releaseList)
        {
            tempPlayerLock = new PLAYERCARD_LOCKLIST();
            // The release entries follow the same steps as the locks above, with the flag set to
            // 0.
            tempPlayerLock.isLock = 0;
            tempPlayerLock.playerCardUid = releaseuid;
            msg.m_Content.m_PlayerCardLockList.Add(tempPlayerLock);

            #region CS_LOG
            GameManager.PlayerInfo lockPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(releaseuid);
            if (lockPlayerInfo != null)
            {
                logstring += "선수 : " + releaseuid + "," + lockPlayerInfo.tableOriginCardInfo.targetName + "\r\n";
            }
            else
            {
                GameManager.ManagerInfo lockManagerInfo = GameManager.Instance.GetMyManagerCardInfo(releaseuid);
                if (lockManagerInfo != null)
                {
                    logstring += "감독 : " + releaseuid + "," + lockManagerInfo.tableOriginCardInfo.name + "\r\n";
                }
            }
            #endregion
        }

        Debug.Log(logstring);

        SendMessageToServer(msg, SavePlayerCardLockResult, (int)PACKET_TYPE_CLIENT.SAVE_PLAYERCARDLOCKLIST);
    }

    public void SavePlayerCardLockResult(string resString)
    {
        // This handler changes no local lock state; it only reports the result to the stored
        // delegate.
        WebRes_SavePlayerCardLockList msg = CheckResult<WebRes_SavePlayerCardLockList>("SavePlayerCardLockResult", resString, (int)PACKET_TYPE_CLIENT.SAVE_PLAYERCARDLOCKLIST);

        if (msg == null)
        {
            ProcessCallBack(CallBackType.SAVE_PLAYERCARDLOCK, false, -1);
            return;
        }

        if (msg.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.SAVE_PLAYERCARDLOCK, true, (int)GAME_RES_CODE.SUCCESS);

        }
        else if (msg.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.SAVE_PLAYERCARDLOCK, false, (int)GAME_RES_CODE.FAILED);
        }
    }

    public void SelectPlayerRecordRequest(CallBackFunc del, long uniqueID)
    {
        var msg = new WebReqSelectPlayerRecord();

        callbackFuncs[(int)PACKET_TYPE_CLIENT.SELECT_PLAYER_RECORD] = del;

        // Only the unique ID is sent; the reply carries the record together with its card
        // identity.
        msg.m_Content.m_nPlayerUniqueID = uniqueID;
        SendMessageToServer(msg, SelectPlayerRecordResult, (int)PACKET_TYPE_CLIENT.SELECT_PLAYER_RECORD);
    }

    public void SelectPlayerRecordResult(string resString)
    {
        WebResSelectPlayerRecord msg = CheckResult<WebResSelectPlayerRecord>("SelectPlayerRecordResult", resString, (int)PACKET_TYPE_CLIENT.SELECT_PLAYER_RECORD);

        if (msg == null)
        {
            ProcessCallBack(CallBackType.SELECT_PLAYER_RECORD, false, -1);
            return;
        }

        if (msg.m_nResult == WebResultBase.Success)
        {
            // The card is looked up by the unique ID in the reply, not by the ID that was
            // requested.
            GameManager.PlayerInfo selectedPlayer = GameManager.Instance.GetMyPlayerCardInfo(msg.m_cPlayerRecord.m_tBaseCard.m_nUniqueID);

            // The nine cumulative record fields are overwritten with the server's totals. If the
            // card isn't owned locally nothing is stored, but the callback still reports success.
            if (selectedPlayer != null)
            {
                selectedPlayer.record_total_assist = msg.m_cPlayerRecord.m_tRecord.m_nAssist;
                selectedPlayer.record_total_cum_rating = msg.m_cPlayerRecord.m_tRecord.m_fCumRating;
                selectedPlayer.record_total_goal = msg.m_cPlayerRecord.m_tRecord.m_nGoal;
                selectedPlayer.record_total_mvp = msg.m_cPlayerRecord.m_tRecord.m_nMVP;
                selectedPlayer.record_total_pass_count = msg.m_cPlayerRecord.m_tRecord.m_nPassCount;
                selectedPlayer.record_total_pass_success = msg.m_cPlayerRecord.m_tRecord.m_nPassSuccessCount;
                selectedPlayer.record_total_playe_count = msg.m_cPlayerRecord.m_tRecord.m_nPlayCount;
                selectedPlayer.record_total_saving = msg.m_cPlayerRecord.m_tRecord.m_nSaving;
                selectedPlayer.record_total_defense_success = msg.m_cPlayerRecord.m_tRecord.m_nDefenseSuccess;
            }

            ProcessCallBack(CallBackType.SELECT_PLAYER_RECORD, true, (int)GAME_RES_CODE.SUCCESS);

        }
        else if (msg.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.SELECT_PLAYER_RECORD, false, (int)GAME_RES_CODE.FAILED);
        }
    }

    public void PlayerCardPlusLevelUpRequest(CallBackFunc del, long cardID, int deckNo, int plusCardCode, int plusPoint, int teamPower)
    {
        var msg = new WebReqPlusLevelUpPlayer();

        callbackFuncs[(int)PACKET_TYPE_CLIENT.PLAYER_PLUSLEVELUP] = del;

        // The card's current exp, level, plus abilities and try count are read from local state
        // and sent with the request.
        var plusLevelPlayer = GameManager.Instance.GetMyPlayerCardInfo(cardID);

        // When the card isn't owned, none of the content fields are filled, and the packet is sent
        // with its default values.
        if (plusLevelPlayer != null)
        {
            msg.m_Content.m_tBaseCard.m_nUniqueID = cardID;
            msg.m_Content.m_tBaseCard.m_nCode = plusLevelPlayer.tableOriginCardInfo.index;
            msg.m_Content.m_DeckNo = (byte)deckNo;
            msg.m_Content.m_PlusCardCode = plusCardCode;
            msg.m_Content.m_nExp = plusLevelPlayer.exp;
            msg.m_Content.m_nLevel = plusLevelPlayer.level;
            msg.m_Content.m_nTeamPower = teamPower;
            // Each plus ability is cast to a byte, keeping its low 8 bits. Strength in the packet
            // is filled from the local stamina value.
            msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nCatch = (byte)plusLevelPlayer.plus_add_catch_ability.v;
            msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nDefense = (byte)plusLevelPlayer.plus_add_defensive_ability.v;
            msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nDribble = (byte)plusLevelPlayer.plus_add_dribble_ability.v;
            msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nPass = (byte)plusLevelPlayer.plus_add_passing_ability.v;
            msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nShoot = (byte)plusLevelPlayer.plus_add_shoot_ability.v;
            msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nSpeed = (byte)plusLevelPlayer.plus_add_speed_ability.v;
            msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nStrength = (byte)plusLevelPlayer.plus_add_stamina_ability.v;
            msg.m_Content.m_tCurrPlusAbility.m_nTryCount = (byte)plusLevelPlayer.plusLevelupTryCount;
            msg.m_Content.m_tCurrPlusAbility.m_nUniqueID = cardID;
        }

        #region CS_LOG
        string logstring = "[WebReqPlusLevelUpPlayer]\r\n";
        logstring += "m_nUniqueID : " + cardID + "\r\n";
        logstring += "m_nCode : " + msg.m_Content.m_tBaseCard.m_nCode + "\r\n";
        logstring += "m_DeckNo : " + deckNo + "\r\n";
        logstring += "PlusCardCode : " + plusCardCode + "\r\n";
        logstring += "m_nExp : " + msg.m_Content.m_nExp + "\r\n";
        logstring += "m_nLevel : " + msg.m_Content.m_nLevel + "\r\n";
        logstring += "m_nCatch : " + msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nCatch + "\r\n";
        logstring += "m_nDefense : " + msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nDefense + "\r\n";
        logstring += "m_nDribble : " + msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nDribble + "\r\n";
        logstring += "m_nPass : " + msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nPass + "\r\n";
        logstring += "m_nShoot : " + msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nShoot + "\r\n";
        logstring += "m_nSpeed : " + msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nSpeed + "\r\n";
        logstring += "m_nStrength : " + msg.m_Content.m_tCurrPlusAbility.m_tAddAbility.m_nStrength + "\r\n";
        logstring += "m_nTryCount : " + msg.m_Content.m_tCurrPlusAbility.m_nTryCount + "\r\n";
        logstring += "m_nUniqueID : " + msg.m_Content.m_tCurrPlusAbility.m_nUniqueID + "\r\n";
        Debug.Log(logstring);
        #endregion

        // The result handler below uses the unique ID in the reply to find the card to update.
        SendMessageToServer(msg, PlayerCardPlusLevelUpResult, (int)PACKET_TYPE_CLIENT.PLAYER_PLUSLEVELUP);
    }

    public void PlayerCardPlusLevelUpResult(string resString)
    {
        WebResPlusLevelUpPlayer msg = CheckResult<WebResPlusLevelUpPlayer>("PlayerCardPlusLevelUpResult", resString, (int)PACKET_TYPE_CLIENT.PLAYER_PLUSLEVELUP);

        if (msg == null)
        {
            ProcessCallBack(CallBackType.PLAYER_PLUSLEVELUP, false, -1);
            return;
        }

        if (msg.m_nResult == WebResultBase.Success)
        {
            // The card to update comes from the unique ID inside the reply's plus-ability block.
            GameManager.PlayerInfo updatePlusLevelPlayer = GameManager.Instance.GetMyPlayerCardInfo(msg.m_tPlusAbilityPoint.m_nUniqueID);

            if (updatePlusLevelPlayer != null)
            {
                // Gold, cash, social count and whistle count are replaced with the server's final
                // totals, but only when the card was found; otherwise these totals stay unchanged.
                GameManager.Instance.myGold.v = msg.m_nFinalGold;
                GameManager.Instance.myCash.v = msg.m_nFinalCash;
                GameManager.Instance.mySocialCount.v = msg.m_nFinalSocialCount;
                GameManager.Instance.myWhistleCount.v = msg.m_nFinalBallCount;
                // Each total add ability is the base point plus the plus point. Example: base
                // shoot 10 and plus shoot 3 give add_shoot_ability 13 and plus_add_shoot_ability
                // 3. Strength in the reply maps to the local stamina fields.
                updatePlusLevelPlayer.add_shoot_ability.v = msg.m_tAbilityPoint.m_nShoot + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot;
                updatePlusLevelPlayer.add_dribble_ability.v = msg.m_tAbilityPoint.m_nDribble + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble;
                updatePlusLevelPlayer.add_defensive_ability.v = msg.m_tAbilityPoint.m_nDefense + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense;
                updatePlusLevelPlayer.add_passing_ability.v = msg.m_tAbilityPoint.m_nPass + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nPass;
                updatePlusLevelPlayer.add_speed_ability.v = msg.m_tAbilityPoint.m_nSpeed + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed;
                updatePlusLevelPlayer.add_catch_ability.v = msg.m_tAbilityPoint.m_nCatch + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch;
                updatePlusLevelPlayer.add_stamina_ability.v = msg.m_tAbilityPoint.m_nStrength + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength;
                updatePlusLevelPlayer.plus_add_shoot_ability.v = msg.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot;
                updatePlusLevelPlayer.plus_add_dribble_ability.v = msg.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble;
                updatePlusLevelPlayer.plus_add_defensive_ability.v = msg.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense;
                updatePlusLevelPlayer.plus_add_passing_ability.v = msg.m_tPlusAbilityPoint.m_tAddAbility.m_nPass;
                updatePlusLevelPlayer.plus_add_speed_ability.v = msg.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed;
                updatePlusLevelPlayer.plus_add_catch_ability.v = msg.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch;
                updatePlusLevelPlayer.plus_add_stamina_ability.v = msg.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength;
                updatePlusLevelPlayer.plusLevelupTryCount = msg.m_tPlusAbilityPoint.m_nTryCount;
                updatePlusLevelPlayer.exp = msg.m_nExp;
                updatePlusLevelPlayer.level = msg.m_nLevel;
                // plusPoint is the sum of all seven plus values. Example: shoot 3, dribble 0,
                // defense 2, pass 0, speed 1, catch 0 and strength 0 give 6.
                updatePlusLevelPlayer.plusPoint = msg.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nPass + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch + msg.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength;
            }


            // E_PlusLevelupFail still counts as a successful request, because the state above has
            // already been applied. It reports true with -1 so the caller can tell a failed
            // upgrade roll apart from an upgrade that succeeded.
            if (msg.m_nResKey == ResInfo.E_PlusLevelupFail)
            {
                ProcessCallBack(CallBackType.PLAYER_PLUSLEVELUP, true, -1);

            }
            else
            {
                ProcessCallBack(CallBackType.PLAYER_PLUSLEVELUP, true, (int)GAME_RES_CODE.SUCCESS);
            }
        }
        else if (msg.m_nResult == WebResultBase.Fail)
        {
            // Only a Fail result reports false with FAILED, and in that case no local state is
            // touched.
            ProcessCallBack(CallBackType.PLAYER_PLUSLEVELUP, false, (int)GAME_RES_CODE.FAILED);
        }
    }


    public void InitLevelUpPlayerRequest(CallBackFunc del, long cardID, int cardCode, int deckNo, int slotNo, int initCardItemCode, int teamPower)
    {
        // Unlike the plus-level-up request, every field comes straight from the arguments, with no
        // lookup in GameManager.
        var msg = new WebReqLevelInitialize();
        callbackFuncs[(int)PACKET_TYPE_CLIENT.PLAYER_INITLEVEL] = del;

        // The deck number is cast to a byte, keeping its low 8 bits.
        msg.m_Content.m_nDeckNo = (byte)deckNo;
        msg.m_Content.m_tBaseCard.m_nCode = cardCode;
        msg.m_Content.m_tBaseCard.m_nUniqueID = cardID;
        // The slot is sent as given, with no server slot conversion like the one in
        // ChangePlayerRequest.
        msg.m_Content.m_nSlot = slotNo;
        msg.m_Content.m_nUseItemCode = initCardItemCode;
        msg.m_Content.m_nTeamPower = teamPower;

        #region CS_LOG
        string logstring = "[WebReqLevelInitialize]\r\n";
        logstring += "m_nDeckNo : " + msg.m_Content.m_nDeckNo + "\r\n";
        logstring += "m_nCode : " + msg.m_Content.m_tBaseCard.m_nCode + "\r\n";
        logstring += "m_nUniqueID : " + msg.m_Content.m_tBaseCard.m_nUniqueID + "\r\n";
        logstring += "m_nSlot : " + msg.m_Content.m_nSlot + "\r\n";
        logstring += "m_nUseItemCode : " + msg.m_Content.m_nUseItemCode + "\r\n";
        logstring += "m_nTeamPower : " + msg.m_Content.m_nTeamPower + "\r\n";
        Debug.Log(logstring);
        #endregion

        // The reply is passed to InitLevelUpPlayerResult, and the delegate stored under
        // PLAYER_INITLEVEL above waits for it.
        SendMessageToServer(msg, InitLevelUpPlayerResult, (int)PACKET_TYPE_CLIENT.PLAYER_INITLEVEL);
    }
}
