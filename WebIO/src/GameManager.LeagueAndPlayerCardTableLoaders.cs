/*
 * Loads the game's binary data tables for leagues, cups, rewards, sounds, formations, shop and
 * billing codes, special stages, emblems and player cards into GameManager collections, and offers
 * lookups over them. Each Init method clears its collections and opens one resource through
 * BinaryTableReader. It reads a 32-bit record count, then has each new record fill itself with
 * Serialize before storing it under a key taken from the record. A table that fails to open is
 * logged (except the system friend table) and leaves its collections empty, so the matching
 * getters return null. InitPlayerCardTable must run before InitEmblemTable, because it rebuilds
 * the card-book maps that the emblem loader then fills in.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



public partial class GameManager : MonoBehaviour {

	// 플레이모드 부스트 테이블 가져오기
	private void InitPlayModeBoostTable()
	{
		// Clearing first means a reload replaces the previous contents instead of adding to them.
		// If the table then fails to open, the map stays empty.
		playModeBoostTableMap.Clear();
		
		// The reader is wrapped in using, so it is disposed even if a record throws while it is
		// being read in the loop.
		using( BinaryTableReader table = new BinaryTableReader("DataTable/PlayModeBoostTable", true) ) {
			if( table.valid ) {
				// The table starts with a 32-bit record count and the records follow back to back.
				// Each Serialize call must consume exactly one record so that the next iteration
				// starts at the right position.
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					PlayModeBoostTable data = new PlayModeBoostTable();
					data.Serialize(table);
					// Records are keyed by their own index field, which is the value callers pass
					// to GetPlayModeBoostTable.
					playModeBoostTableMap.Add(data.index, data);
				}
			}
			else {
				// This only logs and raises no exception, so startup continues with this table
				// empty.
				Debug.Log("ERROR - cannot load DataTable/PlayModeBoostTable");
			}
		}
	}
	
	// 플레이모드 부스트 테이블 데이터
	public PlayModeBoostTable GetPlayModeBoostTable(int index)
	{
		System.Object obj = null;
		
		// TryGetValue avoids an exception for unknown indices. The as cast turns a stored object
		// of another type into null, so both cases return null.
		if( playModeBoostTableMap.TryGetValue(index, out obj) ) {
			return obj as PlayModeBoostTable;
		}
		
		return null;
	}

	// 허수 유저 테이블 가져오기
	private void InitBattleDummyScoreTable()
	{
		battleDummyScoreTableMap.Clear();

		using( BinaryTableReader table = new BinaryTableReader("DataTable/Battledummyscore", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					BattleDummyScoreTable data = new BattleDummyScoreTable();
					data.Serialize(table);
					
					// Composite key: day times 100 plus time, so day 3 and time 14 give 314.
					// Callers must build the same key. A time value of 100 or more would land on
					// the next day's keys.
					battleDummyScoreTableMap.Add((data.day * 100) + data.time, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/Battledummyscore");
			}
		}
	}
	
	// 허수 유저 테이블 데이터
	public BattleDummyScoreTable GetBattleDummyScoreTable(int index)
	{
		// index here is the composite day*100+time key built by InitBattleDummyScoreTable, not a
		// row position.
		System.Object obj = null;
		
		if( battleDummyScoreTableMap.TryGetValue(index, out obj) ) {
			return obj as BattleDummyScoreTable;
		}
		
		return null;
	}

	// 허수 유저 팀 테이블 가져오기
	private void InitBattleDummyTeamTable()
	{
		battleDummyTeamTableMap.Clear();

		using( BinaryTableReader table = new BinaryTableReader("DataTable/BattleDummyTeamTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					BattleDummyTeamTable data = new BattleDummyTeamTable();
					data.Serialize(table);
					
					battleDummyTeamTableMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/BattleDummyTeamTable");
			}
		}
	}
	
	// 허수 유저 팀 테이블 데이터
	public BattleDummyTeamTable GetBattleDummyTeamTable(int index)
	{
		System.Object obj = null;
		
		if( battleDummyTeamTableMap.TryGetValue(index, out obj) ) {
			return obj as BattleDummyTeamTable;
		}
		
		return null;
	}

	// 상대선수 보상 가져오기
	private void InitRewardBattleTable()
	{
		rewardBattleTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/RewardBattle", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					RewardBattleTable data = new RewardBattleTable();
					data.Serialize(table);
					
					rewardBattleTableMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/RewardBattleTable");
			}
		}
	}
	
	// 상대선수 보상 데이터
	public RewardBattleTable GetRewardBattleTable(int index)
	{
		System.Object obj = null;
		
		if( rewardBattleTableMap.TryGetValue(index, out obj) ) {
			return obj as RewardBattleTable;
		}
		
		return null;
	}

	// 클럽대항전 데이터 가져오기
	private void InitGroupRankRewardTable()
	{
		// Rows are kept in file order in a plain list with no key, so this table has no keyed
		// getter.
		groupRankRewardList.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/GroupRankReward", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					GroupRankRewardTable data = new GroupRankRewardTable();
					data.Serialize(table);
					
					groupRankRewardList.Add(data);
					// highestGroupRank only ever rises here. After the loop it holds at least the
					// largest classNumber among the rows read.
					if( data.classNumber > highestGroupRank ) highestGroupRank = data.classNumber;
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/GroupRankReward");
			}
		}
	}

	// 친선대항전 데이터 가져오기
	private void InitFriendBattleRewardTable()
	{
		friendBattleRewardTable.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/FriendBattleReward", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					FriendBattleRewardTable data = new FriendBattleRewardTable();
					data.Serialize(table);
					
					// Kept as a list in file order. There is no key lookup for these rows.
					friendBattleRewardTable.Add(data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/GroupRankReward");
			}
		}
	}

	// DataTable/SingleLeagueRewardTable 데이터 가져오기
	private void InitSingleLeagueRewardTable()
	{
		// The name-keyed map and the file-order list are cleared together, so both hold the same
		// rows after loading.
		singleLeagueRewardMap.Clear();
		singleLeagueHistoryList.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SingleLeagueRewardTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SingleLeagueRewardTable data = new SingleLeagueRewardTable();
					data.Serialize(table);
					
					// Keyed by the leagueName string, so GetSingleLeagueRewardTable needs the name
					// exactly as the table stores it. The same object also goes into
					// singleLeagueHistoryList, which keeps table order.
					singleLeagueRewardMap.Add(data.leagueName, data);
					singleLeagueHistoryList.Add(data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SingleLeagueRewardTable");
			}
		}
	}
	
	// league_name에 해당하는 항목 리턴
	public SingleLeagueRewardTable GetSingleLeagueRewardTable(string league_name)
	{
		System.Object obj = null;
		
		if( singleLeagueRewardMap.TryGetValue(league_name, out obj) ) {
			return obj as SingleLeagueRewardTable;
		}
		
		return null;
	}

	// DataTable/CupRewardGoldTable 데이터 가져오기
	private void InitCupRewardGoldTable()
	{
		cupRewardGoldTableMap.Clear();
		
		using (BinaryTableReader table = new BinaryTableReader("DataTable/CupRewardGoldTable", true)) {
			if (table.valid) {
				int count = table.reader.ReadInt32();
				for (int i = 0; i < count; i++) {
					var data = new CupRewardGoldTable();
					data.Serialize(table);
					
					cupRewardGoldTableMap.Add(data.index, data);
				}
			} else {
				Debug.Log("ERROR - cannot load DataTable/CupRewardGoldTable");
			}
		}
	}
	
	// 자코 ~ 엘리트 컵대회 보상
	public bool GetCupRewardGoldTable(int index, out CupRewardGoldTable cupRewardGoldTable)
	{
		// Unlike the other getters, this one is typed and reports a miss through its bool result.
		// On a miss the out value is left at its default.
		return cupRewardGoldTableMap.TryGetValue(index, out cupRewardGoldTable);
		
	}

	// 골든골 데이터 가져오기
	private void InitGoldenGoalRewardTable()
	{
		goldenGoalRewardList.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/GoldenGoalReward", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					GoldenGoalRewardTable data = new GoldenGoalRewardTable();
					data.Serialize(table);
					
					// Stored only in file order, with no keyed lookup.
					goldenGoalRewardList.Add(data);
					
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/GoldenGoalRewardTable");
			}
		}
	}

	// 슈퍼컵 데이터 가져오기
	private void InitSuperCupRewardTable()
	{
		superCupRewardList.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SuperCupReward", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SuperCupRewardTable data = new SuperCupRewardTable();
					data.Serialize(table);
					
					// Stored only in file order, with no keyed lookup.
					superCupRewardList.Add(data);
					
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SuperCupRewardTable");
			}
		}
	}
	
	// 슈퍼컵 수비지원 버프 데이터 가져오기
	private void InitSuperCupDefenseBuffTable()
	{
		superCupDefenseBuffMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SuperCupDefenseBuffTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SuperCupDefenseBuffTable data = new SuperCupDefenseBuffTable();
					data.Serialize(table);
					
					// Keyed by winCount, so GetSuperCupDefenseBuffTable is looked up by a win
					// count rather than a row index. A count with no row yields null.
					superCupDefenseBuffMap.Add(data.winCount, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SuperCupDefenseBuffTable");
			}
		}
	}
	
	// 슈퍼컵 수비지원 버프 데이터
	public SuperCupDefenseBuffTable GetSuperCupDefenseBuffTable(int winCount)
	{
		System.Object obj = null;
		
		if( superCupDefenseBuffMap.TryGetValue(winCount, out obj) ) {
			return obj as SuperCupDefenseBuffTable;
		}
		
		return null;
	}

	// 슈퍼컵 게임플레이 보상 테이블 불러오기
	private void InitSuperCupGameRewardTable()
	{
		superCupGameRewardTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SuperCupGameRewardTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SuperCupGameRewardTable data = new SuperCupGameRewardTable();
					data.Serialize(table);
					
					superCupGameRewardTableMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SuperCupGameRewardTable");
			}
		}
	}
	
	// 슈퍼컵 게임플레이 보상 테이블 데이터
	public SuperCupGameRewardTable GetSuperCupGameRewardTableData(int index)
	{
		System.Object obj = null;
		
		if( superCupGameRewardTableMap.TryGetValue(index, out obj) ) {
			return obj as SuperCupGameRewardTable;
		}
		
		return null;
	}

	// 1부리그 인트로 보상 데이터
	private void InitSingleLeagueIntroRewardTable()
	{
		// The map and the list share the same record objects. The map serves lookups by the
		// record's index field, and the list serves lookups by position.
		singleLeagueIntroRewardMap.Clear();
		singleLeaguIntroRewardList.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SingleLeagueIntroRewardTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SingleLeagueIntroRewardTable data = new SingleLeagueIntroRewardTable();
					data.Serialize(table);
					
					singleLeagueIntroRewardMap.Add(data.index, data);
					singleLeaguIntroRewardList.Add(data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SingleLeagueIntroRewardTable");
			}
		}
	}
	
	// 1부 리그 보상
	public SingleLeagueIntroRewardTable GetSingleLeagueIntroRewardTable(int index)
	{
		System.Object obj = null;
		
		if( singleLeagueIntroRewardMap.TryGetValue(index, out obj) ) {
			return obj as SingleLeagueIntroRewardTable;
		}
		
		return null;
	}


	/// <summary>
	/// Looks up by position in file order, not by the record's index field, so 0 returns the first
	/// row read. A negative or too-large position returns null instead of throwing.
	/// </summary>
	public SingleLeagueIntroRewardTable GetsingleLeaguIntroRewardList(int index)
	{
		if (index < 0 || index >= singleLeaguIntroRewardList.Count)
		{
			return null;
		}
		
		return singleLeaguIntroRewardList[index] as SingleLeagueIntroRewardTable;
	}
	
	// 스페셜게임 보상
	private void InitSpecialModeRewardTable()
	{
		specialModeRewardMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SpecialModeRewardTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SpecialModeRewardTable data = new SpecialModeRewardTable();
					data.Serialize(table);
					
					// Keyed by stage_number, so the index argument of GetSpecialModeRewardTable is
					// a stage number.
					specialModeRewardMap.Add(data.stage_number, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SpecialModeRewardTable");
			}
		}
	}
	
	// 스페셜게임 보상
	public SpecialModeRewardTable GetSpecialModeRewardTable(int index)
	{
		System.Object obj = null;
		
		if (specialModeRewardMap.TryGetValue(index, out obj)) {
			return obj as SpecialModeRewardTable;
		}
		
		return null;
	}

	// 친구초대 보상
	private void InitInviteFriendRewardTable()
	{
		inviteFriendRewardTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/InviteFriendRewardTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					InviteFriendRewardTable data = new InviteFriendRewardTable();
					data.Serialize(table);
					
					// Keyed by the record's count field, so GetInviteFriendRewardTable takes that
					// count value. A count with no row returns null.
					inviteFriendRewardTableMap.Add(data.count, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/InviteFriendRewardTable");
			}
		}
	}
	
	// 친구초대 보상
	public InviteFriendRewardTable GetInviteFriendRewardTable(int count)
	{
		System.Object obj = null;
		
		if( inviteFriendRewardTableMap.TryGetValue(count, out obj) ) {
			return obj as InviteFriendRewardTable;
		}
		
		return null;
	}
	
	// 1부리그 진급승강 테이블
	private void InitSingleLeaguelevelTable()
	{
		singleLeaguelevelTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SingleLeaguelv", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SingleLeaguelevelTable data = new SingleLeaguelevelTable();
					data.Serialize(table);
					
					// Keyed by the record's index field, which GetSingleLeaguelevelTable expects.
					singleLeaguelevelTableMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SingleLeaguelv");
			}
		}
	}
	
	// index에 해당하는 항목 리턴
	public SingleLeaguelevelTable GetSingleLeaguelevelTable(int index)
	{
		System.Object obj = null;
		
		if (singleLeaguelevelTableMap.TryGetValue(index, out obj)) {
			return obj as SingleLeaguelevelTable;
		}
		
		return null;
	}

	// 1부리그 상대 SNI 팀 대이터
	private void InitSingleLeagueTeamTable()
	{
		singleLeagueTeamTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SingleLeagueTeamTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SingleLeagueTeamTable data = new SingleLeagueTeamTable();
					data.Serialize(table);
					
					singleLeagueTeamTableMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SingleLeagueTeamTable");
			}
		}
	}
	
	// 1부리그 상대 SNI 팀 데이터
	public SingleLeagueTeamTable GetSingleLeagueTeamTable(int index)
	{
		System.Object obj = null;
		
		if( singleLeagueTeamTableMap.TryGetValue(index, out obj) ) {
			return obj as SingleLeagueTeamTable;
		}
		
		return null;
	}

	// 예선대회 SNI 팀 대이터
	private void InitCupTeamTable()
	{
		cupTeamTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/CupTeamTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					CupTeamTable data = new CupTeamTable();
					data.Serialize(table);
					
					cupTeamTableMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/CupTeamTable");
			}
		}
	}
	
	// 예선대회 SNI 팀 데이터
	public CupTeamTable GetCupTeamTable(int index)
	{
		System.Object obj = null;
		
		if( cupTeamTableMap.TryGetValue(index, out obj) ) {
			return obj as CupTeamTable;
		}
		
		return null;
	}

	// 싱글리그 스케줄
	private void InitSingleLeagueScheduleTable()
	{
		singleLeagueScheduleTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SingleLeagueSchedule", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SingleLeagueScheduleTable data = new SingleLeagueScheduleTable();
					data.Serialize(table);
					
					singleLeagueScheduleTableMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SingleLeagueSchedule");
			}
		}
	}

	/// <summary>
	/// Appends to the caller's list without clearing it. Each league type owns a band of 100000
	/// schedule keys: type 0 takes 1 to 99999, type 1 takes 100000 to 199999, and so on up to type
	/// 4 with 400000 to 499999. For example, key 150003 is added only for type 1. Key 0, keys of
	/// 500000 or more, and any other leagueType add nothing. The order is the map's enumeration
	/// order, which this method does not sort.
	/// </summary>
	public void GetSingleLeagueListByLeagueType(int leagueType, ref List<int> getList)
	{
		foreach (KeyValuePair<int, System.Object> ePair in singleLeagueScheduleTableMap)
		{
			if (leagueType == 0 && ePair.Key >= 1 && ePair.Key < 100000)
			{
				getList.Add(ePair.Key);
			}
			else if (leagueType == 1 && ePair.Key >= 100000 && ePair.Key < 200000)
			{
				getList.Add(ePair.Key);
			}
			else if (leagueType == 2 && ePair.Key >= 200000 && ePair.Key < 300000)
			{
				getList.Add(ePair.Key);
			}
			else if (leagueType == 3 && ePair.Key >= 300000 && ePair.Key < 400000)
			{
				getList.Add(ePair.Key);
			}
			else if (leagueType == 4 && ePair.Key >= 400000 && ePair.Key < 500000)
			{
				getList.Add(ePair.Key);
			}
		}
	}
	
	// 싱글리그 스케줄
	public SingleLeagueScheduleTable GetSingleLeagueScheduleTable(int index)
	{
		System.Object obj = null;
		
		if( singleLeagueScheduleTableMap.TryGetValue(index, out obj) ) {
			return obj as SingleLeagueScheduleTable;
		}
		
		return null;
	}
	
	// 공지 테이블
	private void InitSAnnounceMentTable()
	{
		announceMentTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/AnnouncementTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					AnnounceMentTable data = new AnnounceMentTable();
					data.Serialize(table);
					
					announceMentTableMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/AnnouncementTable");
			}
		}
	}

	// 공지 테이블 데이터
	public AnnounceMentTable GetAnnounceMentTable(int index)
	{
		System.Object obj = null;
		
		if( announceMentTableMap.TryGetValue(index, out obj) ) {
			return obj as AnnounceMentTable;
		}
		
		return null;
	}
	
	// 사운드 테이블
	private void InitSoundTable()
	{
		soundTableMap.Clear();
		soundGroupMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SoundTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SoundTable data = new SoundTable();
					data.Serialize(table);
					
					soundTableMap.Add(data.index, data);
					// Only positive group types join a random group. A sound with group 0 or less
					// stays reachable by index alone.
					if (data.groupType > 0)
					{
						List<System.Object> list = null;
						if (soundGroupMap.TryGetValue(data.groupType, out list))
						{
							// playPercent is rewritten into a running total, since each new member
							// adds the previous member's already-cumulative value. Weights 30, 50,
							// 20 are stored as 30, 80, 100, so the last member holds the group
							// total. This also changes the record seen through soundTableMap,
							// because both collections hold the same object.
							var tmpData = list[list.Count - 1] as SoundTable;
							data.playPercent += tmpData.playPercent;
							
							list.Add(data);
						}
						else
						{
							// The first member of a group starts the list with its own playPercent
							// unchanged.
							list = new List<System.Object>();
							list.Add(data);
							soundGroupMap.Add(data.groupType, list);
						}
					}
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SoundTable");
			}
		}
	}

	// 사운드 테이블 데이터
	public SoundTable GetSoundTable(int soundIndex)
	{
		System.Object obj = null;
		
		if( soundTableMap.TryGetValue(soundIndex, out obj) ) {
			return obj as SoundTable;
		}
		
		return null;
	}

	// 그룹타입에 맞는 사운드 랜덤 뽑기
	public SoundTable GetRandomSoundTable(int groupType)
	{
		List<System.Object> list = null;
		if (soundGroupMap.TryGetValue(groupType, out list) && list.Count > 0)
		{
			// The last member's cumulative playPercent is the group total.
			var maxData = list[list.Count - 1] as SoundTable;
			int totalProp = maxData.playPercent;
			// Integer Random.Range excludes its upper bound, so resultNum runs from 0 to total-1.
			// With totals 30, 80, 100, values 0-29 pick the first sound, 30-79 the second and
			// 80-99 the third.
			int resultNum = UnityEngine.Random.Range(0, totalProp);
			
			for (int i = 0; i < list.Count; ++i)
			{
				var t = list[i] as SoundTable;
				if (resultNum < t.playPercent)
				{
					return t;
				}
			}
			
			// Reached only if no cumulative value exceeds resultNum. For example, when the total
			// is 0, Random.Range(0, 0) returns 0 and no member matches. A member is then chosen
			// uniformly.
			return list[UnityEngine.Random.Range(0, list.Count)] as SoundTable;
		}
		
		// Unknown group types return null, including 0 and negatives, which are never stored.
		return null;
	}
	
	// 시스템 포메이션 테이블 (포메이션 정보)
	private void InitFormationTable()
	{
		formationMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/Formation", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					Formation data = new Formation();
					data.Serialize(table);
					
					// Keyed by the record's index field, which GetFormationTable takes as
					// formationIndex.
					formationMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/Formation");
			}
		}
	}
	
	// 시스템 포메이션 테이블 데이터
	public Formation GetFormationTable(int formationIndex)
	{
		System.Object obj = null;
		
		if( formationMap.TryGetValue(formationIndex, out obj) ) {
			return obj as Formation;
		}
		
		return null;
	}

	// 상점 테이블
	private void InitShopTable()
	{
		shopMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/ShopTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					Shop data = new Shop();
					data.Serialize(table);
					
					shopMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/ShopTable");
			}
		}
	}
	
	// 상점 테이블 데이터
	public Shop GetShopTable(int shopIndex)
	{
		System.Object obj = null;
		
		if( shopMap.TryGetValue(shopIndex, out obj) ) {
			return obj as Shop;
		}
		
		return null;
	}

	// 구매코드 테이블
	private void InitBillingCodeTable()
	{
		billingCodeMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/BillingCodeTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					BillingCode data = new BillingCode();
					data.Serialize(table);
					
					// Keyed by the product_id string, so GetBillingCodeTable needs the product ID
					// exactly as stored in the table.
					billingCodeMap.Add(data.product_id, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/BillingCodeTable");
			}
		}
	}
	
	// 구매코드 테이블 데이터
	public BillingCode GetBillingCodeTable(string productID)
	{
		System.Object obj = null;
		
		if( billingCodeMap.TryGetValue(productID, out obj) ) {
			return obj as BillingCode;
		}
		
		return null;
	}

	// 특수플레이어 생성 테이블
	private void InitSpecialPlayerFunctionTable()
	{
		specialPlayerFunctionTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SpecialPlayerFunction", true)) 
		{
			if( table.valid ) 
			{
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) 
				{
					SpecialPlayerFunctionTable data = new SpecialPlayerFunctionTable();
					
					data.Serialize(table);
					
					specialPlayerFunctionTableMap.Add(data.index, data);
				}
			}
			else 
			{
				Debug.Log("ERROR - cannot load DataTable/SpecialPlayerFunctionTable");
			}
		}
	}
	
	// 특수플레이어 테이블
	public SpecialPlayerFunctionTable GetSpecialPlayerFunctionTable(int findIndex)
	{
		System.Object obj = null;
		
		if( specialPlayerFunctionTableMap.TryGetValue(findIndex, out obj) ) {
			return obj as SpecialPlayerFunctionTable;
		}
		
		return null;
	}

	// 스페셜 합성구단 테이블
	private void InitSpecialStageTable()
	{
		specialStageMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/SpecialStageTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SpecialStage data = new SpecialStage();
					data.Serialize(table);
					
					// Keyed by stageNumber, so the stageIndex passed to GetSpecialStageTable is a
					// stage number.
					specialStageMap.Add(data.stageNumber, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/SpecialStageTable");
			}
		}
	}
	
	// 스페셜 합성구단 테이블 데이터
	public SpecialStage GetSpecialStageTable(int stageIndex)
	{
		System.Object obj = null;
		
		if( specialStageMap.TryGetValue(stageIndex, out obj) ) {
			return obj as SpecialStage;
		}
		
		return null;
	}
	
	// 스페셜 미션 테이블
	private void InitSpecialStageMissionTable()
	{
		specialStageMissionMap.Clear();

		using( BinaryTableReader table = new BinaryTableReader("DataTable/StageMissionString", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SpecialStageMission data = new SpecialStageMission();
					data.Serialize(table);
					
					specialStageMissionMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/StageMissionString");
			}
		}
	}
	
	// 스페셜 미션 테이블 데이터
	public SpecialStageMission GetSpecialStageMissionTable(int index)
	{
		System.Object obj = null;
		
		if( specialStageMissionMap.TryGetValue(index, out obj) ) {
			return obj as SpecialStageMission;
		}
		
		return null;
	}
	
	// 스페셜 상대팀 테이블
	private void InitSpecialStageTeamTable()
	{
		specialStageTeamMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/StageTeamTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					SpecialStageTeam data = new SpecialStageTeam();
					data.Serialize(table);
					
					// Keyed by teamNumber, so GetSpecialStageTeamTable is looked up by team
					// number.
					specialStageTeamMap.Add(data.teamNumber, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/StageTeamTable");
			}
		}
	}
	
	// 스페셜 상대팀 테이블 데이터
	public SpecialStageTeam GetSpecialStageTeamTable(int index)
	{
		System.Object obj = null;
		
		if( specialStageTeamMap.TryGetValue(index, out obj) ) {
			return obj as SpecialStageTeam;
		}
		
		return null;
	}

	// 시스템 친구 테이블
	private void InitSystemFriendTeamTable()
	{
		SystemFriendMap.Clear();
		
		using (BinaryTableReader table = new BinaryTableReader("DataTable/SystemFriendTable", true)) 
		{
			// Unlike the other loaders, a failed open is not logged. The map simply stays empty.
			if (table.valid) 
			{
				int count = table.reader.ReadInt32();
				for (int i = 0; i < count; i++) 
				{
					SystemFriend data = new SystemFriend();					
					data.Serialize(table);
					// Keyed by row position i rather than a field of the record, so
					// GetSystemFriend(0) returns the first row read.
					SystemFriendMap.Add(i, data);
				}
			}
		}
	}
	
	// 시스템 친구 스쿼드 데이터
	public SystemFriend GetSystemFriend(int friendIndex)
	{
		System.Object obj = null;
		if (SystemFriendMap.TryGetValue(friendIndex, out obj))
		{
			return obj as SystemFriend;
		}

		return null;		
	}

	// 특수스쿼드 엠블럼 테이블
	private void InitEmblemTable()
	{
		emblemMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/Emblem", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					Emblem data = new Emblem();
					data.Serialize(table);

					// The card-book maps are only updated, never extended. A set_code changes an
					// entry only if InitPlayerCardTable already created it, and then relation_team
					// replaces the empty placeholder. Emblems whose code matches no card set leave
					// both maps unchanged. Running InitPlayerCardTable afterwards would clear
					// these values again.
					emblemMap.Add(data.index, data);

					// CardBook emblem
					if (cardbookNationMap.ContainsKey(data.set_code))
						cardbookNationMap[data.set_code] = data.relation_team;

					// The same set_code is checked against both the nation and club maps, so a
					// code present in both gets relation_team in each.
					if (cardbookClubMap.ContainsKey(data.set_code))
						cardbookClubMap[data.set_code] = data.relation_team;
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/Emblem");
			}
		}
	}
	
	// 특수스쿼드 엠블럼 테이블 데이터
	public Emblem GetEmblemTable(int emblemIndex)
	{
		System.Object obj = null;
		
		if( emblemMap.TryGetValue(emblemIndex, out obj) ) {
			return obj as Emblem;
		}
		
		return null;
	}

	// 선수 카드 테이블
	private void InitPlayerCardTable()
	{
		playerCardMap.Clear();
		playerCardGradeMap.Clear();
		playerSpecialCardList.Clear();
		playerRareCardList.Clear();
		playerEliteCardList.Clear();
		playerMasterCardList.Clear();
		playerLegendCardList.Clear();
		cardbookNationMap.Clear();		// key is nation code and member is related to emblem
		cardbookClubMap.Clear();		// key is club code and member is related to emblem
		
		// Grades 0 to 9 are created up front as empty lists, so every one of those grades has a
		// list even when no card uses it. Other grades get no list.
		for (int i = 0; i < 10; i++)
		{
			playerCardGradeMap.Add(i, new List<System.Object>());
		}

		using( BinaryTableReader table = new BinaryTableReader("DataTable/PlayerCard", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					PlayerCard data = new PlayerCard();
					data.Serialize(table);
					// The display name is resolved once at load through LocalizePlayerName from
					// targetNameIndex.
					data.targetName = LocalizePlayerName(data.targetNameIndex);

					// Cards whose grade has no pre-created list are left out of the grade map but
					// are still stored in playerCardMap below.
					if (playerCardGradeMap.ContainsKey(data.grade))
					{
						playerCardGradeMap[data.grade].Add(data);
					}

					playerCardMap.Add(data.index, data);
					
					// Tier lists group grades in pairs, the same pairing GetOriginalGrade uses:
					// 1-2, 3-4, 5-6, 7-8, and 9 alone. Grade 0 and anything outside 1-9 go into no
					// tier list.
					switch (data.grade)
					{
						case 1:
						case 2:
							playerSpecialCardList.Add(data);
							break;
							
						case 3:
						case 4:
							playerRareCardList.Add(data);
							break;
							
						case 5:
						case 6:
							playerEliteCardList.Add(data);
							break;
							
						case 7:
						case 8:
							playerMasterCardList.Add(data);
							break;
						
						case 9:
							playerLegendCardList.Add(data);
							break;
					}

					// CardBook list
					if (data.set_nation_code != 0 &&
						!cardbookNationMap.ContainsKey(data.set_nation_code))
					{
						// A nonzero nation code gets one placeholder entry holding an empty
						// string, which InitEmblemTable may later replace with an emblem's
						// relation_team. Code 0 is skipped, and repeats across cards are added
						// only once.
						cardbookNationMap.Add(data.set_nation_code, string.Empty);
					}

					if (data.set_club_code != 0 &&
						!cardbookClubMap.ContainsKey(data.set_club_code))
					{
						// Same placeholder scheme for club codes, kept in a separate map from
						// nation codes.
						cardbookClubMap.Add(data.set_club_code, string.Empty);
					}
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/PlayerCard");
			}
		}
	}
	
	// 선수 카드 테이블 데이터
	public PlayerCard GetPlayerCardTable(int playerIndex)
	{
		System.Object obj = null;
		
		if( playerCardMap.TryGetValue(playerIndex, out obj) ) {
			return obj as PlayerCard;
		}
		
		return null;
	}

	// 토너먼트 선수인지 체크
	public bool IsGetTournamentPlayer( int playerIndex )
	{
		// Returns true as soon as any cup index differs from -1. An unknown card, an empty array
		// or an array of only -1 values gives false.
		PlayerCard data = GetPlayerCardTable( playerIndex );
		if (data != null)
		{
			for( int i = 0; i < data.howToGet_tournamentCupIndexArr.Length; i++ )
			{
				if( data.howToGet_tournamentCupIndexArr[i] != -1 )
					return true;
			}
		}
		
		return false;
	}

	// 오리지날 카드 등급 얻어오기
	public int GetOriginalGrade(int curGrade)
	{
		// Collapses paired grades into tier numbers; for example, grade 6 gives 3, matching the
		// elite list in InitPlayerCardTable. Grade 0 gives 0, and any grade outside 0-9 gives -1.
		switch (curGrade)
		{
			case 0: return 0;
			case 1: case 2: return 1;
			case 3: case 4: return 2;
			case 5: case 6: return 3;
			case 7: case 8: return 4;
			case 9: return 5;
		}
		
		return (-1);
	}

	// 덤불게임 테이블
	private void InitMiniGameDataTable()
	{
		MiniGameDataTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/MiniGameDataTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					MiniGameData data = new MiniGameData();
					data.Serialize(table);
					
					// Keyed by the record's index field, which GetMiniGameDataTable expects.
					MiniGameDataTableMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/MiniGameDataTable");
			}
		}
	}
	
	// 덤불게임 테이블 데이터
	public MiniGameData GetMiniGameDataTable(int index)
	{
		System.Object obj = null;
		
		if( MiniGameDataTableMap.TryGetValue(index, out obj) ) {
			return obj as MiniGameData;
		}
		
		return null;
	}

	// 포텐셜
	private void InitPotentialTable()
	{
		PotentialTableMap.Clear();
		
		using( BinaryTableReader table = new BinaryTableReader("DataTable/PotentialTable", true) ) {
			if( table.valid ) {
				int count = table.reader.ReadInt32();
				for( int i = 0; i < count; i++ ) {
					PotentialTable data = new PotentialTable();
					data.Serialize(table);
					
					// Keyed by the record's index field. GetPotentialTable returns null for an
					// unknown index or when this table failed to load.
					PotentialTableMap.Add(data.index, data);
				}
			}
			else {
				Debug.Log("ERROR - cannot load DataTable/PotentialTable");
			}
		}
	}
	
	// 포텐셜 데이터
	public PotentialTable GetPotentialTable(int index)
	{
		System.Object obj = null;
		
		if( PotentialTableMap.TryGetValue(index, out obj) ) {
			return obj as PotentialTable;
		}
		
		return null;
	}
}
