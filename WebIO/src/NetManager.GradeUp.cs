/*
 * Sends player-card progression requests to the server and applies each reply to the client's game
 * state: plus-level reset, team power updates, master and normal grade-up, and card combining.
 * Each operation is a request/result pair. The request first stores the caller's delegate in the
 * shared callbackFuncs array under that operation's CallBackType slot, then builds the request and
 * sends it with SendMessageToServer, naming the matching result method. The result method parses
 * the reply through CheckResult and then reports through ProcessCallBack: true with 1 on success,
 * false with -1 when parsing yields null, and false with -100 on Fail. On success, the result
 * methods copy the server's values into GameManager.Instance (currencies and PlayerInfo entries).
 */
using UnityEngine;
using System.Collections.Generic;
using PacketLib;
using ChatProtocol;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.WebRes;
using GSFConnector;
using GSFConnectorCS;

public partial class NetManager : MonoBehaviour {

    #region leveUp
    /// <summary>
    /// Handles the level-up reset reply. It has no paired request method here, but it still reports
    /// through the PLAYER_INITLEVELUP callback slot.
    /// </summary>
    public void InitLevelUpPlayerResult(string resString)
    {
        // CheckResult takes the method name, the raw response and the callback slot, and returns
        // the parsed reply or null. Only a null return counts as a parse or transport failure
        // here.
        var result = CheckResult<WebResLevelInitialize>("InitLevelUpPlayerResult", resString, (int)CallBackType.PLAYER_INITLEVELUP);

        // On null, the caller gets false with -1 and no card data is touched.
        if (result == null)
        {
            ProcessCallBack(CallBackType.PLAYER_INITLEVELUP, false, -1);
            return;
        }

        // Only Success and Fail reach ProcessCallBack. Any other m_nResult value falls through
        // both branches.
        if (result.m_nResult == WebResultBase.Success)
        {
            // The card is looked up by the unique ID from the reply. If it is not in the local
            // card list, the stats update is skipped but success is still reported.
            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(result.m_nUniqueID);
            if (playerInfo != null)
            {
                playerInfo.level = result.m_nLevel;
                playerInfo.exp = result.m_nExp;

                // Each add_* field stores the base ability point plus the plus-level bonus. For
                // example, a base catch of 5 and a bonus of 3 store 8.
                // MasterPlayerCardGradeUpRequest depends on this sum and subtracts the bonus back
                // out.
                playerInfo.add_catch_ability.v = result.m_tAbilityPoint.m_nCatch + result.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch;
                playerInfo.add_defensive_ability.v = result.m_tAbilityPoint.m_nDefense + result.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense;
                playerInfo.add_dribble_ability.v = result.m_tAbilityPoint.m_nDribble + result.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble;
                playerInfo.add_passing_ability.v = result.m_tAbilityPoint.m_nPass + result.m_tPlusAbilityPoint.m_tAddAbility.m_nPass;
                playerInfo.add_shoot_ability.v = result.m_tAbilityPoint.m_nShoot + result.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot;
                playerInfo.add_speed_ability.v = result.m_tAbilityPoint.m_nSpeed + result.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed;
                playerInfo.add_stamina_ability.v = result.m_tAbilityPoint.m_nStrength + result.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength;

                // The plus_add_* fields keep the bonus alone, so that add_* minus plus_add_* gives
                // the base value again (8 - 3 = 5 in the example above).
                playerInfo.plus_add_catch_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch;
                playerInfo.plus_add_defensive_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense;
                playerInfo.plus_add_dribble_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble;
                playerInfo.plus_add_passing_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nPass;
                playerInfo.plus_add_shoot_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot;
                playerInfo.plus_add_speed_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed;
                playerInfo.plus_add_stamina_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength;
            }
            // Success is reported with 1 after the card fields are written, so the callback
            // already sees the new level, exp and abilities.
            ProcessCallBack(CallBackType.PLAYER_INITLEVELUP, true, 1);
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            // A server Fail is reported as -100, which callers can tell apart from the -1 parse
            // failure.
            ProcessCallBack(CallBackType.PLAYER_INITLEVELUP, false, -100);
        }
    }
    #endregion

