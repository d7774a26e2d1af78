/*
 * Works out which multi-set deck bonuses the player's team card decks qualify for, and which of
 * them are in effect. UpdateDeck walks each shown row of GameManager's multi-set deck table and
 * has CheckSetDeck test every active team card deck slot for grade, exact position fit and a
 * shared nation or club set. The result per row is stored as enabled state, count of qualifying
 * slots and the slot indexes used. Enabled rows then compete by effect type, so the active list
 * keeps one row per type. Sort, GetIncludedDeckSlotNumber and the GetEffect methods read what
 * UpdateDeck builds, and IsChangeDeckData and ApplyChangeDeckData compare and copy the active list
 * against GameManager's stored one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MultiSetDeckManager : MonoBehaviour
{
    /// <summary>
    /// Each value carries DeckType, CardCount, bEnable and bActive as filled by UpdateDeck; Sort
    /// later replaces this dictionary with a reordered one.
    /// </summary>
    public Dictionary<int, SetDeckManager.SetDeckData> MultiSetDeckMap = new Dictionary<int, SetDeckManager.SetDeckData>();		// Dictionary Index는 SetDeck Table Index

    /// <summary>
    /// Table keys of the rows currently in effect, at most one per effect_type; the GetEffect
    /// methods compare these keys directly against Consts.MULTI_EFFECT values.
    /// </summary>
    public List<int> ActiveMultiSetDeckCodeList = new List<int>();

    /// <summary>
    /// Per table key, the ascending team card deck slot indexes that CheckSetDeck counted toward
    /// that row; rows with no counted slot have no entry.
    /// </summary>
    public Dictionary<int, ArrayList> IncludedDeckSlotIndex = new Dictionary<int, ArrayList>();

    private static MultiSetDeckManager _instance = null;
    /// <summary>
    /// Lazily finds an existing component in the scene or, failing that, creates a GameObject
    /// carrying one and caches it.
    /// </summary>
    public static MultiSetDeckManager Instance
    {	get {
            if (_instance == null) {
                _instance = FindObjectOfType(typeof(MultiSetDeckManager)) as MultiSetDeckManager;
                if (_instance == null) {
                    _instance = new GameObject("MultiSetDeckManager", typeof(MultiSetDeckManager)).GetComponent<MultiSetDeckManager>();
                }
            }
            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        // Clearing the cached reference makes the next Instance access find or create a component
        // instead of returning the destroyed one.
        _instance = null;
    }




    /// <summary>
    /// Reports whether the freshly computed active list differs from the one stored in GameManager:
    /// different counts mean a change, and with equal counts each stored code must appear somewhere
    /// in the new list.
    /// </summary>
    public bool IsChangeDeckData()
    {
        int myActiveDeckCount = GameManager.Instance.MyActiveMultiSetDeckCodeList.Count;
        int newActiveDeckCount = ActiveMultiSetDeckCodeList.Count;
        // 전체 Active 개수가 다르다면
        if (myActiveDeckCount != newActiveDeckCount) {
            return true;
        }
        // 전체 Active 개수가 같다면
        int size = myActiveDeckCount;
        // bFoundArray is filled from the front, one true per stored code found, so any false left
        // means a stored code is missing. Example: stored [3,5], new [5,7]: 3 is not found, 5 is,
        // giving [true,false] and a result of true. With both lists empty, size is 0, every loop
        // is skipped and the result is false.
        bool[] bFoundArray = new bool[size];
        for (int i = 0; i < size; ++i) {
            bFoundArray[i] = false;
        }
        int[] myActiveArray = new int[size];
        int[] newActiveArray = new int[size];
        // 기존 List를 배열에 복사
        int j = 0;
        // The earlier count check guarantees both lists fit arrays of the same size.
        foreach (var pair in GameManager.Instance.MyActiveMultiSetDeckCodeList) {
            myActiveArray[j] = pair;
            j++;
        }
        // 새로운 List를 배열에 복사
        j = 0;
        foreach (var pair in ActiveMultiSetDeckCodeList) {
            newActiveArray[j] = pair;
            j++;
        }
        // 새롭게 Active되는 것이 있는지 찾음
        j = 0;
        for (int o = 0; o < size; ++o) {
            for (int p = 0; p < size; p++) {
                if (myActiveArray[o] == newActiveArray[p]) {
                    bFoundArray[j] = true;
                    j++;
                    break;
                }
            }
        }
        for (int r = 0; r < size; ++r) {
            if (bFoundArray[r] == false) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Replaces the contents of GameManager's stored list with the new active list, after which
    /// IsChangeDeckData returns false until UpdateDeck yields a different list.
    /// </summary>
    public void ApplyChangeDeckData()
    {
        GameManager.Instance.MyActiveMultiSetDeckCodeList.Clear();
        GameManager.Instance.MyActiveMultiSetDeckCodeList.AddRange(ActiveMultiSetDeckCodeList);
    }

    /// <summary>
    /// Rebuilds all three collections from GameManager's multi-set deck table, then decides which
    /// enabled rows become active.
    /// </summary>
    public void UpdateDeck()
    {
        // Clearing first matters because MultiSetDeckMap.Add here and IncludedDeckSlotIndex.Add in
        // CheckSetDeck throw on a key that is already present.
        MultiSetDeckMap.Clear();
        ActiveMultiSetDeckCodeList.Clear();
        IncludedDeckSlotIndex.Clear();
        // Key Index는 MultiSetDeckTableMap 인덱스
        foreach (var pair in GameManager.Instance.MultiSetDeckTableMap) {
            // Rows with sort 0 get no MultiSetDeckMap entry at all, so neither Sort nor the active
            // list ever sees them.
            GameManager.MultiSetDeckTable multiSetDeckTable = pair.Value as GameManager.MultiSetDeckTable;
            // sort가 0이면 더이상 보여줄 필요 없음
            if (multiSetDeckTable.sort == 0)
                continue;
            // DeckType comes from the table's set_type, while CheckSetDeck receives deck_type to
            // choose nation, club or either kind of matching.
            SetDeckManager.SetDeckData data = new SetDeckManager.SetDeckData();
            data.DeckType = multiSetDeckTable.set_type;
            data.SetCode = 0;			// 아무런 쓰임새가 없지만 초기화는 시켜줌
            CheckSetDeck(pair.Key, multiSetDeckTable.deck_type, multiSetDeckTable.deck_count, multiSetDeckTable.deck_code, multiSetDeckTable.grade, data);
            MultiSetDeckMap.Add(pair.Key, data);

            // An enabled row replaces the first active row of the same effect_type that has a
            // lower effect_lv, and is dropped if that row's level is equal or higher; a row with
            // no same-type rival is appended. Example: active key 4 has type 2, level 1; key 7
            // with type 2, level 3 removes 4 and is added; a later key 9 with type 2, level 3 is
            // not added.
            if (data.bEnable) {
                bool bSortDeck = true;
                foreach (var activeCode in ActiveMultiSetDeckCodeList) {
                    GameManager.MultiSetDeckTable activeMultiSetDeckTable = GameManager.Instance.GetMultiSetDeckTableData(activeCode);
                    if (activeMultiSetDeckTable != null) {
                        if (multiSetDeckTable.effect_type == activeMultiSetDeckTable.effect_type) {
                            if (multiSetDeckTable.effect_lv > activeMultiSetDeckTable.effect_lv) {
                                // The list is changed inside its own foreach; the break right
                                // after keeps the enumerator from advancing, which would throw
                                // InvalidOperationException.
                                ActiveMultiSetDeckCodeList.Remove(activeCode);
                                ActiveMultiSetDeckCodeList.Add(pair.Key);
                                // Cleared here, but the final loop sets it again because the key
                                // is now in the active list.
                                data.bActive = false;
                                break;
                            }
                            bSortDeck = false;
                        }
                    }
                }
                if (bSortDeck) {
                    bool bFoundDeck = false;

                    // After a replacement bSortDeck is still true, so this search finds the key
                    // already added and skips a second Add.
                    foreach (var activeCode in ActiveMultiSetDeckCodeList) {
                        if (activeCode == pair.Key) {
                            bFoundDeck = true;
                            break;
                        }
                    }
                    if (bFoundDeck == false) {
                        ActiveMultiSetDeckCodeList.Add(pair.Key);
                    }
                }
            }
        }

        // bActive is set from the finished list rather than inside the loop, because a row added
        // early can still be replaced by a later row of higher level.
        foreach (var pair in MultiSetDeckMap) {
            foreach (var activeIdx in ActiveMultiSetDeckCodeList) {
                if (pair.Key == activeIdx) {
                    pair.Value.bActive = true;
                }
            }
        }
    }

    /// <summary>
    /// True only when all 11 player cards (indexes 0 to 10) resolve to card info with a grade of at
    /// least minimumGrade; an ID with no card info counts as failing.
    /// </summary>
    private bool CheckPlayerGrade(int multideckSlotIndex, int minimumGrade)
    {
        int cnt = 0;
        for (int i = 0; i < 11; ++i) {
            long playerCardID = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[multideckSlotIndex].PlayerCardID[i];
            // 등급 조건 체크
            GameManager.PlayerInfo data = GameManager.Instance.GetMyPlayerCardInfo(playerCardID);
            if (data != null) {
                if (data.tableOriginCardInfo.grade >= minimumGrade)
                    cnt++;
            }
        }
        // 감독을 제외하고 선수카드 11장이 모두 유효해야함
        if (cnt != 11)
            return (false);

        return (true);
    }

    /// <summary>
    /// Builds the position name expected at each player index for the slot's current formation,
    /// taken from the manager card at index 11: nFormationIndex 0 picks formation_1, 1 picks
    /// formation_2, and any other value or a missing manager leaves formation 0.
    /// </summary>
    private string[] GetSlotPositionData(int multideckSlotIndex)
    {
        // 포지션 조건 체크
        long m_managerID = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[multideckSlotIndex].PlayerCardID[11];
        int nCurrentFormation = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[multideckSlotIndex].nFormationIndex;
        int m_nFormation = 0;
        GameManager.ManagerInfo managerData = GameManager.Instance.GetMyManagerCardInfo(m_managerID);
        if (managerData != null) {
            if (nCurrentFormation == 0) {
                m_nFormation = managerData.tableOriginCardInfo.formation_1;
            }
            else if (nCurrentFormation == 1) {
                m_nFormation = managerData.tableOriginCardInfo.formation_2;
            }
        }
        // Indexes that no formation entry fills stay empty strings.
        string[] positions = new string[11];
        for (int i = 0; i < 11; ++i) {
            positions[i] = string.Empty;
        }
        int cnt = 0;
        // Each formationMap entry of the chosen formation writes its position at its playerIndex,
        // which must lie in 0..10 to fit the array; the cnt check ends the walk once cnt passes
        // 11.
        foreach (var pair in GameManager.Instance.formationMap) {
            GameManager.Formation form = pair.Value as GameManager.Formation;
            if (cnt > 11)
                break;
            // 선수 포지션
            if (form.formation == m_nFormation) {
                positions[form.playerIndex] = form.position;
                cnt++;
            }
        }
        return (positions);
    }

    /// <summary>
    /// Requires every player card that has card info to fit its formation position exactly, a
    /// CalcPositionMatching result of 100; cards without info are skipped rather than failing, and
    /// the first mismatch returns false.
    /// </summary>
    private bool CheckPlayerPosition(int multideckSlotIndex)
    {
        string[] positions = GetSlotPositionData(multideckSlotIndex);

        string debugLog = "CheckPlayerPosition  " + multideckSlotIndex + "\n";
        // 포지션 조건 체크
        for (int i = 0; i < 11; ++i) {
            long playerCardID = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[multideckSlotIndex].PlayerCardID[i];
            GameManager.PlayerInfo data = GameManager.Instance.GetMyPlayerCardInfo(playerCardID);
            if (data != null) {
                float playerMatching = TeamManagingMain.CalcPositionMatching(data.tableOriginCardInfo.position, positions[i]);
                debugLog += "(" + data.tableOriginCardInfo.position + "," + positions[i] + "):" + playerCardID + "[" + i + "]" + playerMatching + "\n";
                // 선수 각 포지션당 매칭률 검사
                if (playerMatching != 100f)
                    return (false);
            }
        }
        return (true);
    }

    /// <summary>
    /// Type 1 searches nation sets and type 2 club sets; any other type returns -1, the same value
    /// that means no match.
    /// </summary>
    private int CheckAllDeckEnable(long[] playerCardID, int type)
    {
        if (type == 1) {		// 국적
            return (CheckAllNationDeckEnable(playerCardID));
        }
        else if (type == 2) {		// 소속
            return (CheckAllClubDeckEnable(playerCardID));
        }
        return (-1);
    }

    /// <summary>
    /// Returns the set_code of the first SetDeckTableMap row whose code all 11 players share as
    /// nation, so the result follows the map's enumeration order; -1 when no row matches.
    /// </summary>
    private int CheckAllNationDeckEnable(long[] playerCardID)
    {
        foreach (var pair in GameManager.Instance.SetDeckTableMap) {
            GameManager.SetDeckTable data = pair.Value as GameManager.SetDeckTable;
            // 11명 체크
            if (CheckNationDeckEnable11(data.set_code, playerCardID)) {
                return data.set_code;
            }
        }
        return (-1);
    }

    // 특정 nation deck의 11명 enable 체크
    private bool CheckNationDeckEnable11(int setNationCode, long[] playerCardID)
    {
        // A card ID without card info adds nothing to cnt, so a single empty or unknown card makes
        // the whole slot fail.
        int cnt = 0;
        for (int i = 0; i < 11; ++i) {
            GameManager.PlayerInfo data = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
            if (data != null) {
                if (data.tableOriginCardInfo.set_nation_code == setNationCode) {
                    cnt++;
                }
            }
        }
        // 감독을 제외하고 선수카드 11장이 모두 유효해야함
        if (cnt == 11) {
            return (true);
        }
        return (false);
    }

    /// <summary>
    /// Same search as the nation variant, comparing each player's set_club_code instead.
    /// </summary>
    private int CheckAllClubDeckEnable(long[] playerCardID)
    {
        foreach (var pair in GameManager.Instance.SetDeckTableMap) {
            GameManager.SetDeckTable data = pair.Value as GameManager.SetDeckTable;
            // 11명 체크
            if (CheckClubDeckEnable11(data.set_code, playerCardID)) {
                return data.set_code;
            }
        }
        return (-1);
    }

    // 특정 club deck의 11명 enable 체크
    private bool CheckClubDeckEnable11(int setClubCode, long[] playerCardID)
    {
        int cnt = 0;
        for (int i = 0; i < 11; ++i) {
            GameManager.PlayerInfo data = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
            if (data != null) {
                if (data.tableOriginCardInfo.set_club_code == setClubCode) {
                    cnt++;
                }
            }
        }
        // 감독을 제외하고 선수카드 11장이 모두 유효해야함
        if (cnt == 11) {
            return (true);
        }
        return (false);
    }

    /// <summary>
    /// Finds the slot's SetDeckIndex among SetDeckManager's keys and returns its SetCode only when
    /// that entry is a nation set (DeckType 1); a first key match of another type, or no match,
    /// gives 0.
    /// </summary>
    private int IsNationSetDeck(int multideckSlotIndex)
    {
        foreach (var pair in SetDeckManager.Instance.AllSetDeckMap) {
            if (pair.Key == GameManager.Instance.MyTeamCardDeckList_forTeamManaging[multideckSlotIndex].SetDeckIndex) {
                if (pair.Value.DeckType == 1)
                    return (pair.Value.SetCode);
                else
                    break;
            }
        }
        return (0);
    }

    /// <summary>
    /// Club counterpart: returns SetCode when the slot's set deck entry has DeckType 2, otherwise
    /// 0.
    /// </summary>
    private int IsClubSetDeck(int multideckSlotIndex)
    {
        foreach (var pair in SetDeckManager.Instance.AllSetDeckMap) {
            if (pair.Key == GameManager.Instance.MyTeamCardDeckList_forTeamManaging[multideckSlotIndex].SetDeckIndex) {
                if (pair.Value.DeckType == 2)
                    return (pair.Value.SetCode);
                else
                    break;
            }
        }
        return (0);
    }

	/// <summary>
	/// setdeckIndex is compared with set_nation_code when nationOrClub is 1 and with set_club_code
	/// when it is 2; any other value counts nothing and returns false. All 11 player cards must
	/// match.
	/// </summary>
	private bool CheckDeckEnable(int setdeckIndex, long[] playerCardID, int nationOrClub)
    {
        int cnt = 0;
        string debugLog = string.Empty;
        for (int i = 0; i < 11; ++i) {
            GameManager.PlayerInfo data = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
            if (data != null) {
                if (nationOrClub == 1) {
                    if (data.tableOriginCardInfo.set_nation_code == setdeckIndex) {
                        cnt++;
                    }
                }
                else if (nationOrClub == 2) {
                    if (data.tableOriginCardInfo.set_club_code == setdeckIndex) {
                        cnt++;
                    }
                }
            }
        }
        // 감독을 제외하고 선수카드 11장이 모두 유효해야함
        if (cnt == 11) {
            return (true);
        }
        return (false);
    }

    /// <summary>
    /// Decides how many slots satisfy one multi-set row and writes CardCount, bEnable, bActive and
    /// IncludedDeckSlotIndex. Each non-zero deck code is a row of a 5 by 5 grid whose column j
    /// holds j when slot j passes the grade, position and set checks, otherwise -1. deckCode needs
    /// at least 5 entries and ActiveTeamCardDeckCount at most 5. With exactly one active team card
    /// deck the method returns first, leaving data untouched and recording no slots.
    /// </summary>
    private void CheckSetDeck(int key, int nationORclub, int deckCount, int[] deckCode, int minimumGrade, SetDeckManager.SetDeckData data)
    {
        // 세트덱 들어간 팀 카드동 2장 이상이 되어야 Enable이 됨
        if (GameManager.Instance.ActiveTeamCardDeckCount == 1)
            return;
        bool bAllDeck = false;
        // A first deck code of 255 switches to accepting any set of the row's kind rather than
        // specific codes, and later to counting slots across all rows together.
        if (deckCode[0] == 255) {
            bAllDeck = true;
        }
        int[,] multisetDeckArray = new int[5, 5];
        // Indexed by slot, it records the set code already credited in 255 mode so that two slots
        // sharing one set count once; it starts as zeros.
        int[] usedNationOrClubCode = new int[5];
        for (int i = 0; i < 5; ++i) {
            for (int j = 0; j < 5; ++j) {
                multisetDeckArray[i, j] = -1;
            }
        }
        // 세트덱 종류를 배열로 만든다. (0은 빈공간)
        for (int deckCodeIdx = 0; deckCodeIdx < 5; ++deckCodeIdx) {
            // A deck code of 0 marks an empty row, whose grid row stays all -1.
            if (deckCode[deckCodeIdx] == 0) {
                continue;
            }
            // 팀카드동 0 ~ 4	
            for (int slotIdx = 0; slotIdx < GameManager.Instance.ActiveTeamCardDeckCount; ++slotIdx) {
                // 등급 조건 체크
                if (CheckPlayerGrade(slotIdx, minimumGrade) == false)
                    continue;
                if (CheckPlayerPosition(slotIdx) == false)
                    continue;
                // 이전에 이미 등록된 슬롯이면 패스
                bool bUsed = false;
                for (int i = 0; i < 5; ++i) {
                    if (multisetDeckArray[deckCodeIdx, i] == slotIdx) {
                        bUsed = true;
                        break;
                    }
                }
                if (bUsed)
                    continue;
                
                // 국적세트 or 소속세트
                if (nationORclub == 1 || nationORclub == 2) {
                    // 모든 소속 or 국적 체크
                    if (bAllDeck) {
                        // The slot's first fully shared set code is looked up and the slot is
                        // marked only if no earlier slot used that code. Example: slots 0 and 1
                        // are both entirely nation 10: slot 0 is marked and slot 1 is skipped, so
                        // one slot counts.
                        int setNationOrClubCode = CheckAllDeckEnable(GameManager.Instance.MyTeamCardDeckList_forTeamManaging[slotIdx].PlayerCardID, nationORclub);
                        if (setNationOrClubCode > -1) {
                            bool bFound = false;
                            for (int i = 0; i < 5; ++i) {
                                if (usedNationOrClubCode[i] == setNationOrClubCode) {
                                    bFound = true;
                                    break;
                                }
                            }
                            if (!bFound) {
                                multisetDeckArray[deckCodeIdx, slotIdx] = slotIdx;
                                usedNationOrClubCode[slotIdx] = setNationOrClubCode;
                            }
                        }
                    }
                    else {
                        // 국적 세트
                        if (nationORclub == 1) {
                            // 11명 안에 특정 국적이 같은지 체크
                            if (CheckDeckEnable(deckCode[deckCodeIdx], GameManager.Instance.MyTeamCardDeckList_forTeamManaging[slotIdx].PlayerCardID, nationORclub)) {
                                multisetDeckArray[deckCodeIdx, slotIdx] = slotIdx;
                            }
                        }
                        // 소속 세트
                        else if (nationORclub == 2) {
                            // 11명 안에 특정 소속이 같은지 체크
                            if (CheckDeckEnable(deckCode[deckCodeIdx], GameManager.Instance.MyTeamCardDeckList_forTeamManaging[slotIdx].PlayerCardID, nationORclub)) {
                                multisetDeckArray[deckCodeIdx, slotIdx] = slotIdx;
                            }
                        }
                    }
                }
                // 국적 or 소속
                else if (nationORclub == 3) {
                    // 11명 안에 특정 국적이 같은지 체크
                    if (CheckDeckEnable(deckCode[deckCodeIdx], GameManager.Instance.MyTeamCardDeckList_forTeamManaging[slotIdx].PlayerCardID, 1)) {
                        // Deck type 3 credits the slot when the 11 players share this code as
                        // nation or, failing that, as club.
                        multisetDeckArray[deckCodeIdx, slotIdx] = slotIdx;
                    }
                    else if (CheckDeckEnable(deckCode[deckCodeIdx], GameManager.Instance.MyTeamCardDeckList_forTeamManaging[slotIdx].PlayerCardID, 2)) {
                        // 11명 안에 특정 소속이 같은지 체크
                        multisetDeckArray[deckCodeIdx, slotIdx] = slotIdx;
                    }
                }
            }
        }
        string debugLog = string.Empty;
        int[] deckEnableSlotCount = new int[5];
        bool bOneAvailbaleSlot = false;
        for (int i = 0; i < 5; ++i) {
            for (int j = 0; j < 5; ++j) {
                debugLog += multisetDeckArray[i, j] + ",";

                if (multisetDeckArray[i, j] > -1) {
                    deckEnableSlotCount[i]++;
                    bOneAvailbaleSlot = true;
                }
            }
            debugLog += "|" + deckEnableSlotCount[i] + "\n";
        }
        if (bOneAvailbaleSlot) {
            // key = deck index (the index is different from code)
            GameManager.MultiSetDeckTable multiSetDeckTable = GameManager.Instance.GetMultiSetDeckTableData(key);
        }
        int validSlotCount = 0;
        int[] foundDeckSlot = new int[5];
        for (int i = 0; i < 5; ++i) {
            foundDeckSlot[i] = -1;
        }
        // In 255 mode every distinct marked slot in the grid counts. Example: rows 0 and 1 both
        // mark slots 0 and 2: foundDeckSlot becomes [0,2,-1,-1,-1] and validSlotCount 2.
        if (bAllDeck) {
            // 세트덱이 체크된 팀카드동을 중복 없이 모두 모음
            for (int i = 0; i < 5; ++i) {
                for (int j = 0; j < 5; ++j) {
                    if (multisetDeckArray[i, j] > -1) {
                        bool bFound = false;
                        for (int k = 0; k < 5; ++k) {
                            if (foundDeckSlot[k] == multisetDeckArray[i, j]) {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound) {
                            // Storing j matches the grid value, since a marked cell holds its own
                            // column index.
                            foundDeckSlot[validSlotCount] = j;
                            validSlotCount++;
                        }
                    }
                }
            }
        }
        else {
            // Each row (deck code) takes the first slot that no earlier row has taken.
            for (int i = 0; i < 5; ++i) {
                // Each deck code thus needs a slot of its own. Example: row 0 marks slots 0 and 1,
                // row 1 marks slot 1: row 0 takes 0, row 1 takes 1, and validSlotCount is 2.
                for (int j = 0; j < 5; ++j) {
                    if (multisetDeckArray[i, j] > -1) {
                        bool bFound = false;
                        for (int k = 0; k < 5; ++k) {
                            if (foundDeckSlot[k] == multisetDeckArray[i, j]) {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound) {
                            foundDeckSlot[validSlotCount] = j;
                            validSlotCount++;
                            break;
                        }
                    }
                }
            }
        }
        // CardCount keeps the number of distinct slots found even when it falls short of
        // deckCount; Sort uses it to rank rows that are only partly met.
        data.CardCount = validSlotCount;
        // 유효한 팀카드동 개수가 deck_count 이상이면 유효함
        if (validSlotCount >= deckCount) {
            data.bEnable = true;
        }
        else {
            // A row that is not enabled is also forced inactive, which keeps it out of Sort's
            // first group.
            data.bEnable = false;
            data.bActive = false;
        }
        // Slots are stored in ascending order for GetIncludedDeckSlotNumber; the Add below throws
        // if the key already has an entry, which UpdateDeck's clearing prevents.
        ArrayList foundDeckSlotList = new ArrayList();
        for (int i = 0; i < 5; ++i) {
            if (foundDeckSlot[i] > -1) {
                foundDeckSlotList.Add(foundDeckSlot[i]);
            }
        }
        foundDeckSlotList.Sort();
        // 관련 덱을 찾은 팀카드동을 저장
        if (foundDeckSlotList.Count > 0) {
            IncludedDeckSlotIndex.Add(key, foundDeckSlotList);
        }
    }

    /// <summary>
    /// Rebuilds MultiSetDeckMap with insertion order: active rows, then enabled inactive rows in
    /// current map order, then partly met rows by descending CardCount, then rows with no
    /// qualifying slot by ascending table sort. Enabled inactive rows and zero-count rows whose
    /// table data lookup returns null fall in no group and are left out of the new map.
    /// </summary>
    public void Sort()
    {
        if (MultiSetDeckMap == null)
            return;
        Dictionary<int, SetDeckManager.SetDeckData> newSetDeckMap = new Dictionary<int, SetDeckManager.SetDeckData>();
        // active이고 valid한 세트덱을 모두 동일한 sort로 처리함
        foreach (var pair in MultiSetDeckMap) {
            if (pair.Value.bActive == true) {
                newSetDeckMap.Add(pair.Key, pair.Value);
            }
        }

        int validSortIndex = 0;
        // active가 아니고 valid한 경우
        ArrayList[] multideckValidSortList = new ArrayList[MultiSetDeckMap.Count];
        foreach (var pair in MultiSetDeckMap) {
            if (pair.Value.bActive == false && pair.Value.bEnable == true) {
                GameManager.MultiSetDeckTable multideckAttribute = GameManager.Instance.GetMultiSetDeckTableData(pair.Key);
                if (multideckAttribute != null) {
                    if (multideckValidSortList[validSortIndex] == null)
                        multideckValidSortList[validSortIndex] = new ArrayList();
                    multideckValidSortList[validSortIndex].Add(pair.Key);
                    validSortIndex++;
                }
            }

        }
        // cardCount가 높은 순으로 Sort(유효 카드 개수를 기준)
        ArrayList[] multideckPartialValidList = new ArrayList[11];
        // Bucket 11 - CardCount puts higher counts in lower buckets, so reading buckets 0 to 10
        // yields descending CardCount. Example: CardCount 3 goes to bucket 8 and precedes
        // CardCount 1 in bucket 10.
        foreach (var pair in MultiSetDeckMap) {
            if (pair.Value.bActive == false && pair.Value.bEnable == false && pair.Value.CardCount > 0) {
                if (multideckPartialValidList[11 - pair.Value.CardCount] == null)
                    multideckPartialValidList[11 - pair.Value.CardCount] = new ArrayList();
                multideckPartialValidList[11 - pair.Value.CardCount].Add(pair.Key);
            }
        }
        //cardCount가 0이고, valid한 세트덱 sort 순으로 Sort
        List<SetDeckDataForSort> multideckNotValidSortList = new List<SetDeckDataForSort>();
        foreach (var pair in MultiSetDeckMap) {
            if (pair.Value.bActive == false && pair.Value.bEnable == false && pair.Value.CardCount == 0) {
                GameManager.MultiSetDeckTable multiSetDeckTable = GameManager.Instance.GetMultiSetDeckTableData(pair.Key);
                if (multiSetDeckTable != null) {
                    //Sort리스트에 추가
                    multideckNotValidSortList.Add(new MultiSetDeckManager.SetDeckDataForSort(pair.Key, multiSetDeckTable.sort, pair.Value));
                }
            }
        }

        // List.Sort is not stable, so rows with equal sort values may come out in either order.
        multideckNotValidSortList.Sort(
            delegate (SetDeckDataForSort lhs, SetDeckDataForSort rhs)
            {
                return (lhs.sort.CompareTo(rhs.sort));
            });
        // valid multi deck list 
        for (int i = 0; i < multideckValidSortList.Length; ++i) {
            if (multideckValidSortList[i] == null)
                continue;
            foreach (int passCode in multideckValidSortList[i]) {
                SetDeckManager.SetDeckData mapper;
                MultiSetDeckMap.TryGetValue(passCode, out mapper);
                if (mapper != null) {
                    // newSetDeckMap.Add would throw on a repeated key, but the four groups split
                    // on bActive, bEnable and CardCount, so each row lands in one group only.
                    newSetDeckMap.Add(passCode, mapper);
                }
            }
        }
        // complete deck count가 아닌 multi deck list 
        for (int i = 0; i < 11; ++i) {
            if (multideckPartialValidList[i] == null)
                continue;
            foreach (int passCode in multideckPartialValidList[i]) {
                SetDeckManager.SetDeckData mapper;
                MultiSetDeckMap.TryGetValue(passCode, out mapper);
                if (mapper != null) {
                    newSetDeckMap.Add(passCode, mapper);
                }
            }
        }
        foreach (SetDeckDataForSort validNotCount in multideckNotValidSortList) {
            SetDeckManager.SetDeckData mapper;
            MultiSetDeckMap.TryGetValue(validNotCount.index, out mapper);
            if (mapper != null) {
                newSetDeckMap.Add(validNotCount.index, mapper);
            }
        }
        // The old dictionary is cleared before the field is swapped, so any reference still held
        // to it sees an empty map.
        MultiSetDeckMap.Clear();
        MultiSetDeckMap = newSetDeckMap;
    }

    /// <summary>
    /// Pairs a table key with its table sort value and its data, so the no-slot group can be
    /// ordered by sort.
    /// </summary>
    internal class SetDeckDataForSort
    {
        public int index;
        public int sort;
        public SetDeckManager.SetDeckData data;

        public SetDeckDataForSort(int _idx, int _srt, SetDeckManager.SetDeckData _dat)
        {
            index = _idx;
            sort = _srt;
            data = _dat;
        }
    }

    /// <summary>
    /// Returns the slot indexes stored for a table key in a 5-element array padded with -1, or all
    /// -1 when the key has none. Example: stored [0,2] gives [0,2,-1,-1,-1].
    /// </summary>
    public int[] GetIncludedDeckSlotNumber(int setdeckTableIndex)
    {
        int[] foundDeckIndex = new int[5];
        for (int i = 0; i < 5; ++i) {
            foundDeckIndex[i] = - 1;
        }
        int count = 0;
        foreach (var pair in IncludedDeckSlotIndex) {
            if (pair.Key == setdeckTableIndex) {
                foreach (int idx in pair.Value) {
                    foundDeckIndex[count] = idx;
                    count++;
                }
            }
        }
        return (foundDeckIndex);
    }

    /// <summary>
    /// Returns percent1 of the first active key, in active-list order, equal to one of the four
    /// evolution sale effect values, or 0 when none is active or its table row is missing.
    /// </summary>
    public int GetEffect_EvolutionSalePercent()
    {
        foreach (var userDeckCode in ActiveMultiSetDeckCodeList) {
            if (userDeckCode == (int)Consts.MULTI_EFFECT.EVOLUTION_BLUE_SALE ||
                userDeckCode == (int)Consts.MULTI_EFFECT.EVOLUTION_SILVER_SALE ||
                userDeckCode == (int)Consts.MULTI_EFFECT.EVOLUTION_GOLD_SALE ||
                userDeckCode == (int)Consts.MULTI_EFFECT.EVOLUTION_RED_SALE) {
                GameManager.MultiSetDeckTable multideckAttribute = GameManager.Instance.GetMultiSetDeckTableData(userDeckCode);
                if (multideckAttribute != null) {
                    return (multideckAttribute.percent1);
                }
            }
        }
        return (0);
    }

    /// <summary>
    /// Same lookup as the evolution sale getter, over the four level-up gold reduction effect
    /// values.
    /// </summary>
    public int GetEffect_LevelupSale()
    {
        foreach (var userDeckCode in ActiveMultiSetDeckCodeList) {
            if (userDeckCode == (int)Consts.MULTI_EFFECT.LVUP_GOLD_REDUCE_BLUE ||
                userDeckCode == (int)Consts.MULTI_EFFECT.LVUP_GOLD_REDUCE_SILVER ||
                userDeckCode == (int)Consts.MULTI_EFFECT.LVUP_GOLD_REDUCE_GOLD ||
                userDeckCode == (int)Consts.MULTI_EFFECT.LVUP_GOLD_REDUCE_RED) {
                GameManager.MultiSetDeckTable multideckAttribute = GameManager.Instance.GetMultiSetDeckTableData(userDeckCode);
                if (multideckAttribute != null) {
                    return (multideckAttribute.percent1);
                }
            }
        }
        return (0);
    }

    /// <summary>
    /// Same lookup over the two level-up success rate effect values.
    /// </summary>
    public int GetEffect_LevelupSuccessRate()
    {
        foreach (var userDeckCode in ActiveMultiSetDeckCodeList) {
            if (userDeckCode == (int)Consts.MULTI_EFFECT.LVUP_BLUE_RATE ||
                userDeckCode == (int)Consts.MULTI_EFFECT.LVUP_RED_RATE) {
                GameManager.MultiSetDeckTable multideckAttribute = GameManager.Instance.GetMultiSetDeckTableData(userDeckCode);
                if (multideckAttribute != null) {
                    return (multideckAttribute.percent1);
                }
            }
        }
        return (0);
    }

    /// <summary>
    /// Same lookup over the two condition recovery bonus effect values.
    /// </summary>
    public int GetEffect_ConditionRecoverBonusSuccessRate()
    {
        foreach (var userDeckCode in ActiveMultiSetDeckCodeList) {
            if (userDeckCode == (int)Consts.MULTI_EFFECT.CONDITION_BONUS_SALE_THREE ||
                userDeckCode == (int)Consts.MULTI_EFFECT.CONDITION_BONUS_SALE_FOUR) {
                GameManager.MultiSetDeckTable multideckAttribute = GameManager.Instance.GetMultiSetDeckTableData(userDeckCode);
                if (multideckAttribute != null) {
                    return (multideckAttribute.percent1);
                }
            }
        }
        return (0);
    }

    /// <summary>
    /// Same lookup over the two cup mode gold effect values; with no matching active key the result
    /// is 0.
    /// </summary>
    public int GetEffect_CupModeGameGoldGet()
    {
        foreach (var userDeckCode in ActiveMultiSetDeckCodeList) {
            if (userDeckCode == (int)Consts.MULTI_EFFECT.CUP_GOLD_MANY_RED ||
                userDeckCode == (int)Consts.MULTI_EFFECT.CUP_GOLD_MANY_BLUE) {
                GameManager.MultiSetDeckTable multideckAttribute = GameManager.Instance.GetMultiSetDeckTableData(userDeckCode);
                if (multideckAttribute != null) {
                    return (multideckAttribute.percent1);
                }
            }
        }
        return (0);
    }

}
