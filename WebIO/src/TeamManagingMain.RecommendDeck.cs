/*
 * Builds a recommended eleven-card lineup for the formation in ChangeFormation and applies it to
 * the team screen. SetRecommendPlayerCard fills RecommendPlayerCard in four passes over the
 * formation map: attackers, then the goalkeeper, then defenders, then midfielders. For each slot
 * it asks a FindRecommend_ method, which narrows the owned cards through a chain of RecommendDeck_
 * filters; each filter keeps only the cards that tie for the highest value of one stat. Card IDs
 * picked in the same group, names picked in any group, and a budget from the running cost are
 * passed down so each pick depends on the ones before it. ApplyRecommendResult then writes the
 * lineup into SelectionPlayerScript and rebuilds the substitute list, and CheckAndResetOutLeader
 * moves the leader role when the deck's leader card is no longer in the lineup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class TeamManagingMain : MonoBehaviour
{
    /// <summary>
    /// Fills RecommendPlayerCard with one card ID per formation slot and returns true when no two
    /// filled slots share a card name. On a name clash it clears all 11 slots to 0 and returns
    /// false, so the caller gets either a complete lineup or nothing. Slot indexes come from each
    /// formation entry's playerIndex, so the lineup is assumed to have exactly 11 slots.
    /// </summary>
    public bool SetRecommendPlayerCard()
    {
		// Records the slot that currently holds representPlayerId. If that card is not in the
		// current eleven, ChangeLeaderSlot keeps whatever value it had before, and
		// CheckAndResetOutLeader relies on that value.
		for ( int i = 0; i < 11; i++) {
            if (SelectionPlayerScript.PlayerCardID[i] == GameManager.Instance.representPlayerId.v) {
                ChangeLeaderSlot = i;
                break;
            }
        }

        string debugMsg = string.Empty;

        // A fresh array on every call, so any slot that no formation entry covers stays 0.
        RecommendPlayerCard = new long[11];

        // Per-group lists of the IDs picked so far. Each list is passed only to searches in its
        // own group, where it excludes cards by ID. Entries not yet filled stay 0.
        long[] att = new long[11];
        long[] mid = new long[11];
        long[] def = new long[11];
        long[] gk = new long[11];
        // Names of every card picked so far in all groups, indexed by selectedPlayerCount. Because
        // RecommendDeck_Position also excludes by name, a defender search cannot return a card
        // with the same name as an attacker already chosen.
        string[] chosenList = new string[11];

        int attCount = 0;
        int midCount = 0;
        int defCount = 0;
        int gkCount = 0;


        // selectedPlayerCount counts filled slots across all passes. currentCost adds up the table
        // cost of the picks that have card info. Both feed GetRecommendableCost before every pick.
        int selectedPlayerCount = 0;
        int currentCost = 0;

        // Pre-processing step that must run before the first pick.
        SetRecommendPlayerCard_preProccess ();
        //1. 공,골1,수,미까지 선택.
        foreach (KeyValuePair<int, object> elem in GameManager.Instance.formationMap)
        {
            // First pass: only attacker slots of the chosen formation, so attackers get the first
            // share of the budget.
            GameManager.Formation tempInfo = elem.Value as GameManager.Formation;

			if(ChangeFormation == tempInfo.formation) {
				if(tempInfo.position == "WF" || tempInfo.position == "CF")	//공격수
                {
                    // The budget is recomputed before each pick from the count, the cost so far
                    // and the partly filled array. Each earlier pick can therefore shrink the
                    // budget for every later one.
                    int availableCost = GetRecommendableCost(selectedPlayerCount, currentCost, RecommendPlayerCard);
                    RecommendPlayerCard[tempInfo.playerIndex] 
                        = FindRecommend_Attacker(tempInfo.position, att, chosenList, availableCost);
                    // Fallback order for an empty result (0). A WF slot with no affordable,
                    // unexcluded WF tries CF with the same budget and exclusions, and a CF slot
                    // tries WF. If that also fails, the slot keeps its current card.
                    if (RecommendPlayerCard[tempInfo.playerIndex] == 0) {
                        if (tempInfo.position == "WF") {
                            RecommendPlayerCard[tempInfo.playerIndex]
                                = FindRecommend_Attacker("CF", att, chosenList, availableCost);
                        } else if (tempInfo.position == "CF") {
                            RecommendPlayerCard[tempInfo.playerIndex]
                                = FindRecommend_Attacker("WF", att, chosenList, availableCost);
                        }

                        if (RecommendPlayerCard[tempInfo.playerIndex] == 0) {
                            // This fallback card is not checked against chosenList or the budget,
                            // so it can repeat a name already picked. The uniqueness check after
                            // the four passes catches that case.
                            RecommendPlayerCard[tempInfo.playerIndex]
                                = SelectionPlayerScript.PlayerCardID[tempInfo.playerIndex];
                        }
                    }
                    // The fallback card is stored too, so later attacker searches exclude it by
                    // ID.
                    att[attCount] = RecommendPlayerCard[tempInfo.playerIndex];

                    GameManager.PlayerInfo test = GameManager.Instance.GetMyPlayerCardInfo(RecommendPlayerCard[tempInfo.playerIndex]);
                    // When the card has no info, no name or cost is recorded but
                    // selectedPlayerCount still advances. That leaves a null entry in chosenList,
                    // which matches no card name.
                    if (test != null) {
                        chosenList[selectedPlayerCount] = test.tableOriginCardInfo.targetName;
                        currentCost += test.tableOriginCardInfo.cost;
                        Debug.Log(test.tableOriginCardInfo.cost + "짜리 " + test.tableOriginCardInfo.targetName + " 뽑힘");
                    }
                    attCount++;
                    selectedPlayerCount++;
                }
                
		    }
        }
        Debug.Log(attCount + "명 뽑힘");

        foreach (KeyValuePair<int, object> elem in GameManager.Instance.formationMap)
        {
            GameManager.Formation tempInfo = elem.Value as GameManager.Formation;

            if (ChangeFormation == tempInfo.formation) {
				// The goalkeeper pass has no alternate position. An empty result goes straight
				// back to the slot's current card.
				if(tempInfo.position == "GK") //골키퍼
                {
                    // Budget is taken after all attackers, so the goalkeeper search sees what the
                    // attackers left.
                    int availableCost = GetRecommendableCost(selectedPlayerCount, currentCost, RecommendPlayerCard);
                    RecommendPlayerCard[tempInfo.playerIndex] 
                        = FindRecommend_GoalKeeper(tempInfo.position, gk, chosenList, availableCost);
                    if (RecommendPlayerCard[tempInfo.playerIndex] == 0) {
                        RecommendPlayerCard[tempInfo.playerIndex]
                            = SelectionPlayerScript.PlayerCardID[tempInfo.playerIndex];
                    }
                    gk[gkCount] = RecommendPlayerCard[tempInfo.playerIndex];

                    GameManager.PlayerInfo test = GameManager.Instance.GetMyPlayerCardInfo(RecommendPlayerCard[tempInfo.playerIndex]);
                    if (test != null) {
                        chosenList[selectedPlayerCount] = test.tableOriginCardInfo.targetName;
                        currentCost += test.tableOriginCardInfo.cost;
                        Debug.Log(test.tableOriginCardInfo.cost + "짜리 " + test.tableOriginCardInfo.targetName + " 뽑힘");
                    }
                    gkCount++;
                    selectedPlayerCount++;
                }
            }
        }

        foreach (KeyValuePair<int, object> elem in GameManager.Instance.formationMap)
        {
            GameManager.Formation tempInfo = elem.Value as GameManager.Formation;
            if (ChangeFormation == tempInfo.formation) {
				// Defender pass, where CB and WB stand in for each other in the same way WF and CF
				// do for attackers.
				if(tempInfo.position == "CB" || tempInfo.position == "WB") //수비수
                {
                    int availableCost = GetRecommendableCost(selectedPlayerCount, currentCost, RecommendPlayerCard);
                    RecommendPlayerCard[tempInfo.playerIndex] 
                        = FindRecommend_Defender(tempInfo.position, def, chosenList, availableCost);
                    if (RecommendPlayerCard[tempInfo.playerIndex] == 0) {
                        // The alternate search reuses the same availableCost. It is not recomputed
                        // between the two tries because nothing was added in between.
                        if (tempInfo.position == "CB") {
                            RecommendPlayerCard[tempInfo.playerIndex]
                                = FindRecommend_Defender("WB", def, chosenList, availableCost);
                        } else if (tempInfo.position == "WB") {
                            RecommendPlayerCard[tempInfo.playerIndex]
                                = FindRecommend_Defender("CB", def, chosenList, availableCost);
                        }

                        if (RecommendPlayerCard[tempInfo.playerIndex] == 0) {
                            RecommendPlayerCard[tempInfo.playerIndex]
                                = SelectionPlayerScript.PlayerCardID[tempInfo.playerIndex];
                        }
                    }
                    // Stored even when it is the fallback card, so it is excluded by ID from later
                    // defender searches.
                    def[defCount] = RecommendPlayerCard[tempInfo.playerIndex];

                    GameManager.PlayerInfo test = GameManager.Instance.GetMyPlayerCardInfo(RecommendPlayerCard[tempInfo.playerIndex]);
                    if (test != null) {
                        chosenList[selectedPlayerCount] = test.tableOriginCardInfo.targetName;
                        currentCost += test.tableOriginCardInfo.cost;
                    }
                    defCount++;
                    selectedPlayerCount++;
                }
            }
        }

        foreach (KeyValuePair<int, object> elem in GameManager.Instance.formationMap)
        {
            GameManager.Formation tempInfo = elem.Value as GameManager.Formation;

			if(ChangeFormation == tempInfo.formation) {
                // Midfielders are picked last and receive whatever budget is left after the other
                // three groups.
                if (tempInfo.position == "WM" || tempInfo.position == "CM") //미드필더
                {
                    int availableCost = GetRecommendableCost(selectedPlayerCount, currentCost, RecommendPlayerCard);
                    RecommendPlayerCard[tempInfo.playerIndex] 
                        = FindRecommend_Midfielder(tempInfo.position, mid, chosenList, availableCost);
                    if (RecommendPlayerCard[tempInfo.playerIndex] == 0) {
                        // WM and CM are tried for each other before falling back to the current
                        // card.
                        if (tempInfo.position == "WM") {
                            RecommendPlayerCard[tempInfo.playerIndex]
                                = FindRecommend_Midfielder("CM", mid, chosenList, availableCost);
                        } else if (tempInfo.position == "CM") {
                            RecommendPlayerCard[tempInfo.playerIndex]
                                = FindRecommend_Midfielder("WM", mid, chosenList, availableCost);
                        }

                        if (RecommendPlayerCard[tempInfo.playerIndex] == 0) {
                            RecommendPlayerCard[tempInfo.playerIndex]
                                = SelectionPlayerScript.PlayerCardID[tempInfo.playerIndex];
                        }
                    }
                    mid[midCount] = RecommendPlayerCard[tempInfo.playerIndex];

                    GameManager.PlayerInfo test = GameManager.Instance.GetMyPlayerCardInfo(RecommendPlayerCard[tempInfo.playerIndex]);
                    if (test != null) {
                        chosenList[selectedPlayerCount] = test.tableOriginCardInfo.targetName;
                        currentCost += test.tableOriginCardInfo.cost;
                    }
                    midCount++;
                    selectedPlayerCount++;
                }
            }
        }

        // Final check over every ordered pair of slots; a slot whose card has no info is skipped.
        // Example: slot 3 keeps its current card through the fallback, and slot 7 picked a
        // different card with the same name. The pair clashes, unique becomes false, and the whole
        // lineup is cleared.
        bool unique = true;

        for (int i = 0; i < 11; i++) {
            for (int j = 0; j < 11; j++) {
                if (i == j) continue;

                GameManager.PlayerInfo test1 = GameManager.Instance.GetMyPlayerCardInfo(RecommendPlayerCard[i]);
                if (test1 != null) {
                    GameManager.PlayerInfo test2 = GameManager.Instance.GetMyPlayerCardInfo(RecommendPlayerCard[j]);

                    if (test2 != null) {
                        if (test1.tableOriginCardInfo.targetName.CompareTo(test2.tableOriginCardInfo.targetName) == 0) {
                            unique = false;
                            // This break only leaves the inner loop; the check below it ends the
                            // outer loop.
                            break;
                        }
                    }
                }
            }

            // Clearing every slot rather than the two clashing ones means a false return never
            // leaves a partial lineup in RecommendPlayerCard.
            if (!unique) {
                for (int j = 0; j < 11; j++) {
                    RecommendPlayerCard[j] = 0;
                }
                break;
            }
        }


        // Builds a log line for each slot with card info, showing position, name, cost, level and
        // shoot value of the final lineup.
        for ( int i = 0; i < 11; i++) {
            GameManager.PlayerInfo test = GameManager.Instance.GetMyPlayerCardInfo( RecommendPlayerCard[i]);
            if (test != null) {
                debugMsg += test.uniqId + " 최종[" + test.tableOriginCardInfo.position + " " + test.tableOriginCardInfo.targetName + 
                    ", cost : " + test.tableOriginCardInfo.cost +
                    ", level : " + test.level +
                    ", shoot : " + test.tableOriginCardInfo.shoot_ability +
                    "]\r\n";


            }
		}

		Debug.Log( debugMsg);

        // True means RecommendPlayerCard is ready for ApplyRecommendResult. False means it holds
        // only zeros.
        return unique;
    }

    /// <summary>
    /// Copies RecommendPlayerCard into SelectionPlayerScript, refreshes the team display, and
    /// rebuilds AllPlayerScript's substitute list. The bench becomes every owned card outside the
    /// new eleven, followed by the entries that were flagged bManager before the call. It reads
    /// RecommendPlayerCard as SetRecommendPlayerCard left it, so it should only follow a true
    /// return from that method.
    /// </summary>
    public void ApplyRecommendResult() {
        string tStr = string.Empty;

        for (int i = 0; i < 11; i++) {
            // Only slots whose card actually changes are passed to ChangeCardData. Unchanged slots
            // are left alone.
            if (SelectionPlayerScript.PlayerCardID[i] != RecommendPlayerCard[i]) {
                int slotIndex = AllPlayerScript.GetPlayerCardSlotIndex( RecommendPlayerCard[i]);
                string prevStr = tStr;
                tStr = prevStr + "[" + slotIndex + "," + SelectionPlayerScript.PlayerCardID[i] + "," + RecommendPlayerCard[i] + "]\r\n";

                SelectionPlayerScript.ChangeCardData(i, RecommendPlayerCard[i]);
            }
        }

        // Totals, set deck and cost are refreshed once after all swaps, so they are computed over
        // the final eleven rather than an intermediate mix.
        SelectionPlayerScript.UpdateOrganizationChart();
        SelectionPlayerScript.UpdateTotalTeamPower();
        SelectionPlayerScript.UpdateSetDeck(GameManager.Instance.mySetDeckIndex.v);
        SelectionPlayerScript.UpdateTotalCost();

        int preSlotIndex = 0;
        // Entries flagged bManager are saved before the list is cleared, so they survive the
        // rebuild and are appended at the end.
        ArrayList subPlayers = new ArrayList();

        foreach (KeyValuePair<int, AllPlayer.ManagingPlayerCardData> elem in AllPlayerScript.SubPlayerDataList)
        {
            if (elem.Value.bManager) {
                subPlayers.Add(elem.Value);
            }
        }

		preSlotIndex = 0;
		// The list is rebuilt with consecutive keys starting at 0. Old keys are not kept.
		AllPlayerScript.SubPlayerDataList.Clear();

        // Every owned card that is not one of the recommended eleven becomes a non-manager bench
        // entry, in the order myAllPlayerCardMap enumerates. Example: with 15 owned cards and 11
        // in the lineup, the four bench cards get keys 0 to 3.
        foreach (KeyValuePair<long, object> elem in GameManager.Instance.myAllPlayerCardMap)
        {
            GameManager.PlayerInfo tempInfo = elem.Value as GameManager.PlayerInfo;
            bool isConflct = false;

            for (int i = 0; i < 11; i++) {
                if (RecommendPlayerCard[i] == elem.Key) {
                    isConflct = true;
                    break;
                }
            }

            if (!isConflct) {
                AllPlayer.ManagingPlayerCardData tempValue =
                    new AllPlayer.ManagingPlayerCardData();

                tempValue.ID = elem.Key;
                tempValue.Code = tempInfo.tableOriginCardInfo.index;
                tempValue.bManager = false;
                tempValue.bDevelopment = tempInfo.IsEvolution;

                AllPlayerScript.SubPlayerDataList.Add(preSlotIndex, tempValue);
				preSlotIndex++;
            }
        }

        // The saved manager entries continue the numbering after the bench cards. In the example
        // above, the first one gets key 4.
        foreach (AllPlayer.ManagingPlayerCardData elem in subPlayers) {
            AllPlayerScript.SubPlayerDataList.Add(preSlotIndex, elem);
            preSlotIndex++;
        }

        // Redraws the player list from the rebuilt SubPlayerDataList.
        AllPlayerScript.RefreshAllPlayerList();
    }


    /// <summary>
    /// Returns true and starts a leader change when the leader card of the current deck slot is not
    /// among recommendPlayerCardID. The new leader is the card now sitting in ChangeLeaderSlot, the
    /// slot where SetRecommendPlayerCard found the representative card. It returns false when the
    /// leader is still in the lineup or when ChangeLeaderSlot is negative.
    /// </summary>
    public bool	CheckAndResetOutLeader(long[] recommendPlayerCardID)
	{
        long	newPlayerID = 0;
		int         leaderSlotNum = -1;

        bool isFound = false;

        // The leader is read from the deck stored for the slot currently selected on the team
        // screen.
        int remainDeckIndex = Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex;
        long remainLeaderPlayerCardID = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[remainDeckIndex].LeaderPlayerCardID;

        // Scans all 11 entries without stopping early; any match means the leader stays.
        for (int i = 0; i < 11; i++) {
            if (recommendPlayerCardID[i] == remainLeaderPlayerCardID) {
                isFound = true;
            }
        }

        if (!isFound) {
            if (ChangeLeaderSlot < 0) {
                return false;
            }

            // ChangeLeaderID is a shared field, set here before the update request is sent.
            ChangeLeaderID = recommendPlayerCardID[ChangeLeaderSlot];
            leaderSlotNum = ChangeLeaderSlot;

            // The result arrives through RecommnedChangeLeaderResult, so the lineup is only
            // re-applied after the update reports success.
            UpdateChangeData(recommendPlayerCardID,
                -1, leaderSlotNum, 0, false, RecommnedChangeLeaderResult);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Callback for the leader change. On success it re-applies the recommended cards through
    /// AllPlayerScript; on failure it does nothing.
    /// </summary>
    private void RecommnedChangeLeaderResult(bool bSuccess, int resultValue)
	{
		if( bSuccess){
			// 갱신
			AllPlayerScript.ApplyRecommendPlayerCard();
		}
	}


    /// <summary>
    /// Picks one goalkeeper card ID within costLimit, excluding the given IDs and names. The
    /// candidates are narrowed by position, then highest cost, highest level, highest defense,
    /// highest speed and highest total saving record. It returns as soon as exactly one card is
    /// left, and returns 0 when no candidate is left.
    /// </summary>
    public long FindRecommend_GoalKeeper(string position, long[] exceptePlayerCard, string[] exceptedPlayerName, int costLimit)
    {
        ArrayList target;

        RecommendDeck_Position(position, out target, exceptePlayerCard, exceptedPlayerName, costLimit);
        // An empty list does not return here. It flows through every filter, each of which yields
        // an empty list, and the method ends with 0.
        if (target.Count == 1) {
            return (long)target[0];
        }

        ArrayList target0;
        RecommendDeck_Cost(target, out target0);
        if (target0.Count == 1) {
            return (long)target0[0];
        }

        ArrayList target1;
        RecommendDeck_Level(target0, out target1);
        if (target1.Count == 1) {
            return (long)target1[0];
        }

        ArrayList target2;
        RecommendDeck_Defense(target1, out target2);
        if (target2.Count == 1) {
            return (long)target2[0];
        }

        ArrayList target3;
        RecommendDeck_Speed(target2, out target3);
        if (target3.Count == 1) {
            return (long)target3[0];
        }

        ArrayList target4;
        RecommendDeck_Speed(target2, out target4);
        if (target4.Count == 1) {
            return (long)target4[0];
        }

        ArrayList target5;
        // The last stage takes the first of any remaining ties. Every filter keeps the order of
        // its input, so that order comes from how myAllPlayerCardMap enumerates.
        RecommendDeck_TotalSaving(target4, out target5);
        if (target5.Count >= 1) {
            return (long)target5[0];
        }

        // 0 tells SetRecommendPlayerCard to fall back to the slot's current card.
        return 0;
    }

    /// <summary>
    /// Picks one defender card ID with the same early-return scheme as the goalkeeper search. The
    /// tie-breaks are highest cost, level, defense and speed, then highest total pass success
    /// record; the first remaining card wins, and 0 means no candidate.
    /// </summary>
    public long FindRecommend_Defender(string position, long[] exceptePlayerCard, string[] exceptedPlayerName, int costLimit) {
        ArrayList target;

        RecommendDeck_Position(position, out target, exceptePlayerCard, exceptedPlayerName, costLimit);
        if (target.Count == 1) {
            return (long)target[0];
        }

        ArrayList target0;
        RecommendDeck_Cost(target, out target0);
        if (target0.Count == 1) {
            return (long)target0[0];
        }

        ArrayList target1;
        RecommendDeck_Level(target0, out target1);
        if (target1.Count == 1) {
            return (long)target1[0];
        }

        ArrayList target2;
        RecommendDeck_Defense(target1, out target2);
        if (target2.Count == 1) {
            return (long)target2[0];
        }


        ArrayList target3;
        RecommendDeck_Speed(target2, out target3);
        if (target3.Count == 1) {
            return (long)target3[0];
        }


        ArrayList target5;
        RecommendDeck_TotalPassSuccess(target3, out target5);
        if (target5.Count >= 1) {
            return (long)target5[0];
        }

        return 0;
    }

    /// <summary>
    /// Picks one midfielder card ID. The tie-breaks are highest cost, level, pass, speed, total
    /// pass success and total assist record; the first remaining card wins, and 0 means no
    /// candidate.
    /// </summary>
    public long FindRecommend_Midfielder(string position, long[] exceptePlayerCard, string[] exceptePlayerName, int costLimit) {
        ArrayList target;

        RecommendDeck_Position(position, out target, exceptePlayerCard, exceptePlayerName, costLimit);
        if (target.Count == 1) {
            return (long)target[0];
        }

        ArrayList target0;
        RecommendDeck_Cost(target, out target0);
        if (target0.Count == 1) {
            return (long)target0[0];
        }

        ArrayList target1;
        RecommendDeck_Level(target0, out target1);
        if (target1.Count == 1) {
            return (long)target1[0];
        }

        ArrayList target3;
        RecommendDeck_Pass(target1, out target3);
        if (target3.Count == 1) {
            return (long)target3[0];
        }

        ArrayList target4;
        RecommendDeck_Speed(target3, out target4);
        if (target4.Count == 1) {
            return (long)target4[0];
        }


        ArrayList target5;
        RecommendDeck_TotalPassSuccess(target4, out target5);
        if (target5.Count == 1) {
            return (long)target5[0];
        }

        ArrayList target6;
        RecommendDeck_TotalAssist(target5, out target6);
        if (target6.Count >= 1) {
            return (long)target6[0];
        }

        return 0;
    }

    /// <summary>
    /// Picks one attacker card ID. The tie-breaks are highest cost, level, shoot, speed, dribble
    /// and total goal record. Example with three candidates: costs 15, 15 and 12 leave two cards,
    /// both at level 20 stay, and shoot values 80 and 85 leave one card, which is returned.
    /// </summary>
    public long FindRecommend_Attacker(string position, long[] exceptePlayerCard, string[] exceptePlayerName, int costLimit) {
        ArrayList target;

        RecommendDeck_Position(position, out target, exceptePlayerCard, exceptePlayerName, costLimit);
        if (target.Count == 1) {
            return (long)target[0];
        }

        ArrayList target0;
        RecommendDeck_Cost(target, out target0);
        if (target0.Count == 1) {
            return (long)target0[0];
        }

        ArrayList target1;
        RecommendDeck_Level(target0, out target1);
        if (target1.Count == 1) {
            return (long)target1[0];
        }
        


        ArrayList target2;
        RecommendDeck_Shoot(target1, out target2);
        if (target2.Count == 1) {
            return (long)target2[0];
        }

        ArrayList target3;
        RecommendDeck_Speed(target2, out target3);
        if (target3.Count == 1) {
            return (long)target3[0];
        }


        ArrayList target4;
        RecommendDeck_Dribble(target3, out target4);
        if (target4.Count == 1) {
            return (long)target4[0];
        }

        ArrayList target5;
        RecommendDeck_TotalGoal(target4, out target5);
        if (target5.Count >= 1) {
            return (long)target5[0];
        }

        return 0;
    }


    /// <summary>
    /// Formats each candidate's position, name, cost, level and shoot value into one text block,
    /// one line per card. Cards with no info are skipped.
    /// </summary>
    void RecommendDeckLog(ArrayList data)
    {
        string tempDebugString = string.Empty;

        foreach (long elem in data)
        {
            {
                var info = GameManager.Instance.GetMyPlayerCardInfo(elem);
                if (info != null)
                {
                    tempDebugString = tempDebugString + "[" + info.tableOriginCardInfo.position + " " + info.tableOriginCardInfo.targetName +
                        ", cost : " + info.tableOriginCardInfo.cost +
                        ", level : " + info.level +
                        ", shoot : " + info.tableOriginCardInfo.shoot_ability +
                        "]\r\n";
                }
            }
        }
    }


    /// <summary>
    /// Keeps the non-evolution cards whose record_total_saving equals the largest value in data.
    /// The maximum starts at 0, so if every value is below 0 the result is empty.
    /// </summary>
    void RecommendDeck_TotalSaving(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalSaving = 0;

        for (int zz = savn - 1; zz >= 0; zz--)
        {
            foreach (long elem in data)
            {
                var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
                if (orgInfo != null)
                {
                    if (orgInfo.record_total_saving > totalSaving)
                    {
                        totalSaving = orgInfo.record_total_saving;
                    }
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.record_total_saving == totalSaving)
                {
                    result.Add(orgInfo.uniqId);
                }
            }
        }

        RecommendDeckLog(result);
    }

    /// <summary>
    /// Same max-then-filter scheme on record_total_defense_success. It keeps every non-evolution
    /// card tied at the top value.
    /// </summary>
    void RecommendDeck_TotalDefenseSuccess(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalSaving = 0;

        for (int zz = savn - 1; zz >= 0; zz--)
        {
            foreach (long elem in data)
            {
                var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
                if (orgInfo != null)
                {
                    if (orgInfo.record_total_defense_success > totalSaving)
                    {
                        totalSaving = orgInfo.record_total_defense_success;
                    }
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.record_total_defense_success == totalSaving)
                {
                    result.Add(orgInfo.uniqId);
                }
            }
        }

        RecommendDeckLog(result);
    }

    /// <summary>
    /// Same scheme on record_total_assist. Used as the last midfielder tie-break, where only the
    /// first card kept is taken.
    /// </summary>
    void RecommendDeck_TotalAssist(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalAssist = 0;

        for (int zz = savn - 1; zz >= 0; zz--)
        {
            foreach (long elem in data)
            {
                var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
                if (orgInfo != null)
                {
                    if (orgInfo.record_total_assist > totalAssist)
                    {
                        totalAssist = orgInfo.record_total_assist;
                    }
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.record_total_assist == totalAssist)
                {
                    result.Add(orgInfo.uniqId);
                }
            }
        }

        RecommendDeckLog(result);
    }

    /// <summary>
    /// Keeps the non-evolution cards tied at the highest record_total_pass_success. The maximum is
    /// found in one pass and equality is tested in a second pass.
    /// </summary>
    void RecommendDeck_TotalPassSuccess(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalPassSuccess = 0;


        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null)
            {
                if (orgInfo.record_total_pass_success > totalPassSuccess)
                {
                    totalPassSuccess = orgInfo.record_total_pass_success;
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.record_total_pass_success == totalPassSuccess)
                {
                    result.Add(orgInfo.uniqId);
                }
            }
        }

        RecommendDeckLog(result);
    }

    /// <summary>
    /// Keeps the non-evolution cards tied at the highest record_total_goal. This is the attacker
    /// search's final stage.
    /// </summary>
    void RecommendDeck_TotalGoal(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalGoal = 0;


        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null)
            {
                if (orgInfo.record_total_goal > totalGoal)
                {
                    totalGoal = orgInfo.record_total_goal;
                }
            }
        }


        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.record_total_goal == totalGoal)
                {
                    result.Add(orgInfo.uniqId);
                }
            }
        }

        RecommendDeckLog(result);
    }

    /// <summary>
    /// Keeps the cards whose catch_ability equals the highest value among the non-evolution cards
    /// in data.
    /// </summary>
    void RecommendDeck_Catch(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalcatch = 0;


        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.catch_ability > totalcatch)
                {
                    totalcatch = orgInfo.catch_ability;
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null)
            {
                if (orgInfo.catch_ability == totalcatch)
                {
                    result.Add(orgInfo.uniqId);
                }
            }
        }

        RecommendDeckLog(result);
    }

    /// <summary>
    /// Keeps the non-evolution cards tied at the highest defensive_ability. Exact float equality
    /// works because the maximum is copied from one of the values it is compared with.
    /// </summary>
    void RecommendDeck_Defense(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalDefense = 0;


        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null)
            {
                if (orgInfo.defensive_ability > totalDefense)
                {
                    totalDefense = orgInfo.defensive_ability;
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
			if ( !orgInfo.IsEvolution && orgInfo != null) {
                if (orgInfo.defensive_ability == totalDefense) {
                    result.Add( orgInfo.uniqId );
                }
            }
        }
        RecommendDeckLog(result);
    }

    /// <summary>
    /// Keeps the cards whose passing_ability equals the highest value among the non-evolution
    /// cards. This is the first ability tie-break in the midfielder search.
    /// </summary>
    void RecommendDeck_Pass(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalPass = 0;


        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.passing_ability > totalPass)
                {
                    totalPass = orgInfo.passing_ability;
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null)
            {
                if (orgInfo.passing_ability == totalPass)
                {
                    result.Add( orgInfo.uniqId );
                }
            }
        }
        RecommendDeckLog(result);
    }



    /// <summary>
    /// Keeps the cards tied at the highest dribble_ability among the non-evolution cards.
    /// </summary>
    void RecommendDeck_Dribble(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalDribble = 0;


        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.dribble_ability > totalDribble)
                {
                    totalDribble = orgInfo.dribble_ability;
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null)
            {
                if (orgInfo.dribble_ability == totalDribble)
                {
                    result.Add( orgInfo.uniqId );
                }
            }
        }
        RecommendDeckLog(result);
    }

    /// <summary>
    /// Keeps the non-evolution cards tied at the highest speed_ability. It is shared by all four
    /// position searches.
    /// </summary>
    void RecommendDeck_Speed(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalSpeed = 0;


        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null)
            {
                if (orgInfo.speed_ability > totalSpeed)
                {
                    totalSpeed = orgInfo.speed_ability;
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.speed_ability == totalSpeed)
                {
                    result.Add( orgInfo.uniqId );
                }
            }
        }
        RecommendDeckLog(result);
    }

    /// <summary>
    /// Keeps the non-evolution cards tied at the highest shoot_ability. Unlike the other ability
    /// filters, it reads the value from tableOriginCardInfo, the card's table data, rather than
    /// from the player info itself.
    /// </summary>
    void RecommendDeck_Shoot(ArrayList data, out ArrayList result) {
        int savn = 255;
        result = new ArrayList();

        float totalShoot = 0;


        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null)
            {
                if (orgInfo.tableOriginCardInfo.shoot_ability > totalShoot)
                {
                    totalShoot = orgInfo.tableOriginCardInfo.shoot_ability;
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.tableOriginCardInfo.shoot_ability == totalShoot)
                {
                    result.Add( orgInfo.uniqId );
                }
            }
        }
        RecommendDeckLog(result);
    }

    /// <summary>
    /// Keeps the non-evolution cards at the highest level in data. Example: levels 18, 25 and 25
    /// keep the two level 25 cards.
    /// </summary>
    void RecommendDeck_Level(ArrayList data, out ArrayList result) {
        int levn = 31;
        result = new ArrayList();

        int highestLv = 0;

        //1. 가장 높은 레벨을 먼저 찾는다.
        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null)
            {
                if (orgInfo.level > highestLv)
                {
                    highestLv = orgInfo.level;
                }
            }
        }

        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.level == highestLv)
                {
                    result.Add( orgInfo.uniqId );
                }
            }
        }
        RecommendDeckLog(result);
    }

    /// <summary>
    /// Keeps the non-evolution cards whose table cost equals the highest cost present in data,
    /// searched from 20 down to 0.
    /// </summary>
    public void RecommendDeck_Cost(ArrayList data, out ArrayList result) {
        int cost_limit = 21;
        result = new ArrayList();

        int highestCost = 0;

        // The first cost found while counting down is the highest. Setting cst to -1 plus the
        // break ends both loops. Example: costs 12, 15 and 15 stop the scan at 15, and two cards
        // are kept.
        for (int cst = cost_limit - 1; cst >= 0; cst--)
        {
            foreach (long elem in data)
            {
                var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
                if (orgInfo != null)
                {
                    if (orgInfo.tableOriginCardInfo.cost == cst)
                    {
                        highestCost = cst;
                        cst = -1;
                        break;
                    }
                }
            }
        }

        // If no card has a cost between 0 and 20, highestCost stays 0 and only cost 0 cards, if
        // any, are kept.
        foreach (long elem in data)
        {
            var orgInfo = GameManager.Instance.GetMyPlayerCardInfo(elem);
            if (orgInfo != null && !orgInfo.IsEvolution)
            {
                if (orgInfo.tableOriginCardInfo.cost == highestCost)
                {
                    result.Add( orgInfo.uniqId );
                }
            }
        }
        RecommendDeckLog(result);
    }

    /// <summary>
    /// Collects the IDs of owned cards whose table position matches exactly, whose cost is within
    /// costLimit, that are not evolution cards, and whose ID and name are not in the exclusion
    /// lists. These IDs are the starting set for every FindRecommend_ chain.
    /// </summary>
    public void RecommendDeck_Position(string position, out ArrayList result, long[] exceptCard, string[] exceptName, int costLimit)
    {
        result = new ArrayList();

        foreach (KeyValuePair<long, object> elem in GameManager.Instance.myAllPlayerCardMap)
        {
            var orgInfo = elem.Value as GameManager.PlayerInfo;

            // Exact string match, so WF and CF candidates are only mixed when the caller asks for
            // each one separately.
            if (orgInfo.tableOriginCardInfo.position == position) {
                bool exceptOne = false;

                // Evolution cards are dropped here, so every later filter only sees non-evolution
                // candidates.
                if (orgInfo.IsEvolution) {
                    exceptOne = true;
                    continue;
                }

                // The budget is the only cost rule; a card costing exactly costLimit is allowed.
                if (orgInfo.tableOriginCardInfo.cost > costLimit) {
                    continue;
                }

                if (!exceptOne) {
                    // Both exclusion lists are walked with the same index, so exceptName must be
                    // at least as long as exceptCard. A match on either the ID or the name
                    // excludes the card.
                    for (int i = 0; i < exceptCard.Length; i++) {
                        if (exceptCard[i] == elem.Key || exceptName[i] == orgInfo.tableOriginCardInfo.targetName) {
                            exceptOne = true;
                            break;
                        }
                    }
                }

                if (!exceptOne) {
                    // Adds the map key, in the order myAllPlayerCardMap enumerates.
                    result.Add(elem.Key);
                }
            }
        }

        RecommendDeckLog(result);
    }

	/// <summary>
	/// During the TEAMWORK tutorial, at scene 1 cut 0 only, shows the organization button and
	/// records that it is visible. Any other combination only logs the current tutorial state.
	/// </summary>
	private void CheckTutorialUIActive(int sceneNo, int cutNo)
	{
		Debug.Log("category : " + TutorialManager.Instance.category + ", sceneNo : " + sceneNo + ", cutNo : " + cutNo);
		if ( TutorialManager.Instance.category == Tutorial.Category.TEAMWORK && sceneNo == 1 && cutNo == 0 )
		{
			SelectionPlayerScript.ShowOrganizationButton( true );
			SelectionPlayerScript.bOrganizationButtonVisible = true;
		}
	}
}
