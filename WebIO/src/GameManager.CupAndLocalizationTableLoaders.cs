/*
 * Loads game data tables from binary resources under "DataTable/" into dictionaries on
 * GameManager, and offers lookups over them for VIP grades, combine mileage, story cut-ins, cup
 * acts, cups, missions, rewards, transfer market, instant completion, scouters, mode-open rewards,
 * evolution and localized text. Most Init methods share one shape: clear the map, open a
 * BinaryTableReader, read an Int32 record count, then deserialize that many records and add each
 * under one of its fields. If the reader is invalid, they log and return with the map left empty.
 * Getters either index the map directly, or scan it for matching fields and then fetch again by
 * the matched record's index, falling back to a fixed key when nothing matches. The Init methods
 * have to run before the getters, and the text getters read Instance.gameOption.clientLanguage on
 * every call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ArabicSupport;
using GSFClient;
using ChatClient;
using RoomRelayClient;

public partial class GameManager : MonoBehaviour
    {
    #region 얼간이 사금고 테이블
    /// <summary>
    /// Rebuilds VIPgradeTableMap keyed by each record's grade. A duplicate grade in the file makes
    /// Dictionary.Add throw, so the exception leaves this method after the using block disposes the
    /// reader, and the rows read before it stay in the map.
    /// </summary>
    private void InitVIPgradeTable()
    {

        // The map is cleared first, so a reload replaces the old rows rather than merging with
        // them. If the open then fails, the map stays empty.
        VIPgradeTableMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/VIPgradeTable", true))
        {

            // An unreadable resource is only logged, not thrown. Every later GetVIPgradeTableData
            // call then returns null.
            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/VIPgradeTable");
                return;
            }

            // The file starts with a record count. Each Serialize call advances the same shared
            // reader, so the records are read one after another and each must consume exactly its
            // own bytes.
            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                VIPgradeTable data = new VIPgradeTable();
                data.Serialize(reader);

                // The record is stored as object, so the getter has to cast it back.
                VIPgradeTableMap.Add(data.grade, (data as object));
            }
        }
    }

    /// <summary>
    /// Returns null when the grade is absent, and also when the stored object is not a
    /// VIPgradeTable, because the cast uses as.
    /// </summary>
    public VIPgradeTable GetVIPgradeTableData(int grade)
    {
        object o = null;
        if (VIPgradeTableMap.TryGetValue(grade, out o))
        {
            return o as VIPgradeTable;
        }

        return null;
    }
    /// <summary>
    /// Same load pattern as the grade table, keyed by grade into VIPshopbuyableTableMap.
    /// </summary>
    private void InitVIPshopbuyableTable()
    {

        VIPshopbuyableTableMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/VIPshopbuyableTable", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/VIPshopbuyableTable");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                VIPshopbuyableTable data = new VIPshopbuyableTable();
                data.Serialize(reader);

                VIPshopbuyableTableMap.Add(data.grade, (data as object));
            }
        }
    }

    public VIPshopbuyableTable GetVIPshopbuyableTableData(int grade)
    {
        object o = null;
        if (VIPshopbuyableTableMap.TryGetValue(grade, out o))
        {
            return o as VIPshopbuyableTable;
        }

        return null;
    }

    /// <summary>
    /// True only when the grade has a row and the item code appears in the first 19 slots of that
    /// row's purchaseableitem. For example, with grade 3 holding item 500 in slot 4, the call (3,
    /// 500) returns true, and any grade with no row returns false.
    /// </summary>
    public bool IsInVIPshopbuyableTable(int grade, int item)
    {
        VIPshopbuyableTable vipdata = GetVIPshopbuyableTableData(grade);

        if(vipdata != null)
        { 
            // The bound is fixed at 19 rather than taken from the array length. purchaseableitem
            // must hold at least 19 entries, otherwise the indexer throws
            // IndexOutOfRangeException.
            for (int i = 0; i < 19; i++)
            {
                if (vipdata.purchaseableitem[i] == item)
                    return true;
            }
        }

        return false;
    }
    #endregion

    #region 합체 마일리지
    /// <summary>
    /// Keys the rows by grade_index, not by an index field.
    /// </summary>
    private void InitCombineMileageTable()
    {

        CombineMileageTableMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/CombineMileageTable", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/CombineMileageTable");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                CombineMileageTable data = new CombineMileageTable();
                data.Serialize(reader);

                CombineMileageTableMap.Add(data.grade_index, (data as object));
            }
        }
    }

    /// <summary>
    /// The parameter is compared against the grade_index values used as keys at load time. Returns
    /// null when the key is missing.
    /// </summary>
    public CombineMileageTable GetCombineMileageTable(int index)
    {
        object o = null;
        if (CombineMileageTableMap.TryGetValue(index, out o))
        {
            return o as CombineMileageTable;
        }

        return null;
    }
    #endregion
    /// <summary>
    /// Finds a cut-in row matching the category type, the category point, the sequence number and
    /// either the act or the cup. A non-negative actindex takes priority, so cupindex is ignored
    /// whenever actindex is not -1: (act 2, cup 5) searches only by act 2. When several rows match,
    /// the one the dictionary enumerates first wins. The matched record is fetched again through
    /// its own index, which is the key InitCupCutInTable stores it under.
    /// </summary>
    public bool GetStoryTable(StoryCutScene.StoryCategoryType categorytype, StoryCutScene.StoryCategoryPoint categorypoint, int actindex, int cupindex, int sequenceNo, out CupCutInTable cupCutInTable)
    {
        if(actindex != -1)
        {
            foreach (KeyValuePair<int, CupCutInTable> item in cupCutInTableMap)
            {
                if (item.Value.adventtype == (int)categorytype && item.Value.adventpoint == (int)categorypoint && item.Value.targetactNum == actindex && item.Value.sequence == sequenceNo)

                    return cupCutInTableMap.TryGetValue(item.Value.index, out cupCutInTable);
            }
        }

        else if(cupindex != -1)
        {
            foreach (KeyValuePair<int, CupCutInTable> item in cupCutInTableMap)
            {
                if (item.Value.adventtype == (int)categorytype && item.Value.adventpoint == (int)categorypoint && item.Value.targetcupindex == cupindex && item.Value.sequence == sequenceNo)
                    return cupCutInTableMap.TryGetValue(item.Value.index, out cupCutInTable);
            }
        }

        // Reached when nothing matched or both indices are -1. It returns the row stored under key
        // 0, or false with a null out value when no key-0 row exists.
        return cupCutInTableMap.TryGetValue(0, out cupCutInTable);
    }

    /// <summary>
    /// Uses the same match rules as GetStoryTable but only reports whether a row exists. It has no
    /// key-0 fallback, so false means no row matches that sequence number.
    /// </summary>
    public bool GetNextStorysequence(StoryCutScene.StoryCategoryType categorytype, StoryCutScene.StoryCategoryPoint categorypoint, int actindex, int cupindex, int sequenceNo)
    {
        if (actindex != -1)
        {
            foreach (KeyValuePair<int, CupCutInTable> item in cupCutInTableMap)
            {
                if (item.Value.adventtype == (int)categorytype && item.Value.adventpoint == (int)categorypoint && item.Value.targetactNum == actindex && item.Value.sequence == sequenceNo)

                    return true;
            }
        }

        else if (cupindex != -1)
        {
            foreach (KeyValuePair<int, CupCutInTable> item in cupCutInTableMap)
            {
                if (item.Value.adventtype == (int)categorytype && item.Value.adventpoint == (int)categorypoint && item.Value.targetcupindex == cupindex && item.Value.sequence == sequenceNo)
                    return true;
            }
        }

        return false;
    }

        /// <summary>
        /// Keys each cut-in by its own index field. Both story lookups depend on that when they
        /// fetch a matched record again.
        /// </summary>
        private void InitCupCutInTable()
        {

            cupCutInTableMap.Clear();
            using (BinaryTableReader reader = new BinaryTableReader("DataTable/CupCutInTable", true))
            {
                if (!reader.valid)
                {
                    Debug.Log("ERROR - cannot load " + "DataTable/CupCutInTable");
                    return;
                }

                int iMax = reader.reader.ReadInt32();
                for (int i = 0; i < iMax; ++i)
                {
                CupCutInTable data = new CupCutInTable();
                    data.Serialize(reader);

                    cupCutInTableMap.Add(data.index, data);
                }
            }
        }
    #region 컵엑트 Info
    /// <summary>
    /// Searches for the row whose actnum and difficulty both match. If none matches, it falls back
    /// to treating cupActInfoIndex as a raw map key: (3, 2) with no match looks up key 3 instead.
    /// </summary>
    public bool GetCupActInfoTable(int cupActInfoIndex, int cupActLevel, out CupActInfo cupActInfo)

    {
        foreach (KeyValuePair<int, CupActInfo> item in cupActInfoMap)
        {
            if (item.Value.actnum == cupActInfoIndex && item.Value.difficulty == cupActLevel)
                return cupActInfoMap.TryGetValue(item.Value.index, out cupActInfo);
        }

        return cupActInfoMap.TryGetValue(cupActInfoIndex, out cupActInfo);
    }

    /// <summary>
    /// Returns the first act whose cupindex array contains the cup. Every slot of every row is
    /// checked. With no match, it falls back to the row under key -1.
    /// </summary>
    public bool GetCupActInfoTable(int cupIndex, out CupActInfo cupActInfo)
    {
        foreach (KeyValuePair<int, CupActInfo> item in cupActInfoMap)
        {
            for (int i = 0; i < item.Value.cupindex.Length; i++)
            {
                if (item.Value.cupindex[i] == cupIndex)
                    return cupActInfoMap.TryGetValue(item.Value.index, out cupActInfo);
            }
        }

        return cupActInfoMap.TryGetValue(-1, out cupActInfo);
    }

    /// <summary>
    /// Matches on group and difficulty. When no row fits, it falls back to the row stored under key
    /// 101.
    /// </summary>
    public bool GetDailyCupActInfoTable(int group, int cupActLevel, out CupActInfo cupActInfo)
    {
        foreach (KeyValuePair<int, CupActInfo> item in cupActInfoMap)
        {
            if (item.Value.group == group && item.Value.difficulty == cupActLevel)
                return cupActInfoMap.TryGetValue(item.Value.index, out cupActInfo);
        }

        return cupActInfoMap.TryGetValue(101, out cupActInfo);
    }

    /// <summary>
    /// Besides filling cupActInfoMap, this pass writes maxActIndex and maxActLevel on Instance and
    /// fills cardbookTournamentActMap. After reading, it also builds mapActMaxInfo, which holds the
    /// cup counts per act.
    /// </summary>
    private void InitCupActInfoTable()
    {

        cupActInfoMap.Clear();

        cardbookTournamentActMap.Clear();

        // Starting at 0 means a row with actnum 0 never raises the running maximum. If every
        // group-0 row has actnum 0 or less, Instance.maxActIndex is not written by this load at
        // all.
        int maxAct = 0;

        int maxLevel = 0;

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/CupActInfo", true))
        {
            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/CupActInfo");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                CupActInfo data = new CupActInfo();
                data.Serialize(reader);




                // Only group-0 rows count toward the act count, and the result is one past the
                // largest actnum. For example, actnums 0 through 4 in group 0 give maxActIndex 5.
                if (data.actnum > maxAct && data.group == 0)
                {
                    maxAct = data.actnum;
                    Instance.maxActIndex = data.actnum + 1;
                }

                // Difficulty is taken over rows of every group: difficulties 0, 1 and 2 give
                // maxActLevel 3.
                if (data.difficulty > maxLevel)
                {
                    maxLevel = data.difficulty;
                    Instance.maxActLevel = data.difficulty + 1;
                }


                cupActInfoMap.Add(data.index, data);

                // Only acts numbered below 100 go into the cardbook map. The first actname read
                // for each actnum wins, and later rows with the same actnum are skipped.
                if(data.actnum<100 && cardbookTournamentActMap.ContainsKey(data.actnum) == false)
                {
                    cardbookTournamentActMap.Add(data.actnum, data.actname);
                }
            }

            // This runs only when the file loaded, since it sits inside the using block after the
            // return on an invalid reader. For each actnum, only the first row with group 0 or
            // less in enumeration order is counted. Other rows of the same act are ignored even if
            // they list different cups.
            mapActMaxInfo.Clear();
            foreach (KeyValuePair<int, CupActInfo> item in cupActInfoMap)
            {
                if (item.Value.group <= 0)
                {
                    if (mapActMaxInfo.ContainsKey(item.Value.actnum) == false)
                    {
                        //컵 개수구하기
                        int countCup = 0;
                        for (int j = 0; j < item.Value.cupindex.Length; j++)
                        {
                            // Slots holding 65535 are not counted. A cupindex of {11, 12, 65535,
                            // 65535} therefore gives a cup count of 2.
                            if (item.Value.cupindex[j] != 65535)
                            {
                                countCup++;
                            }
                        }


                        //새로 추가
                        mapActMaxInfo.Add(item.Value.actnum, countCup);
                    }       
                }
            }
        }
    }

    /// <summary>
    /// Returns the cup count computed in InitCupActInfoTable, or 0 for an act with no entry.
    /// </summary>
    public int GetCupCount(int actNum)
    {
        if (mapActMaxInfo.ContainsKey(actNum))
        {
            int result = 0;
            mapActMaxInfo.TryGetValue(actNum, out result);

            return result;
        }

        return 0;
    }
    #endregion

    #region 컵 Info
    /// <summary>
    /// Plain keyed lookup. It returns false with a null out value when the index is absent.
    /// </summary>
    public bool GetCupInfoTable(int cupinfoIndex, out CupInfoTable cupInfoTable)
    {
        return cupinfoMap.TryGetValue(cupinfoIndex, out cupInfoTable);
    }

    /// <summary>
    /// Keys the rows by their index field. A duplicate index throws from Dictionary.Add.
    /// </summary>
    private void InitCupInfoTable()
    {

        cupinfoMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/CupInfoTable", true))
        {
            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/CupInfoTable");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                CupInfoTable data = new CupInfoTable();
                data.Serialize(reader);

                cupinfoMap.Add(data.index, data);
            }
        }
    }
    #endregion

    #region 컵 table
    /// <summary>
    /// Plain keyed lookup into cupMap.
    /// </summary>
    public bool GetCupTable(int cupIndex, out CupListTable cupTable)
    {
        return cupMap.TryGetValue(cupIndex, out cupTable);
    }

    /// <summary>
    /// Scans linearly for the first cup whose group, difficulty and stage all match. It returns
    /// that cup's index, or -1 when none matches.
    /// </summary>
    public int GetCupIndex(int group, int level, int stage)
    {
        foreach (KeyValuePair<int, CupListTable> item in cupMap)
        {
            if (item.Value.group == group && item.Value.difficulty == level && item.Value.stage == stage)
                return item.Value.index;
        }

        return -1;
    }

    /// <summary>
    /// Fills cupMap keyed by index. Both GetCupTable and GetCupIndex depend on it.
    /// </summary>
    private void InitCupListTable()
    {

        cupMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/CupListTable", true))
        {
            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/CupListTable");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                CupListTable data = new CupListTable();
                data.Serialize(reader);

                cupMap.Add(data.index, data);
            }
        }
    }
    #endregion

    #region Cup Finish Now Time
    /// <summary>
    /// Needs both InitCupFinishNowTable and InitCupFinishNowTable2 to have run. It finds the row
    /// whose index matches, then walks cupFinishNowMap2 in enumeration order and stops at the first
    /// threshold value greater than time. The key of that threshold, minus one, selects a slot in
    /// the row's time array. Example: thresholds {1: 60, 2: 300} and time 120 pick key 2, so the
    /// result is time[1].
    /// </summary>
    public int GetCupFinishNowTable(int index, int time)
    {
        int result = 0;

        foreach (KeyValuePair<int, CupFinishNowTable> item in cupFinishNowMap)
        {
            if (item.Value.index == index)
            {
                foreach (KeyValuePair<int, CupFinishNowTable2> item2 in cupFinishNowMap2)
                {
                    // Thresholds must enumerate in ascending order for the first hit to be the
                    // right band. Keys must start at 1, since key 0 would index slot -1.
                    if (item2.Value.value > time)
                    {
                        result = item.Value.time[item2.Key - 1];
                        return result;
                    }
                }
            }
        }

        // The result stays 0 when the index is missing or when time is at or above every
        // threshold.
        return result;
    }

    private void InitCupFinishNowTable()
    {
        cupFinishNowMap.Clear();
        using (BinaryTableReader reader = new BinaryTableReader("DataTable/CupFinishNow", true))
        {
            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/CupFinishNow");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                CupFinishNowTable data = new CupFinishNowTable();
                data.Serialize(reader);

                cupFinishNowMap.Add(data.index, data);
            }
        }
    }

    /// <summary>
    /// Loads the thresholds keyed by index. GetCupFinishNowTable uses that key, minus one, as an
    /// array slot.
    /// </summary>
    private void InitCupFinishNowTable2()
    {
        cupFinishNowMap2.Clear();
        using (BinaryTableReader reader = new BinaryTableReader("DataTable/CupFinishNow2", true))
        {
            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/CupFinishNow2");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                CupFinishNowTable2 data = new CupFinishNowTable2();
                data.Serialize(reader);

                cupFinishNowMap2.Add(data.index, data);
            }
        }
    }

    #endregion

    #region CupMission
    /// <summary>
    /// Plain keyed lookup into cupmissionMap.
    /// </summary>
    public bool GetCupMissionTable(int cupmissionIndex, out CupMissionTable cupmissionTable)
    {
        return cupmissionMap.TryGetValue(cupmissionIndex, out cupmissionTable);
    }

    /// <summary>
    /// Loads mission rows keyed by index. A duplicate index throws.
    /// </summary>
    private void InitCupMissionTable()
    {
        cupmissionMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/CupMissionTable", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/CupMissionTable");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                CupMissionTable data = new CupMissionTable();
                data.Serialize(reader);

                cupmissionMap.Add(data.index, data);
            }
        }
    }
    #endregion

    #region CupMissionInfo
    /// <summary>
    /// Plain keyed lookup into cupmissioninfoMap.
    /// </summary>
    public bool GetCupMissionInfoTable(int cupmissioninfoIndex, out CupMissionInfoTable cupmissioninfoTable)
    {
        return cupmissioninfoMap.TryGetValue(cupmissioninfoIndex, out cupmissioninfoTable);
    }

    private void InitCupMissionInfoTable()
    {

        cupmissioninfoMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/CupMissionInfoTable", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/CupMissionInfoTable");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                CupMissionInfoTable data = new CupMissionInfoTable();
                data.Serialize(reader);

                cupmissioninfoMap.Add(data.index, data);
            }
        }
    }
    #endregion

    #region CupReward
    public bool GetCupRewardTable(int cuprewardIndex, out CupRewardTable cuprewardTable)
    {
        return cuprewardMap.TryGetValue(cuprewardIndex, out cuprewardTable);
    }

    /// <summary>
    /// Loads reward rows keyed by index, using the shared load pattern.
    /// </summary>
    private void InitCupRewardTable()
    {

        cuprewardMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/CupRewardTable", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/CupRewardTable");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                CupRewardTable data = new CupRewardTable();
                data.Serialize(reader);

                cuprewardMap.Add(data.index, data);
            }
        }
    }
    #endregion

    #region TransferMarket
    public bool GetTransferMarketTable(int transferMarketIndex, out TransferMarketTable transferMarket)
    {
        return transferMarketMap.TryGetValue(transferMarketIndex, out transferMarket);
    }
    /// <summary>
    /// Returns the largest index seen across all transfer market loads. The field is only raised in
    /// InitTransferMarketTable and never reset, and it keeps its old value if a load fails.
    /// </summary>
    public int GetTransferMarketMaxRefreshIndex()
    {
        return transferMarketMap_MaxIndex;
    }

    private void InitTransferMarketTable()
    {

        transferMarketMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/TransferMarket", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/TransferMarket");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                TransferMarketTable data = new TransferMarketTable();
                data.Serialize(reader);

                transferMarketMap.Add(data.index, data);

                // Tracks the maximum while reading, so no second pass over the map is needed.
                transferMarketMap_MaxIndex = Mathf.Max(data.index, transferMarketMap_MaxIndex);
            }
        }
    }
    #endregion




    #region 즉시완료 / 즉시완료비공식 / 스카우터

    //즉시완료 시간이 주어졌을때 현골드 테이블 index 주기
    public bool GetImmediatelyCompleteTable(int time, out ImmediatelyCompleteTable immediatelyComplete)
    {
        // Returns the first row, in enumeration order, whose time is greater than the given time.
        // With rows of time 60, 600 and 3600 enumerated in that order, time 100 selects the 600
        // row. When no row exceeds the time, the row under key 1 is returned.
        foreach (KeyValuePair<int, ImmediatelyCompleteTable> item in immediatelyCompleteMap)
        {
            if (item.Value.time > time)
                return immediatelyCompleteMap.TryGetValue(item.Value.index, out immediatelyComplete);
        }

        return immediatelyCompleteMap.TryGetValue(1, out immediatelyComplete);
    }

    /// <summary>
    /// Rows are keyed by index. The time-based search in GetImmediatelyCompleteTable depends on the
    /// order in which they enumerate.
    /// </summary>
    private void InitImmediatelyCompleteTable()
    {

        immediatelyCompleteMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/ImmediatelyComplete", true))
        {
            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/ImmediatelyComplete");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                ImmediatelyCompleteTable data = new ImmediatelyCompleteTable();
                data.Serialize(reader);

                immediatelyCompleteMap.Add(data.index, data);
            }
        }
    }

    //여러 종류의 즉시완료 공식에 대한 테이블
    private void InitImmediatelyCompleteFormulaTable()
    {
        // Loads the formula rows keyed by index. Both the direct formula lookup and the auto-mode
        // lookup read from this map.
        immediatelyCompleteFormulaMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/ImmediatelyCompleteFormula", true))
        {
            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/ImmediatelyCompleteFormula");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                ImmediatelyCompleteFormulaTable data = new ImmediatelyCompleteFormulaTable();
                data.Serialize(reader);

                immediatelyCompleteFormulaMap.Add(data.index, data);
            }
        }
    }

    public bool GetImmediatelyCompleteFormulaTable(int index, out ImmediatelyCompleteFormulaTable immediatelyCompleteFormula)
    {
        // The check inside the loop does not depend on the current item. The outcome is therefore
        // a direct lookup of index when the map is non-empty, and otherwise a fallback to key 1,
        // which also fails on an empty map.
        foreach (KeyValuePair<int, ImmediatelyCompleteFormulaTable> item in immediatelyCompleteFormulaMap)
        {
            if (immediatelyCompleteFormulaMap.ContainsKey(index))
                return immediatelyCompleteFormulaMap.TryGetValue(index, out immediatelyCompleteFormula);
        }

        return immediatelyCompleteFormulaMap.TryGetValue(1, out immediatelyCompleteFormula);
    }

    //즉시비용계산(time은 시간)
    public int GetInitImmediatelyCompleteFormula(int index, int time)
    {
        // The lookup falls back to row 1 for an unknown index, so the cost can come from row 1
        // rather than being 0. It is ceil(time*f0 * f1 * (1 - f2*time)) and needs at least three
        // f_value entries. Example: f = {2, 0.5, 0.001} and time 100 give 200 * 0.5 * 0.9 = 90.
        // Once f2*time exceeds 1, the result turns negative.
        ImmediatelyCompleteFormulaTable table = null;
        GetImmediatelyCompleteFormulaTable(index, out table);

        if (table != null)
        {
            return Mathf.CeilToInt((time * table.f_value[0]) * (table.f_value[1]) * (1f - (table.f_value[2] * time)));
        }

        return 0;
    }

    //자동운행 Listno 식별자 번호에 맞는 즉시완료 비공식 테이블
    public bool GetImmediatelyCompleteAutoModeProgress(int index, out ImmediatelyCompleteFormulaTable immediatelyCompleteFormula)
    {
        // Matches rows by listNo, and only among rows whose set is 4. The first match in
        // enumeration order is returned. Without a match it falls back to key 1.
        foreach (KeyValuePair<int, ImmediatelyCompleteFormulaTable> item in immediatelyCompleteFormulaMap)
        {
            if (item.Value.listNo == index && item.Value.set == 4)
                return immediatelyCompleteFormulaMap.TryGetValue(item.Value.index, out immediatelyCompleteFormula);
        }

        return immediatelyCompleteFormulaMap.TryGetValue(1, out immediatelyCompleteFormula);
    }

    //자동운행 즉시비용계산(time은 시간)
    public int GetInitImmediatelyCompleteAutoModeProgress(int actindex, int time)
    {
        // Uses the same cost formula as GetInitImmediatelyCompleteFormula, applied to the
        // auto-mode row chosen for actindex. It returns 0 only when even the key-1 fallback is
        // absent.
        ImmediatelyCompleteFormulaTable table = null;
        GetImmediatelyCompleteAutoModeProgress(actindex, out table);

        if (table != null)
        {
            return Mathf.CeilToInt((time * table.f_value[0]) * (table.f_value[1]) * (1f - (table.f_value[2] * time)));
        }

        return 0;
    }

    #region 스카우터

    /// <summary>
    /// Level is a 1-based position in the list of rows sharing scouterIndex, in file order. For a
    /// list of three rows, level 3 returns element 2. Levels 0, negative values and 4 return false
    /// with a null out value.
    /// </summary>
    public bool GetScouterTable(int scouterIndex, int level, out ScouterTable scouterTable)
    {
        if (scouterMap.ContainsKey(scouterIndex) && scouterMap[scouterIndex].Count > level - 1 && level > 0)
        {
            scouterTable = scouterMap[scouterIndex][level - 1];
            return true;
        }
        scouterTable = null;
        return false;
    }

    private void InitScouterTable()
    {

        scouterMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/Scouter", true))
        {
            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/Scouter");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                ScouterTable data = new ScouterTable();
                data.Serialize(reader);

                // Rows with the same index are grouped into one list in the order they appear in
                // the file. That order is what gives each row its level.
                if (scouterMap.ContainsKey(data.index))
                    scouterMap[data.index].Add(data);
                else
                {
                    List<ScouterTable> dataList = new List<ScouterTable>();
                    dataList.Add(data);
                    scouterMap.Add(data.index, dataList);
                }
            }
        }
    }
    #endregion
    #endregion


    #region ModeopenReward
    public bool GetModeopenRewardTable(int index, out ModeopenRewardTable modeopenReward)
    {
        return modeopenRewardMap.TryGetValue(index, out modeopenReward);
    }

    /// <summary>
    /// Loads mode-open rewards keyed by index. A duplicate index throws from Dictionary.Add.
    /// </summary>
    private void InitModeopenRewardTable()
    {

        modeopenRewardMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/ModeopenReward", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/ModeopenReward");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                ModeopenRewardTable data = new ModeopenRewardTable();
                data.Serialize(reader);

                modeopenRewardMap.Add(data.index, data);
            }
        }
    }
    #endregion

    #region 현지화
    public bool GetLocalizationSystemTable(int key, out LocalizationSystemTable table)
    {
        return localizationSystemMap.TryGetValue(key, out table);
    }

    /// <summary>
    /// For a found key, an empty column for the current language yields a language marker plus the
    /// key instead of an empty string. A language other than Korean or English breaks out of the
    /// switch and reaches the final return. A missing key gets its own message that ends in the
    /// key.
    /// </summary>
    public string GetLocalizationSystemTxt(int key)
    {
        if (localizationSystemMap.Count > 0)
        {
            LocalizationSystemTable table;
            if (localizationSystemMap.TryGetValue(key, out table))
            {
                switch (Instance.gameOption.clientLanguage)
                {
                    case GameOption.CLIENT_LANGUAGE.KOREAN:
                        return table.kor.Length > 0 ? table.kor : "ⓚ-System:" + key;
                    case GameOption.CLIENT_LANGUAGE.ENGLISH:
                        return table.eng.Length > 0 ? table.eng : "ⓔ-System:" + key;
                    default:
                        break;
                }
            }
            else
            {
                return "System key가 없음:" + key;
            }
        }

        return "LocalizationSystem Table is Empty!";
    }

    /// <summary>
    /// Keys each row by its integer key. The log text on failure names a shorter resource than the
    /// path that is opened.
    /// </summary>
    private void InitLocalizationSystemTable()
    {
        localizationSystemMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/LocalizationSystemTable", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/LocalizationSystem");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                LocalizationSystemTable data = new LocalizationSystemTable();
                data.Serialize(reader);

                localizationSystemMap.Add(data.key, data);
            }
        }
    }

    public bool GetLocalizationUITable(string key, out LocalizationUITable table)
    {
        // The key is trimmed at the end of every character in localizationKeyTrimChars before the
        // lookup, so keys that differ only in those trailing characters resolve to the same entry.
        return localizationUIMap.TryGetValue(key.TrimEnd(localizationKeyTrimChars), out table);
    }

    /// <summary>
    /// Looks up through GetLocalizationUITable, so the trimmed key finds the entry. The untrimmed
    /// key is what appears in the fallback strings. Unlike the system-text getter, an unknown
    /// language returns its own message.
    /// </summary>
    public string GetLocalizationUITxt(string key)
    {
        if (localizationUIMap.Count > 0)
        {
            LocalizationUITable table;
            if (GetLocalizationUITable(key, out table))
            {
                switch (Instance.gameOption.clientLanguage)
                {
                    case GameOption.CLIENT_LANGUAGE.KOREAN:
                        return (table.kor.Length > 0 ? table.kor : "ⓚ-UI:" + key);

                    case GameOption.CLIENT_LANGUAGE.ENGLISH:
                        return (table.eng.Length > 0 ? table.eng : "ⓔ-UI:" + key);
                    default:
                        return "language error";
                }
            }
            else
            {
                return "key가 없음:" + key;
            }
        }
        else
        {
            return "LocalizationUI Table is Empty!";
        }
    }

    /// <summary>
    /// Entries are stored under data.key exactly as read. Only the lookup side trims trailing
    /// characters.
    /// </summary>
    private void InitLocalizationUITable()
    {
        localizationUIMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/LocalizationUITable", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/LocalizationUI");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                LocalizationUITable data = new LocalizationUITable();
                data.Serialize(reader);

                localizationUIMap.Add(data.key, data);
            }
        }
    }

    /// <summary>
    /// Keeps only rows whose enable field is exactly "o". Each row is keyed by file name and column
    /// joined with "_", so "Items" and "title" become "Items_title". The first enabled row for a
    /// key wins, and later duplicates are skipped instead of throwing.
    /// </summary>
    private void InitLocalizationForTableList()
    {
        localizationForTableListMap.Clear();
        using (BinaryTableReader reader = new BinaryTableReader("DataTable/LocalizationForTableList", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/LocalizationForTableList");
                return;
            }


            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                LocalizationForTableList data = new LocalizationForTableList();
                data.Serialize(reader);

                if (data.enable != "o")
                    continue;

                // Because "_" can also appear inside a name, "a_b" with "c" and "a" with "b_c"
                // produce the same key.
                string key = data.bytesFileName + "_" + data.column;

                if (localizationForTableListMap.ContainsKey(key))
                    continue;

                localizationForTableListMap.Add(key, data);
            }
        }
    }

    /// <summary>
    /// Reports true only when preLoadTable is set, the list is non-empty and the file-and-column
    /// pair was enabled at load.
    /// </summary>
    public bool CanLocalizeBytesTable(string byteFileName, string column)
    {

        if (preLoadTable && localizationForTableListMap.Count > 0)
        {
            string key = byteFileName + "_" + column;
            if (localizationForTableListMap.ContainsKey(key))
                return true;

        }

        return false;
    }

    /// <summary>
    /// Builds a two-level map. The outer key is the file-and-column pair, and the inner key is the
    /// row key. The inner dictionary is created on first sight of a pair. A repeated row key within
    /// a pair keeps the first row and skips the rest.
    /// </summary>
    private void InitLocalizationForTableData()
    {
        localizationForTableDataMap.Clear();
        using (BinaryTableReader reader = new BinaryTableReader("DataTable/LocalizationForTableData", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/LocalizationForTableData");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                LocalizationForTableData data = new LocalizationForTableData();
                data.Serialize(reader);

                string key = data.bytesFileName + "_" + data.column;

                if (!localizationForTableDataMap.ContainsKey(key))
                    localizationForTableDataMap.Add(key, new Dictionary<string, LocalizationForTableData>());

                Dictionary<string, LocalizationForTableData> table;
                // This lookup always succeeds, because the inner dictionary was added just above
                // if it was missing.
                localizationForTableDataMap.TryGetValue(key, out table);

                if (!table.ContainsKey(data.key))
                    table.Add(data.key, data);

            }
        }
    }

    /// <summary>
    /// Returns false when the file-and-column pair or the row key is unknown, leaving a marker plus
    /// the key in translatedString. Once a row is found, it returns true even when the language
    /// column is empty (a marker string) or the language is unsupported. It does not consult
    /// preLoadTable or CanLocalizeBytesTable.
    /// </summary>
    public bool LocalizeBytesTableData(string byteFileName, string column, string key, ref string translatedString)
    {
        string tableKey = byteFileName + "_" + column;

        if (localizationForTableDataMap.ContainsKey(tableKey))
        {
            Dictionary<string, LocalizationForTableData> table;

            localizationForTableDataMap.TryGetValue(tableKey, out table);

            // Guards against a null inner dictionary under an existing pair.
            // InitLocalizationForTableData itself always stores a non-null one.
            if (table == null)
            {
                translatedString = "ⓣ" + tableKey;
                return false;
            }
            LocalizationForTableData data;
            table.TryGetValue(key, out data);

            if (data == null)
            {
                translatedString = "ⓣ" + key;
                return false;
            }
            else
            {
                switch (Instance.gameOption.clientLanguage)
                {
                    case GameOption.CLIENT_LANGUAGE.KOREAN:
                        translatedString = data.kor.Length > 0 ? data.kor : "ⓚT:" + key;
                        return true;
                    case GameOption.CLIENT_LANGUAGE.ENGLISH:
                        translatedString = data.eng.Length > 0 ? data.eng : "ⓔT:" + key;
                        return true;
                    default:
                        translatedString = "language error";
                        return true;
                }
            }
        }
        else
        {
            translatedString = "ⓣ" + key;
            return false;
        }
    }

    public bool GetLocalizationForPlayer(int targetNameIndex, out LocalizationForPlayer table)
    {
        return localizationForPlayerMap.TryGetValue(targetNameIndex, out table);
    }

    /// <summary>
    /// Keys player names by targetNameIndex. A duplicate index throws from Dictionary.Add.
    /// </summary>
    private void InitLocalizationForPlayer()
    {
        localizationForPlayerMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/LocalizationForPlayer", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/LocalizationForPlayer");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                LocalizationForPlayer data = new LocalizationForPlayer();
                data.Serialize(reader);

                localizationForPlayerMap.Add(data.targetNameIndex, data);
            }
        }
    }

    /// <summary>
    /// Returns the name in the client language, or a marker plus the index when that column is
    /// empty. An unknown index gets a different marker, and an empty table gets an error string
    /// rather than null.
    /// </summary>
    public string LocalizePlayerName(int targetNameIndex)
    {
        if (localizationForPlayerMap.Count > 0)
        {
            LocalizationForPlayer table;
            if (GetLocalizationForPlayer(targetNameIndex, out table))
            {
                switch (Instance.gameOption.clientLanguage)
                {
                    case GameOption.CLIENT_LANGUAGE.KOREAN:
                        return table.kor.Length > 0 ? table.kor : "ⓚ-P:" + targetNameIndex;
                    case GameOption.CLIENT_LANGUAGE.ENGLISH:
                        return table.eng.Length > 0 ? table.eng : "ⓔ-P:" + targetNameIndex;
                    default:
                        return "language error";
                }
            }
            else
            {
                return "ⓝ-P" + targetNameIndex;
            }
        }

        return "err1: LocalizationForPlayer Table is Empty!";
    }
    #endregion

    #region 합체마일리지 게임
    /// <summary>
    /// Keys combine mileage items by itemcode, not by an index field.
    /// </summary>
    private void InitCombineMileageItemTable()
    {

        CombineMileageItemTableMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/CombineMileageItemTable", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/CombineMileageItemTable");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                CombineMileageItemTable data = new CombineMileageItemTable();
                data.Serialize(reader);

                CombineMileageItemTableMap.Add(data.itemcode, (data as object));
            }
        }
    }

    /// <summary>
    /// The parameter is matched against itemcode keys. Returns null when it is absent.
    /// </summary>
    public CombineMileageItemTable GetCombineMileageItemTable(int index)
    {
        object o = null;
        if (CombineMileageItemTableMap.TryGetValue(index, out o))
        {
            return o as CombineMileageItemTable;
        }

        return null;
    }
    #endregion

    #region 진화
    /// <summary>
    /// Stores evolution rows as object keyed by index. GetEvolutioTableData casts them back.
    /// </summary>
    private void InitEvolutionTable()
    {

        EvolutionTableMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/Evolution", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/Evolution");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                EvolutionTable data = new EvolutionTable();
                data.Serialize(reader);

                EvolutionTableMap.Add(data.index, (data as object));
            }
        }
    }

    public EvolutionTable GetEvolutioTableData(int index)
    {
        object o = null;
        if (EvolutionTableMap.TryGetValue(index, out o))
        {
            return o as EvolutionTable;
        }

        return null;
    }

    /// <summary>
    /// Fills evolutionItemMap keyed by grade from the EvolutionGlobal resource.
    /// </summary>
    private void InitEvolutionGlobalTable()
    {

        evolutionItemMap.Clear();

        using (BinaryTableReader reader = new BinaryTableReader("DataTable/EvolutionGlobal", true))
        {

            if (!reader.valid)
            {
                Debug.Log("ERROR - cannot load " + "DataTable/EvolutionGlobal");
                return;
            }

            int iMax = reader.reader.ReadInt32();
            for (int i = 0; i < iMax; ++i)
            {
                EvolutionGlobal data = new EvolutionGlobal();
                data.Serialize(reader);

                evolutionItemMap.Add(data.grade, (data as object));
            }
        }
    }

    /// <summary>
    /// Returns null for a grade with no row or a stored object of another type.
    /// </summary>
    public EvolutionGlobal GetEvolutionGlobalTable(int grade)
    {
        object o = null;
        if (evolutionItemMap.TryGetValue(grade, out o))
        {
            return o as EvolutionGlobal;
        }

        return null;
    }
    #endregion

    #region VipAttendanceReward
    /// <summary>
    /// Runs the three VIP attendance reward loaders in a fixed order, one after another.
    /// </summary>
    private void InitVipAttendanceRewardTable()
    {
        InitVipAttendanceRewardTable_1();
        InitVipAttendanceRewardTable_2();
        InitVipAttendanceRewardTable_3();
    }
    #endregion
}