    #region PlusLevelUpPLayer
    /// <summary>
    /// Asks the server to reset a card's plus level, using a plus-reset item code. The deck number
    /// and team power travel with the request.
    /// </summary>
    public void InitPlusLevelUpPlayerRequest(CallBackFunc del, long cardID, int cardCode, int deckNo, int initPlusCardItemCode, int teamPower)
    {
        WebReqInitPlusLevelUpPlayer data = new WebReqInitPlusLevelUpPlayer();                                

        // The delegate must be stored before sending, because InitPlusLevelUpPlayerResult hands
        // its outcome to ProcessCallBack through this same slot. A second request before the reply
        // replaces the earlier delegate.
        callbackFuncs[(int)CallBackType.PLAYER_INITPLUSLEVELUP] = del;
        
        // The deck number is narrowed to a byte, so only 0–255 survive the cast.
        data.m_Content.m_DeckNo = (byte)deckNo;
        data.m_Content.m_tBaseCard.m_nCode = cardCode;
        data.m_Content.m_tBaseCard.m_nUniqueID = cardID;
        data.m_Content.m_InitPlusCardCode = initPlusCardItemCode;
        data.m_Content.m_nTeamPower = teamPower;

        // The log text is built from the already filled request fields, so it shows the values
        // exactly as sent, including the byte-cast deck number.
        string log = "[WebReqInitPlusLevelUpPlayer]\r\n";
        log += "m_DeckNo : " + data.m_Content.m_DeckNo + "\r\n";
        log += "m_nCode : " + data.m_Content.m_tBaseCard.m_nCode + "\r\n";
        log += "m_nUniqueID : " + data.m_Content.m_tBaseCard.m_nUniqueID + "\r\n";
        log += "m_InitPlusCardCode : " + data.m_Content.m_InitPlusCardCode + "\r\n";
        log += "m_nTeamPower : " + data.m_Content.m_nTeamPower + "\r\n";

        Debug.Log(log);

        // InitPlusLevelUpPlayerResult is passed as the reply handler, and the same callback slot
        // index is passed along with it.
        SendMessageToServer(data, InitPlusLevelUpPlayerResult, (int)CallBackType.PLAYER_INITPLUSLEVELUP);
    }

