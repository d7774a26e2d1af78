/*
 * Schedules and cancels device local notifications for whistle refill and for group battle start
 * and end, and loads binary data tables into maps and lists with getters over them. Each Check
 * method only cancels its notification when isPaused is false; when true it works out a delay in
 * seconds from saved times, schedules it through NMPush, and stores the returned id both in
 * pushData and in PlayerPrefs under that entry's key, so CancelRegisteredLocalPush can reload and
 * cancel it later. Every Init method clears its container, reads an Int32 record count from a
 * BinaryTableReader and deserializes that many records, while most getters return null or an empty
 * string on a missing key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;
using ArabicSupport;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// With isPaused true this arms a notification for when the whistle count reaches its cap
    /// again; with false it only cancels. The cap is 20 plus the VIP bonus, and the target time is
    /// myLastCreateBallPointDate plus 10 minutes for each whistle short of the cap.
    /// </summary>
    void CheckWhistleLocalPush( bool isPaused , LocalPushType pushType ) {
        if ( isPaused == false )
        {
            UncheckWhistleLocalPush( pushType );
            return;
        }
        int nWhistleMaxCount = 20 + Instance.GetVipPlusWhistleMaxCount();
        int nWhistleCount = Instance.myWhistleCount.v;
        // At or above the cap there is no target time, so any earlier notification is dropped
        // instead of being rescheduled.
        if ( nWhistleCount >= nWhistleMaxCount )
        {
            UncheckWhistleLocalPush( pushType );
            return;
        }

        DateTime dtLastCreateBallPoint = Instance.myLastCreateBallPointDate;
        // TimeSpan(0, m, 0) is m minutes. With a cap of 20 and 15 whistles, 5 are missing and the
        // target is 50 minutes after the last creation date; if that date was 20 minutes ago,
        // nPushTime below is 1800 seconds.
        DateTime dtCheckPoint = dtLastCreateBallPoint + new TimeSpan( 0 , ( 10 * ( nWhistleMaxCount - nWhistleCount ) ) , 0 );
        // A target already in the past gives a negative span here, which the next check catches.
        TimeSpan tsPush = dtCheckPoint - Instance.GetDateTimeNow();
        // Truncated to whole seconds; this is the delay handed to NMPush.
        int nPushTime = ( int )tsPush.TotalSeconds;
        // Targets at most 600 seconds away, including past ones with a negative value, are not
        // scheduled; any existing notification is cancelled instead.
        if ( nPushTime <= 10 * 60 )
        {
            UncheckWhistleLocalPush( pushType );
            return;
        }

        // One of three localized messages is picked at random; Random.Range with int arguments
        // excludes the upper bound, so indices 0 to 2 can come out.
        string[] whistlePushStrs = new string[] { Instance.GetLocalizationSystemTxt( 3025 ) , 
                                                  Instance.GetLocalizationSystemTxt( 3026 ) , 
                                                  Instance.GetLocalizationSystemTxt( 3027 ) };
        string strWhistleMent = whistlePushStrs[UnityEngine.Random.Range( 0 , whistlePushStrs.Length )];

        // The push type's integer value is passed as the notification type, together with an empty
        // data key and an empty dictionary.
        int nType = ( int )pushType;
        string strDataKey = string.Empty;
        Dictionary< string , object > dicText = new Dictionary< string , object >();
        // The id is kept in pushData and written to PlayerPrefs, so CancelRegisteredLocalPush can
        // still cancel this notification when only the saved copy remains.
        pushData[pushType].id = NMPush.SetLocalNotification( nPushTime , strWhistleMent , nType , strDataKey , dicText );
        PlayerPrefs.SetInt( pushData[pushType].key , pushData[pushType].id );
    }

    /// <summary>
    /// Arms a notification tied to the latest group battle end time. In the ENTRY state it fires a
    /// configured number of rest minutes before the end; in any other state it fires at the end
    /// time itself. It cancels when isPaused is false or when the computed time has already passed.
    /// </summary>
    void CheckGroupBattleEndLocalPush( bool isPaused , LocalPushType pushType ) {
        if ( isPaused == false )
        {
            UncheckWhistleLocalPush( pushType );
            return;
        }

        // Only the latest group battle stored in myOrganizationInfoData is considered.
        DateTime endTime = Instance.myOrganizationInfoData.latestGroupBattleEndTime;
        int readyState = Instance.myOrganizationInfoData.latestGroupBattleReadyState;
        DateTime now = GetDateTimeNow();

        // resume or cancel notification
        if ( readyState == ( int )GroupBattleState.ENTRY )
        {
            TimeSpan diff = endTime - GetDateTimeNow();
            int seconds = ( int )diff.TotalSeconds;
            int nBattleRound = Instance.myOrganizationInfoData.latestGroupBattleRound;
            // A round of 1 or more selects the last-rest key and message 3068; round 0 uses the
            // group-rest key and message 3036.
            bool isSecondRound = nBattleRound >= 1;
			// The value read here is treated as minutes: it is multiplied by 60 before being
			// compared with and subtracted from a count of seconds.
			int nLeeWaiKeyValue = isSecondRound ? GetKeyValueDateTime("groupbattle_last_group_rest_time"):GetKeyValueDateTime("groupbattle_group_rest_time");
            // With 3600 seconds left and a rest value of 10, 3600 > 600, so the notification is
            // set for 3000 seconds from now, 10 minutes before the end; with 500 seconds left
            // nothing is scheduled and any stored notification is cancelled.
            if ( seconds > nLeeWaiKeyValue * 60 ) 
            {
                // The rest minutes are formatted into the chosen message text.
                string strMessage = isSecondRound ? string.Format(GetLocalizationSystemTxt(3068),nLeeWaiKeyValue) : string.Format(GetLocalizationSystemTxt(3036),nLeeWaiKeyValue);

                int type = ( int )pushType;
                string strDataKey = string.Empty;
                Dictionary<string,object> dicText = new Dictionary<string,object>();
                pushData[pushType].id = NMPush.SetLocalNotification( seconds - nLeeWaiKeyValue * 60 , strMessage , type , strDataKey , dicText );
                PlayerPrefs.SetInt( pushData[pushType].key , pushData[pushType].id );
            }
            else
            {
                // A stored id of 0 means nothing is pending, so there is nothing to cancel.
                if ( pushData[pushType].id != 0 )
                {
                    NMPush.CancelLocalNotification( pushData[pushType].id );
                    PlayerPrefs.DeleteKey( pushData[pushType].key );
                    pushData[pushType].id = 0;
                }
            }
        }
        else
        {
            // Outside ENTRY the notification fires exactly at endTime, and message 3036 is used as
            // is, without the rest-minute format argument.
            if ( endTime.CompareTo( now ) > 0 )
            {
                TimeSpan diff = endTime - now;
                int seconds = ( int )diff.TotalSeconds;
                string strMessage = GetLocalizationSystemTxt( 3036 );

                int type = ( int )pushType;
                string strDataKey = string.Empty;
                Dictionary<string,object> dicText = new Dictionary<string,object>();
                pushData[pushType].id = NMPush.SetLocalNotification( seconds , strMessage , type , strDataKey , dicText );
                PlayerPrefs.SetInt( pushData[pushType].key , pushData[pushType].id );
            }
            else
            {
                if ( pushData[pushType].id != 0 )
                {
                    NMPush.CancelLocalNotification( pushData[pushType].id );
                    PlayerPrefs.DeleteKey( pushData[pushType].key );
                    pushData[pushType].id = 0;
                }
            }
        }
    }

    /// <summary>
    /// Arms a notification for the latest group battle start time. A match in progress cancels it;
    /// in ENTRY it is scheduled for startTime if that is still ahead and cancelled otherwise. In
    /// any other ready state with no match in progress, pushData and PlayerPrefs are left
    /// untouched.
    /// </summary>
    void CheckGroupBattleStartLocalPush( bool isPaused , LocalPushType pushType ) {
        if ( isPaused == false )
        {
            UncheckWhistleLocalPush( pushType );
            return;
        }

        DateTime startTime = Instance.myOrganizationInfoData.latestGroupBattleStartTime;
        int readyState = Instance.myOrganizationInfoData.latestGroupBattleReadyState;
        DateTime now = GetDateTimeNow();

        // resume or cancel notification
        if ( Instance.IsGroupBattleMatchProceeding() )
        {
            if ( pushData[pushType].id != 0 )
            {
                NMPush.CancelLocalNotification( pushData[pushType].id );
                PlayerPrefs.DeleteKey( pushData[pushType].key );
                pushData[pushType].id = 0;
            }
        }
        else
        if ( readyState == ( int )GroupBattleState.ENTRY )
        {
            // Only a start time still in the future is scheduled; the delay is the whole remaining
            // time with no lead minutes.
            if ( startTime.CompareTo( now ) > 0 )
            {
                TimeSpan diff = startTime - GetDateTimeNow();
                int seconds = ( int )diff.TotalSeconds;
                string strMessage = GetLocalizationSystemTxt( 3037 );

                int type = ( int )pushType;
                string strDataKey = string.Empty;
                Dictionary<string,object> dicText = new Dictionary<string,object>();
                pushData[pushType].id = NMPush.SetLocalNotification( seconds , strMessage , type , strDataKey , dicText );
                PlayerPrefs.SetInt( pushData[pushType].key , pushData[pushType].id );
            }
            else
            {
                if ( pushData[pushType].id != 0 )
                {
                    NMPush.CancelLocalNotification( pushData[pushType].id );
                    PlayerPrefs.DeleteKey( pushData[pushType].key );
                    pushData[pushType].id = 0;
                }
            }
        }
    }

    /// <summary>
    /// Shared cancel step used for every push type by all three Check methods. An id of 0 is
    /// skipped; otherwise the notification is cancelled, its PlayerPrefs key deleted and the id
    /// reset to 0, so a second call does nothing.
    /// </summary>
    void UncheckWhistleLocalPush( LocalPushType type ) {
        if ( pushData[type].id != 0 )
        {
            NMPush.CancelLocalNotification( pushData[type].id );
            PlayerPrefs.DeleteKey( pushData[type].key );
            pushData[type].id = 0;
        }
    }

    /// <summary>
    /// Reloads the three notification ids from PlayerPrefs, using 0 when a key is absent, then
    /// cancels each by calling its Check method with isPaused false. The reload has to come first
    /// because the Check methods cancel only through pushData ids, so an id held only in
    /// PlayerPrefs would otherwise stay scheduled.
    /// </summary>
    void CancelRegisteredLocalPush() {
        pushData[LocalPushType.WHISTLE].id = PlayerPrefs.GetInt( pushData[LocalPushType.WHISTLE].key , 0 );
        pushData[LocalPushType.GROUP_BATTLE_END].id = PlayerPrefs.GetInt( pushData[LocalPushType.GROUP_BATTLE_END].key , 0 );
        pushData[LocalPushType.GROUP_BATTLE_START].id = PlayerPrefs.GetInt( pushData[LocalPushType.GROUP_BATTLE_START].key , 0 );
        CheckWhistleLocalPush( false , LocalPushType.WHISTLE );
        CheckGroupBattleEndLocalPush( false , LocalPushType.GROUP_BATTLE_END );
        CheckGroupBattleStartLocalPush( false , LocalPushType.GROUP_BATTLE_START );
    }



    #region realtime battle reward table
    /// <summary>
    /// Loads realtime battle reward records keyed by their index field. Clearing first makes a
    /// reload replace the contents, and a failed open leaves the map empty with only a log line.
    /// </summary>
    void InitRealtimeBattleRewardTable()
    {
        realtimeBattleRewardTableMap.Clear();
        // The using block disposes the reader on both the valid and invalid paths.
        using ( var reader = new BinaryTableReader( "DataTable/RealtimeBattleRewardTable" , true ) )
        {
            if ( reader.valid )
            {
                // The file begins with an Int32 record count; a count of 0 leaves the map empty.
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    RealtimeBattleRewardTable data = new RealtimeBattleRewardTable();
                    // Each record fills itself from the shared reader, so records must be read
                    // strictly in file order for the next one to start at the right place.
                    data.Serialize( reader );

                    realtimeBattleRewardTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/RealtimeBattleRewardTable" );
            }
        }
    }

    /// <summary>
    /// Returns null when the index is absent; the stored object is cast back with as, which also
    /// gives null if it holds another type.
    /// </summary>
    public RealtimeBattleRewardTable GetRealtimeBattleRewardTable(int index)
    {
        object data = null;
        if ( realtimeBattleRewardTableMap.TryGetValue(index, out data))
        {
            return data as RealtimeBattleRewardTable;
        }
        return null;
    }

    #endregion

    #region TacticsDetailTable
    /// <summary>
    /// Loads tactics detail records keyed by their index; the three-argument getter builds a key
    /// for this same map from its parts.
    /// </summary>
    void InitTacticsDetailTable()
    {
        tacticsDetailTableMap.Clear();
        using (var reader = new BinaryTableReader("DataTable/TacticsDetailTable", true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    TacticsDetailTable data = new TacticsDetailTable();
                    data.Serialize( reader );

                    tacticsDetailTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/TacticsDetailTable" );
            }
        }
    }

    public TacticsDetailTable GetTacticsDetailTable(int formation, int presetIndex, int playerIndex)
    {
        // Packs the parts into one key: formation 4, preset 2, player 7 gives 4000 + 200 + 7 =
        // 4207. Keys stay distinct only while playerIndex is below 100 and presetIndex below 10.
        int nKeyValue = formation * 1000 + presetIndex * 100 + playerIndex;
        object data = null;
        if ( tacticsDetailTableMap.TryGetValue( nKeyValue , out data ) )
        {
            return data as TacticsDetailTable;
        }
        return null;
    }

    /// <summary>
    /// Direct lookup for callers that already hold the packed index.
    /// </summary>
    public TacticsDetailTable GetTacticsDetailTable(int index)
    {
        object data = null;
        if (tacticsDetailTableMap.TryGetValue(index, out data))
        {
            return data as TacticsDetailTable;
        }
        return null;
    }

    #endregion

    #region InActivityUserContactTable
    /// <summary>
    /// Kept as a list in file order rather than a map, since its getter searches by giveType
    /// instead of by a unique key.
    /// </summary>
    void InitInActivityUserContactTable()
    {
        inActivityUserContactTableList.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/InActivityUserContactTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    InActivityUserContactTable data = new InActivityUserContactTable();
                    data.Serialize( reader );

                    inActivityUserContactTableList.Add( data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/InActivityUserContactTable" );
            }
        }
    }

    /// <summary>
    /// Linear scan returning the first record with a matching giveType, or null if none matches;
    /// with several matches the earliest in the file wins.
    /// </summary>
    public InActivityUserContactTable GetInActivityUserContactTable(int giveType)
    {
        for (int i = 0; i < inActivityUserContactTableList.Count; ++i)
        {
            InActivityUserContactTable data = inActivityUserContactTableList[i] as InActivityUserContactTable;
            if (data.giveType == giveType)
            {
                return data;
            }
        }
        return null;
    }

    #endregion

    #region InActivityUserTable
    /// <summary>
    /// Loads inactive-user reward records into a list in file order; lookups match on giveType and
    /// missionCount together.
    /// </summary>
    void InitInActivityUserTable()
    {
        inActivityUserTableList.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/InActivityUserTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    InActivityUserTable data = new InActivityUserTable();
                    data.Serialize( reader );

                    inActivityUserTableList.Add( data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/InActivityUserTable" );
            }
        }
    }
    /// <summary>
    /// Returns the first record whose giveType and missionCount both match, or null.
    /// </summary>
    public InActivityUserTable GetInActivityUserTable(int giveType, int matchCount)
    {
        for (int i = 0; i < inActivityUserTableList.Count; ++i)
        {
            InActivityUserTable data = inActivityUserTableList[i] as InActivityUserTable;
            if (data.giveType == giveType
                && data.missionCount == matchCount)
            {
                return data;
            }
        }
        return null;
    }
    /// <summary>
    /// Largest missionCount among records of this giveType. Counts 3, 7 and 5 give 7; with no
    /// matching record, or only counts of 0 or less, the result is 0.
    /// </summary>
    public int GetInActivityUserRewardMaxMissionCount(int giveType)
    {
        int maxValue = 0;
        for ( int i = 0 ; i < inActivityUserTableList.Count ; ++i )
        {
            InActivityUserTable data = inActivityUserTableList[i] as InActivityUserTable;
            if ( data.giveType == giveType
                && data.missionCount > maxValue )
            {
                maxValue = data.missionCount;
            }
        }
        return maxValue;
    }
    #endregion

    #region CollectionTable
    /// <summary>
    /// Collection records are keyed by maskCode rather than an index field, so the getter takes a
    /// mask code.
    /// </summary>
    void InitCollectionTable()
    {
        collectionTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/CollectionTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    CollectionTable data = new CollectionTable();
                    data.Serialize( reader );

                    // Each record is stored under its maskCode.
                    collectionTableMap.Add( data.maskCode , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/GoalenGoalMissionTable" );
            }
        }
    }

    public CollectionTable GetCollectionTable( int maskCode )
    {
        object data = null;
        if ( collectionTableMap.TryGetValue( maskCode , out data ) )
        {
            return data as CollectionTable;
        }
        return null;
    }
    #endregion

    #region GoalenGoalMissionTable
    /// <summary>
    /// Loads golden goal mission records keyed by index.
    /// </summary>
    void InitGoldenGoalMissionTable()
    {
        goldenGoalMissionTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/GoldenGoalMissionTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    GoldenGoalMissionTable data = new GoldenGoalMissionTable();
                    data.Serialize( reader );

                    goldenGoalMissionTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/GoalenGoalMissionTable" );
            }
        }
    }

    /// <summary>
    /// Returns null when the index is absent.
    /// </summary>
    public GoldenGoalMissionTable GetGoldenGoalMissionTable(int index)
    {
        object data = null;
        if (goldenGoalMissionTableMap.TryGetValue(index, out data))
        {
            return data as GoldenGoalMissionTable;
        }
        return null;
    }

    #endregion

    #region PostReasonTable
    /// <summary>
    /// Post reason records are keyed by their string code field.
    /// </summary>
    void InitPostReasonTable()
    {
        postReasonTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/PostreasonTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    PostReasonTable data = new PostReasonTable();
                    data.Serialize( reader );

                    postReasonTableMap.Add( data.code , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/PostReasonTable" );
            }
        }
    }

    /// <summary>
    /// Returns the message for a post code, or string.Empty when the code is not in the table.
    /// </summary>
    public string GetPostReasonMessage(string postCode)
    {
        object data = null;
        if (postReasonTableMap.TryGetValue( postCode, out data))
        {
            PostReasonTable postReasonTable = data as PostReasonTable;
            return postReasonTable.message;
        }
        return string.Empty;
    }
    #endregion

    #region WorldcupTeamTable
    /// <summary>
    /// Loads World Cup team records keyed by index.
    /// </summary>
    void InitWorldcupTeamTable()
    {
        worldcupTeamTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/WorldcupTeamTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    WorldcupTeamTable data = new WorldcupTeamTable();
                    data.Serialize( reader );

                    worldcupTeamTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/WorldcupTeamTable" );
            }
        }
    }

    public WorldcupTeamTable GetWorldcupTeamTable(int index)
    {
        object data = null;
        if (worldcupTeamTableMap.TryGetValue( index, out data))
        {
            return data as WorldcupTeamTable;
        }
        return null;
    }
    #endregion

    #region WorldcupPlayRewardTable
    /// <summary>
    /// Loads World Cup play reward records keyed by index.
    /// </summary>
    void InitWorldcupPlayRewardTable()
    {
        worldcupPlayRewardTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/WorldcupPlayRewardTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    WorldcupPlayRewardTable data = new WorldcupPlayRewardTable();
                    data.Serialize( reader );

                    worldcupPlayRewardTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/WorldcupRewardTable" );
            }
        }
    }

    public WorldcupPlayRewardTable GetWorldcupPlayRewardTable(int index)
    {
        object data = null;
        if (worldcupPlayRewardTableMap.TryGetValue( index, out data))
        {
            return data as WorldcupPlayRewardTable;
        }
        return null;
    }
    #endregion

    #region WorldcupCompleteRewardTable
    /// <summary>
    /// Loads World Cup completion reward records keyed by index.
    /// </summary>
    void InitWorldcupCompleteRewardTable()
    {
        worldcupCompleteRewardTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/WorldcupCompleteRewardTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    WorldcupCompleteRewardTable data = new WorldcupCompleteRewardTable();
                    data.Serialize( reader );

                    worldcupCompleteRewardTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/WorldcupRewardTable" );
            }
        }
    }

    public WorldcupCompleteRewardTable GetWorldcupCompleteRewardTable(int index)
    {
        object data = null;
        if (worldcupCompleteRewardTableMap.TryGetValue( index, out data))
        {
            return data as WorldcupCompleteRewardTable;
        }
        return null;
    }
    #endregion

    #region WorldcupMaskMaterialTable
    /// <summary>
    /// Mask material records go into a list and are looked up by position, so a record's number is
    /// its place in the file counting from 0.
    /// </summary>
    void InitWorldcupMaskMaterialTable()
    {
        worldcupMaskMaterialTableList.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/WorldcupMaskMaterialTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    WorldcupMaskMaterialTable data = new WorldcupMaskMaterialTable();
                    data.Serialize( reader );

                    worldcupMaskMaterialTableList.Add( data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/WorldcupMaskMaterialTable" );
            }
        }
    }

    public WorldcupMaskMaterialTable GetWorldcupMaskMaterialTable(int index)
    {
        WorldcupMaskMaterialTable data = null;
        // An index at or past Count returns null instead of reading the list.
        if ( worldcupMaskMaterialTableList.Count > index )
        {
            data = worldcupMaskMaterialTableList[index] as WorldcupMaskMaterialTable;
            return data;
        }
        return null;
    }

    #endregion

    #region ChattingFilterTable
    /// <summary>
    /// Loads chat filter records keyed by index; ChattingFilterText applies all of them in turn.
    /// </summary>
    void InitChattingFilterTable()
    {
        chattingFilterTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/ChattingFilterTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    ChattingFilterTable data = new ChattingFilterTable();
                    data.Serialize( reader );

                    chattingFilterTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/ChattingFilterTable" );
            }
        }
    }

    /// <summary>
    /// Replaces every occurrence of pattern in input with alter, matching case-insensitively by
    /// ordinal comparison. Each search resumes after the replaced text, so inserted text is not
    /// searched again. Example: input abcABC, pattern bc and alter * find matches at 1 and 4 and
    /// give a*A*. input must not be null.
    /// </summary>
    static string ReplaceString(string input, string pattern, string alter)
    {
        System.Text.StringBuilder resultBuilder = new System.Text.StringBuilder();
        int start = 0;
        // IndexOf with a start equal to the string length returns -1, which ends the loop cleanly
        // after a match at the very end.
        for (int pos = input.IndexOf(pattern, System.StringComparison.OrdinalIgnoreCase); pos != -1; pos = input.IndexOf(pattern, pos, System.StringComparison.OrdinalIgnoreCase))
        {
            // Copies the unmatched text between the end of the previous match and the start of
            // this one.
            resultBuilder.Append(input.Substring(start, pos - start));
            resultBuilder.Append(alter);
            pos += pattern.Length;
            start = pos;
        }

        // Appends the tail after the last match, or the whole input when nothing matched.
        resultBuilder.Append(input.Substring(start));
        return resultBuilder.ToString();
    }

    /// <summary>
    /// Runs every filter over the text one after another in the map's enumeration order, so a later
    /// filter sees text already changed by earlier ones; if one replacement contains another
    /// filter's pattern, the result depends on that order.
    /// </summary>
    public string ChattingFilterText(string chattingText)
    {
        for (var node = chattingFilterTableMap.GetEnumerator(); node.MoveNext(); )
        {
            ChattingFilterTable data = node.Current.Value as ChattingFilterTable;
            chattingText = ReplaceString(chattingText, data.filterText, data.replaceText);
        }
        return chattingText;
    }
    #endregion

    #region NicknameFilterTable
    /// <summary>
    /// Loads nickname filter records into a list in file order.
    /// </summary>
    void InitNicknameFilterTable()
    {
        nicknameFilterList.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/NicknameFilterTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    NicknameFilterTable data = new NicknameFilterTable();
                    data.Serialize( reader );

                    nicknameFilterList.Add( data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/NicknameFilterTable" );
            }
        }
    }
    #endregion

    #region ServerNetworkErrorMessageTable
    /// <summary>
    /// Loads server error message texts keyed by index from the ServerMessage table file.
    /// </summary>
    void InitServerNetworkErrorMessageTable()
    {
        serverNetworkErrorMessageTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/ServerMessage" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    ServerNetworkErrorMessageTable data = new ServerNetworkErrorMessageTable();
                    data.Serialize( reader );

                    serverNetworkErrorMessageTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/ServerMessage" );
            }
        }
    }

    /// <summary>
    /// Returns the error text for an index, or string.Empty when absent.
    /// </summary>
    public string GetServerNetworkErrorMessage(int index)
    {
        object data = null;
        if (serverNetworkErrorMessageTableMap.TryGetValue( index, out data))
        {
            ServerNetworkErrorMessageTable serverNetworkErrorMessageTable = data as ServerNetworkErrorMessageTable;
            return serverNetworkErrorMessageTable.errorText;
        }
        return string.Empty;
    }
    #endregion

    #region AttendanceRewardTable
    /// <summary>
    /// Loads attendance reward records keyed by index; the getter builds that index from week and
    /// day.
    /// </summary>
    void InitAttendanceRewardTable()
    {
        attendanceRewardTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/AttendanceRewardTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    AttendanceRewardTable data = new AttendanceRewardTable();
                    data.Serialize( reader );

                    attendanceRewardTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/AttendanceRewardTable" );
            }
        }
    }

    public AttendanceRewardTable GetAttendanceRewardTable(int week, int day)
    {
        object data = null;
        // The key is week * 100 + day, so week 3, day 5 looks up 305; day must stay below 100 for
        // keys of different weeks not to overlap.
        if (attendanceRewardTableMap.TryGetValue( week * 100 + day, out data))
        {
            return data as AttendanceRewardTable;
        }
        return null;
    }
    #endregion

    #region TipTable
    /// <summary>
    /// Loads tip texts keyed by index.
    /// </summary>
    void InitTipTable()
    {
        tipTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/TipTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    TipTable data = new TipTable();
                    data.Serialize( reader );

                    tipTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/TipTable" );
            }
        }
    }

    /// <summary>
    /// Returns the tip content, or string.Empty when the index is absent.
    /// </summary>
    public string GetTipTableText( int index)
    {
        object data = null;
        if (tipTableMap.TryGetValue( index, out data))
        {
            TipTable tipTable = data as TipTable;
            return tipTable.content;
        }
        return string.Empty;
    }
    #endregion

    #region MissionTable
    /// <summary>
    /// Reads one Mission file and routes each record by missionType into one of ten maps, each
    /// keyed by index. All ten maps are cleared first so a reload does not mix old and new records.
    /// A record whose missionType has no case is still read, keeping the reader aligned, and then
    /// dropped.
    /// </summary>
    void InitMissionTable()
    {
        dayMissionTableMap.Clear();
        basicMissionTableMap.Clear();
        rivalMissionTableMap.Clear();
        clubOwnerMissionTableMap.Clear();
        seasonMissionTableMap.Clear();
        challengeMissionTableMap.Clear();
        eventMissionTableMap.Clear();
        bingoMissionTableMap.Clear();
        cupmodeMissionTableMap.Clear();
        achievementMissionTableMap.Clear();

        using ( var reader = new BinaryTableReader( "DataTable/Mission" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    MissionTable data = new MissionTable();
                    data.Serialize( reader );

                    switch ( data.missionType )
                    {
                    case MissionTable.MISSION_TYPE.DAY:
                        dayMissionTableMap.Add( data.index , data );
                        break;
                    case MissionTable.MISSION_TYPE.BASIC:
                        basicMissionTableMap.Add( data.index , data );
                        break;
                    case MissionTable.MISSION_TYPE.CHALLENGE:
                        challengeMissionTableMap.Add( data.index , data );
                        break;
                    case MissionTable.MISSION_TYPE.CLUB:
                        clubOwnerMissionTableMap.Add( data.index , data );
                        break;
                    case MissionTable.MISSION_TYPE.RIVAL:
                        rivalMissionTableMap.Add( data.index , data );
                        break;
                    case MissionTable.MISSION_TYPE.SEASON:
                        seasonMissionTableMap.Add( data.index , data );
                        break;
                    case MissionTable.MISSION_TYPE.EVENT:
                        eventMissionTableMap.Add( data.index , data );
                        break;
                    case MissionTable.MISSION_TYPE.BINGO:
                        bingoMissionTableMap.Add( data.index , data );
                        break;
                    case MissionTable.MISSION_TYPE.CUP:
                        cupmodeMissionTableMap.Add(data.index , data);
                        break;
                    case MissionTable.MISSION_TYPE.ACHIEVEMENT:
                        achievementMissionTableMap.Add( data.index , data );
                        break;
                    }
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/MissionTable" );
            }
        }
    }

    /// <summary>
    /// Each typed getter here searches only its own map and returns null when the index is absent
    /// there, even if another mission type uses that index.
    /// </summary>
    public MissionTable GetDayMissionTableData(int index)
    {
        object data = null;
        if (dayMissionTableMap.TryGetValue( index, out data))
        {
            return data as MissionTable;
        }
        return null;
    }

    public MissionTable GetBasicMissionTableData(int index)
    {
        object data = null;
        if (basicMissionTableMap.TryGetValue( index, out data))
        {
            return data as MissionTable;
        }
        return null;
    }

    public MissionTable GetChallengeMissionTableData(int index)
    {
        object data = null;
        if (challengeMissionTableMap.TryGetValue( index, out data))
        {
            return data as MissionTable;
        }
        return null;
    }

    public MissionTable GetClubOwnerMissionTableData(int index)
    {
        object data = null;
        if (clubOwnerMissionTableMap.TryGetValue( index, out data))
        {
            return data as MissionTable;
        }
        return null;
    }

    public MissionTable GetRivalMissionTableData(int index)
    {
        object data = null;
        if (rivalMissionTableMap.TryGetValue( index, out data))
        {
            return data as MissionTable;
        }
        return null;
    }

    public MissionTable GetSeasonMissionTableData(int index)
    {
        object data = null;
        if (seasonMissionTableMap.TryGetValue( index, out data))
        {
            return data as MissionTable;
        }
        return null;
    }

    public MissionTable GetEventMissionTableData(int index)
    {
        object data = null;
        if (eventMissionTableMap.TryGetValue( index, out data))
        {
            return data as MissionTable;
        }
        return null;
    }

    public MissionTable GetBingoMissionTableData(int index)
    {
        object data = null;
        if (bingoMissionTableMap.TryGetValue( index, out data))
        {
            return data as MissionTable;
        }
        return null;
    }

    public MissionTable GetCupModeMissionTableData( int index )
    {
        object data = null;
        if (cupmodeMissionTableMap.TryGetValue( index , out data ) )
        {
            return data as MissionTable;
        }
        return null;
    }

    public MissionTable GetAchievementMissionTableData( int index )
    {
        object data = null;
        if ( achievementMissionTableMap.TryGetValue( index , out data ) )
        {
            return data as MissionTable;
        }
        return null;
    }

    /// <summary>
    /// Picks the map by mission type; for a type without a case, or a missing index, data stays
    /// null and the as cast returns null.
    /// </summary>
    public MissionTable GetMissionTable( MissionTable.MISSION_TYPE missionType , int index )
    {
        object data = null;

        switch ( missionType )
        {
        case MissionTable.MISSION_TYPE.DAY:
            dayMissionTableMap.TryGetValue( index , out data );
            break;
        case MissionTable.MISSION_TYPE.BASIC:
            basicMissionTableMap.TryGetValue( index , out data );
            break;
        case MissionTable.MISSION_TYPE.CHALLENGE:
            challengeMissionTableMap.TryGetValue( index , out data );
            break;
        case MissionTable.MISSION_TYPE.CLUB:
            clubOwnerMissionTableMap.TryGetValue( index , out data );
            break;
        case MissionTable.MISSION_TYPE.RIVAL:
            rivalMissionTableMap.TryGetValue( index , out data );
            break;
        case MissionTable.MISSION_TYPE.SEASON:
            seasonMissionTableMap.TryGetValue( index , out data );
            break;
        case MissionTable.MISSION_TYPE.EVENT:
            eventMissionTableMap.TryGetValue( index , out data );
            break;
        case MissionTable.MISSION_TYPE.BINGO:
            bingoMissionTableMap.TryGetValue( index , out data );
            break;
        case MissionTable.MISSION_TYPE.CUP:
            cupmodeMissionTableMap.TryGetValue( index , out data);
            break;
        case MissionTable.MISSION_TYPE.ACHIEVEMENT:
            achievementMissionTableMap.TryGetValue( index , out data );
            break;
        }
        return data as MissionTable;
    }
    #endregion

    #region StringTable
    /// <summary>
    /// Loads string table texts keyed by index.
    /// </summary>
    void InitStringTable() {
        stringTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/StringTable" , true ) ) {
            if ( reader.valid ) {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i ) {
                    StringTable data = new StringTable();
                    data.Serialize( reader );

                    stringTableMap.Add( data.index , data );
                }
            } else {
                Debug.Log( "ERROR - cannot load DataTable/StringTable" );
            }
        }
    }

    /// <summary>
    /// Returns the content for an index, or string.Empty when missing.
    /// </summary>
    public string GetStringTableText(int index) {
        object data = null;
        if (stringTableMap.TryGetValue( index, out data))
        {
            StringTable stringTable = data as StringTable;
            return stringTable.content;
        }
        return string.Empty;
    }
    #endregion

    #region FormulaBalanceTable
    /// <summary>
    /// Loads formula balance records keyed by index.
    /// </summary>
    void InitFormulaBalanceTable() {
        formulaBalanceTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/FormulaBalanceTable" , true ) ) {
            if ( reader.valid ) {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i ) {
                    FormulaBalanceTable data = new FormulaBalanceTable();
                    data.Serialize( reader );

                    formulaBalanceTableMap.Add( data.index , data );
                }
            } else {
                Debug.Log( "ERROR - cannot load DataTable/FormulaBalanceTable" );
            }
        }
    }

    public FormulaBalanceTable GetFormulaBalanceTableData(int index)
    {
        object data = null;
        if (formulaBalanceTableMap.TryGetValue( index, out data))
        {
            return data as FormulaBalanceTable;
        }
        return null;
    }

    /// <summary>
    /// Returns the balance value for an index, and 1 rather than 0 when the index is missing, so
    /// multiplying by the result leaves a value unchanged.
    /// </summary>
    public float GV(int index)
    {
        object data = null;
        if (formulaBalanceTableMap.TryGetValue( index, out data))
        {
            FormulaBalanceTable formulaBalanceTable = data as FormulaBalanceTable;
            return formulaBalanceTable.value;
        }
        return 1;
    }
    #endregion

    #region SingleRewardTable
    /// <summary>
    /// Loads single league reward records keyed by index.
    /// </summary>
    void InitSingleRewardTable() {
        singleRewardTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/SingleReward" , true ) ) {
            if ( reader.valid ) {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i ) {
                    SingleRewardTable data = new SingleRewardTable();
                    data.Serialize( reader );

                    singleRewardTableMap.Add( data.index , data );
                }
            } else {
                Debug.Log( "ERROR - cannot load DataTable/SingleReward" );
            }
        }
    }

    public SingleRewardTable GetSingleRewardTableData(int index)
    {
        object data = null;
        if (singleRewardTableMap.TryGetValue( index, out data))
        {
            return data as SingleRewardTable;
        }
        return null;
    }

    /// <summary>
    /// Builds the key from the player's current single league: grade * 1000 + year * 10 +
    /// rewardType. Grade 2, year 5, reward type 1 gives 2000 + 50 + 1 = 2051; rewardType must stay
    /// below 10 and year below 100 for keys not to collide.
    /// </summary>
    public SingleRewardTable GetCurrentSingleRewardTableData(int rewardType)
    {
        int index = Instance.mySingleLeagueGrade * 1000 +
                    Instance.mySingleLeagueYear * 10 +
                    rewardType;
        object data = null;
        if (singleRewardTableMap.TryGetValue( index, out data))
        {
            return data as SingleRewardTable;
        }
        return null;        
    }
    #endregion

    #region BattleRewardTable
    /// <summary>
    /// Loads battle reward records keyed by index.
    /// </summary>
    void InitBattleRewardTable()
    {
        battleRewardTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/BattleReward" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    BattleRewardTable data = new BattleRewardTable();
                    data.Serialize( reader );

                    battleRewardTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/BattleReward" );
            }
        }
    }

    public BattleRewardTable GetBattleRewardTableData(int index)
    {
        object data = null;
        if (battleRewardTableMap.TryGetValue( index, out data))
        {
            return data as BattleRewardTable;
        }
        return null;
    }
    #endregion

    #region CupInGameRewardTable

    /// <summary>
    /// Loads cup in-game reward records keyed by index; a failed open is reported with
    /// Debug.LogError rather than Debug.Log.
    /// </summary>
    void InitCupInGameRewardTable()
    {
        this.cupInGameRewardTableMap.Clear();

        using ( var reader = new BinaryTableReader( "DataTable/CupInGameReward" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    CupInGameRewardTable data = new CupInGameRewardTable();
                    data.Serialize( reader );

                    this.cupInGameRewardTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.LogError( "ERROR - cannot load DataTable/CupInGameReward" );
            }
        }
    }

    /// <summary>
    /// The out parameter is typed as CupInGameRewardTable, so no cast is needed; a missing index
    /// returns null.
    /// </summary>
    public CupInGameRewardTable GetCupInGameRewardTableData( int index )
    {
        CupInGameRewardTable result = null;
        if ( this.cupInGameRewardTableMap.TryGetValue( index , out result ) )
        {
            return result;
        }
        return null;
    }
    #endregion

    #region SetDeckTable
    /// <summary>
    /// Builds two views of the set deck file: each record not listed in SetDeckIndexToIgnore goes
    /// into SetDeckTableMap by index, and TEAM-type records also go into SetCodeTeamMap by
    /// set_code.
    /// </summary>
    void InitSetDeckTable()
    {
        SetDeckTableMap.Clear();
        SetCodeTeamMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/SetDeck" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    SetDeckTable data = new SetDeckTable();
                    data.Serialize( reader );

                    // Ignored records are still read, so the reader stays aligned with the next
                    // record, but they are left out of both maps.
                    if ( SetDeckIndexToIgnore.Contains(data.index) )
                        continue;
                    
                    SetDeckTableMap.Add( data.index , data );

                    //팀덱 조정 코드.
                    if( data.set_type == (int)SingleManager.SetbonusType.TEAM )
                    {
                        // The first TEAM record for a set_code is kept; a later one with the same
                        // code is not added and its set_name is logged as an error.
                        if( !SetCodeTeamMap.ContainsKey( data.set_code ) )
                        {
                            SetCodeTeamMap.Add( data.set_code , data );
                        }
                        else
                        {
                            Debug.LogError("err - " + data.set_name );
                        }

                    }
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/SetDeckTable" );
            }
        }
    }

    public SetDeckTable GetSetDeckTableData(int index)
    {
        object data = null;
        if (SetDeckTableMap.TryGetValue(  index, out data))
        {
            return data as SetDeckTable;
        }
        return null;
    }

    /// <summary>
    /// Finds the TEAM-type set deck record for a set code, or null when none was registered.
    /// </summary>
    public SetDeckTable GetSetCodeTeamData( int teamSetCode )
    {
        object data = null;
        if( SetCodeTeamMap.TryGetValue( teamSetCode , out data ) )
        {
            return data as SetDeckTable;
        }
        return null;
    }
    #endregion

    #region MultiSetDeckTable
    /// <summary>
    /// Loads multi-deck bonus records keyed by index.
    /// </summary>
    void InitMultiSetDeckTable()
    {
        MultiSetDeckTableMap.Clear();
        using ( var reader = new BinaryTableReader( "DataTable/MultyDeckbonusTable" , true ) )
        {
            if ( reader.valid )
            {
                int count = reader.reader.ReadInt32();
                for ( int i = 0 ; i < count ; ++i )
                {
                    MultiSetDeckTable data = new MultiSetDeckTable();
                    data.Serialize( reader );

                    MultiSetDeckTableMap.Add( data.index , data );
                }
            }
            else
            {
                Debug.Log( "ERROR - cannot load DataTable/MultyDeckbonusTable" );
            }
        }
    }
    /// <summary>
    /// Returns null when the index is absent.
    /// </summary>
    public MultiSetDeckTable GetMultiSetDeckTableData(int index)
    {
        object data = null;
        if (MultiSetDeckTableMap.TryGetValue( index, out data))
        {
            return data as MultiSetDeckTable;
        }
        return null;
    }
    #endregion
}
