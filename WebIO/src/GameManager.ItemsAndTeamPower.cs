/*
 * Checks whether item cards can be added, finds and removes owned items, and computes team power
 * scores for the player's own squad and for opponent teams defined in tables; it also stores match
 * rewards and reports battle results. The item methods work on myAllItemCardList, where each
 * ItemCardInfo is one stack with a remainCount, and they compare the list size against
 * myLimitItemSlot to decide whether a new slot is free. Every team power method uses the same
 * recipe: it adds up a per-player ability value across the 11-slot lineup, then adds a one-off
 * card bonus. That bonus is read from a blank PlayerInfo after the blank has been passed to
 * GetCardAbilities with the manager, uniform, shoes, mask and set deck inputs. The variants differ
 * only in where the players come from and in which flat bonuses or balance scaling apply. The
 * reward and game-over methods write to shared GameManager fields and pass the outcome on to
 * MissionManager or NetManager.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    #region 추가 메서드

    /// <summary>
    /// Returns whether count units of itemCode fit in the inventory without exceeding
    /// myLimitItemSlot. Items whose max count is 1 or 255 are checked only against free slots.
    /// Stackable items first try to top up an existing stack of the same code, and need a new slot
    /// only when nothing can absorb them. The inventory is not changed; this is only a prediction.
    /// </summary>
    public bool IsAddable_Item(int itemCode, int count)
    {
        BaseItemCard.ITEM_TYPE baseItemType = BaseItemCard.GetItemTypeByItemCode(itemCode);

        // A code that maps to no item type can never be added, so the method stops here before
        // GetBaseItemCard is called.
        if (baseItemType == BaseItemCard.ITEM_TYPE.NONE)
        {
            return false;
        }
        
        BaseItemCard card = GetBaseItemCard(itemCode);

        int maxCount = card.GetMaxCount();

        if (maxCount == 1 || maxCount == 255) // 맥스 1렙이면 무조건 그냥 추가 체크만 해준다.
        {
            // Fixed cards are subtracted, so they do not use up slots in this check. Example: 10
            // cards in the list, 2 of them fixed, adding 3, limit 12 gives 10 - 2 + 3 = 11 <= 12,
            // so the result is true. Each unit is counted as one slot here.
            if (Instance.myAllItemCardList.Count - Instance.myFixedItemCardList.Count + count <= Instance.myLimitItemSlot.v)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else // 그게 아니라면 아이템 리스트를 체크해본다.
        {
            int myItemListCount = myAllItemCardList.Count;
            
            // An empty inventory accepts any stackable item, so the else branch returns true at
            // once.
            if (myItemListCount > 0) // 0보다 클때 하나라도 검사를 한다는 소리이다.
            {
                // When the list is already larger than the limit, this branch is skipped and the
                // method falls through to the final return false.
                if (myItemListCount <= Instance.myLimitItemSlot.v)
                {
                    bool isFind = false;
                    
                    for (int i = 0; i < myItemListCount; i++)
                    {
                        var itemCardInfo = myAllItemCardList[i] as ItemCardInfo;

                        // A stack must match both the item type and the exact code. Stacks of
                        // other codes with the same type are ignored.
                        if (itemCardInfo.itemCard.baseItemType == baseItemType
                            && itemCardInfo.itemCard.GetItemCode() == itemCode)
                        {
                            isFind = true;
                            
                            int maxLv = itemCardInfo.itemCard.GetMaxCount();

                            // Full stacks are skipped. The first matching stack that still has
                            // room decides the result, and later stacks are never looked at.
                            if (itemCardInfo.remainCount < maxLv)
                            {
                                if (itemCardInfo.remainCount + count > maxLv)
                                {
                                    // Example: max 10, stack holds 7, adding 5. The stack absorbs
                                    // 3, leaving count = 5 - 3 = 2, which then needs one more
                                    // slot.
                                    count -= (maxLv - itemCardInfo.remainCount);
                                    
                                    // The leftover is checked against a single extra slot. With 20
                                    // cards and a limit of 20, 20 + 1 > 20, so the result is
                                    // false.
                                    if (count > 0 && myItemListCount + 1 > Instance.myLimitItemSlot.v)
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    return true; // 지금 가지고 있는 아이템 갯수가 맥스 갯수 보다 작고, 아이템을 더해도 맥스아이템 개수보다 작을때
                                }
                            }
                        }
                    }
                    
                    // Reached when no stack could absorb the item. A new slot is granted while a
                    // free slot remains, whether or not full stacks of this code exist.
                    if (myItemListCount < Instance.myLimitItemSlot.v)
                    {
                        return true; // 현재 가지고 있는 아이템 개수 보다 검사할 아이템 코드가 없을때. 
                    }
                }
            }
            else
            {
                return true;
            }
        }

        // Reached when the list is over the limit, or when no stack can absorb the item and no
        // free slot remains.
        return false;
    }

    // 패키지인지 체크
    public int IsPackItem(int itemCode)
    {
        int type = -1; // -1 : none, 0 : 장비아이템템 , 1 : 유닛 , 2 : 소모성 아이템 , 3 : 소비성 아이템

        // Codes 1 to 20000 give 0, 20001 to 30000 give 3, and 30001 to 200000 give 2. Zero,
        // negative codes and codes from 200001 up keep -1. Example: 25000 fails the first inner
        // test and passes the second, so it gives 3.
        if (1 <= itemCode && itemCode < 200001)
        {
            // item
            if (itemCode < 20001)
            {
                type = 0;
            }
            else if (itemCode < 30001)
            {
                type = 3;
            }
            else if (itemCode < 200001)
            {
                type = 2;
            }
        }

        return type;
    }

    /// <summary>
    /// True when at least one owned uniform or shoes card differs from the currently equipped code
    /// of its kind, meaning something else could be equipped. Only UNIFORM and SHOES are
    /// considered, and the loop stops at the first match.
    /// </summary>
    public bool hasEquipableItem
    {
        get
        {
            for (int i = 0; i < myAllItemCardList.Count; i++)
            {
                var itemCardInfo = myAllItemCardList[i] as ItemCardInfo;
                // Entries that are not ItemCardInfo make the as cast yield null and are skipped
                // instead of throwing.
                if (itemCardInfo != null)
                {
                    BaseItemCard card = itemCardInfo.itemCard;
                    if (card.baseItemType == BaseItemCard.ITEM_TYPE.UNIFORM)
                    {
                        if (card.GetItemCode()!= myUniformDeckCode.v)
                        {
                            return true;
                        }
                    }
                    else if (card.baseItemType == BaseItemCard.ITEM_TYPE.SHOES)
                    {
                        if (card.GetItemCode() != myShoesDeckCode.v)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Removes count units of itemCode, taking from the smallest stacks first and deleting each
    /// stack it empties. Returns false without changing anything when the total owned is less than
    /// count.
    /// </summary>
    public bool DeleteMyItemCard(int itemCode, int count = 1)
    {
        // For an item whose max count is 255 the total comes back as -1, so any positive count
        // fails this check and nothing is deleted.
        int total = GetMyItemTotalRemainCount(itemCode);

        if (total < count)
        {
            return false;
        }
        
        // Recorded before any removal. It tells the exact-match branch below whether this call
        // removes every unit of the code, which is the only case in which the equipped deck codes
        // are reset.
        bool bZero = (total == count);

        while (count > 0)
        {
            int removeIndex = -1;
            ItemCardInfo removeItemCard = null;

            // The scan keeps the matching stack with the lowest remainCount. Because of <=, a tie
            // goes to the later index. Example: stacks of 5 and 3 give the stack of 3.
            int maxRemainCount = int.MaxValue;
            
            for (int i = 0; i < myAllItemCardList.Count; i++)
            {
                var itemCard = myAllItemCardList[i] as ItemCardInfo;
                
                if (itemCard.itemCard != null && itemCard.itemCard.GetItemCode() == itemCode && itemCard.remainCount <= maxRemainCount)
                {
                    removeIndex = i;
                    removeItemCard = itemCard;
                    maxRemainCount = itemCard.remainCount;
                }
            }

            // No matching stack is left. Since the total was checked first, this is reached only
            // if the list changed in an unexpected way.
            if (removeIndex < 0 || removeItemCard == null)
            {
                return false;
            }

            // Partial use: the chosen stack stays in the list with a reduced count.
            if (removeItemCard.remainCount > count)
            {
                removeItemCard.remainCount -= count;
                return true;
            }
            
            if (removeItemCard.remainCount == count)
            {
                // 해당 아이템을 모두 제거했는데 오버로 끼어있다면 오버 아이템을 해제해준다.
                myAllItemCardList.RemoveAt(removeIndex);

                // Clearing the uniform or shoes deck code to 0 happens only when the last unit is
                // gone and the code is not the default one, so the default uniform and shoes
                // always stay equipped.
                if (bZero)
                {
                    if (itemCode == myUniformDeckCode.v && itemCode != myDefaultUniformDeckCode.v)
                    {
                        myUniformDeckCode.v = 0;
                    }

                    if (itemCode == myShoesDeckCode.v && itemCode != myDefaultShoesDeckCode.v)
                    {
                        myShoesDeckCode.v = 0;
                    }
                }
                
                return true;
            }
            
            // Example: stacks 3 and 5, deleting 4. The stack of 3 is removed and count becomes 1.
            // On the next pass the stack of 5 drops to 4 and the method returns true.
            if (removeItemCard.remainCount < count)
            {
                count -= removeItemCard.remainCount;
                myAllItemCardList.RemoveAt(removeIndex);
            }
        }
        
        return false;
    }

    // 유니폼 또는 신발이 업그래이드 됬을때 아이템 코드를 교체해준다
    public void ReChangeItem(int targetItemCode, int NewItemCode)
    {
        // Only shoes, uniform and ball target codes are replaced. For any other type the call does
        // nothing.
        BaseItemCard.ITEM_TYPE itemType = BaseItemCard.GetItemTypeByItemCode(targetItemCode);
        if (itemType == BaseItemCard.ITEM_TYPE.SHOES || itemType == BaseItemCard.ITEM_TYPE.UNIFORM || itemType == BaseItemCard.ITEM_TYPE.BALL)
        {
            BaseItemCard newCard = GetBaseItemCard(NewItemCode);
            // One ItemCardInfo object is inserted into both lists, so a later change to its
            // remainCount shows in both myAllItemCardList and myFixedItemCardList.
            ItemCardInfo newCardInfo = new ItemCardInfo();
            newCardInfo.itemCard = newCard;
            // The new card carries the total of all stacks of the old code. The first matching
            // stack in each list is replaced and any further stacks of the old code are removed.
            newCardInfo.remainCount = GetMyItemTotalRemainCount(targetItemCode);
            ItemCardInfo cardInfo = null;
            bool isReplaced = false;
            for (int i = 0; i < myAllItemCardList.Count; i++)
            {
                cardInfo = myAllItemCardList[i] as ItemCardInfo;
                if (cardInfo.itemCard != null && cardInfo.itemCard.GetItemCode() == targetItemCode)
                {
                    // Remove plus Insert at the same index swaps the card in place and keeps the
                    // list order. For later matches only the removal runs, so i-- makes the loop
                    // re-read the element that slid into index i.
                    myAllItemCardList.Remove(cardInfo);
                    if (isReplaced)
                    {
                        i--;
                        continue;
                    }
                    myAllItemCardList.Insert(i, newCardInfo);
                    isReplaced = true;
                }
            }
            // The flag is reset so that myFixedItemCardList gets its own in-place replacement,
            // using the same rule as the first list.
            isReplaced = false;
            for (int i = 0; i < myFixedItemCardList.Count; i++)
            {
                cardInfo = myFixedItemCardList[i] as ItemCardInfo;
                if (cardInfo.itemCard != null && cardInfo.itemCard.GetItemCode() == targetItemCode)
                {
                    myFixedItemCardList.Remove(cardInfo);
                    if (isReplaced)
                    {
                        i--;
                        continue;
                    }
                    myFixedItemCardList.Insert(i, newCardInfo);
                    isReplaced = true;
                }
            }
        }
    }

    /// <summary>
    /// Sums remainCount over every stack of itemCode in myAllItemCardList. The fixed list is not
    /// counted. Returns 0 when the code is not owned.
    /// </summary>
    public int GetMyItemTotalRemainCount(int itemCode)
    {
        int sum = 0;
        for (int i = 0; i < myAllItemCardList.Count; i++)
        {
            var cardInfo = myAllItemCardList[i] as ItemCardInfo;
            if (cardInfo.itemCard.GetItemCode() == itemCode)
            {
                if (cardInfo.itemCard.GetMaxCount() == 255)// 아이템 갯수가 255로 설정된 것은 최대 레벨이 없는 아이템이라는 의미임
                {
                    // Returns as soon as a matching card has max count 255, so -1 means unlimited
                    // rather than a real quantity.
                    return -1;
                }
                sum += cardInfo.remainCount;
            }
        }
        return sum;
    }

    /// <summary>
    /// Team power of the equipped deck. Each player's GetAverageAbility is added up over the 11
    /// deck slots, the card bonus is added, and the float is truncated to int.
    /// </summary>
    public int GetMyTeamPower()
    {
        float teamBalance = 1f; // 팀밸런스 수치

        string[] formations = new string[11];// 콜
        float power = 0f;
        for (int i = 0; i < 11; i++)
        {
            // Every one of the 11 myCardDeckId entries must resolve to an owned player, because
            // tableOriginCardInfo is read with no null check.
            PlayerInfo playerInfo = GetMyPlayerCardInfo(myCardDeckId[i]);
            formations[i] = playerInfo.tableOriginCardInfo.position;

            power += GetAverageAbility(playerInfo, teamBalance);
        }
        
        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        // All 11 array slots point to this one PlayerInfo, so whatever GetCardAbilities writes
        // through any slot ends up on the same object. ClearCardsAbility comes after the array is
        // filled but before the call, which still resets that same object.
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }

        nullPlayer.ClearCardsAbility();
        
        var managerInfo = GetDeckManagerCardInfo();
        GetCardAbilities(playerInfoList, managerInfo.tableOriginCardInfo.index, (int)managerInfo.activeSkillCount, GetMyCurrentEquipUniformCode(), GetMyCurrentEquipShoesCode(), myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v, formations);
        // Seven card ability fields are added together and the total is divided by 6f. Example:
        // seven bonuses of 6 each give 42 / 6 = 7 added to power.
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;

        int[] playerCode = new int[11];
        for (int i = 0; i < 11; i++)
        {
            PlayerInfo playerInfo = GetDeckPlayerCardInfo(i);
            playerCode[i] = playerInfo.tableOriginCardInfo.index;
        }

        float addPower = 0f;
        // The cast truncates toward zero. Example: 812.9 becomes 812.
        int teamPower = (int)(power + addPower);

        return teamPower;
    }

    /// <summary>
    /// Same as GetMyTeamPower, except that when a friend's player is on loan (UID above 0) the slot
    /// at specialModeSelected_SubstituteIndex uses specialModeLoanPlayerInfo instead of the owned
    /// card.
    /// </summary>
    public int GetMyTeamPowerWithLoadPlayer()
    {
        float teamBalance = 1f; // 팀밸런스 수치
        int[] playerCode = new int[11];
        string[] formations = new string[11];// 콜
        float power = 0f;
        for (int i = 0; i < 11; i++)
        {
            PlayerInfo playerInfo = null;
            // Both conditions are needed. A leftover substitute index with no loaned UID still
            // uses the owned deck player.
            if (specialModeLoaned_FriendPlayerUID.v > 0 && specialModeSelected_SubstituteIndex == i)
            {
                playerInfo = specialModeLoanPlayerInfo;
            }
            else
            {
                playerInfo = GetMyPlayerCardInfo(myCardDeckId[i]);
            }
            
            formations[i] = playerInfo.tableOriginCardInfo.position;
            power += GetAverageAbility(playerInfo, teamBalance);

            playerCode[i] = playerInfo.tableOriginCardInfo.index;
        }
        
        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }

        nullPlayer.ClearCardsAbility();
        
        var managerInfo = GetDeckManagerCardInfo();
        GetCardAbilities(playerInfoList, managerInfo.tableOriginCardInfo.index, (int)managerInfo.activeSkillCount, GetMyCurrentEquipUniformCode(), GetMyCurrentEquipShoesCode(), myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v, formations);
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;

        float addPower = 0f;
        int teamPower = (int)(power + addPower);

        return teamPower;
    }

    /// <summary>
    /// Computes the same total as GetMyTeamPower. The return type is float, but the value is
    /// already truncated to a whole number.
    /// </summary>
    public float GetMyTeamPlayerPower()
    {
        float teamBalance = 1f; // 팀밸런스 수치

        string[] formations = new string[11];// 콜
        float power = 0f;
        for (int i = 0; i < 11; i++)
        {
            PlayerInfo playerInfo = GetMyPlayerCardInfo(myCardDeckId[i]);
            formations[i] = playerInfo.tableOriginCardInfo.position;

            power += GetAverageAbility(playerInfo, teamBalance);
        }
        
        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }

        nullPlayer.ClearCardsAbility();
        
        var managerInfo = GetDeckManagerCardInfo();
        GetCardAbilities(playerInfoList, managerInfo.tableOriginCardInfo.index, (int)managerInfo.activeSkillCount, GetMyCurrentEquipUniformCode(), GetMyCurrentEquipShoesCode(), myMaskDeckCode.v, myMaskDeckLevel.v, mySetDeckIndex.v, formations);
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;

        int[] playerCode = new int[11];
        for (int i = 0; i < 11; i++)
        {
            PlayerInfo playerInfo = GetDeckPlayerCardInfo(i);
            playerCode[i] = playerInfo.tableOriginCardInfo.index;
        }

        float addPower = 0f;
        // With addPower at 0 this is just the int-truncated power. Example: 640.7 gives 640 - 0 =
        // 640.
        return (int)(power + addPower) - (int)addPower;
    }

    
    /// <summary>
    /// Team power for a given lineup, returned as a whole-number string. Each player contributes (7
    /// table abilities times teamBalance plus their add_ values) / 6, and the card bonus is built
    /// from the supplied equipment and manager inputs.
    /// </summary>
    public string GetTeamPower(PlayerInfo[] playerInfoList, int formationIndex, int managerCode, int managerActiveSkillCount, int uniformCode, int shoesCode, int maskCode, int maskLevel, int setDeckCode, float teamBalance = 1f)
    {
        float power = 0f;
        int[] playerCode = new int[11]; // 세트 덱 보너스 체크 할 때 필요한 코드
        string[] formations = new string[11];
        // The loop runs over playerInfoList.Length but writes into arrays of size 11, so the list
        // must hold at most 11 non-null players.
        for (int i = 0; i < playerInfoList.Length; i++)
        {
            PlayerInfo playerInfo = playerInfoList[i];
            
            playerCode[i] = playerInfo.tableOriginCardInfo.index;
            formations[i] = playerInfo.tableOriginCardInfo.position;
            // 스틸업그레이드 수치가 추가됨
            // 스코어는 (각 6개능력치 평균 + 스틸 업그레이드 수치) 의 11명 평균
            float teamPower = 0f;
            teamPower += playerInfo.tableOriginCardInfo.speed_ability * teamBalance + playerInfo.add_speed_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.shoot_ability * teamBalance + playerInfo.add_shoot_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.passing_ability * teamBalance + playerInfo.add_passing_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.defensive_ability * teamBalance + playerInfo.add_defensive_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.stamina_ability * teamBalance + playerInfo.add_stamina_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.catch_ability * teamBalance + playerInfo.add_catch_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.dribble_ability * teamBalance + playerInfo.add_dribble_ability.v;
            power += teamPower / 6f;
        }
        
        PlayerInfo[] playerInfoList_forCard = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList_forCard[i] = nullPlayer;
        }

        nullPlayer.ClearCardsAbility();
        
        GetCardAbilities(playerInfoList_forCard, managerCode, managerActiveSkillCount, uniformCode, shoesCode, maskCode, maskLevel, setDeckCode, formations);
        

        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;

        // The float is truncated before formatting. Example: 731.6 becomes "731".
        return ((int)power).ToString();
    }
    //요아래꺼는 TableData에서 Dummy팀에 관한 Struct를 받아와서 사용하도록 되어있음.
    public float GetTeamPower(SpecialStageTeam getTeamTable)
    {
        // teamBalance is stored as a percentage. Example: 80 gives 0.8f, which scales each table
        // ability before the team's flat per-ability bonus is added unscaled.
        float teamBalance = getTeamTable.teamBalance * 0.01f; // 팀밸런스 수치

        float power = 0f;
        string[] formations = new string[11];
        for(int i = 0; i < 11; i++)
        {
            PlayerCard playerInfo = GetPlayerCardTable(getTeamTable.playerIndex[i]);
            formations[i] = playerInfo.position;
            // 스틸업그레이드 수치가 추가됨
            // 스코어는 (각 6개능력치 평균 + 스틸 업그레이드 수치) 의 11명 평균
            float teamPower = 0f;
            teamPower += playerInfo.shoot_ability * teamBalance + getTeamTable.shoot_ability;
            teamPower += playerInfo.dribble_ability * teamBalance + getTeamTable.dribble_ability;
            teamPower += playerInfo.defensive_ability * teamBalance + getTeamTable.defensive_ability;
            teamPower += playerInfo.passing_ability * teamBalance + getTeamTable.passing_ability;
            teamPower += playerInfo.speed_ability * teamBalance + getTeamTable.speed_ability;
            teamPower += playerInfo.catch_ability * teamBalance + getTeamTable.catch_ability;
            teamPower += playerInfo.stamina_ability * teamBalance + getTeamTable.stamina_ability;
            power += teamPower / 6f;
        }

        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }
        nullPlayer.ClearCardsAbility();
        // Table teams always use active skill count 1 and pass 0 for shoes, mask code, mask level
        // and set deck, so only the manager and uniform shape the bonus.
        GetCardAbilities(playerInfoList, getTeamTable.managerCode, 1, getTeamTable.uniformIndex, 0,0,0,0, formations);
        
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;
        return power;
    }
    /// <summary>
    /// Power for a table-defined team. Abilities are scaled by teamBalance percent with no flat
    /// bonus, and the card bonus includes the table's set deck along with manager and uniform. The
    /// float is returned untruncated.
    /// </summary>
    public float GetWorldcupTeamPower(WorldcupTeamTable getTeamTable)
    {
        float teamBalance = getTeamTable.teamBalance * 0.01f; // 팀밸런스 수치

        float power = 0f;
        string[] formations = new string[11];
        for(int i = 0; i < 11; i++)
        {
            PlayerCard playerInfo = GetPlayerCardTable(getTeamTable.playerCode[i]);
            formations[i] = playerInfo.position;
            // 스틸업그레이드 수치가 추가됨
            // 스코어는 (각 6개능력치 평균 + 스틸 업그레이드 수치) 의 11명 평균
            float teamPower = 0f;
            teamPower += playerInfo.shoot_ability * teamBalance;
            teamPower += playerInfo.dribble_ability * teamBalance;
            teamPower += playerInfo.defensive_ability * teamBalance;
            teamPower += playerInfo.passing_ability * teamBalance;
            teamPower += playerInfo.speed_ability * teamBalance;
            teamPower += playerInfo.catch_ability * teamBalance;
            teamPower += playerInfo.stamina_ability * teamBalance;
            power += teamPower / 6f;
        }

        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }
        nullPlayer.ClearCardsAbility();
        
        GetCardAbilities(playerInfoList, getTeamTable.managerCode,1,getTeamTable.uniformCode,0,0,0,getTeamTable.setDeckCode, formations);
        
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;
        return power;
    }
    /// <summary>
    /// Power for a league opponent in the given round. Each scaled ability also gets a flat bonus
    /// from the level table row chosen by the player's grade, the round and the year.
    /// </summary>
    public float GetTeamPower(SingleLeagueTeamTable getTeamTable, int round)
    {
        // Packs three numbers into one key. Example: grade 2, round 5, year 3 gives 200000 + 500 +
        // 3 = 200503. This holds only while round stays below 1000 and year below 100.
        int levelTableIndex = (mySingleLeagueGrade * 100000) + (round * 100) + (mySingleLeagueYear);
        SingleLeaguelevelTable getLevelTable = GetSingleLeaguelevelTable(levelTableIndex);

        float teamBalance = getTeamTable.team_balance * 0.01f; // 팀밸런스 수치

        float power = 0f;
        string[] formations = new string[11];
        for(int i = 0; i < 11; i++)
        {
            PlayerCard playerInfo = GetPlayerCardTable(getTeamTable.player[i]);
            formations[i] = playerInfo.position;
            // 스틸업그레이드 수치가 추가됨
            // 스코어는 (각 6개능력치 평균 + 스틸 업그레이드 수치) 의 11명 평균
            float teamPower = 0f;
            teamPower += (playerInfo.shoot_ability * teamBalance + getLevelTable.shoot_ability);
            teamPower += (playerInfo.dribble_ability * teamBalance + getLevelTable.dribble_ability);
            teamPower += (playerInfo.defensive_ability * teamBalance + getLevelTable.defensive_ability);
            teamPower += (playerInfo.passing_ability * teamBalance + getLevelTable.passing_ability);
            teamPower += (playerInfo.speed_ability * teamBalance + getLevelTable.speed_ability);
            teamPower += (playerInfo.catch_ability * teamBalance + getLevelTable.catch_ability);
            teamPower += (playerInfo.stamina_ability * teamBalance + getLevelTable.stamina_ability);
            power += teamPower / 6f;
        }

        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }
        nullPlayer.ClearCardsAbility();

        GetCardAbilities(playerInfoList, getTeamTable.manager, 1, getTeamTable.uniform_number, 0, 0, 0, getTeamTable.setDeck, formations);
        
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;
        return power;
    }
    /// <summary>
    /// Same recipe as GetWorldcupTeamPower but reads a cup team table. Abilities are scaled by
    /// team_balance percent with no flat bonus, and the round argument does not enter the result.
    /// </summary>
    public float GetCupTeamPower(CupTeamTable getTeamTable, int round = 1)
    {
        float teamBalance = getTeamTable.team_balance * 0.01f; // 팀밸런스 수치

        float power = 0f;
        string[] formations = new string[11];
        for(int i = 0; i < 11; i++)
        {
            PlayerCard playerInfo = GetPlayerCardTable(getTeamTable.player[i]);
            formations[i] = playerInfo.position;
            // 스틸업그레이드 수치가 추가됨
            // 스코어는 (각 6개능력치 평균 + 스틸 업그레이드 수치) 의 11명 평균
            float teamPower = 0f;
            teamPower += playerInfo.shoot_ability * teamBalance;
            teamPower += playerInfo.dribble_ability * teamBalance;
            teamPower += playerInfo.defensive_ability * teamBalance;
            teamPower += playerInfo.passing_ability * teamBalance;
            teamPower += playerInfo.speed_ability * teamBalance;
            teamPower += playerInfo.catch_ability * teamBalance;
            teamPower += playerInfo.stamina_ability * teamBalance;
            power += teamPower / 6f;
        }

        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }
        nullPlayer.ClearCardsAbility();
        
        GetCardAbilities(playerInfoList, getTeamTable.manager, 1, getTeamTable.uniform_number, 0, 0, 0, getTeamTable.setDeck, formations);
        
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;
        return power;
    }

    /// <summary>
    /// Power preview while building a team from raw table codes, with no owned-card upgrades.
    /// Returned as a truncated whole-number string.
    /// </summary>
    public string GetCurrentTeamPowerForTeamCreate(int[] playerCodes, int managerCode, int uniformCode, int formationCode)
    {
        float teamBalance = 1f; // 팀밸런스 수치
        float power = 0f;
        string[] formations = new string[11];
        for (int i = 0; i < 11; i++)
        {
            PlayerCard playerInfo = GetPlayerCardTable(playerCodes[i]);
            // Unknown codes add nothing, and their formation entry stays null in the array passed
            // to GetCardAbilities.
            if (playerInfo != null)
            {
                formations[i] = playerInfo.position;
                float teamPower = 0f;
                teamPower += playerInfo.shoot_ability * teamBalance;
                teamPower += playerInfo.dribble_ability * teamBalance;
                teamPower += playerInfo.passing_ability * teamBalance;
                teamPower += playerInfo.defensive_ability * teamBalance;
                teamPower += playerInfo.speed_ability * teamBalance;
                teamPower += playerInfo.stamina_ability * teamBalance;
                teamPower += playerInfo.catch_ability * teamBalance;

                power += teamPower / 6f;
            }
        }

        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }

        nullPlayer.ClearCardsAbility();
        
        GetCardAbilities(playerInfoList, managerCode, 1, uniformCode, 0, 0, 0, 0, formations);
        
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;
        return ((int)power).ToString();
    }

    /// <summary>
    /// Power for a table-defined battle team, truncated to int. The scaling and card bonus follow
    /// GetTeamPower(SpecialStageTeam), but no flat per-ability bonus is added.
    /// </summary>
    public int GetBattleDummyTeamPower(BattleDummyTeamTable getTeamTable)
    {
        // Percent-to-factor conversion. Example: teamBalance 120 gives 1.2f.
        float teamBalance = (float)getTeamTable.teamBalance * 0.01f; // 팀밸런스 수치

        float power = 0;
        string[] formations = new string[11];
        for(int i = 0; i < 11; i++)
        {
            PlayerCard playerInfo = GetPlayerCardTable(getTeamTable.playerCode[i]);
            formations[i] = playerInfo.position;
            // 스틸업그레이드 수치가 추가됨
            // 스코어는 (각 6개능력치 평균 + 스틸 업그레이드 수치) 의 11명 평균
            float teamPower = 0;
            teamPower += (float)playerInfo.shoot_ability * teamBalance;
            teamPower += (float)playerInfo.dribble_ability * teamBalance;
            teamPower += (float)playerInfo.defensive_ability * teamBalance;
            teamPower += (float)playerInfo.passing_ability * teamBalance;
            teamPower += (float)playerInfo.speed_ability * teamBalance;
            teamPower += (float)playerInfo.catch_ability * teamBalance;
            teamPower += (float)playerInfo.stamina_ability * teamBalance;
            power += (float)teamPower / 6;
        }

        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }
        nullPlayer.ClearCardsAbility();
        
        GetCardAbilities(playerInfoList, getTeamTable.managerCode, 1, getTeamTable.uniformCode, 0,0,0,0, formations);
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;
        
        ManagerCardTable managerCardTable = Instance.GetManagerTableData(getTeamTable.managerCode);
        if (managerCardTable != null)
        {
            int managerFormationCode = getTeamTable.formationIndex == 0 ? managerCardTable.formation_1 : managerCardTable.formation_2;
        }

        return (int)power;
    }

    /// <summary>
    /// Power used on the team management screen. There is no team balance scaling, each player also
    /// gets totalAddAbility once before the /6, and the set deck bonus is dropped when the set is
    /// inactive for these players.
    /// </summary>
    public int GetTeamPowerForTeamManaging(PlayerInfo[] playerInfoList, int totalAddAbility, int formationIndex, int managerCode, int managerActiveSkillCount, int uniformCode, int shoesCode, int maskCode, int maskLevel, int setDeckCode)
    {
        if (setDeckCode > 0)
        {
            long[] uid = new long[11];
            for (int i = 0; i < 11; i++)
            {
                uid[i] = playerInfoList[i].uniqId;
            }

            // When SetDeckManager reports the set as inactive for these 11 unique IDs, setDeckCode
            // becomes 0, so GetCardAbilities adds no set deck bonus.
            if (SetDeckManager.Instance.CheckDeactiveSetDeck(uid))
            {
                setDeckCode = 0;
            }
        }

        float power = 0f;
        int[] teamPlayerCode = new int[11];
        string[] formations = new string[11];

        for (int i = 0; i < playerInfoList.Length; i++)
        {
            PlayerInfo playerInfo = playerInfoList[i];
            teamPlayerCode[i] = playerInfo.tableOriginCardInfo.index;
            formations[i] = playerInfo.tableOriginCardInfo.position;

            float teamPower = 0f;
            teamPower += playerInfo.tableOriginCardInfo.speed_ability + playerInfo.add_speed_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.shoot_ability + playerInfo.add_shoot_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.passing_ability + playerInfo.add_passing_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.defensive_ability + playerInfo.add_defensive_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.stamina_ability + playerInfo.add_stamina_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.catch_ability + playerInfo.add_catch_ability.v;
            teamPower += playerInfo.tableOriginCardInfo.dribble_ability + playerInfo.add_dribble_ability.v;
            // Added to the sum before dividing by 6. Example: totalAddAbility 12 raises each
            // player by 2, and the team by 22 across 11 players.
            teamPower += totalAddAbility;

            power += teamPower / 6f;
        }

        PlayerInfo[] playerInfoList_Card = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList_Card[i] = nullPlayer;
        }

        nullPlayer.ClearCardsAbility();

        GetCardAbilities(playerInfoList_Card, managerCode, managerActiveSkillCount, uniformCode, shoesCode, maskCode, maskLevel, setDeckCode, formations);

        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;

        return (int)power;
    }

    /// <summary>
    /// Power of an arbitrary lineup of owned player IDs. Returns 0 as soon as any ID does not
    /// resolve to an owned player, so a partly filled lineup scores nothing.
    /// </summary>
    public float GetPlayerPower(long[] playerIds, int managerCode, int managerActiveSkillCount, int formation, int uniformCode, int shoesCode, int maskCode, int maskLevel, int setDeckCode)
    {
        float teamBalance = 1f; // 팀밸런스 수치

        int[] playerCode = new int[11]; // 콜
        string[] formations = new string[11];

        float power = 0f;
        for (int i = 0; i < 11; i++)
        {
            PlayerInfo playerInfo = GetMyPlayerCardInfo(playerIds[i]);

            if (playerInfo == null)
            {
                return 0;
            }

            playerCode[i] = playerInfo.tableOriginCardInfo.index;
            formations[i] = playerInfo.tableOriginCardInfo.position;

            // playerIds[i] is a long, so this calls the owned-player overload. Passing an int
            // would pick the table-code overload instead.
            power += GetAverageAbility(playerIds[i], teamBalance);
        }

        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }

        nullPlayer.ClearCardsAbility();

        GetCardAbilities(playerInfoList, managerCode, managerActiveSkillCount, uniformCode, shoesCode, maskCode,
            maskLevel, setDeckCode, formations);
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;

        float addPower = 0;
        
        power += addPower;

        return (int)power - (int)addPower;
    }

    /// <summary>
    /// Like GetPlayerPower, but the slot at specialModeSubstitued_PlayerIndex uses the loaned
    /// player. The other IDs are not null-checked, and the float is returned untruncated.
    /// </summary>
    public float GetPlayerPower_Loan(long[] playerIds, int managerCode, int managerActiveSkillCount, int formation, int uniformCode, int shoesCode, int maskCode, int maskLevel, int setDeckCode)
    {
        float teamBalance = 1f; // 팀밸런스 수치

        string[] formations = new string[11];

        float power = 0f;
        for (int i = 0; i < 11; i++)
        {
            // No loan UID is checked here, so whatever index is stored always swaps in
            // specialModeLoanPlayerInfo.
            if (specialModeSubstitued_PlayerIndex.v == i)
            {
                formations[i] = specialModeLoanPlayerInfo.tableOriginCardInfo.position;
                power += GetAverageAbility(specialModeLoanPlayerInfo, teamBalance);
            }
            else
            {
                PlayerInfo playerInfo = GetMyPlayerCardInfo(playerIds[i]);

                formations[i] = playerInfo.tableOriginCardInfo.position;

                power += GetAverageAbility(playerInfo, teamBalance);
            }
        }

        PlayerInfo[] playerInfoList = new PlayerInfo[11];
        PlayerInfo nullPlayer = new PlayerInfo();// 비어있는 선수
        for (int i = 0; i < 11; ++i)
        {
            playerInfoList[i] = nullPlayer;
        }

        nullPlayer.ClearCardsAbility();

        GetCardAbilities(playerInfoList, managerCode, managerActiveSkillCount, uniformCode, shoesCode, maskCode,
            maskLevel, setDeckCode, formations);
        power += (nullPlayer.cards_shoot_ability + nullPlayer.cards_dribble_ability + nullPlayer.cards_defensive_ability + nullPlayer.cards_passing_ability + nullPlayer.cards_speed_ability + nullPlayer.cards_catch_ability + nullPlayer.cards_stamina_ability) / 6f;
        
        return power;
    }

    /// <summary>
    /// Returns 0 for an ID that does not resolve to an owned player, so callers cannot tell a
    /// missing player from one whose average is 0.
    /// </summary>
    public float GetAverageAbility(long id, float teamBalance = 1f)
    {
        PlayerInfo playerInfo = null;

        playerInfo = Instance.GetMyPlayerCardInfo(id);

        if (playerInfo != null)
        {
            return GetAverageAbility(playerInfo, teamBalance);
        }

        return 0f;
    }

    /// <summary>
    /// Adds the seven table abilities, each scaled by teamBalance, plus each upgrade value added
    /// unscaled, then divides by 6. Example: all seven at 60 with +3 each at balance 1 gives 7 * 63
    /// / 6 = 73.5.
    /// </summary>
    public float GetAverageAbility(PlayerInfo playerInfo, float teamBalance = 1f)
    {
        float playerPower = 0f;
        playerPower += playerInfo.tableOriginCardInfo.speed_ability * teamBalance + playerInfo.add_speed_ability.v;
        playerPower += playerInfo.tableOriginCardInfo.shoot_ability * teamBalance + playerInfo.add_shoot_ability.v;
        playerPower += playerInfo.tableOriginCardInfo.passing_ability * teamBalance + playerInfo.add_passing_ability.v;
        playerPower += playerInfo.tableOriginCardInfo.defensive_ability * teamBalance + playerInfo.add_defensive_ability.v;
        playerPower += playerInfo.tableOriginCardInfo.stamina_ability * teamBalance + playerInfo.add_stamina_ability.v;
        playerPower += playerInfo.tableOriginCardInfo.catch_ability * teamBalance + playerInfo.add_catch_ability.v;
        playerPower += playerInfo.tableOriginCardInfo.dribble_ability * teamBalance + playerInfo.add_dribble_ability.v;
        playerPower = playerPower / 6f;

        return playerPower;
    }

    /// <summary>
    /// The lookup is by table card code, not by owned player ID. An unknown code gives 0.
    /// </summary>
    public float GetAverageAbility(int code, float teamBalance)
    {
        PlayerCard getCard = Instance.GetPlayerCardTable(code);
        if (getCard != null)
        {
            return GetAverageAbility(getCard, teamBalance);
        }

        return 0f;
    }

    /// <summary>
    /// Like the PlayerInfo overload but with no upgrade values: seven scaled table abilities
    /// divided by 6.
    /// </summary>
    private float GetAverageAbility(PlayerCard card, float teamBalance)
    {
        float playerPower = 0f;
        playerPower += card.speed_ability * teamBalance;
        playerPower += card.shoot_ability * teamBalance;
        playerPower += card.passing_ability * teamBalance;
        playerPower += card.defensive_ability * teamBalance;
        playerPower += card.stamina_ability * teamBalance;
        playerPower += card.catch_ability * teamBalance;
        playerPower += card.dribble_ability * teamBalance;
        playerPower = playerPower / 6f;

        return playerPower;
    }

    #endregion
    
    #region 리워드

    /// <summary>
    /// Stores up to three reward items and three gold amounts for the result screen. An item goes
    /// into the inventory only when its code is above 0 and its add flag is set; otherwise it is
    /// counted in rewardItemSendMailCount.
    /// </summary>
    public void SetReward(int itemCode1, int itemCode2, int itemCode3, int itemCount1, int itemCount2, int itemCount3, bool addItem1, bool addItem2, bool addItem3, long gameGold, long fieldGold, long missionGold)
    {
        rewardItemSendMailCount = 0;
        
        // A code of 0 or less counts neither as added nor as mailed, yet it is still written into
        // rewardItemCode below.
        if (itemCode1 > 0 && addItem1)
        {
            Instance.AddNewMyItemCard(itemCode1, itemCount1);
        }else if (itemCode1 > 0 && !addItem1)
        {
            rewardItemSendMailCount += 1;
        }

        if (itemCode2 > 0 && addItem2)
        {
            Instance.AddNewMyItemCard(itemCode2, itemCount2);
        }else if (itemCode2 > 0 && !addItem2)
        {
            rewardItemSendMailCount += 1;
        }

        if (itemCode3 > 0 && addItem3)
        {
            Instance.AddNewMyItemCard(itemCode3, itemCount3);
        }else if (itemCode3 > 0 && !addItem3)
        {
            rewardItemSendMailCount += 1;
        }

        // 보상을 순서대로 배열에 넣어주는 작업
        rewardItemCode[0] = itemCode1;
        // Slots are filled in argument order, so rewardItemCode and rewardItemCount pair up by
        // index 0 to 2.
        rewardItemCode[1] = itemCode2;
        rewardItemCode[2] = itemCode3;
        
        rewardItemCount[0] = itemCount1;
        rewardItemCount[1] = itemCount2;
        rewardItemCount[2] = itemCount3;

        rewardGameGold = gameGold;
        rewardFieldGold = fieldGold;
        rewardMissionGold = missionGold;
        
        // The three gold sums are added as long and then cast to int before MissionManager
        // receives the total.
        MissionManager.Instance.GetGold((int)(rewardGameGold + rewardFieldGold + rewardMissionGold));
    }

    /// <summary>
    /// Sends the match end request, and the response always goes to ResultBattleLeagueGameOver.
    /// Super cup takes priority over battleGameType, and battle types other than friend or group
    /// send nothing.
    /// </summary>
    public void BattleLeagueGameOver()
    {
        if (superCupModeGame)
        {
            // The super cup request carries only the two scores. The friend and group requests
            // below also send stageTotalGold.
            NetManager.Instance.SupercupGameEndRequest(ResultBattleLeagueGameOver, myTeamScore.v, enemyTeamScore.v);
        }
        else
        {
            if (battleGameType.v == (int) BATTLE_GAME_TYPE.NET_FRIEND)
            {
                NetManager.Instance.FriendBattleGameEndRequest(ResultBattleLeagueGameOver, stageTotalGold.v,
                    myTeamScore.v, enemyTeamScore.v);
            }
            else if (battleGameType.v == (int) BATTLE_GAME_TYPE.NET_GROUP)
            {
                NetManager.Instance.GroupBattleGameEndRequest(ResultBattleLeagueGameOver, stageTotalGold.v,
                    myTeamScore.v, enemyTeamScore.v);
            }
        }
    }

    #endregion
    
}