    /// <summary>
    /// Applies the plus-level reset reply: currencies are replaced with the server's final totals,
    /// and the card's plus state and abilities are rewritten.
    /// </summary>
    public void InitPlusLevelUpPlayerResult(string resString)
    {
        var result = CheckResult<ChaGuPacketLib.WebResInitPlusLevelUpPlayer>("InitPlusLevelUpPlayerResult", resString, (int)CallBackType.PLAYER_INITPLUSLEVELUP);

        if (result == null)
        {
            ProcessCallBack(CallBackType.PLAYER_INITPLUSLEVELUP, false, -1);
            return;
        }

        // Inside Success, the code checks m_nResKey before changing any state.
        if (result.m_nResult == WebResultBase.Success)
        {
            // 서버에서 리턴받은 데이터로 캐릭터 카드의 +레벨업을 초기화시킨다.
            // 서버에서 리턴받은 데이터로 클라이언트 리소스 나 재화량을 업데이트 시켜준다.

            if (result.m_nResKey == ResInfo.E_CheckPlusLevelTryCount)
            {
                // When the reply key is E_CheckPlusLevelTryCount, the caller gets false with 1 and
                // nothing local changes. The pair false/1 sets this case apart from both -1 and
                // -100.
                ProcessCallBack(CallBackType.PLAYER_INITPLUSLEVELUP, false, 1);
                return;
            }
            
            // The server's final totals overwrite the local values rather than being added to
            // them. The whistle count takes m_nFinalBallCount.
            GameManager.Instance.myGold.v = result.m_nFinalGold;
            GameManager.Instance.myCash.v = result.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;

            // If the card is not found locally, the currencies above are still updated and success
            // is still reported.
            GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(result.m_nUniqueID);
            if (playerInfo != null)
            {
                // Clearing plusPoint and plusLevelupTryCount puts the card back to no plus
                // progress on the client, matching the reset.
                playerInfo.plusPoint = 0;
                playerInfo.plusLevelupTryCount = 0;

                // As in InitLevelUpPlayerResult, add_* is base plus bonus and plus_add_* is the
                // bonus alone, so the same subtraction keeps working after a reset.
                playerInfo.add_catch_ability.v = result.m_tAbilityPoint.m_nCatch + result.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch;
                playerInfo.add_defensive_ability.v = result.m_tAbilityPoint.m_nDefense + result.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense;
                playerInfo.add_dribble_ability.v = result.m_tAbilityPoint.m_nDribble + result.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble;
                playerInfo.add_passing_ability.v = result.m_tAbilityPoint.m_nPass + result.m_tPlusAbilityPoint.m_tAddAbility.m_nPass;
                playerInfo.add_shoot_ability.v = result.m_tAbilityPoint.m_nShoot + result.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot;
                playerInfo.add_speed_ability.v = result.m_tAbilityPoint.m_nSpeed + result.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed;
                playerInfo.add_stamina_ability.v = result.m_tAbilityPoint.m_nStrength + result.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength;

                playerInfo.plus_add_catch_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nCatch;
                playerInfo.plus_add_defensive_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nDefense;
                playerInfo.plus_add_dribble_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nDribble;
                playerInfo.plus_add_passing_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nPass;
                playerInfo.plus_add_shoot_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nShoot;
                playerInfo.plus_add_speed_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nSpeed;
                playerInfo.plus_add_stamina_ability.v = result.m_tPlusAbilityPoint.m_tAddAbility.m_nStrength;
            }

            ProcessCallBack(CallBackType.PLAYER_INITPLUSLEVELUP, true, 1);
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.PLAYER_INITPLUSLEVELUP, false, -100);
        }
    }
    #endregion
    #region TeamPower
   
    /// <summary>
    /// Sends the team power computed by the client for one multi-deck slot. The reply carries no
    /// data that is applied locally.
    /// </summary>
    public void UpdateTeamPowerRequest(CallBackFunc del, int teamPower, int multiDeckSlotIndex)
    {
        WebReqUpdateTeamPower data = new WebReqUpdateTeamPower();
        // The delegate is stored in the UPDATE_TEAMPOWER slot before sending, so
        // UpdateTeamPowerResult can reach it.
        callbackFuncs[(int)CallBackType.UPDATE_TEAMPOWER] = del;        
        data.m_Content.m_nTeamPower = teamPower;
        // The slot index is narrowed to a byte for the request's deck number field.
        data.m_Content.m_nDeckNo = (byte)multiDeckSlotIndex;
        string log = "[WebReqUpdateTeamPower]\r\n";
        log += "m_nTeamPower : " + data.m_Content.m_nTeamPower + "\r\n";
        log += "m_nDeckNo : " + data.m_Content.m_nDeckNo + "\r\n";
        Debug.Log(log);
     
        // UpdateTeamPowerResult receives the raw response string for this request.
        SendMessageToServer(data, UpdateTeamPowerResult, (int)CallBackType.UPDATE_TEAMPOWER);
    }

    /// <summary>
    /// Reports only the outcome. On success it changes no local state and reports true with 1.
    /// </summary>
    public void UpdateTeamPowerResult(string resString)
    {
        var result = CheckResult<WebResUpdateTeamPower>("UpdateTeamPowerResult", resString, (int)CallBackType.UPDATE_TEAMPOWER);
        if (result == null)
        {
            ProcessCallBack(CallBackType.UPDATE_TEAMPOWER, false, -1);
            return;
        }
        // Success and Fail map to 1 and -100 in the same way as in the other handlers.
        if (result.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.UPDATE_TEAMPOWER, true, 1);
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.UPDATE_TEAMPOWER, false, -100);
        }
    }
    #endregion



    #region grade up
    /// <summary>
    /// Builds a master grade-up request from the local copy of the target card, a list of material
    /// card IDs and exactly two grade-up item codes. materialItemCardCode needs at least two
    /// entries, or indexing [1] throws.
    /// </summary>
    public void MasterPlayerCardGradeUpRequest(CallBackFunc del, long playerCardID, int deckNo, int teamPower, long[] materialPlayerCardList, int[] materialItemCardCode)
    {
        WebReqMasterGradeUpPlayer data = new WebReqMasterGradeUpPlayer();

        // The slot is assigned even when the target lookup below fails. In that case nothing is
        // sent and this delegate is not invoked from here.
        callbackFuncs[(int)CallBackType.MASTER_GRADEUP] = del;

        // All request data comes from the local PlayerInfo. A null result skips the whole build
        // and send.
        GameManager.PlayerInfo targetCardInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID);
        if (targetCardInfo != null)
        {
            data.m_Content.m_tTarGetCard.m_nCode = targetCardInfo.tableOriginCardInfo.index;
            data.m_Content.m_tTarGetCard.m_nUniqueID = playerCardID;
            data.m_Content.m_nTarGetCardLevel = (byte)targetCardInfo.level;
            // The base ability sent is the local add_* minus plus_add_*. For example, a stored 8
            // minus a bonus of 3 sends 5. The byte cast keeps only the low 8 bits of the
            // difference.
            data.m_Content.m_tTarGetCardAbility.m_nCatch = (byte)(targetCardInfo.add_catch_ability.v - targetCardInfo.plus_add_catch_ability.v);
            data.m_Content.m_tTarGetCardAbility.m_nDefense = (byte)(targetCardInfo.add_defensive_ability.v - targetCardInfo.plus_add_defensive_ability.v);
            data.m_Content.m_tTarGetCardAbility.m_nDribble = (byte)(targetCardInfo.add_dribble_ability.v - targetCardInfo.plus_add_dribble_ability.v);
            data.m_Content.m_tTarGetCardAbility.m_nPass = (byte)(targetCardInfo.add_passing_ability.v - targetCardInfo.plus_add_passing_ability.v);
            data.m_Content.m_tTarGetCardAbility.m_nShoot = (byte)(targetCardInfo.add_shoot_ability.v - targetCardInfo.plus_add_shoot_ability.v);
            data.m_Content.m_tTarGetCardAbility.m_nSpeed = (byte)(targetCardInfo.add_speed_ability.v - targetCardInfo.plus_add_speed_ability.v);
            data.m_Content.m_tTarGetCardAbility.m_nStrength = (byte)(targetCardInfo.add_stamina_ability.v - targetCardInfo.plus_add_stamina_ability.v);

            // The plus bonus is sent separately, so the server receives base and bonus as two
            // parts instead of the combined value.
            data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nCatch = (byte)targetCardInfo.plus_add_catch_ability.v;
            data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nDefense = (byte)targetCardInfo.plus_add_defensive_ability.v;
            data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nDribble = (byte)targetCardInfo.plus_add_dribble_ability.v;
            data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nPass = (byte)targetCardInfo.plus_add_passing_ability.v;
            data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nShoot = (byte)targetCardInfo.plus_add_shoot_ability.v;
            data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nSpeed = (byte)targetCardInfo.plus_add_speed_ability.v;
            data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nStrength = (byte)targetCardInfo.plus_add_stamina_ability.v;
            
            data.m_Content.m_nTeamPower = teamPower;           
            data.m_Content.m_DeckNo = (byte)deckNo;
            // Collects the material IDs for the log line. Only cards found locally are added to
            // the request.
            string materialPlayerCardListStr = string.Empty;
            for (int i = 0; i < materialPlayerCardList.Length; ++i)
            {
                GameManager.PlayerInfo materialCardInfo = GameManager.Instance.GetMyPlayerCardInfo(materialPlayerCardList[i]);
                // A material ID with no local PlayerInfo is skipped without error, so the request
                // can hold fewer materials than were passed in.
                if (materialCardInfo != null)
                {
                    MATERIAL_CARD materialCard = new MATERIAL_CARD();
                    materialCard.m_nLevel = (byte)materialCardInfo.level;
                    materialCard.m_tBaseCard.m_nUniqueID = materialPlayerCardList[i];
                    materialCard.m_tBaseCard.m_nCode = materialCardInfo.tableOriginCardInfo.index;
                    data.m_Content.m_cMaterialCardList.Add(materialCard);
                    materialPlayerCardListStr += "m_cMaterialList : " + materialCard.m_tBaseCard.m_nUniqueID + "\n";
                }
            }
            // A new list replaces whatever m_cGradeupItemCode held. It always holds exactly the
            // first two item codes.
            data.m_Content.m_cGradeupItemCode = new List<int>();
            data.m_Content.m_cGradeupItemCode.Add(materialItemCardCode[0]);
            data.m_Content.m_cGradeupItemCode.Add(materialItemCardCode[1]);

            // Log-only text. It is not part of the request and repeats the filled fields for
            // debugging.
            string log = "[WebReqMasterGradeUpPlayer]\n";
            log += "m_nCode : " + data.m_Content.m_tTarGetCard.m_nCode + "\n";
            log += "m_nUniqueID : " + data.m_Content.m_tTarGetCard.m_nUniqueID + "\n";
            log += "m_nLevel : " + data.m_Content.m_nTarGetCardLevel + "\n";
            log += "m_tAbilityPoint.m_nCatch : " + data.m_Content.m_tTarGetCardAbility.m_nCatch + "\n";
            log += "m_tAbilityPoint.m_nDefense : " + data.m_Content.m_tTarGetCardAbility.m_nDefense + "\n";
            log += "m_tAbilityPoint.m_nDribble : " + data.m_Content.m_tTarGetCardAbility.m_nDribble + "\n";
            log += "m_tAbilityPoint.m_nPass : " + data.m_Content.m_tTarGetCardAbility.m_nPass + "\n";
            log += "m_tAbilityPoint.m_nShoot : " + data.m_Content.m_tTarGetCardAbility.m_nShoot + "\n";
            log += "m_tAbilityPoint.m_nSpeed : " + data.m_Content.m_tTarGetCardAbility.m_nSpeed + "\n";
            log += "m_tAbilityPoint.m_nStrength : " + data.m_Content.m_tTarGetCardAbility.m_nStrength + "\n";

            log += "m_tCurrPlusAbility.m_tAddAbility.m_nCatch " + data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nCatch + "\n";
            log += "m_tCurrPlusAbility.m_tAddAbility.m_nDefense " + data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nDefense + "\n";
            log += "m_tCurrPlusAbility.m_tAddAbility.m_nDribble " + data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nDribble + "\n";
            log += "m_tCurrPlusAbility.m_tAddAbility.m_nPass " + data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nPass + "\n";
            log += "m_tCurrPlusAbility.m_tAddAbility.m_nShoot " + data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nShoot + "\n";
            log += "m_tCurrPlusAbility.m_tAddAbility.m_nSpeed " + data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nSpeed + "\n";
            log += "m_tCurrPlusAbility.m_tAddAbility.m_nStrength " + data.m_Content.m_tTarGetCardPlusAbility.m_tAddAbility.m_nStrength + "\n";

            log += "m_nTeamPower : " + data.m_Content.m_nTeamPower + "\n";
            log += "m_DeckNo : " + data.m_Content.m_DeckNo + "\n";
            log += materialPlayerCardListStr;
            log += "m_nGradeupItemCode : " + materialItemCardCode[0] + "," + materialItemCardCode[1] + "\n";
            Debug.Log(log);

            // MasterPlayerCardGradeUpResult is named as the reply handler, and the MASTER_GRADEUP
            // slot is passed with it.
            SendMessageToServer(data, MasterPlayerCardGradeUpResult, (int)CallBackType.MASTER_GRADEUP);
        }
    }

    /// <summary>
    /// Applies a master grade-up reply. The target card is removed and re-created from the server's
    /// card data, because the grade-up can change its card code.
    /// </summary>
    public void MasterPlayerCardGradeUpResult(string resString)
    {
        var result = CheckResult<WebResMasterGradeUpPlayer>("MasterPlayerCardGradeUpResult", resString, (int)CallBackType.MASTER_GRADEUP);

        if (result == null)
        {
            ProcessCallBack(CallBackType.MASTER_GRADEUP, false, -1);
            return;
        }

        if (result.m_nResult == WebResultBase.Success)
        {
            // Currencies are overwritten with the server's final totals before any card work.
            GameManager.Instance.myGold.v = result.m_nFinalGold;
            GameManager.Instance.myCash.v = result.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;

            // UpdateTopBar runs right after the currency writes, so the top bar shows the new
            // totals.
            GameManager.Instance.UpdateTopBar();

            // The old entry is looked up by the unique ID the server returned, so the server
            // decides which card is replaced.
            GameManager.PlayerInfo deleteTargetCardInfo = GameManager.Instance.GetMyPlayerCardInfo(result.tPlayerCard.m_tBaseCard.m_nUniqueID);
            if (deleteTargetCardInfo != null)
            {
                // 타겟 카드 정보를 지우고 다시 만들기.
                GameManager.Instance.DeletePlayerCard(result.tPlayerCard.m_tBaseCard.m_nUniqueID);
                TeamManagingMain.Instance.Delete_RecieceLevelUpFailCountPlayer(result.tPlayerCard.m_tBaseCard.m_nUniqueID);
            }

            // A new entry is created with the returned code. AddNewMyPlayerCard's return value is
            // used without a null check.
            GameManager.PlayerInfo newCardInfo = GameManager.Instance.AddNewMyPlayerCard(result.tPlayerCard.m_tBaseCard.m_nUniqueID, result.tPlayerCard.m_tBaseCard.m_nCode);
            newCardInfo.activePotentialIndex = result.tPlayerCard.m_nActivePotentialIdx;
            newCardInfo.condition = result.tPlayerCard.m_nCondition;
            newCardInfo.exp = result.tPlayerCard.m_nExp;
            newCardInfo.level = result.tPlayerCard.m_nLevel;
            newCardInfo.slotIndex = result.tPlayerCard.m_nSlot;

            // Abilities are taken as-is from tPlayerAbility.m_tAddAbility. Unlike the plus-level
            // handlers, no bonus is added to them here.
            newCardInfo.add_catch_ability.v = result.tPlayerAbility.m_tAddAbility.m_nCatch;
            newCardInfo.add_defensive_ability.v = result.tPlayerAbility.m_tAddAbility.m_nDefense;
            newCardInfo.add_dribble_ability.v = result.tPlayerAbility.m_tAddAbility.m_nDribble;
            newCardInfo.add_passing_ability.v = result.tPlayerAbility.m_tAddAbility.m_nPass;
            newCardInfo.add_shoot_ability.v = result.tPlayerAbility.m_tAddAbility.m_nShoot;
            newCardInfo.add_speed_ability.v = result.tPlayerAbility.m_tAddAbility.m_nSpeed;
            newCardInfo.add_stamina_ability.v = result.tPlayerAbility.m_tAddAbility.m_nStrength;


            // Passes the fixed value 3 and the new card's unique ID to
            // FenretoLogManager.GetPlayerCard.
            FenretoLogManager.Instance.GetPlayerCard(3, result.tPlayerCard.m_tBaseCard.m_nUniqueID);
            // Gives the evolution popup the new card's ID and slot so it can show the result. The
            // callback fires only after this.
            TeamManagingMain.Instance.MasterEvolutionPopupScript.SetEvolutionResultData(result.tPlayerCard.m_tBaseCard.m_nUniqueID, result.tPlayerCard.m_nSlot);
            // Registers the re-created card with a level-up fail count of 0, after any earlier
            // count was deleted above.
            TeamManagingMain.Instance.Add_LevelUpFaildCountPlayer(result.tPlayerCard.m_tBaseCard.m_nUniqueID, 0);

            ProcessCallBack(CallBackType.MASTER_GRADEUP, true, 1);
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.MASTER_GRADEUP, false, -100);
        }
    }



    /// <summary>
    /// Builds a normal grade-up request from caller-supplied PlayerInfo objects for the target and
    /// one material card. Unlike the master path, neither card is looked up here, so both infos
    /// must be non-null.
    /// </summary>
    public void PlayerCardGradeUpRequest(CallBackFunc del, long playerCardUniqueID, GameManager.PlayerInfo playerCardInfo, long materialCardUniqueID, GameManager.PlayerInfo materialCardInfo, int gradeUpItemCode, int slot, int teamPower, int multidecSlotNum)
    {
        WebReqGradeUpPlayer data = new WebReqGradeUpPlayer();

        callbackFuncs[(int)CallBackType.PLAYER_GRADEUP] = del;
        
        // The card code comes from the table entry index of the target's PlayerInfo, while the
        // unique ID comes from the separate argument.
        data.m_Content.m_tBaseCard.m_nCode = playerCardInfo.tableOriginCardInfo.index;
        data.m_Content.m_tBaseCard.m_nUniqueID = playerCardUniqueID;
        data.m_Content.m_nSlot = slot;

        // The level and abilities are narrowed to bytes. Here the combined add_* values are sent
        // as the ability points, with no bonus subtracted.
        data.m_Content.m_nLevel = (byte)playerCardInfo.level;
        data.m_Content.m_tAbilityPoint.m_nCatch = (byte)playerCardInfo.add_catch_ability.v;
        data.m_Content.m_tAbilityPoint.m_nDefense = (byte)playerCardInfo.add_defensive_ability.v;
        data.m_Content.m_tAbilityPoint.m_nDribble = (byte)playerCardInfo.add_dribble_ability.v;
        data.m_Content.m_tAbilityPoint.m_nPass = (byte)playerCardInfo.add_passing_ability.v;
        data.m_Content.m_tAbilityPoint.m_nShoot = (byte)playerCardInfo.add_shoot_ability.v;
        data.m_Content.m_tAbilityPoint.m_nSpeed = (byte)playerCardInfo.add_speed_ability.v;
        data.m_Content.m_tAbilityPoint.m_nStrength = (byte)playerCardInfo.add_stamina_ability.v;

        // A single grade-up item code and a single material card are sent, unlike the list and two
        // codes used by the master path.
        data.m_Content.m_nGradeupItemCode = gradeUpItemCode;
        data.m_Content.m_tMaterialCard.m_nLevel = (byte)materialCardInfo.level;
        data.m_Content.m_tMaterialCard.m_tBaseCard.m_nCode = materialCardInfo.tableOriginCardInfo.index;
        data.m_Content.m_tMaterialCard.m_tBaseCard.m_nUniqueID = materialCardUniqueID;
        data.m_Content.m_nTeamPower = teamPower;
        data.m_Content.m_DeckNo = (byte)multidecSlotNum;

        // Log-only text. It repeats the byte casts so that it matches what is sent.
        string log = "Log [WebReqGradeUpPlayer]\r\n";
        log += "m_nCode : " + playerCardInfo.tableOriginCardInfo.index + "\r\n";
        log += "m_nUniqueID : " + playerCardUniqueID + "\r\n";
        log += "m_nSlot : " + slot + "\r\n";
        log += "m_nLevel : " + (byte)playerCardInfo.level + "\r\n";
        log += "m_nCatch : " + (byte)playerCardInfo.add_catch_ability.v + "\r\n";
        log += "m_nDefense : " + (byte)playerCardInfo.add_defensive_ability.v + "\r\n";
        log += "m_nDribble : " + (byte)playerCardInfo.add_dribble_ability.v + "\r\n";
        log += "m_nPass : " + (byte)playerCardInfo.add_passing_ability.v + "\r\n";
        log += "m_nShoot : " + (byte)playerCardInfo.add_shoot_ability.v + "\r\n";
        log += "m_nSpeed : " + (byte)playerCardInfo.add_speed_ability.v + "\r\n";
        log += "m_nStrength : " + (byte)playerCardInfo.add_stamina_ability.v + "\r\n";

        log += "m_nGradeupItemCode : " + gradeUpItemCode + "\r\n";
        log += "m_tMaterialCard.m_nLevel : " + (byte)materialCardInfo.level + "\r\n";
        log += "m_tMaterialCard.m_tBaseCard.m_nCode : " + materialCardInfo.tableOriginCardInfo.index + "\r\n";
        log += "m_tMaterialCard.m_tBaseCard.m_nUniqueID: " + materialCardUniqueID + "\r\n";
        log += "m_nTeamPower: " + teamPower + "\r\n";
        log += "m_DeckNo: " + data.m_Content.m_DeckNo + "\r\n";

        Debug.Log(log);

        // PlayerCardGradeUpResult handles the reply through the PLAYER_GRADEUP slot.
        SendMessageToServer(data, PlayerCardGradeUpResult, (int)CallBackType.PLAYER_GRADEUP);
    }

    /// <summary>
    /// Applies a normal grade-up reply by updating currencies and replacing the card entry, as in
    /// the master handler. It does not refresh the top bar or call the evolution popup.
    /// </summary>
    public void PlayerCardGradeUpResult(string resString)
    {
        var result = CheckResult<WebResGradeUpPlayer>("PlayerCardGradeUpResult", resString, (int)CallBackType.PLAYER_GRADEUP);

        if (result == null)
        {
            ProcessCallBack(CallBackType.PLAYER_GRADEUP, false, -1);
            return;
        }

        if (result.m_nResult == WebResultBase.Success)
        {
            GameManager.Instance.myGold.v = result.m_nFinalGold;
            GameManager.Instance.myCash.v = result.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;

            // If no local entry exists for the returned ID, no deletion happens and a new entry is
            // simply added.
            GameManager.PlayerInfo deleteTargetCardInfo = GameManager.Instance.GetMyPlayerCardInfo(result.tPlayerCard.m_tBaseCard.m_nUniqueID);
            if (deleteTargetCardInfo != null)
            {
                // 타겟 카드 정보를 지우고 다시 만들기.
                GameManager.Instance.DeletePlayerCard(result.tPlayerCard.m_tBaseCard.m_nUniqueID);
                TeamManagingMain.Instance.Delete_RecieceLevelUpFailCountPlayer(result.tPlayerCard.m_tBaseCard.m_nUniqueID);
            }

            // The re-created entry takes its code, level, exp, slot, condition and potential index
            // from tPlayerCard.
            GameManager.PlayerInfo newCardInfo = GameManager.Instance.AddNewMyPlayerCard(result.tPlayerCard.m_tBaseCard.m_nUniqueID, result.tPlayerCard.m_tBaseCard.m_nCode);
            newCardInfo.activePotentialIndex = result.tPlayerCard.m_nActivePotentialIdx;
            newCardInfo.condition = result.tPlayerCard.m_nCondition;
            newCardInfo.exp = result.tPlayerCard.m_nExp;
            newCardInfo.level = result.tPlayerCard.m_nLevel;
            newCardInfo.slotIndex = result.tPlayerCard.m_nSlot;

            // Abilities come only from tPlayerAbility.m_tAddAbility, written into the add_*
            // fields.
            newCardInfo.add_catch_ability.v = result.tPlayerAbility.m_tAddAbility.m_nCatch;
            newCardInfo.add_defensive_ability.v = result.tPlayerAbility.m_tAddAbility.m_nDefense;
            newCardInfo.add_dribble_ability.v = result.tPlayerAbility.m_tAddAbility.m_nDribble;
            newCardInfo.add_passing_ability.v = result.tPlayerAbility.m_tAddAbility.m_nPass;
            newCardInfo.add_shoot_ability.v = result.tPlayerAbility.m_tAddAbility.m_nShoot;
            newCardInfo.add_speed_ability.v = result.tPlayerAbility.m_tAddAbility.m_nSpeed;
            newCardInfo.add_stamina_ability.v = result.tPlayerAbility.m_tAddAbility.m_nStrength;


            FenretoLogManager.Instance.GetPlayerCard(3, result.tPlayerCard.m_tBaseCard.m_nUniqueID);
            // Starts the new card's level-up fail count at 0, after the earlier entry's count was
            // deleted above.
            TeamManagingMain.Instance.Add_LevelUpFaildCountPlayer(result.tPlayerCard.m_tBaseCard.m_nUniqueID, 0);
            ProcessCallBack(CallBackType.PLAYER_GRADEUP, true, 1);
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.PLAYER_GRADEUP, false, -100);
        }
    }
    #endregion

    #region combine
    /// <summary>
    /// Sends a combine request made from the first dataCount entries of the material array, plus
    /// the lucky and preserve item codes. dataCount must not exceed data.Length.
    /// </summary>
    public void PlayerCardCombineRequest(
        CallBackFunc del,
        PlayerCombinePopup.MaterialCardData[] data,
        int dataCount,
        int preserveItemCode,
        int luckyItemCode
    )
    {
        WebReqCombinePlayer sendData = new WebReqCombinePlayer();
                                
        callbackFuncs[(int)CallBackType.PLAYER_COMBINE] = del;

        string log = "Log [WebReqCombinePlayer]\r\n";
        // Each material becomes a MATERIAL_CARD with ID, code and level. The order of the list
        // follows the array.
        for (int i = 0; i < dataCount; ++i)
        {
            MATERIAL_CARD crd = new MATERIAL_CARD();
            crd.m_tBaseCard.m_nUniqueID = data[i].id;
            crd.m_tBaseCard.m_nCode = data[i].code;
            // The level is assigned without a cast, unlike the byte casts used in the grade-up
            // requests.
            crd.m_nLevel = data[i].level;

            sendData.m_Content.m_cMaterialList.Add(crd);

            log += "[" + i + "]\r\n";
            log += "m_tBaseCard.m_nUniqueID : " + data[i].id + "\r\n";
            log += "m_tBaseCard.m_nCode : " + data[i].code + "\r\n";
            log += "m_nLevel : " + data[i].level + "\r\n";

            // The lookup is used only for the log name. A player card logs targetName.
            var info = GameManager.Instance.GetMyPlayerCardInfo(data[i].id);
            if(info != null)
            {
                log += info.tableOriginCardInfo.targetName + "\r\n";
            }
            else
            {
                // When the ID is not a player card, it is looked up as a manager card and the name
                // is dereferenced directly, so each ID is expected to be one of the two.
                var managerInfo = GameManager.Instance.GetMyManagerCardInfo(data[i].id);
                log += managerInfo.tableOriginCardInfo.name + "\r\n";
            }            
        }

        // The item codes are set after the material loop. Their order relative to the materials
        // does not matter.
        sendData.m_Content.m_nLuckyItemCode = luckyItemCode;
        sendData.m_Content.m_nPreserveItemCode = preserveItemCode;

        log += "m_nLuckyItemCode : " + luckyItemCode + "\r\n";
        log += "m_nPreserveItemCode : " + preserveItemCode + "\r\n";

        Debug.Log(log);

        // PlayerCardCombineResult is named as the reply handler for the PLAYER_COMBINE slot.
        SendMessageToServer(sendData, PlayerCardCombineResult, (int)CallBackType.PLAYER_COMBINE);
    }
    #endregion
}
