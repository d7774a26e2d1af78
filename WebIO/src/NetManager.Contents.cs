/*
 * Handles three battle-league exchanges with the server: the result of using an in-game booster,
 * and the request and result pairs that start a friend battle and a group battle. Each request
 * method stores the caller's delegate in callbackFuncs under its callback type. It then builds a
 * request packet from GameManager state and its arguments, and hands it to SendMessageToServer
 * with the matching result method. Each result method parses the response with CheckResult, copies
 * the server's final balances into GameManager and, for the start results, rebuilds the opponent
 * team before reporting through ProcessCallBack. The reported code is 1 on Success, -1 when
 * parsing yields null and -100 on Fail. The start requests send
 * GameManager.myBattleLeagueRandomItem, and their successful results reset it to zeros.
 */
using ChaGuPacketLib;
using PacketLib;
using UnityEngine;

public partial class NetManager : MonoBehaviour
{
    /// <summary>
    /// On Success the local whistle, gold, cash and social counts are overwritten with the server's
    /// final values rather than adjusted by a delta, so the client shows exactly what the server
    /// holds.
    /// </summary>
    public void UseBattleLeagueInGameBoosterResult(string resString)
    {
        // CheckResult receives the handler name and the callback type along with the raw response
        // string, and yields either the parsed response or null.
        WebResUseInGameBooster webResUseInGameBooster = this.CheckResult<WebResUseInGameBooster>("UseBattleLeagueInGameBoosterResult", resString, (int)CallBackType.USE_BATTLELEAGUE_INGAME_ITEM);
        // A null response changes no state; the caller only gets false and -1.
        if (webResUseInGameBooster == null)
        {
            this.ProcessCallBack(NetManager.CallBackType.USE_BATTLELEAGUE_INGAME_ITEM, false, -1);
            return;
        }
        if (webResUseInGameBooster.m_nResult == PacketLib.WebResultBase.Success)
        {
            GameManager.Instance.myWhistleCount.v = webResUseInGameBooster.m_nFinalBallCount;
            GameManager.Instance.myGold.v = webResUseInGameBooster.m_nFinalGold;
            GameManager.Instance.myCash.v = webResUseInGameBooster.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = webResUseInGameBooster.m_nFinalSocialCount;
            // The purchase is logged only for battleGameType 0, tagged 'F', and 1, tagged 'G'; for
            // any other value nothing is logged but the success callback below still fires.
            if (GameManager.Instance.battleGameType.v == 0)
            {
                FenretoLogManager.Instance.BuyIngameBooster('F', webResUseInGameBooster.m_nPrice, (int)webResUseInGameBooster.m_nInGameBoosterCode);
            }
            else
 if (GameManager.Instance.battleGameType.v == 1)
            {
                FenretoLogManager.Instance.BuyIngameBooster('G', webResUseInGameBooster.m_nPrice, (int)webResUseInGameBooster.m_nInGameBoosterCode);
            }
            this.ProcessCallBack(NetManager.CallBackType.USE_BATTLELEAGUE_INGAME_ITEM, true, 1);
        }
        else
        if (webResUseInGameBooster.m_nResult == PacketLib.WebResultBase.Fail)
        {
            // Fail reports -100; an m_nResult that is neither Success nor Fail matches no branch,
            // so no callback is sent for it.
            this.ProcessCallBack(NetManager.CallBackType.USE_BATTLELEAGUE_INGAME_ITEM, false, -100);
        }
    }
    /// <summary>
    /// Stores del in the FRIEND_BATTLE_START_GAME slot of callbackFuncs, replacing any earlier
    /// delegate for that type; FriendBattleGameStartResult later reports through ProcessCallBack
    /// with the same type. kakaoId goes out as the enemy's public ID and profileURL as its profile
    /// link.
    /// </summary>
    public void FriendBattleGameStartRequest(NetManager.CallBackFunc del, string kakaoId, string profileURL, bool[] selItems)
    {
        this.callbackFuncs[(int)CallBackType.FRIEND_BATTLE_START_GAME] = del;
        WebReqFriendBattlePlayStart webReqFriendBattlePlayStart = new WebReqFriendBattlePlayStart();
        webReqFriendBattlePlayStart.m_Content.m_sEnemyPubID = kakaoId;
        webReqFriendBattlePlayStart.m_Content.m_sEnemyProfileUrl = profileURL;
        // The two stored random items are sent as they are; FriendBattleGameStartResult resets
        // them to 0 after a successful start.
        webReqFriendBattlePlayStart.m_Content.m_nRandomItem1 = GameManager.Instance.myBattleLeagueRandomItem[0];
        webReqFriendBattlePlayStart.m_Content.m_nRandomItem2 = GameManager.Instance.myBattleLeagueRandomItem[1];
        webReqFriendBattlePlayStart.m_Content.m_nUseItemCode = GameManager.Instance.useInGameItemCode.v;
        // selItems becomes the list of indices whose entry is true, each cast to a byte; for
        // example {false, true, true} sends [1, 2]. A null selItems throws here before anything is
        // sent, although del has already been stored above.
        for (int i = 0; i < selItems.Length; i++)
        {
            if (selItems[i])
            {
                webReqFriendBattlePlayStart.m_Content.m_cSelectPlayItem.Add((byte)i);
            }
        }
        this.SendMessageToServer(webReqFriendBattlePlayStart, new WebIO.OnWebResult(this.FriendBattleGameStartResult), (int)CallBackType.FRIEND_BATTLE_START_GAME);
    }
    /// <summary>
    /// On Success this replaces the local balances, records which boosters and random items the
    /// server applied, and rebuilds the enemy team in GameManager from m_tTeamInfo. The
    /// derived-ability and organization steps run only after the raw card data is in place, and the
    /// caller is notified last.
    /// </summary>
    public void FriendBattleGameStartResult(string resString)
    {
        WebResFriendBattlePlayStart webResFriendBattlePlayStart = this.CheckResult<WebResFriendBattlePlayStart>("FriendBattleGameStartResult", resString, (int)CallBackType.FRIEND_BATTLE_START_GAME);
        if (webResFriendBattlePlayStart == null)
        {
            this.ProcessCallBack(NetManager.CallBackType.FRIEND_BATTLE_START_GAME, false, -1);
            return;
        }
        if (webResFriendBattlePlayStart.m_nResult == PacketLib.WebResultBase.Success)
        {
            // Both differences are taken before the balances are overwritten below; e.g. local
            // cash 50 and final cash 45 give cashDiff -5, which is logged as 5. Taken after the
            // assignments they would always be 0.
            int cashDiff = webResFriendBattlePlayStart.m_nFinalCash - GameManager.Instance.myCash.v;
            // The gold difference is narrowed to int before it is logged.
            int goldDiff = (int)(webResFriendBattlePlayStart.m_nFinalGold - GameManager.Instance.myGold.v);
            GameManager.Instance.myWhistleCount.v = webResFriendBattlePlayStart.m_nFinalBallCount;
            GameManager.Instance.myGold.v = webResFriendBattlePlayStart.m_nFinalGold;
            GameManager.Instance.myCash.v = webResFriendBattlePlayStart.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = webResFriendBattlePlayStart.m_nFinalSocialCount;
            GameManager.Instance.ClearEnemyActiveMultiSetDeck();
            // The previous opponent's multi-deck sets are cleared first so that only the codes
            // from this response are active.
            GameManager.Instance.SetEnemyActiveMultiSetDeck(ref webResFriendBattlePlayStart.m_tTeamInfo.m_cMultiDeckSetCode);
            int[] boosterCodes = new int[4];
            // Exactly four booster slots are filled: the first four server boost items are copied
            // and missing slots get 0, so a list of two codes {7, 9} yields {7, 9, 0, 0}. Items
            // past the fourth are ignored.
            for (int i = 0; i < 4; i++)
            {
                if (i < webResFriendBattlePlayStart.m_cListBoostItem.Count)
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = (int)webResFriendBattlePlayStart.m_cListBoostItem[i].m_nCode;
                    boosterCodes[i] = (int)webResFriendBattlePlayStart.m_cListBoostItem[i].m_nCode;
                }
                else
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
                    boosterCodes[i] = 0;
                }
            }
            FenretoLogManager.Instance.BuyBooster('F', Mathf.Abs(goldDiff), Mathf.Abs(cashDiff), boosterCodes);
            // The same padding to 0 is used for the two random-item slots.
            for (int j = 0; j < 2; j++)
            {
                if (j < webResFriendBattlePlayStart.m_cListRandomItem.Count)
                {
                    GameManager.Instance.myTeamUseRandomItemInGame[j] = (int)webResFriendBattlePlayStart.m_cListRandomItem[j].m_nCode;
                }
                else
                {
                    GameManager.Instance.myTeamUseRandomItemInGame[j] = 0;
                }
            }
            // The random items sent with this request are reset to 0, so the next start request
            // does not send them again.
            for (int k = 0; k < 2; k++)
            {
                GameManager.Instance.myBattleLeagueRandomItem[k] = 0;
            }
            // Difficulty 1 and balance 1.0 are fixed values here, whatever the response contains.
            GameManager.Instance.enemyTeamDefenseDifficulty.v = 1;
            GameManager.Instance.enemyTeamUniformIndex.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_nUniformCard;
            GameManager.Instance.enemyTeamShoesItemIndex.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_nShoesCard;
            GameManager.Instance.enemyTeamMaskItemIndex.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_nMaskCard;
            GameManager.Instance.enemyTeamMaskLevel.v = webResFriendBattlePlayStart.m_tTeamInfo.m_nMaskLevel;
            GameManager.Instance.enemyTeamSetDeckIndex.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_nSetDeckIndex;
            GameManager.Instance.enemyTeamManagerSetDeckIndex.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_nManagerSetDeckIndex;
            GameManager.Instance.enemyTeamEmblemIndex.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_nEmblem;
            GameManager.Instance.enemyTeamBalance.v = 1.0f;
            // The enemy mask is shown only when the converted server option equals VALUE_ON.
            GameManager.Instance.enemyMaskShowOption = (ServerToClientOptionValue(webResFriendBattlePlayStart.m_tTeamInfo.m_tOptionInfo.m_nMaskVisible, (int)OPT_VALUE.VALUE_ON) == (int)OPT_VALUE.VALUE_ON);
            // Without tactics in the response, both enemy tactic fields are set to null, so
            // tactics from an earlier opponent are not reused.
            if (webResFriendBattlePlayStart.existTactics == 1)
            {
                TacticsManager.Instance.SetEnemyPresets(ref webResFriendBattlePlayStart.m_tTacticPresets);
            }
            else
            {
                TacticsManager.Instance.enemyTacticsFormationInfo = null;
                TacticsManager.Instance.enemyTacticsPlayerInfo = null;
            }
            // Twelve cards are expected: the eleven field slots 1 to 11 plus the slot-0 card
            // handled below. A different count is only logged, and processing continues with
            // whatever cards arrived.
            if (webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList.Count != 12)
            {
                Debug.Log("Error-125");
            }
            int managerCardIndex = -1;
            int activePotentialIndex = 0;
            // Cards in slots 1 to 11 become fresh PlayerInfo entries at index slot - 1 (slot 1
            // goes to index 0, slot 11 to index 10). The slot-0 card is remembered as the manager,
            // and if several cards have slot 0 the last one wins. Other slot values are skipped,
            // and any index not written keeps the entry it already held.
            for (int l = 0; l < webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList.Count; l++)
            {
                int slot = webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nSlot;
                if (slot >= 1 && slot <= 11)
                {
                    GameManager.PlayerInfo playerInfo = new GameManager.PlayerInfo();
                    playerInfo.ResetAllData();
                    GameManager.Instance.gamePlayEnemyTeamCardList[slot - 1] = playerInfo;
                    playerInfo.uniqId = webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_tBaseCard.m_nUniqueID;
                    playerInfo.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_tBaseCard.m_nCode);
                    playerInfo.activePotentialIndex = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nActivePotentialIdx;
                    playerInfo.condition = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nCondition;
                    playerInfo.exp = webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nExp;
                    playerInfo.level = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nLevel;
                    playerInfo.slotIndex = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nSlot;
                }
                else
                if (slot == 0)
                {
                    managerCardIndex = l;
                    activePotentialIndex = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nActivePotentialIdx;
                }
            }
            // Each of the eleven enemy entries is matched to the ability rows by unique ID; the
            // first matching row in each list is used and any later duplicates are ignored.
            for (int m = 0; m < 11; m++)
            {
                GameManager.PlayerInfo playerInfo2 = GameManager.Instance.gamePlayEnemyTeamCardList[m];
                // The add_* fields receive the base added abilities; when no row matches, they are
                // left as they were.
                for (int n = 0; n < webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList.Count; n++)
                {
                    if (playerInfo2.uniqId == webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_nUniqueID)
                    {
                        playerInfo2.add_shoot_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nShoot;
                        playerInfo2.add_dribble_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nDribble;
                        playerInfo2.add_defensive_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nDefense;
                        playerInfo2.add_passing_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nPass;
                        playerInfo2.add_speed_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nSpeed;
                        playerInfo2.add_catch_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nCatch;
                        playerInfo2.add_stamina_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nStrength;
                        break;
                    }
                }
                // The plus list may be null. In that case, or when no row matches, the plus_add_*
                // values are left untouched.
                if (webResFriendBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility != null)
                {
                    for (int plusIndex = 0; plusIndex < webResFriendBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility.Count; plusIndex++)
                    {
                        if (playerInfo2.uniqId == webResFriendBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_nUniqueID)
                        {
                            playerInfo2.plus_add_shoot_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nShoot;
                            playerInfo2.plus_add_dribble_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nDribble;
                            playerInfo2.plus_add_defensive_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nDefense;
                            playerInfo2.plus_add_passing_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nPass;
                            playerInfo2.plus_add_speed_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nSpeed;
                            playerInfo2.plus_add_catch_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nCatch;
                            playerInfo2.plus_add_stamina_ability.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nStrength;
                            break;
                        }
                    }
                }
                // The plus values are folded into the add_* totals; e.g. base shoot 4 with plus
                // shoot 3 gives add_shoot 7. Because this adds to the current value, it must run
                // exactly once after the base values are assigned above.
                playerInfo2.add_shoot_ability.v += playerInfo2.plus_add_shoot_ability.v;
                playerInfo2.add_dribble_ability.v += playerInfo2.plus_add_dribble_ability.v;
                playerInfo2.add_defensive_ability.v += playerInfo2.plus_add_defensive_ability.v;
                playerInfo2.add_passing_ability.v += playerInfo2.plus_add_passing_ability.v;
                playerInfo2.add_speed_ability.v += playerInfo2.plus_add_speed_ability.v;
                playerInfo2.add_catch_ability.v += playerInfo2.plus_add_catch_ability.v;
                playerInfo2.add_stamina_ability.v += playerInfo2.plus_add_stamina_ability.v;
                // plusPoint is the sum of the seven plus values; plus shoot 3, plus pass 2 and the
                // rest 0 give 5.
                float plusPoint = playerInfo2.plus_add_shoot_ability.v + playerInfo2.plus_add_dribble_ability.v + playerInfo2.plus_add_defensive_ability.v + playerInfo2.plus_add_passing_ability.v + playerInfo2.plus_add_speed_ability.v + playerInfo2.plus_add_catch_ability.v + playerInfo2.plus_add_stamina_ability.v;
                playerInfo2.plusPoint = (int)plusPoint;
            }
            // With a manager card, its card code becomes the enemy manager index and its potential
            // index the active skill. The formation comes from the manager table: formation_1 for
            // m_nFormationIndex 0 and formation_2 for any other value. If the table lookup returns
            // null, the formation keeps its earlier value.
            if (managerCardIndex >= 0)
            {
                GameManager.Instance.enemyTeamManagerIndex.v = (int)webResFriendBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[managerCardIndex].m_tBaseCard.m_nCode;
                GameManager.Instance.enemyTeamManagerActiveSkill.v = activePotentialIndex;
                GameManager.ManagerCardTable managerTableData = GameManager.Instance.GetManagerTableData(GameManager.Instance.enemyTeamManagerIndex.v);
                if (managerTableData != null)
                {
                    if (webResFriendBattlePlayStart.m_tTeamInfo.m_nFormationIndex == 0)
                    {
                        GameManager.Instance.enemyTeamFormation.v = managerTableData.formation_1;
                    }
                    else
                    {
                        GameManager.Instance.enemyTeamFormation.v = managerTableData.formation_2;
                    }
                }
            }
            else
            {
                // Without a slot-0 card the manager index becomes 0, while
                // enemyTeamManagerActiveSkill and enemyTeamFormation keep their earlier values.
                GameManager.Instance.enemyTeamManagerIndex.v = 0;
            }
            // This must follow the card and manager setup above, because every argument is read
            // back from the enemy fields just stored.
            GameManager.Instance.SetPlayerCardsAbility(false, GameManager.Instance.enemyTeamManagerIndex.v, GameManager.Instance.enemyTeamManagerActiveSkill.v, GameManager.Instance.enemyTeamUniformIndex.v, GameManager.Instance.enemyTeamShoesItemIndex.v, GameManager.Instance.enemyTeamMaskItemIndex.v, GameManager.Instance.enemyTeamMaskLevel.v, GameManager.Instance.enemyTeamSetDeckIndex.v);
            GameManager.Instance.SetGamePlayerOrganizationChart(false);
            // The enemy multi-deck set with effect type 6 is looked up and passed to the
            // friend-battle buff; the group-battle start has no such step.
            GameManager.MultiSetDeckTable enemyActiveMultiSetDeckByEffectType = GameManager.Instance.GetEnemyActiveMultiSetDeckByEffectType(6);
            GameManager.Instance.SetFriendBattleLeagueMultideckBuff(false, enemyActiveMultiSetDeckByEffectType);
            // The player's own equipped uniform and shoes codes are read before
            // UseEquipItemByPlayGame is applied with the server's used-uniform and used-shoes
            // values.
            GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
            GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();
            GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(webResFriendBattlePlayStart.m_nUsedUniform, webResFriendBattlePlayStart.m_nUsedShoes);
            // The in-game item code sent with the request is consumed locally only after the
            // server has confirmed the start.
            GameManager.Instance.UseItemByPlayGame(GameManager.Instance.useInGameItemCode.v);
            // The caller is told of success only now, after all enemy and player state is in
            // place.
            this.ProcessCallBack(NetManager.CallBackType.FRIEND_BATTLE_START_GAME, true, 1);
        }
        else
        if (webResFriendBattlePlayStart.m_nResult == PacketLib.WebResultBase.Fail)
        {
            this.ProcessCallBack(NetManager.CallBackType.FRIEND_BATTLE_START_GAME, false, -100);
        }
    }
    /// <summary>
    /// Same contract as FriendBattleGameStartRequest, but for the GROUP_BATTLE_START_GAME slot, and
    /// with a dummy team index and a rechallenge flag.
    /// </summary>
    public void GroupBattleGameStartRequest(NetManager.CallBackFunc del, string kakaoId, int dummyTeamIndex, bool reChallenge, string profileURL, bool[] selItems)
    {
        this.callbackFuncs[(int)CallBackType.GROUP_BATTLE_START_GAME] = del;
        WebReqGroupBattlePlayStart webReqGroupBattlePlayStart = new WebReqGroupBattlePlayStart();
        // A positive dummyTeamIndex sends an empty enemy public ID; zero or a negative value sends
        // kakaoId. The index itself is sent in both cases.
        webReqGroupBattlePlayStart.m_Content.m_sEnemyPubID = ((dummyTeamIndex > 0) ? string.Empty : kakaoId);
        webReqGroupBattlePlayStart.m_Content.m_nEnemyTeamIndex = dummyTeamIndex;
        // reChallenge true sends 1 and false sends 0.
        webReqGroupBattlePlayStart.m_Content.m_nChaguBallMatch = (byte)((!reChallenge) ? 0 : 1);
        webReqGroupBattlePlayStart.m_Content.m_sEnemyProfileUrl = profileURL;
        webReqGroupBattlePlayStart.m_Content.m_nUseItemCode = GameManager.Instance.useInGameItemCode.v;
        // While either battle-league tutorial property is above 0, both random items are sent as 0
        // and selItems is not read at all, so it may even be null. Otherwise this builds the same
        // fields as the friend request.
        if (TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE) > 0 || TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE2) > 0)
        {
            webReqGroupBattlePlayStart.m_Content.m_nRandomItem1 = 0;
            webReqGroupBattlePlayStart.m_Content.m_nRandomItem2 = 0;
        }
        else
        {
            webReqGroupBattlePlayStart.m_Content.m_nRandomItem1 = GameManager.Instance.myBattleLeagueRandomItem[0];
            webReqGroupBattlePlayStart.m_Content.m_nRandomItem2 = GameManager.Instance.myBattleLeagueRandomItem[1];
            for (int i = 0; i < selItems.Length; i++)
            {
                if (selItems[i])
                {
                    webReqGroupBattlePlayStart.m_Content.m_cSelectPlayItem.Add((byte)i);
                }
            }
        }
        this.SendMessageToServer(webReqGroupBattlePlayStart, new WebIO.OnWebResult(this.GroupdBattleGameStartResult), (int)CallBackType.GROUP_BATTLE_START_GAME);
    }
    /// <summary>
    /// Follows FriendBattleGameStartResult step for step, with three differences. The logged cash
    /// amount can be shifted by saveMaxGroupChallenge, enemy conditions are lowered by one for one
    /// mask card code, and no multi-deck buff is applied after the organization chart.
    /// </summary>
    public void GroupdBattleGameStartResult(string resString)
    {
        WebResGroupBattlePlayStart webResGroupBattlePlayStart = this.CheckResult<WebResGroupBattlePlayStart>("GroupdBattleGameStartResult", resString, (int)CallBackType.GROUP_BATTLE_START_GAME);
        if (webResGroupBattlePlayStart == null)
        {
            this.ProcessCallBack(NetManager.CallBackType.GROUP_BATTLE_START_GAME, false, -1);
            return;
        }
        if (webResGroupBattlePlayStart.m_nResult == PacketLib.WebResultBase.Success)
        {
            // As in the friend version, both differences are taken before the balances are
            // overwritten.
            int cashDiff = webResGroupBattlePlayStart.m_nFinalCash - GameManager.Instance.myCash.v;
            int goldDiff = (int)(webResGroupBattlePlayStart.m_nFinalGold - GameManager.Instance.myGold.v);
            GameManager.Instance.myWhistleCount.v = webResGroupBattlePlayStart.m_nFinalBallCount;
            GameManager.Instance.myGold.v = webResGroupBattlePlayStart.m_nFinalGold;
            GameManager.Instance.myCash.v = webResGroupBattlePlayStart.m_nFinalCash;
            GameManager.Instance.mySocialCount.v = webResGroupBattlePlayStart.m_nFinalSocialCount;
            GameManager.Instance.ClearEnemyActiveMultiSetDeck();
            GameManager.Instance.SetEnemyActiveMultiSetDeck(ref webResGroupBattlePlayStart.m_tTeamInfo.m_cMultiDeckSetCode);
            int[] boosterCodes = new int[4];
            for (int i = 0; i < 4; i++)
            {
                if (i < webResGroupBattlePlayStart.m_cListBoostItem.Count)
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = (int)webResGroupBattlePlayStart.m_cListBoostItem[i].m_nCode;
                    boosterCodes[i] = (int)webResGroupBattlePlayStart.m_cListBoostItem[i].m_nCode;
                }
                else
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
                    boosterCodes[i] = 0;
                }
            }
            // Logged with tag 'G'. When StartPopup.saveMaxGroupChallenge is set, 1 is subtracted
            // before the absolute value is taken: cashDiff -5 becomes -6 and logs 6, and cashDiff
            // 0 logs 1.
            FenretoLogManager.Instance.BuyBooster('G', Mathf.Abs(goldDiff), Mathf.Abs((!StartPopup.saveMaxGroupChallenge) ? cashDiff : (cashDiff - 1)), boosterCodes);
            for (int j = 0; j < 2; j++)
            {
                if (j < webResGroupBattlePlayStart.m_cListRandomItem.Count)
                {
                    GameManager.Instance.myTeamUseRandomItemInGame[j] = (int)webResGroupBattlePlayStart.m_cListRandomItem[j].m_nCode;
                }
                else
                {
                    GameManager.Instance.myTeamUseRandomItemInGame[j] = 0;
                }
            }
            // Resets the random items even when the tutorial branch of the request sent them as 0.
            for (int k = 0; k < 2; k++)
            {
                GameManager.Instance.myBattleLeagueRandomItem[k] = 0;
            }
            GameManager.Instance.enemyTeamDefenseDifficulty.v = 1;
            GameManager.Instance.enemyTeamUniformIndex.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_nUniformCard;
            GameManager.Instance.enemyTeamShoesItemIndex.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_nShoesCard;
            GameManager.Instance.enemyTeamMaskItemIndex.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_nMaskCard;
            GameManager.Instance.enemyTeamMaskLevel.v = webResGroupBattlePlayStart.m_tTeamInfo.m_nMaskLevel;
            GameManager.Instance.enemyTeamSetDeckIndex.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_nSetDeckIndex;
            GameManager.Instance.enemyTeamManagerSetDeckIndex.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_nManagerSetDeckIndex;
            GameManager.Instance.enemyTeamEmblemIndex.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_nEmblem;
            GameManager.Instance.enemyTeamBalance.v = 1.0f;
            GameManager.Instance.enemyMaskShowOption = (ServerToClientOptionValue(webResGroupBattlePlayStart.m_tTeamInfo.m_tOptionInfo.m_nMaskVisible, (int)OPT_VALUE.VALUE_ON) == (int)OPT_VALUE.VALUE_ON);
            if (webResGroupBattlePlayStart.existTactics == 1)
            {
                TacticsManager.Instance.SetEnemyPresets(ref webResGroupBattlePlayStart.m_tTacticPresets);
            }
            else
            {
                TacticsManager.Instance.enemyTacticsFormationInfo = null;
                TacticsManager.Instance.enemyTacticsPlayerInfo = null;
            }
            // Same twelve-card check as the friend version, logged under its own message.
            if (webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList.Count != 12)
            {
                Debug.Log("Error-126");
            }
            int managerCardIndex = -1;
            int activePotentialIndex = 0;
            // conditionOffset is -1 only when the enemy mask card code is 300020, and 0 otherwise.
            int conditionOffset = 0;
            if (webResGroupBattlePlayStart.m_tTeamInfo.m_nMaskCard == 300020L)
            {
                conditionOffset = -1;
            }
            for (int l = 0; l < webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList.Count; l++)
            {
                int slot = webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nSlot;
                if (slot >= 1 && slot <= 11)
                {
                    GameManager.PlayerInfo playerInfo = new GameManager.PlayerInfo();
                    playerInfo.ResetAllData();
                    GameManager.Instance.gamePlayEnemyTeamCardList[slot - 1] = playerInfo;
                    playerInfo.uniqId = webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_tBaseCard.m_nUniqueID;
                    playerInfo.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_tBaseCard.m_nCode);
                    playerInfo.activePotentialIndex = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nActivePotentialIdx;
                    // The offset is applied and the result is clamped at 0: condition 3 becomes 2,
                    // and condition 0 stays 0. With offset 0 the value passes through unchanged.
                    playerInfo.condition = Mathf.Max((int)(webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nCondition + conditionOffset), 0);
                    playerInfo.exp = webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nExp;
                    playerInfo.level = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nLevel;
                    playerInfo.slotIndex = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nSlot;
                }
                else
                if (slot == 0)
                {
                    managerCardIndex = l;
                    activePotentialIndex = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[l].m_nActivePotentialIdx;
                }
            }
            // Same merge as the friend version: each add_* ends as base plus plus value, and
            // plusPoint is the sum of the seven plus values.
            for (int m = 0; m < 11; m++)
            {
                GameManager.PlayerInfo playerInfo2 = GameManager.Instance.gamePlayEnemyTeamCardList[m];
                for (int n = 0; n < webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList.Count; n++)
                {
                    if (playerInfo2.uniqId == webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_nUniqueID)
                    {
                        playerInfo2.add_shoot_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nShoot;
                        playerInfo2.add_dribble_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nDribble;
                        playerInfo2.add_defensive_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nDefense;
                        playerInfo2.add_passing_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nPass;
                        playerInfo2.add_speed_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nSpeed;
                        playerInfo2.add_catch_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nCatch;
                        playerInfo2.add_stamina_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerAbilityList[n].m_tAddAbility.m_nStrength;
                        break;
                    }
                }
                if (webResGroupBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility != null)
                {
                    for (int plusIndex = 0; plusIndex < webResGroupBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility.Count; plusIndex++)
                    {
                        if (playerInfo2.uniqId == webResGroupBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_nUniqueID)
                        {
                            playerInfo2.plus_add_shoot_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nShoot;
                            playerInfo2.plus_add_dribble_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nDribble;
                            playerInfo2.plus_add_defensive_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nDefense;
                            playerInfo2.plus_add_passing_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nPass;
                            playerInfo2.plus_add_speed_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nSpeed;
                            playerInfo2.plus_add_catch_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nCatch;
                            playerInfo2.plus_add_stamina_ability.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_PlayerPlusAbility[plusIndex].m_tAddAbility.m_nStrength;
                            break;
                        }
                    }
                }
                playerInfo2.add_shoot_ability.v += playerInfo2.plus_add_shoot_ability.v;
                playerInfo2.add_dribble_ability.v += playerInfo2.plus_add_dribble_ability.v;
                playerInfo2.add_defensive_ability.v += playerInfo2.plus_add_defensive_ability.v;
                playerInfo2.add_passing_ability.v += playerInfo2.plus_add_passing_ability.v;
                playerInfo2.add_speed_ability.v += playerInfo2.plus_add_speed_ability.v;
                playerInfo2.add_catch_ability.v += playerInfo2.plus_add_catch_ability.v;
                playerInfo2.add_stamina_ability.v += playerInfo2.plus_add_stamina_ability.v;
                float plusPoint = playerInfo2.plus_add_shoot_ability.v + playerInfo2.plus_add_dribble_ability.v + playerInfo2.plus_add_defensive_ability.v + playerInfo2.plus_add_passing_ability.v + playerInfo2.plus_add_speed_ability.v + playerInfo2.plus_add_catch_ability.v + playerInfo2.plus_add_stamina_ability.v;
                playerInfo2.plusPoint = (int)plusPoint;
            }
            // Manager and formation selection follow the friend version; without a slot-0 card the
            // manager index is 0.
            if (managerCardIndex >= 0)
            {
                GameManager.Instance.enemyTeamManagerIndex.v = (int)webResGroupBattlePlayStart.m_tTeamInfo.m_cPlayerCardList[managerCardIndex].m_tBaseCard.m_nCode;
                GameManager.Instance.enemyTeamManagerActiveSkill.v = activePotentialIndex;
                GameManager.ManagerCardTable managerTableData = GameManager.Instance.GetManagerTableData(GameManager.Instance.enemyTeamManagerIndex.v);
                if (managerTableData != null)
                {
                    if (webResGroupBattlePlayStart.m_tTeamInfo.m_nFormationIndex == 0)
                    {
                        GameManager.Instance.enemyTeamFormation.v = managerTableData.formation_1;
                    }
                    else
                    {
                        GameManager.Instance.enemyTeamFormation.v = managerTableData.formation_2;
                    }
                }
            }
            else
            {
                GameManager.Instance.enemyTeamManagerIndex.v = 0;
            }
            GameManager.Instance.SetPlayerCardsAbility(false, GameManager.Instance.enemyTeamManagerIndex.v, GameManager.Instance.enemyTeamManagerActiveSkill.v, GameManager.Instance.enemyTeamUniformIndex.v, GameManager.Instance.enemyTeamShoesItemIndex.v, GameManager.Instance.enemyTeamMaskItemIndex.v, GameManager.Instance.enemyTeamMaskLevel.v, GameManager.Instance.enemyTeamSetDeckIndex.v);
            // Unlike the friend start, no multi-deck buff lookup follows the organization chart
            // here.
            GameManager.Instance.SetGamePlayerOrganizationChart(false);
            GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
            GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();
            GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(webResGroupBattlePlayStart.m_nUsedUniform, webResGroupBattlePlayStart.m_nUsedShoes);
            GameManager.Instance.UseItemByPlayGame(GameManager.Instance.useInGameItemCode.v);
            this.ProcessCallBack(NetManager.CallBackType.GROUP_BATTLE_START_GAME, true, 1);
        }
        else
        if (webResGroupBattlePlayStart.m_nResult == PacketLib.WebResultBase.Fail)
        {
            // Fail reports -100; other result codes send no callback, as in the other handlers.
            this.ProcessCallBack(NetManager.CallBackType.GROUP_BATTLE_START_GAME, false, -100);
        }
    }
}
